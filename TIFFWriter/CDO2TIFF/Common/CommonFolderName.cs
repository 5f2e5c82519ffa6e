namespace CDO2TIFF.Common
{
    /// <summary>
    /// Names of the folders the writer reads beside its DLL.
    /// </summary>
    public static class CommonFolderName
    {
        // Holds the item property lists (XML\*Properties.xml).
        public const string XML_FOLDER_NAME = "XML";
    }
}
