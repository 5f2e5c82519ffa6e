/*
 * Gathers a start and end position, a buffer size, a file stream, a binary reader and two
 * manual-reset events into one value.
 */
using System.IO;

namespace PrinoVex.Recovery.Email
{
    struct threadParam
    {
        internal long startPos;
        internal long endPos;
        internal int iBufferSize;
        /// <summary>
        /// The stream, reader and events are reference types, so every copy of this struct shares
        /// the same underlying objects.
        /// </summary>
        internal FileStream fstream;
        internal BinaryReader BinRead;
        internal System.Threading.ManualResetEvent doneEvent;
        internal System.Threading.ManualResetEvent progressEvent;

    }
}
