/*
 * Reads mailboxes, folders, items and attachments out of an .edb database file and hands each one
 * to listeners through events. All parsing state lives in one shared ApplicationVariables object,
 * and the helper, the tables and both DBHash offset maps are built around that same instance. Scan
 * reads the catalog, mailbox and folder tables, then walks every folder tree and raises
 * eGetFolder; in advance mode it also reads each folder's items. Each item and attachment read
 * records its storage offset, so later Get calls by id can re-read the record directly instead of
 * searching the folder's view table. Serialize and DeSerialize save and restore the GUID, both
 * maps and the variables in one fixed order. Every loop polls isStopEventRaised, which StopProcess
 * sets and Reset clears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Threading;
using TORTEZA.SysMessagingItems;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysReader2Helper;
using TORTEZA.MessagingHelper;
using TORTEZA.FileSystemItems;
using System.Data;
using Oyster.Math;

namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// This class talks to OLE DB and fetches records on respective calls
    /// </summary>
    [Serializable]
    public class Edb2010 : EdbEngine.IEDBEngine, TORTEZA.Reader.Reader2.IReader2, TORTEZA.Reader.IReader
    {
        /// <summary>
        /// Carries format version, page geometry, paths, table-name and table maps, mailbox and
        /// public-folder hashes, scan flags and the stop flag. EdbHelper, both DBHash maps and the
        /// tables all receive this same instance. DeSerialize replaces the whole object, so
        /// anything that cached the old reference would then be looking at stale state.
        /// </summary>
        internal EdbEngine.ApplicationVariables m_appVariables = new EdbEngine.ApplicationVariables(); // Variable will hold all application related variables. It will hold the path of database or the offset of database
        /// <summary>
        /// Listener callbacks. Every raise site tests the event for null first. An event with no
        /// handler is therefore skipped, and callers that count raised items then count nothing for
        /// it.
        /// </summary>
        public event TORTEZA.Reader.MailboxFound eGetMailbox;
        public event TORTEZA.Reader.FolderFound eGetFolder;
        public event TORTEZA.Reader.MailFound eGetMail;
        public event TORTEZA.Reader.AttachmentFound eGetAttachment;
        public event TORTEZA.Reader.UpdatePercentage eGetPercentage;
        public event TORTEZA.Reader.FolderItemsCompletion eFolderItemsCompletion;
        public event TORTEZA.Reader.Reader2.DistributionListFound eventDistListFound;

        #region Sys_Reader2Specific_variables
        /// <summary>
        /// Total folder count for an advance scan. getTotalFolderCount adds one per folder before
        /// the walk starts, and readFoldersForAdvanceScan divides by it to turn
        /// m_currentFolderCountInEDB, which it bumps once per folder read, into a progress value.
        /// </summary>
        internal int m_totalFoldersInEDB = 0;
        internal int m_currentFolderCountInEDB = 0;
        /// <summary>
        /// Attachment filter used by the process* methods while a folder is read from storage. Scan
        /// and getFolder both reset it to null first and then copy it from GetParams, so a read
        /// without parameters leaves attachment data unfiltered.
        /// </summary>
        private TORTEZA.MailExaminerCommon.AttachFilterOptions m_AttachFilter = null;
        #endregion

        /// <summary>
        /// Scan copies this value into m_appVariables.m_strEdbPath before it measures the file size
        /// to decide the large-file flag.
        /// </summary>
        public string m_strEdbPath = string.Empty; // Holds path of .Edb file               
        /// <summary>
        /// Keyed by item id. raiseGenericMsgEvent stores each row's offset here after raising the
        /// item, and the read* methods look an id up here to decide between the direct-offset path
        /// and the view-table search.
        /// </summary>
        internal EdbEngine.DBHash m_masterMessageOffsetHash = null; // hold all message ids along with corresponding message object and Message Object Hieararchy
        /// <summary>
        /// Keyed by the raw attachment id string. The raise methods only add ids not already
        /// present, so the first offset seen for an id is kept. GetAttachment picks its read path
        /// from the type name of the stored object.
        /// </summary>
        internal EdbEngine.DBHash m_masterAttachmentOffsetHash = null; // hold all message ids along with corresponding message object and Message Object Hieararchy
        /// <summary>
        /// Rebuilt as a new Hashtable by every checkEmbededAttachment call, so it only ever holds
        /// offsets for the embedded messages of the item most recently checked. The attachment
        /// raise methods copy from it, so they must run for an item before the next item is
        /// checked.
        /// </summary>
        internal Hashtable m_embededAttachmentOffset = null;
        private bool g_bVerifyUnicode = true; // To ecide wether to attampt unicode conversion

        /// <summary>
        /// Goes into every MailboxID, FolderID, item id and attachment id this class builds, and
        /// into each EML file name. This ties all ids handed out to one reader instance.
        /// DeSerialize restores the saved value.
        /// </summary>
        internal Guid m_GUID; // Holds GUID of engine dll's instance
        /// <summary>
        /// Backing field of m_strDestFolderPath. EML and ICS files are written under this folder,
        /// and Scan refuses to start while it is empty.
        /// </summary>
        internal string m_strFolderPath = null;
        internal string m_strSrcFile = null;

        /// <summary>
        /// Gets or sets VerifyUnicode
        /// </summary>
        public bool VerifyUnicode
        {
            get
            {
                return g_bVerifyUnicode;
            }
            set
            {
                g_bVerifyUnicode = value;
            }
        }

        /// <summary>
        /// Unique Identifier of  EDBReader Component(Gets or sets)
        /// </summary>
        public Guid m_ReaderGuid
        {
            get
            {
                // The key-only constructor never assigns a GUID, so there this returns the field's
                // default until a caller sets it or DeSerialize reads a saved one.
                return m_GUID;
            }
            set
            {
                m_GUID = value;
            }
        }

        /// <summary>
        /// get or sets Mail destination folder path
        /// </summary>
        public string m_strDestFolderPath
        {
            get
            {
                return m_strFolderPath;
            }
            set
            {
                m_strFolderPath = value;
            }
        }

        /// <summary>
        /// get or sets PST Source Path
        /// </summary>
        public string m_strSrcFilePath
        {
            get
            {
                return m_strSrcFile;
            }
            set
            {
                m_strSrcFile = value;
            }
        }

        static internal log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("EDB Engine");

        #region "Constructor"

        /// <summary>
        /// Sets up an engine with no source, destination or page size. Only the format version, the
        /// optional DBPath, the helper and the two offset maps are prepared. The key test runs
        /// before anything else, so a rejected key leaves no state built.
        /// </summary>
        public Edb2010(string p_strkey)
        {
            #region Check Key Not Null and Correct
            // A null or empty key throws ArgumentNullException, and any other value that does not
            // equal the fixed string throws a plain Exception. All four constructors repeat this
            // same test as their first step.
            if (string.IsNullOrEmpty(p_strkey))
            {
                throw (new ArgumentNullException(p_strkey));
            }
            if (!"{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey))
            {
                throw (new Exception());
            }
            #endregion

            // The format version is set before EdbHelper and the DBHash maps are handed
            // m_appVariables, so they are created over variables that already name the 2010
            // format.
            m_appVariables.m_formatVersion = (int)EdbEngine.FormatVersion.EXCHANGE2010;
            // for logger
            log4net.Config.XmlConfigurator.Configure();
            // DBPath is taken from the application config when the key exists; otherwise the
            // default from ApplicationVariables stays. DeSerialize later requires this file to
            // exist before it reopens the leaf-page connection of an advance scan.
            if (System.Configuration.ConfigurationManager.AppSettings["DBPath"] != null)
            {
                m_appVariables.DBPath = System.Configuration.ConfigurationManager.AppSettings["DBPath"].ToString();
            }
            // Helper and maps all receive the same m_appVariables instance. The two strings given
            // to DBHash are the same upper-cased class names GetAttachment uses as switch labels
            // for stored objects.
            m_appVariables.m_objHelper = new EdbHelper(m_appVariables);
            m_masterMessageOffsetHash = new EdbEngine.DBHash(m_appVariables, "EDBMESSAGEOFFSET");
            m_masterAttachmentOffsetHash = new EdbEngine.DBHash(m_appVariables, "ATTACHMENTOFFSET");
        }

        /// <summary>
        /// Opens a reader on a path. It gives the instance a fresh GUID, records source and
        /// destination on both this object and m_appVariables, derives the .stm path and the page
        /// geometry, then builds the helper and offset maps exactly as the key-only constructor
        /// does.
        /// </summary>
        public Edb2010(string p_strEdbPath, string p_strDestFolderPath, int p_edbPageSize, string p_strkey)
        {
            #region Check Key Not Null and Correct
            if (string.IsNullOrEmpty(p_strkey))
            {
                throw (new ArgumentNullException(p_strkey));
            }
            if (!"{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey))
            {
                throw (new Exception());
            }
            #endregion

            m_appVariables.m_formatVersion = (int)EdbEngine.FormatVersion.EXCHANGE2010;
            // To temporarily give GUID
            m_ReaderGuid = Guid.NewGuid();
            // The GUID is copied into the variables so code that only holds m_appVariables builds
            // ids with the same value as this object.
            m_appVariables.m_ReaderGuid = m_ReaderGuid;

            // Destination and source are written to m_appVariables and to the public properties,
            // so both sides agree when reads later compose EML paths or open the file.
            m_appVariables.m_strDestFolderPath = p_strDestFolderPath;
            m_strDestFolderPath = p_strDestFolderPath;
            m_strEdbPath = p_strEdbPath;
            m_strSrcFilePath = p_strEdbPath;
            m_appVariables.m_strEdbPath = p_strEdbPath;

            #region For stm file
            // The .stm path sits next to the .edb with only the extension text swapped:
            // "Data\priv1.edb" gives "Data\priv1.stm", and ".EDB" becomes ".STM". Replace swaps
            // every occurrence in the name. A mixed-case name such as "x.Edb" matches neither test
            // and keeps its name unchanged.
            string strFolderPath = Path.GetDirectoryName(p_strEdbPath);
            string strFileName = Path.GetFileName(p_strEdbPath);

            if (strFileName.Contains(".edb"))
            {
                strFileName = strFileName.Replace(".edb", ".stm");
            }
            else if (strFileName.Contains(".EDB"))
            {
                strFileName = strFileName.Replace(".EDB", ".STM");
            }
            // use this path for opening stm file
            m_appVariables.strStmPath = strFolderPath + "\\" + strFileName;
            #endregion

            // Page size comes from the caller and 80 bytes are taken as page header, so the body
            // size is their difference: 32768 gives 32688 and 8192 gives 8112. GetAttachment
            // treats 32768-byte pages as the case where attachment bodies sit in per-mailbox
            // "Body-" tables.
            m_appVariables.m_intPageSize = p_edbPageSize;
            #region Header Size
            m_appVariables.m_intHeaderSize = 80;
            #endregion
            m_appVariables.m_intPgBodySize = m_appVariables.m_intPageSize - m_appVariables.m_intHeaderSize;

            // for logger
            log4net.Config.XmlConfigurator.Configure();
            if (System.Configuration.ConfigurationManager.AppSettings["DBPath"] != null)
            {
                m_appVariables.DBPath = System.Configuration.ConfigurationManager.AppSettings["DBPath"].ToString();
            }

            // Built last so the helper and both maps are created over variables that already hold
            // the paths, page geometry and DBPath set above.
            m_appVariables.m_objHelper = new EdbHelper(m_appVariables);
            m_masterMessageOffsetHash = new EdbEngine.DBHash(m_appVariables, "EDBMESSAGEOFFSET");
            m_masterAttachmentOffsetHash = new EdbEngine.DBHash(m_appVariables, "ATTACHMENTOFFSET");
        }

        /// <summary>
        /// Same setup as the path constructor but reads source and destination from CreateParam.
        /// When that parameter carries a file object, its size and offset and size arrays are
        /// copied into m_appVariables first.
        /// </summary>
        public Edb2010(CreateParam p_objCreateParam, int p_edbPageSize, string p_strkey)
        {
            #region Check Key Not Null and Correct
            if (string.IsNullOrEmpty(p_strkey))
            {
                throw (new ArgumentNullException(p_strkey));
            }
            if (!"{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey))
            {
                throw (new Exception());
            }
            #endregion

            // Without a file object the size and the offset and size arrays in m_appVariables keep
            // their defaults.
            if (p_objCreateParam.m_objFileObject != null)
            {
                AssignFileSysParams(p_objCreateParam);
            }

            // From here the steps match the path constructor line for line, with CreateParam
            // supplying both paths.
            m_appVariables.m_formatVersion = (int)EdbEngine.FormatVersion.EXCHANGE2010;
            // To temporarily give GUID
            m_ReaderGuid = Guid.NewGuid();
            m_appVariables.m_ReaderGuid = m_ReaderGuid;

            m_appVariables.m_strDestFolderPath = p_objCreateParam.m_strDestinationPath;
            m_strDestFolderPath = p_objCreateParam.m_strDestinationPath;
            m_strEdbPath = p_objCreateParam.m_strSourcePath;
            m_strSrcFilePath = p_objCreateParam.m_strSourcePath;
            m_appVariables.m_strEdbPath = p_objCreateParam.m_strSourcePath;

            #region For stm file
            // Same extension swap as in the path constructor, applied to the CreateParam source
            // path.
            string strFolderPath = Path.GetDirectoryName(p_objCreateParam.m_strSourcePath);
            string strFileName = Path.GetFileName(p_objCreateParam.m_strSourcePath);

            if (strFileName.Contains(".edb"))
            {
                strFileName = strFileName.Replace(".edb", ".stm");
            }
            else if (strFileName.Contains(".EDB"))
            {
                strFileName = strFileName.Replace(".EDB", ".STM");
            }
            // use this path for opening stm file
            m_appVariables.strStmPath = strFolderPath + "\\" + strFileName;
            #endregion

            // Same page geometry rule: the body size is the caller's page size minus the 80-byte
            // header.
            m_appVariables.m_intPageSize = p_edbPageSize;
            #region Header Size
            m_appVariables.m_intHeaderSize = 80;
            #endregion
            m_appVariables.m_intPgBodySize = m_appVariables.m_intPageSize - m_appVariables.m_intHeaderSize;

            // for logger
            log4net.Config.XmlConfigurator.Configure();
            if (System.Configuration.ConfigurationManager.AppSettings["DBPath"] != null)
            {
                m_appVariables.DBPath = System.Configuration.ConfigurationManager.AppSettings["DBPath"].ToString();
            }

            // Helper and maps are created after paths and geometry are in place, as in the other
            // constructors.
            m_appVariables.m_objHelper = new EdbHelper(m_appVariables);
            m_masterMessageOffsetHash = new EdbEngine.DBHash(m_appVariables, "EDBMESSAGEOFFSET");
            m_masterAttachmentOffsetHash = new EdbEngine.DBHash(m_appVariables, "ATTACHMENTOFFSET");
        }

        /// <summary>
        /// The file object is cast to EDBFile, so any other type throws InvalidCastException out of
        /// the constructor. Its ActualSize and its Offsets and Sizes arrays are copied into
        /// m_appVariables unchanged.
        /// </summary>
        private void AssignFileSysParams(CreateParam p_objCreateParam)
        {
            EDBFile objEDBFile = null;
            objEDBFile = (EDBFile)p_objCreateParam.m_objFileObject;
            m_appVariables.m_lngFileSize = objEDBFile.ActualSize;
            m_appVariables.m_lngOffsets = objEDBFile.Offsets;
            m_appVariables.m_lngSizes = objEDBFile.Sizes;
        }

        /// <summary>
        /// Rebuilds a reader from a state file written by Serialize. It sets format and page
        /// geometry, reads the saved state, and then lets non-empty destination and source paths in
        /// the parameters override the saved ones.
        /// </summary>
        public Edb2010(DeSerialiseParams p_objDeSerialiseParams, int p_edbPageSize, string p_strkey)
        {
            #region Check Key Not Null and Correct
            if (string.IsNullOrEmpty(p_strkey))
            {
                throw (new ArgumentNullException(p_strkey));
            }
            if (!"{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey))
            {
                throw (new Exception());
            }
            #endregion

            // These settings only survive when DeSerialize returns before it replaces
            // m_appVariables, which it does for an empty or missing file path. A successful read
            // swaps in the saved variables object, page values included.
            m_appVariables.m_formatVersion = (int)EdbEngine.FormatVersion.EXCHANGE2010;
            m_appVariables.m_intPageSize = p_edbPageSize;
            #region Header Size
            m_appVariables.m_intHeaderSize = 80;
            #endregion
            m_appVariables.m_intPgBodySize = m_appVariables.m_intPageSize - m_appVariables.m_intHeaderSize;

            // for logger
            log4net.Config.XmlConfigurator.Configure();

            // Runs before the path overrides below so they are applied to the restored variables
            // instead of being overwritten by them.
            DeSerialize(p_objDeSerialiseParams.m_strDeserialiseFilePath);

            // An empty destination keeps the saved one. In both cases the public property is then
            // synced from m_appVariables.
            if (!string.IsNullOrEmpty(p_objDeSerialiseParams.m_strDestinationPath))
            {
                m_appVariables.m_strDestFolderPath = p_objDeSerialiseParams.m_strDestinationPath;
            }
            m_strDestFolderPath = m_appVariables.m_strDestFolderPath;
            // The same rule applies to the source path: the saved .edb path stays unless the
            // parameters name a new one.
            if (!string.IsNullOrEmpty(p_objDeSerialiseParams.m_strSourcePath))
            {
                m_appVariables.m_strEdbPath = p_objDeSerialiseParams.m_strSourcePath;
            }
            m_strSrcFilePath = m_appVariables.m_strEdbPath;

            // DBPath from config is applied after the restore, so the config value wins over the
            // saved one whenever the key exists.
            if (System.Configuration.ConfigurationManager.AppSettings["DBPath"] != null)
            {
                m_appVariables.DBPath = System.Configuration.ConfigurationManager.AppSettings["DBPath"].ToString();
            }

            // The helper is created again here so it is bound to the variables object DeSerialize
            // restored.
            m_appVariables.m_objHelper = new EdbHelper(m_appVariables);
            m_masterMessageOffsetHash = new EdbEngine.DBHash(m_appVariables, "EDBMESSAGEOFFSET");
            m_masterAttachmentOffsetHash = new EdbEngine.DBHash(m_appVariables, "ATTACHMENTOFFSET");
        }
        #endregion


        /// <summary>
        /// To Serialize Reader Objects
        /// </summary>
        /// <returns>success</returns>
        public bool Serialize(string f_filePath)
        {
            // Writes five values with BinaryFormatter in a fixed order: subtype string, GUID,
            // message-offset map, attachment-offset map, variables. DeSerialize reads them back in
            // exactly this order, so adding or moving one entry means changing both methods
            // together.
            Stream objFileStream = null;
            try
            {
                // Holds the live OLE DB objects and the main stream so they can be put back after
                // the variables are written without them.
                EdbEngine.ApplicationVariables objTempVariable = new EdbEngine.ApplicationVariables();
                objTempVariable.m_oleDbObjects = new EdbEngine.OleDbObjects(m_appVariables.m_oleDbObjects);
                objTempVariable.m_objStream = m_appVariables.m_objStream;

                BinaryFormatter objBinaryFormatter = new BinaryFormatter();
                // An empty path returns false before any file is opened or any member is cleared.
                if (string.IsNullOrEmpty(f_filePath))
                {
                    return false;
                }
                #region Writing Stream File
                // FileMode.Create truncates an existing file, so an earlier state file at the same
                // path is replaced.
                objFileStream = File.Open(f_filePath, FileMode.Create);
                // The "2010" literal equals GetReaderSubType's return value and is the first value
                // DeSerialize reads and then passes over.
                objBinaryFormatter.Serialize(objFileStream, "2010");
                objBinaryFormatter.Serialize(objFileStream, m_ReaderGuid);
                objBinaryFormatter.Serialize(objFileStream, m_masterMessageOffsetHash);
                objBinaryFormatter.Serialize(objFileStream, m_masterAttachmentOffsetHash);
                // Stream, helper and OLE DB members are set to null before the variables are
                // written, so these live handles are left out of the saved graph. The helper is
                // rebuilt and the OLE DB objects and main stream are reassigned right after.
                m_appVariables.m_oleDbObjects = null;
                m_appVariables.m_objStream = null;
                m_appVariables.m_objE01Stream = null;
                m_appVariables.m_objVMDKStream = null;
                m_appVariables.m_objHelper = null;
                // A failure writing the variables is logged and execution goes on, so the restore
                // steps below still run and the method returns true.
                try
                {
                    objBinaryFormatter.Serialize(objFileStream, m_appVariables);
                }
                catch (Exception ex)
                {
                    EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                    EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                }
                // The helper is created new rather than put back, bound to the same m_appVariables
                // instance.
                m_appVariables.m_objHelper = new EdbHelper(m_appVariables);
                m_appVariables.m_oleDbObjects = objTempVariable.m_oleDbObjects;
                m_appVariables.m_objStream = objTempVariable.m_objStream;
                #endregion
                return true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                return false;
            }
            finally
            {
                // Closes the file on success and on failure. After an early false return the
                // stream is still null and nothing is closed.
                if (objFileStream != null)
                {
                    objFileStream.Close();
                }
            }
        }

        /// <summary>
        /// To DeSerialize Previously Serialized Reader Objects
        /// </summary>
        /// <returns>success</returns>
        public bool DeSerialize(string f_filePath)
        {
            // Reads the five values Serialize wrote, in the same order, and replaces the GUID,
            // both offset maps and the whole variables object. The subtype string is read only to
            // move the stream past it.
            Stream objFileStream = null;
            try
            {
                BinaryFormatter objBinaryFormatter = new BinaryFormatter();
                // The binder is attached before any Deserialize call, so every type name read from
                // the file is resolved through the type list in ApplicationVariables.StateTypes.
                objBinaryFormatter.Binder = new CommonUtility.TypeListBinder(EdbEngine.ApplicationVariables.StateTypes);
                // An empty path or a missing file returns false while the current state is still
                // intact.
                if (string.IsNullOrEmpty(f_filePath))
                {
                    return false;
                }
                if (!File.Exists(f_filePath))
                {
                    return false;
                }
                #region Reading Stream File
                // From here the fields are set to null before reading. A read that fails part way
                // leaves them null or partly restored, and the catch only logs and returns false.
                m_appVariables = null;
                m_masterMessageOffsetHash = null;
                m_masterAttachmentOffsetHash = null;
                objFileStream = File.Open(f_filePath, FileMode.Open);
                string strReaderSubType = (string)objBinaryFormatter.Deserialize(objFileStream);
                m_ReaderGuid = (Guid)objBinaryFormatter.Deserialize(objFileStream);
                m_masterMessageOffsetHash = (EdbEngine.DBHash)objBinaryFormatter.Deserialize(objFileStream);
                m_masterAttachmentOffsetHash = (EdbEngine.DBHash)objBinaryFormatter.Deserialize(objFileStream);
                m_appVariables = (EdbEngine.ApplicationVariables)objBinaryFormatter.Deserialize(objFileStream);
                // The saved stop flag is cleared, so a state saved while a stop was raised does
                // not halt every read after the restore.
                raiseStopEvent(false);
                // Serialize writes the helper and stream as null, so fresh ones are created and
                // bound to the restored variables.
                m_appVariables.m_objHelper = new EdbHelper(m_appVariables);
                m_appVariables.m_objStream = new EdbEngine.StreamObject();

                // The leaf-page connection is reopened only for state from an advance scan that
                // recorded leaf pages, and only when the DBPath file still exists.
                if (this.m_appVariables.m_bIsAdvanceScan == true && m_appVariables.m_hshLeafPages.Count > 0 && File.Exists(m_appVariables.DBPath))
                {
                    LeafNodeDictionaryCollection<IntX, int>.createDBConnetion(m_appVariables);
                }

                #endregion
                return true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                return false;
            }
            finally
            {
                if (objFileStream != null)
                {
                    objFileStream.Close();
                }
            }
        }

        /// <summary>
        /// Raises eGetMailbox for what the last scan found and returns how many events were raised.
        /// In public-folder mode only the single store kept at key 0 is raised, flagged as public.
        /// Otherwise each hshMailbox entry gets one event. Without a handler nothing is raised and
        /// 0 is returned.
        /// </summary>
        public uint GetAllMailBoxes()
        {
            uint uiMailCount = 0;
            try
            {
                #region New MailBox code
                if (m_appVariables.isPublicFolderScan)
                {
                    // Scan stores the public store under key 0, so this lookup only finds it after
                    // a full scan in public mode or after restoring that state.
                    EDBPublicFolder edbPublicFolder = (EDBPublicFolder)m_appVariables.hshEDBPublicFolder[0];
                    if (edbPublicFolder != null && this.eGetMailbox != null)
                    {
                        Mailbox mailBox = new Mailbox(new MailboxID(m_ReaderGuid.ToString(), edbPublicFolder.strPublicFolderId), edbPublicFolder.Name);
                        mailBox.m_isPublicStore = true;
                        this.eGetMailbox(mailBox);
                        uiMailCount++;
                    }
                }
                else
                {
                    // Unlike readPrivateStoreMailbox, this loop raises every mailbox, including
                    // names that contain "/o".
                    foreach (string key in m_appVariables.hshMailbox.Keys)
                    {
                        EdbMailbox edbFolder = (EdbMailbox)m_appVariables.hshMailbox[key];
                        if (this.eGetMailbox != null)
                        {
                            Mailbox mailBox = new Mailbox(new MailboxID(m_ReaderGuid.ToString(), edbFolder.strMailBoxId), edbFolder.strMailBoxName);
                            this.eGetMailbox(mailBox);
                            uiMailCount++;
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return uiMailCount;
        }

        /// <summary>
        /// Re-raises one mailbox's folder tree through eGetFolder by calling readMailboxFolders in
        /// its deserialise mode. That mode raises no mailbox event and, for a private store, walks
        /// only the mailbox whose id is given. The returned count is never updated and stays zero.
        /// </summary>
        public uint GetAllFolders(MailboxID p_objMailBoxId)
        {
            uint uiMailCount = 0;
            try
            {
                readMailboxFolders(m_appVariables.isPublicFolderScan, false, true, p_objMailBoxId.m_strMailboxID);
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return uiMailCount;
        }

        #region "Get Attachment"
        /// <summary>
        /// Read Attachment by its attachment id
        /// </summary>
        /// <param name="p_attachmentID">Attachment Id</param>
        /// <returns></returns>
        public Attachment GetAttachment(AttachmentID p_attachmentID)
        {
            // Finds where the attachment's record lives using m_masterAttachmentOffsetHash. A
            // stored AttachmentOffset supplies its own id and table, a stored EdbMessageOffset
            // supplies a table for the requested id, and a missing entry derives the table from
            // page size and store type. The result gets the caller's id, and an embedded message
            // is unwrapped and checked. Errors are logged and give null.
            Attachment objAttach = null;
            try
            {
                if (p_attachmentID != null)
                {
                    object obj = this.m_masterAttachmentOffsetHash[p_attachmentID.m_strAttachmentID];
                    if (obj != null)
                    {
                        // Switches on the upper-cased runtime type name, so only objects whose
                        // class is named AttachmentOffset or EdbMessageOffset take a branch. Any
                        // other stored type leaves objAttach null.
                        switch (obj.GetType().Name.ToUpper())
                        {
                            case "ATTACHMENTOFFSET":
                                EdbEngine.AttachmentOffset attachmentOffset = obj as EdbEngine.AttachmentOffset;
                                if (attachmentOffset != null)
                                {
                                    // The stop flag is tested only in this branch; the
                                    // message-offset and derived-table branches read regardless of
                                    // it.
                                    if (this.m_appVariables.isStopEventRaised)
                                    {
                                        return objAttach;
                                    }
                                    // A false result forces objAttach to null even if the out
                                    // value was filled, so a partial read is never returned.
                                    if (EdbAttachment.GetAttachment(attachmentOffset.m_attachmentId, false, attachmentOffset.m_TableName, out objAttach, this.m_appVariables) == true)
                                    {
                                    }
                                    else
                                    {
                                        objAttach = null;
                                    }
                                }
                                break;

                            case "EDBMESSAGEOFFSET":
                                EdbEngine.EdbMessageOffset objEDBMessageOffset = obj as EdbEngine.EdbMessageOffset;
                                if (objEDBMessageOffset != null)
                                {
                                    // A message stored in table "Msg" has its attachment read from
                                    // the table named "1-23". Every other stored table name is
                                    // passed on unchanged.
                                    if (objEDBMessageOffset.m_TableName == "Msg")
                                    {
                                        EdbAttachment.GetAttachment(p_attachmentID.m_strAttachmentID, false, "1-23", out objAttach, this.m_appVariables);
                                    }
                                    else
                                    {
                                        EdbAttachment.GetAttachment(p_attachmentID.m_strAttachmentID, false, objEDBMessageOffset.m_TableName, out objAttach, this.m_appVariables);
                                    }
                                }
                                break;
                        }
                    }
                    else
                    {
                        // No stored entry: the id chain supplies folder and mailbox ids. With
                        // 32768-byte pages the table is "Body-" plus the formatted folder id in
                        // public mode, or the formatted mailbox id otherwise. Any other page size
                        // uses "Msg", which is then read from "1-23".
                        string strFolderId = p_attachmentID.m_objItemID.m_objFolderID.m_strFolderID;
                        string strTable = null;
                        string strMailBoxId = p_attachmentID.m_objItemID.m_objFolderID.m_objMailboxId.m_strMailboxID;
                        if (this.m_appVariables.m_intPageSize == 32768)
                        {
                            if (this.m_appVariables.isPublicFolderScan)
                            {
                                strTable = "Body-" + EdbMailbox.GetFormattedId(strFolderId);
                            }
                            else
                            {
                                strTable = "Body-" + EdbMailbox.GetFormattedId(strMailBoxId);
                            }
                        }
                        else
                        {
                            strTable = "Msg";
                        }

                        if (strTable == "Msg")
                        {
                            EdbAttachment.GetAttachment(p_attachmentID.m_strAttachmentID, false, "1-23", out objAttach, this.m_appVariables);
                        }
                        else
                        {
                            EdbAttachment.GetAttachment(p_attachmentID.m_strAttachmentID, false, strTable, out objAttach, this.m_appVariables);
                        }
                    }
                    
                    // The caller's full AttachmentID replaces whatever id the reader set, so the
                    // returned object carries the same id it was asked for.
                    if (objAttach != null)
                    {
                        objAttach.Attachment_ID = p_attachmentID;

                        // Embedded messages come back wrapped in EmailItemWorker. The wrapped mail
                        // is taken out first, and checkEmbededAttachment then unwraps and records
                        // offsets for messages embedded inside it at any depth.
                        if (objAttach.IsEmbeded == true)
                        {
                            objAttach.EmbeddedMessage = ((EmailItemWorker)objAttach.EmbeddedMessage).m_oMail;
                            TORTEZA.SysMessagingItems.GenericMessageItem objTemp = objAttach.EmbeddedMessage as TORTEZA.SysMessagingItems.GenericMessageItem;
                            checkEmbededAttachment(ref objTemp);
                        } 
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return objAttach;
        }
        #endregion

        #region "Get Attachment From List Of Attachment Ids"
        /// <summary>
        /// Get Attachment By List Of Attachment Ids
        /// </summary>
        /// <param name="p_objAttachmentIds">List Of Attachment Ids</param>
        /// <returns>count of attachment objects</returns>
        public uint GetAttachmentsFromAttachmentIds(AttachmentID[] p_objAttachmentIds)
        {
            // Fetches each id through GetAttachment and hands the result to eGetAttachment. Every
            // non-null id is counted, including those whose fetch returned null, because the event
            // is raised with whatever came back. Without a handler, or with a null or empty array,
            // nothing happens. A stop ends the loop; a failing id is logged and the next one is
            // tried.
            uint uiAttachmentCount = 0;
            try
            {
                if ((this.eGetAttachment != null) && (p_objAttachmentIds != null) && (p_objAttachmentIds.Length > 0))
                {
                    foreach (AttachmentID objAttachmentID in p_objAttachmentIds)
                    {
                        if (this.m_appVariables.isStopEventRaised)
                        {
                            break;
                        } 

                        if (objAttachmentID != null)
                        {
                            try
                            {
                                Attachment objAtt = null;
                                objAtt = this.GetAttachment(objAttachmentID);
                                this.eGetAttachment(objAtt);
                                objAtt = null;
                                uiAttachmentCount++;
                            }
                            catch (Exception ex)
                            {
                                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                return 0;
            }
            return uiAttachmentCount;
        }
        #endregion

        #region "Get Journal"
        /// <summary>
        /// To Read Journal From Journal Id
        /// </summary>
        /// <param name="p_objJournalId">Journal Id Object</param>
        /// <param name="p_oGetParams">Get Parameters</param>
        /// <returns>Object Of JournalItem</returns>
        private JournalItem readJournal(JournalID p_objJournalId, GetParams p_oGetParams)
        {
            #region Variable Declaration
            // Rebuilds one journal item by id. With a stored offset the record is re-read from its
            // table and built by the folder's GetGenericMessage under the message-map lock.
            // Without one, the folder's view table is loaded if needed and the row with a matching
            // Id goes to GetJournal. The item then has embedded attachments unwrapped, attachments
            // raised, and its id and folder path set.
            JournalItem objJournal = null;
            string strJournalId = string.Empty;
            string sFolderID = string.Empty;
            string sMailboxId = string.Empty;
            EdbEngine.EdbMessageOffset f_otemp = null;
            EdbFolder edbFolder = null;
            AttachFilterOptions p_oAttachFilter = null;
            GenericMessageItem genericMessageItem = null;
            ArrayList f_attachOffsetList = null;
            #endregion
            try
            {
                #region If Get Param != null Then initialise
                // The attachment filter comes only from GetParams; a null parameter object leaves
                // attachments unfiltered.
                if (p_oGetParams != null)
                {
                    p_oAttachFilter = p_oGetParams.AttachFilter;
                }
                #endregion

                if (p_objJournalId != null)
                {
                    strJournalId = p_objJournalId.strJournalID;
                    sFolderID = p_objJournalId.m_objFolderID.m_strFolderID;
                    sMailboxId = p_objJournalId.m_objFolderID.m_objMailboxId.m_strMailboxID;
                    // The stop test comes before any lookup, so a stopped reader returns null
                    // without touching any table.
                    if (this.m_appVariables.isStopEventRaised)
                    {
                        return objJournal;
                    }

                    // All three id parts must be non-empty; otherwise nothing is read and null is
                    // returned.
                    if (!string.IsNullOrEmpty(strJournalId) && !string.IsNullOrEmpty(sFolderID) && !string.IsNullOrEmpty(sMailboxId))
                    {
                        // findFolder gives null for an unknown mailbox or folder, and then the
                        // method returns null.
                        edbFolder = findFolder(sMailboxId, sFolderID);
                        if (edbFolder != null)
                        {
                            // An entry exists here once the item was raised during a scan, since
                            // raiseGenericMsgEvent stores the row's offset under its id.
                            f_otemp = this.m_masterMessageOffsetHash[strJournalId] as EdbEngine.EdbMessageOffset;
                            if (f_otemp != null)
                            {
                                #region Information for HashMap
                                // The id is marked RECOVER_AS_EDB_MESSAGE_OBJ in the journal map
                                // before the record is re-read, and the same map is handed by ref
                                // to GetGenericMessage below.
                                EdbJounal.m_hshJournalMap[strJournalId] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                                #endregion

                                //read from Offset
                                #region Read message From Msg Table
                                if (f_otemp != null)
                                {
                                    // Runs before GetGenericMessage so the record has already been
                                    // read from its table at the stored offset when the item is
                                    // built.
                                    getMessageFromOffset(f_otemp, strJournalId);
                                }
                                #endregion

                                //Fetch Generic Message Object                        
                                #region Fetch Generic Message
                                lock (this.m_appVariables.lock_hshMessageMap)
                                {
                                    // lock_hshMessageMap serialises GetGenericMessage calls for
                                    // every item kind, because readMail, readNote, readTask and
                                    // the others take the same lock.
                                    MsgParam objMsgParam = new MsgParam();
                                    edbFolder.GetGenericMessage(strJournalId, ref genericMessageItem, ref f_otemp, ref f_attachOffsetList, ref objMsgParam, ref EdbJounal.m_hshJournalMap, enmHashMap.JOURNAL);
                                }
                                #endregion
                            }
                            else
                            {
                                // The view table is loaded once and kept on the folder, so later
                                // lookups by id in the same folder reuse it.
                                if (edbFolder.m_dtabItems == null)
                                {
                                    edbFolder.getViewTable();
                                }

                                if (edbFolder.m_dtabItems != null && edbFolder.m_dtabItems.Rows.Count > 0)
                                {
                                    // Single quotes in the id are doubled so it can sit inside the
                                    // quoted DataTable.Select literal: id a'b becomes Id = 'a''b'.
                                    // Only the first matching row is used.
                                    DataRow[] foundRows = edbFolder.m_dtabItems.Select("Id = '" + strJournalId.Replace("'", "''") + "'");
                                    if (foundRows != null && foundRows.Length > 0)
                                    {
                                        edbFolder.GetJournal(foundRows[0].ItemArray, out genericMessageItem, out f_otemp, out f_attachOffsetList);
                                    }
                                }
                            }

                            
                            // Neither path produced an item, such as when no row matched, so null
                            // is returned before any attachment work.
                            if (genericMessageItem == null)
                            {
                                return null;
                            }

                            // Must come before raiseAttachmentEventObj: it rebuilds
                            // m_embededAttachmentOffset for this item, and the raise step copies
                            // embedded offsets from there.
                            this.checkEmbededAttachment(ref genericMessageItem);
                            if (edbFolder != null && (f_attachOffsetList != null))
                            {
                                raiseAttachmentEventObj(genericMessageItem, p_objJournalId.m_objFolderID.m_objMailboxId.m_strMailboxID, 
                                    edbFolder.strFolderID, strJournalId, f_attachOffsetList, IPMClassType.Journal, p_oAttachFilter);
                            }

                            // The as-cast gives null when the built item is not a JournalItem. The
                            // id assignment on the next line then throws, the catch logs it, and
                            // null is returned.
                            objJournal = genericMessageItem as JournalItem;
                            objJournal.Journal_ID = p_objJournalId;

                            // The folder path is copied from the EdbFolder, which the scan set
                            // while walking the tree.
                            if (edbFolder != null)
                            {
                                objJournal.FolderPath = edbFolder.FolderPath;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                strJournalId = null;
                f_otemp = null;
                edbFolder = null;
                p_oAttachFilter = null;
            }

            return objJournal;
        }

        /// <summary>
        /// To Read Note From Note Id
        /// </summary>
        /// <param name="p_objNoteId">Note Id Object</param>
        /// <param name="p_oGetParams">Get Parameters</param>
        /// <returns>Object Of NoteItem</returns>
        private NoteItem readNote(NoteID p_objNoteId, GetParams p_oGetParams)
        {
            #region Variable Declaration
            // Same two-path lookup as readJournal. The only differences are EdbNote.f_hshNoteMap,
            // enmHashMap.NOTE, the folder's GetNote, and the StickyNote attachment type.
            NoteItem objNote = null;
            string strNoteId = string.Empty;
            string sFolderID = string.Empty;
            string sMailboxId = string.Empty;
            EdbEngine.EdbMessageOffset f_otemp = null;

            GenericMessageItem genericMessageItem = null;
            ArrayList f_attachOffsetList = null;
            EdbFolder edbFolder = null;
            AttachFilterOptions p_oAttachFilter = null;
            #endregion
            try
            {
                #region If Get Param != null Then initialise
                if (p_oGetParams != null)
                {
                    p_oAttachFilter = p_oGetParams.AttachFilter;
                }
                #endregion

                if (p_objNoteId != null)
                {
                    strNoteId = p_objNoteId.strNoteID;
                    sFolderID = p_objNoteId.m_objFolderID.m_strFolderID;
                    sMailboxId = p_objNoteId.m_objFolderID.m_objMailboxId.m_strMailboxID;
                    // Stop is checked before the id parts are validated, so a stopped reader
                    // returns null for any id.
                    if (this.m_appVariables.isStopEventRaised)
                    {
                        return objNote;
                    }

                    if (!string.IsNullOrEmpty(strNoteId) && !string.IsNullOrEmpty(sFolderID) && !string.IsNullOrEmpty(sMailboxId))
                    {
                        edbFolder = findFolder(sMailboxId, sFolderID);
                        if (edbFolder != null)
                        {
                            f_otemp = this.m_masterMessageOffsetHash[strNoteId] as EdbEngine.EdbMessageOffset;
                            if (f_otemp != null)
                            {
                                #region Information for HashMap
                                // The note map gets the same recover-as-object mark before the
                                // record is re-read from its offset.
                                EdbNote.f_hshNoteMap[strNoteId] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                                #endregion

                                //read from Offset
                                #region Read message From Msg Table
                                if (f_otemp != null)
                                {
                                    getMessageFromOffset(f_otemp, strNoteId);
                                }
                                #endregion

                                //Fetch Generic Message Object                        
                                #region Fetch Generic Message
                                lock (this.m_appVariables.lock_hshMessageMap)
                                {
                                    MsgParam objMsgParam = new MsgParam();
                                    edbFolder.GetGenericMessage(strNoteId, ref genericMessageItem, ref f_otemp, ref f_attachOffsetList, ref objMsgParam, ref EdbNote.f_hshNoteMap, enmHashMap.NOTE);
                                }
                                #endregion
                            }
                            else
                            {
                                if (edbFolder.m_dtabItems == null)
                                {
                                    edbFolder.getViewTable();
                                }

                                if (edbFolder.m_dtabItems != null && edbFolder.m_dtabItems.Rows.Count > 0)
                                {
                                    // Same quote doubling as the other read methods keeps ids with
                                    // apostrophes from breaking the Select expression.
                                    DataRow[] foundRows = edbFolder.m_dtabItems.Select("Id = '" + strNoteId.Replace("'", "''") + "'");
                                    if (foundRows != null && foundRows.Length > 0)
                                    {
                                        edbFolder.GetNote(foundRows[0].ItemArray, out genericMessageItem, out f_otemp, out f_attachOffsetList);
                                    }
                                }
                            }

                            // Embedded offsets for this note are gathered before its attachments
                            // are raised, for the same ordering reason as in readJournal.
                            checkEmbededAttachment(ref genericMessageItem);
                            if (edbFolder != null && (f_attachOffsetList != null))
                            {
                                raiseAttachmentEventObj(genericMessageItem, p_objNoteId.m_objFolderID.m_objMailboxId.m_strMailboxID,
                                    edbFolder.strFolderID, strNoteId, f_attachOffsetList, IPMClassType.StickyNote, p_oAttachFilter);
                            }

                            // The cast yields null for an item of another class, which makes the
                            // id assignment throw into the catch.
                            objNote = genericMessageItem as NoteItem;
                            objNote.Note_ID = p_objNoteId;

                            if (edbFolder != null)
                            {
                                objNote.FolderPath = edbFolder.FolderPath;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                strNoteId = null;
                f_otemp = null;
                edbFolder = null;
                p_oAttachFilter = null;
            }

            return objNote;
        }

        /// <summary>
        /// To Read Task From Task Id
        /// </summary>
        /// <param name="p_objTaskId">Task Id Object</param>
        /// <param name="p_oGetParams">Get Parameters</param>
        /// <returns>Object Of TaskItem</returns>
        private TaskItem readTask(TaskID p_objTaskId, GetParams p_oGetParams)
        {
            #region Variable Declaration
            // Same lookup as readJournal with EdbTask.m_hshTaskMap and GetTask, plus an item
            // filter. When GetParams carries an email filter, an item that fails applyFilter
            // returns null before its attachments are raised or its id is set.
            TaskItem objTask = null;
            string strTaskId = string.Empty;
            string sFolderID = string.Empty;
            string sMailboxId = string.Empty;
            EdbEngine.EdbMessageOffset f_otemp = null;

            EdbFolder edbFolder = null;
            AttachFilterOptions p_oAttachFilter = null;

            GenericMessageItem genericMessageItem = null;
            ArrayList f_attachOffsetList = null;
            #endregion
            try
            {
                // GetParams is read only after the id is known to be non-null; the result matches
                // the other read methods.
                if (p_objTaskId != null)
                {
                    #region If Get Param != null Then initialise
                    if (p_oGetParams != null)
                    {
                        p_oAttachFilter = p_oGetParams.AttachFilter;
                    }
                    #endregion

                    strTaskId = p_objTaskId.strTaskID;
                    sFolderID = p_objTaskId.m_objFolderID.m_strFolderID;
                    sMailboxId = p_objTaskId.m_objFolderID.m_objMailboxId.m_strMailboxID;

                    if (!string.IsNullOrEmpty(strTaskId) && !string.IsNullOrEmpty(sFolderID) && !string.IsNullOrEmpty(sMailboxId))
                    {

                        // Here the stop test comes after the id parts are validated, so invalid
                        // ids return null with or without a stop.
                        if (this.m_appVariables.isStopEventRaised)
                        {
                            return objTask;
                        }

                        edbFolder = findFolder(sMailboxId, sFolderID);
                        if (edbFolder != null)
                        {
                            f_otemp = this.m_masterMessageOffsetHash[strTaskId] as EdbEngine.EdbMessageOffset;
                            if (f_otemp != null)
                            {
                                #region Information for HashMap
                                // The task map is marked before the record is re-read from its
                                // offset, as in the other read methods.
                                EdbTask.m_hshTaskMap[strTaskId] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                                #endregion

                                //read from Offset
                                #region Read message From Msg Table
                                if (f_otemp != null)
                                {
                                    getMessageFromOffset(f_otemp, strTaskId);
                                }
                                #endregion

                                //Fetch Generic Message Object                        
                                #region Fetch Generic Message
                                lock (this.m_appVariables.lock_hshMessageMap)
                                {
                                    MsgParam objMsgParam = new MsgParam();
                                    edbFolder.GetGenericMessage(strTaskId, ref genericMessageItem, ref f_otemp, ref f_attachOffsetList, ref objMsgParam, ref EdbTask.m_hshTaskMap, enmHashMap.TASK);
                                }
                                #endregion
                            }
                            else
                            {
                                if (edbFolder.m_dtabItems == null)
                                {
                                    edbFolder.getViewTable();
                                }

                                if (edbFolder.m_dtabItems != null && edbFolder.m_dtabItems.Rows.Count > 0)
                                {
                                    DataRow[] foundRows = edbFolder.m_dtabItems.Select("Id = '" + strTaskId.Replace("'", "''") + "'");
                                    if (foundRows != null && foundRows.Length > 0)
                                    {
                                        edbFolder.GetTask(foundRows[0].ItemArray, out genericMessageItem, out f_otemp, out f_attachOffsetList);
                                    }
                                }
                            }

                            // No item means nothing to filter or raise, so null is returned here.
                            if (genericMessageItem == null)
                            {
                                return null;
                            }

                            #region Apply Filter
                            // A filter error is logged and the item is kept, so an item whose
                            // filter check throws is still returned.
                            SysReader2CommanMethods objHelperMethods = null;
                            try
                            {
                                // The filter runs only when GetParams has an ObjectFilter with
                                // bIsEmailFilter set; in every other case the item passes.
                                if (p_oGetParams != null && p_oGetParams.ObjectFilter != null && p_oGetParams.ObjectFilter.bIsEmailFilter == true)
                                {
                                    bool isMailFiletrPass = false;
                                    objHelperMethods = new SysReader2CommanMethods();
                                    objHelperMethods.applyFilter(ref isMailFiletrPass, p_oGetParams, genericMessageItem, MailItemType.Task);
                                    if (isMailFiletrPass == false)
                                    {
                                        return null;
                                    }
                                }
                            }
                            catch (Exception ex1)
                            {
                                EdbEngine.ObjectHolder.m_objLogFile.Error(ex1.Message + "[GetMail:ApplyFilter]");
                                EdbEngine.ObjectHolder.m_objLogFile.Error(ex1.StackTrace.ToString());
                            }
                            finally
                            {
                                objHelperMethods = null;
                            }
                            #endregion

                            // Offsets of embedded messages are gathered after filtering and before
                            // attachments are raised, so a filtered-out task raises no
                            // attachments.
                            this.checkEmbededAttachment(ref genericMessageItem);
                            if (edbFolder != null && (f_attachOffsetList != null))
                            {
                                raiseAttachmentEventObj(genericMessageItem, p_objTaskId.m_objFolderID.m_objMailboxId.m_strMailboxID,
                                edbFolder.strFolderID, strTaskId, f_attachOffsetList, IPMClassType.Task, p_oAttachFilter);
                            }

                            // A built item of another class casts to null and the following id
                            // assignment ends in the catch with null returned.
                            objTask = genericMessageItem as TaskItem;
                            objTask.Task_ID = p_objTaskId;

                            if (edbFolder != null)
                            {
                                objTask.FolderPath = edbFolder.FolderPath;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                strTaskId = null;
                f_otemp = null;
                edbFolder = null;
                p_oAttachFilter = null;
            }

            return objTask;
        }

        /// <summary>
        /// To Read Calendar From Calendar Id
        /// </summary>
        /// <param name="p_objCalendarId">CalendarId Object</param>
        /// <param name="p_oGetParams">Get Parameters</param>
        /// <returns>Object Of Appointment</returns>
        private AppointmentItem readCalendar(AppointmentID p_objCalendarId, GetParams p_oGetParams)
        {
            #region Variable Declaration
            // Builds an appointment as readTask does, then sets recurrence when RecurrenceState is
            // present, applies time-zone handling, raises attachments with the Calendar type, and
            // in Migration mode writes an .ics file to the destination folder.
            AppointmentItem objCalendar = null;
            string strCalendarId = string.Empty;
            string sFolderID = string.Empty;
            string sMailboxId = string.Empty;
            GenericMessageItem objTempGenericMessage = null;
            EdbEngine.EdbMessageOffset f_otemp = null;

            EdbFolder objFolder = null;
            ArrayList f_attachOffsetList = null;
            AttachFilterOptions p_oAttachFilter = null;
            #endregion

            try
            {
                #region If Get Param != null Then initialise
                if (p_oGetParams != null)
                {
                    p_oAttachFilter = p_oGetParams.AttachFilter;
                }
                #endregion

                if (p_objCalendarId != null)
                {
                    strCalendarId = p_objCalendarId.strCalendarID;
                    sFolderID = p_objCalendarId.m_objFolderID.m_strFolderID;
                    sMailboxId = p_objCalendarId.m_objFolderID.m_objMailboxId.m_strMailboxID;

                    if (this.m_appVariables.isStopEventRaised)
                    {
                        return objCalendar;
                    }

                    if (!string.IsNullOrEmpty(strCalendarId) && !string.IsNullOrEmpty(sFolderID) && !string.IsNullOrEmpty(sMailboxId))
                    {

                        objFolder = findFolder(sMailboxId, sFolderID);
                        if (objFolder != null)
                        {
                            // A stored offset means the appointment was seen during a scan;
                            // otherwise the folder's view table is searched.
                            f_otemp = this.m_masterMessageOffsetHash[strCalendarId] as EdbEngine.EdbMessageOffset;
                            if (f_otemp != null)
                            {
                                #region Information for HashMap
                                // Marks the id in the calendar map before the record is re-read
                                // and built from its offset.
                                EdbCalendar.m_hshCalendarMap[strCalendarId] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                                #endregion

                                //read from Offset
                                #region Read message From Msg Table
                                if (f_otemp != null)
                                {
                                    getMessageFromOffset(f_otemp, strCalendarId);
                                }
                                #endregion

                                //Fetch Generic Message Object                        
                                #region Fetch Generic Message
                                lock (this.m_appVariables.lock_hshMessageMap)
                                {
                                    MsgParam objMsgParam = new MsgParam();
                                    objFolder.GetGenericMessage(strCalendarId, ref objTempGenericMessage, ref f_otemp, ref f_attachOffsetList, ref objMsgParam, ref EdbCalendar.m_hshCalendarMap, enmHashMap.CALENDAR);
                                }
                                #endregion
                            }
                            else
                            {
                                if (objFolder.m_dtabItems == null)
                                {
                                    objFolder.getViewTable();
                                }

                                if (objFolder.m_dtabItems != null && objFolder.m_dtabItems.Rows.Count > 0)
                                {
                                    DataRow[] foundRows = objFolder.m_dtabItems.Select("Id = '" + strCalendarId.Replace("'", "''") + "'");
                                    if (foundRows != null && foundRows.Length > 0)
                                    {
                                        objFolder.GetCalendar(foundRows[0].ItemArray, out objTempGenericMessage, out f_otemp, out f_attachOffsetList);
                                    }
                                }
                            }

                            // Without a built item nothing below can run, so null is returned.
                            if (objTempGenericMessage == null)
                            {
                                return null;
                            }

                            #region Apply Filter
                            // Same item filter as readTask, with MailItemType.Calendar. On a
                            // filter error the item is kept.
                            SysReader2CommanMethods objHelperMethods = null;
                            try
                            {
                                if (p_oGetParams != null && p_oGetParams.ObjectFilter != null && p_oGetParams.ObjectFilter.bIsEmailFilter == true)
                                {
                                    bool isMailFiletrPass = false;
                                    objHelperMethods = new SysReader2CommanMethods();
                                    objHelperMethods.applyFilter(ref isMailFiletrPass, p_oGetParams, objTempGenericMessage, MailItemType.Calendar);
                                    if (isMailFiletrPass == false)
                                    {
                                        return null;
                                    }
                                }
                            }
                            catch (Exception ex1)
                            {
                                EdbEngine.ObjectHolder.m_objLogFile.Error(ex1.Message + "[GetMail:ApplyFilter]");
                                EdbEngine.ObjectHolder.m_objLogFile.Error(ex1.StackTrace.ToString());
                            }

                            // Recurrence and time-zone setup below need a helper, and one exists
                            // only if the filter step ran, so it is created here otherwise.
                            if (objHelperMethods == null)
                            {
                                objHelperMethods = new SysReader2CommanMethods();
                            }
                            #endregion

                            // Embedded offsets are gathered before the cast, so they are ready
                            // when attachments are raised further down.
                            checkEmbededAttachment(ref objTempGenericMessage);
                            objCalendar = objTempGenericMessage as AppointmentItem;

                            // A present RecurrenceState marks the item recurring before
                            // setRecuurence fills in the pattern.
                            if ((objCalendar != null) && (objCalendar.RecurrenceState != null))
                            {
                                objCalendar.IsRecurring = true;
                                objHelperMethods.setRecuurence(objCalendar);
                            }
                            
                            if (objCalendar != null)
                            {
                                // setTimeZone runs for every appointment that survived the cast,
                                // recurring or not.
                                objHelperMethods.setTimeZone(ref objCalendar);
                            }
                            // Attachments are raised after recurrence and time zone are set, so
                            // attachment listeners receive a finished parent item.
                            if (objFolder != null && (f_attachOffsetList != null))
                            {
                                raiseAttachmentEventObj(objCalendar, p_objCalendarId.m_objFolderID.m_objMailboxId.m_strMailboxID,
                                    objFolder.strFolderID, strCalendarId, f_attachOffsetList, IPMClassType.Calendar, p_oAttachFilter);
                            }


                            if (objCalendar != null)
                            {
                                objCalendar.Appointment_ID = p_objCalendarId;
                            }

                            // Only the folder test guards this line, so an item that cast to null
                            // makes it throw into the catch and null is returned.
                            if (objFolder != null)
                            {
                                objCalendar.FolderPath = objFolder.FolderPath;
                            }

                            // The .ics file is written only in Migration mode and only after id
                            // and folder path are set, so the file is made from the finished item.
                            if ((p_oGetParams != null) && (objCalendar != null) && (p_oGetParams.EnumMode.Equals(Mode.Migration)))
                            {
                                objHelperMethods = new SysReader2CommanMethods();
                                objHelperMethods.CreateIcsFile(ref objCalendar, m_strDestFolderPath);
                                objHelperMethods = null;
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                strCalendarId = null;
                f_otemp = null;
                objTempGenericMessage = null;
                objFolder = null;

                p_oAttachFilter = null;
            }
            return objCalendar;
        }

        /// <summary>
        /// To Read Contact From Contact Id
        /// </summary>
        /// <param name="p_objContactId">ContactId Object</param>
        /// <param name="p_oGetParams">Get Parameters</param>
        /// <returns>Object Of Contact</returns>
        private ContactItem readContact(ContactID p_objContactId, GetParams p_oGetParams)
        {
            #region Variable Declaration
            // Same two-path lookup with EdbContact.m_hshContactMap, enmHashMap.CONTACT, GetContact
            // and the Contact attachment type.
            ContactItem objContact = null;
            string strContactId = string.Empty;
            string sFolderID = string.Empty;
            string sMailboxId = string.Empty;
            GenericMessageItem objTempGenericMessage = null;
            EdbEngine.EdbMessageOffset f_otemp = null;

            EdbFolder objFolder = null;
            ArrayList f_attachOffsetList = null;
            AttachFilterOptions p_oAttachFilter = null;
            #endregion
            try
            {
                #region If Get Param != null Then initialise
                if (p_oGetParams != null)
                {
                    p_oAttachFilter = p_oGetParams.AttachFilter;
                }
                #endregion

                if (p_objContactId != null)
                {
                    strContactId = p_objContactId.strContactID;
                    sFolderID = p_objContactId.m_objFolderID.m_strFolderID;
                    sMailboxId = p_objContactId.m_objFolderID.m_objMailboxId.m_strMailboxID;

                    if (this.m_appVariables.isStopEventRaised)
                    {
                        return objContact;
                    }

                    if (!string.IsNullOrEmpty(strContactId) && !string.IsNullOrEmpty(sFolderID) && !string.IsNullOrEmpty(sMailboxId))
                    {
                        objFolder = findFolder(sMailboxId, sFolderID);
                        if (objFolder != null)
                        {
                            // As in the other read methods, an offset recorded during a scan
                            // selects the direct re-read path.
                            f_otemp = this.m_masterMessageOffsetHash[strContactId] as EdbEngine.EdbMessageOffset;
                            if (f_otemp != null)
                            {
                                #region Information for HashMap
                                // The contact map gets the recover-as-object mark before the
                                // record is re-read.
                                EdbContact.m_hshContactMap[strContactId] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                                #endregion

                                //read from Offset
                                #region Read message From Msg Table
                                if (f_otemp != null)
                                {
                                    getMessageFromOffset(f_otemp, strContactId);
                                }
                                #endregion

                                //Fetch Generic Message Object                        
                                #region Fetch Generic Message
                                lock (this.m_appVariables.lock_hshMessageMap)
                                {
                                    MsgParam objMsgParam = new MsgParam();
                                    objFolder.GetGenericMessage(strContactId, ref objTempGenericMessage, ref f_otemp, ref f_attachOffsetList, ref objMsgParam, ref EdbContact.m_hshContactMap, enmHashMap.CONTACT);
                                }
                                #endregion
                            }
                            else
                            {
                                if (objFolder.m_dtabItems == null)
                                {
                                    objFolder.getViewTable();
                                }

                                if (objFolder.m_dtabItems != null && objFolder.m_dtabItems.Rows.Count > 0)
                                {
                                    DataRow[] foundRows = objFolder.m_dtabItems.Select("Id = '" + strContactId.Replace("'", "''") + "'");
                                    if (foundRows != null && foundRows.Length > 0)
                                    {
                                        objFolder.GetContact(foundRows[0].ItemArray, out objTempGenericMessage, out f_otemp, out f_attachOffsetList);
                                    }
                                }
                            }

                            if (objTempGenericMessage == null)
                            {
                                return null;
                            }

                            // Embedded offsets are collected before raiseAttachmentEventObj, which
                            // copies them into the master attachment map.
                            checkEmbededAttachment(ref objTempGenericMessage);
                            if (objFolder != null && (f_attachOffsetList != null))
                            {
                                raiseAttachmentEventObj(objTempGenericMessage, p_objContactId.m_objFolderID.m_objMailboxId.m_strMailboxID,
                                    objFolder.strFolderID, strContactId, f_attachOffsetList, IPMClassType.Contact, p_oAttachFilter);
                            }

                            // A non-contact item casts to null, and the id assignment then throws
                            // into the catch.
                            objContact = objTempGenericMessage as ContactItem;
                            objContact.Contact_ID = p_objContactId;

                            if (objFolder != null)
                            {
                                // The folder path goes to FoldePath, the property name ContactItem
                                // exposes.
                                objContact.FoldePath = objFolder.FolderPath;
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                strContactId = null;
                f_otemp = null;
                objTempGenericMessage = null;
                objFolder = null;

                p_oAttachFilter = null;
            }
            return objContact;
        }

        /// <summary>
        /// Reads a distribution list through the contact path. It marks EdbContact.m_hshContactMap,
        /// passes enmHashMap.CONTACT and uses the folder's GetContact; only the DistList attachment
        /// type and the final cast differ. A built item that is not a DistListItem casts to null,
        /// and the method ends in its catch with null.
        /// </summary>
        private DistListItem readDistList(DistributionListID p_objContactId, GetParams p_oGetParams)
        {
            #region Variable Declaration
            DistListItem objContact = null;
            string strContactId = string.Empty;
            string sFolderID = string.Empty;
            string sMailboxId = string.Empty;
            GenericMessageItem objTempGenericMessage = null;
            EdbEngine.EdbMessageOffset f_otemp = null;

            EdbFolder objFolder = null;
            ArrayList f_attachOffsetList = null;
            AttachFilterOptions p_oAttachFilter = null;
            #endregion
            try
            {
                #region If Get Param != null Then initialise
                if (p_oGetParams != null)
                {
                    p_oAttachFilter = p_oGetParams.AttachFilter;
                }
                #endregion

                if (p_objContactId != null)
                {
                    // The distribution-list id string is the key for the offset map and the
                    // contact map alike.
                    strContactId = p_objContactId.strDistributionListID;
                    sFolderID = p_objContactId.m_objFolderID.m_strFolderID;
                    sMailboxId = p_objContactId.m_objFolderID.m_objMailboxId.m_strMailboxID;

                    if (this.m_appVariables.isStopEventRaised)
                    {
                        return objContact;
                    }

                    if (!string.IsNullOrEmpty(strContactId) && !string.IsNullOrEmpty(sFolderID) && !string.IsNullOrEmpty(sMailboxId))
                    {
                        objFolder = findFolder(sMailboxId, sFolderID);
                        if (objFolder != null)
                        {
                            f_otemp = this.m_masterMessageOffsetHash[strContactId] as EdbEngine.EdbMessageOffset;
                            if (f_otemp != null)
                            {
                                #region Information for HashMap
                                // The contact map, not a separate list map, is marked here,
                                // matching the CONTACT map kind passed to GetGenericMessage.
                                EdbContact.m_hshContactMap[strContactId] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                                #endregion

                                //read from Offset
                                #region Read message From Msg Table
                                if (f_otemp != null)
                                {
                                    getMessageFromOffset(f_otemp, strContactId);
                                }
                                #endregion

                                //Fetch Generic Message Object                        
                                #region Fetch Generic Message
                                lock (this.m_appVariables.lock_hshMessageMap)
                                {
                                    MsgParam objMsgParam = new MsgParam();
                                    objFolder.GetGenericMessage(strContactId, ref objTempGenericMessage, ref f_otemp, ref f_attachOffsetList, ref objMsgParam, ref EdbContact.m_hshContactMap, enmHashMap.CONTACT);
                                }
                                #endregion
                            }
                            else
                            {
                                if (objFolder.m_dtabItems == null)
                                {
                                    objFolder.getViewTable();
                                }

                                if (objFolder.m_dtabItems != null && objFolder.m_dtabItems.Rows.Count > 0)
                                {
                                    DataRow[] foundRows = objFolder.m_dtabItems.Select("Id = '" + strContactId.Replace("'", "''") + "'");
                                    if (foundRows != null && foundRows.Length > 0)
                                    {
                                        // The view-table path also builds the item with
                                        // GetContact; the cast below decides whether it is usable
                                        // as a list.
                                        objFolder.GetContact(foundRows[0].ItemArray, out objTempGenericMessage, out f_otemp, out f_attachOffsetList);
                                    }
                                }
                            }

                            if (objTempGenericMessage == null)
                            {
                                return null;
                            }

                            checkEmbededAttachment(ref objTempGenericMessage);
                            if (objFolder != null && (f_attachOffsetList != null))
                            {
                                raiseAttachmentEventObj(objTempGenericMessage, p_objContactId.m_objFolderID.m_objMailboxId.m_strMailboxID,
                                    objFolder.strFolderID, strContactId, f_attachOffsetList, IPMClassType.DistList, p_oAttachFilter);
                            }

                            // The cast can yield null if GetContact built some other class, and
                            // the id assignment then throws into the catch.
                            objContact = objTempGenericMessage as DistListItem;
                            objContact.DistList_ID = p_objContactId;

                            if (objFolder != null)
                            {
                                objContact.FolderPath = objFolder.FolderPath;
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                strContactId = null;
                f_otemp = null;
                objTempGenericMessage = null;
                objFolder = null;

                p_oAttachFilter = null;
            }
            return objContact;
        }

        /// <summary>
        /// To Read Mail (Email) from Mail Id
        /// </summary>
        /// <param name="p_objMailId">MailId Object</param>
        /// <param name="p_oGetParams">Get Parameters</param>
        /// <returns>Object Of Mail</returns>
        private Mail readMail(MailID p_objMailId, GetParams p_oGetParams)
        {
            #region Variable Declaration
            // Builds one mail by id through the same offset-or-view lookup, using m_hshMessageMap
            // and GetMessageAsObject. It then applies the email filter, writes a type code from
            // the folder's container class onto the caller's MailID, raises attachments, writes an
            // EML file when needed, and sets id, EML path, folder path and MD5. The caller's
            // MailID object is changed in place.
            Mail email = null;
            string mailId = string.Empty;
            string sFolderID = string.Empty;
            string sMailboxId = string.Empty;
            string emlFilePath = string.Empty;
            EdbEngine.EdbMessageOffset f_otemp = null;

            EdbFolder edbFolder = null;
            AttachFilterOptions p_oAttachFilter = null;

            GenericMessageItem genericMessageItem = null;
            ArrayList f_attachOffsetList = null;
            #endregion

            try
            {
                if (p_objMailId != null)
                {
                    #region If Get Param != null Then initialise
                    if (p_oGetParams != null)
                    {
                        p_oAttachFilter = p_oGetParams.AttachFilter;
                    }
                    #endregion

                    #region If Param Not Null
                    // All three parts come from the caller's MailID. An empty part skips all
                    // reading below, and the method returns null.
                    mailId = p_objMailId.m_strMailID;
                    sFolderID = p_objMailId.m_objFolderID.m_strFolderID;
                    sMailboxId = p_objMailId.m_objFolderID.m_objMailboxId.m_strMailboxID;
                    if (this.m_appVariables.isStopEventRaised)
                    {
                        return email;
                    }

                    if (!string.IsNullOrEmpty(mailId) && !string.IsNullOrEmpty(sFolderID) && !string.IsNullOrEmpty(sMailboxId))
                    {
                        edbFolder = findFolder(sMailboxId, sFolderID);
                        if (edbFolder != null)
                        {
                            // A stored offset means the mail was raised during a scan, so its
                            // record can be re-read from its table directly.
                            f_otemp = this.m_masterMessageOffsetHash[mailId] as EdbEngine.EdbMessageOffset;
                            if (f_otemp != null)
                            {
                                #region Information for HashMap
                                // The map write is locked because GetGenericMessage calls for
                                // every item kind read and update maps under this same lock.
                                lock (this.m_appVariables.lock_hshMessageMap)
                                {
                                    this.m_appVariables.m_hshMessageMap[mailId] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                                }
                                #endregion

                                //read from Offset
                                #region Read message From Msg Table
                                if (f_otemp != null)
                                {
                                    // The record is re-read from its table before the item is
                                    // built from it.
                                    getMessageFromOffset(f_otemp, mailId);
                                }
                                #endregion

                                //Fetch Generic Message Object                        
                                #region Fetch Generic Message
                                MsgParam objMsgParam = new MsgParam();
                                // The message map is passed by ref under the lock so
                                // GetGenericMessage sees the mark written just above.
                                lock (this.m_appVariables.lock_hshMessageMap)
                                {
                                    edbFolder.GetGenericMessage(mailId, ref genericMessageItem, ref f_otemp, ref f_attachOffsetList, ref objMsgParam, ref this.m_appVariables.m_hshMessageMap, enmHashMap.MAIL);
                                }
                                #endregion
                            }
                            else
                            {
                                if (edbFolder.m_dtabItems == null)
                                {
                                    edbFolder.getViewTable();
                                }

                                if (edbFolder.m_dtabItems != null && edbFolder.m_dtabItems.Rows.Count > 0)
                                {
                                    // Same quote doubling as in the other read methods; only the
                                    // first row whose Id matches is used.
                                    DataRow[] foundRows = edbFolder.m_dtabItems.Select("Id = '" + mailId.Replace("'", "''") + "'");
                                    if (foundRows != null && foundRows.Length > 0)
                                    {
                                        edbFolder.GetMessageAsObject(foundRows[0].ItemArray, true, out genericMessageItem, out f_otemp, out f_attachOffsetList);
                                    }
                                }
                            }

                            // No row and no offset means there is nothing to filter, convert or
                            // return.
                            if (genericMessageItem == null)
                            {
                                return null;
                            }

                            #region Apply Filter
                            // Same email filter as readTask with MailItemType.Mail. A filter error
                            // keeps the mail.
                            SysReader2CommanMethods objHelperMethods = null;
                            try
                            {
                                if (p_oGetParams != null && p_oGetParams.ObjectFilter != null && p_oGetParams.ObjectFilter.bIsEmailFilter == true)
                                {
                                    bool isMailFiletrPass = false;
                                    objHelperMethods = new SysReader2CommanMethods();
                                    objHelperMethods.applyFilter(ref isMailFiletrPass, p_oGetParams, genericMessageItem, MailItemType.Mail);
                                    if (isMailFiletrPass == false)
                                    {
                                        return null;
                                    }
                                }
                            }
                            catch (Exception ex1)
                            {
                                EdbEngine.ObjectHolder.m_objLogFile.Error(ex1.Message + "[GetMail:ApplyFilter]");
                                EdbEngine.ObjectHolder.m_objLogFile.Error(ex1.StackTrace.ToString());
                            }
                            finally
                            {
                                objHelperMethods = null;
                            }
                            #endregion

                            // The EML name is destination folder, reader GUID and item id:
                            // destination "Out" and id "42" give "Out\<guid>_42.eml". The path is
                            // set on the mail even when no file is written.
                            emlFilePath = m_strDestFolderPath + "\\" + m_ReaderGuid + "_" + mailId + ".eml";

                            // Stop is checked again before any file output.
                            if (m_appVariables.isStopEventRaised)
                            {
                                return email;
                            }

                            // Writes a numeric type code onto the caller's folder id from the
                            // container class. Every class not listed, IPF.Note included, gets 4,
                            // the same mapping SetFolderTypeInFolderID uses.
                            switch (edbFolder.strContainerClass)
                            {
                                case "IPF.Appointment":
                                    p_objMailId.m_objFolderID.m_FolderType = 1;
                                    break;
                                case "IPF.Contact":
                                    p_objMailId.m_objFolderID.m_FolderType = 7;
                                    break;
                                case "IPF.Journal":
                                    p_objMailId.m_objFolderID.m_FolderType = 3;
                                    break;
                                case "IPF.StickyNote":
                                    p_objMailId.m_objFolderID.m_FolderType = 5;
                                    break;
                                case "IPF.Task":
                                    p_objMailId.m_objFolderID.m_FolderType = 6;
                                    break;
                                default:
                                    p_objMailId.m_objFolderID.m_FolderType = 4;
                                    break;
                            }

                            // Must run before raiseAttachmentEvent so this mail's embedded offsets
                            // are in m_embededAttachmentOffset when the attachments are raised.
                            if (genericMessageItem != null)
                            {
                                this.checkEmbededAttachment(ref genericMessageItem);
                            }

                            // Attachments go through the mail variant, which gives AttachmentIDs
                            // no item type and lower-cases both sides of the extension test.
                            if (f_attachOffsetList != null)
                            {
                                raiseAttachmentEvent(ref genericMessageItem, p_objMailId.m_objFolderID.m_objMailboxId.m_strMailboxID,
                                    edbFolder.strFolderID, mailId, f_attachOffsetList, p_oAttachFilter);
                            }
                                

                            // An existing EML file is kept as is. A new one is written when there
                            // are no GetParams or the mode is Migration; other modes only return
                            // the object.
                            if (!File.Exists(emlFilePath))
                            {
                                bool bConvertToEML = false;
                                if (p_oGetParams == null)
                                {
                                    bConvertToEML = true;
                                }
                                if (p_oGetParams != null && (p_oGetParams.EnumMode.Equals(Mode.Migration)))
                                {
                                    bConvertToEML = true;
                                }
                                if (bConvertToEML == true)
                                {
                                    // Only a genuine Mail is converted; another item class leaves
                                    // no EML file.
                                    Mail objTempMail = genericMessageItem as Mail;
                                    MailManipulator objMailManipulator = new MailManipulator();
                                    if (objTempMail != null)
                                    {
                                        objMailManipulator.convertEmailItemToEml(ref objTempMail, emlFilePath, m_strDestFolderPath);
                                    }
                                }
                            }

                            // A built item of a class other than Mail makes this cast null and the
                            // next line throw into the catch, so null is returned.
                            email = genericMessageItem as Mail;
                            email.m_objMailID = p_objMailId;
                            email.m_strEMLFilePath = emlFilePath;
                            email.m_strFolderPath = edbFolder.FolderPath;

                            // MD5 is computed last, after attachments have been raised and any EML
                            // has been written.
                            MailManipulator objMailMngr = new MailManipulator();
                            if (email != null)
                            {
                                email.MD5 = objMailMngr.GetMD5Value(email);
                            }
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                mailId = null;
                f_otemp = null;
                edbFolder = null;
                p_oAttachFilter = null;
            }
            return email;
        }

        /// <summary>
        /// To Read Mail (Email) from Mail Id
        /// </summary>
        /// <param name="p_objMailId">MailId Object</param>
        /// <returns>Object Of Mail</returns>
        public Mail GetMail(MailID p_objMailId)
        {
            // Reads with no GetParams, so no item or attachment filter applies and a missing EML
            // file is written.
            Mail email = null;
            #region If Param Not Null
            email = readMail(p_objMailId, null);
            #endregion

            return email;
        }

        /// <summary>
        /// To Get List Of Emails From List Of Mail Id
        /// </summary>
        /// <param name="p_objMailId">List Of MailId</param>
        /// <returns>Count Of Mail Items</returns>
        public uint GetMailList(MailID[] p_objMailId)
        {
            // Reads each id through GetMail and raises eGetMail for each non-null mail. The return
            // is the number of mails raised. The stop test comes after the read, so a mail fetched
            // just as stop is raised is dropped without an event. Null ids are skipped, and a
            // failing id is logged before the next one is tried.
            uint uiMailCount = 0;
            try
            {
                if ((p_objMailId != null) && (p_objMailId.Length > 0))
                {
                    foreach (MailID objMailId in p_objMailId)
                    {
                        try
                        {
                            if (objMailId != null)
                            {
                                Mail email = GetMail(objMailId);
                                if (this.m_appVariables.isStopEventRaised)
                                {
                                    break;
                                }
                                if ((email != null) && (this.eGetMail != null))
                                {
                                    this.eGetMail(email);
                                    uiMailCount++;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                            EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                return 0;
            }
            return uiMailCount;
        }
        #endregion

        #region "Fetching Mails By Filter Based Search"
        /// <summary>
        /// private function that call all other sub functions required to fechh messages for a given folder
        /// </summary>
        /// <param name="p_objFolderIds"> Folder ID</param> 
        /// <param name="p_oGetparams">This is Preffered way of access data. Using this, user can pass filters and some basic parameters (Mail/Appoingmnet, whether storing should be done or not,, etc),</param>
        /// <returns> Integer value as count of mails found</returns>
        private uint processFolderItems(FolderID p_objFolderIds, GetParams p_oGetparams)
        {
            #region Variable Declaration
            // Locates the folder, reads its items through getFolder, then raises
            // eFolderItemsCompletion with the folder id and item count. An unknown folder still
            // gets a completion event, with count 0. A forced garbage collection follows each
            // folder. An exception skips the event and returns 0.
            EdbFolder edbFolder = null;
            uint uiItemCount = 0;
            ClsFolderCompletion folderComp = new ClsFolderCompletion();
            #endregion

            try
            {
                if (p_objFolderIds != null)
                {
                    // Both lookups come from the caller's FolderID; in public mode findFolder
                    // ignores the mailbox part.
                    edbFolder = findFolder(p_objFolderIds.m_objMailboxId.m_strMailboxID, p_objFolderIds.m_strFolderID);
                    if (edbFolder != null)
                    {
                        // ThreadParams wraps the folder as getFolder expects, but getFolder is
                        // called directly here on the caller's own thread.
                        ThreadParams threadParams = new ThreadParams(edbFolder);
                        // The FolderID's type code is passed on so every id built by
                        // ProcessMsgItems carries it.
                        uiItemCount = getFolder(threadParams, p_oGetparams, p_objFolderIds.m_FolderType);
                    }
                }

                //Send Folder Info
                folderComp.m_objFolderID = p_objFolderIds; //(P_objFolderId)
                folderComp.m_uiFolderItemsCnt = uiItemCount; // (P_Count)
                if (this.eFolderItemsCompletion != null)
                {
                    this.eFolderItemsCompletion(folderComp);
                }

                System.GC.Collect(); // To release memory unlinked to objects
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                return 0;
            }
            return uiItemCount;
        }

        /// <summary>
        /// With no GetParams, getFolder keeps the scan object set by Scan and clears the attachment
        /// filter. If the folder has a cached item table, only its mails are read back.
        /// </summary>
        public uint GetFolderItems(FolderID p_objFolderIds)
        {
            uint uiMailCount = 0;
            try
            {
                uiMailCount = processFolderItems(p_objFolderIds, null);
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                return 0;
            }
            return uiMailCount;
        }
        #endregion

        #region "Find Folder"
        /// <summary>
        /// Find A Folder From Folder Id
        /// </summary>
        /// <param name="p_mailboxID">mailbox Id</param>
        /// <param name="p_folderID">folder Id</param>
        /// <returns>Object of EdbFolder</returns>
        private EdbFolder findFolder(string p_mailboxID, string p_folderID)
        {
            // In public mode the folder is looked up in the first entry of hshEDBPublicFolder and
            // the mailbox id is ignored. Otherwise it comes from the named mailbox's folder table.
            // A missing folder gives null; a missing mailbox throws on dereference, which is
            // logged and also gives null.
            EdbFolder edbFolder = null;
            try
            {
                if (m_appVariables.isPublicFolderScan)
                {
                    // The loop breaks after its first entry, so only one public store is ever
                    // searched.
                    foreach (DictionaryEntry entry in m_appVariables.hshEDBPublicFolder)
                    {
                        EDBPublicFolder edbPublicFolder = (EDBPublicFolder)entry.Value;
                        edbFolder = (EdbFolder)edbPublicFolder.PublicFolders[p_folderID];
                        break;
                    }
                }
                else
                {
                    EdbMailbox edbMailbox = (EdbMailbox)m_appVariables.hshMailbox[p_mailboxID];
                    edbFolder = (EdbFolder)edbMailbox.MailBoxFolders[p_folderID];
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return edbFolder;
        }
        #endregion

        /// <summary>
        /// Get Item Objects From Item Rows Of A Folder
        /// </summary>
        /// <param name="p_messagesFound">Item rows of the folder</param>
        /// <returns>Count Of Items Found</returns>
        private uint ProcessMsgItems(DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, GetParams p_oGetParams, int p_iFolderType)
        {
            // Turns each row of a folder's cached item table into a typed id, using the Type
            // column and column 0, and groups them into per-type lists. Each list is then read
            // through its Get*List method, which raises the matching event; the count is the sum
            // of those returns. Appointments and meetings share a list, as do activities and
            // journals. Note and any unknown type go to mails.
            uint uiItemCount = 0;

            AppointmentID objCalendarId = null;
            MailID objMailID = null;
            ContactID objContactID = null;
            TaskID objTaskID = null;
            NoteID objNoteID = null;
            JournalID objJournalID = null;
            DistributionListID objDistListID = null;

            List<MailID> arrMails = null;
            List<AppointmentID> arrAppointment = null;
            List<ContactID> arrContact = null;
            List<TaskID> arrTask = null;
            List<NoteID> arrNote = null;
            List<JournalID> arrJournal = null;
            List<DistributionListID> arrDistributionList = null;

            object[] itemArray = null;
            string strMsgClass = null;
            try
            {
                if (this.m_appVariables.isStopEventRaised)
                {
                    return uiItemCount;
                }

                // A stop breaks the loop and the test after it returns before any list is read, so
                // ids gathered so far are dropped.
                foreach (DataRow row in p_messagesFound.Rows)
                {
                    if (this.m_appVariables.isStopEventRaised)
                    {
                        break;
                    }
                    itemArray = null;
                    itemArray = row.ItemArray;
                    // Type must be a string; a row whose Type holds anything else ends the whole
                    // loop in the outer catch.
                    strMsgClass = (string)row["Type"];

                    switch (strMsgClass)
                    {
                        case "IPM.Appointment":
                        case "IPM.Meeting":
                            if (arrAppointment == null)
                            {
                                arrAppointment = new List<AppointmentID>();
                            }
                            // Column 0 is taken as the item id, and each id carries the caller's
                            // folder type code so later raises know the folder kind.
                            objCalendarId = new AppointmentID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, itemArray[0].ToString());
                            objCalendarId.m_objFolderID.m_FolderType = p_iFolderType;
                            arrAppointment.Add(objCalendarId);
                            break;

                        case "IPM.DistList":
                            if (arrDistributionList == null)
                            {
                                arrDistributionList = new List<DistributionListID>();
                            }
                            objDistListID = new DistributionListID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, itemArray[0].ToString());
                            objDistListID.m_objFolderID.m_FolderType = p_iFolderType;
                            arrDistributionList.Add(objDistListID);
                            break;

                        case "IPM.Contact":
                            if (arrContact == null)
                            {
                                arrContact = new List<ContactID>();
                            }
                            objContactID = new ContactID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, itemArray[0].ToString());
                            objContactID.m_objFolderID.m_FolderType = p_iFolderType;
                            arrContact.Add(objContactID);
                            break;

                        case "IPM.Task":
                            if (arrTask == null)
                            {
                                arrTask = new List<TaskID>();
                            }
                            objTaskID = new TaskID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, itemArray[0].ToString());
                            objTaskID.m_objFolderID.m_FolderType = p_iFolderType;
                            arrTask.Add(objTaskID);
                            break;

                        case "IPM.Activity":
                        case "IPM.Journal":
                            if (arrJournal == null)
                            {
                                arrJournal = new List<JournalID>();
                            }
                            objJournalID = new JournalID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, itemArray[0].ToString());
                            objJournalID.m_objFolderID.m_FolderType = p_iFolderType;
                            arrJournal.Add(objJournalID);
                            break;

                        case "IPM.StickyNote":
                            if (arrNote == null)
                            {
                                arrNote = new List<NoteID>();
                            }
                            objNoteID = new NoteID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, itemArray[0].ToString());
                            objNoteID.m_objFolderID.m_FolderType = p_iFolderType;
                            arrNote.Add(objNoteID);
                            break;

                        // IPM.Note and the default case both yield MailID, so any class not
                        // matched above is read as a mail.
                        case "IPM.Note":
                            if (arrMails == null)
                            {
                                arrMails = new List<MailID>();
                            }
                            objMailID = new MailID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, itemArray[0].ToString());
                            objMailID.m_objFolderID.m_FolderType = p_iFolderType;
                            arrMails.Add(objMailID);
                            break;

                        default:
                            if (arrMails == null)
                            {
                                arrMails = new List<MailID>();
                            }
                            objMailID = new MailID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, itemArray[0].ToString());
                            objMailID.m_objFolderID.m_FolderType = p_iFolderType;
                            arrMails.Add(objMailID);
                            break;
                    }
                }

                if (this.m_appVariables.isStopEventRaised)
                {
                    return uiItemCount;
                }

                // With GetParams every list is read in the order mail, appointment, contact,
                // distribution list, task, journal, note. Without it only the mail list is read,
                // through the overload that takes no parameters, and the other lists are left
                // unread.
                if (p_oGetParams != null)
                {
                    if (arrMails != null)
                    {
                        uiItemCount = GetMailList(p_oGetParams, arrMails.ToArray());
                    }
                    if (arrAppointment != null)
                    {
                        uiItemCount = uiItemCount + GetCalendarList(p_oGetParams, arrAppointment.ToArray());
                    }
                    if (arrContact != null)
                    {
                        uiItemCount = uiItemCount + GetContactList(p_oGetParams, arrContact.ToArray());
                    }
                    if (arrDistributionList != null)
                    {
                        uiItemCount = uiItemCount + GetDistributionItemsList(p_oGetParams, arrDistributionList.ToArray());
                    }
                    if (arrTask != null)
                    {
                        uiItemCount = uiItemCount + GetTaskList(p_oGetParams, arrTask.ToArray());
                    }
                    if (arrJournal != null)
                    {
                        uiItemCount = uiItemCount + GetJournalList(p_oGetParams, arrJournal.ToArray());
                    }
                    if (arrNote != null)
                    {
                        uiItemCount = uiItemCount + GetNoteList(p_oGetParams, arrNote.ToArray());
                    }
                }
                else if(arrMails != null)
                {
                    uiItemCount = GetMailList(arrMails.ToArray());
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            finally
            {
                arrMails = null;
                itemArray = null;
            }
            return uiItemCount;
        }

        /// <summary>
        /// Builds a TaskID from column 0 of every row and reads them with GetTaskList. The array is
        /// sized to the row count. A stop during the loop returns before the partly filled array is
        /// passed on. Unlike ProcessMsgItems, these ids keep their default folder type.
        /// </summary>
        private uint processMsgTask(DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, GetParams p_oGetParams)
        {
            uint uiItemCount = 0;

            TaskID[] arrTask = null;

            object[] itemArray = null;
            try
            {
                if (this.m_appVariables.isStopEventRaised)
                {
                    return uiItemCount;
                }
                // The array has one slot per row, and j advances once per row, so slots and rows
                // line up.
                arrTask = new TaskID[p_messagesFound.Rows.Count];
                int j = 0;
                foreach (DataRow row in p_messagesFound.Rows)
                {
                    if (this.m_appVariables.isStopEventRaised)
                    {
                        break;
                    }
                    itemArray = null;
                    itemArray = row.ItemArray;
                    arrTask[j++] = new TaskID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, itemArray[0].ToString());
                }

                if (this.m_appVariables.isStopEventRaised)
                {
                    return uiItemCount;
                }

                uiItemCount = GetTaskList(p_oGetParams, arrTask);
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                arrTask = null;
                itemArray = null;
            }
            return uiItemCount;
        }

        /// <summary>
        /// Same shape as processMsgTask for journal rows, read back through GetJournalList.
        /// </summary>
        private uint processMsgJournal(DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, GetParams p_oGetParams)
        {
            uint uiItemCount = 0;

            JournalID[] arrJournal = null;

            object[] itemArray = null;
            try
            {
                if (this.m_appVariables.isStopEventRaised)
                {
                    return uiItemCount;
                }
                // Sized to the row count; a stop mid-loop returns before the array is used.
                arrJournal = new JournalID[p_messagesFound.Rows.Count];
                int j = 0;
                foreach (DataRow row in p_messagesFound.Rows)
                {
                    if (this.m_appVariables.isStopEventRaised)
                    {
                        break;
                    }
                    itemArray = null;
                    itemArray = row.ItemArray;
                    arrJournal[j++] = new JournalID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, itemArray[0].ToString());
                }

                if (this.m_appVariables.isStopEventRaised)
                {
                    return uiItemCount;
                }

                uiItemCount = GetJournalList(p_oGetParams, arrJournal);
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                arrJournal = null;
                itemArray = null;
            }
            return uiItemCount;
        }

        /// <summary>
        /// Same shape for sticky-note rows, read back through GetNoteList.
        /// </summary>
        private uint processMsgStickyNote(DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, GetParams p_oGetParams)
        {
            uint uiItemCount = 0;

            NoteID[] arrSticky = null;

            object[] itemArray = null;
            try
            {
                if (this.m_appVariables.isStopEventRaised)
                {
                    return uiItemCount;
                }
                // One NoteID slot per row, filled in row order.
                arrSticky = new NoteID[p_messagesFound.Rows.Count];
                int j = 0;
                foreach (DataRow row in p_messagesFound.Rows)
                {
                    if (this.m_appVariables.isStopEventRaised)
                    {
                        break;
                    }
                    itemArray = null;
                    itemArray = row.ItemArray;
                    arrSticky[j++] = new NoteID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, itemArray[0].ToString());
                }

                if (this.m_appVariables.isStopEventRaised)
                {
                    return uiItemCount;
                }

                uiItemCount = GetNoteList(p_oGetParams, arrSticky);
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                arrSticky = null;
                itemArray = null;
            }
            return uiItemCount;
        }

        /// <summary>
        /// Same shape for appointment rows, read back through GetCalendarList.
        /// </summary>
        private uint processMsgCalendar(DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, GetParams p_oGetParams)
        {
            uint uiItemCount = 0;

            AppointmentID[] arrCalendar = null;

            object[] itemArray = null;
            try
            {
                if (this.m_appVariables.isStopEventRaised)
                {
                    return uiItemCount;
                }
                arrCalendar = new AppointmentID[p_messagesFound.Rows.Count];
                int j = 0;
                foreach (DataRow row in p_messagesFound.Rows)
                {
                    if (this.m_appVariables.isStopEventRaised)
                    {
                        break;
                    }
                    itemArray = null;
                    itemArray = row.ItemArray;
                    arrCalendar[j++] = new AppointmentID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, itemArray[0].ToString());
                }

                if (this.m_appVariables.isStopEventRaised)
                {
                    return uiItemCount;
                }

                uiItemCount = GetCalendarList(p_oGetParams, arrCalendar);
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                arrCalendar = null;
                itemArray = null;
            }
            return uiItemCount;
        }

        /// <summary>
        /// Same shape for contact rows, read back through GetContactList.
        /// </summary>
        private uint processMsgContact(DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, GetParams p_oGetParams)
        {
            uint uiItemCount = 0;

            ContactID[] arrContact = null;

            object[] itemArray = null;
            try
            {
                if (this.m_appVariables.isStopEventRaised)
                {
                    return uiItemCount;
                }
                arrContact = new ContactID[p_messagesFound.Rows.Count];
                int j = 0;
                foreach (DataRow row in p_messagesFound.Rows)
                {
                    if (this.m_appVariables.isStopEventRaised)
                    {
                        break;
                    }
                    itemArray = null;
                    itemArray = row.ItemArray;
                    arrContact[j++] = new ContactID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, itemArray[0].ToString());
                }

                if (this.m_appVariables.isStopEventRaised)
                {
                    return uiItemCount;
                }

                uiItemCount = GetContactList(p_oGetParams, arrContact);
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                arrContact = null;
                itemArray = null;
            }
            return uiItemCount;
        }

        /// <summary>
        /// Same shape for mail rows. With GetParams the filtered overload of GetMailList is used;
        /// without them the plain overload reads each mail as GetMail does.
        /// </summary>
        private uint processMsgMail(DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, GetParams p_oGetParams)
        {
            uint uiItemCount = 0;

            MailID[] arrMails = null;

            object[] itemArray = null;
            try
            {
                if (this.m_appVariables.isStopEventRaised)
                {
                    return uiItemCount;
                }

                arrMails = new MailID[p_messagesFound.Rows.Count];
                int j = 0;
                foreach (DataRow row in p_messagesFound.Rows)
                {
                    if (this.m_appVariables.isStopEventRaised)
                    {
                        break;
                    }
                    itemArray = null;
                    itemArray = row.ItemArray;
                    arrMails[j++] = new MailID(m_ReaderGuid.ToString(), p_sMailboxId, p_sFolderId, itemArray[0].ToString());
                }

                if (this.m_appVariables.isStopEventRaised)
                {
                    return uiItemCount;
                }

                // The choice of overload decides whether filters, EML rules and Migration mode
                // from GetParams apply to these mails.
                if (p_oGetParams != null)
                {
                    uiItemCount = GetMailList(p_oGetParams, arrMails);
                }
                else
                {
                    uiItemCount = GetMailList(arrMails);
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                arrMails = null;
                itemArray = null;
            }
            return uiItemCount;
        }

        #region Get Folder
        /// <summary>
        /// Read the items of a folder
        /// </summary>
        /// <param name="p_threadData">Thread Parameter Object holding the folder</param>
        private uint getFolder(Object p_threadData, GetParams p_oGetParams, int p_iFolderType)
        {
            // Chooses how to read a folder. It resets m_AttachFilter and, when GetParams has an
            // object filter, replaces m_oScanObject with one built from its item types. A folder
            // with a cached, non-empty item table is read back by id, through ProcessMsgItems when
            // it has a container class and through processMsgMail when it has none and mail
            // scanning is on. Otherwise items are read from storage through readFolderMessages.
            ThreadParams threadData = (ThreadParams)p_threadData;
            EdbFolder edbFolder = threadData.edbFolder;
            uint size = 0;
            try
            {
                if (edbFolder != null)
                {
                    #region Set Thread Specific - Scan Object
                    SysReader2CommanMethods objHelperMethod = new SysReader2CommanMethods();
                    scanObject objScanObject = new scanObject();
                    this.m_AttachFilter = null; // set to pass while flushing message
                    // The filter is stored on the instance because the process* methods used by
                    // readFolderMessages read m_AttachFilter rather than take a parameter.
                    if (p_oGetParams != null)
                    {
                        this.m_AttachFilter = p_oGetParams.AttachFilter;
                    }
                    if (p_oGetParams != null && p_oGetParams.ObjectFilter != null)
                    {
                        // The scan object is shared state, so replacing it here changes which item
                        // kinds every later read on this instance raises.
                        objHelperMethod.GetScanObject(p_oGetParams.ObjectFilter.ObjChkItemType, ref objScanObject);
                        this.m_appVariables.m_oScanObject = objScanObject;
                    }
                    objHelperMethod = null;
                    #endregion

                    if (this.m_appVariables.isStopEventRaised)
                    {
                        return size;
                    }

                    // A cached table holds only ids and types, so its rows are read back by id;
                    // without one the folder is parsed from storage.
                    if (edbFolder.m_dtabItems != null && edbFolder.m_dtabItems.Rows.Count > 0)
                    {
                        // A folder with no container class and mail scanning off reads nothing and
                        // returns 0.
                        if (!string.IsNullOrEmpty(edbFolder.strContainerClass))
                        {
                            size = ProcessMsgItems(edbFolder.m_dtabItems, edbFolder.strMailboxId, edbFolder.strFolderID, p_oGetParams, p_iFolderType);
                        }
                        else if (m_appVariables.m_oScanObject != null && m_appVariables.m_oScanObject.m_bMail == true)
                        {
                            size = processMsgMail(edbFolder.m_dtabItems, edbFolder.strMailboxId, edbFolder.strFolderID, p_oGetParams);
                        }
                    }
                    else
                    {
                        if (p_oGetParams != null && p_oGetParams.EnumMode.Equals(Mode.Migration))
                        {
                            // No method in this class sets m_generateEmlFile back to false, so
                            // once on, EML writing stays on for later folders too.
                            m_appVariables.m_generateEmlFile = true;
                        }

                        ThreadParams edbFolderThreadParams = new ThreadParams(edbFolder);
                        if (p_oGetParams != null)
                        {
                            edbFolderThreadParams.objGetParams = p_oGetParams;
                        }
                        // The GetParams are carried in ThreadParams so processMail can pass them
                        // on to raiseEmailEvent for mail filtering.
                        size = readFolderMessages(edbFolderThreadParams);
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return size;
        }
        #endregion          
       
        #region "get Individual Item"
        /// <summary>
        /// Process mail with message id
        /// </summary>
        /// <param name="p_edbMsgOffset">Edb Message Offset</param>
        /// <param name="p_messageId">Message Id</param>
        private void getMessageFromOffset(EdbEngine.EdbMessageOffset p_edbMsgOffset, string p_messageId)
        {
            // Maps the offset's table name to a table index through m_hshTabNameMap, takes that
            // EdbTable from m_hshEDBTable, gives it a fresh MsgParam and has it read the record at
            // the offset. An unknown table name throws on the unboxing cast; this is logged and
            // nothing is read.
            try
            {
                if (this.m_appVariables.isStopEventRaised)
                {
                    return;
                }
                int intTableIndex = (int)this.m_appVariables.m_hshTabNameMap[p_edbMsgOffset.m_TableName];
                EdbTable objTable = (EdbTable)this.m_appVariables.m_hshEDBTable[intTableIndex];
                MsgParam objMsgParam = new MsgParam();
                // Each re-read starts from an empty MsgParam so nothing from a previous record
                // carries into this one.
                objTable.m_objParam = objMsgParam;
                if (objTable != null)
                {
                    objTable.getMessageFromOffset(p_edbMsgOffset);
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }
        #endregion

        /// <summary>
        /// returns engine subtype in string
        /// </summary>
        /// <returns>the subtype</returns>
        public string GetReaderSubType()
        {
            // The same literal Serialize writes as the first value of a state file.
            return "2010";
        }

        /// <summary>
        /// return the guid of the engine
        /// </summary>
        /// <returns></returns>
        public Guid GetReaderGuid()
        {
            return this.m_ReaderGuid;
        }

        #region Scan Methods
        /// <summary>
        /// Scan Edb File, read its mailboxes and folders
        /// </summary>
        /// <param name="p_objScanParams">Scan Parameters</param>
        /// <returns>Success</returns>
        public bool Scan(ScanParams p_objScanParams)
        {
            // Runs the initial scan. It needs a destination folder, then sets attachment filter,
            // thread count, scan object and EML mode, and flags files of 11 GiB or more as large.
            // Advance mode has the helper process the file and then reads every folder's items
            // while walking the tree. Full mode reads catalog, mailbox and folder tables and walks
            // folders raising only folder events. Any exception gives false.
            m_appVariables.m_SkipSystemFolder = p_objScanParams.m_bSkipSystemFolders;
            Boolean retValue = false;
            SysReader2CommanMethods objHelperMethod = null;
            scanObject objScanObject = null;

            try
            {
                EdbEngine.ObjectHolder.m_objLogFile.Info("Scan->Start");
                // An empty destination folder stops the scan before anything is read, since EML
                // and ICS files are written there.
                if (string.IsNullOrEmpty(this.m_strDestFolderPath))
                {
                    return false;
                }

                // Reset first so a filter from an earlier scan does not apply when this scan has
                // no GetParams.
                m_AttachFilter = null; // set to pass while flushing message
                if (p_objScanParams.m_objGetParams != null)
                {
                    this.m_AttachFilter = p_objScanParams.m_objGetParams.AttachFilter;
                }

                // Syncs the path the helper and tables read from with this object's path before
                // the file is measured.
                this.m_appVariables.m_strEdbPath = this.m_strEdbPath;

                // set thread pool size
                m_appVariables.m_totalNumThreads = p_objScanParams.m_iNumOfThreadsInPool;

                objHelperMethod = new SysReader2CommanMethods();
                objScanObject = new scanObject();

                // Build scanning object
                objHelperMethod.GetScanObject(p_objScanParams.m_ObjScanObjectList, ref objScanObject);
                // The scan object built from the caller's list decides which item kinds the folder
                // reads raise.
                m_appVariables.m_oScanObject = objScanObject;
                objHelperMethod = null;

                // Migration mode turns on EML and ICS output for the whole scan.
                if (p_objScanParams.m_objMode == Mode.Migration)
                {
                    m_appVariables.m_generateEmlFile = true;
                }

                if (!string.IsNullOrEmpty(this.m_appVariables.m_strEdbPath))
                {
                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(this.m_appVariables.m_strEdbPath);
                    // Integer division by 1 GiB truncates, so a 10.9 GiB file gives 10 and is not
                    // large, while an 11 GiB file gives 11 and is. With the flag set,
                    // readFolderMessages drops each folder's cached item table after reading it.
                    long GBsize = fileInfo.Length / (1024 * 1024 * 1024);
                    if (GBsize > 10)
                    {
                        m_appVariables.m_bIsLargeFile = true;
                    }
                }

                #region Advanced Scan
                // Advance mode: the helper's ProcessAdvanceScan reports progress through
                // EdbEngine_UpdateScanStatus. On success readMailboxFolders runs in advance mode,
                // which counts folders and then reads every folder's items, and 100 is reported.
                // The in-progress flag is cleared afterwards unless an exception escaped.
                if (p_objScanParams.m_objScanType == ScanType.Advance)
                {
                    m_appVariables.m_bIsAdvanceScanInProgress = true;
                    m_appVariables.m_bIsAdvanceScan = true;
                    // The progress handler is attached before ProcessAdvanceScan runs so its
                    // updates reach eGetPercentage.
                    m_appVariables.m_objHelper.updateScanStatus += new EdbHelper.ScanStatusUpdateHandler(EdbEngine_UpdateScanStatus);
                    if (this.m_appVariables.m_objHelper.ProcessAdvanceScan())
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Info("Before folder operation in advance scan");
                        retValue = true;
                        // Folder store type comes from isPublicFolderScan as the helper left it;
                        // the mailbox key is not used in this mode.
                        readMailboxFolders(this.m_appVariables.isPublicFolderScan, true, false, null);                        
                        if (this.eGetPercentage != null)
                        {
                            this.eGetPercentage(100);
                        }
                        System.GC.Collect(); // To release a perticular session data
                    }
                    else
                    {
                        retValue = false;
                    }
                    m_appVariables.m_bIsAdvanceScanInProgress = false;                               
                }
                #endregion
                #region Saet Full Scanning
                else
                {
                    // Full scan: the catalog table MSysObjects is read starting at root page 4.
                    // The steps below then look up other tables by name in m_hshTabNameMap and
                    // m_hshEDBTable.
                    EdbTable Mailbox = new EdbTable(m_appVariables);
                    Mailbox.m_strTableName = "MSysObjects";

                    Mailbox.m_i32RootPgNo = 4;
                    Mailbox.ReadTable(true);

                    if (this.eGetPercentage != null)
                    {
                        this.eGetPercentage(40);
                    }
                    // No table named "Mailbox" means a public-folder store. A single
                    // EDBPublicFolder is then stored at key 0, where GetAllMailBoxes, findFolder
                    // and readMailboxFolders read it back.
                    if (!m_appVariables.m_hshTabNameMap.ContainsKey("Mailbox"))
                    {
                        this.m_appVariables.isPublicFolderScan = true;                        
                    }
                    else
                    {
                        this.m_appVariables.isPublicFolderScan = false;
                    }

                    if (m_appVariables.isPublicFolderScan)
                    {
                        EDBPublicFolder objPublicFolder = new EDBPublicFolder(m_appVariables);
                        m_appVariables.hshEDBPublicFolder[0] = objPublicFolder;
                    }

                    if (!this.m_appVariables.isPublicFolderScan)
                    {
                        if (m_appVariables.m_hshTabNameMap.ContainsKey("Mailbox"))
                        {
                            // The Mailbox table is read only when the catalog also gave it an
                            // entry in m_hshEDBTable; otherwise no mailboxes are loaded and the
                            // count is logged as none.
                            int intMailboxTable = (int)m_appVariables.m_hshTabNameMap["Mailbox"];
                            if (m_appVariables.m_hshEDBTable.ContainsKey(intMailboxTable))
                            {
                                EdbTable MailboxTable = (EdbTable)m_appVariables.m_hshEDBTable[intMailboxTable];
                                MailboxTable.ReadTable(true);
                            }
                        }
                        else
                        {
                            throw new EdbException(0xE0000033, "Could find Mailbox repository");
                        }

                        if (this.m_appVariables.hshMailbox.Count == 0)
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Info("No Mailboxes found");
                        }
                        else
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Info("Mailboxes " + this.m_appVariables.hshMailbox.Count);
                        }
                    }

                    // Progress steps are fixed: 40 after the catalog, 60 after mailboxes, 100
                    // after the folder walk.
                    if (this.eGetPercentage != null)
                    {
                        this.eGetPercentage(60);
                    }

                    // Each mailbox's folders sit in a table named "Folders-" plus its formatted
                    // id, and mailboxes without such a table are skipped. With no mailboxes in
                    // public mode, the single "Folders" table is read, and if it is absent the
                    // scan ends with an EdbException and returns false.
                    if (m_appVariables.hshMailbox.Count != 0)
                    {
                        foreach (string strHashKey in this.m_appVariables.hshMailbox.Keys)
                        {
                            EdbMailbox objMailbox = (EdbMailbox)this.m_appVariables.hshMailbox[strHashKey];
                            // GetFormattedId gives the same id form the catalog uses in table
                            // names, so the "Folders-" key can be matched.
                            string formatedLastMailboxID = EdbMailbox.GetFormattedId(objMailbox.strMailBoxId);
                            if (this.m_appVariables.m_hshTabNameMap.ContainsKey("Folders-" + formatedLastMailboxID))
                            {
                                int intFolders = (int)this.m_appVariables.m_hshTabNameMap["Folders-" + formatedLastMailboxID];
                                if (m_appVariables.m_hshEDBTable.ContainsKey(intFolders))
                                {
                                    EdbTable FolderTable = (EdbTable)this.m_appVariables.m_hshEDBTable[intFolders];
                                    FolderTable.ReadTable(true);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (this.m_appVariables.isPublicFolderScan)
                        {
                            if (this.m_appVariables.m_hshTabNameMap.ContainsKey("Folders") == false)
                            {
                                throw new EdbException(0xE0000065, "Could find Folder repository");
                            }
                            else
                            {
                                int intFolders = (int)this.m_appVariables.m_hshTabNameMap["Folders"];
                                if (m_appVariables.m_hshEDBTable.ContainsKey(intFolders))
                                {
                                    EdbTable FolderTable = (EdbTable)this.m_appVariables.m_hshEDBTable[intFolders];
                                    FolderTable.ReadTable(true);
                                }
                            }
                        }
                    }

                    //Read Folders

                    readMailboxFolders(this.m_appVariables.isPublicFolderScan, false, false, null);
                    // 100 is reported and true returned only after the whole folder walk has
                    // finished.
                    if (this.eGetPercentage != null)
                    {
                        this.eGetPercentage(100);
                    }
                    retValue = true;
                }
                #endregion
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                retValue = false;
            }
            return retValue;
        }

        /// <summary>
        /// Walks the folder tree from its roots, raising eGetFolder for each folder parent first
        /// and, in advance mode, reading each folder's items after its event. Public mode starts
        /// from two fixed root ids under the single public store. Private mode walks every mailbox,
        /// or only p_mailboxKey in deserialise mode, which also raises no mailbox event.
        /// </summary>
        public void readMailboxFolders(bool p_isPublicStore, bool p_isAdvanceScan, bool p_isDeserializeCall, string p_mailboxKey)
        {
            #region declarations
            EDBPublicFolder edbPublicFolder = null;
            TORTEZA.SysMessagingItems.Mailbox objMailbox = null;
            EdbFolder edbFolder = null;
            EdbFolder objPSTSpamFolder = null;
            #endregion
            try
            {
                #region Check For Stop Event
                if (this.m_appVariables.isStopEventRaised)
                {
                    return;
                }
                #endregion

                // Advance mode counts folders first so readFoldersForAdvanceScan has a total for
                // its progress formula.
                if (p_isAdvanceScan)
                {
                    getTotalFolderCount(p_isPublicStore);
                }

                #region New MailBox code
                if (p_isPublicStore)
                {
                    try
                    {
                        // Only the store at key 0 is used; Scan never stores more than one public
                        // store.
                        edbPublicFolder = (EDBPublicFolder)m_appVariables.hshEDBPublicFolder[0];
                        if (edbPublicFolder != null)
                        {
                            #region Check For Stop Event
                            if (this.m_appVariables.isStopEventRaised)
                            {
                                return;
                            }
                            #endregion

                            // The public store is raised as a mailbox flagged public, except in
                            // deserialise mode where the caller already has it.
                            if ((p_isDeserializeCall == false) && (this.eGetMailbox != null))
                            {
                                objMailbox = new TORTEZA.SysMessagingItems.Mailbox(new MailboxID(m_ReaderGuid.ToString(), edbPublicFolder.strPublicFolderId), edbPublicFolder.Name);
                                objMailbox.m_isPublicStore = true;
                                this.eGetMailbox(objMailbox);
                            }

                            // Both roots must exist, the ones the log messages call IPM and
                            // NON_IPM. If either is missing, nothing in the public store is
                            // walked.
                            if (edbPublicFolder.PublicFolders.Contains("0100000000000006") == false)
                            {
                                EdbEngine.ObjectHolder.m_objLogFile.Info("IPM Folder not found.");
                                return;
                            }
                            if (edbPublicFolder.PublicFolders.Contains("0100000000000009") == false)
                            {
                                EdbEngine.ObjectHolder.m_objLogFile.Info("NON_IPM Folder not found.");
                                return;
                            }

                            //IPM Folder
                            edbFolder = (EdbFolder)edbPublicFolder.PublicFolders["0100000000000006"];
                            // Root paths have the form \\Store\Folder: a store named Public with
                            // folder Top gives \\Public\Top, and each child adds \Name below its
                            // parent.
                            edbFolder.FolderPath = "\\\\" + edbPublicFolder.Name + "\\" + edbFolder.strFolderName;

                            // The public store id is passed as the parent id of both roots.
                            raiseFolderEvent(edbFolder, edbPublicFolder.strPublicFolderId, edbPublicFolder.Name, edbPublicFolder.strPublicFolderId);

                            if (p_isAdvanceScan == true)
                            {
                                readFoldersForAdvanceScan(edbFolder);
                            }
                            #region for folder recursion code
                            // The first root's whole subtree is walked before the second root is
                            // raised.
                            addSubNodesForPublicFolders(edbFolder.FolderPath, ref edbFolder.alistSubFolderIds, edbFolder.strFolderID, ref edbPublicFolder, p_isAdvanceScan);
                            #endregion

                            #region Recovering Spams
                            // The second root gets the same path form, event and subtree walk as
                            // the first.
                            objPSTSpamFolder = (EdbFolder)edbPublicFolder.PublicFolders["0100000000000009"];
                            objPSTSpamFolder.FolderPath = "\\\\" + edbPublicFolder.Name + "\\" + objPSTSpamFolder.strFolderName;

                            raiseFolderEvent(objPSTSpamFolder, edbPublicFolder.strPublicFolderId, edbPublicFolder.Name, edbPublicFolder.strPublicFolderId);
                            if (p_isAdvanceScan == true)
                            {
                                readFoldersForAdvanceScan(objPSTSpamFolder);
                            }

                            #region for folder recursion code
                            addSubNodesForPublicFolders(objPSTSpamFolder.FolderPath, ref objPSTSpamFolder.alistSubFolderIds, objPSTSpamFolder.strFolderID, ref edbPublicFolder, p_isAdvanceScan);
                            #endregion

                            #endregion
                        }
                    }
                    catch (Exception ex)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                    }
                }
                else
                {
                    // The full scan raises every mailbox; the deserialise call re-raises the
                    // folders of one mailbox only.
                    if (p_isDeserializeCall == false)
                    {
                        foreach (string key in m_appVariables.hshMailbox.Keys)
                        {
                            readPrivateStoreMailbox(key, p_isAdvanceScan, p_isDeserializeCall);
                        }
                    }
                    else
                    {
                        readPrivateStoreMailbox(p_mailboxKey, p_isAdvanceScan, p_isDeserializeCall);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                edbPublicFolder = null;
                objMailbox = null;
                edbFolder = null;
                objPSTSpamFolder = null;
            }
        }

        /// <summary>
        /// Raises one mailbox and walks its folders. Names containing "/o" are neither raised nor
        /// walked. The display path uses the name with its last character dropped when it contains
        /// a null character, then trimmed, while the mailbox event and folder ids keep the raw
        /// name.
        /// </summary>
        private void readPrivateStoreMailbox(string key, bool p_isAdvanceScan, bool p_isDeserializeCall)
        {
            try
            {
                string mailboxNameTemp;
                // An unknown key gives null, and the first member access throws into the catch, so
                // nothing is raised for it.
                EdbMailbox edbMailbox = (EdbMailbox)m_appVariables.hshMailbox[key];

                #region Check For Stop Event
                if (this.m_appVariables.isStopEventRaised)
                {
                    return;
                }
                #endregion

                // In deserialise mode the mailbox event is left out because the caller asked only
                // for folders.
                if (p_isDeserializeCall == false && this.eGetMailbox != null && !edbMailbox.strMailBoxName.Contains("/o") && !edbMailbox.strMailBoxName.Contains("/ou"))
                {
                    Mailbox mailBox = new Mailbox(new MailboxID(m_ReaderGuid.ToString(), edbMailbox.strMailBoxId), edbMailbox.strMailBoxName);
                    this.eGetMailbox(mailBox);
                }

                //removing null character which reside in mailboxName for some format versions
                if (edbMailbox.strMailBoxName.Contains("\0"))
                {
                    // Remove(Length - 1) drops the final character whenever a null appears
                    // anywhere in the name, so "Box\0" becomes "Box".
                    mailboxNameTemp = edbMailbox.strMailBoxName.Remove(edbMailbox.strMailBoxName.Length - 1);
                }
                else
                {
                    mailboxNameTemp = edbMailbox.strMailBoxName;
                }

                mailboxNameTemp = mailboxNameTemp.Trim(); // remove unnecessary space in the mailbox sting

                // The walk starts from the mailbox's own list of top folder ids; a mailbox with
                // none raises no folders.
                if (!mailboxNameTemp.Contains("/o") && !mailboxNameTemp.Contains("/ou")
                    && edbMailbox.alistSubFolderIds.Count != 0)
                {
                    for (int i = 0; i < edbMailbox.alistSubFolderIds.Count; i++)
                    {
                        // Ids are looked up by their string form; a missing id gives null and is
                        // skipped.
                        EdbFolder edbSubFolder = (EdbFolder)edbMailbox.MailBoxFolders[edbMailbox.alistSubFolderIds[i].ToString()];

                        if (edbSubFolder != null)
                        {
                            // Top folder paths are \\Box\Name using the cleaned name, and
                            // subfolders extend the path below.
                            edbSubFolder.FolderPath = "\\\\" + mailboxNameTemp + "\\" + edbSubFolder.strFolderName;

                            // Top folders get the mailbox id as their parent id.
                            raiseFolderEvent(edbSubFolder, edbMailbox.strMailBoxId, edbMailbox.strMailBoxName, edbMailbox.strMailBoxId);
                            if (p_isAdvanceScan == true)
                            {
                                readFoldersForAdvanceScan(edbSubFolder);
                            }

                            #region for folder recursion code
                            // The subtree is walked right after its root's event, so listeners see
                            // each parent before its children.
                            addSubNodes(edbSubFolder.FolderPath, ref edbSubFolder.alistSubFolderIds, mailboxNameTemp, edbSubFolder.strFolderID, ref edbMailbox, p_isAdvanceScan);
                            #endregion
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// function to get the total Folder count in EDB
        /// </summary>
        /// <param name="p_isPublicStore">IF PST is Public Store</param>
        public void getTotalFolderCount(bool p_isPublicStore)
        {
            // Counts folders by walking the same roots readMailboxFolders uses, adding one to
            // m_totalFoldersInEDB per folder found. Errors are swallowed, so a failing branch only
            // lowers the count. Unlike readPrivateStoreMailbox, it counts the folders of every
            // mailbox, whatever its name.
            try
            {
                EDBPublicFolder edbPublicFolder = null;
                EdbFolder edbFolder = null;

                if (p_isPublicStore)
                {
                    #region Public Store
                    try
                    {
                        edbPublicFolder = (EDBPublicFolder)m_appVariables.hshEDBPublicFolder[0];
                        if (edbPublicFolder != null)
                        {
                            // Missing roots leave the count unchanged, matching
                            // readMailboxFolders, which then walks nothing.
                            if (edbPublicFolder.PublicFolders.Contains("0100000000000006") == false)
                            {
                                return;
                            }
                            if (edbPublicFolder.PublicFolders.Contains("0100000000000009") == false)
                            {
                                return;
                            }

                            //IPM Folder count
                            edbFolder = (EdbFolder)edbPublicFolder.PublicFolders["0100000000000006"];
                            // Each root counts as one folder before its subtree is added.
                            this.m_totalFoldersInEDB++;
                            #region for folder recursion code
                            addSubNodesForPublicFolders(ref edbFolder.alistSubFolderIds, ref edbPublicFolder);
                            #endregion

                            //NON_IPM Folder count
                            edbFolder = (EdbFolder)edbPublicFolder.PublicFolders["0100000000000009"];
                            this.m_totalFoldersInEDB++;
                            #region for folder recursion code
                            addSubNodesForPublicFolders(ref edbFolder.alistSubFolderIds, ref edbPublicFolder);
                            #endregion
                        }
                    }
                    catch
                    {
                        #region do nothing
                        #endregion
                    }
                    #endregion
                }
                else
                {
                    #region Private Store
                    EdbMailbox edbMailbox;
                    // Each mailbox is counted in its own try, so one failing mailbox does not stop
                    // the others.
                    foreach (string key in m_appVariables.hshMailbox.Keys)
                    {
                        #region Check For Stop Event
                        if (this.m_appVariables.isStopEventRaised)
                        {
                            break;
                        }
                        #endregion
                        edbMailbox = (EdbMailbox)m_appVariables.hshMailbox[key];
                        try
                        {
                                // Top folders come from the mailbox's own id list, as in
                                // readPrivateStoreMailbox.
                                if (edbMailbox.alistSubFolderIds.Count != 0)
                                {
                                    for (int i = 0; i < edbMailbox.alistSubFolderIds.Count; i++)
                                    {
                                        edbFolder = (EdbFolder)edbMailbox.MailBoxFolders[edbMailbox.alistSubFolderIds[i].ToString()];

                                        if (edbFolder != null)
                                        {
                                            this.m_totalFoldersInEDB++;
                                            #region for folder recursion code
                                            addSubNodes(ref edbFolder.alistSubFolderIds, ref edbMailbox);
                                            #endregion
                                        }
                                    }
                                }
                        }
                        catch
                        {
                            #region do nothing
                            #endregion
                        }
                    }
                    #endregion
                }
            }
            catch
            {
                #region do nothing
                #endregion
            }
        }

        /// <summary>
        /// To add subnodes of public store
        /// </summary>
        /// <param name="p_alistSubNodeIds">List of sub folder ids</param>
        /// <param name="p_objMailbox">Mailbox Reference</param>
        public void addSubNodesForPublicFolders(ref System.Collections.ArrayList p_alistSubNodeIds, ref EDBPublicFolder p_objMailbox)
        {
            // Recursively counts subfolders that are present in the public store's folder table.
            // Ids not found are skipped, and an error on one id is swallowed inside the loop, so
            // the next sibling is still counted.
            for (int j = 0; j < p_alistSubNodeIds.Count; j++)
            {
                try
                {
                    #region Check For Stop Event
                    if (this.m_appVariables.isStopEventRaised)
                    {
                        break;
                    }
                    #endregion
                    if (p_objMailbox.PublicFolders.Contains(p_alistSubNodeIds[j].ToString()))
                    {
                        EdbFolder subFolder = (EdbFolder)p_objMailbox.PublicFolders[p_alistSubNodeIds[j]];
                        if (subFolder != null)
                        {
                            // Each found folder adds one, then its children are counted depth
                            // first.
                            this.m_totalFoldersInEDB++;
                            if (subFolder.alistSubFolderIds.Count != 0)
                            {
                                #region recursion code for folders
                                addSubNodesForPublicFolders(ref subFolder.alistSubFolderIds, ref p_objMailbox);
                                #endregion
                            }
                        }
                    }
                }
                catch
                {
                    #region do nothing, continue scan
                    #endregion
                }
            }
        }

        /// <summary>
        /// To add subnodes of private store
        /// </summary>
        /// <param name="p_alistSubNodeIds">List of sub folder ids</param>
        /// <param name="p_objMailbox">Mailbox Reference</param>
        public void addSubNodes(ref System.Collections.ArrayList p_alistSubNodeIds, ref EdbMailbox p_objMailbox)
        {
            // Same count for a private mailbox, but the try encloses the whole loop, so an error
            // ends counting for the rest of that level.
            try
            {
                for (int j = 0; j < p_alistSubNodeIds.Count; j++)
                {
                    #region Check For Stop Event
                    if (this.m_appVariables.isStopEventRaised)
                    {
                        break;
                    }
                    #endregion
                    // Only ids present in the mailbox's folder table are counted.
                    if (p_objMailbox.MailBoxFolders.Contains(p_alistSubNodeIds[j].ToString()))
                    {
                        EdbFolder subFolder = (EdbFolder)p_objMailbox.MailBoxFolders[p_alistSubNodeIds[j]];
                        if (subFolder != null)
                        {
                            this.m_totalFoldersInEDB++;
                            if (subFolder.alistSubFolderIds.Count != 0)
                            {
                                #region recursion code for folders
                                addSubNodes(ref subFolder.alistSubFolderIds, ref p_objMailbox);
                                #endregion
                            }
                        }
                    }
                }
            }
            catch
            {
                #region do nothing, continue scan
                #endregion
            }
        }
        #endregion

        /// <summary>
        /// To add subnodes of public store
        /// </summary>
        /// <param name="p_alistSubNodeIds">List of sub folder ids</param>
        /// <param name="p_objMailbox">Mailbox Reference</param>
        /// <param name="p_isAdvanceScan">Is Advance Scan</param>
        public void addSubNodesForPublicFolders(string p_currentFolderPath, ref System.Collections.ArrayList p_alistSubNodeIds, string p_parentFolderId, ref EDBPublicFolder p_objMailbox, bool p_isAdvanceScan)
        {
            // Depth-first, parent-first walk of a public subtree. Each found subfolder gets the
            // parent path plus \Name, raises eGetFolder with the parent's id, is read in advance
            // mode, and then has its own children walked. A failing child is logged and its
            // siblings are still walked.
            for (int j = 0; j < p_alistSubNodeIds.Count; j++)
            {
                try
                {
                    #region Check For Stop Event
                    if (this.m_appVariables.isStopEventRaised)
                    {
                        break;
                    }
                    #endregion
                    if (p_objMailbox.PublicFolders.Contains(p_alistSubNodeIds[j].ToString()))
                    {
                        EdbFolder edbFolder = (EdbFolder)p_objMailbox.PublicFolders[p_alistSubNodeIds[j]];
                        if (edbFolder != null)
                        {
                            // The path is set before the event, so listeners and later item reads
                            // see the full path.
                            edbFolder.FolderPath = p_currentFolderPath + "\\" + edbFolder.strFolderName;

                            raiseFolderEvent(edbFolder, p_objMailbox.strPublicFolderId, p_objMailbox.Name, p_parentFolderId);
                            // In advance mode the folder's items are read right after its event,
                            // before its children are raised.
                            if (p_isAdvanceScan == true)
                            {
                                this.readFoldersForAdvanceScan(edbFolder);
                            }

                            if (edbFolder.alistSubFolderIds.Count != 0)
                            {
                                #region "recurssive - add child nodes"
                                // The child's own id becomes the parent id for the next level.
                                addSubNodesForPublicFolders(edbFolder.FolderPath, ref edbFolder.alistSubFolderIds, edbFolder.strFolderID, ref p_objMailbox, p_isAdvanceScan);
                                #endregion
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                    EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                    #region do nothing, just to continue scan
                    #endregion
                }
            }
        }

        /// <summary>
        /// To add subnodes of private store
        /// </summary>
        /// <param name="p_alistSubNodeIds">List of sub folder ids</param>        
        /// <param name="mailBoxName">Mailbox Name</param>      
        /// <param name="p_parentFolderId">ParentFolderId</param>
        /// <param name="p_objMailbox">Mailbox Reference</param>        
        /// <param name="p_isAdvanceScan">Is Advance Scan</param>
        public void addSubNodes(string p_currentFolderPath, ref System.Collections.ArrayList p_alistSubNodeIds, string mailBoxName, string p_parentFolderId, ref EdbMailbox p_objMailbox, bool p_isAdvanceScan)
        {
            // Same walk for a private mailbox. The try wraps the whole loop, so a failing child
            // ends the walk of the remaining siblings at that level.
            try
            {
                for (int j = 0; j < p_alistSubNodeIds.Count; j++)
                {
                    #region Check For Stop Event
                    if (this.m_appVariables.isStopEventRaised)
                    {
                        break;
                    }
                    #endregion
                    if (p_objMailbox.MailBoxFolders.Contains(p_alistSubNodeIds[j].ToString()))
                    {
                        EdbFolder edbFolder = (EdbFolder)p_objMailbox.MailBoxFolders[p_alistSubNodeIds[j]];
                        if (edbFolder != null)
                        {
                            // Path is the parent path plus \Name, set before the folder event is
                            // raised.
                            edbFolder.FolderPath = p_currentFolderPath + "\\" + edbFolder.strFolderName;
                            // The folder event carries the raw mailbox name from the mailbox
                            // object, not the cleaned display name.
                            raiseFolderEvent(edbFolder, p_objMailbox.strMailBoxId, p_objMailbox.strMailBoxName, p_parentFolderId);
                            if (p_isAdvanceScan == true)
                            {
                                this.readFoldersForAdvanceScan(edbFolder);
                            }

                            if (edbFolder.alistSubFolderIds.Count != 0)
                            {
                                #region "recurssive - add child nodes"
                                // The child's own id becomes the parent id for its subfolders.
                                addSubNodes(edbFolder.FolderPath, ref edbFolder.alistSubFolderIds, mailBoxName, edbFolder.strFolderID, ref p_objMailbox, p_isAdvanceScan);
                                #endregion
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                #region do nothing, just to continue scan
                #endregion
            }
        }
       
        /// <summary>
        /// Fetch Mails From A Folder, That will be set in Advance Scan, as while showing in scan tree,it should be in read mode
        /// </summary>
        /// <param name="p_edbFolder">EDBFolder</param>
        private void readFoldersForAdvanceScan(EdbFolder p_edbFolder)
        {
            // Reads all items of one folder during an advance scan, raises eFolderItemsCompletion
            // with their count and a FolderID typed by container class, and moves progress through
            // the 50 to 100 range. Here IPF.Note maps to 4 and unknown classes to 9, where
            // readMail and SetFolderTypeInFolderID give unknown classes 4.
            ThreadParams edbFolderThreadParams = null;
            uint size = 0;
            try
            {
                if (p_edbFolder != null)
                {
                    try
                    {
                        edbFolderThreadParams = new ThreadParams(p_edbFolder);
                        // Items are read from storage; readFolderMessages raises each item's own
                        // event as it goes.
                        size = readFolderMessages(edbFolderThreadParams);

                        
                        ClsFolderCompletion folderComp = new ClsFolderCompletion();
                        // The FolderID is built fresh from the folder's mailbox and folder ids
                        // rather than taken from a caller.
                        folderComp.m_objFolderID = new FolderID(m_ReaderGuid.ToString(), p_edbFolder.strMailboxId, p_edbFolder.strFolderID);
                        folderComp.m_uiFolderItemsCnt = size;
                        FolderID folderId = folderComp.m_objFolderID as FolderID;
                        switch (p_edbFolder.strContainerClass)
                        {
                            case "IPF.Appointment":
                                folderId.m_FolderType = 1;
                                break;
                            case "IPF.Contact":
                                folderId.m_FolderType = 7;
                                break;
                            case "IPF.Journal":
                                folderId.m_FolderType = 3;
                                break;
                            case "IPF.StickyNote":
                                folderId.m_FolderType = 5;
                                break;
                            case "IPF.Task":
                                folderId.m_FolderType = 6;
                                break;
                            case "IPF.Note":
                                folderId.m_FolderType = 4;
                                break;
                            default:
                                folderId.m_FolderType = 9;
                                break;
                        }

                         if (this.eFolderItemsCompletion != null)
                         {
                             this.eFolderItemsCompletion(folderComp);
                         }
                        #region Progress Bar Update
                        // Progress is 50 plus the done share of 50. With 12 folders counted, the
                        // third gives 3 * 50 / 12 = 12 by integer division and reports 62; the
                        // last reports 100 when the counts agree.
                        this.m_currentFolderCountInEDB++;
                        int per = (this.m_currentFolderCountInEDB * 50) / this.m_totalFoldersInEDB;
                        if (this.eGetPercentage != null)
                        {
                            this.eGetPercentage(50 + per);
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                edbFolderThreadParams = null;
            }
        }

        /// <summary>
        /// Raise Folder Event
        /// </summary>
        /// <param name="p_edbFolder">Folder Object</param>
        private void raiseFolderEvent(EdbFolder p_edbFolder, string p_mailboxID, string p_mailboxName, string p_parentFolderId)
        {
            // Builds a Folder with a FolderID from the reader GUID, mailbox id and folder id,
            // carrying mailbox name, parent id, name, system flag and path. Both its FolderType
            // and the id's type are set from the container class, with Email as the fallback.
            // Nothing is built without a handler or after a stop.
            TORTEZA.SysMessagingItems.Folder objFolder = null;
            try
            {
                #region Check For Stop Event
                if (this.m_appVariables.isStopEventRaised)
                {
                    return;
                }
                #endregion

                
                if (this.eGetFolder != null)
                {
                    Guid guid = m_ReaderGuid;
                    objFolder = new TORTEZA.SysMessagingItems.Folder(new TORTEZA.SysMessagingItems.FolderID(guid.ToString(), p_mailboxID, p_edbFolder.strFolderID), p_mailboxName, p_parentFolderId, p_edbFolder.strFolderName, p_edbFolder.IsSystemFolder);
                    // Path was set on the EdbFolder by the tree walk before this call.
                    objFolder.m_folderPath = p_edbFolder.FolderPath;
                    // The enum value is set on both the folder and its id, so later item reads
                    // that carry this id know the folder kind.
                    switch (p_edbFolder.strContainerClass)
                    {
                        case "IPF.Appointment":
                            objFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.Calendar;
                            objFolder.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.Calendar;;
                            break;
                        case "IPF.Contact":
                            objFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.Contact;
                            objFolder.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.Contact;
                            break;
                        case "IPF.Journal":
                            objFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.Journal;
                            objFolder.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.Journal;
                            break;
                        case "IPF.StickyNote":
                            objFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.Note;
                            objFolder.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.Note;
                            break;
                        case "IPF.Task":
                            objFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.Task;
                            objFolder.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.Task;
                            break;
                        default:
                            objFolder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.Email;
                            objFolder.m_objFolderID.m_FolderType = (int)TORTEZA.SysMessagingItems.FolderType.Email;
                            break;
                    }

                    this.eGetFolder(objFolder);
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                objFolder = null;
            }
        }

        /// <summary>
        /// Generic Event of Public Store to Raise Folder Event
        /// </summary>
        /// <param name="p_obj">Object</param>
        private void f_objFolderTab_eGetFolder(Object p_obj)
        {
            // Forwards a folder object unchanged to eGetFolder. Unlike
            // f_objMailboxTab_eGetMailbox, it does not test the stop flag.
            try
            {
                if (this.eGetFolder != null)
                {
                    this.eGetFolder(p_obj);
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
        }

        /// <summary>
        /// Generic Event of Private Store to Raise Mailbox Event
        /// </summary>
        /// <param name="p_obj">Object</param>
        private void f_objMailboxTab_eGetMailbox(Object p_obj)
        {
            // Forwards a mailbox object unchanged to eGetMailbox unless a stop is raised.
            try
            {
                #region Check For Stop Event
                if (this.m_appVariables.isStopEventRaised)
                {
                    return;
                }
                #endregion

                if (this.eGetMailbox != null)
                {
                    this.eGetMailbox(p_obj);
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
        }

        /// <summary>
        /// Receieve index information, for the file scanning percentage
        /// </summary>
        /// <param name="p_intPer">integr of the scan percentage</param>
        internal void EdbEngine_UpdateScanStatus(int p_intPer)
        {
            // Passes the helper's scan progress straight to eGetPercentage; exceptions from
            // listeners are ignored.
            try
            {
                if (this.eGetPercentage != null)
                {
                    this.eGetPercentage(p_intPer);
                }
            }
            catch
            {
                //do nothing 
            }
        }
        #region Get Mail
        /// <summary>
        /// Raise Journal Event
        /// </summary>
        /// <param name="p_mailboxID">MailboxId</param>
        /// <param name="p_folderId">Folder ID</param>
        /// <param name="p_messageID">MessageID</param>
        /// <param name="p_JournalItem">JournalItem</param>
        /// <param name="p_folderPath">Folder Path</param>
        /// <param name="p_containerClass">Container Class</param>
        private void raiseJournalEvent(string p_mailboxID, string p_folderId, string p_messageID, JournalItem p_JournalItem, string p_folderPath, string p_containerClass)
        {
            // Stamps the item with a JournalID from the reader GUID and the row's mailbox, folder
            // and message ids, sets its folder path and the id's type code, and raises
            // eventJournalFound only when the scan object asks for journals. Id and path are set
            // whenever a handler exists, even if the scan object then holds the event back.
            try
            {
                #region Check For Stop Event
                if (this.m_appVariables.isStopEventRaised)
                {
                    return;
                }
                #endregion

                if (this.eventJournalFound != null)
                {
                    p_JournalItem.Journal_ID = new JournalID(m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_JournalItem.FolderPath = p_folderPath;
                    TORTEZA.SysMessagingItems.FolderID folderId = ((TORTEZA.SysMessagingItems.GenericItemID)p_JournalItem.Journal_ID).m_objFolderID;
                    // The type code comes from the container class through the same mapping
                    // readMail uses.
                    SetFolderTypeInFolderID(ref folderId, p_containerClass);

                    if (this.m_appVariables.m_oScanObject != null
                        && this.m_appVariables.m_oScanObject.m_bJournal == true
                        && this.eventJournalFound != null)
                    {
                        this.eventJournalFound(p_JournalItem);
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Raise Note Event
        /// </summary>
        /// <param name="p_mailboxID">MailboxId</param>
        /// <param name="p_folderId">Folder ID</param>
        /// <param name="p_messageID">MessageID</param>
        /// <param name="p_NoteItem">NoteItem</param>
        /// <param name="p_folderPath">Folder Path</param>
        /// <param name="p_containerClass">Container Class</param>
        private void raiseNoteEvent(string p_mailboxID, string p_folderId, string p_messageID, NoteItem p_NoteItem, string p_folderPath, string p_containerClass)
        {
            // Same steps as raiseJournalEvent for notes, gated by eventNoteFound and the scan
            // object's note flag.
            try
            {
                #region Check For Stop Event
                if (this.m_appVariables.isStopEventRaised)
                {
                    return;
                }
                #endregion

                if (this.eventNoteFound != null)
                {
                    // The NoteID is built from the row's ids, so later GetNote calls with it find
                    // the same folder and item.
                    p_NoteItem.Note_ID = new NoteID(m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_NoteItem.FolderPath = p_folderPath;
                    TORTEZA.SysMessagingItems.FolderID folderId = ((TORTEZA.SysMessagingItems.GenericItemID)p_NoteItem.Note_ID).m_objFolderID;
                    SetFolderTypeInFolderID(ref folderId, p_containerClass);

                    if (this.m_appVariables.m_oScanObject != null
                        && this.m_appVariables.m_oScanObject.m_bNote == true
                        && this.eventNoteFound != null)
                    {
                        this.eventNoteFound(p_NoteItem);
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Raise Task Event
        /// </summary>
        /// <param name="p_mailboxID">MailboxId</param>
        /// <param name="p_folderId">Folder ID</param>
        /// <param name="p_messageID">MessageID</param>
        /// <param name="p_TaskItem">TaskItem</param>
        /// <param name="p_folderPath">Folder Path</param>
        /// <param name="p_containerClass">Container Class</param>
        private void raiseTaskEvent(string p_mailboxID, string p_folderId, string p_messageID, TaskItem p_TaskItem, string p_folderPath, string p_containerClass)
        {
            // Same steps for tasks, gated by eventTaskFound and the scan object's task flag.
            try
            {
                #region Check For Stop Event
                if (this.m_appVariables.isStopEventRaised)
                {
                    return;
                }
                #endregion

                if (this.eventTaskFound != null)
                {
                    p_TaskItem.Task_ID = new TaskID(m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_TaskItem.FolderPath = p_folderPath;
                    TORTEZA.SysMessagingItems.FolderID folderId = ((TORTEZA.SysMessagingItems.GenericItemID)p_TaskItem.Task_ID).m_objFolderID;
                    SetFolderTypeInFolderID(ref folderId, p_containerClass);

                    if (this.m_appVariables.m_oScanObject != null
                        && this.m_appVariables.m_oScanObject.m_bTask == true
                        && this.eventTaskFound != null)
                    {
                        this.eventTaskFound(p_TaskItem);
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Raise Calendar Event
        /// </summary>
        /// <param name="p_mailboxID">MailboxId</param>
        /// <param name="p_folderId">Folder ID</param>
        /// <param name="p_messageID">MessageID</param>
        /// <param name="p_CalItem">AppointmentItem</param>
        /// <param name="p_folderPath">Folder Path</param>
        /// <param name="p_containerClass">Container Class</param>
        private void raiseCalendarEvent(string p_mailboxID, string p_folderId, string p_messageID, AppointmentItem p_CalItem, string p_folderPath, string p_containerClass)
        {
            // Same steps for appointments, gated by eventCalendarFound and the calendar flag.
            try
            {
                #region Check For Stop Event
                if (this.m_appVariables.isStopEventRaised)
                {
                    return;
                }
                #endregion

                if (this.eventCalendarFound != null)
                {
                    p_CalItem.Appointment_ID = new AppointmentID(m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_CalItem.FolderPath = p_folderPath;
                    TORTEZA.SysMessagingItems.FolderID folderId = ((TORTEZA.SysMessagingItems.GenericItemID)p_CalItem.Appointment_ID).m_objFolderID;
                    SetFolderTypeInFolderID(ref folderId, p_containerClass);

                    if (this.m_appVariables.m_oScanObject != null
                        && this.m_appVariables.m_oScanObject.m_bCalendar == true
                        && this.eventCalendarFound != null)
                    {
                        this.eventCalendarFound(p_CalItem);
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }
        /// <summary>
        /// Raise Contact Event
        /// </summary>
        /// <param name="p_mailboxID">MailboxId</param>
        /// <param name="p_folderId">Folder ID</param>
        /// <param name="p_messageID">MessageID</param>
        /// <param name="p_ContactItem">ContactItem</param>
        /// <param name="p_folderPath">Folder Path</param>
        /// <param name="p_containerClass">Container Class</param>
        private void raiseContactEvent(string p_mailboxID, string p_folderId, string p_messageID, ContactItem p_ContactItem, string p_folderPath, string p_containerClass)
        {
            // Same steps for contacts, gated by eventContactFound and the contact flag; the path
            // goes to FoldePath.
            try
            {
                #region Check For Stop Event
                if (this.m_appVariables.isStopEventRaised)
                {
                    return;
                }
                #endregion

                if (this.eventContactFound != null)
                {
                    p_ContactItem.Contact_ID = new ContactID(m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_ContactItem.FoldePath = p_folderPath;
                    TORTEZA.SysMessagingItems.FolderID folderId = ((TORTEZA.SysMessagingItems.GenericItemID)p_ContactItem.Contact_ID).m_objFolderID;
                    SetFolderTypeInFolderID(ref folderId, p_containerClass);

                    if (this.m_appVariables.m_oScanObject != null
                        && this.m_appVariables.m_oScanObject.m_bContact == true
                        && this.eventContactFound != null)
                    {
                        this.eventContactFound(p_ContactItem);
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Same steps for distribution lists, gated by eventDistListFound and the scan object's
        /// DistList flag.
        /// </summary>
        private void raiseDistListEvent(string p_mailboxID, string p_folderId, string p_messageID, DistListItem p_ContactItem, string p_folderPath, string p_containerClass)
        {
            try
            {
                #region Check For Stop Event
                if (this.m_appVariables.isStopEventRaised)
                {
                    return;
                }
                #endregion

                if (this.eventDistListFound != null)
                {
                    p_ContactItem.DistList_ID = new DistributionListID(m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_ContactItem.FolderPath = p_folderPath;
                    TORTEZA.SysMessagingItems.FolderID folderId = ((TORTEZA.SysMessagingItems.GenericItemID)p_ContactItem.DistList_ID).m_objFolderID;
                    SetFolderTypeInFolderID(ref folderId, p_containerClass);

                    if (this.m_appVariables.m_oScanObject != null
                        && this.m_appVariables.m_oScanObject.m_bDistList == true
                        && this.eventDistListFound != null)
                    {
                        this.eventDistListFound(p_ContactItem);
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Raise Mail Event
        /// </summary>
        /// <param name="p_mailboxID">MailboxId</param>
        /// <param name="p_folderId">Folder ID</param>
        /// <param name="p_messageID">MessageID</param>
        /// <param name="p_emailItem">EmailItem</param>
        /// <param name="p_emlFilePath">File Path</param>
        /// <param name="p_folderPath">Folder Path</param>
        /// <param name="p_containerClass">Container Class</param>
        private void raiseEmailEvent(string p_mailboxID, string p_folderId, string p_messageID, Mail p_emailItem, string p_emlFilePath, string p_folderPath, string p_containerClass, GetParams p_objGetParams)
        {
            // Finishes a mail found during a folder read. It writes the EML file when EML
            // generation is on, sets id, EML path, folder path, folder type and MD5, then raises
            // eGetMail if mail scanning is on. With an email filter in GetParams the mail is
            // raised only if applyFilter passes; a filter error is logged and the mail is not
            // raised.
            bool isMailFiletrPass = false;
            SysReader2CommanMethods objHelperMethods = null;
            try
            {
                #region Check For Stop Event
                if (this.m_appVariables.isStopEventRaised)
                {
                    return;
                }
                #endregion

                if (p_emailItem != null)
                {
                    // EML output is controlled by the shared m_generateEmlFile flag, which Scan
                    // and getFolder set in Migration mode.
                    if (this.m_appVariables.m_generateEmlFile)
                    {
                        MailManipulator m_objMailManipulator = new MailManipulator(); // object should be local
                        if (p_emailItem != null)
                        {
                            m_objMailManipulator.convertEmailItemToEml(ref p_emailItem, p_emlFilePath, this.m_strDestFolderPath);
                        }
                    }
                    // The MailID is built from the row's ids so GetMail can later find this mail
                    // again.
                    p_emailItem.m_objMailID = new MailID(m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_emailItem.m_strEMLFilePath = p_emlFilePath;
                    p_emailItem.m_strFolderPath = p_folderPath;
                    // The folder id is taken from the item's m_objMail_ID and typed from the
                    // container class.
                    TORTEZA.SysMessagingItems.FolderID folderId = ((TORTEZA.SysMessagingItems.GenericItemID)p_emailItem.m_objMail_ID).m_objFolderID;
                    SetFolderTypeInFolderID(ref folderId, p_containerClass);

                    // MD5 is computed after id and paths are set, before any filter decides
                    // whether the mail is raised.
                    MailManipulator objMailMngr = new MailManipulator();
                    if (p_emailItem != null)
                    {
                        p_emailItem.MD5 = objMailMngr.GetMD5Value(p_emailItem);
                    }
                    objMailMngr = null;

                    if (this.m_appVariables.m_oScanObject != null && this.m_appVariables.m_oScanObject.m_bMail == true)
                    {
                        // Filtering is skipped entirely without an ObjectFilter; with one but no
                        // email filter flag, the mail is raised unchanged.
                        if (p_objGetParams != null && p_objGetParams.ObjectFilter != null)
                        {
                            try
                            {
                                if (p_emailItem != null && p_objGetParams != null && p_objGetParams.ObjectFilter != null && p_objGetParams.ObjectFilter.bIsEmailFilter == true)
                                {
                                    objHelperMethods = new SysReader2CommanMethods();
                                    objHelperMethods.applyFilter(ref isMailFiletrPass, p_objGetParams, p_emailItem, MailItemType.Mail);
                                    if (isMailFiletrPass == true && this.eGetMail != null)
                                    {
                                        this.eGetMail(p_emailItem);
                                    }
                                    // Returns after the filter decision so the plain raise below
                                    // cannot run as well.
                                    return;
                                }
                                if (this.eGetMail != null)
                                {
                                    this.eGetMail(p_emailItem);
                                }
                            }
                            catch (Exception ex1)
                            {
                                EdbEngine.ObjectHolder.m_objLogFile.Error(ex1.Message + "[GetMail:ApplyFilter]");
                                EdbEngine.ObjectHolder.m_objLogFile.Error(ex1.StackTrace.ToString());
                                return;
                            }
                            finally
                            {
                                objHelperMethods = null;
                            }
                        }
                        else
                        {
                            if (this.eGetMail != null)
                            {
                                this.eGetMail(p_emailItem);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Sets the folder type of a folder id from the container class
        /// </summary>
        /// <param name="p_objFolderID">Folder Id</param>
        /// <param name="p_containerClass">Container Class</param>
        private static void SetFolderTypeInFolderID(ref TORTEZA.SysMessagingItems.FolderID p_objFolderID, string p_containerClass)
        {
            // Maps a container class to a numeric type code on the given id: Appointment 1,
            // Contact 7, Journal 3, StickyNote 5, Task 6, and anything else, null included, 4. The
            // ref is never reassigned, so only the object it points to changes.
            try
            {
                switch (p_containerClass)
                {
                    case "IPF.Appointment":
                        p_objFolderID.m_FolderType = 1;
                        break;
                    case "IPF.Contact":
                        p_objFolderID.m_FolderType = 7;
                        break;
                    case "IPF.Journal":
                        p_objFolderID.m_FolderType = 3;
                        break;
                    case "IPF.StickyNote":
                        p_objFolderID.m_FolderType = 5;
                        break;
                    case "IPF.Task":
                        p_objFolderID.m_FolderType = 6;
                        break;
                    default:
                        p_objFolderID.m_FolderType = 4;
                        break;
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Fetch Mails From A Folder
        /// </summary>
        /// <param name="p_threadDataObject">Thread Parameter Object</param>
        private uint readFolderMessages(object p_threadDataObject)
        {
            // Reads every item row of a folder from storage through GetFolderItems and builds each
            // item by the folder's container class, counting the ones its process* method reports
            // as successful. A kind is read only when its flag on m_oScanObject is set, so with no
            // scan object nothing is read. IPF.Note and classless folders read mails; other
            // classes read nothing. A failing row is logged and the next one tried.
            uint uiMailCount = 0;
            ThreadParams threadData = (ThreadParams)p_threadDataObject;
            EdbFolder edbFolder = threadData.edbFolder;
            if (edbFolder != null)
            {
                #region Check For Stop Event
                if (this.m_appVariables.isStopEventRaised)
                {
                    return uiMailCount;
                }
                #endregion

                System.Data.DataTable messageTable = edbFolder.GetFolderItems();
                bool isSuccess = false;
                object[] itemArray = null;
                string strMessageClass = null;

                if (messageTable != null && messageTable.Rows != null)
                {
                    foreach (DataRow row in messageTable.Rows)
                    {
                        isSuccess = false;

                        try
                        {
                            #region Check For Stop Event
                            if (this.m_appVariables.isStopEventRaised)
                            {
                                break;
                            }
                            #endregion
                            #region Process Messages Inside Folder For Unicode ANd ANSI ( i.e here as per both Type of header mail will be fetched)
                            itemArray = null;
                            itemArray = row.ItemArray;
                            strMessageClass = (string)(itemArray[3].ToString());

                            // Column 0 holds the item id; rows with a null or empty id are
                            // skipped, since the id keys EML names, events and the offset map.
                            if ((itemArray[0] != null) && (!string.IsNullOrEmpty(itemArray[0].ToString())))
                            {
                                // The container class, not each row's message class, picks the
                                // item kind, so every row in a folder is built as the same kind.
                                if (!string.IsNullOrEmpty(edbFolder.strContainerClass))
                                {
                                    switch (edbFolder.strContainerClass)
                                    {
                                        case "IPF.Note":
                                            if ((this.m_appVariables.m_oScanObject != null) && (this.m_appVariables.m_oScanObject.m_bMail))
                                            {
                                                isSuccess = processMail(ref edbFolder, ref itemArray, threadData.objGetParams);
                                                if (isSuccess == true)
                                                {
                                                    uiMailCount++;
                                                }
                                            }
                                            break;

                                        case "IPF.Appointment":
                                            if ((this.m_appVariables.m_oScanObject != null) && (this.m_appVariables.m_oScanObject.m_bCalendar))
                                            {
                                                isSuccess = processCalendar(ref edbFolder, ref itemArray);
                                                if (isSuccess == true)
                                                {
                                                    uiMailCount++;
                                                }
                                            }
                                            break;

                                        case "IPF.Contact":
                                            if ((this.m_appVariables.m_oScanObject != null) && (this.m_appVariables.m_oScanObject.m_bContact))
                                            {
                                                isSuccess = processContact(ref edbFolder, ref itemArray);
                                                if (isSuccess == true)
                                                {
                                                    uiMailCount++;
                                                }
                                            }
                                            break;

                                        case "IPF.StickyNote":
                                            if ((this.m_appVariables.m_oScanObject != null) && (this.m_appVariables.m_oScanObject.m_bNote))
                                            {
                                                isSuccess = processStickyNote(ref edbFolder, ref itemArray);
                                                if (isSuccess == true)
                                                {
                                                    uiMailCount++;
                                                }
                                            }
                                            break;

                                        case "IPF.Journal":
                                            if ((this.m_appVariables.m_oScanObject != null) && (this.m_appVariables.m_oScanObject.m_bJournal))
                                            {
                                                isSuccess = processJournal(ref edbFolder, ref itemArray);
                                                if (isSuccess == true)
                                                {
                                                    uiMailCount++;
                                                }
                                            }
                                            break;

                                        case "IPF.Task":
                                            if ((this.m_appVariables.m_oScanObject != null) && (this.m_appVariables.m_oScanObject.m_bTask))
                                            {
                                                isSuccess = processTask(ref edbFolder, ref itemArray);
                                                if (isSuccess == true)
                                                {
                                                    uiMailCount++;
                                                }
                                            }
                                            break;
                                        // Container classes not listed here read no items, so such
                                        // folders report a count of 0.
                                        default:
                                            break;
                                    }
                                }
                                else
                                {
                                    // A folder with no container class is read as mail, provided
                                    // mail scanning is on.
                                    if ((this.m_appVariables.m_oScanObject != null) && (this.m_appVariables.m_oScanObject.m_bMail))
                                    {
                                        isSuccess = processMail(ref edbFolder, ref itemArray, threadData.objGetParams);
                                        if (isSuccess == true)
                                        {
                                            uiMailCount++;
                                        }
                                    }
                                }
                            }
                            #endregion
                            itemArray = null;
                        }
                        catch (Exception ex)
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                            EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                        }
                    }
                }

                // For large files the folder's cached item table is dropped after reading to free
                // memory, and getFolder then reads such folders from storage again next time.
                if (m_appVariables.m_bIsLargeFile == true && edbFolder.m_dtabItems != null)
                {
                    edbFolder.m_dtabItems.Rows.Clear();
                    edbFolder.m_dtabItems = null;
                }
            }

            return uiMailCount; // pass back to caller
        }

        /// <summary>
        /// Fetch A Journal From A Folder Item Row
        /// </summary>
        /// <param name="p_edbFolder">Folder holding the item</param>
        /// <param name="p_itemArray">Item row values</param>
        private bool processJournal(ref EdbFolder p_edbFolder, ref object[] p_itemArray)
        {
            // Builds a journal from a row with the folder's GetJournal. On success it unwraps
            // embedded attachments, raises attachments with the journal type and the member
            // filter, and raises the item through raiseGenericMsgEvent, which also stores its
            // offset. A stop at either check returns false; errors are logged and give false.
            GenericMessageItem objGenericItem = null;
            EdbEngine.EdbMessageOffset edbMsgOffset = null;
            ArrayList attachmentOffsetList = null;

            bool isSuccess = false;

            try
            {
                if (p_edbFolder.GetJournal(p_itemArray, out objGenericItem, out edbMsgOffset, out attachmentOffsetList))
                {
                    #region Check For Stop Event
                    if (this.m_appVariables.isStopEventRaised)
                    {
                        return false;
                    }
                    #endregion
                    if (objGenericItem != null)
                    {
                        // Embedded offsets must be gathered before raiseAttachmentEventObj copies
                        // them into the master map.
                        checkEmbededAttachment(ref objGenericItem);
                    }
                    if (attachmentOffsetList != null)
                    {
                        raiseAttachmentEventObj(objGenericItem, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), attachmentOffsetList, IPMClassType.Journal, m_AttachFilter);
                    }

                    #region Check For Stop Event
                    if (this.m_appVariables.isStopEventRaised)
                    {
                        return false;
                    }
                    #endregion
                    // No EML path and no GetParams are passed: non-mail items write no EML here
                    // and are not filtered.
                    raiseGenericMsgEvent(p_edbFolder, p_itemArray, string.Empty, objGenericItem, edbMsgOffset, null);
                    isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return isSuccess;
        }

        /// <summary>
        /// Fetch A Sticky Note From A Folder Item Row
        /// </summary>
        /// <param name="p_edbFolder">Folder holding the item</param>
        /// <param name="p_itemArray">Item row values</param>
        private bool processStickyNote(ref EdbFolder p_edbFolder, ref object[] p_itemArray)
        {
            // Same steps as processJournal using GetNote and the StickyNote attachment type.
            GenericMessageItem objGenericItem = null;
            EdbEngine.EdbMessageOffset edbMsgOffset = null;
            ArrayList attachmentOffsetList = null;

            bool isSuccess = false;

            try
            {
                if (p_edbFolder.GetNote(p_itemArray, out objGenericItem, out edbMsgOffset, out attachmentOffsetList))
                {
                    #region Check For Stop Event
                    if (this.m_appVariables.isStopEventRaised)
                    {
                        return false;
                    }
                    #endregion
                    if (objGenericItem != null)
                    {
                        checkEmbededAttachment(ref objGenericItem);
                    }
                    if (attachmentOffsetList != null)
                    {
                        raiseAttachmentEventObj(objGenericItem, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), attachmentOffsetList, IPMClassType.StickyNote, m_AttachFilter);
                    }

                    #region Check For Stop Event
                    if (this.m_appVariables.isStopEventRaised)
                    {
                        return false;
                    }
                    #endregion
                    raiseGenericMsgEvent(p_edbFolder, p_itemArray, string.Empty, objGenericItem, edbMsgOffset, null);
                    isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return isSuccess;
        }

        /// <summary>
        /// Fetch A Task From A Folder Item Row
        /// </summary>
        /// <param name="p_edbFolder">Folder holding the item</param>
        /// <param name="p_itemArray">Item row values</param>
        private bool processTask(ref EdbFolder p_edbFolder, ref object[] p_itemArray)
        {
            // Same steps as processJournal using GetTask and the Task attachment type.
            GenericMessageItem objGenericItem = null;
            EdbEngine.EdbMessageOffset edbMsgOffset = null;
            ArrayList attachmentOffsetList = null;

            bool isSuccess = false;

            try
            {
                if (p_edbFolder.GetTask(p_itemArray, out objGenericItem, out edbMsgOffset, out attachmentOffsetList))
                {
                    #region Check For Stop Event
                    if (this.m_appVariables.isStopEventRaised)
                    {
                        return false;
                    }
                    #endregion
                    if (objGenericItem != null)
                    {
                        checkEmbededAttachment(ref objGenericItem);
                    }
                    if (attachmentOffsetList != null)
                    {
                        raiseAttachmentEventObj(objGenericItem, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), attachmentOffsetList, IPMClassType.Task, m_AttachFilter);
                    }

                    #region Check For Stop Event
                    if (this.m_appVariables.isStopEventRaised)
                    {
                        return false;
                    }
                    #endregion
                    raiseGenericMsgEvent(p_edbFolder, p_itemArray, string.Empty, objGenericItem, edbMsgOffset, null);
                    isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return isSuccess;
        }

        /// <summary>
        /// Fetch An Appointment From A Folder Item Row
        /// </summary>
        /// <param name="p_edbFolder">Folder holding the item</param>
        /// <param name="p_itemArray">Item row values</param>
        private bool processCalendar(ref EdbFolder p_edbFolder, ref object[] p_itemArray)
        {
            // Same steps as processJournal using GetCalendar, plus an .ics file written for
            // appointments while EML generation is on.
            GenericMessageItem p_oGenericMsgItem = null;
            EdbEngine.EdbMessageOffset edbMsgOffset = null;
            ArrayList attachmentOffsetList = null;

            bool isSuccess = false;

            try
            {
                if (p_edbFolder.GetCalendar(p_itemArray, out p_oGenericMsgItem, out edbMsgOffset, out attachmentOffsetList))
                {
                    #region Check For Stop Event
                    if (this.m_appVariables.isStopEventRaised)
                    {
                        return false;
                    }
                    #endregion
                    AppointmentItem objTempAppointment = p_oGenericMsgItem as AppointmentItem;
                    if (p_oGenericMsgItem != null)
                    {
                        checkEmbededAttachment(ref p_oGenericMsgItem);
                    }
                    // The .ics is written before attachments are raised, from the appointment as
                    // GetCalendar built it.
                    if (this.m_appVariables.m_generateEmlFile && objTempAppointment != null)
                    {
                        SysReader2CommanMethods objHelperMethods = new SysReader2CommanMethods();
                        objHelperMethods.CreateIcsFile(ref objTempAppointment, m_strDestFolderPath);
                        objHelperMethods = null;
                    }
                    if (attachmentOffsetList != null)
                    {
                        raiseAttachmentEventObj(p_oGenericMsgItem, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), attachmentOffsetList, IPMClassType.Calendar, m_AttachFilter);
                    }

                    #region Check For Stop Event
                    if (this.m_appVariables.isStopEventRaised)
                    {
                        return false;
                    }
                    #endregion
                    raiseGenericMsgEvent(p_edbFolder, p_itemArray, string.Empty, p_oGenericMsgItem, edbMsgOffset, null);
                    isSuccess = true;
                }

            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return isSuccess;
        }

        /// <summary>
        /// Fetch A Contact From A Folder Item Row
        /// </summary>
        /// <param name="p_edbFolder">Folder holding the item</param>
        /// <param name="p_itemArray">Item row values</param>
        private bool processContact(ref EdbFolder p_edbFolder, ref object[] p_itemArray)
        {
            // Same steps as processJournal using GetContact and the Contact attachment type.
            GenericMessageItem objGenericItem = null;
            EdbEngine.EdbMessageOffset edbMsgOffset = null;
            ArrayList attachmentOffsetList = null;

            bool isSuccess = false;

            try
            {
                if (p_edbFolder.GetContact(p_itemArray, out objGenericItem, out edbMsgOffset, out attachmentOffsetList))
                {
                    #region Check For Stop Event
                    if (this.m_appVariables.isStopEventRaised)
                    {
                        return false;
                    }
                    #endregion
                    if (objGenericItem != null)
                    {
                        checkEmbededAttachment(ref objGenericItem);
                    }
                    if (attachmentOffsetList != null)
                    {
                        raiseAttachmentEventObj(objGenericItem, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), attachmentOffsetList, IPMClassType.Contact, m_AttachFilter);
                    }

                    #region Check For Stop Event
                    if (this.m_appVariables.isStopEventRaised)
                    {
                        return false;
                    }
                    #endregion
                    raiseGenericMsgEvent(p_edbFolder, p_itemArray, string.Empty, objGenericItem, edbMsgOffset, null);
                    isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return isSuccess;
        }

        /// <summary>
        /// Fetch A Mail From A Folder Item Row
        /// </summary>
        /// <param name="p_edbFolder">Folder holding the item</param>
        /// <param name="p_itemArray">Item row values</param>
        /// <param name="p_objGetParams">Get Parameters</param>
        private bool processMail(ref EdbFolder p_edbFolder, ref object[] p_itemArray, TORTEZA.MailExaminerCommon.GetParams p_objGetParams)
        {
            // GetMessageAsObject must succeed and yield an item, or false is returned. The EML
            // path is built only when EML generation is on; otherwise an empty path goes to
            // raiseEmailEvent. Attachments go through the mail variant. Any exception gives false
            // without logging.
            string emlFilePath = string.Empty;
            GenericMessageItem objGenericItem = null;
            EdbEngine.EdbMessageOffset edbMsgOffset = null;
            ArrayList attachmentOffsetList = null;

            bool isSuccess = false;

            try
            {
                if (p_edbFolder.GetMessageAsObject(p_itemArray, true, out objGenericItem, out edbMsgOffset, out attachmentOffsetList))
                {
                    if (objGenericItem != null)
                    {
                        if (this.m_appVariables.m_generateEmlFile)
                        {
                            // Same name pattern as readMail, destination, GUID and row id, so a
                            // later GetMail finds the file already written and keeps it.
                            emlFilePath = m_strDestFolderPath + "\\" + m_ReaderGuid + "_" + p_itemArray[0].ToString() + ".eml"; // EML Path
                        }

                        #region Check For Stop Event
                        if (this.m_appVariables.isStopEventRaised)
                        {
                            return false;
                        }
                        #endregion

                        if (objGenericItem != null)
                        {
                            checkEmbededAttachment(ref objGenericItem);
                        }
                        if (attachmentOffsetList != null)
                        {
                            raiseAttachmentEvent(ref objGenericItem, p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), attachmentOffsetList, m_AttachFilter);
                        }

                        #region Raise EML Event
                        #region Check For Stop Event
                        if (this.m_appVariables.isStopEventRaised)
                        {
                            return false;
                        }
                        #endregion
                        // GetParams are passed only for mails, so only mails found during a folder
                        // read can be filtered at raise time.
                        raiseGenericMsgEvent(p_edbFolder, p_itemArray, emlFilePath, objGenericItem, edbMsgOffset, p_objGetParams);
                        #endregion

                        isSuccess = true;
                    }
                    else
                    {
                        isSuccess = false;
                    }
                }
                else
                {
                    isSuccess = false;
                }
            }
            catch
            {
                isSuccess = false;
            }
            return isSuccess;
        }

        /// <summary>
        /// Raise the event matching the type of the message item
        /// </summary>
        /// <param name="p_edbFolder">Folder holding the item</param>
        /// <param name="p_itemArray">Item row values</param>
        /// <param name="f_emlFilePath">EML File Path</param>
        /// <param name="f_genericMessageItem">Message Item</param>
        /// <param name="f_edbMessageOffset">Message Offset</param>
        /// <param name="p_objGetParams">Get Parameters</param>
        private void raiseGenericMsgEvent(EdbFolder p_edbFolder, object[] p_itemArray, string f_emlFilePath, GenericMessageItem f_genericMessageItem, EdbEngine.EdbMessageOffset f_edbMessageOffset, TORTEZA.MailExaminerCommon.GetParams p_objGetParams)
        {
            // Dispatches on the item's full runtime type name, upper-cased, so only items whose
            // exact class is one of the listed names raise an event. After the dispatch the row's
            // offset is stored in m_masterMessageOffsetHash under the row id, whether or not an
            // event was raised, which lets later Get calls by id take the direct-offset path.
            Mail email;
            AppointmentItem appointment;
            ContactItem contactItem;
            DistListItem distListItem;
            TaskItem taskItem;
            JournalItem journalItem;
            NoteItem noteItem;
            try
            {
                #region Message Object
                switch (f_genericMessageItem.GetType().ToString().ToUpper())
                {
                    case "TORTEZA.SYSMESSAGINGITEMS.MAIL":
                        email = f_genericMessageItem as Mail;

                        if (email != null)
                        {
                            raiseEmailEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), email, f_emlFilePath, p_edbFolder.FolderPath, p_edbFolder.strContainerClass, p_objGetParams);
                        }
                        break;

                    case "TORTEZA.SYSMESSAGINGITEMS.APPOINTMENTITEM":
                        appointment = f_genericMessageItem as AppointmentItem;

                        raiseCalendarEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), appointment, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);

                        break;

                    // Both class names share one branch that tries ContactItem first and
                    // DistListItem second, so an item that casts to ContactItem is raised as a
                    // contact.
                    case "TORTEZA.SYSMESSAGINGITEMS.DISTLISTITEM":
                    case "TORTEZA.SYSMESSAGINGITEMS.CONTACTITEM":
                        contactItem = f_genericMessageItem as ContactItem;
                        if (contactItem != null)
                        {
                            raiseContactEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), contactItem, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                            break;
                        }
                        distListItem = f_genericMessageItem as DistListItem;
                        if (distListItem != null)
                        {
                            raiseDistListEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), distListItem, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                            break;
                        }

                        break;


                    case "TORTEZA.SYSMESSAGINGITEMS.TASKITEM":
                        taskItem = f_genericMessageItem as TaskItem;

                        raiseTaskEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), taskItem, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                        break;

                    case "TORTEZA.SYSMESSAGINGITEMS.JOURNALITEM":
                        journalItem = f_genericMessageItem as JournalItem;

                        raiseJournalEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), journalItem, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);

                        break;

                    case "TORTEZA.SYSMESSAGINGITEMS.NOTEITEM":
                        noteItem = f_genericMessageItem as NoteItem;
                        raiseNoteEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), noteItem, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                        break;
                }
                #endregion

                // The offset is keyed by column 0, the same id the read* methods use when they
                // look an item up.
                m_masterMessageOffsetHash[p_itemArray[0].ToString()] = f_edbMessageOffset;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        #endregion

        /// <summary>
        /// Assign Attachment Id
        /// </summary>
        /// <param name="p_GenericItem">GenericMessageItem</param>
        /// <param name="p_mailBoxId">Mailbox Id</param>
        /// <param name="p_folderId">Folder Id</param>
        /// <param name="p_mailId">Mail Id</param>
        /// <param name="p_attachOffsetList">Attachment List</param>
        private void raiseAttachmentEventObj(TORTEZA.SysMessagingItems.GenericMessageItem p_GenericItem, string p_mailBoxId, string p_folderId, string p_mailId, ArrayList p_attachOffsetList, TORTEZA.SysMessagingItems.IPMClassType p_objType, TORTEZA.MailExaminerCommon.AttachFilterOptions p_oAttachFilter)
        {
            // Used for non-mail items. For each attachment, an embedded one copies its offset from
            // m_embededAttachmentOffset into the master map if absent; the raw id is wrapped in a
            // full AttachmentID carrying the item type; embedded ones get ".eml" and others a
            // FileSize; the filter may clear data; then eGetAttachment is raised. Finally the
            // row's offsets are added, keeping any earlier entry.
            try
            {
                if (p_GenericItem.Attachments != null)
                {
                    for (int iLoop = 0; iLoop < p_GenericItem.Attachments.Count; iLoop++)
                    {
                        #region Check For Stop Event
                        if (this.m_appVariables.isStopEventRaised)
                        {
                            break;
                        }
                        #endregion

                        // Embedded offsets are looked up by the raw id, so this must happen before
                        // Attachment_ID is replaced below.
                        if (((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[iLoop]).IsEmbeded)
                        {
                            TORTEZA.SysMessagingItems.Mail tempMail = (TORTEZA.SysMessagingItems.Mail)((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[iLoop]).EmbeddedMessage; // do not remove this line
                            if (this.m_masterAttachmentOffsetHash.ContainsKey(((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[iLoop]).Attachment_ID.m_strAttachmentID) == false)
                            {
                                this.m_masterAttachmentOffsetHash[((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[iLoop]).Attachment_ID.m_strAttachmentID] = this.m_embededAttachmentOffset[((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[iLoop]).Attachment_ID.m_strAttachmentID];
                            }
                        }

                        // The raw id is saved first because the full AttachmentID keeps it as the
                        // attachment part.
                        string attachment_ID = ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[iLoop]).Attachment_ID.m_strAttachmentID;
                        ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[iLoop]).Attachment_ID = null;

                        ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[iLoop]).Attachment_ID = new TORTEZA.SysMessagingItems.AttachmentID(m_ReaderGuid.ToString(), p_mailBoxId, p_folderId, p_mailId, attachment_ID, p_objType);

                        #region My Code as file size is basically 0 or null
                        // FileSize is taken from the data before the filter runs, so an excluded
                        // attachment keeps its size while its bytes are dropped.
                        if (((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[iLoop]).IsEmbeded)
                        {
                            ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[iLoop]).Extension = ".eml";
                        }
                        else if (((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[iLoop]).AsArray != null)
                        {
                            ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[iLoop]).FileSize = ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[iLoop]).AsArray.Length;
                        }
                        #endregion

                        #region Apply Filter - Attachment
                        // Contact photos are exempt here. ExcludeAll clears every other
                        // attachment's data; ExcludeSpecific clears it when the lower-cased
                        // exclusion list contains the extension.
                        if (p_oAttachFilter != null && ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[iLoop]).AttachmentContactPhoto == false)
                        {
                            if (p_oAttachFilter.ExcludeAll == true)
                            {
                                ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[iLoop]).AsArray = null;
                            }
                            if (p_oAttachFilter.ExcludeSpecific == true
                                    && string.IsNullOrEmpty(((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[iLoop]).Extension) == false
                                    && p_oAttachFilter.ExtToExclude.ToLower().Contains(((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[iLoop]).Extension))
                            {
                                ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[iLoop]).AsArray = null;
                            }
                        }
                        #endregion

                        // The event receives the attachment with its new id and with data cleared
                        // when excluded.
                        if (this.eGetAttachment != null)
                        {
                            this.eGetAttachment(((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[iLoop]));
                        }
                    }
                }

                // Offsets from the row are added after the attachments are raised; ContainsKey
                // keeps the first offset seen for an id.
                if (p_attachOffsetList != null)
                {
                    foreach (EdbEngine.AttachmentOffset attachmentOffset in p_attachOffsetList)
                    {
                        #region Check For Stop Event
                        if (this.m_appVariables.isStopEventRaised)
                        {
                            break;
                        }
                        #endregion

                        if (this.m_masterAttachmentOffsetHash.ContainsKey(attachmentOffset.m_attachmentId) == false)
                        {
                            this.m_masterAttachmentOffsetHash[attachmentOffset.m_attachmentId] = attachmentOffset;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Check Embeded Attachment And Get Attachments Size
        /// </summary>
        /// <param name="p_oGenericItem">Object Of GenericMessage</param>
        /// <param name="p_attachmentSize">Attachment Size</param>
        /// <returns>Attachment Size</returns>
        private int processEmbededAttachment(TORTEZA.SysMessagingItems.GenericMessageItem p_oGenericItem, int p_attachmentSize)
        {
            // Walks attachments depth first. Each EmailItemWorker wrapper is replaced with the
            // mail it holds, or with its other message object when it holds none, and its offset
            // is recorded under the attachment id. Sizes add up: a 1000-byte file plus an embedded
            // mail of Size 5000 holding a 200-byte file gives 1000 + 5000 + 200 = 6200. Embedded
            // non-mail messages add nothing.
            try
            {
                if (p_oGenericItem.Attachments != null)
                {
                    for (int iLoop = 0; iLoop < p_oGenericItem.Attachments.Count; iLoop++)
                    {
                        TORTEZA.SysMessagingItems.Attachment objTempAttachment = (TORTEZA.SysMessagingItems.Attachment)p_oGenericItem.Attachments[iLoop];
                        if (objTempAttachment != null)
                        {
                            if (objTempAttachment.IsEmbeded)
                            {
                                // An embedded message that is not an EmailItemWorker is left as it
                                // is and adds no size.
                                EmailItemWorker objEmailItemWorker = objTempAttachment.EmbeddedMessage as EmailItemWorker;

                                if (objEmailItemWorker != null)
                                {
                                    // The offset is recorded before unwrapping, while the wrapper
                                    // still holds it.
                                    m_embededAttachmentOffset[objTempAttachment.Attachment_ID.m_strAttachmentID] = objEmailItemWorker.m_edbMessageOffset;
                                    if (objEmailItemWorker.m_oMail != null)
                                    {
                                        objTempAttachment.EmbeddedMessage = objEmailItemWorker.m_oMail;
                                        Mail objTempMail = (Mail)objTempAttachment.EmbeddedMessage;
                                        p_attachmentSize = p_attachmentSize + objTempMail.Size;
                                        // Nested attachments of the embedded mail are walked with
                                        // the running total carried through.
                                        p_attachmentSize = processEmbededAttachment(objTempMail, p_attachmentSize);
                                    }
                                    else
                                    {
                                        objTempAttachment.EmbeddedMessage = objEmailItemWorker.m_embededMsgOtherThanMail;
                                    }
                                }
                            }
                            else if (objTempAttachment.AsArray != null)
                            {
                                p_attachmentSize = p_attachmentSize + objTempAttachment.AsArray.Length;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return p_attachmentSize;
        }

        /// <summary>
        ///  Check Embeded Attachment And Get Attachments Size
        /// </summary>
        /// <param name="p_oGenericMsgItem">Object Of GenericMessage</param>
        /// <returns>Attachment Size</returns>
        private int checkEmbededAttachment(ref TORTEZA.SysMessagingItems.GenericMessageItem p_oGenericMsgItem)
        {
            // Starts a new m_embededAttachmentOffset for the given item and fills it through
            // processEmbededAttachment. Returns the summed size, or 0 when an error is logged.
            int attachmentSize = 0;
            try
            {
                this.m_embededAttachmentOffset = new Hashtable();
                attachmentSize = processEmbededAttachment(p_oGenericMsgItem, attachmentSize);
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }

            return attachmentSize;
        }

        /// <summary>
        /// Assign Attachment Id
        /// </summary>
        /// <param name="p_genericItem">GenericMessageItem</param>
        /// <param name="p_mailBoxId">Mailbox Id</param>
        /// <param name="p_folderId">Folder Id</param>
        /// <param name="p_mailId">Mail Id</param>
        /// <param name="p_attachOffsetList">Attachment List</param>
        private void raiseAttachmentEvent(ref TORTEZA.SysMessagingItems.GenericMessageItem p_genericItem, string p_mailBoxId, string p_folderId, string p_mailId, ArrayList p_attachOffsetList, TORTEZA.MailExaminerCommon.AttachFilterOptions p_oAttachFilter)
        {
            // Mail variant of raiseAttachmentEventObj: the AttachmentID carries no item type,
            // contact photos are not exempt from the filter, and the extension test lower-cases
            // both sides.
            try
            {
                if (p_genericItem.Attachments != null)
                {
                    for (int iLoop = 0; iLoop < p_genericItem.Attachments.Count; iLoop++)
                    {
                        #region Check For Stop Event
                        if (this.m_appVariables.isStopEventRaised)
                        {
                            break;
                        }
                        #endregion

                        // Same ordering rule: embedded offsets are copied by raw id before the id
                        // is replaced.
                        if (((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[iLoop]).IsEmbeded)
                        {
                            if (this.m_masterAttachmentOffsetHash.ContainsKey(((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[iLoop]).Attachment_ID.m_strAttachmentID) == false)
                            {
                                this.m_masterAttachmentOffsetHash[((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[iLoop]).Attachment_ID.m_strAttachmentID] = this.m_embededAttachmentOffset[((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[iLoop]).Attachment_ID.m_strAttachmentID];
                            }
                        }

                        string attachment_ID = ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[iLoop]).Attachment_ID.m_strAttachmentID;
                        ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[iLoop]).Attachment_ID = null;

                        ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[iLoop]).Attachment_ID = new TORTEZA.SysMessagingItems.AttachmentID(m_ReaderGuid.ToString(), p_mailBoxId, p_folderId, p_mailId, attachment_ID);

                        #region My Code as file size is basically 0 or null
                        if (((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[iLoop]).IsEmbeded)
                        {
                            ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[iLoop]).Extension = ".eml";
                        }
                        else if (((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[iLoop]).AsArray != null)
                        {
                            ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[iLoop]).FileSize = ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[iLoop]).AsArray.Length;
                        }
                        #endregion

                        #region Apply Filter - Attachment
                        if (p_oAttachFilter != null)
                        {
                            if (p_oAttachFilter.ExcludeAll == true)
                            {
                                ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[iLoop]).AsArray = null;
                            }
                            // Both the exclusion list and the extension are lower-cased, so ".PDF"
                            // and ".pdf" match alike.
                            if (p_oAttachFilter.ExcludeSpecific == true
                                    && string.IsNullOrEmpty(((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[iLoop]).Extension) == false
                                    && p_oAttachFilter.ExtToExclude.ToLower().Contains(((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[iLoop]).Extension.ToLower()))
                            {
                                ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[iLoop]).AsArray = null;
                            }
                        }
                        #endregion
                        if (this.eGetAttachment != null)
                        {
                            this.eGetAttachment(((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[iLoop]));
                        }
                    }
                }

                // Row offsets are added after the attachments are raised, keeping the first offset
                // seen for each id.
                if (p_attachOffsetList != null)
                {
                    foreach (EdbEngine.AttachmentOffset attachmentOffset in p_attachOffsetList)
                    {
                        #region Check For Stop Event
                        if (this.m_appVariables.isStopEventRaised)
                        {
                            break;
                        }
                        #endregion

                        if (this.m_masterAttachmentOffsetHash.ContainsKey(attachmentOffset.m_attachmentId) == false)
                        {
                            this.m_masterAttachmentOffsetHash[attachmentOffset.m_attachmentId] = attachmentOffset;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Stop All Process
        /// </summary>
        public bool StopProcess()
        {
            // Sets the shared stop flag. Loops and read methods test it and return early, so a
            // stop takes effect at their next test rather than at once. Always returns true.
            try
            {
                this.raiseStopEvent(true);
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return true;
        }

        /// <summary>
        /// Reset the stop flag
        /// </summary>
        public void Reset()
        {
            // Clears the stop flag so reads can run again; DeSerialize clears it the same way
            // after a restore.
            try
            {
                this.raiseStopEvent(false);
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// To stop the read call
        /// </summary>
        /// <param name="p_raiseEvent">flag to raise the event</param>
        internal void raiseStopEvent(bool p_raiseEvent)
        {
            try
            {
                // The flag lives in m_appVariables, so any code holding that object sees the
                // change.
                this.m_appVariables.isStopEventRaised = p_raiseEvent;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }
        #region Sys_Reader2Specific
        /// <summary>
        /// Reader2 events for non-mail items, raised by the Get*List methods and by the raise*Event
        /// methods during folder reads.
        /// </summary>
        public event TORTEZA.Reader.Reader2.CalendarFound eventCalendarFound;
        public event TORTEZA.Reader.Reader2.ContactFound eventContactFound;
        public event TORTEZA.Reader.Reader2.TaskFound eventTaskFound;
        public event TORTEZA.Reader.Reader2.NoteFound eventNoteFound;
        public event TORTEZA.Reader.Reader2.JournalFound eventJournalFound;

        /// <summary>
        /// get journal item by journal id
        /// </summary>
        /// <param name="p_objJournalID">Journal ID</param>
        /// <returns>return journal item</returns>
        public JournalItem GetJournal(GetParams p_objGetParams, JournalID p_objJournalID)
        {
            // Passes through to readJournal, which already logs its own errors; this catch only
            // stops anything that escapes it from reaching the caller.
            JournalItem journalItem = null;
            try
            {
                journalItem = readJournal(p_objJournalID, p_objGetParams);
            }
            catch
            {
                // nothing to do
            }
            return journalItem;
        }

        /// <summary>
        /// get note item by note id
        /// </summary>
        /// <param name="p_objNoteID">Note ID</param>
        /// <returns>Note Item</returns>
        public NoteItem GetNote(GetParams p_objGetParams, NoteID p_objNoteID)
        {
            // Passes through to readNote; the result is null for any failure.
            NoteItem noteItem = null;
            try
            {
                noteItem = readNote(p_objNoteID, p_objGetParams);
            }
            catch
            {
                // do nothing
            }
            return noteItem;
        }

        /// <summary>
        /// get task item by task Id
        /// </summary>
        /// <param name="p_objTaskID">TaskID</param>
        /// <returns>task Item</returns>
        public TaskItem GetTask(GetParams p_objGetParams, TaskID p_objTaskID)
        {
            // Passes through to readTask, so the item filter in GetParams applies.
            TaskItem taskItem = null;
            try
            {
                taskItem = readTask(p_objTaskID, p_objGetParams);
            }
            catch
            {
                //do nothing
            }
            return taskItem;
        }

        /// <summary>
        /// return Contact Item
        /// </summary>
        /// <param name="p_objContactID">Contact ID</param>
        /// <returns>Contact Item</returns>
        public ContactItem GetContact(GetParams p_objGetParams, ContactID p_objContactID)
        {
            // Passes through to readContact; any failure gives null.
            ContactItem contactItem = null;
            try
            {
                contactItem = readContact(p_objContactID, p_objGetParams);
            }
            catch
            {
                //nothing to do
            }
            return contactItem;
        }

        /// <summary>
        /// get calendem item by calendar Id
        /// </summary>
        /// <param name="p_objCalendarID">CalendarID</param>
        /// <returns> calendar Item</returns>
        public AppointmentItem GetCalendar(GetParams p_objGetParams, AppointmentID p_objCalendarID)
        {
            // Passes through to readCalendar, so recurrence, time zone and Migration-mode .ics
            // output apply.
            AppointmentItem calendarItem = null;
            try
            {
                calendarItem = readCalendar(p_objCalendarID, p_objGetParams);
            }
            catch
            {
                //nothing to do
            }
            return calendarItem;
        }
        #endregion

        #region Sys_ReaderPlus_Specific_Methods


        /// <summary>
        /// get mail emssage object by id on GetParams
        /// </summary>
        /// <param name="p_objMailId">Mail Id</param>
        /// <param name="p_objGetParams">Get Parameters</param>        
        /// <returns>Mail Object</returns>
        public Mail GetMail(GetParams p_objGetParams, MailID p_objMailId)
        {
            // Reads through readMail with the caller's parameters, so filter, attachment filter
            // and EML rules follow them.
            Mail email = null;
            try
            {
                email = readMail(p_objMailId, p_objGetParams);
            }
            catch
            {
                // Nothing to do
            }
            return email;
        }


        /// <summary>
        /// Read Contact mailID
        /// </summary>
        /// <param name="p_objContactIDs">The contactD to read</param>
        /// <returns>count of contacts raised</returns>
        public uint GetContactList(GetParams p_objGetParams, ContactID[] p_objContactIDs)
        {
            // Reads each id with GetContact and raises eventContactFound for each non-null item;
            // the return is the number raised. There is no stop test in the loop, but readContact
            // returns null once stopped, so the remaining ids raise nothing. A null array throws
            // inside the try and gives 0.
            uint retValue = 0;
            try
            {
                ContactItem contactItem = null;
                foreach (ContactID objContactID in (ContactID[])p_objContactIDs)
                {
                    contactItem = GetContact(p_objGetParams, objContactID);
                    if ((contactItem != null) && (this.eventContactFound != null))
                    {
                        this.eventContactFound(contactItem);
                        retValue++;
                    }
                }
            }
            catch
            {
            }
            return retValue;
        }


        /// <summary>
        /// Read calendar from calendar ids
        /// </summary>
        /// <param name="p_objCalendarIDs">calendar ids</param>
        public uint GetCalendarList(GetParams p_objGetParams, AppointmentID[] p_objCalendarIDs)
        {
            // Same loop for appointments with eventCalendarFound; readCalendar's stop test makes
            // remaining ids yield null after a stop.
            uint retValue = 0;
            try
            {
                AppointmentItem calendarItem = null;
                foreach (AppointmentID objCalendarID in (AppointmentID[])p_objCalendarIDs)
                {
                    calendarItem = GetCalendar(p_objGetParams, objCalendarID);
                    if ((calendarItem != null) && (this.eventCalendarFound != null))
                    {
                        this.eventCalendarFound(calendarItem);
                        retValue++;
                    }
                }
            }
            catch
            {
            }
            return retValue;
        }


        /// <summary>
        /// Read Notes from Notes ids
        /// </summary>
        /// <param name="p_objNotesIDs">Note ids</param>
        public uint GetNoteList(GetParams p_objGetParams, NoteID[] p_objNotesIDs)
        {
            // Same loop for notes with eventNoteFound; an exception ends the loop and the count so
            // far is returned.
            uint retValue = 0;
            try
            {
                NoteItem noteItem = null;
                foreach (NoteID objNoteID in (NoteID[])p_objNotesIDs)
                {
                    noteItem = GetNote(p_objGetParams, objNoteID);
                    if ((noteItem != null) && (this.eventNoteFound != null))
                    {
                        this.eventNoteFound(noteItem);
                        retValue++;
                    }
                }
            }
            catch
            {
            }
            return retValue;
        }


        /// <summary>
        /// Read Task from task ids
        /// </summary>
        /// <param name="p_objTaskIDs">task ids</param>
        public uint GetTaskList(GetParams p_objGetParams, TaskID[] p_objTaskIDs)
        {
            // Same loop for tasks with eventTaskFound; items rejected by the filter come back null
            // and are not counted.
            uint retValue = 0;
            try
            {
                TaskItem taskItem = null;
                foreach (TaskID objTaskID in (TaskID[])p_objTaskIDs)
                {
                    taskItem = GetTask(p_objGetParams, objTaskID);
                    if ((taskItem != null) && (this.eventTaskFound != null))
                    {
                        this.eventTaskFound(taskItem);
                        retValue++;
                    }
                }

            }
            catch
            {
            }
            return retValue;
        }


        /// <summary>
        /// Read Journal from journal ids
        /// </summary>
        /// <param name="p_objJournalIDs">journal ids</param>
        public uint GetJournalList(GetParams p_objGetParams, JournalID[] p_objJournalIDs)
        {
            // Same loop for journals with eventJournalFound.
            uint retValue = 0;
            try
            {
                JournalItem journalItem = null;
                foreach (JournalID objJournalID in (JournalID[])p_objJournalIDs)
                {
                    journalItem = GetJournal(p_objGetParams, objJournalID);
                    if ((journalItem != null) && (this.eventJournalFound != null))
                    {
                        this.eventJournalFound(journalItem);
                        retValue++;
                    }
                }

            }
            catch
            {
            }
            return retValue;
        }

        /// <summary>
        /// Read a Distribution list by its id
        /// </summary>
        /// <param name="p_objGetParams">Get Parameters</param>
        /// <param name="p_objDistributionListID">Distribution List Id</param>
        public DistListItem GetDistributionList(GetParams p_objGetParams, DistributionListID p_objDistributionListID)
        {
            // Passes through to readDistList; any failure gives null.
            DistListItem p_objDistList = null;
            try
            {
                p_objDistList = readDistList(p_objDistributionListID, p_objGetParams);
            }
            catch
            {
            }
            return p_objDistList;
        }

        /// <summary>
        /// Read Distribution list
        /// </summary>
        /// <param name="p_objMailId">Distribution List Ids</param>
        /// <param name="p_objGetParams">Get Parameters</param>
        public uint GetDistributionItemsList(GetParams p_objGetParams, DistributionListID[] p_objMailId)
        {
            // Same loop for distribution lists with eventDistListFound.
            uint retValue = 0;
            try
            {
                DistListItem distListItem = null;
                foreach (DistributionListID objDistID in (DistributionListID[])p_objMailId)
                {
                    distListItem = GetDistributionList(p_objGetParams, objDistID);
                    if ((distListItem != null) && (this.eventDistListFound != null))
                    {
                        this.eventDistListFound(distListItem);
                        retValue++;
                    }
                }
            }
            catch
            {
            }
            return retValue;
        }

        /// <summary>
        /// Read mail(email) list
        /// </summary>
        /// <param name="p_objMailId">Mail Id</param>
        /// <param name="p_objGetParams">Get Parameters</param>
        public uint GetMailList(GetParams p_objGetParams, MailID[] p_objMailId)
        {
            // Like the id-only overload, but reads through readMail with the caller's parameters,
            // so filtering and EML rules follow them. A stop breaks the loop after the current
            // read. An exception ends the loop and the count so far is returned.
            uint retValue = 0;
            try
            {
                Mail email = null;
                foreach (MailID objMailID in (MailID[])p_objMailId)
                {
                    email = GetMail(p_objGetParams, objMailID);
                    if (this.m_appVariables.isStopEventRaised)
                    {
                        break;
                    }
                    if ((email != null) && (this.eGetMail != null))
                    {
                        this.eGetMail(email);
                        retValue++;
                    }
                }
            }
            catch
            {
            }
            return retValue;
        }


        /// <summary>
        /// Gets the folder items
        /// </summary>
        /// <param name="p_objGetParams">Get Parameters</param>
        /// <param name="p_objFolderIds">folder id</param>
        /// <returns>Count Of Folder Items</returns>
        public uint GetFolderItems(GetParams p_objGetParams, FolderID p_objFolderIds)
        {
            // Reads one folder with the caller's parameters; see processFolderItems for the
            // completion event and count.
            uint retValue = 0;
            retValue = this.processFolderItems(p_objFolderIds, p_objGetParams);
            return retValue;
        }
        #endregion
    }
}
