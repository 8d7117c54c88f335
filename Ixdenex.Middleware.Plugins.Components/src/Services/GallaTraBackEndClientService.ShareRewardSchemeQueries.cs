/*
 * Share reward schemes are read and written with Dapper on a freshly opened connection per call,
 * and shop items are listed page by page. Each public method wraps its synchronous database work
 * in a task started with Task.Factory.StartNew. Each method catches every exception, logs it and
 * turns it into an error response instead of letting the task fault. The list queries build a
 * WHERE fragment and a parameter bag together, then send a count query and a row_number page query
 * in one batch. Multi-statement batches are read back with QueryMultiple in exactly the order the
 * statements appear.
 */
using Dapper;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Ixdenex.Abstracts.Logging;
using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.Domain;
using Ixdenex.eShopCore.CommModels.Domain.Conditions;
using Ixdenex.eShopCore.CommModels.Enums;
using Ixdenex.eShopCore.Components;
namespace Ixdenex.Middleware.Plugins.Components.Services
{
    public partial class GallaTraBackEndClientService : IEShopBackEndClientService
    {

        /// <summary>
        /// Returns one page of a tenant's schemes plus the total match count; optional filters are
        /// added only when set, so an empty parameter returns every scheme of the tenant.
        /// </summary>
        public Task<ShopCorePageResponse<ShareRewardSchemeResponse>> QueryShareRewardScheme(ShareRewardSchemeConditionParameter parameter)
        {
            // StartNew runs the blocking Dapper calls on a pool thread, and the try/catch inside
            // means the returned task completes with an error response rather than an exception.
            return System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var dbConn = DbUtil.CreateConnectionAndOpen())
                    {
                        var parms = new DynamicParameters();
                        parms.Add("TenantId", parameter.TenantId);
                        // Each appended clause starts with " and", because it is spliced after the
                        // fixed tenant condition in both SQL strings below; the matching parameter
                        // must be added in the same branch or the batch fails on an undeclared
                        // variable.
                        var sbWhere = new StringBuilder();
                        if (!string.IsNullOrEmpty(parameter.SchemeName))
                        {
                            sbWhere.Append(" and a.SchemeName like @SchemeName");
                            // Wildcards go into the value, not the SQL, so a name "gift" becomes
                            // "%gift%" and matches anywhere while the text stays parameterised.
                            parms.Add("SchemeName", $"%{parameter.SchemeName}%");
                        }
                        if (parameter.ScenesType != null)
                        {
                            sbWhere.Append(" and a.ScenesType=@ScenesType");
                            // Enum filters are sent as their integer value, matching how the
                            // columns are compared.
                            parms.Add("ScenesType", (int)parameter.ScenesType.Value);
                        }
                        if (parameter.SchemeType != null)
                        {
                            sbWhere.Append(" and a.SchemeType=@SchemeType");
                            parms.Add("SchemeType", (int)parameter.SchemeType.Value);
                        }
                        if (parameter.StateType != null)
                        {
                            sbWhere.Append(" and a.StateType=@StateType");
                            parms.Add("StateType", (int)parameter.StateType.Value);
                        }
                        var strWhere = sbWhere.ToString();
                        // The count uses the same filter fragment as the page query but no joins,
                        // so the total reflects filtered schemes regardless of page size.
                        var countSql = $@"select count(1) from esc_share_reward_scheme a where tenantId=@TenantId {strWhere};";
                        // Rows are numbered by CreateTime and the outer query keeps rowno between
                        // rowstart and rowrend inclusive; the two left joins fill CreatorName and
                        // ModifierName, which stay null when the operator row is missing.
                        var querySql = $@"select * from (select row_number() over(order by a.CreateTime) as rowno,
                                            a.*,ad.OperName as CreatorName, up.OperName as ModifierName 
                                            from esc_share_reward_scheme a 
                                            left join esc_sys_operator ad on a.CreatorId=ad.Id 
                                            left join esc_sys_operator up on a.ModifierId = up.Id  
                                            where a.tenantId=@TenantId {strWhere}) as q where rowno between @rowstart and @rowrend;";
                        var rowRange = parameter.GetRowRange();
                        parms.Add("rowstart", rowRange.RowStart);
                        parms.Add("rowrend", rowRange.RowEnd);

                        // Both statements run in one round trip; the count must be read before the
                        // rows because the reader only moves forward.
                        var reader = dbConn.QueryMultiple(countSql + querySql, parms);
                        var count = reader.ReadFirst<int>();
                        var arr = reader.Read<ShareRewardSchemeResponse>();
                        return ShopCoreResponseFactory.PageSuccess(arr, count);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(QueryShareRewardScheme), "", ex);
                    // Paged errors carry only ex.Message, while the other methods in this class
                    // return ex.ToString().
                    return ShopCoreResponseFactory.PageError<ShareRewardSchemeResponse>(ex.Message);
                }
            });
        }

        /// <summary>
        /// Loads a scheme's detail rows and attaches each one's coupon rows; detail rows with no
        /// coupons keep whatever CouponDetails value they were created with.
        /// </summary>
        public Task<ShopCoreResponse<List<ShareRewardSchemeDetailResponse>>> QueryShareRewardSchemeDetails(string tenantId, string schemeId)
        {
            return System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var dbConn = DbUtil.CreateConnectionAndOpen())
                    {
                        // The first statement yields detail rows, the second coupon rows joined to
                        // dzq_coupon_type for a display name; both are filtered by the scheme id
                        // passed as SchemeNo.
                        var sql = $@"select * from esc_share_reward_scheme_detail where SchemeNo=@SchemeNo ;
                                    select d.*,c.coupon_name as CouponName from esc_share_reward_scheme_coupon_detail d left join dzq_coupon_type c on d.CouponId=c.coupon_type where SchemeNo=@SchemeNo;
                                    ";
                        var reader = dbConn.QueryMultiple(sql, new { SchemeNo = schemeId });
                        var schemeDetails = reader.Read<ShareRewardSchemeDetailResponse>().ToList(); 
                        // Grouping coupons by DetailId lets each detail find its coupons in one
                        // lookup instead of scanning the whole coupon list per detail.
                        var couponDetails = reader.Read<ShareRewardSchemeCouponDetailResponse>().ToLookup(a => a.DetailId);
                        foreach (var schemeDetail in schemeDetails)
                        {
                            // Contains is checked first so that details without coupons are left
                            // untouched rather than given an empty list.
                            if (couponDetails.Contains(schemeDetail.Id))
                            {
                                schemeDetail.CouponDetails = couponDetails[schemeDetail.Id].ToList();
                            }
                        }
                        return ShopCoreResponseFactory.Success(schemeDetails, "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(QueryShareRewardSchemeDetails), "", ex);
                    return ShopCoreResponseFactory.Error<List<ShareRewardSchemeDetailResponse>>(ex.ToString());
                }
            });
        }
        /// <summary>
        /// Loads one complete scheme for editing: the header row, its detail rows with their
        /// coupons, and its item rows.
        /// </summary>
        public Task<ShopCoreResponse<ShareRewardSchemeRequest>> GetShareRewardScheme(string schemeId)
        {
            return System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var dbConn = DbUtil.CreateConnectionAndOpen())
                    {
                        // Four result sets come back in this order: header by Id, details, coupons
                        // and items sorted by SortId; the child tables key on SchemeNo, which
                        // holds the header's Id.
                        var sql = $@"select * from esc_share_reward_scheme where Id=@SchemeNo;
                                    select * from esc_share_reward_scheme_detail where SchemeNo=@SchemeNo;
                                    select d.*,c.coupon_name as CouponName from esc_share_reward_scheme_coupon_detail d left join dzq_coupon_type c on d.CouponId=c.coupon_type where d.SchemeNo=@SchemeNo;
                                    select * from esc_share_reward_scheme_item where SchemeNo=@SchemeNo order by SortId;
                                    ";
                        var reader = dbConn.QueryMultiple(sql, new { SchemeNo = schemeId });
                        // ReadFirstOrDefault gives null when no header row has that Id, which
                        // leads to the not-found error with an empty request object.
                        var scheme = reader.ReadFirstOrDefault<ShareRewardSchemeRequest>();
                        if (scheme is null)
                        {
                            return ShopCoreResponseFactory.Error<ShareRewardSchemeRequest>(new ShareRewardSchemeRequest(), "未获取到分享奖励方案！");
                        }
                        // Details, coupons and items are all read before the coupon loop, because
                        // the reader delivers result sets only once and in order; reading items
                        // after the loop would still work, but reading coupons after items would
                        // not.
                        scheme.Details = reader.Read<ShareRewardSchemeDetailRequest>().ToList();
                        var couponDetails = reader.Read<ShareRewardSchemeCouponDetailResponse>().ToLookup(a => a.DetailId);
                        scheme.Items = reader.Read<ShareRewardSchemeItem>().ToList();
                        foreach (var schemeDetail in scheme.Details)
                        {
                            if (couponDetails.Contains(schemeDetail.Id))
                            {
                                schemeDetail.Coupons = couponDetails[schemeDetail.Id].ToList();
                            }
                        }
                        return ShopCoreResponseFactory.Success(scheme, "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(GetShareRewardScheme), "", ex);
                    return ShopCoreResponseFactory.Error<ShareRewardSchemeRequest>(ex.ToString());
                }
            });
        }
        /// <summary>
        /// Approves (Enable true) or unapproves (Enable false) a set of schemes of the session's
        /// tenant; nothing is written if any check fails.
        /// </summary>
        public Task<ShopCoreResponse> ApproveShareRewardScheme(BackEndSession session, EnabledRequest request)
        {
            return System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var dbConn = DbUtil.CreateConnectionAndOpen())
                    {
                        // Dapper expands "in @Id" into one parameter per key, so only schemes that
                        // belong to this tenant and are listed in request.Keys are loaded.
                        var schemes = dbConn.Query<ShareRewardScheme>(@"select * from esc_share_reward_scheme where TenantId=@TenantId and Id in @Id", new { TenantId = session.ValidTenantKey, Id = request.Keys }).ToList();
                        if (schemes == null)
                        {
                            return ShopCoreResponseFactory.Error("未获取到有效的分享奖励方案！");
                        }
                        // One stopped scheme in the batch blocks the whole request, including any
                        // valid keys.
                        if (schemes.Any(a => a.StateType == StateType.Deactivate))
                        {
                            return ShopCoreResponseFactory.Error("已停用的分享奖励方案不允许操作！");
                        }
                        if (request.Enable)
                        {
                            // Schemes that already hold state 1 are loaded and the requested ones
                            // are appended, so each requested scheme is checked both against
                            // schemes already in that state and against the other schemes in the
                            // same request.
                            var sqlOther = $"select * from esc_share_reward_scheme where TenantId=@TenantId and StateType=1";
                            var otherSchemes = dbConn.Query<ShareRewardScheme>(sqlOther, new { TenantId = session.ValidTenantKey }).ToList(); otherSchemes.AddRange(schemes);
                            foreach (var scheme in schemes)
                            {
                                // Only schemes with the same SchemeType and ScenesType can clash;
                                // the Id test skips the scheme itself, which can appear twice when
                                // it is already in state 1.
                                foreach (var other in otherSchemes.Where(t => t.SchemeType == scheme.SchemeType && t.ScenesType == scheme.ScenesType && t.Id != scheme.Id))
                                {
                                    if (scheme.SchemeType == ShareSchemeType.Normal)
                                    {
                                        // A Default period clashes with any other scheme of the
                                        // same kind, whichever side has it.
                                        if (scheme.PeriodType == PeriodType.Default || other.PeriodType == PeriodType.Default)
                                        {
                                            return ShopCoreResponseFactory.Error("分享奖励方案周期不能重复！");
                                        }
                                        // Two date ranges overlap when each starts no later than
                                        // the other ends: 1–10 against 5–15 gives 1 ≤ 15 and 10 ≥
                                        // 5, a clash; 1–10 against 11–20 fails 10 ≥ 11, so the
                                        // loop moves on.
                                        if (!(scheme.StartDate <= other.EndDate && scheme.EndDate >= other.StartDate))
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            return ShopCoreResponseFactory.Error("分享奖励方案周期不能重复！");
                                        }
                                    }
                                    // For member-day schemes any other scheme with the same scene
                                    // is a clash, with no date check.
                                    if (scheme.SchemeType == ShareSchemeType.MemberDay)
                                    {
                                        return ShopCoreResponseFactory.Error("会员日分享奖励方案不能重复！");
                                    }
                                }
                            }
                            // The update uses the requested keys rather than the loaded list,
                            // stamps the approving operator from the session and takes
                            // ApprovalTime from the database clock.
                            var sql = $"update esc_share_reward_scheme set StateType=1,ApprovalId = @ApprovalId,ApprovalTime = getdate() where TenantId=@TenantId and Id in @Id";
                            dbConn.Execute(sql, new { TenantId = session.ValidTenantKey, Id = request.Keys, ApprovalId = session.Id });
                        }
                        else
                        {
                            // Only schemes currently Enabled are unapproved; other keys in the
                            // request are left as they are.
                            var Ids = schemes.Where(t => t.StateType == StateType.Enabled).Select(t => t.Id).ToList();
                            // If any reward record already points at one of these schemes, the
                            // whole unapproval is refused so recorded rewards keep a scheme in its
                            // approved state.
                            if (dbConn.QueryFirst<int>($"if exists (select 1 from esc_share_reward_scheme_record where SchemeNo in @Id) select 1 else select 0 ", new { Id = Ids }) > 0)
                            {
                                return ShopCoreResponseFactory.Error(new List<string>(), "反审核失败，方案已经有奖励记录引用");
                            }
                            // Unapproval writes state 0 and overwrites ApprovalId and ApprovalTime
                            // with the operator and time of this change.
                            var sql = $"update esc_share_reward_scheme set StateType=0,ApprovalId = @ApprovalId,ApprovalTime = getdate() where TenantId=@TenantId and Id in @Id";
                            dbConn.Execute(sql, new { TenantId = session.ValidTenantKey, Id = Ids, ApprovalId = session.Id });
                        }
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(ApproveShareRewardScheme), "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }
        /// <summary>
        /// Marks the listed schemes of the session's tenant with state 2 and records the modifier,
        /// with no check of their current state or of reward records; keys of other tenants are
        /// ignored by the TenantId condition.
        /// </summary>
        public Task<ShopCoreResponse> DisableShareRewardScheme(BackEndSession session, KeysRequest request)
        {
            return System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var dbConn = DbUtil.CreateConnectionAndOpen())
                    {
                        var sql = $"update esc_share_reward_scheme set StateType=2,ModifierId = @ModifierId,ModifyTime = getdate() where TenantId=@TenantId and Id in @Id";
                        dbConn.Execute(sql, new { TenantId = session.ValidTenantKey, Id = request.Keys, ModifierId = session.Id });
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(DisableShareRewardScheme), "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }
        /// <summary>
        /// Returns one page of items listed in shops, joined with their shop listing, class, unit
        /// and last modifier.
        /// </summary>
        public Task<ShopCorePageResponse<ShopItemResponse>> GetShopItemPage(BackEndSession session, ShopItemConditionParameter parameter)
        {
            return System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var dbConn = DbUtil.CreateConnectionAndOpen())
                    {
                        // A tenant option chooses between the offline and the online item
                        // classification; with no option row FirstOrDefault yields false and the
                        // online class is used.
                        var useOfflineClass = dbConn
                        .Query<bool>("select OptVal from esc_option where TenantId=@TenantId and OptKey='sys_basics_use_mainsoft_itemclass'", new { TenantId = session.ValidTenantKey })
                        .FirstOrDefault();
                        var parms = new DynamicParameters();
                        var builder = new StringBuilder();
                        // This fragment starts with the tenant condition, not " and", because it
                        // follows "where" directly in both SQL strings.
                        builder.Append(" item.tenantId = @TenantId");
                        parms.Add("TenantId", session.ValidTenantKey);
                        if (!string.IsNullOrEmpty(parameter.OnlineItemNo))
                        {
                            builder.Append(" and item.ItemNo = @ItemNo");
                            parms.Add("ItemNo", parameter.OnlineItemNo);
                        }
                        if (!string.IsNullOrEmpty(parameter.ItemName))
                        {
                            builder.Append(" and item.ItemName like @ItemName");
                            parms.Add("ItemName", $"%{parameter.ItemName}%");
                        }
                        if (!string.IsNullOrEmpty(parameter.ClassNo))
                        {
                            // The same flag must also choose the class join in the page query, or
                            // the filter and the shown ClassName would come from different
                            // classifications.
                            if (useOfflineClass)
                            {
                                builder.Append(" and item.OfflineClassNo = @class_no");
                            }
                            else
                            {
                                builder.Append(" and item.ClassNo = @class_no");
                            }
                            parms.Add("class_no", parameter.ClassNo);
                        }
                        if (parameter.Enabled != null)
                        {
                            // Enabled, ModifyTime and ShopNo filters are on the shop listing (m),
                            // not on the item, so one item can match in one shop and not in
                            // another.
                            builder.Append(" and m.Enabled=@Enabled");
                            parms.Add("Enabled", parameter.Enabled.Value);
                        }
                        if (!string.IsNullOrEmpty(parameter.UnitNo))
                        {
                            builder.Append(" and item.UnitNo = @UnitNo");
                            parms.Add("UnitNo", parameter.UnitNo);
                        }
                        if (parameter.StartUpdate != null)
                        {
                            builder.Append($" and m.ModifyTime >= @BeginUpdate");
                            parms.Add("BeginUpdate", parameter.StartUpdate.Value);
                        }
                        if (parameter.EndUpdate != null)
                        {
                            builder.Append($" and m.ModifyTime <= @EndUpdate");
                            parms.Add("EndUpdate", parameter.EndUpdate.Value);
                        }

                        builder.Append(" and m.ShopNo in @ShopNo");
                        // The shop filter is always applied; with ShopNos null it becomes a single
                        // empty string, so only listings with an empty ShopNo can match.
                        parms.Add("ShopNo", parameter.ShopNos ?? new[] { "" });
                        var strWhere = builder.ToString();
                        // The count uses the same item-to-shop join as the page, so an item listed
                        // in three matching shops counts three times.
                        var countSql = $@"select count(1) from esc_item item inner join esc_shop_item m on m.TenantId=item.TenantId and m.ItemNo = item.ItemNo where {strWhere} ";
                        // Rows are numbered by ItemNo and m.Id is selected so that each returned
                        // row names its shop listing.
                        var querySql = $@"select * from (select row_number() over(order by item.ItemNo) as rowno
                                          ,item.itemNo,item.itemName,item.attrGroupId,item.itemType,item.pricePolicy,item.retailFlag,item.wholesaleFlag,item.unsaleableFlag
                                          ,item.freeRefundIn7daysFlag,item.freightPolicy,item.cityFreight,item.provinceFreight,item.tranProvinceFreight,item.lowerQtyLimit,item.upperQtyLimit
                                          ,m.Enabled as ShopItemEnabled
                                          ,m.Price as FixPrice
                                          ,c.ClassName,unit.UnitName as UnitName,m.ShopNo ,up.OperName as ModifierName,m.ModifyTime ,m.Id 
                                          from esc_item item 
                                          inner join esc_shop_item m on m.TenantId=item.TenantId and m.ItemNo = item.ItemNo
                                          left join esc_item_unit unit on item.unitno=unit.unitno and item.TenantId=unit.TenantId 
                                          left join esc_sys_operator up on m.ModifierId = up.Id {(useOfflineClass ? "left join esc_item_offline_class c on item.OfflineClassNo = c.ClassNo and item.TenantId = c.TenantId" : "left join esc_item_class c on item.ClassNo = c.ClassNo and item.TenantId = c.TenantId")} where {strWhere}) as q where rowno between @rowstart and @rowrend;";
                        var rowRange = parameter.GetRowRange();
                        parms.Add("rowstart", rowRange.RowStart);
                        parms.Add("rowrend", rowRange.RowEnd);

                        // Count and page run together, and their result sets are read in the same
                        // order as the statements.
                        var reader = dbConn.QueryMultiple(countSql + querySql, parms);
                        var count = reader.ReadFirst<int>();
                        var arr = reader.Read<ShopItemResponse>();
                        return ShopCoreResponseFactory.PageSuccess(arr, count);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(GetShopItemPage), "", ex);
                    return ShopCoreResponseFactory.PageError<ShopItemResponse>(ex.Message);
                }
            });
        }
    }
}
