/*
 * Runs the send-for-review actions of the evidence view, and copies case data between the local
 * store and a second MailExaminerManager when the app connects. Sending for review runs on a
 * BackgroundWorker in one of two ways. Either bookmarked mails and attachments are serialized,
 * uploaded and announced through a shared location, or one selected mail is exported to PDF and
 * mailed as an attachment. In both cases the worker's completion handler reports the outcome,
 * closes the shared progress dialog m_objUploadPrg and resets
 * MessageClass.m_bIsExportViaSendForReview. SyncOnConnectToServer merges keywords, then copies
 * committed privilege and bookmark flags for each source file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MailExaminer.Classes;
using MailExaminer.Forms;
using MailExaminerManager;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using TORTEZA.PrinoVex;
using TORTEZA.Writer.SysWriterCommon;
using Logger;
using MailXaminerCommonUtility;
using SYSLocalLibrary;
using System.Xml.Serialization;
using System.ServiceModel;

using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;

using SysFramework.Tools;
using TORTEZA.PrinoVex.MailExaminer;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using Table_Column = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using Filter = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter;
using Control = System.Windows.Forms.Control;


namespace MailExaminer.Classes
{
    public partial class BusinessLogic
    {
        /// <summary>
        /// Builds the caption, label, image and font for the SendForReviewProgress dialog from the
        /// localized strings of the selected language. If a lookup throws, the error is logged and
        /// the partly filled object is still returned, so the caller always gets a non-null
        /// instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal SendForReviewProgress.ProgressDetails GetProgressDetailsObject()
        {
            SendForReviewProgress.ProgressDetails ObjProgressDtls = new SendForReviewProgress.ProgressDetails();
            try
            {
                ObjProgressDtls.FormTitle = MessageClass.LocaleManager.GetString("SENDFORREVIEWPROGRESS_CAPTION_HEADER", MessageClass.str_SelectedLanguage);
                ObjProgressDtls.ProgressLabel = MessageClass.LocaleManager.GetString("SENDFORREVIEWPROGRESS_LABEL_STATUS", MessageClass.str_SelectedLanguage);
                ObjProgressDtls.ProgressImage = MailExaminer.Properties.Resources.sending_mail;
                // m_font is also handed to the SendMail dialog, so both windows share one font.
                ObjProgressDtls.objFont = m_font;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetProgressDetailsObject", ex);
            }
            return ObjProgressDtls;
        }

        /// <summary>
        /// Completion handler for the shared-location send. It disposes the progress dialog and
        /// clears the field so a later send builds a new one, then shows exactly one alert. The
        /// upload flag is checked before the send flag because a failed upload returns from DoWork
        /// without touching ErrorWhileSendingMail, which may still hold a value from an earlier
        /// run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void f_objBackGrndWorker_RunWorkerCompleted_SendForReview(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (m_objUploadPrg != null)
                {
                    m_objUploadPrg.Close();
                    m_objUploadPrg.Dispose();
                    m_objUploadPrg = null;
                }
                if (ErrorWhileUploadingReviewFile)
                {
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_ERROR_UPLOAD_FILE, Choice.OK, IconType.INFORMATION);
                }
                else
                {
                    if (ErrorWhileSendingMail)
                    {
                        SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_ERROR_SENDING_MAIL, Choice.OK, IconType.INFORMATION);
                    }
                    else
                    {
                        SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_MAIL_SENT_SUCCESSFULLY, Choice.OK, IconType.INFORMATION);
                    }
                }
                
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "f_objBackGrndWorker_RunWorkerCompleted_SendForReview", ex);
            }
            finally
            {
                // Runs even if showing an alert throws, so the export-via-review flag never stays
                // set after this handler.
                MessageClass.m_bIsExportViaSendForReview = false;
            }
        }

        /// <summary>
        /// Worker body for the shared-location send. Its only outputs are the two error flags that
        /// the completed handler reads; e.Result is not set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void f_objBackGrndWorker_DoWork_SendForReview(object sender, DoWorkEventArgs e)
        {
            DataTable DT_Mails      = null;
            DataTable DT_Attachment = null;

            try
            {
                DT_Mails = GetBookmarkMailsOfGivenFile(OpenFilesInTreeView, "", false);

                DT_Attachment = GetBookmarkAttachOfGivenFile("", OpenFilesInTreeView, false);

                // Mails and attachments come from the same OpenFilesInTreeView set and are
                // serialized together before any upload starts.
                SerializeEvidenceDataTable(DT_Mails, DT_Attachment, true);

                // A failed upload stops here, so no mail is sent and the send flag keeps whatever
                // value it had.
                if (!UploadFilesForReview())
                {
                    ErrorWhileUploadingReviewFile = true;
                    return;
                }

                // Cleared only after a successful upload, so a failure from an earlier run does
                // not mask this run's result.
                ErrorWhileUploadingReviewFile = false;

                if (!SendMailReviewViaSharedLocation())
                {
                    ErrorWhileSendingMail = true;
                }
                else
                {
                    ErrorWhileSendingMail = false;
                }
            }

            catch (Exception ex)
            {
                // Any exception, including one from serialization or upload, is reported as a send
                // error. The upload flag is not changed here, so the completed handler shows an
                // upload error instead only if that flag is already set.
                ErrorWhileSendingMail = true;
                m_objLogFile.LogError(CLASS_NAME, "f_objBackGrndWorker_DoWork_SendForReview", ex);
            }
        }

        /// <summary>
        /// Worker body for the single-mail send. It builds PDF export arguments for the selected
        /// item, runs the export, and hands the SendForReviewViaMailInfo given to RunWorkerAsync
        /// back through e.Result so the completed handler can find the exported file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void f_BGWrkSndReviewViaMail_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                ExportArguments arg = null;
                string strExportType = "PDF";
                string strExtension = ".pdf";

                MessageClass.str_SelectedDestFileType = strExportType;
                // Example: a destination path of C:\Out\ and a folder name D give C:\Out\D after
                // the trailing backslashes are trimmed. The same folder serves as temporary
                // storage.
                string strDestination = MessageClass.str_AppDestinationPath.TrimEnd(new char[] { '\\' }) + "\\" + m_TodaysDateFolderName;

                // The cast expects the object SendForReviewViaMail passes. Anything else throws,
                // is logged, and leaves e.Result unset.
                var info = (MessageClass.SendForReviewViaMailInfo) e.Argument;
                arg = new ExportArguments();
                arg.ExportType = strExportType;
                arg.Destination = strDestination;
                arg.Extension = strExtension;
                arg.TempStoragePath = strDestination;
                arg.ExportOption= "Message";
                // SendForReviewViaMail always passes exportType.MAILS. Any type other than the two
                // listed leaves ExportItem and NamingConvention unset.
                switch (info.ExportItemType)
                {
                    case exportType.MAILS:
                        arg.ExportItem = "mails";
                        arg.NamingConvention = "Subject";
                        break;
                    case exportType.CONTACTS:
                        arg.ExportItem = "contact";
                        arg.NamingConvention = "Subject";
                        break;
                }

                // Set before the export so the completed handler still receives the info object if
                // ExportSingleEvidenceItem throws into the catch below.
                e.Result = e.Argument;
                ExportSingleEvidenceItem(arg);
                e.Result = e.Argument;
                // FileName and FilePath are taken from Send_for_Review_Mail_Exported_pdfName as it
                // stands after the export returns. The name drops the extension, so a path ending
                // in Report.pdf gives Report.
                if (e.Result != null)
                {
                    var info2 = (MessageClass.SendForReviewViaMailInfo) e.Result;
                    info2.FileName = Path.GetFileNameWithoutExtension(Send_for_Review_Mail_Exported_pdfName);
                    info2.FilePath = Send_for_Review_Mail_Exported_pdfName;
                }
                
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "f_BGWrkSndReviewViaMail_DoWork", ex);
            }
        }

        /// <summary>
        /// Completion handler for the single-mail send. It checks that the exported PDF exists and
        /// is within the size limit, mails it, shows one result alert and deletes the exported
        /// file. Each branch closes and disposes the progress dialog before its alert; the finally
        /// block does the same only when the field is still set, for example after an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void f_BGWrkSndReviewViaMail_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // e.Result is set by the DoWork handler from e.Argument; if DoWork threw before
                // that assignment, e.Result is null and the casts and property reads below raise
                // an exception that is logged, and the progress dialog is then closed in finally.
                var info = (MessageClass.SendForReviewViaMailInfo) e.Result;
                long intLength = 0;
                RemoveInvalidCharsFromFileName(info.FileName);

                if (File.Exists(info.FilePath))
                {
                    System.IO.FileInfo fi = new System.IO.FileInfo(info.FilePath);
                    intLength = fi.Length;
                    // 20971520 is 20 × 1024 × 1024 bytes. A larger file is not mailed, and the
                    // handler returns right after the alert.
                    if (intLength > 20971520)
                    {
                        m_objUploadPrg.Close();
                        m_objUploadPrg.Dispose();
                        m_objUploadPrg = null;
                        SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_ATTACHMENT_SIZE_EXCEEDS, Choice.OK, IconType.INFORMATION);
                        return;
                    }

                    // SendMailReviewViaMail gets the file path and the To, Subject and
                    // Mail_Message values captured from the SendMail dialog. Its boolean result
                    // picks the success or the error alert.
                    if (SendMailReviewViaMail(info.FilePath, info.To, info.Subject, info.Mail_Message))
                    {
                        m_objUploadPrg.Close();
                        m_objUploadPrg.Dispose();
                        m_objUploadPrg = null;
                        SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_MAIL_SENT_SUCCESSFULLY, Choice.OK, IconType.INFORMATION);
                    }
                    else
                    {
                        m_objUploadPrg.Close();
                        m_objUploadPrg.Dispose();
                        m_objUploadPrg = null;
                        SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_ERROR_SENDING_MAIL, Choice.OK, IconType.INFORMATION);
                    }
                }
                else
                {
                    // When nothing exists at FilePath, the case is reported as an export failure
                    // and no send is attempted.
                    m_objUploadPrg.Close();
                    m_objUploadPrg.Dispose();
                    m_objUploadPrg = null;
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_ERROR_EXPOTING_FILE_WHILE_SENDFORREVIEW_VIAMAIL, Choice.OK, IconType.INFORMATION);
                }

                // The exported PDF is removed after the attempt, whether or not the send
                // succeeded.
                if (File.Exists(info.FilePath))
                {
                    File.Delete(info.FilePath);
                }
                
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "f_BGWrkSndReviewViaMail_RunWorkerCompleted", ex);
            }
            finally
            {
                // Cleared on every exit, including after an exception, so the flag never outlives
                // this handler.
                MessageClass.m_bIsExportViaSendForReview = false;
                if (m_objUploadPrg != null)
                {
                    m_objUploadPrg.Close();
                    m_objUploadPrg.Dispose();
                    m_objUploadPrg = null;
                }
            }
        }

        /// <summary>
        /// Closes the progress dialog but neither disposes it nor clears m_objUploadPrg. When the
        /// field is null, the resulting exception is logged instead of thrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloseReviewPrgDialog()
        {
            try
            {
                m_objUploadPrg.Close();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CloseReviewPrgDialog", ex);
            }
        }


        /* This function is used to invoke a delegate with the text of the clicked item.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void f_addToEvidenceMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string strMethodName = "f_addToEvidenceMenuItem_DropDownItemClicked";
            try
            {
                // The click is ignored when cs is null.
                if (cs != null)
                {
                    cs.Invoke(e.ClickedItem.Text);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
        }

        /// <summary>
        /// Dispatches by comparing the clicked item's text with the two export menu constants; text
        /// matching neither does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void f_exportMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string strMethodName = "f_exportMenuItem_DropDownItemClicked";
            try
            {
                if (e.ClickedItem.Text == MessageClass.constants.ContextMenuClassConstants.exportCurrentItem)
                {
                    // The current-item export passes exportType.CONTACTS to cu, and cu is not
                    // null-checked, so a null delegate ends in the logged exception.
                    cu.Invoke(exportType.CONTACTS);
                }
                else if (e.ClickedItem.Text == MessageClass.constants.ContextMenuClassConstants.exportSelectedItems)
                {
                    // Null sender and arguments are passed because ExportSelectedItems reads
                    // neither.
                    ExportSelectedItems(null, null);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void f_deleteMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string strMethodName = "f_deleteMenuItem_DropDownItemClicked";
            // Answering No returns before cr is touched, so nothing is deleted without
            // confirmation.
            try
            {
                //Confirmation Message.
                if (DialogResult.No == SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_DELETE_CURRENT_ITEM,
                                                        Choice.YESNO, IconType.WARNING))
                    return;

                if (cr != null)
                {
                    // cr gets the clicked text and EvidenceType.Contacts, the same type for every
                    // item in this menu.
                    cr.Invoke(e.ClickedItem.Text,MessageClass.EvidenceType.Contacts);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
        }

        /// <summary>
        /// Used to call delegate which will handle the exporting procedure
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ExportSelectedItems(object sender, EventArgs e)
        {
            try
            {
                // While MessageClass.ExportFlag is set, the request is dropped without any
                // message.
                if (MessageClass.ExportFlag)
                {
                    return;
                }

                // ct is invoked without a null check; a null delegate raises an exception that is
                // logged here.
                ct.Invoke();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ExportSelectedItems", ex);
            }
        }

        /// <summary>
        /// Using this function an particular EML will be exported in the PDF format and 
        /// will be sent to the recipients by mail
        /// </summary>
        /// <param name="SelectedRow">Datarow instance by which the current selected mailid is found</param>
       [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SendForReviewViaMail(DataRow SelectedRow)
        {
            string StrMethodName = "SendForReviewViaMail";
            // Set before anything else, because the writer lookup below reads this value.
            MessageClass.str_SelectedDestFileType = "PDF";
            ArrayList ObjArrList = new ArrayList();
            ExportValue storeExpVal = null;
            try
            {
                string StrFileName = string.Empty;
                object[] ObjParam;
                CreateWriterParams ObjWriterParameter;
                string StrDestinationPath = string.Empty;
                string StrDllWithExtn = null;
                string StrDllPath = null;
                string strCategory;
                string strComments= string.Empty;
                string strSubject = string.Empty;
                string strComMailID = string.Empty;
                string strReaderMd5 = string.Empty;
                MailID ObjMailID = null;
                bool booIsPST;
                exportType curExportType = exportType.MAILS;
   
                // Row values are read only when the mail tab is selected; on any other tab the
                // subject and comments stay empty, the dialog shows an attachment name of just
                // ".pdf", and the export runs with an empty single-mail dictionary.
                // The dictionary is keyed by folder ID and is cleared first so that only the
                // currently selected mail is exported; without the clear, Add would throw on a
                // folder already present from a previous send.
                m_dicExpSingleMail.Clear();
                if (MessageClass.constants.EvidenceListConstants.MailTabName == MessageClass.str_SelEvidenceTabPgName)
                {
                    // A failure while reading the row is logged and the method carries on with
                    // whatever values were read, so the dialog can still open with an empty
                    // subject.
                    try
                    {
                        strComMailID = Convert.ToString(SelectedRow[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID]);
                        strReaderMd5 = Convert.ToString(SelectedRow[Mail_DataStore.MailsDTCols.READER_MD5]);
                        // The folder ID from the parsed complete mail ID is both the ExportValue's
                        // FolderID and its dictionary key.
                        ObjMailID = MailID.GetMailIDObject(strComMailID);
                        storeExpVal = new ExportValue();
                        storeExpVal.CaseId = MessageClass.i_CurrentCaseID;
                        storeExpVal.ReaderMd5 = strReaderMd5;
                        storeExpVal.FolderID = ObjMailID.m_objFolderID;
                        storeExpVal.MailIdList = new ArrayList();
                        curExportType = storeExpVal.ExportType = exportType.MAILS;
                        storeExpVal.MailIdList.Add(ObjMailID);
                        m_dicExpSingleMail.Add(storeExpVal.FolderID.m_strFolderID,storeExpVal);
                        
                        strSubject = Convert.ToString(SelectedRow[Mail_DataStore.MailsDTCols.SUBJECT]);
                        // An empty subject, including a DBNull one that Convert.ToString turns
                        // into an empty string, becomes No Subject. That text also names the
                        // attachment shown in the dialog.
                        if (string.IsNullOrEmpty(strSubject))
                            strSubject = "No Subject";
                        ObjArrList.Add(strSubject);
                        
                        strComments = Convert.ToString(SelectedRow[Mail_DataStore.MailsDTCols.COMMENTS]);
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, StrMethodName, ex);
                    }
                }

                SendMail ObjSendMail = new SendMail(m_objSYSLocal, this,  m_font);                

                // Example: a subject of Invoice appends Invoice.pdf to the label's existing text.
                // The real file name is set later by the export worker.
                ObjSendMail.label_Attachment.Text = ObjSendMail.label_Attachment.Text + strSubject + ".pdf";

                ObjSendMail.richTextBox_Body.Text = "Comments : " + strComments;

                // Modal. Recipients, subject and message are read from the dialog after it closes,
                // and m_blCancel ends the method before any writer is loaded or any worker is
                // started.
                ObjSendMail.ShowDialog();

                if(ObjSendMail.m_blCancel)
                {
                    return ;
                }
                // Looks up the writer name and category for the PDF type from the writer XML. An
                // empty name aborts with an error alert before any worker starts.
                string strwtrXmlFilePathAndName = GetDllNameAndCategoryForWriterFromXmlFile(MessageClass.str_SelectedDestFileType, out StrFileName, out strCategory, out booIsPST);

                if (!string.IsNullOrEmpty(strwtrXmlFilePathAndName))
                {
                    StrDllWithExtn = strwtrXmlFilePathAndName;
                    // The check ignores case: Writer becomes Writer.dll, while Writer.DLL stays as
                    // it is. The path then becomes the dynamic DLL folder plus a backslash plus
                    // that name.
                    if (!StrDllWithExtn.ToLower().EndsWith(".dll"))
                        StrDllWithExtn += ".dll";

                    StrDllPath = MessageClass.str_DynamicDllsPath + @"\" + StrDllWithExtn;
                    ObjParam = new object[1];
                    ObjWriterParameter = new CreateWriterParams();
                    ObjParam[0] = ObjWriterParameter;
                    // The single CreateWriterParams is wrapped in an object array and passed with
                    // the DLL path, the writer XML path, the looked-up category and the current
                    // case ID.
                    CreateInstance("PDF", StrDllPath, MessageClass.str_WriterXmlFilePath, strCategory, MessageClass.i_CurrentCaseID, ObjParam, "");
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, StrMethodName, "Unable to retrieve dllName");
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_ERROR_OPENING_FILE, Choice.OK, IconType.INFORMATION);
                    return;
                }

                // A new worker is created for each send. Its completed handler closes
                // m_objUploadPrg, and that is what ends the ShowDialog call below.
                BackgroundWorker objBckGroundBeginPrint = new BackgroundWorker();

                objBckGroundBeginPrint.DoWork += f_BGWrkSndReviewViaMail_DoWork;
                objBckGroundBeginPrint.RunWorkerCompleted += f_BGWrkSndReviewViaMail_RunWorkerCompleted;
                MessageClass.SendForReviewViaMailInfo objInfo = new MessageClass.SendForReviewViaMailInfo();
                objInfo.FileName = strSubject;
                objInfo.To = ObjSendMail.To;
                objInfo.Subject = ObjSendMail.Subject;
                objInfo.Mail_Message = ObjSendMail.Message;
                // curExportType is MAILS on every path, so the worker always builds a mail export.
                objInfo.ExportItemType = curExportType;
                objBckGroundBeginPrint.RunWorkerAsync(objInfo);

                // An existing progress dialog is reused and only its label color is reset;
                // otherwise a new one is built from GetProgressDetailsObject.
                if (m_objUploadPrg == null)
                {
                    SendForReviewProgress.ProgressDetails ObjProgressDtls = GetProgressDetailsObject();

                    m_objUploadPrg = new SendForReviewProgress(ObjProgressDtls);
                    m_objUploadPrg.ProgressLabelForeColor = Color.Black;
                }
                else
                {
                    m_objUploadPrg.ProgressLabelForeColor = Color.Black;
                }

                // Blocks this method until the dialog closes, which the completed handler's
                // finally block guarantees on every outcome.
                m_objUploadPrg.ShowDialog();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, StrMethodName, ex);
            }
        }


        /// <summary>
        /// Used to update the app settings found in the config file of the given executable.
        /// </summary>
        /// <param name="AttributesAndValues">App setting keys and the values to be set.</param>
        /// <param name="StartUpPath">Path of the executable whose config file is updated.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateValForAttributeInConfigFile(Dictionary<string, string> AttributesAndValues, string StartUpPath)
        {
            string strMethodName = "UpdateValForAttributeInConfigFile";
            bool flagForModifiySave = false;
            try
            {
                // Opens the .config file that belongs to the executable at StartUpPath, which
                // differs from this process's own configuration unless the paths match.
                Configuration objConfig = ConfigurationManager.OpenExeConfiguration(StartUpPath);
                
                if (AttributesAndValues != null && AttributesAndValues.Count > 0)
                {
                    foreach (KeyValuePair<string, string> keyValPair in AttributesAndValues)
                    {
                        // Each key must already exist in appSettings. An absent key gives a null
                        // setting, the resulting exception is logged, and because saving comes
                        // after the loop none of that call's values are written.
                        objConfig.AppSettings.Settings[keyValPair.Key].Value = keyValPair.Value;
                        flagForModifiySave = true;
                    }
                    // Modified mode writes only changed settings. A null or empty dictionary skips
                    // both the loop and the save.
                    if(flagForModifiySave)
                        objConfig.Save(ConfigurationSaveMode.Modified);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally { AttributesAndValues = null; }   
        }

        /// <summary>
        /// Used to get the Category with their extensions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Dictionary<string, CategoryDetails> GetCategoryWithExtentions()
        {
            // Returns the shared dictionary itself, so changes made by a caller are seen by every
            // other user of m_dictCategoryAndTheirExtensions.
            return m_dictCategoryAndTheirExtensions;
        }

        /// <summary>
        /// Deletes the records of the given table that match the filters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool DeleteEntry(string p_ReaderMd5, string CaseId, TableType ObjTBType, Filter[] objFilters)
        {
           // Returns the result of m_objManager.DeleteRecords, or false when it throws; the
           // exception is logged, not rethrown.
           string strMethodName = "DeleteEntry";
           bool blnDeleted = false;
           try
           {
               blnDeleted = m_objManager.DeleteRecords(p_ReaderMd5, CaseId, ObjTBType, objFilters);
           }
           catch (Exception ex)
           {
               m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
           }

           finally { strMethodName = null; }
           return blnDeleted;
        }

        /// <summary>
        /// function to sync the client and server db
        /// </summary>
       [MethodImpl(MethodImplOptions.NoInlining)]
       internal void SyncOnConnectToServer()
        {
            // Keywords are merged first, then committed privilege flags, mail bookmarks,
            // attachment bookmarks and logs, all for the current case.
            // UpdateServerKeywordEntries_Connect, UpdatePrivEntriesServer_Connect,
            // UpdateBookmarkEntriesServer_Connect and UpdateBookmarkAttachServer_Connect each
            // catch and log their own exceptions, so a failure in one does not skip the steps
            // after it.
            try
            {
                UpdateServerKeywordEntries_Connect();

                UpdatePrivEntriesServer_Connect();

                UpdateBookmarkEntriesServer_Connect();

                UpdateBookmarkAttachServer_Connect();

                UpdateLogsEntriesServer_Connect();
            }
            catch (Exception ex)
            {
               m_objLogFile.LogError(CLASS_NAME, "SyncOnConnectToServer", ex);
            }
        }

        /// <summary>
        /// Merges the current case's keywords in both directions between m_objManager and a
        /// separate MailExaminerManager built with true, matching on keyword text. A keyword
        /// missing on one side is saved there with its source row's KeywordId and CaseID and empty
        /// serialize paths; keywords present on both sides are left alone. When one side's table is
        /// empty or missing, every keyword of the other side is copied.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateServerKeywordEntries_Connect()
        {
            DataSet DSTClientEntriesNotSynced = null;
            DataSet DSTServerEntriesNotSynced = null;
            DataTable DTTClient_Keyword_Server_Sync = null;
            DataTable DTTServer_Keyword_Server_Sync = null;
            MailExaminerManager.MailExaminerManager ObjExamManager = null;
            try
            {
                // A new manager is created and initialised on each call. Both sides are queried
                // with no filter, so the whole keyword table of the case is compared.
                ObjExamManager = new MailExaminerManager.MailExaminerManager(true);
                ObjExamManager.InitialiseApp_Startup();
                DSTServerEntriesNotSynced = ObjExamManager.GetFilteredDS("", MessageClass.i_CurrentCaseID, TableType.CASE_KEYWORD_S, (Filter[])null);
                if (DSTServerEntriesNotSynced != null && DSTServerEntriesNotSynced.Tables.Count > 0 && DSTServerEntriesNotSynced.Tables[0].Rows.Count > 0)
                {
                    DTTServer_Keyword_Server_Sync = DSTServerEntriesNotSynced.Tables[0];
                }
                DSTClientEntriesNotSynced = m_objManager.GetFilteredDS("", MessageClass.i_CurrentCaseID, TableType.CASE_KEYWORD_S, (Filter[])null);
                if (DSTClientEntriesNotSynced != null && DSTClientEntriesNotSynced.Tables.Count > 0 && DSTClientEntriesNotSynced.Tables[0].Rows.Count > 0)
                {
                    DTTClient_Keyword_Server_Sync = DSTClientEntriesNotSynced.Tables[0];
                }

                if (DTTServer_Keyword_Server_Sync != null && DTTServer_Keyword_Server_Sync.Rows.Count > 0)
                {
                    foreach (DataRow RowEntry in DTTServer_Keyword_Server_Sync.Rows)
                    {
                        // The try block around each row means a failing row is logged and the loop
                        // moves on to the next.
                        try
                        {
                            string Server_KeyWord = Convert.ToString(RowEntry["Keyword"]);
                            DataRow[] dtrUpdateRow = null;
                            if (DTTClient_Keyword_Server_Sync != null)
                            {
                                // Single quotes are doubled to escape them in the Select filter,
                                // so the keyword it's becomes Keyword='it''s'.
                                dtrUpdateRow = DTTClient_Keyword_Server_Sync.Select("Keyword='" + Server_KeyWord.Replace("'", "''") + "'");
                            }
                            if (dtrUpdateRow == null || dtrUpdateRow.Length==0)
                            {
                                Table_Column.KeywordValue KeywordObj = new Table_Column.KeywordValue();
                                KeywordObj.Keyword = Server_KeyWord;
                                KeywordObj.KeywordId = Convert.ToString(RowEntry["KeywordId"]);
                                KeywordObj.CaseID = Convert.ToString(RowEntry["CaseID"]);
                                KeywordObj.Client_SerializePath = string.Empty;
                                KeywordObj.Server_SerializePath = string.Empty;
                                m_objManager.Save("", MessageClass.i_CurrentCaseID, TableType.CASE_KEYWORD_S, KeywordObj, true);
                            }
                        }
                        catch(Exception ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, "UpdateServerKeywordEntries_Connect", ex);
                        }
                    }
                }
                // The second pass saves keywords found only in m_objManager through
                // ObjExamManager. It compares against DTTServer_Keyword_Server_Sync as read at the
                // start.
                if (DTTClient_Keyword_Server_Sync != null && DTTClient_Keyword_Server_Sync.Rows.Count > 0)
                {
                    foreach (DataRow RowEntry in DTTClient_Keyword_Server_Sync.Rows)
                    {
                        try
                        {
                            string Server_KeyWord = Convert.ToString(RowEntry["Keyword"]);
                            DataRow[] dtrUpdateRow = null;
                            if (DTTServer_Keyword_Server_Sync != null)
                            {
                                dtrUpdateRow = DTTServer_Keyword_Server_Sync.Select("Keyword='" + Server_KeyWord.Replace("'", "''") + "'");
                            }
                            if (dtrUpdateRow == null || dtrUpdateRow.Length == 0)
                            {
                                Table_Column.KeywordValue KeywordObj = new Table_Column.KeywordValue();
                                KeywordObj.Keyword = Server_KeyWord;
                                KeywordObj.KeywordId = Convert.ToString(RowEntry["KeywordId"]);
                                KeywordObj.CaseID = Convert.ToString(RowEntry["CaseID"]);
                                KeywordObj.Client_SerializePath = string.Empty;
                                KeywordObj.Server_SerializePath = string.Empty;
                                ObjExamManager.Save("", MessageClass.i_CurrentCaseID, TableType.CASE_KEYWORD_S, KeywordObj, true);
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, "UpdateServerKeywordEntries_Connect", ex);
                        }
                    }
                } 
                
            }
            catch(Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "UpdateServerKeywordEntries_Connect", ex);
            }
        }

       

     
        /// <summary>
        /// function to update the priv value after login..we need to check with current status of priv in evidence exchange repository container
        /// to make sure that the client is updated with the latest value in priv status
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdatePrivEntriesServer_Connect()
        {
            string strActiveSources = string.Empty;
            string[] arrColumnNames = null;
            DataSet DTSourceFilesRes = null;
            DataSet DSTClientRes = null;
            Filter[] ObjFltr = null;
            MailExaminerManager.MailExaminerManager ObjServerManager = null;

            try
            { 
                // When the case has no source files, nothing is queried and no second manager is
                // created.
                DTSourceFilesRes = getSourceFiles_Case(MessageClass.i_CurrentCaseID);
                if (DTSourceFilesRes != null && DTSourceFilesRes.Tables.Count > 0 && DTSourceFilesRes.Tables[0].Rows.Count > 0)
                {
                    ObjServerManager = new MailExaminerManager.MailExaminerManager(true);
                    ObjServerManager.InitialiseApp_Startup();
                    // Only mail rows whose IsCommitPriv equals the description of
                    // SQLite_Bool_Status.YES are read. With a single filter, Logical_Operator.Or
                    // has no second condition to combine.
                    ObjFltr = new Filter[] { new Filter("IsCommitPriv", Operator.Equalto, MessageClass.GetEnumDescription(SQLite_Bool_Status.YES)) };
                    arrColumnNames = new string[] { "IsPrivilege", "CompMailId", "IsCommitPriv" };

                    foreach (DataRow DR in DTSourceFilesRes.Tables[0].Rows)
                    {
                        try
                        {
                            // Each source-file row's MD5Value is passed to GetFilteredDS, so the
                            // MAILS query runs once for each source file of the case.
                            strActiveSources = Convert.ToString(DR["MD5Value"]);
                            DSTClientRes = ObjServerManager.GetFilteredDS(strActiveSources, MessageClass.i_CurrentCaseID, TableType.MAILS, arrColumnNames, ObjFltr, Logical_Operator.Or);
                            if (DSTClientRes != null && DSTClientRes.Tables.Count > 0 && DSTClientRes.Tables[0].Rows.Count > 0)
                            {
                                // The IsPrivilege values of the returned rows go to
                                // SyncPrivilegeToDB keyed by CompMailId. This call passes false
                                // where both bookmark methods pass true.
                                SyncPrivilegeToDB(DSTClientRes.Tables[0], strActiveSources, "IsPrivilege", false, "CompMailId", TableType.MAILS);
                            }

                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, "UpdateIconsForGivenDTColumn[For Loop]", ex);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "UpdateIconsForGivenDTColumn", ex);
            }
        }

        /// <summary>
        /// Follows the same steps as UpdatePrivEntriesServer_Connect for mail bookmarks. For each
        /// source file it reads rows with IsCommitBook equal to YES and passes their IsBookmark
        /// values to SyncPrivilegeToDB keyed by CompMailId, with true as the flag argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateBookmarkEntriesServer_Connect()
        {
            string strActiveSources = string.Empty;
            string[] arrColumns = null;
            DataSet DTSourceFilesRes = null;
            DataSet DSTClientRes = null;
            Filter[] ObjFltr = null;
            MailExaminerManager.MailExaminerManager ObjServerManager = null;
            try
            {
                DTSourceFilesRes = getSourceFiles_Case(MessageClass.i_CurrentCaseID);
                if (DTSourceFilesRes != null && DTSourceFilesRes.Tables.Count > 0 && DTSourceFilesRes.Tables[0].Rows.Count > 0)
                {
                    ObjServerManager = new MailExaminerManager.MailExaminerManager(true);
                    ObjServerManager.InitialiseApp_Startup();
                    ObjFltr = new Filter[] { new Filter("IsCommitBook", Operator.Equalto, MessageClass.GetEnumDescription(SQLite_Bool_Status.YES)) };
                    arrColumns = new string[] { "IsBookmark", "CompMailId", "IsCommitBook" };

                    foreach (DataRow DR in DTSourceFilesRes.Tables[0].Rows)
                    {
                        try
                        {
                            strActiveSources = Convert.ToString(DR["MD5Value"]);
                            DSTClientRes = ObjServerManager.GetFilteredDS(strActiveSources, MessageClass.i_CurrentCaseID, TableType.MAILS, arrColumns, ObjFltr, Logical_Operator.Or);
                            if (DSTClientRes != null && DSTClientRes.Tables.Count > 0 && DSTClientRes.Tables[0].Rows.Count > 0)
                            {
                                SyncPrivilegeToDB(DSTClientRes.Tables[0], strActiveSources, "IsBookmark", true, "CompMailId", TableType.MAILS);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure for one source file is logged and the loop continues with
                            // the next.
                            m_objLogFile.LogError(CLASS_NAME, "UpdateBookmarkEntriesServer_Connect[For Loop]", ex);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "UpdateBookmarkEntriesServer_Connect", ex);
            }
        }

        /// <summary>
        /// Attachment counterpart of UpdateBookmarkEntriesServer_Connect. It reads the ATTACHMENTS
        /// table, filters on IsCommit rather than IsCommitBook, and keys the synced IsBookmark
        /// values by CompAttachId.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateBookmarkAttachServer_Connect()
        {
            string strActiveSources = string.Empty;
            string[] arrColumns = null;
            DataSet DTSourceFilesRes = null;
            DataSet DSTClientRes = null;
            Filter[] ObjFltr = null;
            MailExaminerManager.MailExaminerManager ObjServerManager = null;
            try
            {
                DTSourceFilesRes = getSourceFiles_Case(MessageClass.i_CurrentCaseID);
                if (DTSourceFilesRes != null && DTSourceFilesRes.Tables.Count > 0 && DTSourceFilesRes.Tables[0].Rows.Count > 0)
                {
                    ObjServerManager = new MailExaminerManager.MailExaminerManager(true);
                    ObjServerManager.InitialiseApp_Startup();
                    ObjFltr = new Filter[] { new Filter("IsCommit", Operator.Equalto, MessageClass.GetEnumDescription(SQLite_Bool_Status.YES)) };
                    arrColumns = new string[] { "IsBookmark", "CompAttachId", "IsCommit" };

                    foreach (DataRow DR in DTSourceFilesRes.Tables[0].Rows)
                    {
                        try
                        {
                            strActiveSources = Convert.ToString(DR["MD5Value"]);
                            DSTClientRes = ObjServerManager.GetFilteredDS(strActiveSources, MessageClass.i_CurrentCaseID, TableType.ATTACHMENTS, arrColumns, ObjFltr, Logical_Operator.Or);
                            if (DSTClientRes != null && DSTClientRes.Tables.Count > 0 && DSTClientRes.Tables[0].Rows.Count > 0)
                            {
                                // Passes true as the flag argument, as the mail bookmark sync
                                // does, with TableType.ATTACHMENTS so the rows are matched as
                                // attachments.
                                SyncPrivilegeToDB(DSTClientRes.Tables[0], strActiveSources, "IsBookmark", true, "CompAttachId", TableType.ATTACHMENTS);
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, "UpdateBookmarkAttachServer_Connect[For Loop]", ex);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "UpdateBookmarkAttachServer_Connect", ex);
            }

        }
    }
}
