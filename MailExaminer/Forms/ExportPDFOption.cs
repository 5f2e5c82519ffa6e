/*
 * Lets the user choose PDF page margins, orientation and paper size, and keeps that choice in a
 * serialized file beside the running assembly so the next opening of the dialog starts from it.
 * The constructor reads the paper-size list from an XML file through BusinessLogic. The Load
 * handler fills the size list first, then reads the saved settings and pushes them onto the
 * controls. Save validates the four margins, builds a fresh PDFSettings from the controls, writes
 * it and closes; Cancel asks whether to reset to defaults. The shared m_objResult field tells the
 * closing handler whether a close may go ahead, and callers read the outcome through PDFPageInfo
 * after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using SysFramework.Tools.SysForm;

using TORTEZA.Writer.SysWriterCommon;

using MailExaminer.Classes;
using MailExaminer.Properties;
using SysFramework.Tools;

using SelriVel.Tools.SearchUI.Classes;


namespace MailExaminer.Forms
{
    /// <summary>
    /// Dialog form built on SysForm. Every handler wraps its work in try/catch and sends exceptions
    /// to m_objLogFile, so an exception inside a handler is logged and swallowed rather than
    /// reaching the code that opened the dialog.
    /// </summary>
    public class ExportPDFOption : SysForm
    {
        /// <summary>
        /// Used both as the logger's name and as the class argument of every LogError call in this
        /// form.
        /// </summary>
        public const string CLASS_NAME = "ExportPDFOption";
        /// <summary>
        /// Created first in the constructor, before the try, so every catch block in the form can
        /// rely on it.
        /// </summary>
        internal Logger.ExceptionLogger m_objLogFile;

        /// <summary>
        /// Holds the detail of PDF SETTINGS.
        /// </summary>
        private PDFSettings m_objpdfPageDetails;

        /// <summary>
        /// Get the PDF page info which user has selected after exit from this form.
        /// </summary>
        public PDFSettings PDFPageInfo
        { get { return m_objpdfPageDetails; } }

        /// <summary>
        /// object of mail expiner application bl class
        /// </summary>
        private BusinessLogic m_objBusinessLogic;
        /// <summary>
        /// stores xml where value have all paper type and its values
        /// </summary>
        private Dictionary<string, string> m_objDictionary;
        /// <summary>
        /// Answer that governs closing: Yes lets FormClosing proceed and No makes it cancel. It
        /// starts as Yes, Save sets it to Yes, and Cancel sets it to whatever the user answered in
        /// the reset prompt.
        /// </summary>
        DialogResult m_objResult;
        /// <summary>
        /// Intializes the instance of pdf option dialog which helps 
        /// user to set pdf page and orientation settings
        /// </summary>
        /// <param name="objBusinessLogic"></param>
        public ExportPDFOption(BusinessLogic objBusinessLogic)
        {
            m_objLogFile = new Logger.ExceptionLogger(CLASS_NAME);
            // Starting at Yes lets any close that happens before the Cancel prompt is answered No
            // go through.
            m_objResult = DialogResult.Yes;
            const string M_STR_METHODNAME = "ExportPDFOption [CTOR]";
            string str_xmlPath = String.Empty;
            try
            {
                // InitializeComponent must run first, because initLocalizationStrings and the rest
                // of the form write to the controls it creates.
                InitializeComponent();
                m_objBusinessLogic = objBusinessLogic;
                initLocalizationStrings();

                RegisterControlEvents(this.Controls);

                // The XML file is looked up in an XML subfolder of the folder that holds the
                // running assembly, not in the current working directory.
                str_xmlPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) +
                   "\\XML\\PDFPageSetting.xml";
                // If this returns null, LoadComboBox only logs it and the page-size list stays
                // empty.
                m_objDictionary = m_objBusinessLogic.GetComboBoxEntries_XML(str_xmlPath);
                // Default settings for the time before Load runs; Load replaces this field with
                // the deserialized object, or with null when no usable saved file exists.
                m_objpdfPageDetails = new PDFSettings();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, M_STR_METHODNAME, ex);
            }
        }
        /// <summary>
        /// Sets controls according to previous saved instance.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExportPDFOption_Load(object sender, EventArgs e)
        {
            const string M_STR_METHODNAME = "ExportPDFOption_Load";
            // Order matters here: the list must be filled before UpdateUI_PreviousState looks up
            // the saved page size by ItemName, otherwise no item could match.
            try
            {
                // Loads combobox with the values.
                LoadComboBox();
                // Deserialize the saved object if any.
                Serialise_DeserialiseObj(false);
                // Null means there is no saved file, or the file held another type. The controls
                // then keep their designer defaults (all margins off, Landscape, first page size),
                // and PDFPageInfo reads null until Save or Cancel stores a new object.
                if (m_objpdfPageDetails != null)
                {
                    UpdateUI_PreviousState(m_objpdfPageDetails);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, M_STR_METHODNAME, ex);
            }
            finally
            {
            }
        }
        /// <summary>
        /// Sets the value to return 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExportPDFOption_FormClosing(object sender, FormClosingEventArgs e)
        {

            const string M_STR_METHODNAME = "ExportPDFOption_FormClosing";
            try
            {
                // A No answer to the reset-to-defaults prompt cancels the close, so the dialog
                // stays open for further editing.
                if(m_objResult == System.Windows.Forms.DialogResult.No)
                {

                    e.Cancel = true;
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, M_STR_METHODNAME, ex);
            }
            finally
            {
            }
        }
        /// <summary>
        /// Saves the page info and exits the form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            const string M_STR_METHODNAME = "btnOK_Click";
            ComboBoxItem objComboBoxItem;
            double dblMarginVal = 0.00;
            try
            {
                // Resetting to Yes clears any earlier No from the Cancel prompt, so the Close at
                // the end of this method is not cancelled by FormClosing.
                m_objResult = DialogResult.Yes;
                 // The four margin checks work alike. Empty text is skipped; text that
                 // double.TryParse cannot read yields 0 and passes; only a value above 10 stops
                 // the save. Example: "10" passes, while "10.5" shows the alert and returns,
                 // leaving the dialog open with nothing written.
                 if (!string.IsNullOrEmpty(tbxTopMargin.Text))
                {
                    dblMarginVal = 0;
                    double.TryParse(tbxTopMargin.Text, out dblMarginVal);
                    if (dblMarginVal > 10)
                    {
                        SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName,
                                    MessageClass.str_ProductName, "Margin should be less than 10.", SysFramework.Tools.Choice.OK,
                                    SysFramework.Tools.IconType.Information);
                        // Returning here skips both the serialization and the Close, so the user
                        // can correct the value in place.
                        return;

                    }
                }
                // Same rule as the top margin: empty is skipped and only a parsed value above 10
                // blocks the save.
                if (!string.IsNullOrEmpty(tbxBottomMargin.Text))
                {
                    dblMarginVal = 0;
                    double.TryParse(tbxBottomMargin.Text, out dblMarginVal);
                    if (dblMarginVal > 10)
                    {
                        SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName,
                                    MessageClass.str_ProductName, "Margin should be less than 10.", SysFramework.Tools.Choice.OK,
                                    SysFramework.Tools.IconType.Information);
                        return;

                    }
                }
                // Same rule as the top margin, applied to the left margin.
                if (!string.IsNullOrEmpty(tbxLeftMargin.Text))
                {
                    dblMarginVal = 0;
                    double.TryParse(tbxLeftMargin.Text, out dblMarginVal);
                    if (dblMarginVal > 10)
                    {
                        SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName,
                                    MessageClass.str_ProductName, "Margin should be less than 10.", SysFramework.Tools.Choice.OK,
                                    SysFramework.Tools.IconType.Information);
                        return;

                    }
                }
                // Same rule as the top margin, applied to the right margin.
                if (!string.IsNullOrEmpty(tbxRightMargin.Text))
                {
                    dblMarginVal = 0;
                    double.TryParse(tbxRightMargin.Text, out dblMarginVal);
                    if (dblMarginVal > 10)
                    {
                        SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName,
                                    MessageClass.str_ProductName, "Margin should be less than 10.", SysFramework.Tools.Choice.OK,
                                    SysFramework.Tools.IconType.Information);
                        return;

                    }
                }

                // A new object, not the one loaded earlier, so only the values set below carry
                // over from the controls.
                m_objpdfPageDetails = new PDFSettings();
                // The two radio buttons share one group box, so one of them is normally checked.
                // If neither is, Paper_Orientation keeps whatever a new PDFSettings holds.
                if (rdbPortrait.Checked)
                {
                    m_objpdfPageDetails.Paper_Orientation = "Portrait";
                }
                else if (rdbLandscape.Checked)
                {
                    m_objpdfPageDetails.Paper_Orientation = "Landscape";
                }
                // An unchecked margin has empty text, because its CheckedChanged handler clears
                // it. It is therefore stored as empty, which UpdateUI_PreviousState reads back as
                // "not set".
                m_objpdfPageDetails.Top_Margin = tbxTopMargin.Text.Trim();
                m_objpdfPageDetails.Bottom_Margin = tbxBottomMargin.Text.Trim();
                m_objpdfPageDetails.Left_Margin = tbxLeftMargin.Text.Trim();
                m_objpdfPageDetails.Right_Margin = tbxRightMargin.Text.Trim();
                // The cast expects the ComboBoxItem objects that LoadComboBox adds. With an empty
                // list nothing is selected, so reading ItemName throws; the catch logs it and the
                // dialog stays open without saving.
                objComboBoxItem = (ComboBoxItem)cmBoxPageSize.SelectedItem;
                m_objpdfPageDetails.Paper_Size = objComboBoxItem.ItemName;
                // The file is written before closing, so the next opening of the dialog reloads
                // these values.
                Serialise_DeserialiseObj(true);

                // m_objResult is Yes at this point, so FormClosing lets this close go through.
                Close();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, M_STR_METHODNAME, ex);
            }
            finally
            {
            }
        }
        /// <summary>
        /// Excute when cancel button is pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            const string M_STR_METHODNAME = "btnCancel_Click";
            //Ask user to restore to defaults settings.
            try
            {
                // The answer is kept in m_objResult so that FormClosing can act on it when Close
                // runs below.
                m_objResult = SysUtil.ShowAlert(
              MessageClass.str_CompanyName, MessageClass.str_ProductName,
               MessageClass.constants.UTIL_MSG_DEFAULT_PDF_SETTINGS,
               Choice.YesNo, IconType.Information);
                // If he is making it default settings then Serialise the PDF PAGE SETTTING 
                //Object to a file in BIN folder.
                if (m_objResult == System.Windows.Forms.DialogResult.Yes)
                {
                    // Overwrites the saved file with a default-constructed PDFSettings. That
                    // default object is what the next Load hands to UpdateUI_PreviousState.
                    m_objpdfPageDetails = new PDFSettings(); // ( Make it default);
                    Serialise_DeserialiseObj(true);
                }
                // Close is called for both answers. After No, FormClosing cancels it, and the
                // dialog stays open with the user's edits untouched.
                Close();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, M_STR_METHODNAME, ex);
            }
            finally
            {
            }
        }
        /// <summary>
        /// Event width check or unchecked the textbox for top margin value.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkBxTopMargin_CheckedChanged(object sender, EventArgs e)
        {
            const string M_STR_METHODNAME = "chkBxTopMargin_CheckedChanged";
            try
            {
                // Checking only enables the box and keeps any text already in it, which lets
                // UpdateUI_PreviousState fill in the text before ticking the box. Unchecking
                // clears and disables the box, so a switched-off margin is saved as empty.
                if (chkBxTopMargin.Checked)
                {
                    tbxTopMargin.Enabled = true;
                }
                else
                {
                    tbxTopMargin.Text = string.Empty;
                    tbxTopMargin.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, M_STR_METHODNAME, ex);
            }
            finally
            {
            }
        }
        /// <summary>
        /// Event width check or unchecked the textbox for Bottom margin value.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkBxBotMargin_CheckedChanged(object sender, EventArgs e)
        {
            const string M_STR_METHODNAME = "chkBxBotMargin_CheckedChanged";
            try
            {
                // Same enable and clear rule as the top margin box.
                if (chkBxBotMargin.Checked)
                {
                    tbxBottomMargin.Enabled = true;
                }
                else
                {
                    tbxBottomMargin.Text = string.Empty;
                    tbxBottomMargin.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, M_STR_METHODNAME, ex);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Event which is called to check or uncheck the Left Margin textbox.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkBxLeftMargin_CheckedChanged(object sender, EventArgs e)
        {
            const string M_STR_METHODNAME = "chkBxLeftMargin_CheckedChanged";
            try
            {
                // Same enable and clear rule as the top margin box.
                if (chkBxLeftMargin.Checked)
                {
                    tbxLeftMargin.Enabled = true;
                }
                else
                {
                    tbxLeftMargin.Text = string.Empty;
                    tbxLeftMargin.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, M_STR_METHODNAME, ex);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Event which is called to check or uncheck the Right Margin textbox.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkBxRightMargin_CheckedChanged(object sender, EventArgs e)
        {
            const string M_STR_METHODNAME = "chkBxRightMargin_CheckedChanged";
            try
            {
                // Same enable and clear rule as the top margin box.
                if (chkBxRightMargin.Checked)
                {
                    tbxRightMargin.Enabled = true;
                }
                else
                {
                    tbxRightMargin.Text = string.Empty;
                    tbxRightMargin.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, M_STR_METHODNAME, ex);
            }
            finally
            {
            }
        }
        /// <summary>
        /// Event by which user could enter any digit in top margin value.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbxTopMargin_KeyPress(object sender, KeyPressEventArgs e)
        {
            const string M_STR_METHODNAME = "tbxTopMargin_KeyPress";
            // Control characters such as Backspace pass through. Text pasted in does not go
            // through this per-key filter, which is why btnOK_Click still parses with TryParse.
            // With MaxLength 4, the longest entries look like "9.99" or "9999", and the latter is
            // rejected on save.
            try
            {
                // Restrict input only to number.
                if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && (e.KeyChar != '.'))
                {
                    e.Handled = true;
                }

                // only allow one decimal point
                if (e.KeyChar == '.' && (sender as TextBox).Text.IndexOf('.') > -1)
                {
                    // The test reads the current Text, so a second dot is refused even when the
                    // existing dot is selected and would be replaced.
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, M_STR_METHODNAME, ex);
            }
            finally
            {
            }
        }
        /// <summary>
        /// Event by which user could enter any digit in Left margin value.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbxLeftMargin_KeyPress(object sender, KeyPressEventArgs e)
        {
            const string M_STR_METHODNAME = "tbxLeftMargin_KeyPress";
            // Same key filter as tbxTopMargin_KeyPress.
            try
            {
                // Restrict input only to number.
                if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && (e.KeyChar != '.'))
                {
                    e.Handled = true;
                }

                // only allow one decimal point
                if (e.KeyChar == '.' && (sender as TextBox).Text.IndexOf('.') > -1)
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, M_STR_METHODNAME, ex);
            }
            finally
            {
            }
        }
        /// <summary>
        /// Event by which user could enter any digit in Bottom margin value.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbxBottomMargin_KeyPress(object sender, KeyPressEventArgs e)
        {
            const string M_STR_METHODNAME = "tbxBottomMargin_KeyPress";
            // Same key filter as tbxTopMargin_KeyPress.
            try
            {
                // Restrict input only to number.
                if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && (e.KeyChar != '.'))
                {
                    e.Handled = true;
                }

                // only allow one decimal point
                if (e.KeyChar == '.' && (sender as TextBox).Text.IndexOf('.') > -1)
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, M_STR_METHODNAME, ex);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Event by which user could enter any digit in Right margin value.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbxRightMargin_KeyPress(object sender, KeyPressEventArgs e)
        {
            const string M_STR_METHODNAME = "tbxRightMargin_KeyPress";
            // Same key filter as tbxTopMargin_KeyPress.
            try
            {
                // Restrict input only to number.
                if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && (e.KeyChar != '.'))
                {
                    e.Handled = true;
                }

                // only allow one decimal point
                if (e.KeyChar == '.' && (sender as TextBox).Text.IndexOf('.') > -1)
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, M_STR_METHODNAME, ex);
            }
            finally
            {
            }
        }
        
        /// <summary>
        /// Lord all the string and set them onto control accoring to the localization 
        /// language selected.
        /// </summary>
        private void initLocalizationStrings()
        {
            const string M_STR_METHODNAME = "initLocalizationStrings";
            // Replaces the designer's fixed texts with strings for
            // MessageClass.str_SelectedLanguage. The Save button takes its text from the shared
            // COMMON_ACTION_SAVECASE key.
            try
            {
                lblHeader.Text = MessageClass.LocaleManager.GetString("EXPORTPDFOPTION_LABEL_HEADERTEXT",
                    MessageClass.str_SelectedLanguage);
                btnOK.Text = MessageClass.LocaleManager.GetString("COMMON_ACTION_SAVECASE",
                    MessageClass.str_SelectedLanguage);
                btnCancel.Text = MessageClass.LocaleManager.GetString("COMMON_ACTION_CANCEL",
                    MessageClass.str_SelectedLanguage);

                chkBxTopMargin.Text = MessageClass.LocaleManager.GetString("EXPORTPDFOPTION_CHKBX_TOP",
                    MessageClass.str_SelectedLanguage);
                chkBxBotMargin.Text = MessageClass.LocaleManager.GetString("EXPORTPDFOPTION_CHKBX_BOTTOM",
                    MessageClass.str_SelectedLanguage);
                chkBxLeftMargin.Text = MessageClass.LocaleManager.GetString("EXPORTPDFOPTION_CHKBX_LEFT",
                    MessageClass.str_SelectedLanguage);
                chkBxRightMargin.Text = MessageClass.LocaleManager.GetString("EXPORTPDFOPTION_CHKBX_RIGHT",
                    MessageClass.str_SelectedLanguage);
                grbMargine.Text = MessageClass.LocaleManager.GetString("EXPORTPDFOPTION_GRBOX_MARGIN",
                    MessageClass.str_SelectedLanguage);
                grbPageFormat.Text = MessageClass.LocaleManager.GetString("EXPORTPDFOPTION_GRBOX_ORIENTATION",
                    MessageClass.str_SelectedLanguage);
                grbPageSize.Text = MessageClass.LocaleManager.GetString("EXPORTPDFOPTION_GRBOX_SIZE",
                    MessageClass.str_SelectedLanguage);
                rdbPortrait.Text = MessageClass.LocaleManager.GetString("EXPORTPDFOPTION_RDB_PORTRAIT",
                    MessageClass.str_SelectedLanguage);
                rdbLandscape.Text = MessageClass.LocaleManager.GetString("EXPORTPDFOPTION_RDB_LANDSCAPE",
                    MessageClass.str_SelectedLanguage);     
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, M_STR_METHODNAME, ex);
            }
            finally
            {
            }
        }
        /// <summary>
        /// Loads combobox acroding to values got from dictionary read from xml.
        /// </summary>
        internal void LoadComboBox()
        {
            const string M_STR_METHODNAME = "LoadComboBox";
            try
            {
                // A null dictionary means the XML was not read in the constructor; it is only
                // logged, and the list stays empty.
                if (null != m_objDictionary)
                {
                    // Adds one item per dictionary entry, in the dictionary's enumeration order,
                    // passing both the value and the key into the ComboBoxItem. ItemName is what
                    // Save stores and what UpdateUI_PreviousState matches.
                    foreach (string enumKey in m_objDictionary.Keys)
                    {
                        cmBoxPageSize.Items.Add(new ComboBoxItem(m_objDictionary[enumKey], enumKey));
                    }
                    // Preselects the first entry so that Save has a SelectedItem. With an empty
                    // dictionary this index is out of range; the ArgumentOutOfRangeException is
                    // caught and logged, and nothing is selected.
                    cmBoxPageSize.SelectedIndex = 0;
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, M_STR_METHODNAME, "Dictionary for reading xml is null");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, M_STR_METHODNAME, ex);
            }
            finally
            {
            }
        }

        /// <summary>
        /// This method serializes the PDF Setting Object to a file on the 
        /// disk.
        /// </summary>
        internal void Serialise_DeserialiseObj(bool IsSerialise)
        {
            const string M_STR_METHODNAME = "Serialise_DeserialiseObj";
            string m_path = string.Empty;
            object objDeserialisedObject = null;
            try
            {
                // Reading and writing build the path the same way (the assembly's folder plus the
                // file name from MessageClass), so both directions use one file.
                m_path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" +
                    MessageClass.str_PDFPageDetailsFileName;
                if (IsSerialise)
                {
                    // Writes whatever m_objpdfPageDetails holds now, so callers assign that field
                    // before calling this with true.
                    m_objBusinessLogic.Serialize(m_objpdfPageDetails, m_path);
                }
                else
                {
                    // A missing file is not an error; it simply leads to a null field below.
                    if (File.Exists(m_path))
                    {
                        objDeserialisedObject = m_objBusinessLogic.Deserialise(m_path);
                    }
                    else
                    {
                        objDeserialisedObject = null;
                    }
                    // The type test is exact, so a subclass or any other type is rejected and the
                    // field becomes null, just as it does for a missing file.
                    if (objDeserialisedObject != null && objDeserialisedObject.GetType() == typeof(PDFSettings))
                    {
                        m_objpdfPageDetails = (PDFSettings)objDeserialisedObject;
                    }
                    else
                    {
                        m_objpdfPageDetails = null;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, M_STR_METHODNAME, ex);
            }
            finally
            {
            }
        }
        /// <summary>
        /// Updates the User interface based on the 
        /// previous saved setting.
        /// </summary>
        /// <param name="p_objPageDetails"></param>
        private void UpdateUI_PreviousState(PDFSettings p_objPageDetails)
        {
            const string M_STR_METHODNAME = "UpdateUI_PreviousState";
            try
            {
                if (null != p_objPageDetails)
                {
                    // Each non-empty margin sets the text and then ticks its box. Ticking fires
                    // the CheckedChanged handler, which enables the text box and keeps the text.
                    // Empty margins leave their boxes unchecked and disabled.
                    if (!string.IsNullOrEmpty(p_objPageDetails.Top_Margin))
                    {
                        tbxTopMargin.Text = p_objPageDetails.Top_Margin;
                        chkBxTopMargin.Checked = true;
                    }
                    if (!string.IsNullOrEmpty(p_objPageDetails.Bottom_Margin))
                    {
                        tbxBottomMargin.Text = p_objPageDetails.Bottom_Margin;
                        chkBxBotMargin.Checked = true;
                    }
                    if (!string.IsNullOrEmpty(p_objPageDetails.Left_Margin))
                    {
                        tbxLeftMargin.Text = p_objPageDetails.Left_Margin;
                        chkBxLeftMargin.Checked = true;
                    }
                    if (!string.IsNullOrEmpty(p_objPageDetails.Right_Margin))
                    {
                        tbxRightMargin.Text = p_objPageDetails.Right_Margin;
                        chkBxRightMargin.Checked = true;
                    }
                    // Any value containing "Landscape" selects Landscape, and any other non-empty
                    // value selects Portrait. An empty value keeps the designer default,
                    // Landscape.
                    if (!string.IsNullOrEmpty(p_objPageDetails.Paper_Orientation))
                    {
                        if (p_objPageDetails.Paper_Orientation.Contains("Landscape"))
                        {
                            rdbLandscape.Checked = true;
                        }
                        else
                        {
                            rdbPortrait.Checked = true;
                        }
                    }
                    if (!string.IsNullOrEmpty(p_objPageDetails.Paper_Size))
                    {
                        ComboBoxItem objComboBoxItem;
                        // Linear search by ItemName. If nothing matches, the first item that
                        // LoadComboBox selected stays chosen.
                        for (int intItem = 0; intItem < cmBoxPageSize.Items.Count; intItem++)
                        {
                            objComboBoxItem = (ComboBoxItem)cmBoxPageSize.Items[intItem];
                            if (objComboBoxItem.ItemName == p_objPageDetails.Paper_Size)
                            {
                                cmBoxPageSize.SelectedIndex = intItem;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, M_STR_METHODNAME, ex);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and only base.Dispose
            // does any work here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportPDFOption));
            this.pnlMail = new System.Windows.Forms.Panel();
            this.tblMainBase = new System.Windows.Forms.TableLayoutPanel();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.pnlHeader = new SysFramework.Tools.SysPanel.SysPanel();
            this.lblHeader = new SysFramework.Tools.SysLabel.SysLabel();
            this.pnlBody = new System.Windows.Forms.Panel();
            this.grbPageSize = new System.Windows.Forms.GroupBox();
            this.cmBoxPageSize = new System.Windows.Forms.ComboBox();
            this.grbMargine = new System.Windows.Forms.GroupBox();
            this.tbxRightMargin = new System.Windows.Forms.TextBox();
            this.tbxLeftMargin = new System.Windows.Forms.TextBox();
            this.tbxBottomMargin = new System.Windows.Forms.TextBox();
            this.tbxTopMargin = new System.Windows.Forms.TextBox();
            this.chkBxRightMargin = new System.Windows.Forms.CheckBox();
            this.chkBxBotMargin = new System.Windows.Forms.CheckBox();
            this.chkBxLeftMargin = new System.Windows.Forms.CheckBox();
            this.chkBxTopMargin = new System.Windows.Forms.CheckBox();
            this.grbPageFormat = new System.Windows.Forms.GroupBox();
            this.rdbLandscape = new System.Windows.Forms.RadioButton();
            this.rdbPortrait = new System.Windows.Forms.RadioButton();
            this.pnlMail.SuspendLayout();
            this.tblMainBase.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.pnlBody.SuspendLayout();
            this.grbPageSize.SuspendLayout();
            this.grbMargine.SuspendLayout();
            this.grbPageFormat.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMail
            // 
            this.pnlMail.BackColor = System.Drawing.Color.Transparent;
            this.pnlMail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlMail.Controls.Add(this.tblMainBase);
            this.pnlMail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMail.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlMail.Location = new System.Drawing.Point(0, 0);
            this.pnlMail.Margin = new System.Windows.Forms.Padding(0);
            this.pnlMail.Name = "pnlMail";
            this.pnlMail.Size = new System.Drawing.Size(550, 240);
            this.pnlMail.TabIndex = 0;
            // 
            // tblMainBase
            // 
            this.tblMainBase.ColumnCount = 1;
            this.tblMainBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblMainBase.Controls.Add(this.pnlFooter, 0, 2);
            this.tblMainBase.Controls.Add(this.pnlHeader, 0, 0);
            this.tblMainBase.Controls.Add(this.pnlBody, 0, 1);
            this.tblMainBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblMainBase.Location = new System.Drawing.Point(0, 0);
            this.tblMainBase.Name = "tblMainBase";
            this.tblMainBase.RowCount = 3;
            this.tblMainBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tblMainBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblMainBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tblMainBase.Size = new System.Drawing.Size(548, 238);
            this.tblMainBase.TabIndex = 1;
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = System.Drawing.Color.Transparent;
            this.pnlFooter.BackgroundImage = global::MailExaminer.Properties.Resources.back3;
            this.pnlFooter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Controls.Add(this.btnOK);
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFooter.Location = new System.Drawing.Point(0, 205);
            this.pnlFooter.Margin = new System.Windows.Forms.Padding(0);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(548, 33);
            this.pnlFooter.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnCancel.Location = new System.Drawing.Point(467, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.BackColor = System.Drawing.SystemColors.Control;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnOK.Location = new System.Drawing.Point(378, 5);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "Save";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackgroundImage = global::MailExaminer.Properties.Resources.TitleBack;
            this.pnlHeader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlHeader.Controls.Add(this.lblHeader);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHeader.DoubleBuffer = false;
            this.pnlHeader.IsCurledEdge = false;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Margin = new System.Windows.Forms.Padding(0);
            this.pnlHeader.Movable = true;
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.PanelBorderColor = SysFramework.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.pnlHeader.Size = new System.Drawing.Size(548, 21);
            this.pnlHeader.TabIndex = 2;
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblHeader.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.ForeColor = System.Drawing.Color.White;
            this.lblHeader.Location = new System.Drawing.Point(3, 2);
            this.lblHeader.Movable = true;
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(115, 14);
            this.lblHeader.TabIndex = 68;
            this.lblHeader.Text = "PDF page options";
            // 
            // pnlBody
            // 
            this.pnlBody.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.pnlBody.Controls.Add(this.grbPageSize);
            this.pnlBody.Controls.Add(this.grbMargine);
            this.pnlBody.Controls.Add(this.grbPageFormat);
            this.pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBody.Location = new System.Drawing.Point(0, 21);
            this.pnlBody.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(548, 184);
            this.pnlBody.TabIndex = 3;
            // 
            // grbPageSize
            // 
            this.grbPageSize.Controls.Add(this.cmBoxPageSize);
            this.grbPageSize.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grbPageSize.ForeColor = System.Drawing.Color.MidnightBlue;
            this.grbPageSize.Location = new System.Drawing.Point(281, 94);
            this.grbPageSize.Name = "grbPageSize";
            this.grbPageSize.Size = new System.Drawing.Size(260, 73);
            this.grbPageSize.TabIndex = 2;
            this.grbPageSize.TabStop = false;
            this.grbPageSize.Text = "Page Size";
            // 
            // cmBoxPageSize
            // 
            this.cmBoxPageSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmBoxPageSize.FormattingEnabled = true;
            this.cmBoxPageSize.Location = new System.Drawing.Point(27, 31);
            this.cmBoxPageSize.Name = "cmBoxPageSize";
            this.cmBoxPageSize.Size = new System.Drawing.Size(169, 21);
            this.cmBoxPageSize.TabIndex = 0;
            // 
            // grbMargine
            // 
            this.grbMargine.Controls.Add(this.tbxRightMargin);
            this.grbMargine.Controls.Add(this.tbxLeftMargin);
            this.grbMargine.Controls.Add(this.tbxBottomMargin);
            this.grbMargine.Controls.Add(this.tbxTopMargin);
            this.grbMargine.Controls.Add(this.chkBxRightMargin);
            this.grbMargine.Controls.Add(this.chkBxBotMargin);
            this.grbMargine.Controls.Add(this.chkBxLeftMargin);
            this.grbMargine.Controls.Add(this.chkBxTopMargin);
            this.grbMargine.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grbMargine.ForeColor = System.Drawing.Color.MidnightBlue;
            this.grbMargine.Location = new System.Drawing.Point(7, 4);
            this.grbMargine.Name = "grbMargine";
            this.grbMargine.Size = new System.Drawing.Size(535, 87);
            this.grbMargine.TabIndex = 1;
            this.grbMargine.TabStop = false;
            this.grbMargine.Text = "Margin (max upto 10.0 inches)";
            // 
            // tbxRightMargin
            // 
            this.tbxRightMargin.Enabled = false;
            this.tbxRightMargin.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbxRightMargin.Location = new System.Drawing.Point(383, 53);
            this.tbxRightMargin.MaxLength = 4;
            this.tbxRightMargin.Name = "tbxRightMargin";
            this.tbxRightMargin.Size = new System.Drawing.Size(87, 21);
            this.tbxRightMargin.TabIndex = 7;
            this.tbxRightMargin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxRightMargin_KeyPress);
            // 
            // tbxLeftMargin
            // 
            this.tbxLeftMargin.Enabled = false;
            this.tbxLeftMargin.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbxLeftMargin.Location = new System.Drawing.Point(383, 18);
            this.tbxLeftMargin.MaxLength = 4;
            this.tbxLeftMargin.Name = "tbxLeftMargin";
            this.tbxLeftMargin.Size = new System.Drawing.Size(87, 21);
            this.tbxLeftMargin.TabIndex = 6;
            this.tbxLeftMargin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxLeftMargin_KeyPress);
            // 
            // tbxBottomMargin
            // 
            this.tbxBottomMargin.Enabled = false;
            this.tbxBottomMargin.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbxBottomMargin.Location = new System.Drawing.Point(129, 53);
            this.tbxBottomMargin.MaxLength = 4;
            this.tbxBottomMargin.Name = "tbxBottomMargin";
            this.tbxBottomMargin.Size = new System.Drawing.Size(87, 21);
            this.tbxBottomMargin.TabIndex = 5;
            this.tbxBottomMargin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxBottomMargin_KeyPress);
            // 
            // tbxTopMargin
            // 
            this.tbxTopMargin.Enabled = false;
            this.tbxTopMargin.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbxTopMargin.Location = new System.Drawing.Point(129, 18);
            this.tbxTopMargin.MaxLength = 4;
            this.tbxTopMargin.Name = "tbxTopMargin";
            this.tbxTopMargin.Size = new System.Drawing.Size(87, 21);
            this.tbxTopMargin.TabIndex = 4;
            this.tbxTopMargin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxTopMargin_KeyPress);
            // 
            // chkBxRightMargin
            // 
            this.chkBxRightMargin.AutoSize = true;
            this.chkBxRightMargin.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkBxRightMargin.ForeColor = System.Drawing.Color.Black;
            this.chkBxRightMargin.Location = new System.Drawing.Point(284, 55);
            this.chkBxRightMargin.Name = "chkBxRightMargin";
            this.chkBxRightMargin.Size = new System.Drawing.Size(86, 17);
            this.chkBxRightMargin.TabIndex = 3;
            this.chkBxRightMargin.Text = "Right Margin";
            this.chkBxRightMargin.UseVisualStyleBackColor = true;
            this.chkBxRightMargin.CheckedChanged += new System.EventHandler(this.chkBxRightMargin_CheckedChanged);
            // 
            // chkBxBotMargin
            // 
            this.chkBxBotMargin.AutoSize = true;
            this.chkBxBotMargin.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkBxBotMargin.ForeColor = System.Drawing.Color.Black;
            this.chkBxBotMargin.Location = new System.Drawing.Point(26, 55);
            this.chkBxBotMargin.Name = "chkBxBotMargin";
            this.chkBxBotMargin.Size = new System.Drawing.Size(95, 17);
            this.chkBxBotMargin.TabIndex = 2;
            this.chkBxBotMargin.Text = "Bottom Margin";
            this.chkBxBotMargin.UseVisualStyleBackColor = true;
            this.chkBxBotMargin.CheckedChanged += new System.EventHandler(this.chkBxBotMargin_CheckedChanged);
            // 
            // chkBxLeftMargin
            // 
            this.chkBxLeftMargin.AutoSize = true;
            this.chkBxLeftMargin.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkBxLeftMargin.ForeColor = System.Drawing.Color.Black;
            this.chkBxLeftMargin.Location = new System.Drawing.Point(284, 20);
            this.chkBxLeftMargin.Name = "chkBxLeftMargin";
            this.chkBxLeftMargin.Size = new System.Drawing.Size(80, 17);
            this.chkBxLeftMargin.TabIndex = 1;
            this.chkBxLeftMargin.Text = "Left Margin";
            this.chkBxLeftMargin.UseVisualStyleBackColor = true;
            this.chkBxLeftMargin.CheckedChanged += new System.EventHandler(this.chkBxLeftMargin_CheckedChanged);
            // 
            // chkBxTopMargin
            // 
            this.chkBxTopMargin.AutoSize = true;
            this.chkBxTopMargin.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkBxTopMargin.ForeColor = System.Drawing.Color.Black;
            this.chkBxTopMargin.Location = new System.Drawing.Point(26, 20);
            this.chkBxTopMargin.Name = "chkBxTopMargin";
            this.chkBxTopMargin.Size = new System.Drawing.Size(79, 17);
            this.chkBxTopMargin.TabIndex = 0;
            this.chkBxTopMargin.Text = "Top Margin";
            this.chkBxTopMargin.UseVisualStyleBackColor = true;
            this.chkBxTopMargin.CheckedChanged += new System.EventHandler(this.chkBxTopMargin_CheckedChanged);
            // 
            // grbPageFormat
            // 
            this.grbPageFormat.Controls.Add(this.rdbLandscape);
            this.grbPageFormat.Controls.Add(this.rdbPortrait);
            this.grbPageFormat.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grbPageFormat.ForeColor = System.Drawing.Color.MidnightBlue;
            this.grbPageFormat.Location = new System.Drawing.Point(7, 94);
            this.grbPageFormat.Name = "grbPageFormat";
            this.grbPageFormat.Size = new System.Drawing.Size(260, 73);
            this.grbPageFormat.TabIndex = 0;
            this.grbPageFormat.TabStop = false;
            this.grbPageFormat.Text = "Paper Orientation";
            // 
            // rdbLandscape
            // 
            this.rdbLandscape.AutoSize = true;
            this.rdbLandscape.Checked = true;
            this.rdbLandscape.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdbLandscape.ForeColor = System.Drawing.Color.Black;
            this.rdbLandscape.Location = new System.Drawing.Point(37, 44);
            this.rdbLandscape.Name = "rdbLandscape";
            this.rdbLandscape.Size = new System.Drawing.Size(76, 17);
            this.rdbLandscape.TabIndex = 1;
            this.rdbLandscape.TabStop = true;
            this.rdbLandscape.Text = "Landscape";
            this.rdbLandscape.UseVisualStyleBackColor = true;
            // 
            // rdbPortrait
            // 
            this.rdbPortrait.AutoSize = true;
            this.rdbPortrait.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdbPortrait.ForeColor = System.Drawing.Color.Black;
            this.rdbPortrait.Location = new System.Drawing.Point(37, 21);
            this.rdbPortrait.Name = "rdbPortrait";
            this.rdbPortrait.Size = new System.Drawing.Size(61, 17);
            this.rdbPortrait.TabIndex = 0;
            this.rdbPortrait.Text = "Portrait";
            this.rdbPortrait.UseVisualStyleBackColor = true;
            // 
            // ExportPDFOption
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.ClientSize = new System.Drawing.Size(550, 240);
            this.Controls.Add(this.pnlMail);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "ExportPDFOption";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PDF Page Settings";
            this.Load += new System.EventHandler(this.ExportPDFOption_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportPDFOption_FormClosing);
            this.pnlMail.ResumeLayout(false);
            this.tblMainBase.ResumeLayout(false);
            this.pnlFooter.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlBody.ResumeLayout(false);
            this.grbPageSize.ResumeLayout(false);
            this.grbMargine.ResumeLayout(false);
            this.grbMargine.PerformLayout();
            this.grbPageFormat.ResumeLayout(false);
            this.grbPageFormat.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlMail;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.TableLayoutPanel tblMainBase;
        private SysFramework.Tools.SysPanel.SysPanel pnlHeader;
        private SysFramework.Tools.SysLabel.SysLabel lblHeader;
        private System.Windows.Forms.Panel pnlBody;
        private System.Windows.Forms.GroupBox grbPageFormat;
        /// <summary>
        /// The designer marks this button Checked, which makes Landscape the starting orientation
        /// when nothing saved overrides it.
        /// </summary>
        private System.Windows.Forms.RadioButton rdbLandscape;
        private System.Windows.Forms.RadioButton rdbPortrait;
        private System.Windows.Forms.GroupBox grbMargine;
        private System.Windows.Forms.CheckBox chkBxRightMargin;
        private System.Windows.Forms.CheckBox chkBxBotMargin;
        private System.Windows.Forms.CheckBox chkBxLeftMargin;
        private System.Windows.Forms.CheckBox chkBxTopMargin;
        /// <summary>
        /// The four margin boxes start disabled with MaxLength 4 set by the designer; only their
        /// checkboxes enable them.
        /// </summary>
        private System.Windows.Forms.TextBox tbxTopMargin;
        private System.Windows.Forms.TextBox tbxBottomMargin;
        private System.Windows.Forms.TextBox tbxLeftMargin;
        private System.Windows.Forms.TextBox tbxRightMargin;
        private System.Windows.Forms.GroupBox grbPageSize;
        /// <summary>
        /// Uses the DropDownList style, so only items added by LoadComboBox can be chosen and no
        /// free text can be typed.
        /// </summary>
        private System.Windows.Forms.ComboBox cmBoxPageSize;
    }
}
