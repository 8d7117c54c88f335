namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 优惠券购买方案请求
    /// </summary>
    public class FrontEndCouponBuySchemeRequest
    {
        /// <summary>
        /// 门店码
        /// </summary>
        public string ShopNo { get; set; } = string.Empty;
    }
}
