using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using SYSLocalLibrary;
using TORTEZA.SysMessagingItems;
using TORTEZA.MessagingHelper;
using DevComponents.DotNetBar;
using MailExaminer.Classes;
using MailExaminer.Forms;
using SysFramework.Tools.SysDataGridView;
using SysFramework.Widgets.SysMessagingPreviewList;
using SysFramework.Widgets.SysMessagingPreviewList.TabControls;

namespace MailExaminer.UserControls
{
    /// <summary>
    /// MailsList user control shows Mail details in the MailListCount view.
    /// </summary>
    public partial class MailsList : UserControl
    {
        #region I N T E L L I S E N S E

        public event GetGroupByColumnsDelegate GetGroupByColumnsEvent;
        public event GetSortByColumnDelegate GetSortByColumnEvent;
        public event GetHeaderColumImagesDelegate GetHeaderColumnImagesEvent;
        public event GetTagColumnNameDelegate GetTagColumnNameEvent;
        public event GetSelectColumnNameDelegate GetSelectColumnNameEvent;
        internal event GetHeaderCheckBoxDetailsDelegate GetHeaderCheckBoxDetails;
        public event GetNumberOfRecordsToShowDeleagte GetNumberOfRecordsToShowEvent;
        internal event ViewSwitchedDelegate ViewSwitchedEvent;
        internal event HeaderCheckBoxCheckedDelegate HeaderCheckBoxCheckedEvent;
        internal event HeaderCheckBoxUncheckedDelegate HeaderCheckBoxUncheckedEvent;

        internal event GetSelectedTreeNodeDelegate GetSelectedTreeNodeEvent;
        internal event UnCheckTreeNodeDelegate UnCheckTreeNodeEvent;

        internal event EnableOrDisablePrevilegeOptionDelegate EnableOrDisablePrevilegeOptionEvent;
        internal event DecrementEvidenceTreeNodeCountDelegate DecrementEvidenceTreeNodeCountEvent;
        public event GetColumnNamesAndDisplayNamesDelegate GetColumnNamesAndDisplayNamesEvent;

        internal event MarkAsPrivilage MarkAsPrivilageEvent;
        internal event RemoveMarkAsPrivilage RemoveMarkAsPrivilageEvent;

        #endregion

        #region  C o n s t r u c t o r  ------------------------------------------------------------------------------------
        /// <summary>
        /// Constructor of the MailListview.
        /// To create the instance of the class.
        /// </summary>
        /// <param name="p_objBusibessLogic">BusinessLogic instance.</param>
        /// <param name="f_objFont">Font to be used.</param>
        /// <param name="p_objLocalLibrary">ClassResourceManager intance.</param>
        /// <param name="CalledFromEvidenceList">Whether the list is shown from the evidence list.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MailsList(BusinessLogic p_objBusibessLogic, Font f_objFont, ClassResourceManager p_objLocalLibrary, bool CalledFromEvidenceList)
        {
            SelectAllColumnWidth = 28;
            m_blUnchkFlg = true;
            m_blChkFlg = true;
            m_blUnChkTreeNode = true;
            try
            {
                InitializeComponent();
                m_objBusinessLogic = p_objBusibessLogic;
                m_font = f_objFont;
                m_objCommonFont = f_objFont;
                m_objLocalLibrary = p_objLocalLibrary;
                m_objManresetEvt = new ManualResetEvent(true);
                ckBox = new CheckBox();
                ckBox.CheckedChanged += new EventHandler(ckBox_CheckedChanged);
                dataGridView_MailItems.GridColor = Color.FromArgb(190, 218, 255);
                dataGridView_MailItems.CellMouseClick += new DataGridViewCellMouseEventHandler(dataGridView_MailItems_MouseClick);
                RegisterEvents_MailPreviewTabControl();

                InitialiseConversationView();
                AddConversationContol();

                if (CalledFromEvidenceList)
                {
                    InitialiseDupMailsView();
                }

                SysPreviewTabControl.IsFirstImage = true;
                SysPreviewTabControl.Image_HomePage = Properties.Resources.Startup;
                m_sysMailPreviewTabControl.TabsVisibility = GetTabsVisibility(CalledFromEvidenceList);

                m_DeleteStopped = false;
                var objProgessDetails = this.GetProgressDetailsObjectForDeletion(0);
                m_objDeleteProgress = new Progress(objProgessDetails);

                m_objDeleteProgress.ButtonForeColor = Color.MidnightBlue;
                //Wireup stop events
                m_objDeleteProgress.StopClickedEvent -= m_objDeleteProgress_StopClickedEvent;
                m_objDeleteProgress.StopClickedEvent += m_objDeleteProgress_StopClickedEvent;
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, CLASS_NAME, Ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitialiseConversationView()
        {
            m_objConversationView = new ConversationView();
            m_objConversationView.GetDataTableEvent -= m_objConversationView_GetSelectedFolderDT_Event;
            m_objConversationView.GetDataTableEvent += m_objConversationView_GetSelectedFolderDT_Event;
            m_objConversationView.RowClickedEvent -= m_objConversationView_RowClickedEvent;
            m_objConversationView.RowClickedEvent += m_objConversationView_RowClickedEvent;
            m_objConversationView.RowCheckBoxValueChangedEvent -= m_objConversationView_RowCheckBoxValueChangedEvent;
            m_objConversationView.RowCheckBoxValueChangedEvent += m_objConversationView_RowCheckBoxValueChangedEvent;
            m_objConversationView.HeaderCheckBoxCheckedEvent += m_objConversationView_HeaderCheckBoxCheckedEvent;
            m_objConversationView.HeaderCheckBoxUnCheckedEvent += m_objConversationView_HeaderCheckBoxUnCheckedEvent;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetAppStoragePathOfSysMessagingPreviewList()
        {
            SysFramework.Widgets.SysMessagingPreviewList.TabControls.SysPreviewTabControl.AppDestinationPath = MailExaminer.Classes.MessageClass.str_AppDestinationPath.TrimEnd('\\') + "\\" + m_objBusinessLogic.m_TodaysDateFolderName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objConversationView_RowCheckBoxValueChangedEvent(object TagValue, bool CheckBoxVal)
        {
            const string MethodName = "m_objConversationView_RowCheckBoxValueChangedEvent";
            try
            {
                m_objBgWorkerConversationSelectAll = new BackgroundWorker();
                m_objBgWorkerConversationSelectAll.DoWork += m_objBgWorkerConversationSelectAll_DoWork;
                m_objBgWorkerConversationSelectAll.RunWorkerCompleted += m_objBgWorkerConversationSelectAll_RunWorkerCompleted;
                ConversationRowCheckBoxParams objParams = new ConversationRowCheckBoxParams();
                objParams.CheckBoxValue = CheckBoxVal;
                objParams.TagValue = TagValue;
                m_objBgWorkerConversationSelectAll.RunWorkerAsync(objParams);
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, Ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objBgWorkerConversationSelectAll_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objBgWorkerConversationSelectAll_DoWork(object sender, DoWorkEventArgs e)
        {
            const string MethodName = "m_objBgWorkerConversationSelectAll_DoWork";
            try
            {
                var objData = (ConversationRowCheckBoxParams)(e.Argument);
                Conversation_SelectAll_Col_Value_Changed(objData.TagValue, objData.CheckBoxValue);
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, Ex);
            }
        }

        /// <summary>
        /// Stop event of progress bar
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objDeleteProgress_StopClickedEvent()
        {
            m_DeleteStopped = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objConversationView_HeaderCheckBoxUnCheckedEvent()
        {
            string strReaderID = string.Empty;
            MailID objMID = null;
            try
            {
                if (HeaderCheckBoxUncheckedEvent != null)
                {
                    if (dataGridView_MailItems.m_dtCacheSource != null && dataGridView_MailItems.m_dtCacheSource.Rows.Count > 0)
                    {
                        for (int i = 0; i < dataGridView_MailItems.m_dtCacheSource.Rows.Count; i++)
                        {
                            try
                            {
                                objMID = MailID.GetMailIDObject(Convert.ToString(dataGridView_MailItems.m_dtCacheSource.Rows[i][Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID]));
                                dataGridView_MailItems.m_dtCacheSource.Rows[i][Mail_DataStore.MailsDTCols.SELECT_ALL] = false;
                                strReaderID = Convert.ToString(dataGridView_MailItems.m_dtCacheSource.Rows[i][Mail_DataStore.MailsDTCols.READER_MD5]);
                                m_objBusinessLogic.AddMailIdToSelectedList(objMID, strReaderID, false);
                            }
                            catch (Exception ExForLoop)
                            {
                                m_objLogFile.LogError(CLASS_NAME, "m_objConversationView_HeaderCheckBoxUnCheckedEvent[For Loop]", ExForLoop);
                            }
                        }

                        CheckUncheckOnlyTopCkBox();
                    }
                    HeaderCheckBoxUncheckedEvent();
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objConversationView_HeaderCheckBoxUnCheckedEvent", Ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objConversationView_HeaderCheckBoxCheckedEvent()
        {
            string strReaderID = string.Empty;
            MailID objMID = null;
            try
            {
                if (HeaderCheckBoxCheckedEvent != null)
                {
                    if (dataGridView_MailItems.m_dtCacheSource != null && dataGridView_MailItems.m_dtCacheSource.Rows.Count > 0)
                    {
                        for (int i = 0; i < dataGridView_MailItems.m_dtCacheSource.Rows.Count; i++)
                        {
                            try
                            {
                                objMID = MailID.GetMailIDObject(Convert.ToString(dataGridView_MailItems.m_dtCacheSource.Rows[i][Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID]));
                                dataGridView_MailItems.m_dtCacheSource.Rows[i][Mail_DataStore.MailsDTCols.SELECT_ALL] = true;
                                strReaderID = Convert.ToString(dataGridView_MailItems.m_dtCacheSource.Rows[i][Mail_DataStore.MailsDTCols.READER_MD5]);
                                m_objBusinessLogic.AddMailIdToSelectedList(objMID, strReaderID, true);
                            }
                            catch (Exception ExForLoop)
                            {
                                m_objLogFile.LogError(CLASS_NAME, "m_objConversationView_HeaderCheckBoxCheckedEvent[For Loop]", ExForLoop);
                            }
                        }

                        CheckUncheckOnlyTopCkBox();
                    }

                    HeaderCheckBoxCheckedEvent();
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objConversationView_HeaderCheckBoxCheckedEvent", Ex);
            }
        }
        #endregion

        #region D u p l i c a t e    M a i l    V i e w -----------------------------------------------------------------

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void InitialiseDupMailsView()
        {
            const string METHOD_NAME = "InitialiseDupMailsView";
            try
            {
                if (m_objDupMailList == null)
                {
                    m_objDupMailList = new DuplicateMailList(m_objBusinessLogic);
                    m_objDupMailList.Dock = DockStyle.Fill;
                    m_objDupMailList.ChangeLanguage();
                    m_objDupMailList.eOnMailClicked += new DuplicateMailList.OnDupMailCellClicked(m_objDupMailList_eOnMailClicked);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, Ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objDupMailList_eOnMailClicked(string strMailID, string strReaderID)
        {
            const string METHOD_NAME = "m_objDupMailList_eOnMailClicked";
            DupMailInfo objDupMailInfo = null;
            try
            {
                m_objBgWorkerFileListOnSysGrid = new BackgroundWorker();
                objDupMailInfo = new DupMailInfo();
                objDupMailInfo.strMailID = strMailID;
                objDupMailInfo.strReaderID = strReaderID;
                m_objBgWorkerFileListOnSysGrid.DoWork += m_objBgWorkerFileListOnSysGrid_DoWork;
                m_objBgWorkerFileListOnSysGrid.RunWorkerCompleted += m_objBgWorkerFileListOnSysGrid_RunWorkerCompleted;
                MessageClass.MailPreviewInProgress = true;
                m_objBgWorkerFileListOnSysGrid.RunWorkerAsync(objDupMailInfo);
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, Ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void AssignMailToTabView(string strMailID, string strReaderID)
        {
            const string METHOD_NAME = "AssignMailToTabView";
            string strImagesPath = string.Empty;
            string strNewEmlFilePath = string.Empty;
            object objMail = null;
            MailID objMailID = null;
            MailManipulator objMW = null;
            string strSourceMd5 = string.Empty;
            Mail objMail1 = null;
            try
            {
                strSourceMd5 = m_objBusinessLogic.GetSourceFileMd5FromReaderGUID(strReaderID);
                objMailID = MailID.GetMailIDObject(strMailID);
                objMail = m_objBusinessLogic.GetMail_DB(strSourceMd5, MessageClass.i_CurrentCaseID, objMailID.GetUniqueID(), false);

                if (objMail != null)
                {
                    objMail1 = (Mail)objMail;
                    if (string.IsNullOrEmpty(objMail1.m_strEMLFilePath))
                    {
                        objMail1.m_strEMLFilePath = objMail1.m_objMail_ID.m_strMailID + ".eml";
                    }

                    strImagesPath = m_objBusinessLogic.GetTempEmlFolderPath();
                    strNewEmlFilePath = Path.Combine(strImagesPath, Path.GetFileName(objMail1.m_strEMLFilePath));
                    objMail1.m_strEMLFilePath = strNewEmlFilePath;

                    objMW = new MailManipulator();
                    objMW.convertEmailItemToEml(ref objMail1, strNewEmlFilePath, strImagesPath);
                    m_PreviouslySelectedMailsEmlFilePath = objMail1.m_strEMLFilePath;
                    SetObjectToViewOnRunWorkerCOmpleted(objMail1, false);
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, " *************** Mail object is null ****************");
                    objMail1 = null;
                    m_PreviouslySelectedMailsEmlFilePath = null;
                }

                Application.DoEvents();

            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, Ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Add_RemoveDupControl(bool IsAdd)
        {
            const string METHOD_NAME = "Add_RemoveDupControl";
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new LoadDupControl(Add_RemoveDupControl), new object[] { IsAdd });
                }
                else
                {
                    if (IsAdd)
                    {
                        this.nonFlickerSplitContainer1.Panel1.Controls.Add(m_objDupMailList);
                        m_objDupMailList.BringToFront();
                    }
                    else
                    {
                        if (this.nonFlickerSplitContainer1.Panel1.Controls.Contains(m_objDupMailList))
                        {
                            this.nonFlickerSplitContainer1.Panel1.Controls.Remove(m_objDupMailList);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, Ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void LoadDupMailsDT_dgv(DataTable p_objMailDT)
        {
            const string METHOD_NAME = "LoadDupMailsDT_dgv";
            try
            {
                if (m_objDupMailList != null)
                {
                    m_objDupMailList.AddMailsToDataGridView(p_objMailDT);
                    ShowOrHideConversationView(false);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, Ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void EnableOrDisableSwitchViewOption(bool Enable)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EnableOrDisableSwitchView(EnableOrDisableSwitchViewOption), new object[] { Enable });
                }
                else
                {
                    toolStrip_SwitchView.Enabled = Enable;
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "EnableOrDisableSwitchViewOption", Ex);
            }
        }
        #endregion

        #region C o n v e r s a t i o n    V i e w  -------------------------------------------------------------------

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objConversationView_RowClickedEvent(object p_TagValue, MouseButtons p_MouseButtons)
        {
            const string MethodName = "m_objConversationView_RowClickedEvent";
            try
            {
                if (p_TagValue == null)
                {
                    m_objLogFile.LogError(CLASS_NAME, MethodName, "TagValue is null.");
                    return;
                }

                m_objBgWorkerConversationView = new BackgroundWorker();
                m_objBgWorkerConversationView.DoWork += m_objBgWorkerConversationView_DoWork;
                m_objBgWorkerConversationView.RunWorkerCompleted += m_objBgWorkerConversationView_RunWorkerCompleted;
                ConversationRowClickedParams objParams = new ConversationRowClickedParams();
                objParams.objMouseButtons = p_MouseButtons;
                objParams.TagValue = p_TagValue;
                m_objBgWorkerConversationView.RunWorkerAsync(objParams);
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, Ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objBgWorkerConversationView_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            const string MethodName = "m_objBgWorkerConversationView_RunWorkerCompleted";
            Mail objMailNode = null;
            try
            {
                if (e.Result != null)
                {
                    objMailNode = (Mail)e.Result;
                }
                SetObjectToViewOnRunWorkerCOmpleted(objMailNode, true);

            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, Ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objBgWorkerConversationView_DoWork(object sender, DoWorkEventArgs e)
        {
            ConversationRowClickedParams objParams = null;
            try
            {
                EnableOrDisableMailListControl(false);
                objParams = (ConversationRowClickedParams)e.Argument;
                if (objParams.objMouseButtons == MouseButtons.Left)
                {
                    if (m_SelectedConversationMailComments != null)
                    {
                        m_SelectedConversationMailComments = null;
                    }
                    Conversation_CellClick_GetMail(objParams.TagValue, e);
                }
                else if (objParams.objMouseButtons == MouseButtons.Right)
                {
                    ConversationViewMouseRightClick(objParams.TagValue);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ConversationRowClicked_DoWork", Ex);
            }
            finally
            {
                objParams = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void EnableOrDisableConversationControl(bool Enabled)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EnableOrDisableSwitchView(EnableOrDisableConversationControl), new object[] { Enabled });
                }
                else
                {
                    m_objConversationView.Enabled = Enabled;
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "EnableOrDisableConversationControl", Ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DataTable m_objConversationView_GetSelectedFolderDT_Event()
        {
            DataTable objDT = null;
            if (GetSelectedNodesDT_Event != null)
            {
                objDT = GetSelectedNodesDT_Event(MessageClass.m_strCurrentContext);
            }
            return objDT;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnableDataGridAction(ref SysPropertyGridView p_objSysDataGrid)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new dEnableItemsDataGrid(UnableDataGridAction), new object[] { p_objSysDataGrid });
                return;
            }
            p_objSysDataGrid.Enabled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void EnableOrDisableMailListControl(bool Enable)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EnableOrDisableSwitchView(EnableOrDisableMailListControl), new object[] { Enable });
                }
                else
                {
                    this.Enabled = Enable;
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "EnableOrDisableMailListControl", Ex);
            }
        }
        #endregion
    }
}
