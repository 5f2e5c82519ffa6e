using System;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.Reader
{
    /// <summary>Raised with the Mailbox a reader finds.</summary>
    public delegate void MailboxFound(object p_objMailbox);

    /// <summary>Raised with the Folder a reader finds.</summary>
    public delegate void FolderFound(object p_objFolder);

    /// <summary>Raised with the Mail a reader finds.</summary>
    public delegate void MailFound(object p_objMail);

    /// <summary>Raised with the Attachment a reader finds.</summary>
    public delegate void AttachmentFound(object p_objAttachment);

    /// <summary>Raised with the scan progress in percent.</summary>
    public delegate void UpdatePercentage(int p_iPercentage);

    /// <summary>Raised when all items of a folder were raised.</summary>
    public delegate void FolderItemsCompletion(ClsFolderCompletion p_objFolderCompletion);

    /// <summary>
    /// The mailbox reader contract: a reader scans its source file and raises what it finds,
    /// or raises items again on demand by their IDs.
    /// </summary>
    public interface IReader
    {
        string m_strSrcFilePath { get; set; }
        string m_strDestFolderPath { get; set; }
        Guid m_ReaderGuid { get; set; }

        event MailboxFound eGetMailbox;
        event FolderFound eGetFolder;
        event MailFound eGetMail;
        event AttachmentFound eGetAttachment;
        event UpdatePercentage eGetPercentage;
        event FolderItemsCompletion eFolderItemsCompletion;

        void Reset();
        bool Scan(ScanParams p_objScanParams);
        Guid GetReaderGuid();
        bool StopProcess();
        Mail GetMail(MailID p_objMailId);
        Attachment GetAttachment(AttachmentID p_objAttachmentId);
        uint GetMailList(MailID[] p_objMailIds);
        uint GetFolderItems(FolderID p_objFolderId);
        uint GetAttachmentsFromAttachmentIds(AttachmentID[] p_objAttachmentIds);
        uint GetAllMailBoxes();
        uint GetAllFolders(MailboxID p_objMailBoxId);
        string GetReaderSubType();
        bool Serialize(string p_strSerialiseFilePath);
        bool DeSerialize(string p_strDeSerialiseFilePath);
    }
}

namespace TORTEZA.Reader.Reader2
{
    public delegate void CalendarFound(AppointmentItem p_objAppointment);

    public delegate void ContactFound(ContactItem p_objContact);

    public delegate void TaskFound(TaskItem p_objTask);

    public delegate void NoteFound(NoteItem p_objNote);

    public delegate void JournalFound(JournalItem p_objJournal);

    public delegate void DistributionListFound(DistListItem p_objDistList);

    /// <summary>
    /// The second reader contract: the typed item events and the getters that take GetParams.
    /// </summary>
    public interface IReader2 : IReader
    {
        event CalendarFound eventCalendarFound;
        event ContactFound eventContactFound;
        event TaskFound eventTaskFound;
        event NoteFound eventNoteFound;
        event JournalFound eventJournalFound;
        event DistributionListFound eventDistListFound;

        Mail GetMail(GetParams p_objGetParams, MailID p_objMailId);
        uint GetMailList(GetParams p_objGetParams, MailID[] p_objMailIds);
        uint GetFolderItems(GetParams p_objGetParams, FolderID p_objFolderId);
        AppointmentItem GetCalendar(GetParams p_objGetParams, AppointmentID p_objCalendarID);
        uint GetCalendarList(GetParams p_objGetParams, AppointmentID[] p_objCalendarIDs);
        ContactItem GetContact(GetParams p_objGetParams, ContactID p_objContactID);
        uint GetContactList(GetParams p_objGetParams, ContactID[] p_objContactIDs);
        TaskItem GetTask(GetParams p_objGetParams, TaskID p_objTaskID);
        uint GetTaskList(GetParams p_objGetParams, TaskID[] p_objTaskIDs);
        NoteItem GetNote(GetParams p_objGetParams, NoteID p_objNoteID);
        uint GetNoteList(GetParams p_objGetParams, NoteID[] p_objNoteIDs);
        JournalItem GetJournal(GetParams p_objGetParams, JournalID p_objJournalID);
        uint GetJournalList(GetParams p_objGetParams, JournalID[] p_objJournalIDs);
        DistListItem GetDistributionList(GetParams p_objGetParams, DistributionListID p_objDistributionListID);
        uint GetDistributionItemsList(GetParams p_objGetParams, DistributionListID[] p_objDistributionListIDs);
    }

    /// <summary>
    /// Base of every reader plug-in's factory (an abstract class: the factories override it).
    /// MailExaminerManager creates the factory by reflection and asks it for a reader.
    /// </summary>
    public abstract class IReaderFactory2
    {
        public abstract IReader CreateInstance(string p_strSourcePath, string p_strDestFolderPath, string p_strFileType, string p_strKey);

        public abstract IReader CreateInstance(string p_strSourcePath, string p_strDestFolderPath, string p_strKey);

        public abstract IReader CreateInstance(DeSerialiseParams p_objDeSerialiseParams, string p_strKey);

        public abstract IReader2 CreateInstance(CreateParam p_objCreateInstanceParams, string p_strKey);

        /// <summary>A session object shared by the readers of one format; none by default.</summary>
        public virtual object InitialiseSession()
        {
            return null;
        }
    }
}
