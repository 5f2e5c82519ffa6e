namespace TORTEZA.WriterManager
{
    /// <summary>
    /// Writer plug-in loader: the writer DLL and factory class come from XML\Writer.xml; the
    /// parameters (CreateWriterParams) go unchanged to the factory.
    /// </summary>
    public class WriterManager
    {
        public object GetWriter(string p_DllPath, string p_ClassName, object[] p_objParams)
        {
            return TORTEZA.ReaderManager.PluginFactory.CreateFromFactory(p_DllPath, p_ClassName, p_objParams);
        }
    }
}
