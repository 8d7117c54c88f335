namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 优惠券购买方案详情校验
    /// </summary>
    public class FrontEndCheckCouponBuySchemeDetailRequest
    {
        /// <summary>
        /// 租户标识符
        /// </summary>
        public string TenantKey { get; set; } = string.Empty;
        /// <summary>
        /// 有效卷租户
        /// </summary>
        public string ValidTenantKey { get; set; } = string.Empty;
        /// <summary>
        /// 优惠券方案
        /// </summary>
        public string SchemeNo { get; set; }
        /// <summary>
        /// 优惠券购买方案详情ID
        /// </summary>
        public string SchemeDetailId { get; set; }
        /// <summary>
        /// 门店码
        /// </summary>
        public string ShopNo { get; set; } = string.Empty;
        /// <summary>
        /// 会员卡id
        /// </summary>
        public string VipCardId { get; set; } = string.Empty;
    }
}
