/*
 * Holds one coupon purchase scheme as a mutable record with no behavior. The VIP type and shop
 * limits and the weekly and monthly periods are strings whose parsing is left to callers. The
 * validity window uses nullable dates, so a scheme can have no start or no end.
 */
using System;
using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 购券方案（esc_coupon_buy_scheme）。
    /// </summary>
    public class CouponBuyScheme
    {
        public string Id { get; set; } = string.Empty;
        public string TenantId { get; set; } = string.Empty;
        public string SchemeName { get; set; } = string.Empty;
        public ShareSchemeType SchemeType { get; set; }
        public string VipTypeLimit { get; set; }
        public string ShopLimit { get; set; }
        public PeriodType PeriodType { get; set; }
        public string PeriodWeek { get; set; }
        public string PeriodMonth { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// ApprovalId and ApprovalTime sit beside StateType, but nothing here keeps them in step
        /// with it.
        /// </summary>
        public StateType StateType { get; set; }
        public string ApprovalId { get; set; }
        public DateTime? ApprovalTime { get; set; }
        public string CreatorId { get; set; } = string.Empty;
        public DateTime? CreateTime { get; set; }
        public string ModifierId { get; set; }
        public DateTime? ModifyTime { get; set; }
    }
}
