using System;

namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// The arrays run in parallel: entry i of each array describes search i, so they must all have
    /// the same length.
    /// </summary>
    public struct SearchCriteria
    {
        public Int16[] i16charsTosearch;		// string to search
        /// <summary>
        /// The search runs upward when this is true and downward when it is false.
        /// </summary>
        public bool[] bsearchDir;                // true if upward, false if downward
        public bool[] bIsUnicodeChar;               // true if unicode character , false if ascii
        public bool[] bResetPos;                 // true if reset file position before searching
        public long[] lPosfound;                   // position found
    }
}
