/*
 * Describes a searchable field and the enums that classify it. FilterCriteria holds a field's
 * name, field type, display name, the messaging item type it belongs to and whether it has been
 * added to the tool strip. FilterCriteria_XMLTag supplies the XML names under which those
 * properties are stored.
 */
using System;

namespace MailExaminerManager.Classes
{
    [Serializable]
    public enum MessagingItemType
    {
        MAIL = 0,
        CONTACTITEM = 1,
        ATTACHMENT = 2,

        /// <summary>
        /// NONE comes after the real item types; SearchQuery.GetFilters builds no filters for it,
        /// and none for CONTACTITEM either.
        /// </summary>
        NONE = 3,
    }
    [Serializable]
    public enum FilterType
    {
        /// <summary>
        /// Both values are keys in the per-item-type filter map; BuildItemQueryForSearchEngine puts
        /// Global filters ahead of None filters.
        /// </summary>
        None = 0,
        Global = 1,
    }
    [Serializable]
    class FilterCriteria
    {
        private string m_strName;
        private string m_strFieldType;
        private string m_strDisplayName;
        private MessagingItemType m_p_oItemType;
        private bool m_blnisAddedinToolStrip;

        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        public string FieldType
        {
            get { return m_strFieldType; }
            set { m_strFieldType = value; }
        }

        public string Display_name
        {
            get { return m_strDisplayName; }
            set { m_strDisplayName = value; }
        }
        public MessagingItemType ItemType
        {
            get { return m_p_oItemType; }
            set { m_p_oItemType = value; }
        }

        public bool isAddedInToolStrip
        {
            get { return m_blnisAddedinToolStrip; }
            set { m_blnisAddedinToolStrip = value; }
        }    
    }
    /// <summary>
    /// FIELD_TYPE is the tag "Type", not the property name FieldType.
    /// </summary>
    class FilterCriteria_XMLTag
    {
        /// <summary>
        /// filter name
        /// </summary>
        internal const string NAME = "Name";
        /// <summary>
        /// display name
        /// </summary>
        internal const string DISPLAY_NAME = "Display_name";
        /// <summary>
        /// field type
        /// </summary>
        internal const string FIELD_TYPE = "Type";
    }
}
