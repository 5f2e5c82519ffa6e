namespace TORTEZA.IncrediMailEngine
{
	/// <summary>
	/// Contains the information for the attachment file
	/// </summary>
	internal struct AttachmentInfo
	{
		/// <summary>
		/// The GUID for the attachment file
		/// </summary>
		public string AttachmentGUID;

		/// <summary>
		/// The name of the attachment file
		/// </summary>
		public string AttachmentName;
	}
}
