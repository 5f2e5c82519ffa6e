// Stand-in for the review server's value objects (PrinoVexReviewUtil): plain holders of what the program reads and sets.
using System;
using System.Data;
using System.Windows.Forms;

namespace PrinoVexReviewUtil
{
    public class UserVO
    {
        public ulong UserID;
        public string DisplayName;
        public string EmailID;
        public string ContactNo;
    }

    public class SubjectVO
    {
        public ulong SubjectID;
        public string Subject;
        public string CaseID;
        public DateTime CreationTime;
    }

    public class SubjectReviewCommentVO
    {
        public ulong ReviewerID;
        public string Comment;
        public bool CommentedByReviewer;
        public DateTime PostedOn;
    }

    public class SubjectDetailVO
    {
        public string UniqueID;
        public string MailSubject;
        public string FromAddr;
        public string ToAddr;
        public DateTime SentOn;
        public DateTime ReceivedOn;
        public long MailSize;
        public bool HasAttach;
    }

    public class SubjectDetailsReviewVO
    {
        public ulong ReviewerID;
        public bool Importance;
    }

    public class SubjectReviewVO
    {
        public ulong ReviewerID;
        public string Status;
    }

    public class Credentials
    {
        public string Username;
        public string Password;
    }

    /// <summary>One review package sent to reviewers.</summary>
    public class ReviewData
    {
        public string CaseName;
        public string Subject;
        public string Comment;
        public DataTable mails;
        public string ReviewerIds;
    }

    /// <summary>The sign-in panel of the review service.</summary>
    public class LoginUserControl : UserControl
    {
        public delegate void OnSignInHandler(string username, string password, out bool result);
        public event OnSignInHandler OnSignIn;

        private readonly TextBox m_txtUser = new TextBox { Top = 8, Left = 8, Width = 200 };
        private readonly TextBox m_txtPassword = new TextBox { Top = 36, Left = 8, Width = 200, UseSystemPasswordChar = true };
        private readonly Button m_btnSignIn = new Button { Top = 64, Left = 8, Text = "Sign in" };

        public LoginUserControl()
        {
            m_btnSignIn.Click += (s, e) =>
            {
                bool result = false;
                if (OnSignIn != null) OnSignIn(m_txtUser.Text, m_txtPassword.Text, out result);
            };
            Controls.AddRange(new Control[] { m_txtUser, m_txtPassword, m_btnSignIn });
        }
    }
}
