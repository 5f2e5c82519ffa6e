/*
 * Holds the arguments handed to DBX reader worker threads and tears them down afterwards.
 * dbxThreadParams carries a ManualResetEvent and a folder id. The scan holder extends it, and the
 * mail-list, attachment and folder-items holders wrap one. Each clear() cascades into the shared
 * clear(), which signals the event so a waiting caller is released. Every clear method swallows
 * exceptions, so calling one twice or on a half-filled object does not throw.
 */
using System;

namespace TORTEZA.DBXReader
{
    public class dbxThreadParams
    {
        // wait handler
        public System.Threading.ManualResetEvent m_doneEvent;
        public TORTEZA.SysMessagingItems.FolderID folderId;

        /// <summary>
        /// Set must run before the handle is dropped, or threads waiting on it would never wake. If
        /// m_doneEvent is already null, Set throws and the empty catch absorbs it, but folderId has
        /// been cleared by then.
        /// </summary>
        public virtual void clear()
        {
            try
            {
                folderId = null;
                m_doneEvent.Set();
                m_doneEvent = null;
            }
            catch (Exception)
            {
               
            }
        }
    }

    public class dbxScanThreadParams: dbxThreadParams
    {
        public int m_iThreadContext;
        public string m_strSrcFilePath;
        public long m_lTotalFileSize;
        public long m_currentFileSize;

        public dbxScanThreadParams()
            : base()
        {
            // -1 marks the context and both sizes as not yet known, since zero is a valid size.
            m_iThreadContext = -1;
            m_lTotalFileSize = -1;
            m_currentFileSize = -1;
        }

        public override void clear()
        {
            try
            {
                base.clear();
                m_strSrcFilePath = null;
            }
            catch (Exception)
            {
               
            }
        }
    }

    public class dbxMailListParams
    {
        public dbxThreadParams m_objThreadParam;
        public SysMessagingItems.MailID[] m_objMailIds;

        public void clear()
        {
            try
            {
                // Clearing the wrapped parameters also signals their done event, so a caller
                // blocked on it resumes when this wrapper is cleared.
                if (m_objThreadParam != null)
                {
                    m_objThreadParam.clear();
                }
                m_objThreadParam = null;
                m_objMailIds = null;
            }
            catch (Exception)
            {
               
            }
        }
    }

    public class dbxAttachmentsFromIdsParams
    {
        public dbxThreadParams m_objThreadParam;
        public SysMessagingItems.AttachmentID[] m_objAttachmentIds;

        public void clear()
        {
            try
            {
                if (m_objThreadParam != null)
                {
                    m_objThreadParam.clear();
                }
                m_objThreadParam = null;
                m_objAttachmentIds = null;
            }
            catch (Exception)
            {
               
            }
        }
    }

    public class dbxFolderItemsParams
    {
        public dbxThreadParams m_objThreadParam;
        public SysMessagingItems.FolderID m_objFolderId;
        public MailExaminerCommon.GetParams m_oGetParams;

        public void clear()
        {
            try
            {
                if (m_objThreadParam != null)
                {
                    m_objThreadParam.clear();
                }
                m_objThreadParam = null;
                m_objFolderId = null;
                m_oGetParams = null;
            }
            catch (Exception)
            {
               
            }
        }
    }
}
