using TORTEZA.Reader;
using TORTEZA.FileSystemItems;
using log4net;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysReader2Helper;

namespace TORTEZA.MsgEngine
{
    /// <summary>
    /// One path is shared process-wide; setting it changes the value every reader sees, and it
    /// stays null until first set.
    /// </summary>
    internal class ReaderSettings
    {
        private static string tempMailPath;

        /// <summary>
        /// Get or Set the full temporary mail folder path.
        /// </summary>
        public static string TempMailPath
        {
            get { return ReaderSettings.tempMailPath; }
            set { ReaderSettings.tempMailPath = value; }
        }
    }
}
