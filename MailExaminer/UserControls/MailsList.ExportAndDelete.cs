/*
 * Handles the mail list's export, send-for-review and single-item delete actions, plus helpers
 * that set the header check box and refresh or style the grid. Export reads the options dialog and
 * has the business logic build a writer. It then groups the chosen mail IDs by folder into a
 * dictionary shared through m_objBusinessLogic, starts backgroundWorker_ExportMail and shows a
 * modal progress form whose stop event ends the export. Deletion removes one mail from the flat
 * grid or the conversation view, updates counts, the case log and bookmarks, and then closes the
 * delete progress form. Several UI-touching methods re-run themselves on the UI thread through
 * Invoke, and many catch their own errors and log them.
 */
using System;
using Table_Column = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

//MailExaminerClasses
using MailExaminer.Classes;
using MailExaminer.Forms;

//PrinoVex 
using SysFramework.Tools;
using PrinoVex.ISearch;
using SysFramework.Widgets.SysMessagingPreviewList.TabControls;

//TORTEZA
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer.SysWriterCommon;
using TORTEZA.MailExaminerCommon;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;

using Logger;
using SYSLocalLibrary;
using System.ServiceModel;
using MailXaminerCommonUtility;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms.DataVisualization.Charting;

namespace MailExaminer.UserControls
{
    public partial class MailsList : UserControl
    {
        #region EnableHeaderCheckBox
        /// <summary>
        /// This function is used to EnableOrDisableHeaderCheckBox's
        /// </summary>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void EnableHeaderCheckBox()
        {
            try
            {
                // May be called from a worker thread. When it is, the method re-enters itself
                // through Invoke so that ckBox is only changed on the thread that owns the
                // control.
                if (this.InvokeRequired)
                {
                    this.Invoke(new EnableOrDisableControl(EnableHeaderCheckBox));
                }
                else
                {
                    ckBox.Enabled = true;
                }

            }
            catch (Exception ex)
            {
                // A failed Invoke or property set is logged here and not passed to the caller.
                m_objLogFile.LogError(CLASS_NAME, "EnableHeaderCheckBox", ex);
            }
        }
        #endregion EnableHeaderCheckBox

        #region EnableOrDisableHeaderCheckBoxOfConversationView
        /// <summary>
        /// This function is used to EnableOrDisableHeaderCheckBoxOfConversationView
        /// </summary>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void EnableOrDisableHeaderCheckBoxOfConversationView(bool Enable)
        {
            try
            {
                // Only forwards the flag to the conversation view. Unlike the pass-through methods
                // below it, this one catches and logs any error.
                this.m_objConversationView.EnableOrDisableHeaderCheckBox(Enable);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "EnableHeaderCheckBox", ex);
            }
        }
        #endregion EnableOrDisableHeaderCheckBoxOfConversationView

        #region CheckHeaderCheckBoxOfConversationView

        /// <summary>
        /// This function is used to CheckHeaderCheckBoxOfConversationView
        /// </summary>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CheckHeaderCheckBoxOfConversationView()
        {
            // There is no try/catch here, so any exception from the conversation view reaches the
            // caller. This includes a NullReferenceException when m_objConversationView has not
            // been set.
            this.m_objConversationView.CheckHeaderCheckBox();
        }

        #endregion CheckHeaderCheckBoxOfConversationView        

        #region CheckHeaderCheckBoxOnlyOfConversationView

        /// <summary>
        /// This function is used to CheckHeaderCheckBoxOnlyOfConversationView
        /// </summary>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CheckHeaderCheckBoxOnlyOfConversationView()
        {
            // Pass-through to the conversation view. As with the methods around it, exceptions are
            // not caught here.
            this.m_objConversationView.CheckHeaderCheckBoxOnly();
        }

        #endregion CheckHeaderCheckBoxOnlyOfConversationView

        #region UnCheckHeaderCheckBoxOnlyOfConversationView
        /// <summary>
        /// This function is used to UnCheckHeaderCheckBoxOnlyOfConversationView
        /// </summary>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UnCheckHeaderCheckBoxOnlyOfConversationView()
        {
            // Pass-through to the conversation view. Errors propagate to the caller.
            this.m_objConversationView.UnCheckHeaderCheckBoxOnly();
        }
        #endregion UnCheckHeaderCheckBoxOnlyOfConversationView

        #region UnCheckHeaderCheckBoxOfConversationView

        /// <summary>
        /// This function is used to UnCheckHeaderCheckBoxOfConversationView
        /// </summary>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UnCheckHeaderCheckBoxOfConversationView()
        {
            // Pass-through to the conversation view. Errors propagate to the caller.
            this.m_objConversationView.UnCheckHeaderCheckBox();
        }

        #endregion UnCheckHeaderCheckBoxOfConversationView

        #region Export and Delete

        #region objMailControl_GetSelectedAttachmentData
        /// <summary>
        /// This function is used to GetSelectedAttachmentData
        /// </summary>
        /// <param name="SelectedAttachmentTag"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] objMailControl_EventGetSelectedAttachmentData(object SelectedAttachmentTag)
        {
            // Stays null for an embedded attachment and for any failure, so the caller gets null
            // in both cases.
            byte[] abtr_Attachment = null;
            try
            {

                // A null tag is turned into an exception so it goes through the same logging path
                // as a bad cast and ends with a null return.
                if (SelectedAttachmentTag == null)
                {
                    throw new Exception("Attachment tag is null.");
                }

                // The tag must be a TORTEZA.SysMessagingItems.Attachment. Any other type throws
                // InvalidCastException, which is logged the same way.
                TORTEZA.SysMessagingItems.Attachment objAttachment = (TORTEZA.SysMessagingItems.Attachment)SelectedAttachmentTag;
                if (objAttachment == null)
                {
                    throw new Exception("Attahcment object is null.");
                }


                if (objAttachment != null)
                {
                    // Embedded attachments return null straight away and nothing is logged. The
                    // caller cannot tell this case from a logged failure by the return value
                    // alone.
                    if (objAttachment.IsEmbeded == false)
                    {
                        // AsArray supplies the attachment content as the byte array handed back to
                        // the caller.
                        abtr_Attachment = objAttachment.AsArray;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "objMailControl_GetSelectedAttachmentData", ex);
            }
            // Reached on success and after a logged exception. In the second case the value is
            // still null.
            return abtr_Attachment;
        }
        #endregion objMailControl_GetSelectedAttachmentData

        #region f_forwardMenuItem_DropDownItemClicked
        /// <summary>
        /// Forwards the selected mail items to exporting
        /// The logic in this sub routine must be done in another thread
        /// async should be used to keep UI active and notify progress regularly for a large no of mail items selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void f_forwardMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {            
            // Starts as SharedLocation. A menu text that matches none of the three constants is
            // therefore sent as a shared-location review, once mail settings exist.
            MessageClass.ReviewType p_eReviewType = MessageClass.ReviewType.SharedLocation;
            try
            {
                string clickedMenuItemText = e.ClickedItem.Text;
                // The choice is made by comparing the clicked item's displayed text, so these
                // constants must match the menu text exactly. Smart review is the only choice that
                // skips the mail-settings check below.
                if (clickedMenuItemText == MessageClass.constants.ContextMenuClassConstants.smartReview)
                    p_eReviewType = MessageClass.ReviewType.SmartReview;
                else
                {
                    // Review by mail and review by shared location both need mail settings.
                    // Without them an error alert is shown and nothing is sent.
                    if (!m_objBusinessLogic.MailSettingsEntered())
                    {
                        SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_MAIL_ENTER_SETTING, Choice.OK, IconType.ERROR);
                        return;
                    }
                    
                    // Reached only when mail settings are present. It picks the review channel
                    // from the same text comparison.
                    if (clickedMenuItemText == MessageClass.constants.ContextMenuClassConstants.sendForReviewViaMail)
                        p_eReviewType = MessageClass.ReviewType.Mail;
                    else if (clickedMenuItemText == MessageClass.constants.ContextMenuClassConstants.sendForReview_SharedLoc)
                        p_eReviewType = MessageClass.ReviewType.SharedLocation;
                }

                // Only the one row returned by getSelectedRowFrmGrid is sent, together with the
                // grid's cached source table.
                m_objBusinessLogic.SendForReview(p_eReviewType, getSelectedRowFrmGrid(), dataGridView_MailItems.m_dtCacheSource);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "f_forwardMenuItem_DropDownItemClicked", ex);
            }
        }
        #endregion

        #region getSelectedRowFrmGrid
        /// <summary>
        ///  This function is used to getSelectedRowFrmGrid
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataRow getSelectedRowFrmGrid()
        {
            DataRow selectedRow = null;
            // This call is made before the try block, so an exception thrown inside
            // GetCurrentlySelectedRow is not caught by this method.
            ArrayList SeletedRow = GetCurrentlySelectedRow();
            string methodName = "MarkGivenMailAsPrivilege";
            try
            {
                // A null or empty selection leaves selectedRow null, and null is returned.
                if (SeletedRow != null && SeletedRow.Count > 0)
                {
                    // Each pass overwrites selectedRow, so with several selected rows the last one
                    // in the list wins. An element that is not a DataRow makes the foreach cast
                    // throw InvalidCastException. That error is logged, and the row assigned
                    // before it is returned.
                    foreach (DataRow row in SeletedRow)
                    {
                        selectedRow = row;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, methodName, ex);
            }
            finally
            {
                methodName = null;
            }
            // Returns the last selected row, or null.
            return selectedRow;

        }
        #endregion getSelectedRowFrmGrid

        #region Exporting Mails

        #region f_exportMenuItem_Click
        /// <summary>
        /// Exports the selected mail items to printing
        /// The logic in this sub routine must be run in another thread
        /// Async should be used to keep UI active and notify progress regularly for a large no of mail items selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void f_exportMenuItem_Click(object sender, EventArgs e)
        {
            string m_strSelectedExportType = string.Empty;
            string m_strExtension = string.Empty;
            MailXaminerCommonUtility.ExportArguments exportArguments = null;
            MailExaminer.Forms.ExportOptions objExpOp = null;

            try
            {
                // ExportFlag blocks a second export while one is open. It is set before the
                // options dialog, and on this path it is cleared again when that dialog is
                // canceled or no writer dll is found.
                if (MessageClass.ExportFlag)
                    return;

                MessageClass.ExportFlag = true;
                // The export report table is emptied and given its columns before the dialog
                // opens, so each export builds its report from scratch.
                m_objBusinessLogic.ClearRowsOfExportReportDT();
                m_objBusinessLogic.AddColumnsToExportReportDataTable();

                objExpOp = new MailExaminer.Forms.ExportOptions(m_objBusinessLogic, m_font, false);
                // ShowDialog blocks until the options form closes. The form's public fields then
                // hold the chosen type, destination, naming, merge and option settings read below.
                objExpOp.ShowDialog();
                if (objExpOp.Canceled)
                {
                    MessageClass.ExportFlag = false;
                    return;
                }

                m_strSelectedExportType = objExpOp.m_strSelectedExportType;
                // The chosen type is also stored in MessageClass.str_SelectedDestFileType, which
                // is the value passed to the writer lookup that follows.
                MessageClass.str_SelectedDestFileType = m_strSelectedExportType;
                m_strExtension = m_objBusinessLogic.GetSelectedExportTypeExtension(m_strSelectedExportType);

                string canCreateSingle;
                bool bUserControl; string cat = null;
                // Looks up the writer dll name for the chosen type in the writer XML. It also
                // fills the category and two further out values.
                string dllName = m_objBusinessLogic.GetDllNameAndCategoryForWriterFromXmlFile(MessageClass.str_SelectedDestFileType, out canCreateSingle, out cat, out bUserControl);

                string dllPath=null;
                // A writer is prepared when the export option is non-zero, when the type name
                // contains CSV, or when a dll name was found. Otherwise the error is logged, the
                // user is told the file could not be opened, and ExportFlag is cleared.
                if( Convert.ToInt32(objExpOp.m_ExportOptionSelected)!=0 || objExpOp.m_strSelectedExportType.ToUpper().Contains("CSV") || !string.IsNullOrEmpty(dllName))
                {
                    // Appends the extension only when it is missing. For example, both "Writer"
                    // and "Writer.dll" become "Writer.dll" under str_DynamicDllsPath.
                    if (!dllName.ToLower().EndsWith(".dll"))
                        dllName += ".dll";
                    dllPath = MessageClass.str_DynamicDllsPath + "\\" + dllName;
				    var createWriterParams = new CreateWriterParams();

                    // With this option set, a top folder is created under the chosen destination.
                    // Its path replaces m_strDestPath, so the export arguments built later also
                    // point into that folder.
                    if (objExpOp.CreatePrinoVexFolder)
                    {
                        createWriterParams.p_strPath  = m_objBusinessLogic.CreatePrinovexTopFolder(objExpOp.m_strDestPath);
                        objExpOp.m_strDestPath = createWriterParams.p_strPath;
                    }
                    else
                        createWriterParams.p_strPath  = objExpOp.m_strDestPath;
                    
                    // Skips creating a writer only when the type is "EML" and the export option is
                    // non-zero. For example, EML with option 0 builds a writer, and PST with any
                    // option builds one.
                    if ((Convert.ToInt32(objExpOp.m_ExportOptionSelected) == 0 && objExpOp.m_strSelectedExportType.ToUpper().Contains("CSV") == false) || m_strSelectedExportType != "EML")
                    {
                        object[] constructorArgs = new object[1];
                        // PST output is a single file. The PST file name is appended to the
                        // destination, the writer sub type is reset to its default, a license file
                        // path beside the executing assembly is supplied, and trailing backslashes
                        // are trimmed from the result.
                        if (objExpOp.m_strSelectedExportType == "PST")
                        {
                            createWriterParams.p_strPath = Path.Combine(createWriterParams.p_strPath, MessageClass.FileName_PST);
                            createWriterParams.objWriterSubTypes = default(WriterSubTypes);
                            createWriterParams.Lic_FilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + MessageClass.LicenseFile_Aspose;
                            createWriterParams.p_strPath = createWriterParams.p_strPath.TrimEnd('\\');
                        }

                        // The writer is constructed with one argument: the filled
                        // CreateWriterParams object.
                        constructorArgs[0] = createWriterParams;

                        // Creates the writer instance from dllPath, using the writer XML path, the
                        // category, the current case ID and the constructor arguments.
                        m_objBusinessLogic.CreateInstance(objExpOp.m_strSelectedExportType, dllPath, MessageClass.str_WriterXmlFilePath, cat, MessageClass.i_CurrentCaseID, constructorArgs, "");
                    }

                }
                else
                {
                    // No writer could be prepared. Clearing ExportFlag here lets the user start a
                    // new export.
                    m_objLogFile.LogError(CLASS_NAME, "f_exportMenuItem_Click", "Unable to retrieve dllName");
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_ERROR_OPENING_FILE, Choice.OK, IconType.ERROR);
                    MessageClass.ExportFlag = false;
                    return;
                }
                
                // The per-folder dictionary is shared through the business logic. Clearing it
                // first stops IDs from a previous export from being exported again.
                m_objBusinessLogic.m_dicExpSingleMail.Clear();
                string strCompmailID = string.Empty;
                DataRow[] lstRowFound = null;

                // In the flat grid every selected row is queued. In conversation view only the
                // single currently selected item is queued.
                if (!IsConversationViewAdded())
                {
                    foreach (DataGridViewRow dgr in dataGridView_MailItems.SelectedRows)
                    {
                        // Each selected grid row gives its complete mail ID, which
                        // AddEntryToExportDict files under its folder.
                        strCompmailID = Convert.ToString(dgr.Cells[MailExaminer.Classes.Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID].Value);
                        AddEntryToExportDict(strCompmailID);
                    }
                }
                else
                {
                    object currentlySelectedItem = m_objConversationView.GetCurrentlySelectedItem();
                    // Outside the evidence list, the selected item is first looked up in the
                    // cached table. If no row matches, or the cache is empty, nothing is queued
                    // from conversation view.
                    if (MessageClass.m_strCurrentContext != "exNavigationPanel_EvidenceList")
                    {
                        if (dataGridView_MailItems.m_dtCacheSource != null && dataGridView_MailItems.m_dtCacheSource.Rows.Count > 0)
                        {
                            // Single quotes are doubled so that an ID such as a'b becomes a''b
                            // inside the DataTable.Select filter string and cannot end the literal
                            // early.
                            lstRowFound = dataGridView_MailItems.m_dtCacheSource.Select(Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID + " = '" + currentlySelectedItem.ToString().Replace("'", "''") + "'");
                            if (lstRowFound != null && lstRowFound.Length > 0)
                            {
                                strCompmailID = Convert.ToString(lstRowFound[0][MailExaminer.Classes.Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID]);
                                AddEntryToExportDict(strCompmailID);
                            }
                        }
                    }
                    else if (MessageClass.m_strCurrentContext == "exNavigationPanel_EvidenceList")
                    {
                        // In the evidence list the selected item is queued directly, without
                        // checking the cache.
                        strCompmailID = Convert.ToString(currentlySelectedItem);
                        AddEntryToExportDict(strCompmailID);
                    }
                }

                // Collects every setting the background export needs into one object, which
                // RunWorkerAsync passes to the worker.
                exportArguments = new MailXaminerCommonUtility.ExportArguments();

                exportArguments.ExportType = m_strSelectedExportType;
                exportArguments.Destination = objExpOp.m_strDestPath;
                exportArguments.Extension = m_strExtension;
                exportArguments.MergeExportedFiles = objExpOp.MergeExportedFiles;
                exportArguments.NamingConvention = objExpOp.m_strNamingConvention;
                exportArguments.MaintainFolderHierarchy = objExpOp.MaintainFolderHirarchy;
                exportArguments.CreatePrinoVexFolder = objExpOp.CreatePrinoVexFolder;
                // Temporary files go into the folder named by m_TodaysDateFolderName under the
                // application destination path. TrimEnd stops a doubled separator, so "C:\Out\"
                // and folder "X" give "C:\Out\X".
                exportArguments.TempStoragePath = MessageClass.str_AppDestinationPath.TrimEnd('\\') + "\\" + m_objBusinessLogic.m_TodaysDateFolderName;
                exportArguments.ExportItem = "mails";
                exportArguments.ExportOption = objExpOp.m_ExportOptionSelected.ToString();
                exportArguments.PdfPageDetails = objExpOp.PDFPageInfo;
                exportArguments.ExportType = objExpOp.m_strSelectedExportType;

                // For CSV types, or for any option other than "Message", the destination becomes
                // one new file inside the destination folder, named by GetNewFileName from
                // MessageClass.CsvFileName. ExportType is then kept only for CSV and set to null
                // otherwise.
                if (exportArguments.ExportType.ToUpper().Contains("CSV") || exportArguments.ExportOption != "Message")
                {
                    exportArguments.Destination = objExpOp.m_strDestPath + "\\" +
                        m_objBusinessLogic.GetNewFileName(objExpOp.m_strDestPath + "\\" + MessageClass.CsvFileName);
                    if (!exportArguments.ExportType.ToUpper().Contains("CSV"))
                        exportArguments.ExportType = null;
                }
                else
                {
                    // With the "Message" option and a non-CSV type, the export goes to the
                    // destination folder under the chosen type.
                    exportArguments.ExportType = objExpOp.m_strSelectedExportType;
                    exportArguments.Destination = objExpOp.m_strDestPath;
                }

                // A null ExportType (the non-CSV report options) always gets the export captions.
                // Only a type containing "PRINT", in any case, gets the print captions and the
                // print stop message.
                if (exportArguments.ExportType != null && exportArguments.ExportType.ToUpper().Contains("Print".ToUpper()))
                {
                    // The progress form is stored on the business logic, where SetExportStatus and
                    // the stop handler find it later.
                    m_objBusinessLogic.m_objExpPrg = new ExportProgress(m_objLocalLibrary, m_objCommonFont, m_objBusinessLogic, MailExaminer.Classes.MessageClass.LocaleManager.GetString("PRINTPROGRESS_CAPTION_FORMHEADER", MessageClass.str_SelectedLanguage), MailExaminer.Classes.MessageClass.LocaleManager.GetString("PRINTPROGRESS_LABEL_EXPORTLABEL", MessageClass.str_SelectedLanguage));
                    m_objBusinessLogic.m_objExpPrg.StopMessage = MessageClass.constants.PRINT_STOP_EXPORT_MESSAGE;
                }
                else
                {
                    m_objBusinessLogic.m_objExpPrg = new ExportProgress(m_objLocalLibrary, m_objCommonFont, m_objBusinessLogic, MailExaminer.Classes.MessageClass.LocaleManager.GetString("EXPORTPROGRESS_CAPTION_FORMHEADER", MessageClass.str_SelectedLanguage), MailExaminer.Classes.MessageClass.LocaleManager.GetString("EXPORTPROGRESS_LABEL_EXPORT_COUNT", MessageClass.str_SelectedLanguage));
                    m_objBusinessLogic.m_objExpPrg.StopMessage = MessageClass.constants.EXPORT_STOP_EXPORT_MESSAGE;
                }

                // The worker starts before the progress form is shown. ShowDialog below then
                // blocks this handler until the form closes, while the worker runs.
                backgroundWorker_ExportMail.RunWorkerAsync(exportArguments);
                m_objBusinessLogic.m_objExpPrg.label_Destination.Text = "Destination : " + exportArguments.Destination;

                // Removing the handler before adding it keeps a single subscription of
                // m_objExpPrg_eStopExport, even if the same handler was attached earlier.
                m_objBusinessLogic.m_objExpPrg.eStopExport -= m_objExpPrg_eStopExport;
                m_objBusinessLogic.m_objExpPrg.eStopExport += m_objExpPrg_eStopExport;
                // Modal wait. It returns when the export finishes or the stop handler closes the
                // form.
                m_objBusinessLogic.m_objExpPrg.ShowDialog();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "f_exportMenuItem_Click", ex);
            }
        }
        #endregion f_exportMenuItem_Click

        #region AddEntryToExportDict
        /// <summary>
        /// Adds the mail id to corresponding key value Pair of folders
        /// </summary>
        /// <param name="p_CompMailId"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddEntryToExportDict(string p_CompMailId)
        {
            string methodName = "AddEntryToExportDict";
            string strFolderID = string.Empty;
            TORTEZA.SysMessagingItems.MailID objMailId = null;
            try
            {
                MailXaminerCommonUtility.ExportValue objValue = null;
                // The ID string is parsed once for the MailID object stored in the list, and again
                // to read its folder's unique ID, which becomes the dictionary key.
                objMailId = (TORTEZA.SysMessagingItems.MailID)TORTEZA.SysMessagingItems.MailID.GetMailIDObject(p_CompMailId);
                strFolderID = TORTEZA.SysMessagingItems.MailID.GetMailIDObject(p_CompMailId).m_objFolderID.GetUniqueFolderID();
                // Mails are grouped by folder. For IDs A and B in folder F and C in folder G, the
                // dictionary ends with F → [A, B] and G → [C]. Each ExportValue carries the
                // current case ID, the folder ID and type MAIL. Duplicate IDs are not checked for,
                // so an ID passed twice appears twice in its list.
                if (m_objBusinessLogic.m_dicExpSingleMail.ContainsKey(strFolderID))
                {
                    objValue = m_objBusinessLogic.m_dicExpSingleMail[strFolderID];
                    objValue.MailIdList.Add(objMailId);
                }
                else
                {
                    objValue = new MailXaminerCommonUtility.ExportValue();
                    objValue.CaseId = MessageClass.i_CurrentCaseID;
                    objValue.FolderID = objMailId.m_objFolderID;
                    objValue.MailIdList = new ArrayList();
                    objValue.ExportType = exportType.MAIL;
                    objValue.MailIdList.Add(objMailId);
                    m_objBusinessLogic.m_dicExpSingleMail.Add(strFolderID, objValue);
                }
            }
            catch (Exception ex)
            {
                // An ID that cannot be parsed is logged and skipped. The caller's loop goes on
                // with the remaining IDs.
                m_objLogFile.LogError(CLASS_NAME, methodName, ex);
            }
            finally
            {
                methodName = null;
                strFolderID = null;
                objMailId = null;
            }
        }
        #endregion AddEntryToExportDict

        #region eExportStatus
        /// <summary>
        /// This function is used to eExportStatus
        /// </summary>
        /// <param name="p_objWriterExpInfo"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objBusinessLogic_eExportStatus(WriterExportInfo p_objWriterExpInfo)
        {
            try
            {
                // Invoke is called without an InvokeRequired check. When the event is raised on
                // the UI thread, Invoke simply runs the delegate there, so the status is always
                // applied on the UI thread.
                this.Invoke(new ExportStatus(SetExportStatus), new object[] { p_objWriterExpInfo });
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objBusinessLogic_eExportStatus", ex);
            }
        }

        #endregion eExportStatus

        #region SetExportStatus
        /// <summary>
        /// This function is used to SetExportStatus
        /// </summary>
        /// <param name="p_objWriterExpInfo"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetExportStatus(WriterExportInfo p_objWriterExpInfo)
        {
            try
            {
                // Updates are skipped while no progress form has been created.
                if (m_objBusinessLogic.m_objExpPrg != null)
                {
                    m_objBusinessLogic.m_objExpPrg.SetExpStatus(p_objWriterExpInfo);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetExportStatus", ex);
            }
        }
        #endregion SetExportStatus

        #region m_objBusinessLogic_eForwardExportComplete
        /// <summary>
        /// This function is used to m_objBusinessLogic_eForwardExportComplete
        /// </summary>
        /// <param name="p_objWriterExpInfo"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objBusinessLogic_eForwardExportComplete(WriterExportInfo p_objWriterExpInfo)
        {
            try
            {
                // Signals m_objManresetEvt so that a thread waiting on that event can continue
                // once the forward export completes.
                m_objManresetEvt.Set();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objBusinessLogic_eForwardExportComplete", ex);
            }
        }

        #endregion m_objBusinessLogic_eForwardExportComplete

        #region m_objExpPrg_eStopExport
        /// <summary>
        /// This function is used to m_objExpPrg_eStopExport
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objExpPrg_eStopExport()
        {
            try
            {
                // The business logic is told to stop before the form is touched. ManuallyStopped
                // is set before Close, so it is already true while the form closes, and Dispose
                // then releases the form.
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
        }

        #endregion m_objExpPrg_eStopExport

        #endregion

        #region Deletion Mails

        #region f_deleteMenuItem_Click
        /// <summary>
        /// Deletes the selected mail item.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void f_deleteMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Asks for confirmation first. An answer of No returns without deleting anything.
                if (DialogResult.No == SysUtil.ShowAlert(MailExaminer.Classes.MessageClass.str_CompanyName, MailExaminer.Classes.MessageClass.str_ProductName,
                                                        MessageClass.constants.UTIL_MSG_DELETE_CURRENT_ITEM,
                                                        Choice.YESNO,
                                                        IconType.WARNING)
                    )
                {
                    return;
                }

                    // Deletion is queued to a thread pool thread, which hands the work to the UI
                    // thread, while this thread shows the modal progress dialog. DeleteSingleItem
                    // closes that dialog whether it succeeds or throws.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(DeleteSingleItem), null);
                    // Invoke from the pool thread posts to this UI thread, which is still inside
                    // this handler. The deletion therefore runs only once ShowDialog starts
                    // pumping messages, and this call returns when the deletion closes the form.
                    ShowProgressDialog(m_objDeleteProgress);
               
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "f_deleteMenuItem_Click", ex);
            }
        }

        #endregion

        /// <summary>
        /// Show progress delegate
        /// </summary>
        /// <param name="p_Progress"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowProgressDialog(Progress p_Progress)
        {
            try
            {
                // When called off the UI thread, the method re-enters itself through Invoke, so
                // the modal dialog is always owned by the UI thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new ShowProgressDialogDelegate(ShowProgressDialog), new object[] { p_Progress });
                }
                else
                {
                    // Blocks until the dialog is closed elsewhere, for example by
                    // CloseProgressForm.
                    p_Progress.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ShowProgressDialog", ex);
            }
        }


        /// <summary>
        /// This function is used to GetTotalRowsCount
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int GetTotalRowsCount()
        {
            int RowsCount = 0;
            try
            {
                if (this.InvokeRequired)
                {
                    // Invoke returns the UI-thread call's result as an object, which is unboxed
                    // back to int. On any error the method returns 0.
                    RowsCount = (int)this.Invoke(new GetTotalRowsCountDelegate(GetTotalRowsCount));
                }
                else
                {
                    // DataGridView.Rows.Count also counts the new-row placeholder when the grid
                    // allows adding rows.
                    RowsCount = dataGridView_MailItems.Rows.Count;
                }
            }

            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetTotalRowsCount", ex);
            }
            return RowsCount;
        }

        #region DeleteSingleItem
        /// <summary>
        /// Delets the Selected Items 
        /// </summary>
        /// <param name="deleteState"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteSingleItem(object State)
        {

            string strMailId = string.Empty;
            string Filepath = string.Empty;
            string Subject = string.Empty;
            string FolderPath = string.Empty;
            string strEvidenceId = string.Empty;
            string strLog = string.Empty;
            DataRow[] dr = null;
            Dictionary<string, List<string>> DictDeletedMails = null;
            Progress.ProgressDetails p_Progress = null;
            try
            {
                // When called from the thread pool, the method re-invokes itself on the UI thread
                // and returns. All grid and cache changes below therefore run on the thread that
                // owns the controls.
                if (this.InvokeRequired)
                {
                    this.Invoke(new WaitCallback(DeleteSingleItem), new object[] { State });
                    return;
                }
                // Maps an evidence ID to the mail IDs deleted from it. Each call adds exactly one
                // mail, in one branch or the other, and the map is what UpdateBookmarks_DB takes.
                DictDeletedMails = new Dictionary<string, List<string>>();
                if (!IsConversationViewAdded())
                {
                    // Only the first selected row is deleted, even when several rows are selected.
                    DataGridViewSelectedRowCollection SelectedRows = dataGridView_MailItems.SelectedRows;
                    if (SelectedRows != null && SelectedRows.Count > 0)
                    {
                        DataGridViewRow row1 = SelectedRows[0];
                        strMailId = Convert.ToString(row1.Cells[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID].Value);
                        Subject = Convert.ToString(row1.Cells[Mail_DataStore.MailsDTCols.SUBJECT].Value);
                        FolderPath = Convert.ToString(row1.Cells[Mail_DataStore.MailsDTCols.FOLDERPATH].Value);
                        // The READER_MD5 value serves as the evidence ID. It finds the source file
                        // path for the log line and keys the bookmark map and the tree-count
                        // event.
                        strEvidenceId = Convert.ToString(row1.Cells[Mail_DataStore.MailsDTCols.READER_MD5].Value);
                        Filepath = m_objBusinessLogic.GetSourceFilePathFromMd5(strEvidenceId);

                        // The same quote doubling as in export keeps IDs containing single quotes
                        // valid in the filter.
                        DataRow[] RowsToBeDeleted = dataGridView_MailItems.m_dtCacheSource.Select(Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID + "='" + strMailId.Replace("'", "''") + "'");

                        if (DictDeletedMails.ContainsKey(strEvidenceId))
                        {
                            DictDeletedMails[strEvidenceId].Add(strMailId);
                        }
                        else
                        {
                            DictDeletedMails.Add(strEvidenceId, new List<string>());
                            DictDeletedMails[strEvidenceId].Add(strMailId);
                        }
                        // Indexing [0] assumes the cache holds a row for this ID. An empty result
                        // throws IndexOutOfRangeException, which the catch logs before closing the
                        // progress form.
                        dataGridView_MailItems.m_dtCacheSource.Rows.Remove(RowsToBeDeleted[0]);
                        // Removes the mail from the selected-items dictionary by passing false,
                        // before the grid is redrawn.
                        m_objBusinessLogic.AddOrDeleteSelectedItemFromEvidenceDict(TORTEZA.SysMessagingItems.MailID.GetMailIDObject(strMailId), false);
                        UpdateSysDataGridView();
                        // The evidence tree count is decremented only when the event has a
                        // subscriber.
                        if (DecrementEvidenceTreeNodeCountEvent != null)
                        {
                            DecrementEvidenceTreeNodeCountEvent(strEvidenceId, MessageClass.EvidenceType.Mails);
                        }
                        // Progress details for a count of one are pushed to the delete progress
                        // form.
                        p_Progress = GetProgressDetailsObjectForDeletion(1);
                        m_objDeleteProgress.AssignValues(p_Progress);
                        // Once the grid is empty, the preview pane is cleared by passing null.
                        if (dataGridView_MailItems.Rows.Count == 0)
                        {
                            m_sysMailPreviewTabControl.SetObjectToView(null);
                        }
                    }

                }
                else
                {
                    // In conversation view the selected item's tag is itself the complete mail ID.
                    // The subject, folder path and evidence ID are read with GetCellValue using
                    // that tag.
                    object TagValue = m_objConversationView.GetCurrentlySelectedItem();
                    strMailId = Convert.ToString(TagValue);

                    Subject = Convert.ToString(m_objConversationView.GetCellValue(TagValue, Mail_DataStore.MailsDTCols.SUBJECT));
                    FolderPath = Convert.ToString(m_objConversationView.GetCellValue(TagValue, Mail_DataStore.MailsDTCols.FOLDERPATH));
                    strEvidenceId = Convert.ToString(m_objConversationView.GetCellValue(TagValue, Mail_DataStore.MailsDTCols.READER_MD5));
                    Filepath = m_objBusinessLogic.GetSourceFilePathFromMd5(strEvidenceId);

                    if (DictDeletedMails.ContainsKey(strEvidenceId))
                    {
                        DictDeletedMails[strEvidenceId].Add(strMailId);
                    }
                    else
                    {
                        DictDeletedMails.Add(strEvidenceId, new List<string>());
                        DictDeletedMails[strEvidenceId].Add(strMailId);
                    }
                    m_objBusinessLogic.AddOrDeleteSelectedItemFromEvidenceDict(TORTEZA.SysMessagingItems.MailID.GetMailIDObject(strMailId), false);
                    UpdateSysDataGridView();
                    // Also selects another remaining row, or clears all controls when none are
                    // left.
                    RemoveRowFromConversationView(TagValue);
                    if (DecrementEvidenceTreeNodeCountEvent != null)
                    {
                        DecrementEvidenceTreeNodeCountEvent(strEvidenceId, MessageClass.EvidenceType.Mails);
                    }
                    p_Progress = GetProgressDetailsObjectForDeletion(1);
                    m_objDeleteProgress.AssignValues(p_Progress);
                    // The preview is cleared when the conversation view has no rows left.
                    if (m_objConversationView.GetTotalRowsCount() == 0)
                    {
                        m_sysMailPreviewTabControl.SetObjectToView(null);
                    }
                }
                // The cache is searched again for the same ID. In the conversation branch this is
                // where the cached row is removed. In the grid branch the row was already removed
                // above, so this only matches a second cached row with the same ID.
                dr = dataGridView_MailItems.m_dtCacheSource.Select(Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID + "='" + strMailId.Replace("'", "''") + "'");
                if (dr != null && dr.Length > 0)
                {
                    dataGridView_MailItems.m_dtCacheSource.Rows.Remove(dr[0]);

                    UpdateSysDataGridView();
                }

                // The log line combines the source file path, folder path and subject gathered
                // from whichever view was used.
                strLog = "Delete bookmarked mail :" + Filepath + " Folder path :" + FolderPath + " Subject :" + Subject;

                // The case log gets a Delete entry first. The bookmark store is then updated with
                // the evidence-to-mails map, passing false.
                m_objBusinessLogic.AddLog(MessageClass.i_CurrentCaseID, strLog, Table_Column.EventLabel.Delete);
                m_objBusinessLogic.UpdateBookmarks_DB(DictDeletedMails, MessageClass.EvidenceType.Mails, false);
                // Closing the form on success, and again in the catch, lets the modal dialog
                // opened by f_deleteMenuItem_Click return in both cases.
                CloseProgressForm(ref m_objDeleteProgress);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "DeleteSingleItem", ex);
                CloseProgressForm(ref m_objDeleteProgress);
            }
        }

        #endregion DeleteSingleItem

        /// <summary>
        /// Removes the selected row from conversation view
        /// </summary>
        /// <param name="TagValue"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RemoveRowFromConversationView(object TagValue)
        {
            // RemoveRow's result is returned unchanged. A remaining row is then clicked in code so
            // the preview follows it, or ClearAllControlsData empties the controls when no rows
            // remain.
            bool blnResult = m_objConversationView.RemoveRow(TagValue);
            if (m_objConversationView.GetTotalRowsCount() > 0)
            {
                m_objConversationView.CallGridViewRowClick();
            }
            else
            {
                ClearAllControlsData();
            }
            return blnResult;
        }

        #endregion Deletion Messages

        #region StrikeOutUnImportantRows
        /// <summary>
        /// This function is used to StrikeOutUnImportantRows
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void StrikeOutUnImportantRows()
        {
            string strmailId = string.Empty;
            DataRow[] arr_drMailColl = null;
            try
            {
                // Styling runs only when the review table exists and has rows.
                if (m_objBusinessLogic.ReviewMailDT != null && m_objBusinessLogic.ReviewMailDT.Rows.Count > 0)
                {
                    foreach (DataGridViewRow dr in dataGridView_MailItems.Rows)
                    {
                        // Each grid row is matched to ReviewMailDT by complete mail ID, with
                        // quotes doubled for the filter. Rows with no match are left as they are.
                        strmailId = Convert.ToString(dr.Cells[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID].Value);
                        arr_drMailColl = m_objBusinessLogic.ReviewMailDT.Select(Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID + "='" + strmailId.Replace("'", "''") + "'");
                        if (arr_drMailColl != null && arr_drMailColl.Length > 0)
                        {
                            // Only a row whose IMPORTANCE converts to false is turned red and
                            // struck out. Rows marked true keep their current style. A DBNull
                            // value makes Convert.ToBoolean throw InvalidCastException, which ends
                            // the loop through the catch and leaves later rows unstyled.
                            if (Convert.ToBoolean(arr_drMailColl[0][Mail_DataStore.MailsDTCols.IMPORTANCE]) == false)
                            {
                                dr.DefaultCellStyle.ForeColor = Color.Red;
                                // A new Font based on the control's font is created for each
                                // struck-out row.
                                dr.DefaultCellStyle.Font = new Font(this.Font, FontStyle.Strikeout);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "StrikeOutUnImportantRows", ex);
            }
        }

        #endregion StrikeOutUnImportantRows

        #region RefreshGridView
        /// <summary>
        /// This function is used to RefreshGridView
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RefreshGridView()
        {
            string methodName = "RefreshGridView";
            try
            {
                // Re-runs itself on the UI thread when needed, so Refresh is always called on the
                // grid's own thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new RefreshDataGridView(RefreshGridView));
                }
                else
                {
                    dataGridView_MailItems.Refresh();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, methodName, ex);
            }
        }
        #endregion RefreshGridView

        #region AdjustControls
        /// <summary>
        /// This function is used to AdjustControls
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void AdjustControls()
        {
            try
            {
                // Fixes the select-all column at SelectAllColumnWidth and the attachment column at
                // 20 pixels. Any error, such as a NullReferenceException from a missing column
                // name, is ignored without logging.
                dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.SELECT_ALL].Width = SelectAllColumnWidth;
                dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.ATTACHMENT].Width = 20;
            }
            catch (Exception)
            {
            }
        }
        #endregion AdjustControls

        #region CheckAllDataGridViewRows
        /// <summary>
        /// This function is used to CheckAllDataGridViewRows
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CheckAllDataGridViewRows()
        {
            try
            {
                // Unlike the check helpers below, this one does not marshal to the UI thread
                // before setting Checked.
                ckBox.Checked = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CheckAllDataGridViewRows", ex);
            }
        }
        #endregion CheckAllDataGridViewRows

        #region CheckOnlyCkBox
        /// <summary>
        /// This function is used to CheckOnlyCkBox
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CheckOnlyCkBox()
        {
            try
            {
                // InvokeRequired is read from ckBox, but the call is marshalled through the
                // control that contains it, which runs on the same UI thread.
                if (ckBox.InvokeRequired)
                {
                    this.Invoke(new delChkOnlyCkBox(CheckOnlyCkBox));
                    return;
                }

                // m_blChkFlg is false only while Checked is being set and is raised again
                // afterwards, so any code reading it during that change sees false. If setting
                // Checked throws, the flag stays false.
                m_blChkFlg = false;
                ckBox.Checked = true;
                m_blChkFlg = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "UnCheckAllDataGridViewRows", ex);
            }
        }
        #endregion CheckOnlyCkBox  

        #region CheckCKBox
        /// <summary>
        /// This function is used to CheckCKBox
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CheckCKBox()
        {
            try
            {
                if (ckBox.InvokeRequired)
                {
                    this.Invoke(new delCheckCkBox(CheckCKBox));
                    return;
                }
                // Checks the box and then clears m_blChkTopCkBox, so the flag is false after this
                // call whatever it held before.
                ckBox.Checked = true;
                m_blChkTopCkBox = false;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CheckCKBox", ex);
            }
        }
        #endregion CheckCKBox

        #region UnCheckCKBox
        /// <summary>
        /// This function is used to UnCheckCKBox
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UnCheckCKBox()
        {
            try
            {
                // Marshals to the UI thread in the same way as the check helpers, then clears the
                // box.
                if (ckBox.InvokeRequired)
                {
                    this.Invoke(new delUnCheckCkBox(UnCheckCKBox));
                    return;
                }
                ckBox.Checked = false;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "UnCheckCKBox", ex);
            }
        }
        #endregion UnCheckCKBox
        
        #region CheckTopCkBox
        /// <summary>
        /// This function is used to CheckTopCkBox
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CheckTopCkBox()
        {
            try
            {
                if (ckBox.InvokeRequired)
                {
                    this.Invoke(new delCheckTopCkBox(CheckTopCkBox));
                    return;
                }

                // The opposite of CheckOnlyCkBox: m_blChkTopCkBox is true only while Checked is
                // being set, then reset to false. If setting Checked throws, the flag stays true.
                m_blChkTopCkBox = true;
                ckBox.Checked = true;
                m_blChkTopCkBox = false;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CheckTopCkBox", ex);
            }
        }
        #endregion CheckTopCkBox     
        #endregion Export and Delete
    }
}
