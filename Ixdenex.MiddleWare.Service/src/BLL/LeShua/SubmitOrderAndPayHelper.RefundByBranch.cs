/*
 * Refunds a barcode payment for a branch merchant through the payment gateway and turns the
 * gateway's XML reply into a W82RefundResult. Request fields are sorted by key and joined as
 * key=value pairs with the shared SignKey appended. The MD5 of that string, in upper case, is
 * added to the XML body as sign. The reply is parsed, re-signed the same way over every field but
 * sign, and compared before any result code is trusted. Transport, signature and protocol failures
 * give State -1, and any exception is caught and also returned as State -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixdenex.Alipay.Trade;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Models;
namespace Ixdenex.MiddleWare.Service.BLL.LeShua
{
    public partial class SubmitOrderAndPayHelper
    {
        /// <summary>
        /// branchNo is sent as merchant_id, so each branch refunds under its own merchant number;
        /// amount is in whole currency units and is sent in hundredths.
        /// </summary>
        public static W82RefundResult RefundOrder(string branchNo, string sheet_no, string re_sheet_no,decimal amount)
        {
            try
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("report_id", Config.ReportId);
                dic.Add("agent_id", Config.AgentId);
                dic.Add("merchant_id", branchNo);
                dic.Add("sheet_no", sheet_no);
                dic.Add("re_sheet_no", re_sheet_no);
                // The cast truncates toward zero, so 12.345 becomes 1234.5 and then 1234; amounts
                // whose hundredths value does not fit in an int overflow here.
                dic.Add("total_fee", ((int)(amount * 100)).ToString());

                // A fresh GUID without hyphens gives a 32-character hex nonce, so each request
                // carries a different signature.
                dic.Add("nonce_str", Guid.NewGuid().ToString().Replace("-", ""));
                //字符串排序
                string signstr = "";
                // The same sorted key order is used again for the XML body, so the signed string
                // and the posted fields list the pairs in the same sequence.
                foreach (string key in dic.Keys.OrderBy(x => x))
                {

                    // Only the first pair is written without a leading "&".
                    if (!string.IsNullOrEmpty(signstr))
                    {
                        signstr = signstr + "&" + key + "=" + dic[key];
                    }
                    else
                    {
                        signstr = key + "=" + dic[key];
                    }

                }

                // The key is appended after the sorted pairs rather than sorted with them, and it
                // is never written into the XML body.
                signstr += "&key=" + Config.SignKey;
                //签名
                string sign = (signstr).MD5().ToUpper();
                string postDataXml = "";
                //组装
                postDataXml = postDataXml + "<xml>";
                foreach (string key in dic.Keys.OrderBy(x => x))
                {
                    postDataXml = postDataXml +"<"+key+">"+dic[key] +"</"+key+">";
                }
                // The sign element goes last, outside the sorted fields, and is not part of the
                // string it signs.
                postDataXml = postDataXml + "<sign>" + sign + "</sign>";
                postDataXml = postDataXml + "</xml>";
                string url = Config.BaseUrl + "spay/barcode_refund_report";
 
                string returnStr = "";

                // The reply is written into returnStr through the ref argument, and the TLS
                // setting comes from the global middleware arguments.
                HttpHelper.PostWebRequest(url, postDataXml, Encoding.UTF8, ref returnStr, GlobalHelper._Global._MiddleWareArgs.HttpsTls);
                // "success" here means only that the post returned without throwing; the reply has
                // not been checked yet.
                Ixdenex.MiddleWare.Business.LogService.Logger.WritePayLog("BussinessLog", "success");

                // An empty reply returns State -1, the same state as a failed send that throws.
                if (string.IsNullOrEmpty(returnStr))
                {
                    return new W82RefundResult
                    {
                        State = -1,
                        Desc = "没有等到返回数据或者没有发送成功"
                    };
                }
                // The raw reply is logged before parsing, so it is kept even when parsing or
                // signature checks fail later.
                Ixdenex.MiddleWare.Business.LogService.Logger.WritePayLog("ExceptionLog", "取消微信订单"+sheet_no+"返回值:"+returnStr);

                SortedDictionary<string, object> diclop = JsonTools.FromXml(returnStr);

                string newsign = "";
                // Every returned field except sign is included, so any extra field the gateway
                // adds must also be covered by its signature for the check below to pass.
                foreach (string key in diclop.Keys.OrderBy(x => x))
                {
                    if (key == "sign") continue;
                    if (!string.IsNullOrEmpty(newsign))
                    {
                        newsign = newsign + "&" + key + "=" + diclop[key];
                    }
                    else
                    {
                        newsign = key + "=" + diclop[key];
                    }

                }
                newsign += "&key=" + Config.SignKey;
                #region 验签
                // A reply with no sign is rejected with the whole reply, serialized as JSON, as
                // its description.
                if (!diclop.ContainsKey("sign"))
                {
                    return new W82RefundResult
                    {
                        State = -1,
                        Desc = (diclop == null ? "空" : diclop.ToJson())
                    };
                }
                else if (!diclop["sign"].ToString().Equals((newsign).MD5().ToUpper()))
                {
                    return new W82RefundResult
                    {
                        State = -1,
                        Desc = "微信支付退款验签失败"
                    };
                }
                #endregion

                // err_code must be present and equal to "SUCCESS"; each branch after these checks
                // is reached only when it is.
                if (!diclop.ContainsKey("err_code"))
                {
                    return new W82RefundResult
                    {
                        State = -1,
                        Desc = (diclop == null ? "空" : diclop.ToJson())
                    };
                }
                else if (!diclop["err_code"].ToString().Equals("SUCCESS"))
                {
                    return new W82RefundResult
                    {
                        State = -1,
                        Desc = "微信支付退款" + re_sheet_no + "失败 微信返回错误:" + (diclop == null ? "空" : diclop.ToJson())
                    };
                }
                else if (diclop.ContainsKey("result_code") && diclop["result_code"].ToString().Equals("SUCCESS"))
                {
                    // result_code "SUCCESS" means the refund went through; Desc prefers
                    // err_code_des and falls back to the full reply.
                    return new W82RefundResult
                    {
                        State = 0,
                        Code = diclop["result_code"].ToString(),
                        Desc = (!diclop.ContainsKey("err_code_des") ? diclop.ToJson() : diclop["err_code_des"].ToString())
                    };
                }
                else if (diclop.ContainsKey("warn_result_code") && diclop["warn_result_code"].ToString().Equals("SUCCESS"))
                {
                    // warn_result_code "SUCCESS" is also treated as success (State 0), and Desc
                    // joins err_code, err_code_des and the warning code.
                    return new W82RefundResult
                    {
                        State = 0,
                        Code = diclop["warn_result_code"].ToString(),
                        Desc = ((!diclop.ContainsKey("err_code") ? "" : diclop["err_code"].ToString())
                        + (!diclop.ContainsKey("err_code_des") ? "" : diclop["err_code_des"].ToString())
                        + diclop["warn_result_code"].ToString())
                    };
                }
                else
                {
                    // Desc reads warn_result_code without checking for it, so a reply without that
                    // field throws here and ends up in the catch as State -1.
                    W82RefundResult r = new W82RefundResult
                    {
                        TradeNO = !diclop.ContainsKey("out_refund_no") ? "" : diclop["out_refund_no"].ToString(),
                        Code = !diclop.ContainsKey("err_code") ? "" : diclop["err_code"].ToString(),
                        Desc = (diclop["warn_result_code"].ToString()
                        + (!diclop.ContainsKey("err_code_des") ? "" : diclop["err_code_des"].ToString())
                        + (!diclop.ContainsKey("err_code") ? "" : diclop["err_code"].ToString())
                        + (!diclop.ContainsKey("err_msg") ? "" : diclop["err_msg"].ToString())),
                        BuyerLogonID = ""
                    };
                    string vres = diclop["err_code"].ToString();
                    switch (vres)
                    {
                        case "SYSTEMERROR":
                        case "BANKERROR":
                            r.State = 2;
                            break;
                        case "USERPAYING":
                            r.State = 1;
                            break;
                        case "OUT_TRADE_NO_USED":
                        case "AUTHCODEEXPIRE":
                        case "NOTENOUGH":
                        case "NOAUTH":
                            r.State = 0;
                            break;
                        default:
                            r.State = 4;
                            break;
                    }
                    return r;
                }
            }
            catch (Exception ex)
            {
                // Any exception from building, posting or parsing lands here, and the serialized
                // exception goes into Desc along with the refund number.
                Ixdenex.MiddleWare.Business.LogService.Logger.WritePayLog("BussinessLog", "fail");
                return new W82RefundResult
                {
                    State = -1,
                    Desc = "微信支付退款" + re_sheet_no + "失败_exec_:" + ex.ToJson()
                };
            }

        }
    }




}
