/*
 * A Windows Forms control that lists duplicate mails in a virtual-mode grid and reports which mail
 * the user picks. The constructor builds the grid's columns and header text, then keeps the
 * BusinessLogic used for lookups. AddMailsToDataGridView binds a DataTable, then raises
 * eOnMailClicked for the selected row. A cell click raises the same event, with the reader ID
 * looked up from a hidden hash column. Clicking the occurrence link opens a modal dialog listing
 * every stored entry that shares the row's MD5. Methods that touch the grid re-run themselves on
 * the UI thread when called from another thread, and exceptions are logged rather than rethrown.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using Logger;
using MailExaminer.Classes;
using MailExaminer.Properties;
using MailExaminer.Forms;
using DevComponents.DotNetBar.Controls;
using SysFramework.Tools.SysDataGridView;
namespace MailExaminer.UserControls
{
    /// <summary>
    /// Load Duplicate/Irrelevant Mails in to DataGridview
    /// </summary>
    public partial class DuplicateMailList : UserControl
    {
        /// <summary>
        /// Passed to every LogError call so log entries name this class.
        /// </summary>
        const string CLASS_NAME = "DuplicateMailList";
        /// <summary>
        /// Static, so one logger serves all instances of the control.
        /// </summary>
        private static ExceptionLogger m_objLogFile = new ExceptionLogger(CLASS_NAME);
        /// <summary>
        /// Resolves reader GUIDs and MD5 entries; it stays null until the constructor assigns it
        /// after Init.
        /// </summary>
        private BusinessLogic m_objBusinessLog;
        /// <summary>
        /// ClearRowsOfDataGrid
        /// </summary>
        internal delegate void ClearRowsOfDataGrid();

        /// <summary>
        /// Matches the RowsAdded handler so that handler can pass itself to Invoke.
        /// </summary>
        private delegate void DataGridViewRowAdded(object sender, DataGridViewRowsAddedEventArgs e);

        //DataGridView Events and Delegate
        internal delegate void LoadGridView(DataTable MailDT);
        /// <summary>
        /// The mail ID comes from the hidden complete-mail-ID column, and the reader ID is resolved
        /// through BusinessLogic.
        /// </summary>
        internal delegate void OnDupMailCellClicked(string MailID,string ReaderID);
        /// <summary>
        /// Raised on a row click and after each load; subscribers receive both IDs.
        /// </summary>
        internal event OnDupMailCellClicked eOnMailClicked;
        /// <summary>
        /// Constcutor to fill Duplicate mail grid view
        /// </summary>
        public DuplicateMailList(BusinessLogic p_objBusinessLogic)
        {
           
            const string METHOD_NAME = "DuplicateMailList";
            try
            {
                // Must run first, because Init adds columns to the grid that InitializeComponent
                // creates.
                InitializeComponent();
                Init();
                m_objBusinessLog = p_objBusinessLogic;
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);
            }
        }

        /// <summary>
        /// Clears the default image of the attachment column
        /// when rows are added to the dataGridview
        /// </summary>
        private void sysDGVDupMails_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            const string METHOD_NAME = "sysDGVDupMails_RowsAdded";
            try
            {
                // Invoke blocks until the UI thread has run the handler with the same arguments.
                if (this.InvokeRequired)
                {
                    this.Invoke(new DataGridViewRowAdded(sysDGVDupMails_RowsAdded), new object[] { sender, e });
                }
                else
                {
                    // A missing column gives null and skips the step. A column that is not an
                    // image column makes the cast throw, and the error is logged.
                    if (((DataGridViewImageColumn)sysDGVDupMails.Columns[Mail_DataStore.MailsDTCols.ATTACHMENT]) != null)
                    {
                        ((DataGridViewImageColumn)sysDGVDupMails.Columns[Mail_DataStore.MailsDTCols.ATTACHMENT]).DefaultCellStyle.NullValue = null;
                    }
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);
            }
        }


        /// <summary>
        /// fire event to show the mail details on click of duplicate mail grid view
        /// </summary>
        void sysDGVDupMails_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            const string METHOD_NAME = "sysDGVDupMails_CellClick";

            string strMailID = string.Empty;
            string strReaderID = string.Empty;
            string strFilePath = string.Empty;
            
            try
            {
                
                // Clicks on the column header report row index -1, and those carry no mail.
                if (e.RowIndex < 0)
                {
                    return;
                }
                if (sysDGVDupMails != null && sysDGVDupMails.Rows.Count > 0) 
                {
                  
                        // Both values come from hidden columns that exist only to carry data for
                        // this lookup.
                        strMailID=Convert.ToString(sysDGVDupMails[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID,e.RowIndex].Value);
                        strFilePath=Convert.ToString (sysDGVDupMails[Mail_DataStore.MailsDTCols.READER_MD5,e.RowIndex].Value);
                        // The reader hash stored in the row is turned into the reader's GUID
                        // before the event is raised.
                        strReaderID = m_objBusinessLog.GetReaderGUID_FileMd5(strFilePath);
                        // With no subscribers the lookup still runs, but nothing is raised.
                        if (eOnMailClicked != null)
                        {
                            eOnMailClicked(strMailID, strReaderID);
                        }
                        
                    
                    
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);
            }
        }

        /// <summary>
        /// Show the linked mail details on click of the occurrence link cell
        /// </summary>
        void sysDGVDupMails_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            const string METHOD_NAME = "sysDGVDupMails_CellContentClick";
            try
            {
                // Index 10 is OCCURRENCE's position if each AddColumnsToDataGridView call appends
                // one column in call order, with the attachment column at 0.
                if (e.RowIndex >= 0 && e.ColumnIndex == 10)
                {
                    LoadLinkClickMailDetails(sysDGVDupMails.Rows[e.RowIndex]);
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);
            }
        }
        /// <summary>
        /// functional call to initiate all the methods of this class 
        /// </summary>
        void Init()
        {
            const string METHOD_NAME = "Init";
            try
            {
                
                // Columns must exist before ChangeLanguage, because that method finds them by name
                // and sets their header text.
                AddColumnsToDuplicateMailDGV();
                ChangeLanguage();
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);
            }
        }
        /// <summary>
        /// Reapplies the display names to the visible text columns. The attachment column and the
        /// two hidden ID columns keep their headers.
        /// </summary>
        internal void ChangeLanguage()
        {
            const string METHOD_NAME = "ChangeLanguage";
            try
            {
                sysDGVDupMails.Columns[Mail_DataStore.MailsDTCols.SUBJECT].HeaderText = Column_Display.MailsGridColDispNames.SUBJECT;
                sysDGVDupMails.Columns[Mail_DataStore.MailsDTCols.FROM].HeaderText = Column_Display.MailsGridColDispNames.FROM;
                sysDGVDupMails.Columns[Mail_DataStore.MailsDTCols.TO].HeaderText = Column_Display.MailsGridColDispNames.TO;
                sysDGVDupMails.Columns[Mail_DataStore.MailsDTCols.SENT].HeaderText = Column_Display.MailsGridColDispNames.SENT;
                sysDGVDupMails.Columns[Mail_DataStore.MailsDTCols.RECEIVED].HeaderText = Column_Display.MailsGridColDispNames.RECEIVED;
                sysDGVDupMails.Columns[Mail_DataStore.MailsDTCols.SIZE].HeaderText = Column_Display.MailsGridColDispNames.SIZE;
                sysDGVDupMails.Columns[Mail_DataStore.MailsDTCols.MD5].HeaderText = Column_Display.MailsGridColDispNames.MD5;
                sysDGVDupMails.Columns[Mail_DataStore.MailsDTCols.OCCURRENCE].HeaderText = Column_Display.MailsGridColDispNames.OCCURRENCE;
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);
            }
        }

        /// <summary>
        /// Function to add columns to sysDGVDupMails
        /// </summary>
        void AddColumnsToDuplicateMailDGV()
        {
            try
            {
                ClearGridViewRows();
                // The attachment column gets an empty header because it shows an image header
                // instead.
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.ATTACHMENT, "", true, Mail_DataStore.ColumnType.Image, ref sysDGVDupMails);
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.SUBJECT, Column_Display.MailsGridColDispNames.SUBJECT, true, Mail_DataStore.ColumnType.TextBox, ref sysDGVDupMails);
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.FROM, Column_Display.MailsGridColDispNames.FROM, true, Mail_DataStore.ColumnType.TextBox, ref sysDGVDupMails);
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.TO, Column_Display.MailsGridColDispNames.TO, true, Mail_DataStore.ColumnType.TextBox, ref sysDGVDupMails);
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.SENT, Column_Display.MailsGridColDispNames.SENT, true, Mail_DataStore.ColumnType.TextBox, ref sysDGVDupMails);
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.RECEIVED, Column_Display.MailsGridColDispNames.RECEIVED, true, Mail_DataStore.ColumnType.TextBox, ref sysDGVDupMails);
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.SIZE, Column_Display.MailsGridColDispNames.SIZE, true, Mail_DataStore.ColumnType.TextBox, ref sysDGVDupMails);

              
                // The MD5 column is always added, so LoadLinkClickMailDetails can read its cell.
                // It is visible only when MD5 calculation is enabled.
                if (MessageClass.CalculateMd5Value)
                    Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.MD5, Column_Display.MailsGridColDispNames.MD5, true, Mail_DataStore.ColumnType.TextBox, ref sysDGVDupMails);
                else
                    Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.MD5, Column_Display.MailsGridColDispNames.MD5, false, Mail_DataStore.ColumnType.TextBox, ref sysDGVDupMails);

                // The complete mail ID and reader hash columns are hidden and exist only to carry
                // values for the click handlers.
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID, "", false, Mail_DataStore.ColumnType.TextBox, ref sysDGVDupMails);
                // Holds the hash that GetReaderGUID_FileMd5 maps back to a reader GUID.
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.READER_MD5, "", false, Mail_DataStore.ColumnType.TextBox, ref sysDGVDupMails);
                // A link column, so clicks on its text reach CellContentClick and open the
                // occurrence dialog.
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.OCCURRENCE, Column_Display.MailsGridColDispNames.OCCURRENCE, true, Mail_DataStore.ColumnType.Link, ref sysDGVDupMails);

                // Read and deleted state is not tracked for this list.
                sysDGVDupMails.IsMainTainUnReadProperty = false;
                sysDGVDupMails.IsMainTainDeletedProperty = false;
                // The attachment column is pinned narrow because it only shows an icon.
                sysDGVDupMails.Columns[Mail_DataStore.MailsDTCols.ATTACHMENT].Resizable = DataGridViewTriState.False;
                sysDGVDupMails.Columns[Mail_DataStore.MailsDTCols.ATTACHMENT].Width = 12;
                sysDGVDupMails.Columns[Mail_DataStore.MailsDTCols.OCCURRENCE].Resizable = DataGridViewTriState.False;
                sysDGVDupMails.Columns[Mail_DataStore.MailsDTCols.OCCURRENCE].Width = 60;
                // Index 0 is the attachment column, the first one added above.
                Mail_DataStore.AddImageToDataGridViewColumnHeader(0, Resources.Attachment, ref sysDGVDupMails);
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddColumnsToDuplicateMailDGV", objException);
            }
        }
        /// <summary>
        /// Method to clear grid
        /// </summary>
        internal void ClearGridViewRows()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // Re-invokes itself on the UI thread and waits for it to finish.
                    this.Invoke(new ClearRowsOfDataGrid(ClearGridViewRows));
                }
                else
                {
                    // Clear is called only when rows exist.
                    if (sysDGVDupMails.Rows.Count > 0)
                        sysDGVDupMails.Rows.Clear();
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "ClearGridViewRows", objException);
            }
        }

        /// <summary>
        /// Method to show MailDT on sysDGVDupMails
        /// </summary>     
        /// <param name="p_objDT"> Table of duplicate mails to be loaded</param>
        internal void AddMailsToDataGridView(DataTable p_objDT)
        {
            
            const string METHOD_NAME = "btnAddFile_Click";
            string strFilePath = string.Empty;
            string strMailID = string.Empty;
            string strReaderID = string.Empty;
            
            try
            {
                // Checks the grid's thread affinity and marshals the whole load, including the
                // event, onto the UI thread.
                if (sysDGVDupMails.InvokeRequired)
                { 
                    sysDGVDupMails.Invoke(new LoadGridView(AddMailsToDataGridView), new object[] { p_objDT });
                }
                else
                {
                        // The table becomes the grid's virtual data source. UpdateSysGridView then
                        // refreshes the rows shown.
                        sysDGVDupMails.SetVirtualDataSource(p_objDT);
                        sysDGVDupMails.UpdateSysGridView();
                        if ( sysDGVDupMails.Rows.Count > 0)
                        {
                            // If no row is selected after the refresh, this throws and the error
                            // is logged, so no event is raised.
                            DataGridViewRow objDGVRow = sysDGVDupMails.SelectedRows[0];
                            strMailID = Convert.ToString(objDGVRow.Cells[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID].Value);
                            strFilePath = Convert.ToString(objDGVRow.Cells[Mail_DataStore.MailsDTCols.READER_MD5].Value);
                            strReaderID = m_objBusinessLog.GetReaderGUID_FileMd5(strFilePath);
                            if (eOnMailClicked != null)
                            {
                                // Raising the event right after loading lets subscribers show the
                                // selected mail without waiting for a click.
                                eOnMailClicked(strMailID,strReaderID);
                            }
                        }
                    
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);
            }
            finally
            {
               // Nulled whether the load succeeded or failed.
               strFilePath = null;
                strMailID = null;
                strReaderID = null;
            }
        }

        /// <summary>
        /// Method to show all occurrences of the clicked mail in a dialog
        /// </summary>
        /// <param name="p_objdgvRow"> Row of the clicked duplicate mail</param>
        internal void LoadLinkClickMailDetails(DataGridViewRow p_objdgvRow)
        {
            const string METHOD_NAME = "LoadLinkClickMailDetails";
            string strSubject = string.Empty;
            string strMD5 = string.Empty;
            DataTable objGivenMD5=null;
            DataTable ViewDuplicate = null;
            DataRow drDuplicate = null;
            // Created before the try block, so each call builds a new dialog even if the lookup
            // later fails.
            ViewDupMailDetails objViewDuplicatemail = new ViewDupMailDetails(m_objBusinessLog);
            try
            {
                // A null MD5 cell throws here. The error is logged and no dialog opens.
                strMD5 = p_objdgvRow.Cells[Mail_DataStore.MailsDTCols.MD5].Value.ToString();
                // Limited to entries of the current case, so the same MD5 from other cases is not
                // listed.
                objGivenMD5 = m_objBusinessLog.GetGivenMD5EntriesFromDB(strMD5, MessageClass.i_CurrentCaseID);
                // An empty table with the dialog's schema, filled one row per database entry
                // below.
                ViewDuplicate = DataStore.GetEmpty_ViewDupMailDT();
                foreach(DataRow dr in objGivenMD5.Rows)
                {
                    // A per-row try means a row with a missing source column is logged and
                    // skipped, while the rest still load.
                    try
                    {
                        drDuplicate = ViewDuplicate.NewRow();
                        drDuplicate["MD5"] = dr["MD5Text"];
                        drDuplicate["FilePath"] = dr["FilePath"];
                        drDuplicate["FolderPath"] = dr["FolderPath"];
                        // FolderName takes the same FolderPath source value as FolderPath.
                        drDuplicate["FolderName"] = dr["FolderPath"];
                        ViewDuplicate.Rows.Add(drDuplicate);
                    }
                    catch (Exception objException)
                    {
                        m_objLogFile.LogError(CLASS_NAME, METHOD_NAME + "[For Loop]", objException);
                    }
                }
                strSubject = p_objdgvRow.Cells[Mail_DataStore.MailsDTCols.SUBJECT].Value.ToString();
                objViewDuplicatemail.AssignValues(strSubject,ViewDuplicate);
                // Modal: the click handler waits here until the dialog closes.
                objViewDuplicatemail.ShowDialog();

            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);
            }
            finally
            {
               // Releases references whether or not the dialog was shown.
               strSubject = null;
               strMD5 = null;
               objGivenMD5 = null;
               ViewDuplicate = null;
               drDuplicate = null;
               objViewDuplicatemail = null;
            }
        }
    }
}
