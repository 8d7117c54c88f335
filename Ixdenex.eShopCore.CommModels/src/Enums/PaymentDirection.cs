using System.ComponentModel;

namespace Ixdenex.eShopCore.CommModels.Enums
{
    /// <summary>
    /// 支付方向
    /// </summary>
    public enum PaymentDirection
    {
        /// <summary>
        /// 退款
        /// </summary>
        [Description("退款")]
        Refund = 0,

        /// <summary>
        /// 收入
        /// </summary>
        [Description("收入")]
        Incoming = 1
    }
}
