/*
 * Declares chart kinds and a descending or ascending sort order.
 */
namespace MailExaminer.Classes
{
    enum ChartType
    {
        MailVsAttachmentCount,
        AttachmentCategory,
        MailDuration,
        MailDupCount,
        RecentLogs
    }

    enum SortType
    {
        DESC,
        ASC
    }
}
