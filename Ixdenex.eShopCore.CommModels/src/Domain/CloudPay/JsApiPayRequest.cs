namespace Ixdenex.eShopCore.CommModels.Domain.CloudPay
{
    /// <summary>
    /// 微信/支付宝支付请求包
    /// </summary>
    public class JsApiPayRequest : CloudPayRequestBase
    {
        /// <summary>
        /// 单据号（必选）
        /// </summary>
        public string sheet_no { get; set; }

        /// <summary>
        /// 标题标识（必选）
        /// </summary>
        public string subject { get; set; }

        /// <summary>
        /// 商品信息(非必选)
        /// </summary>
        public string item_str { get; set; }

        /// <summary>
        /// 渠道请求来源（必选）
        /// </summary>
        public request_channel reqeust_channel { get; set; }

        /// <summary>
        /// 应用Id（必选）
        /// </summary>
        public string app_id { get; set; }

        /// <summary>
        /// 子商户应用Id（非必选）
        /// </summary>
        public string sub_app_id { get; set; }

        /// <summary>
        /// OPEN_ID（必选）
        /// </summary>
        public string open_id { get; set; }

        /// <summary>
        /// 交易时间（非必选，如果未指定将用服务器时间）
        /// </summary>
        public string pay_time { get; set; }

        /// <summary>
        /// 花呗分期数（非必选）
        /// </summary>
        public int fq_pay { get; set; }

        /// <summary>
        /// 订单失效时间，单位分钟（非必选）
        /// </summary>
        public int order_expiration { get; set; }

        /// <summary>
        /// 交易金额，单位元（必须大于0）
        /// </summary>
        public decimal amount { get; set; }

        /// <summary>
        /// 是否使用企业支付，默认为 false
        /// </summary>
        public bool b2b_flag { get; set; }

        /// <summary>
        /// 客户端访问令牌
        /// </summary>
        public string access_token { get; set; }

        /// <summary>
        /// 额外参数JSON格式传入
        /// </summary>
        public string extra_params_json { get; set; }
    }
}
