using System.ComponentModel;

namespace TORTEZA.PrinoVex.MailExaminer.StorageFramework
{
    /// <summary>
    /// The kinds of table the storage holds. The parts name one table in several ways; every
    /// spelling of one table carries the same value, so all of them reach the same table. The
    /// values follow the service contract's TableType (Attachment = 0 … Mail = 16).
    /// </summary>
    public enum TableType
    {
        Attachment = 0,
        AttachmentDetails = 0,
        Attachment_Info = 0,
        ATTACHMENT_INFO = 0,
        ATTACHMENTS = 0,
        Attach = 0,
        AttachmentTable = 0,
        MailAttachmentsTable = 0,
        TBL_ATTACH = 0,
        Table_0 = 0,

        Case = 1,
        CASE = 1,
        CaseDetail = 1,
        CaseDetails = 1,
        CaseInfo = 1,
        CaseTab = 1,
        CaseTable = 1,
        ManageCaseTable = 1,
        TBL_PST_CASE_DETAILS = 1,

        Duplicate_MD5 = 2,
        Duplicate_Mapping = 2,
        Duplicate_MD5_Table = 2,
        DUPMailsTable = 2,
        Table_2 = 2,

        Keyword = 4,
        KeywordTable = 4,
        KEYWORD_INFO = 4,
        ManageKeywords = 4,
        CaseSearchInfo = 4,
        CASE_KEYWORD_S = 4,

        Log = 5,
        LOG = 5,
        LogTable = 5,
        CaseLogTable = 5,
        Table_5 = 5,

        MD5 = 6,
        MD5Table = 6,
        MD5_Table = 6,
        MAILS = 6,
        ALLMAILS = 6,
        MailsTable = 6,
        MailTable = 6,
        BackupMailTable = 6,
        MAIL_DETAILS = 6,
        MAIL_RECEIPIENT_INFO = 6,
        EmailInfo = 6,
        Master = 6,
        Table_6 = 6,

        ReaderArchive = 7,
        READER_ARCHITECTURE = 7,
        ReaderArchiveFile = 7,
        Cases = 7,
        FileReferenceTable = 7,

        SearchTable = 10,

        SourceFiles = 11,
        SourceFile = 11,
        SourceFileDetails = 11,
        SourceFile_Table = 11,
        SourceFilesInfo = 11,
        Source_File_Info = 11,
        SOURCE_FILES_DETAILS = 11,
        READERINFO = 11,
        Reader_Info = 11,
        TBL_MASTER_PST_INFO = 11,

        Folder = 14,
        Folder_Table = 14,
        FolderDetails = 14,
        FOLDERTABLE = 14,
        MAIL_FOLDERS_INFO = 14,
        tbl_Folders = 14,

        MailBox = 15,
        Mailbox = 15,
        Mailbox_Table = 15,
        MAILBOXTABLE = 15,
        MAILBOX_INFO = 15,
        tbl_MailBox = 15,

        Mail = 16,
        Mail_Table = 16,
        MailObjectTable = 16,
    }

    /// <summary>
    /// The database files: GLB.db (master), CM.db (case), DM.db (case duplicates), one file per
    /// evidence source (md5path) and RD.db (review).
    /// </summary>
    public enum DatabaseType
    {
        MasterDatabase,
        Casewise,
        Casewise_Duplicates,
        md5path,
        Review
    }

    /// <summary>
    /// Comparison of a Filter; the spellings of one comparison share one value.
    /// </summary>
    public enum Operator
    {
        Equals = 0,
        Equal = 0,
        EqualTo = 0,
        Equal_To = 0,
        Equalto = 0,
        EQUAL = 0,
        Like = 1,
        NOT_EQUAL = 4,
        GreaterThanEqual = 5,
        LessThanEqual = 6,
        Like_After = 7,
        Contains = 8,
        IsNotNull = 9,
        NotIn = 10
    }

    /// <summary>
    /// How several filters are joined; None/NULL join them with AND.
    /// </summary>
    public enum Logical_Operator
    {
        AND = 0,
        And = 0,
        OR = 1,
        Or = 1,
        OR_Operator = 1,
        None = 2,
        NULL = 2
    }

    /// <summary>
    /// Where ReadRecords puts the wildcard of a LIKE filter: None adds none, After adds it after the value.
    /// </summary>
    public enum Like_Placeholder
    {
        None,
        After
    }

    /// <summary>
    /// Flag values as stored in the database (the Description is the stored text). The spellings
    /// of "set" share one value, those of "not set" another; Low marks a set flag and High a
    /// cleared one, as the mail rows use them.
    /// </summary>
    public enum SQLite_Bool_Status
    {
        [Description("1")] Is_True = 1,
        [Description("1")] True = 1,
        [Description("1")] TRUE = 1,
        [Description("1")] E_True = 1,
        [Description("1")] YES = 1,
        [Description("1")] IsDup = 1,
        [Description("1")] Low = 1,
        [Description("0")] Is_False = 0,
        [Description("0")] False = 0,
        [Description("0")] FALSE = 0,
        [Description("0")] High = 0,
        [Description("0")] int_0 = 0
    }

    /// <summary>
    /// Column names the callers pass by name.
    /// </summary>
    public static class SQLite_TableColumns
    {
        public const string FILEPATH = "FilePath";
    }
}
