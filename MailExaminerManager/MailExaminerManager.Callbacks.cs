/*
 * Bridges the reader, search and writer components to the manager's own listeners, and runs the
 * indexing consumer for one folder at a time. Reader callbacks forward journals, calendars,
 * mailboxes, folders and progress values to the matching delegates. Mails from readers mapped to a
 * full scan, or any mail when no mapping exists, are cloned into m_IndexingQueue, and
 * myIndexAutoResetEvent wakes DequeueMailForIndexing, which indexes them until the folder's
 * m_FolderHT flag turns false. Attachments with no listener go to the reader manager's attachment
 * queue, whose export worker is started once on the thread pool. The public methods send queries
 * and updates to the service client when it is connected, or else to the local storage manager,
 * and build attachment rows for a storage transaction.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using System.Configuration;
using System.IO;

using MailXaminerClient;
using TORTEZA.Reader;
using TORTEZA.SysMessagingItems;
using TORTEZA.MailExaminerCommon;
using MailXaminerCommonUtility;
using MailExaminerManager.Classes;

using Logger;
using PrinoVex.ISearch;
using TORTEZA.MessagingHelper;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;

namespace MailExaminerManager
{
    public partial class MailExaminerManager
    {
        #region--calback function--

        /// <summary>
        /// Passes a journal item found by the reader to m_JournalFound when a listener is attached;
        /// an exception from the listener is logged here and does not propagate back to the reader.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_objReaderManager_eGetJournal(object p_obj)
        {
            const string l_MethodName = "m_objReaderManager_eGetJournal";
            try
            {
                if (m_JournalFound != null)
                {
                    m_JournalFound(p_obj);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, l_MethodName, ex);
            }
        }

        /// <summary>
        /// Forwards calendar items to m_CalendarFound in the same way, logging and swallowing any
        /// exception from the listener.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_objReaderManager_eGetCalendar(object p_obj)
        {
            const string l_MethodName = "m_objReaderManager_eGetCalendar";
            try
            {
                if (m_CalendarFound != null)
                {
                    m_CalendarFound(p_obj);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, l_MethodName, ex);
            }
        }

        /// <summary>
        /// Reports that indexing has ended for one ID and file path by raising
        /// m_IndexingThreadRunning with false. There is no try block here, so an exception from the
        /// listener propagates to whoever raised the search manager's event.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_objSearchManager_eventIndexComplete(string f_ID, string f_FilePath)
        {
            if (m_IndexingThreadRunning != null)
            {
                m_IndexingThreadRunning(false, f_ID, f_FilePath);
            }
        }

        /// <summary>
        /// Tells m_ExportDriveFullInfo that the writer reported a full export drive, passing no
        /// data. ResumeDriveWaitOne further down forwards to the writer method of the same name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_objWriterManager_eDriveFullInfo()
        {
            const string l_MethodName = "m_objWriterManager_eDriveFullInfo()";
            try
            {
                if (m_ExportDriveFullInfo != null)
                {
                    m_ExportDriveFullInfo();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, l_MethodName, ex);
            }

        }

        /// <summary>
        /// Runs when the reader has finished one folder: it ends that folder's indexing loop,
        /// notifies listeners and checks whether the whole export is complete.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_objReaderManager_eFolderItemsCompleted(ClsFolderCompletion p_ClsFolderCompletion)
        {
            try
            {
                // Setting the folder's flag to false is what makes DequeueMailForIndexing leave
                // its wait loop and drain what is left in the queue. A folder that is not in the
                // table is left alone.
                string l_folderId = (p_ClsFolderCompletion.m_objFolderID).GetUniqueFolderID();
                if (m_FolderHT.Contains(l_folderId))
                {
                    m_FolderHT[l_folderId] = false;
                }

                // Wakes the indexing thread at once, so it sees the cleared flag without waiting
                // out its one-second timeout.
                myIndexAutoResetEvent.Set();

                if (m_FolderItemsCompleted != null)
                {
                    m_FolderItemsCompleted(p_ClsFolderCompletion);
                }

                // Each finished folder is counted. When the count equals the number of entries in
                // m_ObjDicExpMails and m_bExportCallOnce is false, the export totals are passed to
                // m_ExportComplete.
                m_intCurrentFolderCompleteCount++;

                // The inner try gives a failure while building or raising the export-complete
                // event its own log entry. Example: with three entries in m_ObjDicExpMails, the
                // event fires when the third folder completes; later completions push the count to
                // 4, 5 and so on, which no longer match.
                try
                {
                    if (m_ObjDicExpMails != null && m_ObjDicExpMails.Count == m_intCurrentFolderCompleteCount && m_bExportCallOnce == false)
                    {
                        // Copies the export type and destination from m_objExpArgs, and the
                        // current success, failure and total counters, into one object for the
                        // listener.
                        WriterExportInfo objExportInfo = new WriterExportInfo();

                        objExportInfo.ExportType = m_objExpArgs.ExportType;
                        objExportInfo.DestinationFolderPath = m_objExpArgs.Destination;
                        objExportInfo.FailedExpCnt = m_uintFailedExpCnt;
                        objExportInfo.SuccessExpCnt = m_uintSuccessExpCnt;
                        objExportInfo.TotalExportCnt = m_uintExpItemCnt;

                        m_ExportComplete(objExportInfo);

                        objExportInfo = null; 
                    }
                }
                catch (Exception exp)
                {
                    m_objLogFile.LogError(CLASS_NAME, "m_objReaderManager_eFolderItemsCompleted[ExportComplete Event] ::", exp);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objReaderManager_eFolderItemsCompleted", ex);
            }
        }

        /// <summary>
        /// Forwards reader progress to m_UpdatePercentage. When the reported value equals
        /// m_NumOfCharsToStoreForStartsWithAndEndsWith, the indexing thread is also woken.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_objReaderManager_eGetPercentage(int p_iPercentatge)
        {
            try
            {
                if (m_UpdatePercentage != null)
                {
                    m_UpdatePercentage(p_iPercentatge);
                }
                if (p_iPercentatge == m_NumOfCharsToStoreForStartsWithAndEndsWith)
                    myIndexAutoResetEvent.Set();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objReaderManager_eGetPercentage", ex);
            }
        }

        /// <summary>
        /// Forwards a mailbox found by the reader to m_MailboxFound, logging any exception from the
        /// listener.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_objReaderManager_eGetMailbox(object p_obj)
        {
            const string l_MethodName = "m_objReaderManager_eGetMailbox";
            try
            {
                if (m_MailboxFound != null)
                {
                    m_MailboxFound(p_obj);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, l_MethodName, ex);
            }

        }

        /// <summary>
        /// Handles each mail the reader produces. It queues a copy for indexing when the mail's
        /// reader is due a full scan, holds the reader back while the queue is full, and then hands
        /// the original mail to m_MailFound.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_objReaderManager_eGetMail(object p_obj)
        {
            Mail l_objNewMailToEnque = null;
            try
            {
                // Nothing is queued or raised when m_MailFound has no listener or the item is
                // null, so indexing only happens while a mail listener is attached.
                if (m_MailFound != null && p_obj != null)
                {
                    Mail l_objMail_enque = new Mail();
                    l_objNewMailToEnque = (Mail)p_obj;

                    // The reader ID is taken from the mail ID's folder and mailbox chain, and it
                    // selects this mail's scan type.
                    string l_strReaderId = l_objNewMailToEnque.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strReaderID;

                    // A mail is queued when the scan mapping is empty, or when its reader is
                    // mapped to ScanType.Full. A reader that is absent from a non-empty mapping,
                    // or mapped to another type, is not indexed, but its mail still reaches
                    // m_MailFound.
                    if ((m_ReaderScanMapping.Count == 0) ||
                        (m_ReaderScanMapping.ContainsKey(l_strReaderId) && m_ReaderScanMapping[l_strReaderId].ToString() == ScanType.Full.ToString())
                        )
                    {
                        // The queue receives the clone, while listeners receive the original.
                        l_objMail_enque.Clone(l_objNewMailToEnque);

                        // With no attachment filter, each attachment's AsArray is set to null in
                        // both the clone's list and the original's list, so neither the queued
                        // item nor the mail passed to m_MailFound keeps it.
                        if (!m_IsAttachmentFilter)
                        {
                            if (l_objMail_enque.Attachments != null && l_objMail_enque.Attachments.Count > 0)
                            {
                                for (int i = 0; i < l_objMail_enque.Attachments.Count; i++)
                                {
                                    ((Attachment)l_objMail_enque.Attachments[i]).AsArray = null;
                                }
                            }

                            if (l_objNewMailToEnque.Attachments != null && l_objNewMailToEnque.Attachments.Count > 0)
                            {
                                for (int i = 0; i < l_objNewMailToEnque.Attachments.Count; i++)
                                {
                                    ((Attachment)l_objNewMailToEnque.Attachments[i]).AsArray = null;
                                }
                            }
                        }

                        // The item is queued first and the event is set afterwards, so that when
                        // DequeueMailForIndexing wakes from its one-second wait the item is
                        // already there to take.
                        m_IndexingQueue.Enqueue(l_objMail_enque);
                        myIndexAutoResetEvent.Set();
                        // Backpressure: the reader thread blocks here while the queue holds
                        // MessageClass.EnqueCount items or more, checking again at least once a
                        // second on ResetEvent_EnqueueMail. Example: with a limit of 100 and 100
                        // items queued, the reader stalls until the consumer brings the count down
                        // to 99.
                        while (m_IndexingQueue.Count >= MessageClass.EnqueCount)
                        {
                            m_objLogFile.LogInformation("Enque count Count >= MessageClass.EnqueCount");
                            try
                            {
                                ResetEvent_EnqueueMail.WaitOne(1000);
                            }
                            catch (Exception e)
                            {
                                m_objLogFile.LogError(CLASS_NAME, "m_objReaderManager_eGetMail [While Loop for enqueue waitone] :", e);
                            }
                        }
                        m_objLogFile.LogInformation("Out of wait in Enqueue");
                    }
                    // The original mail is passed on whether or not it was queued; when no
                    // attachment filter is set, its attachment arrays have already been cleared.
                    if (m_MailFound != null)
                    {
                        m_MailFound(l_objNewMailToEnque);
                    }

                    l_objMail_enque = null;
                    p_obj = null;
                    l_objNewMailToEnque = null;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objReaderManager_eGetMail", ex);
            }
        }

        /// <summary>
        /// Forwards the search manager's resume-indexing notice to m_ExaminerResumeIndex, with no
        /// try block around the listener.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_objSearchManager_eventResumeIndex()
        {
            if (m_ExaminerResumeIndex != null)
            {
                m_ExaminerResumeIndex();
            }

        }

        /// <summary>
        /// Forwards the pause-indexing notice to m_ExaminerPauseIndex, again without catching an
        /// exception from the listener.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_objSearchManager_eventPauseIndex()
        {
            if (m_ExaminerPauseIndex != null)
            {
                m_ExaminerPauseIndex();
            }
        }

        /// <summary>
        /// Forwards a found folder to m_FolderFound; with no try block here, an exception from the
        /// listener goes back to the reader manager.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_objReaderManager_eGetFolder(object p_obj)
        {
            if (m_FolderFound != null)
            {
                m_FolderFound(p_obj);
            }
        }

        /// <summary>
        /// Sends an attachment either to m_AttachmentFound or into the reader manager's export
        /// queue, never to both.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_objReaderManager_eGetAttachment(object p_obj)
        {
            try
            {
                // When m_AttachmentFound is set, the attachment goes to the listener and nothing is queued for export.
                if (m_AttachmentFound != null)
                {
                    m_AttachmentFound(p_obj);
                    p_obj = null;
                }
                else
                {
                    // Once export has been stopped, attachments with no listener are dropped
                    // instead of queued.
                    if (m_blStopExport) return;
                    // The attachment is queued, the export worker is signalled, and then the
                    // attachment is counted in the reader manager's total.
                    m_objReaderManager.m_objAttachmentsQueue.Enqueue((Attachment)p_obj);
                    m_objReaderManager.m_objAttachResetEvent.Set();
                    m_objReaderManager.m_uintTotalAttachmentCnt += 1;

                    // The first queued attachment starts the export worker. The stop flag is
                    // checked again, so a stop that arrived in the meantime keeps the worker from
                    // starting.
                    if (!m_blAttachmentExportStarted)
                    {
                        if (m_blStopExport) return;
                        m_objReaderManager_eStartAttachmentExport();
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objReaderManager_eGetAttachment", ex);
            }
        }

        /// <summary>
        /// Starts ExportAttachmentsDequeue once on a thread pool thread. The started flag is set
        /// before the work item is queued, so later calls from eGetAttachment do not queue a second
        /// worker. If queuing throws, the flag stays true and the failure is only logged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_objReaderManager_eStartAttachmentExport()
        {
            if (!m_blAttachmentExportStarted)
            {
                if (m_blStopExport) return;
                m_blAttachmentExportStarted = true;
                try
                {
                    ThreadPool.QueueUserWorkItem(new WaitCallback(ExportAttachmentsDequeue));
                    if (m_blStopExport) return;
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, "m_objReaderManager_eStartAttachmentExport", ex);
                }
            }
        }

        #endregion--calback function--

        /// <summary>
        /// Passes a contact request straight to the reader manager; exceptions are not caught here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ContactItem GetContact(string FilePath, GetParams objGetParams, ContactID contactID)
        {
            return m_objReaderManager.GetContact(FilePath, objGetParams, contactID);
        }

        /// <summary>
        /// Passes a journal request straight to the reader manager; exceptions are not caught here
        /// either.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public JournalItem GetJournal(string FilePath, GetParams objGetParams, JournalID journalID)
        {
            return m_objReaderManager.GetJournal(FilePath, objGetParams, journalID);
        }

        /// <summary>
        /// Gives the shared indexing-fields XML path to the search manager or to the keyword search
        /// manager, chosen by the instance type. setCriteria runs only while that manager's
        /// m_FilterCriteriaMainDictionary is null, so the criteria are built once and later calls
        /// only update the path. Other instance types, or a null manager, do nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetXmlFilePath(SearchInstanceType p_SearchInstanceType)
        {
            const string l_MethodName = "SetXmlFilePath";
            try
            {
                if (p_SearchInstanceType == SearchInstanceType.Search)
                {
                    if (m_objSearchManager != null)
                    {
                        m_objSearchManager.m_IndexingFieldsXmlFilePath = m_IndexingFieldsXmlFilePath;
                        if (m_objSearchManager.m_FilterCriteriaMainDictionary == null)
                        {
                            m_objSearchManager.setCriteria();
                        }
                    }
                }
                else if (p_SearchInstanceType == SearchInstanceType.Keyword)
                {
                    if (m_objKeywordSearchManager != null)
                    {
                        m_objKeywordSearchManager.m_IndexingFieldsXmlFilePath = m_IndexingFieldsXmlFilePath;
                        if (m_objKeywordSearchManager.m_FilterCriteriaMainDictionary == null)
                        {
                            m_objKeywordSearchManager.setCriteria();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, l_MethodName, ex);
            }
        }

        /// <summary>
        /// Forwards to the writer manager's ResumeDriveWaitOne, logging any exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ResumeDriveWaitOne()
        {
            const string l_MethodName = "ResumeDriveWaitOne()";
            try
            {
                m_objWriterManager.ResumeDriveWaitOne();

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, l_MethodName, ex);
            }
        }

        #region Dequeue Mail Item png for Indexing
        /// <summary>
        /// Consumer thread for one folder, started with a FolderClickDequeueThread. It creates the
        /// folder's index, takes mails from m_IndexingQueue while the folder's m_FolderHT flag is
        /// true, then indexes whatever is left and closes the index.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void DequeueMailForIndexing(Object f_DequeueThObj)
        {
            const string l_methodName = "DequeueMailForIndexing";
            string l_folderuniqueId = string.Empty;
            string l_str_Indexpath = string.Empty;
            string l_emailIndexPath = string.Empty;
            // A media directory takes at most this many files before a new numbered directory is
            // used; MediaFileCount in the app settings overrides the value.
            int l_mediaFileCnt = 2500;
            bool looping = false;
            object l_objItem = null;
            FolderID l_folder_id;
            SearchManager l_objSearchManager = null;
            WorkerCounter l_objIndexWorkerCounter = null;
            FolderClickDequeueThread objFolder_Dequeue = null;

            try
            {
                // If the setting exists but is not a number, int.TryParse writes 0 into the count,
                // so the 2500 default no longer applies and any directory holding at least one
                // file counts as full.
                if (System.Configuration.ConfigurationManager.AppSettings["MediaFileCount"] != null)
                    int.TryParse(Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["MediaFileCount"]), out l_mediaFileCnt);

                // The argument must be a FolderClickDequeueThread; its folder ID names the index
                // directory and is the key for m_FolderHT.
                objFolder_Dequeue = (FolderClickDequeueThread)f_DequeueThObj;
                l_folder_id = FolderID.GetFolderObject(objFolder_Dequeue.m_FolderID);

                // A folder ID that FolderID.GetFolderObject cannot resolve gets its index directly
                // under m_IndexFolderPath, as root\FolderId, with its media in
                // root\FolderId\Media\1.
                if (l_folder_id == null)
                {
                    l_str_Indexpath = Path.Combine(m_IndexFolderPath, objFolder_Dequeue.m_FolderID);
                    l_emailIndexPath = Path.Combine(l_str_Indexpath, "Media");
                    l_emailIndexPath = Path.Combine(l_emailIndexPath, "1");
                    if (!Directory.Exists(l_emailIndexPath))
                    {
                        Directory.CreateDirectory(l_emailIndexPath);
                    }
                }
                else
                {
                    // For a known folder, the index path is grouped by reader ID, as
                    // root\ReaderId\FolderId, its media files in Media\1 beneath it.
                    string ReaderId = l_folder_id.m_objMailboxId.m_strReaderID;
                    l_str_Indexpath = m_IndexFolderPath + @"\" + ReaderId + @"\" + objFolder_Dequeue.m_FolderID;
                    l_emailIndexPath = Path.Combine(Path.Combine(l_str_Indexpath, "Media"), "1");
                    // Directory.CreateDirectory does nothing when the directory already exists, so
                    // this branch needs no existence check.
                    Directory.CreateDirectory(l_emailIndexPath);
                }
                // The completion flag is found only if this raw folder ID string equals the
                // GetUniqueFolderID value that eFolderItemsCompleted uses as its key.
                l_folderuniqueId = objFolder_Dequeue.m_FolderID;

                // The shared search manager is held in a local variable, so the finally block
                // closes the index only if setup got this far and m_objSearchManager was not null.
                l_objSearchManager = m_objSearchManager;
                l_objSearchManager.CreateInstance(m_IndexDllPath, l_str_Indexpath);
                // CreateIndex returns the worker counter that every DequeueItem call and the final
                // CloseIndex share.
                l_objSearchManager.CreateIndex(l_str_Indexpath, objFolder_Dequeue.m_FolderID, objFolder_Dequeue.m_FilePath, out l_objIndexWorkerCounter);

                // A folder that is missing from m_FolderHT leaves looping false, so the method
                // skips the wait loop and goes straight to the final drain.
                if (m_FolderHT.Contains(l_folderuniqueId))
                {
                    looping = (bool)m_FolderHT[l_folderuniqueId];
                }
                // Outer loop: drain the queue, then, while the folder is still being read, wait up
                // to one second for a new mail or a completion signal, and repeat.
                while (looping)
                {
                    try
                    {
                        if (m_FolderHT.Contains(l_folderuniqueId))
                        {
                            looping = (bool)m_FolderHT[l_folderuniqueId];
                        }
                        do
                        {
                            try
                            {
                                if (m_IndexingQueue.Count > 0)
                                {
                                    // When the current media directory holds more than
                                    // l_mediaFileCnt files, the next unused numbered sibling is
                                    // chosen. Example: Media\1 holds 2501 files and only Media\1
                                    // exists; the loop tries Media\1, which exists, then Media\2,
                                    // which is missing, so Media\2 is created. Only files directly
                                    // in the current directory are counted.
                                    if (Directory.GetFiles(l_emailIndexPath).Length > l_mediaFileCnt)
                                    {
                                        int l_iLoopCount = 1;
                                        while (Directory.Exists(l_emailIndexPath))
                                        {
                                            l_emailIndexPath = Path.Combine(Path.GetDirectoryName(l_emailIndexPath), Convert.ToString(l_iLoopCount++));
                                        }

                                        if (!Directory.Exists(l_emailIndexPath))
                                        {
                                            Directory.CreateDirectory(l_emailIndexPath);
                                        }
                                    }

                                    l_objItem = m_IndexingQueue.Dequeue();

                                    if (l_objItem != null)
                                    {
                                        // DequeueItem indexes one item using the folder's worker
                                        // counter and the current media directory.
                                        DequeueItem(l_objItem, l_objIndexWorkerCounter, objFolder_Dequeue.m_FolderID, l_emailIndexPath);
                                    }

                                    int EnqueueCount = m_IndexingQueue.Count;
                                    int DequeuCount = MessageClass.DequeueCount;
                                    l_objItem = null;
                                }
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(CLASS_NAME, l_methodName, ex);
                            }

                            // The flag is read again after each item, so a completion seen partway
                            // through ends this inner loop, and the remaining items are left for
                            // the final drain.
                            if (m_FolderHT.Contains(l_folderuniqueId))
                            {
                                looping = (bool)m_FolderHT[l_folderuniqueId];
                            }

                        } while (m_IndexingQueue.Count > 0 && looping != false);
                        if (!looping)
                            break;

                        m_objLogFile.LogInformation("Before wait one in Dequeue Mail");
                        // Waits up to one second; eGetMail and eFolderItemsCompleted set this
                        // event to cut the wait short. Reset then clears any signal set after the
                        // wait returned, so the next wait starts unsignalled, and the queue count
                        // is checked again at the top of the loop either way.
                        myIndexAutoResetEvent.WaitOne(1000);
                        myIndexAutoResetEvent.Reset();
                        m_objLogFile.LogInformation("After wait one in Dequeue Mail");
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, l_methodName, ex);
                    }
                }

                // Final drain: after the folder is complete, every item still in m_IndexingQueue
                // is indexed into this folder's index, with the same rollover of media
                // directories.
                int percentage = 0;
                int cmplitedpercentageNew = 0;
                int count = 0;
                int enqueCount = m_IndexingQueue.Count;
                if (m_IndexingQueue != null)
                {
                    if (m_IndexingQueue.Count > 0)
                    {
                        while (m_IndexingQueue.Count > 0)
                        {

                            // The same media-directory rollover as in the wait loop, checked
                            // before each item.
                            if (Directory.GetFiles(l_emailIndexPath).Length > l_mediaFileCnt)
                            {
                                int l_iLoopCount = 1;
                                while (Directory.Exists(l_emailIndexPath))
                                {
                                    l_emailIndexPath = Path.Combine(Path.GetDirectoryName(l_emailIndexPath), Convert.ToString(l_iLoopCount++));
                                }

                                if (!Directory.Exists(l_emailIndexPath))
                                {
                                    Directory.CreateDirectory(l_emailIndexPath);
                                }
                            }

                            l_objItem = m_IndexingQueue.Dequeue();

                            count = count + 1;
                            percentage = (count * 15) / (enqueCount);
                            cmplitedpercentageNew = cmplitedpercentageNew + percentage;
                            DequeueItem(l_objItem, l_objIndexWorkerCounter, objFolder_Dequeue.m_FolderID, l_emailIndexPath);

                            l_objItem = null;
                        }


                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, l_methodName, ex);
            }
            finally
            {
                // Closing the index in the finally block runs whether the loops finished or an
                // exception ended them, as long as the search manager had been assigned.
                if (l_objSearchManager != null)
                {
                    l_objSearchManager.CloseIndex(l_objIndexWorkerCounter, objFolder_Dequeue.m_FolderID, objFolder_Dequeue.m_FilePath);
                }
                l_objIndexWorkerCounter = null;
            }
        }
        #endregion
        #region --Gets attachment from ATTACHMENTNAME Table--
        /// <summary>
        /// Reads attachment rows through the service client when it is connected, or from the local
        /// storage manager otherwise. Returns null when either call throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DataTable GetAttachmentsFromDB(string CaseId, string[] Fields, List<string> p_OpenFileMD5, Filter[] p_objFilter)
        {
            const string l_methodName = "GetAttachmentsFromDB";
            DataTable dt = null;
            try
            {
                if (m_Client != null && m_Client.IsConnectedToService())
                {
                    dt = m_Client.GetAttachmentsFromDB(CaseId, Fields, p_OpenFileMD5, p_objFilter);
                }
                else
                {
                    dt = m_objStorageManager.GetAllAttachmentFromDB(CaseId, Fields, p_OpenFileMD5, p_objFilter);
                }


            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, l_methodName, e);

            }
            return dt;
        }
        #endregion --Gets attachment from ATTACHMENTNAME Table--

        #region --Gets attachment from ATTACHMENTNAME Table--
        /// <summary>
        /// Reads mail rows for the given table type, choosing the connected client first in the
        /// same way, and returns null on an error.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DataTable GetAllFileMailFromDB(string CaseId, string[] Fields, List<string> p_OpenFileMD5
            , TableType p_objTBType, Filter[] p_Filters)
        {
            const string l_methodName = "GetAllFileMailFromDB";
            DataTable dt = null;
            try
            {
                if (m_Client != null && m_Client.IsConnectedToService())
                {
                    dt = m_Client.GetAllFileMailFromDB(CaseId, Fields, p_OpenFileMD5, p_objTBType, p_Filters);
                }
                else
                {
                    dt = m_objStorageManager.GetMailsOfAllFileFromDB(CaseId, Fields, p_OpenFileMD5, p_objTBType, p_Filters);
                }

            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, l_methodName, e);
            }
            return dt;
        }
        #endregion --Gets attachment from ATTACHMENTNAME Table--

        #region --update records from ATTACHMENT/STATUSANDCOMMENT Table--
        /// <summary>
        /// Updates attachment rows through the local storage manager only; the service client is
        /// not consulted. Returns false when the call throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool UpdateAllAttachmentFromDB(string p_CaseID, string[] Fields, string[] Data, List<string> p_OpenFileMD5)
        {
            const string l_methodName = "UpdateAllAttachmentFromDB";
            bool Upd_status = false;
            try
            {
                Upd_status = m_objStorageManager.UpdateAllAttachmentFromDB(p_CaseID, Fields, Data, p_OpenFileMD5);
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, l_methodName, e);
            }
            return Upd_status;
        }
        #endregion --update records from ATTACHMENT/STATUSANDCOMMENT Table--

        #region --update records with INClause--
        /// <summary>
        /// Updates the rows whose p_ColumnName value is in the filter list. Reader_Info updates
        /// always go to the local storage manager, even when a client is connected; other tables
        /// use the client when it is connected. Returns false on an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool UpdateAllRecordsINClause(string p_CaseID, TableType p_objTBType, string[] Fields, string[] Data, List<string> p_OpenFileMD5, List<string> p_FilterValues, string p_ColumnName)
        {
            const string l_methodName = "UpdateAllRecordsINClause";
            bool Upd_status = false;
            try
            {
                if (p_objTBType != TableType.Reader_Info && m_Client != null && m_Client.IsConnectedToService())
                {
                    Upd_status = m_Client.UpdateAllRecordsINClause(p_CaseID, p_objTBType, Fields, Data, p_OpenFileMD5, p_FilterValues, p_ColumnName);
                }
                else
                {
                    Upd_status = m_objStorageManager.UpdateAllRecordsINClause(p_CaseID, p_objTBType, Fields, Data, p_OpenFileMD5, p_FilterValues, p_ColumnName);
                }
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, l_methodName, e);
            }

            return Upd_status;
        }
        #endregion --update records with INClause--

        #region --Save attachment and his Details--
        /// <summary>
        /// Builds one attachment row and adds it to the storage manager for the Attachment_Info
        /// table; SaveAllAttachValues calls SaveAllTransaction with the same reader MD5, case and
        /// table type. The return value is 0 on every path, including a null attachment and a
        /// logged exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int SaveAttachToDB(string p_ReaderMD5, Attachment p_objAttach, string CaseID, string SrcFilePath, string p_Subject, string CompItemId)
        {
            int l_ret = 0;
            const string l_methodName = "SaveAttachToDB";
            string l_strExtension = string.Empty;

            AttachmentValue l_AttValue = null;
            try
            {
                if (p_objAttach == null) return l_ret;
                l_AttValue = new AttachmentValue();
                l_AttValue.Select_All = MessageClass.GetEnumDescription(SQLite_Bool_Status.Is_False);
                l_AttValue.AttachmentName = p_objAttach.FileName;
                l_AttValue.Subject = p_Subject;
                // CreationTime is stored as yyyy-MM-dd followed by a 24-hour time, so 2:05 PM
                // becomes 14:05:00.
                l_AttValue.Date_Time = p_objAttach.CreationTime.ToString("yyyy-MM-dd HH:mm:ss");
                l_AttValue.SourceFilePath = SrcFilePath;
                l_AttValue.ReaderMD5 = p_ReaderMD5;
                l_AttValue.Size = Convert.ToString(p_objAttach.FileSize);
                l_AttValue.Review_Status = "";
                l_AttValue.Comments = "";
                l_AttValue.Importance = "";
                l_AttValue.CompMailId = CompItemId;
                l_AttValue.CompAttachId = p_objAttach.Attachment_ID.GetUniqueID();
                // The extension is stored in lowercase and is left unset when it is empty.
                if (!string.IsNullOrEmpty(p_objAttach.Extension))
                {
                    l_AttValue.Extension = p_objAttach.Extension.ToLower();
                }
                l_AttValue.ReaderID = p_objAttach.Attachment_ID.m_objItemID.m_objFolderID.m_objMailboxId.m_strReaderID;
                if (p_objAttach.IsEmbeded)
                {
                    l_AttValue.EmbeddedAttach = MessageClass.GetEnumDescription(SQLite_Bool_Status.Is_True);
                }
                else
                {
                    l_AttValue.EmbeddedAttach = MessageClass.GetEnumDescription(SQLite_Bool_Status.Is_False);
                }

                // The category comes from m_objDicExt_Category, looked up by the lowercased
                // extension, so PDF and pdf find the same entry. An empty or unlisted extension
                // gives Other.
                if (string.IsNullOrEmpty(p_objAttach.Extension) || !m_objDicExt_Category.ContainsKey(p_objAttach.Extension.ToLower()))
                {
                    l_AttValue.Category = "Other";
                }
                else
                {
                    l_AttValue.Category = m_objDicExt_Category[p_objAttach.Extension.ToLower()].Name;
                }


                l_AttValue.CaseID = CaseID.ToString();
                m_objStorageManager.AddToTransaction(p_ReaderMD5, CaseID, l_AttValue,
                    TableType.Attachment_Info);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, l_methodName, ex);
                m_objLogFile.LogError(CLASS_NAME, l_methodName, ex.StackTrace);
            }
            finally
            {
                l_AttValue = null;
            }

            return l_ret;
        }
        #endregion --Save attachment and his Details--

        /// <summary>
        /// Saves the Attachment_Info rows that SaveAttachToDB added for this reader MD5 and case,
        /// through SaveAllTransaction. Returns false if that call throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool SaveAllAttachValues(string p_ReaderMD5, string p_iCaseId)
        {
            string l_methodName = "SaveAllAttachValues";
            bool blnStatus = false;
            try
            {
                blnStatus = m_objStorageManager.SaveAllTransaction(p_ReaderMD5, p_iCaseId, TableType.Attachment_Info);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, l_methodName, ex);
            }
            finally
            {
                l_methodName = null;
            }

            return blnStatus;
        }

        /// <summary>
        /// Returns the MD5 value that MailManipulator computes for the mail, but only when
        /// MessageClass.CalculateMd5Value is on; otherwise, or on an exception, the result is an
        /// empty string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetMD5Value(Mail p_objMailItem)
        {
            const string l_methodName = "GetMD5Value";
            string l_md5Value = string.Empty;
            MailManipulator m_objMailManipulator = null;

            try
            {
                if (MessageClass.CalculateMd5Value)
                {
                    m_objMailManipulator = new MailManipulator();
                    l_md5Value = m_objMailManipulator.GetMD5Value(p_objMailItem);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, l_methodName, ex);
            }
            return l_md5Value;
        }
    }
}
