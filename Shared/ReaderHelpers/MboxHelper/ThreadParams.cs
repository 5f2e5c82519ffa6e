using System.Threading;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.MboxHelper
{
    /// <summary>
    /// What a worker thread is given: the part of the file it scans (start/end chunk, total size), its
    /// number, and the event it sets when done.
    /// </summary>
    public class ThreadParams
    {
        public ManualResetEvent m_doneEvent;
        public int m_iThreadContext;
        public long m_lStartChunk;
        public long m_lEndChunk;
        public long m_lTotalFileSize;
    }

    /// <summary>The mails a GetMailList thread is to raise.</summary>
    public class GetMailListParams
    {
        public MailID[] m_objMailIds;
        public ThreadParams m_objThreadParam;
    }

    /// <summary>The attachments a GetAttachmentsFromAttachmentIds thread is to raise.</summary>
    public class GetAttachmentsFromIdsParams
    {
        public AttachmentID[] m_objAttachmentIds;
        public ThreadParams m_objThreadParam;
    }

    /// <summary>The folder (and the filters) a GetFolderItems thread is to raise.</summary>
    public class GetFolderItemsParams
    {
        public FolderID m_objFolderId;
        public GetParams m_oGetParams;
        public ThreadParams m_objThreadParam;
    }
}
