/*
 * Builds a LeShua "trade.precreate" request from the order data and posts it, then verifies the
 * MD5 signature on the XML reply and maps it onto a W82OrderResult. JsapiPay first collects the
 * fixed and order fields into a dictionary and joins them sorted by key into the request body. The
 * reply is parsed into a sorted dictionary, re-signed without the sign, return_msg and result_code
 * fields, and compared with the returned sign before any status is read. State -1 marks transport,
 * parse, signature or format failures, and any exception is logged and returned the same way.
 * Query derives an organisation code from the sheet number and hands off to another overload.
 */
using System;
using Tiger.Utility;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Ixdenex.Global;
using Ixdenex.Alipay.Trade;

namespace Ixdenex.MiddleWare.Service.BLL.LeShua
{
    /// <summary>
    /// 乐刷下单支付请求消息
    /// </summary>
    public partial class SubmitOrderAndPayHelper
    {
        /// <summary>
        /// 乐刷JSAPI支付
        /// </summary>
        /// <param name="sheetNo">业务单号</param>
        /// <param name="subject">支付标题</param>
        /// <param name="amount">金额</param>
        /// <param name="cashierNo">收银员编码</param>
        /// <param name="branchNo">门店编码</param>
        /// <param name="terminalID">终端编码</param>
        /// <param name="itemString">json格式商品明细字符串</param>
        /// <returns></returns>
        public static W82OrderResult JsapiPay(string sheetNo, string subject, decimal amount, string cashierNo, string branchNo, string terminalID,string itemString)
        {
            Dictionary<string, string> parameters;
            String response;
            String signSource;
            SortedDictionary<string, object> dic;
            int totalFen;
            Guid nonce;

            try
            {
                parameters = new Dictionary<string, string>();

                //products
                if (!String.IsNullOrEmpty(itemString))
                {
                    itemString = itemString.Replace("'", "");
                }

                //固定参数
                parameters.Add("service", "trade.precreate");
                parameters.Add("sign_type", "MD5");
                parameters.Add("org_id", GetOrgId(branchNo));
                parameters.Add("out_trade_no", sheetNo);
                // Amount is in yuan and is sent in fen; the explicit cast truncates, so 12.345
                // becomes 1234.5 and then 1234, and a value beyond Int32 throws OverflowException,
                // which the catch block turns into State -1.
                totalFen = (Int32)(amount * 100);
                parameters.Add("total_amount", totalFen.ToString());
                parameters.Add("trans_currency", "CNY");
                parameters.Add("device_id", "WEB");
                parameters.Add("device_type", "POS");
                parameters.Add("limit_pay", "no_credit");
                parameters.Add("subject", subject);
                parameters.Add("operator_id", branchNo);
                parameters.Add("terminal_id", terminalID);
                parameters.Add("notify_url", "http://res.example/notify/notify_url.aspx");

                nonce = Guid.NewGuid();
                // A fresh GUID without dashes, 32 hex characters, is sent under this key on every
                // call.
                parameters.Add("_input_charset", nonce.ToString().Replace("-", ""));

                //排序代签
                signSource = "";
                // Pairs are joined as key=value& in key order and the final & is cut off, e.g.
                // a=1&b=2; values are inserted as they are, without escaping.
                foreach (var item in parameters.Keys.OrderBy(x => x))
                {
                    signSource += item + "=" + parameters[item] + "&";
                }
                if (!String.IsNullOrEmpty(signSource))
                    signSource = signSource.Substring(0, signSource.Length - 1);

                response = "";
                // The joined string is the POST body; the reply comes back through the ref
                // argument, decoded with Config.Charset, using the TLS setting from the global
                // middleware arguments.
                HttpHelper.PostWebRequest("https://" + Config.NetWork + "/cgi-bin/lepos_pre_service", signSource, Encoding.GetEncoding(Config.Charset), ref response, GlobalHelper._Global._MiddleWareArgs.HttpsTls);
                // SetDomainTest gets true here once the post returns without throwing, and false
                // in the catch block.
                SetDomainTest(true);
                if (String.IsNullOrEmpty(response))
                {
                    return new W82OrderResult
                    {
                        State = -1,
                        Desc = "乐刷支币异常：返回无效"
                    };
                }

                // The XML reply becomes a SortedDictionary keyed by element name, so the
                // verification string below is built in key order.
                dic = JsonTools.FromXml(response);

                signSource = "";
                // The reply string leaves out sign, return_msg and result_code, so a reply
                // carrying only those keys gives an empty string and nothing is trimmed.
                foreach (var item in dic.Keys.OrderBy(x => x))
                {
                    if (item == "sign") continue;
                    if (item == "return_msg") continue;
                    if (item == "result_code") continue;
                    signSource += item + "=" + dic[item] + "&";
                }
                if (!String.IsNullOrEmpty(signSource))
                    signSource = signSource.Substring(0, signSource.Length - 1);

                // Without a sign field nothing can be checked, so the whole parsed reply is
                // serialized into Desc for diagnosis.
                if (!dic.ContainsKey("sign"))
                {
                    return new W82OrderResult
                    {
                        State = -1,
                        Desc = JsonConvert.SerializeObject(dic)
                    };
                }
                // The expected sign is the MD5 of the string plus a constant plus Config.Key;
                // BitConverter emits uppercase hex with dashes, which are removed, so the ordinal
                // comparison below fails on a lowercase sign.
                String sign = BitConverter.ToString(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(signSource + "YOUR_SIGN_KEY" + Config.Key))).Replace("-", "");
                if (dic["sign"].ToString() != sign)
                {
                    return new W82OrderResult
                    {
                        State = -1,
                        Desc = "签名验证异常"
                    };
                }
                // A reply with no result_code goes to the else branch and the raw response text
                // becomes the error description.
                if (dic.ContainsKey("result_code")) //通讯成功
                {
                    // result_code SUCCESS returns State 0 at once, before trade_status is looked
                    // at.
                    if (dic["result_code"].ToString() == "SUCCESS") //状态码
                    {
                        return new W82OrderResult
                        {
                            State = 0,
                            Code = dic["result_code"].ToString(),
                            Desc = dic.ContainsKey("message") ? dic["message"].ToString() : JsonConvert.SerializeObject(dic),
                        };
                    }
                    // trade_status is only checked when result_code is not SUCCESS; a SUCCESS here
                    // returns State 1 with both messages and the whole reply in Desc.
                    if (dic.ContainsKey("trade_status") && dic["trade_status"].ToString() == "SUCCESS") //交易状态
                    {
                        String errorMsg = dic.ContainsKey("error_msg") ? dic["error_msg"].ToString() : "";
                        String message = dic.ContainsKey("message") ? dic["message"].ToString() : "";
                        return new W82OrderResult
                        {
                            State = 1,
                            Code = dic["trade_status"].ToString(),
                            Desc = errorMsg + message + JsonConvert.SerializeObject(dic)
                        };
                    }

                    // Every field falls back to an empty string, and the description pieces are
                    // joined without separators, e.g. message "ok" and buyer_pay_amt "1.00" give
                    // "ok1.00".
                    String tradeno = dic.ContainsKey("alipay_trade_no") ? dic["alipay_trade_no"].ToString() : "";
                    String code = dic.ContainsKey("error_code") ? dic["error_code"].ToString() : "";
                    // This reads "trade_status" like the fields around it, falling back to an
                    // empty string when the key is missing.
                    String status = dic.ContainsKey("trade_status") ? dic["trade_status"].ToString() : "";
                    String desc = dic.ContainsKey("message") ? dic["message"].ToString() : "";
                    String desc_2 = dic.ContainsKey("error_msg") ? dic["error_msg"].ToString() : "";
                    String amt = dic.ContainsKey("buyer_pay_amt") ? dic["buyer_pay_amt"].ToString() : "";
                    String buyer = dic.ContainsKey("buyer_logon_id") ? dic["buyer_logon_id"].ToString() : "";
                    W82OrderResult res = new W82OrderResult()
                    {
                        TradeNO = tradeno,
                        Code = code,
                        Desc = status + desc + desc_2 + amt,
                        BuyerLogonID = buyer
                    };

                    String signType;
                    // The returned sign_type picks a text prefix for TradeNO, e.g. MD5 with trade
                    // number 123 gives "交易状态:123"; any other value leaves TradeNO unchanged.
                    if (dic.ContainsKey("sign_type"))
                    {
                        signType = dic["sign_type"].ToString();
                        if (signType == "MD5")
                            res.TradeNO = "交易状态:" + res.TradeNO;
                        else if (signType == "REFUND")
                            res.TradeNO = "交易已退货:" + res.TradeNO;
                        else if (signType == "revocation")
                            res.TradeNO = "交易已撤销:" + res.TradeNO;
                        else if (signType == "NOTPAY")
                            res.TradeNO = "交易未支付:" + res.TradeNO;
                    }

                    // State ends as 0 here unless trade_status reads SUCCESS; the success branch
                    // reads trade_displaymode by indexer, which throws KeyNotFoundException,
                    // caught below, when that key is absent.
                    String dic_trade_status_2 = dic.ContainsKey("trade_status") ? dic["trade_status"].ToString() : "";
                    if (dic_trade_status_2 == "SUCCESS") //交易状态
                    {
                        res.State = 1;
                        res.Desc = dic["trade_displaymode"].ToString() + "付款成功";
                    }
                    else
                    {
                        res.State = 0;
                    }

                    return res;
                }
                else
                {
                    return new W82OrderResult
                    {
                        State = -1,
                        Desc = "错误消息:" + response
                    };
                }
            }
            catch (Exception ex)
            {
                // Any failure above, such as a network error, malformed XML or the amount
                // overflow, ends here and is logged under the SubmitOrderAndPay.Query.Exception
                // label.
                SetDomainTest(false);
                LogHelper.Debug("SubmitOrderAndPay.Query.Exception", "第三方查询Web报错：" + ex.ToString());

                return new W82OrderResult
                {
                    State = -1,
                    Desc = ex.Message
                };
            }
        }

        public static W82QueryResult Query(string trade_no, string sheetNo, int requestNumber = 1)
        {
            // The organisation code defaults to "00" when sheetNo is null, empty or at most two
            // characters long.
            String orgId = "00";
            if (!String.IsNullOrEmpty(sheetNo) && sheetNo.Length > 2)
            {
                // A sheet number longer than six characters that starts with "XXXX" takes the two
                // characters after that prefix, so "XXXX12345" gives "12"; otherwise the first two
                // are used, so "AB1234" gives "AB".
                if (sheetNo.Length > 6 && sheetNo.Substring(0, 4) == "XXXX")
                    orgId = sheetNo.Substring(4, 2);
                else
                    orgId = sheetNo.Substring(0, 2);
            }

            // The resolved code is passed on to the four-argument Query overload along with the
            // trade number and sheet number.
            return Query(orgId, trade_no, sheetNo, 1);
        }
    }
}
