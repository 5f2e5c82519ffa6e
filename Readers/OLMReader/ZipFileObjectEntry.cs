/*
 * Pairs an offset into a zip archive with an item id, its parent folder id and a hashtable of ids.
 * The class is marked serializable, so all four public fields are carried along whenever an
 * instance is serialized.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;

using TORTEZA.SysMessagingItems;
namespace TORTEZA.OLMReader
{
    [Serializable]
    public class ZipFileObjectEntry
    {
        #region Fields

        public ZipEntryOffset m_objZipOffsetEntry;
        public object m_objId;

        public FolderID m_objParentFolderId;


        public Hashtable m_objIdList;

        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public ZipFileObjectEntry()
        {
        }

        /// <summary>
        /// Constructor having the necessary initialising parameters 
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public ZipFileObjectEntry(ZipEntryOffset p_objOffset, object p_objId, FolderID p_objParentId, Hashtable p_objIdList)
        {
            // The arguments are stored as given, so the hashtable is shared with the caller rather
            // than copied.
            m_objZipOffsetEntry = p_objOffset;
            m_objId = p_objId;
            m_objParentFolderId = p_objParentId;
            m_objIdList = p_objIdList;
        }
        #endregion

    }
}
