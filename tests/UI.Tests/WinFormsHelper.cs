using System.Reflection;

namespace UI.Tests
{
    /// <summary>
    /// Reads a control's private parts (the designer's fields) by name.
    /// </summary>
    internal static class Field
    {
        public static T Get<T>(object p_objOwner, string p_strName)
        {
            FieldInfo objField = p_objOwner.GetType().GetField(p_strName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return (T)objField.GetValue(p_objOwner);
        }
    }
}
