/*
 * Reads a tenant's shops as lists and dropdown options, and creates, updates and deletes
 * stored-value recharge schemes together with their tier detail rows and per-tier coupon rows,
 * using Dapper against SQL Server tables. Each public method runs its work in a
 * Task.Factory.StartNew task, opens its own connection through DbUtil and returns a
 * ShopCoreResponse. Exceptions raised inside the try blocks are logged under the method's name and
 * returned as an error response carrying the exception text, so the task itself does not fault.
 * Each scheme write runs in one ReadCommitted transaction, and the add and update paths share the
 * two insert statements held in static fields. New keys are written back into the request objects,
 * so after the task completes the caller can read the generated SchemeNo and Ids from the request.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Dapper;
using Ixdenex.Abstracts;
using Ixdenex.Abstracts.Logging;
using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.Domain;
using Ixdenex.eShopCore.Components;
using System.Linq;

namespace Ixdenex.Middleware.Plugins.Components.Services
{
    public partial class GallaTraBackEndClientService : IEShopBackEndClientService
    {


        #region 门店
        /// <summary>
        /// Returns only the enabled shops of the session's tenant whose ShopNo is in shopNos,
        /// ordered by ShopNo.
        /// </summary>
        public Task<ShopCoreResponse<List<Shop>>> GetUserShopList(BackEndSession session, string[] shopNos)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (IDbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // Dapper expands the array after "in" into one parameter per element, and
                        // an empty array matches no rows, so it returns an empty successful list.
                        IEnumerable<Shop> sts = conn.Query<Shop>("select * from esc_shop a where a.TenantId=@TenantId and Enabled=1 and ShopNo in @shopNos order by ShopNo",
                            new { TenantId = session.ValidTenantKey, shopNos = shopNos });

                        return ShopCoreResponseFactory.Success(sts.AsList(), "操作成功");
                    }
                }
                catch (Exception e)
                {
                    // The exception is logged here, and its full text is also placed in the error
                    // response, so callers receive the stack trace as the message.
                    Logger.Error(typeof(GallaTraBackEndClientService).Name, "GetUserShopList", "", e);
                    return ShopCoreResponseFactory.Error<List<Shop>>(e.ToString());
                }
            });
        }

        /// <summary>
        /// Unlike GetUserShopList, this applies no Enabled or ShopNo filter, so disabled shops are
        /// included.
        /// </summary>
        public Task<ShopCoreResponse<List<Shop>>> GetShopList(BackEndSession session)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (IDbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        IEnumerable<Shop> sts = conn.Query<Shop>("select * from esc_shop a where a.TenantId=@TenantId order by ShopNo",
                            new { TenantId = session.ValidTenantKey });

                        return ShopCoreResponseFactory.Success(sts.AsList(), "操作成功");
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(typeof(GallaTraBackEndClientService).Name, "GetShopList", "", e);
                    return ShopCoreResponseFactory.Error<List<Shop>>(e.ToString());
                }
            });
        }

        public Task<ShopCoreResponse<List<SelectOptionItem>>> GetShopSelectOptionItems(BackEndSession session)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (IDbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // The column aliases map onto SelectOptionItem properties by name. Every
                        // row gets Sort 1, and there is no Enabled filter and no ORDER BY, so the
                        // row order is whatever the database returns.
                        string sql = @"select ShopName as Label,ShopNo as Value,1 as Sort from esc_shop where TenantId=@tenantId";

                        List<SelectOptionItem> sqls = conn.Query<SelectOptionItem>(sql, new { tenantId = session.ValidTenantKey }).ToList();

                        return ShopCoreResponseFactory.Success<List<SelectOptionItem>>(sqls, "操作成功");
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(typeof(GallaTraBackEndClientService).Name, "GetShopSelectOptionItems", "", e);
                    return ShopCoreResponseFactory.Error<List<SelectOptionItem>>(e.ToString());
                }
            });
        }

        /// <summary>
        /// Builds a one-level option tree from the user's enabled shops. When extend is true, an
        /// "all shops" root comes first.
        /// </summary>
        public Task<ShopCoreResponse<List<SelectOptionItemExt>>> GetUserShopSelectOptionItems(BackEndSession session, string[] shopNos, bool? extend = false)
        {
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (IDbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // A null extend is treated the same as false.
                        bool ext = extend.HasValue && extend.Value;

                        // Every shop row gets ParentId '**', which matches the Value of the
                        // optional root entry inserted below, so a tree built from the list hangs
                        // every shop under that root.
                        string sql = @"select b.ShopName as Label,b.ShopNo as Value,'**' as ParentId,1 as Sort 
                                    from esc_shop b 
                                    where b.TenantId=@tenantId and b.Enabled=1 and b.ShopNo in @shopNos";

                        var data = conn.Query<SelectOptionItemExt>(sql, new { tenantId = session.ValidTenantKey, shopNos = shopNos }).ToList();

                        if (ext)
                        {
                            // The root goes in at index 0 with an empty ParentId, so it is the
                            // only top-level item. For example, with two shops and extend true,
                            // the list holds three entries, and the two shops point at "**".
                            data.Insert(0, new SelectOptionItemExt() { Label = "全部门店", ParentId = "", Sort = 1, Value = "**" });
                        }

                        return ShopCoreResponseFactory.Success<List<SelectOptionItemExt>>(data, "操作成功");
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(typeof(GallaTraBackEndClientService).Name, "GetUserShopSelectOptionItems", "", e);
                    return ShopCoreResponseFactory.Error<List<SelectOptionItemExt>>(e.ToString());
                }
            });
        }
        #endregion

        #region 储值方案
        /// <summary>
        /// Inserts a new scheme header, then each tier detail, then each tier's coupons in one
        /// transaction. The insert fixes StateFlag to 1 and sets CreateTime and ModifyTime from the
        /// database clock.
        /// </summary>
        public Task<ShopCoreResponse> AddStoredRechargeScheme(StoredRechargeSchemeRequest request)
        {
            return Task.Factory.StartNew(() =>
            {
                IDbTransaction trans = null;
                try
                {
                    //时间格式处理
                    if (request.StartDate.HasValue)
                    {
                        // The format round-trip drops the time of day, so a start of 14:20 on some
                        // day becomes 00:00:00 on that day.
                        request.StartDate = Convert.ToDateTime(request.StartDate.Value.ToString("yyyy-MM-dd"));
                    }
                    if (request.EndDate.HasValue)
                    {
                        // The end is pushed to the last second of its day, so a scheme ending on a
                        // given day still covers purchases up to 23:59:59 on that day.
                        request.EndDate = Convert.ToDateTime(request.EndDate.Value.ToString("yyyy-MM-dd 23:59:59"));
                    }

                    // Any SchemeNo sent by the caller is overwritten, and the new value is written
                    // back into the request.
                    request.SchemeNo = GuidService.GetGuid32(false);

                    using (IDbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        trans = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                        string strSql = @"INSERT INTO esc_stored_recharge_scheme(SchemeNo, TenantId, SchemeName, SchemeType, VipTypeLimit, VipTypeNotLimit, ShopLimit, ShopNotLimit, PeriodFlag, StartDate, EndDate, GiveStoredFlag, 
                                        GiveStoredAgainFlag, GiveStoredTimes, GiveIntegralFlag, GiveIntegralWeek, GiveIntegralManyFlag, GiveIntegralManyfactor, GiveIntegralManyWeek, GiveCouponAgainFlag, 
                                        GiveCouponTimes, ApprovalFlag, ApprovalId, ApprovalTime,StateFlag, CreatorId, CreateTime, ModifierId, ModifyTime,GiveCouponFlag,PeriodType,PeriodWeek,PeriodMonth)
                                    values(@SchemeNo, @TenantId, @SchemeName, @SchemeType, @VipTypeLimit, @VipTypeNotLimit, @ShopLimit, @ShopNotLimit, @PeriodFlag, @StartDate, @EndDate, @GiveStoredFlag,
                                        @GiveStoredAgainFlag, @GiveStoredTimes, @GiveIntegralFlag, @GiveIntegralWeek, @GiveIntegralManyFlag, @GiveIntegralManyfactor, @GiveIntegralManyWeek, @GiveCouponAgainFlag,
                                        @GiveCouponTimes, @ApprovalFlag, @ApprovalId, @ApprovalTime,1, @CreatorId, getdate(), @ModifierId, getdate(),@GiveCouponFlag,@PeriodType,@PeriodWeek,@PeriodMonth)";
                        // Dapper binds each @name to the request property of the same name. The
                        // header must be inserted first, because the detail and coupon rows carry
                        // its SchemeNo.
                        conn.Execute(strSql, request, transaction: trans);

                        // A null Details collection throws here, and the catch returns it as an
                        // error response. An empty collection saves a scheme with no tiers.
                        foreach (StoredRechargeSchemeDetailRequest det in request.Details)
                        {
                            det.SchemeNo = request.SchemeNo;
                            det.Id = GuidService.GetGuid32(false);
                            det.ModifierId = request.CreatorId;
                            det.ModifyTime = DateTime.Now;

                            // Each detail receives its new Id before it is inserted, so its
                            // coupons can reference it through DetailId.
                            conn.Execute(insertStoredRechargeSchemeDetailSql, det, transaction: trans);

                            // Coupons may be null, and such tiers simply get no coupon rows.
                            if (det.Coupons != null)
                            {
                                foreach (StoredRechargeSchemeCouponDetail cpdet in det.Coupons)
                                {
                                    cpdet.SchemeNo = request.SchemeNo;
                                    cpdet.DetailId = det.Id;
                                    cpdet.Id = GuidService.GetGuid32(false);
                                    cpdet.ModifyTime = DateTime.Now;

                                    conn.Execute(insertStoredRechargeSchemeCouponDetailSql, cpdet, transaction: trans);
                                }
                            }
                        }

                        // Success is only returned after the commit. Any exception before this
                        // point goes to the catch without committing.
                        trans.Commit();

                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(typeof(GallaTraBackEndClientService).Name, "AddStoredRechargeScheme", "", e);
                    return ShopCoreResponseFactory.Error(e.ToString());
                }
            });
        }

        /// <summary>
        /// Shared by AddStoredRechargeScheme and the new-detail branch of
        /// UpdateStoredRechargeScheme, with parameters bound from the properties of the detail
        /// object.
        /// </summary>
        private static readonly string insertStoredRechargeSchemeDetailSql = @"insert into esc_stored_recharge_scheme_detail(SchemeNo,Id,RechargeAmount,RecordedAmount,GiveAmount,GiveIntegral,ModifierId,ModifyTime) 
                  VALUES (@SchemeNo, @Id, @RechargeAmount, @RecordedAmount, @GiveAmount, @GiveIntegral,@ModifierId,@ModifyTime)";

        /// <summary>
        /// Shared by both scheme writers for new coupon rows. DetailId links each row to its tier
        /// detail, and SchemeNo links it to the scheme.
        /// </summary>
        private static readonly string insertStoredRechargeSchemeCouponDetailSql = @"insert into esc_stored_recharge_scheme_coupon_detail(SchemeNo,DetailId,Id,CouponId,Quantity,ModifyTime)
                values (@SchemeNo, @DetailId, @Id, @CouponId, @Quantity,@ModifyTime)";

        /// <summary>
        /// Updates the scheme header and reconciles its details and coupons against the request.
        /// Rows with an Id are updated, rows without one are inserted, and stored rows missing from
        /// the request are deleted.
        /// </summary>
        public Task<ShopCoreResponse> UpdateStoredRechargeScheme(StoredRechargeSchemeRequest request)
        {
            return Task.Factory.StartNew(() =>
            {
                //时间格式处理
                if (request.StartDate.HasValue)
                {
                    // Uses the same day normalisation as the add path. It runs outside the try, so
                    // an exception here faults the task instead of producing an error response.
                    request.StartDate = Convert.ToDateTime(request.StartDate.Value.ToString("yyyy-MM-dd"));
                }
                if (request.EndDate.HasValue)
                {
                    request.EndDate = Convert.ToDateTime(request.EndDate.Value.ToString("yyyy-MM-dd 23:59:59"));
                }

                IDbTransaction trans = null;
                try
                {
                    using (IDbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        trans = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                        //使用中的审核的方案修改失败
                        StoredRechargeSchemeStatus ss = conn.Query<StoredRechargeSchemeStatus>("select ApprovalFlag,StateFlag from esc_stored_recharge_scheme where TenantId=@TenantId and SchemeNo = @Id", new { TenantId = request.TenantId, Id = request.SchemeNo }, transaction: trans).FirstOrDefault();
                        // The status lookup is filtered by both tenant and SchemeNo, so a scheme
                        // from another tenant is reported as not found. Schemes that are approved
                        // (ApprovalFlag) or disabled (StateFlag false) are rejected before
                        // anything is written.
                        if (ss == null)
                        {
                            return ShopCoreResponseFactory.Error("验证方案异常");
                        }
                        if (ss.ApprovalFlag)
                        {
                            return ShopCoreResponseFactory.Error("已审核的方案不允许修改");
                        }
                        if (!ss.StateFlag)
                        {
                            return ShopCoreResponseFactory.Error("已禁用的方案不允许修改");
                        }

                        // This statement also writes ApprovalFlag, ApprovalId and ApprovalTime
                        // from the request, so those values come from the caller rather than being
                        // left unchanged.
                        string strSql = @"update esc_stored_recharge_scheme SET SchemeName = @SchemeName, SchemeType =@SchemeType, VipTypeLimit =@VipTypeLimit, VipTypeNotLimit =@VipTypeNotLimit, ShopLimit =@ShopLimit, ShopNotLimit =@ShopNotLimit, PeriodFlag =@PeriodFlag, StartDate =@StartDate, EndDate =@EndDate, GiveStoredFlag =@GiveStoredFlag, 
                      GiveStoredAgainFlag =@GiveStoredAgainFlag, GiveStoredTimes =@GiveStoredTimes, GiveIntegralFlag =@GiveIntegralFlag, GiveIntegralWeek =@GiveIntegralWeek, GiveIntegralManyFlag =@GiveIntegralManyFlag, GiveIntegralManyfactor =@GiveIntegralManyfactor, GiveIntegralManyWeek =@GiveIntegralManyWeek, GiveCouponFlag =@GiveCouponFlag,
                      PeriodType =@PeriodType, PeriodWeek =@PeriodWeek, PeriodMonth =@PeriodMonth,
                      GiveCouponAgainFlag =@GiveCouponAgainFlag, GiveCouponTimes =@GiveCouponTimes,ApprovalFlag=@ApprovalFlag,ApprovalId=@ApprovalId,ApprovalTime=@ApprovalTime, ModifierId = @ModifierId, ModifyTime = getdate() where TenantId=@TenantId and SchemeNo=@SchemeNo ";
                        conn.Execute(strSql, request, transaction: trans);

                        foreach (StoredRechargeSchemeDetailRequest det in request.Details)
                        {
                            // An empty Id marks a new tier. It gets a fresh Id here, and that Id
                            // is later part of detIDs, so the cleanup below keeps it.
                            if (string.IsNullOrEmpty(det.Id))
                            {
                                //addnew
                                det.SchemeNo = request.SchemeNo;
                                det.Id = GuidService.GetGuid32(false);
                                det.ModifierId = request.CreatorId;
                                det.ModifyTime = DateTime.Now;
                                conn.Execute(insertStoredRechargeSchemeDetailSql, det, transaction: trans);
                            }
                            else
                            {
                                // Existing tiers are matched on both Id and SchemeNo, so an Id
                                // belonging to another scheme updates nothing.
                                det.SchemeNo = request.SchemeNo;
                                conn.Execute("update esc_stored_recharge_scheme_detail set RechargeAmount =@RechargeAmount, RecordedAmount =@RecordedAmount, GiveAmount =@GiveAmount, GiveIntegral =@GiveIntegral, ModifierId =@ModifierId, ModifyTime =getdate() WHERE Id=@Id and SchemeNo=@SchemeNo ", det, transaction: trans);
                            }

                            // A tier that comes with coupons has them inserted or updated one by
                            // one. A tier without coupons has all its stored coupon rows removed
                            // in the else branch.
                            if (det.Coupons != null && det.Coupons.Count > 0)
                            {
                                foreach (StoredRechargeSchemeCouponDetail cpdet in det.Coupons)
                                {
                                    if (string.IsNullOrEmpty(cpdet.Id))
                                    {
                                        //addnew
                                        cpdet.SchemeNo = request.SchemeNo;
                                        cpdet.DetailId = det.Id;
                                        cpdet.Id = GuidService.GetGuid32(false);
                                        cpdet.ModifyTime = DateTime.Now;
                                        conn.Execute(insertStoredRechargeSchemeCouponDetailSql, cpdet, transaction: trans);
                                    }
                                    else
                                    {
                                        cpdet.SchemeNo = request.SchemeNo;
                                        conn.Execute("update esc_stored_recharge_scheme_coupon_detail SET CouponId =@CouponId, Quantity =@Quantity,ModifyTime =getdate() where Id=@Id and SchemeNo=@SchemeNo", cpdet, transaction: trans);
                                    }
                                }
                            }
                            else
                            {
                                //删除现有储值方案赠券记录
                                if (!string.IsNullOrEmpty(det.Id))
                                {
                                    // Only existing tiers need this step. New tiers have no stored
                                    // coupons, and their Id was already filled in above, so this
                                    // check tells the two cases apart only through the Id.
                                    conn.Execute("delete esc_stored_recharge_scheme_coupon_detail where DetailId = @DetailId and SchemeNo = @SchemeNo", new { DetailId = det.Id, SchemeNo = request.SchemeNo }, transaction: trans);
                                }
                            }
                        }

                        // This is computed after the loop, so newly generated Ids are included and
                        // the rows just inserted survive the deletes below. For example, if stored
                        // tiers A and B exist and the request sends A plus one new tier, B and its
                        // coupons are removed.
                        List<string> detIDs = request.Details.Where(t => !string.IsNullOrEmpty(t.Id)).Select(a => a.Id).ToList();
                        if (detIDs.Count > 0)
                        {
                            // Coupon rows of removed tiers are deleted before the tiers
                            // themselves. When Details is empty, detIDs is empty, this block is
                            // skipped, and the stored tiers stay as they are.
                            conn.Execute("delete esc_stored_recharge_scheme_coupon_detail where SchemeNo = @SchemeNo and DetailId not in @idsDet;" +
                                "delete esc_stored_recharge_scheme_detail where SchemeNo = @SchemeNo and Id not in @idsDet",
                                 new { SchemeNo = request.SchemeNo, idsDet = detIDs }, transaction: trans);
                        }

                        // This collects every coupon Id under tiers that have coupons, including
                        // Ids generated in the loop, and stored coupons not in the list are then
                        // deleted scheme-wide. If no tier has coupons, the list is empty, and only
                        // the per-tier deletes inside the loop apply.
                        List<string> cpDetIDs = request.Details.Where(t => !string.IsNullOrEmpty(t.Id) && t.Coupons != null && t.Coupons.Count > 0).SelectMany(a => a.Coupons).Select(a => a.Id).ToList();
                        if (cpDetIDs.Count > 0)
                        {
                            conn.Execute("delete esc_stored_recharge_scheme_coupon_detail where SchemeNo = @SchemeNo and Id not in @idsCouponDet", new { SchemeNo = request.SchemeNo, idsCouponDet = cpDetIDs }, transaction: trans);
                        }

                        trans.Commit();
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(typeof(GallaTraBackEndClientService).Name, "UpdateStoredRechargeScheme", "", e);
                    return ShopCoreResponseFactory.Error(e.ToString());
                }
            });
        }

        /// <summary>
        /// Deletes several schemes of one tenant in a single transaction, but refuses the whole
        /// batch if any of them is referenced by a recharge record.
        /// </summary>
        public Task<ShopCoreResponse> DeleteStoredRechargeScheme(string tenantId, params string[] ids)
        {
            return Task.Factory.StartNew(() =>
            {
                IDbTransaction trans = null;
                try
                {
                    using (IDbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        trans = conn.BeginTransaction(IsolationLevel.ReadCommitted);


                        // The usage check matches esc_stored_recharge_scheme_record on SchemeNo
                        // only. One referenced SchemeNo makes the method return an error and
                        // delete nothing.
                        int intRechDel = conn.QueryFirst<int>("if exists (select 1 from esc_stored_recharge_scheme_record where SchemeNo in @Id) select 1 else select 0 ",
                            new { Id = ids }, transaction: trans);
                        if (intRechDel > 0)
                        {
                            return ShopCoreResponseFactory.Error<List<string>>(new List<string>(), "删除失败，方案已经有充值记录引用");
                        }

                        // Child rows go first, because their subqueries resolve SchemeNo through
                        // the parent table filtered by TenantId. Deleting the parent first would
                        // leave the subqueries matching nothing. The subqueries also keep another
                        // tenant's rows with the same SchemeNo untouched.
                        conn.Execute(@"delete esc_stored_recharge_scheme_coupon_detail where SchemeNo in (select SchemeNo from esc_stored_recharge_scheme where TenantId=@TenantId and SchemeNo in @SchemeNo);
                                        delete esc_stored_recharge_scheme_detail where SchemeNo in (select SchemeNo from esc_stored_recharge_scheme where TenantId=@TenantId and SchemeNo in @SchemeNo);
                                        delete esc_stored_recharge_scheme where TenantId=@TenantId and SchemeNo in @SchemeNo;", new { TenantId = tenantId, SchemeNo = ids }, transaction: trans);

                        trans.Commit();
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(typeof(GallaTraBackEndClientService).Name, "DeleteStoredRechargeScheme", "", e);
                    return ShopCoreResponseFactory.Error(e.ToString());
                }
            });
        }
        #endregion
    }
}
