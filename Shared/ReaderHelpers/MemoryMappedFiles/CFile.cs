using System;
using System.IO;

namespace TORTEZA.MemoryMappedFiles
{
    /// <summary>
    /// Random-access reader over one source file: the readers open it once and read blocks at any offset.
    /// </summary>
    public class CFile : IDisposable
    {
        private readonly string m_strFilePath;
        private FileStream m_objStream;

        public CFile(string p_strFilePath)
        {
            m_strFilePath = p_strFilePath;
        }

        /// <summary>Opens the file for shared reading; false when it cannot be opened.</summary>
        public bool OpenFile()
        {
            try
            {
                if (m_objStream == null)
                {
                    m_objStream = new FileStream(m_strFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads up to p_uiSize bytes from p_ulOffset. Near the end of the file the buffer holds only the
        /// bytes that are there; false when the file is not open or the offset lies at or past its end.
        /// </summary>
        public bool ReadData(out byte[] p_bytData, ulong p_ulOffset, uint p_uiSize)
        {
            p_bytData = null;
            if (m_objStream == null)
            {
                return false;
            }
            long lLength = m_objStream.Length;
            if ((long)p_ulOffset >= lLength)
            {
                return false;
            }
            long lCount = Math.Min((long)p_uiSize, lLength - (long)p_ulOffset);
            byte[] bytData = new byte[lCount];
            m_objStream.Seek((long)p_ulOffset, SeekOrigin.Begin);
            int iRead = 0;
            while (iRead < lCount)
            {
                int iChunk = m_objStream.Read(bytData, iRead, (int)(lCount - iRead));
                if (iChunk <= 0)
                {
                    break;
                }
                iRead += iChunk;
            }
            if (iRead < lCount)
            {
                Array.Resize(ref bytData, iRead);
            }
            p_bytData = bytData;
            return true;
        }

        public bool CloseFile()
        {
            if (m_objStream == null)
            {
                return false;
            }
            m_objStream.Close();
            m_objStream = null;
            return true;
        }

        public void Dispose()
        {
            CloseFile();
        }
    }
}
