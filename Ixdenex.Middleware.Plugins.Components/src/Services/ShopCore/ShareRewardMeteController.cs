/*
 * Works out share-reward grants for a member in one scene. It picks the single enabled scheme that
 * matches the tenant, shop, card type, scene and current date period. It loads that scheme's
 * tiers, coupon lines, past grants, unpolled referral records and item bonuses in one batch. From
 * these it builds at most one forward (A) entry and at most one backward (B) entry. Reaching the
 * top forward tier marks the loaded referral records as polled inside the caller's transaction, so
 * the caller decides whether that sticks. It returns null when no scheme matches.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Ixdenex.eShopCore.CommModels;
using Ixdenex.eShopCore.CommModels.Domain;
using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.Middleware.Plugins.Components.Services.ShopCore
{
    internal static class ShareRewardMeteController
    {
        /// <summary>
        /// All queries and the polling update run on channel within tran. factor is the caller's
        /// current measure, such as a head count or an order amount. shareRewardOrderDetail
        /// supplies item quantities for per-item stored bonuses.
        /// </summary>
        internal static ShareRewardResponse GetShareRewardMetes(string tenantId, string branchNo, string cardType, ScenesType scenesType, string userIdA, decimal factor, DbConnection channel, System.Data.IDbTransaction tran, List<ShareRewardOrderDetail> shareRewardOrderDetail = null)
        {
            ShareRewardResponse result = null;
            // Limit lists are wrapped in commas, so ',V1,' matches only a whole entry, and an
            // empty limit matches everyone. PeriodType 0 is always on and 1 is a date window. Type
            // 2 checks the weekday number minus one against a list, which depends on the server's
            // DATEFIRST setting. Type 3 checks the day of the month. When several schemes match,
            // the highest SchemeType wins.
            string shareRewardSql = $@"select top 1 * from esc_share_reward_scheme where 
	                                ((isnull(VipTypeLimit,'')='' or charindex(','+@VipType+',',ltrim(rtrim(','+ltrim(rtrim(VipTypeLimit))+',')))>0))
	                                and ((isnull(ShopLimit,'')='' or charindex(','+@ShopNo+',',ltrim(rtrim(','+ltrim(rtrim(ShopLimit))+',')))>0))
	                                and StateType= 1 and ScenesType=@ScenesType
									and (PeriodType= 0 
										or (PeriodType=1 and StartDate < getdate() and EndDate > getdate())
										or (PeriodType=2 and isnull(PeriodWeek,'')<>'' and charindex(','+cast(datepart(weekday, getdate())-1 as varchar)+',',ltrim(rtrim(','+ltrim(rtrim(PeriodWeek))+',')))>0)
										or (PeriodType=3 and isnull(PeriodMonth,'')<>'' and charindex(','+cast(datepart(day, getdate()) as varchar)+',',ltrim(rtrim(','+ltrim(rtrim(PeriodMonth))+',')))>0)
									) 
									and TenantId=@TenantId order by SchemeType desc";
            ShareRewardScheme scheme = channel.QueryFirstOrDefault<ShareRewardScheme>(shareRewardSql, new { TenantId = tenantId, VipType = cardType, ShopNo = branchNo, ScenesType = (int)scenesType }, tran);
            if (scheme != null)
            {
                result = new ShareRewardResponse { Id = scheme.Id, Metes = new List<ShareRewardMete>() };
                // In the Order scene, a factor of zero or less returns the scheme id with no
                // grants and skips the detail queries.
                if (factor <= 0 && scenesType == ScenesType.Order)
                {
                    return result;
                }
                string shareRewardQuerySql = $@"select * from esc_share_reward_scheme_detail where SchemeNo = @SchemeNo;
                            select * from esc_share_reward_scheme_coupon_detail where SchemeNo = @SchemeNo;
                            select * from esc_share_reward_scheme_record where SchemeNo = @SchemeNo and RewardDirection=0 and UserId = @UserIdA;
                            select * from esc_share_reward_scheme_relevance_record where SchemeNo = @SchemeNo and UserIdA = @UserIdA and PollingFlag=0 and StateFlag = 1;
                            select * from esc_share_reward_scheme_item where SchemeNo = @SchemeNo;";
                // The Read calls below must follow the order of the five SELECT statements.
                var multiQuery = channel.QueryMultiple(shareRewardQuerySql, new
                {
                    SchemeNo = scheme.Id,
                    UserIdA = userIdA
                }, tran);
                var schemeDetail = multiQuery.Read<ShareRewardSchemeDetail>().ToList();
                var schemeCouponDetail = multiQuery.Read<ShareRewardSchemeCouponDetail>().ToList();
                var schemeRecord = multiQuery.Read<ShareRewardSchemeRecord>().ToList();
                var schemeRelevanceRecord = multiQuery.Read<ShareRewardSchemeRelevanceRecord>().ToList();
                var schemeItem = multiQuery.Read<ShareRewardSchemeItem>().ToList();
                if (schemeDetail.Any(t => t.RewardDirection == RewardDirection.A))
                {
                    // OrderNum starts at 1 to count the current order; other types start from the
                    // caller's factor.
                    decimal realFactor = factor;
                    if (scheme.FactorType == ShareFactorType.OrderNum)
                    {
                        realFactor = 1;
                    }
                    //聚合比例
                    switch (scheme.FactorType)
                    {
                        case ShareFactorType.PeopleNum:
                            // Adds distinct referred cards. Example: factor 1 with records from
                            // cards X, X and Y gives 3.
                            realFactor += schemeRelevanceRecord.GroupBy(t => t.CardIdB).Count();
                            break;
                        case ShareFactorType.OrderNum:
                            realFactor += schemeRelevanceRecord.GroupBy(t => t.OrderNo).Count();
                            break;
                        case ShareFactorType.OrderAmount:
                            // A null sum, for example from null amounts, adds nothing.
                            realFactor += schemeRelevanceRecord.Sum(t => t.OrderAmount) ?? 0;
                            break;
                    }
                    // Tiers are sorted highest first. OrderAmount takes the first tier at or below
                    // the factor; with tiers 500, 200, 100 and factor 350 it takes 200. Other
                    // types need an exact match, so a factor of 4 with tiers 3 and 5 matches
                    // nothing.
                    var orderedDetailes = schemeDetail.Where(t => t.RewardDirection == RewardDirection.A).OrderByDescending(t => t.RewardConstraint).ToList();
                    ShareRewardSchemeDetail currDetail = null;
                    foreach (var detail in orderedDetailes)
                    {
                        if (scheme.FactorType == ShareFactorType.OrderAmount)
                        {
                            if (realFactor >= detail.RewardConstraint)
                            {
                                currDetail = detail;
                                break;
                            }
                        }
                        else if (realFactor == detail.RewardConstraint)
                        {
                            currDetail = detail;
                            break;
                        }
                    }
                    if (currDetail != null)
                    {
                        // Adds each item's stored bonus times the total quantity of matching order
                        // lines. Example: bonus 2 with quantity 3 adds 6. This changes only the
                        // in-memory tier object.
                        if (scheme.FactorType == ShareFactorType.OrderNum && shareRewardOrderDetail != null && shareRewardOrderDetail.Count > 0 && schemeItem != null && schemeItem.Count > 0)
                        {
                            currDetail.GiveStoredAmount += schemeItem.Sum(s => s.GiveStoredAmount * shareRewardOrderDetail.Where(a => a.SubItemNo == s.SubItemNo).Sum(a => a.Qty));
                        }
                        var shareRewardMete = new ShareRewardMete { DetailId = currDetail.Id };
                        if (scheme.GiveStoredFlag && currDetail.GiveStoredAmount > 0)
                        {
                            shareRewardMete.Stored = currDetail.GiveStoredAmount;
                            if (scheme.GiveStoredMax > 0)
                            {
                                var giveAmounted = schemeRecord.Sum(t => t.GiveAmount);
                                // Caps the grant at the remaining allowance. Example: max 100,
                                // already given 80, tier 30 gives 20. If past grants already
                                // exceed the max, the result is zero.
                                if (giveAmounted + currDetail.GiveStoredAmount < scheme.GiveStoredMax)
                                {
                                    shareRewardMete.Stored = currDetail.GiveStoredAmount;
                                }
                                else
                                {
                                    shareRewardMete.Stored = Math.Max(0m, scheme.GiveStoredMax - giveAmounted);
                                }
                            }
                        }
                        if (scheme.GiveIntegralFlag && currDetail.GiveIntegral > 0)
                        {
                            shareRewardMete.Integral = currDetail.GiveIntegral;
                            if (scheme.GiveIntegralMax > 0)
                            {
                                // Integral is capped the same way as stored value, using the
                                // integral totals of past grants.
                                var giveIntegraled = schemeRecord.Sum(t => t.GiveIntegral);
                                if (giveIntegraled + currDetail.GiveIntegral < scheme.GiveIntegralMax)
                                {
                                    shareRewardMete.Integral = currDetail.GiveIntegral;
                                }
                                else
                                {
                                    shareRewardMete.Integral = Math.Max(0m, scheme.GiveIntegralMax - giveIntegraled);
                                }
                            }
                        }
                        if (scheme.GiveCouponFlag)
                        {
                            var schemeCouponLinked = schemeCouponDetail.Where(t => t.RewardDirection == RewardDirection.A && t.DetailId == currDetail.Id).ToList();
                            if (schemeCouponLinked != null && schemeCouponLinked.Count > 0)
                            {
                                // The coupon cap counts past grant records flagged for coupons,
                                // not coupon quantities. A max of zero or less means no cap.
                                int giveCouponed = schemeRecord.Count(t => t.GiveCouponFlag);
                                if (scheme.GiveCouponMax <= 0 || giveCouponed < scheme.GiveCouponMax)
                                {
                                    // A coupon id repeated within one tier makes ToDictionary
                                    // throw.
                                    shareRewardMete.Coupons = schemeCouponLinked.ToDictionary(t => t.CouponId, t => t.Quantity);
                                }
                            }
                        }
                        // Only reaching the top tier sets PollingFlag. The loaded records are then
                        // marked polled, and since the query reads only unpolled rows, the next
                        // count starts from the records added afterwards.
                        bool pollingFlag = orderedDetailes.Max(t => t.RewardConstraint) == currDetail.RewardConstraint;
                        shareRewardMete.PollingFlag = pollingFlag;
                        if (pollingFlag)
                        {
                            string pollingSql = $@"update esc_share_reward_scheme_relevance_record set PollingFlag=1,ModifyTime=getdate() where SchemeNo = @SchemeNo and Id in @Id";
                            channel.Execute(pollingSql, new
                            {
                                SchemeNo = scheme.Id,
                                Id = schemeRelevanceRecord.Select(t => t.Id).ToList()
                            }, tran);
                        }
                        result.Metes.Add(shareRewardMete);
                    }
                    else if (scheme.GiveStoredFlag && scheme.FactorType == ShareFactorType.OrderNum && shareRewardOrderDetail != null && shareRewardOrderDetail.Count > 0 && schemeItem != null && schemeItem.Count > 0)
                    {
                        var shareRewardMete = new ShareRewardMete { DetailId = "", RewardDirection = RewardDirection.A };
                        var give = schemeItem.Sum(s => s.GiveStoredAmount * shareRewardOrderDetail.Where(a => a.SubItemNo == s.SubItemNo).Sum(a => a.Qty));
                        if (give > 0)
                        {
                            shareRewardMete.Stored = give;
                            if (scheme.GiveStoredMax > 0)
                            {
                                var giveAmounted = schemeRecord.Sum(t => t.GiveAmount);
                                // Trims to the remaining allowance. Example: max 100, already
                                // given 90, bonus 20 gives 10. A result of zero or less is dropped
                                // by the check below.
                                if (giveAmounted + give > scheme.GiveStoredMax)
                                {
                                    shareRewardMete.Stored = scheme.GiveStoredMax - giveAmounted;
                                }
                            }
                        }
                        if (shareRewardMete.Stored > 0)
                        {
                            result.Metes.Add(shareRewardMete);
                        }
                    }
                }
                // The backward side uses only the first B tier, with no factor check and no caps.
                if (schemeDetail.Any(t => t.RewardDirection == RewardDirection.B))
                {
                    var backwardDetail = schemeDetail.Where(t => t.RewardDirection == RewardDirection.B).FirstOrDefault();
                    if (backwardDetail != null)
                    {
                        var shareRewardMete = new ShareRewardMete { DetailId = backwardDetail.Id, Stored = backwardDetail.GiveStoredAmount, Integral = backwardDetail.GiveIntegral, RewardDirection = RewardDirection.B, Coupons = new Dictionary<string, int>() };
                        // Backward coupons come from every B coupon line whatever its tier, with
                        // quantities summed per coupon. Example: two lines for one coupon with 1
                        // and 2 give 3.
                        var backwardSchemeCouponDetail = schemeCouponDetail.Where(t => t.RewardDirection == RewardDirection.B).ToList();
                        if (backwardSchemeCouponDetail.Count > 0)
                        {
                            var _cps = backwardSchemeCouponDetail.ToLookup(t => t.CouponId, t => t);
                            foreach (var item in _cps)
                            {
                                if (!shareRewardMete.Coupons.ContainsKey(item.Key))
                                {
                                    shareRewardMete.Coupons.Add(item.Key, _cps[item.Key].Sum(t => t.Quantity));
                                }
                            }
                        }

                        result.Metes.Add(shareRewardMete);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Id is the matched scheme's id; Metes holds the forward and backward grants.
        /// </summary>
        internal class ShareRewardResponse
        {
            public string Id { get; set; }
            public List<ShareRewardMete> Metes { get; set; } = new List<ShareRewardMete>();
        }
        /// <summary>
        /// One grant. For forward entries, Coupons stays null unless coupons were given; backward
        /// entries always get a dictionary.
        /// </summary>
        internal class ShareRewardMete
        {
            public string DetailId { get; set; } = string.Empty;
            public RewardDirection RewardDirection { get; set; }
            public bool PollingFlag { get; set; }
            public decimal Stored { get; set; }
            public decimal Integral { get; set; }
            public Dictionary<string, int> Coupons { get; set; }
        }
    }
}
