/*
 * Starts the service under the service control manager or, when run interactively, installs or
 * uninstalls it.
 */
using System;
using System.ServiceProcess;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Configuration.Install;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace VelmeNia
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void Main(string[] args)
        {
            // Any exception from building the service, installing or running it is swallowed, so
            // the process ends without a message.
            try
            {
                ServiceBase[] ServicesToRun;
                ServicesToRun = new ServiceBase[] 
			    { 
				    new MailXaminerBatchScanService() 
			    };


                if (Environment.UserInteractive)
                {
                    // All arguments are joined with no separator, so "--in" "stall" also matches
                    // --install. Any other text, or none, does nothing in interactive mode.
                    string parameter = string.Concat(args);
                    switch (parameter)
                    {
                        case "--install":
						    ManagedInstallerClass.InstallHelper(new string[] { System.Reflection.Assembly.GetExecutingAssembly().Location});
						    break;
                        case "--uninstall":
                            // "/u" makes InstallHelper uninstall the installers found in this
                            // assembly instead of installing them.
                            ManagedInstallerClass.InstallHelper(new string[] { "/u", System.Reflection.Assembly.GetExecutingAssembly().Location});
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
