/*
 * RunInstaller(true) lets the .NET install tooling find this installer. It registers one service
 * set to start automatically, with a process installer whose user name and password are left null.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace MailXaminerNSFScanService
{
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private IContainer components = null;
        private ServiceInstaller serviceInstaller1;
        private ServiceProcessInstaller SysNSFIndexer;

        public ProjectInstaller()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.serviceInstaller1 = new ServiceInstaller();
            this.SysNSFIndexer = new ServiceProcessInstaller();
            // 
            // serviceInstaller1
            // 
            this.serviceInstaller1.DisplayName = "AlroNia";
            this.serviceInstaller1.ServiceName = "EmailNSFScanService";
            this.serviceInstaller1.StartType = ServiceStartMode.Automatic;
            // 
            // SysNSFIndexer
            // 
            this.SysNSFIndexer.Password = null;
            this.SysNSFIndexer.Username = null;
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new Installer[] {
            this.serviceInstaller1,
            this.SysNSFIndexer});
        }
    }
}
