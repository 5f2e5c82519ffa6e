/*
 * Keeps an in-memory table of a case's source entries for a grid to bind to, and writes those
 * entries to XML files in the case folder. An entry can be a file, a folder, an archive path or an
 * account user name. Rows enter through AddFileToDT, which checks the file system, or
 * LoadFileToDT, which takes the values as given; both refuse a second row with the same FilePath.
 * RefreshUIStatus gets the case's source rows from the business layer and lets
 * UpdateSrcFilesDT_Server merge or adjust them, then copies scan progress into matching rows and
 * adds rows that are missing. Filter strings built from outside values go through
 * EscapeFilterValue or EscapeLikeValue first, and most methods log exceptions through the shared
 * logger and return a default instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using MailExaminerManager;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using System.Collections;
namespace MailExaminer.Classes
{
    /// <summary>
    /// Every method works on the table held in m_objAllFileDT, reached either through AllFileDT or
    /// the field directly, so replacing the table through the setter changes what all later calls
    /// read and write.
    /// </summary>
    class AllFilePresenter
    {
        /// <summary>
        /// Passed to every LogError call so that log entries name this class alongside the method.
        /// </summary>
        private const string CLASS_NAME = "AllFilePresenter";
        private DataTable m_objAllFileDT;
        BusinessLogic m_objBusinessLogic;
        /// <summary>
        /// Static, so all instances of this presenter write through the same logger object.
        /// </summary>
        public static Logger.ExceptionLogger m_objLogFile = new Logger.ExceptionLogger("");
        /// <summary>
        /// Created and wired in InitFileWatcher; its Changed events are routed to
        /// m_objWatcher_Changed.
        /// </summary>
        FileSystemWatcher m_objWatcher;
        
       
        /// <summary>
        /// The getter returns the live table, not a copy, so edits made through a bound grid land
        /// in the same rows these methods search and update.
        /// </summary>
        public DataTable AllFileDT
        {
            get
            {
                return m_objAllFileDT;
            }
            set
            {
                m_objAllFileDT = value;
            }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public AllFilePresenter(BusinessLogic p_objLogic)
        {
            // Stored first because later methods call the business logic for folder creation, file
            // type names, reader lookups and server queries.
            m_objBusinessLogic = p_objLogic;
            // Starts from the empty schema supplied by DataStore, which provides the columns that
            // the row builders below write into by name.
            AllFileDT = DataStore.GetEmptyAllFileDT();
            // Any exception while setting up the watcher is caught and logged inside
            // InitFileWatcher, so construction still completes.
            InitFileWatcher();
        }
        /// <summary>
        /// Initializes a new FileWatcher object
        /// </summary>
        void InitFileWatcher()
        {
            string CLASS_METHOD = "InitFileWatcher";
            try
            {
                 m_objWatcher = new FileSystemWatcher();
                 m_objWatcher.Path = "";
                 // Only size, last-write and last-access changes are reported; creations,
                 // deletions and renames are not part of this filter.
                 m_objWatcher.NotifyFilter = NotifyFilters.Size|NotifyFilters.LastWrite
                       |NotifyFilters.LastAccess ;

                 // The pattern from MessageClass limits which file names can raise Changed events.
                 m_objWatcher.Filter = MessageClass.str_FileWatcherFilter;

                 //Attaching Eventhandler from File Changes
                 m_objWatcher.Changed += new FileSystemEventHandler(m_objWatcher_Changed);
               
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the watcher may be left partly
                // configured.
                m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD, ex);
            }
        }
        void m_objWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            string CLASS_METHOD = "m_objWatcher_Changed";
        }

        /// <summary>
        /// Escapes a value that is placed between single quotes in a DataTable filter expression
        /// </summary>
        private static string EscapeFilterValue(string p_strValue)
        {
            // Doubling each single quote keeps the value inside the quoted filter literal, e.g.
            // C:\Mail's\a.pst becomes C:\Mail''s\a.pst. A null value is passed through unchanged.
            return p_strValue == null ? p_strValue : p_strValue.Replace("'", "''");
        }

        /// <summary>
        /// Escapes a value that is placed inside a LIKE pattern of a DataTable filter expression
        /// </summary>
        private static string EscapeLikeValue(string p_strValue)
        {
            // In a DataTable LIKE pattern, * and % are wildcards and brackets form an escape, so
            // each of these is wrapped in brackets to match literally: 50% becomes 50[%] and a[1]
            // becomes a[[]1[]]. Single quotes are doubled as in EscapeFilterValue. The loop needs
            // a non-null value.
            StringBuilder objBuilder = new StringBuilder();
            foreach (char ch in p_strValue)
            {
                switch (ch)
                {
                    case '*':
                    case '%':
                    case '[':
                    case ']':
                        objBuilder.Append('[').Append(ch).Append(']');
                        break;
                    case '\'':
                        objBuilder.Append("''");
                        break;
                    default:
                        objBuilder.Append(ch);
                        break;
                }
            }
            return objBuilder.ToString();
        }

        #region AllFileDataTableMethods
        /// <summary>
        /// Adds a new file to the AllFile DataTable
        /// </summary>
        /// <param name="p_objParams">XML File values</param>
        internal bool AddFileToDT(MessageClass.XMLFileValues p_objParams)
        {
            // Returns true only when a row was appended; a duplicate, an unlisted reader type or
            // any exception leaves the table unchanged and returns false.
            string CLASS_METHOD = "AddFileToDT";
            bool blnIsadded=false;
            DataRow objRow = null;
            FileInfo objFileInfo = null;
            DirectoryInfo objDirectoryInfo = null;
            try
            {
                // The reader type decides which value keys the row and which columns are filled; a
                // type not listed here adds nothing.
                switch (p_objParams.ReaderType)
                {
                    case MailExaminerManager.MailExaminerManager.ReaderType.GeneralReaders: case MailExaminerManager.MailExaminerManager.ReaderType.Eml:
                        bool blnIsAFile=false;
                        // GetAttributes throws when the path does not exist, so a missing file or
                        // folder ends in the catch block and the method returns false.
                        FileAttributes attributes = File.GetAttributes(p_objParams.FilePath);
                        if ((attributes & FileAttributes.Directory) == FileAttributes.Directory)
                        {
                            blnIsAFile = false;
                        }
                        else
                        {
                            blnIsAFile = true;
                        }
                        //for eml there is a chance that the UID added to scanqueue may be a folder, so check here
                        if (!blnIsAFile || File.Exists(p_objParams.FilePath))
                        {
                            // A row that already carries this FilePath stops the add and returns
                            // false.
                            if (CheckFileIsExistsInDT(AllFileDT, p_objParams.FilePath))
                            {
                                return blnIsadded;
                            }
                                objRow = AllFileDT.NewRow();
                           
                                // Files get a full path, their name and a size in MB; folders get
                                // a full path and the folder's own name, but no Size value.
                                if (blnIsAFile)
                                {
                                    objFileInfo = new FileInfo(p_objParams.FilePath);
                                    objRow["FilePath"] = objFileInfo.FullName;
                                    objRow["FileName"] = Path.GetFileName(objFileInfo.FullName);
                                    // Size holds the formatted string from GetFileSizeInMB, e.g.
                                    // 3,145,728 bytes gives 3.00.
                                    objRow["Size"] = GetFileSizeInMB(objFileInfo.Length);
                                }
                                else
                                {
                                    objDirectoryInfo = new DirectoryInfo(p_objParams.FilePath);
                                    objRow["FilePath"] = objDirectoryInfo.FullName;
                                    objRow["FileName"] = objDirectoryInfo.Name;
                                }
                                objRow["Type"] = p_objParams.FileType;
                                objRow["ScanMode"] = p_objParams.ScanType;
                                objRow["Percent"] = p_objParams.Percent;
                                objRow["Status"] = p_objParams.Status;
                                objRow["ReaderType"] = p_objParams.strReaderType;
                                // New rows start with an empty upload status; LoadFileToDT copies
                                // the stored one instead.
                                objRow["UploadStatus"] = "";
                                // A row whose status text equals the Not_Scanned description gets
                                // CheckBox set to false; for any other status the column keeps its
                                // default.
                                if (p_objParams.Status == MessageClass.GetEnumDescription(SourceFilesInfo.FileScanStatus.Not_Scanned))
                                {
                                    objRow["CheckBox"] = false;
                                }
                                AllFileDT.Rows.Add(objRow);
                                blnIsadded = true;
                        }
                        break;
                    // Account entries have no path, so the user name serves as FilePath, as
                    // FileName and as the key for the duplicate check.
                    case MailExaminerManager.MailExaminerManager.ReaderType.Advance:
                        if (CheckFileIsExistsInDT(AllFileDT, p_objParams.UserName))
                        {
                            return blnIsadded;
                        }
                        objRow = AllFileDT.NewRow();
                        objRow["FilePath"] = p_objParams.UserName;
                        objRow["FileName"] = p_objParams.UserName;
                        objRow["Type"] = p_objParams.ReaderName;
                        objRow["ScanMode"] = p_objParams.ScanType;
                        objRow["Percent"] = p_objParams.Percent;
                        objRow["Status"] = p_objParams.Status;
                        objRow["ReaderType"] = p_objParams.strReaderType;
                        objRow["UploadStatus"] = "";
                        if (p_objParams.Status == MessageClass.GetEnumDescription(SourceFilesInfo.FileScanStatus.Not_Scanned))
                        {
                            objRow["CheckBox"] = false;
                        }
                        AllFileDT.Rows.Add(objRow);
                        blnIsadded = true;
                        
                        break;
                    // Archive entries take the path and size exactly as given without touching the
                    // file system, and set neither UploadStatus nor CheckBox.
                    case MailExaminerManager.MailExaminerManager.ReaderType.DBArchieve:
                        
                        if (CheckFileIsExistsInDT(AllFileDT, p_objParams.FilePath))
                        {
                            return blnIsadded;
                        }
                        objRow = AllFileDT.NewRow();
                        objRow["FilePath"] = p_objParams.FilePath;
                        objRow["FileName"] = Path.GetFileName(p_objParams.FilePath);
                        objRow["Type"] = p_objParams.ReaderName;  
                        objRow["ScanMode"] = p_objParams.ScanType;
                        objRow["Percent"] = p_objParams.Percent;
                        objRow["Status"] = p_objParams.Status;
                        objRow["ReaderType"] = p_objParams.strReaderType;                    
                        objRow["Size"] =p_objParams.Size;
                        AllFileDT.Rows.Add(objRow);
                        blnIsadded = true;
                        break;
                }
            }
            catch (Exception x)
            {
                m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD, x);
            }
            finally
            {
                objFileInfo = null;
            }
            return blnIsadded;
        }
        /// <summary>
        /// Adds a new file to the AllFile DataTable only. Wont add it into XML
        /// </summary>
        /// <param name="p_objParams">XML File values</param>
        internal bool LoadFileToDT(MessageClass.XMLFileValues p_objParams)
        {
            // Rebuilds rows from stored values. Unlike AddFileToDT, it never checks the file
            // system, and it keeps the stored size, mail count, MD5, upload status and database
            // path.
            string CLASS_METHOD = "AddFileToDT";
            bool blnIsadded = false;
            DataRow objRow = null;
            try
            {
                // Handles the same three reader groups as AddFileToDT; any other type leaves the
                // table unchanged and returns false.
                switch (p_objParams.ReaderType)
                {
                    case MailExaminerManager.MailExaminerManager.ReaderType.GeneralReaders: case MailExaminerManager.MailExaminerManager.ReaderType.Eml:
                        if (CheckFileIsExistsInDT(AllFileDT, p_objParams.FilePath))
                        {
                            return blnIsadded;
                        }
                        {
                            objRow = AllFileDT.NewRow();
                            objRow["FilePath"] = p_objParams.FilePath;
                            // Path.GetFileName returns an empty string for a path that ends in a
                            // separator, e.g. C:\Mails\, so the whole path is shown as the name
                            // instead.
                            if (!string.IsNullOrEmpty(Path.GetFileName(p_objParams.FilePath)))
                            {
                                objRow["FileName"] = Path.GetFileName(p_objParams.FilePath);
                            }
                            else
                            {
                                objRow["FileName"] = p_objParams.FilePath;
                            }
                            // Size is stored as the string supplied, not recomputed from the file.
                            objRow["Size"] = p_objParams.Size;
                            objRow["MailCount"] = p_objParams.MailCount;
                            objRow["Type"] = p_objParams.FileType;
                            objRow["ScanMode"] = p_objParams.ScanType;
                            objRow["Percent"] = p_objParams.Percent;
                            objRow["Status"] = p_objParams.Status;
                            objRow["ReaderType"] = p_objParams.strReaderType;
                            objRow["ReaderMD5"] = p_objParams.ReaderMd5;
                            objRow["UploadStatus"] = p_objParams.UploadStatus;
                            objRow["APPDBPATH"] = p_objParams.AppDBPath;
                            if (p_objParams.Status == MessageClass.GetEnumDescription(SourceFilesInfo.FileScanStatus.Not_Scanned))
                            {
                                objRow["CheckBox"] = false;
                            }
                            AllFileDT.Rows.Add(objRow);
                            blnIsadded = true;
                        }
                        break;
                    // Uses the same user-name keying as AddFileToDT, and also copies the stored
                    // MD5, upload status and database path.
                    case MailExaminerManager.MailExaminerManager.ReaderType.Advance:
                        if (CheckFileIsExistsInDT(AllFileDT,  p_objParams.UserName))
                        {
                            return blnIsadded;
                        }
                        objRow = AllFileDT.NewRow();
                        objRow["FilePath"] = p_objParams.UserName;//Assinging user Name cause loading time theirs no file Path
                        objRow["FileName"] = p_objParams.UserName;//Assinging user Name cause loading time theirs no file Path
                        objRow["Type"] = p_objParams.ReaderName;
                        objRow["ScanMode"] = p_objParams.ScanType;
                        objRow["Percent"] = p_objParams.Percent;
                        objRow["Status"] = p_objParams.Status;
                        objRow["ReaderType"] = p_objParams.strReaderType;
                        objRow["ReaderMD5"] = p_objParams.ReaderMd5;
                        objRow["UploadStatus"] = p_objParams.UploadStatus;
                        objRow["APPDBPATH"] = p_objParams.AppDBPath;
                        if (p_objParams.Status == MessageClass.GetEnumDescription(SourceFilesInfo.FileScanStatus.Not_Scanned))
                        {
                            objRow["CheckBox"] = false;
                        }
                        AllFileDT.Rows.Add(objRow);
                        blnIsadded = true;
                        break;
                    // Archive rows are built the same way as in AddFileToDT.
                    case MailExaminerManager.MailExaminerManager.ReaderType.DBArchieve:

                        if (CheckFileIsExistsInDT(AllFileDT, p_objParams.FilePath))
                        {
                            return blnIsadded;
                        }
                        objRow = AllFileDT.NewRow();
                        objRow["FilePath"] = p_objParams.FilePath;
                        objRow["FileName"] = Path.GetFileName(p_objParams.FilePath);
                        objRow["Type"] = p_objParams.ReaderName;
                        objRow["ScanMode"] = p_objParams.ScanType;
                        objRow["Percent"] = p_objParams.Percent;
                        objRow["Status"] = p_objParams.Status;
                        objRow["ReaderType"] = p_objParams.strReaderType;
                        objRow["Size"] = p_objParams.Size;
                        AllFileDT.Rows.Add(objRow);
                        blnIsadded = true;
                        break;               
                }
            }
            catch (Exception x)
            {
                m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD, x);
            }
            return blnIsadded;
        }
        /// <summary>
        /// Checks whether a file is already present in the AllFile DataTable
        /// </summary>
        /// <param name="P_objDT">All File DataTable</param>
        /// <param name="p_strFilePath">Full Path of the File</param>
        /// <returns>true - File is already present</returns>
        internal bool CheckFileIsExistsInDT(DataTable P_objDT, string p_strFilePath)
        {
            // A null or empty table returns false without filtering; otherwise the path is matched
            // by exact FilePath equality through a filtered view.
            string CLASS_METHOD = "CheckFileIsExistsInDT";
            bool blnIsExists = false;
            DataView objDView = null;
            try
            {
                if (P_objDT != null && P_objDT.Rows.Count > 0)
                {
                    objDView = new DataView(P_objDT);
                    objDView.RowFilter = "FilePath='" + EscapeFilterValue(p_strFilePath) + "'";
                    // ToTable copies the matching rows only so they can be counted; any count
                    // above zero means the path is present.
                    if (objDView.ToTable().Rows.Count > 0)
                    {
                        blnIsExists = true;
                    }
                }
            }
            catch (Exception e)
            {
                // On a filter error the method reports false, which both add methods treat as not
                // present.
                m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD, e);
            }
            finally
            {
                objDView = null;
            }
            return blnIsExists;
        }
        /// <summary>
        /// Gets File in MB
        /// </summary>
        /// <param name="FileSizeInBytes"></param>
        /// <returns>File Size as a string</returns>
        string GetFileSizeInMB(long FileSizeInBytes)
        {
            // Divides by 1024 twice and formats to two decimals, so 1,572,864 bytes gives 1.50 and
            // 500 bytes gives 0.00. The decimal separator follows the current culture. The raw
            // byte count string is the fallback if formatting throws.
            string CLASS_METHOD = "GetFileSizeInMB";
            string FileSaizeInMB = FileSizeInBytes.ToString();
            try
            {
                FileSaizeInMB = ((FileSizeInBytes / 1024.0) / 1024.0).ToString("0.00");
            }
            catch (Exception x)
            {
                m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD, x);
            }

            return FileSaizeInMB;
        }

        /// <summary>
        /// Updates a file Status in All File Data Table.
        /// </summary>
        /// <param name="p_objStatus">Status            Strings</param>
        /// <param name="p_strFilePath">File Path</param>
        /// <returns>True - Update Occured Successfully.</returns>
        internal bool UpdateFileScanStatus(SourceFilesInfo.FileScanStatus p_objStatus, string p_strFilePath)
        {
            // Finds rows by exact FilePath and changes only the first match; returns false when
            // the table is empty or nothing matches.
            string CLASS_METHOD = "UpdateFileScanStatus";
            bool blnIsUpdated = false;
            DataRow[] objRows = null;
            try
            {
                if (AllFileDT != null && AllFileDT.Rows.Count > 0)
                {

                    // Select with the escaped, quoted path returns every row whose FilePath equals
                    // it.
                    objRows = AllFileDT.Select("FilePath='" + EscapeFilterValue(p_strFilePath) + "'");
                    if (objRows.Length > 0)
                    {
                        // Status holds the enum's description text, the same form the add methods
                        // compare against Not_Scanned.
                        objRows[0]["Status"] = MessageClass.GetEnumDescription(p_objStatus);

                        blnIsUpdated = true;
                        // Setting a row back to Not_Scanned also clears CheckBox, which matches
                        // how new Not_Scanned rows are created.
                        if (p_objStatus == SourceFilesInfo.FileScanStatus.Not_Scanned)
                        {
                            objRows[0]["CheckBox"] = false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD, e);
            }
            return blnIsUpdated;
        }

        #endregion
        #region XMLMethods
        /// <summary>
        /// Removes the given row from the AllFile DataTable.
        /// </summary>
        /// <param name="p_objRow">Row to remove</param>
        internal void RemoveSelectedRows(DataRow p_objRow)
        {
            // Removing a row that does not belong to this table throws inside Rows.Remove; the
            // exception is logged and the table is left as it was.
            string CLASS_METHOD = "RemoveSelectedRows";
            try
            {
                AllFileDT.Rows.Remove(p_objRow);
            }
            catch (Exception x)
            {
                m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD, x);
            }
        }
        #endregion

        /// <summary>
        /// Creates a new XML file in the case folder holding the given source entries
        /// </summary>
        /// <param name="p_caseDirectory">Case directory</param>
        /// <param name="p_inputFiles">XMLFileValues objects by file path</param>
        internal bool CreateXML(string p_caseDirectory, Dictionary<string, MessageClass.XMLFileValues> p_inputFiles)
        {
            // Builds one XML document from the dictionary and saves it in the current case's
            // folder under a name that does not overwrite an existing file. Returns false for an
            // empty dictionary or on any exception.
            string CLASS_METHOD = "createXML";
              bool isSuccess = false;
              int k = 1;
              XmlDocument objDocument = null;
              XmlNode objNodeRoot = null;
              XmlElement objXMLRoot = null;
              XmlNode objWsuccess = null;
              XmlElement objXML = null;
              string strXMLFileName = null;
              try
              {
                  // The target folder comes from CreateHotFolderWith for the case folder name
                  // joined with the current case ID, and this value replaces the incoming argument
                  // before it is used.
                  p_caseDirectory = m_objBusinessLogic.CreateHotFolderWith(MessageClass.str_CaseFolderName+ MessageClass.i_CurrentCaseID.ToString());

                  // Checked after the folder call, so that call has already run when an empty
                  // input returns false.
                  if (p_inputFiles.Count == 0)
                  {
                      m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD, "p_inputFiles.Count = 0");
                      return false;
                  }
                  
                  // The document is built fully in memory and only written once, at the end.
                  objDocument = new XmlDocument();

                  //CREATING root NODE
                  objXMLRoot = objDocument.CreateElement(MessageClass.XMLElementNames.RootNode);
                  // This namespace attribute on the root is the same prefix and URI that
                  // Remove_EntryFromXML later registers for its XPath query.
                  objXMLRoot.SetAttribute(MessageClass.XMLElementNames.NamespaceName, MessageClass.XMLElementNames.NamespaceValue);
                  objNodeRoot = objDocument.AppendChild(objXMLRoot);

                  //CREATING WSUCCESS NODe
                  objXMLRoot = objDocument.CreateElement(MessageClass.XMLElementNames.RoolNode2);
                  // Every entry element is appended under this second-level node, not under the
                  // root.
                  objWsuccess = objNodeRoot.AppendChild(objXMLRoot);
                  
                  // Each dictionary key is written as the file-name attribute, and the value
                  // supplies the other attributes.
                  foreach (string strdemofilepath in p_inputFiles.Keys)
                  {
                      switch (p_inputFiles[strdemofilepath].ReaderType)
                      {
                          // General, email, E01 and archive readers share one element shape, which
                          // includes a ReaderType attribute holding the enum name.
                          case MailExaminerManager.MailExaminerManager.ReaderType.GeneralReaders: case MailExaminerManager.MailExaminerManager.ReaderType.EmailReader: case MailExaminerManager.MailExaminerManager.ReaderType.E01Reader:
                          case MailExaminerManager.MailExaminerManager.ReaderType.DBArchieve:
                              objXML = objDocument.CreateElement(MessageClass.XMLElementNames.Elements1);
                              objWsuccess.AppendChild(objXML);
                              objXML.SetAttribute(MessageClass.XMLElementNames.Attribute_FileName, strdemofilepath);
                              objXML.SetAttribute(MessageClass.XMLElementNames.Attribute_Scan_Type, p_inputFiles[strdemofilepath].ScanType);
                              objXML.SetAttribute(MessageClass.XMLElementNames.Attribute_Status, p_inputFiles[strdemofilepath].Status);
                              objXML.SetAttribute(MessageClass.XMLElementNames.CaseName, p_inputFiles[strdemofilepath].CaseName);
                              objXML.SetAttribute(MessageClass.XMLElementNames.CaseId, p_inputFiles[strdemofilepath].CaseId);
                              objXML.SetAttribute(MessageClass.XMLElementNames.ReaderName, p_inputFiles[strdemofilepath].ReaderName);
                              objXML.SetAttribute(MessageClass.XMLElementNames.ReaderType, p_inputFiles[strdemofilepath].ReaderType.ToString());
                              // Every entry overwrites the base name, so the last entry handled
                              // decides between the regular and the cloud XML file name.
                              strXMLFileName = MessageClass.XMLElementNames.XMLFileName;
                              break;
                          // Eml entries use the same element as the general case but leave out the
                          // ReaderType attribute.
                          case MailExaminerManager.MailExaminerManager.ReaderType.Eml:
                              objXML = objDocument.CreateElement(MessageClass.XMLElementNames.Elements1);
                              objWsuccess.AppendChild(objXML);
                              objXML.SetAttribute(MessageClass.XMLElementNames.Attribute_FileName, strdemofilepath);
                              objXML.SetAttribute(MessageClass.XMLElementNames.Attribute_Scan_Type, p_inputFiles[strdemofilepath].ScanType);
                              objXML.SetAttribute(MessageClass.XMLElementNames.Attribute_Status, p_inputFiles[strdemofilepath].Status);
                              objXML.SetAttribute(MessageClass.XMLElementNames.CaseName, p_inputFiles[strdemofilepath].CaseName);
                              objXML.SetAttribute(MessageClass.XMLElementNames.CaseId, p_inputFiles[strdemofilepath].CaseId);
                              objXML.SetAttribute(MessageClass.XMLElementNames.ReaderName, p_inputFiles[strdemofilepath].ReaderName);
                              strXMLFileName = MessageClass.XMLElementNames.XMLFileName;
                              break;
                          // Account entries use a separate element that carries connection
                          // details, throttling settings, date filters and the deserialize path.
                          // Their case name comes from the current case rather than from the
                          // entry.
                          case MailExaminerManager.MailExaminerManager.ReaderType.Advance:
                              objXML = objDocument.CreateElement(MessageClass.XMLElementNames.CloudElements1);
                              objWsuccess.AppendChild(objXML);
                              objXML.SetAttribute("UserName", p_inputFiles[strdemofilepath].UserName);
                              objXML.SetAttribute("Password", p_inputFiles[strdemofilepath].Password);
                              objXML.SetAttribute("HostName", p_inputFiles[strdemofilepath].HostName);
                              objXML.SetAttribute("PortNumber", p_inputFiles[strdemofilepath].PortNumber);
                              objXML.SetAttribute(MessageClass.XMLElementNames.ReaderName, p_inputFiles[strdemofilepath].ReaderName);
                              objXML.SetAttribute("ThrottlongBPS", p_inputFiles[strdemofilepath].ThrottlongBPS);
                              objXML.SetAttribute("ThrottlongPercent", p_inputFiles[strdemofilepath].ThrottlongPercent);
                              objXML.SetAttribute(MessageClass.XMLElementNames.Attribute_Scan_Type, p_inputFiles[strdemofilepath].ScanType);
                              objXML.SetAttribute(MessageClass.XMLElementNames.Attribute_Status, p_inputFiles[strdemofilepath].Status);
                              objXML.SetAttribute(MessageClass.XMLElementNames.CaseName, MessageClass.str_CurrentCaseName);
                              objXML.SetAttribute("FilterDateTo", p_inputFiles[strdemofilepath].ToFilterDate);
                              objXML.SetAttribute("FilterDateFrom", p_inputFiles[strdemofilepath].FromFilterDate);
                              objXML.SetAttribute("DeserializePath", p_inputFiles[strdemofilepath].DeserialzePath);
                              objXML.SetAttribute(MessageClass.XMLElementNames.CaseId, p_inputFiles[strdemofilepath].CaseId);
                              strXMLFileName = MessageClass.XMLElementNames.CloudXMLFileName;
                              break;
                      }//End of Switch
                  }
                  // Picks the first free name: with k starting at 1, if Base.xml and Base1.xml
                  // both exist, the loop settles on Base2.xml.
                  string strFileName=p_caseDirectory + "\\" + strXMLFileName + ".xml";
                  while (File.Exists(strFileName))
                  {
                      strFileName = p_caseDirectory + "\\" + strXMLFileName + k++ + ".xml";
                  }
                  // Entries appear in the file in the dictionary's enumeration order.
                  objDocument.Save(strFileName);
                  isSuccess = true;
              }
              catch (Exception x)
              {
                  m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD, x);
                  isSuccess = false;
              }
              finally
              {
                  objDocument = null;
                  objNodeRoot = null;
                  objXMLRoot = null;
                  objWsuccess = null;
                  objXML = null;
                  p_inputFiles = null;
              }
              return isSuccess;
        }

        internal void Remove_EntryFromXML(string p_strFilePath, string p_strNodeToRemove)
        {
            // Loads the XML file and finds the entry element whose file-name attribute equals
            // p_strNodeToRemove. It removes that element from the first CaseFiles element and
            // saves the document back to the same path. Any exception, including one from a
            // missing entry, is logged and the file is not saved.
            string CLASS_METHOD = "Remove_EntryFromXML";
            XmlNodeList objNodeList = null;
            XmlNamespaceManager objNameSpaceMgr = null;
            XmlDocument objDocument = null;
            try
            {                
                
                objDocument = new XmlDocument();
                // The whole file is read into memory; the changed document overwrites the same
                // path at the end.
                objDocument.Load(p_strFilePath);

                objNameSpaceMgr = new XmlNamespaceManager(new XmlDocument().NameTable);
                // The prefix and URI match the namespace attribute CreateXML writes on the root,
                // so the prefixed name in the query resolves against this manager.
                objNameSpaceMgr.AddNamespace(MessageClass.XMLElementNames.NamespaceName, MessageClass.XMLElementNames.NamespaceValue);

               // The value to remove is placed inside double quotes in the XPath literal.
               XmlNode objNodeToBeDeleted = objDocument.SelectSingleNode("descendant:: " + MessageClass.XMLElementNames.NamespaceName + ":" + MessageClass.XMLElementNames.Elements1 + "[@ " + MessageClass.XMLElementNames.Attribute_FileName + "=\"" + p_strNodeToRemove + "\"]", objNameSpaceMgr);
               objNodeList = objDocument.GetElementsByTagName("CaseFiles");
                // The body runs exactly once, because it ends with a break.
                while (true)
                {
                    objNodeList[0].RemoveChild(objNodeToBeDeleted);
                    break;
                }
                objDocument.Save(p_strFilePath);

            }
            catch (Exception x)
            {
                m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD, x);
            }
        }

        internal bool CheckFileIsValid(string p_strFilePath, out string FileType ,out bool IsOnlyAdvance,ArrayList p_SuprtFile)
        {
            // Maps a path's extension to a supported reader. A path without an extension is
            // reported valid as MBOX and limited to Advance scans; otherwise the first reader
            // whose extension matches, ignoring case, decides the result.
            string CLASS_METHOD = "CheckFileIsValid";
            bool isValid = false;
            string ext = null;
            FileType = string.Empty;
            IsOnlyAdvance = false;
            try
            {
               ext = Path.GetExtension(p_strFilePath);
               // Checked before the reader loop, so an extensionless path never consults
               // p_SuprtFile.
               if (ext.Equals(""))
               {
                   FileType = "MBOX";
                   IsOnlyAdvance = true;
                   return true;
               }
                // The extension is prefixed with * to compare with the reader entries:
                // C:\x\Box.PST gives .PST, then *.PST, which matches a reader listing *.pst.
                ext = "*" + ext;
                foreach (MailExaminerManager.MailExaminerManager.ReaderDetails readerInfo in p_SuprtFile)
                {
                    if (!string.IsNullOrEmpty(readerInfo.Extensions) && ext.ToLower().Equals(readerInfo.Extensions.ToLower()))
                    {
                        isValid = true;
                        FileType = readerInfo.Name;
                        // IsOnlyAdvance is set only when the reader's supported-modes text equals
                        // the Advance scan type name exactly.
                        if (readerInfo.SupportedScanModes.Equals(MessageClass.ScanType.Advance.ToString()))
                        {
                            IsOnlyAdvance = true;
                        }
                        break;
                        
                    }
                }
            }
            catch (Exception x)
            {
                // A null path yields a null extension, so ext.Equals throws; the error is logged
                // and false is returned with an empty FileType.
                m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD, x);
            }
            return isValid;
        }

        //Takes the search string and returns a datatable with the matching rows,
        //so the grid data binding need not be changed frequently
        internal DataTable SearchGivenStringToDT(string p_strSearch)
        {
            // An empty search or a lone * returns the live AllFileDT itself, not a copy; any other
            // search returns a new table of copied rows.
            string CLASS_METHOD = "btnAddFile_Click";
            DataTable dtResult = null;
            string strFilter = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(p_strSearch) || p_strSearch.Equals("*") )
                {
                    return this.AllFileDT;
                }
                // The result starts from the same empty schema as AllFileDT, so imported rows keep
                // their columns.
                dtResult = DataStore.GetEmptyAllFileDT();
                foreach (DataColumn col in AllFileDT.Columns)
                {
                    if (col.DataType == typeof(string))
                    {
                        // Each string column adds one LIKE clause. Searching abc builds
                        // ([FilePath] LIKE '%abc%') OR ([FileName] LIKE '%abc%') OR, and the
                        // trailing OR is trimmed below.
                        strFilter += " ([" + col.ColumnName + "] LIKE '%" + EscapeLikeValue(p_strSearch) + "%') OR";
                    }
                }
                // Dropping the last two characters removes the final OR; if no column is a string,
                // the filter stays empty and Select returns every row.
                if ( ! string.IsNullOrEmpty(strFilter) )
                    strFilter = strFilter.Substring(0, (strFilter.Length - 2));
                DataRow[] searchRows = AllFileDT.Select(strFilter);
                foreach (DataRow row in searchRows)
                {
                    // ImportRow copies each row's values and row state into the result table, so
                    // edits to the result do not reach AllFileDT.
                    dtResult.ImportRow(row);
                }

            }
            catch (Exception x)
            {
                // On failure the method returns the result table as filled so far, or null if it
                // was never created.
                m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD, x);
            }
            return dtResult;
        }

        /// <summary>
        /// Builds an XMLFileValues for one path and adds it to the caller's dictionary, which later
        /// feeds CreateXML. The first value added for a path wins, and later calls for that path
        /// are ignored. This overload leaves ReaderType at the XMLFileValues default.
        /// </summary>
        internal void AddXmlFieldValues(ref Dictionary<string, MessageClass.XMLFileValues> p_dictXmlFileValues, string FilePath, string FileType, string Status, string ScanType)
        {
            try
            {

                MessageClass.XMLFileValues objParamsFile = new MessageClass.XMLFileValues();
                objParamsFile.FilePath = FilePath;
                // The reader name copies the file type after GetFileTypeWithoutExtension; case
                // name and ID come from the current case in MessageClass.
                objParamsFile.FileType = m_objBusinessLogic.GetFileTypeWithoutExtension(FileType);
                objParamsFile.Status = Status;
                objParamsFile.ScanType = ScanType;
                objParamsFile.ReaderName = objParamsFile.FileType;
                objParamsFile.CaseName = MessageClass.str_CurrentCaseName;
                objParamsFile.CaseId = MessageClass.i_CurrentCaseID.ToString();
                if (!p_dictXmlFileValues.ContainsKey(FilePath))
                {
                    p_dictXmlFileValues.Add(FilePath, objParamsFile);
                }
            }
            catch (Exception x)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddXmlFieldValues", x);
            }
        }
        /// <summary>
        /// Works like the overload above but also records the size and the reader type, which
        /// CreateXML's switch uses to choose the element shape.
        /// </summary>
        internal void AddXmlFieldValues(ref Dictionary<string, MessageClass.XMLFileValues> p_dictXmlFileValues, string FilePath, string FileType, string Status, string ScanType, string Size, MailExaminerManager.MailExaminerManager.ReaderType p_ReaderType)
        {
            try
            {
                MessageClass.XMLFileValues objParamsFile = new MessageClass.XMLFileValues();
                objParamsFile.FilePath = FilePath;
                objParamsFile.FileType = m_objBusinessLogic.GetFileTypeWithoutExtension(FileType);
                objParamsFile.Status = Status;
                objParamsFile.ScanType = ScanType;
                objParamsFile.ReaderName = objParamsFile.FileType;
                objParamsFile.CaseName = MessageClass.str_CurrentCaseName;
                objParamsFile.CaseId = MessageClass.i_CurrentCaseID.ToString();
                objParamsFile.ReaderType = p_ReaderType;
                objParamsFile.Size = Size;
                if (!p_dictXmlFileValues.ContainsKey(FilePath))
                {
                    p_dictXmlFileValues.Add(FilePath, objParamsFile);
                }
            }
            catch (Exception x)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddXmlFieldValues", x);
            }
        }        

       #region Method used for changing the FilePath 
       /// <summary>
       /// Sets one column of the first row whose path column equals SourceFilePath. A null or empty
       /// path or field name, or no matching row, changes nothing. The column name comes from
       /// Mail_DataStore.MailsDTCols.FILEPATH, so that constant has to name this table's path
       /// column.
       /// </summary>
       internal void UpdateCellValueOfDT(string SourceFilePath, string FieldName, object FieldValue)
       {
           try
           {
               if (!(string.IsNullOrEmpty(SourceFilePath) || string.IsNullOrEmpty(FieldName)))
               {
                   DataRow[] rows = m_objAllFileDT.Select(Mail_DataStore.MailsDTCols.FILEPATH + "='" + EscapeFilterValue(SourceFilePath) + "'");
                   if (rows != null && rows.Length > 0)
                   {
                       rows[0][FieldName] = FieldValue;
                   }
               }

           }
           catch (Exception x)
           {
               m_objLogFile.LogError(CLASS_NAME, "UpdateCellValueOfDT", x);
           }
       }
       /// <summary>
       /// Applies every name and value pair to the first matching row in the dictionary's
       /// enumeration order. If one column name is unknown, the pairs applied before it stay set
       /// and the rest are skipped.
       /// </summary>
       internal void UpdateCellValueOfDT(string SourceFilePath, Dictionary<string, object> FieldNameAndValue)
       {
           try
           {
               if (!(string.IsNullOrEmpty(SourceFilePath) || FieldNameAndValue == null || FieldNameAndValue.Count <= 0))
               {
                   DataRow[] rows = m_objAllFileDT.Select(Mail_DataStore.MailsDTCols.FILEPATH + "='" + EscapeFilterValue(SourceFilePath) + "'");
                   if (rows != null && rows.Length > 0)
                   {
                       foreach (KeyValuePair<string, object> entry in FieldNameAndValue)
                       {
                           rows[0][entry.Key] = entry.Value;
                       }
                   }
               }
           }
           catch (Exception x)
           {
               m_objLogFile.LogError(CLASS_NAME, "UpdateCellValueOfDT", x);
           }
       }
       #endregion
        /// <summary>
        /// Method for Refereshing the UI Status. Call this method and then refresh the grid.
        /// </summary>
       internal void RefreshUIStatus(string FilterQuery)
       {
           // Reads the case's source rows from the business layer and adjusts them with
           // UpdateSrcFilesDT_Server, then updates or adds rows in AllFileDT. Nothing happens when
           // AllFileDT has no rows, so this method does not fill an empty grid.
           DataSet ds = null;
           Dictionary<string, object> SupportedReaders = null;
           DataRow[] rows = null;
           DataTable dt = null;
           try
           {
               // Only the first table of the returned set is used.
               ds = m_objBusinessLogic.getSourceFiles_Case(MessageClass.i_CurrentCaseID);
               if (ds != null && ds.Tables.Count > 0)
               {
                   // Called before the table is read, so merged server rows and changed statuses
                   // are already visible to the loop below.
                   UpdateSrcFilesDT_Server(ds.Tables[0]);
                   if (AllFileDT != null && AllFileDT.Rows.Count > 0)
                   {
                       dt = ds.Tables[0];
                       if (dt != null && dt.Rows.Count > 0)
                       {
                           // Without a filter every row is copied into an array. With a filter,
                           // FilterQuery is applied to the server table, so it has to use that
                           // table's column names, such as SrcFileName or ScanStatus.
                           if (string.IsNullOrEmpty(FilterQuery))
                           {
                               rows = new DataRow[dt.Rows.Count];
                               dt.Rows.CopyTo(rows, 0);
                           }
                           else
                           {
                               rows = dt.Select(FilterQuery);
                           }
                           if (rows != null && rows.Length > 0)
                           {
                               // Each row has its own try block, so a failing row is logged and
                               // the remaining rows still update.
                               for (int iRow = 0; iRow < rows.Length; iRow++)
                               {
                                   try
                                   {
                                       // Server rows are joined to grid rows by SrcFileName
                                       // against FilePath; for account entries this is the user
                                       // name, which AddRowsToAllFileDT also stores as FilePath.
                                       DataRow[] Drfilerow = AllFileDT.Select("FilePath='" + EscapeFilterValue(Convert.ToString(rows[iRow]["SrcFileName"])) + "'");

                                       if (Drfilerow.Length > 0)
                                       {
                                           //Update Status
                                           Drfilerow[0]["Status"] = rows[iRow]["ScanStatus"];

                                           //Update Percent
                                           Drfilerow[0]["Percent"] = rows[iRow]["PercentCompleted"];

                                           //Update Status Message
                                           Drfilerow[0]["Status_Message"] = rows[iRow]["StatusMessage"];

                                           //Updat Mail Count
                                           Drfilerow[0]["MailCount"] = m_objBusinessLogic.GetNumberInFormat(Convert.ToInt64(rows[iRow]["MailCount"]));

                                           //Updat ReaderType
                                           Drfilerow[0]["ReaderType"] = rows[iRow]["ReaderType"];

                                           //Updat Size
                                           Drfilerow[0]["Size"] = rows[iRow]["FileSize"];

                                           //Updat Start Time
                                           Drfilerow[0]["ScanStartTime"] = rows[iRow]["ScanStartTime"];

                                           //Updat End Time
                                           Drfilerow[0]["ScanEndTime"] = rows[iRow]["ScanEndTime"];

                                           //Update MD5
                                           Drfilerow[0]["ReaderMD5"] = rows[iRow]["MD5Value"];

                                           //Updat UploadStatus
                                           Drfilerow[0]["UploadStatus"] = rows[iRow]["UploadStatus"];

                                           //Updat AppDB Path
                                           Drfilerow[0]["APPDBPATH"] = rows[iRow]["SourceFileDBPath"];

                                           //To enable or disable deletion
                                           if (Drfilerow[0]["Status"].ToString() == MessageClass.GetEnumDescription(SourceFilesInfo.FileScanStatus.Not_Scanned))
                                           {
                                               if (Drfilerow[0]["CheckBox"] == null)
                                               {
                                                   Drfilerow[0]["CheckBox"] = false;
                                               }
                                               else
                                               {
                                                   Drfilerow[0]["CheckBox"] = false;
                                               }
                                           }
                                       }
                                       else
                                       {
                                           // The supported reader list is fetched again for each
                                           // unmatched row and passed on so that
                                           // AddRowsToAllFileDT can find the reader type.
                                           SupportedReaders = m_objBusinessLogic.GetAllSupportedSourceTypesDictionary();
                                           AddRowsToAllFileDT(rows[iRow], SupportedReaders);
                                       }
                                   }
                                   catch (Exception x)
                                   {
                                       m_objLogFile.LogError(CLASS_NAME, "RefreshUIStatus", x);
                                   }
                               }
                           }
                       }
                   }
               }
           }
           catch (Exception x)
           {
               m_objLogFile.LogError(CLASS_NAME, "RefreshUIStatus", x);
           }
           finally
           {
               ds = null;
               rows = null;
               dt = null;
           }
       }
       internal void AddRowsToAllFileDT(DataRow p_objRow, Dictionary<string, object> p_ReaderList)
       {
           // Maps one server source row to XMLFileValues and adds it with LoadFileToDT, which
           // still refuses duplicate paths. SrcFileName fills both FilePath and UserName, so the
           // same mapping serves file and account readers.
           string CLASS_METHOD = "AddRowsToAllFileDT";
           MessageClass.XMLFileValues objParamsFile = null;
           MailExaminerManager.MailExaminerManager.ReaderDetails objReaderDetails = null;
           try
           {
               objParamsFile = new MessageClass.XMLFileValues();
               objParamsFile.FilePath = Convert.ToString(p_objRow["SrcFileName"]);
               objParamsFile.UserName = Convert.ToString(p_objRow["SrcFileName"]);
               objParamsFile.FileType = Convert.ToString(p_objRow["ReaderName"]);
               objParamsFile.ReaderName = Convert.ToString(p_objRow["ReaderName"]);
               objParamsFile.ScanType = Convert.ToString(p_objRow["ScanType"]);
               objParamsFile.Status = Convert.ToString(p_objRow["ScanStatus"]);
               objParamsFile.Percent = Convert.ToString(p_objRow["PercentCompleted"]);
               objParamsFile.strReaderType = Convert.ToString(p_objRow["ReaderType"]);
               objParamsFile.ReaderMd5 = Convert.ToString(p_objRow["MD5Value"]);
               objParamsFile.Size = Convert.ToString(p_objRow["FileSize"]);
               objParamsFile.MailCount = Convert.ToString(p_objRow["MailCount"]);
               objParamsFile.StartTime = Convert.ToString(p_objRow["ScanStartTime"]);
               objParamsFile.EndTime = Convert.ToString(p_objRow["ScanEndTime"]);
               objParamsFile.UploadStatus = Convert.ToString(p_objRow["UploadStatus"]);
               objParamsFile.AppDBPath = Convert.ToString(p_objRow["SourceFileDBPath"]);
               
               // If the reader name is not a key in the list, getReaderDetails returns null and
               // reading readerType throws; the row is then logged and not added.
               objReaderDetails = getReaderDetails(objParamsFile.FileType, p_ReaderList);
               objParamsFile.ReaderType = objReaderDetails.readerType;
               
               LoadFileToDT(objParamsFile);
           }
           catch (Exception x)
           {
               m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD, x);
           }

       }

       internal MailExaminerManager.MailExaminerManager.ReaderDetails getReaderDetails(string ReaderName, Dictionary<string, object> p_SupportedReaders)
       {
           // Returns the dictionary entry cast to ReaderDetails, or null when the name is absent.
           // A null name makes ContainsKey throw, which is logged and also yields null.
           MailExaminerManager.MailExaminerManager.ReaderDetails objReaderDetails = null;
           try
           {
               if (p_SupportedReaders.ContainsKey(ReaderName))
                   objReaderDetails = (MailExaminerManager.MailExaminerManager.ReaderDetails)p_SupportedReaders[ReaderName];
           }
           catch (Exception x)
           {
               m_objLogFile.LogError(CLASS_NAME, " getReaderType ", x);
           }
           return objReaderDetails;
       }
       internal void UpdateSrcFilesDT_Server(DataTable p_objClientDT)
       {
           // When connected, merges in server rows whose UploadStatus equals the Not_Scanned
           // description. When not connected, rewrites the ScanStatus of upload-pending rows to
           // Not_Scanned. Both paths change p_objClientDT in place.
           string query = string.Empty;
           string CLASS_METHOD_NAME = string.Empty;
           DataSet dsServer_DT = null;
           DataTable Svr_DT = null, Fltr_DT = null;
           DataView DV_Fltr = null;
           try
           {
               if (m_objBusinessLogic.ISConnected())
               {
               // Fetched only when ISConnected reports true.
               dsServer_DT = m_objBusinessLogic.getAllSourceFilesForCurrentCase(MessageClass.i_CurrentCaseID);
               if (dsServer_DT != null && dsServer_DT.Tables.Count > 0)
               {
                   Svr_DT = dsServer_DT.Tables[0];
                   DV_Fltr = new DataView(Svr_DT);
                   // Only rows whose UploadStatus equals the Not_Scanned description are taken
                   // from the server table.
                   DV_Fltr.RowFilter = "UploadStatus='" + MessageClass.GetEnumDescription(SourceFilesInfo.FileScanStatus.Not_Scanned) + "'";
                   // ToTable copies the filtered rows into a new table, which is the one merged
                   // below.
                   Fltr_DT = DV_Fltr.ToTable();
                   m_objLogFile.LogInformation("AllFilePresenterUpdateSrcFilesDT_Server========== Svr_DT rows count " + Fltr_DT.Rows.Count + "=============");
                   // DataTable.Merge matches rows by primary key when the tables define one and
                   // appends the others.
                   p_objClientDT.Merge(Fltr_DT);
               }
               }
               else
               {
                   // While offline, rows whose ScanStatus is the Upldoad_Pending description are
                   // shown as Not_Scanned instead.
                   DataRow[] drStFilesNew = p_objClientDT.Select("ScanStatus='" + MessageClass.GetEnumDescription(SourceFilesInfo.FileScanStatus.Upldoad_Pending) + "'");
                   if (drStFilesNew != null && drStFilesNew.Length > 0)
                   {
                       foreach (DataRow dr in drStFilesNew)
                       {
                           dr["ScanStatus"] = MessageClass.GetEnumDescription(SourceFilesInfo.FileScanStatus.Not_Scanned);
                       }
                   }
               }

           }
           catch (Exception ex)
           {
               m_objLogFile.LogError(CLASS_NAME, "UpdateSrcFilesDT_Server", ex);
           }
       }

       internal string GetFileName(string FilePath)
       {
           // Returns the text after the last backslash, so C:\Mail\box.pst gives box.pst. A name
           // with no backslash is returned whole, because LastIndexOf gives -1 and the start
           // becomes 0. Only the backslash counts as a separator, and a null path is logged and
           // returns null.
           string FileName = null;
           try
           {
               FileName = FilePath.Substring(FilePath.LastIndexOf('\\') + 1);
           }
           catch (Exception ex)
           {
               m_objLogFile.LogError(CLASS_NAME, "GetFileName", ex);
           }
           return FileName;
       }
    }
}
