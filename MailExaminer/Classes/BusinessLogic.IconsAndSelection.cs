/*
 * Maps icon categories to image indexes and icon file bytes, passes through the manager's lists of
 * source types, destination types and naming conventions, writes comments on mails or attachments,
 * and keeps the selection dictionaries used for export. Selections are grouped by unique folder ID
 * into ExportValue entries that hold the case ID, reader MD5, folder ID and a list of item IDs.
 * The string MessageClass.m_strCurrentContext decides whether the evidence-list dictionaries or
 * the ordinary ones are changed. Most methods catch and log their exceptions and return a fallback
 * such as null, 404 or Default, so callers must check the result. GetFilterString reads
 * m_SupportedSourceTypes, which only GetAllSupportedSourceTypes fills, so that call must come
 * first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using MailXaminerCommonUtility;
using Logger;
using System.IO;
using MailXaminerAmazonReviewerClient;
using MailExaminer.Classes;
using System.ServiceModel;
using System.Linq;
using TORTEZA.SysMessagingItems;

namespace MailExaminer.Classes
{
    public partial class BusinessLogic
    {

        #region iconManager

        /// <summary>
        /// Finds the row in m_dtReadersAndIcon whose Category equals the lowercased argument, so
        /// rows must be stored in lowercase to match. It returns the parsed ImageIndex, or 404 when
        /// there is no row, the value does not parse, or anything throws. For example, ImageIndex
        /// "7" gives 7 and "x" gives 404. A null Category throws on ToLower, is logged, and also
        /// gives 404.
        /// </summary>
        internal int GetCategoryIconImageIndex(string Category)
        {
            string strImageIndex = null;
            // The same fallback is returned on every failure path below.
            int iImageIndex = 404;
            try
            {
                // The filter is built by concatenation. A category that contains a single quote
                // makes an invalid expression, which throws into the catch and leaves 404.
                DataRow[] drows = m_dtReadersAndIcon.Select("Category='" + Category.ToLower() + "'");
                if (drows == null || drows.Length == 0)
                {
                    // Throwing sends the miss through the catch, so it is logged and the fallback
                    // is kept.
                    throw new Exception("Unable to get imageIndex for category '" + Category + "'");
                }
                // If several rows share a category, only the first is used.
                strImageIndex = Convert.ToString(drows[0]["ImageIndex"]);
                Boolean bImageIndex = Int32.TryParse(strImageIndex, out iImageIndex);
                if (!bImageIndex)
                {
                    // When TryParse fails it writes 0 to the out variable, so the fallback has to
                    // be set again here.
                    iImageIndex = 404;
                }
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetCategoryIconImageIndex", e);
            }
            return iImageIndex;
        }

        /// <summary>
        /// Reads from m_dtCategoryAndIcon, not from the table built by
        /// GetBlankCategoryIconDataTable. The category is matched as given, without lowercasing. It
        /// returns the whole file named in IconPath, or null when no row matches or the read fails.
        /// </summary>
        internal byte[] GetCategoryIconImage(string Category)
        {
            byte[] rImageIndex = null;
            try
            {
                DataRow[] drows = m_dtCategoryAndIcon.Select("Category='" + Category + "'");
                if (drows != null && drows.Length > 0 && drows[0] != null)
                {
                    // A missing file, a bad path or a DBNull path (which converts to an empty
                    // string) makes ReadAllBytes throw. The catch then leaves the result null.
                    rImageIndex = File.ReadAllBytes(Convert.ToString(drows[0]["IconPath"]));
                }
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetCategoryIconImage", e);
            }
            return rImageIndex;
        }

        /// <summary>
        /// Replaces m_dtReadersAndIcon with a new empty table and returns that same instance. Rows
        /// the caller adds to it are therefore what GetCategoryIconImageIndex searches, and rows
        /// added earlier are dropped. ImageIndex is a string column, which is why the lookup parses
        /// it.
        /// </summary>
        internal DataTable GetBlankCategoryIconDataTable()
        {
            try
            {
                m_dtReadersAndIcon = new DataTable();
                DataColumn dlmSourceFile = new DataColumn();
                // Type.GetType("System.String") gives the same type as typeof(string). All three
                // columns are strings.
                dlmSourceFile.DataType = System.Type.GetType("System.String");
                dlmSourceFile.ColumnName = "Category";
                m_dtReadersAndIcon.Columns.Add(dlmSourceFile);

                dlmSourceFile = new DataColumn();
                dlmSourceFile.DataType = System.Type.GetType("System.String");
                dlmSourceFile.ColumnName = "IconPath";
                m_dtReadersAndIcon.Columns.Add(dlmSourceFile);

                dlmSourceFile = new DataColumn();
                dlmSourceFile.DataType = System.Type.GetType("System.String");
                dlmSourceFile.ColumnName = "ImageIndex";
                m_dtReadersAndIcon.Columns.Add(dlmSourceFile);
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetBlankCategoryIconDataTable", e);
            }
            return m_dtReadersAndIcon;
        }

        #endregion

        #region Manager

        /// <summary>
        /// Returns the manager's dictionary as it is, or null if the manager throws.
        /// </summary>
        internal Dictionary<String, Object> GetAllSupportedSourceTypesDictionary()
        {
            Dictionary<String, Object> dictSrcType = null;
            try
            {
                dictSrcType = m_objManager.GetAllSupportedSourceTypesDictionary();
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAllSupportedSourceTypes", e);
            }
            return dictSrcType;
        }

        /// <summary>
        /// Stores the manager's list in m_SupportedSourceTypes as well as returning it, and
        /// GetFilterString reads that field. If the manager throws, the field keeps the empty list
        /// created here, and GetFilterString then fails its count check and returns null.
        /// </summary>
        internal ArrayList GetAllSupportedSourceTypes()
        {
            m_SupportedSourceTypes = new ArrayList();
            try
            {
                m_SupportedSourceTypes = m_objManager.GetAllSupportedSourceTypes();
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAllSupportedSourceTypes", e);
            }
            return m_SupportedSourceTypes;
        }

        /// <summary>
        /// Returns the manager's list of destination types, or null on failure. The ArrayList
        /// created first is replaced straight away by the manager's result.
        /// </summary>
        internal ArrayList GetDestinationTypes()
        {
            ArrayList arrLstDestinitionTypes = null;
            try
            {
                arrLstDestinitionTypes = new ArrayList();
                arrLstDestinitionTypes = m_objManager.GetAllSupportedDestinationTypes();
                return arrLstDestinitionTypes;
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetDestinationTypes", e);
            }
            return null;
        }

        /// <summary>
        /// Same pattern as GetDestinationTypes, using the manager's naming conventions. It returns
        /// null when the manager throws.
        /// </summary>
        internal ArrayList GetNamingConventions()
        {
            ArrayList arrLstDestinitionTypes = null;
            try
            {
                arrLstDestinitionTypes = new ArrayList();
                arrLstDestinitionTypes = m_objManager.GetNamingConventions();
                return arrLstDestinitionTypes;
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetDestinationTypes", e);
            }
            return null;
        }

        /// <summary>
        /// To get the extension of the Selected Export Type
        /// </summary>
        internal string GetSelectedExportTypeExtension(string f_strSelExpType)
        {
            // Stays null when no writer name matches or when anything throws.
            string strSelectedExportTypeExtension = null;
            try
            {
                // Asks the manager for a new list on each call; nothing is cached. A null list
                // makes the foreach throw into the outer catch, which returns null.
                ArrayList arrDestinationTypes = GetDestinationTypes();

                // The cast to WriterDetails happens at the foreach step, outside the inner try. An
                // element of another type therefore ends the whole loop through the outer catch.
                // The name match is exact and case-sensitive, unlike GetFilterString, which
                // lowercases both sides.
                foreach (MailExaminerManager.MailExaminerManager.WriterDetails objDestType in arrDestinationTypes)
                {
                    try
                    {
                        if (objDestType.Name == f_strSelExpType)
                        {
                            // The first matching writer wins.
                            strSelectedExportTypeExtension = objDestType.Extensions;
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "GetSelectedExportTypeExtension", "foreach", ex);
                    }
                }
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetSelectedExportTypeExtension", e);
            }
            return strSelectedExportTypeExtension;
        }

        /// <summary>
        /// To get the Result evedince type for all evedince tabs
        /// </summary>
        internal MessageClass.EvidenceTab GetEvidenceType(string SelectedEvidenceTreeNodeText)
        {
            // Strips the count from the node text with GetEvidenceTreeNodeTextWithoutCount, then
            // compares the result case-insensitively with the mail, attachment and all tab names.
            // Any other text keeps Default. A null result throws on ToLower, is logged, and also
            // returns Default.
            string strEvidenceTreeNode = null;
            MessageClass.EvidenceTab EvidenceType = MessageClass.EvidenceTab.Default;
            try
            {
                strEvidenceTreeNode = GetEvidenceTreeNodeTextWithoutCount(SelectedEvidenceTreeNodeText);
                if (strEvidenceTreeNode.ToLower() == MessageClass.constants.EvidenceListConstants.MailTabName.ToLower())
                {
                    EvidenceType = MessageClass.EvidenceTab.Mails;
                }
                else if (strEvidenceTreeNode.ToLower() == MessageClass.constants.EvidenceListConstants.AttachmentTabName.ToLower())
                {
                    EvidenceType = MessageClass.EvidenceTab.Attachment;
                }
                else if (strEvidenceTreeNode.ToLower() == MessageClass.constants.EvidenceListConstants.AllNodeName.ToLower())
                {
                    EvidenceType = MessageClass.EvidenceTab.All;
                }
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetEvidenceType", e);
            }
            return EvidenceType;
        }

        /// <summary>
        /// To add comments into mails
        /// </summary>
        internal void AddcommentsToEvidence_DB(MessageClass.EvidenceType p_EvedType, DataTable p_ItemEvedDt, string p_strId, string p_strComment)
        {
            // Writes the comment into the matching row of p_ItemEvedDt first, then sends it to
            // storage twice: once with an equality filter on the ID column and once with an
            // IN-clause list. Both calls use the reader MD5 read from that row. If either storage
            // call throws, the in-memory row already holds the new comment.
            string strReaderMd5 = string.Empty;
            string strCompItemIdColumnName = string.Empty;
            TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter[] arrFilters = null;
            string[] strColumn = null;
            string[] strCommentComments = null;
            TORTEZA.PrinoVex.MailExaminer.StorageFramework.TableType tableName = TORTEZA.PrinoVex.MailExaminer.StorageFramework.TableType.MailsTable;
            List<string> CompItemId = null;
            try
            {
                strCommentComments = new string[] { p_strComment };
                CompItemId = new List<string>();
                // When no row has the given ID, dr[0] throws IndexOutOfRangeException. Nothing is
                // then written to the table or to storage.
                DataRow[] dr = null; ;
                switch (p_EvedType)
                {
                    case MessageClass.EvidenceType.Mails:
                        arrFilters = new TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter[] { new TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter("CompMailId", TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator.Equal, p_strId) };
                        strColumn = new string[] { "Comments" };
                        tableName = TORTEZA.PrinoVex.MailExaminer.StorageFramework.TableType.MailsTable;
                        strCompItemIdColumnName = "CompMailId";
                        // The ID is placed inside quotes in the filter expression, so an ID
                        // containing a quote makes Select throw.
                        dr = p_ItemEvedDt.Select(Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID + "='" + p_strId + "'");
                        dr[0][Mail_DataStore.MailsDTCols.COMMENTS] = p_strComment;
                        // The reader MD5 comes from the same row and is the first argument of both
                        // update calls.
                        strReaderMd5 = Convert.ToString(dr[0][Mail_DataStore.MailsDTCols.READER_MD5]);
                        break;

                    case MessageClass.EvidenceType.Attachment:
                        arrFilters = new TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter[] { new TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter("CompAttachId", TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator.Equal, p_strId) };
                        strColumn = new string[] { "Comments_Attach" };
                        tableName = TORTEZA.PrinoVex.MailExaminer.StorageFramework.TableType.AttachmentTable;
                        strCompItemIdColumnName = "CompAttachId";
                        // Same steps as the mail case, using the attachment table, the
                        // Comments_Attach column and the CompAttachId column.
                        dr = p_ItemEvedDt.Select(Mail_DataStore.AttachmentsDTCols.COMPLETE_ATTACHMENT_ID + "='" + p_strId + "'");
                        dr[0][Mail_DataStore.AttachmentsDTCols.COMMENTS] = p_strComment;
                        strReaderMd5 = Convert.ToString(dr[0][Mail_DataStore.AttachmentsDTCols.READER_MD5]);
                        break;
                }
                // The IN-clause update takes a list, so the single ID is wrapped in a one-element
                // list.
                CompItemId.Add(p_strId);
                // The two updates run in order. If the first throws, the second is skipped and
                // only the log records it.
                m_objManager.UpdateRecord(strReaderMd5, MessageClass.i_CurrentCaseID, tableName, strColumn, strCommentComments, arrFilters, TORTEZA.PrinoVex.MailExaminer.StorageFramework.Logical_Operator.AND);
                m_objManager.UpdateRecordINClause(strReaderMd5, MessageClass.i_CurrentCaseID, tableName, strColumn, strCommentComments, CompItemId, strCompItemIdColumnName);
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddcommentsToEvidence_DB", e);
            }
        }
        #endregion

        /// <summary>
        /// To add or remove MailIds in the evidence export dictionary
        /// </summary>
        internal void AddOrDeleteSelectedItemFromEvidenceDict(TORTEZA.SysMessagingItems.MailID p_objMailId, Boolean p_bAddOrRemove)
        {
            // Adds or removes one mail in m_dicExpEvidenceMails, keyed by the mail's unique folder
            // ID. Adding creates the folder entry if needed and skips a mail already listed with
            // the same unique ID. Removing takes the mail out and drops the folder key once its
            // list is empty. A null mail ID does nothing.
            string strFn = "AddOrDeleteSelectedItemFromEvidenceDict";
            string strUniqueFolderId = string.Empty;
            string strReaderMd5 = string.Empty;
            try
            {
                if (p_objMailId != null)
                {
                    strUniqueFolderId = p_objMailId.m_objFolderID.GetUniqueFolderID();
                    // The reader MD5 is computed on both paths, but it is only stored when a new
                    // folder entry is created.
                    strReaderMd5 = GetSourceFileMd5FromReaderGUID(p_objMailId.m_objFolderID.m_objMailboxId.m_strReaderID);
                    if (p_bAddOrRemove)
                    {
                        // The dictionary is created here only on the add path. The remove path
                        // expects it to exist; when it is null, ContainsKey throws into the catch
                        // and is logged.
                        if (m_dicExpEvidenceMails == null)
                            m_dicExpEvidenceMails = new Dictionary<String, ExportValue>();

                        if (m_dicExpEvidenceMails.ContainsKey(strUniqueFolderId))
                        {
                            ExportValue ExpValTmp;
                            m_dicExpEvidenceMails.TryGetValue(strUniqueFolderId, out ExpValTmp);
                            if (IndexOfItemId(ExpValTmp.MailIdList, p_objMailId) < 0)
                            {
                                ExpValTmp.MailIdList.Add(p_objMailId);
                                // ExportValue accepts null elsewhere in this file, so it is a
                                // reference type. The list was already changed in place, and this
                                // line stores the same object again.
                                m_dicExpEvidenceMails[strUniqueFolderId] = ExpValTmp;
                            }
                        }
                        else
                        {
                            ExportValue ExpVal = new ExportValue();
                            ExpVal.CaseId = MessageClass.i_CurrentCaseID;
                            ExpVal.ReaderMd5 = strReaderMd5;
                            ExpVal.FolderID = p_objMailId.m_objFolderID;
                            ExpVal.MailIdList = new ArrayList();
                            ExpVal.MailIdList.Add(p_objMailId);
                            m_dicExpEvidenceMails.Add(strUniqueFolderId, ExpVal);
                        }
                    }
                    else
                    {
                        if (m_dicExpEvidenceMails.ContainsKey(strUniqueFolderId))
                        {
                            ExportValue ExpValTmp;
                            m_dicExpEvidenceMails.TryGetValue(strUniqueFolderId, out ExpValTmp);
                            int iListed = IndexOfItemId(ExpValTmp.MailIdList, p_objMailId);
                            if (iListed >= 0)
                            {
                                ExpValTmp.MailIdList.RemoveAt(iListed);
                            }
                            // The count is checked whether or not anything was removed, so a
                            // folder key with an already empty list is dropped too.
                            if (ExpValTmp.MailIdList.Count == 0)
                            {
                                m_dicExpEvidenceMails.Remove(strUniqueFolderId);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, strFn, e);
            }
        }

        /// <summary>
        /// Same add and remove rules as AddOrDeleteSelectedItemFromEvidenceDict. Here the context
        /// string picks the target: m_dicExpEvidenceMails in the evidence list, m_dicExpMails
        /// everywhere else. The caller supplies the reader MD5 instead of it being looked up.
        /// Neither dictionary is created here, so both must already exist.
        /// </summary>
        internal void AddMailIdToSelectedList(TORTEZA.SysMessagingItems.MailID ObjMailId, String p_ReaderMD5, Boolean p_blAdd)
        {
            MailID objMailId = null;
            try
            {
                if (ObjMailId == null)
                {
                    throw new Exception("MailID object is null.");
                }
                objMailId = ObjMailId;
                String strFolderUID = objMailId.m_objFolderID.GetUniqueFolderID();
                if (p_blAdd == true)
                {
                    // The context string must match exactly, including case. Any other value, null
                    // included, selects the ordinary export dictionary.
                    if (MessageClass.m_strCurrentContext == "exNavigationPanel_EvidenceList")
                    {
                        if (m_dicExpEvidenceMails.ContainsKey(strFolderUID))
                        {
                            ExportValue ExpValTmp;
                            m_dicExpEvidenceMails.TryGetValue(strFolderUID, out ExpValTmp);

                            if (IndexOfItemId(ExpValTmp.MailIdList, objMailId) < 0)
                            {
                                ExpValTmp.MailIdList.Add(objMailId);
                                m_dicExpEvidenceMails[strFolderUID] = ExpValTmp;
                            }
                        }
                        else
                        {
                            ExportValue ExpVal = new ExportValue();
                            ExpVal.ReaderMd5 = p_ReaderMD5;
                            ExpVal.CaseId = MessageClass.i_CurrentCaseID;
                            ExpVal.FolderID = objMailId.m_objFolderID;
                            ExpVal.MailIdList = new ArrayList();
                            ExpVal.MailIdList.Add(objMailId);
                            m_dicExpEvidenceMails.Add(strFolderUID, ExpVal);
                        }
                    }
                    else
                    {
                        if (m_dicExpMails.ContainsKey(strFolderUID))
                        {
                            ExportValue ExpValTmp;
                            m_dicExpMails.TryGetValue(strFolderUID, out ExpValTmp);

                            if (IndexOfItemId(ExpValTmp.MailIdList, objMailId) < 0)
                            {
                                ExpValTmp.MailIdList.Add(objMailId);
                                m_dicExpMails[strFolderUID] = ExpValTmp;
                            }
                        }
                        else
                        {
                            ExportValue ExpVal = new ExportValue();
                            ExpVal.CaseId = MessageClass.i_CurrentCaseID;
                            ExpVal.FolderID = objMailId.m_objFolderID;
                            ExpVal.ReaderMd5 = p_ReaderMD5;
                            ExpVal.MailIdList = new ArrayList();
                            ExpVal.MailIdList.Add(objMailId);
                            m_dicExpMails.Add(strFolderUID, ExpVal);
                        }
                    }
                }
                else
                {
                    if (MessageClass.m_strCurrentContext == "exNavigationPanel_EvidenceList")
                    {
                        if (m_dicExpEvidenceMails.ContainsKey(strFolderUID))
                        {
                            ExportValue ExpValTmp;
                            m_dicExpEvidenceMails.TryGetValue(strFolderUID, out ExpValTmp);
                            int iListed = IndexOfItemId(ExpValTmp.MailIdList, objMailId);
                            if (iListed >= 0)
                            {
                                ExpValTmp.MailIdList.RemoveAt(iListed);
                            }
                            if (ExpValTmp.MailIdList.Count == 0)
                            {
                                m_dicExpEvidenceMails.Remove(strFolderUID);
                            }
                        }
                    }
                    else
                    {
                        if (m_dicExpMails.ContainsKey(strFolderUID))
                        {
                            // The new ExportValue is overwritten at once by TryGetValue, because
                            // the key is known to exist.
                            ExportValue ExpValTmp = new ExportValue();
                            m_dicExpMails.TryGetValue(strFolderUID, out ExpValTmp);
                            int iListed = IndexOfItemId(ExpValTmp.MailIdList, objMailId);
                            if (iListed >= 0)
                            {
                                ExpValTmp.MailIdList.RemoveAt(iListed);
                                // Unlike the evidence branch, the empty check runs only after a
                                // mail was actually removed.
                                if (ExpValTmp.MailIdList.Count == 0)
                                {
                                    m_dicExpMails.Remove(strFolderUID);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddMailIdToSelectedList", e);
            }
        }

        /// <summary>
        /// Sorts each ID by its lowercased full type name. Mail and contact IDs go to their own
        /// lists. An attachment ID is added as its parent mail, and other types are ignored. A null
        /// item or a failed cast throws into the outer catch, which also skips the items after it.
        /// In bulk mode items collect in the search dictionaries; otherwise each call replaces the
        /// single-item dictionary.
        /// </summary>
        internal void AddMailAndAttachmentInSearchExportDic(ArrayList p_arrLstIds, Boolean p_bIsAddBulk)
        {
            try
            {
                foreach (var item in p_arrLstIds)
                {
                    switch (item.GetType().ToString().ToLower())
                    {
                        case ("torteza.sysmessagingitems.mailid"):
                            AddMailToSearchList((MailID)item, p_bIsAddBulk);
                            break;

                        case ("torteza.sysmessagingitems.contactid"):
                            AddContactToSearchList((ContactID)item, p_bIsAddBulk);
                            break;

                        case ("torteza.sysmessagingitems.attachmentid"):
                            // The attachment's parent item ID is cast to MailID. A parent of
                            // another type throws InvalidCastException and stops the loop.
                            AddMailToSearchList((MailID)((AttachmentID)item).m_objItemID, p_bIsAddBulk);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddMailAndAttachmentInSearchExportDic", ex);
            }
        }

        /// <summary>
        /// Without bulk mode, m_dicExpSingleMail is cleared first, so afterwards it holds only this
        /// contact's folder entry. In bulk mode the contact is appended to m_dicExpSearchContacts
        /// with no duplicate check. The same contact added twice is therefore listed twice. Contact
        /// entries get no ReaderMd5.
        /// </summary>
        private void AddContactToSearchList(ContactID p_objContactId, Boolean p_bIsAddBulk)
        {
            String strFolderUID = null;
            ExportValue ExpVal = null;
            try
            {
                strFolderUID = p_objContactId.m_objFolderID.GetUniqueFolderID();
                if (!p_bIsAddBulk)
                {
                    m_dicExpSingleMail.Clear();
                    if (!m_dicExpSingleMail.ContainsKey(strFolderUID))
                    {
                        ExpVal = new ExportValue();
                        ExpVal.CaseId = MessageClass.i_CurrentCaseID;
                        ExpVal.FolderID = p_objContactId.m_objFolderID;
                        ExpVal.MailIdList = new ArrayList();
                        ExpVal.MailIdList.Add(p_objContactId);
                        m_dicExpSingleMail.Add(strFolderUID, ExpVal);
                    }
                    else
                    {
                        m_dicExpSingleMail.TryGetValue(strFolderUID, out ExpVal);
                        ExpVal.MailIdList.Add(p_objContactId);
                        m_dicExpSingleMail[strFolderUID] = ExpVal;
                    }
                }
                else
                {
                    if (!m_dicExpSearchContacts.ContainsKey(strFolderUID))
                    {
                        ExpVal = new ExportValue();
                        ExpVal.CaseId = MessageClass.i_CurrentCaseID;
                        ExpVal.FolderID = p_objContactId.m_objFolderID;
                        ExpVal.MailIdList = new ArrayList();
                        ExpVal.MailIdList.Add(p_objContactId);
                        m_dicExpSearchContacts.Add(strFolderUID, ExpVal);
                    }
                    else
                    {
                        m_dicExpSearchContacts.TryGetValue(strFolderUID, out ExpVal);
                        ExpVal.MailIdList.Add(p_objContactId);
                        m_dicExpSearchContacts[strFolderUID] = ExpVal;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddContactToSearchList", ex);
            }
        }

        /// <summary>
        /// Same pattern as AddContactToSearchList, with m_dicExpSearchMails for bulk mode, and the
        /// reader MD5 looked up from the mailbox's reader ID. Bulk adds skip the IndexOfItemId
        /// check that the selection methods use, so repeated mails are kept.
        /// </summary>
        private void AddMailToSearchList(MailID p_objMailId, Boolean p_bIsAddBulk)
        {
            string strUniqueFolderId=null;
            string ReaderMd5=string.Empty;
            ExportValue ExpVal = null;
            try
            {
                strUniqueFolderId = p_objMailId.m_objFolderID.GetUniqueFolderID();
                ReaderMd5 = GetSourceFileMd5FromReaderGUID(p_objMailId.m_objFolderID.m_objMailboxId.m_strReaderID);
                if (!p_bIsAddBulk)
                {
                    m_dicExpSingleMail.Clear();
                    if (!m_dicExpSingleMail.ContainsKey(strUniqueFolderId))
                    {
                        ExpVal = new ExportValue();
                        ExpVal.ReaderMd5 = ReaderMd5;
                        ExpVal.CaseId = MessageClass.i_CurrentCaseID;
                        ExpVal.FolderID = p_objMailId.m_objFolderID;
                        ExpVal.MailIdList = new ArrayList();
                        ExpVal.MailIdList.Add(p_objMailId);
                        m_dicExpSingleMail.Add(strUniqueFolderId, ExpVal);
                    }
                    else
                    {
                        m_dicExpSingleMail.TryGetValue(strUniqueFolderId, out ExpVal);
                        ExpVal.MailIdList.Add(p_objMailId);
                        m_dicExpSingleMail[strUniqueFolderId] = ExpVal;
                    }
                }
                else
                {
                    if (!m_dicExpSearchMails.ContainsKey(strUniqueFolderId))
                    {
                        ExpVal = new ExportValue();
                        ExpVal.ReaderMd5 = ReaderMd5;
                        ExpVal.CaseId = MessageClass.i_CurrentCaseID;
                        ExpVal.FolderID = p_objMailId.m_objFolderID;
                        ExpVal.MailIdList = new ArrayList();
                        ExpVal.MailIdList.Add(p_objMailId);
                        m_dicExpSearchMails.Add(strUniqueFolderId, ExpVal);
                    }
                    else
                    {
                        m_dicExpSearchMails.TryGetValue(strUniqueFolderId, out ExpVal);
                        ExpVal.MailIdList.Add(p_objMailId);
                        m_dicExpSearchMails[strUniqueFolderId] = ExpVal;
                    }
                }
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddMailToSearchList", e);
            }
        }

        /// <summary>
        /// Keys m_arrLstSearchAttachmentList by the attachment's unique ID and ignores repeats.
        /// Each entry is an ExportValue whose only set field is an empty Subject.
        /// </summary>
        private void addAttachmentIdToSearchList(AttachmentID p_objAttachmentId)
        {
            string strID = null;
            string Subject = null;
            ExportValue ExpVal = null;
            try
            {
                strID = p_objAttachmentId.GetUniqueID();
                if (!m_arrLstSearchAttachmentList.ContainsKey(strID))
                {
                    ExpVal = new ExportValue();
                    Subject = "";
                    ExpVal.Subject = Subject;
                    m_arrLstSearchAttachmentList.Add(strID, ExpVal);
                }
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "addAttachmentIdToSearchList", e);
            }
            finally
            {
                Subject = null;
                ExpVal = null;
                strID = null;
            }
        }

        /// <summary>
        /// Add Attach and its Mail to the selected Dic
        /// </summary>
        internal void AddAttachmentIdToSelectedList(String p_strCompAttachId, String p_strSubject,
          Dictionary<String, ExportValue> pExprtAttachmentAsMAilDic = null)
        {
            string strFn = "AddAttachmentIdToSelectedList";
            try
            {
                // With no dictionary passed in, a new one is made. In the non-evidence context the
                // parent mail entry then goes into a dictionary that is lost on return. Callers
                // that need the mail entries must pass their own.
                if (pExprtAttachmentAsMAilDic == null)
                    pExprtAttachmentAsMAilDic = new Dictionary<String, ExportValue>();

                // The attachment entry records only case ID and subject; folder, reader MD5 and ID
                // list are left unset.
                ExportValue ExpVal = new ExportValue();
                ExpVal.CaseId = MessageClass.i_CurrentCaseID;
                ExpVal.Subject = p_strSubject;

                if (MessageClass.m_strCurrentContext == "exNavigationPanel_EvidenceList")
                {
                    // A repeat attachment is not added again, nor is its parent mail, so one
                    // removal takes out what one selection put in.
                    if (!m_ObjDicSelectedEvid_AttachId.ContainsKey(p_strCompAttachId))
                    {
                        m_ObjDicSelectedEvid_AttachId.Add(p_strCompAttachId, ExpVal);
                        // The evidence branch always uses m_dicExpEvidenceMails and ignores the
                        // dictionary argument.
                        AddOrRemoveMailEntry(ref m_dicExpEvidenceMails, p_strCompAttachId, true);
                    }
                }
                else
                {
                    if (!m_arrLstSelectedAttachmentItems.ContainsKey(p_strCompAttachId))
                    {
                        m_arrLstSelectedAttachmentItems.Add(p_strCompAttachId, ExpVal);
                        AddOrRemoveMailEntry(ref pExprtAttachmentAsMAilDic, p_strCompAttachId, true);
                    }
                }
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, strFn, e);
            }
        }

        /// <summary>
        /// Rebuilds the AttachmentID from its composite string and adds or removes its parent mail
        /// under the parent's unique folder ID. Adding appends the parent with no duplicate check,
        /// so each attachment adds one copy. Removing takes out the first copy found by
        /// IndexOfItemId. Example: attachments A1 and A2 of mail M in folder F give F the list [M,
        /// M]. Removing A1 leaves [M], and removing A2 empties the list and drops F.
        /// </summary>
        private void AddOrRemoveMailEntry(ref Dictionary<String, ExportValue> pExprtAttachmentAsMAilDic, String p_strCompAttachId, Boolean IsAdd)
        {
            AttachmentID ObjAttachId = null;
            string strUniqueFolderId = null;
            string ReaderMD5 = null;
            try
            {
                ObjAttachId = AttachmentID.GetAttachmentIDObject(p_strCompAttachId);
                strUniqueFolderId = ObjAttachId.m_objItemID.m_objFolderID.GetUniqueFolderID();
                if (IsAdd)
                {
                    // The reader MD5 is looked up only when adding, because only a new folder
                    // entry stores it.
                    ReaderMD5 = GetSourceFileMd5FromReaderGUID(ObjAttachId.m_objItemID.m_objFolderID.m_objMailboxId.m_strReaderID);
                    if (pExprtAttachmentAsMAilDic.ContainsKey(strUniqueFolderId))
                    {
                        ExportValue ExpValTmp;
                        pExprtAttachmentAsMAilDic.TryGetValue(strUniqueFolderId, out ExpValTmp);
                        ExpValTmp.MailIdList.Add(ObjAttachId.m_objItemID);
                        pExprtAttachmentAsMAilDic[strUniqueFolderId] = ExpValTmp;
                    }
                    else
                    {
                        ExportValue ExpVal = new ExportValue();
                        ExpVal.ReaderMd5 = ReaderMD5;
                        ExpVal.CaseId = MessageClass.i_CurrentCaseID;
                        ExpVal.FolderID = ObjAttachId.m_objItemID.m_objFolderID;
                        ExpVal.MailIdList = new ArrayList();
                        ExpVal.MailIdList.Add(ObjAttachId.m_objItemID);
                        pExprtAttachmentAsMAilDic.Add(strUniqueFolderId, ExpVal);
                    }
                }
                else
                {
                    if (pExprtAttachmentAsMAilDic.ContainsKey(strUniqueFolderId))
                    {
                        ExportValue ExpValTmp;
                        pExprtAttachmentAsMAilDic.TryGetValue(strUniqueFolderId, out ExpValTmp);
                        int iListed = IndexOfItemId(ExpValTmp.MailIdList, ObjAttachId.m_objItemID);
                        if (iListed >= 0)
                        {
                            ExpValTmp.MailIdList.RemoveAt(iListed);
                            // The folder key is dropped only when this removal emptied the list.
                            pExprtAttachmentAsMAilDic[strUniqueFolderId] = ExpValTmp;
                            if (ExpValTmp.MailIdList.Count == 0)
                            {
                                pExprtAttachmentAsMAilDic.Remove(strUniqueFolderId);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddOrRemoveMailEntry", e);
            }
        }

        /// <summary>
        /// Index of the first ID in the list with the same unique ID, or -1. The IDs are rebuilt
        /// from their strings on each tick, so they are matched by value, not by reference.
        /// </summary>
        private static int IndexOfItemId(ArrayList p_arrIds, GenericItemID p_objId)
        {
            // Scans the list in order. Elements that are not GenericItemID are skipped by the
            // as-cast. The IDs are compared with string equality, which is ordinal and
            // case-sensitive. There is no catch here: a null p_objId throws to the caller, and
            // every caller in this file wraps the call in its own try.
            for (int i = 0; i < p_arrIds.Count; i++)
            {
                GenericItemID objListed = p_arrIds[i] as GenericItemID;
                if (objListed != null && objListed.GetUniqueID() == p_objId.GetUniqueID())
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// To remove Attach from Attach Dic
        /// </summary>
        internal void RemoveAttachmentIdFromSelectedList(String p_strCompAttachId,
          Dictionary<String, ExportValue> pExprtAttachmentAsMAilDic = null)
        {
            // Removes the attachment key, then removes one parent mail copy through
            // AddOrRemoveMailEntry. The second step runs whether or not the key was present. In
            // the non-evidence context with no dictionary passed, AddOrRemoveMailEntry receives
            // null, fails in its own catch, and logs it there.
            try
            {
                if (MessageClass.m_strCurrentContext == "exNavigationPanel_EvidenceList")
                {
                    if (m_ObjDicSelectedEvid_AttachId.ContainsKey(p_strCompAttachId))
                    {
                        m_ObjDicSelectedEvid_AttachId.Remove(p_strCompAttachId);
                    }
                    AddOrRemoveMailEntry(ref m_dicExpEvidenceMails, p_strCompAttachId, false);
                }
                else
                {
                    if (m_arrLstSelectedAttachmentItems.ContainsKey(p_strCompAttachId))
                    {
                        m_arrLstSelectedAttachmentItems.Remove(p_strCompAttachId);
                    }
                    AddOrRemoveMailEntry(ref pExprtAttachmentAsMAilDic, p_strCompAttachId, false);

                }
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "RemoveAttachmentIdFromSelectedList", e);
            }
        }
        /// <summary>
        /// To get filter string in export embeded mail  dialog
        /// </summary>
        internal String GetFilterString(string SelectedType)
        {
            // Finds the source reader whose Name matches SelectedType ignoring case and turns its
            // comma-separated Extensions into a '|' prefix plus ';'-joined patterns. It returns
            // null for an empty type, an empty type list, no match, or empty extensions.
            String filterString = null;
            string[] arr = null;
            string strFilterString = null;
            try
            {
                if (String.IsNullOrEmpty(SelectedType))
                {
                    throw new Exception("Selected type is null.");
                }

                // Relies on GetAllSupportedSourceTypes having filled m_SupportedSourceTypes
                // beforehand.
                if (m_SupportedSourceTypes == null || m_SupportedSourceTypes.Count == 0)
                {
                    throw new Exception("supported source types arrayList is either null or count is 0.");
                }
                for (int i = 0; i < m_SupportedSourceTypes.Count; i++)
                {
                    try
                    {
                        if (m_SupportedSourceTypes[i] != null)
                        {
                            // The cast is inside the per-element try, so an element of another
                            // type is logged and the loop goes on. This differs from
                            // GetSelectedExportTypeExtension, where a bad element ends the loop.
                            MailExaminerManager.MailExaminerManager.ReaderDetails ObjReaderDetails =
                          (MailExaminerManager.MailExaminerManager.ReaderDetails)m_SupportedSourceTypes[i];
                            if (ObjReaderDetails != null)
                            {
                                if (ObjReaderDetails.Name.ToLower() == SelectedType.ToLower())
                                {
                                    filterString = ObjReaderDetails.Extensions;
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "GetFilterString", "for", e);
                    }
                }
                // Example: "*.pst,*.ost" becomes "|*.pst;*.ost", and empty pieces such as in
                // "*.pst,,*.ost" are skipped. Spaces are kept, so "*.pst, *.ost" becomes "|*.pst;
                // *.ost".
                if (!string.IsNullOrEmpty(filterString))
                {
                    // To split the comma separated extensions and join them with ';' after a leading '|'
                    arr = filterString.Split(',');
                    for (int i = 0; i < arr.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(arr[i]))
                        {
                            if (i == 0)
                            {
                                strFilterString = "|" + arr[i];
                            }
                            else
                            {
                                strFilterString = strFilterString + ";" + arr[i];
                            }
                        }
                    }
                }
                if (!string.IsNullOrEmpty(strFilterString))
                {
                    // The '|' prefix is added only when the first piece is non-empty. For ",*.pst"
                    // the string starts as null + ";*.pst", and this Trim turns it into "*.pst"
                    // with no prefix. A trailing comma leaves an empty last piece, which is
                    // skipped.
                    strFilterString = strFilterString.Trim(';');
                }
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetFilterString", e);
            }
            return strFilterString;
        }
    }
}
