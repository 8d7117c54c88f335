/*
 * Keeps local branches in step with the JingDong platform from a background thread, and offers
 * on-demand calls for the same work. Start runs RunService, which repairs the database, loads the
 * branches and the per-tenant options into the two cached dictionaries, sets the initialized flag
 * and then loops about once a minute. Each pass moves every branch's item download through the
 * ItemSync, CreateSpuSkuId, AutoMapping and UserMapping statuses, uploads stock and prices,
 * downloads and posts orders and refunds, and retries unposted ones. The public methods read the
 * cached dictionaries, so they only work after RunService has filled them, and SyncItems hands
 * work to the loop through a locked queue. Derived classes supply the HTTP, JSON, database and
 * logging services and the two methods that post orders and refunds into the back office.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixdenex.TOBPService.Client.Abstracts;
using Ixdenex.TOBPService.Client.Abstracts.Models;
using Ixdenex.TOBPService.Client.Abstracts.ApiModels;
using System.Threading;
using System.Diagnostics;
using Ixdenex.TOBPService.Client.Internal;
using System.Data;
using System.Runtime.CompilerServices;

namespace Ixdenex.TOBPService.Client
{
    /// <summary>
    /// Item download progress is kept per branch in an object read with GetItemSyncObject. Every
    /// change is made on that object, then followed by UpdateItemSyncJson and then
    /// DbProvider.UpdateItemSyncStatus with branch.item_sync_info, always in that order.
    /// </summary>
    public abstract class JingDongClientServiceBase
    {
        /// <summary>
        /// Key of branchesDic. Two keys are equal only when both the tenant and the branch number
        /// match with ordinal string comparison.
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
                // Two keys with null in the same field compare equal, so a null tenant only
                // matches another null tenant and never an empty string.
                return this.tenantId == other.tenantId && this.branch_no == other.branch_no;
            }

            public override int GetHashCode()
            {
                // Combines the same two fields that Equals compares, so equal keys always produce
                // the same hash.
                return HashCode.Combine(tenantId, branch_no);
            }

            public override bool Equals(object obj)
            {
                if (obj is BranchKey objKey)
                {
                    return this.Equals(objKey);
                }
                return false;
            }
        }

        const int itemSyncMaxPeriodDays = 7;
        const int uncompletedOrdersProcessPeriodHours = 1;//未完成订单处理间隔
        const int refundOrderSyncPreiodHours = 6;//退货单同步间隔
        /// <summary>
        /// One period is shared by the stock, price and order sections. Each section keeps its own
        /// last-run time, so a slow section moves only its own schedule.
        /// </summary>
        const int AutoSyncPeriodInMins = 5;//5分钟
        /// <summary>
        /// Becomes true once RunDbRepair succeeds, and is read through DbUpdated.
        /// </summary>
        private bool dbUpdateFlag = false;
        /// <summary>
        /// Set once by RunService after both dictionaries are built and never reset in this class.
        /// It is read through Intialized.
        /// </summary>
        private bool intialized = false;
        /// <summary>
        /// Built once at startup from the branch list. Public callers look branches up here by
        /// tenant and branch number.
        /// </summary>
        private IDictionary<BranchKey, TOBPBranchInfo> branchesDic;
        /// <summary>
        /// Keyed by tenant id. Every branch of a tenant reads the same options object, whose
        /// AutoWriteOffSaleMan was filled at startup when it was empty.
        /// </summary>
        private IDictionary<string, JingDongClientOptions> tenantOptions;

        protected abstract IHttpImpl HttpImpl { get; }
        protected abstract IJsonSerializer JsonSerializer { get; }
        protected abstract IJingDongDbProvider DbProvider { get; }
        protected abstract ITOBPClientLogger Logger { get; }

        public bool DbUpdated { get { return dbUpdateFlag; } }
        public bool Intialized { get { return intialized; } }

        /// <summary>
        /// Called for branchesDic and tenantOptions at startup. Whatever it returns is the
        /// dictionary the public methods read on callers' threads while the loop runs on its own
        /// thread.
        /// </summary>
        protected abstract IDictionary<TKey, TValue> CreateConcurrentDictionary<TKey, TValue>(IDictionary<TKey, TValue> source);
        JingDongClientAPI jdClient;

        /// <summary>
        /// Guards BranchesNeedToSyncItems, which SyncItems adds to on a caller's thread and the
        /// loop drains.
        /// </summary>
        private object itemSyncLocker = new object();
        /// <summary>
        /// Entries are branch numbers alone. A number stays here from the time SyncItems adds it
        /// until the loop's next pass over that branch removes it.
        /// </summary>
        private List<string> BranchesNeedToSyncItems = new List<string>();

        /// <summary>
        /// The abstract getters are called from the base constructor, before a derived constructor
        /// has run. Overrides must therefore not depend on fields set in the derived constructor.
        /// </summary>
        public JingDongClientServiceBase()
        {
            jdClient = new JingDongClientAPI(Logger, JsonSerializer, HttpImpl);
        }

        protected JingDongClientAPI JingDongAPI
        {
            get
            {
                return jdClient;
            }
        }

        /// <summary>
        /// Copied once, before tenantOptions is built, into every loaded options object whose
        /// AutoWriteOffSaleMan is null or empty.
        /// </summary>
        protected abstract string DefaultWriteOffSaleMan { get; }

        /// <summary>
        /// Called by WriteoffOrder only after ParseOrder has found a local item number for every
        /// product. A successful result is what leads to the order being marked as posted.
        /// </summary>
        abstract protected AjaxResult WriteOffJingDongOrderToSystem(TOBPBranchInfo branch, JingDongClientOptions options, JdOrderInfo jdOrder);
        /// <summary>
        /// Called from SyncRefundOrders with the order fetched from the platform, and from
        /// ProcessUncompletedRefundOrder with the order rebuilt from stored JSON.
        /// </summary>
        abstract protected AjaxResult WriteOffJingDongRefundOrderToSystem(TOBPBranchInfo branch, JingDongClientOptions options, JdOrderInfo jdOrder);

        public TOBPBranchInfo GetJingDongBranchInfoFromCache(string tenantId, string branchNo)
        {
            // Startup turns a null tenant id into an empty string. A caller passing null therefore
            // finds nothing here, while a caller passing an empty string finds those branches.
            var key = new BranchKey(tenantId, branchNo);
            TOBPBranchInfo value = null;
            if (branchesDic.TryGetValue(key, out value))
                return value;
            return null;
        }

        public void Start()
        {
            // This is a foreground thread with an endless loop, so it keeps the process alive
            // until the process is ended.
            Thread th = new Thread(new ThreadStart(() => { RunService(); }));
            th.Start();
        }

        /// <summary>
        /// The steps run in a fixed order: wait, repair the database, load branches and options,
        /// mark initialized, delete old orders, then loop forever. Only the loop body sits in a try
        /// block, so an exception during the startup steps ends the thread and leaves Intialized
        /// false.
        /// </summary>
        private void RunService()
        {
            // 等待数据库初始化
            for (int i = 0; i < 10; i++)
            {
                Thread.Sleep(1 * 1000);
            }

            // If the database repair fails, the thread ends and the service never becomes
            // initialized.
            if (!dbUpdateFlag)
            {
                // The result is logged before it is checked, so a failed repair still leaves a log
                // entry before the method ends.
                dbUpdateFlag = DbProvider.RunDbRepair();
                Logger.Info("JingDong dbUpdateFlag", dbUpdateFlag.ToString());
                if (!dbUpdateFlag)
                {
                    return;
                }
            }

            // The branch list is read once. The loop works on this same list for the life of the
            // thread, so branches added to the database later are not part of it.
            var branches = DbProvider.GetJingDongBranches();
            // 标准化租户编号
            foreach (var branch in branches)
            {
                // A null tenant id is replaced with an empty string before any lookup, because the
                // tenant id is used as a key in tenantOptions and a dictionary lookup with a null
                // key throws.
                if (branch.tenant_id == null) branch.tenant_id = string.Empty;
            }

            // ToDictionary throws if two branches share the same tenant and branch number, and
            // that would stop the service thread here.
            branchesDic = CreateConcurrentDictionary(branches.ToDictionary(a => new BranchKey(a.tenant_id, a.branch_no), a => a));
            // The option loader receives the distinct branch numbers, but the dictionary it
            // returns is later looked up by tenant id.
            var branchNos = branches.Select(a => a.branch_no).Distinct().ToArray();
            var optionsDicResp = DbProvider.LoadAllOptions(branchNos);
            Logger.Info("JingDong optionsDicResp", JsonSerializer.SerializeObject(optionsDicResp));
            // A failed load ends the thread here. At that point branchesDic is already set but
            // tenantOptions is not, and Intialized stays false.
            if (!optionsDicResp.Succed)
            {
                return;
            }
            foreach (var opt in optionsDicResp.Data.Values)
            {
                // Changes the loaded option objects in place, before they are wrapped by
                // CreateConcurrentDictionary.
                if (string.IsNullOrEmpty(opt.AutoWriteOffSaleMan))
                {
                    opt.AutoWriteOffSaleMan = DefaultWriteOffSaleMan;
                }
            }
            // Built only after the defaults are filled, so no reader of the dictionary sees an
            // options object with an empty salesman.
            tenantOptions = CreateConcurrentDictionary(optionsDicResp.Data);

            // Until this point branchesDic and tenantOptions are null, and the public methods that
            // read them throw NullReferenceException.
            intialized = true;

            DateTime now;
            now = DateTime.Now.Date;
            // Stored orders and refunds older than 31 days, counted from today's midnight, are
            // removed once at startup.
            var deleteTime = now.AddDays(-31);
            DbProvider.DeleteExpiredPlatformOrders(deleteTime);
            DbProvider.DeleteExpiredPlatformRefundOrders(deleteTime);

            // 各任务上次执行时间
            now = DateTime.Now;
            // The timers start four minutes in the past. The first pass therefore skips the
            // 5-minute tasks, and they run on the pass after the 60-second sleep. Refund sync
            // still waits almost 6 hours, and the uncompleted-order pass almost 1 hour.
            var lasutUploadStockTime = now.AddMinutes(-4);
            var lastUploadPriceTime = lasutUploadStockTime;
            var lastProcessOrdersTime = lasutUploadStockTime;
            var lastProcessRefundOrdersTime = lasutUploadStockTime;
            DateTime lastProcessError = lastProcessOrdersTime;
            // One variable is reused by every TryGetValue below. Each lookup overwrites it, and a
            // failed lookup sets it to null, so no value carries over from one branch to the next.
            JingDongClientOptions options = null;
            // Each pass runs the sections in a fixed order. An exception in any section skips the
            // rest of that pass, and the skipped sections keep their old timers, so they are still
            // due on the next pass.
            while (true)
            {
                try
                {
                #region 配置未初始化的门店
                foreach (var branch in branches.Where(a => !a.Initialized))
                {
                    // EnsureStartItemSync gives the branch a sync record and a current task first,
                    // because SyncItemsByBranch reads Current without a null check.
                    EnsureStartItemSync(branch);
                    // 运行版本时的初始化逻辑
                    if (tenantOptions.TryGetValue(branch.tenant_id, out options))
                    {
                        // When the tenant has no options entry, nothing is downloaded and the
                        // branch stays in this group on every pass.
                        SyncItemsByBranch(branch, options);
                        // A branch counts as initialized once a sync has finished before, or once
                        // its current sync has reached the user-mapping step.
                        if (branch.GetItemSyncObject(JsonSerializer).PrevSyncTime.HasValue || (branch.GetItemSyncObject(JsonSerializer).Current != null && branch.GetItemSyncObject(JsonSerializer).Current.Status == TOBPItemSyncStatus.UserMapping))
                        {
                            // Set on the cached branch object and also saved to the database
                            // through SetBranchInitialized.
                            branch.init_flag = true;
                            DbProvider.SetBranchInitialized(branch, true);
                        }
                    }
                }
                #endregion

                #region 已初始化的门店
                foreach (var branch in branches.Where(a => a.Initialized))
                {
                    // Read before the queue is checked, so the two flags below describe the task
                    // as it stood at the start of this pass.
                    TOBPItemSyncInfo itemSyncInfo = branch.GetItemSyncObject(JsonSerializer);
                    bool initialedForUserMapping = false;
                    bool initialedForSyncItem = false;
                    // With no record or no current task, both flags stay false. In that case
                    // neither download nor mapping runs for the branch in this pass.
                    if (itemSyncInfo != null && itemSyncInfo.Current != null)
                    {
                        initialedForUserMapping = itemSyncInfo.Current.Status == TOBPItemSyncStatus.UserMapping;
                        initialedForSyncItem = itemSyncInfo.Current.Status != TOBPItemSyncStatus.UserMapping;
                    }
                    bool startItemSyncFlag = false;
                    // This lock pairs with the one in SyncItems, so a request is either picked up
                    // in this pass or rejected there as a duplicate.
                    lock (itemSyncLocker)
                    {
                        // Checked by branch number only, the same way SyncItems queued it.
                        startItemSyncFlag = BranchesNeedToSyncItems.Contains(branch.branch_no);
                        if (startItemSyncFlag)
                        {
                            // Creates a new task only when the branch has none. SyncItems closes
                            // any user-mapping task before queueing, which sets Current to null.
                            EnsureStartItemSync(branch);
                            BranchesNeedToSyncItems.Remove(branch.branch_no);
                        }
                    }
                    if (tenantOptions.TryGetValue(branch.tenant_id, out options))
                    {
                        // The download continues only while the task is not in user mapping. That
                        // step is driven by TryProcessUserMapping and MatchItems instead.
                        if ((true == initialedForSyncItem || startItemSyncFlag) && itemSyncInfo != null && itemSyncInfo.Current != null && itemSyncInfo.Current.Status != TOBPItemSyncStatus.UserMapping)
                        {// 处理商品同步
                            // Continues the download where CompletedPages left off. The call can
                            // run on through auto mapping and into user mapping in the same pass.
                            SyncItemsByBranch(branch, options);
                        }
                        else if (initialedForUserMapping)
                        {// 处理商品映射
                            // Closes user mapping only when the database reports no unmatched
                            // items.
                            TryProcessUserMapping(branch);
                        }
                    }
                }
                #endregion

                #region 上传库存
                now = DateTime.Now;
                if (now.Subtract(lasutUploadStockTime).TotalMinutes >= AutoSyncPeriodInMins)
                {
                    foreach (var branch in branches.Where(a => a.Initialized))
                    {
                        // Uses the AutoSyncStock flag of the branch's tenant. Branches whose
                        // tenant has no options are skipped.
                        if (tenantOptions.TryGetValue(branch.tenant_id, out options) && options.AutoSyncStock)
                        {
                            // The result is ignored, so a failed upload is not repeated until this
                            // section is next due.
                            UploadBranchStock(branch, options);
                        }
                    }
                    // The time is taken after every branch has been handled, so the five minutes
                    // count from the end of the section, not from its start.
                    lasutUploadStockTime = DateTime.Now;
                }
                #endregion

                #region 上传价格
                now = DateTime.Now;
                if (now.Subtract(lastUploadPriceTime).TotalMinutes >= AutoSyncPeriodInMins)
                {
                    foreach (var branch in branches.Where(a => a.Initialized))
                    {
                        if (tenantOptions.TryGetValue(branch.tenant_id, out options) && options.AutoSyncPrice)
                        {
                            UploadBranchPrice(branch, options);
                        }
                    }
                    lastUploadPriceTime = DateTime.Now;
                }
                #endregion

                #region 下载订单
                now = DateTime.Now;
                if (now.Subtract(lastProcessOrdersTime).TotalMinutes >= AutoSyncPeriodInMins)
                {
                    foreach (var branch in branches.Where(a => a.Initialized))
                    {
                        // Orders are downloaded only when auto write-off is on, because each
                        // download also posts the completed orders it finds.
                        if (tenantOptions.TryGetValue(branch.tenant_id, out options) && options.AutoWriteOffOrder)
                        {
                            // 处理订单
                            SyncOrders(branch, options);
                        }
                    }
                    lastProcessOrdersTime = DateTime.Now;
                }
                #endregion

                #region 下载退货单
                now = DateTime.Now;
                // Refund sync has its own six-hour period, compared against TotalHours.
                if (now.Subtract(lastProcessRefundOrdersTime).TotalHours >= refundOrderSyncPreiodHours)
                {
                    foreach (var branch in branches.Where(a => a.Initialized))
                    {
                        // Refunds follow the same AutoWriteOffOrder flag as orders.
                        if (tenantOptions.TryGetValue(branch.tenant_id, out options) && options.AutoWriteOffOrder)
                        {
                            // 处理退货单
                            SyncRefundOrders(branch, options);
                        }
                    }
                    lastProcessRefundOrdersTime = DateTime.Now;
                }
                #endregion

                #region 处理未完成订单
                // The pass runs when any tenant has auto write-off enabled; each branch is then
                // checked against its own tenant's options.
                if (tenantOptions.Values.Any(a => a != null && a.AutoWriteOffOrder))
                {
                    now = DateTime.Now;
                    // Example: if this section last finished at 10:00, it runs again on the first
                    // pass at or after 11:00, since lastProcessError is updated only after all
                    // branches are done.
                    if (now.Subtract(lastProcessError).TotalHours >= uncompletedOrdersProcessPeriodHours)
                    {
                        foreach (var branch in branches.Where(a => a.Initialized))
                        {
                            // Branches whose tenant has no options or has auto write-off disabled
                            // are skipped.
                            if (!tenantOptions.TryGetValue(branch.tenant_id, out options) || options == null || !options.AutoWriteOffOrder)
                            {
                                continue;
                            }
                            //处理已经下载完成的
                            ProcessUncompletedOrder(branch, options);

                            if (options != null)
                            {
                                //处理已经下载完成的退货单
                                ProcessUncompletedRefundOrder(branch, options);
                            }
                        }
                        lastProcessError = DateTime.Now;
                    }
                }
                #endregion
                }
                catch (Exception ex)
                {
                    // The exception is logged and the loop goes on to its sleep, so one failing
                    // pass does not stop the service.
                    Logger.Error("京东同步服务", ex);
                }

                // The loop runs one pass about every minute, plus however long the tasks
                // themselves take.
                for (int i = 0; i < 60; i++)
                {
                    Thread.Sleep(1 * 1000);
                }
            }
        }

        /// <summary>
        /// 主动发起同步商品（暂非线程安全）
        /// </summary>
        /// <param name="tenantId"></param>
        /// <param name="branch_no"></param>
        /// <returns></returns>
        public AjaxResult SyncItems(string tenantId, string branch_no)
        {
            // Checks run in this order: branch number given, branch cached, branch initialized,
            // not already queued, no download in progress. The lock is held through
            // IgnoreItemMatch, whose database retries can sleep up to eight seconds, and the
            // background loop waits on the same lock meanwhile.
            if (string.IsNullOrEmpty(branch_no))
            {
                return AjaxResult.CreateFaild("未指定要同步的门店");
            }
            var branch = GetJingDongBranchInfoFromCache(tenantId, branch_no);
            if (branch == null)
            {
                return AjaxResult.CreateFaild("不存在的门店" + branch_no + "或者该门店没有设置京东ID");
            }
            if (!branch.Initialized)
            {
                return AjaxResult.CreateFaild("后台正在进行京东初始化同步中，请等待");
            }
            lock (itemSyncLocker)
            {
                // A branch that is already queued is refused, so the same download is never queued
                // twice.
                if (BranchesNeedToSyncItems.Contains(branch_no))
                {
                    return AjaxResult.CreateFaild("当前门店已有商品同步任务执行中，请等待");
                }
                var itemSyncInfo = branch.GetItemSyncObject(JsonSerializer);
                if (itemSyncInfo != null && itemSyncInfo.Current != null && itemSyncInfo.Current.Status != TOBPItemSyncStatus.UserMapping)
                {
                    return AjaxResult.CreateFaild("当前正在从京东下载商品，请等待");
                }
                // A branch stuck in user mapping has that step closed first, which sets
                // PrevSyncTime, so a new task can then be created.
                if (itemSyncInfo != null && itemSyncInfo.Current != null && itemSyncInfo.Current.Status == TOBPItemSyncStatus.UserMapping)
                {// 当前处于商品映射环节
                    // This uses the private overload, which closes the task without inserting the
                    // downloaded items for the batch, unlike the public IgnoreItemMatch.
                    var matchIgnoreResult = IgnoreItemMatch(branch);
                    if (!matchIgnoreResult.Succed)
                    {// 上次未映射的商品未处理完
                        return AjaxResult.CreateFaild("执行错误:" + matchIgnoreResult.Message);
                    }
                }

                // The request is only queued here. The background loop starts the download on its
                // next pass, within about a minute.
                BranchesNeedToSyncItems.Add(branch_no);
                // Success only means the request is queued. The outcome of the download itself is
                // not reported back to the caller.
                var ret = AjaxResult.CreateSucced();
                ret.Message = "已经提交下载命令到后台，即将开始下载";
                return ret;
            }
        }

        /// <summary>
        /// 强制停止该门店的商品映射，使用当地的货号作为京东ID
        /// </summary>
        /// <param name="branch_no"></param>
        /// <returns></returns>
        public AjaxResult IgnoreItemMatch(string tenantId, string branch_no)
        {
            // The download batch is inserted first and the task is closed second. If the insert
            // throws, the task stays in user mapping and a failure with the exception message is
            // returned.
            var branch = GetJingDongBranchInfoFromCache(tenantId, branch_no);
            if (branch == null)
            {
                return AjaxResult.CreateFaild("不存在的门店" + branch_no + "或者该门店没有设置京东ID");
            }

            var itemSyncInfo = branch.GetItemSyncObject(JsonSerializer);
            if (itemSyncInfo != null && itemSyncInfo.Current != null && itemSyncInfo.Current.Status == TOBPItemSyncStatus.UserMapping)
            {
                try
                {
                    // Downloaded items are inserted before the task is ended, so closing the
                    // mapping step does not drop the batch.
                    DbProvider.InsertDownloadReparedJingDongItems(branch, itemSyncInfo.Current.BatchNo);
                }
                catch (Exception exp)
                {
                    return AjaxResult.CreateFaild("发生异常: " + exp.Message);
                }
                // Returns the private overload's result, including its failure after nine failed
                // database writes.
                return IgnoreItemMatch(branch);
            }
            return AjaxResult.CreateFaild("当前门店没有处于下载中的任务");
        }

        /// <summary>
        /// Returns anonymous objects with succed and message fields instead of AjaxResult, both for
        /// input errors and for the results of the private overload.
        /// </summary>
        public object WriteoffJingDongOrder(string tenantId, string branch_no, string sheet_no)
        {
            if (string.IsNullOrEmpty(sheet_no))
            {
                return new { succed = false, message = "核销失败，没有传入京东订单号" };
            }
            if (string.IsNullOrEmpty(branch_no))
            {
                return new { succed = false, message = "核销失败，没有传入门店编号" };
            }
            var branch = GetJingDongBranchInfoFromCache(tenantId, branch_no);
            if (branch == null)
            {
                // A branch missing from the cache gets a plain failure message instead of an
                // exception.
                return new { succed = false, message = "门店" + branch_no + "没有开启京东功能" };
            }

            JingDongClientOptions options = null;
            // Options are looked up by tenant only, so all branches of a tenant share them.
            if (!tenantOptions.TryGetValue(tenantId, out options))
            {
                return new { succed = false, message = "未加载到租户" + tenantId + "的京东选项" };
            }

            // The private overload does the database and platform work on its own connection.
            return WriteoffJingDongOrder(branch, options, sheet_no);
        }

        /// <summary>
        /// 商品映射上报
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public AjaxResult MatchItems(JdUserItemMatchRequest req)
        {
            var branch = GetJingDongBranchInfoFromCache(req.tenantId, req.branch_no);

            var maps = new List<SkuMap>();
            // Each entry becomes one SkuMap: skuId is parsed to the numeric com_no, and outSkuId
            // is kept as sku_code. For example, skuId "1024" with outSkuId "A7" gives com_no 1024
            // and sku_code "A7".
            foreach (var item in req.skuInfoList)
            {
                // long.Parse throws FormatException on a non-numeric skuId, and that exception is
                // not caught here.
                maps.Add(new SkuMap() { com_no = long.Parse(item.skuId), sku_code = item.outSkuId });
            }
            // All maps are saved in one call. On failure the list is logged as JSON and nothing
            // further runs.
            var resp = DbProvider.SaveLocalSkuMapResult(branch, maps);
            if (!resp.Succed)
            {
                Logger.Error("SaveMapResult异常" + JsonSerializer.SerializeObject(maps), resp.Message);
                return AjaxResult.CreateFaild("保存商品映射失败: " + resp.Message);
            }
            if (maps.Count == req.skuInfoList.Count)
            {
                var ret = AjaxResult.CreateSucced();
                ret.Message = string.Format("商品映射成功，共{0}条记录", maps.Count);
                try
                {
                    DbProvider.InsertDownloadReparedJingDongItems(branch, req.batch_no);
                    // Closes the mapping step only if the database reports no unmatched items
                    // after this save. Otherwise the branch stays in user mapping, and the loop
                    // checks it again on each pass.
                    TryProcessUserMapping(branch);
                }
                catch (Exception exp)
                {
                    return AjaxResult.CreateFaild("发生异常: " + exp.Message);
                }
                return ret;
            }
            else if (maps.Count == 0)
            {
                return AjaxResult.CreateFaild("商户映射全部失败，请参考中间件京东日志");
            }
            else
            {
                return AjaxResult.CreateFaild(string.Format("商户映射成功{0}条，失败{1}条. 失败原因请查看中间件京东日志", maps.Count, req.skuInfoList.Count - maps.Count));
            }
        }

        /// <summary>
        /// 解除商品的“同步中”状态，使后台下次可上传商品
        /// </summary>
        /// <param name="branch_no"></param>
        /// <returns></returns>
        public bool StartUploadStockAndPrice(string tenantId, string branch_no)
        {
            var branch = GetJingDongBranchInfoFromCache(tenantId, branch_no);
            // An unknown branch returns false without a database call.
            if(branch == null)
            {
                return false;
            }
            // For a known branch, the result is the Succed flag of the database call. The cached
            // branch object is not changed here.
            return DbProvider.StartUploadStockAndPrice(branch).Succed;
        }

        /// <summary>
        /// Fills in only what is missing: first a sync record with no previous time, then a fresh
        /// current task in ItemSync status at page 0. A branch that already has a current task
        /// keeps it unchanged, whatever its status.
        /// </summary>
        private void EnsureStartItemSync(TOBPBranchInfo branch)
        {
            bool modified = false;
            if (branch.GetItemSyncObject(JsonSerializer) == null)
            {
                branch.SetItemSyncObject(new TOBPItemSyncInfo()
                {
                    PrevSyncTime = null
                });
                modified = true;
            }
            if (branch.GetItemSyncObject(JsonSerializer).Current == null)
            {
                // BatchNo is the creation time as twelve digits, two each for year, month, day,
                // hour, minute and second. Two tasks started in the same second therefore get the
                // same batch number.
                branch.GetItemSyncObject(JsonSerializer).Current = new TOBPItemSyncTaskInfo()
                {
                    BatchNo = DateTime.Now.ToString("yyMMddHHmmss"),
                    StartTime = DateTime.Now,
                    CompletedPages = 0,
                    Status = TOBPItemSyncStatus.ItemSync,
                };
                modified = true;
            }
            // The record is written back only when something was created, so an existing task is
            // left untouched.
            if (modified)
            {
                branch.UpdateItemSyncJson(JsonSerializer);
                DbProvider.UpdateItemSyncStatus(branch, branch.item_sync_info);
            }
        }

        /// <summary>
        /// 解除当前门店的同步中状态，使下次可以继续进行商品同步
        /// </summary>
        /// <param name="branch"></param>
        private AjaxResult IgnoreItemMatch(TOBPBranchInfo branch)
        {
            var itemSyncInfo = branch.GetItemSyncObject(JsonSerializer);
            if (itemSyncInfo != null && itemSyncInfo.Current != null && itemSyncInfo.Current.Status == TOBPItemSyncStatus.UserMapping)
            {
                // Ending the task records its start time as PrevSyncTime, which is what later
                // marks the branch as initialized.
                itemSyncInfo.PrevSyncTime = itemSyncInfo.Current.StartTime;
                // Clearing Current makes SyncItems and EnsureStartItemSync see no task, so the
                // next request starts a fresh batch.
                itemSyncInfo.Current = null;
                branch.UpdateItemSyncJson(JsonSerializer);
                // Up to 9 attempts, 1 second apart. The in-memory state is already cleared, so
                // only the database write is retried.
                int tryCount = 0;
                while (true)
                {
                    try
                    {
                        // Trace: attempts one to eight each fail and sleep one second. The ninth
                        // failure makes tryCount 9, which is over 8, and the failure is returned
                        // after about eight seconds of waiting.
                        DbProvider.UpdateItemSyncStatus(branch, branch.item_sync_info);
                        var res = AjaxResult.CreateSucced();
                        res.Message = "完成操作，本次下载设置为结束";
                        return res;
                    }
                    catch (Exception exp)
                    {
                        tryCount++;
                        if (tryCount > 8)
                            return AjaxResult.CreateFaild("发生异常: " + exp.Message);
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
        /// 尝试处理商品映射，自动结束商品映射状态
        /// </summary>
        /// <param name="branch"></param>
        private void TryProcessUserMapping(TOBPBranchInfo branch)
        {
            // Up to 4 attempts, 500 ms apart. If all of them fail, the mapping state is left
            // unchanged until the next pass.
            int tryCount = 0;
            // Trace: failures raise tryCount to 1, 2 and 3, with a 500 ms sleep after each. The
            // fourth failure makes it 4, which is over 3, and the method returns after about 1.5
            // seconds of sleeping.
            AjaxResult<bool> hasUnMatchedGoodsResp;
            while (true)
            {
                hasUnMatchedGoodsResp = DbProvider.HasUnMatchedJingDongItems(branch);
                if (hasUnMatchedGoodsResp.Succed)
                {
                    break;
                }
                tryCount++;
                if (tryCount > 3)
                {
                    return;//如果一直无法正常执行，直接返回，退出线程
                }
                Thread.Sleep(500);
                continue;
            }
            // With nothing left unmatched, the mapping step is ended through the public overload,
            // which first inserts the repaired items.
            if (hasUnMatchedGoodsResp.Data == false)
            {// 映射结束，清理状态并且映射处理
                // The overload's result is ignored. If its insert fails, the branch stays in user
                // mapping and this check runs again on the next pass.
                IgnoreItemMatch(branch.tenant_id, branch.branch_no);
            }
        }

        /// <summary>
        /// Maps items by UPC only when AutoMapByUpc is set, page by page, sending each page to the
        /// platform and then saving it locally. Afterwards, with or without that step, it moves the
        /// task to UserMapping, inserts the downloaded batch and closes the step at once when
        /// nothing is unmatched. Any exception is logged with the branch number and app_poi_code
        /// and returned as a failure.
        /// </summary>
        private AjaxResult ProcessAutoMap(TOBPBranchInfo branch, JingDongClientOptions options)
        {
            try
            {
                long lastSkuComNo = 0;
                if (options.AutoMapByUpc)
                {//按UPC自动建立映射
                    while (true)
                    {
                        var autoMapableResp = DbProvider.GetAutoMapableSkus(branch, lastSkuComNo, 200);
                        // A failed query returns before the status moves to UserMapping. The saved
                        // status is still AutoMapping, so the next pass resumes here.
                        if (!autoMapableResp.Succed)
                        {
                            return AjaxResult.CreateFaild(autoMapableResp.Message);
                        }
                        var resps = autoMapableResp.Data;

                        // An empty page ends the paging and moves on to the user-mapping step.
                        if (resps.Length == 0)
                        {
                            break;
                        }
                        // Keyset paging: the next query starts after the highest com_no seen, 200
                        // rows at a time, and stops at an empty page.
                        lastSkuComNo = autoMapableResp.Data.Max(a => a.com_no);

                        // One platform request and one local list are built per page. The request
                        // carries the branch's tenant, merchant, shop and branch number.
                        var skuMapLocalUpdateList = new List<SkuMap>();
                        JdUserItemMatchRequest syncReq = new JdUserItemMatchRequest();
                        syncReq.tenantId = branch.tenant_id;
                        syncReq.mch_id = branch.mch_id;
                        syncReq.shop_id = branch.shop_id;
                        syncReq.branch_no = branch.branch_no;
                        syncReq.skuInfoList = new List<JdItemMatchRequestInfo>();

                        foreach (var skuItem in resps)
                        {
                            // The platform receives sku_code as skuId and item_no as outSkuId,
                            // while the local map pairs sku_com_no with item_no.
                            syncReq.skuInfoList.Add(new JdItemMatchRequestInfo()
                            {
                                skuId = skuItem.sku_code,
                                outSkuId = skuItem.item_no
                            });
                            skuMapLocalUpdateList.Add(new SkuMap()
                            {
                                com_no = skuItem.sku_com_no,
                                sku_code = skuItem.item_no
                            });
                        }
                        // Local mappings are saved only after the platform accepts the batch. A
                        // rejected batch is not retried, because the cursor has already moved past
                        // it.
                        AjaxResult required = JingDongAPI.UpdateSku(syncReq);
                        // When the platform rejects a page, nothing from it is saved locally and
                        // the loop moves on to the next page.
                        if (required.Succed)
                        {
                            var resp = DbProvider.SaveLocalSkuMapResult(branch, skuMapLocalUpdateList);
                            if (!resp.Succed)
                            {
                                Logger.Error("SaveMapResult异常" + JsonSerializer.SerializeObject(skuMapLocalUpdateList), resp.Message);
                            }
                        }
                    }
                }
                // From here on the branch waits in user mapping until nothing is left unmatched.
                branch.GetItemSyncObject(JsonSerializer).Current.Status = TOBPItemSyncStatus.UserMapping;
                // Saved before the batch insert, so a restart after this point resumes in user
                // mapping rather than in auto mapping.
                branch.UpdateItemSyncJson(JsonSerializer);
                DbProvider.UpdateItemSyncStatus(branch, branch.item_sync_info);
                DbProvider.InsertDownloadReparedJingDongItems(branch, branch.GetItemSyncObject(JsonSerializer).Current.BatchNo);

                bool hasUnMatchedGoods = false;
                int tryCount = 0;
                // Up to 8 attempts with no delay. If all of them fail, hasUnMatchedGoods stays
                // false and the mapping step is closed anyway.
                do
                {
                    var resp = DbProvider.HasUnMatchedJingDongItems(branch);
                    if (resp.Succed)
                    {
                        hasUnMatchedGoods = resp.Data;
                        break;
                    }
                    tryCount++;
                } while (tryCount < 8);//重试8次
                if (tryCount >= 8)
                    Thread.Sleep(100);
                // 映射结束，清理状态并且映射处理
                if (!hasUnMatchedGoods)
                {
                    // The private overload is used because the batch was already inserted above.
                    IgnoreItemMatch(branch);
                }
                return AjaxResult.CreateSucced();
            }
            catch (Exception exp)
            {
                Logger.Error("京东" + branch.branch_no + "--" + branch.app_poi_code + " ProcessAutoMap异常", exp);
                return AjaxResult.CreateFaild(exp.Message);
            }
        }

        private AjaxResult CreateSpuSkuId(TOBPBranchInfo branch, JingDongClientOptions options)
        {
            try
            {
                // The status is saved before the work starts, so after a crash SyncItemsByBranch
                // resumes at the auto-mapping step.
                branch.GetItemSyncObject(JsonSerializer).Current.Status = TOBPItemSyncStatus.AutoMapping;
                branch.UpdateItemSyncJson(JsonSerializer);
                DbProvider.UpdateItemSyncStatus(branch, branch.item_sync_info);
                DbProvider.InsertDownloadReparedJingDongItems(branch, branch.GetItemSyncObject(JsonSerializer).Current.BatchNo);
                // Any exception, including one thrown by the status save above, is logged and
                // returned as a failure. ProcessAutoMap's own result is passed back unchanged.
                return ProcessAutoMap(branch, options);
            }
            catch (Exception exp)
            {
                Logger.Error("京东" + branch.branch_no + "--" + branch.app_poi_code + " CreateSpuSkuId异常", exp);
                return AjaxResult.CreateFaild(exp.Message);
            }
        }

        /// <summary>
        /// Dispatches on the current task's status, so an interrupted task resumes at its own step.
        /// CreateSpuSkuId and AutoMapping go straight to their methods, and any other status except
        /// UserMapping downloads pages. UserMapping throws NotSupportedException, which is why the
        /// initialized loop checks for that status before calling.
        /// </summary>
        private AjaxResult SyncItemsByBranch(TOBPBranchInfo branch, JingDongClientOptions options)
        {
            var syncInfo = branch.GetItemSyncObject(JsonSerializer);
            if (syncInfo.Current.Status == TOBPItemSyncStatus.UserMapping)
            {
                throw new NotSupportedException();
            }
            else if (syncInfo.Current.Status == TOBPItemSyncStatus.CreateSpuSkuId)
            {
                return CreateSpuSkuId(branch, options);
            }
            else if (syncInfo.Current.Status == TOBPItemSyncStatus.AutoMapping)
            {
                return ProcessAutoMap(branch, options);
            }
            else
            {
                // 当前页
                try
                {
                    // The download resumes at the page after the last completed one, so an
                    // interrupted download goes on where it stopped.
                    int currentPageIndex = syncInfo.Current.CompletedPages + 1;
                    // The cursor saved with the task is passed back to the platform, so paging
                    // continues after the last stored SPU.
                    string searchAfterSpuId = syncInfo.Current.searchAfterSpuId;

                    var sw = new Stopwatch();
                    while (true)
                    {
                        sw.Reset();
                        sw.Start();
                        // DownloadItems takes the cursor by ref and may replace it. The new value
                        // is what gets saved, and it also decides whether this was the last page.
                        var result = JingDongAPI.DownloadItems(branch, currentPageIndex, ref searchAfterSpuId);
                        if (!result.Succed)
                        {
                            Logger.Info("京东下载商品失败", result.Message);
                            return AjaxResult.CreateFaild(result.Message);
                        }
                        var spus = result.Data;

                        if (spus.Count > 0)
                        {
                            // The last argument is true only for the first page of a batch.
                            DbProvider.InsertSyncItems(branch, spus, (currentPageIndex <= 1));
                        }
                        // An empty cursor from the platform marks the last page.
                        bool finalPage = string.IsNullOrEmpty(searchAfterSpuId);

                        // Progress is saved after every page, so a failure loses at most the page
                        // in progress.
                        syncInfo.Current.CompletedPages = currentPageIndex;
                        syncInfo.Current.searchAfterSpuId = searchAfterSpuId;
                        // Added to rather than set, so CompletedItems counts all items across
                        // resumed runs of the same task.
                        syncInfo.Current.CompletedItems += result.Data.Count;
                        if (finalPage)
                            syncInfo.Current.Status = TOBPItemSyncStatus.CreateSpuSkuId;

                        branch.UpdateItemSyncJson(JsonSerializer);
                        // Written for every page, including the last one, where the status has
                        // just become CreateSpuSkuId.
                        DbProvider.UpdateItemSyncStatus(branch, branch.item_sync_info);
                        if (finalPage)
                            break;
                        // The stopwatch covers the download, the insert and the status save for
                        // one page.
                        sw.Stop();
                        // Each page takes at least about 51 ms. A page that took 20 ms is followed
                        // by a 31 ms sleep.
                        if (sw.ElapsedMilliseconds < 50)
                        {
                            System.Threading.Thread.Sleep(51 - (int)sw.ElapsedMilliseconds);
                        }
                        currentPageIndex++;
                    }
                    //下载结束处理
                    return CreateSpuSkuId(branch, options);
                }
                catch (Exception exp)
                {
                    Logger.Error("京东" + branch.branch_no + "--" + branch.shop_id + "SyncItemsByBranch异常", exp);
                    return AjaxResult.CreateFaild(exp.Message);
                }
            }
        }

        /// <summary>
        /// forceFullSync is never passed here, so the stored marks are used and the leftover upload
        /// runs first. Each step must succeed before the next one runs, and the result is true only
        /// if all of them ran.
        /// </summary>
        private bool UploadBranchStock(TOBPBranchInfo branch, JingDongClientOptions options, bool forceFullSync = false)
        {
            if (string.IsNullOrEmpty(branch.shop_id)) return false;

            int inout_sheet_no = 0;
            int saleflow_com_no = 0;
            // The branch is read again from the database so the stock marks below are current, not
            // the cached values.
            branch = DbProvider.QueryJingDongBranchInfo(branch.tenant_id, branch.branch_no);
            // A full sync keeps both marks at 0. Otherwise a missing mark also counts as 0.
            if (!forceFullSync)
            {
                inout_sheet_no = branch.inout_sheet_no.HasValue ? branch.inout_sheet_no.Value : 0;
                saleflow_com_no = branch.saleflow_com_no.HasValue ? branch.saleflow_com_no.Value : 0;
            }

            var uploadOk = true;

            // Changes left over from earlier are uploaded first. New changes are then prepared and
            // uploaded. A full sync skips the first upload and passes zero marks.
            if (!forceFullSync)
            {
                //先上传
                if (DoUploadBranchStock(branch, options) == -1)
                    uploadOk = false;
            }

            //更新并上传
            if (uploadOk && !DbProvider.PrepareJingDongBranchStockForUpload(branch, options.ExcludeClassesOnStockSync,
                forceFullSync, inout_sheet_no, saleflow_com_no))
                uploadOk = false;

            // The second upload sends what the prepare step has just marked as changed.
            if (uploadOk)
                uploadOk = DoUploadBranchStock(branch, options) != -1;

            return uploadOk;
        }

        /// <summary>
        /// Returns -1 on any failure, 0 when nothing changed, and otherwise the number of changed
        /// SKU rows rather than the number of SPU groups.
        /// </summary>
        private int DoUploadBranchStock(TOBPBranchInfo branch, JingDongClientOptions options)
        {
            var classIds = options.ExcludeClassesOnStockSync == null ? "" : options.ExcludeClassesOnStockSync;
            string strMsg = string.Empty;
            // One connection is used for the change query and for saving the upload records.
            using (IDbConnection conn = DbProvider.GetConnection())
            {
                var skuStockResp = DbProvider.QueryInventoryChangedList(conn, branch, classIds);
                if (!skuStockResp.Succed)
                {
                    return -1;
                }
                var skuStockList = skuStockResp.Data;

                if (skuStockList.Length == 0)
                {
                    return 0;
                }

                // Groups keep the order in which each spu_code first appears in the query result.
                var groups = skuStockList.GroupBy(a => a.spu_code).Select(a => new KeyValuePair<string, SkuStockInfo[]>(a.Key, a.ToArray())).ToArray();
                int groupCount = groups.Length;

                Logger.Info("京东" + branch.branch_no + "--" + branch.mch_id + "--" + branch.shop_id,
                    string.Format("共{0}个京东商品要更新库存", groupCount));
                int runningCount = 0;
                // groupCount is the number of groups not yet sent. The Skip below starts at
                // groups.Length minus that count.
                while (groupCount > 0)
                {
                    //准备更新库存数据
                    runningCount++;
                    strMsg = string.Format("第{0}次上传准备数据", runningCount);
                    Logger.Info("京东" + branch.branch_no + "--" + branch.mch_id + "--" + branch.shop_id, strMsg);

                    // Batches of 40 SPU groups. For 95 groups the batches are taken at offsets 0,
                    // 40 and 80 with sizes 40, 40 and 15. Groups with an empty key still count but
                    // are not sent.
                    var syncingGroups = groups.Skip(groups.Length - groupCount).Take(40).ToArray();
                    var _stocks = new List<SpuStockSync>();
                    foreach (var group in syncingGroups)
                    {
                        if (string.IsNullOrEmpty(group.Key))
                        {
                            Logger.Info("京东" + branch.branch_no + "--" + branch.mch_id + "--" + branch.shop_id,
                                "存在为空的spu_code,忽略这些记录，不上传");
                            continue;
                        }

                        var jdSpuInfo = new SpuStockSync()
                        {
                            app_spu_code = group.Key,
                            skus = new List<SkuStockSyncItem>()
                        };
                        foreach (var skuData in group.Value)
                        {
                            // Negative stock is sent as 0, and the cast drops fractions, so 3.7 is
                            // sent as 3.
                            if (skuData.qty < 0) skuData.qty = 0;
                            jdSpuInfo.skus.Add(new SkuStockSyncItem()
                            {
                                sku_id = skuData.sku_code,
                                local_sku_id = skuData.local_sku_code,
                                stock = ((int)skuData.qty).ToString()
                            });
                        }
                        _stocks.Add(jdSpuInfo);
                    }
                    //进行存储数据上传
                    strMsg = string.Format("第{0}次上传[上传库存]", runningCount);
                    // Each batch goes to the platform in one call. A failed call returns -1, while
                    // records from earlier batches that were already saved stay saved.
                    var jdResp = JingDongAPI.UploadStockToJingDong(branch, _stocks);
                    if (!jdResp.Succed)
                    {
                        return -1;
                    }
                    // Subtracts the whole batch, including groups skipped for an empty key, so the
                    // loop always ends.
                    groupCount -= syncingGroups.Length;
                    // Records are saved only when the platform reports Data as true. Otherwise the
                    // same rows show up as changed on the next query.
                    if (jdResp.Data)
                    {
                        strMsg = string.Format("第{0}次上传[更新库存上传记录]", runningCount);
                        // A failed save returns -1 at once, and later batches are not sent in this
                        // run.
                        var saveHistroyRes = DbProvider.SaveSyncedStockRecords(conn, branch, _stocks);
                        if (!saveHistroyRes.Succed)
                        {
                            return -1;
                        }
                    }
                    // A pause of 600 ms between batches sets the upload pace.
                    System.Threading.Thread.Sleep(600);
                }
                return skuStockList.Length;
            }
        }

        private bool UploadBranchPrice(TOBPBranchInfo branch, JingDongClientOptions options)
        {
            // Unlike the stock upload, the branch is not read again and no marks are passed. The
            // prepare step gets its own connection and the whole options object.
            bool uploadOk = true;

            //先上传
            if (DoUploadBranchPrice(branch, options) == -1)
                uploadOk = false;

            //更新并上传
            if (uploadOk)
            {
                using (IDbConnection conn = DbProvider.GetConnection())
                {
                    if (!DbProvider.PrepareJingDongBranchPriceForUpload(conn, branch, options).Succed)
                        uploadOk = false;
                }
            }

            if (uploadOk)
                uploadOk = DoUploadBranchPrice(branch, options) != -1;

            return uploadOk;
        }

        /// <summary>
        /// Same shape and return values as DoUploadBranchStock: -1 on failure, 0 when nothing
        /// changed, and otherwise the number of changed rows.
        /// </summary>
        private int DoUploadBranchPrice(TOBPBranchInfo branch, JingDongClientOptions options)
        {
            string strMsg = string.Empty;

            // Price upload uses the same excluded classes as stock upload.
            var classIds = options.ExcludeClassesOnStockSync == null ? "" : options.ExcludeClassesOnStockSync;

            using (IDbConnection conn = DbProvider.GetConnection())
            {
                var skuPriceResp = DbProvider.QueryPriceChangedList(conn, branch, classIds);
                if (!skuPriceResp.Succed)
                {
                    return -1;
                }
                var skuPriceList = skuPriceResp.Data;

                if (skuPriceList.Length == 0)
                {
                    return 0;
                }

                var groups = skuPriceList.GroupBy(a => a.spu_code).Select(a => new KeyValuePair<string, SkuPriceInfo[]>(a.Key, a.ToArray())).ToArray();
                int groupCount = groups.Length;

                Logger.Info("京东" + branch.branch_no + "--" + branch.shop_id,
                    string.Format("共{0}个京东商品要更新价格", groupCount));
                int runningCount = 0;
                while (groupCount > 0)
                {
                    //准备更新价格数据
                    runningCount++;
                    strMsg = string.Format("第{0}次上传准备价格数据", runningCount);
                    Logger.Info("京东" + branch.branch_no + "--" + branch.shop_id, strMsg);

                    // Price batches hold 50 SPU groups, against 40 for stock.
                    var syncingGroups = groups.Skip(groups.Length - groupCount).Take(50).ToArray();
                    List<SpuPriceSync> _prices = new List<SpuPriceSync>();
                    foreach (var group in syncingGroups)
                    {
                        if (string.IsNullOrEmpty(group.Key))
                        {
                            Logger.Info("京东" + branch.branch_no + "--" + branch.shop_id,
                                "存在为空的spu_code,忽略这些记录，不上传");
                            continue;
                        }
                        var jdSpuInfo = new SpuPriceSync()
                        {
                            app_spu_code = group.Key,
                            skus = new List<SkuPriceSyncItem>()
                        };
                        foreach (var skuData in group.Value)
                        {
                            // Zero or negative prices are not sent, but the SPU is still added,
                            // possibly with an empty sku list.
                            if (skuData.price <= 0)
                            {
                                continue;//暂时忽略商品価格为0的商品
                            }
                            // The price goes out as text with two decimals, so 12.5 becomes
                            // "12.50". Here sku_id carries the local SKU code, while the stock
                            // upload sends sku_code as sku_id.
                            jdSpuInfo.skus.Add(new SkuPriceSyncItem()
                            {
                                sku_id = skuData.local_sku_code,
                                price = skuData.price.ToString("F2")
                            });
                        }
                        _prices.Add(jdSpuInfo);
                    }
                    //进行存储数据上传
                    strMsg = string.Format("第{0}次上传价格", runningCount);
                    // A failed batch returns -1. Records for the batches before it are already
                    // saved, because saving happens after every accepted batch.
                    var jdResp = JingDongAPI.UploadPriceToJingDong(branch, _prices);
                    if (!jdResp.Succed)
                    {
                        return -1;
                    }

                    groupCount -= syncingGroups.Length;
                    //更新价格上传记录
                    strMsg = string.Format("第{0}次上传[更新价格上传记录]", runningCount);
                    // Unlike the stock upload, records are saved after every accepted batch.
                    var saveHistroyRes = DbProvider.SaveSyncedPriceRecords(conn, branch, _prices);
                    if (!saveHistroyRes.Succed)
                    {
                        return -1;
                    }
                    System.Threading.Thread.Sleep(600);
                }
                return skuPriceList.Length;
            }
        }

        /// <summary>
        /// Checks local records first and calls the platform only when the stored order is missing
        /// or not yet completed. Cancelled orders are deleted, and unfinished ones are saved and
        /// reported as pending. Completed ones are posted through WriteoffOrder on the same open
        /// connection.
        /// </summary>
        private object WriteoffJingDongOrder(TOBPBranchInfo branch, JingDongClientOptions options, string order_id)
        {
            using (IDbConnection conn = DbProvider.GetConnection())
            {
                // Opened here because every provider call below shares it.
                conn.Open();
                var pullResp = DbProvider.GetPlatformOrder(conn, branch, order_id);
                if (!pullResp.Succed)
                {
                    return new { succed = false, message = "数据库查找订单" + order_id + "时异常:" + pullResp.Message };
                }
                // Checked before the order read's result is used, so an order that is already
                // posted returns success even when no stored order row was found.
                var writeOffCompletedResp = DbProvider.IsOrderWriteOff(conn, branch, order_id);
                if (!writeOffCompletedResp.Succed)
                {
                    return new { succed = false, message = "数据库检查订单" + order_id + "是否核销时异常:" + writeOffCompletedResp.Message };
                }
                // A repeat call for an order already posted returns success without posting it
                // again.
                if (writeOffCompletedResp.Data)
                {// 之前已经核销成功的订单不需要再次核销
                    return new { succed = true, message = "京东订单" + order_id + "已经核销完成" };
                }

                var dbOrder = pullResp.Data;
                // "90000" is treated as the completed status. Anything else is fetched again from
                // the platform.
                if (dbOrder == null || dbOrder.order_status != "90000")
                {//数据库没有保存这样的单或者该状态不是完成
                    var resp = JingDongAPI.DownloadOrderDetail(branch, order_id);
                    if (resp.Status == OrdeResponseStatus.Expired)
                    {
                        return new { succed = false, message = string.Format("订单{0}超出查询范围，京东平台禁止查询该单明细", order_id) };
                    }
                    else if (resp.Status == OrdeResponseStatus.NetError)
                    {
                        return new { succed = false, message = "核销京东订单时发生网络错误:" + resp.msg };
                    }
                    else if (resp.Status == OrdeResponseStatus.RespError)
                    {
                        return new { succed = false, message = "核销京东订单时, 京东返回错误:" + resp.msg };
                    }
                    else
                    {
                        dbOrder = resp.order;
                        if (dbOrder == null)
                        {
                            return new { succed = false, message = "未下载到订单:" + order_id };
                        }
                        // 取消单据，需要删除
                        if (dbOrder.order_status == "20020" || dbOrder.order_status == "20040")
                        {
                            // Statuses 20020 and 20040 are both handled as cancelled here, and the
                            // stored order is deleted before returning.
                            DbProvider.DeletePlatformOrder(conn, branch, dbOrder.order_id);
                            return new { succed = false, message = "京东订单" + order_id + "处于取消状态，不可核销" };
                        }
                        else
                        {
                            // The fresh order is saved before the status check below, so an
                            // unfinished order is kept for the background retry.
                            var saveResp = DbProvider.SavePlatformOrder(conn, branch, dbOrder);
                            if (!saveResp.Succed)
                            {
                                return new { succed = false, message = "保存订单到数据库失败:" + saveResp.Message };
                            }
                        }
                    }
                }

                // This check applies both to a stored order and to one just downloaded.
                if (dbOrder.order_status != "90000")
                {// 订单未完成
                    // An order that is not completed yet still returns success, because it is kept
                    // and posted later by the background loop.
                    return new { succed = true, message = string.Format("订单{0}处于未完成状态，一旦该单完成，示例中间件会自动核销该订单", order_id) };
                }

                if (!WriteoffOrder(conn, branch, options, dbOrder))
                {// 核销过程中发生异常操作
                    return new { succed = false, message = "订单核销失败，但已经保存在数据库，请到中间件完成商品匹配后，该单会自动核销" };
                }

                return new { succed = true, message = "订单核销完成" };
            }
        }

        /// <summary>
        /// 同步订单，调用非订单主体的线程
        /// </summary>
        /// <param name="branch"></param>
        /// <param name="options"></param>
        /// <returns></returns>
        private bool SyncOrders(TOBPBranchInfo branch, JingDongClientOptions options)
        {
            // Walks day by day from the saved sync point to today, requesting each day page by
            // page, storing new or unfinished orders and posting completed ones. The sync point is
            // saved after a day's last page, so an interrupted run resumes at the start of the day
            // it stopped in. Any exception or failed call returns false, and the saved point stays
            // at the last finished day.
            try
            {
                DateTime downloadTime = DateTime.MinValue;
                string vernier = null;
                // If nothing is parsed, downloadTime stays at MinValue, which the check below
                // treats as having no point.
                MeituanOrderSyncPointUtility.ParseOrderSyncPoint(branch.order_sync_point, ref downloadTime, ref vernier);

                // Without a saved sync point, the download starts four days back from today's
                // midnight.
                if (downloadTime == DateTime.MinValue)
                {// 如果初始化分点，就下载过去四天的单
                    downloadTime = DateTime.Now.Date.AddDays(-4);
                }

                // The range ends at the last second of today.
                var endTime = DateTime.Now.Date.AddDays(1).AddSeconds(-1);

                using (IDbConnection conn = DbProvider.GetConnection())
                {
                    conn.Open();

                    // The first day starts at the saved sync point, which can fall in the middle
                    // of a day. Every later day starts at midnight, because the step is
                    // dwTime.Date.AddDays(1).
                    for (var dwTime = downloadTime; dwTime <= endTime; dwTime = dwTime.Date.AddDays(1))
                    {
                        // Example: with a point at 14:30 two days ago, the windows are 14:30 to
                        // the next midnight, then that midnight to today's midnight, then today's
                        // midnight to now.
                        Logger.Info("同步订单", string.Format("{0}, {1}", dwTime, vernier));
                        bool isToday = dwTime.Date == DateTime.Now.Date;
                        // For earlier days the query window runs to the next midnight. For today
                        // it runs only to now, so today's orders are fetched up to the moment of
                        // the call.
                        DateTime dayQueryEndTime = isToday ? DateTime.Now : dwTime.Date.AddDays(1);

                        // page_count starts at 1, so the first page is always requested. It is
                        // then replaced by totalPage from the first non-empty answer.
                        int current_page_index = 1;
                        int page_count = 1;
                        while (true)
                        {
                            if (current_page_index > page_count)
                            {
                                break;
                            }
                            var orderQueryRequest = new JdQueryOrderListRequest()
                            {
                                mch_id = branch.mch_id,
                                shop_id= branch.shop_id,
                                orderStartTime_begin = dwTime,
                                orderStartTime_end = dayQueryEndTime,
                                pageNo = current_page_index
                            };

                            // A failed page request ends the whole run. Days that were already
                            // finished keep their saved points.
                            var apiResponse = JingDongAPI.GetOrdersByPage(branch, orderQueryRequest);
                            if (!apiResponse.Succed)
                            {
                                return false;
                            }
                            var respData = apiResponse.Data;
                            
                            // An empty or missing page leaves the loop before the sync point is
                            // updated, so the same day is requested again on the next run.
                            if (respData == null ||respData.resultList == null || respData.totalCount == 0)
                            {
                                break;
                            }

                            bool hasOrders = respData.totalCount > 0;
                            if(hasOrders){
                                page_count = respData.totalPage;
                                
                                // Order ids are turned into strings here and matched against the
                                // stored orders and against the ids the back office has already
                                // posted.
                                var order_ids = respData.resultList.Select(a => a.orderId.ToString()).ToArray();
                                var existedOrdersResp = DbProvider.GetPlatformOrders(conn, branch, order_ids);
                                var writeOffedIdsResp = DbProvider.GetWriteOffOrderIds(conn, branch, order_ids);
                                if (!existedOrdersResp.Succed)
                                {
                                    Logger.Error(branch.branch_no + "--" + branch.mch_id + "--" + branch.shop_id + " GetPlatformOrders异常:", existedOrdersResp.Message);
                                    return false;
                                }
                                if (!writeOffedIdsResp.Succed)
                                {
                                    Logger.Error(branch.branch_no + "--" + branch.mch_id + "--" + branch.shop_id + " GetWriteOffOrders异常:", writeOffedIdsResp.Message);
                                    return false;
                                }
                                var existedOrdersDict = existedOrdersResp.Data.ToDictionary(a => a.order_id, a => a);
                                var writeOffedIds = writeOffedIdsResp.Data;

                                foreach (var jdOrder in respData.resultList)
                                {
                                    TOBPOrder existedDbOrder = null;
                                    string order_id = jdOrder.orderId.ToString();
                                    if (existedOrdersDict.TryGetValue(order_id, out existedDbOrder))
                                    {
                                        // saved_flag marks an order that was already posted to the
                                        // back office, so it is skipped rather than posted twice.
                                        if (existedDbOrder.saved_flag == true)
                                        {
                                            continue;
                                        }
                                    }
                                    // An order the back office already lists as posted is skipped,
                                    // even when its stored row is not flagged.
                                    if (writeOffedIds.Contains(order_id))
                                    {
                                        continue;
                                    }
                                    
                                    // A stored order that is already completed ("90000") is kept
                                    // as it is. New or unfinished orders are stored again with the
                                    // platform's current status.
                                    if (existedDbOrder == null || existedDbOrder.order_status != "90000")
                                    {
                                        existedDbOrder = new TOBPOrder()
                                        {
                                            platformId = "jingdong",
                                            branch_no = branch.branch_no,
                                            order_id = order_id,
                                            order_status = jdOrder.orderStatus.ToString(),
                                            order_time = jdOrder.orderPurchaseTime,
                                            create_time = DateTime.Now,
                                            json = JsonSerializer.SerializeObject(jdOrder),
                                            saved_flag = false
                                        };
                                        // A failed save ends the run at once.
                                        if (!DbProvider.SavePlatformOrder(conn, branch, existedDbOrder).Succed)
                                        {
                                            return false;
                                        }
                                    }

                                    // Only completed orders are posted. Orders in other states
                                    // stay stored, and ProcessUncompletedOrder looks at them again
                                    // later.
                                    if (existedDbOrder != null && existedDbOrder.order_status == "90000")
                                    {
                                        // The result is ignored. A failed post leaves the order
                                        // unflagged and, when the parse names unmapped items,
                                        // records them on the order for the retry pass.
                                        WriteoffOrder(conn, branch, options, existedDbOrder);
                                    }
                                }
                            }
    
                            //更新下载点
                            bool writeoffOver = false;
                            bool nextPage = current_page_index < page_count;

                            if (!hasOrders)
                            {//没有下载到订单
                                if (isToday)
                                {//上次下载已到终点
                                    writeoffOver = true;
                                    // Saving the end of today's window as the sync point makes the
                                    // next run start from this moment instead of from midnight.
                                    SaveOrderDownloadState(branch, dayQueryEndTime, "");//存储下一次开始的时间点
                                }
                                else
                                {
                                    SaveOrderDownloadState(branch, dwTime.Date.AddDays(1), "");//存储下一次开始的时间点
                                    nextPage = false;
                                    break;//退出循环直接开始下一天
                                }
                            }
                            else if (!nextPage)
                            {//证明该报文是最后一页
                                if (isToday)
                                {
                                    writeoffOver = true;
                                    SaveOrderDownloadState(branch, dayQueryEndTime, "");
                                }
                                else
                                {
                                    // A finished earlier day saves the next midnight, so a later
                                    // run starts with the following day.
                                    SaveOrderDownloadState(branch, dwTime.Date.AddDays(1), "");//存储下一次开始的时间点
                                    // Moving to the next day resets the cursor.
                                    vernier = "";
                                }
                            }
                            // Today is the last day in the range, so returning here ends the run.
                            if (writeoffOver)
                                return true;

                            if (!nextPage)
                                break;
                            current_page_index++;
                        }
                    }
                }
                return true;
            }
            catch (Exception exp)
            {
                Logger.Error("SyncOrders", exp);
                return false;
            }
        }

        /// <summary>
        /// Rechecks orders stored with status "20020" up to two days before now, skipping those
        /// whose refund is already posted. For each one it fetches the order from the platform,
        /// builds a refund record, saves it and posts it. Download and parse failures for one order
        /// only skip that order, while a failed query or save ends the run. The log text is
        /// collected in a StringBuilder and written once in the finally block.
        /// </summary>
        private bool SyncRefundOrders(TOBPBranchInfo branch, JingDongClientOptions options)
        {
            StringBuilder xiaotaoji = new StringBuilder("开始退货单同步").AppendLine();
            DateTime now = DateTime.Now;
            // Only orders stored with status "20020" up to two days before now are checked for
            // refunds.
            var endTime = now.AddDays(-2);//只把前两天的已核销的单取出来

            try
            {
                using (IDbConnection conn = DbProvider.GetConnection())
                {
                    //获取原订单
                    var writedOffOrdersResp = DbProvider.QueryPlatformOrdersByMinTime(conn, branch, "20020", endTime);
                    if (!writedOffOrdersResp.Succed)
                    {
                        xiaotaoji.AppendLine("读取原已核销订单异常" + writedOffOrdersResp.Message);
                        return false;
                    }

                    //获取已下载的退货单
                    var refundOrdersResp = DbProvider.QueryRefundOrders(conn, branch, writedOffOrdersResp.Data.Select(a => TOBPRefundOrder.GetSrcOrderKey(a)).ToArray());
                    if (!refundOrdersResp.Succed)
                    {
                        xiaotaoji.AppendLine("读取退货单下载记录异常" + refundOrdersResp.Message);
                        return false;
                    }
                    var writedOffRefundsResp = DbProvider.GetWriteOffRefundIds(conn, branch, refundOrdersResp.Data.SelectMany(a => a.RefundIds).ToArray());
                    if (!writedOffRefundsResp.Succed)
                    {
                        xiaotaoji.AppendLine("获取已核销退货单据异常" + writedOffRefundsResp.Message);
                        return false;
                    }

                    var refundOrderDic = refundOrdersResp.Data.ToDictionary(a => a.order_id, a => a);

                    foreach (var order in writedOffOrdersResp.Data)
                    {
                        TOBPRefundOrder refundOrder = null;
                        //解析退货单

                        if (writedOffRefundsResp.Data.Contains(order.order_id))
                        {
                            continue;
                        }
                        // Looks up a single order by its id, first page only.
                        var wmOrderInfo = new JdQueryOrderListRequest()
                        {
                            mch_id = branch.mch_id,
                            shop_id = branch.shop_id,
                            pageNo = 1,
                            orderId = order.order_id
                        };
                        var resp = JingDongAPI.GetOrdersByPage(branch, wmOrderInfo);
                        if (!resp.Succed)
                        {
                            xiaotaoji.AppendLine("下载" + order.order_id + "的退款记录失败: " + resp.Message);
                            continue;
                        }
                        var jdorderPage = resp.Data;

                        if (jdorderPage == null || jdorderPage.resultList == null || jdorderPage.totalCount == 0)
                        {
                            // An empty answer skips only this order.
                            continue;
                        }
                        // Only the first result is used.
                        JdOrderInfo jdorder = jdorderPage.resultList[0];
                        if (jdorder != null)
                        {
                            // A refund whose items are not all known locally is logged and skipped
                            // without being saved.
                            var parseResp = ParseRefundOrderFromJson(conn, branch, options, order.order_id, jdorder);
                            if (parseResp.Status != RefundOrderResponseStatus.Succed || parseResp.DbOrder == null)
                            {
                                xiaotaoji.AppendLine("下载" + order.order_id + "的退款记录失败: " + parseResp.msg);
                                continue;
                            }
                            refundOrder = parseResp.DbOrder;
                        }
                        else
                        {
                            continue;
                        }

                        // Saved before posting, so a refund record exists even when the post below
                        // fails.
                        var resp2 = DbProvider.SavePlatformRefundOrder(conn, branch, refundOrder);
                        if (!resp2.Succed)
                        {
                            xiaotaoji.AppendLine("保存" + order.order_id + "的退款记录到数据库失败: " + resp2.Message);
                            return false;
                        }

                        var writeOffResp = WriteOffJingDongRefundOrderToSystem(branch, options, jdorder);

                        if (!writeOffResp.Succed)
                        {
                            Logger.Error("京东退款核销失败" + order.order_id, "错误信息" + writeOffResp.Message);
                        }
                        else
                        {
                            // The refund is marked as posted only after posting succeeds, so
                            // failed ones are tried again on the next run.
                            DbProvider.SetPlatformRefundOrderWriteoffCompleted(conn, branch, refundOrder.src_order_key);
                        }
                    }

                }
                return true;
            }
            catch (Exception exp)
            {
                xiaotaoji.AppendLine(string.Format("发生异常{0}", exp));
                return false;
            }
            finally
            {
                xiaotaoji.Append("结束退款同步");
                Logger.Info("退款同步处理", xiaotaoji.ToString());
            }
        }

        /// <summary>
        /// Retries posting refunds stored in the last ten days that the database returns as not
        /// saved, checking the back office's posted ids first. Each stored JSON is turned back into
        /// an order and passed to WriteOffJingDongRefundOrderToSystem. Failures are logged and left
        /// for the next hourly pass.
        /// </summary>
        private bool ProcessUncompletedRefundOrder(TOBPBranchInfo branch, JingDongClientOptions options)
        {
            StringBuilder xiaotaoji = new StringBuilder();
            try
            {
                DateTime endTime;
                // Refunds stored within the last ten days, counted from midnight, are retried.
                endTime = DateTime.Now.Date.AddDays(-10);

                using (IDbConnection conn = DbProvider.GetConnection())
                {
                    //获取未核销的退货单
                    var notsavedOrdersResp = DbProvider.QueryNotSavedRefundOrders(conn, branch, endTime);
                    if (!notsavedOrdersResp.Succed)
                    {
                        xiaotaoji.AppendLine("读取未核销订单异常" + notsavedOrdersResp.Message);
                        return false;
                    }

                    if (notsavedOrdersResp.Data.Length == 0)
                    {
                        xiaotaoji.AppendLine("数据库内没有未核销订单");
                        return true;
                    }

                    var writedOffRefundsResp = DbProvider.GetWriteOffRefundIds(conn, branch, notsavedOrdersResp.Data.SelectMany(a => a.RefundIds).ToArray());
                    if (!writedOffRefundsResp.Succed)
                    {
                        xiaotaoji.AppendLine("获取已核销退货单据异常" + writedOffRefundsResp.Message);
                        return false;
                    }

                    foreach (var rfOrder in notsavedOrdersResp.Data)
                    {
                        var dbOrder = JsonSerializer.DeserializeObject<JdOrderInfo>(rfOrder.json);

                        // The posting check is keyed on the order id, because that same id is used
                        // as the refund id when the refund is parsed.
                        if (!writedOffRefundsResp.Data.Contains(dbOrder.orderId.ToString()))
                        {
                            var writeOffResp = WriteOffJingDongRefundOrderToSystem(branch, options, dbOrder);
                            if (!writeOffResp.Succed)
                            {
                                Logger.Error("京东退款核销失败" + rfOrder.order_id, "错误信息" + writeOffResp.Message);
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception exp)
            {
                xiaotaoji.AppendLine(string.Format("发生异常{0}", exp));
                return false;
            }
            finally
            {
                xiaotaoji.Append("结束未完成退款单");
                Logger.Info("未完成退款单循环处理", xiaotaoji.ToString());
            }
        }

        /// <summary>
        /// Retries stored orders from the last ten days that the database reports as not saved.
        /// Orders the back office already holds are only flagged. Unfinished ones are checked on
        /// the platform, deleted when the platform reports 20020, and refreshed and posted when
        /// completed. Completed ones are posted directly.
        /// </summary>
        private bool ProcessUncompletedOrder(TOBPBranchInfo branch, JingDongClientOptions options)
        {
            StringBuilder xiaotaoji = new StringBuilder();
            try
            {
                DateTime now = DateTime.Now.Date;
                // Unposted orders from the last ten days are retried.
                var startTime = now.AddDays(-10);

                using (IDbConnection conn = DbProvider.GetConnection())
                {
                    conn.Open();
                    //获取未核销的订单
                    var notsavedOrdersResp = DbProvider.QueryNotSavedOrders(conn, branch, startTime);
                    if (!notsavedOrdersResp.Succed)
                    {
                        xiaotaoji.AppendLine("读取未核销订单异常" + notsavedOrdersResp.Message);
                        return false;
                    }

                    if (notsavedOrdersResp.Data.Length == 0)
                    {
                        xiaotaoji.AppendLine("数据库内没有未核销订单");
                        return true;
                    }
                    var writedOffOrdersResp = DbProvider.GetWriteOffOrderIds(conn, branch, notsavedOrdersResp.Data.Select(a => a.order_id).ToArray());
                    if (!writedOffOrdersResp.Succed)
                    {
                        xiaotaoji.AppendLine("读取核销单据失败" + writedOffOrdersResp.Message);
                        return false;
                    }
                    //以最终核销结果为准
                    var writeOffOrderIds = writedOffOrdersResp.Data;
                    // The loop can reassign dbOrder, so the refreshed order, not the stored one,
                    // is what gets posted.
                    for (int i = 0; i < notsavedOrdersResp.Data.Length; i++)
                    {
                        var dbOrder = notsavedOrdersResp.Data[i];
                        // An order the back office already holds is only flagged as done, not
                        // posted again.
                        if (writeOffOrderIds.Contains(dbOrder.order_id))
                        {
                            DbProvider.SetPlatformOrderWriteoffCompleted(conn, branch, dbOrder);
                            dbOrder.saved_flag = true;
                        }
                        else
                        {
                            xiaotaoji.AppendLine();
                            if (dbOrder.order_status != "90000")
                            {
                                // A locally unfinished order is checked online. It is posted only
                                // once the platform reports 90000.
                                var resp = JingDongAPI.QueryOrderStatus(branch, dbOrder);
                                // Any failed or empty status answer leaves the order as it is for
                                // the next pass.
                                if (!resp.Succed || resp.Data == null || resp.Data.resultList == null || resp.Data.resultList.Count == 0)
                                {
                                    continue; //下次继续查询
                                }
                                var jdOrderOnline = resp.Data.resultList[0];
                                if (jdOrderOnline.orderStatus != 90000)
                                {
                                    if (jdOrderOnline.orderStatus == 20020)
                                    {//处于取消状态，删除该单
                                        // Status 20020 counts as cancelled, so the stored order is
                                        // removed.
                                        DbProvider.DeletePlatformOrder(conn, branch, dbOrder.order_id);
                                    }
                                    xiaotaoji.AppendLine(string.Format("订单{0}最新状态{1}, 不核销", dbOrder.order_id, jdOrderOnline.orderStatus));
                                    continue;
                                }

                                // Rebuilt from the platform's answer with saved_flag false, so the
                                // post below uses the current JSON.
                                dbOrder = new TOBPOrder
                                {
                                    platformId = "jingdong",
                                    branch_no = branch.branch_no,
                                    order_id = jdOrderOnline.orderId.ToString(),
                                    order_status = jdOrderOnline.orderStatus.ToString(),
                                    order_time = jdOrderOnline.orderPurchaseTime,
                                    create_time = DateTime.Now,
                                    json = JsonSerializer.SerializeObject(jdOrderOnline),
                                    saved_flag = false
                                };
                                // The refreshed order is stored before posting, so a failed post
                                // is retried from current data.
                                DbProvider.SavePlatformOrder(conn, branch, dbOrder);
                            }


                            if (WriteoffOrder(conn, branch, options, dbOrder))
                            {
                                xiaotaoji.AppendLine("订单" + dbOrder.order_id + "核销完成");
                            }
                            else
                            {
                                xiaotaoji.AppendLine("订单" + dbOrder.order_id + "核销失败，下次继续尝试");
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception exp)
            {
                xiaotaoji.AppendLine(string.Format("发生异常{0}", exp));
                return false;
            }
            finally
            {
                xiaotaoji.Append("结束未完成订单循环");
                Logger.Info("未完成订单循环处理", xiaotaoji.ToString());
            }
        }

        /// <summary>
        /// Writes the point to the database and then updates the cached branch field whatever the
        /// database result was. The result is returned, but SyncOrders does not check it.
        /// </summary>
        private AjaxResult SaveOrderDownloadState(TOBPBranchInfo branch, DateTime time, string vernier)
        {
            // The time and the cursor are joined into one text, which ParseOrderSyncPoint reads
            // back at the start of SyncOrders.
            string dtSaveString = MeituanOrderSyncPointUtility.BuildOrderSyncPointText(time, vernier);
            var resp = DbProvider.UpdateOrderSyncPoint(branch, dtSaveString);
            branch.order_sync_point = dtSaveString;
            return resp;
        }

        private bool WriteoffOrder(IDbConnection cn, TOBPBranchInfo branch, JingDongClientOptions options, TOBPOrder dbOrder)
        {
            // Posting goes ahead only when every product in the order maps to a known item number.
            var wrtieoffModel = ParseOrder(cn, branch, options, dbOrder.order_id, dbOrder.json);//建立数据解析器
            if (!wrtieoffModel.Succed)
            {
                // The order gets error lists only when the parse reported them. A parse that
                // failed for other reasons just returns false.
                if (wrtieoffModel.ErrorSkus != null || wrtieoffModel.ErrorSpus != null)
                {
                    Logger.Error(wrtieoffModel.Message, "order_id:" + dbOrder.order_id + ",ErrorSPU:" + string.Join(",", wrtieoffModel.ErrorSpus) + ", ErrorSKUS: " + string.Join(",", wrtieoffModel.ErrorSkus));
                    // Lists are stored comma-joined; for example, ErrorSkus of "A1" and "B2"
                    // becomes "A1,B2".
                    dbOrder.err_skus = wrtieoffModel.ErrorSkus == null ? "" : string.Join(",", wrtieoffModel.ErrorSkus);
                    dbOrder.err_spus = wrtieoffModel.ErrorSpus == null ? "" : string.Join(",", wrtieoffModel.ErrorSpus);
                    // Unmapped SKUs are stored on the order so it can be found and posted once
                    // mapping is done.
                    DbProvider.SetPlatformOrderError(cn, branch, dbOrder);
                }
                return false;
            }
            // The order passed on is the one deserialized by ParseOrder, with localSkuId filled
            // for every product.
            var writeOffResp = WriteOffJingDongOrderToSystem(branch, options, wrtieoffModel.JingDongOrder);
            if (!writeOffResp.Succed)
            {
                Logger.Error("京东核销失败" + dbOrder.order_id, "错误信息" + writeOffResp.Message);
            }
            else
            {
                // The order is marked as posted only after the back office accepts it.
                DbProvider.SetPlatformOrderWriteoffCompleted(cn, branch, dbOrder);
            }
            // Returns the back office result, so true means the back office accepted the order.
            return writeOffResp.Succed;
        }

        /// <summary>
        /// Deserializes the stored JSON, looks up which skuIds have local item numbers, and
        /// requires each product's skuIdIsv to be among them. On success every product's localSkuId
        /// is set and the order is returned, and an order with no products also succeeds.
        /// Exceptions are logged and returned as a failed result.
        /// </summary>
        private JdOrderParseResult ParseOrder(IDbConnection cn, TOBPBranchInfo branch, JingDongClientOptions options, string order_id, string json)
        {
            try
            {
                var jdOrderInfo = JsonSerializer.DeserializeObject<JdOrderInfo>(json);
                if (jdOrderInfo == null)
                {//解析订单内容不合预期
                    return new JdOrderParseResult() { Succed = false, Message = "解析订单内容不合预期，可能是接口变更" };
                }

                var productList = jdOrderInfo.orderProductList;
                if (productList != null && productList.Count > 0)
                {
                    // Empty skuIds and duplicates are dropped before the lookup, so one query
                    // covers the whole order.
                    var skuIds = productList.Select(a => a.skuId).Where(a=> !string.IsNullOrEmpty(a)).Distinct().ToArray();
                    // The same "jingdong" platform id that is stored on orders is passed to the
                    // item-number lookup.
                    var existsItemNosQuery = DbProvider.GetExistsItemNos(cn, branch, "jingdong", skuIds);
                    if (!existsItemNosQuery.Succed || existsItemNosQuery.Data == null)
                    {
                        return new JdOrderParseResult() { Succed =false, Message = existsItemNosQuery.Message};
                    }

                    var spuErrorList = new List<string>();
                    var spuErrorSkus = new List<string>();

                    foreach (var product in productList)
                    {
                        // The order passes only if each product's skuIdIsv is among the item
                        // numbers returned for its skuIds.
                        if (!existsItemNosQuery.Data.Contains(product.skuIdIsv))
                        {// 在商品库中没有找到对应的货号
                            Logger.Info("京东商品核销", "商品库中没有京东单据" + order_id + "的sku_id【" + product.skuId + "】对应的货号【" + product.skuIdIsv + "】");
                            spuErrorSkus.Add(product.skuIdIsv);
                            continue;
                        }
                        // 找到了对应的货号设置为本地货号
                        product.localSkuId = product.skuIdIsv;
                    }
                    //产生错误商品不进行核销
                    if (spuErrorList.Count > 0 || spuErrorSkus.Count > 0)
                    {
                        return new JdOrderParseResult()
                        {
                            Succed = false,
                            ErrorSkus = spuErrorSkus.ToArray(),
                            ErrorSpus = spuErrorList.ToArray()
                        };
                    }
                }

                //忽略优惠信息
                return new JdOrderParseResult()
                {
                    Succed = true,
                    JingDongOrder = jdOrderInfo,
                    Message = "商品映射错误"
                };
            }
            catch (Exception exp)
            {
                Logger.Error("解析京东订单异常", exp);
                return new JdOrderParseResult() { Succed = false, Message = exp.ToString() };
            }
        }

        /// <summary>
        /// Runs the same item check as ParseOrder, but on an order that is already parsed, and an
        /// empty product list counts as an error. On success it returns a refund record keyed by
        /// platform, branch and order id, holding the order JSON and the single refund id.
        /// </summary>
        private JdRefundParseResponse ParseRefundOrderFromJson(IDbConnection cn, TOBPBranchInfo branch, JingDongClientOptions options,string order_id, JdOrderInfo jdOrderInfo)
        {
            var OrderInfo = jdOrderInfo;

            if (OrderInfo == null)
            {
                return new JdRefundParseResponse() { Status = RefundOrderResponseStatus.ParseError, msg = "解析订单内容不合预期" };
            }

            var productList = OrderInfo.orderProductList;
            // A refund with no product lines is reported as a parse error and is not saved.
            if (productList == null || productList.Count == 0)
            {
                return new JdRefundParseResponse() { Status = RefundOrderResponseStatus.ParseError, msg = "解析订单明细内容为空" };
            }
            var skuIds = productList.Select(a => a.skuId).Where(a => !string.IsNullOrEmpty(a)).Distinct().ToArray();
            var existsItemNosQuery = DbProvider.GetExistsItemNos(cn, branch, "jingdong", skuIds);
            if (!existsItemNosQuery.Succed || existsItemNosQuery.Data == null)
            {
                return new JdRefundParseResponse() { Status = RefundOrderResponseStatus.ParseError, msg = existsItemNosQuery.Message };
            }

            var spuErrorList = new List<string>();
            var spuErrorskus = new List<string>();

            // Every product is checked before deciding, so the error message lists all missing
            // item numbers at once.
            foreach (var product in productList)
            {
                if (!existsItemNosQuery.Data.Contains(product.skuIdIsv))
                {// 在商品库中没有找到对应的货号
                    Logger.Info("京东商品退货核销", "商品库中没有京东单据" + order_id + "的sku_id【" + product.skuId + "】对应的货号【" + product.skuIdIsv + "】");
                    spuErrorskus.Add(product.skuIdIsv);
                    continue;
                }
                // 找到了对应的货号设置为中间件的货号
                product.localSkuId = product.skuIdIsv;
            }
            //产生错误商品不进行核销
            if (spuErrorList.Count > 0 || spuErrorskus.Count > 0)
            {
                return new JdRefundParseResponse()
                {
                    Status = RefundOrderResponseStatus.ParseError,
                    msg = "商品退货，以下商品在数据库中不存在："+string.Join(",", spuErrorskus.ToArray())
                };
            }
            // The refund id is the order id itself, so each order has exactly one refund record.
            var refundIds = new string[] { OrderInfo.orderId.ToString() };
            // order_time comes from the purchase time and create_time from now. The error fields
            // are empty on this path, because any error has already returned above.
            var refundOrder = new TOBPRefundOrder()
            {
                src_order_key = TOBPRefundOrder.GetSrcOrderKey("jingdong", branch.branch_no, order_id),
                platformId = "jingdong",
                order_id = OrderInfo.orderId.ToString(),
                branch_no = branch.branch_no,
                refund_ids = String.Join(",", refundIds),
                refund_status = "",
                json = JsonSerializer.SerializeObject(jdOrderInfo),
                err_skus = string.Join(",", spuErrorskus.ToArray()),
                err_spus = string.Join(",", spuErrorList.ToArray()),
                remark1 = "",
                remark2 = "",
                order_time = OrderInfo.orderPurchaseTime,
                create_time = DateTime.Now
            };
            return new JdRefundParseResponse() { Status = RefundOrderResponseStatus.Succed, refund_ids = refundIds, DbOrder = refundOrder };
        }
    }
}
