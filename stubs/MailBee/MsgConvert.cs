// Stand-in for MailBee.Outlook.MsgConvert (MailBee.NET Outlook converter): the licence key the writer sets.
namespace MailBee.Outlook
{
    /// <summary>EML/MSG converter settings.</summary>
    public class MsgConvert
    {
        /// <summary>The converter's licence key, set once before converting.</summary>
        public static string LicenseKey { get; set; }
    }
}
