namespace Ixdenex.eShopCore.CommModels.Domain.YunLaba
{
    /// <summary>
    /// Order cancellation push, signed in source, with the cancel reason.
    /// </summary>
    public class YunLabaOrderCancelPushRequest
    {
        /// <summary>
        /// hmac签名字符串
        /// </summary>
        public string source { get; set; }

        /// <summary>
        /// 在云拉吧系统的门店编号
        /// </summary>
        public string shop_id { get; set; }

        /// <summary>
        /// 订单编号
        /// </summary>
        public string order_id { get; set; }

        /// <summary>
        /// 取消订单的原因
        /// </summary>
        public string cancel_reason { get; set; }
    }
}
