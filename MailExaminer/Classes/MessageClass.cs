/*
 * Holds application-wide values for the rest of the program: fixed names for files, folders,
 * services, XML elements and table columns; mutable static flags, paths and settings that other
 * code assigns at run time; image bytes encoded once on first read; and localized texts fetched
 * again on each read. Fields built from the executing assembly's folder get their values once,
 * during type initialization, in textual order within each class. Every localized property calls
 * LocaleManager.GetString with the current str_SelectedLanguage, so LocaleManager has to be
 * assigned before the first such read. Several nested classes repeat the same strings in separate
 * fields, and nothing links those copies, so they have to be edited together.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Logger;
using System.ServiceModel;
using System.Security.Cryptography;
using TORTEZA.MailExaminerCommon;
using System.ServiceProcess;
using System.ComponentModel;

namespace MailExaminer.Classes
{
    /// <summary>
    /// Static holder for the settings, file names, localized texts and image helpers shared across
    /// the application. Its mutable statics are process-wide and are never reset here, so whoever
    /// changes one changes it for every form.
    /// </summary>
    static class MessageClass
    {
        #region Class Level Variables

        //Class Name and Tag Name
        internal const string CLASS_NAME = "MessageClass";
        /// <summary>
        /// These type labels, like EML, MSG and E01 further down, carry no leading dot.
        /// Case_Compress_Extension and CaseDetailsFileExtension do carry one. Code that matches a
        /// label against Path.GetExtension output, which includes the dot, has to add or strip it
        /// first.
        /// </summary>
        internal const string PST = "PST";
        /// <summary>
        /// The image and XML path constants start with a backslash and are meant to be appended to
        /// a directory with no trailing separator, such as GetStartUpPath(). Path.Combine would
        /// treat them as rooted and drop the directory.
        /// </summary>
        internal const string str_Image_NoPreviewAvailableFilePath = @"\Images\NoPreviewAvailable.gif";
        /// <summary>
        /// Appended to a start-up folder D, this gives D\Images\Startup.png. If the folder ends in
        /// a separator, the result holds a doubled backslash.
        /// </summary>
        internal const string str_Image_StartupFilePath = @"\Images\Startup.png";
        /// <summary>
        /// This is a bare folder name with no separators, unlike the rooted path constants around
        /// it. It can therefore be passed to Path.Combine without dropping the directory.
        /// </summary>
        internal const string TempEmlFolderName = "Temp";
        /// <summary>
        /// This is a const, so its value is fixed at compile time. str_CaseName is initialized from
        /// it and can later be reassigned, but this value cannot.
        /// </summary>
        internal const string str_DefaultCaseName = "Untitled Collection";
        /// <summary>
        /// The node names are consts, so they can serve as case labels in a switch over node text.
        /// The static string fields further down cannot be used there.
        /// </summary>
        internal const string str_DuplicateNodeName = "Duplicate";
        /// <summary>
        /// constants.Case.CASE_STATUS_DELETED is initialized from this value. Changing this text
        /// changes the deleted status used in queries as well.
        /// </summary>
        internal const string str_DeletedNodeName = "Deleted";
        internal const string str_DummyNodeName = "Dummy";
        internal const string str_SearchDllName = "PrinoVex.ISearch.EMLSearch.dll";
        /// <summary>
        /// These XML paths are still relative, unlike str_ReaderXmlFilePath and its neighbours,
        /// which already begin with the assembly folder. Putting a folder in front of one of those
        /// would double it.
        /// </summary>
        internal const string str_ReadersAndIconsFilePath = @"\XML\ReadersAndTheirIcons.xml";
        internal const string str_WritersAndIconsFilePath = @"\XML\WritersAndTheirIcons.xml";
        internal const string str_PDFSettingFilePath = @"\XML\PDFPageSetting.xml";
        internal const string str_FileSearchOption = @"\XML\FilesSearchOption.xml";
        internal const string str_StorageFolderName = "MailPro+";
        internal const string str_RootStorageFolderName = "BRASATRO";
        internal const string TotalMails = "MailCount";
        internal const string ReviewFileSharedLocationName = "ReviewFileSharedLocation";
        internal const string Global_Attachments = "global";
        /// <summary>
        /// This value includes the leading dot, so it can be appended to a collection name
        /// directly. An ordinal or default string comparison is case-sensitive, so ".collection"
        /// would not equal it.
        /// </summary>
        internal const string Case_Compress_Extension = ".Collection";
        internal const string RightClickExport = "right_click_export";
        internal const string EML = "EML";
        internal const string MSG = "MSG";
        internal const string PRINT = "Print";
        /// <summary>
        /// This is fixed English text. constants.CONTEXT_MENUITEM_RECURSIVE_LISTING_MAILS returns a
        /// resource text for the current language instead, so the two match only when the resource
        /// text happens to be identical.
        /// </summary>
        internal const string ShowRecursiveListingOfMails = "Show recursive listing of mails";
        internal const string Restart = "_Restart";
        /// <summary>
        /// This holds the name without an extension. The .mini extension is kept apart in
        /// CaseDetailsFileExtension, so renaming either one changes the file name that results.
        /// </summary>
        internal const string CaseDetailsFileName = "CaseDetails";
        /// <summary>
        /// The .mini file name is CaseDetailsFileName plus this extension.
        /// </summary>
        internal const string CaseDetailsFileExtension = ".mini"; // this file will be serialized CaseDetailsUI object
        /// <summary>
        /// This const has the same text as CaseDetailsFileName, yet the two are separate
        /// declarations. Editing one leaves the other unchanged.
        /// </summary>
        internal const string CaseDetails_Attribute_CaseDetails = "CaseDetails";
        internal const string CaseDetails_Attribute_Case = "Collection";
        /// <summary>
        /// As a const int, this value is fixed at compile time and cannot be adjusted at run time,
        /// unlike the counts in DemoVersionLimitations.
        /// </summary>
        internal const int updateQuickScanGridCount = 50;

        //Supported files for preview
        public static ListDictionary m_objSupportedPrevieFileExtention = null;

        //Log File
        public static ExceptionLogger m_objLogFile = new ExceptionLogger(string.Empty);

        //used for resource manager(multilingual support)
        public static SYSLocalLibrary.ClassResourceManager LocaleManager = null;

        //used for Get selected language
        internal static string str_SelectedLanguage = "en-US";

        /// <summary>
        /// These three are plain static fields that start with fixed text.
        /// constants.UTIL_COMPANY_NAME, UTIL_PRODUCT_NAME and UTIL_PRODUCT_VERSION fetch their
        /// texts from resources instead, so the fields and those properties can show different
        /// values.
        /// </summary>
        internal static string str_CompanyName = "Contoso";
        internal static string str_ProductName = "Contoso MailPro+";
        internal static string str_ProductVersion = "v1.0";

        /// <summary>
        /// This starts as the default collection name and is reassigned at run time. Comparing it
        /// with str_DefaultCaseName tells whether a collection has been given a name.
        /// </summary>
        internal static string str_CaseName = str_DefaultCaseName;
        internal static string str_HotFolderName = "Hot_Folder";
        internal static string str_HotUploaderName = "Hot_Uploader";
        /// <summary>
        /// The trailing underscore means any text appended to it becomes part of the same folder
        /// name rather than a subfolder.
        /// </summary>
        internal static string str_CaseFolderName = "Collection_";
        /// <summary>
        /// Tree node tags are typed object. Comparing a tag with this string using == on object
        /// operands compares references, so a tag holding an equal but separate string fails that
        /// test. Equals, or a cast to string first, compares the text.
        /// </summary>
        internal static string MailFileNodeTag = "FileNode";
        internal static string CaseNode = "CaseNode";
        internal static string Export_option_File_name = "ES.dat";
        /// <summary>
        /// This tooltip text is held in a field rather than fetched through LocaleManager, so it
        /// stays in English whatever str_SelectedLanguage holds.
        /// </summary>
        internal static string AddFile_Kbps_txt_TooltipMsg = "Please provid the available Kbps(Kilo bit per second) to download the mail.";

        //Case Database name
        internal static string str_CaseDataBaseName = "CM";
        /// <summary>
        /// Joined with str_CaseDataBaseExtension, the two database names give file names such as
        /// CM.db and DM.db. The extension field already includes its dot.
        /// </summary>
        internal static string str_CaseDupDataBaseName = "DM";
        internal static string str_CaseDataBaseExtension = ".db";
        internal static string KeywordSearchFolder = "TORTEZAKeywordSearch";
        internal static string str_DestinationFolderName = "Contoso";

        //Names of mail properties that are stored in the isxpandmapi dll
        internal static string MailObject_NameSpace = "torteza.sysmessagingitems.mail";
        /// <summary>
        /// These type names are lowercase. An ordinal comparison against a Type.FullName therefore
        /// works only after that name has been lowercased as well.
        /// </summary>
        internal static string AttachmentObject_NameSpace = "torteza.sysmessagingitems.attachment";
        /// <summary>
        /// This holds the same text as constants.IPMClassIdConstants.Mail. The two are separate
        /// fields, so changing one leaves the other as it was.
        /// </summary>
        internal static string MailIDObjectNamespace = "torteza.sysmessagingitems.mailid";
        internal static string AttacmentIDObjectNamespace = "torteza.sysmessagingitems.appointmentid";
        /// <summary>
        /// Unlike the lowercase names above, this one is mixed case. An ordinal comparison with a
        /// lowercased type name fails unless the comparison ignores case.
        /// </summary>
        internal static string MailBoxObjectNamespace = "TORTEZA.SysMessagingItems.Mailbox";

        //Service Names
        internal static string Uploader_Service_Name = "PrinoVexUploaderIndexer";
        /// <summary>
        /// Start_StopService uses the name it receives for two things: as the service name for
        /// ServiceController, and as the process name in its running-process check. A service name
        /// passed there must therefore also equal the executable's file name for that check to
        /// match.
        /// </summary>
        internal static string Batch_Service_Name = "PrinoVexBatchIndexerEmail";
        internal static string Cloud_Service_Name = "PrinoVexCloudIndexer";
        internal static string NSF_Service_Name = "PrinoVexNSFIndexerEmail";
        internal static string Watcher_Service_Name = "PrinoVexWatcherEmail";
        internal static string TextExtractor_Service_Name = "PrinoVexTextExtractorEmail";

        //Mapping File Name(to map mail and attachment from one case to another)
        internal static string str_MailMapFileName = "MailMapping.xml";
        /// <summary>
        /// These mapping names are bare file names with the .xml extension and no folder part.
        /// </summary>
        internal static string str_AttachmentMapFileName = "AttachmentMapping.xml";
        internal static string ContactMap = "ContactMap.xml";

        internal static string Str_Select_Type = "Select Type";

        //To save UI of application during last time of kill
        internal static string str_Serialized_FontFileName = "FD";
        /// <summary>
        /// These two names have no extension, unlike the .dat names further down. Code that builds
        /// those file paths must not assume an extension is present.
        /// </summary>
        internal static string str_Serialized_LanguageFileName = "LD";

        //Required below constants for explorer view window in mails preview panel
        //Plugin dll name both for x32, x64 bit machine is same
        internal static string str_DSOFramerDllName = "dsoframer.ocx";
        internal static string str_kryptDllName = "Krypt.dll";
        //Used to monitor  the receive for review responses
        internal static string str_FileWatcherFilter = "*.scan";
        /// <summary>
        /// The '+' is the separator the CLR puts between an outer and a nested type in
        /// Type.FullName. The lowercase text therefore matches only a lowercased FullName.
        /// </summary>
        internal static string NodeDetialsNameSpace = "mailexaminer.classes.businesslogic+nodedetails";

        // for csv file name
        internal static string CsvFileName = "ContosoCSVFile.csv";

        //File path masters
        internal static string FileName_PST = "Contoso_PST_Export.pst";
        /// <summary>
        /// This holds the same file name as str_DSOFramerDllName, in a separate field. A rename has
        /// to touch both.
        /// </summary>
        internal static string DllName_DsoFramer = "dsoframer.ocx";
        internal static string LicenseFile_Aspose = "unis000.dat";
        /// <summary>
        /// This folder name is the same word that appears inside the \XML\ path constants above,
        /// but it is a separate string, so the two do not follow each other.
        /// </summary>
        internal static string LicenseFile_Aspose_folderName = "XML";

        internal static string str_Serialized_UIDataStructures = "UIDT.dat"; // Whole cases data tables and hash tables
        internal static string str_Serialized_CheckedTreeNodes = "CTN.dat"; // contains list which TreeNodes are checked(ticked true)
        internal static string str_Serialized_E01List = "E01.dat"; // contains list of entire source e01 file
        internal static string str_Serialized_EvidenceList = "EVL.dat"; // contains only staged Email-File Path
        internal static string str_Serialized_AllContactDataTable = "ACDT.dat"; // contains email address from config's mail node
        internal static string str_Serialized_SelectedContactDataTable = "SCDT.dat"; // contains only staged Email-File Path
        internal static string str_Serialized_FilePathAndFolderDetailsFileName = "FPFD.dat"; // This file contains Folder Details for Mails with respect to their FilePaths(will be used for creating master XML for PDF report creation)
        /// <summary>
        /// Each hash-table file name is its data-table file name with HT inserted before .dat. For
        /// example, FPFD.dat gives FPFDHT.dat and FPAD.dat gives FPADHT.dat; the same rule holds
        /// for EDT.dat and EDTHT.dat below.
        /// </summary>
        internal static string str_Serialized_FilePathAndFolderDetailshashTableFileName = "FPFDHT.dat";
        internal static string str_Serialized_FilePathAndAttachmentDetailsFileName = "FPAD.dat"; // This file contains Folder Details for Mails with respect to their FilePaths(will be used for creating master XML for PDF report creation)
        internal static string str_Serialized_FilePathAndAttachDetailsHashTableFileName = "FPADHT.dat";
        internal static string str_Serialized_EvidenceDataTableFileName = "EDT.dat";
        internal static string str_Serialized_EvidenceHashTableFileName = "EDTHT.dat";
        internal static string str_PDFPageDetailsFileName = "PPD.dat";//while creation PDF file if user selects Page numbers per mail option disabled we need to track page numbers for mails and insert in index.htm file
        internal static string str_PrivilegeMailFileName = "PVML.dat"; //While creation of PDF report we need to know, which all mails and attachments are marked as privilege
        /// <summary>
        /// Each group of three names differs only in its prefix letter. The prefix follows the NSF,
        /// Reader and Cloud words in the field names, so the three sources never write to the same
        /// file.
        /// </summary>
        internal static string str_NSFFileMailCount = "N_HTFC.dat";
        internal static string str_ReaderFileMailCount = "R_HTFC.dat";
        internal static string str_CloudFileMailCount = "C_HTFC.dat";
        internal static string str_NSFCaseWiseMailCountFileName = "N_CMFM.dat";
        internal static string str_ReaderCaseWiseMailCountFileName = "R_CMFM.dat";
        internal static string str_CloudCaseWiseMailCountFileName = "C_CMFM.dat";
        internal static string str_NSFDupMailDTFileName = "N_DMDT.dat";
        internal static string str_ReaderDupMailDTFileName = "R_DMDT.dat";
        internal static string str_CloudDupMailDTFileName = "C_DMDT.dat";
        internal static string Category_Other = "Other";
        /// <summary>
        /// E01 is a static field while PST above is a const. Only PST can appear as a switch case
        /// label, and only E01 can be reassigned at run time.
        /// </summary>
        internal static string E01 = "E01";

        //To set paths of few variables once application come back to log in screen
        internal static string str_HotFolderPath = string.Empty;
        internal static string str_HotUploaderPath = string.Empty;
        internal static string str_SelectedFileType = string.Empty;
        /// <summary>
        /// FolderItemsDataSource trims trailing backslashes from this path and then appends "\_"
        /// and a folder id. A value of D\ and a value of D both give D\_id, so this field may be
        /// stored either way.
        /// </summary>
        internal static string str_AppDestinationPath = string.Empty;
        internal static string str_SelEvidenceTabPgName = string.Empty;
        internal static string str_AppDestPathWithoutCase = string.Empty;
        internal static string str_ExportDestPath = string.Empty;
        internal static string str_Eo1FolderPath = string.Empty;

        //Create an object to track which all menu items are get disable during scanning for current item verify we can add to evidence list
        //Used for only right click menu's add to evidence current item
        internal static string SelectedSearchContextMenuItem = string.Empty;

        //to maintain current case name for saving
        internal static string str_CurrentCaseName = string.Empty;

        //for extraction and indexing
        internal static string str_SelectedDestFileType = string.Empty;

        internal static string str_SourceReviewFilePath = string.Empty;
        internal static string str_SendForReviewReviewerEmail = string.Empty;
        internal static string str_SendForReviewSharedLocation = string.Empty;
        internal static string str_SendForReviewMessage = string.Empty;
        internal static string str_SendForReviewSubject = string.Empty;
        internal static string str_AppFilePreviewPath = string.Empty;//used to get data table object, so that when we click next again file dt we can reuse it
        internal static string str_ReviewFileDestinationFolderPath = string.Empty;
        internal static string str_ReviewDBPath = string.Empty;
        /// <summary>
        /// The value is fixed once, when the type initializes, from the folder of the executing
        /// assembly. Moving the XML files relative to that assembly breaks every such path.
        /// </summary>
        internal static string str_IndexingFieldsXmlFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\XML\IndexAttribute.xml";
        /// <summary>
        /// Path.GetDirectoryName returns the folder without a trailing separator. That is why each
        /// literal begins with a backslash.
        /// </summary>
        internal static string str_GridViewHeadersXmlFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\XML\GridViewHeaders.xml";
        /// <summary>
        /// This is the same path as Reader.XML_File_PATH, built separately. Renaming the file
        /// requires changing both.
        /// </summary>
        internal static string str_ReaderXmlFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\XML\Reader.xml";
        internal static string str_WriterXmlFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\XML\Writer.xml";
        /// <summary>
        /// This folder path has no trailing backslash, unlike Reader.ICON_PATH and
        /// Writer.ICON_PATH, which end with one. A name appended to it needs its own separator.
        /// </summary>
        internal static string str_SourceReviewerFolderPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Reviewer";
        
        //used to get reader and writer file
        internal static string str_DynamicDllsPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        //Used for Grouping
        internal static bool ParentCategoryAndSubCategoriesLoaded = false;
        /// <summary>
        /// This is readonly so that category names split or joined on it stay consistent during a
        /// run.
        /// </summary>
        internal static readonly string CategorySeperator = "-";

        //To store case Id(hash string)
        internal static string i_CurrentCaseID = string.Empty;

        //To store current context on which data are displayed
        internal static string m_strCurrentContext;

        //To track the index of mail list selected
        internal static int LastMailListDGVRowIndexSelected = -1;

        //To track last selected tag
        internal static object LastConversationRowTagSelected = null;

        //to track the when the message from carved NSF file is being exported
        internal static bool ExportFlag = false;

        //Flag for tracking if the tree node unchecked
        internal static bool TreeNodeUnCheck_WO_AnyOperation = false;

        //To store font of entire software to be used few days later
        internal static Font m_font = null;

        //To track bookmark
        internal static bool AddBookMark_StopClicked = false;

        //To track whether the mail preview is in progress
        internal static bool MailPreviewInProgress = false;

        //Set this flag to false when preview in progress
        internal static bool ConversationMailPreviewInProgress = false;

        //To track Mail NaviBar top checkbox checkedstatus
        internal static bool MailNaviBarTopChkBoxChecked = false;
        /// <summary>
        /// These flags are plain static bools with no lock around them. Any code in the assembly
        /// may set them, and each new value is seen by every form.
        /// </summary>
        internal static bool AttachNaviBarTopChkBoxChecked = false;
        internal static bool EvidenceNaviBarTopChkBoxChecked = false;
        //To Track whether add to evidence is goning
        internal static bool IsAddToEvidenceisGoingOn = false;
        //while deserialzing all event handlers are set to null for tree controls, and MailGrid hence set this flag to true while deserializtion and works fine
        internal static bool IsDeserializationInProgress = false;
        internal static bool IsCloseCaseCall_CloseCaseToolStrip = false;
        /// <summary>
        /// IsDemoVersion starts false while DemoVersionLimitations.ChkDemoLimitations starts true.
        /// They are separate fields, and nothing in this class sets one from the other.
        /// </summary>
        internal static bool IsDemoVersion = false;
        internal static bool m_bIsExportViaSendForReview = false;

        /// <summary>
        /// DoIndexing and the Show flags below start with these defaults. ConfigAttributes holds
        /// keys with matching names, such as ShowDeleted and CalculateDuplicate, but nothing in
        /// this class reads those keys into the fields.
        /// </summary>
        internal static bool DoIndexing = true;

        internal static bool ShowSendForReviewViaSharedLoc = true;
        internal static bool CalculateMd5Value = false;
        internal static bool ShowContacts = false;
        internal static bool ShowKeyword = false;

        internal static bool ShowDeleted = false;
        internal static bool CalculateDuplicate = false;
        internal static bool ShowRemoveDuplicatesButton = false;

        //When enabled used to index all values as one field for searching and in SearchUsercontrol , we see only one more field
        internal static bool PerformGlobalSearchOnSingleConcatenatedField = false;
        internal static bool TestBuild = false;
        internal static bool ShowClientServer = true;
        /// <summary>
        /// This starts as null rather than string.Empty, unlike the paths above.
        /// string.IsNullOrEmpty is the single check that covers both kinds of field.
        /// </summary>
        internal static string SelectedE01FilePath = null;

        //To track the selected E01 file name
        internal static string E01FolderName = null;
        /// <summary>
        /// Like E01FolderName, this starts as null. ConfigAttributes has PSTFolderName and
        /// E01_FOLDER_NAME keys, but this class does not load either of them.
        /// </summary>
        internal static string PSTFolderName = null;

        /// <summary>
        /// This is a shared lock object for the whole process. Every user must lock the same
        /// instance for the exclusion to hold.
        /// </summary>
        internal static object objLock = new object();

        //Cached image bytes
        private static byte[] PrivilegeByteArr = null;
        /// <summary>
        /// Each array is filled on the first read of its property below and then returned by
        /// reference. A caller that writes into the returned array therefore changes the bytes that
        /// every later caller receives.
        /// </summary>
        private static byte[] DuplicateByteArr = null;
        private static byte[] AttachmentsByteArr = null;
        private static byte[] NoPreviewAvailableArr = null;
        private static byte[] MailImageArr = null;
        private static byte[] LikeByteArr = null;
        private static byte[] DisLikeByteArr = null;

        //Currently selected scan mode
        internal static ScanType objSelectedScanType = ScanType.Advance;

        public class ReaderName
        {
            /// <summary>
            /// These are consts, so they can be used as switch case labels when choosing a reader
            /// by name.
            /// </summary>
            public const string GMail = "GMail";
            public const string Yahoo = "Yahoo";
            public const string Hotmail = "Hotmail";
            /// <summary>
            /// This member's value contains a space that the member name lacks. The text to match
            /// is the value, not the name.
            /// </summary>
            public const string GoogleApps = "Google Apps";
        }

        /// <summary>
        /// The month names are lowercase, so text matched against them has to be lowercased first,
        /// for example with ToLowerInvariant. They are static fields rather than consts, so any
        /// code in the assembly can reassign them.
        /// </summary>
        public static string January = "january";
        public static string February = "february";
        public static string March = "march";

        public static string April = "april";
        public static string May = "may";
        public static string June = "june";

        public static string July = "july";
        public static string August = "august";
        public static string September = "september";

        public static string October = "october";
        public static string November = "november";
        public static string December = "december";
        #endregion

        #region Helper Methods

        /// <summary>
        /// Returns the first DescriptionAttribute text of the enum member, or the member name when
        /// it has none. The value must be one named member. A combined or undefined value has no
        /// matching field, so fi is null and the next call throws.
        /// </summary>
        public static string GetEnumDescription(Enum value)
        {
            // Worked example: ScanType declares no Description attributes, so
            // GetEnumDescription(ScanType.Quick) finds the field "Quick", gets an empty array and
            // returns "Quick". A null argument fails earlier, with a NullReferenceException at
            // value.GetType().
            var fi = value.GetType().GetField(value.ToString());

            // The cast to DescriptionAttribute[] works because GetCustomAttributes(Type, bool)
            // returns an array whose element type is the requested attribute type.
            var attributes =
                (DescriptionAttribute[])fi.GetCustomAttributes(
                typeof(DescriptionAttribute),
                false);

            // GetCustomAttributes returns an empty array rather than null when nothing matches.
            // The length test is therefore the check that decides the fallback.
            if (attributes != null &&
                attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }

        /// <summary>
        /// Starts or stops the given windows service, waiting up to five seconds for the new state
        /// </summary>
        internal static void Start_StopService(bool IsStart, string ServiceName)
        {
            // Every failure ends in the empty catch. That includes an unknown service name, a
            // denied service control request, and a stop of a service that is not running. The
            // caller gets no signal and must query the service itself if it needs the outcome.
            try
            {
                // Constructing the controller only records the service name. An unknown name first
                // fails when Start, Stop or WaitForStatus talks to the service.
                ServiceController serviceController = new ServiceController(ServiceName);
                // The start wait and the stop wait share this one timeout.
                TimeSpan timeout = TimeSpan.FromMilliseconds(5000);

                if (IsStart)
                {
                    // The process-name check skips starting when a process with exactly the
                    // service name is already running. This only matches when the executable's
                    // file name, without extension, equals the service name.
                    Process[] runningProcesses = Process.GetProcessesByName(ServiceName);
                    // Zero matching processes means the service is started. With one or more
                    // matches, both Start and the wait are skipped, and the method returns without
                    // reading the service status.
                    if (runningProcesses.Length == 0)
                    {
                        serviceController.Start();
                        // WaitForStatus throws a TimeoutException once the 5000 ms timeout passes.
                        // That exception lands in the catch below, so a slow start looks the same
                        // as a successful one.
                        serviceController.WaitForStatus(ServiceControllerStatus.Running, timeout);
                    }
                }
                else
                {
                    // Unlike the start branch, this branch has no process check. Stop on a service
                    // that is already stopped throws InvalidOperationException, which the catch
                    // absorbs.
                    serviceController.Stop();
                    // WaitForStatus polls until the service reports Stopped or the five-second
                    // timeout passes, and in the second case it throws.
                    serviceController.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                }
            }
            catch (Exception)
            {
            }
        }

        internal static byte[] AttachmentImageBytes
        {
            // The bytes are encoded once and cached. The getter takes no lock, so two threads on
            // first access may both encode, and the last write wins with identical content.
            get
            {
                // If imageToByteArray fails, it returns null and this field stays null. The next
                // read then tries the encoding again, so a failing resource is retried on every
                // access.
                if (AttachmentsByteArr == null)
                    AttachmentsByteArr = imageToByteArray(Properties.Resources.Attachment, ImageFormat.Png);
                return AttachmentsByteArr;
            }
        }

        internal static byte[] LikeImageBytes
        {
            get
            {
                // Like and Dislike follow the same pattern: they are encoded on first read, Png is
                // the fallback format, and a null result is retried on the next read.
                if (LikeByteArr == null)
                    LikeByteArr = imageToByteArray(Properties.Resources.like, ImageFormat.Png);
                return LikeByteArr;
            }
        }

        internal static byte[] DisLikeBytes
        {
            get
            {
                if (DisLikeByteArr == null)
                    DisLikeByteArr = imageToByteArray(Properties.Resources.Dislike, ImageFormat.Png);
                return DisLikeByteArr;
            }
        }

        /// <summary>
        /// The result is recomputed on every call rather than cached. It equals
        /// str_DynamicDllsPath, which evaluates the same expression once during type
        /// initialization. It has no trailing separator, which is the form the \Images and \XML
        /// constants are appended to.
        /// </summary>
        internal static string GetStartUpPath()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        internal static byte[] DuplicateImageBytes
        {
            get
            {
                if (DuplicateByteArr == null)
                    DuplicateByteArr = imageToByteArray(Properties.Resources.Duplicate, ImageFormat.Png);
                return DuplicateByteArr;
            }
        }

        /// <summary>
        /// The encoded resource here is named Lock. The field and property carry the privilege
        /// name, so a change of image means editing this resource reference.
        /// </summary>
        internal static byte[] PrilivegeImageBytes
        {
            get
            {
                if (PrivilegeByteArr == null)
                    PrivilegeByteArr = imageToByteArray(Properties.Resources.Lock, ImageFormat.Png);
                return PrivilegeByteArr;
            }
        }

        internal static byte[] MailImageBytes
        {
            get
            {
                // This is the only cached image that passes Icon rather than Png as the default
                // format.
                if (MailImageArr == null)
                    MailImageArr = imageToByteArray(Properties.Resources.Mail_16, ImageFormat.Icon);
                return MailImageArr;
            }
        }

        /// <summary>
        /// This embedded resource is separate from the file named by
        /// str_Image_NoPreviewAvailableFilePath. The two images can therefore differ.
        /// </summary>
        internal static byte[] NoPreviewAvailableBytes
        {
            get
            {
                if (NoPreviewAvailableArr == null)
                    NoPreviewAvailableArr = imageToByteArray(Properties.Resources.no_preview_available, ImageFormat.Png);
                return NoPreviewAvailableArr;
            }
        }

        /// <summary>
        /// Saves the image in its own format when known, otherwise in the given default format
        /// </summary>
        private static byte[] imageToByteArray(Image imageIn, ImageFormat DefaultFormat)
        {
            // The try covers the format search as well as the save. Any exception is logged under
            // CLASS_NAME and turned into a null result, so callers have to handle null here as
            // well as for a null image.
            try
            {
                // A null image returns null straight away, without a log entry. A caller cannot
                // tell this case from a logged failure.
                if (imageIn == null)
                    return null;

                // RawFormat is compared by format GUID. Images built in memory report a format
                // outside this list, so they are saved in DefaultFormat instead.
                ImageFormat[] knownFormats = { ImageFormat.Png, ImageFormat.Bmp, ImageFormat.Emf, ImageFormat.Exif, ImageFormat.Gif, ImageFormat.Icon, ImageFormat.Jpeg, ImageFormat.Tiff };
                // Example: an image decoded from PNG data has RawFormat Png, so it is saved as Png
                // whatever DefaultFormat says. DefaultFormat applies only when RawFormat is none
                // of the eight formats listed.
                ImageFormat saveFormat = DefaultFormat;
                foreach (ImageFormat knownFormat in knownFormats)
                {
                    if (imageIn.RawFormat.Equals(knownFormat))
                    {
                        saveFormat = knownFormat;
                        // The listed formats are distinct, so at most one can match, and the first
                        // match ends the search.
                        break;
                    }
                }

                // The using block disposes the stream even when Save throws. The exception then
                // reaches the catch below.
                using (MemoryStream imageStream = new MemoryStream())
                {
                    imageIn.Save(imageStream, saveFormat);
                    // ToArray copies the buffer before the stream is disposed, so the returned
                    // bytes stay valid.
                    return imageStream.ToArray();
                }
            }
            catch (Exception ex)
            {
                // The method name is passed as a literal, so a rename of this method has to update
                // this string by hand.
                m_objLogFile.LogError(CLASS_NAME, "imageToByteArray", ex);
            }
            // This is reached only after a logged exception. A successful save returns from inside
            // the using block.
            return null;
        }

        #endregion

        #region Commonly used  enum s

        // This class will contain Visible status of Tool Strip items, as per un-blessed mode
        internal class ToolStrip_VisibleItems
        {
            /// <summary>
            /// Every flag starts true, so a new instance shows all items until code clears the ones
            /// to hide. These are instance fields, and each instance holds its own set.
            /// </summary>
            internal bool Home = true;
            internal bool AddFile = true;
            internal bool Search = true;
            internal bool View_Evidence = true;
            internal bool Export = true;
            internal bool Add_Evidence = true;
            internal bool Activate = true;
            internal bool Exit = true;
            internal bool MarkAsPrivie = true;
            internal bool UnMarkAsPrivie = true;
            internal bool Logs = true;
        }

        internal class DemoVersionLimitations
        {
            /// <summary>
            /// These limits are mutable statics that apply to the whole process. They take effect
            /// only where other code reads them.
            /// </summary>
            internal static bool ChkDemoLimitations = true;
            /// <summary>
            /// These limits are independent static ints, and nothing here checks one against
            /// another. Each can be raised or lowered by plain assignment at run time.
            /// </summary>
            internal static int TotalFileCount = 10;
            internal static int EachFileTypeCount = 2;
            /// <summary>
            /// 2147483648 = 2 × 1024 × 1024 × 1024 bytes (2 GiB). This is one more than
            /// int.MaxValue, which is why the field is a long.
            /// </summary>
            internal static long FileSize = 2147483648;
            internal static int CaseLimit = 1;
            internal static int ExportLimit = 50;
        }

        /// <summary>
        /// A new instance has null in every string field. ExportItemType starts at its enum's zero
        /// value, because none of the fields has an initializer.
        /// </summary>
        internal class SendForReviewViaMailInfo
        {
            internal string FileName;
            internal string To;
            internal string Subject;
            internal string Mail_Message;
            internal exportType ExportItemType;
            internal string FilePath;
        }

        internal class Index
        {
            internal const string NAME = "Name";
            internal const string TAG_NAME = "Index";
            internal const string FIELD_TYPE = "Type";
            internal const string CONTACT_TYPE = "ContactField";
            internal const string DISPLAY_NAME = "Display_name";
            internal const string IndexType = "IndexType";
            /// <summary>
            /// This file name is the same as the file part of str_IndexingFieldsXmlFilePath, but it
            /// is a separate string. A rename has to change both.
            /// </summary>
            internal const string FileName = "IndexAttribute.xml";
            
        }

        //used to assign review summary table's status value
        internal class ReviewStatus
        {
            /// <summary>
            /// constants.ReviewStatus holds the same two values in separate static fields.
            /// Reassigning this pair leaves that pair unchanged.
            /// </summary>
            internal static string ReviewOpen = "Review";
            internal static string ReviewClose = "Reviewed";
        }

        internal class XMLElementNames
        {
            internal static string NamespaceValue = "http://www.contoso.example/";
            internal static string NamespaceName = "Contoso";
            /// <summary>
            /// CloudXMLFileName below holds this same name with a Cloud part inserted before the
            /// Batch part. Neither name includes a file extension.
            /// </summary>
            internal static string XMLFileName = "BRASATRO_Batch";
            /// <summary>
            /// This mirrors the root storage folder name. Renaming that constant renames the batch
            /// XML root element too, and files written before the rename would then no longer
            /// match.
            /// </summary>
            internal static string RootNode = str_RootStorageFolderName;
            internal static string RoolNode2 = "CaseFiles";
            internal static string Elements1 = "File_Details";
            internal const string CaseFileAttr_UserName = "UserName";
            internal const string CaseFileAttr_Password = "Password";
            internal const string CaseFileAttr_PortNumber = "PortNumber";
            internal const string CaseFileAttr_HostName = "HostName";
            internal const string CaseFileAttr_ThrottlongBPS = "ThrottlongBPS";
            internal const string CaseFileAttr_ThrottlongPercent = "ThrottlongPercent";
            internal const string CaseFileAttr_date_to = "FilterDateTo";
            internal const string CaseFileAttr_date_From = "FilterDateFrom";
            /// <summary>
            /// Some attribute names in this class are consts and some are static fields. Only the
            /// consts can be switch case labels or attribute arguments, and only the static fields
            /// can be reassigned.
            /// </summary>
            internal static string Attribute_FileName = "FileName";
            internal static string Attribute_Scan_Type = "ScanType";
            internal const string CaseFileAttr_Status = "Status";
            /// <summary>
            /// This mirrors CaseFileAttr_Status, so reads and writes of the status attribute share
            /// one name.
            /// </summary>
            internal static string Attribute_Status = CaseFileAttr_Status;
            internal static string CaseName = "CaseName";
            internal static string CaseId = "CaseId";
            internal const string CaseFileAttr_DeserializePath = "DeserializePath";

            //ManEx 1.4
            internal static string ReaderName = "ReaderName";
            internal static string ReaderMD5 = "ReaderMD5";

            internal static string CloudXMLFileName = "BRASATRO_Cloud_Batch";
            /// <summary>
            /// This holds the same element name as Elements1, kept in its own field. The regular
            /// and cloud batch files therefore use one element name unless one field is changed.
            /// </summary>
            internal static string CloudElements1 = "File_Details";

            //ManEx v1.6
            internal static string ReaderType = "ReaderType";
        }

        /// <summary>
        /// Every field except ReaderType is a string, so values such as Percent, Size, MailCount
        /// and the times stay as text and need parsing before arithmetic. strReaderType and
        /// ReaderType hold the reader type as text and as an enum, and nothing here keeps the two
        /// in step.
        /// </summary>
        internal class XMLFileValues
        {
            internal string FilePath;
            internal string ReaderMd5;
            internal string CaseName;
            internal string CaseId;
            internal string Status;
            internal string ScanType;
            internal string Percent;
            internal string FileType;
            internal string strReaderType;
            /// <summary>
            /// With no initializer, this starts at the enum's zero value rather than at any chosen
            /// reader type.
            /// </summary>
            internal MailExaminerManager.MailExaminerManager.ReaderType ReaderType;
            internal string HostName;
            internal string PortNumber;
            internal string UserName;
            internal string Password;
            internal string ReaderName;
            internal string ThrottlongBPS;
            internal string ThrottlongPercent;
            internal string FromFilterDate;
            internal string ToFilterDate;
            internal string DeserialzePath;
            internal string Size;
            internal string MailCount;
            internal string StartTime;
            internal string EndTime;
            internal string UploadStatus;
            internal string AppDBPath;
        }
        
        //Used for Un-Blessed mode(readers)
        internal class Reader
        {
            internal static string TAG_NAME = "Reader";
            internal static string NAME = "Name";
            internal static string EXTENSIONS = "Extensions";
            internal static string DLL = "Dll";
            internal static string ICON = "Icon";
            internal static string VERSION = "Version";
            internal static string Description = "Description";
            internal static string XML_File_NAME = "Reader.xml";
            /// <summary>
            /// Static initializers run in textual order, so XML_File_NAME is already set when this
            /// line concatenates it. If the two lines were swapped, XML_File_NAME would still be
            /// null, null concatenates as empty text, and the path would end in \XML\.
            /// </summary>
            internal static string XML_File_PATH = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\XML\" + XML_File_NAME;
            /// <summary>
            /// This path ends with a backslash, so an icon file name is appended directly. For an
            /// assembly folder D and icon x.png, that gives D\Images\x.png.
            /// </summary>
            internal static string ICON_PATH = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Images\";
        }

        //Used for Un-Blessed mode(writers)
        internal class Writer
        {
            internal static string TAG_NAME = "Writer";
            internal static string NAME = "Name";
            internal static string EXTENSIONS = "Extensions";
            internal static string DLL = "Dll";
            internal static string ICON = "Icon";
            internal static string VERSION = "Version";
            internal static string Description = "Description";
            internal static string XML_File_NAME = "Writer.xml";
            /// <summary>
            /// This builds the same path as str_WriterXmlFilePath by its own expression. Both
            /// depend on Writer.xml staying in the XML folder next to the assembly.
            /// </summary>
            internal static string XML_File_PATH = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\XML\" + XML_File_NAME;
            internal static string ICON_PATH = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Images\";
        }

        internal class ReaderContactEvidenceArgument
        {
            internal DataTable DataTableEvidence;
            internal string ReaderID;

            /// <summary>
            /// The constructor stores a reference to the caller's DataTable and makes no copy. Rows
            /// the caller later adds or removes show up through DataTableEvidence.
            /// </summary>
            public ReaderContactEvidenceArgument(DataTable EvidenceTable, string readerID)
            {
                ReaderID = string.Empty;

                DataTableEvidence = EvidenceTable;
                // After construction, ReaderID equals readerID exactly, null included. The
                // empty-string assignment above does not survive.
                ReaderID = readerID;
            }
        }

        //used for tab evidence
        internal enum EvidenceTab
        {
            /// <summary>
            /// The members take implicit values 0 upward in declared order: Default 0, Mails 1,
            /// Contacts 2, Attachment 3, All 4. Inserting a member shifts the numbers of those
            /// after it.
            /// </summary>
            Default,
            Mails,
            Contacts,
            Attachment,
            All
        }

        //used to fetch the attachment categories
        internal class Attachment
        {
            internal static string TAG_NAME = "Category";
            internal static string Extension = "Extension";
            internal static string DISPLAY_NAME = "DisplayName";
            internal static string SUB_CATEGORY = "SubCategory";
            internal static string ICON = "Icon";
            internal static string XML_File_NAME = "Category.xml";
            /// <summary>
            /// This follows the same ordering rule as Reader.XML_File_PATH. XML_File_NAME must stay
            /// above this line, or the path ends in \XML\.
            /// </summary>
            internal static string XML_File_PATH = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\XML\" + XML_File_NAME;
            internal static string NAME_SPACE = "http://schemas.contoso.example/mailxaminer/soap/directory/";
            internal static string CATEGORY_WORD = "Word";
            internal static string CATEGORY_EXCEL = "Excel";
            internal static string CATEGORY_POWERPOINT = "PowerPoint";
            internal static string CATEGORY_ACCESS = "Access";
            internal static string CATEGORY_IMAGES = "Images";
            internal static string CATEGORY_COMPRESSED = "Compressed";
            internal static string CATEGORY_PDF = "PDF";
            internal static string CATEGORY_XML = "XML";
            /// <summary>
            /// The category names are matched as exact text. This one contains a space, and matches
            /// have to respect case as well.
            /// </summary>
            internal static string CATEGORY_TEXT_DOCUMENT = "Text Document";
            internal static string CATEGORY_EMAILS = "Emails";
            internal static string CATEGORY_EXECUTABLE = "Executable";
            internal static string CATEGORY_TYPE = "CategoryType";
        }

        //Localized texts of the conversation form
        internal class Conversation_Form
        {
            internal static string REVIEWER_CONVERSATION_BUTTON_CLOSE
            {
                // Every localized getter looks its key up again on each read in the current
                // str_SelectedLanguage, so a language change shows on the next read. All of them
                // throw until LocaleManager is assigned.
                get { return LocaleManager.GetString("REVIEWER_CONVERSATION_BUTTON_CLOSE", MessageClass.str_SelectedLanguage); }
            }
        }

        //Localized texts of the login control
        internal class Login_UserControl
        {
            internal static string LOGIN_INVALID_CREDENTIALS
            {
                get { return LocaleManager.GetString("LOGIN_INVALID_CREDENTIALS", MessageClass.str_SelectedLanguage); }
            }

            internal static string LOGIN_SIGN_IN_BUTTON
            {
                get { return LocaleManager.GetString("LOGIN_SIGN_IN_BUTTON", MessageClass.str_SelectedLanguage); }
            }

            internal static string LOGIN_GROUPPANEL
            {
                get { return LocaleManager.GetString("LOGIN_GROUPPANEL", MessageClass.str_SelectedLanguage); }
            }

            internal static string LOGIN_USERNAME
            {
                get { return LocaleManager.GetString("LOGIN_USERNAME", MessageClass.str_SelectedLanguage); }
            }

            internal static string LOGIN_PASSWORD
            {
                get { return LocaleManager.GetString("LOGIN_PASSWORD", MessageClass.str_SelectedLanguage); }
            }
        }

        //Localized texts of the prepare smart review form
        internal class PrepareSmartReview_Form
        {
            /// <summary>
            /// The EXPANDABLE_ keys and the EXPANDABLE_PANEL_ keys are distinct. Each resource file
            /// therefore needs separate entries for the summary, mails and reviewers captions and
            /// for their panel titles.
            /// </summary>
            internal static string EXPANDABLE_REVIEW_SUMMARY
            {
                get { return LocaleManager.GetString("EXPANDABLE_REVIEW_SUMMARY", MessageClass.str_SelectedLanguage); }
            }

            internal static string REVIEW_SUMMARY_TITLE_LABEL
            {
                get { return LocaleManager.GetString("REVIEW_SUMMARY_TITLE_LABEL", MessageClass.str_SelectedLanguage); }
            }

            internal static string REVIEW_SUMMARY_START_DATE_LABEL
            {
                get { return LocaleManager.GetString("REVIEW_SUMMARY_START_DATE_LABEL", MessageClass.str_SelectedLanguage); }
            }

            internal static string REVIEW_SUMMARY_END_DATE_LABEL
            {
                get { return LocaleManager.GetString("REVIEW_SUMMARY_END_DATE_LABEL", MessageClass.str_SelectedLanguage); }
            }

            internal static string REVIEW_SUMMARY_STATUS_LABEL
            {
                get { return LocaleManager.GetString("REVIEW_SUMMARY_STATUS_LABEL", MessageClass.str_SelectedLanguage); }
            }

            internal static string REVIEW_SUMMARY_VIEW_ALL_CONVERSATION_LABEL
            {
                get { return LocaleManager.GetString("REVIEW_SUMMARY_VIEW_ALL_CONVERSATION_LABEL", MessageClass.str_SelectedLanguage); }
            }

            internal static string EXPANDABLE_MAILS
            {
                get { return LocaleManager.GetString("EXPANDABLE_MAILS", MessageClass.str_SelectedLanguage); }
            }

            internal static string EXPANDABLE_REVIEWERS
            {
                get { return LocaleManager.GetString("EXPANDABLE_REVIEWERS", MessageClass.str_SelectedLanguage); }
            }

            internal static string REVIEWERS_ADD_BUTTON
            {
                get { return LocaleManager.GetString("REVIEWERS_ADD_BUTTON", MessageClass.str_SelectedLanguage); }
            }

            /// <summary>
            /// The size comes back as resource text for the current language. A caller that needs a
            /// number has to parse it and handle text that does not parse.
            /// </summary>
            internal static string MAX_COMMENT_SIZE
            {
                get { return LocaleManager.GetString("MAX_COMMENT_SIZE", MessageClass.str_SelectedLanguage); }
            }

            internal static string EXPANDABLE_PANEL_REVIEW_SUMMARY_TITLE
            {
                get { return LocaleManager.GetString("EXPANDABLE_PANEL_REVIEW_SUMMARY_TITLE", MessageClass.str_SelectedLanguage); }
            }

            internal static string EXPANDABLE_PANEL_MAILS_TITLE
            {
                get { return LocaleManager.GetString("EXPANDABLE_PANEL_MAILS_TITLE", MessageClass.str_SelectedLanguage); }
            }

            internal static string EXPANDABLE_PANEL_REVIEWERS_TITLE
            {
                get { return LocaleManager.GetString("EXPANDABLE_PANEL_REVIEWERS_TITLE", MessageClass.str_SelectedLanguage); }
            }
        }

        //Localized texts of the smart review form
        internal class SmartReview_Form
        {
            /// <summary>
            /// The close button key here differs from Conversation_Form's close key, so the two
            /// forms' close buttons can read differently.
            /// </summary>
            internal static string SMARTREVIEW_FORM_BUTTON_SEND
            {
                get { return LocaleManager.GetString("SMARTREVIEW_FORM_BUTTON_SEND", MessageClass.str_SelectedLanguage); }
            }

            internal static string SMARTREVIEW_FORM_BUTTON_CANCEL
            {
                get { return LocaleManager.GetString("SMARTREVIEW_FORM_BUTTON_CANCEL", MessageClass.str_SelectedLanguage); }
            }

            internal static string SMARTREVIEW_FORM_BUTTON_CLOSE
            {
                get { return LocaleManager.GetString("SMARTREVIEW_FORM_BUTTON_CLOSE", MessageClass.str_SelectedLanguage); }
            }

            internal static string SMARTREVIEW_FORM_TITLE
            {
                get { return LocaleManager.GetString("SMARTREVIEW_FORM_TITLE", MessageClass.str_SelectedLanguage); }
            }

            internal static string SMARTREVIEW_FORM_CASE
            {
                get { return LocaleManager.GetString("SMARTREVIEW_FORM_CASE", MessageClass.str_SelectedLanguage); }
            }

            internal static string SMARTREVIEW_FORM_BUTTON_REFRESH
            {
                get { return LocaleManager.GetString("SMARTREVIEW_FORM_BUTTON_REFRESH", MessageClass.str_SelectedLanguage); }
            }

            internal static string SMARTREVIEW_FORM_LABEL_REFRESHING
            {
                get { return LocaleManager.GetString("SMARTREVIEW_FORM_LABEL_REFRESHING", MessageClass.str_SelectedLanguage); }
            }

            internal static string SMARTREVIEW_FORM_LABEL_LOADING
            {
                get { return LocaleManager.GetString("SMARTREVIEW_FORM_LABEL_LOADING", MessageClass.str_SelectedLanguage); }
            }
        }

        //Display names of the reviewer list columns
        internal class REVIEWER_COL_DISP_NAMES
        {
            internal static string REVIEWER_LIST_DATATABLE_OBJECT
            {
                // The first four properties return display names in the current language. If one
                // serves as a column name, a lookup made by the same property after a language
                // switch looks for a different name than the column was created with.
                get { return LocaleManager.GetString("REVIEWER_LIST_DATATABLE_OBJECT", MessageClass.str_SelectedLanguage); }
            }

            internal static string REVIEWER_LIST_DATATABLE_REVIEWER_NAME
            {
                get { return LocaleManager.GetString("REVIEWER_LIST_DATATABLE_REVIEWER_NAME", MessageClass.str_SelectedLanguage); }
            }

            internal static string REVIEWER_LIST_DATATABLE_REVIEWER_EMAILID
            {
                get { return LocaleManager.GetString("REVIEWER_LIST_DATATABLE_REVIEWER_EMAILID", MessageClass.str_SelectedLanguage); }
            }

            internal static string REVIEWER_LIST_DATATABLE_REVIEWER_PHONE
            {
                get { return LocaleManager.GetString("REVIEWER_LIST_DATATABLE_REVIEWER_PHONE", MessageClass.str_SelectedLanguage); }
            }

            internal static string REVIEWER_LIST_DATATABLE_REVIEWER_ID
            {
                // This value is not localized because it serves as a column key. It must match
                // ReviewerDTColNames.ReviewerID and ReviewStatusColNames.ReviewerID.
                get { return "ReviewerID"; }
            }
        }

        //Display names of the reviewer status columns
        internal class REVIEWERSTATUS_COL_DISPLAYNAMES
        {
            internal static string REVIEWER_STATUS_DATATABLE_REVIEWERNAME
            {
                // These are localized display names. constants.ReviewStatusColNames holds fixed
                // column names for the same table, which do not change with str_SelectedLanguage.
                get { return LocaleManager.GetString("REVIEWER_STATUS_DATATABLE_REVIEWERNAME", MessageClass.str_SelectedLanguage); }
            }

            internal static string REVIEWER_STATUS_DATATABLE_STATUS
            {
                get { return LocaleManager.GetString("REVIEWER_STATUS_DATATABLE_STATUS", MessageClass.str_SelectedLanguage); }
            }

            internal static string REVIEWER_STATUS_DATATABLE_VIEW_CONVERSATION
            {
                get { return LocaleManager.GetString("REVIEWER_STATUS_DATATABLE_VIEW_CONVERSATION", MessageClass.str_SelectedLanguage); }
            }
        }

        //Display names of the open review subject columns
        internal class SUBJECT_DATATABLE
        {
            internal static string OPEN_REVIEW_SUBJECT_DATATABLE_OBJECT
            {
                // Like the reviewer captions, these texts are fetched in the current language on
                // each read. Anything built from them keeps whatever language applied when it was
                // built.
                get { return LocaleManager.GetString("OPEN_REVIEW_SUBJECT_DATATABLE_OBJECT", MessageClass.str_SelectedLanguage); }
            }

            internal static string OPEN_REVIEW_SUBJECT_DATATABLE_TITLE
            {
                get { return LocaleManager.GetString("OPEN_REVIEW_SUBJECT_DATATABLE_TITLE", MessageClass.str_SelectedLanguage); }
            }

            internal static string OPEN_REVIEW_SUBJECT_DATATABLE_STATUS
            {
                get { return LocaleManager.GetString("OPEN_REVIEW_SUBJECT_DATATABLE_STATUS", MessageClass.str_SelectedLanguage); }
            }

            internal static string OPEN_REVIEW_SUBJECT_DATATABLE_STARTDATE
            {
                get { return LocaleManager.GetString("OPEN_REVIEW_SUBJECT_DATATABLE_STARTDATE", MessageClass.str_SelectedLanguage); }
            }

            internal static string OPEN_REVIEW_SUBJECT_DATATABLE_ENDDATE
            {
                get { return LocaleManager.GetString("OPEN_REVIEW_SUBJECT_DATATABLE_ENDDATE", MessageClass.str_SelectedLanguage); }
            }

            internal static string OPEN_REVIEW_SUBJECT_DATATABLE_UPDATEDATE
            {
                get { return LocaleManager.GetString("OPEN_REVIEW_SUBJECT_DATATABLE_UPDATEDATE", MessageClass.str_SelectedLanguage); }
            }
        }

        //Enum
        internal enum ProgressType
        {
            /// <summary>
            /// The implicit values run from BookMark 0 to ImportCase 7 in declared order. The
            /// trailing comma after ImportCase is allowed and adds no member.
            /// </summary>
            BookMark,
            Keywords,
            CreateCase,
            ViewIndexed,
            PreparingForExport,
            DeleteCase,
            ExportCase,
            ImportCase,
        }

        //from where data to export gets collected
        internal enum TreeViewType
        {
            /// <summary>
            /// The members are numbered 0 to 5 in declared order, Mails 0 through StickyNotes 5.
            /// </summary>
            Mails,
            Contacts,
            Tasks,
            Journal,
            Calendar,
            StickyNotes
        }

        //Scan mode types
        internal enum ScanType
        {
            /// <summary>
            /// Quick is 0 and Advance is 1, so default(ScanType) is Quick. The static
            /// objSelectedScanType field starts at Advance instead.
            /// </summary>
            Quick,
            Advance
        }

        //To track the selected review type
        internal enum ReviewType
        {
            /// <summary>
            /// SharedLocation is 0, Mail is 1 and SmartReview is 2.
            /// </summary>
            SharedLocation,
            Mail,
            SmartReview
        }

        //To track if the user is following Quick/Advance Scan
        internal class ReaderSupportedScanModes
        {
            /// <summary>
            /// Both flags start false, so a new instance supports neither scan mode until code sets
            /// them.
            /// </summary>
            internal bool QuickScan;
            internal bool AdvanceScan;
        }

        //enum use to track if export has to be done for mail tab or attachment tab or evidence tab
        internal class ExportItem
        {
            /// <summary>
            /// Mails and Attachments hold the same texts as EvidenceListDTCols.TYPE_MAIL and
            /// TYPE_ATTACHMENT and as ExportTab.Mail and Attachment. Evidence is "evidence", while
            /// ExportTab.Evidences is "evidences", so those two are not equal.
            /// </summary>
            internal static string Mails = "mails";
            internal static string Attachments = "attachment";
            internal static string Evidence = "evidence";
        }

        //Tracks the case details
        internal class CaseDetailsUI
        {
            /// <summary>
            /// Every field starts as an empty string rather than null. They can be concatenated or
            /// compared without null checks. Counts and sizes are kept as text and need parsing
            /// before arithmetic.
            /// </summary>
            internal string CaseName = string.Empty;
            internal string CreatedOn = string.Empty;
            internal string ModifiedOn = string.Empty;
            internal string Description = string.Empty;
            internal string Investigator = string.Empty;
            internal string Agency = string.Empty;
            internal string Phone = string.Empty;
            internal string Fax = string.Empty;
            internal string Email = string.Empty;
            internal string FileSize = string.Empty;
            internal string FileCount = string.Empty; 
            internal string CompletedCount = string.Empty; 
            internal string FailedCount = string.Empty; 
            internal string MailCount = string.Empty;
            internal string CollectionPath = string.Empty;
        }

        //to fetch deserialized values for the review file
        internal static class DeserializedReviewFileValues
        {
            /// <summary>
            /// Being static, these values persist across reads of review files, and nothing here
            /// resets them. Any field that a later load does not assign keeps the value from the
            /// earlier file.
            /// </summary>
            internal static string CaseID;
            internal static string ReviewStatus;
            internal static string SendersEmailAddress;
            internal static string SharedLocation;
            /// <summary>
            /// This field holds a reference, not a copy. Changes made to the table through it are
            /// seen by every other holder of the same table.
            /// </summary>
            internal static DataTable EvidenceDT;
            internal static int MailCount;
            internal static int AttachmentCount;
            internal static int ContactCount;
        }

        //to track the enum type in the evidence's data table
        internal enum EvidenceType
        {
            /// <summary>
            /// The values are Mails 0, Attachment 1 and Contacts 2. EvidenceTab uses the same names
            /// at Mails 1, Contacts 2 and Attachment 3. Converting between the two enums through an
            /// int therefore changes the meaning: for example, EvidenceType.Attachment (1) becomes
            /// EvidenceTab.Mails.
            /// </summary>
            Mails,
            Attachment,
            Contacts
        }

        //to track the mail settings
        internal static class MailSetting
        {
            /// <summary>
            /// These fields are null until assigned. Port is held as text.
            /// constants.MailSettingsNames holds the matching column names, but the
            /// SenderEmailAddress field here corresponds to the column text SendersEmailAddress.
            /// </summary>
            internal static string SMTPServer;
            internal static string SenderEmailAddress;
            internal static string Password;
            internal static string Port;
        }

        internal enum FolderType
        {
            /// <summary>
            /// Mails is 0, Calendar 1, Contacts 2 and Tasks 3. These names overlap with
            /// TreeViewType, but that enum orders them differently.
            /// </summary>
            Mails,
            Calendar,
            Contacts,
            Tasks
        }
        
        #endregion

        #region Class Constants

        /// <summary>
        /// The property names here follow the resource keys, and each getter passes its key as a
        /// literal. Renaming a property does not rename the key.
        /// </summary>
        internal class constants // This Class is a collection of all the Culture values in "MailExaminer.Culture.Source_EN.en-US.resx"
        {
            #region COMMON USED TABLES COLUMN NAMES
            /// <summary>
            /// Table columns names for "MailImportanceDT"
            /// </summary>
            internal class MailImportanceDTColNames
            {
                /// <summary>
                /// The column text is ReviewerDisplayName even though the field is named
                /// ReviewerName. Tables use the text, not the field name.
                /// </summary>
                internal const string ReviewerName = "ReviewerDisplayName";
                internal const string Votes = "Votes";
            }

            /// <summary>
            /// Table columns names for "MailSettings"
            /// </summary>
            internal class MailSettingsNames
            {
                /// <summary>
                /// These are consts, so the column names can appear in switch labels. MailSetting
                /// above stores the values themselves in static fields.
                /// </summary>
                internal const string SMTPServer = "SMTPServer";
                internal const string SendersEmailAddress = "SendersEmailAddress";
                internal const string Password = "Password";
                internal const string Port = "Port";
            }

            /// <summary>
            /// Table columns names for "ExportReportDT"
            /// </summary>
            internal class ExportReportDtColNames
            {
                /// <summary>
                /// These column names contain spaces. In a DataTable filter or expression string
                /// they must be bracketed, for example [Export Status].
                /// </summary>
                internal const string FileName = "Exported File";
                internal const string ExportStatus = "Export Status";
                internal const string Subject = "Subject";
                internal const string SrcFileName = "Source File";
                internal const string OriginalLocation = "Original Location";
            }

            /// <summary>
            /// Column name for datatable Evidence
            /// </summary>
            internal class ContactEvidenceCols
            {
                /// <summary>
                /// These column names are static fields, so any code in the assembly can reassign
                /// them. The text is what identifies the column in the evidence table.
                /// </summary>
                internal static string REVIEW_STATUS = "ContactReviewStatus";
                internal static string COMMENTS = "ContactComments";
                internal static string IMPORTANCE = "IsImportant";
            }

            /// <summary>
            /// REVIEW TABLE COL NAMES
            /// </summary>
            internal class ReviewStatusColNames
            {
                /// <summary>
                /// Here the reviewer name column is ReviewerName, while ReviewerDTColNames names
                /// its column ReviewerDispName. The two tables do not share that column name.
                /// </summary>
                internal static string ReviewerName = "ReviewerName";
                internal static string ReviewStatus = "ReviewStatus";
                internal static string ViewConversations = "ViewConversations";
                internal static string ReviewerID = "ReviewerID";
            }

            //To Fetch reviewers data
            internal class ReviewerDTColNames
            {
                /// <summary>
                /// Only ReviewerID matches its counterpart in ReviewStatusColNames. It is also the
                /// fixed value returned by
                /// REVIEWER_COL_DISP_NAMES.REVIEWER_LIST_DATATABLE_REVIEWER_ID.
                /// </summary>
                internal static string ReviewerListDTObj = "ReviewerListDTObj";
                internal static string ReviewerDispName = "ReviewerDispName";
                internal static string ReviewerEmailID = "ReviewerEmailID";
                internal static string ReviewerPhone = "ReviewerPhone";
                internal static string ReviewerID = "ReviewerID";
            }
            #endregion

            //Region for EvidenceList Usercontrol
            #region Evidence List UserControl

            /// <summary>
            /// Tree control nodes tag values
            /// </summary>
            internal class EvidenceListConstants
            {
                /// <summary>
                /// These tab names begin with a capital letter, while ExportItem uses lowercase
                /// texts such as "mails". An ordinal comparison treats the two as different
                /// strings.
                /// </summary>
                internal static string MailTabName = "Mails";
                internal static string AttachmentTabName = "Attachments";
                internal static string ContactsTabName = "Contacts";

                /// <summary>
                /// The All node's display name has no prefix. Only its tag carries the "$" that
                /// sets it apart from file paths.
                /// </summary>
                internal static string AllNodeName = "All";

                /// <summary>
                /// The "$" prefix keeps the All node's tag distinct from any file path tag.
                /// </summary>
                internal static string AllNodeTagFilePath = "$All";
            }

            
            //Defining Column name to be used for Table{"Evidence"}
            internal static class EvidenceListDTCols
            {
                /// <summary>
                /// The evidence table uses this column to hold the type values below. Rows must use
                /// these exact lowercase strings.
                /// </summary>
                internal const string TYPE = "EvidenceType";
                /// <summary>
                /// As consts, the type values can serve as case labels. ExportItem.Mails and
                /// ExportTab.Mail hold the same "mails" text in separate fields.
                /// </summary>
                internal const string TYPE_MAIL = "mails";
                internal const string TYPE_ATTACHMENT = "attachment";
            }

            #endregion

            //Region for DataMining UserControl
            #region DataMining UserControl

            /// <summary>
            /// Defining Column name to be used for Table{"CaseData"}
            /// </summary>
            internal static class CategoryAndIconDTCols
            {
                /// <summary>
                /// ICON_PATH and IMAGE_INDEX hold the same texts as in ReadersAndIconDTCols. Only
                /// the first column differs: Category here, Type there.
                /// </summary>
                internal const string CATEGORY = "Category";
                internal const string ICON_PATH = "IconPath";
                internal const string IMAGE_INDEX = "ImageIndex";
            }

            internal static class NavigationBar
            {
                /// <summary>
                /// Each value is the member name with the exNavigationPanel_ prefix, except
                /// Evidence, which maps to the EvidenceList suffix. A match against a control's
                /// Name has to use the exact text.
                /// </summary>
                internal const string Mails = "exNavigationPanel_Mails";
                internal const string Evidence = "exNavigationPanel_EvidenceList";
                internal const string Attachments = "exNavigationPanel_Attachments";
                internal const string Search = "exNavigationPanel_Search";
                internal const string Contacts = "exNavigationPanel_Contacts";
                internal const string Calendar = "exNavigationPanel_Calendar";
                internal const string Journal = "exNavigationPanel_Journal";
                internal const string Notes = "exNavigationPanel_Notes";
                internal const string Keyword = "exNavigationPanel_Keyword";
            }

            /// <summary>
            /// To fetch Case information
            /// </summary>
            internal static class CaseNameAndIDDTCols
            {
                /// <summary>
                /// CASE_ID is "CaseID", the same as CaseDTCols.ID, while XMLElementNames.CaseId is
                /// "CaseId" with a lowercase d. An ordinal comparison between the table column and
                /// the XML attribute name fails.
                /// </summary>
                internal static string CASE_NAME = "CaseName";
                internal static string CASE_ID = "CaseID";
            }

            internal static class ExportTab
            {
                /// <summary>
                /// Mail and Attachment match the evidence type texts. Evidences ends in s, unlike
                /// ExportItem.Evidence.
                /// </summary>
                internal const string Mail = "mails";
                internal const string Attachment = "attachment";
                internal const string Evidences = "evidences";
                internal const string Search = "search";

                //ManEx v1.5
                internal const string Contact = "contact";

            }

            /// <summary>
            /// Export messages to be displayed on export forms
            /// </summary>
            internal static class ExportMsg
            {
                /// <summary>
                /// Both messages hold the same fixed English text and do not follow
                /// str_SelectedLanguage.
                /// </summary>
                internal const string eml = "Support for all mail type file(s).";
                internal const string msg = "Support for all mail type file(s).";
            }

            #endregion

            #region Indexing Field

            /// <summary>
            /// Specifying the search type for indexing to be used in manEnc dll
            /// </summary>
            internal class IndexingField
            {
                /// <summary>
                /// SubjectAndBody is a separate value, not built from Subject and Body. Code that
                /// checks for it has to compare against this exact text.
                /// </summary>
                internal static string Subject = "Subject";
                internal static string Body = "Body";
                internal static string SubjectAndBody = "SubjectAndBody";
            }

            #endregion

            #region Case

            /// <summary>
            /// Case Status for query
            /// </summary>
            internal static class Case
            {
                /// <summary>
                /// This reuses the deleted node name, so the status text used in queries changes
                /// whenever that node name changes.
                /// </summary>
                internal static string CASE_STATUS_DELETED = str_DeletedNodeName;
                /// <summary>
                /// This status value is "Open", while the case table column that holds the open
                /// state is named CaseOpen in CaseDTCols.
                /// </summary>
                internal static string CASE_STATUS_OPEN = "Open";
            }

            /// <summary>
            /// Columns for case info table
            /// </summary>
            internal static class CaseDTCols
            {
                /// <summary>
                /// These are consts, unlike the static fields of CaseNameAndIDDTCols. CASE_NAME and
                /// CASE_ID there have the same texts as NAME and ID here.
                /// </summary>
                internal const string ID = "CaseID";
                internal const string AGENCY = "Agency";
                internal const string CREATION_DATE = "CaseCreationDate";
                internal const string DESCTIPTION = "CaseDescription";
                internal const string INVESTIGATOR = "CaseInvestigator";
                internal const string NAME = "CaseName";
                internal const string OPEN = "CaseOpen";
                internal const string EMAIL = "Email";
                internal const string EVIDENCE_ID = "EvidenceId";
                internal const string FAX = "Fax";
                internal const string LAST_MODIFIED_DATE = "LastModifiedDate";
                internal const string PHONE = "Phone";
            }
            #endregion

            #region Other Constants

            //Region for ContextMenuClass
            #region Evidence List UserControl

            /// <summary>
            ///ContextMenuClass UserControl
            /// </summary>
            internal class ContextMenuClassConstants
            {
                #region PROPERTIES

                /// <summary>
                /// only used for mails and attachments
                /// </summary>
                internal static string deleteMenuName
                {
                    // The key text differs from the property name. Resource files need the
                    // CONTEXT_MENU_DELETE key, and renaming this property leaves that key as it
                    // is.
                    get { return LocaleManager.GetString("CONTEXT_MENU_DELETE", MessageClass.str_SelectedLanguage); }
                }

                internal static string deleteCurrentItem
                {
                    get { return LocaleManager.GetString("CONTEXT_MENU_DELETE_CURRENT", MessageClass.str_SelectedLanguage); }
                }
                
                internal static string deleteSelectedItems
                {
                    get { return LocaleManager.GetString("CONTEXT_MENU_DELETE_SELECTED", MessageClass.str_SelectedLanguage); }
                }
                
                internal static string addToEvidenceMenuName
                {
                    // This key carries the OUTLOOKVIEWFORM_ prefix instead of the CONTEXT_MENU_
                    // prefix used by its neighbours. Resource files must hold it under that exact
                    // name.
                    get { return LocaleManager.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENUBUTTON_ADDTOEVIDENCE", MessageClass.str_SelectedLanguage); }
                }

                /// <summary>
                /// only used for mails and attachments
                /// </summary>
                internal static string exportMenuItem
                {
                    get { return LocaleManager.GetString("CONTEXT_MENU_EXPORT", MessageClass.str_SelectedLanguage); }
                }

                /// <summary>
                /// only used for contacts
                /// </summary>
                internal static string exportAsMail
                {
                    get { return LocaleManager.GetString("CONTEXT_MENU_EXPORT_AS_MAIL", MessageClass.str_SelectedLanguage); }
                }
                
                /// <summary>
                /// only used for contacts
                /// </summary>
                internal static string exportAsAttachment
                {
                    get { return LocaleManager.GetString("CONTEXT_MENU_EXPORT_AS_ATTACHMENT", MessageClass.str_SelectedLanguage); }
                }

                internal static string exportCurrentItem
                {
                    get { return LocaleManager.GetString("CONTEXT_MENU_EXPORT_CURRENT", MessageClass.str_SelectedLanguage); }
                }
                
                internal static string exportSelectedItems
                {
                    get { return LocaleManager.GetString("CONTEXT_MENU_EXPORT_SELECTED", MessageClass.str_SelectedLanguage); }
                }

                /// <summary>
                /// This menu used to export items in reviewer file format
                /// </summary>
                internal static string sendForReview
                {
                    get { return LocaleManager.GetString("CONTEXT_MENU_REVIEW", MessageClass.str_SelectedLanguage); }
                }

                /// <summary>
                /// This mean export via mail
                /// </summary>
                internal static string sendForReviewViaMail
                {
                    get { return LocaleManager.GetString("CONTEXT_MENU_REVIEW_MAIL", MessageClass.str_SelectedLanguage); }
                }

                internal static string sendForReview_SharedLoc
                {
                    get { return LocaleManager.GetString("CONTEXT_MENU_REVIEW_SHAREDLOC", MessageClass.str_SelectedLanguage); }
                }

                internal static string smartReview
                {
                    get { return LocaleManager.GetString("CONTEXT_MENU_REVIEW_SMARTREVIEW", MessageClass.str_SelectedLanguage); }
                }
                
                internal static string addComments
                {
                    get { return LocaleManager.GetString("CONTEXT_MENU_COMMENTS", MessageClass.str_SelectedLanguage); }
                }

                internal static string markAsPrivilege
                {
                    // Like addToEvidenceMenuName, this pair uses OUTLOOKVIEWFORM_ keys, so the
                    // menu text comes from those entries.
                    get { return LocaleManager.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_PRIVILEGE", MessageClass.str_SelectedLanguage); }
                }

                internal static string unMarkAsPrivilege
                {
                    get { return LocaleManager.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENU_REMOVEPRIVILEGE", MessageClass.str_SelectedLanguage); }
                }

                internal static string searchMenuItem
                {
                    get { return LocaleManager.GetString("CONTEXT_MENU_SEARCH", MessageClass.str_SelectedLanguage); }
                }

                internal static string viewMenuItem
                {
                    get { return LocaleManager.GetString("CONTEXT_MENU_VIEW", MessageClass.str_SelectedLanguage); }
                }

                /// <summary>
                /// Bookmarkk
                /// </summary>
                internal static string addCurrentItem_Evid//Bookmark
                {
                    // The property name speaks of evidence while the key is a bookmark key. The
                    // key alone decides which text is shown.
                    get { return LocaleManager.GetString("CONTEXT_MENU_BOOKMARK_CURRENT", MessageClass.str_SelectedLanguage); }
                }
                
                /// <summary>
                /// bookmarkmm
                /// </summary>
                internal static string addSelectedItem_Evid//Bookmark
                {
                    get { return LocaleManager.GetString("CONTEXT_MENU_BOOKMARK_SELECTED", MessageClass.str_SelectedLanguage); }
                }
                
                /// <summary>
                /// Inside ContextMenuClassConstants, the name Restart refers to this localized
                /// property. It hides MessageClass.Restart, the "_Restart" const, which code here
                /// has to qualify to reach.
                /// </summary>
                internal static string Restart
                {
                    get { return LocaleManager.GetString("CONTEXT_MENU_RESTART", MessageClass.str_SelectedLanguage); }
                }
                
                internal static string Remove
                {
                    get { return LocaleManager.GetString("CONTEXT_MENU_REMOVE", MessageClass.str_SelectedLanguage); }
                }
                
                internal static string Stop
                {
                    get { return LocaleManager.GetString("CONTEXT_MENU_STOP", MessageClass.str_SelectedLanguage); }
                }

                
                #endregion
            }

            /// <summary>
            /// To track Context Menu Strip items
            /// </summary>
            internal static class SearchContextMenu
            {
                /// <summary>
                /// These are fixed English texts, while ContextMenuClassConstants returns menu
                /// texts in the current language. A comparison between the two matches only when
                /// the resource text is word for word the same.
                /// </summary>
                internal const string AddToEvidenceList = "Add to evidence list";
                internal const string AddSelectedItemsToEvidenceList = "Add selected items to evidence list";
                internal const string AddCurrentItemToEvidenceList = "Add current item to evidence list";
                internal const string Export = "Export";
                internal const string ExportCurrentItem = "Export current item";
                internal const string ExportSelectedItems = "Export selected items";
            }

            #endregion

            //used to assign review summary table's status value
            internal class ReviewStatus
            {
                /// <summary>
                /// These values duplicate MessageClass.ReviewStatus in separate fields. Reassigning
                /// one pair leaves the other unchanged.
                /// </summary>
                internal static string ReviewOpen = "Review";
                internal static string ReviewClose = "Reviewed";
            }

            /// <summary>
            /// Names of the application configuration keys
            /// </summary>
            internal static class ConfigAttributes
            {
                internal const string NUMBER_OF_RECENT_CASES_TO_SHOW = "NumberOfRecentCasesToShow";
                /// <summary>
                /// APP_DESTINATION_PATH is the key StrDestinationPath, while AppDestinationPath
                /// further down is the key AppDestinationPath. They are different keys, and reading
                /// one does not read the other.
                /// </summary>
                internal const string APP_DESTINATION_PATH = "StrDestinationPath";
                internal const string RELEASE_BUILD = "ReleaseBuild";
                internal const string DO_INDEXING_FOR_QUICK_SCAN = "DoIndexingForQuickScan";
                internal const string SHOW_SEND_FOR_REVIEW_VIA_SHARED_LOC = "ShowSendForReviewViaSharedLoc";
                internal const string SHOW_CONTACT = "ShowContact";
                internal const string SHOW_KEYWORD = "ShowKeyword";
                internal const string CALCULATE_MD5_VALUE = "CalculateMD5HashValue";
                internal const string NumberOfConversationsToShow = "NumberOfConversationsToShow";
                internal const string LotusNotesPath = "LotusNotesPath";
                internal const string IsFirstRun = "IsFirstRun";
                /// <summary>
                /// The two StopScanning keys are separate entries. Code that stores one has to
                /// store the other alongside if they are read as a pair.
                /// </summary>
                internal const string StopScanningCaseID = "StopScanningCaseID";
                internal const string StopScanningFilePath = "StopScanningFilePath";
                internal const string MAX_CSV_FILESIZE_IN_MB = "MaxCSVFileSizeInMB";
                internal const string DoNotShowAgain = "DoNotShowAgain";
                internal const string EnableExportMode = "EnableExportMode";
                internal const string CalculateDuplicate = "CalculateDuplicate";
                internal const string ShowDeleted = "ShowDeleted";
                internal const string PerformGlobalSearchOnSingleConcatenatedField = "PerformGlobalSearchOnSingleConcatenatedField";
                internal const string E01_FOLDER_NAME = "E01FolderName";
                internal const string TestBuild = "TestBuild";
                internal const string ClientServer = "ClientServer";
                internal const string AppDestinationPath = "AppDestinationPath";
                internal const string PSTFolderName = "PSTFolderName";
            }

            /// <summary>
            /// Type names of the messaging item ids
            /// </summary>
            internal static class IPMClassIdConstants
            {
                /// <summary>
                /// These values are lowercase type names. They are compared with the messaging item
                /// id types, so their case must match.
                /// </summary>
                public const string Calendar = "torteza.sysmessagingitems.appointmentid";
                public const string Contact = "torteza.sysmessagingitems.contactid";
                public const string Task = "torteza.sysmessagingitems.taskid";
                public const string Journal = "torteza.sysmessagingitems.journalid";
                public const string StickyNote = "torteza.sysmessagingitems.noteid";
                /// <summary>
                /// This holds the same text as MailIDObjectNamespace in the outer class. The two
                /// declarations are independent.
                /// </summary>
                public const string Mail = "torteza.sysmessagingitems.mailid";
                public const string Attachment = "torteza.sysmessagingitems.attachmentid";
            }

            /// <summary>
            /// Columns for readers and their icons table
            /// </summary>
            internal static class ReadersAndIconDTCols
            {
                /// <summary>
                /// Type here plays the role Category plays in CategoryAndIconDTCols. The other two
                /// column names are identical in both classes.
                /// </summary>
                internal const string Type = "Type";
                internal const string ICON_PATH = "IconPath";
                internal const string IMAGE_INDEX = "ImageIndex";
            }

            #endregion

            internal static string SELECT_IP_ADDRESS
            {
                get { return LocaleManager.GetString("SELECT_IP_ADDRESS", MessageClass.str_SelectedLanguage); }
            }

            internal static string SERVER_NOT_FOUND
            {
                get { return LocaleManager.GetString("SERVER_NOT_FOUND", MessageClass.str_SelectedLanguage); }
            }

            internal static string WCF_SERVICE_NOT_RUNNING
            {
                get { return LocaleManager.GetString("WCF_SERVICE_NOT_RUNNING", MessageClass.str_SelectedLanguage); }
            }
            
            internal static string CONNECTION_CREATED_SUCCESSFULLY
            {
                get { return LocaleManager.GetString("CONNECTION_CREATED_SUCCESSFULLY", MessageClass.str_SelectedLanguage); }
            }
            
            internal static string UTIL_MSG_ARE_YOU_SURE_STOP_SERVICE
            {
                get { return LocaleManager.GetString("UTIL_MSG_ARE_YOU_SURE_STOP_SERVICE", MessageClass.str_SelectedLanguage); }
            }
            
            internal static string EXPORT_STOP_EXPORT_MESSAGE
            {
                get { return LocaleManager.GetString("EXPORT_STOP_EXPORT_MESSAGE", MessageClass.str_SelectedLanguage); }
            }
            
            internal static string PRINT_STOP_EXPORT_MESSAGE
            {
                get { return LocaleManager.GetString("PRINT_STOP_EXPORT_MESSAGE", MessageClass.str_SelectedLanguage); }
            }

            /// <summary>
            /// Start_StopService returns nothing and absorbs failures. Showing this text straight
            /// after a call to it does not by itself confirm that the service stopped; the same
            /// holds for UTIL_MSG_SERVICE_STARTED below.
            /// </summary>
            internal static string UTIL_MSG_SERVICE_STOPPED
            {
                get { return LocaleManager.GetString("UTIL_MSG_SERVICE_STOPPED", MessageClass.str_SelectedLanguage); }
            }
            
            internal static string UTIL_MSG_SERVICE_STARTED
            {
                get { return LocaleManager.GetString("UTIL_MSG_SERVICE_STARTED", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_PROCESS_ALREADY_RUNNING
            {
                get { return LocaleManager.GetString("UTIL_MSG_PROCESS_ALREADY_RUNNING", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_NO_FILE_COMPLETED
            {
                get { return LocaleManager.GetString("UTIL_MSG_NO_FILE_COMPLETED", MessageClass.str_SelectedLanguage); }
            }
            
            internal static string UTIL_MSG_INVALID_CASE
            {
                get { return LocaleManager.GetString("UTIL_MSG_INVALID_CASE", MessageClass.str_SelectedLanguage); }
            }
            
            /// <summary>
            /// This key is distinct from UTL_MSG_SCANNING_IN_PROGRESS and
            /// UTIL_MSG_SCANING_GOING_ON. Each resource file needs all three entries.
            /// </summary>
            internal static string UTIL_MSG_SCANNING_IN_PROGRESS
            {
                get { return LocaleManager.GetString("UTIL_MSG_SCANNING_IN_PROGRESS", MessageClass.str_SelectedLanguage); }
            }

            /// <summary>
            ///UTIL_MSG_FILE_SIZE_ZERO
            /// </summary>
            internal static string UTIL_MSG_FILE_SIZE_ZERO
            {
                get { return LocaleManager.GetString("UTIL_MSG_FILE_SIZE_ZERO", MessageClass.str_SelectedLanguage); }
            }

            /// <summary>
            /// UTIL_COMPANY_NAME
            /// </summary>
            internal static string UTIL_COMPANY_NAME
            {
                get { return LocaleManager.GetString("UTIL_COMPANY_NAME", MessageClass.str_SelectedLanguage); }
            }

            /// <summary>
            /// UTIL_MSG_ALREADY_RUNNING_INSTANCE
            /// </summary>
            internal static string UTIL_MSG_ALREADY_RUNNING_INSTANCE
            {
                get { return LocaleManager.GetString("UTIL_MSG_ALREADY_RUNNING_INSTANCE", MessageClass.str_SelectedLanguage); }
            }

            /// <summary>
            /// UTIL_MSG_ADDED_TO_EVIDENCE_LIST_SUCCESSFULLY
            /// </summary>
            internal static string UTIL_MSG_ADDED_TO_EVIDENCE_LIST_SUCCESSFULLY
            {
                get { return LocaleManager.GetString("UTIL_MSG_ADDED_TO_EVIDENCE_LIST_SUCCESSFULLY", MessageClass.str_SelectedLanguage); }
            }

            /// <summary>
            /// UTIL_MSG_BOOKMARKED_ITEM_COUNT
            /// </summary>
            internal static string UTIL_MSG_BOOKMARKED_ITEM_COUNT
            {
                get { return LocaleManager.GetString("UTIL_MSG_BOOKMARKED_ITEM_COUNT", MessageClass.str_SelectedLanguage); }
            }

            /// <summary>
            /// UTIL_MSG_BOOKMARKED_FAILED
            /// </summary>
            internal static string UTIL_MSG_BOOKMARKED_FAILED
            {
                get { return LocaleManager.GetString("UTIL_MSG_BOOKMARKED_FAILED", MessageClass.str_SelectedLanguage); }
            }

            /// <summary>
            /// UTIL_MSG_VIEW_BOOKMARK_FROM_BOOKMARK_SECTION
            /// </summary>
            internal static string UTIL_MSG_VIEW_BOOKMARK_FROM_BOOKMARK_SECTION
            {
                get { return LocaleManager.GetString("UTIL_MSG_VIEW_BOOKMARK_FROM_BOOKMARK_SECTION", MessageClass.str_SelectedLanguage); }
            }

            /// <summary>
            /// UTIL_MSG_ANOTHER_RESULT_OPEN
            /// </summary>
            internal static string UTIL_MSG_ANOTHER_RESULT_OPEN
            {
                get { return LocaleManager.GetString("UTIL_MSG_ANOTHER_RESULT_OPEN", MessageClass.str_SelectedLanguage); }
            }

            /// <summary>
            /// UTIL_MSG_CASE_ALREADY_EXISTS
            /// </summary>
            internal static string UTIL_MSG_CASE_ALREADY_EXISTS
            {
                get { return LocaleManager.GetString("UTIL_MSG_CASE_ALREADY_EXISTS", MessageClass.str_SelectedLanguage); }
            }

            /// <summary>
            /// UTIL_MSG_CASE_ALREADY_IMPORTED
            /// </summary>
            internal static string UTIL_MSG_CASE_ALREADY_IMPORTED
            {
                get { return LocaleManager.GetString("UTIL_MSG_CASE_ALREADY_IMPORTED", MessageClass.str_SelectedLanguage); }
            }

            /// <summary>
            /// MSG_STATUS_CONNECTION_DISOCNNECTED_DETAILS
            /// </summary>
            internal static string MSG_STATUS_CONNECTION_DISOCNNECTED_DETAILS
            {
                get { return LocaleManager.GetString("MSG_STATUS_CONNECTION_DISOCNNECTED_DETAILS", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_CASE_CREATED_SUCCESSFULLY
            {
                get { return LocaleManager.GetString("UTIL_MSG_CASE_CREATED_SUCCESSFULLY", MessageClass.str_SelectedLanguage); }
            }
            
            internal static string UTIL_MSG_CASE_SAVED_SUCCESSFULLY
            {
                get { return LocaleManager.GetString("UTIL_MSG_CASE_SAVED_SUCCESSFULLY", MessageClass.str_SelectedLanguage); }
            }
            
            internal static string UTIL_MSG_CLOSE_APP
            {
                get { return LocaleManager.GetString("UTIL_MSG_CLOSE_APP", MessageClass.str_SelectedLanguage); }
            }

            /// <summary>
            /// UTIL_MSG_DUPLICATE_RESULT_NAME
            /// </summary>
            internal static string UTIL_MSG_DUPLICATE_RESULT_NAME
            {
                get { return LocaleManager.GetString("UTIL_MSG_DUPLICATE_RESULT_NAME", MessageClass.str_SelectedLanguage); }
            }
            /// <summary>
            /// UTIL_MSG_ENTER_CASENAME
            /// </summary>
            internal static string UTIL_MSG_ENTER_CASENAME
            {
                get { return LocaleManager.GetString("UTIL_MSG_ENTER_CASENAME", MessageClass.str_SelectedLanguage); }
            }
            
            /// <summary>
            /// UTIL_MSG_ENTER_CASEDIR
            /// </summary>
            internal static string UTIL_MSG_ENTER_CASEDIR
            {
                get { return LocaleManager.GetString("UTIL_MSG_ENTER_CASEDIR", MessageClass.str_SelectedLanguage); }
            }
            
            /// <summary>
            /// UTIL_MSG_ENTER_EMAILID
            /// </summary>
            internal static string UTIL_MSG_ENTER_EMAILID
            {
                get { return LocaleManager.GetString("UTIL_MSG_ENTER_EMAILID", MessageClass.str_SelectedLanguage); }
            }
            
            /// <summary>
            /// UTIL_MSG_ENTER_RESULT_NAME
            /// </summary>
            internal static string UTIL_MSG_ENTER_RESULT_NAME
            {
                get { return LocaleManager.GetString("UTIL_MSG_ENTER_RESULT_NAME", MessageClass.str_SelectedLanguage); }
            }
            
            /// <summary>
            /// UTIL_MSG_FILE_OPENING_ERROR
            /// </summary>
            internal static string UTIL_MSG_FILE_OPENING_ERROR
            {
                get { return LocaleManager.GetString("UTIL_MSG_FILE_OPENING_ERROR", MessageClass.str_SelectedLanguage); }
            }
            
            /// <summary>
            /// UTIL_MSG_IMPORT_FAIL
            /// </summary>
            internal static string UTIL_MSG_IMPORT_FAIL
            {
                get { return LocaleManager.GetString("UTIL_MSG_IMPORT_FAIL", MessageClass.str_SelectedLanguage); }
            }
            
            /// <summary>
            /// UTIL_MSG_IMPORT_SUCCESS
            /// </summary>
            internal static string UTIL_MSG_IMPORT_SUCCESS
            {
                get { return LocaleManager.GetString("UTIL_MSG_IMPORT_SUCCESS", MessageClass.str_SelectedLanguage); }
            }
            
            /// <summary>
            /// UTIL_MSG_LOADING
            /// </summary>
            internal static string UTIL_MSG_LOADING
            {
                get { return LocaleManager.GetString("UTIL_MSG_LOADING", MessageClass.str_SelectedLanguage); }
            }
            
            /// <summary>
            /// UTIL_MSG_NO_RESULT
            /// </summary>
            internal static string UTIL_MSG_NO_RESULT
            {
                get { return LocaleManager.GetString("UTIL_MSG_NO_RESULT", MessageClass.str_SelectedLanguage); }
            }
            
            /// <summary>
            /// UTIL_MSG_NO_SAVE_RESULT
            /// </summary>
            internal static string UTIL_MSG_NO_SAVE_RESULT
            {
                get { return LocaleManager.GetString("UTIL_MSG_NO_SAVE_RESULT", MessageClass.str_SelectedLanguage); }
            }
            
            /// <summary>
            /// UTIL_MSG_OPEN_CASE
            /// </summary>
            internal static string UTIL_MSG_OPEN_CASE
            {
                get { return LocaleManager.GetString("UTIL_MSG_OPEN_CASE", MessageClass.str_SelectedLanguage); }
            }
            
            /// <summary>
            /// UTIL_MSG_PREV_INSTANCE
            /// </summary>
            internal static string UTIL_MSG_PREV_INSTANCE
            {
                get { return LocaleManager.GetString("UTIL_MSG_PREV_INSTANCE", MessageClass.str_SelectedLanguage); }
            }
            
            /// <summary>
            /// UTIL_MSG_SAVE_FAIL
            /// </summary>
            internal static string UTIL_MSG_SAVE_FAIL
            {
                get { return LocaleManager.GetString("UTIL_MSG_SAVE_FAIL", MessageClass.str_SelectedLanguage); }
            }
            
            /// <summary>
            /// UTIL_MSG_SAVE_SUCCESSFULL
            /// </summary>
            internal static string UTIL_MSG_SAVE_SUCCESSFULL
            {
                get { return LocaleManager.GetString("UTIL_MSG_SAVE_SUCCESSFULL", MessageClass.str_SelectedLanguage); }
            }
            
            /// <summary>
            /// UTIL_MSG_SCAN_COMPLETE
            /// </summary>
            internal static string UTIL_MSG_SCAN_COMPLETE
            {
                get { return LocaleManager.GetString("UTIL_MSG_SCAN_COMPLETE", MessageClass.str_SelectedLanguage); }
            }
            
            /// <summary>
            /// UTIL_MSG_SEARCH_BUSY_MESSAGE
            /// </summary>
            internal static string UTIL_MSG_SEARCH_BUSY_MESSAGE
            {
                get { return LocaleManager.GetString("UTIL_MSG_SEARCH_BUSY_MESSAGE", MessageClass.str_SelectedLanguage); }
            }
            
            /// <summary>
            /// UTIL_MSG_SELECT_DLL
            /// </summary>
            internal static string UTIL_MSG_SELECT_DLL
            {
                get { return LocaleManager.GetString("UTIL_MSG_SELECT_DLL", MessageClass.str_SelectedLanguage); }
            }
            
            /// <summary>
            /// UTIL_MSG_SELECT_EXPORT_ITEMS
            /// </summary>
            internal static string UTIL_MSG_SELECT_EXPORT_ITEMS
            {
                get { return LocaleManager.GetString("UTIL_MSG_SELECT_EXPORT_ITEMS", MessageClass.str_SelectedLanguage); }
            }
            
            /// <summary>
            /// UTIL_MSG_SELECT_FILE
            /// </summary>
            internal static string UTIL_MSG_SELECT_FILE
            {
                get { return LocaleManager.GetString("UTIL_MSG_SELECT_FILE", MessageClass.str_SelectedLanguage); }
            }
            
            /// <summary>
            /// UTIL_MSG_PROVID_USER_NAME
            /// </summary>
            internal static string UTIL_MSG_PROVID_USER_NAME
            {
                get { return LocaleManager.GetString("UTIL_MSG_PROVID_USER_NAME", MessageClass.str_SelectedLanguage); }
            }
            /// <summary>
            /// UTIL_MSG_INVALID_USER_NAME
            /// </summary>
            internal static string UTIL_MSG_INVALID_USER_NAME
            {
                get { return LocaleManager.GetString("UTIL_MSG_INVALID_USER_NAME", MessageClass.str_SelectedLanguage); }
            }
            /// <summary>
            /// UTIL_MSG_ENTER_PASSWORD
            /// </summary>
            internal static string UTIL_MSG_ENTER_PASSWORD
            {
                get { return LocaleManager.GetString("UTIL_MSG_ENTER_PASSWORD", MessageClass.str_SelectedLanguage); }
            }
            /// <summary>
            /// UTIL_MSG_PROVID_HOST_NAME
            /// </summary>
            internal static string UTIL_MSG_PROVID_HOST_NAME
            {
                get { return LocaleManager.GetString("UTIL_MSG_PROVID_HOST_NAME", MessageClass.str_SelectedLanguage); }
            }
            /// <summary>
            /// UTIL_MSG_ENTER_PORT_NUMBER
            /// </summary>
            internal static string UTIL_MSG_ENTER_PORT_NUMBER
            {
                get { return LocaleManager.GetString("UTIL_MSG_ENTER_PORT_NUMBER", MessageClass.str_SelectedLanguage); }
            }
            /// <summary>
            /// UTIL_MSG_USER_ACCOUNT_ALREADY_ADDED
            /// </summary>
            internal static string UTIL_MSG_USER_ACCOUNT_ALREADY_ADDED
            {
                get { return LocaleManager.GetString("UTIL_MSG_USER_ACCOUNT_ALREADY_ADDED", MessageClass.str_SelectedLanguage); }
            }
            /// <summary>
            /// UTIL_MSG_PROVID_BPS
            /// </summary>
            internal static string UTIL_MSG_PROVID_BPS
            {
                get { return LocaleManager.GetString("UTIL_MSG_PROVID_BPS", MessageClass.str_SelectedLanguage); }
            }
            /// <summary>
            /// UTIL_MSG_PROVID_PERCENT
            /// </summary>
            internal static string UTIL_MSG_PROVID_PERCENT
            {
                get { return LocaleManager.GetString("UTIL_MSG_PROVID_PERCENT", MessageClass.str_SelectedLanguage); }
            }
            /// <summary>
            /// UTIL_MSG_SELECT_FOLDER
            /// </summary>
            internal static string UTIL_MSG_SELECT_FOLDER
            {
                get { return LocaleManager.GetString("UTIL_MSG_SELECT_FOLDER", MessageClass.str_SelectedLanguage); }
            }
            /// <summary>
            /// UTIL_MSG_SELECT_FILE_TYPE_TOADD
            /// </summary>
            internal static string UTIL_MSG_SELECT_FILE_TYPE_TOADD
            {
                get { return LocaleManager.GetString("UTIL_MSG_SELECT_FILE_TYPE_TOADD", MessageClass.str_SelectedLanguage); }
            }
            /// <summary>
            /// UTIL_MSG_SELECT_SCAN_MODE
            /// </summary>
            internal static string UTIL_MSG_SELECT_SCAN_MODE
            {
                get { return LocaleManager.GetString("UTIL_MSG_SELECT_SCAN_MODE", MessageClass.str_SelectedLanguage); }
            }
            /// <summary>
            /// UTIL_MSG_SELECT_XML_FILE
            /// </summary>
            internal static string UTIL_MSG_SELECT_XML_FILE
            {
                get { return LocaleManager.GetString("UTIL_MSG_SELECT_XML_FILE", MessageClass.str_SelectedLanguage); }
            }
            /// <summary>
            /// This resource text is independent of the str_ProductName field. The two can name the
            /// product differently if only one of them is edited.
            /// </summary>
            internal static string UTIL_PRODUCT_NAME
            {
                get { return LocaleManager.GetString("UTIL_PRODUCT_NAME", MessageClass.str_SelectedLanguage); }
            }

            /// <summary>
            /// Application product version
            /// </summary>
            internal static string UTIL_PRODUCT_VERSION
            {
                // This is read from resources, separate from the str_ProductVersion field, and
                // nothing here compares the two.
                get { return LocaleManager.GetString("UTIL_PRODUCT_VERSION", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_SYSTOOL_BRAND
            {
                get { return LocaleManager.GetString("UTIL_SYSTOOL_BRAND", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_VERSION_TYPE
            {
                get { return LocaleManager.GetString("UTIL_SYSTOOL_BRAND", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_COMMENTS_ADDED_SUCCESSFULLY
            {
                get { return LocaleManager.GetString("UTIL_MSG_COMMENTS_ADDED_SUCCESSFULLY", MessageClass.str_SelectedLanguage); }
            }
            
            internal static string UTIL_MSG_EXPORT_COMPLETION
            {
                get { return LocaleManager.GetString("UTIL_MSG_EXPORT_COMPLETION", MessageClass.str_SelectedLanguage); }
            }

            //Freespace remaining on where eml/pst were exported
            internal static string UTIL_MSG_DRIVE_FULL_INFO
            {
                // The getter returns the resource text only. Any free-space figure has to be added
                // by the caller.
                get { return LocaleManager.GetString("UTIL_MSG_DRIVE_FULL_INFO", MessageClass.str_SelectedLanguage); }
            }

            //Case Saving
            internal static string UTIL_MSG_CASE_SAVED_FAILED
            {
                get { return LocaleManager.GetString("UTIL_MSG_CASE_SAVED_FAILED", MessageClass.str_SelectedLanguage); }
            }

            
            internal static string UTIL_MSG_SCAN_ERROR
            {
                get { return LocaleManager.GetString("UTIL_MSG_SCAN_ERROR", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_SCAN_ERROR_FOR_ADVANCE_SCAN
            {
                get { return LocaleManager.GetString("UTIL_MSG_SCAN_ERROR_FOR_ADVANCE_SCAN", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_CASE_ADDED_TO_EVIDENCELIST
            {
                get { return LocaleManager.GetString("UTIL_MSG_COMMENTS_ADDED_SUCCESSFULLY", MessageClass.str_SelectedLanguage); }
            }
            internal static string UTIL_MSG_NO_CASE_CREATED
            {
                get { return LocaleManager.GetString("UTIL_MSG_NO_CASE_CREATED", MessageClass.str_SelectedLanguage); }
            }
            internal static string UTIL_MSG_SELECT_ITEMS_TO_EXPORT
            {
                get { return LocaleManager.GetString("UTIL_MSG_SELECT_ITEMS_TO_EXPORT", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_ERROR_OPENING_FILE
            {
                get { return LocaleManager.GetString("UTIL_MSG_ERROR_OPENING_FILE", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_ASK_SAVE_CHANGE
            {
                get { return LocaleManager.GetString("UTIL_MSG_ASK_SAVE_CHANGE", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_INVALID_ID
            {
                get { return LocaleManager.GetString("UTIL_MSG_INVALID_ID", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_MAIL_SETTING_SUCCSSFULLY
            {
                get { return LocaleManager.GetString("UTIL_MSG_MAIL_SETTING_SUCCSSFULLY", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_MAIL_ENTER_SETTING
            {
                get { return LocaleManager.GetString("UTIL_MSG_MAIL_ENTER_SETTING", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_ERROR_NO_ITEMS_SELECTED
            {
                get { return LocaleManager.GetString("UTIL_MSG_ERROR_NO_ITEMS_SELECTED", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_ERROR_UPLOAD_FILE
            {
                get { return LocaleManager.GetString("UTIL_MSG_ERROR_UPLOAD_FILE", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_ERROR_EXPOTING_FILE_WHILE_SENDFORREVIEW_VIAMAIL
            {
                get { return LocaleManager.GetString("UTIL_MSG_ERROR_EXPOTING_FILE_WHILE_SENDFORREVIEW_VIAMAIL", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_ERROR_SENDING_MAIL
            {
                get { return LocaleManager.GetString("UTIL_MSG_ERROR_SENDING_MAIL", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_MAIL_SENT_SUCCESSFULLY
            {
                get { return LocaleManager.GetString("UTIL_MSG_MAIL_SENT_SUCCESSFULLY", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_ATTACHMENT_SIZE_EXCEEDS
            {
                get { return LocaleManager.GetString("UTIL_MSG_ATTACHMENT_SIZE_EXCEEDS", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_INVALID_EMAIL_ADDRESS
            {
                get { return LocaleManager.GetString("UTIL_MSG_INVALID_EMAIL_ADDRESS", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_MULTIPLE_EMAILS_SEPARATION
            {
                get { return LocaleManager.GetString("UTIL_MSG_MULTIPLE_EMAILS_SEPARATION", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_SELECT_EXPORT_TYPE
            {
                get { return LocaleManager.GetString("UTIL_MSG_SELECT_EXPORT_TYPE", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_SELECT_DESTINATION
            {
                get { return LocaleManager.GetString("UTIL_MSG_SELECT_DESTINATION", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_SELECT_DESTINATION_NOT_EXIST
            {
                get { return LocaleManager.GetString("UTIL_MSG_SELECT_DESTINATION_NOT_EXIST", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_ASK_TO_STOP_EXPORT
            {
                get { return LocaleManager.GetString("UTIL_MSG_ASK_TO_STOP_EXPORT", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_ASK_PASSWORD
            {
                get { return LocaleManager.GetString("UTIL_MSG_ASK_PASSWORD", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_ASK_SMTP_SERVER
            {
                get { return LocaleManager.GetString("UTIL_MSG_ASK_SMTP_SERVER", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_SENDER_MAIL_ADDRESS
            {
                get { return LocaleManager.GetString("UTIL_MSG_SENDER_MAIL_ADDRESS", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_UNABLE_ADD_CASE
            {
                get { return LocaleManager.GetString("UTIL_MSG_UNABLE_ADD_CASE", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_SELECT_CASE_TO_OPEN
            {
                get { return LocaleManager.GetString("UTIL_MSG_SELECT_CASE_TO_OPEN", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_SELECT_DESTINATION_EMAIL_ADDRESS
            {
                get { return LocaleManager.GetString("UTIL_MSG_SELECT_DESTINATION_EMAIL_ADDRESS", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_CONFIRM_CLOSE_SMART_REVIEW
            {
                get { return LocaleManager.GetString("UTIL_MSG_CONFIRM_CLOSE_SMART_REVIEW", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_ENTER_REVIEWER_EMAIL_ADDRESS
            {
                get { return LocaleManager.GetString("UTIL_MSG_ENTER_REVIEWER_EMAIL_ADDRESS", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_ENTER_HOST_NAME
            {
                get { return LocaleManager.GetString("UTIL_MSG_ENTER_HOST_NAME", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_ENTER_USER_NAME
            {
                get { return LocaleManager.GetString("UTIL_MSG_ENTER_USER_NAME", MessageClass.str_SelectedLanguage); }
            }
            
            internal static string UTIL_MSG_FILE_ALREADY_ADDED
            {
                get { return LocaleManager.GetString("UTIL_MSG_FILE_ALREADY_ADDED", MessageClass.str_SelectedLanguage); }
            }

            //10
            internal static string UTIL_MSG_WRONG_FILE_ADDED
            {
                get { return LocaleManager.GetString("UTIL_MSG_WRONG_FILE_ADDED", MessageClass.str_SelectedLanguage); }
            }

            //11
            internal static string UTIL_MSG_INVALID_DATE_FILTER
            {
                get { return LocaleManager.GetString("UTIL_MSG_INVALID_DATE_FILTER", MessageClass.str_SelectedLanguage); }
            }

            //13
            internal static string UTIL_MSG_WRONG_FILE_EXTENTION
            {
                get { return LocaleManager.GetString("UTIL_MSG_WRONG_FILE_EXTENTION", MessageClass.str_SelectedLanguage); }
            }

            //14
            internal static string UTIL_MSG_SCAN_FAILED
            {
                get { return LocaleManager.GetString("UTIL_MSG_SCAN_FAILED", MessageClass.str_SelectedLanguage); }
            }

            //15
            internal static string UTIL_MSG_PROCESS_GOING_ON
            {
                get { return LocaleManager.GetString("UTIL_MSG_PROCESS_GOING_ON", MessageClass.str_SelectedLanguage); }
            }

            //16
            internal static string UTIL_MSG_FONT_APPLIED_SUCCESSFULLY
            {
                get { return LocaleManager.GetString("UTIL_MSG_FONT_APPLIED_SUCCESSFULLY", MessageClass.str_SelectedLanguage); }
            }

            //17
            internal static string UTIL_MSG_LANGUAGE_APPLIED_SUCCESSFULLY
            {
                get { return LocaleManager.GetString("UTIL_MSG_LANGUAGE_APPLIED_SUCCESSFULLY", MessageClass.str_SelectedLanguage); }
            }

            //18
            internal static string UTIL_MSG_SELECT_ITEM_FOR_PRIVILEGE
            {
                get { return LocaleManager.GetString("UTIL_MSG_SELECT_ITEM_FOR_PRIVILEGE", MessageClass.str_SelectedLanguage); }
            }

            //19
            internal static string UTIL_MSG_INDEXING_RUNNING
            {
                get { return LocaleManager.GetString("UTIL_MSG_INDEXING_RUNNING", MessageClass.str_SelectedLanguage); }
            }

            //20
            internal static string UTIL_MSG_DUPLICATE_COUNT
            {
                // This getter inserts no number. Any count shown with this text has to be
                // formatted in by the caller; the same applies to UTIL_MSG_NEWLY_ADDED_COUNT
                // below.
                get { return LocaleManager.GetString("UTIL_MSG_DUPLICATE_COUNT", MessageClass.str_SelectedLanguage); }
            }

            //21
            internal static string UTIL_MSG_NEWLY_ADDED_COUNT
            {
                get { return LocaleManager.GetString("UTIL_MSG_NEWLY_ADDED_COUNT", MessageClass.str_SelectedLanguage); }
            }

            //23
            internal static string UTIL_MSG_EMPTY_EVIDENCE_LIST
            {
                get { return LocaleManager.GetString("UTIL_MSG_EMPTY_EVIDENCE_LIST", MessageClass.str_SelectedLanguage); }
            }

            //24
            internal static string UTIL_MSG_SCANING_GOING_ON
            {
                get { return LocaleManager.GetString("UTIL_MSG_SCANING_GOING_ON", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_INDEXING_RUNNING_AND_SAVE_CLICKED
            {
                // This key is distinct from UTIL_CANT_SAVE_CASE_INDEXING_IN_PROGRESS further down.
                // Both texts must be present in each language's resources.
                get { return LocaleManager.GetString("UTIL_MSG_INDEXING_RUNNING_AND_SAVE_CLICKED", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_INVALID_CHARS_IN_CASE_NAME
            {
                get { return LocaleManager.GetString("UTIL_MSG_INVALID_CHARS_IN_CASE_NAME", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_LICENSE_REGISTERED_SUCCESSFULLY
            {
                get { return LocaleManager.GetString("UTIL_MSG_LICENSE_REGISTERED_SUCCESSFULLY", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_SELECT_ITEMS_TO_DELETE
            {
                get { return LocaleManager.GetString("UTIL_MSG_SELECT_ITEMS_TO_DELETE", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_SELECT_LICENSE_FILE
            {
                get { return LocaleManager.GetString("UTIL_MSG_SELECT_LICENSE_FILE", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_WILL_GET_LICENSE_AFTER_VERIFICATION
            {
                get { return LocaleManager.GetString("UTIL_MSG_WILL_GET_LICENSE_AFTER_VERIFICATION", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_UNABLE_TO_SEND_DEMO_LICENSE_FILE
            {
                get { return LocaleManager.GetString("UTIL_MSG_UNABLE_TO_SEND_DEMO_LICENSE_FILE", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_ENTER_ALL_DETAILS
            {
                get { return LocaleManager.GetString("UTIL_MSG_ENTER_ALL_DETAILS", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_CANCEL_CURRENT_ACTIVITY
            {
                get { return LocaleManager.GetString("UTIL_MSG_CANCEL_CURRENT_ACTIVITY", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_EXPORT_CLICKED_WHILE_SCANNING
            {
                get { return LocaleManager.GetString("UTIL_MSG_EXPORT_CLICKED_WHILE_SCANNING", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_DELETE_SELECTED_ITEMS
            {
                get { return LocaleManager.GetString("UTIL_MSG_DELETE_SELECTED_ITEMS", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_DELETE_CURRENT_ITEM
            {
                get { return LocaleManager.GetString("UTIL_MSG_DELETE_CURRENT_ITEM", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_CLOSE_APP_SCANNING_IN_PROGRESS
            {
                get { return LocaleManager.GetString("UTIL_MSG_CLOSE_APP_SCANNING_IN_PROGRESS", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_CLOSE_APP_INDEXING_IN_PROGRESS
            {
                get { return LocaleManager.GetString("UTIL_MSG_CLOSE_APP_INDEXING_IN_PROGRESS", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_CLOSE_APP_SCAN_INDEXING_PROGRESS
            {
                // The scanning, indexing and combined close-app messages use three separate keys.
                // The caller chooses among them; nothing here picks one from the current state.
                get { return LocaleManager.GetString("UTIL_MSG_CLOSE_APP_SCAN_INDEXING_PROGRESS", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_CSV_EXPORTED_SUCCESSFULLY
            {
                get { return LocaleManager.GetString("UTIL_MSG_CSV_EXPORTED_SUCCESSFULLY", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_FILE
            {
                get { return LocaleManager.GetString("UTIL_MSG_FILE", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_PLEASE_ADD_COMMENTS
            {
                get { return LocaleManager.GetString("UTIL_MSG_PLEASE_ADD_COMMENTS", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_SCANNING_OF_FILE
            {
                get { return LocaleManager.GetString("UTIL_MSG_SCANNING_OF_FILE", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_ABORTED_BY_USER
            {
                get { return LocaleManager.GetString("UTIL_MSG_ABORTED_BY_USER", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_CLOSE_CASE
            {
                get { return LocaleManager.GetString("UTIL_MSG_CLOSE_CASE", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_PLEASE_CLOSE_EXISTING_CASE
            {
                get { return LocaleManager.GetString("UTIL_PLEASE_CLOSE_EXISTING_CASE", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_NO_SUPPORTED_FILES_PRESENT
            {
                get { return LocaleManager.GetString("UTIL_NO_SUPPORTED_FILES_PRESENT", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_FILE_NOT_SUPPORTED
            {
                get { return LocaleManager.GetString("UTIL_FILE_NOT_SUPPORTED", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_NO_FILE_PRESENT
            {
                get { return LocaleManager.GetString("UTIL_NO_FILE_PRESENT", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_NEW_CASE_DEMO_LIMITATION
            {
                get { return LocaleManager.GetString("UTIL_MSG_NEW_CASE_DEMO_LIMITATION", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_SELECT_FILE_TYPE
            {
                get { return LocaleManager.GetString("UTIL_SELECT_FILE_TYPE", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_WRONG_FILE_TYPE_SELECTED
            {
                get { return LocaleManager.GetString("UTIL_MSG_WRONG_FILE_TYPE_SELECTED", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_EXPORT_DEMO_LIMITATION
            {
                get { return LocaleManager.GetString("UTIL_MSG_EXPORT_DEMO_LIMITATION", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_ITEMS
            {
                get { return LocaleManager.GetString("UTIL_MSG_ITEMS", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_DEMO_LIMITATION_ONLY
            {
                get { return LocaleManager.GetString("UTIL_MSG_DEMO_LIMITATION_ONLY", MessageClass.str_SelectedLanguage); }
            }

            #region Demo Version Limitation

            /// <summary>
            /// None of the demo limitation texts reads DemoVersionLimitations. A number written
            /// into the resource text would not follow a change to TotalFileCount,
            /// EachFileTypeCount, FileSize, CaseLimit or ExportLimit.
            /// </summary>
            internal static string UTIL_MSG_DEMO_LIMITATION
            {
                get { return LocaleManager.GetString("UTIL_MSG_DEMO_LIMITATION", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_DEMO_LIMITATION_TOTAL_FILE_COUNT
            {
                get { return LocaleManager.GetString("UTIL_MSG_DEMO_LIMITATION_TOTAL_FILE_COUNT", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_DEMO_LIMITATION_EACH_TYPE
            {
                get { return LocaleManager.GetString("UTIL_MSG_DEMO_LIMITATION_EACH_TYPE", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_DEMO_LIMITATION_FILE_SIZE
            {
                get { return LocaleManager.GetString("UTIL_MSG_DEMO_LIMITATION_FILE_SIZE", MessageClass.str_SelectedLanguage); }
            }

            #endregion

            internal static string UTIL_CANT_SAVE_CASE
            {
                get { return LocaleManager.GetString("UTIL_CANT_SAVE_CASE", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_CANT_SAVE_CASE_INDEXING_IN_PROGRESS
            {
                get { return LocaleManager.GetString("UTIL_CANT_SAVE_CASE_INDEXING_IN_PROGRESS", MessageClass.str_SelectedLanguage); }
            }


            //1.5
            internal static string UTIL_SELECT_CONVERSATION_VIEW_FOLDER
            {
                // Like every getter in this class, this reads LocaleManager and
                // str_SelectedLanguage on each access and keeps no cached copy.
                get { return LocaleManager.GetString("UTIL_SELECT_CONVERSATION_VIEW_FOLDER", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_CAN_SWITCH_CONVERSATION_VIEW_MAILS_POPULATED
            {
                get { return LocaleManager.GetString("UTIL_CAN_SWITCH_CONVERSATION_VIEW_MAILS_POPULATED", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_FOLDER_ARE_POPULATED
            {
                get { return LocaleManager.GetString("UTIL_FOLDER_ARE_POPULATED", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_UNABLE_TO_VIEW_SCANNING_FAILED
            {
                get { return LocaleManager.GetString("UTIL_MSG_UNABLE_TO_VIEW_SCANNING_FAILED", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_DEFAULT_PDF_SETTINGS
            {
                get { return LocaleManager.GetString("UTIL_MSG_DEFAULT_PDF_SETTINGS", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_UTIL_MSG_CONCORDANCE_INSTRUCTIONS
            {
                get { return LocaleManager.GetString("UTIL_MSG_UTIL_MSG_CONCORDANCE_INSTRUCTIONS", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_NO_CASE_OPEN
            {
                get { return LocaleManager.GetString("UTIL_MSG_NO_CASE_OPEN", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_EXPORT_COMPLETED
            {
                get { return LocaleManager.GetString("UTIL_MSG_EXPORT_COMPLETED", MessageClass.str_SelectedLanguage); }
            }

            internal static string SEARCHUSERCONTROL_LBL_SEARCH_CONTROL_CAPTION
            {
                get { return LocaleManager.GetString("SEARCHUSERCONTROL_LBL_SEARCH_CONTROL_CAPTION", MessageClass.str_SelectedLanguage); }
            }

            internal static string SEARCHUSERCONTROL_LBL_KEYWORDSEARCH_CONTROL_CAPTION
            {
                get { return LocaleManager.GetString("SEARCHUSERCONTROL_LBL_KEYWORDSEARCH_CONTROL_CAPTION", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_ENTER_TITLE_FOR_REVIEW
            {
                get { return LocaleManager.GetString("UTIL_MSG_ENTER_TITLE_FOR_REVIEW", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_INVALID_REVIEW_DATE_RANGE
            {
                get { return LocaleManager.GetString("UTIL_MSG_INVALID_REVIEW_DATE_RANGE", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_NO_REVIEWER
            {
                get { return LocaleManager.GetString("UTIL_MSG_NO_REVIEWER", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_NO_MAILS_FOR_REVIEW
            {
                get { return LocaleManager.GetString("UTIL_MSG_NO_MAILS_FOR_REVIEW", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_SELECT_REVIEWER
            {
                get { return LocaleManager.GetString("UTIL_MSG_SELECT_REVIEWER", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_SEND_FOR_SMART_REVIEW_ERROR
            {
                get { return LocaleManager.GetString("UTIL_MSG_SEND_FOR_SMART_REVIEW_ERROR", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_SEND_FOR_SMART_REVIEW_SUCCEED
            {
                get { return LocaleManager.GetString("UTIL_MSG_SEND_FOR_SMART_REVIEW_SUCCEED", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_SPECIFY_COMMENT
            {
                get { return LocaleManager.GetString("UTIL_MSG_SPECIFY_COMMENT", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_ADD_COMMENT_ERROR
            {
                get { return LocaleManager.GetString("UTIL_MSG_ADD_COMMENT_ERROR", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_ADD_COMMENT_SUCCESSFUL
            {
                get { return LocaleManager.GetString("UTIL_MSG_ADD_COMMENT_SUCCESSFUL", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_PLEASE_SELECT_MAIL_FOR_PREVIEW
            {
                get { return LocaleManager.GetString("UTIL_MSG_PLEASE_SELECT_MAIL_FOR_PREVIEW", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_PRINT_COMPLETED
            {
                get { return LocaleManager.GetString("UTIL_MSG_PRINT_COMPLETED", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_CASE_DELETED_SUCCESSFULLY
            {
                get { return LocaleManager.GetString("UTIL_MSG_CASE_DELETED_SUCCESSFULLY", MessageClass.str_SelectedLanguage); }
            }
            internal static string UTIL_MSG_CASE_DELETION_FAILED
            {
                get { return LocaleManager.GetString("UTIL_MSG_CASE_DELETION_FAILED", MessageClass.str_SelectedLanguage); }
            }
            internal static string UTIL_MSG_PATH_NOT_EXISTS
            {
                get { return LocaleManager.GetString("UTIL_MSG_PATH_NOT_EXISTS", MessageClass.str_SelectedLanguage); }
            }

            internal static string UTIL_MSG_CASE_NOT_EXISTS
            {
                get { return LocaleManager.GetString("UTIL_MSG_CASE_NOT_EXISTS", MessageClass.str_SelectedLanguage); }
            }
            internal static string UTIL_MSG_SELECT_EXPORT_CASE_LOCATION
            {
                get { return LocaleManager.GetString("UTIL_MSG_SELECT_EXPORT_CASE_LOCATION", MessageClass.str_SelectedLanguage); }
            }
            internal static string UTIL_MSG_SELECT_IMPORT_CASE_SELECT_CASE_LOCATION
            {
                get { return LocaleManager.GetString("UTIL_MSG_SELECT_IMPORT_CASE_SELECT_CASE_LOCATION", MessageClass.str_SelectedLanguage); }
            }
            internal static string UTIL_MSG_SELECT_IMPORT_CASE_SELECT_IMPORT_CASE_TO_LOCATION
            {
                get { return LocaleManager.GetString("UTIL_MSG_SELECT_IMPORT_CASE_SELECT_IMPORT_CASE_TO_LOCATION", MessageClass.str_SelectedLanguage); }
            }
            internal static string UTIL_MSG_NAVIGATION_CASE_DIRECTORY_DISCONNECTED_MODE
            {
                get { return LocaleManager.GetString("UTIL_MSG_NAVIGATION_CASE_DIRECTORY_DISCONNECTED_MODE", MessageClass.str_SelectedLanguage); }
            }
            internal static string UTIL_MSG_EXPORT_CASE_NOT_IN_CONNECTED_MODE
            {
                get { return LocaleManager.GetString("UTIL_MSG_EXPORT_CASE_NOT_IN_CONNECTED_MODE", MessageClass.str_SelectedLanguage); }
            }
            internal static string UTI_MSG_STOP_BOOKMARK_CONFIRMATION
            {
                get { return LocaleManager.GetString("UTI_MSG_STOP_BOOKMARK_CONFIRMATION", MessageClass.str_SelectedLanguage); }
            }
            internal static string UTI_MSG_STOP_DELETE_CONFIRMATION
            {
                get { return LocaleManager.GetString("UTI_MSG_STOP_DELETE_CONFIRMATION", MessageClass.str_SelectedLanguage); }
            }
            internal static string UTIL_MSG_REMOVE_FILE_CONFIRMATION
            {
                get { return LocaleManager.GetString("UTIL_MSG_REMOVE_FILE_CONFIRMATION", MessageClass.str_SelectedLanguage); }
            }
            internal static string UTIL_MSG_STOPSCANNING_CONFIRMATION
            {
                get { return LocaleManager.GetString("UTIL_MSG_STOPSCANNING_CONFIRMATION", MessageClass.str_SelectedLanguage); }
            }
            internal static string UTIL_MSG_RESTARTSCANNING_CONFIRMATION
            {
                get { return LocaleManager.GetString("UTIL_MSG_RESTARTSCANNING_CONFIRMATION", MessageClass.str_SelectedLanguage); }
            }
            internal static string UTIL_MSG_SELECT_MAIL_TO_REMOVE
            {
                get { return LocaleManager.GetString("UTIL_MSG_SELECT_MAIL_TO_REMOVE", MessageClass.str_SelectedLanguage); }
            }
            internal static string UTIL_MSG_CASE_WILL_RELOAD
            {
                get { return LocaleManager.GetString("UTIL_MSG_CASE_WILL_RELOAD", MessageClass.str_SelectedLanguage); }
            }
            internal static string UTIL_MSG_CANCEL_IMPORT_CASE
            {
                get { return LocaleManager.GetString("UTIL_MSG_CANCEL_IMPORT_CASE", MessageClass.str_SelectedLanguage); }
            }
            internal static string UTIL_MSG_DISCONNECT_ALERT
            {
                get { return LocaleManager.GetString("UTIL_MSG_DISCONNECT_ALERT", MessageClass.str_SelectedLanguage); }
            }
            internal static string UTIL_MSG_DISCONNECT_WARNING
            {
                get { return LocaleManager.GetString("UTIL_MSG_DISCONNECT_WARNING", MessageClass.str_SelectedLanguage); }
            }
            internal static string UTIL_MSG_CASE_IMPORTED_SUCCESSFULLY
            {
                get { return LocaleManager.GetString("UTIL_MSG_CASE_IMPORTED_SUCCESSFULLY", MessageClass.str_SelectedLanguage); }
            }
            internal static string UTIL_MSG_CASE_IMPORT_FAILED
            {
                get { return LocaleManager.GetString("UTIL_MSG_CASE_IMPORT_FAILED", MessageClass.str_SelectedLanguage); }
            }
            internal static string UTIL_MSG_DELETE_CASE_CONFIRMATION
            {
                get { return LocaleManager.GetString("UTIL_MSG_DELETE_CASE_CONFIRMATION", MessageClass.str_SelectedLanguage); }
            }
            internal static string UTIL_MSG_CASE_EXPORTED
            {
                get { return LocaleManager.GetString("UTIL_MSG_CASE_EXPORTED", MessageClass.str_SelectedLanguage); }
            }
            internal static string UTIL_MSG_CASE_EXPORTED_FAILED
            {
                get { return LocaleManager.GetString("UTIL_MSG_CASE_EXPORTED_FAILED", MessageClass.str_SelectedLanguage); }
            }
            internal static string CONTEXT_MENUITEM_RECURSIVE_LISTING_MAILS
            {
                // This returns the localized text for the menu item.
                // MessageClass.ShowRecursiveListingOfMails holds the fixed English text, and the
                // two agree only when the resource text is identical to it.
                get { return LocaleManager.GetString("CONTEXT_MENUITEM_RECURSIVE_LISTING_MAILS", MessageClass.str_SelectedLanguage); }
            }
            internal static string UTL_MSG_SCANNING_IN_PROGRESS
            {
                // The UTL_ prefix makes this a separate key from UTIL_MSG_SCANNING_IN_PROGRESS.
                // Each has its own resource entry and can carry different text.
                get { return LocaleManager.GetString("UTL_MSG_SCANNING_IN_PROGRESS", MessageClass.str_SelectedLanguage); }
            }
        }
        #endregion
    }
}
