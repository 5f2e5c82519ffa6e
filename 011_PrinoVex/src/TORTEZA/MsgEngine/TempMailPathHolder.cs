using TORTEZA.Reader;
using TORTEZA.MB.Logging;
using TORTEZA.FileSystemItems;
using log4net;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader.Reader2;
using TORTEZA.MboxEngine.MBoxHelper;
using TORTEZA.SysReader2Helper;

namespace TORTEZA.MsgEngine
{
    /// <summary>
    /// One path is shared process-wide; setting it changes the value every reader sees, and it
    /// stays null until first set.
    /// </summary>
    internal class TempMailPathHolder
    {
        private static string tempMailPath;

        /// <summary>
        /// Get or Set the full temporary mail folder path.
        /// </summary>
        public static string TempMailPath
        {
            get { return TempMailPathHolder.tempMailPath; }
            set { TempMailPathHolder.tempMailPath = value; }
        }
    }
}
