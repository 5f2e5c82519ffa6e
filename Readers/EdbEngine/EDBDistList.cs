// ReSharper disable once CheckNamespace
namespace EdbEngine
{
    /// <summary>
    /// Holds three strings that any code can read but only code in this assembly can set.
    /// </summary>
    internal class EDBDistList
    {
        public string Name { get; internal set; }

        public string AddressType { get; internal set; }

        public string Email { get; internal set; }

        /// <summary>
        /// Starts all three properties as empty strings, so they are never null after construction.
        /// </summary>
        internal EDBDistList()
        {
            Name = "";
            AddressType = "";
            Email = "";
        }
    }
}
