namespace TORTEZA.ReaderManager
{
    /// <summary>
    /// Reader plug-in loader: the reader DLL and factory class come from XML\Reader.xml; the
    /// parameters (CreateParam and the reader access key) go unchanged to the factory.
    /// </summary>
    public class ReaderManager
    {
        public object GetReader(string p_DllPath, string p_ClassName, object[] p_objParams)
        {
            return PluginFactory.CreateFromFactory(p_DllPath, p_ClassName, p_objParams);
        }
    }
}
