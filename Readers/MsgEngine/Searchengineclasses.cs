/*
 * Declares simple data holders for the message reader. Folder exposes a folder's counts, name,
 * path, default type and ID, and derives its recoverable-mail count from a mail list. MessageClass
 * keeps one temporary mail path in a static field.
 */
using System;

namespace TORTEZA.MsgEngine
{
    class GenericMessagingItem
    {

          
    }

    [Serializable()]
    public class Folder
    {
        private int m_TotalItems;
        private int m_UnreadItems;
        private int m_LastEmailIndex;
        private long m_FolderID;
        private string m_Name;
        private string m_AbsolutePath;
        private string m_defaultFolderType;


        //To store emails related to folder
        private System.Collections.ArrayList m_allMails;

        /// <summary>
        /// Returns 0 while the mail list has not been created, otherwise the number of entries
        /// stored in it.
        /// </summary>
        public int TotalRecoverableEmails
        {
            get
            {
                if (m_allMails == null)
                    return 0;
                else
                    return m_allMails.Count;
            }

        }

        public int TotalItems
        {
            get
            {
                return m_TotalItems;
            }
        }

        public int UnreadItems
        {
            get
            {
                return m_UnreadItems;
            }
        }

        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        public string AbsolutePath
        {
            get
            {
                return m_AbsolutePath;
            }
        }

        public string DefaultFolderType
        {
            get
            {
                return m_defaultFolderType;
            }
        }

        public long FolderID
        {
            get
            {
                return m_FolderID;
            }
            set
            {
                m_FolderID = value;
            }
        }

    }


    class MessageClass
    {
        /// <summary>
        /// Static, so all code using MessageClass shares one path, and setting it changes the value
        /// every caller sees.
        /// </summary>
        static string tempMailPath;


        public static string TempMailPath
        {
            get
            {
                return tempMailPath;
            }
            set
            {
                tempMailPath = value;
            }
        }
    }
}
