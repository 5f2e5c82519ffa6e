/*
 * Turns a request for a mail database reader into one of four version-specific engines: Edb2003,
 * Edb2007, Edb2010 or Edb2013. Every public entry point packs its inputs into a new
 * GenerateInstanceParams, so no state carries over between calls. GenerateInstance then tries
 * three routes in a fixed order. The first takes an explicit version string and uses a fixed page
 * size. The second reads the file header through EdbHelper to get both the version and the page
 * size. The third starts from a saved deserialise file, whose version is either supplied or read
 * back from that file by getReaderType.
 */
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using System;
using System.IO;
using System.Text;
using System.Runtime.CompilerServices;

namespace EdbEngine
{
    /// <summary>
    /// Builds the reader for one mail database file. Each public overload fills a
    /// GenerateInstanceParams and hands it to GenerateInstance, which picks the branch by which
    /// fields are set. Failures are logged and null is returned rather than thrown, so callers must
    /// check for null.
    /// </summary>
    public class EDBFactory : IReaderFactory2
    {
        /// <summary>
        /// Overload for a caller that already knows the version. It sets source, destination and
        /// type, so GenerateInstance takes the explicit-type route when all three are non-empty. It
        /// sets no CreateParam. If the type is empty but both paths are set, the header route
        /// therefore gets a null m_objCreateParams. For example, passing "2010" yields an Edb2010
        /// with 32768-byte pages. Any failure leaves l_objEDBEngine null, and that null is
        /// returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IReader CreateInstance(string p_strEdbPath, string p_strDestFolderPath, string p_strFileType, string p_strkey)
        {
            GenerateInstanceParams l_objInstanceParams = null;
            IEDBEngine l_objEDBEngine = null;
            try
            {
                l_objInstanceParams = new GenerateInstanceParams();
                l_objInstanceParams.m_strSourcePath = p_strEdbPath;
                l_objInstanceParams.m_DestFolderPath = p_strDestFolderPath;
                l_objInstanceParams.m_strFileType = p_strFileType;
                l_objInstanceParams.m_strkey = p_strkey;
                l_objEDBEngine = GenerateInstance(l_objInstanceParams);
                l_objInstanceParams = null;
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message + "[CreateInstance+srcPath+destPath+fileType]");
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return l_objEDBEngine;
        }

        /// <summary>
        /// Overload with no version. m_strFileType stays empty, so with non-empty source and
        /// destination, GenerateInstance falls to the header-reading route. That route reads the
        /// file through m_objCreateParams, which is why a CreateParam is built here from the same
        /// two paths. If either path is empty, the deserialise route is tried instead. Its default
        /// deserialise path makes GenerateInstance return null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IReader CreateInstance(string p_strEdbPath, string p_strDestFolderPath, string p_strkey)
        {
            GenerateInstanceParams l_objInstanceParams = null;
            IEDBEngine l_objEDBEngine = null;
            try
            {
                l_objInstanceParams = new GenerateInstanceParams();
                l_objInstanceParams.m_strSourcePath = p_strEdbPath;
                l_objInstanceParams.m_DestFolderPath = p_strDestFolderPath;
                l_objInstanceParams.m_strkey = p_strkey;
                l_objInstanceParams.m_objCreateParams = new CreateParam();
                l_objInstanceParams.m_objCreateParams.m_strSourcePath = p_strEdbPath;
                l_objInstanceParams.m_objCreateParams.m_strDestinationPath = p_strDestFolderPath;
                l_objEDBEngine = GenerateInstance(l_objInstanceParams);
                l_objInstanceParams = null;
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message + "[CreateInstance:srcPath+DestPath]");
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                // Returning null here gives the same result as falling through, because
                // l_objEDBEngine has not been assigned when the exception is caught.
                return null;
            }
            return l_objEDBEngine;
        }


        /// <summary>
        /// Overload that restores a reader from saved state. Source, destination and type stay
        /// empty, so only the third route of GenerateInstance can match. It matches only when
        /// p_objDeSerialiseParams carries a non-empty deserialise file path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IReader CreateInstance(DeSerialiseParams p_objDeSerialiseParams, string p_strkey)
        {
            GenerateInstanceParams l_objInstanceParams = null;
            IEDBEngine l_objEDBEngine = null;
            try
            {
                l_objInstanceParams = new GenerateInstanceParams();
                l_objInstanceParams.m_objDeSerialiseParams = p_objDeSerialiseParams;
                l_objInstanceParams.m_strkey = p_strkey;
                l_objEDBEngine = GenerateInstance(l_objInstanceParams);
                l_objInstanceParams = null;
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message + "[CreateInstance:DeSerialiseParams]");
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return l_objEDBEngine;
        }

        /// <summary>
        /// Overload taking a full CreateParam. It first resolves an STM path from an exact
        /// EDBCreateParam or from the first extra file. It then chooses between two routes. A
        /// non-empty deserialise path wins, and only the fields the deserialise route needs are
        /// copied. Otherwise the source, destination and type are copied so that GenerateInstance
        /// can pick the explicit-type or header route. The result is returned as IReader2 and is
        /// null on any failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IReader2 CreateInstance(CreateParam p_objCreateInstanceParams, string p_strkey)
        {
            GenerateInstanceParams l_objInstanceParams = null;
            IEDBEngine l_objEDBEngine = null;
            DeSerialiseParams l_objDeSerialiseParams;

            // Starts empty, so when neither source supplies a path, the 2003 reader is given an
            // empty STM path rather than null.
            string l_strStmfilePath = string.Empty;
            try
            {
                //Maintane backwrd compatilbility
                try
                {
                    // The type is compared by its full name in upper case rather than with an "is"
                    // check, so only an exact EDBCreateParam matches. Subclasses fall through to
                    // the extra-files list.
                    if (p_objCreateInstanceParams!=null 
                        && p_objCreateInstanceParams.GetType().ToString().ToUpper() == "TORTEZA.MAILEXAMINERCOMMON.EDBCREATEPARAM")
                    {
                        // The cast cannot yield null here, because the exact type name was matched
                        // just above.
                        l_strStmfilePath = (p_objCreateInstanceParams as EDBCreateParam).m_stmFilePath;
                    }

                    // Falls back to the first extra file as the STM path. A null
                    // p_objCreateInstanceParams throws here, and the inner catch only logs it. The
                    // outer code then throws again on the same null.
                    if (string.IsNullOrEmpty(l_strStmfilePath))
                    {
                        if (p_objCreateInstanceParams.m_ExtraFilesPath != null &&
                        p_objCreateInstanceParams.m_ExtraFilesPath.Count > 0)
                        {
                            // Only the first entry is used, as text; any further extra files are
                            // ignored by this factory.
                            l_strStmfilePath = p_objCreateInstanceParams.m_ExtraFilesPath[0].ToString();
                        }
                    }

                }
                catch (Exception ex)
                {
                    ObjectHolder.m_objLogFile.Error(ex.Message + "check for stm path [CreateInstance:CreateParam]");
                    ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                }
                // Built after the STM lookup so that its outcome, found or empty, can be copied
                // into whichever route is chosen below.
                l_objInstanceParams = new GenerateInstanceParams();
                // The deserialise path copies only source, destination and type into the struct.
                // Any other members of l_objDeSerialiseParams stay at their defaults.
                if (!string.IsNullOrEmpty(p_objCreateInstanceParams.m_strDeSerialiseFilePath))
                {

                    l_objDeSerialiseParams.m_strDeserialiseFilePath = p_objCreateInstanceParams.m_strDeSerialiseFilePath;
                    l_objDeSerialiseParams.m_strDestinationPath = p_objCreateInstanceParams.m_strDestinationPath;
                    l_objDeSerialiseParams.m_strSourcePath = p_objCreateInstanceParams.m_strSourcePath;
                    l_objDeSerialiseParams.m_strType = p_objCreateInstanceParams.m_strFileType;
                    l_objInstanceParams.m_objDeSerialiseParams = l_objDeSerialiseParams;
                    l_objInstanceParams.m_strkey = p_strkey;
                    l_objInstanceParams.m_strSTMPath = l_strStmfilePath;
                }
                else
                {
                    l_objInstanceParams.m_strSourcePath = p_objCreateInstanceParams.m_strSourcePath;
                    l_objInstanceParams.m_DestFolderPath = p_objCreateInstanceParams.m_strDestinationPath;
                    l_objInstanceParams.m_strFileType = p_objCreateInstanceParams.m_strFileType;
                    l_objInstanceParams.m_strkey = p_strkey;
                    l_objInstanceParams.m_strSTMPath = l_strStmfilePath;
                    // The original CreateParam is kept only on this path, because the
                    // header-reading branch of GenerateInstance needs it.
                    l_objInstanceParams.m_objCreateParams = p_objCreateInstanceParams;
                }
                // Worked example for the non-deserialise path: a CreateParam with source and
                // destination set but an empty file type makes GenerateInstance read the header.
                // With file type "2003", it skips the header and builds Edb2003 with 4096-byte
                // pages and the resolved STM path.
                l_objEDBEngine = GenerateInstance(l_objInstanceParams);
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message + "[CreateInstance:CreateParam]");
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return l_objEDBEngine;
        }

        /// <summary>
        /// Chooses the route by testing the fields in this order: source, destination and type all
        /// set; then source and destination set; then a non-empty deserialise path. Each route has
        /// its own catch that logs and returns null. When no condition holds, nothing is created or
        /// logged, and null is returned. The order matters: a request carrying paths and a
        /// deserialise file is never deserialised.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEDBEngine GenerateInstance(GenerateInstanceParams p_oInstanceParams)
        {
            IEDBEngine l_objEDBEngine = null;
            try
            {
                // A missing type does not fail here. It drops to the next test, which then reads
                // the version from the file header.
                if (!string.IsNullOrEmpty(p_oInstanceParams.m_strSourcePath)
                && !string.IsNullOrEmpty(p_oInstanceParams.m_DestFolderPath)
                    && !string.IsNullOrEmpty(p_oInstanceParams.m_strFileType))
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(p_oInstanceParams.m_strFileType))
                        {
                            // The third constructor argument is the page size in bytes: 16*256 =
                            // 4096 for 2003, 32*256 = 8192 for 2007, and 128*256 = 32768 for 2010
                            // and 2013. Only the 2003 reader also gets the STM path.
                            switch (p_oInstanceParams.m_strFileType.ToUpper())
                            {
                                case "2003":
                                    // Worked example: type "2003" with source S, STM path T and
                                    // destination D gives Edb2003(S, T, D, 4096, key). The other
                                    // versions take no STM argument.
                                    l_objEDBEngine = new PrinoVex.Recovery.Edb.Edb2003(p_oInstanceParams.m_strSourcePath, p_oInstanceParams.m_strSTMPath, p_oInstanceParams.m_DestFolderPath, 16 * 256, p_oInstanceParams.m_strkey);
                                    break;

                                case "2007":
                                    l_objEDBEngine = new PrinoVex.Recovery.Edb.Edb2007(p_oInstanceParams.m_strSourcePath, p_oInstanceParams.m_DestFolderPath, 32 * 256, p_oInstanceParams.m_strkey);
                                    break;

                                case "2010":
                                    l_objEDBEngine = new PrinoVex.Recovery.Edb.Edb2010(p_oInstanceParams.m_strSourcePath, p_oInstanceParams.m_DestFolderPath, 128 * 256, p_oInstanceParams.m_strkey);
                                    break;

                                case "2013":
                                    l_objEDBEngine = new PrinoVex.Recovery.Edb.Edb2013(p_oInstanceParams.m_strSourcePath, p_oInstanceParams.m_DestFolderPath, 128 * 256, p_oInstanceParams.m_strkey);
                                    break;

                                default:
                                    // The size in this message is always 0, because no header was
                                    // read on this path.
                                    throw new PrinoVex.Recovery.Edb.EdbException(0xe000000a, "Unknown EDB file format with Size " + 0);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ObjectHolder.m_objLogFile.Error(ex.Message + "[GenerateInstance:srcPath+DestPath+FileType]");
                        ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                        return null;
                    }
                }
                else if (!string.IsNullOrEmpty(p_oInstanceParams.m_strSourcePath)
                && !string.IsNullOrEmpty(p_oInstanceParams.m_DestFolderPath) )
                {
                    try
                    {
                        int l_iEdbSize = 0;
                        // A new helper is created for each call, so nothing read from one header
                        // affects the next request.
                        PrinoVex.Recovery.Edb.EdbHelper l_objEdbHelper = new PrinoVex.Recovery.Edb.EdbHelper();
                        // ReadFileHeader returns the page size and puts the version value from the
                        // header into l_iEdbSize, which picks the reader below.
                        int l_iEdbPageSize = l_objEdbHelper.ReadFileHeader(p_oInstanceParams.m_objCreateParams,out l_iEdbSize);

                        // The ranges share their end points and the tests run in order, so a value
                        // equal to a boundary goes to the older reader. For example, exactly
                        // EXCHANGE2007 picks the 2007 reader, not 2010. Values above EXCHANGE2013
                        // are rejected.
                        if ((int)FormatVersion.EXCHANGE2003 >= l_iEdbSize)
                        {
                            // Here the page size comes from the header rather than from a fixed
                            // table. The first test also catches zero and negative values, so an
                            // unreadable version still gets the 2003 reader instead of an error.
                            l_objEDBEngine = new PrinoVex.Recovery.Edb.Edb2003(p_oInstanceParams.m_objCreateParams, l_iEdbPageSize, p_oInstanceParams.m_strkey);
                            // The chosen version is logged only on this route, because the other
                            // routes take the version from the caller or the saved file.
                            ObjectHolder.m_objLogFile.Info("Exchange version : 2003");
                        }
                        else if ((int)FormatVersion.EXCHANGE2003 <= l_iEdbSize &&
                           (int)FormatVersion.EXCHANGE2007 >= l_iEdbSize)
                        {
                            l_objEDBEngine = new PrinoVex.Recovery.Edb.Edb2007(p_oInstanceParams.m_objCreateParams, l_iEdbPageSize, p_oInstanceParams.m_strkey);
                            ObjectHolder.m_objLogFile.Info("Exchange version : 2007");
                        }
                        else if ((int)FormatVersion.EXCHANGE2007 <= l_iEdbSize &&
                           (int)FormatVersion.EXCHANGE2010 >= l_iEdbSize)
                        {
                            l_objEDBEngine = new PrinoVex.Recovery.Edb.Edb2010(p_oInstanceParams.m_objCreateParams, l_iEdbPageSize, p_oInstanceParams.m_strkey);
                            ObjectHolder.m_objLogFile.Info("Exchange version : 2010");
                        }
                        else if ((int)FormatVersion.EXCHANGE2010 <= l_iEdbSize &&
                           (int)FormatVersion.EXCHANGE2013 >= l_iEdbSize)
                        {
                            l_objEDBEngine = new PrinoVex.Recovery.Edb.Edb2013(p_oInstanceParams.m_objCreateParams, l_iEdbPageSize, p_oInstanceParams.m_strkey);
                            ObjectHolder.m_objLogFile.Info("Exchange version : 2013");
                        }
                        else
                        {
                            // Unlike the fixed-type routes, this message carries the actual value
                            // read from the header, which helps to tell a corrupt header from a
                            // newer format.
                            throw new PrinoVex.Recovery.Edb.EdbException(0xe000000a, "Unknown EDB file format with Size " + l_iEdbSize);
                        }
                    }
                    catch (Exception ex)
                    {
                        ObjectHolder.m_objLogFile.Error(ex.Message + "[GenerateInstance:srcPath+destPath]");
                        ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                        return null;
                    }
                }
                else if (!string.IsNullOrEmpty(p_oInstanceParams.m_objDeSerialiseParams.m_strDeserialiseFilePath))
                {
                    // Starts empty. If getReaderType finds nothing, the emptiness test below skips
                    // the switch entirely.
                    string l_strType = string.Empty;

                    //To Keep Backward compatibility for In-place
                    if (string.IsNullOrEmpty(p_oInstanceParams.m_objDeSerialiseParams.m_strType))
                    {
                        // Used only when the saved parameters carry no type. getReaderType returns
                        // an empty string on any problem rather than throwing.
                        l_strType = getReaderType(p_oInstanceParams.m_objDeSerialiseParams.m_strDeserialiseFilePath);
                    }
                    else
                    {
                        l_strType = p_oInstanceParams.m_objDeSerialiseParams.m_strType;
                    }

                    try
                    {
                        // An empty type leaves l_objEDBEngine null. That null is returned with no
                        // exception and no log entry, unlike an unknown non-empty type, which is
                        // logged through the default case.
                        if (!string.IsNullOrEmpty(l_strType))
                        {
                            // Uses the same fixed page sizes as the explicit-type branch, not the
                            // sizes from a header.
                            switch (l_strType.ToUpper())
                            {
                                case "2003":
                                    // These constructors take the whole deserialise struct, so the
                                    // saved destination, source and file path reach the engine
                                    // together.
                                    l_objEDBEngine = new PrinoVex.Recovery.Edb.Edb2003(p_oInstanceParams.m_objDeSerialiseParams, 16 * 256, p_oInstanceParams.m_strkey);
                                    break;

                                case "2007":
                                    l_objEDBEngine = new PrinoVex.Recovery.Edb.Edb2007(p_oInstanceParams.m_objDeSerialiseParams, 32 * 256, p_oInstanceParams.m_strkey);
                                    break;

                                case "2010":
                                    l_objEDBEngine = new PrinoVex.Recovery.Edb.Edb2010(p_oInstanceParams.m_objDeSerialiseParams, 128 * 256, p_oInstanceParams.m_strkey);
                                    break;

                                case "2013":
                                    l_objEDBEngine = new PrinoVex.Recovery.Edb.Edb2013(p_oInstanceParams.m_objDeSerialiseParams, 128 * 256, p_oInstanceParams.m_strkey);
                                    break;

                                default:
                                    throw new PrinoVex.Recovery.Edb.EdbException(0xe000000a, "Unknown EDB file format with Size " + 0);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ObjectHolder.m_objLogFile.Error(ex.Message + "[GenerateInstance:DeSerialiseParams]");
                        ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches what the route-level handlers cannot, such as a null p_oInstanceParams,
                // whose first field access throws before any route starts. l_objEDBEngine is still
                // null then, so null is returned.
                ObjectHolder.m_objLogFile.Error(ex.Message + "[GenerateInstance]");
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            return l_objEDBEngine;
        }

        /// <summary>
        /// Reads the version string stored at a fixed offset in a saved deserialise file. Worked
        /// offsets: bytes 0 to 16 are skipped, byte 17 must equal 6, bytes 18 to 21 are the skipped
        /// object id, and the length-prefixed UTF-8 text starts at byte 22. An empty string is
        /// returned for a null or empty path, a missing file, a different record type, or any read
        /// error. A file shorter than 22 bytes throws an end-of-stream error, which is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getReaderType(string f_filePath)
        {
            Stream l_objStream = null;
            string l_strReaderType = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(f_filePath) == true)
                {
                    return l_strReaderType;
                }
                else if (File.Exists(f_filePath) == false)
                {
                    return l_strReaderType;
                }
                // File.Open with only a mode asks for read and write access with no sharing. A
                // read-only file, or one already open elsewhere, fails here, and the failure is
                // logged and yields an empty type.
                l_objStream = File.Open(f_filePath, FileMode.Open);
                // The leaveOpen argument is true, so disposing the reader leaves the stream open.
                // The finally block closes it.
                using (BinaryReader l_objReader = new BinaryReader(l_objStream, Encoding.UTF8, true))
                {
                    // stream header: record type, root id, header id, major and minor version
                    l_objReader.ReadBytes(17);
                    // a single serialized string record: record type, object id, length prefixed text
                    if (l_objReader.ReadByte() == 6)
                    {
                        // Skips the object id. ReadString then reads the text with its 7-bit
                        // length prefix.
                        l_objReader.ReadInt32();
                        // The text is decoded as UTF-8 because that encoding was passed to the
                        // BinaryReader constructor. For the switch in GenerateInstance to match,
                        // it must be one of "2003", "2007", "2010" or "2013".
                        l_strReaderType = l_objReader.ReadString();
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(ex.Message);
                ObjectHolder.m_objLogFile.Error(ex.StackTrace.ToString());
            }
            finally
            {
                // The two early returns happen before the stream is opened, so the stream is still
                // null then and nothing is closed.
                if (l_objStream != null)
                    l_objStream.Close();
            }
            return l_strReaderType;
        }

        /// <summary>
        /// Takes no input, touches no state and returns false in every case.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool CloseEDBEngine()
        {
            bool l_bval = false;
            return l_bval;
        }

    }

    /// <summary>
    /// Carries the inputs for GenerateInstance. Strings start empty, not null, so the IsNullOrEmpty
    /// tests are what decide the branch.
    /// </summary>
    public class GenerateInstanceParams
    {
        /// <summary>
        /// Internal, so only code in this assembly builds these parameters. m_objDeSerialiseParams
        /// is not set here and keeps its default value. Its deserialise path is therefore empty,
        /// which keeps the third route of GenerateInstance from matching unless a caller fills it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal GenerateInstanceParams()
        {
            m_strSourcePath = string.Empty;
            m_strSTMPath = string.Empty;
            m_strFileType = string.Empty;
            m_DestFolderPath = string.Empty;
            m_objCreateParams = null;
            m_objReader2 = null;
            m_strkey = string.Empty;
        }

        internal string m_strSourcePath;
        /// <summary>
        /// Read only by the explicit-type 2003 branch. Every other reader ignores it.
        /// </summary>
        internal string m_strSTMPath;
        internal string m_strFileType;
        internal string m_DestFolderPath;
        /// <summary>
        /// A value type, so assigning it copies the whole struct. Later changes to a caller's copy
        /// do not reach the parameters already stored here.
        /// </summary>
        internal DeSerialiseParams m_objDeSerialiseParams;
        /// <summary>
        /// Needed only by the header-reading route. It is null on the explicit-type and deserialise
        /// routes unless an overload sets it.
        /// </summary>
        internal CreateParam m_objCreateParams;
        internal IReader2 m_objReader2;
        /// <summary>
        /// Passed unchanged as the last argument to every engine constructor, on all three routes.
        /// </summary>
        internal string m_strkey;
    }
}
