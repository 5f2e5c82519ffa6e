/*
 * Holds readable format names under the same field names as ExtensionConstant, so a pattern and
 * its display name pair up by field name; for example, PST gives '*.pst' and 'Microsoft Outlook'.
 */
namespace MailExaminer.Classes
{
    using System.Resources;
    using System.Runtime.CompilerServices;

    public class FileTypeConstant
    {
        public static string PST = "Microsoft Outlook";
        public static string OST = "Exchange Offline Storage";
        public static string EDB = "Microsoft Exchange Server";
        public static string MBOX = "MBOX";
        public static string NSF = "Lotus Notes";
        /// <summary>
        /// The BAT field's display name pairs with the '*.tbb' pattern in ExtensionConstant, not
        /// with a .bat one.
        /// </summary>
        public static string BAT = "The BAT! Database";
        public static string Eudora = "Eudora Database";
        public static string IncrediMail = "IncrediMail 2.0";
        public static string DBX = "Outlook Express";
        public static string EML = "EML";
        public static string MSG = "MSG";
        public static string OLM = "Microsoft Outlook for Mac";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FileTypeConstant()
        {
        }
    }
}
