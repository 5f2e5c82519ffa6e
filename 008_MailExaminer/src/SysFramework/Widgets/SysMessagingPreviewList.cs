// The preview widgets of the messaging list (mail, attachment, contact and journal previews): only the members the program uses.
using System.Windows.Forms;

namespace SysFramework.Widgets.SysMessagingPreviewList.TabControls
{
    /// <summary>The preview pane: shows one item, asks its host for the item and for the item's comments.</summary>
    public class SysPreviewTabControl : UserControl
    {
        public delegate object RequestItem(object p_itemID);
        public delegate string GetComments();
        public delegate void SubmitComments(string p_strComment);

        public event RequestItem OnRequestItem;
        public event GetComments OnGetComments;
        public event SubmitComments OnSubmitComments;

        /// <summary>Folder the previews write their temporary files to.</summary>
        public static string AppDestinationPath;

        /// <summary>Set when the next image shown is the first one of a new preview.</summary>
        public static bool IsFirstImage;

        /// <summary>Which tabs of the preview are shown.</summary>
        public class TabsVisibilityDetails
        {
            public bool NormalMailView = true;
            public bool HTMLView = true;
            public bool RTFView = true;
            public bool MIMEView = true;
            public bool HexView = true;
            public bool MessageHeaderView = true;
            public bool MailPropertiesView = true;
            public bool EmailHopView = true;
            public bool CommentsView = true;
            public bool AttachmentView = true;
            public bool AttachmentPropertiesView = true;
            public bool ContactView = true;
            public bool ContactPropertyView = true;
        }
    }

    public class SysMailPreviewTabControl : SysPreviewTabControl
    {
    }

    public class SysAttachmentPreviewTabControl : SysPreviewTabControl
    {
    }

    public class SysContactPreviewTabControl : SysPreviewTabControl
    {
    }
}

namespace SysFramework.Widgets.SysMessagingPreviewList.Contacts
{
    public class SysContactControl : UserControl
    {
    }

    public class ContactListView : ListView
    {
    }

    public class CurrentContactControl : UserControl
    {
    }
}

namespace SysFramework.Widgets.SysMessagingPreviewList.Journals
{
    public class SysJournalControl : UserControl
    {
    }
}
