namespace Ixdenex.Open.Abstract.Invoice
{
    /// <summary>
    /// 发票红冲申请请求
    /// </summary>
    public class RedInvoiceRequest : InvoiceRequestBase
    {
        /// <summary>
        /// 实际开票内容
        /// </summary>
        public RedInvoiceBody body { get; set; }
    }

    /// <summary>
    /// 发票红冲申请请求体
    /// </summary>
    public class RedInvoiceBody : InvoiceBodyBase
    {
        /// <summary>
        /// 红冲原因
        /// </summary>
        public string red_reason { get; set; }
    }
}
