using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.Service.BLL.LeShua
{
    /// <summary>
    /// Members of Config that the LeShua helpers read: the gateway keys and addresses are this
    /// store's settings (system options of the same name, empty when unset); the request field names
    /// of the refund query are the callers' names in the gateway's camel case.
    /// </summary>
    public partial class Config
    {
        public static string Key { get { return Option("LeShuaKey"); } }
        public static string privateKey { get { return Option("LeShuaPrivateKey"); } }
        public static string SignKey { get { return Option("LeShuaSignKey"); } }
        public static string SecretKey { get { return Option("LeShuaSecretKey"); } }
        public static string PartnerKey { get { return Option("LeShuaPartnerKey"); } }
        public static string ReportId { get { return Option("LeShuaReportId"); } }
        public static string AgentId { get { return Option("LeShuaAgentId"); } }
        public static string BaseUrl { get { return Option("LeShuaBaseUrl"); } }
        public static string API { get { return Option("LeShuaAPI"); } }

        public const string InfoType = "infoType";
        public const string IntfVer = "intfVer";
        public const string AgentMerchantCode = "agentMerchantCode";
        public const string OrigTradeOrderId = "origTradeOrderId";
        public const string OrigMerRefNo = "origMerRefNo";
        public const string MerchantCode = "merchantCode";
        public const string RefundsQueryRequest = "RefundsQueryRequest";
        public const string IntfVerV322002 = "V3.2.2002";

        private static string Option(string name)
        {
            return GlobalHelper._Global.GetSysOptionValue(name, "");
        }

        /// <summary>
        /// Stand-in for the hidden text table that Config reads by key (GetPulic("1.1....")):
        /// nothing is decoded; each key stands for itself as "#key", a text that equals no real
        /// value (SQL, charset and messages read through it are therefore not usable).
        /// </summary>
        private static string GetPulic(string key)
        {
            return "#" + key;
        }
    }
}
