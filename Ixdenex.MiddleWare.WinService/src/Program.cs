/*
 * Runs as an install tool when started from a console and as a Windows service otherwise. In
 * console mode the arguments decide whether the service is installed or uninstalled through
 * ManagedInstallerClass, using this executable's own path; any other input is only echoed. In
 * service mode, crashes are logged before control passes to ServiceBase.Run with Service1.
 */
using System;
using System.ServiceProcess;
using System.Configuration.Install;
using System.Reflection;
using Tiger.Utility;

namespace Ixdenex.MiddleWare.WinService
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        static void Main(string[] args)
        {
            if (Environment.UserInteractive)
            {
                // Concat joins the arguments with no separator, so "-i" matches only when they
                // spell exactly that; for example "-i x" becomes "-ix" and nothing is installed.
                string appName = System.String.Concat(args);
                System.Console.WriteLine(appName);
                if (appName == "-i")
                {
                    System.Console.WriteLine("正在进入:");
                    ManagedInstallerClass.InstallHelper(new string[] { Assembly.GetExecutingAssembly().Location });
                }
                else if (appName == "-u")
                {
                    System.Console.WriteLine("正在退出:");
                    ManagedInstallerClass.InstallHelper(new string[] { "/unins", Assembly.GetExecutingAssembly().Location });
                }
            }
            else
            {
#region UNHANDLED EXCEPTION HANDLER
// Registered before Run so that exceptions escaping service threads are written to the log before
// the process ends.
AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(
    (sender, e) => CurrentDomain_UnhandledException(sender, e));
#endregion
                ServiceBase.Run(new ServiceBase[] { new Service1() });
            }
        }

        private static void CurrentDomain_UnhandledException(
            object sender, UnhandledExceptionEventArgs e)
        {
            LogHelper.WriteLog(e.ExceptionObject.ToString());
        }

    }

}
