/*
 * Shows one contact or distribution list, read-only, in a two-column layout, and can mark search
 * tokens inside each field. A caller passes an item to the public AssignValues. It calls
 * ClearValues, then either fills the boxes directly through the private AssignValues and its
 * AssignContactValues or AssignDistLstValues, or, for a ContactItem with a non-empty token map,
 * sends each field through a Set* method. That Set* method hands the text and its tokens to a
 * shared HighlightTokens helper. Phone numbers and addresses sit in two hashtables keyed by the
 * localized labels that fill the two drop-downs, so the selection handlers look up and redraw the
 * value for the chosen label. ChangeLanguage switches the language, relabels the controls and
 * refills the drop-downs, and ResizeHeaderLine stretches the section rules after each label change
 * or resize.
 */
#region Using directives

using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

using TORTEZA.SysMessagingItems;
using ValvoLio.Classes;
using SelriVel.UI.MailPreview;
using SysFramework.Tools.SysMVPCommon;

#endregion

namespace ValvoLio.UserControls.Contacts
{
    public partial class DetailContactView : MVPUserControlView
    {
        #region Class Variables
        /// <summary>
        /// Passed with every LogError call so that logged errors name this control.
        /// </summary>
        private string CLASS_NAME;
        #endregion
        #region Component objects
        /// <summary>
        /// Address text per address label. Keys are the AddressType strings current when the
        /// contact was assigned, and the value for the selected CmBoxAddress item is what
        /// tbxAddress shows.
        /// </summary>
        private Hashtable m_objHashCombAddr;
        /// <summary>
        /// Phone text per phone label, keyed by PhoneType strings in the same way. A label with no
        /// entry looks up null, and Convert.ToString turns that into an empty box.
        /// </summary>
        private Hashtable m_objHashCombPhone;
        /// <summary>
        /// The one highlighting helper, created in Init and used by the Set* methods to write a
        /// field's text and its tokens into a rich text box.
        /// </summary>
        private HighlightTokens m_HighlightTokens;
        /// <summary>
        /// Supplies GetToken, which each Set* method uses to pick the tokens stored under its own
        /// field key.
        /// </summary>
        private CommonMethods m_commonMethods;
        /// <summary>
        /// Token map from the last highlighted assignment. It is kept so the drop-down handlers can
        /// highlight a newly chosen phone number or address. ClearValues resets it to null.
        /// </summary>
        private Dictionary<string, HighlightTokens[]> m_dictHighlightingTokens;
        #endregion

        #region constructor
        public DetailContactView()
        {
            // Set before anything else so that errors logged while the drop-downs are filled
            // during construction already carry the class name.
            CLASS_NAME = "DetailContactView";
            InitializeComponent();
            // Must follow InitializeComponent, because FillComboBoxList fills the drop-downs that
            // the designer code creates.
            Init();
        }
        #endregion

        #region Events
        private void DetailContactView_Load(object sender, EventArgs e)
        {
            string PROC_NAME = "DetailContactView_Load";
            try
            {
                // Label widths are settled once the control loads, so the header rules are fitted
                // here as well as on each resize.
                ResizeHeaderLine();
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, PROC_NAME, ex);
            }
        }

        private void CmBoxAddress_SelectedValueChanged(object sender, EventArgs e)
        {
            string PROC_NAME = "CmBoxAddress_SelectedValueChanged";
            try
            {
                // The selected label is the key. A missing key gives null from the Hashtable and
                // an empty string from Convert.ToString, so the box is blanked instead of failing.
                // This handler and CmBoxAddress_SelectedIndexChanged both write tbxAddress when
                // the selection changes.
                tbxAddress.Text = Convert.ToString(m_objHashCombAddr[CmBoxAddress.SelectedItem]);
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, PROC_NAME, ex);
            }
        }

        private void CmBoxNumbers_SelectedValueChanged(object sender, EventArgs e)
        {
            string PROC_NAME = "CmBoxNumbers_SelectedValueChanged";
            try
            {
                // Same lookup as for addresses. A phone type the contact has no number for has no
                // entry in the plain path, so the box shows empty text.
                tbxNumbers.Text = Convert.ToString(m_objHashCombPhone[CmBoxNumbers.SelectedItem]);
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, PROC_NAME, ex);
            }
        }

        private void tblMain_Resize(object sender, EventArgs e)
        {
            // The rules are positioned in pixels inside their header panels, so they are refitted
            // whenever the main table changes size.
            ResizeHeaderLine();
        }

        private void CmBoxAddress_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Both sides are lowercased, so the match ignores case. The labels are read from
                // the resources at call time. With no selection, SelectedItem is null and the
                // exception is logged. A label that matches none of the three leaves the box
                // unchanged.
                if (CmBoxAddress.SelectedItem.ToString().ToLower() == AddressType.Business.ToLower())
                    SetBusinessAddress(m_dictHighlightingTokens);
                else if (CmBoxAddress.SelectedItem.ToString().ToLower() == AddressType.Home.ToLower())
                    SetHomeAddress(m_dictHighlightingTokens);
                else if (CmBoxAddress.SelectedItem.ToString().ToLower() == AddressType.Other.ToLower())
                    SetOtherAddress(m_dictHighlightingTokens);
            }
            catch (Exception exp)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "CmBoxAddress_SelectedIndexChanged", exp);

            }
        }

        private void SetOtherAddress(Dictionary<string, HighlightTokens[]> p_HighlightTokens)
        {
            HighlightTokens[] arrOfToken = null;
            try
            {
                // Redraws tbxAddress with the address stored for the selected label and the tokens
                // that GetToken returns for the "HomeAddress" key.
                arrOfToken = m_commonMethods.GetToken(p_HighlightTokens, "HomeAddress");
                if (m_HighlightTokens != null)
                {
                    m_HighlightTokens.HighLightRichTextBox(ref tbxAddress, Convert.ToString(m_objHashCombAddr[CmBoxAddress.SelectedItem]), arrOfToken, false);
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "SetHomeAddress", ex);
            }
            finally
            {
                // Nulling the parameter and the local only drops these references. The caller's
                // dictionary and m_dictHighlightingTokens keep theirs.
                p_HighlightTokens = null;
                arrOfToken = null;
            }
        }

        private void CmBoxNumbers_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Five labels map to five setters. Each setter reads the selected label's number
                // from m_objHashCombPhone, so they differ only in the token key they request. If
                // the text equals none of the five, nothing is redrawn.
                if (CmBoxNumbers.SelectedItem.ToString().ToLower() == PhoneType.Business_Phone.ToLower())
                    SetBusinessTelephoneNumber(m_dictHighlightingTokens);
                else if (CmBoxNumbers.SelectedItem.ToString().ToLower() == PhoneType.Home_Phone.ToLower())
                    SetHomeTelephoneNumber(m_dictHighlightingTokens);
                else if (CmBoxNumbers.SelectedItem.ToString().ToLower() == PhoneType.Cell.ToLower())
                    SetMobileTelephoneNumber(m_dictHighlightingTokens);
                else if (CmBoxNumbers.SelectedItem.ToString().ToLower() == PhoneType.Primary.ToLower())
                    SetPrimaryTelephoneNumber(m_dictHighlightingTokens);
                else if (CmBoxNumbers.SelectedItem.ToString().ToLower() == PhoneType.Pager.ToLower())
                    SetPagerNumber(m_dictHighlightingTokens);
            }
            catch (Exception exp)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "CmBoxNumbers_SelectedIndexChanged", exp);

            }
        }

        private void tbxName_MouseEnter(object sender, EventArgs e)
        {
            // Shows the full text on hover, because the single-line box can be narrower than its
            // content. The handlers below do the same for the other single-line fields.
            this.toolTipForTextBox.SetToolTip(this.tbxName, this.tbxName.Text);
        }

        private void tbxNickName_MouseEnter(object sender, EventArgs e)
        {
            this.toolTipForTextBox.SetToolTip(this.tbxNickName, this.tbxNickName.Text);
        }

        private void tbxBirthDate_MouseEnter(object sender, EventArgs e)
        {
            this.toolTipForTextBox.SetToolTip(this.tbxBirthDate, this.tbxBirthDate.Text);
        }

        private void tbxSpouse_MouseEnter(object sender, EventArgs e)
        {
            this.toolTipForTextBox.SetToolTip(this.tbxSpouse, this.tbxSpouse.Text);
        }

        private void tbxAnni_MouseEnter(object sender, EventArgs e)
        {
            this.toolTipForTextBox.SetToolTip(this.tbxAnni, this.tbxAnni.Text);
        }

        private void tbxNumbers_MouseEnter(object sender, EventArgs e)
        {
            this.toolTipForTextBox.SetToolTip(this.tbxNumbers, this.tbxNumbers.Text);
        }



        #endregion

        #region User defined methods
        private void ResizeHeaderLine()
        {
            string PROC_NAME = "ResizeHeaderLine";
            try
            {
                // Each rule starts 2 px to the right of its label, keeps its own Y, and is as wide
                // as the panel minus the label. For pnlPersonal at 441 px with an 87 px label, the
                // rule sits at X 89 and is 354 px wide. Its right end at 443 runs 2 px past the
                // panel edge and is clipped.
                this.pnlPersonalLine.Location = new System.Drawing.Point(this.lblPersonalDetails.Width + 2, pnlPersonalLine.Location.Y);
                this.pnlPersonalLine.Width = (pnlPersonal.Width - this.lblPersonalDetails.Width);
                this.pnlContactLine.Location = new System.Drawing.Point(this.lblContactDetails.Width + 2, this.pnlContactLine.Location.Y);
                this.pnlContactLine.Width = (this.pnlContactHead.Width - this.lblContactDetails.Width);
                this.PnlAddressLine.Location = new System.Drawing.Point(this.lblAddress.Width + 2, this.PnlAddressLine.Location.Y);
                this.PnlAddressLine.Width = (this.pnlAddrTitle.Width - this.lblAddress.Width);
                this.pnlEmailLine.Location = new System.Drawing.Point(this.lblEmail.Width + 2, this.pnlEmailLine.Location.Y);
                this.pnlEmailLine.Width = (this.pnlEmail.Width - this.lblEmail.Width);
                // The note rule is fitted against pnlNoteHead in the right-hand column, in the
                // same way as the four rules on the left.
                this.pnlNoteLine.Location = new System.Drawing.Point(this.lblNote.Width + 2, this.pnlNoteLine.Location.Y);
                this.pnlNoteLine.Width = (this.pnlNoteHead.Width - this.lblNote.Width);
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, PROC_NAME, ex);
            }
        }
        private void Init()
        {
            m_commonMethods = new CommonMethods();
            m_HighlightTokens = new HighlightTokens();
            // Both tables must exist before FillComboBoxList runs. Setting SelectedIndex there
            // raises the selection handlers, which index both tables. At that point the tables are
            // empty, so the boxes stay blank.
            m_objHashCombAddr = new Hashtable();
            m_objHashCombPhone = new Hashtable();
            FillComboBoxList();
        }

        private void FillComboBoxList()
        {
            string PROC_NAME = "FillComboBoxList";
            try
            {
                // The data source is cleared first because Items cannot be edited while a data
                // source is bound.
                CmBoxAddress.DataSource = null;
                CmBoxAddress.Items.Clear();
                // The items are the localized strings themselves, so the selected item also serves
                // as the hashtable key.
                CmBoxAddress.Items.Add(AddressType.Home);
                CmBoxAddress.Items.Add(AddressType.Business);
                CmBoxAddress.Items.Add(AddressType.Other);
                CmBoxAddress.Refresh();

                CmBoxNumbers.DataSource = null;
                CmBoxNumbers.Items.Clear();
                CmBoxNumbers.Items.Add(PhoneType.Primary);
                CmBoxNumbers.Items.Add(PhoneType.Cell);
                CmBoxNumbers.Items.Add(PhoneType.Pager);
                CmBoxNumbers.Items.Add(PhoneType.Home_Phone);
                CmBoxNumbers.Items.Add(PhoneType.Business_Phone);
                CmBoxNumbers.Refresh();
                // Index 0 picks Home for addresses and Primary for phones. These assignments raise
                // the selection handlers. During a language change they also discard the choice
                // the user had made.
                CmBoxAddress.SelectedIndex = 0;
                CmBoxNumbers.SelectedIndex = 0;
            }
            catch (Exception exp)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, PROC_NAME, exp);
            }
        }

        private bool AssignValues(Object p_objContact)
        {
            string PROC_NAME = "assignValues";
            bool blnValue = false;
            try
            {
                // Clears before the null check, so a null item leaves an empty view; the public
                // overload instead returns before clearing. ClearValues also nulls
                // m_dictHighlightingTokens, so after this path the drop-down handlers get no
                // tokens.
                ClearValues();
                if (p_objContact == null)
                    return blnValue;

                // An object of neither type is cleared and left blank.
                if (p_objContact is ContactItem)
                {
                    AssignContactValues((ContactItem)p_objContact);
                }
                else if (p_objContact is DistListItem)
                {
                    AssignDistLstValues((DistListItem)p_objContact);
                }

            }
            catch (Exception exp)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, PROC_NAME, exp);
            }
            finally
            {
                p_objContact = null;
            }
            return blnValue;
        }

        /// <summary>
        /// This method is used to Assign values to textboxes
        /// </summary>
        /// <param name="p_objDistLstItm"></param>
        private void AssignDistLstValues(DistListItem p_objDistLstItm)
        {
            try
            {
                // Both tables are emptied, so for a list the phone and address boxes stay blank,
                // and changing either drop-down shows nothing.
                m_objHashCombPhone.Clear();
                m_objHashCombAddr.Clear();
                // tbxEmails and the member grid both fill panel_Emails. Only one is visible at a
                // time, and assigning a contact switches them back.
                tbxEmails.Visible = false;
                dataGridView_Members.Visible = true;
                if (!string.IsNullOrEmpty(p_objDistLstItm.DLName))
                    tbxName.Text = p_objDistLstItm.DLName;
                else
                    tbxName.Text = string.Empty;

                //Binding grid

                if (p_objDistLstItm.Members != null && p_objDistLstItm.Members.Count > 0)
                {
                    DistListEntry objDistEntry;
                    // Each member is cast to DistListEntry and added as a row of name and e-mail,
                    // matching the grid's two columns. Rows from an earlier item were removed by
                    // ClearValues. A member of another type throws, and the rows added before it
                    // remain.
                    for (int iIndex = 0; iIndex < p_objDistLstItm.Members.Count; iIndex++)
                    {
                        objDistEntry = (DistListEntry)p_objDistLstItm.Members[iIndex];
                        dataGridView_Members.Rows.Add(objDistEntry.Name, objDistEntry.EmailID);

                    }
                }
                // The plain Body is used whenever it is not null, even when it is empty. RTFBody
                // is used only when Body is null.
                if (p_objDistLstItm.Body != null)
                    tbxNote.Text = p_objDistLstItm.Body;
                else if (p_objDistLstItm.RTFBody != null)
                    tbxNote.Rtf = p_objDistLstItm.RTFBody;
            }
            catch (Exception exp)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "AssignDistLstValues", exp);
            }
            finally
            {
                p_objDistLstItm = null;
            }
        }

        internal string getCompleteAddress(string AddressStreet, string AddressCity, string AddressState, string AddressPostalCode, string AddressCountry)
        {
            string ll_strReturnValue = string.Empty;
            try
            {
                ll_strReturnValue = AddressStreet + "\n";
                ll_strReturnValue = ll_strReturnValue + AddressCity + "\n";
                ll_strReturnValue = ll_strReturnValue + AddressState + "\n";
                ll_strReturnValue = ll_strReturnValue + AddressPostalCode + "\n";
                ll_strReturnValue += AddressCountry;
                // Only trailing newlines are removed, so empty trailing parts vanish while empty
                // inner parts leave blank lines. Street "1 Main", city "Leeds" and null state,
                // postal code and country give "1 Main\nLeeds\n\n\n" before the trim and "1
                // Main\nLeeds" after. Null for all five gives an empty string.
                ll_strReturnValue = ll_strReturnValue.TrimEnd('\n');
            }
            catch (Exception p_excException)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "getCompleteAddress", p_excException);
            }

            return ll_strReturnValue;
        }

        /// <summary>
        /// This method is used to Assign values to textboxes
        /// </summary>
        /// <param name="p_objContact"></param>
        private void AssignContactValues(ContactItem p_objContact)
        {
            byte[] arrBytePicture = null;

            try
            {
                ContactItem p_objCntItm = p_objContact;

                m_objHashCombPhone.Clear();
                m_objHashCombAddr.Clear();
                // A contact shows the e-mail text box and hides the member grid, the reverse of a
                // distribution list.
                tbxEmails.Visible = true;
                dataGridView_Members.Visible = false;

                // DateTime.MinValue marks an unset date, and the box then keeps the empty text
                // ClearValues left. ToShortDateString formats with the current culture.
                if (p_objCntItm.Anniversary != System.DateTime.MinValue)
                    tbxAnni.Text = p_objCntItm.Anniversary.ToShortDateString();

                if (p_objCntItm.Birthday != System.DateTime.MinValue)
                    tbxBirthDate.Text = p_objCntItm.Birthday.ToShortDateString();

                // When FullName is empty, the name is built from its parts: Title first with no
                // space, and each later part prefixed by a space. "Dr", "Ann", "Lee" give "Dr Ann
                // Lee". With no Title the result starts with a space, as in " Ann Lee".
                if (string.IsNullOrEmpty(p_objCntItm.FullName))
                {
                    string FullName = "";
                    if (!string.IsNullOrEmpty(p_objCntItm.Title))
                        FullName += p_objCntItm.Title;
                    if (!string.IsNullOrEmpty(p_objCntItm.FirstName))
                        FullName += " " + p_objCntItm.FirstName;
                    if (!string.IsNullOrEmpty(p_objCntItm.MiddleName))
                        FullName += " " + p_objCntItm.MiddleName;
                    if (!string.IsNullOrEmpty(p_objCntItm.LastName))
                        FullName += " " + p_objCntItm.LastName;
                    if (!string.IsNullOrEmpty(p_objCntItm.Suffix))
                        FullName += " " + p_objCntItm.Suffix;
                    tbxName.Text = FullName;
                }
                else
                {
                    // Line breaks become spaces because tbxName is single-line.
                    tbxName.Text = p_objCntItm.FullName.ToString().Replace('\n', ' ').Replace('\r', ' ');
                }

                // A phone label gets an entry only when its number is non-empty. Newlines and
                // carriage returns become spaces for the single-line tbxNumbers. Hashtable.Add
                // throws on a duplicate key, so the five PhoneType strings must differ; otherwise
                // the outer handler logs the error and the later fields stay empty.
                if (!m_objHashCombPhone.ContainsKey(DetailContactView.PhoneType.Business_Phone) && !string.IsNullOrEmpty(p_objCntItm.BusinessTelephoneNumber))
                    m_objHashCombPhone.Add(DetailContactView.PhoneType.Business_Phone, p_objCntItm.BusinessTelephoneNumber.ToString().Replace('\n', ' ').Replace('\r', ' '));

                if (!m_objHashCombPhone.ContainsKey(DetailContactView.PhoneType.Home_Phone) && !string.IsNullOrEmpty(p_objCntItm.HomeTelephoneNumber))
                    m_objHashCombPhone.Add(DetailContactView.PhoneType.Home_Phone, p_objCntItm.HomeTelephoneNumber.ToString().Replace('\n', ' ').Replace('\r', ' '));

                if (!m_objHashCombPhone.ContainsKey(DetailContactView.PhoneType.Cell) && !string.IsNullOrEmpty(p_objCntItm.MobileTelephoneNumber))
                    m_objHashCombPhone.Add(DetailContactView.PhoneType.Cell, p_objCntItm.MobileTelephoneNumber.ToString().Replace('\n', ' ').Replace('\r', ' '));

                if (!m_objHashCombPhone.ContainsKey(DetailContactView.PhoneType.Primary) && !string.IsNullOrEmpty(p_objCntItm.PrimaryTelephoneNumber))
                    m_objHashCombPhone.Add(DetailContactView.PhoneType.Primary, p_objCntItm.PrimaryTelephoneNumber.ToString().Replace('\n', ' ').Replace('\r', ' '));

                if (!m_objHashCombPhone.ContainsKey(DetailContactView.PhoneType.Pager) && !string.IsNullOrEmpty(p_objCntItm.PagerNumber))
                    m_objHashCombPhone.Add(DetailContactView.PhoneType.Pager, p_objCntItm.PagerNumber.ToString().Replace('\n', ' ').Replace('\r', ' '));

                // The drop-down keeps its selection from one contact to the next, so the box is
                // filled for whichever label is chosen instead of returning to Primary.
                tbxNumbers.Text = Convert.ToString(m_objHashCombPhone[CmBoxNumbers.SelectedItem]);
                tbxNickName.Text = p_objCntItm.NickName;
                if (p_objCntItm.Body != null)
                    tbxNote.Text = p_objCntItm.Body;
                else if (p_objCntItm.RTFBody != null)
                    tbxNote.Rtf = p_objCntItm.RTFBody;
                tbxSpouse.Text = p_objCntItm.Spouse;

                //-------------------------------------
                // AddingAddress in Combo
                if (!string.IsNullOrEmpty(p_objCntItm.HomeAddress))
                {
                    m_objHashCombAddr.Add(DetailContactView.AddressType.Home, p_objCntItm.HomeAddress);
                }
                else
                {

                    // A non-empty combined address is used as it is. Otherwise one is built from
                    // the parts by getCompleteAddress, so each of the three labels gets an entry,
                    // which may be empty.
                    m_objHashCombAddr.Add(DetailContactView.AddressType.Home, getCompleteAddress(p_objCntItm.HomeAddressStreet
                                                                         , p_objCntItm.HomeAddressCity
                                                                         , p_objCntItm.HomeAddressState
                                                                         , p_objCntItm.HomeAddressPostalCode
                                                                         , p_objCntItm.HomeAddressCountry));


                }

                if (!string.IsNullOrEmpty(p_objCntItm.BusinessAddress))
                {
                    m_objHashCombAddr.Add(DetailContactView.AddressType.Business, p_objCntItm.BusinessAddress);
                }
                else
                {
                    m_objHashCombAddr.Add(DetailContactView.AddressType.Business, getCompleteAddress(p_objCntItm.BusinessAddressStreet
                                                                         , p_objCntItm.BusinessAddressCity
                                                                         , p_objCntItm.BusinessAddressState
                                                                         , p_objCntItm.BusinessAddressPostalCode
                                                                         , p_objCntItm.BusinessAddressCountry));
                }

                if (!string.IsNullOrEmpty(p_objCntItm.OtherAddress))
                {
                    m_objHashCombAddr.Add(DetailContactView.AddressType.Other, p_objCntItm.OtherAddress);
                }
                else
                {
                    m_objHashCombAddr.Add(DetailContactView.AddressType.Other, getCompleteAddress(p_objCntItm.OtherAddressStreet
                                                                      , p_objCntItm.OtherAddressCity
                                                                      , p_objCntItm.OtherAddressState
                                                                      , p_objCntItm.OtherAddressPostalCode
                                                                      , p_objCntItm.OtherAddressCountry));
                }

                // Filled only after all three addresses are in the table, for the label currently
                // selected.
                tbxAddress.Text = Convert.ToString(m_objHashCombAddr[CmBoxAddress.SelectedItem]);

                // Each non-empty address is followed by Environment.NewLine, so the text ends with
                // a line break. When all three are empty, the box is empty.
                string EmailList = "";
                if (!string.IsNullOrEmpty(p_objCntItm.Email1Address))
                {
                    EmailList += p_objCntItm.Email1Address + Environment.NewLine;
                }
                if (!string.IsNullOrEmpty(p_objCntItm.Email2Address))
                {
                    EmailList += p_objCntItm.Email2Address + Environment.NewLine;
                }
                if (!string.IsNullOrEmpty(p_objCntItm.Email3Address))
                {
                    EmailList += p_objCntItm.Email3Address + Environment.NewLine;
                }
                tbxEmails.Text = EmailList;

                //-------------------------------------
                // Assign the Picture
                if (p_objCntItm.Attachments != null && p_objCntItm.Attachments.Count > 0)
                {
                    // Takes the first attachment flagged as a contact photo. An exception from one
                    // attachment is logged and the loop moves on to the next.
                    foreach (Attachment objAtt in p_objCntItm.Attachments)
                    {
                        try
                        {
                            if (objAtt.AttachmentContactPhoto)
                            {
                                arrBytePicture = objAtt.AsArray;
                                break;
                            }
                        }
                        catch (Exception exp)
                        {
                            MessageClass.m_objLogFile.LogError(CLASS_NAME, "AssignContactValues[For Loop]", exp);
                        }

                    }

                    // The MemoryStream is left open because GDI+ needs the stream for as long as
                    // the image is used. Bytes that are not an image throw here, and the outer
                    // handler logs it while the fields set above remain.
                    if (arrBytePicture != null)
                        PBContactImage.BackgroundImage = Bitmap.FromStream(new MemoryStream(arrBytePicture));
                }
                else
                    PBContactImage.BackgroundImage = this.ContactImages.Images[0];

                // Covers attachments that contain no photo: ClearValues left the image null, so
                // the default picture from ContactImages is shown.
                if (PBContactImage.BackgroundImage == null)
                    PBContactImage.BackgroundImage = this.ContactImages.Images[0];

            }
            catch (Exception exp)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "AssignContactValues", exp);
            }
        }
        #region Added to highlight
        #region AssignValues
        public bool AssignValues(Object p_objContact, Dictionary<string, HighlightTokens[]> p_HighlightTokens)
        {
            string PROC_NAME = "assignValues";
            bool blnValue = false;
            byte[] arrBytePicture = null;
            try
            {
                // A null item returns before ClearValues, so the item shown before stays on
                // screen.
                if (p_objContact == null)
                    return blnValue;
                ClearValues();
                // Stored after ClearValues, which nulls this field. On the plain path, the private
                // AssignValues clears again and so drops the map.
                m_dictHighlightingTokens = p_HighlightTokens;

                // With no tokens, or for an item that is not a contact, the plain path is used. It
                // clears every field first and then fills them without any highlighting.
                if (p_HighlightTokens == null || p_HighlightTokens.Count == 0 || !(p_objContact is ContactItem))
                {
                    AssignValues(p_objContact);
                }
                else
                {
                    // Only a ContactItem reaches the highlight path, so the cast cannot fail.
                    ContactItem p_objCntItm = (ContactItem)p_objContact;
                    m_objHashCombPhone.Clear();
                    m_objHashCombAddr.Clear();
                    tbxEmails.Visible = true;
                    // Same switch between e-mail box and member grid as in AssignContactValues.
                    dataGridView_Members.Visible = false;

                    // SetAnniversary and SetBirthday skip DateTime.MinValue, leaving those boxes
                    // empty.
                    SetAnniversary(p_HighlightTokens, p_objCntItm.Anniversary);

                    SetBirthday(p_HighlightTokens, p_objCntItm.Birthday);

                    string FullName = "";
                    if (string.IsNullOrEmpty(p_objCntItm.FullName))
                    {

                        if (!string.IsNullOrEmpty(p_objCntItm.Title))
                            FullName += p_objCntItm.Title;
                        if (!string.IsNullOrEmpty(p_objCntItm.FirstName))
                            FullName += " " + p_objCntItm.FirstName;
                        if (!string.IsNullOrEmpty(p_objCntItm.MiddleName))
                            FullName += " " + p_objCntItm.MiddleName;
                        if (!string.IsNullOrEmpty(p_objCntItm.LastName))
                            FullName += " " + p_objCntItm.LastName;
                        if (!string.IsNullOrEmpty(p_objCntItm.Suffix))
                            FullName += " " + p_objCntItm.Suffix;

                    }
                    else
                    {
                        // Unlike the plain path, FullName is passed on with any line breaks it
                        // contains.
                        FullName = p_objCntItm.FullName;
                    }

                    SetFullName(p_HighlightTokens, FullName);

                    // Every phone label is added here, even when its number is null or empty, and
                    // line breaks are not replaced. A Hashtable accepts null values, and
                    // Convert.ToString shows them as empty text.
                    m_objHashCombPhone.Add(DetailContactView.PhoneType.Business_Phone, p_objCntItm.BusinessTelephoneNumber);

                    m_objHashCombPhone.Add(DetailContactView.PhoneType.Home_Phone, p_objCntItm.HomeTelephoneNumber);

                    m_objHashCombPhone.Add(DetailContactView.PhoneType.Cell, p_objCntItm.MobileTelephoneNumber);

                    m_objHashCombPhone.Add(DetailContactView.PhoneType.Primary, p_objCntItm.PrimaryTelephoneNumber);

                    m_objHashCombPhone.Add(DetailContactView.PhoneType.Pager, p_objCntItm.PagerNumber);

                    // Called directly, with a null EventArgs, to show and highlight the number for
                    // the current phone label now that the table is filled.
                    CmBoxNumbers_SelectedIndexChanged(CmBoxNumbers, null);

                    SetNickName(p_HighlightTokens, p_objCntItm.NickName);

                    // Only Body is passed, so RTFBody is not used on this path.
                    SetBody(p_HighlightTokens, p_objCntItm.Body);

                    SetSpouse(p_HighlightTokens, p_objCntItm.Spouse);


                    // Same address rule as the plain path: the combined text if there is any, else
                    // the address built from its parts.
                    if (!string.IsNullOrEmpty(p_objCntItm.HomeAddress))
                        m_objHashCombAddr.Add(DetailContactView.AddressType.Home, p_objCntItm.HomeAddress);
                    else
                        m_objHashCombAddr.Add(DetailContactView.AddressType.Home, getCompleteAddress(p_objCntItm.HomeAddressStreet
                                                                         , p_objCntItm.HomeAddressCity
                                                                         , p_objCntItm.HomeAddressState
                                                                         , p_objCntItm.HomeAddressPostalCode
                                                                         , p_objCntItm.HomeAddressCountry));

                    if (!string.IsNullOrEmpty(p_objCntItm.BusinessAddress))
                        m_objHashCombAddr.Add(DetailContactView.AddressType.Business, p_objCntItm.BusinessAddress);
                    else
                        m_objHashCombAddr.Add(DetailContactView.AddressType.Business, getCompleteAddress(p_objCntItm.BusinessAddressStreet
                                                                         , p_objCntItm.BusinessAddressCity
                                                                         , p_objCntItm.BusinessAddressState
                                                                         , p_objCntItm.BusinessAddressPostalCode
                                                                         , p_objCntItm.BusinessAddressCountry));

                    if (!string.IsNullOrEmpty(p_objCntItm.OtherAddress))
                        m_objHashCombAddr.Add(DetailContactView.AddressType.Other, p_objCntItm.OtherAddress);
                    else
                        m_objHashCombAddr.Add(DetailContactView.AddressType.Other, getCompleteAddress(p_objCntItm.OtherAddressStreet
                                                                      , p_objCntItm.OtherAddressCity
                                                                      , p_objCntItm.OtherAddressState
                                                                      , p_objCntItm.OtherAddressPostalCode
                                                                      , p_objCntItm.OtherAddressCountry));

                    // Shows and highlights the address for the current drop-down choice.
                    CmBoxAddress_SelectedIndexChanged(CmBoxAddress, null);

                    string EmailList = "";
                    if (!string.IsNullOrEmpty(p_objCntItm.Email1Address))
                    {
                        EmailList += p_objCntItm.Email1Address + Environment.NewLine;
                    }
                    if (!string.IsNullOrEmpty(p_objCntItm.Email2Address))
                    {
                        EmailList += p_objCntItm.Email2Address + Environment.NewLine;
                    }
                    if (!string.IsNullOrEmpty(p_objCntItm.Email3Address))
                    {
                        EmailList += p_objCntItm.Email3Address + Environment.NewLine;
                    }



                    // The plain list is written first. SetEmailAddress then passes the same text
                    // with the "EmailAddress" tokens to the highlighter.
                    tbxEmails.Text = EmailList;

                    SetEmailAddress(p_HighlightTokens, EmailList);

                    //-------------------------------------
                    // Assign the Picture
                    if (p_objCntItm.Attachments != null && p_objCntItm.Attachments.Count > 0)
                    {
                        // Same photo search as in AssignContactValues. An attachment that throws
                        // is logged under this method's name plus "[For Loop]".
                        foreach (Attachment objAtt in p_objCntItm.Attachments)
                        {
                            try
                            {
                                if (objAtt.AttachmentContactPhoto)
                                {
                                    arrBytePicture = objAtt.AsArray;
                                    break;
                                }
                            }
                            catch (Exception exp)
                            {
                                MessageClass.m_objLogFile.LogError(CLASS_NAME, PROC_NAME + "[For Loop]", exp);
                            }

                        }

                        // With attachments but no photo, nothing is assigned and no default
                        // follows here, so the picture box stays empty after ClearValues.
                        if (arrBytePicture != null)
                            PBContactImage.BackgroundImage = Bitmap.FromStream(new MemoryStream(arrBytePicture));
                    }
                    else
                        PBContactImage.BackgroundImage = this.ContactImages.Images[0];
                }
            }
            catch (Exception exp)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, PROC_NAME, exp);
            }
            finally
            {
                // Nulling the parameters only drops local references. m_dictHighlightingTokens
                // still holds the map for later drop-down changes.
                p_HighlightTokens = null;
                p_objContact = null;
            }
            return blnValue;
        }
        #endregion

        #region SetEmailAddress
        private void SetEmailAddress(Dictionary<string, HighlightTokens[]> p_HighlightTokens, string EmailList)
        {
            HighlightTokens[] tokens = null;
            try
            {
                // GetToken picks the tokens filed under "EmailAddress". The helper then receives
                // tbxEmails by reference, the list text, those tokens, and false.
                tokens = m_commonMethods.GetToken(p_HighlightTokens, "EmailAddress");
                if (m_HighlightTokens != null)
                {
                    m_HighlightTokens.HighLightRichTextBox(ref tbxEmails, EmailList, tokens, false);
                }
            }
            catch (Exception exp)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "SetEmailAddress", exp);
            }
            finally
            {
                p_HighlightTokens = null;
                tokens = null;
                EmailList = null;
            }
        }
        #endregion

        #region SetBusinessAddress
        /// <summary>
        /// This method sets and highlights the business address if given.
        /// </summary>
        /// <param name="p_HighlightTokens"></param>
        private void SetBusinessAddress(Dictionary<string, HighlightTokens[]> p_HighlightTokens)
        {
            HighlightTokens[] arrOfToken = null;
            try
            {

                // Reads the address for whichever label is selected. The selection handler calls
                // this only when Business is chosen, so the text and the "BusinessAddress" tokens
                // match.
                arrOfToken = m_commonMethods.GetToken(p_HighlightTokens, "BusinessAddress");
                if (m_HighlightTokens != null)
                {
                    m_HighlightTokens.HighLightRichTextBox(ref tbxAddress, Convert.ToString(m_objHashCombAddr[CmBoxAddress.SelectedItem]), arrOfToken, false);
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "SetBusinessAddress", ex);
            }
            finally
            {
                p_HighlightTokens = null;
                arrOfToken = null;
            }
        }
        #endregion

        #region SetHomeAddress
        /// <summary>
        /// This method sets and highlights the home address if given.
        /// </summary>
        /// <param name="p_HighlightTokens"></param>
        private void SetHomeAddress(Dictionary<string, HighlightTokens[]> p_HighlightTokens)
        {
            HighlightTokens[] arrOfToken = null;
            try
            {
                // Called when the Home label is selected, and pairs the home address text with the
                // "HomeAddress" tokens.
                arrOfToken = m_commonMethods.GetToken(p_HighlightTokens, "HomeAddress");
                if (m_HighlightTokens != null)
                {
                    m_HighlightTokens.HighLightRichTextBox(ref tbxAddress, Convert.ToString(m_objHashCombAddr[CmBoxAddress.SelectedItem]), arrOfToken, false);
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "SetHomeAddress", ex);
            }
            finally
            {
                p_HighlightTokens = null;
                arrOfToken = null;
            }
        }
        #endregion

        #region SetSpouse
        /// <summary>
        /// This method sets and highlights the spouse if given.
        /// </summary>
        /// <param name="p_HighlightTokens"></param>
        private void SetSpouse(Dictionary<string, HighlightTokens[]> p_HighlightTokens, string Spouse)
        {
            HighlightTokens[] arrOfToken = null;
            try
            {
                // Unlike the phone and address setters, the text comes in as a parameter instead
                // of from a table.
                arrOfToken = m_commonMethods.GetToken(p_HighlightTokens, "Spouse");
                if (m_HighlightTokens != null)
                {

                    m_HighlightTokens.HighLightRichTextBox(ref tbxSpouse, Spouse, arrOfToken, false);


                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "SetSpouse", ex);
            }
            finally
            {
                p_HighlightTokens = null;
                Spouse = null;
                arrOfToken = null;
            }
        }
        #endregion

        #region SetBody
        /// <summary>
        /// This method sets and highlights the note body if given.
        /// </summary>
        /// <param name="p_HighlightTokens"></param>
        private void SetBody(Dictionary<string, HighlightTokens[]> p_HighlightTokens, string Body)
        {
            HighlightTokens[] arrOfToken = null;
            try
            {
                // Writes the plain Body into tbxNote with the "Body" tokens. A null Body is passed
                // on unchanged.
                arrOfToken = m_commonMethods.GetToken(p_HighlightTokens, "Body");
                if (m_HighlightTokens != null)
                {
                    m_HighlightTokens.HighLightRichTextBox(ref tbxNote, Body, arrOfToken, false);
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "SetBody", ex);
            }
            finally
            {
                p_HighlightTokens = null;
                Body = null;
                arrOfToken = null;
            }
        }
        #endregion

        #region SetNickName
        /// <summary>
        /// This method sets and highlights the nick name if given.
        /// </summary>
        /// <param name="p_HighlightTokens"></param>
        private void SetNickName(Dictionary<string, HighlightTokens[]> p_HighlightTokens, string NickName)
        {
            HighlightTokens[] tokens = null;
            try
            {
                // Pairs the nickname with the "NickName" tokens for tbxNickName.
                tokens = m_commonMethods.GetToken(p_HighlightTokens, "NickName");
                if (m_HighlightTokens != null)
                {
                    m_HighlightTokens.HighLightRichTextBox(ref tbxNickName, NickName, tokens, false);
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "SetNickName", ex);
            }
            finally
            {
                p_HighlightTokens = null;
                tokens = null;
                NickName = null;
            }
        }
        #endregion

        #region SetPagerNumber
        /// <summary>
        /// This method sets and highlights the pager number if given.
        /// </summary>
        /// <param name="p_HighlightTokens"></param>
        private void SetPagerNumber(Dictionary<string, HighlightTokens[]> p_HighlightTokens)
        {
            HighlightTokens[] arrOfToken = null;
            try
            {
                // Reads the number for the selected label, which CmBoxNumbers_SelectedIndexChanged
                // has matched to Pager, and pairs it with the "PagerNumber" tokens.
                arrOfToken = m_commonMethods.GetToken(p_HighlightTokens, "PagerNumber");
                if (m_HighlightTokens != null)
                {
                    m_HighlightTokens.HighLightRichTextBox(ref tbxNumbers, Convert.ToString(m_objHashCombPhone[CmBoxNumbers.SelectedItem]), arrOfToken, false);
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "SetPagerNumber", ex);
            }
            finally
            {
                p_HighlightTokens = null;
                arrOfToken = null;
            }
        }
        #endregion

        #region SetMobileTelephoneNumber
        /// <summary>
        /// This method sets and highlights the mobile telephone number if given.
        /// </summary>
        /// <param name="p_HighlightTokens"></param>
        private void SetMobileTelephoneNumber(Dictionary<string, HighlightTokens[]> p_HighlightTokens)
        {
            HighlightTokens[] arrOfToken = null;
            try
            {
                // Called when the Cell label is selected, and pairs that number with the
                // "MobileTelephoneNumber" tokens.
                arrOfToken = m_commonMethods.GetToken(p_HighlightTokens, "MobileTelephoneNumber");
                m_HighlightTokens.HighLightRichTextBox(ref tbxNumbers, Convert.ToString(m_objHashCombPhone[CmBoxNumbers.SelectedItem]), arrOfToken, false);
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "SetMobileTelephoneNumber", ex);
            }
            finally
            {
                p_HighlightTokens = null;
                arrOfToken = null;
            }
        }
        #endregion

        #region SetPrimaryTelephoneNumber
        /// <summary>
        /// This method set and highlight the PrimaryTelephoneNumber if given .
        /// </summary>
        /// <param name="p_HighlightTokens"></param>
        private void SetPrimaryTelephoneNumber(Dictionary<string, HighlightTokens[]> p_HighlightTokens)
        {
            HighlightTokens[] arrOfToken = null;
            try
            {
                // Called when the Primary label is selected. Since Primary is index 0, this is the
                // setter used right after an assignment unless the user has chosen another phone
                // type.
                arrOfToken = m_commonMethods.GetToken(p_HighlightTokens, "PrimaryTelephoneNumber");
                if (m_HighlightTokens != null)
                {

                    m_HighlightTokens.HighLightRichTextBox(ref tbxNumbers, Convert.ToString(m_objHashCombPhone[CmBoxNumbers.SelectedItem]), arrOfToken, false);

                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "SetPrimaryTelephoneNumber", ex);
            }
            finally
            {
                p_HighlightTokens = null;
                arrOfToken = null;
            }
        }
        #endregion

        #region SetFullName
        /// <summary>
        /// This method set and highlight the FullName if given .
        /// </summary>
        /// <param name="p_HighlightTokens"></param>
        private void SetFullName(Dictionary<string, HighlightTokens[]> p_HighlightTokens, string FullName)
        {
            HighlightTokens[] arrOfToken = null;
            try
            {
                // Receives either FullName or the name built from its parts by the public
                // AssignValues.
                arrOfToken = m_commonMethods.GetToken(p_HighlightTokens, "FullName");
                if (m_HighlightTokens != null)
                {
                    m_HighlightTokens.HighLightRichTextBox(ref tbxName, FullName, arrOfToken, false);
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "SetFullName", ex);
            }
            finally
            {
                p_HighlightTokens = null;
                FullName = null;
            }
        }
        #endregion
        #region SetHomeTelephoneNumber
        /// <summary>
        /// This method set and highlight the Home Telephone Number by token if given .
        /// </summary>
        /// <param name="p_HighlightTokens"></param>
        private void SetHomeTelephoneNumber(Dictionary<string, HighlightTokens[]> p_HighlightTokens)
        {
            HighlightTokens[] arrOfToken = null;
            try
            {

                // Called when the Home phone label is selected, and pairs that number with the
                // "HomeTelephoneNumber" tokens.
                arrOfToken = m_commonMethods.GetToken(p_HighlightTokens, "HomeTelephoneNumber");
                if (m_HighlightTokens != null)
                {
                    m_HighlightTokens.HighLightRichTextBox(ref tbxNumbers, Convert.ToString(m_objHashCombPhone[CmBoxNumbers.SelectedItem]), arrOfToken, false);
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "SetHomeTelephoneNumber", ex);
            }
            finally
            {
                p_HighlightTokens = null;
                arrOfToken = null;
            }
        }
        #endregion

        #region SetBusinessTelephoneNumber
        /// <summary>
        /// This method set and highlight the Buinsess Number if given.
        /// </summary>
        /// <param name="p_HighlightTokens"></param>
        private void SetBusinessTelephoneNumber(Dictionary<string, HighlightTokens[]> p_HighlightTokens)
        {
            HighlightTokens[] arrOfToken = null;
            try
            {

                // Called when the Business phone label is selected, and pairs that number with the
                // "BusinessTelephoneNumber" tokens.
                arrOfToken = m_commonMethods.GetToken(p_HighlightTokens, "BusinessTelephoneNumber");
                if (m_HighlightTokens != null)
                {
                    m_HighlightTokens.HighLightRichTextBox(ref tbxNumbers, Convert.ToString(m_objHashCombPhone[CmBoxNumbers.SelectedItem]), arrOfToken, false);
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "SetBusinessTelephoneNumber", ex);
            }
            finally
            {
                p_HighlightTokens = null;
                arrOfToken = null;
            }
        }
        #endregion

        #region SetBirthday
        /// <summary>
        /// This method set and highlight the Birthday no RTF By token if given .
        /// </summary>
        /// <param name="p_HighlightTokens"></param>
        private void SetBirthday(Dictionary<string, HighlightTokens[]> p_HighlightTokens, DateTime Birthday)
        {
            HighlightTokens[] arrOfToken = null;
            try
            {
                arrOfToken = m_commonMethods.GetToken(p_HighlightTokens, "Birthday");
                // Needs both the helper and a real date. A MinValue birthday leaves the box empty
                // instead of showing the minimum date.
                if (m_HighlightTokens != null && Birthday != System.DateTime.MinValue)
                {
                    m_HighlightTokens.HighLightRichTextBox(ref tbxBirthDate, Birthday.ToShortDateString(), arrOfToken, false);
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "SetBirthday", ex);
            }
            finally
            {
                arrOfToken = null;
                p_HighlightTokens = null;
            }
        }
        #endregion

        #region SetAnniversary
        /// <summary>
        /// This method set and highlight the Anniversary no RTF by token if given .
        /// </summary>
        /// <param name="p_HighlightTokens"></param>
        private void SetAnniversary(Dictionary<string, HighlightTokens[]> p_HighlightTokens, DateTime Anniversary)
        {
            HighlightTokens[] arrOfToken = null;
            try
            {
                arrOfToken = m_commonMethods.GetToken(p_HighlightTokens, "Anniversary");
                // Same rule as SetBirthday: an unset anniversary leaves tbxAnni empty.
                if (m_HighlightTokens != null && Anniversary != System.DateTime.MinValue)
                {
                    m_HighlightTokens.HighLightRichTextBox(ref tbxAnni, Anniversary.ToShortDateString(), arrOfToken, false);
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "SetAnniversary", ex);
            }
            finally
            {
                p_HighlightTokens = null;
                arrOfToken = null;
            }
        }
        #endregion

        public void ClearValues()
        {
            string PROC_NAME = "ClearValues";
            try
            {
                // Called from another thread, Invoke runs this same method on the control's thread
                // and waits for it to finish, because controls may only be changed on the thread
                // that created them.
                if (this.InvokeRequired)
                {
                    this.Invoke(new UpdateUI(ClearValues));
                }
                else
                {
                    // Guards against the tables not yet being created. Once the constructor has
                    // run, Init has created both.
                    if (m_objHashCombAddr != null && m_objHashCombPhone != null)
                    {
                        m_objHashCombAddr.Clear();
                        m_objHashCombPhone.Clear();
                    }
                    this.tbxAnni.Text = "";
                    this.tbxAddress.Text = "";
                    this.tbxNumbers.Text = "";
                    this.tbxBirthDate.Text = "";
                    this.tbxEmails.Text = "";
                    this.tbxName.Text = "";
                    this.tbxNickName.Text = "";
                    this.tbxNote.Text = "";
                    this.tbxSpouse.Text = "";
                    // Left null on purpose. AssignContactValues falls back to the default picture
                    // when no photo is found.
                    this.PBContactImage.BackgroundImage = null;
                    // After this, any drop-down change redraws without tokens until the public
                    // AssignValues stores a new map.
                    this.m_dictHighlightingTokens = null;
                    // Removes the member rows of an earlier distribution list.
                    this.dataGridView_Members.Rows.Clear();
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, PROC_NAME, ex);
            }

        }
        #endregion

        #endregion

        public void ChangeLanguage(string p_strLanguage)
        {
            string PROC_NAME = "ChangeLanguage";
            try
            {
                //Changing Language
                ResourceMapper.SelectedLanguage = p_strLanguage;
                //Changing labels of contact detail
                lblPersonalDetails.Text = ResourceFetcher.ContactProperty.CONTACT_PERSONAL_LABLE;
                lblContactDetails.Text = ResourceFetcher.ContactProperty.CONTACT_CONTACT_LABLE;
                lblAddress.Text = ResourceFetcher.ContactProperty.CONTACT_ADDRESS_LABLE;
                lblEmail.Text = ResourceFetcher.ContactProperty.CONTACT_EMAILS_LABLE;
                lblNote.Text = ResourceFetcher.ContactProperty.CONTACT_NOTE_LABLE;
                lblName.Text = ResourceFetcher.ContactProperty.CONTACT_NAME;
                lblNickName.Text = ResourceFetcher.ContactProperty.CONTACT_NICKNAME;
                lblBirthDate.Text = ResourceFetcher.ContactProperty.CONTACT_BIRTH;
                lblSpouse.Text = ResourceFetcher.ContactProperty.CONTACT_SPOUSE;
                lblAnniversary.Text = ResourceFetcher.ContactProperty.CONTACT_ANNIVERSARY;
                //Changing Combox
                FillComboBoxList();
                // The section labels are AutoSize, so their widths change with the new text and
                // the rules are refitted. The refilled drop-downs hold the new-language labels,
                // while the tables keep the keys from the last assignment, so phone and address
                // values show again only after AssignValues runs.
                ResizeHeaderLine();

            }
            catch (Exception ex)
            {
                // No need to shaw any message
                MessageClass.m_objLogFile.LogError(CLASS_NAME, PROC_NAME, ex);
            }
        }

        /// <summary>
        /// Each property reads its resource string on every access, so the value follows
        /// ResourceMapper.SelectedLanguage. These strings are both the drop-down items and the
        /// table keys.
        /// </summary>
        internal class AddressType
        {
            public static string Home { get { return ResourceFetcher.ContactProperty.CONTACT_HOME_ADDR; } }
            public static string Business { get { return ResourceFetcher.ContactProperty.CONTACT_BUSINESS_ADDR; } }
            public static string Other { get { return ResourceFetcher.ContactProperty.CONTACT_OTHER; } }
        }

        /// <summary>
        /// Same scheme for the five phone labels. The order of items in the drop-down is set by
        /// FillComboBoxList, not by the order here.
        /// </summary>
        internal class PhoneType
        {
            public static string Primary { get { return ResourceFetcher.ContactProperty.CONTACT_PRIMARY_PHONE; } }
            public static string Cell { get { return ResourceFetcher.ContactProperty.CONTACT_CELL_PHONE; } }
            public static string Pager { get { return ResourceFetcher.ContactProperty.CONTACT_PAGER_PHONE; } }
            public static string Home_Phone { get { return ResourceFetcher.ContactProperty.CONTACT_HOME_PHONE; } }
            public static string Business_Phone { get { return ResourceFetcher.ContactProperty.CONTACT_BUSINESSS_PHONE; } }
        }

        /// <summary>
        /// Has the same signature as ClearValues, so ClearValues can be passed to Invoke.
        /// </summary>
        internal delegate void UpdateUI();
    }
}
