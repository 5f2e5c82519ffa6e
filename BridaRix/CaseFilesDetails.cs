/*
 * Searches a folder tree for files matching INPUT_FILE_EXTENSION and loads each one as XML. Every
 * File_Details element that names an .nsf file becomes a CaseDetails record. For each record, the
 * Methods object creates the case, resolves a reader from the file's extension, sets the storage
 * path and adds a source-file row. The record is then pushed onto the static xmlQueue, and
 * resetEvent is set to release a waiting thread. Methods.XmlWithContent records, per XML path, the
 * file names taken from it. Errors are logged through ExceptionLogger and never rethrown, so one
 * bad file does not stop a folder scan.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Xml;
using System.ServiceProcess;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using TORTEZA.MailExaminerCommon;
using Logger;
using Table_Column = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
namespace BridaRix
{
    class CaseFilesDetails
    {
        private const string CLASS_NAME = "CaseFilesDetails";
        ExceptionLogger m_objLogFile;
        /// <summary>
        /// Manual-reset signal set after every enqueue; it stays set until something calls Reset,
        /// which nothing in this class does.
        /// </summary>
        internal static ManualResetEvent resetEvent = new ManualResetEvent(false);
        public string XmlFileName;
        /// <summary>
        /// Shared static queue of CaseDetails objects; each call is synchronized, and callers that
        /// combine several calls must lock on its SyncRoot.
        /// </summary>
        internal static Queue xmlQueue = Queue.Synchronized(new Queue());
        /// <summary>
        /// Supplies case creation, reader lookup, storage paths, database writes and the
        /// XmlWithContent map; the constructor is its only setter here.
        /// </summary>
        Methods m_objMethod = null;

        /// <summary>
        /// A method to initilaise the case list
        /// </summary>
        internal CaseFilesDetails(Methods p_objMethod)
        {
            m_objLogFile = new ExceptionLogger("");
            m_objMethod = p_objMethod;
        }

        internal void initiate(string f_monitorFolder)
        {
            try
            {
                // SearchOption.AllDirectories makes the search include every subfolder; a missing
                // or unreadable folder makes GetFiles throw into the outer catch.
                string[] arrFileName = Directory.GetFiles(f_monitorFolder, MessageClass.INPUT_FILE_EXTENSION, SearchOption.AllDirectories);

                if (arrFileName != null && arrFileName.Length > 0)
                {
                    for (int i = 0; i < arrFileName.Length; i++)
                    {
                        // Each file gets its own try, so a failure is logged under "initiate[For
                        // Loop]" and the loop goes on to the next file.
                        try
                        {
                            string currentXmlFilePath = arrFileName[i];
                            ReadXML(currentXmlFilePath);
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
        ///<summary>
        ///@Description : To read the xml at location
        ///</summary>
        private void ReadXML(string f_xmlPath)
        {
            try
            {
                GetCaseFileDetialsFromXmlFile(f_xmlPath);
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "ReadXML", exp);
            }
        }

        /// <summary>
        /// Takes the same path as a folder scan, so reading a path twice queues its entries twice,
        /// while XmlWithContent keeps the list from the first read.
        /// </summary>
        internal void addFile(string f_filePath)
        {
            ReadXML(f_filePath);
        }

        /// <summary>
        /// Used to extract file details and case details from xml and add files to database
        /// </summary>
        /// <param name="p_XmlFilePath">Xml file path</param> 
        internal void GetCaseFileDetialsFromXmlFile(string p_XmlFilePath)
        {
            XmlDocument xmlDocument = null;
            XmlNodeList nodeList = null;
            ArrayList allReaders = null;
            List<string> lstFileNames = null;
            try
            {
                if (File.Exists(p_XmlFilePath))
                {
                    FileInfo currentChexFileName = new FileInfo(p_XmlFilePath);
                    string readedFileName = currentChexFileName.Name;
                    readedFileName = readedFileName.Replace(currentChexFileName.Extension, "").Trim();
                    xmlDocument = new XmlDocument();
                    xmlDocument.Load(p_XmlFilePath);

                    // GetElementsByTagName matches File_Details elements at any depth in the
                    // document.
                    nodeList = xmlDocument.GetElementsByTagName(MessageClass.CaseFileTagName);
                    if (nodeList != null && nodeList.Count > 0)
                    {
                        // Fetched once per XML file and shared by every entry in it.
                        allReaders = m_objMethod.GetAllSupportedSourceTypes();
                        lstFileNames = new List<string>();
                        //Method to get files.
                        CaseDetails objCaseDetails;
                        // An entry is taken only when it has FileName, ScanType and CaseName and
                        // FileName ends in .nsf ignoring case, so "D:\Mail\box.NSF" qualifies;
                        // CaseId is optional and, when absent, CaseID stays empty.
                        foreach (XmlNode node in nodeList)
                        {
                            // Only an NSF file's entry; the batch scan service takes the others.
                            if (node.Attributes["FileName"] != null
                                && node.Attributes["ScanType"] != null
                                && node.Attributes["CaseName"] != null
                                && node.Attributes["FileName"].Value.EndsWith(MessageClass.nsfFileExtension, StringComparison.OrdinalIgnoreCase))
                            {
                                objCaseDetails = new CaseDetails();
                                if (node.Attributes["FileName"] != null)
                                {
                                    objCaseDetails.FileName = node.Attributes["FileName"].Value;
                                }
                                if (node.Attributes["ScanType"] != null)
                                {
                                    objCaseDetails.ScanType = node.Attributes["ScanType"].Value;
                                }
                                if (node.Attributes["CaseName"] != null)
                                {
                                    objCaseDetails.CaseName = node.Attributes["CaseName"].Value;
                                }
                                if (node.Attributes["CaseId"] != null)
                                {
                                    objCaseDetails.CaseID = node.Attributes["CaseId"].Value;
                                }
                                objCaseDetails.XmlFilePath = p_XmlFilePath;
                                // Runs before the enqueue so the queued record already carries
                                // reader, storage path and MD5 fields; if case creation returns
                                // false or throws, the record is still queued with CaseCreated
                                // false.
                                CreateCaseAndAddSourceFileDetails(allReaders, ref objCaseDetails);

                                // Holds only the file names that were actually queued from this
                                // XML file.
                                lstFileNames.Add(objCaseDetails.FileName);
                                xmlQueue.Enqueue(objCaseDetails);
                                // Set per entry, so a thread waiting on resetEvent is released as
                                // soon as the first entry is queued rather than after the whole
                                // file.
                                resetEvent.Set();
                                objCaseDetails = null;
                            }
                        }
                        // A path already recorded is skipped, so a later read does not replace its
                        // list; a file whose entries all fail the filter is recorded with an empty
                        // list.
                        if (!m_objMethod.XmlWithContent.ContainsKey(p_XmlFilePath))
                            m_objMethod.XmlWithContent.Add(p_XmlFilePath, lstFileNames);
                    }
                    else
                    {
                        // No File_Details element found: nothing is queued and XmlWithContent gets
                        // no entry for this path.
                        m_objLogFile.LogError(CLASS_NAME, "GetCaseFileDetialsFromXmlFile",
                                   MessageClass.ErrMsg_UnableToFindTag
                                   + " TagName: " + MessageClass.CaseFileTagName + " in XmlFile: '" + p_XmlFilePath + "'");
                    }
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, "GetCaseFileDetialsFromXmlFile",
                        MessageClass.ErrMsg_UnableToFindXmlFile + " at location: '" + p_XmlFilePath + "'");
                }
            }
            catch (Exception objException)
            {
                // Catches malformed XML from Load and any failure in the loop; entries queued
                // before the failure stay queued and XmlWithContent is not updated for this path.
                m_objLogFile.LogError(CLASS_NAME, "GetCaseFileDetialsFromXmlFile", objException);
            }
            finally
            {
                // XML Document
                xmlDocument = null;
                nodeList = null;
                allReaders = null;
            }
        }

        /// <summary>
        /// To Create Case
        /// </summary>
        /// <param name="Readers">Arraylist of Readers</param>
        /// <param name="f_CaseDetails">case Details</param>
        private void CreateCaseAndAddSourceFileDetails(ArrayList Readers, ref CaseDetails f_CaseDetails)
        {
            string strMethodName = "CreateCaseAndAddSourceFileDetails";

            string storagePath = string.Empty;
            string strMD5Value = string.Empty;
            string caseID = string.Empty;
            try
            {
                caseID = f_CaseDetails.CaseID;
                // Uses the CaseId from the XML, which may be empty; when this returns false,
                // nothing below runs and the record keeps only its XML fields.
                bool isCreated = m_objMethod.CreateCase(f_CaseDetails.CaseName, caseID);

                if (isCreated)
                {
                    m_objMethod.GetServiceStartUpPath();
                    storagePath = m_objMethod.CreateAppStoragePathAccordingToCase(caseID);
                    FileInfo sourceFile = new FileInfo(f_CaseDetails.FileName);
                    // Extension includes the dot, so "box.nsf" gives ".nsf", which is passed with
                    // the reader list to GetDllName.
                    string strExtension = sourceFile.Extension;

                    string strSourceType, strDLLName, strReaderDllName, strReaderName;

                    m_objMethod.GetDllName(Readers, strExtension,
                       out strReaderName, out strDLLName, out strSourceType, out strReaderDllName);
                    MessageClass.ScanType scanType;
                    // ScanType is non-null here because the caller only builds records carrying
                    // that attribute; "advance" in any casing picks Advance, and any other text
                    // falls back to Quick.
                    if (f_CaseDetails.ScanType.ToLower() == MessageClass.ScanType.Advance.ToString().ToLower())
                    {
                        scanType = MessageClass.ScanType.Advance;
                    }
                    else
                    {
                        scanType = MessageClass.ScanType.Quick;
                    }

                    m_objMethod.AssignAppStoragePath_DB(storagePath);
                    f_CaseDetails.CaseID = caseID;
                    f_CaseDetails.CaseCreated = true;
                    f_CaseDetails.ClassName = strReaderDllName;
                    f_CaseDetails.DllName = strDLLName;
                    f_CaseDetails.ReaderName = strReaderName;
                    f_CaseDetails.Category = strSourceType;
                    f_CaseDetails.AppDestinationPath = storagePath;
                    // strMD5Value is still empty when passed in; the row is added with the
                    // Scanning status description, the scan type name and "0 %", and the value
                    // returned through the out parameter is stored on the record.
                    m_objMethod.AddFileDetailsToSourceFileTable(strMD5Value,
                        strReaderName, false, sourceFile.FullName, Common_Message.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Scanning)
                        , scanType.ToString(), "0 %", caseID, out strMD5Value);
                    f_CaseDetails.MD5Value = strMD5Value;
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, objException);
            }
            finally
            {
                Readers = null;
            }
        }
    }

    /// <summary>
    /// One queued work item per accepted entry: the first fields come from XML attributes, the rest
    /// from CreateCaseAndAddSourceFileDetails.
    /// </summary>
    class CaseDetails
    {
        /// <summary>
        /// Defaults to an empty string while the other strings default to null, so a missing CaseId
        /// attribute yields "" here.
        /// </summary>
        internal string CaseID = string.Empty;
        internal string FileName;
        internal string MD5Value;
        internal string ScanType;
        internal string Status;
        internal string CaseName;
        internal string DllName;
        internal string ClassName;
        internal string ReaderName;
        /// <summary>
        /// Set true only on the path where CreateCase returned true; stays false otherwise.
        /// </summary>
        internal bool CaseCreated;
        internal string Category;
        internal string AppDestinationPath;
        internal string XmlFilePath;
    }
}
