namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 优惠券使用场景
    /// </summary>
    public enum CouponUseScene
    {
        /// <summary>
        /// 实体店
        /// </summary>
        实体店 = 1,

        /// <summary>
        /// 线上店
        /// </summary>
        线上店 = 2,
        /// <summary>
        /// 通用
        /// </summary>
        通用 = 3

    }
}
