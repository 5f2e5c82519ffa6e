// Item model: one member of a distribution list.
using System;

namespace TORTEZA.SysMessagingItems
{
    [Serializable]
    public class DistListEntry
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string EmailID { get; set; }
        public string EntryID { get; set; }
        public string flags { get; set; }
    }
}
