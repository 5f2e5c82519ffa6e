/*
 * Serializable holder that pairs a messaging folder with two path strings and a string-to-string
 * mail map; the constructor creates the map empty rather than leaving it null.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using TORTEZA.SysMessagingItems;
#endregion

namespace TORTEZA.MsgEngine
{
    [Serializable]
    class FolderItems
    {
        public TORTEZA.SysMessagingItems.Folder folder;
        public string FolderPath;
        public string folderEntryPath;
        public Dictionary<string, string> MailList;
        public FolderItems()
        {
            MailList = new Dictionary<string, string>();
        }
    }
}
