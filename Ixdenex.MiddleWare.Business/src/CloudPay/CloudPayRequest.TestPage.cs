using Newtonsoft.Json;

namespace Ixdenex.MiddleWare.Business.CloudPay
{
    // The requests as the window's cloud pay test page (FrmCloudPayConfig) fills them before it
    // posts them, as JSON, to the pay relay; the values only the test page sets go out only when
    // set.

    public abstract partial class CloudPayRequestBase
    {
        /// <summary>
        /// 提交设备（测试页所选门店）
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string deviceNo { get; set; }

        /// <summary>
        /// 经云支付提交
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public bool IsCloudPay { get; set; }
    }

    public partial class PayRequest
    {
        /// <summary>
        /// 付款图片
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string payimg { get; set; }
    }

    public partial class RefundRequest
    {
        /// <summary>
        /// 退货单金额
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        public decimal refund_sheet_amount { get; set; }
    }

    /// <summary>
    /// 退款结果查询请求
    /// </summary>
    public class RefundQueryRequest : CloudPayRequestBase
    {
        /// <summary>
        /// 销售单号
        /// </summary>
        public string sheet_no { get; set; }

        /// <summary>
        /// 威有宝交易号
        /// </summary>
        public string trade_no { get; set; }

        /// <summary>
        /// 退货单号
        /// </summary>
        public string refund_sheet_no { get; set; }

        /// <summary>
        /// 退款交易号
        /// </summary>
        public string refund_trade_no { get; set; }

        /// <summary>
        /// 退货时间
        /// </summary>
        public string refund_time { get; set; }
    }

    /// <summary>
    /// The pay relay's reply to the test page: the call's state, and its data (the trade number
    /// of a pay, query or refund).
    /// </summary>
    public class TigerCloudPayResult
    {
        public CloudPayResultState status { get; set; }

        public object data { get; set; }
    }
}
