namespace Ixdenex.Open.Abstract.Invoice
{
    /// <summary>
    /// 获取发票内容和查询红冲结果请求
    /// </summary>
    public class QueryInvoiceRequest : InvoiceRequestBase
    {
        /// <summary>
        /// 实际请求内容
        /// </summary>
        public QueryInvoiceBody body { get; set; }
    }

    /// <summary>
    /// 获取发票内容和查询红冲结果请求体
    /// </summary>
    public class QueryInvoiceBody : InvoiceBodyBase
    {
    }
}
