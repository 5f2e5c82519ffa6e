/*
 * Provides case-level services for the window and lists, built on the engine in m_objManager and
 * the static MessageClass settings. A case's folder comes from its CaseInfo row, with
 * str_AppDestinationPath as the fallback. That same folder holds the binary files that keep the UI
 * lookup tables, the tree's open source files and the items ticked for export. Exports run on
 * background threads through RunExport, after their selections and the current case and context
 * are read on the calling thread. Attachment counts query the engine once per source or category,
 * and review mails go out through SmtpClient using MessageClass.MailSetting.
 */
namespace MailExaminer.Classes
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data;
    using System.IO;
    using System.Net;
    using System.Net.Mail;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Threading;
    using System.Windows.Forms;
    using MailXaminerCommonUtility;
    using TORTEZA.PrinoVex.MailExaminer.StorageFramework;

    /// <summary>
    /// The BusinessLogic methods the window and the lists call that no part holds: case paths, the saved UI state of
    /// a case, export hand-offs to the engine, attachment counts, and the review mail.
    /// </summary>
    public partial class BusinessLogic
    {
        /// <summary>
        /// File names inside the case folder. CaseFile joins each one to str_AppDestinationPath, so
        /// changing the destination before a save or load changes which case's files are read or
        /// replaced.
        /// </summary>
        private const string UI_DATA_FILE_NAME = "UIData.dat";
        private const string OPEN_FILES_FILE_NAME = "OpenFiles.dat";
        private const string CHECKED_NODES_FILE_NAME = "CheckedNodes.dat";

        #region Case paths

        /// <summary>Records of one table of the given source (or of the master/case database when p_strReaderMD5 is empty).</summary>
        internal DataSet GetFilteredDS(string p_strReaderMD5, string p_iCaseId, TableType p_objType, Filter[] p_objFilter)
        {
            // Stays null when the engine throws, so callers check for null as well as for empty
            // tables before indexing.
            DataSet dsResult = null;
            try
            {
                dsResult = m_objManager.GetFilteredDS(p_strReaderMD5, p_iCaseId, p_objType, p_objFilter);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetFilteredDS", ex);
            }
            return dsResult;
        }

        /// <summary>The folder of the case (its CaseDirectoryPath record); the current destination path when none is recorded.</summary>
        internal string GetCurrentCaseAppDeatPath(string p_strCaseID)
        {
            string strPath = MessageClass.str_AppDestinationPath;
            try
            {
                // Empty reader and case IDs address the master/case database. If the case ID
                // matches more than one row, the first row is used.
                DataSet dsCase = GetFilteredDS(string.Empty, string.Empty, TableType.CaseInfo, new Filter[] { new Filter("CaseID", Operator.EqualTo, p_strCaseID) });
                // Every guard falls back to the current destination: no table, no row or no
                // CaseDirectoryPath column leaves strPath unchanged.
                if (dsCase != null && dsCase.Tables.Count > 0 && dsCase.Tables[0].Rows.Count > 0 && dsCase.Tables[0].Columns.Contains("CaseDirectoryPath"))
                {
                    // Convert.ToString turns a DBNull cell into an empty string, which the next
                    // check treats as no recorded folder. A case stored without a path therefore
                    // reports str_AppDestinationPath.
                    string strCasePath = Convert.ToString(dsCase.Tables[0].Rows[0]["CaseDirectoryPath"]);
                    if (!string.IsNullOrEmpty(strCasePath))
                    {
                        strPath = strCasePath;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetCurrentCaseAppDeatPath", ex);
            }
            return strPath;
        }

        /// <summary>
        /// Creates the case's working folders under the case folder (str_AppDestinationPath) and points the preview
        /// path at the case's own Preview folder.
        /// </summary>
        internal void CreateAppStoragePathAccordingToCase(bool p_blOpenCase)
        {
            try
            {
                // With no case folder set, nothing is created and the preview path keeps its old
                // value.
                if (string.IsNullOrEmpty(MessageClass.str_AppDestinationPath))
                {
                    return;
                }
                if (!Directory.Exists(MessageClass.str_AppDestinationPath))
                {
                    // CreateDirectory also makes any missing parent folders, so a case folder
                    // several levels deep is built in one call.
                    Directory.CreateDirectory(MessageClass.str_AppDestinationPath);
                }
                string strPreviewPath = Path.Combine(MessageClass.str_AppDestinationPath, "Preview");
                if (!Directory.Exists(strPreviewPath))
                {
                    Directory.CreateDirectory(strPreviewPath);
                }
                // Assigned only after both folders exist. If either CreateDirectory throws, the
                // previous preview path stays and the failure is only logged.
                MessageClass.str_AppFilePreviewPath = strPreviewPath;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateAppStoragePathAccordingToCase", ex);
            }
        }

        /// <summary>The mail's folder path prefixed with the source file it was read from.</summary>
        internal string GetCompleteMailPath(string p_strSourceFilePath, string p_strFolderPath)
        {
            // With no source file, the folder path is returned exactly as given.
            if (string.IsNullOrEmpty(p_strSourceFilePath))
            {
                return p_strFolderPath;
            }
            // The backslashes at the join are trimmed so exactly one separates the parts. Source
            // "C:\Cases\box.dat\" and folder "\Inbox\Sub" give "C:\Cases\box.dat\Inbox\Sub".
            return p_strSourceFilePath.TrimEnd('\\') + "\\" + Convert.ToString(p_strFolderPath).TrimStart('\\');
        }

        /// <summary>The scan type recorded for a reader (source file), empty when unknown.</summary>
        internal string GetScanTypeFromReaderID(string p_strReaderID)
        {
            string strScanType;
            // The null-key check is needed because Dictionary.TryGetValue throws on a null key. A
            // missing table or an unknown reader gives an empty string, not null.
            if (m_dictReaderIDAndScanType != null && p_strReaderID != null && m_dictReaderIDAndScanType.TryGetValue(p_strReaderID, out strScanType))
            {
                return strScanType;
            }
            return string.Empty;
        }

        #endregion

        #region UI state of a case

        /// <summary>
        /// With no destination set, the name is combined with an empty string. That gives a bare
        /// file name, which resolves against the process's current directory.
        /// </summary>
        private string CaseFile(string p_strFileName)
        {
            return Path.Combine(MessageClass.str_AppDestinationPath ?? string.Empty, p_strFileName);
        }

        private void SerializeToCaseFile(string p_strFileName, object p_objGraph)
        {
            // FileMode.Create replaces any earlier file whole. Errors are not caught here; they
            // propagate to the calling method's catch, which logs them.
            using (FileStream objStream = new FileStream(CaseFile(p_strFileName), FileMode.Create, FileAccess.Write))
            {
                new BinaryFormatter().Serialize(objStream, p_objGraph);
            }
        }

        private object DeserializeFromCaseFile(string p_strFileName)
        {
            string strPath = CaseFile(p_strFileName);
            // A missing file returns null, which the loaders read as nothing saved, so they keep
            // their current values.
            if (!File.Exists(strPath))
            {
                return null;
            }
            using (FileStream objStream = new FileStream(strPath, FileMode.Open, FileAccess.Read))
            {
                return new BinaryFormatter().Deserialize(objStream);
            }
        }

        /// <summary>Saves the case's lookup tables (reader scan types, reader tabs) in the case folder.</summary>
        internal void SerializeUIDataStructures()
        {
            try
            {
                // The two tables are saved in a fixed order, scan types first and tabs second, and
                // DeSerializeUIDataStructures reads them back by the same positions. Null tables
                // are written as empty ones, so the array always has two entries.
                object[] arrGraph = new object[] { m_dictReaderIDAndScanType ?? new Dictionary<string, string>(), m_dictReaderToTabMap ?? new Dictionary<string, string>() };
                SerializeToCaseFile(UI_DATA_FILE_NAME, arrGraph);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SerializeUIDataStructures", ex);
            }
        }

        /// <summary>Reads back what SerializeUIDataStructures saved for the case being opened.</summary>
        internal void DeSerializeUIDataStructures()
        {
            try
            {
                object[] arrGraph = DeserializeFromCaseFile(UI_DATA_FILE_NAME) as object[];
                // Any other shape, including a missing file, leaves both dictionaries as they
                // were. An entry that is not a string dictionary is replaced by an empty one.
                if (arrGraph != null && arrGraph.Length == 2)
                {
                    m_dictReaderIDAndScanType = arrGraph[0] as Dictionary<string, string> ?? new Dictionary<string, string>();
                    m_dictReaderToTabMap = arrGraph[1] as Dictionary<string, string> ?? new Dictionary<string, string>();
                }
                // This runs inside the same try as the UI data. If reading UIData.dat throws, this
                // step is skipped and the open-files list keeps its previous contents.
                List<string> lstOpenFiles = DeserializeFromCaseFile(OPEN_FILES_FILE_NAME) as List<string>;
                if (lstOpenFiles != null)
                {
                    OpenFilesInTreeView = lstOpenFiles;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "DeSerializeUIDataStructures", ex);
            }
        }

        /// <summary>Saves the list of source files shown in the tree.</summary>
        internal void SaveUIDataStructuresList()
        {
            try
            {
                // Unlike the checked-items save, this writes even when no case folder is set;
                // CaseFile then gives a path in the current directory.
                SerializeToCaseFile(OPEN_FILES_FILE_NAME, OpenFilesInTreeView ?? new List<string>());
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SaveUIDataStructuresList", ex);
            }
        }

        /// <summary>Saves the items ticked for export (mails and attachments) in the case folder.</summary>
        internal void SerializeCheckedTreeNodesList()
        {
            try
            {
                // The save is skipped entirely when the case folder is unset or missing, so these
                // selections are never written outside a case folder.
                if (string.IsNullOrEmpty(MessageClass.str_AppDestinationPath) || !Directory.Exists(MessageClass.str_AppDestinationPath))
                {
                    return;
                }
                // Only the main tree's ticked mails and the ticked attachments go into this file.
                // Evidence, search and single-item selections are not saved.
                object[] arrGraph = new object[] { m_dicExpMails ?? new Dictionary<string, ExportValue>(), m_arrLstSelectedAttachmentItems ?? new Dictionary<string, ExportValue>() };
                SerializeToCaseFile(CHECKED_NODES_FILE_NAME, arrGraph);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SerializeCheckedTreeNodesList", ex);
            }
        }

        /// <summary>Forgets every item chosen for export.</summary>
        internal void ClearExportDataStructures()
        {
            // Each dictionary is emptied in place rather than replaced, so any other code holding
            // the same reference also sees it empty. Null fields are skipped.
            foreach (Dictionary<string, ExportValue> dic in new[] { m_dicExpMails, m_dicExpSingleMail, m_dicExpEvidenceMails, m_dicExpSearchMails, m_dicExpContacts,
                m_dicExpEvidenceContacts, m_dicExpSearchContacts, m_ObjDicSelectedEvid_AttachId, m_arrLstSelectedAttachmentItems, m_arrLstSearchAttachmentList,
                m_arrLstSingleEvidenceAttachmentList })
            {
                if (dic != null) dic.Clear();
            }
        }

        #endregion

        #region Export hand-offs

        /// <summary>A folder "&lt;product&gt; &lt;date time&gt;" under the destination, created; the export writes into it.</summary>
        internal string CreatePrinovexTopFolder(string p_strDestPath)
        {
            string strPath = p_strDestPath;
            try
            {
                // The time uses hyphens because colons cannot appear in a folder name.
                // RemoveInvalidCharsFromFileName turns any other invalid character into an
                // underscore, so the result is one new folder directly under the destination.
                strPath = Path.Combine(p_strDestPath, RemoveInvalidCharsFromFileName(MessageClass.str_ProductName + " " + DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss")));
                Directory.CreateDirectory(strPath);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreatePrinovexTopFolder", ex);
            }
            // On failure a path is still returned: the destination itself if Path.Combine threw,
            // or the combined path if only CreateDirectory failed.
            return strPath;
        }

        /// <summary>The folder the user picks; empty when cancelled.</summary>
        internal string ShowFolderBrowseDialog()
        {
            using (FolderBrowserDialog objDialog = new FolderBrowserDialog())
            {
                // FolderBrowserDialog is modal and needs a single-threaded apartment, so this is
                // called from the window's thread. The using block disposes the dialog after the
                // path is read.
                return objDialog.ShowDialog() == DialogResult.OK ? objDialog.SelectedPath : string.Empty;
            }
        }

        private string RemoveInvalidCharsFromFileName(string p_strFileName)
        {
            string strResult = Convert.ToString(p_strFileName);
            // Path separators are among the invalid file-name characters, so the result never adds
            // a folder level: "a:b\c" becomes "a_b_c".
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                strResult = strResult.Replace(c, '_');
            }
            return strResult;
        }

        /// <summary>Runs an engine export on a worker, so the progress dialog shown after the call gets its reports.</summary>
        private void RunExport(string p_strMethodName, Func<bool> p_fnExport)
        {
            // The local stop flag and the engine's export flag are cleared before the thread
            // starts, so a stop recorded during an earlier export does not carry over to this one.
            m_bStopExport = false;
            m_objManager.SetExportFlag(false);
            // The method returns as soon as the thread starts. Exceptions inside the export are
            // logged under the caller's method name instead of escaping the thread, where an
            // unhandled exception would end the process.
            Thread objThread = new Thread(() =>
            {
                try
                {
                    p_fnExport();
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, p_strMethodName, ex);
                }
            });
            // A background thread does not keep the process alive, so closing the application also
            // ends an export that is still running.
            objThread.IsBackground = true;
            objThread.Start();
        }

        /// <summary>Exports the chosen items of the panel on show (evidence, search results, or the mails of the case).</summary>
        internal void Export(ExportArguments p_objArgs, Dictionary<string, ExportValue> p_objExpDic)
        {
            // The case ID and panel context are read on the calling thread. The export therefore
            // follows the panel shown when Export was called, even if the user moves on.
            string strCaseID = MessageClass.i_CurrentCaseID;
            string strContext = MessageClass.m_strCurrentContext;
            if (strContext == "exNavigationPanel_EvidenceList")
            {
                // A null attachment selection is passed as an empty dictionary, so the engine
                // always receives both collections.
                Dictionary<string, ExportValue> dicAttachments = m_ObjDicSelectedEvid_AttachId ?? new Dictionary<string, ExportValue>();
                // The count starts at one for each empty selection: three evidence mails and no
                // attachments give 0 + 1 = 1, while mails and attachments both chosen give 0.
                m_intExpCompleteEventCnt = (m_dicExpEvidenceMails.Count > 0 ? 0 : 1) + (dicAttachments.Count > 0 ? 0 : 1);
                RunExport("Export", () => m_objManager.ExportEvidences(p_objArgs, m_dicExpEvidenceMails, dicAttachments, true, strCaseID));
            }
            else if (strContext == "exNavigationPanel_Search" || strContext == "exNavigationPanel_Keyword")
            {
                Dictionary<string, ExportValue> dicAttachments = m_arrLstSearchAttachmentList ?? new Dictionary<string, ExportValue>();
                // The end is acted on at the second report (mails, then attachments); a pass with nothing to export sends none.
                m_intExpCompleteEventCnt = (m_dicExpSearchMails.Count > 0 ? 0 : 1) + (dicAttachments.Count > 0 ? 0 : 1);
                RunExport("Export", () => m_objManager.ExportSearch(p_objArgs, m_dicExpSearchMails, dicAttachments, true, strCaseID));
            }
            else
            {
                // Attachments ticked in the main tree. Unlike the other branches, a null value is
                // kept here and checked inside the thread.
                Dictionary<string, ExportValue> dicAttachments = m_arrLstSelectedAttachmentItems;
                RunExport("Export", () =>
                {
                    // Folder entries are filled with their mail IDs on the export thread, so the
                    // database reads stay off the window's thread and happen before the generic
                    // export reads the dictionary.
                    if (p_objArgs.IsFolderExport)
                    {
                        AddFolderMailsToDictionary(p_objExpDic);
                    }
                    // A null or empty selection counts as success, so an attachment-only export
                    // can still report true.
                    bool blResult = p_objExpDic == null || p_objExpDic.Count == 0 || m_objManager.ExportGenericMsgItem(p_objArgs, p_objExpDic, true);
                    if (dicAttachments != null && dicAttachments.Count > 0)
                    {
                        // ExportAttachments is placed first so that && cannot skip it. Attachments
                        // are exported even when the mail export returned false, and the result is
                        // true only if both passed.
                        blResult = m_objManager.ExportAttachments(p_objArgs, dicAttachments, strCaseID) && blResult;
                    }
                    return blResult;
                });
            }
        }

        /// <summary>Fills each folder ticked in the export dialog with the IDs of its mails (the dialog adds the folders only).</summary>
        private void AddFolderMailsToDictionary(Dictionary<string, ExportValue> p_objFolderExpDic)
        {
            if (p_objFolderExpDic == null) return;
            foreach (ExportValue objExportValue in p_objFolderExpDic.Values)
            {
                try
                {
                    // Entries with no folder or no list are skipped. So is a list that already
                    // holds IDs, so calling this twice does not add the same mails again.
                    if (objExportValue.FolderID == null || objExportValue.MailIdList == null || objExportValue.MailIdList.Count > 0) continue;
                    // Reads only the CompMailId column of the folder's mails in that source,
                    // matched on the folder's unique ID. There is a single filter, so no logical
                    // operator is needed.
                    DataSet dsMails = m_objManager.GetFilteredDS(objExportValue.ReaderMd5, objExportValue.CaseId, TableType.Table_6, new string[] { "CompMailId" },
                        new Filter[] { new Filter("FolderId", Operator.Equal, objExportValue.FolderID.GetUniqueFolderID()) }, Logical_Operator.NULL);
                    // An empty result adds nothing, and the folder is exported with an empty list.
                    if (dsMails == null || dsMails.Tables.Count == 0) continue;
                    foreach (DataRow drMail in dsMails.Tables[0].Rows)
                    {
                        objExportValue.MailIdList.Add(TORTEZA.SysMessagingItems.MailID.GetMailIDObject(Convert.ToString(drMail["CompMailId"])));
                    }
                }
                catch (Exception ex)
                {
                    // The try wraps each folder on its own, so a failing source or folder is
                    // logged and the remaining folders are still filled.
                    m_objLogFile.LogError(CLASS_NAME, "AddFolderMailsToDictionary", ex);
                }
            }
        }

        /// <summary>Exports the one item chosen from a list's context menu.</summary>
        internal void ExportSinglegenericItem(ExportArguments p_objArgs)
        {
            // This is the same dictionary ExportSingleEvidenceItem uses for mails, so whichever
            // list last filled m_dicExpSingleMail decides what is exported.
            Dictionary<string, ExportValue> dicItems = m_dicExpSingleMail ?? new Dictionary<string, ExportValue>();
            RunExport("ExportSinglegenericItem", () => m_objManager.ExportGenericMsgItem(p_objArgs, dicItems, true));
        }

        /// <summary>Exports the one evidence item (mail or attachment) chosen from the evidence list.</summary>
        internal void ExportSingleEvidenceItem(ExportArguments p_objArgs)
        {
            // Read before the thread starts, as in Export, so the case is fixed at the moment of
            // the call.
            string strCaseID = MessageClass.i_CurrentCaseID;
            Dictionary<string, ExportValue> dicMails = m_dicExpSingleMail ?? new Dictionary<string, ExportValue>();
            Dictionary<string, ExportValue> dicAttachments = m_arrLstSingleEvidenceAttachmentList ?? new Dictionary<string, ExportValue>();
            RunExport("ExportSingleEvidenceItem", () => m_objManager.ExportEvidences(p_objArgs, dicMails, dicAttachments, true, strCaseID));
        }

        /// <summary>Lets an export waiting for a full drive go on.</summary>
        internal void ResumeDriveWaitOne()
        {
            m_objManager.ResumeDriveWaitOne();
        }

        #endregion

        #region Attachments

        /// <summary>Attachments of one source file.</summary>
        internal int GetAttachmentCount(string p_strReaderMD5)
        {
            try
            {
                // A null filter counts every attachment of the source in the current case. A
                // failure returns 0, the same as a source with no attachments.
                return m_objManager.ReadCount(p_strReaderMD5, MessageClass.i_CurrentCaseID, TableType.Attachment, null, Logical_Operator.None);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAttachmentCount", ex);
                return 0;
            }
        }

        /// <summary>Attachments of all the given source files.</summary>
        internal int GetAllAttach_Count_SourceFiles(List<string> p_lstReaderMD5, Filter[] p_objFilter)
        {
            int iCount = 0;
            if (p_lstReaderMD5 == null) return iCount;
            foreach (string strMD5 in p_lstReaderMD5)
            {
                try
                {
                    // Failures are handled per source: counts of 4, then a failing source, then 6
                    // sum to 10, and the failure is only logged.
                    iCount += m_objManager.ReadCount(strMD5, MessageClass.i_CurrentCaseID, TableType.Attachment, p_objFilter, Logical_Operator.None);
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, "GetAllAttach_Count_SourceFiles", ex);
                }
            }
            return iCount;
        }

        /// <summary>Attachments of one source file whose extension is one of the category's.</summary>
        internal int GetAttachmentCountForCategory(string p_strReaderMD5, ArrayList p_arrExtensions)
        {
            // An empty category returns 0 at once instead of running a query without filters.
            if (p_arrExtensions == null || p_arrExtensions.Count == 0) return 0;
            List<Filter> lstFilter = new List<Filter>();
            foreach (object objExtension in p_arrExtensions)
            {
                // One equality filter per extension, joined with OR below: extensions pdf and doc
                // count attachments whose Extension is pdf or doc. Values are compared as given,
                // with no dot added and no case change.
                lstFilter.Add(new Filter("Extension", Operator.EqualTo, Convert.ToString(objExtension)));
            }
            try
            {
                return m_objManager.ReadCount(p_strReaderMD5, MessageClass.i_CurrentCaseID, TableType.Attachment, lstFilter.ToArray(), Logical_Operator.OR);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAttachmentCountForCategory", ex);
                return 0;
            }
        }

        internal void BindImageListToAttachmentsTreeView(TreeView p_objTreeView, ImageList p_objImageList)
        {
            if (p_objTreeView != null)
            {
                // A null image list is assigned as it is, which removes the tree's images.
                p_objTreeView.ImageList = p_objImageList;
            }
        }

        /// <summary>Fills the attachments tree with the attachment categories (and their counts) of a source file.</summary>
        internal void LoadTreeViewWithAttachmentCategories(ref SysFramework.Tools.SysTreeView.SysTreeView p_objTreeView, string p_strReaderMD5, string p_strSelectedFileType, string p_strSourceFilePath, bool p_blLoadGlobal)
        {
            if (p_objTreeView == null || m_dictCategoryAndTheirExtensions == null) return;
            // The root shows only the source file name and carries the reader MD5 in Tag, so the
            // source can be found from any category node's parent.
            TreeNode objRoot = new TreeNode(Path.GetFileName(Convert.ToString(p_strSourceFilePath))) { Tag = p_strReaderMD5 };
            foreach (KeyValuePair<string, CategoryDetails> objCategory in m_dictCategoryAndTheirExtensions)
            {
                // This runs one count query per category, so filling the tree costs as many engine
                // calls as there are categories.
                int iCount = GetAttachmentCountForCategory(p_strReaderMD5, objCategory.Value.Extension);
                // Labels look like "Images (12)". Name holds the bare category name for lookups by
                // key, and Tag holds the CategoryDetails with its extension list.
                objRoot.Nodes.Add(new TreeNode(objCategory.Key + " (" + iCount + ")") { Name = objCategory.Key, Tag = objCategory.Value });
            }
            // The new root is appended; nodes already in the tree stay.
            p_objTreeView.Nodes.Add(objRoot);
        }

        #endregion

        #region Review by mail

        /// <summary>True when the mail settings (SMTP server and sender) have been entered (read at start, set by Mail Settings).</summary>
        internal bool MailSettingsEntered()
        {
            // Port and password are not required here: SendMailReviewViaMail falls back to port 25
            // and sends without credentials when they are missing.
            return !string.IsNullOrEmpty(MessageClass.MailSetting.SMTPServer) && !string.IsNullOrEmpty(MessageClass.MailSetting.SenderEmailAddress);
        }

        /// <summary>Mails the review file through the configured SMTP server.</summary>
        internal bool SendMailReviewViaMail(string p_strFilePath, string p_strTo, string p_strSubject, string p_strMessage)
        {
            try
            {
                int iPort;
                // A failed parse leaves iPort at 0. An empty or non-numeric port therefore uses
                // 25, as does zero or a negative value, while "587" gives 587.
                int.TryParse(MessageClass.MailSetting.Port, out iPort);
                using (MailMessage objMail = new MailMessage(MessageClass.MailSetting.SenderEmailAddress, p_strTo, p_strSubject, p_strMessage))
                using (SmtpClient objClient = new SmtpClient(MessageClass.MailSetting.SMTPServer, iPort > 0 ? iPort : 25))
                {
                    // File.Exists is false for a null or missing path, so the shared-location mail
                    // goes out with no attachment.
                    if (File.Exists(p_strFilePath))
                    {
                        // Disposing the MailMessage at the end of the using block also disposes
                        // its attachments, which releases the file.
                        objMail.Attachments.Add(new Attachment(p_strFilePath));
                    }
                    string strPassword = MessageClass.MailSetting.Password;
                    // Credentials are set only when a password exists, and the sender address
                    // serves as the user name.
                    if (!string.IsNullOrEmpty(strPassword))
                    {
                        objClient.Credentials = new NetworkCredential(MessageClass.MailSetting.SenderEmailAddress, strPassword);
                    }
                    objClient.Send(objMail);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Set on failure; a later successful send through this method does not clear it.
                ErrorWhileSendingMail = true;
                m_objLogFile.LogError(CLASS_NAME, "SendMailReviewViaMail", ex);
                return false;
            }
        }

        /// <summary>Mails the reviewer entered in Send For Review where the uploaded review files are.</summary>
        internal bool SendMailReviewViaSharedLocation()
        {
            // The body is the entered message followed by the shared location on its own line,
            // sent with no file attached.
            return SendMailReviewViaMail(null, MessageClass.str_SendForReviewReviewerEmail, MessageClass.str_SendForReviewSubject,
                MessageClass.str_SendForReviewMessage + Environment.NewLine + MessageClass.str_SendForReviewSharedLocation);
        }

        #endregion
    }
}
