using System.Runtime.InteropServices;

namespace TORTEZA.EudoraEngine
{
	/// <summary>
	/// Pack=1 keeps the marshalled layout byte-exact, so the struct can be read straight from a
	/// table of contents record.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1) ]
	internal struct MSGEntry 
	{
		public int MBXOffset;			/* position of msg in MBX file */
		public int MSGSize;			/* mbx-size of msg */

		/// <summary>
		/// This int spans bytes 8 to 11, and the Status byte and the five StatusBytes that follow
		/// start right after it.
		/// </summary>
		public int StatusByte;// offset 8  length of 4 bytes

		public byte Status;			/* status code */

		[MarshalAs(UnmanagedType.ByValArray,SizeConst=5)] 
		public byte[] StatusBytes;	/* more status codes */ 
		
		/// <summary>
		/// ByValTStr keeps at most SizeConst minus one characters, because the last slot holds the
		/// terminator.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=32)] 
		public string Date;					/* pseudo-RFC822 Date: field (ctime fmt) */
		
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=64)] 
		public string Name;					/* display name of sender */

		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=64)] 
		public string Subject;				/* subject */
			
		/// <summary>
		/// This padding must stay at 40 bytes so that the size of each record, and the offset of
		/// every record after the first, does not change.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray,SizeConst=40)] 
		public byte[] Skip;			/* don't care */
	};

}
