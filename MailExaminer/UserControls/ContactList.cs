/*
 * Hosts a contact list in the top pane of a horizontal splitter and a contact preview tab control
 * in the bottom pane. Each constructor picks one of two list controls: a SysContactControl for
 * browsing, or a ContactListView for evidence. Most methods null-check both fields so they work
 * with whichever one exists. Clicks in the list start background workers that load the ContactItem
 * through BusinessLogic and hand it to the preview or detail view, while contacts pushed from
 * BusinessLogic are marshalled onto the UI thread. Comments typed in the preview are stored in the
 * evidence row and announced through eOnAddComments, and the list data can be written to and read
 * back from per-case binary files.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;


using TORTEZA.SysMessagingItems;

using MailExaminer.Classes;


using SysFramework.Widgets.SysMessagingPreviewList;
using SysFramework.Widgets.SysMessagingPreviewList.TabControls;
using SysFramework.Widgets.SysMessagingPreviewList.Contacts;
using Logger;
using SysFramework.Tools;

namespace MailExaminer.UserControls
{
    public class ContactList : UserControl
    {
        #region [ Variable Declaration ]

        /// <summary>
        /// Passed as the class name to every LogError call in this control, so log entries from
        /// here can be told apart.
        /// </summary>
        private string CLASS_NAME = "ContactList Class";
        private ExceptionLogger m_objLogFile = new ExceptionLogger("");

        private BusinessLogic m_objBusinessLogic;
        private SysContactControl m_SysContactControlObj;
        /// <summary>
        /// Set by the evidence constructor. While it is null, the comment handlers write nothing
        /// and return an empty comment.
        /// </summary>
        internal ContactListView m_objContactListView;
        /// <summary>
        /// Static, so the last view mode chosen in any ContactList instance is shared by all
        /// instances.
        /// </summary>
        private static CurrentContactControl m_objCurrentView;
        /// <summary>
        /// Unique ID of the contact last loaded in the evidence context. It is written by the
        /// list-click worker, off the UI thread.
        /// </summary>
        internal string m_strCurrentContactUID = string.Empty;

        //delegate to geteditedvalue;
        internal delegate void GetAddedComments(ref DataRow row);
        /// <summary>
        /// Raised after a submitted comment has been written into the selected evidence row. The
        /// row is passed by ref, so a handler can replace it.
        /// </summary>
        internal event GetAddedComments eOnAddComments;

        private IContainer components = null;
        private NonFlickerSplitContainer ObjectSpliterContainer;
        private SysContactPreviewTabControl SysPreviewTabContact;
        private BackgroundWorker bgWorkerListClick;
        private BackgroundWorker bgWorkerMoreClick;
     
        #endregion

        #region [ Private delegate and events ]

        /// <summary>
        /// Signature used to call the contact handler again on the UI thread through
        /// Control.Invoke.
        /// </summary>
        private delegate void UpdateContactUI(object p_objContact);

        #endregion
 
        #region [ Public methods & Events ]

        /// <summary>
        /// Browsing variant: creates the SysContactControl, docks it in the top pane and subscribes
        /// to its list-click, more-details, view-switch and right-click events plus BusinessLogic's
        /// contact feed. The field is still null here, so the guard always passes. Init then skips
        /// the comment wiring because the field is now set.
        /// </summary>
        public ContactList(BusinessLogic p_objBusimessLogic)
        {
            InitializeComponent();
            this.m_objBusinessLogic = p_objBusimessLogic;
            if (this.m_SysContactControlObj == null)
            {
                this.m_SysContactControlObj = new SysContactControl();
                this.m_SysContactControlObj.Dock = DockStyle.Fill;
                this.ObjectSpliterContainer.Panel1.Controls.Add(this.m_SysContactControlObj);
                this.m_SysContactControlObj.OnFetchingListContact += new SysContactControl.FetchContactListObject(m_SysContactControlObj_OnFetchingListContact);
                this.m_SysContactControlObj.OnFetchingBusinessContact += new SysContactControl.FetchContactBusinessObject(m_SysContactControlObj_OnFetchingBusinessContact);
                this.m_SysContactControlObj.OnSwitchView += new SysContactControl.OnSwitchingView(m_SysContactControlObj_OnSwitchView);
                this.m_objBusinessLogic.eOnGettingContact += new BusinessLogic.OnGettingContact(m_objBusinessLogic_eOnGettingContact);
                this.m_SysContactControlObj.e_OnMouseRightCLick += new SysContactControl.OnMouseRightCLick(m_SysContactControlObj_e_OnMouseRightCLick);
            }
            Init();            
        }

        /// <summary>
        /// Evidence variant: the flag's value is not read, and choosing this overload is what
        /// selects a ContactListView. Its fetch event reuses the list-click handler, and
        /// m_SysContactControlObj stays null, so Init wires the preview's comment events.
        /// </summary>
        public ContactList(BusinessLogic p_objBusimessLogic,bool ListViewForEvidence)
        {
            InitializeComponent();
            this.m_objBusinessLogic = p_objBusimessLogic;
            if (this.m_objContactListView == null)
            {
                this.m_objContactListView = new ContactListView();
                this.m_objContactListView.Dock = DockStyle.Fill;
                this.ObjectSpliterContainer.Panel1.Controls.Add(this.m_objContactListView);
                this.m_objContactListView.OnFetchingContact += new ContactListView.FetchContactObject(m_SysContactControlObj_OnFetchingListContact);
            }
            Init();          
        }

        private void m_SysContactControlObj_e_OnMouseRightCLick()
        {
            string m_strdll = "btnAddFile_Click";
            
        }

        /// <summary>
        /// Asks the preview to show its comments tab. Does nothing if the preview does not exist.
        /// </summary>
        internal void SelectCommentsView()
        {
            if (SysPreviewTabContact != null)
            {
                SysPreviewTabContact.SelectCommentsView();
            }
        }

        #endregion

        #region [ Form events ]

        /// <summary>
        /// On load the preview shows all of its contact tabs. A failure is logged and the control
        /// still loads.
        /// </summary>
        private void ContactList_Load(object sender, EventArgs e)
        {
            string strFunctionName = "ContactList_Load";
            try
            {
                this.SysPreviewTabContact.ShowAllContactTabs();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
        }
       
        #endregion

        #region [ Contact specific tab events ]

        /// <summary>
        /// Starts the list-click worker with the clicked item as its argument. If the worker is
        /// still busy with an earlier click, this request is dropped rather than queued, so a
        /// contact clicked during loading is never shown. Always returns null, because the result
        /// arrives later through the worker.
        /// </summary>
        private object m_SysContactControlObj_OnFetchingListContact(object p_obj)
        {
            string strFunctionName = "m_SysContactControlObj_OnFetchingListContact";
            try
            {
                if (!this.bgWorkerListClick.IsBusy)
                {
                    this.bgWorkerListClick.RunWorkerAsync(p_obj);
                }
            }
            catch (Exception objException)
            {
                this.m_objLogFile.LogError(this.CLASS_NAME, strFunctionName, objException);
            }
            return null;
        }

        /// <summary>
        /// Uses the same busy check as the list click, for the more-details request. A request made
        /// while the worker runs is dropped, and the method returns null.
        /// </summary>
        private object m_SysContactControlObj_OnFetchingBusinessContact(object p_obj)
        {
            string strFunctionName = "m_SysContactControlObj_OnFetchingBusinessContact";
            try
            {
                if (!this.bgWorkerMoreClick.IsBusy)
                {
                    this.bgWorkerMoreClick.RunWorkerAsync(p_obj);
                }
            }
            catch (Exception objException)
            {
                this.m_objLogFile.LogError(this.CLASS_NAME, strFunctionName, objException);
            }
            return null;
        }

        /// <summary>
        /// Stores the chosen mode in the shared static field. ListView collapses the bottom preview
        /// pane, ThreadView shows it again, and any other value leaves the pane as it is. An
        /// argument that is not a CurrentContactControl throws on the cast and is logged.
        /// </summary>
        private void m_SysContactControlObj_OnSwitchView(object p_obj)
        {
            string strFunctionName = "m_SysContactControlObj_OnSwitchView";
            try
            {
                m_objCurrentView = (CurrentContactControl)p_obj;
                switch (m_objCurrentView)
                {
                    case CurrentContactControl.ListView:
                        this.ObjectSpliterContainer.Panel2Collapsed = true;
                        break;
                    case CurrentContactControl.ThreadView:
                        this.ObjectSpliterContainer.Panel2Collapsed = false;
                        break;
                }

            }
            catch (Exception objException)
            {
                MessageClass.m_objLogFile.LogError(this.CLASS_NAME, strFunctionName, objException);
            }


        }

        /// <summary>
        /// When called off the UI thread, the handler calls itself again through Invoke, which
        /// blocks until the UI thread has cast the item and added it with a null folder ID. Only
        /// the UI-thread pass adds the contact, so each raised contact is added once.
        /// </summary>
        private void m_objBusinessLogic_eOnGettingContact(object p_objContact)
        {
            string strFunctionName = "m_objBusinessLogic_eOnGettingContact";
            ContactItem objContact = null;
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new UpdateContactUI(this.m_objBusinessLogic_eOnGettingContact), new object[] { p_objContact });
                }
                else
                {
                    objContact = ((ContactItem)p_objContact);
                    this.m_SysContactControlObj.AddContact(objContact, (FolderID)null);
                }
            }
            catch (Exception objException)
            {
                this.m_objLogFile.LogError(this.CLASS_NAME, strFunctionName, objException);
            }
        }

        #endregion

        #region [ Preview tab Events ]

        /// <summary>
        /// Resolves a preview request by the ID's runtime type: a ContactID goes to GetContact and
        /// an AttachmentID to GetSearchItem_DB. Any other type, or a failure, returns null.
        /// </summary>
        private object sysContactPreviewTabControl1_OnRequestItem(object p_itemID)
        {
            object objItem = null;
            try
            {
                if (p_itemID is ContactID)
                {
                    objItem = this.m_objBusinessLogic.GetContact(p_itemID);
                }
                else if (p_itemID is AttachmentID)
                {
                    objItem = this.m_objBusinessLogic.GetSearchItem_DB(p_itemID);
                }
            }
            catch (Exception objException)
            {
                this.m_objLogFile.LogError(this.CLASS_NAME, "MailPreviewTabControl_OnRequestItem", objException);
            }
            finally
            {
                p_itemID = null;
            }
            return objItem;
        }

        /// <summary>
        /// Writes the comment into the COMMENTS column of the row selected in the evidence list,
        /// then raises eOnAddComments with that row. With no evidence list nothing is written. If
        /// the row lookup throws or yields null, the exception is logged and no event is raised.
        /// </summary>
        private void sysContactPreviewTabControl1_OnSubmitComments(string p_strComment)
        {
            string strFunctionName = "sysContactPreviewTabControl1_OnSubmitComments";
            DataRow rw = null;
            try
            {
                if (this.m_objContactListView != null)
                {
                    rw = this.m_objContactListView.Get_Current_Selected_Row();
                    rw[MessageClass.constants.ContactEvidenceCols.COMMENTS] = p_strComment;
                    if (eOnAddComments != null)
                        eOnAddComments(ref rw);
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, exp);
            }
        }

        /// <summary>
        /// Reads the COMMENTS column of the selected evidence row, and Convert.ToString turns a
        /// DBNull value into an empty string. Returns an empty string when there is no evidence
        /// list or the read throws.
        /// </summary>
        private string sysContactPreviewTabControl1_OnGetComments()
        {
            string strFunctionName = "sysContactPreviewTabControl1_OnGetComments";
            string strComments = string.Empty;
            DataRow rw = null;
            try
            {
                if (this.m_objContactListView != null)
                {
                    rw = this.m_objContactListView.Get_Current_Selected_Row();
                    strComments = Convert.ToString(rw[MessageClass.constants.ContactEvidenceCols.COMMENTS]);


                }
                return strComments;
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, exp);
            }
            return strComments;
        }

        #endregion

        #region [ Private Functions  ]

        /// <summary>
        /// Wires the preview's processing and comment events only when no SysContactControl exists,
        /// which with these constructors means the evidence variant. In the browsing variant these
        /// comment handlers are never attached.
        /// </summary>
        private void Init()
        {
            string strFunctionName = "Init";
            try
            {
                if (this.m_SysContactControlObj == null)
                {
                    this.SysPreviewTabContact.OnShowProcessing += new SysPreviewTabControl.ShowProcessing(sysContactPreviewTabControl1_OnShowProcessing);
                    this.SysPreviewTabContact.OnHideProcessing += new SysPreviewTabControl.HideProcessing(sysContactPreviewTabControl1_OnHideProcessing);
                    this.SysPreviewTabContact.OnGetComments += new SysPreviewTabControl.GetComments(sysContactPreviewTabControl1_OnGetComments);
                    this.SysPreviewTabContact.OnSubmitComments += new SysPreviewTabControl.SubmitComments(sysContactPreviewTabControl1_OnSubmitComments);
                }
            }
            catch (Exception p_objException)
            {
                m_objLogFile.LogError(this.CLASS_NAME, strFunctionName, p_objException);
            }
        }

        #endregion

        #region [ General Function ]

        /// <summary>
        /// Forwards the language code to whichever list control exists, then to the preview, which
        /// InitializeComponent always creates.
        /// </summary>
        internal void ChangeLanguage(string p_strCurrentLang)
        {
            string strFunctionName = "ChangeLanguage";
            try
            {
                if (this.m_SysContactControlObj != null)
                {
                    this.m_SysContactControlObj.ChangeLanguage(p_strCurrentLang);
                }

                if (this.m_objContactListView != null)
                {
                    this.m_objContactListView.ChangeLanguage(p_strCurrentLang);
                }

                SysPreviewTabContact.OnLanguageChanged(p_strCurrentLang);
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(this.CLASS_NAME, strFunctionName, objException);
            }
        }

        /// <summary>
        /// These four accessors have no null check. On an instance built by the evidence
        /// constructor they throw a NullReferenceException to the caller.
        /// </summary>
        internal ArrayList GetSelectedContactInArrayList(Boolean p_isCurrentFolder)
        {
            return this.m_SysContactControlObj.GetSelectedContactInArrayList(p_isCurrentFolder);
        }
        internal DataTable GetSelectedContactInDataTable(Boolean p_isCurrentFolder)
        {
            return this.m_SysContactControlObj.GetSelectedContactInDataTable(p_isCurrentFolder);
        }
        internal DataRow GetSelectedRow()
        {
            return this.m_SysContactControlObj.GetSelectedRow();
        }
        internal void SetContactOfSelectedFolder(string StrUniqueFoldID)
        {
            this.m_SysContactControlObj.SetContactOfSelectedFolder(StrUniqueFoldID);
        }
        #endregion

        #region Serialize

        /// <summary>
        /// Builds the path as the destination folder, a backslash, an underscore, the case ID, an
        /// underscore, then the file name. For destination C:\Out and case 7, the contacts file is
        /// C:\Out\_7_ followed by str_Serialized_AllContactDataTable. FileMode.Create overwrites an
        /// existing file. The existing control writes through its own SerializeDT using the stream
        /// and formatter created here, and the finally block closes the stream even when writing
        /// fails.
        /// </summary>
        internal void Serialize_Contact()
        {
            string strFunctionName = "Serialize_Contact";
            FileStream objStreamer = null;
            BinaryFormatter objformatter = null;
            string strpath = MessageClass.str_AppDestinationPath + "\\_" + MessageClass.i_CurrentCaseID + "_";

            try
            {
                if (this.m_SysContactControlObj != null)
                {
                    strpath += MessageClass.str_Serialized_AllContactDataTable;
                    objStreamer = new FileStream(strpath, FileMode.Create, FileAccess.Write);
                    objformatter = new BinaryFormatter();
                    this.m_SysContactControlObj.SerializeDT(ref objStreamer, ref objformatter);
                }
                if (this.m_objContactListView != null)
                {
                    strpath += MessageClass.str_Serialized_SelectedContactDataTable;
                    objStreamer = new FileStream(strpath, FileMode.Create, FileAccess.Write);
                    objformatter = new BinaryFormatter();
                    this.m_objContactListView.SerializeDT(ref objStreamer, ref objformatter);
                }
            }
            catch (Exception p_objException)
            {
                this.m_objLogFile.LogError(this.CLASS_NAME, strFunctionName, p_objException);
            }
            finally
            {
                if (objStreamer != null) { objStreamer.Close(); objStreamer = null; }
                objformatter = null;
            }
        }

        /// <summary>
        /// Uses the same path scheme as Serialize_Contact. FileMode.Open throws when the file for
        /// this case does not exist; that exception is logged and the method returns before
        /// DeSerializeDT is called.
        /// </summary>
        internal void DeSerialize_Contact()
        {
            string strFunctionName = "DeSerialize_Contact";
            FileStream objStreamer = null;
            BinaryFormatter objformatter = null;
            string strpath = MessageClass.str_AppDestinationPath + "\\_" + MessageClass.i_CurrentCaseID + "_";
            try
            {
                if (this.m_SysContactControlObj != null)
                {
                    strpath += MessageClass.str_Serialized_AllContactDataTable;
                    objStreamer = new FileStream(strpath, FileMode.Open, FileAccess.Read);
                    objformatter = new BinaryFormatter();
                    this.m_SysContactControlObj.DeSerializeDT(ref objStreamer, ref objformatter);
                }
                if (this.m_objContactListView != null)
                {
                    strpath += MessageClass.str_Serialized_SelectedContactDataTable;
                    objStreamer = new FileStream(strpath, FileMode.Open, FileAccess.Read);
                    objformatter = new BinaryFormatter();
                    this.m_objContactListView.DeSerializeDT(ref objStreamer, ref objformatter);

                }
            }
            catch (Exception p_objException)
            {
                this.m_objLogFile.LogError(this.CLASS_NAME, strFunctionName, p_objException);
            }
            finally
            {
                if (objStreamer != null) { objStreamer.Close(); objStreamer = null; }
                objformatter = null;
            }
        }

        #endregion


        #region Check Whether Folderscanned Data has been Cleared or not

        /// <summary>
        /// Returns what the browsing control reports for the folder ID. It returns false on any
        /// exception, including when the instance was built for evidence and has no browsing
        /// control.
        /// </summary>
        internal Boolean IsFolderScanned(string p_strUniqueFolderID)
        {
            string strFunctionName = "showContactTab";
            Boolean bIsExists = false;
            try
            {
                bIsExists = this.m_SysContactControlObj.IsFolderIDExistsInDT(p_strUniqueFolderID);
            }
            catch (Exception objExp)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, objExp);
            }
            return bIsExists;
        }
        #endregion

        #region [ Background Thread for Get Contacts ]

        /// <summary>
        /// Runs on a BackgroundWorker thread, not the UI thread. A null argument clears the
        /// preview. Otherwise the contact is loaded, and it is shown only when the global context
        /// is the evidence list or the contacts panel. In the evidence context its unique ID is
        /// also kept, which requires the argument to be a ContactID. In any other context the
        /// loaded contact is discarded.
        /// </summary>
        private void bgWorkerListClick_DoWork(object sender, DoWorkEventArgs e)
        {
            ContactItem objContact = null;
            string strFunctionName = "bgWorkerListClick_DoWork";
            try
            {
                if (e.Argument == null)
                {
                    this.SysPreviewTabContact.SetObjectToView(objContact);
                    return;
                }                

                objContact = (ContactItem)this.m_objBusinessLogic.GetContact(e.Argument);

                if (MessageClass.m_strCurrentContext == "exNavigationPanel_EvidenceList")
                {
                    this.m_strCurrentContactUID = ((ContactID)e.Argument).GetUniqueID();
                    if (this.SysPreviewTabContact != null)
                    {
                        this.SysPreviewTabContact.SetObjectToView(objContact);
                    }
                }
                else
                {
                    if (MessageClass.m_strCurrentContext == "exNavigationPanel_Contacts")
                    {
                        if (this.SysPreviewTabContact != null)
                        {
                            this.SysPreviewTabContact.SetObjectToView(objContact);
                        }
                    }
                }

            }
            catch (Exception p_objException)
            {
                this.m_objLogFile.LogError(this.CLASS_NAME, strFunctionName, p_objException);
            }
        }

        private void bgWorkerTabChange_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            string strFunctionName = "bgWorkerTabChange_RunWorkerCompleted";

        }

        /// <summary>
        /// Loads the contact on the worker thread and hands it to the browsing control's detail
        /// view. Any exception from the load or the cast is logged.
        /// </summary>
        private void bgWorkerMoreClick_DoWork(object sender, DoWorkEventArgs e)
        {
            string strFunctionName = "bgWorkerMoreClick_DoWork";
            ContactItem objContact = null;
            try
            {
                objContact = (ContactItem)this.m_objBusinessLogic.GetContact(e.Argument);
                this.m_SysContactControlObj.ShowDetailContact(objContact);
            }
            catch (Exception p_objException)
            {
                this.m_objLogFile.LogError(this.CLASS_NAME, strFunctionName, p_objException);
            }
        }

        private void bgWorkerMoreClick_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            string strFunctionName = "bgWorkerMoreClick_RunWorkerCompleted";
        }

        #endregion

        #region Show / Hide in Preview tab


        private void sysContactPreviewTabControl1_OnHideProcessing(string p_itemType)
        {
        }

        private void sysContactPreviewTabControl1_OnShowProcessing(string p_itemType)
        {
        }
        #endregion

        /// <summary>
        /// Calls SetContactOfSelectedFolder with an empty folder ID on whichever list control
        /// exists, then empties the preview.
        /// </summary>
        internal void ClearData()
        {
            string strFunctionName = "ClearData";
            try
            {
                if (this.m_SysContactControlObj != null)
                {
                    this.m_SysContactControlObj.SetContactOfSelectedFolder("");
                }

                if (this.m_objContactListView != null)
                {
                    this.m_objContactListView.SetContactOfSelectedFolder("");
                }

                ClearPreviewTabs();
            }
            catch (Exception p_objException)
            {
                this.m_objLogFile.LogError(this.CLASS_NAME, strFunctionName, p_objException);
            }
        }

        /// <summary>
        /// Makes the same null call to the preview that the list-click worker uses to clear it.
        /// Does nothing if the preview is null.
        /// </summary>
        internal void ClearPreviewTabs()
        {

            if (this.SysPreviewTabContact != null)
            {
                this.SysPreviewTabContact.SetObjectToView(null);
            }

        }

        #region [ Component Designer generated code ]

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a horizontal splitter. Panel1, 244 pixels high, receives the list control that
        /// a constructor adds after this runs. Panel2 holds the preview, and only its OnRequestItem
        /// event is wired here. Both workers are attached to their DoWork and completion handlers.
        /// This must run before either constructor touches the splitter or the workers.
        /// </summary>
        private void InitializeComponent()
        {
            this.ObjectSpliterContainer = new NonFlickerSplitContainer();
            this.SysPreviewTabContact = new SysContactPreviewTabControl();
            this.bgWorkerListClick = new BackgroundWorker();
            this.bgWorkerMoreClick = new BackgroundWorker();
            this.ObjectSpliterContainer.Panel2.SuspendLayout();
            this.ObjectSpliterContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // ObjectSpliterContainer
            // 
            this.ObjectSpliterContainer.BackColor = Color.FromArgb(227, 239, 255);
            this.ObjectSpliterContainer.Dock = DockStyle.Fill;
            this.ObjectSpliterContainer.Location = new Point(0, 0);
            this.ObjectSpliterContainer.Name = "ObjectSpliterContainer";
            this.ObjectSpliterContainer.Orientation = Orientation.Horizontal;
            this.ObjectSpliterContainer.Panel2.Controls.Add(this.SysPreviewTabContact);
            this.ObjectSpliterContainer.Size = new Size(896, 557);
            this.ObjectSpliterContainer.SplitterDistance = 244;
            this.ObjectSpliterContainer.TabIndex = 1;
            // 
            // SysPreviewTabContact
            // 
            this.SysPreviewTabContact.BackColor = Color.Transparent;
            this.SysPreviewTabContact.Dock = DockStyle.Fill;
            this.SysPreviewTabContact.IsBusy = false;
            this.SysPreviewTabContact.Location = new Point(0, 0);
            this.SysPreviewTabContact.Margin = new Padding(0);
            this.SysPreviewTabContact.Name = "SysPreviewTabContact";
            this.SysPreviewTabContact.ShowCommentsView = false;
            this.SysPreviewTabContact.ShowHexView = false;
            this.SysPreviewTabContact.ShowMailPropertiesView = false;
            this.SysPreviewTabContact.ShowNormalMailView = false;
            this.SysPreviewTabContact.Size = new Size(896, 309);
            this.SysPreviewTabContact.TabIndex = 0;
            this.SysPreviewTabContact.ViewContainer = null;
            this.SysPreviewTabContact.ViewParent = null;
            this.SysPreviewTabContact.OnRequestItem += new SysPreviewTabControl.RequestItem(this.sysContactPreviewTabControl1_OnRequestItem);
            // 
            // bgWorkerListClick
            // 
            this.bgWorkerListClick.DoWork += new DoWorkEventHandler(this.bgWorkerListClick_DoWork);
            this.bgWorkerListClick.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgWorkerTabChange_RunWorkerCompleted);
            // 
            // bgWorkerMoreClick
            // 
            this.bgWorkerMoreClick.DoWork += new DoWorkEventHandler(this.bgWorkerMoreClick_DoWork);
            this.bgWorkerMoreClick.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bgWorkerMoreClick_RunWorkerCompleted);
            // 
            // ContactList
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.ObjectSpliterContainer);
            this.Name = "ContactList";
            this.Size = new Size(896, 557);
            this.Load += new EventHandler(this.ContactList_Load);
            this.ObjectSpliterContainer.Panel2.ResumeLayout(false);
            this.ObjectSpliterContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
