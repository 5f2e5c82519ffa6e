#pragma warning disable 413

namespace TORTEZA.MessagingHelper
{
	/// <summary>
	/// Attachment found delegate
	/// </summary>
	/// <param name="p_obj">Attachment parameter</param>
	public delegate void AttachmentFound1(object p_obj);
}
