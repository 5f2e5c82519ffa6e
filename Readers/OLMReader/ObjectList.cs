/*
 * Holds one folder's archive entries sorted by kind into five string-keyed collections of
 * ZipFileObjectEntry (mail, calendar, contact, task, note), together with the folder's type.
 */
using System;
using TORTEZA.SysReader2Helper;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.OLMReader
{
    /// <summary>
    /// Being serializable, it can only be serialized as a whole if its collection and entry types
    /// are serializable too.
    /// </summary>
    [Serializable]
    public class ObjectList
    {
        public LeafNodeDictionary<string, ZipFileObjectEntry> m_objMailList;
        public LeafNodeDictionary<string, ZipFileObjectEntry> m_objListCalendar;
        public LeafNodeDictionary<string, ZipFileObjectEntry> m_objListContact;
        public LeafNodeDictionary<string, ZipFileObjectEntry> m_objListTask;
        public LeafNodeDictionary<string, ZipFileObjectEntry> m_objListNote;
        public FolderType folderType;
        /// <summary>
        /// All five collections exist after construction and start empty, while folderType keeps
        /// its default value.
        /// </summary>
        public ObjectList()
        {
            m_objMailList = new LeafNodeDictionary<string, ZipFileObjectEntry>();
            m_objListCalendar = new LeafNodeDictionary<string, ZipFileObjectEntry>();
            m_objListContact = new LeafNodeDictionary<string, ZipFileObjectEntry>();
            m_objListTask = new LeafNodeDictionary<string, ZipFileObjectEntry>();
            m_objListNote = new LeafNodeDictionary<string, ZipFileObjectEntry>();
        }
    }
}
