using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using log4net;
using MailExaminer.Classes;
using PresentationControls;
using SysFramework.Tools.SysForm;

namespace MailExaminer.Forms
{
    /// <summary>
    /// Frmadd interface for open files.
    /// </summary>
    public partial class AddFile : SysForm
    {
        #region Constants

        /// <summary>
        /// AddFileToGridViewDelegate method to add file in grid view while file is searching.
        /// </summary>
        /// <param name="p_strFilePath">string file path, need to add in grid view to show on UI.</param>
        private delegate void AddFileToGridViewDelegate(string p_strFilePath);

        /// <summary>
        /// NoParamDelegate method to invoke UI functionality.
        /// </summary>
        internal delegate void NoParamDelegate();

        /// <summary>
        /// GetSelectedFilesDetailsDelegate method to invoke UI functionality.
        /// </summary>
        /// <returns>Dictionary item contains file details</returns>
        internal delegate Dictionary<string, BusinessLogic.E01FileDetails> GetSelectedFilesDetailsDelegate();

        /// <summary>
        /// SourceFileDetailsEventHandler method to invoke UI functionality.
        /// </summary>
        /// <param name="p_tabSourceFileDetails">caontains source file details</param>
        internal delegate void SourceFileDetailsEventHandler(DataTable p_tabSourceFileDetails);

        /// <summary>
        /// AddSearchFileToGridView method to add source files in grid.
        /// </summary>
        /// <param name="m_SearchFiles">List of FileInfo.</param>
        private delegate void AddSearchFileToGridView(List<FileInfo> m_SearchFiles);

        /// <summary>
        /// AddSearchFolderToGridView method to add source files in grid.
        /// </summary>
        /// <param name="m_SearchFiles">Dictionary contains file information, based on file path stored it in dictionary to add in UI.</param>
        private delegate void AddSearchFolderToGridView(Dictionary<string, string> m_SearchFiles);

        #endregion Constants

        #region Design

        /// <summary>
        /// OpenBrowseDialog no param method to add source files in grid.
        /// </summary>
        internal delegate void OpenBrowseDialog();

        #endregion Design

        #region Method

        #region Events

        /// <summary>
        /// f_BgwSearchFiles_DoWork method to search source file based on selected options.
        /// </summary>
        /// <param cbName="sender"></param>
        /// <param cbName="e"></param>
        private void f_BgwSearchFiles_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the BackgroundWorker thread. Each checked format gets its own full walk of
            // each selected drive, so checking five formats walks every drive five times.
            // m_IsStopSearch is tested before each format, so a stop request skips the formats not
            // yet started. The walks also test it between folders.
            try
            {
                m_objLogFile.LogInformation("In f_BgwSearchFiles_DoWork Method");

                foreach (string m_SelectedDrive in m_SelectedDrives)
                {
                    // Logging the details
                    m_objLogFile.LogInformation("started search for drive : " + m_SelectedDrive);

                    // Checks cbPST is checked or not, then iterates and searches in that drive for pst type of files
                    if (cbPST.Checked && !m_IsStopSearch)
                    {
                        // Drive names are stored without the trailing backslash, so the root is
                        // rebuilt here. "C:" becomes "C:\", and a name that still ends in a
                        // backslash also becomes "C:\" because Trim removes it first.
                        SearchAndAddInGrid(m_SelectedDrive.Trim('\\') + "\\", ExtensionConstant.PST);
                    }

                    // Checks cbOST is checked or not, then iterates and searches in that drive for ost type of files
                    if (cbOST.Checked && !m_IsStopSearch)
                    {
                        SearchAndAddInGrid(m_SelectedDrive.Trim('\\') + "\\", ExtensionConstant.OST);
                    }

                    // Checks cbOlm is checked or not, then iterates and searches in that drive for olm type of files
                    if (cbOlm.Checked && !m_IsStopSearch)
                    {
                        SearchAndAddInGrid(m_SelectedDrive.Trim('\\') + "\\", ExtensionConstant.OLM);
                    }

                    // Checks cbEDB is checked or not, then iterates and searches in that drive for edb type of files
                    if (cbEDB.Checked && !m_IsStopSearch)
                    {
                        SearchAndAddInGrid(m_SelectedDrive.Trim('\\') + "\\", ExtensionConstant.EDB);
                    }

                    // Checks cbDBX is checked or not, then iterates and searches in that drive for dbx type of files
                    if (cbDBX.Checked && !m_IsStopSearch)
                    {
                        SearchAndAddInGrid(m_SelectedDrive.Trim('\\') + "\\", ExtensionConstant.DBX);
                    }

                    // Checks cbEudora is checked or not, then iterates and searches in that drive for Eudora type of files
                    if (cbEudora.Checked && !m_IsStopSearch)
                    {
                        SearchAndAddInGrid(m_SelectedDrive.Trim('\\') + "\\", ExtensionConstant.Eudora);
                    }

                    // Checks cbMBOX is checked or not, then iterates and searches in that drive for mbox type of files
                    if (cbMBOX.Checked && !m_IsStopSearch)
                    {
                        SearchAndAddInGrid(m_SelectedDrive.Trim('\\') + "\\", ExtensionConstant.MBOX);
                    }

                    // Checks cbBAT is checked or not, then iterates and searches in that drive for bat type of files
                    if (cbBAT.Checked && !m_IsStopSearch)
                    {
                        SearchAndAddInGrid(m_SelectedDrive.Trim('\\') + "\\", ExtensionConstant.BAT);
                    }

                    // Checks cbIncrediMail is checked or not, then iterates and searches in that drive for IncrediMail type of files
                    if (cbIncrediMail.Checked && !m_IsStopSearch)
                    {
                        SearchAndAddInGrid(m_SelectedDrive.Trim('\\') + "\\", ExtensionConstant.IncrediMail);
                    }

                    // Checks cbLotusNotes is checked or not, then iterates and searches in that drive for LotusNotes type of files
                    if (cbLotusNotes.Checked && !m_IsStopSearch)
                    {
                        SearchAndAddInGrid(m_SelectedDrive.Trim('\\') + "\\", ExtensionConstant.NSF);
                    }

                    // Checks cbEML is checked or not, then iterates and searches in that drive for eml type of files
                    if (cbEML.Checked && !m_IsStopSearch)
                    {
                        // EML and MSG use the folder search. A hit is a folder holding at least
                        // one matching file, not each file, since these formats keep one message
                        // per file.
                        SearchFolderAddInGrid(m_SelectedDrive.Trim('\\') + "\\", ExtensionConstant.EML);
                    }

                    // Checks cbMSG is checked or not, then iterates and searches in that drive for msg type of files
                    if (cbMSG.Checked && !m_IsStopSearch)
                    {
                        SearchFolderAddInGrid(m_SelectedDrive.Trim('\\') + "\\", ExtensionConstant.MSG);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception reaching here ends the drive loop, so drives after the failing one
                // are not searched. It is only logged.
                m_objLogFile.LogError(CLASS_NAME, "f_BgwSearchFiles_DoWork", ex);
            }

            // Reached on every exit, including after a logged error.
            m_objLogFile.LogInformation("Out f_BgwSearchFiles_DoWork Method");
        }
        #endregion Events

        #region General

        /// <summary>
        /// GetParticularpatternFolders method to get patterns folders.
        /// </summary>
        /// <param name="p_Pattern">string, Name of the file pattern</param>
        private void GetParticularpatternFolders(string p_Pattern)
        {
            // Walks every drive on the machine, not only the drives chosen in cbAllDrives.
            try
            {
                DriveInfo[] m_objDrives = DriveInfo.GetDrives();

                for (int i = 0; i < m_objDrives.Length; i++)
                {
                    // Each drive has its own try, so one failing drive does not end the loop over
                    // the rest.
                    try
                    {
                        DriveInfo m_objDrive = m_objDrives[i];
                        SearchFolderAddInGrid(m_objDrive.RootDirectory.ToString(), p_Pattern);
                    }
                    catch { }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetParticularpatternFolders", ex);
            }
        }

        /// <summary>
        /// Searches in Folder and Adds in Grid
        /// </summary>
        /// <param name="m_SelectedDrivePath"></param>
        /// <param name="p_SearchPattern"></param>
        private void SearchFolderAddInGrid(string m_SelectedDrivePath, string p_SearchPattern)
        {
            try
            {
                // The whole tree is collected first and handed to the grid in a single call.
                // Folders from a drive therefore appear only once that drive's walk has ended or
                // been stopped.
                Dictionary<string, string> m_Files = new Dictionary<string, string>();
                GetAllFolderFromPath(m_SelectedDrivePath, p_SearchPattern, ref m_Files);
                this.AddSearchFoldersToGridView(m_Files);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SearchFolderAddInGrid", ex);
            }
        }

        /// <summary>
        /// Method to GetAllFolderFromPath
        /// </summary>
        /// <param name="p_DirPath"></param>
        /// <param name="p_searchPattern"></param>
        /// <param name="f_Folders"></param>
        private void GetAllFolderFromPath(string p_DirPath, string p_searchPattern, ref Dictionary<string, string> f_Folders)
        {
            // Records a folder when its own top level holds at least one file matching the
            // pattern, then recurses into each subfolder. The key is the folder path and the value
            // is the file type. The walk is depth-first, and recursion depth equals folder nesting
            // depth.
            try
            {

                // Listing files and listing subfolders each have their own try. A folder whose
                // files cannot be read is still descended into, and the reverse.
                try
                {
                    // If the pattern is a wildcard with a three-letter extension,
                    // Directory.GetFiles also matches longer extensions that begin with those
                    // three letters.
                    string[] m_files = Directory.GetFiles(p_DirPath, p_searchPattern, SearchOption.TopDirectoryOnly);

                    if (m_files.Length > 0)
                    {
                        // The type is looked up from the pattern with its asterisks removed, so
                        // "*.eml" gives ".eml". Dictionary.Add throws on a path already present,
                        // and the catch below only logs it.
                        f_Folders.Add(p_DirPath, m_objBusinessLogic.GetFileType(p_searchPattern.Replace("*", "")));
                    }
                }
                catch
                {
                    m_objLogFile.LogInformation(" Accesss denied to folder path :: " + p_DirPath);
                }

                try
                {
                    string[] m_Folders = Directory.GetDirectories(p_DirPath);

                    if (m_Folders.Length > 0)
                    {
                        for (int i = 0; i < m_Folders.Length; i++)
                        {
                            try
                            {
                                // break ends only this level's loop. Every level tests the flag,
                                // so the whole walk unwinds once stop is set.
                                if (m_IsStopSearch) break;

                                GetAllFolderFromPath(m_Folders[i], p_searchPattern, ref f_Folders);
                            }
                            catch
                            {
                                m_objLogFile.LogInformation(" Accesss denied to folder path :: " + m_Folders[i]);
                            }
                        }
                    }
                }
                catch
                {
                    m_objLogFile.LogInformation(" Accesss denied to folder path :: " + p_DirPath);
                }

            }
            catch (Exception)
            {
                m_objLogFile.LogInformation(" Accesss denied to folder path :: " + p_DirPath);
            }
        }

        /// <summary>
        /// gets all files from path with the specified pattern.
        /// </summary>
        /// <param name="p_DirPath"></param>
        /// <param name="p_searchPattern"></param>
        /// <param name="f_files"></param>
        private void GetAllFileFromPath(string p_DirPath, string p_searchPattern, ref List<FileInfo> f_Files)
        {
            // File counterpart of GetAllFolderFromPath. It appends one FileInfo per matching file,
            // with a folder's own files before those of its subfolders. Every file and folder is
            // logged, so a full drive walk writes many log entries.
            try
            {
                m_objLogFile.LogInformation(" In GetAllFileFromPath " + p_DirPath);
                // Stays null when listing fails, and the null test below relies on that to go
                // straight to the subfolders.
                string[] m_files = null;
                try
                {
                    m_files = Directory.GetFiles(p_DirPath, p_searchPattern, SearchOption.TopDirectoryOnly);
                }
                catch (UnauthorizedAccessException unAuthAccess)
                {
                    m_objLogFile.LogInformation(unAuthAccess.Message);
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogInformation(" Accesss denied to folder path for getFiles :: " + p_DirPath);
                    m_objLogFile.LogInformation(ex.Message);
                }
                
                m_objLogFile.LogInformation(" Path : " + p_DirPath);
                m_objLogFile.LogInformation(" Pattern : " + p_searchPattern);
                
                if (m_files != null && m_files.Length > 0)
                {
                    m_objLogFile.LogInformation(" Files Found : " + m_files.Length);
                    for (int k = 0; k < m_files.Length; k++)
                    {
                        try
                        {
                            m_objLogFile.LogInformation("Processing file " + m_files[k] + " started.");
                            // Tested after the log line, so one "started" entry is written for the
                            // file at which a stop takes effect. Breaking here still lets the
                            // folder listing below run, but its loop tests the flag again before
                            // recursing.
                            if (m_IsStopSearch) break;

                            // FileInfo's constructor can throw for a path it rejects, such as one
                            // that is too long. The per-file try skips only that file.
                            FileInfo m_File = new FileInfo(m_files[k]);
                            f_Files.Add(m_File);

                            m_objLogFile.LogInformation("Processing file " + m_files[k] + " completed.");
                        }
                        catch (UnauthorizedAccessException unAuthAccess)
                        {
                            m_objLogFile.LogInformation(unAuthAccess.Message);
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogInformation(" Accesss denied to File path for GetFiles recursively :: " + m_files[k]);
                            m_objLogFile.LogInformation(ex.Message);
                        }
                    }
                }

                // Same rule as m_files: a failed listing leaves it null, and no recursion happens
                // from this folder.
                string[] m_Folders = null;
                try
                {
                    m_Folders = Directory.GetDirectories(p_DirPath, "*", SearchOption.TopDirectoryOnly);
                }
                catch (UnauthorizedAccessException unAuthAccess)
                {
                    m_objLogFile.LogInformation(unAuthAccess.Message);
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogInformation(" Accesss denied to folder path for GetDirectories :: " + p_DirPath);
                    m_objLogFile.LogInformation(ex.Message);
                }

                m_objLogFile.LogInformation(" Folder Path : " + p_DirPath);
                if (m_Folders != null && m_Folders.Length > 0)
                {
                    m_objLogFile.LogInformation(" Folders Found : " + m_Folders.Length);
                    for (int k = 0; k < m_Folders.Length; k++)
                    {
                        m_objLogFile.LogInformation("Processing Folder " + m_Folders[k] + " started.");
                        try
                        {
                            if (m_IsStopSearch) break;

                            GetAllFileFromPath(m_Folders[k], p_searchPattern, ref f_Files);
                            m_objLogFile.LogInformation("Processing Folder " + m_Folders[k] + " completed.");

                        }
                        catch (UnauthorizedAccessException unAuthAccess)
                        {
                            m_objLogFile.LogInformation(unAuthAccess.Message);
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogInformation(" Accesss denied to File path  for GetDirectories recursively:: " + m_Folders[k]);
                            m_objLogFile.LogInformation(ex.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogInformation(" Accesss denied to folder path :: " + p_DirPath);
                m_objLogFile.LogInformation(ex.Message);
            }
            m_objLogFile.LogInformation(" Out GetAllFileFromPath" + p_DirPath);
        }
        #endregion General

        #region UI events

        /// <summary>
        /// dgvSearchFiles_Click event to handle when grid show some messages.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvSearchFiles_Click(Object sender, EventArgs e)
        {
            // Toggles the check box in column 0 of the clicked row. Click carries MouseEventArgs
            // only for mouse clicks, and other activations are ignored.
            try
            {
                // cast the sender back to MouseEventArgs to get the X,Y points:
                if (e is MouseEventArgs)
                {
                    MouseEventArgs m = (MouseEventArgs)e;
                    // HitTest gives -1 for the header row and for points outside any row, which
                    // Row >= 0 below rejects.
                    int Row = ((DataGridView)sender).HitTest(m.X, m.Y).RowIndex;
                    int Col = ((DataGridView)sender).HitTest(m.X, m.Y).ColumnIndex;

                    // To check if Check box have been clicked.

                    if (this.dgvSearchFiles.CurrentCell != null && Col == 0 && Row >= 0)
                    {
                        // The hit test only decides whether to act. The cell toggled is
                        // CurrentCell. A null cell value makes the Boolean cast throw, and that is
                        // only logged.
                        if ((Boolean)this.dgvSearchFiles[this.dgvSearchFiles.CurrentCell.ColumnIndex, this.dgvSearchFiles.CurrentCell.RowIndex].Value)
                        {
                            this.dgvSearchFiles[this.dgvSearchFiles.CurrentCell.ColumnIndex, this.dgvSearchFiles.CurrentCell.RowIndex].Value = false;
                        }
                        else
                        {
                            this.dgvSearchFiles[this.dgvSearchFiles.CurrentCell.ColumnIndex, this.dgvSearchFiles.CurrentCell.RowIndex].Value = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "dgvSearchFiles_Click", ex);
            }
        }

        /// <summary>
        /// GetCheckCount to get check count for check box drives.
        /// </summary>
        /// <returns>int checkeditems count</returns>
        private int GetCheckCount()
        {
            // Counts every checked item, including "All" at index 0 and item 1. The arithmetic in
            // cbAllDrives_CheckBoxCheckedChanged depends on that. Returns the count so far if
            // enumeration fails.
            int m_iChkCount = 0;

            try
            {
                foreach (CheckBoxComboBoxItem item in this.cbAllDrives.CheckBoxItems)
                {
                    if (item.CheckState == CheckState.Checked)
                    {
                        m_iChkCount++;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetCheckCount", ex);
            }

            return m_iChkCount;
        }

        /// <summary>
        /// tbPageFind_Click event to load the drives on click event ni form AddFile.cs.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbPageFind_Click(object sender, EventArgs e)
        {
            try
            {
                // Drives are listed only on the first visit. Later visits keep that list, so
                // drives attached afterwards do not appear.
                if (cbAllDrives.Items.Count == 0)
                {
                    CheckBoxProperties m_CheckBoxProperties = new CheckBoxProperties();
                    m_CheckBoxProperties.AutoSize = true;
                    m_CheckBoxProperties.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
                    m_CheckBoxProperties.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                    m_CheckBoxProperties.ForeColor = System.Drawing.SystemColors.ControlText;
                    m_CheckBoxProperties.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                    this.cbAllDrives.CheckBoxProperties = m_CheckBoxProperties;
                    cbAllDrives.Items.Clear();
                    // Index 0 is "All", and drives follow from index 1 in the order
                    // DriveInfo.GetDrives returns them.
                    cbAllDrives.Items.Add("All");
                    DriveInfo[] m_objDrives = DriveInfo.GetDrives();
                    for (int i = 0; i < m_objDrives.Length; i++)
                    {
                        try
                        {
                            string m_strDriveName = m_objDrives[i].RootDirectory.ToString();
                            // A root such as "C:\" is stored as "C:", and DoWork adds the
                            // backslash back.
                            cbAllDrives.Items.Add(m_strDriveName.TrimEnd('\\'));
                            // Only the drive at item 1 goes into m_SelectedDrives, matching the
                            // item shown checked.
                            // With no drives, indexing item 1 below throws and is only logged.
                            if (cbAllDrives.Items.Count == 2)
                                this.m_SelectedDrives.Add(m_strDriveName.TrimEnd('\\'));
                        }
                        catch { }
                    }
                    (this.cbAllDrives.CheckBoxItems[1]).Checked = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "tbPageFind_Click", ex);
            }
        }

        /// <summary>
        /// tbPageFind_Enter event to load the drives when the page is entered.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbPageFind_Enter(object sender, EventArgs e)
        {
            // Reuses the click handler with null arguments, which it never reads.
            tbPageFind_Click(null, null);
        }

        /// <summary>
        /// To Handle CheckBox Change
        /// </summary>
        /// <param name="sender">CheckBoxComboBoxItem sender</param>
        /// <param name="e">EventArgs e</param>
        private void cbAllDrives_CheckBoxCheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (sender is CheckBoxComboBoxItem)
                {
                    CheckBoxComboBoxItem m_CheckBox = (sender as CheckBoxComboBoxItem);
                    // "All" is matched by its text. The item at index 0 never changes
                    // m_SelectedDrives in this handler.
                    if (m_CheckBox.Text == "All")
                    {
                        CheckAllItems(m_CheckBox.Checked);
                    }
                    else if (cbAllDrives.CheckBoxItems.Contains(m_CheckBox))
                    {
                        int i = cbAllDrives.CheckBoxItems.IndexOf(m_CheckBox);
                        // Ignore All Checkbox
                        if (i == 0)
                        {
                            return;
                        }

                        // When Any Other Drives find in Dropdown, On Check Add or Remove Item

                        if (m_CheckBox.Checked == true)
                        {
                            // The Contains guards keep each drive in the list at most once, so a
                            // repeated event does not add it twice.
                            if (!m_SelectedDrives.Contains(m_CheckBox.Text))
                                m_SelectedDrives.Add(m_CheckBox.Text);
                        }
                        else
                        {
                            if (m_SelectedDrives.Contains(m_CheckBox.Text))
                                m_SelectedDrives.Remove(m_CheckBox.Text);
                        }

                        // Switching for Selectall, some and unselectall event

                        if (i > 1 && i <= cbAllDrives.CheckBoxItems.Count)
                        {
                            // Keeps item 1 in step with the other items. With four drives there
                            // are five items, so item 1 is checked once three items are checked,
                            // for example items 2 to 4. Since && binds tighter than ||, item 1 is
                            // unchecked when it is the only checked item apart from "All".
                            int m_ChkCount = GetCheckCount();
                            if (cbAllDrives.CheckBoxItems[1].CheckState == CheckState.Unchecked && m_ChkCount + 2 == cbAllDrives.Items.Count)
                            {
                                cbAllDrives.CheckBoxItems[1].CheckState = CheckState.Checked;
                            }
                            else if (cbAllDrives.CheckBoxItems[1].CheckState == CheckState.Checked
                                && (m_ChkCount == 2 && cbAllDrives.CheckBoxItems[0].CheckState == CheckState.Checked
                                || m_ChkCount == 1 && cbAllDrives.CheckBoxItems[0].CheckState == CheckState.Unchecked))
                            {
                                cbAllDrives.CheckBoxItems[1].CheckState = CheckState.Unchecked;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "cbAllDrives_CheckBoxCheckedChanged", ex);
            }
        }

        /// <summary>
        /// CheckAllItems to check all items.
        /// </summary>
        /// <param name="p_IsCheck">bool ischecked</param>
        private void CheckAllItems(bool p_IsCheck)
        {
            try
            {
                // Item 1 is set along with the rest; its drive is added to or removed from
                // m_SelectedDrives by cbAllDrives_CheckBoxCheckedChanged, which setting Checked
                // raises, and items from index 2 also here. The Contains guards keep the list free
                // of duplicates.
                CheckBoxComboBoxItem m_ChkSome = cbAllDrives.CheckBoxItems[1];
                m_ChkSome.Checked = p_IsCheck;
                for (int i = 2; i < cbAllDrives.CheckBoxItems.Count; i++)
                {
                    CheckBoxComboBoxItem m_CheckBox = cbAllDrives.CheckBoxItems[i];
                    m_CheckBox.Checked = p_IsCheck;
                    // Add items to List ,when One checked
                    if (p_IsCheck == true)
                    {
                        if (!m_SelectedDrives.Contains(m_CheckBox.Text))
                            m_SelectedDrives.Add(m_CheckBox.Text);
                    }
                    else
                    {
                        // Remove items to List ,when One unchecked
                        if (m_SelectedDrives.Contains(m_CheckBox.Text))
                            m_SelectedDrives.Remove(m_CheckBox.Text);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CheckAllItems", ex);
            }
        }

        /// <summary>
        /// cbAllDrives_Click event to get selected drive.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbAllDrives_Click(object sender, EventArgs e)
        {
            cbAllDrives.Focus();
        }

        /// <summary>
        /// AddFile_FormClosing event to handle UI form close event.
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">FormClosingEventArgs e</param>
        private void AddFile_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close whose reason is reported as None is cancelled. User, owner and system
            // closes proceed.
            if (e.CloseReason == CloseReason.None)
            {
                e.Cancel = true;
            }
        }
        #endregion UI events

        #endregion Method
    }

}
