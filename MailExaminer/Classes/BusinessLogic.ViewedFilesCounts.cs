/*
 * Stores checkbox selection state for mails and attachments, and builds the tables and counts
 * shown for a set of opened source files: duplicate mails, deleted mails, unindexed attachments,
 * log rows by label, and mail counts with and without attachments. Each method builds an array of
 * Filter conditions and passes it, scoped to MessageClass.i_CurrentCaseID, to Update or to a query
 * on m_objManager (GetFilteredDS, GetAllFileMailFromDB, GetAllCountFromDB or ReadCount). Boolean
 * columns are written and matched as the description text of a SQLite_Bool_Status value. One
 * method instead reads Name and DisplayName pairs from an encrypted XML template file. Every
 * method catches its own exceptions and logs them through m_objLogFile. It then returns a default
 * value, which is false, null, zero, or whatever results were gathered before the error.
 */
#region NameSpaces

using System;
using Table_Column = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using MailExaminerManager;

#endregion

namespace MailExaminer.Classes
{
    public partial class BusinessLogic
    {
        #region Methods
        /// <summary>
        /// Update the MailCheckBox Status in DB
        /// </summary>
        /// <param name="ISSingleMail"></param>
        /// <param name="CheckBoxVal"></param>
        /// <param name="P_MailOrFolderId"></param>
        /// <returns></returns>
        internal bool UpdateMailCheckBoxStatusInDB(bool ISSingleMail, bool CheckBoxVal, string P_MailOrFolderId)
        {
            // Writes the checkbox value into the Select_All field of the MAILS table, either for
            // one mail or for every mail in a folder. The id string is parsed into a MailID or a
            // FolderID. Its mailbox reader id is turned into the source file MD5, which selects
            // the database that Update writes to. Returns Update's result, or false if parsing or
            // the update throws, in which case the exception is logged.
            const string METHOD_NAME = "UpdateCheckBoxStatusInDB";

            string strMD5 = string.Empty;
            string[] strFields = null;
            string[] strValue = null;
            Filter[] objFilter = null;
            bool bResult = false;


            try
            {
                // ISSingleMail decides both how the id is parsed and which column the filter
                // matches: CompMailId for a mail, FolderId for a folder. The id string passed in
                // must therefore be of the kind the flag names.
                if (ISSingleMail)
                {
                    MailID objMail = MailID.GetMailIDObject(P_MailOrFolderId);
                    // The source MD5 is reached by walking from the mail to its folder, then its
                    // mailbox, then the reader id. It picks the per-file store that Update writes
                    // to.
                    strMD5 = GetSourceFileMd5FromReaderGUID(objMail.m_objFolderID.m_objMailboxId.m_strReaderID);
                    objFilter = new Filter[] { 
                        new Filter()
                        {
                            FieldName = "CompMailId",
                            Operator = Operator.Equal,
                            Value = P_MailOrFolderId
                        }
                    };
                }
                else
                {
                    FolderID objFolder = FolderID.GetFolderObject(P_MailOrFolderId);
                    strMD5 = GetSourceFileMd5FromReaderGUID(objFolder.m_objMailboxId.m_strReaderID);
                    objFilter = new Filter[] { 
                        new Filter()
                        {
                            FieldName = "FolderId",
                            Operator = Operator.Equal,
                            Value = P_MailOrFolderId
                        }
                    };
                }

                strFields = new string[] { "Select_All" };

                // The boolean is stored as the description text of the SQLite_Bool_Status enum
                // value. This is the same form the read methods below use when they filter on
                // IsDup, IsDeleted and IsAttach.
                if (CheckBoxVal)
                    strValue = new string[] { MessageClass.GetEnumDescription(SQLite_Bool_Status.TRUE) };
                else
                    strValue = new string[] { MessageClass.GetEnumDescription(SQLite_Bool_Status.FALSE) };

                // There is only one filter, so the AND operator has no other condition to combine
                // it with.
                bResult = Update(strMD5, MessageClass.i_CurrentCaseID, TableType.MAILS, strFields, strValue,
                    objFilter, Logical_Operator.AND);
            }
            catch (Exception err)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, err);
            }
            finally
            {
                strMD5 = null;
                strFields = null;
                strValue = null;
                objFilter = null;

            }
            return bResult;
        }

        /// <summary>
        /// Update the Attachment CheckBox Status in DB
        /// </summary>
        /// <param name="P_AttachIdOrFilePath"></param>
        /// <param name="CheckBoxVal"></param>
        /// <returns></returns>
        internal bool UpdateAttachCheckBoxStatusInDB(bool CheckBoxVal, string P_AttachIdOrFilePath, string p_strFilePath, List<string> Categories, List<string> p_OpenFileMd5)
        {
            // Sets Select_All in the ATTACHMENTS table in one of two modes: for a single
            // attachment by its composite id, or for every attachment whose Category matches any
            // of the given categories. A non-empty id takes priority over the categories. If the
            // id is null or empty and no categories are given, nothing is written and false is
            // returned.
            const string METHOD_NAME = "UpdateAttachCheckBoxStatusInDB";

            string strMD5 = string.Empty;
            string[] strFields = null;
            string[] strValue = null;
            Filter[] objFilter = null;
            bool bResult = false;


            try
            {
                strFields = new string[] { "Select_All" };

                if (CheckBoxVal)
                    strValue = new string[] { MessageClass.GetEnumDescription(SQLite_Bool_Status.TRUE) };
                else
                    strValue = new string[] { MessageClass.GetEnumDescription(SQLite_Bool_Status.FALSE) };

                if (!string.IsNullOrEmpty(P_AttachIdOrFilePath))
                {
                    AttachmentID objMail = AttachmentID.GetAttachmentIDObject(P_AttachIdOrFilePath);
                    // The attachment id is parsed and walked up through its item, folder and
                    // mailbox to the reader id. The source MD5 of that reader names the database
                    // to update.
                    strMD5 = GetSourceFileMd5FromReaderGUID(objMail.m_objItemID.m_objFolderID.m_objMailboxId.m_strReaderID);
                    objFilter = new Filter[] { 
                        new Filter()
                        {
                            FieldName = "CompAttachId",
                            Operator = Operator.Equal,
                            Value = P_AttachIdOrFilePath
                        }
                    };

                    // Only one filter exists here, so OR matches the same rows that AND would.
                    bResult = Update(strMD5, MessageClass.i_CurrentCaseID, TableType.ATTACHMENTS, strFields, strValue,
                        objFilter, Logical_Operator.OR);
                }
                else if (Categories != null && Categories.Count > 0)
                {
                    // Creates one Equal filter per category, joined with OR below, so a row
                    // matches if its Category equals any entry. For categories A and B, the
                    // condition reads Category = A OR Category = B.
                    objFilter = new Filter[Categories.Count];
                    for (int iCount = 0; iCount < Categories.Count; iCount++)
                    {
                        Filter objFilterTemp = new Filter();
                        objFilterTemp.FieldName = "Category";
                        objFilterTemp.Operator = Operator.Equal;
                        objFilterTemp.Value = Categories[iCount];
                        objFilter[iCount] = objFilterTemp;
                    }

                    // With no open-file MD5 list the database given by p_strFilePath is updated;
                    // otherwise the database of each open file is updated.
                    if (p_OpenFileMd5 == null || p_OpenFileMd5.Count <= 0)
                    {
                        // p_strFilePath is passed as the first argument of Update, the slot that
                        // the other Update calls in this method fill with a source MD5.
                        bResult = Update(p_strFilePath, MessageClass.i_CurrentCaseID, TableType.ATTACHMENTS, strFields, strValue,
                            objFilter, Logical_Operator.OR);
                    }
                    else
                    {
                        // The result starts true and turns false if any one store fails. The loop
                        // keeps going after a failure, so the remaining stores are still updated.
                        // With MD5s X, Y and Z where only Y fails, all three are attempted and the
                        // result is false.
                        bResult = true;
                        foreach (string strOpenMd5 in p_OpenFileMd5)
                        {
                            if (!Update(strOpenMd5, MessageClass.i_CurrentCaseID, TableType.ATTACHMENTS, strFields, strValue,
                                objFilter, Logical_Operator.OR))
                                bResult = false;
                        }
                    }
                }

            }
            catch (Exception err)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, err);
            }
            finally
            {
                strMD5 = null;
                strFields = null;
                strValue = null;
                objFilter = null;

            }
            return bResult;
        }

        /// <summary>
        /// Get the filtered Duplicate Mail DataRow.
        /// </summary>
        /// <param name="p_objOpenFileMD5"></param>
        /// <returns></returns>
        internal DataTable GetFilteredDupMails_ViewedFiles(List<string> p_objOpenFileMD5)
        {
            // Builds a table with one row for each MD5 that occurs more than once among the mails
            // of the listed files. Display fields come from the first row of each group, and the
            // group size goes into the OCCURRENCE column. Returns null when the query yields no
            // table or no rows, or when it throws. Returns an empty table when rows exist but no
            // MD5 repeats.
            string METHOD_NAME = "GetFilteredDupMails_ViewedFiles";
            #region Local Variables

            string[] l_objDTColumns = null;
            Filter[] objFilter = null;
            Filter filter;

            DataTable l_objDTDupMails = null;
            DataTable l_objDTTempDupMails = null;
            DataRow l_objEachRow = null;
            DataSet l_objDataSet = null;

            #endregion

            try
            {
                // The requested columns must include ISATTACHMENT, MD5 and every field copied into
                // the result row, because the grouping and copying below read them by name.
                l_objDTColumns = new string[] { Mail_DataStore.MailsDTCols.ISATTACHMENT, Mail_DataStore.MailsDTCols.SUBJECT,
                                        Mail_DataStore.MailsDTCols.FROM, Mail_DataStore.MailsDTCols.TO, 
                                        Mail_DataStore.MailsDTCols.SENT, Mail_DataStore.MailsDTCols.RECEIVED, 
                                        Mail_DataStore.MailsDTCols.SIZE, Mail_DataStore.MailsDTCols.MD5, 
                                        Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID, Mail_DataStore.MailsDTCols.FILEPATH };

                // Each list entry becomes an Equal filter on the FILEPATH column. The filters are
                // combined with OR, so mails from any listed file are returned.
                objFilter = new Filter[p_objOpenFileMD5.Count];

                for (int iCount = 0; iCount < p_objOpenFileMD5.Count; iCount++)
                {
                    try
                    {
                        filter = new Filter(SQLite_TableColumns.FILEPATH, Operator.Equal, p_objOpenFileMD5[iCount]);
                        objFilter[iCount] = filter;
                    }
                    catch (Exception err)
                    {
                        m_objLogFile.LogError(CLASS_NAME, METHOD_NAME + "[For Loop]", err);
                    }
                }

                l_objDataSet = m_objManager.GetFilteredDS(string.Empty, MessageClass.i_CurrentCaseID,
                    TableType.ALLMAILS, l_objDTColumns, objFilter, Logical_Operator.OR);


                if (l_objDataSet != null && l_objDataSet.Tables.Count > 0)
                {
                    l_objDTTempDupMails = l_objDataSet.Tables[0];

                    l_objDTTempDupMails.Columns.Add(Mail_DataStore.MailsDTCols.OCCURRENCE, typeof(int));

                    // Groups the rows by their MD5 text, so mails with identical hashes fall
                    // together whether they come from the same file or different files. For
                    // example, three rows sharing one MD5 plus one unique row give two groups, of
                    // sizes 3 and 1.
                    var groupingByMd5 = from md5 in l_objDTTempDupMails.AsEnumerable()
                                        group md5 by md5.Field<string>(Mail_DataStore.MailsDTCols.MD5);

                    var gMails = from mails in groupingByMd5
                                 select new { ChMD5 = mails.Key, ChData = mails.ToList() };
                    // With no rows there are no groups. The result table is then never created,
                    // and the method returns null.
                    if (gMails.Count() > 0)
                    {
                        Dictionary<string, List<DataRow>> g_DupMails = new Dictionary<string, List<DataRow>>();

                        // The empty duplicate-mail layout comes from DataStore.GetEmptyDupMailDT,
                        // so every column written below must exist in that layout.
                        l_objDTDupMails = DataStore.GetEmptyDupMailDT();

                        foreach (var item in gMails)
                        {
                            // Only groups of two or more rows are duplicates. In the example
                            // above, only the group of 3 yields a row, and its OCCURRENCE is 3.
                            if (item.ChData.Count > 1)
                            {
                                l_objEachRow = l_objDTDupMails.NewRow();

                                // The ISATTACHMENT value is unboxed directly to bool, so the
                                // column must hold a boolean. When it is true, the row gets the
                                // attachment icon bytes; otherwise the cell is set to null.
                                if ((bool)item.ChData[0][Mail_DataStore.MailsDTCols.ISATTACHMENT])
                                    l_objEachRow[Mail_DataStore.MailsDTCols.ATTACHMENT] = MessageClass.AttachmentImageBytes;
                                else
                                    l_objEachRow[Mail_DataStore.MailsDTCols.ATTACHMENT] = null;

                                // The first row of each group stands for all its copies, so its
                                // subject, sender, path and mail id are what the user sees for the
                                // whole group.
                                l_objEachRow[Mail_DataStore.MailsDTCols.SUBJECT] = item.ChData[0][Mail_DataStore.MailsDTCols.SUBJECT];
                                l_objEachRow[Mail_DataStore.MailsDTCols.FROM] = item.ChData[0][Mail_DataStore.MailsDTCols.FROM];
                                l_objEachRow[Mail_DataStore.MailsDTCols.TO] = item.ChData[0][Mail_DataStore.MailsDTCols.TO];
                                l_objEachRow[Mail_DataStore.MailsDTCols.SENT] = item.ChData[0][Mail_DataStore.MailsDTCols.SENT];
                                l_objEachRow[Mail_DataStore.MailsDTCols.RECEIVED] = item.ChData[0][Mail_DataStore.MailsDTCols.RECEIVED];
                                l_objEachRow[Mail_DataStore.MailsDTCols.SIZE] = item.ChData[0][Mail_DataStore.MailsDTCols.SIZE];
                                l_objEachRow[Mail_DataStore.MailsDTCols.MD5] = item.ChData[0][Mail_DataStore.MailsDTCols.MD5];
                                l_objEachRow[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID] = item.ChData[0][Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID];
                                l_objEachRow[Mail_DataStore.MailsDTCols.FILEPATH] = item.ChData[0][Mail_DataStore.MailsDTCols.FILEPATH];
                                l_objEachRow[Mail_DataStore.MailsDTCols.OCCURRENCE] = item.ChData.Count;

                                l_objDTDupMails.Rows.Add(l_objEachRow);
                            }
                        }


                    }
                }

            }
            catch (Exception err)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, err);
            }
            finally
            {
                METHOD_NAME = null;

                l_objDTColumns = null;
                objFilter = null;

                l_objDTTempDupMails = null;
                l_objEachRow = null;
                l_objDataSet = null;
            }

            return l_objDTDupMails;
        }

        /// <summary>
        /// Returns the mails flagged IsDeleted in the given files, with icon and date columns added
        /// for display. p_FetchMailIds chooses between the full display column set and only
        /// CompMailId and ReaderMD5. When duplicate calculation is on, each deleted mail whose MD5
        /// matches a mail marked IsDup is given the duplicate icon.
        /// </summary>
        internal DataTable GetDeletedMails_ViewedFiles(List<string> p_objOpenFileMd5, bool p_FetchMailIds)
        {
            string METHOD_NAME = "GetDeletedMails_ViewedFiles";

            #region Local Variables

            string strLoadAll = string.Empty;
            string strDupEvidFile = string.Empty;

            string[] strFields = null;

            DataSet objDataSet = null;
            DataTable dtResult = null;
            DataTable dtDuplictes = null;

            Filter[] objFilter = null;
            DataRow[] IsDuplicate;
            #endregion

            try
            {
                // Reads CompMailId and MD5Text for every mail marked IsDup across ALLMAILS, so
                // each deleted mail can be matched against them in the loop below. When duplicate
                // calculation is off, dtDuplictes stays null.
                if (MessageClass.CalculateDuplicate)
                {
                    objFilter = new Filter[] { 
                        new Filter()
                        {
                            FieldName = "IsDup",
                            Operator = Operator.Equal,
                            Value = MessageClass.GetEnumDescription(SQLite_Bool_Status.TRUE)
                        }
                    };

                    strFields = new string[]{"CompMailId", 
                                    "MD5Text" };

                   objDataSet = m_objManager.GetFilteredDS(string.Empty, MessageClass.i_CurrentCaseID,
                         TableType.ALLMAILS, strFields, objFilter, Logical_Operator.AND);
                    if (objDataSet != null && objDataSet.Tables.Count > 0)
                    {
                        dtDuplictes = objDataSet.Tables[0];
                    }
                    objDataSet = null;
                }

                if (!p_FetchMailIds)
                    strFields = new string[]{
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
                                   "ReaderMD5"
                               };
                else
                    strFields = new string[]{
                                   "CompMailId",
                                   "ReaderMD5"
                                };

                objFilter = new Filter[] { 
                        new Filter()
                        {
                            FieldName = "IsDeleted",
                            Operator = Operator.Equal,
                            Value = MessageClass.GetEnumDescription(SQLite_Bool_Status.TRUE)
                        }
                    };

                // The list of open-file MD5s is passed as-is together with the IsDeleted filter.
                // If this call throws, or returns null so that adding columns throws, the outer
                // catch logs the error and the method returns null.
                dtResult = m_objManager.GetAllFileMailFromDB(MessageClass.i_CurrentCaseID, strFields,
                                    p_objOpenFileMd5, TableType.MAILS, objFilter);
                
                // The three icon columns are inserted at ordinals 2, 4 and 6. Each insert shifts
                // the later columns, so the order of these calls decides where each icon ends up.
                // For example, inserting ATTACHMENT at 2 moves the old column 2 to 3 before
                // DUPLICATE goes in at 4.
                dtResult.Columns.Add(Mail_DataStore.MailsDTCols.ATTACHMENT, typeof(byte[])).SetOrdinal(2);
                dtResult.Columns.Add(Mail_DataStore.MailsDTCols.DUPLICATE, typeof(byte[])).SetOrdinal(4);
                dtResult.Columns.Add(Mail_DataStore.MailsDTCols.PRIVILEGE, typeof(byte[])).SetOrdinal(6);
                // These DateTime columns are appended at the end. The loop below fills only
                // CONVERSATION_DATETIME.
                dtResult.Columns.Add(Mail_DataStore.MailsDTCols.CONVERSATION_DATETIME, typeof(DateTime));
                dtResult.Columns.Add(Mail_DataStore.MailsDTCols.SENT_DT, typeof(DateTime));
                dtResult.Columns.Add(Mail_DataStore.MailsDTCols.RECEIVED_DT, typeof(DateTime));

                // The table is passed by ref together with the duplicate table, which is null when
                // duplicate calculation is off.
                UpdateIconsForGivenDTColumn(ref dtResult, dtDuplictes);

                foreach (DataRow rowData in dtResult.Rows)
                {
                    // A per-row try keeps one failing row from stopping the rest. A row that fails
                    // keeps whichever columns were set before the error.
                    try
                    {
                        if (Convert.ToBoolean(rowData[Mail_DataStore.MailsDTCols.ISATTACHMENT]))
                            rowData[Mail_DataStore.MailsDTCols.ATTACHMENT] = MessageClass.AttachmentImageBytes;

                        if (Convert.ToBoolean(rowData[Mail_DataStore.MailsDTCols.ISPRIVILEGE]))
                            rowData[Mail_DataStore.MailsDTCols.PRIVILEGE] = MessageClass.PrilivegeImageBytes;

                        // Sent and Received are turned into strings and then parsed as DateTime,
                        // so the stored text must parse under the current culture. The parsed pair
                        // is then combined by GetConversationDateTime.
                        rowData[Mail_DataStore.MailsDTCols.CONVERSATION_DATETIME] =
                            GetConversationDateTime(Convert.ToDateTime(Convert.ToString(rowData[Mail_DataStore.MailsDTCols.SENT])),
                            Convert.ToDateTime(Convert.ToString(rowData[Mail_DataStore.MailsDTCols.RECEIVED])));

                        if (MessageClass.CalculateDuplicate)
                        {
                            // A row gets the duplicate icon when its MD5 appears among the IsDup
                            // mails. For an MD5 of abc, the select expression compares the MD5
                            // column with the quoted text abc.
                            strDupEvidFile = Convert.ToString(rowData[Mail_DataStore.MailsDTCols.MD5]);
                            IsDuplicate = dtDuplictes.Select(Mail_DataStore.MailsDTCols.MD5 + " = '" + strDupEvidFile + "'");
                            if (IsDuplicate.Length > 0)
                                rowData[Mail_DataStore.MailsDTCols.DUPLICATE] = MessageClass.DuplicateImageBytes;
                        }
                    }
                    catch (Exception err)
                    {
                        m_objLogFile.LogError(CLASS_NAME, METHOD_NAME + "[For Loop]", err);
                    }
                }

            }
            catch (Exception err)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, err);
            }
            finally
            {
                METHOD_NAME = null;

                objDataSet = null;
                strFields = null;
                strLoadAll = null;
            }

            return dtResult;
        }

        
        /// <summary>
        /// Counts the mails flagged IsDeleted in the listed files through the manager's count call.
        /// Returns 0 if the call throws.
        /// </summary>
        internal int GetDeletedMailCount_ViewedFiles(List<string> p_objOpenFileMD5)
        {
            string METHOD_NAME = "GetDeletedMailCount_ViewedFiles";
            int iDelCount = 0;
            Filter[] objFilter = null;

            try
            {
                objFilter = new Filter[] { 
                        new Filter()
                        {
                            FieldName = "IsDeleted",
                            Operator = Operator.Equal,
                            Value = MessageClass.GetEnumDescription(SQLite_Bool_Status.TRUE)
                        }
                    };

                iDelCount = m_objManager.GetAllCountFromDB(MessageClass.i_CurrentCaseID, p_objOpenFileMD5, objFilter,
                    TableType.MAILS, Logical_Operator.AND);
                METHOD_NAME = null;

            }
            catch (Exception err)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, err);
            }

            return iDelCount;
        }

        /// <summary>
        /// Counts how many distinct MD5 values occur more than once among the mails of the listed
        /// files, using the same FILEPATH filters and ALLMAILS query as
        /// GetFilteredDupMails_ViewedFiles. For MD5s a, a, a, b, c, c the result is 2: it is the
        /// number of duplicate groups, not the number of duplicate mails.
        /// </summary>
        internal int GetDuplicateMailCount_ViewedFiles(List<string> p_objOpenFileList)
        {
            string METHOD_NAME = "GetDuplicateMailCount_ViewedFiles";

            #region Local Variables

            string[] l_objDTColumns = null;

            int iDupMailCount = 0;

            DataSet l_objDataSet = null;
            DataTable l_objDTTempDupMails = null;

            Filter filter;
            Filter[] objFilter = null;

            #endregion

            try
            {
                // Only the MD5 column is fetched, because the count depends on grouping alone.
                l_objDTColumns = new string[] { Mail_DataStore.MailsDTCols.MD5 };

                objFilter = new Filter[p_objOpenFileList.Count];

                for (int iCount = 0; iCount < p_objOpenFileList.Count; iCount++)
                {
                    try
                    {
                        filter = new Filter(SQLite_TableColumns.FILEPATH, Operator.Equal, p_objOpenFileList[iCount]);
                        objFilter[iCount] = filter;
                    }
                    catch (Exception err)
                    {
                        m_objLogFile.LogError(CLASS_NAME, METHOD_NAME + "[For Loop]", err);
                    }
                }

                l_objDataSet = m_objManager.GetFilteredDS(string.Empty, MessageClass.i_CurrentCaseID,
                    TableType.ALLMAILS, l_objDTColumns, objFilter, Logical_Operator.OR);

                if (l_objDataSet != null && l_objDataSet.Tables.Count > 0)
                {
                    l_objDTTempDupMails = l_objDataSet.Tables[0];

                    var groupingByMd5 = from md5 in l_objDTTempDupMails.AsEnumerable()
                                        group md5 by md5.Field<string>(Mail_DataStore.MailsDTCols.MD5);

                    var gMails = from mails in groupingByMd5
                                 select new { ChMD5 = mails.Key, ChCount = mails.Count() };
                    var dgMails = gMails.AsEnumerable();

                    // Keeps only the groups whose ChCount is above one; the outer query passes
                    // them through unchanged.
                    var gWithDup = from dupMails in
                                       (from planes in dgMails
                                        where planes.ChCount > 1
                                        select planes)
                                   select dupMails;

                    iDupMailCount = gWithDup.Count();
                }

                METHOD_NAME = null;

            }
            catch (Exception err)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, err);
            }

            return iDupMailCount;
        }
        /// <summary>
        /// Get the template entries for the combo box from XML
        /// </summary>
        /// <param name="p_XMlFilePath"></param>
        /// <returns></returns>
        internal Dictionary<string,string> GetComboBoxEntries_XML(string p_XMlFilePath)
        {
            // Reads the Template elements of an encrypted XML file into a map from each element's
            // Name attribute to its DisplayName attribute. Returns null when the file is missing,
            // has no Template elements, or fails to decrypt or parse. Returns an empty dictionary
            // when Template elements exist but none has both attributes.
            const string METHOD_NAME = "GetComboBoxEntries_XML";

            string l_strDecryptedData = null;

            string NODE_NAME = "Template";
            string STORAGE_NAME = "Name";
            string DISPLAY_NAME = "DisplayName";

            string strStorageName = string.Empty;
            string strDisplayName = string.Empty;

            Dictionary<string, string> objReturn = null;
            XmlDocument xmlDoc = null;
            FileProtection objFP = null;

            try
            {
                if (File.Exists(p_XMlFilePath))
                {
                    xmlDoc = new XmlDocument();
                    // Setting XmlResolver to null stops the loader from resolving external
                    // resources, such as external entities or DTDs, while parsing.
                    xmlDoc.XmlResolver = null;

                    objFP = new FileProtection();
                    // The file is decrypted to a string by FileProtection, and LoadXml parses that
                    // string, not the file path.
                    l_strDecryptedData = objFP.DecryptXMLFile(p_XMlFilePath);

                    xmlDoc.LoadXml(l_strDecryptedData);

                    XmlNodeList nodeList1 = xmlDoc.GetElementsByTagName(NODE_NAME);

                    if (nodeList1 != null && nodeList1.Count > 0)
                    {
                        objReturn = new Dictionary<string, string>();

                        foreach (XmlNode xNode in nodeList1)
                        {
                            if (xNode.Name.ToLower() == NODE_NAME.ToLower())
                            {
                                if (xNode.Attributes[STORAGE_NAME] != null && xNode.Attributes[DISPLAY_NAME] != null)
                                {
                                    strStorageName = xNode.Attributes[STORAGE_NAME].Value;
                                    strDisplayName = xNode.Attributes[DISPLAY_NAME].Value;

                                    // When a Name repeats, the first DisplayName is kept and later
                                    // ones are skipped, so duplicate names do not throw.
                                    if (!objReturn.ContainsKey(strStorageName))
                                        objReturn.Add(strStorageName, strDisplayName);
                                }
                            }
                        }
                    }
                    else
                        m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, " Unable to find tag '" + NODE_NAME + "' in '" + p_XMlFilePath + "'");

                }
                else
                    m_objLogFile.LogError(CLASS_NAME, METHOD_NAME,
                        " Unable to find xml file '" + NODE_NAME + "' in '" + p_XMlFilePath + "'");


            }
            catch (Exception err)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, err);
            }
            finally
            {
                xmlDoc = null;
                p_XMlFilePath = null;
                l_strDecryptedData = null;
                objFP = null;
 
                NODE_NAME = null;
                STORAGE_NAME = null;
                DISPLAY_NAME = null;

                strStorageName = null;
                strDisplayName = null;
            }
            return objReturn;
        }

        /// <summary>
        /// Gets the Log DataTable
        /// </summary>
        /// <param name="p_objLabel"></param>
        /// <returns></returns>
        internal DataTable GetLogDT_Label(Table_Column.EventLabel p_objLabel)
        {
            // Reads the label, description, event time and user of every entry in the case's LOG
            // table whose LogLabel equals the description text of the given enum label. Returns
            // null if no table comes back or the query throws.
            const string METHOD_NAME = "GetLogDT_Label";

            string[] strFields = null;
            DataTable objDTLog = null;
            DataSet objDS = null;
            Filter[] objFilter = null;

            try
            {
                strFields = new string[] { 
                               "LogLabel",
                               "LogDescription",
                               "EventTime",
                               "UserName"
                           };

                objFilter = new Filter[] { 
                        new Filter()
                        {
                            FieldName = "LogLabel",
                            Operator = Operator.Equal,
                            Value = MessageClass.GetEnumDescription(p_objLabel)
                        }
                    };

                objDS = m_objManager.GetFilteredDS(string.Empty, MessageClass.i_CurrentCaseID,
                    TableType.LOG, strFields, objFilter, Logical_Operator.AND);

                if (objDS != null && objDS.Tables.Count > 0)
                    objDTLog = objDS.Tables[0];

            }
            catch (Exception err)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, err);
            }

            return objDTLog;
        }

        /// <summary>
        /// get filtered indexed Log Data Table
        /// </summary>
        /// <param name="p_CompletedFileMd5"></param>
        /// <returns></returns>
        internal DataTable GetLogDT_Indexed(List<string> p_CompletedFileMd5)
        {
            // Gathers the attachments whose IsIndexed is false from each listed source store into
            // one table, merged in list order. The table starts empty rather than null, so an
            // empty list or no matches gives an empty table. If a later query throws, the rows
            // already merged are kept.
            const string METHOD_NAME = "GetLogDT_Indexed";

            string[] strFields = null;
            DataTable objDTFinalLog = null;
            DataSet objDS = null;
            Filter[] objFilter = null;

            try
            {
                objDTFinalLog = new DataTable();

                strFields = new string[] { "FileName",
                                         "AttachSize",
                                         "MailSubject",
                                         "DateTime",
                                         "SourceFilePath",
                                         "CompAttachId",
                                         "CompMailId_Attach",
                                         "ReaderMD5"
                                       };

                objFilter = new Filter[] { 
                        new Filter()
                        {
                            FieldName = "IsIndexed",
                            Operator = Operator.Equal,
                            Value = MessageClass.GetEnumDescription(SQLite_Bool_Status.FALSE)
                        }
                    };

                // Each MD5 is passed as the first argument to GetFilteredDS, so every query reads
                // one source file's store.
                foreach (string md5 in p_CompletedFileMd5)
                {
                    objDS = m_objManager.GetFilteredDS(md5, MessageClass.i_CurrentCaseID,
                        TableType.ATTACHMENTS, strFields, objFilter, Logical_Operator.AND);

                    // Merging into a table with no columns adds the schema of the first merged
                    // table. Results with no rows are skipped.
                    if (objDS != null && objDS.Tables.Count > 0 && objDS.Tables[0].Rows.Count > 0)
                        objDTFinalLog.Merge(objDS.Tables[0]);
                }

            }
            catch (Exception err)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, err);
            }

            return objDTFinalLog;
        }

        /// <summary>
        /// Gets the filtered Attachment Info detail
        /// </summary>
        /// <param name="p_objFilesMD5"></param>
        /// <returns></returns>
        internal Dictionary<string, int> GetFilteredAttachmentInfo_Chart(List<string> p_objFilesMD5)
        {
            // Counts the mails with and without attachments across the listed source files. It
            // returns a dictionary with the keys Attachment and Without Attachment. Two ReadCount
            // calls per file add to running totals. For example, files with (3 with, 5 without)
            // and (1 with, 2 without) give Attachment 4 and Without Attachment 7.
            const string METHOD_NAME = "GetFilteredAttachmentInfo_Chart";

            #region Local Variables

            string strValue = string.Empty;

            int iWithAttach = 0;
            int iWithOutAttach = 0;

            Filter[] objFilter = null;

            Dictionary<string, int> objReturn = null;
            #endregion
            try
            {
                objReturn = new Dictionary<string, int>();

                foreach (string strMD5 in p_objFilesMD5)
                {
                    // A failure on one file is logged and the loop moves on. If only the second
                    // count fails, that file's with-attachment count stays in the total.
                    try
                    {
                        strValue = MessageClass.GetEnumDescription(SQLite_Bool_Status.TRUE);

                        objFilter = new Filter[] { 
                            new Filter()
                            {
                                FieldName = "IsAttach",
                                Operator = Operator.Equal,
                                Value = strValue
                            }
                        };

                        iWithAttach = iWithAttach + m_objManager.ReadCount(strMD5, MessageClass.i_CurrentCaseID,
                            TableType.MAILS, objFilter, Logical_Operator.AND);


                        strValue = MessageClass.GetEnumDescription(SQLite_Bool_Status.FALSE);

                        objFilter = new Filter[] { 
                        new Filter()
                        {
                            FieldName = "IsAttach",
                            Operator = Operator.Equal,
                            Value = strValue
                        }
                    };

                        iWithOutAttach = iWithOutAttach + m_objManager.ReadCount(strMD5, MessageClass.i_CurrentCaseID,
                            TableType.MAILS, objFilter, Logical_Operator.AND);

                    }
                    catch (Exception err)
                    {
                        m_objLogFile.LogError(CLASS_NAME, METHOD_NAME + "[For Loop]", err);
                    }
                }

                // Both keys are added even for an empty list, in which case both values are zero.
                objReturn.Add("Attachment", iWithAttach);
                objReturn.Add("Without Attachment", iWithOutAttach);

            }
            catch (Exception err)
            {
                // A null list throws before the keys are added, so the dictionary created earlier
                // is returned empty rather than null.
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, err);
            }
            return objReturn;
        }
        #endregion
    }
}
