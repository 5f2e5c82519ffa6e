/*
 * Builds ReadNSF readers by overriding the IReaderFactory2 creation methods. The CreateParam
 * overload opens a source file that exists on disk, or else rebuilds a reader from a
 * deserialisation file, and logs any failure and returns null. The three-string overload builds
 * its own CreateParam and returns null when the file is missing. The other overloads check the key
 * and then throw NotImplementedException.
 */
using System;
using Domino;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using TORTEZA.MailExaminerCommon;
using Logger;
using System.IO;
namespace TORTEZA.NSFReader
{
    public class NSFFactory : IReaderFactory2
    {

        private ExceptionLogger m_objLogFile;
        private string CLASS_NAME;
        private NotesSession m_objNotesSession;

        public NSFFactory()
        {
            m_objLogFile = new ExceptionLogger("NSFFactory Class");
            CLASS_NAME = "NSFFactory Class -> ";
        }

        public override IReader2 CreateInstance(CreateParam p_objCreateParams, string p_strkey)
        {
            IReader2 lr_objReader = null;
            string FUNCTION_NAME = "CreateInstance()";
            try
            {
                // The thrown exception is caught by this method's own catch, so an empty key ends
                // as a logged error and a null return, not an exception.
                if (string.IsNullOrEmpty(p_strkey))
                    throw new ArgumentNullException(p_strkey);

                string strSourceFilePath = p_objCreateParams.m_strSourcePath;
                string strDestinationFolderPath = p_objCreateParams.m_strDestinationPath;
                string strSerializeFilePath = p_objCreateParams.m_strDeSerialiseFilePath;
                // An existing source file takes priority; otherwise a non-empty deserialise path
                // is used; if neither holds, the reader stays null.
                if (!string.IsNullOrEmpty(strSourceFilePath) && File.Exists(strSourceFilePath))
                {
                    
                    lr_objReader = new ReadNSF(p_objCreateParams, p_strkey);
                }
                else if (!string.IsNullOrEmpty(strSerializeFilePath))
                {
                    DeSerialiseParams l_objCreatePara = new DeSerialiseParams();
                    l_objCreatePara.m_strDeserialiseFilePath = strSerializeFilePath;
                    // The ref arguments alias the caller's CreateParam fields, so any change
                    // ReadNSF makes to the source or destination path is seen by the caller.
                    lr_objReader = new ReadNSF(l_objCreatePara, p_strkey,ref p_objCreateParams.m_strSourcePath, ref p_objCreateParams.m_strDestinationPath);
                    
                }

            }
            catch (Exception exp)
            {
                // Errors, including those thrown inside ReadNSF, are logged rather than rethrown,
                // so callers must check for null.
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, exp);
            }
            return lr_objReader;
        }

        public override object InitialiseSession()
        {
            string FUNCTION_NAME = "InitialiseSession";
            try
            {
                // The throw is caught at once, so every call logs an error and returns
                // m_objNotesSession, which nothing in this class assigns, so it is null.
                throw new NotImplementedException();
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, exp);
            }
            return m_objNotesSession;
        }

        public override IReader CreateInstance( DeSerialiseParams p_objDeSerialiseParams, string p_strKey)
        {
            // Unlike the CreateParam overload, a bad key here reaches the caller as an exception.
            if (string.IsNullOrEmpty(p_strKey))
                throw new ArgumentNullException(p_strKey);

            throw new NotImplementedException();
        }


        public override IReader CreateInstance( string p_strSourcePath, string p_strDestFolderPath, string p_strKey)
        {
            if (string.IsNullOrEmpty(p_strKey))
                throw new ArgumentNullException(p_strKey);

            CreateParam l_objCreateParams = new CreateParam();
            l_objCreateParams.m_strSourcePath = p_strSourcePath;
            l_objCreateParams.m_strDestinationPath = p_strDestFolderPath;
            l_objCreateParams.m_objSession = m_objNotesSession;

            // File.Exists returns false for a null or empty path, so those inputs yield null
            // rather than a reader.
            if (File.Exists(l_objCreateParams.m_strSourcePath))
            {
                return new ReadNSF(l_objCreateParams, p_strKey);
            }
            return null;

        }

        public override IReader CreateInstance(string p_strSourcePath, string p_strDestFolderPath, string p_strFileType, string p_strKey)
        {
            if (string.IsNullOrEmpty(p_strKey))
                throw new ArgumentNullException(p_strKey);

            throw new NotImplementedException();
        }

    }
}
