using TORTEZA.Reader.Reader2;

namespace EdbEngine
{
    /// <summary>
    /// The reader the factory hands out for one database file (2003, 2007, 2010 or 2013 format);
    /// the factory returns it both as IReader and as IReader2.
    /// </summary>
    public interface IEDBEngine : IReader2
    {
    }
}
