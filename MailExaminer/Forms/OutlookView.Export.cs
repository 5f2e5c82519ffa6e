/*
 * Runs the export action of the main view. It works out from the sender and the selected
 * navigation panel what to export, checks that something is selected, and hands off to the mail,
 * attachment, evidence, search or contact routine. Mail-style exports go through ExportOption,
 * which shows the options dialog, prepares a writer instance for the chosen format and builds the
 * ExportArguments. Attachment-style exports go through ExportAttachmentOption, which only asks for
 * a folder. Both end in StartExport, which creates the progress dialog, starts the business-logic
 * export and shows the dialog until it finishes or the stop handler ends it.
 * MessageClass.ExportFlag and the export button's Enabled state are shared across these methods
 * and keep a second export from starting while one is under way.
 */
using System;
using CG.Controls.NavigationBar;
using System.Windows.Forms;
using System.IO;
using System.ServiceProcess;
using System.Resources;
using System.Data;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Security.Principal;

using SysFramework.Tools.SysForm;
using SysFramework.Tools.SysTreeView;
using SysFramework.Tools;

using MailXaminerCommonUtility;

using TORTEZA.Logger;
using MailExaminer.Classes;

using SysLocalLibrary = SYSLocalLibrary;

namespace MailExaminer.Forms
{
    public partial class OutlookView : SysForm
    {
        /// <summary>
        /// Context-menu exports call this with a string as the sender. "right_click_export" means
        /// the current selection is exported as given. The exportAsAttachment constant also marks a
        /// right-click export, but it clears isSingleExport so the Attachments panel exports its
        /// attachments as mail items. Any other sender, such as the button itself, keeps both
        /// defaults, and on the Mails panel that means a folder-tree export chosen in the options
        /// dialog.
        /// </summary>
        private void toolStripBtn_Export_Click(object sender, EventArgs e)
        {
            //Added export single mail using context menu
            bool isRightClickExport = false;
            // Only read on the Attachments panel: true exports plain attachments, false exports
            // them through the mail export path.
            bool isSingleExport = true;
            try
            {
                // A set flag means an export is already under way, so this request is logged and
                // dropped.
                if (MessageClass.ExportFlag)
                {
                    m_objLogFile.LogError(CLASS_NAME, "toolStrip_Export_Click", "ExportFlag is " +
                        MessageClass.ExportFlag.ToString() + " so returning");
                    return;
                }

                // Only a non-empty string sender is interpreted; a control or null sender keeps
                // the defaults set above.
                if (sender != null && sender.GetType().Equals(typeof(string)) &&
                   !string.IsNullOrEmpty(sender.ToString()))
                {
                    if (sender.ToString().Equals("right_click_export"))
                    {
                        isRightClickExport = true;
                    }
                    else if (sender.ToString().Equals(MessageClass.constants.ContextMenuClassConstants.exportAsAttachment))
                    {
                        isRightClickExport = true;
                        isSingleExport = false;
                    }
                }

                // The flag and the button are set before any dialog opens so repeated clicks are
                // refused. The finally block restores both on every exit from the try, including
                // early returns and exceptions.
                MessageClass.ExportFlag = true;
                this.toolStripBtn_Export.Enabled = false;

                // The export report table is emptied and given its columns again for each run, so
                // the report holds only rows from this export.
                m_objBusinessLogic.ClearRowsOfExportReportDT();
                m_objBusinessLogic.AddColumnsToExportReportDataTable();

                // A panel name with no matching case exports nothing; only the setup above and the
                // finally block run.
                switch (this.exNavigationBar.SelectedPanel.Name)
                {
                    case "exNavigationPanel_Mails":
                        // With isRightClickExport false, ExportOption ignores this dictionary and
                        // takes its items from the folder tree the user ticks in the dialog.
                        ExportMails(isRightClickExport, m_objBusinessLogic.m_dicExpMails);
                        break;

                    case "exNavigationPanel_Attachments":
                        if (isSingleExport)
                        {
                            ExportAttachments();
                        }
                        else
                        {
                            // Passing true makes ExportOption export exactly the supplied
                            // dictionary instead of asking for folders.
                            ExportMails(true, m_objAttachmentList.ExportDic_AttachmentAsMailMedia);
                        }
                        break;

                    case "exNavigationPanel_EvidenceList":
                        ExportEvidences();
                        break;

                    case "exNavigationPanel_Search":
                        {
                            // The event is reset first so WaitOne waits for this call's completion
                            // callback and not for a signal left from an earlier export.
                            m_GetSelectedSearchItemsResetEvent.Reset();
                            GetSelectedItemsDeleagte deligateObj = new GetSelectedItemsDeleagte(m_objSearchControl.GetSelectedItems);

                            // GetSelectedItems runs on another thread and the callback sets the
                            // event. Meanwhile the UI thread blocks in WaitOne, so
                            // GetSelectedItems must not wait on the UI thread. EndInvoke returns
                            // the ArrayList and rethrows any exception from that call into the
                            // catch below.
                            IAsyncResult result = deligateObj.BeginInvoke(new AsyncCallback(OnCompeltionOfgetSelectedItems), null);
                            m_GetSelectedSearchItemsResetEvent.WaitOne();
                            ArrayList searchExportArgs = deligateObj.EndInvoke(result);

                            if (searchExportArgs == null || searchExportArgs.Count == 0)
                            {
                                UtilShowAlert(MessageClass.constants.UTIL_MSG_SELECT_EXPORT_ITEMS, Choice.OK, IconType.Warning);
                                EnableOrDisableToolSrtipButton(toolStripBtn_Export, true);
                                return;
                            }

                            // The selection count is written through LogError as a diagnostic
                            // record, not as a failure.
                            m_objLogFile.LogError(CLASS_NAME, "toolStrip_Export_Click" + "\n\n=========================\n\n" + "Search ui selected entries count::" +
                                                             searchExportArgs.Count + "\n\n=========================\n\n", "");

                            // The demo notice is only a warning; the export goes on after it.
                            ShowExportDemoLimitation();
                            // Both search collections are cleared so that
                            // AddMailAndAttachmentInSearchExportDic fills them from this selection
                            // alone, and ExportSearch then decides between mails and attachments.
                            m_objBusinessLogic.m_dicExpSearchMails.Clear();
                            m_objBusinessLogic.m_arrLstSearchAttachmentList.Clear();

                            m_objBusinessLogic.AddMailAndAttachmentInSearchExportDic(searchExportArgs, true);
                            ExportSearch();
                        }
                        break;

                    case "exNavigationPanel_Contacts":
                        ExportContacts();
                        break;

                    case "exNavigationPanel_Keyword":
                        {
                            // Same handshake as the Search panel, but the selection comes from the
                            // keyword search control.
                            m_GetSelectedSearchItemsResetEvent.Reset();
                            GetSelectedItemsDeleagte deligateObj = new GetSelectedItemsDeleagte(m_objKeywordSearchControl.GetSelectedItems);

                            IAsyncResult result = deligateObj.BeginInvoke(new AsyncCallback(OnCompeltionOfgetSelectedItems), null);
                            m_GetSelectedSearchItemsResetEvent.WaitOne();
                            ArrayList searchExportArgs = deligateObj.EndInvoke(result);

                            if (searchExportArgs == null || searchExportArgs.Count == 0)
                            {
                                UtilShowAlert(MessageClass.constants.UTIL_MSG_SELECT_EXPORT_ITEMS, Choice.OK, IconType.Warning);
                                return;
                            }

                            ShowExportDemoLimitation();
                            m_objBusinessLogic.m_dicExpSearchMails.Clear();
                            m_objBusinessLogic.m_arrLstSearchAttachmentList.Clear();

                            m_objBusinessLogic.AddMailAndAttachmentInSearchExportDic(searchExportArgs, true);
                            ExportSearch();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors from any export path are logged and not rethrown, so the finally block
                // below still resets the flag and the button.
                m_objLogFile.LogError(CLASS_NAME, "toolStrip_Export_Click", ex);
            }
            finally
            {

                // Runs after success, early return or exception alike, ready for the next export.
                MessageClass.ExportFlag = false;
                this.toolStripBtn_Export.Enabled = true;
            }
        }

        /// <summary>
        /// Runs on a worker thread when GetSelectedItems completes. It only signals the waiting UI
        /// thread; the caller's EndInvoke collects the result.
        /// </summary>
        void OnCompeltionOfgetSelectedItems(IAsyncResult asyncResult)
        {
            try
            {
                m_GetSelectedSearchItemsResetEvent.Set();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "OnCompeltionOfgetSelectedItems", ex);
            }
        }

        /// <summary>
        /// Only warns. Callers continue with the export whatever the user answers, because this
        /// method returns nothing.
        /// </summary>
        private void ShowExportDemoLimitation()
        {
            try
            {
                if (MessageClass.IsDemoVersion)
                {
                    UtilShowAlert(MessageClass.constants.UTIL_MSG_EXPORT_DEMO_LIMITATION, Choice.OK, IconType.Warning);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ShowExportDemoLimitation", ex);
            }
        }

        private void ExportMails(bool pIsRightClickExport, Dictionary<string, ExportValue> p_objDicExport)
        {
            string destFileType = String.Empty;
            string pstFile = String.Empty;

            try
            {
                // An empty dictionary stops only right-click exports. Folder exports take their
                // items from the dialog, so an empty dictionary is expected there.
                if (pIsRightClickExport && p_objDicExport.Count <= 0)
                {
                    UtilShowAlert(MessageClass.constants.UTIL_MSG_SELECT_ITEMS_TO_EXPORT, Choice.OK, IconType.Warning);
                    return;
                }

                ShowExportDemoLimitation();
                ExportOption("mails", pIsRightClickExport, p_objDicExport);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ExportMails", ex);
            }
        }

        /// <summary>
        /// At least one selected attachment is required. ExportAttachmentOption asks for the
        /// destination folder and starts the export itself.
        /// </summary>
        private void ExportAttachments()
        {
            string p_strPath = string.Empty;
            ExportArguments objExpArgs = null;
            try
            {
                if (m_objBusinessLogic.m_arrLstSelectedAttachmentItems.Count <= 0)
                {
                    UtilShowAlert(MessageClass.constants.UTIL_MSG_SELECT_ITEMS_TO_EXPORT, Choice.OK, IconType.Warning);
                    EnableOrDisableToolSrtipButton(toolStripBtn_Export, true);
                    return;
                }

                ShowExportDemoLimitation();

                //Export for Attachments
                objExpArgs = ExportAttachmentOption("attachment");
                // A null result is treated as a cancelled export: the button is re-enabled and the
                // flag cleared.
                if (objExpArgs == null)
                {
                    EnableOrDisableToolSrtipButton(toolStripBtn_Export, true);
                    MessageClass.ExportFlag = false;
                    return;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ExportAttachments", ex);
            }
            finally
            {
                objExpArgs = null;
            }
        }

        /// <summary>
        /// Mails take precedence over attachments. With 3 mails and 2 attachments selected only
        /// ExportOption("search") runs; with 0 mails and 2 attachments ExportAttachmentOption runs.
        /// The two kinds never both go out in one call.
        /// </summary>
        private void ExportSearch()
        {
            string destFileType = String.Empty;
            string pstFile = String.Empty;
            try
            {
                // Both collections were filled from the search selection just before this call; if
                // both are empty there is nothing to export.
                if (m_objBusinessLogic.m_dicExpSearchMails.Count <= 0 &&
                    m_objBusinessLogic.m_arrLstSearchAttachmentList.Count <= 0)
                {
                    UtilShowAlert(MessageClass.constants.UTIL_MSG_SELECT_ITEMS_TO_EXPORT, Choice.OK, IconType.Warning);
                    EnableOrDisableToolSrtipButton(toolStripBtn_Export, true);
                    return;
                }

                if (m_objBusinessLogic.m_dicExpSearchMails.Count > 0)
                {
                    //Export for Mails
                    ExportOption("search", false , null);
                }
                else if (m_objBusinessLogic.m_arrLstSearchAttachmentList.Count > 0)
                {
                    //Export for Attachments
                    ExportAttachmentOption("search");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ExportSearch", ex);
            }
        }

        /// <summary>
        /// Evidence export follows the same precedence as search: selected evidence mails first,
        /// and attachments only when no mail is selected.
        /// </summary>
        private void ExportEvidences()
        {
            string p_strPath = string.Empty;
            string pstFile = string.Empty;
            try
            {
                // Null dictionaries are replaced with empty ones so the Count checks below can't
                // throw.
                if (m_objBusinessLogic.m_dicExpEvidenceMails == null)
                {
                    m_objBusinessLogic.m_dicExpEvidenceMails = new Dictionary<string, ExportValue>();
                }

                if (m_objBusinessLogic.m_ObjDicSelectedEvid_AttachId == null)
                {
                    m_objBusinessLogic.m_ObjDicSelectedEvid_AttachId = new Dictionary<string, ExportValue>();
                }

                if (m_objBusinessLogic.m_dicExpEvidenceMails.Count <= 0 &&
                    m_objBusinessLogic.m_ObjDicSelectedEvid_AttachId.Count <= 0)
                {
                    UtilShowAlert(MessageClass.constants.UTIL_MSG_SELECT_ITEMS_TO_EXPORT, Choice.OK, IconType.Warning);
                    EnableOrDisableToolSrtipButton(toolStripBtn_Export, true);
                    return;
                }

                ShowExportDemoLimitation();
                if (m_objBusinessLogic.m_dicExpEvidenceMails.Count > 0)
                {
                    //Export for Mail in Evidence.
                    ExportOption("evidences", false, null);
                }
                else if (m_objBusinessLogic.m_ObjDicSelectedEvid_AttachId.Count > 0)
                {
                    //Export for Attachemnts in Evidence.
                    ExportAttachmentOption("evidences");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ExportEvidences", ex);
            }
        }

        /// <summary>
        /// The checked contacts are read only to confirm that a selection exists; the list is not
        /// passed on. ExportOption("contact", false, null) then exports from the dialog's
        /// FolderExpDic.
        /// </summary>
        private void ExportContacts()
        {
            ArrayList arrList = null;
            try
            {
                //Get the contacts which are checked for export.
                arrList = this.m_objContactList.GetSelectedContactInArrayList(false);

                if (arrList == null || arrList.Count == 0)
                {
                    UtilShowAlert(MessageClass.constants.UTIL_MSG_SELECT_ITEMS_TO_EXPORT, Choice.OK, IconType.Warning);
                    return;
                }
                ShowExportDemoLimitation();
                ExportOption("contact", false, null);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ExportContacts", ex);
            }
            finally
            {
                arrList = null;
            }
        }

        /// <summary>
        /// Shows the export options dialog and turns the user's choices into ExportArguments. For
        /// the Message option with a non-CSV type it first resolves the writer DLL and creates the
        /// writer instance. It then calls StartExport with the right-click dictionary or with the
        /// dialog's folder dictionary.
        /// </summary>
        internal ExportArguments ExportOption(string p_strExportFromTab, bool pIsRightClickExport,
            Dictionary<string, ExportValue> p_objExpMails)
        {
            string p_strMethodName = "ExportMailOption";
            string p_strFolderPath = string.Empty;
            string p_strExtension = string.Empty;
            ExportOptions exportOpt = null;
            ExportArguments objArgs = null;
            string p_strDLLPath = null;
            string p_strInstanceName = null;
            TORTEZA.Writer.SysWriterCommon.CreateWriterParams p_objWriterParams = null;
            object[] p_objFactoryParams = null;
            string pstFile = null;
            string dllName = null;
            bool ShowWriterExportMessages = false;
            try
            {
                // Only a folder export from the Mails panel gets the dialog with folder selection
                // (true) and the folder tree and its images. Right-click exports and every other
                // tab get the plain dialog.
                if (p_strExportFromTab.Equals("mails"))
                {
                    if (pIsRightClickExport)
                    {
                        exportOpt = new Forms.ExportOptions(this.m_objBusinessLogic, this.m_font, false);
                    }
                    else
                    {
                        exportOpt = new Forms.ExportOptions(this.m_objBusinessLogic, this.m_font, true);

                        exportOpt.AssignTreeView(this.trvFolder.Nodes, this.trvFolder.ImageList);
                    }
                }
                else
                {
                    exportOpt = new Forms.ExportOptions(this.m_objBusinessLogic, this.m_font, false);
                }

                // The dialog is modal. Cancelling re-enables the button and returns before any
                // writer is created or any export starts.
                exportOpt.ShowDialog();
                if (exportOpt.Canceled)
                {
                    toolStripBtn_Export.Enabled = true;
                    return null;
                }

                // When deleted items were ticked, their entries are merged into FolderExpDic so
                // they are exported with the other chosen folders.
                if (exportOpt.m_IsDeletedNodeSelected)
                {
                    this.m_objBusinessLogic.AddDeletedEntriesToDictionary(exportOpt.FolderExpDic);
                }

                // Keeps the destination as chosen, before the top-folder step below may change
                // exportOpt.m_strDestPath. CSV and other single-file exports are built from this
                // value.
                p_strFolderPath = exportOpt.m_strDestPath;

                if (exportOpt.m_ExportOptionSelected == ExportOptions.ExportOption.Message)
                {
                    //Get the selected file extension
                    if (!exportOpt.m_strSelectedExportType.ToUpper().Contains("CSV"))
                    {
                        // No writer DLL is needed for CSV. Every other Message format looks up its
                        // DLL name, factory name and the ShowWriterExportMessages setting by type
                        // in the writer XML file.
                        p_strExtension = m_objBusinessLogic.GetSelectedExportTypeExtension(exportOpt.m_strSelectedExportType);
                        MessageClass.str_SelectedDestFileType = exportOpt.m_strSelectedExportType;
                        string param1; string p_objFactoryName; 
                        string dllPath = m_objBusinessLogic.GetDllNameAndCategoryForWriterFromXmlFile(MessageClass.str_SelectedDestFileType, out param1, out p_objFactoryName, out ShowWriterExportMessages);

                        p_objWriterParams = new TORTEZA.Writer.SysWriterCommon.CreateWriterParams();
                        // With CreatePrinoVexFolder set, a top folder is created under the
                        // destination. That new path replaces m_strDestPath, so the later
                        // Destination also points inside it.
                        if (exportOpt.CreatePrinoVexFolder)
                        {
                            p_objWriterParams.p_strPath = this.m_objBusinessLogic.CreatePrinovexTopFolder(exportOpt.m_strDestPath);
                            exportOpt.m_strDestPath = p_objWriterParams.p_strPath;
                        }
                        else
                        {
                            p_objWriterParams.p_strPath = exportOpt.m_strDestPath;
                        }

                        // An empty DLL name aborts with an alert and re-enables the button.
                        // Otherwise ".dll" is appended when missing, so "Writer" becomes
                        // "Writer.dll" under str_DynamicDllsPath.
                        if (!string.IsNullOrEmpty(dllPath))
                        {
                            if (!dllPath.ToLower().EndsWith(".dll"))
                            {
                                dllPath += ".dll";
                            }

                            p_strDLLPath = MessageClass.str_DynamicDllsPath + "\\" + dllPath;
                            // EML gets no factory instance here; only the other types are created
                            // through CreateInstance.
                            if (exportOpt.m_strSelectedExportType != "EML")
                            {
                                p_objFactoryParams = new object[1];

                                // For PST the writer path becomes a file inside the destination,
                                // named by FileName_PST. It also gets the FolderPerCustodian
                                // subtype, a size limit of 20 and a license file path next to the
                                // running assembly.
                                if (exportOpt.m_strSelectedExportType == "PST")
                                {
                                    p_objWriterParams.p_strPath = Path.Combine(p_objWriterParams.p_strPath, MessageClass.FileName_PST);
                                    p_objWriterParams.SizeLimit = 20;
                                    p_objWriterParams.objWriterSubTypes = TORTEZA.Writer.SysWriterCommon.WriterSubTypes.FolderPerCustodian;
                                    p_objWriterParams.Lic_FilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\" + MessageClass.LicenseFile_Aspose;
                                }
                                // PDF and HTML exports first register the library named by
                                // str_kryptDllName from the dynamic DLL folder, before the
                                // instance is created.
                                if (exportOpt.m_strSelectedExportType == "PDF" || exportOpt.m_strSelectedExportType == "HTML")
                                {
                                    m_objBusinessLogic.Registar_Dlls(MessageClass.str_DynamicDllsPath.TrimEnd('\\') + "\\" + MessageClass.str_kryptDllName);
                                }
                                // The writer parameters are the single factory argument given to
                                // the writer's factory.
                                p_objFactoryParams[0] = p_objWriterParams;


                                m_objBusinessLogic.CreateInstance(exportOpt.m_strSelectedExportType, p_strDLLPath, MessageClass.str_WriterXmlFilePath,
                                                                   p_objFactoryName, MessageClass.i_CurrentCaseID, p_objFactoryParams, "");
                            }
                        }
                        else
                        {
                            m_objLogFile.LogError(CLASS_NAME, p_strMethodName, "Unable to retrieve dllName");
                            UtilShowAlert(MessageClass.constants.UTIL_MSG_ERROR_OPENING_FILE, Choice.OK, IconType.Warning);
                            EnableOrDisableToolSrtipButton(toolStripBtn_Export, true);
                            return null;
                        }
                    }
                }

                // Built for every export that wasn't cancelled, including CSV and non-Message
                // options.
                objArgs = new ExportArguments();

                objArgs.ExportType = null;
                objArgs.Extension = p_strExtension;
                objArgs.MergeExportedFiles = exportOpt.MergeExportedFiles;
                objArgs.ExcludeDuplicates = exportOpt.ExcludeDuplicates;
                objArgs.NamingConvention = exportOpt.m_strNamingConvention;
                objArgs.ExportItem = p_strExportFromTab;
                // TrimEnd keeps a base path ending in a backslash from producing a doubled
                // separator before the date folder name.
                objArgs.TempStoragePath = MessageClass.str_AppDestinationPath.TrimEnd('\\') +
                        "\\" + m_objBusinessLogic.m_TodaysDateFolderName;
                objArgs.ExportOption = exportOpt.m_ExportOptionSelected.ToString();
                objArgs.IsDemoVersion = MessageClass.IsDemoVersion;
                objArgs.PdfPageDetails = exportOpt.PDFPageInfo;
                objArgs.ExportType = exportOpt.m_strSelectedExportType;
                objArgs.PrinterName = exportOpt.PrinterName;
                objArgs.NumberOfCopies = exportOpt.NumberOfCopies;

                // Every export not started by a right-click is marked as a folder export,
                // including the search, evidence and contact tabs.
                if (!pIsRightClickExport)
                {
                    objArgs.IsFolderExport = true;

                }

                // CSV, or any non-Message option, writes a single file. GetNewFileName yields a
                // name not yet in use in the folder. A non-CSV type is emptied on this path (the
                // checks below and StartExport read it), and the cached CSV path is reset.
                if (objArgs.ExportType.ToUpper().Contains("CSV") || objArgs.ExportOption != "Message")
                {
                    // The CSV file name is generated against the full path, but the result is
                    // joined to the folder, so GetNewFileName must return a bare file name.
                    objArgs.Destination = p_strFolderPath + "\\" + m_objBusinessLogic.GetNewFileName(p_strFolderPath + "\\" + MessageClass.CsvFileName);

                    if (!objArgs.ExportType.ToUpper().Contains("CSV"))
                    {
                        objArgs.ExportType = string.Empty;
                    }

                    m_objBusinessLogic.ResetCSVFilePath();
                }
                else
                {
                    objArgs.ExportType = exportOpt.m_strSelectedExportType;
                    objArgs.Destination = exportOpt.m_strDestPath;
                }

                // Folder hierarchy and the top-folder choice are passed on only for Message
                // exports in writer formats; CSV and other options don't use them.
                if (!objArgs.ExportType.ToUpper().Contains("CSV") && exportOpt.m_ExportOptionSelected == ExportOptions.ExportOption.Message)
                {
                    objArgs.MaintainFolderHierarchy = exportOpt.MaintainFolderHirarchy;
                    objArgs.CreatePrinoVexFolder = exportOpt.CreatePrinoVexFolder;
                }
                // Right-click exports send the caller's dictionary; all others send the folder
                // selection gathered by the dialog.
                if (pIsRightClickExport)
                {
                    StartExport(objArgs, p_objExpMails);
                }
                else
                {
                    StartExport(objArgs, exportOpt.FolderExpDic);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, p_strMethodName, ex);
            }
            finally
            {
                exportOpt = null;
                objArgs = null;
                p_strDLLPath = null;
                p_strInstanceName = null;
                p_objWriterParams = null;
                p_objFactoryParams = null;
                pstFile = null;
                dllName = null;
            }
            return objArgs;
        }

        /// <summary>
        /// Asks only for a destination folder; an empty result, as from a cancelled dialog, returns
        /// before any export. The arguments are fixed: Message option, empty type and extension,
        /// top folder on. No dictionary is passed to StartExport.
        /// </summary>
        internal ExportArguments ExportAttachmentOption(string p_strExportFromTab)
        {
            string p_strMethodName = "ExportAttachmentOption";
            string p_strFolderPath = string.Empty;
            ExportArguments objArgs = null;

            try
            {
                p_strFolderPath = m_objBusinessLogic.ShowFolderBrowseDialog();
                if (string.IsNullOrEmpty(p_strFolderPath))
                {
                    return null;
                }

                objArgs = new ExportArguments();

                objArgs.ExportType = "";
                objArgs.Destination = p_strFolderPath;
                objArgs.Extension = "";
                objArgs.ExportItem = p_strExportFromTab;
                objArgs.CreatePrinoVexFolder = true;
                objArgs.ExportOption = "Message";
                objArgs.IsDemoVersion = MessageClass.IsDemoVersion;
                StartExport(objArgs, null);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, p_strMethodName, ex);
            }
            finally
            {
                objArgs = null;
                p_strMethodName = null;
                p_strFolderPath = null;
            }
            return objArgs;
        }

        /// <summary>
        /// The progress dialog is stored in m_objBusinessLogic.m_objExpPrg before Export is called,
        /// so it already exists when the export starts. ShowDialog then blocks until the dialog is
        /// closed.
        /// </summary>
        internal void StartExport(ExportArguments p_objArgs, Dictionary<string, ExportValue> p_objExpDic)
        {
            string p_strMethodName = "StartExport";
            try
            {
                // Both callers assign a string to ExportType. Any type containing "PRINT" in any
                // letter case gets the print captions and stop message; all others get the export
                // ones.
                if (p_objArgs.ExportType.ToUpper().Contains("Print".ToUpper()))
                {
                    m_objBusinessLogic.m_objExpPrg = new ExportProgress(m_objSYSLocal, m_font, m_objBusinessLogic,
                        MessageClass.LocaleManager.GetString("PRINTPROGRESS_CAPTION_FORMHEADER", MessageClass.str_SelectedLanguage),
                        MessageClass.LocaleManager.GetString("PRINTPROGRESS_LABEL_EXPORTLABEL", MessageClass.str_SelectedLanguage));

                    m_objBusinessLogic.m_objExpPrg.StopMessage = MessageClass.constants.PRINT_STOP_EXPORT_MESSAGE;
                }
                else
                {
                    m_objBusinessLogic.m_objExpPrg = new ExportProgress(m_objSYSLocal, m_font, m_objBusinessLogic,
                        MessageClass.LocaleManager.GetString("EXPORTPROGRESS_CAPTION_FORMHEADER", MessageClass.str_SelectedLanguage),
                        MessageClass.LocaleManager.GetString("EXPORTPROGRESS_LABEL_EXPORT_COUNT", MessageClass.str_SelectedLanguage));

                    m_objBusinessLogic.m_objExpPrg.StopMessage = MessageClass.constants.EXPORT_STOP_EXPORT_MESSAGE;
                }

                m_objBusinessLogic.Export(p_objArgs, p_objExpDic);

                m_objBusinessLogic.m_objExpPrg.label_Destination.Text = "Destination : " + p_objArgs.Destination;

                // The handler is removed before it is added, so it stays subscribed exactly once
                // even if the same dialog object is reused.
                m_objBusinessLogic.m_objExpPrg.eStopExport -=
                    new ExportProgress.StopExport(m_objExpPrg_eStopExport);
                m_objBusinessLogic.m_objExpPrg.eStopExport +=
                    new ExportProgress.StopExport(m_objExpPrg_eStopExport);

                m_objBusinessLogic.m_objExpPrg.ShowDialog();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, p_strMethodName, ex);
            }
        }

        /// <summary>
        /// Stops the business-logic export, then marks the dialog as manually stopped before
        /// closing and disposing it.
        /// </summary>
        private void m_objExpPrg_eStopExport()
        {
            try
            {
                m_objBusinessLogic.StopExport();
                if (m_objBusinessLogic.m_objExpPrg != null)
                {
                    m_objBusinessLogic.m_objExpPrg.ManuallyStopped = true;
                    m_objBusinessLogic.m_objExpPrg.Close();
                    m_objBusinessLogic.m_objExpPrg.Dispose();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objExpPrg_eStopExport", ex);

            }
            // Placed after the try block, so the flag is cleared even when stopping or closing
            // throws.
            MessageClass.ExportFlag = false;
        }

        /// <summary>
        /// Depth-first walk. A checked node's tag goes in before its descendants, and unchecked
        /// nodes are still searched. With unchecked A holding checked B, and B holding checked C,
        /// the result is [B's tag, C's tag].
        /// </summary>
        private ArrayList GetSelectedTreeNodesTags(System.Windows.Forms.TreeNodeCollection p_objTrNdCollection)
        {
            ArrayList arrLstNodeTags = new ArrayList();
            try
            {
                if (p_objTrNdCollection != null)
                {
                    foreach (TreeNode objNode in p_objTrNdCollection)
                    {
                        if (objNode.Checked)
                        {
                            // Every node's Tag must be a BusinessLogic.TagValue. A failed cast
                            // ends the walk at that level, which returns what it has collected so
                            // far.
                            arrLstNodeTags.Add(((BusinessLogic.TagValue)objNode.Tag).Tag);
                        }
                        arrLstNodeTags.AddRange(GetSelectedTreeNodesTags(objNode.Nodes));
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetSelectedTreeNodes", ex);
            }
            return arrLstNodeTags;
        }

        /// <summary>
        /// The close-case flag is set before CloseCase runs, and the Open Case menu item is enabled
        /// once it returns.
        /// </summary>
        private void toolStripButton_CloseCase_Click(object sender, EventArgs e)
        {
            MessageClass.IsCloseCaseCall_CloseCaseToolStrip = true;
            CloseCase();
            EnableOrDisableToolStripMenuItem(openCaseToolStripMenuItem, true);
        }
    }
}
