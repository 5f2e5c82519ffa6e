#pragma warning disable 1591

namespace MailExaminer.MailXaminerServiceReference {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class MailXaminerServiceClient : System.ServiceModel.ClientBase<MailExaminer.MailXaminerServiceReference.IMailXaminerService>, MailExaminer.MailXaminerServiceReference.IMailXaminerService {
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MailXaminerServiceClient() {
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MailXaminerServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MailXaminerServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MailXaminerServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MailXaminerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        MailExaminer.MailXaminerServiceReference.GetStreamToSubmitScannedFileResponse MailExaminer.MailXaminerServiceReference.IMailXaminerService.GetStreamToSubmitScannedFile(MailExaminer.MailXaminerServiceReference.FileUploadMessageContract request) {
            return base.Channel.GetStreamToSubmitScannedFile(request);
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetStreamToSubmitScannedFile(string CaseId, string SessionId, string SrcFileMd5, string VirtualPath, System.IO.Stream DataStream) {
            MailExaminer.MailXaminerServiceReference.FileUploadMessageContract inValue = new MailExaminer.MailXaminerServiceReference.FileUploadMessageContract();
            inValue.CaseId = CaseId;
            inValue.SessionId = SessionId;
            inValue.SrcFileMd5 = SrcFileMd5;
            inValue.VirtualPath = VirtualPath;
            inValue.DataStream = DataStream;
            MailExaminer.MailXaminerServiceReference.GetStreamToSubmitScannedFileResponse retVal = ((MailExaminer.MailXaminerServiceReference.IMailXaminerService)(this)).GetStreamToSubmitScannedFile(inValue);
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Ping() {
            return base.Channel.Ping();
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public byte[] GetFilteredDS(MailExaminer.MailXaminerServiceReference.GetFilteredDSDataContract getDataParam) {
            return base.Channel.GetFilteredDS(getDataParam);
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public byte[] GetLastNRecords(MailExaminer.MailXaminerServiceReference.GetLastNRecordsDataContract getDataParam) {
            return base.Channel.GetLastNRecords(getDataParam);
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public byte[] GetAllSourceFilesForCurrentCase(string CaseId) {
            return base.Channel.GetAllSourceFilesForCurrentCase(CaseId);
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public byte[] GetMail(MailExaminer.MailXaminerServiceReference.GetMailDataContract getParam) {
            return base.Channel.GetMail(getParam);
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public byte[] GetAttachment(MailExaminer.MailXaminerServiceReference.GetAttachmentContract getParam) {
            return base.Channel.GetAttachment(getParam);
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public byte[] GetSearchItem(MailExaminer.MailXaminerServiceReference.GetSearchItemDataContract getParam) {
            return base.Channel.GetSearchItem(getParam);
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public byte[] GetAttachmentsFromDB(MailExaminer.MailXaminerServiceReference.GetAttachmentsDataContract getParam) {
            return base.Channel.GetAttachmentsFromDB(getParam);
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetAllCountFromDB(MailExaminer.MailXaminerServiceReference.GetAllCountDataContract getParam) {
            return base.Channel.GetAllCountFromDB(getParam);
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int ReadCount(MailExaminer.MailXaminerServiceReference.ReadCountDataContract getParam) {
            return base.Channel.ReadCount(getParam);
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public byte[] GetAllFileMailFromDB(MailExaminer.MailXaminerServiceReference.GetAllFileMailDataContract getParam) {
            return base.Channel.GetAllFileMailFromDB(getParam);
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool UpdateAllRecordsINClause(MailExaminer.MailXaminerServiceReference.UpdateRecordsINClauseContract getparam) {
            return base.Channel.UpdateAllRecordsINClause(getparam);
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool UpdateRecordINClause(MailExaminer.MailXaminerServiceReference.UpdateRecordsINClauseContract getparam) {
            return base.Channel.UpdateRecordINClause(getparam);
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int Save(MailExaminer.MailXaminerServiceReference.SaveDataContract getParam) {
            return base.Channel.Save(getParam);
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public byte[] Search(MailExaminer.MailXaminerServiceReference.SearchDataContract getParam) {
            return base.Channel.Search(getParam);
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool MarkAsPrivilegeInDB(MailExaminer.MailXaminerServiceReference.MarkAsPrivilegeDataContract getparam) {
            return base.Channel.MarkAsPrivilegeInDB(getparam);
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void StopSearch() {
            base.Channel.StopSearch();
        }
    }
}

#pragma warning restore 1591
