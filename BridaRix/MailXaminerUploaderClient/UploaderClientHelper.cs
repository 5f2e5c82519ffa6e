using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using MailXaminerContracts;
using sysMessages = BridaRix.MessageClass;

namespace MailXaminerUploaderClient
{
    /// <summary>
    /// The class contains all the helper methods used in the process of Uploading Scanned 
    /// Archive Files to the MailXaminer server for their analysis
    /// </summary>
    class UploaderClientHelper
    {
        /// <summary>
        /// Holds the name of the class
        /// </summary>
        private const string CLASS_NAME = "UploaderClientHelper";

        /// <summary>
        /// Method to serialize the RequestToSubmitScannedFileDataContract object in an XML file
        /// </summary>
        /// <param name="XMLPath">Path of the XML file to be created for serialization</param>
        /// <param name="ObjectToSerialize">Instance of the RequestToSubmitScannedFileDataContract class 
        /// that is to be serialized in the XML</param>
        /// <returns>True in case of successful serialization False Otherwise</returns>
        public bool SerializeRequestDataContractToXML(string XMLPath, RequestToSubmitScannedFileDataContract ObjectToSerialize)
        {
            // Returns false on any exception, including a bad path or a serialization failure; the
            // exception is logged rather than rethrown.
            bool MethodExecutionStatus = false;
            try
            {
                DataContractSerializer ObjSerializeData = new DataContractSerializer(typeof(RequestToSubmitScannedFileDataContract));

                // FileMode.Create overwrites any existing file at XMLPath.
                using (Stream ObjStream = new FileStream(XMLPath, FileMode.Create, FileAccess.Write))
                {
                    using (XmlDictionaryWriter Writer = XmlDictionaryWriter.CreateTextWriter(ObjStream, Encoding.UTF8))
                    {
                        // Writes the XML declaration before the root element; disposing the writer
                        // before the stream flushes it first.
                        Writer.WriteStartDocument();
                        ObjSerializeData.WriteObject(Writer, ObjectToSerialize);   
                    }
                }
                MethodExecutionStatus = true;
            }
            catch (Exception ex)
            {
                sysMessages.m_objLogFile.LogError(CLASS_NAME, "SerializeRequestDataContractToXML", ex);
            }
            return MethodExecutionStatus;
        }

        /// <summary>
        /// Method to Deserialize the RequestToSubmitScannedFileDataContract object in an XML file
        /// </summary>
        /// <param name="XMLPath">Path of the XML file from which serialized data needs to be
        /// fetched</param>
        /// <returns>An instance of the RequestToSubmitScannedFileDataContract holding the 
        /// Deserialized data in case of success Null Otherwise</returns>
        public RequestToSubmitScannedFileDataContract DeserializeDataContract(string XMLPath)
        {
            // Returns null when the file is missing, cannot be read, or does not hold this
            // contract type, so callers must check for null.
            RequestToSubmitScannedFileDataContract Result = null;
            try
            {
                using (FileStream StreamObj = new FileStream(XMLPath, FileMode.Open, FileAccess.Read))
                {
                    DataContractSerializer ObjSerializeData = new DataContractSerializer(typeof(RequestToSubmitScannedFileDataContract));
                    Result = (RequestToSubmitScannedFileDataContract)ObjSerializeData.ReadObject(StreamObj);
                }
            }
            catch (Exception ex)
            {
                sysMessages.m_objLogFile.LogError(CLASS_NAME, "DeserializeDataContract", ex);
            }
            return Result;
        }
    }
}
