/*
 * Gathers per-case figures for the dashboard charts, reads the latest case log entries, creates
 * case records and opens the smart review dialog for marked mails. The chart methods each take a
 * list of source-file MD5 values and query m_objManager with MessageClass.i_CurrentCaseID.
 * CreateCase and CreateCaseFromImportedFile set that ID, so they must run before any count for a
 * new case. Review sending runs GetSendForReviewDataTable, then GenerateQueryForRetrievingMails,
 * then GetRecordsFromDataTable, all filtered by the MD5 values in OpenFilesInTreeView. Errors are
 * logged and swallowed, so callers get null, false or partly filled results instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Logger;
using MailExaminer.Forms;
using DevComponents.DotNetBar;
using TORTEZA.SysMessagingItems;
using System.IO;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using Label = System.Windows.Forms.Label;
using IconType = SysFramework.Tools.IconType;
using Choice = SysFramework.Tools.Choice;
using SysUtil = SysFramework.Tools.SysUtil;
using System.Runtime.CompilerServices;
using CTTables = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;

namespace MailExaminer.Classes
{
    /// <summary>
    /// Contains the functions needed from the controls for processing
    /// </summary>
    public partial class BusinessLogic
    {
        /// <summary>
        /// Function to Get all Duplicate Count
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal MailsCountInfo GetFilteredDupMailsAndDeletedMailsInfo_Chart(List<string> p_objFilesMD5)
        {
            // Sums deleted, duplicate and total mail counts over every listed file into one
            // MailsCountInfo. The result object is built before the count check, so a null list
            // throws inside the try and the method returns that empty object, while an empty list
            // returns null.
            string M_Name = "GetFilteredDupMailsAndDeletedMailsInfo_Chart";
            int p_iMailCount = 0;
            int p_iDupMailCount = 0;
            int p_iDelMailCount = 0;
            int p_iAllMailCount = 0;
            Filter[] tempFilter = null;
            MailsCountInfo p_objResultDict = null;
            try
            {
                p_objResultDict = new MailsCountInfo();
                if (p_objFilesMD5.Count <= 0)
                {
                    return null;

                }

                // Each entry is one source file's MD5 and is passed as the first ReadCount
                // argument to choose that file's data. The inner try logs a failing file and moves
                // on, so the totals then cover only the files that succeeded.
                foreach (string str in p_objFilesMD5)
                {
                    try
                    {
                        tempFilter = new Filter[1];
                        tempFilter[0] = new Filter("IsDeleted"
                                                    , Operator.EqualTo
                                                    , MessageClass.GetEnumDescription(SQLite_Bool_Status.E_True)
                            );
                        // Counts rows in the mails table whose IsDeleted column equals the enum
                        // description of E_True. Only positive counts are added to the running
                        // total.
                        p_iDelMailCount = m_objManager.ReadCount(str, MessageClass.i_CurrentCaseID, TableType.MailsTable, tempFilter, Logical_Operator.AND);
                        if (p_iDelMailCount > 0)
                        {
                            p_objResultDict.DelMailCount += p_iDelMailCount;
                        }

                        // With duplicate calculation switched off, no duplicate query is run and
                        // the duplicate total is held at zero for every file.
                        if (MessageClass.CalculateDuplicate)
                        {
                            tempFilter = new Filter[2];
                            tempFilter[0] = new Filter("IsDup"
                                                   , Operator.EqualTo
                                                   , MessageClass.GetEnumDescription(SQLite_Bool_Status.E_True));
                            // Duplicates are matched on FilePath, the path of the file the scan
                            // read, which the file's source row holds as SrcFileName.
                            DataSet dsSource = m_objManager.GetFilteredDS(string.Empty, MessageClass.i_CurrentCaseID, TableType.SourceFiles, new Filter[] { new Filter("MD5Value", Operator.EqualTo, str) });
                            // When the case has no source row for this MD5, the MD5 itself is used
                            // as the FilePath value. Tables[0] is read without a check, so a
                            // DataSet with no tables throws and is logged by the per-file catch.
                            tempFilter[1] = new Filter("FilePath"
                                                    , Operator.EqualTo
                                                    , dsSource.Tables[0].Rows.Count > 0 ? Convert.ToString(dsSource.Tables[0].Rows[0]["SrcFileName"]) : str);


                            // Both filters are joined with AND, so a duplicate is counted only
                            // when it is flagged IsDup and belongs to this file's path.
                            p_iDupMailCount = m_objManager.ReadCount(str, MessageClass.i_CurrentCaseID, TableType.DUPMailsTable, tempFilter, Logical_Operator.AND);
                            if (p_iDupMailCount > 0)
                            {
                                p_objResultDict.DupMailCount += p_iDupMailCount;
                            }
                        }
                        else
                        {
                            p_objResultDict.DupMailCount = 0;
                        }
                        // A null filter array counts every row in this file's mails table, deleted
                        // and duplicate rows included. That count feeds the normal-mail formula
                        // below.
                        p_iAllMailCount = m_objManager.ReadCount(str, MessageClass.i_CurrentCaseID, TableType.MailsTable, null, Logical_Operator.AND);
                        if (p_iAllMailCount > 0)
                        {
                            p_iMailCount += p_iAllMailCount;
                        }

                    }
                    catch (Exception errFor) { m_objLogFile.LogError(CLASS_NAME, M_Name + " [For Loop]", errFor); }
                }

                // Trace with 100 rows in total, 10 duplicates and 5 deleted: 100 - 10 + 5 gives a
                // NormalMailCount of 95.
                p_objResultDict.NormalMailCount = p_iMailCount - p_objResultDict.DupMailCount + p_objResultDict.DelMailCount;

                // A duplicate total larger than the other terms would make the result negative, so
                // it is clamped to zero before the chart uses it.
                if (p_objResultDict.NormalMailCount < 0)
                {
                    p_objResultDict.NormalMailCount = 0;
                }

            }
            catch (Exception er) { m_objLogFile.LogError(CLASS_NAME, M_Name, er); }
            finally
            {
                // The finally block also runs on the early return for an empty list. Clearing the
                // locals has no effect on the returned object.
                M_Name = null;
                tempFilter = null;

            }
            return p_objResultDict;
        }

        /// <summary>
        /// Get the filtered category
        /// </summary>
        /// <param name="p_objFilesMD5"></param>
        /// <returns>Dictionary<string, int></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Dictionary<string, int> GetFilteredAttachCategory_Chart(List<string> p_objFilesMD5, Dictionary<string, CategoryDetails> Category_Ext)
        {
            // Counts attachments per top-level category across all listed files and returns a map
            // from category key to count. Sub categories add no key of their own; their
            // attachments are counted under their parent.
            string M_Name = "GetFilteredAttachCategory_Chart";
            int p_iCount = 0;
            Filter[] tempFilter = null;
            Dictionary<string, int> p_objResultDict = new Dictionary<string, int>();
            ArrayList p_arrCategoryValues = null;

            // Built outside the try. The helper catches its own errors, and a null Category_Ext
            // gives an empty map here, after which the foreach below throws and the method returns
            // an empty result.
            Dictionary<string, List<string>> p_dicCategoryAndSubCategoryList = GetParentCategoryAndItsSubCategories(Category_Ext);

            try
            {
                // Each category is wrapped in its own try, so a failing one is logged and skipped
                // and has no entry in the result.
                foreach (string p_strCategoryKeyName in Category_Ext.Keys)
                {
                    try
                    {
                        p_arrCategoryValues = new ArrayList();


                        // Entries that have a ParentCategoryName are skipped; the helper map has
                        // already tied them to their parent.
                        if (string.IsNullOrEmpty(Category_Ext[p_strCategoryKeyName].ParentCategoryName))
                        {
                            // The key "Other" is forced into a one-item list. For any other key
                            // the Extension list is used, and it serves only for the test below.
                            if (p_strCategoryKeyName == "Other")
                            {
                                p_arrCategoryValues.Add("Other");
                            }
                            else
                            {
                                p_arrCategoryValues = Category_Ext[p_strCategoryKeyName].Extension;
                            }

                            // A category takes this branch if its key is "Other" or if its
                            // Extension list holds exactly the single value "Other". Either way
                            // the filter matches only attachments whose Category is "Other".
                            if (p_arrCategoryValues.Count == 1 && Convert.ToString(p_arrCategoryValues[0]).Equals("Other"))
                            {
                                //Filter to get all the "others" category attachments henceforth known as fetching the "others" attachments
                                tempFilter = new Filter[1];
                                tempFilter[0] = new Filter("Category"
                                                            , Operator.EqualTo
                                                            , ("Other")
                                        );
                            }
                            else
                            {

                                // The helper map is keyed by CategoryDetails.Name, not by the
                                // dictionary key, so the lookup uses Name.
                                List<string> p_objTempStringList = GetSubCategoriesFromParentCategory(p_dicCategoryAndSubCategoryList, Category_Ext[p_strCategoryKeyName].Name);
                                //Filter to fetch the count for all the sub categories in the parent category 
                                if (p_objTempStringList != null && p_objTempStringList.Count > 0)
                                {
                                    // One Category equality filter is built per sub category name.
                                    // Because they are joined with OR at the query, the count
                                    // covers attachments in any of the sub categories.
                                    tempFilter = new Filter[p_objTempStringList.Count];
                                    for (int i = 0; i < p_objTempStringList.Count; i++)
                                    {
                                        Filter p_objTempFilter = new Filter();
                                        p_objTempFilter.FieldName = "Category";
                                        p_objTempFilter.Operator = Operator.EqualTo;
                                        p_objTempFilter.Value = p_objTempStringList[i];
                                        tempFilter[i] = p_objTempFilter;
                                    }

                                }
                                else // Only parent category exists
                                {
                                    // A parent with no sub categories is matched on its own Name.
                                    tempFilter = new Filter[1];
                                    Filter p_objTempFilter = new Filter();
                                    p_objTempFilter.FieldName = "Category";
                                    p_objTempFilter.Operator = Operator.EqualTo;
                                    p_objTempFilter.Value = Category_Ext[p_strCategoryKeyName].Name;
                                    tempFilter[0] = p_objTempFilter;
                                }
                            }
                            // A single query counts across all listed files at once rather than
                            // file by file, using the OR filter array built above.
                            p_iCount = m_objManager.GetAllCountFromDB(MessageClass.i_CurrentCaseID, p_objFilesMD5, tempFilter, TableType.MailAttachmentsTable, Logical_Operator.OR);
                            p_objResultDict.Add(p_strCategoryKeyName, p_iCount);
                        }
                    }
                    catch (Exception er1) { m_objLogFile.LogError(CLASS_NAME, M_Name + "[For Loop]", er1); continue; }
                }
            }
            catch (Exception er) { m_objLogFile.LogError(CLASS_NAME, M_Name, er); }
            // Clearing these locals happens after both the success and the logged-error paths.
            p_dicCategoryAndSubCategoryList = null;
            M_Name = null;
            tempFilter = null;
            return p_objResultDict;
        }

        /// <summary>
        /// Gets all the parent categories and the sub categories and inserts them into a dictionary of list with parent category as key and list of sub categories
        /// </summary>        
        /// <returns>Dictionary<string, List<string>> - Has a mapping of the parent category and all the sub categories within it </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<string, List<string>> GetParentCategoryAndItsSubCategories(Dictionary<string, CategoryDetails> CategoryDetails)
        {
            // Builds a map from each parent category Name to the Names of its sub categories, in
            // one pass over the input.
            Dictionary<string, List<string>> dicOfParentAndSubCategories = new Dictionary<string, List<string>>();
            try
            {
                if (CategoryDetails != null && CategoryDetails.Count > 0)
                {
                    List<string> fetchSubCategoryList;
                    // The pass follows the dictionary's enumeration order. A sub category is
                    // recorded only if its parent was added earlier in that pass; one met before
                    // its parent is not added.
                    foreach (KeyValuePair<string, CategoryDetails> tempCategoryDetail in CategoryDetails)
                    {
                        if (string.IsNullOrEmpty(tempCategoryDetail.Value.ParentCategoryName))
                        {
                            fetchSubCategoryList = new List<string>();
                            // Add throws if two parent entries share a Name. The catch below then
                            // logs it and returns the map as built so far.
                            dicOfParentAndSubCategories.Add(tempCategoryDetail.Value.Name, fetchSubCategoryList);
                        }
                        else if (dicOfParentAndSubCategories.ContainsKey(tempCategoryDetail.Value.ParentCategoryName))
                        {
                            fetchSubCategoryList = dicOfParentAndSubCategories[tempCategoryDetail.Value.ParentCategoryName];

                            // Keeps each sub category Name once, even if several entries carry the
                            // same Name under one parent.
                            if (!fetchSubCategoryList.Contains(tempCategoryDetail.Value.Name))
                            {
                                fetchSubCategoryList.Add(tempCategoryDetail.Value.Name);
                            }
                            dicOfParentAndSubCategories[tempCategoryDetail.Value.ParentCategoryName] = fetchSubCategoryList;
                        }

                    }
                }
            }
            catch (Exception er1) { m_objLogFile.LogError(CLASS_NAME, "GetParentCategoryAndItsSubCategories", er1); }
            return dicOfParentAndSubCategories;
        }
        

        /// <summary>
        /// Function to get the mails count
        /// </summary>
        /// <param name="p_objFilesMD5">List<string></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Dictionary<string, MailsCountInfo> GetFilteredMailsCount_Chart(List<string> p_objFilesMD5)
        {
            // Returns one MailsCountInfo per file, keyed by MD5. Unlike the summed version,
            // duplicates are always counted here, whatever the duplicate flag says. An empty list
            // returns null, and so does a null list, because dict is still unassigned when the
            // exception is caught.
            string str_MethodName = "GetFilteredMailsCount_Chart";
            int iAllMailCount = 0;
            Filter[] tempFilter = null;
            Dictionary<string, MailsCountInfo> dict = null;
            MailsCountInfo p_objMailsCountInfo = null;

            try
            {
                if (p_objFilesMD5.Count <= 0)
                {
                    return null;
                }

                dict = new Dictionary<string, MailsCountInfo>();

                foreach (string str in p_objFilesMD5)
                {
                    try
                    {
                        // A new object is made for each file, so every dictionary value is
                        // independent.
                        p_objMailsCountInfo = new MailsCountInfo();
                        tempFilter = new Filter[1];
                        tempFilter[0] = new Filter("IsDeleted"
                                                    , Operator.EqualTo
                                                    , MessageClass.GetEnumDescription(SQLite_Bool_Status.E_True)
                            );
                        // Stores the deleted count directly, with no positive-only check, so
                        // whatever ReadCount returns is kept.
                        p_objMailsCountInfo.DelMailCount = m_objManager.ReadCount(str, MessageClass.i_CurrentCaseID, TableType.MailsTable, tempFilter, Logical_Operator.AND);

                        tempFilter = new Filter[2];
                        tempFilter[0] = new Filter("IsDup"
                                                    , Operator.EqualTo
                                                    , MessageClass.GetEnumDescription(SQLite_Bool_Status.E_True));
                        // Duplicate rows carry no ReaderMD5; they are matched on FilePath, the
                        // path of the file the scan read, which the file's source row holds.
                        DataSet dsSource = m_objManager.GetFilteredDS(string.Empty, MessageClass.i_CurrentCaseID, TableType.SourceFiles, new Filter[] { new Filter("MD5Value", Operator.EqualTo, str) });
                        // With no source row the MD5 stands in as the path value, exactly as in
                        // the summed method.
                        tempFilter[1] = new Filter("FilePath"
                                                   , Operator.EqualTo
                                                   , dsSource.Tables[0].Rows.Count > 0 ? Convert.ToString(dsSource.Tables[0].Rows[0]["SrcFileName"]) : str);


                        p_objMailsCountInfo.DupMailCount = m_objManager.ReadCount(str, MessageClass.i_CurrentCaseID, TableType.DUPMailsTable, tempFilter, Logical_Operator.AND);

                        // The count with no filter includes deleted and duplicate rows. It is used
                        // only in the formula below.
                        iAllMailCount = m_objManager.ReadCount(str, MessageClass.i_CurrentCaseID, TableType.MailsTable, null, Logical_Operator.AND);

                        // Trace with 40 rows in total, 4 duplicates and 2 deleted: 40 - 4 + 2
                        // gives 38.
                        p_objMailsCountInfo.NormalMailCount = iAllMailCount - p_objMailsCountInfo.DupMailCount + p_objMailsCountInfo.DelMailCount;

                        if (p_objMailsCountInfo.NormalMailCount < 0)
                        {
                            p_objMailsCountInfo.NormalMailCount = 0;
                        }
                        // A repeated MD5 in the input makes Add throw. The per-file catch logs it,
                        // and the first entry for that MD5 is kept.
                        dict.Add(str, p_objMailsCountInfo);

                    }
                    catch (Exception errFor) { m_objLogFile.LogError(CLASS_NAME, str_MethodName + " [For Loop]", errFor); }
                }

            }
            catch (Exception er) { m_objLogFile.LogError(CLASS_NAME, str_MethodName, er); }
            finally
            {
                str_MethodName = null;
                tempFilter = null;

            }

            return dict;
        }

        /// <summary>
        /// Function to get the mails count grouped by the age of the mails
        /// </summary>
        /// <param name="p_objFilesMD5">List<string></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Dictionary<string, string> GetFilteredMailsDuration_Chart(List<string> p_objFilesMD5)
        {
            // Counts mails by ItemDate into seven age buckets, walking back from the current time.
            // Values are stored as strings under the chart label keys, in the order they are
            // added.
            string M_Name = "GetFilteredMailsDuration_Chart";
            Filter[] tempFilter = null;
            Dictionary<string, string> dict = null;
            int iAllMailCount = 0;

            string endDate = string.Empty;
            string startDate = string.Empty;

            DateTime dt = DateTime.Now;
            DateTime beforedt = DateTime.Now;

            try
            {
                // An empty list returns null. A null list throws here, and the catch leaves dict
                // null, so null is returned then too.
                if (p_objFilesMD5.Count <= 0)
                {
                    return null;
                }
                dict = new Dictionary<string, string>();

                //0-3months old
                dt = DateTime.Now;
                // The first four buckets are 90-day steps, not calendar months. Each step's start
                // date becomes the next step's end date.
                beforedt = dt.AddDays(-90);
                // Only the date part is kept, in yyyy-MM-dd form, and both bounds are inclusive. A
                // mail dated on a shared boundary day therefore matches two neighbouring buckets.
                endDate = dt.ToString("yyyy-MM-dd");
                startDate = beforedt.ToString("yyyy-MM-dd");
                tempFilter = new Filter[2];
                tempFilter[0] = new Filter("ItemDate", Operator.GreaterThanEqual, startDate);
                tempFilter[1] = new Filter("ItemDate", Operator.LessThanEqual, endDate);

                // The count covers every listed file in one query. The two date filters are joined
                // with AND to form a closed range.
                iAllMailCount = m_objManager.GetAllCountFromDB(MessageClass.i_CurrentCaseID, p_objFilesMD5, tempFilter, TableType.MailsTable, Logical_Operator.AND);
                dict.Add("0-3 Months old", iAllMailCount.ToString());

                //3-6months old
                dt = beforedt;
                beforedt = dt.AddDays(-90);
                endDate = dt.ToString("yyyy-MM-dd");
                startDate = beforedt.ToString("yyyy-MM-dd");
                tempFilter = new Filter[2];
                tempFilter[0] = new Filter("ItemDate", Operator.GreaterThanEqual, startDate);
                tempFilter[1] = new Filter("ItemDate", Operator.LessThanEqual, endDate);

                iAllMailCount = m_objManager.GetAllCountFromDB(MessageClass.i_CurrentCaseID, p_objFilesMD5, tempFilter, TableType.MailsTable, Logical_Operator.AND);
                dict.Add("3-6 Months old", iAllMailCount.ToString());

                //6-9months old
                dt = beforedt;
                beforedt = dt.AddDays(-90);
                endDate = dt.ToString("yyyy-MM-dd");
                startDate = beforedt.ToString("yyyy-MM-dd");
                tempFilter = new Filter[2];
                tempFilter[0] = new Filter("ItemDate", Operator.GreaterThanEqual, startDate);
                tempFilter[1] = new Filter("ItemDate", Operator.LessThanEqual, endDate);

                iAllMailCount = m_objManager.GetAllCountFromDB(MessageClass.i_CurrentCaseID, p_objFilesMD5, tempFilter, TableType.MailsTable, Logical_Operator.AND);
                dict.Add("6-9 Months old", iAllMailCount.ToString());

                //9-1year old
                dt = beforedt;
                // After this step the start date lies 360 days before now, which is where the
                // year-based buckets begin.
                beforedt = dt.AddDays(-90);
                endDate = dt.ToString("yyyy-MM-dd");
                startDate = beforedt.ToString("yyyy-MM-dd");
                tempFilter = new Filter[2];
                tempFilter[0] = new Filter("ItemDate", Operator.GreaterThanEqual, startDate);
                tempFilter[1] = new Filter("ItemDate", Operator.LessThanEqual, endDate);

                iAllMailCount = m_objManager.GetAllCountFromDB(MessageClass.i_CurrentCaseID, p_objFilesMD5, tempFilter, TableType.MailsTable, Logical_Operator.AND);
                dict.Add("9-12 Months old", iAllMailCount.ToString());


                //1-3years old
                dt = beforedt;
                // The year buckets step back two calendar years at a time. Trace: this bucket runs
                // from 360 days back to two years and 360 days back.
                beforedt = dt.AddYears(-2);
                endDate = dt.ToString("yyyy-MM-dd");
                startDate = beforedt.ToString("yyyy-MM-dd");
                tempFilter = new Filter[2];
                tempFilter[0] = new Filter("ItemDate", Operator.GreaterThanEqual, startDate);
                tempFilter[1] = new Filter("ItemDate", Operator.LessThanEqual, endDate);

                iAllMailCount = m_objManager.GetAllCountFromDB(MessageClass.i_CurrentCaseID, p_objFilesMD5, tempFilter, TableType.MailsTable, Logical_Operator.AND);
                dict.Add("1-3 Years old", iAllMailCount.ToString());

                //3-5years old
                dt = beforedt;
                // Trace: this bucket runs from two years and 360 days back to four years and 360
                // days back.
                beforedt = dt.AddYears(-2);
                endDate = dt.ToString("yyyy-MM-dd");
                startDate = beforedt.ToString("yyyy-MM-dd");
                tempFilter = new Filter[2];
                tempFilter[0] = new Filter("ItemDate", Operator.GreaterThanEqual, startDate);
                tempFilter[1] = new Filter("ItemDate", Operator.LessThanEqual, endDate);

                iAllMailCount = m_objManager.GetAllCountFromDB(MessageClass.i_CurrentCaseID, p_objFilesMD5, tempFilter, TableType.MailsTable, Logical_Operator.AND);
                dict.Add("3-5 Years old", iAllMailCount.ToString());

                //Above 5years old
                dt = beforedt;
                // The last bucket has no lower bound. With only the inclusive LessThanEqual filter
                // it counts every mail on or before four years and 360 days back.
                endDate = dt.ToString("yyyy-MM-dd");

                tempFilter = new Filter[1];
                tempFilter[0] = new Filter("ItemDate", Operator.LessThanEqual, endDate);

                iAllMailCount = m_objManager.GetAllCountFromDB(MessageClass.i_CurrentCaseID, p_objFilesMD5, tempFilter, TableType.MailsTable, Logical_Operator.AND);
                dict.Add("Above 5 years old", iAllMailCount.ToString());


            }
            catch (Exception er) { m_objLogFile.LogError(CLASS_NAME, M_Name, er); }
            finally
            {
                // The finally block also runs after the early return for an empty list.
                M_Name = null;
                tempFilter = null;

            }

            return dict;
        }

        /// <summary>
        /// Functiont to get recent logs
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataTable GetRecentLogs()
        {
            // Returns up to ten case log entries (label, time, description) with a readable time
            // column added. The rows come back in the reverse of the order GetLastNRecords gave
            // them.
            string M_Name = "GetRecentLogs";
            string[] colNames = null;
            string log;
            DataTable p_objDataTable = null;
            DataTable p_objReverseDataTable = null;

            try
            {
                // These are the only columns fetched. Rows are chosen by the EventTime column,
                // with a limit of 10.
                colNames = new string[] { "LogLabel", "EventTime", "LogDescription" };

                //Get only the first N records using the LIMIT and OFFSET clause
                p_objDataTable = m_objManager.GetLastNRecords(string.Empty, MessageClass.i_CurrentCaseID, TableType.CaseLogTable,
                                                                        "EventTime", colNames, 10);

                // SetOrdinal(1) puts the formatted time right after LogLabel, ahead of the raw
                // EventTime column.
                p_objDataTable.Columns.Add("EventTime_Format", typeof(string)).SetOrdinal(1);

                foreach (DataRow dr in p_objDataTable.Rows)
                {
                    string d = Convert.ToString(dr["EventTime"]);
                    // Convert.ToDateTime throws on text it cannot parse. That ends the whole
                    // method in the catch, and the reversed table is then still null.
                    DateTime date = Convert.ToDateTime(d);
                    // The pattern gives a short weekday name, day with no leading zero, short
                    // month name, four-digit year and 12-hour time with seconds and AM/PM, in the
                    // current culture.
                    string layout = "ddd d MMM yyyy h:mm:ss tt";
                    log = date.ToString(layout);
                    dr["EventTime_Format"] = log;
                }

                //To sort to latest order
                p_objReverseDataTable = p_objDataTable.Clone();

                // Walking from the last row to the first and importing each one reverses the row
                // order without sorting on any column.
                for (int i = p_objDataTable.Rows.Count - 1; i >= 0; i--)
                {
                    p_objReverseDataTable.ImportRow(p_objDataTable.Rows[i]);
                }
            }
            catch (Exception e) { m_objLogFile.LogError(CLASS_NAME, M_Name, e); }
            // Null is returned whenever any step above failed, even if rows were already read.
            return p_objReverseDataTable;
        }

        /// <summary>
        /// Function to create a case
        /// </summary>
        /// <param name="p_objCaseTabVal">Case Tab Values</param>
        /// <returns>bool</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool CreateCase(CTTables.CaseTabValue p_objCaseTabVal, string p_CaseDirPath)
        {
            // Saves a new case row, makes it the current case, sets up its folders and stores its
            // database and directory paths. It returns true only when the save succeeded.
            string log = string.Empty;
            bool result = false;
            int status = 0;

            try
            {
                // A null value is logged and false is returned with nothing saved.
                if (p_objCaseTabVal == null)
                {
                    m_objLogFile.LogError(CLASS_NAME, "CreateCase", "CaseTabValue object is null");
                    return result;
                }

                // Only a positive status counts as success. Otherwise the method returns false,
                // and neither the current case nor any path is changed.
                status = Save(string.Empty, string.Empty, TableType.CaseTable, p_objCaseTabVal, false);

                if (status > 0)
                {
                    // Must be set before the steps below. Update picks the row by this ID, AddLog
                    // writes under it, and every later chart query reads it.
                    MessageClass.i_CurrentCaseID = p_objCaseTabVal.CaseID;

                    // This sets MessageClass.str_AppDestinationPath, which is stored below as
                    // CaseDirectoryPath, so the call has to come before colValue is built.
                    CreateAppDestPathForCase(p_CaseDirPath);

                    CreateAppStoragePathAccordingToCase(false);

                    string caseDBFilePath = MessageClass.str_CaseDataBaseName + MessageClass.str_CaseDataBaseExtension;

                    string caseDupMD5FilePath = MessageClass.str_CaseDupDataBaseName + MessageClass.str_CaseDataBaseExtension;

                    // Only CaseDatabasePath is copied back to the caller's object. The duplicate
                    // database and directory paths are written only to the case row.
                    p_objCaseTabVal.CaseDatabasePath = caseDBFilePath;

                    string[] colName = new string[] { "CaseDatabasePath", "CaseDupMD5Path", "CaseDirectoryPath" };

                    string[] colValue = new string[] { caseDBFilePath, caseDupMD5FilePath, MessageClass.str_AppDestinationPath };

                    // The three column names and values pair up by position. The result is true
                    // whatever Update returns, once the save has succeeded.
                    Update(string.Empty, string.Empty, TableType.CaseTable, colName, colValue, "CaseID", MessageClass.i_CurrentCaseID.ToString());
                    log = "Case created :" + p_objCaseTabVal.CaseName;
                    AddLog(MessageClass.i_CurrentCaseID, log, CTTables.EventLabel.Info);
                    result = true;

                }
            }
            catch (Exception e) { m_objLogFile.LogError(CLASS_NAME, "CreateCase", e); }
            return result;
        }

        /// <summary>
        /// Function to Import a Case from Zip file
        /// </summary>
        /// <param name="p_objCaseTabVal">Case Tab Values</param>
        /// <returns>bool</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool CreateCaseFromImportedFile(CTTables.CaseTabValue p_objCaseTabVal, string p_CaseDirPath)
        {
            // Same as CreateCase, except that no destination or storage folders are set up. The
            // given directory is stored as is, without the subfolders CreateCase appends. Errors
            // are logged under the name "CreateCase".
            string log = string.Empty;
            bool result = false;
            int status = 0;

            try
            {
                if (p_objCaseTabVal == null)
                {
                    m_objLogFile.LogError(CLASS_NAME, "CreateCase", "CaseTabValue object is null");
                    return result;
                }

                status = Save(string.Empty, string.Empty, TableType.CaseTable, p_objCaseTabVal, false);

                if (status > 0)
                {
                    // Set before Update and AddLog so both act on the imported case's row.
                    MessageClass.i_CurrentCaseID = p_objCaseTabVal.CaseID;

                    string caseDBFilePath = MessageClass.str_CaseDataBaseName + MessageClass.str_CaseDataBaseExtension;

                    string caseDupMD5FilePath = MessageClass.str_CaseDupDataBaseName + MessageClass.str_CaseDataBaseExtension;

                    p_objCaseTabVal.CaseDatabasePath = caseDBFilePath;

                    string[] colName = new string[] { "CaseDatabasePath", "CaseDupMD5Path", "CaseDirectoryPath" };

                    // p_CaseDirPath is stored as given here, unlike CreateCase, which stores the
                    // derived destination path.
                    string[] colValue = new string[] { caseDBFilePath, caseDupMD5FilePath, p_CaseDirPath };

                    Update(string.Empty, string.Empty, TableType.CaseTable, colName, colValue, "CaseID", MessageClass.i_CurrentCaseID.ToString());
                    log = "Case created :" + p_objCaseTabVal.CaseName;
                    AddLog(MessageClass.i_CurrentCaseID, log, CTTables.EventLabel.Info);
                    result = true;

                }
            }
            catch (Exception e) { m_objLogFile.LogError(CLASS_NAME, "CreateCase", e); }
            return result;
        }

        /// <summary>
        /// Function to get the destination path of the case
        /// </summary>
        /// <param name="p_CaseDirPath"></param>
        /// <returns>string</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string CreateAppDestPathForCase(string p_CaseDirPath)
        {
            // Appends two fixed folder names to the case directory, stores the result in
            // MessageClass.str_AppDestinationPath and returns it.
            try
            {
                // Worked example: "D:\Cases" becomes "D:\Cases\BRASATRO\MailPro+".
                p_CaseDirPath = Path.Combine(p_CaseDirPath, "BRASATRO");
                p_CaseDirPath = Path.Combine(p_CaseDirPath, "MailPro+");
                // The global is set only after both combines succeed.
                MessageClass.str_AppDestinationPath = p_CaseDirPath;
            }
            catch (Exception er) { m_objLogFile.LogError(CLASS_NAME, "CreateAppDestPathForCase", er); }
            // If Path.Combine throws (a null argument, for example), the catch logs it. The value
            // returned is the path as far as it was built, and the global keeps its old value.
            return p_CaseDirPath;
        }

        /// <summary>
        /// Function to initiate review processing
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SendForSmartReview(DataTable p_CurrentContextDT)
        {
            // Opens the smart review form modally for the mails marked in the current grid table.
            // When nothing could be selected it shows an error alert instead.
            try
            {
                // Null comes back when no files are open, the filter expression is empty, the
                // table is empty or an error occurred. A filter that matches no rows gives an
                // empty table, not null, so the form still opens.
                DataTable p_DataTableForWhichReviewHasToBeSent = GetSendForReviewDataTable(p_CurrentContextDT);

                if (p_DataTableForWhichReviewHasToBeSent == null)
                {
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName,
                                    MessageClass.constants.UTIL_MSG_ERROR_NO_ITEMS_SELECTED,
                                    Choice.E_OK, IconType.E_Error);
                    return;
                }

                // Kept in the frmSmartReview field so the form stays reachable while the dialog is
                // shown.
                frmSmartReview = new SmartReviewSendFrm(SmartReviewMode.SEND_REVIEW, MessageClass.str_CurrentCaseName, p_DataTableForWhichReviewHasToBeSent);

                // Both handlers are attached before Init and ShowDialog, so the form can ask for
                // items and mails while it runs.
                frmSmartReview.eGetItem += new SmartReviewSendFrm.GetItemHandler(frmSmartReview_eGetItem);

                frmSmartReview.eGetMailForAmazonClient += new SmartReviewSendFrm.GetMailForAmazonClientDelegate(frmSmartReview_eGetMailForAmazonClient);

                frmSmartReview.Init();

                // ShowDialog blocks until the user closes the form.
                frmSmartReview.ShowDialog();
            }
            catch (Exception er) { m_objLogFile.LogError(CLASS_NAME, "SendForSmartReview", er); }
        }

        /// <summary>
        /// Function to get Mail for the given mail id
        /// </summary>
        /// <param name="objMail">Refrence to SysMessagingItems.Mail</param>
        /// <param name="ID">MailId</param>
        /// <param name="pMD5">string</param>
        /// <param name="param">Parameter to decide whether to get the mail List,Attachments List,MailCc List in the Mail Object</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void frmSmartReview_eGetMailForAmazonClient(ref Mail objMail, MailID ID, string pMD5, bool param)
        {
            // Loads a mail for the review form from the current case. The caller's objMail is
            // replaced only when a mail is found; otherwise the value passed in is left as it was.
            try
            {
                object mail = GetMail_DB(pMD5, MessageClass.i_CurrentCaseID, ID.GetUniqueID(), param);
                if (mail != null)
                {
                    objMail = (Mail)mail;
                }
            }
            catch (Exception er) { m_objLogFile.LogError(CLASS_NAME, "frmSmartReview_eGetMailForAmazonClient", er); }
        }

        /// <summary>
        /// Function to Get the search item
        /// </summary>
        /// <param name="itemID">Item ID</param>
        /// <returns>object</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        object frmSmartReview_eGetItem(object itemID)
        {
            // Passes the item ID straight to GetSearchItem_DB and returns its result with no
            // conversion.
            return GetSearchItem_DB(itemID);
        }

        /// <summary>
        /// Function to retreive the marked items in the data table
        /// </summary>        
        /// <returns>DataTable</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataTable GetSendForReviewDataTable(DataTable p_CurrentContextDT)
        {
            // Builds the filter for marked mails in the open files and applies it to the given
            // table. It returns null when no files are open or the filtering fails.
            DataTable p_MailsDataTable = null;
            string p_WhereCondition = null;
            try
            {
                if (OpenFilesInTreeView != null && OpenFilesInTreeView.Count > 0)
                {
                    // The filter string is built from the same OpenFilesInTreeView list checked
                    // above.
                    p_WhereCondition = GenerateQueryForRetrievingMails();

                    p_MailsDataTable = GetRecordsFromDataTable(p_CurrentContextDT, p_WhereCondition);

                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, "GetSendForReviewDataTable", "OpenFilesInTreeView list is either null or there are no entries.");
                }
            }
            catch (Exception er) { m_objLogFile.LogError(CLASS_NAME, "GetSendForReviewDataTable", er); }
            p_WhereCondition = null;
            return p_MailsDataTable;
        }

        /// <summary>
        /// Function to Get Marked Items from the DataTable
        /// </summary>
        /// <param name="p_dataTable"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataTable GetRecordsFromDataTable(DataTable p_dataTable, string p_WhereCondition)
        {
            // Copies the rows of p_dataTable that match a DataView RowFilter expression into a new
            // table. Null is returned for an empty filter, a null or empty table, or an invalid
            // expression.
            DataTable p_requiredRowsDT = null;
            try
            {
                if (!string.IsNullOrEmpty(p_WhereCondition))
                {
                    if (p_dataTable != null && p_dataTable.Rows.Count > 0)
                    {
                        // DefaultView is the table's own shared view, so the RowFilter set here
                        // stays on it after this method returns.
                        DataView dataView = p_dataTable.DefaultView;
                        dataView.RowFilter = p_WhereCondition;
                        // ToTable copies the matching rows into a new, independent table with the
                        // same columns.
                        p_requiredRowsDT = dataView.ToTable();
                    }
                    else
                    {
                        m_objLogFile.LogError(CLASS_NAME, "GetRecordsFromDataTable", "Either DataTable is null or there are no rows.");
                    }
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, "GetRecordsFromDataTable", "Where condition is null.");
                }
            }
            catch (Exception er) { m_objLogFile.LogError(CLASS_NAME, "GetRecordsFromDataTable", er); }
            // Nulling the parameters clears only this method's local copies and does not touch the
            // caller's table.
            p_dataTable = null;
            p_WhereCondition = null;
            return p_requiredRowsDT;
        }

        /// <summary>
        /// Function to Generate Query For Retrieving Mails
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string GenerateQueryForRetrievingMails()
        {
            // Builds a RowFilter expression that selects rows whose select-all column is 'True'
            // and whose reader MD5 is one of the open files. It returns null when no files are
            // open.
            string p_WhereCondition = null;
            string files_In = null;
            try
            {
                if (OpenFilesInTreeView != null && OpenFilesInTreeView.Count > 0)
                {
                    // bool.TrueString is "True", so the select-all column is compared with the
                    // text 'True'.
                    p_WhereCondition = Mail_DataStore.MailsDTCols.SELECT_ALL + "='" + bool.TrueString + "' AND " + Mail_DataStore.MailsDTCols.READER_MD5 + " IN (";
                    foreach (string pmd5 in OpenFilesInTreeView)
                    {
                        // Each MD5 becomes a quoted literal with embedded quotes doubled, and a
                        // null entry becomes ''. Trace for the files a1 and b'2: the list becomes
                        // 'a1','b''2', after which the closing bracket is added.
                        files_In = files_In + "'" + (pmd5 ?? string.Empty).Replace("'", "''") + "'" + ",";
                    }
                    if (!string.IsNullOrEmpty(files_In))
                    {
                        files_In = files_In.Trim();
                        // Removes the comma left after the last literal so the IN list ends
                        // cleanly.
                        files_In = files_In.Trim(new Char[] { ',' });
                        files_In = files_In.TrimStart(new Char[] { 'O', 'R' });
                        files_In = files_In.Trim();
                        // The closing bracket is added only when at least one literal was written.
                        // With a non-empty list that is always the case.
                        p_WhereCondition = p_WhereCondition + files_In + ")";
                    }
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, "GenerateQueryForRetrievingMails", "OpenFilesInTreeView list is either null or there are no entries.");
                }
            }
            catch (Exception er) { m_objLogFile.LogError(CLASS_NAME, "GenerateQueryForRetrievingMails", er); }
            // Null is returned when no files are open or an exception was caught before the
            // expression was finished.
            return p_WhereCondition;
        }
    }
}
