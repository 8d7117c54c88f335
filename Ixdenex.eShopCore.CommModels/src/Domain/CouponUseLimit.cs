using System.ComponentModel.DataAnnotations;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 优惠券使用限制
    /// </summary>
    public enum CouponUseLimit
    {
        /// <summary>
        /// 本人限领1次
        /// </summary>
        Oneself = 1,

        /// <summary>
        /// 无限制领取
        /// </summary>
        None = 2
    }
}
