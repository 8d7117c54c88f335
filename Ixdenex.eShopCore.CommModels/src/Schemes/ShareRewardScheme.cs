/*
 * Models a share-reward scheme and its product rows. ShareRewardScheme sets the scope (scene,
 * factor, VIP and shop limits, period, dates and state) and a cap for each reward kind: stored
 * value, points and coupons. ShareRewardSchemeItem rows carry the per-product reward amounts and
 * point back to their scheme through SchemeNo. Both classes are mutable records without logic, so
 * totals and cap checks are done by the code that uses them.
 */
using System;
using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 分享奖励方案（esc_share_reward_scheme）；*Max 为 0 表示不设上限。
    /// </summary>
    public class ShareRewardScheme
    {
        public string Id { get; set; } = string.Empty;
        public string TenantId { get; set; } = string.Empty;
        public string SchemeName { get; set; } = string.Empty;
        public ShareSchemeType SchemeType { get; set; }
        public ScenesType ScenesType { get; set; }
        public ShareFactorType FactorType { get; set; }
        public string VipTypeLimit { get; set; }
        public string ShopLimit { get; set; }
        public PeriodType PeriodType { get; set; }
        public string PeriodWeek { get; set; }
        public string PeriodMonth { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public StateType StateType { get; set; }
        /// <summary>
        /// Each reward kind has an on/off flag and a cap. The cap is a decimal for stored value and
        /// points but an int for coupons, which are counted whole.
        /// </summary>
        public bool GiveStoredFlag { get; set; }
        public decimal GiveStoredMax { get; set; }
        public bool GiveIntegralFlag { get; set; }
        public decimal GiveIntegralMax { get; set; }
        public bool GiveCouponFlag { get; set; }
        public int GiveCouponMax { get; set; }
        public string ApprovalId { get; set; }
        public DateTime? ApprovalTime { get; set; }
        public string CreatorId { get; set; } = string.Empty;
        public DateTime? CreateTime { get; set; }
        public string ModifierId { get; set; }
        public DateTime? ModifyTime { get; set; }
    }

    /// <summary>
    /// 分享奖励方案的商品（esc_share_reward_scheme_item）：按子商品售出数量计奖励。
    /// </summary>
    public class ShareRewardSchemeItem
    {
        public string Id { get; set; } = string.Empty;
        public string TenantId { get; set; } = string.Empty;
        /// <summary>
        /// SchemeNo is the only link to the owning scheme; there is no navigation property, so
        /// loading a scheme's items means querying by this value.
        /// </summary>
        public string SchemeNo { get; set; } = string.Empty;
        public string ItemNo { get; set; } = string.Empty;
        public string SubItemNo { get; set; } = string.Empty;
        public string ItemName { get; set; } = string.Empty;
        /// <summary>
        /// GiveStoredAmount and GiveIntegral are the product-level reward values, and they are
        /// decimals like the scheme's caps.
        /// </summary>
        public decimal GiveStoredAmount { get; set; }
        public decimal GiveIntegral { get; set; }
        public int SortId { get; set; }
        public string ModifierId { get; set; }
        public DateTime? ModifyTime { get; set; }
    }
}
