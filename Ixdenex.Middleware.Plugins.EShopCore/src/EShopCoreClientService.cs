/*
 * Runs a plugin that links to a back-end server over a TCP RPC client, keeps its own program files
 * matched to that server, and then runs a data sync in a loop. Init must come first: it builds the
 * channel token from the serial number, splits the host list, sets up the database service and
 * creates the back-end client. RunAsync retries the database update until it succeeds, then starts
 * the client. Each time the client connects, RunUpgrade compares plugin files with the server; it
 * then either reports the plugin synced, or downloads the changed files and restarts the process.
 * After the first connection, RunSync repeats the sync every 90 seconds.
 */
using Ixdenex.Abstracts;
using Dapper;
using Newtonsoft.Json;
using System;
using System.IO;
using Ixdenex.Abstracts.ValudAddedPlugins;
using GalriDex;
using GalriDex.PluginSupport;
using Ixdenex.Abstracts.Logging;
using System.Linq.Expressions;
using Ixdenex.eShopCore.Components;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.SyncModels;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;
using Ixdenex.Middleware.Plugins.Components;
using Ixdenex.Middleware.Plugins.Components.DbUpdate;
using Ixdenex.Middleware.Plugins.Components.Services;
using Ixdenex.eShopCore.Abstracts;


namespace Ixdenex.Middleware.Plugins.EShopCore
{
    public class EShopCoreClientService : IValueAddPlugin
    {
        private RpcTcpClient frontEndClient;
        private RpcTcpClient backEndClient;
        /// <summary>
        /// Created once, on the first successful connection; the null check in the Connected
        /// handler stops a reconnect from starting a second sync loop.
        /// </summary>
        private DataSyncRunner syncRunner;
        private EShopChannelToken token;
        /// <summary>
        /// Set to true only in RunAsync, after the database update succeeds and before the client
        /// has started.
        /// </summary>
        private bool isRunning = false;
        private string frontEndServer;
        private string backEndServer;
        /// <summary>
        /// Kept from Init so that RunUpgrade can rebuild the restart command line from the same
        /// values.
        /// </summary>
        StartupOptions options;
        public bool IsRunning { get => isRunning; }
        public ChannelToken Token => token;
        /// <summary>
        /// Holds the raw serial number, while the token is built from the key that
        /// GetValidTenantKey returns.
        /// </summary>
        public string TenantKey { get; private set; }
        public string BackEndServer => backEndServer;

        //eShopCore restdriver要求授权码格式为DTW
        public VersionFlag PluginVersionFlag = VersionFlag.DTW;
        private IDbService dbService;

        public EShopCoreClientService()
        {

        }


        /// <summary>
        /// Must run before RunAsync, GetUploadResult or GetTenantId, because it sets dbService and
        /// backEndClient; a second call keeps the existing back-end client.
        /// </summary>
        public void Init(StartupOptions startupOptions)
        {
            Logger.SetLogInstance(new Ixdenex.Middleware.Plugins.Components.LoggerService());

            this.options = startupOptions;

            TenantKey = this.options.SerialNo;
            var tenantKey = TenantVersionService.GetValidTenantKey(this.PluginVersionFlag, this.options.SerialNo);
            this.token = new EShopChannelToken(tenantKey)
            {
                SaasFlag = false,
                SystemType = (Ixdenex.Abstracts.ValudAddedPlugins.SystemType)options.SystemType,
                IsSingleTenant = true,
                Type = ChannelCategory.Main
            };

            // HostServer is a semicolon list: "a;b" gives front end "a" and back end "b", extra
            // entries are ignored, and a single entry throws below.
            var hosts = startupOptions.HostServer.Split(';');

            if (hosts.Length < 2)
            {
                Logger.Fatal(nameof(EShopCoreClientService), nameof(Init), "没有提供足够的服务器数据");
                throw new Exception("没有提供足够的服务器数据");
            }
            this.frontEndServer = hosts[0];
            this.backEndServer = hosts[1];

            // Only connection setup happens here; the schema update waits for RunAsync.
            DbUtil.Init(options.ConnectionString);
            //数据库更新服务
            this.dbService = new DbService((Ixdenex.Abstracts.SystemType)options.SystemType);

            if (this.backEndClient == null)
            {
                this.backEndClient = CreateBackEndClient(this.backEndServer);
            }
        }

        /// <summary>
        /// Uses the fixed port 5158 and the token string. Both service types are chosen from
        /// token.SystemType, so any system type other than the two listed throws
        /// NotSupportedException here and aborts Init.
        /// </summary>
        private RpcTcpClient CreateBackEndClient(string host)
        {
            var client = new RpcTcpClient(this.token.ToString(), host, 5158);

            client.AttachService<IEShopBackEndClientService>(
                this.token.SystemType switch
                {
                    Ixdenex.Abstracts.ValudAddedPlugins.SystemType.eShopCore => new GallaTraBackEndClientService(),
                    Ixdenex.Abstracts.ValudAddedPlugins.SystemType.eShopCoreWithWxYY => new GallaTraBackEndClientService(),
                    _ => throw new NotSupportedException()

                });

            client.AttachService<IEShopFrontEndClientService>(
                this.token.SystemType switch
                {
                    Ixdenex.Abstracts.ValudAddedPlugins.SystemType.eShopCore => new GallaTraFrontEndClientService(),
                    Ixdenex.Abstracts.ValudAddedPlugins.SystemType.eShopCoreWithWxYY => new GallaTraFrontEndClientService(),
                    _ => throw new NotSupportedException()
                });

            // Registering the server's sync interface lets GetUploadResult and GetTenantId get
            // proxies for it.
            client.RegisterRemote<IEShopSyncServerService>();

            // Fires on every connection, including reconnects, so the upgrade check runs each
            // time; the work goes to a separate task so the handler returns at once.
            client.Connected += (o, e) =>
            {
                Logger.Information("主Socket已连接");
                Task.Factory.StartNew(async () =>
                {
                    try
                    {
                        // A failed upgrade is only logged, and the sync runner still starts below.
                        await this.RunUpgrade(client);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(nameof(EShopCoreClientService), nameof(CreateBackEndClient), "RunUpgrade异常", ex);
                    }

                    if (this.syncRunner == null)
                    {
                        Logger.Information("启动同步器");
                        this.syncRunner = new DataSyncRunner(this);
                        // Not awaited: RunSync loops forever, and the task started here finishes
                        // at the loop's first await.
                        this.RunSync();
                    }
                });

            };
            client.Disconnected += (o, e) =>
            {

                Logger.Information($"主Socket连接断开: {e.CloseReason}");
                if (e.Exception != null)
                {
                    Logger.Error(nameof(EShopCoreClientService), nameof(CreateBackEndClient), "主Socket异常", e.Exception);
                }
            };

            client.Error += (o, e) =>
            {

                var msg = "主Socket发生异常" + e.Level.ToString() + "," + e.ErrorMessage;
                Logger.Error(nameof(EShopCoreClientService), nameof(CreateBackEndClient), msg);
            };

            return client;
        }


        /// <summary>
        /// 获取上传结果
        /// </summary>
        /// <param name="syncId"></param>
        /// <returns></returns>
        /// <exception cref="RpcException"></exception>
        public Task<SyncRecord> GetUploadResult(Guid syncId)
        {
            if (this.backEndClient == null || !this.backEndClient.IsConnected) throw new RpcException(RpcError.ConnectionDisconnected, "连接已经中断");

            return this.backEndClient.GetRemoteProxy<IEShopSyncServerService>().GetUploadResult(syncId);
        }


        public Task<string> GetTenantId(string tenantKey)
        {
            // Only null is checked here, so unlike GetUploadResult a disconnected client goes on
            // to the proxy call.
            if (this.backEndClient == null)
            {
                throw new Exception();
            }

            return this.backEndClient.GetRemoteProxy<IEShopSyncServerService>().GetTenantId(tenantKey);
        }

        /// <summary>
        /// 同步插件服务端程序
        /// </summary>
        private async Task RunUpgrade(RpcTcpClient client)
        {

            // This executable is started again after a download.
            var exeFile = Assembly.GetEntryAssembly()!.Location;

            var pluginClient = client.GetRemoteProxy<IPluginServer>();
            var syncDir = this.options.Directory;

            // Files are downloaded into "upgrade" under the program directory, and this method
            // leaves them there without moving them into syncDir.
            var upgradeDir = Path.Combine(syncDir, @"upgrade");
            if (!Directory.Exists(upgradeDir))
            {
                Directory.CreateDirectory(upgradeDir);
            }

            var fileMeta = await pluginClient.GetPluginMetas();

            Logger.Information($"获取到服务器插件元数据,共{fileMeta.Length}条");

            var update = false;

            foreach (var plugin in fileMeta)
            {
                var fileName = string.IsNullOrEmpty(plugin.Dir) ? plugin.Name : Path.Combine(plugin.Dir, plugin.Name);

                //先下载到缓冲区
                var clientBufferFile = Path.Combine(upgradeDir, fileName);

                fileName = Path.Combine(syncDir, fileName);

                var shortFileName = Path.GetFileName(fileName);

                // Every target must resolve inside its base folder; for example, a name "..\x.dll"
                // resolves to the parent of upgradeDir, so it is skipped.
                if (!IsInsideFolder(upgradeDir, clientBufferFile)
                    || !IsInsideFolder(syncDir, fileName)
                    || (!string.IsNullOrEmpty(plugin.Dir) && !IsInsideFolder(upgradeDir, Path.Combine(upgradeDir, plugin.Dir))))
                {
                    Logger.Error(nameof(EShopCoreClientService), nameof(RunUpgrade), $"插件文件路径{fileName}超出程序目录，已跳过");
                    continue;
                }

                // When a buffered copy exists, only that copy is compared (size, then MD5), and a
                // match marks the file current without checking the installed copy. Otherwise the
                // installed file is checked for presence, then size, then MD5.
                var isChanged = false;
                //如果存在缓冲区文件，也需要判断是否成功下载
                if (File.Exists(clientBufferFile))
                {
                    if ((int)new FileInfo(clientBufferFile).Length != plugin.Size)
                    {
                        isChanged = true;
                        Logger.Information($"缓冲区文件{shortFileName} 与服务端大小不一致，需要下载");
                    }
                    else if (Ixdenex.Abstracts.HashUtility.GetMd5(clientBufferFile, out var _) != plugin.Md5)
                    {
                        isChanged = true;
                        Logger.Information($"缓冲区文件{shortFileName} Md5与服务端不一致，需要下载");
                    }
                }
                else if (!File.Exists(fileName))
                {
                    isChanged = true;
                    Logger.Information($"客户端不包含文件{shortFileName}，需要下载");
                }
                else if ((int)new FileInfo(fileName).Length != plugin.Size)
                {
                    isChanged = true;
                    Logger.Information($"文件{shortFileName} 与服务端大小不一致，需要下载");
                }
                else if (Ixdenex.Abstracts.HashUtility.GetMd5(fileName, out var _) != plugin.Md5)
                {
                    isChanged = true;
                    Logger.Information($"文件{shortFileName} Md5与服务端不一致，需要下载");
                }

                if (!isChanged)
                {
                    Logger.Information($"文件{shortFileName} 与服务器一致");
                    continue;
                }

                update = true;
                //需要下载
                var bufferLength = 10240;
                var fileOffset = 0;

                if (!string.IsNullOrEmpty(plugin.Dir))
                {
                    var subDir = Path.Combine(upgradeDir, plugin.Dir);
                    Logger.Information($"创建下载缓冲区文件夹{subDir}");
                    if (!Directory.Exists(subDir))
                    {
                        Directory.CreateDirectory(subDir);
                    }
                }

                Logger.Information($"文件{shortFileName} 开始下载");

                // Removing the stale buffer means OpenOrCreate starts from an empty file, so old
                // bytes beyond the new length can't remain.
                if (File.Exists(clientBufferFile))
                {
                    File.Delete(clientBufferFile);
                }

                using var fCompare = File.Open(clientBufferFile, FileMode.OpenOrCreate, FileAccess.Write);

                while (fileOffset < plugin.Size)
                {
                    var reqBodeSize = plugin.Size - fileOffset;
                    if (reqBodeSize > bufferLength) reqBodeSize = bufferLength;

                    var body = await pluginClient.GetPluginFileBody(plugin.Dir, plugin.Name, fileOffset, reqBodeSize);

                    // The offset advances by the bytes actually received, so after a short reply
                    // the next request asks for the rest.
                    fileOffset += body.Length;

                    // Seeking to the end before each write appends the chunks in the order they
                    // arrive.
                    fCompare.Position = fCompare.Length;

                    await fCompare.WriteAsync(body, 0, body.Length);
                }

                Logger.Information("完成");



            }

            // The server gets the synced report only when no file needed a download.
            if (!update)
            {
                Logger.Information($"已经是最新程序");
                await pluginClient.ReportPluginSynced();

            }
            else
            {
                Logger.Information($"已下载最新插件，准备重启");

                //关闭端口
                this.Stop();
                //避免版本比对不一致问题
                this.options.Upgrade = true;

                // Built from the current options; SystemType goes in unquoted, while each string
                // value passes through QuoteArgument.
                var commandLine = "-t " + this.options.SystemType + " -s " + QuoteArgument(this.options.SerialNo) + " -c " + QuoteArgument(this.options.ConnectionString) + " -p -u -l " + QuoteArgument(this.options.Library) + " -h " + QuoteArgument(this.options.HostServer) + " -d " + QuoteArgument(this.options.Directory);
                Process.Start(new ProcessStartInfo(exeFile)
                {
                    Arguments = commandLine,
                    Verb = "RunAs",
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden
                });
                // Ends this process right after the new one is launched, so the sync runner start
                // in the Connected handler never runs on this path.
                Environment.Exit(0);
            }
        }

        private static bool IsInsideFolder(string baseDir, string path)
        {
            var root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            var full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Quotes a value for Windows command-line parsing. Backslashes before a quote are doubled
        /// and the quote is escaped, so a"b becomes "a\"b". Trailing backslashes are doubled, so
        /// C:\d\ becomes "C:\d\\" and the closing quote stays unescaped. Null or empty gives "".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            if (string.IsNullOrEmpty(value)) return "\"\"";

            var escaped = Regex.Replace(value, @"(\\*)""", "$1$1\\\"");
            escaped = Regex.Replace(escaped, @"(\\+)$", "$1$1");
            return "\"" + escaped + "\"";
        }

        /// <summary>
        /// Waits until UpdateDbAsync returns true, retrying every 5 seconds, so the client connects
        /// only after the schema update has succeeded.
        /// </summary>
        public async Task RunAsync()
        {
            Logger.Information("开始数据库升级");
            while (true)
            {
                var result = await this.dbService.UpdateDbAsync();
                if (!result)
                {
                    Logger.Fatal(nameof(EShopCoreClientService), nameof(Init), "UpdateDbAsync 更新数据库失败");
                    await Task.Delay(5000);
                    continue;
                }
                break;
            }
            Logger.Information("数据库升级完成,开始连接Server");

            this.isRunning = true;
            // Completes when the back-end client's StartServiceAsync completes.
            await Task.WhenAll(this.backEndClient?.StartServiceAsync());
        }

        /// <summary>
        /// The 90-second delay counts from the end of each run, so the period is the run time plus
        /// 90 seconds. A failed run is logged and the loop continues.
        /// </summary>
        public async Task RunSync()
        {
            var interval = TimeSpan.FromSeconds(90);
            while (true)
            {
                try
                {
                    await this.syncRunner.Run();

                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(EShopCoreClientService), nameof(RunSync), "RunSync同步异常", ex);
                }

                await Task.Delay(interval);
            }
        }


        /// <summary>
        /// Stops both clients before disposing them; the null-conditional calls let this run even
        /// before Init has created a client.
        /// </summary>
        public void Stop()
        {
            this.frontEndClient?.StopService();
            this.backEndClient?.StopService();

            this.frontEndClient?.Dispose();
            this.backEndClient?.Dispose();
        }


        public void Dispose()
        {
            // Only delegates to Stop.
            this.Stop();
        }


    }
}
