// The preview widgets of the messaging list (mail, attachment, contact and journal previews): the members the program uses.
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;

namespace SysFramework.Widgets.SysMessagingPreviewList.TabControls
{
    /// <summary>
    /// The preview pane: shows one item (its fields as text) in a tab and its comments in another; asks its host for
    /// the item and for the item's comments.
    /// </summary>
    public class SysPreviewTabControl : UserControl
    {
        public delegate object RequestItem(object p_itemID);
        public delegate string GetComments();
        public delegate void SubmitComments(string p_strComment);
        public delegate void ShowProcessing(string p_itemType);
        public delegate void HideProcessing(string p_itemType);

        public event RequestItem OnRequestItem;
        public event GetComments OnGetComments;
        public event SubmitComments OnSubmitComments;
        public event ShowProcessing OnShowProcessing;
        public event HideProcessing OnHideProcessing;

        /// <summary>Folder the previews write their temporary files to.</summary>
        public static string AppDestinationPath;
        public static string PreviewFolderPath;
        public static string Image_NoPreviewAvailableFilePath;
        public static string DSOFramerDllPath;
        public static Image Image_HomePage;

        /// <summary>Set when the next image shown is the first one of a new preview.</summary>
        public static bool IsFirstImage;

        /// <summary>Which tabs of the preview are shown.</summary>
        public class TabsVisibilityDetails
        {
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

        public bool IsBusy;
        public bool IsDisplayed;
        public bool ShowNormalMailView;
        public bool ShowHexView;
        public bool ShowMailPropertiesView;
        public bool ShowCommentsView;
        public Control ViewContainer;
        public Control ViewParent;
        public TabsVisibilityDetails TabsVisibility;

        protected readonly TabControl m_tabControl;
        protected readonly TabPage m_tabView;
        protected readonly TabPage m_tabComments;
        private readonly TextBox m_txtView;
        private readonly TextBox m_txtComments;
        private readonly Button m_btnSubmitComments;
        protected string m_strLanguage;

        public SysPreviewTabControl()
        {
            m_tabControl = new TabControl { Dock = DockStyle.Fill };
            m_tabView = new TabPage("Preview");
            m_tabComments = new TabPage("Comments");
            m_txtView = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };
            m_txtComments = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical };
            m_btnSubmitComments = new Button { Dock = DockStyle.Bottom, Text = "Submit" };
            m_btnSubmitComments.Click += (s, e) => { if (OnSubmitComments != null) OnSubmitComments(m_txtComments.Text); };
            m_tabView.Controls.Add(m_txtView);
            m_tabComments.Controls.Add(m_txtComments);
            m_tabComments.Controls.Add(m_btnSubmitComments);
            m_tabControl.TabPages.Add(m_tabView);
            m_tabControl.TabPages.Add(m_tabComments);
            Controls.Add(m_tabControl);
        }

        /// <summary>Shows the item (its public fields and properties); null clears the pane.</summary>
        public void SetObjectToView(object p_objItem)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<object>(SetObjectToView), p_objItem);
                return;
            }
            m_txtView.Text = p_objItem == null ? string.Empty : Describe(p_objItem);
            m_txtComments.Text = (p_objItem != null && OnGetComments != null) ? OnGetComments() : string.Empty;
            IsDisplayed = p_objItem != null;
        }

        /// <summary>The item the host holds under this id.</summary>
        protected object RequestItemFromHost(object p_itemID)
        {
            return OnRequestItem == null ? null : OnRequestItem(p_itemID);
        }

        protected void RaiseShowProcessing(string p_itemType) { if (OnShowProcessing != null) OnShowProcessing(p_itemType); }
        protected void RaiseHideProcessing(string p_itemType) { if (OnHideProcessing != null) OnHideProcessing(p_itemType); }

        public void SelectCommentsView()
        {
            m_tabControl.SelectedTab = m_tabComments;
        }

        public void OnLanguageChanged(string p_strLanguage)
        {
            m_strLanguage = p_strLanguage;
        }

        private static string Describe(object p_objItem)
        {
            StringBuilder sb = new StringBuilder();
            foreach (FieldInfo field in p_objItem.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                AppendValue(sb, field.Name, field.GetValue(p_objItem));
            }
            foreach (PropertyInfo property in p_objItem.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length == 0 && property.CanRead)
                {
                    object value;
                    try { value = property.GetValue(p_objItem, null); } catch (Exception) { continue; }
                    AppendValue(sb, property.Name, value);
                }
            }
            return sb.ToString();
        }

        private static void AppendValue(StringBuilder sb, string p_strName, object p_objValue)
        {
            if (p_objValue == null || p_objValue is byte[] || (p_objValue is ICollection && !(p_objValue is string))) return;
            sb.Append(p_strName).Append(": ").Append(Convert.ToString(p_objValue)).Append("\r\n");
        }
    }

    public class SysMailPreviewTabControl : SysPreviewTabControl
    {
        public static string AttachmentIconPathXML;

        public bool ShowAttachmentView;
        public bool ShowHTMLView;
        public bool ShowMIMEView;
        public bool ShowMessageHeaderView;
        public bool ShowRTFView;
        public Orientation SplitterOrientation;
    }

    public class SysAttachmentPreviewTabControl : SysPreviewTabControl
    {
        public bool ShowAttachmentPropertiesView;
        public bool ShowContactPropertyView;
        public bool ShowNormalAttachmentView;
        public bool ShowNormalContactView;

        public void ShowAllContactTabsWithComments() { ShowCommentsView = true; }
        public void ShowAllContactTabsWithoutComments() { ShowCommentsView = false; }
    }

    public class SysContactPreviewTabControl : SysPreviewTabControl
    {
        public void ShowAllContactTabs() { ShowNormalMailView = true; ShowMailPropertiesView = true; }
    }
}

namespace SysFramework.Widgets.SysMessagingPreviewList.Contacts
{
    /// <summary>Which contact view is on show.</summary>
    public enum CurrentContactControl
    {
        ListView,
        ThreadView
    }

    /// <summary>
    /// The contacts of the selected folder as a grid (one row per contact, keyed by folder): add, select, switch
    /// view, save and load the table.
    /// </summary>
    public class SysContactControl : UserControl
    {
        public delegate object FetchContactListObject(object p_obj);
        public delegate object FetchContactBusinessObject(object p_obj);
        public delegate void OnSwitchingView(object p_obj);
        public delegate void OnMouseRightCLick();

        public event FetchContactListObject OnFetchingListContact;
        public event FetchContactBusinessObject OnFetchingBusinessContact;
        public event OnSwitchingView OnSwitchView;
        public event OnMouseRightCLick e_OnMouseRightCLick;

        private const string COL_FOLDER = "FolderID";
        private const string COL_NAME = "Name";
        private const string COL_EMAIL = "Email";
        private const string COL_ITEM = "Item";

        private DataTable m_dtContacts = NewTable();
        private readonly DataGridView m_dgv;
        private string m_strCurrentFolder = string.Empty;

        public SysContactControl()
        {
            m_dgv = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
            m_dgv.CellMouseClick += (s, e) =>
            {
                if (e.Button == MouseButtons.Right && e_OnMouseRightCLick != null) e_OnMouseRightCLick();
            };
            m_dgv.CellDoubleClick += (s, e) =>
            {
                if (e.RowIndex >= 0 && OnSwitchView != null) OnSwitchView(CurrentContactControl.ListView);
            };
            Controls.Add(m_dgv);
            SetContactOfSelectedFolder(string.Empty);
        }

        private static DataTable NewTable()
        {
            DataTable dt = new DataTable("Contacts");
            dt.Columns.Add(COL_FOLDER);
            dt.Columns.Add(COL_NAME);
            dt.Columns.Add(COL_EMAIL);
            dt.Columns.Add(COL_ITEM, typeof(object));
            return dt;
        }

        public void AddContact(object p_objContact, object p_objFolderID)
        {
            if (p_objContact == null) return;
            string strFolder = p_objFolderID == null ? m_strCurrentFolder : Convert.ToString(p_objFolderID);
            m_dtContacts.Rows.Add(strFolder, Convert.ToString(ReadMember(p_objContact, "FullName") ?? ReadMember(p_objContact, "DisplayName")),
                Convert.ToString(ReadMember(p_objContact, "Email1Address") ?? ReadMember(p_objContact, "EmailAddress")), p_objContact);
        }

        public void ShowDetailContact(object p_objContact)
        {
            if (OnFetchingBusinessContact != null) OnFetchingBusinessContact(p_objContact);
        }

        /// <summary>Shows the contacts of this folder ("" shows none).</summary>
        public void SetContactOfSelectedFolder(string p_strUniqueFolderID)
        {
            m_strCurrentFolder = p_strUniqueFolderID ?? string.Empty;
            DataView view = new DataView(m_dtContacts);
            view.RowFilter = COL_FOLDER + " = '" + m_strCurrentFolder.Replace("'", "''") + "'";
            m_dgv.DataSource = view;
            if (m_dgv.Columns.Contains(COL_ITEM)) m_dgv.Columns[COL_ITEM].Visible = false;
            if (m_dgv.Columns.Contains(COL_FOLDER)) m_dgv.Columns[COL_FOLDER].Visible = false;
        }

        public bool IsFolderIDExistsInDT(string p_strUniqueFolderID)
        {
            return m_dtContacts.Select(COL_FOLDER + " = '" + (p_strUniqueFolderID ?? string.Empty).Replace("'", "''") + "'").Length > 0;
        }

        public ArrayList GetSelectedContactInArrayList(bool p_isCurrentFolder)
        {
            ArrayList arr = new ArrayList();
            foreach (DataRow row in SelectedRows(p_isCurrentFolder)) arr.Add(row[COL_ITEM]);
            return arr;
        }

        public DataTable GetSelectedContactInDataTable(bool p_isCurrentFolder)
        {
            DataTable dt = m_dtContacts.Clone();
            foreach (DataRow row in SelectedRows(p_isCurrentFolder)) dt.ImportRow(row);
            return dt;
        }

        public DataRow GetSelectedRow()
        {
            DataRowView rowView = m_dgv.CurrentRow == null ? null : m_dgv.CurrentRow.DataBoundItem as DataRowView;
            return rowView == null ? null : rowView.Row;
        }

        public void ChangeLanguage(string p_strLanguage)
        {
        }

        public void SerializeDT(ref FileStream p_objStream, ref BinaryFormatter p_objFormatter)
        {
            p_objFormatter.Serialize(p_objStream, m_dtContacts);
        }

        public void DeSerializeDT(ref FileStream p_objStream, ref BinaryFormatter p_objFormatter)
        {
            m_dtContacts = (DataTable)p_objFormatter.Deserialize(p_objStream);
            SetContactOfSelectedFolder(m_strCurrentFolder);
        }

        private IEnumerable SelectedRows(bool p_isCurrentFolder)
        {
            ArrayList rows = new ArrayList();
            if (p_isCurrentFolder)
            {
                foreach (DataGridViewRow gridRow in m_dgv.SelectedRows)
                {
                    DataRowView rowView = gridRow.DataBoundItem as DataRowView;
                    if (rowView != null) rows.Add(rowView.Row);
                }
            }
            else
            {
                foreach (DataRow row in m_dtContacts.Rows) rows.Add(row);
            }
            return rows;
        }

        internal static object ReadMember(object p_obj, string p_strName)
        {
            FieldInfo field = p_obj.GetType().GetField(p_strName);
            if (field != null) return field.GetValue(p_obj);
            PropertyInfo property = p_obj.GetType().GetProperty(p_strName);
            return property == null ? null : property.GetValue(p_obj, null);
        }
    }

    /// <summary>The contacts of the selected folder as a list.</summary>
    public class ContactListView : UserControl
    {
        public delegate object FetchContactObject(object p_obj);
        public event FetchContactObject OnFetchingContact;

        private DataTable m_dtContacts;
        private readonly ListView m_listView;
        private readonly ImageList m_imageList = new ImageList();

        public ContactListView()
        {
            m_listView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, SmallImageList = m_imageList };
            m_listView.Columns.Add("Name", 200);
            m_listView.Columns.Add("Email", 200);
            m_listView.SelectedIndexChanged += (s, e) =>
            {
                DataRow row = Get_Current_Selected_Row();
                if (row != null && OnFetchingContact != null) OnFetchingContact(row);
            };
            Controls.Add(m_listView);
        }

        public ImageList GetAttachImageList()
        {
            return m_imageList;
        }

        public void SetContactOfSelectedFolder(string p_strUniqueFolderID)
        {
            m_listView.Items.Clear();
            if (m_dtContacts == null || string.IsNullOrEmpty(p_strUniqueFolderID)) return;
            foreach (DataRow row in m_dtContacts.Rows)
            {
                if (Convert.ToString(row[0]) != p_strUniqueFolderID) continue;
                ListViewItem item = new ListViewItem(Convert.ToString(row[1])) { Tag = row };
                item.SubItems.Add(Convert.ToString(row[2]));
                m_listView.Items.Add(item);
            }
        }

        public DataRow Get_Current_Selected_Row()
        {
            return m_listView.SelectedItems.Count == 0 ? null : m_listView.SelectedItems[0].Tag as DataRow;
        }

        public void ChangeLanguage(string p_strLanguage)
        {
        }

        public void SerializeDT(ref FileStream p_objStream, ref BinaryFormatter p_objFormatter)
        {
            p_objFormatter.Serialize(p_objStream, m_dtContacts ?? new DataTable("ContactList"));
        }

        public void DeSerializeDT(ref FileStream p_objStream, ref BinaryFormatter p_objFormatter)
        {
            m_dtContacts = (DataTable)p_objFormatter.Deserialize(p_objStream);
        }
    }
}

namespace SysFramework.Widgets.SysMessagingPreviewList.Journals
{
    public class SysJournalControl : UserControl
    {
        public void ChangeLanguage(string p_strLanguage)
        {
        }
    }
}

namespace SysFramework.Widgets.SysMessagingPreviewList.Contacts
{
    /// <summary>Fills a contact row (the contact evidence table's columns) from a contact item.</summary>
    public class ContactPresenter
    {
        public void GetContactRow(TORTEZA.SysMessagingItems.ContactItem p_objContact, ref DataRow p_Row, ImageList p_objImageList)
        {
            if (p_objContact == null || p_Row == null) return;
            Set(p_Row, "CheckBox", false);
            Set(p_Row, "HasAttachment", false);
            Set(p_Row, "FullName", p_objContact.FullName);
            Set(p_Row, "Company", p_objContact.CompanyName);
            Set(p_Row, "Designation", p_objContact.JobTitle);
            Set(p_Row, "EmailAddress1", p_objContact.Email1Address);
            Set(p_Row, "EmailAddress2", p_objContact.Email2Address);
            Set(p_Row, "EmailAddress3", p_objContact.Email3Address);
            Set(p_Row, "BusinessPhone1", p_objContact.BusinessTelephoneNumber);
            if (p_objContact.Contact_ID != null)
            {
                Set(p_Row, "UniqueContactID", p_objContact.Contact_ID.GetUniqueID());
                Set(p_Row, "ContactID", p_objContact.Contact_ID);
            }
        }

        private static void Set(DataRow p_Row, string p_strColumn, object p_objValue)
        {
            if (p_Row.Table.Columns.Contains(p_strColumn))
            {
                p_Row[p_strColumn] = p_objValue ?? DBNull.Value;
            }
        }
    }
}
