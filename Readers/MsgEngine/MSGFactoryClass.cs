/*
 * Builds MSGReader instances for the reader framework, with each overload passing its paths and
 * key straight to an MSGReader constructor. The CreateParam overload chooses between rebuilding
 * from a deserialise file and opening a source into a destination, and returns null when neither
 * has its required paths.
 */
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using TORTEZA.MailExaminerCommon;
using System;


namespace TORTEZA.MsgEngine
{
    public class MSGFactoryClass : IReaderFactory2
    {
        /// <summary>
        /// The file type argument is not passed on, so this gives the same reader as the
        /// three-argument overload.
        /// </summary>
        public override IReader CreateInstance(string p_strSourcePath, string p_strDestFolderPath, string p_strFileType, string p_strkey)
        {
            return new MSGReader(p_strSourcePath, p_strDestFolderPath, p_strkey);
        }

        public override IReader CreateInstance(string p_strSourcePath, string p_strDestFolderPath, string p_strkey)
        {
            return new MSGReader(p_strSourcePath, p_strDestFolderPath, p_strkey);
        }

        public override IReader CreateInstance(DeSerialiseParams p_objDeSerialiseParams, string p_strkey)
        {
            return new MSGReader(p_objDeSerialiseParams, p_strkey);
        }

        public override IReader2 CreateInstance(CreateParam p_objCreateInstanceParams, string p_strkey)
        {
            // A deserialise path takes priority: when it is set, the reader is rebuilt from it
            // even if the source and destination fields are empty.
            if (!String.IsNullOrEmpty(p_objCreateInstanceParams.m_strDeSerialiseFilePath))
            {
                DeSerialiseParams l_objParams;
                l_objParams.m_strDeserialiseFilePath = p_objCreateInstanceParams.m_strDeSerialiseFilePath;
                l_objParams.m_strSourcePath = p_objCreateInstanceParams.m_strSourcePath;
                l_objParams.m_strDestinationPath = p_objCreateInstanceParams.m_strDestinationPath;
                l_objParams.m_strType = p_objCreateInstanceParams.m_strFileType;

                return new MSGReader(l_objParams, p_strkey);
            }
            else if (!String.IsNullOrEmpty(p_objCreateInstanceParams.m_strSourcePath) && !String.IsNullOrEmpty(p_objCreateInstanceParams.m_strDestinationPath))
                return new MSGReader(p_objCreateInstanceParams.m_strSourcePath,
                                     p_objCreateInstanceParams.m_strDestinationPath,
                                     p_strkey);

            // Reached when there is no deserialise path and the source or destination is null or
            // empty, for example a source with a blank destination.
            return null;
        }

        public override object  InitialiseSession()
        {
            // Always throws, so callers cannot get a session object from this factory.
            throw new NotSupportedException();
        }
    }
}
