using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Reflection;
using System.IO;
using TORTEZA.MailExaminerCommon;
using MailXaminerCommonUtility;
using Logger;
using System.Runtime.Serialization.Formatters.Binary;

namespace MailExaminerManager.Classes
{
       static class MessageClass
    {

        /// <summary>
        /// This is the constant variable to store the Company Name
        /// </summary>
        internal const string CompanyName = "Fabrikam";

        /// <summary>
        /// This constant will be used to store the Product Name.
        /// </summary>
        internal const string ProductName = "Fabrikam Mail Examiner";

        /// <summary>
        /// this string will store the Namespace of Mail object
        /// </summary>
        internal const string MailObject_NameSpace = "torteza.sysmessagingitems.mail";

        /// <summary>
        /// this string will store the Namespace of Attachment object
        /// </summary>
        internal const string AttachmentObject_NameSpace = "torteza.sysmessagingitems.attachment";

        internal static string ASPOSE_ALL_FOLDER_NAME = "All Items";

        /// <summary>
        /// Name of the folder for the issue file and its related folders.
        /// </summary>
        internal const string IssueFileFolderName = "BRASATRO";


        /// <summary>
        /// Name of the folder for the temporary eml files.
        /// </summary>
        internal const string TempEmlFolderName = "Temp";

        /// <summary>
        /// While saving the mails info into the XML this will be how much mail should be process
        /// </summary>
        internal const int QueueItemCount = 50;

        internal const string XML_DECRYPTION_KEY = @"{00000000-0000-0000-0000-000000000000}";

        /// <summary>
        /// Number of mail to be processed when the DEMO version is executed.
        /// </summary>
        internal const uint DemoExportItemCnt = 50;

        /// <summary>
        /// Number of items processed before the changes are committed.
        /// </summary>
        internal const uint TransactionCommitCount = 500;


        /// <summary>
        /// This folder stores the case database and the global database
        /// </summary>
        internal const string MediaFolderName = "Media";

        /// <summary>
        /// This is the reference for the global database.
        /// </summary>
       internal const string GlobalDBFileName = "GLB.db";

        /// <summary>
        /// This is the reference for the Case database file.
        /// </summary>
       internal const string CaseDBFileName = "CM.db";


       internal const string CaseDBDupFileName = "DM.db";

        /// <summary>
        /// Review DB Database file name
        /// </summary>
       internal const string ReviewDBFileName = "RD.db";

       internal const string PST = "PST";

       internal const int LongFilePathLimit = 254;



        /// <summary>
        /// Stores the file size
        /// </summary>
        internal static int FileSize;
        /// <summary>
        /// sets the EnqueCount to 10
        /// </summary>
        internal static int EnqueCount = 10;
        /// <summary>
        /// Sets the DequeueCount to 1
        /// </summary>
        internal static int DequeueCount = 1;

        /// <summary>
        /// product verion.
        /// </summary>
       internal static string ProductVersion = "v1.0";

       internal static bool IsDemoVersion = false;

        /// <summary>
        /// This flag denote the Quick Scan or Live Scan we need to do some indexing or not
        /// </summary>
       internal static bool DoIndexing = true;

       internal static bool CalculateMd5Value = false;

       internal static bool ImageProcessing = true;

       public static string Concordance = "Concordance";

       public static string Print = "Print";

       internal static bool PerformGlobalSearchOnSingleConcatenatedField = false;

       internal static string IssueFilePath = null;

       internal static string TempStoragePath = null;


        #region Structures
        internal class DllAttributes
        {
            /// <summary>
            /// This constant will be used to store the Company Name.
            /// </summary>
            internal static string COMPANY_NAME = "SelriVel";
        }
        #endregion

        #region Constant fields

        internal class Reader
        {
            internal const string READER_TYPE_TAGE = "ReaderType";
            /// <summary>
            /// Node name from the XML which stores the Host name.
            /// </summary>
            internal const string HOST_NAME_TAGE = "HostName";

            /// <summary>
            /// Node name from the XML which stores the port number.
            /// </summary>
            internal const string PORT_NUMBER_TAGE = "PortNumber";

            /// <summary>
            /// Node name from the XML which stores the Reader details.
            /// </summary>
            internal const string TAG_NAME = "Reader";

            /// <summary>
            /// Node name from the XML which stores the Reader category details.
            /// </summary>
            internal const string CATEGORY_TAG_NAME = "Category";

            /// <summary>
            /// Attribute name from the XML which stores the reader category name.
            /// </summary>
            internal const string CATEGORY_ATTR_NAME = "Name";

            /// <summary>
            /// Node name from the XML which stores the reader name.
            /// </summary>
            internal const string NAME = "Name";

            /// <summary>
            /// Node name from the XML which stores the Extensions.
            /// </summary>
            internal const string EXTENSIONS = "Extensions";

            /// <summary>
            /// Node name from the XML which stores the dll name.
            /// </summary>
            internal const string DLL = "Dll";

            /// <summary>
            /// Node name from the XML which stores the Icon.
            /// </summary>
            internal const string ICON = "Icon";

            /// <summary>
            /// Node name from the XML which stores the Version.
            /// </summary>
            internal const string VERSION = "Version";

            /// <summary>
            /// Node name from the XML which stores the Description.
            /// </summary>
            internal const string Description = "Description";

            /// <summary>
            /// Node name from the XML which stores the category name.
            /// </summary>
            internal const string Category = "Category";

            /// <summary>
            /// Node name from the XML which stores the supported Scan Modes.
            /// </summary>
            internal const string SUPPORTED_SCAN_MODES = "SupportedScanModes";

            /// <summary>
            /// Node name from the XML which stores the Class Name.
            /// </summary>
            internal const string CLASS_NAME = "ClassName";

            /// <summary>
            /// Complete path of the Readers XML, including with the name of the XML.
            /// ex -> C:\Program Files\....\XML\Reader.xml
            /// </summary>
            internal static string XML_File_PATH = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\XML\\Reader.xml";

            /// <summary>
            /// Directory path of the Readers Icon.
            /// ex-> C:\Program Files\....\Images\
            /// </summary>
            internal static string ICON_PATH = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Images\\";

            /// <summary>
            /// The name of the Readers XML.
            /// ex -> Reader.xml
            /// </summary>
            internal static string XML_File_NAME = "Reader.xml";

            /// <summary>
            /// Diretory path of the Dlls.
            /// ex-> C:\Program Files\....\
            /// </summary>
            internal static string DLL_PATH = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
        }


        internal class Writer
        {
            /// <summary>
            /// Node name from the XML which stores the Writer details.
            /// </summary>
            internal static string TAG_NAME = "Writer";

            /// <summary>
            /// Node name from the XML which stores the Category.
            /// </summary>
            internal static string CATEGORY_TAG_NAME = "Category";

            /// <summary>
            /// Attribute name from the XML which stores the Writer category name.
            /// </summary>
            internal static string CATEGORY_ATTR_NAME = "Name";

            /// <summary>
            /// Node name from the XML which stores the writer name.
            /// </summary>
            internal static string NAME = "Name";

            /// <summary>
            /// Node name from the XML which stores the Extensions.
            /// </summary>
            internal static string EXTENSIONS = "Extensions";

            /// <summary>
            /// Node name from the XML which stores the dll name.
            /// </summary>
            internal static string DLL = "Dll";

            /// <summary>
            /// Node name from the XML which stores the Class Name.
            /// </summary>
            internal static string CLASS_NAME = "ClassName";

            /// <summary>
            /// Node name from the XML which stores the Icon.
            /// </summary>
            internal static string ICON = "Icon";

            /// <summary>
            /// Node name from the XML which stores the Version.
            /// </summary>
            internal static string VERSION = "Version";

            /// <summary>
            /// Node name from the XML which stores the Description.
            /// </summary>
            internal static string Description = "Description";

            /// <summary>
            /// Node name from the XML which stores the Category.
            /// </summary>
            internal static string Category = "Category";

            /// <summary>
            /// Complete path of the Writer XML, including with the name of the XML.
            /// ex -> C:\Program Files\....\XML\Writer.xml
            /// </summary>
            internal static string XML_File_PATH = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\XML\\Writer.xml";

            /// <summary>
            /// Directory path of the Writers Icon.
            /// ex-> C:\Program Files\....\Images\
            /// </summary>
            internal static string ICON_PATH = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Images\\";

            /// <summary>
            /// The name of the Writers XML.
            /// ex -> Writer.xml
            /// </summary>
            internal static string XML_File_NAME = "Writer.xml";
        }

        internal class MailProperties
        {
            internal const string HasAttachment = "hasattachment";
        }

        internal class MailCSVProperties
        {
            internal const string strFolderID = "m_strfolderid";
            internal const string strMailboxID = "m_strmailboxid";
            internal const string m_strReaderID = "m_strreaderid";
            internal const string Body = "body";
            internal const string SenderEmailAddress = "senderemailaddress";
            internal const string To = "to";
            internal const string CC = "cc";
            internal const string BCC = "bcc";
            internal const string m_strMailID = "m_strmailid";
            internal const string IsAttachment = "attachment present";
            internal const string Attachment_Names = "attachment name(s)";
            internal const string Source = "source";
        }

        internal class NamingConvention
        {
            /// <summary>
            /// Complete path of the NamingConvention XML, including with the name of the XML.
            /// ex -> C:\Program Files\....\XML\NamingConvention.xml
            /// </summary>
            internal static string XML_File_PATH = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\XML\\NamingConvention.xml";
            /// <summary>
            /// Node name from the XML which stores the Category.
            /// </summary>
            internal static string CATEGORY_TAG_NAME = "Category";

            /// <summary>
            /// Attribute name from the XML which stores the category name.
            /// </summary>
            internal static string CATEGORY_ATTR_NAME = "Name";

            /// <summary>
            /// Node name from the XML which stores the Convention details.
            /// </summary>
            internal static string TAG_NAME = "Convention";
        }

        internal class NamingConventions
        {
            internal const string FullName = @"FullName";

            internal const string Subject = @"Subject";

            internal const string Subject_Date_DD_MM_YYYY = @"Subject+Date(DD-MM-YYYY)";

            internal const string From_Subject_Date_DD_MM_YYYY = @"From+Subject+Date(DD-MM-YYYY)";

            internal const string From_Subject_Date_YYYY_MM_DD = @"From+Subject+Date(YYYY-MM-DD)";
            
            internal const string Date_DD_MM_YYYY_From_Subject = @"Date(DD-MM-YYYY)+From+Subject";

            internal const string Date_YYYY_MM_DD_From_Subject = @"Date(YYYY-MM-DD)+From+Subject";

            internal const string Date_MM_DD_YYYY_Subject_From = @"Date(MM-DD-YYYY)+Subject+From";

            internal const string Date_YYYY_MM_DD_Subject = @"Date(YYYY-MM-DD)+Subject";

            internal const string MD5 = @"MD5";
        }

        public class WriterMappingDTCols
        {
            public static string EXPORT_TYPE = "ExportType";

            public static string WRITER_OBJECT = "WriterObject";
        }

        internal class ItemObjectType
        {
            /// <summary>
            /// this string will store the Namespace of Mail object
            /// </summary>
            internal const string MailObject_NameSpace = "torteza.sysmessagingitems.mail";

            /// <summary>
            /// this string will store the Namespace of Attachment object
            /// </summary>
            internal const string AttachmentObject_NameSpace = "torteza.sysmessagingitems.attachment";

            /// <summary>
            /// this string will store the namespace of MailID object
            /// </summary>
            internal const string MailIDObjectNamespace = "torteza.sysmessagingitems.mailid";

            /// <summary>
            /// This string will store the AppointmentID object namespace
            /// </summary>
            internal const string AttacmentIDObjectNamespace = "torteza.sysmessagingitems.appointmentid";

            /// <summary>
            /// This string will store the Mailbox object namespace
            /// </summary>
            internal const string MailBoxObjectNamespace = "TORTEZA.SysMessagingItems.Mailbox";
        }

        internal class Search
        {
            /// <summary>
            /// Node name from the XML which stores the Search details.
            /// </summary>
            internal static string TAG_NAME = "Search";

            /// <summary>
            /// Node name from the XML which stores the Category.
            /// </summary>
            internal static string CATEGORY_TAG_NAME = "Category";

            /// <summary>
            /// Attribute name from the XML which stores the Search category name.
            /// </summary>
            internal static string CATEGORY_ATTR_NAME = "Name";

            /// <summary>
            /// Node name from the XML which stores the Search name.
            /// </summary>
            internal static string NAME = "Name";

            /// <summary>
            /// Node name from the XML which stores the Extensions.
            /// </summary>
            internal static string EXTENSIONS = "Extensions";

            /// <summary>
            /// Node name from the XML which stores the dll name.
            /// </summary>
            internal static string DLL = "Dll";

            /// <summary>
            /// Node name from the XML which stores the Icon.
            /// </summary>
            internal static string ICON = "Icon";

            /// <summary>
            /// Node name from the XML which stores the Version.
            /// </summary>
            internal static string VERSION = "Version";

            /// <summary>
            /// Node name from the XML which stores the Description.
            /// </summary>
            internal static string Description = "Description";

            /// <summary>
            /// Node name from the XML which stores the Category.
            /// </summary>
            internal static string Category = "Category";

            /// <summary>
            /// Complete path of the Search XML, including with the name of the XML.
            /// ex -> C:\Program Files\....\XML\Search.xml
            /// </summary>
            internal static string XML_File_PATH = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\XML\\Search.xml";

            /// <summary>
            /// Directory path of the Search Icon.
            /// ex-> C:\Program Files\....\Images\
            /// </summary>
            internal static string ICON_PATH = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Images\\";

            /// <summary>
            /// The name of the Search XML.
            /// ex -> Search.xml
            /// </summary>
            internal static string XML_File_NAME = "Search.xml";

            /// <summary>
            /// Diretory path of the Dlls.
            /// ex-> C:\Program Files\....\
            /// </summary>
            internal static string DLL_PATH = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
        }

        internal class Attachment
        {
            /// <summary>
            /// Node name from the XML which stores the category details.
            /// </summary>
            internal static string TAG_NAME = "Category";

            /// <summary>
            /// Node name from the XML which stores the Extensions.
            /// </summary>
            internal static string Extension = "Extension";

            /// <summary>
            /// Node name from the XML which stores the Display Name.
            /// </summary>
            internal static string DISPLAY_NAME = "DisplayName";

            /// <summary>
            /// Node name from the XML which stores the Sub category.
            /// </summary>
            internal static string SUB_CATEGORY = "SubCategory";

            /// <summary>
            /// Node name from the XML which stores the Icon.
            /// </summary>
            internal static string ICON = "Icon";

            /// <summary>
            /// The name of the Category XML.
            /// ex -> Category.xml
            /// </summary>
            internal static string XML_File_NAME = "Category.xml";

            /// <summary>
            /// Complete path of the Category XML, including with the name of the XML.
            /// ex -> C:\Program Files\....\XML\Category.xml
            /// </summary>
            internal static string XML_File_PATH = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\XML\\" + XML_File_NAME;

            internal static string NAME_SPACE = @"http://schemas.selrivel.com/mailxaminer/soap/directory/";


            internal static string CATEGORY_TYPE = "CategoryType";
        }

        public class ReaderMappingDTCols
        {

            #region Constants

            public static string FILE_PATH = "FilePath";

            public static string READER_GUID = "ReaderGUID";

            /// <summary>
            /// this column will store the reader Object.
            /// </summary>
            public static string READER_OBJECT = "ReaderObject";

            /// <summary>
            /// this column will store the file path in bytes.
            /// </summary>
            public static string FILE_PATH_IN_BYTES = "FilePathInBytes";

            /// <summary>
            /// this column will store the case id
            /// </summary>
            public static string CASE_ID = "CaseID";


            public static string READER_MD5 = "ReaderMd5";


            #endregion

        }

        /// <summary>
        /// This structure contains the list of all know XML node tag names
        /// </summary>
        internal class Index
        {
            /// <summary>
            /// Node name from the XML which stores the Index name.
            /// </summary>
            internal const string NAME = "Name";

            /// <summary>
            /// Node name from the Index XML
            /// </summary>
            internal const string TAG_NAME = "Index";

            /// <summary>
            /// Node name from the XML which store the "Type" attribute
            /// </summary>
            internal const string FIELD_TYPE = "Type";

            internal const string CONTACT_TYPE = "ContactField";

            internal const string DISPLAY_NAME = "Display_name";

            internal const string IndexType = "IndexType";
        }

        /// <summary>
        /// Contains the all the know field names.
        /// </summary>
        public class FieldName
        {
            /// <summary>
            /// This is the field name for the Reader GUID
            /// </summary>
            internal const string READER_ID = "m_strReaderID";

            internal const string Mailbox_ID = "m_strMailboxID";

            /// <summary>
            /// This is the field name for the folder id
            /// </summary>
            internal const string FOLDER_ID = "m_strFolderID";

            /// <summary>
            /// This is the field name for the Message id
            /// </summary>
            internal const string MAIL_ID = "m_strMailID";

            /// <summary>
            /// This is the field name for the Attachment id
            /// </summary>
            internal const string ATTACHMENT_ID = "m_strAttachmentID";

            /// <summary>
            /// This is the field name for the Subject
            /// </summary>
            internal const string SUBJECT = "Subject";

            /// <summary>
            /// This is the field name for the Body
            /// </summary>
            internal const string BODY = "Body";

            /// <summary>
            /// this is the combination of both the Subject and Body
            /// </summary>
            internal const string SUBJECT_AND_BODY = "SubjectAndBody";

            internal const string All_NOT_ANALYZED = "AllNotAnalyzed";

            internal const string SenderEmailAddress = "SenderEmailAddress";

            internal const string To = "To";

            internal const string CC = "CC";

            internal const string BCC = "BCC";
        }

        internal static class ConfigAttributes
        {
            internal const string DO_INDEXING_FOR_QUICK_SCAN = "DoIndexingForQuickScan";

            internal const string MAX_CSV_FILESIZE_IN_MB = "MaxCSVFileSizeInMB";

            internal const string CALCULATE_MD5_VALUE = "CalculateMD5HashValue";

            internal const string IMAGE_PROCESSING = "EnableImageProcessing";

            internal const string READ_FROM_DB = "ReadFromDatabase";

            internal const string CONFIG_ATTACH_COUNT = "MediaFileCount";
        }

        #endregion

        internal enum ItemType
        {
            /// <summary>
            /// This is the mail object.
            /// </summary>
            Mail = 0,
            /// <summary>
            /// This is the attachment object.
            /// </summary>
            Attachment
        }

        #region Static Fields and methods.

        /// <summary>
        /// This is to remove Invalid Charcters from the file path string
        /// </summary>
        /// <param name="p_strFilePath"></param>
        /// <returns></returns>
        internal static string RemoveInvalidCharsFromFilePath(string p_strFilePath)
        {
            string strDrive = p_strFilePath.Substring(0, p_strFilePath.IndexOf(@"\", 0));
            string strPath = p_strFilePath.Substring(p_strFilePath.IndexOf(@"\", 0));

            try
            {
                char[] invalidFilePathChars = Path.GetInvalidPathChars();
                foreach (char c in invalidFilePathChars)
                {
                    strPath = strPath.Replace(c, '_');
                }
                strPath = strPath.Replace(@"*", "_");
                strPath = strPath.Replace(@"""", "_");
                strPath = strPath.Replace(@"?", "_");
                strPath = strPath.Replace(@"/", "_");
                strPath = strPath.Replace(@">", "_");
                strPath = strPath.Replace(@"<", "_");
                strPath = strPath.Replace(@":", "_");
            }
            catch (Exception exp) { }

            return strDrive + strPath;
        }

        public static string CompressFileNameLength(string p_strFilePath, string p_strFileName)
        {
            string strFinalFilePath = null;
            string ext = null;
            try
            {
                strFinalFilePath = p_strFilePath + @"\" + p_strFileName;
                if (strFinalFilePath.Length > 255)
                {
                    ext = p_strFileName.Substring(p_strFileName.LastIndexOf(@"."));

                    strFinalFilePath = strFinalFilePath.Substring(0, 250);

                    strFinalFilePath += ext;
                }
            }
            catch (Exception exp) { }
            return strFinalFilePath;
        }

        internal static string GetEnumDescription(System.Enum value)
        {
            FieldInfo fi = value.GetType().GetField(value.ToString());
            System.ComponentModel.DescriptionAttribute[] attributes = (System.ComponentModel.DescriptionAttribute[])fi.GetCustomAttributes(
                typeof(System.ComponentModel.DescriptionAttribute), false);
            if (attributes != null &&
                attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }

        /// <summary>
        /// Converts the byte stream to its object
        /// </summary>
        /// <param name="p_objByte"></param>
        /// <returns></returns>
        internal static object GetObjectFromByte(byte[] p_objByte)
        {
            Object objDesr = null;
            MemoryStream memoryStream = null;
            BinaryFormatter binaryFormatter = null;
            try
            {
                memoryStream = new MemoryStream(p_objByte);
                binaryFormatter = new BinaryFormatter();

                objDesr = (Object)(binaryFormatter.Deserialize(memoryStream));
                memoryStream.Close();
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return objDesr;
        }

        /// <summary>
        /// Converts the given object reference to its byte stream
        /// </summary>
        /// <param name="p_obj"></param>
        /// <returns></returns>
        internal static byte[] GetByteFromObject(object p_obj)
        {
            byte[] objByte = null;
            MemoryStream memoryStream = null;
            BinaryFormatter binaryFormatter = null;
            try
            {
                memoryStream = new MemoryStream();
                binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(memoryStream, p_obj);
                memoryStream.Position = 0;

                objByte = new byte[memoryStream.Length];
                memoryStream.Read(objByte, 0, (int)memoryStream.Length);

                memoryStream.Close();
            }
            catch (Exception exp)
            {
                throw exp;
            }
            return objByte;
        }

        #endregion
    }

    public class LogConstants
    {
        public const string ScanCompleted = "Scanning completed :";
        public const string ScanStarted = "Scanning started :";
        public const string ScanFailed = "Scanning failed :";
        public const string ScanStop = "Scanning stopped :";
        public const string FileRemoved = "File removed :";

        public const string DownloaCompleted = "Downloading completed :";
        public const string DownloadStarted = "Downloading started :";
        public const string DownloadFailed = "Downloading failed :";

        public const string CaseCreated = "Case created :";
        public const string CaseUpdated = "Case updated :";

        public const string ExportMail = "Exported mail :";
        public const string ExportAttach = "Exported attachment :";

        public const string ViewMail = "View mail :";
        public const string ViewAttachment = "View attachment :";

        public const string BookMarkMail = "Bookmark mail :";
        public const string BookMarkAttach = "Bookmark attachment :";

        public const string DeleteBookMarkMail = "Delete bookmarked mail :";
        public const string DeleteBookMarkAtach = "Delete bookmarked attachment :";

        public const string MarkPrivilege = "Mark as Privilege :";
        public const string UnMarkPrivilege = "Unmark as Privilege :";

        public const string SearchFor = "Search for :";
        public const string LookIn = "Looked in :";
        public const string SearchQuery = "Search query :";

        public const string MailMD5 = "MD5 :";
        public const string AttachFilePath = "Attachment file name :";
        public const string FolderPath = "Folder path :";
        public const string FilePath = "File path :";
        public const string Subject = "Subject :";
        public const string FileName = "File name :";

        public const string Successfully = "";

    }
}
