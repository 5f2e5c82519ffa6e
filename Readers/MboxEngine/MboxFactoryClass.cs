#region Using Directives

#region System Defined NameSpaces

using System;

#endregion

#region User Defined NameSpaces

using TORTEZA.Reader;
using TORTEZA.MboxEngine;

#endregion

#endregion


namespace TORTEZA.MboxEngine
{
    /// <summary>
    /// This Class is used to implement Class factory design pattern and this class instantiate base on requirement 
    /// </summary>
    /// <ClassInformation>
    /// Defined Class Name is MboxFactoryClass
    /// </ClassInformation>
    /// <ReferencesInformation>
    /// TORTEZA
    /// MboxEngine
    /// </ReferencesInformation>
    public class MboxFactoryClass : TORTEZA.Reader.Reader2.IReaderFactory2
    {
        #region IReaderFactory Members
        /// <summary>
        /// Creates an instance of <see cref="MailAnalyser"/>
        /// </summary>
        /// <param name="p_strSourcePath">Source File Path</param>
        /// <param name="p_strDestFolderPath">Destination Path</param>
        /// <returns>Returns an instance of <see cref="MailAnalyser"/></returns>
        public override Reader.IReader CreateInstance(string p_strSourcePath, string p_strDestFolderPath, string p_strFileType, string p_strkey)
        {
            // The file type argument is ignored, so any value gives the same analyser as the
            // three-argument overload.
            return new MailAnalyser(p_strSourcePath, p_strDestFolderPath, p_strkey);
        }

        /// <summary>
        /// Creates an instance of <see cref="MailAnalyser"/>
        /// </summary>
        /// <param name="p_strSourcePath">Source File Path</param>
        /// <param name="p_strDestFolderPath">Destination Path</param>
        /// <returns>Returns an instance of <see cref="MailAnalyser"/></returns>
        public override Reader.IReader CreateInstance(string p_strSourcePath, string p_strDestFolderPath, string p_strkey)
        {
            return new MailAnalyser(p_strSourcePath, p_strDestFolderPath, p_strkey);
        }

        public override TORTEZA.Reader.IReader CreateInstance(TORTEZA.MailExaminerCommon.DeSerialiseParams p_objDeSerialiseParams, string p_strkey)
        {
            return new MailAnalyser(p_objDeSerialiseParams, p_strkey);
        }

        /// <summary>
        /// Same selection rules as the Eudora factory: a non-empty saved session path wins,
        /// otherwise both source and destination must be non-empty.
        /// </summary>
        public override TORTEZA.Reader.Reader2.IReader2 CreateInstance(TORTEZA.MailExaminerCommon.CreateParam p_objCreateInstanceParams, string p_strkey)
        {

            if (string.IsNullOrEmpty(p_objCreateInstanceParams.m_strDeSerialiseFilePath))
            {
                if (!string.IsNullOrEmpty(p_objCreateInstanceParams.m_strDestinationPath) && !string.IsNullOrEmpty(p_objCreateInstanceParams.m_strSourcePath))
                {
                    return new MailAnalyser(p_objCreateInstanceParams.m_strSourcePath, p_objCreateInstanceParams.m_strDestinationPath, p_strkey);
                }
                else
                {
                    // A missing source or destination yields null, not an exception; callers must
                    // handle a null reader.
                    return null;
                }
            }
            else
            {
                // Copies the create parameters into the saved-settings form; the file type carries
                // over as m_strType.
                TORTEZA.MailExaminerCommon.DeSerialiseParams tempParam;
                tempParam.m_strDeserialiseFilePath = p_objCreateInstanceParams.m_strDeSerialiseFilePath;
                tempParam.m_strSourcePath = p_objCreateInstanceParams.m_strSourcePath;
                tempParam.m_strDestinationPath = p_objCreateInstanceParams.m_strDestinationPath;
                tempParam.m_strType = p_objCreateInstanceParams.m_strFileType;
                return new MailAnalyser(tempParam, p_strkey);
            }
        }

        /// <summary>
        /// Starting a session is not supported for mbox and always throws.
        /// </summary>
        public override object InitialiseSession()
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
