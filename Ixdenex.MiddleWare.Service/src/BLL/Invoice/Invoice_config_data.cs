namespace Ixdenex.MiddleWare.Service.BLL.Invoice
{
    /// <summary>
    /// One branch's invoice settings (an empty branch_no is the default for every branch); the
    /// InvoiceController picks one per request.
    /// </summary>
    public class Invoice_config_data
    {
        public string branch_no { get; set; }
        public string appid { get; set; }
        /// <summary>The InvoiceType number as text.</summary>
        public string invoice_type { get; set; }
        public string invoice_head_no { get; set; }
        public string invoice_head_name { get; set; }
        public string invoice_org_code { get; set; }
        public string extend_url { get; set; }
        public string cert_file_path { get; set; }
        public string cert_file_pwd { get; set; }
    }
}
