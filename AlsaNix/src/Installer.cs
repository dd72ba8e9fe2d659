/*
 * Describes how the service is installed: the install tooling finds this class through
 * RunInstaller(true), and the two installers added in InitializeComponent register a service named
 * AlsaNix that runs as LocalSystem and starts automatically.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace AlsaNix {
    [RunInstaller(true)]
    public class Installer : System.Configuration.Install.Installer {
        private IContainer components = null;
        private ServiceProcessInstaller serviceProcessInstaller;
        private ServiceController serviceController;
        private ServiceInstaller serviceInstaller;

        public Installer() {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.serviceProcessInstaller = new ServiceProcessInstaller();
            this.serviceController = new ServiceController();
            this.serviceInstaller = new ServiceInstaller();
            // 
            // serviceProcessInstaller
            // 
            this.serviceProcessInstaller.Account = ServiceAccount.LocalSystem;
            this.serviceProcessInstaller.Password = null;
            this.serviceProcessInstaller.Username = null;
            // 
            // serviceController
            // 
            this.serviceController.MachineName = "localhost";
            this.serviceController.ServiceName = "AlsaNix";
            // 
            // serviceInstaller
            // 
            this.serviceInstaller.Description = "The LORLENO LPR Sync component";
            this.serviceInstaller.DisplayName = "LORLENO LPR Sync";
            this.serviceInstaller.ServiceName = "AlsaNix";
            this.serviceInstaller.StartType = ServiceStartMode.Automatic;
            // 
            // Installer
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
                this.serviceProcessInstaller,
                this.serviceInstaller});
        }
    }
}
