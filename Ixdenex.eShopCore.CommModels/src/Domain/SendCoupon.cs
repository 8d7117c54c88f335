using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// Result of a successful receive, giving the coupon's type and name.
    /// </summary>
    public class ReceiveCouponResult
    {
        /// <summary>
        /// 优惠券类型
        /// </summary>
        public CouponType CouponType { get; set; }
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string CouponName { get; set; } = string.Empty;
    }


    /// <summary>
    /// Issues Qty coupons of one type to a member. OrderNo is only meaningful when the coupon comes
    /// from a trade.
    /// </summary>
    public class SendCouponRequest
    {
        /// <summary>
        /// 平台
        /// </summary>
        public string TenantId { get; set; } = string.Empty;
        /// <summary>
        /// 优惠券类型Id
        /// </summary>
        public string CouponTypeNo { get; set; } = string.Empty;

        /// <summary>
        /// 优惠券张数
        /// </summary>
        public int Qty { get; set; }
        /// <summary>
        /// 获得优惠券的会员
        /// </summary>
        public string VipCarId { get; set; } = string.Empty;
        /// <summary>
        /// 来源
        /// </summary>
        public CouponSource Source { get; set; }
         
        /// <summary>
        /// 交易用券时，传递的订单号
        /// </summary>
        public string OrderNo { get; set; } = string.Empty;
        /// <summary>
        /// 发放方，存储点
        /// </summary>
        public string ShopNo { get; set; } = string.Empty;


    }
}
