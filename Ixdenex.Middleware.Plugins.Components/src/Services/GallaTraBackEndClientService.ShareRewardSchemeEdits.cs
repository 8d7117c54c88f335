/*
 * Checks a member card's mobile number and creates, updates and deletes share-reward schemes in
 * SQL tables through Dapper. Each public method runs its blocking database work inside
 * Task.Factory.StartNew and opens its own connection. It logs any exception and returns it as an
 * error response, so callers read failures from the response rather than from a faulted task. Add
 * and Update both write a scheme header row, detail rows with nested coupon rows, and item rows,
 * using the shared insert statements insertShareRewardSchemeDetailSql,
 * insertShareRewardSchemeCouponDetailSql and insertShareRewardSchemeItemSql. Delete and Update
 * first check the scheme's state, and only then change anything.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Ixdenex.Abstracts.Logging;
using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.Domain;
using Ixdenex.eShopCore.CommModels.Enums;
using Ixdenex.eShopCore.Components;

namespace Ixdenex.Middleware.Plugins.Components.Services
{
    public partial class GallaTraBackEndClientService : IEShopBackEndClientService
    {
        #region 其他业务
        /// <summary>
        /// 绑定新卡,检查会员是否有登记手机号
        /// </summary>
        public Task<ShopCoreResponse<string>> CheckVipMobile(BackEndSession session, string cardId)
        {
            // The query runs on a pool thread, and the try/catch inside the delegate means the
            // returned task completes with a response even when the database call throws.
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (DbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // The column aliases map card_id and mobile_no onto the VipCardId and
                        // MobileNo properties; QueryFirstOrDefault yields null when no row has
                        // this card id.
                        var info = conn.QueryFirstOrDefault<OfflineVipCardSimpleInfo>("select a.card_id as VipCardId,a.mobile_no as MobileNo from pos_vip_info a (nolock) where a.card_id =@card_id ", new { card_id = cardId });
                        if (info == null)
                        {
                            return ShopCoreResponseFactory.Error<string>("", $"会员卡号[{cardId}]不存在!");
                        }
                        // Only null or empty fails this check; a number made only of spaces still
                        // counts as registered.
                        if (string.IsNullOrEmpty(info.MobileNo))
                        {
                            return ShopCoreResponseFactory.Error<string>("", $"会员卡号[{cardId}]手机号为空，请先完善再来绑定!");
                        }
                        // MobileNo is known to be non-empty here, so the mobile number itself is
                        // the success payload.
                        return ShopCoreResponseFactory.Success(info.MobileNo ?? "", "操作成功");
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(CheckVipMobile), "", e);
                    // The error message carries the full exception text, including the stack
                    // trace, not just the message.
                    return ShopCoreResponseFactory.Error<string>("", e.ToString());
                }
            });
        }
        #endregion

        #region  分享奖励相关

        /// <summary>
        /// 增加分享奖励方案
        /// </summary>
        public Task<ShopCoreResponse> AddShareRewardScheme(ShareRewardSchemeRequest request)
        {
            return Task.Factory.StartNew(() =>
            {
                IDbTransaction tran = null;
                try
                {
                    // The start date is cut down to midnight by formatting only the date part and
                    // parsing it back; for example, 15:30 on a given day becomes 00:00 on that
                    // same day.
                    if (request.StartDate.HasValue)
                    {
                        request.StartDate = Convert.ToDateTime(request.StartDate.Value.ToString("yyyy-MM-dd"));
                    }

                    if (request.EndDate.HasValue)
                    {
                        // The end date is pushed to the last second of its day, so a whole end day
                        // is covered; for example, 08:00 becomes 23:59:59, with milliseconds
                        // dropped.
                        request.EndDate = Convert.ToDateTime(request.EndDate.Value.ToString("yyyy-MM-dd 23:59:59"));//设置结束时间为23:59:59
                    }

                    // Any Id the caller supplied is replaced with a fresh one. Every detail,
                    // coupon and item row below uses this value as its SchemeNo.
                    request.Id = GuidService.GetGuid32(false);
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // Every insert below runs in this transaction. If any Execute throws,
                        // control jumps to the catch block before Commit, so nothing is committed.
                        tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                        // The approval columns start as NULL, and both timestamps come from the
                        // database server's getdate(). Dapper fills each @name from the matching
                        // property of request.
                        var sqlSM = @"insert into esc_share_reward_scheme (Id, TenantId, SchemeName, SchemeType, ScenesType, VipTypeLimit, ShopLimit, PeriodType, PeriodWeek, PeriodMonth, StartDate, EndDate, StateType, GiveStoredFlag, GiveStoredMax, GiveIntegralFlag, GiveIntegralMax, GiveCouponFlag, GiveCouponMax, ApprovalId, ApprovalTime, CreatorId, CreateTime, ModifierId, ModifyTime,FactorType) 
                                    VALUES (@Id, @TenantId, @SchemeName, @SchemeType, @ScenesType, @VipTypeLimit, @ShopLimit, @PeriodType, @PeriodWeek, @PeriodMonth, @StartDate, @EndDate, @StateType, @GiveStoredFlag, @GiveStoredMax, @GiveIntegralFlag, @GiveIntegralMax, @GiveCouponFlag, @GiveCouponMax, NULL, NULL, @CreatorId, getdate(), @ModifierId, getdate(),@FactorType);";
                        conn.Execute(sqlSM, request, tran);

                        // Details are written in ascending RewardConstraint order. Details must
                        // not be null, or the foreach throws and the whole add is reported as an
                        // error.
                        foreach (var detail in request.Details.OrderBy(t => t.RewardConstraint))
                        {
                            // Each detail is linked to the new scheme and given its own Id first,
                            // so its coupons can refer to it through DetailId.
                            detail.SchemeNo = request.Id;
                            detail.Id = GuidService.GetGuid32(false);
                            detail.ModifyTime = DateTime.Now;
                            detail.ModifierId = request.ModifierId;
                            //插入明细
                            conn.Execute(insertShareRewardSchemeDetailSql, detail, tran);
                            // A detail with a null or empty coupon list is stored without coupon
                            // rows.
                            if (detail.Coupons != null && detail.Coupons.Count > 0)
                            {
                                foreach (var couponDetail in detail.Coupons)
                                {
                                    couponDetail.SchemeNo = request.Id;
                                    couponDetail.DetailId = detail.Id;
                                    couponDetail.Id = GuidService.GetGuid32(false);
                                    // Each coupon row copies RewardDirection from its parent
                                    // detail, whatever the caller sent for the coupon.
                                    couponDetail.RewardDirection = detail.RewardDirection;
                                    couponDetail.ModifyTime = DateTime.Now;
                                    conn.Execute(insertShareRewardSchemeCouponDetailSql, couponDetail, tran);
                                }
                            }
                        }

                        // Items are stored only when the factor type is OrderNum; for any other
                        // factor type, request.Items is not read at all.
                        if (request.FactorType == ShareFactorType.OrderNum)
                        {
                            foreach (var item in request.Items)
                            {
                                item.SchemeNo = request.Id;
                                item.TenantId = request.TenantId;
                                item.Id = GuidService.GetGuid32(false);
                                item.ModifyTime = DateTime.Now;
                                item.ModifierId = request.ModifierId;

                                //插入明细
                                conn.Execute(insertShareRewardSchemeItemSql, item, tran);
                            }
                        }


                        // Commit happens only after the header, all details, all coupons and all
                        // items have been inserted.
                        tran.Commit();
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(AddShareRewardScheme), "", e);
                    // Every failure, whether validation or SQL, comes back through this one
                    // generic error response.
                    return ShopCoreResponseFactory.Error(e.ToString());
                }
            });
        }

        /// <summary>
        /// 修改分享奖励方案
        /// </summary>
        public Task<ShopCoreResponse> UpdateShareRewardScheme(ShareRewardSchemeRequest request)
        {
            return Task.Factory.StartNew(() =>
            {
                //处理日期
                if (request.StartDate.HasValue)
                {
                    // The dates are normalized the same way as in AddShareRewardScheme: the start
                    // goes to midnight and the end to 23:59:59.
                    request.StartDate = Convert.ToDateTime(request.StartDate.Value.ToString("yyyy-MM-dd"));
                }
                if (request.EndDate.HasValue)
                {
                    request.EndDate = Convert.ToDateTime(request.EndDate.Value.ToString("yyyy-MM-dd 23:59:59"));//设置结束时间为23:59:59
                }
                IDbTransaction tran = null;
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // The state read and all the writes share one ReadUncommitted transaction.
                        tran = conn.BeginTransaction(IsolationLevel.ReadUncommitted);

                        //先检查状态是否为待审核
                        StateType? state = conn.Query<StateType?>("select StateType from esc_share_reward_scheme where TenantId=@TenantId and Id = @Id", new { request.TenantId, request.Id }, tran).FirstOrDefault();
                        if (state == null)
                        {
                            return ShopCoreResponseFactory.Error("获取分享奖励方案状态失败!");
                        }
                        // Only schemes in the Normal state can be edited; returning here before
                        // Commit leaves no changes written.
                        if (state != StateType.Normal)
                        {
                            return ShopCoreResponseFactory.Error("已审核或已停用的分享奖励方案不允许修改!");
                        }

                        // CreatorId, CreateTime and the approval columns are left untouched;
                        // StateType is taken from the request.
                        var sqlUpdateSM = @"update esc_share_reward_scheme set SchemeName = @SchemeName, SchemeType = @SchemeType, ScenesType = @ScenesType, VipTypeLimit = @VipTypeLimit,ShopLimit = @ShopLimit, PeriodType = @PeriodType, PeriodWeek = @PeriodWeek, PeriodMonth = @PeriodMonth, StartDate = @StartDate, EndDate = @EndDate
                           , StateType = @StateType, GiveStoredFlag = @GiveStoredFlag, GiveStoredMax = @GiveStoredMax, GiveIntegralFlag = @GiveIntegralFlag
                           , GiveIntegralMax = @GiveIntegralMax, GiveCouponFlag = @GiveCouponFlag, GiveCouponMax = @GiveCouponMax, ModifierId = @ModifierId, ModifyTime = getdate(),FactorType=@FactorType where TenantId = @TenantId and Id = @Id";
                        conn.Execute(sqlUpdateSM, request, tran);

                        foreach (var detail in request.Details)
                        {
                            // An empty detail Id marks a new row to insert. Otherwise the existing
                            // row is updated by Id and SchemeNo, so an Id that belongs to a
                            // different scheme matches no row and nothing is changed.
                            if (string.IsNullOrEmpty(detail.Id))
                            {
                                detail.SchemeNo = request.Id;
                                detail.Id = GuidService.GetGuid32(false);
                                detail.ModifyTime = DateTime.Now;
                                detail.ModifierId = request.ModifierId;
                                //插入明细
                                conn.Execute(insertShareRewardSchemeDetailSql, detail, tran);
                            }
                            else
                            {
                                //更新明细
                                detail.SchemeNo = request.Id;
                                // The detail update rewrites the reward fields and stamps
                                // ModifyTime from the database clock.
                                var sqlUpdateDetail = @"update esc_share_reward_scheme_detail set RewardDirection = @RewardDirection,RewardConstraint=@rewardConstraint, GiveStoredAmount = @GiveStoredAmount, GiveIntegral = @GiveIntegral, ModifierId = @ModifierId, ModifyTime = getdate() where Id = @Id and SchemeNo = @SchemeNo ";
                                conn.Execute(sqlUpdateDetail, detail, tran);
                            }
 
                            // Coupons go through the same test: an empty Id means insert, anything
                            // else means update.
                            if (detail.Coupons != null && detail.Coupons.Count > 0)
                            {
                                foreach (var couponDetail in detail.Coupons)
                                {
                                    couponDetail.RewardDirection = detail.RewardDirection;
                                    if (string.IsNullOrEmpty(couponDetail.Id))
                                    {
                                        couponDetail.SchemeNo = request.Id;
                                        // For a detail inserted just above, detail.Id already
                                        // holds its new value, so the new coupon links to the
                                        // right parent.
                                        couponDetail.DetailId = detail.Id;
                                        couponDetail.Id = GuidService.GetGuid32(false);
                                        couponDetail.ModifyTime = DateTime.Now;
                                        conn.Execute(insertShareRewardSchemeCouponDetailSql, couponDetail, tran);
                                    }
                                    else
                                    {
                                        couponDetail.SchemeNo = request.Id;
                                        var sqlUpdateCouponDetail = @"update esc_share_reward_scheme_coupon_detail set RewardDirection = @RewardDirection, CouponId = @CouponId, Quantity = @Quantity, ModifyTime = getdate() where Id = @Id and SchemeNo = @SchemeNo";
                                        conn.Execute(sqlUpdateCouponDetail, couponDetail, tran);
                                    }
                                }
                            }
                            else
                            {
                                // A detail sent with no coupons loses all of its stored coupon
                                // rows. New details already have an Id at this point, so the
                                // delete also runs for them and simply removes nothing.
                                if (!string.IsNullOrEmpty(detail.Id))
                                {
                                    conn.Execute("delete esc_share_reward_scheme_coupon_detail where SchemeNo = @SchemeNo and DetailId = @DetailId", new { SchemeNo = request.Id, DetailId = detail.Id }, tran);
                                }
                            }

                        }

                        // Items are kept in sync only for the OrderNum factor type. For any other
                        // type, every item row of the scheme is deleted below.
                        if (request.FactorType == ShareFactorType.OrderNum)
                        {
                            if (request.Items.Count > 0)
                            {
                                foreach (var item in request.Items)
                                {

                                    // An empty item Id means insert; otherwise the existing row is
                                    // updated by Id, tenant and scheme.
                                    if (string.IsNullOrEmpty(item.Id))
                                    {
                                        item.SchemeNo = request.Id;
                                        item.TenantId = request.TenantId;
                                        item.Id = GuidService.GetGuid32(false);
                                        item.ModifyTime = DateTime.Now;
                                        item.ModifierId = request.ModifierId;
                                        //插入明细
                                        conn.Execute(insertShareRewardSchemeItemSql, item, tran);
                                    }
                                    else
                                    {
                                        //更新明细
                                        item.SchemeNo = request.Id;
                                        item.TenantId = request.TenantId;
                                        var sqlUpdateDetail = @"update esc_share_reward_scheme_item set ItemNo = @ItemNo,SubItemNo=@SubItemNo, GiveStoredAmount = @GiveStoredAmount, GiveIntegral = @GiveIntegral, ModifierId = @ModifierId, ModifyTime = getdate() where Id = @Id and TenantId = @TenantId and SchemeNo = @SchemeNo ";
                                        conn.Execute(sqlUpdateDetail, item, tran);
                                    }
                                }
                                // The Ids are collected after the loop, so items inserted just now
                                // already have their new Ids and survive. Only stored items that
                                // were left out of the request are removed.
                                conn.Execute("delete from esc_share_reward_scheme_item where TenantId=@TenantId and SchemeNo=@SchemeNo and Id not in @Id", new { TenantId = request.TenantId, SchemeNo = request.Id, Id = request.Items.Select(a => a.Id).ToArray() }, tran);
                            }
                            else
                            {
                                // An empty Items list under OrderNum clears every item of the
                                // scheme.
                                conn.Execute("delete from esc_share_reward_scheme_item where TenantId=@TenantId and SchemeNo=@SchemeNo ", new { TenantId = request.TenantId, SchemeNo = request.Id }, tran);
                            }
                        }
                        else
                        {
                            conn.Execute("delete from esc_share_reward_scheme_item where TenantId=@TenantId and SchemeNo=@SchemeNo ", new { TenantId = request.TenantId, SchemeNo = request.Id }, tran);
                        }

                        //处理删除行明细问题
                        List<string> idsDet = request.Details.Where(t => !string.IsNullOrEmpty(t.Id)).Select(a => a.Id).ToList();
                        if (idsDet.Count > 0)
                        {
                            conn.Execute(@"delete esc_share_reward_scheme_coupon_detail where SchemeNo = @SchemeNo and DetailId not in @idsDet;delete esc_share_reward_scheme_detail where SchemeNo = @SchemeNo and Id not in @idsDet", new { SchemeNo = request.Id, idsDet }, tran);
                        }

                        //处理删除行明细问题
                        List<string> idsCouponDet = request.Details.Where(t => !string.IsNullOrEmpty(t.Id) && t.Coupons != null && t.Coupons.Count > 0).SelectMany(t => t.Coupons).Select(a => a.Id).ToList();
                        if (idsCouponDet.Count > 0)
                        {
                            conn.Execute(@"delete esc_share_reward_scheme_coupon_detail where SchemeNo = @SchemeNo and Id not in @idsCouponDet", new { SchemeNo = request.Id, idsCouponDet }, tran);
                        }

                        // Commit follows all upserts and deletes, so the header, details, coupons
                        // and items change together.
                        tran.Commit();
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(UpdateShareRewardScheme), "", e);
                    return ShopCoreResponseFactory.Error(e.ToString());
                }
            });
        }

        /// <summary>
        /// 删除分享奖励方案
        /// </summary>
        public Task<ShopCoreResponse> DeleteShareRewardScheme(string tenantId, params string[] ids)
        {
            return Task.Factory.StartNew(() =>
            {
                IDbTransaction tran = null;
                try
                {
                    using (var conn = DbUtil.CreateConnectionAndOpen())
                    {
                        tran = conn.BeginTransaction(IsolationLevel.ReadUncommitted);
                        // The requested ids are narrowed to those belonging to the tenant. Ids
                        // that are unknown or belong to another tenant are dropped without error,
                        // and later steps use only schemeIds.
                        var schemeIds = conn.Query<string>("select Id from esc_share_reward_scheme where TenantId = @TenantId and Id in @Id", new { TenantId = tenantId, Id = ids }, tran).ToArray();
                        //先检查状态是否为待审核
                        if (conn.QueryFirstOrDefault<int>("if exists (select 1 from esc_share_reward_scheme where StateType=1 and Id in @Id) select 1 else select 0 ", new { Id = schemeIds }, tran) > 0)
                        {
                            return ShopCoreResponseFactory.Error("删除失败，已审核的方案不允许删除");
                        }

                        //数据是否有引用情况避免异常发生
                        if (conn.QueryFirstOrDefault<int>("if exists (select 1 from esc_share_reward_scheme_record where SchemeNo in @Id) select 1 else select 0 ", new { Id = schemeIds }, tran) > 0)
                        {
                            return ShopCoreResponseFactory.Error("删除失败，方案已经有奖励记录引用");
                        }


                        // The header, detail, coupon and item rows are removed in one batch inside
                        // the transaction, so a scheme is never left half-deleted by a failed
                        // statement.
                        conn.Execute("delete from esc_share_reward_scheme where Id in @SchemeNo;" +
                                                    "delete from esc_share_reward_scheme_detail where SchemeNo in @SchemeNo;" +
                                                    "delete from esc_share_reward_scheme_coupon_detail where SchemeNo in @SchemeNo;" +
                                                    "delete from esc_share_reward_scheme_item where SchemeNo in @SchemeNo;", new
                                                    {
                                                        SchemeNo = schemeIds
                                                    }, tran);
                        // The commit is reached only after both checks have passed and the delete
                        // batch has run.
                        tran.Commit();
                        return ShopCoreResponseFactory.Success();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(nameof(GallaTraBackEndClientService), nameof(DeleteShareRewardScheme), "", e);
                    return ShopCoreResponseFactory.Error(e.ToString());
                }
            });
        }

        #endregion

    }
}
