/*
 * Four 32-bit ints and a string; because of the string, the packed layout matters only when the
 * struct is marshalled.
 */
using System;
using System.Runtime.InteropServices;

namespace PrinoVex.Recovery.Email
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    [Serializable]
    struct NameToIDEntry
    {
        internal int iExtended;
        internal int iType;
        internal int iMap;
        internal int iValue;
        internal string data;
    }
}
