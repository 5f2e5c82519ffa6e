using TORTEZA.MailExaminerCommon;
using System.Windows.Forms;
using MailExaminerManager;
using Logger;
using TORTEZA.MessagingHelper;


namespace MailExaminerManager.Classes
{
    /// <summary>
    /// this class holds field names and settings used by the search
    /// </summary>
    class SearchMessage
    {
        /// <summary>
        /// These are static fields, not constants, so any code can reassign them at runtime and
        /// every reader then sees the new value.
        /// </summary>
        public static string ATTACHMENT = "ATTACHMENT";
        public static string ITEMTYPE = "ItemType";
        public static string FOLDER_ID = "m_strFolderID";
        public static string READER_ID = "m_strReaderID";
        public static string m_FiltersXMLFileName = @"IndexAttribute.xml";
        /// <summary>
        /// Indicate whether to show contacts
        /// </summary>
        internal static bool ShowContacts = false;

    }
}
