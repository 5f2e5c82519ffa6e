using System.Windows.Forms;
using MailExaminerContracts;
using MailExaminer.Classes;
using SysFramework.Common;

namespace MailExaminer.Forms
{
    /// <summary>
    /// Chooses whether the smart review form opens a review or sends one.
    /// </summary>
    enum SmartReviewMode
    {
        OPEN_REVIEW,
        SEND_REVIEW
    }
}
