/*
 * Holds a reader ID and a mail ID as strings, both starting empty rather than null.
 */
using SysFramework.Tools.SysDataGridView;

namespace MailExaminer.UserControls
{
    class DupMailInfo
    {
        internal string strReaderID;
        internal string strMailID;
        public DupMailInfo()
        {
            strReaderID = string.Empty;
            strMailID = string.Empty;
        }
    }
}
