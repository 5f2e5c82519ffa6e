/*
 * Collects a reviewer's email address, a shared-location path, a subject and a message in a
 * borderless dialog, and reports through m_blCancel whether the user confirmed with Send. The
 * constructor stores the caller's resource manager and business logic, builds the controls,
 * replaces their designer captions with localized strings, applies the caller's font and prefills
 * the recipient and location. Send runs its checks in a fixed order and only clears m_blCancel and
 * closes once all pass, while Cancel or any other close leaves it true. The entry controls are
 * declared internal, so other code in the assembly can read the entered values after the dialog
 * closes.
 */
using MailExaminer.Classes;
using Logger;
using MailXaminerCommonUtility;
using SYSLocalLibrary;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MailExaminer.Forms
{
    public partial class SendReviewForm : Form
    {
        #region Class Specific Variables

        private const string CLASS_NAME = "SendReviewForm";
        /// <summary>
        /// Each handler passes its own method name with CLASS_NAME, so a logged error names the
        /// handler that raised it.
        /// </summary>
        private ExceptionLogger m_objLogFile = new ExceptionLogger(CLASS_NAME);
        /// <summary>
        /// This is true by default, so closing the form any way other than Send leaves it true, the
        /// same value Cancel sets.
        /// </summary>
        internal bool m_blCancel = true;
        /// <summary>
        /// Supplied by the caller and not created here; it must be non-null because
        /// initLocalizationStrings reads from it during construction.
        /// </summary>
        private ClassResourceManager m_objLocalLibrary;
        /// <summary>
        /// Also supplied by the caller; the constructor calls SetFont on it and Send calls
        /// validateEmailSyntax on it.
        /// </summary>
        private BusinessLogic m_objBusinessLogic;

        #endregion

        #region Constructor

        public SendReviewForm(string p_strTo, string p_strLocation, ClassResourceManager p_objLocalLibrary, BusinessLogic p_objBusinessLogic, System.Drawing.Font p_objFont)
        {
            #region Comments

            //   Function Name	: Instantiating the MakeReview form
            //	 Creation DateTime : 02-May-2011 06:15 PM
            //	 Description	: This functions instantiates the SendForReview Form.

            #endregion

            m_objLocalLibrary = p_objLocalLibrary;
            m_objBusinessLogic = p_objBusinessLogic;

            InitializeComponent();
            // Must run after InitializeComponent, because it writes to controls created there and
            // overwrites their designer captions.
            initLocalizationStrings();

            // The bold font is applied to the title and both buttons after SetFont, so the
            // caller's regular font does not replace it.
            m_objBusinessLogic.SetFont(p_objFont, this.Controls);
            Font objFont = new Font(p_objFont, FontStyle.Bold);

            label_Title.Font = objFont;
            button_Send.Font = objFont;
            button_Cancel.Font = objFont;

            textBox_To.Focus();

            // A null or empty argument leaves the box with its designer value, which is empty.
            if (!string.IsNullOrEmpty(p_strTo))
            {
                textBox_To.Text = p_strTo;
            }

            if (!string.IsNullOrEmpty(p_strLocation))
            {
                textBox_Location.Text = p_strLocation;
            }
        }

        #endregion

        #region Methods


        /// <summary>
        /// Every lookup pairs a resource key with the language in
        /// MessageClass.str_SelectedLanguage, so the captions follow whatever language is set when
        /// this runs.
        /// </summary>
        public void initLocalizationStrings()
        {
            groupBox_Location.Text = m_objLocalLibrary.GetString("SENDREVIEWFORM_GROUPBOX_SHAREDLOC", MessageClass.str_SelectedLanguage);
            groupBox_Mail.Text = m_objLocalLibrary.GetString("SENDREVIEWFORM_GROUPBOX_MAIL", MessageClass.str_SelectedLanguage);
            label_Location.Text = m_objLocalLibrary.GetString("SENDREVIEWFORM_LABEL_LOCATION", MessageClass.str_SelectedLanguage);
            label_Message.Text = m_objLocalLibrary.GetString("SENDREVIEWFORM_LABEL_MESSAGE", MessageClass.str_SelectedLanguage);
            label_Subject.Text = m_objLocalLibrary.GetString("SENDREVIEWFORM_LABEL_SUBJECT", MessageClass.str_SelectedLanguage);
            label_Title.Text = m_objLocalLibrary.GetString("SNEDREVIEWFORM_CAPTION_FORMHEADER", MessageClass.str_SelectedLanguage);
            label_To.Text = m_objLocalLibrary.GetString("SENDREVIEWFORM_LABEL_TO", MessageClass.str_SelectedLanguage);
            button_Send.Text = m_objLocalLibrary.GetString("COMMON_ACTION_SEND", MessageClass.str_SelectedLanguage);
            button_Cancel.Text = m_objLocalLibrary.GetString("COMMON_ACTION_CANCEL", MessageClass.str_SelectedLanguage);
        }

        #endregion

        #region Events

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            #region Comments

            //	 Function Name	   : button_Cancel_Click
            //	 Creation DateTime : 02-May-2011 06:15 PM
            //	 Description	   : This event handler used to close the form.

            #endregion

            try
            {
                m_blCancel = true;
                this.Close();
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "button_Cancel_Click", objException);
                return;
            }
        }

        private void button_Send_Click(object sender, EventArgs e)
        {
            #region Comments

            //	 Function Name	   : button_Send_Click
            //	 Creation DateTime : 02-May-2011 06:15 PM
            //	 Description	   : This event handler validates the input and closes the form.

            #endregion

            try
            {
                // The checks run in this order: recipient present, location present, no comma,
                // then syntax. The first failure shows an alert and returns, so the form stays
                // open and m_blCancel stays true.
                if (string.IsNullOrEmpty(textBox_To.Text))
                {
                    SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_ENTER_REVIEWER_EMAIL_ADDRESS, SysFramework.Tools.Choice.Ok, SysFramework.Tools.IconType.Error);
                    return;
                    

                }
                else if (string.IsNullOrEmpty(textBox_Location.Text))
                {
                    SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_ENTER_HOST_NAME, SysFramework.Tools.Choice.Ok, SysFramework.Tools.IconType.Error);
                    return;
                    

                }

                if (textBox_To.Text.Contains(","))
                {
                    SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_MULTIPLE_EMAILS_SEPARATION, SysFramework.Tools.Choice.Ok, SysFramework.Tools.IconType.Error);
                    return;
                }

                // The whole text, including any ';' separators, goes to validateEmailSyntax as one
                // string.
                if (!m_objBusinessLogic.validateEmailSyntax(textBox_To.Text))
                {
                    SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_INVALID_EMAIL_ADDRESS, SysFramework.Tools.Choice.Ok, SysFramework.Tools.IconType.Error);
                    return;
                }

                // Only this path sets the flag false, after every check has passed.
                m_blCancel = false;
                this.Close();
            }

            catch (Exception objException)
            {
                // The exception is logged and swallowed, so the dialog stays open and m_blCancel
                // keeps its last value.
                m_objLogFile.LogError(CLASS_NAME, "button_Send_Click", objException);
                return;
            }
        }

        private void button_Browse_Click(object sender, EventArgs e)
        {
            #region Comments

            //	 Function Name	   : button_Browse_Click
            //	 Creation DateTime : 02-May-2011 06:15 PM
            //	 Description	   : This event handler used for click 'Browse' button.

            #endregion

            try
            {
                FolderBrowserDialogEx objFolderBrowserDialog = new FolderBrowserDialogEx();
                objFolderBrowserDialog.Description = "Select a folder:";
                objFolderBrowserDialog.ShowNewFolderButton = true;
                objFolderBrowserDialog.ShowEditBox = true;
                objFolderBrowserDialog.ShowFullPathInEditBox = true;
                DialogResult objDialogResult = objFolderBrowserDialog.ShowDialog();

                // Only OK copies the chosen path into the box; cancelling the folder dialog keeps
                // the text already there.
                if (objDialogResult == DialogResult.OK)
                {
                    this.textBox_Location.Text = objFolderBrowserDialog.SelectedPath;
                }
            }
            catch (Exception objException)
            {
                // A failure opening or reading the folder dialog is logged and the location box is
                // left unchanged.
                m_objLogFile.LogError(CLASS_NAME, "button_Browse_Click", objException);
                return;
            }
        }

        #endregion
    }
}
