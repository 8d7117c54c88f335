/*
 * Runs a two-way offline sync between the local database and a remote sync server over an RPC TCP
 * connection. Each call to Run does an upload phase first, and then a download phase only if the
 * upload phase returned true; the connection is torn down at the end of every Run. The upload side
 * refreshes local sync data, asks the server where to resume, and either re-sends an unfinished
 * task from its cache files or builds new per-table protobuf snapshots through a reflected generic
 * method. It streams the data in chunks and, on later runs, polls the server for the result. The
 * download side pulls each pending task into a cache file by offset, applies it, and reports
 * completion. State kept in fields between Runs spaces uploads 10 minutes apart and downloads 2
 * minutes apart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixdenex.Abstracts.ValudAddedPlugins;
using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.CommModels;
using GalriDex;

using Ixdenex.eShopCore.SyncModels;
using Ixdenex.Middleware.Plugins.EShopCore.Services;
using System.IO;
using Newtonsoft.Json;
using Ixdenex.Abstracts;
using Ixdenex.Middleware.Plugins.Components.DataSync;
using Ixdenex.Middleware.Plugins.Components;
using System.Reflection;
using Ixdenex.Abstracts.Reflection;
using Ixdenex.Abstracts.Logging;
using Ixdenex.eShopCore.CommModels.SyncModels;

namespace Ixdenex.Middleware.Plugins.EShopCore
{
    /// <summary>
    /// 线下同步运行器
    /// </summary>
    public class DataSyncRunner
    {
        /// <summary>
        /// Minimum gap between uploads. It is measured from the server's finish time when a result
        /// is known, otherwise from lastUploadTime.
        /// </summary>
        public const int UploadPeriodMinutes = 10;
        /// <summary>
        /// Minimum gap between download passes, measured from lastDownloadTime.
        /// </summary>
        public const int DownloadPeriodMinutes = 2;

        /// <summary>
        /// Created lazily by Connect and destroyed by DisposeTcp at the end of every Run, so each
        /// Run works on a fresh connection.
        /// </summary>
        private RpcTcpClient client;
        private readonly EShopCoreClientService svc;
        private string uploadCacheDir;
        /// <summary>
        /// Id of an uploaded task whose server-side result has not been read yet. While it is set,
        /// each Run polls GetUploadResult before doing anything else.
        /// </summary>
        private Guid? lastCompletedUploadTaskId;
        /// <summary>
        /// Server result of the last finished upload. Its FinishTime starts the 10-minute wait
        /// before the next upload.
        /// </summary>
        private SyncRecord uploadResult;
        /// <summary>
        /// Set on the first upload check that has no uploadResult, and again after each successful
        /// DoUpload.
        /// </summary>
        private DateTime? lastUploadTime;
        /// <summary>
        /// Last applied download record. Its SyncId is sent to the server so that only newer tasks
        /// are returned.
        /// </summary>
        private OfflineDownloadRecord lastDownloadRecord;
        private DateTime? lastDownloadTime;
        private string downloadCacheDir;
        private DownloadDataSyncExecutor downloadSyncExecutor;
        private EShopChannelToken token;
        /// <summary>
        /// Make the first upload and download passes load their starting points from the local
        /// database instead of memory.
        /// </summary>
        private bool firstRunUpload = true;
        private bool firstRunDownload = true;

        /// <summary>
        /// Guards Connect. connectedFlag records that a connection was made during the current Run
        /// and is reset at the start of Run.
        /// </summary>
        object connectLocker = new object();
        private bool connectedFlag = false;

        private void Client_Error(object sender, RpcClientErrorEventArgs e)
        {
            Logger.Error("DataSyncRunner", "Client_Error", e.Level.ToString() + "," + e.ErrorMessage);
        }

        private void Client_Disconnected(object sender, DisconnectEventArgs e)
        {
            Logger.Information(string.Format("同步器连接断开:{0}", e.CloseReason));
            if (e.Exception != null)
            {
                Logger.Error("DataSyncRunner", "Client_Error", "连接异常断开", e.Exception);
            }
        }

        private void Client_Connected(object sender, EventArgs e)
        {
            Logger.Information("同步器已连接");
        }


        private void DisposeTcp()
        {
            if (client != null)
            {
                // StopService is called twice with pauses before the handlers are unhooked and the
                // client is disposed. Setting client to null lets the next Connect build a new
                // instance.
                client.StopService();
                Thread.Sleep(300);
                client.StopService();
                Thread.Sleep(400);
                client.Connected -= Client_Connected;
                client.Disconnected -= Client_Disconnected;
                client.Error -= Client_Error;
                client.Dispose();
                client = null;
            }
        }

        /// <summary>
        /// The channel token copies the service token's tenant settings but is marked as a Sync
        /// channel. Its string form is what identifies this connection to the server in Connect.
        /// </summary>
        public DataSyncRunner(EShopCoreClientService service)
        {
            Logger.Information("DataSyncRunner初始化");
            this.svc = service;
            token = new EShopChannelToken(svc.Token.TenantKey)
            {                
                IsSingleTenant = svc.Token.IsSingleTenant,
                SaasFlag = svc.Token.SaasFlag,
                SystemType = svc.Token.SystemType,
                Type = ChannelCategory.Sync
            };

            // Both cache directories sit next to the plugin assembly; they are created on demand,
            // not here.
            string baseDir = System.IO.Path.GetDirectoryName(typeof(DataSyncRunner).Assembly.Location);
            uploadCacheDir = System.IO.Path.Combine(baseDir, "upload_temp");
            downloadCacheDir = System.IO.Path.Combine(baseDir, "download_temp");

            downloadSyncExecutor = new DownloadDataSyncExecutor();
            Logger.Information("DataSyncRunner初始化完成");
        }

        /// <summary>
        /// 建立到Tcp Server的连接操作
        /// </summary>
        /// <returns></returns>
        private bool Connect()
        {
            // Fast path without the lock. Any existing client counts as connected, so callers
            // within one Run reuse it.
            if(client != null)
            {
                return true;
            }
            lock (connectLocker)
            {
                // Double check inside the lock, in case another caller connected while this one
                // waited.
                if (connectedFlag || client != null)
                {
                    return true;
                }

                connectedFlag = false;

                // maxTryStartTime caps the whole method at about 30 seconds, and tryStartTime caps
                // each attempt at 10. For example, attempt one gives up at about 10 s and sleeps 1
                // s, attempt two runs from about 11 s to 21 s, and attempt three runs from about
                // 22 s until the 30 s cap returns false.
                DateTime maxTryStartTime = DateTime.Now;
                DateTime tryStartTime;
                while (true)
                {
                    tryStartTime = DateTime.Now;
                    // The client is rebuilt only after DisposeTcp has nulled it, which happens
                    // when an attempt times out.
                    if (client == null)
                    {
                        // Port 5158 and the basic 4K buffers are fixed here; the buffers grow
                        // for larger messages.
                        client = new RpcTcpClient(token.ToString(), svc.BackEndServer, 5158, ContentSize.SizeBasic4K, ContentSize.SizeBasic4K);
                        // Registers the server interface as a remote proxy and attaches the local
                        // client-side service that the server can call back.
                        client.RegisterRemote<IEShopSyncServerService>();
                        IEShopSyncClientService service;
                        switch (token.SystemType)
                        {
                            case Ixdenex.Abstracts.ValudAddedPlugins.SystemType.Lepos:
                                service = new GallaTraSyncClientService();
                                break;
                            case Ixdenex.Abstracts.ValudAddedPlugins.SystemType.R3Web:
                                service = new GallaTraSyncClientService();
                                break;
                            default:
                                // Any system type other than the two listed fails before the
                                // client is attached. The exception escapes Connect and is logged
                                // by Run.
                                throw new NotSupportedException();
                        }
                        client.AttachService<IEShopSyncClientService>(service);
                        client.Connected += Client_Connected;
                        client.Disconnected += Client_Disconnected;
                        client.Error += Client_Error;
                    }

                    // Starts the connection without awaiting it. The loop below polls IsConnected
                    // every 100 ms to see whether it succeeded.
                    client.StartServiceAsync();
                    bool retry = false;
                    while (!client.IsConnected)
                    {
                        // The overall limit is checked first, so an attempt still in progress at
                        // 30 s ends the whole method rather than retrying.
                        if (DateTime.Now.Subtract(maxTryStartTime).TotalSeconds > 30)
                        {
                            DisposeTcp();
                            //无法成功连接到服务器
                            return false;
                        }

                        if (DateTime.Now.Subtract(tryStartTime).TotalSeconds > 10)
                        {
                            //单次会话时间过长
                            DisposeTcp();
                            Thread.Sleep(1000);
                            retry = true;
                            break;
                        }
                        Thread.Sleep(100);
                    }
                    // retry is set only by the per-attempt timeout; reaching IsConnected leaves
                    // the outer loop.
                    if (!retry)
                    {
                        break;
                    }
                }
                //连接正常
                connectedFlag = true;
                Logger.Information("连接到服务器");
                return true;
            }

        }

        /// <summary>
        /// 进行同步操作，由离线同步器的线程调用。
        /// </summary>
        public async Task Run()
        {
            // Cleared on every Run so the finally block logs a socket disconnect only if Connect
            // succeeded during this Run.
            connectedFlag = false;
            try
            {
                // The download phase is skipped whenever the upload phase returns false: an RPC
                // failure while polling, a connect failure, or a failed chunk upload. If the local
                // refresh fails, an exception is thrown and the download phase is skipped as well.
                if (await RunUpload())
                {
                    await RunDownload();
                }
            }
            catch (Exception ex)
            {
                Logger.Error("DataSyncRunner", "Run", "未处理意外", ex);
            }
            finally
            {
                if (connectedFlag)
                {
                    Logger.Information("断开同步器之Socket连接");
                }
                // Runs even after an exception, so no connection outlives a Run.
                DisposeTcp();
            }
        }

        /// <summary>
        /// 执行下载任务
        /// </summary>
        /// <returns></returns>
        private async Task RunDownload()
        {
            DateTime currentTime;
            TimeSpan timeSpan;
            bool expired = false;
            // With no previous download, the pass always runs; otherwise it runs only once
            // DownloadPeriodMinutes have passed.
            if (!lastDownloadTime.HasValue)
            {
                expired = true;
            }
            else
            { 
                currentTime = DateTime.Now;
                timeSpan = currentTime.Subtract(lastDownloadTime.Value);
                if (timeSpan.TotalMinutes >= DownloadPeriodMinutes)
                {
                    expired = true;
                }
            }

            if (!expired)
            {
                return;
            }


            // On the first pass after start-up, the resume point comes from the local database,
            // filtered by the plugin version flag.
            if(firstRunDownload)
            {
                lastDownloadRecord = SyncDbAccess.GetLatestDownloadRecord(svc.PluginVersionFlag);
                firstRunDownload = false;
                Logger.Information("启动后开始第一次下载");
            }

            // Connect is attempted only when a download is due. If upload already connected in
            // this Run, the existing client is reused.
            if(!Connect())
            {
                Logger.Information("无法连接到服务器");
                return;
            }

            await DoDownload();

            // The timestamp is set only after DoDownload returns normally. If it throws, the next
            // Run tries again without waiting.
            lastDownloadTime = DateTime.Now;
        }

        private async Task DoDownload()
        {
            var proxy = client.GetRemoteProxy<IEShopSyncServerService>();
            string tenantKey = token.TenantKey;

            // The server lists task ids after the last applied SyncId; a null SyncId is sent when
            // nothing has been recorded.
            Guid[] syncTaskIds = await proxy.GetDownloadTasks(tenantKey, lastDownloadRecord?.SyncId);

            if (syncTaskIds == null || syncTaskIds.Length == 0)
            {
                Logger.Information("访问服务器，没有要下载的任务");
                return;
            }

            
            foreach (var syncId in syncTaskIds)
            {
                Logger.Information($"下载{syncId}");

                if (!Directory.Exists(downloadCacheDir))
                {
                    Directory.CreateDirectory(downloadCacheDir);
                }
                // Each task gets its own file, named by its id, in the download cache directory.
                string tempFile = Path.Combine(downloadCacheDir, syncId.ToString() + ".data");

                using (FileStream fs = System.IO.File.OpenWrite(tempFile))
                {
                    // OpenWrite keeps any existing content, and moving to the end makes the file
                    // length the resume offset. A partial file left by an earlier run continues
                    // from its length instead of starting again at 0.
                    fs.Position = fs.Length;

                    int left = 1;
                    while (left > 0)
                    {
                        // The current file position is sent as the offset. The loop ends when the
                        // server reports zero or fewer bytes left. An empty chunk with Left still
                        // positive asks for the same offset again.
                        var resp = await proxy.DownloadData(tenantKey, syncId, (int)fs.Position);

                        if (resp.Data != null && resp.Data.Length > 0)
                        {
                            await fs.WriteAsync(resp.Data, 0, resp.Data.Length);
                            await fs.FlushAsync();
                            left = resp.Left;
                        }
                        else
                        {
                            left = resp.Left;
                        }
                    }
                }

                // The file is applied only after it is fully written and closed. The returned
                // record becomes the new resume point for later GetDownloadTasks calls.
                lastDownloadRecord = await downloadSyncExecutor.SyncData(syncId, tempFile, svc.PluginVersionFlag);

                // Completion is reported after the local apply. If the apply throws, the loop
                // stops and later tasks wait for the next Run.
                await proxy.ReportDonwloadComplete(tenantKey, syncId);

                Logger.Information($"完成下载{syncId}");
            }
        }

        /// <summary>
        /// 执行上传任务
        /// </summary>
        private async Task<bool> RunUpload()
        {
            // One-time recovery of upload state from the local database. Failures are only logged,
            // so a broken lookup just starts with empty state.
            if (firstRunUpload)
            {
                firstRunUpload = false;
                try
                {
                    var record = SyncDbAccess.GetLatestOfflineSyncPoint(svc.PluginVersionFlag);
                    if (record != null)
                    {
                        // A latest sync point with any status other than Completed is treated as
                        // awaiting a server result and will be polled below.
                        if (record.Status != OfflineSyncPointStatus.Completed)
                        {
                            lastCompletedUploadTaskId = record.SyncId;
                        }
                        else
                        {
                            // A completed point is given a FinishTime exactly UploadPeriodMinutes
                            // in the past. The check below then sees an elapsed time of at least
                            // 10 minutes, so an upload can start on the first Run.
                            uploadResult = new SyncRecord()
                            {
                                CreateTime = record.CreateTime,
                                FinishTime = DateTime.Now.AddMinutes(-DataSyncRunner.UploadPeriodMinutes),
                                Status = SyncStatus.Succed,
                                SyncId = record.SyncId
                            };
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("DataSyncRunner", "RunUpload", "GetLatestOfflineSyncPoint异常", ex);
                }
            }

            firstRunUpload = false;
            if (lastCompletedUploadTaskId.HasValue)
            {
                try
                {
                    var result = await svc.GetUploadResult(lastCompletedUploadTaskId.Value);
                    if (result != null)
                    {
                        // While the server is still waiting on or processing the task, no new
                        // upload is attempted. Returning true still lets the download phase run.
                        if (result.Status == SyncStatus.Waiting
                            || result.Status == SyncStatus.InProcessing)
                        {
                            return true;
                        }
                        uploadResult = result;
                        if (uploadResult.Status == SyncStatus.Succed)
                        {
                            Logger.Information($"从服务器得到同步任务{lastCompletedUploadTaskId.Value}, 同步已经成功");
                        }
                        else
                        {
                            Logger.Information($"从服务器得到同步任务{lastCompletedUploadTaskId.Value}, 同步已经失败, 原因为:{uploadResult.ErrorMsg}");
                        }
                        // A finished result, whether success or failure, marks the local sync
                        // point Completed and stops the polling.
                        SyncDbAccess.UpdateSyncStatus(lastCompletedUploadTaskId.Value, OfflineSyncPointStatus.Completed);

                        lastCompletedUploadTaskId = null;
                    }
                    else
                    {
                        Logger.Error("DataSyncRunner", "RunUpload", $"从服务器未得到同步任务{lastCompletedUploadTaskId.Value}的执行结果");
                        // A missing result is also treated as final, but the local status is left
                        // unchanged.
                        lastCompletedUploadTaskId = null;
                    }
                }
                catch (RpcException)
                {
                    // RPC failures end the upload phase with false, so this Run skips the download
                    // too. Other exceptions are logged and the method goes on to the timing
                    // checks.
                    return false;
                }
                catch (Exception ex)
                {
                    Logger.Error("DataSyncRunner", "RunUpload", "调用GetSyncResult出错,ErrorType: " + ex.GetType().Name, ex);
                }
            }

            // Example: with FinishTime 4 minutes ago, 4 < 10, so the method returns true and
            // waits. At 10 minutes or more, the result is cleared and an upload begins.
            if (uploadResult != null && uploadResult.FinishTime != null)
            {
                TimeSpan ts = DateTime.Now.Subtract(uploadResult.FinishTime.Value);
                if (ts.TotalMinutes < DataSyncRunner.UploadPeriodMinutes)
                {
                    return true;
                }
                uploadResult = null;
            }
            else if (!lastUploadTime.HasValue)
            {
                lastUploadTime = DateTime.Now;
            }
            else
            {
                TimeSpan ts = DateTime.Now.Subtract(lastUploadTime.Value);
                if (ts.TotalMinutes < DataSyncRunner.UploadPeriodMinutes)
                {
                    return true;
                }
            }

            // The local sync data is refreshed before connecting. A false result throws, which Run
            // logs, and the download phase is skipped.
            var success = await VerifyLocalDbAccess.SyncDataRefresh(svc.TenantKey, svc.Token.TenantKey);
            if(!success)
            {
                throw new NotSupportedException("刷新线下同步数据失败");
            }

            if(!Connect())
            {
                Logger.Information("无法连接到服务器");
                return false;
            }

            Logger.Information($"开始数据上传");
            // DoUpload also returns true when it catches an exception, so lastUploadTime can be
            // updated even though nothing was sent.
            var success2 = await DoUpload();
            if (!success2)
            {
                return false;
            }
            lastUploadTime = DateTime.Now;
            Logger.Information($"结束数据上传");
            return true;
        }

        private async Task<bool> DoUpload()
        {
            // RunUpload calls Connect before this, so a null client means that order was broken.
            if (client == null)
            {
                throw new Exception("此处client不应该为空");
            }
            try
            {
                // The server reports both an unfinished current task, if any, and the id of the
                // last task it accepted.
                ServerSyncPoint serverSyncPoint = await client.GetRemoteProxy<IEShopSyncServerService>()
                    .GetUploadPoint(token.TenantKey);

                bool currentCompleted = false;
                if (serverSyncPoint != null && serverSyncPoint.Current != null)
                {
                    Logger.Information($"服务器通知有未完成的同步任务{serverSyncPoint.Current.SyncId}");
                    // An unfinished server task is resumed only if the local cache files for every
                    // table exist, have the expected sizes and match the MD5 hashes. Otherwise a
                    // new task is generated.
                    if (CheckUploadInfo(serverSyncPoint.Current, true) == true)//如果本地同步数据存在
                    {
                        Logger.Information("本地查找该任务数据或验证成功，准备上传");
                        if (await CompleteCurrentUpload(serverSyncPoint.Current))
                        {
                            currentCompleted = true;
                        }
                        else
                        {
                            // A failed resume ends this upload without generating a new task, so
                            // the next due Run retries.
                            return false;
                        }
                    }
                    else
                    {
                        Logger.Information("本地查找该任务数据或验证失败，将开启新的同步任务");
                    }
                }

                if (!currentCompleted)
                {
                    OfflineSyncPoint osp = null;
                    if (serverSyncPoint != null && serverSyncPoint.LastSyncId != null)//如果有最后更新
                    {
                        Logger.Information($"获取上次同步任务{serverSyncPoint.LastSyncId}的记录");
                        //读取中间记录
                        osp = SyncDbAccess.GetOfflineSyncPoint(serverSyncPoint.LastSyncId.Value);
                        if (osp == null)
                        {
                            Logger.Information("没有找到同步记录");
                        }
                    }
                    //尝试生成全新的同步数据

                    Logger.Information("开始生成同步数据");
                    // A null result covers both "no table produced data" and "a table failed", and
                    // both end the upload as success with nothing sent.
                    var syncInfo = GenerateUploadData(osp);
                    if (syncInfo == null)
                    {
                        Logger.Information("没有要上传的数据");
                        return true;
                    }
                    else
                    {
                        Logger.Information("同步数据生成，准备上传");
                        if (!await CompleteCurrentUpload(syncInfo))
                        {
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("DataSyncRunner", "DoUpload", "DoUpload", ex);
            }
            return true;
        }

        /// <summary>
        /// 运行中，有同步数据待上传的状态。只进行服务器根据目前同步记录给出的需要后续上传的数据的上传操作
        /// </summary>
        /// <param name="syncInfo"></param>
        private async Task<bool> CompleteCurrentUpload(SyncInfo syncInfo)
        {
            // Without a cache directory, the method returns true without contacting the server.
            // The sync point status and lastCompletedUploadTaskId are left unchanged.
            string syncDataDir = Path.Combine(uploadCacheDir, syncInfo.SyncId.ToString());
            if (!Directory.Exists(syncDataDir))
            {
                return true;
            }
            string tenantKey = token.TenantKey;
            var proxy = client.GetRemoteProxy<IEShopSyncServerService>();
            // The server is told the full task metadata before any table data is sent.
            await proxy.StartUpload(tenantKey, syncInfo);
            // Chunks are 3584 bytes (3 × 1024 + 512).
            byte[] buf = new byte[1024 * 3 + 512];

            // The first pass covers every table. After a rejected CompleteUpload, only the tables
            // the server names are sent again.
            IEnumerable<TableSyncInfo> tables = syncInfo.Tables.Values;
            bool resumeTable = false;

            while (true)
            {
                if (!client.IsConnected)
                {
                    return false;
                }

                foreach (var tableSyncInfo in tables)
                {
                    string fileName = GetUploadDataFileName(syncDataDir, tableSyncInfo.ObjectType);
                    // The remaining bytes are Size minus CompletedSize, so a table already fully
                    // sent, where lastSize is 0, is skipped. Example: Size 10000 with
                    // CompletedSize 3584 resumes at offset 3584 and needs 2 more reads (3584
                    // bytes, then 2832).
                    int lastSize = tableSyncInfo.Size - tableSyncInfo.CompletedSize;
                    if (lastSize == 0)
                    {
                        continue;
                    }
                    // On a re-send pass, the flag goes out true with only the first chunk of each
                    // table and false with the rest. On the first pass it is always false.
                    bool resumeHistoryData = resumeTable;
                    using (FileStream fs2 = System.IO.File.OpenRead(fileName))
                    {
                        while (lastSize > 0)
                        {
                            int pos = tableSyncInfo.Size - lastSize;
                            fs2.Position = pos;
                            // A short or empty read stops this table early. The loop does not
                            // treat that as an error.
                            int len = fs2.Read(buf, 0, buf.Length);
                            if (len <= 0)
                            {
                                break;
                            }


                            try
                            {
                                // A full buffer is sent as is; a partial last read is copied to a
                                // smaller array so no stale bytes follow it.
                                var data = len == buf.Length ? buf : buf.Take(len).ToArray();

                                await proxy.SyncData(tenantKey,
                                    syncInfo.SyncId,
                                    tableSyncInfo.ObjectType,
                                    resumeHistoryData,
                                    data);
                                // The offset advances only after the server accepts the chunk. Any
                                // exception ends the whole upload with false.
                                lastSize -= len;

                                resumeHistoryData = false;
                            }
                            catch (RpcException ex)
                            {
                                Logger.Error("DataSyncRunner", "CompleteCurrentUpload", "上传数据发生RPC异常proxy.SyncData", ex);
                                return false;
                            }
                            catch (Exception ex)
                            {
                                Logger.Error("DataSyncRunner", "CompleteCurrentUpload", "上传数据失败proxy.SyncData", ex);
                                return false;
                            }
                        }

                    }
                }

                if (!client.IsConnected)
                {
                    return false;
                }

                CompleteUploadResponse resp = await proxy.CompleteUpload(tenantKey, syncInfo.SyncId);
                if (!client.IsConnected)
                {
                    return false;
                }

                // A failed completion with no list of failing types falls through to break and is
                // treated as uploaded.
                if (!resp.Succed && resp.ErrorObjectTypes != null)
                {
                    tables = syncInfo.Tables.Values.Where(m => resp.ErrorObjectTypes.Contains(m.ObjectType)).ToArray();
                    foreach (var tableSyuncInfo in tables)
                    {
                        // Rejected tables are reset to send from offset 0 on the next pass.
                        tableSyuncInfo.CompletedSize = 0;
                    }
                    resumeTable = true;

                    continue;
                }
                break;
            }
            // Marks the local point Uploaded and stores its id, so later Runs poll the server for
            // the final result.
            SyncDbAccess.UpdateSyncStatus(syncInfo.SyncId, OfflineSyncPointStatus.Uploaded);


            lastCompletedUploadTaskId = syncInfo.SyncId;

            return true;
        }

        /// <summary>
        /// 检查服务器下发的待上传的上次执行结果的同步任务的缓存文件中是否具有完整的数据
        /// </summary>
        /// <param name="syncInfo"></param>
        private bool CheckUploadInfo(SyncInfo syncInfo, bool checkMd5)
        {
            // Checks only the tables listed in the server's SyncInfo. An empty table list passes
            // as long as the directory exists.
            string syncDataDir = Path.Combine(uploadCacheDir, syncInfo.SyncId.ToString());
            if (!Directory.Exists(syncDataDir))
            {
                return false;
            }

            foreach (var tableInfo in syncInfo.Tables)
            {
                var fileInfo = new FileInfo(GetUploadDataFileName(syncDataDir, tableInfo.Key));
                if (!fileInfo.Exists)
                {
                    return false;
                }
                // The size is compared first, so the MD5 is computed only for files of the right
                // length.
                if (fileInfo.Length != tableInfo.Value.Size)
                {
                    return false;
                }
                if (checkMd5)
                {
                    using (var fs = fileInfo.OpenRead())
                    {
                        if (HashUtility.GetMd5(fs) != tableInfo.Value.Md5)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 读取本地数据库中保存的同步元数据
        /// </summary>
        /// <param name="syncId"></param>
        /// <returns></returns>
        private SyncInfo ReadUploadSyncInfo(Guid syncId)
        {
            string tempFile = Path.Combine(uploadCacheDir, syncId.ToString());
            string jsonDesc = System.IO.File.ReadAllText(tempFile);
            return JsonConvert.DeserializeObject<SyncInfo>(jsonDesc);
        }

        /// <summary>
        /// 将同步元数据写到本地存储
        /// </summary>
        /// <param name="syncInfo"></param>
        private void WriteUploadSyncInfo(SyncInfo syncInfo)
        {
            // Writes the task metadata as JSON with a .desc extension next to the task's data
            // directory.
            string tempFile = Path.Combine(uploadCacheDir, syncInfo.SyncId.ToString() + ".desc");
            System.IO.File.WriteAllText(tempFile, JsonConvert.SerializeObject(syncInfo));
        }

        private string GetUploadDataFileName(string directory, SyncObjectType objectType)
        {
            // The file name is the enum's numeric value; for example, a type with value 3 maps to
            // "3.data".
            return Path.Combine(directory, string.Format("{0}.data", (short)objectType));
        }

        /// <summary>
        /// 根据中间执行记录进行上传的同步信息生成
        /// </summary>
        /// <param name="osp"></param>
        /// <returns>没有要上传的数据或出现异常时返回null。</returns>
        private SyncInfo GenerateUploadData(OfflineSyncPoint osp)
        {
            if (!Directory.Exists(uploadCacheDir))
            {
                Directory.CreateDirectory(uploadCacheDir);
            }
            // This dictionary is shared with syncInfo, so each table added below also appears in
            // syncInfo.Tables.
            Dictionary<SyncObjectType, TableSyncInfo> tables = new Dictionary<SyncObjectType, TableSyncInfo>();
            {
                // Each generation gets a new id, which also names its cache directory.
                SyncInfo syncInfo = new SyncInfo()
                {
                    SyncId = Guid.NewGuid(),
                    Tables = tables,
                    TeneantKey = token.TenantKey
                };

                string syncDataDir = Path.Combine(uploadCacheDir, syncInfo.SyncId.ToString());

                if (!Directory.Exists(syncDataDir))
                {
                    Directory.CreateDirectory(syncDataDir);
                }

                OfflineSyncPoint syncPoint = new OfflineSyncPoint();
                // The creation time is read from the database server clock, not from the local
                // machine.
                var createTime = DbUtil.QueryFirst<DateTime>(null, "select getdate()", null);
                syncPoint.CreateTime = createTime;
                syncPoint.SyncId = syncInfo.SyncId;
                syncPoint.VersionType = svc.PluginVersionFlag;
                syncPoint.Details = new Dictionary<SyncObjectType, OfflineSyncPointDetail>();

                // Each upload object type is processed in turn. An exception from any of them
                // aborts the whole generation and returns null.
                foreach (var tableMeta in SyncObjectTypeLoader.GetUploadObjectTypes())
                {
                    try
                    {
                        OfflineSyncPointDetail detail = null;
                        if (osp != null)
                        {
                            // If the previous point has no entry for this type, detail stays null
                            // and the table method starts without watermarks.
                            osp.Details.TryGetValue(tableMeta.ObjectType, out detail);
                        }
                        // Calls _GetUploadTableData closed over this table's entity and key types,
                        // since they are known only at run time.
                        object obj = method.MakeGenericMethod(tableMeta.EntityType, tableMeta.KeyType).FastInvoke(this, new object[] { tableMeta, detail });
                        _TableDataResult resultData = null;
                        if (obj != null)
                        {
                            resultData = obj as _TableDataResult;
                        }
                        if (resultData == null)
                        {
                            throw new Exception();
                        }

                        OfflineSyncPointDetail osp2;
                        // A null stream means no changed rows. The table is then left out of the
                        // upload but still gets a detail record below.
                        if (resultData.Stream != null)
                        {
                            MemoryStream ms = resultData.Stream;
                            ms.Position = 0;
                            string dataFileName = GetUploadDataFileName(syncDataDir, tableMeta.ObjectType);
                            // Computing the MD5 reads the stream to its end, so the position is
                            // reset to 0 afterwards before the bytes are written to the table
                            // file.
                            tables.Add(tableMeta.ObjectType, new TableSyncInfo()
                            {
                                ObjectType = tableMeta.ObjectType,
                                Size = (int)ms.Length,
                                Md5 = HashUtility.GetMd5(ms),
                                RowsUpdated = resultData.RowsDeleted,
                                RowsChanged = resultData.RowsChanged
                            });
                            ms.Position = 0;

                            System.IO.File.WriteAllBytes(dataFileName, ms.ToArray());
                            ms.Dispose();
                        }
                        // A detail is recorded for every table, including ones with no data, so
                        // their watermarks carry forward to the next generation.
                        osp2 = new OfflineSyncPointDetail()
                        {
                            SyncId = syncPoint.SyncId,
                            ObjectType = tableMeta.ObjectType
                        };
                        var extra = resultData.Extra;
                        osp2.MaxUpdateTime = extra.MaxUpdateTime;
                        osp2.MaxUpdateKeys = extra.MaxUpdateKeys;
                        osp2.MaxDeleteTime = extra.MaxDeleteTime;
                        osp2.MaxDeleteKeys = extra.MaxDeleteKeys;

                        syncPoint.Details.Add(tableMeta.ObjectType, osp2);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("DataSyncRunner", "SyncObjectTypeLoader.GetUploadObjectType", JsonConvert.SerializeObject(tableMeta) ?? ""
                            , ex);
                        return null;
                    }
                }

                // The sync point and its .desc file are saved only if at least one table produced
                // data. Otherwise the empty directory is removed and null is returned.
                if (tables.Count > 0)
                {
                    syncPoint.Status = OfflineSyncPointStatus.Created;
                    SyncDbAccess.SaveOfflineSyncPoint(syncPoint);

                    WriteUploadSyncInfo(syncInfo);
                    return syncInfo;
                }
                else
                {
                    try
                    {
                        if (Directory.Exists(syncDataDir))
                        {
                            Directory.Delete(syncDataDir, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("DataSyncRunner", "GenerateUploadData", "GenerateSyncData删除目录失败", ex);
                    }
                    return null;
                }

            }
        }

        /// <summary>
        /// Looked up once by name as a public instance method and closed per table in
        /// GenerateUploadData.
        /// </summary>
        private static MethodInfo method = typeof(DataSyncRunner).GetMethod(nameof(_GetUploadTableData));
        /// <summary>
        /// 根据TableMeta信息和中间执行记录进行上传的同步信息生成，供反射使用
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <param name="meta"></param>
        /// <param name="ospd"></param>
        /// <returns></returns>
        public _TableDataResult _GetUploadTableData<TEntity, TKey>(ISyncObjectTypeMeta meta, OfflineSyncPointDetail ospd) where TEntity : ISyncEntity<TKey>
        {
            //读取实体
            var param = new TableSyncTask<TEntity, TKey>()
            {
                UpdateTimeColumn = meta.UpdateTimeColumnName,
                TableCode = meta.TableName,
                DeleteType = meta.ObjectType
            };

            // Watermarks from the previous point narrow the query. Without them, the task keeps
            // its default times and keys.
            if (ospd != null)
            {
                if (ospd.MaxUpdateTime != null)
                {
                    param.UpdateTime = ospd.MaxUpdateTime.Value;
                }
                if (ospd.MaxDeleteTime != null)
                {
                    param.DeleteTime = ospd.MaxDeleteTime.Value;
                }
                
                // Stored key strings are parsed back into TKey values only when present.
                if (!string.IsNullOrEmpty(ospd.MaxUpdateKeys))
                    param.UpdateKeys = KeysUtility.GetKeys<TKey>(ospd.MaxUpdateKeys);

                if (!string.IsNullOrEmpty(ospd.MaxDeleteKeys))
                    param.DeleteKeys = KeysUtility.GetKeys<TKey>(ospd.MaxDeleteKeys);
            }

            // Returns the changed rows together with the new watermarks, which are passed on even
            // when there is no data.
            var (data, extra) = SyncDbAccess.GetChangedData<TEntity, TKey>(param);
            if (data == null)
            {
                // A null stream here tells GenerateUploadData to skip the table file while still
                // saving its watermarks.
                return new _TableDataResult() { Stream = null, Extra = extra, RowsChanged = 0, RowsDeleted = 0 };
            }
            var ms = new MemoryStream();
            // The rows are serialized with protobuf into memory. GenerateUploadData hashes, writes
            // and disposes this stream.
            ProtoBuf.Serializer.Serialize(ms, data);

            //总是设置为非null。
            var syncTaskData = new _TableDataResult()
            {
                Stream = ms,
                RowsChanged = data.Updated == null ? 0 : data.Updated.Count,
                RowsDeleted = data.Deleted == null ? 0 : data.Deleted.Count,
                Extra = extra
            };
            return syncTaskData;
        }
    }
}
