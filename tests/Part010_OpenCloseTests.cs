using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using Ixdenex.MiddleWare.Service;
using Xunit;

namespace Store.Tests
{
    /// <summary>
    /// MiddleWareController.Open and Close as the window (011) runs them, with the window's own
    /// settings (SQL Server on this machine, which has none), in an application domain of their own
    /// so the controller's static state is the test's alone.
    /// </summary>
    public class Part010_OpenCloseTests
    {
        [Serializable]
        public class Seen
        {
            public bool Opened;
            public CommunicationState StateAfterOpen;
            public bool GlobalState;
            public string GlobalMsg;
            public bool RetryAlive;
            public bool RetryLogged;
            public bool RetryEnded;
            public CommunicationState StateAfterClose;
            public bool PortFree;
        }

        public class Runner : MarshalByRefObject
        {
            public Seen OpenAndClose()
            {
                var seen = new Seen();
                var controller = MiddleWareController.Instance;
                int before = Count();

                seen.Opened = controller.Open();
                seen.StateAfterOpen = controller.State;
                seen.GlobalState = GlobalHelper._GlobalState;
                seen.GlobalMsg = GlobalHelper._GlobalMsg.ToString();
                var retry = (Thread)typeof(MiddleWareController).GetField("dbThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controller);
                seen.RetryAlive = retry != null && retry.IsAlive;
                // The retry loop logs each failed attempt before it waits 30 seconds for the next.
                seen.RetryLogged = TestSupport.WaitFor(() => Count() > before, 10);

                controller.Close();
                seen.RetryEnded = retry == null || retry.Join(TimeSpan.FromSeconds(10));
                seen.StateAfterClose = controller.State;
                try
                {
                    var l = new TcpListener(IPAddress.Loopback, GlobalHelper._Global._MiddleWareArgs.Port);
                    l.Start();
                    l.Stop();
                    seen.PortFree = true;
                }
                catch (SocketException)
                {
                }
                return seen;
            }

            /// <summary>
            /// The report console running from beside the middleware, started with the arguments
            /// GlobalConsoleHandler.RunMobileConsole gives it (caller tag, serial, product type,
            /// connection and URL in Base64; "MobileAssistant" keeps it connecting); then Close.
            /// Gives whether it ran, whether Close ended it, and whether the pay console and the
            /// plug-in host stand where GlobalConsoleHandler starts them (backslashes: MONO_IOMAP=all).
            /// GlobalConsoleHandler's own start methods keep a watch loop that nothing ends (an
            /// abort is caught and retried), so the test starts the process itself.
            /// </summary>
            public bool[] CloseEndsTheReportConsole()
            {
                string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ixdenex.MobileReport.Console.exe");
                string argsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "args.data");
                bool hadArgsFile = File.Exists(argsFile);
                try
                {
                    Func<string, string> b64 = text => Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(text));
                    var console = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(exe,
                        "TigerMiddleWare T0001 " + Tiger.Utility.Product.ProductType.虎威超市 + " " + b64("Data Source=localhost;Initial Catalog=x;Application Name=Mobile") + " " + b64("MobileAssistant;"))
                    { UseShellExecute = false, CreateNoWindow = true });
                    bool started = TestSupport.WaitFor(() => Running(exe).Length > 0, 30) && !console.HasExited;
                    MiddleWareController.Instance.Close();
                    bool stopped = TestSupport.WaitFor(() => Running(exe).Length == 0, 10);
                    bool deployed = true;
                    foreach (string field in new[] { "PayConsoleExeName35", "CorePluginExeName35" })
                        deployed &= File.Exists((string)typeof(Ixdenex.MiddleWare.Service.OtherUtility.GlobalConsoleHandler).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
                    return new[] { started, stopped, deployed };
                }
                finally
                {
                    foreach (var p in Running(exe))
                    {
                        try { p.Kill(); p.WaitForExit(5000); } catch (Exception) { }
                    }
                    // The console keeps its arguments beside itself for a start without any.
                    if (!hadArgsFile && File.Exists(argsFile))
                        File.Delete(argsFile);
                }
            }

            /// <summary>The processes running the program: under Mono, runtime processes whose command line names it.</summary>
            private static System.Diagnostics.Process[] Running(string exe)
            {
                var found = new System.Collections.Generic.List<System.Diagnostics.Process>();
                foreach (var p in System.Diagnostics.Process.GetProcesses())
                {
                    try
                    {
                        if (!p.HasExited && Array.IndexOf(File.ReadAllText("/proc/" + p.Id + "/cmdline").Split('\0'), exe) > 0)
                            found.Add(p);
                    }
                    catch (Exception)
                    {
                    }
                }
                return found.ToArray();
            }

            /// <summary>Failed attempts in today's error log.</summary>
            private static int Count()
            {
                return TestSupport.Count(TestSupport.ReadLogs("error_" + DateTime.Now.ToString("yyyy-MM-dd") + ".log"), "[中间件初始化] 数据库连接失败");
            }
        }

        /// <summary>
        /// Runs the job in a domain of its own with the window's settings (the middleware's keys,
        /// SQL Server on localhost); unloading it ends whatever loop the job left running.
        /// </summary>
        private static T InDomain<T>(Func<Runner, T> job)
        {
            return TestSupport.InDomain(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ixdenex.MiddleWare.UI.exe.config"), job);
        }

        [Fact]
        public void Open_without_the_database_retries_in_the_background_and_Close_ends_it()
        {
            Seen seen = InDomain(runner => runner.OpenAndClose());
            Assert.True(seen.Opened);
            Assert.Equal(CommunicationState.Closed, seen.StateAfterOpen);
            Assert.False(seen.GlobalState);
            Assert.Contains("数据库连接失败", seen.GlobalMsg);
            Assert.True(seen.RetryAlive);
            Assert.True(seen.RetryLogged);
            Assert.True(seen.RetryEnded);
            Assert.Equal(CommunicationState.Closed, seen.StateAfterClose);
            Assert.True(seen.PortFree);
        }

        [Fact]
        public void Companions_stand_where_the_middleware_starts_them_and_Close_ends_them()
        {
            bool[] seen = InDomain(runner => runner.CloseEndsTheReportConsole());
            Assert.True(seen[0], "the report console did not start");
            Assert.True(seen[1], "Close left the report console running");
            Assert.True(seen[2], "the pay console or the plug-in host is not where the middleware starts it");
        }
    }
}
