namespace Ixdenex.eShopCore.CommModels.Domain.YunLaba
{
    /// <summary>
    /// Order reminder pushed by the delivery platform; source holds the HMAC signature to verify.
    /// </summary>
    public class YunLabaOrderRemindPushRequest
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
    }
}
