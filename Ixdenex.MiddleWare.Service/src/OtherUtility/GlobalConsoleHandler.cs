/*
 * Keeps a set of external console programs running beside the middleware. Each public Start method
 * spawns a thread whose Run method checks, on a fixed interval, whether its console process is up,
 * and starts it when it is not. Startup arguments carry the serial number, the product type and
 * Base64-encoded connection data. A Run method that finds no executable, or hits an exception,
 * waits, logs where it catches, and calls itself again. The watch loops of the mobile report, pay
 * and core plugin consoles run only while MiddleWareController's state is Opened and pause on
 * Closed; the pay console also restarts from its Exited handler, using the static payservice_args.
 */
using System;
using System.Linq;
using System.Text;
using Ixdenex.MiddleWare.Business;
using System.Threading;
using System.Diagnostics;
using System.IO;
using Tiger.Utility.DbAccess;
using Tiger.Utility.Product;
using Tiger.NewHandler;
using Ixdenex.TOBPService.Client;
using System.Data.Common;
using Ixdenex.Open.Abstract;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    public class GlobalConsoleHandler
    {
        /// <summary>
        /// The executable and directory paths below are resolved once, in the static constructor,
        /// and are read by the Run methods each time they pick an executable.
        /// </summary>
        private static string pluginDirectory;
        private static string oldValueAddFileName;
        private static string PayConsoleExeName35;
        private static string PayConsoleExeName45;
        private static string CorePluginExeName35;
        private static string CorePluginExeName45;

        private static string MobileReportDirectory;
        private static readonly string MobileReoprtExeName;
        private static readonly string MobileReoprtExeName45;

        /// <summary>
        /// Set while the middleware is closed: the consoles' watch loops wait on it between their
        /// checks, so MiddleWareController.Close (which sets it once its hosts are closed) ends
        /// them at once; Open resets it before it starts the consoles.
        /// </summary>
        internal static readonly ManualResetEvent Closed = new ManualResetEvent(true);

        /// <summary>
        /// Starts the watch on a new thread so the caller returns at once.
        /// </summary>
        public static void StartGlobalConsole(string serialNo)
        {
            new Thread(() =>
            {
                // Waits two minutes before the first check.
                Thread.Sleep(120000);
                try
                {
                    // The old copy is looked for only when the executable exists in this base
                    // directory.
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Tiger.Global.Console.exe"))
                    {
                        // Only a copy whose main module path contains this base directory is
                        // matched, so copies run from other install folders are left alone.
                        // Reading MainModule can throw for a process this one cannot inspect; such
                        // a throw ends the search and the empty catch swallows it.
                        var oldConsole = System.Diagnostics.Process.GetProcessesByName(@"Tiger.Global.Console").FirstOrDefault(p => p.MainModule.FileName.Contains(AppDomain.CurrentDomain.BaseDirectory));
                        if (oldConsole != null)
                        {
                            oldConsole.Kill();
                        }
                    }
                }
                catch
                {
                }
                // Runs on the same thread, whether or not the kill ran or failed.
                RunGlobalConsole(serialNo);
            }).Start();
        }

        static void RunGlobalConsole(string serialNo)
        {
            try
            {
                // A null or empty serial number falls back to the middleware GUID, which then
                // stays in effect for every retry, since retries pass serialNo on.
                if (string.IsNullOrEmpty(serialNo))
                {
                    serialNo = GlobalHandler.MiddleWareGuid;
                }
                // Called before the existence check on every pass, including each retry after the
                // 40-minute wait.
                GlobalHelper._AutoBusiness.DownGlobalConsole();
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Tiger.Global.Console.exe"))
                {
                    // This loop neither checks the middleware state nor waits on Closed, so once
                    // entered it runs until an exception leaves it.
                    while (true)
                    {
                        var processes = System.Diagnostics.Process.GetProcessesByName(@"Tiger.Global.Console");
                        bool bFind = false;
                        if (processes.Length > 0)
                        {
                            foreach (var p in processes)
                            {
                                try
                                {
                                    // A process whose module cannot be read is skipped, not
                                    // counted, so an unreadable copy can lead to a second one
                                    // being started.
                                    if (p.MainModule.FileName.Contains(AppDomain.CurrentDomain.BaseDirectory))
                                    {
                                        bFind = true;
                                    }
                                }
                                catch (Exception ex)
                                {
                                }
                            }
                        }
                        // Starts a copy only when none from this directory was found.
                        if (!bFind)
                        {
                            Process theOtherConsole = new Process();
                            theOtherConsole.StartInfo.UseShellExecute = false;
                            theOtherConsole.StartInfo.RedirectStandardOutput = true;
                            theOtherConsole.StartInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + @"Tiger.Global.Console.exe";
                            theOtherConsole.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            theOtherConsole.StartInfo.CreateNoWindow = true;
                            // Appending 30 makes the format string "{0} {1} 30"; with a
                            // DatabaseServer of "srv,1433" and a product type named X, argument
                            // becomes "srv,1433 X 30".
                            var argument = string.Format("{0} {1} " + 30, GlobalHelper._Global._MiddleWareArgs.DatabaseServer, GlobalHelper._Global._MiddleWareArgs.Product.ProductType.ToString());
                            // Base64 has no spaces, so the encoded value stays a single argument
                            // even though argument itself contains spaces.
                            theOtherConsole.StartInfo.Arguments = serialNo + " " + GlobalHelper._Global._MiddleWareArgs.Product.ProductType.ToString() + " " + System.Convert.ToBase64String(Encoding.UTF8.GetBytes(argument));

                            theOtherConsole.Start();
                        }
                        // One check per 40 minutes.
                        Thread.Sleep(TimeSpan.FromMinutes(40));
                    }
                }
                // Reached only when the executable is missing: the method waits and tries again,
                // so the executable can appear later.
                Thread.Sleep(TimeSpan.FromMinutes(40));
                RunGlobalConsole(serialNo);
            }
            catch (Exception ex)
            {
                // Any exception from the loop, the lookup call or a failed Start lands here and
                // retries after an hour.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("StartGlobalConsole", "Ex:" + ex.ToString());
                Thread.Sleep(TimeSpan.FromHours(1));
                RunGlobalConsole(serialNo);
            }
        }

        /// <summary>
        /// Runs the mobile report watch on a new thread.
        /// </summary>
        public static void StartMobileConsole(string url, string name, string serialNo)
        {
            new Thread(() => RunMobileConsole(url, name, serialNo)).Start();
        }

        /// <summary>
        /// The executable is chosen fresh on every call, so a retry can pick a different one.
        /// </summary>
        static void RunMobileConsole(string url, string name, string serialNo)
        {
            string exeName;
            try
            {
                // Removes a leftover file before starting; a failed delete is ignored.
                if (File.Exists(oldValueAddFileName))
                    File.Delete(oldValueAddFileName);
            }
            catch { }
            // The 4.5 build wins when supported and present. Otherwise, if 4.0 support is missing
            // or the default file is absent, the console in the base directory is used; in every
            // other case the default stays.
            exeName = MobileReoprtExeName;
            if (GlobalHelper.SupportNet45 && File.Exists(MobileReoprtExeName45))
            {
                exeName = MobileReoprtExeName45;
            }
            else if (!GlobalHelper.SupportNet40 || !File.Exists(exeName))
            {
                exeName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Ixdenex.MobileReport.Console.exe");
            }

            try
            {
                if (File.Exists(exeName))
                {
                    // The watch ends once the middleware is closed (Close ends the console).
                    while (MiddleWareController.Instance.State == System.ServiceModel.CommunicationState.Opened)
                    {
                        // A new copy is started only when neither a process named "mysqld" nor one
                        // named "Ixdenex.MobileReport.Console" is running.
                        var isRunning = MiddleWareController.CheckRunning("mysqld") || MiddleWareController.CheckRunning("Ixdenex.MobileReport.Console");
                        if (!isRunning)
                        {
                            Process otherProcess = new Process();
                            otherProcess.StartInfo.UseShellExecute = false;
                            otherProcess.StartInfo.RedirectStandardInput = false;
                            otherProcess.StartInfo.RedirectStandardOutput = false;
                            otherProcess.StartInfo.RedirectStandardError = false;
                            otherProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            otherProcess.StartInfo.CreateNoWindow = true;
                            otherProcess.StartInfo.FileName = exeName;
                            var connectionString = GetConnectionString(name);
                            // The console takes the caller tag "TigerMiddleWare" first; the connection
                            // string and the URL are each Base64-encoded so each stays one argument.
                            otherProcess.StartInfo.Arguments = "TigerMiddleWare " + serialNo + " " + GlobalHelper._Global._MiddleWareArgs.Product.ProductType.ToString() + " " + System.Convert.ToBase64String(Encoding.UTF8.GetBytes(connectionString)) + " " + System.Convert.ToBase64String(Encoding.UTF8.GetBytes(url));
                            otherProcess.Start();
                        }
                        // Pauses two minutes between checks, or returns at once when Closed is
                        // set, letting the loop condition end the watch.
                        Closed.WaitOne(TimeSpan.FromMinutes(2));
                    }
                }
                else
                {
                    // No executable: retries after 40 minutes.
                    Thread.Sleep(TimeSpan.FromMinutes(40));
                    RunMobileConsole(url, name, serialNo);
                }
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("StartMobileConsole", "Ex:" + ex.ToString());
                // Errors retry after ten minutes.
                Thread.Sleep(TimeSpan.FromMinutes(10));
                RunMobileConsole(url, name, serialNo);
            }
        }

        /// <summary>
        /// Runs the scan-code console watch on a new thread.
        /// </summary>
        public static void StartScanCodeBuyConsole(string name, string serialNo,string types)
        {
            new Thread(() => RunScanCodeBuyConsole(name, serialNo, types)).Start();
        }

        /// <summary>
        /// types is passed through unchanged on every retry and reaches the console Base64-encoded.
        /// </summary>
        static void RunScanCodeBuyConsole(string name, string serialNo, string types)
        {
            try
            {
                GlobalHelper._AutoBusiness.DownScanCodeBuyConsole();
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Tiger.ScanCodeConsole.Demo.exe"))
                {
                    while (true)
                    {
                        var processes = System.Diagnostics.Process.GetProcessesByName(@"Tiger.ScanCodeConsole.Demo");
                        // Counts copies started from this base directory; unreadable processes are
                        // not counted.
                        int find = 0;
                        if (processes.Length > 0)
                        {
                            foreach (var p in processes)
                            {
                                try
                                {
                                    if (p.MainModule.FileName.Contains(AppDomain.CurrentDomain.BaseDirectory))
                                    {
                                        find++;
                                    }
                                }
                                catch (Exception ex)
                                {
                                }
                            }
                        }
                        // Keeps two copies: at most one is started per pass, so from zero it takes
                        // two passes, ten minutes apart, to reach two.
                        if (find < 2)
                        {
                            Process theOtherConsole = new Process();
                            theOtherConsole.StartInfo.UseShellExecute = false;
                            theOtherConsole.StartInfo.RedirectStandardOutput = true;
                            theOtherConsole.StartInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + @"Tiger.ScanCodeConsole.Demo.exe";
                            theOtherConsole.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            theOtherConsole.StartInfo.CreateNoWindow = true;
                            var connname = GetConnectionString(name);
                            // The connection string carries name as its application name; both it
                            // and types are Base64-encoded so spaces and quotes stay inside one
                            // argument.
                            theOtherConsole.StartInfo.Arguments = serialNo + " " + GlobalHelper._Global._MiddleWareArgs.Product.ProductType.ToString() + " " + System.Convert.ToBase64String(Encoding.UTF8.GetBytes(connname)) + " " + System.Convert.ToBase64String(Encoding.UTF8.GetBytes(types));

                            theOtherConsole.Start();
                        }
                        // One check per ten minutes, without regard to the middleware state.
                        Thread.Sleep(TimeSpan.FromMinutes(10));
                    }
                }
                Thread.Sleep(TimeSpan.FromMinutes(40));
                RunScanCodeBuyConsole(name, serialNo, types);
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("StartScanCodeBuyConsole", "Ex:" + ex.ToString());
                Thread.Sleep(TimeSpan.FromMinutes(60));
                RunScanCodeBuyConsole(name, serialNo, types);
            }
        }

        /// <summary> 获取连接字符串 </summary>
        /// <param name="applicationName">链接时指定的应用程序名称</param>
        /// <returns></returns>
        public static string GetConnectionString(string applicationName)
        {
            // Parses the global connection string into key/value pairs.
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = GlobalHelper._Global.GetConnectionString();

            // Keys in DbConnectionStringBuilder are case-insensitive, so an existing "Application
            // Name" entry is replaced, not duplicated; rebuilding the string may change its
            // quoting or key order.
            builder["Application Name"] = applicationName;
            return builder.ConnectionString;
        }

        /// <summary>
        /// Returns the stored pay console GUID, creating and saving one the first time it is found
        /// null or empty, so later calls return the same value.
        /// </summary>
        public static string GetPayConsoleGuid()
        {
            var theValue = GlobalHelper._Global.GetMiddleSysOptionValue("PayConsoleGuid", "");
            if (string.IsNullOrEmpty(theValue))
            {
                var guid = Guid.NewGuid();

                // Format "N" without hyphens: 32 hex digits.
                theValue = guid.ToString().Replace(@"-",@"");
                GlobalHelper._Global.SetMiddleSysOptionValue("PayConsole", "PayConsoleGuid", "PayConsoleGuid", theValue);
            }
            return theValue;
        }

        /// <summary>
        /// Runs the pay console watch on a new thread.
        /// </summary>
        public static void StartMiteDorConsole()
        {
            new Thread(() => RunMiteDoronsole()).Start();
        }
        /// <summary>
        /// Raised when a pay console started here exits. It waits 3 seconds, then, while the middleware is open, starts a new copy
        /// with the last built arguments. It attaches itself to the new process, so every later
        /// exit is handled the same way.
        /// </summary>
        static void robotOpenProcess_Exited(object sender, EventArgs e)
        {
            Thread.Sleep(3000);
            // A console that Close ended stays ended.
            if (MiddleWareController.Instance.State != System.ServiceModel.CommunicationState.Opened)
                return;
            // Picks the executable the same way as RunMiteDoronsole, reading SupportNet45 and the
            // file again at each exit.
            var miteDorConsoleProcess = PayConsoleExeName35;

            if (GlobalHelper.SupportNet45 && File.Exists(PayConsoleExeName45))
            {
                miteDorConsoleProcess = PayConsoleExeName45;
            }
            Process otherProcess = new Process();

            otherProcess.StartInfo.UseShellExecute = false;
            otherProcess.StartInfo.RedirectStandardOutput = false;
            otherProcess.StartInfo.FileName = miteDorConsoleProcess;
            otherProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            otherProcess.StartInfo.CreateNoWindow = true;
            otherProcess.StartInfo.Arguments = payservice_args;
            // Without EnableRaisingEvents the Exited event would not fire, and the chain of
            // restarts would stop.
            otherProcess.EnableRaisingEvents = true;
            otherProcess.Exited += new EventHandler(robotOpenProcess_Exited);
            otherProcess.Start();
        }

        /// <summary>
        /// Holds the arguments last built by RunMiteDoronsole; the Exited handler reuses them so a
        /// restarted copy gets the same arguments.
        /// </summary>
        static string payservice_args ="";
        /// <summary>
        /// Checks the version once, then watches every ten minutes, building arguments and starting
        /// a copy whenever CheckRunning reports the process name as not running.
        /// </summary>
        static void RunMiteDoronsole()
        {
            var miteDorConsoleProcess = PayConsoleExeName35;
            // The process name follows the executable chosen: the first name for the default
            // build, the second for the 4.5 build.
            var processName = "P_25250_25250_False";
            if (GlobalHelper.SupportNet45 && File.Exists(PayConsoleExeName45))
            {
                miteDorConsoleProcess = PayConsoleExeName45;
                processName = "P_25251_25251_False";
            }
            try
            {
                var oldResult = GetPayConsoleGuid();
                // Read once per call; a retry reads it again.
                var productSerial = ProductUtility.GetProductSerialNo(GlobalHelper._Global.GetDBHelper(), GlobalHelper._Global._MiddleWareArgs.Product.ProductType);
                if (System.IO.File.Exists(miteDorConsoleProcess))
                {
                    var fileVersion = FileVersionInfo.GetVersionInfo(miteDorConsoleProcess).FileVersion;
                    int version;
                    if (!int.TryParse(fileVersion.Replace(".", ""), out version) || version < 53231911)
                    {
                        Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("StartMiteDorConsole", "Version:" + fileVersion + " is not supported");
                        return;
                    }
                    // The watch ends once the middleware is closed (Close ends the console).
                    while (MiddleWareController.Instance.State == System.ServiceModel.CommunicationState.Opened)
                    {
                        // The name chosen at the top decides which name KillProcess receives
                        // before CheckRunning is asked about the same name.
                        if (processName == "P_25250_25250_False")
                        {
                            MiddleWareController.KillProcess("P_25250_25250_False");
                        }
                        else
                        {
                            MiddleWareController.KillProcess("P_25251_25251_False");
                        }
                        if (!MiddleWareController.CheckRunning(processName))
                        {
                            var args = GlobalHelper._Global._MiddleWareArgs;
                            // Six space-separated fields: the numeric product type, the pay
                            // console GUID, the product serial or "3" when it is empty, the port,
                            // "True" or "False" for HttpsTls, and Base64 JSON of the database name
                            // with the two comma-separated parts of DatabaseServer. "srv,1433"
                            // gives "srv" and "1433"; a value without a comma throws at [1] and
                            // goes to the catch.
                            payservice_args = ((int)args.Product.ProductType).ToString() + " " + oldResult + " " + (string.IsNullOrEmpty(productSerial) ? "3" : productSerial) + " " + args.Port + " " + (args.HttpsTls ? "True" : "False") + " " + Convert.ToBase64String(Encoding.UTF8.GetBytes(Ixdenex.Global.JsonTools.JavaObjectToJson(new Tuple<string, string, string>(args.Product.DatabaseName, args.DatabaseServer.Split(',')[0], args.DatabaseServer.Split(',')[1]))));

                            Process pos = new Process();
                            pos.StartInfo.UseShellExecute = false;
                            pos.StartInfo.RedirectStandardOutput = true;
                            pos.StartInfo.FileName = miteDorConsoleProcess;
                            pos.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                            pos.StartInfo.CreateNoWindow = true;
                            pos.StartInfo.Arguments = payservice_args;

                            pos.EnableRaisingEvents = true;
                            pos.Exited += new EventHandler(robotOpenProcess_Exited);
                            pos.Start();
                        }
                        // Waits ten minutes between checks, or returns at once when Closed is set.
                        Closed.WaitOne(TimeSpan.FromMinutes(10));
                    }
                }
                else
                {
                    Thread.Sleep(TimeSpan.FromMinutes(40));
                    RunMiteDoronsole();
                }
            }
            catch (Exception ex)
            {
                // Errors, including a bad DatabaseServer, retry after an hour.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("StartMiteDorConsole", "Ex:" + ex.ToString());
                Thread.Sleep(TimeSpan.FromHours(1));
                RunMiteDoronsole();
            }
        }

        /// <summary>
        /// Runs the monitor download on a new thread.
        /// </summary>
        public static void UpgradeMonitoer()
        {
            new Thread(() => RunUpgradeMonitoer()).Start();
        }

        static void RunUpgradeMonitoer()
        {
            try
            {
                // One successful call ends the thread; only an exception leads to a retry.
                var result = GlobalHelper._AutoBusiness.DownMonitoerFile();
            }
            catch (Exception ex)
            {
                // Logged under the name "StartUpgradeMonitorConsole" and retried hourly until a
                // call succeeds.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("StartUpgradeMonitorConsole", "Ex:" + ex.ToString());
                Thread.Sleep(TimeSpan.FromHours(1));
                RunUpgradeMonitoer();
            }
        }


        public static void StartCorePluginConsole()
        {
            new Thread(() => RunCorePluginConsole()).Start();
        }

        /// <summary>
        /// Uses only the default core plugin executable; the 4.5 path is set but not read here.
        /// </summary>
        static void RunCorePluginConsole()
        {
            try
            {
                var productSerial = ProductUtility.GetProductSerialNo(GlobalHelper._Global.GetDBHelper(), GlobalHelper._Global._MiddleWareArgs.Product.ProductType);
                var corePluginServiceConsoleProcess = CorePluginExeName35;
                // result never changes inside the loop, so the first branch below is taken on
                // every pass.
                string result = "P_36896_36896_False";
                if (System.IO.File.Exists(corePluginServiceConsoleProcess))
                {
                    // The watch ends once the middleware is closed (Close ends the console).
                    while (MiddleWareController.Instance.State == System.ServiceModel.CommunicationState.Opened)
                    {
                        if (result == "P_36896_36896_False")
                        {
                            MiddleWareController.KillProcess("P_36896_36896_False");
                        }
                        else
                        {
                            MiddleWareController.KillProcess("P_36954_36954_False");
                        }
                        if (!MiddleWareController.CheckRunning(result))
                        {
                            // Disposing the Process object frees only the handle held here; the
                            // started console keeps running.
                            using (Process otherProcess = new Process())
                            {
                                otherProcess.StartInfo.UseShellExecute = false;
                                otherProcess.StartInfo.RedirectStandardInput = false;
                                otherProcess.StartInfo.RedirectStandardOutput = false;
                                otherProcess.StartInfo.RedirectStandardError = false;
                                otherProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                                otherProcess.StartInfo.CreateNoWindow = true;
                                otherProcess.StartInfo.Verb = @"runas ";
                                otherProcess.StartInfo.FileName = corePluginServiceConsoleProcess;
                                // The host's options: -t system type, -s product serial, -c the
                                // connection string (quoted, tagged with the application name "ralritix").
                                otherProcess.StartInfo.Arguments = "-t " + (int)GlobalHelper._Global._MiddleWareArgs.Product.ProductType + " -s " + productSerial + " -c \"" + GetConnectionString("ralritix") + "\"";
                                otherProcess.Start();
                            }
                        }
                        // Waits ten minutes between checks, or returns at once when Closed is set.
                        Closed.WaitOne(TimeSpan.FromMinutes(10));
                    }
                }
                else
                {
                    Thread.Sleep(TimeSpan.FromMinutes(40));
                    RunCorePluginConsole();
                }
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("StartPluginConsole", "Ex:" + ex.ToString());
                Thread.Sleep(TimeSpan.FromHours(1));
                RunCorePluginConsole();
            }
        }

        /// <summary>
        /// Builds every path from the application base directory before any Start method runs.
        /// </summary>
        static GlobalConsoleHandler()
        {
            // The mobile report paths below are combined from this value.
            pluginDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"/../../../");
            CorePluginExeName35 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CorePlugin", "Ixdenex.Middleware.CorePlugin.exe");
            CorePluginExeName45 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "_4.0", "CorePlugin", "Ixdenex.Middleware.CorePlugin.exe");
            oldValueAddFileName = Path.Combine(pluginDirectory, @"Web\MobileReport\bin\Tiger.MobileReport.exearm.exe");
            MobileReportDirectory = Path.Combine(pluginDirectory, @"Web\MobileReport\bin");
            MobileReoprtExeName = Path.Combine(Path.Combine(MobileReportDirectory, @"Tiger.MobileReport.Win.exe"), @"Tiger.MobileReport.Win.exe");
            MobileReoprtExeName45 = Path.Combine(Path.Combine(MobileReportDirectory, @"Tiger.MobileReport.Win.4.0.exe"), @"Tiger.MobileReport.Win.4.0.exe");
            PayConsoleExeName35 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Web\MiteDor.Console.exe");
            PayConsoleExeName45 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Global\_4.0\MiteDor.Console.exe");
            // Leaves payservice_args empty until RunMiteDoronsole first builds it.
            string text = "";
            payservice_args = text;
        }
    }
}
