/*
 * Keeps a registry of mail and storage reader plug-ins and routes each request to the right live
 * reader. Reader definitions come from an encrypted XML file, and instances are built through
 * TORTEZA.ReaderManager.ReaderManager. Each instance is stored in one DataTable row keyed by the
 * hex of its source path, its reader GUID, a case id and an MD5 value. Per-file calls find that
 * row, cast the stored object to IReader2, ICloudReader or IStorageReader, forward the call, and
 * log any failure before returning a default. Items that readers report are relayed through this
 * class's own events, and attachment exports feed a queue that a consumer waits on through a reset
 * event.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using TORTEZA.FileSystemItems;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using TORTEZA.ReaderManager;
using TORTEZA.Reader.Reader2.ICloudReader;
using TORTEZA.Storage;
using static MailExaminerManager.MailExaminerManager;
using System.Collections;

namespace MailExaminerManager.Classes
{
    /// <summary>
    /// Sits between the rest of the manager and the reader plug-ins. Almost every method catches
    /// its own exceptions, logs them and returns false, null, zero or an empty collection. Callers
    /// therefore cannot tell "not found" from "failed" except by reading the log.
    /// </summary>
    internal class ReaderManager
    {
        /// <summary>
        /// Passed as the class argument of every LogError call in this class, so all entries from
        /// here share one source name.
        /// </summary>
        private const string CLASS_NAME = "ReaderManager";

        #region Members
        /// <summary>
        /// Created first in the constructor, before anything that can throw. Every catch block in
        /// the class depends on it being non-null.
        /// </summary>
        public Logger.ExceptionLogger m_objLogFile;

        /// <summary>
        /// Guards the mapping table whenever rows are added, removed, cleared or selected through
        /// GetReaderMapping. Readers report from their own threads while other calls change the
        /// table.
        /// </summary>
        private object m_objLock;
        /// <summary>
        /// Serializes mail fetches in GetSearchItem, so one search mail request reaches a reader at
        /// a time.
        /// </summary>
        private object m_searchGetMail;
        /// <summary>
        /// Serializes GetSearchAttachment calls for readers whose type name contains neither
        /// "pstreader" nor "edb".
        /// </summary>
        private object m_searchGetAttachment;
        /// <summary>
        /// Serializes contact fetches in GetSearchItem. It is separate from the mail lock, so a
        /// mail and a contact fetch can run together.
        /// </summary>
        private object m_searchGetContact;

        //Events
        internal event Mailbox_Found eGetMailbox;
        internal event Folder_Found eGetFolder;
        internal event Mail_Found eGetMail;
        internal event Calendar_Found eGetCalendar;
        internal event Contact_Found eGetContact;
        internal event Task_Found eGetTask;
        internal event Journal_Found eGetJournal;
        internal event Note_Found eGetNote;
        internal event Attachment_Found eGetAttachment;
        /// <summary>
        /// Carries the reader's integer progress value straight through from
        /// IReader2.eGetPercentage.
        /// </summary>
        internal event TORTEZA.Reader.UpdatePercentage eGetPercentage;
        internal event InitMailExport eStartMailExport;
        /// <summary>
        /// Raised by GetAttachment(string[]) once per call, right after the first attachment is
        /// queued.
        /// </summary>
        internal event InitAttachmentExport eStartAttachmentExport;
        /// <summary>
        /// Relays ClsFolderCompletion notices that a reader raises when it finishes a folder's
        /// items.
        /// </summary>
        internal event Folder_Items_Completed eFolderItemsCompleted;

        /// <summary>
        /// Relays files and progress from an IStorageReader, the reader type used for .e01 sources
        /// in CreateInstance.
        /// </summary>
        internal event FileFound eFileFound_IStorageReader;
        internal event UpdatePercentage_IStorageReader eUpdatePercentage_IStorageReader;

        internal System.Threading.ManualResetEvent m_objMailManualResetEvt;
        /// <summary>
        /// Signalled after each attachment is queued. As a ManualResetEvent it stays signalled
        /// until the consumer resets it, so an item queued while the consumer is busy is not
        /// missed.
        /// </summary>
        internal System.Threading.ManualResetEvent m_objAttachResetEvent;
        internal System.Threading.ManualResetEvent m_objExportPauseEvent;

        /// <summary>
        /// Loads a reader class from a DLL through GetReader(dll path, class name, parameters). If
        /// its construction failed, CreateInstance and DeserializeReader throw "ReaderManager dlls
        /// object is null." and return null.
        /// </summary>
        private TORTEZA.ReaderManager.ReaderManager objReaderManager;
        /// <summary>
        /// One row per opened source. The columns and their order are fixed by
        /// GetBlankReaderMappingDataTable.
        /// </summary>
        private DataTable m_dtReaderMapping;

        /// <summary>
        /// Non-generic Queue instances with no synchronization of their own. ResetVariables swaps
        /// in new instances rather than clearing these.
        /// </summary>
        internal Queue m_objMailsQueue;
        /// <summary>
        /// Filled by GetAttachment(string[]) and emptied on a stop request there. Items may be null
        /// if a reader returned null for an attachment.
        /// </summary>
        internal Queue m_objAttachmentsQueue;

        /// <summary>
        /// Running totals for the current export. The mail total grows in GetFolderItems and the
        /// attachment total in GetAttachment(string[]). Their sum drives the demo cap, and
        /// ResetVariables zeroes both.
        /// </summary>
        internal uint m_uintTotalMailCnt;
        internal uint m_uintTotalAttachmentCnt;
        /// <summary>
        /// Set by StopExport and consumed, reset to false, by GetAttachment(string[]) the next time
        /// it checks before a fetch.
        /// </summary>
        internal bool m_blStopExport;

        #endregion

        #region Delgates

        /// <summary>
        /// Each delegate below types one relay event. Most pass the item as object, so the same
        /// shape serves mails, folders, mailboxes and the other item kinds.
        /// </summary>
        internal delegate void Mailbox_Found(object p_obj);

        internal delegate void Folder_Found(object p_obj);

        internal delegate void Mail_Found(object p_obj);

        internal delegate void Calendar_Found(object p_obj);

        internal delegate void Contact_Found(object p_obj);

        internal delegate void Task_Found(object p_obj);

        internal delegate void Journal_Found(object p_obj);

        internal delegate void Note_Found(object p_obj);

        internal delegate void Attachment_Found(object p_obj);

        internal delegate void UpdatePercent(int p_iPercentatge);

        internal delegate void InitMailExport();

        internal delegate void InitAttachmentExport();

        /// <summary>
        /// Carries the reader's folder completion notice, passed on without change.
        /// </summary>
        internal delegate void Folder_Items_Completed(ClsFolderCompletion p_ClsFolderCompletion);

        /// <summary>
        /// Carries each SysFile an IStorageReader reports, forwarded unchanged by
        /// p_objIStorageReader_eFileFound.
        /// </summary>
        internal delegate void FileFound(SysFile p_SysFile);

        internal delegate void UpdatePercentage_IStorageReader(int p_Percent);

        #endregion

        #region Constructor

        /// <summary>
        /// The logger is created outside the try so the catch can use it. If setup fails partway,
        /// the remaining fields stay null and later calls log their own errors.
        /// </summary>
        public ReaderManager()
        {
            m_objLogFile = new Logger.ExceptionLogger(String.Empty);

            // The lock objects are created outside the try, so locking works even if the reader
            // manager or the table below cannot be built.
            m_objLock = new object();

            this.m_searchGetMail = new object();
            this.m_searchGetAttachment = new object();
            this.m_searchGetContact = new object();
            
            try
            {
                // Any throw from here on skips the remaining assignments. If the table stays null,
                // lookups throw inside their own try blocks and return their defaults.
                this.objReaderManager = new TORTEZA.ReaderManager.ReaderManager();

                // GetBlankReaderMappingDataTable returns a table even if a column add fails, so
                // this field is set whenever the line is reached.
                this.m_dtReaderMapping = GetBlankReaderMappingDataTable();

                this.m_objMailsQueue = new Queue();

                this.m_objAttachmentsQueue = new Queue();

                // All three events start non-signalled, so a consumer waiting on them blocks until
                // the first Set.
                this.m_objMailManualResetEvt = new System.Threading.ManualResetEvent(false);

                this.m_objAttachResetEvent = new System.Threading.ManualResetEvent(false);

                this.m_objExportPauseEvent = new System.Threading.ManualResetEvent(false);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, CLASS_NAME, ex);
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Removes only the first row for this path. Other rows with the same path, such as those
        /// from other readers or cases, stay in the table.
        /// </summary>
        internal void RemoveEntryFromReaderMappingDataTable(string SourceFilePath)
        {
            // A null or empty path is turned into an exception and logged by the catch below, so
            // callers see no error either way.
            try
            {
                if (!String.IsNullOrEmpty(SourceFilePath))
                {
                    //Remove dr now
                    lock (m_objLock)
                    {
                        // An empty table skips the Select entirely, and nothing is removed.
                        if (m_dtReaderMapping != null && m_dtReaderMapping.Rows.Count > 0)
                        {
                            // Paths are matched by the hex of their UTF-16 bytes, not by text, so a
                            // path holding a quote cannot break the filter expression. For "C:" the
                            // key is "43003A00". Because the hex differs when letter case differs,
                            // this match is case-sensitive even though DataTable string compares are
                            // not by default.
                            DataRow[] arrRowsSelected = m_dtReaderMapping.Select(MessageClass.ReaderMappingDTCols.FILE_PATH_IN_BYTES + "='" + BitConverter.ToString(GetBytes(SourceFilePath)).Replace("-", "") + "'");

                            // Only the first match is removed. With two rows for the same path, a
                            // second call is needed to remove the other.
                            if (arrRowsSelected != null && arrRowsSelected.Length > 0)
                            {
                                // Removing the row only drops the table's reference. It calls
                                // neither StopProcess nor UnregisterEvents, so the reader keeps
                                // its handlers into this class.
                                m_dtReaderMapping.Rows.Remove(arrRowsSelected[0]);
                            }
                        }
                    }
                }
                else
                {
                    throw (new Exception("SourceFilePath to remove is null."));
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "RemoveEntryFromReaderMappingDataTable", objException);
            }
        }

        /// <summary>
        /// List form of the reader catalogue: ReaderDetails objects in document order. On failure
        /// it returns whatever was collected before the error.
        /// </summary>
        internal ArrayList GetAllReaders()
        {
            ArrayList overall_list = null;

            object Temp_list;
            // False selects list mode, in which GetAllReaderList always assigns an ArrayList, so
            // the cast below holds.
            this.GetAllReaderList(out Temp_list,false);
            overall_list = (ArrayList)Temp_list;

            return overall_list;
        }

        /// <summary>
        /// Dictionary form keyed by reader Name. If a duplicate or null Name stopped the load
        /// partway, only the readers before it are present.
        /// </summary>
        internal Dictionary<string, object> GetAllReaders_dictionary()
        {
            Dictionary<string, object> overall_list = null;

            object Temp_list;
            // True selects dictionary mode. The cast below yields null when the dictionary was
            // never created.
            this.GetAllReaderList(out Temp_list, true);
            overall_list = (Dictionary<string, object>)Temp_list;

            return overall_list;
        }

        /// <summary>
        /// Reads the decrypted reader list. On any failure the error is logged and whatever was
        /// collected so far is returned. If the file is missing, dictionary mode returns null,
        /// because the dictionary is created only after the existence check, while list mode
        /// returns an empty list.
        /// </summary>
        internal void GetAllReaderList(out Object list, bool IsReturnTypeDictionary)
        {
            // Filled only in list mode. In dictionary mode it stays empty and readers go into
            // dictRetList instead.
            ArrayList alReaderList = new ArrayList();
            string strCategoryName = null, strName = null, strExtensions = null, strDllName = null, strVersion = null, strClassName = null,SupportedScanMode=null,HostName=null,PortNumber=null;
            Dictionary<string, object> dictRetList = null;
            // The out parameter is assigned first and again after the catch, so the method never
            // leaves it unassigned, whatever throws.
            list = null;

            try
            {
                // The readers file sits at MessageClass.Reader.XML_File_PATH and is stored
                // encrypted. FileProtection decrypts it into the XML string below.
                if (!File.Exists(MessageClass.Reader.XML_File_PATH))
                {
                    throw new Exception("Unable to find readers xml file at location:'" + MessageClass.Reader.XML_File_PATH + "'");
                }

                if (IsReturnTypeDictionary == true)
                    dictRetList = new Dictionary<string, object>();

                FileProtection objFileProtection = new FileProtection();

                string xml = objFileProtection.DecryptXMLFile(MessageClass.Reader.XML_File_PATH);

                // An empty decrypted result loads no readers and raises no error: an empty list,
                // or an empty dictionary in dictionary mode.
                if (!string.IsNullOrEmpty(xml))
                {
                    System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
                    xmldoc.LoadXml(xml);
                    // Only the first Category element's Name is used, and it is applied to every
                    // reader in the file.
                    System.Xml.XmlNodeList xnList = xmldoc.GetElementsByTagName("Category");
                    // When no Category element with a Name attribute exists, the block is skipped
                    // without an exception and the result is empty.
                    if (xnList != null && xnList.Count > 0 && xnList[0].Attributes["Name"] != null)
                    {
                        strCategoryName = xnList[0].Attributes["Name"].Value;

                        // GetElementsByTagName searches the whole document. Reader elements are
                        // gathered in document order wherever they sit, under any ReaderType.
                        System.Xml.XmlNodeList xnListDet = xmldoc.GetElementsByTagName("Reader");
                        if (xnListDet != null && xnListDet.Count > 0)
                        {
                            foreach (System.Xml.XmlNode xnDet in xnListDet)
                            {
                                if (xnDet != null && xnDet.Name == "Reader")
                                {
                                    // Reset on each pass, so an attribute missing on one reader
                                    // never inherits the previous reader's value.
                                    strName = null; strExtensions = null; strDllName = null; strVersion = null; strClassName = null; SupportedScanMode = null; HostName = null; PortNumber = null;
                                    // Each attribute is optional. A missing one leaves its field
                                    // null in the ReaderDetails rather than causing an error.
                                    if (xnDet.Attributes["Name"] != null)
                                        strName = xnDet.Attributes["Name"].Value;
                                    if (xnDet.Attributes["Extensions"] != null)
                                        strExtensions = xnDet.Attributes["Extensions"].Value;
                                    if (xnDet.Attributes["Dll"] != null)
                                        strDllName = xnDet.Attributes["Dll"].Value;
                                    if (xnDet.Attributes["Version"] != null)
                                        strVersion = xnDet.Attributes["Version"].Value;
                                    if (xnDet.Attributes["ClassName"] != null)
                                        strClassName = xnDet.Attributes["ClassName"].Value;
                                    if (xnDet.Attributes["SupportedScanModes"] != null)
                                        SupportedScanMode = xnDet.Attributes["SupportedScanModes"].Value;
                                    if (xnDet.Attributes["HostName"] != null)
                                        HostName = xnDet.Attributes["HostName"].Value;
                                    if (xnDet.Attributes["PortNumber"] != null)
                                        PortNumber = xnDet.Attributes["PortNumber"].Value;

                                    ReaderDetails objReader = new ReaderDetails();
                                    // readerType is set only when the parent is a ReaderType
                                    // element with a known name. Otherwise it keeps the default of
                                    // ReaderDetails.
                                    if (xnDet.ParentNode != null && xnDet.ParentNode.Name == "ReaderType" && xnDet.ParentNode.Attributes["Name"] != null)
                                    {
                                        // The compare is exact and case-sensitive against the enum
                                        // member names. "generalreaders" would match neither
                                        // branch.
                                        if (xnDet.ParentNode.Attributes["Name"].Value.Equals(ReaderType.GeneralReaders.ToString()))
                                            objReader.readerType = ReaderType.GeneralReaders;
                                        else if (xnDet.ParentNode.Attributes["Name"].Value.Equals(ReaderType.CloudReaders.ToString()))
                                            objReader.readerType = ReaderType.CloudReaders;
                                    }
                                    
                                    objReader.Name = strName;
                                    objReader.Extensions = strExtensions;
                                    objReader.DllName = strDllName;
                                    objReader.Version = strVersion;
                                    // Every reader gets the same category, the first Category
                                    // element's Name read above.
                                    objReader.Category = strCategoryName;
                                    objReader.SupportedScanModes = SupportedScanMode;
                                    objReader.ClassName = strClassName;
                                    objReader.PortNumber = PortNumber;
                                    objReader.HostName = HostName;

                                    // Dictionary.Add throws on a duplicate or null Name. The loop
                                    // then stops and later readers are left out of the result.
                                    if (IsReturnTypeDictionary == true)
                                        dictRetList.Add(objReader.Name, objReader);
                                    else
                                        alReaderList.Add(objReader);
                                }
                            }
                        }
                        else
                        {
                            // Thrown only when the document has no Reader elements at all. It is
                            // logged, and an empty result is returned.
                            throw new Exception("Unable to find tag 'Reader' in readers xml file.");
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAllReaders", objException);
            }

            // Assigned after the catch, so readers collected before a failure still reach the
            // caller.
            if (IsReturnTypeDictionary == true)
                list = dictRetList;
            else
                list = alReaderList;
        }

        /// <summary>
        /// Copies the DLL next to the running assembly and the XML into its XML subfolder. Existing
        /// files with the same names are overwritten, and a failure partway can leave the DLL
        /// copied without its XML.
        /// </summary>
        internal bool AddReader(string ReaderPath, string XmlPath)
        {
            // True only when both copies succeed.
            bool status = false;

            try
            {
                // The target is the folder of the running assembly plus the source file name. For
                // ReaderPath "D:\x\Foo.dll" that is "<assembly folder>\Foo.dll", and the true
                // argument overwrites an existing file.
                File.Copy(ReaderPath, Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + Path.GetFileName(ReaderPath), true);
                // File.Copy does not create folders, so the XML subfolder must already exist next
                // to the assembly. Otherwise this copy throws and false is returned.
                File.Copy(XmlPath, Path.GetDirectoryName(
                    Assembly.GetExecutingAssembly().Location) + @"\XML\" + Path.GetFileName(XmlPath), true);

                status = true;
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddReader", objException);
            }

            return status;
        }

        /// <summary>
        /// This method will let the reader process to resume, if it was paused previously
        /// </summary>
        internal bool Resume(string FilePath, string caseId, out string LastErrorMsg, out int ErrorCode, out string DestinationFoldPath)
        {
            // Only readers that implement ICloudReader can be resumed. Any other stored object
            // fails the cast below, which is logged, and false is returned.
            ICloudReader objReader = null;
            bool IsResumed = false;
            LastErrorMsg = null;
            ErrorCode = 0;
            DestinationFoldPath = string.Empty;
            try
            {
                // Matched by path hex and case id together, so the same file open in two cases
                // resumes only the row for caseId.
                DataRow objDr = GetReaderMapping(MessageClass.ReaderMappingDTCols.FILE_PATH_IN_BYTES + "='" + BitConverter.ToString(GetBytes(FilePath)).Replace("-", "") + "' AND " + MessageClass.ReaderMappingDTCols.CASE_ID + "='" + EscapeFilterValue(caseId) + "'", true);
                if (objDr != null)
                {
                    object objObject = objDr[MessageClass.ReaderMappingDTCols.READER_OBJECT];
                    if (objObject != null)
                    {
                        objReader = (ICloudReader)objObject;
                        IsResumed = objReader.Resume();
                        // The error code and message are read after Resume whatever it returned,
                        // so a false result comes with the reader's reason.
                        ErrorCode = objReader.GetLastErrorCode(out LastErrorMsg);
                        // Reports the reader's m_strDestFolderPath. It stays empty when the lookup
                        // or the cast fails.
                        DestinationFoldPath=objReader.m_strDestFolderPath;
                    }
                    else
                    {
                        // The out values are cleared before the throw, so the caller sees null and
                        // false for a row with no reader object.
                        LastErrorMsg = null;
                        IsResumed = false;
                        throw (new Exception("ICloudReader object is null."));
                    }
                }
                else
                {
                    LastErrorMsg = null;
                    IsResumed = false;
                    throw (new Exception("Unable to find FilePath '" + FilePath + "' in reader mapping dataTable."));
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "Resume", objException);
            }
            return IsResumed;
        }

        /// <summary>
        /// This method will return the last error code and message of the reader
        /// </summary>
        internal int GetLastErrorCode(string FilePath, string caseId, out string ErrorMsg)
        {
            // Zero is returned when the row or reader is missing, and also when the stored object
            // is not an ICloudReader.
            ICloudReader objReader = null;
            ErrorMsg = String.Empty;
            int ErrorCode = 0;
            try
            {
                // Uses the same path-plus-case key as Resume, so both reach the same reader.
                DataRow objDr = GetReaderMapping(MessageClass.ReaderMappingDTCols.FILE_PATH_IN_BYTES + "='" + BitConverter.ToString(GetBytes(FilePath)).Replace("-", "") + "'" + " AND " + MessageClass.ReaderMappingDTCols.CASE_ID + "='" + EscapeFilterValue(caseId) + "'", true);
                if (objDr != null)
                {
                    object objObject = objDr[MessageClass.ReaderMappingDTCols.READER_OBJECT];
                    if (objObject != null)
                    {
                        objReader = (ICloudReader)objObject;
                        ErrorCode = objReader.GetLastErrorCode(out ErrorMsg);
                    }
                    else
                    {
                        throw (new Exception("ICloudReader object is null."));
                    }
                }
                else
                {
                    throw (new Exception("Unable to find FilePath '" + FilePath + "' in reader mapping dataTable."));
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetLastErrorCode", objException);
            }
            return ErrorCode;
        }

        /// <summary>
        /// IReader's Scan Method
        /// </summary>
        internal bool Scan(string p_Name, string FilePath, object p_Parameters)
        {
            // A null p_Parameters throws on GetType, is logged, and gives false.
            try
            {
                // GetType is compared for exact equality, so a subclass of ScanParams or
                // FSReaderScanParams matches no branch and returns false.
                if (p_Parameters.GetType() == typeof(ScanParams) ||
                    p_Parameters.GetType() == typeof(DownloadParams))
                {
                    //This is for readers which implements IReader2 interface
                    return (this.ScanFileOfReader2(p_Name, FilePath, ((ScanParams)p_Parameters)));
                }
                else if (p_Parameters.GetType() == typeof(FSReaderScanParams))
                {
                    //This is for readers which implements IStorageReader interface
                    return (this.ScanFileOfIStorage(p_Name, FilePath, ((FSReaderScanParams)p_Parameters)));
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "Scan", objException);
            }

            // Reached for any unrecognised parameter type. That case returns false without writing
            // to the log.
            return false;
        }

        /// <summary>
        /// Sends a scan to an IReader2 found by path and case id. It returns the reader's own Scan
        /// result, or false if lookup or cast fails.
        /// </summary>
        private bool ScanFileOfReader2(string p_Name, string FilePath, ScanParams p_ScanParameters)
        {
            bool blStatus = false;
            IReader2 objReader2 = null;

            try
            {
                // Scans are looked up by path plus the case id from the scan parameters, so the
                // same file opened in another case is not picked.
                DataRow objDr = GetReaderMapping(MessageClass.ReaderMappingDTCols.FILE_PATH_IN_BYTES + "='" + BitConverter.ToString(GetBytes(FilePath)).Replace("-", "") + "' AND " + MessageClass.ReaderMappingDTCols.CASE_ID + "='" + EscapeFilterValue(p_ScanParameters.m_objGetParams.m_caseID) + "'", true);
                if (objDr != null)
                {
                    object objObject = objDr[MessageClass.ReaderMappingDTCols.READER_OBJECT];
                    if (objObject != null)
                    {
                        objReader2 = (IReader2)objObject;
                        // The reader's result is returned as is. Scanned items arrive separately,
                        // through the relay events hooked in RegisterEvents.
                        blStatus = objReader2.Scan(p_ScanParameters);
                    }
                    else
                    {
                        throw (new Exception("IReader2 object is null."));
                    }
                }
                else
                {
                    throw (new Exception("Unable to find FilePath '" + FilePath + "' in reader mapping dataTable."));
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "ScanFileOfReader2", objException);
            }

            return blStatus;
        }

        /// <summary>
        /// The lookup is by path alone, without case id, unlike ScanFileOfReader2, so the first row
        /// for the path wins.
        /// </summary>
        private bool ScanFileOfIStorage(string p_Name, string FilePath, FSReaderScanParams p_Parameters)
        {
            bool blStatus = false;
            IStorageReader objIStorageReader = null;

            try
            {
                DataRow objDr = GetReaderMapping(MessageClass.ReaderMappingDTCols.FILE_PATH_IN_BYTES + "='" + BitConverter.ToString(GetBytes(FilePath)).Replace("-", "") + "'", true);
                if (objDr != null)
                {
                    object objObject = objDr[MessageClass.ReaderMappingDTCols.READER_OBJECT];
                    if (objObject != null)
                    {
                        objIStorageReader = (IStorageReader)objObject;
                        // An IReader2 stored under this path fails the cast to IStorageReader,
                        // which is logged, and false is returned.
                        blStatus = objIStorageReader.Scan(p_Parameters);
                    }
                    else
                    {
                        throw (new Exception("IStorageReader object is null."));
                    }
                }
                else
                {
                    throw (new Exception("Unable to find FilePath '" + FilePath + "' in reader mapping dataTable."));
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "ScanFileOfIStorage", objException);
            }

            return blStatus;
        }

        /// <summary>
        /// Fetches one contact by path lookup alone. Null means not found, a null reader object or
        /// a failed fetch, and the log tells which.
        /// </summary>
        internal ContactItem GetContact(string FilePath, GetParams objGetParams, ContactID contactID)
        {
            string strFuncName = "GetContact";

            IReader2 objReader2 = null;
            ContactItem objContactItem = null;
            try
            {
                DataRow objDr = GetReaderMapping(MessageClass.ReaderMappingDTCols.FILE_PATH_IN_BYTES + "='" + BitConverter.ToString(GetBytes(FilePath)).Replace("-", "") + "'", true);
                if (objDr != null)
                {
                    object objObject = objDr[MessageClass.ReaderMappingDTCols.READER_OBJECT];
                    if (objObject != null)
                    {
                        objReader2 = (IReader2)objObject;
                        // Whatever the reader returns is passed back unchanged, including null.
                        objContactItem = objReader2.GetContact(objGetParams, contactID);
                    }
                    else
                    {
                        throw (new Exception("IReader2 object is null."));
                    }
                }
                else
                {
                    throw (new Exception("Unable to find FilePath '" + FilePath + "' in reader mapping dataTable."));
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, objException);
            }

            return objContactItem;
        }

        /// <summary>
        /// Fetches one journal entry by path lookup. The null and not-found handling matches
        /// GetContact.
        /// </summary>
        internal JournalItem GetJournal(string FilePath, GetParams objGetParams, JournalID journalID)
        {
            string strFuncName = "GetJournal";

            IReader2 objReader2 = null;
            JournalItem objJournalItem = null;
            try
            {
                DataRow objDr = GetReaderMapping(MessageClass.ReaderMappingDTCols.FILE_PATH_IN_BYTES + "='" + BitConverter.ToString(GetBytes(FilePath)).Replace("-", "") + "'", true);
                if (objDr != null)
                {
                    object objObject = objDr[MessageClass.ReaderMappingDTCols.READER_OBJECT];
                    if (objObject != null)
                    {
                        objReader2 = (IReader2)objObject;
                        objJournalItem = objReader2.GetJournal(objGetParams, journalID);
                    }
                    else
                    {
                        throw (new Exception("IReader2 object is null."));
                    }
                }
                else
                {
                    throw (new Exception("Unable to find FilePath '" + FilePath + "' in reader mapping dataTable."));
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, objException);
            }

            return objJournalItem;
        }

        /// <summary>
        /// This method will serialize the IReader object, invoking IReader.Serialize()
        /// </summary>
        internal bool Serialize(string FilePath, string SerailizeFilePath)
        {
            IReader2 objReader2 = null;
            bool blStatus = false;
            try
            {
                DataRow objDr = GetReaderMapping(MessageClass.ReaderMappingDTCols.FILE_PATH_IN_BYTES + "='" + BitConverter.ToString(GetBytes(FilePath)).Replace("-", "") + "'", true);
                if (objDr != null)
                {
                    object objObject = objDr[MessageClass.ReaderMappingDTCols.READER_OBJECT];
                    if (objObject != null)
                    {
                        objReader2 = (IReader2)objObject;
                        // The reader writes its own state to SerailizeFilePath. This class only
                        // routes the call.
                        blStatus = objReader2.Serialize(SerailizeFilePath);
                    }
                    else
                    {
                        throw (new Exception("IReader2 object is null."));
                    }
                }
                else
                {
                    throw (new Exception("Unable to find FilePath '" + FilePath + "' in reader mapping dataTable."));
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "Serialize", objException);
            }

            return blStatus;
        }

        internal bool DeSerialize(string ReaderName, string FilePath)
        {
            bool blStatus = false;

            try
            {
                DataRow objDr = GetReaderMapping(MessageClass.ReaderMappingDTCols.FILE_PATH_IN_BYTES + "='" + BitConverter.ToString(GetBytes(FilePath)).Replace("-", "") + "'", true);
                if (objDr != null)
                {
                    object objObject = objDr[MessageClass.ReaderMappingDTCols.READER_OBJECT];
                    if (objObject != null)
                    {
                        IReader2 objReader2 = (IReader2)objObject;
                    }
                    else
                    {
                        throw (new Exception("IReader2 object is null."));
                    }
                }
                else
                {
                    throw (new Exception("Unable to find FilePath '" + FilePath + "' in reader mapping dataTable."));
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "DeSerialize", objException);
            }

            return blStatus;
        }

        /// <summary>
        /// This method will stop the processing of the reader
        /// </summary>
        internal bool StopProcess(string FilePath)
        {
            // Returns the reader's StopProcess result. The row and its reader stay in the table
            // afterwards.
            IReader2 objReader2 = null;
            bool blStatus = false;
            try
            {
                DataRow objDr = GetReaderMapping(MessageClass.ReaderMappingDTCols.FILE_PATH_IN_BYTES + "='" + BitConverter.ToString(GetBytes(FilePath)).Replace("-", "") + "'", true);
                if (objDr != null)
                {
                    object objObject = objDr[MessageClass.ReaderMappingDTCols.READER_OBJECT];
                    if (objObject != null)
                    {
                        objReader2 = (IReader2)objObject;
                        blStatus = objReader2.StopProcess();
                    }
                    else
                    {
                        throw (new Exception("IReader2 object is null."));
                    }
                }
                else
                {
                    throw (new Exception("Unable to find FilePath '" + FilePath + "' in reader mapping dataTable."));
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "StopProcess", objException);
            }

            return blStatus;
        }

        /// <summary>
        /// Only sets a flag. GetAttachment reads it before the next fetch, so an attachment fetch
        /// already running still finishes.
        /// </summary>
        internal void StopExport()
        {
            m_blStopExport = true;
        }

        /// <summary>
        /// Adds the count returned by the reader to the running mail total, so totals build up
        /// across folders until ResetVariables sets them back to zero. The total is an unsigned int
        /// and wraps past uint.MaxValue.
        /// </summary>
        internal void GetFolderItems(string FilePath, FolderID p_objFolderID, GetParams objParams)
        {
            // Nothing is returned. The reader's count goes into m_uintTotalMailCnt, and items
            // arrive through the relay events.
            IReader2 objReader2 = null;

            try
            {
                DataRow objDr = GetReaderMapping(MessageClass.ReaderMappingDTCols.FILE_PATH_IN_BYTES + "='" + BitConverter.ToString(GetBytes(FilePath)).Replace("-", "") + "'", true);
                if (objDr != null)
                {
                    object objObject = objDr[MessageClass.ReaderMappingDTCols.READER_OBJECT];
                    if (objObject != null)
                    {
                        objReader2 = (IReader2)objObject;
                        // The add is not under a lock, so totals from two folders read at the same
                        // time are not guarded.
                        m_uintTotalMailCnt += objReader2.GetFolderItems(objParams, p_objFolderID);
                    }
                    else
                    {
                        throw (new Exception("IReader2 object is null."));
                    }
                }
                else
                {
                    throw (new Exception("Unable to find FilePath '" + FilePath + "' in reader mapping dataTable."));
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetFolderItems", objException);
            }
        }

        /// <summary>
        /// A null path switches the lookup to the reader GUID. RegisterEvents already adds this
        /// handler, and each call here adds one more subscription, so the handler then runs once
        /// per subscription.
        /// </summary>
        internal void RegisterAttachmentFoundEvent(string p_strFilePath, string p_strReaderID)
        {
            // The reader id filter escapes quotes. A null p_strReaderID becomes an empty literal
            // and matches only rows whose GUID text is empty.
            IReader2 objReader2 = null;

            try
            {
                DataRow objDr = null;
                if (p_strFilePath != null)
                {
                    objDr = GetReaderMapping(MessageClass.ReaderMappingDTCols.FILE_PATH_IN_BYTES + "='" + BitConverter.ToString(GetBytes(p_strFilePath)).Replace("-", "") + "'", true);
                }
                else
                {
                    objDr = GetReaderMapping(MessageClass.ReaderMappingDTCols.READER_GUID + "='" + EscapeFilterValue(p_strReaderID) + "'", true);
                }

                // Unlike most methods here, a missing row or null reader is ignored silently, with
                // nothing logged.
                if (objDr != null)
                {
                    object objObject = objDr[MessageClass.ReaderMappingDTCols.READER_OBJECT];
                    if (objObject != null)
                    {
                        objReader2 = (IReader2)objObject;
                        objReader2.eGetAttachment += new AttachmentFound(p_objIReader_eGetAttachment);
                    }
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "UnregisterAttachmentFoundEvent", objException);
            }
        }

        /// <summary>
        /// Removes one subscription of the attachment handler. It has no effect when none is left.
        /// </summary>
        internal void UnregisterAttachmentFoundEvent(string p_strFilePath)
        {
            IReader2 objReader2 = null;

            try
            {
                // A null p_strFilePath makes GetBytes return null and the hex conversion throw.
                // That is logged and nothing is removed.
                DataRow objDr = GetReaderMapping(MessageClass.ReaderMappingDTCols.FILE_PATH_IN_BYTES + "='" + BitConverter.ToString(GetBytes(p_strFilePath)).Replace("-", "") + "'", true);
                if (objDr != null)
                {
                    object objObject = objDr[MessageClass.ReaderMappingDTCols.READER_OBJECT];
                    // A missing row or null reader object is ignored without logging, as in
                    // RegisterAttachmentFoundEvent.
                    if (objObject != null)
                    {
                        objReader2 = (IReader2)objObject;
                        objReader2.eGetAttachment -= new AttachmentFound(p_objIReader_eGetAttachment);
                    }
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "UnregisterAttachmentFoundEvent", objException);
            }
        }

        /// <summary>
        /// Asks the reader for a batch of attachments by id. Nothing is returned from this method.
        /// </summary>
        internal void GetAttachmentFromAttachmentIDs(string FilePath, AttachmentID[] p_objAttachmentIDs)
        {
            IReader2 objReader2 = null;

            try
            {
                DataRow objDr = GetReaderMapping(MessageClass.ReaderMappingDTCols.FILE_PATH_IN_BYTES + "='" + BitConverter.ToString(GetBytes(FilePath)).Replace("-", "") + "'", true);
                if (objDr != null)
                {
                    object objObject = objDr[MessageClass.ReaderMappingDTCols.READER_OBJECT];
                    if (objObject != null)
                    {
                        objReader2 = (IReader2)objObject;
                        objReader2.GetAttachmentsFromAttachmentIds(p_objAttachmentIDs);
                    }
                    else
                    {
                        throw (new Exception("IReader2 object is null."));
                    }
                }
                else
                {
                    throw (new Exception("Unable to find FilePath '" + FilePath + "' in reader mapping dataTable."));
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAttachmentFromAttachmentIDs", objException);
            }
        }

        /// <summary>
        /// Copies the raw UTF-16 code units of the string, two bytes per char, in machine byte
        /// order. On a little-endian machine 'C' (0x0043) becomes 43 00. A null string throws here,
        /// is logged and yields null, and the caller's BitConverter.ToString then throws and is
        /// logged by that caller.
        /// </summary>
        private byte[] GetBytes(string str)
        {
            try
            {
            // Length times sizeof(char) gives exactly the bytes of the string. For "ab" that is 4
            // bytes, so BlockCopy copies every code unit and nothing more.
            byte[] bytes = new byte[str.Length * sizeof(char)];
            // BlockCopy needs an array, so ToCharArray makes a char[] whose raw bytes are copied
            // in machine order.
            System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetBytes", objException);
                return null;
            }
        }

        /// <summary>
        /// Inverse of GetBytes. An odd byte count makes BlockCopy overrun the char buffer and
        /// throw, which is logged, and the method returns null.
        /// </summary>
        private string GetString(byte[] bytes)
        {
            try
            {
            // Integer division: 4 bytes give 2 chars, and 5 bytes also give 2 chars. The bytes 43
            // 00 3A 00 become "C:" on a little-endian machine.
            char[] chars = new char[bytes.Length / sizeof(char)];
            System.Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
            return new string(chars);
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetBytes", objException);
                return null;
            }
        }

        /// <summary>
        /// Doubles single quotes so the value stays one string literal inside a DataTable filter.
        /// For example "a'b" becomes "a''b". A null value stays null, and the concatenation then
        /// inserts nothing between the quotes.
        /// </summary>
        private static string EscapeFilterValue(string p_strValue)
        {
            return p_strValue == null ? null : p_strValue.Replace("'", "''");
        }

        /// <summary>
        /// To get a serialized Reader object.
        /// </summary>
        internal object DeserializeReader(string FilePath, string p_DllPath, string ClassName, string p_CaseID, string p_ReaderMd5, object[] p_objParams)
        {
            object objReader = null;
            IReader2 objReader2 = null;

            try
            {
                // The checks on the reader manager and p_objParams come first, so nothing is
                // loaded when either is missing.
                if (objReaderManager != null)
                {
                    if (p_objParams == null)
                    {
                        throw new Exception("source and destination path is null");
                    }

                    // The reader is built from the DLL and class here. objReader is assigned
                    // before the cast below, so if that cast throws, the caller still gets the
                    // object back, with no row and no events hooked.
                    objReader = objReaderManager.GetReader(p_DllPath, ClassName, p_objParams);
                    if (objReader != null)
                    {
                        objReader2 = (IReader2)objReader;

                        // Events are hooked before the row is stored, the same order
                        // CreateInstance uses.
                        RegisterEvents(ref objReader2);
                        Guid Reader_GUID = objReader2.GetReaderGuid();

                        // There is no space before AND here. The expression parser still accepts
                        // it because the closing quote ends the literal.
                        DataRow objDr = GetReaderMapping(MessageClass.ReaderMappingDTCols.FILE_PATH_IN_BYTES + "='" + BitConverter.ToString(GetBytes(FilePath)).Replace("-", "") + "'AND " + MessageClass.ReaderMappingDTCols.CASE_ID + "= '" + EscapeFilterValue(p_CaseID) + "'", true);
                        lock (m_objLock)
                        {
                            // The lookup above ran outside this lock. The add or update happens
                            // under it.
                            if (objDr == null)
                            {
                                // The path stored here comes from the reader's own m_strSrcFilePath,
                                // not from FilePath. Later lookups therefore find this row only if the
                                // two are the same.
                                m_dtReaderMapping.Rows.Add(new object[] { objReader2.m_strSrcFilePath, 
                                                                  Reader_GUID, objReader2, BitConverter.ToString(GetBytes(objReader2.m_strSrcFilePath)).Replace("-", ""), p_CaseID, p_ReaderMd5 });
                            }
                            else
                            {
                                // An existing row keeps its path, GUID, case id and MD5. Only the
                                // live reader object is replaced.
                                objDr[MessageClass.ReaderMappingDTCols.READER_OBJECT] = objReader2;
                        }
                        }
                    }
                }
                else
                {
                    throw new Exception("ReaderManager dlls object is null.");
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "DeserializeReader", objException);
            }

            return objReader;
        }

        /// <summary>
        /// To register a serialized Reader in the reader mapping.
        /// </summary>
        internal bool DeserializeReader(string FilePath, string ReaderGuid, string p_CaseID, string p_ReaderMD5)
        {
            // True only when a new row was added. An existing row for the same MD5 and case gives
            // false without change.
            bool blStatus = false;
            string strFunctionName = "DeserializeReader";

            try
            {
                // An unparseable GUID string throws here, so no row is added and false is
                // returned.
                Guid Reader_GUID = new Guid(ReaderGuid);

                // Keyed by reader MD5 and case id rather than path. The same source with a
                // different MD5 gets a second row.
                DataRow objDr = GetReaderMapping(MessageClass.ReaderMappingDTCols.READER_MD5 + "='" + EscapeFilterValue(p_ReaderMD5) + "'AND " + MessageClass.ReaderMappingDTCols.CASE_ID + "= '" + EscapeFilterValue(p_CaseID) + "'", true);

                lock (m_objLock)
                {
                    if (objDr == null)
                    {
                        // The row is stored with a null reader object. Path lookups find it but
                        // report "object is null" until the object form of DeserializeReader finds
                        // it by path and case id and fills the object in.
                        m_dtReaderMapping.Rows.Add(new object[] { FilePath, Reader_GUID, null, BitConverter.ToString(GetBytes(FilePath)).Replace("-", ""), p_CaseID, p_ReaderMD5 });
                        blStatus = true;
                    }
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, objException);
            }

            return blStatus;
        }

        /// <summary>
        /// To create a Reader object.
        /// This method will create a Reader instance according to FileType
        /// </summary>
        internal object CreateInstance(string FilePath, string p_DllPath, string ClassName, string p_ReaderMd5, string p_CaseID, object[] p_objParams)
        {
            object objReader = null;
            IReader2 objReader2 = null;
            IStorageReader objIStorageReader = null;

            try
            {
                if (objReaderManager != null)
                {
                    // The parameters are checked before the DLL exists check, so a null array is
                    // reported even when the DLL is also missing.
                    if (p_objParams == null)
                    {
                        throw (new Exception("source and destination path is null"));
                    }
                    
                    // The DLL is checked on disk first, so a missing plug-in gives a clear message
                    // instead of a load failure inside GetReader.
                    if (System.IO.File.Exists(p_DllPath))
                    {
                        // objReader is set before either cast below. If the object does not
                        // implement the interface its branch expects, the cast throws and is
                        // logged, but the object is still returned, with no row stored.
                        objReader = objReaderManager.GetReader(p_DllPath, ClassName, p_objParams);
                        if (objReader != null)
                        {
                            // check for logical acquistion. 

                            string strFileExt = Path.GetExtension(FilePath);
                            bool blIsLogicalAcquisition = false;
                            // A file with no extension gives an empty strExtension and is treated
                            // as IReader2.
                            if (!String.IsNullOrEmpty(strFileExt) && strFileExt.ToLower() == ".e01")
                            {
                                blIsLogicalAcquisition = true;
                            }
                            else
                            {
                                blIsLogicalAcquisition = false;
                            }
                            if (blIsLogicalAcquisition == false)
                            {
                                objReader2 = (IReader2)objReader;

                                // Events are hooked before the row is stored, so items reported as
                                // soon as the reader is reachable already reach this class.
                                RegisterEvents(ref objReader2);
                                // The GUID comes from the reader itself, so the row key depends on
                                // what that class reports.
                                Guid Reader_GUID = objReader2.GetReaderGuid();

                                // The key is path plus reader GUID. The same file opened by a
                                // different reader gets its own row, while reopening with the same
                                // reader only swaps the object and keeps the old case id and MD5.
                                DataRow objDr = GetReaderMapping(MessageClass.ReaderMappingDTCols.FILE_PATH_IN_BYTES + "='" + BitConverter.ToString(GetBytes(FilePath)).Replace("-", "") + "' AND " + MessageClass.ReaderMappingDTCols.READER_GUID + "='" + Reader_GUID + "'", false);

                                // The add or update runs under the table lock, separate from the
                                // lookup above.
                                lock (m_objLock)
                                {
                                    if (objDr == null)
                                    {
                                        // Values must stay in the column order set by
                                        // GetBlankReaderMappingDataTable: path, GUID, object, path
                                        // hex, case id, MD5.
                                        m_dtReaderMapping.Rows.Add(new object[] { FilePath, 
                                                                  Reader_GUID, objReader2, BitConverter.ToString(GetBytes(FilePath)).Replace("-", ""), p_CaseID, p_ReaderMd5 });
                                    }
                                    else
                                    {
                                        objDr[MessageClass.ReaderMappingDTCols.READER_OBJECT] = objReader2;
                                    }
                                }
                            }
                            else if (blIsLogicalAcquisition == true)
                            {
                                // An object that does not implement IStorageReader throws
                                // InvalidCastException here, which is logged.
                                objIStorageReader = (IStorageReader)objReader;
                                // Only the file-found and progress events are hooked for this
                                // reader type. The mail, folder and item relays stay unused for
                                // it.
                                RegisterEventsOfIStorageReader(ref objIStorageReader);
                                string Reader_GUID = objIStorageReader.ReaderID;

                                // IStorageReader exposes its id as a string, so it is escaped,
                                // unlike the Guid in the branch above, which cannot contain a
                                // quote.
                                DataRow objDr = GetReaderMapping(MessageClass.ReaderMappingDTCols.FILE_PATH_IN_BYTES + "='" + BitConverter.ToString(GetBytes(FilePath)).Replace("-", "") + "' AND " + MessageClass.ReaderMappingDTCols.READER_GUID + "='" + EscapeFilterValue(Reader_GUID) + "'", false);
                                
                                lock (m_objLock)
                                {
                                    if (objDr == null)
                                    {
                                        // The READER_GUID column receives the string id here,
                                        // where the other branch stores a Guid.
                                        m_dtReaderMapping.Rows.Add(new object[] { FilePath, 
                                                                  Reader_GUID, objIStorageReader, BitConverter.ToString(GetBytes(FilePath)).Replace("-", ""), p_CaseID, p_ReaderMd5 });
                                    }
                                    else
                                    {
                                        objDr[MessageClass.ReaderMappingDTCols.READER_OBJECT] = objIStorageReader;
                                    }
                                }
                            }                            
                        }
                    }
                    else
                    {
                        throw (new Exception("unable to find dll at location '" + p_DllPath + "'"));
                    }
                }
                else
                {
                    throw (new Exception("ReaderManager dlls object is null."));
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateInstance", objException);
            }

            return objReader;
        }

        internal ArrayList GetAllSourceFilePathsFromReaderMapping()
        {
            // Never null. It is empty when the table has no rows or reading fails.
            ArrayList alSrcFilePaths = new ArrayList();

            try
            {
                if (m_dtReaderMapping != null && m_dtReaderMapping.Rows.Count > 0)
                {
                    foreach (DataRow objRow in m_dtReaderMapping.Rows)
                    {
                        // One entry per row. A path stored in several rows, say for two cases or
                        // two readers, appears once for each.
                        alSrcFilePaths.Add(objRow[MessageClass.ReaderMappingDTCols.FILE_PATH]);
                    }
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAllSourceFilePathsFromReaderMapping", objException);
            }

            return alSrcFilePaths;
        }

        /// <summary>
        /// Runs under the same lock as GetReaderMapping, so a lookup never sees a half-cleared
        /// table.
        /// </summary>
        internal void ClearReaderMapping()
        {
            try
            {
                lock (m_objLock)
                {
                    // Rows are dropped without StopProcess or UnregisterEvents, so readers keep
                    // their handlers into this class.
                    m_dtReaderMapping.Rows.Clear();
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "ClearReaderMapping", objException);
            }
        }

        /// <summary>
        /// Every keyed lookup goes through here under m_objLock. When several rows match, only the
        /// first is returned, so callers never see duplicates. When LogError is false, a malformed
        /// filter is swallowed silently and null comes back, the same result as "not found".
        /// </summary>
        internal DataRow GetReaderMapping(string WhereCondition, bool LogError)
        {
            DataRow[] arrDr = null;
            DataRow objDr = null;
            try
            {
                lock (m_objLock)
                {
                    // Select runs under the lock because rows are added and cleared from other
                    // calls while readers report from their own threads.
                    arrDr = m_dtReaderMapping.Select(WhereCondition);
                    if (arrDr != null && arrDr.Length > 0)
                    {
                        objDr = arrDr[0];
                    }
                }
            }
            catch (Exception objException)
            {
                // Lookups that probe for an optional row pass false, and a bad filter then looks
                // like "not found".
                if(LogError)
                    m_objLogFile.LogError(CLASS_NAME, "GetReaderMapping", objException);
            }

            return objDr;
        }

        /// <summary>
        /// Returns null rather than an empty table when there are no rows. The copy holds the same
        /// reader object references, not new readers.
        /// </summary>
        internal DataTable GetAllEntriesOfReaderMappingDT()
        {
            DataTable dtReaderMapping = null;

            try
            {
                if (m_dtReaderMapping != null && m_dtReaderMapping.Rows.Count > 0)
                {
                    // Copy duplicates the schema and rows into a new table, so adding or removing
                    // rows in it leaves the live mapping unchanged.
                    dtReaderMapping = m_dtReaderMapping.Copy();
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAllEntriesOfReaderMappingDT", objException);
            }

            return dtReaderMapping;
        }

        /// <summary>
        /// Subscribes this class to every reader event. The forwarded events are raised on whatever
        /// thread the reader reports from, so Windows Forms subscribers must marshal to the UI
        /// thread themselves.
        /// </summary>
        internal void RegisterEvents(ref IReader2 p_objIReader)
        {
            try
            {
                // Each += adds a separate subscription. Calling this twice on one reader relays
                // every event twice.
                p_objIReader.eGetAttachment += new AttachmentFound(p_objIReader_eGetAttachment);
                p_objIReader.eGetMail += new MailFound(p_objIReader_eGetMail);
                p_objIReader.eventContactFound += new ContactFound(p_objIReader_eventContactFound);
                p_objIReader.eventCalendarFound += new CalendarFound(p_objIReader_eventCalendarFound);
                p_objIReader.eventJournalFound += new JournalFound(p_objIReader_eventJournalFound);
                p_objIReader.eventNoteFound += new NoteFound(p_objIReader_eventNoteFound);
                p_objIReader.eventTaskFound += new TaskFound(p_objIReader_eventTaskFound);
                p_objIReader.eGetMailbox += new MailboxFound(p_objIReader_eGetMailbox);
                p_objIReader.eGetPercentage += new TORTEZA.Reader.UpdatePercentage(p_objIReader_eGetPercentage);
                // Folder and folder-completion events are hooked here too, so every reader passed
                // through here reports both.
                p_objIReader.eGetFolder += new FolderFound(p_objIReader_eGetFolder);               
                p_objIReader.eFolderItemsCompletion += new FolderItemsCompletion(p_objIReader_eFolderItemsCompletion);
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "RegisterEvents", objException);
            }
        }

        internal void RegisterEventsOfIStorageReader(ref IStorageReader p_objIStorageReader)
        {
            try
            {
                // Each call adds one more subscription, so a reader registered twice reports each
                // file twice.
                p_objIStorageReader.eFileFound += new TORTEZA.Storage.FileFound(p_objIStorageReader_eFileFound);
                p_objIStorageReader.eUpdatePercent += new UpdateProgress(p_objIStorageReader_eUpdatePercent);
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "RegisterEventsOfIStoreageReader", objException);
            }
        }

        /// <summary>
        /// Forwards the storage reader's progress value unchanged. Nothing happens when no one
        /// listens.
        /// </summary>
        void p_objIStorageReader_eUpdatePercent(int p_intPercent)
        {
            if (eUpdatePercentage_IStorageReader != null)
            {
                eUpdatePercentage_IStorageReader(p_intPercent);
            }
        }

        /// <summary>
        /// Forwards each SysFile unchanged to eFileFound_IStorageReader subscribers.
        /// </summary>
        void p_objIStorageReader_eFileFound(SysFile p_objFile)
        {
            if (eFileFound_IStorageReader != null)
            {
                eFileFound_IStorageReader(p_objFile);
            }
        }

        /// <summary>
        /// The typed item handlers below pass the reader's item on as object through the matching
        /// relay event. A relay with no subscribers is skipped.
        /// </summary>
        private void p_objIReader_eventTaskFound(TaskItem p_objTask)
        {
           if (eGetTask != null)
           {
               eGetTask(p_objTask);
           }
        }

        private void p_objIReader_eventNoteFound(NoteItem p_objNote)
        {
            if (eGetNote != null)
            {
                eGetNote(p_objNote);
            }
        }

        private void p_objIReader_eventJournalFound(JournalItem p_objJournal)
        {
            if (eGetJournal != null)
            {
                eGetJournal(p_objJournal);
            }
        }

        private void p_objIReader_eventCalendarFound(AppointmentItem p_objAppointment)
        {
            if (eGetCalendar != null)
            {
                eGetCalendar(p_objAppointment);
            }
        }

        private void p_objIReader_eventContactFound(ContactItem p_objContact)
        {
            if (eGetContact != null)
            {
                eGetContact(p_objContact);
            }
        }

        /// <summary>
        /// Passes the completion object through untouched.
        /// </summary>
        private void p_objIReader_eFolderItemsCompletion(ClsFolderCompletion p_ClsFolderCompletion)
        {
            if (eFolderItemsCompleted != null)
            {
                eFolderItemsCompleted(p_ClsFolderCompletion);
            }
        }

        /// <summary>
        /// Raised for folders reported by readers hooked in RegisterEvents.
        /// </summary>
        private void p_objIReader_eGetFolder(object p_obj)
        {
            if (this.eGetFolder != null)
            {
                this.eGetFolder(p_obj);
            }
        }


        /// <summary>
        /// Each -= removes a handler only if the same method was added. Calling this on a reader
        /// never registered has no effect.
        /// </summary>
        internal void UnregisterEvents(IReader2 p_objIReader)
        {
            try
            {
                // Removal uses a new delegate over the same method, which matches the one added in
                // RegisterEvents because delegate equality compares target and method.
                p_objIReader.eGetAttachment -= new AttachmentFound(p_objIReader_eGetAttachment);
                p_objIReader.eGetMail -= new MailFound(p_objIReader_eGetMail);
                p_objIReader.eventContactFound -= new ContactFound(p_objIReader_eventContactFound);
                p_objIReader.eventCalendarFound -= new CalendarFound(p_objIReader_eventCalendarFound);
                p_objIReader.eventJournalFound -= new JournalFound(p_objIReader_eventJournalFound);
                p_objIReader.eventNoteFound -= new NoteFound(p_objIReader_eventNoteFound);
                p_objIReader.eventTaskFound -= new TaskFound(p_objIReader_eventTaskFound);
                p_objIReader.eGetMailbox -= new MailboxFound(p_objIReader_eGetMailbox);
                p_objIReader.eGetPercentage -= new TORTEZA.Reader.UpdatePercentage(p_objIReader_eGetPercentage);
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "UnregisterEvents", objException);
            }
        }

        /// <summary>
        /// The value arrives boxed as object. Anything that is not a boxed int fails the unboxing
        /// and is silently ignored.
        /// </summary>
        private void UpdatePercentage(object p_iPercentatge)
        {
            try
            {
                // Unboxing needs an int exactly. A boxed long or a null throws and is swallowed by
                // the empty catch.
                int iPercentatge = (int)p_iPercentatge;
                if (this.eGetPercentage!=null)
                {
                    this.eGetPercentage(iPercentatge);
                }
            }
            catch
            {
            }
        }

        private void p_objIReader_eGetPercentage(int p_iPercentatge)
        {
            // The reader's value is forwarded unchanged, with no clamping to a 0 to 100 range.
            if (this.eGetPercentage != null)
                this.eGetPercentage(p_iPercentatge);
        }

        private void p_objIReader_eGetMailbox(object p_obj)
        {
            // Forwards the mailbox object unchanged to eGetMailbox subscribers.
            if (this.eGetMailbox != null)
                this.eGetMailbox(p_obj);
        }

        /// <summary>
        /// The two log lines bracket the subscriber call, so a hang or fault inside a subscriber
        /// shows up between them in the log.
        /// </summary>
        private void p_objIReader_eGetMail(object p_obj)
        {
            m_objLogFile.LogInformation("Raising mail found event");
            if (this.eGetMail != null)
                this.eGetMail(p_obj);
            m_objLogFile.LogInformation("After Raising mail found event");
        }

        private void p_objIReader_eGetAttachment(object p_obj)
        {
            // Each subscription on the reader side calls this once, so extra
            // RegisterAttachmentFoundEvent calls multiply the raises here.
            if (this.eGetAttachment != null)
            {
                this.eGetAttachment(p_obj);
            }
        }

        private void objIReader_eGetFolder(object p_obj)
        {
            if (this.eGetFolder != null)
            {
                this.eGetFolder(p_obj);
            }
        }

        /// <summary>
        /// Hands a list of mail ids to the reader found by path. Nothing is returned from this
        /// method.
        /// </summary>
        internal void GetMailList(string FilePath, MailID[] p_MailIds)
        {
            IReader2 objReader2 = null;

            try
            {
                DataRow objDr = GetReaderMapping(MessageClass.ReaderMappingDTCols.FILE_PATH_IN_BYTES + "='" + BitConverter.ToString(GetBytes(FilePath)).Replace("-", "") + "'", true);
                if (objDr != null)
                {
                    object objObject = objDr[MessageClass.ReaderMappingDTCols.READER_OBJECT];
                    if (objObject != null)
                    {
                        objReader2 = (IReader2)objObject;
                        // A null p_MailIds is passed to the reader as is.
                        objReader2.GetMailList(p_MailIds);
                    }
                    else
                    {
                        throw (new Exception("IReader2 object is null."));
                    }
                }
                else
                {
                    throw (new Exception("Unable to find FilePath '" + FilePath + "' in reader mapping dataTable"));
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetMailList", objException);
            }
        }

        /// <summary>
        /// Returns the GUID of the first row with this path, whatever its case id, or null when
        /// none matches.
        /// </summary>
        internal string GetReaderGUID_FilePath(string SourceFilePath)
        {
            string strReaderID = null;
            try
            {
                // Matched by path hex alone. When the file is open in several cases, the first row
                // found supplies the GUID.
                DataRow[] arrDr = m_dtReaderMapping.Select(MessageClass.ReaderMappingDTCols.FILE_PATH_IN_BYTES + "='" + BitConverter.ToString(GetBytes(SourceFilePath)).Replace("-", "") + "'");
                if (arrDr != null && arrDr.Length > 0)
                {
                    // Convert.ToString turns the stored GUID, string or Guid, into its text form.
                    strReaderID = Convert.ToString(arrDr[0][MessageClass.ReaderMappingDTCols.READER_GUID]);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetReaderGUID_FilePath", Ex);
            }
            return strReaderID;
        }

        /// <summary>
        /// Returns the GUID of the first row with this MD5, whatever its case id.
        /// </summary>
        internal string GetReaderGUID_FileMd5(string p_ReaderMd5)
        {
            string strReaderID = null;
            try
            {
                // The MD5 is escaped so a quote in it cannot end the filter literal early.
                DataRow[] arrDr = m_dtReaderMapping.Select(MessageClass.ReaderMappingDTCols.READER_MD5 + "='" + EscapeFilterValue(p_ReaderMd5) + "'");
                if (arrDr != null && arrDr.Length > 0)
                {
                    strReaderID = Convert.ToString(arrDr[0][MessageClass.ReaderMappingDTCols.READER_GUID]);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetReaderGUID_FileMd5", Ex);
            }
            return strReaderID;
        }

        /// <summary>
        /// Fetches one mail by path lookup. Null comes back for a missing row, a null reader or a
        /// null mail from the reader, each logged.
        /// </summary>
        internal object GetMail(string FilePath, MailID p_MailId, GetParams objParams)
        {
            object objMail = null;
            IReader2 objReader2 = null;

            try
            {
                DataRow objDr = GetReaderMapping(MessageClass.ReaderMappingDTCols.FILE_PATH_IN_BYTES + "='" + BitConverter.ToString(GetBytes(FilePath)).Replace("-", "") + "'", true);
                if (objDr != null)
                {
                    object objObject = objDr[MessageClass.ReaderMappingDTCols.READER_OBJECT];
                    if (objObject != null)
                    {
                        objReader2 = (IReader2)objObject;
                        objMail = objReader2.GetMail(objParams, p_MailId);
                        // A null mail is logged as an error but not thrown, so the method still
                        // returns normally with null.
                        if (objMail == null)
                        {
                            m_objLogFile.LogError(CLASS_NAME, "GetMail", "mail object is null from reader.");
                        }
                    }
                    else
                    {
                        throw (new Exception("IReader2 object is null."));
                    }
                }
                else
                {
                    throw (new Exception("Unable to find FilePath '" + FilePath + "' in reader mapping dataTable."));
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetMail", objException);
            }

            return objMail;
        }

        /// <summary>
        /// Fetches one search hit through the reader id carried inside its id chain. Only MailID
        /// and ContactID are served. Any other id type returns null without an error.
        /// </summary>
        internal object GetSearchItem(GenericItemID p_itemId)
        {
            object objItem = null;
            IReader2 objReader2 = null;
            FolderID objFolderId = null;
            MailboxID objMailboxId = null;
            string strReaderId = null;
            DataRow objDr = null;
            object objObject = null;
            GetParams objGetParams = null;

            try
            {
                if (p_itemId == null)
                {
                    throw (new Exception("ItemId object is null."));
                }

                // The id chain runs item, folder, mailbox, reader id. A null link throws
                // NullReferenceException, which is logged, and null is returned.
                objFolderId = p_itemId.m_objFolderID;
                objMailboxId = objFolderId.m_objMailboxId;
                strReaderId = objMailboxId.m_strReaderID;

                // Looked up by reader GUID rather than path, so any row for that reader serves,
                // whatever its case id.
                objDr = GetReaderMapping(MessageClass.ReaderMappingDTCols.READER_GUID + "='" + EscapeFilterValue(strReaderId) + "'", true);
                if (objDr != null)
                {
                    objObject = objDr[MessageClass.ReaderMappingDTCols.READER_OBJECT];
                    if (objObject != null)
                    {
                        objReader2 = (IReader2)objObject;
                        // A fresh GetParams carries only the attachment filter set below. Other
                        // options stay at their defaults.
                        objGetParams = new GetParams();
                        // Attachments are excluded because a search result needs only the item
                        // itself.
                        objGetParams.AttachFilter = new AttachFilterOptions();
                        objGetParams.AttachFilter.ExcludeAll = true;

                        if (p_itemId is MailID)
                        {
                            // Mail fetches and contact fetches each run one at a time through
                            // their own lock, but a mail fetch and a contact fetch can overlap.
                            lock (this.m_searchGetMail)
                            {
                                objItem = objReader2.GetMail(objGetParams, p_itemId as MailID);
                            }
                        }
                        else if (p_itemId is ContactID)
                        {
                            lock (this.m_searchGetContact)
                            {
                                objItem = objReader2.GetContact(objGetParams, p_itemId as ContactID);
                            }
                        }
                    }
                    else
                    {
                        throw (new Exception("IReader2 object is null."));
                    }
                }
                else
                {
                    throw (new Exception("Unable to find reader object for reader guid'" + strReaderId + "' in reader mapping dataTable."));
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetSearchItem", objException);
            }
            finally
            {
                // The finally clears locals only. objItem is left alone, so the return below still
                // carries the fetched item.
                p_itemId = null;
                objReader2 = null;
                objFolderId = null;
                objMailboxId = null;
                strReaderId = null;
                objDr = null;
                objObject = null;
                objGetParams = null;
            }

            return objItem;
        }

        /// <summary>
        /// Attachment fetch for search results through the reader id in the attachment's id chain.
        /// </summary>
        internal object GetSearchAttachment(AttachmentID p_AttachmentID)
        {
            object objItem = null;
            IReader2 objReader2 = null;

            try
            {
                if (p_AttachmentID == null)
                {
                    throw (new Exception("AttachmentID object is null."));
                }

                // The id chain runs attachment, item, folder, mailbox, reader id. A null link
                // throws, is logged, and null is returned.
                FolderID objFolderId = p_AttachmentID.m_objItemID.m_objFolderID;
                MailboxID objMailboxId = objFolderId.m_objMailboxId;
                string strReaderId = objMailboxId.m_strReaderID;

                // Looked up by reader GUID, so the first row for that reader is used, whatever its
                // path or case.
                DataRow objDr = GetReaderMapping(MessageClass.ReaderMappingDTCols.READER_GUID + "='" + EscapeFilterValue(strReaderId) + "'", true);
                if (objDr != null)
                {
                    object objObject = objDr[MessageClass.ReaderMappingDTCols.READER_OBJECT];
                    if (objObject != null)
                    {
                        objReader2 = (IReader2)objObject;
                        // Readers whose type name contains "pstreader" or "edb" are called without
                        // the lock. All other readers are serialized through
                        // m_searchGetAttachment.
                        if ((objReader2).GetType().Name.ToLower().Contains("pstreader") || (objReader2).GetType().Name.ToLower().Contains("edb"))
                        {
                            objItem = objReader2.GetAttachment(p_AttachmentID);
                        }
                        else
                        {
                            lock (this.m_searchGetAttachment)
                            {
                                objItem = objReader2.GetAttachment(p_AttachmentID);
                            }
                        }
                    }
                    else
                    {
                        throw (new Exception("IReader2 object is null."));
                    }
                }
                else
                {
                    throw (new Exception("Unable to find reader object for reader guid'" + strReaderId + "' in reader mapping dataTable."));
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetSearchAttachment", objException);
            }

            return objItem;
        }

        /// <summary>
        /// Same forwarding as GetMailList: the mail id array goes to the reader found by path.
        /// </summary>
        internal void GetMailListFromMailIds(string FilePath, MailID[] p_MailsIDs)
        {
            IReader2 objReader2 = null;

            try
            {
                DataRow objDr = GetReaderMapping(MessageClass.ReaderMappingDTCols.FILE_PATH_IN_BYTES + "='" + BitConverter.ToString(GetBytes(FilePath)).Replace("-", "") + "'", true);
                if (objDr != null)
                {
                    object objObject = objDr[MessageClass.ReaderMappingDTCols.READER_OBJECT];
                    if (objObject != null)
                    {
                        objReader2 = (IReader2)objObject;
                        objReader2.GetMailList(p_MailsIDs);
                    }
                    else
                    {
                        throw (new Exception("IReader2 object is null."));
                    }
                }
                else
                {
                    throw (new Exception("Unable to find FilePath '" + FilePath + "' in reader mapping dataTable."));
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetMailListFromMailIds", objException);
            }
        }

        /// <summary>
        /// Asks the reader for a folder's items by path lookup.
        /// </summary>
        internal void GetMailListFromFolder(string FilePath, FolderID p_objFolderID)
        {
            IReader2 objReader2 = null;

            try
            {
                DataRow objDr = GetReaderMapping(MessageClass.ReaderMappingDTCols.FILE_PATH_IN_BYTES + "='" + BitConverter.ToString(GetBytes(FilePath)).Replace("-", "") + "'", true);
                if (objDr != null)
                {
                    object objObject = objDr[MessageClass.ReaderMappingDTCols.READER_OBJECT];
                    if (objObject != null)
                    {
                        objReader2 = (IReader2)objObject;
                        // The one-argument GetFolderItems is called and its result is ignored, so
                        // m_uintTotalMailCnt is not updated here, unlike GetFolderItems above.
                        objReader2.GetFolderItems(p_objFolderID);
                    }
                    else
                    {
                        throw (new Exception("IReader2 object is null."));
                    }
                }
                else
                {
                    throw (new Exception("Unable to find FilePath '" + FilePath + "' in reader mapping dataTable."));
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetMailListFromFolder", objException);
            }
        }

        /// <summary>
        /// Fetches one attachment by path lookup. The reader's result is returned as is, null
        /// included.
        /// </summary>
        internal object GetAttachment(string FilePath, AttachmentID p_AttachmentId)
        {
            object objAtt = null;
            IReader2 objReader2 = null;

            try
            {
                DataRow objDr = GetReaderMapping(MessageClass.ReaderMappingDTCols.FILE_PATH_IN_BYTES + "='" + BitConverter.ToString(GetBytes(FilePath)).Replace("-", "") + "'", true);
                if (objDr != null)
                {
                    object objObject = objDr[MessageClass.ReaderMappingDTCols.READER_OBJECT];
                    if (objObject != null)
                    {
                        objReader2 = (IReader2)objObject;
                        // No lock is taken here, unlike GetSearchAttachment.
                        objAtt = objReader2.GetAttachment(p_AttachmentId);
                    }
                    else
                    {
                        throw (new Exception("IReader2 object is null."));
                    }
                }
                else
                {
                    throw (new Exception("Unable to find FilePath '" + FilePath + "' in reader mapping dataTable."));
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAttachment", objException);
            }

            return objAtt;
        }

        /// <summary>
        /// Each string is parsed into an AttachmentID, and the reader is found through the reader
        /// id in that id's mailbox. The attachment is then queued for the export consumer. Items
        /// are handled in array order, and a failure on one stops the rest.
        /// </summary>
        internal void GetAttachment(string[] p_AttachmentId)
        {
            object objAtt = null;
            IReader2 objReader2 = null;
            AttachmentID objAttachmentID = null;
            bool blInvokeInitAttachExport = false;

            try
            {
                // A null array throws at Length, is logged, and nothing is queued.
                for (int iCount = 0; iCount < p_AttachmentId.Length; iCount++)
                {
                    // In the demo build mails and attachments together are capped at 50. For
                    // example, 45 mails leave room for 5 attachments.
                    if (MessageClass.IsDemoVersion && (m_uintTotalMailCnt + m_uintTotalAttachmentCnt >= 50))
                    {
                        break;
                    }
                    // The string is turned back into an AttachmentID. The mailbox inside it names
                    // the reader to use.
                    objAttachmentID = AttachmentID.GetAttachmentIDObject(p_AttachmentId[iCount]);

                    // Each attachment is routed by its own reader id, so one array can mix
                    // attachments from different readers.
                    DataRow objDr = GetReaderMapping(MessageClass.ReaderMappingDTCols.READER_GUID + "='" + EscapeFilterValue(objAttachmentID.m_objItemID.m_objFolderID.m_objMailboxId.m_strReaderID) + "'", true);
                    if (objDr != null)
                    {
                        object objObject = objDr[MessageClass.ReaderMappingDTCols.READER_OBJECT];
                        if (objObject != null)
                        {
                            objReader2 = (IReader2)objObject;

                            // The stop request is checked before each fetch. It is consumed here,
                            // reset to false, and the pending attachments are dropped so a later
                            // export starts empty.
                            if (m_blStopExport == true)
                            {
                                m_blStopExport = false;
                                m_objAttachmentsQueue.Clear();   
                                return;
                            }
                            // The fetched object is queued even when it is null, and the counter
                            // still rises.
                            objAtt = objReader2.GetAttachment(objAttachmentID);

                            // Counting happens before the enqueue, so the demo cap check on the
                            // next pass already includes this item.
                            m_uintTotalAttachmentCnt += 1;
                            // Enqueue comes before Set, so a consumer woken by the event always
                            // finds the item in the queue.
                            m_objAttachmentsQueue.Enqueue(objAtt);
                            this.m_objAttachResetEvent.Set();
                            // eStartAttachmentExport is raised once per call, right after the
                            // first item is queued, so the consumer has work waiting when it
                            // starts.
                            if (!blInvokeInitAttachExport)
                            {
                                blInvokeInitAttachExport = true;
                                this.eStartAttachmentExport();
                            }
                        }
                        else
                        {
                            throw (new Exception("IReader2 object is null."));
                        }
                    }
                    else
                    {
                        throw (new Exception("Unable to find READER_GUID '" + objAttachmentID.m_objItemID.m_objFolderID.m_objMailboxId.m_strReaderID + "' in reader mapping dataTable."));
                    }
                }                
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAttachment", objException);
            }
        }

        /// <summary>
        /// Finds the first Reader whose Name matches p_Name, ignoring case. Status becomes true on
        /// a match even if the Category lookup below then throws, so callers can get a DLL name
        /// with Category still null.
        /// </summary>
        internal string GetDllNameAndCategoryAndClassNameFromXmlFile(string p_Name, out string Category, out string ClassName, out bool Status)
        {
            string strDllName = null;
            System.Xml.XmlDocument xmldoc = null;
            Status = false;
            Category = null;
            ClassName = null;

            try
            {
                // A null or empty name is thrown, logged, and null is returned with Status false.
                if (string.IsNullOrEmpty(p_Name))
                {
                    throw (new Exception("dll name is empty."));
                }

                // Reads the same encrypted readers file as GetAllReaderList, decrypted each call.
                if (System.IO.File.Exists(MessageClass.Reader.XML_File_PATH))
                {
                    FileProtection objFileProtection = new FileProtection();

                    string xml = objFileProtection.DecryptXMLFile(MessageClass.Reader.XML_File_PATH);

                    if (!string.IsNullOrEmpty(xml))
                    {
                        xmldoc = new System.Xml.XmlDocument();
                        xmldoc.LoadXml(xml);

                        System.Xml.XmlNodeList xnList = xmldoc.GetElementsByTagName("Reader");
                        if (xnList != null && xnList.Count > 0)
                        {
                            string strName;
                            for (int iCount = 0; iCount < xnList.Count; iCount++)
                            {
                                // A Reader element needs Name, Dll and ClassName attributes to be
                                // considered. One missing ClassName is skipped even if its Name
                                // matches.
                                if (xnList[iCount] != null && xnList[iCount].Name.ToLower() == "Reader".ToLower() 
                                    && xnList[iCount].Attributes["Name"] != null && xnList[iCount].Attributes["Dll"] != null 
                                    && xnList[iCount].Attributes["ClassName"] != null)
                                {
                                    strName = xnList[iCount].Attributes["Name"].Value;
                                    // Case-insensitive match: p_Name "PST" matches a Name of
                                    // "pst".
                                    if (p_Name.ToLower() == strName.ToLower())
                                    {
                                        strDllName = xnList[iCount].Attributes["Dll"].Value;
                                        ClassName = xnList[iCount].Attributes[MessageClass.Writer.CLASS_NAME].Value;
                                        Status = true;
                                        // The first match wins, and later Reader elements with the
                                        // same name are not read.
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            throw (new Exception("Unable to find tag 'Reader' in readers xml file."));
                        }
                    }
                }
                else
                {
                    throw (new Exception("unable to find readers xml file at location '" + MessageClass.Reader.XML_File_PATH + "'"));
                }

                // Category is read only after a match. When nothing matches, xmldoc may be null
                // and must not be touched.
                if (Status == true)
                {
                    System.Xml.XmlNodeList xnList = xmldoc.GetElementsByTagName("Category");
                    if (xnList != null && xnList.Count > 0)
                    {
                        // Only the first Category element is read, the same one GetAllReaderList
                        // applies to every reader.
                        if (xnList[0].Name == "Category" && xnList[0].Attributes["Name"] != null)
                        {
                            Category = xnList[0].Attributes["Name"].Value;
                        }
                        else
                        {
                            throw (new Exception("Unable to find attribute 'Name' for tag 'Category' in readers xml file."));
                        }
                    }
                    else
                    {
                        throw (new Exception("Unable to find tag 'Category' in readers xml file."));
                    }
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetDllNameAndCategoryAndClassNameFromXmlFile", objException);
            }

            return strDllName;
        }

        /// <summary>
        /// The column order here fixes the order of values in every Rows.Add call in this class.
        /// Reordering columns means changing every array passed to Rows.Add.
        /// </summary>
        internal DataTable GetBlankReaderMappingDataTable()
        {
            string strFunctionName = "GetBlankReaderMappingDataTable";

            // The table is created outside the try, so it is returned even if a column add throws.
            // It then has only the columns added before the failure.
            DataTable dtReaderMapping = new DataTable();
            try
            {
                //datatable creation for xml create.
                dtReaderMapping.Columns.Add(MessageClass.ReaderMappingDTCols.FILE_PATH, typeof(string));
                // Stored as text, so lookups by READER_GUID compare strings, as the filters in
                // CreateInstance and GetSearchItem do.
                dtReaderMapping.Columns.Add(MessageClass.ReaderMappingDTCols.READER_GUID, typeof(string));
                // Holds the live reader object, typed object, so IReader2, ICloudReader and
                // IStorageReader instances share one column.
                dtReaderMapping.Columns.Add(MessageClass.ReaderMappingDTCols.READER_OBJECT, typeof(object));
                // The hex of the path's UTF-16 bytes. Every path filter in the class compares
                // against this column rather than FILE_PATH.
                dtReaderMapping.Columns.Add(MessageClass.ReaderMappingDTCols.FILE_PATH_IN_BYTES, typeof(string));
                // Lets one source be open under several cases, each with its own row.
                dtReaderMapping.Columns.Add(MessageClass.ReaderMappingDTCols.CASE_ID, typeof(string));
                // Key used by the four-argument DeserializeReader and GetReaderGUID_FileMd5.
                dtReaderMapping.Columns.Add(MessageClass.ReaderMappingDTCols.READER_MD5, typeof(string));
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, objException);
            }

            return dtReaderMapping;
        }

        /// <summary>
        /// False is returned both when the path is absent and when the table is empty. A null or
        /// empty path is logged and also gives false.
        /// </summary>
        internal bool CheckIfSourceFileIsAlreadyPresent(string SourceFilePath)
        {
            bool blCheck = false;
            try
            {
                if (String.IsNullOrEmpty(SourceFilePath))
                {
                    throw new Exception("Source file path is null.");
                }

                if (m_dtReaderMapping != null && m_dtReaderMapping.Rows.Count > 0)
                {
                    // Any row with the path counts, whatever its case id or reader.
                    DataRow[] arrDr = m_dtReaderMapping.Select(MessageClass.ReaderMappingDTCols.FILE_PATH_IN_BYTES + "='" + BitConverter.ToString(GetBytes(SourceFilePath)).Replace("-", "") + "'");
                    if (arrDr == null || arrDr.Length == 0)
                    {
                        blCheck = false;
                    }
                    else
                    {
                        blCheck = true;
                    }
                }
            }
            catch (Exception excp)
            {
                m_objLogFile.LogError(CLASS_NAME, "CheckIfSourceFileIsAlreadyPresent", excp);
            }
            return blCheck;
        }

        /// <summary>
        /// Clears the mapping and replaces both queues with new instances. Code that still holds
        /// the old queue objects does not see the new ones. Counters and the stop flag are reset
        /// too, so a following export starts from zero.
        /// </summary>
        internal void ResetVariables()
        {
            try
            {
                lock (m_objLock)
                {
                    // The clear runs under the table lock, but the queue and counter resets after
                    // it do not.
                    if (m_dtReaderMapping.Rows.Count > 0)
                    {
                        m_dtReaderMapping.Rows.Clear();
                    }
                }

                // The old queues are abandoned rather than cleared. A consumer still holding one
                // keeps its items.
                m_objMailsQueue = null;
                m_objMailsQueue = new Queue();

                m_objAttachmentsQueue = null;
                m_objAttachmentsQueue = new Queue();

                // Zeroing both counters also lifts the demo cap for the next export.
                m_uintTotalMailCnt = 0;
                m_uintTotalAttachmentCnt = 0;
                // Clears any stop request left unconsumed, so the next export does not end at
                // once.
                m_blStopExport = false;
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "ResetVariables", objException);
            }
        }

        /// <summary>
        /// This method will return the subType of the reader
        /// </summary>
        internal string GetReaderSubType(string FilePath)
        {
            // Returns the reader's subtype string, or null on a missing row or any failure.
            string retr = null;
            try
            {
                DataRow objDr = GetReaderMapping(MessageClass.ReaderMappingDTCols.FILE_PATH_IN_BYTES + "='" + BitConverter.ToString(GetBytes(FilePath)).Replace("-", "") + "'", true);
                if (objDr != null)
                {
                    IReader2 objReader2 = (IReader2)objDr[MessageClass.ReaderMappingDTCols.READER_OBJECT];
                    if (objReader2 != null)
                    {
                        // The result is whatever the reader reports. This class adds nothing to
                        // it.
                        retr = objReader2.GetReaderSubType();
                    }
                }
            }
            catch (Exception)
            {
            }
            return retr;
        }
        #endregion
    }
}
