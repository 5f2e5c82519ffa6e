/*
 * Declares two review modes, OPEN_REVIEW and SEND_REVIEW.
 */
using System.Windows.Forms;
using MailExaminer.Classes;
using static SysFramework.Common;

namespace MailExaminer.Forms
{
    enum SmartReviewMode
    {
        OPEN_REVIEW,
        SEND_REVIEW
    }
}
