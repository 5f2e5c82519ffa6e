/*
 * A factory that builds IncrediMailAnalyser readers for the reader framework. Each CreateInstance
 * overload maps its arguments onto one of the analyser's two constructors: one takes source path,
 * destination folder and key, the other takes a DeSerialiseParams value and key. The CreateParam
 * overload chooses between them from which paths are filled in.
 */
using System;
using log4net;
using TORTEZA.Reader.Reader2;
using TORTEZA.Reader;
using TORTEZA.MailExaminerCommon;
namespace TORTEZA.IncrediMailEngine
{
    public class IcredimailFactoryClass : IReaderFactory2
    {
        /// <summary>
        /// The file type argument is not passed on, so this gives the same analyser as the
        /// three-argument overload.
        /// </summary>
        public override IReader CreateInstance(string p_strSourcePath, string p_strDestFolderPath, string p_strFileType, string p_strKey)
        {
            return new IncrediMailAnalyser(p_strSourcePath, p_strDestFolderPath, p_strKey);
        }

        public override IReader CreateInstance(string p_strSourcePath, string p_strDestFolderPath, string p_strKey)
        {
            return new IncrediMailAnalyser(p_strSourcePath, p_strDestFolderPath, p_strKey);
        }
        public override IReader CreateInstance(DeSerialiseParams p_objDeSerialiseParams, string p_strKey)
        {
            return new IncrediMailAnalyser(p_objDeSerialiseParams, p_strKey);
        }

        /// <summary>
        /// A non-empty deserialise path selects the DeSerialiseParams constructor, whatever the
        /// other paths hold.
        /// </summary>
        public override IReader2 CreateInstance(CreateParam p_objCreateInstanceParams, string p_strkey)
        {

            if (String.IsNullOrEmpty(p_objCreateInstanceParams.m_strDeSerialiseFilePath))
            {
                // A fresh analyser needs both paths, so if either is null or empty no reader is
                // built, e.g. a source with an empty destination returns null.
                if ((!String.IsNullOrEmpty(p_objCreateInstanceParams.m_strDestinationPath)) && (!String.IsNullOrEmpty(p_objCreateInstanceParams.m_strSourcePath)))
                    return new IncrediMailAnalyser(p_objCreateInstanceParams.m_strSourcePath, p_objCreateInstanceParams.m_strDestinationPath, p_strkey);
                return null;
            }
            else
            {
                // Its fields are assigned one by one without new, which the language allows only
                // for a struct whose fields are all set before use.
                DeSerialiseParams deSerialiseParam;
                deSerialiseParam.m_strDeserialiseFilePath = p_objCreateInstanceParams.m_strDeSerialiseFilePath;
                deSerialiseParam.m_strSourcePath = p_objCreateInstanceParams.m_strSourcePath;
                deSerialiseParam.m_strDestinationPath = p_objCreateInstanceParams.m_strDestinationPath;
                deSerialiseParam.m_strType = p_objCreateInstanceParams.m_strFileType;
                return new IncrediMailAnalyser(deSerialiseParam, p_strkey);
            }
        }

    }
}
