/*
 * Reads task records out of one XML slice of an archive and turns each one into a TaskItem.
 * CreateTasks parses the whole slice and derives the owning folder from the entry's path. It
 * raises eTask for every task and records each task's unique ID with its 1-based node position,
 * then files that table under the folder in m_objFolderWiseList. CreateTaskOnDemand later reopens
 * the archive, parses the same slice again and uses the stored position to rebuild one task, so
 * both passes must see the task nodes in the same order. ProcessingSingleTaskNode maps a node's
 * properties for both passes, using the date helpers below; the remaining helpers read group
 * values, clean names and unpack embedded message attachments.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Runtime.CompilerServices;
using TORTEZA.MessagingHelper;
using TORTEZA.SysReader2Helper;
using System.Threading.Tasks;
using Logger;
using TORTEZA.SysMessagingItems;
using TORTEZA.MailExaminerCommon;

namespace TORTEZA.OLMReader
{
    public partial class ZipFile   
    {
        /// <summary>
        /// This function will read all the tasks and add them to the folder wise list
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateTasks(FileStream zipFile)
        {
            String strMethodName = "CreateTasks";
            FolderID objparentFolderId = null;
            int intTaskCount = 0;
            TaskID objTaskID = null;
            TaskItem objTaskItem = null;
            // Maps each task's unique ID to its 1-based position among the "task" nodes of this
            // slice; after the loop it is handed to ZipFileObjectEntry so a single task can be
            // found again.
            Hashtable objIdList = new Hashtable();
            XmlDocument oXmlContactDoc = null;
            string doc = null;
            FolderID objCurrentFolderID = null;
            string guid = null;
            ZipFileObjectEntry objContactEntry = null;
            String id = null;
            try
            {
                #region Stop Process
                // A stop request checked before any reading leaves the folder list untouched for
                // this slice.
                if (m_bStopProcess == true)
                    return;
                #endregion

                // readData returns the text between the slice's start and end offsets of the
                // caller's open archive stream; the stream is not closed here.
                doc = readData(zipFile, m_objTaskXML.StartOffset, m_objTaskXML.EndOffset);

                // An empty or null slice registers nothing, so no on-demand lookup can reach tasks
                // from it later.
                if (String.IsNullOrEmpty(doc) == true)
                    return;

                oXmlContactDoc = new XmlDocument();
                try
                {
                    oXmlContactDoc.LoadXml(doc);
                }
                catch
                {
                    try
                    {
                        // After a first parse failure every "]>" in the text is rewritten as "]/>"
                        // and parsing is tried again; only a failure of this second attempt is
                        // logged, and the method then carries on with the same document instead of
                        // returning.
                        doc = doc.Replace("]>", "]/>");
                        oXmlContactDoc.LoadXml(doc);
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, strMethodName + "[Read Xml]", ex);
                    }
                }

                // GetElementsByTagName returns every "task" element in document order, and that
                // order is what the stored positions refer to.
                XmlNodeList taskRecordList = oXmlContactDoc.GetElementsByTagName("task");

                // Worked example: once backslashes are turned into slashes, a directory
                // "Local/Tasks/Work" starts with "local/" when lowercased. It is lowercased and
                // loses that prefix, giving "tasks/work". Once a prefix matches, the whole folder
                // name is lowercased.
                string raw_folder_name = Path.GetDirectoryName(m_objTaskXML.FileName);
                if (raw_folder_name.Contains("\\"))
                    raw_folder_name = raw_folder_name.Replace("\\", "/");
                if (raw_folder_name.ToLower().StartsWith("local/"))
                    raw_folder_name = raw_folder_name.ToLower().Replace("local/", " ").Trim();
                if (raw_folder_name.ToLower().StartsWith("accounts/"))
                    raw_folder_name = raw_folder_name.ToLower().Replace("accounts/", " ").Trim();

                // FindFolder resolves the cleaned name to the folder that owns these tasks; its ID
                // goes into every TaskID and is the key used in m_objFolderWiseList.
                objparentFolderId = FindFolder(raw_folder_name, ref objCurrentFolderID, FolderType.Tasks);

                String folderPath = raw_folder_name;
                if (folderPath.Contains("/"))
                    folderPath = folderPath.Replace("/", "\\");
                // Continuing the example, "tasks/work" becomes MAILBOX_PATH_SEP + mailbox name +
                // "\tasks\work\" with a trailing separator; CreateTaskOnDemand builds the
                // identical string.
                folderPath = MAILBOX_PATH_SEP + m_objMailbox.m_strMailboxName + "\\" + folderPath + "\\";

                foreach (XmlNode oTaskNode in taskRecordList)
                {
                    try
                    {
                        #region Stop Process
                        // Breaking here still falls through to registering the slice, so a stopped
                        // run stores an ID table that covers only the tasks seen so far.
                        if (m_bStopProcess == true)
                            break;
                        #endregion

                        // The counter advances before any step that can throw, so the value stored
                        // for a task always equals its node's 1-based position in taskRecordList,
                        // even after an earlier node failed; CreateTaskOnDemand subtracts one to
                        // index the list.
                        intTaskCount += 1;

                        // A fresh GUID per task gives each TaskID its own last part within the
                        // folder.
                        guid = Guid.NewGuid().ToString();
                        objTaskID = new TaskID(m_objMailbox.m_objMailboxID.m_strReaderID, m_objMailbox.m_objMailboxID.m_strMailboxID,
                            objparentFolderId.m_strFolderID, guid);
                        objTaskItem = new TaskItem();
                        objTaskItem.Task_ID = objTaskID;
                        objTaskItem.m_objIPMClassType = IPMClassType.Tasks;
                        objTaskItem.FolderPath = folderPath;

                        // ProcessingSingleTaskNode logs its own failures and does not rethrow, so
                        // a partly filled item is still indexed and raised.
                        ProcessingSingleTaskNode(oTaskNode, ref objTaskItem);

                        String keyString = objTaskID.GetUniqueID();
                        // Hashtable.Add throws on a duplicate key; the catch below logs it and
                        // only that task's entry is lost.
                        objIdList.Add(keyString, intTaskCount); keyString = null;

                        // Subscribers receive the built item; with no subscriber the tasks are
                        // only indexed, to be rebuilt later on demand.
                        if (eTask != null)
                            eTask.Invoke(objTaskItem);
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, strMethodName + "[Main Method]", ex);
                    }
                }

                // The entry keeps the slice's offsets, the folder ID and the ID-to-position table,
                // which CreateTaskOnDemand uses to locate one task again.
                objContactEntry = new ZipFileObjectEntry(m_objTaskXML, null, objparentFolderId,
                    objIdList);
                // Now, we are putting all the object IDs into the corresponding Folder in the Folder Hashtable against the folder
                id = m_objTaskXML.FileName;
                // The first slice for a folder creates an ObjectList typed as Tasks; later slices
                // add to that folder's task list, keyed by the slice's file name.
                if (m_objFolderWiseList.ContainsKey(objparentFolderId.m_strFolderID))
                {
                    m_objFolderWiseList[objparentFolderId.m_strFolderID].m_objListTask.Add(id, objContactEntry);
                }
                else
                {
                    ObjectList objHash = new ObjectList();
                    objHash.folderType = FolderType.Tasks;
                    objHash.m_objListTask.Add(id, objContactEntry);

                    m_objFolderWiseList.Add(objparentFolderId.m_strFolderID, objHash);
                    objHash = null;
                }
                objContactEntry = null;
                id = null;
            }
            catch (Exception ex)
            {
                // A failure outside the per-task loop, such as in folder lookup or registration,
                // is logged here.
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                objCurrentFolderID = null;
                objTaskID = null;
                objTaskItem = null;
                objIdList = null;
                doc = null;
                objparentFolderId = null;
                oXmlContactDoc = null;
                guid = null;
                objContactEntry = null;
                id = null;
            }
        }

        /// <summary>
        /// This function will read a single task on demand and fill the given task item
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateTaskOnDemand(ZipFileObjectEntry p_objZipFileEntry, TaskID p_objTaskId, ref TaskItem p_objTask)
        {
            String strMethodName = "CreateTaskOnDemand";
            TaskID objTaskID = null;
            XmlDocument oXmlContactDoc = null;
            string doc = null;

            FileStream zipFile = null;

            try
            {
                #region Stop Process
                if (m_bStopProcess == true)
                    return;
                #endregion

                // Unlike CreateTasks, this method opens its own read-only stream on the archive
                // file and closes it in finally, so it does not depend on the bulk pass's stream.
                zipFile = new FileStream(this.FileName, FileMode.Open, FileAccess.Read);

                // The offsets come from the entry stored by CreateTasks, so the whole XML slice is
                // parsed again even though only one task is needed.
                doc = readData(zipFile, p_objZipFileEntry.m_objZipOffsetEntry.StartOffset, p_objZipFileEntry.m_objZipOffsetEntry.EndOffset);

                if (String.IsNullOrEmpty(doc) == true)
                    return;

                oXmlContactDoc = new XmlDocument();
                try
                {
                    oXmlContactDoc.LoadXml(doc);
                }
                catch
                {
                    try
                    {
                        // This mirrors the retry in CreateTasks, so both passes parse the same
                        // text and see the same node order.
                        doc = doc.Replace("]>", "]/>");
                        oXmlContactDoc.LoadXml(doc);
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, strMethodName + "[Read Xml]", ex);
                    }
                }

                XmlNodeList taskRecordList = oXmlContactDoc.GetElementsByTagName("task");

                // The folder path is built exactly as in CreateTasks from the entry's file name,
                // but without FindFolder; the item takes its identity from the supplied TaskID.
                string raw_folder_name = Path.GetDirectoryName(p_objZipFileEntry.m_objZipOffsetEntry.FileName);
                if (raw_folder_name.Contains("\\"))
                    raw_folder_name = raw_folder_name.Replace("\\", "/");
                if (raw_folder_name.ToLower().StartsWith("local/"))
                    raw_folder_name = raw_folder_name.ToLower().Replace("local/", " ").Trim();
                if (raw_folder_name.ToLower().StartsWith("accounts/"))
                    raw_folder_name = raw_folder_name.ToLower().Replace("accounts/", " ").Trim();

                String folderPath = raw_folder_name;
                if (folderPath.Contains("/"))
                    folderPath = folderPath.Replace("/", "\\");
                folderPath = MAILBOX_PATH_SEP + m_objMailbox.m_strMailboxName + "\\" + folderPath + "\\";

                    try
                    {
                        objTaskID = p_objTaskId;
                        // ID, class and path are set before the lookup, so if the lookup below
                        // fails the item keeps these values but no task properties.
                        p_objTask.Task_ID = objTaskID;
                        p_objTask.m_objIPMClassType = IPMClassType.Tasks;
                        p_objTask.FolderPath = folderPath;

                        folderPath = null;
                        // Let's get the position of the task from the hashtable and pick its XML node
                        String strInternetId = p_objTaskId.GetUniqueID();
                        // The Hashtable gives null for an unknown ID, and unboxing null to int
                        // throws into the catch below. A stored value n selects node n-1: the
                        // third task processed (value 3) is taskRecordList[2].
                        int folderIndex = (int)p_objZipFileEntry.m_objIdList[strInternetId];
                        strInternetId = null;
                        XmlNode oTaskNode = taskRecordList[folderIndex-1];

                        // The caller's item is filled in place through the ref parameter.
                        ProcessingSingleTaskNode(oTaskNode, ref p_objTask);
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
                    }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName + "[Main Method]", ex);
            }
            finally
            {
                if (zipFile != null)
                    zipFile.Close();
                objTaskID = null;
                zipFile = null;
                doc = null;
                oXmlContactDoc = null;
            }
        }

        /// <summary>
        /// This function will read the properties of a task from its XML node
        /// </summary>
        /// <param name="p_objTaskNode">XML node holding the task</param>
        /// <param name="p_objTaskItem">Task Item</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessingSingleTaskNode(XmlNode p_objTaskNode, ref TaskItem p_objTaskItem)
        {
            String strMethodName = "ProcessingSingleTaskNode";
            String subject = "";
            string m_strRecurrenceType = string.Empty;

            XmlElement p_oTaskElement = null;

            try
            {
                #region Stop Process
                if (m_bStopProcess == true)
                    return;
                #endregion

                // m_strTimeToReturn is a shared field reset to "0.0" for each task; split on the
                // dot, "0.0" means zero hours and zero minutes in the three-argument
                // readHeaderDateValues.
                m_strTimeToReturn = "0.0";
                // The cast holds because GetElementsByTagName only yields element nodes.
                p_oTaskElement = (XmlElement)p_objTaskNode;
                subject = RetrieveProperties("OPFTaskCopyName", p_oTaskElement);

                p_objTaskItem.Subject = subject;

                //@ Body/ HTML Body
                p_objTaskItem.Body = RetrieveProperties("OPFTaskCopyNotePlain", p_oTaskElement);
                p_objTaskItem.HTMLBody = RetrieveProperties("OPFTaskCopyNote", p_oTaskElement);

                #region Task Body Dates/Time Functionality
                // Each date is read only when its element has text. On a parse failure
                // readHeaderDateValues returns DateTime.MinValue as text, which Convert.ToDateTime
                // turns back into MinValue.
                if (RetrieveProperties("OPFTaskCopyStartDateTime", p_oTaskElement) != "")
                {
                    // readHeaderDateValues already converts the value to local time, so it is
                    // used as returned. With the machine's zone at UTC+2, a stored 10:00 UTC
                    // becomes 12:00.
                    p_objTaskItem.StartDate = Convert.ToDateTime(readHeaderDateValues("OPFTaskCopyStartDateTime", p_oTaskElement));
                }
                // A completion date alone marks the task complete and sets its status; without
                // one, Complete and Status keep TaskItem's defaults.
                if (RetrieveProperties("OPFTaskCopyCompletedDateTime", p_oTaskElement) != "")
                {
                    p_objTaskItem.DateCompleted = Convert.ToDateTime(readHeaderDateValues("OPFTaskCopyCompletedDateTime", p_oTaskElement));
                    p_objTaskItem.Complete = true;
                    p_objTaskItem.Status = TORTEZA.SysMessagingItems.Status.Completed;
                }
                if (RetrieveProperties("OPFTaskCopyDueDateTime", p_oTaskElement) != "")
                {
                    p_objTaskItem.DueDate = Convert.ToDateTime(readHeaderDateValues("OPFTaskCopyDueDateTime", p_oTaskElement));
                }
                #endregion

                // If the priority element is missing, this call receives an empty string and
                // throws inside the inner try, leaving importance and priority at their defaults.
                int taskPriority = 0;
                try
                {
                    taskPriority = Convert.ToInt32(RetrieveProperties("OPFTaskGetPriority", p_oTaskElement));
                    // A priority of 2, 3 or 4 maps to importance 2, 1 or 0 and to priority 1, 0 or
                    // -1; any other number leaves both fields unchanged.
                    switch (taskPriority)
                    {
                        case 2: p_objTaskItem.Importance = 2;//PRIORITY_HIGH;
                            p_objTaskItem.Priority = 1;
                            break;
                        case 3: p_objTaskItem.Importance = 1;//PR_IMPORTANCE_NORMAL; 
                            p_objTaskItem.Priority = 0;
                            break;
                        case 4: p_objTaskItem.Importance = 0;//PR_IMPORTANCE_LOW;
                            p_objTaskItem.Priority = -1;
                            break;
                        default:
                            break;
                    }
                }
                catch { }

                if (RetrieveProperties("OPFTaskCopyReminderTime", p_oTaskElement) != "")
                {
                    p_objTaskItem.ReminderTime = Convert.ToDateTime(readHeaderDateValues("OPFTaskCopyReminderTime", p_oTaskElement));
                }

                string strCategories = "";
                // Cloning detaches the element, so the absolute "//" path searches only this
                // task's subtree and not the whole document; the first category found is stored in
                // Categories at once.
                XmlNodeList categoryList = p_oTaskElement.Clone().SelectNodes("//OPFTaskCopyCategoryList//category");
                if (categoryList != null && categoryList.Count > 0 && categoryList[0].Attributes["OPFCategoryCopyName"].Value != null)
                {
                    p_objTaskItem.Categories = categoryList[0].Attributes["OPFCategoryCopyName"].Value;
                }
                // Every child of the category list that carries the name attribute is joined. For
                // "Red" and "Blue" the text "Red,Blue," is trimmed to "Red,Blue" and replaces the
                // single name set above; if no child carries it, that first name stays.
                XmlNode categoryMasterList = p_oTaskElement.Clone().SelectSingleNode("//OPFTaskCopyCategoryList");
                if (categoryMasterList != null)
                {
                    foreach (XmlNode catCopyName in categoryMasterList)
                    {
                        if (catCopyName.Attributes["OPFCategoryCopyName"] != null)
                            strCategories = strCategories + catCopyName.Attributes["OPFCategoryCopyName"].Value + ",";
                    }
                }
                if (!string.IsNullOrEmpty(strCategories))
                    p_objTaskItem.Categories = strCategories.TrimEnd(',');
                // The recurrence type is read only when the task has a pattern element; without
                // one the recurrence block is skipped.
                if (p_oTaskElement.GetElementsByTagName("OPFRecurrencePatternType")[0] != null)
                {
                    m_strRecurrenceType = RetrieveProperties("OPFRecurrencePatternType", p_oTaskElement);
                }

                #region Calendar Recurring Info
                if (m_strRecurrenceType != "" && m_strRecurrenceType != null)
                {
                    Recurrence objRecurrence = new Recurrence();
                    RecProperties recurrenceprop = new RecProperties();

                    string strRecurrenceValues = RetrieveProperties("OPFRecurrencePatternType", p_oTaskElement);
                    // Bug fix Id: 62 Bug title: Tasks recurrence not happening
                    p_objTaskItem.IsRecurring = true;
                    objRecurrence.MoveRecurrence = MoveRecurrence.RetainDate;
                    if (!string.IsNullOrEmpty(strRecurrenceValues))
                    {
                        // Each known pattern name picks a RecType, lets getTaskRecurrence fill
                        // recurrenceprop for that pattern, then turns recurrenceprop into the
                        // matching Weekly, Yearly, Daily or Monthly object. An unmatched name
                        // still marks the task recurring and copies the dates and duration, but
                        // sets no pattern.
                        switch (strRecurrenceValues)
                        {
                            case "OPFRecurrencePatternWeekly":
                                objRecurrence.RecurrencePattern = RecType.WeeklyRecurrence;
                                getTaskRecurrence(p_oTaskElement, ref recurrenceprop, RecPattern.Weekly);
                                Weekly oWeekly = new Weekly();
                                setWeeklyRecurrence(recurrenceprop, ref oWeekly);
                                objRecurrence.WeeklyRecurrence = oWeekly;
                                break;
                            case "OPFRecurrencePatternAbsoluteYearly":
                                objRecurrence.RecurrencePattern = RecType.YearlyRecurrence;
                                getTaskRecurrence(p_oTaskElement, ref recurrenceprop, RecPattern.AbsoluteYearly);
                                Yearly yearlyAbs = new Yearly();
                                setAbsoluteYearlyRecurrence(recurrenceprop, ref yearlyAbs);
                                objRecurrence.YearlyRecurrence = yearlyAbs;
                                break;
                            case "OPFRecurrencePatternRelativeYearly":
                                objRecurrence.RecurrencePattern = RecType.YearlyRecurrence;
                                getTaskRecurrence(p_oTaskElement, ref recurrenceprop, RecPattern.RelativeYearly);
                                Yearly yearlyRel = new Yearly();
                                setRelativeYearlyRecurrence(recurrenceprop, ref yearlyRel);
                                objRecurrence.YearlyRecurrence = yearlyRel;
                                break;
                            case "OPFRecurrencePatternDaily":
                                objRecurrence.RecurrencePattern = RecType.DailyRecurrence;
                                getTaskRecurrence(p_oTaskElement, ref recurrenceprop, RecPattern.Daily);
                                Daily oDaily = new Daily();
                                setDailyRecurrence(recurrenceprop, ref oDaily);
                                objRecurrence.DailyRecurrence = oDaily;
                                break;
                            case "OPFRecurrencePatternAbsoluteMonthly":
                                objRecurrence.RecurrencePattern = RecType.MonthlyRecurrence;
                                getTaskRecurrence(p_oTaskElement, ref recurrenceprop, RecPattern.AbsoluteMonthly);
                                Monthly monthlyAbs = new Monthly();
                                setAbsoluteMonthlyRecurrence(recurrenceprop, ref monthlyAbs);
                                objRecurrence.MonthlyRecurrence = monthlyAbs;
                                break;
                            case "OPFRecurrencePatternRelativeMonthly":
                                objRecurrence.RecurrencePattern = RecType.MonthlyRecurrence;
                                getTaskRecurrence(p_oTaskElement, ref recurrenceprop, RecPattern.RelativeMonthly);
                                Monthly monthlyRel = new Monthly();
                                setRelativeMonthlyRecurrence(recurrenceprop, ref monthlyRel);
                                objRecurrence.MonthlyRecurrence = monthlyRel;
                                break;
                            default:
                                break;
                        }
                    }
                    // Bug fix Id: 62 Bug title: Tasks recurrence not happening
                    objRecurrence.RecurrenceStartDate = Convert.ToDateTime(recurrenceprop.StrStartDate);
                    // An end date is set only when recurrenceprop reports one and its text is not
                    // the literal "No End Date"; otherwise RecurrenceEndDate keeps its default.
                    if (!recurrenceprop.BNoEndDate && !((recurrenceprop.StrEndDate).Equals("No End Date")))
                    {
                        objRecurrence.RecurrenceEndDate = Convert.ToDateTime(recurrenceprop.StrEndDate);
                    }
                    objRecurrence.Duration = recurrenceprop.IntDuration;

                    p_objTaskItem.ObjectRecurrence = objRecurrence;

                }
                #endregion
            }
            catch (Exception ex)
            {
                // The log entry names the task by its subject; the item keeps the properties set
                // before the failure, and callers still use it.
                m_objLogFile.LogError(CLASS_NAME, strMethodName + "Task -> Subject ::" + subject, ex);
            }
            finally
            {
                subject = null;
                m_strRecurrenceType = null;
                p_oTaskElement = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string RetrieveGroupProperties(string p_PropertyName, XmlElement p_oDistListElement)
        {
            string val = null;
            string methodName = "RetrieveGroupProperties";
            try
            {
                // Returns the inner text of the first descendant element with the given tag. When
                // there is none, the [0] index yields null and the dereference throws, so the
                // method logs and returns "".
                val = p_oDistListElement.GetElementsByTagName(p_PropertyName)[0].InnerText;
            }
            catch (Exception ex)
            {
                val = "";
                m_objLogFile.LogError(CLASS_NAME, methodName, "RetrieveGroupProperties" + ex.Message);
            }
            methodName = null;
            return val;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string RetrieveGroupMembers(string p_PropertyName, XmlNode p_oNode)
        {
            string val = null;
            try
            {
                // Returns the named attribute's value, or "" without logging when the attribute or
                // the attribute collection is missing.
                val = p_oNode.Attributes[p_PropertyName].Value;
            }
            catch (Exception)
            {
                val = "";
            }
            return val;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private String readHeaderDateValues(String p_PropertyName, XmlElement p_oCalendarElement)
        {

            String strHeaderValues = null;
            DateTime dtHeaderValues = DateTime.MinValue;
            TimeZone oLocalTimeZone = TimeZone.CurrentTimeZone;

            try
            {
                strHeaderValues = p_oCalendarElement.GetElementsByTagName(p_PropertyName)[0].InnerText;
                // A missing element and unparseable text both reach the catch, which returns
                // DateTime.MinValue formatted in the current culture; callers convert it back with
                // Convert.ToDateTime in that same culture.
                dtHeaderValues = Convert.ToDateTime(strHeaderValues);
            }
            catch (Exception)
            {
                DateTime dtEmpty = DateTime.MinValue;
                strHeaderValues = dtEmpty.ToString();
                return strHeaderValues;
            }

            strHeaderValues = null;

            // TimeZone.ToLocalTime leaves a Local-kind value unchanged, and Convert.ToDateTime
            // yields that kind for text with an explicit offset. Any other value is treated as UTC
            // and shifted into the machine's zone.
            return oLocalTimeZone.ToLocalTime(dtHeaderValues).ToString();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String readHeaderDateValues(String p_PropertyName, XmlElement p_oCalendarElement, string p_strTimeToReturn)
        {

            String strHeaderValues = null;
            TimeSpan tsTimeToReturn = new TimeSpan(0, 0, 0);
            DateTime dtHeaderValues = DateTime.MinValue;
            string[] timeSplit;

            try
            {
                strHeaderValues = p_oCalendarElement.GetElementsByTagName(p_PropertyName)[0].InnerText;
                dtHeaderValues = Convert.ToDateTime(strHeaderValues);
                if (!String.IsNullOrEmpty(p_strTimeToReturn))
                {
                    Convert.ToDouble(p_strTimeToReturn);
                    timeSplit = p_strTimeToReturn.Split('.');
                    tsTimeToReturn = new TimeSpan(Convert.ToInt32(timeSplit[0]), Convert.ToInt32(timeSplit[1]), 0);
                    timeSplit = null;
                }
            }
            catch (Exception)
            {
                DateTime dtEmpty = DateTime.MinValue;
                strHeaderValues = dtEmpty.ToString();
                return strHeaderValues;
            }

            // Unlike the two-argument overload, the result is not shifted to local time; only the
            // offset is added.
            return (dtHeaderValues.Add(tsTimeToReturn)).ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ReplaceSpecialChar(string text)
        {
            String strMethodName = "ReplaceSpecialChar";
            try
            {
                // Every character in f_invalid except '/' becomes '_', so "a:b/c" with ':' in the
                // set becomes "a_b/c" and slash-separated paths keep their separators. On an
                // exception the error is logged and the text is returned as it stood.
                foreach (char invalidChar in f_invalid)
                {
                    if (invalidChar != '/')
                    {
                        text = text.Replace(invalidChar, '_');
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            strMethodName = null;
            return text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void processEmbeddedAttachment(ref Attachment p_oAttachment, string p_strFolderPath)
        {
            string oAttachPath = null;
            char[] invalid = Path.GetInvalidFileNameChars();
            bool retVal = false;
            MailManipulator objMailManipulator = null;
            
            try
            {
                // The attachment is flagged embedded before any check, so the flag stays even when
                // there is no data or a stop request returns early.
                p_oAttachment.IsEmbeded = true;
                
                try
                {
                    #region Stop Process
                    // A return from inside this inner try leaves the whole method; finally still
                    // runs.
                    if (m_bStopProcess == true)
                        return;
                    #endregion

                    if (p_oAttachment.AsArray == null)
                        return;

                    if (p_oAttachment.AsArray.Length == 0)
                        return;

                    if (p_oAttachment.Extension.ToLower().Equals(".msg"))
                        p_oAttachment.FileName.Replace(".msg", ".eml");


                    string fileName = p_oAttachment.FileName;
                    // Each character that Path.GetInvalidFileNameChars reports is replaced with
                    // '_', so the attachment name can serve as a file name under m_sPathToSave.
                    foreach (char invalidChar in invalid)
                        fileName = fileName.Replace(invalidChar, '_');

                    oAttachPath = m_sPathToSave + "\\" + fileName; fileName = null;

                    // A failure while writing is swallowed by the empty catch, and processing
                    // continues to the mapping step below.
                    File.WriteAllBytes(oAttachPath, p_oAttachment.AsArray);

                }
                catch (Exception)
                {

                }

                objMailManipulator = new MailManipulator();
                objMailManipulator.m_objMail = new Mail();
                objMailManipulator.m_objMail.m_objMailID = new MailID();

                String strGuid = Guid.NewGuid().ToString();
                // The embedded message gets a MailID under the same reader, mailbox and folder as
                // the item that owns the attachment, with a fresh GUID as its last part.
                MailID objMailId = new MailID(p_oAttachment.Attachment_ID.m_objItemID.m_objFolderID.m_objMailboxId.m_strReaderID,
                    p_oAttachment.Attachment_ID.m_objItemID.m_objFolderID.m_objMailboxId.m_strMailboxID,
                    p_oAttachment.Attachment_ID.m_objItemID.m_objFolderID.m_strFolderID, strGuid);
                AttachFilterOptions objFilterOption = new AttachFilterOptions();
                objFilterOption.ExcludeAll = false;

                objMailManipulator.m_objMail.m_objMailID = objMailId;

                objMailId = null;
                strGuid = null;

                // The temporary file path is passed to MailHeaderPropertiesMapping, so the file is
                // deleted only after this call returns.
                retVal = objMailManipulator.MailHeaderPropertiesMapping(oAttachPath, p_strFolderPath, 
                    m_sPathToSave, objFilterOption);
                
                // Only a true result attaches the mapped Mail as EmbeddedMessage; on false the
                // attachment stays flagged embedded with no message.
                if (retVal == true)
                {
                    p_oAttachment.EmbeddedMessage = objMailManipulator.m_objMail;
                }
                try
                {
                    // Deletion runs whatever the mapping result was, and a failed delete is
                    // ignored.
                    File.Delete(oAttachPath);
                }
                catch (Exception)
                {

                }
            }
            catch (Exception)
            {
                // ignored
            }
            finally
            {
                oAttachPath = null;
                invalid = null;
                objMailManipulator = null;
            }
        }
    }
}
