/*
 * Builds a BATMailAnalyser reader for each CreateInstance call and keeps no state of its own. The
 * three IReader overloads reject a null or empty key before building a reader. The CreateParam
 * overload returns the IReader2 form and either starts a reader from source and destination paths
 * or restores one from a deserialisation file.
 */
namespace TORTEZA.BATMailEngine
{
    using System;
    using System.Runtime.CompilerServices;
    using TORTEZA.MailExaminerCommon;
    using TORTEZA.Reader;
    using TORTEZA.Reader.Reader2;
    using Logger;

    /// <summary> 
    /// This class is implementation for the IReaderFactory interface related to the BAT file conversion
    /// </summary>
    public class BATFactoryClass : IReaderFactory2
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IReader CreateInstance(string p_strSourcePath, string p_strDestFolderPath, string p_strFileType, string p_strKey)
        {
            // An empty key counts as missing, so "" also raises ArgumentNullException and never
            // reaches the analyser constructor.
            if (string.IsNullOrEmpty(p_strKey))
            {
                throw new ArgumentNullException("p_strKey");
            }

            // p_strFileType is not forwarded, so this overload builds the same reader as the
            // three-argument one.
            return new BATMailAnalyser(p_strSourcePath, p_strDestFolderPath, p_strKey);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IReader CreateInstance(string p_strSourcePath, string p_strDestFolderPath, string p_strKey)
        {
            if (string.IsNullOrEmpty(p_strKey))
            {
                throw new ArgumentNullException("p_strKey");
            }

            return new BATMailAnalyser(p_strSourcePath, p_strDestFolderPath, p_strKey);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IReader CreateInstance(DeSerialiseParams p_objDeSerialiseParams, string p_strKey)
        {
            if (string.IsNullOrEmpty(p_strKey))
            {
                throw new ArgumentNullException("p_strKey");
            }

            return new BATMailAnalyser(p_objDeSerialiseParams, p_strKey);
        }

        /// <summary>
        /// Creates a reader for a BAT mail store
        /// </summary>
        /// <param name="p_objCreateInstanceParams">The create instance parameters</param>
        /// <param name="p_strkey">The key</param>
        /// <returns>The created reader, or null when the paths are missing</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IReader2 CreateInstance(CreateParam p_objCreateInstanceParams, string p_strkey)
        {
            // A non-empty deserialisation path selects the restore branch; otherwise the reader
            // starts fresh from the two paths.
            if (string.IsNullOrEmpty(p_objCreateInstanceParams.m_strDeSerialiseFilePath))
            {
                // A fresh start needs both paths; for example, a source path with an empty
                // destination returns null instead of throwing.
                if (!string.IsNullOrEmpty(p_objCreateInstanceParams.m_strDestinationPath) && !string.IsNullOrEmpty(p_objCreateInstanceParams.m_strSourcePath))
                {
                    return new BATMailAnalyser(p_objCreateInstanceParams.m_strSourcePath, p_objCreateInstanceParams.m_strDestinationPath, p_strkey);
                }

                return null;
            }
            else
            {
                // The CreateParam fields are copied into a DeSerialiseParams, with m_strFileType
                // mapped onto m_strType, so the analyser's deserialisation constructor handles
                // this case too.
                DeSerialiseParams obj_DeSerialiseParams = new DeSerialiseParams();
                obj_DeSerialiseParams.m_strDeserialiseFilePath = p_objCreateInstanceParams.m_strDeSerialiseFilePath;
                obj_DeSerialiseParams.m_strSourcePath = p_objCreateInstanceParams.m_strSourcePath;
                obj_DeSerialiseParams.m_strDestinationPath = p_objCreateInstanceParams.m_strDestinationPath;
                obj_DeSerialiseParams.m_strType = p_objCreateInstanceParams.m_strFileType;
                return new BATMailAnalyser(obj_DeSerialiseParams, p_strkey);
            }
        }
    }
}
