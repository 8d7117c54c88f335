namespace Ixdenex.Open.Abstract.Invoice
{
    /// <summary>
    /// 获取电子税局登录地址请求
    /// </summary>
    public class EtaxUserUrlRequest : InvoiceRequestBase
    {
        /// <summary>
        /// 实际请求内容
        /// </summary>
        public EtaxUserUrlBody body { get; set; }
    }

    /// <summary>
    /// 获取电子税局登录地址请求体
    /// </summary>
    public class EtaxUserUrlBody : InvoiceBodyBase
    {
    }
}
