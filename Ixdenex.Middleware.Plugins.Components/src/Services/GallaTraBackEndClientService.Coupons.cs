/*
 * Reads and changes coupon purchase schemes, coupon types and issued coupons in a SQL database
 * through Dapper, each call returning a task that wraps a ShopCoreResponse. Every method runs its
 * work on Task.Factory.StartNew, opens its own connection for that work, and turns any exception
 * into a logged error response instead of letting the task fault. Loading a scheme reads four
 * result sets from one batch in a fixed order. Approving a scheme first checks it against the
 * tenant's enabled schemes before updating state. The two paging queries build one WHERE fragment
 * that both the count statement and the row-numbered page statement reuse.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.Domain;
using SelectCouponRequest = Ixdenex.eShopCore.CommModels.Domain.SelectCouponRequest;
using Ixdenex.Abstracts.Logging;
using Ixdenex.eShopCore.Components;
using Dapper;
using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.Middleware.Plugins.Components.Services
{
    public partial class GallaTraBackEndClientService : IEShopBackEndClientService
    {
        /// <summary>
        /// Builds one scheme with its coupon pool, its details and each detail's coupons from a
        /// single four-statement batch. The grid reader is forward-only, so the Read calls below
        /// must follow the same order as the statements.
        /// </summary>
        public Task<ShopCoreResponse<CouponBuySchemeSaveRequest>> GetCouponBuyScheme(string schemeId)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (DbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // The pool and coupon-detail statements use left joins to the coupon type
                        // table, so rows whose CouponId has no matching type are still returned,
                        // with a null CouponName.
                        string sql = @"select * from esc_coupon_buy_scheme where Id=@SchemeNo;
                                    select d.*,c.coupon_name as CouponName from esc_coupon_buy_scheme_pool d left join dzq_coupon_type c on d.CouponId=c.coupon_type where d.SchemeNo=@SchemeNo;
                                    select * from esc_coupon_buy_scheme_detail where SchemeNo=@SchemeNo;
                                    select d.*,c.coupon_name as CouponName from esc_coupon_buy_scheme_coupon_detail d left join dzq_coupon_type c on d.CouponId=c.coupon_type where d.SchemeNo=@SchemeNo;
                                    ";
                        var reader = conn.QueryMultiple(sql, new { SchemeNo = schemeId });
                        var data = reader.ReadFirstOrDefault<CouponBuySchemeSaveRequest>();
                        // With no header row the method returns at once, and the pool, detail and
                        // coupon result sets are never read.
                        if (data == null)
                        {
                            return ShopCoreResponseFactory.Error(new CouponBuySchemeSaveRequest(),
                                "未获取到购买电子券方案！");
                        }
                        data.CouponPool = reader.Read<CouponBuySchemePoolRequest>().ToList();
                        data.Details = reader.Read<CouponBuySchemeDetailRequest>().ToList();
                        // Groups the coupon rows by DetailId so that each detail picks up its
                        // coupons in one pass. For example, rows with DetailId 5, 5 and 7 give
                        // detail 5 two coupons and detail 7 one.
                        var couponBuySchemeCouponDetails= reader.Read<CouponBuySchemeCouponDetailRequest>().ToLookup(x=>x.DetailId);
                        foreach (var detail in data.Details)
                        {
                            // The Contains check means a detail with no coupon rows keeps whatever
                            // Coupons value the model starts with, rather than getting an empty
                            // list from the lookup indexer.
                            if (couponBuySchemeCouponDetails.Contains(detail.Id))
                                detail.Coupons = couponBuySchemeCouponDetails[detail.Id].ToList();
                           
                        }

                        return ShopCoreResponseFactory.Success(data, "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService),nameof(GetCouponBuyScheme),"",ex);
                    // Returns the full exception text from ToString, whereas the paging methods
                    // below return only ex.Message.
                    return ShopCoreResponseFactory.Error<CouponBuySchemeSaveRequest>(ex.ToString());
                }
               
            });
        }

        /// <summary>
        /// 审核购买电子券方案
        /// </summary>
        public Task<ShopCoreResponse> ApproveCouponBuyScheme(BackEndSession session, EnabledRequest request)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (DbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // The tenant filter drops any requested key that belongs to another
                        // tenant, so later checks and updates see only this tenant's schemes.
                        // Dapper expands "in @Id" into one parameter per key.
                        var schemes = conn.Query<CouponBuyScheme>(@"select * from esc_coupon_buy_scheme where TenantId=@TenantId and Id in @Id", new { TenantId = session.ValidTenantKey, Id = request.Keys }).ToList();
                        if (schemes == null)
                        {
                            return ShopCoreResponseFactory.Error("未获取到有效的购买电子券方案！");
                        }

                        // A single Deactivate scheme in the request rejects the whole request, in
                        // both the enable and the disable branch.
                        if (schemes.Any(a => a.StateType == StateType.Deactivate))
                        {
                            return ShopCoreResponseFactory.Error("已停用的购买电子券方案不允许操作！");
                        }
                        //启用
                        if (request.Enable)
                        {
                          // Loads every scheme of the tenant that already has StateType 1, then
                          // appends the requested schemes, so requested schemes are checked
                          // against each other as well as against enabled ones.
                          var otherSql = "select * from esc_coupon_buy_scheme where TenantId=@TenantId and StateType=1";
                            var otherSchemes = conn.Query<CouponBuyScheme>(otherSql, new { TenantId = session.ValidTenantKey }).ToList();
                            otherSchemes.AddRange(schemes);

                            foreach (var scheme in schemes)
                            {
                                // Compares each requested scheme only with schemes of the same
                                // SchemeType. The Id filter stops a scheme from matching itself,
                                // including its second copy when it was already enabled and so
                                // appears in both lists.
                                foreach (var scheme2 in otherSchemes.Where(t => t.SchemeType == scheme.SchemeType && t.Id != scheme.Id))
                                {
                                    //日常
                                    if (scheme.SchemeType == ShareSchemeType.Normal)
                                    {
                                        // For Normal schemes, a Default period on either side
                                        // counts as a clash whatever the dates. Otherwise the
                                        // inclusive ranges clash when each starts no later than
                                        // the other ends. For example, days 1–10 against days
                                        // 10–20 share day 10 and are rejected, while days 1–10
                                        // against days 11–20 pass.
                                        if (scheme.PeriodType == PeriodType.Default || scheme2.PeriodType == PeriodType.Default)
                                        {
                                            return ShopCoreResponseFactory.Error("购买电子券方案周期不能重复！");
                                        }
                                        else if (!(scheme.StartDate <= scheme2.EndDate && scheme.EndDate >= scheme2.StartDate)) { continue; } //周期不存在重合部分
                                        else
                                        {
                                            return ShopCoreResponseFactory.Error("购买电子券方案周期不能重复！");
                                        }
                                    }
                                    //会员日
                                    if (scheme.SchemeType == ShareSchemeType.MemberDay)
                                    {
                                        // For MemberDay schemes, any other scheme of that type,
                                        // enabled or in the same request, is a clash, so enabling
                                        // can succeed only for a single MemberDay scheme.
                                        return ShopCoreResponseFactory.Error("会员日购买电子券方案不能重复！");
                                    }
                                }
                            }

                          // Reached only when every pair passed the checks. It marks all requested
                          // keys of the tenant with StateType 1 and stamps the session user and
                          // the server time as approver.
                          string sql = "update esc_coupon_buy_scheme set StateType=1,ApprovalId = @ApprovalId,ApprovalTime = getdate() where TenantId=@TenantId and Id in @Id";
                            conn.Execute(sql, new
                            {
                            TenantId = session.ValidTenantKey,
                            Id = request.Keys,
                            ApprovalId = session.Id
                        });
                        }
                        //反启用
                        else
                        {
                            // Only schemes that are currently Enabled are reverted. Other
                            // requested schemes are left as they are and cause no error.
                            var usingSchemeIds = schemes.Where(t => t.StateType == StateType.Enabled).Select(t => t.Id).ToList();
                            //检查是否有奖励记录
                            var recordExistSql = @"if exists (select 1 from esc_coupon_buy_scheme_record where SchemeNo in @Id) select 1 else select 0 ";
                            // If any of those schemes is referenced in the record table, the whole
                            // request is refused and none of them is reverted.
                            if (conn.QueryFirst<int>(recordExistSql, new { Id = usingSchemeIds }) > 0)
                            {
                                return ShopCoreResponseFactory.Error(new List<string>(), "反审核失败，方案已经有奖励记录引用");
                            }

                            // Reverts to StateType 0 and stamps the session user again as
                            // approver, using the filtered id list rather than the raw request
                            // keys.
                            string sql = "update esc_coupon_buy_scheme set StateType=0,ApprovalId = @ApprovalId,ApprovalTime = getdate() where TenantId=@TenantId and Id in @Id";
                            conn.Execute(sql, new
                            {
                               TenantId = session.ValidTenantKey,
                                Id = usingSchemeIds,
                                ApprovalId = session.Id
                            });

                        }

                        // Reports success for both branches, however many rows the update actually
                        // changed.
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService),nameof(ApproveCouponBuyScheme),"",ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
               
            });
        }

        /// <summary>
        /// 停用购买电子券方案
        /// </summary>
        public Task<ShopCoreResponse> DisableCouponBuyScheme(BackEndSession session, KeysRequest request)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (DbConnection conn =
                        DbUtil.CreateConnectionAndOpen())
                    {
                        // Sets StateType 2 for the requested keys within the tenant and stamps the
                        // modifier, with no check of the current state, so a scheme that is
                        // already in that state is simply rewritten.
                        string sql = "update esc_coupon_buy_scheme set StateType=2,ModifierId = @ModifierId,ModifyTime = getdate() where TenantId=@TenantId and Id in @Id";
                        conn.Execute(sql, new
                        {
                            TenantId = session.ValidTenantKey,
                            Id = request.Keys,
                            ModifierId = session.Id
                        });

                        // Success is returned even when no row matched the keys.
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService),nameof(DisableCouponBuyScheme),"",ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }

            });
        }

        /// <summary>
        /// Pages through coupon types with optional filters. The count statement and the page
        /// statement share one condition string and are sent together in one batch.
        /// </summary>
        public Task<ShopCorePageResponse<Ixdenex.eShopCore.CommModels.Domain.SelectCouponResponse>> SelectCouponPage(
        BackEndSession session, SelectCouponRequest parameter)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (DbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        var p = new DynamicParameters();
                      

                        //组装条件语句
                        StringBuilder sbCondition = new StringBuilder();
                        // The constant true term lets every optional filter below start with
                        // "and", even when no filter is given.
                        sbCondition.Append(" 1=1 ");
                        if (!string.IsNullOrEmpty(parameter.CouponId))
                        {
                            // Id and name match as substrings because the value is wrapped in %,
                            // so "12" matches "A120". Any % or _ typed by the caller also acts as
                            // a wildcard.
                            sbCondition.Append(" and coupon_type like @CouponId");
                            p.Add("CouponId", $"%{parameter.CouponId}%");
                        }

                        if (!string.IsNullOrEmpty(parameter.CouponName))
                        {
                            sbCondition.Append(" and coupon_name like @CouponName");
                            p.Add("CouponName", $"%{parameter.CouponName}%");
                        }

                        // The type, use-scene and use-limit filters are exact matches, and each is
                        // applied only when a value is supplied.
                        if (parameter.CouponType.HasValue)
                        {
                            sbCondition.Append(" and cash_dsct_flag = @CouponType");
                            p.Add("CouponType", parameter.CouponType.Value);
                        }

                        if (parameter.CouponUseScene.HasValue)
                        {
                            sbCondition.Append(" and entity_virtual_flag = @CouponUseScene");
                            p.Add("CouponUseScene", parameter.CouponUseScene.Value);
                        }

                        if (parameter.CouponUseLimit.HasValue)
                        {
                            sbCondition.Append(" and only_himself = @CouponUseLimit");
                            p.Add("CouponUseLimit", parameter.CouponUseLimit.Value);
                        }


                        string sqlCondition = sbCondition.ToString();
                        string sqlCount = $"select count(1) from dzq_coupon_type where {sqlCondition};";
                        // row_number over oper_date numbers the filtered rows from 1, and the
                        // outer where keeps rows from rowstart to rowrend inclusive. CouponValue
                        // is cash_amt when cash_dsct_flag is '1'; otherwise it is dsct_rate
                        // divided by 10.
                        string sqlData = $@"select * from (
                                       select row_number() over(order by oper_date) as rowno,coupon_type as CouponId,coupon_name as CouponName,cash_dsct_flag as CouponType,entity_virtual_flag as CouponUseScene,only_himself as CouponUseLimit,
                                       case when cash_dsct_flag= '1' then cash_amt else dsct_rate/10 end as CouponValue
                                       from dzq_coupon_type 
			                           where {sqlCondition} ) as q 
			                           where rowno between @rowstart and @rowrend;";

                        // The range comes from ConditionParameterService. Both ends are included
                        // by the between test.
                        var range = ConditionParameterService.GetRowRange(parameter);
                        p.Add("rowstart", range.RowStart);
                        p.Add("rowrend", range.RowEnd);

                        // The count is read first, then the page rows, matching the order of the
                        // two concatenated statements.
                        var reader = conn.QueryMultiple(sqlCount + sqlData, p);
                        var total = reader.ReadFirst<int>();

                        return ShopCoreResponseFactory.PageSuccess(reader.Read<Ixdenex.eShopCore.CommModels.Domain.SelectCouponResponse>(), total);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(SelectCouponPage), "", ex);
                    // Gives the caller only the exception message, while the full exception is
                    // logged.
                    return ShopCoreResponseFactory.PageError<Ixdenex.eShopCore.CommModels.Domain.SelectCouponResponse>(ex.Message);
                }

            });
        }

        /// <summary>
        /// 查询电子券
        /// </summary>
        public Task<ShopCorePageResponse<CouponInfoAssembly>> QueryCouponPage(BackEndSession session, Ixdenex.eShopCore.CommModels.Domain.Conditions.CouponConditionParameter parameter)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        var p = new DynamicParameters();
                        //组装条件语句
                        StringBuilder sbCondition = new StringBuilder();
                        // As in SelectCouponPage, the true term lets each optional clause begin
                        // with "and".
                        sbCondition.Append(" 1=1 "); 
                        if (!string.IsNullOrEmpty(parameter.VipCardNo))
                        {
                            sbCondition.Append(" and a.vip_no = @VipCardNo");
                            p.Add("VipCardNo", parameter.VipCardNo ?? "");
                        }

                        if (!string.IsNullOrEmpty(parameter.MobileNo))
                        {
                            sbCondition.Append(" and vip.mobile_no = @MobileNo");
                            p.Add("MobileNo", parameter.MobileNo ?? "");
                        }
                        if (parameter.UseScene != null)
                        {
                            sbCondition.Append(" and c.entity_virtual_flag = @UseScene");
                            // The enum is bound as its integer written as text, for example 1
                            // becomes "1", to compare with character columns such as
                            // entity_virtual_flag.
                            p.Add("UseScene", $"{(int)parameter.UseScene.Value}");
                        }
                        if (parameter.UseStatus != null)
                        {
                            // Used is a plain status match. Unused also requires the end day to be
                            // today or later. Cancel also counts any coupon not in status '2'
                            // whose end day is already past. Dates are compared as yyyy-mm-dd
                            // strings through style 120, so the time of day is ignored.
                            if (parameter.UseStatus == CouponStatus.Used)
                            {
                                sbCondition.Append(" and a.status = @UseStatus");
                            }
                            else if (parameter.UseStatus == CouponStatus.Unused)
                            {
                                sbCondition.Append(" and a.status = @UseStatus and convert(varchar(10),a.end_date,120) >= convert(varchar(10),GETDATE(),120)");
                            }
                            else if (parameter.UseStatus == CouponStatus.Cancel)
                            {
                                sbCondition.Append(" and (a.status = @UseStatus or (a.status <>'2' and convert(varchar(10),a.end_date,120) < convert(varchar(10),GETDATE(),120)))");
                            }
                            // Added for every status, including values that append no clause, in
                            // which case the parameter is sent but not used by the SQL.
                            p.Add("UseStatus", $"{(int)parameter.UseStatus.Value}");
                        }
                        if (parameter.StartDate.HasValue)
                        {
                            sbCondition.Append(" and a.create_date >= @StartDate");
                            // The start date is bound as the DateTime's default string form and
                            // compared with the full create_date, time included.
                            p.Add("StartDate", $"{parameter.StartDate.Value}");
                        }
                        if (parameter.EndDate.HasValue)
                        {
                            // Only the date part of create_date is compared with the yyyy-MM-dd
                            // text, so coupons created at any time on the end day are included.
                            sbCondition.Append(" and convert(varchar(10),a.create_date,120) <= @EndDate");
                            p.Add("EndDate", parameter.EndDate.Value.ToString("yyyy-MM-dd") ?? "");
                        }
                        string sqlCondition = sbCondition.ToString();
                        // The count joins only the tables the filters can reference. The shop
                        // joins in the page query are left joins on shop tables, so they do not
                        // filter out any coupon from the page query.
                        string sqlCount = $"select count(1) from dzq_coupon_info a inner join dzq_coupon_type c on a.coupon_type = c.coupon_type left join pos_vip_info vip with(nolock) on a.vip_no = vip.card_id where {sqlCondition};";

                        // The Status column returns '已使用' for status '2'. It returns '已失效' for
                        // status '3' or for any unused coupon past its end day. It returns '未使用'
                        // for status '1' not yet past its end day, and null for anything else.
                        // ValidDay is the day difference between the begin and end dates, so a
                        // coupon valid from day 1 to day 31 gets 30.
                        var sqlData = $@"select * from (
                                        select row_number() over(order by a.com_no) as rowno,a.com_no, a.coupon_no as CouponNo ,a.coupon_type as CouponTypeNo,c.coupon_name as CouponTypeName ,
                                        case when c.cash_dsct_flag= '1' then '现金' else '折扣' end as CashDsct,c.cash_amt as CashAmt,c.dsct_rate as DsctRate,a.vip_no as VipNo,vip.mobile_no as MobileNo,
                                        vip.vip_name as VipName,a.begin_date as BeginDate,a.end_date as EndDate,a.send_voucher_no as SendVoucherNo,sendShop.branch_name as SendShopName,
                                        a.send_date as SendDate,
                                        [Status]=case when a.status ='2' then '已使用' when a.status ='3' or (a.status <>'2' and convert(varchar(10),a.end_date,120) < convert(varchar(10),GETDATE(),120)) then '已失效'
                                        when a.status ='1' and convert(varchar(10),a.end_date,120) >= convert(varchar(10),GETDATE(),120) then '未使用' end 
                                        ,a.use_flow_no as UseFlowNo,useShop.branch_name as UseShopName,case when c.entity_virtual_flag ='1' then '实体店' else '微商城' end EntityVirtual,
                                        DATEDIFF(day,convert(varchar(10),a.begin_date,120), convert(varchar(10),a.end_date,120)) as ValidDay,
                                        case when a.notify_way ='1' then '微信' when a.notify_way ='2' then '短信' else '不需要' end  as NotifyWay,a.create_date as CreateDate
                                        from dzq_coupon_info a 
			                            inner join dzq_coupon_type c on a.coupon_type = c.coupon_type
			                            left join pos_vip_info vip with(nolock) on a.vip_no = vip.card_id
			                            left join ba_stock_info sendShop on a.send_branch_no=sendShop.branch_no
			                            left join ba_stock_info useShop on a.use_branch_no=useShop.branch_no
			                            where {sqlCondition} ) as q 
			                            where rowno between @rowstart and @rowrend;";

                        // The row window is computed the same way as in SelectCouponPage and bound
                        // as an inclusive range.
                        var range = ConditionParameterService.GetRowRange(parameter);
                        p.Add("rowstart", range.RowStart);
                        p.Add("rowrend", range.RowEnd);


                        var reader = conn.QueryMultiple(sqlCount + sqlData, param: p);

                        // The total must be read before the page rows because the count statement
                        // comes first in the batch.
                        var total = reader.ReadFirst<int>();

                        return ShopCoreResponseFactory.PageSuccess(reader.Read<CouponInfoAssembly>(), total);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(QueryCouponPage), "", ex);
                    return ShopCoreResponseFactory.PageError<CouponInfoAssembly>(ex.Message);
                }

            });
        }

        public Task<ShopCoreResponse> EnabledCoupon(BackEndSession session, EnabledRequest request)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // Enabling writes status '1' and disabling writes '3'. Coupons already in
                        // status '2' are excluded by the where clause, so a used coupon never
                        // changes.
                        string sql = $"update dzq_coupon_info set status=@status where coupon_no in @coupon_no and status != '2'";
                        conn.Execute(sql, new
                        {
                            status = request.Enable ? "1" : "3",
                            coupon_no = request.Keys,
                            session.Id
                        });

                        // Reports success even when every key was missing or already used.
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(EnabledCoupon), "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }

            });
        }

    }
}
