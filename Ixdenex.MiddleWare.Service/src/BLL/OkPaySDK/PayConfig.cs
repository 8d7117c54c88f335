/*
 * Holds the payment account settings as public static fields that the static constructor fills
 * from system options, so they are read once, before first use, and keep those values unless other
 * code assigns them.
 */
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.Service.BLL.OkPaySDK
{
    public class PayConfig
    {
        /// <summary>
        /// 商户号
        /// </summary>
        public static string clientNo;

        /// <summary>
        /// 商户KEY
        /// </summary>
        public static string clientKey;

        /// <summary>
        /// 该商户在欧科的商户号
        /// </summary>
        public static string merchantId;

        /// <summary>
        ///欧科的地址
        /// </summary>
        public static string MainUrl;

        /// <summary>
        /// 日志级别，0调试，1警告，2错误
        /// </summary>
        public const int LOG_LEVENL = 0; //如果只需要关键的错误日志，修改为2

        /// <summary>
        /// Runs once, before any of the static fields is first accessed.
        /// </summary>
        static PayConfig()
        {
            merchantId = GlobalHelper._Global.GetSysOptionValue("OKPAY_merchantId", "");
            MainUrl = GlobalHelper._Global.GetSysOptionValue("OKPAY_MainUrl", "");
            clientNo = GlobalHelper._Global.GetSysOptionValue("OKPAY_clientno", "");
            clientKey = GlobalHelper._Global.GetSysOptionValue("OKPAY_clientKey", "");
        }
    }
}
