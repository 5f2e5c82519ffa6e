using System;
using System.Runtime.InteropServices;

namespace PrinoVex.Recovery.Edb
{
	/// <summary>
	/// Pack=1 keeps the four fields at offsets 0, 4, 8 and 12, 16 bytes in all.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1 )]
	internal struct lzfuheader
	{
		public UInt32 cbSize;			// Size of Header it self, not the compressed data
		/// <summary>
		/// This is the buffer size to allocate for the decompressed output.
		/// </summary>
		public UInt32 cbRawSize;		// Size of following uncompressed data
		public UInt32 dwMagic;			// 4-byte magic number
		public UInt32 dwCRC;			// Checksum for following compressed data
	}
}
