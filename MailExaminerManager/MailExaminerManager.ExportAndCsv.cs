/*
 * Runs mail and attachment exports for a case and reports their progress. Mails and attachments
 * are fetched by ID and handed to the writer manager, or a mail's header values are turned into a
 * CSV row. A background consumer drains the reader manager's attachment queue until the producer
 * marks completion. Lookup helpers turn reader GUIDs or MD5s into source paths through
 * reader-mapping rows, and an optional step zips the destination folder. Shared state ties the
 * steps together: the stop flag, m_objExpArgs, the reader manager's counters, the one-row
 * m_dtExportHeader table and CSVFilePath. The header columns must exist before rows are filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Threading;
using System.Configuration;
using System.IO;

using Logger;
using MailXaminerClient;
using CommonUtils = MailXaminerCommonUtility;
using MailExaminerManager.Classes;
using Data = System.Data;
using Conf = System.Configuration;
using SysMesWorks = TORTEZA.SysMessagingItems;
using SysWriter = TORTEZA.MailExaminerCommon;

namespace MailExaminerManager
{
    public partial class MailExaminerManager
    {
        #region Export_AttachMethods_DB

        /// <summary>
        /// Exports attachments one by one, in the given order. Each ID string is parsed, and the
        /// reader GUID inside it is turned into a reader MD5 before the attachment is fetched.
        /// Because the try wraps the whole loop, an exception on one ID ends the rest of the batch.
        /// A null ID array ends it the same way, with only a log entry.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void GetAttachment_DB(string[] p_AttachmentId, string p_CaseId)
        {
            string v_strReaderMd5 = string.Empty;
            object objAttach = null;

            try
            {
                // With no storage manager the whole batch is skipped and only a log entry is
                // written.
                if (m_objStorageManager == null)
                {
                    m_objLogFile.LogError(CLASS_NAME, "GetAttachment_DB", "StorageManager Object is null");
                    return;
                }
                for (int v_ind = 0; v_ind < p_AttachmentId.Length; v_ind++)
                {
                    // The demo cap is checked before each item. With 30 mails and 20 attachments
                    // already counted, the sum reaches 50 and the loop ends before fetching
                    // another. ExportAttachmentsDequeue_DB also raises the mail count, so exported
                    // attachments count toward this cap.
                    if ((Classes.MessageClass.IsDemoVersion) && (m_objReaderManager.m_uintTotalMailCnt + m_objReaderManager.m_uintTotalAttachmentCnt) >= 50)
                    {
                        break;
                    }
                    SysMesWorks.AttachmentID v_objAttachid = SysMesWorks.AttachmentID.GetAttachmentIDObject(p_AttachmentId[v_ind]);
                    // An empty string comes back when no reader-mapping row matches the GUID, and
                    // the fetch then runs with that empty MD5.
                    v_strReaderMd5 = GetSourceFileMD5FromReaderGUID(v_objAttachid.m_objItemID.m_objFolderID.m_objMailboxId.m_strReaderID);

                    // The stop flag is checked before the fetch, so a cancelled export fetches
                    // nothing further.
                    if (m_blStopExport)
                    {
                        return;
                    }

                    // The result is cast straight to Attachment. A null result reaches
                    // ExportAttachmentsDequeue_DB, whose inner catch logs it. A result of another
                    // type throws here and ends the loop through the outer catch.
                    objAttach = GetAttachment(v_strReaderMd5, p_CaseId, p_AttachmentId[v_ind]);

                    // The shared m_objExpArgs is passed, and the callee overwrites its ReaderID
                    // for each attachment.
                    ExportAttachmentsDequeue_DB((SysMesWorks.Attachment)objAttach, m_objExpArgs);
                }
            }
            catch (Exception _excep)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAttachment_DB", _excep);
            }
        }

        #endregion

        #region Export_MailsMethods_DB

        /// <summary>
        /// Fetches each mail of one reader by its unique ID and exports it, stopping on the stop
        /// flag or at the demo cap of 50 counted mails. m_ExportedMD5List is a field, so with
        /// ExcludeDuplicates a mail whose MD5 was exported in an earlier call is skipped as well.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void GetMailList_DB(string p_ReaderMd5, string p_CaseId, SysMesWorks.MailID[] p_MailIds)
        {
            object objMail = null;
            try
            {
                for (int i = 0; i < p_MailIds.Length; i++)
                {
                    if ((Classes.MessageClass.IsDemoVersion) && (m_objReaderManager.m_uintTotalMailCnt >= 50))
                    {
                        break;
                    }

                    if (m_blStopExport)
                    {
                        return;
                    }

                    objMail = GetMail(p_ReaderMd5, p_CaseId, p_MailIds[i].GetUniqueID(), true);

                    // The duplicate check only runs for a non-null mail when ExcludeDuplicates is
                    // set. A null mail takes the else branch: it is still passed on and counted.
                    if (objMail != null && m_objExpArgs.ExcludeDuplicates)
                    {
                        // The first mail with a given MD5 is exported. Later ones with the same
                        // MD5 are skipped silently and leave the counter unchanged.
                        if (!m_ExportedMD5List.Contains(((SysMesWorks.Mail)objMail).MD5))
                        {
                            m_ExportedMD5List.Add(((SysMesWorks.Mail)objMail).MD5);
                            ExportMailsDequeue_DB((SysMesWorks.Mail)objMail);
                            m_objReaderManager.m_uintTotalMailCnt += 1;
                        }
                    }
                    else
                    {
                        ExportMailsDequeue_DB((SysMesWorks.Mail)objMail);
                        m_objReaderManager.m_uintTotalMailCnt += 1;
                    }
                    // A forced collection runs whenever the count is a multiple of 100. A skipped
                    // duplicate leaves the count unchanged, so at a count of 200 each skipped mail
                    // triggers another collection.
                    if (m_objReaderManager.m_uintTotalMailCnt % 100 == 0)
                    {
                        GC.Collect();
                    }
                }
            }
            catch (Exception _excep)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetMailList_DB", _excep);
            }
        }

        /// <summary>
        /// Exports one attachment synchronously. It records the attachment's reader on the shared
        /// arguments and picks the ExportValue stored for the attachment's unique ID in
        /// m_dicAttachIds. An unknown ID gets a fresh value with an empty Subject.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ExportAttachmentsDequeue_DB(SysMesWorks.Attachment p_objAttach, CommonUtils.ExportArguments p_objExpArgs)
        {
            CommonUtils.ExportValue objExValue = null;
            try
            {
                try
                {
                    p_objExpArgs.ReaderID = p_objAttach.Attachment_ID.m_objItemID.m_objFolderID.m_objMailboxId.m_strReaderID;
                    string objAttachId = p_objAttach.Attachment_ID.GetUniqueID();
                    objExValue = new CommonUtils.ExportValue();
                    // When the ID is found, the stored value replaces the freshly created one.
                    if (m_dicAttachIds.ContainsKey(objAttachId))
                    {
                        objExValue = m_dicAttachIds[objAttachId];
                    }
                    else
                    {
                        objExValue.Subject = string.Empty;
                    }
                    m_objWriterManager.ExportAttachment(p_objExpArgs, p_objAttach, objExValue);
                    // The counter rises only after ExportAttachment returns. A thrown export
                    // leaves it unchanged, so a failed attachment does not count toward the demo
                    // cap.
                    m_objReaderManager.m_uintTotalMailCnt++;
                }
                catch (Exception _excep)
                {
                    m_objLogFile.LogError(CLASS_NAME, "ExportAttachmentsDequeue_DB", _excep);
                }
            }
            catch (Exception _excep)
            {
                m_objLogFile.LogError(CLASS_NAME, "ExportAttachmentsDequeue_DB", _excep);
            }
        }

        /// <summary>
        /// Exports one mail in order. It first makes sure an .eml file exists, then drops
        /// attachment bytes for most export types. It then either saves the item under the naming
        /// convention or writes a CSV row. Last, it zips the destination when merging is requested.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ExportMailsDequeue_DB(SysMesWorks.Mail p_objMail)
        {
            string strEMLFilePath = string.Empty;
            string strDestEMLPath = string.Empty;
            SaveWithNamingConv objSaveConv = null;
            TORTEZA.MessagingHelper.MailManipulator objMailManipulator = null;
            try
            {
                #region generate .eml Naming MD5 | Mail Size

                // File.Exists is false for a null or empty path, so a mail with no recorded .eml
                // path also gets one generated.
                if ((p_objMail != null) && (!File.Exists(p_objMail.m_strEMLFilePath)))
                {
                    try
                    {
                        strDestEMLPath = Classes.MessageClass.TempStoragePath;
                        if (!Directory.Exists(strDestEMLPath))
                        {
                            Directory.CreateDirectory(strDestEMLPath);
                        }
                        // The path becomes TempStoragePath\<MailID>.eml and overwrites any earlier
                        // path. Temp storage "C:\Temp\Store" and mail ID "123" give
                        // "C:\Temp\Store\123.eml".
                        p_objMail.m_strEMLFilePath = Path.Combine(strDestEMLPath, p_objMail.m_objMail_ID.m_strMailID + ".eml");
                        // The folder is recut at the last backslash. In the example this gives
                        // "C:\Temp\Store". A mail ID containing a backslash would leave that
                        // subfolder in the result.
                        strDestEMLPath = p_objMail.m_strEMLFilePath.Substring(0, p_objMail.m_strEMLFilePath.LastIndexOf("\\"));
                        objMailManipulator = new TORTEZA.MessagingHelper.MailManipulator();
                        // The mail is passed by ref, so the converter can replace the reference
                        // the rest of this method uses.
                        objMailManipulator.convertEmailItemToEml(ref p_objMail, p_objMail.m_strEMLFilePath, strDestEMLPath);
                    }
                    catch (Exception _excep)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "ExportMailsDequeue_DBcreate eml method call", _excep);
                    }
                }

                #endregion

                #region Emptying The Attachment Bytes

                // The export type is compared without regard to case. Concordance and Print
                // exports keep the attachment bytes, and every other type drops them before
                // writing. A null ExportType throws here, and the mail is not exported.
                if (m_objExpArgs.ExportType.ToLower() != MessageClass.Concordance.ToLower() && m_objExpArgs.ExportType.ToLower() != MessageClass.Print.ToLower())
                {
                    EmptyAttachmentBytes(ref p_objMail);
                }

                #endregion

                #region perform export

                objSaveConv = new SaveWithNamingConv();
                objSaveConv.ExportArgs = m_objExpArgs;

                // The branch depends on two settings. An ExportType not containing "CSV" in any
                // case, together with an ExportOption of exactly "Message", goes to
                // SaveGenericMsgItem. For example "PST" with "Message" is saved as an item, while
                // "CSV" goes to the CSV branch, which accepts only objects of exactly type Mail.
                if (!(m_objExpArgs.ExportType.ToUpper().Contains("CSV")) && (m_objExpArgs.ExportOption == "Message"))
                {
                    // For MD5 naming, the mail's stored MD5 is used when present; otherwise it is
                    // computed by GetMD5Value.
                    if (p_objMail != null && m_objExpArgs.NamingConvention == "MD5")
                    {
                        if (!string.IsNullOrEmpty(p_objMail.MD5))
                        {
                            objSaveConv.MD5 = p_objMail.MD5;
                        }
                        else
                        {
                            objSaveConv.MD5 = GetMD5Value(p_objMail);
                        }
                    }
                    // A null mail is still handed to SaveGenericMsgItem, with no naming object.
                    if (p_objMail == null)
                    {
                        SaveGenericMsgItem(null, p_objMail);
                    }
                    else
                    {
                        SaveGenericMsgItem(objSaveConv, p_objMail);
                    }
                }
                else if ((p_objMail != null) && (p_objMail.GetType() == typeof(SysMesWorks.Mail)))
                {
                    // The one-row header table is filled first, and the CSV is written only when
                    // that row was actually added.
                    bool v_blHeaderDT = AddHeaderPropertiesValuesToDataTable(p_objMail);
                    if (v_blHeaderDT)
                    {
                        // Append is true, so each mail adds a line to the current CSV file rather
                        // than replacing it.
                        CreateCSVFile((SysMesWorks.Mail)p_objMail, true);
                    }
                }

                #endregion

                // With merging on, zipping runs after every exported mail and rescans the whole
                // destination each time.
                if (m_objExpArgs.MergeExportedFiles)
                {
                    CompressGivenFolder(m_objExpArgs);
                }
            }
            catch (Exception _excep)
            {
                m_objLogFile.LogError(CLASS_NAME, "ExportMailsDequeue_DB", _excep);
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Copies the first exportCnt IDs into a new array. With 3 IDs and exportCnt 5, the index
        /// error is swallowed and [a, b, c, null, null] is returned. A negative count fails at
        /// allocation, and null is returned. Clearing the parameter in finally only affects the
        /// local copy.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string[] GetAttachIdAccordingDemoLimit(string[] f_arrAtttachmentIds, int exportCnt)
        {
            string[] arrAttachIds = null;
            try
            {
                arrAttachIds = new string[exportCnt];
                for (int i = 0; i < exportCnt; i++)
                {
                    arrAttachIds[i] = f_arrAtttachmentIds[i];
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                f_arrAtttachmentIds = null;
            }
            return arrAttachIds;
        }

        #region Event Raising Functions

        /// <summary>
        /// Copies the export type, destination and the three counters into a WriterExportInfo and
        /// invokes m_ExportComplete. A missing subscriber throws and is only logged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RaiseExportCompleteEvent()
        {
            string functionName = "RaiseExportCompleteEvent";
            SysWriter.WriterExportInfo writerExportInfo = null;
            try
            {
                writerExportInfo = new SysWriter.WriterExportInfo();
                writerExportInfo.ExportType = m_objExpArgs.ExportType;
                writerExportInfo.DestinationFolderPath = m_objExpArgs.Destination;
                writerExportInfo.FailedExpCnt = m_uintFailedExpCnt;
                writerExportInfo.SuccessExpCnt = m_uintSuccessExpCnt;
                writerExportInfo.TotalExportCnt = m_uintExpItemCnt;
                m_ExportComplete(writerExportInfo);
            }
            catch (Exception _excep)
            {
                m_objLogFile.LogError(CLASS_NAME, functionName, _excep);
            }
        }

        #endregion

        #region Attachments

        /// <summary>
        /// Consumer loop for the reader manager's attachment queue. It keeps running until
        /// m_bComplete is set and the queue is empty. After the loop it sets ExportCompleted and
        /// raises the completion event with the counters. Leaving through the stop flag returns
        /// early, without setting ExportCompleted or raising that event.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ExportAttachmentsDequeue(object p_obj)
        {
            SysWriter.WriterExportInfo v_objWriterExpInfo = null;
            SysMesWorks.Attachment objAttach = null;
            CommonUtils.ExportValue objExValue = null;

            try
            {
                // Once the producer marks completion, the loop still drains whatever is left in
                // the queue before ending.
                while (!m_bComplete || m_objReaderManager.m_objAttachmentsQueue.Count > 0)
                {
                    if (m_blStopExport)
                    {
                        return;
                    }
                    if (m_objReaderManager.m_objAttachmentsQueue.Count <= 0)
                    {
                        // Waits for the producer's signal, then Reset clears it, so the next empty
                        // queue blocks again instead of spinning.
                        m_objReaderManager.m_objAttachResetEvent.WaitOne();
                        m_objReaderManager.m_objAttachResetEvent.Reset();
                    }
                    try
                    {
                        // The queue is checked again after waking. The continue re-tests the loop
                        // condition, so a wake-up on an empty, completed queue ends the loop.
                        if (m_objReaderManager.m_objAttachmentsQueue.Count > 0)
                        {
                            objAttach = (SysMesWorks.Attachment)(m_objReaderManager.m_objAttachmentsQueue.Dequeue());
                        }
                        else
                        {
                            continue;
                        }


                        if (m_blStopExport)
                        {
                            return;
                        }
                        // Like the DB variant, this overwrites ReaderID on the shared arguments
                        // before each attachment is written.
                        m_objExpArgs.ReaderID = objAttach.Attachment_ID.m_objItemID.m_objFolderID.m_objMailboxId.m_strReaderID;
                        string objAttachId = objAttach.Attachment_ID.GetUniqueID();
                        objExValue = new CommonUtils.ExportValue();
                        if (m_dicAttachIds.ContainsKey(objAttachId))
                        {
                            objExValue = m_dicAttachIds[objAttachId];
                        }
                        else
                        {
                            objExValue.Subject = string.Empty;
                        }

                        m_objWriterManager.ExportAttachment(m_objExpArgs, objAttach, objExValue);
                    }
                    catch (Exception _excep)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "ExportAttachmentsDequeue", _excep);
                    }
                }
                // ExportCompleted is set before the completion event is raised.
                ExportCompleted.Set();
                //Event Raising
                v_objWriterExpInfo = new SysWriter.WriterExportInfo();
                v_objWriterExpInfo.ExportType = m_objExpArgs.ExportType;
                v_objWriterExpInfo.DestinationFolderPath = m_objExpArgs.Destination;
                v_objWriterExpInfo.FailedExpCnt = m_uintFailedExpCnt;
                v_objWriterExpInfo.SuccessExpCnt = m_uintSuccessExpCnt;
                v_objWriterExpInfo.TotalExportCnt = m_uintExpItemCnt;

                m_ExportComplete(v_objWriterExpInfo);
            }
            catch (Exception _excep)
            {
                m_objLogFile.LogError(CLASS_NAME, "ExportAttachmentsDequeue", _excep);
            }
            finally
            {
                v_objWriterExpInfo = null;
                objAttach = null;
            }
        }

        #endregion

        #region Export_CSV_Methods

        /// <summary>
        /// Builds a DataTable filter expression on the reader GUID column. Single quotes are
        /// doubled so they stay inside the literal, and a null GUID is searched as an empty string.
        /// This lookup returns null when no row matches, while the two lookups below return an
        /// empty string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetSourceFilePathFromReaderGUID(string ReaderGUID)
        {
            DataRow dr = null;
            string sourceFilePath = null;
            try
            {
                dr = GetReaderMapping(MessageClass.ReaderMappingDTCols.READER_GUID + "='" + (ReaderGUID ?? string.Empty).Replace("'", "''") + "'");
                if (dr != null)
                {
                    sourceFilePath = Convert.ToString(dr[MessageClass.ReaderMappingDTCols.FILE_PATH]);
                }
            }
            catch (Exception _excep)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetSourceFilePathFromReaderGUID", _excep);
            }
            return sourceFilePath;
        }

        /// <summary>
        /// Same filter on the GUID column, but it returns the row's reader MD5, or an empty string
        /// when nothing matches.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetSourceFileMD5FromReaderGUID(string ReaderGUID)
        {
            string sourceFileMD5 = string.Empty;
            DataRow dr = null;

            try
            {
                dr = GetReaderMapping(MessageClass.ReaderMappingDTCols.READER_GUID + "='" + (ReaderGUID ?? string.Empty).Replace("'", "''") + "'");
                if (dr != null)
                {
                    sourceFileMD5 = Convert.ToString(dr[MessageClass.ReaderMappingDTCols.READER_MD5]);
                }
            }
            catch (Exception _excep)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetSourceFilePathFromReaderGUID", _excep);
            }
            return sourceFileMD5;
        }

        /// <summary>
        /// Filters on the reader MD5 column instead of the GUID and returns the mapped file path,
        /// or an empty string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetSourceFilePathFromMD5(string p_ReaderMd5)
        {
            string sourceFilePath = string.Empty;
            DataRow dr = null;

            try
            {
                dr = GetReaderMapping(MessageClass.ReaderMappingDTCols.READER_MD5 + "='" + (p_ReaderMd5 ?? string.Empty).Replace("'", "''") + "'");
                if (dr != null)
                {
                    sourceFilePath = Convert.ToString(dr[MessageClass.ReaderMappingDTCols.FILE_PATH]);
                }
            }
            catch (Exception _excep)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetSourceFilePathFromReaderGUID", _excep);
            }
            return sourceFilePath;
        }

        /// <summary>
        /// Writes the current contents of m_dtExportHeader as a CSV line and reports the result as
        /// export progress. The first call falls back to Destination for the path. CSVFilePath is
        /// passed by ref, so any path the CSV writer hands back is kept for later mails until
        /// ResetCSVFilePath clears it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CreateCSVFile(SysMesWorks.GenericMessageItem objGenericMsgItem, bool Append)
        {
            SysMesWorks.Mail mailItem = null;
            bool isOperationSuccess = false;
            SysWriter.WriterExportInfo v_objWriterExpInfo = null;

            try
            {
                // The lowercased full type name must equal MailNameSpace exactly, so other item
                // types are ignored silently.
                string objectType = (objGenericMsgItem.GetType()).ToString().ToLower();
                if (objectType == MailNameSpace)
                {
                    // The configured limit is in megabytes and is converted to bytes for the CSV
                    // writer.
                    long sizeInByte = GetFileSize(MessageClass.FileSize);
                    if (string.IsNullOrEmpty(CSVFilePath))
                        CSVFilePath = m_objExpArgs.Destination;
                    isOperationSuccess = m_CsvReport.CreateCSVfile(m_dtExportHeader, ref CSVFilePath, Append, true, sizeInByte);
                    mailItem = (SysMesWorks.Mail)objGenericMsgItem;

                    v_objWriterExpInfo = new SysWriter.WriterExportInfo();
                    v_objWriterExpInfo.ExportStatus = isOperationSuccess;
                    v_objWriterExpInfo.ReaderID = mailItem.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                    v_objWriterExpInfo.Status = m_objExpArgs.Destination;
                    v_objWriterExpInfo.Subject = mailItem.Subject;
                    v_objWriterExpInfo.SourceFileName = m_objExpArgs.SourceFileName;
                    v_objWriterExpInfo.FolderPath = mailItem.m_strFolderPath;

                    // Progress goes through the same handler the writer manager uses, so CSV lines
                    // also update the success, failure and total counters.
                    m_objWriterManager_eGetExpPrgInfo(v_objWriterExpInfo);
                }
            }
            catch (Exception _excep)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateCSVFile", _excep);
            }
            finally
            {
                mailItem = null;
                v_objWriterExpInfo = null;
                objGenericMsgItem = null;
            }
        }

        /// <summary>
        /// Converts megabytes to bytes. A size of 5 gives 5 × 1048576 = 5242880. The cast to long
        /// before multiplying keeps large sizes from overflowing int arithmetic.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private long GetFileSize(int size)
        {
            long sizeInByte = 1000000;
            try
            {
                sizeInByte = (long)size * 1048576;
            }
            catch (Exception _excep)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetFileSize", _excep);
            }
            return sizeInByte;
        }

        /// <summary>
        /// Maps true to "Success" and false to "Failed"; the initial ToString value is always
        /// replaced.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetStatus(bool val)
        {
            string flagVal = val.ToString();
            if (val)
            {
                flagVal = "Success";
            }
            else
            {
                flagVal = "Failed";
            }
            return flagVal;
        }

        /// <summary>
        /// Adds one string column per property key, with the display name as caption, creating the
        /// table when it is null. Because the table is passed by ref, the caller sees a newly
        /// created table. A key that already exists as a column throws DuplicateNameException,
        /// which is logged for that key while the remaining columns are still added.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CreateHeaderColumnsInDT(ref DataTable dt, Dictionary<string, PropertyDetails> dict_HeaderProperties)
        {
            DataColumn dcCol = null;

            try
            {
                if (dt == null)
                    dt = new DataTable();

                if (dict_HeaderProperties != null && dict_HeaderProperties.Count > 0)
                {
                    foreach (KeyValuePair<string, PropertyDetails> kvp in dict_HeaderProperties)
                    {
                        try
                        {
                            dcCol = new DataColumn();
                            dcCol.ColumnName = kvp.Key;
                            dcCol.DataType = typeof(string);
                            dcCol.Caption = kvp.Value.DisplayName;
                            dt.Columns.Add(dcCol);
                        }
                        catch (Exception _excep)
                        {
                            m_objLogFile.LogError(CLASS_NAME, "CreateHeaderColumnsInDT", "while adding columns -foreach", _excep);
                        }
                    }
                }
            }
            catch (Exception _excep)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateHeaderColumnsInDT", _excep);
            }
            finally
            {
                dict_HeaderProperties = null;
                dcCol = null;
            }
        }

        /// <summary>
        /// Rebuilds the header table as exactly one row for the given mail, filling only properties
        /// whose Type is "mail" in any case. It returns true only when that row was added, which
        /// requires a non-empty property dictionary. Each "mail" key needs a matching column; a
        /// missing one throws, false is returned and no CSV line is written.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool AddHeaderPropertiesValuesToDataTable(SysMesWorks.GenericMessageItem objGenericItem)
        {
            SysMesWorks.Mail mailItem = null;
            object obj = null;
            DataRow drExportHeader;
            string stringValue;
            bool isOperationSuccess = false;

            try
            {
                string objectType = (objGenericItem.GetType()).ToString().ToLower();
                if (objectType == MailNameSpace)
                {
                    if (m_dtExportHeader.Rows.Count > 0)
                        m_dtExportHeader.Rows.Clear();


                    mailItem = (SysMesWorks.Mail)objGenericItem;
                    drExportHeader = m_dtExportHeader.NewRow();

                    if (m_dictHeaderProperties != null && m_dictHeaderProperties.Count > 0)
                    {
                        foreach (KeyValuePair<string, PropertyDetails> kvpGenericMessageProp in m_dictHeaderProperties)
                        {
                            if (kvpGenericMessageProp.Value.Type.ToLower() == "mail")
                            {
                                // The sender column falls back to the sender name when the sender
                                // address is empty.
                                if (kvpGenericMessageProp.Key == m_FieldName_SenderEmailAddress)
                                {
                                    if (!string.IsNullOrEmpty(mailItem.SenderEmailAddress))
                                    {
                                        obj = mailItem.SenderEmailAddress;
                                    }
                                    else
                                    {
                                        obj = mailItem.SenderName;
                                    }
                                }
                                else if (kvpGenericMessageProp.Key.ToLower() == "source")
                                {
                                    obj = GetSourceFilePathFromReaderGUID(mailItem.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strReaderID);
                                }
                                else
                                    obj = GetPropertyValue(mailItem, kvpGenericMessageProp.Key);

                                // Commas become semicolons and CR and LF become spaces, so each
                                // value stays inside one CSV cell and line. "Smith, J\r\nSales"
                                // becomes "Smith; J  Sales". A null value becomes an empty string.
                                stringValue = ReplaceStringBy(Convert.ToString(obj), ",", ";");
                                stringValue = ReplaceStringBy(stringValue, "\r", " ");
                                stringValue = ReplaceStringBy(stringValue, "\n", " ");

                                drExportHeader[kvpGenericMessageProp.Key] = stringValue;
                            }
                        }
                        m_dtExportHeader.Rows.Add(drExportHeader);
                        isOperationSuccess = true;

                        drExportHeader = null;
                    }
                }
            }
            catch (Exception _excep)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddHeaderPropertiesValuesToDataTable", _excep);
            }
            finally
            {
                objGenericItem = null;
                mailItem = null;
                obj = null;
            }
            return isOperationSuccess;
        }

        /// <summary>
        /// Clears the byte content of each attachment. The try inside the loop lets the remaining
        /// attachments still be cleared when one item fails its cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void EmptyAttachmentBytes(ref SysMesWorks.Mail p_Mail)
        {
            try
            {
                if (p_Mail != null)
                {
                    if (p_Mail.Attachments != null && p_Mail.Attachments.Count > 0)
                    {
                        for (int index = 0; index < p_Mail.Attachments.Count; index++)
                        {
                            try
                            {
                                SysMesWorks.Attachment attachItem = (SysMesWorks.Attachment)p_Mail.Attachments[index];
                                attachItem.AsArray = null;
                            }
                            catch (Exception _excep)
                            {
                                m_objLogFile.LogError(CLASS_NAME, "EmptyAttachmentBytes:: inside for loop ::", _excep);
                            }
                        }
                    }
                }
            }
            catch (Exception _excep)
            {
                m_objLogFile.LogError(CLASS_NAME, "EmptyAttachmentBytes", _excep);
            }
        }

        /// <summary>
        /// Loads the header-property list from XML\HeaderProperties.xml under the startup folder,
        /// decrypted in memory. An element is used only if it carries all four attributes, and it
        /// is kept only when ShowInOutputFile parses as true. bool.TryParse accepts "True" or
        /// "true", while "yes" leaves it false. The first element with a given name wins. A missing
        /// file or an empty decryption result returns an empty dictionary.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Dictionary<string, PropertyDetails> GetHeaderPropertiesFromXML()
        {
            Dictionary<string, PropertyDetails> dictHeaderProperties = new Dictionary<string, PropertyDetails>();

            //Fetch XML data
            string strHeaderPropertiesXMLFilePath = System.Windows.Forms.Application.StartupPath + "\\XML\\HeaderProperties.xml";
            System.Xml.XmlDocument doc = null;
            string xmlString = null;
            TORTEZA.MailExaminerCommon.FileProtection objFileProtection = null;
            PropertyDetails HeaderPropertyDetail = null;

            try
            {
                if (File.Exists(strHeaderPropertiesXMLFilePath))
                {
                    //In Memory Decryption : XML  
                    objFileProtection = new TORTEZA.MailExaminerCommon.FileProtection();
                    xmlString = objFileProtection.DecryptXMLFile(strHeaderPropertiesXMLFilePath);

                    if (!string.IsNullOrEmpty(xmlString))
                    {
                        doc = new System.Xml.XmlDocument();
                        doc.LoadXml(xmlString);

                        //Prepare Dictionary : FieldName, FieldValue
                        System.Xml.XmlNodeList xnlHeaderProperties = doc.GetElementsByTagName(HeaderPropertyTag);
                        // GetElementsByTagName returns an empty list rather than null when nothing
                        // matches, so it is the zero count that triggers the log line.
                        if (xnlHeaderProperties != null && xnlHeaderProperties.Count > 0)
                        {
                            foreach (System.Xml.XmlNode node in xnlHeaderProperties)
                            {
                                if (node.Attributes[Attribute_Name] != null && node.Attributes[Attribute_DisplayName] != null && node.Attributes[Attribute_ShowInOutputFile] != null
                                       && node.Attributes[Attribute_Type] != null)
                                {
                                    HeaderPropertyDetail = new PropertyDetails();
                                    HeaderPropertyDetail.Name = node.Attributes[Attribute_Name].Value;
                                    HeaderPropertyDetail.DisplayName = node.Attributes[Attribute_DisplayName].Value;
                                    bool.TryParse(node.Attributes[Attribute_ShowInOutputFile].Value, out HeaderPropertyDetail.ShowInOutputFile);
                                    HeaderPropertyDetail.Type = node.Attributes[Attribute_Type].Value;
                                    // A repeated Name is skipped, keeping the first definition so
                                    // the dictionary Add cannot throw.
                                    if (HeaderPropertyDetail.ShowInOutputFile && !dictHeaderProperties.ContainsKey(node.Attributes[Attribute_Name].Value))
                                    {
                                        dictHeaderProperties.Add(node.Attributes[Attribute_Name].Value, HeaderPropertyDetail);
                                    }
                                    HeaderPropertyDetail = null;
                                }
                            }
                        }
                        else
                            m_objLogFile.LogError(CLASS_NAME, "GetHeaderPropertiesFromXML", "unable to get elements by tag name: 'HeaderProperty'");
                    }
                }
            }
            catch (Exception _excep)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetHeaderPropertiesFromXML", _excep);
            }
            finally
            {
                strHeaderPropertiesXMLFilePath = null;
                doc = null;
                xmlString = null;
                objFileProtection = null;
                HeaderPropertyDetail = null;
            }
            return dictHeaderProperties;
        }

        /// <summary>
        /// Null or empty input is returned unchanged; otherwise every occurrence is replaced.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string ReplaceStringBy(string SourceString, string StringToReplace, string StringToReplaceWith)
        {
            string stringValue = SourceString;
            try
            {
                if (!string.IsNullOrEmpty(SourceString))
                {
                    stringValue = SourceString.Replace(StringToReplace, StringToReplaceWith);
                }
            }
            catch (Exception _excep)
            {
                m_objLogFile.LogError(CLASS_NAME, "ReplaceStringBy", _excep);
            }
            return stringValue;
        }

        /// <summary>
        /// Builds an empty table of five string columns. The first is named "From", and the others
        /// take their names from the field-name members.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private DataTable GetBlankMailHeaderPropertiesDT()
        {
            DataTable dtMailHeaders = new DataTable();
            DataColumn dcCol;
            try
            {
                dcCol = new DataColumn();
                dcCol.DataType = typeof(string);
                dcCol.ColumnName = "From";
                dtMailHeaders.Columns.Add(dcCol);

                dcCol = new DataColumn();
                dcCol.DataType = typeof(string);
                dcCol.ColumnName = m_FieldName_To;
                dtMailHeaders.Columns.Add(dcCol);

                dcCol = new DataColumn();
                dcCol.DataType = typeof(string);
                dcCol.ColumnName = m_FieldName_CC;
                dtMailHeaders.Columns.Add(dcCol);

                dcCol = new DataColumn();
                dcCol.DataType = typeof(string);
                dcCol.ColumnName = m_FieldName_BCC;
                dtMailHeaders.Columns.Add(dcCol);

                dcCol = new DataColumn();
                dcCol.DataType = typeof(string);
                dcCol.ColumnName = m_FieldName_Subject;
                dtMailHeaders.Columns.Add(dcCol);
            }
            catch (Exception _excep)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetBlankMailHeaderPropertiesDT", _excep);
            }
            return dtMailHeaders;
        }

        /// <summary>
        /// Zips every file under Destination into one archive. With the folder flag on the
        /// arguments set, the zip goes into Destination's parent and is named after its last
        /// folder, so "D:\Out\Case1" gives "D:\Out\Case1.zip". Otherwise the zip goes inside
        /// Destination, named with the fixed prefix and a cleaned-up current time string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void CompressGivenFolder(CommonUtils.ExportArguments p_objExportArg)
        {
            string functionName = "CompressGivenFolder";
            string fileStoragePath = string.Empty;
            string zipfilename = string.Empty;
            string currentDateTimeString = string.Empty;
            string droppedfilename = string.Empty;
            byte[] buffer = null;
            System.IO.Compression.ZipArchiveEntry ze = null;
            System.IO.Stream fis = null;
            System.IO.FileStream dest = null;
            System.IO.Compression.ZipArchive zippedOut = null;
            try
            {
                if (p_objExportArg.CreatePrinoVexFolder)
                {
                    // A Destination with no backslash makes LastIndexOf return -1, the Substring
                    // throws, and no zip is made.
                    fileStoragePath = p_objExportArg.Destination.Substring(0, p_objExportArg.Destination.LastIndexOf('\\'));
                    zipfilename = p_objExportArg.Destination.Substring(p_objExportArg.Destination.LastIndexOf('\\'));
                    zipfilename = zipfilename.Trim('\\');
                }
                else
                {
                    fileStoragePath = p_objExportArg.Destination;
                    currentDateTimeString = m_objWriterManager.RemoveInvalidCharsFromFileName(System.DateTime.Now.ToString());
                    zipfilename = "PrinoVex_" + currentDateTimeString;
                }
                zipfilename = zipfilename + ".zip";
                // The zip file is created first and closed at once; zips of this kind lying
                // directly in the storage folder are left out of the file scan below.
                System.IO.File.Create(fileStoragePath + @"\" + zipfilename).Close();
                // All subfolders are scanned. Zips with the fixed prefix lying directly in the
                // storage folder are dropped, which in the second mode includes the one being
                // written.
                string[] sourcefilenames = System.IO.Directory.GetFiles(p_objExportArg.Destination, "*.*", System.IO.SearchOption.AllDirectories)
                    .Where(f => !IsOwnZipFile(f, fileStoragePath)).ToArray();

                // FileMode.Create truncates the placeholder made just above and opens it for
                // writing.
                dest = new System.IO.FileStream(fileStoragePath + @"\" + zipfilename, System.IO.FileMode.Create);
                zippedOut = new System.IO.Compression.ZipArchive(dest, System.IO.Compression.ZipArchiveMode.Create);

                for (int pathIndex = 0; pathIndex < sourcefilenames.Length; pathIndex++)
                {
                    // Each file is copied through a fresh 1 KiB buffer in chunks.
                    buffer = new byte[1024];
                    try
                    {
                        droppedfilename = sourcefilenames[pathIndex];
                        fis = System.IO.File.OpenRead(droppedfilename);
                        // The entry name is the path relative to Destination, so
                        // "D:\Out\Case1\a\b.eml" is stored as "a\b.eml".
                        ze = zippedOut.CreateEntry(droppedfilename.Substring(p_objExportArg.Destination.Length + 1), System.IO.Compression.CompressionLevel.Optimal);
                        int len;
                        // The stream read returns 0 at end of file, so the loop stops there.
                        using (System.IO.Stream entryStream = ze.Open())
                        {
                            while ((len = fis.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                entryStream.Write(buffer, 0, len);
                            }
                        }
                        fis.Close();
                    }
                    catch (Exception _excep)
                    {
                        m_objLogFile.LogError(CLASS_NAME, functionName + "[for loop of compressing file] ::", _excep);
                    }
                    finally
                    {
                        fis = null;
                        ze = null;
                        buffer = null;
                    }
                }

                // Disposing the archive writes the zip's central directory; without it the file
                // would not open as a zip.
                zippedOut.Dispose();
                dest.Close();
            }
            catch (Exception _excep)
            {
                m_objLogFile.LogError(CLASS_NAME, functionName, _excep);
            }
            finally
            {
                dest = null;
                zippedOut = null;
                p_objExportArg = null;
            }
        }

        /// <summary>
        /// Returns true only for a file directly inside the storage folder whose name starts with
        /// the fixed prefix and ends in .zip. Folder and name are compared without regard to case,
        /// and trailing backslashes are ignored. "D:\Out\PrinoVex_x.zip" matches for storage
        /// "D:\Out\", while the same name one folder deeper does not.
        /// </summary>
        private static bool IsOwnZipFile(string p_filePath, string p_storagePath)
        {
            string fileName = Path.GetFileName(p_filePath);
            return string.Equals(Path.GetDirectoryName(p_filePath).TrimEnd('\\'), p_storagePath.TrimEnd('\\'), StringComparison.OrdinalIgnoreCase)
                && fileName.StartsWith("PrinoVex_", StringComparison.OrdinalIgnoreCase)
                && fileName.EndsWith(".zip", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Hands the item to the writer manager, then atomically lowers the count of mails still to
        /// export. Only the call that brings it to zero sets ExportCompleted. A thrown export skips
        /// the decrement.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SaveGenericMsgItem(SaveWithNamingConv p_objSaveConv, SysMesWorks.GenericMessageItem p_objGenericMsg)
        {
            try
            {
                m_objWriterManager.ExportGenericMsgItem(p_objSaveConv, p_objGenericMsg);

                if (Interlocked.Decrement(ref m_uintTotalMailsToExport) == 0)
                {
                    ExportCompleted.Set();
                }
            }
            catch (Exception _excep)
            {
                m_objLogFile.LogError(CLASS_NAME, "SaveMail", _excep);
            }
            finally
            {
                p_objSaveConv = null;
            }
        }

        /// <summary>
        /// Counts one export result and forwards it through m_ExportStatus. Holding objLockExp
        /// makes the increment, the stamped TotalExportCnt and the success or failure count change
        /// together when several threads report. For example, the third report, a failure, carries
        /// TotalExportCnt 3 and raises the failure count by one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_objWriterManager_eGetExpPrgInfo(SysWriter.WriterExportInfo p_objWriterExpInfo)
        {
            lock (objLockExp)
            {
                try
                {
                    m_uintExpItemCnt++;
                    p_objWriterExpInfo.TotalExportCnt = m_uintExpItemCnt;
                    p_objWriterExpInfo.SourceFileName = m_objExpArgs.SourceFileName;
                    if (p_objWriterExpInfo.ExportStatus)
                        m_uintSuccessExpCnt++;
                    else
                        m_uintFailedExpCnt++;

                    m_ExportStatus(p_objWriterExpInfo);
                }
                catch (Exception _excep)
                {
                    m_objLogFile.LogError(CLASS_NAME, "m_objWriterManager_eGetExpPrgInfo", _excep);
                }
            }
        }

        /// <summary>
        /// Clears the CSV path so the next CSVFile call starts again from Destination.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ResetCSVFilePath()
        {
            CSVFilePath = null;
        }

        /// <summary>
        /// Sets the flag that the export loops check between items. It then calls StopExport on the
        /// writer manager whatever value is passed, including false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetExportFlag(bool p_IsStopExport)
        {
            string functionName = "SetExportFlag";
            try
            {
                m_blStopExport = p_IsStopExport;
                m_objWriterManager.StopExport();
            }
            catch (Exception _excep)
            {
                m_objLogFile.LogError(CLASS_NAME, functionName, _excep);
            }
        }

        //Event Handler
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_objReaderManager_eGetContact(object p_obj)
        {
            string functionName = "m_objReaderManager_eGetContact";
            SysMesWorks.ContactItem objContact = null;
            try
            {
                // Only runs when a contact subscriber exists and the item is non-null. The contact
                // is first considered for indexing and then always forwarded to m_ContactFound.
                if (m_ContactFound != null && p_obj != null)
                {
                    string rgID = ((SysMesWorks.ContactItem)p_obj).Contact_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                    // With no scan mapping at all, every contact is indexed. Otherwise only
                    // contacts whose reader maps to IndexFtk are indexed, compared by the enum's
                    // name.
                    if (m_ReaderScanMapping.Count == 0 || (m_ReaderScanMapping.ContainsKey(rgID) && m_ReaderScanMapping[rgID].ToString() == TORTEZA.MailExaminerCommon.ScanType.IndexFtk.ToString()))
                    {
                        objContact = new SysMesWorks.ContactItem();
                        // A clone is queued rather than the original, and the indexing worker is
                        // signalled. A failed clone means nothing is queued, but the contact is
                        // still forwarded.
                        if (objContact.Clone((SysMesWorks.ContactItem)p_obj))
                        {
                            m_IndexingQueue.Enqueue(objContact);
                            myIndexAutoResetEvent.Set();
                        }
                    }
                    m_ContactFound(p_obj);
                    objContact = null;
                    p_obj = null;
                }
            }
            catch (Exception _excep)
            {
                m_objLogFile.LogError(CLASS_NAME, functionName, _excep);
            }
        }
        #endregion

        #endregion
    }
}
