namespace Ixdenex.MiddleWare.Business.CloudPay
{
    /// <summary>
    /// 威有宝统一下单请求参数
    /// </summary>
    public abstract partial class CloudPayRequestBase
    {
        /// <summary>
        /// 租户号
        /// </summary>
        public string tenant_id { get; set; }

        /// <summary>
        /// 门店号
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 门店自编号
        /// </summary>
        public string branch_serial_no { get; set; }

        /// <summary>
        /// 终端号
        /// </summary>
        public string terminal_id { get; set; }

        /// <summary>
        /// 收银员号
        /// </summary>
        public string cashier_no { get; set; }

        /// <summary>
        /// 终端类型
        /// </summary>
        public TerminalType term_type { get; set; }

        /// <summary>
        /// 提交设备类型
        /// </summary>
        public SubmitDeviceType submit_dvc_type { get; set; }

        /// <summary>
        /// 客户端版本号
        /// </summary>
        public string client_vers { get; set; }

        /// <summary>
        /// 禁用结果监控
        /// </summary>
        public bool disable_result_monitor { get; set; }

        /// <summary>
        /// 额外参数
        /// </summary>
        public string extra_params_json { get; set; }

        /// <summary>
        /// CloudPayRequestBase构造。
        /// </summary>
        protected CloudPayRequestBase()
        {
        }
    }

    /// <summary>
    /// 刷脸初始化
    /// </summary>
    public class FacePayInitRequest : CloudPayRequestBase
    {
        /// <summary>
        /// 刷脸类型
        /// </summary>
        public FacePayType facepay_type { get; set; }

        /// <summary>
        /// 商品标题
        /// </summary>
        public string subject { get; set; }

        /// <summary>
        /// 刷脸内容
        /// </summary>
        public string facepay_content { get; set; }
    }

    /// <summary>
    /// 刷脸支付请求
    /// </summary>
    public class FacePayRequest : PayRequest
    {
        /// <summary>
        /// 服务商门店ID
        /// </summary>
        public string mch_id { get; set; }
    }


    /// <summary>
    /// Request for paying by code or face; FacePayRequest extends it with mch_id, so any field
    /// added here also reaches face payments. It carries the shared store, terminal and cashier
    /// details from CloudPayRequestBase, and the abstract base cannot be sent on its own.
    /// </summary>
    public partial class PayRequest : CloudPayRequestBase
    {
        /// <summary>
        /// FacePayInitRequest declares its own facepay_type rather than inheriting this one. A
        /// change to the type or name of this property has to be made in both classes.
        /// </summary>
        public FacePayType facepay_type { get; set; }

        /// <summary>
        /// 自动重试的时候，FlowNo一定要保持不变
        /// </summary>
        public string flow_no { get; set; }

        /// <summary>
        /// 销售单号
        /// </summary>
        public string sheet_no { get; set; }

        /// <summary>
        /// 商品标题
        /// </summary>
        public string subject { get; set; }

        /// <summary>
        /// 商品明细
        /// </summary>
        public string item_str { get; set; }

        /// <summary>
        /// 用户条码
        /// </summary>
        public string user_barcode { get; set; }

        /// <summary>
        /// openid,原生支付宝和微信支付时，扫码枪不支持的场景
        /// </summary>
        public string open_id { get; set; }

        /// <summary>
        /// 支付时间
        /// </summary>
        public string pay_time { get; set; }

        /// <summary>
        /// 实收金额。
        /// </summary>
        public decimal amount { get; set; }
    }

    /// <summary>
    /// CloudPayQueryRequest
    /// </summary>
    public class QueryRequest : CloudPayRequestBase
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
        /// 用户条码
        /// </summary>
        public string user_barcode { get; set; }

        /// <summary>
        /// 支付时间
        /// </summary>
        public string pay_time { get; set; }
    }

    /// <summary>
    /// 退货请求
    /// </summary>
    public partial class RefundRequest : CloudPayRequestBase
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
        /// 退货时间
        /// </summary>
        public string refund_time { get; set; }

        /// <summary>
        /// 实收金额。
        /// </summary>
        public decimal amount { get; set; }

        /// <summary>
        /// 退款金额
        /// </summary>
        public decimal refund_amount { get; set; }
    }
}
