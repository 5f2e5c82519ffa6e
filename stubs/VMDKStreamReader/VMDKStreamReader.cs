// Plain stand-in for VMDKStreamReader: no served package reads VMDK images, so only a flat (raw) extent "*-flat.vmdk" in the folder is read.
using System;
using System.IO;

namespace VMDKStreamReader
{
    public class VMDKStreamReader
    {
        private readonly string m_strExtentPath;

        /// <summary>Takes the folder that holds the disk's files.</summary>
        public VMDKStreamReader(string p_strFolder)
        {
            string[] arrExtents = Directory.GetFiles(p_strFolder, "*-flat.vmdk");
            if (arrExtents.Length == 0)
                throw new NotSupportedException("Only flat VMDK extents are read here; none found in " + p_strFolder);
            m_strExtentPath = arrExtents[0];
        }

        /// <summary>Reads p_iSize bytes of the disk at p_lOffset (fewer at its end).</summary>
        public void Read(out byte[] p_btBuffer, long p_lOffset, int p_iSize)
        {
            using (FileStream objStream = new FileStream(m_strExtentPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                p_btBuffer = new byte[p_iSize];
                objStream.Position = p_lOffset;
                int iRead = 0, iTotal = 0;
                while (iTotal < p_iSize && (iRead = objStream.Read(p_btBuffer, iTotal, p_iSize - iTotal)) > 0)
                    iTotal += iRead;
                if (iTotal < p_iSize)
                    Array.Resize(ref p_btBuffer, iTotal);
            }
        }
    }
}
