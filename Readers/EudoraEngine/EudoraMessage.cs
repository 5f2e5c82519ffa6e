/*
 * Collects the fixed strings the Eudora reader relies on: the mailbox name, the folder-map file
 * name and folder marker, path separators, mailbox and table-of-contents file extensions, the
 * nickname folder and root address-book file names, and the field keys of contact records.
 */
#region Using Directives

#region System Defined NameSpaces

using System.Data.SqlClient;

#endregion

#region User Defined NameSpaces

using TORTEZA.FileSystemItems;
using TORTEZA.SysMessagingItems;

#endregion

#endregion


namespace TORTEZA.EudoraEngine
{
    /// <summary>
    /// This Class is used to implement Eudora Message
    /// </summary>
    /// <ClassInformation>
    /// Defined Class Name is EudoraMessage
    /// </ClassInformation>
    internal class EudoraMessage
    {
        #region Contants
        public const string MAILBOX_NAME = "Eudora";
        public const string DIR_FILE_NAME = "descmap.pce";
        public const string FOLDER_MARKER = "fol";
        /// <summary>
        /// In this regular string literal each pair of backslashes stands for one character, so
        /// MAILBOX_PATH_SEP is two backslashes and FOLDER_PATH_SEP below is one.
        /// </summary>
        public const string MAILBOX_PATH_SEP = "\\\\";
        public const string FOLDER_PATH_SEP = "\\";
        public const string TOC_FILE_EXTENSION = ".TOC";
        public const string MBX_FILE_EXTENSION = ".mbx";
        public const string EUDORA_CONTACT_FOLDER_NAME = "Eudora Nicknames";
        public const string EUDORA_CONTACT_SUB_FOLDER = "Nickname";
        public const string ROOT_ADDRESS_BOOK_FILE_NAME = "NNdbase";

        public const string CONTACT_FILE_EXTENSION = ".txt";
        public const string FIREST_NAME = "first";
        public const string LAST_NAME = "last";
        public const string FULL_NAME = "name";
        public const string HOME_ADDRESS = "address";
        public const string HOME_CITY = "city";
        public const string HOME_STATE = "state";
        public const string HOME_COUNTRY = "country";
        public const string HOME_POSTAL_CODE = "zip";
        public const string HOME_PHONE = "phone";
        public const string HOME_FAX = "fax";
        public const string HOME_MOBILE = "mobile";
        public const string HOME_WEB = "web";
        public const string TITLE = "title";
        public const string COMPANY = "company";
        /// <summary>
        /// Work keys are the home keys with a 2 appended, so address becomes address2 and zip
        /// becomes zip2, and the two lists must be changed in step.
        /// </summary>
        public const string WORK_ADDRESS = "address2";
        public const string WORK_CITY = "city2";
        public const string WORK_STATE = "state2";
        public const string WORK_COUNTRY = "country2";
        public const string WORK_POSTAL_CODE = "zip2";
        public const string WORK_PHONE = "phone2";
        public const string WORK_FAX = "fax2";
        public const string WORK_MOBILE = "mobile2";
        public const string WORK_WEB = "web2";
        public const string OTHER_MAIL_ADDRESS = "otheremail";
        public const string OTHER_PHONE = "otherphone";
        public const string OTHER_WEB = "otherweb";
        public const string Less_than = "<";
        /// <summary>
        /// Colon is a char while the brackets around it are strings, so it fits only where a single
        /// character is expected.
        /// </summary>
        public const char Colon = ':';
        public const string Greater_than = ">";
        #endregion
    }
}
