/*
 * Queries the remote lepos.trade.query service for the status of a face-to-face payment and
 * converts the reply into a W82QueryResult. Query builds a parameter set and signs it with an MD5
 * over the sorted key=value string plus the configured private key. It then posts the request,
 * parses the reply, recomputes the reply's signature the same way and maps the return, trade and
 * account status codes onto a numeric State. The shared posTrack flag records whether the remote
 * call went through, and any exception is turned into a State -1 result rather than propagated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

using Ixdenex.Global;

using NewRule = Ixdenex.MiddleWare.Service.BLL.Common.Logging.NewRule;
namespace Ixdenex.MiddleWare.Service.BLL.LeShua
{
    /// <summary>
    /// 提交订单并支付
    /// </summary>
    public partial class SubmitOrderAndPayHelper
    {
        /// <summary>
        /// 查询面对面支付是否成功
        /// </summary>
        /// <param name="sheetNo">支付的订单编号</param> 
        /// <returns></returns>
        public static Ixdenex.Alipay.Trade.W82QueryResult Query(string branchNo, string tradeNo, string sheetNo, int requestNumber = 1)
        {
            try
            {
                Dictionary<string, string> paraTemp = new Dictionary<string, string>();
                paraTemp.Add("service", "lepos.trade.query");
                paraTemp.Add("version", "1.0.5.32");
                paraTemp.Add("mno", branchNo);
                // The trade number is sent only when sheetNo is non-empty; otherwise the request
                // carries only merchant, service, version and request number.
                if (!_Global.IsNullOrEmpty(sheetNo))
                {
                    paraTemp.Add("tradeNo", sheetNo);
                }
                // Each call gets a fresh GUID followed by an underscore as its request number.
                paraTemp.Add("requestNo", Guid.NewGuid().ToString() + "_" + "");

                string strSource = "";
                // Keys are sorted and joined as key=value pairs with &, e.g.
                // mno=M1&requestNo=G_&service=lepos.trade.query&tradeNo=S1&version=1.0.5.32.
                foreach (string key in paraTemp.Keys.OrderBy(p => p))
                {
                    if (_Global.IsNullOrEmpty(strSource))
                    {
                        strSource += key + "=" + paraTemp[key];
                    }
                    else
                    {
                        strSource += "&" + key + "=" + paraTemp[key];
                    }
                }
                // The sign is the 32-character MD5 of that string with &privateKey= and the key
                // appended; the posted body carries only the sign, not the key.
                strSource = strSource + "&sign=" + _Global.Md5(strSource + "&privateKey=" + BLL.LeShua.Config.privateKey, 32);

                string data = "";
                try
                {
                    // A failed post sets posTrack to false and rethrows, so the outer catch turns
                    // it into a State -1 result.
                    Ixdenex.Global.HttpHelper.PostWebRequest(Config.NetWork + "/api/main", strSource, Encoding.GetEncoding(Config.Charset), ref data, GlobalHelper._Global._MiddleWareArgs.HttpsTls);
                    posTrack.DataSourceRight = true;
                }
                catch (Exception ex)
                {
                    posTrack.DataSourceRight = false;
                    throw ex;
                }
                // An empty body is reported as an unavailable network.
                if (_Global.IsNullOrEmpty(data))
                {
                    return new Ixdenex.Alipay.Trade.W82QueryResult() { State = -1, Desc = "网络不可用，请确认网络是否正常。" };
                }
                Common.Logging.NewRule.LogLogic.WriteByKeyAndLevel("Log_SubmitOrderAndPay", sheetNo + "_查询返回值", data, "WARN");

                SortedDictionary<string, object> resultDic = JsonTools.FromXml(data);
                strSource = "";
                // The reply is checked by rebuilding the same sorted string from every field
                // except sign, signType and retCode and comparing its MD5 with the returned sign.
                foreach (string key in resultDic.Keys.OrderBy(p => p))
                {
                    if (key == "sign" || key == "signType" || key == "retCode") continue;
                    if (_Global.IsNullOrEmpty(strSource))
                    {
                        strSource = strSource + key + "=" + resultDic[key];
                    }
                    else
                    {
                        strSource = strSource + "&" + key + "=" + resultDic[key];
                    }
                }
                // A reply without sign is reported with its errDesc; if errDesc is also absent,
                // the lookup throws and the outer catch returns the exception message.
                if (!resultDic.ContainsKey("sign"))
                    return new Ixdenex.Alipay.Trade.W82QueryResult() { State = -1, Desc = resultDic["errDesc"].ToString() };
                if (resultDic["sign"].ToString() != _Global.Md5(strSource + "&privateKey=" + BLL.LeShua.Config.privateKey, 32))
                    return new Ixdenex.Alipay.Trade.W82QueryResult() { State = -1, Desc = "签名验证失败。" };

                if (resultDic.ContainsKey("retCode"))
                {
                    string retCode = resultDic["retCode"].ToString();
                    // For a non-0000 retCode, Desc holds the amt field when present, otherwise
                    // errDesc.
                    if (retCode != "0000")//查询失败
                    {
                        return new Ixdenex.Alipay.Trade.W82QueryResult()
                        {
                            State = 0,
                            Code = retCode,
                            Desc = resultDic.ContainsKey("amt") ? resultDic["amt"].ToString() : resultDic["errDesc"].ToString()
                        };
                    }
                    string accountStatus;
                    // A missing accountStatus becomes an empty string, which the final switch maps
                    // to State 4 unless the tradeStatus check below returns first.
                    if (resultDic.TryGetValue("accountStatus", out object tempOutObj))
                    {
                        accountStatus = tempOutObj.ToString();
                    }
                    else
                    { accountStatus = ""; }
                    // A tradeStatus other than "0000" with no accountStatus is reported as State 0
                    // with the tradeStatus code. The Desc joins respMsg, amt and errDesc; errDesc
                    // is read directly.
                    if (resultDic.ContainsKey("tradeStatus") && resultDic["tradeStatus"].ToString() != "0000" && _Global.IsNullOrEmpty(accountStatus))
                    {
                        return new Ixdenex.Alipay.Trade.W82QueryResult()
                        {
                            State = 0,
                            Code = resultDic["tradeStatus"].ToString(),
                            Desc = (resultDic.ContainsKey("respMsg") ? resultDic["respMsg"].ToString() : "") + (resultDic.ContainsKey("amt") ? resultDic["amt"].ToString() : "") + (resultDic["errDesc"].ToString())
                        };
                    }
                    else
                    {
                        // Desc is built with ToJoinString from errDesc with a trailing period,
                        // tradeStatus, amt, respMsg, account and errDesc again, each empty when
                        // absent.
                        var result = new Ixdenex.Alipay.Trade.W82QueryResult()
                        {
                            TradeNO = resultDic.ContainsKey("leTradeNo") ? resultDic["leTradeNo"].ToString() : "",
                            Code = resultDic.ContainsKey("accountStatus") ? resultDic["accountStatus"].ToString() : "",
                            Desc = new string[] { resultDic.ContainsKey("errDesc") ? resultDic["errDesc"].ToString() + "." : "", resultDic.ContainsKey("tradeStatus") ? resultDic["tradeStatus"].ToString() : "", resultDic.ContainsKey("amt") ? resultDic["amt"].ToString() : "", resultDic.ContainsKey("respMsg") ? resultDic["respMsg"].ToString() : "", resultDic.ContainsKey("account") ? resultDic["account"].ToString() : "", resultDic.ContainsKey("errDesc") ? resultDic["errDesc"].ToString() : "" }.ToJoinString(),
                            BuyerLogonID = resultDic.ContainsKey("account") ? resultDic["account"].ToString() : ""
                        };
                        if (resultDic.ContainsKey("channel"))
                        {
                            // The channel code prefixes the trade number with a label: 05, 06, 10
                            // and 11 get named labels, and any other code gets the generic
                            // channel-code label; e.g. channel 06 with leTradeNo T1 gives 支付宝:T1.
                            switch (resultDic["channel"].ToString())
                            {
                                case "05":
                                    result.TradeNO = "微信:" + result.TradeNO;
                                    break;
                                case "06":
                                    result.TradeNO = "支付宝:" + result.TradeNO;
                                    break;
                                case "10":
                                    result.TradeNO = "银联扫码:" + result.TradeNO;
                                    break;
                                case "11":
                                    result.TradeNO = "银联闪付:" + result.TradeNO;
                                    break;
                                default:
                                    result.TradeNO = "渠道码:" + result.TradeNO;
                                    break;
                            }
                        }
                        switch (accountStatus)
                        {
                            case "0000":
                                result.State = 2;
                                result.Desc = result.Desc + "支付成功";
                                break;
                            case "P005":
                                // Since any channel prefix makes TradeNO non-empty, the raw reply
                                // is logged here only when no channel came back and leTradeNo was
                                // missing or empty.
                                if (String.IsNullOrEmpty(result.TradeNO))
                                    Ixdenex.MiddleWare.Business.LogService.Logger.WritePayLog("", "resultDic为：" + data);
                                result.State = 1;
                                break;
                            case "E005":
                                result.State = 0;
                                break;
                            default:
                                result.State = 4;
                                break;
                        }
                        return result;
                    }
                }
                else
                {
                    // A verified reply without retCode is returned as State -1 with the raw body
                    // attached to Desc.
                    return new Ixdenex.Alipay.Trade.W82QueryResult() { State = -1, Desc = "反馈数据异常" + "返回值：" + data };
                }

            }
            catch (Exception ex)
            {
                // Any exception, including a rethrown transport error or a missing dictionary key,
                // sets posTrack to false, is logged after passing through JSONDecoder and is
                // reported as State -1 with the exception message.
                posTrack.DataSourceRight = false;
                Ixdenex.MiddleWare.Business.LogService.Logger.WritePayLog("支付宝_查询异常", Global._Global.JSONDecoder(ex.ToString()));
                return new Ixdenex.Alipay.Trade.W82QueryResult()
                {
                    State = -1,
                    Desc = ex.Message
                };
            }
        }
    }
}
