/*
 * Groups advanced scan options as ints plus a temp directory path; as a struct, it is copied on
 * each assignment.
 */
using System;
using PrinoVex.Recovery.Email;

namespace PrinoVex.Recovery.Email
{
    [Serializable]
    public struct AdvSettings
    {
        public int iPSTFormat;
        public int iInstalledOutlookVersion;
        public int iScanType;
        public int iEncryptionType;
        public int iBufferSize;

        public int iSplitSize;

        public string strTempDirPath;
    }
}
