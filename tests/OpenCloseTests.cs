using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Xml.Linq;
using Ixdenex.MiddleWare.Service;
using Xunit;

namespace Store.Tests
{
    /// <summary>
    /// MiddleWareController.Open and Close as the window runs them, with the window's own
    /// settings pointed at a database of the test's own (the SQL Server stand-in, or a port that
    /// drops every connection) and a free service port, in an application domain of their own so
    /// the controller's static state is the test's alone.
    /// </summary>
    public class OpenCloseTests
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

        [Serializable]
        public class Served
        {
            public bool Opened;
            public CommunicationState StateAfterOpen;
            public string Reply;
            public bool PayConsoleRan;
            public CommunicationState StateAfterClose;
            public bool PayConsoleEnded;
            public bool PortFree;
        }

        public class Runner : MarshalByRefObject
        {
            /// <summary>
            /// Open with the database answering: the hosts deploy, a REST request of ObmeNia.Service is
            /// dispatched by name through /ObmeNiaService, the pay console starts; then Close.
            /// </summary>
            public Served ServeAndClose()
            {
                var seen = new Served();
                var controller = MiddleWareController.Instance;
                // The hourly reset watch (CheckResetHost) outlives Close and, once aborted, sleeps
                // an hour in its catch, which the domain's unload would wait for: it is marked as
                // running already, so Open starts none.
                typeof(MiddleWareController).GetField("isRunReset", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(controller, true);
                seen.Opened = controller.Open();
                seen.StateAfterOpen = controller.State;
                int port = GlobalHelper._Global._MiddleWareArgs.Port;
                try
                {
                    // AppExecute reads its body as a stream, which WCF hands over only when the
                    // content type is not JSON.
                    using (var web = new WebClient())
                    {
                        web.Headers[HttpRequestHeader.ContentType] = "text/plain";
                        web.Encoding = System.Text.Encoding.UTF8;
                        seen.Reply = web.UploadString("http://localhost:" + port + "/ObmeNiaService/AppExecute",
                            "{\"fun_no\":\"sign_register_request\",\"data\":\"{\\\"serial_no\\\":\\\"S1\\\"}\"}");
                    }
                }
                catch (WebException ex)
                {
                    seen.Reply = ex.ToString();
                }
                string payConsole = (string)typeof(Ixdenex.MiddleWare.Service.OtherUtility.GlobalConsoleHandler).GetField("PayConsoleExeName35", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                seen.PayConsoleRan = TestSupport.WaitFor(() => Running(payConsole).Length > 0, 30);

                controller.Close();
                seen.StateAfterClose = controller.State;
                // The pay console's exit handler waits 3 seconds before it would start another.
                Thread.Sleep(4000);
                seen.PayConsoleEnded = TestSupport.WaitFor(() => Running(payConsole).Length == 0, 10);
                foreach (var p in Running(payConsole))
                    TestSupport.Stop(p);
                ReleasePublisherPipe();
                seen.PortFree = PortFree(port);
                return seen;
            }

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
                seen.PortFree = PortFree(GlobalHelper._Global._MiddleWareArgs.Port);
                return seen;
            }

            /// <summary>
            /// Mono's named-pipe listener does nothing on Close: the cloud-pay publisher's pending
            /// accept waits for a client for ever, and the domain could not unload. One client
            /// connection ends that wait.
            /// </summary>
            private static void ReleasePublisherPipe()
            {
                Type publisher = typeof(MiddleWareController).Assembly.GetType("Ixdenex.MiddleWare.Service.CloudPay.CloudPayPublisherService");
                object instance = publisher.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static).GetValue(null);
                var host = publisher.GetField("serviceHost", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(instance) as ServiceHost;
                if (host == null)
                    return;
                try
                {
                    using (var client = new System.IO.Pipes.NamedPipeClientStream(".", host.BaseAddresses[0].LocalPath.Substring(1), System.IO.Pipes.PipeDirection.InOut))
                        client.Connect(2000);
                }
                catch (Exception)
                {
                }
            }

            private static bool PortFree(int port)
            {
                try
                {
                    var l = new TcpListener(IPAddress.Loopback, port);
                    l.Start();
                    l.Stop();
                    return true;
                }
                catch (SocketException)
                {
                    return false;
                }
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

        /// <summary>
        /// As InDomain, with the window's settings pointed at the given SQL Server and a free
        /// service port (a settings file of the test's own).
        /// </summary>
        private static T InDomain<T>(string sqlServer, Func<Runner, T> job)
        {
            string dir = TestSupport.TempDir("mw-settings-");
            try
            {
                XDocument config = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ixdenex.MiddleWare.UI.exe.config"));
                foreach (XElement add in config.Root.Element("appSettings").Elements("add"))
                {
                    if ((string)add.Attribute("key") == "SqlConnection")
                        add.SetAttributeValue("value", sqlServer);
                    else if ((string)add.Attribute("key") == "ServicePort")
                        add.SetAttributeValue("value", TestSupport.FreePort());
                }
                string file = Path.Combine(dir, "middleware.config");
                config.Save(file);
                return TestSupport.InDomain(file, job);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void Open_with_the_database_serves_its_hosts_and_Close_ends_them()
        {
            var database = new SqlServer.TdsServer(0, TextWriter.Null);
            database.Start();
            Served seen;
            try
            {
                seen = InDomain("127.0.0.1," + database.Port, runner => runner.ServeAndClose());
            }
            finally
            {
                database.Dispose();
            }
            Assert.True(seen.Opened);
            Assert.Equal(CommunicationState.Opened, seen.StateAfterOpen);
            // ObmeNia.Service's sign_register_request, reached by name: no registration rows, so no licence.
            Assert.Contains("init_none", seen.Reply);
            Assert.True(seen.PayConsoleRan, "the pay console did not start");
            Assert.Equal(CommunicationState.Closed, seen.StateAfterClose);
            Assert.True(seen.PayConsoleEnded, "Close left the pay console running");
            Assert.True(seen.PortFree);
        }

        [Fact]
        public void Open_without_the_database_retries_in_the_background_and_Close_ends_it()
        {
            // No SQL Server answers: a loopback port that drops each connection at once (a refused
            // port costs SqlClient under Mono the whole 60 s connect timeout GlobalHelper gives it).
            var dropping = new TcpListener(IPAddress.Loopback, 0);
            dropping.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                        dropping.AcceptTcpClient().Close();
                }
                catch (SocketException)
                {
                }
            }) { IsBackground = true }.Start();
            Seen seen;
            try
            {
                seen = InDomain("127.0.0.1," + ((IPEndPoint)dropping.LocalEndpoint).Port, runner => runner.OpenAndClose());
            }
            finally
            {
                dropping.Stop();
            }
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

        [Fact]
        public void Cloud_pay_request_goes_to_the_pay_server_path_and_a_refused_server_counts_as_an_error()
        {
            // A relative path such as /api/PayService/Pay is sent to the chosen server's host.
            var urls = new System.Collections.Generic.List<string>();
            var noLog = new Ixdenex.MiddleWare.Service.CloudPay.CloudPayLoggerWriter((title, content) => { });
            Type utility = typeof(Ixdenex.MiddleWare.Service.CloudPay.CloudPayServerTransferArgs).Assembly.GetType("Ixdenex.MiddleWare.Service.CloudPay.CloudPayHttpUtility");
            utility.GetMethod("Initialize").Invoke(null, new object[] {
                new Ixdenex.MiddleWare.Service.CloudPay.CloudPayNormalHttpPost((url, body, contentType) => { urls.Add(url); return "{}"; }),
                new Ixdenex.MiddleWare.Service.CloudPay.CloudPayNormalHttpGet(url => { urls.Add(url); return "{}"; }),
                new Action<string>(json => { }), new Action(() => { }), noLog, noLog });
            var cache = new Ixdenex.MiddleWare.Business.CloudPay.ServerDataCache();
            cache.AddServer(new Ixdenex.MiddleWare.Business.CloudPay.PayServer { server_id = 1, ip_address = "127.0.0.1", domain_address = "http://127.0.0.1:8080" });
            var args = new Ixdenex.MiddleWare.Service.CloudPay.CloudPayServerTransferArgs
            {
                ServerCache = cache,
                Config = new Ixdenex.MiddleWare.Service.CloudPay.CloudPayConfig(),
                SpeedTestResults = new System.Collections.Generic.List<Ixdenex.MiddleWare.Business.CloudPay.SpeedTestResult>(),
                CloudPayArgs = new Ixdenex.MiddleWare.Business.CloudPay.CloudPayArgs { Succed = true, Enabled = true }
            };
            utility.GetMethod("CloudPayTransfer").Invoke(null, new object[] { args, "/api/PayService/Pay", "{}", "", "Post", false });
            Assert.Equal(new[] { "http://127.0.0.1:8080/api/PayService/Pay" }, urls);

            // The speed test counts a server that refuses the connection as an error.
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            var server = new Ixdenex.MiddleWare.Business.CloudPay.PayServer { server_id = 2, ip_address = "127.0.0.1", Port = port };
            utility.Assembly.GetType("Ixdenex.MiddleWare.Service.CloudPay.CloudPayServiceUtility")
                .GetMethod("DoRunSpeedTest").Invoke(null, new object[] { false, server, new System.Diagnostics.Stopwatch(), 2 });
            Assert.Equal(2, server.SpeedTest.errTimes);
            Assert.Equal(0, server.SpeedTest.avgSpeed);
        }

        [Fact]
        public void Hiboos_weight_maps_and_class_list_load_from_their_tables()
        {
            // LoadConfig reads both through Dapper into key/value pairs; the Hiboos sync starts only
            // once they load.
            using (var cn = new System.Data.SQLite.SQLiteConnection("Data Source=:memory:"))
            {
                cn.Open();
                var cmd = cn.CreateCommand();
                cmd.CommandText = "create table SET_GOODS_WRITE_CODE (WRITE_CODE text, COLOR text); insert into SET_GOODS_WRITE_CODE values ('21', 'Green'), ('22', 'purple');"
                    + " create table md_kind (classid text, classname text); insert into md_kind values ('01', '食品');";
                cmd.ExecuteNonQuery();
                Type helper = typeof(Ixdenex.MiddleWare.Service.OtherUtility.TigerHiboosHelper);
                var weights = (System.Collections.Generic.Dictionary<string, int>)helper.GetMethod("RefreshWeightMaps", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { cn });
                Assert.Equal(500, weights["21"]);
                Assert.Equal(1, weights["22"]);
                var classes = (System.Collections.Generic.Dictionary<string, string>)helper.GetMethod("RefreshClasses", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { cn });
                Assert.Equal("食品", classes["01"]);
            }
        }

        [Fact]
        public void Dynamic_key_check_sends_the_token_as_cmd()
        {
            // A plain socket answers (Mono's HttpListener refuses a POST without a length).
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            string requestLine = null;
            var server = new Thread(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    var reader = new StreamReader(stream);
                    requestLine = reader.ReadLine();
                    while (!string.IsNullOrEmpty(reader.ReadLine()))
                    {
                    }
                    byte[] body = System.Text.Encoding.UTF8.GetBytes(requestLine.Contains("?cmd=T1&") ? "{\"code\":\"0000\",\"msg\":\"ok\"}" : "{\"code\":\"1001\",\"msg\":\"bad cmd\"}");
                    byte[] head = System.Text.Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(body, 0, body.Length);
                }
            }) { IsBackground = true };
            server.Start();
            try
            {
                Type helper = typeof(Ixdenex.MiddleWare.Service.SmsService.LJServiceHelper);
                helper.GetField("_Service", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null,
                    new Ixdenex.MiddleWare.Service.SmsService.LJService { ManUrl = "http://127.0.0.1:" + port + "/", CheckDKey = "checkdkey" });
                var ret = Ixdenex.MiddleWare.Service.SmsService.LJServiceHelper.CheckDKey("T1", "U1", "W1");
                Assert.True(server.Join(10000));
                Assert.StartsWith("POST /checkdkey?cmd=T1&userID=U1&userWriteID=W1 ", requestLine);
                Assert.True(ret.State, ret.Msg);
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
