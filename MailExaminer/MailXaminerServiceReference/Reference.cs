namespace MailExaminer.MailXaminerServiceReference {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Logical_Operator", Namespace="http://schemas.datacontract.org/2004/07/TORTEZA.PrinoVex.MailExaminer.StorageFramework" )]
    public enum Logical_Operator : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AND = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OR = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Operator", Namespace="http://schemas.datacontract.org/2004/07/TORTEZA.PrinoVex.MailExaminer.StorageF" +
        "ramework")]
    public enum Operator : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EQUALTO = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LIKE = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GREATERTHAN = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LESSTHAN = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NOTEQUALTO = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GREATERTHANEQUALTO = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LESSTHANEQUALTO = 6,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TableType", Namespace="http://schemas.datacontract.org/2004/07/TORTEZA.PrinoVex.MailExaminer.StorageFrame" +
        "work")]
    public enum TableType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Attachment = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Case = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Duplicate_MD5 = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EvidenceList = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Keyword = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Log = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MD5 = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReaderArchive = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SearchFilters = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SearchIndexArchive = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SearchTable = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SourceFiles = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Temp = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UIBusinessStore = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Folder = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MailBox = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Mail = 16,
    }
}

namespace MailExaminer.UserControls
{
    internal enum ClickedType
    {
        RightClick,
        ViewAll,
        View,
        // The row menu's View (RightClick) previews the clicked row; the window's handler knows it as Preview.
        Preview = RightClick
    }

}


namespace MailExaminer.MailXaminerServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="MailXaminerServiceReference.IMailXaminerService")]
    public interface IMailXaminerService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailXaminerService/GetStreamToSubmitScannedFile", ReplyAction="http://tempuri.org/IMailXaminerService/GetStreamToSubmitScannedFileResp" +
            "onse")]
        GetStreamToSubmitScannedFileResponse GetStreamToSubmitScannedFile(FileUploadMessageContract request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailXaminerService/Ping", ReplyAction="http://tempuri.org/IMailXaminerService/PingResponse")]
        bool Ping();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailXaminerService/GetFilteredDS", ReplyAction="http://tempuri.org/IMailXaminerService/GetFilteredDSResponse")]
        byte[] GetFilteredDS(GetFilteredDSDataContract getDataParam);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailXaminerService/GetLastNRecords", ReplyAction="http://tempuri.org/IMailXaminerService/GetLastNRecordsResponse")]
        byte[] GetLastNRecords(GetLastNRecordsDataContract getDataParam);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailXaminerService/GetAllSourceFilesForCurrentCase", ReplyAction="http://tempuri.org/IMailXaminerService/GetAllSourceFilesForCurrentCaseResp" +
            "onse")]
        byte[] GetAllSourceFilesForCurrentCase(string CaseId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailXaminerService/GetMail", ReplyAction="http://tempuri.org/IMailXaminerService/GetMailResponse")]
        byte[] GetMail(GetMailDataContract getParam);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailXaminerService/GetAttachment", ReplyAction="http://tempuri.org/IMailXaminerService/GetAttachmentResponse")]
        byte[] GetAttachment(GetAttachmentContract getParam);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailXaminerService/GetSearchItem", ReplyAction="http://tempuri.org/IMailXaminerService/GetSearchItemResponse")]
        byte[] GetSearchItem(GetSearchItemDataContract getParam);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailXaminerService/GetAttachmentsFromDB", ReplyAction="http://tempuri.org/IMailXaminerService/GetAttachmentsFromDBResponse")]
        byte[] GetAttachmentsFromDB(GetAttachmentsDataContract getParam);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailXaminerService/GetAllCountFromDB", ReplyAction="http://tempuri.org/IMailXaminerService/GetAllCountFromDBResponse")]
        int GetAllCountFromDB(GetAllCountDataContract getParam);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailXaminerService/ReadCount", ReplyAction="http://tempuri.org/IMailXaminerService/ReadCountResponse")]
        int ReadCount(ReadCountDataContract getParam);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailXaminerService/GetAllFileMailFromDB", ReplyAction="http://tempuri.org/IMailXaminerService/GetAllFileMailFromDBResponse")]
        byte[] GetAllFileMailFromDB(GetAllFileMailDataContract getParam);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailXaminerService/UpdateAllRecordsINClause", ReplyAction="http://tempuri.org/IMailXaminerService/UpdateAllRecordsINClauseResponse")]
        bool UpdateAllRecordsINClause(UpdateRecordsINClauseContract getparam);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailXaminerService/UpdateRecordINClause", ReplyAction="http://tempuri.org/IMailXaminerService/UpdateRecordINClauseResponse")]
        bool UpdateRecordINClause(UpdateRecordsINClauseContract getparam);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailXaminerService/Save", ReplyAction="http://tempuri.org/IMailXaminerService/SaveResponse")]
        int Save(SaveDataContract getParam);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailXaminerService/Search", ReplyAction="http://tempuri.org/IMailXaminerService/SearchResponse")]
        byte[] Search(SearchDataContract getParam);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailXaminerService/MarkAsPrivilegeInDB", ReplyAction="http://tempuri.org/IMailXaminerService/MarkAsPrivilegeInDBResponse")]
        bool MarkAsPrivilegeInDB(MarkAsPrivilegeDataContract getparam);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IMailXaminerService/StopSearch", ReplyAction="http://tempuri.org/IMailXaminerService/StopSearchResponse")]
        void StopSearch();
    }
}
