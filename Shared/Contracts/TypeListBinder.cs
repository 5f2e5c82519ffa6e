using System;
using System.Runtime.Serialization;

namespace CommonUtility
{
    /// <summary>
    /// A BinaryFormatter's Binder for reading a saved file (a reader's state, a report): the formatter may
    /// build only the types listed, those the file's writer puts in it (the saved objects, the types of
    /// their fields, the collections' helper types). Any other type the file names, or one that cannot be
    /// found, throws a SerializationException, so the read fails before that type is built.
    /// </summary>
    public sealed class TypeListBinder : SerializationBinder
    {
        private readonly Type[] m_arrAllowedTypes;

        public TypeListBinder(params Type[] p_arrAllowedTypes)
        {
            m_arrAllowedTypes = p_arrAllowedTypes;
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || Array.IndexOf(m_arrAllowedTypes, type) < 0)
                throw new SerializationException("Unexpected type in file: " + typeName);
            return type;
        }
    }
}
