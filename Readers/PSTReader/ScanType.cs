/*
 * Output targets PST, CSV and VCard count from 1; scan modes put ADVANCED at 0.
 */
using System;

namespace PrinoVex.Recovery.Email
{
    [Serializable]
    public enum SaveAs
    {
        PST=1,
        CSV=2,
        VCard=3
    }

    [Serializable]
    public enum ScanType
    {
        ADVANCED = 0,
        QUICK = 1
    }
}
