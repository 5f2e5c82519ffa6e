/*
 * Serializable holder pairing a string-to-string dictionary, created empty by the constructor,
 * with a Folder reference that starts unset.
 */
using System.Collections.Generic;
using System;
using TORTEZA.SysMessagingItems;
using Logger;
using System.Security.Cryptography;
namespace TORTEZA.NSFReader
{
    [Serializable]
    class MailItem
    {
        internal Dictionary<string, string> MailList;
        internal Folder FolderObj;

        public MailItem()
        {
            MailList = new Dictionary<string, string>();

        }

    }
 
}
