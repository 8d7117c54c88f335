/*
 * Keeps one RPC connection to a back-end server, brings local plugin files in line with that
 * server, and then uploads data on a fixed cycle. Init must run first: it stores the startup
 * options, builds the channel token, splits the host list and prepares the database service that
 * RunAsync uses. RunAsync upgrades the database, then builds and starts the client. When the
 * client connects, RunUpgrade compares and downloads plugin files, then either relaunches the
 * process or starts the sync loop. Server-close disconnects and connection timeouts go through
 * Restart, which checks the shared backEndClient field so only the current client triggers a
 * reconnect.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using GalriDex;
using GalriDex.PluginSupport;
using Ixdenex.Abstracts;
using Ixdenex.Abstracts.Logging;
using Ixdenex.Abstracts.ValudAddedPlugins;
using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.Components;
using Ixdenex.eShopCore.SyncModels;
using Ixdenex.Middleware.Plugins.Components;
using Ixdenex.Middleware.Plugins.Components.DbUpdate;
using Ixdenex.Middleware.Plugins.Components.Services;
using SystemType = Ixdenex.Abstracts.ValudAddedPlugins.SystemType;

namespace Ixdenex.Middleware.Plugins.EShopCore
{
    public class PurchaseCoreClientService : IValueAddPlugin
    {
        /// <summary>
        /// Passed to TenantVersionService in Init and to the DataSyncRunner created after a
        /// successful connection.
        /// </summary>
        public VersionFlag PluginVersionFlag = VersionFlag.CommercePurchase;
        private const int ServerCloseReConnectPeriod = 300000;              //服务器禁止登录的情况下，重连的时间 5分钟
        private RpcTcpClient frontEndClient;             //被动服务请求 如果为null 表示失去了连接
        /// <summary>
        /// Holds the client built by the latest RunAsync; Restart compares a disconnected client
        /// against it and clears it, so a stale client cannot start another reconnect.
        /// </summary>
        private RpcTcpClient backEndClient;              //主动请求的服务
        /// <summary>
        /// Created only while still null, after a connection whose RunUpgrade finished without
        /// throwing.
        /// </summary>
        private DataSyncRunner syncRunner;
        public bool IsRunning => isRunning;
        private EShopChannelToken token;                //验证令牌

        public ChannelToken Token => token;

        public string TenantKey { get; private set; }

        #region 运行参数保留

        private bool isRunning;
        private string frontEndServer;
        private string backEndServer;
        private StartupOptions options;
        private IDbService dbService;
        /// <summary>
        /// Written by the Disconnected handler and read by Restart to choose a 5-minute or 500 ms
        /// wait. RunAsync's timeout path also reaches Restart with whatever value the last
        /// disconnect left here.
        /// </summary>
        private bool serverCloseFlag;
        
        #endregion
        public PurchaseCoreClientService()
        {
        }

        /// <summary>
        /// Must be called before RunAsync, because the token, server hosts, options and dbService
        /// set here are read there and in the client callbacks.
        /// </summary>
        public void Init(StartupOptions startupOptions)
        {
            Logger.SetLogInstance(new LoggerService());
            options = startupOptions;
            TenantKey = options.SerialNo;
            // The token is built from the key returned for the serial number, while TenantKey
            // keeps the raw serial number later given to DataSyncRunner.
            var validKey = TenantVersionService.GetValidTenantKey(PluginVersionFlag, options.SerialNo);
            token = new EShopChannelToken(validKey) { SaasFlag = false, SystemType = (SystemType)options.SystemType, IsSingleTenant = true, Type = ChannelCategory.Main};
            // HostServer is a semicolon-separated list and only its first two entries are used.
            // For example, "a;b;c" gives front end "a" and back end "b"; fewer than two entries
            // stops start-up with an exception.
            var servers = startupOptions.HostServer.Split(';');
            if (servers.Length < 2)
            {
                Logger.Fatal(nameof(PurchaseCoreClientService), nameof(Init), "没有提供足够的服务器数据");
                throw new Exception("没有提供足够的服务器数据");
            }

            frontEndServer = servers[0];
            backEndServer = servers[1];

            DbUtil.Init(options.ConnectionString);
            dbService = new DbService((Ixdenex.Abstracts.SystemType)options.SystemType);
        }

        /// <summary>
        /// 构建
        /// </summary>
        private RpcTcpClient CreateBackEndClient(string host)
        {
            // Port 5158 is fixed; only the host comes from HostServer.
            var client = new RpcTcpClient(token.ToString(),host, 5158);   //输入host和端口
            // Tiger, Jewelry, EconomyMarket and Brand all map to the same service classes. Any
            // other SystemType throws NotSupportedException here, which leaves CreateBackEndClient
            // and is caught and logged in RunAsync.
            client.AttachService<IEShopBackEndClientService>(token.SystemType switch
            {
                SystemType.Tiger =>        new GallaTraBackEndClientService(),
                SystemType.Jewelry =>      new GallaTraBackEndClientService(),
                SystemType.EconomyMarket =>new GallaTraBackEndClientService(),
                SystemType.Brand =>        new GallaTraBackEndClientService(),
                _ => throw new NotSupportedException()
            });
            client.AttachService<IEShopFrontEndClientService>(token.SystemType switch
            {
                SystemType.Tiger =>        new GallaTraFrontEndClientService(),
                SystemType.Jewelry =>      new GallaTraFrontEndClientService(),
                SystemType.EconomyMarket =>new GallaTraFrontEndClientService(),
                SystemType.Brand =>        new GallaTraFrontEndClientService(),
                _ => throw new NotSupportedException()
            });
            client.RegisterRemote<IEShopSyncServerService>();
            client.Connected += (o, e) =>
            {
                Logger.Information($"主Socket已连接");
                // The upgrade check runs off the event thread. If it throws, no sync runner is
                // created on this connection, and a later connection tries again.
                Task.Factory.StartNew(async () =>
                {
                    try
                    {
                        await RunUpgrade(client);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(nameof(PurchaseCoreClientService), nameof(CreateBackEndClient), "RunUpgrade异常", ex);
                        return;
                    }

                    // Connected fires again on every reconnect, so this check keeps later
                    // connections from creating another DataSyncRunner and sync loop.
                    if(syncRunner==null)
                    {
                        Logger.Information($"启动同步器");
                        syncRunner = new DataSyncRunner(PluginVersionFlag, TenantKey,backEndServer, token);
                        // RunSync is not awaited, so its endless loop keeps running in the
                        // background after this callback returns.
                        RunSync();
                    }
                });
            };
            client.Disconnected += (o, e) =>
            {
                // The client is disposed on every disconnect. A fresh one is built only through
                // Restart and RunAsync.
                client?.Dispose();
                // Only a ServerClose reason leads to Restart; any other reason is just logged, so
                // this handler does not reconnect after other disconnects.
                serverCloseFlag = e.CloseReason == CloseError.ServerClose;
                if (serverCloseFlag)
                {
                    Logger.Information("服务器禁止登录，5分钟后尝试");
                    Restart(o as RpcTcpClient);
                }
                else
                {
                    Logger.Information($"主Socket连接断开{e.CloseReason} {e.Exception}");
                }
            };
            client.Error += (object o, RpcClientErrorEventArgs e) =>
            {
                var msg = "主Socket发生异常" + e.Level + "," + e.ErrorMessage;
                Logger.Error(nameof(PurchaseCoreClientService), nameof(CreateBackEndClient), msg);
            };
            return client;
        }

        public Task<SyncRecord> GetUploadResult(Guid syncId)
        {
            // Throws RpcError.ConnectionDisconnected when there is no client or it is not
            // connected. This includes the time after Restart has cleared the field.
            if (backEndClient == null || !backEndClient.IsConnected)
            {
                throw new RpcException(RpcError.ConnectionDisconnected, "连接已经中断");
            }
            return backEndClient.GetRemoteProxy<IEShopSyncServerService>().GetUploadResult(syncId);
        }
        public Task<string> GetTenantId(string tenantKey)
        {
            // Unlike GetUploadResult, this only checks that a client exists, not whether it is
            // connected.
            if (backEndClient == null)
            {
                throw new Exception();
            }
            return backEndClient.GetRemoteProxy<IEShopSyncServerService>().GetTenantId(tenantKey);
        }

        /// <summary>
        /// 主动服务器启动后保持查询升级
        /// </summary>
        /// <returns></returns>
        private async Task RunUpgrade(RpcTcpClient client)
        {
            
            // The entry assembly's path is kept so the same executable can be launched again after
            // a download.
            var host = Assembly.GetEntryAssembly().Location;
            var pluginServer = client.GetRemoteProxy<IPluginServer>();
            var tigerDirectory = options.Directory;
            var upgradeDirectory = Path.Combine(tigerDirectory, "upgrade");
            if (!Directory.Exists(upgradeDirectory))
            {
                Directory.CreateDirectory(upgradeDirectory);
            }
            var result = await pluginServer.GetPluginMetas();

            
            Logger.Information($"获取到服务器插件元数据,共{result.Length}条");
            var upgrade = false;

            int size, pos;
            
            foreach (var meta in result)
            {
                // A file's relative path is Dir plus Name, or just Name when Dir is empty. The
                // same relative path is looked up under both the upgrade folder and the installed
                // folder.
                var metaLocation = string.IsNullOrEmpty(meta.Dir) ? meta.Name : Path.Combine(meta.Dir, meta.Name);
                var localUgradePath = Path.Combine(upgradeDirectory, metaLocation);
                var localTigerPath = Path.Combine(tigerDirectory, metaLocation);
                var filename = Path.GetFileName(localTigerPath);

                var requireUpdate = false;


                // A copy already in the upgrade folder takes precedence. If its size and MD5 match
                // the server, nothing is downloaded even when the installed copy differs; the
                // installed copy is checked only when no upgrade copy exists.
                if (File.Exists(localUgradePath))
                {
                    //先检查更新目录中的文件更高
                    if ((int) new FileInfo(localUgradePath).Length != meta.Size)
                    {
                        requireUpdate = true;
                        Logger.Information($"缓冲区文件{filename} 与服务端大小不一致，需要下载");
                    }
                    else if (HashUtility.GetMd5(localUgradePath, out _) != meta.Md5)
                    {
                        requireUpdate = true;
                        Logger.Information($"缓冲区文件{filename} Md5与服务端不一致，需要下载");
                    }
                }
                else if (!File.Exists(localTigerPath))
                {
                    requireUpdate = true;
                    Logger.Information($"客户端不包含文件{filename}，需要下载");
                }
                else if ((int) new FileInfo(localTigerPath).Length != meta.Size)
                {
                    requireUpdate = true;
                    Logger.Information($"文件{filename} 与服务端大小不一致，需要下载");
                }
                else if (HashUtility.GetMd5(localTigerPath, out _) != meta.Md5)
                {
                    requireUpdate = true;
                    Logger.Information($"文件{filename} Md5与服务端不一致，需要下载");
                }

                if (!requireUpdate)
                {
                    continue;
                }
                upgrade = true;
                //执行下载...
                size = 10 * 1024;
                // Files download in 10 KB chunks. For a 25,000-byte file the requests are 10240,
                // 10240 and 4520 bytes, at positions 0, 10240 and 20480.
                pos = 0;
                if (!string.IsNullOrEmpty(meta.Dir))
                {
                    var dir = Path.Combine(upgradeDirectory, meta.Dir);
                    Logger.Information($"创建下载缓冲区文件夹{dir}");
                    if (!Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }
                }
                Logger.Information($"文件{filename} 开始下载");
                // Any old copy is deleted first, so the file is rebuilt from empty rather than
                // appended to leftover bytes.
                if (File.Exists(localUgradePath))
                {
                    File.Delete(localUgradePath);
                }

                using (var writeStream = File.Open(localUgradePath, FileMode.OpenOrCreate, FileAccess.Write))
                {
                    do
                    {
                        var len = meta.Size - pos;
                        if (len > size)
                        {
                            len = size;
                        }

                        var data = await pluginServer.GetPluginFileBody(meta.Dir, meta.Name, pos, len);
                        // The position advances by the bytes actually returned, not the amount
                        // requested, and each chunk is written at the current end of the file.
                        pos += data.Length;
                        writeStream.Position = writeStream.Length;
                        await writeStream.WriteAsync(data, 0, data.Length);
                    } while (pos < meta.Size);
                }

                Logger.Information("完成");
            }

            
            // The server is told the plugins are synced only when no file needed downloading.
            if (!upgrade)
            {
                await pluginServer.ReportPluginSynced();
                Logger.Information($"服务启动成功");
            }
            else
            {
                Logger.Information("已下载最新插件，准备重启");
                // Both connections are stopped before the new process is launched and this one
                // exits with code 0. The new process gets the same type, serial number, connection
                // string, library, hosts and directory, plus the -p and -u switches.
                Stop();
                options.Upgrade = true;
                var startInfo = new ProcessStartInfo(host)
                {
                    Arguments = ("-t " + options.SystemType + " -s " + options.SerialNo
                                       + " -c \"" + options.ConnectionString + "\" -p -u -l " + options.Library +
                                       " -h " + options.HostServer + " -d \"" + options.Directory + "\\\""),
                    Verb = "RunAs",
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden
                };
                Process.Start(startInfo);
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// 长时间运行的任务，上送数据
        /// </summary>
        /// <returns></returns>
        public async Task RunSync()
        {
            // Waits 15 seconds before the first run, then 300 seconds after each successful run.
            // When Run throws, that wait is skipped and the next run starts at once.
            await Task.Delay(TimeSpan.FromSeconds(15));
            var delayPeriod = TimeSpan.FromSeconds(300);
            while (true)
            {
                try
                {
                    await syncRunner.Run();
                    await Task.Delay(delayPeriod);
                }
                catch (Exception e)
                {
                    Logger.Error(nameof(PurchaseCoreClientService), nameof(RunSync), "RunSync同步异常", e);
                }
            }
        }

        /// <summary>
        /// 服务器出现非网络问题的断开后，等待一定时间尝试重连
        /// </summary>
        /// <returns></returns>
        private async Task Restart(RpcTcpClient otherClient)
        {
            // The lock and identity check let only the client currently in backEndClient trigger a
            // reconnect. A second call for the same client finds the field already null and
            // returns.
            lock (this)
            {
                if (backEndClient != otherClient)
                {
                    return;
                }
                backEndClient = null;
            }

            if (serverCloseFlag)
            {
                //服务器禁止登录，等待5分钟重新连接
                await Tasks.Delay(ServerCloseReConnectPeriod);
            }
            else
            {
                await Tasks.Delay(500);
            }

            // Reconnecting goes through RunAsync, so the database upgrade check runs again before
            // a new client is built.
            await RunAsync(); //重新连接
        }

        /// <summary>
        /// 主数据服务
        /// </summary>
        /// <returns></returns>
        public async Task RunAsync()
        {
            
            Logger.Information("开始数据库升级");
            // Retries the database upgrade every 5 seconds for as long as it reports failure; no
            // connection is attempted until it succeeds.
            while (true)
            {
                var result = await dbService.UpdateDbAsync();
                if (!result)
                {
                    Logger.Fatal(nameof(PurchaseCoreClientService), nameof(Init), "UpdateDbAsync 更新数据库失败");
                    await System.Threading.Tasks.Task.Delay(5000);
                }
                else
                {
                    break;
                }
            }
            Logger.Information("数据库升级完成,开始连接Server");
            
            try
            {
                {
                    // The client is stored before it starts so Restart can recognise it.
                    // StartServiceAsync is not awaited here.
                    var client = backEndClient = CreateBackEndClient(backEndServer);
                    isRunning = true;
                    Logger.Information($"开始连接EShop服务器{options.HostServer}...");
                    client.StartServiceAsync();

                    // Gives the connection 6 seconds. If it is still not connected, the client is
                    // stopped and Restart runs, waiting according to the serverCloseFlag left by
                    // the last disconnect.
                    await Tasks.Delay(6000).ContinueWith(async t =>
                    {
                        if (client.IsConnected)
                        {
                            Logger.Information($"连接到EShop服务器{options.HostServer}");
                            return;
                        }

                        client.StopService();
                        await Restart(client);
                    });
                }
            }
            catch (Exception e)
            {
               Logger.Error(nameof(PurchaseCoreClientService), nameof(RunAsync), "", e);
               Console.WriteLine(e.ToString());
            }
        }

        public void Stop()
        {
            // Both clients are stopped before either is disposed.
            frontEndClient?.StopService();
            backEndClient?.StopService();
            frontEndClient?.Dispose();
            backEndClient?.Dispose();
        }

        public void Dispose()
        {
            Stop();
        }

        public string BackEndServer => backEndServer;
    }
}
