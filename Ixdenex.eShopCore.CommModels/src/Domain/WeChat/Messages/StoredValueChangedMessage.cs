namespace Ixdenex.eShopCore.CommModels.Domain.WeChat.Messages
{
    /// <summary>
    /// 储值变动消息通知
    /// </summary>
    public class StoredValueChangedMessage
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
        /// 变动金额
        /// </summary>
        [WechatMessage("变动金额")]
        public static string ChangeValue = "ChangeValue";
        /// <summary>
        /// 账户余额
        /// </summary>
        [WechatMessage("账户余额")]
        public static string TotalAmout = "TotalAmout";
    }
}
