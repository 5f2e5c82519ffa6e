namespace MailExaminer.Forms
{
    /// <summary>Image indexes of the tree view's image list (OutlookView.2.Designer.cs, imageListTreeView keys).</summary>
    internal enum Mail_Explorer
    {
        Folder = 8,
        Finalised_Evidence_Contact = 13,
        Finalised_Evidence_Mails = 14,
        Finalised_Evidence_Attach = 16,
        KeyboardSearch = 28
    }
}
