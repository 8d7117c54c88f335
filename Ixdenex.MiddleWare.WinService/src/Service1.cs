/*
 * Keeps the program StartSport.exe from the service's base directory running under a Windows
 * service. OnStart kills any leftover process with the configured name and then launches the child
 * with its Exited event hooked. The Exited handler relaunches after five seconds while the static
 * flags allow it, and each new instance hooks the same handler, so the chain continues. OnStop
 * sets isClose before killing processes by name, so the exits it causes do not trigger a relaunch.
 * isClose, allowRestart and proc_name are static state shared by these paths.
 */
using System;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;
using System.Runtime.CompilerServices;
using Tiger.Utility;

namespace Ixdenex.MiddleWare.WinService
{
    public class Service1 : ServiceBase
    {
        /// <summary>
        /// True from OnStop until the next OnStart; the Exited handler checks it before
        /// relaunching.
        /// </summary>
        private static bool isClose = false;

        private System.ComponentModel.IContainer components;

        public Service1()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex.ToString());
            }
        }

        /// <summary>
        /// Reset to true on each start; both this and isClose must permit a relaunch.
        /// </summary>
        private static bool allowRestart = true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnStart(string[] args)
        {
            isClose = false;
            allowRestart = true;
            try
            {
                // Clears any copy left from an earlier run so the launch below does not run a
                // second instance.
                KillProcess(AppSettingsUtility.Instance.SystemProcessName);
                StartMainExe();
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex.ToString());
                // Stops the service so that it does not report running without a child process.
                this.Stop();
            }
        }

        /// <summary>
        /// Name of the last launched child; StopProcess kills by this name when the configured name
        /// finds nothing.
        /// </summary>
        private static string proc_name = "";
        private void robotOpenProcess_Exited(object sender, EventArgs e)
        {
            if (allowRestart && isClose == false)
            {
                // Blocks the event thread for five seconds before the relaunch.
                System.Threading.Thread.Sleep(5000);

                Process robot = new Process();
                robot.StartInfo.FileName = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StartSport.exe");
                robot.EnableRaisingEvents = true;
                robot.Exited += new EventHandler(robotOpenProcess_Exited);
                robot.Start();
                proc_name = robot.ProcessName;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartMainExe()
        {
            Process robot = new Process();
            robot.StartInfo.FileName = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StartSport.exe");
            robot.EnableRaisingEvents = true;
            robot.Exited += new EventHandler(robotOpenProcess_Exited);
            robot.Start();
            proc_name = robot.ProcessName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnStop()
        {
            try
            {
                // Must be set before the kills, because each killed child raises Exited and would
                // otherwise be restarted.
                isClose = true;
                StopProcess(RestartOption.RestartAll);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(ex.ToString());
            }
        }

        /// <summary>
        /// Only RestartAll is passed in this code; any other value skips the last two names in
        /// StopProcess.
        /// </summary>
        private enum RestartOption
        {
            Error = -1,
            DonotRestart = 0,
            RestartAll = 1,
            RestartWithoutPayConsole = 2
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopProcess(RestartOption startOption)
        {
            // KillProcess returns how many matching processes were found. If the configured name
            // finds 0, the recorded child name is killed instead.
            if (KillProcess(AppSettingsUtility.Instance.SystemProcessName) <= 0)
            {
                KillProcess(proc_name);
            }
            bool flag = false;
            try
            {
                // A read failure is swallowed and flag stays false, so the extra kill below still
                // runs.
                string reg = RegistryKeyUtility.GetRegisterValue("SOFTWARE\\Tiger", "tigernumber");
                if (reg == "6128444011")
                {
                    flag = true;
                }
            }
            catch
            {

            }
            if (!flag)
            {
                KillProcess("关系 ");
            }
            KillProcess("KillSQLproc关闭");
            KillProcess("关闭bot");
            KillProcess("进程关闭");
            KillProcess("删除已登录的玩家字典 ");
            KillProcess("RobotBot关闭 ");
            KillProcess("清除缓存 ");
            KillProcess("主程序关闭");
            // Only RestartAll adds these two names.
            if (startOption == RestartOption.RestartAll)
            {
                KillProcess("SQLServer关闭");
                KillProcess("开始关闭  ");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int KillProcess(string name)
        {
            // The name is matched without the ".exe" extension, and a name with no matches gives
            // an empty array and a count of 0.
            Process[] processes = Process.GetProcessesByName(name);
            int procCount = processes.Length;
            for (int i = 0; i < processes.Length; i++)
            {
                try
                {
                    Process process = processes[i];
                    process.Kill();
                }
                catch (Exception)
                {
                }
            }
            // This is the count found, not the count killed, because Kill failures such as an
            // exited process or denied access are ignored.
            return procCount;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the service name that the service control manager uses for this service.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ServiceName = "Service1";
        }
    }
}
