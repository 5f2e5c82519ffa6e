// The data contracts of the examiner's WCF service reference (the service itself can't be had): only what the client sets.
namespace MailExaminer.MailXaminerServiceReference
{
    using System.Runtime.Serialization;

    /// <summary>
    /// These contracts declare no data members, so serializing one carries no values.
    /// </summary>
    [DataContract] public class GetFilteredDSDataContract { }
    [DataContract] public class GetLastNRecordsDataContract { }
    [DataContract] public class GetMailDataContract { }
    [DataContract] public class GetAttachmentContract { }
    [DataContract] public class GetSearchItemDataContract { }
    [DataContract] public class GetAttachmentsDataContract { }
    [DataContract] public class GetAllCountDataContract { }
    [DataContract] public class ReadCountDataContract { }
    [DataContract] public class GetAllFileMailDataContract { }
    [DataContract] public class UpdateRecordsINClauseContract { }
    [DataContract] public class SaveDataContract { }
    [DataContract] public class SearchDataContract { }
    [DataContract] public class MarkAsPrivilegeDataContract { }

    /// <summary>
    /// A message contract whose four strings travel as message headers. The stream is the single
    /// body member, so the file content can be sent as a stream while the identifying strings ride
    /// in the headers.
    /// </summary>
    [System.ServiceModel.MessageContract]
    public class FileUploadMessageContract
    {
        [System.ServiceModel.MessageHeader] public string CaseId;
        [System.ServiceModel.MessageHeader] public string SessionId;
        [System.ServiceModel.MessageHeader] public string SrcFileMd5;
        [System.ServiceModel.MessageHeader] public string VirtualPath;
        [System.ServiceModel.MessageBodyMember] public System.IO.Stream DataStream;
    }

    /// <summary>
    /// An empty message contract: the response carries no headers and no body members.
    /// </summary>
    [System.ServiceModel.MessageContract]
    public class GetStreamToSubmitScannedFileResponse { }
}
