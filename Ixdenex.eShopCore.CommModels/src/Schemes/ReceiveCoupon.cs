/*
 * Describes one coupon-claim scheme as a plain record: who may claim it (VIP types and shops, each
 * with an exclusion list held as a string), the Integral it costs, which coupon it yields and the
 * claim window.
 */
using System;
using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 领券方案（dzq_receive_coupon）。
    /// </summary>
    public class ReceiveCoupon
    {
        public string Id { get; set; } = string.Empty;
        public string TenantId { get; set; } = string.Empty;
        public string Title { get; set; } = string.Empty;
        public string VipType { get; set; }
        public string ExcludedVipType { get; set; }
        public string ShopNo { get; set; }
        public string ExcludedShopNo { get; set; }
        public decimal Integral { get; set; }
        public string CouponId { get; set; } = string.Empty;
        /// <summary>
        /// PeriodFlag is a bool beside the nullable StartDate and EndDate; the class does not
        /// require the dates when the flag is on.
        /// </summary>
        public bool PeriodFlag { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public ReceiveType ReceiveType { get; set; }
        /// <summary>
        /// PeriodQuantity and PeriodAmount are plain ints that default to zero; how they combine
        /// with ReceiveType is decided outside this class.
        /// </summary>
        public int PeriodQuantity { get; set; }
        public int PeriodAmount { get; set; }
        public bool StateFlag { get; set; }
        public string CreatorId { get; set; } = string.Empty;
        public DateTime? CreateTime { get; set; }
        public string ModifierId { get; set; }
        public DateTime? ModifyTime { get; set; }
    }
}
