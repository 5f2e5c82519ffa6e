using System;
using System.Linq;
using System.Text;

namespace MailExaminer.Classes
{
    /// <summary>
    /// Each nested class groups the captions for one grid. Every property looks its caption up
    /// again on each read and never caches it, so a caption read after the user changes language
    /// comes back in the new language. A caption already copied into a grid header does not update
    /// itself; the header has to be read again.
    /// </summary>
    class Column_Display
    {
        /// <summary>
        /// Class to initialize Locale Manager for Culture support 
        /// </summary>
        public static SYSLocalLibrary.ClassResourceManager LocaleManager = MessageClass.LocaleManager;
        #region AllFileColumn_DisplayName
        /// <summary>
        /// Captions for the scanned-file grid. Every key begins with ALLFILE_COLUMNDISPLAYNAME_,
        /// and several of them are shared with the disk-image grid.
        /// </summary>
        internal class AllFileColumn_DisplayName
        {

            /// <summary>
            /// To get Localized String from File Path column
            /// </summary>
            public static string FILEPATH
            {
                get
                {
                    // The lookup key has to match an entry in the resource files exactly. The
                    // language comes from MessageClass.str_SelectedLanguage at the moment of the
                    // call, not from the thread culture.
                    return LocaleManager.GetString("ALLFILE_COLUMNDISPLAYNAME_FILEPATH", MessageClass.str_SelectedLanguage);

                }
            }
            /// <summary>
            /// To get Localized String from File Name Column
            /// </summary>
            public static string FILENAME
            {
                get
                {
                    return LocaleManager.GetString("ALLFILE_COLUMNDISPLAYNAME_FILENAME", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get Localized String from Size Column
            /// </summary>
            public static string SIZE
            {
                get
                {
                    return LocaleManager.GetString("ALLFILE_COLUMNDISPLAYNAME_SIZE", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get Localized String from Type Column
            /// </summary>
            public static string TYPE
            {
                get
                {
                    return LocaleManager.GetString("ALLFILE_COLUMNDISPLAYNAME_TYPE", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get Localized String from Scan Mode Column
            /// </summary>
            public static string SCANMODE
            {
                get
                {
                    return LocaleManager.GetString("ALLFILE_COLUMNDISPLAYNAME_SCANMODE", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get Localized String from Status Column
            /// </summary>
            public static string STATUS
            {
                get
                {
                    return LocaleManager.GetString("ALLFILE_COLUMNDISPLAYNAME_STATUS", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from Percentage Column
            /// </summary>
            public static string PERCENT
            {
                get
                {

                    return LocaleManager.GetString("ALLFILE_COLUMNDISPLAYNAME_PERCENT", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from File count Column
            /// </summary>
            public static string FILECOUNT
            {
                get
                {

                    return LocaleManager.GetString("ALLFILE_COLUMNDISPLAYNAME_FILECOUNT", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from Mail count Column
            /// </summary>
            public static string MAILCOUNT
            {
                get
                {

                    return LocaleManager.GetString("ALLFILE_COLUMNDISPLAYNAME_MAILCOUNT", MessageClass.str_SelectedLanguage);
                }
            }

            /// <summary>
            /// To get the Localized String from Start Time Column
            /// </summary>
            public static string STARTTIME
            {
                get
                {

                    return LocaleManager.GetString("ALLFILE_COLUMNDISPLAYNAME_STARTTIME", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from End Time Column
            /// </summary>
            public static string ENDTIME
            {
                get
                {

                    return LocaleManager.GetString("ALLFILE_COLUMNDISPLAYNAME_ENDTIME", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get Localized String from Status Column
            /// </summary>
            public static string UPLOADSTATUS
            {
                get
                {
                    // This key is defined only in this class. AllE01FileColumn_DisplayName has no
                    // upload status caption.
                    return LocaleManager.GetString("ALLFILE_COLUMNDISPLAYNAME_UPLOADSTATUS", MessageClass.str_SelectedLanguage);
                }
            }
        }
        #endregion

        #region AllE01FileColumn_DisplayName
        /// <summary>
        /// Most captions here reuse the ALLFILE_ keys of AllFileColumn_DisplayName, so the
        /// disk-image grid and the scanned-file grid always show the same text for those columns.
        /// Changing one of those resource entries changes both grids. Only E01FILEPATH has its own
        /// key.
        /// </summary>
        internal class AllE01FileColumn_DisplayName
        {
            /// <summary>
            /// To get Localized String from File Path column
            /// </summary>
            public static string FILEPATH
            {
                get
                {
                    // This uses the same key as AllFileColumn_DisplayName.FILEPATH, so both grids
                    // show identical text for this column.
                    return LocaleManager.GetString("ALLFILE_COLUMNDISPLAYNAME_FILEPATH", MessageClass.str_SelectedLanguage);

                }
            }
            /// <summary>
            /// To get Localized String from File Name Column
            /// </summary>
            public static string FILENAME
            {
                get
                {
                    return LocaleManager.GetString("ALLFILE_COLUMNDISPLAYNAME_FILENAME", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get Localized String from Size Column
            /// </summary>
            public static string SIZE
            {
                get
                {
                    return LocaleManager.GetString("ALLFILE_COLUMNDISPLAYNAME_SIZE", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get Localized String from Type Column
            /// </summary>
            public static string TYPE
            {
                get
                {
                    return LocaleManager.GetString("ALLFILE_COLUMNDISPLAYNAME_TYPE", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from File count Column
            /// </summary>
            public static string FILECOUNT
            {
                get
                {

                    return LocaleManager.GetString("ALLFILE_COLUMNDISPLAYNAME_FILECOUNT", MessageClass.str_SelectedLanguage);
                }
            }

            /// <summary>
            /// To get Localized String from Scan Mode Column
            /// </summary>
            public static string SCANMODE
            {
                get
                {
                    return LocaleManager.GetString("ALLFILE_COLUMNDISPLAYNAME_SCANMODE", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get Localized String from Status Column
            /// </summary>
            public static string STATUS
            {
                get
                {
                    return LocaleManager.GetString("ALLFILE_COLUMNDISPLAYNAME_STATUS", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from Percentage Column
            /// </summary>
            public static string PERCENT
            {
                get
                {

                    return LocaleManager.GetString("ALLFILE_COLUMNDISPLAYNAME_PERCENT", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get Localized String from File Path column
            /// </summary>
            public static string E01FILEPATH
            {
                get
                {
                    // This is the one key in this class that AllFileColumn_DisplayName does not
                    // share. It lets the image path column carry its own caption, separate from
                    // the FILEPATH caption above.
                    return LocaleManager.GetString("ALLE01FILE_COLUMNDISPLAYNAME_E01FILEPATH", MessageClass.str_SelectedLanguage);

                }
            }
            /// <summary>
            /// To get the Localized String from Start Time Column
            /// </summary>
            public static string STARTTIME
            {
                get
                {

                    return LocaleManager.GetString("ALLFILE_COLUMNDISPLAYNAME_STARTTIME", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from End Time Column
            /// </summary>
            public static string ENDTIME
            {
                get
                {

                    return LocaleManager.GetString("ALLFILE_COLUMNDISPLAYNAME_ENDTIME", MessageClass.str_SelectedLanguage);
                }
            }
        }
        #endregion

        #region DashBoardLogs_DisplayName
        /// <summary>
        /// The dashboard keys begin with DASH_. Their DESCRIPTION and EVENTTIME are separate from
        /// the ViewLogColumn_DisplayName keys of the same names.
        /// </summary>
        internal class DashBoardLogs_DisplayName
        {
            /// <summary>
            /// To get the Localized String from Category Column 
            /// </summary>
            public static string CATEGORY
            {
                get
                {

                    return LocaleManager.GetString("DASH_COLUMNDISPLAYNAME_CATEGORY", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from Description Column 
            /// </summary>
            public static string DESCRIPTION
            {
                get
                {
                    return LocaleManager.GetString("DASH_COLUMNDISPLAYNAME_DESCRIPTION", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from Event Tiem Column 
            /// </summary>
            public static string EVENTTIME
            {
                get
                {
                    return LocaleManager.GetString("DASH_COLUMNDISPLAYNAME_EVENTTIME", MessageClass.str_SelectedLanguage);
                }
            }
        }
        #endregion

        #region ViewLogColumn_DisplayName
        /// <summary>
        /// The activity log keys use the COLUMNDISPNAME spelling, not COLUMNDISPLAYNAME. Resource
        /// entries must be added with this exact spelling or the lookup will not match.
        /// </summary>
        internal class ViewLogColumn_DisplayName
        {
            /// <summary>
            /// To get the Localized String from Description Column name
            /// </summary>
            public static string DESCRIPTION
            {
                get
                {
                    return LocaleManager.GetString("VIEWLOG_COLUMNDISPNAME_DESCRIPTION", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from Event Time Column name
            /// </summary>
            public static string EVENTTIME
            {
                get
                {
                    return LocaleManager.GetString("VIEWLOG_COLUMNDISPNAME_EVENTTIME", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from User Name Column name
            /// </summary>
            public static string USERNAME
            {
                get
                {
                    return LocaleManager.GetString("VIEWLOG_COLUMNDISPNAME_USERNAME", MessageClass.str_SelectedLanguage);
                }
            }
        }
        #endregion
        #region ViewDupMailCol_DisplayName
        /// <summary>
        /// The duplicate-mail grid uses VIEWDUPMAIL_COLDISPNAME_ keys and shares none with the
        /// scanned-file FILEPATH, so its path caption can differ.
        /// </summary>
        internal class ViewDupMailCol_DisplayName
        {
            /// <summary>
            /// To get the Localized String from File Path column
            /// </summary>
            public static string FILEPATH
            {
                get
                {
                    return LocaleManager.GetString("VIEWDUPMAIL_COLDISPNAME_FILEPATH", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            ///  To get the Localized String from Folder Name column
            /// </summary>
            public static string FOLDERNAME
            {
                get
                {
                    return LocaleManager.GetString("VIEWDUPMAIL_COLDISPNAME_FOLDERNAME", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from Folder Path column
            /// </summary>
            public static string FOLDERPATH
            {
                get
                {
                    return LocaleManager.GetString("VIEWDUPMAIL_COLDISPNAME_FOLDERPATH", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from MD5 column
            /// </summary>
            public static string MD5
            {
                get
                {
                    return LocaleManager.GetString("VIEWDUPMAIL_COLDISPNAME_MD5", MessageClass.str_SelectedLanguage);
                }
            }
        }
        #endregion

        #region MailsGridColDispNames
        /// <summary>
        /// These properties are internal rather than public, unlike the scanned-file and log
        /// classes. They are reached only from inside this assembly.
        /// </summary>
        internal class MailsGridColDispNames
        {
            /// <summary>
            /// To get the Localized String from MAIL ID grid column
            /// </summary>
            internal static string MAIL_ID
            {
                get
                {
                    // The key names the complete mail id, not just "MAIL_ID". A rename on either
                    // side must keep the property and the resource key in step.
                    return LocaleManager.GetString("CS_MAILSGRIDCOLDISPNAME_COMPLETEMAILID", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from SELECT ALL grid column
            /// </summary>
            internal static string SELECT_ALL
            {
                get
                {
                    return LocaleManager.GetString("CS_MAILSGRIDCOLDISPNAME_SELECTALL", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from ATTACHMENT grid column
            /// </summary>
            internal static string ATTACHMENT
            {
                get
                {
                    return LocaleManager.GetString("CS_MAILSGRIDCOLDISPNAME_ATTACHMENT", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from SUBJECT grid column
            /// </summary>
            internal static string SUBJECT
            {
                get
                {
                    return LocaleManager.GetString("CS_MAILSGRIDCOLDISPNAME_SUBJECT", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from FROM grid column
            /// </summary>
            internal static string FROM
            {
                get
                {
                    return LocaleManager.GetString("CS_MAILSGRIDCOLDISPNAME_FROM", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from TO grid column
            /// </summary>
            internal static string TO
            {
                get
                {
                    return LocaleManager.GetString("CS_MAILSGRIDCOLDISPNAME_TO", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from SENT grid column
            /// </summary>
            internal static string SENT
            {
                get
                {
                    return LocaleManager.GetString("CS_MAILSGRIDCOLDISPNAME_SENT", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from RECEIVED
            /// </summary>
            internal static string RECEIVED
            {
                get
                {
                    return LocaleManager.GetString("CS_MAILSGRIDCOLDISPNAME_RECEIVED", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from LAST MODIFIED grid column
            /// </summary>
            internal static string LAST_MODIFIED
            {
                get
                {
                    return LocaleManager.GetString("CS_MAILSGRIDCOLDISPNAME_LASTMODIFIED", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from Size grid column
            /// </summary>
            internal static string SIZE
            {
                get
                {
                    // The key carries a KB suffix, so the caption text states the unit. Whatever
                    // fills this column has to put its values in the unit the caption names.
                    return LocaleManager.GetString("CS_MAILSGRIDCOLDISPNAME_SIZEKB", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from CREATED
            /// </summary>
            internal static string CREATED
            {
                get
                {
                    return LocaleManager.GetString("CS_MAILSGRIDCOLDISPNAME_CREATED", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from REVIEW STATUS grid column
            /// </summary>
            internal static string REVIEW_STATUS
            {
                get
                {
                    // This is separate from the attachment grid's REVIEW_STATUS key. Editing one
                    // resource entry leaves the other grid's caption as it was.
                    return LocaleManager.GetString("CS_MAILSGRIDCOLDISPNAME_REVIEW_STATUS", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from COMMENTS grid column
            /// </summary>
            internal static string COMMENTS
            {
                get
                {
                    return LocaleManager.GetString("CS_MAILSGRIDCOLDISPNAME_COMMENTS", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from IMPORTANCE grid column
            /// </summary>
            internal static string IMPORTANCE
            {
                get
                {
                    return LocaleManager.GetString("CS_MAILSGRIDCOLDISPNAME_IMPORTANCE", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String for MD5 grid column
            /// </summary>
            internal static string MD5
            {
                get
                {
                    // This key differs from VIEWDUPMAIL_COLDISPNAME_MD5, so the mail grid and the
                    // duplicate-mail grid each keep their own MD5 caption.
                    return LocaleManager.GetString("CS_MAILSGRIDCOLDISPNAME_MD5", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from OCCURRENCE grid column
            /// </summary>
            internal static string OCCURRENCE
            {
                get
                {
                    return LocaleManager.GetString("CS_MAILSGRIDCOLDISPNAME_OCCURRENCE", MessageClass.str_SelectedLanguage);
                }
            }
        }
        #endregion

        #region AttachmentsGridColDispNames
        /// <summary>
        /// Each key begins with CS_ATTACHMENTGRIDCOLDISPNAME_. REVIEW_STATUS, COMMENTS and
        /// IMPORTANCE use their own keys, separate from the mail grid's keys of the same names, so
        /// the two grids can be given different wording.
        /// </summary>
        internal class AttachmentsGridColDispNames
        {
            /// <summary>
            /// To get Attachment Name
            /// </summary>
            internal static string ATTACHMENT_NAME
            {
                get
                {
                    return LocaleManager.GetString("CS_ATTACHMENTGRIDCOLDISPNAME_ATTACH_NAME", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get Attachment Source Folder Path
            /// </summary>
            internal static string FOLDER_PATH
            {
                get
                {
                    return LocaleManager.GetString("CS_ATTACHMENTGRIDCOLDISPNAME_FOLDER_PATH", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get Subject of a Mail having the Attachment
            /// </summary>
            internal static string MAIL_SUBJECT
            {
                get
                {
                    return LocaleManager.GetString("CS_ATTACHMENTGRIDCOLDISPNAME_MAIL_SUBJECT", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get Attachment Source File Name
            /// </summary>
            internal static string SOURCE_FILE_NAME
            {
                get
                {
                    return LocaleManager.GetString("CS_ATTACHMENTGRIDCOLDISPNAME_SOURCE_FILE_NAME", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get Attachment Source File Size
            /// </summary>
            internal static string ATTACHMENT_SIZE
            {
                get
                {
                    return LocaleManager.GetString("CS_ATTACHMENTGRIDCOLDISPNAME_ATTACH_SIZE", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get Date and Time of a Mail having the Attachment
            /// </summary>
            internal static string DATE_TIME
            {
                get
                {
                    return LocaleManager.GetString("CS_ATTACHMENTGRIDCOLDISPNAME_DATE_TIME", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from REVIEW STATUS grid column
            /// </summary>
            internal static string REVIEW_STATUS
            {
                get
                {
                    return LocaleManager.GetString("CS_ATTACHMENTGRIDCOLDISPNAME_REVIEW_STATUS", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from COMMENTS grid column
            /// </summary>
            internal static string COMMENTS
            {
                get
                {
                    return LocaleManager.GetString("CS_ATTACHMENTGRIDCOLDISPNAME_COMMENTS", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from IMPORTANCE grid column
            /// </summary>
            internal static string IMPORTANCE
            {
                get
                {
                    return LocaleManager.GetString("CS_ATTACHMENTGRIDCOLDISPNAME_IMPORTANCE", MessageClass.str_SelectedLanguage);
                }
            }
        }
        #endregion

        #region RecentCasesGridColDispNames
        /// <summary>
        /// Besides data columns, this grid has VIEW/EDIT, DELETE and EXPORT captions for its action
        /// columns. DELETE is also read through ConnectionClass.DELETE.
        /// </summary>
        internal class RecentCasesGridColDispNames
        {
            /// <summary>
            /// To get the Localized String from CASE NAME grid column
            /// </summary>
            internal static string CASE_NAME
            {
                get
                {
                    return LocaleManager.GetString("CS_RECENTCASEGRIDCOLDISPNAME_CASE_NAME", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from CASE DESCRIPTION grid column
            /// </summary>
            internal static string CASE_DESCRIPTION
            {
                get
                {
                    return LocaleManager.GetString("CS_RECENTCASEGRIDCOLDISPNAME_CASE_DESCRIPTION", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from CASE CREATED grid column
            /// </summary>
            internal static string CASE_CREATED
            {
                get
                {
                    return LocaleManager.GetString("CS_RECENTCASEGRIDCOLDISPNAME_CASE_CREATED", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from CASE MODIFIED grid column
            /// </summary>
            internal static string CASE_MODIFIED
            {
                get
                {
                    return LocaleManager.GetString("CS_RECENTCASEGRIDCOLDISPNAME_CASE_MODIFIED", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from INVESTIGATOR grid column
            /// </summary>
            internal static string INVESTIGATOR
            {
                get
                {
                    return LocaleManager.GetString("CS_RECENTCASEGRIDCOLDISPNAME_INVESTIGATOR", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from VIEW/EDIT grid column
            /// </summary>
            internal static string ViewOrEdit
            {
                get
                {
                    // The property name is in mixed case, but the key is in capitals. Anything
                    // that refers to this property has to use ViewOrEdit exactly as it is spelled.
                    return LocaleManager.GetString("CS_RECENTCASEGRIDCOLDISPNAME_VIEWOREDIT", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from DELETE grid column
            /// </summary>
            internal static string DELETE
            {
                get
                {
                    return LocaleManager.GetString("CS_RECENTCASEGRIDCOLDISPNAME_DELETE", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from EXPORT grid column
            /// </summary>
            internal static string EXPORT_CASE
            {
                get
                {
                    return LocaleManager.GetString("CS_RECENTCASEGRIDCOLDISPNAME_EXPORT_CASE", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get the Localized String from CASE DIRECTORY grid column
            /// </summary>
            internal static string CASE_DIRECTORY
            {
                get
                {
                    return LocaleManager.GetString("CS_RECENTCASEGRIDCOLDISPNAME_CASE_DIRECTORY", MessageClass.str_SelectedLanguage);
                }
            }
        }
        #endregion

        #region ConnectionClass

        /// <summary>
        /// This class holds the connected and disconnected status texts as well as a delete
        /// caption. The CONNECTION_ keys are separate from the grid column keys.
        /// </summary>
        internal class ConnectionClass
        {
            /// <summary>
            /// To get Localized Connected String 
            /// </summary>
            public static string Connected
            {
                get
                {
                    // The text is looked up again on each read, so a status label that is
                    // refreshed after a language change shows the new language.
                    return LocaleManager.GetString("CONNECTION_CONNECTED", MessageClass.str_SelectedLanguage);
                }
            }
            /// <summary>
            /// To get Localized Disconnected String 
            /// </summary>
            public static string Disconnected
            {
                get
                {
                    return LocaleManager.GetString("CONNECTION_DISCONNECTED", MessageClass.str_SelectedLanguage);
                }
            }

            /// <summary>
            /// To get Localized Delete String 
            /// </summary>
            internal static string DELETE
            {
                get
                {
                    // This reuses the recent-cases DELETE key rather than a CONNECTION_ key. It
                    // always returns the same text as RecentCasesGridColDispNames.DELETE, and
                    // renaming that resource entry affects both places.
                    return LocaleManager.GetString("CS_RECENTCASEGRIDCOLDISPNAME_DELETE", MessageClass.str_SelectedLanguage);
                }
            }
        }

        #endregion
    }
}
