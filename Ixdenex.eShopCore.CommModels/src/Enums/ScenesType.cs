using System.ComponentModel;

namespace Ixdenex.eShopCore.CommModels.Enums
{
    /// <summary>
    /// 派发场景
    /// </summary>
    public enum ScenesType
    {
        /// <summary>
        /// 会员注册
        /// </summary>
        [Description("注册")]
        Register,
        /// <summary>
        /// 订单
        /// </summary>
        [Description("订单")]
        Order
    }

}
