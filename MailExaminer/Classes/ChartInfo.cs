/*
 * Holds fixed text for a mail dashboard's charts, namely series identifiers and display captions,
 * plus a plain holder of three mail counts; neither class does anything beyond its empty
 * constructor.
 */
namespace MailExaminer.Classes
{
    // this class is used to store chart data information
    class ChartInfo
    {
        // constant values to set chart series names
        internal const string PieSeries = "PieSeries";
        internal const string BarSeriesTotal = "BarSeriesTotal";
        internal const string BarSeriesDup = "BarSeriesDup";
        internal const string BarSeriesDel = "BarSeriesDel";
        internal const string BarSeriesDuration = "BarSeriesDuration";

        #region Strings to Show in Dashboard
        /// <summary>
        /// Several captions end with a trailing space, so a count or other text appended directly
        /// after them stays separated.
        /// </summary>
        internal const string DuplicateMails = "Duplicate Mails ";
        internal const string DeletedMail = "Deleted Mails ";
        internal const string NormalMails = "Mails ";
        internal const string MailsWithAttach = "Attachment";
        internal const string MailsWithoutAttach = "Without Attachment";
        internal const string PieAttachTitle = "Mails Categories";
        internal const string PieAttachDetails = "Attachment Categories";
        internal const string BarMailsDup_Del_Count = "Mail Duplicate/Deleted Status";
        internal const string BarMailsDuration = "Mails Time Line ";
        internal const string DashBoardRecentLogs = "Recent Activities ";

        #endregion

        public ChartInfo()
        {
        }
    }

    class MailsCountInfo
    {
        // count information fields.
        internal int DupMailCount;
        /// <summary>
        /// All three counts start at zero because the constructor sets nothing, and nothing here
        /// keeps them non-negative or consistent with one another.
        /// </summary>
        internal int DelMailCount;
        internal int NormalMailCount;

        public MailsCountInfo()
        {
        }
    }

}
