/*
 * Defines constants shared by the DBX reader and two serializable records used by its collection
 * classes. MailInfo ties a mail id to its offset and to an .eml path under a temp folder, and
 * FolderInfo pairs a Folder with an item count starting at zero.
 */
using System;
using System.IO;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.DBXReader
{
    internal class dbxMessageClass 
    {
        public const string DBX_FILE_EXTENSION = ".dbx";
        public const string EML_FILE_EXTENSION = ".eml";

        /// <summary>
        /// 100 * 1000 gives 100,000 bytes, a decimal 100 KB rather than 102,400.
        /// </summary>
        public const int m_bytesToRead = 1000 * 100; // 100KB

        public const string WARNINGS_PATH_NOT_FOUND = "Path does not exists.";

        /// <summary>
        /// The four phase weights 25 + 10 + 5 + 60 add up to 100.
        /// </summary>
        public const int m_INITIAL_PERCENTAGE = 25;
        public const int m_IDENTIFY_MARKERES_PERCENTAGE = 10;
        public const int m_CHK_INVALID_MAILS_PERCENTAGE = 5;
        public const int m_SCAN_PERCENTAGE = 60;

        #region debugInfoComments
        public const string m_debugInfoDirPath = @"c:\\vendor-debug-point-DBXConverter";
        #endregion
    }

    # region internal class used by DBX Collection Classes

    [Serializable]
    internal class MailInfo
    {
        public MailID m_mailId;
        public int m_offset;
        public string m_tempFolderPath;
        public string m_strEmlPath;
        public string m_strSrcFilePath;
        
        /// <summary>
        /// Offset -1 means unset. The two-argument constructor leaves m_strEmlPath null instead of
        /// empty.
        /// </summary>
        public MailInfo()
        {
            m_offset = -1;
            m_strEmlPath = string.Empty;
        }

        public MailInfo(MailID p_mailId, int p_offset)
        {
            this.m_mailId = p_mailId;
            this.m_offset = p_offset;
        }

        public MailInfo(MailID p_mailId, int p_offset, string p_strTempFolderPath, string p_strSrcFilePath)
        {
            this.m_mailId = p_mailId;
            this.m_offset = p_offset;
            this.m_tempFolderPath = p_strTempFolderPath;
            this.m_strSrcFilePath = p_strSrcFilePath;
            // For example, mail id "42" and temp folder C:\t give C:\t\42.eml. m_mailId must not
            // be null here.
            this.m_strEmlPath = Path.Combine(this.m_tempFolderPath, this.m_mailId.m_strMailID + dbxMessageClass.EML_FILE_EXTENSION);
        }
    };

    [Serializable]
    internal class FolderInfo
    {
        public Folder m_Folder;
        public uint totalItemsCount;

        public FolderInfo(Folder p_folderInfo)
        {
            this.m_Folder = p_folderInfo;
            totalItemsCount = 0;
        }
    }

    # endregion
}
