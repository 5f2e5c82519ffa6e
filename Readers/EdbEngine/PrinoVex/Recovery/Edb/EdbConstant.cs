using System;

namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// Flags in the page header's flags word.
    /// </summary>
    [Flags]
    enum PageFlags
    {
        ROOT = 0x0001,
        LEAF = 0x0002,
        BRANCH = 0x0004,
        EMPTY = 0x0008,
        SPACE_TREE = 0x0020,
        INDEX = 0x0040,
        LONG_VALUE = 0x0080
    }

    /// <summary>
    /// Page sizes, as the B+tree code compares them with the page size in bytes.
    /// </summary>
    enum PageSize
    {
        _4K = 4 * 1024,
        _8K = 8 * 1024,
        _16K = 16 * 1024,
        _32K = 32 * 1024
    }

    /// <summary>
    /// Flags in the top three bits of a page tag or record's first word (after the shift by 13).
    /// </summary>
    [Flags]
    enum EXTENT_TYPE_FLAGS
    {
        VERSION = 1,
        DELETED = 2,
        COMMON = 4
    }

    /// <summary>
    /// Column type numbers in the catalog (MSysObjects) column records.
    /// </summary>
    static class EdbConstant
    {
        internal const int EDB_JET_COLTYPE_NIL = 0;
        internal const int EDB_JET_COLTYPE_BIT = 1;
        internal const int EDB_JET_COLTYPE_UBYTE = 2;
        internal const int EDB_JET_COLTYPE_SHORT = 3;
        internal const int EDB_JET_COLTYPE_LONG = 4;
        internal const int EDB_JET_COLTYPE_CURRENCY = 5;
        internal const int EDB_JET_COLTYPE_IEEE_SINGLE = 6;
        internal const int EDB_JET_COLTYPE_IEEE_DOUBLE = 7;
        internal const int EDB_JET_COLTYPE_DATE_TIME = 8;
        internal const int EDB_JET_COLTYPE_BYTES = 9;
        internal const int EDB_JET_COLTYPE_TEXT = 10;
        internal const int EDB_JET_COLTYPE_LONGBINARY = 11;
        internal const int EDB_JET_COLTYPE_LONGTEXT = 12;
        internal const int EDB_JET_COLTYPE_SLV = 13;
        internal const int EDB_JET_COLTYPE_UNSIGNED_LONG = 14;
        internal const int EDB_JET_COLTYPE_LONG_LONG = 15;
        internal const int EDB_JET_COLTYPE_GUID = 16;
        internal const int EDB_JET_COLTYPE_UNSIGNED_SHORT = 17;
    }
}
