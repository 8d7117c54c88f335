/*
 * Starts the Windows Forms main window, either as a second copy whose name and title come from the
 * command line, or as the single, auto-started default instance. Error handling is installed
 * before the form runs: both the UI-thread and app-domain handlers log the exception to the
 * database, show it, and then call FlushAllAndExit.
 */
using System;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Tiger.Utility.Windows;
using System.Threading;
using System.Diagnostics;

namespace Ixdenex.MiddleWare.UI
{
    static class Program
    {
        /// <summary>
        /// Filled only from the first command-line argument; stays null when Main runs without
        /// arguments.
        /// </summary>
        public static string AppName;
        /// <summary>
        /// True only when Main received arguments; that path skips the auto-run registration and
        /// the duplicate-process check.
        /// </summary>
        public static bool IsDoubleRun;
        public static string Title = "";
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Ixdenex.Global.HttpHelper.ConfigHttpsProtocols();
            // With arguments, args[0] becomes AppName and args[1] becomes Title.
            if (args != null && args.Length > 0)
            {
                AppName = args[0];
                Title = args[1];
                IsDoubleRun = true;
            }
            else
            {
                // Auto-run is registered under the same name that the next line uses to look for
                // running processes.
                WinApp.SetAutoRun("FVT联网接收程序", Application.ExecutablePath);
                // The current process is counted too, so a count above 1 means another copy is
                // already running.
                if (Process.GetProcessesByName("FVT联网接收程序").Length > 1)
                {
                    MessageBox.Show("程序已运行，请检查！");
                    return;
                }
            }
            // WinForms only accepts this mode before any window is created, so it has to come
            // before FrmMain is constructed.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += Application_ThreadException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new FrmMain());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }

        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Business.GlobalHelper.WriterErrorLogToDataBase("UnhandledException", "ExceptionObject:" + e.ExceptionObject.ToString());
            MessageBox.Show(e.ExceptionObject.ToString());
            Business.LogService.Logger.FlushAllAndExit();
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Business.GlobalHelper.WriterErrorLogToDataBase("UnhandledException", "ExceptionObject:" + e.Exception.ToString());
            MessageBox.Show(e.Exception.ToString());
            Business.LogService.Logger.FlushAllAndExit();
        }
    }
}
