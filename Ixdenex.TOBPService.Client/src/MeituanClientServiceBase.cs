/*
 * Keeps a local store database and the Meituan retail platform in step for each branch that
 * GetMeituanBranches returns. Start launches a thread that runs RunService. RunService loads the
 * branches and tenant options into dictionaries, then loops once a minute: it advances item sync
 * tasks, and on their own periods it uploads prices and stock, pulls and writes off orders and
 * refunds, and retries unfinished write-offs. A branch's item sync is a state machine stored as
 * JSON on the branch: page download, CreateSpuSkuId, AutoMapping, then UserMapping until the task
 * is closed. Each step is persisted, so an interrupted task resumes. Public request methods share
 * branchesDic, tenantOptions and the BranchesNeedToSyncItems queue with the loop, and subclasses
 * supply the database, HTTP, JSON and logging services and the posting of orders into the local
 * system.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Diagnostics;

using Ixdenex.TOBPService.Client.Abstracts;
using Ixdenex.TOBPService.Client.Abstracts.Models;
using Ixdenex.TOBPService.Client.Abstracts.ApiModels;
using Ixdenex.TOBPService.Client.Internal;

namespace Ixdenex.TOBPService.Client

{
    /// <summary>
    /// Abstract base for the sync service. The constructor reads Logger, JsonSerializer and
    /// HttpImpl, and a base constructor runs before the derived constructor's body, so those
    /// overrides must return usable objects without relying on fields the derived constructor sets.
    /// </summary>
    public abstract class MeituanClientServiceBase
    {
        //美团API租户信息
        protected TOBPBranchInfo[] allBranches;
        /// <summary>
        /// Composite cache key of tenant id and branch number with value equality, so two keys
        /// built from equal strings find the same dictionary entry. Callers turn a null tenant id
        /// into an empty string before building a key, so (null, "001") and ("", "001") give the
        /// same key.
        /// </summary>
        private struct BranchKey : IEquatable<BranchKey>
        {
            public BranchKey(string tenant_id, string branchNo)
            {
                this.tenantId = tenant_id;
                this.branch_no = branchNo;
            }

            public string tenantId { get; set; }
            public string branch_no { get; set; }


            public bool Equals(BranchKey other)
            {
                // Uses the string == operator, which compares ordinally and case-sensitively, so
                // "A01" and "a01" are different branches.
                return this.tenantId == other.tenantId && this.branch_no == other.branch_no;
            }

            public override int GetHashCode()
            {
                // Combines the same two fields that Equals compares, so keys that are equal always
                // hash alike, as dictionary lookup requires.
                return HashCode.Combine(this.tenantId, this.branch_no);
            }

            public override bool Equals(object obj)
            {
                // A boxed BranchKey is compared field by field; any other object, null included,
                // is unequal.
                if(obj is BranchKey)
                {
                    BranchKey key = (BranchKey)obj;
                    return this.Equals(key);
                }
                return false;
            }
        }

        const int itemSyncMaxPeriodDays = 7;

        const int uncompletedOrdersProcessPeriodHours = 1; // 未平账订单任务周期
        /// <summary>
        /// Hours between refund sync passes. The check uses TotalHours &gt;= 6 and runs only
        /// between 60-second sleeps, so in practice the gap is six hours plus up to one loop
        /// iteration.
        /// </summary>
        const int refundOrderSyncPreiodHours = 6;
        /// <summary>
        /// Minutes between the price, stock and order passes. The loop wakes about once a minute,
        /// so each pass runs on the first iteration at which at least five minutes have passed
        /// since that pass last finished.
        /// </summary>
        const int AutoSyncPeriodInMins = 5;

        protected abstract IHttpImpl HttpImpl { get; }

        protected abstract IJsonSerializer JsonSerializer { get; }

        protected abstract IMeituanDbProvider DbProvider { get; }

        protected abstract ITOBPClientLogger Logger { get; }

        /// <summary>
        /// Wraps a plain dictionary for sharing. branchesDic and tenantOptions are read by the loop
        /// thread and by callers of the public methods at the same time.
        /// </summary>
        protected abstract IDictionary<TKey, TValue> CreateConcurrentDictionary<TKey, TValue>(IDictionary<TKey, TValue> source);

        /// <summary>
        /// Put into every loaded option set whose AutoWriteOffSaleMan is null or empty, in
        /// InitBranchOptions.
        /// </summary>
        protected abstract string DefaultWriteOffSaleMan { get; }

        /// <summary>
        /// Posts a parsed order into the local system. WriteoffOrder calls it only after ParseOrder
        /// has resolved every item to a local sku. Success marks the platform order as written off;
        /// failure leaves it for the hourly retry pass.
        /// </summary>
        protected abstract AjaxResult WriteOffMeituanOrderToSystem(TOBPBranchInfo branch, MeituanClientOptions options, MeituanOrder mtOrder);

        /// <summary>
        /// Posts one refund into the local system. It is called only for refunds whose id is not in
        /// the written-off list. A failure keeps the refund record from being marked complete, so
        /// the refund is tried again on a later pass.
        /// </summary>
        protected abstract AjaxResult WriteOffMeituanRefundOrderToSystem(TOBPBranchInfo branch, MeituanClientOptions options, MeituanRefundOrder mtOrder);

        // 美团和租户映射表, KEY为租户和门店编号, Value为美团租户信息
        private IDictionary<BranchKey, TOBPBranchInfo> branchesDic;

        //租户的配置参数
        private IDictionary<string, MeituanClientOptions> tenantOptions;

        //美团API封装
        private MeituanClientAPI mtClient;
        /// <summary>
        /// The API client built in the constructor from the subclass's logger, serializer and HTTP
        /// implementation.
        /// </summary>
        protected MeituanClientAPI MeituanAPI { get => mtClient; }
        /// <summary>
        /// Set once DbProvider.RunDbRepair reports success. RunService stops without scheduling
        /// anything if the repair fails.
        /// </summary>
        private bool dbUpdateFlag;
        /// <summary>
        /// Becomes true only after branches and options load. IsRunning reports false until then.
        /// </summary>
        private bool intialized;
        /// <summary>
        /// Heartbeat that the loop and long-running paging methods refresh. IsRunning treats the
        /// service as alive while this is less than 60 minutes old.
        /// </summary>
        private DateTime _lastAliveSyncTime = DateTime.MinValue;
        /// <summary>
        /// Guards BranchesNeedToSyncItems and the status checks in SyncItems against the loop
        /// consuming the same entries.
        /// </summary>
        object itemSyncLocker = new object();
        /// <summary>
        /// Keys of initialized branches that asked for a fresh item download. SyncItems adds an
        /// entry, and the loop takes each one once per request.
        /// </summary>
        private List<string> BranchesNeedToSyncItems = new List<string>();
        /// <summary>
        /// Looks up a branch by tenant and branch number. It returns null before InitBranchOptions
        /// has built the dictionary and when no branch matches.
        /// </summary>
        public TOBPBranchInfo GetMeituanBranchInfoFromCache(string tenantId, string branchNo)
        {
            // Matches the empty-string normalization done in InitBranchOptions, so a null tenant
            // id finds branches that were loaded with no tenant.
            if (tenantId == null) tenantId = string.Empty;
            BranchKey key = new BranchKey(tenantId, branchNo);
            TOBPBranchInfo mtBranch = null;
            if (branchesDic != null && branchesDic.TryGetValue(key, out mtBranch))
            {
                return mtBranch;
            }

            return null;
        }

        /// <summary>
        /// Removes the branch from the lookup dictionary only. allBranches still holds it, so the
        /// loop keeps syncing it while public lookups stop finding it. The method returns true for
        /// any non-empty branch number whether or not an entry existed.
        /// </summary>
        public bool RemoveBranchInfoFromCache(string tenantId, string branchNo)
        {
            if (branchesDic == null) return false;
            if (tenantId == null) tenantId = string.Empty;
            if (string.IsNullOrEmpty(branchNo)) return false;
            BranchKey key = new BranchKey(tenantId, branchNo);
            branchesDic.Remove(key);
            return true;
        }



        /// <summary>
        /// Creates the Meituan API client immediately, which is why the abstract service properties
        /// are called during base construction.
        /// </summary>
        public MeituanClientServiceBase()
        {
            mtClient = new MeituanClientAPI(Logger, JsonSerializer, HttpImpl);

        }

        /// <summary>
        /// True once the database repair has succeeded in RunService.
        /// </summary>
        public bool DbUpdated { get => dbUpdateFlag; }

        public bool Intialized => intialized;

        /// <summary>
        /// Runs the service on a new thread. Thread defaults to a foreground thread, so the endless
        /// loop keeps the process alive.
        /// </summary>
        public void Start()
        {
            new Thread(() =>
            {
                RunService();
            }).Start();
        }

        /// <summary>
        /// Repairs the database, loads configuration, then schedules work forever. Setup failures
        /// end the thread quietly, after which Intialized stays false.
        /// </summary>
        private void RunService()
        {
            Logger?.Info("美团同步服务", "开始启动美团同步服务 dbUpdateFlag:" + dbUpdateFlag.ToString());
            // A repair already done in this instance is not repeated.
            if (!dbUpdateFlag)
            {
                dbUpdateFlag = DbProvider.RunDbRepair();
                if (!dbUpdateFlag) return;
            }
            Logger?.Info("美团同步服务", "dbUpdateFlag:" + dbUpdateFlag.ToString());

            //初始化租户选项
            if (!InitBranchOptions())
            {

                // Without options no pass can pick a tenant's settings, so the thread ends here
                // and Intialized stays false.
                return;
            }
            // Set before the first loop iteration, which opens the public methods that check it,
            // such as IsRunning.
            intialized = true;
            //初始化. 同步所有门店时间为: 4分钟钱<- 任务完成时间，保证每次循环结束的时候所有门店都已经经历过一次同步

            DateTime lastSyncOrderTime = DateTime.Now.AddMinutes(-(AutoSyncPeriodInMins - 1));
            // Every timestamp starts four minutes in the past. If the service starts at 10:00, the
            // stamps read 9:56, so the five-minute price, stock and order passes first run after
            // one 60-second sleep, around 10:01. The hourly retry pass first runs around 10:56 and
            // the six-hour refund pass around 15:56.
            DateTime lastUploadStockTime = lastSyncOrderTime;
            DateTime lastRefundOrderSyncTime = lastSyncOrderTime;
            DateTime lastUploadPriceTime = lastSyncOrderTime;
            DateTime lastProcessUncompleteOrdersTime = lastSyncOrderTime;
            // One out variable reused by every TryGetValue below. Each pass looks it up again per
            // branch before using it.
            MeituanClientOptions options = null;
            Logger?.Info("美团同步服务", "进入调度");

            #region 调度开始
            // Any exception is logged and the rest of that iteration is skipped. A pass whose
            // timestamp was not yet updated is therefore tried again on the next iteration.
            while (true) //不停循环
            {
                try
                {

                _lastAliveSyncTime = DateTime.Now;

                //所有初始化未完成的
                foreach (var branch in allBranches.Where(a => !a.Initialized))
                {
                    // The first phase handles branches whose initial item sync has not finished.
                    // It makes sure a sync task exists and drives it as far as it will go in this
                    // iteration.
                    _lastAliveSyncTime = DateTime.Now;
                    EnsureStartItemSync(branch);
                    //完成初始化条件了
                    if (tenantOptions.TryGetValue(branch.tenant_id, out options))
                    {
                        // Runs page download, spu creation and auto-mapping in one call, as far as
                        // each step succeeds. A failure leaves the persisted status at the step
                        // that failed, to resume next minute.
                        SyncItemsByBranch(branch, options);
                        // A branch counts as initialized once an earlier task has finished
                        // (PrevSyncTime set) or the current task is waiting for manual mapping. A
                        // failed download keeps the branch in this phase.
                        if (branch.GetItemSyncObject(JsonSerializer).PrevSyncTime != null
                        || (branch.GetItemSyncObject(JsonSerializer).Current != null
                        && branch.GetItemSyncObject(JsonSerializer).Current.Status == TOBPItemSyncStatus.UserMapping))
                        {
                            // Sets the flag in memory and persists it, so a restart does not
                            // repeat the initial download.
                            branch.init_flag = true; //设置初始化完成标志
                            DbProvider.SetBranchInitialized(branch, true);
                        }
                    }
                }
                _lastAliveSyncTime = DateTime.Now;
                //开始正常的循环
                foreach (var branch in allBranches.Where(a => a.Initialized))
                {
                    // The second phase covers initialized branches: it continues running item
                    // tasks, starts requested ones and closes mapping tasks that no longer need
                    // the user.
                    _lastAliveSyncTime = DateTime.Now;
                    //检查是否需要加班同步商品
                    TOBPItemSyncInfo syncInfo = branch.GetItemSyncObject(JsonSerializer);

                    //当前门店是否正处于人工商品映射中
                    bool userMappingIsRunning = syncInfo != null && syncInfo.Current != null && syncInfo.Current.Status == TOBPItemSyncStatus.UserMapping;

                    //当前门店是否有商品同步任务正在运行
                    bool itemSyncIsRunning = syncInfo != null && syncInfo.Current != null && syncInfo.Current.Status != TOBPItemSyncStatus.UserMapping;

                    //是否有线程请求启动于商品同步

                    bool hasRequestStartItemSync = false;
                    // The check and the removal happen under the same lock that SyncItems uses
                    // when it adds, so a request is neither lost nor handled twice.
                    lock (itemSyncLocker)
                    {
                        hasRequestStartItemSync = BranchesNeedToSyncItems.Contains(branch.Key);
                        if (hasRequestStartItemSync)
                        {
                            // SyncItems queues a request only when no download is running, and it
                            // first closes any UserMapping task. So here Current is normally empty
                            // and a new batch starts at page 1.
                            EnsureStartItemSync(branch);
                            //一轮循环中，只执行一次请求
                            BranchesNeedToSyncItems.Remove(branch.Key);
                        }
                    }
                    if (tenantOptions.TryGetValue(branch.tenant_id, out options))
                    {
                        // A task in any status other than UserMapping is still downloading or
                        // mapping automatically, so SyncItemsByBranch resumes it at its stored
                        // status.
                        if ((itemSyncIsRunning || hasRequestStartItemSync) && syncInfo != null
                        && syncInfo.Current != null && syncInfo.Current.Status != TOBPItemSyncStatus.UserMapping)
                        {
                            SyncItemsByBranch(branch, options);
                        }
                        else if (userMappingIsRunning)
                        {
                            // The task waits for the user. TryProcessUserMapping closes it only
                            // when the database reports no unmatched items left.
                            TryProcessUserMapping(branch);
                        }
                    }
                }
                //同步门店价格
                if (DateTime.Now.Subtract(lastUploadPriceTime).TotalMinutes >= AutoSyncPeriodInMins)
                {
                    // The price pass runs only for branches whose tenant has AutoSyncPrice on.
                    // Branches with no loaded options are skipped.
                    foreach (var branch in allBranches.Where(a => a.Initialized))
                    {
                        _lastAliveSyncTime = DateTime.Now;
                        if (!tenantOptions.TryGetValue(branch.tenant_id, out options))
                            continue;
                        if (options.AutoSyncPrice)
                        {
                            UploadBranchPrice(branch, options);
                        }
                    }
                    // The timestamp is taken after the pass, so the five-minute period counts from
                    // the end of the previous pass, not from its start.
                    lastUploadPriceTime = DateTime.Now;
                }
                _lastAliveSyncTime = DateTime.Now;
                //同步库存
                if (DateTime.Now.Subtract(lastUploadStockTime).TotalMinutes >= AutoSyncPeriodInMins)
                {
                    foreach (var branch in allBranches.Where(a => a.Initialized))
                    {
                        _lastAliveSyncTime = DateTime.Now;
                        if (!tenantOptions.TryGetValue(branch.tenant_id, out options))
                            continue;
                        if (options.AutoSyncStock)
                        {
                            // Passes forceFullSync false, so only changes after the branch's
                            // stored stock cursors are prepared and uploaded.
                            UploadBranchStock(branch, options, false);
                        }
                    }
                    // Reached only when the stock pass finished without throwing. A thrown
                    // exception leaves the stamp, and the pass runs again next minute.
                    lastUploadStockTime = DateTime.Now;
                }
                _lastAliveSyncTime = DateTime.Now;
                //同步订单
                if (DateTime.Now.Subtract(lastSyncOrderTime).TotalMinutes >= AutoSyncPeriodInMins)
                {
                    foreach (var branch in allBranches.Where(a => a.Initialized))
                    {
                        _lastAliveSyncTime = DateTime.Now;
                        if (!tenantOptions.TryGetValue(branch.tenant_id, out options))
                            continue;
                        if (options.AutoWriteOffOrder)
                        {
                            // New orders are pulled and written off only for tenants with
                            // AutoWriteOffOrder on, the same switch that gates the refund and
                            // retry passes below.
                            SyncOrders(branch, options);
                        }
                    }
                    lastSyncOrderTime = DateTime.Now;
                }
                //同步退款订单
                if (DateTime.Now.Subtract(lastRefundOrderSyncTime).TotalHours >= refundOrderSyncPreiodHours)
                {
                    foreach (var branch in allBranches.Where(a => a.Initialized))
                    {
                        _lastAliveSyncTime = DateTime.Now;
                        if (!tenantOptions.TryGetValue(branch.tenant_id, out options))
                            continue;
                        if (options.AutoWriteOffOrder)
                        {
                            // Refunds are checked against orders that are already written off, so
                            // this pass is gated by the same AutoWriteOffOrder option.
                            SyncRefundOrders(branch, options);
                        }
                    }
                    lastRefundOrderSyncTime = DateTime.Now;
                }
                _lastAliveSyncTime = DateTime.Now;
                // The hourly retry pass runs for each branch whose own options have
                // AutoWriteOffOrder on.
                if (DateTime.Now.Subtract(lastProcessUncompleteOrdersTime).TotalHours >= uncompletedOrdersProcessPeriodHours)
                {
                    //处理核销异常的单据
                    {
                        foreach (var branch in allBranches.Where(a => a.Initialized))
                        {
                            _lastAliveSyncTime = DateTime.Now;
                            // Branches without options, or with AutoWriteOffOrder off, are skipped.
                            if (!tenantOptions.TryGetValue(branch.tenant_id, out options) || !options.AutoWriteOffOrder)
                                continue;
                            // Orders are retried before refunds for the same branch, with the same
                            // options.
                            ProcessUncompletedOrder(branch, options);
                            if (options != null)
                                ProcessUncompletedRefundOrder(branch, options);

                        }
                        lastProcessUncompleteOrdersTime = DateTime.Now;
                    }
                }

                _lastAliveSyncTime = DateTime.Now;
                }
                catch (Exception ex)
                {
                    // Exceptions inside the Sync and Process methods are mostly caught there. This
                    // catch handles failures that escape them, such as those thrown by
                    // EnsureStartItemSync or the options lookups.
                    Logger?.Error("美团同步服务", ex);
                }
                //睡眠1分钟
                Logger?.Info("美团同步服务", "等待下一次同步循环");
                // Sleeps in one-second slices for 60 seconds in total. The heartbeat is not
                // refreshed during the sleep, which IsRunning's 60-minute window easily covers.
                for (int i = 0; i < 60; i++)
                    Thread.Sleep(1000);
                _lastAliveSyncTime = DateTime.Now;
            }
            #endregion
        }

        /// <summary>
        /// Loads branches and their tenant options and replaces the cached dictionaries. Returns
        /// false when the options cannot be loaded; branches and branchesDic have already been
        /// replaced by then, but tenantOptions has not.
        /// </summary>
        public bool InitBranchOptions()
        {

            allBranches = DbProvider.GetMeituanBranches();

            foreach (var item in allBranches)
            {
                // Empty tenant ids keep BranchKey lookups and tenantOptions lookups consistent
                // with GetMeituanBranchInfoFromCache, which makes the same replacement.
                if (item.tenant_id == null) item.tenant_id = string.Empty;
            }

            // ToDictionary throws ArgumentException if two branches share a tenant and branch
            // number. When RunService calls this method, that exception is outside the loop's try,
            // so the service thread ends.
            branchesDic = CreateConcurrentDictionary(allBranches.ToDictionary(a => new BranchKey(a.tenant_id, a.branch_no), a => a));


            // The returned dictionary is keyed by tenant id: every consumer looks options up with
            // branch.tenant_id.
            AjaxResult<Dictionary<string, MeituanClientOptions>> allOptionsResp = DbProvider.LoadAllOptions(allBranches);
            if (!allOptionsResp.Succed)
            {
                Logger?.Info("InitBranchOptions Failed", allOptionsResp.Message);
                return false;
            }
            // Changes the loaded option objects themselves before they are wrapped, so write-offs
            // always see a salesman value when a default exists.
            foreach (var item in allOptionsResp.Data.Values)
            {
                if (string.IsNullOrEmpty(item.AutoWriteOffSaleMan))
                    item.AutoWriteOffSaleMan = DefaultWriteOffSaleMan;
            }
            tenantOptions = CreateConcurrentDictionary(allOptionsResp.Data);
            return true;

        }

        /// <summary>
        /// Reports whether the loop is alive. For example, with the last heartbeat at 10:00, the
        /// method returns true at 10:59 and false from 11:00.
        /// </summary>
        public bool IsRunning()
        {
            if (!Intialized) return false;
            return DateTime.Now.Subtract(_lastAliveSyncTime).TotalMinutes < 60;
        }

        /// <summary>
        /// Queues a fresh item download for an initialized branch. A success result means only that
        /// the request is queued; the loop starts the download within about a minute.
        /// </summary>
        public AjaxResult SyncItems(string tenantId, string branch_no)
        {
            if (string.IsNullOrEmpty(branch_no))
            {
                return AjaxResult.CreateFaild("未指定要同步的门店");
            }
            TOBPBranchInfo branch = GetMeituanBranchInfoFromCache(tenantId, branch_no);
            if (branch == null)
            {
                return AjaxResult.CreateFaild("不存在的门店" + branch_no + "或者该门店没有设置美团ID");
            }
            // Uninitialized branches already have their initial download run by the loop's first
            // phase, so a manual request is refused.
            if (!branch.Initialized)
            {
                return AjaxResult.CreateFaild("后台正在进行美团初始化同步中，请等待");
            }
            lock (itemSyncLocker)
            {
                // The key text must match branch.Key, which the loop uses to find requests.
                // string.Format turns a null tenantId into an empty string, so tenant null and
                // branch "001" give "_001".
                if (BranchesNeedToSyncItems.Contains(string.Format("{0}_{1}", tenantId, branch_no)))
                {
                    return AjaxResult.CreateFaild("当前门店已有商品同步任务执行中，请等待");
                }
                TOBPItemSyncInfo syncInfo = branch.GetItemSyncObject(JsonSerializer);
                // A task in any status other than UserMapping is still downloading or mapping
                // automatically, and starting another would collide with it.
                if (syncInfo != null && syncInfo.Current != null && syncInfo.Current.Status != TOBPItemSyncStatus.UserMapping)
                {
                    return AjaxResult.CreateFaild("当前正在从美团下载商品，请等待");
                }
                if (syncInfo != null && syncInfo.Current != null && syncInfo.Current.Status == TOBPItemSyncStatus.UserMapping)
                {
                    // A task waiting for manual mapping is closed first: PrevSyncTime takes its
                    // start time and Current is cleared, which lets the loop's EnsureStartItemSync
                    // open a new batch.
                    var syncResp = IgnoreItemMatch(branch);
                    if (!syncResp.Succed)
                    {
                        return AjaxResult.CreateFaild("执行错误:" + syncResp.Message);
                    }
                }
                // Added under the lock, after the checks above, so one branch has at most one
                // pending entry.
                BranchesNeedToSyncItems.Add(string.Format("{0}_{1}", tenantId, branch_no));
                var resp = AjaxResult.CreateSucced();
                resp.Message = "已经提交下载命令到后台，即将开始下载";
                return resp;
            }
        }



        /// <summary>
        /// User action that ends a mapping task. The downloaded batch is inserted with
        /// InsertDownloadReparedMeituanItems first and the task is closed afterwards. If the insert
        /// throws, the task stays in UserMapping and an error is returned.
        /// </summary>
        public AjaxResult IgnoreItemMatch(string tenantId, string branch_no)
        {

            TOBPBranchInfo branch = GetMeituanBranchInfoFromCache(tenantId, branch_no);
            if (branch == null)
            {
                return AjaxResult.CreateFaild("不存在的门店" + branch_no + "或者该门店没有设置美团ID");
            }
            TOBPItemSyncInfo syncInfo = branch.GetItemSyncObject(JsonSerializer);
            if (syncInfo != null && syncInfo.Current != null && syncInfo.Current.Status == TOBPItemSyncStatus.UserMapping)
            {

                try
                {
                    DbProvider.InsertDownloadReparedMeituanItems(branch, syncInfo.Current.BatchNo);
                }
                catch (Exception ex)
                {
                    return AjaxResult.CreateFaild("发生异常: " + ex.Message);
                }
                // Delegates to the private overload, which persists the closed state with retries.
                return IgnoreItemMatch(branch);

            }
            else
            {
                return AjaxResult.CreateFaild("当前门店没有处于下载中的任务");
            }
        }

        /// <summary>
        /// Returns the items of one order for display, downloading the order from Meituan when the
        /// local copy is missing or not in status "8". The result is an anonymous object with
        /// Succed, Message and, on success, Items.
        /// </summary>
        public object QueryOrderDetailsById(string tenantId, string branch_no, string order_id)
        {
            try
            {
                // Only tenant and branch number are set on this temporary branch, to choose the
                // connection. The full branch is then read from the database, not from the cache,
                // so branches missing from branchesDic also work.
                using (IDbConnection cn = DbProvider.GetConnection(new TOBPBranchInfo() { tenant_id = tenantId, branch_no = branch_no }))
                {
                    cn.Open();

                    var branch = DbProvider.QueryMeituanBranchInfo(tenantId, branch_no);
                    if (branch == null)
                    {
                        return new { Succed = false, Message = "门店" + branch_no + "不存在" };
                    }

                    AjaxResult<TOBPOrder> dbOrderResp = DbProvider.GetPlatformOrder(cn, branch, order_id);
                    if (!dbOrderResp.Succed)
                    {
                        return new { Succed = false, Message = "数据库查找订单" + order_id + "时异常:" + dbOrderResp.Message };
                    }

                    TOBPOrder dbOrder = dbOrderResp.Data;

                    // A stored order in status "8" is used as it is. Any other case needs the
                    // latest details from Meituan.
                    if (dbOrder == null || dbOrder.order_status != "8")
                    {
                        OrderDetailsDownloadResponse resp = MeituanAPI.DownloadOrderDetail(branch, order_id);
                        if (resp.Status == OrdeResponseStatus.Expired)
                        {
                            return new { Succed = false, Message = "订单" + order_id + "超出查询范围，美团平台禁止查询该单明细" };
                        }
                        if (resp.Status == OrdeResponseStatus.NetError)
                        {
                            return new { Succed = false, Message = "核销美团订单时发生网络错误:" + resp.msg };
                        }
                        if (resp.Status == OrdeResponseStatus.RespError)
                        {
                            return new { Succed = false, Message = "核销美团订单时, 美团返回错误:" + resp.msg };
                        }
                        if (resp.order == null)
                        {
                            return new { Succed = false, Message = "未下载到订单:" + order_id };
                        }
                        dbOrder = resp.order;
                        //美团直接取消的单也要删除
                        if (dbOrder.order_status == "9")
                        {
                            // The message for status "9" reports a cancelled order, and the local
                            // copy is deleted so the later passes no longer pick it up.
                            DbProvider.DeletePlatformOrder(cn, branch, dbOrder.order_id);
                            return new { Succed = false, Message = "美团订单" + order_id + "处于取消状态，不可核销" };
                        }

                        // The downloaded order is saved before parsing, so later passes can work
                        // from the stored JSON.
                        AjaxResult saveResult = DbProvider.SavePlatformOrder(cn, branch, dbOrder);
                        if (!saveResult.Succed)
                        {
                            return new { Succed = false, Message = "保存订单到数据库失败:" + saveResult.Message };
                        }
                    }
                    //尚未完成，不做任何核销
                    if (dbOrder.order_status != "8")
                    {
                        // Reported as success because nothing has failed: the order just is not in
                        // status "8" yet, and the service writes it off on a later pass.
                        return new { Succed = true, Message = "订单" + order_id + "处于未完成状态，一旦该单完成，凌云中间件会自动核销该订单" };
                    }
                    // ParseOrder never reads the options argument, so passing null is enough for
                    // this lookup path.
                    OrderParseResult orderParseResult = ParseOrder(cn, branch, null, dbOrder.order_id, dbOrder.json);
                    if (!orderParseResult.Succed || orderParseResult.MeituanOrder == null)
                    {

                        return new { Succed = false, Message = "查询订单异常:" + orderParseResult.Message };

                    }


                    MeituanOrderItem[] items = orderParseResult.MeituanOrder.GetDetails(JsonSerializer);
                    // An order in status "8" that has no items is reported as a failure rather
                    // than as an empty list.
                    if (items == null || items.Count() == 0)
                    {
                        return new { Succed = false, Message = "订单详情为空" };
                    }
                    List<object> orderItems = new List<object>();
                    foreach (var item in items)
                    {
                        // Projects only the display fields and trims the sku id.
                        orderItems.Add(new
                        {
                            sku_id = item.sku_id.Trim(),
                            name = item.name,
                            price = item.price,
                            actual_price = item.actual_price,
                            quantity = item.quantity
                        });

                    }
                    return new
                    {
                        Succed = true,
                        Message = "查询订单成功",
                        Items = orderItems
                    };
                }
            }
            catch (Exception ex)
            {
                return new { Succed = false, Message = "查询订单异常:" + ex.Message };
            }

        }

        /// <summary>
        /// Public write-off of one order by number, after checking the inputs and that the branch
        /// and its tenant options are loaded.
        /// </summary>
        public object WriteoffMeituanOrder(string tenantId, string branch_no, string sheet_no)
        {
            if (string.IsNullOrEmpty(sheet_no))
            {
                return new
                {
                    Succed = false,
                    Message = "核销失败，没有传入美团订单号"
                };
            }

            if (string.IsNullOrEmpty(branch_no))
            {
                return new
                {
                    Succed = false,
                    Message = "核销失败，没有传入门店编号"
                };
            }
            TOBPBranchInfo branch = GetMeituanBranchInfoFromCache(tenantId, branch_no);
            if (branch == null)
            {
                return new
                {
                    Succed = false,
                    Message = "门店" + branch_no + "没有开启美团功能"
                };
            }
            MeituanClientOptions options = null;
            // Uses the branch's normalized tenant id, so a null tenantId argument still finds
            // options stored under an empty key.
            if (!tenantOptions.TryGetValue(branch.tenant_id, out options))
            {
                return new
                {
                    Succed = false,
                    Message = "未加载到租户" + tenantId + "的美团选项"
                };
            }
            return WriteoffMeituanOrder(branch, options, sheet_no);


        }

        /// <summary>
        /// Applies manual sku mappings: each requested item is pushed to Meituan with UpdateSku,
        /// the items that succeeded are saved locally, and when every item succeeded the batch is
        /// inserted and the task may close.
        /// </summary>
        public AjaxResult MatchItems(UserItemMatchRequest req)
        {
            Logger?.Info("开始匹配商品", JsonSerializer.SerializeObject(req));
            TOBPBranchInfo branch = GetMeituanBranchInfoFromCache(req.tenantId, req.branch_no);
            if (branch == null)
            {
                Logger?.Info("开始匹配商品", "商户映射失败，branch不能空");
                return AjaxResult.CreateFaild("商户映射失败，branch不能空");
            }
            List<SkuMap> mapResult = new List<SkuMap>();
            foreach (var item in req.items)
            {
                // The sku id is trimmed and the branch's Meituan store code is set on the request
                // item before sending, so callers need not fill it.
                item.sku_id = item.sku_id.Trim();
                item.app_poi_code = branch.app_poi_code;
                var resp = MeituanAPI.UpdateSku(item);
                if (resp.Succed)
                {
                    mapResult.Add(new SkuMap() { com_no = item.sku_com_no, sku_code = item.sku_id });
                }
                else
                {
                    Logger?.Info("匹配商品异常:", item.sku_id + resp.Message);
                }
            }
            Logger?.Info("匹配商品", "将对应关系保存到本地表tobp_sync_sku");
            // Successful mappings are saved even when some items failed, so a later call only
            // needs to resend the failed ones.
            var saveResp = DbProvider.SaveSkuMapResult(branch, mapResult);
            if (!saveResp.Succed)
            {
                Logger.Error("SaveMapResult异常" + JsonSerializer.SerializeObject(mapResult), saveResp.Message);
                return AjaxResult.CreateFaild("保存商品映射失败: " + saveResp.Message);
            }

            // The batch insert and the UserMapping check happen only when every requested item was
            // mapped. With partial success the task stays open.
            if (mapResult.Count() == req.items.Count())
            {
                var succResult = AjaxResult.CreateSucced();
                succResult.Message = string.Format("商品映射成功，共{0}条记录", mapResult.Count());

                try
                {

                    // If the insert or the check throws, the caller gets a failure message
                    // although the sku mappings are already saved on both sides.
                    try
                    {
                        DbProvider.InsertDownloadReparedMeituanItems(branch, req.batch_no);
                        TryProcessUserMapping(branch);
                    }
                    catch (Exception ex)
                    {
                        return AjaxResult.CreateFaild("发生异常: " + ex.Message);
                    }
                }
                catch
                {
                    //忽略异常，因为映射结果已经对用户发生影响
                }
                return succResult;
            }
            else if (mapResult.Count() == 0)
            {
                return AjaxResult.CreateFaild("商户映射全部失败，请参考中间件美团日志");
            }
            else
            {
                // For example, ten requested items with seven mapped give a message reporting 7
                // successes and 3 failures.
                return AjaxResult.CreateFaild(string.Format("商户映射成功{0}条，失败{1}条. 失败原因请查看中间件美团日志", mapResult.Count(), req.items.Count() - mapResult.Count()));
            }
        }

        /// <summary>
        /// Asks the database provider to start a stock and price upload for the branch. Returns
        /// false when the branch is not in the cache.
        /// </summary>
        public bool StartUploadStockAndPrice(string tenantId, string branch_no)
        {
            TOBPBranchInfo branch = GetMeituanBranchInfoFromCache(tenantId, branch_no);
            if (branch == null)
            {
                return false;
            }
            return DbProvider.StartUploadStockAndPrice(branch).Succed;
        }


        #region 私有实现

        /// <summary>
        /// Current time in milliseconds since the Unix epoch, in UTC. CreateSpuSkuId uses it as the
        /// text of new spu codes.
        /// </summary>
        private long GetUnixTimestamp()
        {

            DateTime now = DateTime.Now.ToUniversalTime();
            TimeSpan ts = now - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return (long)ts.TotalMilliseconds;
        }
        /// <summary>
        /// Whole seconds between a local time and the Unix epoch expressed in local time. In UTC+8
        /// the epoch reads 1970-01-01 08:00 locally, so a local time of 08:00:10 on that day gives
        /// 10. The cast drops fractional seconds.
        /// </summary>
        private long GetUnixTimestamp(DateTime time)
        {
            return (long)(time - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1))).TotalSeconds;
        }

        /// <summary>
        /// Makes sure the branch has sync info and a current task. A new task starts downloading
        /// from page 0 with a batch number made from the local time to the second. An existing task
        /// is left as it is, to resume where it stopped. The database is written only when
        /// something changed.
        /// </summary>
        private void EnsureStartItemSync(TOBPBranchInfo branch)
        {
            bool change = false;
            if (branch.GetItemSyncObject(JsonSerializer) == null)
            {
                branch.SetItemSyncObject(new TOBPItemSyncInfo() { PrevSyncTime = null });
                change = true;
            }

            if (branch.GetItemSyncObject(JsonSerializer).Current == null)
            {
                branch.GetItemSyncObject(JsonSerializer).Current = new TOBPItemSyncTaskInfo()
                {
                    BatchNo = DateTime.Now.ToString("yyMMddHHmmss"),
                    StartTime = DateTime.Now,
                    CompletedPages = 0,
                    Status = TOBPItemSyncStatus.ItemSync
                };
                change = true;
            }
            if (change)
            {
                branch.UpdateItemSyncJson(JsonSerializer);
                DbProvider.UpdateItemSyncStatus(branch, branch.item_sync_info);
            }

        }

        /// <summary>
        /// Closes a UserMapping task: the task's start time becomes PrevSyncTime, which later
        /// counts the branch as initialized, and Current is cleared. Persisting is attempted up to
        /// nine times, one second apart.
        /// </summary>
        private AjaxResult IgnoreItemMatch(TOBPBranchInfo branch)
        {
            TOBPItemSyncInfo syncInfo = branch.GetItemSyncObject(JsonSerializer);
            if (syncInfo != null && syncInfo.Current != null && syncInfo.Current.Status == TOBPItemSyncStatus.UserMapping)
            {
                syncInfo.PrevSyncTime = syncInfo.Current.StartTime;
                syncInfo.Current = null;
                // The in-memory state and its JSON are changed before the database write, so they
                // stay closed even if every write attempt fails.
                branch.UpdateItemSyncJson(JsonSerializer);
                int retryTime = 0;
                while (true)
                {
                    try
                    {
                        DbProvider.UpdateItemSyncStatus(branch, branch.item_sync_info);
                        var succResp = AjaxResult.CreateSucced();
                        succResp.Message = "完成操作，本次下载设置为结束";
                        return succResp;
                    }
                    catch (Exception ex)
                    {
                        retryTime++;
                        // retryTime reaches 9 on the ninth failed write, so the ninth failure
                        // returns the error after about eight seconds of waiting.
                        if (retryTime > 8)
                        {
                            return AjaxResult.CreateFaild("发生异常: " + ex.Message);
                        }
                        Thread.Sleep(1000);
                        continue;
                    }
                }

            }
            else
            {
                return AjaxResult.CreateFaild("当前门店没有处于下载中的任务");
            }
        }
        /// <summary>
        /// Closes a mapping task that has nothing left to match. The unmatched check is tried up to
        /// four times, 500 ms apart; after the fourth failure the method gives up silently and the
        /// loop checks again next minute.
        /// </summary>
        private void TryProcessUserMapping(TOBPBranchInfo branch)
        {
            int retryCount = 0;
            AjaxResult<bool> resp = default(AjaxResult<bool>);
            while (true)
            {
                resp = DbProvider.HasUnMatchedMeituanItems(branch);
                if (resp.Succed) break;
                // retryCount counts failures: failures one to three sleep and retry, and the
                // fourth returns.
                if (++retryCount > 3) return;

                Thread.Sleep(500);
            }

            if (!resp.Data)
            {
                // Calls the public overload, which inserts the batch before closing the task.
                IgnoreItemMatch(branch.tenant_id, branch.branch_no);
            }
        }

        /// <summary>
        /// Automatic mapping step. If AutoMapByUpc is on, candidate skus are read in pages of 200
        /// and each is pushed to Meituan. Then the task moves to UserMapping, and it is closed
        /// straight away when nothing remains unmatched.
        /// </summary>
        private AjaxResult ProcessAutoMap(TOBPBranchInfo branch, MeituanClientOptions options)
        {
            try
            {
                if (options.AutoMapByUpc)
                {
                    int failCount = 0;
                    long lastMaxCompleteNo = 0;
                    while (true)
                    {
                        _lastAliveSyncTime = DateTime.Now;
                        // Failures add up across pages and are checked at the top of each page.
                        // Two failures on the first page end the method at the next page. The
                        // status stays AutoMapping, so the loop reruns this step later.
                        if (failCount > 1)
                        {
                            return AjaxResult.CreateFaild("自动映射商品异常");
                        }
                        var dbResp = DbProvider.GetAutoMapableSkus(branch, lastMaxCompleteNo, 200);
                        if (!dbResp.Succed)
                        {
                            return AjaxResult.CreateFaild(dbResp.Message);
                        }

                        TOBPAutoMapInfo[] items = dbResp.Data;
                        if (items.Length == 0) break;
                        // The largest com_no of this page is the cursor for the next
                        // GetAutoMapableSkus call. An empty page ends the paging.
                        lastMaxCompleteNo = dbResp.Data.Max(a => a.com_no);
                        List<SkuMap> mapResult = new List<SkuMap>();
                        foreach (var item in items)
                        {
                            UpdateAppFoodCodeByNameAndSpecRequest req = new UpdateAppFoodCodeByNameAndSpecRequest()
                            {
                                app_poi_code = branch.app_poi_code,
                                name = item.item_name,
                                category_name = item.cat_name,
                                spec = item.spec,
                                sku_id = item.item_no,
                            };

                            var resp = MeituanAPI.UpdateSku(req);
                            if (resp.Succed)
                            {
                                mapResult.Add(new SkuMap() { com_no = item.sku_com_no, sku_code = item.item_no });
                            }
                            else
                            {
                                failCount++;
                                Logger?.Error("ProcessAutoMap.MeituanAPI.UpdateSku异常", item.item_no + " " + resp.Message);

                            }
                        }
                        // Successful mappings are saved page by page. A save failure is only
                        // logged, and paging continues.
                        var saveResp = DbProvider.SaveSkuMapResult(branch, mapResult);
                        if (!saveResp.Succed)
                        {
                            Logger?.Error("SaveMapResult异常" + JsonSerializer.SerializeObject(mapResult), saveResp.Message);
                        }
                    }
                }
                #region 完成商品下载
                // Status change, persistence and batch insert happen in this order. If one of them
                // throws, the catch returns failure with the status already persisted as far as it
                // got.
                branch.GetItemSyncObject(JsonSerializer).Current.Status = TOBPItemSyncStatus.UserMapping;
                branch.UpdateItemSyncJson(JsonSerializer);
                DbProvider.UpdateItemSyncStatus(branch, branch.item_sync_info);
                DbProvider.InsertDownloadReparedMeituanItems(branch, branch.GetItemSyncObject(JsonSerializer).Current.BatchNo);
                #endregion

                bool has = false;
                bool checkSucced = false;
                int retry = 0;
                // Up to eight immediate attempts to learn whether unmatched items remain, with no
                // delay between them.
                do
                {
                    var checkUnMatchedItemResp = DbProvider.HasUnMatchedMeituanItems(branch);
                    if (checkUnMatchedItemResp.Succed)
                    {
                        has = checkUnMatchedItemResp.Data;
                        checkSucced = true;
                        break;
                    }
                    retry++;

                } while (retry < 8);

                if (!checkSucced)
                    Thread.Sleep(100);
                if (!has)
                {
                    this.IgnoreItemMatch(branch);
                }
                return AjaxResult.CreateSucced();
            }
            catch (Exception ex)
            {
                Logger.Error("美团" + branch.branch_no + "--" + branch.app_poi_code + " ProcessAutoMap异常", ex);
                return AjaxResult.CreateFaild(ex.Message);
            }
        }

        /// <summary>
        /// Creates spu codes for downloaded items that lack one, in pages of 200. Afterwards it
        /// moves the task to AutoMapping, inserts the batch and continues straight into
        /// ProcessAutoMap. A failure returns early with the status still CreateSpuSkuId, so the
        /// loop runs this step again.
        /// </summary>
        private AjaxResult CreateSpuSkuId(TOBPBranchInfo branch, MeituanClientOptions options)
        {
            try
            {
                long lastMaxComNo = 0;
                while (true)
                {
                    var dbResp = DbProvider.GetNoSpuItems(branch, lastMaxComNo, 200);
                    if (!dbResp.Succed)
                    {
                        return AjaxResult.CreateFaild(dbResp.Message);
                    }
                    TOBPTempSpu[] items = dbResp.Data;
                    if (items.Length == 0)
                    {
                        break;
                    }
                    // Cursor for the next GetNoSpuItems page, taken from the largest com_no in
                    // this page.
                    lastMaxComNo = dbResp.Data.Max(a => a.com_no);
                    try
                    {
                        using (IDbConnection cn = DbProvider.GetConnection(branch))
                        {
                            cn.Open();
                            foreach (var item in items)
                            {
                                // Items that already have a spu code are skipped, and so are items
                                // whose UpdateSpu call failed, which remain without a code for the
                                // next run.
                                if (string.IsNullOrEmpty(item.spu_code))
                                {
                                    // A new code is the current Unix time in milliseconds, as
                                    // text.
                                    string spu_code = GetUnixTimestamp().ToString();
                                    UpdateAppFoodCodeByNameAndSpecRequest req = new UpdateAppFoodCodeByNameAndSpecRequest()
                                    {
                                        app_poi_code = branch.app_poi_code,
                                        name = item.item_name,
                                        category_name = item.cat_name,
                                        app_spu_code = spu_code,
                                    };
                                    var resp = MeituanAPI.UpdateSpu(cn, branch, req, item);
                                    if (resp.Succed)
                                    {
                                        // The code is stored locally only after Meituan accepted
                                        // it, so local rows and the platform agree.
                                        DbProvider.UpdateSpu(cn, branch, item.com_no, req.app_spu_code);
                                    }
                                }
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("CreateSpuSkuId", ex);
                        return AjaxResult.CreateFaild(ex.Message);
                    }

                }
                #region 完成Spu下载
                branch.GetItemSyncObject(JsonSerializer).Current.Status = TOBPItemSyncStatus.AutoMapping;
                branch.UpdateItemSyncJson(JsonSerializer);
                DbProvider.UpdateItemSyncStatus(branch, branch.item_sync_info);
                DbProvider.InsertDownloadReparedMeituanItems(branch, branch.GetItemSyncObject(JsonSerializer).Current.BatchNo);
                #endregion
                return ProcessAutoMap(branch, options);

            }
            catch (Exception ex)
            {
                Logger.Error("美团" + branch.branch_no + "--" + branch.app_poi_code + " CreateSpuSkuId异常", ex);
                return AjaxResult.CreateFaild(ex.Message);
            }
        }

        /// <summary>
        /// Dispatches an item sync task by its stored status: UserMapping has nothing to do,
        /// CreateSpuSkuId and AutoMapping resume those steps, and any other status downloads pages.
        /// The caller must make sure the sync info and its Current task exist.
        /// </summary>
        private AjaxResult SyncItemsByBranch(TOBPBranchInfo branch, MeituanClientOptions options)
        {
            TOBPItemSyncInfo syncInfo = branch.GetItemSyncObject(JsonSerializer);
            if (syncInfo.Current.Status == TOBPItemSyncStatus.UserMapping)
            {
                return AjaxResult.CreateFaild("美团商品同步中..");
            }
            if (syncInfo.Current.Status == TOBPItemSyncStatus.CreateSpuSkuId)
            {
                return CreateSpuSkuId(branch, options);
            }
            else if (syncInfo.Current.Status == TOBPItemSyncStatus.AutoMapping)
            {
                return ProcessAutoMap(branch, options);
            }

            try
            {
                // Resumes after the last stored page. For example, CompletedPages of 3 restarts
                // the download at page 4.
                int pageNO = syncInfo.Current.CompletedPages + 1;
                Stopwatch watch = new Stopwatch();
                while (true)
                {
                    _lastAliveSyncTime = DateTime.Now;
                    watch.Reset();
                    watch.Start();
                    AjaxResult<List<TOBPTempSpu>> downloadResult = MeituanAPI.DownloadItems(branch, pageNO);
                    if (!downloadResult.Succed)
                    {
                        return AjaxResult.CreateFaild(downloadResult.Message);
                    }
                    List<TOBPTempSpu> tempSpus = downloadResult.Data;

                    // Only non-empty pages are written. The third argument is true only for page
                    // 1.
                    if (tempSpus.Count > 0)
                        //保存至数据库
                        DbProvider.InsertSyncItems(branch, tempSpus, pageNO <= 1);

                    // A page of fewer than 200 items is the last. If the final page holds exactly
                    // 200, one more request returns 0 items, and that empty page ends the
                    // download.
                    bool lastPage = tempSpus.Count < 200;

                    // Progress is persisted after every page, so a restart continues after the
                    // last page that was stored.
                    syncInfo.Current.CompletedPages = pageNO;
                    syncInfo.Current.CompletedItems += downloadResult.Data.Count;

                    if (lastPage)
                    {
                        syncInfo.Current.Status = TOBPItemSyncStatus.CreateSpuSkuId;
                    }
                    branch.UpdateItemSyncJson(JsonSerializer);
                    DbProvider.UpdateItemSyncStatus(branch, branch.item_sync_info);

                    if (lastPage)
                    {
                        break;
                    }
                    watch.Stop();
                    // Keeps each page cycle, download and database writes included, to at least
                    // about 51 ms. For example, after 20 ms it sleeps 31 ms.
                    if (watch.ElapsedMilliseconds < 50)
                        Thread.Sleep((int)(51 - watch.ElapsedMilliseconds));
                    pageNO++;
                }

                // Once the last page is stored, spu creation starts in the same call, and
                // auto-mapping follows.
                return CreateSpuSkuId(branch, options);
            }
            catch (Exception ex)
            {
                Logger.Error("美团" + branch.branch_no + "--" + branch.app_poi_code + "SyncItemsByBranch异常", ex);
                return AjaxResult.CreateFaild(ex.Message);
            }
        }



        /// <summary>
        /// Uploads branch stock to Meituan. In incremental mode it first sends rows already
        /// pending, then prepares new changes after the stored cursors, then sends again. A full
        /// sync skips the first send and prepares with cursors of 0. Any -1 or failed prepare
        /// returns false.
        /// </summary>
        private bool UploadBranchStock(TOBPBranchInfo branch, MeituanClientOptions options, bool forceFullSync = false)
        {
            if (string.IsNullOrEmpty(branch.app_poi_code))
                return false;

            int inoutSheetNo = 0;
            int saleflowComNo = 0;
            if (!forceFullSync)
            {
                // A missing cursor counts as 0, the same value a full sync uses.
                inoutSheetNo = branch.inout_sheet_no.HasValue ? branch.inout_sheet_no.Value : 0;
                saleflowComNo = branch.saleflow_com_no.HasValue ? branch.saleflow_com_no.Value : 0;
            }

            if (!forceFullSync && DoUploadBranchStock(branch, options) == -1) return false;
            if (!DbProvider.PrepareMeituanBranchStockForUpload(branch, options.ExcludeClassesOnStockSync, forceFullSync, inoutSheetNo, saleflowComNo)) return false;
            return DoUploadBranchStock(branch, options) != -1;

        }
        /// <summary>
        /// Sends pending stock rows grouped by spu code in batches of 50 spus. Returns -1 on a
        /// query, upload or record failure, 0 when nothing is pending, otherwise the number of sku
        /// rows.
        /// </summary>
        private int DoUploadBranchStock(TOBPBranchInfo branch, MeituanClientOptions options)
        {

            string str_exlude_cats = options.ExcludeClassesOnStockSync == null ? "" : options.ExcludeClassesOnStockSync;
            string logMessage = string.Empty;
            using (IDbConnection cn = DbProvider.GetConnection(branch))
            {
                AjaxResult<SkuStockInfo[]> getResp = DbProvider.QueryInventoryChangedList(cn, branch, str_exlude_cats);
                if (!getResp.Succed)
                    return -1;
                SkuStockInfo[] itemsToSync = getResp.Data;
                if (itemsToSync.Length == 0)
                {
                    Logger.Info("美团" + branch.branch_no + "--" + branch.app_poi_code, "没有要上传的库存, 完成");

                    return 0;
                }
                // Groups rows by spu, since each upload entry is one spu with its skus.
                var skuGroups = itemsToSync.GroupBy(a => a.spu_code).Select(a => new KeyValuePair<string, SkuStockInfo[]>(a.Key, a.ToArray())).ToArray();
                int totalItems = skuGroups.Length;


                Logger.Info("美团" + branch.branch_no + "--" + branch.app_poi_code, string.Format("共{0}个美团商品要更新库存", totalItems));
                int uploadTimes = 0;

                while (totalItems > 0)
                {
                    uploadTimes++;
                    logMessage = string.Format("第{0}次上传准备数据", uploadTimes);
                    Logger.Info("美团" + branch.branch_no + "--" + branch.app_poi_code, logMessage);
                    // Skip uses the number of groups already handled. With 120 groups the batches
                    // are 50, 50 and 20; on the second round 70 remain, so the batch is
                    // Skip(50).Take(50).
                    var spuSkusGroup = skuGroups.Skip(skuGroups.Length - totalItems).Take(50).ToArray();
                    List<SellStatusUpdateItem> sellStatusChanges = new List<SellStatusUpdateItem>();
                    List<SpuStockSync> spus = new List<SpuStockSync>();
                    foreach (var spuSkus in spuSkusGroup)
                    {
                        // Groups with an empty spu code are not uploaded, but they still count
                        // toward the batch size and the remaining total.
                        if (string.IsNullOrEmpty(spuSkus.Key))
                        {
                            Logger.Info("美团" + branch.branch_no + "--" + branch.app_poi_code, "存在为空的spu_code,忽略这些记录，不上传");
                            continue;
                        }
                        SpuStockSync spu = new SpuStockSync()
                        {
                            app_spu_code = spuSkus.Key,
                            skus = new List<SkuStockSyncItem>()
                        };
                        bool hasStocks = false;
                        foreach (var sku in spuSkus.Value)
                        {

                            // Negative stock goes up as 0, and the int cast drops any fraction, so
                            // 3.7 is sent as "3".
                            if (sku.qty < 0) sku.qty = 0;
                            spu.skus.Add(new SkuStockSyncItem()
                            {
                                sku_id = sku.sku_code,
                                stock = ((int)sku.qty).ToString(),
                            });
                            if (sku.qty > 0) hasStocks = true;

                        }
                        // When AutoShelfWhenHasStock is on, each spu with at least one sku above 0
                        // gets a sell-status update with sell_status 0.
                        if (options.AutoShelfWhenHasStock && hasStocks)
                        {
                            sellStatusChanges.Add(new SellStatusUpdateItem()
                            {
                                app_spu_code = spuSkus.Key
                            });
                        }
                        spus.Add(spu);
                    }
                    logMessage = string.Format("第{0}次上传[更新销售状态]", uploadTimes);
                    if (sellStatusChanges.Count > 0)
                    {
                        int page = 0;
                        while(page < sellStatusChanges.Count)
                        {
                            // Sent in chunks of 200. A stock batch holds at most 50 spus, so this
                            // is one request. Its result is not checked, and the stock upload goes
                            // ahead either way.
                            List<SellStatusUpdateItem> updates = sellStatusChanges.Skip(page).Take(200).ToList();
                            SellStatusUpdateRequest req = new SellStatusUpdateRequest()
                            {
                                app_poi_code = branch.app_poi_code,
                                spu_data = updates,
                                sell_status = 0
                            };
                            MeituanAPI.UpdateSellStatus(branch, req);
                            page += updates.Count;
                        }

                    }
                    logMessage = string.Format("第{0}次上传[上传库存]", uploadTimes);
                    //上传
                    AjaxResult<bool> putResult = MeituanAPI.UploadStockToMeituan(branch, spus);
                    // A failed upload returns at once. Batches uploaded and recorded before it
                    // stay recorded.
                    if (!putResult.Succed)
                    {
                        return -1;
                    }
                    //更新数量
                    totalItems -= spuSkusGroup.Length;

                    // Upload records are saved only when the call reports true in Data. With
                    // false, the batch is left unrecorded while the loop still moves past it.
                    if (putResult.Data)
                    {
                        logMessage = string.Format("第{0}次上传[更新库存上传记录]", uploadTimes); ;
                        var stockResp = DbProvider.SaveSyncedStockRecords(cn, branch, spus);
                        if (!stockResp.Succed)
                        {
                            return -1;
                        }
                    }
                    // A 600 ms pause between batches keeps the API calls paced.
                    Thread.Sleep(600);

                }

                // Counts sku rows, not spu groups.
                return itemsToSync.Length;
            }
        }
        /// <summary>
        /// Same send, prepare, send order as the incremental stock upload, so pending prices go out
        /// before new changes are prepared. There is no full-sync mode.
        /// </summary>
        private bool UploadBranchPrice(TOBPBranchInfo branch, MeituanClientOptions options)
        {
            if (DoUploadBranchPrice(branch, options) == -1) return false;
            using (IDbConnection cn = DbProvider.GetConnection(branch))
            {
                AjaxResult pre_resp = DbProvider.PrepareMeituanBranchPriceForUpload(cn, branch, options);
                if (!pre_resp.Succed)
                {
                    return false;
                }
            }
            return DoUploadBranchPrice(branch, options) != -1;
        }

        private int DoUploadBranchPrice(TOBPBranchInfo branch, MeituanClientOptions options)
        {
            string logMessage = string.Empty;
            // Filters prices with the same ExcludeClassesOnStockSync setting that the stock upload
            // uses.
            string str_exclude_cats = options.ExcludeClassesOnStockSync == null ? "" : options.ExcludeClassesOnStockSync;
            using (IDbConnection cn = DbProvider.GetConnection(branch))
            {
                AjaxResult<SkuPriceInfo[]> getResp = DbProvider.QueryPriceChangedList(cn, branch, str_exclude_cats);
                if (!getResp.Succed)
                    return -1;
                SkuPriceInfo[] itemsToSync = getResp.Data;
                if (itemsToSync.Length == 0)
                {
                    Logger.Info("美团" + branch.branch_no + "--" + branch.app_poi_code, "没有要上传的价格, 完成");

                    return 0;
                }
                // The grouping and batch slicing work as in DoUploadBranchStock: spu groups, 50
                // per batch.
                var skuGroups = itemsToSync.GroupBy(a => a.spu_code).Select(a => new KeyValuePair<string, SkuPriceInfo[]>(a.Key, a.ToArray())).ToArray();
                int totalItems = skuGroups.Length;


                Logger.Info("美团" + branch.branch_no + "--" + branch.app_poi_code, string.Format("共{0}个美团商品要更新价格", totalItems));
                int uploadTimes = 0;
                while (totalItems > 0)
                {
                    uploadTimes++;
                    logMessage = string.Format("第{0}次上传准备价格数据", uploadTimes);
                    Logger.Info("美团" + branch.branch_no + "--" + branch.app_poi_code, logMessage);
                    var spuSkusGroup = skuGroups.Skip(skuGroups.Length - totalItems).Take(50).ToArray();

                    List<SpuPriceSync> spus = new List<SpuPriceSync>();
                    foreach (var spuSkus in spuSkusGroup)
                    {
                        if (string.IsNullOrEmpty(spuSkus.Key))
                        {
                            Logger.Info("美团" + branch.branch_no + "--" + branch.app_poi_code, "存在为空的spu_code,忽略这些记录，不上传");
                            continue;
                        }
                        SpuPriceSync spu = new SpuPriceSync()
                        {
                            app_spu_code = spuSkus.Key,
                            skus = new List<SkuPriceSyncItem>()
                        };

                        foreach (var sku in spuSkus.Value)
                        {                      
                            if (sku.price <= 0) continue; //0或负数价格不上传，美团不支持
                            spu.skus.Add(new SkuPriceSyncItem()
                            {
                                sku_id = sku.sku_code,
                                price = sku.price.ToString("F2")

                            });
                        }
                        spus.Add(spu);
                    }
                    logMessage = string.Format("第{0}次上传价格", uploadTimes);
                    //上传
                    if ( !MeituanAPI.UploadPriceToMeituan(branch, spus).Succed)
                    {
                        return -1;
                    }
                    //更新数量
                    totalItems -= spuSkusGroup.Length;

                    {
                        logMessage = string.Format("第{0}次上传[更新价格上传记录]", uploadTimes);
                        // Records are saved after every successful batch, before the next one, so
                        // a later failure does not resend earlier batches once they are prepared
                        // again.
                        if (!DbProvider.SaveSyncedPriceRecords(cn, branch, spus).Succed)
                        {
                            return -1;
                        }
                    }
                    Thread.Sleep(600);

                }
                return itemsToSync.Length;
            }
        }
        /// <summary>
        /// Writes off one order. Nothing more is done when it is already written off. Otherwise the
        /// details are downloaded when the local copy is missing or not in status "8", a cancelled
        /// order is deleted, and an order in status "8" goes to WriteoffOrder. The result is an
        /// anonymous object with Succed and Message.
        /// </summary>
        private object WriteoffMeituanOrder(TOBPBranchInfo branch, MeituanClientOptions options, string order_id)
        {
            using (IDbConnection cn = DbProvider.GetConnection(branch))
            {
                cn.Open();

                AjaxResult<TOBPOrder> dbOrderResp = DbProvider.GetPlatformOrder(cn, branch, order_id);
                if (!dbOrderResp.Succed)
                {
                    return new
                    {
                        Succed = false,
                        Message = "数据库查找订单" + order_id + "时异常:" + dbOrderResp.Message
                    };
                }
                AjaxResult<bool> writeoffCompleteResp = DbProvider.IsOrderWriteOff(cn, branch, order_id);
                // Only a successful query answering true ends early. If the query fails, the
                // method carries on with the normal path.
                if (writeoffCompleteResp.Succed && writeoffCompleteResp.Data)
                {
                    return new
                    {
                        Succed = true,
                        Message = "美团订单" + order_id + "已经核销完成"
                    };
                }

                TOBPOrder dbOrder = dbOrderResp.Data;

                // A stored order in status "8" is written off from its stored JSON without another
                // download.
                if (dbOrder == null || dbOrder.order_status != "8")
                {
                    OrderDetailsDownloadResponse resp = MeituanAPI.DownloadOrderDetail(branch, order_id);
                    if (resp.Status == OrdeResponseStatus.Expired)
                    {
                        return new
                        {
                            Succed = false,
                            Message = "订单" + order_id + "超出查询范围，美团平台禁止查询该单明细"

                        };
                    }
                    if (resp.Status == OrdeResponseStatus.NetError)
                    {
                        return new
                        {
                            Succed = false,
                            Message = "核销美团订单时发生网络错误:" + resp.msg
                        };
                    }
                    if (resp.Status == OrdeResponseStatus.RespError)
                    {
                        return new
                        {
                            Succed = false,
                            Message = "核销美团订单时, 美团返回错误:" + resp.msg
                        };
                    }
                    if (resp.order == null)
                    {
                        return new
                        {
                            Succed = false,
                            Message = "未下载到订单:" + order_id
                        };
                    }
                    dbOrder = resp.order;
                    if (dbOrder.order_status == "9")
                    {
                        DbProvider.DeletePlatformOrder(cn, branch, dbOrder.order_id);
                        return new
                        {
                            Succed = false,
                            Message = "美团订单" + order_id + "处于取消状态，不可核销"
                        };
                    }
                    AjaxResult saveResult = DbProvider.SavePlatformOrder(cn, branch, dbOrder);
                    if (!saveResult.Succed)
                    {
                        return new
                        {
                            Succed = false,
                            Message = "保存订单到数据库失败:" + saveResult.Message
                        };
                    }
                }
                //尚未完成，不做任何核销
                if (dbOrder.order_status != "8")
                {
                    return new
                    {
                        Succed = true,
                        Message = "订单" + order_id + "处于未完成状态，一旦该单完成，凌云中间件会自动核销该订单"
                    };
                }
                // A failed write-off keeps the saved order and any recorded sku errors, so the
                // hourly retry pass can complete it after mapping is fixed.
                if (!WriteoffOrder(cn, branch, options, dbOrder))
                {
                    return new
                    {
                        Succed = false,
                        Message = "订单核销失败，但已经保存在数据库，请到中间件完成商品匹配后，该单会自动核销"
                    };
                }
                return new
                {
                    Succed = true,
                    Message = "订单核销完成"
                };

            }

        }
        /// <summary>
        /// Pulls order ids day by day, from the stored sync point up to the end of today, saving
        /// new orders and writing off those in status "8". Progress (start time plus vernier
        /// cursor) is saved after each page, so a failure resumes from the last saved point.
        /// Returns false on any API or database failure.
        /// </summary>
        private bool SyncOrders(TOBPBranchInfo branch, MeituanClientOptions options)
        {
            try
            {
                //从数据库读取下次的拉单开始时间
                DateTime nextStartTime = DateTime.MinValue;
                string nextVernier = null;
                // The sync point text holds a start time and a vernier, the paging cursor returned
                // by the order-id query. An unparsed point leaves the start at DateTime.MinValue.
                MeituanOrderSyncPointUtility.ParseOrderSyncPoint(branch.order_sync_point, ref nextStartTime, ref nextVernier);

                if (nextStartTime == DateTime.MinValue)
                {
                    // With no stored point, the sync starts at midnight four days before today.
                    nextStartTime = DateTime.Now.Date.AddDays(-4);
                }
                DateTime now = DateTime.Now;
                // End of today, 23:59:59, so every day up to and including today is visited.
                DateTime latestEndTime = now.Date.AddDays(1).AddSeconds(-1);
                //循环直到nextStartTime > now


                using (IDbConnection cn = DbProvider.GetConnection(branch))
                {
                    cn.Open();
                    DateTime startTime = nextStartTime;
                    while (startTime <= latestEndTime)
                    {
                        DateTime endTime;

                        Logger.Info("同步订单", string.Format("{0}, {1}", startTime, nextVernier));
                        // Past days are queried from the start time to the next midnight; today is
                        // queried up to now. For example, a stored point of 14:00 three days ago
                        // gives 14:00 to the following midnight.
                        bool lasttime = startTime.Date == DateTime.Now.Date;
                        long orderBTime = GetUnixTimestamp(startTime);
                        endTime = lasttime ? DateTime.Now : startTime.Date.AddDays(1);
                        long orderETime = GetUnixTimestamp(endTime);
                        while (true)
                        {
                            GetOrderIdByPageRequest request = new GetOrderIdByPageRequest()
                            {
                                app_poi_code = branch.app_poi_code,
                                start_time = orderBTime,
                                end_time = orderETime,
                                status_list = "1,2,4,8",
                                vernier = nextVernier
                            };

                            AjaxResult<GetOrderIdByPageResponse> resp = MeituanAPI.GetOrderIdsByPage(branch, request);
                            if (!resp.Succed)
                            {
                                return false;
                            }
                            GetOrderIdByPageResponse get_order_resp = resp.Data;

                            bool hasError = get_order_resp.error_list != null && get_order_resp.error_list.Length > 0;
                            bool hasResult = get_order_resp.success_list != null && get_order_resp.success_list.Length > 0;
                            Logger?.Info("订单核销", "hasResult:" + hasResult.ToString());

                            if (hasResult)
                            {

                                string[] platformOrderIds = get_order_resp.success_list.Select(a => a.order_id).ToArray();

                                // Both lookups run before either result is checked. A failure of
                                // either aborts the sync without moving the sync point.
                                var fetchPorder_resp = DbProvider.GetPlatformOrders(cn, branch, platformOrderIds);
                                var getWriteoffedOrders_resp = DbProvider.GetWriteOffOrderIds(cn, branch, platformOrderIds);
                                if (!fetchPorder_resp.Succed)
                                {
                                    Logger.Error(branch.branch_no + "--" + branch.app_poi_code + " GetPlatformOrders异常:", fetchPorder_resp.Message);
                                    return false;
                                }
                                if (!getWriteoffedOrders_resp.Succed)
                                {
                                    Logger.Error(branch.branch_no + "--" + branch.app_poi_code + " GetWriteOffOrders异常:", getWriteoffedOrders_resp.Message);
                                    return false;
                                }
                                // Duplicate order ids in the local results would make ToDictionary
                                // throw, and the outer catch would return false.
                                var ordersDic = fetchPorder_resp.Data.ToDictionary(a => a.order_id, a => a);


                                string[] completedOrders = getWriteoffedOrders_resp.Data;
                                foreach (var meituanOrders in get_order_resp.success_list)
                                {
                                    Logger?.Info("订单核销循环", "order_item:" + meituanOrders.order_id);
                                    TOBPOrder dbOrder = null;
                                    // Orders already marked saved, or already written off, are
                                    // skipped, so rerunning a page does not post an order twice.
                                    if (ordersDic.TryGetValue(meituanOrders.order_id, out dbOrder) && dbOrder.saved_flag)
                                    {
                                        continue;
                                    }
                                    if (completedOrders.Contains(meituanOrders.order_id))
                                    {
                                        continue;
                                    }

                                    Logger?.Info("订单核销循环", "dbOrder.order_status:" + dbOrder?.order_status);
                                    if (dbOrder == null || dbOrder.order_status != "8")
                                    {
                                        OrderDetailsDownloadResponse detailsResp = MeituanAPI.DownloadOrderDetail(branch, meituanOrders.order_id);
                                        Logger?.Info("订单详情下载", "detailsResp.Status:" + detailsResp.Status.ToString());
                                        // Expired orders can no longer be fetched, so they are
                                        // skipped. Network and response errors abort the sync and
                                        // keep the sync point, so the page is requested again next
                                        // time.
                                        if (detailsResp.Status == OrdeResponseStatus.Expired)
                                            continue;
                                        if (detailsResp.Status == OrdeResponseStatus.NetError || detailsResp.Status == OrdeResponseStatus.RespError)
                                        {
                                            Logger?.Error("DownloadOrderDetail异常" + meituanOrders.order_id, detailsResp.msg);
                                            return false;
                                        }
                                        if (detailsResp.order == null)
                                        {
                                            Logger.Error("DownloadOrderDetail未得到订单" + meituanOrders.order_id, "");
                                            continue;
                                        }
                                        dbOrder = detailsResp.order;

                                        // A save failure aborts, because the write-off and later
                                        // retries depend on the stored JSON.
                                        AjaxResult saveOrderResp = DbProvider.SavePlatformOrder(cn, branch, dbOrder);
                                        if (saveOrderResp.Succed)
                                        {
                                            Logger?.Info("DownloadOrderDetail保存订单成功", meituanOrders.order_id);
                                        }
                                        else
                                        {
                                            Logger.Error("DownloadOrderDetail保存订单失败" + meituanOrders.order_id, saveOrderResp.Message);
                                            return false;
                                        }
                                    }

                                    if (dbOrder.order_status == "8")
                                    {

                                        // The result is ignored here. The hourly pass revisits the
                                        // orders that QueryNotSavedOrders returns.
                                        WriteoffOrder(cn, branch, options, dbOrder);

                                    }
                                    else
                                    {
                                        Logger?.Info("订单核销成功", dbOrder.order_time.ToString("yyyy-MM-dd HH:mm:ss") + "的" + dbOrder.order_id);
                                    }

                                }
                            }
                            // Errors reported by the API end the sync after the successful ids
                            // have been processed, without saving the sync point, so the page is
                            // fetched again.
                            if (hasError)
                                return false;
                            bool nextPage = false;
                            bool overstepDay = false;

                            bool hasMore = get_order_resp.success_map != null && get_order_resp.success_map.has_more > 0;
                            string nextMarker = get_order_resp.success_map == null ? "" : get_order_resp.success_map.vernier;
                            if (nextMarker == null) nextMarker = "";
                            if (!hasResult)
                            {

                                // Finishing today stores now as the next start, so a run at 10:05
                                // resumes from 10:05, and returns true at once. Finishing a past
                                // day stores the next midnight with an empty cursor.
                                if (lasttime)
                                {
                                    overstepDay = true;
                                    SaveOrderDownloadState(branch, endTime, "");
                                }
                                else
                                {
                                    SaveOrderDownloadState(branch, startTime.Date.AddDays(1), "");
                                    nextVernier = "";
                                    hasMore = false;
                                }
                            }
                            else if (!hasMore)
                            {
                                // Same choice as the empty-result case: there are no more pages
                                // for this window.
                                if (lasttime)
                                {
                                    overstepDay = true;
                                    SaveOrderDownloadState(branch, endTime, "");
                                }
                                else
                                {
                                    SaveOrderDownloadState(branch, startTime.Date.AddDays(1), "");
                                    nextVernier = "";
                                }
                            }
                            else if (!string.IsNullOrEmpty(nextMarker))
                            {
                                // More pages exist: the same start time is kept with the new
                                // cursor, so a restart continues from this page.
                                SaveOrderDownloadState(branch, startTime, nextMarker);
                                nextVernier = nextMarker;
                            }
                            // Only today's window returns here. A finished past day breaks out to
                            // the next day.
                            if (overstepDay)
                                return true;
                            else if (!hasMore)
                                break;

                        }
                        // Later days start at midnight, whatever the time of the stored start
                        // point.
                        startTime = startTime.Date.AddDays(1);

                    }
                    return true;
                }

            }
            catch (Exception ex)
            {
                Logger.Error("SyncOrders", ex);
                return false;
            }
        }






        /// <summary>
        /// Looks for refunds on orders in status "8" from the last two days. Their stored refund
        /// records and written-off refund ids are loaded, then each order's refund JSON is
        /// downloaded and parsed. Changed records are saved, refunds not yet written off are
        /// posted, and a record is marked complete once all its refunds are done. The log is built
        /// up and written once in finally.
        /// </summary>
        private bool SyncRefundOrders(TOBPBranchInfo branch, MeituanClientOptions options)
        {
            StringBuilder strLog = new StringBuilder("开始退货单同步").AppendLine();
            try
            {


                // Two days back from the current moment, not from midnight.
                DateTime dateTime = DateTime.Now.AddDays(-2);
                using (IDbConnection cn = DbProvider.GetConnection(branch))
                {
                    // 获取指定天数前的已核销订单
                    var platformOrders = DbProvider.QueryPlatformOrdersByMinTime(cn, branch, "8", dateTime);
                    // Failures to read the orders or records end the pass. Failures for a single
                    // order only skip that order.
                    if (!platformOrders.Succed)
                    {
                        strLog.AppendLine("读取原已核销订单异常" + platformOrders.Message);
                        return false;
                    }

                    // Each order's source key finds its stored refund record.
                    var dbRefundOrders = DbProvider.QueryRefundOrders(cn, branch, platformOrders.Data.Select(a => TOBPRefundOrder.GetSrcOrderKey(a)).ToArray());
                    if (!dbRefundOrders.Succed)
                    {
                        strLog.AppendLine("读取退货单下载记录异常" + dbRefundOrders.Message);
                        return false;
                    }

                    // 读取查询刚写入的退货单下载记录，得到已核销物品
                    var writeoffResp = DbProvider.GetWriteOffRefundIds(cn, branch, dbRefundOrders.Data.SelectMany(a => a.RefundIds).ToArray());
                    if (!writeoffResp.Succed)
                    {
                        strLog.AppendLine("获取已核销退货单据异常" + writeoffResp.Message);
                        return false;
                    }
                    // 遍历所有发生过退单但尚没写炸下载的订单
                    var dbRefundOrderDic = dbRefundOrders.Data.ToDictionary(a => a.order_id, a => a);
                    foreach (TOBPOrder order in platformOrders.Data)
                    {
                        // 调用接口查找退单编号
                        var detailsResp = MeituanAPI.DownloadReundOrderJson(cn, branch, order);
                        if (!detailsResp.Succed)
                        {
                            strLog.AppendLine("下载" + order.order_id + "的退款记录失败: " + detailsResp.Message);
                            continue;
                        }
                        var detailsJsonText = detailsResp.Data;

                        if (string.IsNullOrEmpty(detailsJsonText))
                        {
                            strLog.AppendLine("下载" + order.order_id + "的退款记录得到空白响应");
                            continue;
                        }

                        // 解析详情中的退货号，得到退货单下载记录
                        RefundParseResponse parsedRefund = ParseRefundOrderFromJson(cn, branch, options, order.order_id, detailsJsonText);

                        // A DbError result carries no refund ids, so the check on the next line
                        // skips it as well.
                        if (parsedRefund.Status == RefundOrderResponseStatus.NetError || parsedRefund.Status == RefundOrderResponseStatus.RespError)
                        {
                            strLog.AppendLine("下载" + order.order_id + "的退款记录失败: " + parsedRefund.msg);
                            continue;
                        }

                        if (parsedRefund.refund_ids == null || parsedRefund.refund_ids.Length == 0) continue;
                        TOBPRefundOrder dbRuefundOrder = null;
                        // A missing stored record leaves dbRuefundOrder null, and the record is
                        // then saved below.
                        dbRefundOrderDic.TryGetValue(order.order_id, out dbRuefundOrder);
                        var current_dbRefundOrder = parsedRefund.DbOrder;

                        // 保存下载记录，无论CreateOrder结果如何
                        if (dbRuefundOrder == null || !dbRuefundOrder.CheckEquals(current_dbRefundOrder))
                        {

                            // A record is saved whenever it is new or CheckEquals reports a
                            // difference. A save failure ends the whole pass.
                            AjaxResult SaveResult = DbProvider.SavePlatformRefundOrder(cn, branch, current_dbRefundOrder);
                            if (!SaveResult.Succed)
                            {
                                strLog.AppendLine("保存" + order.order_id + "的退款记录到数据库失败: " + SaveResult.Message);
                                return false;
                            }
                        }

                        // Completion starts true only when every eligible refund parsed without
                        // sku or spu errors. For example, with 3 refund ids and 2 clean refunds
                        // the record is not marked complete, even if both write-offs succeed.
                        bool allCompleted = parsedRefund.refund_ids.Length == parsedRefund.ParsedRefundOrders.Count;
                        var incompleteWriteOffs = parsedRefund.refund_ids.Where(a => !writeoffResp.Data.Contains(a));
                        if (incompleteWriteOffs.Any())
                        {

                            foreach (MeituanRefundOrder refund in parsedRefund.ParsedRefundOrders)
                            {
                                // Refund ids are compared as strings against the written-off list,
                                // so one refund is never posted twice.
                                if (writeoffResp.Data.Contains(refund.refund_id.ToString())) continue;
                                var coreresp = WriteOffMeituanRefundOrderToSystem(branch, options, refund);
                                if (!coreresp.Succed)
                                {
                                    Logger.Error("美团退款核销失败" + order.order_id + "," + refund.refund_id.ToString(), "错误信息" + coreresp.Message);
                                    allCompleted = false;
                                }
                            }

                        }

                        // Marked using the parsed record's source key, so the hourly pass no
                        // longer returns this record.
                        if (allCompleted)
                        {
                            //更新下载记录
                            DbProvider.SetPlatformRefundOrderWriteoffCompleted(cn, branch, parsedRefund.DbOrder.src_order_key);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                strLog.AppendLine(string.Format("发生异常{0}", ex));
                return false;
            }
            finally
            {
                strLog.Append("结束退款同步");
                Logger.Info("退款同步处理", strLog.ToString());
            }

        }

        /// <summary>
        /// Hourly retry for refund records not yet complete from the last ten days. Each one is
        /// re-parsed from its stored JSON, and its refunds that are not yet written off are posted,
        /// as in SyncRefundOrders but without downloading.
        /// </summary>
        private bool ProcessUncompletedRefundOrder(TOBPBranchInfo branch, MeituanClientOptions options)
        {
            StringBuilder strLog = new StringBuilder();
            try
            {
                // Midnight ten days ago, so a whole calendar day is always included.
                DateTime min_order_time = DateTime.Now.Date.AddDays(-10);
                using (IDbConnection cn = DbProvider.GetConnection(branch))
                {
                    var resp = DbProvider.QueryNotSavedRefundOrders(cn, branch, min_order_time);
                    if (!resp.Succed)
                    {
                        strLog.AppendLine("读取未核销订单异常" + resp.Message);
                        return false;
                    }
                    if (resp.Data.Length == 0)
                    {
                        strLog.AppendLine("数据库内没有未核销订单");
                        return true;
                    }
                    // 读取查询刚写入的退货单下载记录，得到已核销物品
                    var writeoffResp = DbProvider.GetWriteOffRefundIds(cn, branch, resp.Data.SelectMany(a => a.RefundIds).ToArray());
                    if (!writeoffResp.Succed)
                    {
                        strLog.AppendLine("获取已核销退货单据异常" + writeoffResp.Message);
                        return false;
                    }
                    // 遍历所有发生过退单但尚没写炸下载的订单
                    foreach (TOBPRefundOrder order in resp.Data)
                    {
                        // 解析详情中的退货号，得到退货单下载记录
                        RefundParseResponse parsedRefund = ParseRefundOrderFromJson(cn, branch, options, order.order_id, order.json);

                        // Same rule as in SyncRefundOrders: any refund that fails to parse keeps
                        // the record incomplete.
                        bool allCompleted = parsedRefund.refund_ids.Length == parsedRefund.ParsedRefundOrders.Count;
                        var incompleteWriteOffs = parsedRefund.refund_ids.Where(a => !writeoffResp.Data.Contains(a));
                        if (incompleteWriteOffs.Any())
                        {

                            foreach (MeituanRefundOrder refund in parsedRefund.ParsedRefundOrders)
                            {
                                if (writeoffResp.Data.Contains(refund.refund_id.ToString())) continue;
                                var coreresp = WriteOffMeituanRefundOrderToSystem(branch, options, refund);
                                if (!coreresp.Succed)
                                {
                                    Logger.Error("美团退款核销失败" + order.order_id + "," + refund.refund_id.ToString(), "错误信息" + coreresp.Message);
                                    allCompleted = false;
                                }
                            }

                        }

                        if (allCompleted)
                        {
                            //更新下载记录
                            DbProvider.SetPlatformRefundOrderWriteoffCompleted(cn, branch, order.src_order_key);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                strLog.AppendLine(string.Format("发生异常{0}", ex));
                return false;
            }
            finally
            {
                strLog.Append("结束未完成退款单");
                Logger.Info("未完成退款单循环处理", strLog.ToString());
            }

        }

        /// <summary>
        /// Hourly retry for orders from the last ten days that are not yet marked complete. Orders
        /// already written off are only marked. Orders not in status "8" are checked again with
        /// Meituan and refreshed, and the rest are written off from their stored JSON.
        /// </summary>
        private bool ProcessUncompletedOrder(TOBPBranchInfo branch, MeituanClientOptions options)
        {

            //原则上不处理最近10天以上的单
            StringBuilder strLog = new StringBuilder();
            try
            {
                // Midnight ten days ago, matching the refund retry window.
                DateTime min_order_time = DateTime.Now.Date.AddDays(-10);
                //获取状态处于8，但未正确核销的订单
                strLog.Append("开始处理未完成订单");
                using (IDbConnection cn = DbProvider.GetConnection(branch))
                {
                    cn.Open();
                    var resp = DbProvider.QueryNotSavedOrders(cn, branch, min_order_time);
                    if (!resp.Succed)
                    {
                        strLog.AppendLine("读取未核销订单异常" + resp.Message);
                        return false;
                    }
                    if (resp.Data.Length == 0)
                    {
                        strLog.AppendLine("数据库内没有未核销订单");
                        return true;
                    }
                    var platformOrderKeys = resp.Data.Select(a => a.order_id).ToArray();

                    //检查已完成核销的订单
                    var writeoffOrderResp = DbProvider.GetWriteOffOrderIds(cn, branch, platformOrderKeys);
                    if (!writeoffOrderResp.Succed)
                    {
                        strLog.AppendLine("读取核销单据失败" + writeoffOrderResp.Message);
                        return false;
                    }
                    var writeoffedOrders = writeoffOrderResp.Data;

                    // 对所有尚未完成的单据进行核销

                    for (int i = 0; i < resp.Data.Length; i++)
                    {
                        var dborder = resp.Data[i];
                        //以及核销的单据一律设置为完成
                        if (writeoffedOrders.Contains(dborder.order_id))
                        {
                            DbProvider.SetPlatformOrderWriteoffCompleted(cn, branch, dborder);
                            // Only the in-memory copy is flagged.
                            dborder.saved_flag = true; //设置保存标志
                            continue;
                        }

                        strLog.AppendLine();
                        if (dborder.order_status != "8")
                        {
                            var statusresp = MeituanAPI.QueryOrderStatus(branch, dborder);
                            // A failed status query skips the order until the next hourly pass.
                            if (!statusresp.Succed) continue;

                            if (statusresp.Data != 8)
                            {
                                //美团直接取消的单也要删除
                                if (statusresp.Data == 9)
                                {
                                    // The order is removed locally only when Meituan reports
                                    // status 9. Other statuses other than 8 leave the order in
                                    // place, to be checked again.
                                    DbProvider.DeletePlatformOrder(cn, branch, dborder.order_id);
                                }
                                strLog.AppendLine(string.Format("订单{0}最新状态{1}, 不核销", dborder.order_id, statusresp.Data));
                                continue;
                            }
                            //执行订单详情下载，以对数据库中的订单进行更新
                            OrderDetailsDownloadResponse resp2 = MeituanAPI.DownloadOrderDetail(branch, dborder.order_id);
                            if (resp2.Status == OrdeResponseStatus.NetError || resp2.Status == OrdeResponseStatus.RespError)
                            {
                                strLog.AppendLine("获取订单" + dborder.order_id + "明细发生错误:" + resp2.msg);
                                continue;
                            }
                            // Expired details cannot be downloaded. Meituan already reported
                            // status 8, so the local copy is set to "8" in memory and written off
                            // from its stored JSON, without being saved.
                            if (resp2.Status == OrdeResponseStatus.Expired)
                            {
                                dborder.order_status = "8";
                            }
                            else
                            {
                                if (resp2.order == null)
                                {
                                    strLog.AppendLine("未下载到订单:" + dborder.order_id);
                                    continue;
                                }
                                // The refreshed order replaces the local copy, and its save result
                                // is not checked before the write-off.
                                dborder = resp2.order;
                                DbProvider.SavePlatformOrder(cn, branch, dborder);
                            }


                        }
                        if (WriteoffOrder(cn, branch, options, dborder))
                        {
                            strLog.AppendLine("订单" + dborder.order_id + "核销完成");
                        }
                        else
                        {
                            strLog.AppendLine("订单" + dborder.order_id + "核销失败，下次继续尝试");
                        }
                    }
                    return true;
                }

            }
            catch (Exception ex)
            {
                strLog.AppendLine(string.Format("发生异常{0}", ex));
                return false;
            }
            finally
            {
                strLog.Append("结束未完成订单循环");
                Logger.Info("未完成订单循环处理", strLog.ToString());
            }

        }
        /// <summary>
        /// Turns the time and cursor into sync point text and writes it to the database. The
        /// in-memory branch is updated even when the database write fails, so this process
        /// continues from the new point.
        /// </summary>
        private AjaxResult SaveOrderDownloadState(TOBPBranchInfo branch, DateTime time, string vernier)
        {
            string new_text = MeituanOrderSyncPointUtility.BuildOrderSyncPointText(time, vernier);
            AjaxResult resp = DbProvider.UpdateOrderSyncPoint(branch, new_text);
            branch.order_sync_point = new_text;
            return resp;
        }
        /// <summary>
        /// Parses the stored order and posts it. Sku or spu errors are recorded on the order for
        /// later mapping. A successful post marks the order written off. Returns whether the post
        /// succeeded.
        /// </summary>
        private bool WriteoffOrder(IDbConnection cn, TOBPBranchInfo branch, MeituanClientOptions options, TOBPOrder dbOrder)
        {
            OrderParseResult orderParseResult = ParseOrder(cn, branch, options, dbOrder.order_id, dbOrder.json);
            if (!orderParseResult.Succed)
            {
                // ParseOrder sets both error arrays together, so when either is non-null the other
                // is too, which the string.Join calls rely on.
                if (orderParseResult.ErrorSkus != null || orderParseResult.ErrorSpus != null)
                {
                    Logger.Error(orderParseResult.Message, "order_id:" + dbOrder.order_id + ",ErrorSPU:" + string.Join(",", orderParseResult.ErrorSpus) + ", ErrorSKUS: " + string.Join(",", orderParseResult.ErrorSkus));
                    dbOrder.err_skus = orderParseResult.ErrorSkus == null ? "" : string.Join(",", orderParseResult.ErrorSkus);
                    dbOrder.err_spus = orderParseResult.ErrorSpus == null ? "" : string.Join(",", orderParseResult.ErrorSpus);
                    DbProvider.SetPlatformOrderError(cn, branch, dbOrder);
                }
                return false;
            }

            // Reached only when every item has a sku id known locally.
            AjaxResult createOrderResp = this.WriteOffMeituanOrderToSystem(branch, options, orderParseResult.MeituanOrder);

            if (!createOrderResp.Succed)
            {
                Logger.Error("美团核销失败" + dbOrder.order_id, "错误信息" + createOrderResp.Message);
            }
            else
            {
                DbProvider.SetPlatformOrderWriteoffCompleted(cn, branch, dbOrder);
            }
            return createOrderResp.Succed;
        }

        /// <summary>
        /// Deserializes the stored order JSON and resolves every item to a local sku. Items without
        /// a sku id take the first sku mapped to their spu code; items with a sku id must exist
        /// among the local item numbers for "meituan". The options argument is not read.
        /// </summary>
        private OrderParseResult ParseOrder(IDbConnection cn, TOBPBranchInfo branch, MeituanClientOptions options, string order_id, string json)
        {
            try
            {
                var orderObj = JsonSerializer.DeserializeObject<MeituanOrderDetailResponse>(json);

                // A missing success_map is treated as a changed response format, not as an empty
                // order.
                if (orderObj == null || orderObj.success_map == null)
                {
                    return new OrderParseResult()
                    {
                        Succed = false,
                        Message = "解析订单内容不合预期，可能是接口变更"
                    };
                }

                //核销
                MeituanOrder mtOrder = orderObj.success_map;
                MeituanOrderItem[] items = mtOrder.GetDetails(JsonSerializer);
                if (items != null && items.Length > 0)
                {
                    // Distinct spu codes and sku ids are looked up in one database call each, not
                    // item by item.
                    var sourceSpus = items.Where(a => string.IsNullOrEmpty(a.sku_id)).Select(a => a.app_spu_code).Distinct().ToArray();
                    var has_sku_id_meituan_skus = items.Select(a => a.sku_id).Where(a => !string.IsNullOrEmpty(a)).Distinct().ToArray();

                    var chkResp = DbProvider.TryGetSkuCodeBySpuCodes(cn, branch, sourceSpus);
                    if (!chkResp.Succed)
                    {
                        return new OrderParseResult() { Succed = false, Message = chkResp.Message };
                    }
                    var checkRuelstDic = chkResp.Data;

                    var upcResp = DbProvider.GetExistsItemNos(cn, branch, "meituan", has_sku_id_meituan_skus);
                    if (!upcResp.Succed)
                    {
                        return new OrderParseResult() { Succed = false, Message = upcResp.Message };
                    }
                    var skuLookup = upcResp.Data;

                    var errorSpus = new List<string>();
                    var errorSkus = new List<string>();
                    foreach (var item in items)
                    {

                        if (string.IsNullOrEmpty(item.sku_id))
                        {

                            // When an spu maps to several skus, the first one returned is used.
                            // The item is changed in place, so the order passed on carries the
                            // resolved sku id.
                            if (!checkRuelstDic.TryGetValue(item.app_spu_code, out string[] skus) || skus.Length == 0)
                            {
                                errorSpus.Add(item.app_spu_code);
                            }
                            else
                                item.sku_id = skus[0];

                        }
                        else if (!skuLookup.Contains(item.sku_id))
                        {
                            Logger.Info("美团商品核销", "商品库中没有美团单据" + order_id + "的sku_id【" + item.sku_id + "】对应的货号");
                            errorSkus.Add(item.sku_id);

                        }
                    }
                    // The message lists only the sku errors. The spu errors go in ErrorSpus, where
                    // WriteoffOrder records them.
                    if (errorSpus.Count > 0 || errorSkus.Count > 0)
                    {
                        return new OrderParseResult()
                        {
                            Succed = false,
                            ErrorSkus = errorSkus.ToArray(),
                            ErrorSpus = errorSpus.ToArray(),
                            Message = "没有以下sku_id:" + string.Join(",", errorSkus.ToArray()) + "对应的货号"
                        };
                    }
                }
                // An order with no items also parses successfully and is passed on.
                return new OrderParseResult()
                {
                    Succed = true,
                    MeituanOrder = mtOrder,
                    Message = "商品映射错误"
                };
            }
            catch (Exception ex)
            {
                Logger.Error("解析美团订单异常", ex);
                return new OrderParseResult()
                {
                    Succed = false,
                    Message = ex.ToString()
                };
            }
        }

        /// <summary>
        /// Parses a refund response into a status, the eligible refund ids, the refunds that parsed
        /// without errors, and a record ready to store. It accepts payloads under success_list,
        /// success_map or data, and errors under error or error_list.
        /// </summary>
        private RefundParseResponse ParseRefundOrderFromJson(IDbConnection cn, TOBPBranchInfo branch, MeituanClientOptions options, string order_id, string respJson)
        {
            Dictionary<string, object> jsonMap = JsonSerializer.DeserializeObject<Dictionary<string, object>>(respJson);
            if (jsonMap == null)
            {
                return new RefundParseResponse() { Status = RefundOrderResponseStatus.RespError, msg = "错误的响应" };
            }
            object error_obj = null;
            object success_obj = null;
            object resultObj = null;

            jsonMap.TryGetValue("result_code", out resultObj);
            int result_code;
            // result_code must be present and parse as an int. Both the number 1 and the string
            // "1" are accepted.
            if (resultObj == null || !int.TryParse(resultObj.ToString(), out result_code))
            {
                return new RefundParseResponse() { Status = RefundOrderResponseStatus.RespError, msg = "错误的响应，不包含result_code" };

            }

            jsonMap.TryGetValue("error", out error_obj);
            if (error_obj == null)
            {
                jsonMap.TryGetValue("error_list", out error_obj);
            }
            jsonMap.TryGetValue("success_list", out success_obj);
            if (success_obj == null)
            {
                jsonMap.TryGetValue("success_map", out success_obj);
            }
            if (success_obj == null)
            {
                jsonMap.TryGetValue("data", out success_obj);
            }


            // Only codes 1 and 2 continue. Any other code becomes RespError with the serialized
            // error object, or a generic message when there is none.
            if (result_code != 1 && result_code != 2)
            {
                // 零=未知错误 一=执行成功 二=部分执行成功 三=记录不存在 四=入参错误 五=权限不对 六=商品配置问题
                string errResult = error_obj == null ? "未知错误" : JsonSerializer.SerializeObject(error_obj);
                return new RefundParseResponse() { Status = RefundOrderResponseStatus.RespError, msg = errResult };
            }
            // A successful response without a payload has no refunds, and callers skip it because
            // refund_ids is null.
            if (success_obj == null) return new RefundParseResponse() { Status = RefundOrderResponseStatus.Succed, refund_ids = null, ParsedRefundOrders = null };
            // The payload is serialized again and deserialized as an array of MeituanRefundOrder.
            string json = JsonSerializer.SerializeObject(success_obj);
            var refundOrders = JsonSerializer.DeserializeObject<MeituanRefundOrder[]>(json);

            var spus = new List<string>();
            var skus = new List<string>();
            List<string> refundIds = new List<string>();
            List<MeituanRefundOrder> completedRefundOrders = new List<MeituanRefundOrder>();


            foreach (var refundOrder in refundOrders)
            {
                // Refunds with res_type 0, 1, 3, 7 or 8 are left out entirely: they are not
                // counted, stored as ids or posted.
                if (refundOrder.res_type != 0 && refundOrder.res_type != 1 && refundOrder.res_type != 3 && refundOrder.res_type != 7 && refundOrder.res_type != 8)
                {
                    refundIds.Add(refundOrder.refund_id.ToString());
                    bool hasErr = false;
                    // A refund without a part-refund item list counts as clean and is posted as it
                    // is.
                    if (refundOrder.wmAppRetailForOrderPartRefundList != null && refundOrder.wmAppRetailForOrderPartRefundList.Length > 0)
                    {
                        var sourceSpus = refundOrder.wmAppRetailForOrderPartRefundList.Where(a => string.IsNullOrEmpty(a.sku_id)).Select(a => a.app_spu_code).Distinct().ToArray();
                        var has_sku_id_meituan_skus = refundOrder.wmAppRetailForOrderPartRefundList.Select(a => a.sku_id).Where(sku_id => !string.IsNullOrEmpty(sku_id)).Distinct().ToArray();
                        var chkResp = DbProvider.TryGetSkuCodeBySpuCodes(cn, branch, sourceSpus);
                        if (!chkResp.Succed)
                        {
                            // Database failures return DbError with no refund ids, which stops
                            // parsing at once.
                            return new RefundParseResponse() { Status = RefundOrderResponseStatus.DbError, msg = chkResp.Message };

                        }
                        var checkRuelstDic = chkResp.Data;
                        var upcResp = DbProvider.GetExistsItemNos(cn, branch, "meituan", has_sku_id_meituan_skus);
                        if (!upcResp.Succed)
                        {

                            return new RefundParseResponse() { Status = RefundOrderResponseStatus.DbError, msg = upcResp.Message };
                        }
                        var skuLookup = upcResp.Data;


                        foreach (var item in refundOrder.wmAppRetailForOrderPartRefundList)
                        {

                            if (string.IsNullOrEmpty(item.sku_id))
                            {

                                // Same resolution rule as ParseOrder: an empty sku id takes the
                                // first sku mapped to its spu, changing the item in place.
                                if (!checkRuelstDic.TryGetValue(item.app_spu_code, out string[] skus2) || skus2.Length == 0)
                                {
                                    spus.Add(item.app_spu_code);
                                    hasErr = true;
                                }
                                else
                                    item.sku_id = skus2[0];

                            }
                            else if (!skuLookup.Contains(item.sku_id))
                            {
                                hasErr = true;
                                skus.Add(item.sku_id);
                                Logger.Info("美团商品核销", "商品库中没有美团单据" + order_id + "的sku_id【" + item.sku_id + "】对应的货号");

                            }
                        }

                    }
                    if (!hasErr)
                    {
                        completedRefundOrders.Add(refundOrder);
                    }
                }
            }
            //有些状态接口暂时不订阅
            if (refundIds.Count == 0)
            {
                // No eligible refunds: success with null ids and no record, so callers skip the
                // order.
                return new RefundParseResponse() { Status = RefundOrderResponseStatus.Succed, refund_ids = null };
            }

            // Two eligible refunds, one of which has an unknown sku, give both ids in refund_ids,
            // one refund in ParsedRefundOrders, Status ExecError, and that sku in err_skus.
            bool hasSpuOrSkuError = skus.Count > 0 || spus.Count > 0;
            var refunIds = refundIds.ToArray();
            // The stored record keeps the raw response JSON, which ProcessUncompletedRefundOrder
            // parses again later.
            var order = new TOBPRefundOrder()
            {
                src_order_key = TOBPRefundOrder.GetSrcOrderKey("meituan", branch.branch_no, order_id),
                order_id = order_id,
                platformId = "meituan",
                branch_no = branch.branch_no,
                refund_ids = string.Join(",", refunIds),
                refund_status = "",
                json = respJson,
                err_skus = string.Join(",", skus.ToArray()),
                err_spus = string.Join(",", spus.ToArray()),
                remark1 = "",
                remark2 = "",
                create_time = DateTime.Now
            };
            // ExecError still returns the ids, the record and the clean refunds, so callers save
            // the record and post the refunds that parsed cleanly.
            RefundOrderResponseStatus status = hasSpuOrSkuError ? RefundOrderResponseStatus.ExecError : RefundOrderResponseStatus.Succed;

            return new RefundParseResponse() { Status = status, refund_ids = refunIds, DbOrder = order, ParsedRefundOrders = completedRefundOrders };
        }

        #endregion 
    }
}
