namespace TORTEZA.Logger
{
    /// <summary>
    /// The program's logger as code inside the TORTEZA namespaces names it ("Logger.ExceptionLogger" there
    /// means TORTEZA.Logger): the same logger as global::Logger.ExceptionLogger.
    /// </summary>
    public class ExceptionLogger : global::Logger.ExceptionLogger
    {
        public ExceptionLogger(string p_strName)
            : base(p_strName)
        {
        }
    }
}
