using System;
using System.Windows.Forms;
using SysLicensGeneration;

namespace MailExaminer
{
    static class Program
    {
        /// <summary>
        /// Starts the main window as the full edition only when the licence utility reports a valid licence; else as the demo edition.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Forms.OutlookView(GetLicenceType(), null));
        }

        /// <summary>"FULL" when the licence utility reports a valid licence, else "DEMO".</summary>
        internal static string GetLicenceType()
        {
            return SysLicenseUtil.GetLicenseStatus() == LicenseStatus.Success ? "FULL" : "DEMO";
        }
    }
}
