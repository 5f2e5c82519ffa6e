// Stand-in for the licence utility: it reads no licence file and always refuses (no licence).
namespace SysLicensGeneration
{
    /// <summary>The statuses the program's callers test (their three vocabularies in one enum).</summary>
    public enum LicenseStatus
    {
        NoLicense,
        Expired,
        Success,
        Invalid,
        MachineMisMatch,
        AssemblyConstarintFailure,
        Registered,
        Active,
        EXPIRED,
        INVALID,
        MISSING,
        OVERUSED
    }

    public static class SysLicenseUtil
    {
        /// <summary>No licence is ever valid here: the status is always "no licence".</summary>
        public static LicenseStatus GetLicenseStatus()
        {
            return LicenseStatus.NoLicense;
        }

        /// <summary>No licence file is read: no product name comes out of one.</summary>
        public static string GetProductName(string p_strLicenseFilePath)
        {
            return string.Empty;
        }
    }
}
