using Newtonsoft.Json;

namespace Ixdenex.MiddleWare.Business.CloudPay
{
    // The requests as the window's cloud pay test page (FrmCloudPayConfig) fills them before it
    // posts them, as JSON, to the pay relay. The names it gives the store, terminal, cashier and
    // user's code hand on to the fields the requests carry them in, so the JSON keeps those
    // names; the values only the test page sets go out only when set.

    public abstract partial class CloudPayRequestBase
    {
        /// <summary>租户号 (tenant_id)</summary>
        [JsonIgnore]
        public string tenantId { get { return tenant_id; } set { tenant_id = value; } }

        /// <summary>门店自编号 (branch_serial_no)</summary>
        [JsonIgnore]
        public string branch_serialno { get { return branch_serial_no; } set { branch_serial_no = value; } }

        /// <summary>POS机号，即终端号 (terminal_id)</summary>
        [JsonIgnore]
        public string pos_no { get { return terminal_id; } set { terminal_id = value; } }

        /// <summary>收银员号 (cashier_no)</summary>
        [JsonIgnore]
        public string cashier { get { return cashier_no; } set { cashier_no = value; } }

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
        /// <summary>用户条码 (user_barcode)</summary>
        [JsonIgnore]
        public string barcode { get { return user_barcode; } set { user_barcode = value; } }

        /// <summary>
        /// 付款图片
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string payimg { get; set; }
    }

    public partial class QueryRequest
    {
        /// <summary>用户条码 (user_barcode)</summary>
        [JsonIgnore]
        public string barcode { get { return user_barcode; } set { user_barcode = value; } }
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
