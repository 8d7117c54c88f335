/*
 * Runs a local gateway to a cloud payment service. A background loop fetches the store's pay
 * arguments, downloads and versions the list of pay servers, speed-tests those servers and keeps
 * them ranked. The public pay, face-pay, query and refund methods build JSON requests and send
 * them through CloudPayHttpUtility, using that cache, config and ranking. Server data, config and
 * a snapshot of the arguments are written to files, so a restart can reuse them. Run must be
 * called to start the loop; until the first speed test finishes, transfers wait up to about three
 * seconds and the publisher returns an empty string. Trade numbers swap between two tags on the
 * way out and back, and a nested service caches merchant ids in a system option.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Ixdenex.MiddleWare.Business.CloudPay;
using Ixdenex.MiddleWare.Business;
using Newtonsoft.Json;
using System.ServiceModel;
using Ixdenex.Global;
using Tiger.NewHandler.Handler;
using Ixdenex.MiddleWare.Business.LogService;
using Ixdenex.MiddleWare.Business.PcPos;

namespace Ixdenex.MiddleWare.Service.CloudPay
{
    /// <summary>
    /// WCF keeps one object for every call and callback, and calls may run on it concurrently
    /// without a synchronization context. The public methods therefore read fields that the loop
    /// thread is writing.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true, UseSynchronizationContext = false)]
    [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class CloudPayService : ICloudPayTracer, ICloudPayPublisher
    {
        /// <summary>
        /// Shared by every instance: the one-count warm-up in RunSpeedTest runs before each
        /// server's test until one warm-up succeeds in this process, and never again after that.
        /// </summary>
        private static bool firstTimeSpeedTest = true;
        /// <summary>
        /// Created on first use by Instance; the nested merchant-id service reaches the service
        /// through it.
        /// </summary>
        private static CloudPayService instance=null;
        /// <summary>
        /// Server lists keyed by mode, "product" or "emulation", filled by the static constructor;
        /// the test map serves test environments.
        /// </summary>
        private static Dictionary<string,string[]> serverMap=null;
        private static Dictionary<string,string[]> testServerMap;
        /// <summary>
        /// The resolved lists; they stay empty until the setting or the Instance getter fills them
        /// from the maps.
        /// </summary>
        private static string[] PayServerDomains;
        private static string[] TestPayServerDomains;
        /// <summary>
        /// The domains DownloadServerData falls back to. They switch between the test and
        /// production lists after each successful args fetch.
        /// </summary>
        private string[] FetchConfigServerDomains;
        /// <summary>
        /// Current server data. It is null until local or downloaded data is accepted, and it is
        /// replaced only through BuildNewSpeedListResult.
        /// </summary>
        private ServerDataCache cache;
        /// <summary>
        /// Persisted current-server choice and last sync time; the constructor loads it, and it is
        /// non-null from then on.
        /// </summary>
        private CloudPayConfig config;
        private CloudPayTransformUtility utility;
        private ExtraCloudPayArgs cloudPayArgs;
        /// <summary>
        /// A struct held in a field, so the loop updates it in place; copying it into a local would
        /// drop those updates.
        /// </summary>
        private CloudPayRuntimeState runtimeState;
        /// <summary>
        /// While false, the identity and args getters may answer from the temp cache file's
        /// contents.
        /// </summary>
        bool dbInitialized = false;
        /// <summary>
        /// Set after the first speed test. It gates GetCloudpayData and ends the wait in
        /// CloudPayTransfer.
        /// </summary>
        bool initialized = false;
        private string tenantId;
        private string branch_serialno;
        private CloudPayArgsTempCache tempArgsCache;
        private WxMerchantIdService wxMerchantIdService;
        /// <summary>
        /// Guards the swap of the ranking list and the cache in BuildNewSpeedListResult.
        /// </summary>
        private object speedLocker;
        private SpeedTestResultCompare speedCompare;
        private List<SpeedTestResult> speedResultList;
        private CloudPayResultCompletionService resultCompletionSvc;
        /// <summary>
        /// The loop checks this flag once per pass; Run clears it and Stop sets it.
        /// </summary>
        private bool stopService;

        public static CloudPayService Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The first call picks the mode, resolves both domain lists and builds the
                // service; later calls return the same object.
                if (instance == null)
                {
                    var model = GlobalHelper._Global._MiddleWareArgs;
                    // A Tunnel product selects the "emulation" lists; every other product type
                    // selects "product".
                    string mode = model.Product.ProductType == Tiger.Utility.Product.ProductType.Tunnel ? "emulation" : "product";
                    // When the setting has already filled both lists in the static constructor,
                    // the maps are skipped. Otherwise both lists come from the chosen mode.
                    if (PayServerDomains.Length == 0 || TestPayServerDomains.Length == 0)
                    {
                        PayServerDomains = serverMap[mode];
                        TestPayServerDomains = testServerMap[mode];
                    }
                    // HTTPS protocols are set before the service exists, so every request it makes
                    // uses them.
                    HttpHelper.ConfigHttpsProtocols();
                    instance = new CloudPayService();
                }
                return instance;

            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteTrace(string title, string msg)
        {
            // Traces are written only in a test environment or when tracing is switched on; in
            // every other case the call does nothing.
            if (!cloudPayArgs.IsTestEnvironment && !cloudPayArgs.TraceEnable)
            {
                return;
            }
            Logger.WriteCloudPayTraceLog(title, msg);
        }

        static CloudPayService()
        {
            // The production list holds four endpoints and emulation holds one. The test product
            // list holds the same four in reverse order, so a test environment tries them
            // last-first.
            serverMap = new Dictionary<string, string[]>();
            serverMap.Add("product", new[] { "https://api.cloudpay.example", "http://203.0.113.10:38080", "http://203.0.113.11:38080", "http://203.0.113.12:38080" });
            serverMap.Add("emulation", new[] { "https://gapi.cloudpay.example:38443" });

            testServerMap = new Dictionary<string, string[]>();
            testServerMap.Add("product", new[] { "http://203.0.113.12:38080", "http://203.0.113.11:38080", "http://203.0.113.10:38080", "https://api.cloudpay.example" });
            testServerMap.Add("emulation", new[] { "http://203.0.113.10:38080" });

            // Empty arrays mark the lists as unresolved for the Instance getter.
            PayServerDomains = new string[0];
            TestPayServerDomains = new string[0];
            // The pay cloud's addresses, where a setting gives them (CloudPayServers, comma-separated).
            string servers = System.Configuration.ConfigurationManager.AppSettings["CloudPayServers"];
            if (!string.IsNullOrEmpty(servers))
                PayServerDomains = TestPayServerDomains = servers.Split(',');
        }
        #region init
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CloudPayService()
        {
            // Starts with the production list; the loop swaps in the test list once the args
            // report a test environment.
            FetchConfigServerDomains = PayServerDomains;
            this.cloudPayArgs = new ExtraCloudPayArgs();
            wxMerchantIdService = new WxMerchantIdService();
            speedLocker = new object();
            speedCompare = new SpeedTestResultCompare();
            speedResultList = new List<SpeedTestResult>();
            // The transfer utility's HTTP calls, server-list refresh, config save and logs are
            // this service's own; nothing else hands them over.
            CloudPayHttpUtility.Initialize(
                new CloudPayNormalHttpPost((url, body, contentType) => HttpHelper.PostWebRequest(url, body, contentType, Encoding.UTF8, url.StartsWith("https"))),
                new CloudPayNormalHttpGet(url => HttpHelper.GetHttp(url, url.StartsWith("https"))),
                json => ProcessServerDataJson(json, true), new Action(SaveConfig),
                new CloudPayLoggerWriter(Logger.WriteCloudPayLog), new CloudPayLoggerWriter(WriteTrace));
            // The transform utility on the store database and the saved server config, which the
            // service loop reads; nothing else sets them.
            var args = GlobalHelper._Global._MiddleWareArgs;
            // The result of GetConnectionString is cast to string, so a value of any other type
            // throws here and the service is not built.
            utility = new CloudPayTransformUtility(args.ProductType, args.Port, (string)GlobalHelper._Global.GetConnectionString());
            // Config must exist before Run, because the loop and DownloadServerData read it
            // without null checks; LoadConfig guarantees a value.
            LoadConfig();
        }
        #endregion
        public bool Initialized { [MethodImpl(MethodImplOptions.NoInlining)]get { return this.initialized; } }
        public CloudPayArgs CloudPayArgs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Before the database state is marked ready, args restored from the temp cache
                // file take precedence over the live ones.
                if (!dbInitialized && tempArgsCache != null)
                {
                    return tempArgsCache.Args;
                }
                return this.cloudPayArgs;
            }
        }
        public string BranchSerialNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The live value wins when it is set or once the database is ready. Otherwise the
                // temp cache's value is used, or the empty field if no cache was loaded.
                if (!string.IsNullOrEmpty(branch_serialno) || dbInitialized)
                {
                    return branch_serialno;
                }
                if (tempArgsCache != null)
                {
                    return tempArgsCache.BranchSerialno;
                }
                return branch_serialno;
            }
        }
        public string TenantId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Same fallback order as BranchSerialNo: live value, then temp cache, then the
                // empty field.
                if (!string.IsNullOrEmpty(tenantId) || dbInitialized)
                {
                    return tenantId;
                }
                if (tempArgsCache != null)
                {
                    return tempArgsCache.TenantId;
                }
                return tenantId;
            }
        }
        public bool EnableCloudPay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Pay counts as on only after it has been enabled for more than eight minutes. For
                // example, opened 8.5 minutes ago gives true, and exactly 8 minutes gives false.
                if (!CloudPayArgs.Enabled)
                {
                    return false;
                }
                var now = DateTime.Now;
                var timeSpan = now.Subtract(CloudPayArgs.OpenTime);
                if (timeSpan.TotalMinutes > 8)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Restores the snapshot written by SaveTempArgsCache. A missing or unreadable file leaves
        /// tempArgsCache null, so the getters use the live fields.
        /// </summary>
        private void LoadTempArgsCache()
        {
            if (!File.Exists(CloudPayTransformUtility.TempArgsCacheFileName))
            {
                return;
            }
            try
            {
                var json = File.ReadAllText(CloudPayTransformUtility.TempArgsCacheFileName);
                tempArgsCache = JsonConvert.DeserializeObject<CloudPayArgsTempCache>(json);
            }
            catch 
            {
            }
        }

        /// <summary>
        /// With delete true, removes the snapshot file if it exists. Otherwise writes the tenant,
        /// the branch serial, the live args and the config as JSON. Write and delete errors are
        /// swallowed, so the file can lag the live state.
        /// </summary>
        private void SaveTempArgsCache(bool delete)
        {
            if (delete)
            {
                if (!File.Exists(CloudPayTransformUtility.TempArgsCacheFileName))
                {
                    return;
                }
                try
                {
                    File.Delete(CloudPayTransformUtility.TempArgsCacheFileName);
                }
                catch 
                {
                }
                return;
            }
            CloudPayArgsTempCache cache = new CloudPayArgsTempCache();
            cache.TenantId = tenantId;
            cache.BranchSerialno = this.branch_serialno;
            cache.Args = cloudPayArgs;
            cache.Config = config;
            CloudPayArgsTempCache cacheData = cache;
            try
            {
                var json = JsonConvert.SerializeObject(cacheData);
                File.WriteAllText(CloudPayTransformUtility.TempArgsCacheFileName, json);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replays the saved server data through ProcessServerDataJson without rewriting the file.
        /// Returns true only when a cache results; a missing file gives false.
        /// </summary>
        private bool LoadDataFromLocal()
        {
            string json;
            if (!File.Exists(CloudPayTransformUtility.DataFileName))
            {
                return false;
            }
            json = File.ReadAllText(CloudPayTransformUtility.DataFileName);
            if (!this.ProcessServerDataJson(json, false))
            {
                return false;
            }
            return this.cache != null;
        }

        /// <summary>
        /// A missing or unparsable config file yields defaults: no current or distributed server
        /// (-1) and a sync time one day back. That old sync time makes the loop download server
        /// data on its first enabled pass.
        /// </summary>
        private void LoadConfig()
        {
            string json;
            if (File.Exists(CloudPayTransformUtility.ConfigFileName))
            {
                json = File.ReadAllText(CloudPayTransformUtility.ConfigFileName, Encoding.UTF8);
                try
                {
                    this.config = JsonConvert.DeserializeObject<CloudPayConfig>(json);
                }
                catch 
                { 
                }
            }
            if (this.config != null)
            {
                return;
            }
            this.config = new CloudPayConfig { CurrentServerId = -1, DistributedServerId = -1, LocalDataSyncTime = DateTime.Now.AddDays(-1) };
        }


        /// <summary>
        /// Runs here and also through the delegate registered with CloudPayHttpUtility in the
        /// constructor. Write errors are swallowed.
        /// </summary>
        private void SaveConfig()
        {
            var jsonObj = JsonConvert.SerializeObject(this.config);
            try
            {
                File.WriteAllText(CloudPayTransformUtility.ConfigFileName, jsonObj, Encoding.UTF8);
            }
            catch 
            {
            }
        }
        #region service method
        /// <summary>
        /// Started by MiddleWareController.RunMiddleWareOperation: publishes the pay events on the
        /// pipe named after the pay console's guid (the pay console listens there) and runs the
        /// service loop until Stop. A publisher the platform cannot host is logged, and the loop runs.
        /// </summary>
        public void Run(string guid)
        {
            // Cleared first, so a service that was stopped can run again.
            stopService = false;
            try
            {
                CloudPayPublisherService.Instance.StartService(this, guid);
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("CloudPayPublisher", ex.ToString());
            }
            // A background thread, so it does not keep the process alive; the loop ends only when
            // it sees stopService.
            new Thread(RunService) { IsBackground = true }.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Stop()
        {
            // The loop sees the flag at its next pass, within about one second plus the work of
            // the current pass.
            stopService = true;
            CloudPayPublisherService.Instance.StopService();
        }


#endregion
        #region 网络访问
        /// <summary>
        /// Waits for the first speed test, polling every 10 ms for at most about 3 seconds. After
        /// that it sends anyway, using whatever cache, config and ranking exist at that moment.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object CloudPayTransfer(string url, string body, string trade_no, string httpMethod = "Post", bool wrappJson = false)
        {
            DateTime begin, end;
            begin = DateTime.Now;
            while (!Initialized)
            {
                Thread.Sleep(10);
                end = DateTime.Now;
                var timeSpan = end.Subtract(begin);
                if (timeSpan.TotalSeconds > 3)
                {
                    break;
                }
            }
            // The arguments hold references to the current cache, config, args and ranking list. A
            // later list swap by the loop does not change the list this call already holds.
            var args = new CloudPayServerTransferArgs();
            args.ServerCache = cache;
            args.Config = config;
            args.CloudPayArgs = CloudPayArgs;
            args.SpeedTestResults = speedResultList;
            return CloudPayHttpUtility.CloudPayTransfer(args, url, body, trade_no, httpMethod, wrappJson);
        }

        /// <summary>
        /// Accepts a pay-server response. A parse error or an unsuccessful flag gives false, and a
        /// null result counts as success with the cache kept. Otherwise the new data replaces the
        /// cache only when no cache exists or its server or plan version is higher. Success stamps
        /// the config's sync time, which defers the next download by ten minutes.
        /// </summary>
        private bool ProcessServerDataJson(string json, bool saveJson)
        {
            ActionResp<PayServerData> resp;
            bool succed = false;
            try
            {
                resp = JsonConvert.DeserializeObject<ActionResp<PayServerData>>(json);
            }
            catch
            { 
                return false;
            }
            if (!resp.succed)
            {
                return succed;
            }

            if (resp.result == null)
            {
                succed = true;
            }
            else
            {
                var serverCache = CloudPayServiceUtility.BuildCache(resp.result, cache, this.cloudPayArgs.AreaId);
                // Example: with a cache at server version 5 and plan version 3, data at 5/4 is
                // adopted. Data at 5/3 or 4/3 is ignored, but still counts as success if the kept
                // cache has servers.
                if (cache == null || serverCache.ServerVer > cache.ServerVer || serverCache.PlanVer > cache.PlanVer)
                {
                    // Swaps in the new cache and its ranking under the lock, and flags maintenance
                    // for the next loop pass.
                    this.BuildNewSpeedListResult(serverCache);
                    runtimeState.NeedMaintance = true;
                    // Only downloaded data is written to disk; replays from disk pass saveJson as
                    // false.
                    if (saveJson)
                    {
                        try
                        {
                            if (!Directory.Exists(CloudPayTransformUtility.DataDirectory))
                            {
                                Directory.CreateDirectory(CloudPayTransformUtility.DataDirectory);
                            }

                            File.WriteAllText(CloudPayTransformUtility.DataFileName, json);
                        }
                        catch 
                        { 
                        }
                        WriteTrace("ProcessServer_Data", "DataFileName");
                    }
                }
                // Whether the data was adopted or the old cache kept, success needs at least one
                // server in the current cache.
                succed = cache.ServerCount > 0;
            }
            if (!succed)
            {
                return succed;
            }

            config.LocalDataSyncTime = DateTime.Now;
            return succed;
        }
        /// <summary>
        /// Asks the current server for changes first, then each fetch domain in order. The first
        /// response that ProcessServerDataJson accepts ends the search with true. Any exception
        /// simply moves on to the next source, and false means none answered usefully.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool DownloadServerData()
        {
            string url = null;
            string body;
            string json;
            string[] domains = null;
            // Skipped while CurrentServerId is -1 or 0, which is the state before a speed test has
            // chosen a server.
            if (this.cache != null && this.config != null && config.CurrentServerId > 0)
            {
                // The local versions go in the form body; a cache at server version 5 and plan
                // version 3 sends locversion=5&servversion=3.
                body = string.Format("locversion={0}&servversion={1}", cache.ServerVer, cache.PlanVer);
                try
                {
                    // Trailing slashes are trimmed so the path joins with a single slash.
                    url = cache.TryGetServer(config.CurrentServerId).domain_address.TrimEnd(new[] { '/' }) + "/api/PayService/ServerMaintance";
                    json = HttpHelper.PostWebRequest(url, body, Encoding.UTF8, false, "application/x-www-form-urlencoded");
                    if (ProcessServerDataJson(json, true))
                    {
                        return true;
                    }
                }
                catch 
                {
                }
            }
            domains = FetchConfigServerDomains;
            int index = 0;
            while (index < domains.Length)
            {
                string domain = domains[index];
                if (this.cache != null)
                {
                    // Without a cache the body is empty, so no versions are sent.
                    body = string.Format("locversion={0}&servversion={1}", cache.ServerVer, cache.PlanVer);
                }
                else
                {
                    body = "";
                }
                try
                {
                    json = HttpHelper.PostWebRequest(domain + "/api/PayService/GetNewestPayServers", body, Encoding.UTF8, false, "application/x-www-form-urlencoded");
                    if (ProcessServerDataJson(json, true))
                    {
                        return true;
                    }
                }
                catch 
                {
                }
                index++;
            }
            return false;
        }
        #endregion
        #region service method
        /// <summary>
        /// True when some cached servers have no speed result, for example 4 servers with 3
        /// results; false when there is no cache.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckNeedSpeedTest()
        {
            if (cache != null && this.cache.ServerCount > this.speedResultList.Count)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// When the check itself fails, payment is assumed present. This stops EnsureFeatures from
        /// halting middleware pay because of an error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasMiddlewarePayment()
        {
            Ixdenex.MiddleWare.Business.CloudPay.CloudPayActionResult<bool> checkResult = this.utility.CheckHasMiddlewarePayment();
            if (!checkResult.Succed)
            {
                return true;
            }
            return checkResult.Result;
        }
        /// <summary>
        /// The service loop runs one pass per second. Args are fetched again every 30 minutes once
        /// a fetch has succeeded, and every 12 seconds (0.2 minutes) before that. With pay disabled
        /// it follows a pending enabling transaction; with pay enabled it keeps server data,
        /// maintenance and the speed ranking fresh. Features, extra protection and result
        /// completion run in both cases once args have been fetched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RunService()
        {
            DateTime now, lastArgsTime, lastQueryTime, lastFeaturesTime, lastProtectTime, lastCompletionTime;
            bool hasMiddlewarePayment;
            CloudPayFeaturesDescription features, newFeatures;
            TimeSpan timeSpan;
            Ixdenex.MiddleWare.Business.CloudPay.ActionResp<TransformQueryResponse> queryResult;
            TransformQueryResponse transStatus;

            WriteTrace("Query", "RunService");
            now = DateTime.Now;
            // Timers start an hour back, so the first pass fetches args and queries at once.
            // Features start 28 minutes back, already past their 10-minute gap. Protection and
            // completion wait a full 10 minutes.
            lastArgsTime = now.AddHours(-1);
            now = DateTime.Now;
            lastQueryTime = now.AddHours(-1);
            now = DateTime.Now;
            lastFeaturesTime = now.AddMinutes(-28);
            lastProtectTime = DateTime.Now;
            lastCompletionTime = DateTime.Now;
            // Local server data lets transfers work before the first download.
            runtimeState.HasServerData = LoadDataFromLocal();
            if (runtimeState.HasServerData)
            {
                WriteTrace("Query", "已加载本地服务器数据");
            }
            // Set an hour back so maintenance and a speed test run as soon as server data exists.
            runtimeState.PrevMaintanceUpdateTime = DateTime.Now.AddHours(-1);
            runtimeState.PrevSpeedTestTime = DateTime.Now.AddHours(-1);
            // Checked once; every features refresh reuses the answer.
            hasMiddlewarePayment = HasMiddlewarePayment();
            // Uses the database fallback, so the loop can start with features even when the server
            // cannot be reached.
            features = EnsureFeatures(hasMiddlewarePayment, true);
            // Forces the 12-second retry interval until the first args fetch succeeds.
            cloudPayArgs.Succed = false;

            while (!stopService)
            {
                now = DateTime.Now;
                timeSpan = now.Subtract(lastArgsTime);
                // Example: after a success the next fetch waits 30 minutes; while fetches have
                // only failed, it waits 0.2 minutes, which is 12 seconds.
                if (timeSpan.TotalMinutes >= (cloudPayArgs.Succed ? 30 : 0.2))
                {
                    try
                    {
                        // Stamped before the call, so a fetch that fails is also not retried
                        // before the interval.
                        lastArgsTime = DateTime.Now;
                        utility.GetCloudPayArgs(cloudPayArgs);
                        cloudPayArgs.Succed = true;
                        // Later downloads use the test or the production domains, as these args
                        // say.
                        FetchConfigServerDomains = cloudPayArgs.IsTestEnvironment ? TestPayServerDomains : PayServerDomains;
                    }
                    catch (System.Exception ex)
                    {
                        // After any successful fetch, later failures keep the old args and
                        // message; the error message is set only before that first success.
                        if (!this.cloudPayArgs.Succed)
                        {
                            this.cloudPayArgs.ErrorMsg = string.Format("服务未开通:{0}", ex.Message);
                        }
                        Logger.WriteErrorLog("本地云支付", string.Format("非测试模式，但探测不到当前服务器支持情况:{0}", ex));
                        WriteTrace("本地云支付", string.Format("非测试模式，但探测不到当前服务器支持情况:{0}", ex));
                    }
                }
                if (cloudPayArgs.Succed)
                {
                    if (!cloudPayArgs.Enabled)
                    {
                        // With pay disabled, the args snapshot file is removed.
                        SaveTempArgsCache(true);
                        if (!string.IsNullOrEmpty(cloudPayArgs.TransId))
                        {
                            now = DateTime.Now;
                            timeSpan = now.Subtract(lastQueryTime);
                            // The pending transaction is queried at most once a minute.
                            if (timeSpan.TotalMinutes >= 1)
                            {
                                lastQueryTime = DateTime.Now;
                                queryResult = utility.QueryTransformTrans(cloudPayArgs.TransId);
                                if (queryResult.succed)
                                {
                                    transStatus = queryResult.result;
                                    if (transStatus.Status == TransformTransStatus.Cancelled)
                                    {
                                        // Cancelled: the pending id and the local record are
                                        // cleared, args are fetched again on the next pass, and
                                        // the protection timer restarts.
                                        cloudPayArgs.TransId = "";
                                        try
                                        {
                                            utility.DeleteLocalTrans();
                                        }
                                        catch { }
                                        now = DateTime.Now;
                                        lastArgsTime = now.AddHours(-1);
                                        lastProtectTime = DateTime.Now;
                                    }
                                    else if (transStatus.Status == TransformTransStatus.Succeeded)
                                    {
                                        try
                                        {
                                            // Succeeded: pay is opened with the returned SQL, and
                                            // args are fetched again on the next pass. If opening
                                            // throws, the error is swallowed and the id stays set,
                                            // so the query repeats a minute later.
                                            utility.OpenCloudPay(DateTime.Now, transStatus.ExtraSql, 30, 130);
                                            now = DateTime.Now;
                                            lastArgsTime = now.AddHours(-1);
                                            lastProtectTime = DateTime.Now;
                                        }
                                        catch { }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Downloads when no data exists or the last accepted data is ten minutes
                        // old. A failed download leaves HasServerData as it was.
                        if (!runtimeState.HasServerData || DateTime.Now.Subtract(config.LocalDataSyncTime).TotalMinutes >= 10)
                        {
                            WriteTrace("Query", "DownloadServerData");
                            if (DownloadServerData())
                            {
                                runtimeState.HasServerData = true;
                            }
                        }
                        if (runtimeState.HasServerData)
                        {
                            // Maintenance runs when new data flagged it, or once a minute
                            // otherwise. The flag is cleared before the update, so a flag raised
                            // during the update survives to the next pass.
                            if (runtimeState.NeedMaintance || DateTime.Now.Subtract(runtimeState.PrevMaintanceUpdateTime).TotalMinutes > 1)
                            {
                                WriteTrace("Query", "发起更新维护动作");
                                runtimeState.NeedMaintance = false;
                                cache.UpdateMaintaince(this);
                                runtimeState.PrevMaintanceUpdateTime = DateTime.Now;
                            }
                            // Tests when servers lack results, or every 15 minutes. The first test
                            // marks the service initialized, which releases waiting transfers, and
                            // saves the args snapshot.
                            if (CheckNeedSpeedTest() || DateTime.Now.Subtract(runtimeState.PrevSpeedTestTime).TotalMinutes > 15)
                            {
                                WriteTrace("Query", "RunSpeedTest");
                                RunSpeedTest();
                                initialized = true;
                                runtimeState.PrevSpeedTestTime = DateTime.Now;
                                SaveTempArgsCache(false);
                            }
                        }
                    }

                    // Features are refreshed when missing or older than 6 hours, at most once per
                    // 10 minutes.
                    if (features == null || DateTime.Now.Subtract(features.DownloadTime).TotalHours > 6)
                    {
                        now = DateTime.Now;
                        timeSpan = now.Subtract(lastFeaturesTime);
                        if (timeSpan.TotalMinutes > 10)
                        {
                            lastFeaturesTime = DateTime.Now;
                            // No database fallback here, so a null result leaves the current
                            // features in place.
                            newFeatures = EnsureFeatures(hasMiddlewarePayment, false);
                            if (newFeatures != null)
                            {
                                features = newFeatures;
                            }
                        }
                    }
                    if (features != null)
                    {
                        now = DateTime.Now;
                        timeSpan = now.Subtract(lastProtectTime);
                        // Protection is consulted once ten minutes have passed since the
                        // protection timer last restarted. When it returns true, args are fetched
                        // again on the next pass.
                        if (timeSpan.TotalMinutes >= 10 && utility.ProcessExtraProtect(features, this.cloudPayArgs, this))
                        {
                            now = DateTime.Now;
                            lastArgsTime = now.AddHours(-1);
                        }
                    }

                    now = DateTime.Now;
                    timeSpan = now.Subtract(lastCompletionTime);
                    // Every ten minutes the completion service runs with the raw tenant and branch
                    // fields, not the temp-cache fallbacks; it is created on first use.
                    if (timeSpan.TotalMinutes >= 10)
                    {
                        if (resultCompletionSvc == null)
                        {
                            this.resultCompletionSvc = new CloudPayResultCompletionService();
                        }
                        resultCompletionSvc.Run(utility, tenantId, branch_serialno);
                        lastCompletionTime = DateTime.Now;
                    }
                }
                // Sets the loop's resolution: every minute-based interval is checked once per
                // second.
                Thread.Sleep(1000);
            }
        }

        #region BarcodeRecoverHelper

        /// <summary>
        /// 为支付请求的条码标注类型
        /// </summary>
        /// <param name="barcode">原始数据</param>
        /// <param name="isNewPay">是否新支付流程</param>
        /// <returns></returns>
        private string MarkBarcode(string barcode,bool isNewPay)
        {
            // Null and empty barcodes pass through untouched.
            if (string.IsNullOrEmpty(barcode))
            {
                return barcode;
            }

            // Old flow: the barcode is encrypted and wrapped after an extend prefix. New flow:
            // only barcodes of 30 or more characters get the plain extend prefix, so a
            // 29-character code is sent as is.
            if (!isNewPay)
            {
                barcode = "extend:{\"encode\":\"" + TigerIsolatedService.EncryptCloudPayBarcode(barcode);
            }
            else if (barcode.Length >= 30)
            {
                barcode = "extend:" + barcode;
            }
            return barcode;
        }

        /// <summary>
        /// 获取微信微团体Id
        /// </summary>
        /// <param name="merid"></param>
        /// <returns></returns>
        public string GetMerchantId(int merid)
        {
            // Hands off to the nested cache, which can block for up to four fetch attempts on a
            // miss.
            return wxMerchantIdService.GetMerchantId(merid);
        }

        #endregion
        /// <summary>
        /// Asks the server first. When that throws or gives null, the database copy is used only if
        /// loadFromDb is set. Errors are swallowed, so null means neither source answered.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private CloudPayFeaturesDescription EnsureFeatures(bool hasMiddlewarePayment, bool loadFromDb = true)
        {
            CloudPayFeaturesDescription features;
            features = null;
            try
            {
                features = this.utility.GetCloudPayFeatures();
                if (features != null)
                {
                    WriteTrace("EnsureFeatures", "由服务器返回结果");
                }
                // With pay disabled, no middleware payment found and the feature flag set,
                // middleware pay is stopped.
                if (cloudPayArgs != null && !cloudPayArgs.Enabled && !hasMiddlewarePayment && features.ForceCloudPayForNewCustomer)
                {
                    WriteTrace("EnsureFeatures", string.Format("由服务器返回结果2:{0}", hasMiddlewarePayment));
                    this.utility.StopMiddlewarePay(60);
                }
            }
            catch { }

            if (loadFromDb) 
            {
                try
                {
                    if (features == null)
                    {
                        features = this.utility.GetCloudPayFeaturesFromDb(24);
                    }
                }
                catch { }
            }
            
            return features;
        }
        #endregion

        #region 测速

        /// <summary>
        /// Tests every cached server, rebuilds the ranking, and picks the top-ranked server when
        /// none is chosen yet. Errors are swallowed per server, so one failing server does not stop
        /// the others.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RunSpeedTest()
        {
            Stopwatch sw = new Stopwatch();

            foreach (var item in cache.Servers)
            {
                // The one-count warm-up runs on each server in turn until one succeeds anywhere in
                // the process.
                if (firstTimeSpeedTest)
                {
                    try
                    {
                        CloudPayServiceUtility.DoRunSpeedTest(this.cloudPayArgs.IsTestEnvironment, item, sw, 1);
                        firstTimeSpeedTest = false;
                    }
                    catch 
                    {
                    }
                }
                try
                {
                    // The measured test uses a count of 3; BuildNewSpeedListResult then reads each
                    // server's SpeedTest.
                    CloudPayServiceUtility.DoRunSpeedTest(this.cloudPayArgs.IsTestEnvironment, item, sw, 3);
                }
                catch 
                {
                }
            }
            BuildNewSpeedListResult(cache);

            // A server already chosen is kept; only -1 is replaced by the first ranked entry.
            if (this.config.CurrentServerId == -1)
            {
                config.CurrentServerId = speedResultList[0].serverId;
            }
        }

        /// <summary>
        /// Collects the servers that have a speed result and sorts them with speedCompare. Under
        /// speedLocker it then replaces the list and, if it differs, the cache. A fresh list is
        /// built each time, so a list already handed to a transfer is never altered.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildNewSpeedListResult(ServerDataCache serverCache)
        {
            lock (speedLocker)
            {
                List<SpeedTestResult> lstSpTr = new List<SpeedTestResult>();
                foreach (var server in serverCache.Servers)
                {
                    if (server.SpeedTest != null)
                    {
                        lstSpTr.Add(server.SpeedTest);
                    }
                }
                lstSpTr.Sort(speedCompare);

                speedResultList = lstSpTr;
                if (cache != serverCache) 
                {
                    cache = serverCache;
                }
            }
        }

        /// <summary>
        /// Empty until the first speed test. After that it returns the CloudPayArgs property as
        /// JSON with the utility's settings, and that property gives the temp-cache args while the
        /// database is not ready.
        /// </summary>
        string ICloudPayPublisher.GetCloudpayData()
        {
            if (!initialized)
            {
                return string.Empty;
            }
            return JsonConvert.SerializeObject(CloudPayArgs, CloudPayHttpUtility.DefaultSerializSettgins);

        }
        #endregion

        #region recevice service request
        /// <summary>
        /// 条码类型支付
        /// </summary>
        /// <param name="isNewPay">是否新支付</param>
        /// <param name="branch_no">分店号</param>
        /// <param name="terminal_id">设备号</param>
        /// <param name="cashier_no">操作员</param>
        /// <param name="subject">订单名称</param>
        /// <param name="item_str">订单详情</param>
        /// <param name="sheet_no">商户订单号</param>
        /// <param name="amount">支付金额</param>
        /// <param name="user_barcode">支付条码</param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public TigerPayResult InnerMiddlewarePay(bool isNewPay, string branch_no, string terminal_id, string cashier_no, string subject, string item_str, string sheet_no, decimal amount, string user_barcode)
        {
            // Fills the request from the caller's fields plus the tenant and branch serial, which
            // may come from the temp cache. It marks the barcode, stamps the local time and posts
            // the request, passing an empty trade number because none exists yet.
            PayRequest request;
            string body;

            request = new PayRequest();
            request.tenant_id = this.TenantId;
            request.branch_serial_no = BranchSerialNo;
            request.branch_no = branch_no;
            request.cashier_no = cashier_no;
            request.terminal_id = terminal_id;
            request.amount = amount;
            request.user_barcode = MarkBarcode(user_barcode, isNewPay);
            request.subject = subject;
            request.sheet_no = sheet_no;
            request.item_str = item_str;
            // Local time in 24-hour form, to the second.
            request.pay_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            const string payUrl = "/api/PayService/Pay";
            body = JsonConvert.SerializeObject(request);
            return ReturnTigerPayResult(CloudPayTransfer(payUrl, body, ""));
        }

        /// <summary>
        /// 条码类型支付
        /// </summary>
        /// <param name="isNewPay">是否新支付</param>
        /// <param name="branch_no">分店号</param>
        /// <param name="terminal_id">设备号</param>
        /// <param name="cashier_no">操作员</param>
        /// <param name="subject">订单名称</param>
        /// <param name="item_str">订单详情</param>
        /// <param name="sheet_no">商户订单号</param>
        /// <param name="amount">支付金额</param>
        /// <param name="user_barcode">支付条码</param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public string MiddlewarePay(bool isNewPay, string branch_no, string terminal_id, string cashier_no, string subject, string item_str, string sheet_no, decimal amount, string user_barcode)
        {
            // The same call, with the converted result serialized to JSON for the caller.
            return JsonConvert.SerializeObject(InnerMiddlewarePay(isNewPay, branch_no, terminal_id, cashier_no, subject, item_str, sheet_no, amount, user_barcode));
        }

        /// <summary>
        /// 当面付支付
        /// </summary>
        /// <param name="branch_no">分店号</param>
        /// <param name="terminal_id">设备号</param>
        /// <param name="cashier_no">操作员</param>
        /// <param name="subject">订单名称</param>
        /// <param name="item_str">订单详情</param>
        /// <param name="sheet_no">商户订单号</param>
        /// <param name="amount">支付金额</param>
        /// <param name="face_code">支付二维码</param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public TigerPayResult InnerMiddlewareFacePay(FacePayType facepay_type, string branch_no, string terminal_id, string cashier_no, string subject, string item_str, string sheet_no, decimal amount, string face_code, string openid, string mch_id)
        {
            // The face code goes into user_barcode without going through MarkBarcode.
            var request = new FacePayRequest();
            request.facepay_type = facepay_type;
            request.tenant_id = this.TenantId;
            request.branch_serial_no = BranchSerialNo;
            request.branch_no = branch_no;
            request.cashier_no = cashier_no;
            request.terminal_id = terminal_id;
            request.amount = amount;
            request.user_barcode = face_code;
            request.subject = subject;
            request.sheet_no = sheet_no;
            request.item_str = item_str;
            request.open_id = openid;
            request.mch_id = mch_id;
            request.pay_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            const string payUrl = "/api/PayService/FacePay";
            var body = JsonConvert.SerializeObject(request);
            return ReturnTigerPayResult(CloudPayTransfer(payUrl, body, ""));
        }

        /// <summary>
        /// 当面付支付初始化(主要用于支付宝工商渠道)
        /// </summary>
        /// <param name="branch_no">分店号</param>
        /// <param name="terminal_id">设备号</param>
        /// <param name="subject">订单名称</param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public TigerPayResult InnerMiddlewareFacePayInit(FacePayType facepay_type, string branch_no, string terminal_id, string subject,string facepay_content)
        {
            // No amount or time is sent, and the cashier number is a fixed literal.
            var request = new FacePayInitRequest();
            request.facepay_type = facepay_type;
            request.tenant_id = this.TenantId;
            request.branch_serial_no = BranchSerialNo;
            request.branch_no = branch_no;
            request.cashier_no = "123456";
            request.terminal_id = terminal_id;
            request.subject = subject;
            request.facepay_content = facepay_content;

            const string payUrl = "/api/PayService/FacePayInit";
            var body = JsonConvert.SerializeObject(request);
            return ReturnTigerPayResult(CloudPayTransfer(payUrl, body, ""));
        }

        /// <summary>
        /// 条码类型查询
        /// </summary>
        /// <param name="isNewPay">是否新支付</param>
        /// <param name="branch_no">分店号</param>
        /// <param name="terminal_id">设备号</param>
        /// <param name="cashier_no">操作员</param>
        /// <param name="sheet_no">商户订单号</param>
        /// <param name="trade_no">支付平台交易号目前为空</param>
        /// <param name="user_barcode">支付条码</param>
        /// <param name="pay_time">订单发生时间</param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public TigerPayResult InnerMiddlewareQuery(bool isNewPay, string branch_no, string terminal_id, string cashier_no, string sheet_no, string trade_no, string user_barcode, string pay_time)
        {
            // The caller's trade number is converted back to its server form before it is sent and
            // used as the transfer's trade number.
            trade_no = RecoverTradeNo(trade_no);
            var request = new QueryRequest();
            request.tenant_id = this.TenantId;
            request.branch_serial_no = BranchSerialNo;
            request.branch_no = branch_no;
            request.cashier_no = cashier_no;
            request.terminal_id = terminal_id;
            request.pay_time = pay_time;
            request.sheet_no = sheet_no;
            request.trade_no = trade_no;
            request.user_barcode = MarkBarcode(user_barcode, isNewPay);

            const string queryUrl = "/api/PayService/Query";
            var body = JsonConvert.SerializeObject(request);
            return ReturnTigerPayResult(CloudPayTransfer(queryUrl, body, trade_no));
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public string MiddlewareQuery(bool isNewPay, string branch_no, string terminal_id, string cashier_no, string sheet_no, string trade_no, string user_barcode, string pay_time)
        {
            // The same query, returning the converted result as JSON.
            return JsonConvert.SerializeObject(InnerMiddlewareQuery(isNewPay, branch_no, terminal_id, cashier_no, sheet_no, trade_no, user_barcode, pay_time));
        }

        /// <summary>
        /// 返回退款申请
        /// </summary>
        /// <param name="branch_no">分店号</param>
        /// <param name="terminal_id">设备号</param>
        /// <param name="cashier_no">操作员</param>
        /// <param name="sheet_no">商户订单号</param>
        /// <param name="trade_no">订单支付平台交易号</param>
        /// <param name="refund_sheet_no">商户退款订单号</param>
        /// <param name="amount">支付总金额</param>
        /// <param name="refund_amount">退款金额</param>
        /// <param name="pay_time">订单发生时间</param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public TigerPayResult InnerMiddlewareRefund(string branch_no, string terminal_id, string cashier_no, string sheet_no, string trade_no, string refund_sheet_no, decimal amount, decimal refund_amount, string pay_time)
        {
            // pay_time is sent as the refund time.
            trade_no = RecoverTradeNo(trade_no);
            var request = new RefundRequest();
            request.tenant_id = this.TenantId;
            request.branch_serial_no = BranchSerialNo;
            request.branch_no = branch_no;
            request.cashier_no = cashier_no;
            request.terminal_id = terminal_id;
            request.refund_sheet_no = refund_sheet_no;
            request.sheet_no = sheet_no;
            request.trade_no = trade_no;
            request.amount = amount;
            request.refund_amount = refund_amount;
            request.refund_time = pay_time;

            const string queryUrl = "/api/PayService/Refund";
            var body = JsonConvert.SerializeObject(request);
            return ReturnTigerPayResult(CloudPayTransfer(queryUrl, body, trade_no));
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public string MiddlewareRefund(string branch_no, string terminal_id, string cashier_no, string sheet_no, string trade_no, string refund_sheet_no, decimal amount, decimal refund_amount, string pay_time)
        {
            return JsonConvert.SerializeObject(InnerMiddlewareRefund(branch_no, terminal_id, cashier_no, sheet_no, trade_no, refund_sheet_no, amount, refund_amount, pay_time));
        }

        /// <summary>
        /// 退款查询
        /// </summary>
        /// <param name="branch_no">分店号</param>
        /// <param name="terminal_id">设备号</param>
        /// <param name="cashier_no">操作员</param>
        /// <param name="sheet_no">商户订单号</param>
        /// <param name="trade_no">订单交易号</param>
        /// <param name="refund_sheet_no">商户退款订单号</param>
        /// <param name="refund_trade_no">退款交易号</param>
        /// <param name="pay_time">订单发生时间</param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public TigerPayResult InnerMiddlewareRefundQuery(string branch_no, string terminal_id, string cashier_no, string sheet_no, string trade_no, string refund_sheet_no, string refund_trade_no, string pay_time)
        {
            // Both numbers are converted; the transfer is keyed on the refund trade number.
            trade_no = RecoverTradeNo(trade_no);
            refund_trade_no = RecoverTradeNo(refund_trade_no);
            var request = new RefundQueryRequest();

            request.tenant_id = this.TenantId;
            request.branch_serial_no = BranchSerialNo;
            request.branch_no = branch_no;
            request.cashier_no = cashier_no;
            request.terminal_id = terminal_id;
            request.refund_sheet_no = refund_sheet_no;
            request.sheet_no = sheet_no;
            request.trade_no = trade_no;
            request.refund_trade_no = refund_trade_no;
            request.refund_time = pay_time;
            const string queryUrl = "/api/PayService/RefundQuery";
            var body = JsonConvert.SerializeObject(request);
            return ReturnTigerPayResult(CloudPayTransfer(queryUrl, body, refund_trade_no));
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public string MiddlewareRefundQuery(string branch_no, string terminal_id, string cashier_no, string sheet_no, string trade_no, string refund_sheet_no, string refund_trade_no, string pay_time)
        {
            return JsonConvert.SerializeObject(InnerMiddlewareRefundQuery(branch_no, terminal_id, cashier_no, sheet_no, trade_no, refund_sheet_no, refund_trade_no, pay_time));
        }

        #endregion
        #region 转码
        /// <summary>
        /// Swaps the two tags. A number starting with ZFB has every ZFB replaced by WXP, and the
        /// reverse; for example "ZFB123" becomes "WXP123". Other numbers, null and empty pass
        /// unchanged. This undoes the opposite swap in the result conversion below, so a number the
        /// caller received is sent back to the server in its original form.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static string RecoverTradeNo(string trade_no)
        {
            if (string.IsNullOrEmpty(trade_no))
            {
                return trade_no;
            }
            if (trade_no.StartsWith("ZFB"))
            {
                trade_no = trade_no.Replace("ZFB", "WXP");
            }
            else if (trade_no.StartsWith("WXP"))
            {
                trade_no = trade_no.Replace("WXP", "ZFB");
            }
            return trade_no;
        }

        /// <summary>
        /// Casts the transfer result to the cloud result type, so any other type throws. It swaps
        /// the trade number's tag and copies the fields into the caller's result. A non-empty
        /// qrcode is decoded from base64, so malformed text throws FormatException; an empty one
        /// gives null.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static TigerPayResult ReturnTigerPayResult(object result)
        { 
            var cloudPayResult = (TigerCloudPayResult)result;
            if (!string.IsNullOrEmpty(cloudPayResult.trade_no))
            {
                // Example: the server's "WXP9" reaches the caller as "ZFB9", and a later query
                // with "ZFB9" is sent as "WXP9".
                if (cloudPayResult.trade_no.StartsWith("WXP"))
                {
                    cloudPayResult.trade_no = cloudPayResult.trade_no.Replace("WXP", "ZFB");
                }
                else if (cloudPayResult.trade_no.StartsWith("ZFB"))
                {
                    cloudPayResult.trade_no = cloudPayResult.trade_no.Replace("ZFB", "WXP");
                }
            }

            TigerPayResult payResult = new TigerPayResult
            {
                State = GetState(cloudPayResult.state),
                buyer = cloudPayResult.buyer,
                code = cloudPayResult.code,
                message = cloudPayResult.message,
                trade_no = cloudPayResult.trade_no,
                result = cloudPayResult.result,
                extend_params = cloudPayResult.extend_params,
                mchid = cloudPayResult.mchid,
                ResultQrCode = string.IsNullOrEmpty(cloudPayResult.qrcode) ? null : Convert.FromBase64String(cloudPayResult.qrcode)
            };
            return payResult;
        }

        /// <summary>
        /// Collapses cloud states: both exception states map to Exception, failure, closed and
        /// canceled to Fail, success and finished to Success. Any value not listed throws.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static PayResultState GetState(CloudPayResultState state)
        {
            switch (state)
            {
                case CloudPayResultState.Exception:
                case CloudPayResultState.NetworkException:
                    return PayResultState.Exception;
                case CloudPayResultState.Failure:
                case CloudPayResultState.Closed:
                case CloudPayResultState.Canceled:
                    return PayResultState.Fail;
                case CloudPayResultState.Success:
                case CloudPayResultState.Finished:
                    return PayResultState.Success;
                case CloudPayResultState.Pending:
                    return PayResultState.Pending;
                case CloudPayResultState.Unknow:
                    return PayResultState.Unknow;
                default:
                    throw new ArgumentOutOfRangeException("state");
            }
        }

        #endregion
        #region 缓存结构

        /// <summary>
        /// Shape of the JSON snapshot file that lets the getters answer before the database is
        /// ready.
        /// </summary>
        class CloudPayArgsTempCache
        {
            public ExtraCloudPayArgs Args { get; set; }
            public CloudPayConfig Config { get; set; }
            public string TenantId { get; set; }
            public string BranchSerialno { get; set; }
        }


        /// <summary>
        /// Loop bookkeeping: whether server data exists, whether maintenance is due, and when
        /// maintenance and speed tests last ran.
        /// </summary>
        struct CloudPayRuntimeState
        {
            public bool HasServerData { get; set; }
            public bool NeedMaintance { get; set; }
            public DateTime PrevMaintanceUpdateTime { get; set; }
            public DateTime PrevSpeedTestTime { get; set; }
        }
        #endregion

        #region 微信相关
        /// <summary>
        /// Caches merchant ids per integer id, in memory and in the ReturnPayMerchantid system
        /// option, and fetches misses from the pay cloud.
        /// </summary>
        class WxMerchantIdService
        {
            private bool initialized;
            private ConcurrentDictionary<int, string> wx_mchid_dic;
            public WxMerchantIdService()
            {
                wx_mchid_dic = new ConcurrentDictionary<int, string>();
            }

            /// <summary>
            /// Loads the saved map once. An unparsable value is ignored and the service still
            /// counts as initialized, so loading is not retried.
            /// </summary>
            public void Initialize()
            {
                string json;
                if (initialized)
                {
                    return;
                }
                json = (string)GlobalHelper._Global.GetMiddleSysOptionValue("ReturnPayMerchantid", "");
                if (string.IsNullOrEmpty(json) == false)
                {
                    try
                    {
                        var dic = JsonConvert.DeserializeObject<Dictionary<int, string>>(json);
                        foreach (var item in dic)
                        {
                            // Indexer assignment, so duplicate keys simply overwrite.
                            wx_mchid_dic[item.Key] = item.Value;
                        }
                    }
                    catch { }
                }
                initialized = true;
            }

            /// <summary>
            /// A cached id returns at once. Otherwise there are up to 4 fetches one second apart,
            /// at most 3 seconds of sleeping in total. A fetched id is cached and the whole map
            /// saved; after four failures the cache is checked once more, else the result is null.
            /// </summary>
            public string GetMerchantId(int merid)
            {
                String mchid=null;
                this.Initialize();
                if (wx_mchid_dic.TryGetValue(merid, out mchid))
                {
                    return mchid;
                }
                int tryTimes=0;
                bool succed = false;

                while (true)
                {
                    tryTimes++;
                    if (GetMchIdFromCloudPay(merid, out mchid))
                    {
                        succed = true;
                        break;
                    }
                    if (tryTimes >= 4)
                    {
                        mchid = null;
                        break;
                    }
                    Thread.Sleep(1000);
                }

                if (succed)
                {
                    wx_mchid_dic[merid] = mchid;
                    SaveToDb();
                    return mchid;
                }
                // Another call may have stored the id during the retries.
                if (!wx_mchid_dic.TryGetValue(merid, out mchid))
                {
                    return null;
                }
                return mchid;
            }

            /// <summary>
            /// Writes the whole map as JSON into the option each time a new id is fetched.
            /// </summary>
            private void SaveToDb()
            {
                var json = JsonConvert.SerializeObject(wx_mchid_dic);
                GlobalHelper._Global.SetMiddleSysOptionValue("tigerservice3", "ReturnPayMerchantid", "silent", json);
            }

            /// <summary>
            /// Sends a GET through the service singleton's transfer with JSON wrapping and parses
            /// the reply's text. An unsuccessful reply gives false, with mchid null.
            /// </summary>
            private bool GetMchIdFromCloudPay(int merid, out string mchid)
            {
                mchid = null;
                var url = "/api/PayService/GetMchIdWithMemid?memid=" + merid.ToString();
                ActionResp<string> mchidResult;
                var json = CloudPayService.Instance.CloudPayTransfer(url, "", "", "GET", true);
                mchidResult = JsonConvert.DeserializeObject<ActionResp<string>>(json.ToString());

                if (!mchidResult.succed)
                {
                    return false;
                }
                mchid = mchidResult.result;
                return true;
            }
        }
        #endregion
    }
}
