namespace Ixdenex.eShopCore.CommModels.Domain.WeChat.Messages
{
    /// <summary>
    /// 支付成功通知消息
    /// </summary>
    public class PaymentSuccessfulMessage
    {
        /// <summary>
        /// 订单号
        /// </summary>
        [WechatMessage("订单号")]
        public static string OrderNo = "OrderNo";
        /// <summary>
        /// 订单金额
        /// </summary>
        [WechatMessage("订单金额")]
        public static string Amount = "Amount";
        /// <summary>
        /// 获得积分
        /// </summary>
        [WechatMessage("获得积分")]
        public static string GetIntegral = "GetIntegral";
        /// <summary>
        /// 商品名称
        /// </summary>
        [WechatMessage("商品名称")]
        public static string ItemName = "ItemName";
        /// <summary>
        /// 下单门店
        /// </summary>
        [WechatMessage("下单门店")]
        public static string OrderShop = "OrderShop";
        /// <summary>
        /// 支付金额
        /// </summary>
        [WechatMessage("支付金额")]
        public static string PayAmount = "PayAmount";
        /// <summary>
        /// 会员名称
        /// </summary>
        [WechatMessage("会员名称")]
        public static string MemberName = "MemberName";
        /// <summary>
        ///  订单总价
        /// </summary>
        [WechatMessage("订单总价")]
        public static string TotalOrderPrice = "TotalOrderPrice";

        /// <summary>
        /// 客服电话
        /// </summary>
        [WechatMessage("客服电话")]
        public static string CustomerServiceTelephone = "CustomerServiceTelephone";
        /// <summary>
        /// 支付方式
        /// </summary>
        [WechatMessage("支付方式")]
        public static string PayType = "PayType";
        /// <summary>
        /// 支付时间
        /// </summary>
        [WechatMessage("支付时间")]
        public static string PayTime = "PayTime";
    }
}
