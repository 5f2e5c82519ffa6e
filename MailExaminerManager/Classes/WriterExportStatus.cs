/*
 * Holds four public fields with no logic; unset fields stay null or false.
 */
namespace MailExaminerManager.Classes
{
    class WriterExportStatus
    {
        public string FilePath;
        public bool ExportStatus;
        public string Subject;
        public string ReaderID;
    }
}
