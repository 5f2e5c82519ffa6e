/*
 * Makes sure a Windows service named by MessageClass.NSF_Service_Name is registered, running the
 * runtime's InstallUtil on it when it is absent. The service executable is expected beside this
 * assembly and named after the service. The result is true when the service already exists or
 * InstallUtil exits with code 0. It is false when either file is missing or an error occurs, and
 * errors are logged.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using Logger;

namespace MailExaminer.Classes
{
    /// <summary>Installs the NSF scan service (BridaRix) with the framework's InstallUtil when it is not installed yet.</summary>
    internal class PrinoVex_ServiceInstaller
    {
        private const string CLASS_NAME = "PrinoVex_ServiceInstaller";
        private static ExceptionLogger m_objLogFile = new ExceptionLogger(CLASS_NAME);

        internal bool InstallNSFService()
        {
            try
            {
                foreach (ServiceController objService in ServiceController.GetServices())
                {
                    // The match ignores case, so a service registered with other casing counts as
                    // installed and nothing is run.
                    if (string.Equals(objService.ServiceName, MessageClass.NSF_Service_Name, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
                string strExePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), MessageClass.NSF_Service_Name + ".exe");
                string strInstallUtil = Path.Combine(System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory(), "InstallUtil.exe");
                if (!File.Exists(strExePath) || !File.Exists(strInstallUtil))
                {
                    return false;
                }
                using (Process objProcess = Process.Start(new ProcessStartInfo(strInstallUtil, "\"" + strExePath + "\"") { UseShellExecute = false, CreateNoWindow = true }))
                {
                    // Blocks the calling thread until InstallUtil exits, with no timeout.
                    objProcess.WaitForExit();
                    return objProcess.ExitCode == 0;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "InstallNSFService", ex);
                return false;
            }
        }
    }
}
