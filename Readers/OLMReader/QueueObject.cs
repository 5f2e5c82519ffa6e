/*
 * Pairs an open archive file stream with one of its entries, so both can be queued as one item.
 */
using System.IO;

namespace TORTEZA.OLMReader
{
    class QueueObject
    {
        internal FileStream f_objZipFile;
        internal ZipFileEntry f_objZipFileEntry;
        internal QueueObject(FileStream p_zipFile, ZipFileEntry p_zipFileEntry)
        {
            f_objZipFile = p_zipFile;
            f_objZipFileEntry = p_zipFileEntry;
        }
    }
}
