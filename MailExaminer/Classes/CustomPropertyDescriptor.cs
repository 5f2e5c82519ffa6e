/*
 * Exposes one CustomProperty to a property grid through the PropertyDescriptor interface. Every
 * override ignores the component argument and reads or writes the wrapped CustomProperty, so the
 * descriptor acts the same whatever object the grid passes in.
 */
using System;
using System.ComponentModel;

namespace MailExaminer.Classes
{
    /// <summary>Describes one CustomProperty to a PropertyGrid: its name, value, category, description and read-only flag.</summary>
    public class CustomPropertyDescriptor : PropertyDescriptor
    {
        private readonly CustomProperty m_Property;

        public CustomPropertyDescriptor(ref CustomProperty p_Property, Attribute[] p_Attributes)
            : base(p_Property.Name, p_Attributes)
        {
            m_Property = p_Property;
        }

        /// <summary>
        /// Reset is not supported: CanResetValue always answers false and ResetValue does nothing.
        /// </summary>
        public override bool CanResetValue(object component) { return false; }
        public override Type ComponentType { get { return null; } }
        public override object GetValue(object component) { return m_Property.Value; }
        public override string Description { get { return m_Property.Description; } }
        public override string Category { get { return m_Property.Category; } }
        public override string DisplayName { get { return m_Property.Name; } }
        public override bool IsReadOnly { get { return m_Property.ReadOnly; } }
        public override bool IsBrowsable { get { return m_Property.Visible; } }
        public override void ResetValue(object component) { }
        public override bool ShouldSerializeValue(object component) { return false; }
        public override void SetValue(object component, object value) { m_Property.Value = value; }
        /// <summary>
        /// The type is read from the current value on every call, so it can change after SetValue;
        /// a null value reports object.
        /// </summary>
        public override Type PropertyType { get { return m_Property.Value == null ? typeof(object) : m_Property.Value.GetType(); } }
    }
}
