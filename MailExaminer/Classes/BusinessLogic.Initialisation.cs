/*
 * Part of BusinessLogic that wires the form layer to the storage manager (m_objManager). It sets
 * up paths, fonts and resources, starts the master and case databases, answers lookups for
 * categories and reader names, enforces demo-version limits on cases and source files, and handles
 * export events. Most methods pass work to m_objManager and catch every exception, logging it and
 * returning null, false or empty. The export handlers add rows to two report tables and buffer log
 * entries in parallel lists, flushing them by count and on completion.
 * AddColumnsToExportReportDataTable must run before any export status event, because the rows
 * added there rely on the column order it creates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using MailExaminer.Forms;
using MailXaminerCommonUtility;
using MRG.Controls.UI;

using static MailExaminerManager.MailExaminerManager;
using System.Linq;


namespace MailExaminer.Classes
{
    public partial class BusinessLogic
    {
        /// <summary>
        /// Copies the application destination path into the manager's temporary storage path;
        /// nothing happens until m_objManager has been assigned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAppPath()
        {
            if (!(m_objManager == null))
            {
                m_objManager.m_TempStoragePath = MessageClass.str_AppDestPathWithoutCase;
            }
        }

        /// <summary>
        /// Stores the caller's font in m_font; passing it by ref does not copy it, so later changes
        /// to that Font object are seen here too.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void initFont(ref Font p_obFont)
        {
            m_font = p_obFont;
        }

        /// <summary>
        /// Keeps the shared resource manager in m_objSYSLocal for later lookups.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void initSysLocalLibObj(ref SYSLocalLibrary.ClassResourceManager p_obsysLocal)
        {
            m_objSYSLocal = p_obsysLocal;
        }
        /// <summary>
        /// Builds the DLL path as the startup folder plus a backslash plus the DLL name, and
        /// registers it only when the registration probe reports it missing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RegisterDsoFramerDllIfNotRegistered()
        {
            if (!IsDsoFramerDllRegistered(MessageClass.GetStartUpPath() + "\\" + MessageClass.DllName_DsoFramer))
            {
                Registar_Dlls(MessageClass.GetStartUpPath() + "\\" + MessageClass.DllName_DsoFramer);
            }
        }

        /// <summary>
        /// Finds the subcategory list for a parent category in m_ParentCategoryAndItsSubCategories;
        /// returns null and logs when the name is empty, the map is empty or the key is absent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal List<string> GetSubCategoriesFromParentCategory(string ParentCategory)
        {
            List<string> SubCategories = null;
            try
            {
                if (!string.IsNullOrEmpty(ParentCategory))
                {
                    // The "Other" category is matched case-insensitively and never looked up: it
                    // always yields a new one-item list holding MessageClass.Category_Other, even
                    // when the map is null.
                    if (ParentCategory.ToLower() == MessageClass.Category_Other.ToLower())
                    {
                        SubCategories = new List<string>();
                        SubCategories.Add(MessageClass.Category_Other);
                    }
                    else if (m_ParentCategoryAndItsSubCategories != null && m_ParentCategoryAndItsSubCategories.Count > 0)
                    {
                        if (m_ParentCategoryAndItsSubCategories.ContainsKey(ParentCategory))
                        {
                            // Returns the list stored in the map itself, not a copy, so a caller
                            // that changes it changes the shared map.
                            SubCategories = m_ParentCategoryAndItsSubCategories[ParentCategory];
                        }
                        else
                        {
                            m_objLogFile.LogError(CLASS_NAME, "GetSubCategoriesFromParentCategory", "unable to find parent category in ParentCategoryAndItsSubCategories list. ParentCategoryName:'" + ParentCategory + "'");
                        }
                    }
                    else
                    {
                        m_objLogFile.LogError(CLASS_NAME, "GetSubCategoriesFromParentCategory", "ParentCategoryAndItsSubCategories list is either null or count is 0.");
                    }
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, "GetSubCategoriesFromParentCategory", "ParentCategory is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetSubCategoriesFromParentCategory", ex);
            }
            return SubCategories;
        }

        /// <summary>
        /// Same rules as the other overload, but it reads the dictionary the caller passes in
        /// instead of the m_ParentCategoryAndItsSubCategories field.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal List<string> GetSubCategoriesFromParentCategory(Dictionary<string, List<string>> ParentCategoryAndItsSubCategory, string ParentCategory)
        {
            List<string> SubCategories = null;
            try
            {
                if (!string.IsNullOrEmpty(ParentCategory))
                {
                    if (ParentCategory.ToLower() == MessageClass.Category_Other.ToLower())
                    {
                        SubCategories = new List<string>();
                        SubCategories.Add(MessageClass.Category_Other);
                    }
                    else if (ParentCategoryAndItsSubCategory != null && ParentCategoryAndItsSubCategory.Count > 0)
                    {
                        if (ParentCategoryAndItsSubCategory.ContainsKey(ParentCategory))
                        {
                            SubCategories = ParentCategoryAndItsSubCategory[ParentCategory];
                        }
                        else
                        {
                            m_objLogFile.LogError(CLASS_NAME, "GetSubCategoriesFromParentCategory", "unable to find parent category in ParentCategoryAndItsSubCategories list. ParentCategoryName:'" + ParentCategory + "'");
                        }
                    }
                    else
                    {
                        m_objLogFile.LogError(CLASS_NAME, "GetSubCategoriesFromParentCategory", "ParentCategoryAndItsSubCategories list is either null or count is 0.");
                    }
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, "GetSubCategoriesFromParentCategory", "ParentCategory is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetSubCategoriesFromParentCategory", ex);
            }
            return SubCategories;
        }

        /// <summary>
        /// chk whether IS_DsoFramer is properly Registered or not.
        /// </summary>
        /// <param name="DllPath"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsDsoFramerDllRegistered(string DllPath)
        {
            // Registration is tested by creating the COM framer control: success means true, and
            // any exception is swallowed and means false.
            bool flag = false;
            try
            {
                DSOFramer.FramerControlClass oObj = new DSOFramer.FramerControlClass();
                flag = true;
            }
            catch (Exception)
            {
            }
            return flag;
        }

        /// <summary>
        /// Formats a whole number with comma separators, using a group of three digits and then
        /// groups of two, with an empty currency symbol; returns null if formatting throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string GetNumberInFormat(Int64 Number)
        {
            string strCurrentMethodName = "GetNumberInFormat";
            string strFormattedNumber = null;
            System.Globalization.NumberFormatInfo nfi = null;

            try
            {
                nfi = new System.Globalization.NumberFormatInfo();
                nfi.CurrencyGroupSeparator = ",";
                // The last group size repeats, so 1234567 becomes "12,34,567": the first group is
                // three digits, then every group after it is two.
                int[] groupBy = { 3, 2 };
                nfi.CurrencyGroupSizes = groupBy;
                nfi.CurrencySymbol = "";
                // "c0" applies the currency pattern with no decimals, so the blank symbol leaves
                // only the grouped digits.
                strFormattedNumber = Number.ToString("c0", nfi);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strCurrentMethodName, ex);
            }
            nfi = null;
            return strFormattedNumber;
        }

        /// <summary>
        /// Maps a file extension to a reader name, filling the map on first use; the lookup
        /// lowercases the extension, so a null extension throws and the catch returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string GetReaderNameFromExtension(string Extension)
        {
            string strReaderName = null;
            try
            {
                // The map is filled only while it is empty, so readers added later are not picked
                // up after the first fill.
                if (m_ExtensionAndReaderName == null || m_ExtensionAndReaderName.Count == 0)
                {
                    FillExtensionAndReaderName();
                }

                // The incoming extension is lowercased but stored keys are kept as given, so only
                // keys that are already lowercase can match.
                if (m_ExtensionAndReaderName != null && m_ExtensionAndReaderName.Count > 0 && m_ExtensionAndReaderName.ContainsKey(Extension.ToLower()))
                {
                    strReaderName = m_ExtensionAndReaderName[Extension.ToLower()];
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetReaderNameFromExtension", ex);
            }
            return strReaderName;
        }

        /// <summary>
        /// Adds one entry to m_ExtensionAndReaderName for each supported reader, taking its
        /// Extensions value as the key and its Name as the value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillExtensionAndReaderName()
        {
            m_objLogFile.LogInformation("BusinessLogic---In method FillExtensionAndReaderName");
            try
            {
                Dictionary<string, object> objAllSupportedSourcesList = GetAllSupportedSourceTypesDictionary();
                foreach (string ReaderName in objAllSupportedSourcesList.Keys)
                {
                    // When two readers share an Extensions value, the first one found keeps the
                    // key and later ones are skipped.
                    if (!m_ExtensionAndReaderName.ContainsKey(((ReaderDetails)objAllSupportedSourcesList[ReaderName]).Extensions))
                    {
                        m_ExtensionAndReaderName.Add(((ReaderDetails)objAllSupportedSourcesList[ReaderName]).Extensions, ((ReaderDetails)objAllSupportedSourcesList[ReaderName]).Name);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "[FillExtensionAndReaderName]", ex);
            }
            m_objLogFile.LogInformation("BusinessLogic---Out method FillExtensionAndReaderName");
        }

        /// <summary>
        /// Uncheck folder treeview node.
        /// </summary>
        /// <param name="p_strContext"></param>
        /// <param name="p_UniqueFolderId"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UncheckTreeNode(string p_strContext, string p_UniqueFolderId)
        {
        }

        /// <summary>
        /// Check folder treeview node.
        /// </summary>
        /// <param name="p_strContext"></param>
        /// <param name="p_UniqueFolderId"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CheckTreeNode(string p_strContext, string p_UniqueFolderId)
        {
        }

        /// <summary>
        /// Initialises the Master DB
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void InitialiseMasterDB()
        {
            // Starts the application-level database through the manager; failures are logged and
            // not rethrown, so the caller cannot tell whether it succeeded.
            string strThisFunc = "InitialiseMasterDB";
            try
            {
                if (m_objManager != null)
                {
                    m_objManager.InitialiseApp_Startup();
                }
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, strThisFunc, e);
            }
            finally
            {
                strThisFunc = null;
            }
        }

        /// <summary>
        /// Initialises and starts the Core for the case.
        /// </summary>
        /// <param name="p_strFolderPath"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void InitialiseCaseDB(string p_strFolderPath)
        {
            // Opens the case whose folder path is given, through m_objManager.InitialiseCase; it
            // is skipped silently when no manager exists, and errors are only logged.
            string strThisFunc = "InitialiseCaseDB";
            try
            {
                if (m_objManager != null)
                {
                    m_objManager.InitialiseCase(p_strFolderPath);
                }
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, strThisFunc, e);
            }
            finally
            {
                strThisFunc = null;
            }
        }

        /// <summary>
        /// Passes the connection flag to the manager; if m_objManager is null, the resulting
        /// exception is logged and nothing is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ConnectToServer(bool p_bValue)
        {
            try
            {
                m_objManager.Connected = p_bValue;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ConnectToServer", ex);
            }
        }

        /// <summary>
        /// Gets the current cpu usage value.
        /// </summary>
        /// <param name="CurrentCpuUsage">Current Cpu Usage value</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void GetCurrentUsage(out string CurrentCpuUsage)
        {
            // Null is assigned first, so the out value is null whenever the read throws.
            CurrentCpuUsage = null;
            try
            {
                CurrentCpuUsage = getCurrentCpuUsage();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetCurrentUsage", ex);
            }
        }

        /// <summary>
        /// Gets the current cpu usage value.
        /// </summary>
        /// <returns>Current CPu usage %.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string getCurrentCpuUsage()
        {
            string CpuUsage = null;
            try
            {
                // GetUsage reports -1 when it has no reading; that value is shown as "0", and any
                // other value is returned as its decimal text.
                short intCpuPercentage = m_objCpuUsage.GetUsage();
                if (intCpuPercentage.ToString() == "-1")
                {
                    CpuUsage = "0";
                }
                else
                {
                    CpuUsage = intCpuPercentage.ToString();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getCurrentCpuUsage", ex);
            }
            return CpuUsage;
        }

        /// <summary>
        /// shows the tool strip progress of the status stip control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowToolStripProgressOnStatucStrip()
        {
            // Invokes the show callback only when the UI has assigned one, so calling this before
            // wiring does nothing.
            if (m_DelegatetoolStripProgressOnStatucStrip_Show != null)
                m_DelegatetoolStripProgressOnStatucStrip_Show();
        }

        /// <summary>
        /// Hides the tool strip progress of the status stip control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HideToolStripProgressOnStatucStrip()
        {
            // Invokes the hide callback only when the UI has assigned one.
            if (m_DelegatetoolStripProgressOnStatucStrip_Hide != null)
                m_DelegatetoolStripProgressOnStatucStrip_Hide();
        }

        /// <summary>
        /// Reports whether the number of case rows has reached the demo case limit; a null result
        /// or any error gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ChkDemoCaseLimitationReached()
        {
            string strThisFunc = "ChkDemoCaseLimitationReached";
            bool blnDemoCaseLimitReached = false;
            try
            {
                // Builds a single CaseID filter with the Like operator and a DBNull value, and
                // reads the CaseInfo table with it.
                Filter objFilter = GetFilter("CaseID", global::TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator.Like, DBNull.Value);
                Filter[] objArrFilter = { objFilter };
                DataSet dsCase = GetRecordsFromDB(string.Empty, string.Empty, TableType.CaseInfo, objArrFilter);
                if (dsCase != null)
                {
                    // The check uses >=, so the limit counts as reached once the row count equals
                    // CaseLimit.
                    if (dsCase.Tables[0].Rows.Count >= MessageClass.DemoVersionLimitations.CaseLimit)
                    {
                        blnDemoCaseLimitReached = true;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strThisFunc, ex);
            }
            return blnDemoCaseLimitReached;
        }

        /// <summary>
        /// Despite its name, this keys the counter dictionary by each reader's Name, starting every
        /// count at zero; a duplicate Name makes Add throw and the partly filled dictionary is
        /// returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<string, int> GetFileExtensionAndVar(ArrayList f_oReaders)
        {
            string strThisFunc = "GetFileExtensionAndVar";
            Dictionary<string, int> oDictCount = null;
            try
            {
                oDictCount = new Dictionary<string, int>();
                foreach (ReaderDetails oReader in f_oReaders)
                {
                    oDictCount.Add(oReader.Name, 0);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strThisFunc, ex);
            }
            return oDictCount;
        }

        /// <summary>
        /// Asks the manager for the case database path of the given ID; returns an empty string
        /// when the call throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetCaseDBPath(string p_CurrentID)
        {
            string strThisFunc = "GetCaseDBPath";
            string CaseDBPath = string.Empty;
            try
            {
                CaseDBPath = m_objManager.GetCaseDBPath(p_CurrentID);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strThisFunc, ex);
            }
            return CaseDBPath;
        }

        /// <summary>
        /// Chooses the requested source files that fit the demo limits and returns them;
        /// p_DemoLimitCrossed is set to true whenever any entry is refused.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Dictionary<string, MessageClass.XMLFileValues> ChekDemoVersionLimitation(Dictionary<string, string> p_oList, Dictionary<string, MessageClass.XMLFileValues> p_FileEntries, ref bool p_DemoLimitCrossed)
        {
            string strThisFunc = "ChekDemoVersionLimitation";
            int FilesCount = 0;
            ArrayList oReaders = null;
            Dictionary<string, int> ExtensionAndItsSourceCount = null;
            Dictionary<string, MessageClass.XMLFileValues> oDictAsPerDemoVersion = new Dictionary<string, MessageClass.XMLFileValues>();
            System.IO.FileInfo FileInfo = null;
            string f_SourceFileName = null;
            try
            {
                // Per-type counters start at zero for every supported reader and are keyed by the
                // same value the entries carry in FileType.
                oReaders = new ArrayList();
                oReaders = GetAllSupportedSourceTypes();
                ExtensionAndItsSourceCount = new Dictionary<string, int>();
                ExtensionAndItsSourceCount = GetFileExtensionAndVar(oReaders);
                oReaders = null;

                //Handling For additional files in  the case.
                if (p_oList != null && p_oList.Count > 0)
                {
                    // Files already in the case are counted first, so the limits apply to the case
                    // as a whole and not just to this request.
                    ChkCurrentCaseState(ref FilesCount, ref ExtensionAndItsSourceCount, p_oList);
                }
                //for Adding requested files as per demoversion
                foreach (string SourcePath in p_FileEntries.Keys)
                {
                    // Each entry must pass the total limit, then its type's limit, then a size
                    // limit that applies only to some reader types; anything that passes is added
                    // and both counters rise by one.
                    f_SourceFileName = SourcePath;

                    // Example: with a total limit of 5 and 3 files already in the case, two
                    // entries are accepted and the third hits this check and stops the loop.
                    if (FilesCount < MessageClass.DemoVersionLimitations.TotalFileCount)
                    {
                        // A FileType with no counter throws KeyNotFoundException; the catch logs
                        // it, and the entries accepted so far are still returned.
                        if (ExtensionAndItsSourceCount[p_FileEntries[f_SourceFileName].FileType] < MessageClass.DemoVersionLimitations.EachFileTypeCount)
                        {
                            if (p_FileEntries[f_SourceFileName].ReaderType.Equals(ReaderType.StandardPST) || p_FileEntries[f_SourceFileName].ReaderType.Equals(ReaderType.UniversalNix))
                            {
                                if (p_FileEntries[f_SourceFileName].ReaderType.Equals(ReaderType.UniversalNix))
                                {
                                    // UniversalNix entries give their Size in megabytes as text,
                                    // so "2" becomes 2 * 1024 * 1024 = 2097152 bytes before it is
                                    // compared with FileSize.
                                    long lSize = Convert.ToInt64(p_FileEntries[f_SourceFileName].Size) * 1024L * 1024L;
                                    if (lSize <= MessageClass.DemoVersionLimitations.FileSize)
                                    {
                                        oDictAsPerDemoVersion.Add(f_SourceFileName, p_FileEntries[f_SourceFileName]);
                                        ExtensionAndItsSourceCount[p_FileEntries[f_SourceFileName].FileType] = ExtensionAndItsSourceCount[p_FileEntries[f_SourceFileName].FileType] + 1;
                                        FilesCount = FilesCount + 1;
                                    }
                                    else
                                    {
                                        p_DemoLimitCrossed = true;
                                    }
                                }
                                else
                                {
                                    // For StandardPST the path is checked on disk: a file is
                                    // limited by its real length, while a directory is accepted
                                    // without any size check.
                                    FileAttributes attr = File.GetAttributes(f_SourceFileName);
                                    if ((attr & FileAttributes.Directory) != FileAttributes.Directory)
                                    {
                                        FileInfo = new FileInfo(f_SourceFileName);

                                        if (FileInfo.Length <= MessageClass.DemoVersionLimitations.FileSize)
                                        {
                                            oDictAsPerDemoVersion.Add(f_SourceFileName, p_FileEntries[f_SourceFileName]);
                                            ExtensionAndItsSourceCount[p_FileEntries[f_SourceFileName].FileType] = ExtensionAndItsSourceCount[p_FileEntries[f_SourceFileName].FileType] + 1;
                                            FilesCount = FilesCount + 1;
                                        }
                                        else
                                        {
                                            p_DemoLimitCrossed = true;
                                        }
                                    }
                                    else
                                    {
                                        oDictAsPerDemoVersion.Add(f_SourceFileName, p_FileEntries[f_SourceFileName]);
                                        ExtensionAndItsSourceCount[p_FileEntries[f_SourceFileName].FileType] = ExtensionAndItsSourceCount[p_FileEntries[f_SourceFileName].FileType] + 1;
                                        FilesCount = FilesCount + 1;
                                    }
                                }
                            }
                            else
                            {
                                // Reader types other than StandardPST and UniversalNix are limited
                                // only by the count checks.
                                oDictAsPerDemoVersion.Add(f_SourceFileName, p_FileEntries[f_SourceFileName]);
                                ExtensionAndItsSourceCount[p_FileEntries[f_SourceFileName].FileType] = ExtensionAndItsSourceCount[p_FileEntries[f_SourceFileName].FileType] + 1;
                                FilesCount = FilesCount + 1;
                            }
                        }
                        else
                        {
                            // A type that is full refuses only this entry; the loop goes on, so
                            // files of other types can still be accepted.
                            p_DemoLimitCrossed = true;
                        }
                    }
                    else
                    {
                        // Once the total count is reached, no later entry can pass, so the loop
                        // ends here.
                        p_DemoLimitCrossed = true;
                        break; // Case file limit is reached
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strThisFunc, ex);
            }
            finally
            {
                FileInfo = null;
                oReaders = null;
                ExtensionAndItsSourceCount = null;
            }
            return oDictAsPerDemoVersion;
        }

        /// <summary>
        /// Removes the bracketed part from the file type.
        /// </summary>
        /// <param name="FileType">File Type</param>
        /// <returns>file type</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string GetFileTypeWithoutExtension(string FileType)
        {
            // Returns the type name with its last bracketed part and trailing spaces removed; a
            // name with no "(" is returned unchanged.
            string strThisFunc = "GetFileTypeWithoutExtension";
            string f_NewFileType = FileType;
            try
            {
                //Eg.: File Type = "Outlook Express Mail Files(DBX)"

                if (f_NewFileType.Contains("("))
                {
                    // LastIndexOf cuts only at the final bracket, so "Mail (Archive) (X)" becomes
                    // "Mail (Archive)".
                    f_NewFileType = f_NewFileType.Substring(0, f_NewFileType.LastIndexOf("("));
                    f_NewFileType = f_NewFileType.Trim();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strThisFunc, ex);
            }
            return f_NewFileType;
        }

        /// <summary>
        /// Seeds the running totals from the files already in the case: the total becomes the
        /// list's count, and each value in the list is treated as a type key and counted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChkCurrentCaseState(ref int f_i_CurrentFileCnt, ref Dictionary<string, int> f_oExtensionAndCount, Dictionary<string, string> p_oList)
        {
            string strThisFunc = "ChkCurrentCaseState";
            try
            {
                f_i_CurrentFileCnt = p_oList.Count;
                // Per-type counts are skipped when the case is already full, because the caller's
                // first total check will stop at once anyway.
                if (f_i_CurrentFileCnt < MessageClass.DemoVersionLimitations.TotalFileCount)
                {
                    foreach (string PstFile in p_oList.Values)
                    {
                        // Each value must already be a key in the counter dictionary; an unknown
                        // value throws and the catch logs it, leaving earlier increments in place.
                        f_oExtensionAndCount[PstFile] = f_oExtensionAndCount[PstFile] + 1;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strThisFunc, ex);
            }
        }

        /// <summary>
        /// Handles the manager's folder-completed event: it signals m_EnqueueDequeueEvent first, so
        /// a waiter can continue, and then passes the completion to the UI callback if one is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objManager_eFolderItemsCompleted(ClsFolderCompletion p_ClsFolderCompletion)
        {
            try
            {
                string strFolderUniqueID = ((TORTEZA.SysMessagingItems.FolderID)p_ClsFolderCompletion.m_objFolderID).GetUniqueFolderID();

                m_EnqueueDequeueEvent.Set();

                if (m_delegateFolderItemsCompleted != null)
                {
                    m_delegateFolderItemsCompleted(p_ClsFolderCompletion);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objManager_eFolderItemsCompleted", ex);
            }
        }

        /// <summary>
        /// Reads isCountShown from a tree node tag; a null tag, or a tag that is not a NodeDetails,
        /// is logged and gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool IsFolderCountShown(object p_objTreeNodeTag)
        {
            bool blnIsFolderCountShown = false;
            try
            {
                if (p_objTreeNodeTag != null)
                {
                    BusinessLogic.NodeDetails objNodeDetails = (BusinessLogic.NodeDetails)p_objTreeNodeTag;
                    if (objNodeDetails != null)
                    {
                        blnIsFolderCountShown = objNodeDetails.isCountShown;
                    }
                    else
                    {
                        throw new Exception("tree view Folder tag is null.");
                    }
                }
                else
                {
                    throw new Exception("tree view Folder tag is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "IsFolderCountShown", ex);
            }
            return blnIsFolderCountShown;
        }

        /// <summary>
        /// Clears the current case identity and replaces every per-case collection with a new empty
        /// one, so old instances held elsewhere keep their contents.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ResetVariables()
        {
            try
            {
                MessageClass.str_CurrentCaseName = null;
                MessageClass.i_CurrentCaseID = string.Empty;
                m_AttachmentQueue = new Queue();
                m_dictFolderIDAndFolderPath = new Dictionary<string, Folder>();
                m_arrLstSelectedAttachmentItems = new Dictionary<string, ExportValue>();
                m_ObjDicSelectedEvid_AttachId = new Dictionary<string, ExportValue>();
                m_dicExpMails = new Dictionary<string, ExportValue>();
                m_dicExpEvidenceMails = new Dictionary<string, ExportValue>();
                m_FilePathAndAttachmentsList = new Dictionary<string, DataTable>();
                m_dicExpSingleMail = new Dictionary<string, ExportValue>();
                m_dicExpSearchMails = new Dictionary<string, ExportValue>();
                m_arrLstSearchAttachmentList = new Dictionary<string, ExportValue>();
                m_dTblContactEvidences = new DataTable();

                // Manager-side state is reset before the reader map is rebuilt and before the
                // manager's temporary path is cleared.
                ResetManagerVariables();
                m_dictReaderIDAndScanType = new Dictionary<string, string>();
                if (m_objManager != null)
                    m_objManager.TempStoragePath = null;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ResetVariables", ex);
            }
        }

        /// <summary>
        /// Added to add columns to ExportReport Data-table to bind data-grid
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddColumnsToExportReportDataTable()
        {
            try
            {
                AddColumnsToExportReportDT(ref m_objExportReportDt, false);
                AddColumnsToExportReportDT(ref m_ExportReport_LongPathDT, true);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "OutlookView", ex);
            }
        }

        /// <summary>
        /// Creates the report columns only when the table exists and has no columns yet, so calling
        /// it again does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddColumnsToExportReportDT(ref DataTable dtExportReport, bool LongPathDT)
        {
            try
            {
                if (dtExportReport != null && dtExportReport.Columns.Count == 0)
                {
                    dtExportReport.Columns.Add("Source File");
                    dtExportReport.Columns.Add("Subject");
                    dtExportReport.Columns.Add("Exported File");
                    // The long-path table gets the extra "Original Location" column between
                    // "Exported File" and "Export Status", giving five columns against four.
                    if (LongPathDT)
                    {
                        dtExportReport.Columns.Add("Original Location");
                    }
                    dtExportReport.Columns.Add("Export Status");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddColumnsToExportReportDT", ex);
            }
        }

        /// <summary>
        /// Removes the rows from both export report tables but keeps their columns, so they can
        /// take a new export without being set up again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ClearRowsOfExportReportDT()
        {
            try
            {
                if (m_objExportReportDt != null)
                {
                    m_objExportReportDt.Rows.Clear();
                }

                if (m_ExportReport_LongPathDT != null)
                {
                    m_ExportReport_LongPathDT.Rows.Clear();
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "ClearRowsOfExportReportDT", objException);
            }
        }

        /// <summary>
        /// Writes the edited case fields to the CaseInfo row whose CaseID equals the current case
        /// ID, and returns the manager's result, or false on error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool UpdateExistingCase(CaseTabValue p_objCaseValue)
        {
            string strThisFunc = "UpdateExistingCase";
            bool blnUpdateCase = false;
            string[] strColumns = null;
            string[] strValues = null;
            try
            {
                // Columns and values are parallel arrays: index i of strColumns is set to index i
                // of strValues, so both must be changed together.
                strColumns = new string[7];
                strValues = new string[7];



                strColumns[0] = "Agency";
                strColumns[1] = "CaseDescription";
                strColumns[2] = "Email";
                strColumns[3] = "Fax";
                strColumns[4] = "CaseInvestigator";
                strColumns[5] = "ModifiedDate";
                strColumns[6] = "Phone";


                strValues[0] = p_objCaseValue.Agency; ;
                strValues[1] = p_objCaseValue.CaseDescription;
                strValues[2] = p_objCaseValue.Email;
                strValues[3] = p_objCaseValue.Fax;
                strValues[4] = p_objCaseValue.CaseInvestigator;
                strValues[5] = p_objCaseValue.LastModifiedDate;
                strValues[6] = p_objCaseValue.Phone;
                blnUpdateCase = m_objManager.UpdateRecord(string.Empty, string.Empty, TableType.CaseInfo, strColumns, strValues, "CaseID", MessageClass.i_CurrentCaseID.ToString());
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strThisFunc, ex);
            }
            return blnUpdateCase;
        }

        /// <summary>
        /// Export Status event
        /// </summary>
        /// <param name="p_objWriterExpPrgInfo"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objManager_eExportStatus(WriterExportInfo p_objWriterExpPrgInfo)
        {
            // Handles one exported item: it removes a temporary EML copy, raises eExportStatus,
            // buffers a log line and adds a row to one of the report tables.
            string strThisFunc = "m_objManager_eExportStatus";
            string strResult = string.Empty;
            System.IO.FileInfo objFileInfo = null;
            try
            {
                try
                {
                    // Deleting the EML is best effort: any failure is ignored so that reporting
                    // still goes ahead.
                    Send_for_Review_Mail_Exported_pdfName = p_objWriterExpPrgInfo.Status;

                    if (File.Exists(p_objWriterExpPrgInfo.EmlPath))
                    {
                        objFileInfo = new System.IO.FileInfo(p_objWriterExpPrgInfo.EmlPath);
                        // The file is deleted only when its folder string equals the application
                        // destination path exactly; files in subfolders are kept.
                        if (objFileInfo.DirectoryName.Equals(MessageClass.str_AppDestinationPath))
                        {
                            File.Delete(p_objWriterExpPrgInfo.EmlPath);
                        }
                    }
                }
                catch (Exception)
                {
                }

                eExportStatus(p_objWriterExpPrgInfo);

                string Message = p_objWriterExpPrgInfo.Status;
                if (p_objWriterExpPrgInfo.ExportStatus)
                {
                    strResult = "Success";
                }
                else
                {
                    strResult = "Failed";
                }

                // A non-empty ReaderID replaces the placeholder with the looked-up path, and
                // SourceFileName is used only when that lookup returns empty; an empty ReaderID
                // leaves "Unknown Error".
                string strSourceFilePath = "Unknown Error";
                if (!string.IsNullOrEmpty(p_objWriterExpPrgInfo.ReaderID))
                {
                    strSourceFilePath = GetSourceFilePathFromReaderGUID(p_objWriterExpPrgInfo.ReaderID);
                }
                if (string.IsNullOrEmpty(strSourceFilePath))
                {
                    strSourceFilePath = p_objWriterExpPrgInfo.SourceFileName;
                }

                if (p_objWriterExpPrgInfo.ObjItemType == ObjectItemType.Mail)
                {
                    // Mail entries log the folder path, while attachment entries log the file name
                    // taken from the status text.
                    m_ExportLogDescription.Add("Exported mail : File path :" + strSourceFilePath + " Folder path :" + p_objWriterExpPrgInfo.FolderPath + " Subject :" + p_objWriterExpPrgInfo.Subject);
                }
                else
                {
                    m_ExportLogDescription.Add("Exported attachment : File path :" + strSourceFilePath + " Subject :" + p_objWriterExpPrgInfo.Subject + " File name :" + System.IO.Path.GetFileName(Message));
                }

                // A label is added for each description, keeping both lists the same length as
                // AddLog expects.
                m_ExportEventLabel.Add(TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.EventLabel.MsgExported);

                // Log entries are written in batches of m_LogcommitCount; whatever is left over is
                // written by the export-complete handler.
                if (m_ExportLogDescription.Count >= m_LogcommitCount)
                {
                    AddLog(MessageClass.i_CurrentCaseID, m_ExportLogDescription, m_ExportEventLabel);
                    m_ExportLogDescription.Clear();
                    m_ExportEventLabel.Clear();
                }

                // A ChangedFilePath marks an export saved under a different path; those rows go to
                // the long-path table, and all others go to the standard table.
                if (string.IsNullOrEmpty(p_objWriterExpPrgInfo.ChangedFilePath))
                {
                    if (strResult.ToLower() != "success")
                        Message = null;

                    // The values are in column order: Source File, Subject, Exported File, Export
                    // Status; a failed export leaves Exported File null.
                    m_objExportReportDt.Rows.Add(strSourceFilePath, p_objWriterExpPrgInfo.Subject, Message, strResult);
                }
                else
                {
                    string strChangedFilePath = p_objWriterExpPrgInfo.ChangedFilePath;
                    if (strResult.ToLower() != "success")
                        strChangedFilePath = null;

                    // Here the changed path fills Exported File and the status text fills Original
                    // Location; a failure clears only the changed path.
                    m_ExportReport_LongPathDT.Rows.Add(strSourceFilePath, p_objWriterExpPrgInfo.Subject, strChangedFilePath, Message, strResult);
                }

                this.eExportStatus(p_objWriterExpPrgInfo);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strThisFunc, ex);
            }
        }

        /// <summary>
        /// Sets the stop flag and passes it to the manager, which exposes it through SetExportFlag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void StopExport()
        {
            m_bStopExport = true;
            m_objManager.SetExportFlag(m_bStopExport);
        }

        /// <summary>
        /// Clears the stop flag locally and in the manager before a new export starts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ResetStopExport()
        {
            m_bStopExport = false;
            m_objManager.SetExportFlag(m_bStopExport);
        }

        /// <summary>
        /// Accepts email ids separated by ';'
        /// Validates email address
        /// </summary>
        /// <param name="p_strEmail"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool validateEmailSyntax(string p_strEmail)
        {
            // Checks each address in a ';' separated list and returns false at the first one that
            // does not match; an empty list returns true.
            string[] arrToEmailids = null;
            bool isValid = true;
            try
            {
                arrToEmailids = p_strEmail.Split(new Char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                string expression = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
                Regex regex = new Regex(expression);

                for (int intCount = 0; intCount < arrToEmailids.Length; intCount++)
                {
                    string emailid = arrToEmailids[intCount].Trim();
                    if (!regex.IsMatch(emailid))
                    {
                        return false;
                    }
                }
                return isValid;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "validateEmailSyntax", ex);
            }
            return isValid;
        }

        /// <summary>
        /// Handles the manager's export-complete event, writing any buffered log entries and
        /// passing the completion on to eExportComplete.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objManager_eExportComplete(WriterExportInfo p_objWriterExpPrgInfo)
        {
            try
            {
                // Evidence list, search and keyword exports raise this event twice, and only the
                // second one writes the log, resets the writer and passes on completion.
                if (MessageClass.m_strCurrentContext == "exNavigationPanel_EvidenceList" || MessageClass.m_strCurrentContext == "exNavigationPanel_Search" || MessageClass.m_strCurrentContext == "exNavigationPanel_Keyword")
                {
                    m_intExpCompleteEventCnt += 1;
                    if (m_intExpCompleteEventCnt == 2)
                    {
                        AddLog(MessageClass.i_CurrentCaseID, m_ExportLogDescription, m_ExportEventLabel);
                        m_ExportEventLabel.Clear();
                        m_ExportLogDescription.Clear();
                        m_objManager.ResetWriterObject();
                        eExportComplete(p_objWriterExpPrgInfo);
                    }
                }
                else
                {
                    AddLog(MessageClass.i_CurrentCaseID, m_ExportLogDescription, m_ExportEventLabel);
                    m_ExportEventLabel.Clear();
                    m_ExportLogDescription.Clear();
                    // For "MSG" exports the writer object is not reset, but the log is still
                    // written and completion is still passed on.
                    if (p_objWriterExpPrgInfo.ExportType != "MSG")
                    {
                        m_objManager.ResetWriterObject();
                    }
                    eExportComplete(p_objWriterExpPrgInfo);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objManager_eExportComplete", ex);
            }
        }
    }
}
