/*
 * Holds one journal entry recovered from a mailbox property table, as a flat set of typed fields
 * exposed through read/write properties. The internal constructor resets every field through
 * initialize(), records the message id and attachment table in inherited fields, copies the
 * matching columns of one DataRow into the fields through readJrnlProperties(), and finally passes
 * the attachment table to readAttachments(). This order matters, because a column that is missing,
 * empty or fails to parse leaves its field untouched, so the default set by initialize() is what
 * callers see. Numbers and dates are parsed from each cell's text form. Flags, hex ids and bodies
 * follow their own per-column rules.
 */
using System;
using System.Data;
using System.Text;
using System.Runtime.CompilerServices;

namespace PrinoVex.Recovery.Email
{
    /// <summary>
    /// Because the class is Serializable, every field declared below takes part in binary
    /// serialization of an item. A field added here must be of a serializable type or be marked
    /// NonSerialized.
    /// </summary>
    [Serializable]
    public class JournalItem : GenericMessageItem
    {
        /// <summary>
        /// The reserved ints have no source column, so they stay 0 from initialize() unless a
        /// caller assigns them through their properties.
        /// </summary>
        private int m__Reserved4;
        private int m__Reserved5;
        private bool m_AlternateRecipientAllowed;
        private bool m_AutoForwarded;
        private string m_BCC;
        private string m_BillingInformation;
        private string m_Body;
        private int m_BodyFormat;
        private string m_Categories;
        private string m_CC;
        private string m_Companies;
        private string m_Contacts;
        private string m_ContactNames;
        private string m_ConversationIndex;
        private string m_ConversationTopic;
        private DateTime m_CreationTime;
        private DateTime m_DeferredDeliveryTime;
        private bool m_DeleteAfterSubmit;
        private bool m_DocPosted;
        private bool m_DocPrinted;
        private bool m_DocRouted;
        private bool m_DocSaved;
        private bool m_DownloadPictures;
        private int m_Duration;
        private DateTime m_End;
        private string m_EntryID;
        private DateTime m_ExpiryTime;
        private int m_Flags;
        private DateTime m_FlagDueBy;
        private int m_FlagIcon;
        private string m_FlagRequest;
        private int m_FlagStatus;
        private bool m_HidePaperClip;
        private string m_HTMLBody;
        private int m_Importance;
        private int m_InternetCodepage;

        private DateTime m_LastModificationTime;
        private string m_MessageClass;
        private string m_Mileage;
        private bool m_Modified;
        private bool m_NoAging;
        private bool m_OriginatorDeliveryReportRequested;
        private int m_OutlookInternalVersion;
        private string m_OutlookVersion;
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
        private string m_RTFBody;
        private string m_SenderEmailAddress;
        private string m_SenderEmailType;
        private string m_SenderEntryID;
        private string m_SenderName;
        private int m_Sensitivity;
        private bool m_Sent;
        private DateTime m_SentOn;
        private string m_SentOnBehalfOfEmailAddress;
        private string m_SentOnBehalfOfEmailType;
        private string m_SentOnBehalfOfEntryID;
        private string m_SentOnBehalfOfName;
        private int m_Size;
        private DateTime m_Start;
        private string m_Subject;
        private bool m_Submitted;
        private string m_To;
        private string m_Type;
        private bool m_UnRead;
        private string m_VotingOptions;
        private string m_VotingResponse;
        private int m_ReminderMinutesBeforeStart;
        private bool m_Private;
        private DateTime m_CommonStart;
        private DateTime m_CommonEnd;
        private int m_TaskMode;
        private string m_TypeDescription;
        private int m_LogFlags;
        private int m_Priority;


        /// <summary>
        /// No column maps to this value, so an item built from a row always reports 0 here until a
        /// caller assigns it.
        /// </summary>
        public int _Reserved4
        {
            // Every accessor in this class is marked NoInlining, so the JIT keeps each get and set
            // as a separate call instead of folding the field access into the caller.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m__Reserved4;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m__Reserved4 = value;
            }
        }

        /// <summary>
        /// Like _Reserved4, this is kept at 0 by initialize() and is never filled from the row.
        /// </summary>
        public int _Reserved5
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m__Reserved5;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m__Reserved5 = value;
            }
        }

        /// <summary>
        /// This is filled from the "PrAlternate Recipient Allowed" column. A missing or empty cell
        /// leaves false, and so does any text other than "1".
        /// </summary>
        public bool AlternateRecipientAllowed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_AlternateRecipientAllowed;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_AlternateRecipientAllowed = value;
            }
        }

        /// <summary>
        /// No column fills this flag, so it reads false after construction unless it is assigned
        /// here.
        /// </summary>
        public bool AutoForwarded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_AutoForwarded;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_AutoForwarded = value;
            }
        }

        /// <summary>
        /// This holds the raw text of the "BCC Addresses" cell, copied without splitting or
        /// trimming. It is null when the column is absent or empty.
        /// </summary>
        public string BCC
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_BCC;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_BCC = value;
            }
        }

        /// <summary>
        /// This is the text of "Billing Information", or null when that cell is absent or empty.
        /// </summary>
        public string BillingInformation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_BillingInformation;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_BillingInformation = value;
            }
        }

        /// <summary>
        /// The plain-text body comes from "Plain Text Email Body". It is filled independently of
        /// HTMLBody and RTFBody, so any combination of the three may be null on the same item.
        /// </summary>
        public string Body
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_Body;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_Body = value;
            }
        }

        /// <summary>
        /// This integer is parsed from "Body Format". Cell text that is not a plain integer, such
        /// as "1.0", makes int.Parse throw, and the value stays 0.
        /// </summary>
        public int BodyFormat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_BodyFormat;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_BodyFormat = value;
            }
        }

        /// <summary>
        /// This is taken from the "Keywords" column. No column named "Categories" is read.
        /// </summary>
        public string Categories
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_Categories;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_Categories = value;
            }
        }

        /// <summary>
        /// This holds the raw text of "CC Addresses", and is null when that column is absent or
        /// empty.
        /// </summary>
        public string CC
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_CC;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_CC = value;
            }
        }

        /// <summary>
        /// This is read from the "Task Companies" column as plain text.
        /// </summary>
        public string Companies
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_Companies;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_Companies = value;
            }
        }

        /// <summary>
        /// No column fills this property, so it stays null after construction. The "Contacts"
        /// column goes to Contacts instead.
        /// </summary>
        public string ContactNames
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_ContactNames;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_ContactNames = value;
            }
        }

        /// <summary>
        /// This is the text of the "Contacts" column. initialize() does not assign m_Contacts, so a
        /// row without that column leaves the field at its language default of null.
        /// </summary>
        public string Contacts
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_Contacts;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_Contacts = value;
            }
        }

        /// <summary>
        /// This is the text form of the "Conversation Index" cell, as returned by the cell value's
        /// ToString().
        /// </summary>
        public string ConversationIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_ConversationIndex;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_ConversationIndex = value;
            }
        }

        /// <summary>
        /// This is the text of the "Conversation Topic" column, or null when absent.
        /// </summary>
        public string ConversationTopic
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_ConversationTopic;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_ConversationTopic = value;
            }
        }

        /// <summary>
        /// This comes from "Creation Date". When the column is missing, empty or unparsable, it
        /// stays DateTime.MinValue rather than the far-future default used by most other dates
        /// here.
        /// </summary>
        public DateTime CreationTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_CreationTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_CreationTime = value;
            }
        }

        /// <summary>
        /// This is never filled from the row, so it always holds the far-future default after
        /// construction.
        /// </summary>
        public DateTime DeferredDeliveryTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_DeferredDeliveryTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_DeferredDeliveryTime = value;
            }
        }

        /// <summary>
        /// No column fills this flag, so it is false after construction.
        /// </summary>
        public bool DeleteAfterSubmit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_DeleteAfterSubmit;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_DeleteAfterSubmit = value;
            }
        }

        /// <summary>
        /// This is true only when "Journal DocPosted" holds exactly "1".
        /// </summary>
        public bool DocPosted
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_DocPosted;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_DocPosted = value;
            }
        }

        /// <summary>
        /// DocPrinted follows the same exact-"1" rule, using the "Journal DocPrinted" column.
        /// </summary>
        public bool DocPrinted
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_DocPrinted;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_DocPrinted = value;
            }
        }

        /// <summary>
        /// This is read from "Journal DocRouted". Any text other than "1" gives false.
        /// </summary>
        public bool DocRouted
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_DocRouted;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_DocRouted = value;
            }
        }

        /// <summary>
        /// This is read from "Journal DocSaved". Any text other than "1" gives false.
        /// </summary>
        public bool DocSaved
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_DocSaved;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_DocSaved = value;
            }
        }

        /// <summary>
        /// No column fills this flag, so it is false after construction.
        /// </summary>
        public bool DownloadPictures
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_DownloadPictures;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_DownloadPictures = value;
            }
        }

        /// <summary>
        /// This is parsed from "Journal Duration" and stored exactly as parsed, with no unit
        /// conversion. It is 0 when absent or unparsable.
        /// </summary>
        public int Duration
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_Duration;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_Duration = value;
            }
        }

        /// <summary>
        /// This comes from "End Time stamp" and Start comes from "Start Time stamp". Both keep the
        /// same far-future default when absent, so End minus Start is TimeSpan.Zero for an entry
        /// that has neither column.
        /// </summary>
        public DateTime End
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_End;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_End = value;
            }
        }

        /// <summary>
        /// No column fills this id, so it is null after construction.
        /// </summary>
        public string EntryID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_EntryID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_EntryID = value;
            }
        }

        /// <summary>
        /// This is never filled from the row, so it keeps the far-future default.
        /// </summary>
        public DateTime ExpiryTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_ExpiryTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_ExpiryTime = value;
            }
        }

        /// <summary>
        /// readJrnlProperties masks every other bit away, so a caller that tests any bit besides 1
        /// and 8 always finds it clear. The value is 1 when the Flags cell is absent or unparsable.
        /// </summary>
        public int Flags
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_Flags;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_Flags = value;
            }
        }

        /// <summary>
        /// When no reminder-time column is present, this keeps the far-future default, so a
        /// comparison against the current time treats it as not yet due.
        /// </summary>
        public DateTime FlagDueBy
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_FlagDueBy;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_FlagDueBy = value;
            }
        }

        /// <summary>
        /// This is parsed as an integer from the "PR_FLAG_ICON" column, and is 0 when absent or not
        /// an integer.
        /// </summary>
        public int FlagIcon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_FlagIcon;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_FlagIcon = value;
            }
        }

        /// <summary>
        /// This is the text of the "FollowUp" column, or null when absent.
        /// </summary>
        public string FlagRequest
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_FlagRequest;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_FlagRequest = value;
            }
        }

        /// <summary>
        /// No column fills this value, so it is 0 after construction.
        /// </summary>
        public int FlagStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_FlagStatus;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_FlagStatus = value;
            }
        }

        /// <summary>
        /// This is true only when "Hide Attachments" holds "1". It does not depend on whether the
        /// attachment table has any rows.
        /// </summary>
        public bool HidePaperClip
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_HidePaperClip;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_HidePaperClip = value;
            }
        }

        /// <summary>
        /// This is decoded from bytes rather than copied as text. A zero-length byte array is not
        /// treated as empty, because the emptiness test looks at its ToString() text,
        /// "System.Byte[]", so it is still passed on to decoding.
        /// </summary>
        public string HTMLBody
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_HTMLBody;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_HTMLBody = value;
            }
        }

        /// <summary>
        /// This holds 0, 1 or 2 from "Importance Level", and is 1 when the column is absent.
        /// </summary>
        public int Importance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_Importance;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_Importance = value;
            }
        }

        /// <summary>
        /// This is parsed from "Internet Code Page", and is 0 when the column is absent or not an
        /// integer.
        /// </summary>
        public int InternetCodepage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_InternetCodepage;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_InternetCodepage = value;
            }
        }


        /// <summary>
        /// This comes from "Modification Date" and keeps the far-future default when absent.
        /// </summary>
        public DateTime LastModificationTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_LastModificationTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_LastModificationTime = value;
            }
        }

        /// <summary>
        /// Setting this property replaces the inherited m_IPMClass, the same field that
        /// readJrnlProperties writes from "IPM Class". The value is therefore shared with any other
        /// code that reads that field.
        /// </summary>
        public string MessageClass
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_IPMClass;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_IPMClass = value;
            }
        }

        /// <summary>
        /// This is kept as the text of "Mileage", with no numeric parsing.
        /// </summary>
        public string Mileage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_Mileage;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_Mileage = value;
            }
        }

        /// <summary>
        /// No column fills this flag, so it is false after construction.
        /// </summary>
        public bool Modified
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_Modified;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_Modified = value;
            }
        }

        /// <summary>
        /// This is taken from "No Aging". "1" gives true, and anything else gives false.
        /// </summary>
        public bool NoAging
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_NoAging;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_NoAging = value;
            }
        }

        /// <summary>
        /// This is filled from the "Global Delivery Report" column with the exact-"1" rule.
        /// </summary>
        public bool OriginatorDeliveryReportRequested
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_OriginatorDeliveryReportRequested;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_OriginatorDeliveryReportRequested = value;
            }
        }

        /// <summary>
        /// This is an integer from the "Outllok Internal Version" column, and is 0 when absent or
        /// not an integer.
        /// </summary>
        public int OutlookInternalVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_OutlookInternalVersion;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_OutlookInternalVersion = value;
            }
        }

        /// <summary>
        /// This is kept as text from "Outlook Version", so a dotted value is stored as written
        /// rather than parsed.
        /// </summary>
        public string OutlookVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_OutlookVersion;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_OutlookVersion = value;
            }
        }

        /// <summary>
        /// This is true unless a present "Flags" cell has bit 1 clear. For example, "8" gives 8
        /// &amp; 1 = 0, so Read becomes false.
        /// </summary>
        public bool Read
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_Read;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_Read = value;
            }
        }

        /// <summary>
        /// This is filled from the "Read Receipt" column with the exact-"1" rule.
        /// </summary>
        public bool ReadReceiptRequested
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_ReadReceiptRequested;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_ReadReceiptRequested = value;
            }
        }

        public string ReceivedByEntryID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_ReceivedByEntryID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_ReceivedByEntryID = value;
            }
        }

        /// <summary>
        /// This is null when its column is absent. There is no fallback to any other name column.
        /// </summary>
        public string ReceivedByName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_ReceivedByName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_ReceivedByName = value;
            }
        }

        public string ReceivedOnBehalfOfEntryID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_ReceivedOnBehalfOfEntryID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_ReceivedOnBehalfOfEntryID = value;
            }
        }

        public string ReceivedOnBehalfOfName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_ReceivedOnBehalfOfName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_ReceivedOnBehalfOfName = value;
            }
        }

        /// <summary>
        /// This is parsed from the "Date" column with the current culture.
        /// </summary>
        public DateTime ReceivedTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_ReceivedTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_ReceivedTime = value;
            }
        }

        /// <summary>
        /// This is filled from "Reassignment Prohibited". Only "1" gives true.
        /// </summary>
        public bool RecipientReassignmentProhibited
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_RecipientReassignmentProhibited;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_RecipientReassignmentProhibited = value;
            }
        }

        /// <summary>
        /// No column fills this flag, so it is false after construction.
        /// </summary>
        public bool ReminderOverrideDefault
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_ReminderOverrideDefault;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_ReminderOverrideDefault = value;
            }
        }

        /// <summary>
        /// No column fills this flag, so it is false after construction.
        /// </summary>
        public bool ReminderPlaySound
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_ReminderPlaySound;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_ReminderPlaySound = value;
            }
        }

        /// <summary>
        /// This comes from "Reminder Alarm" and is set independently of ReminderTime. ReminderSet
        /// can therefore be true while ReminderTime still holds the far-future default.
        /// </summary>
        public bool ReminderSet
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_ReminderSet;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_ReminderSet = value;
            }
        }

        /// <summary>
        /// No column fills this path, so it is null after construction.
        /// </summary>
        public string ReminderSoundFile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_ReminderSoundFile;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_ReminderSoundFile = value;
            }
        }

        /// <summary>
        /// This comes from the "Reminder Time" column and keeps the far-future default when absent.
        /// </summary>
        public DateTime ReminderTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_ReminderTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_ReminderTime = value;
            }
        }

        /// <summary>
        /// No column fills this property, so it is null after construction.
        /// </summary>
        public string ReplyRecipientNames
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_ReplyRecipientNames;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_ReplyRecipientNames = value;
            }
        }

        /// <summary>
        /// This holds the text produced by LzfuDecoderVersion2 from "RTF Compressed Body". It is
        /// null when that column is absent or when its cell is not a byte array.
        /// </summary>
        public string RTFBody
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_RTFBody;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_RTFBody = value;
            }
        }

        /// <summary>
        /// This is filled from "Second Sender Address".
        /// </summary>
        public string SenderEmailAddress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_SenderEmailAddress;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_SenderEmailAddress = value;
            }
        }

        /// <summary>
        /// This is filled from "Second Sender Access Method".
        /// </summary>
        public string SenderEmailType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_SenderEmailType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_SenderEmailType = value;
            }
        }

        /// <summary>
        /// This is stored as uppercase hex with no dashes. A cell that is not a byte array makes
        /// the cast throw, so the value stays null.
        /// </summary>
        public string SenderEntryID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_SenderEntryID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_SenderEntryID = value;
            }
        }

        /// <summary>
        /// This is filled from "Second Sender Structure Name".
        /// </summary>
        public string SenderName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_SenderName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_SenderName = value;
            }
        }

        /// <summary>
        /// This holds 0 to 3 from "Sensitivity", and is 0 when the column is absent or out of
        /// range.
        /// </summary>
        public int Sensitivity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_Sensitivity;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_Sensitivity = value;
            }
        }

        /// <summary>
        /// This comes from "Submit date". The lowercase "date" is part of the exact column name
        /// that must match.
        /// </summary>
        public DateTime SentOn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_SentOn;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_SentOn = value;
            }
        }

        /// <summary>
        /// This is filled from the plain "Sender Address" column, not from a "Second Sender"
        /// column.
        /// </summary>
        public string SentOnBehalfOfEmailAddress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_SentOnBehalfOfEmailAddress;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_SentOnBehalfOfEmailAddress = value;
            }
        }

        /// <summary>
        /// This is filled from "Sender Access Method".
        /// </summary>
        public string SentOnBehalfOfEmailType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_SentOnBehalfOfEmailType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_SentOnBehalfOfEmailType = value;
            }
        }

        /// <summary>
        /// This uses the same dash-free uppercase hex form as SenderEntryID, taken from "Sender
        /// Structure".
        /// </summary>
        public string SentOnBehalfOfEntryID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_SentOnBehalfOfEntryID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_SentOnBehalfOfEntryID = value;
            }
        }

        /// <summary>
        /// This is filled from "Sender Structure Name".
        /// </summary>
        public string SentOnBehalfOfName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_SentOnBehalfOfName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_SentOnBehalfOfName = value;
            }
        }

        /// <summary>
        /// This is parsed from "Message Size" as an int, so a value above int.MaxValue (2147483647)
        /// throws and the value stays 0.
        /// </summary>
        public int Size
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_Size;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_Size = value;
            }
        }

        /// <summary>
        /// This comes from "Start Time stamp" and keeps the far-future default when absent.
        /// </summary>
        public DateTime Start
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_Start;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_Start = value;
            }
        }

        /// <summary>
        /// This is the text of "Email Subject", or null when absent or empty.
        /// </summary>
        public string Subject
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_Subject;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_Subject = value;
            }
        }

        /// <summary>
        /// No column fills this flag, so it is false after construction.
        /// </summary>
        public bool Submitted
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_Submitted;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_Submitted = value;
            }
        }

        /// <summary>
        /// This holds the raw text of "Sent To Address", unsplit.
        /// </summary>
        public string To
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_To;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_To = value;
            }
        }

        /// <summary>
        /// This is the text of "Journal Entry Type". TypeDescription comes from a separate column
        /// and is not derived from this value.
        /// </summary>
        public string Type
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_Type;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_Type = value;
            }
        }

        /// <summary>
        /// This is not tied to Read. No column fills it, so it stays false even when Read is false.
        /// </summary>
        public bool UnRead
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_UnRead;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_UnRead = value;
            }
        }

        /// <summary>
        /// No column fills this text, so it is null after construction.
        /// </summary>
        public string VotingOptions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_VotingOptions;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_VotingOptions = value;
            }
        }

        /// <summary>
        /// No column fills this text, so it is null after construction.
        /// </summary>
        public string VotingResponse
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_VotingResponse;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_VotingResponse = value;
            }
        }

        /// <summary>
        /// This is parsed from "Reminder Minutes Before Appointment Start". There is no range
        /// check, so "-5" is kept as -5.
        /// </summary>
        public int ReminderMinutesBeforeStart
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_ReminderMinutesBeforeStart;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_ReminderMinutesBeforeStart = value;
            }
        }

        /// <summary>
        /// This comes from "Private flag". "1" gives true, and anything else gives false.
        /// </summary>
        public bool Private
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_Private;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_Private = value;
            }
        }

        /// <summary>
        /// This comes from "Common Time Start" and keeps the far-future default when the cell is
        /// absent or unparsable.
        /// </summary>
        public DateTime CommonStart
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_CommonStart;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_CommonStart = value;
            }
        }

        /// <summary>
        /// This comes from "Common Time End" and keeps the far-future default when the cell is
        /// absent or unparsable.
        /// </summary>
        public DateTime CommonEnd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_CommonEnd;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_CommonEnd = value;
            }
        }

        /// <summary>
        /// This is parsed from "Task Mode", and is 0 when absent.
        /// </summary>
        public int TaskMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_TaskMode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_TaskMode = value;
            }
        }

        /// <summary>
        /// This is the text of "Journal Entry Type Description", or null when absent.
        /// </summary>
        public string TypeDescription
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_TypeDescription;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_TypeDescription = value;
            }
        }

        /// <summary>
        /// This holds the whole "Journal LogFlags" value with no bit masking, unlike Flags.
        /// </summary>
        public int LogFlags
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_LogFlags;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_LogFlags = value;
            }
        }

        /// <summary>
        /// This comes from "Priority" with no range check, unlike Importance and Sensitivity.
        /// </summary>
        public int Priority
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_Priority;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_Priority = value;
            }
        }


        /// <summary>
        /// Builds an entry from one property row and its attachment table. Defaults are set first
        /// so that any column missing or rejected in the row keeps a defined value; attachments are
        /// read after the properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal JournalItem(long p_msgID, DataRow p_objDataRow, DataTable p_Attachments)
        {
            this.initialize();
            // The deleted flag is set and then cleared before any property is read, so a fully
            // built item always ends with m_IsDeleted false.
            this.m_IsDeleted = true;
            // The message id is stored as given. Nothing checks it against the row.
            this.m_msgID = p_msgID;
            // The attachment table is kept as well as being passed to readAttachments, so it stays
            // referenced by the item after construction.
            this.m_msgAttachments = p_Attachments;
            this.m_IsDeleted = false;
            this.readJrnlProperties(p_objDataRow);
            // readAttachments runs only after the property fields are filled, and it receives the
            // same table that m_msgAttachments now holds.
            this.readAttachments(p_Attachments);
        }
        /// <summary>
        /// Resets every field to the value it keeps when the row lacks the matching column. Strings
        /// default to null; most dates default to a far-future value, while CreationTime and
        /// ReceivedTime default to DateTime.MinValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void initialize()
        {
            // Integer fields start at 0, except m_Flags and m_Importance, which start at 1.
            this.m__Reserved4 = 0;
            this.m__Reserved5 = 0;
            // All bool fields start false except m_Read, which starts true.
            this.m_AlternateRecipientAllowed = false;
            this.m_AutoForwarded = false;
            this.m_BCC = null;
            this.m_BillingInformation = null;
            this.m_Body = null;
            this.m_BodyFormat = 0;
            this.m_Categories = null;
            this.m_CC = null;
            this.m_Companies = null;
            this.m_ContactNames = null;
            this.m_ConversationIndex = null;
            this.m_ConversationTopic = null;
            this.m_CreationTime = DateTime.MinValue;
            // This date is built from fixed numbers, independent of the current culture.
            this.m_DeferredDeliveryTime = new DateTime(4500, 1, 1);
            this.m_DeleteAfterSubmit = false;
            this.m_DocPosted = false;
            this.m_DocPrinted = false;
            this.m_DocRouted = false;
            this.m_DocSaved = false;
            this.m_DownloadPictures = false;
            this.m_Duration = 0;
            this.m_End = new DateTime(4500, 1, 1);
            this.m_EntryID = null;
            this.m_ExpiryTime = new DateTime(4500, 1, 1);
            // The defaults Flags 1 and Read true mean an entry whose row has no Flags column
            // counts as read.
            this.m_Flags = 1;
            this.m_FlagDueBy = new DateTime(4500, 1, 1);
            this.m_FlagIcon = 0;
            this.m_FlagRequest = null;
            this.m_FlagStatus = 0;
            this.m_HidePaperClip = false;
            this.m_HTMLBody = null;
            this.m_Importance = 1;
            // This is the message class used when the row has no "IPM Class" column; MessageClass
            // returns it unchanged.
            this.m_IPMClass = "IPM.Activity";
            this.m_InternetCodepage = 0;
            this.m_LastModificationTime = new DateTime(4500, 1, 1);
            this.m_MessageClass = null;
            this.m_Mileage = null;
            this.m_Modified = false;
            this.m_NoAging = false;
            this.m_OriginatorDeliveryReportRequested = false;
            this.m_OutlookInternalVersion = 0;
            this.m_OutlookVersion = null;
            this.m_Read = true;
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
            this.m_Sent = false;
            this.m_SentOn = new DateTime(4500, 1, 1);
            this.m_SentOnBehalfOfEmailAddress = null;
            this.m_SentOnBehalfOfEmailType = null;
            this.m_SentOnBehalfOfEntryID = null;
            this.m_SentOnBehalfOfName = null;
            this.m_Size = 0;
            this.m_Start = new DateTime(4500, 1, 1);
            this.m_Subject = null;
            this.m_Submitted = false;
            this.m_To = null;
            this.m_Type = null;
            this.m_UnRead = false;
            this.m_VotingOptions = null;
            this.m_VotingResponse = null;
            this.m_ReminderMinutesBeforeStart = 0;
            this.m_Private = false;
            this.m_CommonStart = new DateTime(4500, 1, 1);
            this.m_CommonEnd = new DateTime(4500, 1, 1);
            this.m_TaskMode = 0;
            this.m_TypeDescription = null;
            this.m_LogFlags = 0;
            this.m_Priority = 0;
        }

        /// <summary>
        /// Copies recognised columns into the fields. Column names are matched case-sensitively and
        /// exactly, unknown columns are ignored, and when a column name repeats, the later value
        /// wins.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool readJrnlProperties(DataRow p_objDataRow)
        {
            string rtfText = string.Empty;
            // A null row leaves every field at its initialize() default and returns false. The
            // constructor ignores the result and goes on to load attachments.
            if (p_objDataRow == null)
                return false;
            // Each column is handled on its own inside a try block, so one malformed value (an
            // unparsable number or date, or a cast that fails) is dropped and the loop moves on to
            // the next column. The field then keeps the default set by initialize(), and the
            // method still returns true.
            foreach (DataColumn column in p_objDataRow.Table.Columns)
            {
                    try
                    {
                        // A column counts as absent when it is DBNull or when its text form is
                        // empty. Absent columns never overwrite a default, so an empty cell
                        // leaves, for example, Start at the far-future default rather than setting
                        // it to an empty value.
                        if (!(p_objDataRow[column] == DBNull.Value) && !string.IsNullOrEmpty(p_objDataRow[column].ToString()))
                        {
                            switch (column.ColumnName)
                            {
                                case "PrAlternate Recipient Allowed":
                                    // Flag columns are true only for the exact text "1". "True",
                                    // "2" or " 1" all give false.
                                    this.m_AlternateRecipientAllowed = !(p_objDataRow[column].ToString() != "1");
                                    break;
                                case "BCC Addresses":
                                    this.m_BCC = p_objDataRow[column].ToString();
                                    break;
                                case "Billing Information":
                                    this.m_BillingInformation = p_objDataRow[column].ToString();
                                    break;
                                case "Plain Text Email Body":
                                    this.m_Body = p_objDataRow[column].ToString();
                                    break;
                                case "Body Format":
                                    this.m_BodyFormat = int.Parse(p_objDataRow[column].ToString());
                                    break;
                                case "Keywords":
                                    this.m_Categories = p_objDataRow[column].ToString();
                                    break;
                                case "CC Addresses":
                                    this.m_CC = p_objDataRow[column].ToString();
                                    break;
                                case "Task Companies":
                                    this.m_Companies = p_objDataRow[column].ToString();
                                    break;
                                case "Contacts":
                                    this.m_Contacts = p_objDataRow[column].ToString();
                                    break;
                                case "Conversation Index":
                                    this.m_ConversationIndex = p_objDataRow[column].ToString();
                                    break;
                                case "Conversation Topic":
                                    this.m_ConversationTopic = p_objDataRow[column].ToString();
                                    break;
                                case "Creation Date":
                                    // The DBNull and empty checks repeat the outer test and never
                                    // change the result. Parsing uses the current culture, so a
                                    // date string in another culture's format can throw and be
                                    // skipped, or be read with day and month swapped.
                                    if (!(p_objDataRow[column] == DBNull.Value) && !(p_objDataRow[column].ToString() == ""))
                                    {
                                        this.m_CreationTime = DateTime.Parse(p_objDataRow[column].ToString());
                                        break;
                                    }
                                    break;
                                case "Journal DocPosted":
                                    this.m_DocPosted = !(p_objDataRow[column].ToString() != "1");
                                    break;
                                case "Journal DocPrinted":
                                    this.m_DocPrinted = !(p_objDataRow[column].ToString() != "1");
                                    break;
                                case "Journal DocRouted":
                                    this.m_DocRouted = !(p_objDataRow[column].ToString() != "1");
                                    break;
                                case "Journal DocSaved":
                                    this.m_DocSaved = !(p_objDataRow[column].ToString() != "1");
                                    break;
                                case "Journal Duration":
                                    this.m_Duration = int.Parse(p_objDataRow[column].ToString());
                                    break;
                                case "End Time stamp":
                                    if (!(p_objDataRow[column] == DBNull.Value) && !(p_objDataRow[column].ToString() == ""))
                                    {
                                        this.m_End = DateTime.Parse(p_objDataRow[column].ToString());
                                        break;
                                    }
                                    break;
                                case "Appointment Reminder Time":
                                    if (!(p_objDataRow[column] == DBNull.Value) && !(p_objDataRow[column].ToString() == ""))
                                    {
                                        // The "Appointment Reminder Time" column fills FlagDueBy,
                                        // not ReminderTime; ReminderTime comes from "Reminder
                                        // Time" below.
                                        this.m_FlagDueBy = DateTime.Parse(p_objDataRow[column].ToString());
                                        break;
                                    }
                                    break;
                                case "PR_FLAG_ICON":
                                    this.m_FlagIcon = int.Parse(p_objDataRow[column].ToString());
                                    break;
                                case "FollowUp":
                                    this.m_FlagRequest = p_objDataRow[column].ToString();
                                    break;
                                case "Flags":
                                    // Only bits 1 and 8 of the stored flag word are kept in
                                    // m_Flags, and every other bit is discarded. For example, 0x0B
                                    // keeps 0x09.
                                    int flagBits = int.Parse(p_objDataRow[column].ToString());
                                    int flags = 0;
                                    if ((flagBits & 1) == 1)
                                        flags |= 1;
                                    // Read follows bit 1 directly. This overrides the default of
                                    // true, so a present Flags value with bit 1 clear marks the
                                    // entry as unread.
                                    this.m_Read = (flagBits & 1) == 1;
                                    if ((flagBits & 8) == 8)
                                        flags |= 8;
                                    // Sent is the inverse of bit 8: with bit 8 set, m_Sent is
                                    // false. A value of 9 therefore gives Read true, Sent false
                                    // and m_Flags 9.
                                    this.m_Sent = !((flagBits & 8) == 8);
                                    // m_Flags is only replaced when the Flags column is present.
                                    // Without it, the default of 1 set in initialize() remains.
                                    this.m_Flags = flags;
                                    break;
                                case "Hide Attachments":
                                    this.m_HidePaperClip = !(p_objDataRow[column].ToString() != "1");
                                    break;
                                case "HTML Email Body":
                                    // The HTML column must hold a byte[]; any other type makes the
                                    // cast throw, and the catch skips the column. The bytes are
                                    // decoded with the code page from the "Internet Code Page"
                                    // column, or as ISO-8859-1 when none is usable, where each byte
                                    // maps to one character and 0xE9, for example, becomes "é".
                                    this.m_HTMLBody = GetHtmlEncoding(p_objDataRow).GetString((byte[])p_objDataRow[column]);
                                    break;
                                case "Importance Level":
                                    // Only 0, 1 and 2 are accepted. Any other number leaves the
                                    // default of 1, so 5 is ignored and Importance stays 1.
                                    int importance = int.Parse(p_objDataRow[column].ToString());
                                    if (importance != 2 && importance != 1 && importance != 0)
                                        break;
                                    this.m_Importance = importance;
                                    break;
                                case "Internet Code Page":
                                    this.m_InternetCodepage = int.Parse(p_objDataRow[column].ToString());
                                    break;
                                case "Modification Date":
                                    if (!(p_objDataRow[column] == DBNull.Value) && !(p_objDataRow[column].ToString() == ""))
                                    {
                                        this.m_LastModificationTime = DateTime.Parse(p_objDataRow[column].ToString());
                                        break;
                                    }
                                    break;
                                case "IPM Class":
                                    // The parsed class goes into m_IPMClass, which is the field
                                    // the MessageClass property reads. The local m_MessageClass
                                    // field is never read or written by this mapping.
                                    this.m_IPMClass = p_objDataRow[column].ToString();
                                    break;
                                case "Mileage":
                                    this.m_Mileage = p_objDataRow[column].ToString();
                                    break;
                                case "No Aging":
                                    this.m_NoAging = !(p_objDataRow[column].ToString() != "1");
                                    break;
                                case "Global Delivery Report":
                                    this.m_OriginatorDeliveryReportRequested = !(p_objDataRow[column].ToString() != "1");
                                    break;
                                // The column name is matched exactly as spelled, so the key must
                                // stay identical to the column produced by the table builder.
                                case "Outllok Internal Version":
                                    this.m_OutlookInternalVersion = int.Parse(p_objDataRow[column].ToString());
                                    break;
                                case "Outlook Version":
                                    this.m_OutlookVersion = p_objDataRow[column].ToString();
                                    break;
                                case "Read Receipt":
                                    this.m_ReadReceiptRequested = !(p_objDataRow[column].ToString() != "1");
                                    break;
                                // Received-by name comes from this column. The received-by entry
                                // id and the on-behalf-of fields have no column here, so they stay
                                // null.
                                case "Outlook Recipient Structure Name":
                                    this.m_ReceivedByName = p_objDataRow[column].ToString();
                                    break;
                                case "Date":
                                    if (!(p_objDataRow[column] == DBNull.Value) && !(p_objDataRow[column].ToString() == ""))
                                    {
                                        // ReceivedTime defaults to DateTime.MinValue, not the
                                        // far-future default, so an entry without a "Date" column
                                        // reports the earliest possible time.
                                        this.m_ReceivedTime = DateTime.Parse(p_objDataRow[column].ToString());
                                        break;
                                    }
                                    break;
                                case "Reassignment Prohibited":
                                    this.m_RecipientReassignmentProhibited = !(p_objDataRow[column].ToString() != "1");
                                    break;
                                case "Reminder Alarm":
                                    this.m_ReminderSet = !(p_objDataRow[column].ToString() != "1");
                                    break;
                                case "Reminder Time":
                                    if (!(p_objDataRow[column] == DBNull.Value) && !(p_objDataRow[column].ToString() == ""))
                                    {
                                        this.m_ReminderTime = DateTime.Parse(p_objDataRow[column].ToString());
                                        break;
                                    }
                                    break;
                                case "RTF Compressed Body":
                                    // The compressed RTF column must be a byte[]. The decoded text
                                    // is returned through rtfText, which is declared before the
                                    // loop, so its value is taken as the helper leaves it.
                                    GenericMessageItem.LzfuDecoderVersion2((byte[])p_objDataRow[column], out rtfText);
                                    // If the decoder throws, the catch drops the column and
                                    // m_RTFBody keeps its previous value. If the decoder returns,
                                    // its text replaces that value.
                                    this.m_RTFBody = rtfText;
                                    break;
                                // The "Second Sender" columns fill the Sender* fields, and the
                                // plain "Sender" columns below fill the SentOnBehalfOf* fields.
                                case "Second Sender Address":
                                    this.m_SenderEmailAddress = p_objDataRow[column].ToString();
                                    break;
                                case "Second Sender Access Method":
                                    this.m_SenderEmailType = p_objDataRow[column].ToString();
                                    break;
                                case "Second Sender Structure":
                                    // An entry-id byte array is stored as uppercase hex with the
                                    // separators removed. For example, the bytes { 0x0A, 0xFF }
                                    // give "0AFF".
                                    this.m_SenderEntryID = !((byte[])p_objDataRow[column] != null) ? "" : BitConverter.ToString((byte[])p_objDataRow[column]).Replace("-", "");
                                    break;
                                case "Second Sender Structure Name":
                                    this.m_SenderName = p_objDataRow[column].ToString();
                                    break;
                                case "Sensitivity":
                                    // Only 0 to 3 are accepted. Any other number leaves
                                    // Sensitivity at its default of 0.
                                    int sensitivity = int.Parse(p_objDataRow[column].ToString());
                                    if (sensitivity != 3 && sensitivity != 0 && (sensitivity != 1 && sensitivity != 2))
                                        break;
                                    this.m_Sensitivity = sensitivity;
                                    break;
                                case "Submit date":
                                    if (!(p_objDataRow[column] == DBNull.Value) && !(p_objDataRow[column].ToString() == ""))
                                    {
                                        this.m_SentOn = DateTime.Parse(p_objDataRow[column].ToString());
                                        break;
                                    }
                                    break;
                                case "Sender Address":
                                    this.m_SentOnBehalfOfEmailAddress = p_objDataRow[column].ToString();
                                    break;
                                case "Sender Access Method":
                                    this.m_SentOnBehalfOfEmailType = p_objDataRow[column].ToString();
                                    break;
                                case "Sender Structure":
                                    // Same hex form as the sender entry id: BitConverter's "0A-FF"
                                    // becomes "0AFF".
                                    this.m_SentOnBehalfOfEntryID = !((byte[])p_objDataRow[column] != null) ? "" : BitConverter.ToString((byte[])p_objDataRow[column]).Replace("-", "");
                                    break;
                                case "Sender Structure Name":
                                    this.m_SentOnBehalfOfName = p_objDataRow[column].ToString();
                                    break;
                                case "Message Size":
                                    // int.Parse accepts surrounding whitespace and a sign but no
                                    // thousands separator, so "1,024" throws and Size stays 0.
                                    this.m_Size = int.Parse(p_objDataRow[column].ToString());
                                    break;
                                case "Start Time stamp":
                                    if (!(p_objDataRow[column] == DBNull.Value) && !(p_objDataRow[column].ToString() == ""))
                                    {
                                        this.m_Start = DateTime.Parse(p_objDataRow[column].ToString());
                                        break;
                                    }
                                    break;
                                case "Email Subject":
                                    this.m_Subject = p_objDataRow[column].ToString();
                                    break;
                                case "Sent To Address":
                                    this.m_To = p_objDataRow[column].ToString();
                                    break;
                                case "Journal Entry Type":
                                    this.m_Type = p_objDataRow[column].ToString();
                                    break;
                                case "Reminder Minutes Before Appointment Start":
                                    this.m_ReminderMinutesBeforeStart = int.Parse(p_objDataRow[column].ToString());
                                    break;
                                case "Private flag":
                                    this.m_Private = !(p_objDataRow[column].ToString() != "1");
                                    break;
                                case "Common Time Start":
                                    // Unlike the other dates, the common start and end go straight
                                    // to DateTime.Parse. A bad value throws and is skipped by the
                                    // catch, so the far-future default remains.
                                    this.m_CommonStart = DateTime.Parse(p_objDataRow[column].ToString());
                                    break;
                                case "Common Time End":
                                    this.m_CommonEnd = DateTime.Parse(p_objDataRow[column].ToString());
                                    break;
                                case "Task Mode":
                                    this.m_TaskMode = int.Parse(p_objDataRow[column].ToString());
                                    break;
                                case "Journal Entry Type Description":
                                    this.m_TypeDescription = p_objDataRow[column].ToString();
                                    break;
                                case "Journal LogFlags":
                                    this.m_LogFlags = int.Parse(p_objDataRow[column].ToString());
                                    break;
                                case "Priority":
                                    this.m_Priority = int.Parse(p_objDataRow[column].ToString());
                                    break;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
            }
            // true is returned even when the catch skipped every column, so the result only tells
            // whether a row was supplied.
            return true;
        }
    }
}
