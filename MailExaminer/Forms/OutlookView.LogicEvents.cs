/*
 * Handles events raised by the business-logic and evidence-list objects on the main form, and
 * keeps the form's controls, counts, images and localized text in line with them. Handlers that
 * can be raised off the UI thread check InvokeRequired and re-enter themselves through
 * Control.Invoke, so every control change runs on the UI thread. Case loading ends in
 * AllFilesDeserializedEvent, which loads search results, refreshes evidence counts, creates the
 * search and cruncher instances if absent, and re-enables the navigation bar and case menus. The
 * loading-circle helpers share the mgr_loadingCircle state, whose Enabled flag
 * m_objBusinessLogic_eCheckLoading reads to decide whether to show it again.
 */
namespace MailExaminer.Forms
{
    #region Namespace

    using TORTEZA.MailExaminerCommon;
    using CG.Controls.NavigationBar;
    using CommonUtility;//BootLog
    using DevComponents.DotNetBar;
    using log4net;//Log4Net Logging Mechanism
    using Logger;
    using MailExaminer.Classes;
    using MailPreview;//Headline Grid
    using MailXaminerAmazonReviewerClient;
    using MRG.Controls.UI;
    using SysFramework.Tools;
    using SysFramework.Tools.SysForm;
    using PrinoVexReviewUtil;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using System.Security.Principal;
    using System.ServiceModel;
    using System.Threading;
    using System.Windows.Forms;

    #endregion Namespace

    public partial class OutlookView : SysForm
    {
        #region EventHander

        /// <summary>
        /// Delete an item on evidence list (Selected or All)
        /// </summary>
        /// <param name="delOption"></param>
        /// <param name="evidenceType"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objBusinessLogic_eOnDeleteEvidence(string delOption, MessageClass.EvidenceType evidenceType)
        {
            // The function name is passed to the logger so that an error entry names the handler
            // it came from.
            string functionName = "m_objBusinessLogic_eOnDeleteEvidence";
            int reti = default(int);
            try
            {
                // The option arrives as the literal menu text, so an option string matching
                // neither case does nothing.
                switch (delOption)
                {
                    // Deleting the current item hands the work to the evidence list, and its
                    // return value is kept in reti.
                    case "Delete current item":
                        {
                            reti = m_objEvidenceList.delCurrContactEvidence();
                            break;
                        }

                    case "Delete selected items":
                        {
                            if (reti == 0)
                            {
                                UtilShowAlert(MessageClass.constants.UTIL_MSG_EMPTY_EVIDENCE_LIST, Choice.OK, IconType.Info);
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, functionName, ex);
            }
        }

        /// <summary>
        /// Returns the image requested by the business logic
        /// </summary>
        /// <param name="objImageRequired"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Image m_objBusinessLogic_GetImageEvent(ContextMenuClass.RequiredImage objImageRequired)
        {
            string functionName = "m_objBusinessLogic_GetImageEvent";
            Image retimg = null;

            try
            {
                retimg = GetImage(objImageRequired);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, functionName, ex);
            }
            return retimg;
        }

        /// <summary>
        /// To Show Exported Drive full Infromation (Repeatedly)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objBusinessLogic_eDriveFullInfo()
        {
            string functionName = "m_objBusinessLogic_eDriveFullInfo";
            try
            {
                // The business logic can raise this event from a worker thread, so the call is
                // marshalled to the UI thread first. Invoke is synchronous, so the raising thread
                // waits until the whole alert loop below has finished.
                if (this.InvokeRequired)  //If form need invoking
                {
                    // The marshalled call re-enters this same method on the UI thread, where
                    // InvokeRequired is false and the else branch runs.
                    this.Invoke(new ExportDriveFullInfo(m_objBusinessLogic_eDriveFullInfo));
                }
                else
                {

                    DriveInfo drvInfo;
                    float m_flExportDrSpacefull;
                    // The alert is shown before free space is checked, so the user sees it at
                    // least once even if space was freed in the meantime; it repeats until the
                    // drive has more than 10 MB free.
                    do
                    {
                        UtilShowAlert(MessageClass.constants.UTIL_MSG_DRIVE_FULL_INFO, Choice.OK, IconType.Exclamation);

                        // Free space is measured on the root of the export destination, so a path
                        // such as D:\Exports\Case1 is checked as D:\.
                        drvInfo = new DriveInfo(Path.GetPathRoot(MessageClass.str_ExportDestPath));
                        // AvailableFreeSpace is a long and 1024 * 1024 is an int, so the division
                        // is integer and truncates before the float is stored. For example,
                        // 15,000,000 bytes gives 14 and ends the loop, while 11,534,335 bytes
                        // gives 10.99, truncated to 10, so the alert shows again.
                        m_flExportDrSpacefull = (drvInfo.AvailableFreeSpace) / (1024 * 1024);
                    } while (m_flExportDrSpacefull <= 10);

                    // This is reached only after the loop exits with more than 10 MB free, so the
                    // business logic resumes only then. If DriveInfo or the alert throws, the
                    // catch below logs the error and this call is skipped.
                    m_objBusinessLogic.ResumeDriveWaitOne();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, functionName, ex);
            }
        }

        /// <summary>
        /// To Disable Toolstrip Buttons (in Toolstrip "File" Menu)
        /// </summary>
        /// <param name="p_bIsEnable">True - Enable | False - Disable AddFile & Export Button</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objEvidenceList_eDisableToolStripButtons(bool p_bIsEnable)
        {
            string functionName = "m_objEvidenceList_eDisableToolStripButtons";
            try
            {
                // The evidence list can raise this from a background thread, so the change is
                // passed to the UI thread along with the flag.
                if (this.InvokeRequired)  //If form need invoking
                {
                    this.Invoke(new EnableDisableAddFileNExportButton(m_objEvidenceList_eDisableToolStripButtons), new object[] { p_bIsEnable });
                }
                else
                {
                    // The toolbar Add File and Export buttons and the Add File menu item are
                    // switched together, so they never disagree.
                    toolStripButton_AddFile.Enabled = p_bIsEnable;
                    toolStripBtn_Export.Enabled = p_bIsEnable;
                    addFileToolStripMenuItem.Enabled = p_bIsEnable;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, functionName, ex);
            }
        }

        /// <summary>
        /// To Disable Treeview
        /// </summary>
        /// <param name="p_objTreeVIew"></param>
        /// <param name="p_bIsEnable">True - Enable | False - Disable</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objEvidenceList_eDisableEvidenceTreeView(TreeView p_objTreeVIew, bool p_bIsEnable)
        {
            string functionName = "m_objEvidenceList_eDisableEvidenceTreeView";
            try
            {
                // The tree view parameter only rides along in the Invoke arguments; the UI-thread
                // branch always acts on trvEvidence.
                if (this.InvokeRequired)  //If form need invoking
                {
                    this.Invoke(new EnablerOrDisableTreeView(m_objEvidenceList_eDisableEvidenceTreeView), new object[] { p_objTreeVIew, p_bIsEnable });
                }
                else
                {
                    // Disabling the tree stops the user selecting evidence nodes while the
                    // evidence list is busy.
                    trvEvidence.Enabled = p_bIsEnable;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, functionName, ex);
            }
        }

        /// <summary>
        ///  enable toolstrip btn & toolstrip menu - 'AddToEvidence'
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objEvidenceList_eEnableAddToEvidence()
        {
            // The in-progress flag is cleared in every case, even when the button stays disabled
            // below.
            MessageClass.IsAddToEvidenceisGoingOn = false;

            // When the evidence list is the active panel, Add To Evidence would target evidence
            // already in the list, so the controls stay disabled there.
            if (MessageClass.m_strCurrentContext != "exNavigationPanel_EvidenceList")   // Not enabled while the evidence list is the current context
            {

                EnableAddToEvidence();
            }
        }

        /// <summary>
        /// Shows the loading indicator only when it is not already shown; mgr_loadingCircle.Enabled
        /// is the flag that m_objBusinessLogic_DisableLoadingToolStrip clears, so a repeated call
        /// does not restart an active circle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objBusinessLogic_eCheckLoading()
        {
            string functionName = "m_objBusinessLogic_eCheckLoading";
            try
            {
                // This reads a control property without an InvokeRequired check, while the method
                // it calls marshals itself onto the UI thread if needed.
                if (this.mgr_loadingCircle.Enabled == false)
                {
                    this.m_objBusinessLogic_EnableLoadingToolStrip();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, functionName, ex);
            }
        }

        #endregion EventHander

        #region Utility

        /// <summary>
        /// Get the instance of Image from resource file based on the Image requested
        /// </summary>
        /// <param name="objImageRequired"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Image GetImage(ContextMenuClass.RequiredImage objImageRequired)
        {
            try
            {
                // Enum values with no case fall through to the return of null below, as does any
                // exception.
                switch (objImageRequired)
                {
                    // Export and Evidence reuse the toolbar button images, so a context-menu entry
                    // looks the same as its toolbar button.
                    case ContextMenuClass.RequiredImage.Export:
                        {
                            return this.toolStripBtn_Export.Image;
                        }

                    case ContextMenuClass.RequiredImage.Evidence:
                        {
                            return this.toolStripButton_AddToEvidenceList.Image;
                        }

                    case ContextMenuClass.RequiredImage.Delete:
                        {
                            return MailExaminer.Properties.Resources.m_exit;
                        }

                    case ContextMenuClass.RequiredImage.AddComments:
                        {
                            return MailExaminer.Properties.Resources.AddComments_32;
                        }

                    case ContextMenuClass.RequiredImage.SendForReview:
                        {
                            return MailExaminer.Properties.Resources.Review_32;
                        }

                    // View and SendForReview return the same resource image.
                    case ContextMenuClass.RequiredImage.View:
                        {
                            return MailExaminer.Properties.Resources.Review_32;
                        }

                    case ContextMenuClass.RequiredImage.Search:
                        {
                            return MailExaminer.Properties.Resources.search34;
                        }

                    case ContextMenuClass.RequiredImage.MarkPrivilege:
                        {
                            return MailExaminer.Properties.Resources.Lock;
                        }

                    case ContextMenuClass.RequiredImage.UnMarkPrivilege:
                        {
                            return MailExaminer.Properties.Resources.unlock;
                        }

                    case ContextMenuClass.RequiredImage.Stop:
                        {
                            return MailExaminer.Properties.Resources.stop_scanning;
                        }

                    case ContextMenuClass.RequiredImage.Remove:
                        {
                            return MailExaminer.Properties.Resources.remove;
                        }

                    case ContextMenuClass.RequiredImage.Restart:
                        {
                            return MailExaminer.Properties.Resources.restart;
                        }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetImage", ex);
            }
            // A null result reaches the business logic through m_objBusinessLogic_GetImageEvent,
            // so a context-menu entry for an unmatched value gets no image.
            return null;
        }

        /// <summary>
        /// Completes the case loading once all files are deserialized
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AllFilesDeserializedEvent()
        {
            // The finally block below hides the loading circle and clears
            // IsDeserializationInProgress whether or not any step fails, so a failed load does not
            // leave the form marked as busy.
            string functionName = "AllFilesDeserializedEvent";
            try
            {
                // Search results for the current case are loaded before the counts are refreshed
                // and before the search instances are checked.
                m_objBusinessLogic.InitSearchResultsFromDbArchivePath(MessageClass.i_CurrentCaseID);

                // Evidence node counts are rebuilt from the tree after deserialization, so the
                // labels match the loaded case.
                UpdateAllEvidenceNodeTypeCount();

                // The search instance is created only if it does not yet exist, so reopening or
                // reloading a case does not create a second one.
                if (!m_objBusinessLogic.IsSearchObjectInstianted(MailXaminerCommonUtility.SearchInstanceType.SearchInstance))
                {
                    m_objBusinessLogic.CreateSearchInstance(MessageClass.str_DynamicDllsPath + "\\" +
                                                            "PrinoVex.ISearch.EMLSearch.dll", MessageClass.str_AppDestinationPath,
                                                            MailXaminerCommonUtility.SearchInstanceType.SearchInstance);
                }
                // The cruncher instance is built from the same library and destination path as the
                // search instance and is told apart only by its instance type.
                if (!m_objBusinessLogic.IsSearchObjectInstianted(MailXaminerCommonUtility.SearchInstanceType.CruncherInstance))
                {
                    m_objBusinessLogic.CreateSearchInstance(MessageClass.str_DynamicDllsPath + "\\" +
                                             "PrinoVex.ISearch.EMLSearch.dll", MessageClass.str_AppDestinationPath,
                                                             MailXaminerCommonUtility.SearchInstanceType.CruncherInstance);
                }

                // The navigation bar and the Save and Close case menus are enabled only after the
                // search instances exist, so the user cannot move to a panel or close the case
                // halfway through loading.
                EnableOrDisableNavigationBar(this.exNavigationBar, true);

                EnableOrDisableToolStripMenuItem(this.saveCaseToolStripMenuItem, true);
                EnableOrDisableToolStripMenuItem(this.closeCaseToolStripMenuItem, true);

                EnableToolStripControlsAfterDeserializaton();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, functionName, ex);
            }
            finally
            {
                // Because this runs in finally, the loading indicator is always hidden here, even
                // when a step above threw and was logged.
                m_objBusinessLogic_DisableLoadingToolStrip();
                MessageClass.IsDeserializationInProgress = false;
                functionName = null;
            }
        }

        /// <summary>
        /// To Update the Evidence Node Count
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateAllEvidenceNodeTypeCount()
        {
            // The counts object stays null if the business logic throws, and the catch then logs
            // the error with no node updated.
            EvidenceCountDetails objEvidenceCount = null;
            int iTotalCount = 0;

            try
            {
                // The business logic counts mails and attachments from the evidence tree and the
                // tracked source files.
                objEvidenceCount = m_objBusinessLogic.GetAllEvidenceCount_Type(trvEvidence, m_SourceFilesInTreeView);

                // The code assumes m_objEvidenceAll has mails at child 0 and attachments at child
                // 1; with fewer than two children, the indexer throws and the catch logs it.
                UpdateEvidenceNodeCount(m_objEvidenceAll.Nodes[0], objEvidenceCount.MailsCount);
                UpdateEvidenceNodeCount(m_objEvidenceAll.Nodes[1], objEvidenceCount.AttachmentsCount);

                // The parent node shows the sum of its two children; for example, 120 mails and 30
                // attachments show 150.
                iTotalCount = objEvidenceCount.MailsCount + objEvidenceCount.AttachmentsCount;
                UpdateEvidenceNodeCount(m_objEvidenceAll, iTotalCount);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "UpdateAllEvidenceNodeTypeCount", ex);
            }
        }

        /// <summary>
        /// To Update Evidence Tree Node Count
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateEvidenceTreeNodeCount(string p_ReaderMD5)
        {
            try
            {
                // Only the business logic's node count for this reader is refreshed here, and its
                // result is not used; RefreshEvidCount_IfChange also updates the type counts
                // afterwards.
                m_objBusinessLogic.GetEvidenceTreeNodeCount(p_ReaderMD5);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "UpdateEvidenceTreeNodeCount", ex);
            }
        }

        /// <summary>
        /// Refreshes the evidence tree node counts for the given reader
        /// </summary>
        /// <param name="p_ReaderMd5">Reader MD5 identifier</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RefreshEvidCount_IfChange(object p_ReaderMd5)
        {
            // The parameter is typed object, which lets the method be called with an untyped state
            // argument; it is converted to a string before use.
            string p_strReaderMD5 = string.Empty;
            try
            {
                // Convert.ToString returns an empty string for null, so a null argument is passed
                // to the business logic as an empty identifier.
                p_strReaderMD5 = Convert.ToString(p_ReaderMd5);
                m_objBusinessLogic.GetEvidenceTreeNodeCount(p_strReaderMD5);
                // After the reader's own count changes, the All Evidence totals are recomputed so
                // parent and child nodes stay consistent.
                UpdateAllEvidenceNodeTypeCount();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "RefreshEvidCount_IfChange", ex);
            }
        }

        /// <summary>
        /// To Enable/Disable Navigation Bar
        /// </summary>
        /// <param name="objNavigationBar"></param>
        /// <param name="Enabled"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnableOrDisableNavigationBar(CG.Controls.NavigationBar.ExNavigationBar objNavigationBar, bool Enabled)
        {
            try
            {
                // The marshalled call carries both the bar and the flag, so it re-enters this
                // method on the UI thread with the same arguments.
                if (this.InvokeRequired)  //If form need invoking
                {
                    this.Invoke(new EnableOrDisableNavigationBarDelegate(EnableOrDisableNavigationBar), new object[] { objNavigationBar, Enabled });
                }
                else
                {
                    objNavigationBar.Enabled = Enabled;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "EnableOrDisableNavigationBar", ex);
            }
        }

        /// <summary>
        /// To Initialize Search After deserialization
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objBusinessLogic_eInitialiseSearchUserControlAfterDeserialization(string SearchResultsArchivePath)
        {
            try
            {

                // The null check runs before marshalling, and the marshalled call checks again on
                // the UI thread before creating anything, so an existing search control is never
                // replaced.
                if (m_objSearchControl == null)
                {
                    if (this.InvokeRequired)  //If form need invoking
                    {
                        this.Invoke(new delegate_initSearchUserControl(m_objBusinessLogic_eInitialiseSearchUserControlAfterDeserialization), new object[] { SearchResultsArchivePath });
                    }
                    else
                    {
                        // The display options copy the global setting for the Remove Duplicates
                        // button, so the control is built with that choice already applied.
                        SearchUserControlDisplayOptions objDisplayOption = new SearchUserControlDisplayOptions();
                        objDisplayOption.btnRemoveDuplicates = MessageClass.ShowRemoveDuplicatesButton;

                        // The new control is bound to the Search navigation panel by its name and
                        // loads results from the given archive path.
                        m_objSearchControl = CreateSearchUserControlObject(SearchResultsArchivePath, true, "exNavigationPanel_Search", objDisplayOption);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objBusinessLogic_eInitialiseSearchUserControlAfterDeserialization", ex);
            }
        }

        /// <summary>
        /// To Initialise SYSLocalLibrary
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitialiseSYSLocalLibrary()
        {
            // The resource manager reads strings from this assembly's resources, and m_objSYSLocal
            // must be set before initLocalizationStrings runs.
            m_objSYSLocal = new SYSLocalLibrary.ClassResourceManager("MailExaminer.MailExaminer", Assembly.GetExecutingAssembly());
            // The same manager is published through MessageClass.LocaleManager so that other code
            // can use it.
            MessageClass.LocaleManager = m_objSYSLocal;
        }

        /// <summary>
        /// Initialising Form Controlls with SYSLocal Library's String Based on the Selected Language
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void initLocalizationStrings()
        {
            #region Form Header

            this.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_CAPTION_FORMHEADER", MessageClass.str_SelectedLanguage);

            #endregion Form Header

            #region ToolStripMenu Info

            // Menu items take their text from OUTLOOKVIEWFORM_TOOLSTRIPMENU keys, and each is
            // looked up in the selected language.
            this.fileToolStripMenuItem1.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_FILE", MessageClass.str_SelectedLanguage);
            this.newCaseToolStripMenuItem.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_NEWCASE", MessageClass.str_SelectedLanguage);
            this.openCaseToolStripMenuItem.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_OPENCASE", MessageClass.str_SelectedLanguage);
            this.saveCaseToolStripMenuItem.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_SAVECASE", MessageClass.str_SelectedLanguage);
            this.closeCaseToolStripMenuItem.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_CLOSECASE", MessageClass.str_SelectedLanguage);
            this.addFileToolStripMenuItem.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_ADDFILE", MessageClass.str_SelectedLanguage);
            this.ImportReviewtoolStripMenuItem.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_IMPORTREVIEWFILE", MessageClass.str_SelectedLanguage);
            this.exitToolStripMenuItem1.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_EXIT", MessageClass.str_SelectedLanguage);

            this.optionsToolStripMenuItem.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_OPTIONS", MessageClass.str_SelectedLanguage);
            this.fontToolStripMenuItem.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_FONT", MessageClass.str_SelectedLanguage);
            this.importCaseToolStripMenuItem.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_IMPORT_CASE", MessageClass.str_SelectedLanguage);
            this.changeFontToolStripMenuItem.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_CHANGE_FONT", MessageClass.str_SelectedLanguage);
            this.applyDefaultToolStripMenuItem.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_SET_DEFAULT", MessageClass.str_SelectedLanguage);
            this.languageToolStripMenuItem.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_LANG", MessageClass.str_SelectedLanguage);
            this.toolStripSettings.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_SETTING", MessageClass.str_SelectedLanguage);
            this.toolStripServiceSettings.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_SERVICE_SETTING", MessageClass.str_SelectedLanguage);
            this.toolStripMailSettings.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_MAILSETTING", MessageClass.str_SelectedLanguage);

            this.toolStripCaseDirSetting.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_CHANGE_DIRECTORY_SETTINGS", MessageClass.str_SelectedLanguage);

            this.startToolStripMenuItem.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_SERVICE_START", MessageClass.str_SelectedLanguage);
            this.stopToolStripMenuItem.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_SERVICE_STOP", MessageClass.str_SelectedLanguage);

            this.toolStripButton_LogReport.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_LOGS", MessageClass.str_SelectedLanguage);

            this.hToolStripMenuItem.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_HELP", MessageClass.str_SelectedLanguage);
            this.aboutUSToolStripMenuItem1.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_ABOUTUS", MessageClass.str_SelectedLanguage);
            this.helpContentsToolStripMenuItem1.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_HELPCONTENT", MessageClass.str_SelectedLanguage);
            this.activateProductToolStripMenuItem1.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_ACTIVATEPRODUCT", MessageClass.str_SelectedLanguage);

            #endregion ToolStripMenu Info

            #region For Toolstrip

            this.toolStripButton_Home.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_HOME", MessageClass.str_SelectedLanguage);
            this.toolStripSearch.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_SEARCH", MessageClass.str_SelectedLanguage);
            // The toolbar Add File button shares its key with the Add File menu item, so both show
            // the same text; Activate, Buy and Exit also share keys with their menu items.
            this.toolStripButton_AddFile.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_ADDFILE", MessageClass.str_SelectedLanguage);
            this.toolStripBtn_Export.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENUBUTTON_EXPORT", MessageClass.str_SelectedLanguage);
            this.toolStripButton_AddToEvidenceList.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENUBUTTON_ADDTOEVIDENCE", MessageClass.str_SelectedLanguage);
            this.toolStripButtonActivate.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_ACTIVATEPRODUCT", MessageClass.str_SelectedLanguage);
            this.tlSrpMenuItmBuy.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_BUYPRODUCT", MessageClass.str_SelectedLanguage);
            this.tlStpBtnBuy.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_BUYPRODUCT", MessageClass.str_SelectedLanguage);
            this.toolStripButtonExit.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_EXIT", MessageClass.str_SelectedLanguage);
            this.tolStrButton_ViewEvidence.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_VIEWEVIDENCE", MessageClass.str_SelectedLanguage);
            // Tooltips use their own TOOLTIP keys, separate from the button captions.
            this.toolStripButton_AddToEvidenceList.ToolTipText = m_objSYSLocal.GetString("TOOLTIP_MSG_ADD_TO_EVIDENCE", MessageClass.str_SelectedLanguage);
            this.toolStripBtn_Export.ToolTipText = m_objSYSLocal.GetString("TOOLTIP_MSG_EXPORT", MessageClass.str_SelectedLanguage);

            this.toolStripButton_Privilege.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_PRIVILEGE", MessageClass.str_SelectedLanguage);
            this.toolStripButton_RemovePrivilege.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_REMOVEPRIVILEGE", MessageClass.str_SelectedLanguage);

            #endregion For Toolstrip

            #region For Navigation Panel

            // The navigation panel captions are localized here, while code elsewhere in this class
            // still identifies panels by their control names, such as exNavigationPanel_Search.
            this.exNavigationPanel_Mails.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_NAVIGATIONPANEL_MAILS", MessageClass.str_SelectedLanguage);
            this.exNavigationPanel_EvidenceList.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_NAVIGATIONPANEL_EVIDENCE", MessageClass.str_SelectedLanguage);
            this.exNavigationPanel_Search.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_NAVIGATIONPANEL_SEARCH", MessageClass.str_SelectedLanguage);
            this.exNavigationPanel_Attachments.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_NAVIGATIONPANEL_ATTACHMENTS", MessageClass.str_SelectedLanguage);
            this.exNavigationPanel_Contacts.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_NAVIGATIONPANEL_CONTACTS", MessageClass.str_SelectedLanguage);
            this.exNavigationPanel_Keyword.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_NAVIGATIONPANEL_KEYWORDS", MessageClass.str_SelectedLanguage);

            #endregion For Navigation Panel

            #region StatusBar Info

            // The status-bar captions set here are separate from any count values shown elsewhere.
            this.lblTotalFilesCount.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_LABEL_FILECOUNT", MessageClass.str_SelectedLanguage);
            this.lblSelectedFile.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_LABEL_SELECTEDFILE", MessageClass.str_SelectedLanguage);
            this.lblIndexingPercentage.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_LABEL_INDEXING", MessageClass.str_SelectedLanguage);
            this.label_UnreadMails.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_LABEL_UNREADMAILS", MessageClass.str_SelectedLanguage);
            this.label_dup.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_LABEL_DUPLICATE", MessageClass.str_SelectedLanguage);
            this.lbl_Attachment_info.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_LABEL_ATTACHMENTS", MessageClass.str_SelectedLanguage);
            this.label_deletedMails.Text = m_objSYSLocal.GetString("OUTLOOKVIEWFORM_LABEL_DELETEDMAILS", MessageClass.str_SelectedLanguage);

            #endregion StatusBar Info
        }

        /// <summary>
        /// Export the File(s) as procedeed(after ToolstripBtnExport) in the Check EvidenceList
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objEvidenceList_e_ExportCheckedItems()
        {
            // Checked-item export reuses the toolbar Export click handler, passing null for sender
            // and event arguments, so both paths run the same export code.
            toolStripBtn_Export_Click(null, null); //Export
        }

        /// <summary>
        /// Shows the busy indicator without touching the indexing indicators; the overload below
        /// also shows or hides them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objBusinessLogic_EnableLoadingToolStrip()
        {
            try
            {
                // Business-logic threads call this, so the call is marshalled and re-enters here
                // on the UI thread.
                if (this.InvokeRequired)  //If form need invoking
                {
                    this.Invoke(new EnableToolStripControls(m_objBusinessLogic_EnableLoadingToolStrip));
                }
                else
                {
                    try
                    {
                        // The progress label gets a visible colour again, since
                        // m_objBusinessLogic_DisableLoadingToolStrip hides it by matching the
                        // toolbar background.
                        toolStripProgressLoading.ForeColor = Color.MidnightBlue;

                        // Setting Enabled to true is the state m_objBusinessLogic_eCheckLoading
                        // tests, so after this call it will not show the indicator again.
                        mgr_loadingCircle.Enabled = true;
                        mgr_loadingCircle.Visible = true;
                        mgr_loadingCircle.Active = true;
                        mgr_loadingCircle.Color = Color.CornflowerBlue;


                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "m_objBusinessLogic_EnableLoadingToolStrip", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objBusinessLogic_EnableLoadingToolStrip", ex);
            }
        }

        /// <summary>
        /// Same as the parameterless version, but also shows or hides the indexing circle, its
        /// label and their panels according to p_showIndexing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objBusinessLogic_EnableLoadingToolStrip(bool p_showIndexing)
        {
            try
            {
                if (this.InvokeRequired)  //If form need invoking
                {
                    // The flag is carried in the Invoke argument array so that the UI-thread call
                    // gets the same value.
                    this.Invoke(new EnableToolStripControlsIndexLoading(m_objBusinessLogic_EnableLoadingToolStrip), new object[] { p_showIndexing });
                }
                else
                {
                    try
                    {
                        toolStripProgressLoading.ForeColor = Color.MidnightBlue;
                        mgr_loadingCircle.Enabled = true;
                        mgr_loadingCircle.Visible = true;
                        mgr_loadingCircle.Active = true;
                        mgr_loadingCircle.Color = Color.CornflowerBlue;

                        // The index circle's colour is set even when it is about to be hidden, so
                        // it already matches the main circle when shown later.
                        mrg_indexLoading.Color = Color.CornflowerBlue;

                        // The indexing label, circle and both panels all follow the one flag, so
                        // passing false hides the whole indexing area.
                        lblIndexingPercentage.Visible = p_showIndexing;
                        lblIndexingPercentage.Enabled = p_showIndexing;

                        mrg_indexLoading.Visible = p_showIndexing;
                        mrg_indexLoading.Enabled = p_showIndexing;
                        mrg_indexLoading.Active = p_showIndexing;

                        pnlIndexLoadingCircle.Visible = p_showIndexing;
                        pnlIndexingLabel.Visible = p_showIndexing;



                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "m_objBusinessLogic_EnableLoadingToolStrip", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objBusinessLogic_EnableLoadingToolStrip", ex);
            }
        }

        /// <summary>
        /// Hides the main busy indicator and sets its Enabled flag to false, which lets
        /// m_objBusinessLogic_eCheckLoading show it again later; the indexing controls are not
        /// touched here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objBusinessLogic_DisableLoadingToolStrip()
        {


            try
            {
                if (this.InvokeRequired)  //If form need invoking
                {
                    // Marshalled like the enable methods; the UI-thread call re-enters this
                    // method.
                    this.Invoke(new DisableToolStipControls(m_objBusinessLogic_DisableLoadingToolStrip));
                }
                else
                {
                    try
                    {

                        // Clearing Enabled, Visible and Active together stops the animation and
                        // marks the indicator as hidden for m_objBusinessLogic_eCheckLoading.
                        mgr_loadingCircle.Enabled = false;
                        mgr_loadingCircle.Visible = false;
                        mgr_loadingCircle.Active = false;

                        // The progress label is hidden by giving its text the toolbar background
                        // colour rather than setting Visible, so the layout does not shift; the
                        // enable methods restore MidnightBlue.
                        toolStripProgressLoading.ForeColor = toolStrip1.BackColor;

                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "m_objBusinessLogic_DisableLoadingToolStrip", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objBusinessLogic_DisableLoadingToolStrip", ex);
            }

        }

        #endregion Utility
    }
}
