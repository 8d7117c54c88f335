using System.Collections.Generic;

namespace Ixdenex.Open.Abstract.Invoice
{
    /// <summary>
    /// 开票请求
    /// </summary>
    public class OpenInvoiceRequest : InvoiceRequestBase
    {
        /// <summary>
        /// 开票内容
        /// </summary>
        public OpenInvoiceBody body { get; set; }
    }

    /// <summary>
    /// 开票请求体
    /// </summary>
    public class OpenInvoiceBody : InvoiceBodyBase
    {
        /// <summary>
        /// 开票金额
        /// </summary>
        public string amount { get; set; }
        
        /// <summary>
        /// 开票发送链接的有效期(单位：天)
        /// </summary>
        public string link_expiry_day { get; set; } = "3";

        /// <summary>
        /// 开票项目列表
        /// </summary>
        public List<OpenInvoiceItem> items { get; set; }
    }

    /// <summary>
    /// 开票详情
    /// </summary>
    public class OpenInvoiceItem
    {
        /// <summary>
        /// 货物行编码
        /// </summary>
        public string item_no { get; set; }
        
        /// <summary>
        /// 商品名称
        /// </summary>
        public string item_name { get; set; }
        
        /// <summary>
        /// 规格型号
        /// </summary>
        public string item_size { get; set; }
        
        /// <summary>
        /// 单价
        /// </summary>
        public string real_price { get; set; }
        
        /// <summary>
        /// 数量
        /// </summary>
        public string qty { get; set; }
        
        /// <summary>
        /// 金额
        /// </summary>
        public string amount { get; set; }
        
        /// <summary>
        /// 税率
        /// </summary>
        public string tax { get; set; }
        
        /// <summary>
        /// 税收分类编码
        /// </summary>
        public string item_tax_no { get; set; }
        
        /// <summary>
        /// 单位名称
        /// </summary>
        public string item_unit { get; set; }
    }
}
