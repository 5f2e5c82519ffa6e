using System;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer.SysWriterCommon;

namespace TORTEZA.Writer
{
    /// <summary>Raised when a writer saved an item.</summary>
    public delegate void ExportSuccess(ItemInfo p_objInfo);

    /// <summary>Raised when a writer could not save an item.</summary>
    public delegate void ExportFailure(ItemInfo p_objInfo);

    /// <summary>Raised when the destination drive is full.</summary>
    public delegate void ExportDriveFull();

    /// <summary>Raised when a writer saved an item under another file name than asked.</summary>
    public delegate void ExportFileNameChanged(ExportFileInfo p_objEptFileInfo);

    /// <summary>The kind of item a writer reports (callers name one meaning several ways).</summary>
    public enum ItemType
    {
        MAIL = 0,
        mail = 0,
        Mail = 0,
        contact = 1,
        Contact = 1,
        journal = 2,
        Journal = 2,
        task = 3,
        Task = 3,
        note = 4,
        StickyNote = 4,
        calendar = 5,
        Calendar = 5,
    }

    /// <summary>
    /// The export writer contract: MailExaminerManager's WriterManager adds folders and items to a writer,
    /// which reports each item through its events.
    /// </summary>
    public interface IWriter
    {
        event ExportSuccess OnExportSuccess;
        event ExportFailure OnExportFailure;
        event ExportDriveFull OnExportDriveFull;
        event ExportFileNameChanged onExportFileNameChanged;

        bool AddFolder(Folder p_objFolder);
        bool AddFolderItems(Folder p_objFolder, GenericMessageItem[] p_objItems);
        bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objParams);
        bool AddItem(Folder p_objFolder, CreateParams p_objParams);
        Guid GetWriterID();
        void Release();
    }

    /// <summary>Base of every writer plug-in's factory (an abstract class: the factories override it).</summary>
    public abstract class IWriterFactory
    {
        public abstract IWriter CreateInstance(CreateWriterParams p_objCreateParam);
    }

    /// <summary>Demo limits handed to a writer.</summary>
    [Serializable]
    public class DemoLimitationDetails
    {
        public string HTMLDEMOTEXT;
        public bool IS_DEMO_VERSION;
    }

    /// <summary>One item to export and how to write it.</summary>
    [Serializable]
    public class CreateParams
    {
        public GenericMessageItem objGenericMsgItem;
        public string DestinationFolderPath;
        public string DestinationFileNameWithoutExtension;
        public string TempStorageFolderPath;
        public string ShortFolderPath;
        public string CssStyleSheetFilePath;
        public bool ShowSender = true;
        public bool ShowReceiver = true;
        public bool ShowCC = true;
        public bool ShowSubject = true;
        public bool ShowDate = true;
        public bool ShowAttachment = true;
        public bool ShowImages = true;
        public bool ShowRfcHeaders;
        public bool CreateSeperateFolderForAttachment;
        public DemoLimitationDetails demoLimitationDetails;
        public PDFSettings pdfPageDetails;
    }

    /// <summary>CreateParams of the print writer.</summary>
    [Serializable]
    public class CreateParamsForPrinter : CreateParams
    {
        public string PrinterName;
        public int NumberOfCopies;
    }

    /// <summary>What a writer reports about one item.</summary>
    [Serializable]
    public class ItemInfo
    {
        public string Subject;
        public ItemType Type;
        public string EmlPath;
        public string SavedFilePath;
        public string ReaderID;
        public bool FileNameChanged;
        public string OriginalFilePath;
        public string ErrorMsg;
        public string FolderPath;
    }

    /// <summary>The file name asked for and the one a writer used.</summary>
    [Serializable]
    public class ExportFileInfo
    {
        public string OriginalFileName;
        public string ChangedFileName;
    }
}

namespace TORTEZA.Writer.SysWriterCommon
{
    /// <summary>Kinds of a writer plug-in.</summary>
    public enum WriterSubTypes
    {
        Outlook = 0,
        FolderPerCustodian = 1,
        MSGASPOSE = 2,
    }

    /// <summary>What a writer factory needs to create a writer.</summary>
    [Serializable]
    public class CreateWriterParams
    {
        public string p_strPath;
        public WriterSubTypes objWriterSubTypes;
        public string Lic_FilePath;
        public long SizeLimit;
    }

    /// <summary>Page layout of a PDF export.</summary>
    [Serializable]
    public class PDFSettings
    {
        public string Paper_Orientation;
        public string Paper_Size;
        public string Top_Margin;
        public string Bottom_Margin;
        public string Left_Margin;
        public string Right_Margin;
    }
}
