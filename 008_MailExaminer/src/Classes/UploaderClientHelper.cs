using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using Logger;
using MailXaminerContracts;

namespace MailExaminer.Classes
{
    /// <summary>Writes the upload request of a scanned source as XML into the uploader's hot folder (read by part 010's uploader).</summary>
    internal class UploaderClientHelper
    {
        private const string CLASS_NAME = "UploaderClientHelper";
        private static ExceptionLogger m_objLogFile = new ExceptionLogger(CLASS_NAME);

        public bool SerializeRequestDataContractToXML(string XMLPath, RequestToSubmitScannedFileDataContract ObjectToSerialize)
        {
            try
            {
                DataContractSerializer objSerializer = new DataContractSerializer(typeof(RequestToSubmitScannedFileDataContract));
                using (Stream objStream = new FileStream(XMLPath, FileMode.Create, FileAccess.Write))
                using (XmlDictionaryWriter objWriter = XmlDictionaryWriter.CreateTextWriter(objStream, Encoding.UTF8))
                {
                    objWriter.WriteStartDocument();
                    objSerializer.WriteObject(objWriter, ObjectToSerialize);
                }
                return true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SerializeRequestDataContractToXML", ex);
                return false;
            }
        }
    }
}
