/*
 * Sends SMS requests by posting a query-style parameter string to a caller-supplied URL, and logs
 * every call with the secret hidden. Each public method builds an appid/appsecret string and masks
 * it for the log before the try block. It then posts the string as UTF-8 through HttpHelper and
 * logs either the response or the exception under the same log titles. On failure SendSms returns
 * a JSON error value, while ListSign and LisTemplat return an empty string, so callers must handle
 * two failure shapes.
 */
using System;
using System.Text;
using Ixdenex.MiddleWare.Business.LogService;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    /// <summary>
    /// 阿里云短信帮助类
    /// </summary>
    public class AliyunSmsHelper
    {
        public static string SendSms(string url, string AppID, string AppSecret, string TemplateParam, string TemplateCode, string SignName)
        {
            string paramJson = string.Format("appid={0}&appsecret={1}&TemplateParam={2}&TemplateCode={3}&SignName={4}",
                AppID, AppSecret, TemplateParam, TemplateCode, SignName);
            // The masked copy is made before the POST, so it is ready for logging in both the
            // success and the exception path.
            string logParam = MaskSecret(paramJson, AppSecret);
            try
            {
                string result = Ixdenex.Global.HttpHelper.PostWebRequest(url, paramJson, System.Text.Encoding.UTF8);
                Logger.WriteTOBPLog("发送短信", "短信发送", string.Format("发送短信的参数：{0}\t发送短信的返回值：{1}", logParam, result));
                return result;
            }
            catch (Exception ex)
            {
                Logger.WriteTOBPLog("发送短信", "短信发送", string.Format("发送短信的参数：{0}\t发送短信的返回值：{1}", logParam, ex.ToString()));
                // The exception text is wrapped as an ("error", text) pair and serialized, so the
                // caller gets a non-empty string describing the failure.
                return Ixdenex.Global.JsonTools.JavaObjectToJson(new Tuple<string, string>("error", ex.ToString()));
            }
        }

        public static string ListSign(string url, string AppID, string AppSecret, string page, string rows,string status, string searchContent)
        {
            string paramJson = string.Format("appid={0}&appsecret={1}&page={2}&rows={3}&status={4}&searchContent={5}",
                AppID, AppSecret, page, rows, status, searchContent);
            string logParam = MaskSecret(paramJson, AppSecret);
            try
            {
                string result = Ixdenex.Global.HttpHelper.PostWebRequest(url, paramJson, System.Text.Encoding.UTF8);
                // This uses the same log titles as SendSms, so list calls appear alongside send
                // calls in the log.
                Logger.WriteTOBPLog("发送短信", "短信发送", string.Format("发送短信的参数：{0}\t发送短信的返回值：{1}", logParam, result));
                return result;
            }
            catch (Exception ex)
            {
                Logger.WriteTOBPLog("发送短信", "短信发送", string.Format("发送短信的参数：{0}\t发送短信的返回值：{1}", logParam, ex.ToString()));
                // An empty string marks failure, and the exception detail exists only in the log.
                return "";
            }
        }

        public static string LisTemplat(string url, string AppID, string AppSecret ,string page, string rows, string status, string tempId)
        {
            string paramJson = string.Format("appid={0}&appsecret={1}&page={2}&rows={3}&status={4}&tempId={5}",
                AppID, AppSecret, page, rows, status, tempId);
            string logParam = MaskSecret(paramJson, AppSecret);
            try
            {
                string result = Ixdenex.Global.HttpHelper.PostWebRequest(url, paramJson, System.Text.Encoding.UTF8);
                Logger.WriteTOBPLog("发送短信", "短信发送", string.Format("发送短信的参数：{0}\t发送短信的返回值：{1}", logParam, result));
                return result;
            }
            catch (Exception ex)
            {
                Logger.WriteTOBPLog("发送短信", "短信发送", string.Format("发送短信的参数：{0}\t发送短信的返回值：{1}", logParam, ex.ToString()));
                return "";
            }
        }

        /// <summary>
        /// For example, secret "abc" turns "appid=1&amp;appsecret=abc&amp;page=2" into
        /// "appid=1&amp;appsecret=******&amp;page=2".
        /// </summary>
        private static string MaskSecret(string paramJson, string secret)
        {
            // Without this guard, an empty secret would match the bare "appsecret=" key and insert
            // asterisks after it.
            if (string.IsNullOrEmpty(secret))
            {
                return paramJson;
            }
            return paramJson.Replace("appsecret=" + secret, "appsecret=******");
        }
    }
}
