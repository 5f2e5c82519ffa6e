/*
 * Builds EMLReader instances for the reader framework. The three older overloads pass their
 * arguments straight to an EMLReader constructor. The CreateParam overload chooses which
 * constructor to call from the fields that are set. InitialiseSession is not supported.
 */
using TORTEZA.Logger;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader;
using System;

namespace TORTEZA.MsgEngine
{
    public class EMLFactoryClass : TORTEZA.Reader.Reader2.IReaderFactory2
    {
        #region IReaderFactory

        public override TORTEZA.Reader.IReader CreateInstance(string p_strSourcePath, string p_strDestFolderPath,
            string p_strFileType, string p_strkey)
        {
            // p_strFileType is not passed on, so the same reader is built whatever type is given.
            return new EMLReader(p_strSourcePath, p_strDestFolderPath, p_strkey);
        }

        public override TORTEZA.Reader.IReader CreateInstance(string p_strSourcePath, string p_strDestFolderPath,
            string p_strkey)
        {
            return new EMLReader(p_strSourcePath, p_strDestFolderPath, p_strkey);
        }

        public override TORTEZA.Reader.IReader CreateInstance(DeSerialiseParams p_objDeSerialiseParams, string p_strkey)
        {
            return new EMLReader(p_objDeSerialiseParams, p_strkey);
        }
        #endregion
        #region IReaderFactory2

        public override TORTEZA.Reader.Reader2.IReader2 CreateInstance(CreateParam p_objCreateInstanceParams, string p_strkey)
        {
            TORTEZA.MailExaminerCommon.DeSerialiseParams objDeSerialiseParams;

            // A deserialisation file path takes priority: when it is set, the reader is built from
            // it even if source and destination paths are also given.
            if (!string.IsNullOrEmpty(p_objCreateInstanceParams.m_strDeSerialiseFilePath))
            {
                objDeSerialiseParams.m_strDeserialiseFilePath = p_objCreateInstanceParams.m_strDeSerialiseFilePath;
                objDeSerialiseParams.m_strSourcePath = p_objCreateInstanceParams.m_strSourcePath;
                objDeSerialiseParams.m_strDestinationPath = p_objCreateInstanceParams.m_strDestinationPath;
                objDeSerialiseParams.m_strType = p_objCreateInstanceParams.m_strFileType;
                return new EMLReader(objDeSerialiseParams, p_strkey);
            }

            // Otherwise both source and destination must be non-empty; if either is missing, null
            // is returned rather than an exception, so callers must check the result.
            if (!string.IsNullOrEmpty(p_objCreateInstanceParams.m_strSourcePath)
                && !string.IsNullOrEmpty(p_objCreateInstanceParams.m_strDestinationPath))
            {
                return new EMLReader(p_objCreateInstanceParams.m_strSourcePath,
                    p_objCreateInstanceParams.m_strDestinationPath, p_strkey);
            }

            return null;
        }
        #endregion
        #region Mehtods

        public override object InitialiseSession()
        {
            // Throws on every call, so callers cannot get a session object from this factory.
            throw new NotSupportedException();
        }
        #endregion

    }
}
