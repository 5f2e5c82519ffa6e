using System;
using System.Runtime.InteropServices;

namespace SelriVel.UI.MailPreview
{
    /// <summary>
    /// Flags of SHGetFileInfo: which icon to fetch.
    /// </summary>
    [Flags]
    public enum SHGFI : uint
    {
        SmallIcon = 0x000000001,
        Icon = 0x000000100
    }

    /// <summary>
    /// The Windows shell's file information call, used for the icon of a file type. Where
    /// there is no Windows shell (Mono on Linux) every file type gets the system's generic
    /// icon.
    /// </summary>
    public static class Helper
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        public static IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, out SHFILEINFO psfi, uint cbFileInfo, SHGFI uFlags)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                return ShellGetFileInfo(pszPath, dwFileAttributes, out psfi, cbFileInfo, uFlags);
            }
            psfi = new SHFILEINFO();
            psfi.hIcon = System.Drawing.SystemIcons.WinLogo.Handle;
            return new IntPtr(1);
        }

        [DllImport("shell32.dll", EntryPoint = "SHGetFileInfo", CharSet = CharSet.Auto)]
        private static extern IntPtr ShellGetFileInfo(string pszPath, uint dwFileAttributes, out SHFILEINFO psfi, uint cbFileInfo, SHGFI uFlags);
    }
}
