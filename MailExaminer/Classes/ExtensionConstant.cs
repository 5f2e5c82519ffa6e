/*
 * Holds file-name search patterns, one per mail store format, each written as '*.' followed by an
 * extension.
 */
namespace MailExaminer.Classes
{
    using System.Runtime.CompilerServices;

    public class ExtensionConstant
    {
        /// <summary>
        /// These fields are static but not readonly, so any code can reassign a pattern and every
        /// later reader sees it.
        /// </summary>
        public static string PST = "*.pst";
        public static string OST = "*.ost";
        public static string EDB = "*.edb";
        public static string MBOX = "*.mbox";
        public static string NSF = "*.nsf";
        public static string BAT = "*.tbb";
        public static string Eudora = "*.mbx";
        public static string IncrediMail = "*.imm";
        public static string DBX = "*.dbx";
        public static string EML = "*.eml";
        public static string MSG = "*.msg";
        public static string OLM = "*.olm";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExtensionConstant()
        {
        }
    }
}
