namespace Ixdenex.eShopCore.CommModels.Domain.WeChat.Messages
{
    /// <summary>
    /// 积分变动消息通知
    /// </summary>
    public class IntegralChangedMessage
    {
        /// <summary>
        /// 账户名称
        /// </summary>
        [WechatMessage("账户名称")]
        public static string AccountName = "AccountName";
        /// <summary>
        /// 变动原因
        /// </summary>
        [WechatMessage("变动原因")]
        public static string ChangeCause = "ChangeCause";
        /// <summary>
        /// 变动时间
        /// </summary>
        [WechatMessage("变动时间")]
        public static string ChangeTime = "ChangeTime";
        /// <summary>
        /// 积分变动值
        /// </summary>
        [WechatMessage("积分变动值")]
        public static string ChangeValue = "ChangeValue";
        /// <summary>
        /// 积分总额
        /// </summary>
        [WechatMessage("积分总额")]
        public static string TotalIntegral = "TotalIntegral";
    }
}
