namespace TORTEZA.NSFReader
{
    /// <summary>
    /// Body formats stored in Mail.BodyFormat, numbered as Outlook numbers them.
    /// </summary>
    internal static class BodyFormatTypes
    {
        internal const int OlFormatPlain = 1;
        internal const int OlFormatHTML = 2;
    }
}
