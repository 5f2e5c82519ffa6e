/*
 * Models one folder of a mail database scan and recovers its items. SetFields fills the folder
 * from a system folder row, registers it in its mailbox or public store table, and links it under
 * a parent, creating dummy parents for ids not yet read. getViewTable and GetFolderItems load view
 * table rows, caching one folder at a time. Each Get method puts a marker for an item index into a
 * shared map, calls EdbTable.FindRecord, and takes the result back from that map, through
 * GetGenericMessage for all kinds but EML. The shared ApplicationVariables object carries the
 * maps, format, page size, flags and database command.
 */
using System;
using System.IO;
using System.Data;
using System.Threading;
using System.Net.Mail;
using System.Xml.Xsl;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Diagnostics;
using System.Text;
using TORTEZA.SysReader2Helper;

namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// Folders form a tree through alistSubFolderIds, which holds child ids rather than objects, so
    /// walking the tree means looking each id up again in MailBoxFolders or PublicFolders. One
    /// object is kept per folder id. A dummy object may occupy that id until the real folder is
    /// read and takes its place, along with the children the dummy collected.
    /// </summary>
    [Serializable]
    public class EdbFolder
    {
        int counter;

        /// <summary>
        /// Shared scan state given to the constructor. The format version, page size, scan flags,
        /// item maps and OLE DB objects all come from here. Dummy folders created by this class
        /// receive the same instance, so a change made through one folder is seen by the others.
        /// </summary>
        public EdbEngine.ApplicationVariables m_appVariables;
        public int logCount;

        /// <summary>
        /// Random id from Guid.NewGuid in the constructor and unique per object, so a dummy and the
        /// real folder that replaces it have different internal ids.
        /// </summary>
        private Guid m_guidInternalFolderId;
        /// <summary>
        /// Text from the SpecialFolderNumber column, read only by the three-argument SetFields and
        /// compared with "1" in AddChildFolder_2013.
        /// </summary>
        private string m_strSpecialFolderNumber;
        private string m_strFolderPath;
        /// <summary>
        /// View table rows cached for this folder. GetFolderItems stores them only on formats other
        /// than 2013 and only when at least one row was read, and getViewTable clears and nulls
        /// them when another folder is loaded. While it is null, the Set...Properties methods read
        /// the persisted table instead when m_blPersist is on.
        /// </summary>
        internal DataTable m_dtabItems;
        /// <summary>
        /// Per-instance id-to-folder table searched only by the two-argument AddChildFolder
        /// overload. It starts empty for every new folder, including dummies, so it holds entries
        /// only when a caller fills it or assigns another table through the internal setter.
        /// </summary>
        private Hashtable m_hshAllFolderList;
        /// <summary>
        /// Child folder ids of this folder, added by the AddChildFolder methods on whichever object
        /// currently sits under the parent id. SetFields copies a dummy's list into the real folder
        /// before replacing it. Several paths check Contains before adding.
        /// </summary>
        public ArrayList alistSubFolderIds;

        /// <summary>
        /// Created empty by the constructor and exposed through hshPsuedoIndexControl.
        /// </summary>
        private Hashtable m_hshPsuedoIndexControl;
        private string m_strFolderName;
        private string m_strFolderID;
        /// <summary>
        /// Backing field for IsSystemFolder. The three-argument SetFields sets it from column
        /// B679b, and the three-argument and 2013 AddChildFolder methods may then set it to true
        /// for certain top-level folders.
        /// </summary>
        private bool m_strSystemFolder;
        /// <summary>
        /// Mailbox id as text: the value of column Q6764, a fixed id of sixteen zeros in public
        /// scans, or the caller's id on 2013 when the row had none. It is the key into hshMailbox
        /// and the suffix of per-mailbox table names such as Message_ plus this id.
        /// </summary>
        public string m_strMailboxId;
        private int m_intFolderType;
        private string m_strContainerClass;
        private int m_intContentCount;
        private int m_intContentUnreadCount;
        private int m_intSubFolderCount;
        private int m_intDeletedMsgCnt;
        private int m_intDeletedFolderCount;
        /// <summary>
        /// Parent folder id from ParentFolderId or Q6749, and null until SetFields reads it. Before
        /// the 2013 format it may equal the mailbox id, which the three-argument AddChildFolder
        /// treats as the mailbox root rather than as a folder.
        /// </summary>
        private string m_strParentNodeId;
        private UInt64 m_i64RowVersion;
        private int m_intInternetArticleNumber;
        /// <summary>
        /// True only for placeholders built by the AddChildFolder methods for a parent id that has
        /// no folder object yet.
        /// </summary>
        internal bool m_boolIsDummy;

        /// <summary>
        /// Progress callback that receives an item count. Handlers are attached through
        /// PopulateItemCount and called by f_objViewTable_PopulateItems.
        /// </summary>
        public delegate void PopulateFolderItems(int count);
        /// <summary>
        /// Combined handler list behind PopulateItemCount. It is null while no handler is attached,
        /// which is why the invoker checks it first.
        /// </summary>
        private PopulateFolderItems de;

        #region get set properties
        /// <summary>
        /// NoInlining on each accessor keeps it a separate method at run time, so it shows as its
        /// own frame in the stack traces that the catch blocks log.
        /// </summary>
        internal Guid InternalFolderId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_guidInternalFolderId;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_guidInternalFolderId = value;
            }
        }

        public string SpecialFolderNumber
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_strSpecialFolderNumber;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_strSpecialFolderNumber = value;
            }
        }

        public string FolderPath
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_strFolderPath;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_strFolderPath = value;
            }
        }

        /// <summary>
        /// Other code can read this table, but only code in the same assembly can replace it.
        /// </summary>
        public Hashtable hshAllFolderList
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_hshAllFolderList;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal set
            {
                m_hshAllFolderList = value;
            }
        }

        public Hashtable hshPsuedoIndexControl
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_hshPsuedoIndexControl;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal set
            {
                m_hshPsuedoIndexControl = value;
            }
        }

        public string strFolderName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_strFolderName;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_strFolderName = value;
            }
        }

        public string strFolderID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_strFolderID;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_strFolderID = value;
            }
        }

        public bool IsSystemFolder
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_strSystemFolder;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_strSystemFolder = value;
            }
        }

        public string strMailboxId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_strMailboxId;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_strMailboxId = value;
            }
        }

        public int intFolderType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_intFolderType;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_intFolderType = value;
            }
        }

        public string strContainerClass
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_strContainerClass;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_strContainerClass = value;
            }
        }

        /// <summary>
        /// ContentCount and the count, row version and article number properties after it are plain
        /// storage. Neither SetFields overload sets them, so they stay zero until a caller assigns
        /// them.
        /// </summary>
        public int ContentCount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_intContentCount;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_intContentCount = value;
            }
        }

        public int ContentUnreadCount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_intContentUnreadCount;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_intContentUnreadCount = value;
            }
        }

        public int SubFolderCount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_intSubFolderCount;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_intSubFolderCount = value;
            }
        }

        public int DeletedMsgCount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_intDeletedMsgCnt;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_intDeletedMsgCnt = value;
            }
        }

        public int DeletedFolderCount
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_intDeletedFolderCount;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_intDeletedFolderCount = value;
            }
        }

        public string strParentNodeId
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_strParentNodeId;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_strParentNodeId = value;
            }
        }

        public UInt64 RowVersion
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_i64RowVersion;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_i64RowVersion = value;
            }
        }

        public int InternetArticleNumber
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_intInternetArticleNumber;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_intInternetArticleNumber = value;
            }
        }
        #endregion

        #region Event declaration
        /// <summary>
        /// Handlers added here receive the counts forwarded by f_objViewTable_PopulateItems. Adding
        /// the same handler twice makes it run twice.
        /// </summary>
        public event PopulateFolderItems PopulateItemCount
        {
            // Synchronized accessors lock on this instance while adding or removing handlers.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining | System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                de += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining | System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                de -= value;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Builds a folder with fresh tables and an empty child list. p_boolIsDummy marks
        /// placeholders, and every other property stays unset until SetFields or a caller fills it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal EdbFolder(bool p_boolIsDummy, EdbEngine.ApplicationVariables p_appVariables)
        {
            // Dummy folders stand in for parents that have not been read yet, and SetFields
            // replaces them when the real folder arrives.
            this.logCount = 1;

            m_hshAllFolderList = new Hashtable();
            m_hshPsuedoIndexControl = new Hashtable();

            this.m_appVariables = p_appVariables;
            this.m_boolIsDummy = p_boolIsDummy;
            this.alistSubFolderIds = new ArrayList();
            // The empty Guid is overwritten at once, so each folder, including dummies, gets a
            // fresh internal id.
            this.InternalFolderId = new Guid();
            this.InternalFolderId = Guid.NewGuid();
        }
        #endregion

        #region Message As EML
        /// <summary>
        /// Recovers one message by index as an EML file and hands back its path. It returns true
        /// only when FindRecord does, and the path is filled only after that success. The body
        /// table is chosen from page size and scan type alone. Unlike the object-returning methods,
        /// this one has no separate branch for the 2013 format.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool GetMessageAsEML(string p_strMessageIndex, bool p_blIsPartial, out string p_strEmlPath)
        {
            bool boolRetVal = false;
            p_strEmlPath = "";
            // Passed to FindRecord by ref as the assumed class. Its final value is not read back
            // here.
            string strMessageClass = "IPM.Note";
            string strTableNameToSearch = "";
            try
            {
                // An id already in m_hshMessageMap is being recovered by another call, so this
                // call returns false and leaves the path empty.
                if (!this.m_appVariables.m_hshMessageMap.Contains(p_strMessageIndex))
                {
                    MsgParam objParam = new MsgParam();
                    objParam.boolIsPartial = p_blIsPartial;
                    try
                    {
                        // From and subject come from the cached view row when one exists, so that
                        // FindRecord has them. A failed lookup only leaves them empty.
                        if (m_dtabItems != null)
                        {
                            // Both folder id and message id must match, so a row for the same
                            // index under another folder is not used. For folder 0A01000000001234
                            // and index 5 the filter reads FolderID = '0A01000000001234' and Id =
                            // '5'.
                            DataRow[] arrDataRows = m_dtabItems.Select("FolderID = '" + this.strFolderID + "'" + " " + "and" + " " + "Id = '" + p_strMessageIndex + "'");
                            if (arrDataRows != null && arrDataRows.Length > 0)
                            {
                                // Only the first matching row is used when several rows share the
                                // ids.
                                DataRow dtRow = arrDataRows[0];
                                objParam.strFrom = dtRow["From"].ToString();
                                objParam.strSubject = dtRow["Subject"].ToString();
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // The map entry marks the requested output as EML. FindRecord is then expected
                    // to replace the value with the written file path, which is read back below.
                    lock (this.m_appVariables.lock_hshMessageMap)
                    {
                        // Hashtable.Add throws on a key that is already present. Such a throw is
                        // caught by the outer catch and logged with the index, and the method
                        // returns false.
                        this.m_appVariables.m_hshMessageMap.Add(p_strMessageIndex,
                            enmMessageRecoveryAs.RECOVER_AS_EML);
                    }

                    // With 32 KB pages, bodies live in a per-mailbox table, or a per-folder table
                    // in public scans. Otherwise they live in the single "Msg" table.
                    if (this.m_appVariables.m_intPageSize == 32768)
                    {
                        if (this.m_appVariables.isPublicFolderScan)
                        {
                            // In a public scan the folder id, passed through GetFormattedId, names
                            // the body table, and otherwise the mailbox id does. The same choice
                            // is repeated in each Get method below.
                            strTableNameToSearch = "Body-" + EdbMailbox.GetFormattedId(this.strFolderID);
                        }
                        else
                        {
                            strTableNameToSearch = "Body-" + EdbMailbox.GetFormattedId(this.strMailboxId);
                        }
                    }
                    else
                    {
                        strTableNameToSearch = "Msg";
                    }

                    // The search key here is always the message index, and the return value alone
                    // decides success.
                    boolRetVal = EdbTable.FindRecord(strTableNameToSearch, p_strMessageIndex, ref objParam,
                        ref strMessageClass, this.m_appVariables);
                    lock (this.m_appVariables.lock_hshMessageMap)
                    {
                        if (boolRetVal && this.m_appVariables.m_hshMessageMap.Contains(p_strMessageIndex))
                        {
                            // The path that FindRecord left in the entry is copied out before the
                            // entry is removed below.
                            p_strEmlPath = (string)this.m_appVariables.m_hshMessageMap[p_strMessageIndex];
                        }
                        // The entry is always removed after the lookup, whether or not it
                        // succeeded, so the same id can be requested again.
                        this.m_appVariables.m_hshMessageMap.Remove(p_strMessageIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike GetMessageAsObject, this catch does not reset boolRetVal, so the value
                // set before the exception is the one returned.
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message + " MessageIndex : " + p_strMessageIndex);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }

            return boolRetVal;
        }
        #endregion

        #region Message As Edb Message Object
        /// <summary>
        /// Recovers one mail item as objects: the generic message, its offset record and the
        /// attachment offset list. p_itemArray holds a view table row's values, with the index in
        /// column 0 and other columns used according to format. All three outputs stay null unless
        /// GetGenericMessage finds a built item.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool GetMessageAsObject(object[] p_itemArray, bool p_blIsPartial, out TORTEZA.SysMessagingItems.GenericMessageItem p_genericMessageItem,
            out EdbEngine.EdbMessageOffset p_edbMessageOffset, out ArrayList p_attachOffsetList)
        {
            bool boolRetVal = false;
            p_genericMessageItem = null;
            p_edbMessageOffset = null;
            p_attachOffsetList = null;
            string strMessageIndex = string.Empty;
            string strOutlookMessageClass = "IPM.Note";
            string strTableNameToSearch = "";

            try
            {
                // A null column 0 leaves the index empty, and the check below then skips recovery
                // and returns false. An empty array throws on this read, and the exception is
                // logged.
                if (p_itemArray[0] != null)
                {
                    //In Index 0 - Message Index is kept
                    strMessageIndex = p_itemArray[0].ToString();
                }

                #region assigned to messageclass
                // The message class comes from column 3 of the item array on every format except
                // 2013, where that column is not used.
                if ((this.m_appVariables.m_formatVersion != (int)EdbEngine.FormatVersion.EXCHANGE2013))
                {
                    // A short array, or a null or empty column 3, keeps the IPM.Note default. For
                    // example, an array of length 3 never reaches index 3.
                    if (p_itemArray.Length > 3 && p_itemArray[3] != null && !string.IsNullOrEmpty(p_itemArray[3].ToString()))
                    {
                        strOutlookMessageClass = p_itemArray[3].ToString();
                    }

                }
                string strInternetMessageId = null;
                // On the 2013 format column 1 holds the internet message id. Records are searched
                // by that id when present and by the message index otherwise.
                if (this.m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013)
                {
                    // Only null is tested here. An empty column 1 is still treated as absent by
                    // the IsNullOrEmpty test before the search. An array of length 1 throws here,
                    // and the exception is logged.
                    if (p_itemArray[1] != null)
                        strInternetMessageId = p_itemArray[1].ToString();
                }
                #endregion
                // An index already in the shared mail map is skipped, and the method returns false
                // with null outputs.
                if (!String.IsNullOrEmpty(strMessageIndex) && !this.m_appVariables.m_hshMessageMap.Contains(strMessageIndex))
                {
                    MsgParam objParam = new MsgParam();
                    objParam.boolIsPartial = p_blIsPartial;

                    lock (this.m_appVariables.lock_hshMessageMap)
                    {
                        // The indexer is used instead of Add, so an entry left behind by an
                        // earlier call is overwritten rather than throwing.
                        this.m_appVariables.m_hshMessageMap[strMessageIndex] =
                            enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                    }

                    // Before 2013 the same body table choice as GetMessageAsEML applies. The 2013
                    // format searches the mailbox's Message_ table instead, for example
                    // Message_123 for mailbox id 123.
                    if (this.m_appVariables.m_formatVersion != (int)EdbEngine.FormatVersion.EXCHANGE2013)
                    {
                        if (this.m_appVariables.m_intPageSize == 32768)
                        {
                            if (this.m_appVariables.isPublicFolderScan)
                            {
                                strTableNameToSearch = "Body-" + EdbMailbox.GetFormattedId(this.strFolderID);
                            }
                            else
                            {
                                strTableNameToSearch = "Body-" + EdbMailbox.GetFormattedId(this.strMailboxId);
                            }
                        }
                        else
                        {
                            strTableNameToSearch = "Msg";
                        }
                    }
                    else
                    {
                        strTableNameToSearch = "Message_" + this.strMailboxId;
                    }
                    // For example, on 2013 with column 1 holding an internet id, that id is the
                    // search key, while the map entry stays keyed by the index from column 0 for
                    // the retrieval below.
                    if ((this.m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013)
                        && !string.IsNullOrEmpty(strInternetMessageId))
                    {
                        boolRetVal = EdbTable.FindRecord(strTableNameToSearch, strInternetMessageId, ref objParam,
                                 ref strOutlookMessageClass, this.m_appVariables);
                    }
                    else
                        boolRetVal = EdbTable.FindRecord(strTableNameToSearch, strMessageIndex, ref objParam,
                            ref strOutlookMessageClass, this.m_appVariables);

                    lock (this.m_appVariables.lock_hshMessageMap)
                    {
                        // FindRecord replaces the map value with the built item. The generic
                        // message is built only while the entry still exists, and
                        // GetGenericMessage removes it.
                        if (boolRetVal && this.m_appVariables.m_hshMessageMap.Contains(strMessageIndex))
                        {
                            // GetGenericMessage runs inside the same lock as the Contains test, so
                            // its removal of the entry happens under that lock too.
                            GetGenericMessage(strMessageIndex, ref p_genericMessageItem, ref p_edbMessageOffset, ref p_attachOffsetList,
                                ref objParam, ref this.m_appVariables.m_hshMessageMap, enmHashMap.MAIL);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception reports failure even if FindRecord had succeeded.
                boolRetVal = false;
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message + " MessageIndex : " + strMessageIndex);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return boolRetVal;
        }
        #endregion

        #region Set Generic Message Properties

        /// <summary>
        /// Takes the item FindRecord left under the index, applies view table properties for its
        /// kind, and returns it with its offsets through the ref parameters. It then removes the
        /// index from both maps. p_hashMap is the kind-specific map the caller used, and
        /// p_hashMapValue names that kind. When no item of a known type is found, the outputs keep
        /// their incoming values, which every caller in this class sets to null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void GetGenericMessage(string p_strMessageIndex, ref TORTEZA.SysMessagingItems.GenericMessageItem p_genericMessageItem, ref EdbEngine.EdbMessageOffset p_edbMessageOffset, ref ArrayList p_attachOffsetList,
                ref MsgParam objParam, ref Hashtable p_hashMap, enmHashMap p_hashMapValue)
        {
            // The alternate map is checked first for every item kind. An item filed there under
            // this index wins over the kind-specific map.
            EmailItemWorker emailItemWorker = this.m_appVariables.m_hshAlternateMap[p_strMessageIndex] as EmailItemWorker;
            // Each as cast gives null for a missing key or for a value of another type.
            EdbCalendar objEdbCalendar = this.m_appVariables.m_hshAlternateMap[p_strMessageIndex] as EdbCalendar;
            EdbJounal objEdbJournal = this.m_appVariables.m_hshAlternateMap[p_strMessageIndex] as EdbJounal;
            EdbTask objEdbTask = this.m_appVariables.m_hshAlternateMap[p_strMessageIndex] as EdbTask;
            EdbContact objEdbContact = this.m_appVariables.m_hshAlternateMap[p_strMessageIndex] as EdbContact;
            EdbNote objEdbNote = this.m_appVariables.m_hshAlternateMap[p_strMessageIndex] as EdbNote;

            // Only the map for the requested kind is consulted as a fallback. The other kinds rely
            // on the alternate map alone.
            switch (p_hashMapValue)
            {
                // For mail, the map passed by the caller is m_hshMessageMap.
                case enmHashMap.MAIL:
                    {
                        if (emailItemWorker == null)
                        {
                            // If FindRecord left only the enum marker under the index, this cast
                            // gives null and no mail item is returned.
                            emailItemWorker = p_hashMap[p_strMessageIndex] as EmailItemWorker;
                        }
                        break;
                    }
                // The remaining cases repeat the mail pattern for their own types. A kind that is
                // not listed leaves every variable as the alternate map gave it.
                case enmHashMap.CALENDAR:
                    {
                        if (objEdbCalendar == null)
                        {
                            objEdbCalendar = p_hashMap[p_strMessageIndex] as EdbCalendar;
                        }
                        break;
                    }
                case enmHashMap.JOURNAL:
                    {
                        if (objEdbJournal == null)
                        {
                            objEdbJournal = p_hashMap[p_strMessageIndex] as EdbJounal;
                        }
                        break;
                    }
                case enmHashMap.TASK:
                    {
                        if (objEdbTask == null)
                        {
                            objEdbTask = p_hashMap[p_strMessageIndex] as EdbTask;
                        }
                        break;
                    }
                case enmHashMap.CONTACT:
                    {
                        if (objEdbContact == null)
                        {
                            objEdbContact = p_hashMap[p_strMessageIndex] as EdbContact;
                        }
                        break;
                    }
                case enmHashMap.NOTE:
                    {
                        if (objEdbNote == null)
                        {
                            objEdbNote = p_hashMap[p_strMessageIndex] as EdbNote;
                        }
                        break;
                    }
            }
            // When several kinds match, precedence follows this order: mail, calendar, journal,
            // task, contact, note.
            if (emailItemWorker != null)
            {
                // Mail is the only kind whose property setter receives objParam, which it fills
                // with From and Subject from the view row when one is found.
                SetMailProperties(p_strMessageIndex, objParam, ref emailItemWorker);
                p_genericMessageItem = emailItemWorker.m_oMail;
                p_edbMessageOffset = emailItemWorker.m_edbMessageOffset;
                p_attachOffsetList = emailItemWorker.m_attachOffsetList;
            }
            else if (objEdbCalendar != null)
            {
                // Calendar items get view table properties matched by id alone. See
                // SetCalendarProperties.
                SetCalendarProperties(p_strMessageIndex, ref objEdbCalendar);
                p_genericMessageItem = objEdbCalendar.m_oCalendar;
                p_edbMessageOffset = objEdbCalendar.m_edbMessageOffset;
                p_attachOffsetList = objEdbCalendar.m_attachOffsetList;
            }
            else if (objEdbJournal != null)
            {
                // Journal items get their subject from the view table and, when their Type is
                // empty, a Type copied from EntryID.
                SetJournalProperties(p_strMessageIndex, ref objEdbJournal);
                p_genericMessageItem = objEdbJournal.m_oJournal;
                p_edbMessageOffset = objEdbJournal.m_edbMessageOffset;
                p_attachOffsetList = objEdbJournal.m_attachOffsetList;
            }
            else if (objEdbTask != null)
            {
                // Task items get view table properties only with 32 KB pages. See
                // SetTaskProperties.
                SetTaskProperties(p_strMessageIndex, ref objEdbTask);
                p_genericMessageItem = objEdbTask.m_oTaskItem;
                p_edbMessageOffset = objEdbTask.m_edbMessageOffset;
                p_attachOffsetList = objEdbTask.m_attachOffsetList;
            }
            else if (objEdbContact != null)
            {
                // A contact entry holds either a contact or a distribution list. The full name is
                // filled in only for contacts.
                if (objEdbContact.m_oContact != null)
                {
                    checkContactFullName(objEdbContact.m_oContact);
                    p_genericMessageItem = objEdbContact.m_oContact;
                }
                else
                {
                    p_genericMessageItem = objEdbContact.m_oDistList;
                }

                p_edbMessageOffset = objEdbContact.m_edbMessageOffset;
                p_attachOffsetList = objEdbContact.m_attachOffsetList;
            }
            else if (objEdbNote != null)
            {
                // Notes get no view table properties here. GetNote fills an empty subject and a
                // missing creation time afterwards.
                p_genericMessageItem = objEdbNote.m_oNoteItem;
                p_edbMessageOffset = objEdbNote.m_edbMessageOffset;
                p_attachOffsetList = objEdbNote.m_attachOffsetList;
            }

            // Both map entries are removed, so each index yields its item only once.
            if (m_appVariables.m_hshAlternateMap.ContainsKey(p_strMessageIndex))
            {
                m_appVariables.m_hshAlternateMap.Remove(p_strMessageIndex);
            }

            // p_hashMap is passed by ref, but only its contents change, and the caller's map
            // reference is kept.
            if (p_hashMap.ContainsKey(p_strMessageIndex))
            {
                p_hashMap.Remove(p_strMessageIndex);
            }
        }
        #endregion

        /// <summary>
        /// Fills a missing full name on a contact before it is returned. A name that is already set
        /// is left alone, and any error is only logged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void checkContactFullName(TORTEZA.SysMessagingItems.ContactItem p_objContact)
        {
            try
            {
                // An empty full name is rebuilt from its parts in the order title, first, middle,
                // last, suffix. For example, "Dr", "Ann", "Lee" gives "Dr Ann Lee". Without a
                // title the result starts with a space, such as " Ann Lee".
                if (string.IsNullOrEmpty(p_objContact.FullName))
                {
                    if (!string.IsNullOrEmpty(p_objContact.Title))
                    {
                        p_objContact.FullName = p_objContact.FullName + p_objContact.Title;
                    }
                    if (!string.IsNullOrEmpty(p_objContact.FirstName))
                    {
                        p_objContact.FullName = p_objContact.FullName + " " + p_objContact.FirstName;
                    }
                    if (!string.IsNullOrEmpty(p_objContact.MiddleName))
                    {
                        p_objContact.FullName = p_objContact.FullName + " " + p_objContact.MiddleName;
                    }
                    // Empty parts are skipped, so a missing part adds no extra space. For example,
                    // title "Mr", last "Lee" and suffix "Jr" give "Mr Lee Jr".
                    if (!string.IsNullOrEmpty(p_objContact.LastName))
                    {
                        p_objContact.FullName = p_objContact.FullName + " " + p_objContact.LastName;
                    }
                    if (!string.IsNullOrEmpty(p_objContact.Suffix))
                    {
                        p_objContact.FullName = p_objContact.FullName + " " + p_objContact.Suffix;
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
        }

        /// <summary>
        /// Copies view table values onto a recovered mail worker. The row comes from m_dtabItems
        /// when that is loaded, and otherwise from the persisted table when m_blPersist is on. With
        /// neither source, the worker receives null. objParam's From and Subject are refreshed only
        /// from the in-memory row.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetMailProperties(string p_strMessageIndex, MsgParam objParam, ref EmailItemWorker p_emailItemWorker)
        {
            try
            {
                DataRow[] arrDataRows = null;
                DataRow dtRow = null;
                System.Data.OleDb.OleDbDataReader reader = null;
                ViewTableMailProperties viewTableMailProperties = null;
                // On the 2013 format no view-table properties are applied to mail.
                if (this.m_appVariables.m_formatVersion != (int)EdbEngine.FormatVersion.EXCHANGE2013)
                {
                    // When the view table was not kept in memory but persistence is on, the row is
                    // read back from the local database table named after the folder id.
                    if (this.m_dtabItems == null && this.m_appVariables.m_blPersist)
                    {
                        // The index is bound to the persisted Id1 column. See getRowFromDB for the
                        // query it builds.
                        reader = getRowFromDB("Id1 = ?", p_strMessageIndex);
                        viewTableMailProperties = getMailTableProperties(reader);
                        if (reader != null) reader.Close();
                    }
                    else if (this.m_dtabItems != null)
                    {
                        // This uses the same filter as GetMessageAsEML, so folder id and message
                        // id must both match.
                        arrDataRows = this.m_dtabItems.Select("FolderID = '" + this.strFolderID + "'" + " " + "and" + " " + "Id = '" + p_strMessageIndex + "'");
                        if (arrDataRows != null && arrDataRows.Length > 0)
                        {
                            dtRow = arrDataRows[0];
                            objParam.strFrom = dtRow["From"].ToString();
                            objParam.strSubject = dtRow["Subject"].ToString();
                            viewTableMailProperties = getMailTableProperties(dtRow);
                        }
                    }
                    // This is called even when no row was found, in which case null is passed.
                    p_emailItemWorker.SetPropertiesFromViewTable(viewTableMailProperties);
                }

            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
        }

        /// <summary>
        /// Get Mail table properties
        /// </summary>
        /// <param name="p_dtRow"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ViewTableMailProperties getMailTableProperties(DataRow p_dtRow)
        {
            // Returns null only for a null row. Otherwise it returns a new object holding
            // whichever fields were read before any failure.
            ViewTableMailProperties mailTableProperties = null;
            try
            {
                if (p_dtRow != null)
                {
                    mailTableProperties = new ViewTableMailProperties();
                    // Each column is checked for existence because view tables differ between
                    // formats. A parse failure stops the remaining fields, but the partly filled
                    // object is still returned.
                    if (p_dtRow.Table.Columns.Contains("Date") && p_dtRow["Date"] != null && p_dtRow["Date"] != DBNull.Value)
                    {
                        // DateTime.Parse reads the text in the current culture. Text it cannot
                        // read throws, which stops the remaining fields as noted above.
                        mailTableProperties.Date = DateTime.Parse(p_dtRow["Date"].ToString());
                    }
                    // Subject, From and MessageID are checked against null but not DBNull. A
                    // DBNull value becomes an empty string through ToString.
                    if (p_dtRow.Table.Columns.Contains("Subject") && p_dtRow["Subject"] != null)
                    {
                        mailTableProperties.Subject = p_dtRow["Subject"].ToString();
                    }
                    if (p_dtRow.Table.Columns.Contains("From") && p_dtRow["From"] != null)
                    {
                        mailTableProperties.From = p_dtRow["From"].ToString();
                    }
                    if (p_dtRow.Table.Columns.Contains("MessageID") && p_dtRow["MessageID"] != null)
                    {
                        mailTableProperties.MessageID = p_dtRow["MessageID"].ToString();
                    }
                    // Size must be whole-number text. For example, "1024" gives 1024, while
                    // "1024.5" throws in Convert.ToInt32 and stops the later fields.
                    if (p_dtRow.Table.Columns.Contains("Size") && p_dtRow["Size"] != null && !string.IsNullOrEmpty(p_dtRow["Size"].ToString()))
                    {
                        mailTableProperties.Size = Convert.ToInt32(p_dtRow["Size"].ToString());
                    }
                    if (p_dtRow.Table.Columns.Contains("Read") && p_dtRow["Read"] != null && !string.IsNullOrEmpty(p_dtRow["Read"].ToString()))
                    {
                        // Any value other than "true", in any case, is read as unread.
                        if (p_dtRow["Read"].ToString().ToUpper() == "TRUE")
                        {
                            mailTableProperties.Read = true;
                        }
                        else
                        {
                            mailTableProperties.Read = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return mailTableProperties;
        }

        /// <summary>
        /// Get Calendar table properties
        /// </summary>
        /// <param name="p_dtRow"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ViewTableCalendarProperties getCalendarTableProperties(DataRow p_dtRow)
        {
            // Returns null only for a null row. Subject is read on every format, while start and
            // end times are skipped on the 2010 format as noted below.
            ViewTableCalendarProperties objCalendarTableProperties = null;
            try
            {
                if (p_dtRow != null)
                {
                    objCalendarTableProperties = new ViewTableCalendarProperties();
                    // Start and end times are not taken from the view row on the 2010 format.
                    if (this.m_appVariables.m_formatVersion != (int)EdbEngine.FormatVersion.EXCHANGE2010)
                    {
                        DateTime fDateTime;
                        if (p_dtRow.Table.Columns.Contains("Start Time") && p_dtRow["Start Time"] != null && p_dtRow["Start Time"] != DBNull.Value)
                        {
                            fDateTime = DateTime.Parse(p_dtRow["Start Time"].ToString());
                            objCalendarTableProperties.StartTime = fDateTime;
                        }
                        if (p_dtRow.Table.Columns.Contains("End Time") && p_dtRow["End Time"] != null && p_dtRow["End Time"] != DBNull.Value)
                        {
                            fDateTime = DateTime.Parse(p_dtRow["End Time"].ToString());
                            objCalendarTableProperties.EndTime = fDateTime;
                        }
                    }


                    // Unlike the other fields, Subject is not checked for existence first. A
                    // missing column throws, is logged, and the object is returned without a
                    // subject.
                    if (p_dtRow["Subject"] != null)
                    {
                        objCalendarTableProperties.Subject = p_dtRow["Subject"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return objCalendarTableProperties;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ViewTableCalendarProperties getCalendarTableProperties(System.Data.OleDb.OleDbDataReader f_objData)
        {
            // This reader overload returns a new object even when the reader is null or has no
            // current row. In that case GetColValue yields null for every column and the fields
            // stay unset.
            ViewTableCalendarProperties objCalendarTableProperties = null;
            try
            {
                objCalendarTableProperties = new ViewTableCalendarProperties();

                // Persisted column names carry a "1" suffix and use underscores for spaces,
                // matching getCreateTableQuery. For example, "Start Time" becomes "Start_Time1".
                objCalendarTableProperties.Id = GetColValue(f_objData, "Id1");
                objCalendarTableProperties.Type = GetColValue(f_objData, "Type1");
                objCalendarTableProperties.FolderId = GetColValue(f_objData, "Folder_Id1");
                objCalendarTableProperties.Subject = GetColValue(f_objData, "Subject1");

                // Each date column is fetched twice, once for the empty test and once to parse. An
                // unparsable value throws, and the dates after it are skipped.
                if (!string.IsNullOrEmpty(GetColValue(f_objData, "Start_Time1")))
                    objCalendarTableProperties.StartTime = DateTime.Parse(GetColValue(f_objData, "Start_Time1"));
                if (!string.IsNullOrEmpty(GetColValue(f_objData, "Date1")))
                    objCalendarTableProperties.Date = DateTime.Parse(GetColValue(f_objData, "Date1"));
                if (!string.IsNullOrEmpty(GetColValue(f_objData, "End_Time1")))
                    objCalendarTableProperties.EndTime = DateTime.Parse(GetColValue(f_objData, "End_Time1"));
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return objCalendarTableProperties;
        }

        /// <summary>
        /// Get Task table properties
        /// </summary>
        /// <param name="p_dtRow"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ViewTableTaskProperties getTaskTableProperties(DataRow p_dtRow)
        {
            // Only the subject is taken from a task row, and a null row gives null.
            ViewTableTaskProperties objCalendarTableProperties = null;
            try
            {
                if (p_dtRow != null)
                {
                    objCalendarTableProperties = new ViewTableTaskProperties();
                    if (p_dtRow.Table.Columns.Contains("Subject") && p_dtRow["Subject"] != null)
                    {
                        objCalendarTableProperties.Subject = p_dtRow["Subject"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return objCalendarTableProperties;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ViewTableTaskProperties getTaskTableProperties(System.Data.OleDb.OleDbDataReader f_objData)
        {
            // This reader overload reads only Subject1, so a reader without a row gives an object
            // whose subject is null.
            ViewTableTaskProperties objCalendarTableProperties = null;
            try
            {
                objCalendarTableProperties = new ViewTableTaskProperties();
                objCalendarTableProperties.Subject = GetColValue(f_objData, "Subject1");
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return objCalendarTableProperties;
        }

        /// <summary>
        /// Get Journal table properties
        /// </summary>
        /// <param name="p_dtRow"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ViewTableJournalProperties getJournalTableProperties(DataRow p_dtRow)
        {
            // Only the subject is taken from a journal row, and a null row gives null.
            ViewTableJournalProperties objCalendarTableProperties = null;
            try
            {
                if (p_dtRow != null)
                {
                    objCalendarTableProperties = new ViewTableJournalProperties();
                    if (p_dtRow.Table.Columns.Contains("Subject") && p_dtRow["Subject"] != null)
                    {
                        objCalendarTableProperties.Subject = p_dtRow["Subject"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return objCalendarTableProperties;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ViewTableJournalProperties getJournalTableProperties(System.Data.OleDb.OleDbDataReader f_objData)
        {
            // This reader overload reads only Subject1, as the task version does.
            ViewTableJournalProperties objCalendarTableProperties = null;
            try
            {
                objCalendarTableProperties = new ViewTableJournalProperties();
                objCalendarTableProperties.Subject = GetColValue(f_objData, "Subject1");
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return objCalendarTableProperties;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ViewTableMailProperties getMailTableProperties(System.Data.OleDb.OleDbDataReader f_objData)
        {
            // Reads every persisted mail column. HasAttachment, Importance, FollowUp and
            // Sensitivity stay as text, and the DataRow overload does not set them at all.
            ViewTableMailProperties mailTableProperties = null;
            try
            {
                mailTableProperties = new ViewTableMailProperties();

                mailTableProperties.Id = GetColValue(f_objData, "Id1");
                mailTableProperties.From = GetColValue(f_objData, "From1");
                mailTableProperties.Subject = GetColValue(f_objData, "Subject1");
                mailTableProperties.Type = GetColValue(f_objData, "Type1");
                mailTableProperties.FolderID = GetColValue(f_objData, "FolderID1");
                mailTableProperties.HasAttachment = GetColValue(f_objData, "Has_Attachment1");
                mailTableProperties.Importance = GetColValue(f_objData, "Importance1");
                mailTableProperties.FollowUp = GetColValue(f_objData, "FollowUp1");
                mailTableProperties.Sensitivity = GetColValue(f_objData, "Sensitivity1");
                mailTableProperties.MessageID = GetColValue(f_objData, "MessageID1");
                // Size1 is read as text and converted, so whole-number text such as "1024" becomes
                // 1024. Any other text throws and stops Date1 and Read1.
                if (!string.IsNullOrEmpty(GetColValue(f_objData, "Size1")))
                    mailTableProperties.Size = Convert.ToInt32(GetColValue(f_objData, "Size1"));
                if (!string.IsNullOrEmpty(GetColValue(f_objData, "Date1")))
                    mailTableProperties.Date = DateTime.Parse(GetColValue(f_objData, "Date1"));
                // Convert.ToBoolean accepts "True" or "False" in any case and throws on other
                // text. The DataRow overload compares the text with "TRUE" instead.
                if (!string.IsNullOrEmpty(GetColValue(f_objData, "Read1")))
                    mailTableProperties.Read = Convert.ToBoolean(GetColValue(f_objData, "Read1"));
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return mailTableProperties;
        }

        /// <summary>
        /// Every reader overload reads through this helper, so a null result cannot tell a missing
        /// column, a null reader, no current row and a database null apart.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetColValue(System.Data.OleDb.OleDbDataReader f_objData, string colName)
        {
            string colValue = null;
            try
            {
                // A missing column or a reader without a current row throws. That is swallowed,
                // and null is returned as if the value were empty.
                if (f_objData != null && f_objData[colName] != null && f_objData[colName] != System.DBNull.Value)
                {
                    colValue = f_objData[colName].ToString();
                }
            }
            catch (Exception)
            {
            }
            return colValue;
        }

        #region CALENDAR

        /// <summary>
        /// Recovers one calendar item from a view row's values with the same map, table and
        /// FindRecord steps as GetMessageAsObject, but using EdbCalendar's static map. After a
        /// success it marks recurrence and applies the time zone to an appointment. It returns true
        /// when FindRecord succeeded, even if no appointment came back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool GetCalendar(object[] p_itemArray,
            out TORTEZA.SysMessagingItems.GenericMessageItem p_genericMessageItem, out EdbEngine.EdbMessageOffset p_edbMessageOffset, out ArrayList p_attachOffsetList)
        {
            bool boolRetVal = false;
            // Default class used when column 2 does not supply one, and always on the 2013 format.
            string strMessageClass = "IPM.Appointment";
            p_genericMessageItem = null;
            p_edbMessageOffset = null;
            p_attachOffsetList = null;
            string strTableNameToSearch = "";
            string strMessageIndex = string.Empty;
            string p_strInternetMsgId = string.Empty;

            try
            {
                if (p_itemArray[0] != null)
                {
                    //In Index 0 - Message Index is kept
                    strMessageIndex = p_itemArray[0].ToString();
                }

                #region assigned to message class
                if ((this.m_appVariables.m_formatVersion != (int)EdbEngine.FormatVersion.EXCHANGE2013))
                {
                    // For calendar items the message class is in column 2.
                    if (p_itemArray.Length > 2 && p_itemArray[2] != null && !string.IsNullOrEmpty(p_itemArray[2].ToString()))
                    {
                        strMessageClass = p_itemArray[2].ToString();
                    }

                }
                #endregion
                // On 2013 a non-null column 1 becomes the search key, while the calendar map stays
                // keyed by the index from column 0.
                if ((this.m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013)
                    && p_itemArray[1] != null)
                {
                    p_strInternetMsgId = p_itemArray[1].ToString();
                }
                // EdbCalendar.m_hshCalendarMap is shared across folders. An index already present
                // is skipped and false is returned.
                if (!string.IsNullOrEmpty(strMessageIndex) && !EdbCalendar.m_hshCalendarMap.Contains(strMessageIndex))
                {
                    // The table choice matches GetMessageAsObject: a body table or Msg before
                    // 2013, and the mailbox's Message_ table on 2013.
                    if (this.m_appVariables.m_formatVersion != (int)EdbEngine.FormatVersion.EXCHANGE2013)
                    {
                        if (this.m_appVariables.m_intPageSize == 32768)
                        {
                            if (this.m_appVariables.isPublicFolderScan)
                            {
                                strTableNameToSearch = "Body-" + EdbMailbox.GetFormattedId(this.strFolderID);
                            }
                            else
                            {
                                strTableNameToSearch = "Body-" + EdbMailbox.GetFormattedId(this.strMailboxId);
                            }
                        }
                        else
                        {
                            strTableNameToSearch = "Msg";
                        }
                    }
                    else
                    {
                        strTableNameToSearch = "Message_" + this.strMailboxId;
                    }

                    MsgParam objParam = new MsgParam();
                    // Unlike mail, the calendar map is written without taking lock_hshMessageMap.
                    EdbCalendar.m_hshCalendarMap[strMessageIndex] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                    if ((this.m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013)
                    && !string.IsNullOrEmpty(p_strInternetMsgId))
                    {
                        boolRetVal = EdbTable.FindRecord(strTableNameToSearch, p_strInternetMsgId, ref objParam,
                        ref strMessageClass, this.m_appVariables);
                    }
                    else
                        boolRetVal = EdbTable.FindRecord(strTableNameToSearch, strMessageIndex, ref objParam,
                        ref strMessageClass, this.m_appVariables);
                    // On success GetGenericMessage takes the built item and removes the index from
                    // the calendar map.
                    if (boolRetVal && EdbCalendar.m_hshCalendarMap.Contains(strMessageIndex))
                    {
                        GetGenericMessage(strMessageIndex, ref p_genericMessageItem, ref p_edbMessageOffset, ref p_attachOffsetList,
                              ref objParam, ref EdbCalendar.m_hshCalendarMap, enmHashMap.CALENDAR);
                    }

                    // The helper is created whenever this block runs, but it is used only when the
                    // result is an AppointmentItem.
                    SysReader2CommanMethods objSysReader2CommanMethods = new SysReader2CommanMethods();
                    TORTEZA.SysMessagingItems.AppointmentItem objApntItem = p_genericMessageItem as
                        TORTEZA.SysMessagingItems.AppointmentItem;
                    // Only appointments get recurrence and time zone handling, and any other item
                    // type is returned as built.
                    if (objApntItem != null)
                    {
                        // A non-null recurrence state marks the appointment as recurring before
                        // the recurrence is expanded. The time zone is applied to every
                        // appointment found.
                        if (objApntItem.RecurrenceState != null)
                        {
                            objApntItem.IsRecurring = true;
                            objSysReader2CommanMethods.setRecuurence(objApntItem);
                        }
                        objSysReader2CommanMethods.setTimeZone(ref objApntItem);
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return boolRetVal;
        }

        /// <summary>
        /// Applies calendar view properties on every format, including 2013. The row comes from
        /// m_dtabItems or, when that is null and m_blPersist is on, from the persisted table. The
        /// calendar receives null when no row matches.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetCalendarProperties(string p_strMessageIndex, ref EdbCalendar p_objEdbCalendar)
        {
            try
            {
                DataRow[] arrDataRows = null;
                DataRow dtRow = null;
                ViewTableCalendarProperties viewTableMailProperties = null;
                System.Data.OleDb.OleDbDataReader reader = null;
                // The persisted table is used only while m_dtabItems is null. Once rows are cached
                // they take precedence, even with m_blPersist on.
                if (this.m_dtabItems == null && this.m_appVariables.m_blPersist)
                {
                    reader = getRowFromDB("Id1 = ?", p_strMessageIndex);
                    viewTableMailProperties = getCalendarTableProperties(reader);
                    if (reader != null) reader.Close();
                }
                else if (this.m_dtabItems != null)
                {
                    // Calendar and journal rows are matched by Id alone, without FolderID, unlike
                    // mail and task rows.
                    arrDataRows = this.m_dtabItems.Select("Id = '" + p_strMessageIndex + "'");
                    if (arrDataRows != null && arrDataRows.Length > 0)
                    {
                        dtRow = arrDataRows[0];
                        viewTableMailProperties = getCalendarTableProperties(dtRow);
                    }
                }
                if (p_objEdbCalendar != null)
                {
                    p_objEdbCalendar.SetPropertiesFromViewTable(viewTableMailProperties);
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
        }
        /// <summary>
        /// Returns an open reader that the caller must close, or null when creating or running the
        /// command throws. A throw after ExecuteReader still returns the reader.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.Data.OleDb.OleDbDataReader getRowFromDB(string p_query, string p_value)
        {
            System.Data.OleDb.OleDbDataReader reader = null;
            try
            {
                // The persisted table is named by the folder id. The value is bound as an OLE DB
                // positional parameter, and null becomes an empty string.
                string strTableNameToSearch = "select * from " + this.m_strFolderID + " where " + p_query;
                // The command object is shared through m_appVariables and replaced on each call.
                m_appVariables.m_oleDbObjects.m_objCommand = m_appVariables.m_oleDbObjects.m_objConnection.CreateCommand();
                // Example: folder id 0A01000000001234 with query "Id1 = ?" and value 5 gives
                // select * from 0A01000000001234 where Id1 = ?, with 5 bound to the placeholder.
                // OLE DB binds ? placeholders by position, so the parameter name is not used.
                m_appVariables.m_oleDbObjects.m_objCommand.CommandText = strTableNameToSearch;
                m_appVariables.m_oleDbObjects.m_objCommand.Parameters.AddWithValue("?", (object)p_value ?? string.Empty);
                reader = m_appVariables.m_oleDbObjects.m_objCommand.ExecuteReader();
                // The reader is left positioned on the first matching row, or on no row when
                // nothing matched, in which case every GetColValue call returns null.
                if (reader.HasRows)
                {
                    reader.Read();
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return reader;
        }
        #endregion
        #region CONTACT
        /// <summary>
        /// Recovers one contact or distribution list, following the same steps as GetCalendar with
        /// EdbContact's static map and no extra processing. GetGenericMessage fills a missing full
        /// name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool GetContact(object[] p_itemArray,
            out TORTEZA.SysMessagingItems.GenericMessageItem p_genericMessageItem, out EdbEngine.EdbMessageOffset p_edbMessageOffset, out ArrayList p_attachOffsetList)
        {
            bool boolRetVal = false;
            // Default class used when column 1 gives none, and always on the 2013 format.
            string strMessageClass = "IPM.Contact";
            p_genericMessageItem = null;
            p_edbMessageOffset = null;
            p_attachOffsetList = null;
            string strTableNameToSearch = "";
            string strMessageIndex = string.Empty;
            string p_strInternetMsgId = string.Empty;

            try
            {
                if (p_itemArray[0] != null)
                {
                    //In Index 0 - Message Index is kept
                    strMessageIndex = p_itemArray[0].ToString();
                }

                #region assigned to messageclass
                if ((this.m_appVariables.m_formatVersion != (int)EdbEngine.FormatVersion.EXCHANGE2013))
                {
                    // For contacts the class is in column 1. On the 2013 format the same column
                    // holds the internet message id instead.
                    if (p_itemArray.Length > 1 && p_itemArray[1] != null && !string.IsNullOrEmpty(p_itemArray[1].ToString()))
                    {
                        strMessageClass = p_itemArray[1].ToString();
                    }

                }
                #endregion
                if ((this.m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013)
                    && p_itemArray[1] != null)
                {
                    p_strInternetMsgId = p_itemArray[1].ToString();
                }
                // EdbContact's map is static, so an index already in it from any folder is
                // skipped, and false is returned with null outputs.
                if (!string.IsNullOrEmpty(strMessageIndex) && !EdbContact.m_hshContactMap.Contains(strMessageIndex))
                {
                    // The table choice is the same as in GetCalendar.
                    if (this.m_appVariables.m_formatVersion != (int)EdbEngine.FormatVersion.EXCHANGE2013)
                    {
                        if (this.m_appVariables.m_intPageSize == 32768)
                        {
                            if (this.m_appVariables.isPublicFolderScan)
                            {
                                strTableNameToSearch = "Body-" + EdbMailbox.GetFormattedId(this.strFolderID);
                            }
                            else
                            {
                                strTableNameToSearch = "Body-" + EdbMailbox.GetFormattedId(this.strMailboxId);
                            }
                        }
                        else
                        {
                            strTableNameToSearch = "Msg";
                        }
                    }
                    else
                    {
                        strTableNameToSearch = "Message_" + this.strMailboxId;
                    }

                    MsgParam objParam = new MsgParam();
                    // The marker asks for an object rather than a file, and GetGenericMessage
                    // later finds the built contact under the same index.
                    EdbContact.m_hshContactMap[strMessageIndex] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                    if ((this.m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013)
                    && !string.IsNullOrEmpty(p_strInternetMsgId))
                    {
                        boolRetVal = EdbTable.FindRecord(strTableNameToSearch, p_strInternetMsgId, ref objParam,
                        ref strMessageClass, this.m_appVariables);
                    }
                    else
                        boolRetVal = EdbTable.FindRecord(strTableNameToSearch, strMessageIndex, ref objParam,
                              ref strMessageClass, this.m_appVariables);

                    // On the 2013 format the record may have been found by internet id, but it is
                    // retrieved here by the index from column 0.
                    if (boolRetVal && EdbContact.m_hshContactMap.Contains(strMessageIndex))
                    {
                        GetGenericMessage(strMessageIndex, ref p_genericMessageItem, ref p_edbMessageOffset, ref p_attachOffsetList,
                       ref objParam, ref EdbContact.m_hshContactMap, enmHashMap.CONTACT);
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return boolRetVal;
        }
        #endregion

        #region JOURNAL
        /// <summary>
        /// Recovers one journal item with the same steps as GetContact, using EdbJounal's static
        /// map and taking the class from column 4.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool GetJournal(object[] p_itemArray,
            out TORTEZA.SysMessagingItems.GenericMessageItem p_genericMessageItem, out EdbEngine.EdbMessageOffset p_edbMessageOffset, out ArrayList p_attachOffsetList)
        {
            bool boolRetVal = false;
            string strMessageClass = "IPM.Journal";
            string strTableNameToSearch = "";
            p_genericMessageItem = null;
            p_edbMessageOffset = null;
            p_attachOffsetList = null;
            string strMessageIndex = string.Empty;
            string p_strInternetMsgId = string.Empty;

            try
            {
                if (p_itemArray[0] != null)
                {
                    //In Index 0 - Message Index is kept
                    strMessageIndex = p_itemArray[0].ToString();
                }

                #region assigned to messageclass
                if ((this.m_appVariables.m_formatVersion != (int)EdbEngine.FormatVersion.EXCHANGE2013))
                {
                    // For journal items the message class is in column 4.
                    if (p_itemArray.Length > 4 && p_itemArray[4] != null && !string.IsNullOrEmpty(p_itemArray[4].ToString()))
                    {
                        strMessageClass = p_itemArray[4].ToString();
                    }

                }
                #endregion
                if ((this.m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013)
                    && p_itemArray[1] != null)
                {
                    p_strInternetMsgId = p_itemArray[1].ToString();
                }
                // An index already in the journal map returns false with null outputs.
                if (!string.IsNullOrEmpty(strMessageIndex) && !EdbJounal.m_hshJournalMap.Contains(strMessageIndex))
                {
                    if (this.m_appVariables.m_formatVersion != (int)EdbEngine.FormatVersion.EXCHANGE2013)
                    {
                        if (this.m_appVariables.m_intPageSize == 32768)
                        {
                            if (this.m_appVariables.isPublicFolderScan)
                            {
                                strTableNameToSearch = "Body-" + EdbMailbox.GetFormattedId(this.strFolderID);
                            }
                            else
                            {
                                strTableNameToSearch = "Body-" + EdbMailbox.GetFormattedId(this.strMailboxId);
                            }
                        }
                        else
                        {
                            strTableNameToSearch = "Msg";
                        }
                    }
                    else
                    {
                        strTableNameToSearch = "Message_" + this.strMailboxId;
                    }

                    MsgParam objParam = new MsgParam();
                    // This is an indexer assignment, so a leftover marker under the same index is
                    // overwritten rather than throwing.
                    EdbJounal.m_hshJournalMap[strMessageIndex] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                    if ((this.m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013)
                    && !string.IsNullOrEmpty(p_strInternetMsgId))
                    {
                        boolRetVal = EdbTable.FindRecord(strTableNameToSearch, p_strInternetMsgId, ref objParam,
                        ref strMessageClass, this.m_appVariables);
                    }
                    else
                        boolRetVal = EdbTable.FindRecord(strTableNameToSearch, strMessageIndex, ref objParam,
                              ref strMessageClass, this.m_appVariables);
                    if (boolRetVal && EdbJounal.m_hshJournalMap.Contains(strMessageIndex))
                    {
                        GetGenericMessage(strMessageIndex, ref p_genericMessageItem, ref p_edbMessageOffset, ref p_attachOffsetList,
                     ref objParam, ref EdbJounal.m_hshJournalMap, enmHashMap.JOURNAL);
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return boolRetVal;
        }

        /// <summary>
        /// Applies journal view properties from the in-memory row or the persisted table, matching
        /// by id only, and then fills an empty Type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetJournalProperties(string p_strMessageIndex, ref EdbJounal p_objEdbJournal)
        {
            try
            {
                DataRow[] arrDataRows = null;
                DataRow dtRow = null;
                ViewTableJournalProperties mailTableProperties = null;
                System.Data.OleDb.OleDbDataReader reader = null;
                if (this.m_dtabItems == null && this.m_appVariables.m_blPersist)
                {
                    reader = getRowFromDB("Id1 = ?", p_strMessageIndex);
                    mailTableProperties = getJournalTableProperties(reader);
                    if (reader != null) reader.Close();
                }
                else if (this.m_dtabItems != null)
                {
                    arrDataRows = this.m_dtabItems.Select("Id = '" + p_strMessageIndex + "'");
                    if (arrDataRows != null && arrDataRows.Length > 0)
                    {
                        dtRow = arrDataRows[0];
                        mailTableProperties = getJournalTableProperties(dtRow);
                    }
                }
                if (p_objEdbJournal != null)
                {
                    p_objEdbJournal.SetPropertiesFromViewTable(mailTableProperties);
                }
                // A journal with no Type gets its EntryID as the Type.
                if (string.IsNullOrEmpty(p_objEdbJournal.m_oJournal.Type))
                {
                    p_objEdbJournal.m_oJournal.Type = p_objEdbJournal.m_oJournal.EntryID;
                }

            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
        }
        #endregion

        #region NOTE
        /// <summary>
        /// Recovers one sticky note with the same steps as GetContact, using EdbNote's static map
        /// and column 5 for the class. It then fills an empty subject and a missing creation time
        /// from the item array.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool GetNote(object[] p_itemArray,
            out TORTEZA.SysMessagingItems.GenericMessageItem p_genericMessageItem, out EdbEngine.EdbMessageOffset p_edbMessageOffset, out ArrayList p_attachOffsetList)
        {
            bool boolRetVal = false;
            string strMessageClass = "IPM.StickyNote";
            string strTableNameToSearch = "";
            p_genericMessageItem = null;
            p_edbMessageOffset = null;
            p_attachOffsetList = null;
            string strMessageIndex = string.Empty;
            string p_strInternetMsgId = string.Empty;

            try
            {
                if (p_itemArray[0] != null)
                {
                    //In Index 0 - Message Index is kept
                    strMessageIndex = p_itemArray[0].ToString();
                }

                #region assigned to messageclass
                if ((this.m_appVariables.m_formatVersion != (int)EdbEngine.FormatVersion.EXCHANGE2013))
                {
                    // For notes the message class is in column 5.
                    if (p_itemArray.Length > 5 && p_itemArray[5] != null && !string.IsNullOrEmpty(p_itemArray[5].ToString()))
                    {
                        strMessageClass = p_itemArray[5].ToString();
                    }

                }
                #endregion
                if ((this.m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013)
                    && p_itemArray[1] != null)
                {
                    p_strInternetMsgId = p_itemArray[1].ToString();
                }
                if (!string.IsNullOrEmpty(strMessageIndex) && !EdbNote.f_hshNoteMap.Contains(strMessageIndex))
                {
                    // The table choice is the same as in GetCalendar.
                    if (this.m_appVariables.m_formatVersion != (int)EdbEngine.FormatVersion.EXCHANGE2013)
                    {
                        if (this.m_appVariables.m_intPageSize == 32768)
                        {
                            if (this.m_appVariables.isPublicFolderScan)
                            {
                                strTableNameToSearch = "Body-" + EdbMailbox.GetFormattedId(this.strFolderID);
                            }
                            else
                            {
                                strTableNameToSearch = "Body-" + EdbMailbox.GetFormattedId(this.strMailboxId);
                            }
                        }
                        else
                        {
                            strTableNameToSearch = "Msg";
                        }
                    }
                    else
                    {
                        strTableNameToSearch = "Message_" + this.strMailboxId;
                    }

                    MsgParam objParam = new MsgParam();
                    EdbNote.f_hshNoteMap[strMessageIndex] =
                        enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                    if ((this.m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013)
                    && !string.IsNullOrEmpty(p_strInternetMsgId))
                    {
                        boolRetVal = EdbTable.FindRecord(strTableNameToSearch, p_strInternetMsgId, ref objParam,
                        ref strMessageClass, this.m_appVariables);
                    }
                    else
                        boolRetVal = EdbTable.FindRecord(strTableNameToSearch, strMessageIndex, ref objParam,
                              ref strMessageClass, this.m_appVariables);
                    if (boolRetVal && EdbNote.f_hshNoteMap.Contains(strMessageIndex))
                    {
                        GetGenericMessage(strMessageIndex, ref p_genericMessageItem, ref p_edbMessageOffset, ref p_attachOffsetList,
                       ref objParam, ref EdbNote.f_hshNoteMap, enmHashMap.NOTE);
                    }
                    // This block also runs when FindRecord failed. The output is then null and
                    // nothing changes.
                    if (p_genericMessageItem != null)
                    {
                        TORTEZA.SysMessagingItems.NoteItem objNote = p_genericMessageItem as TORTEZA.SysMessagingItems.NoteItem;
                        if (objNote != null)
                        {
                            // An empty note subject falls back to column 3, and a missing creation
                            // time falls back to column 4. A null or unparsable column 4 throws,
                            // is logged, and the method returns false even if the note was built.
                            if (string.IsNullOrEmpty(objNote.Subject))
                            {
                                if (p_itemArray != null && p_itemArray.Length > 3)
                                {
                                    // Column 3 is used as it stands, so a null value there throws
                                    // in ToString and the exception is logged.
                                    objNote.Subject = p_itemArray[3].ToString();
                                }
                            }
                            if (objNote.CreationTime == DateTime.MinValue)
                            {
                                // DateTime.MinValue is taken as an unset creation time. Column 4
                                // is parsed in the current culture.
                                objNote.CreationTime = DateTime.Parse(p_itemArray[4].ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This catch logs and returns boolRetVal as it stood, so a throw after a
                // successful FindRecord still returns true.
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return boolRetVal;
        }
        #endregion

        #region TASK
        /// <summary>
        /// Recovers one task with the same steps as GetContact, using EdbTask's static map and
        /// column 7 for the class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool GetTask(object[] p_itemArray,
            out TORTEZA.SysMessagingItems.GenericMessageItem p_genericMessageItem, out EdbEngine.EdbMessageOffset p_edbMessageOffset, out ArrayList p_attachOffsetList)
        {
            bool boolRetVal = false;
            string strMessageClass = "IPM.Task";
            string strTableNameToSearch = "";
            p_genericMessageItem = null;
            p_edbMessageOffset = null;
            p_attachOffsetList = null;
            string strMessageIndex = string.Empty;
            string p_strInternetMsgId = string.Empty;

            try
            {
                if (p_itemArray[0] != null)
                {
                    //In Index 0 - Message Index is kept
                    strMessageIndex = p_itemArray[0].ToString();
                }

                #region assigned to messageclass
                if ((this.m_appVariables.m_formatVersion != (int)EdbEngine.FormatVersion.EXCHANGE2013))
                {
                    // For tasks the message class is in column 7.
                    if (p_itemArray.Length > 7 && p_itemArray[7] != null && !string.IsNullOrEmpty(p_itemArray[7].ToString()))
                    {
                        strMessageClass = p_itemArray[7].ToString();
                    }

                }
                #endregion
                if ((this.m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013)
                    && p_itemArray[1] != null)
                {
                    p_strInternetMsgId = p_itemArray[1].ToString();
                }
                // An index already in the task map returns false with null outputs.
                if (!string.IsNullOrEmpty(strMessageIndex) && !EdbTask.m_hshTaskMap.Contains(strMessageIndex))
                {
                    // The table choice is the same as in GetCalendar.
                    if (this.m_appVariables.m_formatVersion != (int)EdbEngine.FormatVersion.EXCHANGE2013)
                    {
                        if (this.m_appVariables.m_intPageSize == 32768)
                        {
                            if (this.m_appVariables.isPublicFolderScan)
                            {
                                strTableNameToSearch = "Body-" + EdbMailbox.GetFormattedId(this.strFolderID);
                            }
                            else
                            {
                                strTableNameToSearch = "Body-" + EdbMailbox.GetFormattedId(this.strMailboxId);
                            }
                        }
                        else
                        {
                            strTableNameToSearch = "Msg";
                        }
                    }
                    else
                    {
                        strTableNameToSearch = "Message_" + this.strMailboxId;
                    }

                    MsgParam objParam = new MsgParam();
                    EdbTask.m_hshTaskMap[strMessageIndex] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                    if ((this.m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013)
                    && !string.IsNullOrEmpty(p_strInternetMsgId))
                    {
                        boolRetVal = EdbTable.FindRecord(strTableNameToSearch, p_strInternetMsgId, ref objParam,
                        ref strMessageClass, this.m_appVariables);
                    }
                    else
                        boolRetVal = EdbTable.FindRecord(strTableNameToSearch, strMessageIndex, ref objParam,
                              ref strMessageClass, this.m_appVariables);
                    if (boolRetVal && EdbTask.m_hshTaskMap.Contains(strMessageIndex))
                    {
                        GetGenericMessage(strMessageIndex, ref p_genericMessageItem, ref p_edbMessageOffset, ref p_attachOffsetList,
                      ref objParam, ref EdbTask.m_hshTaskMap, enmHashMap.TASK);
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return boolRetVal;
        }

        /// <summary>
        /// Applies task view properties, matching in-memory rows by folder id and message id as
        /// mail does.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetTaskProperties(string p_strMessageIndex, ref EdbTask p_objEdbTask)
        {
            DataRow[] arrDataRows = null;
            DataRow dtRow = null;
            System.Data.OleDb.OleDbDataReader reader = null;
            ViewTableTaskProperties mailTableProperties = null;
            try
            {
                // Task view properties are applied only with 32 KB pages. Otherwise the task keeps
                // what FindRecord set.
                if (this.m_appVariables.m_intPageSize == 32768)
                {
                    // Source precedence is the same as in SetCalendarProperties and applies only
                    // inside the page size test.
                    if (this.m_dtabItems == null && this.m_appVariables.m_blPersist)
                    {
                        reader = getRowFromDB("Id1 = ?", p_strMessageIndex);
                        mailTableProperties = getTaskTableProperties(reader);
                        if (reader != null) reader.Close();
                    }
                    else if (this.m_dtabItems != null)
                    {
                        // Only the first row matching both ids is used.
                        arrDataRows = this.m_dtabItems.Select("FolderID = '" + this.strFolderID + "'" + " " + "and" + " " + "Id = '" + p_strMessageIndex + "'");
                        if (arrDataRows != null && arrDataRows.Length > 0)
                        {
                            dtRow = arrDataRows[0];
                            mailTableProperties = getTaskTableProperties(dtRow);
                        }
                    }
                    if (p_objEdbTask != null)
                    {
                        p_objEdbTask.SetPropertiesFromViewTable(mailTableProperties);
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
        }

        #endregion

        #region SetFields

        /// <summary>
        /// This function sets folder properties to folder object from system folder table.
        /// </summary>
        /// <param name="p_dictColVal">Key as column name and value are collection of same columns from different records.</param>
        /// <returns>Returns boolean value to specify function status.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool SetFields(ref Dictionary<string, ArrayList> p_dictColVal)
        {
            // Returns true once the folder has been processed, including when its mailbox is
            // unknown and only a log line is written. It returns false when the folder id is empty
            // or when any other failure escapes the column loop.
            bool boolRetVal = false;
            try
            {
                foreach (string strColKey in p_dictColVal.Keys)
                {
                    // A stop request ends field reading early. The fields read so far are still
                    // used for registration below.
                    if (this.m_appVariables.isStopEventRaised)
                        break;

                    // Each key maps to a list of values from several records, and only index 0 is
                    // read below.
                    ArrayList oColVal = p_dictColVal[strColKey];
                    try
                    {
                        // Only the first value of each column's list is used. Empty lists raise
                        // here, and that column is skipped by the inner catch.
                        if (oColVal != null && oColVal[0] != null)
                        {
                            string strVal = null;

                            // Binary columns are turned into upper-case hex with no separators.
                            // For example, bytes 01 AB give "01AB", which is the form used for the
                            // ids in the maps.
                            if (oColVal[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                            {
                                strVal = BitConverter.ToString((byte[])oColVal[0]).Replace("-", "");
                            }
                            else
                            {
                                strVal = oColVal[0].ToString();
                            }

                            // Unlisted keys are ignored. When a value arrives under both its name
                            // and its tag, such as DisplayName and S3001, the one enumerated last
                            // wins.
                            switch (strColKey)
                            {
                                case "L3601": //PidTagFolderType
                                    // Non-numeric text throws here. The inner catch logs it, and
                                    // only this column is skipped.
                                    this.intFolderType = Convert.ToInt32(strVal);
                                    break;
                                case "DisplayName": //PidTagDisplayName
                                case "S3001": //PidTagDisplayName
                                    this.strFolderName = strVal;
                                    // NUL characters are removed from the name, so "Inbox"
                                    // followed by a NUL becomes "Inbox".
                                    this.strFolderName = this.strFolderName.Replace("\0", "");
                                    break;
                                case "FolderId":
                                case "Q6748":
                                    // The folder id, often hex text from a binary column, becomes
                                    // the key in the folder tables.
                                    this.strFolderID = strVal;
                                    break;


                                case "ParentFolderId": //PidTagParentFolderId
                                case "Q6749": //PidTagParentFolderId
                                    this.strParentNodeId = strVal;
                                    break;
                                case "ContainerClass": //PidTagContainerClass
                                case "S3613": //PidTagContainerClass
                                    this.strContainerClass = strVal;
                                    this.strContainerClass = this.strContainerClass.Replace("\0", "");
                                    break;
                                case "Q6764":
                                    // In a public folder scan every folder gets the same fixed
                                    // mailbox id, whatever the column holds.
                                    if (this.m_appVariables.isPublicFolderScan)
                                    {
                                        this.strMailboxId = "0000000000000000";
                                    }
                                    else
                                    {
                                        this.strMailboxId = strVal;
                                    }
                                    break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                        // Column failures are logged at info level, not as errors.
                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace.ToString());
                    }
                }

                // A folder id is required. Without one an EdbException is thrown and logged, and
                // the method returns false without registering the folder.
                if (this.strFolderID != "")
                {
                    // A public scan registers and links the folder in the public store, whatever
                    // mailbox id it read.
                    if (this.m_appVariables.isPublicFolderScan)
                    {
                        // Public scans use the store held under key 0 in hshEDBPublicFolder.
                        EDBPublicFolder objEdbPubFolder = (EDBPublicFolder)this.m_appVariables.hshEDBPublicFolder[0];
                        // An earlier entry under the same id may be a dummy parent created before
                        // its real folder arrived. Its collected child ids are carried over before
                        // this folder replaces it, so no child is lost.
                        if (objEdbPubFolder.PublicFolders.ContainsKey(this.strFolderID)) //if hashtable contains a folder with this id
                        {
                            EdbFolder objFolder = (EdbFolder)objEdbPubFolder.PublicFolders[this.strFolderID];
                            this.alistSubFolderIds.AddRange(objFolder.alistSubFolderIds);
                            objEdbPubFolder.PublicFolders.Remove(this.strFolderID);
                        }
                        // Indexer assignment stores this folder whether or not an earlier entry
                        // was removed.
                        objEdbPubFolder.PublicFolders[this.strFolderID] = this;

                        // Linking comes after registration, so the child is already in
                        // PublicFolders when its parent's list is updated.
                        AddChildFolderForPublicFolder(this.strParentNodeId, this.strFolderID);
                    }
                    else if (m_appVariables.hshMailbox.Contains(this.m_strMailboxId))
                    {
                        // The mailbox is found by the id read from Q6764. The else branch below
                        // handles an unknown id.
                        EdbMailbox objMailbox = (EdbMailbox)m_appVariables.hshMailbox[this.m_strMailboxId];
                        // If a placeholder already exists for this id, its subfolder ids are
                        // merged here before the real folder takes its place.
                        if (objMailbox.MailBoxFolders.ContainsKey(this.strFolderID)) //if hashtable contains a folder with this id
                        {
                            EdbFolder objFolder = (EdbFolder)objMailbox.MailBoxFolders[this.strFolderID];
                            this.alistSubFolderIds.AddRange(objFolder.alistSubFolderIds);
                            objMailbox.MailBoxFolders.Remove(this.strFolderID);
                        }
                        // Registration comes before linking because the AddChildFolder methods
                        // look the child up in MailBoxFolders by id.
                        objMailbox.MailBoxFolders[this.strFolderID] = this;
                        // The hierarchy is linked differently for the 2013 format, which needs the
                        // special folder number.
                        if (this.m_appVariables.m_formatVersion != (int)EdbEngine.FormatVersion.EXCHANGE2013)
                        {
                            // Before 2013 the parent id may be the mailbox id itself, and
                            // AddChildFolder handles that case.
                            AddChildFolder(this.m_strMailboxId, this.strParentNodeId, this.strFolderID);
                        }
                        else
                        {
                            AddChildFolder_2013(this.m_strMailboxId, this.strParentNodeId, this.strFolderID, this.SpecialFolderNumber);
                        }
                    }
                    else
                    {
                        // An unknown mailbox leaves the folder unregistered and unlinked, but the
                        // method still returns true.
                        EdbEngine.ObjectHolder.m_objLogFile.Info("Mailbox ID " + this.m_strMailboxId + " not found for folder " + this.strFolderName);
                    }
                }
                else
                {
                    throw new EdbException((uint)EdbEngine.Errors.INTERNAL_ERROR_COULD_NOT_FIND_COLUMN_ID, "Could not find ID for Folder : " + this.strFolderName);
                }
                boolRetVal = true;
            }
            catch (EdbException ex)
            {
                // The missing-id case is logged at info level, and false is returned.
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.m_uintErrorCode.ToString() + ex.m_strErrorMsg);
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace.ToString());
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return (boolRetVal);
        }

        /// <summary>
        /// This function sets folder properties to folder object from system folder table.
        /// </summary>
        /// <param name="p_dictColVal">Key as column name and value are collection of same columns from different records.</param>
        /// <returns>Returns boolean value to specify function status.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool SetFields(ref Dictionary<string, ArrayList> p_dictColVal, string p_mailboxId)
        {
            // Follows the same flow as the two-argument overload, but it also reads
            // SpecialFolderNumber and B679b, cleans the display name, falls back to p_mailboxId on
            // 2013, and links only folders that have a name.
            bool boolRetVal = false;
            try
            {
                foreach (string strColKey in p_dictColVal.Keys)
                {
                    if (this.m_appVariables.isStopEventRaised)
                        break;

                    ArrayList oColVal = p_dictColVal[strColKey];
                    try
                    {
                        if (oColVal != null && oColVal[0] != null)
                        {
                            string strVal = null;

                            if (oColVal[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                            {
                                strVal = BitConverter.ToString((byte[])oColVal[0]).Replace("-", "");
                            }
                            else
                            {
                                strVal = oColVal[0].ToString();
                            }

                            switch (strColKey)
                            {
                                case "SpecialFolderNumber":
                                    // Kept as text. AddChildFolder_2013 compares the parent's
                                    // value with "1".
                                    this.SpecialFolderNumber = strVal;
                                    break;
                                case "L3601": //PidTagFolderType
                                    this.intFolderType = Convert.ToInt32(strVal);
                                    break;
                                case "DisplayName": //PidTagDisplayName
                                case "S3001": //PidTagDisplayName
                                    this.strFolderName = strVal;
                                    this.strFolderName = this.strFolderName.Replace("\0", "");
                                    // Line breaks and tabs are removed, and slashes are replaced
                                    // with underscores, because the name is later used as a path
                                    // segment.
                                    this.strFolderName = this.strFolderName.Replace("\n", "");
                                    this.strFolderName = this.strFolderName.Replace("\r", "");
                                    this.strFolderName = this.strFolderName.Replace("\v", "");
                                    // For example, "Work/Old\Q1" becomes "Work_Old_Q1", and a name
                                    // ending in a line break loses it.
                                    this.strFolderName = this.strFolderName.Replace("\\", "_");
                                    this.strFolderName = this.strFolderName.Replace("/", "_");
                                    break;
                                case "FolderId":
                                case "Q6748":
                                    this.strFolderID = strVal;
                                    break;
                                case "B679b":
                                    // Only a value of "true" in B679b, in any case, makes the
                                    // folder a non-system folder. Any other value marks it as
                                    // system.
                                    if (strVal.ToLower() == "true")
                                        this.IsSystemFolder = false;
                                    else
                                    {
                                        this.IsSystemFolder = true;
                                    }

                                    break;

                                case "ParentFolderId": //PidTagParentFolderId
                                case "Q6749": //PidTagParentFolderId
                                    this.strParentNodeId = strVal;
                                    break;
                                case "ContainerClass": //PidTagContainerClass
                                case "S3613": //PidTagContainerClass
                                    this.strContainerClass = strVal;
                                    this.strContainerClass = this.strContainerClass.Replace("\0", "");
                                    break;
                                case "Q6764":
                                    if (this.m_appVariables.isPublicFolderScan)
                                    {
                                        this.strMailboxId = "0000000000000000";
                                    }
                                    else
                                    {
                                        this.strMailboxId = strVal;
                                    }
                                    break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace.ToString());
                    }
                }
                // On the 2013 format, rows may carry no mailbox column, so the mailbox id passed
                // in by the caller is used instead.
                if (this.m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013 && string.IsNullOrEmpty(strMailboxId))
                {
                    // A non-empty mailbox column wins over the parameter, which is used only when
                    // the column gave nothing.
                    this.strMailboxId = p_mailboxId;
                }
                if (this.strFolderID != "")
                {
                    if (this.m_appVariables.isPublicFolderScan)
                    {
                        EDBPublicFolder objEdbPubFolder = (EDBPublicFolder)this.m_appVariables.hshEDBPublicFolder[0];
                        if (objEdbPubFolder.PublicFolders.ContainsKey(this.strFolderID)) //if hashtable contains a folder with this id
                        {
                            EdbFolder objFolder = (EdbFolder)objEdbPubFolder.PublicFolders[this.strFolderID];
                            this.alistSubFolderIds.AddRange(objFolder.alistSubFolderIds);
                            objEdbPubFolder.PublicFolders.Remove(this.strFolderID);
                        }
                        objEdbPubFolder.PublicFolders[this.strFolderID] = this;
                        AddChildFolderForPublicFolder(this.strParentNodeId, this.strFolderID);
                    }
                    else if (m_appVariables.hshMailbox.Contains(this.m_strMailboxId))
                    {
                        EdbMailbox objMailbox = (EdbMailbox)m_appVariables.hshMailbox[this.m_strMailboxId];
                        if (objMailbox.MailBoxFolders.ContainsKey(this.strFolderID)) //if hashtable contains a folder with this id
                        {
                            EdbFolder objFolder = (EdbFolder)objMailbox.MailBoxFolders[this.strFolderID];
                            this.alistSubFolderIds.AddRange(objFolder.alistSubFolderIds);
                            objMailbox.MailBoxFolders.Remove(this.strFolderID);
                        }
                        // The folder is stored even when it has no name, so it can still be found
                        // by id.
                        objMailbox.MailBoxFolders[this.strFolderID] = this;
                        // Folders without a display name are registered but never attached to a
                        // parent's child list.
                        if (!string.IsNullOrEmpty(this.strFolderName))
                        {
                            if (this.m_appVariables.m_formatVersion != (int)EdbEngine.FormatVersion.EXCHANGE2013)
                            {
                                AddChildFolder(this.m_strMailboxId, this.strParentNodeId, this.strFolderID);
                            }
                            else
                                AddChildFolder_2013(this.m_strMailboxId, this.strParentNodeId, this.strFolderID, this.SpecialFolderNumber);
                        }
                    }
                    else
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Info("Mailbox ID " + this.m_strMailboxId + " not found for folder " + this.strFolderName);
                    }
                }
                else
                {
                    throw new EdbException((uint)EdbEngine.Errors.INTERNAL_ERROR_COULD_NOT_FIND_COLUMN_ID, "Could not find ID for Folder : " + this.strFolderName);
                }
                boolRetVal = true;
            }
            catch (EdbException ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.m_uintErrorCode.ToString() + ex.m_strErrorMsg);
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace.ToString());
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return (boolRetVal);
        }
        #endregion
        #region GetFolderItems

        /// <summary>
        /// Gets Message Store Records From Folder View Table(ex: 740-4)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void getViewTable()
        {

            // Reads this folder's view rows only when the cache marker is unset or names another
            // folder. When the marker already names this folder, nothing is read and m_dtabItems
            // is used as it is.
            try
            {
                EdbFolder objEdbTempFolder = null;
                // Only one folder's view table is kept in memory at a time. When the cached folder
                // differs, its rows are cleared before this folder is loaded, and the cache marker
                // is moved here.
                if (this.m_appVariables.viewTableFolderID != null &&
                   this.m_appVariables.viewTableFolderID.m_strFolderID != this.strFolderID)
                {
                    // The previously cached folder is looked up in the same kind of table that
                    // this scan uses.
                    if (this.m_appVariables.isPublicFolderScan)
                    {
                        EDBPublicFolder objPublicFolder;
                        // Only the first public folder store in the table is consulted, since the
                        // loop breaks after one entry.
                        foreach (DictionaryEntry publicFolders in this.m_appVariables.hshEDBPublicFolder)
                        {
                            objPublicFolder = (EDBPublicFolder)publicFolders.Value;
                            // The previous folder is looked up by the folder id stored in the
                            // marker.
                            objEdbTempFolder = (EdbFolder)objPublicFolder.PublicFolders[
                                    this.m_appVariables.viewTableFolderID.m_strFolderID];
                            break;
                        }

                    }
                    else
                    {
                        // The previous folder's mailbox comes from the marker and may differ from
                        // this folder's mailbox.
                        EdbMailbox objMailBox = (EdbMailbox)
                            this.m_appVariables.hshMailbox[this.m_appVariables.viewTableFolderID.m_objMailboxId.m_strMailboxID];
                        objEdbTempFolder = (EdbFolder)objMailBox.MailBoxFolders[
                                this.m_appVariables.viewTableFolderID.m_strFolderID];
                    }
                    // If the previously cached folder can no longer be found, nothing is cleared,
                    // but this folder is still loaded.
                    if (objEdbTempFolder != null && objEdbTempFolder.m_dtabItems != null)
                    {
                        // Clear empties the DataTable object itself, so any other reference to it
                        // also sees no rows.
                        objEdbTempFolder.m_dtabItems.Clear();
                        objEdbTempFolder.m_dtabItems = null;
                    }
                    GetFolderItems();
                    // The marker moves even when GetFolderItems read nothing, so a later call for
                    // this folder does not read again.
                    this.m_appVariables.viewTableFolderID = new TORTEZA.SysMessagingItems.FolderID("",
                        this.strMailboxId, this.strFolderID);
                }
                else if (this.m_appVariables.viewTableFolderID == null)
                {
                    GetFolderItems();
                    this.m_appVariables.viewTableFolderID = new TORTEZA.SysMessagingItems.FolderID("",
                        this.strMailboxId, this.strFolderID);
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
        }
        /// <summary>
        /// Reads this folder's view table and returns its rows, or null when nothing applies.
        /// Before 2013 it reads one table named from the page size and the folder or mailbox id.
        /// The 2013 format reads the mailbox's Message_ and ExtendedPropertyNameMapping_ tables
        /// once per mailbox, and other folders wait on the population flag. After each table read,
        /// the rows are taken from hshFidDatatableMap by folder id, or from the mailbox on 2013.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DataTable GetFolderItems()
        {
            DataTable dtFolderRecords = null;
            string strFolderViewTable = "";
            ArrayList objViewTableAppendNameArrList = new ArrayList();
            // Used only as a timed sleep. It is never set, so each WaitOne waits the full 500 ms.
            System.Threading.ManualResetEvent objManualResetEvent = new ManualResetEvent(false);
            // Set only when this call claimed the mailbox's population flag, so the finally block
            // releases exactly that claim.
            EdbMailbox objClaimedMailbox = null;

            try
            {
                if (this.m_appVariables.m_formatVersion != (int)EdbEngine.FormatVersion.EXCHANGE2013)
                {
                    // Records this folder's mailbox while the read runs, and the entry is removed
                    // at the end of the success path.
                    this.m_appVariables.FolderIdToMailboxMap[this.strFolderID] = this.m_strMailboxId;
                }
                if (this.m_appVariables.m_formatVersion != (int)EdbEngine.FormatVersion.EXCHANGE2013)
                {
                    //Check if it is Physical database or Logical database and accordingly assign message table name.
                    if (this.m_appVariables.m_intPageSize == 32768)
                    {
                        if (this.m_appVariables.isPublicFolderScan)
                        {
                            // Example: with 32 KB pages a mailbox folder reads MsgHeader- plus the
                            // formatted mailbox id. With other page sizes the name comes from
                            // GetFolderTableName, such as a-1234.
                            strFolderViewTable = "MsgHeader-" + EdbMailbox.GetFormattedId(this.strFolderID);
                        }
                        else
                        {
                            strFolderViewTable = "MsgHeader-" + EdbMailbox.GetFormattedId(this.strMailboxId);
                        }
                    }
                    else
                    {
                        strFolderViewTable = GetFolderTableName();
                    }

                    // A table name of "1-A" returns immediately with null. No view table is read
                    // for that folder and m_dtabItems is left unchanged.
                    if ("1-A" == strFolderViewTable)
                    {
                        return dtFolderRecords;
                    }

                    objViewTableAppendNameArrList.Add(strFolderViewTable);

                }
                else
                {
                    // With an empty mailbox id on 2013, no table is listed and nothing is read.
                    if (!String.IsNullOrEmpty(m_strMailboxId))
                    {
                        EdbMailbox objMailbox = m_appVariables.hshMailbox[m_strMailboxId] as EdbMailbox;
                        if (objMailbox != null)
                        {
                            if (objMailbox.m_isViewTablePopulation)
                            {
                                // On the 2013 format one Message_ table per mailbox is shared by
                                // all of its folders. Another thread populating it is awaited by
                                // polling every 500 ms until it clears m_isViewTablePopulation.
                                while (objMailbox.m_isViewTablePopulation)
                                {
                                    objManualResetEvent.WaitOne(500, false);
                                }
                            }
                            // If another thread filled the table while this one waited, it is no
                            // longer null and the filled table is reused below.
                            if (objMailbox.m_dtabItems == null)
                            {
                                // This claims the population flag before reading, so that other
                                // folders of the same mailbox wait instead of reading the same
                                // table again.
                                objMailbox.m_isViewTablePopulation = true;
                                objClaimedMailbox = objMailbox;
                                // Message_ is listed first, so it is read before the property name
                                // mapping table.
                                objViewTableAppendNameArrList.Add("Message_" + this.m_strMailboxId);
                                objViewTableAppendNameArrList.Add("ExtendedPropertyNameMapping_" + this.m_strMailboxId);
                            }
                            else if (!objMailbox.m_isViewTablePopulation)
                            {
                                // The mailbox table is already filled, so it is reused without
                                // being read again.
                                dtFolderRecords = objMailbox.m_dtabItems;
                            }
                        }
                    }
                }
                if (objViewTableAppendNameArrList != null)
                {
                    foreach (string strViewTableAppendName in objViewTableAppendNameArrList)
                    {
                        // A table is read only if its name maps to an id in m_hshTabNameMap and
                        // that id has an EdbTable. Unknown names are passed over.
                        if (this.m_appVariables.m_hshTabNameMap.ContainsKey(strViewTableAppendName))
                        {
                            Int32 tableId = (Int32)this.m_appVariables.m_hshTabNameMap[strViewTableAppendName];
                            if (this.m_appVariables.m_hshEDBTable.ContainsKey(tableId))
                            {
                                EdbTable objViewTable = (EdbTable)this.m_appVariables.m_hshEDBTable[tableId];
                                // The mailbox id is passed to the table reader only for the
                                // Message_ table. It is reset to null right after reading, so the
                                // next table read is not tied to this mailbox.
                                if (this.m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013
                                    && !objViewTable.m_strTableName.StartsWith("ExtendedPropertyNameMapping_"))
                                {
                                    objViewTable.strMailboxIdFor2013 = this.m_strMailboxId;
                                }
                                // Advance scans read the table's leaf pages through ObjectHolder
                                // instead of through the table's own reader.
                                if (this.m_appVariables.m_bIsAdvanceScan)
                                {
                                    EdbEngine.ObjectHolder.ReadTableLeafPages(objViewTable.m_strTableName,
                                    this.m_appVariables);
                                }
                                else
                                    objViewTable.ReadTable(true);
                                objViewTable.strMailboxIdFor2013 = null;
                                // On the 2013 format, when no per-folder table was produced, the
                                // whole mailbox table is returned.
                                if (this.m_appVariables.m_formatVersion == (int)EdbEngine.FormatVersion.EXCHANGE2013
                                    && !this.m_appVariables.hshFidDatatableMap.ContainsKey(this.strFolderID))
                                {
                                    dtFolderRecords = ((EdbMailbox)this.m_appVariables.hshMailbox[this.m_strMailboxId]).m_dtabItems;
                                }
                                else if (
                                       this.m_appVariables.hshFidDatatableMap.ContainsKey(this.strFolderID))
                                {
                                    // Later tables in the list replace dtFolderRecords, so with
                                    // two 2013 tables the result follows the last one read.
                                    dtFolderRecords =
                                       (DataTable)this.m_appVariables.hshFidDatatableMap[this.strFolderID];
                                }
                            }
                        }
                    }
                }
                else
                {
                    throw new EdbException((uint)EdbEngine.Errors.INTERNAL_ERROR_TABLE_NOT_FOUND,
                        "Could not find view table : " + strFolderViewTable + "for table name " + this.strFolderName);
                }

                // This releases the population flag for other waiting folders. It runs for every
                // format on the success path, and the finally block releases a flag claimed above
                // when an exception occurs.
                if (this.m_appVariables.hshMailbox != null && this.m_appVariables.hshMailbox.Count > 0)
                {
                    ((EdbMailbox)this.m_appVariables.hshMailbox[this.m_strMailboxId]).m_isViewTablePopulation = false;
                }
                // These per-folder maps hold state only while one read is running, and they are
                // emptied so that the next read of this folder starts fresh.
                this.m_appVariables.FolderIdToMailboxMap.Remove(this.strFolderID);
                this.m_appVariables.hshFidDatatableMap.Remove(this.strFolderID);
            }
            catch (EdbException ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace.ToString());
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            finally
            {
                if (objClaimedMailbox != null)
                {
                    objClaimedMailbox.m_isViewTablePopulation = false;
                }
                // Only non-2013 folders with at least one row keep their records in m_dtabItems.
                // An empty result leaves any earlier table in place, and 2013 data stays on the
                // mailbox.
                if ((this.m_appVariables.m_formatVersion != (int)EdbEngine.FormatVersion.EXCHANGE2013)
                    && dtFolderRecords != null && dtFolderRecords.Rows.Count > 0)
                {
                    // These rows stay cached until getViewTable clears them for another folder.
                    this.m_dtabItems = dtFolderRecords;
                }
            }
            return dtFolderRecords;
        }
        #endregion

        #region Submit To Database

        /// <summary>
        /// When persistence is on, writes a view table into the local database: it creates a table
        /// named after the folder id and then inserts each row as one statement. A failed create is
        /// logged and the inserts are still tried. Each failed insert is logged, and the loop goes
        /// on to the next row.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SubmitDTToDatabase(string strFolderID, DataTable f_dtabFolderRecords)
        {

            //Create Table
            //Insert Into Table
            DTField[] arrDTField = null;
            try
            {
                // Persistence writes the view rows into a local database table named after the
                // folder. Nothing is written when m_blPersist is off.
                if (this.m_appVariables.m_blPersist)
                {
                    string query = "";
                    int res = 0;
                    int cnt = 0;
                    try
                    {
                        // The column list is taken once and reused for every insert, so that
                        // values line up with the created columns.
                        arrDTField = getDTField(f_dtabFolderRecords);
                        //Create table 
                        if (!string.IsNullOrEmpty(strFolderID))
                        {
                            // With an empty folder id the create query stays empty. Its failure is
                            // logged, and the inserts are still tried.
                            query = this.getCreateTableQuery(strFolderID, arrDTField);
                        }

                        // Starts at -1, so a create that throws leaves a value other than 1.
                        res = -1;

                        // A new command replaces the shared one for each statement, so no text or
                        // parameters carry over from the previous command.
                        m_appVariables.m_oleDbObjects.m_objCommand = m_appVariables.m_oleDbObjects.m_objConnection.CreateCommand();
                        m_appVariables.m_oleDbObjects.m_objCommand.CommandText = query;
                        res = m_appVariables.m_oleDbObjects.m_objCommand.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error("Create Table");
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                    }
                    cnt++;
                    //For all above tables insert rows

                    if (f_dtabFolderRecords != null)
                    {
                        foreach (DataRow row in f_dtabFolderRecords.Rows)
                        {
                            try
                            {
                                // Example: a row with Subject "Hi" and Size 10 for folder
                                // 0A01000000001234 gives insert into 0A01000000001234 values
                                // ('Hi',10).
                                query = this.getInsertQuery(strFolderID, arrDTField, row);
                                m_appVariables.m_oleDbObjects.m_objCommand = m_appVariables.m_oleDbObjects.m_objConnection.CreateCommand();
                                m_appVariables.m_oleDbObjects.m_objCommand.CommandText = query;
                                res = m_appVariables.m_oleDbObjects.m_objCommand.ExecuteNonQuery();
                                cnt++;
                            }
                            catch (Exception ex)
                            {
                                EdbEngine.ObjectHolder.m_objLogFile.Error("insert values");
                                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                            }
                        }
                    }
                    // Only the result of the last insert is checked, and 1 means one row was
                    // inserted.
                    if (res != 1)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Info("Error in inserting record :");

                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string getInsertQuery(string strFolderID, DTField[] f_fieldInfo, DataRow row)
        {

            System.Text.StringBuilder sb = new StringBuilder();
            try
            {
                string temp = string.Empty;
                // No column names are given, so values must follow the table's column order, which
                // is the order of f_fieldInfo.
                sb.Append("insert into " + strFolderID + " values (");
                for (int j = 0; j < f_fieldInfo.Length; j++)
                {
                    // String values have NULs removed and single quotes doubled before quoting.
                    // Other values are written as they are. The trailing comma is then turned into
                    // ")". For example, "O'Neil" and 5 give values ('O''Neil',5).
                    if ((f_fieldInfo[j].ColType.ToString().ToUpper() == "STRING"))
                    {
                        temp = row[f_fieldInfo[j].ColName].ToString();
                        temp = temp.Replace("\0", "");
                        temp = temp.Replace("'", "''");
                        sb.Append("'" + temp + "'" + ",");
                    }
                    else
                    {
                        // Non-string values are written in their ToString form without quotes, so
                        // an Int32 5 becomes 5.
                        sb.Append(row[f_fieldInfo[j].ColName] + ",");
                    }
                }
                // Only the last character is examined, and it is replaced if it is a comma. With
                // no fields it is "(" and stays unchanged.
                sb.Replace(',', ')', sb.Length - 1, 1);
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return sb.ToString();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string getCreateTableQuery(string strFolderID, DTField[] f_fieldInfo)
        {

            System.Text.StringBuilder sb = new StringBuilder();
            try
            {

                // Example: fields Subject (String) and Size (Int32) for folder 0A01000000001234
                // give create table 0A01000000001234 (Subject1 Text,Size1 int).
                sb.Append("create table " + strFolderID + " (");
                for (int j = 0; j < f_fieldInfo.Length; j++)
                {
                    // String columns become Text and every other type becomes int. Names get
                    // spaces turned into underscores plus a "1" suffix. For example, "Has
                    // Attachment" becomes Has_Attachment1 Text.
                    if (f_fieldInfo[j].ColType.ToString().ToUpper() == "STRING")
                    {
                        sb.Append(f_fieldInfo[j].ColName.Replace(" ", "_") + "1" + " Text" + ",");

                    }
                    else
                    {
                        sb.Append(f_fieldInfo[j].ColName.Replace(" ", "_") + "1" + " int" + ",");
                    }

                }
                sb.Replace(',', ')', sb.Length - 1, 1);
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);

            }
            return sb.ToString();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private DTField[] getDTField(DataTable f_dtabFolderRecords)
        {
            DTField[] arrDTField = null;
            try
            {
                // The column type name comes from the .NET type, so "String" marks text columns.
                arrDTField = new DTField[f_dtabFolderRecords.Columns.Count];
                for (int i = 0; i < f_dtabFolderRecords.Columns.Count; i++)
                {
                    // DataType.Name gives names such as String, Int32 or DateTime, and only String
                    // is treated as text by the query builders.
                    arrDTField[i] = new DTField(f_dtabFolderRecords.Columns[i].ColumnName,
                        f_dtabFolderRecords.Columns[i].DataType.Name.ToString());
                }

            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return arrDTField;
        }
        #endregion

        #region Functions
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void f_objViewTable_PopulateItems(int count)
        {
            // Progress listeners are optional, and the count is forwarded only when one is
            // attached.
            if (de != null)
            {
                // Invoking the combined delegate runs every attached handler in the order added,
                // on the calling thread.
                de(count);
            }
        }
        /// <summary>
        /// Gets Folder's Name From Folder Stream. Used To Find Folder Tables(740-4).
        /// </summary>
        /// <returns>Returns Folder's tablename.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetFolderTableName()
        {
            // Returns an empty string on any failure, including a non-hex folder id, which
            // UInt64.Parse rejects.
            string strFolderTableName = "";

            string strFolderTableNameTemp = "";
            string strFolderTableNameTemp1 = "";
            try
            {
                //Donot do reader activity because with reader activity original readerstream position changes at that momemnt.
                //Then when the original functions read actual stream to map database, position change effects mapping.
                //Hence it maps in wrong entities.
                if (this.strFolderID.Length == 16)
                {
                    // The first two characters are set aside and parsed after the remaining
                    // twelve.
                    strFolderTableNameTemp = this.strFolderID.Substring(0, 2);
                    EdbEngine.ObjectHolder.m_objLogFile.Info("Name " + this.strFolderID);
                    // The folder id must be 16 hex characters. Characters 0-1 and 4-15 are parsed
                    // as hex, and characters 2-3 are ignored. For example, "0A01000000001234"
                    // gives "0A" → 10 → "a" and "000000001234" → 0x1234 → "1234", so the table
                    // name is "a-1234". Parsing drops leading zeros, and the second part stays
                    // upper case.
                    UInt64 tempValue = UInt64.Parse(this.strFolderID.Substring(4, (this.strFolderID.Length - 4)),
                        System.Globalization.NumberStyles.AllowHexSpecifier);
                    EdbEngine.ObjectHolder.m_objLogFile.Info("stage 1");
                    // ToString("X") writes upper-case hex with no padding, so 0x001234 becomes
                    // "1234" and a zero value becomes "0".
                    strFolderTableNameTemp1 = tempValue.ToString("X");
                    tempValue = (UInt64.Parse(strFolderTableNameTemp,
                        System.Globalization.NumberStyles.AllowHexSpecifier));
                    EdbEngine.ObjectHolder.m_objLogFile.Info("stage 2");
                    strFolderTableNameTemp = tempValue.ToString("X");
                    strFolderTableNameTemp = strFolderTableNameTemp.ToLower();
                    strFolderTableName = strFolderTableNameTemp + "-" + strFolderTableNameTemp1;
                    EdbEngine.ObjectHolder.m_objLogFile.Info("Final " + strFolderTableName);
                }
                else
                {
                    // A wrong length is logged and an empty name is returned. The caller then
                    // finds no such table in m_hshTabNameMap and reads nothing.
                    throw new EdbException((uint)EdbEngine.Errors.INTERNAL_ERROR_FOLDER_ID_STRING_LENGTH_IS_NOT_CORRECT,
                        "Folder ID string length size not 16.");
                }
            }
            catch (EdbException ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace.ToString());
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }

            return strFolderTableName;
        }

        /// <summary>
        /// This function adds child sub-folders to a parent folder in mailbox object. This need
        /// to be done since at this level we are processing individual folders and do not know
        /// which folder is parent/child.
        /// </summary>
        /// <param name="p_strParentFolderId">Id of parent folder.</param>
        /// <param name="p_strChildFolderId">Id of sub folder/child.</param>
        /// <returns>Returns boolean value to specify function status.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool AddChildFolder(string p_strParentFolderId, string p_strChildFolderId)
        {
            // This overload works only on this instance's hshAllFolderList, not on the
            // MailBoxFolders tables. SetFields uses the three-argument and 2013 versions.
            bool boolRetVal = false;
            EdbFolder objFolder = null;
            try
            {
                // An empty parent id throws. It is caught below and the method returns false.
                if (p_strParentFolderId == "")
                    throw new EdbException((uint)EdbEngine.Errors.INTERNAL_ERROR_COULD_NOT_FIND_PARENT_IN_HIERARCHY,
                        "Parent folder Id could not be found");
                {
                    // In this overload a mailbox id may be given as the parent. A child named "Top
                    // of Information Store" is then listed under the mailbox, and any other child
                    // is ignored.
                    if (m_appVariables.hshMailbox.ContainsKey(p_strParentFolderId))
                    {
                        EdbMailbox mailbox = (EdbMailbox)m_appVariables.hshMailbox[p_strParentFolderId];
                        // The child is looked up by id in the same table.
                        EdbFolder folderChild = (EdbFolder)hshAllFolderList[p_strChildFolderId];
                        if (folderChild.m_strFolderName == "Top of Information Store")
                        {
                            if (!mailbox.alistSubFolderIds.Contains(p_strChildFolderId))
                            {
                                mailbox.alistSubFolderIds.Add(p_strChildFolderId);
                            }
                        }
                    }
                    else
                    {
                        // A parent id that is not a mailbox id is looked up in hshAllFolderList,
                        // and a known parent gets the child only once.
                        if (hshAllFolderList.ContainsKey(p_strParentFolderId))
                        {
                            objFolder = (EdbFolder)hshAllFolderList[p_strParentFolderId];
                            if (!objFolder.alistSubFolderIds.Contains(p_strChildFolderId))
                            {
                                objFolder.alistSubFolderIds.Add(p_strChildFolderId);
                            }
                        }
                        else //else ( if try to set dummy as parent
                        {
                            // When the parent is not known yet, a dummy folder named "Dummy" plus
                            // the parent id holds the child. SetFields later merges its child list
                            // when the real parent arrives.
                            objFolder = new EdbFolder(true, m_appVariables);
                            // For parent id 0A01000000001234 the placeholder is named
                            // Dummy0A01000000001234.
                            objFolder.m_strFolderName = "Dummy" + p_strParentFolderId;
                            objFolder.alistSubFolderIds.Add(p_strChildFolderId);
                            hshAllFolderList[p_strParentFolderId] = objFolder;
                        }
                    }
                }
                boolRetVal = true;
            }
            catch (EdbException ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.m_uintErrorCode.ToString() + ex.m_strErrorMsg);
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace.ToString());
            }
            catch (Exception ex)
            {

                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
            }
            return (boolRetVal);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool AddChildFolderForPublicFolder(string p_strParentFolderId, string p_strChildFolderId)
        {
            // Links a public folder to its parent in the store under key 0, and creates a dummy
            // parent when the parent has not been read. A stop request returns false before
            // anything changes.
            bool boolRetVal = false;
            EdbFolder objFolder = null;
            try
            {
                if (this.m_appVariables.isStopEventRaised)
                    return boolRetVal;

                if (p_strParentFolderId == "")
                    throw new EdbException((uint)EdbEngine.Errors.INTERNAL_ERROR_COULD_NOT_FIND_PARENT_IN_HIERARCHY,
                        "Parent folder Id could not be found");
                EDBPublicFolder publicFolder = (EDBPublicFolder)m_appVariables.hshEDBPublicFolder[0];
                //Either publicfolders have 000.. as folder id
                //as top of information store or do not have parent top
                if (p_strChildFolderId == "0100000000000006" || p_strChildFolderId == "0100000000000009")
                {
                    // These two child ids go to the store's root list whatever their parent id,
                    // and no duplicate check is made.
                    publicFolder.alistSubFolderIds.Add(p_strChildFolderId);
                }
                else if (publicFolder.PublicFolders.ContainsKey(p_strParentFolderId))
                {
                    // A known parent gets the child only once, because the Contains test stops
                    // repeats.
                    objFolder = (EdbFolder)publicFolder.PublicFolders[p_strParentFolderId];
                    if (!objFolder.alistSubFolderIds.Contains(p_strChildFolderId))
                    {
                        objFolder.alistSubFolderIds.Add(p_strChildFolderId);
                    }
                }
                else //else ( if try to set dummy as parent
                {
                    objFolder = new EdbFolder(true, m_appVariables);
                    objFolder.m_strFolderName = "Dummy" + p_strParentFolderId;
                    objFolder.alistSubFolderIds.Add(p_strChildFolderId);
                    // SetFields in a public scan later finds this dummy under the parent id, takes
                    // over its child list and replaces it.
                    publicFolder.PublicFolders[p_strParentFolderId] = objFolder;
                }
                boolRetVal = true;
            }
            catch (EdbException ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.m_uintErrorCode.ToString() + ex.m_strErrorMsg);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
            }
            return (boolRetVal);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool AddChildFolder(string p_strMailboxId, string p_strParentFolderId, string p_strChildFolderId)
        {
            // Links a mailbox folder under its parent or under the mailbox root, and flags
            // top-level folders as system. The child must already be in MailBoxFolders, which
            // SetFields ensures by storing it first. With m_SkipSystemFolder set, containers
            // directly under the mailbox are dropped and their children lifted to the root.
            // Otherwise links follow the parent ids as read.
            bool boolRetVal = false;
            EdbFolder objFolder = null;
            try
            {
                if (this.m_appVariables.isStopEventRaised)
                    return boolRetVal;

                // A blank parent id is logged as an error through the EdbException catch, and
                // false is returned.
                if (p_strParentFolderId == "")
                    throw new EdbException((uint)EdbEngine.Errors.INTERNAL_ERROR_COULD_NOT_FIND_PARENT_IN_HIERARCHY,
                        "Parent folder Id could not be found");
                {
                    // An unknown mailbox id changes nothing, and true is still returned.
                    if (m_appVariables.hshMailbox.ContainsKey(p_strMailboxId))
                    {
                        EdbMailbox objMailbox = null;
                        EdbFolder folder = null;
                        objMailbox = (EdbMailbox)m_appVariables.hshMailbox[p_strMailboxId];
                        // The child's own object is needed for its system flag and for adopting
                        // children that were lifted to the root earlier.
                        folder = (EdbFolder)objMailbox.MailBoxFolders[p_strChildFolderId];
                        EdbEngine.ObjectHolder.m_objLogFile.Info("Folder name " + folder.m_strFolderName);
                        // A folder whose parent is the mailbox id itself is at the top level, and
                        // it is flagged as a system folder here.
                        if (objMailbox.strMailBoxId.Equals(p_strParentFolderId) && !folder.IsSystemFolder)
                        {
                            folder.IsSystemFolder = true;
                        }
                        // When system folders are skipped, children of the mailbox itself are not
                        // attached here at all.
                        if (this.m_appVariables.m_SkipSystemFolder)
                        {

                            if (!objMailbox.strMailBoxId.Equals(p_strParentFolderId))
                            {
                                // In skip mode the parent must already be in MailBoxFolders.
                                // Otherwise a dummy is made and the call repeats as described
                                // below.
                                if (objMailbox.MailBoxFolders.ContainsKey(p_strParentFolderId))
                                {
                                    objFolder = (EdbFolder)objMailbox.MailBoxFolders[p_strParentFolderId];
                                    // A parent with no parent of its own, or whose parent is the
                                    // mailbox itself, is removed while system folders are skipped.
                                    // Its child is lifted to the mailbox root, so top-level system
                                    // containers do not appear in the rebuilt tree.
                                    if (objFolder.strParentNodeId == null || (objFolder.strParentNodeId != null && objFolder.strParentNodeId.Equals(objMailbox.strMailBoxId)))
                                    {
                                        objMailbox.alistSubFolderIds.Add(p_strChildFolderId);
                                        objMailbox.MailBoxFolders.Remove(p_strParentFolderId);
                                    }
                                    else if (!objFolder.alistSubFolderIds.Contains(p_strChildFolderId))
                                    {
                                        objFolder.alistSubFolderIds.Add(p_strChildFolderId);
                                    }
                                }
                                else //else ( if try to set dummy as parent
                                {
                                    objFolder = new EdbFolder(true, m_appVariables);
                                    objFolder.m_strFolderName = "Dummy" + p_strParentFolderId;
                                    objFolder.alistSubFolderIds.Add(p_strChildFolderId);
                                    objMailbox.MailBoxFolders[p_strParentFolderId] = objFolder;
                                    // On this second pass the dummy just stored has a null
                                    // strParentNodeId. The child is therefore added to the mailbox
                                    // root and the dummy is removed again, so the child is not
                                    // left under a placeholder. The parent takes it back below
                                    // when it is read.
                                    AddChildFolder(p_strMailboxId, p_strParentFolderId, p_strChildFolderId);
                                }
                                // Children read before this folder were lifted to the mailbox root
                                // with its dummy. They are taken back under it now that it is read.
                                for (int i = 0; i < objMailbox.alistSubFolderIds.Count; i++)
                                {
                                    // Example: suppose folder B with parent A is read before A,
                                    // and A's own parent is not the mailbox. A's dummy is made and
                                    // dropped, and B sits in the root list. When A is read, this
                                    // loop moves B under A.
                                    EdbFolder objEarlyChild = (EdbFolder)objMailbox.MailBoxFolders[objMailbox.alistSubFolderIds[i]];
                                    if (objEarlyChild != null && p_strChildFolderId.Equals(objEarlyChild.strParentNodeId))
                                    {
                                        folder.alistSubFolderIds.Add(objMailbox.alistSubFolderIds[i]);
                                        // RemoveAt(i--) steps back one place, so the id that slid
                                        // into slot i is checked next.
                                        objMailbox.alistSubFolderIds.RemoveAt(i--);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Children of the mailbox id go to the mailbox root list, and
                            // duplicates are skipped.
                            if (objMailbox.strMailBoxId.Equals(p_strParentFolderId))
                            {
                                if (!objMailbox.alistSubFolderIds.Contains(p_strChildFolderId))
                                {
                                    objMailbox.alistSubFolderIds.Add(p_strChildFolderId);
                                }
                            }
                            else if (objMailbox.MailBoxFolders.ContainsKey(p_strParentFolderId))
                            {
                                objFolder = (EdbFolder)objMailbox.MailBoxFolders[p_strParentFolderId];
                                if (!objFolder.alistSubFolderIds.Contains(p_strChildFolderId))
                                {
                                    objFolder.alistSubFolderIds.Add(p_strChildFolderId);
                                }
                            }
                            else //else ( if try to set dummy as parent
                            {
                                // Outside skip mode the dummy keeps the child until SetFields for
                                // the real parent merges its list and replaces it.
                                objFolder = new EdbFolder(true, m_appVariables);
                                objFolder.m_strFolderName = "Dummy" + p_strParentFolderId;
                                objFolder.alistSubFolderIds.Add(p_strChildFolderId);
                                objMailbox.MailBoxFolders[p_strParentFolderId] = objFolder;
                            }
                        }
                    }
                }
                boolRetVal = true;
            }
            catch (EdbException ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.m_uintErrorCode.ToString() + ex.m_strErrorMsg);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            catch (Exception ex)
            {

                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
            }
            return (boolRetVal);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool AddChildFolder_2013(string p_strMailboxId, string p_strParentFolderId, string p_strChildFolderId, string p_SpecialFolderNumber)
        {
            // Links a folder for the 2013 format, where top-level and hidden containers are
            // recognised by substrings of their ids rather than by equality with the mailbox id.
            // The system flag is set first, and then the link follows either the skip-system rules
            // or the normal rules.
            bool boolRetVal = false;
            EdbFolder objFolder = null;
            try
            {
                if (this.m_appVariables.isStopEventRaised)
                    return boolRetVal;

                if (p_strParentFolderId == "")
                    throw new EdbException((uint)EdbEngine.Errors.INTERNAL_ERROR_COULD_NOT_FIND_PARENT_IN_HIERARCHY,
                        "Parent folder Id could not be found");
                {
                    // An unknown mailbox id changes nothing, and true is still returned.
                    if (m_appVariables.hshMailbox.ContainsKey(p_strMailboxId))
                    {
                        EdbMailbox objMailbox = null;
                        EdbFolder folder = null;
                        objMailbox = (EdbMailbox)m_appVariables.hshMailbox[p_strMailboxId];
                        folder = (EdbFolder)objMailbox.MailBoxFolders[p_strChildFolderId];
                        EdbEngine.ObjectHolder.m_objLogFile.Info("Folder name " + folder.m_strFolderName);
                        objFolder = (EdbFolder)objMailbox.MailBoxFolders[p_strParentFolderId];
                        // A folder is marked as system when its parent id contains
                        // "0000000100000100", or when its parent is already a system folder and
                        // the parent id does not contain "0000000A00000100". Both the child and
                        // the parent are looked up in MailBoxFolders without a ContainsKey check,
                        // so a missing entry raises here and is logged by the general catch below.
                        if (folder.m_strParentNodeId.Contains("0000000100000100") || (objFolder.IsSystemFolder && !p_strParentFolderId.Contains("0000000A00000100")))
                        {
                            folder.IsSystemFolder = true;
                        }
                        if (this.m_appVariables.m_SkipSystemFolder)
                        {

                            // In skip mode a folder whose parent id contains "0000000100000100" is
                            // flagged system above and is not linked anywhere.
                            if (!folder.m_strParentNodeId.Contains("0000000100000100"))
                            {
                                if (objMailbox.MailBoxFolders.ContainsKey(p_strParentFolderId))
                                {
                                    objFolder = (EdbFolder)objMailbox.MailBoxFolders[p_strParentFolderId];
                                    // When skipping system folders, a folder whose own id contains
                                    // "0000000A00000100" is never attached. A child of such a
                                    // parent goes to the mailbox root list instead of the parent's
                                    // list.
                                    if (!folder.m_strFolderID.Contains("0000000A00000100"))
                                    {
                                        // For example, a child of a parent whose id contains
                                        // "0000000A00000100" is listed at the mailbox root, and
                                        // any other child goes under its parent.
                                        if (p_strParentFolderId.Contains("0000000A00000100"))
                                            objMailbox.alistSubFolderIds.Add(p_strChildFolderId);
                                        else
                                            objFolder.alistSubFolderIds.Add(p_strChildFolderId);
                                    }
                                }
                                else //else ( if try to set dummy as parent
                                {
                                    objFolder = new EdbFolder(true, m_appVariables);
                                    objFolder.m_strFolderName = "Dummy" + p_strParentFolderId;
                                    objFolder.alistSubFolderIds.Add(p_strChildFolderId);
                                    // In skip mode the dummy is stored and kept, unlike in the
                                    // three-argument overload, which removes it again.
                                    objMailbox.MailBoxFolders[p_strParentFolderId] = objFolder;
                                }
                            }
                        }
                        else
                        {
                            objFolder = (EdbFolder)objMailbox.MailBoxFolders[p_strParentFolderId];
                            // A parent with an empty name and special folder number "1" is treated
                            // as a root. Its children are listed directly under the mailbox rather
                            // than under that parent.
                            if (objFolder.m_strFolderName == "" && objFolder.m_strSpecialFolderNumber == "1" && !p_strParentFolderId.Contains("0000000A00000100"))
                            {
                                // The root list is checked for the id before adding, so the child
                                // appears there once.
                                if (!objMailbox.alistSubFolderIds.Contains(p_strChildFolderId))
                                {
                                    objMailbox.alistSubFolderIds.Add(p_strChildFolderId);
                                }
                            }
                            else if (p_strParentFolderId.Contains("0000000A00000100"))
                            {
                                // This checks the mailbox root list but adds to the parent
                                // folder's list. The child is attached to the parent only while it
                                // is absent from the root.
                                if (!objMailbox.alistSubFolderIds.Contains(p_strChildFolderId))
                                {
                                    objFolder.alistSubFolderIds.Add(p_strChildFolderId);
                                }
                            }
                            else if (objMailbox.MailBoxFolders.ContainsKey(p_strParentFolderId))
                            {
                                // A parent found by id gets the child only once, because the
                                // Contains test stops a second add.
                                if (!objFolder.alistSubFolderIds.Contains(p_strChildFolderId))
                                {
                                    objFolder.alistSubFolderIds.Add(p_strChildFolderId);
                                }
                            }
                            else //else ( if try to set dummy as parent
                            {
                                objFolder = new EdbFolder(true, m_appVariables);
                                objFolder.m_strFolderName = "Dummy" + p_strParentFolderId;
                                objFolder.alistSubFolderIds.Add(p_strChildFolderId);
                                objMailbox.MailBoxFolders[p_strParentFolderId] = objFolder;
                            }
                        }
                    }
                }
                boolRetVal = true;
            }
            catch (EdbException ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.m_uintErrorCode.ToString() + ex.m_strErrorMsg);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            catch (Exception ex)
            {

                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
            }
            return (boolRetVal);
        }
        #endregion

    }
}
