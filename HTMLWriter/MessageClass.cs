using System;
using TORTEZA.SysMessagingItems;

namespace HtmlWriter
{
    /// <summary>
    /// Contains the message constants
    /// </summary>
    internal static class MessageClass
    {
        /// <summary>
        /// Builds folder + "\" + name and, if the result exceeds 255 characters, cuts it to 250 and
        /// re-appends the file's extension. Example: a 300-character path ending in ".html" becomes
        /// 250 + 5 = 255 characters.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string CompressFileNameLength(string p_strFilePath, string p_strFileName)
        {
            string l_strFullFilePath = null;
            string l_strFileExtension = null;

            try
            {
                l_strFullFilePath = p_strFilePath + "\\" + p_strFileName;

                // Paths of 255 characters or fewer are returned unchanged. An extension longer
                // than five characters still leaves the result above 255.
                if (l_strFullFilePath.Length > 255)
                {
                    // The extension starts at the last '.' in the file name. With no dot,
                    // Substring(-1) throws, the catch logs it, and the untrimmed full path is
                    // returned.
                    l_strFileExtension = p_strFileName.Substring(p_strFileName.LastIndexOf("."));
                    // The cut can fall inside a folder name or the file name. Only the extension
                    // is kept intact.
                    l_strFullFilePath = l_strFullFilePath.Substring(0, 250);
                    l_strFullFilePath += l_strFileExtension;
                }
            }
            catch (System.Exception objException)
            {
                ObjLogger.Error("MessageClass-> CompressFileNameLength():: Message: " + objException.Message);
                ObjLogger.Error("MessageClass-> CompressFileNameLength():: StackTrace: " + objException.StackTrace);
            }
            // On an exception this returns whatever was built before the failure. That is normally
            // the joined, untrimmed path.
            return l_strFullFilePath;
        }

        #region "--Constants"
        /// <summary>
        /// These option fragments are joined into HTMLString and OptionString below. Static
        /// initializers run in textual order, so they must stay declared above those two fields or
        /// they would be joined as null.
        /// </summary>
        internal static string PageOption = " -ps A4 -po Landscape";
        internal static string CommonOption = " -sender -rcpt -cc -date -attach  -images - msg";
        internal static string Rfcheader = " -rfcheaders";
        internal static string HeaderFooteroff = " -Head:off -Foot:off";
        internal static string[] UpdateInfo = new string[3] { "InfoKey: Creator\r\n" + "InfoValue: SelriVel Technology",
                                                              "InfoKey: Producer\r\n" + "InfoValue: SelriVel Technology",
                                                              "InfoKey: Author\r\n" + "InfoValue: SelriVel Technology"};
        internal static string RegName = "Sample Licensee";
        internal static string RegKey = "YOUR-REGISTRATION-KEY";

        /// <summary>
        /// Specifies an objlogger.
        /// </summary>
        internal static log4net.ILog ObjLogger = log4net.LogManager.GetLogger("");
        /// <summary>
        /// Gives " -c HTML" followed by the common options, " -rfcheaders" and the A4 landscape
        /// page options. Only the HTML string carries the rfc headers and page layout.
        /// </summary>
        internal static string HTMLString = " -c HTML" + CommonOption + Rfcheader + PageOption;
        /// <summary>
        /// The PDF option string carries only the common options, with no page or header settings.
        /// </summary>
        internal static string OptionString = " -c PDF" + CommonOption;

        /// <summary>
        /// Contains the css styles.
        /// </summary>
        internal static string CSSString = "body {\r\n  font-family: Calibri, Sans-serif;\r\n}\r\nhr {\r\n  \r\n}\r\n#header_table, #image_table {\r\n\r\n}\r\n#empty_cell {\r\n\r\n}\r\n#from_row, #header_row_odd {\r\n  " +
                                        "\r\n}\r\n#to_row, #header_row_even {\r\n\r\n}\r\n#cc_row {\r\n\r\n}\r\n#bcc_row {\r\n\r\n}\r\n#date_row {\r\n\r\n}\r\n#subject_row {\r\n\r\n}\r\n#attach_row {\r\n\r\n}\r\n#from" +
                                        "_caption, #to_caption, #cc_caption, #bcc_caption, #date_caption, #subject_caption, #attach_caption {\r\n\r\n}\r\n#from_text, #to_text, #cc_text, #bc" +
                                        "c_text, #date_text, #subject_text, #attach_text {\r\n\r\n}\r\n#msg_body {\r\n\r\n}\r\n#attach_table {\r\n\r\n}";


        /// <summary>
        /// Contains the running path of the issue file.
        /// </summary>
        internal static string IssueFilePath = null;

        /// <summary>
        /// Contains the folder name for the issue file.
        /// </summary>
        internal static string IssueFileFolderName = "BRASATRO";
        internal static string FileExtension = ".html";
        /// <summary>
        /// This limit is kept separate from the 255/250 figures used by CompressFileNameLength.
        /// </summary>
        internal static int LongFilePathLimit = 254;
        internal static string NoName = "NoName.eml";
        /// <summary>
        /// These file names are looked up under the "XML" folder of the application path by the
        /// converters' constructors.
        /// </summary>
        internal static string CalendarPropertiesXmlFileName = "CalendarProperties.xml";
        internal static string ContactPropertiesXmlFileName = "ContactProperties.xml";
        internal static string TaskPropertiesXmlFileName = "TaskProperties.xml";
        internal static string JournalPropertiesXmlFileName = "JournalProperties.xml";
        internal static string StickyNotePropertiesXmlFileName = "StickyNoteProperties.xml";
        internal static string Attribute_Name = "Name";
        internal static string Attribute_DisplayName = "DisplayName";
        internal static string Attribute_ShowInPDF = "ShowInPDF";
        /// <summary>
        /// A single space, not an empty string, stands for a value that is not set.
        /// </summary>
        internal static string ValueNotSet = " ";

        #region "-- Error messages--"
        internal static string ErrMsg_DestinationFolderPath_Is_Null = "DestinationFolderPath is null.";
        internal static string ErrMsg_DestFileName_Is_Null = "DestinationFileName is null.";
        internal static string ErrMsg_GenericMsgClassObj_Is_Null = "Generic msg class object is null.";
        internal static string ErrMsg_FilePath_Is_Long = "FilePath is long. ShortFolderPath not specified.";
        internal static string ErrMsg_SourceFile_Not_Exists = "Source file does not exists.";
        internal static string ErrMsg_MailToHtmlConverter_Object_Is_Null = "Mail to html converter object is null.";
        internal static string ErrMsg_FolderObject_Is_Null = "Folder object is null.";
        internal static string ErrMsg_Invalid_GenericItem = "Invalid generic Item.";
        internal static string ErrMsg_FolderPath_Is_Null = "Folder path is null.";
        internal static string ErrMsg_FolderCreation_Failed = "Error while creating folder";
        internal static string ErrMsg_HtmlFormat_Is_Null = "Html format is null.";
        internal static string ErrMsg_UnableToFindXMLFile = "Unable to find xml file";

        #endregion


        #endregion

        /// <summary>
        /// Specifies the IPMClass constants.
        /// </summary>
        internal static class IPMClassConstants
        {
            /// <summary>
            /// Specifies the claendar IPMClass constant.
            /// </summary>
            public const string Calendar = "torteza.sysmessagingitems.appointmentitem";

            /// <summary>
            /// Specifies the contact IPMClass constant.
            /// </summary>
            public const string Contact = "torteza.sysmessagingitems.contactitem";

            /// <summary>
            /// Specifies the Task IPMClass constant.
            /// </summary>
            public const string Task = "torteza.sysmessagingitems.taskitem";

            /// <summary>
            /// Specifies the Journal IPMClass constant.
            /// </summary>
            public const string Journal = "torteza.sysmessagingitems.journalitem";

            /// <summary>
            /// Specifies the sticky notes IPMClass constant.
            /// </summary>
            public const string StickyNote = "torteza.sysmessagingitems.noteitem";

            /// <summary>
            /// Specifies the mail IPMClass constant.
            /// </summary>
            public const string Mail = "torteza.sysmessagingitems.mail";
        }


        /// <summary>
        /// Specifies the property names.
        /// </summary>
        internal static class PropertyNames
        {
            /// <summary>
            /// Specifies  appointment type.
            /// </summary>
            internal const string AppointmentType = "appoinmenttype";

            /// <summary>
            /// Specifies Attachments
            /// </summary>
            internal const string Attachments = "attachments";

            /// <summary>
            /// Specifies busy status.
            /// </summary>
            internal const string BusyStatus = "busystatus";

            /// <summary>
            /// Specifies importance.
            /// </summary>
            internal const string Importance = "importance";

            /// <summary>
            /// Specifies IPMClass.
            /// </summary>
            internal const string IPMCLASS = "ipmclass";

            /// <summary>
            /// Specifies recurrence Type.
            /// </summary>
            internal const string RecurrenceType = "recurrencetype";

            /// <summary>
            /// Specifies RTFScript.
            /// </summary>
            internal const string RTFScript = "rtfscript";

            /// <summary>
            /// Specifies RTFBody.
            /// </summary>
            internal const string RTFBody = "rtfbody";

            /// <summary>
            /// Specifies custom properties.
            /// </summary>
            internal const string CustomProperties = "m_objCustomPropertiesHash";

            /// <summary>
            /// Specifies priority.
            /// </summary>
            internal const string Priority = "priority";

            /// <summary>
            /// Specifies bodyformat.
            /// </summary>
            internal const string BodyFormat = "bodyformat";

            /// <summary>
            /// Specifies log flags.
            /// </summary>
            internal const string LogFlags = "logflags";

            /// <summary>
            /// Specifies task mode.
            /// </summary>
            internal const string TaskMode = "taskmode";

            /// <summary>
            /// Specifies color.
            /// </summary>
            internal const string Color = "color";

            /// <summary>
            /// Specifies left.
            /// </summary>
            internal const string Left = "left";

            /// <summary>
            /// Specifies top.
            /// </summary>
            internal const string Top = "top";

            #region "-- Task Properties ---"
            /// <summary>
            /// Specifies actualwork.
            /// </summary>
            internal const string ActualWork = "actualwork";

            /// <summary>
            /// Specifies delegation state.
            /// </summary>
            internal const string DelegationState = "delegationstate";

            /// <summary>
            /// Specifies flag state.
            /// </summary>
            internal const string FlagIcon = "flagicon";

            /// <summary>
            /// Specifies Flags
            /// </summary>
            internal const string Flags = "flags";

            /// <summary>
            /// Specifies FlagStatus
            /// </summary>
            internal const string FlagStatus = "flagstatus";

            /// <summary>
            /// Specifies objectrecurrence
            /// </summary>
            internal const string ObjectRecurrence = "objectrecurrence";

            /// <summary>
            /// Specifies Ownership
            /// </summary>
            internal const string Ownership = "ownership";

            /// <summary>
            /// Specifies Sensitivity
            /// </summary>
            internal const string Sensitivity = "sensitivity";

            /// <summary>
            /// Specifies taskhistory
            /// </summary>
            internal const string TaskHistory = "taskhistory";

            /// <summary>
            /// Specifies taskstate
            /// </summary>
            internal const string TaskState = "taskstate";

            /// <summary>
            /// Specifies recurrence object.
            /// </summary>
            internal const string RecurrenceObject = "recurrenceobject";
            #endregion

        }
    }

}
