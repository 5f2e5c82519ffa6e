/*
 * Holds shared settings for the TIFF writer classes in static fields: the logger, registration
 * values, the output file extension, the name of the temporary EML folder, the names of the XML
 * property files, attribute names, a placeholder value, and error message texts. It also groups
 * constant class-name strings and lowercase property names into nested classes. The static
 * constructor assigns every field once, before the first member access. The fields are not
 * readonly, so any code in the assembly can reassign them afterwards. The converters build file
 * paths and log lines by concatenating these values.
 */
using System;
using log4net;

namespace TIFFWriter
{
    internal static class MessageClass
    {
        /// <summary>
        /// Every converter logs through this shared logger. It is created in the static
        /// constructor, so the first use of any MessageClass member creates it.
        /// </summary>
        internal static log4net.ILog ObjLogger;

        /// <summary>
        /// RegName, RegKey, IssueFileFolderName and IssueFilePath are given values in the static
        /// constructor, and IssueFilePath starts as null.
        /// </summary>
        internal static string RegName;
        internal static string RegKey;
        internal static string IssueFileFolderName;
        internal static string IssueFilePath;

        /// <summary>
        /// Includes the leading dot and is appended straight to a name without extension. For
        /// example, "report" + ".tiff" gives "report.tiff".
        /// </summary>
        internal static string FileExtension;

        /// <summary>
        /// TaskToTIFFConverter appends this name to TempStorageFolderPath when it logs the expected
        /// temporary EML folder and file paths.
        /// </summary>
        internal static string TempEmlFolderName;
        /// <summary>
        /// File names only. TaskToTIFFConverter prefixes its file name with the application path
        /// plus "\XML\".
        /// </summary>
        internal static string CalendarPropertiesXmlFileName;
        internal static string ContactPropertiesXmlFileName;
        internal static string TaskPropertiesXmlFileName;
        internal static string JournalPropertiesXmlFileName;
        internal static string StickyNotePropertiesXmlFileName;

        /// <summary>
        /// Constant attribute names, assigned once in the static constructor.
        /// </summary>
        internal static string Attribute_Name;
        internal static string Attribute_DisplayName;
        internal static string Attribute_ShowInPDF;

        /// <summary>
        /// A fixed text, "NA", set in the static constructor.
        /// </summary>
        internal static string ValueNotSet;

        /// <summary>
        /// Message texts that are appended to log entries. TaskToTIFFConverter uses
        /// ErrMsg_HtmlFormat_Is_Null, ErrMsg_UnableToCreateEmlFolder and
        /// ErrMsg_UnableToCreateEmlFile.
        /// </summary>
        internal static string ErrMsg_HtmlFormat_Is_Null;
        internal static string ErrMsg_DestinationFolderPath_Is_Null;
        internal static string ErrMsg_DestFileName_Is_Null;
        internal static string ErrMsg_AppointmentObj_Is_Null;
        internal static string ErrMsg_TempStoragePath_Is_Null;
        internal static string ErrMsg_ContactItemObj_Is_Null;
        internal static string ErrMsg_GenericMsgClassObj_Is_Null;
        internal static string ErrMsg_UnableToSaveHtmlFormat_To_File;
        internal static string ErrMsg_UnableToCreateEmlFolder;
        internal static string ErrMsg_UnableToCreateEmlFile;
        internal static string ErrMsg_UnableToExportFile;
        internal static string ErrMsg_SourceFileDoesNotExists;
        internal static string ErrMsg_CalendarToPDFObject_Is_Null;
        internal static string ErrMsg_ContactToPDFObject_Is_Null;
        internal static string ErrMsg_TaskToPDFObject_Is_Null;
        internal static string ErrMSG_JournalToPDFObject_Is_Null;
        internal static string ErrMSG_StickyNoteToPDFObject_Is_Null;
        internal static string ErrMsg_UnableToFindXMLFile;
        internal static string ErrMsg_FilePath_Is_Long;
        internal static string ErrMsg_MailToPDFObject_Is_Null;
        internal static string ErrMsg_FoderObject_Is_Null;
        internal static string ErrMsg_FolderPath_Is_Null;
        internal static string ErrMsg_FolderCreation_Failed;

        /// <summary>
        /// Lowercase, fully qualified type-name strings, one for each item kind: calendar, contact,
        /// task, journal, sticky note and mail.
        /// </summary>
        internal static class IPMClassConstants
        {
            public const string Calendar = "torteza.sysmessagingitems.appointmentitem";
            public const string Contact = "torteza.sysmessagingitems.contactitem";
            public const string Task = "torteza.sysmessagingitems.taskitem";
            public const string Journal = "torteza.sysmessagingitems.journalitem";
            public const string StickyNote = "torteza.sysmessagingitems.noteitem";
            public const string Mail = "torteza.sysmessagingitems.mail";
        }

        /// <summary>
        /// The values are lowercase, like the case labels in TaskToTIFFConverter, which compare
        /// against a lowercased property name. CustomProperties keeps mixed case, so matching it
        /// against those labels needs lowercasing: "m_objCustomPropertiesHash" becomes
        /// "m_objcustompropertieshash".
        /// </summary>
        internal static class PropertyNames
        {
            internal const string AppointmentType = "appoinmenttype";
            internal const string Attachments = "attachments";
            internal const string BusyStatus = "busystatus";
            internal const string Importance = "importance";
            internal const string IPMCLASS = "ipmclass";
            internal const string RecurrenceType = "recurrencetype";
            internal const string RTFScript = "rtfscript";
            internal const string RTFBody = "rtfbody";
            internal const string CustomProperties = "m_objCustomPropertiesHash";
            internal const string Priority = "priority";
            internal const string BodyFormat = "bodyformat";
            internal const string LogFlags = "logflags";
            internal const string TaskMode = "taskmode";
            internal const string Color = "color";
            internal const string Left = "left";
            internal const string Top = "top";
            internal const string ActualWork = "actualwork";
            internal const string DelegationState = "delegationstate";
            internal const string FlagIcon = "flagicon";
            internal const string Flags = "flags";
            internal const string FlagStatus = "flagstatus";
            internal const string ObjectRecurrence = "objectrecurrence";
            internal const string Ownership = "ownership";
            internal const string Sensitivity = "sensitivity";
            internal const string TaskHistory = "taskhistory";
            internal const string TaskState = "taskstate";
            internal const string RecurrenceObject = "recurrenceobject";
        }

        /// <summary>
        /// The runtime runs this once, before the first access to any static member. If it throws,
        /// the type cannot be used for the rest of the application domain.
        /// </summary>
        static MessageClass()
        {
            ObjLogger = LogManager.GetLogger("");

            RegName = "Sample User";
            RegKey = "YOUR-LICENSE-KEY";
            IssueFileFolderName = "BRASATRO";
            IssueFilePath = null;

            // Every converter that builds a TIFF path appends this value, so changing it changes
            // the extension of all output files.
            FileExtension = ".tiff";
            
            TempEmlFolderName = "PrinoVexEmlFiles";
            CalendarPropertiesXmlFileName = "CalendarProperties.xml";
            ContactPropertiesXmlFileName = "ContactProperties.xml";
            TaskPropertiesXmlFileName = "TaskProperties.xml";
            JournalPropertiesXmlFileName = "JournalProperties.xml";
            StickyNotePropertiesXmlFileName = "StickyNoteProperties.xml";

            Attribute_Name = "Name";
            Attribute_DisplayName = "DisplayName";
            Attribute_ShowInPDF = "ShowInPDF";

            ValueNotSet = "NA";

            ErrMsg_HtmlFormat_Is_Null = "Html format is null.";
            ErrMsg_DestinationFolderPath_Is_Null = "DestinationFolderPath is null.";
            ErrMsg_DestFileName_Is_Null = "DestinationFileName is null.";
            ErrMsg_AppointmentObj_Is_Null = "AppointmentItem object is null.";
            ErrMsg_TempStoragePath_Is_Null = "Tempstorage path is null.";
            ErrMsg_ContactItemObj_Is_Null = "ContactItem object is null.";
            ErrMsg_GenericMsgClassObj_Is_Null = "Generic msg class object is null.";
            ErrMsg_UnableToSaveHtmlFormat_To_File = "Unable to save html format to file";
            ErrMsg_UnableToCreateEmlFolder = "Unable to create eml folder.";
            ErrMsg_UnableToCreateEmlFile = "Unable to create eml file.";
            ErrMsg_UnableToExportFile = "Unable to export file";
            ErrMsg_SourceFileDoesNotExists = "Source file does not exists";
            ErrMsg_CalendarToPDFObject_Is_Null = "Calendar to odf object is null.";
            ErrMsg_ContactToPDFObject_Is_Null = "Contact to pdf object is null.";
            ErrMsg_TaskToPDFObject_Is_Null = "Task to pdf object is null.";
            ErrMSG_JournalToPDFObject_Is_Null = "Journal to pdf object is null.";
            ErrMSG_StickyNoteToPDFObject_Is_Null = "Sticky note to pdf object is null.";
            ErrMsg_UnableToFindXMLFile = "Unable to find xml file";
            ErrMsg_FilePath_Is_Long = "FilePath is long. ShortFolderPath not specified.";
            ErrMsg_MailToPDFObject_Is_Null = "Mail to pdf object is null";
            ErrMsg_FoderObject_Is_Null = "Folder object is null.";
            ErrMsg_FolderPath_Is_Null = "Folder path is null.";
            ErrMsg_FolderCreation_Failed = "Error while creating folder";
        }
    }
}
