/*
 * Builds a sticky-note message object from one database row of message properties and a table of
 * that message's attachments. The constructor first resets every note field to a fixed default. It
 * then walks the row's columns and copies each recognised, non-empty value into its field, turning
 * text into numbers, dates, flag bits and hex strings on the way. Last, it hands the attachment
 * table to the inherited attachment reader. Conversion errors are caught one column at a time, so
 * a bad value leaves only that field at its default. After construction every public property
 * reads or writes a single backing field with no checks.
 */
using System;
using System.Text;
using System.Linq;
using System.Data;
using System.Runtime.CompilerServices;

using PrinoVex.Recovery.Email;
using PrinoVex;

namespace PrinoVex.Recovery.Email
{
    /// <summary>
    /// Note item that adds one private field and one get/set property per note attribute. The
    /// message ID, deletion flag, attachment table, message class and the helpers readAttachments,
    /// LzfuDecoderVersion2 and GetHtmlEncoding come from its base classes. The [Serializable] mark
    /// lets field-based serializers store the private fields below.
    /// </summary>
    [Serializable]
    public class NoteItem : GenericMessageItem
    {
        #region Constructors/Destructor
        /// <summary>
        /// constructor for notes items for use with recovery from database
        /// </summary>
        /// <param name="p_msgID">ID of the message used in creating the string</param>
        /// <param name="p_objDataRow">datarow retrieved from messages &amp; property tables containing</param>
        /// <remarks>all message properties</remarks>
        /// <param name="p_Attachments">attachment table containing all attachments for the message</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal NoteItem(long p_msgID, DataRow p_objDataRow, DataTable p_Attachments)
        {
            // initialize must run first. readNoteProperties only overwrites fields whose columns
            // are present and non-empty, so every other field keeps the value set here. Calling
            // initialize after the reader would wipe the parsed values back to defaults.
            this.initialize();
            m_IsDeleted = true;
            // The ID and the attachment table go into inherited fields before any parsing, so they
            // are set even when the row is null. The same table reference is kept here and is also
            // passed to readAttachments after the properties are read.
            m_msgID = p_msgID;
            m_msgAttachments = p_Attachments;
            // The deletion flag ends false for every item this constructor builds, because the
            // earlier true is overwritten before either reader runs, and readNoteProperties never
            // touches it. The bool that readNoteProperties returns is discarded. With a null row
            // the note keeps all defaults, and its attachments are still loaded.
            m_IsDeleted = false;

            //read the notes properties
            this.readNoteProperties(p_objDataRow);

            //load the attachments
            this.readAttachments(p_Attachments);
        }
        #endregion Constructors/Destructor

        #region Variables
        /// <summary>
        /// Integer slot exposed as _Reserved4. No column sets it, so it stays 0 unless a caller
        /// assigns it; the same holds for m__Reserved5.
        /// </summary>
        private int m__Reserved4;
        private int m__Reserved5;
        private bool m_AlternateRecipientAllowed;
        private bool m_AutoForwarded;
        /// <summary>
        /// Recipient text is the column text unchanged, with no splitting or parsing. After
        /// construction, null means the row had no non-empty value for that column; this applies to
        /// the CC and To fields as well.
        /// </summary>
        private string m_BCC;
        private string m_BillingInformation;
        /// <summary>
        /// Plain text body, copied from the "Plain Text Email Body" column. It is kept separate
        /// from the HTML and RTF bodies, and nothing here keeps the three in step.
        /// </summary>
        private string m_Body;
        private int m_BodyFormat;
        private string m_Categories;
        private string m_CC;
        /// <summary>
        /// After parsing, this holds 0 to 4, because any other parsed number is replaced by 3. The
        /// Color setter does not apply that limit.
        /// </summary>
        private int m_Color;
        private string m_Companies;
        private string m_Contacts;
        private string m_ConversationIndex;
        private string m_ConversationTopic;
        /// <summary>
        /// Filled from the "Creation Date" column by a culture-dependent parse. It stays
        /// DateTime.MinValue when the column is missing, empty or unparsable.
        /// </summary>
        private System.DateTime m_CreationTime;
        /// <summary>
        /// No column maps to this field, so after construction it always holds the 1 January 4500
        /// default from initialize.
        /// </summary>
        private DateTime m_DeferredDeliveryTime;
        private bool m_DeleteAfterSubmit;
        private bool m_DownloadPictures;
        /// <summary>
        /// No column maps to the entry ID, so it stays null unless a caller sets it.
        /// </summary>
        private string m_EntryID;
        private System.DateTime m_ExpiryTime;
        /// <summary>
        /// After a "Flags" column is parsed, only bits 1 and 8 of the stored value can be set. For
        /// example, an input of 15 is stored as 9.
        /// </summary>
        private int m_Flags;
        /// <summary>
        /// Despite the field name, it is filled from the "Appointment Reminder Time" column.
        /// Otherwise it keeps the 4500 default.
        /// </summary>
        private System.DateTime m_FlagDueBy;
        private int m_FlagIcon;
        private string m_FlagRequest;
        private int m_FlagStatus;
        private int m_Height;
        private bool m_HidePaperClip;
        /// <summary>
        /// Text decoded from the bytes of the "HTML Email Body" column. It is null when that column
        /// is missing, empty, not a byte array, or fails to decode.
        /// </summary>
        private string m_HTMLBody;
        /// <summary>
        /// The reader only ever stores 0, 1 or 2 here. Any other parsed number leaves the previous
        /// value, which is 1 by default.
        /// </summary>
        private int m_Importance;
        /// <summary>
        /// The code page number as read from the row. HTML decoding takes the row itself rather
        /// than this field, so the order of the two columns does not affect the decoding.
        /// </summary>
        private int m_InternetCodepage;
        private System.DateTime m_LastModificationTime;
        private int m_Left;
        private string m_Mileage;
        private bool m_Modified;
        private bool m_NoAging;
        private bool m_OriginatorDeliveryReportRequested;
        private int m_OutlookInternalVersion;
        private string m_OutlookVersion;
        /// <summary>
        /// Mirrors bit 1 of the "Flags" column when that column is present. Without it, the field
        /// keeps true from initialize.
        /// </summary>
        private bool m_Read;
        private bool m_ReadReceiptRequested;
        private string m_ReceivedByEntryID;
        private string m_ReceivedByName;
        private string m_ReceivedOnBehalfOfEntryID;
        private string m_ReceivedOnBehalfOfName;
        private System.DateTime m_ReceivedTime;
        private bool m_RecipientReassignmentProhibited;
        private bool m_ReminderOverrideDefault;
        private bool m_ReminderPlaySound;
        private bool m_ReminderSet;
        private string m_ReminderSoundFile;
        private System.DateTime m_ReminderTime;
        private string m_ReplyRecipientNames;
        /// <summary>
        /// Receives the string that LzfuDecoderVersion2 produces from the "RTF Compressed Body"
        /// bytes. It stays null if the cast or the decoder throws.
        /// </summary>
        private string m_RTFBody;
        private string m_SenderEmailAddress;
        private string m_SenderEmailType;
        /// <summary>
        /// Uppercase hex of the sender structure bytes, with no separators. Bytes 0x0A, 0x1B give
        /// "0A1B".
        /// </summary>
        private string m_SenderEntryID;
        private string m_SenderName;
        /// <summary>
        /// The reader only stores 0 to 3 here. Any other parsed number leaves the default of 0.
        /// </summary>
        private int m_Sensitivity;
        /// <summary>
        /// Set to true when bit 8 of "Flags" is clear and to false when it is set. Without a
        /// "Flags" column, it stays false.
        /// </summary>
        private bool m_Sent;
        private System.DateTime m_SentOn;
        private string m_SentOnBehalfOfEmailAddress;
        private string m_SentOnBehalfOfEmailType;
        private string m_SentOnBehalfOfEntryID;
        private string m_SentOnBehalfOfName;
        /// <summary>
        /// Parsed with int.Parse, so a size above int.MaxValue throws OverflowException. That
        /// exception is swallowed and the size stays 0.
        /// </summary>
        private int m_Size;
        private string m_Subject;
        private bool m_Submitted;
        private string m_To;
        private int m_Top;
        /// <summary>
        /// Not derived from "Flags" or any other column. It stays false after construction even
        /// when Read is false.
        /// </summary>
        private bool m_UnRead;
        private string m_VotingOptions;
        private string m_VotingResponse;
        private int m_Width;
        /// <summary>
        /// Filled only when the "Task Mode" column holds a string. A column of any other type
        /// throws on the cast and leaves 0.
        /// </summary>
        private int m_TaskMode;
        /// <summary>
        /// Defaults to 1. Like TaskMode, it is replaced only when the "Priority" column holds a
        /// string that parses as an integer.
        /// </summary>
        private int m_Priority;
        private bool m_HasAttachment;

        #endregion Const/Dest/Var/enum
        #region Properties

        /// <summary>
        /// Exposes m__Reserved4 with no validation. The row reader never assigns it, so its value
        /// comes only from initialize or from callers.
        /// </summary>
        public int _Reserved4
        {
            // NoInlining stops the JIT from folding this accessor into its callers, so every call
            // stays a separate call. The same attribute is on every accessor and method in this
            // class.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m__Reserved4; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m__Reserved4 = value; }

        }

        public int _Reserved5
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m__Reserved5; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m__Reserved5 = value; }

        }

        public bool AlternateRecipientAllowed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_AlternateRecipientAllowed; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_AlternateRecipientAllowed = value; }

        }

        public bool AutoForwarded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_AutoForwarded; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_AutoForwarded = value; }

        }

        public string BCC
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_BCC; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_BCC = value; }

        }

        public string BillingInformation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_BillingInformation; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_BillingInformation = value; }

        }


        public string Body
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Body; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_Body = value; }

        }

        public int BodyFormat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_BodyFormat; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_BodyFormat = value; }

        }

        public string Categories
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Categories; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_Categories = value; }

        }

        public string CC
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_CC; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_CC = value; }

        }

        /// <summary>
        /// The setter stores any integer as given. A caller can set 9 here, although the row reader
        /// would have turned a parsed 9 into 3.
        /// </summary>
        public int Color
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Color; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_Color = value; }

        }

        public string Companies
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Companies; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_Companies = value; }

        }

        public string Contacts
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Contacts; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_Contacts = value; }

        }

        public string ConversationIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ConversationIndex; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_ConversationIndex = value; }
        }
        public string ConversationTopic
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ConversationTopic; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_ConversationTopic = value; }
        }
        public System.DateTime CreationTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_CreationTime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_CreationTime = value; }
        }

        public System.DateTime DeferredDeliveryTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_DeferredDeliveryTime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_DeferredDeliveryTime = value; }
        }

        public bool DeleteAfterSubmit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_DeleteAfterSubmit; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_DeleteAfterSubmit = value; }
        }
        public bool DownloadPictures
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_DownloadPictures; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_DownloadPictures = value; }
        }
        public string EntryID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_EntryID; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_EntryID = value; }
        }
        public System.DateTime ExpiryTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ExpiryTime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_ExpiryTime = value; }
        }

        /// <summary>
        /// The getter returns whatever was last stored. After construction from a row with a
        /// "Flags" column, that is the masked value holding only bits 1 and 8.
        /// </summary>
        public int Flags
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Flags; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_Flags = value; }
        }

        public System.DateTime FlagDueBy
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_FlagDueBy; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_FlagDueBy = value; }
        }
        public int FlagIcon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_FlagIcon; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_FlagIcon = value; }
        }
        public string FlagRequest
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_FlagRequest; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_FlagRequest = value; }
        }


        public int FlagStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_FlagStatus; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_FlagStatus = value; }
        }


        public int Height
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Height; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_Height = value; }
        }
        public bool HidePaperClip
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_HidePaperClip; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_HidePaperClip = value; }
        }
        public string HTMLBody
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_HTMLBody; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_HTMLBody = value; }
        }
        public int Importance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Importance; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_Importance = value; }
        }
        public int InternetCodepage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_InternetCodepage; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_InternetCodepage = value; }
        }
        public System.DateTime LastModificationTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_LastModificationTime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_LastModificationTime = value; }
        }
        public int Left
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Left; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_Left = value; }
        }
        /// <summary>
        /// Reads and writes the inherited m_IPMClass field, which initialize sets to
        /// "IPM.StickyNote". A non-empty "IPM Class" column replaces that default.
        /// </summary>
        public string MessageClass
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_IPMClass; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_IPMClass = value; }
        }
        public string Mileage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Mileage; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_Mileage = value; }
        }
        public bool Modified
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Modified; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_Modified = value; }
        }
        public bool NoAging
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_NoAging; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_NoAging = value; }
        }
        public bool OriginatorDeliveryReportRequested
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_OriginatorDeliveryReportRequested; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_OriginatorDeliveryReportRequested = value; }
        }
        public int OutlookInternalVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_OutlookInternalVersion; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_OutlookInternalVersion = value; }
        }
        public string OutlookVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_OutlookVersion; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_OutlookVersion = value; }
        }
        /// <summary>
        /// Read and UnRead are independent fields. Setting one does not change the other.
        /// </summary>
        public bool Read
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Read; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_Read = value; }
        }
        public bool ReadReceiptRequested
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ReadReceiptRequested; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_ReadReceiptRequested = value; }
        }
        public string ReceivedByEntryID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ReceivedByEntryID; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_ReceivedByEntryID = value; }
        }


        public string ReceivedByName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ReceivedByName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_ReceivedByName = value; }
        }


        public string ReceivedOnBehalfOfEntryID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ReceivedOnBehalfOfEntryID; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_ReceivedOnBehalfOfEntryID = value; }
        }


        public string ReceivedOnBehalfOfName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ReceivedOnBehalfOfName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_ReceivedOnBehalfOfName = value; }
        }


        public System.DateTime ReceivedTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ReceivedTime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_ReceivedTime = value; }
        }

        public bool RecipientReassignmentProhibited
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_RecipientReassignmentProhibited; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_RecipientReassignmentProhibited = value; }
        }

        public bool ReminderOverrideDefault
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ReminderOverrideDefault; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_ReminderOverrideDefault = value; }
        }
        public bool ReminderPlaySound
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ReminderPlaySound; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_ReminderPlaySound = value; }
        }
        public bool ReminderSet
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ReminderSet; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_ReminderSet = value; }
        }
        public string ReminderSoundFile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ReminderSoundFile; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_ReminderSoundFile = value; }
        }
        public System.DateTime ReminderTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ReminderTime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_ReminderTime = value; }
        }
        public string ReplyRecipientNames
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_ReplyRecipientNames; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_ReplyRecipientNames = value; }
        }
        public string RTFBody
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_RTFBody; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_RTFBody = value; }
        }
        public string SenderEmailAddress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_SenderEmailAddress; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_SenderEmailAddress = value; }
        }

        public string SenderEmailType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_SenderEmailType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_SenderEmailType = value; }
        }
        public string SenderEntryID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_SenderEntryID; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_SenderEntryID = value; }
        }
        public string SenderName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_SenderName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_SenderName = value; }
        }
        public int Sensitivity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Sensitivity; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_Sensitivity = value; }
        }
        /// <summary>
        /// The reader sets this as the opposite of bit 8 of the "Flags" column. The setter stores
        /// any value without touching Flags.
        /// </summary>
        public bool Sent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Sent; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_Sent = value; }
        }
        public System.DateTime SentOn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_SentOn; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_SentOn = value; }
        }

        public string SentOnBehalfOfEmailAddress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_SentOnBehalfOfEmailAddress; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_SentOnBehalfOfEmailAddress = value; }
        }
        public string SentOnBehalfOfEmailType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_SentOnBehalfOfEmailType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_SentOnBehalfOfEmailType = value; }
        }
        public string SentOnBehalfOfEntryID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_SentOnBehalfOfEntryID; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_SentOnBehalfOfEntryID = value; }
        }
        public string SentOnBehalfOfName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_SentOnBehalfOfName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_SentOnBehalfOfName = value; }
        }
        public int Size
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Size; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_Size = value; }
        }
        public string Subject
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Subject; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_Subject = value; }
        }
        public bool Submitted
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Submitted; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_Submitted = value; }
        }
        public string To
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_To; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_To = value; }
        }
        public int Top
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Top; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_Top = value; }
        }

        /// <summary>
        /// Returns the stored field only. It is not computed from Read, so the two can both be
        /// false.
        /// </summary>
        public bool UnRead
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_UnRead; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_UnRead = value; }
        }
        public string VotingOptions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_VotingOptions; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_VotingOptions = value; }
        }
        public string VotingResponse
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_VotingResponse; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_VotingResponse = value; }
        }
        public int Width
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Width; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_Width = value; }
        }

        public int TaskMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_TaskMode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_TaskMode = value; }
        }
        public int Priority
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Priority; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_Priority = value; }
        }

        public bool HasAttachment
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_HasAttachment; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_HasAttachment = value; }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// sets the objects variables to default value
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void initialize()
        {
            //memo Object variables
            m__Reserved4 = 0; // int
            m__Reserved5 = 0; // int
            m_AlternateRecipientAllowed = false; // bool
            m_AutoForwarded = false; // bool 
            // String fields start as null, not empty text. Callers reading a text property must
            // expect null whenever the row gave no value for it.
            m_BCC = null;  // string.Empty
            m_BillingInformation = null;  // string.Empty
            m_Body = null;  // string.Empty
            m_BodyFormat = 0; // int
            m_Categories = null;  // string.Empty            
            m_CC = null; // string.Empty
            m_Color = 0;
            m_Companies = null; // string.Empty
            m_ConversationIndex = null; // string.Empty
            m_ConversationTopic = null; // string.Empty            
            // Creation, modification, received and sent times start at DateTime.MinValue. Deferred
            // delivery, expiry, flag due and reminder times start at 1 January 4500. A caller can
            // compare against these values to see that the row supplied no parsable date.
            m_CreationTime = DateTime.MinValue; // DateTime
            // This date is built from fixed numbers, independent of the current culture. The same
            // holds for the other 1/1/4500 defaults below.
            m_DeferredDeliveryTime = new DateTime(4500, 1, 1);
            m_DeleteAfterSubmit = false; // bool
            m_DownloadPictures = false; // bool
            m_EntryID = null;  // string.Empty
            m_ExpiryTime = new DateTime(4500, 1, 1);
            // The default flags value has bit 1 set, which matches m_Read starting true. A row
            // that has a "Flags" column replaces this with the masked parsed value.
            m_Flags = 1; // int
            m_FlagDueBy = new DateTime(4500, 1, 1);
            m_FlagIcon = 0; // int
            m_FlagRequest = null; // string.Empty
            m_FlagStatus = 0; // int
            m_Height = 0; // int
            m_HidePaperClip = false; // bool
            m_HTMLBody = null; // string.Empty
            m_Importance = 1; // 1 - means normal
            // Default message class for a note. Because it is set here, MessageClass is never null
            // after construction unless a non-empty "IPM Class" column supplies different text.
            m_IPMClass = "IPM.StickyNote";
            m_InternetCodepage = 0; // int
            m_LastModificationTime = DateTime.MinValue; // DateTime
            m_Left = 0; // int
            m_Mileage = null; // string.Empty
            m_Modified = false; // bool
            m_NoAging = false; // bool
            m_OriginatorDeliveryReportRequested = false; // bool
            m_OutlookInternalVersion = 0; // int
            m_OutlookVersion = null; // string.Empty
            // Read starts true, so a row without a "Flags" column gives a note that reports as
            // read.
            m_Read = true; // bool
            m_ReadReceiptRequested = false; // bool
            m_ReceivedByEntryID = null; // string.Empty
            m_ReceivedByName = null; // string.Empty
            m_ReceivedOnBehalfOfEntryID = null; // string.Empty
            m_ReceivedOnBehalfOfName = null; // string.Empty
            m_ReceivedTime = DateTime.MinValue; // DateTime
            m_RecipientReassignmentProhibited = false; // bool
            m_ReminderOverrideDefault = false; // bool
            m_ReminderPlaySound = false; // bool
            m_ReminderSet = false; // bool
            m_ReminderSoundFile = null; // string.Empty
            m_ReminderTime = new DateTime(4500, 1, 1);
            m_ReplyRecipientNames = null; // string.Empty
            m_RTFBody = null; // string.Empty
            m_SenderEmailAddress = null; // string.Empty
            m_SenderEmailType = null; // string.Empty
            m_SenderEntryID = null; // string.Empty
            m_SenderName = null; // string.Empty
            m_Sensitivity = 0; // 0 means normal
            m_Sent = false; // bool
            m_SentOn = DateTime.MinValue; // DateTime
            m_SentOnBehalfOfEmailAddress = null; // string.Empty
            m_SentOnBehalfOfEmailType = null; // string.Empty
            m_SentOnBehalfOfEntryID = null; // string.Empty
            m_SentOnBehalfOfName = null; // string.Empty
            m_Size = 0; // int
            m_Subject = null; // string.Empty
            m_Submitted = false; // bool
            m_To = null; // string.Empty
            m_Top = 0; // int
            m_UnRead = false; // bool
            m_VotingOptions = null; // string.Empty
            m_VotingResponse = null; // string.Empty
            m_Width = 0; // int
            m_TaskMode = 0;
            // Priority starts at 1, while TaskMode starts at 0. Both keep these values unless
            // their column holds a parsable string.
            m_Priority = 1;
            m_HasAttachment =false;
        }

        /// <summary>
        /// Copies the recognised columns of one row into the note's fields. It returns false only
        /// for a null row. Otherwise it returns true, even when every conversion failed, because
        /// failures are swallowed column by column.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool readNoteProperties( DataRow p_objDataRow)
        {
            // With a null row nothing is read, and every field keeps its initialize default.
            if (p_objDataRow == null)
            {
                return false;
            }
            // Visits the row's columns in table order. Each column name selects at most one case,
            // and names that are not listed are ignored. Matching is exact and case-sensitive, so
            // a column named "email subject" would not fill the subject.
            foreach (DataColumn propertyItem in p_objDataRow.Table.Columns)
            {
                // The try sits inside the loop. A bad number, an unparsable date or a failed cast
                // ends only the current column, leaves that field at its previous value, and lets
                // the loop go on to the next column.
                try
                {
                    // Null and empty values are skipped, so an empty column never overwrites a
                    // default. For example, an empty "Email Subject" leaves Subject null.
                    // Byte-array columns pass this check, because an array's ToString is its type
                    // name rather than its content.
                    if (p_objDataRow[propertyItem] == System.DBNull.Value || string.IsNullOrEmpty(p_objDataRow[propertyItem].ToString()))
                    {
                        continue;
                    }
                    // Each case converts the value for one field. Text cases copy ToString, number
                    // cases use int.Parse, date cases use DateTime.Parse, and binary cases cast to
                    // Byte[].
                    switch (propertyItem.ColumnName)
                    {
                        #region AllgPROPS
                        //Alternate Recipient Allowed
                        case "PrAlternate Recipient Allowed":
                            // Only the exact text "1" gives true. "0", "True", "yes" or any other
                            // text gives false, so a bool-typed column, whose ToString is "True",
                            // also ends up false here.
                            m_AlternateRecipientAllowed = (p_objDataRow[propertyItem].ToString() == "1") ? true : false;
                            break;

                        //BCC
                        case "BCC Addresses":
                            m_BCC = p_objDataRow[propertyItem].ToString();
                            break;

                        //Billing Information
                        case "Billing Information":
                            m_BillingInformation = p_objDataRow[propertyItem].ToString();
                            break;

                        //Body
                        case "Plain Text Email Body":
                            m_Body = p_objDataRow[propertyItem].ToString();
                            break;

                        //Body Format
                        case "Body Format":
                            // int.Parse accepts an optional sign and surrounding white space. For
                            // example, " 2 " gives 2, while "2.0" throws and leaves the field at
                            // 0.
                            m_BodyFormat = int.Parse(p_objDataRow[propertyItem].ToString());
                            break;

                        //Categories
                        case "Keywords":
                            m_Categories = p_objDataRow[propertyItem].ToString();
                            break;

                        //CC
                        case "CC Addresses":
                            m_CC = p_objDataRow[propertyItem].ToString();
                            break;

                        case "Note Color":
                            // The column text is parsed first and then checked. If the parse
                            // fails, the check never runs and the color stays 0.
                            m_Color = int.Parse(p_objDataRow[propertyItem].ToString());
                            // Values outside 0 to 4 are replaced by 3. For example, 7 or -1
                            // becomes 3, while 2 is kept.
                            if (m_Color < 0 || m_Color > 4)
                                m_Color = 3;
                            break;

                        //Companies
                        case "Task Companies":
                            m_Companies = p_objDataRow[propertyItem].ToString();
                            break;

                        //Contacts
                        case "Contacts":
                            m_Contacts = p_objDataRow[propertyItem].ToString();
                            break;

                        //Conversation Index
                        case "Conversation Index":
                            m_ConversationIndex = p_objDataRow[propertyItem].ToString();
                            break;

                        //Conversation Topic
                        case "Conversation Topic":
                            m_ConversationTopic = p_objDataRow[propertyItem].ToString();
                            break;


                        //CreationTime
                        case "Creation Date":
                            {
                                // DateTime.Parse reads the text using the current culture. The
                                // same day-and-month text can therefore give different dates, or
                                // fail, on machines with different regional settings. A failure
                                // leaves the default.
                                if (p_objDataRow[propertyItem] != System.DBNull.Value && p_objDataRow[propertyItem].ToString() != "")
                                {
                                    m_CreationTime = DateTime.Parse(p_objDataRow[propertyItem].ToString());
                                }
                            }
                            break;

                        //FlagDueBy
                        case "Appointment Reminder Time":
                            {
                                // The "Appointment Reminder Time" column fills FlagDueBy. Reminder
                                // Time has its own column further down.
                                if (p_objDataRow[propertyItem] != System.DBNull.Value && p_objDataRow[propertyItem].ToString() != "")
                                {
                                    m_FlagDueBy = DateTime.Parse(p_objDataRow[propertyItem].ToString());
                                }
                            }
                            break;

                        //FlagIcon
                        case "PR_FLAG_ICON":
                            // A non-integer icon value throws, and the icon stays 0.
                            m_FlagIcon = int.Parse(p_objDataRow[propertyItem].ToString());
                            break;

                        //FlagRequest
                        case "FollowUp":
                            m_FlagRequest = p_objDataRow[propertyItem].ToString();
                            break;

                        //Flags
                        case "Flags":
                            // Worked example: iFlags 9 (binary 1001) gives flags 9, Read true and
                            // Sent false. iFlags 6 (binary 0110) gives flags 0, Read false and
                            // Sent true.
                            int iFlags = int.Parse(p_objDataRow[propertyItem].ToString());
                            int flags = 0;
                            // Bit 1 is copied into the stored flags and also drives m_Read just
                            // below.
                            if ((iFlags & 1) == 1)
                                flags = flags | 1;
                            m_Read = ((iFlags & 1) == 1) ? true : false;

                            // Bit 8 is the only other bit kept. Every other bit of the input is
                            // dropped from m_Flags.
                            if ((iFlags & 8) == 8)
                                flags = flags | 8;

                            // Sent takes the opposite of bit 8: a set bit gives false and a clear
                            // bit gives true.
                            m_Sent = ((iFlags & 8) == 8) ? false : true;

                            // The masked value replaces the default of 1. An input of 0 therefore
                            // stores 0 and turns Read false.
                            m_Flags = flags;
                            break;

                        //Height
                        case "Note Height":
                            // The note's height, left, top and width come from separate columns,
                            // each parsed with int.Parse. Any of them that is missing or
                            // unparsable stays 0.
                            m_Height = int.Parse(p_objDataRow[propertyItem].ToString());
                            break;

                        //HidePaper
                        case "Hide Attachments":
                            // Same "1"-only rule as the other flag columns: any other text leaves
                            // HidePaperClip false.
                            m_HidePaperClip = (p_objDataRow[propertyItem].ToString()=="1")?true:false;
                            break;

                        //HTML Body
                        case "HTML Email Body":
                            {
                                // The column must hold a byte array; any other type throws on the
                                // cast and the HTML body stays null. The bytes are decoded with
                                // the code page from the "Internet Code Page" column, or as
                                // ISO-8859-1 when none is usable, where each byte maps to exactly
                                // one character, so byte 0xE9 becomes "é".
                                m_HTMLBody = GetHtmlEncoding(p_objDataRow).GetString((Byte[])p_objDataRow[propertyItem]);
                                break;
                            }

                        //Importance
                        case "Importance Level":
                            {
                                // Only 0, 1 and 2 are stored. For example, "5" parses but is
                                // ignored, so Importance keeps 1, while "x" throws and also keeps
                                // 1.
                                int iImportance = int.Parse(p_objDataRow[propertyItem].ToString());
                                if ((iImportance == 2) || (iImportance == 1) || (iImportance == 0))
                                {
                                    m_Importance = iImportance;
                                }
                                break;
                            }
                        //Internet CodePage
                        case "Internet Code Page":
                            // Stores the number only. Decoding of the HTML body does not read this
                            // field.
                            m_InternetCodepage = int.Parse(p_objDataRow[propertyItem].ToString());
                            break;

                        //Modification Time
                        case "Modification Date":
                            {
                                if (p_objDataRow[propertyItem] != System.DBNull.Value && p_objDataRow[propertyItem].ToString() != "")
                                {
                                    m_LastModificationTime = DateTime.Parse(p_objDataRow[propertyItem].ToString());
                                }
                            }
                            break;

                        //Left
                        case "Note Left":
                            // The left position parses like the other note geometry values. A
                            // failure leaves 0.
                            m_Left = int.Parse(p_objDataRow[propertyItem].ToString());
                            break;

                        //IPM Class
                        case "IPM Class":
                            // Any non-empty text replaces the "IPM.StickyNote" default, with no
                            // check of its content.
                            m_IPMClass = p_objDataRow[propertyItem].ToString();
                            break;

                        //Mileage
                        case "Mileage":
                            m_Mileage = p_objDataRow[propertyItem].ToString();
                            break;

                        //NoAging
                        case "No Aging":
                            // Same "1"-only rule: any other text leaves NoAging false.
                            m_NoAging = (p_objDataRow[propertyItem].ToString() == "1") ? true : false;
                            break;

                        //Originator Delivery Report Requested
                        case "Global Delivery Report":
                            m_OriginatorDeliveryReportRequested = (p_objDataRow[propertyItem].ToString() == "1") ? true : false;
                            break;

                        //Outlook Internal Version
                        case "Outllok Internal Version":
                            // The column must carry this exact name, with its spelling as shown,
                            // for the version number to be read.
                            m_OutlookInternalVersion = int.Parse(p_objDataRow[propertyItem].ToString());
                            break;

                        //Outlook Version
                        case "Outlook Version":
                            m_OutlookVersion = p_objDataRow[propertyItem].ToString();
                            break;

                        //Read Receipt Requested
                        case "Read Receipt":
                            m_ReadReceiptRequested = (p_objDataRow[propertyItem].ToString() == "1") ? true : false;
                            break;

                        //Date
                        case "Date":
                            {
                                if (p_objDataRow[propertyItem] != System.DBNull.Value && p_objDataRow[propertyItem].ToString() != "")
                                {
                                    // The "Date" column fills ReceivedTime. A parse failure keeps
                                    // DateTime.MinValue.
                                    m_ReceivedTime = DateTime.Parse(p_objDataRow[propertyItem].ToString());
                                }
                            }
                            break;

                        //Reassignment prohibited
                        case "Reassignment Prohibited":
                            m_RecipientReassignmentProhibited = (p_objDataRow[propertyItem].ToString() == "1") ? true : false;
                            break;

                        //Reminder Alarm
                        case "Reminder Alarm":
                            // "Reminder Alarm" sets only ReminderSet. ReminderPlaySound and
                            // ReminderOverrideDefault are not read from any column.
                            m_ReminderSet = (p_objDataRow[propertyItem].ToString() == "1") ? true : false;
                            break;

                        //Reminder Time
                        case "Reminder Time":
                            {
                                if (p_objDataRow[propertyItem] != System.DBNull.Value && p_objDataRow[propertyItem].ToString() != "")
                                {
                                    // A parsed reminder time replaces the 4500 default. A failure
                                    // keeps it.
                                    m_ReminderTime = DateTime.Parse(p_objDataRow[propertyItem].ToString());
                                }
                            }
                            break;

                        //RTF
                        case "RTF Compressed Body":
                            // The local variable starts empty, but the field is assigned only
                            // after the decoder returns. If the cast of a non-array value or the
                            // decoder throws, RTFBody stays null.
                            string tempRtfString = String.Empty;
                            LzfuDecoderVersion2((Byte[])p_objDataRow[propertyItem], out tempRtfString);
                            m_RTFBody = tempRtfString;
                            break;

                        //Sender email address
                        case "Second Sender Address":
                            m_SenderEmailAddress = p_objDataRow[propertyItem].ToString();
                            break;

                        //Sender email type
                        case "Second Sender Access Method":
                            m_SenderEmailType = p_objDataRow[propertyItem].ToString();
                            break;

                        //Sender entryid
                        case "Second Sender Structure":
                            // The Byte[] cast throws for any non-array value and leaves the field
                            // null. Otherwise BitConverter gives "0A-1B" style text, and removing
                            // the dashes yields "0A1B".
                            m_SenderEntryID = (((Byte[])p_objDataRow[propertyItem]) != null) ? BitConverter.ToString((Byte[])p_objDataRow[propertyItem]).Replace("-", "") : "";
                            break;

                        //Sender Name
                        case "Second Sender Structure Name":
                            m_SenderName = p_objDataRow[propertyItem].ToString();
                            break;

                        //Sensitivity
                        case "Sensitivity":
                            // Only 0 to 3 are stored. For example, "4" parses but leaves
                            // Sensitivity at 0.
                            int iSensitivity = int.Parse(p_objDataRow[propertyItem].ToString());
                            if ((iSensitivity == 3) || (iSensitivity == 0) || (iSensitivity == 1) || (iSensitivity == 2))
                            {
                                m_Sensitivity = iSensitivity;
                            }
                            break;

                        //Sent On Date
                        case "Submit date":
                            {
                                if (p_objDataRow[propertyItem] != System.DBNull.Value && p_objDataRow[propertyItem].ToString() != "")
                                {
                                    // The "Submit date" column fills SentOn, parsed by the current
                                    // culture like the other dates.
                                    m_SentOn = DateTime.Parse(p_objDataRow[propertyItem].ToString());
                                }
                            }
                            break;

                        //Sent on Behalf Of Email Address
                        case "Sender Address":
                            m_SentOnBehalfOfEmailAddress = p_objDataRow[propertyItem].ToString();
                            break;

                        //Sent on Behalf Of Email Type
                        case "Sender Access Method":
                            m_SentOnBehalfOfEmailType = p_objDataRow[propertyItem].ToString();
                            break;

                        //Sent on Behalf of Entry id
                        case "Sender Structure":
                            // Same hex conversion as the sender entry ID, here for the "Sender
                            // Structure" bytes.
                            m_SentOnBehalfOfEntryID = (((Byte[])p_objDataRow[propertyItem]) != null) ? BitConverter.ToString((Byte[])p_objDataRow[propertyItem]).Replace("-", "") : "";
                            break;

                        //Sent on Behalf of name
                        case "Sender Structure Name":
                            m_SentOnBehalfOfName = p_objDataRow[propertyItem].ToString();
                            break;

                        //Message Size
                        case "Message Size":
                            // The size must fit an int. A larger number or non-numeric text
                            // throws, and the size stays 0.
                            m_Size = int.Parse(p_objDataRow[propertyItem].ToString());
                            break;

                        //Subject
                        case "Email Subject":
                            // The subject is copied verbatim. Columns named "Subject" or differing
                            // in case are not matched.
                            m_Subject = p_objDataRow[propertyItem].ToString();
                            break;

                        //Send To Address
                        case "Sent To Address":
                            // The "Sent To Address" text is stored as one string, with no
                            // splitting into recipients.
                            m_To = p_objDataRow[propertyItem].ToString();
                            break;

                        //Top
                        case "Note Top":
                            m_Top = int.Parse(p_objDataRow[propertyItem].ToString());
                            break;

                        //Width
                        case "Note Width":
                            m_Width = int.Parse(p_objDataRow[propertyItem].ToString());
                            break;
                           
                        //TaskMode
                        case "Task Mode":
                            // Unlike most cases, this one casts the raw value to String instead of
                            // calling ToString. An integer-typed column throws
                            // InvalidCastException, which is swallowed, so TaskMode stays 0.
                            m_TaskMode = int.Parse((String)p_objDataRow[propertyItem]);
                            break;

                        case "Priority":
                            // Uses the same direct String cast. A non-string column, or text that
                            // is not an integer, leaves Priority at 1.
                            m_Priority = int.Parse((String)p_objDataRow[propertyItem]);
                            break;

                        case "Has Attachment":
                            // Same "1"-only rule: any other text leaves HasAttachment false. This
                            // flag is read from the row and is not set from the attachment table.
                            m_HasAttachment = (p_objDataRow[propertyItem].ToString()=="1")?true:false;
                            break;
               
                            #endregion
                    }
                }
                catch (Exception)
                {
                }
            }
            // Reached for every non-null row, whatever happened inside the loop, so true does not
            // mean any field was actually filled.
            return true;
        }
        #endregion
    }//class
}
