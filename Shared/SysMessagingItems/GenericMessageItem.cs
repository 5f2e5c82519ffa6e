// Item model: the base of every mail item (mail, contact, appointment, task, note, journal, distribution list).
using System;
using System.Collections;
using System.Reflection;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// What the evidence list holds: any item of the model.
    /// </summary>
    public interface IGenericItem
    {
    }

    [Serializable]
    public class GenericMessageItem : IGenericItem
    {
        /// <summary>Attachment objects of the item.</summary>
        public ArrayList Attachments = new ArrayList();
        /// <summary>The kind of item, set by each item class and overridden by readers.</summary>
        public IPMClassType m_objIPMClassType;
        /// <summary>Properties the reader found that have no member of their own.</summary>
        public Hashtable m_objCustomPropertiesHash = new Hashtable();

        public string IPMClass { get; set; }
        public bool IsDeleted { get; set; }
        /// <summary>Recipient entries (DistListEntry) of the item.</summary>
        public ArrayList Recipients { get; set; }

        /// <summary>
        /// Makes this item a copy of p_objSource: every field of the item's classes is copied, the
        /// attachment list and the custom properties are copied into lists of their own, so
        /// clearing either item's attachments leaves the other intact.
        /// </summary>
        protected void CopyFrom(GenericMessageItem p_objSource)
        {
            for (Type objType = p_objSource.GetType(); objType != null && objType != typeof(object); objType = objType.BaseType)
            {
                foreach (FieldInfo objField in objType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    objField.SetValue(this, objField.GetValue(p_objSource));
                }
            }
            Attachments = new ArrayList();
            if (p_objSource.Attachments != null)
            {
                foreach (object objAttachment in p_objSource.Attachments)
                {
                    Attachments.Add(objAttachment is Attachment ? ((Attachment)objAttachment).Copy() : objAttachment);
                }
            }
            m_objCustomPropertiesHash = p_objSource.m_objCustomPropertiesHash == null ? null : (Hashtable)p_objSource.m_objCustomPropertiesHash.Clone();
        }
    }
}
