/*
 * Loads export writer plug-ins from DLLs and keeps a table that maps each export type string to
 * its live writer object. Mail, contact and attachment items are then routed either to a mapped
 * writer or, for mail exported as EML, to a direct file copy. A writer must be added with
 * CreateInstance before ExportGenericMsgItem can find it by export type, and per-item outcomes
 * reach listeners through eGetExpPrgInfo, raised here or relayed from writer success and failure
 * events. File names are built from a naming convention, stripped of invalid characters, made
 * unique with (n) suffixes, and shortened or moved to an issue subfolder when they exceed
 * MessageClass.LongFilePathLimit. When an EML copy fails on a nearly full drive, export blocks on
 * m_objAutoResetExport until ResumeDriveWaitOne is called.
 */
using System;
using System.Collections;
using System.Xml;
using System.Data;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.IO;
using System.Reflection;
using Logger;
using MailXaminerCommonUtility;
using TORTEZA.WriterManager;
using TORTEZA.Writer;
using TORTEZA.SysMessagingItems;
using TORTEZA.MailExaminerCommon;
using static MailExaminerManager.MailExaminerManager;

namespace MailExaminerManager.Classes
{
    /// <summary>
    /// Loads writer modules through the TORTEZA manager, maps export types to writer objects,
    /// builds target names and paths, and reports each item through eGetExpPrgInfo.
    /// </summary>
    class WriterManager
    {
        #region variables

        /*private variables*/
        private const string CLASS_NAME = "WriterManager";
        /// <summary>
        /// objLogFile ExceptionLogger class object --- for logging.
        /// </summary>
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("");

        /*variables*/
        private Dictionary<string, IWriter> m_dictFilePathsAndExportObjs;        
        /// <summary>
        /// Loader from the external writer library. CreateInstance refuses to load writers while it
        /// is null, which happens only if the constructor's try block failed before assigning it.
        /// </summary>
        private TORTEZA.WriterManager.WriterManager m_objWriterManager;       
        /// <summary>
        /// m_dtWriterMapping ExportType with their respecitve export objects
        /// </summary>
        private DataTable m_dtWriterMapping;
        /// <summary>
        /// m_objWriter interface object
        /// </summary>
        private IWriter m_objWriter;
        /// <summary>
        /// m_objAutoResetExport Thread object to resume export when export harddrive gets full
        /// </summary>
        public AutoResetEvent m_objAutoResetExport;
        /// <summary>
        /// Lock for the one-argument GetNewFileName, so concurrent callers on this instance probe
        /// existing names one at a time. It is assigned before the constructor's try block, so the
        /// constructor never leaves it null.
        /// </summary>
        private Object m_NewFileNameLock;
        #endregion variables

        #region delegates and events

        /// <summary>
        /// Signature of the progress callback. Per-item outcomes in this class, success or failure,
        /// reach listeners as a WriterExportInfo through eGetExpPrgInfo.
        /// </summary>
        internal delegate void GetExpPrgInfo(WriterExportInfo p_objWriterExpInfo);
        /// <summary>
        /// delegate to pass if the harddrive got full
        /// </summary>
        public delegate void ExportDriveFullInfo();
        
        /// <summary>
        /// dlgGetPrgInfo Export delegate
        /// </summary>
        internal event GetExpPrgInfo eGetExpPrgInfo;
        /// <summary>
        /// dlgDriveFullInfo ExportDriveFullInfo delegate
        /// </summary>
        public event ExportDriveFullInfo eDriveFullInfo;
        #endregion

        #region constructors and destructors

        /// <summary>
        /// WriterManager class constructor initilizes all data memebers
        /// </summary>
        /// <returns>void</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WriterManager()
        {            
            // The dictionary and the lock are created outside the try block, so they exist even
            // when a later constructor step throws and is only logged.
            m_dictFilePathsAndExportObjs = new Dictionary<string, IWriter>();
            m_NewFileNameLock = new Object();
            try
            {
                // Starts unsignalled, so the first WaitOne in ExportEml's drive-full branch blocks
                // until ResumeDriveWaitOne calls Set.
                m_objAutoResetExport = new AutoResetEvent(false);
                this.m_objWriterManager = new TORTEZA.WriterManager.WriterManager();
                // Empty table with an export-type string column and a writer-object column.
                // CreateInstance fills it and GetWriterMapping queries it.
                m_dtWriterMapping = GetBlankWriterMappingDataTable();                
            }
            catch (Exception p_objEx)
            {
                // Failures are logged, not rethrown, so the instance can be left with null
                // members. Later methods then hit those nulls inside their own try blocks and log
                // them.
                m_objLogFile.LogError(CLASS_NAME, CLASS_NAME, p_objEx);
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// WriterManager.RegisterEvents: Register events of writer
        /// </summary>
        /// <param name="IWriter p_Exp"></param>
        /// <returns>void.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RegisterEvents(ref IWriter p_objIWriter)
        {
            string FunctionName = "RegisterEvents";
            try
            {
                // Each handler is removed before it is added. Calling RegisterEvents again on the
                // same writer therefore leaves one subscription per event instead of firing the
                // handler twice.
                p_objIWriter.OnExportDriveFull -= new ExportDriveFull(objIExport_eDriveFullInfo);
                p_objIWriter.OnExportDriveFull += new ExportDriveFull(objIExport_eDriveFullInfo);
                p_objIWriter.OnExportSuccess -= new ExportSuccess(f_objIExport_eGetWriterExpInfoOnSuccess);
                p_objIWriter.OnExportSuccess += new ExportSuccess(f_objIExport_eGetWriterExpInfoOnSuccess);
                p_objIWriter.OnExportFailure -= new ExportFailure(f_objIExport_eGetWriterExpInfoOnFailure);
                p_objIWriter.OnExportFailure += new ExportFailure(f_objIExport_eGetWriterExpInfoOnFailure);
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, FunctionName, Ex);
            }
            FunctionName = null;
        }

        /// <summary>
        /// WriterManager.CreateInstance: Create object for the exporter requested to Export
        /// </summary>
        /// <param name="string ExportType"></param>
        /// <param name="string DllPath"></param>
        /// <param name="string ClassName"></param>
        /// <param name="string[] p_objParams"></param>
        /// <returns>object - IWriter object if it is not null</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal object CreateInstance(string ExportType, string p_DllPath, string ClassName, object[] p_objParams)
        {
            object oWriterObj = null;
            IWriter obj = null;
            DataRow drWriters = null;
            try
            {
                // Checks run in order: loader present, parameters non-null, DLL file present. Each
                // failure is thrown, logged by the catch below, and the method returns null.
                if (m_objWriterManager != null)
                {
                    if (p_objParams == null) { throw new Exception(" Writer parameters = null "); }
                    else if (File.Exists(p_DllPath))
                    {
                        // The external manager loads the named class from the DLL with the given
                        // parameters. A null result leaves the mapping table untouched and is
                        // returned as is.
                        oWriterObj = m_objWriterManager.GetWriter(p_DllPath, ClassName, p_objParams);
                        if (oWriterObj != null)
                        {
                            obj = (IWriter)oWriterObj;
                            // Events are hooked before the writer enters the mapping table, so its
                            // success, failure and drive-full notifications reach this class from
                            // the first item it handles.
                            RegisterEvents(ref obj);
                            obj.GetWriterID();                            
                            // The filter is the column name plus a quoted literal, e.g.
                            // EXPORT_TYPE='PDF'. With LogError false a missing row quietly yields
                            // null and a new row is added; otherwise the existing row's writer is
                            // replaced, keeping one row per export type.
                            drWriters = GetWriterMapping(MessageClass.WriterMappingDTCols.EXPORT_TYPE + "='" + ExportType + "' ", false);
                            // Values are given in column order, export type first and writer
                            // second, matching GetBlankWriterMappingDataTable.
                            if (drWriters == null) { m_dtWriterMapping.Rows.Add(ExportType, obj); }
                            else { drWriters[MessageClass.WriterMappingDTCols.WRITER_OBJECT] = obj; }
                        }
                    }
                    else { throw new Exception("unable to find dll at location '" + p_DllPath + "'"); }                    
                }
                else { throw new Exception("ReaderManager dlls object is null."); }
            }
            catch (Exception ex) { m_objLogFile.LogError(CLASS_NAME, "CreateInstance", ex); }
            finally
            {
                drWriters = null;
                obj = null;
            }
            // The loaded object is returned even though the local obj is cleared in finally; the
            // mapping row keeps its own reference to the writer.
            return oWriterObj;
        }

        /// <summary>
        /// WriterManager.f_objIExport_eGetWriterExpInfoOnFailure: delegate funtion call to get writer export information on failure
        /// </summary>
        /// <param name="p_objExportInfo"></param>
        /// <returns>void</returns>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void f_objIExport_eGetWriterExpInfoOnFailure(ItemInfo p_objWriterExpInfo)
        {
            // Converts a writer's failure notice into a WriterExportInfo with ExportStatus false
            // and relays it through eGetExpPrgInfo.
            string FunctionName = "f_objIExport_eGetWriterExpInfo";
            try
            {
                WriterExportInfo objWriterExportInfo = new WriterExportInfo();
                objWriterExportInfo.ExportStatus = false;
                objWriterExportInfo.Status = p_objWriterExpInfo.SavedFilePath;
                objWriterExportInfo.ReaderID = p_objWriterExpInfo.ReaderID;
                objWriterExportInfo.Subject = p_objWriterExpInfo.Subject;
                objWriterExportInfo.FolderPath = p_objWriterExpInfo.FolderPath;
                // When the writer renamed the output, Status carries the original path and
                // ChangedFilePath the saved one; otherwise Status is the saved path and
                // ChangedFilePath is null. E.g. original D:\Out\a.eml saved as D:\Out\a(1).eml
                // gives Status D:\Out\a.eml and ChangedFilePath D:\Out\a(1).eml.
                if (p_objWriterExpInfo.FileNameChanged)
                {
                    objWriterExportInfo.ChangedFilePath = p_objWriterExpInfo.SavedFilePath;
                    objWriterExportInfo.Status = p_objWriterExpInfo.OriginalFilePath;
                }
                else
                {
                    objWriterExportInfo.ChangedFilePath = null;
                }
                // Listeners are optional here; with none attached the notice is dropped without
                // error.
                if (eGetExpPrgInfo != null) { eGetExpPrgInfo(objWriterExportInfo); }                
            }
            catch (Exception exception) { m_objLogFile.LogError(CLASS_NAME, FunctionName, exception); }
        }

        /// <summary>
        /// WriterManager.f_objIExport_eGetWriterExpInfoOnSuccess: delegate funtion call to get writer export information on success
        /// </summary>
        /// <param name="p_objExportInfo"></param>
        /// <returns>void</returns>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void f_objIExport_eGetWriterExpInfoOnSuccess(ItemInfo p_objWriterExpInfo)
        {
            try
            {
                // Same mapping as the failure handler, except that ExportStatus is true and the
                // item type is set to MAIL; the failure handler leaves ObjItemType at its default.
                WriterExportInfo objWriterExportInfo = new WriterExportInfo();
                objWriterExportInfo.ExportStatus = true;
                objWriterExportInfo.Status = p_objWriterExpInfo.SavedFilePath;
                objWriterExportInfo.ReaderID = p_objWriterExpInfo.ReaderID;
                objWriterExportInfo.Subject = p_objWriterExpInfo.Subject;
                objWriterExportInfo.FolderPath = p_objWriterExpInfo.FolderPath;
                objWriterExportInfo.ObjItemType = ObjectItemType.MAIL;

                if (p_objWriterExpInfo.FileNameChanged)
                {
                    objWriterExportInfo.ChangedFilePath = p_objWriterExpInfo.SavedFilePath;
                    objWriterExportInfo.Status = p_objWriterExpInfo.OriginalFilePath;
                }
                else
                {
                    objWriterExportInfo.ChangedFilePath = null;
                }
                if (eGetExpPrgInfo != null) { eGetExpPrgInfo(objWriterExportInfo); }
               
            }
            catch (Exception exception) { m_objLogFile.LogError(CLASS_NAME, "f_objIExport_eGetWriterExpInfo", exception); }
        }

        /// <summary>
        /// WriterManager.GetWriterMapping: it will return the particular receord from the m_dtWriterMapping
        /// </summary>
        /// <param name="string WhereCondition"></param>
        /// <param name="bool LogError"></param>
        /// <returns>DataRow</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DataRow GetWriterMapping(string WhereCondition, bool LogError)
        {
            DataRow[] drArray = null;
            DataRow dr = null;
            try
            {
                // DataTable.Select returns an empty array rather than null when nothing matches,
                // so the [0] index throws and the catch turns that into a null return, logged only
                // when LogError is true. With several matching rows the first one wins.
                drArray = m_dtWriterMapping.Select(WhereCondition);
                if (drArray == null) { return dr; }
                dr = drArray[0];
            }
            catch (Exception ex) { if (LogError) { m_objLogFile.LogError(CLASS_NAME, "GetWriterMapping", ex); } }
            return dr;
        }
        /// <summary>
        /// WriterManager.GetAllWriters: Get all the writers from Writers.Xml file.
        /// </summary>
        /// <param name="null"></param>
        /// <returns>dllName[] - All the exporters that are returned from xml file.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ArrayList GetAllWriters()
        {
            // The list is returned even on failure, so callers get an empty list when the file is
            // missing, decrypts to empty text, or lacks the category element.
            ArrayList arrWriterDetails = new ArrayList();
            string Category = null;
            try
            {
                if (!File.Exists(MessageClass.Writer.XML_File_PATH)) { throw new Exception("Unable to find writers xml file at location:'" + MessageClass.Writer.XML_File_PATH + "'"); }
                FileProtection objFileDecrypt = new FileProtection();
                // The writers file is read through FileProtection's decryption; an empty result
                // skips parsing without raising an error.
                string strDecryptXmlFile = objFileDecrypt.DecryptXMLFile(MessageClass.Writer.XML_File_PATH);
                if (!string.IsNullOrEmpty(strDecryptXmlFile))
                {
                    XmlDocument objXmlDoc = new XmlDocument();
                    // A null resolver keeps the document from fetching external DTDs or entities
                    // while the decrypted text is loaded.
                    objXmlDoc.XmlResolver = null;
                    objXmlDoc.LoadXml(strDecryptXmlFile);
                    XmlNodeList nodelical;
                    XmlNodeList objXmlNodeList = objXmlDoc.GetElementsByTagName(MessageClass.Writer.CATEGORY_TAG_NAME);
                    if (objXmlNodeList != null && objXmlNodeList.Count > 0)
                    {
                        // Only the first category element is read, and its attribute value is
                        // stamped onto every writer entry. Without that attribute no writers are
                        // returned and nothing is logged.
                        if (objXmlNodeList[0].Attributes[MessageClass.Writer.CATEGORY_ATTR_NAME] != null)
                        {
                            Category = objXmlNodeList[0].Attributes[MessageClass.Writer.CATEGORY_ATTR_NAME].Value;
                            nodelical = objXmlDoc.GetElementsByTagName(MessageClass.Writer.TAG_NAME);
                            if (nodelical != null && nodelical.Count > 0)
                            {
                                foreach (XmlNode nodelist in nodelical)
                                {
                                    // Entries missing any of the name, extensions, dll or version
                                    // attributes are skipped one by one instead of failing the
                                    // whole list.
                                    if (nodelist != null && nodelist.Name == MessageClass.Writer.TAG_NAME &&
                                        nodelist.Attributes[MessageClass.Writer.NAME] != null && nodelist.Attributes[MessageClass.Writer.EXTENSIONS] != null &&
                                        nodelist.Attributes[MessageClass.Writer.DLL] != null && nodelist.Attributes[MessageClass.Writer.VERSION] != null)
                                    {
                                        string Name = nodelist.Attributes[MessageClass.Writer.NAME].Value;
                                        string Extensions = nodelist.Attributes[MessageClass.Writer.EXTENSIONS].Value;
                                        string DllName = nodelist.Attributes[MessageClass.Writer.DLL].Value;
                                        string Version = nodelist.Attributes[MessageClass.Writer.VERSION].Value;
                                        
                                        WriterDetails objwriters = new WriterDetails();
                                        objwriters.Name = Name;
                                        objwriters.Extensions = Extensions;
                                        objwriters.DllName = DllName;
                                        objwriters.Version = Version;
                                        objwriters.Category = Category;
                                        arrWriterDetails.Add(objwriters);
                                    }
                                }
                            }
                            else { throw new Exception("Unable to find tag '" + MessageClass.Writer.TAG_NAME + "' in writers xml file."); }
                        }
                    }
                }
            }
            catch (Exception exceptionObj) { m_objLogFile.LogError(CLASS_NAME, "GetReaders", exceptionObj); }
            return arrWriterDetails;
        }



        /// <summary>
        /// WriterManager.GetAllNamingConventions: Get all the naming conventions from the naming convention xml file.
        /// </summary>
        /// <returns> System.Collections.ArrayList </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ArrayList GetAllNamingConventions()
        {
            // Parses like GetAllWriters but from the naming-convention file and returns only the
            // name strings. GetFileNameFromNamingConvention builds a name only for the exact
            // strings in its switch, so any other returned name yields an empty file name.
            ArrayList arrNamingConvention = new ArrayList();
            XmlNodeList objXmlNodeList = null;
            XmlNodeList nodelical = null;
            XmlDocument objXmlDoc = null;
            FileProtection objFileDecrypt = null;
            try
            {
                if (!File.Exists(MessageClass.NamingConvention.XML_File_PATH)) { throw new Exception("Unable to find Naming Convention xml file at location:'" + MessageClass.NamingConvention.XML_File_PATH + "'"); }
                objFileDecrypt = new FileProtection();
                string strDecryptXmlFile = objFileDecrypt.DecryptXMLFile(MessageClass.NamingConvention.XML_File_PATH);
                if (!string.IsNullOrEmpty(strDecryptXmlFile))
                {
                    objXmlDoc = new XmlDocument();
                    objXmlDoc.XmlResolver = null;
                    objXmlDoc.LoadXml(strDecryptXmlFile);

                    objXmlNodeList = objXmlDoc.GetElementsByTagName(MessageClass.NamingConvention.CATEGORY_TAG_NAME);
                    if (objXmlNodeList != null && objXmlNodeList.Count > 0)
                    {
                        if (objXmlNodeList[0].Attributes[MessageClass.NamingConvention.CATEGORY_ATTR_NAME] != null)
                        {
                            string Category = objXmlNodeList[0].Attributes[MessageClass.NamingConvention.CATEGORY_ATTR_NAME].Value;
                            nodelical = objXmlDoc.GetElementsByTagName(MessageClass.NamingConvention.TAG_NAME);
                            if (nodelical != null && nodelical.Count > 0)
                            {
                                foreach (XmlNode nodelist in nodelical)
                                {
                                    // An entry is listed only when it has both the name and the
                                    // version attribute, looked up with the Writer attribute keys.
                                    if (nodelist != null && nodelist.Name == MessageClass.NamingConvention.TAG_NAME &&
                                        nodelist.Attributes[MessageClass.Writer.NAME] != null &&
                                        nodelist.Attributes[MessageClass.Writer.VERSION] != null)
                                    {
                                        string Name = nodelist.Attributes[MessageClass.Writer.NAME].Value;
                                        arrNamingConvention.Add(Name);
                                    }
                                }
                            }
                            else { throw new Exception("Unable to find tag '" + MessageClass.NamingConvention.TAG_NAME + "' in writers xml file."); }
                        }
                    }
                }
            }
            catch (Exception exceptionObj) { m_objLogFile.LogError(CLASS_NAME, "GetAllNamingConventions", exceptionObj); }
            finally
            {
                objXmlNodeList = null;
                objXmlDoc = null;
                objFileDecrypt = null;                
            }
            return arrNamingConvention;
        }

        /// <summary>
        /// WriterManager.AddWriter: Copy the dll to setup directory and xml file to XML directory.
        /// </summary>
        /// <param name="string p_ReaderPath"></param>
        /// <param name="string p_XmlPath"></param>
        /// <returns>bool - returns true if dll is copied and xml is copied.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool AddWriter(string WriterPath, string XmlPath)
        {
            bool status = false;
            try
            {
                // Both copies overwrite existing files. The DLL goes next to the running assembly
                // and the XML into its XML subfolder; if the second copy fails, the first stays in
                // place and false is returned.
                System.IO.File.Copy(WriterPath, Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\" + Path.GetFileName(WriterPath), true);
                System.IO.File.Copy(XmlPath, Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\XML\" + Path.GetFileName(XmlPath), true);
                status = true;
            }
            catch (Exception Ex) { m_objLogFile.LogError(CLASS_NAME, "AddWriter", Ex); }
            return status;
        }

        /// <summary>
        /// WriterManager.RemoveInvalidCharactersFromFileName: This method replaces invalid file name characters with '_', cuts the name to 250 characters and removes '%'. 
        /// </summary>
        /// <param name="string filename"></param>
        /// <returns>string - return new name after removing invalid characters</returns>
        /// 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string RemoveInvalidCharsFromFileName(string filename)
        {
            string FunctionName = "RemoveInvalidCharsFromFileName";
            string strReplaceStr = filename;
            try
            {
                // Each character the platform rejects in file names becomes an underscore. E.g.
                // "Re: a/b%" becomes "Re_ a_b" once the later % removal runs.
                char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
                foreach (char value in invalidFileNameChars)
                {
                    strReplaceStr = strReplaceStr.Replace(value, '_');
                }
                // Truncation to 250 happens before % is removed, so a name with percent signs can
                // end shorter than 250. A null input throws on Replace, is logged, and null is
                // returned.
                if (strReplaceStr.Length > 250)
                    strReplaceStr = strReplaceStr.Substring(0, 250);

                strReplaceStr = strReplaceStr.Replace("%", "");
            }
            catch (Exception exception) { m_objLogFile.LogError(CLASS_NAME, FunctionName, exception); }
            return strReplaceStr;
        }

        /// <summary>
        /// WriterManager.GetFilenameFromNamingConvention: This method is implemented to generate name for the file and folder is export option of upper menu has been selected as file bases.
        /// </summary>
        /// <param name="string p_strNamingConv"></param>
        /// <param name="SaveWithNamingConv p_objNamingFields"></param>
        /// <returns>string FileName</returns>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetFileNameFromNamingConvention(string p_strNamingConv, SaveWithNamingConv p_objNamingFields)
        {
            string FileName = string.Empty;
            string TempFileName = string.Empty;
            string subject = string.Empty;
            try
            {
                // A null or empty subject becomes the literal "no subject" in every convention
                // that uses the subject.
                if (!string.IsNullOrEmpty(p_objNamingFields.Subject)) { subject = p_objNamingFields.Subject; }
                else { subject = "no subject"; }
                // Only these exact convention strings produce a name. Any other value falls to
                // default and yields an empty string, which ExportGenericMsgItem then uses as the
                // file name.
                switch (p_strNamingConv)
                {
                    case "FullName":
                        FileName = p_objNamingFields.FullName;
                        break;
                    case "Subject":
                        FileName = subject;
                        break;
                    case "Subject+Date(DD-MM-YYYY)":
                        FileName = subject;
                        DateTime utcTime = Convert.ToDateTime(p_objNamingFields.Date);
                        // Date parts are not zero-padded, so subject Hello with a date of 5 March
                        // 2021 gives Hello_5_3_2021. If Convert.ToDateTime throws, the catch logs
                        // it and the name built so far is returned.
                        FileName = FileName + "_" + utcTime.Day.ToString() + "_" + utcTime.Month.ToString() + "_" + utcTime.Year.ToString();
                        break;
                    case "From+Subject+Date(DD-MM-YYYY)":
                        // With no sender the name starts with an underscore, e.g. _Hello_5_3_2021,
                        // which the final Trim of '_' removes.
                        if (!string.IsNullOrEmpty(p_objNamingFields.From)) { FileName = p_objNamingFields.From; }
                        FileName = FileName + "_" + subject;
                        DateTime utcTime1 = Convert.ToDateTime(p_objNamingFields.Date);
                        FileName = FileName + "_" + utcTime1.Day.ToString() + "_" + utcTime1.Month.ToString() + "_" + utcTime1.Year.ToString();
                        break;
                    case "From+Subject+Date(YYYY-MM-DD)":
                        if (!string.IsNullOrEmpty(p_objNamingFields.From)) { FileName = p_objNamingFields.From; }
                        FileName = FileName + "_" + subject;
                        DateTime utcTime2 = Convert.ToDateTime(p_objNamingFields.Date);
                        FileName = FileName + "_" + utcTime2.Year.ToString() + "_" + utcTime2.Month.ToString() + "_" + utcTime2.Day.ToString();
                        break;
                    // Here the sender is appended only when present, so no double underscore
                    // appears between the date and the subject.
                    case "Date(DD-MM-YYYY)+From+Subject":
                        DateTime utcTime3 = Convert.ToDateTime(p_objNamingFields.Date);
                        FileName = utcTime3.Day.ToString() + "_" + utcTime3.Month.ToString() + "_" + utcTime3.Year.ToString();
                        if (!string.IsNullOrEmpty(p_objNamingFields.From)) { FileName = FileName + "_" + p_objNamingFields.From; }
                        FileName = FileName + "_" + subject;
                        break;
                    case "Date(MM-DD-YYYY)+Subject+From":
                        DateTime utcTime5 = Convert.ToDateTime(p_objNamingFields.Date);
                        FileName = utcTime5.Month.ToString() + "_" + utcTime5.Day.ToString() + "_" + utcTime5.Year.ToString();
                        FileName = FileName + "_" + subject;
                        if (!string.IsNullOrEmpty(p_objNamingFields.From)) { FileName = FileName + "_" + p_objNamingFields.From; }
                        
                        break;
                    case "Date(YYYY-MM-DD)+From+Subject":
                        DateTime utcTime4 = Convert.ToDateTime(p_objNamingFields.Date);
                        FileName = utcTime4.Year.ToString() + "_" + utcTime4.Month.ToString() + "_" + utcTime4.Day.ToString();
                        if (!string.IsNullOrEmpty(p_objNamingFields.From)) { FileName = FileName + "_" + p_objNamingFields.From; }
                        FileName = FileName + "_" + subject;
                        break;
                    case "Date(YYYY-MM-DD)+Subject":
                        DateTime utcTime6 = Convert.ToDateTime(p_objNamingFields.Date);
                        FileName = utcTime6.Year.ToString() + "_" + utcTime6.Month.ToString() + "_" + utcTime6.Day.ToString();
                        FileName = FileName + "_" + subject;
                        break;
                    // setNamingCovValue sets no MD5 for either item type, so this convention uses
                    // whatever MD5 value the naming object already carries.
                    case "MD5":
                        FileName = p_objNamingFields.MD5;
                        break;
                    default: break;
                }
            }
            catch (Exception exception) { m_objLogFile.LogError(CLASS_NAME, "GetFileNameFromNamingConvention", exception); }
            // Only leading and trailing underscores are trimmed, which covers the empty-sender
            // cases above; inner underscores stay.
            return (FileName.Trim(new char[] { '_' }));
        }

        /// <summary>
        /// WriterManager.CreateRequiredFolderHierarchyPath: This method is implemented to create folder structure if its not been created.
        /// </summary>
        /// <param name="Destination string"></param>
        /// <param name="string Folder path from the source"></param>
        /// <returns>string - returns source path after replacing the Invalid character.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string CreateRequiredFolderHierarchyPath(string p_strDestination, string p_strFolderPath)
        {
            string TempRootFolder = string.Empty;
            try
            {
                // Both inputs must be non-empty; otherwise the exception is logged and the
                // destination comes back unchanged with nothing created.
                if (string.IsNullOrEmpty(p_strDestination))
                {
                    throw new Exception("Destination path is null or empty");
                }
                if (string.IsNullOrEmpty(p_strFolderPath))
                {
                    throw new Exception("Folder hierarchy path is null or empty");
                }
                // Each backslash-separated segment is cleaned by GetFolderNamePart and appended.
                // E.g. destination D:\Out with folder \Inbox\Sub\ yields D:\Out\Inbox\Sub.
                p_strFolderPath = p_strFolderPath.Trim(new char[] { '\\' });
                string[] strTempRootFolder = p_strFolderPath.Split(new char[] { '\\' });
                string result = String.Empty;
                foreach (string TempPart in strTempRootFolder)
                {
                    string FolderPart = GetFolderNamePart(TempPart);
                    p_strDestination = (p_strDestination + "\\" + FolderPart);
                }
                // The whole path is cleaned once more and the directory created only if absent;
                // CreateDirectory also creates any missing parent folders.
                p_strDestination = MessageClass.RemoveInvalidCharsFromFilePath(p_strDestination);
                if (!Directory.Exists(p_strDestination))
                {
                    Directory.CreateDirectory(p_strDestination);
                }
            }
            catch (Exception exception) { m_objLogFile.LogError(CLASS_NAME, "CreateRequiredFolderHierarchyPath", exception); }
            return (p_strDestination); ;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void StopExport()
        {
        }

        /// <summary>
        /// WriterManager.ExportGenericMsgItem : Export a mail or contact item as EML or through the writer mapped to the export type
        /// </summary>
        /// <param name="p_objSaveWithNameConv"></param>
        /// <param name="p_objGenericMsgItem"></param>
        /// <returns>bool</returns>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool ExportGenericMsgItem(SaveWithNamingConv p_objSaveWithNameConv, GenericMessageItem p_objGenericMsgItem)
        {
            bool operationStatus = false;
            WriterExportInfo objWriterExportInfo = null;
            ExportArguments objExportArgs = null;
            string FileName = null;
            string DestinationFilePath = null;
            DataRow drWriter = null;
            object objWriterObj = null;
            CreateParams objCreateParams = null;
            string DestinationFolderPath = null;
            Folder objFolder = null;
            Folder objMailFolder = null;
            try
            {
                // A null naming object cannot be traced to an item, so a generic Unknown Error
                // record with an empty reader ID is raised and false returned.
                if (p_objSaveWithNameConv == null)
                {
                    m_objLogFile.LogError(CLASS_NAME, "ExportGenericMsgItem\n================================\n Unknown Error because of SaveWithNamingConv object is null. \n================================\n", "");
                    objWriterExportInfo = new WriterExportInfo();
                    objWriterExportInfo.ExportStatus = false;
                    objWriterExportInfo.Status = "Unknown Error";
                    objWriterExportInfo.Subject = "Unknown Error";
                    objWriterExportInfo.ReaderID = "";
                    eGetExpPrgInfo(objWriterExportInfo);
                    return false;
                }
                objExportArgs = p_objSaveWithNameConv.ExportArgs;
                // Fills date, sender, subject, reader ID, EML source and folder on the naming
                // object from the item, before the file name is built from those fields.
                setNamingCovValue(ref p_objSaveWithNameConv, p_objGenericMsgItem);
                FileName = GetFileNameFromNamingConvention(objExportArgs.NamingConvention, p_objSaveWithNameConv);
                FileName = RemoveInvalidCharsFromFileName(FileName);
                // Mail is recognised by the runtime type name compared in lower case, not by the
                // export item type setting.
                bool IsMailItem = p_objGenericMsgItem.GetType().ToString().ToLower().Equals("torteza.sysmessagingitems.mail");
                // Non-mail items such as contacts cannot go out as EML or MSG and return false
                // without a progress event. Other types fall through with no writer lookup and use
                // whatever writer m_objWriter holds from an earlier mail item.
                if (!IsMailItem)
                {
                    if (objExportArgs.ExportType != null && (objExportArgs.ExportType.ToUpper() == "EML" || objExportArgs.ExportType.ToUpper() == "MSG"))
                    {
                        return false;
                    }
                }
                else if (objExportArgs.ExportType != null && objExportArgs.ExportType.ToUpper() != "EML")
                {
                    drWriter = GetWriterMapping(MessageClass.WriterMappingDTCols.EXPORT_TYPE + "='" + objExportArgs.ExportType + "'", true);
                    if (drWriter != null)
                    {
                        objWriterObj = drWriter[MessageClass.WriterMappingDTCols.WRITER_OBJECT];
                        if (objWriterObj != null)
                        {
                            m_objWriter = (IWriter)objWriterObj;
                        }
                        else
                        {
                            m_objLogFile.LogError(CLASS_NAME, "ExportGenericMsgItem", "IexportObj object is null.");
                            return false;
                        }
                    }
                    else
                    {
                        m_objLogFile.LogError(CLASS_NAME, "ExportGenericMsgItem", "Unable to find ExportType '" + objExportArgs.ExportType + "' in writer mapping dataTable.");
                        return false;
                    }
                }

                // There are three destination layouts. With folder hierarchy the cleaned mail
                // folder is appended under Destination; without it, non-PST types write straight
                // into Destination; PST puts every item under one fixed folder name from
                // MessageClass.
                if (objExportArgs.MaintainFolderHierarchy)
                {
                    objMailFolder = GetFolderObject(p_objGenericMsgItem);
                    p_objSaveWithNameConv.MailFolder = RemoveInvalidCharacters(p_objSaveWithNameConv.MailFolder);
                    string MailFolder = p_objSaveWithNameConv.MailFolder;
                    if (objMailFolder != null)
                    {
                        // The writer receives the cleaned folder path with a leading backslash, so
                        // its folder names match the on-disk layout built next.
                        objMailFolder.m_folderPath = "\\" + MailFolder;
                        AddFolder(ref m_objWriter, objMailFolder);
                    }
                    // E.g. Destination D:\Out\, MailFolder Inbox\Sub and FileName Hello give
                    // folder D:\Out\Inbox\Sub and file path D:\Out\Inbox\Sub\Hello. The extension
                    // is added after the branches.
                    DestinationFilePath = objExportArgs.Destination.TrimEnd(new char[] { '\\' }) + "\\" + p_objSaveWithNameConv.MailFolder;
                    DestinationFolderPath = DestinationFilePath;
                    DestinationFilePath = DestinationFilePath.TrimEnd(new char[] { '\\' });
                    DestinationFilePath = DestinationFilePath + "\\" + FileName;
                }
                else if (objExportArgs.ExportType != "PST")
                {
                    DestinationFolderPath = objExportArgs.Destination;
                    DestinationFilePath = objExportArgs.Destination + "\\" + FileName;
                }
                else
                {
                    objMailFolder = GetFolderObject(p_objGenericMsgItem);
                    objMailFolder.m_folderPath = MessageClass.ASPOSE_ALL_FOLDER_NAME;
                    AddFolder(ref m_objWriter, objMailFolder);
                    DestinationFilePath = objExportArgs.Destination.TrimEnd(new char[] { '\\' }) + "\\" + MessageClass.ASPOSE_ALL_FOLDER_NAME;
                    DestinationFolderPath = DestinationFilePath;
                    DestinationFilePath = DestinationFilePath.TrimEnd(new char[] { '\\' });
                    DestinationFilePath = DestinationFilePath + "\\" + FileName;
                }
                // Extension is appended as given, so a value of .eml turns D:\Out\Hello into
                // D:\Out\Hello.eml.
                DestinationFilePath += objExportArgs.Extension;

                // EML export of mail skips the writer and copies the EML file the item already
                // points to; every other case is handed to m_objWriter.AddItem.
                if (IsMailItem && objExportArgs.ExportType != null && objExportArgs.ExportType.ToUpper() == "EML")
                {
                    ExportEml(p_objSaveWithNameConv, DestinationFilePath, FileName, objExportArgs.Destination);
                }
                else
                {
                    // The Print type gets printer-specific parameters carrying the printer name
                    // and copy count; the comparison with MessageClass.Print ignores case.
                    if (objExportArgs.ExportType.ToUpper().Equals(MessageClass.Print.ToUpper()))
                    {
                        objCreateParams = new CreateParamsForPrinter();
                        ((CreateParamsForPrinter)objCreateParams).PrinterName = objExportArgs.PrinterName;
                        ((CreateParamsForPrinter)objCreateParams).NumberOfCopies = objExportArgs.NumberOfCopies;
                    }
                    else
                    {
                        objCreateParams = new CreateParams();
                    }
                    objCreateParams.DestinationFolderPath = DestinationFolderPath;
                    objCreateParams.objGenericMsgItem = p_objGenericMsgItem;
                    objCreateParams.pdfPageDetails = objExportArgs.PdfPageDetails;
                    objCreateParams.TempStorageFolderPath = objExportArgs.TempStoragePath;
                    objCreateParams.DestinationFileNameWithoutExtension = FileName;
                    // The separate-attachment-folder flag is set only for TIFF and HTML, compared
                    // without regard to case.
                    if (objExportArgs.ExportType.ToUpper().Equals("TIFF") || objExportArgs.ExportType.ToUpper().Equals("HTML"))
                    {
                        objCreateParams.CreateSeperateFolderForAttachment = true;
                    }
                    else
                    {
                        objCreateParams.CreateSeperateFolderForAttachment = false;
                    }
                    objCreateParams.ShortFolderPath = objExportArgs.Destination;
                    // For PST, the folder built earlier with its fixed path is reused, so AddItem
                    // and AddFolder agree; other types get a fresh folder carrying the item's own
                    // path.
                    if (objExportArgs.ExportType != "PST")
                    {
                        objFolder = GetFolderObject(p_objGenericMsgItem);
                    }
                    else
                    {
                        objFolder = objMailFolder;
                    }
                    // AddItem's outcome comes back through the writer's success and failure events
                    // wired in RegisterEvents, which relay it to eGetExpPrgInfo.
                    m_objWriter.AddItem(objFolder, objCreateParams);
                }
            }
            catch (Exception p_objException)
            { 
                // Any exception is reported as a generic Unknown Error with an empty reader ID, so
                // the listener cannot tell which item failed.
                m_objLogFile.LogError(CLASS_NAME, "ExportGenericMsgItem", p_objException);
                objWriterExportInfo = new WriterExportInfo();
                objWriterExportInfo.ExportStatus = false;
                objWriterExportInfo.Status = "Unknown Error";
                objWriterExportInfo.Subject = "Unknown Error";
                objWriterExportInfo.ReaderID = "";
                eGetExpPrgInfo(objWriterExportInfo);
            }
            finally
            {
                objExportArgs = null;
                DestinationFolderPath = null;
                objWriterExportInfo = null;
                objWriterObj = null;
                drWriter = null;
            }
            return operationStatus;
        }

        /// <summary>
        /// WriterManager.ResetWriterObject : Release the current writer object
        /// </summary>
        /// <returns>void</returns>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ResetWriterObject()
        {
            try
            {
                // After this, m_objWriter stays null until the next non-EML mail item looks up a
                // writer. A non-mail item reaching the writer path before then calls AddItem on
                // null and is reported as Unknown Error.
                if (m_objWriter != null)
                {
                    m_objWriter.Release();
                    m_objWriter = null;
                }
                // Forces a full collection right after the release; the calling thread blocks for
                // the length of that collection.
                GC.Collect();
            }
            catch (Exception ex)
            {
                // The writer is dropped even when Release throws, so a writer that failed to
                // release is not used again.
                m_objWriter = null;
                m_objLogFile.LogError(CLASS_NAME, "ResetWriterObject", ex);
            }
        }

        /// <summary>
        /// WriterManager.RemoveInvalidCharacters : Remove invalid characters from the folder path
        /// </summary>
        /// <param name="p_Path"></param>
        /// <returns>string</returns>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string RemoveInvalidCharacters(string p_Path)
        {
            string strValidPath = null;
            try
            {
                // Null or empty input returns null. Otherwise outer backslashes are trimmed, each
                // segment is cleaned and rebuilt with a leading separator, and that separator is
                // removed at the end, e.g. \Inbox\A:B\ becomes Inbox\A_B.
                if (!string.IsNullOrEmpty(p_Path))
                {
                    p_Path = p_Path.Trim(new char[] { '\\' });
                    string[] strPathParts = p_Path.Split(new char[] { '\\' });
                    foreach (string TempPart in strPathParts)
                    {
                        string FolderPart = GetFolderNamePart(TempPart);
                        strValidPath = strValidPath + "\\" + FolderPart;
                    }
                    strValidPath = MessageClass.RemoveInvalidCharsFromFilePath(strValidPath);
                    if (!string.IsNullOrEmpty(strValidPath))
                    {
                        strValidPath = strValidPath.TrimStart(new char[] { '\\' });
                    }
                }
            }
            catch (Exception ex) { m_objLogFile.LogError(CLASS_NAME, "RemoveInvalidCharacters", ex); }
            return strValidPath;
        }

        /// <summary>
        /// WriterManager.GetFolderNamePart : Make a single folder name valid, a name made only of dots becomes underscores
        /// </summary>
        /// <param name="p_strPart"></param>
        /// <returns>string</returns>
        private string GetFolderNamePart(string p_strPart)
        {
            string strPart = RemoveInvalidCharsFromFileName(p_strPart);
            // A segment made only of dots and spaces, such as .., would refer to the current or
            // parent folder, so its dots become underscores (.. gives __). Names with any other
            // character keep their dots.
            if (!string.IsNullOrEmpty(strPart) && strPart.Trim().Trim('.').Length == 0)
            {
                strPart = strPart.Replace('.', '_');
            }
            return strPart;
        }

        /// <summary>
        /// WriterManager.AddFolder : Add folder to the writer
        /// </summary>
        /// <param name="p_writer"></param>
        /// <param name="objFolder"></param>
        /// <returns>bool</returns>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool AddFolder(ref IWriter p_writer, Folder objFolder)
        {
            bool status = false;
            try
            {
                // A null writer is skipped and false returned, and writer exceptions are logged
                // and also give false. The calls in this class ignore the result.
                if (p_writer != null)
                {
                    status = p_writer.AddFolder(objFolder);
                }
            }
            catch (Exception ex) { m_objLogFile.LogError(CLASS_NAME, "AddFolder", ex); }
            return status;
        }

        /// <summary>
        /// WriterManager.GetFolderObject : Create folder object of the mail item
        /// </summary>
        /// <param name="p_objGenericMsgItem"></param>
        /// <returns>Folder</returns>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Folder GetFolderObject(GenericMessageItem p_objGenericMsgItem)
        {
            Folder objFolder = null;
            try
            {
                string ItemTypeName = p_objGenericMsgItem.GetType().ToString().ToLower();
                // Only Mail items yield a folder, built from the mail's folder ID and folder path;
                // any other type returns null.
                if (ItemTypeName != null && ItemTypeName == "torteza.sysmessagingitems.mail")
                {
                    objFolder = new Folder();
                    objFolder.m_objFolderID = ((Mail)p_objGenericMsgItem).m_objMailID.m_objFolderID;
                    objFolder.m_folderPath = ((Mail)p_objGenericMsgItem).m_strFolderPath;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError(CLASS_NAME, "GetFolderObject", ex); }
            return objFolder;
        }

        /// <summary>
        /// WriterManager.ExportEml : Export EML Messages to the destination set in the export dialog
        /// </summary>
        /// <param name=""></param>
        /// <returns>bool</returns>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExportEml(SaveWithNamingConv p_objSaveWithNameConv, string p_strDestFile, string FileName, string DestinationPathSelectedByUser)
        {
            string FunctionName = "ExportEml";
            bool ExpSuccess = false;
            WriterExportInfo objWriterExportInfo = null;
            ExportArguments objExportArgs = null;
            string NewDestFilePath = null;                        
            try
            {
                objExportArgs = p_objSaveWithNameConv.ExportArgs;
                
                // The body runs only when ExportType is exactly EML; any other value returns
                // without raising a progress event.
                if (objExportArgs.ExportType == "EML")
                {
                    p_strDestFile = MessageClass.RemoveInvalidCharsFromFilePath(p_strDestFile);
                    string CompleteFilePath = string.Empty;
                    string tempValue = string.Empty;
                    string fileNameWithoutExtension = p_strDestFile.Substring(0, p_strDestFile.LastIndexOf("."));
                    fileNameWithoutExtension = fileNameWithoutExtension.Substring(fileNameWithoutExtension.LastIndexOf("\\") + 1);
                    string folderPath = p_strDestFile.Substring(0, p_strDestFile.LastIndexOf("\\"));
                    bool LongPath;
                    // The path is first shortened if over the limit, with the user's destination
                    // as the root for the issue folder, then given a free (n) name. LongPath from
                    // this call alone decides whether ChangedFilePath is reported.
                    NewDestFilePath = GetShortFilePathIfExceedsLongPath(DestinationPathSelectedByUser, p_strDestFile, false, out LongPath);
                    NewDestFilePath = GetNewFilePathIfFileAlreadyExists(NewDestFilePath);
                    try
                    {
                        // CopyFile has no catch of its own, so IO errors surface here and are
                        // sorted by their message text below.
                        ExpSuccess = CopyFile(p_objSaveWithNameConv, NewDestFilePath);
                    }
                    catch (System.IO.IOException ex)
                    {
                        // This branch matches the framework's path-too-long message word for word.
                        // It repeats the shortening and unique-name steps and copies again; any
                        // other IO message goes to the drive-space branch.
                        if(ex.Message.Contains(@"The specified path, file name, or both are too long. The fully qualified file name must be less than 260 characters, and the directory name must be less than 248 characters."))
                        {
                            bool LP;
                            NewDestFilePath = GetShortFilePathIfExceedsLongPath(DestinationPathSelectedByUser, p_strDestFile, false, out LP);
                            NewDestFilePath = GetNewFilePathIfFileAlreadyExists(NewDestFilePath);
                            ExpSuccess = CopyFile(p_objSaveWithNameConv, NewDestFilePath);
                        }
                        else
                        {
                            // Free space is taken in whole megabytes by integer division, e.g.
                            // 9,961,472 bytes gives 9, which is under the 10 MB threshold.
                            DriveInfo TempDrive = new DriveInfo(Path.GetPathRoot(p_strDestFile));
                            float FreeSpace = TempDrive.AvailableFreeSpace / (1024 * 1024);

                            if (FreeSpace < 10)
                            {
                                // The drive-full notice runs on a separate thread, so this thread
                                // can block on m_objAutoResetExport until ResumeDriveWaitOne
                                // signals it; the copy is then retried once. Other IO errors with
                                // enough space are left to the existence check below.
                                Thread TempThread = new Thread(objIExport_eDriveFullInfo);
                                TempThread.Start();
                                m_objAutoResetExport.WaitOne();
                                // WaitOne already returns an AutoResetEvent to unsignalled; Reset
                                // also clears a Set that arrives in between, so the next
                                // drive-full pause still blocks.
                                m_objAutoResetExport.Reset();
                                CopyFile(p_objSaveWithNameConv, NewDestFilePath);
                                ExpSuccess = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, FunctionName, ex);
                        ExpSuccess = false;
                    }
                    // The final status is whatever is on disk at the new path, overriding the
                    // flags set above; a copy that threw but left a file counts as success.
                    if (System.IO.File.Exists(NewDestFilePath))
                    {
                        ExpSuccess = true;
                    }
                    else
                    {
                        ExpSuccess = false;
                    }
                    objWriterExportInfo = new WriterExportInfo();
                    objWriterExportInfo.ExportStatus = ExpSuccess;
                    // Status reports the intended path before shortening and renaming. The actual
                    // path goes into ChangedFilePath only when the first shortening check found
                    // the path long.
                    objWriterExportInfo.Status = p_strDestFile;
                    objWriterExportInfo.Subject = p_objSaveWithNameConv.Subject;
                    objWriterExportInfo.ReaderID = p_objSaveWithNameConv.ReaderId;
                    objWriterExportInfo.EmlPath = p_objSaveWithNameConv.EmlPathSource;
                    objWriterExportInfo.SourceFileName = objExportArgs.SourceFileName;
                    objWriterExportInfo.FolderPath = p_objSaveWithNameConv.MailFolder;
                    if (LongPath)
                    {
                        objWriterExportInfo.ChangedFilePath = NewDestFilePath;
                    }
                    eGetExpPrgInfo(objWriterExportInfo);
                }
            }
            catch (Exception exception) { m_objLogFile.LogError(CLASS_NAME, FunctionName + "[while loop for file name]", exception); }
        }

        /// <summary>
        /// WriterManager.CopyFile : Copying EML files to selected destination path and removing the Temp EML file
        /// </summary>
        /// <param name="p_objSaveWithNameConv"></param>
        /// <param name="DestinationFilePath"></param>
        /// <returns>bool</returns>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CopyFile(SaveWithNamingConv p_objSaveWithNameConv, string DestinationFilePath)
        {
            bool ExpSuccess = false;

            // Creates the destination folder if needed, copies, then removes the temporary source.
            // No exception is caught here; each one propagates to ExportEml.
            string folderPath = Path.GetDirectoryName(DestinationFilePath);
            if (!System.IO.Directory.Exists(folderPath))
            {
                System.IO.Directory.CreateDirectory(folderPath);
            }

            // File.Copy runs without overwrite, so an existing target throws an IOException;
            // GetNewFilePathIfFileAlreadyExists is called first to choose a free name.
            System.IO.File.Copy(p_objSaveWithNameConv.EmlPathSource, DestinationFilePath);
            // The source is deleted only after the copy succeeded, and only when it lives in the
            // temporary storage folder.
            DeleteEmlFile(p_objSaveWithNameConv);
            ExpSuccess = true;
            return ExpSuccess;
        }

        /// <summary>
        /// WriterManager.GetNewFilePathIfFileAlreadyExists : Checking if file path already exists or not and renaming file name accordingly
        /// </summary>
        /// <param name="DestinationFilePath"></param>
        /// <returns>bool</returns>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetNewFilePathIfFileAlreadyExists(string DestinationFilePath)
        {
            string NewDestFilePath = null;
            try
            {
                string existingDestinationFilePath = DestinationFilePath;
                // Picks a free name in the same folder, e.g. D:\Out\a.eml with a.eml and a(1).eml
                // present becomes D:\Out\a(2).eml.
                string NewFileName = GetNewFileName(DestinationFilePath);
                NewDestFilePath = existingDestinationFilePath.Substring(0, existingDestinationFilePath.LastIndexOf('\\'));
                NewDestFilePath = NewDestFilePath + "\\" + NewFileName;
                bool IsLongPath = IsLongFilePath(NewDestFilePath);
                // The (n) suffix can push the path over the limit. The name is then cut by the
                // number of characters the suffix added and a free name is probed again; on any
                // error null is returned.
                if (IsLongPath)
                {
                    NewFileName = TrimNCharsInFileName(NewFileName, NewDestFilePath.Length-existingDestinationFilePath.Length);
                    NewDestFilePath = existingDestinationFilePath.Substring(0, existingDestinationFilePath.LastIndexOf('\\'));
                    NewDestFilePath = NewDestFilePath + "\\" + NewFileName;                    
                    NewFileName = GetNewFileName(NewDestFilePath);
                    NewDestFilePath = existingDestinationFilePath.Substring(0, existingDestinationFilePath.LastIndexOf('\\'));
                    NewDestFilePath = NewDestFilePath + "\\" + NewFileName;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetNewFilePathIfFileAlreadyExists", ex);
            }
            return NewDestFilePath;
        }

        /// <summary>
        /// WriterManager.TrimNCharsInFileName : Removing the length of the file that has exceeded by calling the function GetShortFilePathIfExceedsLongPath() function
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="NumOfCharsToTrim"></param>
        /// <returns>string</returns>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string TrimNCharsInFileName(string FileName, int NumOfCharsToTrim)
        {
            string NewFileName = null;
            try
            {
                // Removes NumOfCharsToTrim characters from the end of the part before the last
                // dot. A name without a dot, or a count larger than that part, throws and null is
                // returned.
                if(!string.IsNullOrEmpty(FileName))
                {
                    string Extension = FileName.Substring(FileName.LastIndexOf('.'));
                    string FileNameWithoutExtension = FileName.Substring(0, FileName.LastIndexOf('.'));
                    NewFileName = FileNameWithoutExtension.Substring(0, FileNameWithoutExtension.Length - NumOfCharsToTrim);
                }                
            }
            catch (Exception ex)
            { 
                m_objLogFile.LogError(CLASS_NAME, "TrimNCharsInFileName", ex);
            }
            return NewFileName;
        }

        /// <summary>
        /// WriterManager.GetNewFileName : Function to create new file name for desitination file to be saved
        /// </summary>
        /// <param name="DestinationFilePath"></param>
        /// <returns>string</returns>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string GetNewFileName(string FilePath, bool saveAttachInNativeFormat)
        {
            string NewFileName = null;
            int i = 0;
            string DestFilePath = null;
            try
            {
                // Same probe as the one-argument overload, but it runs without taking
                // m_NewFileNameLock.
                DestFilePath = FilePath.Substring(0, FilePath.LastIndexOf('\\'));
                DestFilePath = DestFilePath.TrimEnd(new char[] { '\\' });
                string NameOnly = Path.GetFileNameWithoutExtension(FilePath);
                string Extension = Path.GetExtension(FilePath);
                if (!string.IsNullOrEmpty(Extension) && !Extension.Contains("."))
                {
                    Extension = "." + Extension;
                }
                string TempFileName = NameOnly;
                NewFileName = NameOnly;
                string TempDestinationFilePath = DestFilePath.TrimEnd(new char[] { '\\' }) + "\\" + TempFileName + Extension;
                // Counts up from (1) until no file exists at the candidate path. The result is a
                // bare file name, not a full path.
                while (System.IO.File.Exists(TempDestinationFilePath))
                {
                    i++;
                    TempFileName = NameOnly + "(" + i + ")";
                    TempDestinationFilePath = DestFilePath.TrimEnd(new char[] { '\\' }) + "\\" + TempFileName + Extension;
                }
                NewFileName = TempFileName + Extension;
            }
            catch (Exception ex) { m_objLogFile.LogError(CLASS_NAME, "GetNewFileName", ex); }
            return NewFileName;
        }

        /// <summary>
        /// WriterManager.DeleteEmlFile : Removing the temporary EML file from memory
        /// </summary>
        /// <param name="p_objSaveWithNameConv"></param>
        /// <returns>void</returns>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteEmlFile(SaveWithNamingConv p_objSaveWithNameConv)
        {
            try
            {
                if (System.IO.File.Exists(p_objSaveWithNameConv.EmlPathSource))
                {
                    FileInfo f_info = new FileInfo(p_objSaveWithNameConv.EmlPathSource);
                    // Deletion requires the source's directory to equal TempStoragePath as an
                    // exact, case-sensitive string, so a trailing backslash or different casing in
                    // TempStoragePath leaves the file in place.
                    if (f_info.DirectoryName.Equals(p_objSaveWithNameConv.ExportArgs.TempStoragePath))
                        System.IO.File.Delete(p_objSaveWithNameConv.EmlPathSource);
                    f_info = null;
                }
            }
            catch (Exception e) { m_objLogFile.LogError(CLASS_NAME, "DeleteEmlFile", e); }
        }

        /// <summary>
        /// Copies naming fields from the item into the naming object, choosing the cast by
        /// ExportArgs.exportItemType; any other type value leaves the object unchanged. A cast that
        /// does not match the runtime item throws, and the exception is only logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void setNamingCovValue(ref SaveWithNamingConv p_objSaveWithNameConv, GenericMessageItem p_objGenericMsgItem)
        {
            string FuncName = "setNamingCovValue";
            try
            {
                
                switch (p_objSaveWithNameConv.ExportArgs.exportItemType)
                {
                    case exportType.MAIL:
                        // For mail, Date is the sent time, From the sender address, and
                        // EmlPathSource the EML file on disk that ExportEml copies.
                        p_objSaveWithNameConv.Date = ((Mail)p_objGenericMsgItem).SentOn;
                        p_objSaveWithNameConv.From = ((Mail)p_objGenericMsgItem).SenderEmailAddress;
                        p_objSaveWithNameConv.Subject = ((Mail)p_objGenericMsgItem).Subject;
                        p_objSaveWithNameConv.ReaderId = ((Mail)p_objGenericMsgItem).m_objMail_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                        p_objSaveWithNameConv.EmlPathSource = ((Mail)p_objGenericMsgItem).m_strEMLFilePath;
                        p_objSaveWithNameConv.MailFolder = ((Mail)p_objGenericMsgItem).m_strFolderPath;
                        p_objSaveWithNameConv.ItemType = MessageClass.ItemType.Mail;

                        break;
                    case exportType.CONTACT:
                        p_objSaveWithNameConv.Date = ((ContactItem)p_objGenericMsgItem).SentOn;
                        p_objSaveWithNameConv.From = ((ContactItem)p_objGenericMsgItem).SenderEmailAddress;
                        p_objSaveWithNameConv.FullName = ((ContactItem)p_objGenericMsgItem).FullName;
                        p_objSaveWithNameConv.ReaderId = ((ContactItem)p_objGenericMsgItem).Contact_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                        p_objSaveWithNameConv.MailFolder = ((ContactItem)p_objGenericMsgItem).FoldePath;
                        // Without a full name, the subject is assembled from title, first, middle
                        // and last name and suffix, each prefixed by a space except the title.
                        // E.g. Dr, Ann, Lee gives "Dr Ann Lee", while no title gives a leading
                        // space, as in " Ann Lee".
                        if (string.IsNullOrEmpty(((ContactItem)p_objGenericMsgItem).FullName))
                        {
                            string TempSubject = String.Empty;
                            if (!string.IsNullOrEmpty(((ContactItem)p_objGenericMsgItem).Title))
                                TempSubject += ((ContactItem)p_objGenericMsgItem).Title;
                            if (!string.IsNullOrEmpty(((ContactItem)p_objGenericMsgItem).FirstName))
                                TempSubject += ' ' + ((ContactItem)p_objGenericMsgItem).FirstName;
                            if (!string.IsNullOrEmpty(((ContactItem)p_objGenericMsgItem).MiddleName))
                                TempSubject += ' ' + ((ContactItem)p_objGenericMsgItem).MiddleName;
                            if (!string.IsNullOrEmpty(((ContactItem)p_objGenericMsgItem).LastName))
                                TempSubject += ' ' + ((ContactItem)p_objGenericMsgItem).LastName;
                            if (!string.IsNullOrEmpty(((ContactItem)p_objGenericMsgItem).Suffix))
                                TempSubject += ' ' + ((ContactItem)p_objGenericMsgItem).Suffix;
                            p_objSaveWithNameConv.Subject = TempSubject;
                            TempSubject = null;
                        }
                        else
                        {
                            p_objSaveWithNameConv.Subject = ((ContactItem)p_objGenericMsgItem).FullName;
                        }
                        break;
                }
            }
            catch (Exception ex) { 
                m_objLogFile.LogError(CLASS_NAME, FuncName, ex);
            }
        }

        /// <summary>
        /// WriterManager.ResumeDriveWaitOne : Resume export if the harddrive gets full
        /// </summary>
        /// <param name=null></param>
        /// <returns>void</returns>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ResumeDriveWaitOne()
        {
            string strFunName = "ResumeDriveWaitOne()";
            try
            {
                // Releases one thread waiting in ExportEml's drive-full branch. A Set with no
                // waiter stays signalled, so the next WaitOne passes at once.
                m_objAutoResetExport.Set();
            }
            catch (Exception ex) { m_objLogFile.LogError(CLASS_NAME, strFunName, ex); }
        }

        /// <summary>
        /// WriterManager.objIExport_eDriveFullInfo : Notifey that harddrive is full when exporting
        /// </summary>
        /// <param name=null></param>
        /// <returns>void</returns>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void objIExport_eDriveFullInfo()
        {
            string FunctionName = "objIExport_eDriveFullInfo";
            try
            {
                // Raised both by writers' OnExportDriveFull and by ExportEml's helper thread;
                // listeners run on whichever thread raised it.
                if (eDriveFullInfo != null) { eDriveFullInfo(); }
            }
            catch (Exception exception) { m_objLogFile.LogError(CLASS_NAME, FunctionName, exception); }
        }

        /// <summary>
        /// WriterManager.ExportAttachment : Export attachments
        /// </summary>
        /// <param name="p_objExpArgs"></param>
        /// <param name="p_obj"></param>
        /// <param name="p_objExpVal"></param>
        /// <returns>Bool</returns>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool ExportAttachment(ExportArguments p_objExpArgs, object p_obj, ExportValue p_objExpVal)
        {
            string destinationFilePath = string.Empty;
            string NewfilePath = string.Empty;
            string fileNameWithoutExtension = string.Empty;
            string extension = string.Empty;
            string DestinationFilePath = string.Empty;            
            bool success = false;
            WriterExportInfo objWriterExportInfo = null;            
            string filePath = null;
            Attachment objAtmt = null;
            try
            {             
                // A null attachment still produces a failure record with an empty Status, so the
                // listener learns of the skipped item.
                if (p_obj == null)
                {
                    success = false;
                    objWriterExportInfo = new WriterExportInfo();
                    objWriterExportInfo.Status = DestinationFilePath;
                    objWriterExportInfo.ExportStatus = success;
                    objWriterExportInfo.ReaderID = p_objExpArgs.ReaderID;
                    objWriterExportInfo.SourceFileName = p_objExpArgs.SourceFileName;
                    objWriterExportInfo.ObjItemType = ObjectItemType.ATTACHMENT;
                    if (p_objExpVal != null)
                    {
                        objWriterExportInfo.Subject = p_objExpVal.Subject;
                    }
                    eGetExpPrgInfo(objWriterExportInfo);
                }
                else
                {                    
                    Attachment attach = (Attachment)p_obj;
                    // Builds the file name: a missing name becomes No Name, a missing extension
                    // adds .eml, and an extension not already at the end is appended. E.g. name
                    // report with extension .pdf gives report.pdf, while report.pdf stays as is.
                    string extFolderName = attach.FileName;
                    if (string.IsNullOrEmpty(extFolderName))
                    {
                        extFolderName = "No Name";
                    }
                    if (string.IsNullOrEmpty(attach.Extension))
                    {
                        extFolderName += ".eml";
                    }
                    else if (!extFolderName.EndsWith(attach.Extension))
                    {
                        extFolderName += attach.Extension;
                    }
                    extFolderName = RemoveInvalidCharsFromFileName(extFolderName);
                    DestinationFilePath = p_objExpArgs.Destination + "\\" + extFolderName;
                    destinationFilePath = DestinationFilePath = DestinationFilePath.TrimEnd('\\');
                    fileNameWithoutExtension = Path.GetFileNameWithoutExtension(DestinationFilePath);
                    extension = Path.GetExtension(DestinationFilePath);
                    bool LongPath;
                    // A null ShortFolderPath means an over-long path is only shortened in place,
                    // never moved to an issue folder; a free (n) name is then chosen.
                    filePath = GetShortFilePathIfExceedsLongPath(null, DestinationFilePath, false, out LongPath);
                    filePath = GetNewFilePathIfFileAlreadyExists(filePath);
                    // File.Create would overwrite, but the name chosen above did not exist when
                    // probed, so earlier exported attachments are kept.
                    using (FileStream objfilestream = System.IO.File.Create(filePath))
                    {
                        objfilestream.Write((((Attachment)p_obj).AsArray), 0, (((Attachment)p_obj).AsArray.Length));
                        objfilestream.Close();
                        objfilestream.Dispose();
                    }
                    success = true;
                    objWriterExportInfo = new WriterExportInfo();
                    // Status holds the cleaned path before shortening or renaming. ChangedFilePath
                    // holds the written path only when shortening was needed.
                    objWriterExportInfo.Status = DestinationFilePath;
                    objWriterExportInfo.ExportStatus = success;
                    objWriterExportInfo.ReaderID = p_objExpArgs.ReaderID;
                    objWriterExportInfo.SourceFileName = p_objExpArgs.SourceFileName;
                    objWriterExportInfo.ObjItemType = ObjectItemType.ATTACHMENT;
                    if (LongPath)
                    {
                        objWriterExportInfo.ChangedFilePath = filePath;
                    }
                    if (p_objExpVal != null)
                    {
                        objWriterExportInfo.Subject = p_objExpVal.Subject;
                    }
                    eGetExpPrgInfo(objWriterExportInfo);

                    p_obj = null;
                }
            }
            catch (Exception exception)
            {
                // Any error yields a generic Unknown Error record with an empty reader ID, and the
                // method returns false.
                m_objLogFile.LogError(CLASS_NAME, "ExportAttachment", exception);
                objWriterExportInfo = new WriterExportInfo();
                objWriterExportInfo.ExportStatus = false;
                objWriterExportInfo.Status = "Unknown Error";
                objWriterExportInfo.Subject = "Unknown Error";
                objWriterExportInfo.ReaderID = "";
                eGetExpPrgInfo(objWriterExportInfo);
            }
            finally
            {                
                objWriterExportInfo = null;
            }
            return (success);
        }

        /// <summary>
        /// WriterManager.GetShortFilePathIfExceedsLongPath: Check if destination file path exceeds the short path if yes make it short
        /// </summary>
        /// <param name="ShortFolderPath"></param>
        /// <param name="DestinationFilePath"></param>
        /// <returns>string : file name</returns>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string GetShortFilePathIfExceedsLongPath(string ShortFolderPath, string DestinationFilePath, bool SaveFileDirectlyInShortFolderPath, out bool LongPath)
        {
            // LongPath becomes true only when the non-direct branch finds the input over the
            // limit; direct mode leaves it false.
            LongPath = false;
            string NewFilePath = DestinationFilePath;
            string NewDestinationFilePath = null;
            string NameWithoutExtension = null;
            string FolderPath = null;
            string Extension = null;            
            try
            {
                // Empty input is returned as is. The file name must contain a dot; otherwise
                // Substring throws, the error is logged, and the input comes back unchanged.
                if(!string.IsNullOrEmpty(NewFilePath))
                {
                    if (!SaveFileDirectlyInShortFolderPath)
                    {
                        FolderPath = DestinationFilePath.Substring(0, DestinationFilePath.LastIndexOf('\\'));
                        NameWithoutExtension = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('\\') + 1);
                        NameWithoutExtension = NameWithoutExtension.Substring(0, NameWithoutExtension.LastIndexOf('.'));
                        Extension = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('.'));
                        LongPath = IsLongFilePath(DestinationFilePath);

                        // A long path first has its name cut in its own folder. Only if that is
                        // still too long and an issue root is given does the file move to the
                        // issue folder; otherwise the cut path is kept even though it is still
                        // long.
                        if (LongPath)
                        {
                            string forTestingIssueCheck = GetShortFilePath(FolderPath, NameWithoutExtension, Extension);
                            if (IsLongFilePath(forTestingIssueCheck))
                            {
                                if (!string.IsNullOrEmpty(ShortFolderPath))
                                {
                                    DestinationFilePath = ProcessLongPath(ShortFolderPath, DestinationFilePath, Extension);
                                }
                                else
                                {
                                    DestinationFilePath = forTestingIssueCheck;
                                }                                
                            }
                            else
                            {
                                DestinationFilePath = forTestingIssueCheck;
                            }
                        }
                    }
                    else
                    {
                        // In direct mode the file is sent to the issue folder under
                        // ShortFolderPath, whatever its length.
                        string Extension1 = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('.'));
                        DestinationFilePath = ProcessLongPath(ShortFolderPath, DestinationFilePath, Extension1);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetShortFilePathIfExceedsLongPath", ex);
            }
            // On error DestinationFilePath still holds whatever was last assigned, which is the
            // input unless a branch had finished.
            NewFilePath = DestinationFilePath;
            return NewFilePath;
        }

        /// <summary>
        /// WriterManager.ProcessLongPath: Copying file to the issue directory if long path exception occurs
        /// </summary>
        /// <param name="ShortFolderPath"></param>
        /// <param name="FilePath"></param>
        /// <param name="Extension"></param>
        /// <returns>string : Folder path name</returns>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ProcessLongPath(string ShortFolderPath, string FilePath, string Extension)
        {
            string result = null;
            string TempOriginalPath = FilePath;
            try
            {
                ExportFileInfo objExportFileInfor = new ExportFileInfo();
                objExportFileInfor.OriginalFileName = TempOriginalPath;
                // Resolves the issue folder, keeps the original file name, reserves a unique name
                // there, and returns that path shortened if needed. MessageClass.IssueFilePath is
                // shared static state and is left holding the unique full path.
                ShortFolderPath = CreateIssueFileFolder(ShortFolderPath, TempOriginalPath);
                result = TempOriginalPath.Substring(TempOriginalPath.LastIndexOf("\\") + 1).Trim();
               
                MessageClass.IssueFilePath = ShortFolderPath + "\\" + result;
                string NewFileName = GetNewFileName(MessageClass.IssueFilePath);
                MessageClass.IssueFilePath = ShortFolderPath + "\\" + NewFileName;
                // GetShortFilePath re-adds the extension passed in, so the extension is split off
                // here to avoid a doubled one.
                string FileName = GetFileNameWithoutExtension(NewFileName);
                TempOriginalPath = GetShortFilePath(ShortFolderPath, FileName, Extension);
            }
            catch (Exception exce)
            {
                m_objLogFile.LogError(CLASS_NAME, "ProcessLongPath", exce);
            }
            return TempOriginalPath;
        }

        /// <summary>
        /// WriterManager.CreateIssueFileFolder: Check if ShortFolderPath(IssueFolderPath) has been initialized, if not assign it the DestinationFileDirectory path
        /// </summary>
        /// <param name="ShortFolderPath"></param>
        /// <param name="DestinationFilePath"></param>
        /// <returns>string: Return new destination folder path if issue occurs</returns>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string CreateIssueFileFolder(string ShortFolderPath, string DestinationFilePath)
        {
            string NewDestinationFolderPath = null;
            try
            {
                // Without a root, the issue folder is the destination file's own folder and
                // nothing is created. With a root, a fixed subfolder under it is created if absent
                // and returned, e.g. root D:\Out\ gives D:\Out\BRASATRO.
                if (string.IsNullOrEmpty(ShortFolderPath))
                {
                    ShortFolderPath = DestinationFilePath.Substring(0, DestinationFilePath.LastIndexOf('\\'));
                }
                else
                {
                    if (!System.IO.Directory.Exists(ShortFolderPath.TrimEnd(new char[] { '\\' }) + "\\BRASATRO"))
                    {
                        System.IO.Directory.CreateDirectory(ShortFolderPath.TrimEnd(new char[] { '\\' }) + "\\BRASATRO");
                        ShortFolderPath = (ShortFolderPath.TrimEnd(new char[] { '\\' }) + "\\BRASATRO");
                    }
                    else
                    {
                        ShortFolderPath = (ShortFolderPath.TrimEnd(new char[] { '\\' }) + "\\BRASATRO");
                    }
                }
                NewDestinationFolderPath = ShortFolderPath;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateIssueFileFolder", ex);
            }
            finally
            {
                DestinationFilePath = null;
            }
            return NewDestinationFolderPath;
        }

        /// <summary>
        /// WriterManager.GetNewFileName: Function to create new file name for desitination file to be saved, will check if file with that name already exists if yes it will change the name
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns>string: returns new file name</returns>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string GetNewFileName(string FilePath)
        {
            string NewFileName = null;
            int i = 0;
            string DestFilePath = null;
            try
            {
                // The lock makes name probing on this instance run one caller at a time. It does
                // not reserve the name, so two probes still return the same name until the file is
                // actually created.
                lock (m_NewFileNameLock)
                {
                    DestFilePath = FilePath.Substring(0, FilePath.LastIndexOf('\\'));
                    DestFilePath = DestFilePath.TrimEnd(new char[] { '\\' });
                    string NameOnly = Path.GetFileNameWithoutExtension(FilePath);
                    string Extension = Path.GetExtension(FilePath);
                    if (!string.IsNullOrEmpty(Extension) && !Extension.Contains("."))
                    {
                        Extension = "." + Extension;
                    }
                    string TempFileName = NameOnly;
                    NewFileName = NameOnly;
                    string TempDestinationFilePath = DestFilePath.TrimEnd(new char[] { '\\' }) + "\\" + TempFileName + Extension;
                    // Counts up until no file exists, e.g. with report.eml and report(1).eml
                    // present it returns report(2).eml as a bare file name.
                    while (System.IO.File.Exists(TempDestinationFilePath))
                    {
                        i++;
                        TempFileName = NameOnly + "(" + i + ")";
                        TempDestinationFilePath = DestFilePath.TrimEnd(new char[] { '\\' }) + "\\" + TempFileName + Extension;
                    }
                    NewFileName = TempFileName + Extension;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError(CLASS_NAME, "GetNewFileName", ex); }
            return NewFileName;
        }

        /// <summary>
        /// WriterManager.GetShortFilePath : Retain the destination file folder path and only trim the file name
        /// </summary>
        /// <param name="ShortFolderPath"></param>
        /// <param name="FileNameWithoutExtension"></param>
        /// <param name="FileExtension"></param>
        /// <returns>string</returns>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string GetShortFilePath(string ShortFolderPath, string FileNameWithoutExtension, string FileExtension)
        {
            string DestinationFilePath = null;
            try
            {
                string TempDestFilePath = ShortFolderPath.TrimEnd(new char[] { '\\' }) + "\\" + FileNameWithoutExtension + FileExtension;
                DestinationFilePath = ShortFolderPath.TrimEnd(new char[] { '\\' }) + "\\" + FileNameWithoutExtension;
                int MaxFileNamelength = FileNameWithoutExtension.Length;
                // The limit check includes the extension, but the trim measures the path without
                // it, cutting one character at a time until 241. E.g. an over-limit path with a
                // 230-character folder and a 40-character name trims the name to 10 characters
                // before the extension is re-added.
                if (TempDestFilePath.Length > MessageClass.LongFilePathLimit)
                {
                    while (DestinationFilePath.Length > 241)
                    {
                        // When the folder path alone is near 241 characters, the loop stops at a
                        // one-character name and the result can still exceed the limit.
                        if (MaxFileNamelength == 1) { break; }
                        DestinationFilePath = ShortFolderPath.TrimEnd(new char[] { '\\' }) + "\\" + FileNameWithoutExtension.Substring(0, MaxFileNamelength - 1);
                        MaxFileNamelength -= 1;
                    }
                }
                else { return DestinationFilePath += FileExtension; }
                DestinationFilePath += FileExtension;
            }
            catch (Exception ex) { m_objLogFile.LogError(CLASS_NAME, "GetShortFilePath", ex); }
            finally
            {
                ShortFolderPath = null;
                FileNameWithoutExtension = null;
                FileExtension = null;
            }
            return DestinationFilePath;
        }

        /// <summary>
        /// WriterManager.IsLongFilePath : Function to check path length if it is greater than 254
        /// </summary>
        /// <param name="DestinationFilePath"></param>
        /// <returns>bool</returns>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool IsLongFilePath(string DestinationFilePath)
        {
            bool LongPath = false;
            try
            {
                // A path counts as long only when strictly longer than
                // MessageClass.LongFilePathLimit; null or empty is never long.
                if (!string.IsNullOrEmpty(DestinationFilePath) && DestinationFilePath.Length > MessageClass.LongFilePathLimit)
                {
                    LongPath = true;
                }
            }
            catch (Exception ex) { m_objLogFile.LogError(CLASS_NAME, "IsLongFilePath", ex); }
            finally
            {
                DestinationFilePath = null;
            }
            return LongPath;
        }

        /// <summary>
        /// WriterManager.GetFileNameWithoutExtension : Function to remove the extension from the file name
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns>string</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetFileNameWithoutExtension(string FileName)
        { 
            string FileNameExpectForExtension=FileName;
            try
            {
                if (!string.IsNullOrEmpty(FileName))
                {
                    // Cuts at the last dot only, so a.b.eml gives a.b; names without a dot come
                    // back unchanged.
                    if (FileName.Contains("."))
                    {
                        FileNameExpectForExtension = FileName.Substring(0, FileName.LastIndexOf('.'));
                    }
                }
            }
            catch(Exception ex) { m_objLogFile.LogError(CLASS_NAME, "GetFileNameWithoutExtension", ex); }
            return FileNameExpectForExtension;
        }
        
        
        /// <summary>
        /// WriterManager.GetDllNameAndCategoryFromXmlFile : Get Writer dll name and its category from the writers xml file
        /// </summary>
        /// <param name="p_Name"></param>
        /// <param name="Category"></param>
        /// <param name="Status"></param>
        /// <returns>string - dll name.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string GetDllNameAndCategoryFromXmlFile(string p_Name,out string Category,out string ClassName, out bool Status)
        {
            XmlDocument objReadXmlDoc = null;
            string DllName = null;
            Status = false;
            Category = null;
            ClassName = null;
            try
            {
                // On most error paths the result is null with Status false. If the name was found
                // before the category check fails, DllName and ClassName are returned with Status
                // true and Category null.
                if (string.IsNullOrEmpty(p_Name)) { throw new Exception("dll name is empty."); }
                if (File.Exists(MessageClass.Writer.XML_File_PATH))
                {
                    FileProtection objFileDecrypt = new FileProtection();
                    string strDecryptXmlFile = objFileDecrypt.DecryptXMLFile(MessageClass.Writer.XML_File_PATH);
                    if (!string.IsNullOrEmpty(strDecryptXmlFile))
                    {
                        objReadXmlDoc = new XmlDocument();
                        objReadXmlDoc.XmlResolver = null;
                        objReadXmlDoc.LoadXml(strDecryptXmlFile);
                        XmlNodeList objXmlNodeList = objReadXmlDoc.GetElementsByTagName(MessageClass.Writer.TAG_NAME);

                        if (objXmlNodeList != null && objXmlNodeList.Count > 0)
                        {
                            foreach (XmlNode objNode in objXmlNodeList)
                            {
                                if (objNode != null && objNode.Name.ToLower() == MessageClass.Writer.TAG_NAME.ToLower() &&
                                    objNode.Attributes[MessageClass.Writer.NAME] != null && objNode.Attributes[MessageClass.Writer.DLL] != null)
                                {
                                    string Name = objNode.Attributes[MessageClass.Writer.NAME].Value;
                                    // Names compare case-insensitively and the first matching
                                    // entry wins, supplying both the DLL name and the ClassName
                                    // output.
                                    if (p_Name.ToLower() == Name.ToLower())
                                    {
                                        DllName = objNode.Attributes[MessageClass.Writer.DLL].Value;
                                        ClassName = objNode.Attributes["ClassName"].Value;
                                        Status = true;
                                        break;
                                    }
                                }
                            }
                        }
                        else { throw new Exception("Unable to find tag '" + MessageClass.Writer.TAG_NAME + "' in readers xml file."); }
                    }
                }
                else { throw new Exception("unable to find readers xml file at location '" + MessageClass.Writer.XML_File_PATH + "'"); }

                if (Status)
                {
                    // The category comes from the first category element of the same decrypted
                    // document, so one value applies to all writers in the file.
                    XmlNodeList objXmlNodeList = objReadXmlDoc.GetElementsByTagName(MessageClass.Writer.CATEGORY_TAG_NAME);
                    if (objXmlNodeList != null && objXmlNodeList.Count > 0)
                    {
                        if (objXmlNodeList[0].Name == MessageClass.Writer.CATEGORY_TAG_NAME && objXmlNodeList[0].Attributes[MessageClass.Writer.CATEGORY_ATTR_NAME] != null)
                        {
                            Category = objXmlNodeList[0].Attributes[MessageClass.Writer.CATEGORY_ATTR_NAME].Value;
                        }
                        else { throw new Exception("Unable to find attribute '" + MessageClass.Writer.CATEGORY_ATTR_NAME + "' for tag '" + MessageClass.Writer.CATEGORY_TAG_NAME + "' in readers xml file."); }
                    }
                    else { throw new Exception("Unable to find tag '" + MessageClass.Writer.CATEGORY_TAG_NAME + "' in readers xml file."); }
                }

            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetDllNameAndCategoryFromXmlFile", e);
            }
            return DllName;
        }
      
        /// <summary>
        /// WriterManager.ResetVariables: Initialize all data members privately.
        /// </summary>
        /// <param name="null"></param>
        /// <returns>void.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ResetVariables()
        {
            try
            {
                // Empties the export-type mapping, so ExportGenericMsgItem finds no writer for
                // mail until CreateInstance adds one again; m_objWriter is left as it is.
                if (m_dtWriterMapping.Rows.Count > 0) { m_dtWriterMapping.Rows.Clear(); }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ResetVariables", ex);
            }            
        }

        /// <summary>
        /// WriterManager.GetBlankWriterMappingDataTable: returns blank datatable having columns EXPORT_TYPE and WRITER_OBJECT are added into it
        /// </summary>
        /// <param name="null"></param>
        /// <returns>DataTable</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataTable GetBlankWriterMappingDataTable()
        {
            DataTable dtToReturn = new DataTable();
            try
            {
                // Column order matters because CreateInstance adds rows as (export type, writer).
                // The writer column is typed Object, so any IWriter implementation fits.
                DataColumn objCol = new DataColumn();
                objCol.DataType = Type.GetType("System.String");
                objCol.ColumnName = MessageClass.WriterMappingDTCols.EXPORT_TYPE;
                dtToReturn.Columns.Add(objCol);

                objCol = new DataColumn();
                objCol.DataType = Type.GetType("System.Object");
                objCol.ColumnName = MessageClass.WriterMappingDTCols.WRITER_OBJECT;
                dtToReturn.Columns.Add(objCol);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetBlankReaderMappingDataTable", ex);
            }
            return dtToReturn;
        }
        
        #endregion methods

    }
}
