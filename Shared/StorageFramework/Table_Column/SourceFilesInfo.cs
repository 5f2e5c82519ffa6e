/*
 * Defines the fixed set of scan states and upload actions for evidence sources. Each value is
 * paired, through a Description attribute, with the text kept in storage. Several spellings of one
 * scan state are aliases of a single value, so code that parses or compares any of them lands on
 * the same member and the same text.
 */
using System.ComponentModel;

namespace TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column
{
    /// <summary>
    /// Values stored in the SourceFiles table. The Description is the stored text; the spellings
    /// of one state share one value and one text.
    /// </summary>
    public class SourceFilesInfo
    {
        /// <summary>
        /// Enum.ToString and Enum.GetName may return any of the names that share a value, so every
        /// alias repeats its group's Description; whichever name a lookup lands on (Queued, Queue
        /// or InQueue), the text stays "Queued". Implicit numbers follow the previous member, so
        /// Scanning is 1, Completed 2, Failed 3 and PST_File_Is_Corrupted 18. Adding a non-alias
        /// member in the middle shifts every number after it, which matters wherever the number
        /// rather than the text is kept.
        /// </summary>
        public enum FileScanStatus
        {
            [Description("Queued")] Queued,
            [Description("Queued")] Queue = Queued,
            [Description("Queued")] InQueue = Queued,
            [Description("Scanning")] Scanning,
            [Description("Scanning")] InProgress = Scanning,
            [Description("Scanning")] Inprocess = Scanning,
            [Description("Scanning")] DataConversionStatus_SCANNING = Scanning,
            [Description("Completed")] Completed,
            [Description("Completed")] Finished = Completed,
            [Description("Completed")] FileScanCompleted = Completed,
            [Description("Completed")] Scanned = Completed,
            [Description("Completed")] success = Completed,
            [Description("Failed")] Failed,
            [Description("Failed")] Fail = Failed,
            [Description("Failed")] ScanFailed = Failed,
            [Description("Failed")] FileScanFailed = Failed,
            [Description("Completed With Error")] CompletedWithError,
            [Description("Complete Indexing")] CompleteIndexing,
            [Description("Cancelled")] Cancelled,
            [Description("Stopped")] Stopped,
            [Description("Terminated")] Terminated,
            [Description("Deleted")] Deleted,
            [Description("Error")] Error,
            [Description("Pending")] Pending,
            [Description("Awaited")] AWAITED,
            [Description("Upload Pending")] Upldoad_Pending,
            [Description("Ready to Scan")] ReadytoScan,
            [Description("Not Scanned")] Not_Scanned,
            [Description("Suspect")] Suspect,
            [Description("Cannot open in this format")] Cannot_Open_In_This_Format,
            [Description("PST file is corrupted")] PST_File_Is_Corrupted
        }

        /// <summary>
        /// Plain members numbered 0 to 3 in order, each with its own text and no aliases.
        /// </summary>
        public enum FileUploadAction
        {
            [Description("Waiting For Upload")] Waiting_For_Upload,
            [Description("Upload")] Upload,
            [Description("Ready For Analysis")] ReadyForAnalysis,
            [Description("Sync")] Sync
        }
    }
}
