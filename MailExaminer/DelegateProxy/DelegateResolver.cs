/*
 * Fills the static delegate fields of a type found in this assembly's module by metadata token.
 */
using System;
using System.Reflection.Emit;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace DelegateProxy
{
    internal class DelegateResolver
    {
        internal static Module ManifestModule = typeof(DelegateResolver).Assembly.ManifestModule;

        internal delegate void ObjectDelegate(object o);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeDelegateFields(int typeToken)
        {
            // Fixed offsets turn typeToken into a type token and each field's token into a method
            // token; SetValue(null, ...) needs static fields.
            Type t = ManifestModule.ResolveType(typeToken + 33554432);
            FieldInfo[] fields = t.GetFields();
            foreach (FieldInfo fi in fields)
            {
                MethodInfo method = (MethodInfo)ManifestModule.ResolveMethod(fi.MetadataToken + 100663296);
                fi.SetValue(null, Delegate.CreateDelegate(t, method));
            }
        }
    }
}
