/*
 * Plain data holders, one class per kind of stored row, plus the label set for log rows. The
 * classes carry only public fields and no logic, so every conversion, check and link between rows
 * happens in the code that fills or reads them. Each class is marked Serializable, which lets the
 * runtime's serializers copy the whole object field by field.
 */
using System;

namespace TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column
{
    // The rows of the storage tables, one public field per column (see Schema for the tables).

    /// <summary>A case row (GLB.db).</summary>
    [Serializable]
    public class CaseTabValue
    {
        /// <summary>
        /// Dates, paths and status are all held as text and no type here checks their format, so
        /// two rows can hold the same date written differently and still compare unequal as
        /// strings.
        /// </summary>
        public string CaseID;
        public string CaseName;
        public string CaseDescription;
        public string CaseInvestigator;
        public string Agency;
        public string Phone;
        public string Fax;
        public string Email;
        public string CaseStatus;
        public string CaseCreationDate;
        public string LastModifiedDate;
        public string CaseDirPath;
        public string CaseDatabasePath;
        public string CaseDupMD5Path;
    }

    /// <summary>An evidence source of a case (CM.db).</summary>
    [Serializable]
    public class SourceFilesValue
    {
        /// <summary>
        /// Holds a case key as plain text and no reference to a CaseTabValue object, so matching a
        /// source to its case is left to whoever compares the strings.
        /// </summary>
        public string CaseID;
        public string MD5Value;
        public string SrcFileName;
        public string SourceFileDBPath;
        /// <summary>
        /// The only bool in this class; a new object reads false until it is set, while the string
        /// fields start null.
        /// </summary>
        public bool SrcIsInUse;
        public string ReaderName;
        public string ReaderType;
        public string ScanType;
        /// <summary>
        /// Typed as string, so nothing here limits it to the FileScanStatus texts. Size,
        /// percentage, count and times are text too and must be parsed before any arithmetic, for
        /// example "45" to 45 before comparing it with 100.
        /// </summary>
        public string ScanStatus;
        public string FileSize;
        public string PercentCompleted;
        public string MailCount;
        public string ScanStartTime;
        public string ScanEndTime;
    }

    /// <summary>A mail's listing row (source file).</summary>
    [Serializable]
    public class MD5Values
    {
        public string CompMailId;
        public string MD5Text;
        public string Subject;
        public string From;
        public string To;
        public string Sent;
        public string Received;
        public string ItemDate;
        public string Size;
        public string FilePath;
        public string ReaderMD5;
        public string FolderId;
        public string FolderPath;
        public string ReaderID;
        public string Conv_Subject;
        /// <summary>
        /// Flag columns such as IsAttachment and IsUnread are strings, not bools, so whatever
        /// spelling a caller writes (for instance "1" or "True") is what gets stored and compared.
        /// </summary>
        public string IsAttachment;
        public string IsUnread;
        public string IsDeleted;
        public string IsDuplicate;
        public string IsPrivilege;
        public string Select_All;
        public string Review_Status;
        public string Comments;
        public string IsCommitBookmark;
        public string IsCommitPrivilege;
        public string CaseID;
    }

    /// <summary>A mail's entry in the case duplicate file (DM.db).</summary>
    [Serializable]
    public class Duplicate_MD5Values
    {
        public string MD5Text;
        public string Subject;
        public string From;
        public string To;
        public string Sent;
        public string Received;
        public string Size;
        public string FilePath;
        public string CompmailId;
        public string FolderId;
        public string IsAttach;
    }

    /// <summary>A serialized mail (source file, RD.db).</summary>
    [Serializable]
    public class MailValue
    {
        public string Mail_UniqueId;
        /// <summary>
        /// Holds the serialized mail as raw bytes; the array starts null, and this class neither
        /// checks nor reads its content.
        /// </summary>
        public byte[] Mail_Object;
    }

    /// <summary>An attachment row (source file).</summary>
    [Serializable]
    public class AttachmentValue
    {
        public string CompAttachId;
        public string CompMailId;
        public string AttachmentName;
        public string Subject;
        public string Size;
        public string Date_Time;
        public string SourceFilePath;
        public string ReaderMD5;
        public string ReaderID;
        public string EmbeddedAttach;
        public string Extension;
        public string Category;
        public string Select_All;
        public string Review_Status;
        public string Comments;
        public string Importance;
        public string AttachmentPath;
        public string IsIndexed;
        public string CaseID;
    }

    /// <summary>A folder row (source file).</summary>
    [Serializable]
    public class FolderValue
    {
        public string UniqueFolderId;
        public string FolderId;
        public string FolderPath;
        /// <summary>
        /// FolderType is an int column; this class gives the numbers no names.
        /// </summary>
        public int FolderType;
        public string FolderName;
        public string ParentFolderID;
        public string MailBoxId;
        public string MailboxUniqId;
        public string MailboxName;
        public string ReaderId;
    }

    /// <summary>A mailbox row (source file).</summary>
    [Serializable]
    public class MailBoxValue
    {
        public string UniQueMailBoxId;
        public string MailBoxId;
        public string MailboxName;
        public string ReaderId;
        public bool IsPublicStore;
    }

    /// <summary>A log row (CM.db).</summary>
    [Serializable]
    public class LogValue
    {
        public string CaseID;
        public string EventTime;
        public string LogLabel;
        public string LogDescription;
        public string UserName;
        public string IsCommit;
    }

    /// <summary>A keyword of a case (CM.db).</summary>
    [Serializable]
    public class KeywordValue
    {
        public string KeywordId;
        public string Keyword;
        public string CaseID;
        public string Client_SerializePath;
        public string Server_SerializePath;
        /// <summary>
        /// Hit counts are ints that start at 0, so a keyword never searched reads the same as one
        /// searched with no hits.
        /// </summary>
        public int ClientHitCount;
        public int ServerHitCount;
    }

    /// <summary>The reader mapping of a source (CM.db).</summary>
    [Serializable]
    public class ReaderArchValue
    {
        public string SrcFileMd5;
        public string ReaderID;
        public string XmlString;
        /// <summary>
        /// Kept as text rather than bool, like SearchResultsFileDeleted below.
        /// </summary>
        public string ReaderArchiveFileDeleted;
    }

    /// <summary>A saved search result file (CM.db).</summary>
    [Serializable]
    public class SearchTableValue
    {
        public string CaseID;
        public string SearchResultsFilePath;
        public string SearchResultsFileDeleted;
    }

    /// <summary>Labels of log rows; the Description is the stored text.</summary>
    public enum EventLabel
    {
        /// <summary>
        /// Same alias rule as the scan states: Add shares value 2 with Added and SEARCH shares 15
        /// with Search, each with identical text, so whichever name ToString returns maps to one
        /// stored label. Values run from Info at 0 to NoLabel at 17.
        /// </summary>
        [System.ComponentModel.Description("Info")] Info,
        [System.ComponentModel.Description("General")] General,
        [System.ComponentModel.Description("Added")] Added,
        [System.ComponentModel.Description("Added")] Add = Added,
        [System.ComponentModel.Description("Delete")] Delete,
        [System.ComponentModel.Description("Clear")] Clear,
        [System.ComponentModel.Description("Modification")] Modification,
        [System.ComponentModel.Description("View")] View,
        [System.ComponentModel.Description("Message")] Message,
        [System.ComponentModel.Description("Preview Message")] PreviewMessage,
        [System.ComponentModel.Description("Message Exported")] MsgExported,
        [System.ComponentModel.Description("Export")] Export,
        [System.ComponentModel.Description("Applying Tags")] ApplyingTags,
        [System.ComponentModel.Description("Bookmark")] Bookmark,
        [System.ComponentModel.Description("Privilege")] Privilege,
        [System.ComponentModel.Description("Scan")] Scan,
        [System.ComponentModel.Description("Search")] Search,
        [System.ComponentModel.Description("Search")] SEARCH = Search,
        [System.ComponentModel.Description("KeyValue")] KeyValue,
        [System.ComponentModel.Description("")] NoLabel
    }
}
