/*
 * Charges a face-payment order against a remote service and stores captured face images as JPEG
 * files. FacePay checks its inputs, reads the service address from the system options, and signs a
 * millisecond timestamp with ShA1Signature. It then posts the order and image as JSON through
 * DoPost and maps the reply's resultCode to a JSON result carrying status and msg. SaveBase64ToPic
 * works on its own, writing a base64 image under the Images folder.
 */
namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using Ixdenex.Global;
    using Ixdenex.MiddleWare.Business.LogService;
    using System.Drawing;
    using System.Text;
    using System.Security.Cryptography;

    public class RlxfsourceHelper
    {
        /// <summary>
        /// Holds the Unix epoch as a tick count, not milliseconds; CurrentTimeMillis subtracts it
        /// from the current UTC ticks.
        /// </summary>
        private static long Jan1st1970Ms = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks;

        /// <summary>
        /// The option lookup tries this exact key first, then its upper-case form.
        /// </summary>
        private const string FacePayUrlKey = "FacePayUrl";

        /// <summary>
        /// 人脸支付扣款
        /// </summary>
        /// <param name="orderNo"></param>
        /// <param name="deviceNo"></param>
        /// <param name="amount"></param>
        /// <param name="base64"></param>
        /// <returns></returns>
        public static string FacePay(string orderNo, string deviceNo, string amount, string base64)
        {
            try
            {
                #region 参数验证
                if (string.IsNullOrEmpty(orderNo))
                {
                    return JsonTools.JavaObjectToJson(new { status = false, msg = "订单号为空！" });
                }
                if (string.IsNullOrEmpty(deviceNo))
                {
                    return JsonTools.JavaObjectToJson(new { status = false, msg = "设备号为空！" });
                }
                if (string.IsNullOrEmpty(base64))
                {
                    return JsonTools.JavaObjectToJson(new { status = false, msg = "请拍摄用户人脸！" });
                }
                if (string.IsNullOrEmpty(amount))
                {
                    return JsonTools.JavaObjectToJson(new { status = false, msg = "金额为空！" });
                }
                else
                {
                    decimal s;
                    // If parsing fails, s stays 0, so "abc" is rejected just like "0" or "-5";
                    // "12.50" passes. The service still receives the original amount string, not
                    // s.
                    decimal.TryParse(amount, out s);
                    if (s <= 0)
                    {
                        return JsonTools.JavaObjectToJson(new { status = false, msg = "金额格式不正确！" });
                    }
                }
                #endregion

                //记录日志
                Logger.WriteTOBPLog("TOBPLog", "TOBPLog", string.Format("订单扣款，入参：orderNo={0},deviceNo={1},amount={2}", orderNo, deviceNo, amount));

                //读取接口地址
                string interfaceUrl = "";
                // If the options are missing or hold no usable value under either key form,
                // interfaceUrl stays empty and the call stops with a "not configured" result.
                var options = GlobalHelper._Global.GetSysOptionValuesByKeys(new string[] { FacePayUrlKey });
                if (options != null && options.Count > 0)
                {
                    options.TryGetValue(FacePayUrlKey, out interfaceUrl);
                    if (string.IsNullOrEmpty(interfaceUrl))
                    {
                        options.TryGetValue(FacePayUrlKey.ToUpper(), out interfaceUrl);
                    }
                }
                if (string.IsNullOrEmpty(interfaceUrl))
                {
                    Logger.WriteTOBPLog("TOBPLog", "TOBPLog", "人脸支付接口地址未配置");
                    return JsonTools.JavaObjectToJson(new { status = false, msg = "人脸支付接口地址未配置！" });
                }

                string pk = "YOUR_PUBLIC_KEY";
                // The same ts goes into the body, the query string and the signature input, so all
                // three always match.
                long ts = CurrentTimeMillis();

                var d = new { orderNo = orderNo.Trim(), deviceNo = deviceNo.Trim(), amount = amount, ts = ts.ToString(), pic = base64 };
                // The signature is the lowercase hex SHA-1 of the key text followed by the
                // timestamp digits; with ts = 1000 the input is pk + "1000".
                string sign = ShA1Signature(pk + ts, null);
                var strJson = JsonConvert.SerializeObject(d);

                if (!interfaceUrl.StartsWith("http"))
                {
                    interfaceUrl = string.Format("http://{0}", interfaceUrl);
                }
                // ts is all digits and sign is hex, so the query needs no URL escaping.
                string url = string.Format("{0}/2.0/appBaseImg/payImg.do?ts={1}&sign={2}", interfaceUrl, ts, sign);

                string strResult = DoPost(url, strJson);

                // Leaves out pic so the base64 image does not end up in the log.
                var logJson = JsonConvert.SerializeObject(new { orderNo = orderNo.Trim(), deviceNo = deviceNo.Trim(), amount = amount, ts = ts.ToString() });

                //记录日志
                Logger.WriteTOBPLog("TOBPLog", "TOBPLog", string.Format("url={0},strJson={1},strResult={2}", url, logJson, strResult));

                string result;
                var facePayResult = JsonConvert.DeserializeObject<FacePayResult>(strResult);
                // Only a resultCode of "8000" counts as success; any other code becomes a failure
                // carrying the service's resultMsg, or an empty text when that is null.
                if (facePayResult.resultCode.Equals("8000"))
                {
                    result = JsonTools.JavaObjectToJson(new { status = true, msg = "交易信息推送成功" });
                }
                else
                {
                    result = JsonTools.JavaObjectToJson(new { status = false, msg = "交易信息推送失败：" + (facePayResult.resultMsg ?? "") });
                }

                //记录日志
                Logger.WriteTOBPLog("TOBPLog", "TOBPLog", string.Format("交易信息推送结果：{0}", result));

                return result;
            }
            catch (Exception ex) 
            {
                // Catches network, HTTP and JSON parsing errors from DoPost and deserialization,
                // so callers always get a JSON result.
                return JsonTools.JavaObjectToJson(new { status = false, msg = "交易信息推送失败：" + ex.ToString() });
            }
        }

        public static long CurrentTimeMillis()
        {
            // Integer division by 10000 ticks per millisecond truncates; for example, 25,000 ticks
            // past the epoch gives 2 ms.
            return (DateTime.UtcNow.Ticks - Jan1st1970Ms) / TimeSpan.TicksPerMillisecond;
        }

        /// <summary>
        /// Writes Images/{orderNo}.jpg relative to the current working directory. Any failure, such
        /// as bad base64, unreadable image data or a missing folder, is logged and not thrown.
        /// </summary>
        public static void SaveBase64ToPic(string orderNo, string base64)
        {
            try
            {
                string path2 = string.Format("Images/{0}.jpg", orderNo);
                // Adds a trailing separator so that a sibling folder such as "ImagesX" does not
                // pass the prefix check below.
                string imageDir = Path.GetFullPath("Images").TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string fullPath = Path.GetFullPath(path2);
                // Refuses an orderNo that resolves outside Images, such as "../x", which would
                // otherwise write the file elsewhere.
                if (!fullPath.StartsWith(imageDir, StringComparison.OrdinalIgnoreCase))
                {
                    Logger.WriteTOBPLog("TOBPLog", "TOBPLog", string.Format("base64to img fail,===invalid orderNo {0}", orderNo));
                    return;
                }

                byte[] arr = Convert.FromBase64String(base64);
                MemoryStream ms = new MemoryStream(arr);

                // Decoding through System.Drawing lets any format it can read be saved below as
                // JPEG.
                var img = System.Drawing.Image.FromStream(ms);
                // An earlier image for the same order number is replaced.
                if (File.Exists(path2))
                    File.Delete(path2);//删除文件

                img.Save(path2, System.Drawing.Imaging.ImageFormat.Jpeg);//保存文件
                ms.Close();
            }
            catch (Exception e)
            {
                Logger.WriteTOBPLog("TOBPLog", "TOBPLog", string.Format("base64to img fail,==={0}", e.ToString()));
            }
        }

        /// <summary>
        /// SHA1算法
        /// </summary>
        /// <param name="str"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        public static string ShA1Signature(string str, Encoding encoding = null)
        {
            if (encoding == null)
                encoding = Encoding.UTF8;
            byte[] buffer = encoding.GetBytes(str);
            var builder = new StringBuilder();
            // SHA-1 gives 20 bytes, so the result is always 40 hex characters.
            var bytes = SHA1.Create().ComputeHash(buffer);
            for (var i = 0; i < bytes.Length; i++)
            {
                var b = bytes[i];
                builder.Append(b.ToString("x2"));
            }
            return builder.ToString();
        }

        /// <summary>
        /// http 请求接口
        /// </summary>
        /// <param name="url"></param>
        /// <param name="paramData"></param>
        /// <param name="headDict"></param>
        /// <returns></returns>
        public static string DoPost(string url, string paramData, Dictionary<string, string> headDict = null)
        {

            HttpWebRequest req = null;
            HttpWebResponse rsp = null;
            Stream reqStream = null;
            System.Text.Encoding encoding = System.Text.Encoding.UTF8;
            try
            {
                req = (HttpWebRequest)WebRequest.Create(new Uri(url));
                req.Method = "POST";
                if (headDict != null)
                {
                    foreach (var kv in headDict)
                    {
                        req.Headers.Add(kv.Key, kv.Value);
                    }
                }
                byte[] postData = encoding.GetBytes(paramData);
                req.ContentType = "application/json";
                req.UserAgent = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 5.2; Trident/4.0; .NET4.0C; .NET4.0E)";
                req.KeepAlive = true;
                // Uses the byte count, not the string length, because UTF-8 encodes non-ASCII
                // characters in several bytes.
                req.ContentLength = postData.Length;
                reqStream = req.GetRequestStream();
                reqStream.Write(postData, 0, postData.Length);
                reqStream.Close();
                rsp = (HttpWebResponse)req.GetResponse();
                TextReader tr = new StreamReader(rsp.GetResponseStream(), encoding);
                string result = tr.ReadToEnd();
                tr.Close();
                req.Abort();
                rsp.Close();
                reqStream.Close();
                return result;
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        /// <summary>
        /// Holds the two fields read from the service reply, matched by JSON property name.
        /// </summary>
        public class FacePayResult
        {
            public string resultCode { get; set; }
            public string resultMsg { get; set; }
        }
    }
}
