/*
 * Parses a 2007-format mail database file and reports its mailboxes, folders, items and
 * attachments to subscribers through events. It can also rebuild single items and attachments
 * later from the IDs it handed out. Scan either reads the system table catalogue, the Mailbox
 * table and the Folders table itself, or hands parsing to the helper's advance scan. It then walks
 * every folder tree depth first, raising a folder event per folder, and in advance mode reads each
 * folder's items as it goes. Item reads go through EdbFolder, then checkEmbededAttachment, then an
 * attachment raiser, and end in raiseGenericMsgEvent, which records each item's offset in
 * m_masterMessageOffsetHash so later Get calls can go straight back to the record. Working state
 * lives in g_appVariables and the two master offset hashes; Serialize writes them and the
 * deserialize constructor restores them, and a stop flag inside g_appVariables is polled by most
 * loops.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using log4net;
using log4net.Config;
using log4net.Appender;
using TORTEZA;
using TORTEZA.Reader;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysReader2Helper;
using EdbEngine;
using PrinoVex.Recovery.Edb;
using Oyster.Math;

namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// One class serves the legacy reader interface, the Reader2 interface and the engine
    /// interface. Each instance owns its own ApplicationVariables, so two readers on two files keep
    /// separate table maps, mailboxes and offsets. They do share the static logger and the static
    /// per-kind recovery maps on EdbJounal, EdbNote, EdbTask, EdbCalendar and EdbContact, which the
    /// read methods write into. Serialize does not serialize this object as a whole; it writes
    /// selected fields to its own stream.
    /// </summary>
    [Serializable]
    public class Edb2007 : IEDBEngine, TORTEZA.Reader.Reader2.IReader2, IReader
    {

        #region Local Variables

        /// <summary>
        /// Source database path as given to a path or CreateParam constructor. Scan copies it into
        /// g_appVariables.m_strEdbPath before reading, and that copy is what the large-file size
        /// check measures.
        /// </summary>
        public string m_strEdbPath = "";
        /// <summary>
        /// Shared parsing state handed to EdbHelper, EdbTable, EdbFolder, DBHash and the other
        /// engine classes: paths, page geometry, table maps, mailbox and public folder hashes, scan
        /// options, the EML flag and the stop flag. DeSerialize replaces the whole object, so
        /// nothing should keep a reference to the old instance across that call. The helper holds
        /// the instance it was built with, which is why every path that replaces or clears this
        /// object rebuilds the helper afterwards.
        /// </summary>
        private ApplicationVariables g_appVariables = new ApplicationVariables();
        /// <summary>
        /// Holds the value exposed through VerifyUnicode; starts as true.
        /// </summary>
        private Boolean g_bVerifyUnicode = true;
        /// <summary>
        /// Denominator of the advance-scan progress figure. getTotalFolderCount and the counting
        /// overloads of addSubNodes and addSubNodesForPublicFolders add to it before any folder's
        /// items are read.
        /// </summary>
        internal int m_totalFoldersInEDB;
        /// <summary>
        /// Numerator of the advance-scan progress figure; readFoldersForAdvanceScan adds one after
        /// each folder it finishes.
        /// </summary>
        internal int m_currentFolderCountInEDB;
        /// <summary>
        /// Maps an item ID string to its EdbMessageOffset. raiseGenericMsgEvent stores an entry for
        /// every item it reports during a scan. The read methods look here first, and a hit lets
        /// them re-read the record at that offset instead of searching the folder's view table.
        /// Serialize writes it as the third record and DeSerialize reads it back.
        /// </summary>
        internal DBHash m_masterMessageOffsetHash;
        /// <summary>
        /// Maps an attachment ID string to either an AttachmentOffset taken from a folder read or,
        /// for an embedded message, the EdbMessageOffset recorded by processEmbededAttachment.
        /// GetAttachment chooses its table from the type of the value it finds. The raisers only
        /// add keys that are absent, so the first offset seen for an ID is the one kept.
        /// </summary>
        internal DBHash m_masterAttachmentOffsetHash;
        /// <summary>
        /// Attachment filter set by Scan and reset by each getFolder call. processJournal,
        /// processStickyNote, processTask, processCalendar, processContact and processMail read it
        /// here because they receive no GetParams of their own.
        /// </summary>
        private TORTEZA.MailExaminerCommon.AttachFilterOptions m_AttachFilter;
        /// <summary>
        /// Backing field for m_ReaderGuid. The path and CreateParam constructors create a new GUID;
        /// DeSerialize restores the saved one so IDs issued before the save still carry the same
        /// reader GUID.
        /// </summary>
        internal Guid m_GUID;
        /// <summary>
        /// Backing field for m_strDestFolderPath; .eml and .ics files are written under this
        /// folder.
        /// </summary>
        internal string m_strFolderPath;
        /// <summary>
        /// Backing field for m_strSrcFilePath.
        /// </summary>
        internal string m_strSrcFile;
        /// <summary>
        /// Static logger named for the engine, created once in the static constructor. The instance
        /// methods in this class log through ObjectHolder.m_objLogFile instead.
        /// </summary>
        internal static ILog m_objLogFile;

        #endregion Local Variables

        #region All Events
        /// <summary>
        /// Raised once per mailbox with a Mailbox whose ID carries this reader's GUID; the single
        /// public store is raised with m_isPublicStore set.
        /// </summary>
        public event MailboxFound eGetMailbox;
        /// <summary>
        /// Raised for each folder during the folder walk; a folder's event always comes before the
        /// events of its sub-folders.
        /// </summary>
        public event FolderFound eGetFolder;
        /// <summary>
        /// Raised for each mail, from raiseEmailEvent during a scan or from the two GetMailList
        /// overloads when reading by ID.
        /// </summary>
        public event MailFound eGetMail;
        /// <summary>
        /// Raised for each attachment after its ID has been rewritten and the attachment filter
        /// applied, and for each ID passed to GetAttachmentsFromAttachmentIds.
        /// </summary>
        public event AttachmentFound eGetAttachment;
        /// <summary>
        /// Progress as an integer percentage. The normal scan reports 40, 60 and 100; the advance
        /// scan forwards the helper's status while parsing, then reports 50 to 100 as folders
        /// complete.
        /// </summary>
        public event UpdatePercentage eGetPercentage;
        /// <summary>
        /// Raised when one folder's items have all been handed out, carrying the folder ID and the
        /// number of items reported for it.
        /// </summary>
        public event FolderItemsCompletion eFolderItemsCompletion;
        
        /// <summary>
        /// Raised for distribution lists, from raiseDistListEvent during a scan or from
        /// GetDistributionItemsList when reading by ID.
        /// </summary>
        public event TORTEZA.Reader.Reader2.DistributionListFound eventDistListFound;
        #endregion All Event

        #region Global Variables

        /// <summary>
        /// Public flag over g_bVerifyUnicode; only stores and returns the value.
        /// </summary>
        public bool VerifyUnicode
        {
            get { return g_bVerifyUnicode; }
            set { g_bVerifyUnicode = value; }
        }
        #endregion

        #region IReader2 And IReader Properties

        /// <summary>
        /// Reader GUID over m_GUID. Every mailbox, folder, item and attachment ID built here embeds
        /// m_ReaderGuid.ToString(), so changing it after items were reported gives later IDs a
        /// different reader GUID from earlier ones.
        /// </summary>
        public Guid m_ReaderGuid
        {
            get
            {
                return m_GUID;
            }
            set
            {
                m_GUID = value;
            }
        }

        /// <summary>
        /// Destination folder over m_strFolderPath. readMail, raiseEmailEvent and CreateIcsFile
        /// write files under it, and Scan returns false when it is null or empty.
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
        /// Source path over m_strSrcFile. The path constructors set it equal to m_strEdbPath; the
        /// deserialize constructor takes it from the restored or overriding
        /// g_appVariables.m_strEdbPath.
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


        #endregion

        #region Constructor

        /// <summary>
        /// Runs once before the first instance is created, so the named logger exists before any
        /// constructor runs.
        /// </summary>
        static Edb2007()
        {
            m_objLogFile = LogManager.GetLogger("EDB Engine");
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public Edb2007(string p_strkey)
        {
            // Key-only constructor: sets the format version, the optional DBPath setting, the
            // helper and the two offset hashes, but no source or destination path and no reader
            // GUID. Scan returns false on it until m_strDestFolderPath is set. A null or empty key
            // throws ArgumentNullException before any state is touched.
            if (string.IsNullOrEmpty(p_strkey))
                throw new ArgumentNullException(p_strkey);

            // Any key other than this exact string throws a plain Exception; string.Equals
            // compares ordinally and case-sensitively, so a lower-case copy of the same text is
            // rejected. All four constructors repeat the same two checks.
            if ("{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey) == false)
                throw new Exception();

            // Loads the log4net configuration from the application's configuration file; every
            // constructor calls it.
            XmlConfigurator.Configure();
            // GetHashCode on an int-based enum returns its underlying integer, so this stores the
            // numeric value of EXCHANGE2007 as the format version the engine classes read.
            g_appVariables.m_formatVersion = FormatVersion.EXCHANGE2007.GetHashCode();
            // DBPath is optional: without the appSettings key the ApplicationVariables default
            // remains. DeSerialize checks this path before LeafNodeDictionaryCollection opens its
            // database connection.
            if (System.Configuration.ConfigurationManager.AppSettings["DBPath"] != null)
                g_appVariables.DBPath = System.Configuration.ConfigurationManager.AppSettings["DBPath"].ToString();
            // The helper is built after all other settings because it takes the whole
            // ApplicationVariables instance; the two offset hashes below take the same instance
            // plus a fixed name string each.
            g_appVariables.m_objHelper = new EdbHelper(g_appVariables);
            m_masterMessageOffsetHash = new DBHash(g_appVariables, "EDBMESSAGEOFFSET");
            m_masterAttachmentOffsetHash = new DBHash(g_appVariables, "ATTACHMENTOFFSET");
        }


        /// <summary>
        /// Creates a reader for the given source file and destination folder.
        /// </summary>
        /// <param name="p_strEdbPath">source file</param>
        /// <param name="p_strDestFolderPath">destination path</param>
        public Edb2007(string p_strEdbPath, string p_strDestFolderPath, int p_edbPageSize, string p_strkey)
        {
            // Path constructor: checks the key, creates a reader GUID, stores source and
            // destination paths, derives the companion .stm path and the page geometry, then
            // builds the helper and the two offset hashes.
            if (string.IsNullOrEmpty(p_strkey))
                throw new ArgumentNullException(p_strkey);

            if ("{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey) == false)
                throw new Exception();

            g_appVariables.m_formatVersion = FormatVersion.EXCHANGE2007.GetHashCode();

            // A fresh GUID per instance, copied into g_appVariables so the engine classes build
            // IDs with the same value as this class.
            m_ReaderGuid = Guid.NewGuid();
            g_appVariables.m_ReaderGuid = m_ReaderGuid;

            // Paths are stored both on this object and in g_appVariables; the engine classes read
            // the copies in g_appVariables.
            g_appVariables.m_strDestFolderPath = p_strDestFolderPath;
            m_strDestFolderPath = p_strDestFolderPath;
            m_strEdbPath = p_strEdbPath;
            m_strSrcFilePath = p_strEdbPath;
            g_appVariables.m_strEdbPath = p_strEdbPath;

            string l_strFilePath, l_strFileName;
            // The path is split so only the file name's extension text is rewritten, never a
            // directory name containing .edb.
            l_strFilePath = Path.GetDirectoryName(p_strEdbPath);
            l_strFileName = Path.GetFileName(p_strEdbPath);
            // Only an all-lower-case or all-upper-case extension is rewritten, and Replace changes
            // every occurrence in the name: C:\db\priv1.edb gives C:\db\priv1.stm and
            // D:\x\PRIV1.EDB gives D:\x\PRIV1.STM, while a name such as priv1.Edb is left
            // unchanged.
            if (l_strFileName.Contains(".edb"))
            {
                l_strFileName = l_strFileName.Replace(".edb", ".stm");
            }
            else if (l_strFileName.Contains(".EDB"))
            {
                l_strFileName = l_strFileName.Replace(".EDB", ".STM");
            }
            // Joined with a backslash rather than Path.Combine; for a bare file name
            // GetDirectoryName returns an empty string, so priv1.edb yields \priv1.stm.
            g_appVariables.strStmPath = l_strFilePath + "\\" + l_strFileName;
            // Each page has a fixed 40-byte header, so the usable body is page size minus 40: an
            // 8192-byte page gives an 8152-byte body, a 32768-byte page gives 32728. The page size
            // comes from the caller and is not checked here.
            g_appVariables.m_intPageSize = p_edbPageSize;
            g_appVariables.m_intHeaderSize = 40;
            g_appVariables.m_intPgBodySize = g_appVariables.m_intPageSize - g_appVariables.m_intHeaderSize;


            XmlConfigurator.Configure();

            if (System.Configuration.ConfigurationManager.AppSettings["DBPath"] != null)
                g_appVariables.DBPath = System.Configuration.ConfigurationManager.AppSettings["DBPath"].ToString();

            g_appVariables.m_objHelper = new EdbHelper(g_appVariables);
            m_masterMessageOffsetHash = new DBHash(g_appVariables, "EDBMESSAGEOFFSET");
            m_masterAttachmentOffsetHash = new DBHash(g_appVariables, "ATTACHMENTOFFSET");
        }

        /// <summary>
        /// Paramterised Constructor
        /// </summary>
        public Edb2007(CreateParam p_objCreateParam, int p_edbPageSize, string p_strkey)
        {
            // CreateParam constructor: same set-up as the path constructor, with source and
            // destination taken from the parameter object, and file-system details copied first
            // when the parameter carries a file object.
            if (string.IsNullOrEmpty(p_strkey))
                throw new ArgumentNullException(p_strkey);

            if ("{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey) == false)
                throw new Exception();

            // Without a file object the size, offsets and sizes in ApplicationVariables keep their
            // defaults.
            if (p_objCreateParam.m_objFileObject != null)
                AssignFileSysParams(p_objCreateParam);

            g_appVariables.m_formatVersion = FormatVersion.EXCHANGE2007.GetHashCode();

            m_ReaderGuid = Guid.NewGuid();
            g_appVariables.m_ReaderGuid = m_ReaderGuid;

            // Destination and source are stored on this object and in g_appVariables, as in the
            // path constructor.
            g_appVariables.m_strDestFolderPath = p_objCreateParam.m_strDestinationPath;
            m_strDestFolderPath = p_objCreateParam.m_strDestinationPath;
            m_strEdbPath = p_objCreateParam.m_strSourcePath;
            m_strSrcFilePath = p_objCreateParam.m_strSourcePath;
            g_appVariables.m_strEdbPath = p_objCreateParam.m_strSourcePath;

            string l_strFilePath, l_strFileName;
            // Same .stm derivation as the path constructor, applied to the CreateParam source
            // path.
            l_strFilePath = Path.GetDirectoryName(p_objCreateParam.m_strSourcePath);
            l_strFileName = Path.GetFileName(p_objCreateParam.m_strSourcePath);
            if (l_strFileName.Contains(".edb"))
            {
                l_strFileName = l_strFileName.Replace(".edb", ".stm");
            }
            else if (l_strFileName.Contains(".EDB"))
            {
                l_strFileName = l_strFileName.Replace(".EDB", ".STM");
            }
            g_appVariables.strStmPath = l_strFilePath + "\\" + l_strFileName;
            g_appVariables.m_intPageSize = p_edbPageSize;
            g_appVariables.m_intHeaderSize = 40;
            g_appVariables.m_intPgBodySize = g_appVariables.m_intPageSize - g_appVariables.m_intHeaderSize;


            XmlConfigurator.Configure();

            if (System.Configuration.ConfigurationManager.AppSettings["DBPath"] != null)
                g_appVariables.DBPath = System.Configuration.ConfigurationManager.AppSettings["DBPath"].ToString();

            g_appVariables.m_objHelper = new EdbHelper(g_appVariables);
            m_masterMessageOffsetHash = new DBHash(g_appVariables, "EDBMESSAGEOFFSET");
            m_masterAttachmentOffsetHash = new DBHash(g_appVariables, "ATTACHMENTOFFSET");
        }


        /// <summary>
        /// Assignes File Objects file from Create Parameters
        /// </summary>
        private void AssignFileSysParams(CreateParam p_objCreateParam)
        {
            // The file object is cast straight to EDBFile, so any other file-system item type
            // throws InvalidCastException out of the constructor before the format version is set.
            TORTEZA.FileSystemItems.EDBFile l_objEdbFileInfo = null;

            l_objEdbFileInfo = (TORTEZA.FileSystemItems.EDBFile)p_objCreateParam.m_objFileObject;

            // Copies the actual size and the offset and size lists describing where the database
            // content lies inside the file object into the shared state.
            g_appVariables.m_lngFileSize = l_objEdbFileInfo.ActualSize;
            g_appVariables.m_lngOffsets = l_objEdbFileInfo.Offsets;
            g_appVariables.m_lngSizes = l_objEdbFileInfo.Sizes;
        }

        /// <summary>
        /// Deserialize Constructor
        /// </summary>
        public Edb2007(DeSerialiseParams p_objDeSerialiseParams, int p_edbPageSize, string p_strkey)
        {
            // Deserialize constructor: checks the key, sets page geometry, restores the state
            // written by Serialize, then lets non-empty destination and source paths in the
            // parameters override the restored ones. DeSerialize replaces g_appVariables as a
            // whole, so the page size set just above is replaced by the restored value.
            if (string.IsNullOrEmpty(p_strkey))
                throw new ArgumentNullException(p_strkey);

            if ("{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey) == false)
                throw new Exception();

            g_appVariables.m_formatVersion = FormatVersion.EXCHANGE2007.GetHashCode();

            // Same 40-byte header rule as the other constructors; these values are set on the
            // ApplicationVariables that DeSerialize then replaces.
            g_appVariables.m_intPageSize = p_edbPageSize;
            g_appVariables.m_intHeaderSize = 40;
            g_appVariables.m_intPgBodySize = g_appVariables.m_intPageSize - g_appVariables.m_intHeaderSize;

            XmlConfigurator.Configure();
            // Must run before the path overrides below, because it replaces g_appVariables, the
            // reader GUID and the offset hashes.
            DeSerialize(p_objDeSerialiseParams.m_strDeserialiseFilePath);

            // An empty override keeps the restored path; in both cases the interface properties
            // are refreshed from g_appVariables so the object and the shared state agree.
            if (!string.IsNullOrEmpty(p_objDeSerialiseParams.m_strDestinationPath))
                g_appVariables.m_strDestFolderPath = p_objDeSerialiseParams.m_strDestinationPath;
            m_strDestFolderPath = g_appVariables.m_strDestFolderPath;

            if (!string.IsNullOrEmpty(p_objDeSerialiseParams.m_strSourcePath))
                g_appVariables.m_strEdbPath = p_objDeSerialiseParams.m_strSourcePath;
            m_strSrcFilePath = g_appVariables.m_strEdbPath;

            // The configured DBPath is applied after the restore, so a value in appSettings
            // replaces the one saved in the file.
            if (System.Configuration.ConfigurationManager.AppSettings["DBPath"] != null)
                g_appVariables.DBPath = System.Configuration.ConfigurationManager.AppSettings["DBPath"].ToString();

            g_appVariables.m_objHelper = new EdbHelper(g_appVariables);
            m_masterMessageOffsetHash = new DBHash(g_appVariables, "EDBMESSAGEOFFSET");
            m_masterAttachmentOffsetHash = new DBHash(g_appVariables, "ATTACHMENTOFFSET");
        }

        #endregion

        #region Serialize

        /// <summary>
        /// Serialize the current DLL
        /// </summary>
        /// <param name="f_filePath">Serialization file path</param>
        public bool Serialize(String f_filePath)
        {
            // Writes five records with one BinaryFormatter: version string, reader GUID, message
            // offset hash, attachment offset hash and g_appVariables. DeSerialize reads them back
            // in exactly this order and casts each to a fixed type, so any change here must be
            // mirrored there. Returns false for an empty path or any failure before the fifth
            // record; a failure on the fifth record is logged and the method still returns true.
            Stream l_objStream = null;
            try
            {
                // The OLE DB objects are copied aside first so they can be put back after the live
                // field is cleared.
                ApplicationVariables l_objApp = new ApplicationVariables();
                l_objApp.m_oleDbObjects = new OleDbObjects(g_appVariables.m_oleDbObjects);
                BinaryFormatter l_objSerializer = new BinaryFormatter();

                // An empty path returns false before any file is created or any field is cleared.
                if (String.IsNullOrEmpty(f_filePath))
                    return false;

                // FileMode.Create truncates an existing file; if writing fails part-way the file
                // keeps what was written so far.
                l_objStream = File.Open(f_filePath, FileMode.Create);
                l_objSerializer.Serialize(l_objStream, "2007");                     // 1. Version of DLL
                l_objSerializer.Serialize(l_objStream, m_ReaderGuid);               // 2. ReaderGuid

                l_objSerializer.Serialize(l_objStream, m_masterMessageOffsetHash);  // 3. MasterMessageOffsetHash
                l_objSerializer.Serialize(l_objStream, m_masterAttachmentOffsetHash);// 4. MasterAttachmentOffsetHash

                // These members are cleared so the formatter does not try to write them.
                // Afterwards the helper is rebuilt and the OLE DB objects restored, but the three
                // stream fields stay null once this method returns.
                g_appVariables.m_oleDbObjects = null;
                g_appVariables.m_objStream = null;
                g_appVariables.m_objE01Stream = null;
                g_appVariables.m_objVMDKStream = null;
                g_appVariables.m_objHelper = null;

                // An exception here is logged but not returned, so the file then ends after four
                // complete records and DeSerialize fails when it tries to read the fifth.
                try
                {
                    l_objSerializer.Serialize(l_objStream, g_appVariables);             // 5. Application Varaibles
                }
                catch (Exception ex)
                {
                    ObjectHolder.m_objLogFile.Error(ex.Message);
                    ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                }

                // Rebuilt against the same g_appVariables so this reader can keep reading after a
                // save.
                g_appVariables.m_objHelper = new EdbHelper(g_appVariables);
                g_appVariables.m_oleDbObjects = l_objApp.m_oleDbObjects;

                return true;
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                return false;
            }
            finally
            {
                if (l_objStream != null)
                    l_objStream.Close();
            }
        }

        /// <summary>
        /// DeSerialize file to current DLL
        /// </summary>
        public bool DeSerialize(String f_filePath)
        {
            // Replaces this reader's state with the records written by Serialize, read in the same
            // order, then clears the stop flag and rebuilds the helper. Returns false for an empty
            // or missing path or for any read or cast failure, which is logged.
            Stream l_objStream = null;
            try
            {
                BinaryFormatter l_objSerializer = new BinaryFormatter();
                // The binder is set before any Deserialize call so it governs every record; it is
                // built from ApplicationVariables.StateTypes.
                l_objSerializer.Binder = new CommonUtility.TypeListBinder(ApplicationVariables.StateTypes);

                // Both path checks return false before any field is cleared, so a bad path leaves
                // the current state intact.
                if (String.IsNullOrEmpty(f_filePath))
                    return false;

                if (File.Exists(f_filePath) == false)
                    return false;

                // Current state is dropped before the file is opened; these fields stay null until
                // their records have been read.
                g_appVariables = null;
                m_masterMessageOffsetHash = null;
                m_masterAttachmentOffsetHash = null;

                l_objStream = File.Open(f_filePath, FileMode.Open);

                // The version record is read to move past it; its value is not compared with
                // anything.
                string l_version = (string)l_objSerializer.Deserialize(l_objStream);
                m_ReaderGuid = (Guid)l_objSerializer.Deserialize(l_objStream);

                // Each cast requires the record at that position to have the expected type; a
                // mismatch throws InvalidCastException, which is logged and returns false.
                m_masterMessageOffsetHash = (DBHash)l_objSerializer.Deserialize(l_objStream);
                m_masterAttachmentOffsetHash = (DBHash)l_objSerializer.Deserialize(l_objStream);
                g_appVariables = (ApplicationVariables)l_objSerializer.Deserialize(l_objStream);

				//// stop event variable will be false in de-serialize call
                raiseStopEvent(false);

                // The helper is not part of the saved state, so it is rebuilt against the restored
                // ApplicationVariables; the stop flag was cleared just before because the restored
                // state carries whatever value it had when saved.
                g_appVariables.m_objHelper = new EdbHelper(g_appVariables);
                // When the saved state came from an advance scan that recorded leaf pages, the
                // leaf-page store's database connection is reopened, but only if the file at
                // DBPath still exists on disk.
                if (g_appVariables.m_bIsAdvanceScan && g_appVariables.m_hshLeafPages.Count > 0)
                {
                    if (File.Exists(g_appVariables.DBPath) == true)
                        LeafNodeDictionaryCollection<Oyster.Math.IntX, int>.createDBConnetion(g_appVariables);
                }
                return true;
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                return false;
            }
            finally
            {
                if (l_objStream != null)
                    l_objStream.Close();
            }
        }
        #endregion

        #region IReader Method

        #region GetMailboxes

        /// <summary>
        /// Reports mailboxes from state already parsed by Scan or restored by DeSerialize; nothing
        /// is read from the file here. Returns the number of events raised, which is 0 when
        /// eGetMailbox has no subscriber. Errors are logged and the count reached so far is
        /// returned.
        /// </summary>
        public uint GetAllMailBoxes()
        {
            uint l_retVal = 0;
            try
            {
                // A public-store database holds one EDBPublicFolder under key 0 of
                // hshEDBPublicFolder, reported as a single mailbox flagged as a public store.
                if (g_appVariables.isPublicFolderScan)
                {
                    EDBPublicFolder l_objPublicFolderInfo =
                                    (EDBPublicFolder)g_appVariables.hshEDBPublicFolder[0];
                    if (l_objPublicFolderInfo != null)
                    {
                        if (eGetMailbox != null)
                        {
                            TORTEZA.SysMessagingItems.Mailbox l_mailBox = new TORTEZA.SysMessagingItems.Mailbox(
                                                    new TORTEZA.SysMessagingItems.MailboxID(
                                                        m_ReaderGuid.ToString(),
                                                        l_objPublicFolderInfo.strPublicFolderId),
                                                 l_objPublicFolderInfo.Name);
                            l_mailBox.m_isPublicStore = true;
                            eGetMailbox(l_mailBox);
                            l_retVal++;
                        }
                    }
                }
                else
                {
                    // Every parsed private mailbox is reported here, including names containing
                    // /o, which readPrivateStoreMailbox leaves out during a scan.
                    foreach (string key in g_appVariables.hshMailbox.Keys)
                    {
                        EdbMailbox l_objMailBoxInfo = (EdbMailbox)g_appVariables.hshMailbox[key];
                        if (eGetMailbox != null)
                        {
                            TORTEZA.SysMessagingItems.Mailbox l_mailBox = new TORTEZA.SysMessagingItems.Mailbox(
                                                new TORTEZA.SysMessagingItems.MailboxID(
                                                    m_ReaderGuid.ToString(),
                                                    l_objMailBoxInfo.strMailBoxId),
                                             l_objMailBoxInfo.strMailBoxName);
                            eGetMailbox(l_mailBox);
                            l_retVal++;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return l_retVal;
        }

        #endregion

        #region GetFolders

        /// <summary>
        /// Get the Folders within a mailbox
        /// </summary>
        /// <param name="p_objMailBoxId">MailBox ID</param>
        public uint GetAllFolders(TORTEZA.SysMessagingItems.MailboxID p_objMailBoxId)
        {
            // Re-walks the folders of one mailbox and raises eGetFolder for each; the deserialize
            // flag stops a second mailbox event. The count returned is not incremented here, so
            // callers learn the folders from the events.
            UInt32 l_uFolderCount = 0;
            try
            {
                // Passing the mailbox ID as key limits a private-store walk to that mailbox; on a
                // public store the key is ignored and the whole public tree is walked again.
                readMailboxFolders(g_appVariables.isPublicFolderScan, false, true,p_objMailBoxId.m_strMailboxID);
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return l_uFolderCount;
        }


        #endregion

        #region GetAttachment

        /// <summary>
        /// Get Attachment from AttachMent ID Provided by PGSDK
        /// </summary>
        public TORTEZA.SysMessagingItems.Attachment GetAttachment(TORTEZA.SysMessagingItems.AttachmentID p_attachmentID)
        {
            // Rebuilds one attachment from its ID. The ID is looked up in
            // m_masterAttachmentOffsetHash and the type of the stored value decides the table: an
            // AttachmentOffset supplies its own table name, an EdbMessageOffset supplies its table
            // unless that is Msg, and a Msg table or an ID not in the hash uses the fixed table
            // name 1-23. Returns null for a null ID, a failed read or a logged error.
            TORTEZA.SysMessagingItems.Attachment l_attachment = null;

            try
            {
                if (p_attachmentID != null)
                {
                    ////// Checking in Attachment Offset Hash
                    object l_obj = m_masterAttachmentOffsetHash[p_attachmentID.m_strAttachmentID];
                    if (l_obj != null)
                    {
                        // The switch uses the runtime class name upper-cased, so only exact
                        // AttachmentOffset and EdbMessageOffset instances match; a value of any
                        // other type leaves the result null.
                        switch (l_obj.GetType().Name.ToUpper())
                        {
                            case "ATTACHMENTOFFSET":
                                AttachmentOffset l_objAttachmentOffsetNode = l_obj as AttachmentOffset;
                                if (l_objAttachmentOffsetNode != null)
                                {
                                    // The stop flag is checked only on this branch; the
                                    // message-offset and not-found branches read regardless.
                                    if (g_appVariables.isStopEventRaised)
                                        return l_attachment;

                                    // Only this branch checks the return value; a false result
                                    // forces null even if the out parameter was filled.
                                    if (EdbAttachment.GetAttachment(l_objAttachmentOffsetNode.m_attachmentId,
                                                                            false,
                                                                    l_objAttachmentOffsetNode.m_TableName,
                                                                    out l_attachment,
                                                                    g_appVariables) == false)
                                        l_attachment = null;
                                }
                                break;

                            case "EDBMESSAGEOFFSET":
                                EdbMessageOffset l_objMsgOffsetNode = l_obj as EdbMessageOffset;
                                if (l_objMsgOffsetNode != null)
                                {
                                    // Msg is compared exactly, so a differently cased table name
                                    // goes to the else branch and is used as given.
                                    if (l_objMsgOffsetNode.m_TableName == "Msg")
                                    {
                                        EdbAttachment.GetAttachment(
                                                            p_attachmentID.m_strAttachmentID,
                                                            false,
                                                            "1-23",
                                                            out l_attachment,
                                                            g_appVariables);
                                        break;
                                    }
                                    else
                                    {
                                        EdbAttachment.GetAttachment(
                                                            p_attachmentID.m_strAttachmentID,
                                                            false,
                                                            l_objMsgOffsetNode.m_TableName,
                                                            out l_attachment,
                                                            g_appVariables);
                                    }
                                }
                                break;
                        }
                    }
                    else
                    {
                        // An ID never recorded in this session or in the restored state still gets
                        // a read attempt against the fixed table.
                        EdbAttachment.GetAttachment(
                                                    p_attachmentID.m_strAttachmentID,
                                                    false,
                                                    "1-23", 
                                                    out l_attachment,
                                                    g_appVariables);
                    }

                    // The caller's ID object is put back on the result so the attachment can be
                    // fetched again with the same ID.
                    if (l_attachment != null)
                    {
                        l_attachment.Attachment_ID = p_attachmentID;
                        // An embedded message comes back wrapped in EmailItemWorker; it is
                        // unwrapped to its mail and that mail's attachments are processed, which
                        // also records offsets for messages nested inside it in
                        // m_embededAttachmentOffset.
                        if (l_attachment.IsEmbeded)
                        {
                            EmailItemWorker l_objEmailMessage = (EmailItemWorker)l_attachment.EmbeddedMessage;
                            l_attachment.EmbeddedMessage = l_objEmailMessage.m_oMail;
                            TORTEZA.SysMessagingItems.GenericMessageItem l_objGenericMessageItem = l_attachment.EmbeddedMessage as TORTEZA.SysMessagingItems.GenericMessageItem;
                            checkEmbededAttachment(ref l_objGenericMessageItem);
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return l_attachment;
        }

        #endregion

        #region GetAttachmentFromAttachmentIDs

        public uint GetAttachmentsFromAttachmentIds(TORTEZA.SysMessagingItems.AttachmentID[] p_objAttachmentIds)
        {
            // Fetches each ID through GetAttachment and raises eGetAttachment for it, ending early
            // when the stop flag is set and skipping null IDs. The event is raised and counted
            // even when GetAttachment returned null. Without a subscriber nothing is fetched and 0
            // is returned.
            uint l_uAttachmentCount = 0;
            try
            {
                if (eGetAttachment != null && p_objAttachmentIds != null && p_objAttachmentIds.Length > 0)
                {
                    TORTEZA.SysMessagingItems.Attachment l_objAttachment = null;
                    foreach (TORTEZA.SysMessagingItems.AttachmentID l_objAttachmentId in p_objAttachmentIds)
                    {
                        if (g_appVariables.isStopEventRaised)
                            break;
                        if (l_objAttachmentId == null)
                            continue;
                        // A failure on one ID, including one thrown by the subscriber, is logged
                        // and the loop goes on; that ID is not counted.
                        try
                        {
                            l_objAttachment = null;
                            l_objAttachment = GetAttachment(l_objAttachmentId);
                            eGetAttachment(l_objAttachment);
                            l_objAttachment = null;
                            l_uAttachmentCount++;
                        }
                        catch (Exception ex)
                        {
                            ObjectHolder.m_objLogFile.Error(ex.Message);
                            ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                        }
                    }
                }
                return l_uAttachmentCount;
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                return 0;
            }
        }

        #endregion

        #region GetJournalFromJournalID

        /// <summary>
        /// Rebuilds one journal item from its ID by one of two routes. When
        /// m_masterMessageOffsetHash holds an offset for the item, recorded during a scan or
        /// restored from a save, the table is re-read at that offset and GetGenericMessage builds
        /// the item. Otherwise the folder's view table is loaded if needed, searched by Id, and
        /// GetJournal builds the item from the matching row. The item then has embedded attachments
        /// resolved, attachment events raised, and its ID and folder path set.
        /// </summary>
        private TORTEZA.SysMessagingItems.JournalItem readJournal(TORTEZA.SysMessagingItems.JournalID p_objJournalId,
                                    TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            TORTEZA.SysMessagingItems.JournalItem l_retVal = null;
            string l_sJournalID = string.Empty;
            string l_sFolderID = string.Empty;
            string l_sMailBoxID = string.Empty;
            EdbMessageOffset l_objEdbMessageOffset = null;
            EdbFolder l_objEDBFolder = null;
            TORTEZA.MailExaminerCommon.AttachFilterOptions l_oAttachFilter = null;
            try
            {
                // GetParams is optional; without it attachments are reported unfiltered.
                if (p_oGetParams != null)
                    l_oAttachFilter = p_oGetParams.AttachFilter;

                // A null ID returns null at once; the nested folder and mailbox IDs are
                // dereferenced without checks, so the ID must carry both.
                if (p_objJournalId != null)
                {
                    l_sJournalID = p_objJournalId.strJournalID;
                    l_sFolderID = p_objJournalId.m_objFolderID.m_strFolderID;
                    l_sMailBoxID = p_objJournalId.m_objFolderID.m_objMailboxId.m_strMailboxID;
                }
                else
                {
                    return l_retVal;
                }

                if (g_appVariables.isStopEventRaised)
                    return l_retVal;

                // Reading happens only when item, folder and mailbox IDs are all non-empty;
                // otherwise the method returns null.
                if (!string.IsNullOrEmpty(l_sJournalID)
                        && !string.IsNullOrEmpty(l_sFolderID)
                        && !string.IsNullOrEmpty(l_sMailBoxID))
                {
                    TORTEZA.SysMessagingItems.GenericMessageItem l_objGenericMessageItem = null;
                    ArrayList l_listAttachmentOffsets = null;

                    // findFolder returns null for an unknown mailbox or folder, which leaves the
                    // item null and returns null below.
                    l_objEDBFolder = findFolder(l_sMailBoxID, l_sFolderID);

                    if (l_objEDBFolder != null)
                    {
                        l_objEdbMessageOffset = m_masterMessageOffsetHash[l_sJournalID] as EdbMessageOffset;
                        if (l_objEdbMessageOffset != null)
                        {
                            // The item is marked in the shared journal map before the table is
                            // read; GetGenericMessage receives the same map by ref together with
                            // enmHashMap.JOURNAL.
                            EdbJounal.m_hshJournalMap[l_sJournalID] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;

                            if (l_objEdbMessageOffset != null)
                                getMessageFromOffset(l_objEdbMessageOffset, l_sJournalID);

                            // lock_hshMessageMap is held across GetGenericMessage, so calls from
                            // other readers of the same state that take this lock wait until the
                            // item is built.
                            lock (g_appVariables.lock_hshMessageMap)
                            {
                                MsgParam l_objParam = new MsgParam();
                                l_objEDBFolder.GetGenericMessage(
                                                l_sJournalID, ref l_objGenericMessageItem,
                                                ref l_objEdbMessageOffset,
                                                ref l_listAttachmentOffsets, ref l_objParam,
                                                ref EdbJounal.m_hshJournalMap,
                                                enmHashMap.JOURNAL);
                            }
                        }
                        else
                        {
                            // The view table is built on first use and stays on the folder, so
                            // later lookups in the same folder reuse it.
                            if (l_objEDBFolder.m_dtabItems == null)
                                l_objEDBFolder.getViewTable();

                            if (l_objEDBFolder.m_dtabItems != null
                                    && l_objEDBFolder.m_dtabItems.Rows.Count > 0)
                            {
                                DataRow[] l_foundDataRows;
                                // Single quotes in the ID are doubled to fit the DataTable filter
                                // syntax: an ID ab'c becomes Id = 'ab''c'. Only the first matching
                                // row is used.
                                l_foundDataRows = l_objEDBFolder.m_dtabItems.Select("Id = '" + l_sJournalID.Replace("'", "''") + "'");
                                if (l_foundDataRows != null && l_foundDataRows.Length > 0)
                                {
                                    l_objEDBFolder.GetJournal(l_foundDataRows[0].ItemArray,
                                                                        out l_objGenericMessageItem,
                                                                        out l_objEdbMessageOffset,
                                                                        out l_listAttachmentOffsets);
                                }
                            }
                        }
                    }

                    // Returning here keeps a missing item from reaching the attachment steps
                    // below.
                    if (l_objGenericMessageItem == null)
                        return null;

                    // Must run before raiseAttachmentEventObj: it unwraps embedded messages and
                    // refills m_embededAttachmentOffset, which the attachment raiser copies into
                    // the master hash.
                    checkEmbededAttachment(ref l_objGenericMessageItem);

                    // Attachment events are raised only when the folder read returned an offset
                    // list, even if the item itself carries attachments.
                    if (l_objEDBFolder != null && l_listAttachmentOffsets != null)
                    {
                        raiseAttachmentEventObj(l_objGenericMessageItem, p_objJournalId.m_objFolderID.m_objMailboxId.m_strMailboxID,
                                                l_objEDBFolder.strFolderID, l_sJournalID,
                                                l_listAttachmentOffsets, TORTEZA.SysMessagingItems.IPMClassType.JOURNAL, l_oAttachFilter);
                    }
                    l_retVal = l_objGenericMessageItem as TORTEZA.SysMessagingItems.JournalItem;
                    l_retVal.Journal_ID = p_objJournalId;
                    if (l_objEDBFolder != null)
                        l_retVal.FolderPath = l_objEDBFolder.FolderPath;
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                l_sJournalID = null;
                l_objEdbMessageOffset = null;
                l_objEDBFolder = null;
                l_oAttachFilter = null;
            }
            return l_retVal;
        }

        #endregion

        #region GetNoteFromNoteID

        /// <summary>
        /// Same two-route lookup as readJournal, using EdbNote.f_hshNoteMap, enmHashMap.NOTE and
        /// GetNote. When no item is built the calls after the lookup throw, the error is logged and
        /// null is returned.
        /// </summary>
        private TORTEZA.SysMessagingItems.NoteItem readNote(TORTEZA.SysMessagingItems.NoteID p_objNoteId,
                                    TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            TORTEZA.SysMessagingItems.NoteItem l_retVal = null;
            string l_sNoteID = string.Empty;
            string l_sFolderID = string.Empty;
            string l_sMailBoxID = string.Empty;
            EdbMessageOffset l_objEdbMessageOffset = null;
            EdbFolder l_objEDBFolder = null;
            TORTEZA.MailExaminerCommon.AttachFilterOptions l_oAttachFilter = null;
            try
            {
                if (p_oGetParams != null)
                    l_oAttachFilter = p_oGetParams.AttachFilter;

                if (p_objNoteId != null)
                {
                    l_sNoteID = p_objNoteId.strNoteID;
                    l_sFolderID = p_objNoteId.m_objFolderID.m_strFolderID;
                    l_sMailBoxID = p_objNoteId.m_objFolderID.m_objMailboxId.m_strMailboxID;
                }
                else
                {
                    return l_retVal;
                }

                if (g_appVariables.isStopEventRaised)
                    return l_retVal;

                if (!string.IsNullOrEmpty(l_sNoteID)
                        && !string.IsNullOrEmpty(l_sFolderID)
                        && !string.IsNullOrEmpty(l_sMailBoxID))
                {
                    TORTEZA.SysMessagingItems.GenericMessageItem l_objGenericMessageItem = null;
                    ArrayList l_listAttachmentOffsets = null;

                    l_objEDBFolder = findFolder(l_sMailBoxID, l_sFolderID);

                    if (l_objEDBFolder != null)
                    {
                        // An offset stored for this ID selects the offset route, as in
                        // readJournal.
                        l_objEdbMessageOffset = m_masterMessageOffsetHash[l_sNoteID] as EdbMessageOffset;
                        if (l_objEdbMessageOffset != null)
                        {
                            EdbNote.f_hshNoteMap[l_sNoteID] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;

                            if (l_objEdbMessageOffset != null)
                                getMessageFromOffset(l_objEdbMessageOffset, l_sNoteID);

                            lock (g_appVariables.lock_hshMessageMap)
                            {
                                MsgParam l_objParam = new MsgParam();
                                l_objEDBFolder.GetGenericMessage(
                                                l_sNoteID, ref l_objGenericMessageItem,
                                                ref l_objEdbMessageOffset,
                                                ref l_listAttachmentOffsets, ref l_objParam,
                                                ref EdbNote.f_hshNoteMap,
                                                enmHashMap.NOTE);
                            }
                        }
                        else
                        {
                            if (l_objEDBFolder.m_dtabItems == null)
                                l_objEDBFolder.getViewTable();

                            if (l_objEDBFolder.m_dtabItems != null
                                    && l_objEDBFolder.m_dtabItems.Rows.Count > 0)
                            {
                                DataRow[] l_foundDataRows;
                                // Quotes are doubled for the filter as in readJournal; the first
                                // matching row is used.
                                l_foundDataRows = l_objEDBFolder.m_dtabItems.Select("Id = '" + l_sNoteID.Replace("'", "''") + "'");
                                if (l_foundDataRows != null && l_foundDataRows.Length > 0)
                                {
                                    l_objEDBFolder.GetNote(l_foundDataRows[0].ItemArray,
                                                                        out l_objGenericMessageItem,
                                                                        out l_objEdbMessageOffset,
                                                                        out l_listAttachmentOffsets);
                                }
                            }
                        }
                    }

                    checkEmbededAttachment(ref l_objGenericMessageItem);

                    if (l_objEDBFolder != null && l_listAttachmentOffsets != null)
                    {
                        // Attachment IDs are tagged with IPMClassType.STICKY_NOTE.
                        raiseAttachmentEventObj(l_objGenericMessageItem, p_objNoteId.m_objFolderID.m_objMailboxId.m_strMailboxID,
                                                l_objEDBFolder.strFolderID, l_sNoteID,
                                                l_listAttachmentOffsets, TORTEZA.SysMessagingItems.IPMClassType.STICKY_NOTE, l_oAttachFilter);
                    }
                    l_retVal = l_objGenericMessageItem as TORTEZA.SysMessagingItems.NoteItem;
                    l_retVal.Note_ID = p_objNoteId;
                    if (l_objEDBFolder != null)
                        l_retVal.FolderPath = l_objEDBFolder.FolderPath;
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                l_sNoteID = null;
                l_objEdbMessageOffset = null;
                l_objEDBFolder = null;
                l_oAttachFilter = null;
            }
            return l_retVal;
        }
        #endregion

        #region GetTaskFromTaskID

        /// <summary>
        /// Same lookup as readJournal with EdbTask.m_hshTaskMap and GetTask, plus an optional
        /// filter: when GetParams has an ObjectFilter with bIsEmailFilter set, applyFilter decides
        /// whether the task is returned at all. The stop flag is checked only after the ID parts
        /// are known to be non-empty.
        /// </summary>
        private TORTEZA.SysMessagingItems.TaskItem readTask(TORTEZA.SysMessagingItems.TaskID p_objTaskId,
                                    TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            TORTEZA.SysMessagingItems.TaskItem l_retVal = null;
            string l_sTaskID = string.Empty;
            string l_sFolderID = string.Empty;
            string l_sMailBoxID = string.Empty;
            EdbMessageOffset l_objEdbMessageOffset = null;
            EdbFolder l_objEDBFolder = null;
            TORTEZA.MailExaminerCommon.AttachFilterOptions l_oAttachFilter = null;

            try
            {
                if (p_objTaskId != null)
                {
                    if (p_oGetParams != null)
                        l_oAttachFilter = p_oGetParams.AttachFilter;

                    l_sTaskID = p_objTaskId.strTaskID;
                    l_sFolderID = p_objTaskId.m_objFolderID.m_strFolderID;
                    l_sMailBoxID = p_objTaskId.m_objFolderID.m_objMailboxId.m_strMailboxID;

                    if (!string.IsNullOrEmpty(l_sTaskID)
                            && !string.IsNullOrEmpty(l_sFolderID)
                            && !string.IsNullOrEmpty(l_sMailBoxID))
                    {
                        if (g_appVariables.isStopEventRaised)
                            return l_retVal;

                        l_objEDBFolder = findFolder(l_sMailBoxID, l_sFolderID);

                        TORTEZA.SysMessagingItems.GenericMessageItem l_objGenericMessageItem = null;
                        ArrayList l_listAttachmentOffsets = null;

                        if (l_objEDBFolder != null)
                        {
                            l_objEdbMessageOffset = m_masterMessageOffsetHash[l_sTaskID] as EdbMessageOffset;
                            if (l_objEdbMessageOffset != null)
                            {
                                // The task map entry is written before the offset read, as in the
                                // other readers.
                                EdbTask.m_hshTaskMap[l_sTaskID] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;

                                if (l_objEdbMessageOffset != null)
                                    getMessageFromOffset(l_objEdbMessageOffset, l_sTaskID);

                                lock (g_appVariables.lock_hshMessageMap)
                                {
                                    MsgParam l_objParam = new MsgParam();
                                    l_objEDBFolder.GetGenericMessage(
                                                    l_sTaskID, ref l_objGenericMessageItem,
                                                    ref l_objEdbMessageOffset,
                                                    ref l_listAttachmentOffsets, ref l_objParam,
                                                    ref EdbTask.m_hshTaskMap,
                                                    enmHashMap.TASK);
                                }
                            }
                            else
                            {
                                if (l_objEDBFolder.m_dtabItems == null)
                                    l_objEDBFolder.getViewTable();

                                if (l_objEDBFolder.m_dtabItems != null
                                        && l_objEDBFolder.m_dtabItems.Rows.Count > 0)
                                {
                                    DataRow[] l_foundDataRows;
                                    l_foundDataRows = l_objEDBFolder.m_dtabItems.Select("Id = '" + l_sTaskID.Replace("'", "''") + "'");
                                    if (l_foundDataRows != null && l_foundDataRows.Length > 0)
                                    {
                                        l_objEDBFolder.GetTask(l_foundDataRows[0].ItemArray,
                                                                            out l_objGenericMessageItem,
                                                                            out l_objEdbMessageOffset,
                                                                            out l_listAttachmentOffsets);
                                    }
                                }
                            }
                        }

                        if (l_objGenericMessageItem == null)
                            return null;

                        SysReader2CommanMethods l_objSupportMethod = null;

                        try
                        {
                            // A rejected item returns null. If applyFilter throws, the error is
                            // logged and the item is kept, because the early return is then
                            // skipped.
                            if (p_oGetParams != null && p_oGetParams.ObjectFilter != null)
                            {
                                if (p_oGetParams.ObjectFilter.bIsEmailFilter)
                                {
                                    bool b = false;
                                    l_objSupportMethod = new SysReader2CommanMethods();
                                    l_objSupportMethod.applyFilter(ref b, p_oGetParams, l_objGenericMessageItem, MailItemType.NOTE);
                                    if (b == false)
                                        return null;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ObjectHolder.m_objLogFile.Error(ex.Message + "[GetMail:ApplyFilter]");
                            ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                        }
                        finally
                        {
                            l_objSupportMethod = null;
                        }

                        checkEmbededAttachment(ref l_objGenericMessageItem);

                        if (l_objEDBFolder != null && l_listAttachmentOffsets != null)
                        {
                            // Attachment IDs are tagged with IPMClassType.TASK.
                            raiseAttachmentEventObj(l_objGenericMessageItem, p_objTaskId.m_objFolderID.m_objMailboxId.m_strMailboxID,
                                                    l_objEDBFolder.strFolderID, l_sTaskID,
                                                    l_listAttachmentOffsets, TORTEZA.SysMessagingItems.IPMClassType.TASK, l_oAttachFilter);
                        }
                        l_retVal = l_objGenericMessageItem as TORTEZA.SysMessagingItems.TaskItem;
                        l_retVal.Task_ID = p_objTaskId;
                        if (l_objEDBFolder != null)
                            l_retVal.FolderPath = l_objEDBFolder.FolderPath;
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                l_sTaskID = null;
                l_objEdbMessageOffset = null;
                l_objEDBFolder = null;
                l_oAttachFilter = null;
            }
            return l_retVal;
        }
        #endregion

        #region GetCalendarFromCalendarID

        /// <summary>
        /// Same lookup as readJournal with EdbCalendar.m_hshCalendarMap and GetCalendar, followed
        /// by the filter as in readTask, recurrence and time-zone set-up, attachment events, and in
        /// INCREMENTAL mode an .ics file written to the destination folder.
        /// </summary>
        private TORTEZA.SysMessagingItems.AppointmentItem readCalendar(TORTEZA.SysMessagingItems.AppointmentID p_objCalendarId,
                                    TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            TORTEZA.SysMessagingItems.AppointmentItem l_retVal = null;
            string l_sAppointmentID = string.Empty;
            string l_sFolderID = string.Empty;
            string l_sMailBoxID = string.Empty;
            EdbMessageOffset l_objEdbMessageOffset = null;
            EdbFolder l_objEDBFolder = null;
            TORTEZA.MailExaminerCommon.AttachFilterOptions l_oAttachFilter = null;
            try
            {
                if (p_oGetParams != null)
                    l_oAttachFilter = p_oGetParams.AttachFilter;

                if (p_objCalendarId != null)
                {
                    l_sAppointmentID = p_objCalendarId.strCalendarID;
                    l_sFolderID = p_objCalendarId.m_objFolderID.m_strFolderID;
                    l_sMailBoxID = p_objCalendarId.m_objFolderID.m_objMailboxId.m_strMailboxID;
                }
                else
                {
                    return l_retVal;
                }

                if (g_appVariables.isStopEventRaised)
                    return l_retVal;

                if (!string.IsNullOrEmpty(l_sAppointmentID)
                        && !string.IsNullOrEmpty(l_sFolderID)
                        && !string.IsNullOrEmpty(l_sMailBoxID))
                {
                    TORTEZA.SysMessagingItems.GenericMessageItem l_objGenericMessageItem = null;
                    ArrayList l_listAttachmentOffsets = null;

                    l_objEDBFolder = findFolder(l_sMailBoxID, l_sFolderID);

                    if (l_objEDBFolder != null)
                    {
                        l_objEdbMessageOffset = m_masterMessageOffsetHash[l_sAppointmentID] as EdbMessageOffset;
                        if (l_objEdbMessageOffset != null)
                        {
                            EdbCalendar.m_hshCalendarMap[l_sAppointmentID] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;

                            if (l_objEdbMessageOffset != null)
                                getMessageFromOffset(l_objEdbMessageOffset, l_sAppointmentID);

                            lock (g_appVariables.lock_hshMessageMap)
                            {
                                MsgParam l_objParam = new MsgParam();
                                l_objEDBFolder.GetGenericMessage(
                                                l_sAppointmentID, ref l_objGenericMessageItem,
                                                ref l_objEdbMessageOffset,
                                                ref l_listAttachmentOffsets, ref l_objParam,
                                                ref EdbCalendar.m_hshCalendarMap,
                                                enmHashMap.CALENDAR);
                            }
                        }
                        else
                        {
                            if (l_objEDBFolder.m_dtabItems == null)
                                l_objEDBFolder.getViewTable();

                            if (l_objEDBFolder.m_dtabItems != null
                                    && l_objEDBFolder.m_dtabItems.Rows.Count > 0)
                            {
                                DataRow[] l_foundDataRows;
                                l_foundDataRows = l_objEDBFolder.m_dtabItems.Select("Id = '" + l_sAppointmentID.Replace("'", "''") + "'");
                                if (l_foundDataRows != null && l_foundDataRows.Length > 0)
                                {
                                    l_objEDBFolder.GetCalendar(l_foundDataRows[0].ItemArray,
                                                                        out l_objGenericMessageItem,
                                                                        out l_objEdbMessageOffset,
                                                                        out l_listAttachmentOffsets);
                                }
                            }
                        }
                    }

                    if (l_objGenericMessageItem == null)
                        return null;

                    SysReader2CommanMethods l_objSupportMethod = null;

                    try
                    {
                        if (p_oGetParams != null && p_oGetParams.ObjectFilter != null)
                        {
                            if (p_oGetParams.ObjectFilter.bIsEmailFilter)
                            {
                                bool b = false;
                                l_objSupportMethod = new SysReader2CommanMethods();
                                // A rejected appointment returns null; an exception from the
                                // filter is logged and the appointment kept.
                                l_objSupportMethod.applyFilter(ref b, p_oGetParams, l_objGenericMessageItem, MailItemType.CALENDAR);
                                if (b == false)
                                    return null;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ObjectHolder.m_objLogFile.Error(ex.Message + "[GetMail:ApplyFilter]");
                        ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                    }

                    // A helper is needed below for recurrence and time zone even when no filter
                    // ran.
                    if (l_objSupportMethod == null)
                        l_objSupportMethod = new SysReader2CommanMethods();

                    checkEmbededAttachment(ref l_objGenericMessageItem);
                    l_retVal = l_objGenericMessageItem as TORTEZA.SysMessagingItems.AppointmentItem;

                    if (l_retVal != null)
                    {
                        // A non-null RecurrenceState marks the appointment as recurring before
                        // setRecuurence is called on it; setTimeZone runs for every appointment,
                        // recurring or not.
                        if (l_retVal.RecurrenceState != null)
                        {
                            l_retVal.IsRecurring = true;
                            l_objSupportMethod.setRecuurence(l_retVal);
                        }
                        l_objSupportMethod.setTimeZone(ref l_retVal);
                    }


                    // Unlike the other readers, the appointment after the cast is passed to the
                    // raiser, tagged with IPMClassType.MEETING.
                    if (l_objEDBFolder != null && l_listAttachmentOffsets != null)
                    {
                        raiseAttachmentEventObj(l_retVal,
                                                p_objCalendarId.m_objFolderID.m_objMailboxId.m_strMailboxID,
                                                l_objEDBFolder.strFolderID,
                                                l_sAppointmentID,
                                                l_listAttachmentOffsets,
                                                TORTEZA.SysMessagingItems.IPMClassType.MEETING,
                                                l_oAttachFilter);
                    }

                    if (l_retVal != null)
                        l_retVal.Appointment_ID = p_objCalendarId;
                    if (l_objEDBFolder != null)
                        l_retVal.FolderPath = l_objEDBFolder.FolderPath;

                    // The .ics file is written only when GetParams is supplied and its mode is
                    // INCREMENTAL; readMail, in contrast, also writes its file when GetParams is
                    // null.
                    if (p_oGetParams != null)
                    {
                        if (l_retVal != null)
                        {
                            if (p_oGetParams.EnumMode.Equals(Mode.INCREMENTAL))
                            {
                                l_objSupportMethod = new SysReader2CommanMethods();
                                l_objSupportMethod.CreateIcsFile(ref l_retVal, m_strDestFolderPath);
                                l_objSupportMethod = null;
                            }
                        }
                    }

                    l_objSupportMethod = null;
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                l_sAppointmentID = null;
                l_objEdbMessageOffset = null;
                l_objEDBFolder = null;
                l_oAttachFilter = null;
            }
            return l_retVal;
        }
        #endregion

        #region GetContactFromContactID

        /// <summary>
        /// Same lookup as readJournal with EdbContact.m_hshContactMap, enmHashMap.CONTACT and
        /// GetContact; the folder path goes into the ContactItem member FoldePath.
        /// </summary>
        private TORTEZA.SysMessagingItems.ContactItem readContact(TORTEZA.SysMessagingItems.ContactID p_objContactId,
                                    TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            TORTEZA.SysMessagingItems.ContactItem l_retVal = null;
            string l_sContactID = string.Empty;
            string l_sFolderID = string.Empty;
            string l_sMailBoxID = string.Empty;
            EdbMessageOffset l_objEdbMessageOffset = null;
            EdbFolder l_objEDBFolder = null;
            TORTEZA.MailExaminerCommon.AttachFilterOptions l_oAttachFilter = null;
            try
            {
                if (p_oGetParams != null)
                    l_oAttachFilter = p_oGetParams.AttachFilter;

                if (p_objContactId != null)
                {
                    l_sContactID = p_objContactId.strContactID;
                    l_sFolderID = p_objContactId.m_objFolderID.m_strFolderID;
                    l_sMailBoxID = p_objContactId.m_objFolderID.m_objMailboxId.m_strMailboxID;
                }
                else
                {
                    return l_retVal;
                }

                if (g_appVariables.isStopEventRaised)
                    return l_retVal;

                if (!string.IsNullOrEmpty(l_sContactID)
                        && !string.IsNullOrEmpty(l_sFolderID)
                        && !string.IsNullOrEmpty(l_sMailBoxID))
                {
                    TORTEZA.SysMessagingItems.GenericMessageItem l_objGenericMessageItem = null;
                    ArrayList l_listAttachmentOffsets = null;

                    l_objEDBFolder = findFolder(l_sMailBoxID, l_sFolderID);

                    if (l_objEDBFolder != null)
                    {
                        l_objEdbMessageOffset = m_masterMessageOffsetHash[l_sContactID] as EdbMessageOffset;
                        if (l_objEdbMessageOffset != null)
                        {
                            EdbContact.m_hshContactMap[l_sContactID] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;

                            if (l_objEdbMessageOffset != null)
                                getMessageFromOffset(l_objEdbMessageOffset, l_sContactID);

                            lock (g_appVariables.lock_hshMessageMap)
                            {
                                MsgParam l_objParam = new MsgParam();
                                l_objEDBFolder.GetGenericMessage(
                                                l_sContactID, ref l_objGenericMessageItem,
                                                ref l_objEdbMessageOffset,
                                                ref l_listAttachmentOffsets, ref l_objParam,
                                                ref EdbContact.m_hshContactMap,
                                                enmHashMap.CONTACT);
                            }
                        }
                        else
                        {
                            if (l_objEDBFolder.m_dtabItems == null)
                                l_objEDBFolder.getViewTable();

                            if (l_objEDBFolder.m_dtabItems != null
                                    && l_objEDBFolder.m_dtabItems.Rows.Count > 0)
                            {
                                DataRow[] l_foundDataRows;
                                l_foundDataRows = l_objEDBFolder.m_dtabItems.Select("Id = '" + l_sContactID.Replace("'", "''") + "'");
                                if (l_foundDataRows != null && l_foundDataRows.Length > 0)
                                {
                                    l_objEDBFolder.GetContact(l_foundDataRows[0].ItemArray,
                                                                        out l_objGenericMessageItem,
                                                                        out l_objEdbMessageOffset,
                                                                        out l_listAttachmentOffsets);
                                }
                            }
                        }
                    }

                    if (l_objGenericMessageItem == null)
                        return null;

                    checkEmbededAttachment(ref l_objGenericMessageItem);

                    if (l_objEDBFolder != null && l_listAttachmentOffsets != null)
                    {
                        // Attachment IDs are tagged with IPMClassType.CONTACT.
                        raiseAttachmentEventObj(l_objGenericMessageItem, p_objContactId.m_objFolderID.m_objMailboxId.m_strMailboxID,
                                                l_objEDBFolder.strFolderID, l_sContactID,
                                                l_listAttachmentOffsets, TORTEZA.SysMessagingItems.IPMClassType.CONTACT, l_oAttachFilter);
                    }
                    l_retVal = l_objGenericMessageItem as TORTEZA.SysMessagingItems.ContactItem;
                    l_retVal.Contact_ID = p_objContactId;
                    if (l_objEDBFolder != null)
                        l_retVal.FoldePath = l_objEDBFolder.FolderPath;
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                l_sContactID = null;
                l_objEdbMessageOffset = null;
                l_objEDBFolder = null;
                l_oAttachFilter = null;
            }
            return l_retVal;

        }

        /// <summary>
        /// Distribution lists reuse the contact machinery: the same contact map, enmHashMap.CONTACT
        /// and the GetContact row builder. The result is cast to DistListItem, so an item built as
        /// a plain contact ends with null returned. Attachments are tagged with
        /// IPMClassType.DISTLIST.
        /// </summary>
        TORTEZA.SysMessagingItems.DistListItem readDistList(TORTEZA.SysMessagingItems.DistributionListID p_objContactId,
                                   TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            TORTEZA.SysMessagingItems.DistListItem l_retVal = null;
            string l_sContactID = string.Empty;
            string l_sFolderID = string.Empty;
            string l_sMailBoxID = string.Empty;
            EdbMessageOffset l_objEdbMessageOffset = null;
            EdbFolder l_objEDBFolder = null;
            TORTEZA.MailExaminerCommon.AttachFilterOptions l_oAttachFilter = null;
            try
            {
                if (p_oGetParams != null)
                    l_oAttachFilter = p_oGetParams.AttachFilter;

                if (p_objContactId != null)
                {
                    l_sContactID = p_objContactId.strDistributionListID;
                    l_sFolderID = p_objContactId.m_objFolderID.m_strFolderID;
                    l_sMailBoxID = p_objContactId.m_objFolderID.m_objMailboxId.m_strMailboxID;
                }
                else
                {
                    return l_retVal;
                }

                if (g_appVariables.isStopEventRaised)
                    return l_retVal;

                if (!string.IsNullOrEmpty(l_sContactID)
                        && !string.IsNullOrEmpty(l_sFolderID)
                        && !string.IsNullOrEmpty(l_sMailBoxID))
                {
                    TORTEZA.SysMessagingItems.GenericMessageItem l_objGenericMessageItem = null;
                    ArrayList l_listAttachmentOffsets = null;

                    l_objEDBFolder = findFolder(l_sMailBoxID, l_sFolderID);

                    if (l_objEDBFolder != null)
                    {
                        l_objEdbMessageOffset = m_masterMessageOffsetHash[l_sContactID] as EdbMessageOffset;
                        if (l_objEdbMessageOffset != null)
                        {
                            // Writes into the contact map, so a contact and a distribution list
                            // with the same ID share one map entry.
                            EdbContact.m_hshContactMap[l_sContactID] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;

                            if (l_objEdbMessageOffset != null)
                                getMessageFromOffset(l_objEdbMessageOffset, l_sContactID);

                            lock (g_appVariables.lock_hshMessageMap)
                            {
                                MsgParam l_objParam = new MsgParam();
                                l_objEDBFolder.GetGenericMessage(
                                                l_sContactID, ref l_objGenericMessageItem,
                                                ref l_objEdbMessageOffset,
                                                ref l_listAttachmentOffsets, ref l_objParam,
                                                ref EdbContact.m_hshContactMap,
                                                enmHashMap.CONTACT);
                            }
                        }
                        else
                        {
                            if (l_objEDBFolder.m_dtabItems == null)
                                l_objEDBFolder.getViewTable();

                            if (l_objEDBFolder.m_dtabItems != null
                                    && l_objEDBFolder.m_dtabItems.Rows.Count > 0)
                            {
                                DataRow[] l_foundDataRows;
                                l_foundDataRows = l_objEDBFolder.m_dtabItems.Select("Id = '" + l_sContactID.Replace("'", "''") + "'");
                                if (l_foundDataRows != null && l_foundDataRows.Length > 0)
                                {
                                    l_objEDBFolder.GetContact(l_foundDataRows[0].ItemArray,
                                                                        out l_objGenericMessageItem,
                                                                        out l_objEdbMessageOffset,
                                                                        out l_listAttachmentOffsets);
                                }
                            }
                        }
                    }

                    if (l_objGenericMessageItem == null)
                        return null;

                    checkEmbededAttachment(ref l_objGenericMessageItem);

                    if (l_objEDBFolder != null && l_listAttachmentOffsets != null)
                    {
                        raiseAttachmentEventObj(l_objGenericMessageItem, p_objContactId.m_objFolderID.m_objMailboxId.m_strMailboxID,
                                                l_objEDBFolder.strFolderID, l_sContactID,
                                                l_listAttachmentOffsets, TORTEZA.SysMessagingItems.IPMClassType.DISTLIST, l_oAttachFilter);
                    }
                    l_retVal = l_objGenericMessageItem as TORTEZA.SysMessagingItems.DistListItem;
                    l_retVal.DistList_ID = p_objContactId;
                    if (l_objEDBFolder != null)
                        l_retVal.FolderPath = l_objEDBFolder.FolderPath;
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                l_sContactID = null;
                l_objEdbMessageOffset = null;
                l_objEDBFolder = null;
                l_oAttachFilter = null;
            }
            return l_retVal;

        }


        #endregion

        #region Get Mail

        /// <summary>
        /// Rebuilds one mail from its ID by the same two routes as readJournal, using the message
        /// map on g_appVariables and GetMessageAsObject for the row route. It then applies the
        /// optional filter, records the folder type on the caller's ID, resolves embedded
        /// attachments, raises attachment events, writes an .eml file if none exists yet, and sets
        /// ID, EML path, folder path and MD5 on the result.
        /// </summary>
        private TORTEZA.SysMessagingItems.Mail readMail(TORTEZA.SysMessagingItems.MailID p_objMailId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            TORTEZA.SysMessagingItems.Mail l_retVal = null;
            string l_strEMLFilePath = string.Empty;
            string l_sMessageID = string.Empty;
            string l_sFolderID = string.Empty;
            string l_sMailBoxID = string.Empty;
            EdbMessageOffset edbMessageOffset = null;
            EdbFolder l_objEDBFolder = null;
            TORTEZA.MailExaminerCommon.AttachFilterOptions l_oAttachFilter = null;
            try
            {
                if (p_objMailId != null)
                {
                    if (p_oGetParams != null)
                        l_oAttachFilter = p_oGetParams.AttachFilter;

                    l_sMessageID = p_objMailId.m_strMailID;
                    l_sFolderID = p_objMailId.m_objFolderID.m_strFolderID;
                    l_sMailBoxID = p_objMailId.m_objFolderID.m_objMailboxId.m_strMailboxID;

                    if (!string.IsNullOrEmpty(l_sMessageID)
                            && !string.IsNullOrEmpty(l_sFolderID)
                            && !string.IsNullOrEmpty(l_sMailBoxID))
                    {
                        if (g_appVariables.isStopEventRaised)
                            return l_retVal;

                        l_objEDBFolder = findFolder(l_sMailBoxID, l_sFolderID);

                        TORTEZA.SysMessagingItems.GenericMessageItem l_objGenericMessageItem = null;
                        ArrayList attachOffsetList = null;

                        if (l_objEDBFolder != null)
                        {
                            edbMessageOffset = m_masterMessageOffsetHash[l_sMessageID] as EdbMessageOffset;
                            if (edbMessageOffset != null)
                            {
                                // Here the map update itself is also made under
                                // lock_hshMessageMap, the same lock taken around GetGenericMessage
                                // below.
                                lock (g_appVariables.lock_hshMessageMap)
                                {
                                    g_appVariables.m_hshMessageMap[l_sMessageID] = enmMessageRecoveryAs.RECOVER_AS_EDB_MESSAGE_OBJ;
                                }

                                if (edbMessageOffset != null)
                                    getMessageFromOffset(edbMessageOffset, l_sMessageID);

                                lock (g_appVariables.lock_hshMessageMap)
                                {
                                    MsgParam l_objParam = new MsgParam();
                                    l_objEDBFolder.GetGenericMessage(
                                                    l_sMessageID, ref l_objGenericMessageItem,
                                                    ref edbMessageOffset,
                                                    ref attachOffsetList, ref l_objParam,
                                                    ref g_appVariables.m_hshMessageMap,
                                                    enmHashMap.MAIL);
                                }
                            }
                            else
                            {
                                if (l_objEDBFolder.m_dtabItems == null)
                                    l_objEDBFolder.getViewTable();

                                if (l_objEDBFolder.m_dtabItems != null && l_objEDBFolder.m_dtabItems.Rows.Count > 0)
                                {
                                    DataRow[] l_foundDataRows;
                                    l_foundDataRows = l_objEDBFolder.m_dtabItems.Select("Id = '" + l_sMessageID.Replace("'", "''") + "'");
                                    if (l_foundDataRows != null && l_foundDataRows.Length > 0)
                                    {
                                        // The true argument is passed to GetMessageAsObject as on
                                        // the scan path in processMail.
                                        l_objEDBFolder.GetMessageAsObject(l_foundDataRows[0].ItemArray,
                                                                            true,
                                                                            out l_objGenericMessageItem,
                                                                            out edbMessageOffset,
                                                                            out attachOffsetList);
                                    }
                                }
                            }
                        }

                        if (l_objGenericMessageItem == null)
                            return null;

                        SysReader2CommanMethods l_objSupportMethod = null;

                        try
                        {
                            if (p_oGetParams != null && p_oGetParams.ObjectFilter != null)
                            {
                                if (p_oGetParams.ObjectFilter.bIsEmailFilter)
                                {
                                    bool b = false;
                                    l_objSupportMethod = new SysReader2CommanMethods();
                                    // A rejected mail returns null before any file is written or
                                    // event raised; a filter exception is logged and the mail
                                    // kept.
                                    l_objSupportMethod.applyFilter(ref b, p_oGetParams, l_objGenericMessageItem, MailItemType.EMAIL);
                                    if (b == false)
                                        return null;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ObjectHolder.m_objLogFile.Error(ex.Message + "[GetMail:ApplyFilter]");
                            ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                        }
                        finally
                        {
                            l_objSupportMethod = null;
                        }

                        // Path pattern destination\readerGuid_itemId.eml, for example
                        // D:\out\<guid>_123.eml for item 123. processMail builds the same pattern
                        // during scans, so a file written then is found and reused here.
                        l_strEMLFilePath = m_strDestFolderPath + @"\" + m_ReaderGuid + "_" + l_sMessageID + ".eml";
                        if (g_appVariables.isStopEventRaised)
                            return l_retVal;
                        // The caller's MailID is changed in place: its folder type follows the
                        // folder's container class, and any class not listed, including IPF.Note,
                        // is treated as EMAIL.
                        switch (l_objEDBFolder.strContainerClass)
                        {
                            case "IPF.Appointment":
                                p_objMailId.m_objFolderID.m_FolderType = (int)TORTEZA.SysReader2Helper.enmFolder.CALENDAR;
                                break;
                            case "IPF.Contact":
                                p_objMailId.m_objFolderID.m_FolderType = (int)TORTEZA.SysReader2Helper.enmFolder.CONTACT;
                                break;
                            case "IPF.Journal":
                                p_objMailId.m_objFolderID.m_FolderType = (int)TORTEZA.SysReader2Helper.enmFolder.JOURNAL;
                                break;
                            case "IPF.StickyNote":
                                p_objMailId.m_objFolderID.m_FolderType = (int)TORTEZA.SysReader2Helper.enmFolder.STICKY_NOTE;
                                break;
                            case "IPF.Task":
                                p_objMailId.m_objFolderID.m_FolderType = (int)TORTEZA.SysReader2Helper.enmFolder.TASK;
                                break;
                            default:
                                p_objMailId.m_objFolderID.m_FolderType = (int)TORTEZA.SysReader2Helper.enmFolder.EMAIL;
                                break;
                        }
                        checkEmbededAttachment(ref l_objGenericMessageItem);

                        // Uses the email attachment raiser, whose IDs carry no item type and which
                        // filters contact photos like any other attachment.
                        if (attachOffsetList != null)
                            raiseAttachmentEvent(ref l_objGenericMessageItem, p_objMailId.m_objFolderID.m_objMailboxId.m_strMailboxID, l_objEDBFolder.strFolderID, l_sMessageID, attachOffsetList, l_oAttachFilter);

                        // An existing .eml is reused. A new one is written only when GetParams is
                        // null, as from GetMail, or its mode is INCREMENTAL.
                        if (File.Exists(l_strEMLFilePath) == false)
                        {
                            if (p_oGetParams == null || p_oGetParams.EnumMode.Equals(Mode.INCREMENTAL))
                            {
                                TORTEZA.SysMessagingItems.Mail l_objMail = l_objGenericMessageItem as TORTEZA.SysMessagingItems.Mail;
                                TORTEZA.MessagingHelper.MailManipulator l_objMailMan = new TORTEZA.MessagingHelper.MailManipulator();

                                if (l_objMail != null)
                                {
                                    l_objMailMan.convertEmailItemToEml(ref l_objMail, l_strEMLFilePath, m_strDestFolderPath);
                                }
                            }
                        }

                        // The MD5 is computed on the finished mail, after ID, EML path and folder
                        // path are set.
                        l_retVal = l_objGenericMessageItem as TORTEZA.SysMessagingItems.Mail;
                        l_retVal.m_objMailID = p_objMailId;
                        l_retVal.m_strEMLFilePath = l_strEMLFilePath;
                        l_retVal.m_strFolderPath = l_objEDBFolder.FolderPath;
                        TORTEZA.MessagingHelper.MailManipulator l_objMailMethods = new TORTEZA.MessagingHelper.MailManipulator();
                        if (l_retVal != null)
                            l_retVal.MD5 = l_objMailMethods.GetMD5Value(l_retVal);
                        l_objMailMethods = null;
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                l_strEMLFilePath = null;
                l_sMessageID = null;
                edbMessageOffset = null;
                l_objEDBFolder = null;
                l_oAttachFilter = null;
            }
            return l_retVal;
        }

        #endregion

        #region GetMailFromMailID

        /// <summary>
        /// Reads without GetParams: no item filter, no attachment filter, and an .eml file is
        /// written when missing.
        /// </summary>
        public TORTEZA.SysMessagingItems.Mail GetMail(TORTEZA.SysMessagingItems.MailID p_objMailId)
        {
            TORTEZA.SysMessagingItems.Mail l_retVal = null;
            l_retVal = readMail(p_objMailId, null);
            return l_retVal;
        }

        #endregion

        #region GetMaiilListFromMailIDs

        /// <summary>
        /// Reads each ID with GetMail and raises eGetMail for each mail found. The stop check comes
        /// after the read, so one more mail is read after a stop before the loop ends. Null IDs are
        /// skipped and only raised mails are counted, so with no subscriber the result is 0.
        /// </summary>
        public uint GetMailList(TORTEZA.SysMessagingItems.MailID[] p_objMailId)
        {
            uint l_iMsgCount = 0;
            try
            {
                if (p_objMailId != null && p_objMailId.Length > 0)
                {
                    TORTEZA.SysMessagingItems.Mail l_objMail;
                    foreach (TORTEZA.SysMessagingItems.MailID l_objMessageId in p_objMailId)
                    {
                        try
                        {
                            if (l_objMessageId != null)
                            {
                                l_objMail = GetMail(l_objMessageId);
                                // A mail read just before the stop is dropped without being
                                // raised.
                                if (g_appVariables.isStopEventRaised)
                                    break;

                                if (l_objMail != null && eGetMail != null)
                                {
                                    eGetMail(l_objMail);
                                    l_iMsgCount++;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ObjectHolder.m_objLogFile.Error(ex.Message);
                            ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                        }
                    }
                }
                return l_iMsgCount;
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                return 0;
            }
        }

        #endregion

        #region Get Items From Folder ID

        /// <summary>
        /// Shared body of both GetFolderItems overloads: finds the folder, reads its items through
        /// getFolder, and always raises eFolderItemsCompletion with the count, which is 0 when the
        /// ID is null or the folder is unknown. Returns 0 on any logged error.
        /// </summary>
        private uint processFolderItems(TORTEZA.SysMessagingItems.FolderID p_objFolderIds, TORTEZA.MailExaminerCommon.GetParams p_oGetparams)
        {
            EdbFolder l_objEDBFolder = null;
            uint l_messageCount = 0;
            TORTEZA.MailExaminerCommon.ClsFolderCompletion l_folderCompletion = new TORTEZA.MailExaminerCommon.ClsFolderCompletion();
            try
            {
                if (p_objFolderIds != null)
                {
                    l_objEDBFolder = findFolder(p_objFolderIds.m_objMailboxId.m_strMailboxID, p_objFolderIds.m_strFolderID);

                    if (l_objEDBFolder != null)
                    {
                        // ThreadParams wraps the folder so getFolder takes the same object that
                        // readFolderMessages expects.
                        ThreadParams l_objThreadParam = new ThreadParams(l_objEDBFolder);
                        l_messageCount = getFolder(l_objThreadParam, p_oGetparams, p_objFolderIds.m_FolderType);
                    }
                }

                // The completion event is raised even when no items were read, so a subscriber
                // sees one completion per call.
                l_folderCompletion.m_objFolderID = p_objFolderIds;
                l_folderCompletion.m_uiFolderItemsCnt = l_messageCount;
                if (eFolderItemsCompletion != null)
                {
                    eFolderItemsCompletion(l_folderCompletion);
                }
                GC.Collect();


            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                return 0;
            }
            return l_messageCount;
        }

        /// <summary>
        /// Folder read without GetParams: no filters apply, and when the folder's view table is
        /// already loaded only mail rows are read.
        /// </summary>
        public uint GetFolderItems(TORTEZA.SysMessagingItems.FolderID p_objFolderIds)
        {
            uint l_uCount = 0;
            try
            {
                l_uCount = processFolderItems(p_objFolderIds, null);
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                return 0;
            }
            return l_uCount;
        }

        #endregion

        #region FindFolder

        /// <summary>
        /// Resolves a folder from mailbox and folder ID. On a public store the mailbox ID is
        /// ignored and only the first EDBPublicFolder in the hashtable is searched. On a private
        /// store an unknown mailbox or folder ends with null returned, the lookup failure being
        /// logged.
        /// </summary>
        private EdbFolder findFolder(string p_mailboxID, string p_folderID)
        {
            EdbFolder l_objEDBFolder = null;
            try
            {
                if (g_appVariables.isPublicFolderScan)
                {
                    // The loop body breaks after the first entry, so only one public store is ever
                    // searched.
                    foreach (System.Collections.DictionaryEntry de in g_appVariables.hshEDBPublicFolder)
                    {
                        EDBPublicFolder l_objEDBPublicFolder = (EDBPublicFolder)de.Value;
                        l_objEDBFolder = (EdbFolder)l_objEDBPublicFolder.PublicFolders[p_folderID];
                        break;
                    }
                }
                else
                {
                    EdbMailbox l_objMailbox = (EdbMailbox)g_appVariables.hshMailbox[p_mailboxID];
                    l_objEDBFolder = (EdbFolder)l_objMailbox.MailBoxFolders[p_folderID];
                }

            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return l_objEDBFolder;
        }

        #endregion

        #region ProcessMessages

        /// <summary>
        /// Turns rows of an item table into TaskIDs, using column 0 as the item ID, and reads them
        /// through GetTaskList. The array is sized to the row count; if a stop arrives mid-loop the
        /// remaining slots stay null, but the stop check after the loop then returns 0, so no null
        /// ID reaches GetTaskList.
        /// </summary>
        private uint processMsgTask(DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            uint l_counter = 0;
            TORTEZA.SysMessagingItems.TaskID[] l_objCalendarIds = null;
            object[] l_objectArray = null;
            int l_idx = 0;
            try
            {
                if (g_appVariables.isStopEventRaised)
                    return l_counter;

                l_objCalendarIds = new TORTEZA.SysMessagingItems.TaskID[p_messagesFound.Rows.Count];
                foreach (DataRow l_dr in p_messagesFound.Rows)
                {
                    if (g_appVariables.isStopEventRaised)
                        break;

                    l_objectArray = null;
                    l_objectArray = l_dr.ItemArray;

                    l_objCalendarIds[l_idx++] = new TORTEZA.SysMessagingItems.TaskID(
                                                                        m_ReaderGuid.ToString(),
                                                                        p_sMailboxId,
                                                                        p_sFolderId,
                                                                        l_objectArray[0].ToString()
                                                                    );

                }

                // Returning here also discards any IDs already built.
                if (g_appVariables.isStopEventRaised)
                    return l_counter;

                l_counter = GetTaskList(p_oGetParams, l_objCalendarIds);
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                l_objCalendarIds = null;
                l_objectArray = null;
            }
            return l_counter;
        }

        /// <summary>
        /// Same as processMsgTask for JournalIDs read through GetJournalList.
        /// </summary>
        private uint processMsgJournal(DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            uint l_counter = 0;
            TORTEZA.SysMessagingItems.JournalID[] l_objCalendarIds = null;
            object[] l_objectArray = null;
            int l_idx = 0;
            try
            {
                if (g_appVariables.isStopEventRaised)
                    return l_counter;

                l_objCalendarIds = new TORTEZA.SysMessagingItems.JournalID[p_messagesFound.Rows.Count];
                foreach (DataRow l_dr in p_messagesFound.Rows)
                {
                    if (g_appVariables.isStopEventRaised)
                        break;

                    l_objectArray = null;
                    l_objectArray = l_dr.ItemArray;

                    l_objCalendarIds[l_idx++] = new TORTEZA.SysMessagingItems.JournalID(
                                                                        m_ReaderGuid.ToString(),
                                                                        p_sMailboxId,
                                                                        p_sFolderId,
                                                                        l_objectArray[0].ToString()
                                                                    );

                }

                if (g_appVariables.isStopEventRaised)
                    return l_counter;

                l_counter = GetJournalList(p_oGetParams, l_objCalendarIds);
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                l_objCalendarIds = null;
                l_objectArray = null;
            }
            return l_counter;
        }

        /// <summary>
        /// Same as processMsgTask for NoteIDs read through GetNoteList.
        /// </summary>
        private uint processMsgStickyNote(DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            uint l_counter = 0;
            TORTEZA.SysMessagingItems.NoteID[] l_objCalendarIds = null;
            object[] l_objectArray = null;
            int l_idx = 0;
            try
            {
                if (g_appVariables.isStopEventRaised)
                    return l_counter;

                l_objCalendarIds = new TORTEZA.SysMessagingItems.NoteID[p_messagesFound.Rows.Count];
                foreach (DataRow l_dr in p_messagesFound.Rows)
                {
                    if (g_appVariables.isStopEventRaised)
                        break;

                    l_objectArray = null;
                    l_objectArray = l_dr.ItemArray;

                    l_objCalendarIds[l_idx++] = new TORTEZA.SysMessagingItems.NoteID(
                                                                        m_ReaderGuid.ToString(),
                                                                        p_sMailboxId,
                                                                        p_sFolderId,
                                                                        l_objectArray[0].ToString()
                                                                    );

                }

                if (g_appVariables.isStopEventRaised)
                    return l_counter;

                l_counter = GetNoteList(p_oGetParams, l_objCalendarIds);
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                l_objCalendarIds = null;
                l_objectArray = null;
            }
            return l_counter;
        }
        /// <summary>
        /// Same as processMsgTask for AppointmentIDs read through GetCalendarList.
        /// </summary>
        private uint processMsgCalendar(DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            uint l_counter = 0;
            TORTEZA.SysMessagingItems.AppointmentID[] l_objCalendarIds = null;
            object[] l_objectArray = null;
            int l_idx = 0;
            try
            {
                if (g_appVariables.isStopEventRaised)
                    return l_counter;

                l_objCalendarIds = new TORTEZA.SysMessagingItems.AppointmentID[p_messagesFound.Rows.Count];
                foreach (DataRow l_dr in p_messagesFound.Rows)
                {
                    if (g_appVariables.isStopEventRaised)
                        break;

                    l_objectArray = null;
                    l_objectArray = l_dr.ItemArray;

                    l_objCalendarIds[l_idx++] = new TORTEZA.SysMessagingItems.AppointmentID(
                                                                        m_ReaderGuid.ToString(),
                                                                        p_sMailboxId,
                                                                        p_sFolderId,
                                                                        l_objectArray[0].ToString()
                                                                    );

                }

                if (g_appVariables.isStopEventRaised)
                    return l_counter;

                l_counter = GetCalendarList(p_oGetParams, l_objCalendarIds);
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                l_objCalendarIds = null;
                l_objectArray = null;
            }
            return l_counter;
        }

        /// <summary>
        /// Same as processMsgTask for ContactIDs read through GetContactList.
        /// </summary>
        private uint processMsgContact(DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            uint l_counter = 0;
            TORTEZA.SysMessagingItems.ContactID[] l_objContactIds = null;
            object[] l_objectArray = null;
            int l_idx = 0;
            try
            {
                if (g_appVariables.isStopEventRaised)
                    return l_counter;

                l_objContactIds = new TORTEZA.SysMessagingItems.ContactID[p_messagesFound.Rows.Count];
                foreach (DataRow l_dr in p_messagesFound.Rows)
                {
                    if (g_appVariables.isStopEventRaised)
                        break;

                    l_objectArray = null;
                    l_objectArray = l_dr.ItemArray;

                    l_objContactIds[l_idx++] = new TORTEZA.SysMessagingItems.ContactID(
                                                                        m_ReaderGuid.ToString(),
                                                                        p_sMailboxId,
                                                                        p_sFolderId,
                                                                        l_objectArray[0].ToString()
                                                                    );

                }

                if (g_appVariables.isStopEventRaised)
                    return l_counter;

                l_counter = GetContactList(p_oGetParams, l_objContactIds);
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                l_objContactIds = null;
                l_objectArray = null;
            }
            return l_counter;
        }

        /// <summary>
        /// Same pattern for MailIDs, read through whichever GetMailList overload fits the
        /// parameters.
        /// </summary>
        private uint processMsgMail(DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams)
        {
            uint l_counter = 0;
            TORTEZA.SysMessagingItems.MailID[] l_objMessageIds = null;
            object[] l_objectArray = null;
            int l_idx = 0;
            try
            {
                if (g_appVariables.isStopEventRaised)
                    return l_counter;

                l_objMessageIds = new TORTEZA.SysMessagingItems.MailID[p_messagesFound.Rows.Count];
                foreach (DataRow l_dr in p_messagesFound.Rows)
                {
                    if (g_appVariables.isStopEventRaised)
                        break;

                    l_objectArray = null;
                    l_objectArray = l_dr.ItemArray;

                    l_objMessageIds[l_idx++] = new TORTEZA.SysMessagingItems.MailID(
                                                                        m_ReaderGuid.ToString(),
                                                                        p_sMailboxId,
                                                                        p_sFolderId,
                                                                        l_objectArray[0].ToString()
                                                                    );

                }

                if (g_appVariables.isStopEventRaised)
                    return l_counter;

                // With GetParams the Reader2 GetMailList applies the filter and EML rules of
                // readMail; without it the one-argument GetMailList reads through GetMail.
                if (p_oGetParams != null)
                    l_counter = GetMailList(p_oGetParams, l_objMessageIds);
                else
                    l_counter = GetMailList(l_objMessageIds);
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message + " [ProcessMsgMail :] ");
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                l_objMessageIds = null;
                l_objectArray = null;
            }
            return l_counter;
        }

        /// <summary>
        /// Sorts a folder's rows into per-kind ID lists by the message class in the Type column,
        /// gives each ID the caller's folder type, then reads each list through its Reader2
        /// Get*List method. Returns the total number of items raised across all kinds.
        /// </summary>
        private uint ProcessMsgItems(DataTable p_messagesFound, string p_sMailboxId, string p_sFolderId, TORTEZA.MailExaminerCommon.GetParams p_oGetParams, int p_iFolderType)
        {
            uint l_counter = 0;
            TORTEZA.SysMessagingItems.AppointmentID l_objAppoinmentId = null;
            TORTEZA.SysMessagingItems.MailID l_objMessageId = null;
            TORTEZA.SysMessagingItems.ContactID l_objContactId = null;
            TORTEZA.SysMessagingItems.TaskID l_objTaskId = null;
            TORTEZA.SysMessagingItems.NoteID l_objNoteId = null;
            TORTEZA.SysMessagingItems.JournalID l_objJournalId = null;
            TORTEZA.SysMessagingItems.DistributionListID l_objDistributionListId = null;
            List<TORTEZA.SysMessagingItems.MailID> l_objMessageIdList = null;
            List<TORTEZA.SysMessagingItems.AppointmentID> l_objAppoinmentIdList = null;
            List<TORTEZA.SysMessagingItems.ContactID> l_objContactIdList = null;
            List<TORTEZA.SysMessagingItems.TaskID> l_objTaskIdList = null;
            List<TORTEZA.SysMessagingItems.NoteID> l_objNoteIdList = null;
            List<TORTEZA.SysMessagingItems.JournalID> l_objJournalIdList = null;
            List<TORTEZA.SysMessagingItems.DistributionListID> l_objDistributionListIdList = null;
            object[] l_objectArray = null;
            string l_strType = null;
            try
            {
                if (g_appVariables.isStopEventRaised)
                    return l_counter;

                foreach (DataRow l_dr in p_messagesFound.Rows)
                {
                    if (g_appVariables.isStopEventRaised)
                        break;

                    l_objectArray = null;
                    l_objectArray = l_dr.ItemArray;
                    // The Type column must hold a string; DBNull there throws
                    // InvalidCastException, which ends the whole pass in the catch block with the
                    // count still 0.
                    l_strType = (string)l_dr["Type"];

                    // Matching is exact. IPM.Appointment and IPM.Meeting become appointments,
                    // IPM.Activity and IPM.Journal journals, and a class not listed, such as
                    // IPM.Note.SMIME or IPM.Schedule.Meeting.Request, falls to the default and is
                    // read as mail.
                    switch (l_strType)
                    {
                        case "IPM.Appointment":
                        case "IPM.Meeting":
                            if (l_objAppoinmentIdList == null)
                                l_objAppoinmentIdList = new List<TORTEZA.SysMessagingItems.AppointmentID>();

                            l_objAppoinmentId = new TORTEZA.SysMessagingItems.AppointmentID(
                                                                            m_ReaderGuid.ToString(),
                                                                            p_sMailboxId,
                                                                            p_sFolderId,
                                                                            l_objectArray[0].ToString()
                                                                        );
                            // The folder type given by the caller overrides whatever the ID
                            // constructor set.
                            l_objAppoinmentId.m_objFolderID.m_FolderType = p_iFolderType;
                            l_objAppoinmentIdList.Add(l_objAppoinmentId);
                            break;

                        case "IPM.DistList":
                            if (l_objDistributionListIdList == null)
                                l_objDistributionListIdList = new List<TORTEZA.SysMessagingItems.DistributionListID>();

                            l_objDistributionListId = new TORTEZA.SysMessagingItems.DistributionListID(
                                                                            m_ReaderGuid.ToString(),
                                                                            p_sMailboxId,
                                                                            p_sFolderId,
                                                                            l_objectArray[0].ToString()
                                                                        );
                            l_objDistributionListId.m_objFolderID.m_FolderType = p_iFolderType;
                            l_objDistributionListIdList.Add(l_objDistributionListId);
                            break;

                        case "IPM.Contact":
                            if (l_objContactIdList == null)
                                l_objContactIdList = new List<TORTEZA.SysMessagingItems.ContactID>();

                            l_objContactId = new TORTEZA.SysMessagingItems.ContactID(
                                                                            m_ReaderGuid.ToString(),
                                                                            p_sMailboxId,
                                                                            p_sFolderId,
                                                                            l_objectArray[0].ToString()
                                                                        );
                            l_objContactId.m_objFolderID.m_FolderType = p_iFolderType;
                            l_objContactIdList.Add(l_objContactId);
                            break;

                        case "IPM.Task":
                            if (l_objTaskIdList == null)
                                l_objTaskIdList = new List<TORTEZA.SysMessagingItems.TaskID>();

                            l_objTaskId = new TORTEZA.SysMessagingItems.TaskID(
                                                                            m_ReaderGuid.ToString(),
                                                                            p_sMailboxId,
                                                                            p_sFolderId,
                                                                            l_objectArray[0].ToString()
                                                                        );
                            l_objTaskId.m_objFolderID.m_FolderType = p_iFolderType;
                            l_objTaskIdList.Add(l_objTaskId);
                            break;

                        case "IPM.Activity":
                        case "IPM.Journal":
                            if (l_objJournalIdList == null)
                                l_objJournalIdList = new List<TORTEZA.SysMessagingItems.JournalID>();

                            l_objJournalId = new TORTEZA.SysMessagingItems.JournalID(
                                                                            m_ReaderGuid.ToString(),
                                                                            p_sMailboxId,
                                                                            p_sFolderId,
                                                                            l_objectArray[0].ToString()
                                                                        );
                            l_objJournalId.m_objFolderID.m_FolderType = p_iFolderType;
                            l_objJournalIdList.Add(l_objJournalId);
                            break;

                        case "IPM.StickyNote":
                            if (l_objNoteIdList == null)
                                l_objNoteIdList = new List<TORTEZA.SysMessagingItems.NoteID>();

                            l_objNoteId = new TORTEZA.SysMessagingItems.NoteID(
                                                                            m_ReaderGuid.ToString(),
                                                                            p_sMailboxId,
                                                                            p_sFolderId,
                                                                            l_objectArray[0].ToString()
                                                                        );
                            l_objNoteId.m_objFolderID.m_FolderType = p_iFolderType;
                            l_objNoteIdList.Add(l_objNoteId);
                            break;

                        case "IPM.Note":
                            if (l_objMessageIdList == null)
                                l_objMessageIdList = new List<TORTEZA.SysMessagingItems.MailID>();

                            l_objMessageId = new TORTEZA.SysMessagingItems.MailID(
                                                                            m_ReaderGuid.ToString(),
                                                                            p_sMailboxId,
                                                                            p_sFolderId,
                                                                            l_objectArray[0].ToString()
                                                                        );
                            l_objMessageId.m_objFolderID.m_FolderType = p_iFolderType;
                            l_objMessageIdList.Add(l_objMessageId);
                            break;
                        default:
                            if (l_objMessageIdList == null)
                                l_objMessageIdList = new List<TORTEZA.SysMessagingItems.MailID>();

                            l_objMessageId = new TORTEZA.SysMessagingItems.MailID(
                                                                            m_ReaderGuid.ToString(),
                                                                            p_sMailboxId,
                                                                            p_sFolderId,
                                                                            l_objectArray[0].ToString()
                                                                        );
                            l_objMessageId.m_objFolderID.m_FolderType = p_iFolderType;
                            l_objMessageIdList.Add(l_objMessageId);

                            break;
                    }
                }
                if (g_appVariables.isStopEventRaised)
                    return l_counter;

                // The mail count is assigned first and the other kinds are added: 5 mails, 2
                // contacts and 1 task give 8.
                if (p_oGetParams != null)
                {
                    if (l_objMessageIdList != null)
                        l_counter = GetMailList(p_oGetParams, l_objMessageIdList.ToArray());
                    if (l_objAppoinmentIdList != null)
                        l_counter += GetCalendarList(p_oGetParams, l_objAppoinmentIdList.ToArray());
                    if (l_objContactIdList != null)
                        l_counter += GetContactList(p_oGetParams, l_objContactIdList.ToArray());
                    if (l_objDistributionListIdList != null)
                        l_counter += GetDistributionItemsList(p_oGetParams, l_objDistributionListIdList.ToArray());
                    if (l_objTaskIdList != null)
                        l_counter += GetTaskList(p_oGetParams, l_objTaskIdList.ToArray());
                    if (l_objJournalIdList != null)
                        l_counter += GetJournalList(p_oGetParams, l_objJournalIdList.ToArray());
                    if (l_objNoteIdList != null)
                        l_counter += GetNoteList(p_oGetParams, l_objNoteIdList.ToArray());
                }
                else
                {
                    // Without GetParams only mail is read; rows of every other kind were collected
                    // above and are dropped.
                    if (l_objMessageIdList != null)
                        l_counter = GetMailList(l_objMessageIdList.ToArray());
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            finally
            {
                l_objMessageIdList = null;
                l_objectArray = null;
            }
            return l_counter;
        }

        /// <summary>
        /// Chooses how a folder's items are read. If the folder's view table is already loaded with
        /// rows, items are read by ID: every kind when the folder has a container class, or only
        /// mail when it has none and mail is in the scan object. Otherwise the folder is read row
        /// by row through readFolderMessages. Returns the number of items reported.
        /// </summary>
        private uint getFolder(object p_threadData, TORTEZA.MailExaminerCommon.GetParams p_oGetParams, int p_iFolderType)
        {
            ThreadParams l_objThreadParam = (ThreadParams)p_threadData;
            EdbFolder l_objEDBFolder = l_objThreadParam.edbFolder;
            uint l_uMessageCount = 0;
            try
            {
                if (l_objEDBFolder != null)
                {
                    SysReader2CommanMethods l_objSupportMethod = new SysReader2CommanMethods();
                    scanObject l_objScanObject = new scanObject();
                    // Reset on every call so a previous folder's filter does not carry over; the
                    // process methods used by readFolderMessages read this field.
                    m_AttachFilter = null;
                    if (p_oGetParams != null)
                        m_AttachFilter = p_oGetParams.AttachFilter;

                    // The scan object built from the filter's item types replaces the one set by
                    // Scan on the shared state and stays in effect for later calls.
                    if (p_oGetParams != null && p_oGetParams.ObjectFilter != null)
                    {
                        l_objSupportMethod.GetScanObject(p_oGetParams.ObjectFilter.ObjChkItemType, ref l_objScanObject);
                        g_appVariables.m_oScanObject = l_objScanObject;
                    }
                    l_objSupportMethod = null;
                    if (g_appVariables.isStopEventRaised)
                        return l_uMessageCount;

                    // A loaded view table with no rows counts as not loaded and takes the
                    // row-by-row path.
                    if (l_objEDBFolder.m_dtabItems != null && l_objEDBFolder.m_dtabItems.Rows.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(l_objEDBFolder.strContainerClass))
                        {
                            l_uMessageCount = ProcessMsgItems(
                                                                    l_objEDBFolder.m_dtabItems,
                                                                    l_objEDBFolder.strMailboxId,
                                                                    l_objEDBFolder.strFolderID,
                                                                    p_oGetParams,
                                                                    p_iFolderType
                                                                );

                        }
                        else if (g_appVariables.m_oScanObject != null && g_appVariables.m_oScanObject.m_bMail)
                        {
                            l_uMessageCount = processMsgMail(
                                                                l_objEDBFolder.m_dtabItems,
                                                                l_objEDBFolder.strMailboxId,
                                                                l_objEDBFolder.strFolderID,
                                                                p_oGetParams
                                                                );
                        }
                    }
                    else
                    {
                        // INCREMENTAL mode switches EML generation on for the row-by-row path,
                        // where processMail and processCalendar check the flag.
                        if (p_oGetParams != null && p_oGetParams.EnumMode.Equals(Mode.INCREMENTAL))
                            g_appVariables.m_generateEmlFile = true;


                        ThreadParams l_objNewthreadParam = new ThreadParams(l_objEDBFolder);
                        if (p_oGetParams != null)
                            l_objNewthreadParam.objGetParams = p_oGetParams;

                        l_uMessageCount = readFolderMessages(l_objNewthreadParam);
                    }

                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return l_uMessageCount;
        }

        /// <summary>
        /// Re-reads an item's record from its table. The offset's table name maps to a root page
        /// number through m_hshTabNameMap, and that number to the loaded EdbTable through
        /// m_hshEDBTable. A fresh MsgParam is attached before the read. An unknown table name
        /// throws on the unboxing cast, which is logged, and nothing is read.
        /// </summary>
        private void getMessageFromOffset(EdbMessageOffset p_edbMsgOffset, string p_messageId)
        {
            try
            {
                if (g_appVariables.isStopEventRaised)
                    return;

                int l_i32Pgno = (int)g_appVariables.m_hshTabNameMap[p_edbMsgOffset.m_TableName];
                EdbTable l_objPgDecet = (EdbTable)g_appVariables.m_hshEDBTable[l_i32Pgno];
                MsgParam objmsgParam = new MsgParam();
                // The table object is shared across calls, so each read gets its own parameter
                // object assigned here first.
                l_objPgDecet.m_objParam = objmsgParam;
                
                if (l_objPgDecet != null)
                {
                    l_objPgDecet.getMessageFromOffset(p_edbMsgOffset);                   
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        #endregion

        /// <summary>
        /// Returns the version of the Reader
        /// </summary>
        public string GetReaderSubType()
        {
            // The same text Serialize writes as its first record.
            return "2007";
        }

        public Guid GetReaderGuid()
        {
            return m_ReaderGuid;
        }


        #region Scan
        /// <summary>
        /// Scan EDB file for Folders, Mailboxes, messages, Atachments. For scanning you need to assign the event
        /// to the corresponding suppoted events
        /// </summary>
        public bool Scan(ScanParams p_objScanParams)
        {
            // Parses the database and reports what it finds through events. Caller options (skip
            // system folders, thread count, item kinds, mode, scan type) go into g_appVariables
            // for the engine classes. The normal scan reads the table catalogue, the Mailbox and
            // Folders tables, then walks the folder trees without reading items; the advance scan
            // hands parsing to the helper, then reads every folder's items during the walk.
            // Returns false with no destination folder, after a failed advance scan, or on any
            // exception. The skip option is stored before the try, even when the scan returns
            // early.
            g_appVariables.m_SkipSystemFolder = p_objScanParams.m_bSkipSystemFolders;
            bool l_bScan = false;
            SysReader2CommanMethods l_objSupportMethod = null;
            TORTEZA.SysReader2Helper.scanObject l_objScanObject = null;
            try
            {
                ObjectHolder.m_objLogFile.Info("Scan->Start");
                if (string.IsNullOrEmpty(m_strDestFolderPath))
                    return false;

                // Reset first so a filter from an earlier Scan is not reused when this call
                // supplies none.
                m_AttachFilter = null;
                if (p_objScanParams.m_objGetParams != null)
                    m_AttachFilter = p_objScanParams.m_objGetParams.AttachFilter;

                g_appVariables.m_strEdbPath = m_strEdbPath;
                g_appVariables.m_totalNumThreads = p_objScanParams.m_iNumOfThreadsInPool;

                // The requested item kinds become a scanObject whose m_b flags gate each item-kind
                // event in the raisers and in readFolderMessages.
                l_objSupportMethod = new SysReader2CommanMethods();
                l_objScanObject = new TORTEZA.SysReader2Helper.scanObject();
                l_objSupportMethod.GetScanObject(p_objScanParams.m_ObjScanObjectList, ref l_objScanObject);
                g_appVariables.m_oScanObject = l_objScanObject;
                l_objSupportMethod = null;

                // INCREMENTAL mode turns on .eml and .ics writing for items read during the scan.
                if (p_objScanParams.m_objMode == Mode.INCREMENTAL)
                    g_appVariables.m_generateEmlFile = true;

                // Integer division by 1 GiB: a 12 GiB file gives 12 and is marked large, a 10.9
                // GiB file gives 10 and is not. For large files readFolderMessages clears each
                // folder's cached view table after reading it.
                if (!string.IsNullOrEmpty(g_appVariables.m_strEdbPath))
                {
                    FileInfo l_objFileInfo = new FileInfo(g_appVariables.m_strEdbPath);
                    long l_lFileLength = l_objFileInfo.Length / (1024 * 1024 * 1024);
                    if (l_lFileLength > 10)
                        g_appVariables.m_bIsLargeFile = true;
                }

                // Advance scan: while ProcessAdvanceScan runs, the helper's status updates reach
                // eGetPercentage through EdbEngine_UpdateScanStatus; after it succeeds the folder
                // walk reads each folder's items and reports 50 to 100 percent.
                if (p_objScanParams.m_objScanType == ScanType.ADVANCE)
                {
                    g_appVariables.m_bIsAdvanceScanInProgress = true;
                    g_appVariables.m_bIsAdvanceScan = true;
                    g_appVariables.m_objHelper.updateScanStatus += new EdbHelper.ScanStatusUpdateHandler(EdbEngine_UpdateScanStatus);


                    if (g_appVariables.m_objHelper.ProcessAdvanceScan() == true)
                    {
                        ObjectHolder.m_objLogFile.Info("Before folder operation in advance scan");

                        l_bScan = true;
                        // The store kind comes from g_appVariables as it stands after
                        // ProcessAdvanceScan; only the normal branch below sets isPublicFolderScan
                        // itself.
                        readMailboxFolders(g_appVariables.isPublicFolderScan, true, false,null);
                        if (eGetPercentage != null)
                            eGetPercentage(100);
                        GC.Collect();
                    }
                    else
                    {
                        l_bScan = false;
                    }

                    // Cleared when ProcessAdvanceScan returns either result; an exception skips
                    // this line and goes to the catch.
                    g_appVariables.m_bIsAdvanceScanInProgress = false;
                }
                else
                {
                    // The normal scan starts from the system catalogue table at a fixed root page.
                    // After reading it, m_hshTabNameMap and m_hshEDBTable are consulted to locate
                    // the Mailbox and Folders tables.
                    EdbTable l_objMSysObjectTab = new EdbTable(g_appVariables);
                    l_objMSysObjectTab.m_strTableName = "MSysObjects";
                    l_objMSysObjectTab.m_i32RootPgNo = 4;
                    l_objMSysObjectTab.ReadTable(true);

                    if (eGetPercentage != null)
                        eGetPercentage(40);

                    // A catalogue without a Mailbox table is treated as a public-folder store,
                    // represented by one EDBPublicFolder stored under key 0.
                    if (g_appVariables.m_hshTabNameMap.ContainsKey("Mailbox") == false)
                    {
                        g_appVariables.isPublicFolderScan = true;
                    }
                    else
                    {
                        g_appVariables.isPublicFolderScan = false;
                    }

                    // Only a public store gets the EDBPublicFolder entry; a private store leaves
                    // hshEDBPublicFolder as it was.
                    if (g_appVariables.isPublicFolderScan)
                    {
                        EDBPublicFolder l_objEDBPublicFolder = new EDBPublicFolder(g_appVariables);
                        g_appVariables.hshEDBPublicFolder[0] = l_objEDBPublicFolder;
                    }

                    if (!g_appVariables.isPublicFolderScan)
                    {
                        if (g_appVariables.m_hshTabNameMap.ContainsKey("Mailbox"))
                        {
                            int l_i32Pgno = (int)g_appVariables.m_hshTabNameMap["Mailbox"];
                            if (g_appVariables.m_hshEDBTable.ContainsKey(l_i32Pgno))
                            {
                                EdbTable l_objMailBoxTab = (EdbTable)g_appVariables.m_hshEDBTable[l_i32Pgno];
                                l_objMailBoxTab.ReadTable(true);
                            }
                        }
                        else
                        {
                            throw new EdbException(0xE0000033, "Could find Mailbox repository");
                        }

                        // An empty mailbox hash is only logged; the scan carries on to the Folders
                        // table.
                        if (g_appVariables.hshMailbox.Count == 0)
                        {
                            ObjectHolder.m_objLogFile.Info("No Mailboxes found");
                        }
                        else
                        {
                            ObjectHolder.m_objLogFile.Info(("Mailboxes " + g_appVariables.hshMailbox.Count.ToString()));
                        }
                    }

                    if (eGetPercentage != null)
                        eGetPercentage(60);

                    // The Folders table is required for both store kinds; without it an
                    // EdbException is thrown and the scan returns false.
                    if (g_appVariables.m_hshTabNameMap.ContainsKey("Folders"))
                    {
                        int l_i32Pgno = (int)g_appVariables.m_hshTabNameMap["Folders"];
                        if (g_appVariables.m_hshEDBTable.ContainsKey(l_i32Pgno))
                        {
                            EdbTable l_objFolderTab = (EdbTable)g_appVariables.m_hshEDBTable[l_i32Pgno];
                            l_objFolderTab.ReadTable(true);
                        }
                    }
                    else
                    {
                        throw new EdbException(0xE0000065, "Could find Folder repository");
                    }
                    // Walks folders only; on this path items are read later through GetFolderItems
                    // or the Get methods.
                    readMailboxFolders(g_appVariables.isPublicFolderScan, false, false,null);

                    if (eGetPercentage != null)
                        eGetPercentage(100);

                    l_bScan = true;
                }

            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                l_bScan = false;
            }
            return l_bScan;
        }

        /// <summary>
        /// Walks the folder tree of the public store or of the private mailboxes, raising
        /// eGetFolder per folder and, when p_isAdvanceScan is set, reading each folder's items
        /// right after its event. p_isDeserializeCall suppresses the mailbox event and, on a
        /// private store, limits the walk to the mailbox named by p_mailboxKey. A set stop flag
        /// returns before anything is done.
        /// </summary>
        public void readMailboxFolders(bool p_isPublicStore, bool p_isAdvanceScan, bool p_isDeserializeCall,string p_mailboxKey)
        {
            EDBPublicFolder l_objEDBPublicFolder = null;
            TORTEZA.SysMessagingItems.Mailbox l_mailBox = null;
            EdbFolder l_objEdbFolder = null;
            EdbFolder l_objEdbFolder1 = null;
            try
            {
                if (g_appVariables.isStopEventRaised)
                    return;

                // The total is computed before the walk so readFoldersForAdvanceScan has its
                // denominator ready from the first folder.
                if (p_isAdvanceScan)
                    getTotalFolderCount(p_isPublicStore);

                if (p_isPublicStore)
                {
                    try
                    {
                        l_objEDBPublicFolder = (EDBPublicFolder)g_appVariables.hshEDBPublicFolder[0];
                        if (l_objEDBPublicFolder != null)
                        {
                            if (g_appVariables.isStopEventRaised)
                                return;

                            // The public store's mailbox event is raised only on a scan, not on a
                            // re-walk from GetAllFolders.
                            if (p_isDeserializeCall == false)
                            {
                                if (eGetMailbox != null)
                                {
                                    l_mailBox = new TORTEZA.SysMessagingItems.Mailbox(
                                                                            new TORTEZA.SysMessagingItems.MailboxID(
                                                                                m_ReaderGuid.ToString(),
                                                                                l_objEDBPublicFolder.strPublicFolderId),
                                                                         l_objEDBPublicFolder.Name);
                                    l_mailBox.m_isPublicStore = true;
                                    eGetMailbox(l_mailBox);
                                }
                            }

                            // Both fixed top-level folder keys must exist; if either is missing
                            // the method logs and returns without raising any folder event.
                            if (l_objEDBPublicFolder.PublicFolders.Contains("0100000000000006") == false)
                            {
                                ObjectHolder.m_objLogFile.Info("IPM Folder not found.");
                                return;
                            }
                            if (l_objEDBPublicFolder.PublicFolders.Contains("0100000000000009") == false)
                            {
                                ObjectHolder.m_objLogFile.Info("NON_IPM Folder not found.");
                                return;
                            }

                            l_objEdbFolder = (EdbFolder)l_objEDBPublicFolder.PublicFolders["0100000000000006"];
                            // Root paths take the form \\StoreName\FolderName;
                            // addSubNodesForPublicFolders appends \ChildName for each level below.
                            l_objEdbFolder.FolderPath = "\\\\" + l_objEDBPublicFolder.Name + "\\" + l_objEdbFolder.strFolderName;
                            // A top-level public folder gets the store's own ID as its parent ID.
                            raiseFolderEvent(l_objEdbFolder, l_objEDBPublicFolder.strPublicFolderId, l_objEDBPublicFolder.Name, l_objEDBPublicFolder.strPublicFolderId);

                            // In advance mode a folder's items are read straight after its folder
                            // event and before its sub-folders are visited.
                            if (p_isAdvanceScan)
                                readFoldersForAdvanceScan(l_objEdbFolder);

                            addSubNodesForPublicFolders(l_objEdbFolder.FolderPath, ref l_objEdbFolder.alistSubFolderIds, l_objEdbFolder.strFolderID, ref l_objEDBPublicFolder, p_isAdvanceScan);


                            l_objEdbFolder1 = (EdbFolder)l_objEDBPublicFolder.PublicFolders["0100000000000009"];
                            l_objEdbFolder1.FolderPath = "\\\\" + l_objEDBPublicFolder.Name + "\\" + l_objEdbFolder1.strFolderName;
                            raiseFolderEvent(l_objEdbFolder1, l_objEDBPublicFolder.strPublicFolderId, l_objEDBPublicFolder.Name, l_objEDBPublicFolder.strPublicFolderId);

                            if (p_isAdvanceScan)
                                readFoldersForAdvanceScan(l_objEdbFolder1);

                            addSubNodesForPublicFolders(l_objEdbFolder1.FolderPath, ref l_objEdbFolder1.alistSubFolderIds, l_objEdbFolder1.strFolderID, ref l_objEDBPublicFolder, p_isAdvanceScan);

                        }
                    }
                    catch (Exception ex)
                    {
                        ObjectHolder.m_objLogFile.Error(ex.Message);
                        ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                    }
                }
                else
                {
                    // On a scan every mailbox is walked; a failure in one is logged inside
                    // readPrivateStoreMailbox and the loop moves on.
                    if (p_isDeserializeCall == false)
                    {
                        foreach (string key in g_appVariables.hshMailbox.Keys)
                        {
                            readPrivateStoreMailbox(key, p_isAdvanceScan, p_isDeserializeCall);

                        }

                    }
                    else
                    {
                        readPrivateStoreMailbox(p_mailboxKey, p_isAdvanceScan, p_isDeserializeCall);
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                l_objEDBPublicFolder = null;
                l_mailBox = null;
                l_objEdbFolder = null;
                l_objEdbFolder1 = null;
            }
        }

        /// <summary>
        /// Reports one private mailbox and walks its top-level folders. Mailbox names containing
        /// /o, which covers /ou, are neither reported nor walked. Folder paths use the name with a
        /// trailing NUL removed and surrounding spaces trimmed.
        /// </summary>
        private void readPrivateStoreMailbox(string key, bool p_isAdvanceScan, bool p_isDeserializeCall)
        {
            try
            {
                string l_strEmailBoxName;
                EdbMailbox l_objEdbMailBox = (EdbMailbox)g_appVariables.hshMailbox[key];

                if (g_appVariables.isStopEventRaised)
                    return;

                if (p_isDeserializeCall == false)
                {
                    if (eGetMailbox != null)
                    {
                        // The mailbox event is tested on the raw name, before the NUL removal and
                        // trimming below.
                        if (!l_objEdbMailBox.strMailBoxName.Contains("/o") &&
                                        !l_objEdbMailBox.strMailBoxName.Contains("/ou"))
                        {
                            TORTEZA.SysMessagingItems.Mailbox l_mailBox = new TORTEZA.SysMessagingItems.Mailbox(
                                                                             new TORTEZA.SysMessagingItems.MailboxID(m_ReaderGuid.ToString(), l_objEdbMailBox.strMailBoxId),
                                                                            l_objEdbMailBox.strMailBoxName);
                            eGetMailbox(l_mailBox);
                        }
                    }
                }


                // A name containing a NUL anywhere loses only its last character: Sales followed
                // by a NUL becomes Sales.
                if (l_objEdbMailBox.strMailBoxName.Contains("\0"))
                {
                    l_strEmailBoxName =
                        l_objEdbMailBox.strMailBoxName.Remove(l_objEdbMailBox.strMailBoxName.Length - 1);
                }
                else
                    l_strEmailBoxName = l_objEdbMailBox.strMailBoxName;

                // Trim runs after the NUL removal, so a name with trailing spaces before its NUL
                // still loses those spaces.
                l_strEmailBoxName = l_strEmailBoxName.Trim();

                // Top-level folders come from the mailbox's sub-folder ID list; IDs with no entry
                // in MailBoxFolders are skipped.
                if (!l_strEmailBoxName.Contains("/o") &&
                        !l_strEmailBoxName.Contains("/ou") && l_objEdbMailBox.alistSubFolderIds.Count != 0)
                    for (int i = 0; i < l_objEdbMailBox.alistSubFolderIds.Count; i++)
                    {
                        EdbFolder l_objEdbFolder = (EdbFolder)l_objEdbMailBox.MailBoxFolders[l_objEdbMailBox.alistSubFolderIds[i].ToString()];
                        if (l_objEdbFolder != null)
                        {
                            // A top-level folder gets the path \\Mailbox\Folder and the mailbox ID
                            // as its parent ID.
                            l_objEdbFolder.FolderPath = "\\\\" + l_strEmailBoxName + "\\" + l_objEdbFolder.strFolderName;
                            raiseFolderEvent(l_objEdbFolder, l_objEdbMailBox.strMailBoxId, l_objEdbMailBox.strMailBoxName, l_objEdbMailBox.strMailBoxId);

                            if (p_isAdvanceScan)
                                readFoldersForAdvanceScan(l_objEdbFolder);

                            addSubNodes(l_objEdbFolder.FolderPath, ref l_objEdbFolder.alistSubFolderIds, l_strEmailBoxName, l_objEdbFolder.strFolderID, ref l_objEdbMailBox, p_isAdvanceScan);
                        }
                    }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Counts the folders that the advance walk will visit, for the progress figure, using the
        /// counting overloads of addSubNodes and addSubNodesForPublicFolders. It raises no events
        /// and swallows every exception. A public store counts its two fixed roots plus all
        /// descendants; a private store counts each mailbox's top-level folders and their
        /// descendants.
        /// </summary>
        public void getTotalFolderCount(bool p_isPublicStore)
        {
            try
            {
                if (p_isPublicStore)
                {
                    try
                    {
                        EDBPublicFolder l_objEDBPublicFolder = (EDBPublicFolder)g_appVariables.hshEDBPublicFolder[0];
                        if (l_objEDBPublicFolder != null)
                        {
                            if (l_objEDBPublicFolder.PublicFolders.Contains("0100000000000006") == false)
                            {
                                return;
                            }
                            if (l_objEDBPublicFolder.PublicFolders.Contains("0100000000000009") == false)
                            {
                                return;
                            }

                            EdbFolder l_objEdbFolder = (EdbFolder)l_objEDBPublicFolder.PublicFolders["0100000000000006"];
                            EdbFolder l_objEdbFolder1 = (EdbFolder)l_objEDBPublicFolder.PublicFolders["0100000000000009"];

                            // One increment for each of the two fixed root folders.
                            m_totalFoldersInEDB++;

                            m_totalFoldersInEDB++;

                            addSubNodesForPublicFolders(ref l_objEdbFolder.alistSubFolderIds, ref l_objEDBPublicFolder);
                            addSubNodesForPublicFolders(ref l_objEdbFolder1.alistSubFolderIds, ref l_objEDBPublicFolder);

                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    foreach (string key in g_appVariables.hshMailbox.Keys)
                    {
                        if (g_appVariables.isStopEventRaised)
                            break;

                        EdbMailbox l_objEdbMailBox = (EdbMailbox)g_appVariables.hshMailbox[key];
                        try
                        {
                            if (l_objEdbMailBox.alistSubFolderIds.Count != 0)
                            {
                                for (int i = 0; i < l_objEdbMailBox.alistSubFolderIds.Count; i++)
                                {
                                    EdbFolder l_objEdbFolder = (EdbFolder)l_objEdbMailBox.MailBoxFolders[l_objEdbMailBox.alistSubFolderIds[i].ToString()];
                                    if (l_objEdbFolder != null)
                                    {
                                        m_totalFoldersInEDB++;
                                        addSubNodes(ref l_objEdbFolder.alistSubFolderIds, ref l_objEdbMailBox);
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Counting pass over public folders: adds one for each child present in the store and
        /// recurses into its sub-folders. Each child has its own try, so a failure skips only that
        /// child and its siblings are still counted.
        /// </summary>
        public void addSubNodesForPublicFolders(ref ArrayList p_alistSubNodeIds, ref EDBPublicFolder p_objMailbox)
        {
            for (int j = 0; j < p_alistSubNodeIds.Count; j++)
            {
                try
                {
                    if (g_appVariables.isStopEventRaised)
                        break;

                    if (p_objMailbox.PublicFolders.Contains(p_alistSubNodeIds[j].ToString()))
                    {
                        EdbFolder l_objEdbFolder = (EdbFolder)p_objMailbox.PublicFolders[p_alistSubNodeIds[j]];
                        if (l_objEdbFolder != null)
                        {
                            m_totalFoldersInEDB++;
                            if (l_objEdbFolder.alistSubFolderIds.Count != 0)
                            {
                                addSubNodesForPublicFolders(ref l_objEdbFolder.alistSubFolderIds, ref p_objMailbox);
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Counting pass over a private mailbox. The try wraps the whole loop, so an exception on
        /// one child ends counting at this level and its later siblings are not counted.
        /// </summary>
        public void addSubNodes(ref ArrayList p_alistSubNodeIds, ref EdbMailbox p_objMailbox)
        {
            try
            {
                for (int j = 0; j < p_alistSubNodeIds.Count; j++)
                {
                    if (g_appVariables.isStopEventRaised)
                        break;

                    if (p_objMailbox.MailBoxFolders.Contains(p_alistSubNodeIds[j].ToString()))
                    {
                        EdbFolder l_objEdbFolder = (EdbFolder)p_objMailbox.MailBoxFolders[p_alistSubNodeIds[j]];
                        if (l_objEdbFolder != null)
                        {
                            m_totalFoldersInEDB++;
                            if (l_objEdbFolder.alistSubFolderIds.Count != 0)
                            {
                                addSubNodes(ref l_objEdbFolder.alistSubFolderIds, ref p_objMailbox);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Event pass over public folders: sets each child's path to the parent's path plus its
        /// name, raises its folder event with the parent's ID, reads its items in advance mode,
        /// then recurses. Each child has its own try, so one failure does not stop its siblings.
        /// </summary>
        public void addSubNodesForPublicFolders(string p_currentFolderPath, ref ArrayList p_alistSubNodeIds, string p_parentFolderId, ref EDBPublicFolder p_objMailbox, bool p_isAdvanceScan)
        {
            for (int j = 0; j < p_alistSubNodeIds.Count; j++)
            {
                try
                {
                    if (g_appVariables.isStopEventRaised)
                        break;

                    if (p_objMailbox.PublicFolders.Contains(p_alistSubNodeIds[j].ToString()))
                    {
                        EdbFolder l_objEdbFolder = (EdbFolder)p_objMailbox.PublicFolders[p_alistSubNodeIds[j]];
                        if (l_objEdbFolder != null)
                        {
                            l_objEdbFolder.FolderPath = p_currentFolderPath + "\\" + l_objEdbFolder.strFolderName;
                            raiseFolderEvent(l_objEdbFolder, p_objMailbox.strPublicFolderId, p_objMailbox.Name, p_parentFolderId);

                            if (p_isAdvanceScan)
                                readFoldersForAdvanceScan(l_objEdbFolder);

                            if (l_objEdbFolder.alistSubFolderIds.Count != 0)
                            {
                                addSubNodesForPublicFolders(l_objEdbFolder.FolderPath, ref l_objEdbFolder.alistSubFolderIds, l_objEdbFolder.strFolderID, ref p_objMailbox, p_isAdvanceScan);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ObjectHolder.m_objLogFile.Error(ex.Message);
                    ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                }
            }
        }

        /// <summary>
        /// Event pass over a private mailbox, in the same order as the public version; the folder
        /// event uses the mailbox's own name, and mailBoxName is only passed down. One try around
        /// the loop means a failing child ends this level.
        /// </summary>
        public void addSubNodes(string p_currentFolderPath, ref ArrayList p_alistSubNodeIds, string mailBoxName, string p_parentFolderId, ref EdbMailbox p_objMailbox, bool p_isAdvanceScan)
        {
            try
            {
                for (int j = 0; j < p_alistSubNodeIds.Count; j++)
                {
                    if (g_appVariables.isStopEventRaised)
                        break;

                    if (p_objMailbox.MailBoxFolders.Contains(p_alistSubNodeIds[j].ToString()))
                    {
                        EdbFolder l_objEdbFolder = (EdbFolder)p_objMailbox.MailBoxFolders[p_alistSubNodeIds[j]];
                        if (l_objEdbFolder != null)
                        {
                            l_objEdbFolder.FolderPath = p_currentFolderPath + "\\" + l_objEdbFolder.strFolderName;
                            raiseFolderEvent(l_objEdbFolder, p_objMailbox.strMailBoxId, p_objMailbox.strMailBoxName, p_parentFolderId);

                            if (p_isAdvanceScan)
                                readFoldersForAdvanceScan(l_objEdbFolder);

                            if (l_objEdbFolder.alistSubFolderIds.Count != 0)
                            {
                                addSubNodes(l_objEdbFolder.FolderPath, ref l_objEdbFolder.alistSubFolderIds, mailBoxName, l_objEdbFolder.strFolderID, ref p_objMailbox, p_isAdvanceScan);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Reads every item of one folder during an advance scan, raises eFolderItemsCompletion
        /// with the item count and a folder type from the container class, then advances the
        /// progress.
        /// </summary>
        private void readFoldersForAdvanceScan(EdbFolder p_edbFolder)
        {
            ThreadParams l_objThreadParam = null;
            uint l_uMessageCount = 0;
            try
            {
                if (p_edbFolder != null)
                {
                    try
                    {

                        l_objThreadParam = new ThreadParams(p_edbFolder);
                        l_uMessageCount = readFolderMessages(l_objThreadParam);
                        TORTEZA.MailExaminerCommon.ClsFolderCompletion l_folderCompletion = new TORTEZA.MailExaminerCommon.ClsFolderCompletion();
                        l_folderCompletion.m_objFolderID = new TORTEZA.SysMessagingItems.FolderID(
                                                                                m_ReaderGuid.ToString(),
                                                                                p_edbFolder.strMailboxId,
                                                                                p_edbFolder.strFolderID
                                                                            );
                        l_folderCompletion.m_uiFolderItemsCnt = l_uMessageCount;
                        TORTEZA.SysMessagingItems.FolderID l_objFolderID = l_folderCompletion.m_objFolderID as TORTEZA.SysMessagingItems.FolderID;
                        // Here IPF.Note maps to EMAIL and any other class not listed, including an
                        // empty one, maps to ENHANCED, whereas raiseFolderEvent maps every
                        // unlisted class to EMAIL.
                        switch (p_edbFolder.strContainerClass)
                        {
                            case "IPF.Appointment":
                                l_objFolderID.m_FolderType = (int)TORTEZA.SysReader2Helper.enmFolder.CALENDAR;
                                break;
                            case "IPF.Contact":
                                l_objFolderID.m_FolderType = (int)TORTEZA.SysReader2Helper.enmFolder.CONTACT;
                                break;
                            case "IPF.Journal":
                                l_objFolderID.m_FolderType = (int)TORTEZA.SysReader2Helper.enmFolder.JOURNAL;
                                break;
                            case "IPF.StickyNote":
                                l_objFolderID.m_FolderType = (int)TORTEZA.SysReader2Helper.enmFolder.STICKY_NOTE;
                                break;
                            case "IPF.Task":
                                l_objFolderID.m_FolderType = (int)TORTEZA.SysReader2Helper.enmFolder.TASK;
                                break;
                            case "IPF.Note":
                                l_objFolderID.m_FolderType = (int)TORTEZA.SysReader2Helper.enmFolder.EMAIL;
                                break;
                            default:
                                l_objFolderID.m_FolderType = (int)TORTEZA.SysReader2Helper.enmFolder.ENHANCED;
                                break;
                        }
                        if (eFolderItemsCompletion != null)
                        {
                            eFolderItemsCompletion(l_folderCompletion);
                        }

                        // Incremental for Percentage
                        m_currentFolderCountInEDB++;
                        // Progress runs from 50 to 100 across folders: with 10 folders counted,
                        // the third finished gives 3 * 50 / 10 = 15 and reports 65. Integer
                        // division rounds down, so with 3 folders the first reports 50 + 16 = 66.
                        int l_intPercentage = (m_currentFolderCountInEDB * 50) / m_totalFoldersInEDB;
                        if (eGetPercentage != null)
                            eGetPercentage(50 + l_intPercentage);
                    }
                    catch (Exception ex)
                    {
                        ObjectHolder.m_objLogFile.Error(ex.Message);
                        ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                l_objThreadParam = null;
            }
        }

        /// <summary>
        /// Builds the Folder object for eGetFolder: its ID carries this reader's GUID, the mailbox
        /// ID and folder ID, and it holds the mailbox name, parent ID, folder name and system flag.
        /// The folder type is set on both the Folder and its ID. Nothing is built when the stop
        /// flag is set or no one subscribes.
        /// </summary>
        private void raiseFolderEvent(EdbFolder p_edbFolder, string p_mailboxID, string p_mailboxName, string p_parentFolderId)
        {
            TORTEZA.SysMessagingItems.Folder l_objFolderItem = null;
            try
            {
                if (g_appVariables.isStopEventRaised)
                    return;

                if (eGetFolder != null)
                {

                    l_objFolderItem = new TORTEZA.SysMessagingItems.Folder(
                                                            new TORTEZA.SysMessagingItems.FolderID(
                                                                m_ReaderGuid.ToString(),
                                                                p_mailboxID,
                                                                p_edbFolder.strFolderID),
                                                            p_mailboxName,
                                                            p_parentFolderId,
                                                            p_edbFolder.strFolderName,
                                                            p_edbFolder.IsSystemFolder
                                                          );

                    l_objFolderItem.m_folderPath = p_edbFolder.FolderPath;

                    switch (p_edbFolder.strContainerClass)
                    {
                        case "IPF.Appointment":
                            // enmFolder values are cast to FolderType by number, so each member
                            // used here must have the same numeric value in both enums.
                            l_objFolderItem.m_FolderType = (TORTEZA.SysMessagingItems.FolderType)
                                                                enmFolder.CALENDAR;
                            l_objFolderItem.m_objFolderID.m_FolderType = (int)enmFolder.CALENDAR;
                            break;
                        case "IPF.Contact":
                            l_objFolderItem.m_FolderType = (TORTEZA.SysMessagingItems.FolderType)
                                                                enmFolder.CONTACT;
                            l_objFolderItem.m_objFolderID.m_FolderType = (int)enmFolder.CONTACT;
                            break;
                        case "IPF.Journal":
                            l_objFolderItem.m_FolderType = (TORTEZA.SysMessagingItems.FolderType)
                                                                enmFolder.JOURNAL;
                            l_objFolderItem.m_objFolderID.m_FolderType = (int)enmFolder.JOURNAL;
                            break;
                        case "IPF.StickyNote":
                            l_objFolderItem.m_FolderType = (TORTEZA.SysMessagingItems.FolderType)
                                                                enmFolder.STICKY_NOTE;
                            l_objFolderItem.m_objFolderID.m_FolderType = (int)enmFolder.STICKY_NOTE;
                            break;
                        case "IPF.Task":
                            l_objFolderItem.m_FolderType = (TORTEZA.SysMessagingItems.FolderType)enmFolder.TASK;
                            l_objFolderItem.m_objFolderID.m_FolderType = (int)enmFolder.TASK;
                            break;
                        default:
                            l_objFolderItem.m_FolderType = (TORTEZA.SysMessagingItems.FolderType)
                                                                enmFolder.EMAIL;
                            l_objFolderItem.m_objFolderID.m_FolderType = (int)enmFolder.EMAIL;
                            break;
                    }

                    eGetFolder(l_objFolderItem);
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                l_objFolderItem = null;
            }
        }

        /// <summary>
        /// Forwards a folder object unchanged to eGetFolder, logging any exception thrown by the
        /// subscriber.
        /// </summary>
        private void f_objFolderTab_eGetFolder(object p_obj)
        {
            try
            {
                if (eGetFolder != null)
                    eGetFolder(p_obj);
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
        }

        /// <summary>
        /// Forwards a mailbox object unchanged to eGetMailbox, dropping it once the stop flag is
        /// set.
        /// </summary>
        private void f_objMailboxTab_eGetMailbox(object p_obj)
        {
            try
            {
                if (g_appVariables.isStopEventRaised)
                    return;

                if (eGetMailbox != null)
                    eGetMailbox(p_obj);
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
        }


        /// <summary>
        /// Receives the helper's status during ProcessAdvanceScan and forwards it as a percentage;
        /// any exception thrown by the subscriber is ignored so it cannot disturb the scan.
        /// </summary>
        internal void EdbEngine_UpdateScanStatus(int p_intPer)
        {
            try
            {
                if (eGetPercentage != null)
                    eGetPercentage(p_intPer);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stamps a scanned journal with a full JournalID (reader GUID, mailbox, folder, item) and
        /// its folder path, sets the folder type on that ID from the container class, and raises
        /// eventJournalFound only when the scan object asks for journals. With no subscriber the
        /// item is left unstamped.
        /// </summary>
        private void raiseJournalEvent(string p_mailboxID, string p_folderId, string p_messageID, TORTEZA.SysMessagingItems.JournalItem p_JournalItem, string p_folderPath, string p_containerClass)
        {
            try
            {
                if (g_appVariables.isStopEventRaised)
                    return;

                if (eventJournalFound != null)
                {
                    p_JournalItem.Journal_ID = new TORTEZA.SysMessagingItems.JournalID(m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_JournalItem.FolderPath = p_folderPath;
                    TORTEZA.SysMessagingItems.FolderID l_objFolderID = p_JournalItem.Journal_ID.m_objFolderID;
                    SetFolderTypeInFolderID(ref  l_objFolderID, p_containerClass);

                    if (g_appVariables.m_oScanObject != null && g_appVariables.m_oScanObject.m_bJournal)
                        if (eventJournalFound != null)
                            eventJournalFound(p_JournalItem);
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Same steps as raiseJournalEvent for notes, gated by the scan object's note flag and
        /// raising eventNoteFound.
        /// </summary>
        private void raiseNoteEvent(string p_mailboxID, string p_folderId, string p_messageID, TORTEZA.SysMessagingItems.NoteItem p_NoteItem, string p_folderPath, string p_containerClass)
        {
            try
            {
                if (g_appVariables.isStopEventRaised)
                    return;

                if (eventNoteFound != null)
                {
                    p_NoteItem.Note_ID = new TORTEZA.SysMessagingItems.NoteID(m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_NoteItem.FolderPath = p_folderPath;
                    TORTEZA.SysMessagingItems.FolderID l_objFolderID = p_NoteItem.Note_ID.m_objFolderID;
                    SetFolderTypeInFolderID(ref  l_objFolderID, p_containerClass);

                    if (g_appVariables.m_oScanObject != null && g_appVariables.m_oScanObject.m_bNote)
                        if (eventNoteFound != null)
                            eventNoteFound(p_NoteItem);
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Same steps as raiseJournalEvent for tasks, gated by the task flag and raising
        /// eventTaskFound.
        /// </summary>
        private void raiseTaskEvent(string p_mailboxID, string p_folderId, string p_messageID, TORTEZA.SysMessagingItems.TaskItem p_TaskItem, string p_folderPath, string p_containerClass)
        {
            try
            {
                if (g_appVariables.isStopEventRaised)
                    return;

                if (eventTaskFound != null)
                {
                    p_TaskItem.Task_ID = new TORTEZA.SysMessagingItems.TaskID(m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_TaskItem.FolderPath = p_folderPath;
                    TORTEZA.SysMessagingItems.FolderID l_objFolderID = p_TaskItem.Task_ID.m_objFolderID;
                    SetFolderTypeInFolderID(ref  l_objFolderID, p_containerClass);

                    if (g_appVariables.m_oScanObject != null && g_appVariables.m_oScanObject.m_bTask)
                        if (eventTaskFound != null)
                            eventTaskFound(p_TaskItem);
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Same steps as raiseJournalEvent for appointments, gated by the calendar flag and raising
        /// eventCalendarFound.
        /// </summary>
        private void raiseCalendarEvent(string p_mailboxID, string p_folderId, string p_messageID, TORTEZA.SysMessagingItems.AppointmentItem p_CalItem, string p_folderPath, string p_containerClass)
        {
            try
            {
                if (g_appVariables.isStopEventRaised)
                    return;

                if (eventCalendarFound != null)
                {
                    p_CalItem.Appointment_ID = new TORTEZA.SysMessagingItems.AppointmentID(m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_CalItem.FolderPath = p_folderPath;
                    TORTEZA.SysMessagingItems.FolderID l_objFolderID = p_CalItem.Appointment_ID.m_objFolderID;
                    SetFolderTypeInFolderID(ref  l_objFolderID, p_containerClass);

                    if (g_appVariables.m_oScanObject != null && g_appVariables.m_oScanObject.m_bCalendar)
                        if (eventCalendarFound != null)
                            eventCalendarFound(p_CalItem);
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Same steps as raiseJournalEvent for contacts, gated by the contact flag; the path goes
        /// into FoldePath.
        /// </summary>
        private void raiseContactEvent(string p_mailboxID, string p_folderId, string p_messageID, TORTEZA.SysMessagingItems.ContactItem p_ContactItem, string p_folderPath, string p_containerClass)
        {
            try
            {
                if (g_appVariables.isStopEventRaised)
                    return;

                if (eventContactFound != null)
                {
                    p_ContactItem.Contact_ID = new TORTEZA.SysMessagingItems.ContactID(m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_ContactItem.FoldePath = p_folderPath;
                    TORTEZA.SysMessagingItems.FolderID l_objFolderID = p_ContactItem.Contact_ID.m_objFolderID;
                    SetFolderTypeInFolderID(ref  l_objFolderID, p_containerClass);

                    if (g_appVariables.m_oScanObject != null && g_appVariables.m_oScanObject.m_bContact)
                        if (eventContactFound != null)
                            eventContactFound(p_ContactItem);
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Same steps as raiseJournalEvent for distribution lists, gated by the distribution list
        /// flag and raising eventDistListFound.
        /// </summary>
        void raiseDistListEvent(string p_mailboxID, string p_folderId, string p_messageID, TORTEZA.SysMessagingItems.DistListItem p_ContactItem, string p_folderPath, string p_containerClass)
        {
            try
            {
                if (g_appVariables.isStopEventRaised)
                    return;

                if (eventDistListFound != null)
                {
                    p_ContactItem.DistList_ID = new TORTEZA.SysMessagingItems.DistributionListID(m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_ContactItem.FolderPath = p_folderPath;
                    TORTEZA.SysMessagingItems.FolderID l_objFolderID = p_ContactItem.DistList_ID.m_objFolderID;
                    SetFolderTypeInFolderID(ref  l_objFolderID, p_containerClass);

                    if (g_appVariables.m_oScanObject != null && g_appVariables.m_oScanObject.m_bDistList)
                        if (eventDistListFound != null)
                            eventDistListFound(p_ContactItem);
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }


        /// <summary>
        /// Last step for a scanned mail: writes the .eml when EML generation is on, stamps MailID,
        /// EML path and folder path, sets the folder type, computes MD5, and raises eGetMail if the
        /// scan object includes mail. With an active email filter the mail is raised only if
        /// applyFilter passes.
        /// </summary>
        private void raiseEmailEvent(string p_mailboxID, string p_folderId, string p_messageID, TORTEZA.SysMessagingItems.Mail p_emailItem, string p_emlFilePath, string p_folderPath, string p_containerClass, TORTEZA.MailExaminerCommon.GetParams p_objGetParams)
        {
            TORTEZA.MessagingHelper.MailManipulator l_objCommonMailOps = null;
            SysReader2CommanMethods l_objSupportMethod = null;
            bool l_bCheckApplyFilter = false;
            try
            {
                if (g_appVariables.isStopEventRaised)
                    return;

                if (p_emailItem != null)
                {
                    // With generation off, processMail passes an empty path, and that empty path
                    // is still stored on the mail below.
                    if (g_appVariables.m_generateEmlFile)
                    {
                        TORTEZA.MessagingHelper.MailManipulator l_objMailMan = new TORTEZA.MessagingHelper.MailManipulator();
                        if (p_emailItem != null)
                        {
                            l_objMailMan.convertEmailItemToEml(ref p_emailItem, p_emlFilePath, m_strDestFolderPath);
                        }
                    }

                    // The ID is built from the folder the row came from, so it matches the IDs
                    // readMail later accepts.
                    p_emailItem.m_objMailID = new TORTEZA.SysMessagingItems.MailID(m_ReaderGuid.ToString(), p_mailboxID, p_folderId, p_messageID);
                    p_emailItem.m_strEMLFilePath = p_emlFilePath;
                    p_emailItem.m_strFolderPath = p_folderPath;

                    // The folder type is set on the folder ID reached through m_objMail_ID, from
                    // the same container class the other raisers use.
                    TORTEZA.SysMessagingItems.FolderID l_objFolderID = p_emailItem.m_objMail_ID.m_objFolderID;
                    SetFolderTypeInFolderID(ref l_objFolderID, p_containerClass);

                    l_objCommonMailOps = new TORTEZA.MessagingHelper.MailManipulator();
                    if (p_emailItem != null)
                        p_emailItem.MD5 = l_objCommonMailOps.GetMD5Value(p_emailItem);

                    l_objCommonMailOps = null;

                    if (g_appVariables.m_oScanObject != null && g_appVariables.m_oScanObject.m_bMail)
                    {
                        try
                        {
                            // The filtered branch returns once it has decided, so the unfiltered
                            // raise below runs only when no email filter is active.
                            if (p_emailItem != null && p_objGetParams != null && p_objGetParams.ObjectFilter != null
                                    && p_objGetParams.ObjectFilter.bIsEmailFilter)
                            {
                                l_objSupportMethod = new SysReader2CommanMethods();
                                l_objSupportMethod.applyFilter(ref l_bCheckApplyFilter, p_objGetParams, p_emailItem, MailItemType.EMAIL);
                                if (l_bCheckApplyFilter)
                                {
                                    if (eGetMail != null)
                                        eGetMail(p_emailItem);
                                }
                                return;
                            }

                            if (eGetMail != null)
                                eGetMail(p_emailItem);
                        }
                        catch (Exception ex)
                        {
                            ObjectHolder.m_objLogFile.Error(ex.Message + "[GetMail:ApplyFilter]");
                            ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                        }
                        finally
                        {
                            l_objSupportMethod = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Maps a container class to enmFolder: IPF.Appointment, IPF.Contact, IPF.Journal,
        /// IPF.StickyNote and IPF.Task get their own types, and every other value, including
        /// IPF.Note and null, becomes EMAIL, since a switch on a null string takes the default
        /// branch.
        /// </summary>
        private static void SetFolderTypeInFolderID(ref TORTEZA.SysMessagingItems.FolderID p_objFolderID, string p_containerClass)
        {
            try
            {
                switch (p_containerClass)
                {
                    case "IPF.Appointment":
                        p_objFolderID.m_FolderType = (int)TORTEZA.SysReader2Helper.enmFolder.CALENDAR;
                        break;
                    case "IPF.Contact":
                        p_objFolderID.m_FolderType = (int)TORTEZA.SysReader2Helper.enmFolder.CONTACT;
                        break;
                    case "IPF.Journal":
                        p_objFolderID.m_FolderType = (int)TORTEZA.SysReader2Helper.enmFolder.JOURNAL;
                        break;
                    case "IPF.StickyNote":
                        p_objFolderID.m_FolderType = (int)TORTEZA.SysReader2Helper.enmFolder.STICKY_NOTE;
                        break;
                    case "IPF.Task":
                        p_objFolderID.m_FolderType = (int)TORTEZA.SysReader2Helper.enmFolder.TASK;
                        break;
                    default:
                        p_objFolderID.m_FolderType = (int)TORTEZA.SysReader2Helper.enmFolder.EMAIL;
                        break;
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Row-by-row item pass over one folder. GetFolderItems returns the item table, column 0
        /// holds the item ID, and the folder's container class picks the process method for each
        /// row, provided the scan object enables that kind. Rows with an empty ID are skipped and a
        /// failing row is logged and passed over. Returns how many items were reported.
        /// </summary>
        private uint readFolderMessages(Object p_threadDataObject)
        {
            uint l_counter = 0;

            ObjectHolder.m_objLogFile.Info("enter  readFolderMessages");

            // The argument must be a ThreadParams; objGetParams on it is null unless getFolder set
            // it, so mail filtering applies only on that path.
            ThreadParams l_threadObject = (ThreadParams)p_threadDataObject;
            EdbFolder l_objEDBFolder = l_threadObject.edbFolder;
            TORTEZA.MailExaminerCommon.GetParams l_objGetParams = l_threadObject.objGetParams;

            if (l_objEDBFolder != null)
            {
                if (g_appVariables.isStopEventRaised)
                    return l_counter;

                DataTable l_dtMessages = l_objEDBFolder.GetFolderItems();
                // A null table reads nothing, but the large-file clean-up below still runs.
                if (l_dtMessages != null && l_dtMessages.Rows != null)
                {
                    ObjectHolder.m_objLogFile.Info("Total Mails in Folder " + l_dtMessages.Rows.Count);
                    bool l_blnStatus = false;

                    foreach (DataRow l_row in l_dtMessages.Rows)
                    {
                        l_blnStatus = false;
                        try
                        {
                            // The stop check is per row, so a stop ends the pass after the current
                            // item.
                            if (g_appVariables.isStopEventRaised)
                                break;

                            object[] l_array = l_row.ItemArray;

                            string l_sType = l_array[4].ToString();

                            if (l_array[0] != null && string.IsNullOrEmpty(l_array[0].ToString()) == false)
                            {
                                // A known container class sends every row to that kind whatever
                                // the row holds; an unlisted class such as IPF.Configuration skips
                                // every row, and an empty class treats every row as mail.
                                if (!String.IsNullOrEmpty(l_objEDBFolder.strContainerClass))
                                {
                                    switch (l_objEDBFolder.strContainerClass)
                                    {
                                        // The item is counted only when its process method returns
                                        // true.
                                        case "IPF.Note": // Email
                                            if (g_appVariables.m_oScanObject == null ||
                                                    g_appVariables.m_oScanObject.m_bMail == false)
                                                break;

                                            l_blnStatus = processMail(l_objEDBFolder, l_array, l_objGetParams);
                                            if (l_blnStatus == false)
                                                break;
                                            l_counter++;

                                            break;
                                        case "IPF.Appointment": // Calendar
                                            if (g_appVariables.m_oScanObject == null ||
                                                    g_appVariables.m_oScanObject.m_bCalendar == false)
                                                break;
                                            l_blnStatus = processCalendar(l_objEDBFolder, l_array);
                                            if (l_blnStatus == false)
                                                break;

                                            l_counter++;
                                            break;

                                        case "IPF.Contact": // Contact
                                            if (g_appVariables.m_oScanObject == null ||
                                                    g_appVariables.m_oScanObject.m_bContact == false)
                                                break;

                                            l_blnStatus = processContact(l_objEDBFolder, l_array);
                                            if (l_blnStatus == false)
                                                break;
                                            l_counter++;
                                            break;
                                        case "IPF.StickyNote": // StickyNote
                                            if (g_appVariables.m_oScanObject == null ||
                                                    g_appVariables.m_oScanObject.m_bNote == false)
                                                break;

                                            l_blnStatus = processStickyNote(l_objEDBFolder, l_array);
                                            if (l_blnStatus == false)
                                                break;
                                            l_counter++;
                                            break;
                                        case "IPF.Journal": // Journal
                                            if (g_appVariables.m_oScanObject == null ||
                                                    g_appVariables.m_oScanObject.m_bJournal == false)
                                                break;

                                            l_blnStatus = processJournal(l_objEDBFolder, l_array);
                                            if (l_blnStatus == false)
                                                break;
                                            l_counter++;
                                            break;
                                        case "IPF.Task": // Task
                                            if (g_appVariables.m_oScanObject == null ||
                                                    g_appVariables.m_oScanObject.m_bTask == false)
                                                break;

                                            l_blnStatus = processTask(l_objEDBFolder, l_array);
                                            if (l_blnStatus == false)
                                                break;
                                            l_counter++;
                                            break;
                                        default:
                                            break;
                                    }
                                }
                                else
                                {
                                    // No container class: each row is tried as mail, but only when
                                    // the scan object enables mail.
                                    if (g_appVariables.m_oScanObject != null &&
                                            g_appVariables.m_oScanObject.m_bMail == true)
                                    {
                                        l_blnStatus = processMail(l_objEDBFolder, l_array, l_objGetParams);
                                        if (l_blnStatus == true)
                                            l_counter++;
                                    }
                                }
                            }
                            l_array = null;
                        }
                        catch (Exception ex)
                        {
                            ObjectHolder.m_objLogFile.Error(ex.Message);
                            ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                        }
                    }
                }
                // For large files the folder's cached view table is emptied and released after the
                // pass; for smaller files it stays on the folder for later ID-based reads.
                if (g_appVariables.m_bIsLargeFile)
                    if (l_objEDBFolder.m_dtabItems != null)
                    {
                        l_objEDBFolder.m_dtabItems.Rows.Clear();
                        l_objEDBFolder.m_dtabItems = null;
                    }
            }
            ObjectHolder.m_objLogFile.Info("leave  readFolderMessages");
            return l_counter;
        }

        /// <summary>
        /// Builds a journal from a row with GetJournal and, on success, resolves embedded
        /// attachments, raises attachment events with the scan's filter, then the item event.
        /// Returns false when GetJournal fails, the stop flag is set between steps, or an error is
        /// logged.
        /// </summary>
        private bool processJournal(EdbFolder p_edbFolder, object[] p_itemArray)
        {
            bool l_blnStatus = false;

            TORTEZA.SysMessagingItems.GenericMessageItem l_objGenericMessageItem = null;
            EdbMessageOffset l_objEdbMessageOffset = null;
            ArrayList l_listAttachmentOffsets = null;

            try
            {
                if (p_edbFolder.GetJournal(p_itemArray, out l_objGenericMessageItem,
                                                    out l_objEdbMessageOffset,
                                                    out l_listAttachmentOffsets))
                {
                    if (g_appVariables.isStopEventRaised)
                        return false;

                    // Must come before the attachment raiser, which reads the embedded offsets
                    // this call records.
                    if (l_objGenericMessageItem != null)
                        checkEmbededAttachment(ref l_objGenericMessageItem);

                    if (l_listAttachmentOffsets != null)
                    {
                        raiseAttachmentEventObj(l_objGenericMessageItem,
                                                p_edbFolder.strMailboxId,
                                                p_edbFolder.strFolderID,
                                                p_itemArray[0].ToString(),
                                                l_listAttachmentOffsets,
                                                TORTEZA.SysMessagingItems.IPMClassType.JOURNAL,
                                                m_AttachFilter);
                    }

                    if (g_appVariables.isStopEventRaised)
                        return false;

                    // Non-mail kinds get no EML path; raiseGenericMsgEvent also records the item's
                    // offset for later ID-based reads.
                    raiseGenericMsgEvent(p_edbFolder, p_itemArray,
                                        string.Empty,
                                        l_objGenericMessageItem,
                                        l_objEdbMessageOffset, null);

                    l_blnStatus = true;
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return l_blnStatus;
        }

        /// <summary>
        /// Same steps as processJournal for notes, built with GetNote and tagged STICKY_NOTE.
        /// </summary>
        private bool processStickyNote(EdbFolder p_edbFolder, object[] p_itemArray)
        {
            bool l_blnStatus = false;

            TORTEZA.SysMessagingItems.GenericMessageItem l_objGenericMessageItem = null;
            EdbMessageOffset l_objEdbMessageOffset = null;
            ArrayList l_listAttachmentOffsets = null;

            try
            {
                if (p_edbFolder.GetNote(p_itemArray, out l_objGenericMessageItem,
                                                    out l_objEdbMessageOffset,
                                                    out l_listAttachmentOffsets))
                {
                    if (g_appVariables.isStopEventRaised)
                        return false;

                    if (l_objGenericMessageItem != null)
                        checkEmbededAttachment(ref l_objGenericMessageItem);

                    if (l_listAttachmentOffsets != null)
                    {
                        raiseAttachmentEventObj(l_objGenericMessageItem,
                                                p_edbFolder.strMailboxId,
                                                p_edbFolder.strFolderID,
                                                p_itemArray[0].ToString(),
                                                l_listAttachmentOffsets,
                                                TORTEZA.SysMessagingItems.IPMClassType.STICKY_NOTE,
                                                m_AttachFilter);
                    }

                    if (g_appVariables.isStopEventRaised)
                        return false;

                    raiseGenericMsgEvent(p_edbFolder, p_itemArray, string.Empty, l_objGenericMessageItem, l_objEdbMessageOffset, null);
                    l_blnStatus = true;
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return l_blnStatus;
        }

        /// <summary>
        /// Same steps as processJournal for tasks, built with GetTask and tagged TASK.
        /// </summary>
        private bool processTask(EdbFolder p_edbFolder, object[] p_itemArray)
        {
            bool l_blnStatus = false;

            TORTEZA.SysMessagingItems.GenericMessageItem l_objGenericMessageItem = null;
            EdbMessageOffset l_objEdbMessageOffset = null;
            ArrayList l_listAttachmentOffsets = null;

            try
            {
                if (p_edbFolder.GetTask(p_itemArray, out l_objGenericMessageItem,
                                                    out l_objEdbMessageOffset,
                                                    out l_listAttachmentOffsets))
                {
                    if (g_appVariables.isStopEventRaised)
                        return false;

                    if (l_objGenericMessageItem != null)
                        checkEmbededAttachment(ref l_objGenericMessageItem);

                    if (l_listAttachmentOffsets != null)
                    {
                        raiseAttachmentEventObj(l_objGenericMessageItem,
                                                p_edbFolder.strMailboxId,
                                                p_edbFolder.strFolderID,
                                                p_itemArray[0].ToString(),
                                                l_listAttachmentOffsets,
                                                TORTEZA.SysMessagingItems.IPMClassType.TASK,
                                                m_AttachFilter);
                    }

                    if (g_appVariables.isStopEventRaised)
                        return false;

                    raiseGenericMsgEvent(p_edbFolder, p_itemArray, string.Empty, l_objGenericMessageItem, l_objEdbMessageOffset, null);
                    l_blnStatus = true;
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return l_blnStatus;
        }

        /// <summary>
        /// Same steps as processJournal for appointments, built with GetCalendar and tagged
        /// MEETING, with an .ics file written when EML generation is on.
        /// </summary>
        private bool processCalendar(EdbFolder p_edbFolder, object[] p_itemArray)
        {
            bool l_blnStatus = false;

            TORTEZA.SysMessagingItems.GenericMessageItem l_objGenericMessageItem = null;
            EdbMessageOffset l_objEdbMessageOffset = null;
            ArrayList l_listAttachmentOffsets = null;

            try
            {
                if (p_edbFolder.GetCalendar(p_itemArray, out l_objGenericMessageItem,
                                                    out l_objEdbMessageOffset,
                                                    out l_listAttachmentOffsets))
                {
                    if (g_appVariables.isStopEventRaised)
                        return false;

                    // Cast before checkEmbededAttachment, which changes the item in place through
                    // its attachments, so this reference stays valid.
                    TORTEZA.SysMessagingItems.AppointmentItem l_objCalendar = l_objGenericMessageItem as TORTEZA.SysMessagingItems.AppointmentItem;

                    if (l_objGenericMessageItem != null)
                        checkEmbededAttachment(ref l_objGenericMessageItem);

                    // The .ics file follows the same flag as .eml writing, set for INCREMENTAL
                    // scans and for getFolder in INCREMENTAL mode.
                    if (g_appVariables.m_generateEmlFile)
                    {
                        SysReader2CommanMethods l_objSuportMethod = new SysReader2CommanMethods();
                        l_objSuportMethod.CreateIcsFile(ref l_objCalendar, m_strDestFolderPath);
                        l_objSuportMethod = null;
                    }

                    if (l_listAttachmentOffsets != null)
                    {
                        raiseAttachmentEventObj(l_objGenericMessageItem,
                                                p_edbFolder.strMailboxId,
                                                p_edbFolder.strFolderID,
                                                p_itemArray[0].ToString(),
                                                l_listAttachmentOffsets,
                                                TORTEZA.SysMessagingItems.IPMClassType.MEETING,
                                                m_AttachFilter);
                    }

                    if (g_appVariables.isStopEventRaised)
                        return false;

                    raiseGenericMsgEvent(p_edbFolder, p_itemArray, string.Empty, l_objGenericMessageItem, l_objEdbMessageOffset, null);
                    l_blnStatus = true;
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return l_blnStatus;
        }

        /// <summary>
        /// Same steps as processJournal for contacts, built with GetContact and tagged CONTACT.
        /// </summary>
        private bool processContact(EdbFolder p_edbFolder, object[] p_itemArray)
        {
            bool l_blnStatus = false;

            TORTEZA.SysMessagingItems.GenericMessageItem l_objGenericMessageItem = null;
            EdbMessageOffset l_objEdbMessageOffset = null;
            ArrayList l_listAttachmentOffsets = null;

            try
            {
                if (p_edbFolder.GetContact(p_itemArray, out l_objGenericMessageItem,
                                                    out l_objEdbMessageOffset,
                                                    out l_listAttachmentOffsets))
                {
                    if (g_appVariables.isStopEventRaised)
                        return false;

                    if (l_objGenericMessageItem != null)
                        checkEmbededAttachment(ref l_objGenericMessageItem);

                    if (l_listAttachmentOffsets != null)
                    {
                        raiseAttachmentEventObj(l_objGenericMessageItem,
                                                p_edbFolder.strMailboxId,
                                                p_edbFolder.strFolderID,
                                                p_itemArray[0].ToString(),
                                                l_listAttachmentOffsets,
                                                TORTEZA.SysMessagingItems.IPMClassType.CONTACT,
                                                m_AttachFilter);
                    }

                    if (g_appVariables.isStopEventRaised)
                        return false;

                    raiseGenericMsgEvent(p_edbFolder, p_itemArray, string.Empty, l_objGenericMessageItem, l_objEdbMessageOffset, null);
                    l_blnStatus = true;
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return l_blnStatus;
        }

        /// <summary>
        /// Scan-path mail builder: GetMessageAsObject builds the mail from the row, then embedded
        /// attachments, email attachment events and the generic event follow. The EML path is built
        /// only when EML generation is on, otherwise an empty path is passed along. Any exception
        /// returns false without being logged.
        /// </summary>
        private bool processMail(EdbFolder p_edbFolder, object[] p_itemArray, TORTEZA.MailExaminerCommon.GetParams p_objGetParams)
        {
            string l_sEmlFilePath = string.Empty;
            TORTEZA.SysMessagingItems.GenericMessageItem l_objGenericMessageItem = null;
            EdbMessageOffset l_objEdbMessageOffset = null;
            ArrayList l_listAttachmentOffsets = null;
            bool l_blnStatus = false;
            ObjectHolder.m_objLogFile.Info("IN process Mails ");
            try
            {
                if (p_edbFolder.GetMessageAsObject(p_itemArray, true,
                                                    out l_objGenericMessageItem,
                                                    out l_objEdbMessageOffset,
                                                    out l_listAttachmentOffsets) == true)
                {
                    ObjectHolder.m_objLogFile.Info("Mail Object found successfully ");
                    if (l_objGenericMessageItem != null)
                    {
                        // Same path pattern as readMail, with the row's column 0 as item ID, so an
                        // ID-based read later finds this file.
                        if (g_appVariables.m_generateEmlFile)
                            l_sEmlFilePath = m_strDestFolderPath + @"\" +
                                            m_ReaderGuid + "_" +
                                            p_itemArray[0] + ".eml";

                        if (g_appVariables.isStopEventRaised)
                            return false;

                        if (l_objGenericMessageItem != null)
                            checkEmbededAttachment(ref l_objGenericMessageItem);


                        if (l_listAttachmentOffsets != null)
                            raiseAttachmentEvent(ref l_objGenericMessageItem,
                                                 p_edbFolder.strMailboxId,
                                                 p_edbFolder.strFolderID,
                                                 p_itemArray[0].ToString(),
                                                 l_listAttachmentOffsets,
                                                 m_AttachFilter);
                                

                        if (g_appVariables.isStopEventRaised)
                            return false;

                        ObjectHolder.m_objLogFile.Info("Before raising Generic Message Event ");
                        raiseGenericMsgEvent(p_edbFolder, p_itemArray, l_sEmlFilePath,
                                             l_objGenericMessageItem,
                                             l_objEdbMessageOffset, p_objGetParams);
                        l_blnStatus = true;
                    }
                    else
                    {
                        l_blnStatus = false;
                    }
                }
                else
                {
                    l_blnStatus = false;
                }
            }
            catch
            {
                l_blnStatus = false;
            }
            finally
            {
                l_sEmlFilePath = null;
                l_objGenericMessageItem = null;
            }
            ObjectHolder.m_objLogFile.Info("leaving processMail ");
            return l_blnStatus;
        }

        /// <summary>
        /// Sends a built item to its kind-specific raiser by exact runtime type name, then stores
        /// its message offset in m_masterMessageOffsetHash under the row's ID, which later lets
        /// readMail and the other readers take the offset route. The offset is stored even when no
        /// case matched or the raiser dropped the item, and an existing entry is replaced.
        /// </summary>
        void raiseGenericMsgEvent(EdbFolder p_edbFolder, object[] p_itemArray, string f_emlFilePath, TORTEZA.SysMessagingItems.GenericMessageItem f_genericMessageItem, EdbMessageOffset f_edbMessageOffset, TORTEZA.MailExaminerCommon.GetParams p_objGetParams)
        {
            try
            {
                ObjectHolder.m_objLogFile.Info("In raiseGenericMsgEvent");
                // A null item throws here and is logged, and no offset is stored; a subclass of
                // any listed type matches no case.
                switch (f_genericMessageItem.GetType().ToString().ToUpper())
                {
                    case "TORTEZA.SYSMESSAGINGITEMS.MAIL":
                        {
                            TORTEZA.SysMessagingItems.Mail l_objMailItem = f_genericMessageItem as TORTEZA.SysMessagingItems.Mail;
                            if (l_objMailItem != null)
                                raiseEmailEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(),
                                                l_objMailItem, f_emlFilePath, p_edbFolder.FolderPath, p_edbFolder.strContainerClass, p_objGetParams);
                            break;
                        }
                    case "TORTEZA.SYSMESSAGINGITEMS.APPOINTMENTITEM":
                        {
                            TORTEZA.SysMessagingItems.AppointmentItem l_objCalItem = (TORTEZA.SysMessagingItems.AppointmentItem)f_genericMessageItem;
                            raiseCalendarEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), l_objCalItem, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                            break;
                        }
                    case "TORTEZA.SYSMESSAGINGITEMS.CONTACTITEM":
                    // Contacts and distribution lists share this case; the as-casts decide which
                    // raiser runs, contact first.
                    case "TORTEZA.SYSMESSAGINGITEMS.DISTLISTITEM":
                        {
                            TORTEZA.SysMessagingItems.ContactItem l_objContactItem = f_genericMessageItem as TORTEZA.SysMessagingItems.ContactItem;
                            TORTEZA.SysMessagingItems.DistListItem l_objDistList = f_genericMessageItem as TORTEZA.SysMessagingItems.DistListItem;

                            if (l_objContactItem != null)
                                raiseContactEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), l_objContactItem, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                            else if(l_objDistList != null)
                                raiseDistListEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), l_objDistList, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                            break;
                        }
                    case "TORTEZA.SYSMESSAGINGITEMS.TASKITEM":
                        {
                            TORTEZA.SysMessagingItems.TaskItem l_objTaskItem = (TORTEZA.SysMessagingItems.TaskItem)
                                                                           f_genericMessageItem;
                            raiseTaskEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), l_objTaskItem, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                            break;
                        }
                    case "TORTEZA.SYSMESSAGINGITEMS.JOURNALITEM":
                        {
                            TORTEZA.SysMessagingItems.JournalItem l_objJournalItem = (TORTEZA.SysMessagingItems.JournalItem)
                                                                          f_genericMessageItem;
                            raiseJournalEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), l_objJournalItem, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                            break;
                        }
                    case "TORTEZA.SYSMESSAGINGITEMS.NOTEITEM":
                        {
                            TORTEZA.SysMessagingItems.NoteItem l_objNoteItem = (TORTEZA.SysMessagingItems.NoteItem)
                                                                          f_genericMessageItem;
                            raiseNoteEvent(p_edbFolder.strMailboxId, p_edbFolder.strFolderID, p_itemArray[0].ToString(), l_objNoteItem, p_edbFolder.FolderPath, p_edbFolder.strContainerClass);
                            break;
                        }
                }

                // Keyed by the row's column 0, the same string later passed in item IDs, so
                // readMail and the other readers find it.
                m_masterMessageOffsetHash[p_itemArray[0].ToString()] = f_edbMessageOffset;
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            ObjectHolder.m_objLogFile.Info("Return from raiseGenericMsgEvent");
        }

        /// <summary>
        /// Prepares and reports the attachments of a non-mail item. For each one it records an
        /// embedded message's offset in the master hash, replaces the ID with a full AttachmentID
        /// that includes the item type, sets .eml as an embedded message's extension or the byte
        /// length as FileSize otherwise, applies the filter, and raises eGetAttachment. Afterwards
        /// every AttachmentOffset from the folder read is added to the master hash.
        /// </summary>
        private void raiseAttachmentEventObj(
                                                TORTEZA.SysMessagingItems.GenericMessageItem p_GenericItem,
                                                string p_mailBoxId, string p_folderId, string p_mailId,
                                                ArrayList p_attachOffsetList,
                                                TORTEZA.SysMessagingItems.IPMClassType p_objType,
                                                TORTEZA.MailExaminerCommon.AttachFilterOptions p_oAttachFilter
                                            )
        {
            try
            {
                {
                    if (p_GenericItem.Attachments != null)
                    {
                        for (int i = 0; i < p_GenericItem.Attachments.Count; i++)
                        {
                            if (g_appVariables.isStopEventRaised)
                                break;

                            // The embedded offset comes from m_embededAttachmentOffset, so
                            // checkEmbededAttachment must have run on this same item. The key is
                            // the attachment's short ID before it is replaced below, and an
                            // existing entry is kept.
                            if (((TORTEZA.SysMessagingItems.Attachment)
                                        p_GenericItem.Attachments[i]).IsEmbeded)
                            {
                                TORTEZA.SysMessagingItems.Mail l_oMail =
                                    (TORTEZA.SysMessagingItems.Mail)(((TORTEZA.SysMessagingItems.Attachment)
                                                                    p_GenericItem.Attachments[i]).EmbeddedMessage);

                                if (m_masterAttachmentOffsetHash.ContainsKey(((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[i]).Attachment_ID.m_strAttachmentID) == false)
                                {
                                    m_masterAttachmentOffsetHash[((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[i]).Attachment_ID.m_strAttachmentID] = m_embededAttachmentOffset[((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[i]).Attachment_ID.m_strAttachmentID];
                                }
                            }
                            // The short ID read here goes into the new ID together with reader
                            // GUID, mailbox, folder, item and kind.
                            string l_sAttachId = ((TORTEZA.SysMessagingItems.Attachment)
                                                    p_GenericItem.Attachments[i]).Attachment_ID.m_strAttachmentID;

                            ((TORTEZA.SysMessagingItems.Attachment)
                                p_GenericItem.Attachments[i]).Attachment_ID = new TORTEZA.SysMessagingItems.AttachmentID(
                                                                            m_ReaderGuid.ToString(), p_mailBoxId,
                                                                            p_folderId, p_mailId, l_sAttachId,
                                                                            p_objType);
                            // Embedded messages only get an extension; FileSize is set only for
                            // attachments with content bytes.
                            if (((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[i]).IsEmbeded)
                            {
                                ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[i]).Extension
                                = ".eml";
                            }
                            else
                            {
                                if (((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[i]).AsArray != null)
                                {
                                    ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[i]).FileSize = ((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[i]).AsArray.Length;
                                }
                            }
                            // Contact photos are exempt from filtering. ExcludeAll drops the
                            // content of every other attachment. ExcludeSpecific drops it when the
                            // lower-cased exclusion list contains the extension as a substring, so
                            // .doc matches a list .docx;.exe. The extension itself is not
                            // lower-cased here. Only the content is removed; the event is still
                            // raised.
                            if (p_oAttachFilter != null)
                            {
                                if (!((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[i]).AttachmentContactPhoto)
                                {
                                    if (p_oAttachFilter.ExcludeAll)
                                    {
                                        ((TORTEZA.SysMessagingItems.Attachment)
                                        p_GenericItem.Attachments[i]).AsArray = null;
                                    }
                                    if (p_oAttachFilter.ExcludeSpecific)
                                    {
                                        if (!string.IsNullOrEmpty(((TORTEZA.SysMessagingItems.Attachment)p_GenericItem.Attachments[i]).Extension))
                                        {
                                            if (p_oAttachFilter.ExtToExclude.ToLower().Contains(((TORTEZA.SysMessagingItems.Attachment)
                                                p_GenericItem.Attachments[i]).Extension))
                                            {
                                                ((TORTEZA.SysMessagingItems.Attachment)
                                                        p_GenericItem.Attachments[i]).AsArray = null;
                                            }
                                        }
                                    }
                                }
                            }


                            // Raised after the filter, so a subscriber sees the attachment with
                            // its content already removed when excluded.
                            if (eGetAttachment != null)
                                eGetAttachment(((TORTEZA.SysMessagingItems.Attachment)
                                                                    p_GenericItem.Attachments[i]));
                        }
                    }
                }
                // Offsets from the folder read are added only when absent, so GetAttachment can
                // later re-read each attachment from its own table.
                if (p_attachOffsetList != null)
                {
                    foreach (AttachmentOffset l_attachOffsetNode in p_attachOffsetList)
                    {
                        if (g_appVariables.isStopEventRaised)
                            break;

                        if (m_masterAttachmentOffsetHash.ContainsKey(l_attachOffsetNode.m_attachmentId) == false)
                            m_masterAttachmentOffsetHash[l_attachOffsetNode.m_attachmentId] = l_attachOffsetNode;
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Walks an item's attachments depth first and returns the running total size. An embedded
        /// message arrives wrapped in EmailItemWorker: its offset is recorded under the attachment
        /// ID, and the wrapper is replaced by the mail (whose Size is added and whose attachments
        /// are walked) or by the non-mail object. Other attachments add their byte length. Files of
        /// 100 and 200 bytes plus an embedded mail of Size 1000 holding a 50-byte file give 1350.
        /// </summary>
        int processEmbededAttachment(TORTEZA.SysMessagingItems.GenericMessageItem p_oGenericItem, int p_attachmentSize)
        {
            try
            {
                if (p_oGenericItem.Attachments != null)
                {
                    for (int i = 0; i < p_oGenericItem.Attachments.Count; i++)
                    {
                        TORTEZA.SysMessagingItems.Attachment l_objAttachment = (TORTEZA.SysMessagingItems.Attachment)p_oGenericItem.Attachments[i];
                        if (l_objAttachment != null)
                        {
                            if (l_objAttachment.IsEmbeded)
                            {
                                EmailItemWorker l_edbAttchmentOffset =
                                                                l_objAttachment.EmbeddedMessage as EmailItemWorker;

                                // An embedded attachment no longer wrapped in EmailItemWorker is
                                // left alone and adds nothing, so walking the same item a second
                                // time records no offsets.
                                if (l_edbAttchmentOffset != null)
                                {
                                    m_embededAttachmentOffset[l_objAttachment.Attachment_ID.m_strAttachmentID] = l_edbAttchmentOffset.m_edbMessageOffset;
                                    if (l_edbAttchmentOffset.m_oMail != null)
                                    {
                                        l_objAttachment.EmbeddedMessage = l_edbAttchmentOffset.m_oMail;
                                        TORTEZA.SysMessagingItems.Mail l_objMail = (TORTEZA.SysMessagingItems.Mail)l_objAttachment.EmbeddedMessage;
                                        // The nested mail's own attachments are added on top of
                                        // its Size, in the same total.
                                        p_attachmentSize += l_objMail.Size;
                                        p_attachmentSize = processEmbededAttachment(l_objMail, p_attachmentSize);
                                    }
                                    else
                                    {
                                        l_objAttachment.EmbeddedMessage = l_edbAttchmentOffset.m_embededMsgOtherThanMail;
                                    }
                                }
                            }
                            else
                            {
                                if (l_objAttachment.AsArray != null)
                                {
                                    p_attachmentSize += l_objAttachment.AsArray.Length;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return p_attachmentSize;
        }

        /// <summary>
        /// Attachment ID to EdbMessageOffset for the embedded messages of the item currently in
        /// hand. Every checkEmbededAttachment call replaces it, so the attachment raisers must
        /// consume it before the next item is processed.
        /// </summary>
        internal Hashtable m_embededAttachmentOffset = null;

        /// <summary>
        /// Starts a new embedded-offset table, then walks the item. A null item makes
        /// processEmbededAttachment fail on its first access, which it logs, and 0 is returned.
        /// </summary>
        int checkEmbededAttachment(ref TORTEZA.SysMessagingItems.GenericMessageItem p_oGenericMsgItem)
        {
            int l_attachmentSize = 0;
            try
            {
                m_embededAttachmentOffset = new Hashtable();
                l_attachmentSize = processEmbededAttachment(p_oGenericMsgItem, 0);
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }

            return l_attachmentSize;
        }

        /// <summary>
        /// Email version of raiseAttachmentEventObj with three differences: the new AttachmentID
        /// carries no item type, contact photos are filtered like any other attachment, and the
        /// extension is lower-cased before the substring test against the lower-cased exclusion
        /// list.
        /// </summary>
        private void raiseAttachmentEvent(ref TORTEZA.SysMessagingItems.GenericMessageItem p_genericItem, string p_mailBoxId, string p_folderId, string p_mailId, ArrayList p_attachOffsetList, TORTEZA.MailExaminerCommon.AttachFilterOptions p_oAttachFilter)
        {
            try
            {
                {
                    if (p_genericItem.Attachments != null)
                    {
                        for (int i = 0; i < p_genericItem.Attachments.Count; i++)
                        {
                            if (g_appVariables.isStopEventRaised)
                                break;

                            if (((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[i]).IsEmbeded)
                            {
                                if (m_masterAttachmentOffsetHash.ContainsKey(((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[i]).Attachment_ID.m_strAttachmentID) == false)
                                {
                                    m_masterAttachmentOffsetHash[((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[i]).Attachment_ID.m_strAttachmentID] = m_embededAttachmentOffset[((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[i]).Attachment_ID.m_strAttachmentID];
                                }
                            }
                            // The short ID is taken before the ID is replaced, as in
                            // raiseAttachmentEventObj.
                            string l_sAttachId = ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[i]).Attachment_ID.m_strAttachmentID;

                            ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[i]).Attachment_ID = new TORTEZA.SysMessagingItems.AttachmentID(m_ReaderGuid.ToString(), p_mailBoxId, p_folderId, p_mailId, l_sAttachId);
                            if (((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[i]).IsEmbeded)
                            {
                                // Update Extension for Embeded message as eml
                                ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[i]).Extension = ".eml";
                            }
                            else
                            {
                                if (((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[i]).AsArray != null)
                                {
                                    ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[i]).FileSize = ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[i]).AsArray.Length;
                                }
                            }
                            if (p_oAttachFilter != null)
                            {
                                if (p_oAttachFilter.ExcludeAll)
                                {
                                    ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[i]).AsArray = null;
                                }
                                if (p_oAttachFilter.ExcludeSpecific)
                                {
                                    if (!string.IsNullOrEmpty(((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[i]).Extension))
                                    {
                                        // Both sides are lower-cased, so .PDF matches an exclusion
                                        // list .pdf; the test is still a substring match.
                                        if (p_oAttachFilter.ExtToExclude.ToLower().Contains(((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[i]).Extension.ToLower()))
                                        {
                                            ((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[i]).AsArray = null;
                                        }
                                    }
                                }
                            }
                            if (eGetAttachment != null)
                                eGetAttachment(((TORTEZA.SysMessagingItems.Attachment)p_genericItem.Attachments[i]));
                        }
                    }
                }

                // Offsets from the folder read go into the master hash only when absent, as in
                // raiseAttachmentEventObj.
                if (p_attachOffsetList != null)
                {
                    foreach (AttachmentOffset l_attachOffsetNode in p_attachOffsetList)
                    {
                        if (g_appVariables.isStopEventRaised)
                            break;

                        if (m_masterAttachmentOffsetHash.ContainsKey(l_attachOffsetNode.m_attachmentId) == false)
                            m_masterAttachmentOffsetHash[l_attachOffsetNode.m_attachmentId] = l_attachOffsetNode;
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Stops the process of extracting messages/Attachments/Folders/Mailboxes from the source file
        /// </summary>
        /// <returns>Returns true after successfully stopping the process</returns>
        public bool StopProcess()
        {
            // Sets the shared stop flag; running loops end at their next check, and later reads
            // return early or return null until Reset clears it.
            raiseStopEvent(true);
            return true;
        }


        /// <summary>
        /// Clears the stop flag so that processing can run again
        /// </summary>
        public void Reset()
        {
            // Clears the stop flag so a stopped reader can be used again; DeSerialize does the
            // same after restoring state.
            raiseStopEvent(false);
        }

        /// <summary>
        /// The flag lives on g_appVariables, so Serialize saves it and the engine classes that hold
        /// the same instance see it at once.
        /// </summary>
        internal void raiseStopEvent(bool p_raiseEvent)
        {
            try
            {
                g_appVariables.isStopEventRaised = p_raiseEvent;
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
        }

        #endregion

        #endregion

        #region Reader2 events

        /// <summary>
        /// Calendar data on the Database will be provided in a reference of Calendar Item
        /// </summary>
        public event TORTEZA.Reader.Reader2.CalendarFound eventCalendarFound;

        /// <summary>
        /// Contact data on the Database will be provided in a reference of Contact Item
        /// </summary>
        public event TORTEZA.Reader.Reader2.ContactFound eventContactFound;

        /// <summary>
        /// Task data on the Database will be provided in a reference of Task Item
        /// </summary>
        public event TORTEZA.Reader.Reader2.TaskFound eventTaskFound;

        /// <summary>
        /// Note data on the Database will be provided in a reference of Note Item
        /// </summary>
        public event TORTEZA.Reader.Reader2.NoteFound eventNoteFound;

        /// <summary>
        /// Journal data on the Database will be provided in a reference of Journal Item
        /// </summary>
        public event TORTEZA.Reader.Reader2.JournalFound eventJournalFound;

        #endregion Reader2 events

        #region Reader2 Get APIs

        /// <summary>
        /// Reader2 entry for one journal; any exception escaping readJournal is swallowed and null
        /// returned, and the reader has already logged its own errors.
        /// </summary>
        public TORTEZA.SysMessagingItems.JournalItem GetJournal(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.JournalID p_objJournalID)
        {
            TORTEZA.SysMessagingItems.JournalItem l_objJournal = null;
            try
            {
                l_objJournal = readJournal(p_objJournalID, p_objGetParams);
            }
            catch
            {
            }
            return l_objJournal;
        }

        /// <summary>
        /// Reader2 entry for one note; same exception handling as GetJournal.
        /// </summary>
        public TORTEZA.SysMessagingItems.NoteItem GetNote(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.NoteID p_objNoteID)
        {
            TORTEZA.SysMessagingItems.NoteItem l_objNote = null;
            try
            {
                l_objNote = readNote(p_objNoteID, p_objGetParams);
            }
            catch
            {
            }
            return l_objNote;
        }

        /// <summary>
        /// Reader2 entry for one task; same exception handling as GetJournal.
        /// </summary>
        public TORTEZA.SysMessagingItems.TaskItem GetTask(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.TaskID p_objTaskID)
        {
            TORTEZA.SysMessagingItems.TaskItem l_objTask = null;
            try
            {
                l_objTask = readTask(p_objTaskID, p_objGetParams);
            }
            catch
            {
            }
            return l_objTask;
        }

        /// <summary>
        /// Reader2 entry for one contact; same exception handling as GetJournal.
        /// </summary>
        public TORTEZA.SysMessagingItems.ContactItem GetContact(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.ContactID p_objContactID)
        {
            TORTEZA.SysMessagingItems.ContactItem l_objContact = null;
            try
            {
                l_objContact = readContact(p_objContactID, p_objGetParams);
            }
            catch
            {
            }
            return l_objContact;
        }

        /// <summary>
        /// Reader2 entry for one appointment; same exception handling as GetJournal.
        /// </summary>
        public TORTEZA.SysMessagingItems.AppointmentItem GetCalendar(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.AppointmentID p_objCalendarID)
        {
            TORTEZA.SysMessagingItems.AppointmentItem l_objCalendar = null;
            try
            {
                l_objCalendar = readCalendar(p_objCalendarID, p_objGetParams);
            }
            catch
            {
            }
            return l_objCalendar;
        }

        /// <summary>
        /// Reader2 entry for one mail with GetParams, so the filter and EML rules of readMail
        /// apply; exceptions are swallowed and null returned.
        /// </summary>
        public TORTEZA.SysMessagingItems.Mail GetMail(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.MailID p_objMailId)
        {
            TORTEZA.SysMessagingItems.Mail l_retVal = null;
            try
            {
                l_retVal = readMail(p_objMailId, p_objGetParams);
            }
            catch
            {
            }
            return l_retVal;
        }

        /// <summary>
        /// Raises eventContactFound for each contact read and counts only raised items. A null
        /// array or any exception ends the loop and returns the count so far. There is no stop
        /// check here, but each read returns null once the stop flag is set, so nothing more is
        /// raised.
        /// </summary>
        public uint GetContactList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.ContactID[] p_objContactIDs)
        {
            uint l_uMessageCounter = 0;
            TORTEZA.SysMessagingItems.ContactItem l_objContact = null;
            try
            {
                foreach (TORTEZA.SysMessagingItems.ContactID l_objMessageId in p_objContactIDs)
                {
                    l_objContact = GetContact(p_objGetParams, l_objMessageId);
                    if (l_objContact != null && eventContactFound != null)
                    {
                        eventContactFound(l_objContact);
                        l_uMessageCounter++;
                    }
                }
            }
            catch
            {
            }
            return l_uMessageCounter;
        }

        /// <summary>
        /// Same pattern as GetContactList for appointments, raising eventCalendarFound.
        /// </summary>
        public uint GetCalendarList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.AppointmentID[] p_objCalendarIDs)
        {
            uint l_uMessageCounter = 0;
            TORTEZA.SysMessagingItems.AppointmentItem l_objCalendar = null;
            try
            {
                foreach (TORTEZA.SysMessagingItems.AppointmentID l_objMessageId in p_objCalendarIDs)
                {
                    l_objCalendar = GetCalendar(p_objGetParams, l_objMessageId);
                    if (l_objCalendar != null && eventCalendarFound != null)
                    {
                        eventCalendarFound(l_objCalendar);
                        l_uMessageCounter++;
                    }
                }
            }
            catch
            {
            }
            return l_uMessageCounter;
        }

        /// <summary>
        /// Same pattern as GetContactList for notes, raising eventNoteFound.
        /// </summary>
        public uint GetNoteList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.NoteID[] p_objNotesIDs)
        {
            uint l_uMessageCounter = 0;
            TORTEZA.SysMessagingItems.NoteItem l_objNote = null;
            try
            {
                foreach (TORTEZA.SysMessagingItems.NoteID l_objMessageId in p_objNotesIDs)
                {
                    l_objNote = GetNote(p_objGetParams, l_objMessageId);
                    if (l_objNote != null && eventNoteFound != null)
                    {
                        eventNoteFound(l_objNote);
                        l_uMessageCounter++;
                    }
                }
            }
            catch
            {
            }
            return l_uMessageCounter;
        }

        /// <summary>
        /// Same pattern as GetContactList for tasks, raising eventTaskFound.
        /// </summary>
        public uint GetTaskList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.TaskID[] p_objTaskIDs)
        {
            uint l_uMessageCounter = 0;
            TORTEZA.SysMessagingItems.TaskItem l_objTask = null;
            try
            {
                foreach (TORTEZA.SysMessagingItems.TaskID l_objMessageId in p_objTaskIDs)
                {
                    l_objTask = GetTask(p_objGetParams, l_objMessageId);
                    if (l_objTask != null && eventTaskFound != null)
                    {
                        eventTaskFound(l_objTask);
                        l_uMessageCounter++;
                    }
                }
            }
            catch
            {
            }
            return l_uMessageCounter;
        }

        /// <summary>
        /// Same pattern as GetContactList for journals, raising eventJournalFound.
        /// </summary>
        public uint GetJournalList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.JournalID[] p_objJournalIDs)
        {
            uint l_uMessageCounter = 0;
            TORTEZA.SysMessagingItems.JournalItem l_objJournal = null;
            try
            {
                foreach (TORTEZA.SysMessagingItems.JournalID l_objMessageId in p_objJournalIDs)
                {
                    l_objJournal = GetJournal(p_objGetParams, l_objMessageId);
                    if (l_objJournal != null && eventJournalFound != null)
                    {
                        eventJournalFound(l_objJournal);
                        l_uMessageCounter++;
                    }
                }
            }
            catch
            {
            }
            return l_uMessageCounter;
        }

        /// <summary>
        /// Reader2 entry for one distribution list; same exception handling as GetJournal.
        /// </summary>
        public TORTEZA.SysMessagingItems.DistListItem GetDistributionList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.DistributionListID p_objDistributionListID)
        {
            TORTEZA.SysMessagingItems.DistListItem l_objDistList = null;
            try
            {
                l_objDistList = readDistList(p_objDistributionListID, p_objGetParams);
            }
            catch
            {
            }
            return l_objDistList;
        }

        /// <summary>
        /// Same pattern as GetContactList for distribution lists, raising eventDistListFound.
        /// </summary>
        public uint GetDistributionItemsList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.DistributionListID[] p_objMailId)
        {
            uint l_uMessageCounter = 0;
            TORTEZA.SysMessagingItems.DistListItem l_objMail = null;
            try
            {
                foreach (TORTEZA.SysMessagingItems.DistributionListID l_objMessageId in p_objMailId)
                {
                    l_objMail = GetDistributionList(p_objGetParams, l_objMessageId);
                    if (l_objMail != null && eventDistListFound!= null)
                    {
                        eventDistListFound(l_objMail);
                        l_uMessageCounter++;
                    }
                }
            }
            catch
            {
            }
            return l_uMessageCounter;
        }

        /// <summary>
        /// Raises eGetMail for each mail read. The stop flag is checked after each read, so a mail
        /// read just as the stop arrives is not raised; a null array or any exception returns the
        /// count so far.
        /// </summary>
        public uint GetMailList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.MailID[] p_objMailId)
        {
            uint l_uMessageCounter = 0;
            TORTEZA.SysMessagingItems.Mail l_objMail = null;
            try
            {
                foreach (TORTEZA.SysMessagingItems.MailID l_objMessageId in p_objMailId)
                {
                    l_objMail = GetMail(p_objGetParams, l_objMessageId);
                    if (g_appVariables.isStopEventRaised)
                        break;
                    if (l_objMail != null && eGetMail != null)
                    {
                        eGetMail(l_objMail);
                        l_uMessageCounter++;
                    }
                }
            }
            catch
            {
            }
            return l_uMessageCounter;
        }

        /// <summary>
        /// Reader2 folder read with GetParams, so filters and INCREMENTAL mode apply. This overload
        /// catches nothing itself; processFolderItems catches and logs its own errors.
        /// </summary>
        public uint GetFolderItems(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.FolderID p_objFolderIds)
        {
            uint l_iCount = 0;

            l_iCount = processFolderItems(p_objFolderIds, p_objGetParams);

            return l_iCount;
        }

        #endregion Reader2 Get APIs
    }
}
