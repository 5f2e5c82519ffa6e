using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.MailExaminerCommon
{
    /// <summary>
    /// What a scan or get keeps (callers name one meaning several ways): a read that drops the
    /// temporary EML files after raising an item, or a scan that writes and keeps item files
    /// (EML, ICS) for indexing, saving or conversion.
    /// </summary>
    [Serializable]
    public enum Mode
    {
        NORMAL = 0,
        NORMAL_MODE = 0,
        CONTRAST = 0,
        MODIFY = 0,
        IMAGE = 0,
        enumeration = 0,
        eSCAN = 0,
        STANDALONE = 0,
        Fast = 0,
        SAVE = 1,
        Migration = 1,
        INCREMENTAL = 1,
        Deepscan = 1,
        ADVANCED = 1,
        INDEX = 1,
        Indexing = 1,
        FullStop = 1,
        PERMANENT = 1,
        READING = 1,
        exporter = 1,
        PREVIEW_MODE = 1,
        eEXPORT = 1,
        CONVERSION = 1,
        PST = 1,
    }

    /// <summary>How deep a reader scans its source (callers name one meaning several ways).</summary>
    [Serializable]
    public enum ScanType
    {
        Quick = 0,
        quick_scan = 0,
        QUICKSCAN = 0,
        Default = 0,
        Full = 1,
        full_scan = 1,
        Advance = 2,
        ADVANCE = 2,
        Advanced = 2,
        ADVANCED = 2,
        DEEPSCAN = 2,
        COMMENTS_ONLY = 3,
        BACKGROUND = 4,
        PST = 5,
        IndexFtk = 6,
        STANDARD = 7,
        User_Scan = 8,
    }

    /// <summary>What is exported (callers name one meaning several ways).</summary>
    public enum exportType
    {
        MAIL = 0,
        MAILS = 0,
        Mail = 0,
        CONTACT = 1,
        CONTACTS = 1,
        Contact = 1,
        contact = 1,
    }

    /// <summary>The kind of item an export reports.</summary>
    public enum ObjectItemType
    {
        MAIL = 0,
        Mail = 0,
        ATTACHMENT = 1,
    }

    /// <summary>Progress of an export: one item's outcome and the running counts.</summary>
    [Serializable]
    public class WriterExportInfo
    {
        public bool ExportStatus;
        public string Status;
        public string Subject;
        public string ReaderID;
        public string FolderPath;
        public string ChangedFilePath;
        public string DestinationFolderPath;
        public string EmlPath;
        public string ExportType;
        public string SourceFileName;
        public ObjectItemType ObjItemType;
        public uint TotalExportCnt;
        public uint SuccessExpCnt;
        public uint FailedExpCnt;
    }

    /// <summary>Which item kinds a scan raises.</summary>
    [Serializable]
    public class CheckItemType
    {
        public bool bChkAll;
        public bool bCkhMail;
        public bool bCkhContact;
        public bool bCkhCalendar;
        public bool bCkhTask;
        public bool bCkhNote;
        public bool bCkhJournal;
    }

    /// <summary>Which items a reader passes on (item kinds, date ranges, flags).</summary>
    [Serializable]
    public class FilterOption
    {
        public CheckItemType ObjChkItemType;
        public bool bAllDocument;
        public bool bExcludeDelItem;
        public bool bExcludeSentItem;
        public bool bInternetHeader;
        public bool bIsHTML;
        public bool bIsEncryption;
        public bool bIsEmailFilter;
        public bool bIsCalFilter;
        public bool bIsTaskFilter;
        public DateTime ObjDateMailFrom;
        public DateTime ObjDateMailTo;
        public DateTime ObjDateCalFrom;
        public DateTime ObjDateCalTo;
        public DateTime ObjDateTaskFrom;
        public DateTime ObjDateTaskTo;
    }

    /// <summary>Which attachments a reader leaves out.</summary>
    [Serializable]
    public class AttachFilterOptions
    {
        public bool ExcludeAll;
        public bool ExcludeSpecific;
        public string ExtToExclude;
    }

    /// <summary>Options for getting items from a reader.</summary>
    [Serializable]
    public class GetParams
    {
        public AttachFilterOptions AttachFilter;
        public FilterOption ObjectFilter;
        public Mode EnumMode;
        public string m_caseID;
        public bool IsCalculateMD5;
    }

    /// <summary>The scan a reader runs.</summary>
    [Serializable]
    public class ScanParams
    {
        public ScanType m_objScanType;
        public int m_iNumOfThreadsInPool;
        public Mode m_objMode;
        public CheckItemType m_ObjScanObjectList;
        public GetParams m_objGetParams;
        public bool m_bSkipSystemFolders;

        public ScanParams()
        {
        }

        public ScanParams(ScanType p_objScanType, int p_iNumOfThreadsInPool, Mode p_objMode, CheckItemType p_objScanObjectList, GetParams p_objGetParams)
        {
            m_objScanType = p_objScanType;
            m_iNumOfThreadsInPool = p_iNumOfThreadsInPool;
            m_objMode = p_objMode;
            m_ObjScanObjectList = p_objScanObjectList;
            m_objGetParams = p_objGetParams;
        }
    }

    /// <summary>Where a reader's saved state is and what it read.</summary>
    [Serializable]
    public struct DeSerialiseParams
    {
        public string m_strDeserialiseFilePath;
        public string m_strSourcePath;
        public string m_strDestinationPath;
        public string m_strType;
    }

    /// <summary>What a reader factory needs to create a reader.</summary>
    [Serializable]
    public class CreateParam
    {
        public string m_strSourcePath;
        public string m_strDestinationPath;
        public string m_strDeSerialiseFilePath;
        public string m_strFileType;
        public System.Collections.ArrayList m_ExtraFilesPath;
        public object m_objSession;
        public object m_objFileObject;
    }

    /// <summary>CreateParam of the Exchange reader: the 2003 streaming file beside the database.</summary>
    [Serializable]
    public class EDBCreateParam : CreateParam
    {
        public string m_stmFilePath;
    }

    /// <summary>Raised when all items of a folder were raised: the folder and its item count.</summary>
    [Serializable]
    public class ClsFolderCompletion
    {
        public FolderID m_objFolderID;
        public uint m_uiFolderItemsCnt;
    }

    /// <summary>Which buttons a search panel shows.</summary>
    public class SearchUserControlDisplayOptions
    {
        public bool btnAddKeywords;
        public bool btnCloseSearchResult = true;
        public bool btnOpenSearchSavedResult = true;
        public bool btnSaveSearchResult = true;
        public bool btnLookFor = true;
        public bool btnRemoveDuplicates = true;
    }

    /// <summary>Machine helpers of the export dialogs.</summary>
    public class Utility
    {
        /// <summary>The names of the printers installed on this machine.</summary>
        public List<string> GetPrinterList()
        {
            List<string> lstPrinters = new List<string>();
            foreach (string strPrinter in PrinterSettings.InstalledPrinters)
            {
                lstPrinters.Add(strPrinter);
            }
            return lstPrinters;
        }
    }

    /// <summary>The program's XML data files.</summary>
    public class FileProtection
    {
        /// <summary>Returns the text of the XML data file (the files ship as plain XML).</summary>
        public string DecryptXMLFile(string p_strFilePath)
        {
            return File.ReadAllText(p_strFilePath);
        }
    }

    public static class Common_Message
    {
        /// <summary>The Description attribute of an enum value, else its name.</summary>
        public static string GetEnumDescription(Enum value)
        {
            FieldInfo objField = value.GetType().GetField(value.ToString());
            if (objField != null)
            {
                DescriptionAttribute[] arrAttributes = (DescriptionAttribute[])objField.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (arrAttributes.Length > 0)
                {
                    return arrAttributes[0].Description;
                }
            }
            return value.ToString();
        }
    }
}
