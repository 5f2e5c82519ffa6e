/*
 * Reads one 2003-format EDB database and delivers its mailboxes, folders, items and attachments
 * through events and through get methods that take an ID. The constructors fill one
 * ApplicationVariables object that is shared with the helper classes. Scan reads the catalog,
 * mailbox and folder tables (or runs the helper's advanced scan) and then walks each folder tree
 * depth-first. The offset of every emitted item and attachment is stored in two DBHash maps, which
 * the single-item readers use to reload records later. Serialize and DeSerialize save and restore
 * the GUID, both maps and the shared state in a fixed order, and StopProcess sets a flag that the
 * loops poll.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using TORTEZA.FileSystemItems;
using TORTEZA.MailExaminerCommon;
using TORTEZA.MessagingHelper;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using TORTEZA.SysReader2Helper;
using EdbEngine;
using log4net;
using log4net.Config;
using Oyster.Math;

namespace PrinoVex.Recovery.Edb {
    /// <summary>
    /// The reader for the 2003 format behind IEDBEngine, IReader2 and IReader. Each instance owns
    /// one ApplicationVariables, and the helper objects receive that same object, so instance state
    /// and helper state are one and the same. The reader GUID it holds is stamped into every
    /// mailbox, folder, item and attachment ID this class builds.
    /// </summary>
    [Serializable]
    public class Edb2003 : IEDBEngine, IReader2, IReader {
        /// <summary>
        /// Raised once per mailbox, with an ID that pairs the reader GUID with the store's own
        /// mailbox ID. Counting methods such as GetAllMailBoxes count a mailbox only when a handler
        /// is attached.
        /// </summary>
        public event MailboxFound eGetMailbox;
        /// <summary>
        /// Raised for each folder as the tree is walked, always before that folder's children, and
        /// with FolderPath already set to the folder's full backslash path.
        /// </summary>
        public event FolderFound eGetFolder;
        /// <summary>
        /// Raised for each mail, both from the scan path (raiseEmailEvent) and from the GetMailList
        /// overloads; the list methods return how many times it fired.
        /// </summary>
        public event MailFound eGetMail;
        /// <summary>
        /// Raised once per attachment, after its ID has been rebuilt and the attachment filter
        /// applied, so a handler can receive an attachment whose content AsArray has been cleared.
        /// </summary>
        public event AttachmentFound eGetAttachment;
        /// <summary>
        /// Carries progress as a whole percent. The normal scan reports 40, 60 and 100. The
        /// advanced scan forwards the helper's progress, then reports 50 plus each finished
        /// folder's share, and ends at 100.
        /// </summary>
        public event UpdatePercentage eGetPercentage;
        /// <summary>
        /// Raised after one folder's items have been emitted, carrying the folder ID and the number
        /// of items counted for that folder.
        /// </summary>
        public event FolderItemsCompletion eFolderItemsCompletion;
        /// <summary>
        /// Raised for distribution lists, both from the scan path when m_bDistList is set and from
        /// GetDistributionItemsList for every list that loads.
        /// </summary>
        public event DistributionListFound eventDistListFound;

        /// <summary>
        /// Backed by g_bVerifyUnicode, which starts as true.
        /// </summary>
        public bool VerifyUnicode {
            get { return g_bVerifyUnicode; }
            set { g_bVerifyUnicode = value; }
        }
        /// <summary>
        /// The state shared with every helper: paths, page sizes, table maps, mailbox and folder
        /// maps, scan flags and the stop flag. The constructors and DeSerialize replace or rebuild
        /// it, so a new helper must be handed this same object to see the current values.
        /// </summary>
        private ApplicationVariables m_appVariables;
        /// <summary>
        /// Wraps m_GUID. Only the path constructor and the CreateParam constructor create a new
        /// GUID; the key-only constructor leaves it empty. DeSerialize restores the saved GUID, so
        /// IDs built before a save still match after a restore.
        /// </summary>
        public Guid m_ReaderGuid {
            get { return m_GUID; }
            set { m_GUID = value; }
        }
        /// <summary>
        /// The output folder. EML and ICS files are written under it, and Scan returns false at
        /// once while it is null or empty.
        /// </summary>
        public string m_strDestFolderPath {
            get { return m_strFolderPath; }
            set { m_strFolderPath = value; }
        }
        /// <summary>
        /// The source file path. The constructors that receive a path set it from the same value as
        /// m_strEdbPath.
        /// </summary>
        public string m_strSrcFilePath {
            get { return m_strSrcFile; }
            set { m_strSrcFile = value; }
        }
        /// <summary>
        /// Total number of folders, summed by getTotalFolderCount before an advanced scan walks the
        /// tree. It is the divisor for the per-folder progress in readFoldersForAdvanceScan.
        /// </summary>
        internal int m_totalFoldersInEDB;
        /// <summary>
        /// The number of folders finished so far in an advanced scan; it rises by one after each
        /// folder's completion event.
        /// </summary>
        internal int m_currentFolderCountInEDB;
        /// <summary>
        /// Maps an item ID (column 0 of a folder row) to the EdbMessageOffset that
        /// raiseGenericMsgEvent recorded when the item was emitted. The single-item readers use
        /// this map to reload a record directly instead of searching the folder view.
        /// </summary>
        internal DBHash m_masterMessageOffsetHash = null;
        /// <summary>
        /// Maps an attachment ID to the object needed to reload it. Stored attachments map to an
        /// AttachmentOffset, and embedded mails map to the embedded message's EdbMessageOffset.
        /// GetAttachment switches on which of the two it finds.
        /// </summary>
        internal DBHash m_masterAttachmentOffsetHash = null;
        /// <summary>
        /// A scratch map for one message, from an embedded attachment's ID to the embedded
        /// message's offset. checkEmbededAttachment replaces it for each item, and the
        /// attachment-event method reads it right after.
        /// </summary>
        internal Hashtable m_embededAttachmentOffset;
        /// <summary>
        /// The attachment filter of the current scan or folder request. Scan and getFolder set it,
        /// and the process methods pass it on to the attachment-event methods.
        /// </summary>
        private AttachFilterOptions m_AttachFilter;
        /// <summary>
        /// The source path. The constructors start it as an empty string, and Scan copies it into
        /// m_appVariables before scanning.
        /// </summary>
        public string m_strEdbPath;
        private bool g_bVerifyUnicode = true;
        internal Guid m_GUID;
        internal string m_strFolderPath;
        internal string m_strSrcFile;
        /// <summary>
        /// Set by the static constructor. The methods in this class write their log entries through
        /// ObjectHolder.m_objLogFile instead.
        /// </summary>
        internal static ILog m_objLogFile;
        /// <summary>
        /// Builds a reader without a source, destination, page size or GUID. It sets up only the
        /// format version, logging, an optional DBPath, the helper and the two offset maps. The key
        /// is checked before the format version or the configuration is read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Edb2003(string p_strkey) {
            m_appVariables = new ApplicationVariables();
            m_strEdbPath = "";

            //Check for the provided key is null or empty
            if (string.IsNullOrEmpty(p_strkey)) {
                // IsNullOrEmpty is used, so an empty string throws ArgumentNullException as well
                // as null.
                throw new System.ArgumentNullException(p_strkey);
            }
            //If the provided key is not correct
            if (!"{READER-KEY-PLACEHOLDER}".Equals(p_strkey)) {
                // Any key other than the one fixed string fails with a plain Exception that
                // carries no message.
                throw new Exception();
            }

            // The version is stored as the enum's hash code; for an enum this is its underlying
            // integer value.
            m_appVariables.m_formatVersion = FormatVersion.EXCHANGE2003.GetHashCode();
            // Configures log4net from the application configuration file. Every constructor does
            // this again for each instance it builds.
            XmlConfigurator.Configure();
            // DBPath is overwritten only when the DBPath app setting exists; otherwise the default
            // value in ApplicationVariables stays.
            if (ConfigurationManager.AppSettings["DBPath"] != null) {
                m_appVariables.DBPath = ConfigurationManager.AppSettings["DBPath"].ToString();
            }


            // The helper and both offset maps are created after DBPath is read and are given the
            // same ApplicationVariables, so they see every value set above.
            m_appVariables.m_objHelper = new EdbHelper(m_appVariables);
            m_masterMessageOffsetHash = new DBHash(m_appVariables, "EDBMESSAGEOFFSET");
            m_masterAttachmentOffsetHash = new DBHash(m_appVariables, "ATTACHMENTOFFSET");
        }

        /// <summary>
        /// Sets up a reader for an EDB file with an optional companion STM file. The source path is
        /// kept in three places: m_strEdbPath, m_strSrcFilePath and m_appVariables.m_strEdbPath.
        /// Scan copies m_strEdbPath back into m_appVariables, so a change made to only one of them
        /// does not last.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Edb2003(string p_strEdbPath, string p_stmPath, string p_strDestFolderPath, int p_edbPageSize, string p_strkey) {
            m_appVariables = new ApplicationVariables();
            m_strEdbPath = "";
            //Check for the provided key is null or empty
            if (string.IsNullOrEmpty(p_strkey)) {
                throw new System.ArgumentNullException(p_strkey);
            }
            //If the provided key is not correct
            if (!"{READER-KEY-PLACEHOLDER}".Equals(p_strkey)) {
                throw new Exception();
            }
            // A new GUID for each instance. It is copied into m_appVariables, so this class and
            // the helpers hold the same value.
            m_ReaderGuid = Guid.NewGuid();
            m_appVariables.m_formatVersion = FormatVersion.EXCHANGE2003.GetHashCode();
            m_appVariables.m_ReaderGuid = m_ReaderGuid;
            m_appVariables.m_strDestFolderPath = p_strDestFolderPath;
            m_strDestFolderPath = p_strDestFolderPath;
            m_strEdbPath = p_strEdbPath;
            m_strSrcFilePath = p_strEdbPath;
            m_appVariables.m_strEdbPath = p_strEdbPath;
            m_appVariables.strStmPath = p_stmPath;
            m_appVariables.m_intPageSize = p_edbPageSize;
            m_appVariables.m_intHeaderSize = 40;
            // The page header size is fixed at 40, so the body size is the page size minus 40: a
            // 4096-byte page gives 4056 body bytes, and an 8192-byte page gives 8152.
            m_appVariables.m_intPgBodySize = m_appVariables.m_intPageSize - m_appVariables.m_intHeaderSize;

            XmlConfigurator.Configure();
            if (ConfigurationManager.AppSettings["DBPath"] != null) {
                m_appVariables.DBPath = ConfigurationManager.AppSettings["DBPath"].ToString();
            }
            
            m_appVariables.m_objHelper = new EdbHelper(m_appVariables);
            m_masterMessageOffsetHash = new DBHash(m_appVariables, "EDBMESSAGEOFFSET");
            m_masterAttachmentOffsetHash = new DBHash(m_appVariables, "ATTACHMENTOFFSET");
        }

        /// <summary>
        /// The same setup as the path constructor, but the source, the destination and the STM path
        /// come from a CreateParam. When the parameter carries a file-system object, its size and
        /// offset tables are copied in first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Edb2003(CreateParam p_objCreateParams, int p_edbPageSize, string p_strkey) {
            m_appVariables = new ApplicationVariables();
            m_strEdbPath = "";
            //Check for the provided key is null or empty
            if (string.IsNullOrEmpty(p_strkey)) {
                throw new System.ArgumentNullException(p_strkey);
            }
            //If the provided key is not correct
            if (!"{READER-KEY-PLACEHOLDER}".Equals(p_strkey)) {
                throw new Exception();
            }

            // AssignFileSysParams casts m_objFileObject to EDBFile, so an object of any other type
            // throws InvalidCastException out of the constructor.
            if (p_objCreateParams.m_objFileObject != null)
                AssignFileSysParams(p_objCreateParams);
            m_ReaderGuid = Guid.NewGuid();
            m_appVariables.m_formatVersion = FormatVersion.EXCHANGE2003.GetHashCode();
            m_appVariables.m_ReaderGuid = m_ReaderGuid;
            m_appVariables.m_strDestFolderPath = p_objCreateParams.m_strDestinationPath;
            m_strDestFolderPath = p_objCreateParams.m_strDestinationPath;
            m_strEdbPath = p_objCreateParams.m_strSourcePath;
            m_strSrcFilePath = p_objCreateParams.m_strSourcePath;

            m_masterMessageOffsetHash = new DBHash(m_appVariables, "EDBMESSAGEOFFSET");
            m_masterAttachmentOffsetHash = new DBHash(m_appVariables, "ATTACHMENTOFFSET");

            m_appVariables.m_strEdbPath = p_objCreateParams.m_strSourcePath;
            // Only the first ExtraFilesPath entry is used as the STM path. An entry that is not a
            // string becomes null through the as cast.
            if (p_objCreateParams.m_ExtraFilesPath != null && p_objCreateParams.m_ExtraFilesPath.Count > 0) {
                m_appVariables.strStmPath = p_objCreateParams.m_ExtraFilesPath[0] as string;
            }

            m_appVariables.m_intPageSize = p_edbPageSize;
            m_appVariables.m_intHeaderSize = 40;
            m_appVariables.m_intPgBodySize = m_appVariables.m_intPageSize - m_appVariables.m_intHeaderSize;
            XmlConfigurator.Configure();

            if (ConfigurationManager.AppSettings["DBPath"] != null) {
                m_appVariables.DBPath = ConfigurationManager.AppSettings["DBPath"].ToString();
            }
            
            m_appVariables.m_objHelper = new EdbHelper(m_appVariables);
        }

        //To update the variable in ApplicationVariable from fileSystem objects
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AssignFileSysParams(CreateParam p_objCreateParam) {
            // Copies the file-system view of the source (actual size plus the offset and size
            // tables) into m_appVariables. The STM tables are copied only when present, so a file
            // object without STM data leaves those fields as they were.
            EDBFile edbfileObj = null;
            edbfileObj = (EDBFile)p_objCreateParam.m_objFileObject;
            m_appVariables.m_lngFileSize = edbfileObj.ActualSize;
            m_appVariables.m_lngOffsets = edbfileObj.Offsets;
            m_appVariables.m_lngSizes = edbfileObj.Sizes;
            if (edbfileObj.STMOffsets != null) {
                m_appVariables.m_lngSTMOffsets = edbfileObj.STMOffsets;
            }
            if (edbfileObj.STMSizes != null) {
                m_appVariables.m_lngSTMSizes = edbfileObj.STMSizes;
            }
        }

        /// <summary>
        /// Restores a reader from a file written by Serialize. DeSerialize replaces m_appVariables,
        /// so the page settings assigned just before it are lost and the saved values apply. The
        /// destination and source paths from the parameters override the saved paths only when they
        /// are non-empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Edb2003(DeSerialiseParams p_objDeSerialiseParams, int p_edbPageSize, string p_strkey) {
            m_appVariables = new ApplicationVariables();
            m_strEdbPath = "";
            //Check for the provided key is null or empty
            if (string.IsNullOrEmpty(p_strkey)) {
                throw new System.ArgumentNullException(p_strkey);
            }
            //If the provided key is not correct
            if (!"{READER-KEY-PLACEHOLDER}".Equals(p_strkey)) {
                throw new Exception();
            }
            m_appVariables.m_formatVersion = FormatVersion.EXCHANGE2003.GetHashCode();

            m_appVariables.m_intPageSize = p_edbPageSize;
            m_appVariables.m_intHeaderSize = 40;
            m_appVariables.m_intPgBodySize = m_appVariables.m_intPageSize - m_appVariables.m_intHeaderSize;

            XmlConfigurator.Configure();
            // Must run before the lines below, because they read the m_appVariables that this call
            // replaces.
            DeSerialize(p_objDeSerialiseParams.m_strDeserialiseFilePath);
            if (!string.IsNullOrEmpty(p_objDeSerialiseParams.m_strDestinationPath)) {
                m_appVariables.m_strDestFolderPath = p_objDeSerialiseParams.m_strDestinationPath;
            }
            // Read back from m_appVariables after the override, so the wrapper property always
            // matches what the helpers see.
            m_strDestFolderPath = m_appVariables.m_strDestFolderPath;

            if (!string.IsNullOrEmpty(p_objDeSerialiseParams.m_strSourcePath)) {
                m_appVariables.m_strEdbPath = p_objDeSerialiseParams.m_strSourcePath;
            }
            m_strSrcFilePath = m_appVariables.m_strEdbPath;
            if (ConfigurationManager.AppSettings["DBPath"] != null) {
                m_appVariables.DBPath = ConfigurationManager.AppSettings["DBPath"].ToString();
            }
            m_appVariables.m_objHelper = new EdbHelper(m_appVariables);
            // Both offset maps are built anew here, replacing the DBHash objects that DeSerialize
            // read from the file.
            m_masterMessageOffsetHash = new DBHash(m_appVariables, "EDBMESSAGEOFFSET");
            m_masterAttachmentOffsetHash = new DBHash(m_appVariables, "ATTACHMENTOFFSET");
        }

        //Serializing the ApplicationVariables from reader to file
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Serialize(string f_filePath) {
            // Writes five objects in a fixed order: the text "2003", the reader GUID, the message
            // offset map, the attachment offset map and m_appVariables. DeSerialize reads them
            // back in the same order, so the two methods must change together. Returns false for
            // an empty path or when an error occurs before the last object.
            Stream st = null;
            try {
                // Keeps a copy of the OLE DB objects so they can be put back after m_appVariables
                // has been written without them.
                ApplicationVariables appVariables = new ApplicationVariables();
                appVariables.m_oleDbObjects = new OleDbObjects(m_appVariables.m_oleDbObjects);
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                if (string.IsNullOrEmpty(f_filePath)) {
                    return false;
                }
                st = File.Open(f_filePath, FileMode.Create);
                formatter.Serialize(st, "2003");
                formatter.Serialize(st, m_ReaderGuid);
                formatter.Serialize(st, m_masterMessageOffsetHash);
                formatter.Serialize(st, m_masterAttachmentOffsetHash);
                // The OLE DB objects, the source, E01 and VMDK streams and the helper are detached
                // so the formatter does not write them. Only the helper and the OLE DB objects are
                // put back below; the three stream fields stay null after this call.
                m_appVariables.m_oleDbObjects = null;
                m_appVariables.m_objStream = null;
                m_appVariables.m_objE01Stream = null;
                m_appVariables.m_objVMDKStream = null;
                m_appVariables.m_objHelper = null;
                // A failure while writing m_appVariables is only logged, so the method still
                // returns true and the file then lacks its last object.
                try {
                    formatter.Serialize(st, m_appVariables);
                }
                catch (Exception ex) {
                    ObjectHolder.m_objLogFile.Error(ex.Message);
                    ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                }
                // The helper is created anew rather than reattached, and it works from
                // m_appVariables as it now stands.
                m_appVariables.m_objHelper = new EdbHelper(m_appVariables);
                m_appVariables.m_oleDbObjects = appVariables.m_oleDbObjects;
                return true;
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                return false;
            }
            finally {
                if (null != st) {
                    st.Close();
                }
            }
        }

        //Desrializing the ApplicationVariables from file to reader
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DeSerialize(string f_filePath) {
            // Reads back the five objects that Serialize writes, in the same order, and replaces
            // the GUID, both offset maps and m_appVariables. It then clears the saved stop flag
            // and builds a new helper. For an advanced scan that recorded leaf pages, and whose
            // DBPath file exists, the leaf-node database connection is reopened. Returns false for
            // an empty or missing path and on any read error.
            Stream st = null;
            try {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // The binder is built from ApplicationVariables.StateTypes; the formatter consults
                // it to resolve each type name it reads from the stream.
                formatter.Binder = new CommonUtility.TypeListBinder(ApplicationVariables.StateTypes);
                if (string.IsNullOrEmpty(f_filePath)) {
                    return false;
                }
                if (!File.Exists(f_filePath)) {
                    return false;
                }
               
                // These fields are cleared before the file is opened, so a read that fails partway
                // leaves them null rather than holding the earlier state.
                m_appVariables = null;
                m_masterMessageOffsetHash = null;
                m_masterAttachmentOffsetHash = null;
                st = File.Open(f_filePath, FileMode.Open);
                // The format tag is read only to move past the first object in the stream.
                string helperType = (string)formatter.Deserialize(st);
                m_ReaderGuid = (Guid)formatter.Deserialize(st);
                m_masterMessageOffsetHash = (DBHash)formatter.Deserialize(st);
                m_masterAttachmentOffsetHash = (DBHash)formatter.Deserialize(st);
                m_appVariables = (ApplicationVariables)formatter.Deserialize(st);
                // Without this, a saved stop request would make every loop return at once after
                // the restore.
                raiseStopEvent(false);
                
                m_appVariables.m_objHelper = new EdbHelper(m_appVariables);
                if (m_appVariables.m_bIsAdvanceScan && m_appVariables.m_hshLeafPages.Count > 0 && System.IO.File.Exists(m_appVariables.DBPath))
                    LeafNodeDictionaryCollection<IntX, int>.createDBConnetion(this.m_appVariables);
                return true;
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                return false;
            }
            finally {
                if (null != st) {
                    st.Close();
                }
            }

        }
        /// <summary>
        /// Raises eGetMailbox again from the maps that an earlier Scan or DeSerialize filled,
        /// without reading the file. A public store contributes only entry 0 of hshEDBPublicFolder,
        /// marked as m_isPublicStore. The count rises only when a handler is attached, so with no
        /// handler the result is 0. An error is logged and the count reached so far is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetAllMailBoxes() {
            uint l_intTotal = 0;
            try {

                EDBPublicFolder l_edbPublicFolder;
                TORTEZA.SysMessagingItems.Mailbox l_publicFolder;
                EdbMailbox edbMailbox;
                TORTEZA.SysMessagingItems.Mailbox objMailbox;
                if (m_appVariables.isPublicFolderScan) {
                    l_edbPublicFolder = (EDBPublicFolder)m_appVariables.hshEDBPublicFolder[0];
                    if (l_edbPublicFolder != null) {
                        if (eGetMailbox != null) {
                            // The ID pairs the reader GUID with the store's own ID, the same
                            // pairing that readMailboxFolders uses, so repeated listings give
                            // equal IDs.
                            l_publicFolder = new Mailbox(new MailboxID(m_ReaderGuid.ToString(), l_edbPublicFolder.strPublicFolderId), l_edbPublicFolder.Name);
                            l_publicFolder.m_isPublicStore = true;
                            eGetMailbox(l_publicFolder);
                            l_intTotal++;
                        }
                    }
                }
                else {
                    // Every private mailbox is raised here, without the "/o" name test that
                    // readPrivateStoreMailbox applies during a scan.
                    foreach (string key in m_appVariables.hshMailbox.Keys) {
                        edbMailbox = (EdbMailbox)m_appVariables.hshMailbox[key];
                        if (eGetMailbox != null) {
                            objMailbox = new Mailbox(new MailboxID(m_ReaderGuid.ToString(), edbMailbox.strMailBoxId), edbMailbox.strMailBoxName);
                            eGetMailbox(objMailbox);
                            l_intTotal++;
                        }
                    }
                }
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return l_intTotal;
        }
        /// <summary>
        /// Raises the folder events again for one mailbox from the loaded folder maps. Passing true
        /// as p_isDeserializeCall makes readMailboxFolders skip the mailbox event and, for a
        /// private store, walk only the mailbox named by the ID. For a public store the ID is not
        /// used.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetAllFolders(MailboxID p_objMailBoxId) {
            uint l_uiFolderCount = 0;
            try {
                readMailboxFolders(m_appVariables.isPublicFolderScan, false, true, p_objMailBoxId.m_strMailboxID);
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return l_uiFolderCount;
        }
        /// <summary>
        /// Loads one attachment by ID. An ID without "STMATTACH" is looked up in
        /// m_masterAttachmentOffsetHash, and the load depends on the type of object stored there.
        /// An ID with it is found by loading the owning mail through GetMail and matching among
        /// that mail's attachments. Errors, including a null ID that reaches the second branch, are
        /// logged and give null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Attachment GetAttachment(AttachmentID p_attachmentID) {
            Attachment objAttachment = null;
            try {
                if (null != p_attachmentID && !p_attachmentID.m_strAttachmentID.Contains("STMATTACH")) {

                    object l_byOffsetObject = m_masterAttachmentOffsetHash[p_attachmentID.m_strAttachmentID];
                    if (l_byOffsetObject != null) {
                        // Switches on the runtime class name in upper case. AttachmentOffset is
                        // used for stored attachments, and EdbMessageOffset for embedded messages
                        // whose offset raiseAttachmentEvent copied in. Any other type leaves the
                        // result null.
                        switch (l_byOffsetObject.GetType().Name.ToUpper()) {
                            case "ATTACHMENTOFFSET":
                                AttachmentOffset attachOffset = l_byOffsetObject as AttachmentOffset;
                                if (attachOffset != null) {
                                    // The stop flag is checked only in this branch; the other
                                    // branches load regardless of it.
                                    if (m_appVariables.isStopEventRaised) {
                                        return objAttachment;
                                    }
                                    // A failed load is turned into null even if the loader had
                                    // already set the out value.
                                    if (!EdbAttachment.GetAttachment(attachOffset.m_attachmentId, false, attachOffset.m_TableName, out objAttachment, m_appVariables)) {
                                        objAttachment = null;
                                    }
                                }
                                break;
                            case "EDBMESSAGEOFFSET":
                                EdbMessageOffset fMailOffset = l_byOffsetObject as EdbMessageOffset;
                                if (fMailOffset != null) {
                                    // A message offset whose table is "Msg" is read through table
                                    // "1-23"; any other table name is passed on unchanged.
                                    if (fMailOffset.m_TableName == "Msg") {
                                        EdbAttachment.GetAttachment(p_attachmentID.m_strAttachmentID, false, "1-23", out objAttachment, m_appVariables);
                                    }
                                    else {
                                        EdbAttachment.GetAttachment(p_attachmentID.m_strAttachmentID, false, fMailOffset.m_TableName, out objAttachment, m_appVariables);
                                    }
                                }

                                break;
                        }
                    }
                    else {
                        // An ID that is missing from the map is still tried against table "1-23".
                        EdbAttachment.GetAttachment(p_attachmentID.m_strAttachmentID, false, "1-23", out objAttachment, m_appVariables);
                    }

                    if (objAttachment != null) {
                        // The caller's ID object replaces the one the loader set, so the caller
                        // gets back the ID it asked with.
                        objAttachment.Attachment_ID = p_attachmentID;
                        if (objAttachment.IsEmbeded) {
                            // Only EmailItemWorker wrappers are unwrapped. checkEmbededAttachment
                            // then unwraps the nested embedded attachments inside the contained
                            // mail in the same way.
                            if (objAttachment.EmbeddedMessage is EmailItemWorker) {
                                EmailItemWorker eiWorker = (EmailItemWorker)objAttachment.EmbeddedMessage;
                                // Check for embedded attachment inside embedded message
                                objAttachment.EmbeddedMessage = eiWorker.m_oMail;
                                GenericMessageItem itm = objAttachment.EmbeddedMessage as GenericMessageItem;
                                checkEmbededAttachment(ref itm);
                            }
                        }
                    }
                }
                else {
                    MailID msgID = p_attachmentID.m_objItemID as MailID;
                    TORTEZA.SysMessagingItems.Mail objMail = GetMail(msgID);
                    if (objMail != null) {
                        // Attachments are matched on m_strAttachmentID alone, so the first
                        // attachment with an equal ID string is returned.
                        foreach (Attachment objAttach in objMail.Attachments) {
                            if (objAttach.Attachment_ID != null) {
                                if (objAttach.Attachment_ID.m_strAttachmentID == p_attachmentID.m_strAttachmentID) {
                                    objAttachment = objAttach;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex_General) {
                ObjectHolder.m_objLogFile.Error(ex_General.Message);
                ObjectHolder.m_objLogFile.Error(ex_General.StackTrace.ToString());
            }
            return objAttachment;
        }
        /// <summary>
        /// Loads each ID through GetAttachment and raises eGetAttachment with the result. Nothing
        /// happens without a handler or with a null or empty array, and null entries are skipped. A
        /// null result is still raised and counted, so the count is of events fired rather than of
        /// attachments found. A failing ID is logged and the loop goes on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetAttachmentsFromAttachmentIds(AttachmentID[] p_objAttachmentIds) {

            uint l_uiAttachments = 0;
            try {

                if (eGetAttachment != null && p_objAttachmentIds != null && p_objAttachmentIds.Length > 0) {
                    foreach (AttachmentID attachId in p_objAttachmentIds) {

                        // Checked before each ID, so a load already running finishes and the
                        // remaining IDs are skipped.
                        if (m_appVariables.isStopEventRaised) {
                            break;
                        }
                        if (attachId != null) {

                            try {
                                Attachment objAttachment = null;
                                objAttachment = GetAttachment(attachId);
                                eGetAttachment(objAttachment);

                                objAttachment = null;
                                l_uiAttachments++;
                            }
                            catch (Exception ex_InsideForEach) {
                                ObjectHolder.m_objLogFile.Error(ex_InsideForEach.Message);
                                ObjectHolder.m_objLogFile.Error(ex_InsideForEach.StackTrace.ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                return 0;
            }
            return l_uiAttachments;
        }

        /// <summary>
        /// Loads one journal item by ID and returns it with its ID and folder path set. Once the
        /// folder is found, one of two routes is taken. If an offset was recorded when the item was
        /// first emitted, the record is read from that offset and built by GetGenericMessage under
        /// lock_hshMessageMap. Otherwise the folder's view table is loaded if needed and the item's
        /// row is found by Id. An empty ID part, an unknown folder or a raised stop flag gives
        /// null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TORTEZA.SysMessagingItems.JournalItem readJournal(JournalID p_objJournalId, GetParams p_oGetParams) {
            TORTEZA.SysMessagingItems.JournalItem itmjournal = null;
            string strMessageID = string.Empty;
            string strFolderID = string.Empty;
            string strMailBoxID = string.Empty;
            EdbMessageOffset l_messageOffset = null;
            EdbFolder l_edbFolder = null;
            AttachFilterOptions l_attachFilter = null;
            TORTEZA.SysMessagingItems.GenericMessageItem l_ItemJournal = null;
            ArrayList l_alist = null;
            try {
                if (p_oGetParams != null) {
                    l_attachFilter = p_oGetParams.AttachFilter;
                }
                if (p_objJournalId != null) {
                    strMessageID = p_objJournalId.strJournalID;
                    strFolderID = p_objJournalId.m_objFolderID.m_strFolderID;
                    strMailBoxID = p_objJournalId.m_objFolderID.m_objMailboxId.m_strMailboxID;

                    if (m_appVariables.isStopEventRaised) {
                        return null;
                    }
                    if (!string.IsNullOrEmpty(strMessageID)) {
                        if (!string.IsNullOrEmpty(strFolderID)) {
                            if (!string.IsNullOrEmpty(strMailBoxID)) {
                                // findFolder returns null both for an unknown folder and for an
                                // unknown mailbox, and either case ends the lookup here with a
                                // null result.
                                l_edbFolder = findFolder(strMailBoxID, strFolderID);
                                if (l_edbFolder != null) {
                                    // The key is the item ID alone, the same key under which
                                    // raiseGenericMsgEvent stored the offset during the scan.
                                    l_messageOffset = m_masterMessageOffsetHash[strMessageID] as EdbMessageOffset;
                                    if (l_messageOffset != null) {
                                        // Marks the ID as RECOVER_AS_EDB_MESSAGE_OBJ in the
                                        // journal map, which is the map passed to
                                        // GetGenericMessage below.
                                        EdbJounal.m_hshJournalMap[strMessageID] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                                        if (l_messageOffset != null) {
                                            getMessageFromOffset(l_messageOffset, strMessageID);
                                        }
                                        object lock_hshMessageMap;
                                        // Every reader method takes this same lock object from
                                        // m_appVariables, so GetGenericMessage calls for different
                                        // items never run at the same time.
                                        Monitor.Enter(lock_hshMessageMap = m_appVariables.lock_hshMessageMap);
                                        try
                                        {
                                            var _local_param = new MsgParam();
                                            l_edbFolder.GetGenericMessage(strMessageID, ref l_ItemJournal, ref l_messageOffset, ref l_alist, ref _local_param, ref EdbJounal.m_hshJournalMap, enmHashMap.JOURNAL);
                                        }
                                        finally
                                        {
                                            Monitor.Exit(lock_hshMessageMap);
                                        }
                                    }
                                    else {
                                        // The view table is built only once per folder and then
                                        // reused, and a later getFolder on this folder takes the
                                        // path for cached rows.
                                        if (l_edbFolder.m_dtabItems == null) {
                                            l_edbFolder.getViewTable();
                                        }
                                        if (l_edbFolder.m_dtabItems != null) {
                                            if (l_edbFolder.m_dtabItems.Rows.Count > 0) {
                                                // Single quotes are doubled so the ID forms a valid
                                                // DataTable.Select string literal: an Id of a'b
                                                // becomes the filter Id = 'a''b'. Only the first
                                                // matching row is used.
                                                DataRow[] l_dataRows = l_edbFolder.m_dtabItems.Select("Id = '" + strMessageID.Replace("'", "''") + "'");
                                                if (l_dataRows != null && l_dataRows.Length > 0) {
                                                    l_edbFolder.GetJournal(l_dataRows[0].ItemArray, out l_ItemJournal, out l_messageOffset, out l_alist);
                                                }
                                            }
                                        }
                                    }
                                    if (l_ItemJournal == null) {
                                        return null;
                                    }

                                    //Check for embedded attachment in each message
                                    checkEmbededAttachment(ref l_ItemJournal);

                                    // Runs after checkEmbededAttachment because the embedded
                                    // attachments' offsets come from the map that call fills. An
                                    // item without an offset list raises no attachment events at
                                    // all.
                                    if (l_edbFolder != null && l_alist != null) {
                                        raiseAttachmentEventObj(l_ItemJournal, p_objJournalId.m_objFolderID.m_objMailboxId.m_strMailboxID, l_edbFolder.strFolderID, strMessageID, l_alist, IPMClassType.JOURNAL, l_attachFilter);
                                    }

                                    itmjournal = l_ItemJournal as TORTEZA.SysMessagingItems.JournalItem;
                                    itmjournal.Journal_ID = p_objJournalId;
                                    if (l_edbFolder != null) {
                                        itmjournal.FolderPath = l_edbFolder.FolderPath;
                                    }

                                }

                            }
                        }
                    }
                }
            }

            catch (Exception ex_General) {
                ObjectHolder.m_objLogFile.Error(ex_General.Message);
                ObjectHolder.m_objLogFile.Error(ex_General.StackTrace.ToString());
            }
            finally {
                strMessageID = null;
                l_messageOffset = null;
                l_edbFolder = null;
                l_attachFilter = null;
            }
            return itmjournal;
        }
        /// <summary>
        /// The note counterpart of readJournal. It takes the same two routes, using
        /// EdbNote.f_hshNoteMap with the NOTE map kind when an offset is known and
        /// EdbFolder.GetNote on the folder row otherwise. No object filter is applied to notes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TORTEZA.SysMessagingItems.NoteItem readNote(NoteID p_objNoteId, GetParams p_oGetParams) {
            TORTEZA.SysMessagingItems.NoteItem itmNote = null;
            string strMessageID = string.Empty;
            string strFolderID = string.Empty;
            string strMailBoxID = string.Empty;
            EdbMessageOffset l_messageOffset = null;
            TORTEZA.SysMessagingItems.GenericMessageItem l_noteItm = null;
            ArrayList l_alist = null;
            EdbFolder l_edbFolder = null;
            AttachFilterOptions l_attachFilter = null;
            try {
                if (p_oGetParams != null) {
                    l_attachFilter = p_oGetParams.AttachFilter;
                }
                if (p_objNoteId != null) {
                    strMessageID = p_objNoteId.strNoteID;
                    strFolderID = p_objNoteId.m_objFolderID.m_strFolderID;
                    strMailBoxID = p_objNoteId.m_objFolderID.m_objMailboxId.m_strMailboxID;

                    if (m_appVariables.isStopEventRaised) {
                        return null;
                    }
                    if (!string.IsNullOrEmpty(strMessageID)) {
                        if (!string.IsNullOrEmpty(strFolderID)) {
                            if (!string.IsNullOrEmpty(strMailBoxID)) {
                                l_edbFolder = findFolder(strMailBoxID, strFolderID);
                                if (l_edbFolder != null) {
                                    l_messageOffset = m_masterMessageOffsetHash[strMessageID] as EdbMessageOffset;
                                    if (l_messageOffset != null) {
                                        EdbNote.f_hshNoteMap[strMessageID] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                                        if (l_messageOffset != null) {
                                            getMessageFromOffset(l_messageOffset, strMessageID);
                                        }
                                        object lock_hshMessageMap;
                                        Monitor.Enter(lock_hshMessageMap = m_appVariables.lock_hshMessageMap);
                                        try
                                        {
                                            var _local_param = new MsgParam();
                                            l_edbFolder.GetGenericMessage(strMessageID, ref l_noteItm, ref l_messageOffset, ref l_alist, ref _local_param, ref EdbNote.f_hshNoteMap, enmHashMap.NOTE);
                                        }
                                        finally
                                        {
                                            Monitor.Exit(lock_hshMessageMap);
                                        }
                                    }
                                    else {
                                        if (l_edbFolder.m_dtabItems == null) {
                                            l_edbFolder.getViewTable();
                                        }
                                        if (l_edbFolder.m_dtabItems != null) {
                                            if (l_edbFolder.m_dtabItems.Rows.Count > 0) {
                                                DataRow[] l_dataRows = l_edbFolder.m_dtabItems.Select("Id = '" + strMessageID.Replace("'", "''") + "'");
                                                if (l_dataRows != null && l_dataRows.Length > 0) {
                                                    l_edbFolder.GetNote(l_dataRows[0].ItemArray, out l_noteItm, out l_messageOffset, out l_alist);
                                                }
                                            }
                                        }
                                    }
                                    // A row not found by Id, or a loader that builds nothing, ends
                                    // here with null before any attachment work is done.
                                    if (l_noteItm == null) {
                                        return null;
                                    }

                                    //Check for embedded attachment in each message
                                    checkEmbededAttachment(ref l_noteItm);

                                    if (l_edbFolder != null && l_alist != null) {
                                        raiseAttachmentEventObj(l_noteItm, p_objNoteId.m_objFolderID.m_objMailboxId.m_strMailboxID, l_edbFolder.strFolderID, strMessageID, l_alist, IPMClassType.NOTE, l_attachFilter);
                                    }

                                    itmNote = l_noteItm as NoteItem;
                                    itmNote.Note_ID = p_objNoteId;
                                    if (l_edbFolder != null) {
                                        itmNote.FolderPath = l_edbFolder.FolderPath;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            catch (Exception ex_General) {
                ObjectHolder.m_objLogFile.Error(ex_General.Message);
                ObjectHolder.m_objLogFile.Error(ex_General.StackTrace.ToString());
            }
            finally {
                strMessageID = null;
                l_messageOffset = null;
                l_edbFolder = null;
                l_attachFilter = null;
            }
            return itmNote;
        }
        /// <summary>
        /// The task counterpart of readJournal, with one extra step. When the request carries an
        /// object filter with bIsEmailFilter set, the loaded task goes through applyFilter, and
        /// null is returned if it does not pass. The stop flag is checked only after all three ID
        /// parts are known to be non-empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TORTEZA.SysMessagingItems.TaskItem readTask(TaskID p_objTaskId, GetParams p_oGetParams) {
            TORTEZA.SysMessagingItems.TaskItem itmTask = null;
            string l_strMessageId = string.Empty;
            string l_strFolderId = string.Empty;
            string l_strMailboxId = string.Empty;
            EdbMessageOffset l_messageOffset = null;
            EdbFolder l_edbFolder = null;
            AttachFilterOptions l_attachFilter = null;
            TORTEZA.SysMessagingItems.GenericMessageItem l_itmTask = null;
            ArrayList l_alist = null;
            try {
                if (p_objTaskId != null) {
                    if (p_oGetParams != null) {
                        l_attachFilter = p_oGetParams.AttachFilter;
                    }
                    l_strMessageId = p_objTaskId.strTaskID;
                    l_strFolderId = p_objTaskId.m_objFolderID.m_strFolderID;
                    l_strMailboxId = p_objTaskId.m_objFolderID.m_objMailboxId.m_strMailboxID;

                    if (!string.IsNullOrEmpty(l_strMessageId) && !string.IsNullOrEmpty(l_strFolderId) && !string.IsNullOrEmpty(l_strMailboxId)) {
                        if (m_appVariables.isStopEventRaised) {
                            return null;
                        }
                        l_edbFolder = findFolder(l_strMailboxId, l_strFolderId);
                        if (l_edbFolder != null) {
                            l_messageOffset = m_masterMessageOffsetHash[l_strMessageId] as EdbMessageOffset;
                            if (l_messageOffset != null) {
                                EdbTask.m_hshTaskMap[l_strMessageId] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                                if (l_messageOffset != null) {
                                    getMessageFromOffset(l_messageOffset, l_strMessageId);
                                }
                                object lock_hshMessageMap;
                                Monitor.Enter(lock_hshMessageMap = m_appVariables.lock_hshMessageMap);
                                try
                                {
                                    var _local_param = new MsgParam();
                                    l_edbFolder.GetGenericMessage(l_strMessageId, ref l_itmTask, ref l_messageOffset, ref l_alist, ref _local_param, ref EdbTask.m_hshTaskMap, enmHashMap.TASK);
                                }
                                finally
                                {
                                    Monitor.Exit(lock_hshMessageMap);
                                }
                            }
                            else {
                                if (l_edbFolder.m_dtabItems == null) {
                                    l_edbFolder.getViewTable();
                                }
                                if (l_edbFolder.m_dtabItems != null) {
                                    if (l_edbFolder.m_dtabItems.Rows.Count > 0) {
                                        DataRow[] l_dataRows = l_edbFolder.m_dtabItems.Select("Id = '" + l_strMessageId.Replace("'", "''") + "'");
                                        if (l_dataRows != null && l_dataRows.Length > 0) {
                                            l_edbFolder.GetTask(l_dataRows[0].ItemArray, out l_itmTask, out l_messageOffset, out l_alist);
                                        }
                                    }
                                }
                            }
                            if (l_itmTask == null) {
                                return null;
                            }
                            SysReader2CommanMethods objSysReader2 = null;
                            try {
                                // The filter runs before any attachment events, so a rejected task
                                // raises none. If applyFilter throws, the error is logged and the
                                // task is returned as if it had passed.
                                if (p_oGetParams != null && p_oGetParams.ObjectFilter != null && p_oGetParams.ObjectFilter.bIsEmailFilter) {
                                    Boolean p_isObjectValid = false;
                                    objSysReader2 = new SysReader2CommanMethods();
                                    objSysReader2.applyFilter(ref p_isObjectValid, p_oGetParams, l_itmTask, MailItemType.Task);
                                    if (!p_isObjectValid) {
                                        return null;
                                    }
                                }
                            }
                            catch (Exception ex) {
                                ObjectHolder.m_objLogFile.Error(ex.Message + "[GetMail:ApplyFilter]");
                                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                            }
                            finally {
                                objSysReader2 = null;
                            }

                            //Check for embedded attachment in each message
                            checkEmbededAttachment(ref l_itmTask);

                            if (l_edbFolder != null && l_alist != null) {
                                raiseAttachmentEventObj(l_itmTask, p_objTaskId.m_objFolderID.m_objMailboxId.m_strMailboxID, l_edbFolder.strFolderID, l_strMessageId, l_alist, IPMClassType.TASK, l_attachFilter);
                            }

                            itmTask = l_itmTask as TaskItem;
                            itmTask.Task_ID = p_objTaskId;
                            if (l_edbFolder != null) {
                                itmTask.FolderPath = l_edbFolder.FolderPath;
                            }
                        }
                    }
                }
            }
            catch (Exception ex_General) {
                ObjectHolder.m_objLogFile.Error(ex_General.Message);
                ObjectHolder.m_objLogFile.Error(ex_General.StackTrace.ToString());
            }
            finally {
                l_strMessageId = null;
                l_messageOffset = null;
                l_edbFolder = null;
                l_attachFilter = null;
            }
            return itmTask;
        }
        /// <summary>
        /// The calendar counterpart of readTask. After the optional filter and the
        /// embedded-attachment pass, a recurring appointment (non-null RecurrenceState) is flagged
        /// IsRecurring and its recurrence is set. Its time zone is then applied, attachment events
        /// are raised, and in SAVE mode an ICS file is written to the destination folder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TORTEZA.SysMessagingItems.AppointmentItem readCalendar(AppointmentID p_objCalendarId, GetParams p_oGetParams) {
            TORTEZA.SysMessagingItems.AppointmentItem objCalendar = null;
            string l_strMessageId = string.Empty;
            string l_strFolderId = string.Empty;
            string l_strMailboxId = string.Empty;
            TORTEZA.SysMessagingItems.GenericMessageItem l_itmAppointment = null;
            EdbMessageOffset l_messageOffset = null;
            ArrayList l_alist = null;
            EdbFolder l_edbFolder = null;
            AttachFilterOptions l_attachFilter = null;
            try {
                if (p_oGetParams != null) {
                    l_attachFilter = p_oGetParams.AttachFilter;
                }
                if (p_objCalendarId != null) {
                    l_strMessageId = p_objCalendarId.strCalendarID;
                    l_strFolderId = p_objCalendarId.m_objFolderID.m_strFolderID;
                    l_strMailboxId = p_objCalendarId.m_objFolderID.m_objMailboxId.m_strMailboxID;

                    if (m_appVariables.isStopEventRaised) {
                        return null;
                    }
                    if (!string.IsNullOrEmpty(l_strMessageId)) {
                        if (!string.IsNullOrEmpty(l_strFolderId)) {
                            if (!string.IsNullOrEmpty(l_strMailboxId)) {
                                l_edbFolder = findFolder(l_strMailboxId, l_strFolderId);
                                if (l_edbFolder != null) {
                                    l_messageOffset = m_masterMessageOffsetHash[l_strMessageId] as EdbMessageOffset;
                                    if (l_messageOffset != null) {
                                        EdbCalendar.m_hshCalendarMap[l_strMessageId] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                                        if (l_messageOffset != null) {
                                            getMessageFromOffset(l_messageOffset, l_strMessageId);
                                        }
                                        object lock_hshMessageMap;
                                        Monitor.Enter(lock_hshMessageMap = m_appVariables.lock_hshMessageMap);
                                        try
                                        {
                                            var _local_param = new MsgParam();
                                            l_edbFolder.GetGenericMessage(l_strMessageId, ref l_itmAppointment, ref l_messageOffset, ref l_alist, ref _local_param, ref EdbCalendar.m_hshCalendarMap, enmHashMap.CALENDAR);
                                        }
                                        finally
                                        {
                                            Monitor.Exit(lock_hshMessageMap);
                                        }
                                    }
                                    else {
                                        if (l_edbFolder.m_dtabItems == null) {
                                            l_edbFolder.getViewTable();
                                        }
                                        if (l_edbFolder.m_dtabItems != null) {
                                            if (l_edbFolder.m_dtabItems.Rows.Count > 0) {
                                                DataRow[] l_dataRows = l_edbFolder.m_dtabItems.Select("Id = '" + l_strMessageId.Replace("'", "''") + "'");
                                                if (l_dataRows != null && l_dataRows.Length > 0) {
                                                    l_edbFolder.GetCalendar(l_dataRows[0].ItemArray, out l_itmAppointment, out l_messageOffset, out l_alist);
                                                }
                                            }
                                        }
                                    }
                                    if (l_itmAppointment == null) {
                                        return null;
                                    }
                                    SysReader2CommanMethods objSysReader2 = null;
                                    try {
                                        if (p_oGetParams != null && p_oGetParams.ObjectFilter != null && p_oGetParams.ObjectFilter.bIsEmailFilter) {
                                            Boolean p_isObjectValid = false;
                                            objSysReader2 = new SysReader2CommanMethods();
                                            objSysReader2.applyFilter(ref p_isObjectValid, p_oGetParams, l_itmAppointment, MailItemType.Appointment);
                                            if (!p_isObjectValid) {
                                                return null;
                                            }
                                        }
                                    }
                                    catch (Exception ex) {
                                        ObjectHolder.m_objLogFile.Error(ex.Message + "[GetMail:ApplyFilter]");
                                        ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                                    }
                                    // A SysReader2CommanMethods instance is needed for the
                                    // recurrence and time-zone steps even when no filter ran.
                                    if (objSysReader2 == null) {
                                        objSysReader2 = new SysReader2CommanMethods();
                                    }

                                    //Check for embedded attachment in each message
                                    checkEmbededAttachment(ref l_itmAppointment);
                                    objCalendar = l_itmAppointment as TORTEZA.SysMessagingItems.AppointmentItem;
                                    if (objCalendar != null) {
                                        if (objCalendar.RecurrenceState != null) {
                                            objCalendar.IsRecurring = true;
                                            objSysReader2.setRecuurence(objCalendar);
                                        }
                                        objSysReader2.setTimeZone(ref objCalendar);
                                    }

                                    if (l_edbFolder != null && l_alist != null) {
                                        raiseAttachmentEventObj(objCalendar, p_objCalendarId.m_objFolderID.m_objMailboxId.m_strMailboxID, l_edbFolder.strFolderID, l_strMessageId, l_alist, IPMClassType.APPOINTMENT, l_attachFilter);
                                    }
                                    if (objCalendar != null) {
                                        objCalendar.Appointment_ID = p_objCalendarId;
                                    }
                                    if (l_edbFolder != null) {
                                        objCalendar.FolderPath = l_edbFolder.FolderPath;
                                    }
                                    // ICS files are written only when the request's mode is SAVE;
                                    // a null GetParams writes none.
                                    if (p_oGetParams != null && objCalendar != null && p_oGetParams.EnumMode.Equals(Mode.SAVE)) {
                                        objSysReader2 = new SysReader2CommanMethods();
                                        objSysReader2.CreateIcsFile(ref objCalendar, m_strDestFolderPath);
                                        objSysReader2 = null;
                                    }
                                    objSysReader2 = null;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex_General) {
                ObjectHolder.m_objLogFile.Error(ex_General.Message);
                ObjectHolder.m_objLogFile.Error(ex_General.StackTrace.ToString());
            }
            finally {
                l_strMessageId = null;
                l_messageOffset = null;
                l_edbFolder = null;
                l_attachFilter = null;
            }
            return objCalendar;
        }
        /// <summary>
        /// The contact counterpart of readJournal, using EdbContact.m_hshContactMap with the
        /// CONTACT map kind, or GetContact on the row. No object filter is applied. Attachment IDs
        /// are tagged with the CONTACT item type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TORTEZA.SysMessagingItems.ContactItem readContact(ContactID p_objContactId, GetParams p_oGetParams) {
            TORTEZA.SysMessagingItems.ContactItem itmContact = null;
            string l_strMessageId = string.Empty;
            string l_strFolderId = string.Empty;
            string l_strMailboxId = string.Empty;
            TORTEZA.SysMessagingItems.GenericMessageItem l_itmContact = null;
            EdbMessageOffset l_messageOffset = null;
            ArrayList l_alist = null;
            EdbFolder l_edbFolder = null;
            AttachFilterOptions l_attachFilter = null;
            try {
                if (p_oGetParams != null) {
                    l_attachFilter = p_oGetParams.AttachFilter;
                }
                if (p_objContactId != null) {
                    l_strMessageId = p_objContactId.strContactID;
                    l_strFolderId = p_objContactId.m_objFolderID.m_strFolderID;
                    l_strMailboxId = p_objContactId.m_objFolderID.m_objMailboxId.m_strMailboxID;

                    if (m_appVariables.isStopEventRaised) {
                        return null;
                    }
                    if (!string.IsNullOrEmpty(l_strMessageId)) {
                        if (!string.IsNullOrEmpty(l_strFolderId)) {
                            if (!string.IsNullOrEmpty(l_strMailboxId)) {
                                l_edbFolder = findFolder(l_strMailboxId, l_strFolderId);
                                if (l_edbFolder != null) {
                                    l_messageOffset = m_masterMessageOffsetHash[l_strMessageId] as EdbMessageOffset;
                                    if (l_messageOffset != null) {
                                        EdbContact.m_hshContactMap[l_strMessageId] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                                        if (l_messageOffset != null) {
                                            getMessageFromOffset(l_messageOffset, l_strMessageId);
                                        }
                                        object lock_hshMessageMap;
                                        Monitor.Enter(lock_hshMessageMap = m_appVariables.lock_hshMessageMap);
                                        try
                                        {
                                            var _local_param = new MsgParam();
                                            l_edbFolder.GetGenericMessage(l_strMessageId, ref l_itmContact, ref l_messageOffset, ref l_alist, ref _local_param, ref EdbContact.m_hshContactMap, enmHashMap.CONTACT);
                                        }
                                        finally
                                        {
                                            Monitor.Exit(lock_hshMessageMap);
                                        }
                                    }
                                    else {
                                        if (l_edbFolder.m_dtabItems == null) {
                                            l_edbFolder.getViewTable();
                                        }
                                        if (l_edbFolder.m_dtabItems != null) {
                                            if (l_edbFolder.m_dtabItems.Rows.Count > 0) {
                                                DataRow[] l_dataRows = l_edbFolder.m_dtabItems.Select("Id = '" + l_strMessageId.Replace("'", "''") + "'");
                                                if (l_dataRows != null && l_dataRows.Length > 0) {
                                                    l_edbFolder.GetContact(l_dataRows[0].ItemArray, out l_itmContact, out l_messageOffset, out l_alist);
                                                }
                                            }
                                        }
                                    }
                                    if (l_itmContact == null) {
                                        return null;
                                    }

                                    //Check for embedded attachment in each message
                                    checkEmbededAttachment(ref l_itmContact);

                                    if (l_edbFolder != null && l_alist != null) {
                                        raiseAttachmentEventObj(l_itmContact, p_objContactId.m_objFolderID.m_objMailboxId.m_strMailboxID, l_edbFolder.strFolderID, l_strMessageId, l_alist, IPMClassType.CONTACT, l_attachFilter);
                                    }
                                    itmContact = l_itmContact as ContactItem;
                                    itmContact.Contact_ID = p_objContactId;
                                    if (l_edbFolder != null) {
                                        itmContact.FoldePath = l_edbFolder.FolderPath;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            catch (Exception ex_General) {
                ObjectHolder.m_objLogFile.Error(ex_General.Message);
                ObjectHolder.m_objLogFile.Error(ex_General.StackTrace.ToString());
            }
            finally {
                l_strMessageId = null;
                l_messageOffset = null;
                l_edbFolder = null;
                l_attachFilter = null;
            }
            return itmContact;


        }
        /// <summary>
        /// Loads a distribution list through the contact machinery. It writes
        /// EdbContact.m_hshContactMap, passes enmHashMap.CONTACT, and on the row route calls
        /// GetContact. Only the attachment item type (DISTLIST) and the final cast to DistListItem
        /// differ from readContact.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TORTEZA.SysMessagingItems.DistListItem readDistList(DistributionListID p_objContactId, GetParams p_oGetParams) {
            TORTEZA.SysMessagingItems.DistListItem itmContact = null;
            string l_strMessageId = string.Empty;
            string l_strFolderId = string.Empty;
            string l_strMailboxId = string.Empty;
            TORTEZA.SysMessagingItems.GenericMessageItem l_itmContact = null;
            EdbMessageOffset l_messageOffset = null;
            ArrayList l_alist = null;
            EdbFolder l_edbFolder = null;
            AttachFilterOptions l_attachFilter = null;
            try {
                if (p_oGetParams != null) {
                    l_attachFilter = p_oGetParams.AttachFilter;
                }
                if (p_objContactId != null) {
                    l_strMessageId = p_objContactId.strDistributionListID;
                    l_strFolderId = p_objContactId.m_objFolderID.m_strFolderID;
                    l_strMailboxId = p_objContactId.m_objFolderID.m_objMailboxId.m_strMailboxID;

                    if (m_appVariables.isStopEventRaised) {
                        return null;
                    }
                    if (!string.IsNullOrEmpty(l_strMessageId)) {
                        if (!string.IsNullOrEmpty(l_strFolderId)) {
                            if (!string.IsNullOrEmpty(l_strMailboxId)) {
                                l_edbFolder = findFolder(l_strMailboxId, l_strFolderId);
                                if (l_edbFolder != null) {
                                    l_messageOffset = m_masterMessageOffsetHash[l_strMessageId] as EdbMessageOffset;
                                    if (l_messageOffset != null) {
                                        // The same contact map as readContact is marked here, so
                                        // contact and distribution-list IDs share one map.
                                        EdbContact.m_hshContactMap[l_strMessageId] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                                        if (l_messageOffset != null) {
                                            getMessageFromOffset(l_messageOffset, l_strMessageId);
                                        }
                                        object lock_hshMessageMap;
                                        Monitor.Enter(lock_hshMessageMap = m_appVariables.lock_hshMessageMap);
                                        try
                                        {
                                            var _local_param = new MsgParam();
                                            l_edbFolder.GetGenericMessage(l_strMessageId, ref l_itmContact, ref l_messageOffset, ref l_alist, ref _local_param, ref EdbContact.m_hshContactMap, enmHashMap.CONTACT);
                                        }
                                        finally
                                        {
                                            Monitor.Exit(lock_hshMessageMap);
                                        }
                                    }
                                    else {
                                        if (l_edbFolder.m_dtabItems == null) {
                                            l_edbFolder.getViewTable();
                                        }
                                        if (l_edbFolder.m_dtabItems != null) {
                                            if (l_edbFolder.m_dtabItems.Rows.Count > 0) {
                                                DataRow[] l_dataRows = l_edbFolder.m_dtabItems.Select("Id = '" + l_strMessageId.Replace("'", "''") + "'");
                                                if (l_dataRows != null && l_dataRows.Length > 0) {
                                                    l_edbFolder.GetContact(l_dataRows[0].ItemArray, out l_itmContact, out l_messageOffset, out l_alist);
                                                }
                                            }
                                        }
                                    }
                                    if (l_itmContact == null) {
                                        return null;
                                    }

                                    //Check for embedded attachment in each message
                                    checkEmbededAttachment(ref l_itmContact);

                                    if (l_edbFolder != null && l_alist != null) {
                                        raiseAttachmentEventObj(l_itmContact, p_objContactId.m_objFolderID.m_objMailboxId.m_strMailboxID, l_edbFolder.strFolderID, l_strMessageId, l_alist, IPMClassType.DISTLIST, l_attachFilter);
                                    }
                                    itmContact = l_itmContact as DistListItem;
                                    itmContact.DistList_ID = p_objContactId;
                                    if (l_edbFolder != null) {
                                        itmContact.FolderPath = l_edbFolder.FolderPath;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            catch (Exception ex_General) {
                ObjectHolder.m_objLogFile.Error(ex_General.Message);
                ObjectHolder.m_objLogFile.Error(ex_General.StackTrace.ToString());
            }
            finally {
                l_strMessageId = null;
                l_messageOffset = null;
                l_edbFolder = null;
                l_attachFilter = null;
            }
            return itmContact;
        }
        /// <summary>
        /// Loads one mail by ID and applies the optional filter. It then sets the caller's folder
        /// type from the container class, unwraps embedded attachments, raises attachment events
        /// and writes an EML file when needed. The mail is returned with its ID, EML path, folder
        /// path and MD5 set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TORTEZA.SysMessagingItems.Mail readMail(MailID p_objMailId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams) {
            TORTEZA.SysMessagingItems.Mail itmMail = null;
            string l_strEMLFile = string.Empty;
            string l_strMessageId = string.Empty;
            string l_strFolderId = string.Empty;
            string l_strMailboxId = string.Empty;
            EdbMessageOffset l_messageOffset = null;
            EdbFolder l_edbFolder = null;
            AttachFilterOptions l_attachFilter = null;
            TORTEZA.SysMessagingItems.GenericMessageItem l_itmMail = null;
            ArrayList l_alist = null;
            try {
                if (p_objMailId != null) {
                    if (p_oGetParams != null) {
                        l_attachFilter = p_oGetParams.AttachFilter;
                    }
                    l_strMessageId = p_objMailId.m_strMailID;
                    l_strFolderId = p_objMailId.m_objFolderID.m_strFolderID;
                    l_strMailboxId = p_objMailId.m_objFolderID.m_objMailboxId.m_strMailboxID;

                    if (m_appVariables.isStopEventRaised) {
                        return null;
                    }
                    if (!string.IsNullOrEmpty(l_strMessageId) && !string.IsNullOrEmpty(l_strFolderId) && !string.IsNullOrEmpty(l_strMailboxId)) {
                        l_edbFolder = findFolder(l_strMailboxId, l_strFolderId);
                        if (l_edbFolder != null) {
                            l_messageOffset = m_masterMessageOffsetHash[l_strMessageId] as EdbMessageOffset;
                            if (l_messageOffset != null) {
                                object lock_hshMessageMap;
                                Monitor.Enter(lock_hshMessageMap = m_appVariables.lock_hshMessageMap);
                                try
                                {
                                    // Written under the lock here, whereas the other readers write
                                    // their own type's map before taking the lock.
                                    m_appVariables.m_hshMessageMap[l_strMessageId] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                                }
                                finally
                                {
                                    Monitor.Exit(lock_hshMessageMap);
                                }
                                // The lock is not held while the record is read from its offset;
                                // it is taken again only for GetGenericMessage.
                                getMessageFromOffset(l_messageOffset, l_strMessageId);
                                Monitor.Enter(lock_hshMessageMap = m_appVariables.lock_hshMessageMap);
                                try
                                {
                                    MsgParam _local_param = new MsgParam();
                                    l_edbFolder.GetGenericMessage(l_strMessageId, ref l_itmMail, ref l_messageOffset, ref l_alist, ref _local_param, ref m_appVariables.m_hshMessageMap, enmHashMap.MAIL);
                                }
                                finally
                                {
                                    Monitor.Exit(lock_hshMessageMap);
                                }
                            }
                            else {
                                if (l_edbFolder.m_dtabItems == null) {
                                    l_edbFolder.getViewTable();
                                }
                                if (l_edbFolder.m_dtabItems != null) {
                                    if (l_edbFolder.m_dtabItems.Rows.Count > 0) {
                                        DataRow[] l_dataRows = l_edbFolder.m_dtabItems.Select("Id = '" + l_strMessageId.Replace("'", "''") + "'");
                                        if (l_dataRows != null && l_dataRows.Length > 0) {
                                            l_edbFolder.GetMessageAsObject(l_dataRows[0].ItemArray, true, out l_itmMail, out l_messageOffset, out l_alist);
                                        }
                                    }
                                }
                            }
                            if (l_itmMail == null) {
                                return null;
                            }

                            SysReader2CommanMethods objSysReader2 = null;
                            try {
                                if (p_oGetParams != null && p_oGetParams.ObjectFilter != null && p_oGetParams.ObjectFilter.bIsEmailFilter) {
                                    Boolean p_isObjectValid = false;
                                    objSysReader2 = new SysReader2CommanMethods();
                                    objSysReader2.applyFilter(ref p_isObjectValid, p_oGetParams, l_itmMail, MailItemType.Mail);
                                    if (!p_isObjectValid) {
                                        return null;
                                    }
                                }
                            }
                            catch (Exception ex) {
                                ObjectHolder.m_objLogFile.Error(ex.Message + "[GetMail:ApplyFilter]");
                                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                            }
                            finally {
                                objSysReader2 = null;
                            }


                            //Create EML path
                            l_strEMLFile = m_strDestFolderPath + "\\" + m_ReaderGuid + "_" + l_strMessageId + ".eml";
                            // The EML name joins the destination folder, the reader GUID and the
                            // item ID: for item 42 it is <destination>\<guid>_42.eml. processMail
                            // builds the same name, so a mail already saved during a scan is found
                            // by File.Exists below and not written again.
                            if (m_appVariables.isStopEventRaised) {
                                return null;
                            }
                            // The caller's FolderID is changed in place. A mail read from an
                            // IPF.Appointment folder gets the Calendar type, and every class not
                            // listed here gets Mail.
                            if (l_edbFolder.strContainerClass == "IPF.Appointment")
                                p_objMailId.m_objFolderID.m_FolderType = (int)FolderType.Calendar;
                            else if (l_edbFolder.strContainerClass == "IPF.Contact")
                                p_objMailId.m_objFolderID.m_FolderType = (int)FolderType.Contact;
                            else if (l_edbFolder.strContainerClass == "IPF.Journal")
                                p_objMailId.m_objFolderID.m_FolderType = (int)FolderType.Journal;
                            else if (l_edbFolder.strContainerClass == "IPF.StickyNote")
                                p_objMailId.m_objFolderID.m_FolderType = (int)FolderType.Note;
                            else if (l_edbFolder.strContainerClass == "IPF.Task")
                                p_objMailId.m_objFolderID.m_FolderType = (int)FolderType.Task;
                            else
                                p_objMailId.m_objFolderID.m_FolderType = (int)FolderType.Mail;

                            //Check for embedded attachment in each message
                            checkEmbededAttachment(ref l_itmMail);

                            // Only mail goes through raiseAttachmentEvent, so its attachment IDs
                            // carry no item type.
                            if (l_alist != null) {
                                raiseAttachmentEvent(ref l_itmMail, p_objMailId.m_objFolderID.m_objMailboxId.m_strMailboxID, l_edbFolder.strFolderID, l_strMessageId, l_alist, l_attachFilter);
                            }

                         // The EML is written only when there are no GetParams (as from
                         // GetMail(MailID)) or the mode is SAVE. In other modes the item is
                         // returned without a file, even though m_strEMLFilePath below still names
                         // one.
                         if (!File.Exists(l_strEMLFile)) {
                                Boolean p_isObjectValid = false;
                                if (p_oGetParams == null) {
                                    p_isObjectValid = true;
                                }
                                if (p_oGetParams != null && p_oGetParams.EnumMode.Equals(Mode.SAVE)) {
                                    p_isObjectValid = true;
                                }

                                if (p_isObjectValid) {
                                    var mail = l_itmMail as TORTEZA.SysMessagingItems.Mail;
                                    var manipulator = new MailManipulator();
                                    if (mail != null)
                                        manipulator.convertEmailItemToEml(ref mail, l_strEMLFile, m_strDestFolderPath);
                                }
                            }
                                // These assignments run whether or not an EML was written in this
                                // call.
                                itmMail = l_itmMail as TORTEZA.SysMessagingItems.Mail;
                                itmMail.m_objMailID = p_objMailId;
                                itmMail.m_strEMLFilePath = l_strEMLFile;
                                itmMail.m_strFolderPath = l_edbFolder.FolderPath;

                            var mailManipulator = new MailManipulator();
                            // The MD5 is taken from the finished mail object, after the
                            // attachments have been processed and the EML written.
                            if (itmMail != null) itmMail.MD5 = mailManipulator.GetMD5Value(itmMail);
                            mailManipulator = null;                            
                        }
                    }
                }
            }
            catch (Exception ex_General) {
                ObjectHolder.m_objLogFile.Error(ex_General.Message);
                ObjectHolder.m_objLogFile.Error(ex_General.StackTrace.ToString());
            }
            finally {
                l_strEMLFile = null;
                l_strMessageId = null;
                l_messageOffset = null;
                l_edbFolder = null;
                l_attachFilter = null;
            }
            return itmMail;
        }

        /// <summary>
        /// Passes null GetParams, which skips filtering and lets readMail write the EML file if it
        /// does not exist yet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TORTEZA.SysMessagingItems.Mail GetMail(MailID p_objMailId) {
            TORTEZA.SysMessagingItems.Mail objMail = null;
            objMail = readMail(p_objMailId, null);
            return objMail;
        }

        /// <summary>
        /// Loads each mail and raises eGetMail for every non-null result. The count is of events
        /// fired, so with no handler it is 0. The stop flag is tested after each load, so a mail
        /// loaded while stop was raised is dropped. An error for one ID is logged and the loop
        /// continues.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetMailList(MailID[] p_objMailId) {
            uint l_iMailCount = 0;
            try {
                if (null != p_objMailId) {
                    if (p_objMailId.Length > 0) {
                        Mail mailItem;
                        foreach (MailID item in p_objMailId) {
                            try {
                                if (item != null) {
                                    mailItem = GetMail(item);
                                    if (m_appVariables.isStopEventRaised) {
                                        break;
                                    }
                                    if (mailItem != null && eGetMail != null) {
                                        eGetMail(mailItem);
                                        l_iMailCount++;
                                    }
                                }
                            }
                            catch (Exception ex) {
                                ObjectHolder.m_objLogFile.Error(ex.Message);
                                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception ex_Main) {
                ObjectHolder.m_objLogFile.Error(ex_Main.Message);
                ObjectHolder.m_objLogFile.Error(ex_Main.StackTrace.ToString());
                return 0;
            }
            return l_iMailCount;
        }

        /// <summary>
        /// Finds the folder for a FolderID, emits its items through getFolder using the ID's folder
        /// type, and raises eFolderItemsCompletion with the count. The completion event fires even
        /// for a null ID or an unknown folder, with a count of 0. A full garbage collection follows
        /// each folder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private uint processFolderItems(FolderID p_objFolderIds, GetParams p_oGetparams) {
            EdbFolder entFolder = null;
            uint folderCnt = 0;
            ClsFolderCompletion objFolder = new ClsFolderCompletion();
            try {
                if (p_objFolderIds != null) {
                    entFolder = findFolder(p_objFolderIds.m_objMailboxId.m_strMailboxID, p_objFolderIds.m_strFolderID);
                    if (entFolder != null) {
                        ThreadParams param = new ThreadParams(entFolder);
                        // The ID's m_FolderType is passed on and becomes the folder type in every
                        // item ID that ProcessMsgItems builds.
                        folderCnt = getFolder(param, p_oGetparams, p_objFolderIds.m_FolderType);
                    }
                }
                objFolder.m_objFolderID = p_objFolderIds;
                objFolder.m_uiFolderItemsCnt = folderCnt;
                if (eFolderItemsCompletion != null) {
                    eFolderItemsCompletion(objFolder);
                }
                GC.Collect();
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                return 0;
            }
            return folderCnt;
        }

        /// <summary>
        /// The form without GetParams. With null GetParams, a folder whose rows are already cached
        /// and that has a container class emits only its mail items (see ProcessMsgItems).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetFolderItems(FolderID p_objFolderIds) {
            uint folderCnt = 0;
            try {
                folderCnt = processFolderItems(p_objFolderIds, null);
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                return 0;
            }
            return folderCnt;
        }

        //To find a folder with respect to folder ID
        [MethodImpl(MethodImplOptions.NoInlining)]
        private EdbFolder findFolder(string p_mailboxID, string p_folderID) {
            // Finds an EdbFolder in the maps that Scan built. For a public store the mailbox ID is
            // ignored and only the first store in hshEDBPublicFolder is searched. For a private
            // store, an unknown mailbox ID throws on the member access; the error is logged and
            // null is returned, as for an unknown folder.
            EdbFolder l_folder = null;
            try {
                EDBPublicFolder l_edbPublicStore;
                if (m_appVariables.isPublicFolderScan) {
                    foreach (DictionaryEntry kvp in m_appVariables.hshEDBPublicFolder) {
                        l_edbPublicStore = (EDBPublicFolder)kvp.Value;
                        // Returns after the first store with whatever the folder lookup gave, null
                        // included.
                        l_folder = (EdbFolder)l_edbPublicStore.PublicFolders[p_folderID];
                        break;
                    }
                }
                else {
                    EdbMailbox l_mailbox = (EdbMailbox)m_appVariables.hshMailbox[p_mailboxID];
                    l_folder = (EdbFolder)l_mailbox.MailBoxFolders[p_folderID];
                }
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return l_folder;
        }


        /// <summary>
        /// Turns a folder's cached rows into typed IDs using each row's Type column, then fetches
        /// each group through its list method. IPM.Meeting joins IPM.Appointment, IPM.Activity
        /// joins IPM.Journal, and any unknown type is treated as mail. With GetParams every group
        /// is fetched; without them only the mail group is fetched. The result is the sum of the
        /// list counts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private uint ProcessMsgItems(DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, GetParams p_oGetParams, int p_iFolderType) {
            uint uiMail = 0;
            AppointmentID objCalendar = null;
            MailID l_objMessage = null;
            ContactID objContact = null;
            TaskID objTask = null;
            NoteID objNotes = null;
            JournalID objJournal = null;
            DistributionListID objDistList = null;
            List<MailID> mailElements = null;
            List<AppointmentID> CalendarElements = null;
            List<ContactID> ContactElements = null;
            List<TaskID> TaskElements = null;
            List<NoteID> NoteElements = null;
            List<JournalID> JournalElements = null;
            List<DistributionListID> DistListElements = null;
            object[] l_rowItems = null;
            string l_strMessageType = null;

            try {
                if (m_appVariables.isStopEventRaised) {
                    return uiMail;
                }

                foreach (DataRow item in p_messagesFound.Rows) {
                    if (m_appVariables.isStopEventRaised) {
                        break;
                    }
                    l_rowItems = null;
                    l_rowItems = item.ItemArray;
                    // The cached table must have a Type column holding strings; column 0 holds the
                    // item ID.
                    l_strMessageType = (string)item["Type"];

                    switch (l_strMessageType) {
                        case "IPM.Appointment":
                        case "IPM.Meeting":
                            if (CalendarElements == null)
                                CalendarElements = new List<AppointmentID>();
                            // Each ID gets the folder type passed in by the caller, not a type
                            // derived from the item itself.
                            objCalendar = new AppointmentID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, l_rowItems[0].ToString());
                            objCalendar.m_objFolderID.m_FolderType = p_iFolderType;
                            CalendarElements.Add(objCalendar);
                            break;
                        case "IPM.DistList":
                            if (DistListElements == null)
                                DistListElements = new List<DistributionListID>();
                            objDistList = new DistributionListID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, l_rowItems[0].ToString());
                            objDistList.m_objFolderID.m_FolderType = p_iFolderType;
                            DistListElements.Add(objDistList);
                            break;
                        case "IPM.Contact":
                            if (ContactElements == null)
                                ContactElements = new List<ContactID>();
                            objContact = new ContactID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, l_rowItems[0].ToString());
                            objContact.m_objFolderID.m_FolderType = p_iFolderType;
                            ContactElements.Add(objContact);
                            break;
                        case "IPM.Task":
                            if (TaskElements == null)
                                TaskElements = new List<TaskID>();
                            objTask = new TaskID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, l_rowItems[0].ToString());
                            objTask.m_objFolderID.m_FolderType = p_iFolderType;
                            TaskElements.Add(objTask);
                            break;
                        case "IPM.Activity":
                        case "IPM.Journal":
                            if (JournalElements == null)
                                JournalElements = new List<JournalID>();
                            objJournal = new JournalID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, l_rowItems[0].ToString());
                            objJournal.m_objFolderID.m_FolderType = p_iFolderType;
                            JournalElements.Add(objJournal);
                            break;
                        case "IPM.StickyNote":
                            if (NoteElements == null)
                                NoteElements = new List<NoteID>();
                            objNotes = new NoteID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, l_rowItems[0].ToString());
                            objNotes.m_objFolderID.m_FolderType = p_iFolderType;
                            NoteElements.Add(objNotes);
                            break;
                        case "IPM.Note":
                            if (mailElements == null)
                                mailElements = new List<MailID>();
                            l_objMessage = new MailID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, l_rowItems[0].ToString());
                            l_objMessage.m_objFolderID.m_FolderType = p_iFolderType;
                            mailElements.Add(l_objMessage);
                            break;
                        default:
                            if (mailElements == null)
                                mailElements = new List<MailID>();
                            l_objMessage = new MailID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, l_rowItems[0].ToString());
                            l_objMessage.m_objFolderID.m_FolderType = p_iFolderType;
                            mailElements.Add(l_objMessage);
                            break;
                    }

                }

                // A stop during the row loop returns 0 before any of the collected IDs are
                // fetched.
                if (m_appVariables.isStopEventRaised) {
                    return uiMail;
                }

                if (p_oGetParams != null) {
                    if (mailElements != null) {
                        // Mail comes first, then calendar, contact, distribution list, task,
                        // journal and note items; this is the order in which the caller receives
                        // the events.
                        uiMail = GetMailList(p_oGetParams, mailElements.ToArray());
                    }
                    if (CalendarElements != null) {
                        uiMail += (uint)GetCalendarList(p_oGetParams, CalendarElements.ToArray());
                    }
                    if (ContactElements != null) {
                        uiMail += (uint)GetContactList(p_oGetParams, ContactElements.ToArray());
                    }
                    if (DistListElements != null) {
                        uiMail += (uint)GetDistributionItemsList(p_oGetParams, DistListElements.ToArray());
                    }
                    if (TaskElements != null) {
                        uiMail += (uint)GetTaskList(p_oGetParams, TaskElements.ToArray());
                    }
                    if (JournalElements != null) {
                        uiMail += (uint)GetJournalList(p_oGetParams, JournalElements.ToArray());
                    }
                    if (NoteElements != null) {
                        uiMail += (uint)GetNoteList(p_oGetParams, NoteElements.ToArray());
                    }
                }
                else {
                    // Without GetParams, the calendar, contact, task, journal, note and
                    // distribution-list IDs collected above are not fetched.
                    if (mailElements != null) {
                        uiMail = GetMailList(mailElements.ToArray());
                    }
                }
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            finally {
                mailElements = null;
                l_rowItems = null;
            }
            return uiMail;
        }


        /// <summary>
        /// Builds a TaskID for every row (ID from column 0) and fetches them all through
        /// GetTaskList. The array is sized to the row count. If stop cuts the loop short, the check
        /// after the loop returns before the partly filled array is used.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private uint processMsgTask(DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, GetParams p_oGetParams) {
            uint uiTask = 0;
            TaskID[] taskList = null;
            int iIndex = 0;
            object[] rowItems = null;

            try {
                if (m_appVariables.isStopEventRaised) {
                    return uiTask;
                }
                taskList = new TaskID[p_messagesFound.Rows.Count];

                foreach (DataRow item in p_messagesFound.Rows) {
                    if (m_appVariables.isStopEventRaised) {
                        break;
                    }
                    rowItems = null;
                    rowItems = item.ItemArray;
                    taskList[iIndex++] = new TaskID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, rowItems[0].ToString());
                }

                if (m_appVariables.isStopEventRaised) {
                    return uiTask;
                }
                uiTask = GetTaskList(p_oGetParams, taskList);
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally {
                taskList = null;
                rowItems = null;
            }
            return uiTask;
        }


        /// <summary>
        /// The journal version of processMsgTask: the same loop from rows to IDs, passing the IDs
        /// to GetJournalList.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private uint processMsgJournal(DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, GetParams p_oGetParams) {
            uint uiJournal = 0;
            JournalID[] objjournal = null;
            int iIndex = 0;
            object[] rowItems = null;

            try {

                if (m_appVariables.isStopEventRaised) {
                    return uiJournal;
                }
                objjournal = new JournalID[p_messagesFound.Rows.Count];

                foreach (DataRow item in p_messagesFound.Rows) {
                    if (m_appVariables.isStopEventRaised) {
                        break;
                    }
                    rowItems = null;
                    rowItems = item.ItemArray;
                    objjournal[iIndex++] = new JournalID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, rowItems[0].ToString());
                }

                if (m_appVariables.isStopEventRaised) {
                    return uiJournal;
                }
                uiJournal = GetJournalList(p_oGetParams, objjournal);
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally {
                objjournal = null;
                rowItems = null;
            }
            return uiJournal;
        }



        /// <summary>
        /// The note version of processMsgTask, passing NoteIDs to GetNoteList.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private uint processMsgStickyNote(DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, GetParams p_oGetParams) {
            uint uiNote = 0;
            NoteID[] noteList = null;
            int iIndex = 0;
            object[] rowItems = null;

            try {
                if (m_appVariables.isStopEventRaised) {
                    return uiNote;
                }
                noteList = new NoteID[p_messagesFound.Rows.Count];

                foreach (DataRow item in p_messagesFound.Rows) {
                    if (m_appVariables.isStopEventRaised) {
                        break;
                    }
                    rowItems = null;
                    rowItems = item.ItemArray;
                    noteList[iIndex++] = new NoteID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, rowItems[0].ToString());
                }

                if (m_appVariables.isStopEventRaised) {
                    return uiNote;
                }
                uiNote = GetNoteList(p_oGetParams, noteList);
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally {
                noteList = null;
                rowItems = null;
            }

            return uiNote;
        }



        /// <summary>
        /// The calendar version of processMsgTask, passing AppointmentIDs to GetCalendarList, which
        /// builds each appointment through readCalendar.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private uint processMsgCalendar(DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, GetParams p_oGetParams) {
            uint uiCalendar = 0;
            AppointmentID[] calendarList = null;
            int iIndex = 0;
            object[] rowItems = null;

            try {
                if (m_appVariables.isStopEventRaised) {
                    return uiCalendar;
                }

                calendarList = new AppointmentID[p_messagesFound.Rows.Count];

                foreach (DataRow item in p_messagesFound.Rows) {
                    if (m_appVariables.isStopEventRaised) {
                        break;
                    }
                    rowItems = null;
                    rowItems = item.ItemArray;
                    calendarList[iIndex++] = new AppointmentID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, rowItems[0].ToString());
                }
                if (m_appVariables.isStopEventRaised) {
                    return uiCalendar;
                }
                uiCalendar = GetCalendarList(p_oGetParams, calendarList);
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally {
                calendarList = null;
                rowItems = null;
            }
            return uiCalendar;
        }



        /// <summary>
        /// The contact version of processMsgTask, passing ContactIDs to GetContactList.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private uint processMsgContact(DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, GetParams p_oGetParams) {
            uint uiContact = 0;
            ContactID[] contactList = null;
            int iIndex = 0;
            object[] rowItems = null;

            try {
                if (m_appVariables.isStopEventRaised) {
                    return uiContact;
                }
                contactList = new ContactID[p_messagesFound.Rows.Count];
                foreach (DataRow item in p_messagesFound.Rows) {
                    if (m_appVariables.isStopEventRaised) {
                        break;
                    }
                    rowItems = null;
                    rowItems = item.ItemArray;
                    contactList[iIndex++] = new ContactID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, rowItems[0].ToString());
                }

                if (m_appVariables.isStopEventRaised) {
                    return uiContact;
                }
                uiContact = GetContactList(p_oGetParams, contactList);
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally {
                contactList = null;
                rowItems = null;
            }

            return uiContact;
        }




        /// <summary>
        /// The mail version of processMsgTask. With null GetParams it calls GetMailList(MailID[]),
        /// which skips filtering and may write EML files, instead of the overload that takes
        /// GetParams.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private uint processMsgMail(DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, GetParams p_oGetParams) {

            uint uiMail = 0;
            MailID[] mailList = null;
            int iIndex = 0;
            object[] rowItems = null;

            try {
                if (m_appVariables.isStopEventRaised) {
                    return uiMail;
                }
                mailList = new MailID[p_messagesFound.Rows.Count];

                foreach (DataRow item in p_messagesFound.Rows) {
                    if (m_appVariables.isStopEventRaised) {
                        break;
                    }
                    rowItems = null;
                    rowItems = item.ItemArray;
                    mailList[iIndex++] = new MailID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, rowItems[0].ToString());
                }
                if (m_appVariables.isStopEventRaised) {
                    return uiMail;
                }
                if (p_oGetParams != null) {
                    uiMail = GetMailList(p_oGetParams, mailList);
                }
                else {
                    uiMail = GetMailList(mailList);
                }
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally {
                mailList = null;
                rowItems = null;
            }
            return uiMail;
        }

        /// <summary>
        /// Emits one folder's items by one of two paths. If the folder already holds rows in
        /// m_dtabItems, each row becomes an ID and each item is loaded by ID: through
        /// ProcessMsgItems when the folder has a container class, or through processMsgMail when it
        /// has none and mail is in the scan object. Otherwise the folder is read live through
        /// readFolderMessages.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private uint getFolder(Object p_threadData, GetParams p_oGetParams, int p_iFolderType) {
            ThreadParams threadData = (ThreadParams)p_threadData;
            EdbFolder edbFolder = threadData.edbFolder;
            uint pstFolderItems = 0;
            try {
                if (edbFolder != null) {
                    SysReader2CommanMethods objSysReader2 = new SysReader2CommanMethods();
                    scanObject objScanObject = new scanObject();
                    // Cleared first so that a request without an attachment filter does not
                    // inherit the previous one.
                    m_AttachFilter = null;
                    if (p_oGetParams != null) {
                        m_AttachFilter = p_oGetParams.AttachFilter;
                    }
                    // m_oScanObject is replaced only when the request has an object filter, so a
                    // request without one keeps the previous scan's type choices.
                    if (p_oGetParams != null && p_oGetParams.ObjectFilter != null) {
                        objSysReader2.GetScanObject(p_oGetParams.ObjectFilter.ObjChkItemType, ref objScanObject);
                        m_appVariables.m_oScanObject = objScanObject;
                    }
                    objSysReader2 = null;
                    if (m_appVariables.isStopEventRaised) {
                        return pstFolderItems;
                    }

                    ThreadParams tp;
                    // Rows already cached in m_dtabItems, for example by an earlier lookup by ID,
                    // make the path by ID win over a live read.
                    if (edbFolder.m_dtabItems != null && edbFolder.m_dtabItems.Rows.Count > 0) {
                        if (!string.IsNullOrEmpty(edbFolder.strContainerClass)) {
                            pstFolderItems = ProcessMsgItems(edbFolder.m_dtabItems, edbFolder.strMailboxId, edbFolder.strFolderID, p_oGetParams, p_iFolderType);
                        }
                        else {
                            if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bMail)
                                pstFolderItems = processMsgMail(edbFolder.m_dtabItems, edbFolder.strMailboxId, edbFolder.strFolderID, p_oGetParams);
                        }
                    }
                    else {

                        // SAVE mode turns on EML writing here; this class never sets the flag back
                        // to false.
                        if (p_oGetParams != null && p_oGetParams.EnumMode.Equals(Mode.SAVE))
                            m_appVariables.m_generateEmlFile = true;
                        tp = new ThreadParams(edbFolder);
                        // The GetParams reach readFolderMessages only with an object filter.
                        // Without one, processMail gets null and raiseEmailEvent raises every mail
                        // unfiltered.
                        if (p_oGetParams != null && p_oGetParams.ObjectFilter != null) {
                            tp.objGetParams = p_oGetParams;
                        }
                        pstFolderItems = readFolderMessages(tp);
                    }
                }
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }

            return pstFolderItems;
        }

        //To get the message offset and detail related to the particular message
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getMessageFromOffset(EdbMessageOffset p_edbMsgOffset, string p_messageId) {
            // Reads the record at a stored message offset so that GetGenericMessage can build the
            // item. The offset's table name is mapped to a table number through m_hshTabNameMap,
            // and the number to an EdbTable through m_hshEDBTable. An unknown table name throws on
            // the int cast, and the error is logged.
            try {
                if (m_appVariables.isStopEventRaised) {
                    return;
                }
                int interTableNum_ = (int)m_appVariables.m_hshTabNameMap[p_edbMsgOffset.m_TableName];
                EdbTable l_edbTable = ((EdbTable)m_appVariables.m_hshEDBTable[interTableNum_]);
                var l_objParam = new MsgParam();
                // Each read gets a fresh MsgParam on the table before getMessageFromOffset runs.
                l_edbTable.m_objParam = l_objParam;
                if (l_edbTable != null)
                    l_edbTable.getMessageFromOffset(p_edbMsgOffset);
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Returns the same "2003" tag that Serialize writes at the start of its file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetReaderSubType() {
            return "2003";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Guid GetReaderGuid() {
            return m_ReaderGuid;
        }

        /// <summary>
        /// Runs a full scan and reports through events. An advanced scan hands the work to the
        /// helper's ProcessAdvanceScan and, on success, walks the folders and reads every folder's
        /// items. A normal scan reads MSysObjects, the Mailbox table and the Folders table, then
        /// walks the tree raising only mailbox and folder events. Returns false with no
        /// destination, on a failed advanced scan, or on any error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Scan(ScanParams p_objScanParams) {
            m_appVariables.m_SkipSystemFolder = p_objScanParams.m_bSkipSystemFolders;
            bool f_blnOperationSuccess = false;
            SysReader2CommanMethods objSysReader2 = null;
            scanObject objScanObject = null;
            try {
                ObjectHolder.m_objLogFile.Info("Scan->Start");
                // Scan does nothing without a destination, because the EML and ICS output is
                // written under it.
                if (string.IsNullOrEmpty(m_strDestFolderPath)) {
                    return false;
                }
                m_AttachFilter = null;
                if (p_objScanParams.m_objGetParams != null) {
                    m_AttachFilter = p_objScanParams.m_objGetParams.AttachFilter;
                }
                m_appVariables.m_strEdbPath = m_strEdbPath;
                // The thread-pool size from the request is stored for the helpers; Scan itself
                // starts no threads.
                m_appVariables.m_totalNumThreads = p_objScanParams.m_iNumOfThreadsInPool;
                objSysReader2 = new SysReader2CommanMethods();
                objScanObject = new scanObject();
                // Converts the requested object types into the scanObject flags (m_bMail,
                // m_bCalendar and so on) that decide which item types the walk emits.
                objSysReader2.GetScanObject(p_objScanParams.m_ObjScanObjectList, ref objScanObject);
                m_appVariables.m_oScanObject = objScanObject;
                objSysReader2 = null;
                // SAVE mode turns on EML writing for every mail the scan emits and ICS writing for
                // appointments.
                if (p_objScanParams.m_objMode == TORTEZA.MailExaminerCommon.Mode.SAVE) {
                    m_appVariables.m_generateEmlFile = true;
                }
                if (!string.IsNullOrEmpty(m_appVariables.m_strEdbPath)) {
                    FileInfo fInfo = new FileInfo(m_appVariables.m_strEdbPath);
                    // Integer division truncates to whole gibibytes, so a file counts as large
                    // only from 11 GiB: a 10.9 GiB file gives 10 and stays normal. In large mode,
                    // readFolderMessages drops each folder's cached rows after use.
                    long fileSize = fInfo.Length / 1024 / 1024 / 1024;
                    if (fileSize > 10) {
                        m_appVariables.m_bIsLargeFile = true;
                    }
                }
                if (p_objScanParams.m_objScanType == ScanType.ADVANCED) {
                    m_appVariables.m_bIsAdvanceScanInProgress = true;
                    m_appVariables.m_bIsAdvanceScan = true;
                    // The helper's progress reaches eGetPercentage through
                    // EdbEngine_UpdateScanStatus. The handler is added on each advanced Scan call.
                    m_appVariables.m_objHelper.updateScanStatus += new EdbHelper.ScanStatusUpdateHandler(EdbEngine_UpdateScanStatus);
                    Boolean bStatus = m_appVariables.m_objHelper.ProcessAdvanceScan();
                    if (bStatus) {
                        ObjectHolder.m_objLogFile.Info("Before folder operation in advance scan");
                        f_blnOperationSuccess = true;
                        // With the advanced flag set, readMailboxFolders first counts all folders
                        // and then reads each folder's items right after its folder event,
                        // reporting 50 to 100 percent.
                        readMailboxFolders(m_appVariables.isPublicFolderScan, true, false, null);
                        if (eGetPercentage != null) {
                            eGetPercentage(100);
                        }

                        System.GC.Collect();

                    }
                    else {
                        f_blnOperationSuccess = false;
                    }

                    // The in-progress flag is cleared after both success and failure, but not when
                    // an exception jumps to the catch.
                    m_appVariables.m_bIsAdvanceScanInProgress = false;
                }
                else {
                    EdbTable eTable = new EdbTable(m_appVariables);
                    eTable.m_strTableName = "MSysObjects";
                    eTable.m_i32RootPgNo = 4;
                    // Reads the catalog table from root page 4. The table-name checks that follow
                    // use m_hshTabNameMap after this read.
                    eTable.ReadTable(true);
                    if (eGetPercentage != null) {
                        eGetPercentage(40);
                    }

                    // A database with no Mailbox table is treated as a public store, and one that
                    // has it as a private store.
                    if (!m_appVariables.m_hshTabNameMap.ContainsKey("Mailbox")) {
                        m_appVariables.isPublicFolderScan = true;
                    }
                    else {
                        m_appVariables.isPublicFolderScan = false;
                    }

                    //Check for the database whether its public Folder or Private Folder
                    if (m_appVariables.isPublicFolderScan) {
                        EDBPublicFolder objPublicStore = new EDBPublicFolder(m_appVariables);
                        // The public store is kept under key 0, and GetAllMailBoxes,
                        // readMailboxFolders and getTotalFolderCount read it from that key.
                        m_appVariables.hshEDBPublicFolder[0] = objPublicStore;
                    }
                    //Process node for the private store , if the DB is not public folder
                    if (!m_appVariables.isPublicFolderScan) {
                        if (m_appVariables.m_hshTabNameMap.ContainsKey("Mailbox")) {
                            //Get the hashvalue for the Private tablename like 1-7
                            int i32TableNo = (int)m_appVariables.m_hshTabNameMap["Mailbox"];
                            if (m_appVariables.m_hshEDBTable.ContainsKey(i32TableNo)) {
                                EdbTable edbTable = (EdbTable)m_appVariables.m_hshEDBTable[i32TableNo];
                                // The hshMailbox count logged below is taken after this read.
                                edbTable.ReadTable(true);
                            }
                        }
                        else {
                            throw new EdbException(0xE0000033u, "Could find Mailbox repository");
                        }
                        if (m_appVariables.hshMailbox.Count == 0) {
                            ObjectHolder.m_objLogFile.Info("No Mailboxes found");
                        }
                        else {
                            ObjectHolder.m_objLogFile.Info("Mailboxes " + m_appVariables.hshMailbox.Count);
                        }
                    }
                    if (eGetPercentage != null) {
                        eGetPercentage(60);
                    }
                    //Process node at folder level
                    if (m_appVariables.m_hshTabNameMap.ContainsKey("Folders")) {
                        //Get the folder structure for all store and stores it
                        int i32TableNo = (int)m_appVariables.m_hshTabNameMap["Folders"];
                        if (m_appVariables.m_hshEDBTable.ContainsKey(i32TableNo)) {
                            EdbTable edbTable = (EdbTable)m_appVariables.m_hshEDBTable[i32TableNo];
                            // The Folders table is read here for all stores, before
                            // readMailboxFolders walks the folder maps.
                            edbTable.ReadTable(true);
                        }
                    }
                    else {
                        throw new EdbException(0xE0000065u, "Could find Folder repository");
                    }
                    // With the advanced flag false, no folder items are read, and mailbox events
                    // are raised because this is not a call from GetAllFolders.
                    readMailboxFolders(m_appVariables.isPublicFolderScan, false, false, null);
                    if (eGetPercentage != null) {
                        eGetPercentage(100);
                    }
                    f_blnOperationSuccess = true;
                }
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                f_blnOperationSuccess = false;
            }
            return f_blnOperationSuccess;
        }

        /// <summary>
        /// Walks each store's folder tree depth-first, setting FolderPath and raising a folder
        /// event for every folder before its children. A public store starts from two fixed root
        /// folder IDs (the IPM and non-IPM roots named in the log messages). A private store starts
        /// from each mailbox's top-level folders. With p_isDeserializeCall, mailbox events are
        /// skipped and only p_mailboxKey's mailbox is walked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void readMailboxFolders(bool p_isPublicStore, bool p_isAdvanceScan, bool p_isDeserializeCall, string p_mailboxKey) {
            EDBPublicFolder objPublicStore = null;
            TORTEZA.SysMessagingItems.Mailbox selectedPublicFolder = null;
            EdbFolder ipmObjFolder = null;
            EdbFolder nonIpmObjFolder = null;
            try {
                if (m_appVariables.isStopEventRaised) {
                    return;
                }
                // The total must be known before the first folder finishes, because every finished
                // folder divides by it to compute progress.
                if (p_isAdvanceScan) {
                    //Get the total number of folders(private + public) for progress bar calculation
                    getTotalFolderCount(p_isPublicStore);
                }

                if (p_isPublicStore) {
                    try {
                        objPublicStore = (EDBPublicFolder)m_appVariables.hshEDBPublicFolder[0];
                        if (objPublicStore != null) {
                            if (m_appVariables.isStopEventRaised) {
                                return;
                            }
                            // Skipped for GetAllFolders, which asks about a mailbox the caller
                            // already has.
                            if (!p_isDeserializeCall) {
                                if (eGetMailbox != null) {
                                    selectedPublicFolder = new Mailbox(new MailboxID(m_ReaderGuid.ToString(), objPublicStore.strPublicFolderId), objPublicStore.Name);
                                    selectedPublicFolder.m_isPublicStore = true;
                                    eGetMailbox(selectedPublicFolder);
                                }
                            }
                            // Both roots must exist; if either is missing, nothing under the
                            // public store is raised.
                            if (!objPublicStore.PublicFolders.Contains("0100000000000006")) {
                                ObjectHolder.m_objLogFile.Info("IPM Folder not found.");
                                return;
                            }
                            if (!objPublicStore.PublicFolders.Contains("0100000000000009")) {
                                ObjectHolder.m_objLogFile.Info("NON_IPM Folder not found.");
                                return;
                            }

                            ipmObjFolder = (EdbFolder)objPublicStore.PublicFolders["0100000000000006"];
                            // A path starts with two backslashes and the store name: a store named
                            // Public with root folder Top gives \\Public\Top, and its child Sub
                            // gives \\Public\Top\Sub.
                            ipmObjFolder.FolderPath = "\\\\" + objPublicStore.Name + "\\" + ipmObjFolder.strFolderName;
                            raiseFolderEvent(ipmObjFolder, objPublicStore.strPublicFolderId, objPublicStore.Name, objPublicStore.strPublicFolderId);
                            if (p_isAdvanceScan) {
                                readFoldersForAdvanceScan(ipmObjFolder);
                            }
                            // A root passes its own ID as the parent of its children, while the
                            // root itself is raised with the store ID as its parent.
                            addSubNodesForPublicFolders(ipmObjFolder.FolderPath, ref ipmObjFolder.alistSubFolderIds, ipmObjFolder.strFolderID, ref objPublicStore, p_isAdvanceScan);
                            nonIpmObjFolder = (EdbFolder)objPublicStore.PublicFolders["0100000000000009"];
                            nonIpmObjFolder.FolderPath = "\\\\" + objPublicStore.Name + "\\" + nonIpmObjFolder.strFolderName;
                            // The non-IPM root is raised only after the whole IPM subtree has been
                            // walked.
                            raiseFolderEvent(nonIpmObjFolder, objPublicStore.strPublicFolderId, objPublicStore.Name, objPublicStore.strPublicFolderId);
                            if (p_isAdvanceScan) {
                                readFoldersForAdvanceScan(nonIpmObjFolder);
                            }
                            addSubNodesForPublicFolders(nonIpmObjFolder.FolderPath, ref nonIpmObjFolder.alistSubFolderIds, nonIpmObjFolder.strFolderID, ref objPublicStore, p_isAdvanceScan);
                        }
                    }
                    catch (Exception ex_general) {
                        ObjectHolder.m_objLogFile.Error(ex_general.Message);
                        ObjectHolder.m_objLogFile.Error(ex_general.StackTrace.ToString());
                    }
                }
                else {
                    if (!p_isDeserializeCall) {
                        foreach (string item in m_appVariables.hshMailbox.Keys) {
                            readPrivateStoreMailbox(item, p_isAdvanceScan, p_isDeserializeCall);
                        }
                    }
                    else {
                        // Only the requested mailbox is walked. A key not in hshMailbox throws
                        // inside readPrivateStoreMailbox, and the error is logged there.
                        readPrivateStoreMailbox(p_mailboxKey, p_isAdvanceScan, p_isDeserializeCall);
                    }
                }
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally {
                selectedPublicFolder = null;
                objPublicStore = null;
                ipmObjFolder = null;
                nonIpmObjFolder = null;
            }
        }
        /// <summary>
        /// Raises one private mailbox and walks its folder tree. A mailbox whose name contains "/o"
        /// is skipped for both the event and the walk. A name containing a NUL character has its
        /// last character dropped before trimming, so a name ending in one NUL loses it. A
        /// top-level ID listed without a matching folder is skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void readPrivateStoreMailbox(string key, bool p_isAdvanceScan, bool p_isDeserializeCall) {
            try {
                string strMailboxName;
                EdbMailbox selectedMailbox = (EdbMailbox)m_appVariables.hshMailbox[key];
                if (m_appVariables.isStopEventRaised) {
                    return;
                }
                if (!p_isDeserializeCall) {
                    if (eGetMailbox != null) {
                        // Any name that contains "/ou" also contains "/o", so the first test alone
                        // decides.
                        if (!selectedMailbox.strMailBoxName.Contains("/o") && !selectedMailbox.strMailBoxName.Contains("/ou")) {
                            TORTEZA.SysMessagingItems.Mailbox objMailbox = new Mailbox(new MailboxID(m_ReaderGuid.ToString(), selectedMailbox.strMailBoxId), selectedMailbox.strMailBoxName);
                            eGetMailbox(objMailbox);
                        }
                    }
                }
                if (selectedMailbox.strMailBoxName.Contains("\0")) {
                    strMailboxName = selectedMailbox.strMailBoxName.Remove(selectedMailbox.strMailBoxName.Length - 1);
                }
                else {
                    strMailboxName = selectedMailbox.strMailBoxName;
                }
                strMailboxName = strMailboxName.Trim();
                if (!strMailboxName.Contains("/o") && !strMailboxName.Contains("/ou")) {
                    if (selectedMailbox.alistSubFolderIds.Count != 0) {
                        for (int index = 0; index < selectedMailbox.alistSubFolderIds.Count; index++) {
                            EdbFolder newEdbFolder = (EdbFolder)selectedMailbox.MailBoxFolders[selectedMailbox.alistSubFolderIds[index].ToString()];
                            if (newEdbFolder != null) {
                                newEdbFolder.FolderPath = "\\\\" + strMailboxName + "\\" + newEdbFolder.strFolderName;
                                // The event gets the raw stored name, not the cleaned one, and
                                // top-level folders get the mailbox ID as their parent.
                                raiseFolderEvent(newEdbFolder, selectedMailbox.strMailBoxId, selectedMailbox.strMailBoxName, selectedMailbox.strMailBoxId);
                                if (p_isAdvanceScan) {
                                    readFoldersForAdvanceScan(newEdbFolder);
                                }
                                addSubNodes(newEdbFolder.FolderPath, ref newEdbFolder.alistSubFolderIds, strMailboxName, newEdbFolder.strFolderID, ref selectedMailbox, p_isAdvanceScan);
                            }
                        }
                    }
                }
            }
            catch (Exception ex_general) {
                ObjectHolder.m_objLogFile.Error(ex_general.Message);
                ObjectHolder.m_objLogFile.Error(ex_general.StackTrace.ToString());
            }
        }
        /// <summary>
        /// Counts folders for progress without raising events: the two public roots plus all their
        /// descendants, or each mailbox's top-level folders plus their descendants. The counts are
        /// added to m_totalFoldersInEDB, and every error is swallowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void getTotalFolderCount(bool p_isPublicStore) {
            try {
                if (p_isPublicStore) {
                    try {
                        EDBPublicFolder objPublicStore = (EDBPublicFolder)m_appVariables.hshEDBPublicFolder[0];
                        if (objPublicStore != null) {
                            if (!objPublicStore.PublicFolders.Contains("0100000000000006")) {
                                return;
                            }
                            if (!objPublicStore.PublicFolders.Contains("0100000000000009")) {
                                return;
                            }
                            EdbFolder ipmObjFolder = (EdbFolder)objPublicStore.PublicFolders["0100000000000006"];
                            EdbFolder nonIpmObjFolder = (EdbFolder)objPublicStore.PublicFolders["0100000000000009"];
                            // The two public roots count as one folder each.
                            m_totalFoldersInEDB++;
                            m_totalFoldersInEDB++;
                            addSubNodesForPublicFolders(ref ipmObjFolder.alistSubFolderIds, ref objPublicStore);
                            addSubNodesForPublicFolders(ref nonIpmObjFolder.alistSubFolderIds, ref objPublicStore);
                        }
                    }
                    catch {
                    }
                }
                else {

                    foreach (string key in m_appVariables.hshMailbox.Keys) {
                        if (m_appVariables.isStopEventRaised) {
                            break;
                        }
                        EdbMailbox selectedMailbox = (EdbMailbox)m_appVariables.hshMailbox[key];
                        try {
                            if (selectedMailbox.alistSubFolderIds.Count != 0) {
                                for (int index = 0; index < selectedMailbox.alistSubFolderIds.Count; index++) {
                                    EdbFolder newEdbFolder = (EdbFolder)selectedMailbox.MailBoxFolders[selectedMailbox.alistSubFolderIds[index].ToString()];
                                    if (newEdbFolder != null) {
                                        m_totalFoldersInEDB++;
                                        addSubNodes(ref newEdbFolder.alistSubFolderIds, ref selectedMailbox);
                                    }
                                }
                            }
                        }
                        catch {
                        }
                    }
                }
            }
            catch {

            }

        }

        /// <summary>
        /// Recursively counts the descendants of a public folder. A child is counted only when its
        /// ID's string form is found in PublicFolders. The try inside the loop means a failing
        /// child skips only itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addSubNodesForPublicFolders(ref ArrayList p_alistSubNodeIds, ref EDBPublicFolder p_objMailbox) {
            for (int index = 0; index < p_alistSubNodeIds.Count; index++) {
                try {
                    if (m_appVariables.isStopEventRaised) {
                        break;
                    }
                    if (p_objMailbox.PublicFolders.Contains(p_alistSubNodeIds[index].ToString())) {
                        EdbFolder newEdbFolder = (EdbFolder)p_objMailbox.PublicFolders[p_alistSubNodeIds[index]];
                        if (newEdbFolder != null) {
                            m_totalFoldersInEDB++;
                            if (newEdbFolder.alistSubFolderIds.Count != 0) {
                                addSubNodesForPublicFolders(ref newEdbFolder.alistSubFolderIds, ref p_objMailbox);
                            }
                        }
                    }
                }
                catch {
                }
            }
        }
        /// <summary>
        /// The private-store form of the counting walk. Here the try wraps the whole loop, so an
        /// exception stops the remaining siblings at that level, while the parent level, with its
        /// own try, goes on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addSubNodes(ref ArrayList p_alistSubNodeIds, ref EdbMailbox p_objMailbox) {
            try {
                for (int index = 0; index < p_alistSubNodeIds.Count; index++) {
                    if (m_appVariables.isStopEventRaised) {
                        break;
                    }
                    if (p_objMailbox.MailBoxFolders.Contains(p_alistSubNodeIds[index].ToString())) {
                        EdbFolder newEdbFolder = (EdbFolder)p_objMailbox.MailBoxFolders[p_alistSubNodeIds[index]];
                        if (newEdbFolder != null) {
                            m_totalFoldersInEDB++;
                            if (newEdbFolder.alistSubFolderIds.Count != 0) {
                                addSubNodes(ref newEdbFolder.alistSubFolderIds, ref p_objMailbox);
                            }
                        }
                    }
                }
            }
            catch {
            }
        }
        /// <summary>
        /// Raises a folder event for each existing child of a public folder, builds its path by
        /// appending the child's name to p_currentFolderPath, and recurses at once. A folder's
        /// whole subtree is therefore raised before its next sibling. With p_isAdvanceScan, each
        /// folder's items are read right after its event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addSubNodesForPublicFolders(string p_currentFolderPath, ref ArrayList p_alistSubNodeIds, string p_parentFolderId, ref EDBPublicFolder p_objMailbox, bool p_isAdvanceScan) {
            for (int index = 0; index < p_alistSubNodeIds.Count; index++) {
                try {
                    if (m_appVariables.isStopEventRaised) {
                        break;
                    }
                    if (p_objMailbox.PublicFolders.Contains(p_alistSubNodeIds[index].ToString())) {
                        EdbFolder newEdbFolder = (EdbFolder)p_objMailbox.PublicFolders[p_alistSubNodeIds[index]];
                        if (newEdbFolder != null) {
                            newEdbFolder.FolderPath = p_currentFolderPath + "\\" + newEdbFolder.strFolderName;
                            raiseFolderEvent(newEdbFolder, p_objMailbox.strPublicFolderId, p_objMailbox.Name, p_parentFolderId);
                            if (p_isAdvanceScan) {
                                readFoldersForAdvanceScan(newEdbFolder);
                            }
                            if (newEdbFolder.alistSubFolderIds.Count != 0) {
                                addSubNodesForPublicFolders(newEdbFolder.FolderPath, ref newEdbFolder.alistSubFolderIds, newEdbFolder.strFolderID, ref p_objMailbox, p_isAdvanceScan);
                            }
                        }
                    }
                }
                catch (Exception ex) {
                    ObjectHolder.m_objLogFile.Error(ex.Message);
                    ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                }
            }

        }
        /// <summary>
        /// The private-store form of the same depth-first walk. mailBoxName is only passed down the
        /// recursion, while the event uses the mailbox's stored name. As in the counting form, the
        /// try wraps the whole loop.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addSubNodes(string p_currentFolderPath, ref ArrayList p_alistSubNodeIds, string mailBoxName, string p_parentFolderId, ref EdbMailbox p_objMailbox, bool p_isAdvanceScan) {
            try {
                for (int index = 0; index < p_alistSubNodeIds.Count; index++) {
                    if (m_appVariables.isStopEventRaised) {
                        break;
                    }
                    if (p_objMailbox.MailBoxFolders.Contains(p_alistSubNodeIds[index].ToString())) {
                        EdbFolder newEdbFolder = (EdbFolder)p_objMailbox.MailBoxFolders[p_alistSubNodeIds[index]];
                        if (newEdbFolder != null) {
                            newEdbFolder.FolderPath = p_currentFolderPath + "\\" + newEdbFolder.strFolderName;
                            raiseFolderEvent(newEdbFolder, p_objMailbox.strMailBoxId, p_objMailbox.strMailBoxName, p_parentFolderId);
                            if (p_isAdvanceScan) {
                                readFoldersForAdvanceScan(newEdbFolder);
                            }
                            if (newEdbFolder.alistSubFolderIds.Count != 0) {
                                addSubNodes(newEdbFolder.FolderPath, ref newEdbFolder.alistSubFolderIds, mailBoxName, newEdbFolder.strFolderID, ref p_objMailbox, p_isAdvanceScan);
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }
        /// <summary>
        /// Reads and emits all items of one folder during the advanced scan, then raises
        /// eFolderItemsCompletion and a progress update. Unlike raiseFolderEvent, a container class
        /// not listed here gives the Invalid folder type in the completion ID.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void readFoldersForAdvanceScan(EdbFolder p_edbFolder) {
            ThreadParams tp = null;
            uint intFolderItemsCnt = 0;
            try {
                if (p_edbFolder != null) {
                    try {
                        tp = new ThreadParams(p_edbFolder);
                        intFolderItemsCnt = readFolderMessages(tp);
                        ClsFolderCompletion folderCompletion = new ClsFolderCompletion();
                        // The completion ID is built from the folder's own mailbox and folder IDs.
                        folderCompletion.m_objFolderID = new FolderID(m_ReaderGuid.ToString(), p_edbFolder.strMailboxId, p_edbFolder.strFolderID);
                        folderCompletion.m_uiFolderItemsCnt = intFolderItemsCnt;
                        var folderId = folderCompletion.m_objFolderID as FolderID;
                        switch (p_edbFolder.strContainerClass) {
                            case "IPF.Appointment":
                                folderId.m_FolderType = (int)FolderType.Calendar;
                                break;
                            case "IPF.Contact":
                                folderId.m_FolderType = (int)FolderType.Contact;
                                break;
                            case "IPF.Journal":
                                folderId.m_FolderType = (int)FolderType.Journal;
                                break;
                            case "IPF.StickyNote":
                                folderId.m_FolderType = (int)FolderType.Note;
                                break;
                            case "IPF.Task":
                                folderId.m_FolderType = (int)FolderType.Task;
                                break;
                            case "IPF.Note":
                                folderId.m_FolderType = (int)FolderType.Mail;
                                break;
                            default:
                                folderId.m_FolderType = (int)FolderType.Invalid;
                                break;
                        }
                        if (eFolderItemsCompletion != null) {
                            eFolderItemsCompletion(folderCompletion);
                        }
                        m_currentFolderCountInEDB++;
                        // Progress runs from 50 to 100 in integer math: with 12 folders in total,
                        // the third finished folder gives 3*50/12 = 12, so 62 is reported.
                        int intPer = ((m_currentFolderCountInEDB * 50) / m_totalFoldersInEDB);
                        if (eGetPercentage != null) {
                            eGetPercentage(50 + intPer);
                        }
                    }
                    catch (Exception ex_general) {
                        ObjectHolder.m_objLogFile.Error(ex_general.Message);
                        ObjectHolder.m_objLogFile.Error(ex_general.StackTrace.ToString());
                    }
                }
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally {
                tp = null;
            }
        }
        /// <summary>
        /// Builds a Folder object for a walked EdbFolder and raises eGetFolder with it. Nothing is
        /// built without a handler or once stop is raised. The container class sets both the
        /// folder's type and the type held in its ID; IPF.Note and unknown classes both become
        /// Mail.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void raiseFolderEvent(EdbFolder p_edbFolder, string p_mailboxID, string p_mailboxName, string p_parentFolderId) {
            TORTEZA.SysMessagingItems.Folder objFolder = null;
            try {
                if (m_appVariables.isStopEventRaised) {
                    return;
                }
                if (eGetFolder != null) {
                    var guid = m_ReaderGuid;
                    objFolder = new TORTEZA.SysMessagingItems.Folder(new FolderID(guid.ToString(), p_mailboxID, p_edbFolder.strFolderID), p_mailboxName, p_parentFolderId, p_edbFolder.strFolderName, p_edbFolder.IsSystemFolder);
                    objFolder.m_folderPath = p_edbFolder.FolderPath;

                    switch (p_edbFolder.strContainerClass) {
                        case "IPF.Appointment":
                            objFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.Calendar;
                            objFolder.m_objFolderID.m_FolderType = (int)FolderType.Calendar;
                            break;
                        case "IPF.Contact":
                            objFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.Contact;
                            objFolder.m_objFolderID.m_FolderType = (int)FolderType.Contact;
                            break;
                        case "IPF.Journal":
                            objFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.Journal;
                            objFolder.m_objFolderID.m_FolderType = (int)FolderType.Journal;
                            break;
                        case "IPF.StickyNote":
                            objFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.Note;
                            objFolder.m_objFolderID.m_FolderType = (int)FolderType.Note;
                            break;
                        case "IPF.Task":
                            objFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.Task;
                            objFolder.m_objFolderID.m_FolderType = (int)FolderType.Task;
                            break;
                        case "IPF.Note":
                            objFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.Mail;
                            objFolder.m_objFolderID.m_FolderType = (int)FolderType.Mail;
                            break;
                        default:
                            objFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.Mail;
                            objFolder.m_objFolderID.m_FolderType = (int)FolderType.Mail;
                            break;
                    }
                    eGetFolder(objFolder);
                }
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally {
                objFolder = null;
            }

        }

        /// <summary>
        /// Passes a folder object that is already built on to eGetFolder; unlike the mailbox
        /// forwarder below, it ignores the stop flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void f_objFolderTab_eGetFolder(object p_obj) {
            try {
                if (this.eGetFolder != null) {
                    this.eGetFolder(p_obj);
                }
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }

        }

        /// <summary>
        /// Passes a mailbox object on to eGetMailbox unless stop has been raised.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void f_objMailboxTab_eGetMailbox(object p_obj) {
            try {
                if (m_appVariables.isStopEventRaised) {
                    return;
                }
                if (this.eGetMailbox != null) {
                    this.eGetMailbox(p_obj);
                }
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }

        }

        /// <summary>
        /// Receives the helper's progress during the advanced scan. Exceptions from the progress
        /// handler are swallowed here and do not reach the helper.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void EdbEngine_UpdateScanStatus(int p_intPer) {
            try {
                if (eGetPercentage != null) {
                    eGetPercentage(p_intPer);
                }
            }
            catch {

            }
        }
        /// <summary>
        /// Item events for each type. The scan path raises each one only when its scanObject flag
        /// is set, while the GetXxxList methods raise them for every item they load.
        /// </summary>
        public event CalendarFound eventCalendarFound;
        public event ContactFound eventContactFound;
        public event TaskFound eventTaskFound;
        public event NoteFound eventNoteFound;
        public event JournalFound eventJournalFound;

        /// <summary>
        /// Stamps a scanned journal item with a new JournalID and its folder path, sets the ID's
        /// folder type from the container class, and raises eventJournalFound if journals are in
        /// the scan object. Without a handler the item keeps its earlier ID, because the stamping
        /// happens only inside the handler check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void raiseJournalEvent(string p_mailboxID, string p_folderId, string p_messageID, JournalItem p_JournalItem, string p_folderPath, string p_containerClass) {
            try {
                if (m_appVariables.isStopEventRaised) {
                    return;
                }
                if (eventJournalFound != null) {
                    p_JournalItem.Journal_ID = new JournalID(m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_JournalItem.FolderPath = p_folderPath;
                    FolderID folderId = p_JournalItem.Journal_ID.m_objFolderID as FolderID;
                    SetFolderTypeInFolderID(ref folderId, p_containerClass);
                    if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bJournal && eventJournalFound != null) {
                        eventJournalFound(p_JournalItem);
                    }
                }
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }

        }
        /// <summary>
        /// The note form of raiseJournalEvent: a new NoteID and folder path, then eventNoteFound if
        /// m_bNote is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void raiseNoteEvent(string p_mailboxID, string p_folderId, string p_messageID, NoteItem p_NoteItem, string p_folderPath, string p_containerClass) {
            try {
                if (m_appVariables.isStopEventRaised) {
                    return;
                }

                if (eventNoteFound != null) {
                    p_NoteItem.Note_ID = new NoteID(m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_NoteItem.FolderPath = p_folderPath;
                    FolderID folderId = p_NoteItem.Note_ID.m_objFolderID as FolderID;
                    SetFolderTypeInFolderID(ref folderId, p_containerClass);
                    if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bNote && eventNoteFound != null) {
                        eventNoteFound(p_NoteItem);
                    }
                }
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }

        }

        /// <summary>
        /// The task form of raiseJournalEvent: a new TaskID and folder path, then eventTaskFound if
        /// m_bTask is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void raiseTaskEvent(string p_mailboxID, string p_folderId, string p_messageID, TaskItem p_TaskItem, string p_folderPath, string p_containerClass) {
            try {
                if (m_appVariables.isStopEventRaised) {
                    return;
                }
                if (eventTaskFound != null) {
                    p_TaskItem.Task_ID = new TaskID(m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_TaskItem.FolderPath = p_folderPath;
                    FolderID folderId = p_TaskItem.Task_ID.m_objFolderID as FolderID;
                    SetFolderTypeInFolderID(ref folderId, p_containerClass);
                    if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bTask && eventTaskFound != null) {
                        eventTaskFound(p_TaskItem);
                    }
                }
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }

        }

        /// <summary>
        /// The appointment form of raiseJournalEvent: a new AppointmentID and folder path, then
        /// eventCalendarFound if m_bCalendar is set. Any ICS file has already been written by
        /// processCalendar.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void raiseCalendarEvent(string p_mailboxID, string p_folderId, string p_messageID, AppointmentItem p_CalItem, string p_folderPath, string p_containerClass) {
            try {
                if (m_appVariables.isStopEventRaised) {
                    return;
                }
                if (eventCalendarFound != null) {
                    p_CalItem.Appointment_ID = new AppointmentID(m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_CalItem.FolderPath = p_folderPath;
                    FolderID folderId = p_CalItem.Appointment_ID.m_objFolderID as FolderID;
                    SetFolderTypeInFolderID(ref folderId, p_containerClass);
                    if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bCalendar && eventCalendarFound != null) {
                        eventCalendarFound(p_CalItem);
                    }
                }
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// The contact form of raiseJournalEvent: a new ContactID and folder path, then
        /// eventContactFound if m_bContact is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void raiseContactEvent(string p_mailboxID, string p_folderId, string p_messageID, ContactItem p_ContactItem, string p_folderPath, string p_containerClass) {
            try {
                if (m_appVariables.isStopEventRaised) {
                    return;
                }
                if (eventContactFound != null) {
                    p_ContactItem.Contact_ID = new ContactID(m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_ContactItem.FoldePath = p_folderPath;
                    FolderID folderId = p_ContactItem.Contact_ID.m_objFolderID as FolderID;
                    SetFolderTypeInFolderID(ref folderId, p_containerClass);
                    if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bContact && eventContactFound != null) {
                        eventContactFound(p_ContactItem);
                    }

                }
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }
        /// <summary>
        /// The distribution-list form of raiseJournalEvent: a new DistributionListID and folder
        /// path, then eventDistListFound if m_bDistList is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void raiseDistListEvent(string p_mailboxID, string p_folderId, string p_messageID, DistListItem p_ContactItem, string p_folderPath, string p_containerClass) {
            try {
                if (m_appVariables.isStopEventRaised) {
                    return;
                }
                if (eventDistListFound != null) {
                    p_ContactItem.DistList_ID = new DistributionListID(m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_ContactItem.FolderPath = p_folderPath;
                    FolderID folderId = p_ContactItem.DistList_ID.m_objFolderID as FolderID;
                    SetFolderTypeInFolderID(ref folderId, p_containerClass);
                    if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bDistList && eventDistListFound != null) {
                        eventDistListFound(p_ContactItem);
                    }
                }
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }

        }
        /// <summary>
        /// Finishes a scanned mail and raises eGetMail. When EML writing is on, the mail is first
        /// written to p_emlFilePath; then its ID, EML path, folder path, folder type and MD5 are
        /// set. The event needs mail in the scan object. With bIsEmailFilter set, the mail is
        /// raised only if applyFilter accepts it; a filter error is logged and the mail is not
        /// raised.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void raiseEmailEvent(string p_mailboxID, string p_folderId, string p_messageID, TORTEZA.SysMessagingItems.Mail p_emailItem
                                        , string p_emlFilePath, string p_folderPath, string p_containerClass, GetParams p_objGetParams) {
            MailManipulator manipulator = null;
            SysReader2CommanMethods objSysReader2 = null;
            bool p_isObjectValid = false;
            try {
                if (m_appVariables.isStopEventRaised) {
                    return;
                }
                if (p_emailItem != null) {
                    if (m_appVariables.m_generateEmlFile) {
                        manipulator = new MailManipulator();
                        if (p_emailItem != null)
                            manipulator.convertEmailItemToEml(ref p_emailItem, p_emlFilePath, m_strDestFolderPath);
                    }
                    p_emailItem.m_objMailID = new MailID(m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_emailItem.m_strEMLFilePath = p_emlFilePath;
                    p_emailItem.m_strFolderPath = p_folderPath;
                    FolderID folderId = p_emailItem.m_objMail_ID.m_objFolderID as FolderID;
                    SetFolderTypeInFolderID(ref folderId, p_containerClass);
                    manipulator = new MailManipulator();
                    if (p_emailItem != null)
                        p_emailItem.MD5 = manipulator.GetMD5Value(p_emailItem);
                    manipulator = null;
                    // Without mail in the scan object, the mail is still finished (EML, ID, MD5)
                    // but not raised.
                    if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bMail) {
                        if (p_objGetParams != null && p_objGetParams.ObjectFilter != null) {
                            try {
                                // Other object filters without bIsEmailFilter fall through to the
                                // plain raise below.
                                if (p_emailItem != null && p_objGetParams != null && p_objGetParams.ObjectFilter != null && p_objGetParams.ObjectFilter.bIsEmailFilter) {
                                    objSysReader2 = new SysReader2CommanMethods();
                                    objSysReader2.applyFilter(ref p_isObjectValid, p_objGetParams, p_emailItem, MailItemType.Mail);
                                    if (p_isObjectValid) {
                                        if (eGetMail != null)
                                            eGetMail(p_emailItem);
                                    }
                                    return;
                                }
                                if (eGetMail != null)
                                    eGetMail(p_emailItem);
                            }
                            catch (Exception ex_main) {
                                ObjectHolder.m_objLogFile.Error(ex_main.Message + "[GetMail:ApplyFilter]");
                                ObjectHolder.m_objLogFile.Error(ex_main.StackTrace.ToString());
                            }
                            finally {
                                objSysReader2 = null;
                            }
                        }
                        else {
                            if (eGetMail != null)
                                eGetMail(p_emailItem);
                        }
                    }
                }
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Maps a container class to a folder type; IPF.Note and every class not listed give Mail.
        /// A null FolderID throws on the assignment, and the error is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetFolderTypeInFolderID(ref FolderID p_objFolderID, string p_containerClass) {
            try {
                switch (p_containerClass) {
                    case "IPF.Appointment":
                        p_objFolderID.m_FolderType = (int)FolderType.Calendar;
                        break;
                    case "IPF.Contact":
                        p_objFolderID.m_FolderType = (int)FolderType.Contact;
                        break;
                    case "IPF.Journal":
                        p_objFolderID.m_FolderType = (int)FolderType.Journal;
                        break;
                    case "IPF.StickyNote":
                        p_objFolderID.m_FolderType = (int)FolderType.Note;
                        break;
                    case "IPF.Task":
                        p_objFolderID.m_FolderType = (int)FolderType.Task;
                        break;
                    default:
                        p_objFolderID.m_FolderType = (int)FolderType.Mail;
                        break;
                }
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Reads a folder's items live and emits each one through the matching process method,
        /// returning how many were emitted. The folder's container class picks the item type, and
        /// that type's scanObject flag must be set. An unknown class emits nothing, and an empty
        /// class treats every row as mail. An error on one row is logged and the loop moves on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private uint readFolderMessages(object p_threadDataObject) {
            uint locIntMsgCount = 0;
            ThreadParams p_threadData = (ThreadParams)p_threadDataObject;
            EdbFolder p_folder = p_threadData.edbFolder;
            GetParams p_objGetParams = p_threadData.objGetParams;
            if (p_folder != null) {
                if (m_appVariables.isStopEventRaised) {
                    return locIntMsgCount;
                }
                // The folder's GetFolderItems supplies the rows; a null table gives 0 items.
                DataTable messagesFound = p_folder.GetFolderItems();
                bool blnMessageFetched = false;
                if (messagesFound != null && messagesFound.Rows != null) {
                    foreach (DataRow item in messagesFound.Rows) {
                        blnMessageFetched = false;
                        try {
                            if (m_appVariables.isStopEventRaised) {
                                break;
                            }
                            object[] arrRowItems = item.ItemArray;
                            // Column 0 holds the item ID; a row whose ID is null or empty is
                            // skipped without being counted.
                            if (arrRowItems[0] != null && !string.IsNullOrEmpty(arrRowItems[0].ToString())) {
                                if (!string.IsNullOrEmpty(p_folder.strContainerClass)) {
                                    switch (p_folder.strContainerClass) {
                                        case "IPF.Note":
                                            if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bMail) {
                                                blnMessageFetched = processMail(p_folder, arrRowItems, p_objGetParams);
                                                if (!blnMessageFetched) {
                                                    continue;
                                                }
                                                locIntMsgCount++;
                                            }
                                            break;
                                        case "IPF.Appointment":
                                            if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bCalendar) {
                                                blnMessageFetched = processCalendar(p_folder, arrRowItems);
                                                if (!blnMessageFetched) {
                                                    continue;
                                                }
                                                locIntMsgCount++;
                                            }
                                            break;
                                        case "IPF.Contact":
                                            if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bContact) {
                                                blnMessageFetched = processContact(p_folder, arrRowItems);
                                                if (!blnMessageFetched) {
                                                    continue;
                                                }
                                                locIntMsgCount++;
                                            }
                                            break;
                                        case "IPF.StickyNote":
                                            if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bNote) {
                                                blnMessageFetched = processStickyNote(p_folder, arrRowItems);
                                                if (!blnMessageFetched) {
                                                    continue;
                                                }
                                                locIntMsgCount++;
                                            }
                                            break;
                                        case "IPF.Journal":
                                            if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bJournal) {
                                                blnMessageFetched = processJournal(p_folder, arrRowItems);
                                                if (!blnMessageFetched) {
                                                    continue;
                                                }
                                                locIntMsgCount++;
                                            }
                                            break;
                                        case "IPF.Task":
                                            if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bTask) {
                                                blnMessageFetched = processTask(p_folder, arrRowItems);
                                                if (!blnMessageFetched) {
                                                    continue;
                                                }
                                                locIntMsgCount++;
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                }
                                else {
                                    // A folder without a container class is read as mail, and the
                                    // count rises only for mails that were actually emitted.
                                    if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bMail) {
                                        blnMessageFetched = processMail(p_folder, arrRowItems, p_objGetParams);
                                        if (blnMessageFetched) {
                                            locIntMsgCount++;
                                        }
                                    }
                                }

                            }
                            arrRowItems = null;
                        }
                        catch (Exception ex_convert) {
                            ObjectHolder.m_objLogFile.Error(ex_convert.Message);
                            ObjectHolder.m_objLogFile.Error(ex_convert.StackTrace.ToString());
                            continue;
                        }
                    }
                }
                // In large-file mode the folder's cached rows are emptied and released after the
                // read, so a later getFolder on this folder takes the live-read path again.
                if (m_appVariables.m_bIsLargeFile && p_folder.m_dtabItems != null) {
                    p_folder.m_dtabItems.Rows.Clear();
                    p_folder.m_dtabItems = null;
                }
            }
            return locIntMsgCount;
        }



        /// <summary>
        /// Builds one journal item from a folder row and emits it. Embedded attachments are
        /// unwrapped and attachment events raised with the current m_AttachFilter;
        /// raiseGenericMsgEvent then raises the item event and records the item's offset. Returns
        /// true only after the item reached raiseGenericMsgEvent; stop, a failed build or an error
        /// gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool processJournal(EdbFolder p_edbFolder, object[] p_itemArray) {
            bool blnMessageFetched = false;
            TORTEZA.SysMessagingItems.GenericMessageItem l_genericItem = null;
            EdbMessageOffset fMailOffset = null;
            ArrayList attachOffsetList = null;
            try {
                if (p_edbFolder.GetJournal(p_itemArray, out l_genericItem, out fMailOffset, out attachOffsetList)) {
                    if (m_appVariables.isStopEventRaised) {
                        return false;
                    }
                    if (l_genericItem != null) {
                        checkEmbededAttachment(ref l_genericItem);
                    }
                    if (attachOffsetList != null) {
                        raiseAttachmentEventObj(l_genericItem, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), attachOffsetList, IPMClassType.JOURNAL, m_AttachFilter);
                    }
                    if (m_appVariables.isStopEventRaised) {
                        return false;
                    }
                    raiseGenericMsgEvent(p_edbFolder, p_itemArray, string.Empty, l_genericItem,fMailOffset,null);
                    blnMessageFetched = true;
                }
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return blnMessageFetched;
        }


        /// <summary>
        /// The note form of processJournal, built with GetNote and tagged NOTE on its attachments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool processStickyNote(EdbFolder p_edbFolder, object[] p_itemArray) {
            bool blnMessageFetched = false;
            TORTEZA.SysMessagingItems.GenericMessageItem l_genericItem = null;
            EdbMessageOffset fMailOffset = null;
            ArrayList attachOffsetList = null;
            try {
                if (p_edbFolder.GetNote(p_itemArray, out l_genericItem, out fMailOffset, out attachOffsetList)) {
                    if (m_appVariables.isStopEventRaised) {
                        return false;
                    }
                    if (l_genericItem != null) {
                        checkEmbededAttachment(ref l_genericItem);
                    }
                    if (attachOffsetList != null) {
                        raiseAttachmentEventObj(l_genericItem, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), attachOffsetList, IPMClassType.NOTE, m_AttachFilter);
                    }
                    if (m_appVariables.isStopEventRaised) {
                        return false;
                    }
                    raiseGenericMsgEvent(p_edbFolder, p_itemArray, string.Empty, l_genericItem, fMailOffset, null);
                    blnMessageFetched = true;
                }
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return blnMessageFetched;
        }

        /// <summary>
        /// The task form of processJournal, built with GetTask and tagged TASK on its attachments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool processTask(EdbFolder p_edbFolder, object[] p_itemArray) {
            bool blnMessageFetched = false;
            TORTEZA.SysMessagingItems.GenericMessageItem l_genericItem = null;
            EdbMessageOffset fMailOffset = null;
            ArrayList attachOffsetList = null;
            try {
                if (p_edbFolder.GetTask(p_itemArray, out l_genericItem, out fMailOffset, out attachOffsetList)) {
                    if (m_appVariables.isStopEventRaised) {
                        return false;
                    }
                    if (l_genericItem != null) {
                        checkEmbededAttachment(ref l_genericItem);
                    }
                    if (attachOffsetList != null) {
                        raiseAttachmentEventObj(l_genericItem, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), attachOffsetList, IPMClassType.TASK, m_AttachFilter);
                    }
                    if (m_appVariables.isStopEventRaised) {
                        return false;
                    }

                    raiseGenericMsgEvent(p_edbFolder, p_itemArray, string.Empty, l_genericItem, fMailOffset, null);
                    blnMessageFetched = true;
                }
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return blnMessageFetched;
        }

        /// <summary>
        /// The calendar form of processJournal, with one extra step: when EML writing is on, an ICS
        /// file for the appointment is written to the destination folder before the attachment
        /// events.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool processCalendar(EdbFolder p_edbFolder, object[] p_itemArray) {
            bool blnMessageFetched = false;
            TORTEZA.SysMessagingItems.GenericMessageItem l_genericItem = null;
            EdbMessageOffset fMailOffset = null;
            ArrayList attachOffsetList = null;
            try {
                if (p_edbFolder.GetCalendar(p_itemArray, out l_genericItem, out fMailOffset, out attachOffsetList)) {
                    if (m_appVariables.isStopEventRaised) {
                        return false;
                    }

                    AppointmentItem appItem = l_genericItem as AppointmentItem;
                    if (l_genericItem != null) {
                        checkEmbededAttachment(ref l_genericItem);
                    }
                    if (m_appVariables.m_generateEmlFile && appItem != null) {
                        SysReader2CommanMethods objSysReader2 = new SysReader2CommanMethods();
                        objSysReader2.CreateIcsFile(ref appItem, m_strDestFolderPath);
                        objSysReader2 = null;
                    }

                    if (attachOffsetList != null) {
                        raiseAttachmentEventObj(l_genericItem, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), attachOffsetList, IPMClassType.APPOINTMENT, m_AttachFilter);
                    }
                    if (m_appVariables.isStopEventRaised) {
                        return false;
                    }
                    raiseGenericMsgEvent(p_edbFolder, p_itemArray, string.Empty, l_genericItem,fMailOffset,null);
                    blnMessageFetched = true;
                }
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return blnMessageFetched;
        }

        /// <summary>
        /// The contact form of processJournal. If GetContact returns a DistListItem,
        /// raiseGenericMsgEvent sends it on to raiseDistListEvent instead of raiseContactEvent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool processContact(EdbFolder p_edbFolder, object[] p_itemArray) {
            bool blnMessageFetched = false;
            TORTEZA.SysMessagingItems.GenericMessageItem l_genericItem = null;
            EdbMessageOffset fMailOffset = null;
            ArrayList attachOffsetList = null;
            try {
                if (p_edbFolder.GetContact(p_itemArray, out l_genericItem, out fMailOffset, out attachOffsetList)) {
                    if (m_appVariables.isStopEventRaised) {
                        return false;
                    }
                    if (l_genericItem != null) {
                        checkEmbededAttachment(ref l_genericItem);
                    }
                    if (attachOffsetList != null) {
                        raiseAttachmentEventObj(l_genericItem, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), attachOffsetList, IPMClassType.CONTACT, m_AttachFilter);
                    }
                    if (m_appVariables.isStopEventRaised) {
                        return false;
                    }
                    raiseGenericMsgEvent(p_edbFolder, p_itemArray, string.Empty, l_genericItem,fMailOffset,null);
                    blnMessageFetched = true;
                }
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return blnMessageFetched;
        }

        /// <summary>
        /// The mail form of processJournal. Attachments go through raiseAttachmentEvent, the form
        /// used for mail. Any exception returns false without being logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool processMail(EdbFolder p_edbFolder, object[] p_itemArray, GetParams p_objGetParams) {

            string strEMLFile = string.Empty;
            TORTEZA.SysMessagingItems.GenericMessageItem l_genericItem = null;
            EdbMessageOffset fMailOffset = null;
            ArrayList attachOffsetList = null;
            bool blnMessageFetched = false;

            try {
                //fetch the message object and create the emlfile
                if (p_edbFolder.GetMessageAsObject(p_itemArray, true, out l_genericItem, out fMailOffset, out attachOffsetList)) {
                    if (null != l_genericItem) {
                        // Without EML writing the path stays empty, and raiseEmailEvent stores
                        // that empty path on the mail.
                        if (m_appVariables.m_generateEmlFile) {
                            strEMLFile = m_strDestFolderPath + "\\" + m_ReaderGuid + "_" + p_itemArray[0].ToString() + ".eml";
                        }
                        if (m_appVariables.isStopEventRaised) {
                            return false;
                        }
                        if (l_genericItem != null) {
                            checkEmbededAttachment(ref l_genericItem);
                        }
                        if (attachOffsetList != null) {
                            raiseAttachmentEvent(ref l_genericItem, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), attachOffsetList, m_AttachFilter);
                        }
                        if (m_appVariables.isStopEventRaised) {
                            return false;
                        }
                        raiseGenericMsgEvent(p_edbFolder, p_itemArray, strEMLFile, l_genericItem, fMailOffset, p_objGetParams);
                        blnMessageFetched = true;
                    }
                    else {
                        blnMessageFetched = false;
                    }
                }
                else {
                    blnMessageFetched = false;
                }
            }
            catch (Exception) {
                blnMessageFetched = false;
            }
            finally {
                strEMLFile = null;
                l_genericItem = null;
            }
            return blnMessageFetched;
        }

        /// <summary>
        /// Sends a built item to the event method for its type, then records its offset in
        /// m_masterMessageOffsetHash under the row's ID, which is the entry the single-item readers
        /// look up later. The test compares the full runtime type name in upper case, so only the
        /// exact classes listed match. A null item throws before the offset is stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void raiseGenericMsgEvent(EdbFolder p_edbFolder, object[] p_itemArray, string f_emlFilePath, TORTEZA.SysMessagingItems.GenericMessageItem f_genericMessageItem, EdbMessageOffset f_edbMessageOffset, GetParams p_objGetParam) {
            try {
                switch (f_genericMessageItem.GetType().ToString().ToUpper()) {
                    case "TORTEZA.SYSMESSAGINGITEMS.MAIL":
                        TORTEZA.SysMessagingItems.Mail mailItem = f_genericMessageItem as TORTEZA.SysMessagingItems.Mail;
                        if (mailItem != null) {
                            raiseEmailEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), mailItem, f_emlFilePath, p_edbFolder.FolderPath, p_edbFolder.strContainerClass, p_objGetParam);
                        }
                        break;
                    case "TORTEZA.SYSMESSAGINGITEMS.APPOINTMENTITEM":
                        AppointmentItem appointmentItem = f_genericMessageItem as AppointmentItem;
                        raiseCalendarEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), appointmentItem, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                        break;
                    case "TORTEZA.SYSMESSAGINGITEMS.DISTLISTITEM":
                    // Both type names share one branch; the two casts tell them apart, and a
                    // ContactItem goes to raiseContactEvent before a DistListItem is considered.
                    case "TORTEZA.SYSMESSAGINGITEMS.CONTACTITEM":
                        ContactItem contactItem = f_genericMessageItem as ContactItem;
                        DistListItem distListItem = f_genericMessageItem as DistListItem;
                        if (contactItem != null) {
                            raiseContactEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), contactItem, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                        }
                        else {
                            if (distListItem != null) {
                                raiseDistListEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), distListItem, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                            }
                        }
                        break;
                    case "TORTEZA.SYSMESSAGINGITEMS.TASKITEM":
                        TaskItem taskItem = f_genericMessageItem as TaskItem;
                        raiseTaskEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), taskItem, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                        break;
                    case "TORTEZA.SYSMESSAGINGITEMS.JOURNALITEM":
                        JournalItem journalItem = f_genericMessageItem as JournalItem;
                        raiseJournalEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), journalItem, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                        break;
                    case "TORTEZA.SYSMESSAGINGITEMS.NOTEITEM":
                        NoteItem noteItem = f_genericMessageItem as NoteItem;
                        raiseNoteEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), noteItem, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                        break;
                    default:
                        break;
                }
                // Stored after the event for every item type, including types that matched no
                // branch.
                m_masterMessageOffsetHash[p_itemArray[0].ToString()] = f_edbMessageOffset;
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }


        /// <summary>
        /// Walks an item's attachments, recursing into embedded mails, and returns p_attachmentSize
        /// plus the sizes found. An embedded EmailItemWorker has its message offset stored and is
        /// replaced by the mail it wraps. A file adds its byte length; an embedded mail adds its
        /// Size and then its own attachments. Example: a 1000-byte file plus an embedded mail of
        /// Size 5000 that holds a 200-byte file gives 6200.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int processEmbededAttachment(TORTEZA.SysMessagingItems.GenericMessageItem p_oGenericItem, int p_attachmentSize) {
            try {
                if (p_oGenericItem.Attachments != null) {
                    for (int i = 0; i < p_oGenericItem.Attachments.Count; i++) {
                        TORTEZA.SysMessagingItems.Attachment l_oAttachment = (TORTEZA.SysMessagingItems.Attachment)p_oGenericItem.Attachments[i];
                        if (l_oAttachment != null) {
                            //Includes mapping the offset first, because the attachment id will be replaced in the calling function afterwards
                            if (l_oAttachment.IsEmbeded) {
                                if (l_oAttachment.EmbeddedMessage is EmailItemWorker) {
                                    EmailItemWorker eiWorker = (EmailItemWorker)l_oAttachment.EmbeddedMessage;
                                    m_embededAttachmentOffset[l_oAttachment.Attachment_ID.m_strAttachmentID] = eiWorker.m_edbMessageOffset;
                                    if (eiWorker.m_oMail != null) {
                                        l_oAttachment.EmbeddedMessage = eiWorker.m_oMail;
                                        TORTEZA.SysMessagingItems.Mail l_OMail = (TORTEZA.SysMessagingItems.Mail)l_oAttachment.EmbeddedMessage;
                                        p_attachmentSize += l_OMail.Size;
                                        p_attachmentSize = processEmbededAttachment(l_OMail, p_attachmentSize);
                                    }
                                    else {
                                        // A message that is not a mail adds nothing to the size
                                        // and is not searched further.
                                        l_oAttachment.EmbeddedMessage = eiWorker.m_embededMsgOtherThanMail;
                                    }
                                }
                            }
                            else {
                                if (l_oAttachment.AsArray != null) {
                                    p_attachmentSize += l_oAttachment.AsArray.Length;
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return p_attachmentSize;
        }

        /// <summary>
        /// Starts a new m_embededAttachmentOffset for this item and fills it through
        /// processEmbededAttachment. The map is held on the instance and covers only the item
        /// checked last, so the attachment-event method must run for an item before the next item's
        /// check replaces the map.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int checkEmbededAttachment(ref TORTEZA.SysMessagingItems.GenericMessageItem p_oGenericMsgItem) {
            int l_iTotalAttachmentSize = 0;
            try {
                m_embededAttachmentOffset = new Hashtable();
                l_iTotalAttachmentSize = processEmbededAttachment(p_oGenericMsgItem, 0);
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return l_iTotalAttachmentSize;
        }

        /// <summary>
        /// Prepares and raises each of a mail's attachments, then records their offsets. An
        /// embedded attachment not yet in m_masterAttachmentOffsetHash gets the offset that
        /// checkEmbededAttachment stored for it. Every attachment's ID is rebuilt from the reader
        /// GUID and the mailbox, folder and mail IDs, with the attachment's earlier ID string as
        /// its last part. Embedded ones get the .eml extension; others get FileSize from their
        /// content length.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void raiseAttachmentEvent(ref TORTEZA.SysMessagingItems.GenericMessageItem p_genericItem, string p_mailBoxId, string p_folderId, string p_mailId, ArrayList p_attachOffsetList, AttachFilterOptions p_oAttachFilter) {
            try {
                if (null != p_genericItem.Attachments) {
                    for (int iIndex = 0; iIndex < p_genericItem.Attachments.Count; iIndex++) {
                        if (m_appVariables.isStopEventRaised) {
                            break;
                        }
                        // This lookup uses the attachment's ID from before the rebuild below,
                        // which is the key processEmbededAttachment used.
                        if (((Attachment)p_genericItem.Attachments[iIndex]).IsEmbeded && !m_masterAttachmentOffsetHash.ContainsKey(((Attachment)p_genericItem.Attachments[iIndex]).Attachment_ID.m_strAttachmentID)) {
                            m_masterAttachmentOffsetHash[((Attachment)p_genericItem.Attachments[iIndex]).Attachment_ID.m_strAttachmentID] = m_embededAttachmentOffset[((Attachment)p_genericItem.Attachments[iIndex]).Attachment_ID.m_strAttachmentID];
                        }
                        string strFinalNameOfAttch = ((Attachment)p_genericItem.Attachments[iIndex]).Attachment_ID.m_strAttachmentID;
                        ((Attachment)p_genericItem.Attachments[iIndex]).Attachment_ID = new AttachmentID(m_ReaderGuid.ToString(), p_mailBoxId, p_folderId, p_mailId, strFinalNameOfAttch);

                        if (((Attachment)p_genericItem.Attachments[iIndex]).IsEmbeded) {
                            ((Attachment)p_genericItem.Attachments[iIndex]).Extension = ".eml";
                        }
                        else if (((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[iIndex]).AsArray != null) {
                            ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[iIndex]).FileSize = ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[iIndex]).AsArray.Length;
                        }

                        if (p_oAttachFilter != null) {
                            // ExcludeAll clears the content of every attachment, embedded or not,
                            // but the attachment is still raised.
                            if (p_oAttachFilter.ExcludeAll) {
                                ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[iIndex]).AsArray = null;
                            }
                            if (p_oAttachFilter.ExcludeSpecific) {
                                if (!string.IsNullOrEmpty(((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[iIndex]).Extension)) {
                                    // The test looks for the extension, lower-cased, as a
                                    // substring of the lower-cased exclusion list: with
                                    // ExtToExclude ".exe;.zip", attachments ending .exe or .ZIP
                                    // are cleared.
                                    if (p_oAttachFilter.ExtToExclude.ToLower().Contains(((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[iIndex]).Extension.ToLower())) {
                                        ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[iIndex]).AsArray = null;
                                    }
                                }
                            }

                        }
                        // Raised for every attachment, including those whose content the filter
                        // cleared.
                        if (eGetAttachment != null) {
                            eGetAttachment((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[iIndex]);
                        }
                    }
                }
                if (p_attachOffsetList != null) {
                    foreach (AttachmentOffset attachInfo in p_attachOffsetList) {
                        if (m_appVariables.isStopEventRaised) {
                            break;
                        }
                        // An offset whose ID contains STMATTACH is keyed by the message ID plus
                        // the attachment ID; all others are keyed by the attachment ID alone. An
                        // existing entry is never replaced.
                        if (attachInfo.m_attachmentId.Contains("STMATTACH")) {
                            if (!m_masterAttachmentOffsetHash.ContainsKey(attachInfo.m_messageId + attachInfo.m_attachmentId)) {
                                m_masterAttachmentOffsetHash[attachInfo.m_messageId + attachInfo.m_attachmentId] = attachInfo;
                            }
                        }
                        else {
                            if (!m_masterAttachmentOffsetHash.ContainsKey(attachInfo.m_attachmentId)) {
                                m_masterAttachmentOffsetHash[attachInfo.m_attachmentId] = attachInfo;
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// The form of raiseAttachmentEvent used on the journal, note, task, calendar, contact and
        /// distribution-list paths. The rebuilt ID also carries the item's IPMClassType, and
        /// contact photos are not filtered. Every offset in the list, STMATTACH or not, is keyed by
        /// its attachment ID alone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void raiseAttachmentEventObj(TORTEZA.SysMessagingItems.GenericMessageItem p_GenericItem, string p_mailBoxId, string p_folderId, string p_mailId,
            ArrayList p_attachOffsetList, IPMClassType p_objType, AttachFilterOptions p_oAttachFilter) {
            try {
                if (null != p_GenericItem.Attachments) {
                    for (int iIndex = 0; iIndex < p_GenericItem.Attachments.Count; iIndex++) {
                        if (m_appVariables.isStopEventRaised) {
                            break;
                        }
                        if (((Attachment)p_GenericItem.Attachments[iIndex]).IsEmbeded) {
                            Mail l_Mail = ((Attachment)p_GenericItem.Attachments[iIndex]).EmbeddedMessage as Mail;
                            if (!m_masterAttachmentOffsetHash.ContainsKey(((Attachment)p_GenericItem.Attachments[iIndex]).Attachment_ID.m_strAttachmentID)) {
                                m_masterAttachmentOffsetHash[((Attachment)p_GenericItem.Attachments[iIndex]).Attachment_ID.m_strAttachmentID] = m_embededAttachmentOffset[((Attachment)p_GenericItem.Attachments[iIndex]).Attachment_ID.m_strAttachmentID];
                            }
                        }
                        string l_attachId = ((Attachment)p_GenericItem.Attachments[iIndex]).Attachment_ID.m_strAttachmentID;
                        ((Attachment)p_GenericItem.Attachments[iIndex]).Attachment_ID = new AttachmentID(m_ReaderGuid.ToString(), p_mailBoxId, p_folderId, p_mailId, l_attachId, p_objType);
                        if (((Attachment)p_GenericItem.Attachments[iIndex]).IsEmbeded) {
                            ((Attachment)p_GenericItem.Attachments[iIndex]).Extension = ".eml";
                        }
                        else if (((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[iIndex]).AsArray != null) {
                            ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[iIndex]).FileSize = ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[iIndex]).AsArray.Length;
                        }
                        // A contact photo keeps its content whatever the attachment filter says.
                        if (p_oAttachFilter != null && !((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[iIndex]).AttachmentContactPhoto) {
                            if (p_oAttachFilter.ExcludeAll) {
                                ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[iIndex]).AsArray = null;
                            }
                            if (p_oAttachFilter.ExcludeSpecific) {
                                if (!string.IsNullOrEmpty(((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[iIndex]).Extension)) {
                                    if (p_oAttachFilter.ExtToExclude.ToLower().Contains(((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[iIndex]).Extension)) {
                                        ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[iIndex]).AsArray = null;
                                    }
                                }
                            }

                        }
                        if (eGetAttachment != null) {
                            eGetAttachment((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[iIndex]);
                        }
                    }
                }
                if (p_attachOffsetList != null) {
                    foreach (AttachmentOffset attachInfo in p_attachOffsetList) {
                        if (m_appVariables.isStopEventRaised) {
                            break;
                        }
                        if (!m_masterAttachmentOffsetHash.ContainsKey(attachInfo.m_attachmentId)) {
                            m_masterAttachmentOffsetHash[attachInfo.m_attachmentId] = attachInfo;
                        }
                    }
                }
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }
        /// <summary>
        /// Sets the stop flag that the loops and reader methods in this class poll. Always returns
        /// true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool StopProcess() {
            raiseStopEvent(true);
            return true;
        }

        /// <summary>
        /// Clears the stop flag so the same instance can scan or fetch again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset() {
            raiseStopEvent(false);
        }

        /// <summary>
        /// Writes only m_appVariables.isStopEventRaised. The flag lives in the shared state, so
        /// helpers that hold the same ApplicationVariables see it as well, and DeSerialize clears
        /// any saved value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void raiseStopEvent(bool p_raiseEvent) {
            try {
                m_appVariables.isStopEventRaised = p_raiseEvent;
            }
            catch (Exception ex) {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// The public entry for one journal item; any exception is swallowed and gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JournalItem GetJournal(GetParams p_objGetParams, JournalID p_objJournalID) {
            JournalItem objJournalItem = null;
            try {
                objJournalItem = readJournal(p_objJournalID, p_objGetParams);
            }
            catch {

            }
            return objJournalItem;
        }

        /// <summary>
        /// The public entry for one note; any exception gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NoteItem GetNote(GetParams p_objGetParams, NoteID p_objNoteID) {
            NoteItem objNote = null;
            try {
                objNote = readNote(p_objNoteID, p_objGetParams);
            }
            catch {
            }
            return objNote;
        }

        /// <summary>
        /// The public entry for one task; the GetParams may filter it out, which also gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TaskItem GetTask(GetParams p_objGetParams, TaskID p_objTaskID) {
            TaskItem outTask = null;
            try {
                outTask = readTask(p_objTaskID, p_objGetParams);
            }
            catch {
            }
            return outTask;
        }

        /// <summary>
        /// The public entry for one contact; any exception gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ContactItem GetContact(GetParams p_objGetParams, ContactID p_objContactID) {
            ContactItem outContact = null;
            try {
                outContact = readContact(p_objContactID, p_objGetParams);
            }
            catch {
            }
            return outContact;
        }

        /// <summary>
        /// The public entry for one appointment; in SAVE mode this also writes its ICS file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AppointmentItem GetCalendar(GetParams p_objGetParams, AppointmentID p_objCalendarID) {
            AppointmentItem outCalendar = null;
            try {
                outCalendar = readCalendar(p_objCalendarID, p_objGetParams);
            }
            catch {
            }
            return outCalendar;
        }

        /// <summary>
        /// The public entry for one mail with GetParams; whether an EML is written depends on the
        /// mode (see readMail).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TORTEZA.SysMessagingItems.Mail GetMail(GetParams p_objGetParams, MailID p_objMailId) {
            TORTEZA.SysMessagingItems.Mail objMail = null;
            try {
                objMail = readMail(p_objMailId, p_objGetParams);
            }
            catch {
            }
            return objMail;
        }

        /// <summary>
        /// Loads each contact and raises eventContactFound for every non-null one; the count is of
        /// events raised. There is no stop check here, and a null array throws on the foreach,
        /// which is swallowed and gives 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetContactList(GetParams p_objGetParams, ContactID[] p_objContactIDs) {
            uint outContactCnt = 0;
            ContactItem objContact;
            try {
                foreach (TORTEZA.SysMessagingItems.ContactID objItem in p_objContactIDs) {
                    objContact = GetContact(p_objGetParams, objItem);
                    if (objContact != null && eventContactFound != null) {
                        eventContactFound(objContact);
                        outContactCnt++;
                    }
                }
            }
            catch {
            }
            return outContactCnt;
        }

        /// <summary>
        /// Loads each appointment through GetCalendar and raises eventCalendarFound for every
        /// non-null one. Like the contact list, it has no stop check and returns 0 for a null
        /// array.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetCalendarList(GetParams p_objGetParams, AppointmentID[] p_objCalendarIDs) {
            uint outCalendarCnt = 0;
            AppointmentItem objCalendar;
            try {
                foreach (TORTEZA.SysMessagingItems.AppointmentID objItem in p_objCalendarIDs) {
                    objCalendar = GetCalendar(p_objGetParams, objItem);
                    if (objCalendar != null && eventCalendarFound != null) {
                        eventCalendarFound(objCalendar);
                        outCalendarCnt++;
                    }
                }
            }
            catch {
            }
            return outCalendarCnt;
        }
        /// <summary>
        /// Loads each note and raises eventNoteFound for every non-null one; the count is of events
        /// raised.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetNoteList(GetParams p_objGetParams, NoteID[] p_objNotesIDs) {
            uint outNotesCnt = 0;
            NoteItem objNote;
            try {
                foreach (TORTEZA.SysMessagingItems.NoteID objItem in p_objNotesIDs) {
                    objNote = GetNote(p_objGetParams, objItem);
                    if (objNote != null && eventNoteFound != null) {
                        eventNoteFound(objNote);
                        outNotesCnt++;
                    }
                }
            }
            catch {
            }
            return outNotesCnt;
        }
        /// <summary>
        /// Loads each task and raises eventTaskFound for every task that passes the filter;
        /// rejected tasks are neither raised nor counted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetTaskList(GetParams p_objGetParams, TaskID[] p_objTaskIDs) {
            uint outTaskCnt = 0;
            TaskItem objTask;
            try {
                foreach (TORTEZA.SysMessagingItems.TaskID objItem in p_objTaskIDs) {
                    objTask = GetTask(p_objGetParams, objItem);
                    if (objTask != null && eventTaskFound != null) {
                        eventTaskFound(objTask);
                        outTaskCnt++;
                    }
                }
            }
            catch {
            }
            return outTaskCnt;
        }

        /// <summary>
        /// Loads each journal item and raises eventJournalFound for every non-null one; the count
        /// is of events raised.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetJournalList(GetParams p_objGetParams, JournalID[] p_objJournalIDs) {
            uint outJournalCnt = 0;
            JournalItem objJournal;
            try {
                foreach (TORTEZA.SysMessagingItems.JournalID objItem in p_objJournalIDs) {
                    objJournal = GetJournal(p_objGetParams, objItem);
                    if (objJournal != null && eventJournalFound != null) {
                        eventJournalFound(objJournal);
                        outJournalCnt++;
                    }
                }
            }
            catch {
            }
            return outJournalCnt;
        }
        /// <summary>
        /// The public entry for one distribution list, read through readDistList; any exception
        /// gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DistListItem GetDistributionList(GetParams p_objGetParams, DistributionListID p_objDistributionListID) {
            DistListItem objDistList = null;
            try {
                objDistList = readDistList(p_objDistributionListID, p_objGetParams);
            }
            catch {
            }
            return objDistList;
        }

        /// <summary>
        /// Loads each distribution list and raises eventDistListFound for every non-null one; the
        /// count is of events raised.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetDistributionItemsList(GetParams p_objGetParams, DistributionListID[] p_objMailId) {
            uint outContactCnt = 0;
            DistListItem objContact;
            try {
                foreach (TORTEZA.SysMessagingItems.DistributionListID objItem in p_objMailId) {
                    objContact = GetDistributionList(p_objGetParams, objItem);
                    if (objContact != null && eventDistListFound != null) {
                        eventDistListFound(objContact);
                        outContactCnt++;
                    }
                }
            }
            catch {
            }
            return outContactCnt;
        }

        /// <summary>
        /// The filtered form of GetMailList. Each mail goes through readMail with the given
        /// GetParams, and stop is checked after each load as in the other form. An exception here
        /// ends the whole list and returns the count reached so far.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetMailList(GetParams p_objGetParams, MailID[] p_objMailId) {
            uint l_iMailCount = 0;
            Mail mailItem;
            try {
                foreach (TORTEZA.SysMessagingItems.MailID objItem in p_objMailId) {
                    mailItem = GetMail(p_objGetParams, objItem);
                    if (m_appVariables.isStopEventRaised) {
                        break;
                    }
                    if (mailItem != null && eGetMail != null) {
                        eGetMail(mailItem);
                        l_iMailCount++;
                    }
                }
            }
            catch {
            }
            return l_iMailCount;
        }

        /// <summary>
        /// Unlike the other overload, this one has no try block; processFolderItems catches its own
        /// errors.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetFolderItems(GetParams p_objGetParams, TORTEZA.SysMessagingItems.FolderID p_objFolderIds) {
            uint folderCnt = 0;
            folderCnt = processFolderItems(p_objFolderIds, p_objGetParams);
            return folderCnt;
        }

        /// <summary>
        /// Creates the logger once per process, before any instance is built.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static Edb2003() {
            m_objLogFile = LogManager.GetLogger("EDB Engine");
        }
    }
}
