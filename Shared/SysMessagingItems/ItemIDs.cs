// Item model: the IDs of each kind of item (reader_mailbox_folder_item unique-ID strings).
using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// Each ID class here pairs GenericItemID with one public kind field that holds the item's own
    /// ID. Because the class is marked [Serializable], that public field is stored along with the
    /// rest of the object.
    /// </summary>
    [Serializable]
    public class MailID : GenericItemID
    {
        /// <summary>
        /// This field is null after the parameterless constructor. It is set by the four-argument
        /// constructor or by GetMailIDObject.
        /// </summary>
        public string m_strMailID;

        /// <summary>
        /// Leaves m_strMailID null, so ItemPart falls back to m_strGenericID until a value is set.
        /// </summary>
        public MailID()
        {
        }

        /// <summary>
        /// Hands all four parts to GenericItemID, then also keeps p_strItemID as the mail's own ID.
        /// </summary>
        public MailID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strItemID)
            : base(p_strReaderID, p_strMailboxID, p_strFolderID, p_strItemID)
        {
            m_strMailID = p_strItemID;
        }

        protected override string ItemPart
        {
            // The null-coalescing fallback means an ID whose kind field was never set, or was set
            // to null, still yields m_strGenericID. For example, new MailID() gives
            // m_strGenericID, while new MailID(r, m, f, "42") gives "42".
            get { return m_strMailID ?? m_strGenericID; }
        }

        /// <summary>Rebuilds the mail ID from its unique-ID string.</summary>
        public static MailID GetMailIDObject(string p_strUniqueID)
        {
            // Uses the parameterless constructor, so nothing is set before SetFromUniqueID runs on
            // this same object.
            MailID objID = new MailID();
            // Whatever string SetFromUniqueID returns becomes m_strMailID. If it returns null,
            // ItemPart falls back to m_strGenericID.
            objID.m_strMailID = objID.SetFromUniqueID(p_strUniqueID);
            return objID;
        }
    }

    /// <summary>
    /// Has the same shape as MailID, with strContactID as the kind field that ItemPart prefers.
    /// </summary>
    [Serializable]
    public class ContactID : GenericItemID
    {
        public string strContactID;

        public ContactID()
        {
        }

        public ContactID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strItemID)
            : base(p_strReaderID, p_strMailboxID, p_strFolderID, p_strItemID)
        {
            strContactID = p_strItemID;
        }

        protected override string ItemPart
        {
            // Falls back to m_strGenericID when strContactID is null.
            get { return strContactID ?? m_strGenericID; }
        }

        /// <summary>Rebuilds the contact ID from its unique-ID string.</summary>
        public static ContactID GetContactIDObject(string p_strUniqueID)
        {
            ContactID objID = new ContactID();
            // The string SetFromUniqueID returns becomes strContactID.
            objID.strContactID = objID.SetFromUniqueID(p_strUniqueID);
            return objID;
        }
    }

    /// <summary>
    /// The kind field is named strCalendarID. IPMClassType gives Calendar and APPOINTMENT one
    /// value.
    /// </summary>
    [Serializable]
    public class AppointmentID : GenericItemID
    {
        public string strCalendarID;

        public AppointmentID()
        {
        }

        public AppointmentID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strItemID)
            : base(p_strReaderID, p_strMailboxID, p_strFolderID, p_strItemID)
        {
            strCalendarID = p_strItemID;
        }

        protected override string ItemPart
        {
            // Falls back to m_strGenericID when strCalendarID is null.
            get { return strCalendarID ?? m_strGenericID; }
        }

        /// <summary>Rebuilds the appointment ID from its unique-ID string.</summary>
        public static AppointmentID GetAppointmentIDObject(string p_strUniqueID)
        {
            AppointmentID objID = new AppointmentID();
            // The string SetFromUniqueID returns becomes strCalendarID.
            objID.strCalendarID = objID.SetFromUniqueID(p_strUniqueID);
            return objID;
        }
    }

    /// <summary>
    /// TaskItem.Task_ID holds a TaskID.
    /// </summary>
    [Serializable]
    public class TaskID : GenericItemID
    {
        public string strTaskID;

        public TaskID()
        {
        }

        public TaskID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strItemID)
            : base(p_strReaderID, p_strMailboxID, p_strFolderID, p_strItemID)
        {
            strTaskID = p_strItemID;
        }

        protected override string ItemPart
        {
            // Falls back to m_strGenericID when strTaskID is null.
            get { return strTaskID ?? m_strGenericID; }
        }

        /// <summary>Rebuilds the task ID from its unique-ID string.</summary>
        public static TaskID GetTaskIDObject(string p_strUniqueID)
        {
            TaskID objID = new TaskID();
            objID.strTaskID = objID.SetFromUniqueID(p_strUniqueID);
            return objID;
        }
    }

    /// <summary>
    /// NoteItem.Note_ID holds a NoteID. NoteItem is kind STICKY_NOTE, not the mail kind NOTE.
    /// </summary>
    [Serializable]
    public class NoteID : GenericItemID
    {
        public string strNoteID;

        public NoteID()
        {
        }

        public NoteID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strItemID)
            : base(p_strReaderID, p_strMailboxID, p_strFolderID, p_strItemID)
        {
            strNoteID = p_strItemID;
        }

        protected override string ItemPart
        {
            // Falls back to m_strGenericID when strNoteID is null.
            get { return strNoteID ?? m_strGenericID; }
        }

        /// <summary>Rebuilds the note ID from its unique-ID string.</summary>
        public static NoteID GetNoteIDObject(string p_strUniqueID)
        {
            NoteID objID = new NoteID();
            objID.strNoteID = objID.SetFromUniqueID(p_strUniqueID);
            return objID;
        }
    }

    /// <summary>
    /// JournalItem.Journal_ID holds a JournalID.
    /// </summary>
    [Serializable]
    public class JournalID : GenericItemID
    {
        public string strJournalID;

        public JournalID()
        {
        }

        public JournalID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strItemID)
            : base(p_strReaderID, p_strMailboxID, p_strFolderID, p_strItemID)
        {
            strJournalID = p_strItemID;
        }

        protected override string ItemPart
        {
            // Falls back to m_strGenericID when strJournalID is null.
            get { return strJournalID ?? m_strGenericID; }
        }

        /// <summary>Rebuilds the journal ID from its unique-ID string.</summary>
        public static JournalID GetJournalIDObject(string p_strUniqueID)
        {
            JournalID objID = new JournalID();
            objID.strJournalID = objID.SetFromUniqueID(p_strUniqueID);
            return objID;
        }
    }

    /// <summary>
    /// The kind is DISTLIST, value 4, which DistList, DistributionList and IPM_DISTLIST also name.
    /// </summary>
    [Serializable]
    public class DistributionListID : GenericItemID
    {
        public string strDistributionListID;

        public DistributionListID()
        {
        }

        public DistributionListID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strItemID)
            : base(p_strReaderID, p_strMailboxID, p_strFolderID, p_strItemID)
        {
            strDistributionListID = p_strItemID;
        }

        protected override string ItemPart
        {
            get { return strDistributionListID ?? m_strGenericID; }
        }

        /// <summary>Rebuilds the distribution list ID from its unique-ID string.</summary>
        public static DistributionListID GetDistributionListIDObject(string p_strUniqueID)
        {
            DistributionListID objID = new DistributionListID();
            // The string SetFromUniqueID returns becomes strDistributionListID. If it is null,
            // ItemPart uses m_strGenericID.
            objID.strDistributionListID = objID.SetFromUniqueID(p_strUniqueID);
            return objID;
        }
    }
}
