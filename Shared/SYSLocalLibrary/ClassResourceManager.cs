using System;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace SYSLocalLibrary
{
    /// <summary>
    /// The program's string tables: the texts of one base name in one assembly (with its
    /// satellite assemblies), looked up by key in the culture the caller names.
    /// </summary>
    public class ClassResourceManager
    {
        private readonly ResourceManager m_objManager;

        public ClassResourceManager(string p_strBaseName, Assembly p_objAssembly)
        {
            m_objManager = new ResourceManager(p_strBaseName, p_objAssembly);
        }

        /// <summary>
        /// The text of p_strKey in the culture p_strCultureName ("en-US", "ja-JP"…; empty for
        /// the neutral texts), falling back to the neutral (English) text; null when no table
        /// holds the key.
        /// </summary>
        public string GetString(string p_strKey, string p_strCultureName)
        {
            if (string.IsNullOrEmpty(p_strKey)) return null;
            CultureInfo objCulture = CultureInfo.InvariantCulture;
            try
            {
                if (!string.IsNullOrEmpty(p_strCultureName))
                    objCulture = CultureInfo.GetCultureInfo(p_strCultureName);
            }
            catch (CultureNotFoundException)
            {
            }
            try
            {
                return m_objManager.GetString(p_strKey, objCulture);
            }
            catch (MissingManifestResourceException)
            {
                return null;
            }
        }
    }
}
