using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.Service.BLL.Alipay
{
    /// <summary>
    /// Members of Config that the Alipay helpers read: switches and the service-provider id are this
    /// store's system options ("1" turns a switch on).
    /// </summary>
    public partial class Config
    {
        /// <summary>Service-provider (ISV) pid sent in extend_params.</summary>
        public static string Ali_pid { get { return GlobalHelper._Global.GetSysOptionValue("ap_pid", ""); } }

        /// <summary>Orders carry the third-party store id text.</summary>
        public static bool Third_id { get { return GlobalHelper._Global.GetSysOptionValue("ap_third_id", "0") == "1"; } }

        /// <summary>Cashier sales send no goods detail.</summary>
        public static bool BPCashierSale { get { return GlobalHelper._Global.GetSysOptionValue("ap_bpcashiersale", "0") == "1"; } }
    }
}
