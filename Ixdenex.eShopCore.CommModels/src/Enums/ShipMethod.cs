using System.ComponentModel;

namespace Ixdenex.eShopCore.CommModels.Enums
{
    /// <summary>
    /// 配送方式
    /// </summary>
    public enum ShipMethod
    {
        /// <summary>
        /// 自提
        /// </summary>
        [Description("自提")]
        SelfPickup = 0,

        /// <summary>
        /// 门店配送
        /// </summary>
        [Description("门店配送")]
        HomeDelivery = 1,

        /// <summary>
        /// 第三方物流
        /// </summary>
        [Description("第三方物流")]
        ExpressDelivery = 2
    }
}
