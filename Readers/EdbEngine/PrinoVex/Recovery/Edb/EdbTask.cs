/*
 * Turns one table row, handed over as a dictionary from column name to value list, into a task
 * item, and keeps a summary table of the tasks read for each folder. Three readers cover three
 * column layouts. The first two switch on fixed column ids, some of them gated by the file's page
 * size. The third parses packed property blobs through SetProperties_2013 and then reads named
 * columns. Each reader first replaces m_oTaskItem, and fields of this object such as strFolderId,
 * strTaskId, strType and the raw date strings fill in along the way and later become the summary
 * row that AddItemToGlobalHash stores. Page size, decoding helpers, the mailbox map and the
 * folder-to-table map all come from the shared m_appVariables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;

using TORTEZA.SysMessagingItems;

using VMDKStreamReader;

using System.Data;
using Microsoft.Win32;
using System.Text;

namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// Each instance holds one task: the TaskItem in m_oTaskItem plus its own copies of folder id,
    /// task id, type, attachment flag, body text and raw date strings, which only the summary table
    /// uses. The readers do not reset these fields. An instance reused for a second row can
    /// therefore carry values over from the first row wherever the second row lacks the matching
    /// column.
    /// </summary>
    public class EdbTask
    {

        /// <summary>
        /// Set once in the constructor. The readers use it for the m_intPageSize gates, the
        /// m_objHelper decoders, GetRecepients and the attachment loaders. SetProperties_2013 uses
        /// its hshMailbox, and AddItemToGlobalHash uses its hshFidDatatableMap, so every path in
        /// this class depends on it.
        /// </summary>
        EdbEngine.ApplicationVariables m_appVariables;
        /// <summary>
        /// Public, and replaced by a new TaskItem at the start of every reader call, so whatever an
        /// earlier call put on it is gone. It is null until the first reader runs.
        /// SetDatatableValues and SetPropertiesFromViewTable both read it and so depend on a reader
        /// having run first.
        /// </summary>
        public TORTEZA.SysMessagingItems.TaskItem m_oTaskItem;

        internal EdbEngine.EdbMessageOffset m_edbMessageOffset;
        /// <summary>
        /// Never assigned in this class, only read. It must hold this message's id before a reader
        /// runs, because it is copied into every AttachmentOffset record and, in the newest layout,
        /// into the task id. If it is left unset, those records get null.
        /// </summary>
        internal string m_messageID;
        /// <summary>
        /// Replaced by a new list only when attachment ids are parsed. A row without attachment ids
        /// leaves the list from an earlier call untouched, because no reader clears it.
        /// </summary>
        internal ArrayList m_attachOffsetList;
        static internal Hashtable m_hshTaskMap = new Hashtable();

        public EdbAttachment[] objTaskAttachment;

        #region Private Fields

        private DateTime m_StartDate;
        private string m_mailBoxID;
        private DateTime m_EndDate;
        private string m_strBillingInfo;
        private string m_strCategories;
        private string m_strCompany;
        private string m_strFlagRequest;
        private int m_iImportance;
        private String m_strMileage;
        private string m_strOwner;
        private EdbRecipient[] m_objTo;
        private EdbRecipient[] m_objCC;
        private EdbRecipient[] m_objBCC;
        private int m_iPercentComplete;
        private int m_iTaskStatus;
        private DateTime m_dueDate;

        /// <summary>
        /// Key into hshFidDatatableMap in AddItemToGlobalHash, and shown as the summary row's
        /// FolderID. Only the Q6748 column of the two older readers writes it. The newest reader
        /// stores its folder id on the TaskID object instead, so after that reader it keeps
        /// whatever it held before.
        /// </summary>
        private string m_strFolderId;
        /// <summary>
        /// Written from N67b0 by the two older readers and shown as the summary row's Id. The
        /// newest reader does not write it.
        /// </summary>
        private string m_strTaskId;
        /// <summary>
        /// The first reader sets it and clears it again inside the S42 case, and no other shown
        /// code writes it. The summary row's From column still reads it.
        /// </summary>
        private string m_strFrom;
        private string m_strSubject;
        /// <summary>
        /// Written from Be1b or HasAttachments and stored in the summary row as text. None of these
        /// cases passes an attachment flag to the TaskItem.
        /// </summary>
        private bool m_boolHasAttachment;
        private string m_strRTFBody;
        /// <summary>
        /// Internal, so other classes of the assembly can reach the raw bytes directly. Only the
        /// first reader's N1013 case fills it, with either the cell's own array or the array
        /// decoded from hex text.
        /// </summary>
        internal byte[] m_btMessageBody;
        /// <summary>
        /// Also decides whether the compressed RTF fallback runs. The first reader's N1013 and
        /// S1000 cases and the second reader's N1013 case set it. The second reader's S1000 case
        /// does not, so a plain body read there still lets the fallback run. The newest reader
        /// declares a local of the same name and never writes this property.
        /// </summary>
        private string m_strBody;
        private string m_strSentDate;
        /// <summary>
        /// Message class text from S1a. It is copied to the summary row's Type column.
        /// </summary>
        private string m_strType;
        /// <summary>
        /// Raw tick text of the last start-date column the first reader enumerated. It is kept even
        /// when parsing that text failed. The second and newest readers parse into locals and leave
        /// this field unchanged.
        /// </summary>
        private string m_strStartDate;
        /// <summary>
        /// The first reader clears it after a successful parse. It therefore holds non-empty text
        /// only when the last due-date column it enumerated failed to parse, and that unparsed text
        /// is what the summary row then shows as Due Date.
        /// </summary>
        private string m_strDueDate;
        /// <summary>
        /// Holds recurrence column text. Neither older reader copies it to m_oTaskItem, so the
        /// TaskItem gets recurrence data only from the newest reader's blob entries.
        /// </summary>
        private string m_strRecurrence;
        private DateTime m_StartTime;
        private DateTime m_EndTime;

        #endregion

        #region Properties
        /// <summary>
        /// StartDate, EndDate, StartTime and EndTime are the only properties here with public
        /// setters. No reader writes them, because task dates go to m_oTaskItem, so these hold only
        /// what outside code assigns.
        /// </summary>
        public DateTime StartDate
        {
            get { return m_StartDate; }
            set { m_StartDate = value; }
        }
        public String strMailBoxID
        {
            get { return m_mailBoxID; }
            internal set { m_mailBoxID = value; }
        }
        public DateTime EndDate
        {
            get { return m_EndDate; }
            set { m_EndDate = value; }
        }
        public String BillingInformation
        {
            get { return m_strBillingInfo; }
            internal set { m_strBillingInfo = value; }
        }
        public String Categories
        {
            get { return m_strCategories; }
            internal set { m_strCategories = value; }
        }
        public String Companies
        {
            get { return m_strCompany; }
            internal set { m_strCompany = value; }
        }
        public string FlagRequest
        {
            get { return m_strFlagRequest; }
            internal set { m_strFlagRequest = value; }
        }
        /// <summary>
        /// The constructor sets this to 1, but the readers write importance to
        /// m_oTaskItem.Importance. This value therefore stays 1 unless other internal code assigns
        /// it.
        /// </summary>
        public int Importance
        {
            get { return m_iImportance; }
            internal set { m_iImportance = value; }
        }
        public String Mileage
        {
            get { return m_strMileage; }
            internal set { m_strMileage = value; }
        }
        public string Owner
        {
            get { return m_strOwner; }
            internal set { m_strOwner = value; }
        }
        public EdbRecipient[] To
        {
            get { return m_objTo; }
            internal set { m_objTo = value; }
        }
        public EdbRecipient[] CC
        {
            get { return m_objCC; }
            internal set { m_objCC = value; }
        }
        public EdbRecipient[] BCC
        {
            get { return m_objBCC; }
            internal set { m_objBCC = value; }
        }
        public int PercentComplete
        {
            get { return m_iPercentComplete; }
            internal set { m_iPercentComplete = value; }
        }
        /// <summary>
        /// Holds the raw number from the last status column or 0x8101 entry, including numbers the
        /// mapping does not know. m_oTaskItem.Status keeps the last known value instead, so the two
        /// can differ.
        /// </summary>
        public int TaskStatus
        {
            get { return m_iTaskStatus; }
            internal set { m_iTaskStatus = value; }
        }
        public DateTime DueDate
        {
            get { return m_dueDate; }
            internal set { m_dueDate = value; }
        }
        public string strFolderId
        {
            get { return m_strFolderId; }
            internal set { m_strFolderId = value; }
        }
        public string strTaskId
        {
            get { return m_strTaskId; }
            internal set { m_strTaskId = value; }
        }
        public string strFrom
        {
            get { return m_strFrom; }
            internal set { m_strFrom = value; }
        }
        public string strSubject
        {
            get { return m_strSubject; }
            internal set { m_strSubject = value; }
        }
        public bool boolHasAttachment
        {
            get { return m_boolHasAttachment; }
            internal set { m_boolHasAttachment = value; }
        }
        public string strRTFBody
        {
            get { return m_strRTFBody; }
            internal set { m_strRTFBody = value; }
        }
        public byte[] bytArrMessageBody
        {
            get { return m_btMessageBody; }
            internal set { m_btMessageBody = value; }
        }
        public string strBody
        {
            get { return m_strBody; }
            internal set { m_strBody = value; }
        }
        public string strSentDate
        {
            get { return m_strSentDate; }
            internal set { m_strSentDate = value; }
        }
        public string strType
        {
            get { return m_strType; }
            internal set { m_strType = value; }
        }
        public string strStartDate
        {
            get { return m_strStartDate; }
            internal set { m_strStartDate = value; }
        }
        public string strDueDate
        {
            get { return m_strDueDate; }
            internal set { m_strDueDate = value; }
        }
        public String Recurrence
        {
            get { return m_strRecurrence; }
            internal set { m_strRecurrence = value; }
        }
        public DateTime StartTime
        {
            get { return m_StartTime; }
            set { m_StartTime = value; }
        }
        public DateTime EndTime
        {
            get { return m_EndTime; }
            set { m_EndTime = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Importance starts at 1 on this object only. m_oTaskItem is created later, by whichever
        /// reader runs.
        /// </summary>
        internal EdbTask(EdbEngine.ApplicationVariables p_appVariables)
        {
            // Readers reach the page size, m_objHelper, hshMailbox and hshFidDatatableMap only
            // through this reference.
            m_appVariables = p_appVariables;
            Importance = 1;
        }

        #endregion

        void addColValues(string colName, ref Dictionary<string, ArrayList> p_dictColVal)
        {
            ArrayList list = null;

            if (!File.Exists("D:\\Column  Information\\" + colName + ".csv"))
            {
                StreamWriter sw = File.CreateText("D:\\Column  Information\\" + colName + ".csv");
                sw.Close();
            }
            using (StreamWriter sw = File.AppendText("D:\\Column  Information\\" + colName + ".csv"))
            {
                if (p_dictColVal.TryGetValue(colName, out list) && list[0] != null)
                {
                    sw.WriteLine("");
                    string dateFromSql = list[0].ToString();
                    DateTime oDate = DateTime.FromFileTime(long.Parse(dateFromSql));
                    sw.WriteLine(oDate.ToString());
                }
                sw.Close();
            }
        }

        #region Functions

        #region Task
        /// <summary>
        /// Method to set the Task Item from the message table columns
        /// </summary>
        internal bool SetMessageTableFields(ref Dictionary<string, ArrayList> p_dictColVal,
            ref string p_strTableName)
        {
            // Starts false and becomes true only after the column loop and the RTF fallback
            // finish. Failures in single columns are caught inside the loop, so false means an
            // exception got past that handling. For example, a null dictionary throws when Keys is
            // read, is logged as Error, and the method returns false.
            bool blnReturn = false;
            try
            {
                // Created before any column is read, so every case below can use m_oTaskItem
                // without a null check.
                m_oTaskItem = new TORTEZA.SysMessagingItems.TaskItem();
                m_oTaskItem.m_objIPMClassType = TORTEZA.SysMessagingItems.IPMClassType.ipmTask;

                // The dictionary order decides which of several columns for the same property
                // wins, because every case overwrites.
                foreach (string str in p_dictColVal.Keys)
                {
                    // A key taken from Keys always finds its entry, but the list returned may
                    // still be null or empty.
                    ArrayList parameters = p_dictColVal[str];
                    // Wraps one column. Any exception a case does not catch, such as int.Parse in
                    // the status cases, is logged as Error here, and the loop goes on with the
                    // next key, so one bad cell never stops the row.
                    try
                    {
                        // An empty list passes this test. The parameters[0] read below then throws
                        // ArgumentOutOfRangeException, which the per-column catch logs.
                        if (parameters != null)
                        {
                            // A null first value means the column is empty, and it is skipped.
                            if (parameters[0] != null)
                            {
                                // Matching is exact and case-sensitive. A column whose name
                                // differs only in letter case is ignored, like any column not
                                // listed here.
                                switch (str)
                                {       
                                    #region Task

                                    case "D8121":   //PidLidPercentComplete         // 0
                                        #region "PidLidTaskComplete"
                                        string per = null;
                                        // The bare catch drops parse errors without a log entry. A
                                        // value such as "abc" leaves PercentComplete at whatever
                                        // an earlier percent column, or the TaskItem default, left
                                        // there.
                                        try
                                        {
                                            per = parameters[0].ToString();
                                            // The column holds a fraction. For example, "0.75"
                                            // becomes 75. Parsing uses the current culture.
                                            m_oTaskItem.PercentComplete = (int)(float.Parse(per) * 100);

                                            // A result below 0 or above 100 is treated as
                                            // unreadable and reset to 0.
                                            if (m_oTaskItem.PercentComplete < 0 ||
                                                m_oTaskItem.PercentComplete > 100)
                                            {
                                                // The cast truncates toward zero after scaling. For
                                                // example, "0.999" gives 99. "1.5" gives 150, which
                                                // is reset here to 0, and "-0.2" gives -20, which is
                                                // also reset to 0.
                                                m_oTaskItem.PercentComplete = 0;
                                            }
                                        }
                                        catch { }
                                        #endregion
                                        break;

                                    // Repeats the D8121 conversion. If both columns are present,
                                    // the one the dictionary enumerates later sets the final
                                    // percent, even when the range check resets its value to 0.
                                    case "D8147":   //PidLidPercentComplete        // 1
                                        #region "PidLidTaskComplete"
                                        string per1 = null;
                                        try
                                        {
                                            per1 = parameters[0].ToString();
                                            // For example, "0.339" scales to about 33.9 and
                                            // truncates to 33.
                                            m_oTaskItem.PercentComplete = (int)(float.Parse(per1) * 100);

                                            if (m_oTaskItem.PercentComplete < 0 ||
                                                m_oTaskItem.PercentComplete > 100)
                                            {
                                                m_oTaskItem.PercentComplete = 0;
                                            }
                                        }
                                        catch { }
                                        #endregion
                                        break;

                                    // A stored "1" is a whole fraction and gives exactly 100,
                                    // which the range check accepts.
                                    case "D815e":   //PidLidPercentComplete        // 2
                                        #region "PidLidTaskComplete"
                                        try
                                        {
                                            string per2 = parameters[0].ToString();
                                            m_oTaskItem.PercentComplete = (int)(float.Parse(per2) * 100);

                                            if (m_oTaskItem.PercentComplete < 0 ||
                                                m_oTaskItem.PercentComplete > 100)
                                            {
                                                m_oTaskItem.PercentComplete = 0;
                                            }
                                        }
                                        catch { }
                                        #endregion
                                        break;

                                    case "L8120":   //PidLidTaskStatus               // 3
                                        // int.Parse sits outside the inner try, so a non-numeric
                                        // status is caught by the per-column catch. Note that
                                        // TaskStatus is assigned before the mapping.
                                        TaskStatus = int.Parse(parameters[0].ToString());
                                        // A non-numeric cell throws at int.Parse and leaves the
                                        // case through the per-column catch before TaskStatus
                                        // changes. Both TaskStatus and Status then keep their
                                        // earlier values.
                                        try
                                        {
                                            // Values other than the five known statuses leave
                                            // Status unchanged.
                                            switch (TaskStatus)
                                            {
                                                // Each label is the integer value of a Status
                                                // member, so the mapping follows whatever numbers
                                                // that enum defines rather than literals written
                                                // here.
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_NOTSTARTED:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_NOTSTARTED;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_INPROGRESS:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_INPROGRESS;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_COMPLETE:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_COMPLETE;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_WAITING:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_WAITING;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_DEFERRED:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_DEFERRED;
                                                    break;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                        break;

                                    // Uses the same mapping as L8120. TaskStatus is stored before
                                    // the mapping, so a later L8133 that holds an unknown number
                                    // updates TaskStatus but not Status, and the two properties
                                    // then disagree.
                                    case "L8133":   //PidLidTaskStatus				// 4
                                        TaskStatus = int.Parse(parameters[0].ToString());
                                        try
                                        {
                                            switch (TaskStatus)
                                            {
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_NOTSTARTED:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_NOTSTARTED;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_INPROGRESS:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_INPROGRESS;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_COMPLETE:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_COMPLETE;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_WAITING:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_WAITING;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_DEFERRED:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_DEFERRED;
                                                    break;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                        break;
                                    // L8146 and L815d map the same way. Whichever status column is
                                    // enumerated last decides TaskStatus.
                                    case "L8146":   //PidLidTaskStatus		// 5
                                        TaskStatus = int.Parse(parameters[0].ToString());
                                        try
                                        {
                                            switch (TaskStatus)
                                            {
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_NOTSTARTED:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_NOTSTARTED;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_INPROGRESS:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_INPROGRESS;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_COMPLETE:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_COMPLETE;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_WAITING:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_WAITING;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_DEFERRED:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_DEFERRED;
                                                    break;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                        break;

                                    // Last of the four status columns in this reader. When several
                                    // are present, dictionary order picks the winner, not the
                                    // order of these cases.
                                    case "L815d":   //PidLidTaskStatus			// 6
                                        TaskStatus = int.Parse(parameters[0].ToString());
                                        try
                                        {
                                            switch (TaskStatus)
                                            {
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_NOTSTARTED:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_NOTSTARTED;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_INPROGRESS:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_INPROGRESS;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_COMPLETE:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_COMPLETE;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_WAITING:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_WAITING;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_DEFERRED:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_DEFERRED;
                                                    break;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                        break;

                                    case "L26":   //PidTagPriority					// 7
                                        try
                                        {
                                            m_oTaskItem.Importance = int.Parse(parameters[0].ToString());
                                            // Stored priority is shifted up by one. For example, a
                                            // stored 0 becomes importance 1, which matches the
                                            // default the constructor sets.
                                            m_oTaskItem.Importance += 1;
                                        }
                                        catch (Exception ex)
                                        {
                                            // Importance errors are logged at Info. Failures that
                                            // escape a case are logged at Error by the per-column
                                            // catch instead.
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        break;

                                    // MS80db, MS8008 and MS8025 all write Categories as the cell's
                                    // ToString text, without splitting or joining. The last one
                                    // enumerated wins.
                                    case "MS80db":  //PidLidLabel							// 8		
                                        m_oTaskItem.Categories = parameters[0].ToString();
                                        break;

                                    case "MS8008":  //PidLidLabel				// 9		
                                        m_oTaskItem.Categories = parameters[0].ToString();
                                        break;

                                    case "MS8025":  //PidLidLabel							// 10		
                                        m_oTaskItem.Categories = parameters[0].ToString();
                                        break;

                                    // MS813a and MS800c both write Companies. The one enumerated
                                    // later is kept.
                                    case "MS813a":  //PidLidCompanies						// 11		
                                        m_oTaskItem.Companies = parameters[0].ToString();
                                        break;

                                    case "MS800c":  //PidLidCompanies                     // 12
                                        m_oTaskItem.Companies = parameters[0].ToString();
                                        break;


                                    // S8122 and S8037 write Owner, and so does S801b on files
                                    // whose page size is not 4096. Any of the three can therefore
                                    // end up as the owner, depending on enumeration order.
                                    case "S8122":   //PidLidTaskOwner						// 13
                                        m_oTaskItem.Owner = parameters[0].ToString();
                                        break;

                                    case "S8037":   //PidLidTaskOwner						// 14
                                        m_oTaskItem.Owner = parameters[0].ToString();
                                        break;

                                    case "N67b4":   //PR_DISPLAY_TO						// 15
                                        #region 67b4 to
                                        try
                                        {
                                            // The three locals start null and are copied to the
                                            // item whatever GetRecepients leaves in them. Any of
                                            // them it leaves null becomes null on the item.
                                            string strTo;
                                            string strCc;
                                            string strBcc;

                                            strTo = null;
                                            strCc = null;
                                            strBcc = null;

                                            string strRecepients = parameters[0].ToString();
                                            // Text starting with "0000" and empty text are treated
                                            // as no recipients, and the previous To, CC and BCC
                                            // are kept.
                                            if (!strRecepients.StartsWith("0000") &&
                                                strRecepients != "")
                                            {
                                                EdbRecipient.GetRecepients(strRecepients, ref strTo,
                                                    ref strCc, ref strBcc, m_appVariables);

                                                m_oTaskItem.To = strTo;
                                                m_oTaskItem.CC = strCc;
                                                m_oTaskItem.BCC = strBcc;
                                            }

                                            strRecepients = null;
                                            strTo = null;
                                            strCc = null;
                                            strBcc = null;
                                        }
                                        catch (Exception ex)
                                        {
                                            // The three assignments run only after GetRecepients
                                            // returns. If it throws, To, CC and BCC keep their
                                            // values from before this column, and the error is
                                            // logged at Info.
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        #endregion
                                        break;

                                    case "N8136":   //PidLidRecurring					// 16
                                        #region "Recurnace"
                                        try
                                        {
                                            // In this layout the same column name holds different
                                            // properties depending on page size. These recurrence
                                            // columns are read only from 4096-byte-page files, and
                                            // the ones below only from 8192-byte-page files.
                                            if (m_appVariables.m_intPageSize == 4096)
                                            {
                                                string rec = parameters[0].ToString();
                                                if (rec != null)
                                                {
                                                    Recurrence = rec;
                                                }
                                                rec = null;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        #endregion
                                        break;

                                    // N8136, N818d and N818b share the 4096 gate and overwrite one
                                    // another in dictionary order. On a file with 8192-byte pages
                                    // all three are ignored.
                                    case "N818d":   //PidLidRecurring					// 17
                                        #region "Recurnace"
                                        try
                                        {
                                            if (m_appVariables.m_intPageSize == 4096)
                                            {
                                                string rec1 = parameters[0].ToString();
                                                if (rec1 != null)
                                                {
                                                    Recurrence = rec1;
                                                }
                                                rec1 = null;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        #endregion
                                        break;

                                    case "N818b":   //PidLidRecurring					// 18
                                        #region "Recurnace"
                                        try
                                        {
                                            if (m_appVariables.m_intPageSize == 4096)
                                            {
                                                string rec2 = parameters[0].ToString();
                                                if (rec2 != null)
                                                {
                                                    Recurrence = rec2;
                                                }
                                                rec2 = null;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        #endregion
                                        break;

                                    // N8017, N8172, N815b and N81ae share the 8192 gate. On a file
                                    // with 32768-byte pages none of the seven recurrence columns
                                    // is read, because each is gated to exactly 4096 or 8192.
                                    case "N8017":   //PidLidRecurring					// 19
                                        #region "Recurnace"
                                        try
                                        {
                                            if (m_appVariables.m_intPageSize == 8192)
                                            {
                                                string rec3 = parameters[0].ToString();
                                                if (rec3 != null)
                                                {
                                                    Recurrence = rec3;
                                                }
                                                rec3 = null;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        #endregion
                                        break;

                                    case "N8172":   //PidLidRecurring					// 20
                                        #region "Recurnace"
                                        try
                                        {
                                            if (m_appVariables.m_intPageSize == 8192)
                                            {
                                                string rec4 = parameters[0].ToString();
                                                if (rec4 != null)
                                                {
                                                    Recurrence = rec4;
                                                }
                                                rec4 = null;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        #endregion
                                        break;

                                    case "N815b":   //PidLidRecurring					// 21
                                        #region "Recurnace"
                                        try
                                        {
                                            if (m_appVariables.m_intPageSize == 8192)
                                            {
                                                string rec5 = parameters[0].ToString();
                                                if (rec5 != null)
                                                {
                                                    Recurrence = rec5;
                                                }
                                                rec5 = null;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        #endregion
                                        break;

                                    case "N81ae":   //PidLidRecurring					// 22
                                        #region "Recurnace"
                                        try
                                        {
                                            if (m_appVariables.m_intPageSize == 8192)
                                            {
                                                string rec6 = parameters[0].ToString();
                                                if (rec6 != null)
                                                {
                                                    Recurrence = rec6;
                                                }
                                                rec6 = null;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        #endregion
                                        break;

                                    case "S801b":   //PidLidBilling					// 23
                                        // With 4096-byte pages this column is treated as billing.
                                        // With any other page size its text is taken as the task
                                        // owner.
                                        if (m_appVariables.m_intPageSize == 4096)
                                        {
                                            m_oTaskItem.BillingInformation = BillingInformation;
                                        }
                                        else
                                        {
                                            m_oTaskItem.Owner = parameters[0].ToString();
                                        }
                                        break;

                                    case "S800b":   //PidLidBilling					// 24
                                        m_oTaskItem.BillingInformation = BillingInformation;
                                        break;

                                    // The flag request is stored as the raw cell text, with no
                                    // parsing or checking.
                                    case "S802a":   //PidLidTaskFRecur,				// 25
                                        m_oTaskItem.FlagRequest = parameters[0].ToString();
                                        break;

                                    case "S814a":   //PidLidMileage,					// 26
                                        m_oTaskItem.Mileage = Mileage;
                                        break;


                                    case "S816e":   //PidLidMileage,					// 27
                                        m_oTaskItem.Mileage = Mileage;
                                        break;

                                    case "S42":       //PidTagSentRepresentingName        // 28
                                        #region "SenderEmailAddress"
                                        strFrom = parameters[0].ToString();
                                        m_oTaskItem.SenderEmailAddress = strFrom;
                                        // After this line the sender no longer sits in strFrom.
                                        // Only SenderEmailAddress on the item keeps it.
                                        strFrom = null;
                                        #endregion
                                        break;

                                    // Se1d and S70 both write Subject. When both are present, the
                                    // subject comes from whichever the dictionary enumerates
                                    // later.
                                    case "Se1d":    //PidTagNormalizedSubject					// 29
                                        m_oTaskItem.Subject = parameters[0].ToString();
                                        break;

                                    case "S70":     //PidTagConversationTopic			// 30
                                        m_oTaskItem.Subject = parameters[0].ToString();
                                        break;

                                    // Only this column sets strFolderId in this reader, so it
                                    // decides which folder table AddItemToGlobalHash adds the task
                                    // to. Without it, the field keeps its earlier value, which is
                                    // null on a fresh instance.
                                    case "Q6748":   //PidTagFolderId                 // 31
                                        strFolderId = parameters[0].ToString();
                                        break;

                                    // The folder parent source key lands in strTaskId, which the
                                    // summary row shows as Id.
                                    case "N67b0":   //PidTagFolderParentSourceKey    // 32
                                        strTaskId = parameters[0].ToString();
                                        break;

                                    case "Be1b":    //PidTagHasAttachments			// 33
                                        #region "PidTagHasAttachments"
                                        // A fixed bit column reads as "true", a tagged one as "True".
                                        if (parameters[0].ToString().ToLower() == "true")
                                        {
                                            boolHasAttachment = true;
                                        }
                                        else
                                        {
                                            boolHasAttachment = false;
                                        }
                                        #endregion
                                        break;

                                    case "N1013":   //PidTagHtml	// 34
                                        #region "Message Body"
                                        try
                                        {
                                            // Cells come either as byte arrays or as hex text. Hex
                                            // text is converted to bytes first, so both go through
                                            // the same decoding.
                                            if (parameters[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                            {
                                                // This is a cast, not a copy. bytArrMessageBody and
                                                // the dictionary cell refer to the same array, so a
                                                // later change to either one shows through the
                                                // other.
                                                bytArrMessageBody = (byte[])parameters[0];
                                            }
                                            else
                                            {
                                                String byteData1 = parameters[0].ToString();
                                                // If HexStringToByteArray returns null, the
                                                // GetString call below throws ArgumentNullException.
                                                // The catch logs it, and strBody and Body keep their
                                                // earlier values.
                                                bytArrMessageBody = m_appVariables.m_objHelper.HexStringToByteArray(byteData1);
                                            }
                                            // ASCII decoding turns every byte above 0x7F into '?'.
                                            ASCIIEncoding objEncoding = new ASCIIEncoding();
                                            // For example, bytes 0x48 0x69 decode to "Hi". Setting
                                            // strBody here also keeps the compressed RTF fallback
                                            // after the loop from running.
                                            strBody = objEncoding.GetString(bytArrMessageBody);
                                            // N1013 and S1000 both write Body, so when both are
                                            // present the one the dictionary enumerates later is
                                            // kept.
                                            m_oTaskItem.Body = objEncoding.GetString(bytArrMessageBody);
                                        }

                                        catch (Exception ex)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        #endregion
                                        break;

                                    case "S1000":   //PidTagBody					// 35
                                        #region "PidTagBody"
                                        // A byte-array cell is ASCII-decoded. Any other cell is
                                        // used as its ToString text.
                                        if (parameters[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                        {
                                            byte[] btRet = (byte[])parameters[0];
                                            if (btRet != null)
                                            {
                                                ASCIIEncoding objEncoding = new ASCIIEncoding();
                                                strBody = objEncoding.GetString(btRet);
                                            }
                                        }
                                        else
                                        {
                                            strBody = parameters[0].ToString();
                                        }
                                        // Body and strBody are set even when the text is empty. An
                                        // empty strBody still lets the compressed RTF fallback run
                                        // after the loop.
                                        m_oTaskItem.Body = strBody;
                                        #endregion
                                        break;

                                    case "T39":   //PidTagClientSubmitTime		// 36
                                        #region "Date Sent"
                                        try
                                        {
                                            // Convert.ToInt64 throws on text with a fraction or a
                                            // number outside the long range. A value such as
                                            // "132000000000000000" converts and is then turned
                                            // into a local date.
                                            long dateSentLong = Convert.ToInt64(parameters[0].ToString());
                                            // The value is FILETIME ticks converted to local time.
                                            // Out-of-range ticks throw and are logged.
                                            m_oTaskItem.SentOn = DateTime.FromFileTime(dateSentLong);
                                        }
                                        catch (Exception ex)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        #endregion
                                        break;

                                    case "S1a":     //PidTagMessageClass			// 37
                                        #region PidTagMessageClass
                                        // One read feeds both the item's MessageClass and the
                                        // summary row's Type column.
                                        strType = parameters[0].ToString();
                                        m_oTaskItem.MessageClass = strType;
                                        #endregion
                                        break;

                                    case "S808b":   //PidLidBilling					// 38
                                        m_oTaskItem.BillingInformation = BillingInformation;
                                        break;

                                    case "T811e"://PidLidAppointmentStartWhole	// 39
                                        #region "Start Date"
                                        try
                                        {
                                            // strStartDate is assigned before parsing, so it keeps
                                            // the raw tick text for the summary row even if the
                                            // conversion below fails.
                                            strStartDate = parameters[0].ToString();

                                            // An empty date cell leaves StartDate unchanged.
                                            if (strStartDate != null && strStartDate != "")
                                            {
                                                // long.Parse uses the current culture. A negative
                                                // tick count, or one past DateTime.MaxValue, makes
                                                // FromFileTime throw ArgumentOutOfRangeException,
                                                // which is logged and leaves StartDate unchanged.
                                                m_oTaskItem.StartDate = DateTime.FromFileTime
                                                    (long.Parse(strStartDate));
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        #endregion
                                        break;

                                    // T811e, T8144 and T81cd all feed StartDate. The last column
                                    // enumerated with a valid value sets the item date, while
                                    // strStartDate keeps the text of the last column enumerated,
                                    // even one that failed.
                                    case "T8144"://PidLidAppointmentStartWhole	// 40
                                        #region "Start Date"
                                        try
                                        {
                                            strStartDate = parameters[0].ToString();

                                            if (strStartDate != null && strStartDate != "")
                                            {
                                                m_oTaskItem.StartDate = DateTime.FromFileTime
                                                    (long.Parse(strStartDate));
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        #endregion
                                        break;

                                    case "T81cd"://PidLidAppointmentStartWhole	// 41
                                        #region "Start Date"
                                        try
                                        {
                                            strStartDate = parameters[0].ToString();

                                            if (strStartDate != null && strStartDate != "")
                                            {
                                                m_oTaskItem.StartDate = DateTime.FromFileTime
                                                    (long.Parse(strStartDate));
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        #endregion
                                        break;

                                    case "T811f"://PidLidAppointmentEndWhole	// 42
                                        #region "Due Date"
                                        try
                                        {
                                            // Assigned before parsing. When long.Parse or
                                            // FromFileTime throws, the clearing line below is
                                            // skipped and the raw text stays for the summary row.
                                            strDueDate = parameters[0].ToString();

                                            if (strDueDate != null && strDueDate != "")
                                            {
                                                m_oTaskItem.DueDate = DateTime.FromFileTime
                                                    (long.Parse(strDueDate));
                                                // Clearing strDueDate after parsing leaves the
                                                // summary row's Due Date empty for items parsed
                                                // here.
                                                strDueDate = null;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        #endregion
                                        break;

                                    // T811f, T8145 and T81cc all write DueDate. A later valid
                                    // column overwrites an earlier date. A later column that fails
                                    // to parse leaves the earlier date in place but puts its own
                                    // text in strDueDate.
                                    case "T8145"://PidLidAppointmentEndWhole	// 43
                                        #region "Due Date"
                                        try
                                        {
                                            strDueDate = parameters[0].ToString();

                                            if (strDueDate != null && strDueDate != "")
                                            {
                                                m_oTaskItem.DueDate = DateTime.FromFileTime
                                                    (long.Parse(strDueDate));
                                                strDueDate = null;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        #endregion
                                        break;

                                    case "T81cc"://PidLidAppointmentEndWhole	// 44
                                        #region "Due Date"
                                        try
                                        {
                                            strDueDate = parameters[0].ToString();

                                            if (strDueDate != null && strDueDate != "")
                                            {
                                                m_oTaskItem.DueDate = DateTime.FromFileTime
                                                    (long.Parse(strDueDate));
                                                strDueDate = null;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        #endregion
                                        break;

                                    case "N67b3":   //PidTagAttachmentLinkId		// 45
                                        #region "Attachements"
                                        ArrayList arrAttachments = null;
                                        string[] strAttachIDs = null;
                                        Attachment objAttach = null;

                                        try
                                        {
                                            arrAttachments = null;
                                            // The value is read again by key. It is the same list
                                            // as parameters.
                                            arrAttachments = p_dictColVal["N67b3"];

                                            if (arrAttachments[0] != null)
                                            {
                                                string id = arrAttachments[0].ToString();
                                                strAttachIDs = null;
                                                // Attachments are rebuilt only when ids could be
                                                // extracted. Otherwise the earlier lists stay as
                                                // they were.
                                                if (EdbAttachment.GetAttachmentIds(id, out strAttachIDs))
                                                {
                                                    if (strAttachIDs != null)
                                                    {
                                                        // When the id array is empty, both lists are still
                                                        // replaced, so the item ends with an empty
                                                        // Attachments list rather than null.
                                                        m_oTaskItem.Attachments = new ArrayList();
                                                        m_attachOffsetList = new ArrayList();
                                                        // Ids are visited in the order GetAttachmentIds
                                                        // returns them. If a call in this loop throws,
                                                        // control jumps to the empty catch below, which logs
                                                        // nothing. The ids after it are not read, and the
                                                        // lists keep what was added before the failure.
                                                        for (int i = 0; i < strAttachIDs.Length; i++)
                                                        {
                                                            objAttach = null;
                                                            EdbAttachment.GetAttachment
                                                                (strAttachIDs[i], false, p_strTableName, out objAttach, m_appVariables);

                                                            if (objAttach != null)
                                                            {
                                                                bool blnSkip = false;

                                                                // An attachment with no data, name, extension or
                                                                // size that is not embedded is dropped, and no
                                                                // offset is recorded for it.
                                                                if (objAttach.AsArray == null
                                                                    && string.IsNullOrEmpty(objAttach.FileName)
                                                                    && string.IsNullOrEmpty(objAttach.Extension)
                                                                    && objAttach.FileSize == 0
                                                                    && !objAttach.IsEmbeded)
                                                                {
                                                                    blnSkip = true;
                                                                }

                                                                if (!blnSkip)
                                                                {
                                                                    // Only the last argument carries the attachment id.
                                                                    // The other four are empty strings.
                                                                    objAttach.Attachment_ID =
                                                                        new AttachmentID("", "", "", "", strAttachIDs[i]);
                                                                    m_oTaskItem.Attachments.Add(objAttach);
                                                                    // Offsets are added in the same order as
                                                                    // attachments, so the two lists stay index-aligned.
                                                                    EdbEngine.AttachmentOffset objTemp = new EdbEngine.AttachmentOffset
                                                                        (p_strTableName, strAttachIDs[i], m_messageID, objAttach.FileName);
                                                                    // Each offset record takes the table name, the
                                                                    // attachment id, m_messageID and the file name, so
                                                                    // m_messageID must already hold this message's id
                                                                    // when the reader runs.
                                                                    m_attachOffsetList.Add(objTemp);
                                                                }

                                                            }
                                                            else
                                                            {
                                                                // A null attachment is logged at Info and skipped,
                                                                // so no offset is recorded for it either.
                                                                EdbEngine.ObjectHolder.m_objLogFile.Info
                                                                    ("Attachment object null");
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                        finally
                                        {
                                            arrAttachments = null;
                                            strAttachIDs = null;
                                            objAttach = null;
                                        }

                                        #endregion
                                        break;
                                    #endregion
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logged at Error, unlike most catches inside the cases, which log at Info
                        // or not at all.
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                    }
                }

                #region "Body checking & manipulating"
                // The compressed RTF column is a fallback used only when no plain or HTML body
                // text was found. Its result goes to RTFBody, not Body.
                if (strBody == null || strBody == "")
                {
                    ArrayList pDict1 = null;
                    // ContainsKey guards the lookup, so a row without N1009 skips the fallback
                    // without throwing.
                    if (p_dictColVal.ContainsKey("N1009"))
                    {
                        pDict1 = p_dictColVal["N1009"];
                        // This read sits outside the inner try. A null or empty N1009 list throws
                        // here into the outer catch, and the method returns false even though
                        // every column was handled.
                        if (pDict1[0] != null)
                        {
                            // Hex and decoder errors are dropped by the bare catch without a log
                            // entry, and RTFBody stays unset.
                            try
                            {
                                byte[] btData = null;
                                // Same rule as the N1013 case: a byte array is used directly, and
                                // anything else is read as hex text.
                                if (pDict1[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                {
                                    btData = (byte[])pDict1[0];
                                }
                                else
                                {
                                    String byteData1 = pDict1[0].ToString();
                                    btData = m_appVariables.m_objHelper.HexStringToByteArray(byteData1);
                                }
                                String strBodyTemp = "";
                                // The decoded text is used only when the decoder reports success.
                                // A failure leaves RTFBody unset.
                                if (m_appVariables.m_objHelper.lzfuDecoder(btData, out strBodyTemp))
                                {
                                    m_oTaskItem.RTFBody = strBodyTemp;
                                }
                            }
                            catch { }
                        }
                    }
                }
                #endregion
                // Reached even when every column failed inside its own catch. True means the row
                // was walked, not that any field was filled.
                blnReturn = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return blnReturn;
        }

        /// <summary>
        /// Reads a row in a second layout. The structure is the same as the first reader, but the
        /// column ids differ and there are no page-size gates except on T8093 and T8094. The same
        /// dictionary-order rule applies: later columns for the same property overwrite earlier
        /// ones.
        /// </summary>
        internal bool SetMessageTableFields_2010(ref Dictionary<string, ArrayList> p_dictColVal,
                                        ref string p_strTableName)
        {
            // False only when an exception gets past the per-column handling and the fallback, for
            // example when the dictionary is null or the N1009 list is empty.
            bool blnReturn = false;
            try
            {
                // Created fresh here too, so calling this reader after the first one discards the
                // first reader's item.
                m_oTaskItem = new TORTEZA.SysMessagingItems.TaskItem();
                m_oTaskItem.m_objIPMClassType = TORTEZA.SysMessagingItems.IPMClassType.ipmTask;

                // Keys are matched exactly. Columns this switch does not list are ignored,
                // including several the first reader handles, such as Se1d, S70 and the T811e date
                // group.
                foreach (string str in p_dictColVal.Keys)
                {
                    ArrayList parameters = p_dictColVal[str];
                    try
                    {
                        if (parameters != null)
                        {
                            if (parameters[0] != null)
                            {
                                switch (str)
                                {
                                    #region Task

                                    // Same text test as the first reader: only "true", in any
                                    // letter case, sets the flag.
                                    case "Be1b":    //PidTagHasAttachments
                                        #region "PidTagHasAttachments"
                                        if (parameters[0].ToString().ToLower() == "true")
                                        {
                                            boolHasAttachment = true;
                                        }
                                        else
                                        {
                                            boolHasAttachment = false;
                                        }
                                        #endregion
                                        break;
                                    case "D808d":   //PidLidPercentComplete        // 0
                                        #region "PidLidTaskComplete"
                                        string per = null;
                                        try
                                        {
                                            per = parameters[0].ToString();
                                            // The column holds a fraction. For example, "0.2"
                                            // becomes 20. Results outside 0 to 100 are reset to 0,
                                            // and parse failures leave the previous value.
                                            m_oTaskItem.PercentComplete = (int)(float.Parse(per) * 100);

                                            if (m_oTaskItem.PercentComplete < 0 ||
                                                m_oTaskItem.PercentComplete > 100)
                                            {
                                                m_oTaskItem.PercentComplete = 0;
                                            }

                                        }
                                        catch { }
                                        #endregion
                                        break;

                                    // Five columns write the percent. If D808d holds "0.5" and a
                                    // later D80cd holds "2", the second gives 200, which is reset
                                    // to 0, and the final percent is 0.
                                    case "D80cd":   //PidLidPercentComplete        // 1
                                        #region "PidLidTaskComplete"
                                        string per1 = null;
                                        try
                                        {
                                            per1 = parameters[0].ToString();
                                            m_oTaskItem.PercentComplete = (int)(float.Parse(per1) * 100);

                                            if (m_oTaskItem.PercentComplete < 0 ||
                                                m_oTaskItem.PercentComplete > 100)
                                            {
                                                m_oTaskItem.PercentComplete = 0;
                                            }
                                        }
                                        catch { }
                                        #endregion
                                        break;

                                    // D8147 and D8121 are also handled as percent columns by the
                                    // first reader, so these two ids get the same treatment in
                                    // both layouts.
                                    case "D8147":   //PidLidPercentComplete       // 2

                                        #region "PidLidTaskComplete"
                                        try
                                        {
                                            string per2 = parameters[0].ToString();
                                            m_oTaskItem.PercentComplete = (int)(float.Parse(per2) * 100);

                                            if (m_oTaskItem.PercentComplete < 0 ||
                                                m_oTaskItem.PercentComplete > 100)
                                            {
                                                m_oTaskItem.PercentComplete = 0;
                                            }
                                        }
                                        catch { }
                                        #endregion
                                        break;


                                    case "D8121":   //PidLidPercentComplete        // 3

                                        #region "PidLidTaskComplete"
                                        try
                                        {
                                            string per3 = parameters[0].ToString();
                                            m_oTaskItem.PercentComplete = (int)(float.Parse(per3) * 100);

                                            if (m_oTaskItem.PercentComplete < 0 ||
                                                m_oTaskItem.PercentComplete > 100)
                                            {
                                                m_oTaskItem.PercentComplete = 0;
                                            }
                                        }
                                        catch { }
                                        #endregion
                                        break;

                                    case "D8098":   //PidLidPercentComplete       // 4
                                        #region "PidLidTaskComplete"
                                        try
                                        {
                                            string per4 = parameters[0].ToString();
                                            m_oTaskItem.PercentComplete = (int)(float.Parse(per4) * 100);

                                            if (m_oTaskItem.PercentComplete < 0 ||
                                                m_oTaskItem.PercentComplete > 100)
                                            {
                                                m_oTaskItem.PercentComplete = 0;
                                            }
                                        }
                                        catch { }
                                        #endregion
                                        break;

                                    // Same store-then-map pattern as the first reader. A
                                    // non-numeric cell throws at int.Parse before TaskStatus
                                    // changes and is logged as Error by the per-column catch.
                                    case "L808b":   //PidLidTaskStatus			// 5
                                        TaskStatus = int.Parse(parameters[0].ToString());
                                        try
                                        {
                                            switch (TaskStatus)
                                            {
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_NOTSTARTED:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_NOTSTARTED;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_INPROGRESS:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_INPROGRESS;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_COMPLETE:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_COMPLETE;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_WAITING:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_WAITING;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_DEFERRED:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_DEFERRED;
                                                    break;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                        break;

                                    case "L8076":   //PidLidTaskStatus			// 6
                                        TaskStatus = int.Parse(parameters[0].ToString());
                                        try
                                        {
                                            switch (TaskStatus)
                                            {
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_NOTSTARTED:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_NOTSTARTED;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_INPROGRESS:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_INPROGRESS;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_COMPLETE:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_COMPLETE;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_WAITING:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_WAITING;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_DEFERRED:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_DEFERRED;
                                                    break;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                        break;

                                    case "L80cb":   //PidLidTaskStatus		// 7
                                        TaskStatus = int.Parse(parameters[0].ToString());
                                        try
                                        {
                                            switch (TaskStatus)
                                            {
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_NOTSTARTED:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_NOTSTARTED;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_INPROGRESS:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_INPROGRESS;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_COMPLETE:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_COMPLETE;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_WAITING:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_WAITING;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_DEFERRED:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_DEFERRED;
                                                    break;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                        break;

                                    // With four status columns, dictionary order decides which raw
                                    // number TaskStatus ends with, while Status keeps the last one
                                    // that mapped.
                                    case "L8084":   //PidLidTaskStatus		// 8
                                        TaskStatus = int.Parse(parameters[0].ToString());
                                        try
                                        {
                                            switch (TaskStatus)
                                            {
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_NOTSTARTED:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_NOTSTARTED;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_INPROGRESS:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_INPROGRESS;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_COMPLETE:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_COMPLETE;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_WAITING:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_WAITING;
                                                    break;
                                                case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_DEFERRED:
                                                    m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_DEFERRED;
                                                    break;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                        break;

                                    case "L26":   //PidTagPriority					// 9
                                        try
                                        {
                                            m_oTaskItem.Importance = int.Parse(parameters[0].ToString());
                                            // Stored priority plus one, as in the first reader.
                                            m_oTaskItem.Importance += 1;
                                        }
                                        catch (Exception ex)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        break;

                                    // MS8003 and MS800e both write Categories. The one enumerated
                                    // later wins.
                                    case "MS8003":  //PidLidLabel						// 10		
                                        m_oTaskItem.Categories = parameters[0].ToString();
                                        break;

                                    case "MS800e":  //PidLidLabel					// 11	
                                        m_oTaskItem.Categories = parameters[0].ToString();
                                        break;

                                    // This layout has a single companies column, so no other case
                                    // competes for Companies.
                                    case "MS8007":  //PidLidCompanies                    // 12
                                        m_oTaskItem.Companies = parameters[0].ToString();
                                        break;

                                    case "N1013":   //PidTagHtml
                                        #region "Message Body"
                                        try
                                        {
                                            // The bytes go into a local here, so this reader does
                                            // not fill bytArrMessageBody.
                                            byte[] btHtmlData = null;
                                            if (parameters[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                            {
                                                btHtmlData = (byte[])parameters[0];
                                            }
                                            else
                                            {
                                                String byteData1 = parameters[0].ToString();
                                                btHtmlData = m_appVariables.m_objHelper.HexStringToByteArray(byteData1);
                                            }
                                            ASCIIEncoding objEncoding = new ASCIIEncoding();
                                            // Setting strBody here keeps the compressed RTF
                                            // fallback after the loop from running.
                                            strBody = objEncoding.GetString(btHtmlData);
                                            m_oTaskItem.Body = strBody;
                                        }
                                        catch (Exception ex)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        #endregion
                                        break;

                                    case "N67b0":   //PidTagFolderParentSourceKey
                                        strTaskId = parameters[0].ToString();
                                        break;

                                    case "N67b3":   //PidTagAttachmentLinkId
                                        #region "Attachements"
                                        ArrayList arrAttachments = null;
                                        string[] strAttachIDs = null;
                                        Attachment objAttach = null;

                                        try
                                        {
                                            arrAttachments = p_dictColVal["N67b3"];

                                            if (arrAttachments[0] != null)
                                            {
                                                string id = arrAttachments[0].ToString();
                                                strAttachIDs = null;
                                                if (EdbAttachment.GetAttachmentIds(id, out strAttachIDs))
                                                {
                                                    if (strAttachIDs != null)
                                                    {
                                                        m_oTaskItem.Attachments = new ArrayList();
                                                        // objTaskAttachment is sized to the id count but is
                                                        // not filled here. Loaded attachments go only into
                                                        // m_oTaskItem.Attachments.
                                                        objTaskAttachment = new EdbAttachment[strAttachIDs.Length];
                                                        m_attachOffsetList = new ArrayList();
                                                        for (int i = 0; i < strAttachIDs.Length; i++)
                                                        {
                                                            objAttach = null;
                                                            // Uses the table name the caller passed in, as the
                                                            // first reader does. The newest reader builds a
                                                            // per-mailbox table name instead.
                                                            EdbAttachment.GetAttachment
                                                                (strAttachIDs[i], false, p_strTableName, out objAttach, m_appVariables);

                                                            if (objAttach != null)
                                                            {
                                                                bool blnSkip = false;

                                                                // Same rule as the first reader: an attachment with
                                                                // nothing to recover is left out of both Attachments
                                                                // and m_attachOffsetList.
                                                                if (objAttach.AsArray == null
                                                                    && string.IsNullOrEmpty(objAttach.FileName)
                                                                    && string.IsNullOrEmpty(objAttach.Extension)
                                                                    && objAttach.FileSize == 0
                                                                    && !objAttach.IsEmbeded)
                                                                {
                                                                    blnSkip = true;
                                                                }

                                                                if (!blnSkip)
                                                                {
                                                                    objAttach.Attachment_ID =
                                                                        new AttachmentID("", "", "", "", strAttachIDs[i]);
                                                                    m_oTaskItem.Attachments.Add(objAttach);
                                                                    EdbEngine.AttachmentOffset objTemp = new EdbEngine.AttachmentOffset
                                                                        (p_strTableName, strAttachIDs[i], m_messageID, objAttach.FileName);
                                                                    m_attachOffsetList.Add(objTemp);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                EdbEngine.ObjectHolder.m_objLogFile.Info
                                                                    ("Attachment object null");
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                        finally
                                        {
                                            arrAttachments = null;
                                            strAttachIDs = null;
                                            objAttach = null;
                                        }
                                        #endregion
                                        break;

                                    case "N67b4":   //PR_DISPLAY_TO						// 13
                                        #region 67b4 to
                                        try
                                        {
                                            string strTo;
                                            string strCc;
                                            string strBcc;

                                            strTo = null;
                                            strCc = null;
                                            strBcc = null;

                                            string strRecepients = parameters[0].ToString();
                                            // Text starting with "0000" and empty text mean no
                                            // recipients.
                                            if (!strRecepients.StartsWith("0000") &&
                                                strRecepients != "")
                                            {
                                                // Same recipient parser as in the first reader,
                                                // given the text only after the same "0000" and
                                                // empty-text filter.
                                                EdbRecipient.GetRecepients(strRecepients, ref strTo,
                                                    ref strCc, ref strBcc, m_appVariables);

                                                m_oTaskItem.To = strTo;
                                                m_oTaskItem.CC = strCc;
                                                m_oTaskItem.BCC = strBcc;
                                            }

                                            strRecepients = null;
                                            strTo = null;
                                            strCc = null;
                                            strBcc = null;
                                        }
                                        catch (Exception ex)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        #endregion
                                        break;

                                    // This layout has no page-size gate here, and the empty catch
                                    // logs nothing. The text goes only to EdbTask.Recurrence, not
                                    // to the item.
                                    case "N809d":   //PidLidRecurring					// 14
                                        #region "Recurnace"
                                        try
                                        {
                                            string rec13 = parameters[0].ToString();
                                            Recurrence = rec13;
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                        #endregion
                                        break;

                                    // N809d and N80c4 overwrite each other in dictionary order.
                                    case "N80c4":   //PidLidRecurring					// 15
                                        #region "Recurnace"
                                        try
                                        {
                                            string rec14 = parameters[0].ToString();
                                            Recurrence = rec14;
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                        #endregion
                                        break;

                                    // The only column that sets strFolderId in this reader, which
                                    // AddItemToGlobalHash then uses as the map key.
                                    case "Q6748":   //PidTagFolderId                    // 16
                                        strFolderId = parameters[0].ToString();
                                        break;

                                    case "S1a":     //PidTagMessageClass				// 17
                                        #region PidTagMessageClass
                                        strType = parameters[0].ToString();
                                        m_oTaskItem.MessageClass = strType;
                                        #endregion
                                        break;

                                    case "S8006":   //PidLidBilling						// 18
                                        m_oTaskItem.BillingInformation = BillingInformation;
                                        break;

                                    // Unlike the first reader, this case does not touch strFrom,
                                    // so the field keeps its previous value.
                                    case "S42":       //PidTagSentRepresentingName        // 19
                                        #region "SenderEmailAddress"
                                        m_oTaskItem.SenderEmailAddress = parameters[0].ToString();
                                        #endregion
                                        break;

                                    // S8016 and S801f both write Owner. The one enumerated later
                                    // wins.
                                    case "S8016":   //PidLidTaskOwner                      // 20
                                        m_oTaskItem.Owner = parameters[0].ToString();
                                        break;

                                    case "S801f":   //PidLidTaskOwner					// 21
                                        m_oTaskItem.Owner = parameters[0].ToString();
                                        break;

                                    // Mileage is taken from the cell text here. S8125 and S8196
                                    // overwrite each other in dictionary order.
                                    case "S8125":   //PidLidMileage,						// 22
                                        m_oTaskItem.Mileage = parameters[0].ToString();
                                        break;

                                    case "S8196":   //PidLidMileage,				    	// 23
                                        m_oTaskItem.Mileage = parameters[0].ToString();
                                        break;

                                    // Writes only m_oTaskItem.Body, not strBody. A plain body from
                                    // this column therefore does not stop the compressed RTF
                                    // fallback, and RTFBody can be set as well.
                                    case "S1000":   //PidTagBody					    	// 24
                                        #region "PidTagBody"
                                        if (parameters[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                        {
                                            byte[] btRet = (byte[])parameters[0];
                                            if (btRet != null)
                                            {
                                                ASCIIEncoding objEncoding = new ASCIIEncoding();
                                                m_oTaskItem.Body = objEncoding.GetString(btRet);
                                            }
                                        }
                                        else
                                        {
                                            m_oTaskItem.Body = parameters[0].ToString();
                                        }
                                        #endregion
                                        break;

                                    case "T39":     //PidTagClientSubmitTime         // 25
                                        #region "Date Sent"
                                        try
                                        {
                                            long dateSentLong = Convert.ToInt64(parameters[0].ToString());
                                            m_oTaskItem.SentOn = DateTime.FromFileTime(dateSentLong);
                                        }
                                        catch (Exception ex)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        #endregion
                                        break;

                                    // This reader parses dates into locals, so strStartDate and
                                    // strDueDate are not updated and the summary row's date
                                    // columns keep their earlier values.
                                    case "T8081"://PidLidAppointmentStartWhole		// 26
                                        #region "Start Date"
                                        try
                                        {
                                            string strDate = parameters[0].ToString();

                                            if (strDate != null && strDate != "")
                                            {
                                                m_oTaskItem.StartDate = DateTime.FromFileTime
                                                    (long.Parse(strDate));
                                                strDate = null;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        #endregion
                                        break;

                                    case "T8082"://PidLidAppointmentStartWhole		// 27
                                        #region "Start Date"
                                        try
                                        {
                                            string strDate2 = parameters[0].ToString();

                                            if (strDate2 != null && strDate2 != "")
                                            {
                                                // Despite the region name, this column fills
                                                // DueDate.
                                                m_oTaskItem.DueDate = DateTime.FromFileTime
                                                    (long.Parse(strDate2));
                                                strDate2 = null;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        #endregion
                                        break;

                                    // StartDate comes from T8081, T80aa, T8088 and T8093, and
                                    // DueDate from T8082, T80a9, T8087 and T8094. Within each
                                    // group, the last valid column enumerated wins.
                                    case "T80aa"://PidLidAppointmentStartWhole		// 28
                                        #region "Start Date"
                                        try
                                        {
                                            string strDate3 = parameters[0].ToString();

                                            if (strDate3 != null && strDate3 != "")
                                            {
                                                m_oTaskItem.StartDate = DateTime.FromFileTime
                                                    (long.Parse(strDate3));
                                                strDate3 = null;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        #endregion
                                        break;

                                    case "T80a9"://PidLidAppointmentStartWhole		// 29
                                        #region "Start Date"
                                        try
                                        {
                                            string strDate4 = parameters[0].ToString();

                                            if (strDate4 != null && strDate4 != "")
                                            {
                                                m_oTaskItem.DueDate = DateTime.FromFileTime
                                                    (long.Parse(strDate4));
                                                strDate4 = null;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        #endregion
                                        break;

                                    case "T8087"://PidLidAppointmentStartWhole		// 30
                                        #region "Start Date"
                                        try
                                        {
                                            string strDate5 = parameters[0].ToString();

                                            if (strDate5 != null && strDate5 != "")
                                            {
                                                m_oTaskItem.DueDate = DateTime.FromFileTime
                                                    (long.Parse(strDate5));
                                                strDate5 = null;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        #endregion
                                        break;
                                    // Also feeds StartDate, with the same skip for empty text and
                                    // the same logged failures.
                                    case "T8088":
                                        #region "Start Date"
                                        try
                                        {
                                            string strDate5 = parameters[0].ToString();

                                            if (strDate5 != null && strDate5 != "")
                                            {
                                                m_oTaskItem.StartDate = DateTime.FromFileTime
                                                    (long.Parse(strDate5));
                                                strDate5 = null;
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        #endregion
                                        break;

                                    case "T8093":   //PidLidLastVerbExecutionTime     // 31

                                        #region "Start Date"
                                        try
                                        {
                                            // These two columns are read only when the file uses
                                            // 32768-byte pages.
                                            if (m_appVariables.m_intPageSize == 32768)
                                            {
                                                string strDate5 = parameters[0].ToString();

                                                if (strDate5 != null && strDate5 != "")
                                                {
                                                    m_oTaskItem.StartDate = DateTime.FromFileTime
                                                        (long.Parse(strDate5));
                                                    strDate5 = null;
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        #endregion
                                        break;

                                    case "T8094"://PidLidTaskDateCompleted         // 32
                                        #region "Start Date"
                                        try
                                        {
                                            if (m_appVariables.m_intPageSize == 32768)
                                            {
                                                string strDate5 = parameters[0].ToString();

                                                if (strDate5 != null && strDate5 != "")
                                                {
                                                    m_oTaskItem.DueDate = DateTime.FromFileTime
                                                        (long.Parse(strDate5));
                                                    strDate5 = null;
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        #endregion
                                        break;
                                    #endregion
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                    }
                }

                #region "Body checking & manipulating"
                // Same fallback condition as the first reader. Here only the N1013 case, or a
                // value left from an earlier call on this instance, can have set strBody.
                if (strBody == null || strBody == "")
                {

                    ArrayList pDict1 = null;
                    if (p_dictColVal.ContainsKey("N1009"))
                    {
                        pDict1 = p_dictColVal["N1009"];
                        // As in the first reader, this read is outside the inner try. A null or
                        // empty N1009 list makes the whole method return false.
                        if (pDict1[0] != null)
                        {
                            try
                            {
                                byte[] btData = null;
                                if (pDict1[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                {
                                    btData = (byte[])pDict1[0];
                                }
                                else
                                {
                                    String byteData1 = pDict1[0].ToString();
                                    btData = m_appVariables.m_objHelper.HexStringToByteArray(byteData1);
                                }
                                String strBodyTemp = "";
                                // This layout uses the second decoder version for the compressed
                                // RTF fallback.
                                if (m_appVariables.m_objHelper.LzfuDecoderVersion2(btData, out strBodyTemp))
                                {
                                    m_oTaskItem.RTFBody = strBodyTemp;
                                }
                                btData = null;
                            }
                            catch { }
                        }
                    }
                }
                #endregion
                blnReturn = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return blnReturn;
        }

        /// <summary>
        /// Builds the task from a newer-layout row. The dictionary must contain "CodePage" and
        /// "BodyType" keys. Its indexer throws when a key is absent, which makes the whole method
        /// return false. Property blobs are parsed first, then plain columns, so column values
        /// override blob values for the same field.
        /// </summary>
        internal bool SetMessageTableFields_2013(ref Dictionary<string, ArrayList> p_dictColVal,
            ref string p_strTableName, string p_strMailBoxID)
        {
            // True means the blobs and columns were walked. It stays false when CodePage or
            // BodyType is missing, because the indexer throws before anything is read.
            bool blnReturn = false;

            // MessageId and FolderId fill these objects, and they are attached to the item as one
            // TaskID after the loop.
            TORTEZA.SysMessagingItems.TaskID objTaskId = new TORTEZA.SysMessagingItems.TaskID();
            TORTEZA.SysMessagingItems.FolderID objFolderId = new TORTEZA.SysMessagingItems.FolderID();
            // 1252 is the fallback codepage used when the row gives none or gives an unparsable
            // one.
            int intGlobalCodePage = 1252;
            int intCodepage = 1252;
            // The body type defaults to 3, which the body switch below treats as HTML.
            int intBodyType = 3;
            byte[] btPropertyBlob = null;
            try
            {
                m_oTaskItem = new TORTEZA.SysMessagingItems.TaskItem();
                m_oTaskItem.m_objIPMClassType = TORTEZA.SysMessagingItems.IPMClassType.ipmTask;

                // A key present with a null list skips this block, so InternetCodepage is not
                // written. The blob step can still replace intCodepage with the item's default
                // InternetCodepage, because SetProperties_2013 hands that value back when it meets
                // no 0x3FDE entry.
                ArrayList alstTemp = p_dictColVal["CodePage"];
                if (alstTemp != null)
                {
                    try
                    {
                        // For example, "65001" gives 65001. A null cell or non-numeric text
                        // throws, and the code falls back to 1252.
                        intGlobalCodePage = Convert.ToInt32(alstTemp[0].ToString());
                    }
                    catch (Exception ex)
                    {
                        intGlobalCodePage = 1252;
                    }
                    // Written before the blobs are parsed, because SetProperties_2013 starts its
                    // out value from InternetCodepage and decodes the 0x4848 and 0x5050 strings
                    // with it.
                    m_oTaskItem.InternetCodepage = intGlobalCodePage;
                    intCodepage = intGlobalCodePage;
                }

                alstTemp = p_dictColVal["BodyType"];
                if (alstTemp != null)
                {
                    try
                    {
                        // For example, "2" stays 2 and later sends the body to RTFBody, while "7"
                        // becomes 3. Zero and negative numbers are not clamped.
                        intBodyType = Convert.ToInt32(alstTemp[0].ToString());
                        // Values above 3 are clamped to 3, so any unknown type is handled as HTML.
                        if (intBodyType > 3)
                        {
                            intBodyType = 3;
                        }
                    }
                    catch (Exception ex)
                    {
                        intBodyType = 3;
                    }
                    // The body switch later reads BodyFormat, not intBodyType. When BodyType holds
                    // a null list, the item's own default format therefore decides where the body
                    // goes.
                    m_oTaskItem.BodyFormat = intBodyType;
                }

                // Unlike CodePage and BodyType, the blob keys are optional and are checked with
                // ContainsKey first.
                if (p_dictColVal.ContainsKey("PropertyBlob"))
                {
                    alstTemp = p_dictColVal["PropertyBlob"];
                    // A null cell leaves btPropertyBlob null, and the main blob step is skipped.
                    if (alstTemp[0] != null)
                    {
                        // A byte array's ToString is its type name, "System.Byte[]", and this
                        // comparison relies on that. Any other cell is read as hex text.
                        if (alstTemp[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                        {
                            btPropertyBlob = (byte[])alstTemp[0];
                        }
                        else
                        {
                            String byteData1 = alstTemp[0].ToString();
                            btPropertyBlob = m_appVariables.m_objHelper.HexStringToByteArray(byteData1);
                        }
                    }
                    // The main blob is parsed first, and its internet codepage becomes intCodepage
                    // for body decoding.
                    if (btPropertyBlob != null)
                    {
                        SetProperties_2013(btPropertyBlob, p_strMailBoxID, out intCodepage);
                    }
                }

                // btPropertyBlob is not reset before this step. When the off-page cell is null,
                // the main blob's bytes are parsed a second time here.
                if (p_dictColVal.ContainsKey("OffPagePropertyBlob"))
                {
                    alstTemp = p_dictColVal["OffPagePropertyBlob"];
                    if (alstTemp[0] != null)
                    {
                        if (alstTemp[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                        {
                            btPropertyBlob = (byte[])alstTemp[0];
                        }
                        else
                        {
                            String byteData1 = alstTemp[0].ToString();
                            btPropertyBlob = m_appVariables.m_objHelper.HexStringToByteArray(byteData1);
                        }
                    }
                    // The codepage from the off-page blob is deliberately discarded, so only the
                    // main blob can change the body codepage.
                    int intSkipCodePageTemp = 0;
                    if (btPropertyBlob != null)
                    {
                        // The off-page blob runs second, so its values overwrite any the main blob
                        // set for the same property.
                        SetProperties_2013(btPropertyBlob, p_strMailBoxID, out intSkipCodePageTemp);
                    }
                }

                // Keys not named in the switch, including CodePage, BodyType and the two blob
                // keys, fall through and are ignored.
                foreach (String strColumn in p_dictColVal.Keys)
                {
                    ArrayList alstParameters = p_dictColVal[strColumn];
                    // Per-column try: an exception is logged at Error and the loop moves on to the
                    // next column.
                    try
                    {
                        // Skips empty cells, cells whose text is "NULL" and cells with empty text,
                        // so no case below has to test for them.
                        if (alstParameters != null && alstParameters.Count > 0 && alstParameters[0] != null && alstParameters[0].ToString().ToUpper() != "NULL" && !string.IsNullOrEmpty(alstParameters[0].ToString()))
                        {
                            switch (strColumn)
                            {
                                case "DateSent":
                                    // DateTime.Parse uses the current culture. A value it cannot
                                    // parse throws, and the outer catch logs it and moves to the
                                    // next column.
                                    m_oTaskItem.SentOn = DateTime.Parse(alstParameters[0].ToString());
                                    break;

                                // Same culture-dependent parse as DateSent. On failure, any
                                // ReceivedTime the blob gave stays in place.
                                case "DateReceived":
                                    m_oTaskItem.ReceivedTime = DateTime.Parse(alstParameters[0].ToString());
                                    break;

                                case "IsRead":
                                    // Only the text "true" in any case marks the item as read.
                                    // Every other value marks it unread.
                                    if (alstParameters[0].ToString().ToLower().Equals("true"))
                                    {
                                        m_oTaskItem.UnRead = false;
                                    }
                                    else
                                    {
                                        m_oTaskItem.UnRead = true;
                                    }
                                    break;

                                case "MessageId":
                                    // The id comes from m_messageID, which must be set before this
                                    // call, not from the column value.
                                    objTaskId.strTaskID = m_messageID;
                                    break;

                                case "FolderId":
                                    objFolderId.m_strFolderID = alstParameters[0].ToString();
                                    // The same FolderID object is attached to objTaskId, which is
                                    // stored on the item after the loop.
                                    objTaskId.m_objFolderID = objFolderId;
                                    break;

                                // Sets only EdbTask's flag for the summary row. The item itself
                                // gets nothing from this column.
                                case "HasAttachments":
                                    if (alstParameters[0].ToString().ToLower() == "true")
                                    {
                                        boolHasAttachment = true;
                                    }
                                    else
                                    {
                                        boolHasAttachment = false;
                                    }
                                    break;

                                case "Size":
                                    // int.Parse throws on a non-integer size. The outer per-column
                                    // catch logs it.
                                    m_oTaskItem.Size = int.Parse(alstParameters[0].ToString());
                                    break;

                                case "Importance":
                                    try
                                    {
                                        // Unlike the older readers, the value is stored as is,
                                        // without adding 1.
                                        m_oTaskItem.Importance = int.Parse(alstParameters[0].ToString());
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                    }
                                    break;

                                // Stored as the parsed number, without any mapping. Failures are
                                // logged at Info.
                                case "Sensitivity":
                                    try
                                    {
                                        m_oTaskItem.Sensitivity = int.Parse(alstParameters[0].ToString());
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                    }
                                    break;

                                // Both columns feed the same body. If both are present, the later
                                // one in dictionary order wins.
                                case "Content":
                                case "NativeBody":
                                    #region "Body"
                                    // This local hides the strBody property, so the newest reader
                                    // never writes EdbTask.strBody.
                                    string strBody = "";
                                    // Reset so that, if the hex conversion returns null, decoding
                                    // is skipped instead of running on bytes left from the blob
                                    // parsing.
                                    btPropertyBlob = null;
                                    if (alstParameters[0] != null)
                                    {
                                        // Same type-name test as for the blobs.
                                        if (alstParameters[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                                        {
                                            btPropertyBlob = (byte[])alstParameters[0];
                                        }
                                        else
                                        {
                                            String byteData1 = alstParameters[0].ToString();
                                            btPropertyBlob = m_appVariables.m_objHelper.HexStringToByteArray(byteData1);
                                        }

                                        // A non-null but empty array still enters this branch. If
                                        // it reaches the btPropertyBlob[0] test below, indexing
                                        // throws, the per-column catch logs it, and no body is
                                        // stored.
                                        if (btPropertyBlob != null)
                                        {
                                            // Decoding order matters: compressed RTF is checked
                                            // first, then a leading byte 24 picks the other
                                            // decompressor, and only then are the bytes decoded as
                                            // text in the codepage.
                                            if (m_appVariables.m_objHelper.isLzfuDecoderVersion2Data(btPropertyBlob) == true)
                                            {
                                                // The decoder's bool result is not checked. Whatever
                                                // it leaves in strBody is stored.
                                                m_appVariables.m_objHelper.LzfuDecoderVersion2(btPropertyBlob, intCodepage, out strBody);
                                            }
                                            else if (btPropertyBlob[0] == 24)
                                            {
                                                byte[] decompressedData = null;
                                                m_appVariables.m_objHelper.DecompressWin2k3(ref btPropertyBlob, out decompressedData);
                                                if (decompressedData != null)
                                                {
                                                    // The decompressed bytes are kept as an uppercase
                                                    // hex string. For example, bytes 3C 70 become
                                                    // "3C70".
                                                    strBody = System.BitConverter.ToString(decompressedData).Replace("-", "");
                                                }
                                            }
                                            else
                                            {
                                                // GetEncoding throws for a codepage the platform
                                                // does not know. The per-column catch then drops the
                                                // body.
                                                Encoding encoding = Encoding.GetEncoding(intCodepage);
                                                if (encoding != null)
                                                {
                                                    // Bytes that are invalid in the codepage decode to
                                                    // the encoding's replacement character instead of
                                                    // raising an error.
                                                    strBody = encoding.GetString(btPropertyBlob);
                                                }
                                            }
                                        }
                                    }
                                    #endregion
                                    // Body format 1 is plain text and 2 is RTF. Every other value,
                                    // including the default 3, goes to HTMLBody.
                                    switch (m_oTaskItem.BodyFormat)
                                    {
                                        case 1:
                                            // For example, BodyType "1" puts the decoded text in
                                            // Body, and this column leaves HTMLBody and RTFBody
                                            // unset.
                                            m_oTaskItem.Body = strBody;
                                            break;

                                        case 2:
                                            m_oTaskItem.RTFBody = strBody;
                                            break;

                                        default:
                                            m_oTaskItem.HTMLBody = strBody;
                                            break;
                                    }
                                    break;

                                case "SubobjectsBlob":
                                    #region "Attachements"
                                    ArrayList arrAttachments = null;
                                    string strAttachmentID = null;
                                    string[] strAttachIDs = null;
                                    Attachment objAttach = null;

                                    try
                                    {
                                        // Read again by key. It is the same list as
                                        // alstParameters.
                                        arrAttachments = p_dictColVal["SubobjectsBlob"];

                                        if (arrAttachments[0] != null)
                                        {
                                            strAttachmentID = string.Empty;
                                            // Raw bytes are turned into an uppercase hex string,
                                            // so the id parser always receives text.
                                            if (arrAttachments[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                                            {
                                                strAttachmentID = BitConverter.ToString((byte[])arrAttachments[0]).Replace("-", "");
                                            }
                                            else
                                            {
                                                strAttachmentID = arrAttachments[0].ToString();
                                            }

                                            strAttachIDs = null;
                                            // The method's result is not checked. Only a non-null
                                            // id array triggers the rebuild below.
                                            EdbAttachment.GetAttachmentIds_2013(strAttachmentID, out strAttachIDs, m_appVariables);

                                            if (strAttachIDs != null)
                                            {
                                                // Each SubobjectsBlob run replaces the attachment
                                                // lists. m_attachOffsetList is filled in step with
                                                // Attachments, so index i in one matches index i in
                                                // the other.
                                                m_oTaskItem.Attachments = new ArrayList();
                                                objTaskAttachment = new EdbAttachment[strAttachIDs.Length];
                                                m_attachOffsetList = new ArrayList();

                                                for (int i = 0; i < strAttachIDs.Length; i++)
                                                {
                                                    objAttach = null;
                                                    // Attachments for this layout live in a per-mailbox
                                                    // table, "Attachment_" followed by the mailbox id.
                                                    string strTableNameAttch = "Attachment_" + p_strMailBoxID;
                                                    EdbAttachment.GetAttachment_2013
                                                        (strAttachIDs[i], p_strMailBoxID, false, strTableNameAttch, out objAttach, m_appVariables);

                                                    if (objAttach != null)
                                                    {
                                                        bool blnSkip = false;

                                                        // An attachment with no data, no name, no extension,
                                                        // zero size and not embedded carries nothing to
                                                        // recover, so it is left out of both lists.
                                                        if (objAttach.AsArray == null
                                                            && string.IsNullOrEmpty(objAttach.FileName)
                                                            && string.IsNullOrEmpty(objAttach.Extension)
                                                            && objAttach.FileSize == 0
                                                            && !objAttach.IsEmbeded)
                                                        {
                                                            blnSkip = true;
                                                        }

                                                        if (!blnSkip)
                                                        {
                                                            objAttach.Attachment_ID = new TORTEZA.SysMessagingItems.AttachmentID("", "", "", "", strAttachIDs[i]);
                                                            m_oTaskItem.Attachments.Add(objAttach);
                                                            // The offset records the per-mailbox table name, the
                                                            // same table the attachment was read from.
                                                            EdbEngine.AttachmentOffset objTemp = new EdbEngine.AttachmentOffset
                                                                (strTableNameAttch, strAttachIDs[i], m_messageID, objAttach.FileName);
                                                            m_attachOffsetList.Add(objTemp);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment object null");
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                    // Attachment failures go to an empty catch and are not logged.
                                    // Attachments loaded before the failure stay on the item.
                                    break;
                                #endregion

                                // Unlike N67b4 in the older readers, text starting with "0000" is
                                // not filtered here. Any non-empty cell goes to GetRecepients.
                                case "RecipientList":
                                    #region "Recieve_by"
                                    try
                                    {
                                        string strTo;
                                        string strCc;
                                        string strBcc;

                                        strTo = null;
                                        strCc = null;
                                        strBcc = null;
                                        strAttachmentID = null;

                                        // The variable is reused here to hold the raw recipient
                                        // text.
                                        strAttachmentID = alstParameters[0].ToString(); // Recipient List Raw Data

                                        EdbRecipient.GetRecepients(strAttachmentID, ref strTo,
                                            ref strCc, ref strBcc, m_appVariables);

                                        // These overwrite To, CC and BCC even when GetRecepients
                                        // leaves some of them null.
                                        m_oTaskItem.To = strTo;
                                        m_oTaskItem.CC = strCc;
                                        m_oTaskItem.BCC = strBcc;

                                        strAttachmentID = null;
                                        strTo = null;
                                        strCc = null;
                                        strBcc = null;
                                    }
                                    catch (Exception ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                    }
                                    break;
                                    #endregion
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                    }
                }

                // Assigned even when no MessageId or FolderId column was seen, in which case the
                // id fields stay at their defaults.
                m_oTaskItem.Task_ID = objTaskId;

                blnReturn = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return blnReturn;
        }

        /// <summary>
        /// Walks a packed property blob and copies the values it recognises into m_oTaskItem.
        /// Layout as read here: 6 header bytes, a ushort entry count, then 8-byte entries of ushort
        /// type, ushort property id and uint offset-or-value. For date (0x3838) and double (0x3030)
        /// types, the value sits at offset + 1 within p_btData. The codepage out value starts as
        /// the item's current codepage and changes only when a 0x3FDE entry is met.
        /// </summary>
        internal bool SetProperties_2013(byte[] p_btData, string p_strMailboxId, out int p_PidTagInternetCodepage)
        {
            bool blnRet = false;
            // MemoryStream throws for a null array before the try, so that error reaches the
            // caller. The newest reader calls this only with non-null bytes. m_oTaskItem must also
            // exist, because it is read just below, also outside the try.
            MemoryStream ms = new MemoryStream(p_btData);
            BinaryReader br = new BinaryReader(ms);
            ushort mPropCount = 0;
            uint mTagValueInt = 0;//Data in case type is Integer
            ushort mTagType = 0;
            ushort mTagName = 0;
            uint mOffsetRecDataDir = 0;
            String mTagValueStr = "";
            TORTEZA.SysMessagingItems.Recurrence objRecurrence = new TORTEZA.SysMessagingItems.Recurrence();
            DateTime mTagValueDate = DateTime.MinValue;
            ushort mCurrentPos = 0;
            ulong longTempData = 0;
            double doubleTempData = 0;
            byte[] byTemp = null;
            // Assigned before the try block, so the out value is defined even if parsing throws on
            // the first read.
            p_PidTagInternetCodepage = m_oTaskItem.InternetCodepage;
            try
            {
                // A mailbox id missing from hshMailbox makes oMailbox null, and then nothing is
                // parsed. The method only needs the mailbox for its extended-property id mapping.
                EdbMailbox oMailbox = m_appVariables.hshMailbox[p_strMailboxId] as EdbMailbox;
                if (oMailbox != null)
                {
                    // Skips the 6 header bytes so the next read lands on the entry count.
                    ms.Position = ms.Position + 6;
                    // BinaryReader reads little-endian, so bytes 03 00 give a count of 3.
                    mPropCount = br.ReadUInt16();
                    // Stops when the declared count is used up or when fewer than 8 bytes remain
                    // for a whole entry. A count larger than the blob can hold therefore ends at
                    // the end of the data instead of reading past it.
                    while (mPropCount > 0 && (br.BaseStream.Length - br.BaseStream.Position) >= 8)
                    {
                        try
                        {
                            // For example, entry bytes 18 18 01 81 02 00 00 00 read as type
                            // 0x1818, id 0x8101 and value 2, and the switch below stores that as
                            // TaskStatus 2.
                            mTagType = br.ReadUInt16();//Type of the Tag
                            mTagName = br.ReadUInt16();//Property id of the Tag
                            mOffsetRecDataDir = br.ReadUInt32();//Offset of Data
                            // For these two types the third field holds the value itself rather
                            // than an offset, so no seek is needed.
                            if (mTagType == 0x1818 || mTagType == 0x0808)
                            {
                                // The 32-bit field is used directly as the value. A type that none
                                // of these branches matches refreshes no value variable, so its
                                // case in the switch sees what the previous entry left.
                                mTagValueInt = mOffsetRecDataDir;
                            }
                            else if (mTagType == 0x3838)
                            {
                                // Saves the position of the next entry, because the date is read
                                // out of line. The position is restored afterwards so entry
                                // parsing continues in order.
                                mCurrentPos = (ushort)br.BaseStream.Position;
                                mTagValueDate = DateTime.MinValue;
                                // The stored offset points one byte before the 8-byte FILETIME.
                                // For example, offset 0x40 reads bytes 0x41 to 0x48.
                                br.BaseStream.Position = mOffsetRecDataDir + 1;
                                // A date whose 8 bytes would run past the end of the blob stays
                                // DateTime.MinValue instead of throwing.
                                if ((br.BaseStream.Length - br.BaseStream.Position) >= 8)
                                {
                                    longTempData = br.ReadUInt64();
                                    try
                                    {
                                        // FromFileTime throws for negative or out-of-range ticks.
                                        // The empty catch keeps MinValue for such entries.
                                        mTagValueDate = DateTime.FromFileTime((long)longTempData);
                                    }
                                    catch 
                                    { }
                                }
                                br.BaseStream.Position = mCurrentPos;
                            }
                            else if (mTagType == 0xC8C8)
                            {
                                // The helper gets the whole array and the offset, not the reader,
                                // so it does not move the entry position.
                                m_appVariables.m_objHelper.ReadMultivaluedData_2013(p_btData,mOffsetRecDataDir,out mTagValueStr);
                            }
                            else if (mTagType == 0x4848)
                            {
                                // Strings are decoded with the item's current codepage. If a
                                // 0x3FDE entry comes later in the blob, strings read before it
                                // were decoded with the earlier codepage.
                                m_appVariables.m_objHelper.ReadRecord(p_btData, mOffsetRecDataDir, m_oTaskItem.InternetCodepage, out mTagValueStr);
                            }
                            else if (mTagType == 0x5050)
                            {
                                m_appVariables.m_objHelper.ReadRecord(p_btData, mOffsetRecDataDir, m_oTaskItem.InternetCodepage, out mTagValueStr);
                            }
                            else if (mTagType == 0x3030)
                            {
                                // Same out-of-line read as for dates: the double sits at offset +
                                // 1, and the entry position is restored afterwards.
                                mCurrentPos = (ushort)br.BaseStream.Position;
                                // Only the variable that matches the entry's type is refreshed.
                                // The other value variables keep values from earlier entries, so
                                // each case below must read the variable its type fills.
                                mTagValueInt = 0;
                                br.BaseStream.Position = mOffsetRecDataDir + 1;
                                // ReadDouble reads 8 little-endian bytes. No length test comes
                                // first here, so a blob too short for them throws, and the
                                // per-entry catch logs it.
                                doubleTempData = br.ReadDouble();
                                br.BaseStream.Position = mCurrentPos;
                            }

                            // Tag ids can be remapped through the mailbox's extended-property
                            // table. The key is the id as a decimal string, and the mapped string
                            // is parsed back as a decimal ushort. A failed conversion keeps the
                            // original id.
                            if (oMailbox.m_extendedPropertyNameMapping != null && oMailbox.m_extendedPropertyNameMapping.ContainsKey(mTagName.ToString()))
                            {
                                try
                                {
                                    String strTemp = oMailbox.m_extendedPropertyNameMapping[mTagName.ToString()] as String;
                                    if (!string.IsNullOrEmpty(strTemp))
                                    {
                                        // For example, a mapping from "32771" to "33025" turns id
                                        // 0x8003 into 0x8101, which the switch then treats as task
                                        // status.
                                        mTagName = Convert.ToUInt16(strTemp);
                                    }
                                } 
                                catch
                                { }
                            }
                            // Entries whose ids are not listed here are skipped but still counted.
                            switch (mTagName)
                            {
                                    #region Task

                                case 0x0037:    //PidTagSubject
                                    // The subject is decoded as UTF-8 whatever the item codepage
                                    // is.
                                    m_appVariables.m_objHelper.ReadRecord(p_btData, mOffsetRecDataDir, System.Text.Encoding.UTF8.CodePage, out mTagValueStr);
                                    m_oTaskItem.Subject = mTagValueStr;
                                    break;

                                case 0x0E1D:    //PidTagNormalizedSubject
                                    // The normalized subject is only a fallback. It is used only
                                    // when no subject has been set yet, while 0x0037 always
                                    // overwrites.
                                    if(!string.IsNullOrEmpty(m_oTaskItem.Subject))
                                    {
                                        break;
                                    }
                                    m_appVariables.m_objHelper.ReadRecord(p_btData, mOffsetRecDataDir, System.Text.Encoding.UTF8.CodePage, out mTagValueStr);
                                    m_oTaskItem.Subject = mTagValueStr;
                                    break;

                                // 0x0060 and 0x8104 both write StartDate. Whichever comes later in
                                // the blob wins.
                                case 0x0060:    //PidTagStartDate
                                    m_oTaskItem.StartDate = mTagValueDate;
                                    break;

                                case 0x0061:    //PidTagEndDate
                                    m_oTaskItem.EndDate = mTagValueDate;
                                    break;

                                // 0x0C1A, 0x0C1E and 0x0C1F take mTagValueStr as this entry's type
                                // left it.
                                case 0x0C1A:    //PidTagSenderName
                                    m_oTaskItem.SenderName = mTagValueStr;
                                    break;

                                case 0x0C1E:    //PidTagSenderAddressType
                                    m_oTaskItem.SenderEmailType = mTagValueStr;
                                    break;

                                case 0x0C1F:    //PidTagSenderEmailAddress
                                    m_oTaskItem.SenderEmailAddress = mTagValueStr;
                                    break;

                                // 0x3FF8 and 0x811F both write Owner. The later entry wins.
                                case 0x3FF8:    //PidTagCreatorName
                                    m_oTaskItem.Owner = mTagValueStr;
                                    break;

                                case 0x811F:    //PidLidTaskOwner
                                    m_oTaskItem.Owner = mTagValueStr;
                                    break;

                                case 0x4019:
                                    // The 32-bit value is cast to int. In an unchecked context,
                                    // 0xFFFFFFFF becomes -1.
                                    m_oTaskItem.Flags = (int)mTagValueInt;
                                    break;

                                case 0x8502:    //PidLidReminderTime
                                    m_oTaskItem.ReminderTime = mTagValueDate;
                                    // Any reminder time counts as a set reminder, even a MinValue
                                    // one from an unreadable date.
                                    m_oTaskItem.ReminderSet = true;
                                    break;

                                case 0x8501:    //PidLidReminderDelta
                                    m_oTaskItem.ReminderMinutesBeforeStart = (int)mTagValueInt;
                                    // A zero delta leaves ReminderSet as it was instead of
                                    // clearing it.
                                    if (m_oTaskItem.ReminderMinutesBeforeStart != 0)
                                    {
                                        m_oTaskItem.ReminderSet = true;
                                    }
                                    break;

                                case 0x8516:    //PidLidCommonStart
                                    m_oTaskItem.CommonStart = mTagValueDate;
                                    break;

                                case 0x8517:    //PidLidCommonEnd
                                    m_oTaskItem.CommonEnd = mTagValueDate;
                                    break;

                                case 0x8101:    //PidLidTaskStatus
                                    // Unlike 0x80C5 below, this compares the value with the Status
                                    // enum's own integer values.
                                    TaskStatus = (int)mTagValueInt;
                                    // Values outside the five known statuses leave Status
                                    // unchanged.
                                    switch (TaskStatus)
                                    {
                                        case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_NOTSTARTED:
                                            m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_NOTSTARTED;
                                            break;
                                        case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_INPROGRESS:
                                            m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_INPROGRESS;
                                            break;
                                        case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_COMPLETE:
                                            m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_COMPLETE;
                                            break;
                                        case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_WAITING:
                                            m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_WAITING;
                                            break;
                                        case (int)TORTEZA.SysMessagingItems.Status.ATTOL_TODO_DEFERRED:
                                            m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_DEFERRED;
                                            break;
                                    }
                                    break;

                                case 0x8102:    //PidLidPercentComplete
                                    // The stored fraction becomes a whole percent, truncated. For
                                    // example, 0.5 gives 50 and 0.339 gives 33. Unlike the column
                                    // readers, this one applies no 0 to 100 range check.
                                    m_oTaskItem.PercentComplete = (int)(doubleTempData * 100);
                                    break;

                                case 0x8103:    //PidLidTeamTask
                                    if (mTagValueInt == 1)
                                    {
                                        // Only exactly 1 counts as true. Zero, 2 or any other
                                        // value gives false. The 0x8108, 0x8126 and 0x811C cases
                                        // follow the same rule.
                                        m_oTaskItem.TeamTask = true;
                                    }
                                    else
                                    {
                                        m_oTaskItem.TeamTask = false;
                                    }
                                    break;

                                case 0x8104:    //PidLidTaskStartDate
                                    m_oTaskItem.StartDate = mTagValueDate;
                                    break;

                                case 0x8105:    //PidLidTaskDueDate
                                    m_oTaskItem.DueDate = mTagValueDate;
                                    break;

                                case 0x8108:    //PidLidTaskAccepted
                                    if (mTagValueInt == 1)
                                    {
                                        m_oTaskItem.TaskAccepted = true;
                                    }
                                    else
                                    {
                                        m_oTaskItem.TaskAccepted = false;
                                    }
                                    break;

                                case 0x810F:    //PidLidTaskDateCompleted
                                    m_oTaskItem.DateCompleted = mTagValueDate;
                                    break;
                                #endregion

                                case 0x0E06:    //PidTagMessageDeliveryTime
                                    // Fills the received time only when nothing has set it yet.
                                    // Because the blobs are parsed before the column loop, a
                                    // DateReceived column still overwrites it later.
                                    if (DateTime.MinValue == m_oTaskItem.ReceivedTime)
                                    {
                                        m_oTaskItem.ReceivedTime = mTagValueDate;
                                    }
                                    break;

                                case 0x0039:    //PidTagClientSubmitTime
                                    // Same rule as above: SentOn is filled only if still unset,
                                    // and a DateSent column parsed later takes precedence.
                                    if (DateTime.MinValue == m_oTaskItem.SentOn)
                                    {
                                        m_oTaskItem.SentOn = mTagValueDate;
                                    }
                                    break;

                                case 0x3FDE:    //PidTagInternetCodepage
                                    // Reported back to the caller so that later body decoding uses
                                    // the item's own codepage.
                                    p_PidTagInternetCodepage = (int)mTagValueInt;
                                    m_oTaskItem.InternetCodepage = p_PidTagInternetCodepage;
                                    break;


                                case 0x8002:
                                    // Categories take the entry's string as is, with no splitting.
                                    m_oTaskItem.Categories = mTagValueStr;
                                    break;

                                case 0x8110:    //PidLidTaskActualEffort
                                    // Both effort values are cast from the 32-bit entry value.
                                    m_oTaskItem.ActualWork = (int)mTagValueInt;
                                    break;

                                case 0x8111:    //PidLidTaskEstimatedEffort
                                    m_oTaskItem.TotalWork = (int)mTagValueInt;
                                    break;

                                case 0x8116:    //PidLidTaskRecurrence

                                    // byTemp is reset so that a null from ReadRecord is detected,
                                    // rather than reusing bytes from an earlier recurrence entry.
                                    byTemp = null;
                                    m_appVariables.m_objHelper.ReadRecord(p_btData, mOffsetRecDataDir, out byTemp);
                                    if (byTemp == null)
                                    {
                                        break;
                                    }
                                    // The raw recurrence bytes are kept as an uppercase hex string
                                    // without separators. For example, bytes 04 30 become "0430".
                                    m_oTaskItem.RecurrenceState = BitConverter.ToString(byTemp).Replace("-", "");
                                    break;

                                case 0x8126:    //PidLidTaskFRecurring
                                    if (mTagValueInt == 1)
                                    {
                                        m_oTaskItem.IsRecurring = true;
                                    }
                                    else
                                    {
                                        m_oTaskItem.IsRecurring = false;
                                    }
                                    break;

                                case 0x80C5:

                                    // Numeric values map 0 to 4 onto not started, in progress,
                                    // complete, waiting and deferred. Any other value leaves
                                    // Status unchanged.
                                    switch (mTagValueInt)
                                    {
                                        case 0:
                                            m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_NOTSTARTED;
                                            break;
                                        case 1:
                                            m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_INPROGRESS;
                                            break;
                                        case 2:
                                            m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_COMPLETE;
                                            break;
                                        case 3:
                                            m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_WAITING;
                                            break;
                                        case 4:
                                            m_oTaskItem.Status = TORTEZA.SysMessagingItems.Status.ATTOL_TODO_DEFERRED;
                                            break;
                                    }
                                    break;

                                case 0x811C:    //PidLidTaskComplete
                                    if (mTagValueInt == 1)
                                    {
                                        m_oTaskItem.Complete = true;
                                    }
                                    else
                                    {
                                        m_oTaskItem.Complete = false;
                                    }
                                    break;

                                case 0x8216:    //PidLidAppointmentRecur

                                    byTemp = null;
                                    m_appVariables.m_objHelper.ReadRecord(p_btData, mOffsetRecDataDir, out byTemp);
                                    if (byTemp == null)
                                    {
                                        break;
                                    }
                                    // This shares RecurrenceState with 0x8116, so whichever of the
                                    // two appears later in the blob wins.
                                    m_oTaskItem.RecurrenceState = BitConverter.ToString(byTemp).Replace("-", "");
                                    break;

                                case 0x8081:
                                    // Unlike 0x0039, this entry overwrites SentOn without checking
                                    // it first. It therefore wins over 0x0039 in either order,
                                    // unless its own date came out as MinValue. A later DateSent
                                    // column still overrides it.
                                    m_oTaskItem.SentOn = mTagValueDate;
                                    break;

                                case 0x8231:    //PidLidRecurrenceType
                                    objRecurrence.RecurreneType = mTagValueInt.ToString();
                                    // RecurrenceType receives the raw number, including values
                                    // outside 1 to 4.
                                    m_oTaskItem.RecurrenceType = (int)mTagValueInt;
                                    // 1 to 4 map to daily, weekly, monthly and yearly. Other
                                    // values set only the numeric type, not the pattern.
                                    switch (mTagValueInt)
                                    {
                                        case 1:
                                            objRecurrence.RecurrencePattern = TORTEZA.SysMessagingItems.RecType.rtDaily;
                                            break;
                                        case 2:
                                            objRecurrence.RecurrencePattern = TORTEZA.SysMessagingItems.RecType.rtWeekly;
                                            break;
                                        case 3:
                                            objRecurrence.RecurrencePattern = TORTEZA.SysMessagingItems.RecType.rtMonthly;
                                            break;
                                        case 4:
                                            objRecurrence.RecurrencePattern = TORTEZA.SysMessagingItems.RecType.rtYearly;
                                            break;
                                    }
                                    break;

                                case 0x8021:
                                    objRecurrence.RecurrenceStartDate = mTagValueDate;
                                    break;

                                case 0x8075:
                                    objRecurrence.RecurrenceEndDate = mTagValueDate;
                                    break;

                                case 0x8535:    //PidLidBilling
                                    // Billing, companies and mileage take the entry's string as
                                    // is.
                                    m_oTaskItem.BillingInformation = mTagValueStr;
                                    break;

                                case 0x8539:    //PidLidCompanies
                                    m_oTaskItem.Companies = mTagValueStr;
                                    break;

                                case 0x8534:    //PidLidMileage
                                    m_oTaskItem.Mileage = mTagValueStr;
                                    break;
                            }
                            // The count is decremented only after an entry has been handled in
                            // full. If an entry throws, its 8 header bytes are still consumed and
                            // the loop moves on.
                            mPropCount--;
                        }
                        catch (Exception ex)
                        {
                            // The "in loop" marker separates failures of single entries from
                            // whole-parse failures, which are logged below without it.
                            EdbEngine.ObjectHolder.m_objLogFile.Error("in loop");
                            EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                            EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return blnRet;
        }

        /// <summary>
        /// Sets the Datatable
        /// </summary>
        bool InitializeDatatable(ref DataTable p_dtabFolderItems)
        {
            // Returns true only if all ten columns were added.
            bool blnReturn = false;

            try
            {
                // Columns.Add with only a name creates a string column. A name already on the
                // table throws DuplicateNameException, which is caught below, so running this
                // twice on one table returns false.
                p_dtabFolderItems.Columns.Add("Id");
                p_dtabFolderItems.Columns.Add("Has Attachment");
                p_dtabFolderItems.Columns.Add("From");
                p_dtabFolderItems.Columns.Add("Subject");
                p_dtabFolderItems.Columns.Add("Date");
                p_dtabFolderItems.Columns.Add("Start Date");
                p_dtabFolderItems.Columns.Add("Due Date");
                p_dtabFolderItems.Columns.Add("Type");
                p_dtabFolderItems.Columns.Add("FolderID");
                p_dtabFolderItems.Columns.Add("Posted on");
                blnReturn = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return blnReturn;
        }

        /// <summary>
        /// Adds one summary row for this task. Empty start and due dates are left as DBNull rather
        /// than empty strings. "Posted on" is never filled here.
        /// </summary>
        bool SetDatatableValues(ref DataTable p_dtabFolderItems)
        {
            bool blnReturn = false;

            try
            {
                // NewRow follows the table's schema, so the table must already have the columns
                // InitializeDatatable adds. Setting a missing name throws and is logged.
                DataRow objRow = p_dtabFolderItems.NewRow();
                objRow["Id"] = strTaskId;
                objRow["From"] = strFrom;
                // The subject comes from the task item, so a reader must have created m_oTaskItem
                // before this runs. Otherwise the catch returns false.
                objRow["Subject"] = m_oTaskItem.Subject;
                objRow["Date"] = strSentDate;
                if (strStartDate != null && strStartDate != "")
                {
                    objRow["Start Date"] = strStartDate;
                }
                if (strDueDate != null && strDueDate != "")
                {
                    objRow["Due Date"] = strDueDate;
                }
                objRow["Type"] = strType;
                objRow["FolderID"] = strFolderId;
                // The flag is stored as the text "True" or "False".
                objRow["Has Attachment"] = boolHasAttachment.ToString();

                // The row is added only after every column was set, so a failure partway through
                // adds nothing.
                p_dtabFolderItems.Rows.Add(objRow);
                blnReturn = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return blnReturn;
        }

        /// <summary>
        /// Keeps one summary table per folder id in hshFidDatatableMap. The first task of a folder
        /// creates the table, and later tasks append rows. A null strFolderId throws in
        /// Hashtable.Contains and is logged, returning false.
        /// </summary>
        internal bool AddItemToGlobalHash()
        {
            bool blnReturn = false;

            DataTable dBig = null;
            try
            {
                if (m_appVariables.hshFidDatatableMap.Contains(strFolderId))
                {
                    #region Add to existing Datatable

                    dBig = (DataTable)m_appVariables.
                                        hshFidDatatableMap[strFolderId];

                    // The row goes straight into the table object held in the map, so it is
                    // present there as soon as SetDatatableValues returns.
                    blnReturn = SetDatatableValues(ref dBig);

                    if (blnReturn)
                    {
                        // The table is written back even though it is the same reference, so the
                        // map entry is set only after a row was added.
                        m_appVariables.hshFidDatatableMap[strFolderId] = dBig;
                    }
                    #endregion
                }
                else
                {
                    #region Add to new Datatable
                    dBig = new DataTable();
                                        
                    // A new table is stored only if both the columns and the first row were added,
                    // so a failed first row leaves no empty table in the map.
                    blnReturn = InitializeDatatable(ref dBig);
                    if (blnReturn)
                    {
                        blnReturn = SetDatatableValues(ref dBig);
                    }

                    if (blnReturn)
                    {
                        m_appVariables.hshFidDatatableMap[strFolderId] = dBig;
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return blnReturn;
        }

        /// <summary>
        /// Method to set the Task object from a view table row.
        /// </summary>
        internal bool SetPropertiesFromViewTable(ViewTableTaskProperties p_Row)
        {
            bool blnReturn = false;
            // No try surrounds this line. On an instance where no reader has run yet, m_oTaskItem
            // is null and this line throws to the caller.
            m_oTaskItem.Subject = p_Row.Subject;

            return blnReturn;
        }
        #endregion

        #endregion
    }
}
