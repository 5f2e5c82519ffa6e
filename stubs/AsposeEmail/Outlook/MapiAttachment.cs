// Stand-in for Aspose.Email.Outlook.MapiAttachment: one attachment storage of an MSG file; an embedded message is saved through MsgReader.
using System.IO;
using MsgReaderStorage = MsgReader.Outlook.Storage;

namespace Aspose.Email.Outlook
{
    public class MapiAttachment
    {
        private const long PR_DISPLAY_NAME_ID = 0x3001;
        private const long PR_ATTACH_DATA_BIN = 0x37010102;
        private const int PR_ATTACH_EXTENSION_ID = 0x3703;
        private const int PR_ATTACH_FILENAME_ID = 0x3704;
        private const int PR_ATTACH_LONG_FILENAME_ID = 0x3707;

        private readonly MapiPropertyCollection m_objProperties;
        // The same attachment as MsgReader loaded it: a Storage.Attachment, or a Storage.Message when embedded.
        private readonly object m_objLoaded;

        internal MapiAttachment(MapiPropertyCollection p_objProperties, object p_objLoaded)
        {
            m_objProperties = p_objProperties;
            m_objLoaded = p_objLoaded;
        }

        public MapiPropertyCollection Properties
        {
            get { return m_objProperties; }
        }

        public string DisplayName
        {
            get { return m_objProperties.GetStringAnyType((int)PR_DISPLAY_NAME_ID); }
        }

        /// <summary>The base (short) file name, PR_ATTACH_FILENAME.</summary>
        public string FileName
        {
            get { return m_objProperties.GetStringAnyType(PR_ATTACH_FILENAME_ID); }
        }

        public string LongFileName
        {
            get { return m_objProperties.GetStringAnyType(PR_ATTACH_LONG_FILENAME_ID); }
        }

        public string Extension
        {
            get { return m_objProperties.GetStringAnyType(PR_ATTACH_EXTENSION_ID); }
        }

        /// <summary>The attached file's bytes; null for an embedded message, which has no binary data.</summary>
        public byte[] BinaryData
        {
            get
            {
                MsgReaderStorage.Attachment objAttachment = m_objLoaded as MsgReaderStorage.Attachment;
                if (objAttachment != null && objAttachment.Data != null)
                    return objAttachment.Data;
                return m_objProperties.GetBytes(PR_ATTACH_DATA_BIN);
            }
        }

        /// <summary>Writes the attachment to a file: the data of a file attachment, or an embedded message as a .msg file.</summary>
        public void Save(string fileName)
        {
            MsgReaderStorage.Message objEmbedded = m_objLoaded as MsgReaderStorage.Message;
            if (objEmbedded != null)
            {
                objEmbedded.Save(fileName);
                return;
            }
            File.WriteAllBytes(fileName, BinaryData ?? new byte[0]);
        }

        public string GetPropertyString(long tag)
        {
            return m_objProperties.GetString(tag);
        }

        public long? GetPropertyLong(long tag)
        {
            return m_objProperties.GetLong(tag);
        }
    }
}
