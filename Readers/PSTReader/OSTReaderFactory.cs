/*
 * Builds PST/OST reader objects for a source file, choosing among a 32-bit, a 64-bit and a 2013
 * reader class. The choice comes from an explicit type string, from format detection in
 * PSTReaderManager.CheckFileFormat, or from a saved state file that the new reader then
 * deserializes. The public CreateInstance overloads mostly pack their arguments into a
 * GenerateInstanceParams object and call GenerateInstance, which picks a route by checking which
 * fields are non-empty. Each entry point catches any exception, logs its message and stack trace
 * at Fatal level, and returns null instead of throwing.
 */
using System;
using System.IO;
using TORTEZA.Reader;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader.Reader2;
using log4net;
using System.Diagnostics;
using System.Runtime.CompilerServices;
namespace PrinoVex.Recovery.Email
{
    /// <summary>
    /// Exposes four CreateInstance overloads. Three return IReader and one returns IReader2, and
    /// all of them funnel into the single GenerateInstance method below.
    /// </summary>
    public class OSTReaderFactory : IReaderFactory2
    {
        /// <summary>
        /// These three strings are matched exactly, and case-sensitively, by the switch statements
        /// in GenerateInstance. ANSI selects PSTReader32Bit, UNICODE selects PSTReader64Bit and
        /// UNICODE_2013 selects PSTReader2013; any other value matches no case and builds no
        /// reader.
        /// </summary>
        internal const string STR_FILE_TYPE_ANSI = @"ANSI";
        internal const string STR_FILE_TYPE_UNICODE = @"UNICODE";
        internal const string STR_FILE_TYPE_UNICODE_2013 = @"UNICODE_2013";
        /// <summary>
        /// A single static logger shared by every instance, written to only from the catch blocks.
        /// </summary>
        public static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("OSTReaderFactory");
        /// <summary>
        /// Set to true by every entry point before any work begins. GenerateInstance passes it to
        /// CheckFileFormat on the detection route.
        /// </summary>
        internal bool m_IsReadersInstance;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IReader CreateInstance(string p_strPath, string p_strFileType, string p_strDestFolderPath, string p_strkey)
        {
            IReader objReader = default(IReader);
            // The caller names the file type here, so GenerateInstance takes its first branch.
            // That branch needs the source path, the type and the destination to be non-empty.
            m_IsReadersInstance = true;
            PSTReaderManager obj = default(PSTReaderManager);
            GenerateInstanceParams objParam = default(GenerateInstanceParams);
            try
            {
                objParam = new GenerateInstanceParams();
                objParam.m_strSourcePath = p_strPath;
                objParam.m_strFileType = p_strFileType;
                objParam.m_DestFolderPath = p_strDestFolderPath;
                objParam.m_strkey = p_strkey;
                // GenerateInstance logs and swallows its own exceptions, so the catch below sees
                // only failures that happen while the params are being filled. If GenerateInstance
                // fails, obj comes back null and this overload returns null.
                obj = this.GenerateInstance(ref objParam);
                objReader = obj;
            }
            catch (Exception ex)
            {
                OSTReaderFactory.m_objLogFile.Fatal(ex.Message);
                OSTReaderFactory.m_objLogFile.Fatal(ex.StackTrace);
            }
            finally
            {
                obj = null;
                objParam = null;
            }
            return objReader;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IReader CreateInstance(string p_strPath, string p_strDestFolderPath, string p_strkey)
        {
            IReader objReader = default(IReader);
            // No file type is passed, so m_strFileType keeps the empty value set by the
            // constructor. That sends GenerateInstance to the CheckFileFormat detection branch,
            // which runs with m_objCreateParams still null.
            m_IsReadersInstance = true;
            PSTReaderManager obj = default(PSTReaderManager);
            GenerateInstanceParams objParam = default(GenerateInstanceParams);
            try
            {
                objParam = new GenerateInstanceParams();
                objParam.m_strSourcePath = p_strPath;
                objParam.m_DestFolderPath = p_strDestFolderPath;
                objParam.m_strkey = p_strkey;
                obj = this.GenerateInstance(ref objParam);
                objReader = obj;
            }
            catch (Exception ex)
            {
                OSTReaderFactory.m_objLogFile.Fatal(ex.Message);
                OSTReaderFactory.m_objLogFile.Fatal(ex.StackTrace);
            }
            finally
            {
                obj = null;
                objParam = null;
            }
            return objReader;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IReader CreateInstance(DeSerialiseParams p_objDeSerialiseParams, string p_strkey)
        {
            IReader objReader = default(IReader);
            GenerateInstanceParams objParam = default(GenerateInstanceParams);
            m_IsReadersInstance = true;

            try
            {
                objParam = new GenerateInstanceParams();
                // Source path and destination stay empty, so GenerateInstance skips both
                // file-based branches and reaches the deserialise branch.
                objParam.m_objDeSerialiseParams = p_objDeSerialiseParams;
                objParam.m_strkey = p_strkey;
                this.GenerateInstance(ref objParam);
                // The reader is taken from m_objReader2 rather than from the return value, because
                // the deserialise branch stores its result in that field of the ref parameter.
                objReader = objParam.m_objReader2;
            }
            catch (Exception ex)
            {
                OSTReaderFactory.m_objLogFile.Fatal(ex.Message);
                OSTReaderFactory.m_objLogFile.Fatal(ex.StackTrace);

            }
            finally
            {
                objParam = null;
            }
            return objReader;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IReader2 CreateInstance(CreateParam p_objCreateInstanceParams, string p_strkey)
        {
            IReader2 objReader2 = default(IReader2);
            m_IsReadersInstance = true;
            GenerateInstanceParams objParam = default(GenerateInstanceParams);
            PSTReaderManager obj = default(PSTReaderManager);
            try
            {
                // Routes on the create params. If no deserialise file is given, the reader is
                // built from the source file, either with an explicit type or by detection. If a
                // deserialise file is given, the reader is restored from the saved state.
                if (string.IsNullOrEmpty(p_objCreateInstanceParams.m_strDeSerialiseFilePath))
                {
                    // All three values present means an explicit type. For example, source
                    // "a.ost", destination "out" and type "UNICODE" produce a PSTReader64Bit.
                    if (!string.IsNullOrEmpty(p_objCreateInstanceParams.m_strSourcePath) && !string.IsNullOrEmpty(p_objCreateInstanceParams.m_strDestinationPath) && !string.IsNullOrEmpty(p_objCreateInstanceParams.m_strFileType))
                    {
                        objParam = new GenerateInstanceParams();
                        objParam.m_strSourcePath = p_objCreateInstanceParams.m_strSourcePath;
                        objParam.m_strFileType = p_objCreateInstanceParams.m_strFileType;
                        objParam.m_DestFolderPath = p_objCreateInstanceParams.m_strDestinationPath;
                        objParam.m_strkey = p_strkey;
                        obj = this.GenerateInstance(ref objParam);
                        objReader2 = obj;

                    }
                    else
                    {
                        // Without a type, the create params are forwarded so that CheckFileFormat
                        // can use them during detection. If the source or destination is empty,
                        // nothing is built and null is returned.
                        if (!string.IsNullOrEmpty(p_objCreateInstanceParams.m_strSourcePath) && !string.IsNullOrEmpty(p_objCreateInstanceParams.m_strDestinationPath))
                        {
                            objParam = new GenerateInstanceParams();
                            objParam.m_strSourcePath = p_objCreateInstanceParams.m_strSourcePath;
                            objParam.m_DestFolderPath = p_objCreateInstanceParams.m_strDestinationPath;
                            objParam.m_strkey = p_strkey;
                            objParam.m_objCreateParams = p_objCreateInstanceParams;
                            obj = this.GenerateInstance(ref objParam);
                            objReader2 = obj;
                        }
                    }
                }
                else
                {
                    // Copies the create fields into a DeSerialiseParams. The
                    // GenerateInstanceParams source path and destination are left empty so that
                    // GenerateInstance falls through to its deserialise branch.
                    DeSerialiseParams deserialseParams = default(DeSerialiseParams);
                    objParam = new GenerateInstanceParams();
                    deserialseParams.m_strSourcePath = p_objCreateInstanceParams.m_strSourcePath;
                    deserialseParams.m_strDestinationPath = p_objCreateInstanceParams.m_strDestinationPath;
                    deserialseParams.m_strType = p_objCreateInstanceParams.m_strFileType;
                    deserialseParams.m_strDeserialiseFilePath = p_objCreateInstanceParams.m_strDeSerialiseFilePath;
                    objParam.m_objDeSerialiseParams = deserialseParams;
                    objParam.m_strkey = p_strkey;
                    obj = this.GenerateInstance(ref objParam);
                    // As in the DeSerialiseParams overload, the result is read from the
                    // m_objReader2 field that GenerateInstance filled in.
                    objReader2 = objParam.m_objReader2;
                }
            }
            catch (Exception ex)
            {
                OSTReaderFactory.m_objLogFile.Fatal(ex.Message);
                OSTReaderFactory.m_objLogFile.Fatal(ex.StackTrace);
            }
            finally
            {
                objParam = null;
                obj = null;
            }
            return objReader2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PSTReaderManager GenerateInstance(ref GenerateInstanceParams p_objParams)
        {
            // Stays null whenever no branch builds a reader, and is reset to null in the catch
            // block, so null is the only failure signal callers receive.
            PSTReaderManager objPst = null;
            m_IsReadersInstance = true;
            IReader2 objReader2 = default(IReader2);
            try
            {
                // The first branch is for an explicit type. It needs source, type and destination
                // all to be non-empty, which works because the params constructor starts every
                // string field as Empty rather than null.
                if (!string.IsNullOrEmpty(p_objParams.m_strSourcePath) && !string.IsNullOrEmpty(p_objParams.m_strFileType)
                     && !string.IsNullOrEmpty(p_objParams.m_DestFolderPath))
                {
                    switch (p_objParams.m_strFileType)
                    {
                        case OSTReaderFactory.STR_FILE_TYPE_ANSI:
                            objPst = new PSTReader32Bit(true, p_objParams.m_DestFolderPath, p_objParams.m_strkey);
                            objPst.m_StrFileName = p_objParams.m_strSourcePath;
                            // FileInfo.Length reads the size of the file on disk and throws if the
                            // file does not exist. That exception lands in the catch block below
                            // and makes this method return null.
                            objPst.fileSize = new FileInfo(p_objParams.m_strSourcePath).Length;
                            break;
                        case OSTReaderFactory.STR_FILE_TYPE_UNICODE:
                            objPst = new PSTReader64Bit(true, p_objParams.m_DestFolderPath, p_objParams.m_strkey);
                            objPst.m_StrFileName = p_objParams.m_strSourcePath;
                            objPst.fileSize = new FileInfo(p_objParams.m_strSourcePath).Length;
                            break;
                        case OSTReaderFactory.STR_FILE_TYPE_UNICODE_2013:
                            objPst = new PSTReader2013(true, p_objParams.m_DestFolderPath, p_objParams.m_strkey);
                            objPst.m_StrFileName = p_objParams.m_strSourcePath;
                            objPst.fileSize = new FileInfo(p_objParams.m_strSourcePath).Length;
                            break;
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(p_objParams.m_strSourcePath) && !string.IsNullOrEmpty(p_objParams.m_DestFolderPath))
                    {
                        // Format detection: CheckFileFormat reports success and hands back the
                        // reader through its out argument. The file name is assigned only when
                        // detection succeeds.
                        if (PSTReaderManager.CheckFileFormat(p_objParams.m_strSourcePath, out objPst, m_IsReadersInstance, p_objParams.m_DestFolderPath, p_objParams.m_strkey, p_objParams.m_objCreateParams))
                            objPst.m_StrFileName = p_objParams.m_strSourcePath;
                    }
                    else
                    {
                        // The last route is reached only when the source or the destination is
                        // empty. It acts only if a deserialise file path is present; otherwise
                        // nothing is built and null is returned.
                        if (!string.IsNullOrEmpty(p_objParams.m_objDeSerialiseParams.m_strDeserialiseFilePath))
                        {
                            // With all three values present, the reader is constructed, named and
                            // restored from the saved state.
                            if (!string.IsNullOrEmpty(p_objParams.m_objDeSerialiseParams.m_strDestinationPath)
                                && !string.IsNullOrEmpty(p_objParams.m_objDeSerialiseParams.m_strSourcePath)
                                && !string.IsNullOrEmpty(p_objParams.m_objDeSerialiseParams.m_strType))
                            {

                                string strType = p_objParams.m_objDeSerialiseParams.m_strType;
                                string strDestinationPath = p_objParams.m_objDeSerialiseParams.m_strDestinationPath;
                                // Each case sets the file name from the deserialise params, not
                                // from m_strSourcePath, because on this route the top-level source
                                // path is empty.
                                switch (strType)
                                {
                                    case OSTReaderFactory.STR_FILE_TYPE_ANSI:
                                        objPst = new PSTReader32Bit(true, strDestinationPath, p_objParams.m_strkey);
                                        objPst.m_StrFileName = p_objParams.m_objDeSerialiseParams.m_strSourcePath;
                                        objReader2 = objPst;
                                        break;
                                    case OSTReaderFactory.STR_FILE_TYPE_UNICODE:
                                        objPst = new PSTReader64Bit(true, strDestinationPath, p_objParams.m_strkey);
                                        objPst.m_StrFileName = p_objParams.m_objDeSerialiseParams.m_strSourcePath;
                                        objReader2 = objPst;
                                        break;
                                    case OSTReaderFactory.STR_FILE_TYPE_UNICODE_2013:
                                        objPst = new PSTReader2013(true, p_objParams.m_DestFolderPath, p_objParams.m_strkey);
                                        objPst.m_StrFileName = p_objParams.m_objDeSerialiseParams.m_strSourcePath;
                                        objReader2 = objPst;
                                        break;

                                }
                                // Restores the reader's state from the saved file after
                                // construction. It runs after the switch, so every matched type
                                // goes through it.
                                objReader2.DeSerialize(p_objParams.m_objDeSerialiseParams.m_strDeserialiseFilePath);
                            }
                            else if (!string.IsNullOrEmpty(p_objParams.m_objDeSerialiseParams.m_strDeserialiseFilePath) && !string.IsNullOrEmpty(p_objParams.m_objDeSerialiseParams.m_strType))
                            {
                                // This second form has a deserialise file and a type but is
                                // missing the destination or the source. The 32-bit and 64-bit
                                // readers are built with the two-argument constructor and no file
                                // name is set.
                                string strType = p_objParams.m_objDeSerialiseParams.m_strType;
                                bool M_isreadinstance = true;
                                if (strType != null)
                                {
                                    switch (strType)
                                    {
                                        case OSTReaderFactory.STR_FILE_TYPE_ANSI:
                                            objPst = new PSTReader32Bit(M_isreadinstance, p_objParams.m_strkey);
                                            objReader2 = objPst;
                                            break;
                                        case OSTReaderFactory.STR_FILE_TYPE_UNICODE:
                                            objPst = new PSTReader64Bit(M_isreadinstance, p_objParams.m_strkey);
                                            objReader2 = objPst;
                                            break;
                                        case OSTReaderFactory.STR_FILE_TYPE_UNICODE_2013:
                                            objPst = new PSTReader2013(true, p_objParams.m_DestFolderPath, p_objParams.m_strkey);
                                            objReader2 = objPst;
                                            break;

                                    }
                                }
                                // Restores the reader's state from the saved file, exactly as in
                                // the branch above.
                                objReader2.DeSerialize(p_objParams.m_objDeSerialiseParams.m_strDeserialiseFilePath);
                            }
                            // Publishes the reader through the ref parameter for callers that read
                            // m_objReader2. objPst points to the same object, so the return value
                            // matches it.
                            p_objParams.m_objReader2 = objReader2;
                            objReader2 = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objPst = null;
                // Failures are logged rather than rethrown. If the exception happens before the
                // reader is stored, the caller's m_objReader2 stays null as well.
                OSTReaderFactory.m_objLogFile.Fatal(ex.Message);
                OSTReaderFactory.m_objLogFile.Fatal(ex.StackTrace);

            }
            return objPst;
        }
    }
    /// <summary>
    /// Carries the inputs to GenerateInstance and, on the deserialise route, carries its output
    /// back in m_objReader2.
    /// </summary>
    public class GenerateInstanceParams
    {
        internal string m_strSourcePath;
        internal string m_strFileType;
        internal string m_DestFolderPath;
        internal DeSerialiseParams m_objDeSerialiseParams;
        internal CreateParam m_objCreateParams;
        internal IReader2 m_objReader2;
        internal string m_strkey;
        internal object m_Reader;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal GenerateInstanceParams()
        {
            // Strings start as Empty rather than null, so the IsNullOrEmpty checks in
            // GenerateInstance route purely by which fields a caller has filled in.
            m_strSourcePath = string.Empty;
            m_strFileType = string.Empty;
            m_DestFolderPath = string.Empty;
            m_objCreateParams = null;
            m_objReader2 = null;
            m_strkey = string.Empty;
            m_Reader = null;
        }
    }
}
