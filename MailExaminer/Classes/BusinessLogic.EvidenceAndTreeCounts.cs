/*
 * Links the mail tree view, the case's export dictionary, the storage manager and the bookmark
 * (evidence) workflow. Tree-node helpers read a TagValue whose Tag is a NodeDetails, whose own Tag
 * holds the underlying Mailbox or Folder. Selected folders become ExportValue entries, keyed by
 * unique folder ID or by the case's "_Deleted" key, and AddDeletedEntriesToDictionary later fills
 * that key with mail IDs. Mail counts shown as "(n)" at the end of node text are parsed, moved by
 * one and handed back through the UpdateNode callback, climbing through matching ancestors.
 * Bookmark methods group complete mail or attachment IDs by reader MD5, log one entry per item
 * through AddLog, then pass the groups to UpdateBookmarks_DB.
 */
using TORTEZA.SysMessagingItems;
using TORTEZA.PrinoVex;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using Logger;
using MailExaminer.Forms;
using MailXaminerCommonUtility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using MessageClass = MailExaminer.Classes.MessageClass;

namespace MailExaminer.Classes
{
    /// <summary>
    /// This class serves as an interface to Manager Class.
    /// </summary>
    public partial class BusinessLogic
    {
        #region "-- Functions --"

        /// <summary>
        /// Adds the mail IDs of deleted mails to the export dictionary, but only when the
        /// "_Deleted" entry already exists, for example after AddFolderInDictionary added the
        /// deleted node. Without that key, or when GetDeletedMails_ViewedFiles returns no rows, the
        /// dictionary is left unchanged. Errors are logged rather than thrown.
        /// </summary>
        internal void AddDeletedEntriesToDictionary(Dictionary<string, MailXaminerCommonUtility.ExportValue> p_objFolderExpDic)
        {
            string str_Key = null;
            string str_MailId = null;
            System.Data.DataTable object_FolderDT = null;
            MailXaminerCommonUtility.ExportValue strObjExport = null;
            TORTEZA.SysMessagingItems.MailID objMailID = null;
            try
            {
                // The key is the case name plus "_Deleted"; a case named "Case1" gives
                // "Case1_Deleted". This is the same key AddFolderInDictionary builds for the
                // deleted-items node.
                str_Key = MailExaminer.Classes.MessageClass.str_CaseName + "_Deleted";
                if (p_objFolderExpDic.ContainsKey(str_Key))
                {
                    // The rows come from the files currently open in the tree; the second argument
                    // is passed as true.
                    object_FolderDT = GetDeletedMails_ViewedFiles(OpenFilesInTreeView, true);
                    if (object_FolderDT != null && object_FolderDT.Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow object_MailsDR in object_FolderDT.Rows)
                        {
                            // Each row's complete mail ID string is parsed back into a MailID
                            // object, because the export entry holds MailID objects and not
                            // strings.
                            str_MailId = Convert.ToString(object_MailsDR[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID]);
                            objMailID = TORTEZA.SysMessagingItems.MailID.GetMailIDObject(str_MailId);
                            // The lookup repeats for every row but always returns the same
                            // ExportValue instance, so all deleted mail IDs end up in one
                            // MailIdList.
                            p_objFolderExpDic.TryGetValue(str_Key, out strObjExport);
                            strObjExport.MailIdList.Add(objMailID);
                        }
                        // ExportValue is a reference type, so this stores back the same instance
                        // the loop already filled.
                        p_objFolderExpDic[str_Key] = strObjExport;
                    }
                }
            }
            catch (Exception updateEx)
            {
                m_objLogFile.LogError(CLASS_NAME, " AddDeletedNodeToDictionary ", updateEx);
            }
        }

        /// <summary>
        /// With f_blAdd true, creates an empty export entry for a folder node unless one exists.
        /// With false, removes the node's entry. Nodes whose Tag is not a TagValue return at once,
        /// and only nodes whose NodeDetails wraps a Folder reach the dictionary. The dictionary is
        /// changed in place and is never reassigned through the ref parameter.
        /// </summary>
        internal void AddFolderInDictionary(TreeNode p_objNode, bool f_blAdd, ref Dictionary<string, MailXaminerCommonUtility.ExportValue> p_objFoldDic)
        {
            BusinessLogic.NodeDetails object_NodeDetails = null;
            BusinessLogic.TagValue object_tag = null;
            string str_FolderKey = null;
            try
            {
                // The node's tag must be exactly a TagValue (GetType().Equals, not "is"), so a
                // subclass instance would also cause an early return.
                if ((p_objNode.Tag != null) && (p_objNode.Tag.GetType().Equals(typeof(BusinessLogic.TagValue))))
                {
                    object_tag = (BusinessLogic.TagValue)p_objNode.Tag;
                    if ((object_tag.Tag != null) && object_tag.Tag.GetType().Equals(typeof(BusinessLogic.NodeDetails)))
                        object_NodeDetails = (BusinessLogic.NodeDetails)object_tag.Tag;
                }
                else
                    return;

                // This rejects a TagValue that directly holds a Mailbox. The next check then
                // allows only Folder details to continue.
                if ((object_tag.Tag != null) && !(object_tag.Tag.GetType().Equals(typeof(TORTEZA.SysMessagingItems.Mailbox))))
                {
                    if (!(object_NodeDetails.Tag.GetType().Equals(typeof(TORTEZA.SysMessagingItems.Folder))))
                        return;
                    TORTEZA.SysMessagingItems.Folder objFolder = (TORTEZA.SysMessagingItems.Folder)object_NodeDetails.Tag;
                    // The deleted-items node is keyed by its node name instead of a folder ID, so
                    // that AddDeletedEntriesToDictionary can find it under the case's "_Deleted"
                    // key.
                    if (p_objNode.Name.Equals(MailExaminer.Classes.MessageClass.str_CaseName + "_Deleted"))
                        str_FolderKey = MailExaminer.Classes.MessageClass.str_CaseName + "_Deleted";
                    else
                        str_FolderKey = objFolder.m_objFolderID.GetUniqueFolderID();
                    // Adding is idempotent: if the key exists, the entry and any mail IDs already
                    // in its MailIdList are kept.
                    if (f_blAdd)
                    {
                        if (!p_objFoldDic.ContainsKey(str_FolderKey))
                        {
                            // A new entry records the node's reader MD5, the current case ID and
                            // the folder ID. It starts with an empty ArrayList that is filled
                            // later.
                            MailXaminerCommonUtility.ExportValue strObjExport = new MailXaminerCommonUtility.ExportValue();
                            strObjExport.ReaderMd5 = object_NodeDetails.FileMD5;
                            strObjExport.CaseId = MailExaminer.Classes.MessageClass.i_CurrentCaseID;
                            strObjExport.FolderID = objFolder.m_objFolderID;
                            strObjExport.MailIdList = new System.Collections.ArrayList();
                            p_objFoldDic.Add(str_FolderKey, strObjExport);
                        }
                    }
                    else
                    {
                        // Removing a key that is not present does nothing.
                        if (p_objFoldDic.ContainsKey(str_FolderKey))
                        {
                            MailXaminerCommonUtility.ExportValue strObjExport;
                            p_objFoldDic.TryGetValue(str_FolderKey, out strObjExport);
                            p_objFoldDic.Remove(str_FolderKey);
                            strObjExport = null;
                        }
                    }
                }
            }
            catch (Exception updateEx)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddFolderInDictionary", updateEx);
            }
        }

        /// <summary>
        /// Returns true only when the node's tag chain ends in a Folder whose folder ID string is
        /// exactly "Dummy". Any other tag shape returns false, and so does an exception, which is
        /// logged.
        /// </summary>
        internal bool CheckNodeForDummyFolder(TreeNode p_objNode)
        {
            string strMethodName = "CheckNodeForDummyFolder";
            bool blIsDummy = false;
            BusinessLogic.NodeDetails object_NodeDetails = null;
            BusinessLogic.TagValue object_tag = null;
            try
            {
                if ((p_objNode.Tag != null) && (p_objNode.Tag.GetType().Equals(typeof(BusinessLogic.TagValue))))
                {
                    object_tag = (BusinessLogic.TagValue)p_objNode.Tag;
                    if ((object_tag.Tag != null) && object_tag.Tag.GetType().Equals(typeof(BusinessLogic.NodeDetails)))
                        object_NodeDetails = (BusinessLogic.NodeDetails)object_tag.Tag;
                }
                else
                    return blIsDummy;

                if ((object_tag.Tag != null) && !(object_tag.Tag.GetType().Equals(typeof(TORTEZA.SysMessagingItems.Mailbox))))
                {
                    if (!(object_NodeDetails.Tag.GetType().Equals(typeof(TORTEZA.SysMessagingItems.Folder))))
                        return blIsDummy;
                    TORTEZA.SysMessagingItems.Folder objFolder = (TORTEZA.SysMessagingItems.Folder)object_NodeDetails.Tag;
                    // string.Equals here is ordinal and case-sensitive, so "dummy" does not count.
                    // A folder with no folder ID object is treated as not dummy.
                    if (objFolder.m_objFolderID != null && objFolder.m_objFolderID.m_strFolderID.Equals("Dummy"))
                        blIsDummy = true;
                }
            }
            catch (Exception updateEx)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, updateEx);
            }
            return blIsDummy;
        }

        #region "-- SQLite DataStore functions --"
        /// <summary>
        /// Inserts a folder for the given reader MD5 and case only when tbl_Folders has no matching
        /// row. It returns true if the row already exists or the manager's insert succeeds, and
        /// false if the insert fails or an exception is logged.
        /// </summary>
        internal bool AddFolderToDB(TORTEZA.SysMessagingItems.Folder p_Folder, string p_ReaderMd5, string p_CaseId) //WithCaseId
        {
            string strMethodName = "AddFolderToDB";
            bool blResult = false;
            int iCount = 0;
            TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter[] strCheckFilters = null;
            try
            {
                // The two filters are joined with AND, so the same folder ID under a different
                // mailbox unique ID counts as a new folder.
                strCheckFilters = new TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter[] { new TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter("FolderId", TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator.Equal_To, p_Folder.m_objFolderID.m_strFolderID),
                new TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter("MailBoxUniqueId", TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator.Equal_To, p_Folder.m_objFolderID.m_objMailboxId.GetUniqueID())};
                iCount = m_objManager.ReadCount(p_ReaderMd5, p_CaseId, TORTEZA.PrinoVex.MailExaminer.StorageFramework.TableType.tbl_Folders, strCheckFilters, TORTEZA.PrinoVex.MailExaminer.StorageFramework.Logical_Operator.AND);
                // An existing row returns true without writing, so repeated calls for one folder
                // add it only once.
                if (iCount > 0)
                    return true;    //Already exist in Db
                blResult = m_objManager.AddFolderToDB(p_Folder, p_ReaderMd5, p_CaseId);
            }
            catch (Exception updateEx)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, updateEx);
            }
            return blResult;
        }

        /// <summary>
        /// Same check-then-insert pattern as AddFolderToDB, against tbl_MailBox and filtered only
        /// on the mailbox ID. p_SrcFilePath is passed to the manager in the reader-key position for
        /// both the count and the insert.
        /// </summary>
        internal bool AddMailBoxToDB(TORTEZA.SysMessagingItems.Mailbox p_MailBox, string p_SrcFilePath, string p_CaseId) //WithCaseId
        {
            string strMethodName = "AddMailBoxToDB";
            bool blResult = false;
            TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter[] strCheckFilters = null;
            int iCount = 0;
            try
            {
                strCheckFilters = new TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter[] { new TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter("MailBoxId", TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator.Equal_To, p_MailBox.m_objMailboxID.m_strMailboxID) };
                iCount = m_objManager.ReadCount(p_SrcFilePath, p_CaseId, TORTEZA.PrinoVex.MailExaminer.StorageFramework.TableType.tbl_MailBox, strCheckFilters, TORTEZA.PrinoVex.MailExaminer.StorageFramework.Logical_Operator.AND);
                // A count above zero means the mailbox is already stored; true is returned and no
                // insert is attempted.
                if (iCount > 0)
                    return true;
                blResult = m_objManager.AddMailBoxToDB(p_MailBox, p_SrcFilePath, p_CaseId);
            }
            catch (Exception updateEx)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, updateEx);
            }
            return blResult;
        }
        #endregion


        #region "-- lucene functions --"

        /// <summary>
        /// Returns the manager's indexing field table built from XML\IndexAttribute.xml under the
        /// startup path, together with the date-time fields and the UI-searchable field names. When
        /// the manager has not been created, the result and both out values are null. There is no
        /// try/catch here, so manager exceptions reach the caller.
        /// </summary>
        internal Hashtable GetListOfFieldsForIndexing(out Hashtable DateTimeFields, out List<string> SearchableFieldNamesAsPerUI)
        {
            Hashtable objResult = null;
            DateTimeFields = null;
            SearchableFieldNamesAsPerUI = null;
            if (m_objManager != null)
            {
                // Trailing backslashes are trimmed before "\XML\IndexAttribute.xml" is appended,
                // so "X:\Tool\" and "X:\Tool" both give "X:\Tool\XML\IndexAttribute.xml".
                objResult = m_objManager.GetListOfFieldsForIndexing(String.Concat(GetStartUpPath().TrimEnd(new[] { '\\' }), "\\XML\\IndexAttribute.xml"), "Index", out DateTimeFields, out SearchableFieldNamesAsPerUI);
            }
            return objResult;
        }
        #endregion

        /// <summary>
        /// Runs regsvr32 on the given file with no window and blocks until it exits. The exit code
        /// is not read, and any exception is swallowed without logging, so the caller learns
        /// nothing about the outcome.
        /// </summary>
        internal void Registar_Dlls(string filePath)
        {
            // Double quotes are removed from the path and the result is wrapped in quotes, so a
            // path with spaces stays one argument. A null path becomes an empty quoted argument.
            try
            {
                //Here /s implies Silent registration
                string objArguments = "/s \"" + (filePath ?? string.Empty).Replace("\"", string.Empty) + "\"";

                System.Diagnostics.Process objFileProcess = new System.Diagnostics.Process();
                objFileProcess.StartInfo.FileName = "regsvr32.exe";
                objFileProcess.StartInfo.Arguments = objArguments;
                objFileProcess.StartInfo.UseShellExecute = false;
                objFileProcess.StartInfo.CreateNoWindow = true;
                objFileProcess.StartInfo.RedirectStandardOutput = true;
                //Start the process and wait for the close.
                objFileProcess.Start();
                // WaitForExit blocks the calling thread for as long as regsvr32 runs.
                objFileProcess.WaitForExit();
                objFileProcess.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Finds the first row of f_objDupDT whose CompMailId equals the given ID. IsChild is set
        /// when the IsDup column equals the description of SQLite_Bool_Status.IsDup. IsPrivilege is
        /// set when the IsPrivilege text is "True". Both stay false when no row matches or an
        /// exception is logged.
        /// </summary>
        private void CheckMailDuplicateStatus(string CompleteMailID, System.Data.DataTable f_objDupDT, out bool IsChild, out bool IsPrivilege)
        {
            string strMethodName = "CheckMailDuplicateStatus";
            string strIsDup = string.Empty;
            System.Data.DataRow[] objDRArr = null;
            IsChild = false;
            IsPrivilege = false;
            try
            {
                // Single quotes are doubled for the DataTable.Select filter syntax, so an ID a'b
                // becomes the filter CompMailId = 'a''b'. A null ID searches for an empty string.
                objDRArr = f_objDupDT.Select("CompMailId = '" + (CompleteMailID ?? string.Empty).Replace("'", "''") + "'");
                if (objDRArr.Length > 0)
                {
                    strIsDup = objDRArr[0]["IsDup"].ToString();
                    if (strIsDup.Equals(MessageClass.GetEnumDescription(SQLite_Bool_Status.IsDup)))
                    {
                        IsChild = true;
                    }
                    strIsDup = objDRArr[0]["IsPrivilege"].ToString();
                    if (!string.IsNullOrEmpty(strIsDup))
                    {
                        // true.ToString() is "True" and the comparison is ordinal, so stored text
                        // such as "true" or "1" leaves IsPrivilege false.
                        if (strIsDup.Equals(true.ToString()))
                        {
                            IsPrivilege = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, e);
            }
        }

        /// <summary>
        /// Delegates to the manager. If the manager throws, the error is logged and
        /// DateTime.MinValue is returned.
        /// </summary>
        internal DateTime GetConversationDateTime(DateTime sentDate, DateTime receivedDate)
        {
            string s_MethodName = "GetConversationDateTime";
            DateTime objDefDateTime = DateTime.MinValue;
            DateTime objResult = DateTime.MinValue;
            try
            {
                objResult = m_objManager.GetConversationDateTime(sentDate, receivedDate);
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, s_MethodName, e);
            }
            return objResult;
        }

        /// <summary>
        /// Delegates to the manager. If it throws, the subject passed in is returned unchanged.
        /// </summary>
        internal string GetProperConversationSubject(string Subject)
        {
            string s_MethodName = "GetProperConversationSubject";
            string objResult = Subject;
            try
            {
                objResult = m_objManager.GetProperConversationSubject(Subject);
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, s_MethodName, e);
            }
            return objResult;
        }

        /// <summary>
        /// TreeNodeCollection.Find matches TreeNodePath against node Name keys, not displayed text.
        /// With SearchAllChildren true it also searches below the top level. The first match is
        /// returned. A null view or empty path is logged as an error and null is returned.
        /// </summary>
        internal TreeNode FindTreeNodeByPath(TreeView p_treeView, String TreeNodePath, Boolean SearchAllChildren)
        {
            TreeNode[] objTnNodes = null;
            TreeNode objTnResult = null;
            try
            {
                if (p_treeView == null)
                {
                    throw new Exception("TreeView object is null.");
                }
                if (String.IsNullOrEmpty(TreeNodePath))
                {
                    throw new Exception("TreeNodePath is null.");
                }
                objTnNodes = p_treeView.Nodes.Find(TreeNodePath, SearchAllChildren);
                if (objTnNodes == null)
                {
                    throw new Exception("Node could not be found by path '" + TreeNodePath + "'");
                }
                // No match gives an empty array and a null result, and nothing is logged.
                if (objTnNodes.Length > 0)
                {
                    objTnResult = objTnNodes[0];
                }
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "FindTreeNodeByPath", e);
            }
            return objTnResult;
        }

        /// <summary>
        /// This function increment or decrement the mail counts on the speified node 
        /// and up to the given depth in tree structure.
        /// </summary>
        /// <param name="p_treeNode">node whose count should be updated</param>
        /// <param name="p_incrementCount">true if count should be incremented and false if it should be decremented</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        internal void UpdateTreeNodeMailsCount(TreeNode p_treeNode, Boolean p_incrementCount)
        {
            // The Synchronized attribute locks on this instance, so concurrent count updates run
            // one at a time. The node's own count is changed first, then ancestors are visited by
            // UpdateParentNodeMailsCount.
            try
            {
                string text = p_treeNode.Text;
                UpdateMailsCountInTreeNode(p_treeNode, p_incrementCount);
                UpdateParentNodeMailsCount(p_treeNode, p_incrementCount);
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "UpdateTreeNodeMailsCount", e);
            }
        }

        // From here recursive function to update parent node mails count
        private TreeNode UpdateParentNodeMailsCount(TreeNode p_objNode, Boolean p_incrementCount)
        {
            // Always returns null; the work is done as side effects. Climbing stops at a parent
            // that has no parent itself (a root node) or that has a null Tag. For Root > Mailbox >
            // Folder, updating Folder may update Mailbox, then stops because Root has no parent,
            // so root nodes never change.
            TreeNode objTnNode = null;
            try
            {
                TreeNode parentNode = p_objNode.Parent;
                if (parentNode != null && parentNode.Parent != null && parentNode.Tag != null)
                {
                    // Both casts are unchecked. A parent with another tag type throws, the error
                    // is logged under "GetParentNode", and no further ancestors are updated.
                    BusinessLogic.TagValue tag = (BusinessLogic.TagValue)parentNode.Tag;
                    BusinessLogic.NodeDetails nodeDetails = (BusinessLogic.NodeDetails)tag.Tag;
                    // The lower-cased string form of the detail's Tag is compared with the
                    // lower-cased Mailbox type name. Only matching ancestors get their count
                    // changed, but climbing continues past non-matching ones.
                    if (nodeDetails.Tag.ToString().ToLower() == ((typeof(TORTEZA.SysMessagingItems.Mailbox)).ToString().ToLower()))
                    {
                        UpdateMailsCountInTreeNode(parentNode, p_incrementCount);
                        UpdateParentNodeMailsCount(parentNode, p_incrementCount);
                    }
                    else
                    {
                        UpdateParentNodeMailsCount(parentNode, p_incrementCount);
                    }
                }
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetParentNode", e);
            }
            return objTnNode;
        }

        // Update mails count on one node only by forst extractiong count from current text
        private void UpdateMailsCountInTreeNode(TreeNode p_treeNode, Boolean p_incrementCount)
        {
            // Parses the number inside the last parentheses of the node text, moves it by one,
            // rebuilds the text as "name (n)" and hands node, text and a new tag to UpdateNode.
            // The text is never set here, so nothing visible changes when UpdateNode is null.
            // Example: "Inbox (1,204)" with increment gives 1205, shown as "Inbox (" plus
            // GetNumberInFormat(1205) plus ")".
            try
            {
                String newNodeCount = null;
                String nodeText = p_treeNode.Text;
                String newNodeText = null;
                Int32 intCount = 0;
                if (!String.IsNullOrEmpty(nodeText))
                {
                    // NUL characters are stripped before parsing so they do not end up in the
                    // count or the rebuilt name.
                    nodeText = nodeText.Replace("\0", "");
                    BusinessLogic.TagValue objTag = (BusinessLogic.TagValue)p_treeNode.Tag;
                    BusinessLogic.NodeDetails nodeDetails = (BusinessLogic.NodeDetails)objTag.Tag;
                    if (nodeDetails.isCountShown)
                    {
                        newNodeCount = GetCountFromTreeNodeText(nodeText);
                        if (!String.IsNullOrEmpty(newNodeCount))
                        {
                            // Thousands separators are removed before parsing, so "1,204" becomes
                            // "1204".
                            newNodeCount = newNodeCount.Replace(",", "");
                        }
                        // If parsing fails, intCount stays 0, so an unreadable count is treated as
                        // zero before the change.
                        Int32.TryParse(newNodeCount, out intCount);
                        if (p_incrementCount)
                        {
                            intCount++;
                        }
                        else if (intCount > 0)
                        {
                            intCount--;
                        }
                        else
                        {
                            intCount = 0;
                        }
                        // The name is everything before the last '(' with surrounding spaces
                        // trimmed. This relies on a shown-count node's text containing '('.
                        newNodeText = nodeText.Substring(0, nodeText.LastIndexOf('('));
                        newNodeText = newNodeText.Trim();

                    }
                    else
                    {
                        // When no count is shown yet, " (0)" is appended and parsed back, so the
                        // start value is 0. Incrementing "Sent" gives "Sent (1)", and decrementing
                        // gives "Sent (0)".
                        newNodeCount = nodeText + " (0)";
                        newNodeCount = GetCountFromTreeNodeText(newNodeCount);
                        Int32.TryParse(newNodeCount, out intCount);
                        if (p_incrementCount)
                        {
                            intCount++;
                        }
                        newNodeText = nodeText;
                    }
                    String strCount = GetNumberInFormat(intCount);
                    newNodeText = newNodeText + " (" + strCount + ")";
                    // New NodeDetails and TagValue objects are built with isCountShown set to
                    // true, so the next update parses the count instead of appending " (0)". The
                    // reader MD5, underlying Tag and FolderType are copied over.
                    BusinessLogic.NodeDetails objNodeDet = new BusinessLogic.NodeDetails();
                    objNodeDet.FileMD5 = nodeDetails.FileMD5;
                    objNodeDet.isCountShown = true;
                    objNodeDet.Tag = nodeDetails.Tag;
                    BusinessLogic.TagValue objTag2 = new BusinessLogic.TagValue();
                    objTag2.Tag = objNodeDet;
                    objTag2.FolderType = objTag.FolderType;
                    if (UpdateNode != null)
                        UpdateNode.Invoke(p_treeNode, newNodeText, objTag2);
                }
            }
            catch (Exception excep)
            {
                m_objLogFile.LogError(CLASS_NAME, "UpdateMailsCountInTreeNode", excep);
            }
        }

        /// <summary>
        /// Returns the text from the last '(' to the end, without the leading '(' and trailing ')'.
        /// "Inbox (Work) (12)" gives "12". Text with no '(' makes Substring throw; the error is
        /// logged and null is returned.
        /// </summary>
        internal string GetCountFromTreeNodeText(string oldText)
        {
            string strResult = null;
            try
            {
                strResult = oldText.Substring(oldText.LastIndexOf('('));
                strResult = strResult.TrimStart(new[] { '(' });
                strResult = strResult.TrimEnd(new[] { ')' });
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetCountFromTreeNodeText", e);
            }
            return strResult;
        }



        /// <summary>
        /// Returns false when the manager has not been created or when the manager call throws,
        /// which is logged.
        /// </summary>
        internal bool IsSearchObjectInstianted(MailXaminerCommonUtility.SearchInstanceType p_SearchInstanceType)
        {
            bool isSearchObjectCreated = false;
            try
            {
                if (this.m_objManager != null)
                {
                    isSearchObjectCreated = m_objManager.IsSearchObjectInstantiated(p_SearchInstanceType);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "IsSearchObjectInstianted", ex);
            }
            return isSearchObjectCreated;
        }

        /// <summary>
        /// p_Params must be an AddDataToEvidenceListParams. For mails, each list item is a DataRow
        /// from the mails table; for attachments, a row from the attachments table. Complete IDs
        /// are grouped by reader MD5, one log line is recorded per item, and progress is raised
        /// with the item's 1-based position. The groups then go to UpdateBookmarks_DB.
        /// </summary>
        internal BookMarksReturnType AddDataToEvidenceList(object p_Params)
        {
            string strMethodName = "AddDataToEvidenceList";
            string strCCMd5 = string.Empty;
            string strFileName = string.Empty;
            string strCompMailID = string.Empty;
            string strCompAttachmentID = string.Empty;
            string strAttachmentName = string.Empty;
            string strFolder = string.Empty;
            string strSubject = string.Empty;
            BookMarksReturnType objResult = new BookMarksReturnType();
            List<string> objLogEvidenceDesc = null;
            List<TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.EventLabel> objLogEvidenceTag = null;
            Dictionary<string, List<string>> objReader_MailBookmarks_DicList = null;
            try
            {
                // Below condition implies that BookMarking is attempted from all EvidenceType (Mails/Comtacts/Attachments)
                AddDataToEvidenceListParams objParams = (AddDataToEvidenceListParams)p_Params;
                // For any other evidence type, or an empty mail list, the grouping dictionary is
                // still null when UpdateBookmarks_DB is called.
                if (objParams.EvidenceType == MessageClass.EvidenceType.Mails)
                {
                    if (objParams.EvidenceList != null && objParams.EvidenceList.Count > 0)
                    {
                        objLogEvidenceDesc = new List<string>();
                        objLogEvidenceTag = new List<TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.EventLabel>();
                        objReader_MailBookmarks_DicList = new Dictionary<string, List<string>>();
                        for (int i = 0; i < objParams.EvidenceList.Count; i++)
                        {
                            // Each row has its own try/catch, so a bad row is logged and skipped
                            // while the rest of the batch continues.
                            try
                            {
                                // The stop flag is checked before each mail. Mails handled before
                                // the stop are still logged and bookmarked.
                                if (MailExaminer.Classes.MessageClass.AddBookMark_StopClicked)
                                {
                                    break;
                                }
                                
                                System.Data.DataRow objCurrentDR = (System.Data.DataRow)objParams.EvidenceList[i];
                                strFileName = System.Convert.ToString(objCurrentDR[Mail_DataStore.MailsDTCols.FILEPATH]);
                                strCCMd5 = System.Convert.ToString(objCurrentDR[Mail_DataStore.MailsDTCols.READER_MD5]);
                                strCompMailID = System.Convert.ToString(objCurrentDR[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID]);
                                strFolder = System.Convert.ToString(objCurrentDR[Mail_DataStore.MailsDTCols.FOLDERPATH]);
                                strSubject = System.Convert.ToString(objCurrentDR[Mail_DataStore.MailsDTCols.SUBJECT]);

                                // Grouping example: rows (A, m1), (B, m2), (A, m3) produce A: [m1,
                                // m3] and B: [m2].
                                if (objReader_MailBookmarks_DicList.ContainsKey(strCCMd5))
                                {
                                    objReader_MailBookmarks_DicList[strCCMd5].Add(strCompMailID);
                                }
                                else
                                {
                                    objReader_MailBookmarks_DicList.Add(strCCMd5, new List<string>());
                                    objReader_MailBookmarks_DicList[strCCMd5].Add(strCompMailID);
                                }
                                
                                // The description and label lists grow together, so AddLog
                                // receives matching pairs.
                                objLogEvidenceDesc.Add("Bookmark mail :" + strFileName + " Folder path :" + strFolder + " Subject :" + strSubject);
                                objLogEvidenceTag.Add(TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.EventLabel.Added);
                                if (EntryAddedToEvidenceListEvent != null)
                                    EntryAddedToEvidenceListEvent(i + 1);
                            }
                            catch (Exception eHandle)
                            {
                                m_objLogFile.LogError(CLASS_NAME, strMethodName, "for->mails", eHandle);
                            }
                        }

                        // A single AddLog call records the whole batch after the loop.
                        AddLog(MessageClass.i_CurrentCaseID, objLogEvidenceDesc, objLogEvidenceTag);
                    }
                }
                else if (objParams.EvidenceType == MessageClass.EvidenceType.Attachment)
                {
                    objLogEvidenceDesc = new List<string>();
                    objLogEvidenceTag = new List<TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.EventLabel>();
                    objReader_MailBookmarks_DicList = new Dictionary<string, List<string>>();
                    // Unlike the mail branch, this loop has no stop-flag check, so every
                    // attachment row is processed.
                    for (int i = 0; i < objParams.EvidenceList.Count; i++)
                    {
                        try
                        {
                            System.Data.DataRow objCurrentDR = (System.Data.DataRow)objParams.EvidenceList[i];
                            strCompAttachmentID = System.Convert.ToString(objCurrentDR[Mail_DataStore.AttachmentsDTCols.COMPLETE_ATTACHMENT_ID]);
                            strSubject = System.Convert.ToString(objCurrentDR[Mail_DataStore.AttachmentsDTCols.MAIL_SUBJECT]);
                            strFileName = System.Convert.ToString(objCurrentDR[Mail_DataStore.AttachmentsDTCols.SOURCE_FILE_NAME]);
                            strCCMd5 = System.Convert.ToString(objCurrentDR[Mail_DataStore.AttachmentsDTCols.READER_MD5]);
                            strAttachmentName = System.Convert.ToString(objCurrentDR[Mail_DataStore.AttachmentsDTCols.ATTACHMENT_NAME]);

                            if (objReader_MailBookmarks_DicList.ContainsKey(strCCMd5))
                            {
                                objReader_MailBookmarks_DicList[strCCMd5].Add(strCompAttachmentID);
                            }
                            else
                            {
                                objReader_MailBookmarks_DicList.Add(strCCMd5, new List<string>());
                                objReader_MailBookmarks_DicList[strCCMd5].Add(strCompAttachmentID);
                            }
                            
                            objLogEvidenceDesc.Add("Bookmark attachment :" + strFileName + " Subject :" + strSubject + " Attachment file name :" + strAttachmentName);
                            objLogEvidenceTag.Add(TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.EventLabel.Added);
                            if (EntryAddedToEvidenceListEvent != null)
                                EntryAddedToEvidenceListEvent(i + 1);
                        }
                        catch (Exception eHandle)
                        {
                            m_objLogFile.LogError(CLASS_NAME, strMethodName, "for->attachments", eHandle);
                        }
                    }

                    // The attachment batch is logged in one AddLog call, the same as the mails.
                    AddLog(MessageClass.i_CurrentCaseID, objLogEvidenceDesc, objLogEvidenceTag);
                }

                
                // Updates Bookmarks table
                Boolean s_BBMd5 = UpdateBookmarks_DB(objReader_MailBookmarks_DicList, objParams.EvidenceType, true);
                // Succeed reflects only the UpdateBookmarks_DB result for the grouped IDs.
                objResult.Succeed = s_BBMd5;
                if (objParams.EvidenceList != null)
                {
                    // BookMarkedCount is the full list length, even when the loop stopped early or
                    // rows were skipped.
                    objResult.BookMarkedCount = objParams.EvidenceList.Count;
                }
            }
            catch (Exception eResult)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, eResult);
            }
            return objResult;
        }

        /// <summary>
        /// The IAsyncResult parameter matches the AsyncCallback delegate shape but is not read.
        /// Subscribers to the completion event always receive 0.
        /// </summary>
        private void RaiseEventOnBookMarksCompletion(IAsyncResult asyncResult)
        {
            try
            {
                int i_Param = 0;
                if (AllEntriesAddedToEvidenceListEvent != null)
                    AllEntriesAddedToEvidenceListEvent(i_Param);
            }
            catch (Exception updateEx)
            {
                m_objLogFile.LogError(CLASS_NAME, "RaiseEventOnBookMarksCompletion", updateEx);
            }
        }

        /// <summary>
        /// Bookmarks search results in which each list item is a MailID or an AttachmentID. Null
        /// items and other types are skipped silently. Mail IDs and attachment IDs are grouped by
        /// reader MD5 in separate dictionaries, logged together in one AddLog call, and written
        /// with two UpdateBookmarks_DB calls. Progress events are raised only for mails.
        /// </summary>
        internal BookMarksReturnType AddSearchDataToEvidenceList(object p_Params)
        {
            string strMethodName = "AddSearchDataToEvidenceList";
            string strSourceFile = string.Empty;
            string strCCMd5 = string.Empty;
            string strFileName = string.Empty;
            string strCompMailID = string.Empty;
            string strCompMailSubject = string.Empty;
            string strCompAttachmentID = string.Empty;
            string strAttachmentName = string.Empty;
            MailID objMailID = null;
            AttachmentID objAttachmentID = null;
            List<string> objLogEvidenceDesc = null;
            List<TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.EventLabel> objLogEvidenceTag = null;
            Dictionary<string, List<string>> objReader_MailBookmarks_DicList = null;
            Dictionary<string, List<string>> objReader_AttachmentBookmark_DicList = null;
            BookMarksReturnType objResult = new BookMarksReturnType();
            try
            {
                AddDataToEvidenceListParams objParams = (AddDataToEvidenceListParams)p_Params;
                if (objParams.EvidenceList != null && objParams.EvidenceList.Count > 0)
                {
                    objLogEvidenceDesc = new List<string>();
                    objLogEvidenceTag = new List<TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.EventLabel>();
                    objReader_MailBookmarks_DicList = new Dictionary<string, List<string>>();
                    objReader_AttachmentBookmark_DicList = new Dictionary<string, List<string>>();
                    for (int i = 0; i < objParams.EvidenceList.Count; i++)
                    {
                        try
                        {
                            // The stop flag is checked before each item; items already handled
                            // remain in the batch.
                            if (MailExaminer.Classes.MessageClass.AddBookMark_StopClicked)
                            {
                                break;
                            }
                            if (objParams.EvidenceList[i] != null)
                            {
                                if (objParams.EvidenceList[i] is MailID)
                                {
                                    objMailID = objParams.EvidenceList[i] as MailID;
                                    // The source file path and its MD5 are both resolved from the
                                    // reader GUID of the mail's mailbox.
                                    strFileName = GetSourceFilePathFromReaderGUID(objMailID.m_objFolderID.m_objMailboxId.m_strReaderID);
                                    strCCMd5 = GetSourceFileMd5FromReaderGUID(objMailID.m_objFolderID.m_objMailboxId.m_strReaderID);
                                    strCompMailID = objMailID.GetUniqueID();
                                    if (objReader_MailBookmarks_DicList.ContainsKey(strCCMd5))
                                    {
                                        objReader_MailBookmarks_DicList[strCCMd5].Add(strCompMailID);
                                    }
                                    else
                                    {
                                        objReader_MailBookmarks_DicList.Add(strCCMd5, new List<string>());
                                        objReader_MailBookmarks_DicList[strCCMd5].Add(strCompMailID);
                                    }
                                    
                                    // The subject is looked up by rebuilding a MailID from its
                                    // unique ID, and only when the eGetSearchCellValue delegate is
                                    // set.
                                    if (eGetSearchCellValue != null)
                                        strCompMailSubject = System.Convert.ToString(eGetSearchCellValue(MailID.GetMailIDObject(strCompMailID), Mail_DataStore.MailsDTCols.SUBJECT));
                                    objLogEvidenceDesc.Add("Bookmark mail :" + strFileName + " Subject :" + strCompMailSubject);
                                    objLogEvidenceTag.Add(TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.EventLabel.Added);
                                    if (EntryAddedToEvidenceListEvent != null)
                                        EntryAddedToEvidenceListEvent(i + 1);
                                    strFileName = null;
                                    objMailID = null;
                                }
                                else if (objParams.EvidenceList[i] is AttachmentID)
                                {
                                    objAttachmentID = objParams.EvidenceList[i] as AttachmentID;
                                    strCompAttachmentID = objAttachmentID.GetUniqueID();
                                    // The attachment's item ID must be a MailID. Otherwise the
                                    // cast throws, the per-item catch logs it, and the attachment
                                    // is skipped.
                                    objMailID = (MailID)objAttachmentID.m_objItemID;
                                    strFileName = GetSourceFilePathFromReaderGUID(objMailID.m_objFolderID.m_objMailboxId.m_strReaderID);
                                    strCCMd5 = GetSourceFileMd5FromReaderGUID(objMailID.m_objFolderID.m_objMailboxId.m_strReaderID);

                                    // The below function retrieves the Mail subject, attachment belongs to (it may be parent and child mails also)
                                    strCompMailSubject = getParentSubjectByParentType(objAttachmentID, out strFileName);

                                    // The attachment name comes from the search grid through the
                                    // same delegate, using a rebuilt AttachmentID.
                                    if (eGetSearchCellValue != null)
                                        strAttachmentName = System.Convert.ToString(eGetSearchCellValue(AttachmentID.GetAttachmentIDObject(strCompAttachmentID), Mail_DataStore.AttachmentsDTCols.ATTACHMENT_NAME));

                                    // Attachment IDs go into their own dictionary so they can be
                                    // written as attachment bookmarks rather than mail bookmarks.
                                    if (objReader_AttachmentBookmark_DicList.ContainsKey(strCCMd5))
                                    {
                                        objReader_AttachmentBookmark_DicList[strCCMd5].Add(strCompAttachmentID);
                                    }
                                    else
                                    {
                                        objReader_AttachmentBookmark_DicList.Add(strCCMd5, new List<string>());
                                        objReader_AttachmentBookmark_DicList[strCCMd5].Add(strCompAttachmentID);
                                    }
                                    
                                    objLogEvidenceDesc.Add("Bookmark attachment :" + strFileName + " Attachment file name :" + strAttachmentName + " Subject :" + strCompMailSubject);
                                    objLogEvidenceTag.Add(TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.EventLabel.Added);
                                    objAttachmentID = null;
                                }
                            }
                        }
                        catch (Exception eHandle)
                        {
                            m_objLogFile.LogError(CLASS_NAME, strMethodName, "for->mails", eHandle);
                        }
                    }

                    AddLog(MessageClass.i_CurrentCaseID, objLogEvidenceDesc, objLogEvidenceTag);

                    #region "-- Updating BookMark in Db --"
                    // The two table updates are tracked separately so that the results can be
                    // combined below.
                    Boolean blResultMailsBBMd5 = false;
                    Boolean blResultAttBBMd5 = false;
                    // Updates Bookmarks table
                    blResultMailsBBMd5 = UpdateBookmarks_DB(objReader_MailBookmarks_DicList, MessageClass.EvidenceType.Mails, true);
                    blResultAttBBMd5 = UpdateBookmarks_DB(objReader_AttachmentBookmark_DicList, MessageClass.EvidenceType.Attachment, true);
                    if (objParams.EvidenceList != null)
                    {
                        objResult.BookMarkedCount = objParams.EvidenceList.Count;
                    }
                    // Succeed is true when either update succeeded. A batch of only mails
                    // therefore gets the mail update's result.
                    if (blResultMailsBBMd5 || blResultAttBBMd5)
                    {
                        objResult.Succeed = true;
                    }
                    else
                    {
                        objResult.Succeed = false;
                    }
                    #endregion

                }
            }
            catch (Exception eResult)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, eResult);
            }
            finally
            {
                p_Params = null;
            }
            return objResult;
        }

        /// <summary>
        /// Creates m_dTblContactEvidences if needed and adds each contact column only when it is
        /// missing, so repeated calls keep existing columns and rows. CheckBox and HasAttachment
        /// are Boolean, IsAttachment holds an Image, ContactID holds the ContactID object, and the
        /// rest are strings. Errors are logged under "AddToContactEvidenceDT".
        /// </summary>
        private void AddContactEvidenceDTCols()
        {
            try
            {
                if (m_dTblContactEvidences == null)
                {
                    m_dTblContactEvidences = new System.Data.DataTable();
                }
                String strColName = "CheckBox";
                if (!m_dTblContactEvidences.Columns.Contains(strColName))
                {
                    m_dTblContactEvidences.Columns.Add(strColName, typeof(Boolean));
                }
                strColName = "IsAttachment";
                if (!m_dTblContactEvidences.Columns.Contains(strColName))
                {
                    m_dTblContactEvidences.Columns.Add(strColName, typeof(System.Drawing.Image));
                }
                strColName = "HasAttachment";
                if (!m_dTblContactEvidences.Columns.Contains(strColName))
                {
                    m_dTblContactEvidences.Columns.Add(strColName, typeof(Boolean));
                }
                strColName = "FullName";
                if (!m_dTblContactEvidences.Columns.Contains(strColName))
                {
                    // DataColumnCollection.Add with only a name creates a string column.
                    m_dTblContactEvidences.Columns.Add(strColName);
                }
                strColName = "Company";
                if (!m_dTblContactEvidences.Columns.Contains(strColName))
                {
                    m_dTblContactEvidences.Columns.Add(strColName);
                }
                strColName = "Designation";
                if (!m_dTblContactEvidences.Columns.Contains(strColName))
                {
                    m_dTblContactEvidences.Columns.Add(strColName);
                }
                strColName = "EmailAddress1";
                if (!m_dTblContactEvidences.Columns.Contains(strColName))
                {
                    m_dTblContactEvidences.Columns.Add(strColName);
                }
                strColName = "EmailAddress2";
                if (!m_dTblContactEvidences.Columns.Contains(strColName))
                {
                    m_dTblContactEvidences.Columns.Add(strColName);
                }
                strColName = "EmailAddress3";
                if (!m_dTblContactEvidences.Columns.Contains(strColName))
                {
                    m_dTblContactEvidences.Columns.Add(strColName);
                }
                strColName = "BusinessPhone1";
                if (!m_dTblContactEvidences.Columns.Contains(strColName))
                {
                    m_dTblContactEvidences.Columns.Add(strColName);
                }
                strColName = "HomePhone1";
                if (!m_dTblContactEvidences.Columns.Contains(strColName))
                {
                    m_dTblContactEvidences.Columns.Add(strColName);
                }
                strColName = "MobilePhone1";
                if (!m_dTblContactEvidences.Columns.Contains(strColName))
                {
                    m_dTblContactEvidences.Columns.Add(strColName);
                }
                strColName = "FolderIDString";
                if (!m_dTblContactEvidences.Columns.Contains(strColName))
                {
                    m_dTblContactEvidences.Columns.Add(strColName);
                }
                strColName = "UniqueContactID";
                if (!m_dTblContactEvidences.Columns.Contains(strColName))
                {
                    m_dTblContactEvidences.Columns.Add(strColName);
                }
                strColName = "ContactID";
                if (!m_dTblContactEvidences.Columns.Contains(strColName))
                {
                    // This typed column stores the ContactID object itself, not its string form.
                    m_dTblContactEvidences.Columns.Add(strColName, typeof(TORTEZA.SysMessagingItems.ContactID));
                }
                // Reviewer columns are added after all contact columns are present.
                AddReviewerCols();
            }
            catch (Exception updateEx)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddToContactEvidenceDT", updateEx);
            }
        }
        #endregion        
    }
}
