// Stand-in for Aspose.Email.Mime.HeaderCollection: the transport headers of a message as read from the MSG file.
namespace Aspose.Email.Mime
{
    public class HeaderCollection
    {
        private readonly string m_strText;

        internal HeaderCollection(string p_strText)
        {
            m_strText = p_strText ?? string.Empty;
        }

        /// <summary>The header block as it stands in PR_TRANSPORT_MESSAGE_HEADERS.</summary>
        public override string ToString()
        {
            return m_strText;
        }
    }
}
