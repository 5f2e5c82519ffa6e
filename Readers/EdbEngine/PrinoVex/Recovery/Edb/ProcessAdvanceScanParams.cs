/*
 * Carries a public-folder flag and offset/length pairs for an EDB file and an STM file, in
 * declared sequential order.
 */
using System.Runtime.InteropServices;

namespace PrinoVex.Recovery.Edb
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct ProcessAdvanceScanParams
    {
        public bool IsPublicFolder;
        public long EdbFileOffset;
        public long EdbFileLength;
        public long StmFileOffset;
        public long StmFileLength;


    }
}
