using System;

namespace EdbEngine
{
    /// <summary>
    /// Pairs a public folder identifier with its mailbox identifier.
    /// </summary>
    [Serializable]
    /// <summary>
    /// Represent data structure for Public  Folder properties
    /// </summary>
    public class PublicFolderParams
    {
        internal string folderId;
        internal string mailboxId;
        /// <summary>
        /// Public Folder method constructor
        /// </summary>
        public PublicFolderParams()
        {
        }
        /// <summary>
        /// Public Folder method constructor
        /// </summary>
        /// <param name="folderId"></param>
        /// <param name="mailboxId"></param>
        public PublicFolderParams(string folderId,string mailboxId)
        {
            this.folderId = folderId;
            this.mailboxId = mailboxId;
        }
    }
}
