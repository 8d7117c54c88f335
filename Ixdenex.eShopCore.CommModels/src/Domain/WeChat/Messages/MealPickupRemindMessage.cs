namespace Ixdenex.eShopCore.CommModels.Domain.WeChat.Messages
{
    /// <summary>
    /// 取餐提醒
    /// </summary>
    public class MealPickupRemindMessage
    {
        /// <summary>
        /// 商品名称
        /// </summary>
        [WechatMessage("商品名称")]
        public static string ItemName = "ItemName";
        /// <summary>
        /// 取餐状态
        /// </summary>
        [WechatMessage("取餐状态")]
        public static string Status = "Status";
        /// <summary>
        /// 订单编号
        /// </summary>
        [WechatMessage("订单编号")]
        public static string OrderNo = "OrderNo";
        /// <summary>
        /// 门店名称
        /// </summary>
        [WechatMessage("门店名称")]
        public static string ShopName = "ShopName";
        /// <summary>
        /// 门店地址
        /// </summary>
        [WechatMessage("门店地址")]
        public static string ShopAddress = "ShopAddress";
        /// <summary>
        /// 温馨提示
        /// </summary>
        [WechatMessage("温馨提示")]
        public static string Remark = "Remark";
        /// <summary>
        /// 取餐码
        /// </summary>
        [WechatMessage("取餐码")]
        public static string PickCode = "PickCode";
        /// <summary>
        /// 取餐时间
        /// </summary>
        [WechatMessage("取餐时间")]
        public static string PickTime = "PickTime";
        /// <summary>
        /// 点餐时间
        /// </summary>
        [WechatMessage("点餐时间")]
        public static string OrderTime = "OrderTime";
        /// <summary>
        /// 点餐人员
        /// </summary>
        [WechatMessage("点餐人员")]
        public static string PickPersonMobile = "PickPersonMobile";

    }
}
