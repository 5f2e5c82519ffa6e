/*
 * Entry point that runs the service under the Service Control Manager, or installs or uninstalls
 * it when started from a console. Arguments are joined with no separator, so only a lone
 * "--install" or "--uninstall" matches.
 */
using System;
using System.Configuration.Install;
using System.Reflection;
using System.ServiceProcess;

namespace BridaRix
{
    static class Program
    {
        static void Main(string[] args)
        {
            try
            {
                ServiceBase[] ServicesToRun;
                ServicesToRun = new ServiceBase[]
				{
					new MailXaminerNSFScanService()
				};

                if (Environment.UserInteractive)
                {
                    // For example, the arguments "--install" and "x" join to "--installx" and
                    // match neither case, so nothing happens.
                    string parameter = string.Concat(args);

                    switch (parameter)
                    {
                        case "--install":
                            ManagedInstallerClass.InstallHelper(new string[] { Assembly.GetExecutingAssembly().Location });
                            break;

                        case "--uninstall":

                            ManagedInstallerClass.InstallHelper(new string[] { "/u", Assembly.GetExecutingAssembly().Location });
                            break;
                    }
                }
                else
                {
                    ServiceBase.Run(ServicesToRun);
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
