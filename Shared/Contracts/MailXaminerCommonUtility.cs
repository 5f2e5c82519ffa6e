using System;
using System.Collections;
using System.Collections.Generic;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer.SysWriterCommon;

namespace MailXaminerCommonUtility
{
    /// <summary>
    /// Which search engine instance a call goes to (callers name one meaning several ways): the
    /// primary instance that indexes and searches the case, or the keyword instance.
    /// </summary>
    public enum SearchInstanceType
    {
        Search = 0,
        NormalSearch = 0,
        IndexThread = 0,
        PrimarySearch = 0,
        AppLevel = 0,
        Searching = 0,
        Indexed = 0,
        SearchInstance = 0,
        EMLAndMBOX = 0,
        relatedfolders = 0,
        Keyword = 1,
        KeywordIndexThread = 1,
        KeywordSearch = 1,
        InMemory = 1,
        CruncherInstance = 1,
        PST = 1,
        DEEP_SEARCH = 1,
    }

    /// <summary>The items of one folder or search to export.</summary>
    [Serializable]
    public class ExportValue
    {
        public ArrayList MailIdList;
        public string CaseId;
        public FolderID FolderID;
        public string ReaderMd5;
        public string Subject;
        public exportType ExportType;
        public string FilePath;
    }

    /// <summary>The options of one export.</summary>
    [Serializable]
    public class ExportArguments
    {
        public string Destination;
        public string ExportType;
        public string ExportOption;
        public string ExportItem;
        public string NamingConvention;
        public string Extension;
        public string TempStoragePath;
        public string SourceFileName;
        public string ReaderID;
        public string PrinterName;
        public int NumberOfCopies;
        public bool CreatePrinoVexFolder;
        public bool ExcludeDuplicates;
        public bool MaintainFolderHierarchy;
        public bool MergeExportedFiles;
        public bool IsFolderExport;
        public bool IsDemoVersion;
        public PDFSettings PdfPageDetails;
        public exportType exportItemType;
    }
}
