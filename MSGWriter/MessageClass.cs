/*
 * Holds the static settings, logger, message texts and name constants that the writer classes
 * share. MSGManager reads the path-length limit, the file extension, the error texts and the
 * lowercased type names that its Add switch matches, and logs through the shared logger.
 * CompressFileNameLength shortens a joined folder-plus-file path over 255 characters while keeping
 * the file's extension.
 */
using System;

namespace MSGWriter
{
    class MessageClass
    {
        #region Vars

        internal static WRITE_MSG_FROM m_objWrite_Msg_As = WRITE_MSG_FROM.WRITE_FROM_ASPOSE;

        internal static string DEMO_HTML_TEXT = "";

        internal static bool IsDemoVersion = false;

        internal static string RegKey = "YOUR-MAILBEE-LICENSE-KEY";

        /// <summary>
        /// Read by IsLongFilePath, where lengths above 254 count as long; CompressFileNameLength
        /// uses its own 255 and 250 values instead.
        /// </summary>
        internal const int LongFilePathLimit = 254;

        internal static string IssueFilePath = null;

        internal static string IssueFileFolderName = "CDTPL";

        /// <summary>
        /// Appended in Add to build the intended mail path, so it includes the leading dot.
        /// </summary>
        internal static string FileExtension = ".msg";

        internal static string TempEmlFolderName = "PrinoVexEmlFiles";

        internal static string CalendarPropertiesXmlFileName = "CalendarProperties.xml";

        internal static string ContactPropertiesXmlFileName = "ContactProperties.xml";

        internal static string TaskPropertiesXmlFileName = "TaskProperties.xml";

        internal static string JournalPropertiesXmlFileName = "JournalProperties.xml";

        internal static string StickyNotePropertiesXmlFileName = "StickyNoteProperties.xml";

        internal static string Attribute_Name = "Name";

        internal static string Attribute_DisplayName = "DisplayName";

        internal static string Attribute_ShowInPDF = "ShowInPDF";

        /// <summary>
        /// Shared log4net logger; every error logged in MSGManager and in this class goes through
        /// it.
        /// </summary>
        internal static log4net.ILog ObjLogger = log4net.LogManager.GetLogger("");

        #endregion

        #region Error Messages

        internal const string ErrMsg_MailToMSGConverterObject_Is_Null = "Mail to msg object is null.";
        internal static string ErrMsg_HtmlFormat_Is_Null = "Html format is null.";
        internal static string ErrMsg_DestinationFolderPath_Is_Null = "DestinationFolderPath is null.";
        internal static string ErrMsg_DestFileName_Is_Null = "DestinationFileName is null.";
        internal static string ErrMsg_AppointmentObj_Is_Null = "AppointmentItem object is null.";
        internal static string ErrMsg_TempStoragePath_Is_Null = "Tempstorage path is null.";
        internal static string ErrMsg_ContactItemObj_Is_Null = "ContactItem object is null.";
        internal static string ErrMsg_GenericMsgClassObj_Is_Null = "Generic msg class object is null.";
        internal static string ErrMsg_UnableToSaveHtmlFormat_To_File = "Unable to save html format to file";
        internal static string ErrMsg_UnableToCreateEmlFolder = "Unable to create eml folder.";
        internal static string ErrMsg_UnableToCreateEmlFile = "Unable to create eml file.";
        internal static string ErrMsg_UnableToExportFile = "Unable to export file";
        internal static string ErrMsg_SourceFileDoesNotExists = "Source file does not exists";
        internal static string ErrMsg_CalendarToPDFObject_Is_Null = "Calendar to odf object is null.";
        internal static string ErrMsg_ContactToPDFObject_Is_Null = "Contact to pdf object is null.";
        internal static string ErrMsg_TaskToPDFObject_Is_Null = "Task to pdf object is null.";
        internal static string ErrMSG_JournalToPDFObject_Is_Null = "Journal to pdf object is null.";
        internal static string ErrMSG_StickyNoteToPDFObject_Is_Null = "Sticky note to pdf object is null.";
        internal static string ErrMsg_UnableToFindXMLFile = "Unable to find xml file";
        internal static string ErrMsg_FilePath_Is_Long = "FilePath is long. ShortFolderPath not specified.";
        internal static string ErrMsg_MailToPDFObject_Is_Null = "Mail to pdf object is null";
        /// <summary>
        /// These texts are logged by MSGManager when AddFolder gets a null folder or an empty path,
        /// when a segment fails, or when Add meets an unknown or null item.
        /// </summary>
        internal static string ErrMsg_FoderObject_Is_Null = "Folder object is null.";
        internal static string ErrMsg_FolderPath_Is_Null = "Folder path is null.";
        internal static string ErrMsg_FolderCreation_Failed = "Error while creating folder";
        internal static string ErrMsg_Invalid_GenericItem = "Invalid generic Item.";
        internal static string ErrMsg_GenericItemObj_Is_Null = "Generic item object is null.";

        #endregion

        #region Enums

        internal enum WRITE_MSG_FROM
        {
            NONE,
            WRITE_FROM_ASPOSE,
            WRITE_FROM_MAILB
        }

        #endregion

        #region Functions

        /// <summary>
        /// Joins folder and file with a backslash. If the result is over 255 characters, it keeps
        /// the first 250 and appends the file's extension taken from its last dot.
        /// </summary>
        public static string CompressFileNameLength(string p_strFilePath, string p_strFileName)
        {
            string filePath = null;
            string dotExtension = null;
            try
            {
                filePath = p_strFilePath + "\\" + p_strFileName;
                if (filePath.Length > 255)
                {
                    // Example: a 240-character folder and a 30-character name ending in .msg join
                    // to 271 characters, so the first 250 are kept and .msg is added, giving 254.
                    // The cut counts from the start of the whole path, so it can fall inside the
                    // folder part. A name with no dot makes Substring throw; the catch logs it and
                    // the unshortened joined path is returned.
                    dotExtension = p_strFileName.Substring(p_strFileName.LastIndexOf("."));
                    filePath = filePath.Substring(0, 250);
                    filePath = filePath + dotExtension;
                }
            }
            catch (Exception ex)
            {
                ObjLogger.Error("MessageClass-> CompressFileNameLength():: Message: " + ex.Message);
                ObjLogger.Error("MessageClass-> CompressFileNameLength():: StackTrace: " + ex.StackTrace);
            }
            return filePath;
        }
        #endregion
        /// <summary>
        /// Compared with GetType().ToString().ToLower() in MSGManager.Add. They must stay lowercase
        /// and match the item types' namespace and class names exactly, or no case is chosen and
        /// the item fails.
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
        /// Fields/Properties constants
        /// </summary>
        internal static class PropertyNames
        {
            /// <summary>
            /// Keys are lowercase except CustomProperties, which keeps a mixed-case, field-style
            /// name.
            /// </summary>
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
    }
}
