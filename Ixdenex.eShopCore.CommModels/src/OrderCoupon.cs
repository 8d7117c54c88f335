/*
 * Records one coupon applied to an order, with the coupon's id, number and discount amount. As an
 * ISyncEntity<string> it is keyed by Id, scoped by TenantId and reported as version "1".
 */
using System;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 线上订单优惠券表
    /// </summary>
    public class OrderCoupon : ISyncEntity<string>
    {
        /// <summary>
        /// 编码
        /// </summary>
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// 租户标识
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo { get; set; } = string.Empty;

        /// <summary>
        /// 优惠券id
        /// </summary>
        public string CouponId { get; set; } = string.Empty;

        /// <summary>
        /// 优惠券号
        /// </summary>
        public string CouponNo { get; set; } = string.Empty;

        /// <summary>
        /// 优惠金额
        /// </summary>
        public decimal CouponAmount { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        public string GetKey()
        {
            return Id;
        }

        public string GetTenantId()
        {
            return TenantId;
        }

        /// <summary>
        /// The type has no modification timestamp, so the sync update time is CreateTime. A change
        /// to an existing row does not move this value unless CreateTime itself is rewritten.
        /// </summary>
        public DateTime GetUpdateTime()
        {
            return CreateTime;
        }

        public string GetVersion()
        {
            return "1";
        }
    }
}
