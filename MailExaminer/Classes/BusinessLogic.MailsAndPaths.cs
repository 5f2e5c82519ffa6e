/*
 * Holds BusinessLogic helpers that look up mails, attachments, contacts and source files through
 * the shared m_objManager and turn stored values into paths on disk. Most methods are thin
 * wrappers: they call the manager, log any exception through m_objLogFile under CLASS_NAME, and
 * return null, false or an empty value instead of throwing. Shared state includes the contact
 * evidence table, the reviewed mail and attachment tables, today's date folder name used in EML
 * paths, and static MessageClass paths such as the hot folder and hot uploader paths. Database
 * item lookups take objLock. When the shared manager reports a connection, bookmark updates also
 * go through a freshly initialised manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml;
using CommonUtility;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using SysFramework.Widgets.SysMessagingPreviewList.Contacts;
using SysFramework.Widgets.SysMessagingPreviewList.TabControls;
using Font = System.Drawing.Font;

namespace MailExaminer.Classes
{
    public partial class BusinessLogic
    {
        #region Private Methods

        /// <summary>
        /// Adds one contact to m_dTblContactEvidences unless a row with the same unique contact ID
        /// is already there, in which case only the by-ref duplicate counter grows. The table and
        /// its columns are created on the first call, so callers can pass contacts without
        /// preparing the table. If an exception occurs, it is logged, and neither the table nor the
        /// counter changes for that contact.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddToContactEvidenceDT(ContactItem p_ContactItem, ref int f_intDupCount)
        {
            ContactPresenter oPresenter = null;
            ContactListView oView = null;

            try
            {
                if (m_dTblContactEvidences == null)
                {
                    // The columns must exist before Select runs below, because the filter names
                    // the UniqueContactID column.
                    m_dTblContactEvidences = new DataTable();

                    AddContactEvidenceDTCols();
                }

                string strContactId = p_ContactItem.Contact_ID.GetUniqueID();

                string _strFilter = "UniqueContactID";

                // Single quotes are doubled for the DataTable expression syntax, so an ID such as
                // O'Neil is matched as 'O''Neil' rather than ending the string literal early. A
                // null ID is compared as an empty string.
                DataRow[] _dtRows = m_dTblContactEvidences.Select(_strFilter + "='" + (strContactId ?? string.Empty).Replace("'", "''") + "'");

                if (_dtRows != null && _dtRows.Length > 0)
                {
                    // The counter is passed by ref so that one caller can total duplicates across
                    // many calls; it is never reset here.
                    f_intDupCount = f_intDupCount + 1;
                }
                else
                {
                    DataRow drNewRow = m_dTblContactEvidences.NewRow();

                    // A new presenter and view are built for each added row, and the view supplies
                    // the attachment image list that GetContactRow uses to fill the row.
                    oPresenter = new ContactPresenter();
                    oView = new ContactListView();

                    oPresenter.GetContactRow(p_ContactItem, ref drNewRow, oView.GetAttachImageList());

                    m_dTblContactEvidences.Rows.Add(drNewRow);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddToContactEvidenceDT", ex);
            }
            finally
            {
                oPresenter = null;
                oView = null;
            }
        }

        /// <summary>
        /// Returns the subject of the mail that owns an attachment, and through FilePath the source
        /// file path of the reader that holds it. Only ATTACHEMENT_ID items are handled; for any
        /// other type, the subject is null and FilePath stays empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getParentSubjectByParentType(AttachmentID objAttachmentID, out string FilePath)
        {
            string strParentSubject = null;
            String strSourceFileMd5 = String.Empty;
            FilePath = String.Empty;

            try
            {
                object parentObj = null;
                IPMClassType type = objAttachmentID.m_objItemType;

                switch (type)
                {
                    case IPMClassType.ATTACHEMENT_ID:
                        // The parent mail ID is rebuilt from the attachment's item ID: the folder
                        // is copied over, and the generic ID becomes the mail ID.
                        MailID objMailAttachId = new MailID();
                        objMailAttachId.m_objFolderID = objAttachmentID.m_objItemID.m_objFolderID;
                        objMailAttachId.m_strMailID = objAttachmentID.m_objItemID.m_strGenericID;

                        parentObj = GetSearchItem_DB(objMailAttachId);
                        // Despite its name, this variable holds the reader ID of the mailbox that
                        // owns the folder, and it is passed on below as a reader GUID.
                        strSourceFileMd5 = objMailAttachId.m_objFolderID.m_objMailboxId.m_strReaderID;

                        if (parentObj != null)
                        {
                            // If the item found is not a Mail, this cast throws; the exception is
                            // logged, the subject stays null, and FilePath stays empty because the
                            // path lookup below is skipped.
                            Mail objMail = (Mail)parentObj;

                            strParentSubject = objMail.Subject;
                        }

                        break;
                }

                if (!String.IsNullOrEmpty(strSourceFileMd5))
                {
                    FilePath = GetSourceFilePathFromReaderGUID(strSourceFileMd5);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getParentSubjectByParentType", ex);
            }

            return strParentSubject;
        }

        /// <summary>
        /// Sets or clears the bookmark flag for the listed item IDs of each source file, and raises
        /// eRefreshEvidenceCount once per source file key. The dictionary maps a source file MD5 to
        /// the IDs to update. The return value is the result of the last key's update only, so it
        /// is false for an empty dictionary. A failure for one key is logged, and the remaining
        /// keys are still processed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool UpdateBookmarks_DB(Dictionary<string, List<string>> p_objBookmarkDic, MessageClass.EvidenceType p_EvedType, bool IsAdd)
        {
            string strIDName = string.Empty;
            string[] strSetFieldValInBackUp = null;
            string[] strFieldsToUpdate = null;
            bool res = false;
            TableType tableType = TableType.MailTable;
            SQLite_Bool_Status status = SQLite_Bool_Status.False;
            MailExaminerManager.MailExaminerManager objMEManagerNw = null;

            try
            {
                if (IsAdd)
                {
                    // IsAdd selects the value written to IsBookmark: True when bookmarking, False
                    // when removing a bookmark.
                    status = SQLite_Bool_Status.True;
                }
                else
                {
                    status = SQLite_Bool_Status.False;
                }

                foreach (string strsourcefilemd5 in p_objBookmarkDic.Keys)
                {
                    try
                    {
                        if (p_EvedType == MessageClass.EvidenceType.Attachment)
                        {
                            // Attachments are matched on CompAttachId and update IsCommit, while
                            // mails use the backup mail table, are matched on CompMailId, and
                            // update IsCommitBook.
                            tableType = TableType.AttachmentTable;
                            strIDName = "CompAttachId";
                            strFieldsToUpdate = new string[] { "IsBookmark", "IsCommit" };
                        }
                        else if (p_EvedType == MessageClass.EvidenceType.Mails)
                        {
                            tableType = TableType.BackupMailTable;
                            strIDName = "CompMailId";
                            strFieldsToUpdate = new string[] { "IsBookmark", "IsCommitBook" };
                        }

                        if (m_objManager.IsConnected())
                        {
                            //DB is attached to settings DB so we need to insert into settings Db first
                            strSetFieldValInBackUp = new string[] { MessageClass.GetEnumDescription(status), MessageClass.GetEnumDescription(SQLite_Bool_Status.True) };
                            // When connected, a second manager built with true and initialised
                            // from scratch performs the same IN-clause update first, with the
                            // commit field set to True. The shared manager then writes to the
                            // attached DB with the same values.
                            objMEManagerNw = new MailExaminerManager.MailExaminerManager(true);//True for checking update record in case of DetachDB
                            objMEManagerNw.InitialiseApp_Startup();
                            objMEManagerNw.UpdateRecordINClause(strsourcefilemd5, MessageClass.i_CurrentCaseID, tableType, strFieldsToUpdate, strSetFieldValInBackUp, p_objBookmarkDic[strsourcefilemd5], strIDName);
                        }
                        else
                        {
                            //If DB is not attached to settings DB then we need to insert into attachedDB and we will update in settings DB as well without deattach
                            strSetFieldValInBackUp = new string[] { MessageClass.GetEnumDescription(status), MessageClass.GetEnumDescription(SQLite_Bool_Status.False) };
                        }
                        //Insert into attached DB as usual
                        res = m_objManager.UpdateRecordINClause(strsourcefilemd5, MessageClass.i_CurrentCaseID, tableType, strFieldsToUpdate, strSetFieldValInBackUp, p_objBookmarkDic[strsourcefilemd5], strIDName);
                        // The refresh event is raised even when res is false, so listeners recount
                        // after every attempted update for that source file.
                        if (eRefreshEvidenceCount != null)
                        {
                            eRefreshEvidenceCount(strsourcefilemd5);
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "UpdateBookmarks_DB [For Each]", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "UpdateBookmarks_DB", ex);
                res = false;
            }
            return res;
        }

        /// <summary>
        /// Builds the folder for temporary EML files as the app destination path plus today's date
        /// folder name. For example, "C:\Dest\" with folder name "F" gives "C:\Dest\F". If the
        /// destination path is null, the error is logged and an empty string is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal String GetTempEmlFolderPath()
        {
            String strRetPath = String.Empty;

            try
            {

                strRetPath = MessageClass.str_AppDestinationPath.TrimEnd('\\') + "\\" + m_TodaysDateFolderName;

                return strRetPath;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetTempEmlFolderPath", ex);
            }

            return strRetPath;
        }

        /// <summary>
        /// Removes a trailing count such as " (12)" from an evidence tree node's text, so that
        /// "Mails (12)" becomes "Mails". This happens only when the text holds a "(" and also
        /// contains the mail tab, attachment tab or All node name, compared without regard to case.
        /// Any other text is returned unchanged. For null input, the exception is logged and null
        /// is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal String GetEvidenceTreeNodeTextWithoutCount(String SelectedNodeText)
        {
            try
            {
                if (SelectedNodeText.Contains("("))
                {
                    if (SelectedNodeText.ToLower().Contains(MessageClass.constants.EvidenceListConstants.MailTabName.ToLower()))
                    {
                        // Everything from the first "(" onward is cut and the remainder is
                        // trimmed, so a name that itself contains "(" is also shortened at that
                        // point.
                        SelectedNodeText = SelectedNodeText.Substring(0, SelectedNodeText.IndexOf('('));
                        SelectedNodeText = SelectedNodeText.Trim();
                    }
                    else if (SelectedNodeText.ToLower().Contains(MessageClass.constants.EvidenceListConstants.AttachmentTabName.ToLower()))
                    {
                        SelectedNodeText = SelectedNodeText.Substring(0, SelectedNodeText.IndexOf('('));
                        SelectedNodeText = SelectedNodeText.Trim();
                    }
                    else if (SelectedNodeText.ToLower().Contains(MessageClass.constants.EvidenceListConstants.AllNodeName.ToLower()))
                    {
                        SelectedNodeText = SelectedNodeText.Substring(0, SelectedNodeText.IndexOf('('));
                        SelectedNodeText = SelectedNodeText.Trim();
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetEvidenceTreeNodeTextWithoutCount", ex);

            }
            return SelectedNodeText;
        }

        /// <summary>
        /// Resolves a reader GUID to its source file path through the manager. On failure it
        /// returns null after logging.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal String GetSourceFilePathFromReaderGUID(String ReaderGUID)
        {
            string strMethodName = "GetSourceFilePathFromReaderGUID";
            string strRetFilePath = null;
            try
            {
                strRetFilePath = m_objManager.GetSourceFilePathFromReaderGUID(ReaderGUID);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            return strRetFilePath;
        }

        /// <summary>
        /// Resolves a reader GUID to the source file's MD5 through the manager. On failure it
        /// returns null after logging.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal String GetSourceFileMd5FromReaderGUID(String ReaderGUID)
        {
            string strMethodName = "GetSourceFileMd5FromReaderGUID";
            string strRetFilePath = null;
            try
            {
                strRetFilePath = m_objManager.GetSourceFileMD5FromReaderGUID(ReaderGUID);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            return strRetFilePath;
        }

        /// <summary>
        /// Resolves a source file MD5 to its path through the manager. On failure it returns null
        /// after logging.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal String GetSourceFilePathFromMd5(String p_ReaderMd5)
        {
            string strMethodName = "GetSourceFilePathFromMd5";
            string strRetFilePath = null;
            try
            {
                strRetFilePath = m_objManager.GetSourceFilePathFromMD5(p_ReaderMd5);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            return strRetFilePath;
        }

        /// <summary>
        /// Finds the second-level evidence tree node whose NodeDetails FileMD5 equals p_fileMD5,
        /// ignoring case. Only the children of the root nodes are searched; deeper nodes are not
        /// visited. Returns null when nothing matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal TreeNode findEvidenceTreeNode(TreeView trvEvidence, String p_fileMD5)
        {
            TreeNode retNode = null;
            try
            {
                foreach (TreeNode rootNode in trvEvidence.Nodes)
                {
                    foreach (TreeNode childNode in rootNode.Nodes)
                    {
                        // Each child's Tag must be a TagValue whose Tag is a NodeDetails;
                        // otherwise the cast throws, the search stops, and whatever was found so
                        // far is returned.
                        if (((NodeDetails)((TagValue)childNode.Tag).Tag).FileMD5 != null)
                        {
                            if (((NodeDetails)((TagValue)childNode.Tag).Tag).FileMD5.ToUpper() == p_fileMD5.ToUpper())
                            {
                                retNode = childNode;
                                // The break leaves only the inner loop, so later root nodes are
                                // still scanned, and a match under a later root replaces one found
                                // earlier.
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "findEvidenceTreeNode", ex);
            }
            return retNode;
        }

        /// <summary>
        /// Loads from the backup mail table the listed columns of every mail of one reader and case
        /// whose FolderPath meets a Contains filter with FolderPath as the value, using the After
        /// placeholder. Returns the first table of the result, or null when there is no data or an
        /// error occurs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataTable GetRecursiveMailsListForFolder(string ReaderMD5, String FolderPath, String CaseID)
        {
            DataTable retDataTable = null;

            try
            {
                string[] _strArryField = new string[]
                                    {
                                        "Select_All",
                                        "IsAttach",
                                        "IsDup",
                                        "IsPrivilege",
                                        "Subject",
                                        "MailFrom",
                                        "Recipient",
                                        "Sent",
                                        "Received",
                                        "Size",
                                        "MD5Text",
                                        "Review_Status",
                                        "Comments",
                                        "CompMailId",
                                        "IsUnread",
                                        "IsDeleted",
                                        "Conv_Subject",
                                        "FilePath",
                                        "FolderPath",
                                        "ReaderMD5",

                                    };
                Filter objFilter = new Filter();
                objFilter.FieldName = "FolderPath";
                objFilter.Operator = Operator.Contains;
                objFilter.Value = FolderPath;

                Filter[] objArrAndFilter = new Filter[] { objFilter };

                DataSet data = m_objManager.GetFilteredDS(ReaderMD5, CaseID, TableType.BackupMailTable, _strArryField, objArrAndFilter, Logical_Operator.And, Like_Placeholder.After);

                if (data != null)
                    if (data.Tables != null)
                        if (data.Tables.Count > 0)
                            retDataTable = data.Tables[0];

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetRecursiveMailsListForFolder", ex);
            }
            return retDataTable;
        }

        /// <summary>
        /// Applies one font to every control in the collection and, recursively, to all of their
        /// child controls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetFont(Font f_objFont, Control.ControlCollection f_objControls)
        {
            try
            {
                foreach (Control Ctrol in f_objControls)
                {
                    // Errors are swallowed for each control, so one control that rejects the font
                    // does not stop the rest of the collection.
                    try
                    {
                        String str = Ctrol.Name;
                        // The exact type is compared, so only a plain ToolStrip has its items
                        // updated; types derived from ToolStrip skip this block but still get the
                        // control-level font below.
                        if (Ctrol.GetType() == typeof(ToolStrip))
                        {
                            List<ToolStripItemCollection> _lstToolStripItems
                                = new List<ToolStripItemCollection>();
                            ToolStrip _objToolStrip = (ToolStrip)Ctrol;
                            foreach (ToolStripItem Titem in _objToolStrip.Items)
                            {
                                // Items with an empty Name keep their current font.
                                if (!Titem.Name.Equals(""))
                                {
                                    Titem.Font = f_objFont;
                                }
                            }
                        }
                        Ctrol.Font = f_objFont;
                        if (Ctrol.Controls.Count > 0)
                        {
                            SetFont(f_objFont, Ctrol.Controls);
                        }
                    }
                    catch (Exception) { }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Loads a review file into MessageClass.DeserializedReviewFileValues, m_dtReviewedMail and
        /// m_dtReviewedAttach. Returns true only when every value is read. The values must be read
        /// in the order they were written: case ID, review status, sender address, shared location,
        /// mail table, attachment table, mail count, attachment count.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool DeserializeReviewFile(String p_strReviewFilePath, out string p_strerrorMasg)
        {
            bool bRetValue = false;
            p_strerrorMasg = null;

            FileStream objFileStream = null;
            BinaryFormatter objBinaryFormatter = null;

            try
            {
                objFileStream = new FileStream(p_strReviewFilePath, FileMode.Open, FileAccess.Read);
                objBinaryFormatter = new BinaryFormatter();
                // A review file holds strings, the reviewed mail and attachment DataTables and their
                // counts; no other type may be built from it.
                objBinaryFormatter.Binder = new TypeListBinder(typeof(DataTable), typeof(Version), typeof(int));

                // The case ID comes first so that a file from another case is rejected before
                // anything is stored. In that case, p_strerrorMasg explains why and false is
                // returned.
                string strCaseID = (string)objBinaryFormatter.Deserialize(objFileStream);
                if (strCaseID != MessageClass.i_CurrentCaseID)
                {
                    p_strerrorMasg = "The reviewed file does not belong to the current case.";
                    return bRetValue;
                }
                MessageClass.DeserializedReviewFileValues.CaseID = strCaseID;

                var strstatusvalue = (string)objBinaryFormatter.Deserialize(objFileStream);
                MessageClass.DeserializedReviewFileValues.ReviewStatus = strstatusvalue;

                MessageClass.DeserializedReviewFileValues.SendersEmailAddress = (string)objBinaryFormatter.Deserialize(objFileStream);
                MessageClass.DeserializedReviewFileValues.SharedLocation = (string)objBinaryFormatter.Deserialize(objFileStream);
                // If a later read fails, values already assigned here and above stay in place
                // while the method returns false.
                m_dtReviewedMail = (DataTable)objBinaryFormatter.Deserialize(objFileStream);
                m_dtReviewedAttach = (DataTable)objBinaryFormatter.Deserialize(objFileStream);

                MessageClass.DeserializedReviewFileValues.MailCount = (int)objBinaryFormatter.Deserialize(objFileStream);
                MessageClass.DeserializedReviewFileValues.AttachmentCount = (int)objBinaryFormatter.Deserialize(objFileStream);
                bRetValue = true;
                // The stream is closed here and again in finally; closing an already closed
                // FileStream does nothing.
                objFileStream.Close();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "DeserializeReviewFile", ex);
            }
            finally
            {
                if (objFileStream != null)
                {
                    objFileStream.Close();
                }
            }

            return bRetValue;
        }

        /// <summary>
        /// Fetches a mail from the given source file. Attachments are excluded through the attach
        /// filter. Status is true only when a mail object came back. A null MailID is treated as an
        /// error: it is logged, and null is returned with Status false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal object GetMail(string p_SelectedFilePath, MailID p_objMailID, out bool Status)
        {
            object objMail = null;
            Status = false;

            try
            {
                if (p_objMailID == null)
                {
                    throw new Exception("MailID object is null.");
                }

                GetParams objGetParams = new GetParams();
                objGetParams.AttachFilter = new AttachFilterOptions();
                objGetParams.AttachFilter.ExcludeAll = true;
                objMail = m_objManager.GetMail(p_SelectedFilePath, p_objMailID, objGetParams);
                Status = (objMail != null);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetMail", ex);
            }
            return objMail;
        }

        /// <summary>
        /// Fetches a mail from the case database by source file MD5, case ID and unique mail ID.
        /// p_IsAttachData is passed through to the manager. On failure it returns null after
        /// logging.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal object GetMail_DB(string p_FileMd5, string p_CaseId, string p_UniqMailId, bool p_IsAttachData)
        {
            string strMethodName = "GetMail_DB";
            object objMail = null;

            try
            {
                objMail = m_objManager.GetMail(p_FileMd5, p_CaseId, p_UniqMailId, p_IsAttachData);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }

            return objMail;
        }

        /// <summary>
        /// Sets the static paths that the preview tab controls read: the destination and preview
        /// folders, the no-preview image and the attachment icon XML under the executable's
        /// directory, and the DSO framer DLL in the dynamic DLLs folder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Preview_SetProperties()
        {
            try
            {
                //-- Set Properties for Preview
                SysPreviewTabControl.AppDestinationPath = MessageClass.str_AppDestinationPath;
                SysPreviewTabControl.PreviewFolderPath = MessageClass.str_AppFilePreviewPath;

                SysPreviewTabControl.Image_NoPreviewAvailableFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Images\\NoPreviewAvailable.gif";
                // The trailing backslash is trimmed before Path.Combine, so the DLL name is joined
                // with exactly one separator.
                SysPreviewTabControl.DSOFramerDllPath = Path.Combine(MessageClass.str_DynamicDllsPath.TrimEnd('\\'), MessageClass.str_DSOFramerDllName);
                SysMailPreviewTabControl.AttachmentIconPathXML = (System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\XML\\" + MessageClass.Attachment.XML_File_NAME);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "Preview_SetProperties", ex);
            }
        }

        /// <summary>
        /// Fetches a search item through the manager. When the item is a Mail, its folder path is
        /// expanded with the source file path resolved from the mail ID's reader ID. If the manager
        /// returns null, the GetType call throws, the error is logged, and null is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal object GetSearchItem(object p_ItemId)
        {
            string strMethodName = "GetSearchItem";
            string strSourceFilePath = String.Empty;
            object objMail = null;
            try
            {
                if (p_ItemId == null)
                {
                    throw new Exception("ItemId object is null.");
                }
                objMail = m_objManager.GetSearchItem(p_ItemId);

                if (objMail.GetType() == typeof(Mail))
                {
                    // p_ItemId must be a MailID when the item is a Mail; otherwise the cast throws
                    // and the mail is returned without its folder path expanded.
                    strSourceFilePath = GetSourceFilePathFromReaderGUID(((MailID)p_ItemId).m_objFolderID.m_objMailboxId.m_strReaderID);
                    ((Mail)objMail).m_strFolderPath = GetCompleteMailPath(strSourceFilePath, ((Mail)objMail).m_strFolderPath);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }

            return objMail;
        }

        /// <summary>
        /// Works like GetSearchItem but reads from the current case's database while holding
        /// objLock, and it also moves the mail's EML path into today's date folder before expanding
        /// the folder path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal object GetSearchItem_DB(object p_ItemId)
        {
            string strMethodName = "GetSearchItem_DB";

            string strSourceFilePath = String.Empty;
            object objMail = null;
            try
            {
                if (p_ItemId == null)
                {
                    throw new Exception("ItemId object is null.");
                }

                // The lock serialises these database lookups and the rewriting of each mail's
                // paths across threads.
                lock (objLock)
                {
                    objMail = m_objManager.GetSearchItem(p_ItemId, MessageClass.i_CurrentCaseID);
                    if (objMail.GetType() == typeof(Mail))
                    {
                        Mail objGetMail = (Mail)objMail;
                        SetCorrectEmlFilePath(ref objGetMail);

                        strSourceFilePath = GetSourceFilePathFromReaderGUID(((MailID)p_ItemId).m_objFolderID.m_objMailboxId.m_strReaderID);
                        objGetMail.m_strFolderPath = GetCompleteMailPath(strSourceFilePath, objGetMail.m_strFolderPath);
                        objMail = objGetMail;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }

            return objMail;
        }

        /// <summary>
        /// Moves an EML path into today's date folder, placed between the file's directory and its
        /// name. For example, "C:\Out\a\x.eml" with folder name "D" becomes "C:\Out\a\D\x.eml".
        /// Each call adds one more level, so a mail should pass through here once. Paths that do
        /// not end in lowercase ".eml" are left unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetCorrectEmlFilePath(ref Mail p_objMail)
        {
            try
            {
                if ((p_objMail != null) && (!string.IsNullOrEmpty(p_objMail.m_strEMLFilePath)) && (p_objMail.m_strEMLFilePath.EndsWith(".eml")))
                {
                    // A path with no backslash makes LastIndexOf return -1, so Substring throws;
                    // the error is logged and the path is left unchanged.
                    string strDir = p_objMail.m_strEMLFilePath.Substring(0, p_objMail.m_strEMLFilePath.LastIndexOf("\\"));
                    strDir = strDir.TrimEnd('\\') + @"\" + m_TodaysDateFolderName + "\\" + Path.GetFileName(p_objMail.m_strEMLFilePath);
                    p_objMail.m_strEMLFilePath = strDir;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetCorrectEmlFilePath", ex);
            }
        }

        /// <summary>
        /// Returns the source files of the given case as read through the shared manager, or null
        /// on failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataSet getAllSourceFilesForCurrentCase(string p_iCurrCaseID)
        {
            DataSet objDS = null;

            try
            {
                objDS = m_objManager.getAllSourceFilesForCurrentCase(p_iCurrCaseID);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getAllSourceFilesForCurrentCase", ex);
            }

            return objDS;
        }

        /// <summary>
        /// Returns the same list as getAllSourceFilesForCurrentCase, but reads it through a new
        /// manager built with true and initialised first, rather than through m_objManager.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataSet getSourceFiles_Case(string p_CurrCaseID)
        {
            MailExaminerManager.MailExaminerManager objMEManagerNw = null;
            DataSet objDS = null;

            try
            {
                objMEManagerNw = new MailExaminerManager.MailExaminerManager(true);//True for checking update record in case of DetachDB
                objMEManagerNw.InitialiseApp_Startup();

                objDS = objMEManagerNw.getAllSourceFilesForCurrentCase(p_CurrCaseID);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getSourceFiles_Case", ex);
            }

            return objDS;
        }

        /// <summary>
        /// Reads the ReaderArchiveFile rows of the current case whose MD5Value equals the given
        /// source file MD5. An empty reader MD5 is passed because this table is not tied to one
        /// reader.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DataSet getReaderArchiveFile(string p_SourceFileMd5)
        {
            DataSet objDS = null;

            try
            {
                Filter[] objFilter = new Filter[1];
                objFilter[0] = new Filter("MD5Value", Operator.Equal, p_SourceFileMd5);

                objDS = m_objManager.GetFilteredDS(String.Empty, MessageClass.i_CurrentCaseID, TableType.ReaderArchiveFile, objFilter);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getAllReaderArchive", ex);
            }

            return objDS;
        }

        /// <summary>
        /// Sets MessageClass.str_HotFolderPath to the executable's directory, then the hot folder
        /// name, then the case folder, and creates that path along with any missing parent folders.
        /// Then it prepares the hot uploader folder. The returned value is the static path, which
        /// keeps its previous value if an error occurs before it is assigned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string CreateHotFolderWith(string CaseFolderName)
        {
            string strMethodName = "CreateHotFolderWith";

            try
            {
                MessageClass.str_HotFolderPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" +
                    MessageClass.str_HotFolderName + "\\" + CaseFolderName;

                if (!Directory.Exists(MessageClass.str_HotFolderPath))
                {
                    Directory.CreateDirectory(MessageClass.str_HotFolderPath);
                }

                // The return value is ignored, so the hot folder path is still returned when this
                // step is skipped because there is no connection.
                CreateHotUploaderPath();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            return MessageClass.str_HotFolderPath;
        }

        /// <summary>
        /// When connected, sets MessageClass.str_HotUploaderPath to a folder under the executable's
        /// directory, creates it if it is missing, and returns it. When not connected, it returns
        /// an empty string and leaves the static path untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string CreateHotUploaderPath()
        {
            string strMethodName = "CreateHotFolderWith";

            try
            {
                if (!ISConnected())
                    return "";

                MessageClass.str_HotUploaderPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" +
                    MessageClass.str_HotUploaderName;

                if (!Directory.Exists(MessageClass.str_HotUploaderPath))
                {
                    Directory.CreateDirectory(MessageClass.str_HotUploaderPath);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            return MessageClass.str_HotUploaderPath;
        }

        /// <summary>
        /// Returns the directory of the executing assembly, or null on failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string GetStartUpPath()
        {
            string strMethodName = "GetStartUpPath";
            string retData = null;
            try
            {
                retData = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            return retData;
        }

        /// <summary>
        /// Converts bytes to whole megabytes using integer division, which truncates. For example,
        /// 5,767,168 bytes (5.5 MB) gives "5", and anything below 1,048,576 bytes gives "0". The
        /// byte count string is returned if the conversion throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetFileSizeInMB(int FileSizeInBytes)
        {
            string RetVal = FileSizeInBytes.ToString();
            try
            {
                RetVal = (FileSizeInBytes / 1024 / 1024).ToString();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetFileSizeInMB", ex);
            }
            return RetVal;
        }

        #endregion Private Methods
        /// <summary>
        /// Rebuilds a reader for every row of every table in p_objDataSet from its archive file and
        /// XML description. Returns true once any row yields a non-null IReader2; a later failure
        /// does not reset it. An exception on any row stops the rest of the dataset, and the error
        /// is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool DeserializeReader(String ReaderName, String ScanType, String p_ReaderMd5, DataSet p_objDataSet)
        {
            bool output = false;

            try
            {
                m_objLogFile.LogInformation("BusinessLogic DeserializeReader In DeserializeReader");

                if ((p_objDataSet != null) && (p_objDataSet.Tables.Count > 0))
                {
                    foreach (DataTable objRowTable in p_objDataSet.Tables)
                    {
                        if ((objRowTable != null) && (objRowTable.Rows.Count > 0))
                        {
                            foreach (DataRow dr in objRowTable.Rows)
                            {
                                String output_strReaderFile = Convert.ToString(dr["ReaderArchiveFile"]);
                                String output_strAssemblyName = null;
                                String output_strAssemblyRootNameSpace = null;
                                bool output_bIsNETReader = false;
                                String ReaderDllPath;
                                // The DLL name, root namespace and .NET flag for ReaderName come
                                // from the reader XML file. The DLL name is prefixed with the
                                // dynamic DLLs folder further down.
                                ReaderDllPath = m_objManager.GetDllNameAndCategoryAndClassNameFromXmlFile(ReaderName, MessageClass.str_ReaderXmlFilePath, out output_strAssemblyName, out output_strAssemblyRootNameSpace, out output_bIsNETReader);

                                DeSerialiseParams stDeSeriaserParams = new DeSerialiseParams();
                                stDeSeriaserParams.m_strDeserialiseFilePath = output_strReaderFile;

                                XmlDocument xmlDoc = new XmlDocument();
                                xmlDoc.LoadXml(Convert.ToString(dr["XmlString"]));
                                XmlNodeList xmlNL = xmlDoc.GetElementsByTagName("Reader");
                                // Rows whose XmlString has no Reader element are skipped. In the
                                // first Reader element, the SubType attribute must exist; a
                                // missing attribute throws and stops the loop.
                                if (xmlNL.Count > 0)
                                {
                                    CreateParam objCreateParam = new CreateParam();
                                    string FileType = xmlNL[0].Attributes["SubType"].Value;
                                    stDeSeriaserParams.m_strType = FileType;
                                    // CreateParam copies the DeSerialiseParams fields, of which
                                    // only the file path and type have been set here.
                                    objCreateParam.m_strDeSerialiseFilePath = stDeSeriaserParams.m_strDeserialiseFilePath;
                                    objCreateParam.m_strDestinationPath = stDeSeriaserParams.m_strDestinationPath;
                                    objCreateParam.m_strFileType = stDeSeriaserParams.m_strType;
                                    objCreateParam.m_strSourcePath = stDeSeriaserParams.m_strSourcePath;

                                    // The CreateParam and the fixed ID string are passed as
                                    // constructor arguments for the reader type being
                                    // deserialised.
                                    object[] ConstructorParams = { objCreateParam, "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}" };
                                    Uri codeBase = new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase);
                                    String path = codeBase.LocalPath;

                                    ReaderDllPath = MessageClass.str_DynamicDllsPath + "\\" + ReaderDllPath;

                                    m_objLogFile.LogInformation("BusinessLogic DeserializeReader Before calling DeserializeReader from reader.");

                                    IReader2 _IReader2 = (IReader2)Deserialize(output_strReaderFile, ReaderDllPath, output_strAssemblyRootNameSpace, p_ReaderMd5, MessageClass.i_CurrentCaseID, ConstructorParams);
                                    if (_IReader2 != null)
                                    {
                                        m_objLogFile.LogInformation("BusinessLogic DeserializeReader IReader2 Object is not null");
                                        output = true;
                                    }
                                    else
                                    {
                                        m_objLogFile.LogError(CLASS_NAME, "DeserializeReader", "IReader2 Object is null");
                                    }

                                    if (m_queueMailBoxIDs == null)
                                    {
                                        m_queueMailBoxIDs = new Queue();
                                    }

                                    // After each row, the mailbox count is reset to zero and the
                                    // mailbox ID queue is cleared and set to null, so no mailbox
                                    // state carries over to the next reader.
                                    m_uiCurrentReaderMailBoxCount = 0;

                                    if (m_queueMailBoxIDs != null)
                                    {
                                        m_queueMailBoxIDs.Clear();
                                        m_queueMailBoxIDs = null;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "DeserializeReader", ex);
            }
            m_objLogFile.LogInformation("BusinessLogic DeserializeReader Out DeserializeReader");
            return output;
        }
    }
}
