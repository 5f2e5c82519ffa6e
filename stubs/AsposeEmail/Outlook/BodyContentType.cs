// Stand-in for Aspose.Email.Outlook.BodyContentType: the format of a message body.
namespace Aspose.Email.Outlook
{
    public enum BodyContentType
    {
        PlainText = 0,
        Html = 1,
        Rtf = 2
    }
}
