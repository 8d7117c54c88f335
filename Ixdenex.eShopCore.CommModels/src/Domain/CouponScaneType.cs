using System.ComponentModel.DataAnnotations;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 优惠券扫码类型
    /// </summary>
    public enum CouponScaneType
    {
        /// <summary>
        /// 线下门店
        /// </summary>
        OfflineStore = 1,

        /// <summary>
        /// 线上门店
        /// </summary>
        OnlineStore = 2
    }
}
