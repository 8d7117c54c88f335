/*
 * Queries the LeShua gateway for a refund order by its sheet number and turns the reply into a
 * W82QueryResult. It builds a "trade.query" request, signs it with MD5 and the shared key, and
 * posts it to the gateway's "/api/getway" endpoint. The XML reply is parsed into a dictionary, its
 * signature is checked the same way, and its pay_type is mapped to a State. Failures come back as
 * State -1 with a reason rather than as thrown exceptions.
 */
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web;
using System.Xml.Serialization;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Service;
using Ixdenex.MiddleWare.Service.BLL;
using Tiger.Utility;
using Tiger.Utility.DbAccess;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.Service.BLL.LeShua
{
    /// <summary>
    /// 乐刷 聚合支付
    /// </summary>
    public partial class SubmitOrderAndPayHelper
    {
        /// <summary>
        /// 查询退款订单
        /// </summary>
        /// <param name="sheetNo">退款流水号</param>
        public static Ixdenex.Alipay.Trade.W82QueryResult QueryRefundOrder(string sheetNo)
        {
            try
            {
                // The group passed to Config.GetMchID is taken from the sheet number: "2000120399"
                // (longer than 6, starts with "2000") gives "12", "3501" gives "35", and anything
                // of 2 characters or fewer keeps "2". A null sheetNo throws here and ends in the
                // catch block as State -1.
                string tribe = "2";//排序组
                if (sheetNo.Length>2)
                {
                    if (sheetNo.Length >6&&sheetNo.Substring(0,4)== "2000")
                    {
                        tribe = sheetNo.Substring(4, 2);
                    }
                    else
                    {
                        tribe = sheetNo.Substring(0, 2);
                    }
                }

                #region 指令集
                // The amount is fixed at "-1" because this is a query and not a charge.
                System.Collections.Generic.Dictionary<string, string> instructSet = new System.Collections.Generic.Dictionary<string, string>();
                instructSet.Add("amount", "-1");
                instructSet.Add("method", "trade.query");
                instructSet.Add("mch_id", Config.GetMchID(tribe));
                instructSet.Add("out_trade_no", sheetNo);
                // Each call sends a new 32-character hex request number, so retries are never
                // reported as duplicates.
                instructSet.Add("out_request_no", System.Guid.NewGuid().ToString().Replace("-", ""));
                #endregion

                #region 构造请求数据
                string postDataStr = "";
                #region 请求串排序
                // The signature only matches if the pairs are joined in key order, as key=value
                // with '&' and without URL encoding.
                foreach (string key in instructSet.Keys.OrderBy(p => p))
                {
                    if (postDataStr != "")
                        postDataStr += "&" + key + "=" + instructSet[key];
                    else
                        postDataStr += key + "=" + instructSet[key];
                }
                #endregion
                // The key is appended only to the string being hashed and is never sent. The
                // digest is added as the last field, so it is not part of its own input.
                postDataStr += "&sign=" + Tiger.Cryptography.MD5.Encrypt(postDataStr + "&key=" + Config.Key);
                #endregion
                string dataString = "";


                #region 发送支付请求
                // The reply body is returned through the ref argument. dataString stays empty if
                // nothing is read back, which the check below treats as a communication failure.
                Ixdenex.Global.HttpHelper.PostWebRequest(Config.NetWork + "/api/getway", postDataStr, Encoding.GetEncoding(Config.Charset), ref dataString, GlobalHelper._Global._MiddleWareArgs.HttpsTls);
                #endregion

                #region 响应结果处理
                // Once the post returns, SetDomainTest is called with true. The catch block calls
                // it with false.
                SetDomainTest(true);
                if (string.IsNullOrEmpty(dataString)) { return new Ixdenex.Alipay.Trade.W82QueryResult() { State = -1, Desc = "乐刷通讯异常" }; }
                LogHelper.Info("退款日志" + sheetNo + " --- ", dataString);
                // The reply is XML despite the JSON helper's name. The resulting dictionary is
                // used both for verification and for building the result.
                var dataDictionary = Ixdenex.Global.JsonTools.FromXml(dataString);//对返回结果的验签
                #region 响应串排序
                postDataStr = "";
                // The check string is built from every field except sign and pay_type, in key
                // order, and then the key is appended. It must match what the gateway hashed, or
                // valid replies will fail the check.
                foreach (string key in dataDictionary.Keys.OrderBy(p => p))
                {
                    if (key == "sign" || key == "pay_type") { continue; }
                    postDataStr += (postDataStr != "") ? "&" + key + "=" + dataDictionary[key] : key + "=" + dataDictionary[key];
                }
                #endregion
                postDataStr += "&key=" + Config.Key;
                // Without a sign field the whole reply is returned as JSON in Desc, so the reason
                // can be seen.
                if (!dataDictionary.ContainsKey("sign")) { return new Ixdenex.Alipay.Trade.W82QueryResult() { State = -1, Desc = JsonConvert.SerializeObject(dataDictionary) }; }
                // A digest mismatch rejects the reply before any field in it is trusted.
                if (dataDictionary["sign"].ToString() != Tiger.Cryptography.MD5.Encrypt(postDataStr)) { return new Ixdenex.Alipay.Trade.W82QueryResult() { State = -1, Desc = "签名失真" }; }
                if (dataDictionary.ContainsKey("pay_type"))
                {
                    // This pay_type returns State 0 at once, with code_msg or the full reply as
                    // Desc. It never reaches the switch below.
                    if (dataDictionary["pay_type"].ToString() == "000008")//如果是支付宝刷卡
                    {
                        return new Ixdenex.Alipay.Trade.W82QueryResult() { State = 0, Code = dataDictionary["pay_type"].ToString(), Desc = dataDictionary.ContainsKey("code_msg") ? dataDictionary["code_msg"].ToString() : JsonConvert.SerializeObject(dataDictionary) };
                    }
                    if (dataDictionary.ContainsKey("alipay_trade_no") && dataDictionary["alipay_trade_no"].ToString() == "000008")//如果是支付宝扫码
                    {
                        return new Ixdenex.Alipay.Trade.W82QueryResult()
                        {
                            State = 0, Code = dataDictionary["alipay_trade_no"].ToString(),
                            Desc = (dataDictionary.ContainsKey("respcd") ? dataDictionary["respcd"].ToString() : "") + (dataDictionary.ContainsKey("code_msg") ? dataDictionary["code_msg"].ToString() : "") + JsonConvert.SerializeObject(dataDictionary)
                        };
                    }
                    // Desc joins alipay_trade_no, code_msg, respcd and respmsg with no separators.
                    // Any missing field adds an empty string.
                    Ixdenex.Alipay.Trade.W82QueryResult alipay = new Ixdenex.Alipay.Trade.W82QueryResult()//构造支付宝退款响应
                    {
                        TradeNO = dataDictionary.ContainsKey("trade_no") ? dataDictionary["trade_no"].ToString() : "",
                        Code = dataDictionary.ContainsKey("pay_type") ? dataDictionary["pay_type"].ToString() : "",
                        Desc = (dataDictionary.ContainsKey("alipay_trade_no") ? dataDictionary["alipay_trade_no"].ToString() : "") + (dataDictionary.ContainsKey("code_msg") ? dataDictionary["code_msg"].ToString() : "") + (dataDictionary.ContainsKey("respcd") ? dataDictionary["respcd"].ToString() : "") + (dataDictionary.ContainsKey("respmsg") ? dataDictionary["respmsg"].ToString() : ""),
                        BuyerLogonID = (dataDictionary.ContainsKey("partner_id") ? dataDictionary["partner_id"].ToString() : "")
                    };
                    // Codes fall into three groups (1 success, 2 failure, 0 in progress), and any
                    // other code gives State 4. Callers have to handle all of these values, plus
                    // -1.
                    switch (dataDictionary["pay_type"].ToString())
                    {
                        case "000001":
                        case "00080902":
                            alipay.State = 1;//支付成功
                            break;
                        case "000008":
                        case "00080901":
                            alipay.State = 2;//支付失败
                            break;
                        case "000004":
                        case "00080101":
                        case "00080201":
                            alipay.State = 0;//支付中
                            break;
                        default:
                            alipay.State = 4;
                            break;
                    }
                    return alipay;//返回支付宝响应
                }
                else
                {
                    // A signed reply with no pay_type cannot be classified, so the raw reply is
                    // returned with State -1.
                    return new Ixdenex.Alipay.Trade.W82QueryResult()
                    {
                        State = -1,
                        Desc = "支付返回类型不包含（pay_type）错误：" + dataString
                    };
                }
                #endregion
            }
            catch (Exception exp)
            {
                // Any exception, including one from parsing or a missing sheet number, is logged
                // and reduced to State -1 with the exception message.
                SetDomainTest(false);
                LogHelper.Error("乐刷", "封装支付宝退款响应失败:" + exp.ToString().Trim());
                return new Ixdenex.Alipay.Trade.W82QueryResult() { State = -1, Desc = exp.Message };
            }
        }
    }
}
