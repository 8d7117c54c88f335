/*
 * Keeps one RPC TCP connection to the report server for a single plugin type and restarts it after
 * failures. RunAsync creates a client, starts it and checks after four seconds whether it
 * connected. The Connected event runs OnConnected, which reports the plugin, signs in with the
 * local database version, applies any database update returned, and starts the WeChat sending loop
 * once per process. StopAndRestart disposes the client, waits, and calls RunAsync again, while
 * inRestart stops overlapping restarts.
 */
using System;
using System.Threading.Tasks;
using GalriDex;
using GalriDex.PluginSupport;
using Ixdenex.MobileReport.Console.LogService;
using Ixdenex.MobileReport.ClientModels;
using Ixdenex.MobileReport.Abstracts;
using Ixdenex.MobileReport.Console.Services;
using Tiger.Utility;
using Ixdenex.Abstracts;

namespace Ixdenex.MobileReport.Console
{
    class SocketClientInstance
    {
        private int port;
        public const string SoftTypeId_MobileReport = "mobilereport";
        public const string SoftTypeId_SupplierQuery = "supplierquery";

        ChannelToken token;
        string softName;
        string soft_serial;
        bool traceFlag;

        RpcTcpClient rpcClient;

        private object locker = new object();
        private bool inRestart;
        private int currentDbVer;

        private MobileReportClient mrpClientHandler;

        private RpcTcpClientTracer tracer= new RpcTcpClientTracer();

        /// <summary>
        /// Static, so it is shared by both instances and only one WeChat loop starts even when both
        /// clients run.
        /// </summary>
        private static bool WechatMessageTaskAlreadyRun = false;
        private static object WechatTaskLocker = new object();

        public SocketClientInstance(bool traceMode, string softTypeId, string softTypeName, string serialno, Ixdenex.Abstracts.SystemType systemType)
        {
            // Any softTypeId other than mobilereport gets the supplier query port.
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
        /// Passed to WechatClientService as a getter so it sees the latest rpcClient after
        /// restarts.
        /// </summary>
        RpcTcpClient GetRpcTcpClient()
        {
            return rpcClient;
        }

        private RpcTcpClient CreateRpcClient(string host, int serverPort)
        {
            if (mrpClientHandler == null)
            {
                mrpClientHandler = new Services.MobileReportClient();
            }

            // Each new client gets a fresh GUID as TenantKey inside the token string.
            token.TenantKey = Guid.NewGuid().ToString();
            RpcTcpClient client = new RpcTcpClient(this.token.ToString(), host, serverPort
                , ContentSize.Large3, ContentSize.Large3);
            if (traceFlag)
            {
                client.SetTracer(tracer); 
            }

            client.SupportSynchronizeInvoke = true;

            // The same handler serves SQL calls on every client this instance creates.
            client.AttachService<IMobileReportClient>(mrpClientHandler);

            // Exceptions from OnConnected are caught here and lead to a restart after 20 seconds.
            client.Connected += async delegate
            {
                LogHelper.WriteLog("Socket", "已连接");
                try
                {
                    await this.OnConnected();
                }
                catch (Exception ex)
                {
                    LogHelper.WriteErrorLog("SocketClientInstance.OnConnected", ex.ToString());
                    StopAndRestart(20);
                }
            };

            client.Disconnected += (o, e) =>
            {
                LogHelper.WriteLog("Socket", String.Format("断开连接{0} {1}", e.CloseReason, e.Exception?.ExtractMessage()));
            };

            client.Error += (o, e) =>
            {
                LogHelper.WriteErrorLog("SocketRpc发生异常", String.Format("{0} {1}", e.Level, e.ErrorMessage));

            };

            client.InvokeError += (o, e) =>
            {
                LogHelper.WriteErrorLog("SocketRpc调用异常", e.TypeName + "." + e.MethodName + ":" + e.ExtractDetailErrorMessage());
            };

            return client;
        }

        /// <summary>
        /// While a restart is pending, further calls return at once. Errors from StopService and
        /// Dispose are ignored. inRestart is cleared before RunAsync, so a failing RunAsync can
        /// schedule another restart.
        /// </summary>
        private async Task StopAndRestart(int delaySeconds)
        {
            lock (locker)
            {
                if (this.inRestart)
                {
                    return;
                }

                this.inRestart = true;

                System.Console.WriteLine($"StopService");
                try
                {
                    rpcClient.StopService();
                    rpcClient.Dispose();
                }
                catch { }
            }
             
            // Converts seconds to milliseconds: 600 gives 600000 ms, ten minutes.
            await Tasks.Delay(delaySeconds* 1000);

            System.Console.WriteLine($"RunAsync");
            lock (locker)
            {
                inRestart = false;
            }
            RunAsync();
        }

        public async Task RunAsync()
        {
            var hostServer = "rpc.example";

            try
            {
                rpcClient = CreateRpcClient(host: hostServer, serverPort: port);

                LogHelper.WriteLog("Socket", String.Format("启动客户端，{0}: {1}", hostServer, port));
                // Not awaited; the four-second wait below gives the connection time to come up.
                rpcClient.StartServiceAsync();

                // 等4秒可以足够判断fault_tolerance 是否成功
                await Tasks.Delay(4000);
                if (rpcClient.IsConnected == false)
                {
                    // A client that is not yet connected is retried after 3 seconds.
                    StopAndRestart(3);
                    return;
                }

                LogHelper.WriteLog("Socket", string.Format("已连接到服务器{0}：{1}", hostServer, port));
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SocketClientInstance.RunAsync", ex.ToString());
                LogHelper.WriteErrorLog("SocketClientInstance.RunAsync", ex.ToString());
                StopAndRestart(20);
            }
        }

        /// <summary>
        /// Reports the plugin, then signs in, then applies the database update; each step needs the
        /// one before it.
        /// </summary>
        public async Task OnConnected()
        {
            var proxy = rpcClient.GetRemoteProxy<IMbobileReportServerRpc>();
            await proxy.ReportPluginSynced();

            // 获取本地版本
            currentDbVer = int.Parse(GlobalHelper.GetSysOptionValue("mrp_main_var", "-1"));
            // A missing option reads as -1; non-numeric text makes int.Parse throw, which the
            // Connected handler answers with a 20-second restart.
            var r = await proxy.SignIn(new ClientSignInRequest() { DbVersion = currentDbVer, SerialNo = soft_serial, SystemType = token.SystemType });

            // A rejected sign-in is retried after 600 seconds.
            if (!r.Succed)
            {
                LogHelper.WriteLog("Socket", "登录失败: " + r.ErrorMsg + ", 十分钟后再尝试");
                StopAndRestart(600);
                return;
            }

            if (r.DbUpdateObject != null && r.DbUpdateObject.Length > 0)
            {
                // The update bytes are decompressed first, then deserialized.
                var result = JsonTools.ByteToObject<ClientMobileReportResult<DbUpdateInstance>>(JsonTools.Compression(r.DbUpdateObject, System.IO.Compression.CompressionMode.Decompress));

                if (!result.State)
                {
                    LogHelper.WriteLog("Socket", "登录返回失败的数据库更新数据: " + result.Message + ", 十分钟后再尝试");
                    StopAndRestart(600);
                    return;
                }

                var instance = result.Result;
                if (instance != null)
                {
                    DBAccessHelper.LocalDbUpdator.UpgradeDB(instance);
                    LogHelper.WriteLog("数据库更新", "完成");
                }
            }

            // Check and set happen under one lock so two instances connecting together cannot both
            // start the loop.
            lock (WechatTaskLocker)
            {
                if (WechatMessageTaskAlreadyRun)
                {
                    return;
                }
                WechatMessageTaskAlreadyRun = true;
            }
            WechatClientService.SendWechatMessage(GetRpcTcpClient);
        }
    }
}
