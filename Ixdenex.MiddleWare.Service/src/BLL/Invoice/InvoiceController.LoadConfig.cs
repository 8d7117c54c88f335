namespace Ixdenex.MiddleWare.Service.BLL.Invoice
{
    /// <summary>
    /// The invoice settings that Start loads come from the SaaS invoice cloud (host), which is not
    /// reachable from here: this stand-in loads none, so invoicing stays closed (invoice_flag false)
    /// and every SendInvoic answers the failure with error_msg.
    /// </summary>
    public static partial class InvoiceController
    {
        private static void LoadInvoiceConfig()
        {
            configs.Clear();
            invoice_flag = false;
            error_msg = "发票服务不可用";
            Ixdenex.MiddleWare.Business.LogService.Logger.WriteTOBPLog("发票接口", "发票配置", error_msg);
        }
    }
}
