/*
 * Records where a message sits: its mail ID, an offset and a size, plus the folder path and name,
 * each copied by the constructor into public, writable fields.
 */
using TORTEZA.SysMessagingItems;

namespace TORTEZA.EudoraEngine
{
    public class MessageOffset
    {
        public MailID mailId;
        /// <summary>
        /// Offset and size are ints, so both are limited to the int range.
        /// </summary>
        public int MBXOffset;
        public int MSGSize;
        public string FolderPath;
        public string FolderName;

        public MessageOffset(MailID p_mailId,int p_MBXOffset, int p_MSGSize, string p_FolderPath, string p_FolderName)
        {
            this.mailId = p_mailId;
            this.MBXOffset = p_MBXOffset;
            this.MSGSize = p_MSGSize;
            this.FolderPath = p_FolderPath;
            this.FolderName = p_FolderName;
        }
    }
}
