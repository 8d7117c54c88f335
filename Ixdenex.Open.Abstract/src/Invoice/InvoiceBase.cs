namespace Ixdenex.Open.Abstract.Invoice
{
    /// <summary>
    /// The request's tenant, timestamp and sign sit beside its body, not inside it.
    /// </summary>
    public abstract class InvoiceRequestBase
    {
        /// <summary>
        /// 商户号
        /// </summary>
        public string tenant_id { get; set; }

        /// <summary>
        /// 时间，格式：yyyy-MM-dd HH:mm:ss
        /// </summary>
        public string timestamp { get; set; }

        /// <summary>
        /// 签名
        /// </summary>
        public string sign { get; set; }
    }

    public abstract class InvoiceBodyBase
    {
        /// <summary>
        /// 发票类型,1：增值税电子发票（百望）
        /// </summary>
        public InvoiceType invoice_type { get; set; }

        /// <summary>
        /// 服务商请求流水号
        /// </summary>
        public string mch_invoice_no { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public string order_no { get; set; }
    }

    /// <summary>
    /// An unset invoice_type holds 0, which names no member here.
    /// </summary>
    public enum InvoiceType
    {
        Baiwang = 1,
        // The kinds the middleware service's invoice module (InvoiceController) tells apart: E goes
        // through the extended online service, G through the local tool. Their numbers are not
        // known; they follow the highest.
        E = 2,
        G = 3,
    }
}
