using TORTEZA.Reader.Reader2;

namespace TORTEZA.OLMReader
{
    /// <summary>
    /// The OLM reader as its factory hands it out: a full reader of mails and of the
    /// calendar, contact, task and note items of the archive.
    /// </summary>
    public interface IOLMReader : IReader2
    {
    }
}
