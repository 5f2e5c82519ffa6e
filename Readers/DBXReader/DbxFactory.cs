/*
 * Builds a MailAnalyser reader for DBX mail stores on each CreateInstance call and keeps no state.
 * The path overloads pass the paths and key straight through, and the DeSerialiseParams overload
 * yields no reader. The CreateParam overload either starts a reader from paths or restores one
 * from a deserialisation file.
 */
namespace TORTEZA.DBXReader
{
    using System.Runtime.CompilerServices;
    using TORTEZA.MailExaminerCommon;
    using TORTEZA.Reader;
    using TORTEZA.Reader.Reader2;
    using Logger;

    public class DbxFactory : IReaderFactory2
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IReader CreateInstance(string p_strSourcePath, string p_strDestFolderPath, string p_strFileType, string p_strkey)
        {
            // p_strFileType is not forwarded, so this overload builds the same reader as the
            // three-argument one.
            return new MailAnalyser(p_strSourcePath, p_strDestFolderPath, p_strkey);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IReader CreateInstance(string p_strSourcePath, string p_strDestFolderPath, string p_strkey)
        {
            return new MailAnalyser(p_strSourcePath, p_strDestFolderPath, p_strkey);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IReader CreateInstance(DeSerialiseParams p_objDeSerialiseParams, string p_strkey)
        {
            return null;
        }

        /// <summary>
        /// Starts the creation of a DBX Reader
        /// </summary>
        /// <param name="p_objCreateInstanceParams">The create instance parameters</param>
        /// <param name="p_strkey">The key</param>
        /// <returns>The created reader, or null when the paths are missing</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IReader2 CreateInstance(CreateParam p_objCreateInstanceParams, string p_strkey)
        {
            // With no deserialisation path, both source and destination must be non-empty or the
            // method returns null; with one, the request is rebuilt as DeSerialiseParams.
            if (string.IsNullOrEmpty(p_objCreateInstanceParams.m_strDeSerialiseFilePath))
            {
                if (!string.IsNullOrEmpty(p_objCreateInstanceParams.m_strDestinationPath) && !string.IsNullOrEmpty(p_objCreateInstanceParams.m_strSourcePath))
                {
                    return new MailAnalyser(p_objCreateInstanceParams.m_strSourcePath, p_objCreateInstanceParams.m_strDestinationPath, p_strkey);
                }

                return null;
            }
            else
            {
                // Copying each CreateParam field, including file type into m_strType, lets the
                // MailAnalyser deserialisation constructor restore the reader even though the
                // DeSerialiseParams overload here returns null.
                DeSerialiseParams obj_DeSerialiseParams = new DeSerialiseParams();
                obj_DeSerialiseParams.m_strDeserialiseFilePath = p_objCreateInstanceParams.m_strDeSerialiseFilePath;
                obj_DeSerialiseParams.m_strSourcePath = p_objCreateInstanceParams.m_strSourcePath;
                obj_DeSerialiseParams.m_strDestinationPath = p_objCreateInstanceParams.m_strDestinationPath;
                obj_DeSerialiseParams.m_strType = p_objCreateInstanceParams.m_strFileType;
                return new MailAnalyser(obj_DeSerialiseParams, p_strkey);
            }
        }
    }
}
