namespace Ixdenex.eShopCore.CommModels.Domain.WeChat.Messages
{
    /// <summary>
    /// 订单自提通知
    /// </summary>
    public class OrderPickupNoticeMessage
    {
        /// <summary>
        /// 状态
        /// </summary>
        [WechatMessage("状态")]
        public static string Status = "Status";
        /// <summary>
        /// 订单编号
        /// </summary>
        [WechatMessage("订单编号")]
        public static string OrderNo = "OrderNo";
        /// <summary>
        /// 自提门店
        /// </summary>
        [WechatMessage("自提门店")]
        public static string PickupShop = "PickupShop";
        /// <summary>
        /// 门店地址
        /// </summary>
        [WechatMessage("门店地址")]
        public static string ShopAddress = "ShopAddress";
        /// <summary>
        /// 备注
        /// </summary>
        [WechatMessage("备注")]
        public static string Remark = "Remark";
        /// <summary>
        /// 提货码
        /// </summary>
        [WechatMessage("提货码")]
        public static string PickCode = "PickCode";
        /// <summary>
        /// 提货时间
        /// </summary>
        [WechatMessage("提货时间")]
        public static string PickTime = "PickTime";
        /// <summary>
        /// 联系电话
        /// </summary>
        [WechatMessage("联系电话")]
        public static string ContactNumber = "ContactNumber";
    }
}
