/*
 * Turns parsed mails, folders and mailboxes into storage rows, and passes parsed items to the
 * search indexer. Each public entry point catches and logs its own exceptions, so callers only
 * ever see a default result. SaveMD5ToDB builds mail rows and queues them in m_objStorageManager
 * per reader and case, and SaveAllMD5Values then writes them. Review rows follow the same
 * queue-then-flush pattern through AddReviewToTransaction and SaveAllReviewToDB. DequeueItem
 * routes a queued item by its IPM class, and DequeueMail fills the indexing field tables from the
 * mail before handing an IndexParams bundle to m_objSearchManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using System.Configuration;
using TORTEZA.SysMessagingItems;
using MailXaminerClient;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using CommonUtility;
using System.Runtime.InteropServices;
using PrinoVex.ISearch;
using MailExaminerManager.Classes;
using System.Text.RegularExpressions;

namespace MailExaminerManager
{
    public partial class MailExaminerManager
    {
        #region Storage Manager

        /// <summary>
        ///Save the given MD5 value to the MailBox db file.
        /// </summary>
        /// <param name="p_ReaderMD5">Unique Reader Id</param>
        /// <param name="p_objMail">Unique Mail Object to save</param>
        /// <param name="CaseID"></param>
        /// <param name="SrcFilePath"></param>
        /// <param name="IsAddDuplicate"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int SaveMD5ToDB(string p_ReaderMD5, Mail p_objMail, string CaseID, string SrcFilePath, bool IsAddDuplicate)
        {
            // Result is never changed below, so this method returns 0 whether or not the rows were
            // queued. Callers learn of failures only through the log.
            int Result = 0;
            string Method_Name = "SaveMD5ToDB";
            string strMD5 = string.Empty;
            MD5Values objMD5 = null;
            Duplicate_MD5Values objDuplicateMD5 = null;
            MailValue objSaveMail = null;
            try
            {
                //Get MD5 value if it is not found in Generic/Mail Obj
                if (string.IsNullOrEmpty(p_objMail.MD5))
                {
                    // The computed hash is also written back onto the mail object, so later calls
                    // with the same object reuse it instead of computing it again.
                    strMD5 = p_objMail.MD5 = GetMD5Value(p_objMail);
                }
                else
                {
                    strMD5 = p_objMail.MD5;
                }

                // Without a hash nothing is queued for this mail, and no error is logged.
                if (!string.IsNullOrEmpty(strMD5))
                {
                    objMD5 = new MD5Values();
                    objDuplicateMD5 = new Duplicate_MD5Values();

                    // Every new MD5 row starts with these three flags at High, while
                    // IsCommitBookmark and IsCommitPrivilege further down start at Low.
                    objMD5.Select_All = MessageClass.GetEnumDescription(SQLite_Bool_Status.High);
                    objMD5.IsDuplicate = MessageClass.GetEnumDescription(SQLite_Bool_Status.High);
                    objMD5.IsPrivilege = MessageClass.GetEnumDescription(SQLite_Bool_Status.High);

                    string strSubject = p_objMail.Subject;
                    if (!string.IsNullOrEmpty(strSubject))
                    {
                        // Embedded null characters are stripped before storing. When the subject
                        // is null or empty, both Subject fields stay unset, but the conversation
                        // subject below is still computed from that value.
                        strSubject = strSubject.Replace("\0", "");
                        objMD5.Subject = strSubject;
                        objDuplicateMD5.Subject = strSubject;
                    }

                    string strTo = p_objMail.To;
                    if (!string.IsNullOrEmpty(strTo))
                    {
                        strTo = strTo.Replace("\0", "");
                    }
                    // Unlike Subject, To is assigned on both rows even when it is null or empty.
                    objMD5.To = strTo;
                    objDuplicateMD5.To = strTo;

                    // The timestamps are stored as fixed-width text in year-first order, so
                    // sorting the strings matches sorting the times.
                    objMD5.Sent = p_objMail.SentOn.ToString("yyyy-MM-dd HH:mm:ss");
                    objDuplicateMD5.Sent = p_objMail.SentOn.ToString("yyyy-MM-dd HH:mm:ss");

                    objMD5.Received = p_objMail.ReceivedDateTime.ToString("yyyy-MM-dd HH:mm:ss");
                    objDuplicateMD5.Received = p_objMail.ReceivedDateTime.ToString("yyyy-MM-dd HH:mm:ss");

                    // A mail with no send time (DateTime.MinValue) takes its ItemDate from the
                    // received time instead. Only the date part is kept, in the form yyyy-MM-dd.
                    if (DateTime.MinValue == p_objMail.SentOn)
                    {
                        objMD5.ItemDate = p_objMail.ReceivedDateTime.ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        objMD5.ItemDate = p_objMail.SentOn.ToString("yyyy-MM-dd");
                    }

                    objMD5.Size = Convert.ToString(p_objMail.Size);
                    objDuplicateMD5.Size = Convert.ToString(p_objMail.Size);

                    objMD5.MD5Text = strMD5;
                    objDuplicateMD5.MD5Text = strMD5;

                    objMD5.FilePath = SrcFilePath;
                    objDuplicateMD5.FilePath = SrcFilePath;

                    objMD5.ReaderMD5 = p_ReaderMD5;
                    // The MD5 row and the duplicate row share CompMailId and FolderId, which is
                    // what links a duplicate entry to its main row.
                    objMD5.CompMailId = p_objMail.m_objMail_ID.GetUniqueID();

                    objDuplicateMD5.CompmailId = objMD5.CompMailId;

                    objMD5.FolderId = p_objMail.m_objMail_ID.m_objFolderID.GetUniqueFolderID();
                    objDuplicateMD5.FolderId = objMD5.FolderId;

                    objMD5.FolderPath = p_objMail.m_strFolderPath;
                    objMD5.ReaderID = p_objMail.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strReaderID;

                    objMD5.Conv_Subject = GetProperConversationSubject(strSubject);
                    objMD5.Review_Status = "";
                    objMD5.Comments = "";
                    // A null CaseID throws here, before any row has been queued.
                    objMD5.CaseID = CaseID.ToString();

                    // The flag is Low when the mail is unread and High when it has been read.
                    // IsDeleted and IsAttachment below also use Low for true and High for false.
                    if (p_objMail.UnRead)
                    {
                        objMD5.IsUnread = MessageClass.GetEnumDescription(SQLite_Bool_Status.Low);
                    }
                    else
                    {
                        objMD5.IsUnread = MessageClass.GetEnumDescription(SQLite_Bool_Status.High);
                    }

                    if (p_objMail.IsDeleted)
                    {
                        objMD5.IsDeleted = MessageClass.GetEnumDescription(SQLite_Bool_Status.Low);
                    }
                    else
                    {
                        objMD5.IsDeleted = MessageClass.GetEnumDescription(SQLite_Bool_Status.High);
                    }

                    // A null attachment list counts the same as an empty one, so both rows get
                    // High.
                    if (p_objMail.Attachments != null && p_objMail.Attachments.Count > 0)
                    {
                        objMD5.IsAttachment = MessageClass.GetEnumDescription(SQLite_Bool_Status.Low);
                        objDuplicateMD5.IsAttach = objMD5.IsAttachment;
                    }
                    else
                    {
                        objMD5.IsAttachment = MessageClass.GetEnumDescription(SQLite_Bool_Status.High);
                        objDuplicateMD5.IsAttach = objMD5.IsAttachment;
                    }

                    // The sender's address is preferred and the display name is the fallback. Both
                    // rows always receive the same From value.
                    if (!string.IsNullOrEmpty(p_objMail.SenderEmailAddress))
                    {
                        objDuplicateMD5.From = p_objMail.SenderEmailAddress;
                        objMD5.From = p_objMail.SenderEmailAddress;
                    }
                    else
                    {
                        objDuplicateMD5.From = p_objMail.SenderName;
                        objMD5.From = p_objMail.SenderName;
                    }

                    // Checking only the duplicate row's From is enough, because both rows were
                    // just given the same string.
                    if (!string.IsNullOrEmpty(objDuplicateMD5.From))
                    {
                        objDuplicateMD5.From = objDuplicateMD5.From.Replace("\0", "");
                        objMD5.From = objMD5.From.Replace("\0", "");
                    }

                    objMD5.IsCommitBookmark = MessageClass.GetEnumDescription(SQLite_Bool_Status.Low);
                    objMD5.IsCommitPrivilege = MessageClass.GetEnumDescription(SQLite_Bool_Status.Low);
                    
                    // The whole mail is turned into bytes by MessageClass.GetByteFromObject and
                    // stored in Mail_Table under its unique id.
                    objSaveMail = new MailValue();
                    objSaveMail.Mail_UniqueId = p_objMail.m_objMail_ID.GetUniqueID();
                    objSaveMail.Mail_Object = MessageClass.GetByteFromObject(p_objMail);


                    // Rows are only queued here, keyed by reader hash and case, and nothing
                    // reaches the database until SaveAllMD5Values flushes these tables. Every
                    // field is built before the first queue call, so an exception while building
                    // leaves none of the three rows queued.
                    m_objStorageManager.AddToTransaction(p_ReaderMD5, CaseID, objMD5, TableType.MD5_Table);

                    // Duplicate rows are queued only on request. SaveAllMD5Values needs the same
                    // flag set for them to be written.
                    if (IsAddDuplicate)
                    {
                        m_objStorageManager.AddToTransaction(p_ReaderMD5, CaseID, objDuplicateMD5, TableType.Duplicate_MD5_Table);
                    }

                    m_objStorageManager.AddToTransaction(p_ReaderMD5, CaseID, objSaveMail, TableType.Mail_Table);

                }
            }
            catch (Exception ex)
            {
                // The exception and its stack trace are logged as two separate entries.
                m_objLogFile.LogError(CLASS_NAME, Method_Name, ex);
                m_objLogFile.LogError(CLASS_NAME, Method_Name, ex.StackTrace);
            }
            finally
            {
                strMD5 = string.Empty;
                objMD5 = null;
            }
            return Result;
        }
        #endregion

        #region Mailbox_Found

        /// <summary>
        /// Writes the queued rows in the same table order that SaveMD5ToDB queued them: MD5, then
        /// duplicates when requested, then mails. Each save overwrites b_Result, so the return is
        /// the result of the last save that completed, or false if the first one threw. An
        /// exception skips all later saves.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool SaveAllMD5Values(string p_ReaderMD5, string p_iCaseId, bool IsAddDuplicates)
        {
            string Method_Name = "SaveAllMD5Values";
            bool b_Result = false;

            try
            {
                b_Result = m_objStorageManager.SaveAllTransaction(p_ReaderMD5, p_iCaseId, TableType.MD5_Table);

                if (IsAddDuplicates)
                {
                    b_Result = m_objStorageManager.SaveAllTransaction(p_ReaderMD5, p_iCaseId, TableType.Duplicate_MD5_Table);
                }
                b_Result = m_objStorageManager.SaveAllTransaction(p_ReaderMD5, p_iCaseId, TableType.Mail_Table);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, Method_Name, ex);
            }
            finally
            {
                Method_Name = null;
            }
            return b_Result;
        }


        /// <summary>
        /// Recomputes the duplicate status for a reader and case, unless the CalculateDuplicate app
        /// setting turns this off.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool UpdateMD5Status(string p_ReaderMD5, string p_iCaseId)
        {
            string Method_Name = "UpdateMD5Status";
            bool b_Result = false;
            bool bCalcDupMd5_Status = true;

            try
            {
                // A missing setting keeps the default of true. A value that Convert.ToBoolean
                // cannot parse, such as "yes", throws a FormatException, which is logged, and the
                // method returns false. A setting of "false" also returns false without touching
                // storage.
                if (System.Configuration.ConfigurationManager.AppSettings["CalculateDuplicate"] != null)
                {
                    bCalcDupMd5_Status = System.Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings["CalculateDuplicate"]);
                }

                if (bCalcDupMd5_Status == true)
                {
                    b_Result = m_objStorageManager.UpdateMD5Status(p_ReaderMD5, p_iCaseId);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, Method_Name, ex);
            }
            return b_Result;
        }

        #endregion

        #region Reader_Found

        /// <summary>
        /// The same arguments go to the service client when it exists and reports a connection, and
        /// otherwise straight to local storage. The result is whatever that path returns, or false
        /// on an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool MarkAsPrivilege_GivenMails(string p_ReaderMD5, string p_iCaseId, List<string> p_objMailIds, bool IsPrivilege, bool IsCommit)
        {
            string Method_Name = "MarkAsPrivilege_GivenMails";
            bool b_Result = false;

            try
            {
                // Checking for null first means IsConnectedToService is never called on a missing
                // client.
                if (m_Client != null && m_Client.IsConnectedToService())
                {
                    b_Result = m_Client.MarkAsPrivilegeInDB(p_ReaderMD5, p_iCaseId, p_objMailIds, IsPrivilege, IsCommit);
                }
                else
                {
                    b_Result = m_objStorageManager.MarkAsPrivilegeInDB(p_ReaderMD5, p_iCaseId, p_objMailIds, IsPrivilege, IsCommit);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, Method_Name, ex);
            }
            finally
            {
                Method_Name = null;
            }
            return b_Result;
        }

        /// <summary>
        /// Table type and filters pass through unchanged, and any exception becomes a logged false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool DeleteRecords(string p_ReaderMD5, string p_iCaseId, TableType p_TBType, Filter[] objFilter)
        {
            bool b_Result = false;
            string Method_Name = "DeleteRecords";

            try
            {
                b_Result = m_objStorageManager.DeleteRecords(p_ReaderMD5, p_iCaseId, p_TBType, objFilter);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, Method_Name, ex);
            }
            finally
            {
                Method_Name = null;
            }
            return b_Result;
        }

        #endregion

        #region MailStore_Found

        /// <summary>
        /// Copies the folder's ids, path, type, parent id and names into a FolderValue and saves it
        /// to Folder_Table. A null folder returns false, and true means only that Save returned
        /// without throwing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AddFolderToDB(Folder p_Folder,string p_ReaderMd5,string p_CaseId)
        {
            string Method_Name = "AddFolderToDB";
            bool bResult = false;
            Folder objFolder = null;
            FolderValue objFolderVal = null;

            try
            {
                if (p_Folder != null)
                {
                    objFolder = p_Folder;

                    objFolderVal = new FolderValue();
                    objFolderVal.FolderPath = objFolder.m_folderPath;
                    // The folder type is stored as its integer value, so reordering that enum
                    // would change the meaning of rows that are already stored.
                    objFolderVal.FolderType = (int)objFolder.m_FolderType;
                    objFolderVal.FolderId = objFolder.m_objFolderID.m_strFolderID;
                    objFolderVal.MailBoxId = objFolder.m_objFolderID.m_objMailboxId.m_strMailboxID;
                    objFolderVal.ReaderId = objFolder.m_objFolderID.m_objMailboxId.m_strReaderID;
                    objFolderVal.MailboxUniqId = objFolder.m_objFolderID.m_objMailboxId.GetUniqueID();
                    objFolderVal.UniqueFolderId = objFolder.m_objFolderID.GetUniqueFolderID();
                    objFolderVal.ParentFolderID = objFolder.m_parentFolderID;

                    objFolderVal.FolderName = objFolder.m_strFolderName;
                    objFolderVal.MailboxName = objFolder.m_strMailboxName;

                    Save(p_ReaderMd5, p_CaseId, TableType.Folder_Table, objFolderVal, false);
                    bResult = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, Method_Name, ex);
            }

            return bResult;
        }

        /// <summary>
        /// Follows the same pattern as AddFolderToDB, for Mailbox_Table. A null mailbox returns
        /// false, and true means Save returned without throwing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AddMailBoxToDB(Mailbox p_MailBox, string p_ReaderMd5, string p_CaseId)
        {
            string Method_Name = "AddMailBoxToDB";
            bool bResult = false;
            Mailbox objMailbox = null;
            MailBoxValue objMailboxVal = null;

            try
            {
                if (p_MailBox != null)
                {
                    objMailbox = p_MailBox;

                    objMailboxVal = new MailBoxValue();
                    objMailboxVal.MailBoxId = objMailbox.m_objMailboxID.m_strMailboxID;
                    objMailboxVal.ReaderId = objMailbox.m_objMailboxID.m_strReaderID;
                    objMailboxVal.UniQueMailBoxId = objMailbox.m_objMailboxID.GetUniqueID();
                    objMailboxVal.MailboxName = objMailbox.m_strMailboxName;
                    objMailboxVal.IsPublicStore = objMailbox.m_isPublicStore;

                    Save(p_ReaderMd5, p_CaseId, TableType.Mailbox_Table, objMailboxVal, false);
                    bResult = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, Method_Name, ex);
            }

            return bResult;
        }

        #endregion

        #region Create Review-Tagging Database

        /// <summary>
        /// Returns the database name from storage, or an empty string when creation throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string CreateReviewDB(string p_strDBPath)
        {
            string Db_Name = string.Empty;

            try
            {
                Db_Name = m_objStorageManager.CreateReviewDB(p_strDBPath);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateReviewDB", ex);
            }
            return Db_Name;
        }

        /// <summary>
        /// Queues one review row for the database at p_DBPath. The row is written only when
        /// SaveAllReviewToDB is called with the same path.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AddReviewToTransaction(string p_DBPath, MailValue p_objVal)
        {
            bool bResult = false;

            try
            {
                bResult = m_objStorageManager.AddReviewToTransaction(p_DBPath, p_objVal);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddReviewToTransaction", ex);
            }
            return bResult;
        }

        /// <summary>
        /// Flushes the review rows that AddReviewToTransaction queued for this path, and returns
        /// false on an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool SaveAllReviewToDB(string p_DBPath)
        {
            bool bResult = false;

            try
            {
                bResult = m_objStorageManager.SaveAllReviewToDB(p_DBPath);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SaveAllReviewToDB", ex);
            }
            return bResult;
        }

        #endregion

        #region Duplicate Report - Support Methods

        /// <summary>
        /// Get Duplicate MD5 from DB for creating Dupliacte report
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Dictionary<string, List<DataRow>> GetDuplicateMD5FromDB(string p_iCaseId)
        {
            // Returns the rows that storage groups for the case under string keys, or null when
            // the lookup throws, so callers must check for null.
            string Method_Name = "GetDuplicateMD5FromDB";
            Dictionary<string, List<DataRow>> DuplicateMD5Values = null;

            try
            {
                DuplicateMD5Values = m_objStorageManager.GetDuplicateMD5FromDB(p_iCaseId);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, Method_Name, ex);
            }
            return DuplicateMD5Values;
        }

        /// <summary>
        /// De-Serialize Duplicate Report given file path
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public object DeSerialize_DupMailDT(string FilePath)
        {
            string method_Name = "btnAddFile_Click";
            FileStream objFileStream = null;
            BinaryFormatter objBinaryFormatter = null;
            object obj_DeserializedobjValue = null;

            try
            {
                // A missing file is not logged, and the method just returns null. A read failure
                // or a rejected type is logged and also returns null, so callers cannot tell these
                // cases apart.
                if (File.Exists(FilePath) == true)
                {
                    // The file is opened read-only and closed in the finally block, including when
                    // deserialization throws.
                    objFileStream = new FileStream(FilePath, FileMode.Open, FileAccess.Read);
                    objBinaryFormatter = new BinaryFormatter();
                    // The report holds one DataTable of duplicate mails, kept as XML within it (with
                    // its format version); nothing else may be built from the file.
                    objBinaryFormatter.Binder = new TypeListBinder(typeof(DataTable), typeof(Version));

                    // The result comes back as object, so the caller has to cast it to the type it
                    // expects.
                    obj_DeserializedobjValue = objBinaryFormatter.Deserialize(objFileStream);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, method_Name, ex);
            }
            finally
            {
                if (objFileStream != null)
                {
                    objFileStream.Close();
                }
                objFileStream = null;
                objBinaryFormatter = null;
            }
            return obj_DeserializedobjValue;
        }
        #endregion


        /// <summary>
        /// Is Server Connected
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsConnected()
        {
            // Returns false when there is no client, when the client reports no connection, or
            // when the check throws.
            bool Result = false;
            try
            {
                if (m_Client != null)
                {
                    Result = m_Client.IsConnectedToService();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "IsConnected", ex);
            }
            return Result;
        }

        /// <summary>
        /// Dequeue Method To index mails and contact present in queue
        /// </summary>
        /// <param name="p_obj"></param>
        /// <param name="objWorkerCount"></param>
        /// <param name="f_FolderID"></param>
        /// <param name="p_AttachFolderPath"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void DequeueItem(object p_obj, WorkerCounter objWorkerCount, string f_FolderID, String p_AttachFolderPath)
        {
            string strmethodname = "DequeueItem";
            m_objLogFile.LogInformation("In DequeueItem ");

            try
            {
                // The item is cast to GenericMessageItem to read its class. Notes go to
                // DequeueMail with the attachment folder, contacts go to DequeueContact without
                // it, and any other class is ignored. A failed cast is logged, not rethrown.
                switch ((((GenericMessageItem)p_obj).m_objIPMClassType))
                {

                    case IPMClassType.IPM_Note:
                        DequeueMail(p_obj, objWorkerCount, f_FolderID, p_AttachFolderPath);
                        break;

                    case IPMClassType.IPM_Contact:
                        DequeueContact(p_obj, objWorkerCount, f_FolderID);
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strmethodname, ex);
            }
            m_objLogFile.LogInformation("Exit DequeueItem ");
        }

        /// <summary>
        /// Dequeue Method to Index Mail
        /// Get all Fields and its data
        /// Add Index
        /// </summary>
        /// <param name="p_obj"></param>
        /// <param name="objWorkerCount"></param>
        /// <param name="f_FolderID"></param>
        /// <param name="p_AttachFolderPath"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void DequeueMail(object p_obj, WorkerCounter objWorkerCount, string f_FolderID, String p_AttachFolderPath)
        {
            string strmethodname = "DequeueMail";

            Hashtable Fields = null;
            Hashtable DateFields = null;

            Mail objMailItem = null;

            List<string> listIndexableFieldsForGlobalSearch = null;

            try
            {
                // The cast throws for anything that is not a Mail. That exception is logged, and
                // the cleanup after the catch still runs.
                objMailItem = (Mail)p_obj;
               
                if (objMailItem != null)
                {
                    // The field tables are requested for each mail from
                    // m_IndexingFieldsXmlFilePath with the tag "Index". Their values are then
                    // replaced in place with this mail's values before they go into IndexParams.
                    Fields = m_objSearchManager.GetListOfFieldsForIndexing(m_IndexingFieldsXmlFilePath, "Index", out DateFields, out listIndexableFieldsForGlobalSearch);
                    FillHashTableWithIndexingFieldsValues(ref Fields, ref DateFields, objMailItem);

                    // The worker counter and folder id pass through unchanged from DequeueItem
                    // into the parameters for this one mail.
                    IndexParams objParam = new IndexParams();
                    objParam.FilePath = objMailItem.m_strEMLFilePath;
                    objParam.Id = objMailItem.m_objMail_ID;
                    objParam.Fields = Fields;
                    objParam.DateFields = DateFields;

                    objParam.AttachmentObj = getAttachIndexObj(objMailItem.Attachments);

                    objParam.objWorkerCount = objWorkerCount;
                    objParam.FolderID = f_FolderID;
                    objParam.SearchableFieldNames = listIndexableFieldsForGlobalSearch;
                    objParam.ConcatAllSearchableFieldsIntoNewField = MessageClass.PerformGlobalSearchOnSingleConcatenatedField;
                    objParam.AttachFolderPath = p_AttachFolderPath;
                    objParam.IsDeleteAttachFile = false;
                    objParam.IsCreate_Unsupported_Attach = true;

                    objParam.FieldAndItsIndexType = m_objSearchManager.GetFieldsAndItsIndexType();

                    this.m_objSearchManager.Index(objParam);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strmethodname, ex);
            }

            // This is the same Mail reference the caller passed in, so the caller's object loses
            // its attachment list here. Code that reads Attachments after dequeuing will find
            // null.
            if (objMailItem != null && objMailItem.Attachments != null)
            {
                objMailItem.Attachments = null;
            }
            objMailItem = null; 
            p_obj = null;
            objWorkerCount = null;
            listIndexableFieldsForGlobalSearch = null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.Hashtable GetListOfFieldsForIndexing(string IndexingFieldsXmlFilePath, string tagName,out System.Collections.Hashtable DateTimeFields, out List<string> SearchableFieldNamesAsPerUI)
        {
            // Both out values are set before anything else so they are assigned on every path.
            // When the search manager is missing or throws, the method returns null.
            DateTimeFields = null;//Date Time DataType
            SearchableFieldNamesAsPerUI = null;

            try
            {
                if (m_objSearchManager != null)
                {
                    return m_objSearchManager.GetListOfFieldsForIndexing(IndexingFieldsXmlFilePath, tagName, out DateTimeFields, out SearchableFieldNamesAsPerUI);
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, "GetListOfFieldsForIndexing", "SearchManager object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetListOfFieldsForIndexing", ex);
            }
            return null;
        }

        /// <summary>
        /// Joins the attachment names with commas.
        /// </summary>
        /// <param name="objAttachs"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetAttachmentNames(ArrayList objAttachs)
        {
            // Each attachment adds a comma and then its file name, or its display name when the
            // file name is empty. For example, "a.pdf" followed by an attachment whose only name
            // is "Note" builds ",a.pdf,Note". A null or empty list returns null.
            string Result = null;
            try
            {
                if (objAttachs != null)
                {
                    // The foreach casts each element to Attachment, so any other element type
                    // throws. The error is logged, and the partly built string is returned without
                    // its commas trimmed.
                    foreach (Attachment objAttach in objAttachs)
                    {
                        if (!string.IsNullOrEmpty(objAttach.FileName))
                        {
                            Result = Result + "," + objAttach.FileName;
                        }
                        else
                        {
                            Result = Result + "," + objAttach.DisplayName;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(Result))
                {
                    // Trim(',') removes only leading and trailing commas, so an empty name in the
                    // middle still leaves a doubled comma, as in "a,,b". The second Trim removes
                    // surrounding whitespace.
                    Result = Result.Trim(',');
                    Result = Result.Trim();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAttachmentNames", ex);
            }

            return Result;
        }


        /// <summary>
        /// Returns a string without blank,null,\0 and invalid characters.
        /// </summary>
        /// <param name="str">Given string</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string RemoveWhiteSpace(string str)
        {
            string m_strMethodName = "RemoveWhiteSpace";
            string CleanData = null;
            try
            {
                if (!string.IsNullOrEmpty(str))
                {
                    CleanData = str.Replace(" ", "");
                    CleanData = CleanData.Replace(" ", "");
                    CleanData = CleanData.Replace("\n", "");
                    // The regex removes every character that is not a word character, leaving only
                    // letters, digits and underscores. For example, "a b-c\n1" becomes "abc1".
                    // Null or empty input returns null.
                    CleanData = Regex.Replace(CleanData, @"[^\w]", "");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, m_strMethodName, ex);
            }
            finally
            {
                str = null;
            }
            return CleanData;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsSearchObjectInstantiated(MailXaminerCommonUtility.SearchInstanceType p_SearchInstanceType)
        {
            bool Result = false;
            try
            {
                // NormalSearch checks the main search manager, and every other instance type
                // checks the keyword search manager. A missing manager throws into the catch, so
                // the method logs the error and returns false instead of failing.
                if (p_SearchInstanceType == MailXaminerCommonUtility.SearchInstanceType.NormalSearch)
                {
                    if (m_objSearchManager != null)
                    {
                        Result = m_objSearchManager.IsSearchObjectInstantiated();
                    }
                    else
                    {
                        throw new Exception("SearchManager object is null.");
                    }
                }
                else
                {
                    if (m_objKeywordSearchManager != null)
                    {
                        Result = m_objKeywordSearchManager.IsSearchObjectInstantiated();
                    }
                    else
                    {
                        throw new Exception("m_objKeywordSearchManager object is null.");
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "IsSearchObjectInstantiated", ex);
            }
            return Result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string ConvertAttachmentIDToString(AttachmentID p_objAttachmentID)
        {
            string Result = "";

            try
            {
                // Joins the reader, mailbox, folder, generic item and attachment ids with
                // underscores, for example "R_M_F_G_A". If any link in the chain is null, the
                // exception is swallowed and an empty string is returned rather than a partial
                // one.
                Result = Result + p_objAttachmentID.m_objItemID.m_objFolderID.m_objMailboxId.m_strReaderID + "_";
                Result = Result + p_objAttachmentID.m_objItemID.m_objFolderID.m_objMailboxId.m_strMailboxID + "_";
                Result = Result + p_objAttachmentID.m_objItemID.m_objFolderID.m_strFolderID + "_";
                Result = Result + p_objAttachmentID.m_objItemID.m_strGenericID + "_";
                Result = Result + p_objAttachmentID.m_strAttachmentID;
            }
            catch (Exception)
            {
                Result = "";
            }
            return Result;
        }

        
        /// <summary>
        /// This method will fill the hashtable with the indexing fields values.
        /// </summary>
        /// <param name="objListOfFieldsForIndexing"></param>
        /// <param name="objListOfDateTimeFieldsForIndexing"></param>
        /// <param name="ItemObj"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void FillHashTableWithIndexingFieldsValues(ref Hashtable objListOfFieldsForIndexing, ref Hashtable objListOfDateTimeFieldsForIndexing, object ItemObj)
        {
            System.Collections.ICollection keys = null;
            try
            {
                #region Get Field Names From Hash Table

                // A null item throws into the outer catch, so both tables are left exactly as they
                // were passed in.
                if (ItemObj == null)
                {
                    throw new Exception("MailObject is null.");
                }

                if (objListOfFieldsForIndexing != null && objListOfFieldsForIndexing.Count > 0)//If object is not null
                {
                    // Keys are copied to an array first because assigning through the Hashtable
                    // indexer while enumerating Keys would invalidate the enumerator and throw.
                    string[] FieldNames = new string[objListOfFieldsForIndexing.Keys.Count];//Collect Fields
                    keys = objListOfFieldsForIndexing.Keys;
                    keys.CopyTo(FieldNames, 0);//Copy To Array
                    for (int i = 0; i < FieldNames.Length; i++)
                    {
                        // Each field has its own try block, so a property that cannot be read is
                        // logged and keeps its earlier value, while the remaining fields are still
                        // filled.
                        try
                        {
                            if (!string.IsNullOrEmpty(FieldNames[i]))
                            {
                                objListOfFieldsForIndexing[FieldNames[i]] = GetPropertyValue(ItemObj, FieldNames[i]);
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, "FillHashTableWithIndexingFieldsValues", "while getting field values->for", ex);
                        }
                    }
                    FieldNames = null;

                    // Runs only after every plain field has been given its value, and only on the
                    // main table.
                    FillHashTableWithStartsWithAndEndsWith(ref objListOfFieldsForIndexing);
                }
                #endregion

                #region Get Date Time Field Values 

                // Date fields are filled in the same way, by property name through
                // GetPropertyValue. This section runs even when the main table was null or empty.
                if (objListOfDateTimeFieldsForIndexing != null && objListOfDateTimeFieldsForIndexing.Count > 0)//If object is not null
                {
                    string[] FieldNames = new string[objListOfDateTimeFieldsForIndexing.Keys.Count];
                    keys = objListOfDateTimeFieldsForIndexing.Keys;
                    keys.CopyTo(FieldNames, 0);

                    for (int i = 0; i < FieldNames.Length; i++)
                    {
                        try
                        {
                            if (!string.IsNullOrEmpty(FieldNames[i]))
                            {
                                objListOfDateTimeFieldsForIndexing[FieldNames[i]] = GetPropertyValue(ItemObj, FieldNames[i]);
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, "FillHashTableWithIndexingFieldsValues", "while getting dataTime field values->for", ex);
                        }
                    }
                    FieldNames = null;

                }
                #endregion
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "FillHashTableWithIndexingFieldsValues", ex);
            }
            finally
            {
                keys = null;
                ItemObj = null;
            }
        }

        /// <summary>
        /// Gets n characters from the given string.
        /// </summary>
        /// <param name="p_str"></param>
        /// <param name="NumberOfCharsToRetrieve"></param>
        /// <param name="p_PositionToStartFrom"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetNCharactersFromString(string p_str, int NumberOfCharsToRetrieve, Position p_PositionToStartFrom)
        {
            string strResult = null;
            try
            {
                // Examples: for "abcdef" with a count of 3, Start gives "abc" and End gives "def".
                // A count of 6 or more returns "abcdef" whole, and a negative count makes
                // Substring throw, which is logged and returns null. Null or empty input also
                // returns null, as does a position other than Start or End when the count is below
                // the length.
                if (!string.IsNullOrEmpty(p_str))
                {
                    if (NumberOfCharsToRetrieve >= p_str.Length)
                    {
                        strResult = p_str;
                    }
                    else if (p_PositionToStartFrom == Position.Start)
                    {
                        strResult = p_str.Substring(0, NumberOfCharsToRetrieve);
                    }
                    else if (p_PositionToStartFrom == Position.End)
                    {
                        strResult = p_str.Substring(p_str.Length - NumberOfCharsToRetrieve);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetNCharactersFromString", ex);
            }
            return strResult;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CombineValuesOfSubjAndBodyInHashTableForPreDefinedSearch(ref Hashtable p_ListOfFieldsForIndexing)
        {
            try
            {
                if (p_ListOfFieldsForIndexing != null && p_ListOfFieldsForIndexing.Count > 0)
                {
                    // "SubjectAndBody" is set only when that key is already in the list along with
                    // the subject and body keys. Its value is the subject, a space and the body. A
                    // null value joins as empty text, so subject "Hi" with a null body gives "Hi
                    // ".
                    if (p_ListOfFieldsForIndexing.ContainsKey("SubjectAndBody") && p_ListOfFieldsForIndexing.ContainsKey(m_FieldName_Subject) && p_ListOfFieldsForIndexing.ContainsKey(m_FieldName_Body))
                    {
                        string m_Str = p_ListOfFieldsForIndexing[m_FieldName_Subject] + " " + p_ListOfFieldsForIndexing[m_FieldName_Body];
                        p_ListOfFieldsForIndexing["SubjectAndBody"] = m_Str;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CombineValuesOfSubjAndBodyInHashTableForPreDefinedSearch", ex);
            }
        }
    }
}
