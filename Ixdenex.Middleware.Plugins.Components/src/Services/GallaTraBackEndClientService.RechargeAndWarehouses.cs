/*
 * Serves the back-office screens for stored-value recharge schemes and warehouses by running SQL
 * through Dapper against one connection opened per call. Each public method wraps its synchronous
 * database work in Task.Factory.StartNew, so the caller gets a Task while the connection is opened
 * and disposed inside that task. Paged queries build one WHERE tail shared by a count statement
 * and a row_number() window statement, and send both in a single batch. Rule checks, such as
 * approval state, recharge references or duplicate warehouse numbers and names, run as separate
 * queries before the write they guard. Every exception is logged and turned into an error response
 * instead of being thrown.
 */
using Dapper;
using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.Domain.Conditions;
using Ixdenex.eShopCore.Components;
using Ixdenex.Abstracts.Logging;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using CommModels = Ixdenex.eShopCore.CommModels.Domain;

namespace Ixdenex.Middleware.Plugins.Components.Services
{
    public partial class GallaTraBackEndClientService : IEShopBackEndClientService
    {
        /// <summary>
        /// Returns one page of the tenant's recharge schemes plus the total match count, with the
        /// creator and modifier operator names joined in; the tenant comes from parameter.TenantId,
        /// not from a session.
        /// </summary>
        public Task<ShopCorePageResponse<CommModels.StoredRechargeSchemeResponse>> QueryStoredRechargeScheme(CommModels.StoredRechargeSchemeConditionParameter parameter)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (DbConnection connection = DbUtil.CreateConnectionAndOpen())
                    {
                        var p = new DynamicParameters();
                        p.Add("TenantId", parameter.TenantId);

                        // The optional filters go into this string once and are appended to both
                        // the count and the page query, so the total and the page always describe
                        // the same rows.
                        StringBuilder sb = new StringBuilder();

                        if (!string.IsNullOrEmpty(parameter.SchemeName))
                        {
                            sb.Append(" and a.SchemeName like @SchemeName");
                            // Wildcards are added to the value instead of the SQL text, so the
                            // name stays a bound parameter and matches anywhere in SchemeName.
                            p.Add("SchemeName", "%" + parameter.SchemeName + "%");
                        }
                        if (parameter.StoredRechargeType != null)
                        {
                            sb.Append(" and a.SchemeType=@SchemeType");
                            // The enum is bound as its integer value because SchemeType is
                            // compared as a number.
                            p.Add("SchemeType", (int)parameter.StoredRechargeType);
                        }

                        var bp = sb.ToString();
                        string countSql = @"select count(1) from esc_stored_recharge_scheme a where tenantId=@TenantId " + bp + ";";
                        // Rows are numbered by CreateTime across the whole filtered set and then
                        // cut with BETWEEN, which includes both ends; for example RowStart 11 and
                        // RowEnd 20 give the ten rows numbered 11 to 20.
                        string query = @"select * from (select row_number() over(order by a.CreateTime) as rowno,
                                            a.*,ad.OperName as CreatorName, up.OperName as ModifierName 
                                            from esc_stored_recharge_scheme a 
                                            left join esc_sys_operator ad on a.CreatorId=ad.Id 
                                            left join esc_sys_operator up on a.ModifierId = up.Id  
                                            where a.tenantId=@TenantId " + bp + ") as q where rowno between @rowstart and @rowrend;";
                        var page = parameter.GetRowRange();
                        p.Add("rowstart", page.RowStart);
                        p.Add("rowrend", page.RowEnd);

                        // Both statements go to the server in one round trip, and the reader hands
                        // back their result sets in the order they were written, so the count must
                        // be read before the rows.
                        var reader = connection.QueryMultiple(countSql + query, p);
                        int rows = reader.ReadFirst<int>();
                        return ShopCoreResponseFactory.PageSuccess(reader.Read<CommModels.StoredRechargeSchemeResponse>(true), rows);
                    }
                }
                catch (Exception ex)
                {
                    // Page queries report only ex.Message to the caller, while the other methods
                    // in this class return the full ex.ToString().
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(QueryStoredRechargeScheme), "", ex);
                    return ShopCoreResponseFactory.PageError<CommModels.StoredRechargeSchemeResponse>(ex.Message);
                }
            });
        }

        /// <summary>
        /// 获取储值方案详细
        /// </summary>
        public Task<ShopCoreResponse<List<CommModels.StoredRechargeSchemeDetailResponse>>> QueryStoredRechargeSchemeDetails(string tenantId, string schemeId)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (DbConnection connection = DbUtil.CreateConnectionAndOpen())
                    {
                        // Both statements use EXISTS to require that the scheme belongs to the
                        // tenant; for a scheme of another tenant both sets come back empty and the
                        // method still reports success with an empty list.
                        string ss = @"
                                    select * from esc_stored_recharge_scheme_detail where SchemeNo=@SchemeNo and exists (select 1 from esc_stored_recharge_scheme s where s.SchemeNo=@SchemeNo and s.TenantId=@TenantId) order by RechargeAmount;
                                    select d.*,c.coupon_name as CouponName from esc_stored_recharge_scheme_coupon_detail d left join dzq_coupon_type c on d.CouponId=c.coupon_type where d.SchemeNo=@SchemeNo and exists (select 1 from esc_stored_recharge_scheme s where s.SchemeNo=@SchemeNo and s.TenantId=@TenantId);
                                    ";
                        var reader = connection.QueryMultiple(ss, new { SchemeNo = schemeId, TenantId = tenantId });
                        var details = reader.Read<CommModels.StoredRechargeSchemeDetailResponse>(true).ToList();
                        // Coupons are grouped by DetailId so that each recharge tier can pick out
                        // its own coupons in the loop below without another query.
                        var coupons = reader.Read<CommModels.StoredRechargeSchemeCouponDetailResponse>(true).ToLookup(c => c.DetailId);

                        foreach (var t in details)
                        {
                            if (coupons.Contains(t.Id))
                            {
                                // Tiers with no coupon rows are left untouched, so their
                                // CouponDetails keep whatever value the model gives them by
                                // default.
                                t.CouponDetails = coupons[t.Id].ToList();
                            }
                        }

                        return ShopCoreResponseFactory.Success(details, "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(QueryStoredRechargeSchemeDetails), "", ex);
                    return ShopCoreResponseFactory.Error<List<CommModels.StoredRechargeSchemeDetailResponse>>(ex.ToString());
                }
            });
        }

        /// <summary>
        /// 获取储值方案
        /// </summary>
        public Task<ShopCoreResponse<CommModels.StoredRechargeSchemeRequest>> GetStoredRechargeScheme(string schemeId)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (DbConnection connection = DbUtil.CreateConnectionAndOpen())
                    {
                        // Loads the scheme header, its tiers ordered by RechargeAmount and the
                        // tier coupons in one batch, looking the scheme up by SchemeNo alone with
                        // no tenant condition.
                        string ss = @"select * from esc_stored_recharge_scheme where SchemeNo=@SchemeNo;
                                    select * from esc_stored_recharge_scheme_detail where SchemeNo=@SchemeNo order by RechargeAmount;
                                    select d.*,c.coupon_name as CouponName from esc_stored_recharge_scheme_coupon_detail d left join dzq_coupon_type c on d.CouponId=c.coupon_type where d.SchemeNo=@SchemeNo;
                                    ";
                        var reader = connection.QueryMultiple(ss, new { SchemeNo = schemeId });
                        var res = reader.ReadFirstOrDefault<CommModels.StoredRechargeSchemeRequest>();
                        // When no header row exists, the method returns early with an empty
                        // request object and reads neither of the remaining result sets.
                        if (res == null)
                        {
                            return ShopCoreResponseFactory.Error(new CommModels.StoredRechargeSchemeRequest(), "方案不存在");
                        }

                        res.Details = reader.Read<CommModels.StoredRechargeSchemeDetailRequest>(true).ToList();
                        var coupons = reader.Read<CommModels.StoredRechargeSchemeCouponDetailResponse>(true).ToLookup(c => c.DetailId);

                        foreach (var t in res.Details)
                        {
                            if (coupons.Contains(t.Id))
                            {
                                // Coupons are attached to the tiers the same way as in
                                // QueryStoredRechargeSchemeDetails, but here they go into the
                                // request model's Coupons property.
                                t.Coupons = coupons[t.Id].ToList();
                            }
                        }

                        return ShopCoreResponseFactory.Success(res, "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(GetStoredRechargeScheme), "", ex);
                    return ShopCoreResponseFactory.Error<CommModels.StoredRechargeSchemeRequest>(ex.ToString());
                }
            });
        }

        /// <summary>
        /// Approves schemes when request.Enable is true and withdraws approval when it is false,
        /// acting only on keys that belong to the session's tenant.
        /// </summary>
        public Task<ShopCoreResponse> ApproveStoredRechargeScheme(BackEndSession session, CommModels.EnabledRequest request)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (DbConnection connection = DbUtil.CreateConnectionAndOpen())
                    {

                        // The columns are aliased Key and Value so that Dapper can build each
                        // KeyValuePair from SchemeNo and ApprovalFlag; keys of other tenants or
                        // unknown keys produce no row and drop out here.
                        string sql = "select SchemeNo as 'Key',ApprovalFlag as 'Value' from esc_stored_recharge_scheme where TenantId=@TenantId and SchemeNo in @Id";
                        var list = connection.Query<KeyValuePair<string, bool>>(sql, new { TenantId = session.ValidTenantKey, Id = request.Keys }).ToArray();

                        #region 审核
                        if (request.Enable)
                        {
                            // Only schemes that are not yet approved get updated; for example,
                            // with keys A (approved), B (not approved) and C (another tenant),
                            // only B is written. If none qualify, the call returns success without
                            // writing anything.
                            var ids = list.Where(t => !t.Value).Select(t => t.Key).ToList();
                            if (ids == null || ids.Count == 0)
                            {
                                return ShopCoreResponseFactory.Success();
                            }
                            string sql1 = "update esc_stored_recharge_scheme set ApprovalFlag=@ApprovalFlag,ApprovalId = @ApprovalId,ApprovalTime = getdate() where TenantId=@TenantId and SchemeNo in @Id";
                            // ApprovalFlag takes request.Enable, and the approver id and server
                            // time are stamped in both branches, so after a withdrawal they show
                            // who withdrew approval and when.
                            connection.Execute(sql1, new { TenantId = session.ValidTenantKey, ApprovalFlag = request.Enable, Id = ids, ApprovalId = session.Id });
                        }
                        #endregion

                        #region 反审核
                        else
                        {
                            // Withdrawal acts only on schemes that are currently approved.
                            var ids = list.Where(t => t.Value).Select(t => t.Key).ToList();

                            // The IF EXISTS form returns a single 1 or 0 instead of a full count,
                            // so the check stops at the first recharge record it finds.
                            string checcksql = "if exists (select 1 from esc_stored_recharge_scheme_record where SchemeNo in @Id) select 1 else select 0 ";
                            var checkCount = connection.QueryFirst<int>(checcksql, new { Id = ids });

                            if(checkCount > 0)
                            {
                                // One referenced scheme blocks the whole batch, and no scheme in
                                // the request is changed.
                                return ShopCoreResponseFactory.Error(new List<string>(), "反审核失败，方案已经有充值记录引用");
                            }

                            string sql1 = "update esc_stored_recharge_scheme set ApprovalFlag=@ApprovalFlag,ApprovalId = @ApprovalId,ApprovalTime = getdate() where TenantId=@TenantId and SchemeNo in @Id";
                            connection.Execute(sql1, new { TenantId = session.ValidTenantKey, ApprovalFlag = request.Enable, Id = ids, ApprovalId = session.Id });
                        }
                        #endregion
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(ApproveStoredRechargeScheme), "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }

        /// <summary>
        /// Looks up the bonus amount of a single recharge tier by its detail Id.
        /// </summary>
        public Task<ShopCoreResponse<decimal?>> GetStoredRechargeGiveAmount(string schemeDetId)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (DbConnection connection = DbUtil.CreateConnectionAndOpen())
                    {
                        string sql = "select GiveAmount from esc_stored_recharge_scheme_detail where Id=@schemeDetId";
                        var giveAmount = connection.QueryFirstOrDefault<decimal?>(sql, new { schemeDetId });
                        // QueryFirstOrDefault returns null both when no tier row exists and when
                        // GiveAmount is NULL, and both cases come back as the "scheme does not
                        // exist" error carrying 0.
                        if (giveAmount == null)
                        {
                            return ShopCoreResponseFactory.Error<decimal?>(new decimal?(0), "方案不存在");
                        }
                        return ShopCoreResponseFactory.Success<decimal?>(giveAmount, "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(GetStoredRechargeGiveAmount), "", ex);
                    return ShopCoreResponseFactory.Error<decimal?>(ex.ToString());
                }
            });
        }
        /// <summary>
        /// 禁用
        /// </summary>
        public Task<ShopCoreResponse> DisableStoredRechargeScheme(BackEndSession session, CommModels.KeysRequest request)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (DbConnection connection = DbUtil.CreateConnectionAndOpen())
                    {
                        // Sets StateFlag to 0 for the listed schemes of the session's tenant; keys
                        // that match nothing are skipped silently, and the call reports success
                        // whatever the affected row count is.
                        string sql = "update esc_stored_recharge_scheme set StateFlag=0,ModifierId = @ModifierId,ModifyTime = getdate() where TenantId=@TenantId and SchemeNo in @Id";
                        connection.Execute(sql, new { TenantId = session.ValidTenantKey, Id = request.Keys, ModifierId = session.Id });
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(DisableStoredRechargeScheme), "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }


        /// <summary>
        /// Returns one page of the session tenant's warehouses with the total count; unlike the
        /// scheme query, the tenant is taken from the session and not from the parameter object.
        /// </summary>
        public Task<ShopCorePageResponse<CommModels.WarehouseResponse>> QueryWarehousePage(BackEndSession session, WarehouseConditionParameter parameter)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (DbConnection connection = DbUtil.CreateConnectionAndOpen())
                    {
                        var p = new DynamicParameters();
                        p.Add("TenantId", session.ValidTenantKey);

                        StringBuilder sb = new StringBuilder();

                        if (!string.IsNullOrEmpty(parameter.WarehouseName))
                        {
                            sb.Append(" and WarehouseName like @WarehouseName");
                            p.Add("WarehouseName", $"%{parameter.WarehouseName}%");
                        }
                        if (!string.IsNullOrEmpty(parameter.ShopNo))
                        {
                            // ShopNo is an exact match, while WarehouseName is a partial match.
                            sb.Append(" and ShopNo = @ShopNo");
                            p.Add("ShopNo", parameter.ShopNo ?? "");
                        }
                        if (parameter.Enabled != null)
                        {
                            sb.Append(" and w.Enabled=@Enabled");
                            p.Add("Enabled", parameter.Enabled.Value);
                        }

                        var bp = sb.ToString();
                        // The count statement also aliases the table as w, so the shared w.Enabled
                        // filter resolves in both statements.
                        string countSql = @"select count(1) from esc_warehouse w where tenantId=@TenantId " + bp + ";";
                        string query = @"select * from (
		        select row_number() over(order by w.createtime) as rowno,w.*,ad.OperName as CreatorName,up.OperName as ModifierName from esc_warehouse w
				left join esc_sys_operator ad on w.CreatorId=ad.Id 
				left join esc_sys_operator up on w.ModifierId = up.Id where w.tenantId=@TenantId " + bp + ") as q where rowno between @rowstart and @rowrend;";
                        RowRange page = parameter.GetRowRange();
                        p.Add("rowstart", page.RowStart);
                        p.Add("rowrend", page.RowEnd);

                        var reader = connection.QueryMultiple(countSql + query, p);
                        int rows = reader.ReadFirst<int>();
                        // The page response is built with its constructor directly, while the
                        // error path below goes through ShopCoreResponseFactory.
                        return new ShopCorePageResponse<CommModels.WarehouseResponse>(reader.Read<CommModels.WarehouseResponse>(true), rows);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(QueryWarehousePage), "", ex);
                    return ShopCoreResponseFactory.PageError<CommModels.WarehouseResponse>(ex.Message);
                }
            });
        }
        public Task<ShopCoreResponse> AddWarehouse(Warehouse shop)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (DbConnection connection = DbUtil.CreateConnectionAndOpen())
                    {
                        // Warehouse numbers are checked across all tenants, but names are checked
                        // only within the tenant, so two tenants may share a name but never a
                        // number.
                        string checkSql = "select count(1) from esc_warehouse where WarehouseNo = @WarehouseNo";
                        int checkRes = connection.QueryFirst<int>(checkSql, new { WarehouseNo = shop.WarehouseNo });
                        if (checkRes > 0)
                        {
                            return ShopCoreResponseFactory.Error($"新增失败，仓库编号{shop.WarehouseNo}已存在");
                        }
                        string checkSql1 = "select count(1) from esc_warehouse where TenantId = @TenantId and WarehouseName = @WarehouseName";
                        int checkRes1 = connection.QueryFirst<int>(checkSql1, new { TenantId = shop.TenantId, WarehouseName = shop.WarehouseName });
                        if (checkRes1 > 0)
                        {
                            return ShopCoreResponseFactory.Error($"新增失败，仓库名称{shop.WarehouseName}已存在");
                        }


                        // Every value, including the creator, modifier and both timestamps, comes
                        // from the Warehouse object's properties, so the caller must fill them
                        // before this call.
                        string sql = @"insert into esc_warehouse(TenantId,ShopNo,WarehouseNo,WarehouseName,Province,City,District,Address,Coordinate,Enabled,CreatorId,CreateTime,ModifierId,ModifyTime) values(
                            @TenantId,@ShopNo,@WarehouseNo,@WarehouseName,@Province,@City,@District,@Address,@Coordinate,@Enabled,@CreatorId,@CreateTime,@ModifierId,@ModifyTime)";
                        connection.Execute(sql, shop);
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(AddWarehouse), "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }

        public Task<ShopCoreResponse> EditWarehouse(Warehouse warehouse)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (DbConnection connection = DbUtil.CreateConnectionAndOpen())
                    {
                        // The warehouse being edited is excluded from the duplicate check, so
                        // saving it again with its own unchanged name passes.
                        string checkSql = "select count(1) from esc_warehouse where TenantId = @TenantId and WarehouseName = @WarehouseName and WarehouseNo != @WarehouseNo";
                        int checkRes = connection.QueryFirst<int>(checkSql, new { TenantId = warehouse.TenantId, WarehouseName = warehouse.WarehouseName, WarehouseNo = warehouse.WarehouseNo });
                        if (checkRes > 0)
                        {
                            return ShopCoreResponseFactory.Error($"修改仓库：'{warehouse.WarehouseName}'失败，仓库名称已存在");
                        }
                        // The row is found by tenant and WarehouseNo, and neither can change here;
                        // ShopNo, CreatorId and CreateTime are also kept, so only the location
                        // fields, the name, Enabled and the modifier stamp can change.
                        string sql = @"update esc_warehouse set 
                             WarehouseName = @WarehouseName, Province = @Province, City = @City, District = @District, Address = @Address, Coordinate = @Coordinate, Enabled = @Enabled, ModifierId = @ModifierId, ModifyTime = @ModifyTime
                             where TenantId=@TenantId and WarehouseNo=@WarehouseNo";
                        connection.Execute(sql, warehouse);
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(EditWarehouse), "", ex);
                    return ShopCoreResponseFactory.Error(ex.ToString());
                }
            });
        }
    }
}
