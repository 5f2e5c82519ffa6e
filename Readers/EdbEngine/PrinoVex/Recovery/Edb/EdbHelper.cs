/*
 * EdbHelper.cs
 * This class has all helper methods required to process the EDB file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Oyster.Math;
using System.Runtime.CompilerServices;
using VMDKStreamReader;
using log4net;
using System.Collections.ObjectModel;
using NPS.Libewfcs;
using NPS.Libewfcs.StreamService;

namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// Reads and decodes pages of a mailbox database file. It first finds the file header shadow to
    /// learn the page size and format version. It then reads pages or byte ranges from a plain .edb
    /// file, a file-system image, a VMDK or an E01 image, mapping logical offsets through the
    /// extent lists held in the shared application variables. ProcessAdvanceScan drives
    /// AdvanceScan, which builds a second EdbHelper whose Scan files every qualifying page by FDP
    /// number and key into m_hshLeafPages or m_hshLongValuePages, then reads the table pages and
    /// reports progress through updateScanStatus. ReadFileHeader must supply m_intPageSize and
    /// m_intHeaderSize before any page is read. The decoders and record readers work only on the
    /// byte arrays passed to them.
    /// </summary>
    [Serializable]
    class EdbHelper
    {
        /// <summary>
        /// Holds the settings and shared state for one database: path, page and header sizes,
        /// extent offsets and sizes, the collections Scan fills and the stop flag. It is null after
        /// the parameterless constructor, so the page readers, the scan and getFinalKey need the
        /// other constructor. The extent readers take m_lngOffsets and m_lngSizes from this field
        /// but take the stream and sizes from their p_objAppVar argument, so both must describe the
        /// same database.
        /// </summary>
        private EdbEngine.ApplicationVariables m_appVariables;
        /// <summary>
        /// Receives a whole percentage: Scan reports 0 to 40 while pages are walked, and
        /// ProcessAdvanceScan then reports 45, 48 and 50.
        /// </summary>
        public delegate void ScanStatusUpdateHandler(int p_intPercent);
        /// <summary>
        /// Backing delegate for updateScanStatus. It stays null until a handler is added, so every
        /// raise checks it first.
        /// </summary>
        private ScanStatusUpdateHandler ds;
        /// <summary>
        /// Property to raise progress update event to user interface.
        /// </summary>
        public event ScanStatusUpdateHandler updateScanStatus
        {
            // Synchronized on an instance accessor locks this helper, so two threads that add or
            // remove handlers at the same time are serialized while the delegate is combined.
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            add
            {
                ds += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            remove
            {
                ds -= value;
            }
        }
        /// <summary>
        /// Static, so every EdbHelper instance shares this one lock. GetBuffer and
        /// GetEdbPageInstance hold it for the whole read, which serializes those reads across all
        /// helpers in the process.
        /// </summary>
        private static object m_objStreamLock = new object();

        /// <summary>
        /// Leaves m_appVariables null. Only members that work purely on their arguments, such as
        /// the decoders, ReadRecord and IsUnicode, are usable from such an instance.
        /// </summary>
        internal EdbHelper()
        {
        }
        internal EdbHelper(EdbEngine.ApplicationVariables p_appVariables)
        {
            // The settings object is kept by reference, so everything Scan and AddToCollection
            // write into it is visible to whoever passed it in.
            m_appVariables = p_appVariables;
        }
        /// <summary>
        /// Tries to find a copy of the file header
        /// This contains the version of the format.
        /// Reads the header located at end of first page
        ///</summary>
        ///<returns>Page size read from the file header shadow</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int FindCopyOfFileHeader(string p_strPath, out int p_formatVersion)
        {
            // Reads the first 64 KB, turns it into hex text and collects every byte offset where
            // lException occurs. Each match at or beyond byte 2048 is a candidate whose format
            // version lies 228 bytes and page size 232 bytes past the match. Example: a match at
            // hex index 8192 is byte 4096, so the version is read at 4324 and the page size at
            // 4328.
            BinaryReader l_aBinRead = null;
            BinaryReader l_binRead2 = null;
            p_formatVersion = 0;
            byte[] l_ekcByteArr = null;

            // The pattern is searched in the uppercase, dash-free text built from
            // BitConverter.ToString, so it must stay uppercase hex with no separators.
            string lException = "EFCDAB89";
            int m_headSize = 0; // to be filled              

            try
            {                
                try
                {
                    l_aBinRead = new BinaryReader(new FileStream(p_strPath, FileMode.Open, FileAccess.Read, FileShare.Read));
                }
                catch (Exception)
                {
                    throw new EdbException(0xE0000001, "Could not open file");
                }
                // For a file smaller than 64 KB, ReadBytes returns fewer bytes and the search
                // simply covers the whole file.
                l_ekcByteArr = l_aBinRead.ReadBytes(65536);
                // Wrapping the block in a MemoryStream lets each candidate offset be seeked to
                // directly.
                Stream l_binRead = new MemoryStream(l_ekcByteArr);
                l_binRead2 = new BinaryReader(l_binRead);
                ArrayList EKSHeaderOffset = new ArrayList();

                // BitConverter.ToString gives two hex digits per byte joined by dashes. Removing
                // the dashes makes hex index 2n stand for byte n, which is why each match index is
                // halved below.
                string g_Data = BitConverter.ToString(l_ekcByteArr);
                g_Data = g_Data.Replace("-", "");
                int i = 0;

                // After each hit the index moves 8 digits, the length of the pattern, so one
                // occurrence is not reported twice. The loop ends when IndexOf finds nothing
                // further.
                for (i = 0; g_Data.IndexOf(lException, i) != -1; i += 8)
                {
                    i = g_Data.IndexOf(lException, i);
                    EKSHeaderOffset.Add(i / 2);
                }

                // An empty list means the pattern does not occur anywhere in the block.
                if (EKSHeaderOffset.Count == 0)
                {
                    throw new EdbException(0xE0000002, "File header shadow not found");
                }
                bool flg = false;

                // Every candidate is examined, and the last one whose page size passes wins.
                // p_formatVersion is overwritten by each candidate from byte 2048 on, so on return
                // it comes from the last candidate read, which may not be the one that set the
                // page size.
                foreach (object obj in EKSHeaderOffset)
                {
                    int shaOffset = Convert.ToInt32(obj);
                    if (shaOffset >= 2048)
                    {
                        l_binRead2.BaseStream.Seek(shaOffset + 228, SeekOrigin.Begin);
                        p_formatVersion = l_binRead2.ReadInt32();
                        int tempBlockSize = l_binRead2.ReadInt32();
                        // Accepted sizes are multiples of 4096 up to 32768. For example 8192
                        // passes, while 6144 and 65536 are rejected and leave any earlier result
                        // in place.
                        if (tempBlockSize <= 32768 && tempBlockSize % 4096 == 0)
                        {
                            m_headSize = tempBlockSize;
                            flg = true;
                        }
                    }
                }
                // When no candidate passed the size test, the error uses the same code as a
                // missing pattern.
                if (!flg)
                {
                    throw new EdbException(0xE0000002, "File header shadow not found");
                }
            }
            catch (EdbException EDBexp)
            {
                // The EdbException is rethrown as a new instance with the same code and message,
                // so the generic handler below does not replace it with the read-error code. The
                // new instance carries a fresh stack trace.
                throw new EdbException(EDBexp.m_uintErrorCode, EDBexp.m_strErrorMsg);
            }
            catch (Exception)
            {
                // Any other failure is reported with one read-error code. This includes reading
                // past the end of the block for a match in its last 236 bytes.
                throw new EdbException(0xE0000003, "Error occurred while reading file header");
            }
            finally
            {
                // Both readers are closed on every path. Closing the first one also closes its
                // FileStream.
                if (l_aBinRead != null)
                {
                    l_aBinRead.Close();
                    l_aBinRead = null;
                }
                if (l_binRead2 != null)
                {
                    l_binRead2.Close();
                    l_binRead2 = null;
                }
            }
            return m_headSize;
        }

        /// <summary>
        /// Tries to find a copy of the file header
        /// This contains the version of the format.
        /// Reads the header located at end of first page
        ///</summary>
        ///<returns>Page size read from the file header shadow</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int FindCopyOfFileHeader(TORTEZA.MailExaminerCommon.CreateParam p_objParam, out int p_formatVersion)
        {
            // Performs the same shadow search as the path overload. Here the 64 KB block comes
            // from ReadHeaderBlock, which chooses the source by extension and starts at the
            // database file's own offset inside an image.
            BinaryReader lBinRead = null;
            byte[] lBufferBlockArr = null;
            string lException = "EFCDAB89";
            int lHeadSize = 0; // to be filled   
            p_formatVersion = 0;

            try
            {
                // ReadHeaderBlock leaves the buffer null when p_objParam or its path is empty. The
                // MemoryStream constructor then throws and the failure surfaces as the read-error
                // code.
                ReadHeaderBlock(ref lBufferBlockArr, p_objParam);
                Stream lMemStream = new MemoryStream(lBufferBlockArr);
                lBinRead = new BinaryReader(lMemStream);
                ArrayList EKSHeaderOffset = new ArrayList();

                string g_Data = BitConverter.ToString(lBufferBlockArr);
                g_Data = g_Data.Replace("-", "");
                int i = 0;

                for (i = 0; g_Data.IndexOf(lException, i) != -1; i += 8)
                {
                    i = g_Data.IndexOf(lException, i);
                    EKSHeaderOffset.Add(i / 2);
                }

                if (EKSHeaderOffset.Count == 0)
                {
                    throw new EdbException(0xE0000002, "File header shadow not found");
                }
                bool lFlag = false;

                foreach (object obj in EKSHeaderOffset)
                {
                    int shaOffset = Convert.ToInt32(obj);
                    // As in the path overload, only matches from byte 2048 onward are candidates,
                    // and the last one with an acceptable size wins.
                    if (shaOffset >= 2048)
                    {
                        lBinRead.BaseStream.Seek(shaOffset + 228, SeekOrigin.Begin);
                        p_formatVersion = lBinRead.ReadInt32();
                        int lTempBlockSize = lBinRead.ReadInt32();
                        if (lTempBlockSize <= 32768 && lTempBlockSize % 4096 == 0)
                        {
                            lHeadSize = lTempBlockSize;
                            lFlag = true;
                        }
                    }
                }
                if (!lFlag)
                {
                    throw new EdbException(0xE0000002, "File header shadow not found");
                }
            }
            catch (EdbException EDBexp)
            {
                // The error code and message are preserved for the same reason as in the path
                // overload.
                throw new EdbException(EDBexp.m_uintErrorCode, EDBexp.m_strErrorMsg);
            }
            catch (Exception)
            {
                throw new EdbException(0xE0000003, "Error occurred while reading file header");
            }
            finally
            {
                if (lBinRead != null)
                {
                    lBinRead.Close();
                    lBinRead = null;
                }
            }
            return lHeadSize;
        }
        /// <summary>
        /// Fills a new 64 KB buffer from the source named in p_objParam, choosing the reader by how
        /// the path ends. Names ending in edb are read from byte 0, names ending in e01 through the
        /// EWF image reader, and all others as an image that holds the database at its first extent
        /// offset. The test has no leading dot, so any path ending in those letters matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReadHeaderBlock(ref byte[] p_btBuffer, TORTEZA.MailExaminerCommon.CreateParam p_objParam)
        {
            if (p_objParam == null || string.IsNullOrEmpty(p_objParam.m_strSourcePath))
            {
                return;
            }
            p_btBuffer = new byte[65536];
            if (p_objParam.m_strSourcePath.ToLower().EndsWith("edb"))
            {
                GetEDBHeader(ref p_btBuffer, p_objParam);
            }
            else if (p_objParam.m_strSourcePath.ToLower().EndsWith("e01"))
            {
                GetE01EDBHeader(ref p_btBuffer, p_objParam);
            }
            else
            {
               GetFileSysEDBHeader(ref p_btBuffer, p_objParam);
            }
        }

        /// <summary>
        /// Reads the 64 KB block starting at the first extent offset of the database inside a disk
        /// or file-system image. When the file object carries a VMDK reader, that reader supplies
        /// the block through its out parameter, replacing the allocated buffer. Otherwise the raw
        /// source is read at the offset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetFileSysEDBHeader(ref byte[] p_btBuffer, TORTEZA.MailExaminerCommon.CreateParam p_objParam)
        {
            FileStream objFileStream = new FileStream(p_objParam.m_strSourcePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            // The cast throws InvalidCastException when m_objFileObject holds another type.
            // FindCopyOfFileHeader then reports the read-error code.
            TORTEZA.FileSystemItems.EDBFile fileInfo = (TORTEZA.FileSystemItems.EDBFile)p_objParam.m_objFileObject;

            if (fileInfo != null)
            {
                if (fileInfo.VMReaderStream != null)
                {
                    VMDKStreamReader.VMDKStreamReader objReader = (VMDKStreamReader.VMDKStreamReader)fileInfo.VMReaderStream;
                    // The VMDK reader is given the first extent offset, so the block starts where
                    // the database begins inside the virtual disk.
                    objReader.Read(out p_btBuffer, fileInfo.Offsets[0], 65536);
                }
                else if (fileInfo.Offsets != null && fileInfo.Offsets.Count > 0)
                {
                    objFileStream.Seek(fileInfo.Offsets[0], System.IO.SeekOrigin.Begin);
                    // The comparison is strict, so the block is read only when more than 64 KB
                    // lies past the offset. A block ending exactly at the end of the source is not
                    // read and the buffer keeps its initial contents.
                    if (objFileStream.Position + 65536 < objFileStream.Length)
                    {
                        objFileStream.Read(p_btBuffer, 0, 65536);
                    }
                }
            }            
            if (objFileStream != null)
            {
                objFileStream.Close();
                objFileStream = null;
            }
        }
        /// <summary>
        /// Reads the same 64 KB block from an E01 image. The EWF reader and stream present the
        /// image as one flat address space, and the first extent offset locates the database within
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetE01EDBHeader(ref byte[] p_btBuffer, TORTEZA.MailExaminerCommon.CreateParam p_objParam)
        {
            EWFImageReader objEviImageReader = new EWFImageReader(p_objParam.m_strSourcePath);
            EWFImageStream objEWFStream = new EWFImageStream(objEviImageReader);
            TORTEZA.FileSystemItems.EDBFile fileInfo = (TORTEZA.FileSystemItems.EDBFile)p_objParam.m_objFileObject;
            
            if (fileInfo != null && fileInfo.Offsets != null && fileInfo.Offsets.Count > 0)
            {
                objEWFStream.Seek(fileInfo.Offsets[0], System.IO.SeekOrigin.Begin);
                // As with the other header readers, the block is read only when more than 64 KB of
                // the image lies past the offset.
                if (objEWFStream.Position + 65536 < objEWFStream.Length)
                {
                    objEWFStream.Read(p_btBuffer, 0, 65536);
                }
            }
            if (objEWFStream != null)
            {
                objEWFStream.Close();
                objEWFStream = null;
            }
            if (objEviImageReader != null)
            {
                objEviImageReader.Close();
                objEviImageReader = null;
            }
        }
        /// <summary>
        /// For a plain database file the block is the first 64 KB at offset 0, read only when the
        /// file is longer than that.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetEDBHeader(ref byte[] p_btBuffer, TORTEZA.MailExaminerCommon.CreateParam p_objParam)
        {
            FileStream objFileStream = new FileStream(p_objParam.m_strSourcePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            objFileStream.Seek(0, SeekOrigin.Begin);
            if (objFileStream.Position + 65536 < objFileStream.Length)
            {
                objFileStream.Read(p_btBuffer, 0, 65536);
            }            
            if (objFileStream != null)
            {
                objFileStream.Close();
                objFileStream = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int ReadFileHeader(string p_strPath, out int p_formatVersion)
        {
            // Tries the shadow search first. On any failure there, it reads the version and page
            // size from bytes 232 and 236 of the file's start. Only a failure of that second read
            // raises the not-found error.
            int m_headSize = 0; // to be filled
            BinaryReader l_binRead = null;
            p_formatVersion = 0;
            try
            {
                m_headSize = FindCopyOfFileHeader(p_strPath, out p_formatVersion);
            }
            catch (Exception)
            {
                try
                {
                    l_binRead = new BinaryReader
                        (new FileStream(p_strPath, FileMode.Open, FileAccess.Read, FileShare.Read));
                    // The stream has just been opened at position 0, so seeking from Current is
                    // the same as seeking to absolute offset 232.
                    l_binRead.BaseStream.Seek(232, SeekOrigin.Current);
                    p_formatVersion = (int)l_binRead.ReadUInt32();
                    // Unlike the shadow path, this page size is returned without the
                    // multiple-of-4096 check.
                    m_headSize = (int)l_binRead.ReadUInt32();
                }
                catch (Exception)
                {
                    throw new EdbException(0xE0000002, "File header not found");
                }
            }

            return m_headSize;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int ReadFileHeader(TORTEZA.MailExaminerCommon.CreateParam p_objParam, out int p_formatVersion)
        {
            // Uses the same fallback order as the path overload. The fallback opens
            // m_strSourcePath directly, so for an image source it reads bytes 232 to 239 of the
            // image file itself.
            int m_headSize = 0; // to be filled
            BinaryReader l_binRead = null;
            p_formatVersion = 0;
            try
            {
                m_headSize = FindCopyOfFileHeader(p_objParam, out p_formatVersion);
            }
            catch (Exception)
            {
                try
                {
                    l_binRead = new BinaryReader
                        (new FileStream(p_objParam.m_strSourcePath, FileMode.Open, FileAccess.Read, FileShare.Read));
                    l_binRead.BaseStream.Seek(232, SeekOrigin.Current);
                    p_formatVersion = (int)l_binRead.ReadUInt32();
                    m_headSize = (int)l_binRead.ReadUInt32();
                }
                catch (Exception)
                {
                    throw new EdbException(0xE0000002, "File header not found");
                }
            }

            return m_headSize;
        }
        
        /// <summary>
        /// Matches a sequence of values in p_memStrm one after another, each with its own settings
        /// in p_searchParam. bResetPos restarts the position, bsearchDir chooses forward when true,
        /// and bIsUnicodeChar chooses a 2-byte read over a 1-byte read. For each value the stream
        /// is stepped until the value matches, and the start offset is recorded in lPosfound. It
        /// returns true only when the last value matches. p_binRead must read from p_memStrm,
        /// because positions are moved on the stream while values are read through the reader.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool searchSpecifiedChars(ref Stream p_memStrm, ref BinaryReader p_binRead, ref SearchCriteria p_searchParam)
        {
            if (p_memStrm == null && p_binRead == null && p_searchParam.bResetPos == null &&
                p_searchParam.i16charsTosearch == null && p_searchParam.bsearchDir == null &&
                p_searchParam.bIsUnicodeChar == null &&
                p_searchParam.i16charsTosearch.Length != p_searchParam.bsearchDir.Length &&
                p_searchParam.bsearchDir.Length != p_searchParam.bIsUnicodeChar.Length &&
                p_searchParam.bIsUnicodeChar.Length != p_searchParam.bResetPos.Length)
            {
                return false;
            }
            int intTotalCharssearched = 0;
            int intTotalbyteProcessed = 0;
            bool blnChFound = false;

            Int16 i16chars;
            // Each search value has one slot. A slot holds -1 after a failed comparison and the
            // start offset of the value after a match.
            p_searchParam.lPosfound = new long[p_searchParam.i16charsTosearch.Length];
            p_memStrm.Position = intTotalCharssearched;

            while (intTotalCharssearched < p_searchParam.i16charsTosearch.Length)
            {
                // A forward reset restarts at offset 0 on every pass. A backward reset jumps to
                // the last two bytes only once, because blnChFound blocks further jumps until some
                // value matches.
                if ((p_searchParam.bResetPos[intTotalCharssearched] && p_searchParam.bsearchDir[intTotalCharssearched]))
                {
                    p_memStrm.Position = 0;
                }
                else if ((p_searchParam.bResetPos[intTotalCharssearched] && !p_searchParam.bsearchDir[intTotalCharssearched]) && !blnChFound)
                {
                    p_memStrm.Seek(-2, SeekOrigin.End);
                    blnChFound = true;
                }

                // A read that would run past the available bytes ends the search with false. A
                // 1-byte read requires at least two bytes to remain.
                if (p_searchParam.bIsUnicodeChar[intTotalCharssearched] && p_memStrm.Position + 2 <= p_memStrm.Length)
                {
                    i16chars = (Int16)p_binRead.ReadUInt16();
                    intTotalbyteProcessed += 2;
                }
                else if (!p_searchParam.bIsUnicodeChar[intTotalCharssearched] && p_memStrm.Position + 1 < p_memStrm.Length)
                {
                    i16chars = p_binRead.ReadByte();
                    intTotalbyteProcessed++;
                }
                else
                {
                    return false;
                }
                // Example: searching for a 2-byte value that occupies bytes 10 and 11 leaves
                // Position at 12 and records 10.
                if (i16chars == p_searchParam.i16charsTosearch[intTotalCharssearched])
                {
                    if (p_searchParam.bIsUnicodeChar[intTotalCharssearched])
                    {
                        p_searchParam.lPosfound[intTotalCharssearched] = p_memStrm.Position - 2;
                    }
                    else
                    {
                        p_searchParam.lPosfound[intTotalCharssearched] = p_memStrm.Position - 1;
                    }
                    blnChFound = false;                    
                    if (intTotalCharssearched + 1 == p_searchParam.i16charsTosearch.Length)
                    {
                        return true;
                    }
                    // The index advances only after a match. The stepping below then uses the next
                    // value's direction and width.
                    intTotalCharssearched++;
                }
                else
                {
                    p_searchParam.lPosfound[intTotalCharssearched] = -1;
                }

                // A backward search gives up and returns false once the position is 3 or less.
                if (!p_searchParam.bsearchDir[intTotalCharssearched] && p_memStrm.Position <= 3)
                {
                    break;
                }
                // A 2-byte read moved the position forward by two. Stepping back one makes the
                // next forward attempt start one byte later, and stepping back three makes a
                // backward attempt start one byte earlier. Example: going backward from Position
                // 100, the read ends at 102 and the step returns to 99.
                if (p_searchParam.bIsUnicodeChar[intTotalCharssearched] && p_searchParam.bsearchDir[intTotalCharssearched])
                {
                    p_memStrm.Position -= 1;
                }
                else if (p_searchParam.bIsUnicodeChar[intTotalCharssearched] && !p_searchParam.bsearchDir[intTotalCharssearched] && p_memStrm.Position - 3 > 0)
                {
                    p_memStrm.Position -= 3;
                }
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool GetPageData(long p_lFileOffset, out byte[] p_btHeader, out byte[] p_btBody, EdbEngine.ApplicationVariables p_objAppVar)
        {
            // Reads one page at p_lFileOffset into a header array of m_intHeaderSize bytes and a
            // body array holding the rest of m_intPageSize, dispatching on the path's extension.
            // For example, with a page size of 8192 and a header size of 80, the body is 8112
            // bytes.
            bool lFlag = false;
            p_btBody = null;
            p_btHeader = null;
            try
            {
                if (p_btHeader == null)
                {
                    p_btHeader = new byte[p_objAppVar.m_intHeaderSize];
                }
                if (p_btBody == null)
                {
                    p_btBody = new byte[p_objAppVar.m_intPageSize - p_objAppVar.m_intHeaderSize];
                }
                // For a plain .edb file the page comes from the shared FileStream in m_objStream,
                // which is opened on first use and then kept. Locking m_objStream stops another
                // caller from moving Position between the seek and the two reads.
                if (p_objAppVar.m_strEdbPath.ToLower().EndsWith(".edb"))
                {
                    lock (p_objAppVar.m_objStream)
                    {
                        if (p_objAppVar.m_objStream.m_objFileStream == null)
                        {
                            p_objAppVar.m_objStream.m_objFileStream = new FileStream(p_objAppVar.m_strEdbPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                        }
                        p_objAppVar.m_objStream.m_objFileStream.Position = p_lFileOffset;
                        // Header and body are read back to back, so the body starts
                        // m_intHeaderSize bytes after p_lFileOffset.
                        p_objAppVar.m_objStream.m_objFileStream.Read(p_btHeader, 0, p_objAppVar.m_intHeaderSize);
                        p_objAppVar.m_objStream.m_objFileStream.Read(p_btBody, 0, p_objAppVar.m_intPageSize - p_objAppVar.m_intHeaderSize);
                        lFlag = true;
                    }
                }
                else if (p_objAppVar.m_strEdbPath.ToLower().EndsWith(".vmdk"))
                {
                    // The .vmdk, .e01 and other readers catch and log their own errors. lFlag
                    // therefore becomes true here whether or not the page was actually read.
                    ReadVMDKEDBPage(p_lFileOffset, ref p_btHeader, ref p_btBody, p_objAppVar);
                    lFlag = true;
                }
                else if (p_objAppVar.m_strEdbPath.ToLower().EndsWith(".e01"))
                {
                    ReadE01EDBPage(p_lFileOffset, ref p_btHeader, ref p_btBody, p_objAppVar);
                    lFlag = true;
                }
                else
                {
                    ReadFileSysEDBPage(p_lFileOffset, ref p_btHeader, ref p_btBody, p_objAppVar);
                    lFlag = true;
                }
            }
            catch (Exception exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }

            return lFlag;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadE01EDBPage(long p_lFileOffset, ref byte[] p_btHeader, ref byte[] p_btBody, EdbEngine.ApplicationVariables p_objAppVar)
        {
            // Maps a logical offset in the database to an address in the E01 image by walking the
            // extents. m_lngOffsets gives where each extent starts in the image and m_lngSizes how
            // many bytes it holds. Example: with sizes 65536 and 131072 at offsets 1000000 and
            // 5000000, logical offset 98304 misses the first extent, intStartPosn grows to 65536,
            // and the page is read at 5000000 plus 32768.
            long intStartPosn = 0;
            long lngE01FilePosn = 0;
            byte[] lReadBuffer = null;
            try
            {
                // The E01 stream object is created on first use and kept in p_objAppVar for later
                // pages.
                if (p_objAppVar.m_objE01Stream == null)
                {
                    p_objAppVar.m_objE01Stream = new EdbEngine.E01StreamObject(p_objAppVar.m_strEdbPath);
                }
                lock (p_objAppVar.m_objE01Stream)
                {
                    int intIndex;
                    for (intIndex = 0; intIndex < m_appVariables.m_lngOffsets.Count; intIndex++)
                    {
                        if (p_lFileOffset < intStartPosn + m_appVariables.m_lngSizes[intIndex])
                        {
                            if (intStartPosn == 0)
                            {
                                lngE01FilePosn = m_appVariables.m_lngOffsets[intIndex] + p_lFileOffset;
                            }
                            else
                            {
                                lngE01FilePosn = m_appVariables.m_lngOffsets[intIndex] + (p_lFileOffset - intStartPosn);
                            }
                            // A page is read in one piece from the matching extent when that
                            // extent is at least one page long. Otherwise a message is logged and
                            // the loop moves to the next extent.
                            if (p_objAppVar.m_intPageSize <= m_appVariables.m_lngSizes[intIndex] && lReadBuffer == null)
                            {
                                // The EWF stream is positioned at the image address, then the
                                // header and an m_intPgBodySize body are read back to back.
                                p_objAppVar.m_objE01Stream.m_objEWFStream.Seek(lngE01FilePosn, SeekOrigin.Begin);
                                p_objAppVar.m_objE01Stream.m_objEWFStream.Read(p_btHeader, 0, p_objAppVar.m_intHeaderSize);
                                p_objAppVar.m_objE01Stream.m_objEWFStream.Read(p_btBody, 0, p_objAppVar.m_intPgBodySize);
                                break;
                            }
                            else
                            {
                                EdbEngine.ObjectHolder.m_objLogFile.Error("Reading next cluster1...!!!");
                            }
                        }
                        else
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Error("Reading next cluster2...!!!");
                            // intStartPosn accumulates the sizes of skipped extents, so the offset
                            // within a later extent can be derived from it.
                            intStartPosn += m_appVariables.m_lngSizes[intIndex];
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }            
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadFileSysEDBPage(long p_lFileOffset, ref byte[] p_btHeader, ref byte[] p_btBody, EdbEngine.ApplicationVariables p_objAppVar)
        {
            // Reads a page of a database stored inside a file-system image whose data is split
            // into extents. When a page crosses an extent boundary, the tail of one extent is
            // joined with the start of the following ones. Example with 8192-byte pages and extent
            // sizes 10000 and 50000: offset 8192 lands in extent 0 with only 1808 bytes left.
            // Those 1808 bytes are read, the remaining 6384 come from the start of extent 1, and
            // the joined page is then split into header and body.
            long intStartPosn = 0;
            long lngFileSysFilePosn = 0;
            try
            {
                lock (p_objAppVar.m_objStream)
                {
                    // The shared FileStream is opened on first use and kept in m_objStream. The
                    // lock keeps its Position stable across each seek and read.
                    if (p_objAppVar.m_objStream.m_objFileStream == null)
                    {
                        p_objAppVar.m_objStream.m_objFileStream = new FileStream(p_objAppVar.m_strEdbPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                    }
                    long m_totSize = 0;
                    long looppageOffset = p_lFileOffset;
                    // Scratch page used only when a page is stitched together from several
                    // extents.
                    byte[] appendByteArr = new byte[p_objAppVar.m_intPageSize];
                    for (int i = 0; i < m_appVariables.m_lngSizes.Count; i++)
                    {
                        m_totSize += m_appVariables.m_lngSizes[i];
                        if (p_lFileOffset < m_totSize)
                        {
                            if (intStartPosn == 0)
                            {
                                lngFileSysFilePosn = m_appVariables.m_lngOffsets[i] + looppageOffset;
                            }
                            else
                            {
                                lngFileSysFilePosn = m_appVariables.m_lngOffsets[i] + (looppageOffset - intStartPosn);
                            }
                            // Bytes left in the matching extent from the page start, counted using
                            // looppageOffset.
                            int m_chunkSize = (int)(m_appVariables.m_lngSizes[i] - looppageOffset);

                            if (p_objAppVar.m_intPageSize <= m_appVariables.m_lngSizes[i] && p_objAppVar.m_intPageSize <= m_chunkSize)
                            {
                                p_objAppVar.m_objStream.m_objFileStream.Position = lngFileSysFilePosn;
                                p_objAppVar.m_objStream.m_objFileStream.Read(p_btHeader, 0, p_objAppVar.m_intHeaderSize);
                                p_objAppVar.m_objStream.m_objFileStream.Read(p_btBody, 0, p_objAppVar.m_intPageSize - p_objAppVar.m_intHeaderSize);
                                break;
                            }
                            else
                            {
                                p_objAppVar.m_objStream.m_objFileStream.Position = lngFileSysFilePosn;
                                byte[] m_btBuffer = new byte[m_chunkSize];
                                p_objAppVar.m_objStream.m_objFileStream.Read(m_btBuffer, 0, m_chunkSize);
                                //To get appended bytes len
                                Array.Copy(m_btBuffer, 0, appendByteArr, 0, m_btBuffer.Length);
                                int m_appendedBufferLen = m_btBuffer.Length;
                                int m_appendBufLenToRead = p_objAppVar.m_intPageSize - m_appendedBufferLen;

                                int loopvar = 1;
                                // Whole following extents are appended while the page still needs
                                // more bytes than they hold, and the last extent contributes only
                                // what is still missing. Running past the final extent throws, and
                                // the catch below logs it.
                                while (m_appendBufLenToRead > 0)
                                {
                                    if (m_appendBufLenToRead <= m_appVariables.m_lngSizes[i + loopvar])
                                    {
                                        p_objAppVar.m_objStream.m_objFileStream.Position = m_appVariables.m_lngOffsets[i + loopvar];
                                        m_btBuffer = new byte[m_appendBufLenToRead];
                                        p_objAppVar.m_objStream.m_objFileStream.Read(m_btBuffer, 0, m_appendBufLenToRead);
                                        Array.Copy(m_btBuffer, 0, appendByteArr, m_appendedBufferLen, m_appendBufLenToRead);
                                        break;
                                    }

                                    p_objAppVar.m_objStream.m_objFileStream.Position = m_appVariables.m_lngOffsets[i + loopvar];
                                    m_btBuffer = new byte[(int)m_appVariables.m_lngSizes[i + loopvar]];
                                    p_objAppVar.m_objStream.m_objFileStream.Read(m_btBuffer, 0, m_btBuffer.Length);
                                    Array.Copy(m_btBuffer, 0, appendByteArr, m_appendedBufferLen, m_btBuffer.Length);
                                    m_appendedBufferLen += m_btBuffer.Length;
                                    m_appendBufLenToRead = p_objAppVar.m_intPageSize - m_appendedBufferLen;
                                    loopvar++;
                                }

                                // The first m_intHeaderSize bytes of the joined page become the
                                // header and the rest becomes the body.
                                Array.Copy(appendByteArr, p_btHeader, p_objAppVar.m_intHeaderSize);
                                Array.Copy(appendByteArr, p_objAppVar.m_intHeaderSize, p_btBody, 0, p_objAppVar.m_intPageSize - p_objAppVar.m_intHeaderSize);
                                break;

                            }
                        }
                        else
                        {
                            // looppageOffset shrinks by each skipped extent, so it ends as the
                            // offset inside the extent that holds the page.
                            looppageOffset -= m_appVariables.m_lngSizes[i];
                        }
                    }
                }
                
            }
            catch (Exception exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }       
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadVMDKEDBPage(long p_lFileOffset, ref byte[] p_btHeader, ref byte[] p_btBody, EdbEngine.ApplicationVariables p_objAppVar)
        {
            // Opens a VMDK reader on the folder containing m_strEdbPath, meaning everything before
            // the last backslash. It reads the header and then the body at the first extent offset
            // plus p_lFileOffset. The reader replaces both arrays through its out parameters, so
            // the arrays GetPageData allocated are discarded. A path with no backslash makes
            // Substring throw, and the error is logged.
            VMDKStreamReader.VMDKStreamReader vmdk = null;
            try
            {
                vmdk = new VMDKStreamReader.VMDKStreamReader(m_appVariables.m_strEdbPath.Substring(0, m_appVariables.m_strEdbPath.LastIndexOf("\\")));
                vmdk.Read(out p_btHeader, m_appVariables.m_lngOffsets[0] + p_lFileOffset, m_appVariables.m_intHeaderSize);
                vmdk.Read(out p_btBody, m_appVariables.m_lngOffsets[0] + p_lFileOffset + m_appVariables.m_intHeaderSize, m_appVariables.m_intPgBodySize);
            }
            catch (Exception exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal long GetBuffer(out byte[] p_byteArrBuffer, long p_lFileOffset, int p_iSize, EdbEngine.ApplicationVariables p_objAppVar)
        {
            // Reads p_iSize bytes at logical offset p_lFileOffset into a new array. It returns the
            // count reported by the chosen reader, or 0 when an exception escapes. There is no
            // separate .edb branch: plain files go through ReadFileSysData and therefore need
            // filled extent lists, and with empty lists nothing is read and 0 is returned.
            long iOutLength = 0;
            p_byteArrBuffer = null;
            try
            {
                lock (m_objStreamLock)
                {
                    if (p_byteArrBuffer == null)
                    {
                        p_byteArrBuffer = new byte[p_iSize];
                    }
                    if (p_objAppVar.m_strEdbPath.ToLower().EndsWith(".vmdk"))
                    {
                        iOutLength = ReadVMDKData(ref p_byteArrBuffer, p_lFileOffset, p_iSize, p_objAppVar);
                    }
                    else if (p_objAppVar.m_strEdbPath.ToLower().EndsWith(".e01"))
                    {
                        iOutLength = ReadE01FileData(ref p_byteArrBuffer, p_lFileOffset, p_iSize, p_objAppVar);
                    }
                    else
                    {
                        iOutLength = ReadFileSysData(ref p_byteArrBuffer, p_lFileOffset, p_iSize, p_objAppVar);
                    }
                }
            }
            catch (Exception exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }

            return iOutLength;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int ReadE01FileData(ref byte[] p_byteArrBuffer, long p_lFileOffset, int p_iSize, EdbEngine.ApplicationVariables p_objAppVar)
        {
            // Opens a fresh EWF reader and stream on each call and collects p_iSize bytes across
            // as many extents as needed. Extents wholly before the offset are skipped, the first
            // matching extent is read from the offset within it, and each later extent is read
            // from its start. The return value is the count from the last Read alone, not the
            // running total.
            EWFImageStream l_EWFImageStream = null;
            EWFImageReader l_EWFImageReader = null;
            EWFSegmentFileStreamProvider l_eWFSegmentStreamProvider = null;
            long intStartPosn = 0;
            int length = 0;
            int l_iLength = 0;
            long lngE01FilePosn = 0;
            byte[] lReadBuffer = null;
            try
            {
                l_eWFSegmentStreamProvider = new EWFSegmentFileStreamProvider();
                l_EWFImageReader = new EWFImageReader(l_eWFSegmentStreamProvider, p_objAppVar.m_strEdbPath);
                // Adler-32 validation is switched off on this reader, so chunk checksums are not
                // verified while reading.
                l_EWFImageReader.DisableAdler32Validation = true;
                l_EWFImageStream = new EWFImageStream(l_EWFImageReader);
                for (int intIndex = 0; intIndex < m_appVariables.m_lngOffsets.Count; intIndex++)
                {                    
                    // Extents are skipped only until the first bytes have been gathered. After
                    // that, every following extent is used from its start.
                    if (length == 0 && p_lFileOffset >= intStartPosn + m_appVariables.m_lngSizes[intIndex])
                    {
                        intStartPosn += m_appVariables.m_lngSizes[intIndex];
                        continue;
                    }
                    if (length > 0)
                    {
                        lngE01FilePosn = m_appVariables.m_lngOffsets[intIndex];
                    }
                    else if (intStartPosn == 0)
                    {
                        lngE01FilePosn = m_appVariables.m_lngOffsets[intIndex] + p_lFileOffset;
                    }
                    else
                    {
                        lngE01FilePosn = m_appVariables.m_lngOffsets[intIndex] + (p_lFileOffset - intStartPosn);
                    }
                    // Bytes of the current extent from the read position to its end. For later
                    // extents this is the whole extent.
                    long lExtentLeft = m_appVariables.m_lngSizes[intIndex] - (lngE01FilePosn - m_appVariables.m_lngOffsets[intIndex]);
                    // A request that fits inside the first matching extent is read straight into
                    // the caller's buffer. Anything crossing a boundary is read piece by piece
                    // into lReadBuffer and copied in at the running length.
                    if (p_iSize <= lExtentLeft && lReadBuffer == null)
                    {
                        l_EWFImageStream.Seek(lngE01FilePosn, SeekOrigin.Begin);
                        l_iLength = l_EWFImageStream.Read(p_byteArrBuffer, 0, p_iSize);
                    }
                    else
                    {
                        if ((p_iSize - length) >= lExtentLeft)
                        {
                            lReadBuffer = new byte[(int)lExtentLeft];
                            l_EWFImageStream.Seek(lngE01FilePosn, SeekOrigin.Begin);
                            l_iLength = l_EWFImageStream.Read(lReadBuffer, 0, (int)lExtentLeft);
                        }
                        else
                        {
                            lReadBuffer = new byte[p_iSize - length];
                            l_EWFImageStream.Seek(lngE01FilePosn, SeekOrigin.Begin);
                            l_iLength = l_EWFImageStream.Read(lReadBuffer, 0, p_iSize - length);
                        }
                        Array.Copy(lReadBuffer, 0, p_byteArrBuffer, length, lReadBuffer.Length);
                    }
                    // length accumulates across extents and ends the loop once p_iSize bytes are
                    // gathered. If the extents run out first, the buffer keeps its initial
                    // contents beyond the gathered bytes.
                    length += l_iLength;
                    if (length == p_iSize)
                    {
                        break;
                    }
                }
            }
            catch (Exception exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }
            finally
            {
                if (l_EWFImageStream != null)
                {
                    l_EWFImageStream.Close();
                    l_EWFImageStream = null;
                }
                if (l_eWFSegmentStreamProvider != null)
                {
                    l_eWFSegmentStreamProvider.Close();
                    l_eWFSegmentStreamProvider = null;
                }
                if (l_EWFImageReader != null)
                {
                    l_EWFImageReader.Close();
                    l_EWFImageReader = null;
                }
            }
            return l_iLength;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int ReadFileSysData(ref byte[] p_byteArrBuffer, long p_lFileOffset, int p_iSize, EdbEngine.ApplicationVariables p_objAppVar)
        {
            // Walks the extents the same way as ReadE01FileData, using a FileStream on
            // m_strEdbPath opened for each call. Example: extents of 8192 and 16384 bytes at
            // offsets 100000 and 500000, reading 4096 bytes at logical 6144. Only 2048 bytes
            // remain in the first extent, so 2048 are read from 106144. The second extent then
            // supplies the other 2048 from 500000, copied at index 2048, and the method returns
            // 2048, the count of the last read.
            FileStream fileStream = null;
            BinaryReader binaryReader = null;
            long iStartPosn = 0;
            int length = 0;
            int iLength = 0;
            long iFileSysFilePosition = 0;
            byte[] btBuffer = null;
            try
            {
                fileStream = new FileStream(p_objAppVar.m_strEdbPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                binaryReader = new BinaryReader(fileStream);
                for (int intIndex = 0; intIndex < m_appVariables.m_lngOffsets.Count; intIndex++)
                {                    
                    if (length == 0 && p_lFileOffset >= iStartPosn + m_appVariables.m_lngSizes[intIndex])
                    {
                        iStartPosn += m_appVariables.m_lngSizes[intIndex];
                        continue;
                    }
                    if (length > 0)
                    {
                        iFileSysFilePosition = m_appVariables.m_lngOffsets[intIndex];
                    }
                    else if (iStartPosn == 0)
                    {
                        iFileSysFilePosition = m_appVariables.m_lngOffsets[intIndex] + p_lFileOffset;
                    }
                    else
                    {
                        iFileSysFilePosition = m_appVariables.m_lngOffsets[intIndex] + (p_lFileOffset - iStartPosn);
                    }
                    long lExtentLeft = m_appVariables.m_lngSizes[intIndex] - (iFileSysFilePosition - m_appVariables.m_lngOffsets[intIndex]);
                    if (p_iSize <= lExtentLeft && btBuffer == null)
                    {
                        fileStream.Seek(iFileSysFilePosition, SeekOrigin.Begin);
                        iLength = binaryReader.Read(p_byteArrBuffer, 0, p_iSize);
                    }
                    else
                    {
                        if ((p_iSize - length) >= lExtentLeft)
                        {
                            btBuffer = new byte[(int)lExtentLeft];
                            fileStream.Seek(iFileSysFilePosition, SeekOrigin.Begin);
                            iLength = binaryReader.Read(btBuffer, 0, (int)lExtentLeft);
                        }
                        else
                        {
                            btBuffer = new byte[p_iSize - length];
                            fileStream.Seek(iFileSysFilePosition, SeekOrigin.Begin);
                            iLength = binaryReader.Read(btBuffer, 0, p_iSize - length);
                        }
                        Array.Copy(btBuffer, 0, p_byteArrBuffer, length, btBuffer.Length);
                    }
                    length += iLength;
                    if (length == p_iSize)
                    {
                        break;
                    }
                }
            }
            catch (Exception exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }
            finally
            {
                // Closing the BinaryReader after its FileStream is harmless, because closing an
                // already closed stream does nothing.
                if (fileStream != null)
                {
                    fileStream.Close();
                    fileStream = null;
                }
                if (binaryReader != null)
                {
                    binaryReader.Close();
                    binaryReader = null;
                }
                
            }
            return iLength;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int ReadVMDKData(ref byte[] p_byteArrBuffer, long p_lFileOffset, int p_iSize, EdbEngine.ApplicationVariables p_objAppVar)
        {
            // Reads through a VMDK reader opened on the folder holding m_strEdbPath, addressing
            // the request relative to the first extent offset. It returns the length of the array
            // the reader produced, or 0 when the reader yields null or throws.
            VMDKStreamReader.VMDKStreamReader vmdk = null;
            int iOutLength = 0;
            try
            {
                vmdk = new VMDKStreamReader.VMDKStreamReader(m_appVariables.m_strEdbPath.Substring(0, m_appVariables.m_strEdbPath.LastIndexOf("\\")));
                // The reader's out parameter replaces the buffer GetBuffer allocated, so the array
                // returned to the caller may differ in length from p_iSize.
                vmdk.Read(out p_byteArrBuffer, m_appVariables.m_lngOffsets[0] + p_lFileOffset, p_iSize);

                if (p_byteArrBuffer != null)
                {
                    iOutLength = p_byteArrBuffer.Length;
                }
            }
            catch (Exception exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }
            return iOutLength;
        }

        /// <summary>
        /// Reads the page from the edb file based on the page number
        /// Returns the EdbPage structure for reading general page data
        /// </summary>
        ///<param name="p_intPgNum">
        /// Page number
        /// </param>
        ///<returns>Filled EdbPage structure</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal EdbPage GetEdbPageInstance(int p_intPgNum, EdbEngine.ApplicationVariables m_appVariables)
        {
            // Turns a page number into a page: page n is read at (n + 1) times the page size. With
            // 8192-byte pages, page 0 comes from offset 8192 and page 1 from 16384. The parameter
            // m_appVariables hides the field of the same name, so the caller's settings are used
            // throughout. A stop request, a failed read or an exception each return an EdbPage
            // built by its parameterless constructor.
            EdbPage l_objEdbPageData = new EdbPage();
            byte[] btBuffer = null;
            byte[] btPageBody = null;

            try
            {
               
                lock (m_objStreamLock)
                {
                    if (m_appVariables.isStopEventRaised)
                    {
                        return l_objEdbPageData;
                    }

                    // Casting to long before the multiplication keeps large page numbers from
                    // overflowing int. For example, page 300000 with 32768-byte pages gives
                    // 9830432768.
                    long lFileStreamOffset = (long)(p_intPgNum + 1) * m_appVariables.m_intPageSize;                    
                    if (GetPageData(lFileStreamOffset, out btBuffer, out btPageBody, m_appVariables))
                    {
                        // The header bytes are pinned so Marshal.PtrToStructure can read
                        // EdbPage.Header straight from the array. The handle is released right
                        // after.
                        GCHandle pinned = GCHandle.Alloc(btBuffer, GCHandleType.Pinned);
                        l_objEdbPageData = new EdbPage(m_appVariables.m_intPageSize - m_appVariables.m_intHeaderSize);
                        l_objEdbPageData.m_pgHead = (EdbPage.Header)Marshal.PtrToStructure(pinned.AddrOfPinnedObject(), typeof(EdbPage.Header));
                        pinned.Free();
                        l_objEdbPageData.pageBody = btPageBody;              
                    }
                }
            }
            catch (Exception exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }
            finally
            {

                btPageBody = null;
                btBuffer = null;                
            }
            return l_objEdbPageData;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal byte[] HexStringToByteArray(string Hex)
        {
            // Converts pairs of hex characters into bytes, high digit first, so a string of 2n
            // characters gives n bytes. Each character is uppercased and offset by '0' to index
            // hexValue. An odd length throws IndexOutOfRangeException when the last character has
            // no partner, and so does any character that falls outside the table.
            byte[] bytes = new byte[Hex.Length / 2];
            int[] hexValue = new int[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
0x00, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F };
            int x = 0, i = 0;
            for (i = 0; i < Hex.Length; i += 2)
            {
                bytes[x] = (byte)(hexValue[Char.ToUpper(Hex[i + 0]) - '0'] << 4 |
                                  hexValue[Char.ToUpper(Hex[i + 1]) - '0']);
                ++x;
            }
            return bytes;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string GenerateEmlPath()
        {
            // Builds a unique .eml path inside a temp folder next to the running assembly,
            // creating that folder when missing. Nothing is written to the returned path. If a
            // step fails, the error is logged and the path built so far is returned, which may be
            // the bare folder or an empty string.
            string emlStorLoc = "";
            try
            {
                emlStorLoc = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                emlStorLoc = emlStorLoc + "\\temp" ;
                Directory.CreateDirectory(emlStorLoc);
                emlStorLoc = emlStorLoc+ "\\" + Guid.NewGuid().ToString() + ".eml";                
            }
            catch (Exception exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace.ToString());
            }
            return emlStorLoc;
        }

        /// <summary>
        /// LZ77-style ASCII mode decompression algorithm to load html
        /// http://msdn.microsoft.com/library/en-us/dnextchg/html/ExchgInformationStore.asp?frame=true
        /// </summary>
        /// <param name="p_btData">RAWHTML field record</param>
        /// <returns>decompressed HTML</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string AsciiDeCompressionAlgorithm(ref byte[] p_btData)
        {
            // Unpacks 7-bit characters packed least significant bit first, so every 7 input bytes
            // after index 0 yield 8 characters; the byte at index 0 itself is not decoded. Each
            // byte gives its low bits to the current character and carries its high bits in
            // remainderbits to the next one. After the seventh byte, the 7 carried bits form a
            // character of their own. On any exception, including an empty array, the empty string
            // is returned.
            string rtnBody = "";
            try
            {
                byte currentbyte = 0x00;
                byte readbits = 0x00;
                byte remainderbits = 0x00;
                byte index = 0x00;
                byte mask = 0x00;

                StringBuilder compressedStringBuilder = new StringBuilder();

                //Starting byte 0x11 defines the beginning of a RAWHTML data block
                if (p_btData[0x00] != 0x11)
                {
                    int num = 0;
                    num++;
                }

                //Reading + decompressing data block
                for (int i = 1; i < p_btData.Length; i++)
                {
                    currentbyte = p_btData[i];

                    // The high bits carried from the previous byte become the low bits of the new
                    // character.
                    index = remainderbits;

                    //check  if we read the current portion
                    if (readbits == 0x07)
                    {
                        //we have already read current chunk of data, write to builder
                        compressedStringBuilder.Append(char.ConvertFromUtf32(index));

                        //reset variables
                        remainderbits = 0x00;
                        readbits = 0x00;

                        // Stepping i back makes the loop read the same byte again with readbits
                        // reset, because that byte has not yet been used for the new character.
                        i--;
                        continue;
                    }
                    else
                    {
                        //read the current portion by getting masking by reverse-shifting readbits
                        //reads bits using bit mask - gets the upper byte

                        //get the correct byte by msb masking, reading raw bit data - byte by byte
                        mask = (byte)(currentbyte << readbits + 0x01);
                        // Example for readbits 2: shifting left by 3 and back right by 3 keeps the
                        // low 5 bits. The shift left by 2 then places them above the 2 bits
                        // carried from the previous byte.
                        mask >>= readbits + 0x01;
                        mask <<= readbits;

                        index |= mask;

                        readbits++;

                        //store the bits that haven't been read in remainderbits
                        //get lsb by right shifting by 1 this time + leftover bits
                        remainderbits = (byte)(currentbyte >> 0x08 - readbits);
                        compressedStringBuilder.Append(char.ConvertFromUtf32(index));
                    }
                    currentbyte = 0x00;
                    mask = 0x00;
                    index = 0x00;
                }

                //final cleanup, left over chunk of data
                if (readbits == 0x07)
                {
                    //we have already read current chunk of data, write to builder
                    compressedStringBuilder.Append(char.ConvertFromUtf32(remainderbits));
                }

                rtnBody = compressedStringBuilder.ToString();
            }
            catch (Exception exp) { }

            return rtnBody;
        }

        /// <summary>
        /// LZ77-style Win2k3 decompression algorithm
        /// documentation: http://msdn.microsoft.com/library/en-us/dnextchg/html/ExchgInformationStore.asp?frame=true
        /// </summary>
        /// <param name="inputData">RAWHTML field byte array</param>
        /// <param name="outputBuffer">decompressed HTML buffer</param>
        /// <returns>decompression status</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool DecompressWin2k3(ref byte[] inputData, out byte[] outputBuffer)
        {
            // Decompresses a block in which byte 0 is skipped, bytes 1 and 2 give the output size
            // as a little-endian UInt16, and the rest is 32-bit flag words each followed by up to
            // 32 items. A clear flag bit copies one literal byte. A set bit reads a 16-bit token:
            // its upper 13 bits, in the variable named length, are the back distance minus one,
            // and its low 3 bits, in the variable named offset, are the copy count minus three.
            // Any exception returns false, such as truncated input or a token reaching before the
            // output start.
            uint outputBufferLen = 0;
            uint inF_ptr = 0;
            uint inData = 0;
            uint inData_valid = 0;
            uint offset = 0;
            uint length = 0;
            uint rc_ptr = 0;
            int rxSize = 0;

            outputBuffer = null;

            Stream aStream = null;
            BinaryReader aBinaryReader = null;

            try
            {
                aStream = new MemoryStream(inputData);
                aBinaryReader = new BinaryReader(aStream);

                aBinaryReader.BaseStream.Position += 1;      // we already checked this in maybeCompressed
                rxSize = aBinaryReader.ReadUInt16();

                // The payload is everything after the three header bytes.
                byte[] lzfu_inData = aBinaryReader.ReadBytes(inputData.Length - 3);
                // The output is sized exactly from the header, so a match that runs past rxSize
                // throws and the method returns false.
                outputBuffer = new byte[rxSize];

                // decompress data
                while (outputBufferLen < rxSize)
                {
                    // individual flag bits indicate wheter the next chunk is a
                    // literal value (flgbit == 0) or
                    // a compression token. if the flgbits value is 0, a new 4-byte
                    // flgbits value need to be read, and is processed bit by bit.
                    if (inData_valid == 0)
                    {
                        // Flag words are little-endian and consumed from the most significant bit
                        // down, because inData_valid counts from 31 to 0.
                        inData = (uint)lzfu_inData[inF_ptr + 3] << 24 | (uint)lzfu_inData[inF_ptr + 2] << 16 | (uint)lzfu_inData[inF_ptr + 1] << 8 | lzfu_inData[inF_ptr + 0];
                        inF_ptr = inF_ptr + 4;
                        inData_valid = 32;
                    }
                    // load next flag bit
                    inData_valid = inData_valid - 1;

                    // if flag bit is set, it indicates a compression token, and
                    // needs to read the next 2 bytes
                    if ((inData >> (int)inData_valid & 0x1) == 0x1)
                    {
                        // read compression token
                        offset = (uint)(lzfu_inData[inF_ptr + 1] << 8 | lzfu_inData[inF_ptr + 0]);
                        inF_ptr = inF_ptr + 2;

                        // split the token.
                        length = (offset / 8);
                        offset = (offset % 8);

                        // if the length is >= 7 (i.e. the length token is max)
                        // there is another length byte following 
                        if (offset == 7)
                        {
                            // A count field of 7 takes an extra nibble, and two such tokens share
                            // one byte. The first token uses the low nibble and saves the byte's
                            // position in rc_ptr. The next token uses the high nibble of that same
                            // byte without consuming another.
                            if (rc_ptr == 0)
                            {
                                rc_ptr = inF_ptr;
                                offset = (uint)(lzfu_inData[inF_ptr] % 16);
                                inF_ptr++;
                            }
                            else
                            {
                                offset = (uint)(lzfu_inData[rc_ptr] / 16);
                                rc_ptr = 0;
                            }
                            // Nibble 15 adds a further byte, and a byte of 0xFF adds a UInt16 on
                            // top. Examples: nibble 15 with byte 10 gives 10 + 15 + 7 + 3 = 35
                            // bytes, and byte 0xFF with UInt16 100 gives 100 - 22 + 15 + 7 + 3 =
                            // 103.
                            if (offset == 15)
                            {
                                offset = lzfu_inData[inF_ptr];
                                inF_ptr++;
                                if (offset == 0xff)
                                {
                                    offset = (uint)lzfu_inData[inF_ptr + 1] << 8 | lzfu_inData[inF_ptr + 0];
                                    inF_ptr = inF_ptr + 2;
                                    offset -= 22;
                                }
                                offset += 15;
                            }
                            offset += 7;
                        }
                        offset += 3;

                        // copy match
                        while (offset != 0)
                        {
                            // Bytes are copied one at a time from output already written. A length
                            // value of 0 copies from the previous byte, so a count of 5 writes
                            // that byte five times.
                            outputBuffer[outputBufferLen] = outputBuffer[outputBufferLen - length - 1];
                            outputBufferLen++;
                            offset--;
                        }
                    }
                    else
                    {
                        // literal value
                        outputBuffer[outputBufferLen++] = lzfu_inData[inF_ptr++];
                    }
                }
                return true;
            }
            catch (Exception exp)
            {
                return false;
            }
            finally
            {
                if (aBinaryReader != null)
                {
                    aBinaryReader.Close();
                    aBinaryReader = null;
                }
            }
        }

        /// <summary>
        /// Find if the project has the data into Lzfu decompression version 2 format. 
        /// </summary>
        /// <returns>true if the project has the data into Lzfu version 2 format</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool isLzfuDecoderVersion2Data(byte[] p_InBufferArr)
        {
            // Reads the 16-byte header as four Int32 values and checks only the third against the
            // magic value. Input shorter than 16 bytes makes a read throw, which is swallowed, and
            // false is returned.
            MemoryStream aMemoryStream = new MemoryStream(p_InBufferArr);
            BinaryReader aBinaryReader = new BinaryReader(aMemoryStream);
            try
            {
                aBinaryReader.ReadInt32();
                aBinaryReader.ReadInt32();
                int dwMagic = aBinaryReader.ReadInt32();
                aBinaryReader.ReadInt32();
                if (dwMagic == 0x75465a4c)
                {              // "LZFu"
                    return true;
                }
            }
            catch (Exception exp) { }
            finally
            {
                if (aBinaryReader != null)
                {
                    aBinaryReader.Close();
                    aBinaryReader = null;
                }
                if (aMemoryStream != null)
                {
                    aMemoryStream.Close();
                    aMemoryStream = null;
                }
            }
            return false;
        }

        /// <summary>
        /// This function provides a string value from a buffer array using the LZFU Decoder Version 2
        /// </summary>
        /// <param name="p_InBufferArr">Input buffer array</param>
        /// <param name="p_codePage">Code page that enables to make a string from the buffer array</param>
        /// <param name="p_StrValue">Ouput string</param>
        /// <returns>True if the process is done</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool LzfuDecoderVersion2(byte[] p_InBufferArr, int p_codePage, out string p_StrValue)
        {
            // Decodes data marked by the LZFu magic. A 16-byte header holds the size, raw size,
            // magic and an unchecked checksum, followed by groups of one control byte and eight
            // items read least significant bit first. A clear bit copies a literal; a set bit
            // reads two bytes giving a 12-bit ring position and a 4-bit length plus 2. The
            // 4096-byte ring lRefBuff3 is preloaded with the RTF prefix, and new bytes are written
            // after the prefix, wrapping at 4096. The MELA magic returns the bytes after the
            // header without decompression, and any other magic returns false.
            p_StrValue = null;
            byte[] lOutBufferArr = null;
            byte[] rtfPrefix = null;
            byte[] lRefBuff3 = new byte[4096];
            string rtfPrefixStr = @"{\rtf1\ansi\mac\deff0\deftab720{\fonttbl;}" +
                                  @"{\f0\fnil \froman \fswiss \fmodern \fscript \fdecor MS Sans SerifSymbolArialTimes New RomanCourier{\colortbl\red0\green0\blue0" +
                                  "\r\n" + @"\par \pard\plain\f0\fs20\b\i\u\tab\tx";

            MemoryStream aMemoryStream = new MemoryStream(p_InBufferArr);
            BinaryReader aBinaryReader = new BinaryReader(aMemoryStream);
            try
            {
                aBinaryReader.ReadInt32();
                int dwRawtFileSize = aBinaryReader.ReadInt32();
                int dwMagic = aBinaryReader.ReadInt32();
                aBinaryReader.ReadInt32();
                if (dwMagic == 0x75465a4c)
                {              // "LZFu"
                    // dwRawtFileSize comes from the input and sizes the output. A negative value
                    // makes the allocation throw, and the method returns false.
                    lOutBufferArr = new byte[dwRawtFileSize];
                    int writeIndex = 0;
                    try
                    {
                        rtfPrefix = Encoding.UTF8.GetBytes(rtfPrefixStr);
                        // The prefix is pure ASCII, so its UTF-8 byte count equals
                        // rtfPrefixStr.Length and the copy fills exactly the prefix.
                        Array.Copy(rtfPrefix, 0, lRefBuff3, 0, rtfPrefixStr.Length);
                    }
                    catch (Exception exp)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
                    }
                    // Ring writes continue right after the prefix, so the earliest references can
                    // point into the preloaded text.
                    int writeOffset = rtfPrefixStr.Length;
                    int readOffset = 16;
                    // Decoding ends once fewer than three input bytes remain or the output holds
                    // dwRawtFileSize bytes.
                    while (readOffset < p_InBufferArr.Length - 2 && writeIndex < lOutBufferArr.Length)
                    {
                        // The control byte is consumed least significant bit first, one bit per
                        // item.
                        int ctrlByte = p_InBufferArr[readOffset++] & 255;
                        for (int i = 0; i < 8 && writeIndex < lOutBufferArr.Length; i++)
                        {
                            bool isDictCtrl = (ctrlByte & 1) == 1;
                            ctrlByte >>= 1;
                            if (isDictCtrl)
                            {
                                int byteLo = p_InBufferArr[readOffset++] & 255;
                                int byteHi = p_InBufferArr[readOffset++] & 255;
                                // Example: bytes 0x12 and 0x34 give ring position 0x123 and length
                                // 4 + 2 = 6.
                                int matchOffset = byteLo << 4 | byteHi >> 4;
                                int matchLen = (byteHi & 15) + 2;
                                try
                                {
                                    int matchIdx = matchOffset;
                                    for (int j = 0; j < matchLen && writeIndex < lOutBufferArr.Length; j++)
                                    {
                                        // Each copied byte is also appended to the ring before the
                                        // next one is read. A reference that overlaps the write
                                        // position therefore repeats bytes it has just produced.
                                        lOutBufferArr[writeIndex++] = lRefBuff3[matchIdx];

                                        lRefBuff3[writeOffset] = lRefBuff3[matchIdx];
                                        writeOffset++;
                                        writeOffset %= 4096;
                                        matchIdx++;
                                        matchIdx %= 4096;
                                    }
                                }
                                catch (Exception exp)
                                {
                                    EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                                    EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
                                }
                            }
                            else
                            {
                                // A literal is written both to the ring and to the output.
                                lRefBuff3[writeOffset] = p_InBufferArr[readOffset];
                                writeOffset++;
                                writeOffset %= 4096;
                                lOutBufferArr[writeIndex++] = p_InBufferArr[readOffset++];
                            }
                        }
                    }

                    // A size mismatch is only logged at Info level. The partial output is still
                    // decoded and true is returned, with unwritten bytes left as zero.
                    if (writeIndex != dwRawtFileSize)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Info("Error decompressing RTF! Expected " + dwRawtFileSize +
                                         " bytes, got " + writeIndex + "bytes");
                    }
                    // GetEncoding throws for an unknown code page, and the empty catch below then
                    // makes the method return false.
                    p_StrValue = System.Text.Encoding.GetEncoding(p_codePage).GetString(lOutBufferArr);
                    return true;
                }
                else if (dwMagic == 0x414c454d)
                {             // "MELA"
                    // Input shorter than 16 bytes never reaches this point, because the header
                    // reads would already have thrown.
                    lOutBufferArr = new byte[p_InBufferArr.Length - 16];
                    Array.Copy(p_InBufferArr, 16, lOutBufferArr, 0, p_InBufferArr.Length - 16);
                    p_StrValue = System.Text.Encoding.GetEncoding(p_codePage).GetString(lOutBufferArr);
                    return true;
                }
            }
            catch (Exception exp) { }
            finally
            {
                if (aBinaryReader != null)
                {
                    aBinaryReader.Close();
                    aBinaryReader = null;
                }
                if (aMemoryStream != null)
                {
                    aMemoryStream.Close();
                    aMemoryStream = null;
                }
                lOutBufferArr = null;
                rtfPrefix = null;
                lRefBuff3 = null;
            }
            return false;
        }

        /// <summary>
        /// This function provides a string value from a buffer array using the LZFU Decoder Version 2
        /// </summary>
        /// <param name="p_InBufferArr">Input buffer array</param>
        /// <param name="p_StrValue">Ouput string</param>
        /// <returns>True if the process is done</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool LzfuDecoderVersion2(byte[] p_InBufferArr, out string p_StrValue)
        {
            // Works like the overload that takes a code page, except that both the decompressed
            // bytes and the MELA bytes are decoded as UTF-8.
            p_StrValue = null;
            byte[] lOutBufferArr = null;
            byte[] rtfPrefix = null;
            byte[] lRefBuff3 = new byte[4096];
            string rtfPrefixStr = @"{\rtf1\ansi\mac\deff0\deftab720{\fonttbl;}" +
                                  @"{\f0\fnil \froman \fswiss \fmodern \fscript \fdecor MS Sans SerifSymbolArialTimes New RomanCourier{\colortbl\red0\green0\blue0" +
                                  "\r\n" + @"\par \pard\plain\f0\fs20\b\i\u\tab\tx";

            MemoryStream aMemoryStream = new MemoryStream(p_InBufferArr);
            BinaryReader aBinaryReader = new BinaryReader(aMemoryStream);
            try
            {
                aBinaryReader.ReadInt32();
                int dwRawtFileSize = aBinaryReader.ReadInt32();
                int dwMagic = aBinaryReader.ReadInt32();
                aBinaryReader.ReadInt32();
                if (dwMagic == 0x75465a4c)
                {              // "LZFu"
                    lOutBufferArr = new byte[dwRawtFileSize];
                    int writeIndex = 0;
                    try
                    {
                        rtfPrefix = Encoding.UTF8.GetBytes(rtfPrefixStr);
                        Array.Copy(rtfPrefix, 0, lRefBuff3, 0, rtfPrefixStr.Length);
                    }
                    catch (Exception exp)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
                    }
                    int writeOffset = rtfPrefixStr.Length;
                    int readOffset = 16;
                    while (readOffset < p_InBufferArr.Length - 2 && writeIndex < lOutBufferArr.Length)
                    {
                        int ctrlByte = p_InBufferArr[readOffset++] & 255;
                        for (int i = 0; i < 8 && writeIndex < lOutBufferArr.Length; i++)
                        {
                            bool isDictCtrl = (ctrlByte & 1) == 1;
                            ctrlByte >>= 1;
                            if (isDictCtrl)
                            {
                                int byteLo = p_InBufferArr[readOffset++] & 255;
                                int byteHi = p_InBufferArr[readOffset++] & 255;
                                int matchOffset = byteLo << 4 | byteHi >> 4;
                                int matchLen = (byteHi & 15) + 2;
                                try
                                {
                                    int matchIdx = matchOffset;
                                    for (int j = 0; j < matchLen && writeIndex < lOutBufferArr.Length; j++)
                                    {
                                        lOutBufferArr[writeIndex++] = lRefBuff3[matchIdx];

                                        lRefBuff3[writeOffset] = lRefBuff3[matchIdx];
                                        writeOffset++;
                                        writeOffset %= 4096;
                                        matchIdx++;
                                        matchIdx %= 4096;
                                    }
                                }
                                catch (Exception exp)
                                {
                                    EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                                    EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
                                }
                            }
                            else
                            {
                                lRefBuff3[writeOffset] = p_InBufferArr[readOffset];
                                writeOffset++;
                                writeOffset %= 4096;
                                lOutBufferArr[writeIndex++] = p_InBufferArr[readOffset++];
                            }
                        }
                    }

                    if (writeIndex != dwRawtFileSize)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Info("Error decompressing RTF! Expected " + dwRawtFileSize +
                                         " bytes, got " + writeIndex + "bytes");
                    }
                    p_StrValue = System.Text.Encoding.UTF8.GetString(lOutBufferArr);
                    return true;
                }
                else if (dwMagic == 0x414c454d)
                {             // "MELA"
                    lOutBufferArr = new byte[p_InBufferArr.Length - 16];
                    Array.Copy(p_InBufferArr, 16, lOutBufferArr, 0, p_InBufferArr.Length - 16);
                    p_StrValue = System.Text.Encoding.UTF8.GetString(lOutBufferArr);
                    return true;
                }
            }
            catch (Exception exp) { }
            finally
            {
                if (aBinaryReader != null)
                {
                    aBinaryReader.Close();
                    aBinaryReader = null;
                }
                if (aMemoryStream != null)
                {
                    aMemoryStream.Close();
                    aMemoryStream = null;
                }
                lOutBufferArr = null;
                rtfPrefix = null;
                lRefBuff3 = null;
            }
            return false;
        }

        /// <summary>
        /// This method decompress the Data.
        /// </summary>
        /// <param name="p_InBufferArr"></param>
        /// <param name="p_StrValue">result string after decompression.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool lzfuDecoder(byte[] p_InBufferArr, out string p_StrValue)
        {
            // Older decoder for the same LZFu layout. Header fields are read with BitConverter,
            // the ring lRefBuff2 is preloaded with the RTF prefix, and the ring write pointer
            // starts at rawPos. Input is read at ptr + 16, so ptr counts bytes after the 16-byte
            // header, and decoding runs while ptr + 17 is below cbSize. The method always returns
            // true, and p_StrValue stays null when an exception is swallowed.
            p_StrValue = null;
            byte[] lRefBuff2 = new byte[4096];

            lzfuheader header;
            header = new lzfuheader();
            UInt32 m_ref_ptr = 0;

            String rtfPrefix = @"{\rtf1\ansi\mac\deff0\deftab720{\fonttbl;}";
            rtfPrefix += @"{\f0\fnil \froman \fswiss \fmodern \fscrip";
            rtfPrefix += @"t \fdecor MS Sans SerifSymbolArialTimes New Rom";
            rtfPrefix += @"anCourier{\colortbl\red0\green0\blue0" + "\r\n";
            rtfPrefix += @"\p" + @"ar \pard\plain\f0\fs20\b\i\u\tab\tx";

            // The prefix is copied one char per byte; every character is ASCII, so none loses bits
            // in the cast.
            for (int i = 0; i < rtfPrefix.Length; i++)
            {
                lRefBuff2[i] = (byte)rtfPrefix[i];
            }

            UInt32 m_ref_ptr2;

            // These header reads sit outside the try block, so input shorter than 16 bytes throws
            // to the caller instead of being swallowed.
            header.cbSize = BitConverter.ToUInt32(p_InBufferArr, 0);
            header.cbRawSize = BitConverter.ToUInt32(p_InBufferArr, 4);
            header.dwMagic = BitConverter.ToUInt32(p_InBufferArr, 8);
            header.dwCRC = BitConverter.ToUInt32(p_InBufferArr, 12);

            UInt32 rawPos = 207;
            try
            {
                byte rlencode, rr;

                m_ref_ptr = rawPos;
                m_ref_ptr2 = 0;
                // The output has 20 slots beyond cbRawSize. The two closing braces and the NUL
                // appended after decoding go into those slots.
                byte[] dec_htm = new byte[header.cbRawSize + 20];
                UInt32 ptr = 0;
                UInt32 htm_ptr = 0;

                while (ptr + 17 < header.cbSize)
                {
                    rlencode = p_InBufferArr[ptr + 16];
                    ptr++;


                    // rr walks 1, 2, 4 and on up to 128. Shifting 128 left overflows the byte to
                    // 0, which ends the inner loop after eight items.
                    for (rr = 1; rr != 0 && ptr + 17 < header.cbSize; rr <<= 1)
                    {
                        if ((rr & rlencode) == rr)
                        {
                            ushort offset = BitConverter.ToUInt16(p_InBufferArr, ((int)ptr + 16));
                            ptr += 2;

                            // The two stored bytes are swapped into big-endian order. The top 12
                            // bits then give the ring position and the low 4 bits the length minus
                            // 2, so stored bytes 0x12 0x34 give position 0x123 and length 6.
                            offset = (ushort)((((ushort)(offset & 0xFF00)) >> 8) + (ushort)((offset & 0xFF) << 8));
                            ushort strStart = (ushort)((ushort)(offset & 0xFFF0) >> 4);
                            ushort strLen = (ushort)((ushort)(offset & 0x000F) + 2);

                            for (m_ref_ptr2 = 0; m_ref_ptr2 < (strLen); m_ref_ptr2++)
                            {
                                // Source positions wrap modulo 4096. Each copied byte is also
                                // written at the ring's write pointer and to the output.
                                byte tempByte = lRefBuff2[(uint)((strStart + m_ref_ptr2) % 4096)];
                                lRefBuff2[m_ref_ptr] = tempByte;
                                m_ref_ptr = (m_ref_ptr + 1) % 4096;

                                dec_htm[htm_ptr++] = tempByte;
                            }

                        }
                        else
                        {
                            byte tempByte = p_InBufferArr[ptr + 16];
                            ptr++;

                            lRefBuff2[m_ref_ptr] = tempByte;
                            m_ref_ptr = (m_ref_ptr + 1) % 4096;

                            dec_htm[htm_ptr++] = tempByte;
                        }
                    }
                }

                dec_htm[htm_ptr++] = (byte)'}';
                dec_htm[htm_ptr++] = (byte)'}';
                dec_htm[htm_ptr++] = (byte)'\0';

                // The output bytes are read as ISO-8859-1, re-encoded as UTF-8 and decoded, and
                // the trailing NULs are trimmed from the resulting string.
                p_StrValue = (Encoding.UTF8.GetString(
                                    Encoding.Convert(
                                    Encoding.GetEncoding("iso-8859-1"), Encoding.UTF8, dec_htm))).TrimEnd('\0');
            }
            catch (Exception ex)
            {
            }

            return true;
        }

        /// <summary>
        /// Process advance scan for mail indexing.
        /// </summary>
        /// <remarks>Search all root leaf pages and long value pages. for each FDP with multiple FDPs
        /// collect all relevant pages. parse leaf pages and find records. read records using same 
        /// functions as lookup and record all bits in data structures.
        /// second pass is not documented. leaf pages for attachments are all used in Folders tables. 
        /// need to read the Folders 0 convoluted table. 
        /// </remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ProcessAdvanceScan()
        {
            // Runs the whole indexing pass. AdvanceScan files every qualifying page, the
            // collections are sorted and committed, and the leaf pages under key 2 are read as the
            // table named MSysObjects, after which m_hshTabNameMap is consulted. The Mailbox
            // table, the per-mailbox folder tables and the Folders table are then read. Each read
            // overwrites bStatus, so without an exception the result is that of the final Folders
            // read.
            bool bStatus = false;

            LeafNodeDictionaryCollection<Oyster.Math.IntX, int> lngLocalProps = null;
            ArrayList alLngLocalProps = new ArrayList();
            int iPageOffSet = 0;
            IntX ixKey = 0;
            int intPageNum = 0;
            EdbTable objTable;

            try
            {
                AdvanceScan();
                EdbEngine.ObjectHolder.SortAllKeysArrayLists(m_appVariables.m_hshLeafPages, m_appVariables);
                EdbEngine.ObjectHolder.SortAllKeysArrayLists(m_appVariables.m_hshLongValuePages, m_appVariables);
                EdbEngine.ObjectHolder.CommitTransaction(m_appVariables.m_hshLeafPages, m_appVariables);

                if (m_appVariables.isStopEventRaised)
                {
                    //no need to continue as user has clicked on stop btn.
                    return false;
                }

                // If the entry keyed 2 is missing, the cast yields null, the count access throws,
                // and the method returns false.
                lngLocalProps = (LeafNodeDictionaryCollection<IntX, int>)m_appVariables.m_hshLeafPages[2];
                int i = 0;
                for (; i < lngLocalProps.g_iTotalCollectionCount; i++)
                {
                    if (m_appVariables.isStopEventRaised)
                    {
                        return false;
                    }
                    // When m_arlLocalKeys is present, each stored key is searched to get its page
                    // number, and a null list at index i ends the walk. When it is absent,
                    // GetAllLeafPages supplies all pages at once.
                    if (lngLocalProps.m_arlLocalKeys != null)
                    {
                        if (lngLocalProps.m_arlLocalKeys[i] == null)
                        {
                            break;
                        }
                        int intCtr = 0;
                        for (; intCtr < lngLocalProps.m_arlLocalKeys[i].Count; intCtr++)
                        {
                            ixKey = (IntX)lngLocalProps.m_arlLocalKeys[i][intCtr];
                            lngLocalProps.Search(ixKey, out intPageNum, out iPageOffSet);
                            alLngLocalProps.Add(intPageNum);
                        }
                    }
                    else
                    {
                        alLngLocalProps = lngLocalProps.GetAllLeafPages();
                        break;
                    }
                }

                if (alLngLocalProps != null && alLngLocalProps.Count > 0)
                {
                    try
                    {
                        // The collected page numbers are given to the table both at Init and for
                        // the leaf-page read. A failed read is only logged and still counts as
                        // success here.
                        objTable = new EdbTable(m_appVariables);
                        objTable.m_strTableName = "MSysObjects";
                        objTable.Init(alLngLocalProps);
                        if (!objTable.ReadLeafPagesForTable(ref alLngLocalProps))
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Error("Error in reading msysobject");
                        }
                        bStatus = true;
                    }
                    catch (Exception exp)
                    {
                        bStatus = false;
                        EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
                    }
                }
                //Check for mailbox page data.
                if (!m_appVariables.m_hshTabNameMap.ContainsKey("Mailbox"))
                {
                    // Without a Mailbox table, isPublicFolderScan is set. The Mailbox read is
                    // skipped and an EDBPublicFolder is stored under key 0 of hshEDBPublicFolder.
                    m_appVariables.isPublicFolderScan = true;
                }
                else
                {
                    m_appVariables.isPublicFolderScan = false;
                }
                if (ds != null)
                                        ds(45);
                if (!m_appVariables.isPublicFolderScan)
                {
                    if (m_appVariables.m_hshTabNameMap.ContainsKey("Mailbox"))
                    {
                        if (EdbEngine.ObjectHolder.ReadTableLeafPages("Mailbox", m_appVariables))
                        {
                            bStatus = true;
                        }
                        else
                        {
                            bStatus = false;
                        }
                    }
                    else
                    {
                        throw new EdbException(0xE0000033, "Could find Mailbox repository");
                    }
                }
                if (ds != null)
                                        ds(48);

                if (m_appVariables.isPublicFolderScan)
                {
                    EDBPublicFolder objEdbPublicFolder = new EDBPublicFolder(m_appVariables);
                    m_appVariables.hshEDBPublicFolder[(int)0] = objEdbPublicFolder;
                }
                // Folder table names depend on the format version: 0x11 uses Folders- followed by
                // the formatted mailbox id, and 0x14 uses Folder_ followed by the mailbox id.
                // Other versions read only the shared Folders table.
                if (m_appVariables.m_formatVersion == 0x11)
                {
                    if (m_appVariables.hshMailbox.Count !=0)
                    {
                        foreach (string strKey in m_appVariables.hshMailbox.Keys)
                        {
                            if (m_appVariables.isStopEventRaised)
                            {
                                break;
                            }
                            EdbMailbox l_ObjMailbox =(EdbMailbox) m_appVariables.hshMailbox[strKey];
                            string tableNumber = EdbMailbox.GetFormattedId(l_ObjMailbox.strMailBoxId);
                            if (m_appVariables.m_hshTabNameMap.ContainsKey("Folders" + "-" + tableNumber))
                            {
                                if (EdbEngine.ObjectHolder.ReadTableLeafPages("Folders" + "-" + tableNumber, m_appVariables))
                                {
                                    bStatus = true;
                                }
                                else
                                {
                                    bStatus = false;
                                }
                            }
                        }
                    }
                }
                else if (m_appVariables.m_formatVersion == 0x14)
                {
                    if (m_appVariables.hshMailbox.Count != 0)
                    {
                        foreach (string strKey in m_appVariables.hshMailbox.Keys)
                        {
                            if (m_appVariables.isStopEventRaised)
                            {
                                break;
                            }
                            EdbMailbox l_ObjMailbox = (EdbMailbox)m_appVariables.hshMailbox[strKey];
                            string strTableNameRGUID = "Folder_" + l_ObjMailbox.strMailBoxId;

                            if (m_appVariables.m_hshTabNameMap.ContainsKey(strTableNameRGUID))
                            {
                                if (EdbEngine.ObjectHolder.ReadTableLeafPages(strTableNameRGUID, m_appVariables))
                                {
                                    bStatus = true;
                                }
                                else
                                {
                                    bStatus = false;
                                }
                            }
                        }
                    }
                }
                if (EdbEngine.ObjectHolder.ReadTableLeafPages("Folders", m_appVariables))
                {
                    bStatus = true;
                }
                else
                {
                    bStatus = false;
                }

                if (ds != null)
                    ds(50);
               
            }
            catch (Exception exp)
            {
                bStatus = false;
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }
            finally
            {
                lngLocalProps = null;
                if (alLngLocalProps != null)
                {
                    alLngLocalProps.Clear();
                    alLngLocalProps = null;
                }
            }

            return bStatus;
        }

        /// <summary>
        /// Advance scan for mail indexing.
        /// </summary>
        /// <remarks>Search all root leaf pages and long value pages. for each FDP with multiple FDPs
        /// collect all relevant pages. parse leaf pages and find records. read records using same 
        /// functions as lookup and record all bits in data structures.
        /// second pass is not documented. leaf pages for attachments are all used in Folders tables. 
        /// need to read the Folders 0 convoluted table. 
        /// </remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool AdvanceScan()
        {
            // Opens the .edb file into the shared stream holder, derives the page count from the
            // size, and scans from the third page to the end. One helper does the scan on the
            // calling thread. The chunk arithmetic supports intNoThreads chunks, and with
            // intNoThreads at 1 the single chunk covers the whole range. Example: a 16 MB file
            // with 8192-byte pages has 2048 pages, and the chunk runs from offset 16384 to the
            // file length.
            bool bStatus = false;
            long lngFileSize = 0;
            long DB_TOTAL_PAGES;
            long lngPagesPerChunk;
            long lngPagesPerThread;
            long lngDiscardedChunkPages;
            long offset;
            long lngOffset;
            long intCurSize;
            int intNoThreads = 1;

            AdvScanThreadParam info = null;
            try
            {
                if (m_appVariables.m_strEdbPath.ToLower().EndsWith("edb"))
                {
                    // The new FileStream replaces any stream already held in m_objStream.
                    m_appVariables.m_objStream.m_objFileStream = new FileStream(m_appVariables.m_strEdbPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                }

                m_appVariables.m_intCurrentPage = 0;
                if (m_appVariables.m_strEdbPath.ToLower().EndsWith("edb"))
                {
                    lngFileSize = m_appVariables.m_objStream.m_objFileStream.Length;
                }
                else
                {
                    // For image sources the size is not taken from a stream, so m_lngFileSize must
                    // already hold the database size.
                    lngFileSize = m_appVariables.m_lngFileSize;
                }

                // Integer division drops a partial trailing page. For example, 1000000 bytes with
                // 8192-byte pages gives 122 pages.
                DB_TOTAL_PAGES = lngFileSize / m_appVariables.m_intPageSize;
                m_appVariables.m_lngTotalNoOfPages = DB_TOTAL_PAGES;

                lngPagesPerChunk = DB_TOTAL_PAGES / intNoThreads;
                lngPagesPerThread = lngPagesPerChunk;
                // lngDiscardedChunkPages holds the chunk length in bytes, which is pages per chunk
                // times page size.
                lngDiscardedChunkPages = lngPagesPerChunk * m_appVariables.m_intPageSize;
                m_appVariables.m_lngPagesPerThread = lngPagesPerThread;

                for (int intCurThread = 0; intCurThread < intNoThreads; intCurThread++)
                {
                    try
                    {
                        if (m_appVariables.isStopEventRaised)
                        {
                            break;
                        }
                        if (intCurThread == 0)
                        {
                            // The first chunk starts two pages in, so the two pages at the start
                            // of the file are never filed.
                            offset = m_appVariables.m_intPageSize * 2;
                        }
                        else
                        {
                            offset = intCurThread * lngDiscardedChunkPages;
                        }

                        lngOffset = offset;

                        if (intCurThread == intNoThreads - 1)
                        {
                            // The last chunk ends at the file length, which takes in any pages
                            // left over by the integer division.
                            intCurSize = lngFileSize;
                        }
                        else
                        {
                            intCurSize = (intCurThread + 1) * lngDiscardedChunkPages;
                        }

                        // For image sources the stream passed here may be null, and Scan then
                        // reads each page through GetBuffer instead.
                        info = new AdvScanThreadParam(
                        lngOffset,
                            intCurSize,
                            m_appVariables.m_objStream.m_objFileStream,
                            null
                        );

                        // A fresh helper runs the scan, and its progress is forwarded to this
                        // helper's subscribers through EdbEngine_UpdateScanStatus. Scan runs
                        // synchronously, so the loop waits for it to finish.
                        EdbHelper l_EdbHelper = new EdbHelper(m_appVariables);
                        l_EdbHelper.updateScanStatus += new ScanStatusUpdateHandler(EdbEngine_UpdateScanStatus);
                        l_EdbHelper.Scan(info);
                    }
                    catch (Exception exp)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error("Thread " + intCurThread + " failed.");
                        EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
                    }
                }
                bStatus = true;
            }
            catch (Exception exp)
            {
                bStatus = false;
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }

            return bStatus;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void EdbEngine_UpdateScanStatus(int p_intPer)
        {
            // Relays a child helper's progress to the handlers on this instance. Exceptions from
            // those handlers are swallowed, so a handler that throws does not interrupt the scan.
            try
            {
                if (ds != null)
                    ds(p_intPer);
            }
            catch (Exception exp)
            {}
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Scan(object p_ThreadParam)
        {
            // Walks pages from StartOffset to EndOffset. For each page passing the flag test, it
            // rebuilds a key from the page's tags and files the page number under the FDP number
            // from its header: in m_hshLongValuePages when flag 0x80 is set, otherwise in
            // m_hshLeafPages. Plain .edb files are read 1 MB at a time and sliced into pages,
            // while other sources fetch one page per call through GetBuffer. The cast sits outside
            // the try block, so a parameter of another type throws to the caller.
            AdvScanThreadParam l_ThreadParam = (AdvScanThreadParam)p_ThreadParam;
            MemoryStream localbinreader = null;
            BinaryReader binreader = null;
            long iStart = l_ThreadParam.StartOffset;
            long pOffset = iStart;
            long iEnd = l_ThreadParam.EndOffset;
            long offset = 0;
            int buflen = 1048576; // 1MB to be read per loop
            int toffset = 0;
            int ki_PrevPercentage = 0;
            // Page numbers start one below the start page, matching GetEdbPageInstance, which
            // reads page n at (n + 1) times the page size. A scan starting at 16384 with 8192-byte
            // pages files the page found there as page 1.
            int intPageCtr = (int)(iStart / m_appVariables.m_intPageSize) - 1;
            int i32TotalProcessedPgCtr = 0;
            short i16key;
            short i16data;
            int pagenumber1;
            int i32PreviousPageGCFreeCount = 0;
            byte[] DataChunk = null;
            try
            {
                // buff holds one page. For .edb sources it is refilled from DataChunk, and for
                // other sources GetBuffer replaces it each time.
                byte[] buff = new byte[m_appVariables.m_intPageSize];
                /* Byte array to store 1MB usually having 32 pages*/
                DataChunk = new byte[buflen];
                if (l_ThreadParam.m_fileStream != null)
                {
                    // Scan moves the Position of the shared stream here and reads from it below,
                    // so no other reader may use m_objStream while it runs.
                    l_ThreadParam.m_fileStream.Position = l_ThreadParam.StartOffset;
                    offset = l_ThreadParam.m_fileStream.Position;
                }
                // The loop runs while either condition holds. It ends through the breaks in its
                // body: reaching the end of the range, a stop request, or the end of the data.
                for (i32TotalProcessedPgCtr = 1; offset < iEnd || i32TotalProcessedPgCtr <= m_appVariables.m_lngTotalNoOfPages; i32TotalProcessedPgCtr++)
                {

                    if (m_appVariables.isStopEventRaised)
                    {
                        break;
                    }
                    try
                    {
                        if (!String.IsNullOrEmpty(m_appVariables.m_strEdbPath) && m_appVariables.m_strEdbPath.ToLower().EndsWith("edb"))
                        {
                            // toffset is the position of the next page inside DataChunk. At 0 a
                            // new 1 MB chunk is read and its first page taken; with 8192-byte
                            // pages a chunk supplies 128 pages before toffset wraps back to 0.
                            if (toffset == 0)
                            {
                                if (l_ThreadParam.m_fileStream.Position == iEnd)
                                {
                                    break;
                                }
                                // Near the end of the file Read may return fewer bytes, and the
                                // unused tail of DataChunk then still holds bytes from the
                                // previous chunk.
                                l_ThreadParam.m_fileStream.Read(DataChunk, 0, buflen);
                                Array.Copy(DataChunk, 0, buff, 0, m_appVariables.m_intPageSize);
                                toffset += m_appVariables.m_intPageSize;
                            }
                            else
                            {
                                if (DataChunk.Length == toffset)
                                {
                                    break;
                                }
                                Array.Copy(DataChunk, toffset, buff, 0, m_appVariables.m_intPageSize);
                                toffset += m_appVariables.m_intPageSize;
                                if (toffset == buflen)
                                {
                                    toffset = 0;
                                }
                            }
                            offset += m_appVariables.m_intPageSize;
                        }
                        else
                        {
                            buff = null;
                            // pOffset advances one page per call. Once it reaches iEnd the loop
                            // ends before the page just fetched is parsed.
                            GetBuffer(out buff, pOffset, m_appVariables.m_intPageSize, m_appVariables);
                            pOffset += m_appVariables.m_intPageSize;

                            //for File system read
                            if (pOffset >= iEnd)
                            {
                                break;
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
                    }
                    localbinreader = new System.IO.MemoryStream(buff);
                    binreader = new BinaryReader(localbinreader);
                    byte[] keyPrefix = null;
                    byte[] keyData = new byte[4];
                    byte[] data = new byte[4];
                    long i64pageLoc = 0;
                    IntX addkey = 0;
                    short p_i16TagFlg = 0;
                    int header = 0;
                    int flags = 0;
                    short finalkeysize = 0;
                    short data_length = 0;
                    string strPrefixKey = "";
                    string strKeyData = "";
                    // On the fresh page stream Position is 0, so this compares one page length
                    // against iEnd. With an end of at least one page, the header field is read at
                    // byte 24 and the flags at byte 36.
                    if ((binreader.BaseStream.Position + m_appVariables.m_intPageSize) <= iEnd)
                    {
                        binreader.BaseStream.Seek(24, SeekOrigin.Current);
                    }
                    else if (binreader.BaseStream.Position == iEnd)
                    {
                        break;
                    }
                    header = binreader.ReadInt32();
                    binreader.BaseStream.Seek(8, SeekOrigin.Current);
                    flags = binreader.ReadInt32();
                    // Only pages with both bits of 0x0802 set and with bits 0x20, 0x40 and 0x08
                    // clear are filed. Other pages only advance the counters.
                    if ((flags & 0x0802) == 0x0802 && (flags & 0x20) != 32 && (flags & 0x40) != 64 && (flags & 0x08) != 0x08)
                    {

                        try
                        {
                            // The value -1 in addkey and pagenumber1 marks values not yet read for
                            // this page.
                            keyData = null; data = null; addkey = -1; pagenumber1 = -1;
                            i16key = 0; i16data = 0; i64pageLoc = 0;
                            // The last 8 bytes of the page hold two 4-byte tags: keyData starts at
                            // pageSize - 8 and data at pageSize - 4.
                            binreader.BaseStream.Seek(m_appVariables.m_intPageSize - 8, SeekOrigin.Begin);
                            keyData = binreader.ReadBytes(4);
                            data = binreader.ReadBytes(4);
                            // ScanPageTag splits a 4-byte tag into a position, a data field and a
                            // length. A failure on either tag is logged at Info and the page is
                            // not filed.
                            if (EdbTable.ScanPageTag(ref data, out i16key, out i16data, out data_length, m_appVariables.m_intPageSize))
                            {
                                // The reader sits at pageSize, so moving by i16key -
                                // m_intPgBodySize lands at m_intHeaderSize + i16key when the body
                                // is the page minus its header. For example, a page of 8192 with a
                                // header of 80 and i16key 16 gives offset 96.
                                i64pageLoc = -m_appVariables.m_intPgBodySize + i16key;

                                binreader.BaseStream.Seek(i64pageLoc, SeekOrigin.Current);

                                if (data_length > 0)
                                {
                                    // The data_length bytes become strPrefixKey as uppercase hex,
                                    // which is later passed to getFinalKey as the common key.
                                    strPrefixKey = (BitConverter.ToString(binreader.ReadBytes(data_length))).Replace("-", "");

                                }
                                if (strPrefixKey != "")
                                {
                                    IntX.Parse(strPrefixKey, 16);
                                }

                                if (m_appVariables.isStopEventRaised)
                                {
                                    break;
                                }

                                if (EdbTable.ScanPageTag(ref keyData, out i16key, out i16data, out finalkeysize, m_appVariables.m_intPageSize))
                                {

                                    // The second tag points at its record. The reader moves from
                                    // its current position to m_intHeaderSize + i16key before
                                    // reading finalkeysize bytes.
                                    if (i16key >= 0)
                                    {
                                        pagenumber1 = (int)binreader.BaseStream.Position;
                                        long tempOffset = i16key + m_appVariables.m_intHeaderSize - pagenumber1;
                                        if (tempOffset != 0)
                                        {
                                            binreader.BaseStream.Seek(tempOffset, SeekOrigin.Current);
                                        }

                                    }

                                    keyPrefix = binreader.ReadBytes(finalkeysize);

                                    p_i16TagFlg = i16data;

                                    if (keyPrefix != null)
                                    {
                                        strKeyData = getFinalKey(ref keyPrefix, ref p_i16TagFlg, ref strPrefixKey);
                                    }
                                    else
                                    {
                                        strKeyData = "";
                                    }
                                    keyPrefix = null;
                                    if (strKeyData != "")
                                    {
                                        // An empty key leaves addkey at -1, so such pages are
                                        // filed under key -1.
                                        addkey = IntX.Parse(strKeyData, 16);
                                    }

                                    if (m_appVariables.isStopEventRaised)
                                    {
                                        break;
                                    }

                                    // Writes to the shared collections happen under
                                    // EdbHelper_locker, the same lock that guards the counters
                                    // below.
                                    if ((flags & 0x80) == 0x80)
                                    {
                                        lock (m_appVariables.EdbHelper_locker)
                                        {
                                            if (!AddToCollection(intPageCtr, header, addkey, ref m_appVariables.m_hshLongValuePages))
                                            {
                                                EdbEngine.ObjectHolder.m_objLogFile.Info("Error in adding record in collection for long leaf page : " + intPageCtr);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        lock (m_appVariables.EdbHelper_locker)
                                        {
                                            if (!AddToCollection(intPageCtr, header, addkey, ref m_appVariables.m_hshLeafPages))
                                            {
                                                EdbEngine.ObjectHolder.m_objLogFile.Info("Error in adding record in collection for leaf page : " + intPageCtr);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    EdbEngine.ObjectHolder.m_objLogFile.Info("Error in reading page tag for local key");
                                }
                            }
                            else
                            {
                                EdbEngine.ObjectHolder.m_objLogFile.Info("Error in reading page tag for common key");
                            }
                        }
                        catch (Exception exp)
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                            EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
                        }
                    }
                    // m_intCurrentPage is shared by every scanning helper, so it is updated under
                    // the lock. Example: page 500 of 1000 gives 500 * 40 / 1000 = 20 percent, and
                    // an event is raised only when the whole percentage changes.
                    lock (m_appVariables.EdbHelper_locker)
                    {
                        intPageCtr++;
                        iStart += m_appVariables.m_intPageSize;
                        keyData = null; data = null;
                        m_appVariables.m_intCurrentPage++;
                        m_appVariables.m_lngNewPercentage = (m_appVariables.m_intCurrentPage * 40) / m_appVariables.m_lngTotalNoOfPages;
                        if (ds != null)
                        {
                            if (ki_PrevPercentage != (int)m_appVariables.m_lngNewPercentage)
                            {
                                ds((int)m_appVariables.m_lngNewPercentage);
                            }
                            ki_PrevPercentage = (int)m_appVariables.m_lngNewPercentage;
                        }

                        if (binreader != null)
                        {
                            binreader.Close();
                            binreader = null;
                        }
                        if (localbinreader != null)
                        {
                            localbinreader.Close();
                            localbinreader = null;
                        }
                    }
                    if ((i32TotalProcessedPgCtr - i32PreviousPageGCFreeCount) >= 20000)
                    {
                        lock (m_appVariables.EdbHelper_locker)
                        {
                            GC.Collect();
                        }
                        i32PreviousPageGCFreeCount = i32TotalProcessedPgCtr;
                    }

                }//For
            }
            catch (Exception exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }
            finally
            {
                if (binreader != null)
                {
                    binreader.Close();
                    binreader = null;
                }
                if (localbinreader != null)
                {
                    localbinreader.Close();
                    localbinreader = null;
                }
                if (DataChunk != null)
                {
                    DataChunk = null;
                }
                // Reporting 40 marks the end of the scan phase, even when the scan stopped early
                // or failed.
                if (ds != null)
                {
                    ds(40);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getFinalKey(ref byte[] p_btRec, ref short p_i16TagFlg, ref string m_strCommonKey)
        {
            // Builds the full key as hex: the first common_byte bytes of m_strCommonKey, at two
            // hex digits per byte, followed by the record's own key bytes. Example: common_byte 3,
            // common key 0A0B0C0D and own bytes 11 22 give 0A0B0C1122. On any error the failure is
            // logged and an empty string is returned.
            string key = "";
            string fullKey = "";

            short common_byte = 0;
            short keysize = 0;
            byte[] btKeyArr = null;
            MemoryStream fstream_record = null;
            BinaryReader binreader_record = null;
            try
            {
                if (p_btRec.Length != 0)
                {
                    fstream_record = new System.IO.MemoryStream(p_btRec);
                    binreader_record = new BinaryReader(fstream_record);
                    // With 16 KB or 32 KB pages the tag flag is taken from the record's first
                    // word. The stream is then rewound so that same word is read again below.
                    if (m_appVariables.m_intPageSize == 32768 || m_appVariables.m_intPageSize == 16384)
                    {
                        var i16 = binreader_record.ReadUInt16();
                        p_i16TagFlg = (short)EdbTable.GetPageTagFlag(ref i16);
                        binreader_record.BaseStream.Position = binreader_record.BaseStream.Position - 2;
                    }
                    // When flag bit 0x0004 is set, a prefix-length word comes first. Both that
                    // word and the key size keep only their low 13 bits.
                    if ((short)(p_i16TagFlg & (short)0x0004) == (short)0x0004)
                    {
                        common_byte = (short)(binreader_record.ReadInt16() & 0x1FFF);
                    }
                    keysize = (short)(binreader_record.ReadInt16() & 0x1FFF);
                    if (keysize < 0)
                    {
                        throw new EdbException(0xE0000004, "Invalid key-size value in record");
                    }
                    if (keysize != 0)
                    {
                        btKeyArr = binreader_record.ReadBytes(keysize);
                        key = System.BitConverter.ToString(btKeyArr);
                        key = key.Replace("-", "");
                    }
                    // A prefix longer than m_strCommonKey is ignored, leaving only the record's
                    // own key.
                    if (common_byte != 0 && (common_byte * 2) <= m_strCommonKey.Length)
                    {
                        fullKey = m_strCommonKey.Substring(0, common_byte * 2);
                    }
                    fullKey += key;
                }
            }
            catch (EdbException EDBexp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error("Error :" + EDBexp.m_uintErrorCode + " " + EDBexp.m_strErrorMsg);
                EdbEngine.ObjectHolder.m_objLogFile.Error(EDBexp.StackTrace.ToString());
            }
            catch (Exception exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);

            }
            finally
            {
                if (binreader_record != null)
                {
                    binreader_record.Close();
                    binreader_record = null;
                }
            }
            return fullKey;
        }


        /// <summary>
        /// Adds Page number with key into collection
        /// </summary>
        /// <param name="p_intPageNumber">Leaf page number.</param>
        /// <param name="p_ixFinalKey">pagenumber of leaf page.</param>
        /// <param name="p_hshTableIDs">Hashtable will contains all page collection for advance scan.</param>
        /// <returns>True if record addes else False</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool AddToCollection(int p_intPageNumber, int p_intFDPNo, IntX p_ixFinalKey, ref Hashtable p_hshTableIDs)
        {
            // Files a page number under its FDP number and key. The first page seen for an FDP
            // creates its LeafNodeDictionaryCollection, and later pages are added only when their
            // key is new. A repeated key adds nothing and returns false, which the caller logs at
            // Info level. A stop request also returns false with no change. The Hashtable is
            // shared, so callers hold EdbHelper_locker.
            bool bStatus = false;
            LeafNodeDictionaryCollection<IntX, int> lngLocalProps = null;

            try
            {
                if (m_appVariables.isStopEventRaised)
                {
                    return false;
                }

                if (!p_hshTableIDs.ContainsKey(p_intFDPNo))
                {
                    lngLocalProps = new LeafNodeDictionaryCollection<IntX, int>(m_appVariables);
                    lngLocalProps.Add(p_intFDPNo, p_ixFinalKey, p_intPageNumber);
                    p_hshTableIDs.Add(p_intFDPNo, lngLocalProps);
                    bStatus = true;
                }
                else
                {
                    lngLocalProps = (LeafNodeDictionaryCollection<IntX, int>)p_hshTableIDs[p_intFDPNo];
                    if (lngLocalProps != null && !lngLocalProps.ContainsKey(p_ixFinalKey))
                    {
                        if (lngLocalProps.Add(p_intFDPNo, p_ixFinalKey, p_intPageNumber))
                        {
                            bStatus = true;
                        }
                        else
                        {
                            bStatus = false;
                            EdbEngine.ObjectHolder.m_objLogFile.Error("Error updating leaf page collection");
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                bStatus = false;
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }
            finally
            {
                if (lngLocalProps != null)
                {
                    lngLocalProps = null;
                }
            }
            return bStatus;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetEdb2013RecordIndex(string recordIndex, bool p_isAttachment)
        {
            // Pads a hex record index with zeros after the 7F80 prefix to a total of 10
            // characters, or 18 for attachments. Example: 1A2B gives 7F80001A2B for a record and
            // 7F8000000000001A2B for an attachment. An index longer than 6 characters, or 14 for
            // attachments, gets no padding, and null or empty input returns an empty string.
            int totalLen = 10;
            string result = string.Empty;
            if (!string.IsNullOrEmpty(recordIndex))
            {
                if (p_isAttachment)
                {
                    totalLen = 18;
                }
                for (int i = totalLen - (recordIndex.Length + 4); i > 0; i--)
                {
                    result += "0";
                }
                result = "7F80" + result + recordIndex;
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ReadMultivaluedData_2013(byte[] p_btData, UInt32 p_intRecordLocation, out  string p_strData)
        {
            // Reads a multi-valued string at p_intRecordLocation. When the first byte is 0xc9, the
            // next byte is the value count, and each value is one skipped byte, a size byte and
            // that many UTF-8 bytes. Values are joined with commas, so a and bc give a,bc. Any
            // other first byte leaves p_strData null.
            MemoryStream localbinreader = new MemoryStream(p_btData);
            BinaryReader binreader = new BinaryReader(localbinreader);
            short i16rectag = 0;
            short i16numofvalues = 0;
            short i16dSize = 0;
            p_strData = null;

            localbinreader.Position = p_intRecordLocation;
            i16rectag = binreader.ReadByte();
            
            if (0xc9 == i16rectag)
            {
                i16numofvalues = binreader.ReadByte();
                for (; i16numofvalues > 0; i16numofvalues--)
                {
                    localbinreader.Position += 1;
                    if ((binreader.BaseStream.Length - binreader.BaseStream.Position) >= 1)
                    {
                        i16dSize = binreader.ReadByte();
                    }

                    // A value whose size exceeds the remaining bytes is left out. A size byte past
                    // the end keeps the previous value's size.
                    if ((binreader.BaseStream.Length - binreader.BaseStream.Position) >= i16dSize)
                    {
                        String strTempData1 = string.Empty;
                        strTempData1 = Encoding.UTF8.GetString(binreader.ReadBytes((int)i16dSize));
                        p_strData += strTempData1 + ",";
                    }
                }
                if (p_strData != null && p_strData.EndsWith(","))
                {
                    p_strData = p_strData.Remove((p_strData.Length-1));
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public long GetNextValidPosition(BinaryReader p_objReader)
        {
            // Skips 8-byte blocks that begin with the UInt16 0x5050 and returns the offset of the
            // first word that differs, leaving the reader just past that word. Example: with such
            // a block at offset 0, the word at 8 is read next, and if it differs the result is 8.
            // Reaching the end of the stream throws EndOfStreamException to the caller.
            long l_lngNextEffectivePosition = 0;
            ushort c = 0;
            while (true)
            {
                c = p_objReader.ReadUInt16(); 
                if (c != 0x5050)
                {
                    l_lngNextEffectivePosition = (p_objReader.BaseStream.Position - 2);
                    break;
                }
                else
                {
                    p_objReader.BaseStream.Position += 6;                    
                }
            }

            return l_lngNextEffectivePosition;
        }

        /// <summary>
        /// Reads the data from the bytes array based on passed position
        /// This is generic function used to read all ESE record data
        /// may ignore some tags but this can done here to keep everything consistent
        /// it also decides storage place for value, either tag array or separate record data
        /// </summary>
        ///<param name="p_btData">Byte array to read data from</param>
        ///<param name="p_intPosition">Position to start reading from</param>
        ///<param name="p_byteRecord">refernce to bytearray to be filled with read data</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ReadRecord(byte[] p_btData, uint p_intPosition, out Byte[] p_byteRecord)
        {
            // Reads one length-prefixed value at p_intPosition. A tag byte comes first, then a
            // size that is an Int16 when tag bit 0x02 is set and a single byte otherwise, then
            // that many bytes. Example: 02 0A 00 followed by ten bytes returns those ten. When
            // fewer bytes remain than the size, p_byteRecord stays null. A size word above 0x7FFF
            // reads as negative and makes ReadBytes throw.
            p_byteRecord = null;
            short i16rectag = 0;
            short i16dSize = 0;
            MemoryStream localbinreader = new MemoryStream(p_btData);
            BinaryReader binreader = new BinaryReader(localbinreader);
            binreader.BaseStream.Position = p_intPosition;
            if ((binreader.BaseStream.Length - binreader.BaseStream.Position) >= 1)
            {
                i16rectag = binreader.ReadByte();
            }
            if ((i16rectag & 2) == 2 && (binreader.BaseStream.Length - binreader.BaseStream.Position) >= 2)
            {
                i16dSize = binreader.ReadInt16();
            }
            else if ((binreader.BaseStream.Length - binreader.BaseStream.Position) >= 1)
            {
                i16dSize = binreader.ReadByte();
            }
            if ((binreader.BaseStream.Length - binreader.BaseStream.Position) >= i16dSize)
            {
                p_byteRecord = binreader.ReadBytes(i16dSize);
            }
        }

        /// <summary>
        /// Reads the data from the bytes array based on passed position
        /// This is generic function used to read all ESE record data
        /// may ignore some tags but this can done here to keep everything consistent
        /// it also decides storage place for value, either tag array or separate record data
        /// </summary>
        ///<param name="p_btData">Byte array to read data from</param>
        ///<param name="p_intPosition">Position to start reading from</param>
        ///<param name="p_strRecord">string to be filled with read data</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ReadRecord(byte[] p_btData, uint p_intPosition, out string p_strRecord)
        {
            // Uses the same layout as the byte overload and returns the value as ASCII text, or an
            // empty string when too few bytes remain.
            p_strRecord = "";
            short i16rectag = 0;
            short i16dSize = 0;
            MemoryStream localbinreader = new MemoryStream(p_btData);
            BinaryReader binreader = new BinaryReader(localbinreader);
            binreader.BaseStream.Position = p_intPosition;
            if ((binreader.BaseStream.Length - binreader.BaseStream.Position) >= 1)
            {
                i16rectag = binreader.ReadByte();
            }
            if ((i16rectag & 2) == 2 && (binreader.BaseStream.Length - binreader.BaseStream.Position) >= 2)
            {
                i16dSize = binreader.ReadInt16();
            }
            else if ((binreader.BaseStream.Length - binreader.BaseStream.Position) >= 1)
            {
                i16dSize = binreader.ReadByte();
            }
            if ((binreader.BaseStream.Length - binreader.BaseStream.Position) >= i16dSize)
            {
                p_strRecord = System.Text.Encoding.ASCII.GetString(binreader.ReadBytes(i16dSize));
            }
        }

        /// <summary>
        /// Reads the data from the bytes array based on passed position
        /// This is generic function used to read all ESE record data
        /// may ignore some tags but this can done here to keep everything consistent
        /// it also decides storage place for value, either tag array or separate record data
        /// </summary>
        ///<param name="p_btData">Byte array to read data from</param>
        ///<param name="p_intPosition">Position to start reading from</param>
        ///<param name="p_internetCodePage">Codepage</param>
        ///<param name="p_strRecord">string to be filled with read data</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ReadRecord(byte[] p_btData, uint p_intPosition, int p_internetCodePage, out String p_strRecord)
        {
            // Uses the same layout again, except that tag 0x48 yields an empty string without
            // reading further. The bytes are decoded as UTF-16 when IsUnicode accepts them or the
            // tag is 0x49, and otherwise with p_internetCodePage.
            p_strRecord = "";
            short i16rectag = 0;
            short i16dSize = 0;
            MemoryStream localbinreader = new MemoryStream(p_btData);
            BinaryReader binreader = new BinaryReader(localbinreader);
            binreader.BaseStream.Position = p_intPosition;
            if ((binreader.BaseStream.Length - binreader.BaseStream.Position) >= 1)
            {
                i16rectag = binreader.ReadByte();
            }
            if (i16rectag != 0x48)
            {
                byte[] rstr = null;
                if ((i16rectag & 2) == 2 && (binreader.BaseStream.Length - binreader.BaseStream.Position) >= 2)
                {
                    i16dSize = binreader.ReadInt16();
                }
                else if ((binreader.BaseStream.Length - binreader.BaseStream.Position) >= 1)
                {
                    i16dSize = binreader.ReadByte();
                }

                if ((binreader.BaseStream.Length - binreader.BaseStream.Position) >= i16dSize)
                {
                    rstr = binreader.ReadBytes(i16dSize);
                    if (rstr != null)
                    {
                        if (IsUnicode(ref rstr) || i16rectag == 0x49)
                        {
                            p_strRecord =
                                        System.Text.Encoding.Unicode.GetString(rstr);
                        }
                        else
                        {
                            p_strRecord =
                                    System.Text.Encoding.GetEncoding(p_internetCodePage).GetString(rstr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Helps to find whether an array of bytes hold unicode character or not
        /// even numbered bytes are always 0 if its a unicode string or character
        /// This parameter is passed to every Read function
        /// </summary>
        /// <param name="p_objData">bytes array to look into</param>
        /// <returns>True if the data is unicode</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool IsUnicode(ref byte[] p_objData)
        {
            // Guesses UTF-16 from the odd-indexed bytes, and never accepts an odd length. Among
            // the first 15 bytes, indices 1 to 13, each odd-indexed byte must be 0 or 0x01. If
            // that fails, any zero at an odd index before the last byte still accepts the data.
            // Examples: 41 00 42 00 is accepted, 41 42 is rejected, and an empty array is
            // accepted.
            bool m_bIsUnicode = true;
            if (p_objData.Length % 2 == 0)
            {
                int iCheckLength;
                //if the string is huge no need to check each and every byte
                //as we modified the program to append the record data,so
                //only first 15 bytes are checked
                if (p_objData.Length > 15)
                {
                    iCheckLength = 15;
                }
                else
                {
                    iCheckLength = p_objData.Length;
                }

                for (int i = 1; i < iCheckLength; i += 2)
                {
                    if (p_objData[i] != 0 && p_objData[i] != 0x01)
                    {
                        m_bIsUnicode = false;
                        break;
                    }
                }
                if (!m_bIsUnicode)
                {
                    for (int i = 1; i < (p_objData.Length - 1); i += 2)
                    {
                        if (p_objData[i] == 0)
                        {
                            m_bIsUnicode = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                m_bIsUnicode = false;
            }
            return m_bIsUnicode;
        }

        /// <summary>
        /// Function to read from record to download the Distribution list members.
        /// </summary>
        /// <param name="p_btData">byte array which read the data.</param>
        ///<param name="p_intPosition">Position to start reading from</param>
        ///<param name="p_internetCodePage">Codepage</param>
        ///<param name="p_members">Collection to have the data stored and returned.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ReadDistListMembers(byte[] p_btData, uint p_intPosition, int p_internetCodePage, out ArrayList p_members)
        {
            // Reads distribution-list entries at p_intPosition: one skipped byte and an entry
            // count byte, then per entry a skipped byte, a size byte and that many bytes. The
            // first 24 bytes of each entry are passed over, and the rest is decoded as UTF-16 and
            // split on NUL into name, type and e-mail address, in that order. An entry shorter
            // than 24 bytes makes GetString throw, so it is logged and left out. A zero-length
            // entry is added with its fields unset.
            p_members = new ArrayList();
            short i16dSize = 0;
            short entryCount = 0;
            string stringAdressType = string.Empty;
            
            MemoryStream localbinreader = new MemoryStream(p_btData);
            BinaryReader binreader = new BinaryReader(localbinreader);
            binreader.BaseStream.Position = p_intPosition;
            binreader.BaseStream.Position += 1;

            if ((binreader.BaseStream.Length - binreader.BaseStream.Position) >= 1)
            {
                entryCount = binreader.ReadByte();
            }

            for (short i = 0; i < entryCount; i++)
            {
                try
                {
                    TORTEZA.SysMessagingItems.DistListEntry distListEntry = new TORTEZA.SysMessagingItems.DistListEntry();
                    binreader.BaseStream.Position += 1;
                    if ((binreader.BaseStream.Length - binreader.BaseStream.Position) >= 1)
                    {
                        i16dSize = binreader.ReadByte();
                    }

                    if ((binreader.BaseStream.Length - binreader.BaseStream.Position) >= i16dSize)
                    {
                        byte[] btData = binreader.ReadBytes(i16dSize);
                        if (btData != null && btData.Length > 0)
                        {
                            stringAdressType = Encoding.Unicode.GetString(btData, 24, btData.Length - 24);
                            string[] splittedData = stringAdressType.Split('\0');
                            if (splittedData != null && splittedData.Length > 0)
                            {
                                if (splittedData[0] != null)
                                {
                                    distListEntry.Name = splittedData[0];
                                }
                                if (splittedData.Length > 1 && splittedData[1] != null)
                                {
                                    distListEntry.Type = splittedData[1];
                                }
                                if (splittedData.Length > 2 && splittedData[2] != null)
                                {
                                    distListEntry.EmailID = splittedData[2];
                                }  
                            }                              
                        }
                    }
                    p_members.Add(distListEntry);
                }
                catch (Exception exp)
                {
                    EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                    EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
                }
            }
        }
    }
}
