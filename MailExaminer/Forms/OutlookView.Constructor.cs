/*
 * Sets up the main mail examination form and handles the events its business layer raises back
 * into it. The constructor runs in a fixed order: it builds the designer controls, drops
 * navigation panels whose feature flags are off, and creates the working directories. It then
 * applies fonts and localization, creates one BusinessLogic instance and subscribes handlers to
 * its events, prepares four progress dialogs and applies the license type. The handlers below
 * update tree node captions, grid cells, the E01 scan table and progress dialogs. Several of them
 * re-invoke themselves on the UI thread when called from a worker thread, and most catch and log
 * exceptions instead of letting them propagate.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.Threading;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Configuration;
using System.Runtime.CompilerServices;

using Microsoft.Win32;


#region References
using TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using TORTEZA.SysMessagingItems;
using TORTEZA.FileSystemItems;
using MailExaminer.Classes;
using MailExaminer.Forms;

using Logger;
using SysFramework.Tools;
using SysFramework.Tools.SysTreeView;
using SelriVel.Tools.SearchUI;
using static MailExaminer.Forms.ExportOptions;

using DevComponents.DotNetBar;

using DevComponents.DotNetBar.Controls;
using System.Resources;
using System.Security;


#region phase2




#endregion

#endregion
namespace MailExaminer.Forms
{
    public partial class OutlookView 
    {

        /// <summary>
        /// Overridden constructor, For getting UI and License type information
        /// </summary>
        /// <param name="p_LiceType">String License Type</param>
        /// <param name="p_actCode">Activation code</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OutlookView(string p_LiceType, string p_actCode)
        {
            // Every setup step sits in one try, so an exception logs the error and skips all later
            // steps, leaving the form only partly initialized rather than failing construction.
            try{
                
                // Must come first because every later step touches designer controls such as
                // exNavigationBar, trvFolder and splitContainer1; this overload also receives the
                // license type and activation code.
                InitializeComponent(p_LiceType, p_actCode);

                //To remove the tabs (controls) which have been omitted in the current release.
                if(Features.IsBookmarksView==false)
                {
                    // Removing a panel only detaches it from the navigation bar's Controls
                    // collection, so the panel field still refers to a live control object.
                    exNavigationBar.Controls.Remove(exNavigationPanel_EvidenceList);
                }
                if (Features.IsKeywordTabView == false)
                {
                    exNavigationBar.Controls.Remove(exNavigationPanel_Keyword);
                }
                if (Features.IsAttachmentsTabView == false)
                {
                    exNavigationBar.Controls.Remove(exNavigationPanel_Attachments);
                }

                //To show splash before form is loaded
                ShowSplash();
                
                // Starts with an empty list of reader ids.
                m_ReaderIDs = new List<string>();
                // The worker's DoWork runs on a thread-pool thread, so the handler wired here must
                // not touch controls directly unless it marshals.
                m_MailsTreeViewBackgroundWorker = new BackgroundWorker();
                m_MailsTreeViewBackgroundWorker.DoWork += new DoWorkEventHandler(m_MailsTreeViewBackgroundWorker_DoWork);
                m_MailsTreeViewBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_MailsTreeViewBackgroundWorker_RunWorkerCompleted);
                //To create no preview file if not created yet
                if (!CreateNoPreViewAvailable())
                {
                    // Failing to create the preview file or the directories is only logged, and
                    // construction continues.
                    m_objLogFile.LogInformation(CLASS_NAME + CLASS_NAME + "NoPreviewFileNotCreate");
                }
                if (!CreateAppDirectory())
                {
                    m_objLogFile.LogInformation(CLASS_NAME + CLASS_NAME + "Directory Not Created");
                }
                if (!CreatePreviewFileDirectory())
                {
                    m_objLogFile.LogInformation(CLASS_NAME + CLASS_NAME + "Directory Not Created");
                }

                // When the key exists, TryParse writes the field even on failure: "50" sets it to
                // 50, while "abc" sets it to 0. When the key is absent, the field keeps its
                // previous value.
                if (ConfigurationManager.AppSettings["NumberOfConversationsToShow"] != null)
                    int.TryParse(ConfigurationManager.AppSettings["NumberOfConversationsToShow"], out m_TotalRecordsToShowInConversationView);

                //To initialize syslocal library
                InitialiseSYSLocalLibrary();

                //To register events
                RegisterControlEvents(Controls);

                //To initialize font
                m_font = new Font(@"Segoe UI", 8.75f, FontStyle.Regular);
                // m_font has to be created on the line above, because this call applies it across
                // the whole Controls tree.
                setDefaultControlFontOnFormLoad(Controls);
                // Bold font built from the folder tree's font family at the form's point size.
                m_tagFont = new Font(trvFolder.Font.FontFamily, this.Font.SizeInPoints,
                                     FontStyle.Bold);
                //Keep the initial splitter distance
                m_initalSplitterDistance = this.splitContainer1.SplitterDistance;

                // With OwnerDrawText the TreeView raises DrawNode for each node's text, so node
                // captions are painted by a DrawNode handler instead of by the control itself.
                trvFolder.DrawMode = TreeViewDrawMode.OwnerDrawText;

                //Initialize BusinessLogic object
                m_objBusinessLogic = new global::MailExaminer.Classes.BusinessLogic();
                // The font and the localization object are passed by ref, so BusinessLogic
                // receives the form's field variables, not copies of their values.
                // InitialiseSYSLocalLibrary and the font creation therefore run before this.
                m_objBusinessLogic.initFont(ref m_font);
                m_objBusinessLogic.initSysLocalLibObj(ref m_objSYSLocal);
                m_objBusinessLogic.Preview_SetProperties();
                // The preview properties and the master database are set up before any event
                // handlers are attached.
                m_objBusinessLogic.InitialiseMasterDB();

                m_SourceFilesInTreeView = new List<string>();


                // These subscriptions must exist before BusinessLogic raises events. The handlers
                // run on whatever thread raises them, which is why several of them check
                // InvokeRequired.
                m_objBusinessLogic.eExportComplete += new BusinessLogic.ExportComplete(m_objBusinessLogic_eExportComplete);
                m_objBusinessLogic.eExportStatus += new BusinessLogic.ExportStatus(m_objBusinessLogic_eExportStatus);
                m_objBusinessLogic.eCheckLoading += new BusinessLogic.CheckLoadingEnabled(m_objBusinessLogic_eCheckLoading);
                m_objBusinessLogic.MailboxFoundAfterDeserialize += new BusinessLogic.FoundMailBoxAfterDeserialize(m_objBusinessLogic_MailboxFoundAfterDeserialize);
                m_objBusinessLogic.FolderFound += new BusinessLogic.FoundFolder(m_objBusinessLogic_FolderFound);
                m_objBusinessLogic.eSearchFolderFound += new BusinessLogic.SearchFolderFound(m_objBusinessLogic_eSearchFolderFound);
                m_objBusinessLogic.UpdateNode += new BusinessLogic.UpdateTreeNode(m_objBusinessLogic_UpdateNode);
                m_objBusinessLogic.eUpdateNodeCount += new BusinessLogic.UpdateTreeNodeCount(m_objBusinessLogic_eUpdateNodeCount);
                m_objBusinessLogic.SingleFileDeserialized += new BusinessLogic.oneSourceFileDeserialized(m_objBusinessLogic_SingleFileDeserialized);
                m_objBusinessLogic.eUpdateEvidence_Search += new BusinessLogic.OnPrivilege_UpdateEvidence_Search(m_objBusinessLogic_eUpdateEvidence_Search);
                m_objBusinessLogic.eKeywordCompletion += new BusinessLogic.OnKeywordSearchComplete(m_objBusinessLogic_eKeywordCompletion);
                m_objBusinessLogic.eInitialiseSearchUserControlAfterDeserialization+=new BusinessLogic.InitialiseSearchUserControlAfterDeserialization(m_objBusinessLogic_eInitialiseSearchUserControlAfterDeserialization);
                m_objBusinessLogic.eRefreshEvidenceCount += new BusinessLogic.RefreshEvidenceCount(m_objBusinessLogic_eRefreshEvidenceCount);
                m_objBusinessLogic.eGetSearchCellValue += new BusinessLogic.GetSearchCellValue(m_objBusinessLogic_eGetSearchCellValue);
                m_objBusinessLogic.EnableLoadingToolStrip += new BusinessLogic.dEnableLoadingToolStrip(m_objBusinessLogic_EnableLoadingToolStrip);
                m_objBusinessLogic.DisableLoadingToolStrip += new BusinessLogic.dDisableLoadingToolStrip(m_objBusinessLogic_DisableLoadingToolStrip);
                m_objBusinessLogic.eDriveFullInfo += new BusinessLogic.ExportDriveFullInfo(m_objBusinessLogic_eDriveFullInfo);
                m_objBusinessLogic.GetImageEvent += new BusinessLogic.GetImageDelegate(m_objBusinessLogic_GetImageEvent);
                m_objBusinessLogic.e_ExportCheckedItems += new BusinessLogic.ExportCheckedItems(m_objEvidenceList_e_ExportCheckedItems);
                m_objBusinessLogic.eExportSingleitem += new BusinessLogic.ExportSingleItem(ExportSingleItem);
                m_objBusinessLogic.EntryAddedToEvidenceListEvent += new BusinessLogic.EntryAddedToEvidenceListDelegate(m_objBusinessLogic_EntryAddedToEvidenceListEvent);
                m_objBusinessLogic.AllEntriesAddedToEvidenceListEvent += new BusinessLogic.AllEntriesAddedToEvidenceListDelegate(m_objBusinessLogic_AllEntriesAddedToEvidenceListEvent);
                m_objBusinessLogic.eEnblDsblAddKeyword += new BusinessLogic.EnableDisableAddKeyword(m_objBusinessLogic_eEnblDsblAddKeyword);
                m_objBusinessLogic.eOnDeleteEvidence += new BusinessLogic.OnEvidenceDelete(m_objBusinessLogic_eOnDeleteEvidence);
                m_objBusinessLogic.eOnAddEvidence += new BusinessLogic.OnAddEvidence(m_objBusinessLogic_eOnAddEvidence);
                m_objBusinessLogic.GetAttachmentTreeNodeEvent += new BusinessLogic.GetTreeNodeDelegate(m_objBusinessLogic_GetAttachmentTreeNodeEvent);
                m_objBusinessLogic.UpdateEvidenceNodeCountEvent += new BusinessLogic.UpdateEvidenceNodeCountDelegate(m_objBusinessLogic_UpdateEvidenceNodeCountEvent);
                m_objBusinessLogic.FileFoundEvent += new BusinessLogic.FileFoundDelegate(m_objBusinessLogic_FileFoundEvent);
                m_objBusinessLogic.eUpdatePercentage_IStorageReader += new BusinessLogic.UpdatePercentage_IStorageReader(m_objBusinessLogic_eUpdatePercentage_IStorageReader);
                m_objBusinessLogic.SingleE01FileScannedCompletedEvent += new BusinessLogic.SingleE01FileScannedCompleted(m_objBusinessLogic_SingleE01FileScannedCompletedEvent);
                m_objBusinessLogic.ShowProgressWhileInsertingKeywordsEvent += new BusinessLogic.ShowProgressWhileInsertingKeywordsDelegate(m_objBusinessLogic_ShowProgressWhileInsertingKeywordsEvent);
                m_objBusinessLogic.ProcessKeyWordSearchResultsEvent += new BusinessLogic.ProcessKeyWordSearchResultsDelegate(m_objBusinessLogic_ProcessKeyWordSearchResultsEvent);
                m_objBusinessLogic.EnableOrDisableKeywordTreeviewEvent += new BusinessLogic.EnableOrDisableKeywordTreeviewDelegate(m_objBusinessLogic_EnableOrDisableKeywordTreeviewEvent);
                ckBox = new CheckBox();
                // The presenter shares this form's BusinessLogic instance rather than creating its
                // own.
                m_objAllFilePresenter = new AllFilePresenter(this.m_objBusinessLogic);

                // Each of the four progress dialogs is built from a ProgressDetails object
                // supplied by BusinessLogic for one ProgressType, and each hides its header and
                // footer.
                SendForReviewProgress.ProgressDetails progressObject = m_objBusinessLogic.GetProgressDetailsObject(MessageClass.ProgressType.BookMark);
                m_BookmarkProgress = new SendForReviewProgress(progressObject);
                m_BookmarkProgress.ShowHeaderAndFooters = false;

                //Keywords searching progress object
                SendForReviewProgress.ProgressDetails keywordProgressObject = m_objBusinessLogic.GetProgressDetailsObject(MessageClass.ProgressType.Keywords);
                m_KeywordsSearching = new SendForReviewProgress(keywordProgressObject);
                m_KeywordsSearching.ShowHeaderAndFooters = false;

                //Prepare for export
                SendForReviewProgress.ProgressDetails prepareExportProgressObject = m_objBusinessLogic.GetProgressDetailsObject(MessageClass.ProgressType.PreparingForExport);
                m_PrepareExportProgress = new SendForReviewProgress(prepareExportProgressObject);
                m_PrepareExportProgress.ShowHeaderAndFooters = false;

                SendForReviewProgress.ProgressDetails progressObject2 = m_objBusinessLogic.GetProgressDetailsObject(MessageClass.ProgressType.ImportCase);
                m_ImportCaseProgress = new SendForReviewProgress(progressObject2);
                m_ImportCaseProgress.ShowHeaderAndFooters = false;

                // Comparison is case-insensitive through ToUpper, so "demo" and "Demo" both take
                // this branch. A null license type throws here, and the exception is caught and
                // logged after all earlier setup has finished.
                if (p_LiceType.ToUpper() == "DEMO")
                {
                    MessageClass.IsDemoVersion = true;
                    this.Text += " Demo Version";
                }
                else if (p_LiceType.ToUpper() == "FULL")
                {
                    MessageClass.IsDemoVersion = false;
                    // A full license hides the three buy entries in the menu and toolbar.
                    tlSrpMenuItmBuy.Visible = false;
                    tlStpBtnBuy.Visible = false;
                    tssBuy.Visible = false;

                    // The registration success alert appears only when the activation code equals
                    // "101"; any other code shows nothing.
                    if (Convert.ToString(p_actCode) == "101")
                    {
                        SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_LICENSE_REGISTERED_SUCCESSFULLY, SysFramework.Tools.Choice.OK, IconType.Information);
                    }
                }
                else
                {
                    // Any license type other than DEMO or FULL falls back to demo mode and also
                    // shows an error alert.
                    MessageClass.IsDemoVersion = true;
                    this.Text += " Demo Version";
                    SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, "Invalid license.", Choice.OK, IconType.Error);
                    return;
                }
            }
          
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, CLASS_NAME, ex);
            }
        }
  
        /// <summary>
        /// Completion handler for the recursive-list worker; it performs no work.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_MailsTreeViewRecursiveListBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Expects e.Argument to be a folder TreeNode whose Tag is a TagValue, whose Tag is a
        /// NodeDetails, whose Tag is a Folder. A node of any other shape fails a cast, and the
        /// exception is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_MailsTreeViewRecursiveListBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (e.Argument != null)
                {
                    // The folder tree is disabled for the duration of the lookup. The finally
                    // block re-enables it even when the argument is null or a cast throws.
                    EnableOrDisableTreeView(trvFolder, false);
                    TreeNode node = (TreeNode)e.Argument;
                    BusinessLogic.TagValue tag = (BusinessLogic.TagValue)node.Tag;
                    BusinessLogic.NodeDetails objNodeDetail = (BusinessLogic.NodeDetails)tag.Tag;
                    TORTEZA.SysMessagingItems.Folder folder = (TORTEZA.SysMessagingItems.Folder)objNodeDetail.Tag;
                    // Maps the folder's reader id to its source file MD5, then asks for the
                    // recursive mail list of that folder path within the current case. The result
                    // is not kept here.
                    string ReaderMd5 = m_objBusinessLogic.GetSourceFileMd5FromReaderGUID(folder.m_objFolderID.m_objMailboxId.m_strReaderID);
                    m_objBusinessLogic.GetRecursiveMailsListForFolder(ReaderMd5, folder.m_folderPath, MessageClass.i_CurrentCaseID);
                }
               
            }
            catch(Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_MailsTreeViewRecursiveListBackgroundWorker_DoWork", ex);
            }
            finally
            {
                EnableOrDisableTreeView(trvFolder, true);
            }
        }
        /// <summary>
        /// When raised off the UI thread, Invoke calls this same method synchronously on the UI
        /// thread, where the else branch runs. With no keyword control, the call does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objBusinessLogic_eEnblDsblAddKeyword(bool p_bVal)
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new EnableDisableAddKeyword(m_objBusinessLogic_eEnblDsblAddKeyword), p_bVal);
                }
                else
                {
                    if (m_objKeywordSearchControl != null)
                    {
                        m_objKeywordSearchControl.EnableAddKeyword(p_bVal);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objBusinessLogic_eEnblDsblAddKeyword", ex);
            }

        }

        /// <summary>
        /// Adds one keyword node from the completed search, passing the total hit count as text.
        /// This handler does not marshal to the UI thread itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objBusinessLogic_eKeywordCompletion(BusinessLogic.KeywordSearchReturnParams p_objParam)
        {
            try
            {
                AddSingleKeywordToTreeView(p_objParam.Keyword, p_objParam.Path, p_objParam.TotalCount.ToString());
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objBusinessLogic_eKeywordCompletion", ex);
            }
        }

        /// <summary>
        /// Forwards straight to the keyword tree with no try block, so any exception reaches the
        /// code that raised the event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objBusinessLogic_EnableOrDisableKeywordTreeviewEvent(bool Enable)
        {
            EnableOrDisableTreeViewControl(trv_Keywords, Enable);
        }
       
        /// <summary>
        /// Passes the keyword and path to the keyword control, or logs an error when that control
        /// has not been created.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objBusinessLogic_ProcessKeyWordSearchResultsEvent(string Keyword, string Path)
        {
            if (m_objKeywordSearchControl != null)
            {
                m_objKeywordSearchControl.ProcessKeyWordSearchResult(Keyword, Path);

            }
            else
                m_objLogFile.LogError(CLASS_NAME, "m_objBusinessLogic_ProcessKeyWordSearchResultsEvent", "KeywordSearchControl object is null.");
        }
        

        /// <summary>
        /// Marshals to the UI thread, finds the node by its path and rewrites its caption. The text
        /// from GetNodeTextWithoutCount gets the count appended with no space, so "Inbox" with
        /// count 12 becomes "Inbox(12)".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objBusinessLogic_eUpdateNodeCount(SysTreeView treeView, string p_treeNodeName, int p_iCount)
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new UpdateTreeNodeCount_Name(m_objBusinessLogic_eUpdateNodeCount), treeView, p_treeNodeName, p_iCount);
                }
                else
                {
                   
                    TreeNode node = m_objBusinessLogic.FindTreeNodeByPath(treeView, p_treeNodeName, true);
                    string nodeText = GetNodeTextWithoutCount(node);
                    node.Text = nodeText + "(" + p_iCount + ")";
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objBusinessLogic_eUpdateNodeCount", ex);
            }
        }

        /// <summary>
        /// Shows the dialog held in m_CreateCaseProgress through ShowProgressDialog, with no try
        /// block or thread check here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objBusinessLogic_ShowProgressWhileInsertingKeywordsEvent()
        {
            ShowProgressDialog(m_CreateCaseProgress);
        }

        /// <summary>
        /// For realtime source file
        /// </summary>
        /// <param name="p_ReaderMd5"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objBusinessLogic_eRefreshEvidenceCount(string p_ReaderMd5)
        {
            try
            {
                // Each event starts a new dedicated thread running RefreshEvidCount_IfChange with
                // the MD5 as its argument, and this handler returns at once. A new Thread is a
                // foreground thread by default, and this try only covers creating and starting it.
                ParameterizedThreadStart Sthread = new ParameterizedThreadStart(RefreshEvidCount_IfChange);
                Thread t = new Thread(Sthread);
                t.Start(p_ReaderMd5);
               
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objBusinessLogic_eRefreshEvidenceCount", ex);
            }
        }

        /// <summary>
        /// Returns null when the lookup throws, including when m_objSearchControl has not been
        /// created, since that call then raises a NullReferenceException that is caught and logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        object m_objBusinessLogic_eGetSearchCellValue(object ItemId, string ColumnName)
        {
            object val = null;
            try
            {
                val = m_objSearchControl.GetCellValue(ItemId, ColumnName);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objBusinessLogic_eGetSearchCellValue", ex);
            }
            return val;
        }

        /// <summary>
        /// Updates the scan table row keyed by the E01 path. Success writes a Percent of "100 %"
        /// and the completed status; failure writes only the failed status, so Percent keeps its
        /// last value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objBusinessLogic_SingleE01FileScannedCompletedEvent(string E01FilePath, bool Success)
        {
            m_objLogFile.LogInformation("OutlookView---In m_objBusinessLogic_SingleE01FileScannedCompletedEvent");
            Dictionary<string, object> dict = new Dictionary<string, object>();
            try
            {
                if (Success)
                {
                    dict.Add("Percent", "100 %");
                    dict.Add("Status", MessageClass.GetEnumDescription(SourceFilesInfo.FileScanStatus.FileScanCompleted));
                    // m_E01ScanedFiles maps a case id to the E01 paths scanned successfully in
                    // that case. The first success for case 7 creates its list, and a repeated
                    // success for the same path is not added twice.
                    if (m_E01ScanedFiles.ContainsKey(MessageClass.i_CurrentCaseID))
                    {
                        if (!(m_E01ScanedFiles[MessageClass.i_CurrentCaseID].Contains(E01FilePath)))
                        {
                            m_E01ScanedFiles[MessageClass.i_CurrentCaseID].Add(E01FilePath);
                        }
                    }
                    else
                    {
                        List<string> E01Files = new List<string>();
                        E01Files.Add(E01FilePath);
                        m_E01ScanedFiles.Add(MessageClass.i_CurrentCaseID, E01Files);
                    }
                }
                else
                {
                    dict.Add("Status", MessageClass.GetEnumDescription(SourceFilesInfo.FileScanStatus.FileScanFailed));
                }
                m_objAllFileData.SetCellValueOfDT(E01FilePath, dict);

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objBusinessLogic_SingleE01FileScannedCompletedEvent", ex);
            }
            m_objLogFile.LogInformation("OutlookView---Out m_objBusinessLogic_SingleE01FileScannedCompletedEvent");
        }


        /// <summary>
        /// Writes the raw integer percentage to the row of MessageClass.SelectedE01FilePath. The
        /// success handler above writes the text "100 %" to the same column instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objBusinessLogic_eUpdatePercentage_IStorageReader(int Percentage)
        {
            m_objAllFileData.SetCellValueOfDT(MessageClass.SelectedE01FilePath, "Percent", Percentage);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objBusinessLogic_FileFoundEvent(SysFile p_SysFile)
        {
        }

        /// <summary>
        /// Runs when a bookmark pass ends. It stores the duplicate count and clears the stop flag,
        /// so the next pass does not start already stopped, then closes the bookmark progress
        /// dialog.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objBusinessLogic_AllEntriesAddedToEvidenceListEvent(int DupCount)
        {
            try
            {
                m_intDupEvidenceCount = DupCount;

                MessageClass.AddBookMark_StopClicked = false;
                CloseProgressForm(ref m_BookmarkProgress);


            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objBusinessLogic_AllEntriesAddedToEvidenceListEvent", ex);
            }
        }
        

        /// <summary>
        /// The stop flag is set only when the user answers Yes. The completion handler above clears
        /// it again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_Progress_StopClickedEvent()
        {
            try
            {
                DialogResult result = SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTI_MSG_STOP_BOOKMARK_CONFIRMATION, SysFramework.Tools.Choice.YESNO, IconType.Information);

                if (result == DialogResult.Yes)
                {
                    MessageClass.AddBookMark_StopClicked = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_Progress_StopClickedEvent", ex);
            }

        }

        /// <summary>
        /// Ignores a null dialog. When called from a thread other than the dialog's own, it
        /// re-invokes itself on that thread through Invoke before calling Close.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void CloseProgressForm(ref SendForReviewProgress p_progress)
        {
            try
            {
                if (p_progress != null)
                {
                    if (p_progress.InvokeRequired)
                    {
                        p_progress.Invoke(new CloseProgressFormDelegate(this.CloseProgressForm), p_progress);
                    }
                    else
                    {
                        p_progress.Close();
                    }

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CloseProgressForm", ex);
            }
        }

        /// <summary>
        /// Builds a Progress.ProgressDetails, a different type from the SendForReviewProgress
        /// details used in the constructor. Its title and labels are localized strings in the
        /// selected language, and it carries the count as text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Progress.ProgressDetails GetProgressDetailsObjectForBookMarks(int Count)
        {
            Progress.ProgressDetails progressObject = new Progress.ProgressDetails
            {
                FormTitle = m_objSYSLocal.GetString("BOOKMARK_TITLE", MessageClass.str_SelectedLanguage),
                objFont = m_font,
                ProgressCount = Count.ToString(),
                ProgressImage = MailExaminer.Properties.Resources.ProgressBar2,
                ProgressLabel = m_objSYSLocal.GetString("BOOKMARK_PROGRESS_LABEL", MessageClass.str_SelectedLanguage),
                StopButtonTitle = m_objSYSLocal.GetString("BOOKMARK_STOP_LABEL", MessageClass.str_SelectedLanguage)
            };
            return progressObject;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objBusinessLogic_EntryAddedToEvidenceListEvent(int Count)
        {
            
            
        }
        
        /// <summary>
        /// Adds each search folder reported by BusinessLogic to the search tree and logs any
        /// failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objBusinessLogic_eSearchFolderFound(object p_obj)
        {
            string func = "m_objBusinessLogic_eSearchFolderFound";

            try
            {
                AddFolderToSearchTreeView(p_obj);


            }
            catch (Exception ex)
            {

                m_objLogFile.LogError(CLASS_NAME, func, ex);
            }
            
        }
        

        /// <summary>
        /// Finds the evidence node for the reader by its MD5. It treats child 0 as mails and child
        /// 1 as attachments, and gives the reader node their sum: 10 mails and 4 attachments show
        /// 10, 4 and 14.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objBusinessLogic_UpdateEvidenceNodeCountEvent(EvidenceCountDetails objEvidenceCountDetails)
        {
            string func = "m_objBusinessLogic_UpdateEvidenceNodeCountEvent";
            TreeNode reader = null;
            
            try
            {
                if (objEvidenceCountDetails != null)
                {

                    reader = m_objBusinessLogic.findEvidenceTreeNode(trvEvidence, objEvidenceCountDetails.ReaderMd5);
                    if (reader != null)
                    {
                        // A reader node with fewer than two children makes Nodes[1] throw, and the
                        // exception is logged. A zero count leaves that node's caption unchanged,
                        // because UpdateEvidenceNodeCount skips counts that are not positive.
                        UpdateEvidenceNodeCount(reader.Nodes[0], objEvidenceCountDetails.MailsCount);
                        UpdateEvidenceNodeCount(reader.Nodes[1], objEvidenceCountDetails.AttachmentsCount);
                        UpdateEvidenceNodeCount(reader, objEvidenceCountDetails.MailsCount + objEvidenceCountDetails.AttachmentsCount);
                    }

                }
            }
            catch (Exception ex)
            {

                m_objLogFile.LogError(CLASS_NAME, func, ex);
            }
            finally
            {
                func = null;
            }
        }

        /// <summary>
        /// Acts only when count &gt; 0. It rebuilds the caption as the text without its count plus
        /// " (" and the formatted number and ")", marks NodeDetails.isCountShown and applies both
        /// through UpdateNode. Exceptions are discarded without logging.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void UpdateEvidenceNodeCount(TreeNode node, int count)
        {
            try
            {
                if (count > 0)
                {
                    string text = node.Text;
                    text = GetNodeTextWithoutCount(node);
                    text = text + " (" + m_objBusinessLogic.GetNumberInFormat(count) + ")";
                    BusinessLogic.TagValue tag = (BusinessLogic.TagValue)node.Tag;
                    BusinessLogic.NodeDetails nd = (BusinessLogic.NodeDetails)tag.Tag;
                    nd.isCountShown = true;
                    UpdateNode(node, text, tag);

                }
            }
            catch (Exception)
            { 
            
            }
        }


        /// <summary>
        /// Marshals to the UI thread, then applies the privilege mark to every view that currently
        /// holds rows: the evidence grid one id at a time, then the search and keyword result
        /// controls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objBusinessLogic_eUpdateEvidence_Search(List<string> p_objMailIds, bool IsPrivilege)
        {
            string func = "m_objBusinessLogic_eUpdateEvidence_Search";
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new OnPrivilege_UpdateEvidence_Search(m_objBusinessLogic_eUpdateEvidence_Search), p_objMailIds, IsPrivilege);

                }
                else
                {
                    // The evidence grid is updated only when the evidence list exists and its grid
                    // has at least one row.
                    if (m_objEvidenceList != null && m_objEvidenceList.ObjMailList.dataGridView_MailItems.Rows.Count > 0)
                    {
                        foreach (string item in p_objMailIds)
                        {
                            m_objEvidenceList.UpdateEvidenceGridView_Privilege(item, IsPrivilege);
                        }
                    }

                    if (m_objSearchControl != null && m_objSearchControl.CheckIfSearchResultsArePresent())
                    {
                        SetOrUnSetMarkAsPrivilegeToCellValue(m_objSearchControl, p_objMailIds, IsPrivilege);
                    }

                    if (m_objKeywordSearchControl != null && m_objKeywordSearchControl.CheckIfSearchResultsArePresent())
                    {
                        SetOrUnSetMarkAsPrivilegeToCellValue(m_objKeywordSearchControl, p_objMailIds, IsPrivilege);
                    }
                }
            }
            catch (Exception ex)
            {

                m_objLogFile.LogError(CLASS_NAME, func, ex);
            }
            finally
            {
                func = null;
            }
        }

        /// <summary>
        /// Converts each id string to a mail id object and sets the IsMarkAsPrivilage cell to the
        /// privilege image bytes, or to null to clear it. An exception on one id stops the loop for
        /// the ids after it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void SetOrUnSetMarkAsPrivilegeToCellValue(SearchUserControl objSearchControl, List<string> p_objMailIds, bool IsPrivilege)
        {
            string func = "SetOrUnSetMarkAsPrivilegeToCellValue";

            try
            {
                foreach (string objMailID in p_objMailIds)
                {
                    if (IsPrivilege == true)
                    {
                        objSearchControl.SetCellValue(MailID.GetMailIDObject(objMailID), "IsMarkAsPrivilage", MessageClass.PrilivegeImageBytes);
                    }
                    else
                    {
                        objSearchControl.SetCellValue(MailID.GetMailIDObject(objMailID), "IsMarkAsPrivilage", null);
                    }
                }
            }
            catch (Exception ex)
            {

                m_objLogFile.LogError(CLASS_NAME, func, ex);
            }
            finally
            {
                p_objMailIds = null;
                func = null;
            }
        }
    }
}
