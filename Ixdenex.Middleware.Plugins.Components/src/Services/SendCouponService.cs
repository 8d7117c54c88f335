/*
 * Keeps an in-memory cache of active automatic coupon schemes and the day marks of past automatic
 * runs, loads both from the database on first use of the class, and runs the schemes on a timer.
 * Each tick pauses the timer and calls AutoSendCoupon. That method filters the cached schemes by
 * date, release time, card type, shop and repeat interval, then passes each remaining scheme to
 * SendCouponBatch. SendCouponBatch selects the eligible members, builds coupon and record rows in
 * memory and bulk-copies them in one transaction. A successful scheduled batch appends a mark to
 * the shared list so the scheme is skipped for the rest of the day. Other entry points issue a
 * single coupon through a stored procedure, issue birthday coupons at most once a day, and add,
 * replace or remove cached schemes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Dapper;
using Ixdenex.Abstracts.Logging;
using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.Domain;
using Ixdenex.eShopCore.CommModels.Enums;
using Ixdenex.eShopCore.Components;
using System.Data.SqlClient;
using System.Data;
using Newtonsoft.Json;

namespace Ixdenex.Middleware.Plugins.Components.Services
{
    /// <summary>
    /// All state is static, so the timer, scheme cache, mark list and birthday flag are shared by
    /// every caller in the process.
    /// </summary>
    public static class SendCouponService
    {
        /// <summary>
        /// Created in the static constructor. AutoSendCouponTask stops it for the length of a run
        /// and rearms it afterwards, so later ticks do not start a second run while one is in
        /// progress.
        /// </summary>
        static Timer _autoSendTimer = null;

        /// <summary>
        /// Active schemes keyed by scheme Id. Filled at startup with rows whose StateFlag is 1 and
        /// whose EndDate is today or later, then changed only through the Add, Update and Delete
        /// methods. Timer-thread reads can run alongside those changes.
        /// </summary>
        static ConcurrentDictionary<string, AutoGiveCoupon> autoGiveCouponCache = new ConcurrentDictionary<string, AutoGiveCoupon>();

        /// <summary>
        /// Automatic-run marks (GiveType 2) loaded at startup. AutoSendCoupon reads them to skip
        /// schemes already run today, or run at all for one-time schemes, and appends one after
        /// each successful scheduled batch.
        /// </summary>
        static List<AutoGiveCouponMark> giveCouponMark = new List<AutoGiveCouponMark>();

        /// <summary>
        /// 生日赠券处理锁
        /// </summary>
        static bool birthdaySendCouponlock = false;
        /// <summary>
        /// Runs once, on first use of the class. It arms the timer first and then loads schemes and
        /// marks with one two-statement query. A failure is only logged and leaves the cache empty,
        /// so AutoSendCoupon returns false until schemes are added.
        /// </summary>
        static SendCouponService()
        {
            try
            {
                // First tick after 60 seconds, then every 120 seconds. The callback restores these
                // same values when it finishes.
                _autoSendTimer = new Timer(AutoSendCouponTask, null, 60000, 120000);

                using (var connection = DbUtil.CreateConnectionAndOpen())
                {
                    // The two result sets come back in statement order and must be read in that
                    // order: schemes first, then marks.
                    var reader = connection.QueryMultiple("select * from dzq_auto_give_coupon where StateFlag =1 and EndDate >= CAST(GETDATE() AS DATE);" +
                        "select * from esc_coupon_give_mark where GiveType=2");

                    var coupons = reader.Read<AutoGiveCoupon>().ToArray();

                    giveCouponMark = reader.Read<AutoGiveCouponMark>().ToList();

                    if (coupons != null)
                    {
                        foreach (AutoGiveCoupon coupon in coupons)
                        {
                            // TryAdd keeps the first row when two rows share an Id.
                            autoGiveCouponCache.TryAdd(coupon.Id, coupon);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("GallaTraBackEndClientService", "SendCouponService", "", ex);
            }
        }

        /// <summary>
        /// 自动发券任务
        /// </summary>
        /// <param name="obj"></param>
        private static async void AutoSendCouponTask(object obj)
        {
            // The method is async void, so this catch is the only place an exception from the run
            // is handled. Because the timer is stopped before the await and restarted in finally,
            // the next tick comes 60 seconds after the previous run ends, whether the run
            // succeeded or failed.
            try
            {
                //停止计时器
                _autoSendTimer.Change(Timeout.Infinite, Timeout.Infinite);
                // No arguments are passed, so AutoSendCoupon runs in scheduled mode across every
                // cached scheme.
                await AutoSendCoupon();
            }
            catch (Exception ex)
            {
                Logger.Error("GallaTraBackEndClientService", "AutoSendCouponTask", "", ex);
            }
            finally
            {
                //开启计时器
                _autoSendTimer.Change(60000, 120000);
            }          
        }

        /// <summary>
        /// 补偿自动发券
        /// </summary>
        /// <param name="tenantKey">当前分店</param>
        /// <param name="validTenantKey">所属门店</param>
        /// <param name="card_id">会员卡号</param>
        /// <param name="cardType">会员卡类型</param>
        /// <param name="shopNo">门店编号</param>
        /// <returns></returns>
        public static async Task<bool> AutoSendCoupon(string tenantKey = "", string validTenantKey = "", string card_id = "", string cardType = "", string shopNo = "")
        {
            // Works in two modes. With an empty card_id it is the scheduled run, which honours
            // release time, today's marks and one-time marks. With a card_id it issues coupons to
            // that one member and relaxes those checks. The method returns false only when the
            // cache is empty; failures of individual batches do not change the result.
            if (!string.IsNullOrEmpty(card_id))
            {
                Logger.Information("AutoSendCoupon请求参数:tenantKey:" + tenantKey + " validTenantKey:" + validTenantKey + " card_id:" + card_id +
                    " cardType:" + cardType + "  shopNo:" + shopNo);
            }
            if (autoGiveCouponCache.Count == 0)
            {
                return false;
            }
            // Set for a single-member call. It switches off the release-time test, the
            // already-marked tests, the monthly day test and the N-day IntervalDays requirement
            // below.
            var allowSingleSend = !string.IsNullOrEmpty(card_id);
            foreach (var scheme in autoGiveCouponCache.Values)
            {
                //筛选出门店下一商户有效的方案
                if (!string.IsNullOrEmpty(validTenantKey) && validTenantKey != scheme.TenantId || scheme.StateFlag == false)
                {
                    // Reached when a tenant key was given and differs from the scheme's tenant, or
                    // when the scheme is disabled. Because && binds tighter than ||, the condition
                    // reads (key given and different) or disabled.
                    continue;
                }
                //检查方案生效日期是否符合，返回符合日期的方案
                if (scheme.StartDate != null && scheme.StartDate.Value > DateTime.Now.Date || scheme.EndDate != null && scheme.EndDate.Value < DateTime.Now.Date
                    || string.IsNullOrEmpty(scheme.ReleaseTime) || !allowSingleSend && !CommonClientService.IsBeforeNow(scheme.ReleaseTime) ||
                    !string.IsNullOrEmpty(cardType) && !string.IsNullOrEmpty(scheme.VipType) && !scheme.VipType.Split(',').Contains(cardType) ||
                    !string.IsNullOrEmpty(shopNo) && !string.IsNullOrEmpty(scheme.ShopNo) && !scheme.ShopNo.Split(',').Contains(shopNo)
                    ||!allowSingleSend && giveCouponMark.Any(a => a.GiveTime.Date == DateTime.Now.Date && a.GiveSchemeId == scheme.Id)
                    )
                {
                    // Reached when any of these holds: today is outside StartDate..EndDate;
                    // ReleaseTime is empty; in scheduled mode IsBeforeNow(ReleaseTime) is false; a
                    // cardType or shopNo is given that is missing from the scheme's non-empty
                    // comma list; or, in scheduled mode, a mark for this scheme is dated today.
                    // For example, VipType "A,B" with cardType "C" skips the scheme, while an
                    // empty VipType accepts any type.
                    continue;
                }
                // The interval checks only decide whether the scheme runs today. SendCouponBatch
                // then excludes members who already received it within the same period.
                switch (scheme.IntervalType)
                {
                    // A one-time scheme with any mark, from any date, is skipped in scheduled
                    // mode.
                    case IntervalType.Onece:
                        //只发一次则判断内存中任务标记
                        if (!allowSingleSend && giveCouponMark.Any(a => a.GiveSchemeId == scheme.Id))
                        {
                            continue;
                        }
                        break;
                    // Unlike the monthly case, the weekday test also applies to a single-member
                    // call.
                    case IntervalType.Weekly:
                        if (scheme.WeekDay == null || !CommonClientService.IsToday(scheme.WeekDay.Value))
                        {
                            continue;
                        }
                        break;
                    case IntervalType.Monthly:
                        if (scheme.MonthDay == null ||!allowSingleSend && !CommonClientService.IsTodayInDay(scheme.MonthDay.Value))
                        {
                            continue;
                        }
                        break;
                    case IntervalType.DiyNday:
                        // In single mode a null IntervalDays is allowed, and SendCouponBatch then
                        // uses a 7-day window.
                        if (!allowSingleSend && scheme.IntervalDays == null)
                        {
                            continue;
                        }
                        break;
                    default:
                        break;
                }
                if (string.IsNullOrEmpty(validTenantKey))
                {
                    validTenantKey = scheme.TenantId;
                }
                var request = new SendCouponBatchCondRequest();
                request.VipNo = card_id;
                request.ValidTenantKey = validTenantKey;
                request.TenantKey = tenantKey;
                request.AutoGiveCoupon = scheme;
                // The comma lists come from the scheme, not from the shopNo and cardType
                // arguments. An empty list becomes null, which SendCouponBatch treats as no
                // filter.
                request.ShopNo = string.IsNullOrEmpty(scheme.ShopNo) ? null : scheme.ShopNo.Split(',');
                request.VipType = string.IsNullOrEmpty(scheme.VipType) ? null : scheme.VipType.Split(','); ;
                //批量发券
                var resSendCouponBatch = await SendCouponBatch(request);
                // Only scheduled runs record a mark, and at most one per scheme per day in memory.
                // The matching database mark is written inside SendCouponBatch.
                if (!allowSingleSend && resSendCouponBatch.Code == ShopCoreResponseType.SUCCESS && resSendCouponBatch.Data != null && !giveCouponMark.Any(a => a.GiveSchemeId == resSendCouponBatch.Data.GiveSchemeId
                && a.GiveTime.Date == resSendCouponBatch.Data.GiveTime.Date))
                {
                    giveCouponMark.Add(resSendCouponBatch.Data);
                }
            }
            // Returns true even when some or all batches returned errors.
            return true;
        }

        /// <summary>
        /// 自动发券
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        static Task<ShopCoreResponse<AutoGiveCouponMark>> SendCouponBatch(SendCouponBatchCondRequest request)
        {
            // Runs the whole batch on a task from Task.Factory.StartNew and reports through the
            // response rather than by throwing. On an exception it logs it, rolls back any started
            // transaction and returns the exception text as an error.
            return Task.Factory.StartNew(() =>
            {
                SqlTransaction tran = null;
                SqlConnection conn = null;
                // Second batch, run after the member query. It reads the coupon type's validity
                // rules and sets the window. Way 1 starts now and ends valid_day days later at
                // 23:59:59, so valid_day 3 issued on the 10th ends on the 13th. Way 2 starts a day
                // later. Way 4 starts on the first of next month and ends valid_day-1 days later,
                // so valid_day 30 covers the 1st to the 30th. Way 5 uses the fixed times. The
                // batch then reads the shared serial counter, creating it at '0' when absent.
                string sql = @"declare @valid_active_way char(1), @valid_day int, @notify_way char(1) ,@branch_no varchar(6)  ,@begin_date datetime, @end_date datetime, @fix_start_time datetime, @fix_end_time datetime	                                       
                                          --生效时间	
                                          select @valid_active_way = valid_active_way, @valid_day = valid_day, @fix_start_time = isnull(fix_start_time,''),
                                           @fix_end_time = isnull(fix_end_time,''), @notify_way = send_msg,@branch_no=branch_no from dzq_coupon_type where coupon_type = @coupon_type
                                          if @valid_active_way = '1' --立即生效
                                          begin
                                              set @begin_date = GETDATE()
                                              set @end_date = DATEADD(D,@valid_day ,convert(varchar(10),@begin_date)) + '23:59:59'
                                          end
                                          else if @valid_active_way = '2' --次日生效
                                          begin
                                              set @begin_date = DATEADD(D,1,GETDATE())
                                              set @end_date = DATEADD(D,@valid_day,convert(varchar(10),@begin_date)) + '23:59:59'
                                          end
                                          else if @valid_active_way = '3' --下周生效
                                          begin
                                              set @begin_date = CONVERT(varchar(10),DATEADD(D,(select 9-(select DATEPART(weekday,GETDATE()))), GETDATE()),120)
                                              set @end_date = DATEADD(D,@valid_day - 1,convert(varchar(10),@begin_date)) + '23:59:59'
                                          end
                                          else if @valid_active_way = '4' --下月生效
                                          begin
                                              set @begin_date = CONVERT(varchar(7), dateadd(mm,1,getdate()) , 120) + '-01'
                                              set @end_date = DATEADD(D,@valid_day - 1,convert(varchar(10),convert(varchar(10),@begin_date))) + '23:59:59'
                                          end
                                          else if @valid_active_way = '5' --固定时间
                                          begin
                                              set @begin_date = @fix_start_time
                                              set @end_date = @fix_end_time
                                          end

                                            declare @flow_no varchar(20) 
	                                        select @flow_no = option_val from es_option where option_key='es_coupon_serial_com_no'  
                                            if @flow_no is null
                                            begin
                                                set @flow_no='0'
                                                insert es_option(option_key,option_name,option_val,update_time)
                                                select 'es_coupon_serial_com_no'  ,'es_coupon_serial_com_no'  ,'0',getdate()
                                            end
	                                         
                                          select @branch_no as SendShopNo,@begin_date as BeginDate,@end_date as EndDate,@notify_way as NotifyWay,convert(int,CONVERT(decimal(12,2) ,@flow_no)) as FlowStartId ";
                try
                {
                    Logger.Information("SendCouponBatch请求参数request:" + JsonConvert.SerializeObject(request));
                    var parames = new Dictionary<string, object>();
                    // The base filter keeps cards with status '0' whose vip_end_date is today or
                    // later. The nolock hint reads without waiting on locks.
                    var selectColumn = "select v.card_id ";
                    var fromCondition = " from pos_vip_info v with(nolock) ";
                    var whereCondition = " where v.card_status = '0' and v.vip_end_date >= convert(varchar(10),getdate(),120) ";
                    parames.Add("GiveSchemeId", request.AutoGiveCoupon.Id);
                    // Excludes members who already have a record for this scheme in the current
                    // period. That means ever for Onece, the current calendar week or month for
                    // Weekly and Monthly, and for DiyNday from IntervalDays days ago (7 when null)
                    // through the end of today. For example, IntervalDays 3 on the 10th excludes
                    // records dated from the 7th to the end of the 10th.
                    switch (request.AutoGiveCoupon.IntervalType)
                    {
                        case IntervalType.Onece:
                            whereCondition += " and not exists(select 1 from dzq_auto_give_coupon_record where GiveSchemeId = @GiveSchemeId and VipCardId = v.card_id)";
                            break;
                        case IntervalType.Weekly:
                            whereCondition += " and not exists(select 1 from dzq_auto_give_coupon_record where GiveSchemeId = @GiveSchemeId and VipCardId = v.card_id and CreateTime >= DATEADD(week, DATEDIFF(week, 0, GETDATE()), 0) AND CreateTime < DATEADD(week, DATEDIFF(week, 0, GETDATE()) + 1, 0))";
                            break;
                        case IntervalType.Monthly:
                            whereCondition += " and not exists(select 1 from dzq_auto_give_coupon_record where GiveSchemeId = @GiveSchemeId and VipCardId = v.card_id and CreateTime >= DATEADD(MONTH, DATEDIFF(MONTH, 0, GETDATE()), 0) AND CreateTime < DATEADD(MONTH, DATEDIFF(MONTH, 0, GETDATE()) + 1, 0))";
                            break;
                        case IntervalType.DiyNday:
                            whereCondition += $" and not exists(select 1 from dzq_auto_give_coupon_record where GiveSchemeId = @GiveSchemeId and VipCardId = v.card_id AND CreateTime >= CAST(DATEADD(day, -{request.AutoGiveCoupon.IntervalDays ?? 7}, GETDATE()) AS DATE) AND CreateTime < DATEADD(day, 1, CAST(GETDATE() AS DATE)))";
                            break;
                        default:
                            break;
                    }
                    // In single-member mode the query is narrowed to that card, so an ineligible
                    // member yields an empty list.
                    if (!string.IsNullOrEmpty(request.VipNo))
                    {
                        whereCondition += " and v.card_id = @card_id";
                        parames.Add("card_id", request.VipNo);
                    }
                    // Each shop number gets its own numbered parameter so the IN list stays
                    // parameterised. For example, ShopNo {"01","02"} produces "in
                    // (@shop_no0,@shop_no1)".
                    if (request.ShopNo != null && request.ShopNo.Length > 0)
                    {
                        for (int idx = 0; idx < request.ShopNo.Length; idx++)
                        {
                            parames.Add("shop_no" + idx, request.ShopNo[idx]);
                        }
                        whereCondition += " and v.branch_no in (" + string.Join(",", request.ShopNo.Select((a, idx) => "@shop_no" + idx)) + ")";
                    }
                    // Card types use the same numbered-parameter scheme as shops.
                    if (request.VipType != null && request.VipType.Length > 0)
                    {
                        for (int idx = 0; idx < request.VipType.Length; idx++)
                        {
                            parames.Add("vip_type" + idx, request.VipType[idx]);
                        }
                        whereCondition += " and v.card_type in (" + string.Join(",", request.VipType.Select((a, idx) => "@vip_type" + idx)) + ")";
                    }
                    parames.Add("coupon_type", request.AutoGiveCoupon.CouponId);
                    var contextStr = "";
                    int curSerialId = 0;
                    List<string> vipNoList;
                    CouponTypeSendTemp Coupon;

                    using (var connection = DbUtil.CreateConnectionAndOpen())
                    {
                        // SET DATEFIRST 1 makes Monday weekday 1 for DATEPART in the second batch.
                        // One round trip returns member card ids first and the coupon-type row
                        // second.
                        var reader = connection.QueryMultiple("SET DATEFIRST 1;" + selectColumn + fromCondition + whereCondition + ";" + sql, parames);
                        vipNoList = reader.Read<string>().ToList();
                        // No eligible members. In scheduled mode this still counts as done for
                        // today: a database mark is written unless one is already in memory, and
                        // success is returned so the caller adds the in-memory mark. In single
                        // mode it is an error.
                        if (vipNoList.Count == 0)
                        {
                            reader.Dispose();
                            if (string.IsNullOrEmpty(request.VipNo))
                            {
                                if (!giveCouponMark.Any(a => a.GiveSchemeId == request.AutoGiveCoupon.Id && a.GiveTime.Date == DateTime.Now.Date))
                                {
                                    connection.Execute(@"insert into esc_coupon_give_mark(Id, TenantId, GiveType, GiveSchemeId, GiveTime)
                                   values(@Id, @TenantId, 2, @GiveSchemeId, getdate())", new { Id = GuidService.GetGuid32(), TenantId = request.ValidTenantKey, GiveSchemeId = request.AutoGiveCoupon.Id });
                                }
                                return ShopCoreResponseFactory.Success(new AutoGiveCouponMark() { GiveSchemeId = request.AutoGiveCoupon.Id, GiveTime = DateTime.Now, GiveType = GiveType.Auto }, "操作成功");

                            }
                            return ShopCoreResponseFactory.Error<AutoGiveCouponMark>("没有符合发券条件的会员");
                        }

                        // The second result set carries the validity window, sending shop, notify
                        // way and the serial counter as FlowStartId.
                        Coupon = reader.ReadFirstOrDefault<CouponTypeSendTemp>();

                        if (Coupon == null)
                        {
                            return ShopCoreResponseFactory.Error<AutoGiveCouponMark>("获取券类别信息失败");
                        }

                        curSerialId = Coupon.FlowStartId;
                        // Builds the connection string for a second connection, used by the bulk
                        // copies and the transaction, from the first connection's string plus
                        // explicit password and timeout entries. It adds an application name when
                        // none is present. The first connection is disposed when this block ends.
                        contextStr = $"{connection.ConnectionString};pwd=PASSWORD_PLACEHOLDER;Connection Timeout ={connection.ConnectionTimeout};";
                        if (!contextStr.ToLower().Contains("application name"))
                        {
                            contextStr += "application name = Ixdenex.eShopCore;";
                        }
                    }

                    Logger.Information($"SendCouponBatch获取到 {vipNoList.Count} 个会员记录，开始发券");


                    // Total coupon count is members times Quantity; for example, 50 members with
                    // Quantity 2 gives 100.
                    int currentTakeCount = vipNoList.Count * request.AutoGiveCoupon.Quantity;

                    conn = new SqlConnection(contextStr);
                    conn.Open();

                    // Using where 1=2 returns no rows but fills each DataTable with the target
                    // table's columns, so the rows built below match the bulk-copy destinations.
                    var sqlAdapter = new SqlDataAdapter(new SqlCommand(
                        "select * from dzq_coupon_info where 1=2;" +
                        "select * from dzq_auto_give_coupon_record where 1=2", conn)
                    );

                    var ds = new System.Data.DataSet();
                    sqlAdapter.Fill(ds);
                    sqlAdapter.SelectCommand.Dispose();
                    sqlAdapter.Dispose();
                    var dt = ds.Tables[0];
                    var dt2 = ds.Tables[1];

                    var nowDate = DateTime.Now;



                    // Each member gets Quantity coupon rows, each with the next serial number,
                    // plus one record row holding the quantity. The record rows are what the
                    // period filters above check on later runs.
                    foreach (var vipNo in vipNoList)
                    {
                        for (int i = 0; i < request.AutoGiveCoupon.Quantity; i++)
                        {
                            curSerialId++;
                            var row = dt.NewRow();

                            row["begin_date"] = Coupon.BeginDate;
                            row["end_date"] = Coupon.EndDate;
                            row["create_date"] = nowDate;
                            row["coupon_type"] = request.AutoGiveCoupon.CouponId;
                            // Arguments: {0} is the date as yyMM, {2} a random number from 0 to
                            // 9998 padded to 4 digits, and {1} the serial padded to 6. For
                            // example, serial 42 gives "ED", then yyMM, then four random digits,
                            // then 000042. A serial above 999999 makes the number longer.
                            row["coupon_no"] = string.Format("ED{0:yyMM}{2:0000}{1:000000}", nowDate, curSerialId, new Random().Next(0, 9999));//券号组成：1、“ED”两位编号常量2. 现年月3.随机四位数编码4.6位流水条码
                            row["send_branch_no"] = Coupon.SendShopNo ?? "**";
                            row["send_voucher_no"] = "";
                            row["send_date"] = nowDate;
                            row["vip_no"] = vipNo.Trim();
                            row["Status"] = "1";
                            row["notify_way"] = Coupon.NotifyWay;//发送信息方式
                            row["source"] = (int)CouponSource.AutoGive;//8系统赠送，10生日赠券 ，11自动赠券，	7兑换，	6赠送，	3购物赠送，	1手动发放
                            dt.Rows.Add(row);


                        }
                        var row2 = dt2.NewRow();
                        row2["Id"] = GuidService.GetGuid32();
                        row2["TenantId"] = request.ValidTenantKey;
                        row2["GiveSchemeId"] = request.AutoGiveCoupon.Id;
                        row2["CouponId"] = request.AutoGiveCoupon.CouponId;
                        row2["VipCardId"] = vipNo.Trim();
                        row2["Qty"] = request.AutoGiveCoupon.Quantity;
                        row2["CreateTime"] = nowDate;
                        dt2.Rows.Add(row2);
                    }

                    var cmdText = new StringBuilder();
                    cmdText.AppendFormat($"update es_option set option_val = '{curSerialId + currentTakeCount}' where option_key='es_coupon_serial_com_no'; ");
                    // Skipped for single-member calls, so only scheduled batches write the
                    // database mark alongside the counter update.
                    if (string.IsNullOrEmpty(request.VipNo) && currentTakeCount > 0)
                    {
                        cmdText.Append(@"insert into esc_coupon_give_mark(Id,TenantId,GiveType,GiveSchemeId,GiveTime) 
                                   values(@Id,@TenantId,2,@GiveSchemeId,getdate())");
                    }

                    // The transaction starts only after all rows are built. Both bulk copies and
                    // the counter/mark command run inside it and commit together.
                    tran = conn.BeginTransaction();

                    using (SqlBulkCopy bcp = new SqlBulkCopy(conn, SqlBulkCopyOptions.Default, tran))
                    {
                        // Up to 20000 rows per round trip and a 200-second timeout for each copy.
                        bcp.BatchSize = 20000;
                        bcp.BulkCopyTimeout = 200;
                        bcp.DestinationTableName = "dzq_coupon_info";
                        bcp.WriteToServer(dt);
                    }

                    using (SqlBulkCopy bcp = new SqlBulkCopy(conn, SqlBulkCopyOptions.Default, tran))
                    {
                        bcp.BatchSize = 20000;
                        bcp.BulkCopyTimeout = 200;
                        bcp.DestinationTableName = "dzq_auto_give_coupon_record";
                        bcp.WriteToServer(dt2);
                    }

                    var commond = conn.CreateCommand();
                    commond.Transaction = tran;
                    commond.CommandType = CommandType.Text;
                    commond.CommandText = cmdText.ToString();

                    // @Id, @TenantId and @GiveSchemeId feed the mark insert. @Id is a new GUID,
                    // separate from the record-row ids.
                    commond.Parameters.Add(new SqlParameter("Id", GuidService.GetGuid32()));
                    commond.Parameters.Add(new SqlParameter("TenantId", request.ValidTenantKey));
                    commond.Parameters.Add(new SqlParameter("SheetNo", ""));
                    commond.Parameters.Add(new SqlParameter("CouponId", request.AutoGiveCoupon.CouponId));
                    commond.Parameters.Add(new SqlParameter("SendBranchNo", Coupon.SendShopNo ?? "**"));
                    commond.Parameters.Add(new SqlParameter("SendQty", request.AutoGiveCoupon.Quantity));
                    commond.Parameters.Add(new SqlParameter("BeginDate", Coupon.BeginDate));
                    commond.Parameters.Add(new SqlParameter("EndDate", Coupon.EndDate));
                    commond.Parameters.Add(new SqlParameter("GiveSchemeId", request.AutoGiveCoupon.Id));
                    commond.Parameters.Add(new SqlParameter("CreatorId", "1001"));
                    commond.ExecuteNonQuery();
                    commond.Dispose();
                    tran.Commit();
                    // GiveTime is the local time of completion. AutoSendCoupon compares its date
                    // with existing marks.
                    return ShopCoreResponseFactory.Success(new AutoGiveCouponMark() { GiveSchemeId = request.AutoGiveCoupon.Id, GiveTime = DateTime.Now, GiveType = GiveType.Auto }, "操作成功");
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "SendCouponBatch", "", ex);
                    // tran is null when the failure happened before BeginTransaction, for example
                    // while reading members, so there is nothing to roll back.
                    if (tran != null)
                    {
                        tran.Rollback();
                    }
                    return ShopCoreResponseFactory.Error<AutoGiveCouponMark>(ex.ToString());
                }
                finally
                {
                    // The transaction is disposed before the connection. Both are null-checked
                    // because either may never have been created.
                    tran?.Dispose();
                    conn?.Dispose();
                }
            });
        }

        /// <summary>
        /// 新增自动赠券方案
        /// </summary>
        /// <param name="autoGiveCoupon"></param>
        public static void AddAutoGiveCoupon(AutoGiveCoupon autoGiveCoupon)
        {
            // When the Id is already cached, TryAdd leaves the existing scheme in place.
            autoGiveCouponCache.TryAdd(autoGiveCoupon.Id, autoGiveCoupon);
        }

        /// <summary>
        /// 修改自动赠券方案
        /// </summary>
        /// <param name="autoGiveCoupon"></param>
        public static void UpdateAutoGiveCoupon(AutoGiveCoupon autoGiveCoupon)
        {
            // Replaces the cached scheme, or adds it when absent. TryUpdate succeeds only if the
            // entry still equals the value just read, so a change made between the two calls
            // leaves this update unapplied.
            if (autoGiveCouponCache.TryGetValue(autoGiveCoupon.Id, out var oldAutoGiveCoupon))
            {
                autoGiveCouponCache.TryUpdate(autoGiveCoupon.Id, autoGiveCoupon, oldAutoGiveCoupon);
            }
            else
            {
                autoGiveCouponCache.TryAdd(autoGiveCoupon.Id, autoGiveCoupon);
            }
        }

        /// <summary>
        /// 删除自动赠券方案
        /// </summary>
        /// <param name="ids"></param>
        public static void DeleteAutoGiveCoupon(params string[] ids)
        {
            // Unknown ids are ignored. Marks in giveCouponMark are left unchanged.
            foreach (string id in ids)
            {
                autoGiveCouponCache.TryRemove(id, out _);
            }
        }

        /// <summary>
        /// 发券
        /// </summary>
        /// <param name="request"></param>
        /// <param name="channel"></param>
        /// <param name="tran"></param>
        /// <returns></returns>
        public static ShopCoreResponse SendCoupon(SendCouponRequest request, IDbConnection channel, IDbTransaction tran)
        {
            // Issues coupons through pr_esc_send_coupon on the caller's connection and
            // transaction, so the caller decides whether the call is part of a larger unit of
            // work.
            DynamicParameters paras = new DynamicParameters();
            paras.Add("@vip_no", request.VipCarId);
            paras.Add("@coupon_type", request.CouponTypeNo);
            paras.Add("@send_qty", request.Qty);
            paras.Add("@source", (int)request.Source);
            paras.Add("@order_no", request.OrderNo);
            paras.Add("@branch_no", request.ShopNo);
            // The output parameters have initial values; Dapper reads them back by name after
            // Execute.
            paras.Add("@res", 0, dbType: DbType.Int32, direction: ParameterDirection.Output);
            paras.Add("@info", string.Empty, dbType: DbType.String, direction: ParameterDirection.Output);
            channel.Execute("pr_esc_send_coupon", paras, tran, commandType: CommandType.StoredProcedure);
            int res = paras.Get<int>("res");
            // Procedure result 0 or 1 counts as success. Any other value returns ERROR with the
            // procedure's info text.
            if (res == 0 || res == 1)
            {
                return ShopCoreResponseFactory.Success();
            }
            string info = paras.Get<string>("info");
            return new ShopCoreResponse(ShopCoreResponseType.ERROR, info);
        }


        /// <summary>
        /// 批量生日赠券
        /// </summary>
        /// <returns></returns>
        public static Task<bool> BirthdaySendCoupon(string tenantKey, string validTenantKey, string card_id = "")
        {
            // Runs on a task and returns false for every skipped or failed case. A call that finds
            // the static flag set returns false at once. The flag is set only after the cheap
            // early checks pass.
            return Task.Factory.StartNew(() =>
            {
                if (birthdaySendCouponlock)
                {
                    return false;
                }
                // Tenant keys "p" and "y", in any case, never issue birthday coupons.
                if (validTenantKey.ToLower() == "p" || validTenantKey.ToLower() == "y")
                {
                    return false;
                }
                if (string.IsNullOrEmpty(card_id))
                {
                    //固定时间点发生日赠券，凌晨6-7点点
                    var now = DateTime.Now;
                    // The scheduled mode runs only while the hour is 6 or 7, so 07:45 proceeds and
                    // 08:00 returns false. Single-member calls ignore the hour.
                    if (now.Hour < 6 || now.Hour > 7)
                    {
                        return false;
                    }
                }
                birthdaySendCouponlock = true;
                SendCouponRequest request = null;
                string step = "";
                try
                {
                    using (var connection = DbUtil.CreateConnectionAndOpen())
                    {
                        step = "1";
                        // Reads the tenant's birthday scheme option text, which OptionService then
                        // parses. Missing text, a null result or an empty coupon list end the run
                        // with false.
                        var birthdayGiveSchemes = connection.Query<string>("select OptVal from esc_option where TenantId=@TenantId and OptKey =@OptKey", new { TenantId = validTenantKey, OptKey = "sys_vip_birthday_give_scheme" }).FirstOrDefault();

                        if (string.IsNullOrEmpty(birthdayGiveSchemes))
                        {
                            return false;
                        }

                        var birthdayOption = OptionService.GetFrontEndOpiontValue<VipBirthdayGiveScheme>("sys_vip_birthday_give_scheme", birthdayGiveSchemes);

                        step = "2";

                        if (birthdayOption == null || birthdayOption.Coupons == null || birthdayOption.Coupons.Count == 0)
                        {
                            return false; //未配置生日赠券方案
                        }
                        // The scheduled mode runs at most once a day per tenant: any GiveType 1
                        // mark dated today ends the call.
                        if (string.IsNullOrEmpty(card_id))
                        {
                            //是否已经处理过
                            int giveCountTodayCount = connection.QueryFirst<int>("select count(1) from esc_coupon_give_mark where TenantId=@TenantId and GiveType=1 and GiveTime >= CAST(GETDATE() AS DATE) AND GiveTime < DATEADD(DAY, 1, CAST(GETDATE() AS DATE))", new { TenantId = validTenantKey });
                            if (giveCountTodayCount > 0)
                            {
                                return false; //今天已处理过
                            }
                        }
                        //重新计算生日赠券
                        var sqlGetBirthdayInfo = @"SELECT a.card_id ,a.branch_no
                            FROM pos_vip_info a
                            left join dzq_coupon_info b on a.card_id = b.vip_no and b.send_voucher_no='生日赠券' AND YEAR(b.send_date) = YEAR(GETDATE()) 
                            WHERE  b.vip_no is null and a.card_type = @card_type AND a.card_status ='0' " + (!string.IsNullOrEmpty(card_id) ? " AND a.card_id=@card_id" : "") + @" 
                            AND a.vip_birthday is not null AND MONTH(a.vip_birthday) = MONTH(GETDATE()) AND DAY(a.vip_birthday) = DAY(GETDATE())";


                        // For each entry, the query selects active cards of the entry's card type
                        // whose birthday month and day match today and that have no
                        // birthday-voucher coupon row sent this year. card_id is always passed,
                        // but it is only used when the extra filter was appended. Entries missing
                        // either VipTypeId or CouponId are skipped.
                        foreach (var vipBirthdayGiveCoupon in birthdayOption.Coupons)
                        {
                            if (!string.IsNullOrEmpty(vipBirthdayGiveCoupon.VipTypeId) && !string.IsNullOrEmpty(vipBirthdayGiveCoupon.CouponId))
                            {
                                var datas = connection.Query<vipBirthdayInfo>(sqlGetBirthdayInfo, new { card_type = vipBirthdayGiveCoupon.VipTypeId, card_id });
                                if (datas != null && datas.Count() > 0)
                                {
                                    step = "3";
                                    //开始执行发券
                                    foreach (var vip in datas.ToArray())
                                    {
                                        // Each member gets a separate procedure call with no
                                        // transaction, so members already issued stay issued if a
                                        // later one fails. Errors returned by the procedure are
                                        // logged and the loop continues, while an exception ends
                                        // the whole run. A missing branch number defaults to "00".
                                        request = new SendCouponRequest();
                                        request.VipCarId = vip.card_id.Trim();
                                        request.Qty = vipBirthdayGiveCoupon.Quantity;
                                        request.Source = CouponSource.BirthdayGive;
                                        request.CouponTypeNo = vipBirthdayGiveCoupon.CouponId;
                                        request.ShopNo = string.IsNullOrEmpty(vip.branch_no) ? "00" : vip.branch_no;
                                        var resSendCoupon = SendCoupon(request, connection, null);
                                        if (resSendCoupon.Code != ShopCoreResponseType.SUCCESS)
                                        {
                                            Logger.Error("SendCouponService", "BirthdaySendCoupon", $"card_id:{vip.card_id} CouponTypeNo:{vipBirthdayGiveCoupon.CouponId} Qty:{vipBirthdayGiveCoupon.Quantity} 生日赠券失败:{resSendCoupon.Msg ?? ""}");
                                        }
                                    }
                                }
                            }
                        }

                        // The day mark is written only in scheduled mode and only after every
                        // entry is done. An exception before this point leaves no mark, so a later
                        // call within the morning window runs again.
                        if (string.IsNullOrEmpty(card_id))
                        {
                            step = "4";
                            connection.Execute("insert into esc_coupon_give_mark(Id,TenantId,GiveType,GiveTime) values (@Id,@TenantId,1,@GiveTime)", new { Id = GuidService.GetGuid32(), TenantId = validTenantKey, GiveTime = DateTime.Now });
                        }
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    // The step value and the last request built show in the log where the
                    // exception happened.
                    string requestStr = "";
                    if (request != null)
                    {
                        requestStr = $"card_id:{request.VipCarId} CouponTypeNo:{request.CouponTypeNo} Qty:{request.Qty}";
                    }
                    Logger.Error("SendCouponService", "BirthdaySendCoupon", "step:" + step + " 生日赠券失败:" + requestStr, ex);
                    return false;
                }
                finally
                {
                    // Runs on every exit after the flag was set, including the early returns
                    // inside the try.
                    birthdaySendCouponlock = false;
                }
            });
        }
    }
}
