/*
 * Writes a RequestToSubmitScannedFileDataContract to an XML file and reads one back with
 * DataContractSerializer. Both methods swallow every exception and report failure only through
 * their return value.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using MailXaminerContracts;
using System.Xml;
using System.Runtime.Serialization;

namespace MailXaminerUploaderClient
{
    class UploaderClientHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean SerializeRequestDataContractToXML(string XMLPath, RequestToSubmitScannedFileDataContract ObjectToSerialize)
        {
            Boolean IsSerialize = false;
            try
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(RequestToSubmitScannedFileDataContract));
                using (Stream stream = new FileStream(XMLPath, FileMode.Create, FileAccess.Write))
                using (XmlDictionaryWriter dictionaryWriter = XmlDictionaryWriter.CreateTextWriter(stream, System.Text.Encoding.UTF8))
                {
                    dictionaryWriter.WriteStartDocument();
                    serializer.WriteObject(dictionaryWriter, ObjectToSerialize);
                }
                IsSerialize = true;
            }
            catch (Exception ex)
            { }
            return IsSerialize;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RequestToSubmitScannedFileDataContract DeserializeDataContract(string XMLPath)
        {
            RequestToSubmitScannedFileDataContract ObjOfDataContract = null;
            try
            {
                using (FileStream FStream = new FileStream(XMLPath, FileMode.Open, FileAccess.Read))
                {
                    DataContractSerializer serializer = new DataContractSerializer(typeof(RequestToSubmitScannedFileDataContract));
                    ObjOfDataContract = (RequestToSubmitScannedFileDataContract)serializer.ReadObject(FStream);
                }

            }
            catch (Exception ex)
            { }
            return ObjOfDataContract;
        }
    }
}
