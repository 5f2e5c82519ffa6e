/*
 * Holds settings and string constants shared across the application: the exception logger other
 * classes write to, file and folder paths, the table of previewable extensions, and column,
 * category, contact-property and task names. Everything is static. The paths built from the
 * assembly location are set when the type is first used, while the preview table stays null until
 * AddSupportedExtension runs. Most fields are static but not const, so a change made anywhere is
 * seen everywhere.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using Logger;

namespace ValvoLio.Classes
{
    internal class MessageClass
    {
        private const string CLASS_NAME = "MessageClass";

        /// <summary>
        /// Single logger shared by the program; AttachmentPresenter logs each exception it catches
        /// through it.
        /// </summary>
        internal static ExceptionLogger m_objLogFile = new ExceptionLogger("");

        /// <summary>
        /// These paths start empty and this class never assigns them, so they hold whatever other
        /// code stores.
        /// </summary>
        public static string str_AppFilePreviewPath = string.Empty;
        public static string str_AppDestinationPath = string.Empty;
        public static string str_DSOFramerDllPath = string.Empty;
        public static string str_Image_NoPreviewAvailableFilePath = string.Empty;
        /// <summary>
        /// Stays null until AddSupportedExtension runs, so any lookup made before that would hit a
        /// null reference.
        /// </summary>
        public static ListDictionary m_objSupportedPrevieFileExtention = null;
        public static System.Drawing.Color m_tabPageBackColor = System.Drawing.Color.FromArgb(190, 218, 255);
        internal static string ICON_XML_File_NAME = "AttachmentCategoryIconMapping.xml";
        /// <summary>
        /// Built once at type initialisation as the assembly folder plus
        /// \XML\AttachmentCategoryIconMapping.xml. ICON_XML_File_NAME is declared first, so it is
        /// already set when this runs, but changing it later does not change this path.
        /// </summary>
        internal static string m_AttachIconPathXML = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\XML\\" + ICON_XML_File_NAME;

        /// <summary>
        /// These identity strings and counts are public static fields, so any code can change them
        /// at run time.
        /// </summary>
        public static string CompanyName = "PrinoVex";
        public static string ProductName = "PrinoVex MailXaminer";
        public static string ProductVersion = "v1.0";
        public static int DefaultContactCount = 40;
        public static int PageSize = 10;

        #region Items Namespace
        /// <summary>
        /// These are fully qualified type names held as plain strings, so renaming or moving those
        /// types leaves them unchanged.
        /// </summary>
        internal static string TaskItemNameSpace = "TORTEZA.SysMessagingItems.TaskItem";

        internal static string CalendarItemNameSpace = "TORTEZA.SysMessagingItems.AppointmentItem";

        internal static string NoteItemNameSpace = "TORTEZA.SysMessagingItems.NoteItem";

        #endregion

        /// <summary>
        /// Rebuilds the table on every call and discards the previous one. Keys are upper case with
        /// a leading dot and equal their values. A ListDictionary built without a comparer matches
        /// keys case-sensitively, so ".pdf" would not find ".PDF". Adding a key twice throws, and
        /// the empty catch would leave only the entries added before the repeat.
        /// </summary>
        internal static void AddSupportedExtension()
        {
            m_objSupportedPrevieFileExtention = new ListDictionary();
            try
            {
                m_objSupportedPrevieFileExtention.Add(".TXT", ".TXT");
                m_objSupportedPrevieFileExtention.Add(".INI", ".INI");
                m_objSupportedPrevieFileExtention.Add(".XML", ".XML");
                m_objSupportedPrevieFileExtention.Add(".CONFIG", ".CONFIG");
                m_objSupportedPrevieFileExtention.Add(".LOG", ".LOG");
                m_objSupportedPrevieFileExtention.Add(".RTF", ".RTF");
                m_objSupportedPrevieFileExtention.Add(".H", ".H");
                m_objSupportedPrevieFileExtention.Add(".C", ".C");
                m_objSupportedPrevieFileExtention.Add(".PHP", ".PHP");
                m_objSupportedPrevieFileExtention.Add(".CPP", ".CPP");
                m_objSupportedPrevieFileExtention.Add(".JSP", ".JSP");
                m_objSupportedPrevieFileExtention.Add(".ASPX", ".ASPX");
                m_objSupportedPrevieFileExtention.Add(".ASP", ".ASP");
                m_objSupportedPrevieFileExtention.Add(".CS", ".CS");
                m_objSupportedPrevieFileExtention.Add(".VB", ".VB");
                m_objSupportedPrevieFileExtention.Add(".IDL", ".IDL");
                m_objSupportedPrevieFileExtention.Add(".JAVA", ".JAVA");
                m_objSupportedPrevieFileExtention.Add(".PDF", ".PDF");
                m_objSupportedPrevieFileExtention.Add(".CSS", ".CSS");
                m_objSupportedPrevieFileExtention.Add(".HTML", ".HTML");
                m_objSupportedPrevieFileExtention.Add(".HTM", ".HTM");
                m_objSupportedPrevieFileExtention.Add(".HTA", ".HTA");
                m_objSupportedPrevieFileExtention.Add(".JS", ".JS");
                m_objSupportedPrevieFileExtention.Add(".PNG", ".PNG");
                m_objSupportedPrevieFileExtention.Add(".ICO", ".ICO");
                m_objSupportedPrevieFileExtention.Add(".INF", ".INF");
                m_objSupportedPrevieFileExtention.Add(".GIF", ".GIF");
                m_objSupportedPrevieFileExtention.Add(".JPG", ".JPG");
                m_objSupportedPrevieFileExtention.Add(".BMP", ".BMP");
                m_objSupportedPrevieFileExtention.Add(".JPEG", ".JPEG");
                m_objSupportedPrevieFileExtention.Add(".EML", ".EML");
                m_objSupportedPrevieFileExtention.Add(".PPT", ".PPT");
                m_objSupportedPrevieFileExtention.Add(".PPTX", ".PPTX");
                m_objSupportedPrevieFileExtention.Add(".DOCX", ".DOCX");
                m_objSupportedPrevieFileExtention.Add(".DOC", ".DOC");
                m_objSupportedPrevieFileExtention.Add(".XLSX", ".XLSX");
                m_objSupportedPrevieFileExtention.Add(".CSV", ".CSV");
                m_objSupportedPrevieFileExtention.Add(".XLS", ".XLS");
            }
            catch (Exception)
            {

            }
        }

        internal class constants
        {
            /// <summary>
            /// Each field's value, not its name, is the string in use: ATTACHMENT_NAME is "Name"
            /// and DATE_TIME is "Sent Time", with a space.
            /// </summary>
            internal class AttachmentsDTCols
            {
                internal static string SOURCE_FILE_NAME = "SourceFileName";
                internal static string SELECT_ALL = "SelectAll";
                internal static string SELECT = "Select";
                internal static string ATTACHMENT_NAME = "Name";
                internal static string FOLDER_PATH = "FolderPath";
                internal static string DATE_TIME = "Sent Time";
                internal static string ATTACHMENT_ID_CLASS_OBJECT = "AttachmentIDClassObject";
                internal static string EXTENSION = "Extension";
                internal static string MAIL_SUBJECT = "AttachSubject";
                internal static string COMPLETE_MAIl_ID = "AttachCompleteMailID";
                internal static string ATTACHMENT_ICON = "AttachmentIcon";
                internal static string Mail_ID_CLASS_OBJECT = "MailIDClassObject";
                internal static string REVIEW_STATUS = "AttachReviewStatus";
                internal static string COMMENTS = "AttachComments";
                internal static string IMPORTANCE = "AttachIsImportant";
                internal static string ATTACHMENT_SIZE = "Size";
                internal static string EMBEDED_ATTACHMENT = "EmbededAttachment";

                /// <summary>
                /// Values follow declaration order (TextBox 0, Checkbox 1, Image 2), so inserting a
                /// member shifts the values after it.
                /// </summary>
                internal enum ColumnType
                {
                    TextBox,
                    Checkbox,
                    Image
                }
            }

            /// <summary>
            /// Unlike the static strings above, these are const. Their values are copied into
            /// calling code at compile time and cannot change at run time.
            /// </summary>
            internal static class AttachmentCategoriesAndIconDTCols
            {
                internal const string CATEGORY = "Category";
                internal const string ICON_PATH = "IconPath";
                internal const string IMAGE_INDEX = "ImageIndex";
            }

            /// <summary>
            /// Contact property names, also const and fixed at compile time.
            /// </summary>
            internal static class ContactProperties
            {
                internal const string Anniversary = "Anniversary";
                internal const string Birthday = "Birthday";
                internal const string FullName = "FullName";
                internal const string BusinessTelephoneNumber = "BusinessTelephoneNumber";
                internal const string HomeTelephoneNumber = "HomeTelephoneNumber";
                internal const string MobileTelephoneNumber = "MobileTelephoneNumber";
                internal const string PrimaryTelephoneNumber = "PrimaryTelephoneNumber";
                internal const string PagerNumber = "PagerNumber";
                internal const string NickName = "NickName";
                internal const string Body = "Body";
                internal const string Spouse = "Spouse";
                internal const string HomeAddress = "HomeAddress";
                internal const string BusinessAddress = "BusinessAddress";
                internal const string Email1Address = "Email1Address";
                internal const string Email2Address = "Email2Address";
                internal const string Email3Address = "Email3Address";
                internal const string EmailAddress = "EmailAddress";
                internal const string MailingAddress = "MailingAddress";
            }
        }
        internal class Attachment
        {
            internal static string TAG_NAME = "Attachment";
            internal static string Extension = "Extension";
            internal static string Category = "Category";
            internal static string XML_File_NAME = "Attachment.xml";
            /// <summary>
            /// Fixed at type initialisation from the assembly folder and XML_File_NAME, the same
            /// way as m_AttachIconPathXML.
            /// </summary>
            internal static string XML_File_PATH = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\XML\\" + XML_File_NAME;

            /// <summary>
            /// These category names are static strings, so they can be reassigned; any comparison
            /// against them sees the current value.
            /// </summary>
            internal static string CATEGORY_WORD = "Word";
            internal static string CATEGORY_EXCEL = "Excel";
            internal static string CATEGORY_POWERPOINT = "PowerPoint";
            internal static string CATEGORY_ACCESS = "Access";
            internal static string CATEGORY_IMAGES = "Images";
            internal static string CATEGORY_COMPRESSED = "Compressed";
            internal static string CATEGORY_PDF = "PDF";
            internal static string CATEGORY_XML = "XML";
            internal static string CATEGORY_TEXT_DOCUMENT = "Text Document";
            internal static string CATEGORY_EMAILS = "Emails";
            internal static string CATEGORY_EXECUTABLE = "Executable";
        }
        /// <summary>
        /// Task status and priority strings, each a static field that can be reassigned.
        /// </summary>
        internal class Task
        {

            internal static string TASK_STATUS_NOT_STARTED = "Not Started";
            internal static string TASK_STATUS_IN_PROGRESS = "In Progress";
            internal static string TASK_STATUS_COMPLETED = "Completed";
            internal static string TASK_STATUS_WAITING = "Waiting for someone else";
            internal static string TASK_STATUS_DEFERRED = "Deferred";
            internal static string TASK_PRIORITY_HIGH = "High";
            internal static string TASK_PRIORITY_NORMAL = "Normal";
            internal static string TASK_PRIORITY_LOW = "Low";
        }
    }
}
