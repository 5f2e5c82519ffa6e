/*
 * Holds the column-name strings shared by the program's tables and grids, plus helpers that add
 * one display column to a grid. The AddColumnsToDataGridView overloads share one shape: colType
 * picks the DataGridView column class, the name, header text and visibility are set, the column is
 * appended and the grid is repainted at once. The overloads differ by grid type and in a few
 * details, such as checkbox header text, link alignment and which column types they handle. Every
 * helper catches and discards any exception, so a failed call returns with no signal to the
 * caller.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace MailExaminer.Classes
{
    internal static class Mail_DataStore
    {
        #region Items
        /// <summary>
        /// These are static string fields rather than constants, so they are read at run time and
        /// an assignment anywhere would rename the column for every later reader.
        /// </summary>
        internal static class AttachmentsDTCols
        {
            // Columns For Attachments DataTable.
            internal static string SOURCE_FILE_NAME = "SourceFilePath";
            /// <summary>
            /// Same text as MailsDTCols.SELECT_ALL, so both tables use one column name for it.
            /// </summary>
            internal static string SELECT_ALL = "Select_All";
            internal static string SELECT = "Select";
            internal static string ATTACHMENT_NAME = "FileName";
            internal static string DATE_TIME = "DateTime";
            internal static string ATTACHMENT_DATETIME = "AttachDateTime";
            internal static string EXTENSION = "Extension";
            internal static string MAIL_SUBJECT = "MailSubject";
            internal static string COMPLETE_MAIl_ID = "CompMailId_Attach";
            internal static string ATTACHMENT_ICON = "AttachmentIcon";
            internal static string COMPLETE_ATTACHMENT_ID = "CompAttachId";
            internal static string REVIEW_STATUS = "Review_Status_Attach";
            internal static string COMMENTS = "Comments_Attach";
            internal static string IMPORTANCE = "Importance_Attach";
            internal static string ATTACHMENT_SIZE = "AttachSize";
            internal static string EMBEDED_ATTACHMENT = "EmbeddedAttach";
            /// <summary>
            /// "ReaderMD5" is also the value of MailsDTCols.READER_MD5 and
            /// AllFileColumn.READER_MD5.
            /// </summary>
            internal static string READER_MD5 = "ReaderMD5";
            internal static string CATEGORY = "Category";
        }

        /// <summary>
        /// Column names for mail rows; like AttachmentsDTCols these are mutable static fields, not
        /// constants.
        /// </summary>
        internal class MailsDTCols
        {
            // Columns For Mails DataTable.
            internal static string TYPE = "EvidenceType";
            internal static string SELECT_ALL = "Select_All";
            internal static string ISATTACHMENT = "IsAttach";
            internal static string ATTACHMENT = "Attachment";
            internal static string ISDUPLICATE = "IsDup";
            internal static string DUPLICATE = "Duplicate";
            internal static string ISPRIVILEGE = "IsPrivilege";
            internal static string PRIVILEGE = "Privilege";
            internal static string SUBJECT = "Subject";
            internal static string FROM = "MailFrom";
            internal static string TO = "Recipient";
            internal static string SENT = "Sent";
            internal static string SENT_DT = "Sent_DateTime";
            internal static string RECEIVED = "Received";
            internal static string RECEIVED_DT = "Received_DateTime";
            internal static string SIZE = "Size";
            /// <summary>
            /// "FilePath" is shared with AllFileColumn.FILEPATH and ViewDupMailColumn.FILEPATH.
            /// </summary>
            internal static string FILEPATH = "FilePath";
            internal static string FOLDERPATH = "FolderPath";
            internal static string COMPLETE_MAIL_ID = "CompMailId";
            internal static string READER_ID = "ReaderId";
            internal static string REVIEW_STATUS = "Review_Status";
            internal static string COMMENTS = "Comments";
            internal static string IMPORTANCE = "IsImportant";
            internal static string ISUNREAD = "IsUnread";
            internal static string ISDELETED = "IsDeleted";
            internal static string CONVERSATION_SUBJECT = "Conv_Subject";
            internal static string CONVERSATION_DATETIME = "Conv_Date";
            /// <summary>
            /// This is "MD5Text", while ViewDupMailColumn.MD5 is "MD5", so moving a value between
            /// those tables means mapping one name to the other.
            /// </summary>
            internal static string MD5 = "MD5Text";
            internal static string READER_MD5 = "ReaderMD5";
            internal static string OCCURRENCE = "Occurrence";
            internal static string MAILOBJ = "MailObject";
        }

        /// <summary>
        /// Names for the file-list tables built by DataStore; being const, their values are
        /// compiled into each caller.
        /// </summary>
        internal static class AllFileColumn
        {
            public const string TABLENAME = "AllFileData";
            public const string CHECKBOX = "CheckBox";
            public const string FILEPATH = "FilePath";
            /// <summary>
            /// Same text as AttachmentsDTCols.ATTACHMENT_NAME.
            /// </summary>
            public const string FILENAME = "FileName";
            public const string SIZE = "Size";
            public const string TYPE = "Type";
            public const string SCANMODE = "ScanMode";
            public const string STATUS = "Status";
            public const string PERCENT = "Percent";
            public const string STATUS_MSG = "Status_Message";
            public const string MAILCOUNT = "MailCount";
            public const string READERTYPE = "ReaderType";
            public const string READER_MD5 = "ReaderMD5";
            /// <summary>
            /// E01FilePath and Tag are columns only of the table from
            /// DataStore.GetE01FileDetailsBlankDT.
            /// </summary>
            public const string E01FilePath = "E01FilePath";
            public const string Tag = "Tag";
            public const string STARTTIME = "ScanStartTime";
            public const string ENDTIME = "ScanEndTime";
            public const string UPLOADSTATUS = "UploadStatus";
            public const string APPDBPATH = "APPDBPATH";
        }

        /// <summary>
        /// Of these names, DataStore.GetEmpty_ViewDupMailDT uses only FILEPATH, FOLDERPATH,
        /// FOLDERNAME and MD5.
        /// </summary>
        internal static class ViewDupMailColumn
        {
            public const string TABLENAME = "ViewDupMailData";
            public const string CHECKBOX = "CheckBox";
            public const string FILEPATH = "FilePath";
            public const string FOLDERNAME = "FolderName";
            public const string FOLDERPATH = "FolderPath";
            public const string MD5 = "MD5";
            public const string READER_ID = "Reader_Id";
            public const string COMP_MAIL_ID = "Comp_Mail_ID";
        }

        internal static class ViewLogColumn
        {
            public const string TABLENAME = "ViewLogData";
            public const string CHECKBOX = "CheckBox";
            public const string LogLabel = "LogLabel";
            public const string LogDescription = "LogDescription";
            /// <summary>
            /// LogDate holds "EventTime", the same text as DashBoardLogs.EVENTTIME.
            /// </summary>
            public const string LogDate = "EventTime";
            public const string LogUserName = "UserName";
        }

        /// <summary>
        /// Names for the dashboard log table; EVENTTIME shares its text with ViewLogColumn.LogDate.
        /// </summary>
        internal static class DashBoardLogs
        {
            public const string TABLENAME = "DashBoardLogs";
            public const string CATEGORY = "Category";
            public const string DESCRIPTION = "Description";
            public const string EVENTTIME = "EventTime";
            public const string EVENTTIMEFORMAT = "EventTime_Format";
        }
        #endregion

        #region DataTables

        #region DataGrid

        /// <summary>
        /// Types of columns in data grid view
        /// </summary>
        public enum ColumnType
        {
            ///<summary>Textbox</summary>
            TextBox,
            ///<summary>Checkbox</summary>
            Checkbox,
            ///<summary>Image</summary>
            Image,
            ///<summary>Combobox</summary>
            DropDownList,
            ///<summary>DateTime</summary>
            DateTime,
            ///<summary>Link</summary>
            Link,
            ///<summary>Object</summary>
            Object,
            ///<summary>Double</summary>
            Double
        }

        /// <summary>
        /// Adds the required columns to data grid view
        /// </summary>
        /// <param name="ColumnName">Column Name</param>
        /// <param name="HeaderText">Text to Displsy on the columns header</param>
        /// <param name="Visible">Column visibility</param>
        /// <param name="colType">column type</param>
        /// <param name="p_dataGridView"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddColumnsToDataGridView(string ColumnName, string HeaderText, bool Visible, ColumnType colType, ref SysFramework.Tools.SysDataGridView.SysPropertyGridView p_dataGridView)
        {
            // Any exception thrown while building or adding the column is swallowed by the empty
            // catch below, and the grid keeps whatever columns it already had.
            try
            {
                // Only one branch runs, chosen by colType, and each builds a fresh column object.
                // DataPropertyName is not set, so this method does not tie the column to a data
                // source column.
                if (colType == ColumnType.TextBox)
                {
                    DataGridViewColumn objColumn = new DataGridViewTextBoxColumn();
                    objColumn.Name = ColumnName;
                    objColumn.HeaderText = HeaderText;
                    objColumn.Visible = Visible;
                    p_dataGridView.Columns.Add(objColumn);
                    // Update repaints the grid's invalid areas at once instead of waiting for the
                    // next paint message; it runs after every single added column.
                    p_dataGridView.Update();
                }
                else if (colType == ColumnType.Checkbox)
                {
                    DataGridViewCheckBoxColumn objColumn = new DataGridViewCheckBoxColumn();
                    objColumn.Name = ColumnName;
                    objColumn.HeaderText = HeaderText;
                    objColumn.Visible = Visible;
                    // Checkbox and image columns get a width of 17 pixels; in this overload the
                    // checkbox header still shows HeaderText.
                    objColumn.Width = 17;
                    p_dataGridView.Columns.Add(objColumn);
                    p_dataGridView.Update();
                }
                else if (colType == ColumnType.Image)
                {
                    DataGridViewImageColumn objColumn = new DataGridViewImageColumn();
                    objColumn.Name = ColumnName;
                    objColumn.HeaderText = HeaderText;
                    objColumn.Visible = Visible;
                    objColumn.Width = 17;
                    p_dataGridView.Columns.Add(objColumn);
                    p_dataGridView.Update();
                }
                else if (colType == ColumnType.DropDownList)
                {
                    // The combo column gets no items here; only its cell value type is set to
                    // string.
                    DataGridViewComboBoxColumn objColumn = new DataGridViewComboBoxColumn();
                    objColumn.Name = ColumnName;
                    objColumn.HeaderText = HeaderText;
                    objColumn.Visible = Visible;
                    objColumn.ValueType = typeof(string);
                    p_dataGridView.Columns.Add(objColumn);
                    p_dataGridView.Update();
                }
                else if (colType == ColumnType.Link)
                {
                    DataGridViewLinkColumn objColumn = new DataGridViewLinkColumn();
                    objColumn.Name = ColumnName;
                    objColumn.HeaderText = HeaderText;
                    objColumn.Visible = Visible;
                    // Link cells are centred in this overload.
                    objColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    p_dataGridView.Columns.Add(objColumn);
                    p_dataGridView.Update();
                }
                else if (colType == ColumnType.DateTime)
                {
                    DataGridViewColumn objColumn = new DataGridViewTextBoxColumn();
                    objColumn.Name = ColumnName;
                    objColumn.HeaderText = HeaderText;
                    objColumn.Visible = Visible;
                    // DateTime, Object and Double all use a text box column and differ only in
                    // ValueType, which the grid uses to parse edited text and format the cell
                    // value.
                    objColumn.ValueType = typeof(DateTime);
                    p_dataGridView.Columns.Add(objColumn);
                    p_dataGridView.Update();
                }
                else if (colType == ColumnType.Object)
                {
                    DataGridViewColumn objColumn = new DataGridViewTextBoxColumn();
                    objColumn.Name = ColumnName;
                    objColumn.HeaderText = HeaderText;
                    objColumn.Visible = Visible;
                    objColumn.ValueType = typeof(object);
                    p_dataGridView.Columns.Add(objColumn);
                    p_dataGridView.Update();
                }
                else if (colType == ColumnType.Double)
                {
                    DataGridViewColumn objColumn = new DataGridViewTextBoxColumn();
                    objColumn.Name = ColumnName;
                    objColumn.HeaderText = HeaderText;
                    objColumn.Visible = Visible;
                    objColumn.ValueType = typeof(double);
                    p_dataGridView.Columns.Add(objColumn);
                    p_dataGridView.Update();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Adds the required columns in Sysdatagridview
        /// </summary>
        /// <param name="ColumnName">Name of the Column</param>
        /// <param name="HeaderText">HeaderText of Grid</param>
        /// <param name="Visible">Visibility of Column</param>
        /// <param name="colType">Datatype of Column</param>
        /// <param name="p_dataGridView">Datagridview</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddColumnsToDataGridView(string ColumnName, string HeaderText, bool Visible, ColumnType colType, ref SysFramework.Tools.SysDataGridView.SysDataGridView p_dataGridView)
        {
            // Passes a null DefaultValue, so a Link column gets no fixed text and every other
            // column type is built as in the full overload.
            AddColumnsToDataGridView(ColumnName, HeaderText, Visible, colType, ref  p_dataGridView, null);
        }

        /// <summary>
        /// Adds the required columns in Sysdatagridview
        /// </summary>
        /// <param name="ColumnName">Name of the Column</param>
        /// <param name="HeaderText">HeaderText of Grid</param>
        /// <param name="Visible">Visibility of Column</param>
        /// <param name="colType">Datatype of Column</param>
        /// <param name="p_dataGridView">Datagridview</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddColumnsToDataGridView(string ColumnName, string HeaderText, bool Visible, ColumnType colType, ref SysFramework.Tools.SysDataGridView.SysDataGridView p_dataGridView, object DefaultValue)
        {
            // Same branch structure as the SysPropertyGridView overload; DefaultValue is read only
            // in the Link branch, and the Checkbox and Link branches differ from the other
            // overloads.
            try
            {
                if (colType == ColumnType.TextBox)
                {
                    DataGridViewColumn objColumn = new DataGridViewTextBoxColumn();
                    objColumn.Name = ColumnName;
                    objColumn.HeaderText = HeaderText;
                    objColumn.Visible = Visible;
                    p_dataGridView.Columns.Add(objColumn);
                    p_dataGridView.Update();
                }
                else if (colType == ColumnType.Checkbox)
                {
                    DataGridViewCheckBoxColumn objColumn = new DataGridViewCheckBoxColumn();
                    objColumn.Name = ColumnName;
                    // The checkbox header is always blank here, whatever HeaderText holds, and the
                    // width is locked at 17 so neither the user nor auto-sizing can change it.
                    objColumn.HeaderText = "";
                    objColumn.Visible = Visible;
                    objColumn.Width = 17;
                    objColumn.Resizable = DataGridViewTriState.False;
                    objColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    p_dataGridView.Columns.Add(objColumn);
                    p_dataGridView.Update();
                }
                else if (colType == ColumnType.Image)
                {
                    DataGridViewImageColumn objColumn = new DataGridViewImageColumn();
                    objColumn.Name = ColumnName;
                    objColumn.HeaderText = HeaderText;
                    objColumn.Visible = Visible;
                    objColumn.Width = 17;
                    p_dataGridView.Columns.Add(objColumn);
                    p_dataGridView.Update();
                }
                else if (colType == ColumnType.DropDownList)
                {
                    DataGridViewComboBoxColumn objColumn = new DataGridViewComboBoxColumn();
                    objColumn.Name = ColumnName;
                    objColumn.HeaderText = HeaderText;
                    objColumn.Visible = Visible;
                    objColumn.ValueType = typeof(string);
                    p_dataGridView.Columns.Add(objColumn);
                    p_dataGridView.Update();
                }
                else if (colType == ColumnType.Link)
                {
                    DataGridViewLinkColumn objColumn = new DataGridViewLinkColumn();
                    objColumn.Name = ColumnName;
                    objColumn.HeaderText = HeaderText;
                    objColumn.Visible = Visible;
                    // When DefaultValue is given, Convert.ToString makes it the column Text and
                    // UseColumnTextForLinkValue makes every link cell show that text in place of
                    // its own value; for example DefaultValue 5 makes each cell read "5".
                    if (DefaultValue != null)
                    {
                        objColumn.Text = Convert.ToString(DefaultValue);
                        objColumn.UseColumnTextForLinkValue = true;
                    }
                    // Link cells are left-aligned in this overload, while the other two overloads
                    // centre them.
                    objColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                    p_dataGridView.Columns.Add(objColumn);
                    p_dataGridView.Update();
                }
                else if (colType == ColumnType.DateTime)
                {
                    DataGridViewColumn objColumn = new DataGridViewTextBoxColumn();
                    objColumn.Name = ColumnName;
                    objColumn.HeaderText = HeaderText;
                    objColumn.Visible = Visible;
                    objColumn.ValueType = typeof(DateTime);
                    p_dataGridView.Columns.Add(objColumn);
                    p_dataGridView.Update();
                }
                else if (colType == ColumnType.Object)
                {
                    DataGridViewColumn objColumn = new DataGridViewTextBoxColumn();
                    objColumn.Name = ColumnName;
                    objColumn.HeaderText = HeaderText;
                    objColumn.Visible = Visible;
                    objColumn.ValueType = typeof(object);
                    p_dataGridView.Columns.Add(objColumn);
                    p_dataGridView.Update();
                }
                else if (colType == ColumnType.Double)
                {
                    DataGridViewColumn objColumn = new DataGridViewTextBoxColumn();
                    objColumn.Name = ColumnName;
                    objColumn.HeaderText = HeaderText;
                    objColumn.Visible = Visible;
                    objColumn.ValueType = typeof(double);
                    p_dataGridView.Columns.Add(objColumn);
                    p_dataGridView.Update();
                }
            }
            catch
            {
                // do nothing
            }
        }

        /// <summary>
        /// Adds the required columns to data grid view
        /// </summary>
        /// <param name="ColumnName">Column Name</param>
        /// <param name="HeaderText">Text to Displsy on the columns header</param>
        /// <param name="Visible">Column visibility</param>
        /// <param name="colType">column type</param>
        /// <param name="p_dataGridView"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddColumnsToDataGridView(string ColumnName, string HeaderText, bool Visible, ColumnType colType, ref DataGridView p_dataGridView)
        {
            // Handles TextBox, Checkbox, Image, DropDownList and Link; for DateTime, Object or
            // Double no branch matches and the method returns without adding a column.
            try
            {
                if (colType == ColumnType.TextBox)
                {
                    DataGridViewColumn objColumn = new DataGridViewTextBoxColumn();
                    objColumn.Name = ColumnName;
                    objColumn.HeaderText = HeaderText;
                    objColumn.Visible = Visible;
                    p_dataGridView.Columns.Add(objColumn);
                    p_dataGridView.Update();
                }
                else if (colType == ColumnType.Checkbox)
                {
                    DataGridViewCheckBoxColumn objColumn = new DataGridViewCheckBoxColumn();
                    objColumn.Name = ColumnName;
                    objColumn.HeaderText = HeaderText;
                    objColumn.Visible = Visible;
                    objColumn.Width = 17;
                    p_dataGridView.Columns.Add(objColumn);
                    p_dataGridView.Update();
                }
                else if (colType == ColumnType.Image)
                {
                    DataGridViewImageColumn objColumn = new DataGridViewImageColumn();
                    objColumn.Name = ColumnName;
                    objColumn.HeaderText = HeaderText;
                    objColumn.Visible = Visible;
                    objColumn.Width = 17;
                    p_dataGridView.Columns.Add(objColumn);
                    p_dataGridView.Update();
                }
                else if (colType == ColumnType.DropDownList)
                {
                    DataGridViewComboBoxColumn objColumn = new DataGridViewComboBoxColumn();
                    objColumn.Name = ColumnName;
                    objColumn.HeaderText = HeaderText;
                    objColumn.Visible = Visible;
                    objColumn.ValueType = typeof(string);
                    // Only this overload styles the combo column, giving it a flat look and the
                    // full combo box cell appearance in place of the default drop-down button
                    // style.
                    objColumn.FlatStyle = FlatStyle.Flat;
                    objColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
                    p_dataGridView.Columns.Add(objColumn);
                    p_dataGridView.Update();
                }
                else if (colType == ColumnType.Link)
                {
                    DataGridViewLinkColumn objColumn = new DataGridViewLinkColumn();
                    objColumn.Name = ColumnName;
                    objColumn.HeaderText = HeaderText;
                    objColumn.Visible = Visible;
                    objColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    p_dataGridView.Columns.Add(objColumn);
                    p_dataGridView.Update();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds image to the columns header on the datagrid
        /// </summary>
        /// <param name="ColumnIndex">column index</param>
        /// <param name="objImage">image to be set</param>
        /// <param name="p_objGridView">Grid View </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddImageToDataGridViewColumnHeader(int ColumnIndex, Image objImage, ref SysFramework.Tools.SysDataGridView.SysPropertyGridView p_objGridView)
        {
            // A ColumnIndex outside the grid's columns makes GetCellDisplayRectangle throw, and
            // the empty catch turns that into a silent no-op.
            try
            {
                // Row index -1 selects the header cell, and cutOverflow true clips the rectangle
                // to its visible part; if the column is scrolled out of view the rectangle is
                // empty and the image lands at (2, 2).
                Rectangle rCurrentCell = p_objGridView.GetCellDisplayRectangle(ColumnIndex, -1, true);
                // Each call adds a new 16 by 16 PictureBox as a child control, so two calls for
                // one column stack two images; nothing here removes earlier ones.
                PictureBox objImgHdrToolType = new PictureBox();
                objImgHdrToolType.Width = 16;
                objImgHdrToolType.Height = 16;
                objImgHdrToolType.Image = objImage;
                objImgHdrToolType.BorderStyle = BorderStyle.None;
                objImgHdrToolType.BackColor = Color.Transparent;
                // The 2-pixel offset places the icon just inside the header's top-left corner; as
                // a fixed child control it keeps this position if the columns are later scrolled
                // or resized.
                objImgHdrToolType.Location = new Point(rCurrentCell.Location.X + 2, rCurrentCell.Location.Y + 2);
                p_objGridView.Controls.Add(objImgHdrToolType);
            }
            catch
            {
            }
        }
        #endregion
        #endregion
    }
}
