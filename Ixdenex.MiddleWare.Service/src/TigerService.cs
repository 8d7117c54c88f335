using System;

namespace Ixdenex.MiddleWare.Service
{
    /// <summary>
    /// Stand-in for the maker's WeChat-vip cloud service (WcfTigerService), which keeps the notices
    /// sent to a store's WeChat members: not reachable from here, so the call fails and the
    /// operation answers its own failure ("异常").
    /// </summary>
    internal static class TigerService
    {
        public static void WxVip_SaveNotice(string sendType, string branchNo, string vipNo, string flowNo, decimal amount, decimal integral, string time, string other1, string other2, string other3, string other4)
        {
            throw new InvalidOperationException("WeChat vip cloud not available");
        }

        /// <summary>The JSON of a request's form body (SendovoparkData).</summary>
        internal static class JsonHelper
        {
            public static object ConvertJson(string formText)
            {
                var fields = System.Web.HttpUtility.ParseQueryString(formText ?? "");
                var dict = new System.Collections.Generic.Dictionary<string, string>();
                foreach (string key in fields.AllKeys)
                    if (key != null) dict[key] = fields[key];
                return Newtonsoft.Json.JsonConvert.SerializeObject(dict);
            }
        }
    }
}
