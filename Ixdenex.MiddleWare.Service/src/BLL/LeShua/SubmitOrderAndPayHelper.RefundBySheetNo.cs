/*
 * Sends a refund request for a sheet number and amount to a payment gateway over HTTP and turns
 * the XML reply into a W82RefundResult. The request is a key-sorted query string signed with MD5
 * over the string plus the partner key. The reply is parsed, rebuilt the same way without its sign
 * field, and re-signed to check it. State 0 marks success, 1 and 4 mark coded failures, and -1
 * marks empty, unsigned or badly signed replies and exceptions. SetDomainTest gets true once the
 * post returns and false in the catch.
 */
using Ixdenex.Alipay.Trade;
using Ixdenex.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ixdenex.MiddleWare.Service.BLL.LeShua
{
    public partial class SubmitOrderAndPayHelper
    {
        public static W82RefundResult RefundOrder(string sheetNo, decimal amount)
        {
            try
            {
                var MerchantNo = "889828000009901";

                // Sheet numbers of length 2 or less keep the default terminal_seq. If the number
                // is longer than 6 and starts with "2053", its characters 4–5 are used, so
                // "20531A7" gives "1A". Otherwise its first two characters are used. A null
                // sheetNo throws here and ends in the catch.
                if (sheetNo.Length > 2)
                {
                    if (sheetNo.Length > 6 && sheetNo.Substring(0, 4) == "2053")
                    {
                        MerchantNo = sheetNo.Substring(4, 2);
                    }
                    else
                    {
                        MerchantNo = sheetNo.Substring(0, 2);
                    }
                }
                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("method", "ixdenex.xmlpay.refund");
                param.Add("v", "1.0");
                param.Add("terminal_seq", MerchantNo);
                param.Add("order_sn", sheetNo);
                param.Add("sign", SecureHelper.MD5(Config.PartnerKey + sheetNo));
                // Converts to whole cents by truncation, so 12.345 gives 1234.5 and then 1234. An
                // amount too large for int throws OverflowException, which the catch turns into
                // State -1.
                param.Add("total_amount", ((int)(amount * 100M)).ToString());
                param.Add("nonce_str", Guid.NewGuid().ToString().Replace("-", ""));

                var data = "";
                // Keys are joined as key=value pairs with "&" in sorted key order, with no URL
                // encoding.
                foreach (var item in param.Keys.OrderBy(x => x))
                {
                    data = data + (data.Length > 0 ? "&" : "");
                    data = data + item + "=" + param[item];
                }
                // The signature is computed over the joined string with "&partnerKey=" and the key
                // appended, then added to the data.
                data = data + string.Format("&sign={0}", SecureHelper.MD5(data + "&partnerKey=" + Config.PartnerKey));

                var outputData = "";
                HttpHelper.PostWebRequest(Config.NetWork + GlobalHelper._Global._RTConfig.NatPath, data, Encoding.GetEncoding(Config.Charset), ref outputData, GlobalHelper._Global._MiddleWareArgs.HttpsTls);

                // Runs whenever the post returns without throwing, before any check on the reply.
                SetDomainTest(true);

                // An empty reply is reported as State -1, a failure.
                if (string.IsNullOrEmpty(outputData))
                {
                    return new W82RefundResult()
                    {
                        State = -1,
                        Desc = "退款接口返回数据为空"
                    };
                }

                Ixdenex.MiddleWare.Business.LogService.Logger.WriteErrorLog("", string.Format("SheetNo：{0} 乐刷退款结果:{1}", sheetNo, outputData));

                var pars = JsonTools.FromXml(outputData);
                data = "";
                foreach (var item in pars.Keys.OrderBy(x => x))
                {
                    if (item == "sign") continue;
                    data = data + (data.Length > 0 ? "&" : "");
                    data = data + item + "=" + pars[item];
                }

                // A reply without sign returns State -1 with the whole parsed dictionary as Desc.
                if(!pars.ContainsKey("sign"))
                {
                    return new W82RefundResult()
                    {
                        State = -1,
                        Desc = JsonTools.Stringify(pars)
                    };
                }

                if (pars["sign"].ToString() != string.Format("{0}", SecureHelper.MD5(data + "&partnerKey=" + Config.PartnerKey)))
                {
                    return new W82RefundResult()
                    {
                        State = -1,
                        Desc = "返回签名错误"
                    };
                }

                // Success is msg_cd "000000". Failing that, a present_status of "000000" also
                // counts as success, with Code taken from present_status.
                if (pars.ContainsKey("msg_cd"))
                {
                    if (pars["msg_cd"].ToString() == "000000")
                    {
                        return new W82RefundResult()
                        {
                            State = 0,
                            Code = pars["msg_cd"].ToString(),
                            Desc = pars.ContainsKey("msg_info") ? pars["msg_info"].ToString() : JsonTools.Stringify(pars)
                        };
                    }
                    else if (pars.ContainsKey("present_status") && pars["present_status"].ToString() == "000000")
                    {
                        return new W82RefundResult()
                        {
                            State = 0,
                            Code = pars["present_status"].ToString(),
                            Desc = (pars.ContainsKey("present_msg_info") ? pars["present_msg_info"].ToString() : "") + (pars.ContainsKey("msg_info") ? pars["msg_info"].ToString() : JsonTools.Stringify(pars))
                        };
                    }
                    else
                    {
                        // For other codes, TradeNO comes from outdoc_sn. Desc joins msg_info,
                        // msg_supplement and display_msg, with missing keys treated as empty.
                        var ret = new W82RefundResult()
                        {
                            TradeNO = pars.ContainsKey("outdoc_sn") ? pars["outdoc_sn"].ToString() : "",
                            Code = pars.ContainsKey("msg_cd") ? pars["msg_cd"].ToString() : "",
                            Desc = (pars.ContainsKey("msg_info") ? pars["msg_info"].ToString() : "") + (pars.ContainsKey("msg_supplement") ? pars["msg_supplement"].ToString() : "") + (pars.ContainsKey("display_msg") ? pars["display_msg"].ToString() : ""),
                            BuyerLogonID = ""
                        };

                        // The seven listed codes map to State 1 and the next two to State 0. Every
                        // other code maps to 4.
                        switch (pars["msg_cd"].ToString())
                        {
                            case "2062644":
                            case "2063257":
                            case "2063282":
                            case "2063361":
                            case "2066957":
                            case "2066965":
                            case "2066985":
                                ret.State = 1;
                                break;
                            case "3028110":
                            case "3029915":
                                ret.State = 0;
                                break;
                            default:
                                ret.State = 4;
                                break;
                        }
                        return ret;
                    }
                }

                // Reached only when the reply is correctly signed but has no msg_cd. The raw reply
                // is returned as the description.
                return new W82RefundResult()
                {
                    State = -1,
                    Desc = string.Format("其他错误：{0}", outputData)
                };
            }
            catch (Exception ex)
            {
                // Any exception, from a null sheetNo, amount overflow, the post or the parse,
                // returns State -1 with its message.
                SetDomainTest(false);
                return new W82RefundResult()
                {
                    State = -1,
                    Desc = ex.GetMessage()
                };
            }
        }
    }
}
