/*
 * Builds Eudora readers for callers of the reader factory interface, each overload returning a new
 * EudoraMailAnalyser from either a source and destination path pair or a deserialise parameter
 * set, with the key passed through unchanged. The CreateParam overload chooses between these two
 * routes by which of its fields are filled, and it can return null. Session initialisation is not
 * supported here.
 */
#region Using Directives

#region System Defined NameSpaces

using System;

#endregion

#region User Defined NameSpaces

using TORTEZA.Reader;
using TORTEZA.EudoraEngine;

#endregion

#endregion


namespace TORTEZA.EudoraEngine
{
    /// <summary>
    /// This Class is used to implement Class factory design pattern and this class instantiate based on the requirement
    /// </summary>
    /// <ClassInformation>
    /// Defined Class Name is EudoraFactoryClass
    /// </ClassInformation>
    /// <ReferencesInformation>
    /// TORTEZA
    /// EudoraEngine
    /// </ReferencesInformation>
    public class EudoraFactoryClass: TORTEZA.Reader.Reader2.IReaderFactory2
    {

        #region IReaderFactory Members

        public override TORTEZA.Reader.IReader CreateInstance(string p_strSourcePath, string p_strDestFolderPath, string p_strFileType, string p_strkey)
        {
            // The file type argument is dropped, so the analyser receives only the two paths and
            // the key, the same as the three-argument overload.
            return new EudoraMailAnalyser(p_strSourcePath, p_strDestFolderPath, p_strkey);
        }

        public override TORTEZA.Reader.IReader CreateInstance(string p_strSourcePath, string p_strDestFolderPath, string p_strkey)
        {
            return new EudoraMailAnalyser(p_strSourcePath, p_strDestFolderPath, p_strkey);
        }

        public override TORTEZA.Reader.IReader CreateInstance(TORTEZA.MailExaminerCommon.DeSerialiseParams p_objDeSerialiseParams, string p_strkey)
        {
            return new EudoraMailAnalyser(p_objDeSerialiseParams, p_strkey);
        }

        public override TORTEZA.Reader.Reader2.IReader2 CreateInstance(TORTEZA.MailExaminerCommon.CreateParam p_objCreateInstanceParams, string p_strkey)
        {

            // A non-empty deserialise path takes priority over everything else, so the source and
            // destination checks below apply only when it is null or empty.
            if (string.IsNullOrEmpty(p_objCreateInstanceParams.m_strDeSerialiseFilePath))
            {
                if (!string.IsNullOrEmpty(p_objCreateInstanceParams.m_strDestinationPath) && !string.IsNullOrEmpty(p_objCreateInstanceParams.m_strSourcePath))
                {
                    return new EudoraMailAnalyser(p_objCreateInstanceParams.m_strSourcePath, p_objCreateInstanceParams.m_strDestinationPath, p_strkey);
                }
                else
                {
                    // For example, an empty deserialise path with an empty destination gives null
                    // instead of an analyser, so callers must check the result.
                    return null;
                }
            }
            else
            {
                // This struct is declared without new and filled field by field, which compiles
                // only while every one of its fields is assigned before use; m_strFileType is
                // carried over as m_strType.
                TORTEZA.MailExaminerCommon.DeSerialiseParams tempParam;
                tempParam.m_strDeserialiseFilePath = p_objCreateInstanceParams.m_strDeSerialiseFilePath;
                tempParam.m_strSourcePath = p_objCreateInstanceParams.m_strSourcePath;
                tempParam.m_strDestinationPath = p_objCreateInstanceParams.m_strDestinationPath;
                tempParam.m_strType = p_objCreateInstanceParams.m_strFileType;
                return new EudoraMailAnalyser(tempParam, p_strkey);
            }
        }

        public override object InitialiseSession()
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
