/*
 * Loads case data for the mail and attachment grids, and pushes pending log rows to the store. Log
 * rows flagged pending are copied into value objects, written in one transactional call, and then
 * reset one at a time on their copied fields. Grid tables come from filtered queries on the case
 * store and receive extra icon, selection and parsed-date columns. The mail queries then pass
 * their tables to UpdateIconsForGivenDTColumn, which fills those columns row by row.
 * SyncPrivilegeToDB splits a table on a boolean column, writes each half, and clears that column
 * only for rows whose writes succeeded.
 */
using System;
using Table_Column = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using TORTEZA.SysMessagingItems;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using MailExaminer.Forms;
using MailExaminer.Properties;
using System.Windows.Forms; // Do not remove this namespace
using System.Globalization;
using System.ServiceModel; // Do not remove this namespace
using System.Threading; // Do not remove this namespace
using System.Runtime.CompilerServices;

namespace MailExaminer.Classes
{
    public partial class BusinessLogic
    {
        #region"Functions"

        /// <summary>
        /// Copies every log row whose IsCommit holds the True description into LogValue objects and
        /// sends them in one AddLogsToDB_Transaction call. If that call reports success, it resets
        /// each sent row to the False description. Nothing happens when the query returns no table
        /// or no rows. Exceptions are logged rather than rethrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateLogsEntriesServer_Connect()
        {
            string ReaderMD5 = string.Empty, IsCommit = string.Empty;
            DataSet objDS = null;
            Filter[] arrFilter = null;
            MailExaminerManager.MailExaminerManager objManagerNew = null;
            Table_Column.LogValue[] m_arrLogValues = null;
            Table_Column.LogValue objLogValue = null;
            int TotalRowCount = 0;
            try
            {
                // A separate manager instance is built and started for the read and the later
                // per-row resets. InitialiseApp_Startup must run before either query.
                objManagerNew = new MailExaminerManager.MailExaminerManager(true);
                objManagerNew.InitialiseApp_Startup();
                // This filter selects the pending rows. It is reused as the first condition of
                // each reset below, so a row that has already changed state is not matched again.
                arrFilter = new Filter[]
                {
                    new Filter("IsCommit",Operator.Equal,MessageClass.GetEnumDescription(SQLite_Bool_Status.True))
                };

                objDS = objManagerNew.GetFilteredDS(string.Empty, MessageClass.i_CurrentCaseID, TableType.Table_5, arrFilter);

                if (objDS != null && objDS.Tables.Count > 0 && objDS.Tables[0].Rows.Count > 0)
                {
                    TotalRowCount = objDS.Tables[0].Rows.Count;
                    // The array is sized to the row count before copying. A row whose copy throws
                    // keeps a null slot, and that null is still passed in the transaction call.
                    m_arrLogValues = new Table_Column.LogValue[TotalRowCount];
                    DataRow dwRow = null;
                    // Every copy carries the False description, while the source rows keep True
                    // until the reset below runs.
                    IsCommit = MessageClass.GetEnumDescription(SQLite_Bool_Status.False);
                    for (int _IntRow = 0; _IntRow < TotalRowCount; _IntRow++)
                    {
                        try
                        {
                            dwRow = objDS.Tables[0].Rows[_IntRow];
                            objLogValue = new Table_Column.LogValue();
                            objLogValue.CaseID = MessageClass.i_CurrentCaseID;
                            objLogValue.IsCommit = IsCommit;
                            objLogValue.EventTime = Convert.ToString(dwRow["EventTime"]);
                            objLogValue.LogDescription = Convert.ToString(dwRow["LogDescription"]);
                            objLogValue.LogLabel = Convert.ToString(dwRow["LogLabel"]);
                            objLogValue.UserName = Convert.ToString(dwRow["UserName"]);
                            m_arrLogValues[_IntRow] = objLogValue;
                        }
                        catch (Exception e1)
                        {
                            m_objLogFile.LogError(CLASS_NAME, "UpdateLogsEntriesServer_Connect[For Loop]", e1);
                        }
                    }
                    bool Status = false;
                    // The write goes through the shared m_objManager rather than objManagerNew.
                    // Its boolean result is the only thing that decides whether any row is reset.
                    Status = m_objManager.AddLogsToDB_Transaction(string.Empty, MessageClass.i_CurrentCaseID, m_arrLogValues, true);
                    if (Status)
                    {
                        string[] arrField = new string[] { "IsCommit" };
                        string[] Values = new string[] { MessageClass.GetEnumDescription(SQLite_Bool_Status.False) };

                        // Resets IsCommit from the True description to the False description for
                        // the rows sent alone, each matched on its copied fields. Rows marked
                        // pending after the select above, or that failed to copy, stay pending.
                        foreach (Table_Column.LogValue objSent in m_arrLogValues)
                        {
                            if (objSent != null)
                            {
                                // The match needs all five conditions, so two pending rows with
                                // identical time, label, description and user are reset together
                                // by the first update that matches them.
                                objManagerNew.UpdateRecord(string.Empty, MessageClass.i_CurrentCaseID, TableType.Table_5, arrField, Values, new Filter[]
                                {
                                    arrFilter[0],
                                    new Filter("EventTime", Operator.Equal, objSent.EventTime),
                                    new Filter("LogLabel", Operator.Equal, objSent.LogLabel),
                                    new Filter("LogDescription", Operator.Equal, objSent.LogDescription),
                                    new Filter("UserName", Operator.Equal, objSent.UserName)
                                }, Logical_Operator.AND);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "UpdateLogsEntriesServer_Connect", ex);
            }
        }

        /// <summary>
        /// Splits p_objDT on the boolean column p_ColumnNameToQuery and collects the p_ClmnInWhere
        /// key of each row into a false list and a true list. When p_bBookmark is false, each list
        /// goes to MarkAsPrivilege_GivenMails with its own flag. Otherwise IsBookmark is written by
        /// key through UpdateRecordINClause. Finally, p_ColumnNameToQuery is set to the False
        /// description for the rows whose writes succeeded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SyncPrivilegeToDB(DataTable p_objDT, string p_ReaderMd5, string p_ColumnNameToQuery, bool p_bBookmark, string p_ClmnInWhere, TableType p_objTBType)
        {
            string[] arrFields = null,
                    arrFldVal = null;
            bool bRes = false, bFalseRes = false;
            List<string> objFalseList = new List<string>(),
                        objTrueList = new List<string>();
            MailExaminerManager.MailExaminerManager objManager = null;
            // Field<bool> throws when a cell is DBNull. That exception lands in the catch below,
            // so nothing is written for the whole table.
            try
            {
                // Bug #19714: Advance Multi-select grid action not functioning
                //In Response to mail privilege request (true/False) we will get the data table in which
                //bookmark/ privilege update has to achieved so we have multiple list containing those rows
                //objFalseList for false updation and objTrueList for true updation.
                System.Collections.Generic.List<string> falseList = (from row in p_objDT.AsEnumerable()
                                                                     where row.Field<bool>(p_ColumnNameToQuery) == false
                                                                     select row.Field<string>(p_ClmnInWhere)).ToList();
                if (falseList != null && falseList.Count > 0)
                {
                    objFalseList = falseList;
                    // Rows whose flag is false are marked with privilege false.
                    if (!p_bBookmark)
                    {
                        bRes = m_objManager.MarkAsPrivilege_GivenMails(p_ReaderMd5, MessageClass.i_CurrentCaseID, objFalseList, false,true);
                    }
                    else
                    {
                        // On the bookmark path, the false rows receive the True description of
                        // IsBookmark. The true rows below receive the False description.
                        arrFields = new string[] { "IsBookmark" };
                        arrFldVal = new string[] { MessageClass.GetEnumDescription(SQLite_Bool_Status.True) };
                        bRes = m_objManager.UpdateRecordINClause(p_ReaderMd5, MessageClass.i_CurrentCaseID, p_objTBType, arrFields, arrFldVal, objFalseList, p_ClmnInWhere);
                    }
                }
                // The false-list result is saved here because bRes is reused for the true-list
                // call. An empty false list leaves both values false.
                bFalseRes = bRes;
                System.Collections.Generic.List<string> trueList = (from row in p_objDT.AsEnumerable()
                                                                    where row.Field<bool>(p_ColumnNameToQuery) == true
                                                                    select row.Field<string>(p_ClmnInWhere)).ToList();
                if (trueList != null && trueList.Count > 0)
                {
                    objTrueList = trueList;
                    if (!p_bBookmark)
                    {
                        // The true rows are marked with privilege true, mirroring the false-list
                        // call above.
                        bRes = m_objManager.MarkAsPrivilege_GivenMails(p_ReaderMd5, MessageClass.i_CurrentCaseID, objTrueList, true,true);
                    }
                    else
                    {
                        arrFields = new string[] { "IsBookmark" };
                        arrFldVal = new string[] { MessageClass.GetEnumDescription(SQLite_Bool_Status.False) };
                        bRes = m_objManager.UpdateRecordINClause(p_ReaderMd5, MessageClass.i_CurrentCaseID, p_objTBType, arrFields, arrFldVal, objTrueList, p_ClmnInWhere);
                    }
                }
                // bRes comes only from the last call made: the true-list call when that list is
                // non-empty, otherwise the false-list call. The false-list rows are reset only
                // when their own write succeeded.
                if (bRes)
                {
                    // objFalseList becomes the union of the lists whose writes succeeded, so the
                    // reset below covers only those rows. This mutates the list that was passed
                    // to the false-list call.
                    if (!bFalseRes)
                        objFalseList.Clear();
                    objFalseList.AddRange(objTrueList);// Same variable is used to adding true list too because true list will be merged with false list
                    if (objFalseList.Count > 0)
                    {
                        // Example: keys A (false), B and C (true). If both writes succeed, A, B
                        // and C are reset. If only the true write succeeds, the cleared list gains
                        // B and C. If only the false write succeeds, bRes is false and nothing is
                        // reset.
                        arrFields = new string[] { p_ColumnNameToQuery };
                        arrFldVal = new string[] { MessageClass.GetEnumDescription(SQLite_Bool_Status.False) };
                        // The reset uses a freshly started manager rather than m_objManager. Its
                        // result is not checked.
                        objManager = new MailExaminerManager.MailExaminerManager(true);
                        objManager.InitialiseApp_Startup();
                        objManager.UpdateRecordINClause(p_ReaderMd5, MessageClass.i_CurrentCaseID, p_objTBType, arrFields, arrFldVal, objFalseList, p_ClmnInWhere);
                    }
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SyncPrivilegeToDB", Ex);
            }
        }
        /// <summary>
        /// Fills the display columns of each row in place from the row's own flag, date and size
        /// cells. It also marks a row as a duplicate when its MD5 appears in p_DupDT. The table
        /// object itself is not replaced. Optional columns are touched only when present.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateIconsForGivenDTColumn(ref DataTable p_objDT,DataTable p_DupDT)
        {
            string MailID = string.Empty;
            DataRow[] drDups = null;
            try
            {
                CultureInfo provider = CultureInfo.InvariantCulture;
                // Each row has its own try block, so a row that throws is logged and loses only
                // the steps after the failing one. The remaining rows are still processed.
                foreach (DataRow dr in p_objDT.Rows)
                {
                    try
                    {
                        // IMPORTANCE is set to true and SELECT_ALL to false on every row, which
                        // resets any earlier selection.
                        if(p_objDT.Columns.Contains(Mail_DataStore.MailsDTCols.IMPORTANCE))
                            dr[Mail_DataStore.MailsDTCols.IMPORTANCE] = true;
                        if (p_objDT.Columns.Contains(Mail_DataStore.MailsDTCols.SELECT_ALL))
                            dr[Mail_DataStore.MailsDTCols.SELECT_ALL] = false;

                        // The ISATTACHMENT, ATTACHMENT, ISPRIVILEGE and PRIVILEGE columns are read
                        // and written without a Contains check. If a table lacks one of them,
                        // every row fails here and skips all later steps.
                        if (Convert.ToBoolean(dr[Mail_DataStore.MailsDTCols.ISATTACHMENT]) == true)
                        {
                            dr[Mail_DataStore.MailsDTCols.ATTACHMENT] = MessageClass.AttachmentImageBytes;
                        }
                        else
                        {
                            dr[Mail_DataStore.MailsDTCols.ATTACHMENT] = null;
                        }

                        if (Convert.ToBoolean(dr[Mail_DataStore.MailsDTCols.ISPRIVILEGE]) == true)
                        {
                            dr[Mail_DataStore.MailsDTCols.PRIVILEGE] = MessageClass.PrilivegeImageBytes;
                        }
                        else
                        {
                            dr[Mail_DataStore.MailsDTCols.PRIVILEGE] = null;
                        }

                        if(p_objDT.Columns.Contains(Mail_DataStore.MailsDTCols.CONVERSATION_DATETIME) && 
                            p_objDT.Columns.Contains(Mail_DataStore.MailsDTCols.SENT) && 
                            p_objDT.Columns.Contains(Mail_DataStore.MailsDTCols.RECEIVED))
                        {
                            // This step needs all three columns. SENT and RECEIVED are converted
                            // with Convert.ToDateTime, which uses the current culture, unlike the
                            // exact parses below.
                            dr[Mail_DataStore.MailsDTCols.CONVERSATION_DATETIME] = GetConversationDateTime(Convert.ToDateTime(dr[Mail_DataStore.MailsDTCols.SENT]),
                                Convert.ToDateTime(dr[Mail_DataStore.MailsDTCols.RECEIVED]));
                        }

                        if(p_objDT.Columns.Contains(Mail_DataStore.MailsDTCols.SENT_DT) && p_objDT.Columns.Contains(Mail_DataStore.MailsDTCols.SENT))
                        {
                            // The text must match the exact pattern with a space separator,
                            // 24-hour time and no fractional seconds. Any other shape throws
                            // FormatException, which skips SIZE and the duplicate check for that
                            // row.
                            dr[Mail_DataStore.MailsDTCols.SENT_DT] = DateTime.ParseExact(Convert.ToString(dr[Mail_DataStore.MailsDTCols.SENT]), 
                                "yyyy-MM-dd HH:mm:ss", provider);
                        }
                        if (p_objDT.Columns.Contains(Mail_DataStore.MailsDTCols.RECEIVED_DT) && p_objDT.Columns.Contains(Mail_DataStore.MailsDTCols.RECEIVED))
                        {
                            dr[Mail_DataStore.MailsDTCols.RECEIVED_DT] = DateTime.ParseExact(Convert.ToString(dr[Mail_DataStore.MailsDTCols.RECEIVED]), 
                                "yyyy-MM-dd HH:mm:ss", provider);
                        }
                        if (p_objDT.Columns.Contains(Mail_DataStore.MailsDTCols.SIZE))
                        {
                            // The value is converted to double and stored back, so a non-numeric
                            // size also ends the row's processing here.
                            dr[Mail_DataStore.MailsDTCols.SIZE] = Convert.ToDouble(dr[Mail_DataStore.MailsDTCols.SIZE]);
                        }

                        // Duplicate icons need both the global CalculateDuplicate switch and a
                        // lookup table. When either is missing, DUPLICATE keeps whatever value the
                        // row already holds.
                        if (MessageClass.CalculateDuplicate && p_DupDT != null)
                        {
                            MailID = Convert.ToString(dr[Mail_DataStore.MailsDTCols.MD5]);
                            // Single quotes are doubled for the DataTable.Select expression. An
                            // MD5 cell holding O'x becomes the literal 'O''x'.
                            drDups = p_DupDT.Select(Mail_DataStore.MailsDTCols.MD5 + " = '" + MailID.Replace("'", "''") + "'");
                            if (drDups.Length > 0)
                            {
                                dr[Mail_DataStore.MailsDTCols.DUPLICATE] = MessageClass.DuplicateImageBytes;
                            }
                        }
                    }
                    catch (Exception e1)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "UpdateIconsForGivenDTColumn[For Loop]", e1);
                    }
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "UpdateIconsForGivenDTColumn", Ex);
            }
        }
        /// <summary>
        /// Returns the bookmarked mail rows, taken either from one reader file or from every file
        /// in p_ListReaderMd5, with the grid's icon, selection and date columns added and filled.
        /// An empty result becomes a new DataTable with no columns. If an exception occurs, it is
        /// logged and objDT is returned as it stood, which may be null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataTable GetBookmarkMailsOfGivenFile(List<string> p_ListReaderMd5, string p_ReaderMd5, bool IsSingleFile)
        {
            string[] arrFields = null;
            DataSet objDS = null;
            DataTable objDT = null;
            Filter[] arrFilter = null;
            try
            {
                arrFields = new[] {"IsAttach", "IsDup", "IsPrivilege",
                                    "Subject", "MailFrom", "Recipient",
                                    "Size", "MD5Text", "Review_Status", "Comments",
                                    "CompMailId", "IsUnread", "IsDeleted", "Conv_Subject",
                                    "FilePath", "FolderPath", "ReaderMD5", "Sent",
                                    "Received"};
                arrFilter = new Filter[]
                {
                    new Filter("IsBookmark",Operator.Equal,MessageClass.GetEnumDescription(SQLite_Bool_Status.True))
                };
                
                // A single file is queried through its own reader MD5. Otherwise
                // GetAllFileMailFromDB merges the bookmarked rows of every listed file.
                if (IsSingleFile)
                {
                    objDS = m_objManager.GetFilteredDS(p_ReaderMd5, MessageClass.i_CurrentCaseID, TableType.Table_6, arrFields, arrFilter, Logical_Operator.NULL);
                    if (objDS != null && objDS.Tables.Count > 0)
                    {
                        objDT = objDS.Tables[0];
                    }
                }
                else
                {
                    objDT = m_objManager.GetAllFileMailFromDB(MessageClass.i_CurrentCaseID, arrFields, p_ListReaderMd5, TableType.Table_6, arrFilter);
                }

                if (objDT != null && objDT.Rows.Count > 0)
                {
                    // Each SetOrdinal counts the columns already inserted, so the order of these
                    // calls decides the final layout. If the 19 requested fields arrive as 19
                    // columns, the table holds 25 columns when CONVERSATION_DATETIME is placed at
                    // 23. SetOrdinal throws when the ordinal exceeds the current count.
                    objDT.Columns.Add(Mail_DataStore.MailsDTCols.SELECT_ALL, typeof(bool)).SetOrdinal(0);
                    objDT.Columns.Add(Mail_DataStore.MailsDTCols.ATTACHMENT, typeof(byte[])).SetOrdinal(2);
                    objDT.Columns.Add(Mail_DataStore.MailsDTCols.DUPLICATE, typeof(byte[])).SetOrdinal(4);
                    objDT.Columns.Add(Mail_DataStore.MailsDTCols.PRIVILEGE, typeof(byte[])).SetOrdinal(6);
                    objDT.Columns.Add(Mail_DataStore.MailsDTCols.SENT_DT, typeof(DateTime)).SetOrdinal(10);
                    objDT.Columns.Add(Mail_DataStore.MailsDTCols.RECEIVED_DT, typeof(DateTime)).SetOrdinal(11);
                    objDT.Columns.Add(Mail_DataStore.MailsDTCols.CONVERSATION_DATETIME, typeof(DateTime)).SetOrdinal(23);
                    objDT.Columns.Add(Mail_DataStore.MailsDTCols.IMPORTANCE, typeof(bool)).SetOrdinal(24);
                    // No duplicate table is passed, so no duplicate icons are set for bookmarked
                    // mails.
                    UpdateIconsForGivenDTColumn(ref objDT,null);
                }
                else
                {
                    objDT=new DataTable();
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetBookmarkMailsOfGivenFile", Ex);
            }
            return objDT;
        }
        /// <summary>
        /// Returns the bookmarked attachment rows from one reader file or from every file in
        /// p_OpenFileMD5. A selection column and an icon column are added in front, and every row
        /// is set to important and unselected before category icons are filled. An empty result
        /// becomes a new DataTable with no columns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataTable GetBookmarkAttachOfGivenFile(string p_ReaderMd5, List<string> p_OpenFileMD5, bool IsSingleFile)
        {
            string strFunctionName = "GetBookmarkAttachOfGivenFile";
            string[] arrFields = null;
            DataSet objDS = null;
            DataTable objDT = null;
            Filter[] arrFilter = null;
            try
            {
                arrFields = new[] {"FileName", "MailSubject", "DateTime",
                                    "SourceFilePath", "AttachSize", "Review_Status_Attach",
                                    "Comments_Attach", "Importance_Attach", "CompMailId_Attach",
                                    "CompAttachId", "Extension", "ReaderID",
                                    "EmbeddedAttach", "ReaderMD5", "Category"};
                arrFilter = new Filter[]
                {
                    new Filter("IsBookmark",Operator.Equal,MessageClass.GetEnumDescription(SQLite_Bool_Status.True))
                };

                if (!IsSingleFile)
                {
                    objDT = m_objManager.GetAttachmentsFromDB(MessageClass.i_CurrentCaseID, arrFields, p_OpenFileMD5, arrFilter);
                }
                else
                {
                    // The single-file path queries Table_0 with the IsBookmark filter as its only
                    // condition.
                    objDS = m_objManager.GetFilteredDS(p_ReaderMd5, MessageClass.i_CurrentCaseID, TableType.Table_0, arrFields, arrFilter, Logical_Operator.OR);
                    if (objDS != null && objDS.Tables.Count > 0)
                    {
                        objDT = objDS.Tables[0];
                    }
                }
                
                if (objDT != null && objDT.Rows.Count > 0)
                {
                    // Columns are added only when rows exist, so an empty table never gets them.
                    objDT.Columns.Add(Mail_DataStore.AttachmentsDTCols.SELECT_ALL, typeof(bool)).SetOrdinal(0);
                    objDT.Columns.Add(Mail_DataStore.AttachmentsDTCols.ATTACHMENT_ICON, typeof(byte[])).SetOrdinal(1);
                    foreach (DataRow dwRow in objDT.Rows)
                    {
                        // Writing IMPORTANCE assumes the query returned that column. If it is
                        // absent, the first row throws and the catch returns the partly modified
                        // table.
                        dwRow[Mail_DataStore.AttachmentsDTCols.IMPORTANCE] = true;
                        dwRow[Mail_DataStore.AttachmentsDTCols.SELECT_ALL] = false;
                    }
                    // Icons are filled only after the new columns exist and every row's flags are
                    // set.
                    FillAttachmentDTWithCategoryIcon(ref objDT);
                }
                else
                {
                    objDT = new DataTable();
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, Ex);
            }
            finally
            {
                // Clearing the locals does not touch objDT, so the value returned below is
                // unaffected.
                strFunctionName = null;
                arrFields = null;
                arrFilter = null;
            }
            return objDT;
        }
        /// <summary>
        /// Lists the direct mails of one folder: no folder path and no recursion, so only the
        /// FolderId filter applies.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataTable GetMailsOfGivenFolder(FolderID p_objFolderId)
        {
            return GetMailsOfGivenFolder(p_objFolderId, null, false);
        }
        /// <summary>
        /// Returns mail rows with icon and parsed-date columns filled. The shape of p_objFolderId
        /// picks the query. A FolderID is listed directly unless recursion is asked for. In
        /// recursive mode, a list of reader MD5s goes to GetAllFileMailFromDB, while a MailboxID,
        /// FolderID or string becomes a FolderId or FolderPath filter. Exceptions are logged and
        /// yield null or the partly built table.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataTable GetMailsOfGivenFolder(object p_objFolderId, string FolderPath, bool RecursiveListing)
        {
            string strFunctionName = "GetMailsOfGivenFolder", ReaderMd5 = string.Empty;
            string[] arrFields = null;
            DataSet objDS = null;
            DataTable objDT = null,dtDups = null;
            Filter[] arrFilter = null;
            FolderID objFolderId=null;
            try
            {
                // Type checks use exact GetType equality, so a subclass of FolderID is not treated
                // as a FolderID. A null p_objFolderId throws here and the method returns null.
                if(p_objFolderId.GetType().Equals(typeof(FolderID)))
                {
                    objFolderId=(FolderID)p_objFolderId;
                }
                // With duplicate checking on, the folder's non-duplicate rows (CompMailId,
                // MD5Text) are read from Table_2. UpdateIconsForGivenDTColumn later marks a listed
                // mail as a duplicate when its MD5 appears among them.
                if (MessageClass.CalculateDuplicate && objFolderId!=null)
                {
                    arrFilter = new Filter[]
                      {
                            new Filter("FolderId",Operator.Equal,objFolderId.GetUniqueFolderID()),
                            new Filter("IsDup",Operator.Equal,MessageClass.GetEnumDescription(SQLite_Bool_Status.False))
                      };
                    arrFields = new string[] { "CompMailId", "MD5Text" };
                    objDS = m_objManager.GetFilteredDS(string.Empty, MessageClass.i_CurrentCaseID, TableType.Table_2, arrFields, arrFilter, Logical_Operator.NULL);
                    if(objDS!=null && objDS.Tables.Count>0)
                    {
                        dtDups = objDS.Tables[0];
                    }
                    objDS = null;
                }
                // Select_All is one of the requested fields, so no selection column is added
                // later. IMPORTANCE is not requested, so the icon pass skips it.
                arrFields = new[] {"Select_All", "IsAttach", "IsDup", "IsPrivilege",
                                    "Subject", "MailFrom", "Recipient",
                                    "Sent", "Received", "Size", "MD5Text",
                                    "Review_Status", "Comments", "CompMailId", "IsUnread",
                                    "IsDeleted", "Conv_Subject", "FilePath", "FolderPath",
                                    "ReaderMD5"
                                  };

                if (!RecursiveListing)
                {
                    // The non-recursive path needs a FolderID. With any other type objFolderId is
                    // null, the call below throws, and the method returns null.
                    arrFilter = new Filter[]
                    {
                            new Filter("FolderId",Operator.Equal,objFolderId.GetUniqueFolderID())
                    };
                    ReaderMd5 = GetSourceFileMd5FromReaderGUID(objFolderId.m_objMailboxId.m_strReaderID);
                    objDS = m_objManager.GetFilteredDS(ReaderMd5, MessageClass.i_CurrentCaseID, TableType.Table_6, arrFields, arrFilter, Logical_Operator.NULL);
                    if (objDS != null && objDS.Tables.Count > 0)
                    {
                        objDT = objDS.Tables[0];
                    }
                }
                else if (p_objFolderId.GetType().Equals(typeof(List<string>)))
                {
                    // In this branch objFolderId is null, so the duplicate block never ran and
                    // arrFilter is still null. Every mail of the listed files is returned.
                    objDT = m_objManager.GetAllFileMailFromDB(MessageClass.i_CurrentCaseID, arrFields, (List<string>)p_objFolderId, TableType.Table_6, arrFilter);
                }
                else
                {
                    // The join operator stays NULL unless the FolderID branch needs two
                    // alternative conditions.
                    Logical_Operator objLogOp = Logical_Operator.NULL;
                    if (p_objFolderId.GetType().Equals(typeof(MailboxID)))
                    {
                        // For a mailbox, the filter uses its unique ID with Like_After against
                        // FolderId, and the reader MD5 comes from the mailbox's reader ID.
                        FolderPath = ((TORTEZA.SysMessagingItems.MailboxID)p_objFolderId).GetUniqueID();
                        ReaderMd5 = GetSourceFileMd5FromReaderGUID(((MailboxID)p_objFolderId).m_strReaderID);
                        string FolderIdStr = ((TORTEZA.SysMessagingItems.MailboxID)p_objFolderId).GetUniqueID();
                        arrFilter = new Filter[]
                        {
                             new Filter("FolderId",Operator.Like_After,FolderIdStr)
                        };
                    }
                    else if (p_objFolderId.GetType().Equals(typeof(FolderID)))
                    {
                        ReaderMd5 = GetSourceFileMd5FromReaderGUID(((TORTEZA.SysMessagingItems.FolderID)p_objFolderId).m_objMailboxId.m_strReaderID);
                        // Without a trailing backslash, the rows match the path itself OR anything
                        // Like_After the path plus a backslash. That ending keeps the second value
                        // on a separator boundary. A null FolderPath throws here.
                        if (!FolderPath.EndsWith("\\"))
                        {
                            arrFilter = new Filter[]
                            {
                                    new Filter("FolderPath",Operator.Equal,FolderPath),
                                    new Filter("FolderPath",Operator.Like_After,FolderPath+"\\")
                            };
                            objLogOp = Logical_Operator.OR;
                        }
                        else
                        {
                            arrFilter = new Filter[]
                            {
                                    new Filter("FolderPath",Operator.Equal,FolderPath)
                            };
                        }
                    }
                    else if (p_objFolderId.GetType().Equals(typeof(string)))
                    {
                        // For a string, the string itself is the reader MD5 and FolderPath
                        // supplies the Like_After value.
                        ReaderMd5 = Convert.ToString(p_objFolderId);
                        arrFilter = new Filter[]
                        {
                             new Filter("FolderPath",Operator.Like_After,FolderPath)
                        };
                    }
                    // For any other type, ReaderMd5 and objLogOp keep their defaults, and
                    // arrFilter holds the duplicate filter or null from earlier.
                    objDS = m_objManager.GetFilteredDS(ReaderMd5, MessageClass.i_CurrentCaseID, TableType.Table_6, arrFields, arrFilter, objLogOp, Like_Placeholder.None);
                    if (objDS != null && objDS.Tables.Count > 0)
                    {
                        objDT = objDS.Tables[0];
                    }
                }
                if (objDT != null)
                {
                    // Columns are added even when the table has no rows. The icon pass then finds
                    // no rows to fill.
                    objDT.Columns.Add(Mail_DataStore.MailsDTCols.ATTACHMENT, typeof(byte[])).SetOrdinal(2);
                    objDT.Columns.Add(Mail_DataStore.MailsDTCols.DUPLICATE, typeof(byte[])).SetOrdinal(4);
                    objDT.Columns.Add(Mail_DataStore.MailsDTCols.PRIVILEGE, typeof(byte[])).SetOrdinal(6);
                    // The three date columns are appended at the end, in this order, without an
                    // ordinal.
                    objDT.Columns.Add(Mail_DataStore.MailsDTCols.CONVERSATION_DATETIME, typeof(DateTime));
                    objDT.Columns.Add(Mail_DataStore.MailsDTCols.SENT_DT, typeof(DateTime));
                    objDT.Columns.Add(Mail_DataStore.MailsDTCols.RECEIVED_DT, typeof(DateTime));
                    UpdateIconsForGivenDTColumn(ref objDT, dtDups);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, Ex);
            }
            finally
            {
                strFunctionName = null;
                ReaderMd5 = null;
                arrFields = null;
                objDS = null;
                arrFilter = null;
            }
            return objDT;
        }
        /// <summary>
        /// Returns attachment rows filtered by category, taken from every file in p_OpenFileMD5
        /// when IsAllAttachment is set, or from p_ReaderMd5 otherwise. An icon column and a
        /// datetime column are added at ordinals 1 and 4. If an exception occurs, it is logged and
        /// objDT is returned as it stood.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataTable GetAttachmentOfGivenExtension(string p_ReaderMd5, List<string> Categories, List<string> p_OpenFileMD5, bool IsAllAttachment)
        {
            string strFunctionName = "GetAttachmentOfGivenExtension";
            string[] arrFields = null;
            DataSet objDS = null;
            DataTable objDT = null;
            Filter[] arrFilter = null;
            try
            {
                arrFields = new[] { "Select_All", "FileName", "MailSubject", "SourceFilePath",
                                    "AttachSize", "Review_Status_Attach", "Comments_Attach",
                                    "Importance_Attach", "CompMailId_Attach", "CompAttachId",
                                    "Extension", "ReaderMD5", "Category", "EmbeddedAttach", "DateTime"};
                // No categories means no filter, so every attachment row is returned.
                if (Categories == null || Categories.Count == 0)
                {
                    arrFilter = null;
                }
                else
                {
                    // Only a list holding exactly the lowercase "other" is rewritten to "Other".
                    // Inside a longer list, "other" passes through as given.
                    if (Categories.Count == 1 && Convert.ToString(Categories[0]) == "other")
                    {
                        arrFilter = new Filter[]
                        {
                            new Filter("Category",Operator.Equal,"Other")
                        };
                    }
                    else
                    {
                        // Each category becomes one Equal filter. For ["pdf","image"] the array is
                        // Category = pdf and Category = image, joined by OR on the single-file
                        // path.
                        arrFilter = new Filter[Categories.Count];
                        for (int i = 0; i < Categories.Count; i++)
                        {
                            Filter objFilter = new Filter();
                            objFilter.FieldName = "Category";
                            objFilter.Operator = Operator.Equal;
                            objFilter.Value = Categories[i];
                            arrFilter[i] = objFilter;
                        }
                    }
                }
                if (IsAllAttachment)
                {
                    // On this path objDS stays null, so the else branch below adds the columns to
                    // this table.
                    objDT = m_objManager.GetAttachmentsFromDB(MessageClass.i_CurrentCaseID, arrFields, p_OpenFileMD5, arrFilter);
                }
                else
                {
                    objDS = m_objManager.GetFilteredDS(p_ReaderMd5, MessageClass.i_CurrentCaseID, TableType.Table_0, arrFields, arrFilter, Logical_Operator.OR);
                }
                // On the single-file path, a query returning no table leaves objDT null. The Add
                // in the else branch then throws, and null is returned after logging.
                if (objDS != null && objDS.Tables.Count > 0)
                {
                    objDT = objDS.Tables[0];
                    // The icon column goes in at 1 before the datetime column goes in at 4, so the
                    // second ordinal counts the first insert.
                    objDT.Columns.Add(Mail_DataStore.AttachmentsDTCols.ATTACHMENT_ICON, typeof(byte[])).SetOrdinal(1);
                    objDT.Columns.Add(Mail_DataStore.AttachmentsDTCols.ATTACHMENT_DATETIME, typeof(DateTime)).SetOrdinal(4);
                }
                else
                {
                    objDT.Columns.Add(Mail_DataStore.AttachmentsDTCols.ATTACHMENT_ICON, typeof(byte[])).SetOrdinal(1);
                    objDT.Columns.Add(Mail_DataStore.AttachmentsDTCols.ATTACHMENT_DATETIME, typeof(DateTime)).SetOrdinal(4);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, Ex);
            }
            finally
            {
                strFunctionName = null;
                arrFields = null;
                arrFilter = null;
            }
            return objDT;
        }
        #endregion
    }
}
