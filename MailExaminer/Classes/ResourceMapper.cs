/*
 * Defines a flat set of string constants grouped by #region blocks named after forms, controls and
 * menus, so that other code can refer to each string by name instead of repeating the literal. The
 * class has no methods and no fields that hold state. Every member is a const string, so the
 * compiler copies each value into every place that references it, and nothing here runs or changes
 * at run time. In almost every case the value spells the constant's own identifier. The five
 * exceptions are marked where they occur, and three of them give one string to two constants.
 */
using System;
using System.IO;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using MailXaminerCommonUtility;

namespace MailExaminer.Classes
{
    /// <summary>
    /// There is no access modifier at namespace level, so the class is internal. Its public members
    /// can therefore be reached only from within the same assembly. No member needs an instance: a
    /// const is implicitly static and is read as ResourceMapper.NAME. Adding a member means adding
    /// a const string whose identifier is unique in the class, because C# rejects a duplicate
    /// member name in any region.
    /// </summary>
    class ResourceMapper
    {
        #region ResourceMapper
        /// <summary>
        /// These five constants are internal, not public, and come before the nested regions. Since
        /// the enclosing class is already internal, both modifiers give the same reach. Unlike most
        /// constants below, their names have no form or control prefix. Each value equals its
        /// identifier.
        /// </summary>
        internal const string FILE_NAME = "FILE_NAME";
        internal const string EXPORT_STATUS = "EXPORT_STATUS";
        internal const string SUBJECT = "SUBJECT";
        internal const string SRC_FILE_NAME = "SRC_FILE_NAME";
        internal const string ORIGINAL_FILE_LOCATION = "ORIGINAL_FILE_LOCATION";

        #region Common Strings
        /// <summary>
        /// This group of COMMON_ prefixed constants is not tied to one form by its prefix. Each
        /// value equals its identifier except COMMON_ACTION_UPLOAD, whose value differs from its
        /// name.
        /// </summary>
        public const string COMMON_ACTION_SAVECASE = "COMMON_ACTION_SAVECASE";
        public const string COMMON_ACTION_ADDCASE = "COMMON_ACTION_ADDCASE";
        public const string COMMON_ACTION_CANCEL = "COMMON_ACTION_CANCEL";
        public const string COMMON_ACTION_OPEN = "COMMON_ACTION_OPEN";
        public const string COMMON_ACTION_BROWSE = "COMMON_ACTION_BROWSE";
        public const string COMMON_ACTION_OK = "COMMON_ACTION_OK";
        public const string COMMON_ACTION_STOP = "COMMON_ACTION_STOP";
        public const string COMMON_ACTION_IMPORT = "COMMON_ACTION_IMPORT";
        /// <summary>
        /// The identifier says ACTION but the value is "COMMON_BUTTON_UPLOAD". Code that uses this
        /// constant gets the BUTTON spelling automatically. Code that writes the literal by hand
        /// must use the BUTTON spelling to produce an equal string. Renaming the identifier leaves
        /// the value unchanged.
        /// </summary>
        public const string COMMON_ACTION_UPLOAD = "COMMON_BUTTON_UPLOAD";
        public const string COMMON_ACTION_SEND = "COMMON_ACTION_SEND";
        public const string COMMON_ACTION_ADDCRITERIA = "COMMON_ACTION_ADDCRITERIA";
        /// <summary>
        /// COMMON_ACTION_REMOVEDUPLICATE and COMMON_ACTION_ADDDUPLICATE are separate literals whose
        /// values differ only in their verb, so comparing one with the other is always false.
        /// </summary>
        public const string COMMON_ACTION_REMOVEDUPLICATE = "COMMON_ACTION_REMOVEDUPLICATE";
        public const string COMMON_ACTION_ADDDUPLICATE = "COMMON_ACTION_ADDDUPLICATE";
        public const string COMMON_ACTION_SORTBY = "COMMON_ACTION_SORTBY";
        #endregion
        #region ExportReportFormHeader
        /// <summary>
        /// COMMON_ACTION_CLOSE and COMMON_ACTION_ACTIVATE are placed under the export report header
        /// region even though they carry the COMMON prefix. A region groups source lines only and
        /// creates no scope, so these are referenced exactly like the COMMON constants above.
        /// </summary>
        public const string COMMON_ACTION_CLOSE = "COMMON_ACTION_CLOSE";
        public const string COMMON_ACTION_ACTIVATE = "COMMON_ACTION_ACTIVATE";
        /// <summary>
        /// Each EXPORTREPORT constant in this region has a value equal to its identifier, spelling
        /// included. The same holds for EXPORT_STOP_EXPORT_MESSAGE, which ends the region with a
        /// different prefix.
        /// </summary>
        public const string EXPORTREPORT_CAPTION_FORMHEADER = "EXPORTREPORT_CAPTION_FORMHEADER";
        public const string EXPORTREPORT_LABEL_FAILDCOUNT = "EXPORTREPORT_LABEL_FAILDCOUNT";
        public const string EXPORTREPORT_LABEL_SUCCESSCOUNT = "EXPORTREPORT_LABEL_SUCCESSCOUNT";
        public const string EXPORTREPORT_LABEL_TOTALITEM = "EXPORTREPORT_LABEL_TOTALITEM";
        public const string EXPORTREPORT_LABEL_ITEM = "EXPORTREPORT_LABEL_ITEM";
        public const string EXPORT_STOP_EXPORT_MESSAGE = "EXPORT_STOP_EXPORT_MESSAGE"; 
        #endregion
        #region ExportReportForm
		/// <summary>
		/// These two tab page strings differ only in CHANGED versus ORIGINAL in their values, so
		/// any comparison between them is false.
		/// </summary>
		public const string EXPORTREPORT_TAB_EXPORT_TO_CHANGED_LOCATION = "EXPORTREPORT_TAB_EXPORT_TO_CHANGED_LOCATION";
		public const string EXPORTREPORT_TAB_EXPORT_TO_ORIGINAL_LOCATION = "EXPORTREPORT_TAB_EXPORT_TO_ORIGINAL_LOCATION";
      
        /// <summary>
        /// EXPORTREPORT_REPORT, EXPORTREPORT_REPORT1 and EXPORTREPORT_REPORT2 are three independent
        /// literals. The numbered ones are not built from the plain one, so changing one value
        /// leaves the other two as they are.
        /// </summary>
        public const string EXPORTREPORT_REPORT1 = "EXPORTREPORT_REPORT1";
        public const string EXPORTREPORT_REPORT2 = "EXPORTREPORT_REPORT2";
        public const string EXPORTREPORT_REPORT = "EXPORTREPORT_REPORT";
         #endregion
        #region PrivilegeedOutlookViewFormHeader

        #region PrivilegedMailsUserControl
        /// <summary>
        /// The region opened just above, PrivilegeedOutlookViewFormHeader, is closed only after the
        /// first ExportOptionsForm region. It therefore encloses the four regions that follow. This
        /// nesting affects editor folding only. In this region COMMON_TABPAGE_NORMALVIEW and
        /// COMMON_TABPAGE_NORMALMAILVIEW are distinct strings, and each value equals its
        /// identifier.
        /// </summary>
        public const string COMMON_TABPAGE_NORMALVIEW = "COMMON_TABPAGE_NORMALVIEW";
        public const string COMMON_TABPAGE_NORMALMAILVIEW = "COMMON_TABPAGE_NORMALMAILVIEW";
        public const string COMMON_TABPAGE_HEXVIEW = "COMMON_TABPAGE_HEXVIEW";
        public const string COMMON_TABPAGE_PROPERTIESVIEW = "COMMON_TABPAGE_PROPERTIESVIEW";
        public const string COMMON_TABPAGE_MESSAGEHEADERVIEW = "COMMON_TABPAGE_MESSAGEHEADERVIEW";
        public const string COMMON_TABPAGE_MIMEVIEW = "COMMON_TABPAGE_MIMEVIEW";
        public const string COMMON_TABPAGE_HTMLVIEW = "COMMON_TABPAGE_HTMLVIEW";
        public const string COMMON_TABPAGE_RTFVIEW = "COMMON_TABPAGE_RTFVIEW";


        #endregion
        #region PrivilegedAttachmentUserControl
        /// <summary>
        /// The only constant in this region. Its value is distinct from
        /// COMMON_TABPAGE_ATTACHMENTSPROP and COMMON_TABPAGE_ATTACHMENT below, although all three
        /// names start the same way.
        /// </summary>
        public const string COMMON_TABPAGE_ATTACHMENTSVIEW = "COMMON_TABPAGE_ATTACHMENTSVIEW";

        #endregion
        #region PrivilegedSearchUserControl
        /// <summary>
        /// COMMON_TABPAGE_MAIL and COMMON_TABPAGE_ATTACHMENT are shorter strings than
        /// COMMON_TABPAGE_MAILPROP and COMMON_TABPAGE_ATTACHMENTSPROP, not equal to them. An exact
        /// comparison never treats them as interchangeable.
        /// </summary>
        public const string COMMON_TABPAGE_COMMENTVIEW = "COMMON_TABPAGE_COMMENTVIEW";
        public const string COMMON_TABPAGE_ATTACHMENTSPROP = "COMMON_TABPAGE_ATTACHMENTSPROP";
        public const string COMMON_TABPAGE_MAILPROP = "COMMON_TABPAGE_MAILPROP";
        public const string COMMON_TABPAGE_MAIL = "COMMON_TABPAGE_MAIL";
        public const string COMMON_TABPAGE_ATTACHMENT = "COMMON_TABPAGE_ATTACHMENT";
        #endregion
        #region ExportOptionsForm
        /// <summary>
        /// This is the first of two regions named ExportOptionsForm. Repeating a region name is
        /// allowed because region names are not identifiers. The constants here have no
        /// EXPORTOPTIONS prefix, and GROUPBOX_KEYWORD has no form prefix at all.
        /// </summary>
        public const string COMMON_ACTION_EXPORTCSV = "COMMON_ACTION_EXPORTCSV";
        public const string GROUPBOX_KEYWORD = "GROUPBOX_KEYWORD";
        #endregion
        #endregion
        #region NewCaseForm
        /// <summary>
        /// Each NEWCASEFORM constant has a value equal to its identifier. The region also holds
        /// NOTE_PLEASE_SELECT_LOCATION, which lacks the NEWCASEFORM prefix, so a search by prefix
        /// does not find it.
        /// </summary>
        public const string NEWCASEFORM_CAPTION_FORMHEADER = "NEWCASEFORM_CAPTION_FORMHEADER";
        public const string NEWCASEFORM_LABEL_TITLE = "NEWCASEFORM_LABEL_TITLE";
        public const string NEWCASEFORM_LABEL_DESCRIPTION = "NEWCASEFORM_LABEL_DESCRIPTION";
        public const string NEWCASEFORM_LABEL_INVESTIGATOR = "NEWCASEFORM_LABEL_INVESTIGATOR";
        public const string NEWCASEFORM_LABEL_AGENCY = "NEWCASEFORM_LABEL_AGENCY";
        public const string NEWCASEFORM_LABEL_PHONE = "NEWCASEFORM_LABEL_PHONE";
        public const string NEWCASEFORM_LABEL_FAX = "NEWCASEFORM_LABEL_FAX";
        public const string NEWCASEFORM_LABEL_EMAIL = "NEWCASEFORM_LABEL_EMAIL";
        public const string NEWCASEFORM_LABEL_CSV_FILE = "NEWCASEFORM_LABEL_CSV_FILE";
        public const string NEWCASEFORM_LABEL_KEYWORD = "NEWCASEFORM_LABEL_KEYWORD";
        public const string NEWCASEFORM_LABEL_KEYWORD_NOTE = "NEWCASEFORM_LABEL_KEYWORD_NOTE";
        public const string NEWCASEFORM_LABEL_COLLECTION_DIR = "NEWCASEFORM_LABEL_COLLECTION_DIR";
        public const string NOTE_PLEASE_SELECT_LOCATION = "NOTE_PLEASE_SELECT_LOCATION";
        #endregion

        #region RecentCaseForm
        /// <summary>
        /// This region holds a single constant, and its value equals its identifier.
        /// </summary>
        public const string RECENTCASESFORM_CAPTION_FORMHEADER = "RECENTCASESFORM_CAPTION_FORMHEADER";
        #endregion


        #region Libraries\AddFileForm.cs
        /// <summary>
        /// This region covers everything down to the matching endregion. That includes the radio
        /// button, message, button, tab page and IMAP groups, the ADDFOLDERFORM constants and the
        /// FIND tab constants. Each value in the region equals its own identifier.
        /// </summary>
        public const string ADDFILEFORM_CAPTION_FORMHEADER = "ADDFILEFORM_CAPTION_FORMHEADER";
        public const string ADDFILEFORM_CAPTION_BULK_HEADER = "ADDFILEFORM_CAPTION_BULK_HEADER";
        public const string ADDFILEFORM_LABEL_SELECTFILE = "ADDFILEFORM_LABEL_SELECTFILE";
        public const string ADDFILEFORM_LABEL_SCANMODE = "ADDFILEFORM_LABEL_SCANMODE";
        public const string ADDFILEFORM_LABEL_DUP_NOTE = "ADDFILEFORM_LABEL_DUP_NOTE";
        //Radion Button
        public const string ADDFILEFORM_RADIOBUTTTON_QUICK = "ADDFILEFORM_RADIOBUTTTON_QUICK";
        public const string ADDFILEFORM_RADIOBUTTTON_ADVANCE = "ADDFILEFORM_RADIOBUTTTON_ADVANCE";
        //EDBMessage
        public const string ADDFILEFORM_LABEL_EDBMESSAGE = "ADDFILEFORM_LABEL_EDBMESSAGE";
        public const string ADDFILEFORM_LABEL_QUICK_MODE_DESCRIPTION = "ADDFILEFORM_LABEL_QUICK_MODE_DESCRIPTION";
        public const string ADDFILEFORM_LABEL_ADVANCE_MODE_DESCRIPTION = "ADDFILEFORM_LABEL_ADVANCE_MODE_DESCRIPTION";
        //Buttons
        public const string ADDFILEFORM_BUTTON_ADDFILE = "ADDFILEFORM_BUTTON_ADDFILE";
        public const string ADDFILEFORM_BUTTON_ADDFOLDER = "ADDFILEFORM_BUTTON_ADDFOLDER";
        public const string ADDFILEFORM_BUTTON_REMOVE = "ADDFILEFORM_BUTTON_REMOVE";
        //Tab Page
        public const string ADDFILEFORM_TABPAGE_BULK = "ADDFILEFORM_TABPAGE_BULK";
        public const string ADDFILEFORM_TABPAGE_SINGLE = "ADDFILEFORM_TABPAGE_SINGLE";
        //IMAP
        public const string ADDFILEFORM_LABLE_USERNAME = "ADDFILEFORM_LABLE_USERNAME";
        public const string ADDFILEFORM_LABLE_PASSWORD = "ADDFILEFORM_LABLE_PASSWORD";
        public const string ADDFILEFORM_LABLE_HOST_NAME = "ADDFILEFORM_LABLE_HOST_NAME";
        public const string ADDFILEFORM_LABLE_PORT_NUMBER = "ADDFILEFORM_LABLE_PORT_NUMBER";
        public const string ADDFILEFORM_LABLE_DATE_FILTER = "ADDFILEFORM_LABLE_DATE_FILTER";
        public const string ADDFILEFORM_LABLE_THROTTLING = "ADDFILEFORM_LABLE_THROTTLING";
        /// <summary>
        /// DATE_FROM and DATE_TO are separate from DATE_FILTER at 130. All three values are
        /// independent strings.
        /// </summary>
        public const string ADDFILEFORM_LABLE_DATE_FROM = "ADDFILEFORM_LABLE_DATE_FROM";
        public const string ADDFILEFORM_LABLE_DATE_TO = "ADDFILEFORM_LABLE_DATE_TO";
        public const string ADDFILEFORM_LABLE_BPS = "ADDFILEFORM_LABLE_BPS";
        public const string ADDFILEFORM_LABLE_PERCENT = "ADDFILEFORM_LABLE_PERCENT";
        public const string ADDFILEFORM_KBPS_TOOLTIP_TXT = "ADDFILEFORM_KBPS_TOOLTIP_TXT";
		/// <summary>
		/// The ADDFOLDERFORM constants are placed inside the AddFileForm region. Region placement
		/// does not restrict their use, and their values equal their identifiers.
		/// </summary>
		public const string ADDFOLDERFORM_CAPTION_FORMHEADER = "ADDFOLDERFORM_CAPTION_FORMHEADER";
		public const string ADDFOLDERFORM_SCAN_MODE = "ADDFOLDERFORM_SCAN_MODE";
		public const string ADDFOLDERFORM_SUPPORT_FILE = "ADDFOLDERFORM_SUPPORT_FILE";
		public const string ADDFOLDERFORM_SELECT_FOLDER = "ADDFOLDERFORM_SELECT_FOLDER";
        /// <summary>
        /// Every FIND constant extends the ADDFILEFORM_TABPAGE_FIND prefix. The plain
        /// ADDFILEFORM_TABPAGE_FIND value is a prefix of the others, but each is still its own
        /// literal.
        /// </summary>
        public const string ADDFILEFORM_TABPAGE_FIND = "ADDFILEFORM_TABPAGE_FIND";
        public const string ADDFILEFORM_TABPAGE_FIND_CONFIRM_STOP_SEARCH = "ADDFILEFORM_TABPAGE_FIND_CONFIRM_STOP_SEARCH";
        public const string ADDFILEFORM_TABPAGE_FIND_FILENAME = "ADDFILEFORM_TABPAGE_FIND_FILENAME";
        public const string ADDFILEFORM_TABPAGE_FIND_FILEPATH = "ADDFILEFORM_TABPAGE_FIND_FILEPATH";
        public const string ADDFILEFORM_TABPAGE_FIND_FILESIZE = "ADDFILEFORM_TABPAGE_FIND_FILESIZE";
        public const string ADDFILEFORM_TABPAGE_FIND_FILETYPE = "ADDFILEFORM_TABPAGE_FIND_FILETYPE";
        /// <summary>
        /// NO_TYPE_SELECTED and NO_DRIVE_SELECTED, at 151, are separate strings even though they
        /// differ only in one word.
        /// </summary>
        public const string ADDFILEFORM_TABPAGE_FIND_NO_TYPE_SELECTED = "ADDFILEFORM_TABPAGE_FIND_NO_TYPE_SELECTED";
        public const string ADDFILEFORM_TABPAGE_FIND_SEARCH = "ADDFILEFORM_TABPAGE_FIND_SEARCH";
        public const string ADDFILEFORM_TABPAGE_FIND_SELECT_TYPES = "ADDFILEFORM_TABPAGE_FIND_SELECT_TYPES";
        public const string ADDFILEFORM_TABPAGE_FIND_STOP = "ADDFILEFORM_TABPAGE_FIND_STOP";
        public const string ADDFILEFORM_TABPAGE_FIND_NO_DRIVE_SELECTED = "ADDFILEFORM_TABPAGE_FIND_NO_DRIVE_SELECTED";

        #endregion Libraries\AddFileForm.cs

        #region ExportOptionsForm
        /// <summary>
        /// In this second ExportOptionsForm region every constant carries the EXPORTOPTIONS prefix,
        /// unlike the first region of the same name. The values run across group box, check box,
        /// label and radio button entries, and each equals its identifier.
        /// </summary>
        public const string EXPORTOPTIONS_CAPTION_FORMHEADER = "EXPORTOPTIONS_CAPTION_FORMHEADER";
        public const string EXPORTOPTIONS_GROUPBOX_EXPORTTYPE = "EXPORTOPTIONS_GROUPBOX_EXPORTTYPE";
        public const string EXPORTOPTIONS_GROUPBOX_DESTINATION = "EXPORTOPTIONS_GROUPBOX_DESTINATION";
        public const string EXPORTOPTIONS_GROUPBOX_NAMINGCONVENTION = "EXPORTOPTIONS_GROUPBOX_NAMINGCONVENTION";
        public const string EXPORTOPTIONS_CHECKBOX_PDFSETTING = "EXPORTOPTIONS_CHECKBOX_PDFSETTING";
        public const string EXPORTOPTIONS_CHECKBOX_EXCLUDEDUP = "EXPORTOPTIONS_CHECKBOX_EXCLUDEDUP";
        public const string EXPORTOPTIONS_CHECKBOX_MERGEFILES = "EXPORTOPTIONS_CHECKBOX_MERGEFILES";
        public const string EXPORTOPTIONS_CHECKBOX_FOLDERHIERARCHY = "EXPORTOPTIONS_CHECKBOX_FOLDERHIERARCHY";
        /// <summary>
        /// The CHECKBOX and LABEL constants for TOPFOLDER, merge and hierarchy are parallel but
        /// separate. Each check box string is different from the label string that goes with it.
        /// </summary>
        public const string EXPORTOPTIONS_CHECKBOX_TOPFOLDER = "EXPORTOPTIONS_CHECKBOX_TOPFOLDER";
        public const string EXPORTOPTIONS_LABEL_MERGE = "EXPORTOPTIONS_LABEL_MERGE";
        public const string EXPORTOPTIONS_LABEL_MAINTAINHIERARCHY = "EXPORTOPTIONS_LABEL_MAINTAINHIERARCHY";
        public const string EXPORTOPTIONS_LABEL_TOPFOLDER = "EXPORTOPTIONS_LABEL_TOPFOLDER";
        public const string EXPORTOPTIONS_LABEL_EXPORTMODE = "EXPORTOPTIONS_LABEL_EXPORTMODE";
        public const string EXPORTOPTIONS_RDOBTN_MESSAGE = "EXPORTOPTIONS_RDOBTN_MESSAGE";
        public const string EXPORTOPTIONS_RDOBTN_HEADER = "EXPORTOPTIONS_RDOBTN_HEADER";
        #endregion ExportOptionsForm
        #region DetailCaseViewForm
        /// <summary>
        /// Each DETAILCASEVIEW constant has a value equal to its identifier.
        /// DETAILCASEVIEW_COMPLETED and DETAILCASEVIEW_FAILED are independent literals, not
        /// opposite states of one value.
        /// </summary>
        public const string DETAILCASEVIEW_HEADER = "DETAILCASEVIEW_HEADER";
        public const string DETAILCASEVIEW_CASENAME = "DETAILCASEVIEW_CASENAME";
        public const string DETAILCASEVIEW_CREATED_ON = "DETAILCASEVIEW_CREATED_ON";
        public const string DETAILCASEVIEW_MODIFIED_ON = "DETAILCASEVIEW_MODIFIED_ON";
        public const string DETAILCASEVIEW_DESCRIPTION = "DETAILCASEVIEW_DESCRIPTION";
        public const string DETAILCASEVIEW_INVESTIGATE = "DETAILCASEVIEW_INVESTIGATE";
        public const string DETAILCASEVIEW_AGENCY = "DETAILCASEVIEW_AGENCY";
        public const string DETAILCASEVIEW_PHONE = "DETAILCASEVIEW_PHONE";
        public const string DETAILCASEVIEW_EMAIL = "DETAILCASEVIEW_EMAIL";
        public const string DETAILCASEVIEW_FILESIZE = "DETAILCASEVIEW_FILESIZE";
        public const string DETAILCASEVIEW_FILE_COUNT = "DETAILCASEVIEW_FILE_COUNT";
        public const string DETAILCASEVIEW_COMPLETED = "DETAILCASEVIEW_COMPLETED";
        public const string DETAILCASEVIEW_FAILED = "DETAILCASEVIEW_FAILED";
        public const string DETAILCASEVIEW_MAIL = "DETAILCASEVIEW_MAIL";
        public const string DETAILCASEVIEW_EDIT_CASE = "DETAILCASEVIEW_EDIT_CASE";
        #endregion DetailCaseViewForm
        #region ExportProgress
        /// <summary>
        /// EXPORTPROGRESS_LABEL_EXPORTCOUNT and EXPORTPROGRESS_LABEL_EXPORT_COUNT differ only by
        /// one underscore. They are therefore two distinct strings, and an ordinal comparison
        /// between them is false.
        /// </summary>
        public const string EXPORTPROGRESS_CAPTION_FORMHEADER = "EXPORTPROGRESS_CAPTION_FORMHEADER";
        public const string EXPORTPROGRESS_LABEL_EXPORTCOUNT = "EXPORTPROGRESS_LABEL_EXPORTCOUNT";
        public const string EXPORTPROGRESS_LABEL_EXPORT_COUNT = "EXPORTPROGRESS_LABEL_EXPORT_COUNT"; 
        #endregion ExportProgress

        #region PrintProgress
        /// <summary>
        /// This region holds two constants, and each value equals its identifier, including
        /// EXPORTLABEL under the PRINTPROGRESS prefix.
        /// </summary>
        public const string PRINTPROGRESS_CAPTION_FORMHEADER = "PRINTPROGRESS_CAPTION_FORMHEADER";
        public const string PRINTPROGRESS_LABEL_EXPORTLABEL = "PRINTPROGRESS_LABEL_EXPORTLABEL";
        #endregion PrintProgress
        #region Progress
        /// <summary>
        /// These are the plain PROGRESS constants. PROGRESS_BUTTON_STOP_CAPTION is distinct from
        /// the other stop strings in the class, such as COMMON_ACTION_STOP, BOOKMARK_STOP_LABEL and
        /// CONTEXT_MENU_STOP.
        /// </summary>
        public const string PROGRESS_TITLE = "PROGRESS_TITLE";
        public const string PROGRESS_BUTTON_STOP_CAPTION = "PROGRESS_BUTTON_STOP_CAPTION";
        public const string PROGRESS_LABEL_PROGRESS = "PROGRESS_LABEL_PROGRESS";
        public const string PROGRESS_LABEL_OF = "PROGRESS_LABEL_OF";
        #endregion Progress

        #region ImportDll
        /// <summary>
        /// Each IMPORTDLL value equals its identifier. SELECTDLL and SELECTXMLFILE are separate
        /// label strings.
        /// </summary>
        public const string IMPORTDLL_CAPTION_FORMHEADER = "IMPORTDLL_CAPTION_FORMHEADER";
        public const string IMPORTDLL_LABEL_SELECTDLL = "IMPORTDLL_LABEL_SELECTDLL";
        public const string IMPORTDLL_LABEL_SELECTXMLFILE = "IMPORTDLL_LABEL_SELECTXMLFILE";
        #endregion ImportDll

        #region MailSetting
        /// <summary>
        /// MAILSETTING_LABEL_PASSWORD is a different string from the other password constants at
        /// 127 and 485, even though all three end in PASSWORD.
        /// </summary>
        public const string MAILSETTING_CAPTION_FORMHEADER = "MAILSETTING_CAPTION_FORMHEADER";
        public const string MAILSETTING_LABEL_SERVER = "MAILSETTING_LABEL_SERVER";
        public const string MAILSETTING_LABEL_SENDEREMAIL = "MAILSETTING_LABEL_SENDEREMAIL";
        public const string MAILSETTING_LABEL_PASSWORD = "MAILSETTING_LABEL_PASSWORD";
        public const string MAILSETTING_LABEL_PORT = "MAILSETTING_LABEL_PORT";
        #endregion MailSetting

        #region SendForReviewProgress
        /// <summary>
        /// This region holds two constants, and each value equals its identifier.
        /// </summary>
        public const string SENDFORREVIEWPROGRESS_LABEL_STATUS = "SENDFORREVIEWPROGRESS_LABEL_STATUS";
        public const string SENDFORREVIEWPROGRESS_CAPTION_HEADER = "SENDFORREVIEWPROGRESS_CAPTION_HEADER"; 
        #endregion SendForReviewProgress

        #region Export Case
        /// <summary>
        /// The identifier ends in LABEL_HEADER, but the value is "EXPORT_CASE_FORM_HEADER". No
        /// other constant has that value, and EXPORT_CASE_TITLE at 385 is a separate string.
        /// </summary>
        public const string EXPORT_CASE_LABEL_HEADER = "EXPORT_CASE_FORM_HEADER";
        /// <summary>
        /// The remaining Export Case constants have values equal to their identifiers.
        /// EXPORT_CASE_BUTTON_CANCEL is distinct from COMMON_ACTION_CANCEL and
        /// IMPORT_CASE_BUTTON_CANCEL.
        /// </summary>
        public const string EXPORT_CASE_LABEL_EXPORT_TO = "EXPORT_CASE_LABEL_EXPORT_TO";
        public const string EXPORT_CASE_BUTTON_BROWSE = "EXPORT_CASE_BUTTON_BROWSE";
        public const string EXPORT_CASE_BUTTON_EXPORT  = "EXPORT_CASE_BUTTON_EXPORT";
        public const string EXPORT_CASE_BUTTON_CANCEL = "EXPORT_CASE_BUTTON_CANCEL";
        #endregion Export Case

        #region Import Case
        /// <summary>
        /// Each Import Case value equals its identifier. IMPORT_CASE_LABEL_HEADER is unrelated to
        /// IMPORT_CASEPROGRESS_TITLE at 390, which has no underscore between CASE and PROGRESS.
        /// </summary>
        public const string IMPORT_CASE_LABEL_HEADER = "IMPORT_CASE_LABEL_HEADER";
        public const string IMPORT_CASE_LABEL_CASE_LOCATION = "IMPORT_CASE_LABEL_CASE_LOCATION";
        public const string IMPORT_CASE_LABEL_IMPORT_TO = "IMPORT_CASE_LABEL_IMPORT_TO";
        public const string IMPORT_CASE_LABEL_BROWSE_CASE = "IMPORT_CASE_LABEL_BROWSE_CASE";
        public const string IMPORT_CASE_BUTTON_IMPORT_TO_LOCATION = "IMPORT_CASE_BUTTON_IMPORT_TO_LOCATION";
        public const string IMPORT_CASE_BUTTON_IMPORT = "IMPORT_CASE_BUTTON_IMPORT";
        public const string IMPORT_CASE_BUTTON_CANCEL  = "IMPORT_CASE_BUTTON_CANCEL";


        #endregion


        #region OutlookViewForm
        #region Form
        /// <summary>
        /// The OutlookViewForm region nests further regions: Form, ToolStripMenu with File, Home,
        /// Options and About, then Tooltips, ToolStrip, StatusStrip and NavigationPanel. All of
        /// them close before EvidenceListCtrl.
        /// </summary>
        public const string OUTLOOKVIEWFORM_CAPTION_FORMHEADER = "OUTLOOKVIEWFORM_CAPTION_FORMHEADER";
        #endregion Form
        #region ToolStripMenu
        #region File
        /// <summary>
        /// Every File menu value equals its identifier. This entry and the ones after it share the
        /// OUTLOOKVIEWFORM_TOOLSTRIPMENU_ prefix.
        /// </summary>
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_FILE = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_FILE";
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_NEWCASE = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_NEWCASE";
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_OPENCASE = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_OPENCASE";
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_SAVECASE = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_SAVECASE";
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_CLOSECASE = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_CLOSECASE";
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_ADDFILE = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_ADDFILE";
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_SEARCH = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_SEARCH";
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_IMPORTREVIEWFILE = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_IMPORTREVIEWFILE";
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_RECENTCASES = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_RECENTCASES";
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_EXIT = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_EXIT";
        #endregion File
        #region Home
        /// <summary>
        /// Two values in this group are also used as values by constants elsewhere.
        /// OUTLOOKVIEWFORM_TOOLSTRIPMENU_PRIVILEGE and
        /// OUTLOOKVIEWFORM_TOOLSTRIPMENU_REMOVEPRIVILEGE are repeated as the values of
        /// CONTEXT_MENU_MARK_PRIVILEGE and CONTEXT_MENU_UNMARK_PRIVILEGE at 672 and 673.
        /// </summary>
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_HOME = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_HOME";
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_VIEWEVIDENCE = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_VIEWEVIDENCE";
        /// <summary>
        /// The context menu constant at 672 has exactly this string as its value. The two constants
        /// therefore compare equal. Editing this literal without editing that one makes them stop
        /// matching.
        /// </summary>
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_PRIVILEGE = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_PRIVILEGE";
        /// <summary>
        /// The context menu constant at 673 has exactly this string as its value. Changing either
        /// literal alone breaks that equality.
        /// </summary>
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_REMOVEPRIVILEGE = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_REMOVEPRIVILEGE";
        #endregion Home
        #region Options
        /// <summary>
        /// The Options group runs to LOGS at 282. OUTLOOKVIEWFORM_TOOLSTRIPMENU_IMPORT_CASE here is
        /// different from the IMPORT_CASE constants at 234 to 240. Each value equals its
        /// identifier.
        /// </summary>
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_OPTIONS = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_OPTIONS";
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_FONT = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_FONT";
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_IMPORT_CASE = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_IMPORT_CASE";
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_CHANGE_FONT = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_CHANGE_FONT";
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_SET_DEFAULT = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_SET_DEFAULT";
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_LANG = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_LANG";
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_MAILSETTING = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_MAILSETTING";
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_SETTING = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_SETTING";
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_SERVICE_SETTING = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_SERVICE_SETTING";
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_CHANGE_DIRECTORY_SETTINGS = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_CHANGE_DIRECTORY_SETTINGS";
        /// <summary>
        /// SERVICE_START and SERVICE_STOP are separate strings. They also differ from
        /// SERVICE_SETTING at 278.
        /// </summary>
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_SERVICE_START = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_SERVICE_START";
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_SERVICE_STOP = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_SERVICE_STOP";
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_LOGS = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_LOGS";
        #endregion Options
        #region About
        /// <summary>
        /// Each About menu value equals its identifier, and HELP and HELPCONTENT are two different
        /// strings.
        /// </summary>
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_HELP = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_HELP";
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_ABOUTUS = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_ABOUTUS";
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_HELPCONTENT = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_HELPCONTENT";
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_ACTIVATEPRODUCT = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_ACTIVATEPRODUCT";
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENU_BUYPRODUCT = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_BUYPRODUCT";
        #endregion About
        #endregion ToolStripMenu
        #region Tooltips
        /// <summary>
        /// Each of the three tooltip values equals its identifier. None of them is reused by a
        /// constant outside this region.
        /// </summary>
        public const string TOOLTIP_MSG_ADD_TO_EVIDENCE = "TOOLTIP_MSG_ADD_TO_EVIDENCE";
        public const string TOOLTIP_MSG_EXPORT = "TOOLTIP_MSG_EXPORT";
        public const string TOOLTIP_MSG_KEYWORD_SEARCH = "TOOLTIP_MSG_KEYWORD_SEARCH";
 
        #endregion Tooltips
        #region ToolStrip
        /// <summary>
        /// The EXPORT button string is distinct from the export tooltip at 294 and from
        /// CONTEXT_MENU_EXPORT.
        /// </summary>
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENUBUTTON_EXPORT = "OUTLOOKVIEWFORM_TOOLSTRIPMENUBUTTON_EXPORT";
        /// <summary>
        /// CONTEXT_MENU_BOOKMARK at 676 has exactly this string as its value, so the two constants
        /// compare equal. Changing this literal alone breaks that equality.
        /// </summary>
        public const string OUTLOOKVIEWFORM_TOOLSTRIPMENUBUTTON_ADDTOEVIDENCE = "OUTLOOKVIEWFORM_TOOLSTRIPMENUBUTTON_ADDTOEVIDENCE";
        #endregion ToolStrip
        #region StatusStrip
        /// <summary>
        /// The StatusStrip values equal their identifiers. SCANSTATUSCOMPLETED contains SCANSTATUS
        /// as a prefix but is a separate string.
        /// </summary>
        public const string OUTLOOKVIEWFORM_LABEL_SCANSTATUSCOMPLETED = "OUTLOOKVIEWFORM_LABEL_SCANSTATUSCOMPLETED";
        public const string OUTLOOKVIEWFORM_LABEL_SCANSTATUS = "OUTLOOKVIEWFORM_LABEL_SCANSTATUS";
        public const string OUTLOOKVIEWFORM_LABEL_PROGRESSLOADING = "OUTLOOKVIEWFORM_LABEL_PROGRESSLOADING";
        public const string OUTLOOKVIEWFORM_LABEL_FILECOUNT = "OUTLOOKVIEWFORM_LABEL_FILECOUNT";
        public const string OUTLOOKVIEWFORM_LABEL_INDEXING = "OUTLOOKVIEWFORM_LABEL_INDEXING";
        public const string OUTLOOKVIEWFORM_LABEL_SELECTEDFILE = "OUTLOOKVIEWFORM_LABEL_SELECTEDFILE";
        public const string OUTLOOKVIEWFORM_LABEL_UNREADMAILS = "OUTLOOKVIEWFORM_LABEL_UNREADMAILS";
        public const string OUTLOOKVIEWFORM_LABEL_ATTACHMENTS = "OUTLOOKVIEWFORM_LABEL_ATTACHMENTS";
        public const string OUTLOOKVIEWFORM_LABEL_DUPLICATE = "OUTLOOKVIEWFORM_LABEL_DUPLICATE";
        public const string OUTLOOKVIEWFORM_LABEL_DELETEDMAILS = "OUTLOOKVIEWFORM_LABEL_DELETEDMAILS";
        #endregion StatusStrip
        #region NavigationPanel
        /// <summary>
        /// Each navigation panel value equals its identifier. The panel strings for mails and
        /// attachments are distinct from the EVIDENCELISTCTRL tab strings and from
        /// SEARCHUSERCONTROL_LABEL_MAILS and SEARCHUSERCONTROL_LABEL_ATTACHMENTS.
        /// </summary>
        public const string OUTLOOKVIEWFORM_NAVIGATIONPANEL_MAILS = "OUTLOOKVIEWFORM_NAVIGATIONPANEL_MAILS";
        public const string OUTLOOKVIEWFORM_NAVIGATIONPANEL_EVIDENCE = "OUTLOOKVIEWFORM_NAVIGATIONPANEL_EVIDENCE";
        public const string OUTLOOKVIEWFORM_NAVIGATIONPANEL_ATTACHMENTS = "OUTLOOKVIEWFORM_NAVIGATIONPANEL_ATTACHMENTS";
        public const string OUTLOOKVIEWFORM_NAVIGATIONPANEL_SEARCH = "OUTLOOKVIEWFORM_NAVIGATIONPANEL_SEARCH";
        public const string OUTLOOKVIEWFORM_NAVIGATIONPANEL_CONTACTS = "OUTLOOKVIEWFORM_NAVIGATIONPANEL_CONTACTS";
        public const string OUTLOOKVIEWFORM_NAVIGATIONPANEL_KEYWORDS = "OUTLOOKVIEWFORM_NAVIGATIONPANEL_KEYWORDS";
        #endregion NavigationPanel
        #endregion OutlookViewForm

        #region EvidenceListCtrl
        /// <summary>
        /// This region holds three tab page constants, and each value equals its identifier.
        /// </summary>
        public const string EVIDENCELISTCTRL_TABPAGE_MAILS = "EVIDENCELISTCTRL_TABPAGE_MAILS";
        public const string EVIDENCELISTCTRL_TABPAGE_ATTACHMENTS = "EVIDENCELISTCTRL_TABPAGE_ATTACHMENTS";
        public const string EVIDENCELISTCTRL_TABPAGE_CONTACT = "EVIDENCELISTCTRL_TABPAGE_CONTACT";
        #endregion EvidenceListCtrl

        #region SearchUserControl.cs
        /// <summary>
        /// Search control labels, tool strip items and a check box share the SEARCHUSERCONTROL_
        /// prefix with the criteria and tooltip constants in later regions. All of them are unique
        /// identifiers in one class, so a new name here must not repeat one from those regions.
        /// </summary>
        public const string SEARCHUSERCONTROL_LABEL_SEARCH = "SEARCHUSERCONTROL_LABEL_SEARCH";
        public const string SEARCHUSERCONTROL_LABEL_RESULT = "SEARCHUSERCONTROL_LABEL_RESULT";
        public const string SEARCHUSERCONTROL_LABEL_LOADING = "SEARCHUSERCONTROL_LABEL_LOADING";
        public const string SEARCHUSERCONTROL_LABEL_FOUNDITEMS = "SEARCHUSERCONTROL_LABEL_FOUNDITEMS";
        public const string SEARCHUSERCONTROL_LABEL_MAILS = "SEARCHUSERCONTROL_LABEL_MAILS";
        public const string SEARCHUSERCONTROL_LABEL_ATTACHMENTS = "SEARCHUSERCONTROL_LABEL_ATTACHMENTS";
        public const string SEARCHUSERCONTROL_LABEL_FORMATEDSTRING = "SEARCHUSERCONTROL_LABEL_FORMATEDSTRING";
        public const string SEARCHUSERCONTROL_LABEL_NORESULTFOUND = "SEARCHUSERCONTROL_LABEL_NORESULTFOUND";
        public const string SEARCHUSERCONTROL_TOOLSTRIPBUTTON_SEARCH = "SEARCHUSERCONTROL_TOOLSTRIPBUTTON_SEARCH";
        public const string SEARCHUSERCONTROL_TOOLSTRIPMENUITEM_STARTNEWSEARCH = "SEARCHUSERCONTROL_TOOLSTRIPMENUITEM_STARTNEWSEARCH";
        public const string SEARCHUSERCONTROL_TOOLSTRIPMENUITEM_STOPSEARCH = "SEARCHUSERCONTROL_TOOLSTRIPMENUITEM_STOPSEARCH";
        public const string SEARCHUSERCONTROL_TOOLSTRIPMENUITEM_CLOSESEARCHRESULT = "SEARCHUSERCONTROL_TOOLSTRIPMENUITEM_CLOSESEARCHRESULT";
        public const string SEARCHUSERCONTROL_TOOLSTRIPMENUITEM_OPENSAVERESULT = "SEARCHUSERCONTROL_TOOLSTRIPMENUITEM_OPENSAVERESULT";
        public const string SEARCHUSERCONTROL_TOOLSTRIPMENUITEM_SAVESEARCHRESULT = "SEARCHUSERCONTROL_TOOLSTRIPMENUITEM_SAVESEARCHRESULT";
        public const string SEARCHUSERCONTROL_CHECKBOX_SEARCHONLYINATTACHMENT = "SEARCHUSERCONTROL_CHECKBOX_SEARCHONLYINATTACHMENT";
        /// <summary>
        /// The three conjunction values AND, OR and NONE are separate strings.
        /// SEARCHUSERCONTROL_CONJUNCTION_NONE is not equal to SEARCHUSERCONTROL_CRITERIA_NONE at
        /// 412.
        /// </summary>
        public const string SEARCHUSERCONTROL_CONJUNCTION_AND = "SEARCHUSERCONTROL_CONJUNCTION_AND";
        public const string SEARCHUSERCONTROL_CONJUNCTION_OR = "SEARCHUSERCONTROL_CONJUNCTION_OR";
        public const string SEARCHUSERCONTROL_CONJUNCTION_NONE = "SEARCHUSERCONTROL_CONJUNCTION_NONE";
        #endregion

        #region Bookmark
        /// <summary>
        /// BOOKMARK_PROGRESS_LABEL and BOOKMARK_PROGRESS_LABEL1 are independent literals. The
        /// second is not built from the first.
        /// </summary>
        public const string BOOKMARK_TITLE = "BOOKMARK_TITLE";
        public const string BOOKMARK_PROGRESS_LABEL = "BOOKMARK_PROGRESS_LABEL";
        public const string BOOKMARK_STOP_LABEL = "BOOKMARK_STOP_LABEL";
        public const string BOOKMARK_PROGRESS_LABEL1 = "BOOKMARK_PROGRESS_LABEL1";
        #endregion

        #region Key Word search Progress
        /// <summary>
        /// This region holds two constants, and each value equals its identifier.
        /// </summary>
        public const string KEYWORD_PROGRESS_TITLE = "KEYWORD_PROGRESS_TITLE";
        public const string KEYWORD_PROGRESS_SEARCHING = "KEYWORD_PROGRESS_SEARCHING";
        #endregion 

        #region Create New Case
        /// <summary>
        /// This region holds two constants, and each value equals its identifier.
        /// </summary>
        public const string CREATE_CASE_PROGRESS_TITLE = "CREATE_CASE_PROGRESS_TITLE";
        public const string CREATE_CASE_PROGRESS_LABEL = "CREATE_CASE_PROGRESS_LABEL";
        #endregion

        #region View Uindexed
        /// <summary>
        /// The region title reads Uindexed, while the constants use VIEW_INDEXED. Only the constant
        /// values matter to compiled code.
        /// </summary>
        public const string VIEW_INDEXED_PROGRESS_TITLE = "VIEW_INDEXED_PROGRESS_TITLE";
        public const string VIEW_INDEXED_PROGRESS_LABEL = "VIEW_INDEXED_PROGRESS_LABEL";
        #endregion

        #region Deletion
        /// <summary>
        /// DELETE_TITLE and the two other constants here are separate from the CaseDeletion
        /// constants below, which add CASE after DELETE.
        /// </summary>
        public const string DELETE_TITLE = "DELETE_TITLE";
        public const string DELETE_PROGRESS_LABEL = "DELETE_PROGRESS_LABEL";
        public const string DELETE_STOP_LABEL = "DELETE_STOP_LABEL";
        #endregion

        #region CaseDeletion
        /// <summary>
        /// This region holds two constants, and each value equals its identifier.
        /// </summary>
        public const string DELETE_CASE_TITLE = "DELETE_CASE_TITLE";
        public const string DELETE_CASE_PROGRESS_LABEL = "DELETE_CASE_PROGRESS_LABEL";
        #endregion

        #region Export Case To Drive
        /// <summary>
        /// EXPORT_CASE_TITLE is unrelated to EXPORT_CASE_LABEL_HEADER at 226, whose value is
        /// "EXPORT_CASE_FORM_HEADER". A title comparison against that header string is false.
        /// </summary>
        public const string EXPORT_CASE_TITLE = "EXPORT_CASE_TITLE";
        public const string EXPORT_CASE_PROGRESS_LABEL = "EXPORT_CASE_PROGRESS_LABEL";
        #endregion 

        #region Import Case From Drive
        /// <summary>
        /// These values use IMPORT_CASEPROGRESS with no separator. They do not share a prefix
        /// string with the IMPORT_CASE_ constants at 234.
        /// </summary>
        public const string IMPORT_CASEPROGRESS_TITLE = "IMPORT_CASEPROGRESS_TITLE";
        public const string IMPORT_CASEPROGRESS_PROGRESS_LABEL = "IMPORT_CASEPROGRESS_PROGRESS_LABEL";
        #endregion

        #region mails.cs
        /// <summary>
        /// MAILS comes before a run of SEARCHUSERCONTROL_CRITERIA constants. The contacts region at
        /// 416 continues the same prefix, so criteria names must stay unique across both regions.
        /// </summary>
        public const string MAILS = "MAILS";
        public const string SEARCHUSERCONTROL_CRITERIA_TO = "SEARCHUSERCONTROL_CRITERIA_TO";
        public const string SEARCHUSERCONTROL_CRITERIA_CC = "SEARCHUSERCONTROL_CRITERIA_CC";
        public const string SEARCHUSERCONTROL_CRITERIA_BCC = "SEARCHUSERCONTROL_CRITERIA_BCC";
        public const string SEARCHUSERCONTROL_CRITERIA_CREATIONTIME = "SEARCHUSERCONTROL_CRITERIA_CREATIONTIME";
        public const string SEARCHUSERCONTROL_CRITERIA_LASTMODIFICATIONTIME = "SEARCHUSERCONTROL_CRITERIA_LASTMODIFICATIONTIME";
        public const string SEARCHUSERCONTROL_CRITERIA_RECEIVEDBYNAME = "SEARCHUSERCONTROL_CRITERIA_RECEIVEDBYNAME";
        public const string SEARCHUSERCONTROL_CRITERIA_RECEIVEDDATETIME = "SEARCHUSERCONTROL_CRITERIA_RECEIVEDDATETIME";

        /// <summary>
        /// The sender, sent-on, body and subject criteria have values equal to their identifiers.
        /// SEARCHUSERCONTROL_CRITERIA_SUBJECT is distinct from SUBJECT at 16 and from the MAILLIST
        /// subject constants.
        /// </summary>
        public const string SEARCHUSERCONTROL_CRITERIA_SENDEREMAILADDRESS = "SEARCHUSERCONTROL_CRITERIA_SENDEREMAILADDRESS";
        public const string SEARCHUSERCONTROL_CRITERIA_SENDERNAME = "SEARCHUSERCONTROL_CRITERIA_SENDERNAME";
        public const string SEARCHUSERCONTROL_CRITERIA_SENTON = "SEARCHUSERCONTROL_CRITERIA_SENTON";
        public const string SEARCHUSERCONTROL_CRITERIA_BODY = "SEARCHUSERCONTROL_CRITERIA_BODY";
        public const string SEARCHUSERCONTROL_CRITERIA_SUBJECT = "SEARCHUSERCONTROL_CRITERIA_SUBJECT";

        /// <summary>
        /// FILESIZE, FILENAME and NONE close the mails criteria group.
        /// SEARCHUSERCONTROL_CRITERIA_NONE is distinct from the conjunction NONE string at 348.
        /// </summary>
        public const string SEARCHUSERCONTROL_CRITERIA_FILESIZE = "SEARCHUSERCONTROL_CRITERIA_FILESIZE";
        public const string SEARCHUSERCONTROL_CRITERIA_FILENAME = "SEARCHUSERCONTROL_CRITERIA_FILENAME";
        public const string SEARCHUSERCONTROL_CRITERIA_NONE = "SEARCHUSERCONTROL_CRITERIA_NONE";
        #endregion

        #region contacts.cs
        /// <summary>
        /// CONTACT heads this group the way MAILS heads the previous one. The contact criteria
        /// values equal their identifiers, and SEARCHUSERCONTROL_CRITERIA_EMAILADDRESS is distinct
        /// from SEARCHUSERCONTROL_CRITERIA_SENDEREMAILADDRESS at 404.
        /// </summary>
        public const string CONTACT = "CONTACT";
        public const string SEARCHUSERCONTROL_CRITERIA_FULLNAME = "SEARCHUSERCONTROL_CRITERIA_FULLNAME";
        public const string SEARCHUSERCONTROL_CRITERIA_MAILINGADDRESS = "SEARCHUSERCONTROL_CRITERIA_MAILINGADDRESS";
        public const string SEARCHUSERCONTROL_CRITERIA_MOBILETELEPHONENUMBER = "SEARCHUSERCONTROL_CRITERIA_MOBILETELEPHONENUMBER";
        public const string SEARCHUSERCONTROL_CRITERIA_BUSINESSADDRESS = "SEARCHUSERCONTROL_CRITERIA_BUSINESSADDRESS";
        public const string SEARCHUSERCONTROL_CRITERIA_BUSINESSTELEPHONENUMBER = "SEARCHUSERCONTROL_CRITERIA_BUSINESSTELEPHONENUMBER";
        public const string SEARCHUSERCONTROL_CRITERIA_CATEGORIES = "SEARCHUSERCONTROL_CRITERIA_CATEGORIES";
        public const string SEARCHUSERCONTROL_CRITERIA_COMPANYNAME = "SEARCHUSERCONTROL_CRITERIA_COMPANYNAME";
        public const string SEARCHUSERCONTROL_CRITERIA_DEPARTMENT = "SEARCHUSERCONTROL_CRITERIA_DEPARTMENT";
        public const string SEARCHUSERCONTROL_CRITERIA_EMAILADDRESS = "SEARCHUSERCONTROL_CRITERIA_EMAILADDRESS";
        public const string SEARCHUSERCONTROL_CRITERIA_HOMEADDRESS = "SEARCHUSERCONTROL_CRITERIA_HOMEADDRESS";
        public const string SEARCHUSERCONTROL_CRITERIA_IMADDRESS = "SEARCHUSERCONTROL_CRITERIA_IMADDRESS";
        public const string SEARCHUSERCONTROL_CRITERIA_NICKNAME = "SEARCHUSERCONTROL_CRITERIA_NICKNAME";
        public const string SEARCHUSERCONTROL_CRITERIA_PRIMARYTELEPHONENUMBER = "SEARCHUSERCONTROL_CRITERIA_PRIMARYTELEPHONENUMBER";
        public const string SEARCHUSERCONTROL_CRITERIA_WEBPAGE = "SEARCHUSERCONTROL_CRITERIA_WEBPAGE";
        #endregion 

        #region mainrefrenceframe.cs
        /// <summary>
        /// Every tooltip value in this region equals its identifier, spelling included. The values
        /// are separate from the TOOLTIP_MSG_ constants at 293 to 295.
        /// </summary>
        public const string SEARCHUSERCONTROL_TOOLTIP_DELETEFILTER = "SEARCHUSERCONTROL_TOOLTIP_DELETEFILTER";
        public const string SEARCHUSERCONTROL_TOOLTIP_SEARCHWORD = "SEARCHUSERCONTROL_TOOLTIP_SEARCHWORD";
        public const string SEARCHUSERCONTROL_TOOLTIP_CONJUNCTION = "SEARCHUSERCONTROL_TOOLTIP_CONJUNCTION";
        public const string SEARCHUSERCONTROL_TOOLTIP_STARTDATE = "SEARCHUSERCONTROL_TOOLTIP_STARTDATE";
        public const string SEARCHUSERCONTROL_TOOLTIP_ENDDATE = "SEARCHUSERCONTROL_TOOLTIP_ENDDATE";
        public const string SEARCHUSERCONTROL_TOOLTIP_GROUPBY = "SEARCHUSERCONTROL_TOOLTIP_GROUPBY";
        public const string SEARCHUSERCONTROL_TOOLTIP_SEARCHCRITERIAHEADER = "SEARCHUSERCONTROL_TOOLTIP_SEARCHCRITERIAHEADER";
        public const string SEARCHUSERCONTROL_TOOLTIP_SORTYBY = "SEARCHUSERCONTROL_TOOLTIP_SORTYBY";
        /// <summary>
        /// REMOVEDUPLICATES and ADDDUPLICATES tooltips are separate from
        /// COMMON_ACTION_REMOVEDUPLICATE and COMMON_ACTION_ADDDUPLICATE at 32 and 33. The tooltip
        /// values end in S and carry a different prefix.
        /// </summary>
        public const string SEARCHUSERCONTROL_TOOLTIP_REMOVEDUPLICATES = "SEARCHUSERCONTROL_TOOLTIP_REMOVEDUPLICATES";
        public const string SEARCHUSERCONTROL_TOOLTIP_ADDDUPLICATES = "SEARCHUSERCONTROL_TOOLTIP_ADDDUPLICATES";
        public const string SEARCHUSERCONTROL_TOOLTIP_HASHCODECOLUMNNAME = "SEARCHUSERCONTROL_TOOLTIP_HASHCODECOLUMNNAME";
        public const string SEARCHUSERCONTROL_TOOLTIP_AUTOPREVIEW = "SEARCHUSERCONTROL_TOOLTIP_AUTOPREVIEW";
        public const string SEARCHUSERCONTROL_TOOLTIP_NORMALVIEW = "SEARCHUSERCONTROL_TOOLTIP_NORMALVIEW";
        public const string SEARCHUSERCONTROL_TOOLTIP_OPENSAVESEARCHRESULT = "SEARCHUSERCONTROL_TOOLTIP_OPENSAVESEARCHRESULT";
        public const string SEARCHUSERCONTROL_TOOLTIP_SAVESEARCHRESULT = "SEARCHUSERCONTROL_TOOLTIP_SAVESEARCHRESULT";
        public const string SEARCHUSERCONTROL_TOOLTIP_CLOSESEARCHRESULT = "SEARCHUSERCONTROL_TOOLTIP_CLOSESEARCHRESULT";
        public const string SEARCHUSERCONTROL_TOOLTIP_STARTSEARCH = "SEARCHUSERCONTROL_TOOLTIP_STARTSEARCH";
        public const string SEARCHUSERCONTROL_TOOLTIP_SEARCHPROGRSS = "SEARCHUSERCONTROL_TOOLTIP_SEARCHPROGRSS";
        /// <summary>
        /// The expand and minimize tooltips for the query builder are two independent strings.
        /// </summary>
        public const string SEARCHUSERCONTROL_TOOLTIP_EXPANDQUERYBUILDER = "SEARCHUSERCONTROL_TOOLTIP_EXPANDQUERYBUILDER";
        public const string SEARCHUSERCONTROL_TOOLTIP_MINMIZEQUERYBUILDER = "SEARCHUSERCONTROL_TOOLTIP_MINMIZEQUERYBUILDER";
        #endregion 

        #region TreeViewColumn.cs
        /// <summary>
        /// These column constants use the prefix exactly as written, and each value matches its
        /// identifier character for character.
        /// </summary>
        public const string SEARSEARCHUSERCONTROL_TREEVIEWCOLUMN_ICON = "SEARSEARCHUSERCONTROL_TREEVIEWCOLUMN_ICON";
        public const string SEARSEARCHUSERCONTROL_TREEVIEWCOLUMN_ID = "SEARSEARCHUSERCONTROL_TREEVIEWCOLUMN_ID";
        public const string SEARSEARCHUSERCONTROL_TREEVIEWCOLUMN_FILEPATH = "SEARSEARCHUSERCONTROL_TREEVIEWCOLUMN_FILEPATH";
        public const string SEARSEARCHUSERCONTROL_TREEVIEWCOLUMN_EMLHASHCODE = "SEARSEARCHUSERCONTROL_TREEVIEWCOLUMN_EMLHASHCODE";
        public const string SEARSEARCHUSERCONTROL_TREEVIEWCOLUMN_ITEMID = "SEARSEARCHUSERCONTROL_TREEVIEWCOLUMN_ITEMID";
        public const string SEARSEARCHUSERCONTROL_TREEVIEWCOLUMN_SUBJECT = "SEARSEARCHUSERCONTROL_TREEVIEWCOLUMN_SUBJECT";
        public const string SEARSEARCHUSERCONTROL_TREEVIEWCOLUMN_SENDEREMAILADDRESS = "SEARSEARCHUSERCONTROL_TREEVIEWCOLUMN_SENDEREMAILADDRESS";
        public const string SEARSEARCHUSERCONTROL_TREEVIEWCOLUMN_TO = "SEARSEARCHUSERCONTROL_TREEVIEWCOLUMN_TO";
        public const string SEARSEARCHUSERCONTROL_TREEVIEWCOLUMN_CREATIONTIME = "SEARSEARCHUSERCONTROL_TREEVIEWCOLUMN_CREATIONTIME";
        public const string SEARSEARCHUSERCONTROL_TREEVIEWCOLUMN_FILENAME = "SEARSEARCHUSERCONTROL_TREEVIEWCOLUMN_FILENAME";
        public const string SEARSEARCHUSERCONTROL_TREEVIEWCOLUMN_FILESIZE = "SEARSEARCHUSERCONTROL_TREEVIEWCOLUMN_FILESIZE";
        #endregion 

        #region SaveSearchResultForm.cs
        /// <summary>
        /// This region holds a single constant, and its value equals its identifier.
        /// </summary>
        public const string SAVEDSEARCHRESULTFORM_CAPTION_FORMHEADER = "SAVEDSEARCHRESULTFORM_CAPTION_FORMHEADER";
        #endregion 

        #region AcceptSearchResultForm.cs

        /// <summary>
        /// This region holds two constants, and each value equals its identifier.
        /// </summary>
        public const string ACCEPTSEARCHRESULTFORM_CAPTION_FORMHEADER = "ACCEPTSEARCHRESULTFORM_CAPTION_FORMHEADER";
        public const string ACCEPTSEARCHRESULTFORM_LABEL_SEARCH_RESULT_NAME = "ACCEPTSEARCHRESULTFORM_LABEL_SEARCH_RESULT_NAME";
        #endregion

        #region ShareLocForm

        /// <summary>
        /// The SHAREDLOCFORM constants sit in a region titled ShareLocForm. The values follow the
        /// constant names, not the region title.
        /// </summary>
        public const string SHAREDLOCFORM_GROUPBOX_SHAREDLOC = "SHAREDLOCFORM_GROUPBOX_SHAREDLOC";
        public const string SHAREDLOCFORM_LABEL_LOCATION = "SHAREDLOCFORM_LABEL_LOCATION";
        public const string SHAREDLOCFORM_LABEL_USERNAME = "SHAREDLOCFORM_LABEL_USERNAME";
        public const string SHAREDLOCFORM_LABEL_PASSWORD = "SHAREDLOCFORM_LABEL_PASSWORD";
        #endregion
        /// <summary>
        /// The send review and send mail constants that follow are outside any inner region.
        /// SENDREVIEWFORM_LABEL_TO and SENDMAILFORM_LABEL_TO at 495 are distinct strings, as are
        /// the two SUBJECT labels.
        /// </summary>
        public const string SNEDREVIEWFORM_CAPTION_FORMHEADER = "SNEDREVIEWFORM_CAPTION_FORMHEADER";
        /// <summary>
        /// SENDREVIEWFORM_GROUPBOX_SHAREDLOC is a different value from
        /// SHAREDLOCFORM_GROUPBOX_SHAREDLOC at 482, although both end in GROUPBOX_SHAREDLOC.
        /// </summary>
        public const string SENDREVIEWFORM_GROUPBOX_SHAREDLOC = "SENDREVIEWFORM_GROUPBOX_SHAREDLOC";
        public const string SENDREVIEWFORM_GROUPBOX_MAIL = "SENDREVIEWFORM_GROUPBOX_MAIL";
        public const string SENDREVIEWFORM_LABEL_TO = "SENDREVIEWFORM_LABEL_TO";
        public const string SENDREVIEWFORM_LABEL_SUBJECT = "SENDREVIEWFORM_LABEL_SUBJECT";
        public const string SENDREVIEWFORM_LABEL_MESSAGE = "SENDREVIEWFORM_LABEL_MESSAGE";
        public const string SENDREVIEWFORM_LABEL_LOCATION = "SENDREVIEWFORM_LABEL_LOCATION";

        public const string SENDMAILFORM_LABEL_TO = "SENDMAILFORM_LABEL_TO";
        public const string SENDMAILFORM_LABEL_SUBJECT = "SENDMAILFORM_LABEL_SUBJECT";


        #region LicenseActivationForm.cs
        /// <summary>
        /// Each license activation value equals its identifier. The two radio button strings differ
        /// only in GETLICENSEFILE versus REGISTERLICENSE.
        /// </summary>
        public const string LICENSEACTIVATIONFORM_CAPTION_HEADER = "LICENSEACTIVATIONFORM_CAPTION_HEADER";
        public const string LICENSEACTIVATIONFORM_GROUPBOX_SELECTIONOPTION = "LICENSEACTIVATIONFORM_GROUPBOX_SELECTIONOPTION";
        public const string LICENSEACTIVATIONFORM_LABEL_DEMOLICENSEFILEPATH = "LICENSEACTIVATIONFORM_LABEL_DEMOLICENSEFILEPATH";
        public const string LICENSEACTIVATIONFORM_LABEL_FULLVERSIONLISCENSE = "LICENSEACTIVATIONFORM_LABEL_FULLVERSIONLISCENSE";
        public const string LICENSEACTIVATIONFORM_LABEL_PURCHASEEMAILADDRESS = "LICENSEACTIVATIONFORM_LABEL_PURCHASEEMAILADDRESS";
        public const string LICENSEACTIVATIONFORM_LABEL_PURCHASEORDERID = "LICENSEACTIVATIONFORM_LABEL_PURCHASEORDERID";
        public const string LICENSEACTIVATIONFORM_RADIOBUTTON_GETLICENSEFILE = "LICENSEACTIVATIONFORM_RADIOBUTTON_GETLICENSEFILE";
        public const string LICENSEACTIVATIONFORM_RADIOBUTTON_REGISTERLICENSE = "LICENSEACTIVATIONFORM_RADIOBUTTON_REGISTERLICENSE";
        #endregion LicenseActivationForm.cs
        #region MailList
        #region PropertyName

        /// <summary>
        /// The PropertyName group lists one constant per mail property, and each value equals its
        /// identifier. HASATTACHMENT is placed last here, while its description counterpart appears
        /// in alphabetical order at 551.
        /// </summary>
        public const string MAILLIST_PROPERTY_ADDRESSTYPE = "MAILLIST_PROPERTY_ADDRESSTYPE";
        public const string MAILLIST_PROPERTY_BODY = "MAILLIST_PROPERTY_BODY";
        public const string MAILLIST_PROPERTY_DELETED = "MAILLIST_PROPERTY_DELETED";
        public const string MAILLIST_PROPERTY_EMAIL = "MAILLIST_PROPERTY_EMAIL";
        public const string MAILLIST_PROPERTY_ENCRYPTED = "MAILLIST_PROPERTY_ENCRYPTED";
        public const string MAILLIST_PROPERTY_FROM = "MAILLIST_PROPERTY_FROM";
        public const string MAILLIST_PROPERTY_HTML = "MAILLIST_PROPERTY_HTML";
        /// <summary>
        /// The importance property name is written IMPOERTANCE in both identifier and value, while
        /// the description constant at 553 uses IMPORTANCE. A simple swap of prefix does not turn
        /// one value into the other.
        /// </summary>
        public const string MAILLIST_PROPERTY_IMPOERTANCE = "MAILLIST_PROPERTY_IMPOERTANCE";
        public const string MAILLIST_PROPERTY_MSGCLASS = "MAILLIST_PROPERTY_MSGCLASS";
        public const string MAILLIST_PROPERTY_MSGHEADERID = "MAILLIST_PROPERTY_MSGHEADERID";
        public const string MAILLIST_PROPERTY_MSGSIZE = "MAILLIST_PROPERTY_MSGSIZE";
        public const string MAILLIST_PROPERTY_NAME = "MAILLIST_PROPERTY_NAME";
        public const string MAILLIST_PROPERTY_READ = "MAILLIST_PROPERTY_READ";
        public const string MAILLIST_PROPERTY_RECEIVED = "MAILLIST_PROPERTY_RECEIVED";
        public const string MAILLIST_PROPERTY_RTF = "MAILLIST_PROPERTY_RTF";
        public const string MAILLIST_PROPERTY_SENT = "MAILLIST_PROPERTY_SENT";
        public const string MAILLIST_PROPERTY_SUBJECT = "MAILLIST_PROPERTY_SUBJECT";
        public const string MAILLIST_PROPERTY_TO = "MAILLIST_PROPERTY_TO";
        public const string MAILLIST_PROPERTY_HASATTACHMENT = "MAILLIST_PROPERTY_HASATTACHMENT";
        #endregion PropertyName

        #region CategoryName
        /// <summary>
        /// The eight CategoryName constants have values equal to their identifiers. They are
        /// separate from the PROPERTY and PROPERTYDESCRIPTION groups, even where a word such as
        /// SUBJECT appears in all three.
        /// </summary>
        public const string MAILLIST_PROPERTYCATEGORY_ADDITIONAL_INFO = "MAILLIST_PROPERTYCATEGORY_ADDITIONAL_INFO";
        public const string MAILLIST_PROPERTYCATEGORY_BODYDETAIL = "MAILLIST_PROPERTYCATEGORY_BODYDETAIL";
        public const string MAILLIST_PROPERTYCATEGORY_DATES = "MAILLIST_PROPERTYCATEGORY_DATES";
        public const string MAILLIST_PROPERTYCATEGORY_MSGFLAG = "MAILLIST_PROPERTYCATEGORY_MSGFLAG";
        public const string MAILLIST_PROPERTYCATEGORY_REPRESENTSENDER = "MAILLIST_PROPERTYCATEGORY_REPRESENTSENDER";
        public const string MAILLIST_PROPERTYCATEGORY_SENDERDETAIL = "MAILLIST_PROPERTYCATEGORY_SENDERDETAIL";
        public const string MAILLIST_PROPERTYCATEGORY_SUBJECT = "MAILLIST_PROPERTYCATEGORY_SUBJECT";
        public const string MAILLIST_PROPERTYCATEGORY_RECEPIENTS = "MAILLIST_PROPERTYCATEGORY_RECEPIENTS";
        #endregion CategoryName

        #region PropertyDescription
        /// <summary>
        /// The PropertyDescription group has one entry for each of the nineteen PropertyName
        /// constants. Each value equals its identifier.
        /// </summary>
        public const string MAILLIST_PROPERTYDESCRIPTION_ADDRESSTYPE = "MAILLIST_PROPERTYDESCRIPTION_ADDRESSTYPE";
        public const string MAILLIST_PROPERTYDESCRIPTION_BODY = "MAILLIST_PROPERTYDESCRIPTION_BODY";
        public const string MAILLIST_PROPERTYDESCRIPTION_DELETED = "MAILLIST_PROPERTYDESCRIPTION_DELETED";
        public const string MAILLIST_PROPERTYDESCRIPTION_EMAIL = "MAILLIST_PROPERTYDESCRIPTION_EMAIL";
        public const string MAILLIST_PROPERTYDESCRIPTION_ENCRYPTED = "MAILLIST_PROPERTYDESCRIPTION_ENCRYPTED";
        public const string MAILLIST_PROPERTYDESCRIPTION_FROM = "MAILLIST_PROPERTYDESCRIPTION_FROM";
        public const string MAILLIST_PROPERTYDESCRIPTION_HASATTACHMENT = "MAILLIST_PROPERTYDESCRIPTION_HASATTACHMENT";
        public const string MAILLIST_PROPERTYDESCRIPTION_HTML = "MAILLIST_PROPERTYDESCRIPTION_HTML";
        public const string MAILLIST_PROPERTYDESCRIPTION_IMPORTANCE = "MAILLIST_PROPERTYDESCRIPTION_IMPORTANCE";
        public const string MAILLIST_PROPERTYDESCRIPTION_MSGCLASS = "MAILLIST_PROPERTYDESCRIPTION_MSGCLASS";
        public const string MAILLIST_PROPERTYDESCRIPTION_MSGHEADERID = "MAILLIST_PROPERTYDESCRIPTION_MSGHEADERID";
        public const string MAILLIST_PROPERTYDESCRIPTION_MSGSIZE = "MAILLIST_PROPERTYDESCRIPTION_MSGSIZE";
        public const string MAILLIST_PROPERTYDESCRIPTION_NAME = "MAILLIST_PROPERTYDESCRIPTION_NAME";
        public const string MAILLIST_PROPERTYDESCRIPTION_READ = "MAILLIST_PROPERTYDESCRIPTION_READ";
        public const string MAILLIST_PROPERTYDESCRIPTION_RECEIVED = "MAILLIST_PROPERTYDESCRIPTION_RECEIVED";
        public const string MAILLIST_PROPERTYDESCRIPTION_RTF = "MAILLIST_PROPERTYDESCRIPTION_RTF";
        public const string MAILLIST_PROPERTYDESCRIPTION_SENT = "MAILLIST_PROPERTYDESCRIPTION_SENT";
        public const string MAILLIST_PROPERTYDESCRIPTION_SUBJECT = "MAILLIST_PROPERTYDESCRIPTION_SUBJECT";
        public const string MAILLIST_PROPERTYDESCRIPTION_TO = "MAILLIST_PROPERTYDESCRIPTION_TO";
        #endregion PropertyDescription
        #region ToolsStrip
        /// <summary>
        /// SWITCHVIEW sits under MAILLIST_TOOLSTRIP, while NORMAL and CONVERSATION sit under
        /// MAILLIST_TOOLSTRIPMENU. The three are independent strings.
        /// </summary>
        public const string MAILLIST_TOOLSTRIP_SWITCHVIEW = "MAILLIST_TOOLSTRIP_SWITCHVIEW";
        public const string MAILLIST_TOOLSTRIPMENU_NORMAL = "MAILLIST_TOOLSTRIPMENU_NORMAL";
        public const string MAILLIST_TOOLSTRIPMENU_CONVERSATION = "MAILLIST_TOOLSTRIPMENU_CONVERSATION";
        #endregion ToolsStrip
        #endregion MailList
        #region CasePathInfo
        /// <summary>
        /// The HEADERTEXT and NOTE labels each have a _COLLECTION variant at 576 and 577. Each
        /// variant is a separate literal, not built from its base string.
        /// </summary>
        public const string CASEPATHINFO_LABEL_HEADERTEXT = "CASEPATHINFO_LABEL_HEADERTEXT";
        public const string CASEPATHINFO_LABEL_NOTE = "CASEPATHINFO_LABEL_NOTE";
        public const string CASEPATHINFO_LABEL_SELECTPATH = "CASEPATHINFO_LABEL_SELECTPATH";

        public const string CASEPATHINFO_LABEL_HEADERTEXT_COLLECTION = "CASEPATHINFO_LABEL_HEADERTEXT_COLLECTION";
        public const string CASEPATHINFO_LABEL_NOTE_COLLECTION = "CASEPATHINFO_LABEL_NOTE_COLLECTION";

        #endregion
        #region AllFileMode
        #region ColumnNames
        /// <summary>
        /// Each column display name value equals its identifier. The group runs through
        /// UPLOADSTATUS at 596, and blank lines between entries do not affect the constants.
        /// </summary>
        public const string ALLFILE_COLUMNDISPLAYNAME_FILEPATH = "ALLFILE_COLUMNDISPLAYNAME_FILEPATH";
        public const string ALLFILE_COLUMNDISPLAYNAME_FILENAME = "ALLFILE_COLUMNDISPLAYNAME_FILENAME";
        public const string ALLFILE_COLUMNDISPLAYNAME_SIZE = "ALLFILE_COLUMNDISPLAYNAME_SIZE";
        public const string ALLFILE_COLUMNDISPLAYNAME_TYPE = "ALLFILE_COLUMNDISPLAYNAME_TYPE";
        public const string ALLFILE_COLUMNDISPLAYNAME_STATUS = "ALLFILE_COLUMNDISPLAYNAME_STATUS";
        public const string ALLFILE_COLUMNDISPLAYNAME_PERCENT = "ALLFILE_COLUMNDISPLAYNAME_PERCENT";                
        public const string ALLFILE_COLUMNDISPLAYNAME_SCANMODE = "ALLFILE_COLUMNDISPLAYNAME_SCANMODE";
        public const string ALLFILE_COLUMNDISPLAYNAME_MAILCOUNT = "ALLFILE_COLUMNDISPLAYNAME_MAILCOUNT";

        public const string ALLFILE_COLUMNDISPLAYNAME_STARTTIME = "ALLFILE_COLUMNDISPLAYNAME_STARTTIME";
        public const string ALLFILE_COLUMNDISPLAYNAME_ENDTIME = "ALLFILE_COLUMNDISPLAYNAME_ENDTIME";

        public const string ALLFILE_COLUMNDISPLAYNAME_FILECOUNT = "ALLFILE_COLUMNDISPLAYNAME_FILECOUNT";

        public const string ALLFILE_COLUMNDISPLAYNAME_UPLOADSTATUS = "ALLFILE_COLUMNDISPLAYNAME_UPLOADSTATUS";
        #endregion ColumnNames

        /// <summary>
        /// The rest of the AllFileMode region holds labels, tabs, buttons, a check box and server
        /// option strings, and each value equals its identifier.
        /// </summary>
        public const string ALLFILE_LABLE_NOTE = "ALLFILE_LABLE_NOTE";


        public const string ALLFILE_TAB_FILE = "ALLFILE_TAB_FILE";
        public const string ALLFILE_TAB_DASHBOARD = "ALLFILE_TAB_DASHBOARD";

        /// <summary>
        /// ALLFILE_BUTTON_VIEW_SINGLE and ALLFILE_BUTTON_VIEW_ALL differ only in their last word,
        /// so a comparison between them is false.
        /// </summary>
        public const string ALLFILE_BUTTON_VIEW_SINGLE = "ALLFILE_BUTTON_VIEW_SINGLE";
        public const string ALLFILE_BUTTON_VIEW_ALL = "ALLFILE_BUTTON_VIEW_ALL";

        public const string ALLFILE_BUTTON_REFRESH = "ALLFILE_BUTTON_REFRESH";

        public const string ALLFILE_CKBOX_AUTO_REFRESH = "ALLFILE_CKBOX_AUTO_REFRESH";

        /// <summary>
        /// SERVEROPTION_HEADER_LBL, SERVEROPTION_IPADDRESS_LBL and SERVEROPTION_CONNECT_BTN end in
        /// LBL or BTN, unlike most constants in the class. Each value still equals its identifier.
        /// </summary>
        public const string SERVEROPTION_HEADER_LBL = "SERVEROPTION_HEADER_LBL";

        public const string SERVEROPTION_IPADDRESS_LBL = "SERVEROPTION_IPADDRESS_LBL";

        public const string SERVEROPTION_CONNECT_BTN = "SERVEROPTION_CONNECT_BTN";

        /// <summary>
        /// These two constants are internal, like the five at the top of the class, and carry no
        /// form prefix. CONNECTION_CONNECTED and CONNECTION_DISCONNECTED are distinct values.
        /// </summary>
        internal const string CONNECTION_CONNECTED = "CONNECTION_CONNECTED";
        internal const string CONNECTION_DISCONNECTED = "CONNECTION_DISCONNECTED";


        #endregion
        #region AllE01FileMode

        /// <summary>
        /// Each E01 constant has a value equal to its identifier. The CANCEL and SCAN entries share
        /// the E01FILEDETAILS part of the name with the HEADER entry.
        /// </summary>
        public const string ALLE01FILE_COLUMNDISPLAYNAME_E01FILEPATH = "ALLE01FILE_COLUMNDISPLAYNAME_E01FILEPATH";
        public const string ALLE01FILE_COLUMNDISPLAYNAME_E01FILEDETAILS_HEADER = "ALLE01FILE_COLUMNDISPLAYNAME_E01FILEDETAILS_HEADER";
        public const string ALLE01FILE_COLUMNDISPLAYNAME_E01FILEDETAILS_CANCEL = "ALLE01FILE_COLUMNDISPLAYNAME_E01FILEDETAILS_CANCEL";
        public const string ALLE01FILE_COLUMNDISPLAYNAME_E01FILEDETAILS_SCAN = "ALLE01FILE_COLUMNDISPLAYNAME_E01FILEDETAILS_SCAN";
        #endregion
        #region Dashboard

        /// <summary>
        /// The three dashboard column values are separate from the ViewLog column values below,
        /// even where both end in DESCRIPTION or EVENTTIME.
        /// </summary>
        public const string DASH_COLUMNDISPLAYNAME_CATEGORY = "DASH_COLUMNDISPLAYNAME_CATEGORY";
        public const string DASH_COLUMNDISPLAYNAME_DESCRIPTION = "DASH_COLUMNDISPLAYNAME_DESCRIPTION";
        public const string DASH_COLUMNDISPLAYNAME_EVENTTIME = "DASH_COLUMNDISPLAYNAME_EVENTTIME";
        #endregion
        #region ViewLog

        /// <summary>
        /// The ViewLog region holds three column names, then seven tab page names. Each value
        /// equals its identifier.
        /// </summary>
        public const string VIEWLOG_COLUMNDISPNAME_DESCRIPTION = "VIEWLOG_COLUMNDISPNAME_DESCRIPTION";
        public const string VIEWLOG_COLUMNDISPNAME_EVENTTIME = "VIEWLOG_COLUMNDISPNAME_EVENTTIME";
        public const string VIEWLOG_COLUMNDISPNAME_USERNAME = "VIEWLOG_COLUMNDISPNAME_USERNAME";
        public const string VIEWLOG_TABPAGE_SCAN = "VIEWLOG_TABPAGE_SCAN";
        public const string VIEWLOG_TABPAGE_BOOKMARK = "VIEWLOG_TABPAGE_BOOKMARK";
        public const string VIEWLOG_TABPAGE_PRIVILEGE = "VIEWLOG_TABPAGE_PRIVILEGE";
        public const string VIEWLOG_TABPAGE_EXPORT = "VIEWLOG_TABPAGE_EXPORT";
        public const string VIEWLOG_TABPAGE_SEARCH = "VIEWLOG_TABPAGE_SEARCH";
        public const string VIEWLOG_TABPAGE_GENERAL = "VIEWLOG_TABPAGE_GENERAL";
        public const string VIEWLOG_TABPAGE_NOT_INDEXED = "VIEWLOG_TABPAGE_NOT_INDEXED";
        #endregion
        #region ViewDupMail

        /// <summary>
        /// VIEWDUPMAIL_COLDISPNAME_FOLDERNAME and VIEWDUPMAIL_COLDISPNAME_FOLDERPATH differ only in
        /// their last word. VIEWDUPMAIL_LABLE_HEADERTEXT uses LABLE in both identifier and value.
        /// </summary>
        public const string VIEWDUPMAIL_COLDISPNAME_FILEPATH = "VIEWDUPMAIL_COLDISPNAME_FILEPATH";
        public const string VIEWDUPMAIL_COLDISPNAME_FOLDERNAME = "VIEWDUPMAIL_COLDISPNAME_FOLDERNAME";
        public const string VIEWDUPMAIL_COLDISPNAME_FOLDERPATH = "VIEWDUPMAIL_COLDISPNAME_FOLDERPATH";
        public const string VIEWDUPMAIL_COLDISPNAME_MD5 = "VIEWDUPMAIL_COLDISPNAME_MD5";
        public const string VIEWDUPMAIL_LABLE_HEADERTEXT = "VIEWDUPMAIL_LABLE_HEADERTEXT";
        #endregion

        #region ContextMenu
        /// <summary>
        /// Most context menu values equal their identifiers. The three exceptions at 672, 673 and
        /// 676 use values that belong to OUTLOOKVIEWFORM constants, so those menu entries share
        /// their string with a tool strip entry.
        /// </summary>
        public const string CONTEXT_MENU_DELETE = "CONTEXT_MENU_DELETE";
        public const string CONTEXT_MENU_DELETE_CURRENT = "CONTEXT_MENU_DELETE_CURRENT";
        public const string CONTEXT_MENU_DELETE_SELECTED = "CONTEXT_MENU_DELETE_SELECTED";
        /// <summary>
        /// The EXPORT context entries, including EXPORT_AS_MAIL and EXPORT_AS_ATTACHMENT, are
        /// independent of COMMON_ACTION_EXPORTCSV and OUTLOOKVIEWFORM_TOOLSTRIPMENUBUTTON_EXPORT.
        /// </summary>
        public const string CONTEXT_MENU_EXPORT = "CONTEXT_MENU_EXPORT";
        public const string CONTEXT_MENU_EXPORT_CURRENT = "CONTEXT_MENU_EXPORT_CURRENT";
        public const string CONTEXT_MENU_EXPORT_SELECTED = "CONTEXT_MENU_EXPORT_SELECTED";
        public const string CONTEXT_MENU_EXPORT_AS_MAIL = "CONTEXT_MENU_EXPORT_AS_MAIL";
        public const string CONTEXT_MENU_EXPORT_AS_ATTACHMENT = "CONTEXT_MENU_EXPORT_AS_ATTACHMENT";
        /// <summary>
        /// The REVIEW context entries keep the CONTEXT_MENU_ prefix in their values. They share no
        /// string with the SENDREVIEWFORM constants.
        /// </summary>
        public const string CONTEXT_MENU_REVIEW = "CONTEXT_MENU_REVIEW";
        public const string CONTEXT_MENU_REVIEW_MAIL = "CONTEXT_MENU_REVIEW_MAIL";
        public const string CONTEXT_MENU_REVIEW_SHAREDLOC = "CONTEXT_MENU_REVIEW_SHAREDLOC";
        public const string CONTEXT_MENU_REVIEW_SMARTREVIEW = "CONTEXT_MENU_REVIEW_SMARTREVIEW";
        public const string CONTEXT_MENU_COMMENTS = "CONTEXT_MENU_COMMENTS";
        /// <summary>
        /// The value is "OUTLOOKVIEWFORM_TOOLSTRIPMENU_PRIVILEGE", the same string as the constant
        /// at 266. The two constants are equal, and changing either literal alone separates them.
        /// </summary>
        public const string CONTEXT_MENU_MARK_PRIVILEGE = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_PRIVILEGE";
        /// <summary>
        /// The value is "OUTLOOKVIEWFORM_TOOLSTRIPMENU_REMOVEPRIVILEGE", the same string as the
        /// constant at 267. Code comparing the two gets true.
        /// </summary>
        public const string CONTEXT_MENU_UNMARK_PRIVILEGE = "OUTLOOKVIEWFORM_TOOLSTRIPMENU_REMOVEPRIVILEGE";
        public const string CONTEXT_MENU_SEARCH = "CONTEXT_MENU_SEARCH";
        public const string CONTEXT_MENU_VIEW = "CONTEXT_MENU_VIEW";
        /// <summary>
        /// The value is "OUTLOOKVIEWFORM_TOOLSTRIPMENUBUTTON_ADDTOEVIDENCE", the same string as the
        /// constant at 300. BOOKMARK_CURRENT and BOOKMARK_SELECTED just below use their own
        /// identifiers as values.
        /// </summary>
        public const string CONTEXT_MENU_BOOKMARK = "OUTLOOKVIEWFORM_TOOLSTRIPMENUBUTTON_ADDTOEVIDENCE";
        public const string CONTEXT_MENU_BOOKMARK_CURRENT = "CONTEXT_MENU_BOOKMARK_CURRENT";
        public const string CONTEXT_MENU_BOOKMARK_SELECTED = "CONTEXT_MENU_BOOKMARK_SELECTED";
        /// <summary>
        /// RESTART, REMOVE and STOP close the context menu group. CONTEXT_MENU_STOP is distinct
        /// from COMMON_ACTION_STOP and from the other stop strings in the class.
        /// </summary>
        public const string CONTEXT_MENU_RESTART = "CONTEXT_MENU_RESTART";
        public const string CONTEXT_MENU_REMOVE = "CONTEXT_MENU_REMOVE";
        public const string CONTEXT_MENU_STOP = "CONTEXT_MENU_STOP";
        #endregion ContextMenu

        #region ExportPDF
        /// <summary>
        /// Each ExportPDF value equals its identifier. The prefix then names the control kind,
        /// CHKBX, GRBOX or RDB, before the setting.
        /// </summary>
        public const string EXPORTPDFOPTION_LABEL_HEADERTEXT = "EXPORTPDFOPTION_LABEL_HEADERTEXT";
        public const string EXPORTPDFOPTION_CHKBX_TOP = "EXPORTPDFOPTION_CHKBX_TOP";
        public const string EXPORTPDFOPTION_CHKBX_BOTTOM = "EXPORTPDFOPTION_CHKBX_BOTTOM";
        public const string EXPORTPDFOPTION_CHKBX_LEFT = "EXPORTPDFOPTION_CHKBX_LEFT";
        public const string EXPORTPDFOPTION_CHKBX_RIGHT = "EXPORTPDFOPTION_CHKBX_RIGHT";
        public const string EXPORTPDFOPTION_GRBOX_SIZE = "EXPORTPDFOPTION_GRBOX_SIZE";
        public const string EXPORTPDFOPTION_GRBOX_ORIENTATION = "EXPORTPDFOPTION_GRBOX_ORIENTATION";
        public const string EXPORTPDFOPTION_GRBOX_MARGIN = "EXPORTPDFOPTION_GRBOX_MARGIN";
        /// <summary>
        /// PORTRAIT and LANDSCAPE are two radio button strings. Like the other values in this
        /// class, they are plain literals with no link to any enum.
        /// </summary>
        public const string EXPORTPDFOPTION_RDB_PORTRAIT = "EXPORTPDFOPTION_RDB_PORTRAIT";
        public const string EXPORTPDFOPTION_RDB_LANDSCAPE = "EXPORTPDFOPTION_RDB_LANDSCAPE";
        #endregion ExportPDF

        /// <summary>
        /// These four constants sit after the ExportPDF region and outside any inner region, though
        /// still inside the outer ResourceMapper region. Each value equals its identifier.
        /// </summary>
        public const string LOTUSNOTESPATH_LBLHEADER = "LOTUSNOTESPATH_LBLHEADER";
        public const string LOTUSNOTESPATH_LBLFILEPATH = "LOTUSNOTESPATH_LBLFILEPATH";
        public const string LOTUSNOTESPATH_BTNBROWSE = "LOTUSNOTESPATH_BTNBROWSE";
        public const string LOTUSNOTESPATH_BTNSAVE = "LOTUSNOTESPATH_BTNSAVE";
        #endregion ResourceMapper
    }
}
