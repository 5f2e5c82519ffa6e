// Stand-in for the smart-review client (the review server can't be had here): it never connects, so sign-in fails and nothing is found.
using PrinoVexReviewUtil;
using TORTEZA.SysMessagingItems;

namespace MailXaminerAmazonReviewerClient
{
    public class MailXaminerAmazonReviewer
    {
        public delegate void SubjectFound(SubjectVO subject);
        public delegate void ReviewerFound(UserVO reviewer);
        public delegate void SubjectCommentsFound(SubjectReviewCommentVO subject);
        public delegate void MailFoundHandler(SubjectDetailVO subject);
        public delegate void GetMailForAmazonClient(ref Mail objMail, MailID ID, string pMD5, bool param);
        public delegate void ReviewerStatusFound(SubjectReviewVO reviewerStatus);
        public delegate void MailImportanceFound(SubjectDetailsReviewVO p_SubjectDetailsReviewVO);

        public event SubjectFound eSubjectFound;
        public event ReviewerFound eReviewerFound;
        public event SubjectCommentsFound eSubjectCommentsFound;
        public event MailFoundHandler eMailFound;
        public event GetMailForAmazonClient eGetMailForAmazonClient;
        public event ReviewerStatusFound eReviewerStatusFound;
        public event MailImportanceFound eMailImportanceFound;

        public bool InsertInTransaction;

        /// <summary>No review server answers here: the sign-in is refused.</summary>
        public bool ValidateLoginDetails(Credentials cred) { return false; }
        public UserVO GetLoggedInUserDetails() { return null; }
        public bool SendForReview(ReviewData review) { return false; }
        public bool AddTechnicianComment(ulong SubjectID, ulong ReviewerID, string Comment) { return false; }
        public void OpenSubject(SubjectVO subject) { }
        public void GetAllReviewers() { }
        public void GetAllSubjectsForGivenCase(string CaseName) { }
        public void GetAllMailsForGivenSubject(ulong SubjectID) { }
        public void GetAllCommentsForGivenSubject(ulong SubjectID) { }
        public void GetAllReviewersStatusForSubjectID(ulong SubjectID) { }
        public void GetAllReviewersStatusForSubjectID(ulong SubjectID, bool Refresh) { }
        public void GetReviewersDetailsForSubjectID(ulong SubjectID) { }
        public void GetReviewComments(ulong SubjectID, ulong ReviewerID) { }
        public void GetReviewComments(ulong SubjectID, ulong ReviewerID, bool Refresh) { }
        public void GetMailImportanceStatusDetails(ulong SubjectID, string MailID) { }
    }
}
