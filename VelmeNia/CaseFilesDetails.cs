/*
 * Reads batch XML files from a monitored folder and turns each usable File_Details element into a
 * CaseDetails, for which a case and a source-file database entry are created. Each entry created
 * this way goes onto the static xmlQueue, and resetEvent is set so that a waiting consumer can
 * dequeue it. initiate sweeps the whole folder, and addFile handles one file. Both end in ReadXML,
 * which records the file names it accepted per XML path in the Methods object's XmlWithContent.
 * CaseDetails carries one file's data, MessageClass holds shared names and settings, and
 * StartScanParams pairs a case with two scan flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;

namespace VelmeNia
{
    internal class CaseFilesDetails
    {
        private const string CLASS_NAME = "CaseFilesDetails";
        private Logger.ExceptionLogger m_objLogFile;
        /// <summary>
        /// Static and shared by every instance. It is set once per enqueued case and never reset in
        /// this class, so whoever waits on it must reset it.
        /// </summary>
        internal static ManualResetEvent resetEvent = new ManualResetEvent(false);
        /// <summary>
        /// The Synchronized wrapper makes each Enqueue and Dequeue thread-safe on its own. A Count
        /// check followed by a Dequeue is still two separate steps.
        /// </summary>
        internal static Queue xmlQueue = Queue.Synchronized(new Queue());
        private Methods m_objMethod = null;
        /// <summary>
        /// The text a batch file's name, without its extension, must contain. If it is null or
        /// empty when ReadXML first runs, it is replaced with GeneralReaderXmlFileName, and that
        /// value then stays on this instance.
        /// </summary>
        public string XmlFileName;
        internal CaseFilesDetails(Methods p_objMethod)
        {
            m_objLogFile = new Logger.ExceptionLogger("");
            m_objMethod = p_objMethod;
        }

        /// <summary>
        /// Lists every file under the folder and its subfolders, since INPUT_FILE_EXTENSION is
        /// "*.*". It then keeps a file when its lower-cased extension is a substring of
        /// FileTypeToRead. For example, ".xml" passes with ".xml;.txt". FileTypeToRead itself is
        /// not lower-cased, so an upper-case entry there never matches.
        /// </summary>
        internal void initiate(string f_monitorFolder, string FileTypeToRead)
        {
            try
            {
                // A missing folder throws here, and the outer catch logs it, so nothing is queued
                // at all.
                string[] files = Directory.GetFiles(f_monitorFolder, MessageClass.INPUT_FILE_EXTENSION, SearchOption.AllDirectories);
                if (files != null && files.Length > 0)
                {
                    for (int i = 0; i < files.Length; i++)
                    {
                        // This is a per-file try, so a bad file is logged and the loop goes on to
                        // the next one.
                        try
                        {
                            string strFileName = files[i];
                            string ext = Path.GetExtension(strFileName);
                            if (!string.IsNullOrEmpty(ext) && FileTypeToRead.Contains(ext.ToLower()))
                            {
                                this.ReadXML(strFileName);
                            }
                        }
                        catch (Exception exp)
                        {
                            m_objLogFile.LogError(CLASS_NAME, "initiate[For Loop]", exp);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "initiate", exp);
            }
        }
        internal void addFile(string f_filePath)
        {
            this.ReadXML(f_filePath);
        }

        /// <summary>
        /// Loads one batch XML and processes every File_Details element in it. Each element that
        /// has FileName, ScanType and CaseName and does not name an NSF file becomes a case, as
        /// long as CreateCaseAndAddSourceFileDetails reports success. A file that is missing,
        /// misnamed or unreadable only produces a log entry.
        /// </summary>
        internal void ReadXML(string p_XmlFilePath)
        {
            XmlDocument XmlDoc = null;
            XmlNodeList xmlNodes = null;
            ArrayList Readers = null;
            List<string> Lst_FileName = null;
            FileInfo filInfo = null;
            string strFileName = null;
            bool IsProcessed = false;
            try
            {
                if (File.Exists(p_XmlFilePath))
                {
                    filInfo = new FileInfo(p_XmlFilePath);
                    strFileName = filInfo.Name;
                    // Replace removes every occurrence of the extension text, not only the
                    // trailing one. For example, "x.xml_2.xml" with extension ".xml" becomes
                    // "x_2".
                    strFileName = strFileName.Replace(filInfo.Extension, "").Trim();
                    if (string.IsNullOrEmpty(XmlFileName))
                    {
                        XmlFileName = MessageClass.GeneralReaderXmlFileName;
                    }
                    // This is an ordinal, case-sensitive substring test. With the default,
                    // "BRASATRO_Batch_01.xml" is read, but "brasatro_batch.xml" returns here
                    // without any log entry.
                    if (!strFileName.Contains(XmlFileName))
                    {
                        return;
                    }
                   

                    XmlDoc = new XmlDocument();
                    // With no resolver, external DTDs and entities named in the file are not
                    // fetched while it loads.
                    XmlDoc.XmlResolver = null;
                    XmlDoc.Load(p_XmlFilePath);
                    // GetElementsByTagName matches the tag at any depth, not only directly under
                    // the root.
                    xmlNodes = XmlDoc.GetElementsByTagName(MessageClass.CaseFileTagName); //get node list from xml
                    if (xmlNodes != null && xmlNodes.Count > 0)
                    {
                        // The reader list is fetched once per XML file and shared by every node in
                        // it.
                        Readers = m_objMethod.GetAllSupportedSourceTypes(); //get all readers from AssembliesDetails_CSV
                        Lst_FileName = new List<string>();
                        foreach (XmlNode node in xmlNodes) //for each node in xmlnodelist
                        {
                            // An NSF file's entry is left to the NSF scan service.
                            if (node.Attributes[MessageClass.CaseFileAttr_FileName] != null && node.Attributes[MessageClass.CaseFileAttr_ScanType] != null && node.Attributes[MessageClass.CaseFileAttr_CaseName] != null
                                && !node.Attributes[MessageClass.CaseFileAttr_FileName].Value.EndsWith(MessageClass.nsfFileExtension, StringComparison.OrdinalIgnoreCase))
                            {
                                CaseDetails objCase = new CaseDetails();

                                if (node.Attributes[MessageClass.CaseFileAttr_FileName] != null)
                                {
                                    objCase.FileName = node.Attributes[MessageClass.CaseFileAttr_FileName].Value;
                                }
                                if (node.Attributes[MessageClass.CaseFileAttr_ScanType] != null)
                                {
                                    objCase.ScanType = node.Attributes[MessageClass.CaseFileAttr_ScanType].Value;
                                }
                                if (node.Attributes[MessageClass.CaseFileAttr_CaseName] != null)
                                {
                                    objCase.CaseName = node.Attributes[MessageClass.CaseFileAttr_CaseName].Value;
                                }
                                // CaseID is optional. When it is absent, it keeps the empty string
                                // set by the CaseDetails constructor.
                                if (node.Attributes[MessageClass.CaseFileAttr_CaseID] != null)
                                {
                                    objCase.CaseID = node.Attributes[MessageClass.CaseFileAttr_CaseID].Value;
                                }
                                if (node.Attributes[MessageClass.CaseFileAttr_ReaderName] != null)
                                {
                                    objCase.ReaderName = node.Attributes[MessageClass.CaseFileAttr_ReaderName].Value;
                                }
                                if (node.Attributes[MessageClass.ReaderType] != null)
                                {
                                    objCase.ReaderType = node.Attributes[MessageClass.ReaderType].Value;
                                }
                                if (node.Attributes[MessageClass.CaseFileAttr_ReaderMD5] != null)
                                {
                                    objCase.ReaderMD5 = node.Attributes[MessageClass.CaseFileAttr_ReaderMD5].Value;
                                }

                                // Stores the batch XML this case came from on the case object.
                                objCase.XmlFilePath = p_XmlFilePath;
                                // The flag is passed by ref and is changed only when the callee
                                // sets it, so it is cleared for each node. If CreateCase fails, it
                                // stays false.
                                IsProcessed = false;
                                CreateCaseAndAddSourceFileDetails(Readers, ref objCase, ref IsProcessed); //create case
                                // Only processed entries are queued. Both branches add the file
                                // name, so XmlWithContent lists every accepted node whether or not
                                // it was processed.
                                if (IsProcessed)
                                {
                                    Lst_FileName.Add(objCase.FileName);
                                    xmlQueue.Enqueue(objCase);
                                    resetEvent.Set();
                                }
                                else
                                {
                                    Lst_FileName.Add(objCase.FileName);
                                }
                                objCase = null;
                            }
                        }
                        // The first list stored for a path is kept. Reading the same XML path
                        // again does not replace it.
                        if (!m_objMethod.XmlWithContent.ContainsKey(p_XmlFilePath))
                        {
                            m_objMethod.XmlWithContent.Add(p_XmlFilePath, Lst_FileName);
                        }
                        
                    }
                    else
                    {
                        // When the file has no File_Details tags, only this is logged, and nothing
                        // is added to XmlWithContent.
                        m_objLogFile.LogError(CLASS_NAME, "GetCaseFileDetialsFromXmlFile", MessageClass.ErrMsg_UnableToFindTag + " TagName: " + MessageClass.CaseFileTagName + " in XmlFile: '" + p_XmlFilePath + "'");
                    }
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, "GetCaseFileDetialsFromXmlFile", MessageClass.ErrMsg_UnableToFindXmlFile + " at location: '" + p_XmlFilePath + "'");
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetCaseFileDetialsFromXmlFile", exp);
            }
            XmlDoc = null;
            xmlNodes = null;
            Readers = null;
        }
        /// <summary>
        /// Fills in E01 fields from FileName, taken as "container,inner path". For example,
        /// "D:\img.E01,Inbox\a.pst" gives E01FileName "D:\img.E01" and E01SelectedFileName
        /// "Inbox\a.pst". The source-file row with that container name supplies an MD5, which names
        /// the file CasewisePath\E01FolderPath\&lt;MD5&gt;.dat. That file holds a binary-serialized
        /// DataTable, and the Tag of its row whose FilePath equals the inner path is stored. A name
        /// with no comma, or one with no matching row, throws; the catch then logs it, and the E01
        /// fields stay unset.
        /// </summary>
        private void GetE01Params(ref CaseDetails p_CaseDetails, string CasewisePath)
        {
            m_objLogFile.LogInformation(CLASS_NAME + "---In GetE01Params");
            string FileName = null;
            TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter[] fltArray = null;
            string Md5Value = null;
            System.Data.DataTable EmbeddedFileDeatils = null;
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter objBinaryFormater = null;
            string strEmbeddedFileRepostoryPath = null;
            System.IO.FileStream objFileStream = null;
            string filterExp = null;
            System.Data.DataRow[] Row = null;
            try
            {
                string strE01_FileName = p_CaseDetails.FileName;
                string[] arrFileName = strE01_FileName.Split(',');
                FileName = arrFileName[0];

                fltArray = new TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter[1] { new TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter("SrcFileName", TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator.Equal, FileName) };
                System.Data.DataSet sourceFileDetails = m_objMethod.GetRecordsFromDB(string.Empty, p_CaseDetails.CaseID, TORTEZA.PrinoVex.MailExaminer.StorageFramework.TableType.SourceFile_Table, fltArray);
                if (sourceFileDetails != null && sourceFileDetails.Tables[0] != null && sourceFileDetails.Tables[0].Rows.Count > 0)
                {
                    Md5Value = sourceFileDetails.Tables[0].Rows[0]["MD5Value"].ToString();
                    strEmbeddedFileRepostoryPath = CasewisePath + "\\" + m_objMethod.E01FolderPath + "\\" + Md5Value + ".dat";
                    objBinaryFormater = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    objFileStream = System.IO.File.Open(strEmbeddedFileRepostoryPath, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite);
                    EmbeddedFileDeatils = (System.Data.DataTable)objBinaryFormater.Deserialize(objFileStream);
                    // Single quotes are doubled for DataTable.Select expression syntax. For
                    // example, "O'Neil.pst" becomes 'O''Neil.pst'.
                    filterExp = "FilePath='" + arrFileName[1].Replace("'", "''") + "'";
                    Row = EmbeddedFileDeatils.Select(filterExp);
                    p_CaseDetails.m_objFileObject = Row[0]["Tag"];
                    p_CaseDetails.E01FileName = FileName;
                    p_CaseDetails.E01SelectedFileName = arrFileName[1];
                }
                
            }

            catch (System.Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, " GetE01Params ", exp);
            }
            m_objLogFile.LogInformation(CLASS_NAME + "---Out GetE01Params");
        }
        /// <summary>
        /// Creates or opens the case, and only when CreateCase returns true does it fill the case's
        /// storage, reader and DLL details and add a source-file row in the InQueue state at "0 %".
        /// IsProcessed receives that row's result. An exception after CreateCase is logged and
        /// leaves IsProcessed unchanged.
        /// </summary>
        private void CreateCaseAndAddSourceFileDetails(ArrayList Readers, ref CaseDetails f_CaseDetails, ref bool IsProcessed)
        {
            string METHOD_NAME = "CreateCaseAndAddSourceFileDetails";
            string AppStoragePath = string.Empty;
            string DllName = string.Empty;
            string CaseID = string.Empty;
            string CateGory;
            string Class;
            string MD5Value;
            string ReaderName;
            try
            {
                CaseID = f_CaseDetails.CaseID;
                
                bool Iscased = m_objMethod.CreateCase(f_CaseDetails.CaseName, CaseID);
                if (Iscased)
                {
                    AppStoragePath = m_objMethod.GetServiceStartUpPath();

                    AppStoragePath = m_objMethod.CreateAppStoragePathAccordingToCase(CaseID);
                    ReaderName = f_CaseDetails.ReaderName;
                    // Looks up the DLL name, category and class that match ReaderName in the
                    // supported-reader list.
                    m_objMethod.GetDllName(
                              Readers, ReaderName, out DllName, out CateGory,
                              out Class); //all readers, file source type from GetAllSupportedSourceTypes

                    // Every entry is recorded as an Advance scan. The ScanType attribute read from
                    // the XML is not consulted here.
                    MessageClass.ScanType ScanType = MessageClass.ScanType.Advance;

                    // This runs before AssignAppStoragePath_DB and before the source-file row is
                    // added, so the E01 fields are already on the case when it is passed to
                    // AddFileDetailsToSourceFileTable.
                    if (!string.IsNullOrEmpty(f_CaseDetails.ReaderType) && f_CaseDetails.ReaderType.Equals(MailExaminerManager.MailExaminerManager.ReaderType.E01Reader.ToString()))
                    { 
                        GetE01Params(ref f_CaseDetails,AppStoragePath);
                    }

                    m_objMethod.AssignAppStoragePath_DB(AppStoragePath); //for storage path and data base path
                    f_CaseDetails.CaseID = CaseID;
                    f_CaseDetails.CaseCreated = true;
                    f_CaseDetails.ClassName = Class;
                    f_CaseDetails.DllName = DllName;
                    f_CaseDetails.ReaderName = ReaderName;
                    f_CaseDetails.Category = CateGory;
                    f_CaseDetails.AppDestinationPath = AppStoragePath;

                    // FullName resolves a relative FileName against the process's current
                    // directory. The E01 branch passes FileName unchanged, since it holds the
                    // "container,inner path" pair.
                    FileInfo fn = new FileInfo(f_CaseDetails.FileName); //create file info
                    if (!string.IsNullOrEmpty(f_CaseDetails.ReaderType) && f_CaseDetails.ReaderType.Equals(MailExaminerManager.MailExaminerManager.ReaderType.E01Reader.ToString()))
                    {
                        IsProcessed = m_objMethod.AddFileDetailsToSourceFileTable(string.Empty, ReaderName, false, f_CaseDetails.FileName, TORTEZA.MailExaminerCommon.Common_Message.GetEnumDescription(TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.SourceFilesInfo.FileScanStatus.InQueue), ScanType.ToString(), "0 %", CaseID, out MD5Value, f_CaseDetails);
                    }
                   
                    else
                    {
                        IsProcessed = m_objMethod.AddFileDetailsToSourceFileTable(string.Empty, ReaderName, false, fn.FullName, TORTEZA.MailExaminerCommon.Common_Message.GetEnumDescription(TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.SourceFilesInfo.FileScanStatus.InQueue), ScanType.ToString(), "0 %", CaseID, out MD5Value, f_CaseDetails); //add source file entry
                    }
                    f_CaseDetails.MD5Value = MD5Value;
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
            }
            finally
            {
                Readers = null;
            }
        }

    }
    /// <summary>
    /// Holds one file's details. ReadXML fills them from the XML, CreateCaseAndAddSourceFileDetails
    /// fills them from case creation, and the object then travels through the queue. CaseID starts
    /// as an empty string instead of null.
    /// </summary>
    internal class CaseDetails
    {
        internal string CaseID;
        internal string FileName;
        internal string MD5Value;
        internal string ScanType;
        internal string Status;
        internal string CaseName;
        internal string DllName;
        internal string ClassName;
        internal string ReaderName;
        internal bool CaseCreated;
        internal string Category;
        internal string AppDestinationPath;
        internal string XmlFilePath;
        internal string ReaderMD5;
        /// <summary>
        /// Set only for E01-reader cases, from the Tag column of the matching row in the
        /// deserialized table.
        /// </summary>
        internal object m_objFileObject;
        internal string ReaderType;
        internal string E01SelectedFileName;
        internal string E01FileName;
        public CaseDetails()
        {
            CaseID = string.Empty;
        }
    }
    /// <summary>
    /// Holds XML tag and attribute names, config keys, file names and messages. The static fields
    /// that are not const can be reassigned, and a change affects the whole process.
    /// </summary>
    internal static class MessageClass
    {
        internal const string nsfFileExtension = ".nsf";
        internal const string CaseFileTagName = "File_Details";
        internal const string GeneralReaderXmlFileName = "BRASATRO_Batch";
        internal const string CloudReaderXmlFile = "CloudReaderXmlFile";
        internal const string CaseFileAttr_FileName = "FileName";
        internal const string ReaderType = "ReaderType";
        internal static string CaseFileAttr_ReaderMD5 = "ReaderMD5";
        internal const string CaseFileAttr_ScanType = "ScanType";
        internal const string CaseFileAttr_CaseName = "CaseName";
        internal const string CaseFileAttr_CaseID = "CaseId";
        internal const string CaseFileAttr_ReaderName = "ReaderName";
        internal const string CaseFileAttr_Status = "Status";
        internal const string RootStorageFolderName = "BRASATRO";
        internal const string StorageFolderName = "MailXaminer";
        internal const string DataBaseName = "MailXaminer.db";
        internal const string LogDBName = "MailXaminerLogs.db";
        internal static string str_HotUploaderName = "Hot_Uploader";
        internal static string AppDestinationPathWithoutCase = "";
        internal static string KeywordSearchFolder = "TORTEZAKeywordSearch";
        internal static string DataBasePath = "";
        internal static string LogDBPath = "";
        internal const string CONFIG_SYNCFROM_UI = "SyncFromUI";
        internal const string CONFIG_CALCULATE_DUPLICATE = "CalculateDuplicate";
        internal const string CONFIG_CALCULATE_MD5_VALUE = "CalculateMD5HashValue";
        internal const string CONFIG_THREAD_COUNT = "Thread_Count";
        internal static int PreviousCaseID = 0;
        internal static string CurrentCaseName = null;
        internal static string CASE_STATUS_DELETED = "Deleted";
        internal static string CASE_STATUS_OPEN = "Open";
        /// <summary>
        /// A search pattern that matches every file, so choosing by extension is left to the
        /// caller's FileType check.
        /// </summary>
        internal static string INPUT_FILE_EXTENSION = "*.*";
        internal static string EMLSEARCHDLLNAME = "PrinoVex.ISearch.EMLSearch.dll";
        internal const string TotalMails = "MailCount";
        internal static string FolderCountFileName = "R_HTFC.dat";
        internal static string DupMailDTFileName = "R_DMDT.dat";
        internal static string CaseWiseMailCountFileName = "R_CMFM.dat";
        internal static string str_HotUploaderPath = string.Empty;
        internal static bool CalculateMd5Value;
        internal static string m_ConfigAttr_StopScanningFilePath = "StopScanningFilePath";
        internal static string m_ConfigAttr_StopScanningCaseID = "StopScanningCaseID";
        internal const string Restart = "_Restart";
        internal static string Batch_Service_Name = "PrinoVexBatchIndexer";
        internal static string ErrMsg_UnableToFindXmlFile = "Unable to find xml file at location";
        internal static string ErrMsg_UnableToFindTag = "Unable to find tag";
        internal static string ErrMsg_EntryAlreadyExists = "An entry already exists.";
        internal static string ErrMsg_InvalidCharsInCaseName = "Case name contains invalid characters.";
        internal static string ErrMsg_AlreadyExists = " already exists.";
        internal static string ErrMsg_UnableToAddCase = "Unable to add case";
        internal static string ErrMsg_AllReadetsListIsEmpty = "All readers list is empty.";

        internal enum ScanType
        {
            Quick,
            Advance
        }
        /// <summary>
        /// Returns the text of the first DescriptionAttribute on the enum member, or the member's
        /// name when it has none. A value that is not a single named member, such as (ScanType)5,
        /// has no field to find, so fi is null and the call throws.
        /// </summary>
        internal static string GetEnumDescription(Enum value)
        {
            System.Reflection.FieldInfo fi = value.GetType().GetField(value.ToString());
            System.ComponentModel.DescriptionAttribute[] attributes = (System.ComponentModel.DescriptionAttribute[])fi.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
            if (attributes != null && attributes.Length > 0)
            {
                return attributes[0].Description;
            }
            else
            {
                return value.ToString();
            }
        }
    }
    /// <summary>
    /// A read-only bundle of a case and two flags that travels as a single object. Only the
    /// reference to the CaseDetails is kept, so changes made to its fields elsewhere show through
    /// ObjCaseDetails.
    /// </summary>
    internal class StartScanParams
    {
        private CaseDetails m_CaseFile;
        private bool m_CalculateDup;
        private bool m_SyncFromUI;
        public StartScanParams(CaseDetails p_objCaseDetails, bool p_CalculateDup, bool p_SyncFromUI)
        {
            m_CaseFile = p_objCaseDetails;
            m_CalculateDup = p_CalculateDup;
            m_SyncFromUI = p_SyncFromUI;
        }

        internal CaseDetails ObjCaseDetails
        {
            get
            {
                return m_CaseFile;
            }
        }

        internal bool IsCalculateDup
        {
            get
            {
                return m_CalculateDup;
            }
        }

        internal bool IsSyncFromUI
        {
            get
            {
                return m_SyncFromUI;
            }
        }
    }
}
