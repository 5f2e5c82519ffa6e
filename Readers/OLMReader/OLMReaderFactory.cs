/*
 * Builds OLM reader engines for the reader framework, with one CreateInstance overload per way of
 * supplying input: explicit source and destination paths, a deserialised-state object, or a
 * creation-parameter object. Each overload constructs an OLMReaderEngine with the given key and
 * returns it through the reader interface. Any exception is caught and discarded, so a failed
 * construction yields null instead of an exception, and callers must check the result. The two
 * parameter-object overloads also write the engine's source and destination paths back into the
 * caller's object when either was left empty.
 */
using System;
using System.Runtime.CompilerServices;
using TORTEZA.Reader;

using TORTEZA.Reader.Reader2;
using TORTEZA.Logger;
using TORTEZA.MailExaminerCommon;

namespace TORTEZA.OLMReader
{
    public class OLMReaderFactory : IReaderFactory2
    {
        #region Constructor
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public OLMReaderFactory()
        {


        }
        #endregion

        #region Methods
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override IReader CreateInstance(string p_strSourcePath, string p_strDestFolderPath, string p_strFileType, string p_strkey)
        {
            // Stays null if the engine constructor throws, and that null is what the caller
            // receives.
            IOLMReader objOLMReader = null;

            try
            {
                objOLMReader = new OLMReaderEngine(p_strSourcePath, p_strDestFolderPath, p_strkey);
            }
            catch (System.Exception)
            {

            }


            return objOLMReader;

        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override IReader CreateInstance(string p_strSourcePath, string p_strDestFolderPath, string p_strkey)
        {

            IOLMReader objOLMReader = null;

            try
            {
                objOLMReader = new OLMReaderEngine(p_strSourcePath, p_strDestFolderPath, p_strkey);

            }
            catch (System.Exception)
            {

            }


            return objOLMReader;


        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override IReader CreateInstance(DeSerialiseParams p_objDeSerialiseFilePath, string p_strkey)
        {
            IOLMReader objOLMReader = null;

            try
            {
                objOLMReader = new OLMReaderEngine(p_objDeSerialiseFilePath, p_strkey);
                // Runs after construction, so the engine has already resolved its own paths. If
                // either path in the parameter object is null or empty, both are overwritten with
                // the engine's values. For example, an empty destination with a set source
                // replaces the source as well.
                if (string.IsNullOrEmpty(p_objDeSerialiseFilePath.m_strSourcePath) || string.IsNullOrEmpty(p_objDeSerialiseFilePath.m_strDestinationPath))
                {
                    p_objDeSerialiseFilePath.m_strSourcePath = objOLMReader.m_strSrcFilePath;
                    p_objDeSerialiseFilePath.m_strDestinationPath = objOLMReader.m_strDestFolderPath;
                }
            }
            catch (System.Exception)
            {

            }


            return objOLMReader;


        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override IReader2 CreateInstance(CreateParam p_objCreateInstanceParams, string p_strkey)
        {
            IOLMReader objOLMReader = null;
            try
            {
                objOLMReader = new OLMReaderEngine(p_objCreateInstanceParams, p_strkey);
                // Paths are back-filled only when a deserialise file path was given. Otherwise the
                // parameter object is left exactly as the caller passed it.
                if (!string.IsNullOrEmpty(p_objCreateInstanceParams.m_strDeSerialiseFilePath))
                {
                    if (string.IsNullOrEmpty(p_objCreateInstanceParams.m_strSourcePath) || string.IsNullOrEmpty(p_objCreateInstanceParams.m_strDestinationPath))
                    {
                        p_objCreateInstanceParams.m_strSourcePath = objOLMReader.m_strSrcFilePath;
                        p_objCreateInstanceParams.m_strDestinationPath = objOLMReader.m_strDestFolderPath;
                    }
                }
            }
            catch (System.Exception)
            {

            }
            return objOLMReader;

        }
        #endregion

    }
}
