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

        /// <summary>
        /// One table holds the contacts of every folder, and the FolderID column tells them apart;
        /// the grid only ever sees a filtered view of it.
        /// </summary>
        private DataTable m_dtContacts = NewTable();
        private readonly DataGridView m_dgv;
        private string m_strCurrentFolder = string.Empty;

        public SysContactControl()
        {
            // The grid is read-only, allows no blank new row and hides row headers, so its rows
            // always match rows of the filtered view and the user cannot edit them in place.
            m_dgv = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
            m_dgv.CellMouseClick += (s, e) =>
            {
                // Unlike the double-click handler, this does not check RowIndex, so a right click
                // on a header cell also raises e_OnMouseRightCLick.
                if (e.Button == MouseButtons.Right && e_OnMouseRightCLick != null) e_OnMouseRightCLick();
            };
            m_dgv.CellDoubleClick += (s, e) =>
            {
                // RowIndex >= 0 skips the column header; a double-click on a data row raises
                // OnSwitchView, always with CurrentContactControl.ListView as its argument.
                if (e.RowIndex >= 0 && OnSwitchView != null) OnSwitchView(CurrentContactControl.ListView);
            };
            Controls.Add(m_dgv);
            // Binding at once with an empty folder id shows no rows, but it creates the grid
            // columns so the Item and FolderID columns can be hidden.
            SetContactOfSelectedFolder(string.Empty);
        }

        /// <summary>
        /// Columns are added in a fixed order: folder, name, email, then the contact object itself.
        /// Code that reads rows by position depends on this order.
        /// </summary>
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
            // A null folder id files the contact under the folder now on show.
            string strFolder = p_objFolderID == null ? m_strCurrentFolder : Convert.ToString(p_objFolderID);
            // The name falls back to DisplayName only when FullName is missing or null, not when
            // it is empty. Convert.ToString turns a null result into "", so a contact with neither
            // member gets empty name and email cells.
            m_dtContacts.Rows.Add(strFolder, Convert.ToString(ReadMember(p_objContact, "FullName") ?? ReadMember(p_objContact, "DisplayName")),
                Convert.ToString(ReadMember(p_objContact, "Email1Address") ?? ReadMember(p_objContact, "EmailAddress")), p_objContact);
        }

        public void ShowDetailContact(object p_objContact)
        {
            // The value the handler returns is discarded; the call only lets the handler show the
            // contact.
            if (OnFetchingBusinessContact != null) OnFetchingBusinessContact(p_objContact);
        }

        /// <summary>Shows the contacts of this folder ("" shows none).</summary>
        public void SetContactOfSelectedFolder(string p_strUniqueFolderID)
        {
            // A null id is treated as "", and the filter built from "" matches no stored folder
            // unless contacts were added while no folder was set.
            m_strCurrentFolder = p_strUniqueFolderID ?? string.Empty;
            DataView view = new DataView(m_dtContacts);
            // Single quotes are doubled so the id stays one literal in the filter expression. For
            // example, O'Neil becomes FolderID = 'O''Neil'.
            view.RowFilter = COL_FOLDER + " = '" + m_strCurrentFolder.Replace("'", "''") + "'";
            m_dgv.DataSource = view;
            // Columns exist only after DataSource is set, so they are hidden here on every rebind
            // rather than once in the constructor.
            if (m_dgv.Columns.Contains(COL_ITEM)) m_dgv.Columns[COL_ITEM].Visible = false;
            if (m_dgv.Columns.Contains(COL_FOLDER)) m_dgv.Columns[COL_FOLDER].Visible = false;
        }

        public bool IsFolderIDExistsInDT(string p_strUniqueFolderID)
        {
            // The id is escaped the same way as in SetContactOfSelectedFolder, so both methods
            // match the same rows.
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
            // Clone copies only the schema. ImportRow then copies each selected row's values, so
            // the result is detached from m_dtContacts.
            DataTable dt = m_dtContacts.Clone();
            foreach (DataRow row in SelectedRows(p_isCurrentFolder)) dt.ImportRow(row);
            return dt;
        }

        public DataRow GetSelectedRow()
        {
            // The row under the grid's current cell, which need not be among the selected rows;
            // null when the grid has no current row.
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
            // The loaded table replaces every folder's contacts. The view is rebuilt because the
            // old DataView is still bound to the previous table.
            m_dtContacts = (DataTable)p_objFormatter.Deserialize(p_objStream);
            SetContactOfSelectedFolder(m_strCurrentFolder);
        }

        private IEnumerable SelectedRows(bool p_isCurrentFolder)
        {
            ArrayList rows = new ArrayList();
            // True takes only the rows highlighted in the grid, which are already limited to the
            // current folder by the filter. False takes every row of every folder.
            if (p_isCurrentFolder)
            {
                foreach (DataGridViewRow gridRow in m_dgv.SelectedRows)
                {
                    DataRowView rowView = gridRow.DataBoundItem as DataRowView;
                    // Grid rows not bound to a DataRowView are skipped.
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
            // Looks for a public field first and then a public property, both by exact name; it
            // returns null when neither exists.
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

        /// <summary>
        /// Stays null until DeSerializeDT runs, and until then SetContactOfSelectedFolder shows
        /// nothing.
        /// </summary>
        private DataTable m_dtContacts;
        private readonly ListView m_listView;
        private readonly ImageList m_imageList = new ImageList();

        public ContactListView()
        {
            m_listView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, SmallImageList = m_imageList };
            m_listView.Columns.Add("Name", 200);
            m_listView.Columns.Add("Email", 200);
            // Selecting an item passes its DataRow to OnFetchingContact; clearing the selection
            // raises nothing.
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
            // An empty or null folder id leaves the list empty.
            if (m_dtContacts == null || string.IsNullOrEmpty(p_strUniqueFolderID)) return;
            foreach (DataRow row in m_dtContacts.Rows)
            {
                // Cells are read by position: column 0 is compared with the folder id, column 1
                // fills the item text and column 2 fills the second column.
                if (Convert.ToString(row[0]) != p_strUniqueFolderID) continue;
                // The source row is kept in Tag so Get_Current_Selected_Row can return it.
                ListViewItem item = new ListViewItem(Convert.ToString(row[1])) { Tag = row };
                item.SubItems.Add(Convert.ToString(row[2]));
                m_listView.Items.Add(item);
            }
        }

        public DataRow Get_Current_Selected_Row()
        {
            // With several items selected, only the first in the selection is returned.
            return m_listView.SelectedItems.Count == 0 ? null : m_listView.SelectedItems[0].Tag as DataRow;
        }

        public void ChangeLanguage(string p_strLanguage)
        {
        }

        public void SerializeDT(ref FileStream p_objStream, ref BinaryFormatter p_objFormatter)
        {
            // Before anything has been loaded, an empty table named ContactList is written, so the
            // stream always holds one table for DeSerializeDT to read back.
            p_objFormatter.Serialize(p_objStream, m_dtContacts ?? new DataTable("ContactList"));
        }

        public void DeSerializeDT(ref FileStream p_objStream, ref BinaryFormatter p_objFormatter)
        {
            // The list is not refreshed here; the loaded contacts appear on the next
            // SetContactOfSelectedFolder call.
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
            // A null contact or row leaves the row untouched.
            if (p_objContact == null || p_Row == null) return;
            // The check and attachment flags are always reset to false for a contact row.
            Set(p_Row, "CheckBox", false);
            Set(p_Row, "HasAttachment", false);
            Set(p_Row, "FullName", p_objContact.FullName);
            Set(p_Row, "Company", p_objContact.CompanyName);
            Set(p_Row, "Designation", p_objContact.JobTitle);
            Set(p_Row, "EmailAddress1", p_objContact.Email1Address);
            Set(p_Row, "EmailAddress2", p_objContact.Email2Address);
            Set(p_Row, "EmailAddress3", p_objContact.Email3Address);
            Set(p_Row, "BusinessPhone1", p_objContact.BusinessTelephoneNumber);
            // Without an id, both ID columns keep whatever values the row already had.
            if (p_objContact.Contact_ID != null)
            {
                Set(p_Row, "UniqueContactID", p_objContact.Contact_ID.GetUniqueID());
                Set(p_Row, "ContactID", p_objContact.Contact_ID);
            }
        }

        private static void Set(DataRow p_Row, string p_strColumn, object p_objValue)
        {
            // Columns the row's table lacks are skipped, so one presenter can fill tables with
            // different schemas.
            if (p_Row.Table.Columns.Contains(p_strColumn))
            {
                // Null values are stored as DBNull, the null value that DataRow columns accept.
                p_Row[p_strColumn] = p_objValue ?? DBNull.Value;
            }
        }
    }
}
