/*
 * Holds the shared state of an EDB reader: leaf and long-value page tables, table, mailbox,
 * folder, message and attachment maps, progress counters, scan flags, and handles to the source,
 * which can be an OLE DB connection, a plain file stream, an E01 image or a VMDK stream. Small
 * serializable holder classes wrap each handle so ApplicationVariables can carry it as one field.
 * The constructor creates every Hashtable, the table list, the OLE DB and plain stream holders and
 * the lock objects, so readers can add to them straight away. StateTypes lists the types accepted
 * when saved state is read back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TORTEZA.Logger;
using PrinoVex.Recovery.Edb;
using System.IO;
using TORTEZA;
using System.Data.OleDb;
using TORTEZA.SysReader2Helper;
using TORTEZA.SysMessagingItems;
using NPS.Libewfcs;
using NPS.Libewfcs.StreamService;
using VMDKStreamReader;
using System.IO.MemoryMappedFiles;
using System.Data;
using System.Numerics;
using Oyster.Math;

namespace EdbEngine
{
    /// <summary>
    /// Groups the OLE DB command and connection so they travel together as one field of
    /// ApplicationVariables.
    /// </summary>
    [Serializable]
    internal class OleDbObjects
    {
        internal OleDbCommand m_objCommand;
        internal OleDbConnection m_objConnection;

        internal OleDbObjects()
        {
        }

        /// <summary>
        /// Copies references only, so the new holder and p_objToCopy share the same command and
        /// connection objects, and closing one closes both.
        /// </summary>
        internal OleDbObjects(OleDbObjects p_objToCopy)
        {
            m_objCommand = p_objToCopy.m_objCommand;
            m_objConnection = p_objToCopy.m_objConnection;
        }
    }

    [Serializable]
    internal class StreamObject
    {
        internal FileStream m_objFileStream;

        internal StreamObject()
        {
        }

    }

    [Serializable]
    internal class E01StreamObject
    {
        internal EWFImageStream m_objEWFStream = null;
        internal EWFImageReader m_objEWFReader = null;
        internal EWFSegmentFileStreamProvider m_objEWFSEgProvider = null;

        /// <summary>
        /// Builds the E01 read chain in dependency order: the segment file provider, then a reader
        /// opened on p_strEdbPath through that provider, then a stream over the reader.
        /// </summary>
        internal E01StreamObject(string p_strEdbPath)
        {
            m_objEWFSEgProvider = new EWFSegmentFileStreamProvider();
            m_objEWFReader = new EWFImageReader(m_objEWFSEgProvider, p_strEdbPath);
            // Set on the reader before the stream is created over it, so every read through
            // m_objEWFStream uses this setting.
            m_objEWFReader.DisableAdler32Validation = true;
            m_objEWFStream = new EWFImageStream(m_objEWFReader);
        }

    }

    [Serializable]
    internal class VMDKStreamObject
    {
        /// <summary>
        /// Left null by the parameterless constructor; whoever uses this holder must assign the
        /// reader before reading.
        /// </summary>
        internal VMDKStreamReader.VMDKStreamReader f_objVMDKStm;

        internal VMDKStreamObject()
        {
        }       
    }


    /// <summary>
    /// Marked serializable so that the whole object graph reachable from these fields can be saved;
    /// the set of types in that graph is fixed by StateTypes.
    /// </summary>
    [Serializable]
    public class ApplicationVariables
    {
        public Hashtable m_hshLeafPages;
        public Hashtable m_hshLongValuePages;
        public ArrayList m_arlTables;

        public bool m_blPersist;
        public bool IsConnected;
        public string DBPath;
        internal OleDbObjects m_oleDbObjects;
        public Hashtable hshMailbox;
        public Hashtable m_hshTabNameMap;
        public Hashtable m_hshEDBTable;
        public Hashtable m_hshAttachmentMap;
        internal StreamObject m_objStream;
        /// <summary>
        /// Stays null after construction, because E01StreamObject can only be built with an image
        /// path and the constructor below does not create one.
        /// </summary>
        internal E01StreamObject m_objE01Stream;
        /// <summary>
        /// Also left null by the constructor, unlike m_objStream, which gets an empty holder.
        /// </summary>
        internal VMDKStreamObject m_objVMDKStream;
        public Hashtable m_hshEmbeddedAttachment;
        public Hashtable m_hshMessageMap;
        public Hashtable m_hshAlternateMap;
        public Hashtable hshFidDatatableMap;
        public Hashtable FolderIdToMailboxMap;
        public Hashtable hshEDBPublicFolder;
        public Hashtable hshPsuedoIndexTableNameToFolderMap;

        public Guid m_ReaderGuid;

        public string m_strDestFolderPath;
        public bool m_generateEmlFile;

        /// <summary>
        /// Declared null here but replaced in the constructor, because a lock statement on a null
        /// object throws ArgumentNullException.
        /// </summary>
        public object lock_hshMessageMap = null;
        public object lock_hshAttachmentMap = null;
        public bool m_isViewTablePopulation = false;
        public Hashtable m_publicFolderParamsMap = null;

        internal EdbHelper m_objHelper;

        public Object EdbHelper_locker = new Object();
        /// <summary>
        /// Defaults to 1 both here and in the constructor, so the state describes a single worker
        /// until it is changed.
        /// </summary>
        public int m_totalNumThreads = 1;
        public long m_lngNewPercentage = 0;
        public int Percent = 0;
        public int m_intCurrentPage = 0;
        public long m_lngTotalNoOfPages = 0;
        public long m_lngPagesPerThread = 0;
        public long m_lngFileSize = 0;

        /// <summary>
        /// These four offset and size lists are created at declaration rather than in the
        /// constructor, so they are never null, even before the constructor body runs.
        /// </summary>
        public List<long> m_lngOffsets = new List<long>();
        public List<long> m_lngSizes = new List<long>();
        public List<long> m_lngSTMOffsets = new List<long>();
        public List<long> m_lngSTMSizes = new List<long>();

        public Object ObjectHolder_locker = new Object();
        public string m_strEdbPath = "";
        public bool VerifyUnicode;
        public bool isPublicFolderScan = false;
        public bool m_bIsAdvanceScan = false;
        public bool m_bIsAdvanceScanInProgress = false;
        public bool m_bIsLargeFile = false;
        public FolderID viewTableFolderID;
        public int m_formatVersion = 0;
        public int m_intPageSize;
        public int m_intHeaderSize;
        public int m_intPgBodySize = 0;
        public string strStmPath;
        public bool isStopEventRaised;
        public bool m_SkipSystemFolder;

        /// <summary>
        /// Created at declaration, so every ApplicationVariables has its own scanObject.
        /// </summary>
        public scanObject m_oScanObject = new scanObject();

        /// <summary>
        /// The types an EDB reader's state file holds (Edb2003, Edb2007 and Edb2010 save the same five
        /// objects): the sub type string, the reader Guid, the two DBHash offset tables, and these variables
        /// with the tables, columns, mailboxes, folders, leaf page collections, maps and lock objects they
        /// hold, and the types of all their fields (the OLE DB, stream and helper objects are cleared before
        /// saving, so only their types are named). Reading the state lets only these through.
        /// </summary>
        internal static readonly Type[] StateTypes =
        {
            typeof(ApplicationVariables), typeof(DBHash), typeof(EdbMessageOffset), typeof(AttachmentOffset), typeof(OleDbObjects),
            typeof(StreamObject), typeof(E01StreamObject), typeof(VMDKStreamObject), typeof(EdbHelper), typeof(EdbTable), typeof(EdbColumn),
            typeof(MsgParam), typeof(EdbMailbox), typeof(EdbFolder), typeof(EdbFolder.PopulateFolderItems), typeof(EDBPublicFolder),
            typeof(enmMessageRecoveryAs), typeof(LeafNodeDictionaryCollection<IntX, int>), typeof(PrinoVex.Recovery.Edb.PrinoVexDictEnum<IntX, int>),
            typeof(IntX), typeof(BigInteger), typeof(Dictionary<IntX, int>), typeof(Dictionary<IntX, int>[]), typeof(Dictionary<IntX, int>.Enumerator),
            typeof(IEnumerator<KeyValuePair<IntX, int>>), typeof(KeyValuePair<IntX, int>), typeof(KeyValuePair<IntX, int>[]),
            EqualityComparer<IntX>.Default.GetType(), typeof(FolderID), typeof(MailboxID), typeof(scanObject), typeof(Guid), typeof(object),
            typeof(Hashtable), typeof(IComparer), typeof(IHashCodeProvider), typeof(ArrayList), typeof(ArrayList[]), typeof(List<long>),
            typeof(DataTable), typeof(Version)
        };

        /// <summary>
        /// Gives every map and list an empty instance, so callers can add to them without null
        /// checks. DBPath and m_strEdbPath start as empty strings rather than null. The helper, E01
        /// and VMDK holders, viewTableFolderID and the page size fields keep their defaults.
        /// </summary>
        public ApplicationVariables()
        {
            m_hshLeafPages = new Hashtable();
            m_hshLongValuePages = new Hashtable();

            m_arlTables = new ArrayList();
            DBPath = "";
            m_oleDbObjects = new OleDbObjects();
            hshMailbox = new Hashtable();
            m_hshTabNameMap = new Hashtable();
            m_hshEDBTable = new Hashtable();
            m_hshAttachmentMap = new Hashtable();
            m_objStream = new StreamObject();
            m_hshEmbeddedAttachment = new Hashtable();
            m_hshMessageMap = new Hashtable();
            m_hshAlternateMap = new Hashtable();
            hshFidDatatableMap = new Hashtable();
            FolderIdToMailboxMap = new Hashtable();
            hshEDBPublicFolder = new Hashtable();
            hshPsuedoIndexTableNameToFolderMap = new Hashtable();

            // The lock objects are created here so that threads sharing this state have one
            // non-null object each to synchronize the message map and attachment map on.
            lock_hshMessageMap = new Object();
            lock_hshAttachmentMap = new Object();

            m_publicFolderParamsMap = new Hashtable();
            // Assigned again here although the field initializer already created an object; either
            // way the locker is non-null before any thread can use it.
            EdbHelper_locker = new Object();
            m_totalNumThreads = 1;

            ObjectHolder_locker = new Object();
            m_strEdbPath = "";
        }
    }
}
