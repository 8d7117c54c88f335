/*
 * Sets up a Windows service named IxdenexWin that runs as LocalSystem and starts automatically.
 * The constructor builds the installers, keeps the service installer out of the installer
 * collection, and hooks three install events. After install, the service is registered only if it
 * is missing, and then a registry DWORD is set. Before uninstall, processes are killed by name.
 * After uninstall, a service that is still registered is removed. Each hooked handler swallows its
 * exceptions, so install and uninstall carry on.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;

namespace Ixdenex.MiddleWare.WinService
{
    [System.ComponentModel.RunInstallerAttribute(true)]
    public class ProjectInstaller : System.Configuration.Install.Installer
    {
        private global::System.ComponentModel.IContainer components = null;
        private ServiceProcessInstaller serviceProcessInstaller1;
        private ServiceInstaller serviceInstaller1;
        public ProjectInstaller()//构造函数
        {
            this.InitializeComponent();
            // This keeps the service installer out of the collection, so the framework's normal
            // install and uninstall pass does not touch the service. The event handlers add it
            // back only when it is needed.
            if (Installers.Contains(serviceInstaller1))
            {
                Installers.Remove(serviceInstaller1);
            }
            AfterInstall += new InstallEventHandler(ProjectInstaller_AfterInstall);
            AfterUninstall += new InstallEventHandler(ProjectInstaller_AfterUninstall);
            BeforeUninstall += new InstallEventHandler(ProjectInstaller_BeforeUninstall);
        }
        void ProjectInstaller_BeforeInstall(object sender, InstallEventArgs e)
        {
        }
        /// <summary>
        /// The argument is cast to string, so passing a non-string throws InvalidCastException.
        /// Each kill is tried on its own, so one failure (for example, a process that has already
        /// exited or access being denied) does not stop the others from being killed.
        /// </summary>
        static void KillProcess(object name)
        {
            Process[] processList = System.Diagnostics.Process.GetProcessesByName((string)(name));
            if (processList.Length == 0)
                return;
            for (int index = 0; index < processList.Length; index++)
            {
                Process process = processList[index];
                try
                {
                    process.Kill();
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// This stops programs by name before the uninstall runs. A name with no running process
        /// does nothing.
        /// </summary>
        void ProjectInstaller_BeforeUninstall(object sender, InstallEventArgs e)
        {
            try
            {
                KillProcess("IxdenexWin");
                KillProcess("IxdenexWinServer");
                KillProcess("IxdenexWinPallet");
                KillProcess("IxdenexWinOpenPalletUnload");
                KillProcess("IxdenexWinned");
                KillProcess("PROCESS_NAME_6");
                KillProcess("PROCESS_NAME_7");
                KillProcess("PROCESS_NAME_8");
            }
            catch
            {
            }
        }
        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
        }
        public override void Uninstall(IDictionary savedState)
        {
            base.Uninstall(savedState);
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
            this.serviceProcessInstaller1 = new System.ServiceProcess.ServiceProcessInstaller();
            this.serviceInstaller1 = new System.ServiceProcess.ServiceInstaller();
            this.serviceProcessInstaller1.Password = null;
            this.serviceProcessInstaller1.Username = null;
            this.serviceProcessInstaller1.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.serviceInstaller1.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            this.serviceInstaller1.ServiceName = "IxdenexWin";
            this.serviceInstaller1.DisplayName = "ixdenexWin";
            this.serviceInstaller1.Description = "星河机器人软件，机器人程序管理服务，同时负责接收计算机状态信息并记录。";
            this.Installers.AddRange(new System.Configuration.Install.Installer[] { this.serviceProcessInstaller1 });
        }

        #region Windows 服务方法
        private void ProjectInstaller_AfterUninstall(object sender, InstallEventArgs e)
        {
            try
            {
                // This checks whether the service is still registered after the normal uninstall,
                // which skipped it because its installer was not in the collection.
                if (System.ServiceProcess.ServiceController.GetServices().Where(service => service.ServiceName == "IxdenexWin").Count() != 0)
                {
                    if (!this.Installers.Contains(serviceInstaller1))
                    {
                        this.Installers.Add(serviceInstaller1);
                    }
                    // The service installer is now in the collection, so this uninstall pass
                    // removes the service itself.
                    base.Uninstall(null);//反安
                }
            }
            catch
            {
            }
        }
        private void ProjectInstaller_AfterInstall(object sender, InstallEventArgs e)
        {
            try
            {
                // The service is installed only when no service named IxdenexWin exists, so
                // reinstalling over an existing registration does not fail.
                if (System.ServiceProcess.ServiceController.GetServices().Where(service => service.ServiceName == "IxdenexWin").Count() == 0)
                {
                    if (!this.Installers.Contains(serviceInstaller1))
                    {
                        this.Installers.Add(serviceInstaller1);
                    }
                    // The state saver is a new table that is not kept, so anything written into it
                    // is lost.
                    base.Install(new System.Collections.Hashtable());//安装Winows服务
                }
                string serviceName = "IxdenexWin";
                // This runs whether or not the install above ran. If the key does not exist,
                // OpenSubKey returns null and SetValue throws. The catch below absorbs that, so
                // the install still succeeds without the flag.
                using (Microsoft.Win32.RegistryKey OpenSubKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Session Manager\Virtualization\" + serviceName, true))
                {
                    OpenSubKey.SetValue("GlobalFlag", 1, Microsoft.Win32.RegistryValueKind.DWord);
                }
            }
            catch
            {
            }
        }

        #endregion
    }
}
