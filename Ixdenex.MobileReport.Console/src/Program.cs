/*
 * Starts a console host that reads its launch arguments, configures the shared database connection
 * and product settings, and, for a middleware launch, opens one or two long-lived RPC socket
 * clients chosen by the decoded URL. Arguments given on the command line are saved to args.data
 * beside the executable, and a later launch with no arguments replays them from that file.
 * SocketClientInstance owns each connection. RunAsync builds a client and waits four seconds for
 * it to connect, the Connected event runs OnConnected to sign in and apply any database update,
 * and each failure path goes through StopAndRestart, which tears the client down and calls
 * RunAsync again after a delay. The main thread then sleeps in an endless loop so the process
 * stays alive while those clients run on pool threads.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.ServiceModel;
using GalriDex;
using System.Threading;
using Ixdenex.MobileReport.Console.Services;
using Ixdenex.MobileReport.ClientModels;
using RalriTix.ClientModels;
using System.IO;
using Newtonsoft.Json;
using Ixdenex.MobileReport.Abstracts;
using Tiger.Utility.Product;
using System.Windows.Forms;
using Tiger.Utility.DbAccess;
using Ixdenex.MobileReport.Console.LogService;
using System.Configuration;
using Ixdenex.Abstracts;

namespace Ixdenex.MobileReport.Console
{
    static class Program
    {
        /// <summary>
        /// Path of the saved argument file in the application base directory, shared by every
        /// launch from that directory.
        /// </summary>
        static readonly string ArgsFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "args.data");

        /// <summary>
        /// Set once in Main from the decoded URL to one of the two SocketClientInstance type-id
        /// constants.
        /// </summary>
        public static string SoftTypeId { get; private set; }

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        static void Main(string[] args)
        {
            // Handlers are attached before any argument parsing, so failures during startup also
            // reach the error log.
            Application.ThreadException += Application_ThreadException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            Application.ApplicationExit += Application_ApplicationExit;

            // True when the command line supplied arguments; those are then saved, otherwise the
            // saved file is read instead.
            var useArgsFile = args != null && args.Length > 0;

            if (!useArgsFile && File.Exists(ArgsFileName))
            {
                // Each line of the file becomes one argument, in the order the lines were written.
                args = File.ReadAllLines(ArgsFileName, Encoding.UTF8);
            }

            // With fewer than three arguments, for example no command line and no saved file, Main
            // returns without logging anything.
            if (args == null || args.Length < 3)
            {
                return;
            }

            if (useArgsFile)
            {
                // Written only after the count check, so a launch with too few arguments never
                // overwrites a saved set.
                File.WriteAllLines(ArgsFileName, args, Encoding.UTF8);
            }

            GlobalHelper._Args = args;

            try
            {
                // args[3] holds a Base64-encoded UTF-8 connection string; text that is not valid
                // Base64 throws and is handled by the catch below.
                GlobalHelper.SetSqlConnection(
                    Encoding.UTF8.GetString(Convert.FromBase64String(args[3]))
                );

                GlobalHelper._SerialNo = args[1];
                // args[2] must be the name or numeric value of a ProductType member, otherwise
                // Enum.Parse throws and startup ends in the catch.
                GlobalHelper._ProductType = (ProductType)Enum.Parse(typeof(ProductType), args[2]);
                // Only a first argument equal to TigerMiddleWare starts the socket clients; any
                // other value sets the globals and lets Main return.
                if (args[0] == "TigerMiddleWare")
                {
                    // args[4] is a Base64-encoded URL whose text selects which client kinds run.
                    var url = Encoding.UTF8.GetString(Convert.FromBase64String(args[4]));

                    // Case-sensitive match; any URL without this exact text gets the supplier
                    // query id.
                    if (url.Contains("MobileAssistant"))
                    {
                        SoftTypeId = SocketClientInstance.SoftTypeId_MobileReport;
                    }
                    else
                    {
                        SoftTypeId = SocketClientInstance.SoftTypeId_SupplierQuery;
                    }

                    LogHelper.WriteLog("启动", "");

                    // True means at least one client was started; the clients run asynchronously,
                    // so this thread has to stay alive for them.
                    if (StartSocketPlugins(args, url))
                    {
                        // Main never leaves this loop; all further work happens on pool threads.
                        while (true)
                        {
                            Thread.Sleep(100);
                        }
                    }
                    else
                    {
                        LogHelper.WriteLog("退出", "");
                        Thread.Sleep(1000);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any startup failure, such as bad Base64 or enum text, is logged, then the
                // application exit is raised.
                LogHelper.WriteErrorLog("未知异常", ex.ToString());
                Thread.Sleep(1000);
                Application.Exit();
            }
        }

        private static void Application_ApplicationExit(object sender, EventArgs e)
        {
            LogHelper.WriteErrorLog("Application_ApplicationExit", string.Empty);
            Thread.Sleep(1000);
        }

        /// <summary>
        /// Starts a SocketClientInstance for each keyword the URL contains, matched
        /// case-insensitively, so a URL containing both keywords starts two clients. The RpcTrace
        /// appSetting turns on wire tracing only when it equals 1. Returns false when neither
        /// keyword is present, and then nothing is started.
        /// </summary>
        private static bool StartSocketPlugins(string[] args, string url)
        {
            bool run = false;

            var rpcTrace = ConfigurationManager.AppSettings["RpcTrace"];

            // Caps the pool at 50 worker and 50 I/O threads and keeps 15 of each ready,
            // process-wide, before any client starts.
            ThreadPool.SetMaxThreads(50, 50);
            ThreadPool.SetMinThreads(15, 15);

            if (url.ToLower().Contains("mobileassistant"))
            {
                run = true;

                LogHelper.WriteLog("StartSocketPlugins", "手机助手");

                // RunAsync is not awaited; a fault is only logged by the continuation, and
                // reconnecting is handled inside the instance.
                new SocketClientInstance(
                    rpcTrace == "1",
                    "mobilereport", "手机助手",
                    GlobalHelper._SerialNo,
                    (Ixdenex.Abstracts.SystemType)GlobalHelper._ProductType
                ).RunAsync().ContinueWith((t) =>
                {
                    if (t.IsFaulted)
                    {
                        LogHelper.WriteErrorLog("运行手机助手客户端失败", t.Exception.ToString());
                    }
                });
            }

            if (url.ToLower().Contains("supplierquery"))
            {
                run = true;

                LogHelper.WriteLog("StartSocketPlugins", "供应商助手");
                new SocketClientInstance(
                    rpcTrace == "1",
                    "supplierquery", "供应商助手",
                    GlobalHelper._SerialNo,
                    (Ixdenex.Abstracts.SystemType)GlobalHelper._ProductType
                ).RunAsync().ContinueWith((t) =>
                {
                    if (t.IsFaulted)
                    {
                        LogHelper.WriteErrorLog("运行供应商助手客户端失败", t.Exception.ToString());
                    }
                });
            }

            // The WeChat message check begins only when at least one client was started.
            if (run)
            {
                WechatClientService.CheckWechatMessage();
            }

            return run;
        }

        /// <summary>
        /// Receives exceptions that no code caught on any thread; the text is logged, followed by a
        /// one-second pause.
        /// </summary>
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            LogHelper.WriteErrorLog("手机助手客户端严重异常", e.ExceptionObject.ToString());
            Thread.Sleep(1000);
        }

        /// <summary>
        /// Receives exceptions raised on Windows Forms UI threads.
        /// </summary>
        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            LogHelper.WriteErrorLog("手机助手客户端严重异常", e.Exception.ToString());
            Thread.Sleep(1000);
        }
    }

    /// <summary>
    /// Holds one reconnecting RPC socket connection to the report server for a single client kind;
    /// the kind decides the port, and the serial number and system type go into the channel token.
    /// </summary>
    class SocketClientInstance
    {
        public const string SoftTypeId_MobileReport = "mobilereport";
        public const string SoftTypeId_SupplierQuery = "supplierquery";

        int port;
        /// <summary>
        /// Reused across reconnects; only its TenantKey changes for each new client.
        /// </summary>
        ChannelToken token;
        string softName;

        string soft_serial;
        /// <summary>
        /// Replaced on every RunAsync; the Connected handler, OnConnected and StopAndRestart all
        /// read this field, so they act on the latest client.
        /// </summary>
        RpcTcpClient rpcClient;
        /// <summary>
        /// Created once and attached to every new client, so server calls reach the same handler
        /// across reconnects.
        /// </summary>
        MobileReportClient mrpClientHandler;

        /// <summary>
        /// Database version sent at sign-in, read from the mrp_main_var option with -1 passed as
        /// the fallback.
        /// </summary>
        int currentDbVer = 0;

        /// <summary>The report server's host: appSetting RpcHost, else the maker's relay.</summary>
        internal static string RpcHost = ConfigurationManager.AppSettings["RpcHost"] ?? "relay.example";

        bool traceFlag;
        /// <summary>
        /// One tracer per instance, attached to a client only in trace mode; its messages go to the
        /// normal log.
        /// </summary>
        RpcTcpClientTracer tracer = new RpcTcpClientTracer();

        public SocketClientInstance(
            bool traceMode,
            string softTypeId, string softTypeName,
            string serialno,
            Ixdenex.Abstracts.SystemType systemType)
        {
            // Any type id other than the mobile report constant uses the supplier query port.
            this.port = softTypeId == SoftTypeId_MobileReport ? Constants.MobileReportServerListenPort : Constants.SuplierQueryServerListenPort;
            this.token = new ChannelToken(serialno) { SystemType = systemType };
            this.soft_serial = serialno;
            this.softName = softTypeName;

            this.traceFlag = traceMode;

            tracer.Trace += Tracer_Trace;
        }

        private void Tracer_Trace(object sender, RpcTcpTracerEventArgs e)
        {
            LogHelper.WriteLog("RpcTrace", e.Message);
        }

        /// <summary>
        /// Passed as a delegate to the WeChat sender so it reads the current client at each call
        /// instead of the one present at sign-in.
        /// </summary>
        private RpcTcpClient GetRpcTcpClient()
        {
            return rpcClient;
        }

        /// <summary>
        /// Builds a fresh client with two 65K content size limits and wires its events; starting it
        /// is left to RunAsync.
        /// </summary>
        private RpcTcpClient CreateRpcClient(string host, int serverPort)
        {
            if (mrpClientHandler == null)
            {
                mrpClientHandler = new MobileReportClient();
            }

            // A new GUID per connection gives each client a distinct token string.
            token.TenantKey = Guid.NewGuid().ToString();
            var client = new RpcTcpClient(token.ToString(),
                host,
                serverPort,
                ContentSize.Size65K,
                ContentSize.Size65K);

            if (traceFlag)
            {
                client.SetTracer(tracer);
            }

            client.SupportSynchronizeInvoke = true;
            // Exposes the shared handler to the server as IMobileReportClient, so the server can
            // call InvokeSqlAction over this connection.
            client.AttachService<IMobileReportClient>(mrpClientHandler);

            // Every connection and reconnection triggers sign-in; if sign-in faults, the client is
            // restarted after 20 seconds.
            client.Connected += (o, e) =>
            {
                LogHelper.WriteLog("Socket", "已连接");

                this.OnConnected().ContinueWith((t) =>
                {
                    if (t.IsFaulted)
                    {
                        LogHelper.WriteErrorLog("SocketClientInstance.OnConnected", t.Exception.ToString());
                        this.StopAndRestart(20);
                    }
                });
            };
            // Disconnects are only logged here; reconnection comes from RunAsync and
            // StopAndRestart.
            client.Disconnected += (o, e) =>
            {
                LogHelper.WriteLog("Socket", $"断开连接{e.CloseReason} {e.Exception?.ExtractMessage(true)}");
            };
            client.Error += (o, e) =>
            {
                LogHelper.WriteErrorLog("SocketRpc发生异常", $"{e.Level} {e.ErrorMessage}");
            };

            client.InvokeError += (o, e) =>
            {
                LogHelper.WriteErrorLog("SocketRpc调用异常", e.TypeName + "." + e.MethodName + ":" + e.ExtractDetailErrorMessage());
            };

            return client;
        }

        /// <summary>
        /// Guards restarts so only one runs at a time; a call arriving while inRestart is true
        /// returns at once.
        /// </summary>
        object locker = new object();
        bool inRestart = false;

        /// <summary>
        /// Stops and disposes the current client under the lock, waits outside the lock so other
        /// callers are not held, then clears the flag and calls RunAsync to build a new client.
        /// Errors from stopping are ignored so a broken client cannot block the restart. Example: a
        /// failed sign-in passes 600, so the next attempt starts ten minutes later.
        /// </summary>
        async Task StopAndRestart(int delaySeconds)
        {
            lock (locker)
            {
                if (inRestart)
                {
                    return;
                }
                else
                {
                    inRestart = true;
                }

                System.Console.WriteLine("StopService");

                try
                {
                    rpcClient.StopService();
                    rpcClient.Dispose();
                }
                catch { }
            }

            // Seconds are converted to milliseconds, for example 20 becomes 20000.
            await Tasks.Delay(delaySeconds * 1000);

            System.Console.WriteLine("RunAsync");

            lock (locker)
            {
                inRestart = false;
            }

            // Not awaited; the new RunAsync schedules any further restart itself.
            this.RunAsync();
        }

        /// <summary>
        /// Connects to RpcHost on this instance's port. The start call is not awaited; the method
        /// waits a fixed four seconds and restarts after 3 seconds if the client is still not
        /// connected, or after 20 seconds if creating or starting it throws.
        /// </summary>
        public async Task RunAsync()
        {
            string host = RpcHost;

            try
            {
                rpcClient = CreateRpcClient(host, port);

                LogHelper.WriteLog("Socket", $"启动客户端，{host}: {port}");

                var r = rpcClient.StartServiceAsync();
                await Ixdenex.Abstracts.Tasks.Delay(4000);

                if (!rpcClient.IsConnected)
                {
                    this.StopAndRestart(3);
                }
                else
                {
                    LogHelper.WriteLog("Socket", $"已连接到服务器{host}：{port}");
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SocketClientInstance.RunAsync", ex.ToString());
                LogHelper.WriteErrorLog("SocketClientInstance.RunAsync", ex.ToString());

                this.StopAndRestart(20);
            }
        }

        /// <summary>
        /// Static, so across all instances and reconnects the WeChat sender is started at most once
        /// per process.
        /// </summary>
        static bool WechatMessageTaskAlreadyRun = false;
        static object WechatTaskLocker = new object();

        /// <summary>
        /// Runs after each connection: notifies the server, signs in with serial number, system
        /// type and local database version, then applies any database update returned by the
        /// server.
        /// </summary>
        public async Task OnConnected()
        {
            var remote = this.rpcClient.GetRemoteProxy<IMbobileReportServerRpc>();

            await remote.ReportPluginSynced();

            //发送登录请求
            this.currentDbVer = int.Parse(GlobalHelper.GetSysOptionValue("mrp_main_var", "-1"));
            var response = await remote.SignIn(
                new ClientSignInRequest
                {
                    DbVersion = this.currentDbVer,
                    SerialNo = this.soft_serial,
                    SystemType = this.token.SystemType
                }
            );

            // A refused sign-in restarts the client after 600 seconds and skips the update.
            if (!response.Succed)
            {
                LogHelper.WriteLog("Socket", "登录失败: " + response.ErrorMsg + ", 十分钟后再尝试");
                this.StopAndRestart(600);
                return;
            }
            else
            {
                // The update bytes are decompressed and deserialized into a result wrapper; a
                // failed wrapper restarts after 600 seconds, and only a successful one with a
                // non-null Result is applied to the local database.
                if (response.DbUpdateObject != null && response.DbUpdateObject.Length > 0)
                {
                    var json = JsonTools.Compression(response.DbUpdateObject, System.IO.Compression.CompressionMode.Decompress);

                    var result = JsonTools.ByteToObject<ClientMobileReportResult<DbUpdateInstance>>(json);
                    if (!result.State)
                    {
                        LogHelper.WriteLog("Socket", "登录返回失败的数据库更新数据: " + result.Message + ", 十分钟后再尝试");

                        this.StopAndRestart(600);
                        return;
                    }

                    var m = result.Result;
                    if (m != null)
                    {
                        DBAccessHelper.LocalDbUpdator.UpgradeDB(m);
                        LogHelper.WriteLog("数据库更新", "完成");
                    }
                }
            }

            //发送微信消息
            lock (WechatTaskLocker)
            {
                // Checked and set under the lock so two concurrent sign-ins cannot both start the
                // sender.
                if (WechatMessageTaskAlreadyRun)
                {
                    return;
                }
                WechatMessageTaskAlreadyRun = true;
            }
            // Receives the getter rather than a client, so it keeps working after reconnects
            // replace rpcClient.
            WechatClientService.SendWechatMessage(this.GetRpcTcpClient);
        }
    }
}
