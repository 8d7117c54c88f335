using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 优惠券购买方案详情查询响应
    /// </summary>
    public class CouponBuySchemeDetailInfoResponse: CouponBuySchemeDetail
    {
        /// <summary>
        /// 优惠券详细
        /// </summary>
        public List<CouponBuySchemeCouponDetailResponse> CouponDetails { get; set; }
    }
}
