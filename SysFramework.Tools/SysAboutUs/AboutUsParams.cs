namespace SysFramework.Tools.SysAboutUs
{
    /// <summary>
    /// What the about box shows.
    /// </summary>
    public class AboutUsParams
    {
        public string CompanyName;
        public string ProductName;
        public string ProductVersion;
        public string ProductWebSite;
        public string Year;
    }
}
