/*
 * Runs one synchronisation pass for a tenant against a backend RPC server and then tears the
 * connection down. Run calls UploadAndDownload, runs the birthday coupon task only when that
 * returns true, and always calls DisposeTcp at the end. UploadAndDownload refreshes local sync
 * data and then connects through Connect, which builds an RpcTcpClient and polls it within a 30
 * second budget. It then checks that every upload and download object type has the same version
 * locally and on the server, and uploads changed local data in batches before writing the upload
 * sync points back. Finally it downloads each type either in 5-day windows or incrementally and
 * writes back all download points. The client field and connectedFlag are shared by Connect,
 * DisposeTcp and Run, and any failed step returns false so the later steps are skipped.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using GalriDex;

using Newtonsoft.Json;

using Ixdenex.Abstracts.ValudAddedPlugins;
using Ixdenex.Middleware.Plugins.Components.Services;

using Ixdenex.Abstracts.Logging;

using Ixdenex.eShopCore.Abstracts.DbBatchTools;

using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.SyncModels;
using Ixdenex.eShopCore.SyncModels;

using Ixdenex.Middleware.Plugins.Components.LocalDbAccess;
using Ixdenex.Middleware.Plugins.Components;

using Ixdenex.Middleware.Plugins.EShopCore.Services;



namespace Ixdenex.Middleware.Plugins.Components
{
    public class DataSyncRunner
    {



        /// <summary>
        /// Selects which upload and download object types SyncObjectTypeLoader returns, and is
        /// passed to GenerateUploadChanged.
        /// </summary>
        VersionFlag VersionFlag;



        /// <summary>
        /// Host for RpcTcpClient; the port is fixed at 5158 in Connect.
        /// </summary>
        string BackEndServer;

        /// <summary>
        /// Used for SyncDataRefresh and for the coupon check, while sync points and server requests
        /// use Token.TenantKey instead.
        /// </summary>
        string TenantKey;

        /// <summary>
        /// Null when no client exists; it is set only in Connect and cleared only in DisposeTcp.
        /// </summary>
        RpcTcpClient client;
        LocalDataSyncService localDataSyncService;
        EShopChannelToken Token;
        /// <summary>
        /// Set to true only after Connect sees IsConnected; Run resets it at the start and reads it
        /// in its finally block to decide whether to log the disconnect.
        /// </summary>
        bool connectedFlag;
        public DataSyncRunner(VersionFlag versionFlag, string tenantKey, string backEndServer, EShopChannelToken token)
        {

            Logger.Information("数据同步服务开始初始化");
            // The token is rebuilt from the caller's token with Type forced to
            // ChannelCategory.Sync, so the caller's token is never changed. Its string form is
            // the client identity passed to RpcTcpClient.
            this.Token = new EShopChannelToken(token.TenantKey) { IsSingleTenant = token.IsSingleTenant, SaasFlag = token.SaasFlag, SystemType = token.SystemType, Type = ChannelCategory.Sync };
            this.VersionFlag = versionFlag;
            this.TenantKey = tenantKey;
            this.BackEndServer = backEndServer;
            // Reads and writes the local sync points and data for both directions.
            this.localDataSyncService = new LocalDataSyncService();
            Logger.Information("数据同步服务初始化成功");
        }



        /// <summary>
        /// Only logs the error level and message; the connect loop does not react to it.
        /// </summary>
        private void Client_Error(object sender, RpcClientErrorEventArgs e)
        {
            Logger.Error("DataSyncRunner", "Client_Error", e.Level.ToString() + "," + e.ErrorMessage);
        }
        /// <summary>
        /// Only logs; client and connectedFlag are left as they are, so runner state is reset only
        /// through DisposeTcp.
        /// </summary>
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

        /// <summary>
        /// Serialises client creation so concurrent callers cannot each build a client.
        /// </summary>
        object connectLocker = new object();


        /// <summary>
        /// Returns true at once whenever a client object already exists, checked once without the
        /// lock and again inside it, so only the first caller enters the retry loop.
        /// </summary>
        private bool Connect()
        {
            if (this.client != null)
                return true;
            lock (connectLocker)
            {

                if (connectedFlag || client != null)
                    return true;
                connectedFlag = false;
                // startTime bounds the whole call to 30 seconds and subStartTime bounds each
                // attempt to 10 seconds. If the server never answers, attempt one ends near 10s
                // and is followed by a 1s sleep, and attempt two ends near 21s. Attempt three is
                // cut off once the total passes 30s, when DisposeTcp runs and Connect returns
                // false.
                var startTime = DateTime.Now;
                while (true)
                {
                    var subStartTime = DateTime.Now;
                    if (this.client == null)
                    {

                        // The token's string form is the client identity, and both size arguments
                        // are ContentSize.Size12M.
                        this.client = new RpcTcpClient(Token.ToString(), BackEndServer, 5158, ContentSize.Size12M, ContentSize.Size12M);
                       
                        //start register your client serivce interface
                        this.client.RegisterRemote<IEShopSyncServerService>();
                        //start attach your client serivce interfact protocol to remote
                        switch (Token.SystemType)
                        {
                            case Abstracts.ValudAddedPlugins.SystemType.ZZAssistant:
                                this.client.AttachService<IEShopSyncClientService>(new GallaTraSyncClientService());
                                break;
                            case Abstracts.ValudAddedPlugins.SystemType.ZZErpAssistant:
                                this.client.AttachService<IEShopSyncClientService>(new GallaTraSyncClientService());
                                break;
                            case Abstracts.ValudAddedPlugins.SystemType.ZZPosAssistant:
                                this.client.AttachService<IEShopSyncClientService>(new GallaTraSyncClientService());
                                break;
                            case Abstracts.ValudAddedPlugins.SystemType.ZZPosErpAssistant:
                                this.client.AttachService<IEShopSyncClientService>(new GallaTraSyncClientService());
                                break;
                            case Abstracts.ValudAddedPlugins.SystemType.ErpPro:
                                this.client.AttachService<IEShopSyncClientService>(new GallaTraSyncClientService());
                                break;
                            case Abstracts.ValudAddedPlugins.SystemType.ZZErpProAssistant:
                                this.client.AttachService<IEShopSyncClientService>(new GallaTraSyncClientService());
                                break;
                            case Abstracts.ValudAddedPlugins.SystemType.ShiWuSheHuiXiao:
                                this.client.AttachService<IEShopSyncClientService>(new GallaTraSyncClientService());
                                break;
                            default:
                                throw new NotSupportedException();
                        }
                        //end register your client serivce interface
                        //start register a few of event handlers
                        this.client.Connected += Client_Connected;
                        this.client.Disconnected += Client_Disconnected;
                        this.client.Error += Client_Error;
                    }
                    // Not awaited; the loop below polls IsConnected every 100 ms instead.
                    this.client.StartServiceAsync();
                    var retry = false;
                    while (!this.client.IsConnected)
                    {
                        if (DateTime.Now.Subtract(startTime).TotalSeconds > 30)
                        {
                            DisposeTcp();
                            return false;
                        }
                        if(DateTime.Now.Subtract(subStartTime).TotalSeconds>10)
                        {
                            DisposeTcp();
                            Thread.Sleep(1000);
                            retry = true;
                            break;
                        }
                        Thread.Sleep(100);
                    }
                    // DisposeTcp has set client to null, so the next pass of the outer loop builds
                    // a new client.
                    if (retry)
                        continue;
                    break;
                }
                this.connectedFlag = true;
                Logger.Information("连接到服务器");
                return true;
            }

        }
        /// <summary>
        /// Does nothing when client is null. Otherwise it blocks about 700 ms across two
        /// StopService calls, detaches the handlers and disposes the client. Nulling the field lets
        /// a later Connect build a fresh client.
        /// </summary>
        private void DisposeTcp()
        {
            if (this.client != null)
            {
                this.client.StopService();
                Thread.Sleep(300);
                this.client.StopService();
                Thread.Sleep(400);
                this.client.Connected -= Client_Connected;
                this.client.Disconnected -= Client_Disconnected;
                this.client.Error -= Client_Error;
                this.client.Dispose();
                this.client = null;
            }

        }
        /// <summary>
        /// Exceptions from the pass are logged rather than rethrown. Coupons are sent only after a
        /// fully successful sync.
        /// </summary>
        public async Task Run()
        {
            this.connectedFlag = false;
            try
            {
                if (await UploadAndDownload())
                {
                    await BirthdaySendCouponTask();

                }
            }
            catch (Exception ex)
            {
                Logger.Error("DataSyncRunner", "Run", "未处理意外", ex);
            }
            finally
            {
                //除去异常 要不然连接来不及断开
                System.Threading.Thread.Sleep(5000);
                // DisposeTcp runs whether or not a connection was made, which also removes a
                // client left behind by a failed Connect.
                if(connectedFlag)
                    Logger.Information("断开同步器Socket连接");
                DisposeTcp();
            }
        }

        /// <summary>
        /// 生日优惠券发放任务
        /// </summary>
        /// <returns></returns>
        async Task BirthdaySendCouponTask()
        {
            // Coupons are sent only when both keys are equal or the token's key starts with "D".
            // For example, TenantKey "A1" with token "A1" sends, token "D7" sends, and token "B2"
            // skips.
            if (TenantKey == Token.TenantKey || Token.TenantKey.StartsWith("D"))
                await Services.SendCouponService.BirthdaySendCoupon(TenantKey, Token.TenantKey, "");

        }
        /// <summary>
        /// Each failed step logs and returns false, and any exception is caught and also yields
        /// false, so Run then skips the coupon task.
        /// </summary>
        private async Task<bool> UploadAndDownload()
        {
            try
            {
                // The local refresh must succeed before any connection is opened.
                if (!await VerifyLocalDbAccess.SyncDataRefresh(TenantKey, Token.TenantKey))
                {

                    Logger.Information("刷新线下同步数据失败");
                    return false;
                }
                if (!this.Connect())
                {
                    Logger.Information("无法连接到服务器");
                    return false;
                }
                IEShopSyncServerService server = this.client?.GetRemoteProxy<IEShopSyncServerService>();
                var uploadMetas = SyncObjectTypeLoader.GetUploadObjectTypesByVersion(this.VersionFlag);


                var downloadMetas = SyncObjectTypeLoader.GetDownloadObjectTypesByVersion(VersionFlag);
                // Every upload type needs a non-empty local version, an entry in the server's
                // dictionary and exact string equality with it. For example, local "3" against
                // remote "4" stops the sync with the upgrade message, as would any other mismatch.
                var versiondic = await server?.GetSyncEntityVersion(uploadMetas.Select(t => t.ObjectType).ToArray());
                if (versiondic == null)
                {
                    Logger.Error("DataSyncRunner", "UploadAndDownload", $"未获取到插件服务器上的版本，暂停同步数据");
                    return false;
                }
                foreach (var item in uploadMetas)
                {
                    var versionlocal = SyncEntityVersionAccessor.GetUploadVersion(item.ObjectType);
                    if (string.IsNullOrEmpty(versionlocal))
                    {
                        Logger.Error("DataSyncRunner", "UploadAndDownload", $"类型ObjectType：{item.ObjectType},未获取插件本地版本，暂停同步数据");
                        return false;
                    }
                    if (!versiondic.TryGetValue(item.ObjectType, out string versionRemote))
                    {
                        Logger.Error("DataSyncRunner", "UploadAndDownload", $"类型ObjectType：{item.ObjectType},获取远程插件版本失败，暂停同步数据");
                        return false;
                    }
                    if (versionlocal != versionRemote)
                    {
                        Logger.Error("DataSyncRunner", "UploadAndDownload", $"类型ObjectType：{item.ObjectType},插件版本过低，请升级中间件");
                        return false;
                    }
                }
                // The same three checks are applied to download types, but only when a download
                // list exists.
                if (downloadMetas != null)
                {
                    var downloadVersiondic = await server?.GetRemoteDownloadEntityVersion(downloadMetas.Select(t => t.ObjectType).ToArray());
                    foreach (var item in downloadMetas)
                    {

                        var versionlocal = SyncEntityVersionAccessor.GetDownloadVersion(item.ObjectType);
                        if (string.IsNullOrEmpty(versionlocal))
                        {
                            Logger.Error("DataSyncRunner", "UploadAndDownload", $"类型ObjectType：{item.ObjectType},未获取插件本地版本，暂停同步数据");
                            return false;
                        }
                        if (!downloadVersiondic.TryGetValue(item.ObjectType, out string versionRemote))
                        {
                            Logger.Error("DataSyncRunner", "UploadAndDownload", $"类型ObjectType：{item.ObjectType},获取远程插件版本失败，暂停同步数据");
                            return false;
                        }
                        if (versionlocal != versionRemote)
                        {
                            Logger.Error("DataSyncRunner", "UploadAndDownload", $"类型ObjectType：{item.ObjectType},插件版本过低，请升级中间件");
                            return false;
                        }
                    }
                }

                #region 数据上传
                Logger.Information("开始数据上传");

                // GenerateUploadChanged returns a pair: Item1 carries SyncFlag and the change
                // details, and Item2 holds the sync points to write back.
                var localPoints = await localDataSyncService.GetSyncPointExtra(Token.TenantKey, uploadMetas.Select(t => t.ObjectType), SyncDirection.Upload);
                var localChagned = await localDataSyncService.GenerateUploadChanged(VersionFlag, Token.TenantKey, localPoints);
                if (localChagned.Item1.SyncFlag && localChagned.Item1.Details != null)
                {
                    foreach (var item in localChagned.Item1.Details)
                    {
                        // Details with neither an update nor a delete have nothing to send.
                        if (!item.UpdateFlag && !item.DeleteFlag)
                            continue;
                        // Each detail is split into batches with the argument 1000, and the
                        // batches are sent in order. The first false reply aborts before the
                        // points in Item2 are written, so the stored upload points are not
                        // advanced.
                        var items = localDataSyncService.GetSyncLocalDataDetailCompletedData(item, 1000);
                        foreach (var subitem in items)
                        {
                            if (!await server?.SyncLocalDataDetailCompleted(subitem))
                            {
                                Logger.Error("DataSyncRunner", "UploadAndDownload", "本地数据上传服务器端中途发生异常，停止上传");
                                return false;
                            }
                            await System.Threading.Tasks.Task.Delay(10);
                        }

                    }
                }
                // Upload points are written back only after every batch succeeded and only when
                // there are any to write.
                if (localChagned.Item2.Count > 0)
                {
                    if (!await localDataSyncService.UpdateSyncPointExtra(localChagned.Item2))
                    {
                        Logger.Error("DataSyncRunner", "UploadAndDownload", "回写本地数据上传节点异常");
                        return false;
                    }
                }
                Logger.Information("数据上传完成");
                #endregion
                if (downloadMetas != null)
                {
                    #region 数据下载
                    Logger.Information("开始数据下载");
                    // Points are loaded once and new ones are appended to this list. All of them
                    // are written back together at the end, so a failure on any type leaves every
                    // download point unwritten, including those of types already downloaded.
                    var localDownloadPoints = await localDataSyncService.GetSyncPointExtra(Token.TenantKey, downloadMetas.Select(t => t.ObjectType), SyncDirection.Download);
                    foreach (var meta in downloadMetas)
                    {
                        var localPoint = localDownloadPoints.Where(t => t.ObjectType == meta.ObjectType).FirstOrDefault();
                        var remoteFirst = true;
                        // A type with no local point gets its first download; the server's data
                        // point decides between a bulk load and the incremental path.
                        if (localPoint == null)
                        {
                            localPoint = new SyncPointExtra()
                            {

                                TenantId = Token.TenantKey,
                                ObjectType = meta.ObjectType,
                                SyncDirection = SyncDirection.Download
                            };
                            var remoteDownloadPoint = await server?.GetDownloadDataPoint(new DownloadDataPointRequest { TenantId = Token.TenantKey, ObjectType = meta.ObjectType });

                            if (remoteDownloadPoint.MultipleFlag && remoteDownloadPoint.MinDate.HasValue && remoteDownloadPoint.MaxDate.HasValue)
                            {
                                remoteFirst = false;

                                Logger.Information($"开始批量下载{meta.TableName} 表数据，共{remoteDownloadPoint.Count}条");
                                var firstLoop = true;
                                DateTime startTime = remoteDownloadPoint.MinDate.Value;
                                // Walks the range in 5-day windows, each starting where the
                                // previous one ended. With MinDate at day 0 and MaxDate at day 12,
                                // the windows are 0–5, 5–10 and 10–12; the last is clamped and
                                // clears firstLoop, and startTime reaches MaxDate so the loop
                                // ends. If MinDate equals MaxDate, firstLoop forces a single
                                // request from MinDate to MaxDate.
                                while (firstLoop == true || startTime < remoteDownloadPoint.MaxDate)
                                {

                                    DateTime endDateTime = startTime.AddDays(5);
                                    if (endDateTime >= remoteDownloadPoint.MaxDate.Value)
                                    {
                                        endDateTime = remoteDownloadPoint.MaxDate.Value;
                                        localPoint.LastUpdateTime = endDateTime;
                                        firstLoop = false;
                                    }

                                    Logger.Information($"开始下载{meta.TableName} 表 {startTime}-{endDateTime}数据");

                                    var respones = await server?.GetDownloadData(new DownloadRequest
                                    {
                                        TenantId = Token.TenantKey,

                                        ObjectType = meta.ObjectType,
                                        LastDownloadDate = startTime,
                                        MaxDownLoadDate = endDateTime
                                    });
                                    if (respones == null)
                                    {
                                        Logger.Information("批量下载" + meta.TableName + " 表数据异常，停止下载");
                                        return false;
                                    }
                                    else
                                    {
                                        // A false from the local apply stops the whole sync
                                        // without writing the download points back.
                                        if (!await localDataSyncService.SyncDownloadData(meta, respones))
                                        {

                                            return false;

                                        }
                                    }
                                    startTime = endDateTime;
                                    await System.Threading.Tasks.Task.Delay(10);

                                }
                                // remoteFirst stays false, so this type gets no incremental
                                // request in this run.
                                localPoint.LastUpdateTime = remoteDownloadPoint.MaxDate;
                                Logger.Information("批量下载" + meta.TableName + " 表数据完成");
                            }
                            else
                            {
                                // The incremental request below starts from the server's MinDate,
                                // or from one day before now when the server gave none.
                                localPoint.LastUpdateTime = remoteDownloadPoint.MinDate;
                                if(localPoint.LastUpdateTime==null)
                                {
                                    localPoint.LastUpdateTime=DateTime.Now.AddDays(-1);//初始状态 减一天
                                }
                                remoteFirst = true;
                            }
                            // Appended so the new point is included in the final write-back.
                            localDownloadPoints.Add(localPoint);

                        }
                        // Used for existing points and for new points that were not bulk loaded;
                        // only a start date is sent, with no upper bound.
                        if (remoteFirst)
                        {
                            Logger.Information($"开始下载{meta.TableName} 表 {localPoint.LastUpdateTime}之后更新的数据");
                            var respones = await server?.GetDownloadData(new DownloadRequest
                            {
                                TenantId = Token.TenantKey,

                                ObjectType = meta.ObjectType,
                                LastDownloadDate = localPoint.LastUpdateTime
                            });
                            if (respones == null)
                            {
                                Logger.Information("下载" + meta.TableName + " 表数据异常，停止下载");
                                return false;
                            }
                            else
                            {
                                if (!await localDataSyncService.SyncDownloadData(meta, respones))
                                {

                                    return false;

                                }
                                // The point advances to the server-supplied Time only after the
                                // data was applied locally.
                                localPoint.LastUpdateTime = respones.Time;
                                
                            }
                            Logger.Information("下载" + meta.TableName + " 表数据完成");
                        }
                        // Pauses 10 ms between object types.
                        await System.Threading.Tasks.Task.Delay(10);

                    }
                    Logger.Information("数据下载完成。");

                    // Persists every download point, both existing and new, in one call.
                    if (!await localDataSyncService.UpdateSyncPointExtra(localDownloadPoints))
                    {
                        Logger.Error("DataSyncRunner", "UploadAndDownload", "回写本地数据下载节点异常");
                        return false;
                    }
                    #endregion
                }
                Logger.Information("数据同步完成。");
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error("DataSyncRunner", "UploadAndDownload", "数据同步异常", ex);
                return false;
            }
        }
    }
}
