// Stand-in for Aspose.Email.Outlook.MapiMessage: an Outlook .msg file read through MsgReader (message) and OpenMcdf (raw MAPI properties).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Aspose.Email.Mime;
using OpenMcdf;
using MsgReaderStorage = MsgReader.Outlook.Storage;

namespace Aspose.Email.Outlook
{
    public class MapiMessage : IDisposable
    {
        private const string ATTACH_STORAGE_PREFIX = "__attach_version1.0_#";
        private const int TOP_LEVEL_HEADER_SIZE = 32;
        private const int ATTACHMENT_HEADER_SIZE = 8;
        private const long PR_MESSAGE_CODEPAGE = 0x3FFD0003;
        private const int PR_SENDER_ADDRTYPE_ID = 0x0C1E;
        private const int PR_DISPLAY_BCC_ID = 0x0E02;
        private const int PR_DISPLAY_CC_ID = 0x0E03;
        private const int PR_DISPLAY_TO_ID = 0x0E04;

        private MsgReaderStorage.Message m_objMessage;
        private RootStorage m_objRoot;
        private readonly MapiPropertyCollection m_objProperties;
        private readonly MapiAttachmentCollection m_objAttachments = new MapiAttachmentCollection();

        private MapiMessage(byte[] p_arrFile)
        {
            m_objMessage = new MsgReaderStorage.Message(new MemoryStream(p_arrFile, false));
            m_objRoot = RootStorage.Open(new MemoryStream(p_arrFile, false));
            m_objProperties = new MapiPropertyCollection(m_objRoot, TOP_LEVEL_HEADER_SIZE, Encoding.Default);
            long? lCodePage = m_objProperties.GetLong(PR_MESSAGE_CODEPAGE);
            if (lCodePage.HasValue)
            {
                try
                {
                    m_objProperties.String8Encoding = Encoding.GetEncoding((int)lCodePage.Value);
                }
                catch (ArgumentException)
                {
                }
                catch (NotSupportedException)
                {
                }
            }

            // MsgReader lists the attachment storages in the order the compound file enumerates them, as here.
            List<object> lstLoaded = m_objMessage.Attachments;
            int iIndex = 0;
            foreach (EntryInfo objEntry in m_objRoot.EnumerateEntries())
            {
                if (objEntry.Type != EntryType.Storage || !objEntry.Name.StartsWith(ATTACH_STORAGE_PREFIX, StringComparison.Ordinal))
                    continue;
                object objLoaded = lstLoaded != null && iIndex < lstLoaded.Count ? lstLoaded[iIndex] : null;
                m_objAttachments.Add(new MapiAttachment(new MapiPropertyCollection(m_objRoot.OpenStorage(objEntry.Name), ATTACHMENT_HEADER_SIZE, m_objProperties.String8Encoding), objLoaded));
                iIndex++;
            }
        }

        /// <summary>Loads an Outlook message file; throws when the file is no compound MSG file.</summary>
        public static MapiMessage FromFile(string fileName)
        {
            return new MapiMessage(File.ReadAllBytes(fileName));
        }

        public string Subject
        {
            get { return m_objMessage.Subject; }
        }

        public string ConversationTopic
        {
            get { return m_objMessage.ConversationTopic; }
        }

        /// <summary>When the sender submitted the message (UTC); DateTime.MinValue when the file has no date.</summary>
        public DateTime ClientSubmitTime
        {
            get { return m_objMessage.SentOn.HasValue ? m_objMessage.SentOn.Value.UtcDateTime : DateTime.MinValue; }
        }

        /// <summary>When the message was delivered (UTC); DateTime.MinValue when the file has no date.</summary>
        public DateTime DeliveryTime
        {
            get { return m_objMessage.ReceivedOn.HasValue ? m_objMessage.ReceivedOn.Value.UtcDateTime : DateTime.MinValue; }
        }

        /// <summary>Html when the message has an HTML body (own or inside its RTF), else Rtf when it has an RTF body, else PlainText.</summary>
        public BodyContentType BodyType
        {
            get
            {
                if (!string.IsNullOrEmpty(m_objMessage.BodyHtml))
                    return BodyContentType.Html;
                if (!string.IsNullOrEmpty(m_objMessage.BodyRtf))
                    return BodyContentType.Rtf;
                return BodyContentType.PlainText;
            }
        }

        public string Body
        {
            get { return m_objMessage.BodyText; }
        }

        public string BodyHtml
        {
            get { return m_objMessage.BodyHtml; }
        }

        public string BodyRtf
        {
            get { return m_objMessage.BodyRtf; }
        }

        public string DisplayTo
        {
            get { return m_objProperties.GetStringAnyType(PR_DISPLAY_TO_ID); }
        }

        public string DisplayCc
        {
            get { return m_objProperties.GetStringAnyType(PR_DISPLAY_CC_ID); }
        }

        public string DisplayBcc
        {
            get { return m_objProperties.GetStringAnyType(PR_DISPLAY_BCC_ID); }
        }

        public string SenderEmailAddress
        {
            get { return m_objMessage.Sender != null ? m_objMessage.Sender.Email : null; }
        }

        public string SenderName
        {
            get { return m_objMessage.Sender != null ? m_objMessage.Sender.DisplayName : null; }
        }

        public string SenderAddressType
        {
            get { return m_objProperties.GetStringAnyType(PR_SENDER_ADDRTYPE_ID); }
        }

        public string InternetMessageId
        {
            get { return m_objMessage.Id; }
        }

        public HeaderCollection Headers
        {
            get { return new HeaderCollection(m_objMessage.TransportMessageHeaders); }
        }

        public MapiAttachmentCollection Attachments
        {
            get { return m_objAttachments; }
        }

        public void Dispose()
        {
            if (m_objMessage != null)
                m_objMessage.Dispose();
            if (m_objRoot != null)
                m_objRoot.Dispose();
            m_objMessage = null;
            m_objRoot = null;
        }
    }
}
