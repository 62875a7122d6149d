/*
 * Registers the service for installation. RunInstaller(true) lets the install tools find this
 * class, which installs the service under HostService's name, running as LocalSystem with
 * automatic start.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace JalteRix.Services.Host
{
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private System.ComponentModel.IContainer components;
        private System.ServiceProcess.ServiceProcessInstaller ASServiceHostProcessInstaller;
        private System.ServiceProcess.ServiceInstaller ASServiceHostInstaller;

        public ProjectInstaller()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wired to AfterInstall but does nothing.
        /// </summary>
        private void serviceInstaller1_AfterInstall(object sender, InstallEventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ASServiceHostProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();
            this.ASServiceHostInstaller = new System.ServiceProcess.ServiceInstaller();
            this.ASServiceHostProcessInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.ASServiceHostProcessInstaller.Password = null;
            this.ASServiceHostProcessInstaller.Username = null;
            this.ASServiceHostInstaller.Description = "JalteRix AG LocateMyPrinters Service";
            this.ASServiceHostInstaller.DisplayName = "JalteRix LMP Service";
            this.ASServiceHostInstaller.ServiceName = "JalteRix LMP Service";
            this.ASServiceHostInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            this.ASServiceHostInstaller.AfterInstall += new System.Configuration.Install.InstallEventHandler(this.serviceInstaller1_AfterInstall);
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.ASServiceHostProcessInstaller,
            this.ASServiceHostInstaller});
        }

    }
}
