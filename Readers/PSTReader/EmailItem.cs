/*
 * Holds one email message recovered from a store. It is built from a row of named columns plus two
 * tables, one for attachments and one for recipients. The internal constructor first sets the
 * fields to starting values through initialize and stores the message ID and both tables. It then
 * passes the recipient table, the main row and the attachment table to three readers, in that
 * order. readMailProperties walks the row's columns, matches each name against a fixed list and
 * converts the cell into the matching field, so a column that is missing or not listed leaves its
 * field at the starting value. The rest is get/set properties over those fields, a few of them
 * mapped onto fields inherited from GenericMessageItem.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using PrinoVex;

namespace PrinoVex.Recovery.Email
{
    /// <summary>
    /// Marked Serializable, so binary serialization of an item carries the field values declared
    /// below, including the raw HTML body bytes.
    /// </summary>
    [Serializable]
    public class EmailItem : GenericMessageItem
    {
        /// <summary>
        /// The two reserved integers are set to 0 by initialize and change only through their
        /// properties, because no column of the source row is mapped to them.
        /// </summary>
        private int m__Reserved4;
        private int m__Reserved5;
        /// <summary>
        /// Yes/no fields filled from the row are true only when the cell text is exactly "1";
        /// fields with no mapped column, such as m_AutoForwarded, stay false unless a caller sets
        /// them.
        /// </summary>
        private bool m_AlternateRecipientAllowed;
        private bool m_AutoForwarded;
        private string m_BCC;
        private string m_BillingInformation;
        /// <summary>
        /// Plain-text body from the "Plain Text Email Body" column. The HTML and RTF forms are kept
        /// in their own fields, and none of the three is derived from another here.
        /// </summary>
        private string m_Body;
        private string m_BodyPrefix;
        /// <summary>
        /// Filled by int.Parse of the "Body Format" column; text that is not a whole number leaves
        /// it at 0.
        /// </summary>
        private int m_BodyFormat;
        private string m_Categories;
        private string m_CC;
        private string m_Companies;
        private string m_Contacts;
        private string m_ConversationIndex;
        private string m_ConversationTopic;
        /// <summary>
        /// Dates that are not read keep the value from initialize. Creation, deferred delivery,
        /// modification, received and sent times start at DateTime.MinValue; expiry, flag due and
        /// reminder times start at 4500-01-01. A field equal to one of those values was not filled
        /// from the row.
        /// </summary>
        private DateTime m_CreationTime;
        private DateTime m_DeferredDeliveryTime;
        private bool m_DeleteAfterSubmit;
        private bool m_DownloadPictures;
        private string m_EntryID;
        private DateTime m_ExpiryTime;
        /// <summary>
        /// Keeps only bit 1 and bit 8 of the "Flags" column and drops every other bit. Its value
        /// before reading is 1.
        /// </summary>
        private int m_Flags;
        private DateTime m_FlagDueBy;
        private int m_FlagIcon;
        private string m_FlagRequest;
        private int m_FlagStatus;
        private bool m_HidePaperClip;
        private string m_HTMLBody;
        /// <summary>
        /// Undecoded bytes of the HTML body. They are kept next to the decoded string m_HTMLBody,
        /// and both come from the same cell.
        /// </summary>
        private byte[] m_bytArrHtmlBody;
        /// <summary>
        /// Set from the row only when the value is 0, 1 or 2; any other number leaves the starting
        /// value of 1.
        /// </summary>
        private int m_Importance;
        /// <summary>
        /// Code page number from the "Internet Code Page" column, or 0 when that column is absent
        /// or not numeric.
        /// </summary>
        private int m_InternetCodepage;
        private DateTime m_LastModificationTime;
        private string m_Mileage;
        private bool m_Modified;
        private bool m_NoAging;
        private bool m_OriginatorDeliveryReportRequested;
        private int m_OutlookInternalVersion;
        private string m_OutlookVersion;
        private string m_Parent;
        /// <summary>
        /// Not filled from the row. The read state from the "Flags" column goes into m_UnRead
        /// instead, so m_Read and m_UnRead are kept apart and can disagree.
        /// </summary>
        private bool m_Read;
        private bool m_ReadReceiptRequested;
        private string m_ReceivedByEntryID;
        private string m_ReceivedByName;
        private string m_ReceivedOnBehalfOfEntryID;
        private string m_ReceivedOnBehalfOfName;
        private DateTime m_ReceivedTime;
        private bool m_RecipientReassignmentProhibited;
        private bool m_ReminderOverrideDefault;
        private bool m_ReminderPlaySound;
        private bool m_ReminderSet;
        private string m_ReminderSoundFile;
        private DateTime m_ReminderTime;
        private string m_ReplyRecipientNames;
        /// <summary>
        /// Text produced by running the "RTF Compressed Body" cell through
        /// GenericMessageItem.LzfuDecoderVersion2.
        /// </summary>
        private string m_RTFBody;
        private string m_SenderEmailAddress;
        private string m_SenderEmailType;
        /// <summary>
        /// Entry ID fields built from byte cells hold the bytes as hex digits with no separators.
        /// </summary>
        private string m_SenderEntryID;
        private string m_SenderName;
        /// <summary>
        /// Set from the row only when the value is 0, 1, 2 or 3; any other number leaves 0.
        /// </summary>
        private int m_Sensitivity;
        /// <summary>
        /// Starts as true in initialize and becomes false when bit 8 of the "Flags" column is set.
        /// </summary>
        private bool m_Sent;
        private DateTime m_SentOn;
        private string m_SentOnBehalfOfEmailAddress;
        private string m_SentOnBehalfOfEmailType;
        private string m_SentOnBehalfOfEntryID;
        private string m_SentOnBehalfOfName;
        /// <summary>
        /// Limited to the Int32 range because the column text goes through int.Parse.
        /// </summary>
        private int m_Size;
        private string m_Subject;
        private string m_Submitted;
        private string m_To;
        /// <summary>
        /// Starts as false and is set from bit 1 of the "Flags" column: true when the bit is clear.
        /// </summary>
        private bool m_UnRead;
        private string m_VotingOptions;
        private string m_VotingResponse;
        private string m_InetAcctID;
        private string m_InetAcctName;
        private string m_RemoteEID;
        private string m_XMailer;
        private string m_NextSendAcct;
        private string m_PrimarySentAcct;
        private string m_TransportMessageHeader;
        private string m_InternetMessageID;
        private string m_ListUnsubscribe;

        // Properties
        public int _Reserved4
        {

            // Plain accessor over the reserved field; no reading code here depends on its value.
            get { return m__Reserved4; }
            set { m__Reserved4 = value; }
        }

        public int _Reserved5
        {
            get { return m__Reserved5; }
            set { m__Reserved5 = value; }
        }

        public bool AlternateRecipientAllowed
        {
            get { return m_AlternateRecipientAllowed; }
            set { m_AlternateRecipientAllowed = value; }
        }
        public bool AutoForwarded
        {
            get { return m_AutoForwarded; }
            set { m_AutoForwarded = value; }
        }
        public string BCC
        {
            get { return m_BCC; }
            set { m_BCC = value; }
        }
        public string BillingInformation
        {
            get { return m_BillingInformation; }
            set { m_BillingInformation = value; }
        }
        /// <summary>
        /// Returns the plain-text body as read. It is null when the row had no non-empty "Plain
        /// Text Email Body" cell.
        /// </summary>
        public string Body
        {
            get { return m_Body; }
            set { m_Body = value; }
        }
        public string BodyPrefix
        {
            get { return m_BodyPrefix; }
            set { m_BodyPrefix = value; }
        }
        public int BodyFormat
        {
            get { return m_BodyFormat; }
            set { m_BodyFormat = value; }
        }
        public string Categories
        {
            get { return m_Categories; }
            set { m_Categories = value; }
        }
        public string CC
        {
            get { return m_CC; }
            set { m_CC = value; }
        }
        public string Companies
        {
            get { return m_Companies; }
            set { m_Companies = value; }
        }
        public string Contacts
        {
            get { return m_Contacts; }
            set { m_Contacts = value; }
        }
        public string ConversationIndex
        {
            get { return m_ConversationIndex; }
            set { m_ConversationIndex = value; }
        }
        public string ConversationTopic
        {
            get { return m_ConversationTopic; }
            set { m_ConversationTopic = value; }
        }
        public DateTime CreationTime
        {
            get { return m_CreationTime; }
            set { m_CreationTime = value; }
        }
        public DateTime DeferredDeliveryTime
        {
            get { return m_DeferredDeliveryTime; }
            set { m_DeferredDeliveryTime = value; }
        }
        public bool DeleteAfterSubmit
        {
            get { return m_DeleteAfterSubmit; }
            set { m_DeleteAfterSubmit = value; }
        }
        public bool DownloadPictures
        {
            get { return m_DownloadPictures; }
            set { m_DownloadPictures = value; }
        }
        public string EntryID
        {
            get { return m_EntryID; }
            set { m_EntryID = value; }
        }
        public DateTime ExpiryTime
        {
            get { return m_ExpiryTime; }
            set { m_ExpiryTime = value; }
        }
        /// <summary>
        /// Exposes the masked flag value, which is 0, 1, 8 or 9 after reading a "Flags" column, and
        /// 1 when there was none.
        /// </summary>
        public int Flags
        {
            get { return m_Flags; }
            set { m_Flags = value; }
        }
        public DateTime FlagDueBy
        {
            get { return m_FlagDueBy; }
            set { m_FlagDueBy = value; }
        }
        public int FlagIcon
        {
            get { return m_FlagIcon; }
            set { m_FlagIcon = value; }
        }
        public string FlagRequest
        {
            get { return m_FlagRequest; }
            set { m_FlagRequest = value; }
        }
        public int FlagStatus
        {
            get { return m_FlagStatus; }
            set { m_FlagStatus = value; }
        }
        public bool HidePaperClip
        {
            get { return m_HidePaperClip; }
            set { m_HidePaperClip = value; }
        }
        /// <summary>
        /// Decoded HTML text. The raw bytes behind it are exposed separately through
        /// ByteArrHtmlBody.
        /// </summary>
        public string HTMLBody
        {
            get { return m_HTMLBody; }
            set { m_HTMLBody = value; }
        }

        /// <summary>
        /// The getter and setter pass the array reference itself, so edits to the returned bytes
        /// change the item's copy. Assigning a new array does not update HTMLBody.
        /// </summary>
        public byte[] ByteArrHtmlBody
        {
            get { return m_bytArrHtmlBody; }
            set { m_bytArrHtmlBody = value; }
        }

        public int Importance
        {
            get { return m_Importance; }
            set { m_Importance = value; }
        }
        public int InternetCodepage
        {
            get { return m_InternetCodepage; }
            set { m_InternetCodepage = value; }
        }
        public DateTime LastModificationTime
        {
            get { return m_LastModificationTime; }
            set { m_LastModificationTime = value; }
        }
        /// <summary>
        /// Maps onto the inherited m_IPMClass. It starts as "IPM.Note" and is replaced by the "IPM
        /// Class" column when that column has text.
        /// </summary>
        public string MessageClass
        {
            get { return m_IPMClass; }
            set { m_IPMClass = value; }
        }
        public string Mileage
        {
            get { return m_Mileage; }
            set { m_Mileage = value; }
        }
        public bool Modified
        {
            get { return m_Modified; }
            set { m_Modified = value; }
        }
        public bool NoAging
        {
            get { return m_NoAging; }
            set { m_NoAging = value; }
        }
        public bool OriginatorDeliveryReportRequested
        {
            get { return m_OriginatorDeliveryReportRequested; }
            set { m_OriginatorDeliveryReportRequested = value; }
        }
        public int OutlookInternalVersion
        {
            get { return m_OutlookInternalVersion; }
            set { m_OutlookInternalVersion = value; }
        }
        public string OutlookVersion
        {
            get { return m_OutlookVersion; }
            set { m_OutlookVersion = value; }
        }
        public string Parent
        {
            get { return m_Parent; }
            set { m_Parent = value; }
        }
        /// <summary>
        /// Independent of UnRead: setting either one leaves the other unchanged.
        /// </summary>
        public bool Read
        {
            get { return m_Read; }
            set { m_Read = value; }
        }
        public bool ReadReceiptRequested
        {
            get { return m_ReadReceiptRequested; }
            set { m_ReadReceiptRequested = value; }
        }
        public string ReceivedByEntryID
        {
            get { return m_ReceivedByEntryID; }
            set { m_ReceivedByEntryID = value; }
        }
        public string ReceivedByName
        {
            get { return m_ReceivedByName; }
            set { m_ReceivedByName = value; }
        }
        public string ReceivedOnBehalfOfEntryID
        {
            get { return m_ReceivedOnBehalfOfEntryID; }
            set { m_ReceivedOnBehalfOfEntryID = value; }
        }
        public string ReceivedOnBehalfOfName
        {
            get { return m_ReceivedOnBehalfOfName; }
            set { m_ReceivedOnBehalfOfName = value; }
        }
        public DateTime ReceivedTime
        {
            get { return m_ReceivedTime; }
            set { m_ReceivedTime = value; }
        }
        public bool RecipientReassignmentProhibited
        {
            get { return m_RecipientReassignmentProhibited; }
            set { m_RecipientReassignmentProhibited = value; }
        }
        /// <summary>
        /// Exposes the inherited m_Recipients list. The setter replaces the list reference rather
        /// than copying its entries.
        /// </summary>
        public ArrayList Recipients
        {
            get { return m_Recipients; }
            set { m_Recipients = value; }
        }
        public bool ReminderOverrideDefault
        {
            get { return m_ReminderOverrideDefault; }
            set { m_ReminderOverrideDefault = value; }
        }
        public bool ReminderPlaySound
        {
            get { return m_ReminderPlaySound; }
            set { m_ReminderPlaySound = value; }
        }
        public bool ReminderSet
        {
            get { return m_ReminderSet; }
            set { m_ReminderSet = value; }
        }
        public string ReminderSoundFile
        {
            get { return m_ReminderSoundFile; }
            set { m_ReminderSoundFile = value; }
        }
        public DateTime ReminderTime
        {
            get { return m_ReminderTime; }
            set { m_ReminderTime = value; }
        }
        public string ReplyRecipientNames
        {
            get { return m_ReplyRecipientNames; }
            set { m_ReplyRecipientNames = value; }
        }
        /// <summary>
        /// Holds whatever text the LZFU decoder produced, or null if the row had no compressed RTF
        /// cell.
        /// </summary>
        public string RTFBody
        {
            get { return m_RTFBody; }
            set { m_RTFBody = value; }
        }
        public string SenderEmailAddress
        {
            get { return m_SenderEmailAddress; }
            set { m_SenderEmailAddress = value; }
        }
        public string SenderEmailType
        {
            get { return m_SenderEmailType; }
            set { m_SenderEmailType = value; }
        }
        public string SenderEntryID
        {
            get { return m_SenderEntryID; }
            set { m_SenderEntryID = value; }
        }
        public string SenderName
        {
            get { return m_SenderName; }
            set { m_SenderName = value; }
        }
        public int Sensitivity
        {
            get { return m_Sensitivity; }
            set { m_Sensitivity = value; }
        }
        /// <summary>
        /// Reflects bit 8 of the "Flags" column after reading, otherwise the starting value true.
        /// </summary>
        public bool Sent
        {
            get { return m_Sent; }
            set { m_Sent = value; }
        }
        public DateTime SentOn
        {
            get { return m_SentOn; }
            set { m_SentOn = value; }
        }
        public string SentOnBehalfOfEmailAddress
        {
            get { return m_SentOnBehalfOfEmailAddress; }
            set { m_SentOnBehalfOfEmailAddress = value; }
        }
        public string SentOnBehalfOfEmailType
        {
            get { return m_SentOnBehalfOfEmailType; }
            set { m_SentOnBehalfOfEmailType = value; }
        }
        public string SentOnBehalfOfEntryID
        {
            get { return m_SentOnBehalfOfEntryID; }
            set { m_SentOnBehalfOfEntryID = value; }
        }
        public string SentOnBehalfOfName
        {
            get { return m_SentOnBehalfOfName; }
            set { m_SentOnBehalfOfName = value; }
        }
        /// <summary>
        /// Size as read from "Message Size"; 0 when the column is missing or not a valid Int32.
        /// </summary>
        public int Size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }
        public string Subject
        {
            get { return m_Subject; }
            set { m_Subject = value; }
        }
        public string Submitted
        {
            get { return m_Submitted; }
            set { m_Submitted = value; }
        }
        public string To
        {
            get { return m_To; }
            set { m_To = value; }
        }
        /// <summary>
        /// Reflects bit 1 of the "Flags" column after reading, otherwise the starting value false.
        /// </summary>
        public bool UnRead
        {
            get { return m_UnRead; }
            set { m_UnRead = value; }
        }
        public string VotingOptions
        {
            get { return m_VotingOptions; }
            set { m_VotingOptions = value; }
        }
        public string VotingResponse
        {
            get { return m_VotingResponse; }
            set { m_VotingResponse = value; }
        }
        public string InetAcctID
        {
            get
            {
                return m_InetAcctID;
            }
            set
            {
                m_InetAcctID = value;
            }
        }
        public string InetAcctName
        {
            get
            {
                return m_InetAcctName;
            }
            set
            {
                m_InetAcctName = value;
            }
        }
        public string RemoteEID
        {
            get
            {
                return m_RemoteEID;
            }
            set
            {
                m_RemoteEID = value;
            }
        }
        public string XMailer
        {
            get
            {
                return m_XMailer;
            }
            set
            {
                m_XMailer = value;
            }
        }
        public string NextSendAcct
        {
            get
            {
                return m_NextSendAcct;
            }
            set
            {
                m_NextSendAcct = value;
            }
        }
        public string PrimarySentAcct
        {
            get
            {
                return m_PrimarySentAcct;
            }
            set
            {
                m_PrimarySentAcct = value;
            }
        }
        public string TransportMessageHeader
        {
            get
            {
                return m_TransportMessageHeader;
            }
            set
            {
                m_TransportMessageHeader = value;
            }
        }
        public string InternetMessageID
        {
            get
            {
                return m_InternetMessageID;
            }
            set
            {
                m_InternetMessageID = value;
            }
        }

        public string ListUnsubscribe
        {
            get
            {
                return m_ListUnsubscribe;
            }
            set
            {
                m_ListUnsubscribe = value;
            }
        }

        /// <summary>
        /// Only code in the same assembly can build an item. initialize must run first, because
        /// each reader only overwrites the fields for the data it finds, and anything it skips
        /// falls back to the values set there.
        /// </summary>
        internal EmailItem(long p_msgID, DataRow p_objDataRow, System.Data.DataTable p_Attachments, System.Data.DataTable p_Recipients)
        {
            initialize();
            ///To find if we deleted the item.

            this.m_IsDeleted = true;
            // The message ID and both tables are stored on inherited fields before any reading
            // starts, so the item holds them whatever the readers find.
            this.m_msgID = p_msgID;
            ///For attachments and recipients
            this.m_msgAttachments = p_Attachments;
            this.m_msgRecipients = p_Recipients;
            this.m_IsDeleted = true;
            ///For recipients
            readRecipients(p_Recipients);
            ///For various mail items
            readMailProperties(p_objDataRow);
            ///For attachment items.
            readAttachments(p_Attachments);
        }

        /// <summary>
        /// Walks the row's table columns in column order and uses each column name to pick a target
        /// field. Each column is handled inside its own try block. A bad value in one column, such
        /// as text that int.Parse or DateTime.Parse rejects or a cell that is not a byte array,
        /// leaves only that field at its previous value, and the loop goes on. Returns true once
        /// every column has been visited.
        /// </summary>
        private bool readMailProperties(DataRow p_objDataRow)
        {
            string strPidLidKeyWords = string.Empty;
            string strPidNameKeyWords = string.Empty;
            foreach (DataColumn objDc in p_objDataRow.Table.Columns)
            {
                try
                {
                    // Cells that are DBNull or whose text is empty are skipped before the switch,
                    // so no case sees them. Byte array cells pass this test because their ToString
                    // gives the type name, which is never empty.
                    if (p_objDataRow[objDc.ColumnName] == DBNull.Value || p_objDataRow[objDc.ColumnName].ToString() == null || p_objDataRow[objDc.ColumnName].ToString() == string.Empty)
                    {
                        continue;
                    }
                    // Matching uses the exact, case-sensitive column name; a column whose name is
                    // not listed falls through and is ignored.
                    switch (objDc.ColumnName)
                    {
                        // Yes/no columns all follow one rule: only the text "1" gives true, and
                        // "0", "True" or any other text gives false.
                        case "PrAlternate Recipient Allowed":
                            if (p_objDataRow[objDc].ToString() == "1")
                            {
                                m_AlternateRecipientAllowed = true;
                            }
                            else
                            {
                                m_AlternateRecipientAllowed = false;
                            }
                            break;
                        case "BCC Addresses":
                            m_BCC = p_objDataRow[objDc].ToString();
                            break;
                        case "Billing Information":
                            m_BillingInformation = p_objDataRow[objDc].ToString();
                            break;
                        case "Plain Text Email Body":
                            m_Body = p_objDataRow[objDc].ToString();
                            break;
                        case "Body Prefix":
                            m_BodyPrefix = p_objDataRow[objDc].ToString();
                            break;
                        case "Body Format":
                            // For example, "2" becomes 2; text such as "html" throws, and the
                            // catch below leaves the field at 0.
                            m_BodyFormat = int.Parse(p_objDataRow[objDc].ToString());
                            break;
                        // The "Keywords" column fills the categories field.
                        case "Keywords":
                            m_Categories = p_objDataRow[objDc].ToString();
                            break;
                        case "CC Addresses":
                            m_CC = p_objDataRow[objDc].ToString();
                            break;
                        case "Task Companies":
                            m_Companies = p_objDataRow[objDc].ToString();
                            break;
                        case "Contacts":
                            m_Contacts = p_objDataRow[objDc].ToString();
                            break;
                        case "Conversation Index":
                            m_ConversationIndex = p_objDataRow[objDc].ToString();
                            break;
                        case "Conversation Topic":
                            m_ConversationTopic = p_objDataRow[objDc].ToString();
                            break;
                        // Date columns are parsed with DateTime.Parse under the current culture,
                        // so the same text can give another date or fail on a machine with
                        // different regional settings. On failure the field keeps its starting
                        // value.
                        case "Creation Date":
                            if (p_objDataRow[objDc] != DBNull.Value)
                            {
                                if (p_objDataRow[objDc].ToString() != "")
                                {
                                    m_CreationTime = DateTime.Parse(p_objDataRow[objDc].ToString());
                                }
                            }
                            break;
                        case "PrEntry ID":
                            m_EntryID = p_objDataRow[objDc].ToString();
                            break;
                        // This column fills the flag due date, not m_ReminderTime, which is read
                        // from the separate "Reminder Time" column.
                        case "Appointment Reminder Time":
                            if (p_objDataRow[objDc] != DBNull.Value)
                            {
                                if (p_objDataRow[objDc].ToString() != "")
                                {
                                    m_FlagDueBy = DateTime.Parse(p_objDataRow[objDc].ToString());
                                }
                            }
                            break;
                        case "PR_FLAG_ICON":
                            // Stored as parsed, with no range check, unlike importance and
                            // sensitivity.
                            m_FlagIcon = int.Parse(p_objDataRow[objDc].ToString());
                            break;
                        case "FollowUp":
                            m_FlagRequest = p_objDataRow[objDc].ToString();
                            break;
                        case "Flags":
                            // For example, a value of 9 (bits 1 and 8 set) gives m_Flags 9, UnRead
                            // false and Sent false. A value of 4 gives m_Flags 0, UnRead true and
                            // Sent true, because bit 4 is not copied.
                            int intVal = int.Parse(p_objDataRow[objDc].ToString());
                            int intFlag = 0;
                            if ((intVal & 1) == 1)
                            {
                                intFlag = intFlag | 1;
                            }
                            // UnRead is true exactly when bit 1 is clear.
                            this.m_UnRead = ((intVal & 1) == 1) ? false : true;

                            if ((intVal & 8) == 8)
                            {
                                intFlag = intFlag | 8;
                            }
                            // Sent is true exactly when bit 8 is clear, and it replaces the
                            // starting value true.
                            this.m_Sent = ((intVal & 8) == 8) ? false : true;
                            this.m_Flags = intFlag;
                            break;
                        case "Hide Attachments":
                            if (p_objDataRow[objDc].ToString() == "1")
                            {
                                this.m_HidePaperClip = true;
                            }
                            else
                            {
                                this.m_HidePaperClip = false;
                            }
                            break;
                        // The raw bytes are kept unchanged in ByteArrHtmlBody. For the text form,
                        // the bytes are decoded with the code page from the "Internet Code Page"
                        // column, or as ISO-8859-1 when none is usable; then byte 0xE9 becomes
                        // "é". If the cell does not hold a byte[], the cast throws and neither HTML
                        // field is set.
                        case "HTML Email Body":
                            // The stored array is the same reference the DataRow holds, not a
                            // copy.
                            this.m_bytArrHtmlBody = (byte[])p_objDataRow[objDc];
                            // GetHtmlEncoding receives the whole row, so the code page can be
                            // found even if its column comes after this one in the loop.
                            this.m_HTMLBody = GetHtmlEncoding(p_objDataRow).GetString((byte[])p_objDataRow[objDc]);
                            break;
                        case "Importance Level":
                            // For example, "2" is stored as 2, while "5" parses but lies outside 0
                            // to 2, so the starting value 1 stays.
                            int intRead = int.Parse(p_objDataRow[objDc].ToString());
                            if (intRead == 2 || intRead == 1 || intRead == 0)
                            {
                                this.m_Importance = intRead;
                            }
                            break;
                        case "Internet Code Page":
                            // Only this field is set here; the HTML decoding above does not read
                            // it.
                            this.m_InternetCodepage = int.Parse(p_objDataRow[objDc].ToString());
                            break;
                        case "Modification Date":
                            if (p_objDataRow[objDc] != DBNull.Value)
                            {
                                if (p_objDataRow[objDc].ToString() != "")
                                {
                                    m_LastModificationTime = DateTime.Parse(p_objDataRow[objDc].ToString());
                                }
                            }
                            break;
                        case "IPM Class":
                            // Replaces the "IPM.Note" starting value with the class text from the
                            // row.
                            m_IPMClass = p_objDataRow[objDc].ToString();
                            break;
                        case "Mileage":
                            this.m_Mileage = p_objDataRow[objDc].ToString();
                            break;
                        case "No Aging":
                            if (p_objDataRow[objDc].ToString() == "1")
                            {
                                this.m_NoAging = true;
                            }
                            else
                            {
                                this.m_NoAging = false;
                            }
                            break;
                        case "Global Delivery Report":
                            if (p_objDataRow[objDc].ToString() == "1")
                            {
                                this.m_OriginatorDeliveryReportRequested = true;
                            }
                            else
                            {
                                this.m_OriginatorDeliveryReportRequested = false;
                            }
                            break;
                        case "Outllok Internal Version":
                            // Matched against the column name exactly as spelled in this case
                            // label, so only a column with that spelling fills the internal
                            // version number.
                            this.m_OutlookInternalVersion = int.Parse(p_objDataRow[objDc].ToString());
                            break;
                        case "Outlook Version":
                            this.m_OutlookVersion = p_objDataRow[objDc].ToString();
                            break;
                        case "Read Receipt":
                            if (p_objDataRow[objDc].ToString() == "1")
                            {
                                this.m_ReadReceiptRequested = true;
                            }
                            else
                            {
                                this.m_ReadReceiptRequested = false;
                            }
                            break;
                        case "Outlook Recipient Structure Name":
                            // The received-by name comes from the "Outlook Recipient Structure
                            // Name" column; no column fills the matching received-by entry ID.
                            this.m_ReceivedByName = p_objDataRow[objDc].ToString();
                            break;
                        case "Date":
                            if (p_objDataRow[objDc] != DBNull.Value)
                            {
                                if (p_objDataRow[objDc].ToString() != "")
                                {
                                    // The plain "Date" column gives the received time, while the
                                    // sent time comes from "Submit date".
                                    m_ReceivedTime = DateTime.Parse(p_objDataRow[objDc].ToString());
                                }
                            }
                            break;
                        case "Reassignment Prohibited":
                            if (p_objDataRow[objDc].ToString() == "1")
                            {
                                this.m_RecipientReassignmentProhibited = true;
                            }
                            else
                            {
                                this.m_RecipientReassignmentProhibited = false;
                            }
                            break;
                        case "Reminder Alarm":
                            if (p_objDataRow[objDc].ToString() == "1")
                            {
                                this.m_ReminderSet = true;
                            }
                            else
                            {
                                this.m_ReminderSet = false;
                            }
                            break;
                        case "Reminder Time":
                            if (p_objDataRow[objDc] != DBNull.Value)
                            {
                                if (p_objDataRow[objDc].ToString() != "")
                                {
                                    m_ReminderTime = DateTime.Parse(p_objDataRow[objDc].ToString());
                                }
                            }
                            break;
                        case "RTF Compressed Body":
                            string strRTFBody;
                            // The cast needs a byte array cell. Whatever text the decoder writes
                            // to strRTFBody is stored unchanged.
                            GenericMessageItem.LzfuDecoderVersion2((byte[])p_objDataRow[objDc], out strRTFBody);
                            this.m_RTFBody = strRTFBody;
                            break;
                        case "Second Sender Address":
                            // The "Second Sender ..." columns fill the Sender fields, while the
                            // plain "Sender ..." columns below fill the SentOnBehalfOf fields.
                            this.m_SenderEmailAddress = p_objDataRow[objDc].ToString();
                            break;
                        case "Second Sender Access Method":
                            this.m_SenderEmailType = p_objDataRow[objDc].ToString();
                            break;
                        case "Second Sender Structure":
                            // The bytes become uppercase hex pairs with the dashes removed. For
                            // example, bytes 0x0A and 0xFF give "0AFF", so the string is twice the
                            // byte count in length.
                            this.m_SenderEntryID = (((byte[])p_objDataRow[objDc]) == null) ? "" : BitConverter.ToString((byte[])p_objDataRow[objDc]).Replace("-", "");
                            break;
                        case "Second Sender Structure Name":
                            this.m_SenderName = p_objDataRow[objDc].ToString();
                            break;
                        case "Sensitivity":
                            int intSensitivity = int.Parse(p_objDataRow[objDc].ToString());
                            if (intSensitivity == 3 || intSensitivity == 0 || intSensitivity == 1 || intSensitivity == 2)
                            {
                                // Only 0 to 3 is kept. For example, "7" parses but is dropped,
                                // which leaves 0.
                                this.m_Sensitivity = intSensitivity;
                            }
                            break;
                        case "Submit date":
                            if (p_objDataRow[objDc] != DBNull.Value)
                            {
                                if (p_objDataRow[objDc].ToString() != "")
                                {
                                    m_SentOn = DateTime.Parse(p_objDataRow[objDc].ToString());
                                }
                            }
                            break;
                        case "Sender Address":
                            this.m_SentOnBehalfOfEmailAddress = p_objDataRow[objDc].ToString();
                            break;
                        case "Sender Access Method":
                            this.m_SentOnBehalfOfEmailType = p_objDataRow[objDc].ToString();
                            break;
                        case "Sender Structure":
                            // Same hex conversion as the second sender structure. For example,
                            // three bytes give a six-character string.
                            this.m_SentOnBehalfOfEntryID = (((byte[])p_objDataRow[objDc]) == null) ? "" : BitConverter.ToString((byte[])p_objDataRow[objDc]).Replace("-", "");
                            break;
                        case "Sender Structure Name":
                            this.m_SentOnBehalfOfName = p_objDataRow[objDc].ToString();
                            break;
                        case "Message Size":
                            // A value above Int32.MaxValue makes int.Parse throw, and the catch
                            // leaves the size at 0.
                            this.m_Size = int.Parse(p_objDataRow[objDc].ToString());
                            break;
                        case "Email Subject":
                            this.m_Subject = p_objDataRow[objDc].ToString();
                            break;
                        case "Sent To Address":
                            this.m_To = p_objDataRow[objDc].ToString();
                            break;
                        case "Email InetAcctID":
                            this.m_InetAcctID = p_objDataRow[objDc].ToString();
                            break;
                        case "Email InetAcctName":
                            this.m_InetAcctName = p_objDataRow[objDc].ToString();
                            break;
                        case "Email RemoteEID":
                            // Same hex form as the structure columns, but with no null test before
                            // BitConverter.
                            this.m_RemoteEID = BitConverter.ToString((byte[])p_objDataRow[objDc]).Replace("-", "");
                            break;
                        case "x-mailer":
                            this.m_XMailer = p_objDataRow[objDc].ToString();
                            break;
                        case "Email NextSendAcct":
                            this.m_NextSendAcct = p_objDataRow[objDc].ToString();
                            break;
                        case "Email PrimarySendAcct":
                            this.m_PrimarySentAcct = p_objDataRow[objDc].ToString();
                            break;
                        case "Email Header":
                            // The whole header block is kept as one string; it is not split into
                            // separate headers here.
                            this.m_TransportMessageHeader = p_objDataRow[objDc].ToString();
                            break;
                        case "Message ID":
                            this.m_InternetMessageID = p_objDataRow[objDc].ToString();
                            break;
                        case "PR_LIST_UNSUBSCRIBE_W":
                            this.m_ListUnsubscribe = p_objDataRow[objDc].ToString();
                            break;
                    }
                }
                catch (Exception)
                {
                }
            }
            // Reached after the loop over all columns. Failures inside a column never change this
            // result.
            return true;
        }
        #region ITEM INITIALIZATION
        /// <summary>
        /// Sets the item's fields, along with the inherited message class, to known starting values
        /// so that anything the readers do not fill has a predictable value. m_BodyPrefix,
        /// m_Contacts and m_bytArrHtmlBody are not set here and keep the language defaults.
        /// </summary>
        private void initialize()
        {
            this.m__Reserved4 = 0;
            this.m__Reserved5 = 0;
            this.m_AlternateRecipientAllowed = false;
            this.m_AutoForwarded = false;
            this.m_BCC = null;
            this.m_BillingInformation = null;
            this.m_Body = null;
            this.m_BodyFormat = 0;
            this.m_Categories = null;
            this.m_CC = null;
            this.m_Companies = null;
            this.m_ConversationIndex = null;
            this.m_ConversationTopic = null;
            this.m_CreationTime = DateTime.MinValue;
            this.m_DeferredDeliveryTime = DateTime.MinValue;
            this.m_DeleteAfterSubmit = false;
            this.m_DownloadPictures = false;
            this.m_EntryID = null;
            // Expiry, flag due and reminder times instead default to a far-future date. This keeps
            // them apart from the MinValue defaults. The date is built from fixed numbers,
            // independent of the current culture.
            this.m_ExpiryTime = new DateTime(4500, 1, 1);
            // Starts at 1, so an item whose row has no "Flags" column reports bit 1 set.
            this.m_Flags = 1;
            this.m_FlagDueBy = new DateTime(4500, 1, 1);
            this.m_FlagIcon = 0;
            this.m_FlagRequest = null;
            this.m_FlagStatus = 0;
            this.m_HidePaperClip = false;
            this.m_HTMLBody = null;
            // Importance starts at 1. A read value of 0, 1 or 2 replaces it.
            this.m_Importance = 1;
            // Default message class, used unless the row supplies "IPM Class".
            this.m_IPMClass = "IPM.Note";
            this.m_InternetCodepage = 0;
            this.m_LastModificationTime = DateTime.MinValue;
            this.m_Mileage = null;
            this.m_Modified = false;
            this.m_NoAging = false;
            this.m_OriginatorDeliveryReportRequested = false;
            this.m_OutlookInternalVersion = 0;
            this.m_OutlookVersion = null;
            this.m_Parent = null;
            this.m_Read = false;
            this.m_ReadReceiptRequested = false;
            this.m_ReceivedByEntryID = null;
            this.m_ReceivedByName = null;
            this.m_ReceivedOnBehalfOfEntryID = null;
            this.m_ReceivedOnBehalfOfName = null;
            this.m_ReceivedTime = DateTime.MinValue;
            this.m_RecipientReassignmentProhibited = false;
            this.m_ReminderOverrideDefault = false;
            this.m_ReminderPlaySound = false;
            this.m_ReminderSet = false;
            this.m_ReminderSoundFile = null;
            this.m_ReminderTime = new DateTime(4500, 1, 1);
            this.m_ReplyRecipientNames = null;
            this.m_RTFBody = null;
            this.m_SenderEmailAddress = null;
            this.m_SenderEmailType = null;
            this.m_SenderEntryID = null;
            this.m_SenderName = null;
            this.m_Sensitivity = 0;
            // Sent starts as true, and UnRead as false further down. A "Flags" column can change
            // both.
            this.m_Sent = true;
            this.m_SentOn = DateTime.MinValue;
            this.m_SentOnBehalfOfEmailAddress = null;
            this.m_SentOnBehalfOfEmailType = null;
            this.m_SentOnBehalfOfEntryID = null;
            this.m_SentOnBehalfOfName = null;
            this.m_Size = 0;
            this.m_Subject = null;
            this.m_Submitted = null;
            this.m_To = null;
            this.m_UnRead = false;
            this.m_VotingOptions = null;
            this.m_VotingResponse = null;
            this.m_InetAcctID = null;
            this.m_InetAcctName = null;
            this.m_RemoteEID = null;
            this.m_XMailer = null;
            this.m_NextSendAcct = null;
            this.m_PrimarySentAcct = null;
            this.m_TransportMessageHeader = null;
            this.m_InternetMessageID = null;
            this.m_ListUnsubscribe = null;
        }
        #endregion //ITEM INITIALIZATION
    }
}
