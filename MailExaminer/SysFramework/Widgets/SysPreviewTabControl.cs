// The preview pane of the messaging lists: one item (mail, attachment, contact, calendar item, task, journal or note) in tabs.
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using SelriVel.UI.MailPreview;
using TORTEZA.SysMessagingItems;
using ValvoLio.UserControls;
using ValvoLio.UserControls.Contacts;
using ValvoLio.UserControls.Journal;
using ValvoLio.UserControls.Task;

namespace SysFramework.Widgets.SysMessagingPreviewList.TabControls
{
    /// <summary>
    /// The preview pane: shows one item in tabs (the mail in MailPreview's MailControl, calendar items, tasks, journals, notes
    /// and contacts in ValvoLio's detail views, an attachment's content, the header, MIME, hex and property views, and the
    /// item's comments); asks its host for attachments by their id and for the item's comments.
    /// </summary>
    public class SysPreviewTabControl : UserControl
    {
        /// <summary>
        /// Delegates of the host events. RequestItem maps an attachment id to the item the host
        /// holds. GetComments and SubmitComments read and save the shown item's comments. The two
        /// processing delegates get the shown item's type name, which is empty for null.
        /// </summary>
        public delegate object RequestItem(object p_itemID);
        public delegate string GetComments();
        public delegate void SubmitComments(string p_strComment);
        public delegate void ShowProcessing(string p_itemType);
        public delegate void HideProcessing(string p_itemType);

        /// <summary>
        /// OnRequestItem is consulted only by AttachmentData, and only when an attachment has no
        /// bytes of its own. Without a handler, such an attachment gets the no-preview picture.
        /// </summary>
        public event RequestItem OnRequestItem;
        public event GetComments OnGetComments;
        public event SubmitComments OnSubmitComments;
        public event ShowProcessing OnShowProcessing;
        public event HideProcessing OnHideProcessing;

        /// <summary>Folder the previews write their temporary files to.</summary>
        public static string AppDestinationPath;
        /// <summary>
        /// The MailControl is built with this folder. ContentView writes PDF copies here, and uses
        /// the system temp folder when it is null or empty.
        /// </summary>
        public static string PreviewFolderPath;
        /// <summary>
        /// Used for empty content only when the file exists; otherwise the picture box stays blank.
        /// </summary>
        public static string Image_NoPreviewAvailableFilePath;
        public static string DSOFramerDllPath;
        /// <summary>
        /// ShowHomePage adds its tab only when this is set, so with it null a cleared pane has no
        /// tabs at all.
        /// </summary>
        public static Image Image_HomePage;

        /// <summary>Set when the next image shown is the first one of a new preview.</summary>
        public static bool IsFirstImage;

        /// <summary>Which tabs of the preview are shown.</summary>
        public class TabsVisibilityDetails
        {
            /// <summary>
            /// Every flag starts true, so a fresh instance shows every tab. The TabsVisibility
            /// setter copies NormalMailView, HexView, MailPropertiesView and CommentsView onto the
            /// base pane and hands the rest to ApplyTabsVisibility.
            /// </summary>
            public bool NormalMailView = true;
            public bool HTMLView = true;
            public bool RTFView = true;
            public bool MIMEView = true;
            public bool HexView = true;
            public bool MessageHeaderView = true;
            public bool MailPropertiesView = true;
            public bool EmailHopView = true;
            public bool CommentsView = true;
            public bool AttachmentView = true;
            public bool AttachmentPropertiesView = true;
            public bool ContactView = true;
            public bool ContactPropertyView = true;
        }

        /// <summary>
        /// IsBusy is true only while SetObjectToView builds tabs on the UI thread. IsDisplayed
        /// becomes true after an item is shown and false after a null clears the pane.
        /// </summary>
        public bool IsBusy;
        public bool IsDisplayed;
        /// <summary>
        /// In the base class this flag governs every item's own view, not only mail.
        /// SysAttachmentPreviewTabControl overrides it for attachments and contacts.
        /// </summary>
        public bool ShowNormalMailView = true;
        public bool ShowHexView = true;
        public bool ShowMailPropertiesView = true;
        public bool ShowCommentsView = true;
        public Control ViewContainer;
        public Control ViewParent;
        private TabsVisibilityDetails m_objTabsVisibility;

        /// <summary>Which tabs to show: setting it switches the pane's Show* flags to its values (null leaves them).</summary>
        public TabsVisibilityDetails TabsVisibility
        {
            get { return m_objTabsVisibility; }
            // Setting this changes no tabs already on screen; the flags take effect on the next
            // SetObjectToView.
            set
            {
                m_objTabsVisibility = value;
                if (value == null) return;
                ShowNormalMailView = value.NormalMailView;
                ShowHexView = value.HexView;
                ShowMailPropertiesView = value.MailPropertiesView;
                ShowCommentsView = value.CommentsView;
                ApplyTabsVisibility(value);
            }
        }

        /// <summary>
        /// Hook for subclasses to copy their own flags. The setter returns on null first, so
        /// p_objTabs is never null here.
        /// </summary>
        protected virtual void ApplyTabsVisibility(TabsVisibilityDetails p_objTabs)
        {
        }

        /// <summary>
        /// Holds every tab and fills the pane. The comments page and its text box below are built
        /// once and reused for every item, which is why ClearTabs leaves their controls undisposed.
        /// </summary>
        protected readonly TabControl m_tabControl;
        protected string m_strLanguage;
        private readonly TabPage m_tabComments;
        private readonly TextBox m_txtComments;
        private object m_objItem;

        public SysPreviewTabControl()
        {
            m_tabControl = new TabControl { Dock = DockStyle.Fill };
            m_tabComments = new TabPage("Comments");
            m_txtComments = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical };
            Button btnSubmit = new Button { Dock = DockStyle.Bottom, Text = "Submit" };
            // The text box's current text is passed as it stands; nothing happens when no handler
            // is attached.
            btnSubmit.Click += (s, e) => { if (OnSubmitComments != null) OnSubmitComments(m_txtComments.Text); };
            m_tabComments.Controls.Add(m_txtComments);
            m_tabComments.Controls.Add(btnSubmit);
            Controls.Add(m_tabControl);
            // Showing the home page here means the pane has its picture tab before the first item
            // arrives.
            ShowHomePage();
        }

        /// <summary>The item on show (null when the pane is clear).</summary>
        internal object CurrentItem { get { return m_objItem; } }

        /// <summary>Shows the item in its tabs; null clears the pane. May be called from any thread.</summary>
        public void SetObjectToView(object p_objItem)
        {
            // Invoke is synchronous, so a caller on a worker thread returns only after the tabs
            // are built.
            if (InvokeRequired)
            {
                Invoke(new Action<object>(SetObjectToView), p_objItem);
                return;
            }
            // Show and hide processing always come as a pair. The finally block raises the hide
            // even on the early return for null and when building a view throws.
            IsBusy = true;
            string strType = p_objItem == null ? string.Empty : p_objItem.GetType().Name;
            if (OnShowProcessing != null) OnShowProcessing(strType);
            try
            {
                // The item is stored before any view is built, so CurrentItem already returns it
                // while handlers run during the build.
                m_objItem = p_objItem;
                ClearTabs();
                if (p_objItem == null)
                {
                    ShowHomePage();
                    IsDisplayed = false;
                    return;
                }
                // For a mail the tab order is Mail, HTML, RTF, Message Header, MIME, Hex and
                // Attachments. Properties and Comments always come last because they are added
                // after the type-specific tabs.
                if (p_objItem is Mail) AddMailTabs((Mail)p_objItem);
                else if (p_objItem is TORTEZA.SysMessagingItems.Attachment) AddAttachmentTabs((TORTEZA.SysMessagingItems.Attachment)p_objItem);
                else AddItemTab(p_objItem);
                // Properties is offered for every item type, mails and attachments included. Its
                // text comes from Describe.
                if (ShowsProperties(p_objItem))
                    AddTab("Properties", TextView(Describe(p_objItem)));
                if (ShowCommentsView)
                {
                    // Comments are fetched anew for each item, so text typed but not submitted is
                    // replaced when another item is shown.
                    m_txtComments.Text = OnGetComments == null ? string.Empty : OnGetComments();
                    m_tabControl.TabPages.Add(m_tabComments);
                }
                IsDisplayed = true;
            }
            finally
            {
                IsBusy = false;
                if (OnHideProcessing != null) OnHideProcessing(strType);
            }
        }

        /// <summary>
        /// Does nothing when the comments tab is hidden or the pane is clear.
        /// </summary>
        public void SelectCommentsView()
        {
            if (m_tabControl.TabPages.Contains(m_tabComments)) m_tabControl.SelectedTab = m_tabComments;
        }

        public void OnLanguageChanged(string p_strLanguage)
        {
            // Only the value is stored; the tab titles already on screen are not changed by this
            // call.
            m_strLanguage = p_strLanguage;
        }

        /// <summary>Whether the item's own view (mail, attachment, contact or other item) is shown.</summary>
        protected virtual bool ShowsItemView(object p_objItem)
        {
            // The base pane uses one flag for every item type.
            return ShowNormalMailView;
        }

        protected virtual bool ShowsProperties(object p_objItem)
        {
            return ShowMailPropertiesView;
        }

        private void ShowHomePage()
        {
            // The home tab has an empty title and centres the image without scaling it.
            if (Image_HomePage != null)
                AddTab(string.Empty, new PictureBox { Image = Image_HomePage, SizeMode = PictureBoxSizeMode.CenterImage });
        }

        private void ClearTabs()
        {
            // Disposes the views on every page except the reused comments page. TabPages.Clear
            // then detaches all pages, comments included, so SetObjectToView can add the comments
            // page again.
            foreach (TabPage objPage in m_tabControl.TabPages)
            {
                if (objPage == m_tabComments) continue;
                foreach (Control objControl in objPage.Controls) objControl.Dispose();
            }
            m_tabControl.TabPages.Clear();
        }

        protected TabPage AddTab(string p_strText, Control p_objView)
        {
            TabPage objPage = new TabPage(p_strText);
            // The view is always docked to fill its page, whatever Dock the caller set.
            p_objView.Dock = DockStyle.Fill;
            objPage.Controls.Add(p_objView);
            m_tabControl.TabPages.Add(objPage);
            return objPage;
        }

        private static TextBox TextView(string p_strText)
        {
            // Null text shows as empty. Word wrap is off so hex rows and header lines keep their
            // columns.
            return new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Text = p_strText ?? string.Empty };
        }

        #region Mail

        private void AddMailTabs(Mail p_objMail)
        {
            // objMailPane is null for any pane that is not a SysMailPreviewTabControl. In that
            // case the HTML, RTF, header, MIME and attachment tabs depend only on their content
            // being present.
            SysMailPreviewTabControl objMailPane = this as SysMailPreviewTabControl;
            if (ShowsItemView(p_objMail))
                AddTab("Mail", MailView(p_objMail));
            if (!string.IsNullOrEmpty(p_objMail.HTMLBody) && (objMailPane == null || objMailPane.ShowHTMLView))
                AddTab("HTML", TextView(p_objMail.HTMLBody));
            if (!string.IsNullOrEmpty(p_objMail.RTFBody) && (objMailPane == null || objMailPane.ShowRTFView))
            {
                RichTextBox rtbRtf = new RichTextBox { ReadOnly = true };
                // Text that is not valid RTF makes the Rtf setter throw ArgumentException. It is
                // then shown as plain text instead of failing the whole preview.
                try { rtbRtf.Rtf = p_objMail.RTFBody; } catch (ArgumentException) { rtbRtf.Text = p_objMail.RTFBody; }
                AddTab("RTF", rtbRtf);
            }
            if (!string.IsNullOrEmpty(p_objMail.TransportMessageHeader) && (objMailPane == null || objMailPane.ShowMessageHeaderView))
                AddTab("Message Header", TextView(p_objMail.TransportMessageHeader));
            // The EML file is read once and feeds both the MIME and Hex tabs. A missing or null
            // path gives neither tab.
            byte[] arrEml = File.Exists(p_objMail.m_strEMLFilePath) ? File.ReadAllBytes(p_objMail.m_strEMLFilePath) : null;
            if (arrEml != null && (objMailPane == null || objMailPane.ShowMIMEView))
                AddTab("MIME", TextView(Encoding.UTF8.GetString(arrEml)));
            if (arrEml != null && ShowHexView)
                AddTab("Hex", TextView(Hex(arrEml)));
            if (p_objMail.Attachments != null && p_objMail.Attachments.Count > 0 && (objMailPane == null || objMailPane.ShowAttachmentView))
                AddTab("Attachments", AttachmentsView(p_objMail.Attachments));
        }

        /// <summary>The mail in MailPreview's MailControl: headers, body and the attachment names (their ids as tags).</summary>
        private Control MailView(Mail p_objMail)
        {
            MailControl objView = new MailControl(PreviewFolderPath, null);
            objView.ResetMailControl();
            // The PST reader's sender address is already "Name <address>".
            string strFrom = string.IsNullOrEmpty(p_objMail.SenderName) || p_objMail.SenderName == p_objMail.SenderEmailAddress
                || (p_objMail.SenderEmailAddress ?? string.Empty).StartsWith(p_objMail.SenderName + " <")
                ? p_objMail.SenderEmailAddress : p_objMail.SenderName + " <" + p_objMail.SenderEmailAddress + ">";
            // For example, SenderName "N" with address "A" gives "N <A>". An empty name, a name
            // equal to the address, or an address already starting "N <" gives the address
            // unchanged.
            objView.AddValue(MailControl.AttributeName.FROM, strFrom ?? string.Empty, null);
            objView.AddValue(MailControl.AttributeName.TO, p_objMail.To ?? string.Empty, null);
            objView.AddValue(MailControl.AttributeName.CC, p_objMail.CC ?? string.Empty, null);
            objView.AddValue(MailControl.AttributeName.BCC, p_objMail.BCC ?? string.Empty, null);
            objView.AddValue(MailControl.AttributeName.SUBJECT, p_objMail.Subject ?? string.Empty, null);
            // DateTime.MinValue marks an unset sent date and shows blank; other dates use the
            // current culture's format.
            objView.AddValue(MailControl.AttributeName.SENT_DATE, p_objMail.SentOn == DateTime.MinValue ? string.Empty : p_objMail.SentOn.ToString(), null);
            // The body shown here is plain text first, then RTF, then HTML, which is empty if
            // absent. So a mail with both plain and HTML bodies shows plain text here, while the
            // HTML still gets its own tab.
            if (!string.IsNullOrEmpty(p_objMail.Body)) objView.AddBody(p_objMail.Body, MailControl.BodyType.NORMAL, null);
            else if (!string.IsNullOrEmpty(p_objMail.RTFBody)) objView.AddBody(p_objMail.RTFBody, MailControl.BodyType.RTF, null);
            else objView.AddBody(p_objMail.HTMLBody ?? string.Empty, MailControl.BodyType.HTML, null);
            // Entries that are not attachments are skipped. The attachment object itself is the
            // tag, and it comes back through EventGetSelectedAttachmentData.
            foreach (object objAttachment in p_objMail.Attachments ?? new ArrayList())
            {
                TORTEZA.SysMessagingItems.Attachment objAttach = objAttachment as TORTEZA.SysMessagingItems.Attachment;
                if (objAttach != null) objView.AddAttachment(AttachmentName(objAttach), objAttach, false, Color.Empty);
            }
            // When the user picks an attachment in MailControl, its bytes come from
            // AttachmentData, which may ask the host.
            objView.EventGetSelectedAttachmentData += p_objTag => AttachmentData(p_objTag as TORTEZA.SysMessagingItems.Attachment);
            return objView;
        }

        #endregion

        #region Attachments

        private static string AttachmentName(TORTEZA.SysMessagingItems.Attachment p_objAttachment)
        {
            // FileName is preferred, then DisplayName, then empty. The name's extension is what
            // ContentView uses to choose a view.
            return p_objAttachment.FileName ?? p_objAttachment.DisplayName ?? string.Empty;
        }

        /// <summary>The attachment's content: its own bytes, else those of the attachment the host holds under its id.</summary>
        internal byte[] AttachmentData(TORTEZA.SysMessagingItems.Attachment p_objAttachment)
        {
            // Null gives null. Non-empty bytes of its own are returned directly, while an empty
            // array falls through to the host lookup by Attachment_ID. The result is null when
            // there is no handler or id, or when the host returns something that is not an
            // Attachment.
            if (p_objAttachment == null) return null;
            if (p_objAttachment.AsArray != null && p_objAttachment.AsArray.Length > 0) return p_objAttachment.AsArray;
            if (OnRequestItem == null || p_objAttachment.Attachment_ID == null) return null;
            TORTEZA.SysMessagingItems.Attachment objStored = OnRequestItem(p_objAttachment.Attachment_ID) as TORTEZA.SysMessagingItems.Attachment;
            return objStored == null ? null : objStored.AsArray;
        }

        /// <summary>The mail's attachments as a list; a double-click opens the attachment in a view under the list.</summary>
        private Control AttachmentsView(ArrayList p_arrAttachments)
        {
            // The top panel lists the attachments; the bottom panel shows the last one
            // double-clicked.
            SplitContainer objSplit = new SplitContainer { Orientation = Orientation.Horizontal };
            ListBox lstNames = new ListBox { Dock = DockStyle.Fill, DisplayMember = "FileName" };
            foreach (object objAttachment in p_arrAttachments)
                if (objAttachment is TORTEZA.SysMessagingItems.Attachment) lstNames.Items.Add(objAttachment);
            // The Format handler replaces the text DisplayMember would give, so a null FileName
            // still shows the DisplayName.
            lstNames.Format += (s, e) => e.Value = AttachmentName((TORTEZA.SysMessagingItems.Attachment)e.ListItem);
            lstNames.DoubleClick += (s, e) =>
            {
                TORTEZA.SysMessagingItems.Attachment objSelected = lstNames.SelectedItem as TORTEZA.SysMessagingItems.Attachment;
                if (objSelected == null) return;
                // The previous content view is disposed before the new one is added, so PDF and
                // picture controls do not pile up.
                foreach (Control objOld in objSplit.Panel2.Controls) objOld.Dispose();
                objSplit.Panel2.Controls.Clear();
                // The data is fetched on each double-click, which may ask the host again each
                // time.
                Control objView = ContentView(AttachmentName(objSelected), AttachmentData(objSelected));
                objView.Dock = DockStyle.Fill;
                objSplit.Panel2.Controls.Add(objView);
            };
            objSplit.Panel1.Controls.Add(lstNames);
            return objSplit;
        }

        private void AddAttachmentTabs(TORTEZA.SysMessagingItems.Attachment p_objAttachment)
        {
            // Fetched once and shared by the content tab and the Hex tab.
            byte[] arrData = AttachmentData(p_objAttachment);
            if (ShowsItemView(p_objAttachment))
                AddTab(AttachmentName(p_objAttachment), ContentView(AttachmentName(p_objAttachment), arrData));
            if (arrData != null && ShowHexView)
                AddTab("Hex", TextView(Hex(arrData)));
        }

        /// <summary>
        /// A file's content: a PDF in SysPDFPreview, a picture as a picture, text as text, anything else as hex; a
        /// file with no content shows the no-preview picture.
        /// </summary>
        internal static Control ContentView(string p_strName, byte[] p_arrData)
        {
            // Null or empty data always gives the no-preview picture, whatever the name.
            if (p_arrData == null || p_arrData.Length == 0)
            {
                PictureBox picNone = new PictureBox { SizeMode = PictureBoxSizeMode.CenterImage };
                if (File.Exists(Image_NoPreviewAvailableFilePath)) picNone.ImageLocation = Image_NoPreviewAvailableFilePath;
                return picNone;
            }
            // Only the name's extension decides the view, not the bytes; for example "report.PDF"
            // gives ".pdf".
            string strExtension = (Path.GetExtension(p_strName) ?? string.Empty).ToLowerInvariant();
            if (strExtension == ".pdf")
            {
                MailExaminer.UserControls.SysPDFPreview objPdf = new MailExaminer.UserControls.SysPDFPreview();
                string strFolder = string.IsNullOrEmpty(PreviewFolderPath) ? Path.GetTempPath() : PreviewFolderPath;
                Directory.CreateDirectory(strFolder);
                // A new Guid per preview gives each written PDF a unique name, so previews of the
                // same attachment do not overwrite each other.
                string strFile = Path.Combine(strFolder, "Attachment" + Guid.NewGuid().ToString("N") + ".pdf");
                File.WriteAllBytes(strFile, p_arrData);
                objPdf.FullPath = strFile;
                objPdf.PreviewFolderPath = strFolder;
                objPdf.FileByteArray = p_arrData;
                return objPdf;
            }
            try
            {
                // Image.FromStream throws ArgumentException for bytes that are not a valid image.
                // Such data falls through to the text and hex tests.
                if (strExtension == ".bmp" || strExtension == ".gif" || strExtension == ".jpg" || strExtension == ".jpeg" || strExtension == ".png" || strExtension == ".tif" || strExtension == ".tiff")
                    return new PictureBox { Image = Image.FromStream(new MemoryStream(p_arrData)), SizeMode = PictureBoxSizeMode.Zoom };
            }
            catch (ArgumentException) { }
            // Data counts as text when no zero byte appears in the first 4096 bytes, or in all of
            // it if shorter. UTF-16 text, for example, contains zero bytes and so goes to hex.
            if (Array.IndexOf(p_arrData, (byte)0, 0, Math.Min(p_arrData.Length, 4096)) < 0)
                return TextView(Encoding.UTF8.GetString(p_arrData));
            return TextView(Hex(p_arrData));
        }

        #endregion

        #region Other items

        /// <summary>Contacts, calendar items, tasks, journals and notes in ValvoLio's detail views; others by their fields.</summary>
        private void AddItemTab(object p_objItem)
        {
            // Types not matched below get no view tab, only Properties and Comments.
            Control objView = null;
            if (p_objItem is ContactItem)
            {
                DetailContactView objContact = new DetailContactView();
                objContact.AssignValues(p_objItem, null);
                objView = objContact;
            }
            else if (p_objItem is AppointmentItem)
            {
                DetailCalendarView objCalendar = new DetailCalendarView();
                objCalendar.AssignValues(p_objItem);
                objView = objCalendar;
            }
            else if (p_objItem is TaskItem)
            {
                DetailTaskView objTask = new DetailTaskView();
                objTask.AssignValues(p_objItem);
                objView = objTask;
            }
            else if (p_objItem is JournalItem)
            {
                DetailJournalView objJournal = new DetailJournalView();
                objJournal.AssignValues(p_objItem);
                objView = objJournal;
            }
            else if (p_objItem is NoteItem)
            {
                DetailNoteView objNote = new DetailNoteView();
                objNote.AssignValues(p_objItem);
                objView = objNote;
            }
            // The tab title is the type name with every "Item" removed: ContactItem becomes
            // "Contact" and AppointmentItem becomes "Appointment".
            if (objView != null && ShowsItemView(p_objItem))
                AddTab(p_objItem.GetType().Name.Replace("Item", string.Empty), objView);
        }

        #endregion

        /// <summary>
        /// Each row covers 16 bytes: an 8-digit hex offset and two spaces, then 16 hex pairs each
        /// followed by a space, then a space and the ASCII column. Only the first 65536 bytes are
        /// dumped. For example, 20 bytes give two rows at offsets 00000000 and 00000010, the second
        /// holding 4 pairs and 12 three-space pads.
        /// </summary>
        private static string Hex(byte[] p_arrData)
        {
            StringBuilder sb = new StringBuilder();
            int iLength = Math.Min(p_arrData.Length, 64 * 1024);
            for (int i = 0; i < iLength; i += 16)
            {
                sb.Append(i.ToString("X8")).Append("  ");
                StringBuilder sbText = new StringBuilder();
                for (int j = i; j < i + 16; j++)
                {
                    if (j < iLength)
                    {
                        sb.Append(p_arrData[j].ToString("X2")).Append(' ');
                        // Only bytes 32 to 126 show as characters; everything else shows as '.'.
                        sbText.Append(p_arrData[j] >= 32 && p_arrData[j] < 127 ? (char)p_arrData[j] : '.');
                    }
                    else sb.Append("   ");
                }
                sb.Append(' ').Append(sbText).Append("\r\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Fields are listed first, then properties, each in reflection order. Indexers, write-only
        /// properties and properties whose getter throws are skipped.
        /// </summary>
        private static string Describe(object p_objItem)
        {
            StringBuilder sb = new StringBuilder();
            foreach (FieldInfo field in p_objItem.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                AppendValue(sb, field.Name, field.GetValue(p_objItem));
            foreach (PropertyInfo property in p_objItem.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length != 0 || !property.CanRead) continue;
                object value;
                try { value = property.GetValue(p_objItem, null); } catch (Exception) { continue; }
                AppendValue(sb, property.Name, value);
            }
            return sb.ToString();
        }

        private static void AppendValue(StringBuilder sb, string p_strName, object p_objValue)
        {
            // Null values, byte arrays and collections are left out so raw data and attachment
            // lists do not flood the text. Other values go through Convert.ToString.
            if (p_objValue == null || p_objValue is byte[] || (p_objValue is ICollection && !(p_objValue is string))) return;
            sb.Append(p_strName).Append(": ").Append(Convert.ToString(p_objValue)).Append("\r\n");
        }
    }

    /// <summary>
    /// Adds the mail-only flags, which AddMailTabs reads through its cast to this type.
    /// </summary>
    public class SysMailPreviewTabControl : SysPreviewTabControl
    {
        public static string AttachmentIconPathXML;

        public bool ShowAttachmentView = true;
        public bool ShowHTMLView = true;
        public bool ShowMIMEView = true;
        public bool ShowMessageHeaderView = true;
        public bool ShowRTFView = true;
        public Orientation SplitterOrientation;

        /// <summary>
        /// Runs from the TabsVisibility setter after the base flags have been copied.
        /// </summary>
        protected override void ApplyTabsVisibility(TabsVisibilityDetails p_objTabs)
        {
            ShowAttachmentView = p_objTabs.AttachmentView;
            ShowHTMLView = p_objTabs.HTMLView;
            ShowMIMEView = p_objTabs.MIMEView;
            ShowMessageHeaderView = p_objTabs.MessageHeaderView;
            ShowRTFView = p_objTabs.RTFView;
        }
    }

    /// <summary>
    /// Keeps separate item-view and properties flags for attachments and contacts. Other item types
    /// fall back to the base flags.
    /// </summary>
    public class SysAttachmentPreviewTabControl : SysPreviewTabControl
    {
        public bool ShowAttachmentPropertiesView = true;
        public bool ShowContactPropertyView = true;
        public bool ShowNormalAttachmentView = true;
        public bool ShowNormalContactView = true;

        /// <summary>
        /// These methods only set flags; the tabs change on the next SetObjectToView.
        /// </summary>
        public void ShowAllContactTabsWithComments() { ShowNormalContactView = true; ShowContactPropertyView = true; ShowCommentsView = true; }
        public void ShowAllContactTabsWithoutComments() { ShowNormalContactView = true; ShowContactPropertyView = true; ShowCommentsView = false; }

        protected override void ApplyTabsVisibility(TabsVisibilityDetails p_objTabs)
        {
            ShowNormalAttachmentView = p_objTabs.AttachmentView;
            ShowAttachmentPropertiesView = p_objTabs.AttachmentPropertiesView;
            ShowNormalContactView = p_objTabs.ContactView;
            ShowContactPropertyView = p_objTabs.ContactPropertyView;
        }

        protected override bool ShowsItemView(object p_objItem)
        {
            // For example, with AttachmentView false in TabsVisibility, an attachment gets no
            // content tab but can still get Hex, Properties and Comments.
            if (p_objItem is TORTEZA.SysMessagingItems.Attachment) return ShowNormalAttachmentView;
            if (p_objItem is ContactItem) return ShowNormalContactView;
            return base.ShowsItemView(p_objItem);
        }

        protected override bool ShowsProperties(object p_objItem)
        {
            if (p_objItem is TORTEZA.SysMessagingItems.Attachment) return ShowAttachmentPropertiesView;
            if (p_objItem is ContactItem) return ShowContactPropertyView;
            return base.ShowsProperties(p_objItem);
        }
    }

    public class SysContactPreviewTabControl : SysPreviewTabControl
    {
        /// <summary>
        /// These are the base flags, so in this pane they govern the item view and the Properties
        /// tab for every item type, not only contacts.
        /// </summary>
        public void ShowAllContactTabs() { ShowNormalMailView = true; ShowMailPropertiesView = true; }
    }
}
