using TORTEZA.SysMessagingItems;

namespace TORTEZA.SysReader2Helper
{
    /// <summary>The kind of item handed to SysReader2CommanMethods.applyFilter (callers spell one kind several ways).</summary>
    public enum MailItemType
    {
        /// <summary>A mail, given as a Mail object or as the path of its EML file.</summary>
        EMAIL = 1,
        MAIL = EMAIL,
        Mail = EMAIL,
        MailItem = EMAIL,
        MBOXFormat = EMAIL,
        STANDARD_MAILITEMTYPE = EMAIL,

        APPOINTMENT = 2,
        Appointment = APPOINTMENT,
        CALENDAR = APPOINTMENT,
        Calendar = APPOINTMENT,

        TASK = 3,
        Task = TASK,

        NOTE = 4
    }

    /// <summary>Folder kinds by the container class of an Exchange folder; the values are those of FolderType.</summary>
    public enum enmFolder
    {
        CALENDAR = FolderType.CALENDAR,
        JOURNAL = FolderType.Journal,
        EMAIL = FolderType.MAIL,
        STICKY_NOTE = FolderType.NOTE,
        TASK = FolderType.TASK,
        CONTACT = FolderType.CONTACT,
        /// <summary>Any other (non-standard) folder.</summary>
        ENHANCED = FolderType.FOLDER_GENERIC
    }
}
