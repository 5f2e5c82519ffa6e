/*
 * Exports the selected contact through a writer DLL that is loaded at run time, and starts or
 * stops the background service processes by name. Toolbar handlers open completed evidence files
 * into the tree view on a thread-pool thread. Alert helpers move to the UI thread before they show
 * a dialog, and one helper lists the mail grid columns to hide. The export relies on state it
 * shares with other code: the static MessageClass.ExportFlag, which keeps two exports from running
 * at once, and m_objBusinessLogic, which holds the per-folder export dictionary and the progress
 * form. Its steps run in a fixed order: options dialog, writer creation, export arguments, item
 * collection, export call, then the modal progress dialog.
 */
using CG.Controls.NavigationBar;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer.SysWriterCommon;
using DevComponents.DotNetBar;
using MailExaminer.Classes;
using MailExaminer.Forms;
using MailXaminerCommonUtility;
using SysFramework.Tools;
using SysFramework.Tools.SysForm;
using SysFramework.Tools.SysTreeView;
using PrinoVex;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;

namespace MailExaminer.Forms
{
    public partial class OutlookView : SysForm
    {
        #region "Export Single Item"

        /// <summary>
        /// Runs one export of the given item kind, end to end. The export options dialog picks the
        /// format and the destination. The chosen format is looked up in the writer XML to find a
        /// DLL and namespace, and a writer instance is created for every format except EML. The
        /// method then fills ExportArguments, groups the selected item's ID by folder in
        /// m_dicExpSingleMail, hands the arguments to ExportSinglegenericItem and shows the
        /// progress form modally. Any exception is logged without an alert.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ExportSingleItem(exportType p_objExprtType)
        {
            string tmpExportType = string.Empty;
            string tmpExtension = string.Empty;
            MailXaminerCommonUtility.ExportArguments exportArgs = null;
            ExportOptions objExportOptions = null;
            DataRow dRow = null;
            ContactID objContactID = null;

            string tmpDllName = null,
                tmpdllNamespace = null;
            bool IsCustomWriter = false;

            try
            {
                // Re-entry guard on a static flag shared across the app. While another export
                // holds it, the call returns at once. This method clears the flag only on cancel,
                // on a missing DLL name and in the catch block. On the normal path the flag stays
                // set when the method returns.
                if (MessageClass.ExportFlag == true)
                {
                    return;
                }
                MessageClass.ExportFlag = true;

                // The export report table is emptied and given its columns before any export step
                // runs, so rows from an earlier export are not carried into this one.
                m_objBusinessLogic.ClearRowsOfExportReportDT();
                m_objBusinessLogic.AddColumnsToExportReportDataTable();

                //START - TO PRELOAD EXPORT OPTION CONTROLS CONTENTS
                #region TO PRELOAD EXPORT OPTION CONTROLS CONTENTS

                objExportOptions = new ExportOptions(m_objBusinessLogic, m_font, false);

                #endregion TO PRELOAD EXPORT OPTION CONTROLS CONTENTS

                // ShowDialog blocks until the options form closes. Only after that are Canceled
                // and the selected settings read from it.
                objExportOptions.ShowDialog();
                //END - TO PRELOAD EXPORT OPTION CONTROLS CONTENTS

                #region LOAD OPTIONS

                if (objExportOptions.Canceled)
                {
                    MessageClass.ExportFlag = false;
                    return;
                }
                tmpExportType = objExportOptions.m_strSelectedExportType;
                // The selected type is stored globally because the next lookup reads it from
                // MessageClass rather than from the local.
                MessageClass.str_SelectedDestFileType = tmpExportType;
                tmpExtension = m_objBusinessLogic.GetSelectedExportTypeExtension(tmpExportType);
                #endregion LOAD OPTIONS

                #region CREATE WRITER INSTANCES

                // The returned name, held in tmpdllName, is the one used to build the DLL path.
                // The namespace comes back through tmpdllNamespace and is passed to
                // CreateInstance. The out value written to tmpDllName is not read afterwards.
                string tmpdllName = m_objBusinessLogic.GetDllNameAndCategoryForWriterFromXmlFile(MessageClass.str_SelectedDestFileType, out tmpDllName, out tmpdllNamespace, out IsCustomWriter);

                string tmpDllFilePath = null;
                // exportArgs is still null at this point, so entry depends on the lookup returning
                // a non-empty DLL name. Otherwise the else branch logs, alerts and releases the
                // export flag.
                if (!string.IsNullOrEmpty(tmpdllName)
                    || (exportArgs != null && exportArgs.ExportOption != null && exportArgs.ExportOption != "Message")
                    || (exportArgs != null && exportArgs.ExportType.ToUpper().Contains("CSV"))
                    )
                {
                    // The suffix check ignores case. For example, "PdfWriter" becomes
                    // "PdfWriter.dll", while "Writer.DLL" is left as it is.
                    if (!tmpdllName.ToLower().EndsWith(".dll"))
                    {
                        tmpdllName = tmpdllName + ".dll";
                    }
                    tmpDllFilePath = MessageClass.str_DynamicDllsPath + @"\" + tmpdllName;

                    TORTEZA.Writer.SysWriterCommon.CreateWriterParams p_objCreateWriterParams = new TORTEZA.Writer.SysWriterCommon.CreateWriterParams();
                    // When a top folder is requested, its path replaces m_strDestPath on the
                    // options object. exportArgs.Destination is set from that field later, so the
                    // export also lands inside the new folder.
                    if (objExportOptions.CreatePrinoVexFolder)
                    {
                        p_objCreateWriterParams.p_strPath = m_objBusinessLogic.CreatePrinovexTopFolder(objExportOptions.m_strDestPath);
                        objExportOptions.m_strDestPath = p_objCreateWriterParams.p_strPath;
                    }
                    else
                    {
                        p_objCreateWriterParams.p_strPath = objExportOptions.m_strDestPath;
                    }
                    // EML exports skip writer creation entirely, although the DLL path has already
                    // been resolved.
                    if (tmpExportType != "EML")
                    {
                        // The array holds the params object itself. The PST changes made below,
                        // after this line, are therefore seen by CreateInstance through the array.
                        object[] parameters = new object[] { p_objCreateWriterParams };

                        if (objExportOptions.m_strSelectedExportType == "PST")
                        {
                            // For PST, the target becomes the destination folder joined with the
                            // fixed PST file name. The license file is looked up beside the
                            // running assembly, and a trailing backslash is trimmed from the final
                            // path.
                            p_objCreateWriterParams.p_strPath = Path.Combine(p_objCreateWriterParams.p_strPath, MessageClass.FileName_PST);
                            p_objCreateWriterParams.objWriterSubTypes = default(WriterSubTypes);
                            p_objCreateWriterParams.Lic_FilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + MessageClass.LicenseFile_Aspose;
                            p_objCreateWriterParams.p_strPath = p_objCreateWriterParams.p_strPath.TrimEnd('\\');
                        }
                        // Creates the writer from the DLL path and namespace, with the writer XML
                        // path, the current case ID and the one-element parameter array.
                        m_objBusinessLogic.CreateInstance(objExportOptions.m_strSelectedExportType, tmpDllFilePath, MessageClass.str_WriterXmlFilePath, tmpdllNamespace, MessageClass.i_CurrentCaseID, parameters, string.Empty);
                    }
                    #endregion CREATE WRITER INSTANCES
                }
                else
                {
                    // Reached when no DLL name is found for the selected type. The user sees the
                    // error-opening-file alert, and the flag is released before returning.
                    m_objLogFile.LogError(CLASS_NAME, "ExportSingleItem", "Unable to retrieve dllName");
                    UtilShowAlert(MessageClass.constants.UTIL_MSG_ERROR_OPENING_FILE, Choice.Ok, IconType.Warning);
                    MessageClass.ExportFlag = false;
                    return;
                }
                #region SINGLE EXPORT

                // The folder-ID-to-ExportValue map is cleared so that only the item collected in
                // this call is exported.
                m_objBusinessLogic.m_dicExpSingleMail.Clear();

                ExportValue p_objExportValue = null;
                // The arguments are copied from the options dialog after any top-folder change, so
                // Destination already includes that folder.
                exportArgs = new MailXaminerCommonUtility.ExportArguments();
                exportArgs.ExportType = objExportOptions.m_strSelectedExportType;
                exportArgs.Destination = objExportOptions.m_strDestPath;
                exportArgs.Extension = tmpExtension;
                exportArgs.MergeExportedFiles = objExportOptions.MergeExportedFiles;
                exportArgs.NamingConvention = objExportOptions.m_strNamingConvention;
                exportArgs.MaintainFolderHierarchy = objExportOptions.MaintainFolderHirarchy;
                exportArgs.CreatePrinoVexFolder = objExportOptions.CreatePrinoVexFolder;
                exportArgs.TempStoragePath = MessageClass.str_AppDestinationPath;
                exportArgs.exportItemType = p_objExprtType;
                // The selected export option is turned into its string name here. The branch below
                // compares it with "Message".
                exportArgs.ExportOption = objExportOptions.m_ExportOptionSelected.ToString();
                exportArgs.PdfPageDetails = objExportOptions.PDFPageInfo;
                exportArgs.ExportType = objExportOptions.m_strSelectedExportType;

                //No need to create resultFolder when single mail is exported as PDF.
                //It should be exported directly intothe selected folder path when it is not CSV.

                if (exportArgs.ExportOption != null && exportArgs.ExportOption != "Message"
                    || exportArgs.ExportType.ToUpper().Contains("CSV"))
                {
                    // In the condition above, && binds tighter than ||, so it reads as (option set
                    // and not "Message") or a CSV type. The destination becomes the chosen path
                    // plus a backslash plus the name GetNewFileName returns for the CSV file name
                    // under that path.
                    exportArgs.Destination = objExportOptions.m_strDestPath + @"\" + m_objBusinessLogic.GetNewFileName(objExportOptions.m_strDestPath + @"\" + MessageClass.CsvFileName);

                    // For a non-CSV export with another option, ExportType is emptied (not
                    // nulled: the export and its completion read it with ToUpper and ToLower).
                    if (!exportArgs.ExportType.ToUpper().Contains("CSV"))
                    {
                        exportArgs.ExportType = string.Empty;
                    }
                }
                else
                {
                    // For a plain message export, the type and destination are set straight from
                    // the dialog, and no extra file name is added.
                    exportArgs.ExportType = objExportOptions.m_strSelectedExportType;
                    exportArgs.Destination = objExportOptions.m_strDestPath;
                }

                #region EXPORT PROGRESS

                // The check is a case-insensitive "contains". Any type whose name includes "print"
                // gets the print captions and stop message. An ExportType emptied above falls to
                // the export variant.
                if (exportArgs.ExportType != null && exportArgs.ExportType.ToUpper().Contains("Print".ToUpper()))
                {
                    // The progress form is created fresh on every call and stored on the
                    // business-logic object. Its captions are localized with the selected
                    // language.
                    m_objBusinessLogic.m_objExpPrg = new ExportProgress(m_objSYSLocal, m_font, m_objBusinessLogic, MessageClass.LocaleManager.GetString("PRINTPROGRESS_CAPTION_FORMHEADER", MessageClass.str_SelectedLanguage), MessageClass.LocaleManager.GetString("PRINTPROGRESS_LABEL_EXPORTLABEL", MessageClass.str_SelectedLanguage));
                    m_objBusinessLogic.m_objExpPrg.StopMessage = MessageClass.constants.PRINT_STOP_EXPORT_MESSAGE;
                }
                else
                {
                    m_objBusinessLogic.m_objExpPrg = new ExportProgress(m_objSYSLocal, m_font, m_objBusinessLogic, MessageClass.LocaleManager.GetString("EXPORTPROGRESS_CAPTION_FORMHEADER", MessageClass.str_SelectedLanguage), MessageClass.LocaleManager.GetString("EXPORTPROGRESS_LABEL_EXPORT_COUNT", MessageClass.str_SelectedLanguage));
                    m_objBusinessLogic.m_objExpPrg.StopMessage = MessageClass.constants.EXPORT_STOP_EXPORT_MESSAGE;
                }

                #endregion EXPORT PROGRESS

                // Only the Contact case collects an item. For any other exportType, the map stays
                // empty when ExportSinglegenericItem is called.
                switch (p_objExprtType)
                {
                    case exportType.Contact:
                        exportArgs.ExportItem = "contact";
                        // dRow is filled only when the Contacts panel is selected. On any other
                        // panel it keeps its initial null.
                        switch (exNavigationBar.SelectedPanel.Name)
                        {
                            case "exNavigationPanel_Contacts":
                                dRow = m_objContactList.GetSelectedRow();
                                break;
                        }
                        // On the Search panel no item is collected. On any other panel, dRow is
                        // indexed for its ContactID. If dRow is null there, the indexer throws,
                        // and the catch block logs the error and releases the flag.
                        if (exNavigationBar.SelectedPanel.Name != "exNavigationPanel_Search")
                        {
                            objContactID = (ContactID)dRow["ContactID"];

                            // IDs are grouped by folder ID string. An existing entry gets the ID
                            // appended. Otherwise a new Contact ExportValue is created for the
                            // current case with a one-item list.
                            if (m_objBusinessLogic.m_dicExpSingleMail.ContainsKey(objContactID.m_objFolderID.m_strFolderID))
                            {
                                p_objExportValue = m_objBusinessLogic.m_dicExpSingleMail[objContactID.m_objFolderID.m_strFolderID];
                                p_objExportValue.MailIdList.Add(objContactID);
                            }
                            else
                            {
                                p_objExportValue = new ExportValue();
                                p_objExportValue.FolderID = objContactID.m_objFolderID;
                                p_objExportValue.CaseId = MessageClass.i_CurrentCaseID;
                                p_objExportValue.MailIdList = new ArrayList();
                                p_objExportValue.ExportType = exportType.Contact;
                                p_objExportValue.MailIdList.Add(objContactID);

                                m_objBusinessLogic.m_dicExpSingleMail.Add(objContactID.m_objFolderID.m_strFolderID, p_objExportValue);
                            }
                        }

                        break;
                }

                // Runs the export with the assembled arguments before the progress form is shown,
                // so the form's destination label and stop handler are set only after this call
                // returns.
                m_objBusinessLogic.ExportSinglegenericItem(exportArgs);

                m_objBusinessLogic.m_objExpPrg.label_Destination.Text = "Destination : " + exportArgs.Destination;
                // The handler is removed before it is added, which leaves exactly one subscription
                // of it on the progress form.
                m_objBusinessLogic.m_objExpPrg.eStopExport -= m_objExpPrg_eStopExport;
                m_objBusinessLogic.m_objExpPrg.eStopExport += m_objExpPrg_eStopExport;
                // Blocks until the progress form is closed.
                m_objBusinessLogic.m_objExpPrg.ShowDialog();

                #endregion SINGLE EXPORT
            }
            catch (Exception objExp)
            {
                // Failures are only logged, with no alert. The export flag is released here so
                // that later exports can still start.
                m_objLogFile.LogError(CLASS_NAME, "ExportSingleItem", objExp);
                MessageClass.ExportFlag = false;
            }
            finally
            {
                // Only local references are cleared here. The export flag and the business-logic
                // state are left untouched.
                tmpExportType = null;
                tmpExtension = null;
                exportArgs = null;
                objExportOptions = null;
                dRow = null;
                objContactID = null;
                tmpDllName = null;
                tmpdllNamespace = null;
            }
        }


        #endregion "Export Single Item"


        /// <summary>
        /// Starts every watched service whose process is not found by name, then shows the started
        /// alert. Each start goes through MessageClass.Start_StopService with true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        //start_Stop service
        private void startToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string strFunctionName = "startToolStripMenuItem_Click";

            try
            {
                Process[] proc_BatchService;
                Process[] proc_CloudService;
                Process[] proc_NSFService;
                Process[] proc_WatcherService;
                Process[] proc_TextExtractorService;

                proc_BatchService = Process.GetProcessesByName(MessageClass.Batch_Service_Name);
                proc_CloudService = Process.GetProcessesByName(MessageClass.Cloud_Service_Name);
                proc_NSFService = Process.GetProcessesByName(MessageClass.NSF_Service_Name);
                proc_WatcherService = Process.GetProcessesByName(MessageClass.Watcher_Service_Name);
                proc_TextExtractorService = Process.GetProcessesByName(MessageClass.TextExtractor_Service_Name);
                // Returns with the already-running warning when batch, cloud, NSF and watcher
                // processes are all found.
                if (proc_BatchService.Length != 0 && proc_CloudService.Length != 0 && proc_NSFService.Length != 0 && proc_WatcherService.Length != 0)
                {
                    UtilShowAlert(MessageClass.constants.UTIL_MSG_PROCESS_ALREADY_RUNNING, Choice.Ok, IconType.Warning);
                    return;
                }

                // Each service is started only if no process with its name was found above, so
                // services that are already running are not started again.
                if (proc_BatchService.Length == 0)
                    MessageClass.Start_StopService(true, MessageClass.Batch_Service_Name);

                // In mail conversion mode the cloud service is never started.
                if (!Features.IsMailConversionMode && proc_CloudService.Length == 0)
                    MessageClass.Start_StopService(true, MessageClass.Cloud_Service_Name);

                if (proc_NSFService.Length == 0)
                    MessageClass.Start_StopService(true, MessageClass.NSF_Service_Name);
                if (proc_WatcherService.Length == 0)
                    MessageClass.Start_StopService(true, MessageClass.Watcher_Service_Name);

                if (proc_TextExtractorService.Length == 0)
                    MessageClass.Start_StopService(true, MessageClass.TextExtractor_Service_Name);

                // This alert is shown after the start calls whatever they did, since failures only
                // reach the catch block if they throw.
                UtilShowAlert(MessageClass.constants.UTIL_MSG_SERVICE_STARTED, Choice.Ok, IconType.Warning);
            }
            catch (Exception Objex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, Objex);
            }
        }

        /// <summary>
        /// Stops the running services in a fixed order (batch, cloud, NSF, watcher, text extractor)
        /// and asks for confirmation at most once. The first running service triggers the Yes/No
        /// prompt. After a Yes, IsStopped suppresses further prompts. A No at the prompt returns
        /// before anything is stopped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void stopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string strFunctionName = "stopToolStripMenuItem_Click";
            bool IsStopped = false;
            try
            {
                Process[] proc_BatchService;
                Process[] proc_CloudService;
                Process[] proc_NSFService;
                Process[] proc_WatcherService;
                Process[] proc_TextExtractorService;

                proc_BatchService = Process.GetProcessesByName(MessageClass.Batch_Service_Name);
                proc_CloudService = Process.GetProcessesByName(MessageClass.Cloud_Service_Name);
                proc_NSFService = Process.GetProcessesByName(MessageClass.NSF_Service_Name);
                proc_WatcherService = Process.GetProcessesByName(MessageClass.Watcher_Service_Name);
                proc_TextExtractorService = Process.GetProcessesByName(MessageClass.TextExtractor_Service_Name);

                // The batch prompt's No path returns directly. Later services rely on IsStopped to
                // know whether the user has already agreed.
                if (proc_BatchService.Length != 0)
                {
                    if (UtilShowAlert(MessageClass.constants.UTIL_MSG_ARE_YOU_SURE_STOP_SERVICE, Choice.YesNo, IconType.Warning) == DialogResult.Yes)
                    {
                        MessageClass.Start_StopService(false, MessageClass.Batch_Service_Name);
                        IsStopped = true;
                    }
                    else
                        return;
                }

                // In mail conversion mode the cloud service is skipped even when its process is
                // running.
                if (!Features.IsMailConversionMode && proc_CloudService.Length != 0)
                {
                    // A prompt appears here only if no earlier service was running. Otherwise the
                    // earlier Yes covers this stop.
                    if (!IsStopped)
                    {
                        if (UtilShowAlert(MessageClass.constants.UTIL_MSG_ARE_YOU_SURE_STOP_SERVICE, Choice.YesNo, IconType.Warning) == DialogResult.No)
                        {
                            return;
                        }
                    }
                    MessageClass.Start_StopService(false, MessageClass.Cloud_Service_Name);
                    IsStopped = true;
                }

                if (proc_NSFService.Length != 0)
                {
                    if (!IsStopped)
                    {
                        if (UtilShowAlert(MessageClass.constants.UTIL_MSG_ARE_YOU_SURE_STOP_SERVICE, Choice.YesNo, IconType.Warning) == DialogResult.No)
                        {
                            return;
                        }
                    }
                    MessageClass.Start_StopService(false, MessageClass.NSF_Service_Name);
                    IsStopped = true;
                }
                if (proc_WatcherService.Length != 0)
                {
                    if (!IsStopped)
                    {
                        if (UtilShowAlert(MessageClass.constants.UTIL_MSG_ARE_YOU_SURE_STOP_SERVICE, Choice.YesNo, IconType.Warning) == DialogResult.No)
                        {
                            return;
                        }
                    }
                    MessageClass.Start_StopService(false, MessageClass.Watcher_Service_Name);
                    IsStopped = true;
                }

                if (proc_TextExtractorService.Length != 0)
                {
                    if (!IsStopped)
                    {
                        if (UtilShowAlert(MessageClass.constants.UTIL_MSG_ARE_YOU_SURE_STOP_SERVICE, Choice.YesNo, IconType.Warning) == DialogResult.No)
                        {
                            return;
                        }
                    }
                    MessageClass.Start_StopService(false, MessageClass.TextExtractor_Service_Name);
                    IsStopped = true;

                }
                // The process arrays are the snapshot taken before stopping. The stopped alert
                // therefore depends on what was running when the menu was clicked, not on what is
                // running now.
                if (proc_BatchService.Length != 0 || proc_TextExtractorService.Length != 0 || proc_WatcherService.Length != 0 || proc_CloudService.Length != 0 || proc_NSFService.Length != 0)
                {
                    UtilShowAlert(MessageClass.constants.UTIL_MSG_SERVICE_STOPPED, Choice.Ok, IconType.Warning);
                }
            }
            catch (Exception Objex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, Objex);
            }
        }

        #region FUNCTIONS METHODS
        #region TLS EVENTS
        /// <summary>
        /// Opens the case-path dialog only when no case is open. The tree must have no nodes and
        /// the current case name must be empty. Otherwise the user is asked to close the case
        /// first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void toolStripCaseDirSetting_Click(object sender, EventArgs e)
        {
            string strFunctionName = "toolStripCaseDirSetting_Click";
            CasePathInfo objCasePathInfo = null;
            try
            {
                if ((((trvFolder != null) && (trvFolder.Nodes.Count > 0)) ||
                    (!string.IsNullOrEmpty(MessageClass.str_CurrentCaseName))))
                {
                    UtilShowAlert(MessageClass.constants.UTIL_PLEASE_CLOSE_EXISTING_CASE, Choice.Ok, IconType.Warning);
                    return;
                }
                objCasePathInfo = new CasePathInfo(m_objBusinessLogic);
                // The dialog result is not checked, so SetAppPath re-reads the configured paths
                // whether the dialog was confirmed or dismissed.
                objCasePathInfo.ShowDialog();
                //Call for setting the path after changing the configuration
                m_objBusinessLogic.SetAppPath();
            }
            catch (Exception Objex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, Objex);
            }
            finally
            {
                strFunctionName = null;
            }
        }

        /// <summary>
        /// Opens every completed file in the Evidence List tab. The file map comes from the
        /// all-files view, keyed by path with the file type as value. Loading runs on a thread-pool
        /// thread through AddSelectedFilesThread, with the map as its state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void tolStrButton_ViewEvidence_Click(object sender, EventArgs e)
        {
            string strFunctionName = "tolStrButton_ViewEvidence_Click";
            Dictionary<string, string> dicSourceFilesTobeAddedInTreeView = null;
            try
            {
                // A null return would throw at Count and be logged by the catch block.
                dicSourceFilesTobeAddedInTreeView = m_objAllFileData.GetAllCompletedFiles_Dic();
                if (dicSourceFilesTobeAddedInTreeView.Count > 0)
                {
                    LoadSplitter_WithGivenTab(exNavigationPanel_EvidenceList);
                    // The UI switch to the evidence tab happens first on the UI thread. The load
                    // itself is queued, so this handler returns before any file is opened.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(AddSelectedFilesThread), dicSourceFilesTobeAddedInTreeView);
                }
                else
                    UtilShowAlert(MessageClass.constants.UTIL_MSG_NO_FILE_COMPLETED, Choice.Ok, IconType.Warning);
            }
            catch (Exception objExp)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, objExp);
            }
        }

        /// <summary>
        /// Shows the all-files view again through LoadAllFileData. Any exception is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void toolStripButton_ViewMoreFiles_Click(object sender, EventArgs e)
        {
            string strFunctionName = "toolStripButton_ViewMoreFiles_Click";
            try
            {
                LoadAllFileData();
            }
            catch (Exception objExp)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, objExp);
            }
        }

        /// <summary>
        /// Same flow as the evidence handler, but it switches to the Search panel before queuing
        /// the load.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void toolStripSearch_Click(object sender, EventArgs e)
        {
            string strFunctionName = "toolStripSearch_Click";
            Dictionary<string, string> dicSourceFilesTobeAddedInTreeView = null;
            try
            {
                dicSourceFilesTobeAddedInTreeView = m_objAllFileData.GetAllCompletedFiles_Dic();
                if (dicSourceFilesTobeAddedInTreeView.Count > 0)
                {
                    LoadSplitter_WithGivenTab(exNavigationPanel_Search);
                    ThreadPool.QueueUserWorkItem(new WaitCallback(AddSelectedFilesThread), dicSourceFilesTobeAddedInTreeView);
                }
                else
                    UtilShowAlert(MessageClass.constants.UTIL_MSG_NO_FILE_COMPLETED, Choice.Ok, IconType.Warning);
            }
            catch (Exception objExp)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, objExp);
            }
            finally
            {
                // Clearing the local has no effect on the queued work, which holds its own
                // reference to the map.
                dicSourceFilesTobeAddedInTreeView = null;
            }
        }

        /// <summary>
        /// Opens each given file (key is the path, value is the file type) into the tree view,
        /// skipping paths that are already shown. For each new path it creates the first node and
        /// deserializes the reader. After the loop it adds duplicate and deleted count nodes
        /// covering all open files, then raises the all-deserialized event. The navigation bar and
        /// home button are disabled for the duration and re-enabled in finally.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddSelectedFiles(Dictionary<string, string> p_objStrSelectedFileDetails)
        {
            bool IsFilesAdded = false;
            bool IsFileDesrialized = false;
            bool IsShowDeleted = true;
            try
            {
                // ShowDeleted defaults to true when the key is absent. A value that
                // Convert.ToBoolean cannot parse throws, the outer catch skips the whole load, and
                // finally still restores the UI.
                if (ConfigurationManager.AppSettings["ShowDeleted"] != null)
                {
                    IsShowDeleted = Convert.ToBoolean(ConfigurationManager.AppSettings["ShowDeleted"]);
                }
                // The navigation bar is disabled before any file is touched. The finally block
                // re-enables it even when an exception ends the load early.
                EnableOrDisableNavigationBar(exNavigationBar, false);
                if (p_objStrSelectedFileDetails != null && p_objStrSelectedFileDetails.Count > 0)
                {
                    ToolStrip_Status_Outlook_Home();
                    EnableOrDisableToolSrtipButton(toolStripButton_Home, false);
                    foreach (KeyValuePair<string, string> keyValuePair in p_objStrSelectedFileDetails)
                    {
                        try
                        {
                            // Paths already in the tree are skipped, so passing the same map twice
                            // opens each file only once.
                            if (!m_SourceFilesInTreeView.Contains(keyValuePair.Key))
                            {
                                m_strPrevious_SelectedNode = string.Empty;
                                m_Previous_SelectedNode_RecursiveListing = false;
                                m_SourceFilesInTreeView.Add(keyValuePair.Key);
                                // The business logic is given the open-file list again after every
                                // addition, before deserialization starts.
                                m_objBusinessLogic.OpenFilesInTreeView = m_SourceFilesInTreeView;
                                IsFilesAdded = true;
                                // The file type is stored globally just before deserializing, so
                                // each file is read with its own type.
                                MessageClass.str_SelectedFileType = keyValuePair.Value;

                                CreatefirstNode_Deserialize();
                                // A false result means the file did not load. Its path is removed
                                // again so that a later attempt can re-add it.
                                bool p_intStatus = m_objBusinessLogic.DeSerailizeReader(keyValuePair.Key);
                                IsFileDesrialized = true;
                                m_bUpdateAttachNodeCount = true;
                                if (!p_intStatus)
                                {
                                    m_SourceFilesInTreeView.Remove(keyValuePair.Key);
                                }
                                m_AttachmentCountIsinProgress = true;
                            }
                        }
                        catch (Exception objExp)
                        {
                            // A failure in one file is logged, and the loop moves on to the next
                            // entry.
                            m_objLogFile.LogError(CLASS_NAME, "AddSelectedFiles[For Loop]", objExp);
                        }
                    }
                    // IsFileDesrialized is set once DeSerailizeReader returns, whether it returned
                    // true or false. The count nodes are then rebuilt for every file in the tree,
                    // not only the new ones.
                    if (IsFileDesrialized)
                    {
                        // A count of zero adds the node with an empty label, so the node appears
                        // without a number. For example, 3 duplicates give the label "3".
                        if (MailExaminer.Classes.MessageClass.CalculateDuplicate)
                        {
                            int duplicateCount = 0;
                            duplicateCount = m_objBusinessLogic.GetDuplicateMailCount_ViewedFiles(m_SourceFilesInTreeView);
                            if (duplicateCount > 0)
                                AddDuplicateNode(duplicateCount.ToString());
                            else
                                AddDuplicateNode(string.Empty);
                        }
                        if (IsShowDeleted)
                        {
                            int deletedMailCount = 0;
                            deletedMailCount = m_objBusinessLogic.GetDeletedMailCount_ViewedFiles(m_SourceFilesInTreeView);
                            if (deletedMailCount > 0)
                                AddDeletedNode(deletedMailCount.ToString());
                            else
                                AddDeletedNode(string.Empty);
                        }
                        m_strPrevious_SelectedNode = string.Empty;
                        m_Previous_SelectedNode_RecursiveListing = false;
                    }
                    // The event fires when at least one new path was added, even if its
                    // deserialization failed.
                    if (IsFilesAdded)
                        AllFilesDeserializedEvent();
                }
            }
            catch (Exception objExp)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddSelectedFiles", objExp);
            }
            finally
            {
                // The cleanup runs on every exit path, so the loading strip is hidden and the
                // controls are usable again after errors too.
                m_objBusinessLogic_DisableLoadingToolStrip();
                EnableOrDisableNavigationBar(exNavigationBar, true);
                EnableOrDisableToolSrtipButton(toolStripButton_Home, true);
                p_objStrSelectedFileDetails = null;
            }
        }

        /// <summary>
        /// This method is used to get treeview node count
        /// </summary>
        /// <param name="objTreeView"> SysTreeView</param>
        /// <returns> int</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetTreeviewNodeCount(SysTreeView objTreeView)
        {
            // Returns the root node count of a tree. A call from a non-UI thread is redirected
            // through Invoke to this same method, which then reads Nodes.Count on the owning
            // thread. Any exception is logged and 0 is returned.
            string strFunctionName = "GetTreeviewNodeCount";
            int intNodeCount = 0;
            try
            {
                if (objTreeView.InvokeRequired)
                {
                    // The boxed int from Invoke is unboxed here. The nested call on the UI thread
                    // takes the else branch.
                    intNodeCount = (int)objTreeView.Invoke(new Del_TreeViewCount(GetTreeviewNodeCount), new object[] { objTreeView });
                }
                else
                {
                    intNodeCount = objTreeView.Nodes.Count;
                }
            }
            catch (Exception objex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, objex);
            }
            return intNodeCount;
        }

        /// <summary>
        /// Switches the main area from the all-files list to the splitter view with its status
        /// strip. It then selects the given panel and calls the navigation bar click handler with
        /// null arguments, so the same logic runs as for a user click.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void LoadSplitter_WithGivenTab(ExNavigationPanel p_objloadPanel)
        {
            string functionName = "LoadSplitter";
            try
            {
                m_objAllFileData.Visible = false;
                splitContainer1.Visible = true;
                tableLayout_StatusStrip.Visible = true;
                exNavigationBar.SelectedPanel = p_objloadPanel;
                // Null sender and event args are passed, so the handler must not depend on either.
                exNavigationBar_Click(null, null);
            }
            catch (Exception objExp)
            {
                m_objLogFile.LogError(CLASS_NAME, functionName, objExp);
            }
        }
        #endregion TLS EVENTS
        #region UTILITY FUNCTIONS
        /// <summary>
        /// Shows a standard alert titled with the company and product names and returns the user's
        /// choice. Off the UI thread it re-enters itself through Invoke. If the alert throws, the
        /// error is logged and OK is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DialogResult UtilShowAlert(
            string p_strMessage, Choice p_objChoice, IconType p_objIcon)
        {
            string strFunctionName = "UtilShowAlert";
            DialogResult objDR = System.Windows.Forms.DialogResult.OK;
            try
            {
                if (this.InvokeRequired)
                {
                    // UtilShowPopup binds the three-argument overload, which takes this same
                    // parameter set.
                    this.Invoke(new UtilShowPopup(UtilShowAlert), new object[] { p_strMessage, p_objChoice, p_objIcon });
                }
                else
                {
                    objDR = SysUtil.ShowAlert(
                                MessageClass.str_CompanyName,
                                MessageClass.str_ProductName,
                                p_strMessage,
                                p_objChoice,
                                p_objIcon);
                }
            }
            catch (Exception objex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, objex);
            }
            return objDR;
        }

        /// <summary>
        /// Alert variant that can include a link. The IsLinkTypeAlertMsg flag picks between the
        /// plain alert and the alert with link text and value. Errors are logged, and the initial
        /// OK is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DialogResult UtilShowAlert(
            string p_strMessage, Choice p_objChoice, IconType p_objIcon, string LinkText, string LinkValue, bool IsLinkTypeAlertMsg)
        {
            string strFunctionName = "UtilShowAlert";
            DialogResult objDR = System.Windows.Forms.DialogResult.OK;
            try
            {
                if (this.InvokeRequired)
                {
                    // Only message, choice and icon are passed on, so the UtilShowPopup delegate
                    // invokes the three-argument UtilShowAlert on the UI thread.
                    this.Invoke(new UtilShowPopup(UtilShowAlert), new object[] { p_strMessage, p_objChoice, p_objIcon });
                }
                else if (!IsLinkTypeAlertMsg)
                {
                    // For a non-link alert, LinkText and LinkValue are ignored.
                    objDR = SysUtil.ShowAlert(
                           MessageClass.str_CompanyName,
                           MessageClass.str_ProductName,
                           p_strMessage,
                           p_objChoice,
                           p_objIcon);
                }
                else
                {
                    objDR = SysUtil.ShowAlert(
                                MessageClass.str_CompanyName,
                                MessageClass.str_ProductName,
                                p_strMessage,
                                LinkText,
                                LinkValue,
                                p_objChoice,
                                p_objIcon);
                }
            }
            catch (Exception objex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, objex);
            }
            return objDR;
        }
        /// <summary>
        /// Same thread handling as UtilShowAlert, but the dialog comes from SysUtil.ShowLongAlert.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DialogResult UtilShowLongAlert(
            string p_strMessage, Choice p_objChoice, IconType p_objIcon)
        {
            string strFunctionName = "UtilShowLongAlert";
            DialogResult objDR = System.Windows.Forms.DialogResult.OK;
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new UtilShowPopup(UtilShowLongAlert), new object[] { p_strMessage, p_objChoice, p_objIcon });
                }
                else
                {

                    objDR = SysUtil.ShowLongAlert(
                        MessageClass.str_CompanyName,
                        MessageClass.str_ProductName,
                        p_strMessage,
                        p_objChoice,
                        p_objIcon);
                }
            }
            catch (Exception objex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, objex);
            }
            return objDR;
        }

        #endregion UTILITY FUNCTIONS
        #endregion FUNCTIONS METHODS

        /// <summary>
        /// Builds the names of mail grid columns to hide. Fifteen columns are always included, and
        /// the rest depend on global flags. For example, in the evidence list context with
        /// duplicate and MD5 calculation both on, the list holds exactly those 15. With both off
        /// and another context, it holds 19. On an exception, the entries added so far are
        /// returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<string> GetMailColumnsToHide()
        {
            List<string> lstcols = new List<string>();
            try
            {
                lstcols.Add(Mail_DataStore.MailsDTCols.ISATTACHMENT);
                lstcols.Add(Mail_DataStore.MailsDTCols.ISDUPLICATE);
                // The duplicate count column stays visible only when duplicate calculation is on.
                if (!MessageClass.CalculateDuplicate)
                    lstcols.Add(Mail_DataStore.MailsDTCols.DUPLICATE);

                lstcols.Add(Mail_DataStore.MailsDTCols.ISPRIVILEGE);
                lstcols.Add(Mail_DataStore.MailsDTCols.COMMENTS);
                lstcols.Add(Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID);
                lstcols.Add(Mail_DataStore.MailsDTCols.CONVERSATION_SUBJECT);
                lstcols.Add(Mail_DataStore.MailsDTCols.CONVERSATION_DATETIME);
                lstcols.Add(Mail_DataStore.MailsDTCols.READER_ID);
                lstcols.Add(Mail_DataStore.MailsDTCols.REVIEW_STATUS);
                lstcols.Add(Mail_DataStore.MailsDTCols.ISDELETED);
                lstcols.Add(Mail_DataStore.MailsDTCols.ISUNREAD);
                lstcols.Add(Mail_DataStore.MailsDTCols.FILEPATH);
                lstcols.Add(Mail_DataStore.MailsDTCols.IMPORTANCE);
                lstcols.Add(Mail_DataStore.MailsDTCols.FOLDERPATH);
                lstcols.Add(Mail_DataStore.MailsDTCols.READER_MD5);
                // Sent and received columns are hidden everywhere except the evidence list
                // context.
                if (MailExaminer.Classes.MessageClass.m_strCurrentContext != "exNavigationPanel_EvidenceList")
                {
                    lstcols.Add(Mail_DataStore.MailsDTCols.SENT);
                    lstcols.Add(Mail_DataStore.MailsDTCols.RECEIVED);
                }
                if (!MailExaminer.Classes.MessageClass.CalculateMd5Value)
                {
                    lstcols.Add(Mail_DataStore.MailsDTCols.MD5);
                }
            }
            catch (Exception objEx)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetMailColumnsToHide", objEx);
            }
            // The list is returned even after an exception, so callers always get a non-null list.
            return lstcols;
        }
    }
}
