using System;
using Ixdenex.MiddleWare.Business;

// Pay-helper support that the BLL pay files call by these names, with only the members they call.
namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>System variables of the pay helpers: fixed protocol values, and the settings of
    /// this store that the Alipay gateway needs (read from the system options).</summary>
    public static class RainbowSysVariable
    {
        /// <summary>Key of the head-office entry in the token maps.</summary>
        public const string DefaultBranch = "";

        public static class Alipay
        {
            public const string APCharset = "utf-8";
            public const string APSignType = "RSA2";
            public const string APMethodVersion = "1.0";

            public static string APIGatewayUrl
            {
                get { return GlobalHelper._Global.GetSysOptionValue("apgatewayurl", ""); }
            }

            public static string APAPPID
            {
                get { return GlobalHelper._Global.GetSysOptionValue("apappid", ""); }
            }
        }
    }

    /// <summary>Log layout and messages of the pay helpers.</summary>
    public static class PayHelper
    {
        /// <summary>Width of the captions in a pay log block.</summary>
        public const int PadLen = 24;

        public static string ExceptionMessage(string detail, string action = "")
        {
            Ixdenex.MiddleWare.Business.LogService.Logger.WritePayLog(action, detail);
            return action + "异常，请稍后查询";
        }

        public static void Outbox(string title, string log)
        {
            Ixdenex.MiddleWare.Business.LogService.Logger.WritePayLog(title, log);
        }
    }
}

namespace Ixdenex.MiddleWare.Service.BLL.OkPaySDK
{
    /// <summary>Log of the OKPay calls, into the pay log.</summary>
    public static class OKLog
    {
        public static void Debug(string title, string msg)
        {
            Ixdenex.MiddleWare.Business.LogService.Logger.WritePayLog(title, msg);
        }

        public static void Error(string title, string msg)
        {
            Ixdenex.MiddleWare.Business.LogService.Logger.WriteErrorLog(title, msg);
        }
    }
}
