using System;
using System.Runtime.InteropServices;
namespace TORTEZA.OLMReader
{
	/// <summary>
	/// There is no StructLayout attribute here, so the default sequential layout applies; the
	/// strings are 260 and 80 characters wide.
	/// </summary>
	public struct SHFILEINFO
	{
		/// <summary>Handle to the icon representing the file.</summary>
		public IntPtr hIcon;// out
		/// <summary>Index of the icon image within the system image list.</summary>
		public IntPtr iIcon;//out 
		/// <summary>Array of values indicating the attributes of the file object. For information about these values, see the <see cref="SFGAO"/> enumeration.</summary>
		public uint dwAttributes; //out
		/// <summary>
		/// Null-terminated string that contains the name of the file as it appears in the Windows Shell, or the path and file name of the file that contains the icon representing the file/folder.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
		public string szDisplayName; //out

		/// <summary>
		/// Array of null-terminated strings that contains the path and file name/folder. 
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=80)]
		public string szTypeName;//out
	}

}
