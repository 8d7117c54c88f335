/*
 * Connects to a shop data server, keeps local plugin files in step with the server's list, and
 * restarts the process when any file changes. Init must run first: it normalises the configured
 * address into Url and HostServer and builds the channel token that CreateRpcClient uses as the
 * client identity. RunAsync polls the server's RPC port over HTTP, starts an RPC TCP client that
 * exposes a local database service, and re-checks the connection after three seconds, reconnecting
 * through itself when it is down. Each successful connection triggers RunUpgrade, which downloads
 * changed files in chunks and then either reports the sync or relaunches the entry executable and
 * exits.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Ixdenex.Abstracts;
using Ixdenex.Abstracts.Http;
using Ixdenex.Abstracts.Logging;
using Ixdenex.Abstracts.ValudAddedPlugins;
using GalriDex;
using System.IO;
using GalriDex.PluginSupport;
using CommandLine;

namespace Ixdenex.Middleware.Plugins.EShop
{
    public class EShopPlugin : IValueAddPlugin
    {
     
        /// <summary>
        /// Replaced on every RunAsync call; RunUpgrade, WatchConnection and Stop all act on
        /// whichever client is current.
        /// </summary>
        private RpcTcpClient rpcClient;
      
        private bool isRunning;
        private StartupOptions options;

        /// <summary>
        /// Built in Init; its string form is the first argument to each RpcTcpClient, so Init must
        /// precede RunAsync.
        /// </summary>
        private ChannelToken token;
        private string HostServer;
        private string Url;
        private EShopClientDbService dbService;
        public EShopPlugin()
        {
             
            // -1 means the RPC port is not yet known; RunAsync waits while the value is zero or
            // less.
            this.serverPort = -1;
            // These limits apply to the whole process's thread pool, not just this plugin.
            ThreadPool.SetMaxThreads(200, 200);
            ThreadPool.SetMinThreads(30, 60);
        }

        public bool IsRunning => isRunning;

        public void Init(StartupOptions startupOptions)
        {
            Logger.SetLogInstance(new LogInstance());
            Logger.Information("初始化插件");
            this.options = startupOptions;
            // Without a host the process ends with exit code 1, so no later step runs with an
            // empty Url.
            if (string.IsNullOrEmpty(options.HostServer))
            {
                Logger.Fatal("EShopPugin.log", "启动失败", "找不到电商数据服务配置地址");
                Environment.Exit(1);
                return;
            }

            Url = options.HostServer;
            if (!Url.EndsWith("/"))
            {
                Url = Url + "/";
            }
            if (!Url.StartsWith("http://") && !Url.StartsWith("https://"))
            {
                Url = "http://" + Url;
            }

            var uri = new Uri(Url);
            // Only the host name is kept; the RPC port comes from the HTTP port endpoint instead
            // of from this URL.
            HostServer = uri.Host;
            Test();

            this.token = new ChannelToken(options.SerialNo)
            {
                SaasFlag = false,
                SystemType = (Ixdenex.Abstracts.ValudAddedPlugins.SystemType)options.SystemType,
            };
        }

        private void Test()
        {
        }
        private RpcTcpClient CreateRpcClient(string host, int serverPort)
        {

            var client = new RpcTcpClient(token.ToString(), host, serverPort, ContentSize.Size12M, ContentSize.Size12M);
            // A new database service is made for each client, because the Disconnected handler
            // disposes the previous one.
            dbService = new EShopClientDbService((Ixdenex.Abstracts.SystemType)options.SystemType, options.ConnectionString);
            client.SupportSynchronizeInvoke = true;
            client.AttachService<Ixdenex.eShop.Abstracts.IEShopClientDb>(dbService);

            client.Connected += (o, e)
           =>
            {
                // 检查更新
                Logger.Information("服务连接成功，开始从服务端获取要升级的插件列表");
                // The upgrade runs on a pool thread so the Connected handler returns at once; a
                // failure is only logged and printed.
                Task.Factory.StartNew(() =>
                {
                    this.RunUpgrade().ContinueWith(t =>
                    {
                        if (t.IsFaulted)
                        {
                            Logger.Error("EShopPugin.log", "插件更新", "插件更新失败", t.Exception);
                            Console.WriteLine(t.Exception);
                        }
                    });
                });
            };
            client.Disconnected += (o, e) =>
            {
                dbService?.Dispose();
                Logger.Information(string.Format("与中间件的连接已断开:{0};{1}", e.CloseReason, e.Exception));
            };
            client.Error += (o, e) =>
            {
                Logger.Error("EShopPugin.log", "EShopPugin.log", string.Format("与中间件的连接已断开:{0};{1}", e.Level, e.ErrorMessage));
               
            };
            return client;
        }
        /// <summary>
        /// Shape of the port endpoint's response; only Port is read.
        /// </summary>
        class PortResult
        {
            public int Port { get; set; }
        }


        private async Task RunUpgrade()
        {
            var rpc = this.rpcClient.GetRemoteProxy<IPluginServer>();

            string dir = options.Directory;

            // Downloads are written beneath "local" inside the plugin directory.
            var currDir = Path.Combine(dir, "local");

            if (!Directory.Exists(currDir))
            {
                Directory.CreateDirectory(currDir);
            }

            var metas = await rpc.GetPluginMetas();
            Logger.Information(string.Format("插件数量:{0}", metas.Length));

            bool metaChanged = false;

            foreach (var meta in metas)
            {
                // Example: Dir "x" and Name "a.dll" give localFile dir\x\a.dll and dllFile
                // dir\local\x\a.dll.
                string dllFile = string.IsNullOrEmpty(meta.Dir) ? meta.Name : Path.Combine(meta.Dir, meta.Name);
                string localFile = Path.Combine(dir, dllFile);
                if (Path.IsPathRooted(dllFile) == false)
                {
                    dllFile = Path.Combine(currDir, dllFile);
                }
                // Rejects any server entry that resolves outside the local folder, such as a name
                // starting with "..\".
                if (!IsInsideDirectory(currDir, dllFile))
                {
                    Logger.Information(string.Format("服务端插件文件【{0}】不在插件目录内，已跳过！", dllFile));
                    continue;
                }
                

                bool update = false;
                int hashLength;
                // A copy under "local" is checked first; only when it is absent is the copy
                // directly under the plugin directory compared. Size is compared before the
                // costlier MD5.
                if (File.Exists(dllFile))
                {
                    if (new FileInfo(dllFile).Length != meta.Size)
                    {
                        update = true;
                        Logger.Information(string.Format("服务端插件文件【{0}】与本地的大小不一样，需要更新！", localFile));
                    }
                    else if (HashUtility.GetMd5(dllFile, out hashLength, null) != meta.Md5)
                    {
                        update = true;
                        Logger.Information(string.Format("服务端插件文件【{0}】与本地的MD5不一样，需要更新！", localFile));
                    }
                }
                else if (!File.Exists(localFile))
                {
                    update = true;
                    Logger.Information(string.Format("服务端插件文件【{0}】不存在，需要更新！", localFile));
                }
                else if (new FileInfo(localFile).Length != meta.Size)
                {
                    update = true;
                    Logger.Information(string.Format("服务端插件文件【{0}】与本地的大小不一样，需要更新！", localFile));
                }
                else if (HashUtility.GetMd5(localFile, out hashLength, null) != meta.Md5)
                {
                    update = true;
                    Logger.Information(string.Format("服务端插件文件【{0}】与本地的MD5不一样，需要更新！", localFile));
                }

                if (update == false)
                {
                    Logger.Information(string.Format("服务端插件文件【{0}】同本地的一样，无需更新！", localFile));
                    continue;
                }

                metaChanged = true;

                // Chunk size in bytes. Example: a 25000-byte file is fetched as 10240, 10240 and
                // 4520 bytes.
                int batchSize = 10240;
                int currPos = 0;
                if (!string.IsNullOrEmpty(meta.Dir))
                {
                    string dir2 = Path.Combine(currDir, meta.Dir);
                    Logger.Information("开始创建目标文件目录:" + dir2);
                    if (!Directory.Exists(dir2))
                    {
                        Directory.CreateDirectory(dir2);
                    }
                }
                Logger.Information(string.Format("服务端插件文件【{0}】需要更新", localFile));
                if (File.Exists(dllFile))
                {
                    // Deleting first means OpenOrCreate starts from an empty file, so no old bytes
                    // remain past the new length.
                    File.Delete(dllFile);
                }

                using (var fs = File.Open(dllFile, System.IO.FileMode.OpenOrCreate, FileAccess.Write))
                {
                    while (currPos < meta.Size)
                    {
                        int len = meta.Size - currPos;
                        if (len > batchSize)
                        {
                            len = batchSize;
                        }
                        var data = await rpc.GetPluginFileBody(meta.Dir, meta.Name, currPos, len);
                        // Advances by the bytes actually returned, which may be fewer than
                        // requested.
                        currPos += data.Length;
                        // Each chunk is appended at the current end of the file.
                        fs.Position = fs.Length;
                        await fs.WriteAsync(data, 0, data.Length);
                    }
                }

                Logger.Information("下载插件完成");
            }
            if (!metaChanged)
            {
                Logger.Information("EShop插件无更新……");
                // The server is told of a completed sync only when nothing had to be downloaded.
                await rpc.ReportPluginSynced();
            }
            else
            {
                Logger.Information("EShop插件更新完毕,准备重新启动插件服务端");

                // Stops the RPC client before the replacement process is started.
                this.Stop();
                                  
                options.Upgrade = true;
                // A trailing backslash would escape the closing quote added below when the command
                // line is parsed, so it is removed.
                if (options.Directory != null && options.Directory.EndsWith(@"\"))
                {
                    options.Directory = options.Directory.Substring(0, options.Directory.Length - 1);
                }

                var cURlDirectory = options.Directory;
                // Cleared so FormatCommandLine leaves the directory out; it is then appended once,
                // quoted, with --dir.
                options.Directory = null;

                var arguments = Parser.Default.FormatCommandLine(options, (s) => s.PreferShortName = true) + " --dir \"" + cURlDirectory + "\"";

                var exeName = Assembly.GetEntryAssembly().Location;
                Logger.Information(string.Format("启动新的服务{0}:\t启动参数：{1}", exeName, arguments));
                var process = new System.Diagnostics.ProcessStartInfo(exeName);

                process.Arguments = arguments;
                process.Verb = "open";
                System.Diagnostics.Process.Start(process);

                // The current process ends once the new one is launched, so the downloaded files
                // are loaded by the new process.
                Environment.Exit(0);
            }
        }

        private static bool IsInsideDirectory(string baseDir, string path)
        {
            // The appended separator stops a sibling such as "C:\p\local2" from matching base
            // "C:\p\local".
            string basePath = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            // Case is ignored, matching case-insensitive file systems.
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        private int serverPort;

        private async Task UpdateServerPort()
        {
            string url = Url + "eshopserver/api/port";
            try
            {
                string html = await Abstracts.HttpUtility.HttpGetAsync(url, (IEnumerable<KeyValuePair<string, string>>)null, 5000);
                var result = Abstracts.Http.HttpClientService.Deserialize<PortResult>(html);
                // Only a positive port is accepted; zero or a failed request falls through to the
                // retry below.
                if (result.Port > 0)
                {
                    this.serverPort = result.Port;
                    return;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("EShopPugin.log", "更新服务端端口", "地址:" + url, ex);
            }
            if (this.serverPort <= 0)
            {
                // Retries every 500 ms until some call stores a positive port.
                Tasks.Delay(500).ContinueWith(t => this.UpdateServerPort());
            }
        }

        private async Task WatchConnection(Task task)
        {
            if (this.rpcClient.IsConnected)
            {
                Logger.Information("服务连接正常，主机:" + this.HostServer);
            }
            else
            {
                // The old client is stopped before RunAsync builds a new client, database service
                // and token-bound connection.
                this.rpcClient.StopService();
                Thread.Sleep(500);
                await this.RunAsync();
            }
        }

        public async Task RunAsync()
        {
            this.UpdateServerPort();
            // Blocks the calling thread until UpdateServerPort has stored a port.
            while (this.serverPort <= 0)
            {
                Thread.Sleep(100);
            }
            try
            {
                this.rpcClient = this.CreateRpcClient(this.HostServer, this.serverPort);
                this.isRunning = true;
                Logger.Information( string.Format("EShopClient开始启动（主机：{0},端口：{1}）", this.HostServer, this.serverPort));

                rpcClient.StartServiceAsync();
                // After three seconds WatchConnection decides whether to log success or reconnect.
                await Tasks.Delay(3000).ContinueWith(t => this.WatchConnection(t));
            }
            catch (Exception ex)
            {
                Logger.Error("EShopPugin.log", "", "", ex);
                Console.WriteLine(ex.ToString());
            }
        }

        public void Stop()
        {
            if (this.rpcClient != null)
            {
                // Stop only stops the client; it leaves isRunning unchanged.
                this.rpcClient.StopService();
            }
            Logger.Information("EShopClient已停止.");
            Logger.Information("EShopClient已停止.");
        }

        public void Dispose()
        {
        }
    }
}
