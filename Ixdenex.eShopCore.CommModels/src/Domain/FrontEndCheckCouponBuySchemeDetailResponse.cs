using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 优惠券购买方案详情验证响应
    /// </summary>
    public class FrontEndCheckCouponBuySchemeDetailResponse
    {
        /// <summary>
        /// 优惠券购买方案详情ID
        /// </summary>
        public string DetailId { get; set; }

        /// <summary>
        /// 优惠券方案码
        /// </summary>
        public string SchemeNo { get; set; }

        /// <summary>
        /// 优惠券购买方案详情抵扣积分
        /// </summary>
        public decimal PayIntegral { get; set; }

        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal PayMoney { get; set; }

        /// <summary>
        /// 可获得优惠券
        /// </summary>
        public List<CouponBuySchemeCouponDetailResponse> Coupons { get; set; }
    }
}
