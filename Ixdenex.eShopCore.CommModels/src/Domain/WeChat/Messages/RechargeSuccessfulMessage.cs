namespace Ixdenex.eShopCore.CommModels.Domain.WeChat.Messages
{
    /// <summary>
    /// 充值成功消息
    /// </summary>
    public class RechargeSuccessfulMessage
    {
        /// <summary>
        /// 交易单号
        /// </summary>
        [WechatMessage("交易单号")]
        public static string TradeOrderNO = "TradeOrderNO";
        /// <summary>
        /// 充值卡号
        /// </summary>
        [WechatMessage("充值卡号")]
        public static string RechargeCardNo = "RechargeCardNo";
        /// <summary>
        /// 充值金额
        /// </summary>
        [WechatMessage("充值金额")]
        public static string RechargeAmount = "RechargeAmount";
        /// <summary>
        /// 赠送金额
        /// </summary>
        [WechatMessage("赠送金额")]
        public static string GivingAmount = "GivingAmount";
        /// <summary>
        /// 账户余额
        /// </summary>
        [WechatMessage("账户余额")]
        public static string AccountBalance = "AccountBalance";
        /// <summary>
        /// 充值时间
        /// </summary>
        [WechatMessage("充值时间")]
        public static string RechargeTime = "RechargeTime";
        /// <summary>
        /// 支付方式
        /// </summary>
        [WechatMessage("支付方式")]
        public static string PaymentMethod = "PaymentMethod";

        /// <summary>
        /// 备注
        /// </summary>
        [WechatMessage("备注(账户余额,积分")]
        public static string Remark = "Remark";
    }
}
