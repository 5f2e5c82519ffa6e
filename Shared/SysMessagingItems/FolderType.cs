// Item model: the kind of a folder. Callers spell one kind several ways; the spellings of one kind share one value.
namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// Aliases share a value, so ToString on such a value returns one of its names with no fixed
    /// choice, and a switch can list only one name for each value.
    /// </summary>
    public enum FolderType
    {
        /// <summary>
        /// The default value of any unset FolderType, such as Folder.m_FolderType before it is
        /// assigned.
        /// </summary>
        Invalid = 0,

        Calendar = 1,
        CALENDAR = Calendar,
        CALENDAR_FOLDER = Calendar,

        /// <summary>
        /// No name has the value 2, so a stored 2 cast back to FolderType prints as the number.
        /// </summary>
        Journal = 3,
        JOURNAL_FOLDER = Journal,

        Mail = 4,
        MAIL = Mail,
        Email = Mail,
        MAIL_FOLDER = Mail,
        MESSAGE = Mail,
        GenericMessage = Mail,

        Note = 5,
        NOTE = Note,
        NoteFolder = Note,

        Task = 6,
        TASK = Task,
        Tasks = Task,
        TASK_FOLDER = Task,

        Contact = 7,
        CONTACT = Contact,
        Contacts = Contact,
        CONTACTS_FOLDER = Contact,
        eudora_contact = Contact,

        MAILBOX = 8,
        INBOX = 9,
        OUTBOX = 10,
        SENTITEM = 11,

        DELETEDITEMS = 12,
        FOLDER_DELETED = DELETEDITEMS,

        JUNKEMAILS = 13,
        LOCAL_JUNK_MAIL = JUNKEMAILS,

        FOLDER_GENERIC = 14,
        normal_folder = FOLDER_GENERIC,
        NORMAL_FOLDER = FOLDER_GENERIC,

        USER_CREATED_FOLDER = 15,
        NEW2 = 16,
        ePersonality = 17
    }
}
