// Stand-in for the review server's value objects (PrinoVexReviewUtil): plain holders of what the program reads and sets.
namespace PrinoVexReviewUtil
{
    public class UserVO { }
    public class SubjectVO { }
    public class SubjectReviewCommentVO { }
    public class SubjectDetailVO { }
    public class SubjectDetailsReviewVO { }
    public class SubjectReviewVO { }
    public class Credentials { }
}
