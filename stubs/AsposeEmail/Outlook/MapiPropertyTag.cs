// Stand-in for Aspose.Email.Outlook.MapiPropertyTag: the MAPI property tags the callers name.
namespace Aspose.Email.Outlook
{
    public static class MapiPropertyTag
    {
        public const long PR_ATTACH_METHOD = 0x37050003;
        public const long PR_ATTACH_CONTENT_ID = 0x3712001E;
        public const long PR_ATTACH_CONTENT_ID_W = 0x3712001F;
    }
}
