/*
 * Builds signed form requests for a payment gateway, posts them over HTTP and checks the signed
 * JSON replies. The five calls are barcode payment, JSAPI payment, order query, refund and refund
 * query, and all of them take the same path. Fixed request fields are sorted and joined as
 * key=value pairs, and a biz_content dictionary is serialized to JSON. Sign signs "biz_content="
 * plus that JSON plus "&" plus the pairs, and the URL-encoded form is posted. The reply's named
 * response object is re-serialized, checked by Verify against the reply's sign field, and its code
 * and status are mapped onto a TigerPayResult. The only shared state is the static certificate
 * buffers and password, which Sign and Verify read on every call.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web;
using MiteDor.Console.Models;
using MiteDor.Console.model;
using MiteDor.Console.Utility;

namespace MiteDor.Console.Pay
{
    /// <summary>
    /// Holds no instance or mutable static state: each public method builds, signs and sends its
    /// own request and turns every outcome, exceptions included, into a TigerPayResult.
    /// </summary>
    class YsePayHelper
    {

        /// <summary>
        /// Parses a goods string into anonymous line items for the goods_detail field. Items are
        /// separated by the two-character sequence backslash-n and fields by backslash-t, not by
        /// real newline or tab characters. Both are first turned into '^' before splitting, so a
        /// '^' already in the data also splits. Example: "A1\tMilk\t2.0\t3.5" (with literal
        /// backslashes) gives goods_id "A1", goods_name "Milk", quantity 2 and price 3.5.
        /// </summary>
        private static object GetItem(string item_str)
        {
            try
            {
                // Null or empty input returns an empty string, not an empty list, so the caller
                // serializes goods_detail as "" in that case.
                if (string.IsNullOrEmpty(item_str))
                {
                    return "";
                }

                string[] arr = item_str.Replace("\\n", "^").Split('^');
                List<object> goodList = new List<object>();

                foreach (var good in arr)
                {

                    if (!string.IsNullOrEmpty(good))
                    {
                        string[] arr2 = good.Replace("\\t", "^").Split('^');
                        // An item with fewer than four fields is skipped without error, and fields
                        // past the fourth are ignored.
                        if (arr2.Length < 4)
                        {
                            continue;
                        }
                        // Quantity is parsed as a decimal and then rounded by Convert.ToInt32,
                        // which rounds halves to even: "2.5" gives 2 and "3.5" gives 4. Both
                        // numbers are parsed with the current culture's number format.
                        goodList.Add(new
                        {
                            goods_id = arr2[0].ToString(),
                            goods_name = arr2[1].ToString().Replace("&", "").Replace("\"", "").Replace("+", ""),
                            quantity = Convert.ToInt32(decimal.Parse(arr2[2])),
                            price = decimal.Parse(arr2[3])
                        });
                    }
                }
                return goodList;
            }
            catch (Exception ex)
            {
                // A parse failure (for example a non-numeric price) is logged and rethrown with
                // the source string attached. Inside Pay this lands in Pay's own catch, so the
                // payment returns the Exception state without posting anything.
                LogHelper.WriteErrorLog("组装商品失败，错误数据来源" + item_str + "---" + ex.Message);
                throw new Exception("组装商品失败，错误数据来源" + item_str + "---" + ex.Message);
            }
        }


        /// <summary>
        /// RSA私钥签名
        /// </summary>
        /// <param name="data">需要被签名的值</param>
        /// <returns></returns>
        private static string Sign(string data)
        {
            // Loads the PKCS#12 certificate from the static buffer and password on every call. The
            // cast fails if the certificate's private key is not exposed as an
            // RSACryptoServiceProvider.
            X509Certificate2 cert = new X509Certificate2(privateKeyCertBuffer, privateKeyPass);
            // RSACryptoServiceProvider.SignData with a SHA-1 hash object produces a PKCS#1 v1.5
            // SHA-1 signature, which is Base64-encoded to go into the sign form field.
            using (RSACryptoServiceProvider rsa = (RSACryptoServiceProvider)cert.PrivateKey)
                return Convert.ToBase64String(rsa.SignData(Encoding.UTF8.GetBytes(data), new SHA1CryptoServiceProvider()));  //签名函数
        }

        /// <summary>
        /// RSA公钥验签
        /// </summary>
        /// <param name="data">待验签字符串</param>
        /// <param name="signature">签名</param>
        /// <returns></returns>
        private static bool Verify(string data, string signature)
        {        //Base64解码    用于解码的字符串
            // A signature that is not valid Base64 throws FormatException here; the calling
            // method's catch turns that into an Exception-state result.
            byte[] keyByte = Convert.FromBase64String(signature);
            byte[] srcData = Encoding.UTF8.GetBytes(data);
            // The public key is exported from the certificate as XML and imported into a new
            // provider. VerifyData with "SHA1" then returns false on any mismatch instead of
            // throwing.
            X509Certificate2 cert = new X509Certificate2(publicKeyCertBuffer);
            string pub = cert.PublicKey.Key.ToXmlString(false);
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            rsa.FromXmlString(pub);

            // The check passes only if the data bytes match exactly what the gateway signed.
            // Callers pass re-serialized JSON, so key order, spacing and number format from
            // JsonTools all have to reproduce the gateway's text.
            return rsa.VerifyData(srcData, "SHA1", keyByte);
        }

        /// <summary>
        /// 主动发起支付
        /// </summary>
        /// <param name="config"></param>
        /// <param name="amount"></param>
        /// <returns></returns>
        public static TigerPayResult Pay(YsePayConfig config, string branch_no, string terminal_id, string cashier_no, string subject, string item_str, string sheet_no, decimal amount, string user_barcode)
        {
            string date_now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            try
            {
                // The pay type derived from the customer's barcode is used twice below: it picks
                // bank_type and it is prefixed onto the returned trade_no.
                string paytype = OtherHelper.GetPayType(user_barcode);

                //请求参数
                Dictionary<string, string> request = new Dictionary<string, string>();
                // These outer fields are the ones joined in sorted order and covered by the
                // signature, alongside biz_content.
                request.Add("method", "ysepay.online.barcodepay");  //接口名称
                request.Add("partner_id", "YOUR_PARTNER_ID"); //合作者身份ID
                // The timestamp is taken once, before signing, so the signed text and the posted
                // form carry the same value.
                request.Add("timestamp", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                request.Add("charset", "utf-8");
                request.Add("sign_type", "RSA"); //签名类型
                request.Add("notify_url", "http://notify.example"); //后台通知地址
                request.Add("version", "3.8"); //版本
                request.Add("tran_type", "1"); //  交易类型： 1： B2c 2:B2B

                //业务参数
                Dictionary<string, object> biz_content = new Dictionary<string, object>();
                biz_content.Add("out_trade_no", sheet_no); //外部交易编号  
                biz_content.Add("shopdate", DateTime.Now.ToString("yyyyMMdd")); //商家交易日期
                biz_content.Add("subject", subject); //本次支付的商品名称
                // The amount goes in as a decimal, so it is serialized as a JSON number rather
                // than a string.
                biz_content.Add("total_amount", amount);  //交易总金额
                biz_content.Add("currency", "CNY"); //币种
                biz_content.Add("seller_id", config.mchid); //商家ID
                biz_content.Add("seller_name", config.mchname); //商家名称
                biz_content.Add("timeout_express", "30m"); //交易自动取消超时时间
                biz_content.Add("extra_common_param", "tiger");//回传参数
                biz_content.Add("business_code", "00510030");//交易场景
                
                // The pay type is matched by substring in the order "wx", "zfb", "yp", and the
                // first match wins. Example: a pay type containing "wx" sends "1902000"; anything
                // matching none of the three keeps "1905000".
                string bank_type = "1905000";
                if (paytype.Contains("wx"))
                {
                    bank_type = "1902000";
                }
                else if (paytype.Contains("zfb"))
                {
                    bank_type = "1903000";
                }
                else if (paytype.Contains("yp"))
                {
                    bank_type = "9001002";
                }
                else
                {
                    bank_type = "1905000";
                }

                biz_content.Add("bank_type", bank_type); //以付款方式优先传表中的bank_type

                biz_content.Add("scene", "bar_code");  //支付场景
                biz_content.Add("auth_code", user_barcode); //支付场景为bar_code时此项必填
                biz_content.Add("device_info", terminal_id);//标记请求支付的终端
                biz_content.Add("allow_repeat_pay", "N"); //允许交易重复

                // Goods details are sent only when a goods string is present and
                // config.upload_item is on.
                if (!string.IsNullOrEmpty(item_str) && config.upload_item)
                {
                    // Removes these characters from the goods string before it is handed to
                    // GetItem.
                    item_str = item_str.Replace("&", "").Replace("+", "").Replace("\\", "").Replace("/", "").Replace(" ", "").Replace("%", "").Replace("?", "").Replace("#", "").Replace("=", "");
                    // The first two characters of the barcode decide whether goods_detail is
                    // added: prefixes 10 to 15 add it, while 25 and all other prefixes leave it
                    // out. A barcode shorter than two characters throws here and ends as an
                    // Exception-state result.
                    switch (user_barcode.Substring(0, 2))
                    {
                        case "25":
                            break;
                        case "15":
                        case "10":
                        case "11":
                        case "12":
                        case "13":
                        case "14":
                            // Wraps the parsed list as {"goods_detail": [...]} under the detail
                            // key of biz_content.
                            biz_content.Add("detail", new { goods_detail = GetItem(item_str) });
                            break;
                        default:
                            break;
                    }
                }


                string sign_source = "";
                string request_source = "";
                // The default string comparer gives a fixed order for these keys: charset, method,
                // notify_url, partner_id, sign_type, timestamp, tran_type, version. The gateway
                // signature is computed over this order.
                foreach (string sk in request.Keys.OrderBy(t => { return t; }))
                {
                    // Puts "&" before every pair except the first. Both strings are built in step:
                    // sign_source holds raw values and request_source holds URL-encoded ones.
                    if (!string.IsNullOrEmpty(sign_source))
                    {
                        sign_source += "&";
                        request_source += "&";
                    }

                    sign_source += sk + "=" + request[sk];
                    // HttpUtility.UrlEncode turns the space in the timestamp into "+" and each
                    // colon into "%3a". That is why the signed text and the posted text differ.
                    request_source += sk + "=" + HttpUtility.UrlEncode(request[sk]);
                }

                // "biz_content" sorts before "charset", so the signed string stays in key order
                // with biz_content first. The sign field itself is not part of the signed text.
                string sign = Sign("biz_content=" + JsonTools.JavaObjectToJson(biz_content) + "&" + sign_source);
                // biz_content is serialized a second time for the form and must give the same JSON
                // that was signed. The Base64 signature is URL-encoded last so its '+', '/' and
                // '=' characters survive form decoding.
                request_source = "biz_content=" + HttpUtility.UrlEncode(JsonTools.JavaObjectToJson(biz_content)) + "&" + request_source + "&sign=" + HttpUtility.UrlEncode(sign);


                DateTime startime = DateTime.Now;
                string result = HttpHelper.PostWebRequest("https://qrcode.ysepay.com/gateway.do", request_source, Encoding.UTF8);
                
                // Logs the start and end times (HHmmss), the full posted form and the raw reply
                // for each call.
                LogHelper.WritePayLog("银盛交易" + startime.ToString("HHmmss") + "----" + DateTime.Now.ToString("HHmmss") + "请求参数" + request_source + " 返回结果" + result);
                // An empty reply is reported as Fail without any parsing.
                if (string.IsNullOrEmpty(result))
                {
                    return new TigerPayResult() { State = PayResultState.Fail, message = "银盛支付结果为空，可能是参数异常，或者接口有变动，请确认！" };
                }

                LogHelper.WritePayLog("银盛交易返回结果" + result);
                // The reply is expected to be a JSON object holding the response object and a sign
                // string at the top level.
                Dictionary<string, object> return_result = JsonTools.JavaJsonToObject<Dictionary<string, object>>(result);

                if (!return_result.ContainsKey("sign")) //没有sign
                {
                    return new TigerPayResult() { State = PayResultState.Fail, message = "返回的结果中未带有签名信息！" };
                }

                // The response object is re-serialized and verified against the top-level sign. If
                // the response key is absent, the lookup throws and the result is the Exception
                // state.
                if (!Verify(JsonTools.JavaObjectToJson(return_result["ysepay_online_barcodepay_response"]), return_result["sign"].ToString()))
                {
                    return new TigerPayResult() { State = PayResultState.Fail, message = "签名验证失败，请检查！" };
                }

                // A JSON round trip turns the response object into a string-to-string dictionary,
                // so the lookups below compare strings.
                var return_n = JsonTools.JavaJsonToObject<Dictionary<string, string>>(JsonTools.JavaObjectToJson(return_result["ysepay_online_barcodepay_response"]));

                // Any code other than "10000" returns the gateway code with msg, sub_code and
                // sub_msg joined, using empty text for each one missing. State is left at
                // TigerPayResult's default. A response without a code key throws and ends in the
                // catch.
                if (return_n["code"] != "10000")
                {
                    return new TigerPayResult() { code = return_n["code"], message = (return_n.ContainsKey("msg") ? return_n["msg"] : "") + (return_n.ContainsKey("sub_code") ? return_n["sub_code"] : "") + (return_n.ContainsKey("sub_msg") ? return_n["sub_msg"] : "") };
                }
                else
                {
                    // A successful call must carry trade_status. Without it the raw reply is
                    // returned as a Fail below.
                    if (return_n.ContainsKey("trade_status"))
                    {
                        // The gateway trade number is prefixed with the pay type, and trade_status
                        // becomes the result code. sub_code and sub_msg start the message, and the
                        // switch then appends a status text.
                        TigerPayResult model = new TigerPayResult() { trade_no = paytype + (return_n.ContainsKey("trade_no") ? return_n["trade_no"].ToString() : ""), code = return_n["trade_status"].ToString(), buyer = return_n.ContainsKey("openid") ? return_n["openid"].ToString() : "", message = (return_n.ContainsKey("sub_code") ? return_n["sub_code"] : "") + (return_n.ContainsKey("sub_msg") ? return_n["sub_msg"] : "") };
                        // The status is upper-cased before matching. Waiting and processing map to
                        // Pending, success to Success, closed, failed and partly refunded to Fail,
                        // and any status not listed to Pending.
                        switch (return_n["trade_status"].ToString().ToUpper())
                        {
                            case "WAIT_BUYER_PAY":
                            case "TRADE_PROCESS":
                                model.State = PayResultState.Pending; model.message += "等待顾客支付";
                                break;
                            case "TRADE_SUCCESS":
                                model.State = PayResultState.Success; model.message += "顾客支付完成";
                                break;
                            case "TRADE_CLOSED":
                                model.State = PayResultState.Fail; model.message += "订单关闭";
                                break;
                            case "TRADE_FAILD":
                                model.State = PayResultState.Fail; model.message += "支付失败";
                                break;
                            case "TRADE_PART_REFUND":
                                model.State = PayResultState.Fail; model.message += " 部分退款成功。 80";
                                break;
                            case "TRADE_ALL_REFUND":
                                // A fully refunded trade only gets a message; State keeps
                                // TigerPayResult's default.
                                model.message += "全部退款成功。 81";
                                break;
                            default:
                                model.State = PayResultState.Pending; model.message += "其他未知结果";
                                break;
                        }
                        return model;
                    }

                    // Code "10000" without trade_status is treated as Fail, and the whole raw
                    // reply is put in the message.
                    return new TigerPayResult() { State = PayResultState.Fail, message = "返回结果异常，返回的结果信息：" + result };
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from GetItem, Sign, Verify or a missing response
                // key, is logged in full and returned as the Exception state carrying only
                // ex.Message.
                LogHelper.WriteErrorLog("[支付严重错误]银盛支付订单发生异常！错误信息：" + ex.ToString().Trim());
                return new TigerPayResult() { State = PayResultState.Exception, message = ex.Message };
            }
        }

        /// <summary>
        /// JSAPI支付
        /// </summary>
        public static TigerPayResult NativePay(YsePayConfig config, string branch_no, string terminal_id, string cashier_no, string subject, string item_str, string sheet_no, decimal amount, string openid, string buyer_id)
        {
            string date_now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            try
            {
                //请求参数
                Dictionary<string, string> request = new Dictionary<string, string>();
                // Same request fields as Pay, but with the JSAPI method name, and no barcode,
                // bank_type or goods detail is sent.
                request.Add("method", "ysepay.online.alijsapi.pay");  //接口名称
                request.Add("partner_id", "YOUR_PARTNER_ID"); //合作者身份ID
                request.Add("timestamp", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                request.Add("charset", "utf-8");
                request.Add("sign_type", "RSA"); //签名类型
                request.Add("notify_url", "http://notify.example"); //后台通知地址
                request.Add("version", "3.8"); //版本
                request.Add("tran_type", "1");

                //业务参数
                Dictionary<string, object> biz_content = new Dictionary<string, object>();
                biz_content.Add("out_trade_no", sheet_no);
                biz_content.Add("shopdate", DateTime.Now.ToString("yyyyMMdd"));
                biz_content.Add("subject", subject);
                biz_content.Add("total_amount", amount);
                biz_content.Add("currency", "CNY");
                biz_content.Add("seller_id", config.mchid);
                biz_content.Add("seller_name", config.mchname);
                biz_content.Add("timeout_express", "30m");
                biz_content.Add("business_code", "");
                // With an openid, sub_openid and is_minipg "2" are sent. Without one, buyer_id is
                // sent as an empty string.
                if (!string.IsNullOrEmpty(openid))
                {
                    biz_content.Add("sub_openid", openid);
                    biz_content.Add("is_minipg", "2");
                }
                else
                {
                    biz_content.Add("buyer_id", "");
                }
                biz_content.Add("allow_repeat_pay", "N");

                // Signing, posting and logging follow the same steps as Pay, including the sorted
                // key order and biz_content placed first.
                string sign_source = "";
                string request_source = "";
                foreach (string sk in request.Keys.OrderBy(t => { return t; }))
                {
                    if (!string.IsNullOrEmpty(sign_source))
                    {
                        sign_source += "&";
                        request_source += "&";
                    }

                    sign_source += sk + "=" + request[sk];
                    request_source += sk + "=" + HttpUtility.UrlEncode(request[sk]);
                }

                string sign = Sign("biz_content=" + JsonTools.JavaObjectToJson(biz_content) + "&" + sign_source);
                request_source = "biz_content=" + HttpUtility.UrlEncode(JsonTools.JavaObjectToJson(biz_content)) + "&" + request_source + "&sign=" + HttpUtility.UrlEncode(sign);

                DateTime startime = DateTime.Now;
                string result = HttpHelper.PostWebRequest("https://qrcode.ysepay.com/gateway.do", request_source, Encoding.UTF8);

                LogHelper.WritePayLog("银盛交易" + startime.ToString("HHmmss") + "----" + DateTime.Now.ToString("HHmmss") + "请求参数" + request_source + " 返回结果" + result);
                if (string.IsNullOrEmpty(result))
                {
                    return new TigerPayResult() { State = PayResultState.Fail, message = "银盛支付结果为空，可能是参数异常，或者接口有变动，请确认！" };
                }

                LogHelper.WritePayLog("银盛交易返回结果" + result);
                Dictionary<string, object> return_result = JsonTools.JavaJsonToObject<Dictionary<string, object>>(result);

                if (!return_result.ContainsKey("sign")) //没有sign
                {
                    return new TigerPayResult() { State = PayResultState.Fail, message = "返回的结果中未带有签名信息！" };
                }

                if (!Verify(JsonTools.JavaObjectToJson(return_result["ysepay_online_barcodepay_response"]), return_result["sign"].ToString()))
                {
                    return new TigerPayResult() { State = PayResultState.Fail, message = "签名验证失败，请检查！" };
                }

                var return_n = JsonTools.JavaJsonToObject<Dictionary<string, string>>(JsonTools.JavaObjectToJson(return_result["ysepay_online_barcodepay_response"]));

                if (return_n["code"] != "10000")
                {
                    return new TigerPayResult() { code = return_n["code"], message = (return_n.ContainsKey("msg") ? return_n["msg"] : "") + (return_n.ContainsKey("sub_code") ? return_n["sub_code"] : "") + (return_n.ContainsKey("sub_msg") ? return_n["sub_msg"] : "") };
                }
                else
                {
                    if (return_n.ContainsKey("trade_status"))
                    {
                        // Unlike Pay, the trade number here is returned as the gateway sent it,
                        // with no pay-type prefix.
                        TigerPayResult model = new TigerPayResult() { trade_no = return_n.ContainsKey("trade_no") ? return_n["trade_no"].ToString() : "", code = return_n["trade_status"].ToString(), buyer = return_n.ContainsKey("openid") ? return_n["openid"].ToString() : "", message = (return_n.ContainsKey("sub_code") ? return_n["sub_code"] : "") + (return_n.ContainsKey("sub_msg") ? return_n["sub_msg"] : "") };
                        switch (return_n["trade_status"].ToString().ToUpper())
                        {
                            // A waiting trade copies jsapi_pay_info into result and appends no
                            // message. If that key is absent, the lookup throws and the call
                            // returns the Exception state.
                            case "WAIT_BUYER_PAY":
                                model.result = return_n["jsapi_pay_info"].ToString();
                                model.State = PayResultState.Pending;
                                break;
                            case "TRADE_PROCESS":
                                model.State = PayResultState.Pending; model.message += "等待顾客支付";
                                break;
                            case "TRADE_SUCCESS":
                                model.State = PayResultState.Success; model.message += "顾客支付完成";
                                break;
                            case "TRADE_CLOSED":
                                model.State = PayResultState.Fail; model.message += "订单关闭";
                                break;
                            case "TRADE_FAILD":
                                model.State = PayResultState.Fail; model.message += "支付失败";
                                break;
                            case "TRADE_PART_REFUND":
                                model.State = PayResultState.Fail; model.message += " 部分退款成功。 80";
                                break;
                            case "TRADE_ALL_REFUND":
                                model.message += "全部退款成功。 81";
                                break;
                            default:
                                model.State = PayResultState.Pending; model.message += "其他未知结果";
                                break;
                        }
                        return model;
                    }

                    return new TigerPayResult() { State = PayResultState.Fail, message = "返回结果异常，返回的结果信息：" + result };
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteErrorLog("[支付严重错误]银盛支付订单发生异常！错误信息：" + ex.ToString().Trim());
                return new TigerPayResult() { State = PayResultState.Exception, message = ex.Message };
            }
        }

        /// <summary>
        /// 查询订单
        /// </summary>
        public static TigerPayResult Query(YsePayConfig config, string branch_no, string sheet_no, string trade_no, string user_barcode)
        {
            try
            {
                //请求参数
                Dictionary<string, string> request = new Dictionary<string, string>();
                // The query uses version "3.0" and sends neither notify_url nor tran_type. The
                // sorted order is therefore charset, method, partner_id, sign_type, timestamp,
                // version.
                request.Add("method", "ysepay.online.trade.query");
                request.Add("partner_id", "YOUR_PARTNER_ID");
                request.Add("timestamp", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                request.Add("charset", "utf-8");
                request.Add("sign_type", "RSA");
                request.Add("version", "3.0");

                //业务参数
                Dictionary<string, string> biz_content = new Dictionary<string, string>();
                // out_trade_no and trade_no are each added only when given, so either can identify
                // the order.
                if (!string.IsNullOrEmpty(sheet_no))
                {
                    biz_content.Add("out_trade_no", sheet_no);
                }
                // shopdate is always today's date, whichever day the order was placed.
                biz_content.Add("shopdate", DateTime.Now.ToString("yyyyMMdd"));
                if (!string.IsNullOrEmpty(trade_no))
                {
                    biz_content.Add("trade_no", trade_no);
                }

                string sign_source = "";
                string request_source = "";
                foreach (string sk in request.Keys.OrderBy(t => { return t; }))
                {
                    if (!string.IsNullOrEmpty(sign_source))
                    {
                        sign_source += "&";
                        request_source += "&";
                    }

                    sign_source += sk + "=" + request[sk];
                    request_source += sk + "=" + HttpUtility.UrlEncode(request[sk]);
                }

                string sign = Sign("biz_content=" + JsonTools.JavaObjectToJson(biz_content) + "&" + sign_source);
                request_source = "biz_content=" + HttpUtility.UrlEncode(JsonTools.JavaObjectToJson(biz_content)) + "&" + request_source + "&sign=" + HttpUtility.UrlEncode(sign);

                DateTime startime = DateTime.Now;
                // Queries are posted to a different gateway host than payments.
                string result = HttpHelper.PostWebRequest("https://search.ysepay.com/gateway.do", request_source, Encoding.UTF8);

                LogHelper.WritePayLog("银盛交易查询" + startime.ToString("HHmmss") + "----" + DateTime.Now.ToString("HHmmss") + "请求参数" + request_source + " 返回结果" + result);
                if (string.IsNullOrEmpty(result))
                {
                    return new TigerPayResult() { State = PayResultState.Fail, message = "支付结果为空，可能是参数异常，或者接口有变动，请确认！" };
                }

                Dictionary<string, object> return_result = JsonTools.JavaJsonToObject<Dictionary<string, object>>(result);

                if (!return_result.ContainsKey("sign")) //没有sign
                {
                    return new TigerPayResult() { State = PayResultState.Fail, message = "返回的结果中未带有签名信息！" };
                }

                // The query reply is read and verified under its own response key,
                // ysepay_online_trade_query_response.
                if (!Verify(JsonTools.JavaObjectToJson(return_result["ysepay_online_trade_query_response"]), return_result["sign"].ToString()))
                {
                    return new TigerPayResult() { State = PayResultState.Fail, message = "签名验证失败，请检查！" };
                }

                var return_n = JsonTools.JavaJsonToObject<Dictionary<string, string>>(JsonTools.JavaObjectToJson(return_result["ysepay_online_trade_query_response"]));

                if (return_n["code"] != "10000")
                {
                    // Unlike Pay, msg, sub_code and sub_msg are indexed directly. A reply missing
                    // any of them throws KeyNotFoundException and ends as an Exception-state
                    // result.
                    return new TigerPayResult() { code = return_n["code"], message = return_n["msg"] + return_n["sub_code"] + return_n["sub_msg"] };
                }
                else
                {
                    if (return_n.ContainsKey("trade_status"))
                    {
                        // The trade number gets the same pay-type prefix as in Pay, derived again
                        // from user_barcode, so a query for the same barcode gives the same form.
                        TigerPayResult model = new TigerPayResult() { trade_no = OtherHelper.GetPayType(user_barcode) + (return_n.ContainsKey("trade_no") ? return_n["trade_no"].ToString() : ""), code = return_n["trade_status"].ToString(), buyer = return_n.ContainsKey("openid") ? return_n["openid"].ToString() : "", message = (return_n.ContainsKey("sub_code") ? return_n["sub_code"] : "") + (return_n.ContainsKey("sub_msg") ? return_n["sub_msg"] : "") };
                        switch (return_n["trade_status"].ToString().ToUpper())
                        {
                            case "WAIT_BUYER_PAY":
                            case "TRADE_PROCESS":
                                model.State = PayResultState.Pending; model.message += "等待顾客支付";
                                break;
                            case "TRADE_SUCCESS":
                                model.State = PayResultState.Success; model.message += "顾客支付完成";
                                break;
                            case "TRADE_CLOSED":
                                model.State = PayResultState.Fail; model.message += "订单关闭";
                                break;
                            case "TRADE_FAILD":
                                model.State = PayResultState.Fail; model.message += "支付失败";
                                break;
                            case "TRADE_PART_REFUND":
                                model.State = PayResultState.Fail; model.message += " 部分退款成功。 80";
                                break;
                            case "TRADE_ALL_REFUND":
                                model.message += "全部退款成功。 81";
                                break;
                            default:
                                // An unknown status stays Pending and appends the whole response
                                // as JSON, so the log and the caller can see what came back.
                                model.State = PayResultState.Pending; model.message += "其他未知结果" + JsonTools.JavaObjectToJson(return_n);
                                break;
                        }
                        return model;
                    }

                    return new TigerPayResult() { State = PayResultState.Fail, message = "返回结果异常，返回的结果信息：" + result };
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteErrorLog("[支付严重错误]查询支付订单发生异常！错误信息：" + ex.ToString().Trim());
                // The message is prefixed so a query failure can be told apart from a payment
                // failure.
                return new TigerPayResult() { State = PayResultState.Exception, message = "银盛查询订单发生异常" + ex.Message };
            }
        }

        /// <summary>
        /// 退款
        /// </summary>
        public static TigerPayResult RefundOrder(YsePayConfig config, string branch_no, string sheet_no, string trade_no, string refund_sheet_no, decimal amount, decimal refund_amount)
        {
            try
            {
                //请求参数
                Dictionary<string, string> request = new Dictionary<string, string>();
                request.Add("method", "ysepay.online.trade.refund");
                request.Add("partner_id", "YOUR_PARTNER_ID");
                request.Add("timestamp", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                request.Add("charset", "utf-8");
                request.Add("sign_type", "RSA");
                request.Add("version", "3.0");

                //业务参数
                Dictionary<string, object> biz_content = new Dictionary<string, object>();
                // The order is identified by out_trade_no and/or trade_no, whichever are given, as
                // in Query.
                if (!string.IsNullOrEmpty(sheet_no))
                {
                    biz_content.Add("out_trade_no", sheet_no);
                }
                biz_content.Add("shopdate", DateTime.Now.ToString("yyyyMMdd"));
                if (!string.IsNullOrEmpty(trade_no))
                {
                    biz_content.Add("trade_no", trade_no);
                }
                // Only refund_amount is sent; the amount argument is not put into the request.
                biz_content.Add("refund_amount", refund_amount);
                biz_content.Add("refund_reason", "不想要了");
                // out_request_no carries the caller's refund number. QueryRefundOrder sends the
                // same number to look up this refund.
                biz_content.Add("out_request_no", refund_sheet_no);

                string sign_source = "";
                string request_source = "";
                foreach (string sk in request.Keys.OrderBy(t => { return t; }))
                {
                    if (!string.IsNullOrEmpty(sign_source))
                    {
                        sign_source += "&";
                        request_source += "&";
                    }

                    sign_source += sk + "=" + request[sk];
                    request_source += sk + "=" + HttpUtility.UrlEncode(request[sk]);
                }

                string sign = Sign("biz_content=" + JsonTools.JavaObjectToJson(biz_content) + "&" + sign_source);
                request_source = "biz_content=" + HttpUtility.UrlEncode(JsonTools.JavaObjectToJson(biz_content)) + "&" + request_source + "&sign=" + HttpUtility.UrlEncode(sign);

                DateTime startime = DateTime.Now;
                // Refunds and refund queries are posted to a third gateway host.
                string result = HttpHelper.PostWebRequest("https://openapi.ysepay.com/gateway.do", request_source, Encoding.UTF8);

                LogHelper.WritePayLog("银盛退款" + startime.ToString("HHmmss") + "----" + DateTime.Now.ToString("HHmmss") + "请求参数" + request_source + " 返回结果" + result);
                if (string.IsNullOrEmpty(result))
                {
                    return new TigerPayResult() { State = PayResultState.Fail, message = "支付结果为空，可能是参数异常，或者接口有变动，请确认！" };
                }

                Dictionary<string, object> return_result = JsonTools.JavaJsonToObject<Dictionary<string, object>>(result);

                if (!return_result.ContainsKey("sign")) //没有sign
                {
                    return new TigerPayResult() { State = PayResultState.Fail, message = "返回的结果中未带有签名信息！" };
                }

                if (!Verify(JsonTools.JavaObjectToJson(return_result["ysepay_online_trade_refund_response"]), return_result["sign"].ToString()))
                {
                    return new TigerPayResult() { State = PayResultState.Fail, message = "签名验证失败，请检查！" };
                }

                var return_n = JsonTools.JavaJsonToObject<Dictionary<string, string>>(JsonTools.JavaObjectToJson(return_result["ysepay_online_trade_refund_response"]));

                if (return_n["code"] != "10000")
                {
                    // As in Query, the error fields are indexed directly, so a missing one throws
                    // and is caught below.
                    return new TigerPayResult() { code = return_n["code"], message = return_n["msg"] + return_n["sub_code"] + return_n["sub_msg"] };
                }
                else
                {
                    // A refundsn in the reply means the refund was accepted. It is returned as
                    // Pending with code "000" and the refund serial as trade_no, and
                    // QueryRefundOrder reports the final state.
                    if (return_n.ContainsKey("refundsn"))
                    {
                        string refund_trade_no = return_n["refundsn"].ToString();
                        return new TigerPayResult() { State = PayResultState.Pending, trade_no = refund_trade_no, code = "000", message = (return_n.ContainsKey("sub_code") ? return_n["sub_code"] : "") + (return_n.ContainsKey("sub_msg") ? return_n["sub_msg"] : "") };
                    }

                    return new TigerPayResult() { State = PayResultState.Fail, message = "返回结果异常，返回的结果信息：" + result };
                }
            }
            catch (Exception ex)
            {
                // Exceptions here are returned as the Exception state without being written to the
                // error log.
                return new TigerPayResult() { State = PayResultState.Exception, message = "银盛退款发生异常：" + ex.Message };
            }
        }

        /// <summary>
        /// 查询退款
        /// </summary>
        public static TigerPayResult QueryRefundOrder(YsePayConfig config, string branch_no, string sheet_no, string trade_no, string refund_sheet_no, string refund_trade_no)
        {
            try
            {
                //请求参数
                Dictionary<string, string> request = new Dictionary<string, string>();
                request.Add("method", "ysepay.online.trade.refund.query");
                request.Add("partner_id", "YOUR_PARTNER_ID");
                request.Add("timestamp", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                request.Add("charset", "utf-8");
                request.Add("sign_type", "RSA");
                request.Add("version", "3.0");

                //业务参数
                Dictionary<string, object> biz_content = new Dictionary<string, object>();
                // Either order identifier may be omitted, but out_request_no is always added
                // because it names the refund being queried.
                if (!string.IsNullOrEmpty(sheet_no))
                {
                    biz_content.Add("out_trade_no", sheet_no);
                }
                if (!string.IsNullOrEmpty(trade_no))
                {
                    biz_content.Add("trade_no", trade_no);
                }
                biz_content.Add("out_request_no", refund_sheet_no);

                string sign_source = "";
                string request_source = "";
                foreach (string sk in request.Keys.OrderBy(t => { return t; }))
                {
                    if (!string.IsNullOrEmpty(sign_source))
                    {
                        sign_source += "&";
                        request_source += "&";
                    }

                    sign_source += sk + "=" + request[sk];
                    request_source += sk + "=" + HttpUtility.UrlEncode(request[sk]);
                }

                string sign = Sign("biz_content=" + JsonTools.JavaObjectToJson(biz_content) + "&" + sign_source);
                request_source = "biz_content=" + HttpUtility.UrlEncode(JsonTools.JavaObjectToJson(biz_content)) + "&" + request_source + "&sign=" + HttpUtility.UrlEncode(sign);

                DateTime startime = DateTime.Now;
                string result = HttpHelper.PostWebRequest("https://openapi.ysepay.com/gateway.do", request_source, Encoding.UTF8);

                LogHelper.WritePayLog("银盛退款查询" + startime.ToString("HHmmss") + "----" + DateTime.Now.ToString("HHmmss") + "请求参数" + request_source + " 返回结果" + result);
                if (string.IsNullOrEmpty(result))
                {
                    return new TigerPayResult() { State = PayResultState.Fail, message = "支付结果为空，可能是参数异常，或者接口有变动，请确认！" };
                }

                Dictionary<string, object> return_result = JsonTools.JavaJsonToObject<Dictionary<string, object>>(result);

                if (!return_result.ContainsKey("sign")) //没有sign
                {
                    return new TigerPayResult() { State = PayResultState.Fail, message = "返回的结果中未带有签名信息！" };
                }

                if (!Verify(JsonTools.JavaObjectToJson(return_result["ysepay_online_trade_refund_query_response"]), return_result["sign"].ToString()))
                {
                    return new TigerPayResult() { State = PayResultState.Fail, message = "签名验证失败，请检查！" };
                }

                var return_n = JsonTools.JavaJsonToObject<Dictionary<string, string>>(JsonTools.JavaObjectToJson(return_result["ysepay_online_trade_refund_query_response"]));

                if (return_n["code"] != "10000")
                {
                    return new TigerPayResult() { code = return_n["code"], message = return_n["msg"] + return_n["sub_code"] + return_n["sub_msg"] };
                }
                else
                {
                    if (return_n.ContainsKey("refund_state"))
                    {
                        // trade_no echoes the refund request number from the reply, and code holds
                        // the gateway code, which is "10000" on this path.
                        TigerPayResult model = new TigerPayResult() { trade_no = return_n.ContainsKey("out_request_no") ? return_n["out_request_no"].ToString() : "", code = return_n["code"].ToString() };
                        // The upper-cased refund_state is mapped: in progress to Pending, success
                        // to Success, failure to Fail, and anything else to Pending with the full
                        // response appended.
                        switch (return_n["refund_state"].ToString().ToUpper())
                        {
                            case "IN_PROCESS":
                                model.State = PayResultState.Pending; model.message += "退款中，请稍后";
                                break;
                            case "SUCCESS":
                                model.State = PayResultState.Success; model.message += "退款完成";
                                break;
                            case "FAIL":
                                model.State = PayResultState.Fail; model.message += "退款失败";
                                break;
                            default:
                                model.State = PayResultState.Pending; model.message += "其他未知结果" + JsonTools.JavaObjectToJson(return_n);
                                break;
                        }
                        return model;
                    }

                    return new TigerPayResult() { State = PayResultState.Fail, message = "返回结果异常，返回的结果信息：" + result };
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteErrorLog("[支付严重错误]查询银盛支付退款订单发生异常！错误信息：" + ex.ToString().Trim());
                return new TigerPayResult() { State = PayResultState.Exception, message = "查询退款发生异常" + ex.Message };
            }
        }

        /// <summary>
        /// Password for the PKCS#12 certificate that Sign loads on every call.
        /// </summary>
        private static readonly string privateKeyPass = "YOUR_PRIVATE_KEY_PASSWORD";

        /// <summary>
        /// PKCS#12 bytes holding the merchant private key that signs every outgoing request.
        /// </summary>
        private static readonly byte[] privateKeyCertBuffer = new byte[] { /* 商户私钥证书(PKCS#12) */ };

        /// <summary>
        /// Certificate bytes whose public key Verify uses on every reply; requests are signed with
        /// the separate private key certificate.
        /// </summary>
        private static readonly byte[] publicKeyCertBuffer = new byte[] { /* 支付平台公钥证书 */ };

    }
}
