using System;
using System.Runtime.InteropServices;

namespace TORTEZA.EudoraEngine
{
	/// <summary>
	/// Pack=1 keeps these fields at fixed offsets in the file header with no alignment gaps.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1) ]
	internal struct TocFileHeader 
	{
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=6)] 
		public string Version;		/* TOC version stamp */

		[MarshalAs(UnmanagedType.ByValArray,SizeConst=2)] 
		public byte[] Unknown;

		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)] 
		public string MailBoxTitle;	/* descriptive title of mailbox */
		
		/// <summary>
		/// Type sits at offset 40, right after 6 + 2 + 32 bytes.
		/// </summary>
		public byte Type;			/* mailbox type */
		
		/// <summary>
		/// These 61 bytes place NumMsgs at offset 102 (41 + 61), so changing this size moves the
		/// message count.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=61)] 
		public byte[] Skip;			/* skip */
		
		/// <summary>
		/// As a short, the message count tops out at 32767, and anything above reads as negative.
		/// </summary>
		public short NumMsgs;		/* no of messages in the stream*/
		
	};

}
