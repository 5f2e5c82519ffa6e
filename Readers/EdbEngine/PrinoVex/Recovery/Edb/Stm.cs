/*
 * Rebuilds message and attachment bytes from fragments of a stream file by reading each fragment's
 * offset and size and appending the data to one buffer. ExtractEml and ExtractAttachment walk the
 * fragment list in order and call GetFragmentData for each fragment, stopping at the first
 * failure. GetFragmentData reads from the file at the given path when it exists, opening the file
 * on every call; otherwise it asks the helper in m_appVariables for the bytes, so that field must
 * be set before such calls. Errors are logged and reported as false.
 */
using System;
using System.IO;
using log4net;
using System.Runtime.CompilerServices;
using PrinoVex;

namespace PrinoVex.Recovery.Edb
{
    // Summary:
    //     Class object will hold STM file infromation along with other supporting members.
    internal class Stm
    {
        /// <summary>
        /// Shared by all calls and used only when the stm path is empty or the file is missing; if
        /// it is null in that case, the read fails with false.
        /// </summary>
        internal static EdbEngine.ApplicationVariables m_appVariables = null;
        // Summary:
        //     Logging object.
        internal static ILog m_objLogFile = LogManager.GetLogger("");
        
        // Summary:
        //     To extract EML file from Stm as per fragment information.
        //
        // Parameters:
        //   p_objstring:
        //     Object which hold key information of EML file inside stm.
        //
        //   f_btEmlData:
        //     Byte array of extracted eml data.
        //
        // Returns:
        //     true if sucess else false.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ExtractEml(ref F6659 p_objstring, out byte[] f_btEmlData, string p_strStmPath)
        {
            bool f_bReturn = false;
            f_btEmlData = null;
            try
            {
                // Sizes are treated as running totals: the first fragment reads its full size, and
                // each later one reads only the growth over the previous size. For sizes 100, 250
                // and 400 the reads are 100, 150 and 150 bytes, 400 in all. With no fragments the
                // loop is skipped, and the result is false with null data.
                for (int x = 0; x < p_objstring.strtFragment.Length; x++)
                {
                    // Any size above 52428800 stops extraction with false; since the sizes are
                    // running totals, this bounds the whole message, not just one piece.
                    if (p_objstring.strtFragment[x].ui64FragmentSize > 52428800UL)
                    {
                        m_objLogFile.Info("Fragment size tool large " + p_objstring.strtFragment[x].ui64FragmentSize.ToString());
                        f_bReturn = false;
                        break;
                    }
                    if (x == 0)
                        f_bReturn = GetFragmentData(p_objstring.strtFragment[x].ui64FragmentOffset, p_objstring.strtFragment[x].ui64FragmentSize, ref f_btEmlData, p_strStmPath);
                    else
                    {
                        // A size smaller than the previous one is rejected, which also keeps the
                        // unsigned subtraction below from wrapping around.
                        if (p_objstring.strtFragment[x].ui64FragmentSize < p_objstring.strtFragment[x - 1].ui64FragmentSize)
                        { f_bReturn = false; }
                        else
                            f_bReturn = GetFragmentData(p_objstring.strtFragment[x].ui64FragmentOffset, p_objstring.strtFragment[x].ui64FragmentSize - p_objstring.strtFragment[x - 1].ui64FragmentSize, ref f_btEmlData, p_strStmPath);
                    }
                    // On failure the loop stops, but bytes already appended stay in f_btEmlData.
                    if (!f_bReturn)
                        break;
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return f_bReturn;
        }

        // Summary:
        //     To extract Attachment from Stm as per fragment information.
        //
        // Parameters:
        //   p_objstring:
        //     Object which hold key information of Attachment inside stm.
        //
        //   f_btEmlData:
        //     Byte array of extracted attachment data.
        //
        // Returns:
        //     true if sucess else false.
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ExtractAttachment(ref F3701 p_objstring, out byte[] f_btAttachmentData, string p_strStmPath)
        {
            bool f_bReturn = false;
            BinaryReader bReader = null;
            f_btAttachmentData = null;
            try
            {
                if (!string.IsNullOrEmpty(p_strStmPath) && File.Exists(p_strStmPath))
                    bReader = new BinaryReader(new FileStream(p_strStmPath, FileMode.Open, FileAccess.Read, FileShare.Read));
                // Unlike ExtractEml, each fragment size here is used as is rather than as a
                // running total; with no fragments the result is false with null data.
                for (int x = 0; x < p_objstring.strtFragment.Length; x++)
                {
                    f_bReturn = GetFragmentData(p_objstring.strtFragment[x].ui64FragmentOffset, p_objstring.strtFragment[x].ui64FragmentSize, ref f_btAttachmentData, p_strStmPath);
                    if (!f_bReturn)
                        break;
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            finally
            {
                if (bReader != null)
                {
                    bReader.Close();
                    bReader = null;
                }
            }
            return f_bReturn;
        }
        
        // Summary:
        //     To get filragment data.
        //
        // Parameters:
        //   p_ui64Offset:
        //     Offset of fragment.
        //
        //   p_ui64Size:
        //     Size of fragment.
        //
        //   p_btData:
        //     Byte array of fragment data.
        //
        // Returns:
        //     true if sucess else false.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool GetFragmentData(ulong p_ui64Offset, ulong p_ui64Size, ref byte[] p_btData, string p_strStmPath)
        {
            bool f_bReturn = false;
            BinaryReader bReader = null;
            byte[] btDataRead = null;
            try
            {
                if (!string.IsNullOrEmpty(p_strStmPath) && File.Exists(p_strStmPath))
                {
                    bReader = new BinaryReader(new FileStream(p_strStmPath, FileMode.Open, FileAccess.Read, FileShare.Read));
                    // The file is opened anew on every call and read from the absolute offset;
                    // shared read access lets other readers keep it open at the same time.
                    bReader.BaseStream.Seek((long)(p_ui64Offset), SeekOrigin.Begin);
                    // The first fragment becomes the buffer; later ones grow it by the requested
                    // size and copy the new bytes after the old end.
                    if (p_btData == null)
                        p_btData = bReader.ReadBytes((int)p_ui64Size);
                    else
                    {
                        int offset = p_btData.Length;
                        Array.Resize(ref p_btData, p_btData.Length + (int)p_ui64Size);
                        btDataRead = bReader.ReadBytes((int)p_ui64Size);
                        Array.Copy(btDataRead, 0, p_btData, offset, btDataRead.Length);
                    }
                }
                else
                {
                    // This path appends the helper's bytes to the buffer.
                    m_appVariables.m_objHelper.GetBuffer(out btDataRead, (long)(p_ui64Offset), (int)p_ui64Size, m_appVariables);
                    // A null result from the helper leaves the buffer unchanged and still counts
                    // as success.
                    if (p_btData == null)
                        p_btData = btDataRead;
                    else if (btDataRead != null)
                    {
                        int offset = p_btData.Length;
                        Array.Resize(ref p_btData, p_btData.Length + btDataRead.Length);
                        Array.Copy(btDataRead, 0, p_btData, offset, btDataRead.Length);
                    }
                }
                f_bReturn = true;
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            finally
            {
                if (bReader != null)
                {
                    bReader.Close();
                    bReader = null;
                }
                btDataRead = null;
            }
            return f_bReturn;
        }
    }
}
