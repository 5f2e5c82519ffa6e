// Stand-in for the WCF service client: there is no service to reach, so it is never connected and the manager uses local storage.
using System;
using System.Data;

namespace MailXaminerClient
{
    public class MailXaminerServiceClient
    {
        public bool IsConnectedToService()
        {
            return false;
        }

        private static Exception NotConnected()
        {
            return new InvalidOperationException("The examiner service is not connected.");
        }

        public int Save(object p_ReaderMD5, object p_CaseID, object p_TableType, object p_Value) { throw NotConnected(); }
        public DataSet GetFilteredDS(object p_ReaderMD5, object p_CaseID, object p_TableType, object p_Filter) { throw NotConnected(); }
        public DataSet GetFilteredDS(object p_ReaderMD5, object p_CaseID, object p_TableType, object p_Fields, object p_Filter, object p_LogOper) { throw NotConnected(); }
        public DataSet GetFilteredDS(object p_ReaderMD5, object p_CaseID, object p_TableType, object p_Fields, object p_Filter, object p_LogOper, object p_Holder) { throw NotConnected(); }
        public DataTable GetLastNRecords(object p_ReaderMD5, object p_CaseID, object p_TableType, object p_OrderByCol, object p_Fields, object p_Count) { throw NotConnected(); }
        public int ReadCount(object p_ReaderMD5, object p_CaseID, object p_TableType, object p_Filter, object p_Operator) { throw NotConnected(); }
        public int GetAllCountFromDB(object p_CaseID, object p_OpenFileMD5, object p_Filter, object p_TableType, object p_Operator) { throw NotConnected(); }
        public DataTable GetAttachmentsFromDB(object p_CaseID, object p_Fields, object p_OpenFileMD5, object p_Filter) { throw NotConnected(); }
        public DataTable GetAllFileMailFromDB(object p_CaseID, object p_Fields, object p_OpenFileMD5, object p_TableType, object p_Filter) { throw NotConnected(); }
        public DataSet getAllSourceFilesForCurrentCase(object p_CaseID) { throw NotConnected(); }
        public bool UpdateRecordINClause(object p_ReaderMD5, object p_CaseID, object p_TableType, object p_Fields, object p_Data, object p_Values, object p_ColumnName) { throw NotConnected(); }
        public bool UpdateAllRecordsINClause(object p_CaseID, object p_TableType, object p_Fields, object p_Data, object p_OpenFileMD5, object p_Values, object p_ColumnName) { throw NotConnected(); }
        public bool MarkAsPrivilegeInDB(object p_ReaderMD5, object p_CaseID, object p_MailIds, object p_IsPrivilege, object p_IsCommit) { throw NotConnected(); }
        public bool AddLogsToDB_Transaction(object p_ReaderMD5, object p_CaseID, object p_Values) { throw NotConnected(); }
        public object GetMail(object p_ReaderMD5, object p_CaseID, object p_MailId, object p_WithAttachData) { throw NotConnected(); }
        public object GetAttachment(object p_ReaderMD5, object p_CaseID, object p_AttachId) { throw NotConnected(); }
        public object Search(object p_Filter, object p_IndexPath, object p_SearchMode, object p_RemoveDuplicates, object p_InstanceType, object p_ItemType) { throw NotConnected(); }
        public object GetSearchResults(object p_Params, object p_InstanceType) { throw NotConnected(); }
        public void ResetSearch(object p_InstanceType) { throw NotConnected(); }
        public string GetHighlightedToken(object p_InstanceType, object p_Body, object p_ItemType) { throw NotConnected(); }
    }
}
