using System;
using System.Configuration;
using log4net;
using log4net.Config;

namespace Logger
{
    /// <summary>
    /// The program's logger: every part logs through it; it writes through log4net under the name it is given.
    /// </summary>
    public class ExceptionLogger
    {
        private static readonly object s_lock = new object();
        private readonly ILog m_log;

        public ExceptionLogger(string p_strName)
        {
            lock (s_lock)
            {
                // Where the program's .config carries a log4net section, it decides where the log goes.
                if (!LogManager.GetRepository().Configured && ConfigurationManager.GetSection("log4net") != null)
                    XmlConfigurator.Configure();
            }
            m_log = LogManager.GetLogger(string.IsNullOrEmpty(p_strName) ? "MailExaminer" : p_strName);
        }

        public void LogError(string p_strClass, string p_strMethod, Exception p_objException)
        {
            m_log.Error(p_strClass + "." + p_strMethod, p_objException);
        }

        public void LogError(string p_strClass, string p_strMethod, string p_strMessage)
        {
            m_log.Error(p_strClass + "." + p_strMethod + ": " + p_strMessage);
        }

        public void LogError(string p_strClass, string p_strMethod, string p_strMessage, Exception p_objException)
        {
            m_log.Error(p_strClass + "." + p_strMethod + ": " + p_strMessage, p_objException);
        }

        public void LogInformation(string p_strMessage)
        {
            m_log.Info(p_strMessage);
        }

        public void LogDebug(string p_strMessage)
        {
            m_log.Debug(p_strMessage);
        }

        public void LogWarning(string p_strMessage)
        {
            m_log.Warn(p_strMessage);
        }
    }
}
