using System.Configuration;

namespace MailExaminer.Classes
{
    /// <summary>
    /// Settings of the licence request mail (Help > Activate Product, "get a licence file") and whether a cancelled
    /// activation ends the program. The mail goes to the SMTP server the LicenceSmtpHost setting names.
    /// </summary>
    internal static class MessageClassLic
    {
        /// <summary>When set, cancelling the activation dialog ends the program; the demo edition goes on without it.</summary>
        internal static bool ActivalteLic = ReadBool("ActivateLicenceOnStart");

        internal static string SmtpHostName = Read("LicenceSmtpHost", "localhost");
        internal static string FromAddress = Read("LicenceMailFrom", "mailexaminer@localhost");
        internal static string Password = Read("LicenceMailPassword", string.Empty);
        internal static string ToAddress_Release = Read("LicenceMailTo", "licence@localhost");
        internal static string CCAddress_Release = Read("LicenceMailCc", "licence@localhost");
        internal static string ToAddress_Testing = Read("LicenceMailToTesting", "licence-test@localhost");
        internal static string CCAddress_Testing = Read("LicenceMailCcTesting", "licence-test@localhost");
        internal static string Subject = "Licence request";
        internal static string BodyMessage = "Please find the licence request attached.";

        private static string Read(string p_strKey, string p_strDefault)
        {
            string strValue = ConfigurationManager.AppSettings[p_strKey];
            return string.IsNullOrEmpty(strValue) ? p_strDefault : strValue;
        }

        private static bool ReadBool(string p_strKey)
        {
            bool blValue;
            return bool.TryParse(ConfigurationManager.AppSettings[p_strKey], out blValue) && blValue;
        }
    }
}
