namespace EdbEngine
{
    /// <summary>
    /// These are the format version numbers read from the database header, with 12 = 0xC and 20 =
    /// 0x14.
    /// </summary>
    static class FormatVersion
    {
        internal const int EXCHANGE2003 = 11;
        internal const int EXCHANGE2007 = 12;//0xc
        internal const int EXCHANGE2010 = 17;
        internal const int EXCHANGE2013 = 20;//14h
        internal const int Ex15 = EXCHANGE2013;
    }

    /// <summary>
    /// EXCHANGE2010_32K and EXCHANGE2013 share the value 32768. The INTPAGESIZE constants are the
    /// page sizes in bytes that the table and tree code compare with.
    /// </summary>
    static class PageSize
	{
        internal const int EXCHANGE2003 = 4 * 1024;
        internal const int EXCHANGE2007 = 8 * 1024;
        internal const int EXCHANGE2010_16K = 16 * 1024;
        internal const int EXCHANGE2010_32K = 32 * 1024;
        internal const int EXCHANGE2013 = 32 * 1024;
        internal const int INTPAGESIZE_4K = 4 * 1024;
        internal const int INTPAGESIZE_8K = 8 * 1024;
        internal const int INTPAGESIZE_16K = 16 * 1024;
        internal const int INTPAGESIZE_32K = 32 * 1024;
    }

    /// <summary>
    /// The page header grows from 40 to 80 bytes, so record data starts 80 bytes into each page for
    /// the later formats.
    /// </summary>
    enum PageHeadSize
    { 
        Exchange2003 = 40, 
        Exchange2007 = 40, 
        Exchange2010 = 80, 
        Exchange2013 = 80 
    }
}
