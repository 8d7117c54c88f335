/*
 * Runs a sync plugin client. Init derives a channel token from the serial number. RunAsync then
 * updates the SQL Server database, starts a database sync task, and connects an RPC TCP client on
 * port 9997 that exposes two local services. The client's Disconnected handler and a six-second
 * connect check both call Restart, which clears the current client, waits and calls RunAsync
 * again, so update, sync and connect repeat on every reconnect. The options object and its
 * connection string are shared state that these steps read and change. RunUpgrade uses the
 * connected client to download changed plugin files into an upgrade folder, and it relaunches the
 * executable when anything was fetched.
 */
using CommandLine;
using CommandLine.Text;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.ServiceModel;
using System.ServiceModel.Web;
using Ixdenex.ZenbeRia.Abstracts.ClientContracts;
using System.Web.Hosting;
using Ixdenex.Abstracts.ValudAddedPlugins;
using System.Data.Common;
using System.Windows.Forms;

namespace Ixdenex.Middleware.Plugins.ZenbeRia
{
    using Ixdenex.Abstracts.DbUpdate;
    using Ixdenex.Abstracts.DbUpdate.Models;
    using Ixdenex.Abstracts.Logging;
    using Ixdenex.Middleware.Plugins.ZenbeRia.DbUpdate;
    using GalriDex;

    /// <summary>
    /// 客户端宝同步服务
    /// </summary>
    public class ZenbeRiaClientService : IValueAddPlugin
    {

        /// <summary>
        /// Wait before reconnecting after the server refused the login: 1000 × 60 × 5 = 300,000 ms,
        /// five minutes. Other disconnects wait 500 ms in Restart.
        /// </summary>
        const int ServerCloseReConnectPeriod = 1000 * 60 * 5;
        /// <summary>
        /// Name of the table that the database updater is given for its object records.
        /// </summary>
        const string DbObjectRecordTableName = "mbc_dbobj_rec";

        /// <summary>
        /// Holds the message of the most recent failed database update. It is static, so every
        /// instance shares it.
        /// </summary>
        static string dbupdateError;

        /// <summary>
        /// 宝同步TCP客户端
        /// </summary>
        private RpcTcpClient rpcClient;

        /// <summary>
        /// 连接验证Token
        /// </summary>
        private ChannelToken token;

        /// <summary>
        /// 是否正在运行
        /// </summary>
        private bool isRunning;

        /// <summary>
        /// 启动参数
        /// </summary>
        private StartupOptions options;

        private ServiceHost svcHost;

        /// <summary>
        /// 是否是因为服务器禁止登陆
        /// </summary>
        private bool serverCloseFlag;

        /// <summary>
        /// 是否正在运行
        /// </summary>
        public bool IsRunning
        {
            get
            {
                return isRunning;
            }
        }

        public ZenbeRiaClientService()
        {
            // Registers the logger globally in the constructor, so the Logger calls in Init and
            // later methods go to this service.
            Logger.SetLogInstance(new Ixdenex.Middleware.Plugins.Components.LoggerService());
        }


        private System.Data.Common.DbConnection GetConnection()
        {
            return new System.Data.SqlClient.SqlConnection(options.ConnectionString);
        }


        /// <summary>
        /// 启动参数初始化
        /// </summary>
        /// <param name="startupOptions"></param>
        public void Init(StartupOptions startupOptions)
        {
            // Init must run before RunAsync, since every later step reads options and token.
            options = startupOptions;

            //根据启动参数,创建验证Token
            if (string.IsNullOrEmpty(options.SerialNo))
            {
                // A null or empty serial number stops initialization here and leaves no token set.
                throw new Exception();
            }
            // Serials longer than 10 characters lose their first three characters, so a
            // 12-character serial gives a 9-character value. A 10-character serial is used whole.
            token = new ChannelToken(options.SerialNo.Length > 10
                ? options.SerialNo.Substring(3)
                : options.SerialNo)
            {
                SaasFlag = false,
                SystemType = (Ixdenex.Abstracts.ValudAddedPlugins.SystemType)options.SystemType
            };

            Logger.Information("ZenbeRiaClientService Init options.SerialNo" + options.SerialNo);
        }


        /// <summary>
        /// 创建Socket连接Rpc连接
        /// </summary>
        /// <param name="host"></param>
        /// <returns></returns>
        RpcTcpClient CreateRpcClient(string host)
        {
            // The token's text is the first constructor argument, and the port is fixed at 9997,
            // matching the log line in RunAsync.
            RpcTcpClient client = new RpcTcpClient(token.ToString(), host, 9997);
            client.SupportSynchronizeInvoke = true;

            // Both attached services get the system type and the connection string as they stand
            // when this client is built.
            client.AttachService<Ixdenex.ZenbeRia.Abstracts.OfflineSystem.IClientDb>(
                new ClientDbService((Ixdenex.Abstracts.SystemType)options.SystemType, options.ConnectionString));

            client.AttachService<IMBClientService>(new GallaTraMBClientService((Ixdenex.Abstracts.SystemType)options.SystemType, options.ConnectionString));



            client.Connected += (o, e) =>
            {
                Logger.Information("已连接");
            };
            client.Disconnected += (o, e) =>
            {

                client?.Dispose();
                // The close reason is kept in a field because Restart reads it afterwards to pick
                // how long to wait.
                serverCloseFlag = e.CloseReason == CloseError.ServerClose;

                if (serverCloseFlag)
                {
                    Logger.Information("服务器禁止登录，5分钟后尝试");

                    // A server refusal restarts even when isRunning is false.
                    Restart((RpcTcpClient)o);
                }
                else
                {
                    Logger.Information(string.Format("断开连接{0} {1}", e.CloseReason, e.Exception));

                    // Once Stop has cleared isRunning, any other disconnect does not reconnect.
                    if (isRunning)
                    {
                        Restart((RpcTcpClient)o);
                    }
                }
            };
            client.Error += (o, e) =>
            {
                Logger.Error("ZenbeRiaClientService", "CreateRpcClient", string.Format("断开连接{0} {1}", e.Level, e.ErrorMessage));


            };

            return client;
        }

        /// <summary>
        /// 升级
        /// </summary>
        /// <returns></returns>
        async Task RunUpgrade()
        {
            //当前程序路径
            var currentExe = System.Reflection.Assembly.GetEntryAssembly().Location;

            // The remote server proxy comes from the current rpcClient, so a connected client must
            // exist before this method runs.
            var server = rpcClient.GetRemoteProxy<Ixdenex.ZenbeRia.Abstracts.ServerContracts.IMBServerService>();

            var appDir = options.Directory;

            var upgradeDir = System.IO.Path.Combine(appDir, "upgrade");

            if (!System.IO.Directory.Exists(upgradeDir))
            {
                System.IO.Directory.CreateDirectory(upgradeDir);
            }


            var metas = await server.GetPluginMetas();
            // Names of the files beside the running executable. Any plugin whose name appears here
            // is skipped by the loop.
            var exes = new System.IO.DirectoryInfo(System.IO.Path.GetDirectoryName(currentExe)).EnumerateFiles().Select(a => a.Name).ToArray();


            bool upgradeFlag = false;
            foreach (var item in metas)
            {
                if (exes.Contains(item.Name)) continue;

                var relativePath = string.IsNullOrEmpty(item.Dir) ? item.Name : System.IO.Path.Combine(item.Dir, item.Name);

                var destUpgradeFilePath = System.IO.Path.Combine(upgradeDir, relativePath);

                var destFilePath = System.IO.Path.Combine(appDir, relativePath);

                // Each resolved path must stay inside its base directory. A name or dir that
                // resolves outside it is logged and skipped, and nothing is written for it.
                if (!IsUnderDirectory(upgradeDir, destUpgradeFilePath)
                    || !IsUnderDirectory(appDir, destFilePath)
                    || (!string.IsNullOrEmpty(item.Dir) && !IsUnderDirectory(upgradeDir, System.IO.Path.Combine(upgradeDir, item.Dir))))
                {
                    Logger.Information(string.Format("插件路径无效，已跳过: {0}", relativePath));
                    continue;
                }

                // Despite its name, this turns true when the file must be downloaded: a staged
                // copy differs from the metadata, no installed file exists, or the installed file
                // differs in size or MD5.
                bool sameFile = false;

                // A staged copy in the upgrade folder is checked first. The installed copy is
                // checked only when nothing is staged, so a matching staged copy skips the
                // download.
                if (System.IO.File.Exists(destUpgradeFilePath))
                {
                    var fileInfo = new System.IO.FileInfo(destUpgradeFilePath);
                    int size = (int)fileInfo.Length;

                    // Size is compared before hashing, so the MD5 is computed only when the
                    // lengths match.
                    if (size != item.Size)
                    {
                        sameFile = true;
                    }
                    else
                    {
                        var md5 = Ixdenex.Abstracts.HashUtility.GetMd5(destUpgradeFilePath, out size);
                        if (md5 != item.Md5)
                        {
                            sameFile = true;
                        }
                    }
                }
                else if (!System.IO.File.Exists(destFilePath))
                {
                    sameFile = true;
                }
                else
                {
                    var fileInfo = new System.IO.FileInfo(destFilePath);
                    int size = (int)fileInfo.Length;
                    if (size != item.Size)
                    {
                        sameFile = true;
                    }
                    else
                    {
                        var md5 = Ixdenex.Abstracts.HashUtility.GetMd5(destFilePath, out size);
                        if (md5 != item.Md5)
                        {
                            sameFile = true;
                        }
                    }
                }

                if (!sameFile)
                {
                    continue;
                }
                upgradeFlag = true;


                // Files are fetched in chunks of 1024 × 10 = 10,240 bytes. For example, a
                // 25,000-byte file takes requests of 10,240, 10,240 and 4,520 bytes.
                var step = 1024 * 10;
                var offset = 0;

                if (!string.IsNullOrEmpty(item.Dir))
                {

                    var sharePath = System.IO.Path.Combine(upgradeDir, item.Dir);
                    if (!System.IO.Directory.Exists(sharePath))
                    {
                        System.IO.Directory.CreateDirectory(sharePath);
                    }
                }
                if (System.IO.File.Exists(destUpgradeFilePath))
                {
                    // Any earlier staged copy is deleted first, so OpenOrCreate starts from an
                    // empty file and the chunks build it from zero.
                    System.IO.File.Delete(destUpgradeFilePath);
                }

                using (var fs = System.IO.File.Open(destUpgradeFilePath, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write))
                {
                    while (offset < item.Size)
                    {
                        var num = item.Size - offset;
                        if (num > step)
                        {
                            num = step;
                        }


                        var buffer = await server.GetPluginFileBody(item.Dir, item.Name, offset, num);

                        // The offset advances by the bytes actually returned, so after a short
                        // reply the next request starts where that reply ended.
                        offset += buffer.Length;

                        // Each chunk is written at the current end of the file.
                        fs.Position = fs.Length;

                        await fs.WriteAsync(buffer, 0, buffer.Length);
                    }
                    //复制完成
                }
            }
            if (upgradeFlag)
            {
                Console.WriteLine("已下载最新插件，准备重启");
                this.Stop();
                options.Upgrade = true;
                // The options, now carrying Upgrade = true, are turned back into command-line
                // arguments for the relaunched process, and the current process exits at once.
                var args = CommandLine.Parser.Default.FormatCommandLine(options);
                System.Diagnostics.Process.Start(currentExe, args);
                System.Environment.Exit(0);
            }
            else
            {
                Console.WriteLine("已经是最新程序");
                // The server is told the plugins are current only when nothing was downloaded.
                await server.ReportPluginSynced();
            }
        }

        /// <summary>
        /// Both paths are made absolute before comparing. The trailing separator makes C:\app match
        /// C:\app\x but not C:\app2\x. An empty base means the current directory, and case is
        /// ignored.
        /// </summary>
        private static bool IsUnderDirectory(string baseDir, string path)
        {
            var root = System.IO.Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
            if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                root += System.IO.Path.DirectorySeparatorChar;
            }
            var full = System.IO.Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Runs the updater against SQL Server with GetConnection passed as a factory, so each
        /// connection uses options.ConnectionString as it stands at that moment. On failure it
        /// records the step and exception in dbupdateError and returns false, and RunAsync retries.
        /// </summary>
        bool UpdateDb()
        {
            var result = DbUpdatorFactory.Create(new DbUpdatorOptions(Abstracts.DbUpdate.Models.DatabaseType.MSSql
                , (Abstracts.SystemType)options.SystemType, DbObjectRecordTableName, this.GetConnection)
                , new MBDataUpdateInstance()).RunUpdate();

            if (!result.Succed)
            {
                dbupdateError = string.Format("更新数据库时失败，步骤为{0}.{1}{2}", result.ErrorStep, Environment.NewLine, result.Exception);

                Logger.Error("ZenbeRiaClientService", "Init", dbupdateError);


                return false;
            }

            return true;
        }

        /// <summary>
        /// 重新启动Socket客户端
        /// </summary>
        /// <returns></returns>
        async Task Restart(RpcTcpClient otherClient)
        {
            // Only the call whose client is still current clears it and carries on. A second call
            // for the same client, or a call for a replaced client, returns here, so each client
            // triggers at most one reconnect.
            lock (this)
            {

                if (this.rpcClient == otherClient)
                {
                    this.rpcClient = null;
                }
                else //如果rpcClient被释放，退出这次程序
                {
                    return;
                }
            }


            //服务器关闭时，5分钟重复尝试
            if (serverCloseFlag)
            {
                // Waits five minutes after a server refusal and 500 ms otherwise.
                await Ixdenex.Abstracts.Tasks.Delay(ServerCloseReConnectPeriod);

            }
            else
            {
                await Ixdenex.Abstracts.Tasks.Delay(500);
            }
            // Reconnecting goes through RunAsync, so the database update and sync start again
            // before a new client is made.
            await RunAsync();
        }


        public async Task RunAsync()
        {
            Logger.Information("开始数据库升级");


            //第一步更新数据档
            int tryTimes = 0;
            // Each failure waits before the next try: one minute after failures 1 to 5 and thirty
            // minutes after failures 6 to 20. The twentieth failure still waits its thirty minutes
            // and then gives up, which adds up to 5 + 450 = 455 minutes of waiting.
            while (!UpdateDb())
            {
                tryTimes++;

                await Task.Delay(tryTimes <= 5 ? TimeSpan.FromMinutes(1) : TimeSpan.FromMinutes(30));

                if (tryTimes >= 20)
                {
                    Logger.Information("20次升级数据库失败，退出");

                    return;
                }
            }

            Logger.Information("数据库升级完成,开始连接Server");
            //数据库升级通知
            Ixdenex.Abstracts.Tasks.Run(() =>
            {
                // The flag is appended to the shared options string, so later GetConnection calls
                // and clients built afterwards also see it.
                if (!options.ConnectionString.Contains("Asynchronous Processing"))
                {
                    options.ConnectionString += ";Asynchronous Processing=true";
                }
                using (var conn = new System.Data.SqlClient.SqlConnection(options.ConnectionString))
                {
                   FuncToDbSync.RunSync(conn);
                }

                Logger.Information("ZenbeRiaClientService RunSync");

            });

            try
            {

                // The new client is stored before it starts, so Restart can tell that it is the
                // current one.
                var client = this.rpcClient = CreateRpcClient(options.HostServer);

                this.isRunning = true;
                Logger.Information(string.Format("启动Socket客户端，{0}: {1}", options.HostServer, 9997));

                client.StartServiceAsync();

                // Six seconds after starting, a client that has not connected is stopped and
                // passed to Restart, which sees it as current and reconnects.
                await Ixdenex.Abstracts.Tasks.Delay(6000).ContinueWith(async t =>
                {
                    if (!client.IsConnected)
                    {
                        client.StopService();
                        await Restart(client);
                    }
                    else
                    {
                        Logger.Information($"连接到服务器{options.HostServer}");
                    }
                });
            }
            catch (System.Exception exc)
            {
                // Exceptions from building or starting the client are logged and printed, and no
                // restart follows from here.
                Logger.Error("ZenbeRiaClientService", "RunAsync", "", exc);

                System.Console.WriteLine(exc.ToString());
            }
        }


        public void Stop()
        {
            // isRunning is cleared before stopping, so if stopping raises Disconnected, the
            // handler does not reconnect unless the reason was a server close.
            isRunning = false;
            rpcClient?.StopService();
        }

        public void Dispose()
        {

        }


    }
}
