#pragma warning disable 1587
/// <summary>
/// A group of classes common to Messaging Component items.
/// </summary>
#pragma warning restore 1587
namespace TORTEZA.MessagingHelper
{
    #region MessageCLASS Class
    /// <summary>
    /// This class is used for storing processed message properties.
    /// </summary>
    public class MessageCLASS
    {
        #region Constructor & Destructor
        //-------------------------------------------------------------------------------
        /// <summary>
        /// Default initializer
        /// </summary>
        public MessageCLASS()
        {
        }
        #endregion

        /// <summary>
        /// These are const, so callers compile their values in and must be rebuilt if one changes.
        /// Only this key starts with a capital, so case-sensitive lookups must use "Subject".
        /// </summary>
        public const string Subject = "Subject";
        public const string SenderEmailAddress = "senderemailaddress";
        public const string ReceivedDateTime = "receiveddatetime";
        public const string AttachmentsFileName = "attachmentsfilename";
        public const string AttachmentCount = "attachmentcount";
        public const string RTFBody = "rtfbody";
        public const string Body = "body";
        public const string HTMLBody = "htmlbody";
    }
    #endregion
}
