/*
 * Shared constants, settings and messages for the service: XML tag and attribute names, the .nsf
 * extension and search pattern, storage and database names, config keys, error texts and the
 * ScanType enum. Several static fields are mutable and process-wide, so a value assigned at
 * runtime is seen by every caller. GetEnumDescription turns an enum value into display text.
 */
using System;
using System.ComponentModel;
using Logger;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using TORTEZA.MailExaminerCommon;
using System.Reflection;

namespace BridaRix
{
    static class MessageClass
    {
        internal const string nsfFileExtension = ".nsf";
        /// <summary>
        /// The element name searched for with GetElementsByTagName in CaseFilesDetails.
        /// </summary>
        internal const string CaseFileTagName = "File_Details";
        internal const string GeneralReaderXmlFileName = "CDTPL_Batch";
        internal const string CloudReaderXmlFile = "CloudReaderXmlFile";
        /// <summary>
        /// These attribute names match the literal strings CaseFilesDetails reads, so renaming an
        /// attribute means changing both places.
        /// </summary>
        internal const string CaseFileAttr_FileName = "FileName";
        internal const string CaseFileAttr_ScanType = "ScanType";
        internal const string CaseFileAttr_CaseName = "CaseName";
        internal const string CaseFileAttr_CaseID = "CaseId";
        internal const string CaseFileAttr_Status = "Status";
        internal const string RootStorageFolderName = "CDTPL";
        internal const string StorageFolderName = "MailXaminer";
        internal const string DataBaseName = "MailXaminer.db";
        internal const string LogDBName = "MailXaminerLogs.db";
        internal const string TotalMails = "MailCount";
        internal const string CONFIG_SYNCFROM_UI = "SyncFromUI";
        internal const string CONFIG_CALCULATE_DUPLICATE = "CalculateDuplicate";
        internal const string CALCULATE_MD5_VALUE = "CalculateMD5HashValue";
        internal const string NSF_TEMP_FOLDER_PATH = "NSFTempFolder";
        internal const string PerformGlobalSearchOnSingleConcatenatedField = "PerformGlobalSearchOnSingleConcatenatedField";
        internal const string m_ConfigAttr_StopScanningFilePath = "StopScanningFilePath";
        internal const string m_ConfigAttr_StopScanningCaseID = "StopScanningCaseID";
        internal static string str_HotUploaderName = "Hot_Uploader";
        internal static string AppDestinationPathWithoutCase = "";
        internal static string KeywordSearchFolder = "TORTEZAKeywordSearch";
        internal static string DataBasePath = "";
        internal static string LogDBPath = "";
        internal static string i_CurrentCaseID = string.Empty;
        internal static string PreviousCaseID = string.Empty;
        internal static string CurrentCaseName = null;
        internal static string CASE_STATUS_DELETED = "Deleted";
        internal static string CASE_STATUS_OPEN = "Open";
        /// <summary>
        /// Wildcard pattern for Directory.GetFiles, unlike nsfFileExtension, which is a plain
        /// suffix; on Windows a three-letter extension pattern also matches longer extensions that
        /// begin with it, such as ".nsfx".
        /// </summary>
        internal static string INPUT_FILE_EXTENSION = "*.nsf";
        internal static string EMLSEARCHDLLNAME = "PrinoVex.ISearch.EMLSearch.dll";
        internal static string FolderCountFileName = "N_HTFC.dat";
        internal static string DupMailDTFileName = "N_DMDT.dat";
        internal static string CaseWiseMailCountFileName = "N_CMFM.dat";

        internal static string str_HotUploaderPath = string.Empty;
        internal static bool CalculateMd5Value = false;
        /// <summary>
        /// One logger instance shared by all static users of this class.
        /// </summary>
        internal static ExceptionLogger m_objLogFile = new ExceptionLogger("");

        #region Enums

        /// <summary>
        /// CaseFilesDetails maps only text equal to Advance, ignoring case, to Advance and
        /// everything else to Quick; the member name is what gets written to the source-file table.
        /// </summary>
        internal enum ScanType
        {
            Quick,
            Advance
        }
        #endregion

        #region ErrorMsgs
        internal static string ErrMsg_UnableToFindXmlFile = "Unable to find xml file at location";
        internal static string ErrMsg_UnableToFindTag = "Unable to find tag";
        internal static string ErrMsg_EntryAlreadyExists = "An entry already exists.";
        internal static string ErrMsg_InvalidCharsInCaseName = "Case name contains invalid characters.";
        internal static string ErrMsg_AlreadyExists = " already exists.";
        internal static string ErrMsg_UnableToAddCase = "Unable to add case";
        internal static string ErrMsg_AllReadetsListIsEmpty = "All readers list is empty.";
        #endregion
        /// <summary>
        /// To get Description
        /// </summary>
        /// <param name="value">enum</param>
        internal static string GetEnumDescription(Enum value)
        {
            FieldInfo fi = value.GetType().GetField(value.ToString());
            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes != null && attributes.Length > 0)
            {
                return attributes[0].Description;
            }
            return value.ToString();
        }

    }
}
