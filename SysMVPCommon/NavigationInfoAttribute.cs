/*
 * Marks a class with a name and a parent container string, both given to the constructor and
 * readable or replaceable later through properties.
 */
namespace SysFramework.Tools.SysMVPCommon
{
    /// <summary>
    /// Only classes may carry this attribute.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class NavigationInfoAttribute : System.Attribute
    {
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string parentcontainer;

        public string ParentContainer
        {
            get { return parentcontainer; }
            set { parentcontainer = value; }
        }

        /// <summary>
        /// Values are stored as given, with no checks, so null or empty strings pass through.
        /// </summary>
        public NavigationInfoAttribute(string name,string parentcontainer)
        {
            this.Name = name;
            this.ParentContainer = parentcontainer;
        }
    }
}
