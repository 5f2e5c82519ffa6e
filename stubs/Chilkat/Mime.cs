// Stand-in for Chilkat.Mime (Chilkat .NET): a MIME document handed between Email objects.
namespace Chilkat
{
    /// <summary>The MIME bytes of a message, as Email.GetMimeObject gives them and Email.SetFromMimeObject takes them.</summary>
    public class Mime
    {
        internal byte[] m_bytes;

        public Mime()
        {
        }
    }
}
