// Stand-in for Aspose.Email.Outlook.MapiAttachmentCollection: the attachments of a message in storage order.
using System.Collections.Generic;

namespace Aspose.Email.Outlook
{
    public class MapiAttachmentCollection : List<MapiAttachment>
    {
    }
}
