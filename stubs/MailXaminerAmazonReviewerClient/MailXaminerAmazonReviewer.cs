// Stand-in for the smart-review client (the review server can't be had here): it never connects.
namespace MailXaminerAmazonReviewerClient
{
    public class MailXaminerAmazonReviewer { }
}
