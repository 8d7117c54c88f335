using System.ComponentModel;

namespace Ixdenex.eShopCore.CommModels.Enums
{
    /// <summary>
    /// 支付方式
    /// </summary>
    public enum PaymentType
    {
        /// <summary>
        /// 货到付款
        /// </summary>
        [Description("货到付款")]
        COD = 0,

        /// <summary>
        /// 微信公众号支付
        /// </summary>
        [Description("微信公众号支付")]
        WechatPublicAccount = 1,

        /// <summary>
        /// 微信小程序支付
        /// </summary>
        [Description("微信小程序支付")]
        WechatMini = 2,

        /// <summary>
        /// 支付宝服务窗支付
        /// </summary>
        [Description("支付宝服务窗支付")]
        AlipayServiceWindow = 3,

        /// <summary>
        /// 支付宝小程序支付
        /// </summary>
        [Description("支付宝小程序支付")]
        AlipayMini = 4,

        /// <summary>
        /// 储值卡
        /// </summary>
        [Description("储值卡")]
        SavingCard = 5,

        /// <summary>
        /// 充值卡
        /// </summary>
        [Description("充值卡")]
        RechargeCard = 6,

        /// <summary>
        /// 电子券
        /// </summary>
        [Description("电子券")]
        Coupon = 7,

        /// <summary>
        /// 扫二维码支付
        /// </summary>
        [Description("扫二维码支付")]
        ActiveScan = 8,

        /// <summary>
        /// 积分支付
        /// </summary>
        [Description("积分支付")]
        Integral = 9
    }
}
