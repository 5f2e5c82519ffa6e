/*
 * Loads an assembly from a path, finds the named class ignoring case and creates it, then calls
 * the first public CreateInstance method whose parameters fit the given arguments by count and
 * type. ReaderManager and WriterManager both go through it. Every failure reaches the caller as an
 * exception: an empty argument, a missing class, no fitting overload, or the factory's own
 * exception.
 */
using System;
using System.Reflection;

namespace TORTEZA.ReaderManager
{
    /// <summary>
    /// Loads a plug-in DLL, creates the factory class named in the XML data file and asks it for
    /// the reader or writer through the factory's CreateInstance overload that takes the given
    /// parameters.
    /// </summary>
    internal static class PluginFactory
    {
        internal static object CreateFromFactory(string p_DllPath, string p_ClassName, object[] p_objParams)
        {
            if (string.IsNullOrEmpty(p_DllPath))
                throw new ArgumentException("Plug-in dll path is empty.");
            if (string.IsNullOrEmpty(p_ClassName))
                throw new ArgumentException("Plug-in factory class name is empty.");

            Assembly objAssembly = Assembly.LoadFrom(p_DllPath);
            // With throwOnError false a missing class gives null, so the check below can report
            // both the class and the DLL.
            Type objFactoryType = objAssembly.GetType(p_ClassName, false, true);
            if (objFactoryType == null)
                throw new TypeLoadException("Class '" + p_ClassName + "' not found in '" + p_DllPath + "'.");

            // Passing true allows a non-public parameterless constructor; a factory without any
            // parameterless constructor fails here.
            object objFactory = Activator.CreateInstance(objFactoryType, true);
            // A null argument array counts as no arguments, so only a parameterless CreateInstance
            // can match.
            object[] objParams = p_objParams ?? new object[0];

            // The first fitting overload wins. GetMethods returns no fixed order, so if two
            // overloads both accept the arguments, either one may run.
            foreach (MethodInfo objMethod in objFactoryType.GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                if (objMethod.Name != "CreateInstance" || !Accepts(objMethod.GetParameters(), objParams))
                    continue;
                try
                {
                    return objMethod.Invoke(objFactory, objParams);
                }
                catch (TargetInvocationException ex)
                {
                    // Unwrapping lets the caller catch the exception the factory itself threw, not
                    // the reflection wrapper.
                    throw ex.InnerException ?? ex;
                }
            }
            throw new MissingMethodException(p_ClassName, "CreateInstance(" + objParams.Length + " parameters)");
        }

        private static bool Accepts(ParameterInfo[] p_Parameters, object[] p_objParams)
        {
            if (p_Parameters.Length != p_objParams.Length)
                return false;
            for (int i = 0; i < p_Parameters.Length; i++)
            {
                Type objType = p_Parameters[i].ParameterType;
                // A null argument fits any parameter that is not a value type. A non-null argument
                // must be an instance of the parameter type, so derived classes and interface
                // implementations also match. For example, a CreateWriterParams argument fits a
                // CreateWriterParams or object parameter.
                if (p_objParams[i] == null ? objType.IsValueType : !objType.IsInstanceOfType(p_objParams[i]))
                    return false;
            }
            return true;
        }
    }
}
