/*
 * Implements the coupon-purchase scheme operations of the back-end client service: saving an
 * edited scheme with its pool, detail rows and per-detail coupon rows, deleting schemes, paging
 * scheme headers, and loading one scheme's details with their coupons. Each method runs on a task
 * from Task.Factory.StartNew, opens its own connection through DbUtil, and turns any exception
 * into a logged error response instead of throwing. The update and delete methods run their
 * statements in one transaction and check the scheme state before writing. The four tables are
 * linked by SchemeNo, which holds the scheme Id, and coupon rows also point to their detail row
 * through DetailId.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Dapper;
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
        /// 更新购券方案基础信息及方案明细、池子信息
        /// </summary>
        public Task<ShopCoreResponse> UpdateCouponBuyScheme(CouponBuySchemeSaveRequest request)
        {
            // Validation failures are returned as error responses from inside the task, so callers
            // must inspect the response rather than catch exceptions.
            return Task.Factory.StartNew<ShopCoreResponse>(() =>
            {
                if (request.Details != null && request.Details.Count > 0)
                {
                    // Gathers every CouponId used by any detail, skipping details with no coupon
                    // list; each must match some pool entry via object.Equals. For example,
                    // details using coupons A and B against a pool holding only A fail with the
                    // error below.
                    var coupons = request.Details.Where(a => a.Coupons != null).SelectMany(a => a.Coupons).Select(a => a.CouponId);
                    if (!coupons.All(c => request.CouponPool.Any(a => object.Equals(a.CouponId, c))))
                    {
                        return ShopCoreResponseFactory.Error("方案明细的券类别不在券类别设定池子里,请检查！");
                    }
                }

                if (request.StartDate != null)
                {
                    // Formatting to a date-only string and parsing it back drops the time part, so
                    // the start becomes midnight of the same day.
                    request.StartDate = Convert.ToDateTime(request.StartDate.Value.ToString("yyyy-MM-dd"));
                }
                if (request.EndDate != null)
                {
                    // Any time on the end day becomes 23:59:59 of that day, so the whole last day
                    // falls inside the scheme period.
                    request.EndDate = Convert.ToDateTime(request.EndDate.Value.ToString("yyyy-MM-dd 23:59:59"));
                }

                IDbTransaction tran = null;
                try
                {
                    using (DbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // Every statement below receives this transaction, so all header, pool,
                        // detail and coupon changes commit together.
                        tran = conn.BeginTransaction(IsolationLevel.ReadUncommitted);
                        //修改前状态判断，已审核或已停用状态不允许修改
                        var oldStateType = conn.Query<StateType?>("select StateType from esc_coupon_buy_scheme where TenantId=@TenantId and Id = @Id",
                            new { TenantId = request.TenantId, Id = request.Id }, tran).FirstOrDefault();
                        // No value means no scheme row with this Id exists for this TenantId, so
                        // another tenant's scheme cannot be edited.
                        if (!oldStateType.HasValue)
                        {
                            return ShopCoreResponseFactory.Error("获取方案状态失败!");
                        }
                        else if (oldStateType.Value != StateType.Normal)
                        {
                            return ShopCoreResponseFactory.Error("已审核或已停用的方案不允许修改!");
                        }

                        string updateCouponBuySchemeFormat = "update esc_coupon_buy_scheme set SchemeName = @SchemeName, SchemeType = @SchemeType, VipTypeLimit = @VipTypeLimit, ShopLimit = @ShopLimit, PeriodType = @PeriodType, PeriodWeek = @PeriodWeek, PeriodMonth = @PeriodMonth, StartDate = @StartDate, EndDate = @EndDate, StateType = @StateType, ModifierId = @ModifierId, ModifyTime = getdate() where TenantId = @TenantId and Id = @Id";
                        // Dapper binds the named parameters from the request's properties, so
                        // StateType and the period fields are written exactly as the caller sent
                        // them.
                        conn.Execute(updateCouponBuySchemeFormat, request, tran);

                        // Rows are split into new and existing lists here and written in batches
                        // only after the stale rows have been deleted.
                        List<CouponBuySchemePoolRequest> insertPools = new List<CouponBuySchemePoolRequest>();
                        List<CouponBuySchemePoolRequest> updatePools = new List<CouponBuySchemePoolRequest>();
                        List<CouponBuySchemeDetailRequest> insertDetails = new List<CouponBuySchemeDetailRequest>();
                        List<CouponBuySchemeDetailRequest> updateDetails = new List<CouponBuySchemeDetailRequest>();
                        List<CouponBuySchemeCouponDetailRequest> addCoupon = new List<CouponBuySchemeCouponDetailRequest>();
                        List<CouponBuySchemeCouponDetailRequest> updateCoupon = new List<CouponBuySchemeCouponDetailRequest>();
                        foreach (var p in request.CouponPool)
                        {
                            // An empty Id marks a new pool row, which gets a fresh Id from
                            // GuidService.GetGuid32 and the modifier data; existing rows only get
                            // SchemeNo forced to this scheme, so their update's where clause
                            // cannot reach another scheme's rows.
                            if (string.IsNullOrEmpty(p.Id))
                            {
                                p.SchemeNo = request.Id;
                                p.Id = GuidService.GetGuid32();
                                p.ModifyTime = DateTime.Now;
                                p.ModifierId = request.ModifierId;
                                insertPools.Add(p);
                            }
                            else
                            {
                                p.SchemeNo = request.Id;
                                updatePools.Add(p);
                            }
                        }
                        // A null Details list is handled as empty, so only the pool is processed.
                        foreach (var d in request.Details ?? Enumerable.Empty<CouponBuySchemeDetailRequest>())
                        {
                            if (string.IsNullOrEmpty(d.Id))
                            {
                                d.SchemeNo = request.Id;
                                d.Id = GuidService.GetGuid32();
                                d.ModifyTime = DateTime.Now;
                                d.ModifierId = request.ModifierId;
                                insertDetails.Add(d);
                            }
                            else
                            {
                                d.SchemeNo = request.Id;
                                updateDetails.Add(d);
                            }

                            // New coupon rows take DetailId from d.Id, which is already set even
                            // when the detail itself is new, linking the two inserts.
                            if (d.Coupons != null && d.Coupons.Count > 0)
                            {
                                foreach (var c in d.Coupons)
                                {
                                    if (string.IsNullOrEmpty(c.Id))
                                    {
                                        c.SchemeNo = request.Id;
                                        c.DetailId = d.Id;
                                        c.Id = GuidService.GetGuid32();
                                        c.ModifyTime = DateTime.Now;
                                        addCoupon.Add(c);
                                    }
                                    else
                                    {
                                        c.SchemeNo = request.Id;
                                        updateCoupon.Add(c);
                                    }
                                }
                            }
                            else
                            {
                                // An existing detail sent with no coupons loses all its stored
                                // coupon rows right away.
                                if (!string.IsNullOrEmpty(d.Id))
                                {
                                    conn.Execute("delete esc_coupon_buy_scheme_coupon_detail where SchemeNo = @SchemeNo and DetailId = @DetailId", new { SchemeNo = request.Id, DetailId = d.Id }, tran);
                                }
                            }
                        }
                        // Ids were assigned to new entries in the loop above, so this list holds
                        // every pool entry, and stored pool rows absent from the request are
                        // removed. When CouponPool is empty no pool rows are deleted.
                        var idsPool = request.CouponPool.Where(t => !string.IsNullOrEmpty(t.Id)).Select(a => a.Id).ToList();
                        if (idsPool.Count > 0)
                        {
                            conn.Execute("delete esc_coupon_buy_scheme_pool where SchemeNo = @SchemeNo and Id not in @idsDet", new { SchemeNo = request.Id, idsDet = idsPool }, tran);
                        }

                        #region 删除
                        // Coupon rows of removed details go first, then the details themselves.
                        // For example, stored details D1 and D2 with only D1 in the request
                        // removes D2 and its coupon rows.
                        var idsDet = (request.Details ?? Enumerable.Empty<CouponBuySchemeDetailRequest>()).Where(t => !string.IsNullOrEmpty(t.Id)).Select(a => a.Id).ToList();
                        if (idsDet.Count > 0)
                        {
                            conn.Execute("delete esc_coupon_buy_scheme_coupon_detail where SchemeNo = @SchemeNo and DetailId not in @idsDet;" +
                                "delete esc_coupon_buy_scheme_detail where SchemeNo = @SchemeNo and Id not in @idsDet",
                                new { SchemeNo = request.Id, idsDet = idsDet }, tran);
                        }
                        // Within the scheme, coupon rows whose Id is not in this list are deleted;
                        // new coupons already carry their generated Ids, so they are in the list.
                        var idsCouponDet = (request.Details ?? Enumerable.Empty<CouponBuySchemeDetailRequest>()).Where(t => !string.IsNullOrEmpty(t.Id) && t.Coupons != null && t.Coupons.Count > 0)
                            .SelectMany(a => a.Coupons).Select(a => a.Id).ToList();
                        if (idsCouponDet.Count > 0)
                        {
                            conn.Execute("delete esc_coupon_buy_scheme_coupon_detail where SchemeNo = @SchemeNo and Id not in @idsCouponDet",
                                new { SchemeNo = request.Id, idsCouponDet = idsCouponDet }, tran);
                        }      
                        #endregion

                        // Dapper runs each statement once per list element, so an empty list
                        // executes nothing.
                        conn.Execute(insertCouponBuySchemePoolSql, insertPools, tran);
                        conn.Execute("update esc_coupon_buy_scheme_pool set CouponId = @CouponId, LimitFactorType = @LimitFactorType, Quantity = @Quantity, ModifierId = @ModifierId, ModifyTime = getdate() where Id = @Id and SchemeNo = @SchemeNo", updatePools, tran);
                        conn.Execute(insertCouponBuySchemeDetailSql, insertDetails, tran);
                        conn.Execute("update esc_coupon_buy_scheme_detail set PayIntegral = @PayIntegral, PayMoney = @PayMoney, LimitFactorType = @LimitFactorType, LimitTimes = @LimitTimes, ModifierId = @ModifierId, ModifyTime = getdate() where Id = @Id and SchemeNo = @SchemeNo ", updateDetails, tran);
                        conn.Execute(insertCouponBuySchemeCouponDetailSql, addCoupon, tran);

                        // Setting DetailId here lets an existing coupon row move under a different
                        // detail of the same scheme.
                        conn.Execute(@"update esc_coupon_buy_scheme_coupon_detail set DetailId = @DetailId, SchemeNo = @SchemeNo, CouponId = @CouponId, Quantity = @Quantity, ModifyTime = getdate() where Id = @Id and SchemeNo = @SchemeNo", updateCoupon, tran);

                        // Commit is reached only after every statement succeeds; an exception
                        // skips it and ends in the catch below.
                        tran.Commit();
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    // The full exception text, including the stack trace, is returned as the error
                    // message.
                    Logger.Error("GallaTraBackEndClientService", "UpdateCouponBuyScheme", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }
        /// <summary>
        /// 删除方案
        /// </summary>
        public Task<ShopCoreResponse> DeleteCouponBuyScheme(string tenantId, params string[] ids)
        {
            // Deletion runs as one transaction covering the state check, the reference check and
            // the removal from all four tables.
            return Task.Factory.StartNew<ShopCoreResponse>(() =>
            {
                IDbTransaction tran = null;
                try
                {
                    using (DbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        tran = conn.BeginTransaction(IsolationLevel.ReadUncommitted);

                        // Replaces the requested ids with those that exist for this tenant, so the
                        // checks and deletes below touch only that tenant's schemes; a null ids
                        // array becomes empty, and Dapper expands the array into the in list.
                        ids = conn.Query<string>("select Id from esc_coupon_buy_scheme where TenantId = @TenantId and Id in @Id",
                            new { TenantId = tenantId, Id = ids ?? new string[0] }, tran).ToArray();

                        //审核不允许删除
                        var stateNo = conn.QueryFirstOrDefault<int>("if exists (select 1 from esc_coupon_buy_scheme where StateType=1 and Id in @Id) select 1 else select 0 ",
                        new { Id = ids }, tran);
                        // A single selected scheme with StateType 1 blocks the whole batch;
                        // nothing is deleted.
                        if (stateNo > 0)
                        {
                            return ShopCoreResponseFactory.Error("删除失败，已审核的方案不允许删除");
                        }
                        //已有奖励记录的方案不允许删除
                        var recordNo = conn.QueryFirstOrDefault<int>("if exists (select 1 from esc_coupon_buy_scheme_record where SchemeNo in @Id) select 1 else select 0 ",
                        new { Id = ids }, tran);
                        // Any record in esc_coupon_buy_scheme_record pointing to any selected
                        // scheme also blocks the whole batch.
                        if (recordNo > 0)
                        {
                            return ShopCoreResponseFactory.Error("删除失败，方案已经有奖励记录引用");
                        }
                        // One batch removes the headers and the pool, coupon and detail rows that
                        // share each SchemeNo.
                        conn.Execute(@"delete esc_coupon_buy_scheme where Id in @SchemeNo;
                                        delete esc_coupon_buy_scheme_pool where SchemeNo in @SchemeNo;
                                        delete esc_coupon_buy_scheme_coupon_detail where SchemeNo in @SchemeNo;
                                        delete esc_coupon_buy_scheme_detail where SchemeNo in @SchemeNo;", new { SchemeNo = ids }, tran);

                        tran.Commit();
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "DeleteCouponBuyScheme", "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }

        /// <summary>
        /// 分页搜索购券方案
        /// </summary>
        public Task<ShopCorePageResponse<CouponBuySchemeQueryResponse>> QueryCouponBuyScheme(CouponBuySchemeConditionParameter parameter)
        {
            return Task.Factory.StartNew<ShopCorePageResponse<CouponBuySchemeQueryResponse>>(() =>
            {
                try
                {
                    using (DbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // Optional filters are built as one SQL fragment with matching parameters;
                        // the same fragment feeds both the count and the page query, so the total
                        // matches the paged rows.
                        var dy = new DynamicParameters();
                        dy.Add("TenantId", parameter.TenantId);
                        StringBuilder sb = new StringBuilder();
                        if (!string.IsNullOrEmpty(parameter.SchemeName))
                        {
                            sb.Append(" and a.SchemeName like @SchemeName");
                            // The name is wrapped in % for a contains match; % or _ typed by the
                            // user also act as wildcards.
                            dy.Add("SchemeName", "%" + parameter.SchemeName + "%");
                        }
                        if (parameter.SchemeType.HasValue)
                        {
                            sb.Append(" and a.SchemeType=@SchemeType");
                            // Enum filters are passed as their int values.
                            dy.Add("SchemeType", (int)parameter.SchemeType.Value);
                        }
                        if (parameter.StateType.HasValue)
                        {
                            sb.Append(" and a.StateType=@StateType");
                            dy.Add("StateType", (int)parameter.StateType.Value);
                        }
                        string sWhere = sb.ToString();

                        var r1 = "select count(1) from esc_coupon_buy_scheme a where tenantId=@TenantId " + sWhere + ";";
                        // Rows are numbered by CreateTime and the outer query keeps rowstart to
                        // rowrend inclusive; left joins leave CreatorName or ModifierName null
                        // when no operator matches.
                        string sqlFormat = @"select * from (select row_number() over(order by a.CreateTime) as rowno,
                                            a.*,ad.OperName as CreatorName, up.OperName as ModifierName 
                                            from esc_coupon_buy_scheme a 
                                            left join esc_sys_operator ad on a.CreatorId=ad.Id 
                                            left join esc_sys_operator up on a.ModifierId = up.Id  
                                            where a.tenantId=@TenantId " + sWhere + ") as q where rowno between @rowstart and @rowrend;";

                        // The row range comes from the paging fields of the parameter through
                        // ConditionParameterService.
                        RowRange rowrange = ConditionParameterService.GetRowRange(parameter);
                        dy.Add("rowstart", rowrange.RowStart);
                        dy.Add("rowrend", rowrange.RowEnd);

                        // Both statements run in one round trip, and results must be read in
                        // statement order: the count first, then the page rows.
                        var gridReader = conn.QueryMultiple(r1 + sqlFormat, dy);

                        int total = gridReader.ReadFirst<int>();
                        var records = gridReader.Read<CouponBuySchemeQueryResponse>();

                        return ShopCoreResponseFactory.PageSuccess(records, total);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "QueryCouponBuyScheme", "", ex);
                    // Unlike the other methods, only the exception message is returned here.
                    return ShopCoreResponseFactory.PageError<CouponBuySchemeQueryResponse>(ex.Message);
                }
            });
        }

        public Task<ShopCoreResponse<List<CouponBuySchemeDetailInfoResponse>>> QueryCouponBuySchemeDetails(string tenantId, string schemeId)
        {
            return Task.Factory.StartNew<ShopCoreResponse<List<CouponBuySchemeDetailInfoResponse>>>(() =>
            {
                try
                {
                    using (DbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // Both selects return rows only when the scheme belongs to the given
                        // tenant, so a wrong tenant yields an empty list rather than an error;
                        // coupon names come from a left join on dzq_coupon_type and stay null when
                        // unmatched.
                        string sql = @"select * from esc_coupon_buy_scheme_detail where SchemeNo=@SchemeNo and exists (select 1 from esc_coupon_buy_scheme s where s.Id=@SchemeNo and s.TenantId=@TenantId) ;
                                    select d.*,c.coupon_name as CouponName from esc_coupon_buy_scheme_coupon_detail d left join dzq_coupon_type c on d.CouponId=c.coupon_type where d.SchemeNo=@SchemeNo and exists (select 1 from esc_coupon_buy_scheme s where s.Id=@SchemeNo and s.TenantId=@TenantId);
                                    ";
                        var gridReader = conn.QueryMultiple(sql, new { SchemeNo = schemeId, TenantId = tenantId });
                        var list = gridReader.Read<CouponBuySchemeDetailInfoResponse>().ToList();
                        // Coupon rows are grouped by DetailId so each detail can fetch its coupons
                        // in a single lookup.
                        var coupons = gridReader.Read<CouponBuySchemeCouponDetailResponse>().ToLookup(a => a.DetailId);
                        foreach (var l in list)
                        {
                            // Details with no coupon rows keep whatever CouponDetails value the
                            // response type starts with.
                            if (coupons.Contains(l.Id))
                            {
                                l.CouponDetails = coupons[l.Id].ToList();
                            }
                        }

                        return ShopCoreResponseFactory.Success(list, "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("GallaTraBackEndClientService", "QueryCouponBuySchemeDetails", "", ex);
                    return ShopCoreResponseFactory.Error<List<CouponBuySchemeDetailInfoResponse>>(ex.ToString());
                }
            });
        }
    }
}
