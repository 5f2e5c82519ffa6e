using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using TORTEZA;
using System.Data;

namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// This class is a wrapper for the Journal class.
    /// This will be used by the EDB recovery tool to 
    /// extract and store journal properties from a EDB mailbox database.
    /// </summary>
    public class EdbJounal
    {
        #region EdbJournalClassMember

        EdbEngine.ApplicationVariables m_appVariables;
        /// <summary>
        /// Private member variable of Journal class type
        /// This data source for Item returned to UI
        /// </summary>
        public TORTEZA.SysMessagingItems.JournalItem m_oJournal;

        /// <summary>
        /// This keeps the reference to the EdbMessageOffset instance
        /// This will be used by the Engine class to extract mapi properties of messages from database
        /// </summary>
        internal EdbEngine.EdbMessageOffset m_edbMessageOffset;

        /// <summary>
        /// This keeps the EntryId of the message
        /// In this EDB Message, as Folder does not hold any reference to messages stored in a folder.
        /// Hence folder just references the root of the message to read from database we match various 
        /// root reference in a table to find the actual message.
        /// This enables us to combine attachment information to message information as attachments to 
        /// and message are just table rows with individual ids. They reference a message using "MessageId" column
        /// so we search a attachment table to find attachments of a given message using message id.
        /// ID of a row (containing message properties) is kept in this member variable.
        /// This ID will be combined with attachment table id to compose a message with attachment
        /// </summary>
        internal string m_messageID;

        /// <summary>
        /// During each message table read, row containing message properties 
        /// act as relam for individual attachment objects therefore it is requires to extract 
        /// all the attachment placed in its vicinity that is in attachment offset curve
        /// passed from the attachment table in form of AttachmentOffset object.
        /// This keeps the list of the attachments ids and their content offset so that once we look
        /// thru the attahcment tables it becomes easy to extract data corresponding to it.
        /// This holds list of an attachment ids that is all attachemnt ids corresponding to this
        /// message item id
        /// AttachOffsetList is a composision of AttachmentOffset DS
        /// </summary>
        internal ArrayList m_attachOffsetList;

        /// <summary>
        /// This static member variable keeps hashing or storage of journals having a particular root/assecnder folder id
        /// since journals are stored in multiple folders respective to the client it was logged with.
        /// each key will have an arraylist of journal of esch table present in database
        /// vertical will hold a list of active table and horizontal will hold items of each tables.
        /// That is each key holds an array list of Journal
        /// This facilitate in organizing root folders and reading its child folder and messages
        /// </summary>
        internal static Hashtable m_hshJournalMap = new Hashtable();

        #endregion

        #region EdbJournalInstanceMember
        
        /// <summary>
        /// This member variable keeps the duration of a journal
        /// </summary>
        private int m_iDuration;

        /// <summary>
        /// This member variable keeps the importance of a journal.
        /// </summary>
        private int m_iImportance;

        /// <summary>
        /// This member variable holds the mail box id of a body container.

        /// PidTagMailboxPartitionNumber Property
        /// Achieves multiple mailbox change number spaces in a single database or partition.

        /// Data type: PT_LONG, int, 32-bit signed integer

        /// Area: Message Object

        /// Identifier: 0x6634

        /// 
        /// </summary>
        private string m_mailBoxID;

        /// <summary>
        /// This member variable keeps the folder id of the message.
        /// This folder id i.e. root message id will be used to search a 
        /// journal and to map that journal to its respective folder.(in EDB journals are not stored under any folder)
        /// Hence root message id will be used to identify that this journal was sent under which parent folder.
        /// So we match parent id to parent journal id forming a nesting.
        /// e.g. vertical direction will be Folder A->Folder B->Folder C etc..
        /// However, Message under Folder A will just be recorded in terms of EntryID.
        /// An entry id is a full reference of an message item, it holds many info like after store id before folder id
        /// entry id resides in PR_ENTRYID 0xFE10 in all folders and messages.
        /// Journal items however, do contains folder ids.
        /// </summary>
        private string m_strFolderId;

        /// <summary>
        /// This member variable keeps the journal id of the message.
        /// Along with this root journal id i.e. folder id of the message is also kept
        /// This folder id i.e. root message id will be used to search a 
        /// journal and to map that journal to its respective folder.(in EDB journals are not stored under any folder)
        /// Hence root message id will be used to identify that this journal was sent under which parent folder.
        /// So we match parent id to parent journal id forming a nesting.
        /// e.g. vertical direction will be Folder A->Folder B->Folder C etc..
        /// </summary>
        private string m_strJournalId;

        /// <summary>
        /// This keeps the from  of the message.
        /// </summary>
        private string m_strFrom;

        /// <summary>
        /// This keeps the subject of the message.
        /// </summary>
        private string m_strSubject;

        /// <summary>
        /// This keeps the size of the message.
        /// </summary>
        private string m_strMessageSize;

        /// <summary>
        /// This keeps the boolean value of that represents the attachment status of the message
        /// </summary>
        private bool m_boolHasAttachment;

        /// <summary>
        /// This keeps the start time of the message.
        /// </summary>
        private DateTime m_StartTime;

        /// <summary>
        /// This keeps the end date of the messgae.
        /// </summary>
        private string m_strEndDate;

        /// <summary>
        /// This keeps a message type the message.
        /// </summary>
        private string m_strType;

        /// <summary>
        /// This member keepst the body of the message
        /// </summary>
        private string m_strBody;

        /// <summary>
        /// This member keeps the rtf body of the message
        /// </summary>
        private string m_strRTFBody;

        private EdbRecipient[] m_objTo;

        private EdbRecipient[] m_objCC;

        private EdbRecipient[] m_objBCC;

        private string m_strEntryType;

        private string m_strCompanies;

        private string m_strCategories;

        public EdbAttachment[] objJrnlAttachment;
        #endregion

        #region EdbJournalInstanceProperties

        /// <summary>
        /// Property for the member variable duration
        /// Read and write accessible
        /// </summary>
        public int Duration
        {

            get
            {
                return m_iDuration;
            }
            internal set
            {
                m_iDuration = value;
            }
        }

        /// <summary>
        /// Property for the member variable importance.
        /// Read and wirte accessible
        /// </summary>
        public int Importance
        {
            get
            {
                return m_iImportance;
            }
            set
            {
                m_iImportance = value;
            }
        }

        /// <summary>
        /// Property for the member variable mailBoxID.
        /// Read only accessible
        /// </summary>
        public string strMailBoxID
        {
            get
            {
                return m_mailBoxID;
            }
            internal set
            {
                m_mailBoxID = value;
            }
        }

        /// <summary>
        /// Property for the member variable folderid.
        /// Read only accessible
        /// </summary>
        public string strFolderId
        {
            get
            {
                return m_strFolderId;
            }
            internal set
            {
                m_strFolderId = value;
            }
        }

        /// <summary>
        /// Property for the member variable journalid
        /// Read only accessible
        /// </summary>
        public string strJournalId
        {
            get
            {
                return m_strJournalId;
            }
            internal set
            {
                m_strJournalId = value;
            }
        }

        /// <summary>
        /// Property for the member variable from
        /// Read and write accessible
        /// </summary>
        public string strFrom
        {
            get
            {
                return m_strFrom;
            }
            internal set
            {
                m_strFrom = value;
            }
        }

        /// <summary>
        /// Property for the member variable subject
        /// Read only accessible
        /// </summary>
        public string strSubject
        {
            get
            {
                return m_strSubject;
            }
            internal set
            {
                m_strSubject = value;
            }
        }

        /// <summary>
        /// Property for the member variable messageSize.
        /// Read and wirte accessible
        /// </summary>
        public string strMessageSize
        {
            get
            {
                return m_strMessageSize;
            }
            internal set
            {
                m_strMessageSize = value;
            }
        }

        /// <summary>
        /// Property for the atachment status of the meassage.
        /// Read only access
        /// </summary>
        public bool boolHasAttachment
        {
            get
            {
                return m_boolHasAttachment;
            }
            internal set
            {
                m_boolHasAttachment = value;
            }
        }

        /// <summary>
        /// Property for the messaege star time.
        /// Read only accesss
        /// </summary>
        public DateTime StartTime
        {
            get
            {
                return m_StartTime;
            }
            internal set
            {
                m_StartTime = value;
            }
        }

        /// <summary>
        /// Property for the message end time.
        /// Read only access
        /// </summary>
        public string strEndDate
        {
            get
            {
                return m_strEndDate;
            }
            internal set
            {
                m_strEndDate = value;
            }
        }

        /// <summary>
        /// Property for the message type.
        /// Read only accessible.
        /// </summary>
        public string strType
        {
            get
            {
                return m_strType;
            }
            internal set
            {
                m_strType = value;
            }
        }

        /// <summary>
        /// Property for the member variable body
        /// Read and write accessible
        /// </summary>
        public string strBody
        {
            get
            {
                return m_strBody;
            }
            internal set
            {
                m_strBody = value;
            }
        }

        /// <summary>
        /// Property for the rtf body of the message.
        /// Read and write accessible.
        /// </summary>
        public string strRTFBody
        {
            get
            {
                return m_strRTFBody;
            }
            internal set
            {
                m_strRTFBody = value;
            }
        }

        /// <summary>
        /// Property for the TO recipients of the messgae. 
        /// </summary>
        public EdbRecipient[] To
        {
            get
            {
                return m_objTo;
            }
            internal set
            {
                m_objTo = value;
            }
        }

        /// <summary>
        /// Property for the CC recipients of the mesage.
        /// </summary>
        public EdbRecipient[] CC
        {
            get
            {
                return m_objCC;
            }
            internal set
            {
                m_objCC = value;
            }
        }

        /// <summary>
        /// Property for the BCC recipients of the message
        /// </summary>
        public EdbRecipient[] BCC
        {
            get
            {
                return m_objBCC;
            }
            internal set
            {
                m_objBCC = value;
            }
        }

        public string EntryType
        {
            get
            {
                return m_strEntryType;
            }
            internal set
            {
                m_strEntryType = value;
            }
        }

        public string Companies
        {
            get
            {
                return m_strCompanies;
            }
            internal set
            {
                m_strCompanies = value;
            }
        }

        public string Categories
        {
            get
            {
                return m_strCategories;
            }
            internal set
            {
                m_strCategories = value;
            }
        }
        #endregion


        #region EdbMessageConstructor
        /// <summary>
        /// Constructor to set the message properties like from, to cc, bcc, etc.
        /// Instance variables
        /// </summary>
        internal EdbJounal(EdbEngine.ApplicationVariables p_appVariables)
        {
            m_appVariables = p_appVariables;
            // Importance starts at 1, the lowest value the +1 mapping can produce.
            Importance = 1;
        }

        /// <summary>
        /// This method hold the table fields of mapi properties and its corresponding values 
        /// and set the values to their respective columns in the journal class.
        /// </summary>
        internal bool SetMessageTableFields(ref Dictionary<string, ArrayList> p_dictColVal, ref string p_strTableName)
        {
            bool boolIsSet = false;
            try
            {
                m_oJournal = new TORTEZA.SysMessagingItems.JournalItem();
                m_oJournal.m_objIPMClassType = TORTEZA.SysMessagingItems.IPMClassType.Journal;
                foreach (string strColName in p_dictColVal.Keys)
                {
                    ArrayList objColVals = p_dictColVal[strColName];
                    try
                    {
                        if (objColVals != null)
                        {
                            if (objColVals[0] != null)
                            {
                                switch (strColName)
                                {
                                    case "L26":
                                        //PidTagImportance Property
                                        //Specifies the importance level that a user places on a message
                                        //0 low importance
                                        //1 Normal Importance
                                        //2 High Importance
                                        try
                                        {
                                       
                                            // The stored importance runs from 0 to 2, as the
                                            // comment above lists. Adding 1 maps it to the range 1
                                            // to 3 used by the journal item, where 1 is the
                                            // default set in the constructor.
                                            m_oJournal.Importance = int.Parse(objColVals[0].ToString());
                                            m_oJournal.Importance += 1;
                                        }
                                        catch (Exception oexException)
                                        {
                                            
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oexException.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oexException.StackTrace);
                                        }
                                        break;

                                    case "L8298":
                                        try
                                        {
                                            // Several columns can carry a duration, depending on
                                            // the database layout. They are read in dictionary
                                            // order, and the last one that parses wins. A value
                                            // that does not parse is ignored and leaves any
                                            // earlier duration in place.
                                            string strDuration = Convert.ToString(objColVals[0]);
                                            m_oJournal.Duration = int.Parse(strDuration);
                                        }
                                        catch (Exception oEx)
                                        {
                                            
                                            
                                        }
                                        break;

                                    case "L8227":
                                        try
                                        {
                                            string strDuration = Convert.ToString(objColVals[0]);
                                            m_oJournal.Duration = int.Parse(strDuration);
                                        }
                                        catch (Exception oEx)
                                        {
                                            
                                            
                                        }
                                        break;

                                    case "L8331":
                                        try
                                        {
                                            string strDuration = Convert.ToString(objColVals[0]);
                                            m_oJournal.Duration = int.Parse(strDuration);
                                        }
                                        catch (Exception oEx)
                                        {
                                            
                                            
                                        }
                                        break;

                                    case "L8346":
                                        try
                                        {
                                            string strDuration = Convert.ToString(objColVals[0]);
                                            m_oJournal.Duration = int.Parse(strDuration);
                                        }
                                        catch (Exception oEx)
                                        {
                                            
                                            
                                        }
                                        break;

                                    case "L8236":
                                        try
                                        {
                                            string strDuration = Convert.ToString(objColVals[0]);
                                            m_oJournal.Duration = int.Parse(strDuration);
                                        }
                                        catch (Exception oEx)
                                        {
                                            
                                            
                                        }
                                        break;

                                    case "L8238":
                                        try
                                        {
                                            string strDuration = Convert.ToString(objColVals[0]);
                                            m_oJournal.Duration = int.Parse(strDuration);
                                        }
                                        catch (Exception oEx)
                                        {
                                            
                                            
                                        }
                                        break;


                                    case "L8239":
                                        try
                                        {
                                            string strDuration = Convert.ToString(objColVals[0]);
                                            m_oJournal.Duration = int.Parse(strDuration);
                                        }
                                        catch (Exception oEx)
                                        {
                                            
                                            
                                        }
                                        break;

                                    case "L823b":
                                        try
                                        {
                                            string strDuration = Convert.ToString(objColVals[0]);
                                            m_oJournal.Duration = int.Parse(strDuration);
                                        }
                                        catch (Exception oEx)
                                        {
                                            
                                            
                                        }
                                        break;

                                    case "S42":
                                        //PidTagSenderEmailAddress Property
                                        //Transmittable string data type
                                        //variable size portion
                                        //Specifies the electronic mail address of the user who created the message or attachment. 
                                        //If the property has never been set, a string of the type UNICODE, one character long that contains the ending null character is returned.
                                        //socumented by Microsoft in MSDN:- 19/6-2012
                                        //http://msdn.microsoft.com/en-us/library/ee237403(v=exchg.80).aspx
                                        m_oJournal.SenderEmailAddress = objColVals[0].ToString();
                                        break;

                                    case "Se1d":
                                        //PidTagNormalizedSubject Property
                                        //Transmittable string data type
                                        //Variable size portion of the property value
                                        //Defines The prefixless subject of the message.
                                        //Documented by Microsft in MSDN : 20/6-2012 for SubjectNormaized property
                                        //http://msdn.microsoft.com/en-us/library/ee201844(v=exchg.80).aspx
                                        m_oJournal.Subject = objColVals[0].ToString();
                                        break;
                                    case "S70":
                                        //PidTagConversationTopic Property
                                        //Defines The original message subject without the prefix and the subject without the message "reply" or "forward" prefix.
                                        //Data Type is String
                                        //Read Only Property
                                        //Implemented by Exchange 2003, Exchange 2007, and Exchange 2010
                                        //http://msdn.microsoft.com/en-us/library/ee201259(v=exchg.80).aspx
                                        m_oJournal.Subject = objColVals[0].ToString();
                                        break;

                                    case "Q6748":
                                        //PR_PARENT_ENTRYID (PidTagParentEntryId). 
                                        //The PR_RECORD_KEY (PidTagRecordKey) property of the folder to which the message belongs.
                                        strFolderId = objColVals[0].ToString();
                                        break;

                                    case "N67b0":
                                        strJournalId = objColVals[0].ToString();
                                        break;

                                    case "N67b3":
                                        ArrayList objAttachmentTag = null;
                                        string[] strArrAttachmentIds = null;
                                        TORTEZA.SysMessagingItems.Attachment objAttachment = null;
                                        try
                                        {
                                            //Get the attachment id of the message
                                            objAttachmentTag = p_dictColVal["N67b3"];
                                            if (objAttachmentTag[0] != null)
                                            {
                                                string strAttachmentId = objAttachmentTag[0].ToString();
                                                strArrAttachmentIds = null;
                                                if (EdbAttachment.GetAttachmentIds(strAttachmentId, out strArrAttachmentIds))
                                                {
                                                    if (strArrAttachmentIds != null)
                                                    {
                                                        //Set the attachment property for the message
                                                        m_oJournal.Attachments = new ArrayList();

                                                        //Initialize the attachment Offset array to hold attachment offset for the message
                                                        m_attachOffsetList = new ArrayList();

                                                        for (int iArrAttachCounter = 0; iArrAttachCounter < strArrAttachmentIds.Length; iArrAttachCounter++)
                                                        {
                                                            objAttachment = null;

                                                            //Retrive the attachment properties from the attachment table
                                                            EdbAttachment.GetAttachment(strArrAttachmentIds[iArrAttachCounter], false, p_strTableName, out objAttachment,m_appVariables);

                                                            if (objAttachment != null)
                                                            {
                                                                //Function to check blank attachment
                                                                bool boolCheckAttach = false;
                                                                // Empty placeholder rows are filtered here so that
                                                                // they do not appear as nameless zero-byte
                                                                // attachments.
                                                                if ((objAttachment.AsArray == null) && String.IsNullOrEmpty(objAttachment.FileName) && String.IsNullOrEmpty(objAttachment.Extension) && objAttachment.FileSize == 0 && !objAttachment.IsEmbeded)
                                                                {
                                                                    boolCheckAttach = true;
                                                                }
                                                                if (!boolCheckAttach)
                                                                {
                                                                    objAttachment.Attachment_ID = new TORTEZA.SysMessagingItems.AttachmentID("", "", "", "", strArrAttachmentIds[iArrAttachCounter]);
                                                                    ((TORTEZA.SysMessagingItems.GenericMessageItem)m_oJournal).Attachments.Add(objAttachment);

                                                                    //Set the attachment offset for the Message
                                                                    EdbEngine.AttachmentOffset objAttachOffset = new EdbEngine.AttachmentOffset(p_strTableName, strArrAttachmentIds[iArrAttachCounter], m_messageID, objAttachment.FileName);
                                                                    // Each offset pairs the attachment id with this
                                                                    // row's message id and table. That pairing lets the
                                                                    // attachment data be located later.
                                                                    m_attachOffsetList.Add(objAttachOffset);
                                                                }
                                                            }
                                                            else
                                                                EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment object null");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception oException)
                                        {
                                            
                                        }
                                        break;

                                    case "S829e":
                                        // Which column holds the entry type depends on the
                                        // database page size. The same column name can mean
                                        // something else in a database with a different page size,
                                        // so it is accepted only for the page size it belongs to.
                                        if (m_appVariables.m_intPageSize == 4096)
                                        {
                                            //This is an entry type property that is id of the entry under of journal under journal folders matching with corresponding table.
                                            EntryType = objColVals[0].ToString();
                                            m_oJournal.EntryID = objColVals[0].ToString();
                                        }
                                        break;

                                    case "S829f":
                                        if (m_appVariables.m_intPageSize == 4096)
                                        {
                                            //This is an entry type property that is id of the entry under of journal under journal folders matching with corresponding table.
                                            EntryType = objColVals[0].ToString();
                                            m_oJournal.EntryID = objColVals[0].ToString();
                                        }
                                        break;
                                    case "S801a":
                                        if (m_appVariables.m_intPageSize == 8192)
                                        {
                                            //This is an entry type property that is id of the entry under of journal under journal folders matching with corresponding table.
                                            EntryType = objColVals[0].ToString();
                                            m_oJournal.EntryID = objColVals[0].ToString();
                               
                                        }
                                        break;
                                    case "S8231":
                                        if (m_appVariables.m_intPageSize == 8192)
                                        {
                                            //This is an entry type property that is id of the entry under of journal under journal folders matching with corresponding table.
                                            EntryType = objColVals[0].ToString();
                                            m_oJournal.EntryID = objColVals[0].ToString();
                                        }
                                        break;

                                    case "S8036":
                                        if (m_appVariables.m_intPageSize == 8192)
                                        {
                                            //This is an entry type property that is id of the entry under of journal under journal folders matching with corresponding table.
                                            EntryType = objColVals[0].ToString();
                                            m_oJournal.EntryID = objColVals[0].ToString();
                                        }
                                        break;

                                    case "S8236":
                                        if (m_appVariables.m_intPageSize == 8192)
                                        {
                                            //This is an entry type property that is id of the entry under of journal under journal folders matching with corresponding table.
                                            EntryType = objColVals[0].ToString();
                                            m_oJournal.EntryID = objColVals[0].ToString();
                                        }
                                        break;

                                    case "S832b":
                                        //This is an entry type property that is id of the entry under of journal under journal folders matching with corresponding table.
                                            EntryType = objColVals[0].ToString();
                                            m_oJournal.EntryID = objColVals[0].ToString();
                               
                                        break;

                                    case "S8221":
                                        //This is an entry type property that is id of the entry under of journal under journal folders matching with corresponding table.
                                            EntryType = objColVals[0].ToString();
                                            m_oJournal.EntryID = objColVals[0].ToString();
                              
                                        break;

                                    case "S8341":
                                        //This is an entry type property that is id of the entry under of journal under journal folders matching with corresponding table.
                                            EntryType = objColVals[0].ToString();
                                            m_oJournal.EntryID = objColVals[0].ToString();
                               
                                        break;

                                        case "S8340":
                                        //This is an entry type property that is id of the entry under of journal under journal folders matching with corresponding table.
                                            EntryType = objColVals[0].ToString();
                                            m_oJournal.EntryID = objColVals[0].ToString();
                               
                                        break;

                                    case "S832f":
                                        //This is an entry type property that is id of the entry under of journal under journal folders matching with corresponding table.
                                            EntryType = objColVals[0].ToString();
                                            m_oJournal.EntryID = objColVals[0].ToString();
                               
                                        break;

                                    case "S8330":
                                        //This is an entry type property that is id of the entry under of journal under journal folders matching with corresponding table.
                                            EntryType = objColVals[0].ToString();
                                            m_oJournal.EntryID = objColVals[0].ToString();
                              
                                        break;

                                    case "S8232":
                                        //This is an entry type property that is id of the entry under of journal under journal folders matching with corresponding table.
                                            EntryType = objColVals[0].ToString();
                                            m_oJournal.EntryID = objColVals[0].ToString();
                               
                                        break;

                                    case "S8233":
                                        //This is an entry type property that is id of the entry under of journal under journal folders matching with corresponding table.
                                            EntryType = objColVals[0].ToString();
                                            m_oJournal.EntryID = objColVals[0].ToString();
                                        break;

                                    case "MS813a":
                                        m_oJournal.Companies = objColVals[0].ToString();
                                        break;
                                    case "MS8028":
                                        if (m_appVariables.m_intPageSize == 8192)
                                        {
                                            m_oJournal.Companies = objColVals[0].ToString();
                                        }
                                        break;
                                    case "MS800c":
                                        if (m_appVariables.m_intPageSize == 8192)
                                        {
                                            m_oJournal.Companies = objColVals[0].ToString();
                                        }
                                        break;

                                    case "MS8008":
                                        {
                                            if (m_appVariables.m_intPageSize == 8192)
                                            {
                                                Categories = objColVals[0].ToString();
                                            }
        
                                            // Categories is used as a scratch field and reset to
                                            // null after each use. With a page size other than
                                            // 8192 it is still null here, so the helper receives
                                            // null, which is passed to UTF8.GetBytes before the
                                            // try block.
                                            Categories = GetCommaSeperated(Categories);
                                            m_oJournal.Categories = Categories;
                                            Categories = null;
                                        }
                                        break;

                                    case "MS8025":
                                        {
                                            if (m_appVariables.m_intPageSize == 8192)
                                            {
                                                Categories = objColVals[0].ToString();
                                            }
                               
                                            Categories = GetCommaSeperated(Categories);
                                            m_oJournal.Categories = Categories;
                                            Categories = null;
                                        }
                                        break;

                                    case "MS80db":
                                        {
                                            Categories = objColVals[0].ToString();
                                            Categories = GetCommaSeperated(Categories);
                                            m_oJournal.Categories = Categories;
                                            Categories = null;
                                        }
                                        break;

                                    case "Be1b":
                                        //PidTagHasAttachments Property
                                        //http://msdn.microsoft.com/en-us/library/ee203106(v=exchg.80).aspx 
                                        if(objColVals[0].ToString().ToLower() == "true")
                                            boolHasAttachment = true;
                                        else
                                            boolHasAttachment = false;
                                        break;

                                    case "N1013":
                                        {
                                            //PR_HTML (PidTagHtml). 
                                            //The body of the message.
                                            string strTemp = null;
                                            byte[] btHtmlBody = null;
                                            ASCIIEncoding oAsciiEncoding = null;
                                            try
                                            {
                                                // The value comes either as raw bytes or as a hex
                                                // string, depending on how the column was read. Both
                                                // forms are turned into bytes before decoding.
                                                if (objColVals[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                                    btHtmlBody = (byte[])objColVals[0];
                                                else
                                                {
                                                    strTemp = objColVals[0].ToString();
                                                    btHtmlBody = m_appVariables.m_objHelper.HexStringToByteArray(strTemp);
                                                }
                                                oAsciiEncoding = new ASCIIEncoding();
                                                if(btHtmlBody!=null)
                                                    strBody = oAsciiEncoding.GetString(btHtmlBody);

                                                m_oJournal.HTMLBody = strBody;
                                                m_oJournal.BodyFormat = 2;
                                            }
                                            catch (Exception oexception)
                                            {
                                                EdbEngine.ObjectHolder.m_objLogFile.Info(oexception.Message);
                                                EdbEngine.ObjectHolder.m_objLogFile.Info(oexception.StackTrace);
                                            }
                                            finally
                                            {
                                                strTemp = null;
                                                btHtmlBody = null;
                                                oAsciiEncoding = null;
                                            }
                                        }
                                        break;

                                    case "S1000":
                                        ////PidTagBody Property
                                        //Variable length portion of the propert value
                                        //the body of the message
                                        //http://msdn.microsoft.com/en-us/library/ee203013(v=exchg.80).aspx 
                                        if (objColVals[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                        {
                                            byte[] strTemp = (byte[])objColVals[0];
                                            if (strTemp != null)
                                            {
                                                strBody = Encoding.ASCII.GetString(strTemp);
                                            }
                                        }
                                        else
                                        {
                                            strBody = objColVals[0].ToString();
                                        } 

                                        m_oJournal.HTMLBody = strBody;
                                        m_oJournal.BodyFormat = 2;
                                        break;

                                    case "T8199":
                                        //PidTagMessageDeliveryTime Property
                                        //http://msdn.microsoft.com/en-us/library/ee202471(v=exchg.80).aspx
                                        try
                                        {
                                            // Each start-time column is accepted only for its own
                                            // page size. The ungated T8225 is applied whenever it
                                            // is present, so the result depends on dictionary
                                            // order.
                                            if (m_appVariables.m_intPageSize == 4096)
                                            {
                                                long lngVal = Convert.ToInt64(objColVals[0].ToString());
                                                // FromFileTime takes 100-nanosecond ticks since 1601
                                                // UTC and returns local time. Values outside the
                                                // DateTime range throw, and the exception is logged
                                                // while the earlier start is kept.
                                                m_oJournal.Start = DateTime.FromFileTime(lngVal);
                                            }
                                        }
                                        catch(Exception oEx)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.StackTrace);
                                        }
                                        break;

                                    case "T81be":
                                        //PidTagMessageSubmissionTime Property
                                        //The originating client send tattempt time of the logical message
                                        //http://msdn.microsoft.com/en-us/library/ee201598(v=exchg.80).aspx
                                        try
                                        {
                                            if (m_appVariables.m_intPageSize == 8192)
                                            {
                                                long lngVal = Convert.ToInt64(objColVals[0].ToString());
                                                m_oJournal.Start = DateTime.FromFileTime(lngVal);
                                            }
                                        }
                                        catch (Exception oEx)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.StackTrace);
                                        }
                                        break;

                                    case "T81cd":
                                        //PidTagSentRepresentingSearchKey Property
                                        //http://msdn.microsoft.com/en-us/library/ee202604(v=exchg.80).aspx
                                        try
                                        {
                                            if (m_appVariables.m_intPageSize == 8192)
                                            {
                                                long lngVal = Convert.ToInt64(objColVals[0].ToString());
                                                m_oJournal.Start = DateTime.FromFileTime(lngVal);
                                            }
                                        }
                                        catch (Exception oEx)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.StackTrace);
                                        }
                                        break;

                                    case "T8144":
                                        //PidTagClientSubmitTime Property
                                        //http://msdn.microsoft.com/en-us/library/ee201746(v=exchg.80).aspx
                                        try
                                        {
                                            if (m_appVariables.m_intPageSize == 32768)
                                            {
                                                long lngVal = Convert.ToInt64(objColVals[0].ToString());
                                                m_oJournal.Start = DateTime.FromFileTime(lngVal);
                                            }
                                        }
                                        catch (Exception oEx)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.StackTrace);
                                        }
                                        break;

                                    case "T8225":
                                        //PidTagStartDate Property
                                        ////http://msdn.microsoft.com/en-us/library/ee180635(v=exchg.80).aspx
                                        try
                                        {
                                            long lngVal = Convert.ToInt64(objColVals[0].ToString());
                                            m_oJournal.Start = DateTime.FromFileTime(lngVal);
                                        }
                                        catch (Exception oEx)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.StackTrace);
                                        }
                                        break;

                                    case "T8226":
                                        //PidTagEndDate Property
                                        //http://msdn.microsoft.com/en-us/library/ee172414(v=exchg.80).aspx
                                        try
                                        {
                                            long lngVal = Convert.ToInt64(objColVals[0].ToString());
                                            m_oJournal.End = DateTime.FromFileTime(lngVal);
                                        }
                                        catch (Exception oEx)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.StackTrace);
                                        }
                                        break;

                                    case "S1a":
                                        //PidTagMessageClass Property
                                        //http://msdn.microsoft.com/en-us/library/ee160333(v=exchg.80).aspx
                                        strType = objColVals[0].ToString();
                                        m_oJournal.MessageClass = objColVals[0].ToString();
                                        break;

                                    case "N67b4":
                                        //PidTagMessageRecipients Property
                                        //http://msdn.microsoft.com/en-us/library/ee142236(v=exchg.80).aspx
                                        try
                                        {
                                            string objToRec = null;
                                            string objCcRec = null;
                                            string objBccRec = null;
                                            string strRecipientIDS = objColVals[0].ToString();

                                            // Recipient lists that start with "0000", and empty
                                            // lists, are skipped without looking up any rows.
                                            if (!strRecipientIDS.StartsWith("0000") && strRecipientIDS != "")
                                            {
                                                EdbRecipient.GetRecepients(strRecipientIDS, ref objToRec, ref objCcRec, ref objBccRec,m_appVariables);

                                                m_oJournal.To = objToRec;
                                                m_oJournal.CC = objCcRec;
                                                m_oJournal.BCC = objBccRec;

                                                strRecipientIDS = null;
                                                objToRec = null;
                                                objCcRec = null;
                                                objBccRec = null;
                                            }
                                        }
                                        catch (Exception oEx)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.StackTrace);
                                        }
                                        break;

                                }
                                if (EntryType == null)
                                {
                                    EntryType = "Phone Call";
                                }
                            }
                        }
                    }
                    catch (Exception oEx)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(oEx.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(oEx.StackTrace);
                    }
                    
                }
                //Function to merge plain text,rtf,and html formats of a journal
                {
                    {
                        {
                            // The compressed RTF body is used only as a fallback when neither the
                            // HTML nor the plain body produced text.
                            if (strBody == null || strBody == "")
                            {
                                ArrayList objBinaryData = null;
                                if (p_dictColVal.ContainsKey("N1009"))
                                {
                                    // Data type is Binary
                                    //Mask value :N1009
                                    //Indentifier:0x1009:0x0102
                                    // Tag Value: 0x10090102
                                    //PR_RTF_COMPRESSED (PidTagRtfCompressed). 
                                    //Rich text format (RTF) data that contains the body of a message.
                                    //http://msdn.microsoft.com/en-us/library/ee159766(v=exchg.80).aspx
                                    objBinaryData = p_dictColVal["N1009"];
                                    if (objBinaryData[0] != null)
                                    {
                                        try
                                        {
                                            byte[] btBinaryData = null;
                                            if (objBinaryData[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                                btBinaryData = (byte[])objBinaryData[0];
                                            else
                                                btBinaryData = m_appVariables.m_objHelper.HexStringToByteArray(objBinaryData[0].ToString());

                                            if (btBinaryData != null)
                                            {
                                                String strCutcompBody;
                                                // The format moves to 3 only when decompression
                                                // succeeds. On failure the body stays empty and the
                                                // earlier format is kept.
                                                if (m_appVariables.m_objHelper.LzfuDecoderVersion2(btBinaryData, out strCutcompBody))
                                                {

                                                    strRTFBody = strCutcompBody;
                                                    //This will be the RTF body that is PidTagRtfCompressed
                                                    m_oJournal.RTFBody = strRTFBody;
                                                    m_oJournal.BodyFormat = 3;
                                                }
                                            }
                                        }
                                        catch (Exception) { }
                                    }
                                }
                            }
                            //Successfully read the logical message table
                            boolIsSet = true;
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(oEx.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(oEx.StackTrace);
            }
            return boolIsSet;
        }
        /// <summary>
        /// This function will remove the ascii code
        /// </summary>
        /// <param name="p_strCategories"></param>
        /// <returns></returns>
        private string GetCommaSeperated(string p_strCategories)
        {
            // The category column arrives with its separators encoded as multibyte sequences
            // rather than plain commas. The string is re-encoded to UTF-8 bytes, and the byte
            // stream is walked to recover how many characters lie between separators. The text is
            // then rebuilt with real commas.
            string strRetutnString=p_strCategories;
            byte[] sysByte = System.Text.Encoding.UTF8.GetBytes(strRetutnString);
            string strSaperatedcategory = "";
            byte n1 = 0;
            byte n2 = 0;
            int DifferenceofByte = 0;
            int Divisorfordifference = 0;
            int colonposition = 0;
            ArrayList m_Array = null;
            int m_ReadByte = 0;
            bool m_Positionflag = false;
            byte[] read = null;
            System.IO.MemoryStream ms = null;
            System.IO.BinaryReader br = null;
            try
            { 
            // Without a comma in the decoded text, the value is returned as it came in.
            if (p_strCategories.Contains(","))
            {
                ms = new System.IO.MemoryStream(sysByte);
                br = new System.IO.BinaryReader(ms);
                m_Array = new ArrayList();
                while (true)
                {
                    // Each pass reads one more byte and compares it with the byte before it. Half
                    // their difference is taken as the length of one category. For example, bytes
                    // 10 then 16 give a difference of 6, so a category of 3 characters.
                    colonposition++;
                    //converting numbers  to eearlier state becuase becuase in database categories are saperated by commas as ascii code[",":44] ascii values are  ascii  [",":239,128,172] so we converted ascii values to commas.
                    if (0L == br.BaseStream.Position)
                    {
                        // The first pass reads two bytes, so there is a pair to compare. Every
                        // later pass reuses the previous second byte as the new first byte.
                        n1 = br.ReadByte();
                        n2 = br.ReadByte();
                        m_ReadByte = m_ReadByte + 2;
                    }
                    else
                    {
                        n1 = n2;
                        n2 = br.ReadByte();
                        m_ReadByte = m_ReadByte + 1;
                        // Byte values of 194 and above begin a UTF-8 multibyte sequence. When one
                        // is seen, the next byte is taken instead, so the lead byte is never
                        // compared.
                        if (n2 >= 194)
                        {
                            n2 = br.ReadByte();
                            m_ReadByte = m_ReadByte + 1;
                        }
                    }
                    DifferenceofByte = n2 - n1;
                    // An odd difference cannot be a whole number of characters at two bytes per
                    // step. It ends the length scan. If no odd difference turns up, reading past
                    // the end throws, and the exception is logged, leaving an empty result.
                    if (DifferenceofByte % 2 != 0)
                    {
                        break;
                    }
                    Divisorfordifference = DifferenceofByte / 2;
                    m_Array.Add(Divisorfordifference);//DifferenceofByte/2 ,it gives numbers of characters pertains to colon position.
                }
                for (int m_counter = 0; m_counter < m_Array.Count; m_counter++)
                {
                    // A negative length in the list moves the rewind point back one byte further,
                    // before the category text is read.
                    if (int.Parse(m_Array[m_counter].ToString()) < 0)
                    {
                        m_Positionflag = true;
                    }
                }
                if (m_Positionflag)
                {
                    br.BaseStream.Position =(long) (m_ReadByte - 2);
                }
                else
                {
                    br.BaseStream.Position =(long) (m_ReadByte - 1);
                }
                // Each recorded length is read as raw bytes, decoded, and followed by a comma.
                // Whatever remains after the last length becomes the final category, with no
                // trailing comma.
                for (int m_counter = 0; m_counter < m_Array.Count; m_counter++)
                {
                    int m_Categorycount = 0;
                    m_Categorycount = int.Parse(m_Array[m_counter].ToString());
                    read = br.ReadBytes(m_Categorycount);
                    // categories getting constructed from number of characters between colon position.
                    strSaperatedcategory = strSaperatedcategory + System.Text.Encoding.UTF7.GetString(read) + ",";
                }
                read=br.ReadBytes((int)(br.BaseStream.Length - br.BaseStream.Position));
                strSaperatedcategory = strSaperatedcategory + System.Text.Encoding.UTF7.GetString(read);
            }
            else
            {
                strSaperatedcategory = p_strCategories;
            }

            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            finally 
            {
                sysByte = null;
                read = null;
                // The reader and the stream are both closed on every path, including when the scan
                // throws partway through.
                if (ms != null) { ms.Close(); ms = null; }
                if (br != null) { br.Close(); br = null; }
            }
            return strSaperatedcategory ;
        }
        #endregion

        internal bool SetMessageTableFields_2010(ref Dictionary<string, ArrayList> p_dictColVal, ref string p_strTableName)
        {
            bool boolIsSet = false;
            try
            {
                m_oJournal = new TORTEZA.SysMessagingItems.JournalItem();
                m_oJournal.m_objIPMClassType = TORTEZA.SysMessagingItems.IPMClassType.Journal;
                foreach (string strColName in p_dictColVal.Keys)
                {
                    ArrayList objColVals = p_dictColVal[strColName];
                    try
                    {
                        if (objColVals != null)
                        {
                            if (objColVals[0] != null)
                            {
                                switch (strColName)
                                {

                                    case "L26":
                                        //PidTagImportance Property
                                        //Specifies the importance level that a user places on a message
                                        //0 low importance
                                        //1 Normal Importance
                                        //2 High Importance
                                        try
                                        {

                                            m_oJournal.Importance = int.Parse(objColVals[0].ToString());
                                            m_oJournal.Importance += 1;
                                        }
                                        catch (Exception oexException)
                                        {

                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oexException.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oexException.StackTrace);
                                        }
                                        break;

                                    case "L8210":
                                        try
                                        {
                                            string strDuration = Convert.ToString(objColVals[0]);
                                            m_oJournal.Duration = int.Parse(strDuration);
                                        }
                                        catch (Exception oEx)
                                        {
                                            
                                            
                                        }
                                        break;

                                    case "L8129":
                                        try
                                        {
                                            // These two duration columns fill the value only while
                                            // it is still 0. The unconditional duration columns
                                            // overwrite whatever is there.
                                            if (m_oJournal.Duration == 0)
                                            {
                                                string strDuration = Convert.ToString(objColVals[0]);
                                                m_oJournal.Duration = int.Parse(strDuration);
                                            }
                                        }
                                        catch (Exception oEx)
                                        {
                                            
                                            
                                        }
                                        break;

                                    case "L8112":
                                        try
                                        {
                                            if (m_oJournal.Duration == 0)
                                            {
                                                string strDuration = Convert.ToString(objColVals[0]);
                                                m_oJournal.Duration = int.Parse(strDuration);
                                            }
                                        }
                                        catch (Exception oEx)
                                        {
                                            
                                            
                                        }
                                        break;

                                    case "L8130":
                                        try
                                        {
                                            string strDuration = Convert.ToString(objColVals[0]);
                                            m_oJournal.Duration = int.Parse(strDuration);
                                            strDuration = null;
                                        }
                                        catch (Exception oEx)
                                        {
                                            
                                            
                                        }
                                        break;

                                    case "L811a":
                                        try
                                        {
                                            string strDuration = Convert.ToString(objColVals[0]);
                                            m_oJournal.Duration = int.Parse(strDuration);
                                            strDuration = null;
                                        }
                                        catch (Exception oEx)
                                        {
                                            
                                            
                                        }
                                        break;

                                    case "L826a":
                                        try
                                        {
                                            string strDuration = Convert.ToString(objColVals[0]);
                                            m_oJournal.Duration = int.Parse(strDuration);
                                            strDuration = null;
                                        }
                                        catch (Exception oEx)
                                        {
                                            
                                            
                                        }
                                        break;

                                    case "S42":
                                        //PidTagSenderEmailAddress Property
                                        //Transmittable string data type
                                        //variable size portion
                                        //Specifies the electronic mail address of the user who created the message or attachment. 
                                        //If the property has never been set, a string of the type UNICODE, one character long that contains the ending null character is returned.
                                        //socumented by Microsoft in MSDN:- 19/6-2012
                                        //http://msdn.microsoft.com/en-us/library/ee237403(v=exchg.80).aspx
                                        m_oJournal.SenderEmailAddress = objColVals[0].ToString();
                                        break;

                                    case "Se1d":
                                        //PidTagNormalizedSubject Property
                                        //Transmittable string data type
                                        //Variable size portion of the property value
                                        //Defines The prefixless subject of the message.
                                        //Documented by Microsft in MSDN : 20/6-2012 for SubjectNormaized property
                                        //http://msdn.microsoft.com/en-us/library/ee201844(v=exchg.80).aspx
                                        m_oJournal.Subject = objColVals[0].ToString();
                                        break;
                                    case "S70":
                                        //PidTagConversationTopic Property
                                        //Defines The original message subject without the prefix and the subject without the message "reply" or "forward" prefix.
                                        //Data Type is String
                                        //Read Only Property
                                        //Implemented by Exchange 2003, Exchange 2007, and Exchange 2010
                                        //http://msdn.microsoft.com/en-us/library/ee201259(v=exchg.80).aspx
                                        m_oJournal.Subject = objColVals[0].ToString();
                                        break;

                                    case "Q6748":
                                        //PR_PARENT_ENTRYID (PidTagParentEntryId). 
                                        //The PR_RECORD_KEY (PidTagRecordKey) property of the folder to which the message belongs.
                                        strFolderId = objColVals[0].ToString();
                                        break;

                                    case "N67b0":
                                        strJournalId = objColVals[0].ToString();
                                        break;

                                    case "N67b3":
                                        ArrayList objAttachmentTag = null;
                                        string[] strArrAttachmentIds = null;
                                        TORTEZA.SysMessagingItems.Attachment objAttachment = null;
                                        try
                                        {
                                            //Get the attachment id of the message
                                            objAttachmentTag = p_dictColVal["N67b3"];
                                            if (objAttachmentTag[0] != null)
                                            {
                                                string strAttachmentId = objAttachmentTag[0].ToString();
                                                strArrAttachmentIds = null;
                                                if (EdbAttachment.GetAttachmentIds(strAttachmentId, out strArrAttachmentIds))
                                                {
                                                    if (strArrAttachmentIds != null)
                                                    {
                                                        //Set the attachment property for the message
                                                        m_oJournal.Attachments = new ArrayList();

                                                        //Initialize the attachment Offset array to hold attachment offset for the message
                                                        m_attachOffsetList = new ArrayList();

                                                        for (int iArrAttachCounter = 0; iArrAttachCounter < strArrAttachmentIds.Length; iArrAttachCounter++)
                                                        {
                                                            objAttachment = null;

                                                            //Retrive the attachment properties from the attachment table
                                                            EdbAttachment.GetAttachment(strArrAttachmentIds[iArrAttachCounter], false, p_strTableName, out objAttachment, m_appVariables);

                                                            if (objAttachment != null)
                                                            {
                                                                //Function to check blank attachment
                                                                bool boolCheckAttach = false;
                                                                if ((objAttachment.AsArray == null) && String.IsNullOrEmpty(objAttachment.FileName) && String.IsNullOrEmpty(objAttachment.Extension) && objAttachment.FileSize == 0 && !objAttachment.IsEmbeded)
                                                                {
                                                                    boolCheckAttach = true;
                                                                }
                                                                if (!boolCheckAttach)
                                                                {
                                                                    objAttachment.Attachment_ID = new TORTEZA.SysMessagingItems.AttachmentID("", "", "", "", strArrAttachmentIds[iArrAttachCounter]);
                                                                    ((TORTEZA.SysMessagingItems.GenericMessageItem)m_oJournal).Attachments.Add(objAttachment);

                                                                    //Set the attachment offset for the Message
                                                                    EdbEngine.AttachmentOffset objAttachOffset = new EdbEngine.AttachmentOffset(p_strTableName, strArrAttachmentIds[iArrAttachCounter], m_messageID, objAttachment.FileName);
                                                                    m_attachOffsetList.Add(objAttachOffset);
                                                                }
                                                            }
                                                            else
                                                                EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment object null");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception oException)
                                        {
                                            
                                        }
                                        break;

                                    case "S8015":
                                        //This is an entry type property that is id of the entry under of journal under journal folders matching with corresponding table.
                                        EntryType = objColVals[0].ToString();
                                        m_oJournal.EntryID = objColVals[0].ToString();
                                        break;

                                    case "S8115":
                                        //This is an entry type property that is id of the entry under of journal under journal folders matching with corresponding table.
                                        EntryType = objColVals[0].ToString();
                                        m_oJournal.EntryID = objColVals[0].ToString();
                                        break;

                                    case "S812d":
                                        //This is an entry type property that is id of the entry under of journal under journal folders matching with corresponding table.
                                        EntryType = objColVals[0].ToString();
                                        m_oJournal.EntryID = objColVals[0].ToString();
                                        break;

                                    case "S801e":
                                        //This is an entry type property that is id of the entry under of journal under journal folders matching with corresponding table.
                                        EntryType = objColVals[0].ToString();
                                        m_oJournal.EntryID = objColVals[0].ToString();
                                        break;

                                    case "MS8007":
                                        m_oJournal.Companies = objColVals[0].ToString();
                                        break;

                                    case "MS8010":
                                        m_oJournal.Companies = objColVals[0].ToString();
                                        break;

                                    case "MS8003":
                                        m_oJournal.Categories = objColVals[0].ToString();
                                        break;

                                    case "MS800e":
                                        m_oJournal.Categories = objColVals[0].ToString();
                                        break;

                                    case "Be1b":

                                        //PidTagHasAttachments Property
                                        //http://msdn.microsoft.com/en-us/library/ee203106(v=exchg.80).aspx 
                                        if (objColVals[0].ToString().ToLower() == "true")
                                            boolHasAttachment = true;
                                        else
                                            boolHasAttachment = false;
                                        break;

                                    case "N1013":
                                        {
                                            //PR_HTML (PidTagHtml). 
                                            //The body of the message.
                                            string strTemp = null;
                                            byte[] btHtmlBody = null;
                                            ASCIIEncoding oAsciiEncoding = null;
                                            try
                                            {
                                                if (objColVals[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                                    btHtmlBody = (byte[])objColVals[0];
                                                else
                                                {
                                                    strTemp = objColVals[0].ToString();
                                                    btHtmlBody = m_appVariables.m_objHelper.HexStringToByteArray(strTemp);
                                                }
                                                oAsciiEncoding = new ASCIIEncoding();
                                                // Unlike the older layout, there is no null check
                                                // before GetString. An undecodable hex value throws,
                                                // and the exception is logged.
                                                strBody = oAsciiEncoding.GetString(btHtmlBody);
                                                m_oJournal.HTMLBody = strBody;
                                                m_oJournal.BodyFormat = 2;
                                            }
                                            catch (Exception oexception)
                                            {
                                                EdbEngine.ObjectHolder.m_objLogFile.Info(oexception.Message);
                                                EdbEngine.ObjectHolder.m_objLogFile.Info(oexception.StackTrace);
                                            }
                                        }
                                        break;

                                    case "S1000":
                                        {
                                            ////PidTagBody Property
                                            //Variable length portion of the propert value
                                            //the body of the message
                                            //http://msdn.microsoft.com/en-us/library/ee203013(v=exchg.80).aspx 
                                            string strTemp = null;
                                            byte[] btBody = null;
                                            ASCIIEncoding oAsciiEncoding = null;
                                            if (objColVals[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                                btBody = (byte[])objColVals[0];
                                            else
                                            {
                                                strTemp = objColVals[0].ToString();
                                                btBody = m_appVariables.m_objHelper.HexStringToByteArray(strTemp);
                                            }
                                            oAsciiEncoding = new ASCIIEncoding();
                                            // This case has no local try block, so a failure is
                                            // caught by the per-column handler.
                                            strBody = oAsciiEncoding.GetString(btBody);
                                            m_oJournal.HTMLBody = strBody;
                                            m_oJournal.BodyFormat = 2;
                                        }
                                        break;

                                    case "T80a9":
                                        //PidTagMessageDeliveryTime Property
                                        //http://msdn.microsoft.com/en-us/library/ee202471(v=exchg.80).aspx
                                        try
                                        {
                                            long lngVal = Convert.ToInt64(objColVals[0].ToString());
                                            m_oJournal.Start = DateTime.FromFileTime(lngVal);
                                        }
                                        catch (Exception oEx)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.StackTrace);
                                        }
                                        break;

                                    case "T820e":
                                        try
                                        {
                                            long lngVal = Convert.ToInt64(objColVals[0].ToString());
                                            m_oJournal.Start = DateTime.FromFileTime(lngVal);
                                        }
                                        catch (Exception oEx)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.StackTrace);
                                        }
                                        break;

                                    case "T8094":
                                        try
                                        {
                                            //PidTagClientSubmitTime Property
                                            //http://msdn.microsoft.com/en-us/library/ee201598(v=exchg.80).aspx
                                            long lngVal = Convert.ToInt64(objColVals[0].ToString());
                                            m_oJournal.Start = DateTime.FromFileTime(lngVal);
                                        }
                                        catch (Exception oEx)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.StackTrace);
                                        }
                                        break;

                                    case "T8095":
                                        try
                                        {
                                            long lngVal = Convert.ToInt64(objColVals[0].ToString());
                                            m_oJournal.Start = DateTime.FromFileTime(lngVal);
                                            //PidTagSentRepresentingSearchKey Property
                                            //http://msdn.microsoft.com/en-us/library/ee202604(v=exchg.80).aspx
                                        }
                                        catch (Exception oEx)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.StackTrace);
                                        }
                                        break;

                                    case "T8089":
                                        try
                                        {
                                            //PidTagClientSubmitTime Property
                                            //http://msdn.microsoft.com/en-us/library/ee201746(v=exchg.80).aspx
                                            long lngVal = Convert.ToInt64(objColVals[0].ToString());
                                            m_oJournal.Start = DateTime.FromFileTime(lngVal);
                                        }
                                        catch (Exception oEx)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.StackTrace);
                                        }
                                        break;

                                    case "T8226":
                                        try
                                        {
                                            //PidTagEndDate Property
                                            ////http://msdn.microsoft.com/en-us/library/ee172414(v=exchg.80).aspx
                                            long lngVal = Convert.ToInt64(objColVals[0].ToString());
                                            m_oJournal.End = DateTime.FromFileTime(lngVal);
                                        }
                                        catch (Exception oEx)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.StackTrace);
                                        }
                                        break;

                                    case "S1a":
                                        //PidTagMessageClass Property
                                        //http://msdn.microsoft.com/en-us/library/ee160333(v=exchg.80).aspx
                                        strType = objColVals[0].ToString();
                                        m_oJournal.MessageClass = objColVals[0].ToString();
                                        break;

                                    case "N67b4":
                                        //PidTagMessageRecipients Property
                                        //http://msdn.microsoft.com/en-us/library/ee142236(v=exchg.80).aspx
                                        try
                                        {
                                            string objToRec = null;
                                            string objCcRec = null;
                                            string objBccRec = null;
                                            string strRecipientIDS = objColVals[0].ToString();

                                            // The recipient arrays are always copied onto the
                                            // journal, even when the lookup leaves them null.
                                            EdbRecipient.GetRecepients(strRecipientIDS, ref objToRec, ref objCcRec, ref objBccRec, m_appVariables);

                                            m_oJournal.To = objToRec;
                                            m_oJournal.CC = objCcRec;
                                            m_oJournal.BCC = objBccRec;

                                            strRecipientIDS = null;
                                            objToRec = null;
                                            objCcRec = null;
                                            objBccRec = null;
                                        }
                                        catch (Exception oEx)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.StackTrace);
                                        }
                                        break;

                                }
                                if (EntryType == null)
                                {
                                    EntryType = "Phone Call";
                                }
                            }
                        }
                    }
                    catch (Exception oEx)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(oEx.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(oEx.StackTrace);
                    }

                }
                //Function to merge plain text,rtf,and html formats of a journal
                {
                    {
                        {
                            if (strBody == null || strBody == "")
                            {
                                ArrayList objBinaryData = null;
                                if (p_dictColVal.ContainsKey("N1009"))
                                {
                                    // Data type is Binary
                                    //Mask value :N1009
                                    //Indentifier:0x1009:0x0102
                                    // Tag Value: 0x10090102
                                    //PR_RTF_COMPRESSED (PidTagRtfCompressed). 
                                    //Rich text format (RTF) data that contains the body of a message.
                                    //http://msdn.microsoft.com/en-us/library/ee159766(v=exchg.80).aspx
                                    objBinaryData = p_dictColVal["N1009"];
                                    if (objBinaryData[0] != null)
                                    {
                                        try
                                        {
                                            byte[] btBinaryData = null;
                                            if (objBinaryData[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                                btBinaryData = (byte[])objBinaryData[0];
                                            else
                                                btBinaryData = m_appVariables.m_objHelper.HexStringToByteArray(objBinaryData[0].ToString());

                                            String strCutcompBody;
                                            if (m_appVariables.m_objHelper.LzfuDecoderVersion2(btBinaryData, out strCutcompBody))
                                            {
                                                //This will be the RTF body that is PidTagRtfCompressed
                                                m_oJournal.RTFBody = strCutcompBody;
                                                m_oJournal.BodyFormat = 3;
                                            }
                                            btBinaryData = null;
                                            strCutcompBody = null;
                                        }
                                        catch (Exception) { }
                                    }
                                }
                            }
                            //Successfully read the logical message table
                            boolIsSet = true;
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(oEx.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(oEx.StackTrace);
            }
            return boolIsSet;
        }

        #region EdbJournalDatatableFilling "Stahadatatable"
        
        /// <summary>
        /// This function will initialize the custom data table to store properties of all the messages
        /// </summary>
        /// <returns></returns>
        private bool InitializeDatatable(ref DataTable p_dtabFolderItems)
        {
            bool boolIsInitialise = false;
            try
            {
                p_dtabFolderItems.Columns.Add("Id");
                p_dtabFolderItems.Columns.Add("Has Attachment");
                p_dtabFolderItems.Columns.Add("From");
                p_dtabFolderItems.Columns.Add("Subject");
                p_dtabFolderItems.Columns.Add("Type");
                p_dtabFolderItems.Columns.Add("FolderID");
                p_dtabFolderItems.Columns.Add("Posted on");
                p_dtabFolderItems.Columns.Add("Start Time");
                boolIsInitialise = true;
            }
            catch (Exception oEx)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(oEx.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(oEx.StackTrace);
            }
            return boolIsInitialise;
        }

        /// <summary>
        /// This function will set the values of folders in the data table.
        /// </summary>
        /// <returns></returns>
        private bool SetDatatableValues(ref DataTable p_dtabFolderItems)
        {
            bool boolIsSet = false;
            try
            {
                //To remove null value 
                strType = strType.Replace("\0", "");

                // Only posts, activities, and journals become rows. Other classes are skipped, but
                // the method still reports success.
                if (strType == "IPM.Post" || strType == "IPM.Activity" || strType == "IPM.Journal")
                {

                    DataRow dtrowItem = p_dtabFolderItems.NewRow();
                    dtrowItem["Id"] = strJournalId;
                    dtrowItem["From"] = m_oJournal.SenderEmailAddress;
                    dtrowItem["Subject"] = m_oJournal.Subject;
                    dtrowItem["Type"] = strType;
                    dtrowItem["FolderID"] = strFolderId;
                    dtrowItem["Has Attachment"] = boolHasAttachment.ToString();
                    dtrowItem["Start Time"] = StartTime.ToString();
                    p_dtabFolderItems.Rows.Add(dtrowItem);
                }
                boolIsSet = true;
            }
            catch (Exception oEx)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(oEx.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(oEx.StackTrace);
            }
            return boolIsSet;
        }

        /// <summary>
        /// This function will add the datatable object to the global hashtable as value with key as its root message id.
        /// Each row of a datatable will represent properties of a message. Hence adding a datatable to the global hashtale with
        /// key 'root id' will enable us to show a message row on that particular root folder. In this way this 'journal object' will be available at
        /// the time of a root folder selection containing various contents.
        /// </summary>
        /// <returns></returns>
        internal bool AddItemToGlobalHash()
        {
            bool boolIsAdded = false;
            DataTable dtabFolderItems = null;
            try
            {
                // Each folder id gets one DataTable, shared by every item in that folder. The
                // first item for a folder creates the table and its columns; later items append
                // rows to it.
                if (m_appVariables.hshFidDatatableMap.Contains(strFolderId))
                {
                    dtabFolderItems = (DataTable)m_appVariables.hshFidDatatableMap[strFolderId];
                    boolIsAdded = SetDatatableValues(ref dtabFolderItems);
                    if(boolIsAdded)
                        m_appVariables.hshFidDatatableMap[strFolderId] = dtabFolderItems;
                }
                else
                {
                    dtabFolderItems = new DataTable();
                    boolIsAdded = InitializeDatatable(ref dtabFolderItems);
                    if (boolIsAdded)
                        boolIsAdded = SetDatatableValues(ref dtabFolderItems);
                    // A table is stored in the map only after its columns and first row have both
                    // been set, so a failed first item leaves no entry for that folder.
                    if(boolIsAdded)
                        m_appVariables.hshFidDatatableMap[strFolderId] = dtabFolderItems;
                }
            }
            catch (Exception oEx)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(oEx.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(oEx.StackTrace.ToString()); 
            }
            return boolIsAdded;
        }
        #endregion

        internal bool SetPropertiesFromViewTable(ViewTableJournalProperties p_Row)
        {
            bool boolIsRetrived = false;
            
            m_oJournal.Subject = p_Row.Subject;

            // This method always returns false. The subject is copied over the one read from the
            // message table.
            return boolIsRetrived;
        }


        internal bool SetMessageTableFields_2013(ref Dictionary<string, ArrayList> p_dictColVal, ref string p_strTableName,string p_strMailBoxID)
        {
            bool isJournalTableRead = false;
            TORTEZA.SysMessagingItems.JournalID objJournalID = new TORTEZA.SysMessagingItems.JournalID();
            TORTEZA.SysMessagingItems.FolderID objFolderID = new TORTEZA.SysMessagingItems.FolderID();
            int iInternetCodepage = 1252;
            int iInternetCodepageMsg = 1252;
            int iBodyFormat = 3;
            //Tmeporary variable
            byte[] btData = null;
            try
            {
                m_oJournal = new TORTEZA.SysMessagingItems.JournalItem();
                m_oJournal.m_objIPMClassType = TORTEZA.SysMessagingItems.IPMClassType.Journal;

                ArrayList objColVals = p_dictColVal["CodePage"];
                if (objColVals != null)
                {
                    try
                    {
                        iInternetCodepage = Convert.ToInt32(objColVals[0].ToString());
                    }
                    catch (Exception)
                    {
                        iInternetCodepage = 1252;
                    }
                    m_oJournal.InternetCodepage = iInternetCodepage;
                    iInternetCodepageMsg = iInternetCodepage;
                }
                objColVals = p_dictColVal["BodyType"];
                if (objColVals != null)
                {
                    //PidTagBodyType Property
                    //Data type: PT_LONG, in, 32-bit signed integer
                    //Area:Message Object
                    //Identifier: 0x7003 
                    //Size: 4 bytes
                    //Access :Read/Write
                    //Allocation of a message body space  :Optional
                    //Message Object or attachment object allocation: Message and attachment objects
                    //Representation Property: Not Applicable
                    //Property Group: Body Properties
                    //Conditions For Use :Message header store: Reserved
                    //Mail user store: Optional
                    //Message store: Optional
                    //Address book container: Reserved
                    //Distribution list: Reserved
                    //Send as Internet Mail message object: Optional
                    //MAPI Folder object (public or private): Optional
                    //Messages received from the Internet: Optional
                    //Other Data Considerations: Not applicable.
                    //http://msdn.microsoft.com/en-us/library/ee160013(v=exchg.80).aspx
                    try
                    {
                        iBodyFormat = Convert.ToInt32(objColVals[0].ToString());
                        // Body types above 3 are clamped to 3. Because 3 is not 1 or 2, it falls
                        // to the HTML branch in the body switch below.
                        if (iBodyFormat > 3)
                        {
                            iBodyFormat = 3;
                        }
                    }
                    catch (Exception)
                    {
                        iBodyFormat = 3;
                    }
                    m_oJournal.BodyFormat = iBodyFormat;
                }
                //If property blob is available then this has all the per message properties. This should be read first
                if (p_dictColVal.ContainsKey("PropertyBlob"))
                {
                    objColVals = p_dictColVal["PropertyBlob"];
                    if (objColVals[0] != null)
                    {
                        if (objColVals[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                            btData = (byte[])objColVals[0];
                        else
                            btData = m_appVariables.m_objHelper.HexStringToByteArray(objColVals[0].ToString());
                    }
                    if (btData != null)
                        SetProperties_2013(btData, p_strMailBoxID, out iInternetCodepageMsg);
                }
                if (p_dictColVal.ContainsKey("OffPagePropertyBlob"))
                {
                    objColVals = p_dictColVal["OffPagePropertyBlob"];
                    if (objColVals[0] != null)
                    {
                        if (objColVals[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                            btData = (byte[])objColVals[0];
                        else
                            btData = m_appVariables.m_objHelper.HexStringToByteArray(objColVals[0].ToString());
                    }
                    int iTempInternetCodepageMsg = 0;
                    // btData still holds the main blob's bytes when the off-page column is null.
                    // In that case the main blob is parsed a second time.
                    if(btData != null)
                        SetProperties_2013(btData, p_strMailBoxID, out iTempInternetCodepageMsg);
                }

                foreach (string strColName in p_dictColVal.Keys)
                {
                    objColVals = p_dictColVal[strColName];
                    try
                    {
                        //This is the inner try catch so that one failure does not effect others
                        if (objColVals != null && objColVals.Count >0 && objColVals[0] != null && objColVals[0].ToString().ToUpper() != "NULL" && !String.IsNullOrEmpty(objColVals[0].ToString()))//Null check added
                        {
                            switch (strColName)
                            {
                                case "DateSent":
                                    //PidLidLogStart Property
                                    //Service Provider: Logging and tracking
                                    //This time specifies the start time of the logging and tracking task that occurs along with the sending/receiving and reading of items. 
                                    m_oJournal.SentOn = DateTime.Parse(objColVals[0].ToString());
                                    break;
                                case "DateReceived":
                                    //PidTagMessageDeliveryTime Property
                                    //The delivery time of the logical message
                                    m_oJournal.ReceivedTime = DateTime.Parse(objColVals[0].ToString());
                                    break;
                                case "IsRead":
                                    //Shows that the journal was read or not.
                                    if (objColVals[0].ToString().ToLower().Equals("true"))
                                        m_oJournal.UnRead = false;
                                    else
                                        m_oJournal.UnRead = true;
                                    break;
                                case "Importance":
                                    try
                                    {
                                        m_oJournal.Importance = int.Parse(objColVals[0].ToString());
                                    }
                                    catch (Exception oexException)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(oexException.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(oexException.StackTrace);
                                    }
                                    break;
                                case "Content":
                                case "NativeBody":
                                    {
                                        //PR_BODY_HTML Property
                                        //http://msdn.microsoft.com/en-us/library/cc842290.aspx
                                        string strData = "";
                                        btData = null;
                                        //First get the codepage from iInternetCodepage. If nothing found there then check iInternetCodepageMsg for codepage.
                                        if (objColVals[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                                            btData = (byte[])objColVals[0];
                                        else
                                            btData = m_appVariables.m_objHelper.HexStringToByteArray(objColVals[0].ToString());
                                        //If Binary then decode as 2k3 than as edb
                                        if (btData != null)
                                        {
                                            // The body bytes are tried as compressed RTF first,
                                            // then as the alternative compressed form marked by a
                                            // leading 0x18 byte. Anything else is decoded as plain
                                            // text in the message codepage.
                                            if (m_appVariables.m_objHelper.isLzfuDecoderVersion2Data(btData))
                                            {
                                                m_appVariables.m_objHelper.LzfuDecoderVersion2(btData, iInternetCodepageMsg, out strData);
                                            }
                                            else if (btData[0] == 0x18)
                                            {
                                                byte[] btDecompressedData = null;
                                                m_appVariables.m_objHelper.DecompressWin2k3(ref btData, out btDecompressedData);
                                                if (btDecompressedData != null)
                                                    strData = System.Text.Encoding.GetEncoding(iInternetCodepageMsg).GetString(btDecompressedData);
                                            }
                                            //If not return default string
                                            else
                                            {
                                                Encoding objEncodingObj = System.Text.Encoding.GetEncoding(iInternetCodepageMsg);
                                                if (objEncodingObj != null)
                                                    strData = objEncodingObj.GetString(btData);
                                            }
                                        }
                                        //Set which also set body format
                                        switch (m_oJournal.BodyFormat)
                                        {
                                            case 1:
                                                m_oJournal.Body = strData;
                                                break;
                                            case 2:
                                                m_oJournal.RTFBody = strData;
                                                m_oJournal.BodyFormat = 3;
                                                break;
                                            default:
                                                m_oJournal.HTMLBody = strData;
                                                m_oJournal.BodyFormat = 2;
                                                break;
                                        }
                                    }
                                    break;
                                case "MessageId":
                                    {
                                        // The journal id comes from the row id set by the caller
                                        // in m_messageID, not from the column value.
                                        objJournalID.strJournalID = m_messageID;
                                    }
                                    break;
                                case "FolderId":
                                    {
                                        objFolderID.m_strFolderID = objColVals[0].ToString();
                                        objJournalID.m_objFolderID = objFolderID;
                                    }
                                    break;

                                case "SubobjectsBlob":
                                    ArrayList objAttachmentTag = null;
                                    string[] strArrAttachmentIds = null;
                                    TORTEZA.SysMessagingItems.Attachment objAttachment = null;
                                    try
                                    {
                                        //Get the attachment id of the message
                                        objAttachmentTag = p_dictColVal["SubobjectsBlob"];
                                        if (objAttachmentTag[0] != null)
                                        {
                                            string strAttachmentId = string.Empty;
                                            if (objAttachmentTag[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                                                strAttachmentId = BitConverter.ToString((byte[])objAttachmentTag[0]).Replace("-", "");
                                            else
                                                strAttachmentId = objAttachmentTag[0].ToString();
                                            strArrAttachmentIds = null;
                                            EdbAttachment.GetAttachmentIds_2013(strAttachmentId, out strArrAttachmentIds,m_appVariables);
                                            if (strArrAttachmentIds != null)
                                            {
                                                //Set the attachment property for the message
                                                m_oJournal.Attachments = new ArrayList();

                                                //Initialize the attachment Offset array to hold attachment offset for the message
                                                m_attachOffsetList = new ArrayList();

                                                for (int iArrAttachCounter = 0; iArrAttachCounter < strArrAttachmentIds.Length; iArrAttachCounter++)
                                                {
                                                    objAttachment = null;
                                                    // The 2013 layout keeps one attachment table per
                                                    // mailbox, named with the mailbox id as its suffix.
                                                    string strAttachmentTable = "Attachment_" + p_strMailBoxID;
                                                    //Retrive the attachment properties from the attachment table
                                                    EdbAttachment.GetAttachment_2013(strArrAttachmentIds[iArrAttachCounter], p_strMailBoxID, false, strAttachmentTable, out objAttachment, m_appVariables);

                                                    if (objAttachment != null)
                                                    {
                                                        //Function to check blank attachment
                                                        bool boolCheckAttach = false;
                                                        // An attachment with no data, no name, no extension,
                                                        // zero size, and no embedded item is treated as
                                                        // blank. It is left off both the attachment list and
                                                        // the offset list.
                                                        if ((objAttachment.AsArray == null) && String.IsNullOrEmpty(objAttachment.FileName) && String.IsNullOrEmpty(objAttachment.Extension) && objAttachment.FileSize == 0 && !objAttachment.IsEmbeded)
                                                        {
                                                            boolCheckAttach = true;
                                                        }
                                                        if (!boolCheckAttach)
                                                        {
                                                            objAttachment.Attachment_ID = new TORTEZA.SysMessagingItems.AttachmentID("", "", "", "", strArrAttachmentIds[iArrAttachCounter]);
                                                            ((TORTEZA.SysMessagingItems.GenericMessageItem)m_oJournal).Attachments.Add(objAttachment);

                                                            //Set the attachment offset for the Message
                                                            EdbEngine.AttachmentOffset objAttachOffset = new EdbEngine.AttachmentOffset(strAttachmentTable, strArrAttachmentIds[iArrAttachCounter], m_messageID, objAttachment.FileName);
                                                            m_attachOffsetList.Add(objAttachOffset);
                                                        }
                                                    }
                                                    else
                                                        EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment object null");
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception oException)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Error(oException.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Error(oException.StackTrace);
                                    }
                                    break;
                                case "Size":
                                    // Int32.Parse throws on non-numeric sizes. The per-column
                                    // handler logs the failure, and the size stays unset.
                                    m_oJournal.Size = Int32.Parse(objColVals[0].ToString());
                                    break;
                                case "HasAttachments":
                                    if (objColVals[0].ToString().ToLower() == "true")
                                        boolHasAttachment = true;
                                    else
                                        boolHasAttachment = false;
                                    break;
                                case "MessageClass":
                                    strType = objColVals[0].ToString();
                                    m_oJournal.MessageClass = objColVals[0].ToString();
                                    break;
                                case "RecipientList":
                                    //PidTagMessageRecipients Property
                                    //http://msdn.microsoft.com/en-us/library/ee142236(v=exchg.80).aspx
                                    try
                                    {
                                        string objToRec = null;
                                        string objCcRec = null;
                                        string objBccRec = null;
                                        string strRecipientIDS = objColVals[0].ToString();

                                        EdbRecipient.GetRecepients(strRecipientIDS, ref objToRec, ref objCcRec, ref objBccRec, m_appVariables);

                                        m_oJournal.To = objToRec;
                                        m_oJournal.CC = objCcRec;
                                        m_oJournal.BCC = objBccRec;

                                        strRecipientIDS = null;
                                        objToRec = null;
                                        objCcRec = null;
                                        objBccRec = null;
                                    }
                                    catch (Exception oEx)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.StackTrace);
                                    }
                                    break;
                                case "Sensitivity":
                                    try
                                    {
                                        //Indicates how information received from an outside source is to be noted for further reference.
                                        m_oJournal.Sensitivity = int.Parse(objColVals[0].ToString());
                                    }
                                    catch (Exception oEx)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(oEx.StackTrace);
                                    }
                                    break;
                            }
                            // Once any column with a non-null value has been processed, an entry
                            // type that is still null defaults to "Phone Call". An entry type
                            // column seen later in the loop still overwrites it.
                            if (EntryType == null)
                            {
                                EntryType = "Phone Call";
                            }
                        }
                    }
                    catch (Exception oEx)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(oEx.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(oEx.StackTrace);
                    }
                }
                // The id object is attached after the loop, so MessageId and FolderId can be read
                // in any column order.
                m_oJournal.Journal_ID = objJournalID;
                isJournalTableRead = true;
            }
            catch (Exception oEx)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(oEx.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(oEx.StackTrace);
            }
            return isJournalTableRead;
        }

        internal bool SetProperties_2013(byte[] p_btData, string p_strMailboxId, out int p_PidTagInternetCodepage)
        {
            bool isPropertiesRead = false;
            // The stream and reader are not disposed in this method.
            System.IO.MemoryStream objStream = new System.IO.MemoryStream(p_btData);
            System.IO.BinaryReader objReader = new System.IO.BinaryReader(objStream);

            //Internet codepage found in property might be overwriten by inner properties codepage. Hence create a seperte variable for anypossible non default codepage.
            
            UInt16 iNumberOfProperties = 0;
            UInt32 iDataValue = 0;
            UInt16 iDataType = 0;
            UInt16 iPropertyTag = 0;

            UInt64 iFileTime = 0;

            UInt32 iBoolValue = 0;
            
            DateTime dtmValue = DateTime.MinValue;

            string strValue = "";
            
            //Shifting because of the fact that first six bytes are not applicable 
            UInt16 iSavedPosition = 0;
            p_PidTagInternetCodepage = m_oJournal.InternetCodepage;
            try
            {
                // Properties are read only for a mailbox already registered by id. For an unknown
                // mailbox the blob is ignored, and only the codepage out value is set.
                EdbMailbox objMailboxStore = m_appVariables.hshMailbox[p_strMailboxId] as EdbMailbox;
                if (objMailboxStore != null)
                {
                    // The blob begins with a six-byte header that holds no property data. The
                    // 16-bit property count comes right after it.
                    objStream.Position = objStream.Position + 6;

                    iNumberOfProperties = objReader.ReadUInt16();

                    // Each property entry is exactly 8 bytes: a 16-bit type, a 16-bit tag, and a
                    // 32-bit value or offset. The loop stops at the declared count, or when fewer
                    // than 8 bytes remain, whichever comes first. A truncated blob therefore stops
                    // cleanly instead of reading a partial entry.
                    while (iNumberOfProperties > 0 && ((objReader.BaseStream.Length - objReader.BaseStream.Position) >= 8))
                    {
                        try
                        {
                            iDataType = objReader.ReadUInt16();
                            iPropertyTag = objReader.ReadUInt16();
                            iDataValue = objReader.ReadUInt32();

                            // Internet codepage is saved in value
                            if (iDataType == 0x1818 || iDataType == 0x808)
                            {
                                iBoolValue = iDataValue;
                            }
                                
                            

                            //Datetimedata is saved as file time
                            else if (iDataType == 0x3838)
                            {
                                // Time values are stored elsewhere in the blob. The reader jumps
                                // there and then restores its position, so the next 8-byte entry
                                // is read from the right place. The data sits one byte past the
                                // stored offset; for example, an offset of 40 is read at position
                                // 41.
                                iSavedPosition = (UInt16)(objReader.BaseStream.Position);

                                dtmValue = DateTime.MinValue;
                                objReader.BaseStream.Position = (iDataValue + 1);
                                //Perform a check to see if at least 8 bytes are available. this was done for
                                //safe side.
                                if ((objReader.BaseStream.Length - objReader.BaseStream.Position) >= 8)
                                {
                                    iFileTime = objReader.ReadUInt64();
                                    try
                                    {
                                        // Out-of-range file times throw here. The exception is
                                        // swallowed so the property becomes MinValue instead of
                                        // ending the loop.
                                        dtmValue = DateTime.FromFileTime((long)iFileTime);
                                    }
                                    catch (Exception) { }
                                }
                                objReader.BaseStream.Position = iSavedPosition;
                            }
                            //Multi valued string read
                            else if (iDataType == 0xC8C8)
                            {
                                m_appVariables.m_objHelper.ReadMultivaluedData_2013(p_btData, iDataValue, out strValue);
                            }
                            //Common String 
                            else if (iDataType == 0x4848)
                            {
                                m_appVariables.m_objHelper.ReadRecord(p_btData, iDataValue, m_oJournal.InternetCodepage, out strValue);
                            }
                            //Charset1 i.e. mostly unicode
                            else if (iDataType == 0x5050)
                            {
                                m_appVariables.m_objHelper.ReadRecord(p_btData, iDataValue, m_oJournal.InternetCodepage, out strValue);
                            }
                            else if (iDataType == 0x3030)
                            {
                                iSavedPosition = (UInt16)(objReader.BaseStream.Position);
                                iBoolValue = 0;
                                // The double is read only to move past it. Its value is not stored
                                // on the journal.
                                objReader.BaseStream.Position = (iDataValue + 1);
                                Double dbVal = objReader.ReadDouble();
                                objReader.BaseStream.Position = iSavedPosition;
                            }
                            //Custom nameid replacement
                            if (objMailboxStore.m_extendedPropertyNameMapping != null)
                            {
                                if (objMailboxStore.m_extendedPropertyNameMapping.ContainsKey(iPropertyTag.ToString()))
                                {
                                    try
                                    {
                                        string strReplaceVal = objMailboxStore.m_extendedPropertyNameMapping[iPropertyTag.ToString()] as string;
                                        if (!String.IsNullOrEmpty(strReplaceVal))
                                            iPropertyTag = Convert.ToUInt16(strReplaceVal);
                                    }
                                    catch (Exception) { }
                                }
                            }
                            //Assign the properties to the local variable
                            switch (iPropertyTag)
                            {
                                case 0x37:
                                    //PidTagSubject Property
                                    //http://msdn.microsoft.com/en-us/library/ee162194(v=exchg.80).aspx
                                    m_appVariables.m_objHelper.ReadRecord(p_btData, iDataValue, System.Text.Encoding.UTF8.CodePage, out strValue);
                                    m_oJournal.Subject = strValue;
                                    break;
                                case 0x0C1A:
                                    //PidTagSenderName Property
                                    m_oJournal.SenderName = strValue;
                                    break;
                                //Internet code page 
                                case 0x3FDE:
                                    //PidTagInternetCodepage Property
                                    //This is the character set of the message body
                                    //This overwrites/satisfies an earlier default character set or a character set obtained from a source better than the actual MAPI property.
                                    p_PidTagInternetCodepage = (int)iBoolValue;
                                    m_oJournal.InternetCodepage = p_PidTagInternetCodepage ;
                                    break;

                                case 0x0E1D:
                                    //PidTagNormalizedSubject Property
                                    if (string.IsNullOrEmpty(m_oJournal.Subject))
                                    {
                                        m_appVariables.m_objHelper.ReadRecord(p_btData, iDataValue, System.Text.Encoding.UTF8.CodePage, out strValue);
                                        m_oJournal.Subject = strValue;
                                    }
                                    break;


                                //Categories
                                case 0x8002:
                                    m_oJournal.Categories = strValue;
                                    break;

                                case 0x39:
                                    //PidTagClientSubmitTime Property
                                    //http://msdn.microsoft.com/en-us/library/ee201746(v=exchg.80).aspx
                                    if (DateTime.MinValue == m_oJournal.SentOn)
                                        m_oJournal.SentOn = dtmValue;
                                    break;
                                //PidTagMessageDeliveryTime Property
                                case 0xE06:
                                    if (DateTime.MinValue == m_oJournal.ReceivedTime)
                                        m_oJournal.ReceivedTime = dtmValue;
                                    break;

                                //PidLidLogDocumentPosted Property
                                case 0x8711:
                                    // Only a stored value of exactly 1 counts as true; any other
                                    // nonzero value reads as false.
                                    if(iBoolValue == 1)
                                        m_oJournal.DocPosted = true;
                                    else
                                        m_oJournal.DocPosted = false;
                                    break;

                                //PidLidLogDocumentSaved Property
                                case 0x870F:
                                    if (iBoolValue == 1)
                                        m_oJournal.DocSaved = true;
                                    else
                                        m_oJournal.DocSaved = false;
                                    break;

                                //PidLidLogDocumentRouted Property
                                case 0x8710:
                                    if (iBoolValue == 1)
                                        m_oJournal.DocRouted = true;
                                    else
                                        m_oJournal.DocRouted = false;
                                    break;

                                //PidLidLogDocumentPrinted Property
                                case 0x870E:
                                    if (iBoolValue == 1)
                                        m_oJournal.DocPrinted = true;
                                    else
                                        m_oJournal.DocPrinted = false;
                                    break;

                                //PidLidLogStart Property
                                case 0x8706:
                                    m_oJournal.Start = dtmValue;
                                    break;
                                //PidLidLogEnd Property
                                case 0x8708:
                                    m_oJournal.End = dtmValue;
                                    break;
                                //PidLidLogDuration Property
                                case 0x8707:
                                    m_oJournal.Duration = (int)iBoolValue;
                                    break;
                                //PidLidCompanies Property
                                case 0x8539:
                                    m_oJournal.Companies = strValue;
                                    break;
                                //PidLidCommonStart Property
                                case 0x8516:
                                    m_oJournal.CommonStart = dtmValue;
                                    break;
                                //PidLidCommonEnd Property
                                case 0x8517:
                                    m_oJournal.CommonEnd = dtmValue;
                                    break;
                                //PidLidLogTypeDesc Property
                                case 0x8712:
                                    m_oJournal.Type = strValue;
                                    break;
                                default:
                                    break;

                            }
                            //Decrement the Counter
                            iNumberOfProperties = (ushort)(iNumberOfProperties - 1);
                        }
                        catch (Exception oException)
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Error("in loop");
                            EdbEngine.ObjectHolder.m_objLogFile.Error(oException.Message);
                            EdbEngine.ObjectHolder.m_objLogFile.Error(oException.StackTrace);
                        }
                    }
                }
            }
            catch (Exception oException)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(oException.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(oException.StackTrace);                
            }
            return isPropertiesRead;
        }
    }
}
