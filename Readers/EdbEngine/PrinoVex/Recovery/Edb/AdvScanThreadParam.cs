using System.IO;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Threading;
using TORTEZA.SysReader2Helper;

namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// This class will hold all the parameters which are used by
    /// the thread while doing the Advance Scanning
    /// </summary>
    public class AdvScanThreadParam
    {

        /// <summary>
        /// Offsets bound the file range this thread scans; the end offset must not be below the
        /// start offset.
        /// </summary>
        public long m_lngStartOffset;
        public long m_lngEndOffset;
        /// <summary>
        /// Each thread may be handed its own stream, since threads sharing one FileStream would
        /// move each other's read position.
        /// </summary>
        public FileStream m_fileStream;
        /// <summary>
        /// The caller waits on this event, so the thread must set it on every exit path, including
        /// failure, or the wait never returns.
        /// </summary>
        public ManualResetEvent m_objDonEvent;


        /// <summary>
        /// Constructor. Initialise the members with
        /// the given values.
        /// </summary>
        public AdvScanThreadParam(long p_lngStartOffset, long p_lngEndOffset,
            FileStream p_FileStream, ManualResetEvent p_objDoneEvent)
        {
            m_lngStartOffset = p_lngStartOffset;
            m_lngEndOffset = p_lngEndOffset;
            m_fileStream = p_FileStream;
            m_objDonEvent = p_objDoneEvent;
        }

        /// <summary>
        /// StartOffset will provide the starting file offset for the
        /// thread which needs to be scanned.
        /// </summary>
        public long StartOffset
        {
            get
            {
                return m_lngStartOffset;
            }
        }

        /// <summary>
        /// EndOffset will provide the ending file offset for the
        /// thread which needs to be scanned.
        /// </summary>
        public long EndOffset
        {
            get
            {
                return m_lngEndOffset;
            }
        }

        /// <summary>
        /// DoneEvent will be set when the thread's task
        /// is completed.
        /// </summary>
        public ManualResetEvent DoneEvent
        {
            get
            {
                return m_objDonEvent;
            }
        }
    }

}
