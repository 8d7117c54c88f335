/*
 * Three public lookups (member query, point consumption and payment lookup) each follow the same
 * path. Each checks its arguments, uses a fixed default endpoint when url is empty, and appends
 * the escaped values plus a constant xmlSign of "1" to the query string. It then POSTs through
 * HttpRequest and logs the URL and response. A response containing both "error" and "uuid" is
 * returned as is; anything else is wrapped in a JSON object with error -1. HttpRequest returns the
 * exception text instead of throwing, so network failures reach that wrapping path as message
 * text.
 */
using System;
using System.IO;
using System.Net;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business.LogService;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    /// <summary>
    /// 乐刷支付方法
    /// </summary>
    public class LCJFPayHelper
    {
        /// <summary>
        /// 乐刷会员查询
        /// </summary>
        public static string FindPeoplePoint(string qrCode,string url)
        {
            if (string.IsNullOrEmpty(qrCode))
            {
                return JsonTools.JavaObjectToJson(new { error = -1, msg = "会员卡号不能为空" });
            }
            if (string.IsNullOrEmpty(url))
            {
                url = "http://imall.lepass.cn/api/secondary/person/search-info";
            }
            // Parameters travel in the query string and the request has no body; escaping turns a
            // code such as "a b&c" into "a%20b%26c" so it cannot split the query.
            url = string.Format("{0}?xmlStr={1}&xmlSign={2}", url, Uri.EscapeDataString(qrCode), "1");
            string data="";
            data = HttpRequest(url, contentType: "application/x-www-form-urlencode", method: "POST");
            Logger.WriteTOBPLog("接口返回", "乐刷会员查询接口", string.Format("url:{0},data:{1}", url, data));
            // This is a substring test, not a JSON parse, so any response text containing both
            // words anywhere is passed back unchanged.
            if (data.Contains("error") && data.Contains("uuid"))
            {
                return data;
            }
            return JsonTools.JavaObjectToJson(new { error = -1, msg = string.Format("会员余额查询失败:{0}", data ?? "") });
        }

        /// <summary>
        /// 乐刷积分消费
        /// </summary>
        /// <param name="shopId">门店编号</param>
        /// <param name="orderId">订单号</param>
        /// <param name="cardNo">会员卡号</param>
        /// <param name="point">消费积分</param>
        public static string ConsumerPoint(string shopId, string orderId, string cardNo, string point, string url)
        {
            if (string.IsNullOrEmpty(shopId))
            {
                return JsonTools.JavaObjectToJson(new { error = -1, msg = "门店编号不能为空" });
            }
            if (string.IsNullOrEmpty(orderId))
            {
                return JsonTools.JavaObjectToJson(new { error = -1, msg = "订单号不能为空" });
            }
            if (string.IsNullOrEmpty(cardNo))
            {
                return JsonTools.JavaObjectToJson(new { error = -1, msg = "会员卡号不能为空" });
            }
            
            // The point value only has to parse as an int: "12.5" or "abc" is rejected here. The
            // original string, not parsed value, is what goes into the URL, so " 12" passes and is
            // sent as "%2012".
            int parmbb = 0;
            if (!int.TryParse(point, out parmbb))
            {
                return JsonTools.JavaObjectToJson(new { error = -1, msg = "消费积分不为数值" });
            }
            if (string.IsNullOrEmpty(url))
            {
                url = "http://imall.lepass.cn/api/secondary/member/consumption-point";
            }
            url = string.Format("{0}?shopId={1}&orderId={2}&cardNo={3}&point={4}&xmlSign={5}", url, Uri.EscapeDataString(shopId), Uri.EscapeDataString(orderId), Uri.EscapeDataString(cardNo), Uri.EscapeDataString(point), "1");
            string data = "";
            data = HttpRequest(url, contentType: "application/x-www-form-urlencode", method: "POST");
            Logger.WriteTOBPLog("接口返回", "乐刷会员积分消费接口", string.Format("url:{0},data:{1}", url, data));
            if (data.Contains("error") && data.Contains("uuid"))
            {
                return data;
            }
            return JsonTools.JavaObjectToJson(new { error = -1, msg = string.Format("会员余额查询失败:{0}", data ?? "") });
        }

        /// <summary>
        /// 乐刷支付查询
        /// </summary>
        /// <param name="orderId">订单号/payId/记录id(三选一，首选订单号然后再payId最后记录id)</param>
        public static string FindPayRecord(string orderId, string url)
        {
            if (string.IsNullOrEmpty(orderId))
            {
                return JsonTools.JavaObjectToJson(new { error = -1, msg = "订单号不能为空" });
            }
            if (string.IsNullOrEmpty(url))
            {
                url = "http://imall.lepass.cn/api/secondary/payment/search-payNoOrRecordId";
            }
            // Whatever identifier the caller passes is always sent under the orderId parameter
            // name.
            url = string.Format("{0}?orderId={1}&xmlSign={2}", url, Uri.EscapeDataString(orderId), "1");
            string data = "";
            data = HttpRequest(url, contentType: "application/x-www-form-urlencode", method: "POST");
            Logger.WriteTOBPLog("接口返回", "乐刷会员积分消费接口", string.Format("url:{0},data:{1}", url, data));
            if (data.Contains("error") && data.Contains("uuid"))
            {
                return data;
            }
            return JsonTools.JavaObjectToJson(new { error = -1, msg = string.Format("会员余额查询失败:{0}", data ?? "") });
        }



        /// <summary>
        /// formUrl is cast to string inside the try, so passing a non-string ends up as returned
        /// exception text rather than a thrown error.
        /// </summary>
        private static string HttpRequest(object formUrl, string contentType = "application/x-www-form-urlencode", string method = "GET")
        {
            try
            {
                var cookieContainer = new CookieContainer();
                // This assignment is process-wide and is repeated on every call, so it also
                // affects other requests made through ServicePointManager in the same process.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
                HttpWebRequest request = WebRequest.Create((string)formUrl) as HttpWebRequest;
                request.ContentType = contentType;
                request.Method = method;
                request.KeepAlive = false;
                request.AllowAutoRedirect = true;
                // A fresh container per call keeps cookies set during redirects for this single
                // request only; nothing carries over between calls.
                request.CookieContainer = cookieContainer;
                // GetResponse throws WebException for non-success status codes, so those responses
                // reach the catch block and their body is not read.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    using (var reader = new StreamReader(response.GetResponseStream()))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            catch (Exception ex)
            {

                // The full exception text, including stack trace, becomes the return value, and
                // callers then log it and embed it in their failure message.
                return ex.ToString();
            }
        }
    }
}
