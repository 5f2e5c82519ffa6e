/*
 * Holds one attachment's identifier and file name, its offset within a zip archive, and the folder
 * path for its data, marked serializable.
 */
using System;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.OLMReader
{
    [Serializable]
    class AttachmentEntry
    {
        public ZipEntryOffset m_objOffsetEntry;
        public AttachmentID m_objId;
        public string m_strFileName;
        // This is where the attachment data will reside.
        public string m_sFolderPath;
        // The attachments that have a CID
        public string m_sContentID;

        public AttachmentEntry()
        {
        }
        /// <summary>
        /// Neither constructor sets m_sContentID, so it stays null until assigned directly.
        /// </summary>
        public AttachmentEntry(ZipEntryOffset p_oOffsetEntry, AttachmentID p_objId, string p_strFileName, string p_sFolderPath)
        {
            m_objOffsetEntry = p_oOffsetEntry;
            m_objId = p_objId;
            m_strFileName = p_strFileName;
            m_sFolderPath = p_sFolderPath;
        }
    }
}
