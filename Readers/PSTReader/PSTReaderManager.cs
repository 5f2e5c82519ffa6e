/*
 * Reads an Outlook personal or offline store and turns it into the SysMessaging model, raising an
 * event for each mailbox, folder, item and attachment it finds. LoadStore runs once per scan. It
 * reads the store node and walks the folder hierarchy depth first, filling m_dTblFolder and
 * m_dTblEmail. BuildFolderObjects then turns those rows into Folder objects and model folders.
 * Scan and the Get methods recover items through Folder.GetItem, which calls back into
 * recoverItem, and give each item IDs made from the reader Guid, mailbox, folder and item NID.
 * Serialize and DeSerialize save and restore the rows and B-trees, so the Get methods can run
 * later without a new scan.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using SMI = TORTEZA.SysMessagingItems;

namespace PrinoVex.Recovery.Email
{
    /// <summary>
    /// Reader of Outlook personal (PST) and offline (OST) stores. The subclasses fix the widths of
    /// the ANSI, Unicode and Unicode 2013 forms; this class walks the messaging layer: the message
    /// store, the folder hierarchy, the contents tables and each message with its recipient and
    /// attachment tables, and hands the rows to the Folder class and the SysMessaging mappers.
    /// </summary>
    public abstract partial class PSTReaderManager : IReader2, IReader
    {
        #region Messaging-layer constants
        /// <summary>
        /// NIDs of the store node, the root folder, the IPM subtree and the subnodes that hold a
        /// message's attachment and recipient tables, taken from SpecialNIDs so they can be used as
        /// long keys of the node dictionaries.
        /// </summary>
        internal const long NID_MESSAGE_STORE = (long)SpecialNIDs.NID_MESSAGE_STORE;
        internal const long NID_ROOT_FOLDER = (long)SpecialNIDs.NID_ROOT_FOLDER;
        internal const long NID_IPM_SUBTREE = (long)SpecialNIDs.NID_IPM_SUBTREE_FOLDER;
        internal const long NID_ATTACHMENT_TABLE = (long)SpecialNIDs.NID_ATTACHMENT_TABLE;
        internal const long NID_RECIPIENT_TABLE = (long)SpecialNIDs.NID_RECIPIENT_TABLE;
        /// <summary>
        /// Full property tag, with the ID in the high 16 bits and the type in the low 16, because
        /// table-context rows are keyed by full tag; GetRowId reads it and accepts only an int
        /// value.
        /// </summary>
        internal const int TAG_LTP_ROW_ID = 0x67F20003;
        internal const string COL_FOLDER_ID = "Folder ID";
        internal const string COL_PARENT_ID = "Parent ID";
        internal const string COL_ABSOLUTE_PATH = "Absolute Path";
        internal const string COL_IS_DELETED = "Is Deleted";
        /// <summary>
        /// Lower-case hex of the row-ID property's ID, used as the message-NID column of
        /// m_dTblEmail.
        /// </summary>
        internal const string COL_ROW_ID = "67f2";
        #endregion

        #region Members used by Folder, the mappers and the factory
        /// <summary>
        /// Shared by every reader instance; every catch block here logs the message and stack trace
        /// to it instead of rethrowing.
        /// </summary>
        public static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("PSTReaderManager");
        /// <summary>Number of dictionaries in a LeafNodeDictionary; 0 keeps its default.</summary>
        internal static int g_iDictArrSize = 0;
        /// <summary>
        /// Source path; the constructor leaves it empty, LoadStore falls back to its file name for
        /// the mailbox name, and Serialize saves it.
        /// </summary>
        internal string m_StrFileName;
        /// <summary>
        /// Set only by CheckFileFormat, from the length of the stream it opened.
        /// </summary>
        internal long fileSize;
        internal bool m_IsReadersInstance;
        /// <summary>
        /// Set by AddFolder when the walk reaches NID_IPM_SUBTREE; saved and restored with the rest
        /// of the state.
        /// </summary>
        internal bool m_bIPMRootFound;
        /// <summary>
        /// Cleared by the constructor; AddFolder writes "0" for every folder row's deletion flag
        /// regardless.
        /// </summary>
        internal bool m_bRecoverDeletedItems;
        /// <summary>Contents-table rows: "67f2" (message NID) and "Folder ID".</summary>
        internal DataTable m_dTblEmail;
        /// <summary>Table of the item row being recovered.</summary>
        internal DataTable m_dTblMailObj;
        /// <summary>Folder rows: IDs, path, deletion flag and folder properties by hex tag.</summary>
        internal DataTable m_dTblFolder;
        /// <summary>Folder NID to the message NIDs of its contents table.</summary>
        internal LeafNodeDictionary<long, ArrayList> m_uniqueFoldersDictList;
        #endregion

        #region Reader state
        /// <summary>
        /// New per instance and first part of every mailbox, folder, item and attachment ID, so IDs
        /// from one reader do not match another unless DeSerialize restores the saved Guid.
        /// </summary>
        private Guid m_MailReaderGuid;
        private string strDestFolderPath;
        /// <summary>
        /// Checked between folders in Scan and between items in RaiseFolderItems, so a stop takes
        /// effect after the current item; Reset, Scan and GetFolderItems clear it.
        /// </summary>
        private bool m_bStopProcess;
        /// <summary>
        /// Display name of the store, or the file name without extension; it prefixes every folder
        /// path.
        /// </summary>
        private string m_strMailboxName;
        private SMI.Mailbox m_objMailbox;
        /// <summary>
        /// Stays null until BuildFolderObjects runs; EnsureLoaded treats null as "store not yet
        /// loaded".
        /// </summary>
        private List<Folder> m_lstFolders;
        /// <summary>
        /// Folder NID to model folder; the root folder has no entry, which is how Scan and
        /// GetAllFolders skip it.
        /// </summary>
        private Dictionary<long, SMI.Folder> m_dictModelFolders;
        /// <summary>
        /// Filter of the last Scan, used by RecoverFolderItem when a call passes no GetParams.
        /// </summary>
        private AttachFilterOptions m_oAttachFilter;
        /// <summary>Data BID of each message node to its NID; the folders keep only the BIDs.</summary>
        private Dictionary<long, long> m_dictDataBidToNid;
        #endregion

        /// <summary>
        /// Plain accessor over m_StrFileName; set it before Scan, since LoadStore reads the store
        /// from this path.
        /// </summary>
        public string m_strSrcFilePath
        {
            get { return m_StrFileName; }
            set { m_StrFileName = value; }
        }

        public string m_strDestFolderPath
        {
            get { return strDestFolderPath; }
            set { strDestFolderPath = value; }
        }

        /// <summary>
        /// Setting this before a scan changes the first part of every ID the reader issues
        /// afterwards.
        /// </summary>
        public Guid m_ReaderGuid
        {
            get { return m_MailReaderGuid; }
            set { m_MailReaderGuid = value; }
        }

        /// <summary>
        /// Each event is optional: every raise checks for a subscriber first, and counts returned
        /// by the Get methods do not depend on any handler being attached.
        /// </summary>
        public event MailboxFound eGetMailbox;
        public event FolderFound eGetFolder;
        public event MailFound eGetMail;
        public event AttachmentFound eGetAttachment;
        public event UpdatePercentage eGetPercentage;
        public event FolderItemsCompletion eFolderItemsCompletion;
        public event CalendarFound eventCalendarFound;
        public event ContactFound eventContactFound;
        public event TaskFound eventTaskFound;
        public event NoteFound eventNoteFound;
        public event JournalFound eventJournalFound;
        public event DistributionListFound eventDistListFound;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected PSTReaderManager(bool p_bIsReadersInstance, string p_strDestFolderPath, string p_strkey)
        {
            // The constructor accepts only one fixed key string and throws on any other value, so
            // every subclass and CheckFileFormat must pass it through unchanged.
            if (string.IsNullOrEmpty(p_strkey))
            {
                throw new ArgumentNullException(p_strkey);
            }
            if (false == ("{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey)))
            {
                throw new Exception();
            }
            // Fresh state: no source path and a new reader Guid; the store is not read until
            // LoadStore or DeSerialize.
            m_IsReadersInstance = p_bIsReadersInstance;
            strDestFolderPath = p_strDestFolderPath;
            m_StrFileName = string.Empty;
            m_MailReaderGuid = Guid.NewGuid();
            m_bStopProcess = false;
            m_bRecoverDeletedItems = false;
        }

        #region Format detection and helpers
        /// <summary>
        /// Reads the header of p_strPath and builds the reader for its version: 14/15 ANSI,
        /// 21/23 Unicode, 35/36 Unicode 2013. Returns false, with no reader, for any other file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckFileFormat(string p_strPath, out PSTReaderManager p_objReader, bool p_bIsReadersInstance, string p_strDestFolderPath, string p_strkey, CreateParam p_objCreateParams)
        {
            // Cleared first so that every false return, including one from the catch block, leaves
            // the caller with no reader.
            p_objReader = null;
            try
            {
                byte[] arrHeader = new byte[HEADER_SIZE];
                long lLength;
                // FileShare.ReadWrite lets the header be read even while another process holds the
                // store open for writing.
                using (FileStream fs = new FileStream(p_strPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    lLength = fs.Length;
                    // A file shorter than the header, or a short read, is not a store.
                    if (lLength < HEADER_SIZE || fs.Read(arrHeader, 0, HEADER_SIZE) != HEADER_SIZE)
                        return false;
                }
                // The first four header bytes must match the store signature; anything else is
                // rejected before the version is looked at.
                if (arrHeader[0] != 0x21 || arrHeader[1] != 0x42 || arrHeader[2] != 0x44 || arrHeader[3] != 0x4E)
                    return false;
                // The 16-bit little-endian version at offset 10 picks the subclass. Each of the
                // three forms has two accepted values, and any other value leaves p_objReader
                // null.
                switch (BitConverter.ToUInt16(arrHeader, 10))
                {
                    case (int)HeaderFileType.ANSI_1:
                    case (int)HeaderFileType.ANSI_2:
                        p_objReader = new PSTReader32Bit(p_bIsReadersInstance, p_strDestFolderPath, p_strkey);
                        break;
                    case (int)HeaderFileType.UNICODE_1:
                    case (int)HeaderFileType.UNICODE_2:
                        p_objReader = new PSTReader64Bit(p_bIsReadersInstance, p_strDestFolderPath, p_strkey);
                        break;
                    case (int)HeaderFileType.UNICODE_3:
                    case (int)HeaderFileType.UNICODE_4:
                        p_objReader = new PSTReader2013(p_bIsReadersInstance, p_strDestFolderPath, p_strkey);
                        break;
                    default:
                        return false;
                }
                // Only the chosen reader gets the length; it is read while the stream is open,
                // before the header is checked.
                p_objReader.fileSize = lLength;
                return true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
                p_objReader = null;
                return false;
            }
        }

        /// <summary>
        /// Drops leading control characters (the subject prefix marker of some stores).
        /// </summary>
        public static string TrimString(string p_strToTrim)
        {
            // Null and empty are returned as they are, without a Substring call.
            if (string.IsNullOrEmpty(p_strToTrim))
                return p_strToTrim;
            int iStart = 0;
            while (iStart < p_strToTrim.Length && Char.IsControl(p_strToTrim[iStart]))
                iStart++;
            return p_strToTrim.Substring(iStart);
        }

        /// <summary>
        /// Name of the item column for a property ID, as the Folder class and the mappers read the
        /// item rows. Returns false for a property the reader does not name.
        /// </summary>
        internal static bool getItemNameFrmItemType(int p_iTag, ref string p_strName)
        {
            string strName;
            // Lookup by property ID only, not the full tag, so a property has the same column name
            // whatever its type.
            if (s_dictPropertyNames.TryGetValue(p_iTag, out strName))
            {
                p_strName = strName;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Property ID to item-column name. Folder and the mappers read item rows by these exact
        /// texts, so renaming an entry changes the column they look for. IDs not listed here are
        /// dropped by recoverItem.
        /// </summary>
        private static readonly Dictionary<int, string> s_dictPropertyNames = new Dictionary<int, string>
        {
            { 0x0002, "PrAlternate Recipient Allowed" },
            { 0x0017, "Importance Level" },
            { 0x001A, "IPM Class" },
            { 0x0023, "Global Delivery Report" },
            { 0x0029, "Read Receipt" },
            { 0x0036, "Sensitivity" },
            { 0x0037, "Email Subject" },
            { 0x0039, "Submit date" },
            { 0x0040, "Outlook Recipient Structure Name" },
            { 0x0041, "Sender Structure" },
            { 0x0042, "Sender Structure Name" },
            { 0x0064, "Sender Access Method" },
            { 0x0065, "Sender Address" },
            { 0x0070, "Conversation Topic" },
            { 0x0071, "Conversation Index" },
            { 0x007D, "Email Header" },
            { 0x0C19, "Second Sender Structure" },
            { 0x0C1A, "Second Sender Structure Name" },
            { 0x0C1E, "Second Sender Access Method" },
            { 0x0C1F, "Second Sender Address" },
            { 0x0E02, "BCC Addresses" },
            { 0x0E03, "CC Addresses" },
            { 0x0E04, "Sent To Address" },
            { 0x0E06, "Date" },
            { 0x0E07, "Flags" },
            { 0x0E08, "Message Size" },
            { 0x0FFF, "PrEntry ID" },
            { 0x1000, "Plain Text Email Body" },
            { 0x1009, "RTF Compressed Body" },
            { 0x1013, "HTML Email Body" },
            { 0x1035, "Message ID" },
            { 0x1045, "PR_LIST_UNSUBSCRIBE_W" },
            { 0x1095, "PR_FLAG_ICON" },
            { 0x3001, "Folder Name" },
            { 0x3004, "Comment" },
            { 0x3007, "Creation Date" },
            { 0x3008, "Modification Date" },
            { 0x3602, "No Of Emails In Folder" },
            { 0x3603, "No Of Unread Emails In Folder" },
            { 0x3613, "Folder Content Description" },
            { 0x3FDE, "Internet Code Page" },
        };

        /// <summary>
        /// Text of a value as the rows carry it: "1"/"0" for flags, the date text for times, the
        /// number text for numbers; binary stays a byte array.
        /// </summary>
        internal static object ToRowValue(object p_objValue)
        {
            // Flags become "1" or "0" rather than Boolean text, so readers of the rows can compare
            // against those two strings.
            if (p_objValue is bool)
                return ((bool)p_objValue) ? "1" : "0";
            if (p_objValue is byte[] || p_objValue is string)
                return p_objValue;
            // Every other type uses its own ToString. A DateTime therefore follows the current
            // culture, and an int such as 5 becomes "5".
            return p_objValue.ToString();
        }

        /// <summary>Property value of a context, converted, or null when absent.</summary>
        internal static object GetProp(Dictionary<int, KeyValuePair<int, byte[]>> p_dictProps, int p_iKey)
        {
            KeyValuePair<int, byte[]> objValue;
            // Property-context dictionaries are keyed by property ID; each value pairs the
            // property type with the raw bytes that ConvertValue decodes.
            if (p_dictProps == null || !p_dictProps.TryGetValue(p_iKey, out objValue))
                return null;
            return ConvertValue(objValue.Key, objValue.Value);
        }

        /// <summary>Message NID of a contents- or hierarchy-table row.</summary>
        internal static long GetRowId(Dictionary<int, KeyValuePair<int, byte[]>> p_dictRow)
        {
            object objId = GetProp(p_dictRow, TAG_LTP_ROW_ID);
            // The row ID is cast through uint, so an int of -1 becomes 4294967295 rather than a
            // negative NID. A missing or non-int value returns -1, which callers skip.
            return (objId is int) ? (long)(uint)(int)objId : -1;
        }

        /// <summary>
        /// Looks the NID up in the node B-tree and parses its data as a property context. Returns
        /// null when the B-tree has no such node, and LoadStore and AddFolder treat that as missing
        /// data.
        /// </summary>
        internal Dictionary<int, KeyValuePair<int, byte[]>> ReadNodeProperties(long p_lNid)
        {
            BTreeDescLeafNode objNode;
            if (!m_uniqueDescDictList.TryGetValue(p_lNid, out objNode))
                return null;
            return ReadPropertyContext(ReadHeapOnNode(objNode.DescID, objNode.ListID));
        }

        /// <summary>
        /// Same lookup as ReadNodeProperties, but parsed as a table context. A missing node gives
        /// an empty list, so a folder without a contents or hierarchy table just has no rows.
        /// </summary>
        internal List<Dictionary<int, KeyValuePair<int, byte[]>>> ReadNodeTable(long p_lNid)
        {
            BTreeDescLeafNode objNode;
            if (!m_uniqueDescDictList.TryGetValue(p_lNid, out objNode))
                return new List<Dictionary<int, KeyValuePair<int, byte[]>>>();
            return ReadTableContext(ReadHeapOnNode(objNode.DescID, objNode.ListID));
        }
        #endregion

        #region Store, folder hierarchy and contents tables
        /// <summary>
        /// Opens the file and reads the B-trees, the message store and the folder hierarchy with
        /// each folder's contents table. Throws when the file is damaged past reading.
        /// </summary>
        internal void LoadStore()
        {
            // Opening and the header check happen in OpenFile. Failure throws here rather than
            // returning false, so EnsureLoaded and Scan see an exception.
            if (!OpenFile())
                throw new InvalidDataException("Reader : " + m_StrFileName + " is not a store of type " + GetReaderSubType());
            // Only the no-encryption and permute methods are accepted; any other method stops the
            // load before the B-trees are read.
            if (m_bCryptMethod != NDB_CRYPT_NONE && m_bCryptMethod != NDB_CRYPT_PERMUTE)
                throw new InvalidDataException("Reader : encryption method " + m_bCryptMethod.ToString() + " is not supported.");
            // The node and block B-trees must be read before any ReadNodeProperties or
            // ReadNodeTable call, since every lookup goes through m_uniqueDescDictList.
            ReadBTrees();

            Dictionary<int, KeyValuePair<int, byte[]>> dictStore = ReadNodeProperties(NID_MESSAGE_STORE);
            if (dictStore == null)
                throw new InvalidDataException(ExceptionMessages.DIRECT_DATA_ABSENT + NID_MESSAGE_STORE.ToString());
            // Store display name; with none, "D:\mail\archive.pst" gives the mailbox name
            // "archive".
            m_strMailboxName = GetProp(dictStore, 0x3001) as string;
            if (string.IsNullOrEmpty(m_strMailboxName))
                m_strMailboxName = Path.GetFileNameWithoutExtension(m_StrFileName);

            // Folder property columns are named by the lower-case four-digit hex of their IDs, so
            // AddFolder's iTag.ToString("x4") lands on exactly these names.
            m_dTblFolder = new DataTable("Folders");
            foreach (string strCol in new string[] { COL_FOLDER_ID, COL_PARENT_ID, COL_ABSOLUTE_PATH, COL_IS_DELETED, "3001", "3004", "3602", "3603", "3613" })
                m_dTblFolder.Columns.Add(strCol, typeof(string));
            m_dTblEmail = new DataTable("Emails");
            m_dTblEmail.Columns.Add(COL_ROW_ID, typeof(string));
            m_dTblEmail.Columns.Add(COL_FOLDER_ID, typeof(string));
            // All three containers are rebuilt on every load, so a second Scan does not keep rows
            // from the first.
            m_uniqueFoldersDictList = new LeafNodeDictionary<long, ArrayList>();
            m_bIPMRootFound = false;

            // The root is its own parent and gets a null parent path. That makes its absolute path
            // empty and gives its direct children paths that are just their names.
            AddFolder(NID_ROOT_FOLDER, NID_ROOT_FOLDER, null, new Dictionary<long, bool>());
            BuildFolderObjects();
        }

        private void AddFolder(long p_lNid, long p_lParentNid, string p_strParentPath, Dictionary<long, bool> p_dictSeen)
        {
            // A NID already visited is not read again, so a folder that appears in two hierarchy
            // tables, or a loop of folders, produces one row and no endless recursion.
            if (p_dictSeen.ContainsKey(p_lNid))
                return;
            p_dictSeen[p_lNid] = true;
            Dictionary<int, KeyValuePair<int, byte[]>> dictProps = ReadNodeProperties(p_lNid);
            if (dictProps == null)
            {
                // A folder whose node is missing is logged and skipped with all its subfolders;
                // the walk goes on with its siblings.
                m_objLogFile.Error(ExceptionMessages.DIRECT_DATA_ABSENT + p_lNid.ToString());
                return;
            }
            if (p_lNid == NID_IPM_SUBTREE)
                m_bIPMRootFound = true;
            string strName = (GetProp(dictProps, 0x3001) as string) ?? string.Empty;
            // Root gets ""; a child of the root gets its own name; deeper folders join with a
            // backslash, so "Inbox" under a folder whose path is "Top" becomes "Top\Inbox".
            string strPath = (p_strParentPath == null) ? string.Empty : (p_strParentPath.Length == 0 ? strName : p_strParentPath + "\\" + strName);

            // The folder row is added before its contents and subfolders are read, so in
            // m_dTblFolder a parent always comes before its children.
            DataRow objRow = m_dTblFolder.NewRow();
            objRow[COL_FOLDER_ID] = p_lNid.ToString();
            objRow[COL_PARENT_ID] = p_lParentNid.ToString();
            objRow[COL_ABSOLUTE_PATH] = strPath;
            objRow[COL_IS_DELETED] = "0";
            foreach (int iTag in new int[] { 0x3001, 0x3004, 0x3602, 0x3603, 0x3613 })
            {
                object objValue = GetProp(dictProps, iTag);
                if (objValue != null)
                    objRow[iTag.ToString("x4")] = ToRowValue(objValue);
            }
            m_dTblFolder.Rows.Add(objRow);

            ArrayList arrMessages = new ArrayList();
            // Keeps every NID bit above the low five and swaps the type bits for the
            // contents-table type, giving the NID of this folder's contents table.
            foreach (Dictionary<int, KeyValuePair<int, byte[]>> dictRow in ReadNodeTable((p_lNid & ~0x1FL) | (long)NIDTypes.NID_TYPE_CONTENTS_TABLE))
            {
                long lMessage = GetRowId(dictRow);
                // Rows without a usable row ID are skipped, so they appear neither in m_dTblEmail
                // nor in the folder's list.
                if (lMessage < 0)
                    continue;
                DataRow objMail = m_dTblEmail.NewRow();
                objMail[COL_ROW_ID] = lMessage.ToString();
                objMail[COL_FOLDER_ID] = p_lNid.ToString();
                m_dTblEmail.Rows.Add(objMail);
                arrMessages.Add(lMessage);
            }
            // Every visited folder gets an entry, empty when it has no contents table; the seen
            // set guarantees the key is added once.
            m_uniqueFoldersDictList.Add(p_lNid, arrMessages);

            // Same NID derivation with the hierarchy-table type; each row names a subfolder,
            // visited depth first with this folder's path as its parent path.
            foreach (Dictionary<int, KeyValuePair<int, byte[]>> dictRow in ReadNodeTable((p_lNid & ~0x1FL) | (long)NIDTypes.NID_TYPE_HIERARCHY_TABLE))
            {
                long lChild = GetRowId(dictRow);
                if (lChild >= 0)
                    AddFolder(lChild, p_lNid, strPath, p_dictSeen);
            }
        }

        /// <summary>
        /// Builds the Folder objects from the folder rows, links them into a tree and gives each
        /// its messages: those of its contents table whose node names it as parent.
        /// </summary>
        internal void BuildFolderObjects()
        {
            // Every Folder object exists before any is linked, because GetObjectLinks is given the
            // whole array and needs every folder in it.
            m_lstFolders = new List<Folder>();
            foreach (DataRow objRow in m_dTblFolder.Rows)
                m_lstFolders.Add(new Folder(objRow, this));
            Folder[] arrFolders = m_lstFolders.ToArray();
            // Two separate passes: subfolder lists are built from the folder rows for all folders
            // before any links are made.
            foreach (Folder objFolder in arrFolders)
                objFolder.GetSubFoldersList(ref m_dTblFolder);
            foreach (Folder objFolder in arrFolders)
                objFolder.GetObjectLinks(ref arrFolders);

            ArrayList arrAllMessages = new ArrayList();
            m_dictDataBidToNid = new Dictionary<long, long>();
            LeafNodeDictionary<long, BTreeDescLeafNode> dictMessages = new LeafNodeDictionary<long, BTreeDescLeafNode>();
            foreach (DataRow objRow in m_dTblEmail.Rows)
            {
                // The row ID was written as decimal text by AddFolder or restored by DeSerialize,
                // so long.Parse reads it back.
                long lNid = long.Parse((string)objRow[COL_ROW_ID]);
                BTreeDescLeafNode objNode;
                // A message listed in more than one contents table is kept once, and a NID the
                // node B-tree does not hold is left out entirely.
                if (!dictMessages.ContainsKey(lNid) && m_uniqueDescDictList.TryGetValue(lNid, out objNode))
                {
                    dictMessages.Add(lNid, objNode);
                    // Data BID to NID, so GetNidOfData can find a message's NID from a node whose
                    // Id is 0.
                    m_dictDataBidToNid[objNode.DescID] = lNid;
                    arrAllMessages.Add(lNid);
                }
            }
            foreach (Folder objFolder in arrFolders)
                objFolder.GetEmailList(ref dictMessages, arrAllMessages);

            // The mailbox ID is the reader Guid plus the store NID as text; every model folder and
            // item ID below uses the same mailbox ID.
            m_objMailbox = new SMI.Mailbox(new SMI.MailboxID(m_MailReaderGuid.ToString(), NID_MESSAGE_STORE.ToString()), m_strMailboxName);
            m_dictModelFolders = new Dictionary<long, SMI.Folder>();
            foreach (Folder objFolder in arrFolders)
            {
                // The root folder gets no model folder; its children name the mailbox as their
                // parent instead.
                if (objFolder.FolderID == NID_ROOT_FOLDER)
                    continue;
                string strParent = (objFolder.ParentID == NID_ROOT_FOLDER) ? m_objMailbox.m_objMailboxID.m_strMailboxID : objFolder.ParentID.ToString();
                SMI.FolderType eType = GetFolderType(objFolder.DefaultFolderType);
                SMI.Folder objModel = new SMI.Folder(new SMI.FolderID(m_MailReaderGuid.ToString(), m_objMailbox.m_objMailboxID.m_strMailboxID, objFolder.FolderID.ToString(), eType), m_strMailboxName, strParent, objFolder.Name);
                // Model folder path is the mailbox name, a backslash and the absolute path,
                // matching the path RecoverFolderItem writes into items.
                objModel.m_folderPath = m_strMailboxName + "\\" + objFolder.AbsolutePath;
                objModel.m_FolderType = eType;
                m_dictModelFolders[objFolder.FolderID] = objModel;
            }
        }

        /// <summary>
        /// Adds to p_uniqueMessageList, for each message NID of p_arrMessageKeys, the node that the
        /// node B-tree holds for it now.
        /// </summary>
        internal void GetLatestObjects(ref ArrayList p_arrMessageKeys, ref LeafNodeDictionary<long, BTreeDescLeafNode> p_uniqueMessageList)
        {
            // A null dictionary is replaced, so the caller always gets one back through the ref
            // argument.
            if (p_uniqueMessageList == null)
                p_uniqueMessageList = new LeafNodeDictionary<long, BTreeDescLeafNode>();
            if (p_arrMessageKeys == null)
                return;
            foreach (object objKey in p_arrMessageKeys)
            {
                // Convert.ToInt64 accepts the boxed longs that AddFolder stores, as well as other
                // numeric keys.
                long lNid = Convert.ToInt64(objKey);
                BTreeDescLeafNode objNode;
                // Keys already present, and NIDs the B-tree no longer holds, are skipped;
                // duplicates never reach Add.
                if (!p_uniqueMessageList.ContainsKey(lNid) && m_uniqueDescDictList.TryGetValue(lNid, out objNode))
                    p_uniqueMessageList.Add(lNid, objNode);
            }
        }

        /// <summary>NID of the message whose data block is that of p_objNode.</summary>
        private long GetNidOfData(BTreeDescLeafNode p_objNode)
        {
            long lNid;
            // Only a node with Id 0 is resolved through the data BID. For example, a node with Id
            // 0 whose DescID maps to NID 2097188 returns 2097188, and a node with a non-zero Id
            // returns that Id.
            if (p_objNode.Id == 0 && m_dictDataBidToNid != null && m_dictDataBidToNid.TryGetValue(p_objNode.DescID, out lNid))
                return lNid;
            return p_objNode.Id;
        }

        /// <summary>
        /// Linear search over every folder; the first folder with that NID wins.
        /// </summary>
        private Folder FindFolder(long p_lFolderNid)
        {
            if (m_lstFolders != null)
                foreach (Folder objFolder in m_lstFolders)
                    if (objFolder.FolderID == p_lFolderNid)
                        return objFolder;
            return null;
        }

        private bool EnsureLoaded()
        {
            // First use loads the whole store, and a failure there throws. After a load or
            // DeSerialize, it only reopens the file if the stream is closed, and returns false
            // when that fails.
            if (m_lstFolders == null)
                LoadStore();
            else if (m_fsPSTFile == null && !OpenFile())
                return false;
            return true;
        }
        #endregion

        #region Item recovery
        /// <summary>
        /// Reads one message: its properties into p_objRow under the names of
        /// getItemNameFrmItemType, its attachment table (columns "id,type", each attachment's own
        /// properties with the data in "3701") and its recipient table. p_iMailItemType gets the
        /// Constants.ITEM_* kind from the message class. Returns false when the node cannot be read.
        /// </summary>
        internal bool recoverItem(BTreeDescLeafNode p_objNode, ref DataRow p_objRow, out DataTable p_tblAttachments, out DataTable p_tblRecipients, ref int p_iMailItemType, AttachFilterOptions p_oAttachFilter)
        {
            // Same as the full overload with no GetParams.
            return recoverItem(p_objNode, ref p_objRow, out p_tblAttachments, out p_tblRecipients, ref p_iMailItemType, p_oAttachFilter, null);
        }

        internal bool recoverItem(BTreeDescLeafNode p_objNode, ref DataRow p_objRow, out DataTable p_tblAttachments, out DataTable p_tblRecipients, ref int p_iMailItemType, AttachFilterOptions p_oAttachFilter, GetParams p_objParams)
        {
            p_tblAttachments = null;
            p_tblRecipients = null;
            try
            {
                BTreeDescLeafNode objNode;
                // The node the B-tree holds now for that NID is preferred. The passed node is used
                // only when the NID is not found, such as a node with Id 0.
                if (!m_uniqueDescDictList.TryGetValue(p_objNode.Id, out objNode))
                    objNode = p_objNode;
                HeapOnNode objHeap = ReadHeapOnNode(objNode.DescID, objNode.ListID);
                Dictionary<int, KeyValuePair<int, byte[]>> dictProps = ReadPropertyContext(objHeap);

                // Columns go into the caller's row table, or into a new table when no row was
                // given. p_objRow is then replaced by a new, detached row of that table; the
                // caller's original row is not filled.
                DataTable tblItem = (p_objRow != null) ? p_objRow.Table : new DataTable();
                List<KeyValuePair<string, object>> lstValues = new List<KeyValuePair<string, object>>();
                foreach (KeyValuePair<int, KeyValuePair<int, byte[]>> objProp in dictProps)
                {
                    string strName = null;
                    // Only properties named by getItemNameFrmItemType become columns; all others
                    // are left out of the row.
                    if (!getItemNameFrmItemType(objProp.Key, ref strName))
                        continue;
                    object objValue = ConvertValue(objProp.Value.Key, objProp.Value.Value);
                    if (!tblItem.Columns.Contains(strName))
                        tblItem.Columns.Add(strName, typeof(object));
                    lstValues.Add(new KeyValuePair<string, object>(strName, ToRowValue(objValue)));
                }
                // The row is created only after every column has been added, so each collected
                // value has a column to go into.
                p_objRow = tblItem.NewRow();
                foreach (KeyValuePair<string, object> objValue in lstValues)
                    p_objRow[objValue.Key] = objValue.Value;

                // A store item with no message class is treated as "IPM.Note", which GetItemType
                // maps to mail.
                string strClass = (GetProp(dictProps, 0x001A) as string) ?? "IPM.Note";
                p_iMailItemType = GetItemType(strClass);

                // Both tables come from the message's subnodes. Either one is null when the
                // message has no such subnode.
                p_tblRecipients = ReadRecipients(objHeap.m_dictSubnodes);
                p_tblAttachments = ReadAttachments(objHeap.m_dictSubnodes, p_oAttachFilter);
                return true;
            }
            catch (Exception ex)
            {
                // Any read or parse failure is logged and returns false, with both tables null
                // unless they were set before the failure.
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
                return false;
            }
        }

        /// <summary>Folder kind from the container class (PidTagContainerClass).</summary>
        internal static SMI.FolderType GetFolderType(string p_strContainerClass)
        {
            // Prefix match on the upper-cased class, so "IPF.Appointment.Birthday" gives Calendar;
            // null, empty or unknown classes give Mail.
            string strClass = (p_strContainerClass ?? string.Empty).ToUpperInvariant();
            if (strClass.StartsWith("IPF.APPOINTMENT")) return SMI.FolderType.Calendar;
            if (strClass.StartsWith("IPF.CONTACT")) return SMI.FolderType.Contact;
            if (strClass.StartsWith("IPF.TASK")) return SMI.FolderType.Task;
            if (strClass.StartsWith("IPF.STICKYNOTE")) return SMI.FolderType.Note;
            if (strClass.StartsWith("IPF.JOURNAL")) return SMI.FolderType.Journal;
            return SMI.FolderType.Mail;
        }

        /// <summary>
        /// Checks run in order and the first matching prefix wins. "IPM.Schedule.Meeting.Request"
        /// gives an appointment, and any class not listed gives mail. A null class throws, which
        /// recoverItem avoids by defaulting.
        /// </summary>
        internal static int GetItemType(string p_strMessageClass)
        {
            string strClass = p_strMessageClass.ToUpperInvariant();
            if (strClass.StartsWith("IPM.CONTACT")) return Constants.ITEM_CONTACT;
            if (strClass.StartsWith("IPM.DISTLIST")) return Constants.ITEM_DISTLIST;
            if (strClass.StartsWith("IPM.APPOINTMENT") || strClass.StartsWith("IPM.SCHEDULE.MEETING")) return Constants.ITEM_APPOINTMENT;
            if (strClass.StartsWith("IPM.STICKYNOTE")) return Constants.ITEM_NOTE;
            if (strClass.StartsWith("IPM.TASK")) return Constants.ITEM_TASK;
            if (strClass.StartsWith("IPM.ACTIVITY")) return Constants.ITEM_JOURNAL;
            return Constants.ITEM_MAIL;
        }

        /// <summary>
        /// Returns null both when there are no subnodes and when the NID is absent; the nullable
        /// lets callers tell a missing entry from a default struct.
        /// </summary>
        private SubnodeLeafEntry? FindSubnode(Dictionary<long, SubnodeLeafEntry> p_dictSubnodes, long p_lNid)
        {
            SubnodeLeafEntry objEntry;
            if (p_dictSubnodes != null && p_dictSubnodes.TryGetValue(p_lNid, out objEntry))
                return objEntry;
            return null;
        }

        /// <summary>Recipient rows with the columns the mappers read ("3001", "3002", "3003", "5FFD", "FFF").</summary>
        private DataTable ReadRecipients(Dictionary<long, SubnodeLeafEntry> p_dictSubnodes)
        {
            SubnodeLeafEntry? objEntry = FindSubnode(p_dictSubnodes, NID_RECIPIENT_TABLE);
            if (objEntry == null)
                return null;
            DataTable tblRecipients = new DataTable("Recipients");
            // Created with all six columns even when no row has them, so readers can index by name
            // without checking for the column.
            foreach (string strCol in new string[] { "3001", "3002", "3003", "5FFD", "FFF", "0C15" })
                tblRecipients.Columns.Add(strCol, typeof(string));
            foreach (Dictionary<int, KeyValuePair<int, byte[]>> dictRow in ReadTableContext(ReadHeapOnNode(objEntry.Value.DescID, objEntry.Value.ListID)))
            {
                DataRow objRow = tblRecipients.NewRow();
                foreach (KeyValuePair<int, KeyValuePair<int, byte[]>> objCell in dictRow)
                {
                    string strCol = null;
                    // Table rows are keyed by full tag, so shifting by 16 leaves the property ID;
                    // cells with any other ID are dropped.
                    switch (objCell.Key >> 16)
                    {
                        case 0x3001: strCol = "3001"; break;
                        case 0x3002: strCol = "3002"; break;
                        case 0x3003: strCol = "3003"; break;
                        case 0x5FFD: strCol = "5FFD"; break;
                        case 0x0FFF: strCol = "FFF"; break;
                        case 0x0C15: strCol = "0C15"; break;
                    }
                    if (strCol == null)
                        continue;
                    object objValue = ConvertValue(objCell.Value.Key, objCell.Value.Value);
                    // Binary becomes upper-case hex with the dashes removed, so the bytes 01 AB
                    // give "01AB"; everything else goes through ToRowValue as text.
                    objRow[strCol] = (objValue is byte[]) ? BitConverter.ToString((byte[])objValue).Replace("-", "") : (string)ToRowValue(objValue);
                }
                tblRecipients.Rows.Add(objRow);
            }
            return tblRecipients;
        }

        /// <summary>
        /// One row per attachment of the attachment table, filled from the attachment's own
        /// property context. Columns are "id,type" in lower-case hex; binary values stay byte
        /// arrays, the rest is text. Attachments whose extension the filter excludes are left out.
        /// </summary>
        private DataTable ReadAttachments(Dictionary<long, SubnodeLeafEntry> p_dictSubnodes, AttachFilterOptions p_oAttachFilter)
        {
            SubnodeLeafEntry? objTable = FindSubnode(p_dictSubnodes, NID_ATTACHMENT_TABLE);
            if (objTable == null)
                return null;
            DataTable tblAttachments = new DataTable("Attachments");
            foreach (Dictionary<int, KeyValuePair<int, byte[]>> dictRow in ReadTableContext(ReadHeapOnNode(objTable.Value.DescID, objTable.Value.ListID)))
            {
                // The row ID of an attachment-table row is the NID of the attachment's own subnode
                // in the message.
                long lAttachNid = GetRowId(dictRow);
                SubnodeLeafEntry? objEntry = FindSubnode(p_dictSubnodes, lAttachNid);
                if (objEntry == null)
                {
                    // An attachment whose subnode is missing is logged and skipped; the other
                    // attachments are still read.
                    m_objLogFile.Error(ExceptionMessages.DIRECT_DATA_ABSENT + lAttachNid.ToString());
                    continue;
                }
                HeapOnNode objHeap = ReadHeapOnNode(objEntry.Value.DescID, objEntry.Value.ListID);
                Dictionary<int, KeyValuePair<int, byte[]>> dictProps = ReadPropertyContext(objHeap);
                if (p_oAttachFilter != null && p_oAttachFilter.ExcludeSpecific && p_oAttachFilter.ExtToExclude != null)
                {
                    // Attachment file name from property 0x3707, else 0x3704, else empty. An item
                    // with no name has no extension and is never excluded.
                    string strName = (GetProp(dictProps, 0x3707) as string) ?? (GetProp(dictProps, 0x3704) as string) ?? string.Empty;
                    string strExt = Path.GetExtension(strName).ToLower();
                    // Lower-cased substring test against the exclusion text, so ".pdf" is excluded
                    // when ExtToExclude is ".DOC;.PDF".
                    if (strExt.Length > 0 && p_oAttachFilter.ExtToExclude.ToLower().Contains(strExt))
                        continue;
                }
                DataRow objRow;
                List<KeyValuePair<string, object>> lstValues = new List<KeyValuePair<string, object>>();
                // The ID column is added once, the first time an attachment reaches this point,
                // and holds the attachment's subnode NID as text.
                if (!tblAttachments.Columns.Contains("ID"))
                    tblAttachments.Columns.Add("ID", typeof(string));
                lstValues.Add(new KeyValuePair<string, object>("ID", lAttachNid.ToString()));
                foreach (KeyValuePair<int, KeyValuePair<int, byte[]>> objProp in dictProps)
                {
                    int iType = objProp.Value.Key;
                    object objValue;
                    if (iType == (int)ReferenceType.TypeEmbedded)
                    {
                        // The value names the subnode that holds the object's data.
                        SubnodeLeafEntry? objData = (objProp.Value.Value.Length >= 4) ? FindSubnode(objHeap.m_dictSubnodes, BitConverter.ToUInt32(objProp.Value.Value, 0)) : null;
                        if (objData == null)
                            continue;
                        // The bytes of the referenced subnode become the value, read in full; an
                        // embedded property whose subnode is missing is left out.
                        objValue = ReadNodeData(objData.Value.DescID);
                    }
                    else
                        objValue = ConvertValue(iType, objProp.Value.Value);
                    // Column name is the property ID and the type in lower-case four-digit hex;
                    // for example, ID 0x3701 with type 0x102 gives "3701,0102".
                    string strCol = objProp.Key.ToString("x4") + "," + iType.ToString("x4");
                    // Columns grow as new properties appear, so rows of earlier attachments hold
                    // DBNull in columns first seen in later ones.
                    if (!tblAttachments.Columns.Contains(strCol))
                        tblAttachments.Columns.Add(strCol, typeof(object));
                    lstValues.Add(new KeyValuePair<string, object>(strCol, ToRowValue(objValue)));
                }
                objRow = tblAttachments.NewRow();
                foreach (KeyValuePair<string, object> objValue in lstValues)
                    objRow[objValue.Key] = objValue.Value;
                tblAttachments.Rows.Add(objRow);
            }
            return tblAttachments;
        }
        #endregion

        #region Raising items
        private SMI.FolderID GetFolderID(long p_lFolderNid)
        {
            SMI.Folder objFolder;
            // Known folders return the ID built by BuildFolderObjects. Others get a fresh ID with
            // the store NID as mailbox and no folder type.
            if (m_dictModelFolders != null && m_dictModelFolders.TryGetValue(p_lFolderNid, out objFolder))
                return objFolder.m_objFolderID;
            return new SMI.FolderID(m_MailReaderGuid.ToString(), NID_MESSAGE_STORE.ToString(), p_lFolderNid.ToString());
        }

        /// <summary>
        /// Recovers item p_iIndex of a folder as a model item and gives it and its attachments
        /// their IDs. Returns null when it cannot be read.
        /// </summary>
        private object RecoverFolderItem(Folder p_objFolder, int p_iIndex, GetParams p_objParams)
        {
            BTreeDescLeafNode objNode;
            // The node is fetched first because the item ID comes from it; an index with no node
            // yields null before any item is read.
            if (!p_objFolder.GetItemDescriptor(p_iIndex, out objNode))
                return null;
            object objItem;
            int iType = 0;
            // A call's own GetParams filter wins; without GetParams, the filter from the last Scan
            // is used.
            AttachFilterOptions oFilter = (p_objParams != null) ? p_objParams.AttachFilter : m_oAttachFilter;
            if (!p_objFolder.GetItem(p_iIndex, out objItem, ref iType, oFilter, p_objParams))
                return null;
            SMI.FolderID objFolderID = GetFolderID(p_objFolder.FolderID);
            string strMailbox = objFolderID.m_objMailboxId.m_strMailboxID;
            string strFolder = objFolderID.m_strFolderID;
            // The NID resolved through GetNidOfData, which is also what GetItemById compares
            // against, so an ID issued here finds its item again.
            string strItem = GetNidOfData(objNode).ToString();
            string strPath = m_strMailboxName + "\\" + p_objFolder.AbsolutePath;
            SMI.IPMClassType eClass = SMI.IPMClassType.MAIL;
            if (objItem is SMI.Mail)
            {
                SMI.Mail objMail = (SMI.Mail)objItem;
                objMail.m_objMailID = new SMI.MailID(m_MailReaderGuid.ToString(), strMailbox, strFolder, strItem);
                objMail.m_strFolderPath = strPath;
                objMail.FolderPath = strPath;
                // AttachmentCount is set from the list the mapper built, so it counts only
                // attachments left after filtering.
                objMail.AttachmentCount = (objMail.Attachments != null) ? objMail.Attachments.Count : 0;
            }
            else if (objItem is SMI.ContactItem)
            {
                ((SMI.ContactItem)objItem).Contact_ID = new SMI.ContactID(m_MailReaderGuid.ToString(), strMailbox, strFolder, strItem);
                ((SMI.ContactItem)objItem).FoldePath = strPath;
                eClass = SMI.IPMClassType.CONTACT;
            }
            else if (objItem is SMI.AppointmentItem)
            {
                ((SMI.AppointmentItem)objItem).Appointment_ID = new SMI.AppointmentID(m_MailReaderGuid.ToString(), strMailbox, strFolder, strItem);
                ((SMI.AppointmentItem)objItem).FolderPath = strPath;
                eClass = SMI.IPMClassType.APPOINTMENT;
            }
            else if (objItem is SMI.TaskItem)
            {
                ((SMI.TaskItem)objItem).Task_ID = new SMI.TaskID(m_MailReaderGuid.ToString(), strMailbox, strFolder, strItem);
                ((SMI.TaskItem)objItem).FolderPath = strPath;
                eClass = SMI.IPMClassType.TASK;
            }
            else if (objItem is SMI.NoteItem)
            {
                ((SMI.NoteItem)objItem).Note_ID = new SMI.NoteID(m_MailReaderGuid.ToString(), strMailbox, strFolder, strItem);
                ((SMI.NoteItem)objItem).FolderPath = strPath;
                eClass = SMI.IPMClassType.NOTE;
            }
            else if (objItem is SMI.JournalItem)
            {
                ((SMI.JournalItem)objItem).Journal_ID = new SMI.JournalID(m_MailReaderGuid.ToString(), strMailbox, strFolder, strItem);
                ((SMI.JournalItem)objItem).FolderPath = strPath;
                eClass = SMI.IPMClassType.JOURNAL;
            }
            else if (objItem is SMI.DistListItem)
            {
                ((SMI.DistListItem)objItem).DistList_ID = new SMI.DistributionListID(m_MailReaderGuid.ToString(), strMailbox, strFolder, strItem);
                ((SMI.DistListItem)objItem).FolderPath = strPath;
                eClass = SMI.IPMClassType.DISTLIST;
            }
            else
                return null;

            SMI.GenericMessageItem objGeneric = (SMI.GenericMessageItem)objItem;
            if (objGeneric.Attachments != null)
            {
                for (int i = 0; i < objGeneric.Attachments.Count; i++)
                {
                    SMI.Attachment objAttach = (SMI.Attachment)objGeneric.Attachments[i];
                    // An attachment keeps the ID text the mapper gave it, or falls back to its
                    // index in the list. That text is what GetAttachment matches on later.
                    string strAttach = (objAttach.Attachment_ID != null) ? objAttach.Attachment_ID.m_strAttachmentID : i.ToString();
                    objAttach.Attachment_ID = new SMI.AttachmentID(m_MailReaderGuid.ToString(), strMailbox, strFolder, strItem, strAttach, eClass);
                    // As the EDB readers do: with every attachment filtered, each is listed without its bytes.
                    if (oFilter != null && oFilter.ExcludeAll)
                        objAttach.AsArray = null;
                }
            }
            return objItem;
        }

        /// <summary>Raises the event of the item's kind, then one per attachment.</summary>
        private bool RaiseItem(object p_objItem)
        {
            // Each kind raises its own event. A missing subscriber is skipped, but the item still
            // counts as raised.
            if (p_objItem is SMI.Mail) { if (eGetMail != null) eGetMail((SMI.Mail)p_objItem); }
            else if (p_objItem is SMI.ContactItem) { if (eventContactFound != null) eventContactFound((SMI.ContactItem)p_objItem); }
            else if (p_objItem is SMI.AppointmentItem) { if (eventCalendarFound != null) eventCalendarFound((SMI.AppointmentItem)p_objItem); }
            else if (p_objItem is SMI.TaskItem) { if (eventTaskFound != null) eventTaskFound((SMI.TaskItem)p_objItem); }
            else if (p_objItem is SMI.NoteItem) { if (eventNoteFound != null) eventNoteFound((SMI.NoteItem)p_objItem); }
            else if (p_objItem is SMI.JournalItem) { if (eventJournalFound != null) eventJournalFound((SMI.JournalItem)p_objItem); }
            else if (p_objItem is SMI.DistListItem) { if (eventDistListFound != null) eventDistListFound((SMI.DistListItem)p_objItem); }
            else
                return false;
            // Attachment events come after the item event, one per attachment in list order.
            SMI.GenericMessageItem objGeneric = (SMI.GenericMessageItem)p_objItem;
            if (objGeneric.Attachments != null && eGetAttachment != null)
                foreach (SMI.Attachment objAttach in objGeneric.Attachments)
                    eGetAttachment(objAttach);
            return true;
        }

        /// <summary>Raises every item of a folder and then the folder's completion.</summary>
        private uint RaiseFolderItems(Folder p_objFolder, GetParams p_objParams)
        {
            uint uiCount = 0;
            // The stop flag is checked before each item. Items that cannot be recovered or raised
            // are skipped and not counted.
            for (int i = 0; i < p_objFolder.TotalRecoverableEmails && !m_bStopProcess; i++)
            {
                object objItem = RecoverFolderItem(p_objFolder, i, p_objParams);
                if (objItem != null && RaiseItem(objItem))
                    uiCount++;
            }
            // The completion is raised even after a stop, carrying the count of items raised up to
            // that point.
            if (eFolderItemsCompletion != null)
            {
                ClsFolderCompletion objCompletion = new ClsFolderCompletion();
                objCompletion.m_objFolderID = GetFolderID(p_objFolder.FolderID);
                objCompletion.m_uiFolderItemsCnt = uiCount;
                eFolderItemsCompletion(objCompletion);
            }
            return uiCount;
        }

        /// <summary>
        /// Finds an item by its folder and item IDs and recovers it, or returns null.
        /// </summary>
        private object GetItemById(SMI.FolderID p_objFolderID, string p_strItemID, GetParams p_objParams)
        {
            long lFolder, lItem;
            // Folder and item IDs must both parse as decimal NIDs; anything else returns null
            // without loading the store.
            if (p_objFolderID == null || !long.TryParse(p_objFolderID.m_strFolderID, out lFolder) || !long.TryParse(p_strItemID, out lItem))
                return null;
            if (!EnsureLoaded())
                return null;
            Folder objFolder = FindFolder(lFolder);
            if (objFolder == null)
                return null;
            // Linear scan comparing resolved NIDs, so only the matching item is fully recovered
            // and mapped.
            for (int i = 0; i < objFolder.TotalRecoverableEmails; i++)
            {
                BTreeDescLeafNode objNode;
                if (objFolder.GetItemDescriptor(i, out objNode) && GetNidOfData(objNode) == lItem)
                    return RecoverFolderItem(objFolder, i, p_objParams);
            }
            return null;
        }
        #endregion

        #region IReader
        public void Reset()
        {
            // Clears only the stop flag; the loaded store and folders stay as they are.
            m_bStopProcess = false;
        }

        /// <summary>
        /// Reads the store and raises the mailbox, each folder below the root with its items and
        /// their attachments, the folder completions and the percentage. Returns false when the
        /// file cannot be read.
        /// </summary>
        public bool Scan(ScanParams p_objScanParams)
        {
            try
            {
                // The stop flag is cleared here, so a StopProcess call made before Scan starts has
                // no effect.
                m_bStopProcess = false;
                GetParams objParams = (p_objScanParams != null) ? p_objScanParams.m_objGetParams : null;
                if (objParams != null)
                    m_oAttachFilter = objParams.AttachFilter;
                // Reloads everything on each call, replacing the folders, rows and mailbox from
                // any earlier scan or DeSerialize.
                LoadStore();
                if (eGetMailbox != null)
                    eGetMailbox(m_objMailbox);
                int iDone = 0;
                foreach (Folder objFolder in m_lstFolders)
                {
                    if (m_bStopProcess)
                        break;
                    iDone++;
                    SMI.Folder objModel;
                    // Skips the root, which has no model folder, but it still counts in iDone.
                    if (!m_dictModelFolders.TryGetValue(objFolder.FolderID, out objModel))
                        continue;
                    if (eGetFolder != null)
                        eGetFolder(objModel);
                    RaiseFolderItems(objFolder, objParams);
                    if (eGetPercentage != null)
                        eGetPercentage((iDone * 100) / m_lstFolders.Count);
                }
                // 100 is raised once more after the loop, even when the scan was stopped early.
                if (eGetPercentage != null)
                    eGetPercentage(100);
                return true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
                return false;
            }
        }

        public Guid GetReaderGuid()
        {
            return m_MailReaderGuid;
        }

        public bool StopProcess()
        {
            m_bStopProcess = true;
            return true;
        }

        public SMI.Mail GetMail(SMI.MailID p_objMailId)
        {
            return GetMail(null, p_objMailId);
        }

        public SMI.Attachment GetAttachment(SMI.AttachmentID p_objAttachmentId)
        {
            if (p_objAttachmentId == null || p_objAttachmentId.m_objItemID == null)
                return null;
            SMI.GenericItemID objItemID = p_objAttachmentId.m_objItemID;
            // Read with no filter: an attachment the scan listed without its bytes is asked for them here.
            SMI.GenericMessageItem objItem = GetItemById(objItemID.m_objFolderID, GetItemNid(objItemID), new GetParams()) as SMI.GenericMessageItem;
            if (objItem == null || objItem.Attachments == null)
                return null;
            foreach (SMI.Attachment objAttach in objItem.Attachments)
                if (objAttach.Attachment_ID != null && objAttach.Attachment_ID.m_strAttachmentID == p_objAttachmentId.m_strAttachmentID)
                    return objAttach;
            return null;
        }

        /// <summary>The item NID an ID carries.</summary>
        private static string GetItemNid(SMI.GenericItemID p_objID)
        {
            // MailID and ContactID keep the item NID in their own fields; every other ID type uses
            // m_strGenericID.
            if (p_objID is SMI.MailID) return ((SMI.MailID)p_objID).m_strMailID;
            if (p_objID is SMI.ContactID) return ((SMI.ContactID)p_objID).strContactID;
            return p_objID.m_strGenericID;
        }

        public uint GetMailList(SMI.MailID[] p_objMailIds)
        {
            return GetMailList(null, p_objMailIds);
        }

        public uint GetFolderItems(SMI.FolderID p_objFolderId)
        {
            return GetFolderItems(null, p_objFolderId);
        }

        public uint GetAttachmentsFromAttachmentIds(SMI.AttachmentID[] p_objAttachmentIds)
        {
            uint uiCount = 0;
            if (p_objAttachmentIds == null)
                return 0;
            // Each ID is resolved on its own. IDs that give nothing are skipped, and only found
            // attachments are counted and raised.
            foreach (SMI.AttachmentID objID in p_objAttachmentIds)
            {
                SMI.Attachment objAttach = GetAttachment(objID);
                if (objAttach == null)
                    continue;
                uiCount++;
                if (eGetAttachment != null)
                    eGetAttachment(objAttach);
            }
            return uiCount;
        }

        public uint GetAllMailBoxes()
        {
            // Returns 1 only when a store has been loaded and a handler is attached; otherwise 0,
            // even with a loaded store.
            if (m_objMailbox != null && eGetMailbox != null)
            {
                eGetMailbox(m_objMailbox);
                return 1;
            }
            return 0;
        }

        public uint GetAllFolders(SMI.MailboxID p_objMailBoxId)
        {
            uint uiCount = 0;
            // Answers only for this reader's mailbox ID after a load. The count is of model
            // folders, so the root is never counted.
            if (p_objMailBoxId == null || m_objMailbox == null || m_lstFolders == null || p_objMailBoxId.m_strMailboxID != m_objMailbox.m_objMailboxID.m_strMailboxID)
                return 0;
            foreach (Folder objFolder in m_lstFolders)
            {
                SMI.Folder objModel;
                if (m_dictModelFolders.TryGetValue(objFolder.FolderID, out objModel))
                {
                    uiCount++;
                    if (eGetFolder != null)
                        eGetFolder(objModel);
                }
            }
            return uiCount;
        }

        public abstract string GetReaderSubType();

        /// <summary>
        /// Saves the state needed to resume without a new scan: paths, reader ID, mailbox name,
        /// both B-trees and the folder and contents rows.
        /// </summary>
        public bool Serialize(string p_strSerialiseFilePath)
        {
            try
            {
                // FileMode.Create truncates an existing file. The write order below must match the
                // read order in DeSerialize exactly.
                FileStream fs = new FileStream(p_strSerialiseFilePath, FileMode.Create, FileAccess.Write);
                try
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Serialize(fs, m_StrFileName);
                    // A null destination path is written as empty so the string slot is always
                    // present.
                    bf.Serialize(fs, strDestFolderPath ?? string.Empty);
                    bf.Serialize(fs, m_MailReaderGuid);
                    bf.Serialize(fs, m_strMailboxName);
                    bf.Serialize(fs, m_bIPMRootFound);
                    m_uniqueDescDictList.GetEnumerator();
                    m_uniqueDescDictList.Serialize(ref fs, ref bf);
                    m_uniqueIndexDictList.GetEnumerator();
                    m_uniqueIndexDictList.Serialize(ref fs, ref bf);
                    // Only the rows are saved; Folder objects and model folders are rebuilt from
                    // them by BuildFolderObjects on restore.
                    bf.Serialize(fs, m_dTblFolder);
                    bf.Serialize(fs, m_dTblEmail);
                }
                finally
                {
                    // Closed in finally, so a failure during writing still releases the file; the
                    // catch block then returns false.
                    fs.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Restores a state saved by Serialize and reopens the source file, so the Get methods
        /// work without a new scan.
        /// </summary>
        public bool DeSerialize(string p_strDeSerialiseFilePath)
        {
            try
            {
                FileStream fs = new FileStream(p_strDeSerialiseFilePath, FileMode.Open, FileAccess.Read);
                try
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    // Only the types Serialize saves: the flag, the Guid, both B-trees in their dictionaries (with their
                    // counts) and the two DataTables, with the types of their fields.
                    bf.Binder = new CommonUtility.TypeListBinder(typeof(bool), typeof(int), typeof(Guid), typeof(Dictionary<long, BTreeDescLeafNode>),
                        typeof(KeyValuePair<long, BTreeDescLeafNode>), typeof(KeyValuePair<long, BTreeDescLeafNode>[]), typeof(BTreeDescLeafNode),
                        typeof(Dictionary<long, BTreeIndexLeafNode>), typeof(KeyValuePair<long, BTreeIndexLeafNode>), typeof(KeyValuePair<long, BTreeIndexLeafNode>[]),
                        typeof(BTreeIndexLeafNode), EqualityComparer<long>.Default.GetType(), typeof(ArrayList), typeof(DataTable), typeof(Version));
                    m_StrFileName = (string)bf.Deserialize(fs);
                    string strDest = (string)bf.Deserialize(fs);
                    // The saved destination path is used only when the reader was constructed
                    // without one.
                    if (string.IsNullOrEmpty(strDestFolderPath))
                        strDestFolderPath = strDest;
                    m_MailReaderGuid = (Guid)bf.Deserialize(fs);
                    m_strMailboxName = (string)bf.Deserialize(fs);
                    m_bIPMRootFound = (bool)bf.Deserialize(fs);
                    // Fresh dictionaries are filled from the stream in the order Serialize wrote
                    // them: node B-tree first, then block B-tree.
                    m_uniqueDescDictList = new LeafNodeDictionary<long, BTreeDescLeafNode>();
                    m_uniqueDescDictList.DeSerialize(ref fs, ref bf);
                    m_uniqueIndexDictList = new LeafNodeDictionary<long, BTreeIndexLeafNode>();
                    m_uniqueIndexDictList.DeSerialize(ref fs, ref bf);
                    m_dTblFolder = (DataTable)bf.Deserialize(fs);
                    m_dTblEmail = (DataTable)bf.Deserialize(fs);
                }
                finally
                {
                    fs.Close();
                }
                // The source file named in the saved state must still open; otherwise the restore
                // reports false.
                if (!OpenFile())
                    return false;
                // Rebuilds folders, mailbox and model folders from the restored rows. m_lstFolders
                // is then set, so EnsureLoaded will not run LoadStore again.
                BuildFolderObjects();
                return true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
                return false;
            }
        }
        #endregion

        #region IReader2
        public SMI.Mail GetMail(GetParams p_objGetParams, SMI.MailID p_objMailId)
        {
            if (p_objMailId == null)
                return null;
            // The mail NID is taken from m_strMailID; a found item of another kind gives null
            // through the as cast.
            return GetItemById(p_objMailId.m_objFolderID, p_objMailId.m_strMailID, p_objGetParams) as SMI.Mail;
        }

        public uint GetMailList(GetParams p_objGetParams, SMI.MailID[] p_objMailId)
        {
            uint uiCount = 0;
            if (p_objMailId == null)
                return 0;
            foreach (SMI.MailID objID in p_objMailId)
            {
                // Each mail is looked up and raised on its own, with its attachment events; only
                // mails that were found and raised are counted.
                SMI.Mail objMail = GetMail(p_objGetParams, objID);
                if (objMail != null && RaiseItem(objMail))
                    uiCount++;
            }
            return uiCount;
        }

        public uint GetFolderItems(GetParams p_objGetParams, SMI.FolderID p_objFolderIds)
        {
            long lFolder;
            if (p_objFolderIds == null || !long.TryParse(p_objFolderIds.m_strFolderID, out lFolder))
                return 0;
            try
            {
                // Loads the store on first use. A LoadStore exception is caught below and returns
                // 0.
                if (!EnsureLoaded())
                    return 0;
                Folder objFolder = FindFolder(lFolder);
                if (objFolder == null)
                    return 0;
                // Clears any earlier stop so that this folder's items are all raised unless a new
                // stop arrives.
                m_bStopProcess = false;
                return RaiseFolderItems(objFolder, p_objGetParams);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
                m_objLogFile.Error(ex.StackTrace);
                return 0;
            }
        }

        public SMI.ContactItem GetContact(GetParams p_objGetParams, SMI.ContactID p_objContactID)
        {
            // A null ID, a wrong item kind or an unknown NID all give null.
            return (p_objContactID == null) ? null : GetItemById(p_objContactID.m_objFolderID, GetItemNid(p_objContactID), p_objGetParams) as SMI.ContactItem;
        }

        public SMI.AppointmentItem GetCalendar(GetParams p_objGetParams, SMI.AppointmentID p_objCalendarID)
        {
            return (p_objCalendarID == null) ? null : GetItemById(p_objCalendarID.m_objFolderID, GetItemNid(p_objCalendarID), p_objGetParams) as SMI.AppointmentItem;
        }

        public SMI.TaskItem GetTask(GetParams p_objGetParams, SMI.TaskID p_objTaskID)
        {
            return (p_objTaskID == null) ? null : GetItemById(p_objTaskID.m_objFolderID, GetItemNid(p_objTaskID), p_objGetParams) as SMI.TaskItem;
        }

        public SMI.NoteItem GetNote(GetParams p_objGetParams, SMI.NoteID p_objNoteID)
        {
            return (p_objNoteID == null) ? null : GetItemById(p_objNoteID.m_objFolderID, GetItemNid(p_objNoteID), p_objGetParams) as SMI.NoteItem;
        }

        public SMI.JournalItem GetJournal(GetParams p_objGetParams, SMI.JournalID p_objJournalID)
        {
            return (p_objJournalID == null) ? null : GetItemById(p_objJournalID.m_objFolderID, GetItemNid(p_objJournalID), p_objGetParams) as SMI.JournalItem;
        }

        public SMI.DistListItem GetDistributionList(GetParams p_objGetParams, SMI.DistributionListID p_objDistributionListID)
        {
            return (p_objDistributionListID == null) ? null : GetItemById(p_objDistributionListID.m_objFolderID, GetItemNid(p_objDistributionListID), p_objGetParams) as SMI.DistListItem;
        }

        /// <summary>
        /// Shared loop for the typed list methods: each ID is fetched through p_fnGet, and only
        /// items that come back and are raised are counted.
        /// </summary>
        private uint RaiseItems<T>(GetParams p_objGetParams, T[] p_arrIds, Func<GetParams, T, object> p_fnGet)
        {
            uint uiCount = 0;
            if (p_arrIds == null)
                return 0;
            foreach (T objID in p_arrIds)
            {
                object objItem = p_fnGet(p_objGetParams, objID);
                if (objItem != null && RaiseItem(objItem))
                    uiCount++;
            }
            return uiCount;
        }

        public uint GetContactList(GetParams p_objGetParams, SMI.ContactID[] p_objContactIDs)
        {
            // GetContact converts to the Func, so contacts come back as object and RaiseItem
            // routes them to their own event.
            return RaiseItems(p_objGetParams, p_objContactIDs, GetContact);
        }

        public uint GetCalendarList(GetParams p_objGetParams, SMI.AppointmentID[] p_objCalendarIDs)
        {
            return RaiseItems(p_objGetParams, p_objCalendarIDs, GetCalendar);
        }

        public uint GetNoteList(GetParams p_objGetParams, SMI.NoteID[] p_objNotesIDs)
        {
            return RaiseItems(p_objGetParams, p_objNotesIDs, GetNote);
        }

        public uint GetTaskList(GetParams p_objGetParams, SMI.TaskID[] p_objTaskIDs)
        {
            return RaiseItems(p_objGetParams, p_objTaskIDs, GetTask);
        }

        public uint GetJournalList(GetParams p_objGetParams, SMI.JournalID[] p_objJournalIDs)
        {
            return RaiseItems(p_objGetParams, p_objJournalIDs, GetJournal);
        }

        public uint GetDistributionItemsList(GetParams p_objGetParams, SMI.DistributionListID[] p_objMailId)
        {
            // Same loop for distribution lists; a null array returns 0.
            return RaiseItems(p_objGetParams, p_objMailId, GetDistributionList);
        }
        #endregion
    }
}
