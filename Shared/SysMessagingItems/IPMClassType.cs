// Item model: the kind of an item (its IPM class). Callers spell one kind several ways; the spellings of one kind share one value.
namespace TORTEZA.SysMessagingItems
{
    public enum IPMClassType
    {
        /// <summary>A mail (IPM.Note). ATTACHEMENT_ID: the kind of an attachment's parent mail.</summary>
        MAIL = 1,
        EMAIL = MAIL,
        Message = MAIL,
        MESSAGE = MAIL,
        NOTE = MAIL,
        IPM_NOTE = MAIL,
        IPM_Note = MAIL,
        ipm_note = MAIL,
        ipmClassNoteMessage = MAIL,
        ipmClassTypeNote = MAIL,
        ATTACHEMENT_ID = MAIL,

        APPOINTMENT = 2,
        Appointment = APPOINTMENT,
        Calendar = APPOINTMENT,
        EnumCalendarItem = APPOINTMENT,
        MEETING = APPOINTMENT,

        CONTACT = 3,
        Contact = CONTACT,
        IPM_CONTACT = CONTACT,
        IPM_Contact = CONTACT,
        ipm_contact = CONTACT,
        ipmContact = CONTACT,
        ipmClassContactMessage = CONTACT,

        DISTLIST = 4,
        DistList = DISTLIST,
        DistributionList = DISTLIST,
        IPM_DISTLIST = DISTLIST,

        JOURNAL = 5,
        Journal = JOURNAL,

        /// <summary>A sticky note (IPM.StickyNote).</summary>
        STICKY_NOTE = 6,
        StickyNote = STICKY_NOTE,
        Note = STICKY_NOTE,
        IPM_STICKYNOTE = STICKY_NOTE,

        TASK = 7,
        Task = TASK,
        Tasks = TASK,
        ipmTask = TASK,
        ipmclasstypetask = TASK,

        ATTACHMENT = 8,
        MEETINGREQUEST = 9,
        MEETINGASSISTANT = 10,
        IPMIMAGEMESSAGE = 11
    }
}
