/*
 * Wires the mail list control on the OutlookView form to this form's handlers and supplies the
 * helpers those handlers use. registerMailListEvents subscribes handlers to the control's events.
 * Some handlers answer the control's queries, such as column names, grouping, sorting, header
 * checkbox settings, the selected folder node and the data table to show. They read the folder
 * tree trvFolder and form fields. Other handlers toggle toolbar options, forward to the
 * evidence-list methods, or sync the tree node's check state. Alongside these are a field-name
 * mapper for search templates, a loop that calls Start_StopService for each service, a CPU-usage
 * sampler started once per timer tick, and a license check that drives the activation dialog.
 */
#region NameSpaces

using System;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Security;
using System.Threading;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.ServiceProcess;
using System.ServiceModel;
using System.Windows.Forms.DataVisualization.Charting;

using MailExaminer.Classes;

using SelriVel.UI.MailPreview;

using SysFramework.Tools;





using Microsoft.Win32;




#endregion

namespace MailExaminer.Forms
{
    public partial class OutlookView
    {

        #region Private Methods

        /// <summary>
        /// Maps a template name to a RegularExpressionTemplate by its lowercase suffix, so
        /// "Subject_EndsWith" becomes "subject_endswith" and gives EndsWith. The StartsWith suffix
        /// is tested first, and any other suffix gives None. A null RegexTemplate makes ToLower
        /// throw. That exception is caught and logged, and None is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private RegularExpressionTemplate GetRegexTemplateObject(String RegexTemplate)
        {
            // None stays the result unless a suffix matches, and also when the lookup throws.
            RegularExpressionTemplate regularExpressionTemplate = RegularExpressionTemplate.None;
            try
            {
                // Lowercasing both times makes the suffix test case-insensitive, so "STARTSWITH"
                // and "StartsWith" both match.
                if (RegexTemplate.ToLower().EndsWith("startswith"))
                {
                    regularExpressionTemplate = RegularExpressionTemplate.StartsWith;
                }
                else if (RegexTemplate.ToLower().EndsWith("endswith"))
                {
                    regularExpressionTemplate = RegularExpressionTemplate.EndsWith;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetRegexTemplateObject", ex);
            }
            return regularExpressionTemplate;
        }

        /// <summary>
        /// Chooses the field name a search should use for a field and template pair. Both arguments
        /// go through Convert.ToString, so null becomes an empty string and matches no case. For
        /// Subject, Body, SenderEmailAddress, To, CC and BCC paired with StartsWith or EndsWith, it
        /// returns the matching concatenated-field constant. For the global field paired with the
        /// Regex template, it returns "AllNotAnalyzed". Every other pair returns p_FieldName
        /// itself, as the original object and not its string form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private object GetProperFieldName(object p_FieldName, object SelectedTemplate)
        {
            // The input object is the default result, so unmatched pairs and caught exceptions
            // hand back what the caller passed.
            object objFieldName = p_FieldName;
            try
            {
                String strFieldName = Convert.ToString(p_FieldName);
                String strTemplateName = Convert.ToString(SelectedTemplate);
                // Case labels match by exact, case-sensitive string equality, unlike the lowercase
                // suffix test in GetRegexTemplateObject. A field name that differs only in case
                // falls through to default.
                switch (strFieldName)
                {
                    case m_FieldName_Subject:
                        {
                            switch (strTemplateName)
                            {
                                case m_RegExpTemplate_StartsWith:
                                    objFieldName = m_Concatenated_Field_Subject_StartsWith;
                                    break;

                                case m_RegExpTemplate_EndsWith:
                                    objFieldName = m_Concatenated_Field_Subject_EndsWith;
                                    break;
                            }
                            break;
                        }
                    case m_Field_Name_Body:
                        {
                            switch (strTemplateName)
                            {
                                case m_RegExpTemplate_StartsWith:
                                    objFieldName = m_Concatenated_Field_Body_StartsWith;
                                    break;

                                case m_RegExpTemplate_EndsWith:
                                    objFieldName = m_Concatenated_Field_Body_EndsWith;
                                    break;
                            }
                            break;
                        }

                    case m_FieldName_SenderEmailAddress:
                        {
                            switch (strTemplateName)
                            {
                                case m_RegExpTemplate_StartsWith:
                                    objFieldName = m_Concatenated_Field_Sender_StartsWith;
                                    break;

                                case m_RegExpTemplate_EndsWith:
                                    objFieldName = m_Concatenated_Field_Sender_EndsWith;
                                    break;
                            }
                            break;
                        }
                    case m_FieldName_To:
                        {
                            switch (strTemplateName)
                            {
                                case m_RegExpTemplate_StartsWith:
                                    objFieldName = m_Concatenated_Field_To_StartsWith;
                                    break;

                                case m_RegExpTemplate_EndsWith:
                                    objFieldName = m_Concatenated_Field_To_EndsWith;
                                    break;
                            }
                            break;
                        }
                    case m_FieldName_CC:
                        {
                            switch (strTemplateName)
                            {
                                case m_RegExpTemplate_StartsWith:
                                    objFieldName = m_Concatenated_Field_CC_StartsWith;
                                    break;

                                case m_RegExpTemplate_EndsWith:
                                    objFieldName = m_Concatenated_Field_CC_EndsWith;
                                    break;
                            }
                            break;
                        }
                    case m_FieldName_BCC:
                        {
                            switch (strTemplateName)
                            {
                                case m_RegExpTemplate_StartsWith:
                                    objFieldName = m_Concatenated_Field_BCC_StartsWith;
                                    break;

                                case m_RegExpTemplate_EndsWith:
                                    objFieldName = m_Concatenated_Field_BCC_EndsWith;
                                    break;
                            }
                            break;
                        }
                    // The global field has only a Regex mapping. A StartsWith or EndsWith template
                    // with the global field leaves the input unchanged.
                    case m_FieldName_Global:
                        {
                            switch (strTemplateName)
                            {
                                case m_RegExpTemplate_Regex:
                                    objFieldName = "AllNotAnalyzed";
                                    break;
                            }
                            break;
                        }
                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetProperFieldName", ex);
            }
            return objFieldName;
        }

        /// <summary>
        /// Checks the windows service state.
        /// If windows service is not running, start the windows service
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckNStartService()
        {
            string strMethodName = "CheckNStartService";
            try
            {
                // The event is local and nothing sets it, so each WaitOne call runs the full
                // timeout and acts as a timed pause between passes.
                ManualResetEvent resetEvent = new ManualResetEvent(false);
                // The default is 180000 ms (3 minutes). It is kept if the ServiceCheckTime setting
                // is absent or empty, or if reading or converting it throws.
                int _iServiceCheckTime = 180000;

                try
                {
                    string strServiceCheckTime = System.Configuration.ConfigurationManager.AppSettings["ServiceCheckTime"];
                    if (!String.IsNullOrEmpty(strServiceCheckTime))
                    {
                        // The value is in milliseconds. Zero gives no pause between passes, and -1
                        // makes WaitOne wait forever. Other negative values make WaitOne throw,
                        // and the outer catch then logs the exception and ends the loop.
                        _iServiceCheckTime = Convert.ToInt32(strServiceCheckTime);
                    }
                }
                catch (System.Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, strMethodName + "[Read from Config]", ex);
                }

                // The loop has no exit condition. Only an exception escaping one of its calls ends
                // it, through the outer catch. The calling thread stays here for as long as the
                // loop runs.
                while (true)
                {
                    // The wait comes before the service calls, so the first pass happens only
                    // after one full interval, 180000 ms with the default.
                    resetEvent.WaitOne(_iServiceCheckTime);

                    // Every call in the loop passes true as the first argument. What that flag
                    // does is decided inside MessageClass.Start_StopService.
                    MessageClass.Start_StopService(true, MailExaminer.Classes.MessageClass.Batch_Service_Name);

                    // The cloud service is left out while Features.IsMailConversionMode is true.
                    // The flag is read on each pass, so a change takes effect at the next
                    // interval.
                    if (!Features.IsMailConversionMode)
                    {
                        MessageClass.Start_StopService(true, MailExaminer.Classes.MessageClass.Cloud_Service_Name);
                    }
                    MessageClass.Start_StopService(true, MailExaminer.Classes.MessageClass.NSF_Service_Name);
                    MessageClass.Start_StopService(true, MailExaminer.Classes.MessageClass.Watcher_Service_Name);

                    MessageClass.Start_StopService(true, MailExaminer.Classes.MessageClass.TextExtractor_Service_Name);

                    // The uploader service is handled only when ShowClientServer is set and
                    // ISConnected returns true. Both are rechecked on every pass.
                    if (MailExaminer.Classes.MessageClass.ShowClientServer)
                    {
                        if (m_objBusinessLogic.ISConnected())
                        {
                            MessageClass.Start_StopService(true, MailExaminer.Classes.MessageClass.Uploader_Service_Name);
                        }
                    }
                } //while(true)
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
        }

        /// <summary>
        /// Builds a visibility descriptor with Search and View_Evidence turned off and passes it to
        /// Show_Hide_ToolStrip_Options. Every other member keeps the default the descriptor type
        /// gives it. Setting the local to null afterwards only drops this method's reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToolStrip_Status_Outlook_Home()
        {
            MailExaminer.Classes.MessageClass.ToolStrip_VisibleItems toolStripVisibleItems = new MailExaminer.Classes.MessageClass.ToolStrip_VisibleItems();
            toolStripVisibleItems.Search = false;
            toolStripVisibleItems.View_Evidence = false;
            Show_Hide_ToolStrip_Options(toolStripVisibleItems);
            toolStripVisibleItems = null;
        }
        /// <summary>
        /// Subscribes this form's handlers to each event of m_objMailsList. Many of these delegates
        /// return values that the control reads, such as column lists, images, the data table and
        /// the selected node. Each call adds a new set of subscriptions, so calling it twice runs
        /// every handler twice. For a delegate that returns a value, the invoker then receives the
        /// last handler's result. GetImageEvent is routed to m_objBusinessLogic_GetImageEvent, not
        /// to a mail-list handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void registerMailListEvents()
        {
            m_objMailsList.MarkAsPrivilageEvent += new MailExaminer.UserControls.MailsList.MarkAsPrivilage(m_objMailsList_MarkAsPrivilageEvent);
            m_objMailsList.RemoveMarkAsPrivilageEvent += new MailExaminer.UserControls.MailsList.RemoveMarkAsPrivilage(m_objMailsList_RemoveMarkAsPrivilageEvent);
            m_objMailsList.e_ExportCheckedItems += new MailExaminer.UserControls.MailsList.ExportCheckedItems(m_objMailsList_e_ExportCheckedItems);

            m_objMailsList.AddSelectedItemsToEvidenceListEvent += new MailExaminer.UserControls.MailsList.AddSelectedItemsToEvidenceListDelegate(m_objMailsList_AddSelectedItemsToEvidenceListEvent);
            m_objMailsList.AddCurrentItemToEvidenceListEvent += new MailExaminer.UserControls.MailsList.AddCurrentItemToEvidenceListDelegate(m_objMailsList_AddCurrentItemToEvidenceListEvent);

            m_objMailsList.GetImageEvent += new MailExaminer.UserControls.MailsList.GetImageDelegate(m_objBusinessLogic_GetImageEvent);

            m_objMailsList.EnableAddToEvidenceListEvent += new MailExaminer.UserControls.MailsList.EnableAddToEvidenceListDelegate(m_objMailsList_EnableAddToEvidenceListEvent);

            m_objMailsList.GetSelectedNodesDT_Event += new MailExaminer.UserControls.MailsList.GetSelectedNodesDT(m_objMailsList_GetSelectedNodesDT_Event);
            m_objMailsList.GetColumnsToHideEvent += new MailExaminer.UserControls.MailsList.GetColumnsToHideDelegate(m_objMailsList_GetColumnsToHideEvent);
            m_objMailsList.GetGroupByColumnsEvent += new MailExaminer.UserControls.MailsList.GetGroupByColumnsDelegate(m_objMailsList_GetGroupByColumnsEvent);
            m_objMailsList.GetSortByColumnEvent += new MailExaminer.UserControls.MailsList.GetSortByColumnDelegate(m_objMailsList_GetSortByColumnEvent);
            m_objMailsList.GetHeaderColumnImagesEvent += new MailExaminer.UserControls.MailsList.GetHeaderColumImagesDelegate(m_objMailsList_GetHeaderColumnImagesEvent);
            m_objMailsList.GetTagColumnNameEvent += new MailExaminer.UserControls.MailsList.GetTagColumnNameDelegate(m_objMailsList_GetTagColumnNameEvent);
            m_objMailsList.GetSelectColumnNameEvent += new MailExaminer.UserControls.MailsList.GetSelectColumnNameDelegate(m_objMailsList_GetSelectColumnNameEvent);

            m_objMailsList.GetHeaderCheckBoxDetails += new MailExaminer.UserControls.MailsList.GetHeaderCheckBoxDetailsDelegate(m_objMailsList_GetHeaderCheckBoxDetails);
            m_objMailsList.HeaderCheckBoxCheckedEvent += new MailExaminer.UserControls.MailsList.HeaderCheckBoxCheckedDelegate(m_objMailsList_HeaderCheckBoxCheckedEvent);
            m_objMailsList.HeaderCheckBoxUncheckedEvent += new MailExaminer.UserControls.MailsList.HeaderCheckBoxUncheckedDelegate(m_objMailsList_HeaderCheckBoxUncheckedEvent);
            m_objMailsList.GetSelectedTreeNodeEvent += new MailExaminer.UserControls.MailsList.GetSelectedTreeNodeDelegate(m_objMailsList_GetSelectedTreeNodeEvent);

            m_objMailsList.EnableOrDisablePrevilegeOptionEvent += new MailExaminer.UserControls.MailsList.EnableOrDisablePrevilegeOptionDelegate(m_objMailsList_EnableOrDisablePrevilegeOptionEvent);
            m_objMailsList.GetColumnNamesAndDisplayNamesEvent += new MailExaminer.UserControls.MailsList.GetColumnNamesAndDisplayNamesDelegate(m_objMailsList_GetColumnNamesAndDisplayNamesEvent);
            m_objMailsList.UnCheckTreeNodeEvent += new MailExaminer.UserControls.MailsList.UnCheckTreeNodeDelegate(m_objMailsList_UnCheckTreeNodeEvent);
            m_objMailsList.GetNumberOfRecordsToShowEvent += new MailExaminer.UserControls.MailsList.GetNumberOfRecordsToShowDeleagte(m_objMailsList_GetNumberOfRecordsToShowEvent);
            m_objMailsList.eEnableDisable_ToolStripBtn += new MailExaminer.UserControls.MailsList.EnableDisable_ExportButton(m_objMailsList_eEnableDisable_ToolStripBtn);
        }
        /// <summary>
        /// Turns the control's flag into a call to EnableExportOption when true or
        /// DisableExportOption when false. Exceptions from either call are logged and go no
        /// further.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objMailsList_eEnableDisable_ToolStripBtn(bool p_bIsEnable)
        {
            string strMethodName = "m_objMailsList_eEnableDisable_ToolStripBtn";
            try
            {
                if (p_bIsEnable)
                {
                    EnableExportOption();
                }
                else
                {
                    DisableExportOption();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
        }
        /// <summary>
        /// Builds the map from mail data-table column names to grid display names. Columns mapped
        /// to an empty string get no display name here. SENT_DT and RECEIVED_DT reuse the SENT and
        /// RECEIVED display names, so display names are not unique. Dictionary.Add throws on a
        /// repeated key. If two column constants shared a value, the exception would be logged and
        /// the partly filled dictionary returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<string, string> m_objMailsList_GetColumnNamesAndDisplayNamesEvent()
        {
            Dictionary<string, string> _dicColName = new Dictionary<string, string>();
            try
            {
                _dicColName.Add(MailExaminer.Classes.Mail_DataStore.MailsDTCols.SELECT_ALL, "");
                _dicColName.Add(MailExaminer.Classes.Mail_DataStore.MailsDTCols.ISATTACHMENT, "");
                _dicColName.Add(MailExaminer.Classes.Mail_DataStore.MailsDTCols.ATTACHMENT, MailExaminer.Classes.Column_Display.MailsGridColDispNames.ATTACHMENT);


                _dicColName.Add(MailExaminer.Classes.Mail_DataStore.MailsDTCols.ISDUPLICATE, "");
                _dicColName.Add(MailExaminer.Classes.Mail_DataStore.MailsDTCols.DUPLICATE, "");


                _dicColName.Add(MailExaminer.Classes.Mail_DataStore.MailsDTCols.ISPRIVILEGE, "");
                _dicColName.Add(MailExaminer.Classes.Mail_DataStore.MailsDTCols.PRIVILEGE, "");


                _dicColName.Add(MailExaminer.Classes.Mail_DataStore.MailsDTCols.SUBJECT, MailExaminer.Classes.Column_Display.MailsGridColDispNames.SUBJECT);


                _dicColName.Add(MailExaminer.Classes.Mail_DataStore.MailsDTCols.FROM, MailExaminer.Classes.Column_Display.MailsGridColDispNames.FROM);
                _dicColName.Add(MailExaminer.Classes.Mail_DataStore.MailsDTCols.TO, MailExaminer.Classes.Column_Display.MailsGridColDispNames.TO);
                _dicColName.Add(MailExaminer.Classes.Mail_DataStore.MailsDTCols.SENT, MailExaminer.Classes.Column_Display.MailsGridColDispNames.SENT);
                _dicColName.Add(MailExaminer.Classes.Mail_DataStore.MailsDTCols.RECEIVED, MailExaminer.Classes.Column_Display.MailsGridColDispNames.RECEIVED);
                _dicColName.Add(MailExaminer.Classes.Mail_DataStore.MailsDTCols.SIZE, MailExaminer.Classes.Column_Display.MailsGridColDispNames.SIZE);
                _dicColName.Add(MailExaminer.Classes.Mail_DataStore.MailsDTCols.MD5, MailExaminer.Classes.Column_Display.MailsGridColDispNames.MD5);


                _dicColName.Add(MailExaminer.Classes.Mail_DataStore.MailsDTCols.REVIEW_STATUS, MailExaminer.Classes.Column_Display.MailsGridColDispNames.REVIEW_STATUS);
                _dicColName.Add(MailExaminer.Classes.Mail_DataStore.MailsDTCols.COMMENTS, MailExaminer.Classes.Column_Display.MailsGridColDispNames.COMMENTS);
                _dicColName.Add(MailExaminer.Classes.Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID, "");
                _dicColName.Add(MailExaminer.Classes.Mail_DataStore.MailsDTCols.ISUNREAD, "");
                _dicColName.Add(MailExaminer.Classes.Mail_DataStore.MailsDTCols.ISDELETED, "");
                _dicColName.Add(MailExaminer.Classes.Mail_DataStore.MailsDTCols.CONVERSATION_SUBJECT, "");
                _dicColName.Add(MailExaminer.Classes.Mail_DataStore.MailsDTCols.FILEPATH, "");
                _dicColName.Add(MailExaminer.Classes.Mail_DataStore.MailsDTCols.CONVERSATION_DATETIME, "");

                _dicColName.Add(MailExaminer.Classes.Mail_DataStore.MailsDTCols.SENT_DT, MailExaminer.Classes.Column_Display.MailsGridColDispNames.SENT);
                _dicColName.Add(MailExaminer.Classes.Mail_DataStore.MailsDTCols.RECEIVED_DT, MailExaminer.Classes.Column_Display.MailsGridColDispNames.RECEIVED);

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objMailsList_GetColumnNamesAndDisplayNamesEvent", ex);
            }
            return _dicColName;
        }
        /// <summary>
        /// Forwards the control's flag to Enable_Disable_PrilivegeToolStrip and logs any exception
        /// it throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objMailsList_EnableOrDisablePrevilegeOptionEvent(bool Enable)
        {
            try
            {
                Enable_Disable_PrilivegeToolStrip(Enable);

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objMailsList_EnableOrDisablePrevilegeOptionEvent", ex);
            }
        }
        /// <summary>
        /// Returns the form's m_TotalRecordsToShowInConversationView value as it stands, with no
        /// range check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int m_objMailsList_GetNumberOfRecordsToShowEvent()
        {
            return m_TotalRecordsToShowInConversationView;
        }
        /// <summary>
        /// Called off the UI thread, it re-invokes itself on the form's thread through Invoke,
        /// which blocks the caller until the UI thread has run it. On the UI thread it unchecks the
        /// selected folder node. Unlike the header-checkbox handlers below, it leaves
        /// IsTreeNodeCheckUncheckManuallyCalled as it is while changing Checked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objMailsList_UnCheckTreeNodeEvent()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new NoParamDelegate(m_objMailsList_UnCheckTreeNodeEvent));
                }

                else
                {
                    trvFolder.SelectedNode.Checked = false;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objMailsList_UnCheckTreeNodeEvent", ex);
            }
        }
        /// <summary>
        /// Returns the tree's current selection, which is null when no node is selected. The catch
        /// path also returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TreeNode m_objMailsList_GetSelectedTreeNodeEvent()
        {
            try
            {
                return trvFolder.SelectedNode;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objMailsList_GetSelectedTreeNodeEvent", ex);
            }
            return null;
        }
        /// <summary>
        /// Mirrors an unchecked header checkbox onto the selected folder node and does nothing when
        /// no node is selected. Setting TreeNode.Checked raises the tree's check events
        /// synchronously. IsTreeNodeCheckUncheckManuallyCalled is true only while that assignment
        /// runs, so code reached from it can tell the change came from here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objMailsList_HeaderCheckBoxUncheckedEvent()
        {
            try
            {
                if (trvFolder.SelectedNode != null)
                {
                    IsTreeNodeCheckUncheckManuallyCalled = true;
                    trvFolder.SelectedNode.Checked = false;
                    IsTreeNodeCheckUncheckManuallyCalled = false;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objMailsList_HeaderCheckBoxUncheckedEvent", ex);
            }
        }

        /// <summary>
        /// Mirrors a checked header checkbox onto the selected folder node and skips the change
        /// when no node is selected. The IsTreeNodeCheckUncheckManuallyCalled flag is raised only
        /// for the duration of the Checked assignment, as in the unchecked handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objMailsList_HeaderCheckBoxCheckedEvent()
        {
            try
            {
                if (trvFolder.SelectedNode != null)
                {
                    IsTreeNodeCheckUncheckManuallyCalled = true;
                    trvFolder.SelectedNode.Checked = true;
                    IsTreeNodeCheckUncheckManuallyCalled = false;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objMailsList_HeaderCheckBoxCheckedEvent", ex);

            }
        }
        /// <summary>
        /// Tells the control to add a two-state header checkbox bound to the SELECT_ALL column.
        /// AllowTriState is false, so the header never shows a mixed state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private MailExaminer.UserControls.ConversationView.HeaderCheckBoxDetails m_objMailsList_GetHeaderCheckBoxDetails()
        {
            return new MailExaminer.UserControls.ConversationView.HeaderCheckBoxDetails() { AddHeaderCheckBox = true, AllowTriState = false, CheckBoxColName = MailExaminer.Classes.Mail_DataStore.MailsDTCols.SELECT_ALL };
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String m_objMailsList_GetSelectColumnNameEvent()
        {
            return GetSelectColumnName();
        }
        /// <summary>
        /// SELECT_ALL serves as the select column here and as the header checkbox column in
        /// m_objMailsList_GetHeaderCheckBoxDetails. Changing one without the other would split the
        /// two.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String GetSelectColumnName()
        {
            return MailExaminer.Classes.Mail_DataStore.MailsDTCols.SELECT_ALL;
        }
        /// <summary>
        /// Forwards to GetTagColName. The next four handlers likewise return the form's sort
        /// columns, header images, group-by columns and hidden columns unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String m_objMailsList_GetTagColumnNameEvent()
        {
            return GetTagColName();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<String> m_objMailsList_GetSortByColumnEvent()
        {
            return GetSortByCols();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<string, Image> m_objMailsList_GetHeaderColumnImagesEvent()
        {
            return GetHeaderColumnImages();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<String> m_objMailsList_GetGroupByColumnsEvent()
        {
            return GetGroupByCols();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<String> m_objMailsList_GetColumnsToHideEvent()
        {
            return GetMailColumnsToHide();
        }
        /// <summary>
        /// Chooses the table the mail grid should use. When a node with a non-null Tag is selected
        /// and the grid's cache m_dtCacheSource is non-null, the cache is returned. In every other
        /// case the result comes from GetBlankMailsDataTable, with false for the mails context and
        /// true for the evidence-list context. Contexts compare case-insensitively. Any other
        /// context returns the cache when there is one, and null otherwise. A Tag that is not a
        /// TagValue makes the cast throw, and null is then returned after logging.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DataTable m_objMailsList_GetSelectedNodesDT_Event(string CurrentContext)
        {
            DataTable dt = null;
            try
            {
                if (trvFolder.SelectedNode != null)
                {
                    if (trvFolder.SelectedNode.Tag != null)
                    {
                        MailExaminer.Classes.BusinessLogic.TagValue tv = (MailExaminer.Classes.BusinessLogic.TagValue)trvFolder.SelectedNode.Tag;
                        if (tv != null)
                        {
                            // Only a reference is assigned, so the caller gets the very DataTable
                            // the grid caches, and changes to it show in the cache.
                            dt = m_objMailsList.dataGridView_MailItems.m_dtCacheSource;
                            if (dt == null)
                            {
                                // Example: a node with a TagValue is selected, the cache is null
                                // and the context is "EXNAVIGATIONPANEL_MAILS". Both sides
                                // lowercase to the same text, so a blank table is built with
                                // false.
                                if (CurrentContext.ToLower() == "exNavigationPanel_Mails".ToLower())
                                {
                                    dt = m_objBusinessLogic.GetBlankMailsDataTable(dt, false);
                                }
                                else if (CurrentContext.ToLower() == "exNavigationPanel_EvidenceList".ToLower())
                                {
                                    dt = m_objBusinessLogic.GetBlankMailsDataTable(dt, true);
                                }
                            }
                        }
                        else
                        {
                            if (CurrentContext.ToLower() == "exNavigationPanel_Mails".ToLower())
                            {
                                dt = m_objBusinessLogic.GetBlankMailsDataTable(dt, false);
                            }
                            else if (CurrentContext.ToLower() == "exNavigationPanel_EvidenceList".ToLower())
                            {
                                dt = m_objBusinessLogic.GetBlankMailsDataTable(dt, true);
                            }
                        }
                    }
                    else
                    {
                        if (CurrentContext.ToLower() == "exNavigationPanel_Mails".ToLower())
                        {
                            dt = m_objBusinessLogic.GetBlankMailsDataTable(dt, false);
                        }
                        else if (CurrentContext.ToLower() == "exNavigationPanel_EvidenceList".ToLower())
                        {
                            dt = m_objBusinessLogic.GetBlankMailsDataTable(dt, true);
                        }
                    }
                }
                else
                {
                    if (CurrentContext.ToLower() == "exNavigationPanel_Mails".ToLower())
                    {
                        dt = m_objBusinessLogic.GetBlankMailsDataTable(dt, false);
                    }
                    else if (CurrentContext.ToLower() == "exNavigationPanel_EvidenceList".ToLower())
                    {
                        dt = m_objBusinessLogic.GetBlankMailsDataTable(dt, true);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objMailsList_GetSelectedNodesDT_Event", ex);
            }
            return dt;
        }
        /// <summary>
        /// Clears the shared IsAddToEvidenceisGoingOn flag first, in every context. It then enables
        /// the Add to Evidence option unless the current context equals
        /// "exNavigationPanel_EvidenceList". This comparison is case-sensitive, unlike the one in
        /// m_objMailsList_GetSelectedNodesDT_Event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objMailsList_EnableAddToEvidenceListEvent()
        {
            MailExaminer.Classes.MessageClass.IsAddToEvidenceisGoingOn = false;
            if (MailExaminer.Classes.MessageClass.m_strCurrentContext != "exNavigationPanel_EvidenceList")
            {
                EnableAddToEvidence();
            }
        }
        /// <summary>
        /// Passes false to AddToEvidenceList, together with the shared current context. Exceptions
        /// are logged here and go no further.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objMailsList_AddCurrentItemToEvidenceListEvent()
        {
            try
            {
                AddToEvidenceList(false, MailExaminer.Classes.MessageClass.m_strCurrentContext);
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objMailsList_AddCurrentItemToEvidenceListEvent", ex);
            }
        }
        /// <summary>
        /// Passes true to AddToEvidenceList for the selected items. There is no try/catch here, so
        /// an exception reaches whatever raised the event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objMailsList_AddSelectedItemsToEvidenceListEvent()
        {
            AddToEvidenceList(true, MailExaminer.Classes.MessageClass.m_strCurrentContext);
        }

        /// <summary>
        /// Each timer tick starts a new thread running UpdateCpuUsagePercentage and does not wait
        /// for it. A tick that arrives before the previous thread finishes leaves them running side
        /// by side. IsBackground is not set, so each thread keeps the process alive until it ends.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void objUsageTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                Thread _thCPUUsate = new Thread(new ThreadStart(UpdateCpuUsagePercentage));
                _thCPUUsate.Start();
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "objUsageTimer_Elapsed", ex);
            }
        }

        /// <summary>
        /// Reads the usage text from GetCurrentUsage and normalises it through int.TryParse. For
        /// example, "42" gives "42" and " 07" gives "7", since leading and trailing whitespace are
        /// allowed. Null, "42.5" or any non-integer text leaves iCpuUsage at 0, so "0" is passed
        /// on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateCpuUsagePercentage()
        {
            try
            {
                string strCpuUsage;
                m_objBusinessLogic.GetCurrentUsage(out strCpuUsage);
                int iCpuUsage = 0;
                int.TryParse(strCpuUsage, out iCpuUsage);
                SetCurrentCpuUsage(iCpuUsage.ToString());
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "UpdateCpuUsage", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetCurrentCpuUsage(string CpuUsage)
        {
        }

        /// <summary>
        /// Reads the license status and acts on it. NoLicense marks the app as a demo and may show
        /// the limitation alert. Success hides the activate and buy items. Expired, Invalid,
        /// MachineMisMatch and AssemblyConstarintFailure each show the activation dialog modally.
        /// The process is then killed only if the dialog was cancelled and
        /// MessageClassLic.ActivalteLic is set. Otherwise IsDemoVersion is cleared. A status value
        /// not listed changes nothing. It touches controls and shows dialogs, so it needs the UI
        /// thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CheckLicenseStatusAndPromptUserAccordingly()
        {
            try
            {
                // The executing assembly's simple name is what both kill calls below receive as
                // the process name.
                String strAppName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
                SeltaLio.SysActivation ObjSysActivation = null;
                SysLicensGeneration.LicenseStatus licStatus = SysLicensGeneration.SysLicenseUtil.GetLicenseStatus();

                switch (licStatus)
                {
                    case SysLicensGeneration.LicenseStatus.NoLicense:
                        if (MailExaminer.Classes.MessageClass.DemoVersionLimitations.ChkDemoLimitations)
                        {
                            String strTotalFileCount = " - " + MailExaminer.Classes.MessageClass.constants.UTIL_MSG_DEMO_LIMITATION_TOTAL_FILE_COUNT.Trim();
                            String strTotalEachType = " - " + MailExaminer.Classes.MessageClass.constants.UTIL_MSG_DEMO_LIMITATION_EACH_TYPE.Trim();
                            String strTotalFileSize = " - " + MailExaminer.Classes.MessageClass.constants.UTIL_MSG_DEMO_LIMITATION_FILE_SIZE.Trim();

                            // The first limit line follows the demo message directly. The second
                            // and third are left-padded with spaces to total widths of 68 and 67
                            // characters. Text already that long is left unchanged.
                            UtilShowLongAlert(MailExaminer.Classes.MessageClass.constants.UTIL_MSG_DEMO_LIMITATION_ONLY + strTotalFileCount + "\r\n" + strTotalEachType.PadLeft(68) + "\r\n" + strTotalFileSize.PadLeft(67), Choice.OK, IconType.Warning);
                        }
                        // IsDemoVersion is set whether or not the alert was shown, since the alert
                        // depends on ChkDemoLimitations alone.
                        MailExaminer.Classes.MessageClass.IsDemoVersion = true;
                        break;

                    case SysLicensGeneration.LicenseStatus.Expired:
                        // The activation dialog receives TestBuild here and in the Invalid and
                        // MachineMisMatch cases. The AssemblyConstarintFailure case passes true
                        // instead.
                        ObjSysActivation = new SeltaLio.SysActivation(m_objSYSLocal, MailExaminer.Classes.MessageClass.TestBuild);
                        ObjSysActivation.ShowDialog();
                        if (ObjSysActivation.CancelClicked && MailExaminer.Classes.MessageClassLic.ActivalteLic)
                        {
                            // The same assembly name goes to both SysUtil.FindAndKillProcess and
                            // the form's KillProcess, one after the other.
                            SysFramework.Tools.SysUtil.FindAndKillProcess(strAppName);
                            KillProcess(strAppName);
                        }
                        else
                        {
                            // When the dialog is not cancelled, or ActivalteLic is not set, the
                            // activate and buy items are hidden. Unlike the Success case,
                            // toolSeparator_Activate keeps its current visibility.
                            MailExaminer.Classes.MessageClass.IsDemoVersion = false;
                            toolStripButtonActivate.Visible = false;
                            activateProductToolStripMenuItem1.Visible = false;
                            tlSrpMenuItmBuy.Visible = false;
                            tlStpBtnBuy.Visible = false;
                            tssBuy.Visible = false;
                        }
                        break;

                    case SysLicensGeneration.LicenseStatus.Success:
                        toolStripButtonActivate.Visible = false;

                        toolSeparator_Activate.Visible = false;

                        activateProductToolStripMenuItem1.Visible = false;
                        MailExaminer.Classes.MessageClass.IsDemoVersion = false;
                        tlSrpMenuItmBuy.Visible = false;
                        tlStpBtnBuy.Visible = false;
                        tssBuy.Visible = false;
                        break;
                    case SysLicensGeneration.LicenseStatus.Invalid:
                        ObjSysActivation = new SeltaLio.SysActivation(m_objSYSLocal, MailExaminer.Classes.MessageClass.TestBuild);
                        ObjSysActivation.ShowDialog();
                        if (ObjSysActivation.CancelClicked && MailExaminer.Classes.MessageClassLic.ActivalteLic)
                        {
                            SysFramework.Tools.SysUtil.FindAndKillProcess(strAppName);
                            KillProcess(strAppName);
                        }
                        else
                        {
                            MailExaminer.Classes.MessageClass.IsDemoVersion = false;
                            // The Invalid case, like MachineMisMatch and
                            // AssemblyConstarintFailure, only disables the two activate items and
                            // leaves the buy items as they are.
                            toolStripButtonActivate.Enabled = false;
                            activateProductToolStripMenuItem1.Enabled = false;
                        }
                        break;
                    case SysLicensGeneration.LicenseStatus.MachineMisMatch:
                        ObjSysActivation = new SeltaLio.SysActivation(m_objSYSLocal, MailExaminer.Classes.MessageClass.TestBuild);
                        ObjSysActivation.ShowDialog();
                        if (ObjSysActivation.CancelClicked && MailExaminer.Classes.MessageClassLic.ActivalteLic)
                        {
                            SysFramework.Tools.SysUtil.FindAndKillProcess(strAppName);
                            KillProcess(strAppName);
                        }
                        else
                        {
                            MailExaminer.Classes.MessageClass.IsDemoVersion = false;
                            toolStripButtonActivate.Enabled = false;
                            activateProductToolStripMenuItem1.Enabled = false;
                        }
                        break;

                    case SysLicensGeneration.LicenseStatus.AssemblyConstarintFailure:
                        // This case passes true to the dialog instead of MessageClass.TestBuild.
                        // The cancel check and the fallback are the same as in the other dialog
                        // cases.
                        ObjSysActivation = new SeltaLio.SysActivation(m_objSYSLocal, true);
                        ObjSysActivation.ShowDialog();
                        if (ObjSysActivation.CancelClicked && MailExaminer.Classes.MessageClassLic.ActivalteLic)
                        {
                            SysFramework.Tools.SysUtil.FindAndKillProcess(strAppName);
                            KillProcess(strAppName);
                        }
                        else
                        {
                            MailExaminer.Classes.MessageClass.IsDemoVersion = false;
                            toolStripButtonActivate.Enabled = false;
                            activateProductToolStripMenuItem1.Enabled = false;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CheckLicenseStatusAndPromptUserAccordingly", ex);
            }
        }
        #endregion

    }

}
