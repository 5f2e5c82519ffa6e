using System;
using System.Runtime.Serialization;

namespace MailXaminerContracts
{
    /// <summary>The request a scan service leaves in the upload folder: the scanned source and its reader.</summary>
    [DataContract]
    public class RequestToSubmitScannedFileDataContract
    {
        [DataMember]
        public string MD5HashOfFile;

        [DataMember]
        public string CaseID;

        [DataMember]
        public string ReaderDirectoryAbsolutePath;

        [DataMember]
        public string ReaderID;
    }
}
