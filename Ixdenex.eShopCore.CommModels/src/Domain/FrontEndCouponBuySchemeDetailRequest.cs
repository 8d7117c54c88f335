namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 前段优惠券购买方案详情请求
    /// </summary>
    public class FrontEndCouponBuySchemeDetailRequest
    {
        /// <summary>
        /// 优惠券方案码
        /// </summary>
        public string SchemeNo { get; set; }
        /// <summary>
        /// 优惠券购买方案详情ID
        /// </summary>
        public string DetailId { get; set; }
    }
}
