/*
 * A serializable record that ties a folder to its paths and to a string-keyed mail list; the
 * constructor creates that dictionary empty, so it is not null after construction.
 */
using System;
using System.Collections.Generic;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.MsgEngine
{
    #region FolderEntry

    [Serializable]
    internal class FolderEntry
    {
        public TORTEZA.SysMessagingItems.Folder folder;
        public string FolderPath;
        public string folderEntryPath;
        public Dictionary<string, string> MailList;


        public FolderEntry()
        {
            MailList = new Dictionary<string, string>();
        }

    }

    #endregion
}
