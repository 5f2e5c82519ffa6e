using System;
using System.ComponentModel;
using System.Windows.Forms;
using MailExaminer.Classes;
using SYSLocalLibrary;
using CG.Controls;
namespace MailExaminer.UserControls
{
    /// <summary>
    /// This User Control Class  will help contributing to the DetailView of the Caseview
    /// It exposes a startandcomplete function at the time of editing the case
    /// FileCount,FileSize,CompletedCount,MailCount will be populated only at the time of case creation
    /// </summary>
    public partial class DetailCaseView : UserControl
    {
        private string CLASS_NAME = "DetailCaseView";
        /// <summary>
        /// Static logger shared by every instance of this control.
        /// </summary>
        public static Logger.ExceptionLogger m_objLogFile = new Logger.ExceptionLogger("");
        ClassResourceManager LocalManager;

        /// <summary>
        /// This event will contain the callback to start and complete
        /// </summary>
        internal event OnLinkClick eOnLinkClick;
        /// <summary>
        /// Class Constructor
        /// </summary>
        public DetailCaseView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This event will carry the notification to the Caseview for StartandComplete()
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linklblEditCase_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            String SOURCE_NAME = "linklblEditCase_LinkClicked";

            try
            {
                // The null check lets the panel run without an owning view subscribed; a click is
                // then ignored. Any exception thrown by the subscriber is caught below and logged,
                // so it never reaches the LinkLabel.
                if (eOnLinkClick != null)
                    eOnLinkClick();
            }
            catch (Exception exp)
            {
                // Failures are logged and swallowed, so a click never raises an error to the user.
                m_objLogFile.LogError(CLASS_NAME, SOURCE_NAME, exp);
            }
        }

        private void pnlCaseHead_Paint(object sender, PaintEventArgs e)
        {

        }
        /// <summary>
        /// Function to Initialize
        /// </summary>
        private void Init()
        {
            String SOURCE_NAME = "Init";
            try
            {

                 // Init is private and not called in the shown code; the language captions depend
                 // on ChangeLanguage being called.
                 LocalManager = MessageClass.LocaleManager;
                 ChangeLanguage();
               
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, SOURCE_NAME, exp);
            }
        }

        /// <summary>
        /// Function to ChangeLanguage
        /// </summary>
        internal void ChangeLanguage()
        {
            String SOURCE_NAME = "ChangeLanguage";
            try
            {



                 // The locale manager is fetched again on every call rather than relying on Init,
                 // so this method works even when Init has not run and picks up a replaced
                 // MessageClass.LocaleManager.
                 LocalManager = MessageClass.LocaleManager;

                 // The text is looked up for MessageClass.str_SelectedLanguage as it stands at
                 // call time; the owning view must call this again after the language changes.
                 lblDetailsHeader.Text = LocalManager.GetString("DETAILCASEVIEW_HEADER", MailExaminer.Classes.MessageClass.str_SelectedLanguage);
                // Each caption is prefixed with "\n" to push the text down one line inside its
                // auto-sized label, matching the "\r\n" captions set by the designer, so the bold
                // caption sits apart from the value row above it.
                lblCaseName.Text = "\n" + LocalManager.GetString("DETAILCASEVIEW_CASENAME", MailExaminer.Classes.MessageClass.str_SelectedLanguage);
                lblCreationTime.Text = "\n" + LocalManager.GetString("DETAILCASEVIEW_CREATED_ON", MailExaminer.Classes.MessageClass.str_SelectedLanguage);
                lblModified.Text = "\n" + LocalManager.GetString("DETAILCASEVIEW_MODIFIED_ON", MailExaminer.Classes.MessageClass.str_SelectedLanguage);
                lblDescription.Text = "\n" + LocalManager.GetString("DETAILCASEVIEW_DESCRIPTION", MailExaminer.Classes.MessageClass.str_SelectedLanguage);
                lblInvestigator.Text = "\n" + LocalManager.GetString("DETAILCASEVIEW_INVESTIGATE", MailExaminer.Classes.MessageClass.str_SelectedLanguage);
                lblAgency.Text = "\n" + LocalManager.GetString("DETAILCASEVIEW_AGENCY", MailExaminer.Classes.MessageClass.str_SelectedLanguage);
                lblPhone.Text = "\n" + LocalManager.GetString("DETAILCASEVIEW_PHONE", MailExaminer.Classes.MessageClass.str_SelectedLanguage);
                lblEmail.Text = "\n" + LocalManager.GetString("DETAILCASEVIEW_EMAIL", MailExaminer.Classes.MessageClass.str_SelectedLanguage);
                lblFileSize.Text = "\n" + LocalManager.GetString("DETAILCASEVIEW_FILESIZE", MailExaminer.Classes.MessageClass.str_SelectedLanguage);
                lblTotalFiles.Text = "\n" + LocalManager.GetString("DETAILCASEVIEW_FILE_COUNT", MailExaminer.Classes.MessageClass.str_SelectedLanguage);
                lblCompletedFiles.Text = "\n" + LocalManager.GetString("DETAILCASEVIEW_COMPLETED", MailExaminer.Classes.MessageClass.str_SelectedLanguage);
                lblMailCount.Text = "\n" + LocalManager.GetString("DETAILCASEVIEW_MAIL", MailExaminer.Classes.MessageClass.str_SelectedLanguage);
                // The edit link gets the same leading line break; it lives in the last row of
                // tblCaseValues, the only row sized at 100 percent, anchored bottom-right.
                linklblEditCase.Text = "\n" + LocalManager.GetString("DETAILCASEVIEW_EDIT_CASE", MailExaminer.Classes.MessageClass.str_SelectedLanguage);
                
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, SOURCE_NAME, exp);
            }
        }

        /// <summary>
        /// Function to Poplate the Values
        /// </summary>
        /// <param name="p_objCaseUI"></param>
        internal void UpdateValues(MessageClass.CaseDetailsUI p_objCaseUI)
        {
            // The logged source name differs from the method name, so log entries from this method
            // appear under "AssignValues".
            String SOURCE_NAME = "AssignValues";
            try
            {
                // A null case object leaves every value label showing its previous text, so
                // callers cannot use null to clear the panel.
                if (p_objCaseUI == null)
                    return;

                /// These Values will be visible to user during Case Create itself
                /// Creation wizard will send a object to populate as given in this 
                /// Function call
                lblCaseNameValue.Text = p_objCaseUI.CaseName;

                lblCreatValue.Text = p_objCaseUI.CreatedOn;
                lblModifiedValue.Text = p_objCaseUI.ModifiedOn;


                lblDescValue.Text = p_objCaseUI.Description;
                lblInvestValue.Text = p_objCaseUI.Investigator;


                lblAgencyValue.Text = p_objCaseUI.Agency;
                lblPhoneValue.Text = p_objCaseUI.Phone;

                lblEmailValue.Text = p_objCaseUI.Email;

                //Following Values will be visible to user only After
                //Finish the case Creation. This Function call will be 
                //Called by casbiew
                lblMailValue.Text = p_objCaseUI.MailCount;
                // Writes lblMailValue again with the same MailCount as the line above, so the mail
                // count shown always ends up as the value passed here; the two lines must stay in
                // agreement.
                UpdateCount_Size(p_objCaseUI.FileSize,p_objCaseUI.FileCount, p_objCaseUI.CompletedCount, p_objCaseUI.MailCount);
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, SOURCE_NAME, exp);
            }
        }
        /// <summary>
        /// This Function will update the FileCount, CompletedCount and MailCount
        /// </summary>
        /// <param name="FileCount"></param>
        /// <param name="CompletedCount"></param>
        /// <param name="MailCount"></param>
        internal void UpdateCount_Size(string FileSize,string FileCount, string CompletedCount, string MailCount)
        {
            String SOURCE_NAME = "UpdateCount_Size";
            try
            {
                lblFileSizeValue.Text = FileSize;
                lblFileCountValue.Text = FileCount;
                lblCompletedValue.Text = CompletedCount;
                lblMailValue.Text = MailCount;
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, SOURCE_NAME, exp);
            }
        }

        /// <summary>
        /// Delegate to define the callback function at Caseview
        /// which in turn carry Start and complete
        /// </summary>
        internal delegate void OnLinkClick();
    }
}
