/*
 * Records and settles share rewards between two members, A and B. CreateShareRewardRelevanceRecord
 * inserts a pending relevance row (StateFlag false, OrderAmount 0) tagged with tenant, scene type
 * and order number. GiveOrderShareReward later finds that pending row for the order scene and asks
 * ShareRewardMeteController for the matching reward scheme. It then grants balance, points and
 * coupons to each side, writes a reward log row per side and updates the relevance row. The create
 * call must therefore come first for a given OrderNo, and the give call only finds rows created
 * with ScenesType.Order. Each method runs on a pool task inside one read-committed transaction and
 * returns failures as an error response.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Data.Common;
using Ixdenex.eShopCore.Abstracts;
using Ixdenex.eShopCore.CommModels.Enums;
using Ixdenex.eShopCore.CommModels.Domain;
using Dapper;
using Ixdenex.eShopCore.Components;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.Middleware.Plugins.Components.Services.ShopCore;
using Ixdenex.Abstracts.Logging;

namespace Ixdenex.Middleware.Plugins.Components.Services
{
	/// <summary>
	///	GallaTraFrontEndClientService：zz智能开单的前端接口服务；
	/// </summary>
	public partial class GallaTraFrontEndClientService : IEShopFrontEndClientService, IWholesaleFrontEndClientService
    {

        /// <summary>
        /// 创建分享得奖励关联记录
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public Task<ShopCoreResponse<Boolean>> CreateShareRewardRelevanceRecord(ShareRewardRelevanceRecordCreateRequest request)
        {
            // The database work is synchronous and is pushed onto a thread-pool task, so callers
            // get a Task whose result is the response and never an exception.
            return Task.Factory.StartNew(() =>
            {
                // Both user ids are required; validation fails before any connection is opened, so
                // nothing is written or rolled back.
                if (String.IsNullOrEmpty(request.UserIdA) || String.IsNullOrEmpty(request.UserIdB))
                {
                    return ShopCoreResponseFactory.Error<bool>($"参数值[UserIdA]或[UserIdB]不能为空");
                }
                // Declared outside the try so the catch block can still reach the transaction and
                // roll it back.
                IDbTransaction transaction = null;
                try
                {
                    using (DbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // The name lookup and the insert below run in this transaction, so the row
                        // becomes visible only at Commit.
                        transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                        //统一档案 获取会员分享除外的所有奖励计划
                        var boolShareRewardFlag = false;
                        ShareRewardMeteController.ShareRewardResponse shareRewardResult = null;
                        if (boolShareRewardFlag)
                        {
                            shareRewardResult = ShareRewardMeteController.GetShareRewardMetes(
                                                                                        request.ValidTenantKey,
                                                                                        request.ShopNo,
                                                                                        request.CardType,
                                                                                        request.ScenesType,
                                                                                        request.UserIdA,
                                                                                        0,
                                                                                        conn, transaction,
                                                                                        null);
                        }
                        if (shareRewardResult == null)
                        {
                            // With no scheme found, an empty response is used; if its Id is null,
                            // the row's SchemeNo is stored as an empty string via the ?? below.
                            shareRewardResult = new ShareRewardMeteController.ShareRewardResponse();
                        }

                        // Fetches B's member name by card id for use as the row's Remark. The
                        // nolock hint reads without taking shared locks. QueryFirstOrDefault
                        // yields null when B has no member row, so Remark is then null.
                        var sql_query_remake = conn.QueryFirstOrDefault<String>("select vip_name from pos_vip_info with(nolock) where card_id=@card_id ",
                            new { card_id = request.UserIdB },
                            transaction);

                        // StateFlag false marks the row as pending; GiveOrderShareReward selects
                        // only rows with StateFlag = 0 and the same TenantId, ScenesType and
                        // OrderNo. OrderAmount starts at 0 and is filled in when the reward is
                        // given. PollingFlag is not set here, so the insert writes the property's
                        // default value.
                        var record = new ShareRewardSchemeRelevanceRecord
                        {
                            Id = GuidService.GetGuid32(),
                            TenantId = request.ValidTenantKey,
                            ScenesType = request.ScenesType,
                            SchemeNo = shareRewardResult.Id ?? string.Empty,
                            CardIdA = request.CardIdA,
                            CardIdB = request.CardIdB,
                            UserIdA = request.UserIdA,
                            UserIdB = request.UserIdB,
                            Remark = sql_query_remake,
                            StateFlag = false,
                            OrderAmount = 0,
                            OrderNo = request.OrderNo
                        };

                        //插入分享关联记录
                        conn.Execute(@"insert into esc_share_reward_scheme_relevance_record(Id,TenantId,ScenesType,SchemeNo,UserIdA,UserIdB,CardIdA,CardIdB,OrderNo,OrderAmount,PollingFlag,CreateTime,ModifyTime,Remark,StateFlag)
                                                  values (@Id,@TenantId,@ScenesType,@SchemeNo,@UserIdA,@UserIdB,@CardIdA,@CardIdB,@OrderNo,@OrderAmount,@PollingFlag,getdate(),getdate(),@Remark,@StateFlag)", record,
                                                  transaction);
                        // After the commit, the using block disposes the connection; leaving the
                        // block by any other route ends the transaction uncommitted.
                        transaction.Commit();
                        return ShopCoreResponseFactory.Success(true, "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    // Rollback is wrapped so that a failing rollback, for example on an already
                    // finished transaction, cannot hide the original exception that is logged and
                    // returned below.
                    try { transaction?.Rollback(); } catch (Exception) { }
                    Logger.Error("GallaTraFrontEndClientService", "CreateShareRewardRelevanceRecord", "", ex);
                    // The full exception text, stack trace included, is returned to the caller as
                    // the error message.
                    return ShopCoreResponseFactory.Error<bool>(ex.ToString());
                }
            });
        }

        /// <summary>
        /// 给进店订单分享发放奖励
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public Task<ShopCoreResponse<Boolean>> GiveOrderShareReward(ShareRewardRelevanceGiveRequest request)
        {
            // Like the create method, all work runs synchronously on a pool task and every failure
            // becomes an error response.
            return Task.Factory.StartNew(() =>
            {
                IDbTransaction transaction = null;
                try
                {
                    using (DbConnection conn = DbUtil.CreateConnectionAndOpen())
                    {
                        // Read committed isolation: the pending record is read with an update
                        // lock, so a second concurrent call for the same order waits.
                        transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                        //统一档案 校验开关是否开启 
                        var boolCondition = true;

                        //获取待发放奖励记录
                        var sql_query_record_remake = @"select * from esc_share_reward_scheme_relevance_record with(updlock) where StateFlag = 0 and ScenesType = @ScenesType and TenantId=@TenantId and OrderNo = @OrderNo;
                                                              select card_type from pos_vip_info a with(nolock) inner join esc_share_reward_scheme_relevance_record b on b.UserIdB=a.card_id where b.StateFlag = 0 and b.ScenesType = @ScenesType and b.TenantId=@TenantId and b.OrderNo = @OrderNo  ";
                        // Two result sets come back in one round trip: first the pending relevance
                        // row for this order scene, tenant and order number, then the card type of
                        // member B, joined through UserIdB = card_id. They must be read in this
                        // order.
                        var multi_tuple_remake = conn.QueryMultiple(sql_query_record_remake,
                             new { ScenesType = ScenesType.Order, TenantId = request.ValidTenantKey, request.OrderNo }, transaction);
                        var record = multi_tuple_remake.ReadFirstOrDefault<ShareRewardSchemeRelevanceRecord>();
                        // Null when B has no member row; this card type, not A's, is what the
                        // scheme lookup receives.
                        var cardType_remake = multi_tuple_remake.ReadFirstOrDefault<string>();
                        // With no pending row, for example when the order was already rewarded and
                        // StateFlag set, the method returns before writing anything.
                        if (record == null)
                        {
                            return ShopCoreResponseFactory.Error<bool>($"获取订单分享记录失败");
                        }
                        var vipCardNoOne = record.CardIdA;
                        var vipCardNoTwo = record.CardIdB;
                        var userA = record.UserIdA;
                        var userB = record.UserIdB;

                        //统一档案 校验成功则获取已开启的奖励方案
                        ShareRewardMeteController.ShareRewardResponse shareRewardResponse = null;
                        if (boolCondition)
                        {
                            // Looks up the active reward scheme with the tenant, shop, B's card
                            // type, the order scene, A's user id, the paid amount and the order
                            // details. It uses the same connection and transaction.
                            shareRewardResponse = ShareRewardMeteController.GetShareRewardMetes(
                                                                                        request.ValidTenantKey,
                                                                                        request.ShopNo,
                                                                                        cardType_remake,
                                                                                        ScenesType.Order,
                                                                                        userA,
                                                                                        request.OrderPaidAmount,
                                                                                        conn, transaction,
                                                                                        request.ShareRewardOrderDetail);
                        }
                        if (shareRewardResponse == null)
                        {
                            shareRewardResponse = new ShareRewardMeteController.ShareRewardResponse();
                        }

                        // PollingFlag is copied from the first A-side reward entry; with no A
                        // entry, FirstOrDefault gives the flag type's default value.
                        record.PollingFlag = shareRewardResponse.Metes
                                                                .Where(t => t.RewardDirection == RewardDirection.A)
                                                                .Select(t => t.PollingFlag)
                                                                .FirstOrDefault();//往复循环
                        record.SchemeNo = shareRewardResponse.Id ?? "";
                        // StateFlag becomes true only when a scheme was found. Otherwise the row
                        // stays pending (StateFlag 0) and a later call for the same order can
                        // match it again.
                        if (!String.IsNullOrEmpty(record.SchemeNo))
                        {
                            record.StateFlag = true;
                        }

                        // Overwrites the 0 stored at creation with the amount actually paid.
                        record.OrderAmount = request.OrderPaidAmount;

                        //插入发送奖励记录
                        var sql_insert_remake = @"insert into esc_share_reward_scheme_record(Id,TenantId,SchemeNo,DetailId,RewardDirection,UserId,VipCardNo,GiveAmount,GiveIntegral,GiveCouponFlag,ModifyTime,RelevanceId,CouponNum) values
					                    (@Id,@TenantId,@SchemeNo,@DetailId,@RewardDirection,@UserId,@VipCardNo,@GiveAmount,@GiveIntegral,@GiveCouponFlag,getdate(),@RelevanceId,@CouponNum)";
                        //邀请人
                        if (shareRewardResponse.Metes.Any(t => t.RewardDirection == RewardDirection.A))
                        {
                            // Only the first A-side entry is used, even if the scheme returns
                            // several.
                            var mete = shareRewardResponse.Metes.Where(t => t.RewardDirection == RewardDirection.A).First();
                            //发余额和积分，由于需要变更vip_baseinfo实收笔数，故通过api发送奖励
                            if (mete.Stored > 0 || mete.Integral > 0)
                            {
                                // Balance and points for A go through
                                // DoGiveIntegralOrCashDirection, sent with the ShareRewardA
                                // direction to card A. Zero values for both skip the call.
                                var doRequest = new DoIntegralOrCashDirectionRequest
                                {
                                    CardNo = vipCardNoOne,
                                    GiveIntergrale = mete.Integral,
                                    GiveCash = mete.Stored,
                                    IntegralOrCashDirection = IntegralOrCashDirection.ShareRewardA,
                                };
                                // The helper receives this connection and transaction, so a
                                // failure here or at any later step undoes all earlier writes made
                                // through them.
                                var response = DoGiveIntegralOrCashDirection(doRequest,conn, transaction);
                                if (response.Code != 200)
                                {
                                    // Rolled back explicitly before returning, because returning
                                    // without Commit would leave the transaction unfinished until
                                    // the connection is disposed.
                                    transaction.Rollback();
                                    return ShopCoreResponseFactory.Error<bool>(response.Msg);
                                }
                            }
                            //发优惠券
                            var sendCoupon = mete.Coupons != null && mete.Coupons.Count > 0;
                            // Coupons are type-number/quantity pairs. Each pair with a non-empty
                            // type number is sent separately, and the first failed send aborts the
                            // whole reward.
                            if (sendCoupon)
                            {
                                //调用发优惠券接口
                                foreach (var coupon in mete.Coupons)
                                {
                                    if (!String.IsNullOrEmpty(coupon.Key))
                                    {
                                        var response = SendCoupon(new SendCouponRequest
                                        {
                                            VipCarId = vipCardNoOne,
                                            Qty = coupon.Value,
                                            Source = CouponSource.ShareReward,
                                            CouponTypeNo = coupon.Key,
                                            ShopNo = request.ShopNo
                                        },conn, transaction);
                                        if (response.Code != 200)
                                        {
                                            transaction.Rollback();
                                            return ShopCoreResponseFactory.Error<bool>(response.Msg);
                                        }
                                    }
                                }
                            }
                            //发奖流水记录
                            if (!String.IsNullOrEmpty(shareRewardResponse.Id))
                            {
                                // A log row is written only when a scheme id exists. CouponNum
                                // sums every pair's quantity, so {C1: 2, C2: 1} gives 3. Amount
                                // and points are logged as configured, even when zero.
                                var record_remake = new ShareRewardSchemeRecord
                                {
                                    Id = GuidService.GetGuid32(),
                                    TenantId = request.ValidTenantKey,
                                    RelevanceId = record.Id,
                                    ModifyTime = DateTime.Now,
                                    CouponNum = sendCoupon ? mete.Coupons.Sum(a => a.Value) : 0,
                                    SchemeNo = shareRewardResponse.Id,
                                    DetailId = mete.DetailId,
                                    GiveAmount = mete.Stored,
                                    GiveIntegral = mete.Integral,
                                    GiveCouponFlag = sendCoupon,
                                    RewardDirection = RewardDirection.A,
                                    UserId = userA,
                                    VipCardNo = vipCardNoOne,
                                };
                                conn.Execute(sql_insert_remake, record_remake, transaction);
                            }
                        }
                        // B's side mirrors A's, using B's card and user id, the ShareRewardB
                        // direction and the first B-side entry. A failure here also rolls back
                        // what A was already given.
                        if (shareRewardResponse.Metes.Any(t => t.RewardDirection == RewardDirection.B))
                        {
                            var mete = shareRewardResponse.Metes.Where(t => t.RewardDirection == RewardDirection.B).First();
                            //发余额和积分，由于需要变更vip_baseinfo实收笔数，故通过api发送奖励
                            if (mete.Stored > 0 || mete.Integral > 0)
                            {
                                var doRequest = new DoIntegralOrCashDirectionRequest
                                {
                                    CardNo = vipCardNoTwo,
                                    GiveIntergrale = mete.Integral,
                                    GiveCash = mete.Stored,
                                    IntegralOrCashDirection = IntegralOrCashDirection.ShareRewardB,
                                };
                                // Same transaction as above, so a non-200 code rolls back A's
                                // grants and the pending row's lock together.
                                var response = DoGiveIntegralOrCashDirection(doRequest, conn, transaction);
                                if (response.Code != 200)
                                {
                                    transaction.Rollback();
                                    return ShopCoreResponseFactory.Error<bool>(response.Msg);
                                }
                            }

                            //发优惠券
                            var sendCoupon = mete.Coupons != null && mete.Coupons.Count > 0;
                            if (sendCoupon)
                            {
                                //调用发优惠券接口
                                foreach (var coupon in mete.Coupons)
                                {
                                    if (!String.IsNullOrEmpty(coupon.Key))
                                    {
                                        // Coupons for B go to card B with the same shop and source
                                        // as A's coupons.
                                        var response = SendCoupon(new SendCouponRequest
                                        {
                                            VipCarId = vipCardNoTwo,
                                            Qty = coupon.Value,
                                            Source = CouponSource.ShareReward,
                                            CouponTypeNo = coupon.Key,
                                            ShopNo = request.ShopNo
                                        }, conn, transaction);
                                        if (response.Code != 200)
                                        {
                                            transaction.Rollback();
                                            return ShopCoreResponseFactory.Error<bool>(response.Msg);
                                        }
                                    }
                                }
                            }

                            //发奖流水记录
                            if (!String.IsNullOrEmpty(shareRewardResponse.Id))
                            {
                                // RelevanceId ties this log row to the relevance row, as it does
                                // for A.
                                var record_remake = new ShareRewardSchemeRecord
                                {
                                    Id = GuidService.GetGuid32(),
                                    TenantId = request.ValidTenantKey,
                                    RelevanceId = record.Id,
                                    ModifyTime = DateTime.Now,
                                    CouponNum = sendCoupon ? mete.Coupons.Sum(a => a.Value) : 0,
                                    SchemeNo = shareRewardResponse.Id,
                                    DetailId = mete.DetailId,
                                    GiveAmount = mete.Stored,
                                    GiveIntegral = mete.Integral,
                                    GiveCouponFlag = sendCoupon,
                                    RewardDirection = RewardDirection.B,
                                    UserId = userB,
                                    VipCardNo = vipCardNoTwo,
                                };
                                conn.Execute(sql_insert_remake, record_remake, transaction);
                            }
                        }

                        //修改记录状态？是否是已经完成一轮
                        conn.Execute(@"update esc_share_reward_scheme_relevance_record set SchemeNo = @SchemeNo ,OrderAmount = @OrderAmount ,PollingFlag = @PollingFlag ,StateFlag = @StateFlag,ModifyTime = getdate() where Id = @Id", record, transaction);
                        // Commits the reward grants, the log rows and the relevance-row update
                        // just executed (SchemeNo, OrderAmount, PollingFlag, StateFlag) as one
                        // unit.
                        transaction.Commit();
                        return ShopCoreResponseFactory.Success(true, "操作成功");
                    }
                }
                catch (Exception ex)
                {
                    // Same guarded rollback as in the create method, so the logged and returned
                    // error is always the original exception.
                    try { transaction?.Rollback(); } catch (Exception) { }
                    Logger.Error("GallaTraFrontEndClientService", "GiveOrderShareReward", "", ex);
                    return ShopCoreResponseFactory.Error<bool>(ex.ToString());
                }
            });
        }
    }
}
