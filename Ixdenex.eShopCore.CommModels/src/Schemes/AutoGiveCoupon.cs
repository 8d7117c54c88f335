/*
 * Holds one automatic coupon-giving scheme as a plain mutable record with no logic. The included
 * and excluded VIP types and shops are raw comma-separated strings, so any matching against them
 * is done by the code that reads the scheme.
 */
using System;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 自动发券方案（dzq_auto_give_coupon）；VipType 与 ShopNo 为逗号分隔的编号列表，空表示不限。
    /// </summary>
    public class AutoGiveCoupon
    {
        public string Id { get; set; } = string.Empty;
        public string TenantId { get; set; } = string.Empty;
        public string Title { get; set; } = string.Empty;
        public string VipType { get; set; }
        public string ExcludedVipType { get; set; }
        public string ShopNo { get; set; }
        public string ExcludedShopNo { get; set; }
        public string CouponId { get; set; } = string.Empty;
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// IntervalDays, WeekDay and MonthDay are nullable and unchecked here; nothing in this
        /// class ties which of them is set to the chosen IntervalType.
        /// </summary>
        public IntervalType IntervalType { get; set; }
        public int? IntervalDays { get; set; }
        public int Quantity { get; set; }
        public int? WeekDay { get; set; }
        public int? MonthDay { get; set; }
        /// <summary>
        /// ReleaseTime is a string rather than a time type, so its format is whatever the writer
        /// stores.
        /// </summary>
        public string ReleaseTime { get; set; }
        public bool StateFlag { get; set; }
        public string CreatorId { get; set; } = string.Empty;
        public DateTime? CreateTime { get; set; }
        public string ModifierId { get; set; }
        public DateTime? ModifyTime { get; set; }
    }
}
