namespace Ixdenex.eShopCore.UIDesigner.Plugin.Model.Enums
{
    /// <summary>
    /// 优惠卷类型
    /// </summary>
    public enum CouponType
    {
        /// <summary>
        /// 现金优惠卷
        /// </summary>
        Cash = 1,
        /// <summary>
        /// 配送优惠卷
        /// </summary>
        Dist
    }
}
