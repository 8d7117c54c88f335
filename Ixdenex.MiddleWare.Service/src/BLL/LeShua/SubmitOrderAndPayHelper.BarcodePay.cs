/*
 * Submits a barcode (payment-code) payment to the LeShua gateway and maps the reply to a
 * W82OrderResult. Pay first refuses a repeat of a recently cancelled sheet and maps the branch to
 * a store code. It then builds a parameter map, adding item detail in one of two layouts chosen by
 * the barcode's first two digits, and signs the sorted pairs with an upper-case MD5. The request
 * is posted to the address in Config.NetWork using Config.Charset, and Config.NoUploadItem decides
 * whether items are sent at all. The XML reply is read through error_code, order_status and
 * origin_id into a State, and exceptions raised in the body are logged and returned as State -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Ixdenex.Global;
using Tiger.NewHandler;
using System.Runtime.CompilerServices;
using Ixdenex.TOBPService.Client;
using System.Drawing.Imaging;
using System.Web;
using System.Web.Security;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Runtime.Serialization.Json;
using System.Data.SqlClient;
using System.Data;
using System.Xml.Serialization;
using System.Timers;
using ICSharpCode.SharpZipLib.Zip;
using System.Management;
using RalriTix.Client.Model;
using Ixdenex.MobileReport.ClientModels;
using Communication.Core;
using Newtonsoft.Json.Linq;
using Dapper;

namespace Ixdenex.MiddleWare.Service.BLL.LeShua
{
    public partial class SubmitOrderAndPayHelper
    {
        /// <summary>
        /// State -1 is a failed call, 0 is accepted or pending, 1 is paid, 2 is paid with a pending
        /// auto-cancel note, and 4 is any other outcome; requestNumber is not read in this body.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Ixdenex.Alipay.Trade.W82OrderResult Pay(string sheetNo, string subject, decimal amount, string userBarcode, string cashierNo, string branchNo, string terminalID, string itemString, int requestNumber = 1)
        {
            try
            {
                #region 取消超时订单刷屏

                // A repeat is refused only when all of these hold: a cancel time is stored in
                // GlobalHandler.Func_date under this sheet's key, the barcode is non-empty, and
                // the barcode starts with "2".
                if (GlobalHandler.Func_date.ContainsKey("leshuaSubmitOrderAndPayHelper_Pay_cancel"+sheetNo) && !string.IsNullOrEmpty(userBarcode) && userBarcode.StartsWith("2"))
                {
                    var tt = GlobalHandler.Func_date.Where(p => p.Key == "leshuaSubmitOrderAndPayHelper_Pay_cancel" + sheetNo).First();

                    var LastCancelDate = tt.Value;

                    // The stored value is parsed as a DateTime; text that does not parse throws
                    // and ends in the outer catch. For example, a cancel stored 12 seconds ago
                    // returns -1, while one stored 31 seconds ago lets the payment go ahead.
                    if ((DateTime.Now - DateTime.Parse(LastCancelDate)).TotalSeconds < 30)
                    {
                        Ixdenex.Alipay.Trade.W82OrderResult w82OrderResultError = new Ixdenex.Alipay.Trade.W82OrderResult();

                        w82OrderResultError.State = -1;
                        w82OrderResultError.Desc = "检测到重复订单,请稍候重试.";

                        return w82OrderResultError;
                    }
                }

                #endregion

                // From here on, branchNo holds the store code returned by GetStoreCode, so
                // shop_id, shop_name and store all derive from the mapped value rather than the
                // caller's.
                branchNo = branchNo = Ixdenex.MiddleWare.Service.BLL.Service1.GetStoreCode(branchNo,2);


                DateTime dt_before;
                bool ss = true;
                if (Config.NetWork == "1")
                {
                    // Random.Next(8, 20) excludes its upper bound, so this delay is a whole number
                    // of seconds from 8 to 19.
                    Thread.Sleep(new Random().Next(8, 20) * 1000);

                }

                string branchno0 = GlobalTools.pad_left(branchNo, 5, "0");  //门店编号为 5位

                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("version", "1.0.7"); // 版本号
                dic.Add("barcodeno", userBarcode); //客户出示的条码编号(付款码，下划线开头)
                dic.Add("store", branchno0);//门店编号为 5位
                dic.Add("request_id", GlobalTools.pad_left(sheetNo, 25, "0"));//流水号不足25位前面补0
                // The cast truncates toward zero after scaling to fen, so 12.345 becomes 1234 and
                // 0.009 becomes 0.
                dic.Add("amount", ((int)(amount * 100)).ToString());//实际付款金额以分为单位没有小数点，不得为0
                // The requested padding width is 90 minus the subject's UTF-8 byte count. For
                // example, a subject of six Chinese characters takes 18 bytes and gives a width of
                // 72; the whole value is URL-encoded after the comma is joined.
                dic.Add("goods_desc", System.Net.WebUtility.UrlEncode(subject + @"," + GlobalTools.pad_left("", 90 - Encoding.UTF8.GetByteCount(subject), "0")));//商品描述 最长 90 个字符，UTF-8编码。
                dic.Add("account_type_code", System.Net.WebUtility.UrlEncode(GlobalTools.pad_left("", 128, "0")));//账户类型 选填 128字节,账号类型：CTRIP 携程 BOSS_PAY 去哪儿网
                dic.Add("account_no", System.Net.WebUtility.UrlEncode(GlobalTools.pad_left("", 40, "0")));//账号,选填,最大40位,用户的上述账号类型中对应的用户账号
                dic.Add("subject", System.Net.WebUtility.UrlEncode(GlobalTools.pad_left("", 64, "0")));//支付订单的标题,选填,最大64位
                dic.Add("reserved_account_id", System.Net.WebUtility.UrlEncode(GlobalTools.pad_left("", 20, "0")));//选填，最大 20 位
                dic.Add("reserved_user_id", System.Net.WebUtility.UrlEncode(GlobalTools.pad_left("", 20, "0")));//选填，最大 20 位
                dic.Add("reserved_account_name", System.Net.WebUtility.UrlEncode(GlobalTools.pad_left("", 128, "0")));//选填，最大 128 字节
                dic.Add("reserved_user_name", System.Net.WebUtility.UrlEncode(GlobalTools.pad_left("", 128, "0")));//选填，最大 128 字节
                dic.Add("reserved_subject", System.Net.WebUtility.UrlEncode(GlobalTools.pad_left("", 128, "0")));//选填，最大 128 字节
                dic.Add("reserved_amount", System.Net.WebUtility.UrlEncode(GlobalTools.pad_left("", 128, "0")));//选填，最大 128 字节
                dic.Add("reserved_columns", System.Net.WebUtility.UrlEncode(GlobalTools.pad_left("", 128, "0")));//选填，最大 128 字节
                dic.Add("reserved_categories", System.Net.WebUtility.UrlEncode(GlobalTools.pad_left("", 128, "0")));//选填，最大 128 字节
                dic.Add("reserved_scene", System.Net.WebUtility.UrlEncode(GlobalTools.pad_left("", 128, "0")));//选填，最大 128 字节
                // shop_id and shop_name both carry the mapped branch code, requested at widths 10
                // and 16.
                dic.Add("shop_id", GlobalTools.pad_left(branchNo, 10, "0"));//店铺ID 必填 10位数字
                dic.Add("shop_name", GlobalTools.pad_left(branchNo, 16, "0"));//店铺名称
                // When the NOUPLOADITEM option is "1", or the item text is empty, no goods_detail
                // or items field is sent.
                if (!Config.NoUploadItem)
                {
                    if (!string.IsNullOrEmpty(itemString))
                    {
                        // The item text is URL-encoded here, before either branch below parses it
                        // as JSON.
                        itemString = System.Net.WebUtility.UrlEncode(itemString);

                        // A barcode shorter than two characters makes Substring throw, which ends
                        // in the outer catch with State -1.
                        string czCode = userBarcode.Substring(0, 2);
                        switch (czCode)
                        {
                            case "26"://支付宝
                            case "25":
                            case "12":
                            case "11":
                            case "10":
                            case "15":
                            case "16":
                            case "19":
                            case "13":
                                {
                                    // This group sends goods_detail, a JSON object wrapping the
                                    // list, without URL encoding. Each entry repeats the name in
                                    // three fields and the item code in two, and gives the price
                                    // as the item's own text with type fixed at 0.
                                    var itemlist = Ixdenex.Global.JsonTools.JavaJsonToObject<List<item>>(itemString);

                                    List<object> rtn = new List<object>();

                                    foreach (var v in itemlist)
                                    {
                                        rtn.Add(new
                                        {
                                            p_n = v.name,
                                              title = v.name,
                                              short_title = v.name,
                                            o_n = v.itemcode,
                                            p_id = v.itemcode,
                                            p_p = v.price.ToString(),
                                            p_num = (int)v.number.ToInt(0),
                                            type = 0
                                        });
                                    }
                                    dic.Add("goods_detail", Ixdenex.Alipay.Trade.financejlist.Serialize(new
                                    {
                                        goods_detail = rtn
                                    }));
                                }
                                break;
                            case "28":
                            case "29":
                            case "30"://微信
                            case "31":
                            case "37"://京东擎付
                            case "14":
                            case "17":
                            case "76":
                            case "50":
                            case "51":
                            case "62":
                            case "68":
                            case "60":
                            case "72":
                                {
                                    // This group sends items as a bracketed and URL-encoded JSON
                                    // array. Prices are converted to whole fen and quantities are
                                    // truncated to whole numbers, so a price of "3.5" gives "350"
                                    // and a number of "2.9" gives 2.
                                    var itemlist = Ixdenex.Global.JsonTools.JavaJsonToObject<List<item>>(itemString);

                                    List<new_item> rtn = new List<new_item>();

                                    foreach (var v in itemlist)
                                    {
                                        rtn.Add(new new_item()
                                        {
                                            p_n = v.name,
                                            p_id = v.itemcode,
                                            p_p = ((int)(NumberTool.ToDouble(v.price) * 100)).ToString(),
                                            p_num = (int)NumberTool.ToDouble(v.number)
                                        });
                                    }

                                    dic.Add("items", System.Net.WebUtility.UrlEncode("[" + Ixdenex.Alipay.Trade.financejlist.Serialize(rtn) + "]"));
                                }
                                break;
                            default:
                                // Any other prefix reads the item text through FromXml under the
                                // name "itemString" and sends it in brackets, URL-encoded.
                                dic.Add("items", System.Net.WebUtility.UrlEncode("[" + itemString.FromXml<String>("itemString") + "]"));
                                break;

                        }
                    }
                }
                try
                {
                    // If ReGetTrueBranchNo throws, the exception is discarded and the request goes
                    // out without store_code.
                    dic.Add("store_code", TransGatewayHelper.ReGetTrueBranchNo(branchno0, terminalID));
                }
                catch (Exception Ex)
                {

                }

                dic.Add("ts", LanleToTimeHelper.GetTimeStampInt13().ToString());

                string strJson = "";
                // Keys are sorted with the default string comparer. Only the first pair gets a
                // leading "&", and every pair ends with "&", so the text starts
                // "&account_no=...&account_type_code=...&". The MD5 of exactly this text,
                // upper-cased, is then appended under a fixed parameter name as the signature.
                foreach (var v in dic.Keys.OrderBy(p => p))
                {
                    if (string.IsNullOrEmpty(strJson))
                        strJson += "&";

                    strJson += v + "=" + dic[v] + "&";
                }
                //将字符转换成大写子符
                strJson += "ykfLscmqazqqHvZx=" + Ixdenex.Global.HashHelper.CalculateMD5Hash_32(strJson).ToUpper();

                string content = "";
                dt_before = DateTime.Now;
                try
                {
                    // The URL is Config.NetWork with the path appended, so NetWork must hold the
                    // scheme and host. A thrown post is rethrown and handled by the outer catch.
                    Ixdenex.Global.HttpHelper.PostWebRequest(Config.NetWork + @"/barcodePay/w83/submitorderandpay.json", strJson, Encoding.GetEncoding(Config.Charset), ref content, GlobalHelper._Global._MiddleWareArgs.HttpsTls);
                    ss = true;
                }
                catch (Exception e)
                {
                    ss = false;
                    throw e;
                }

                // An empty reply returns -1 before logging or parsing.
                if (string.IsNullOrEmpty(content))
                {
                    Ixdenex.Alipay.Trade.W82OrderResult w82OrderResultError = new Ixdenex.Alipay.Trade.W82OrderResult();

                    w82OrderResultError.State = -1;
                    w82OrderResultError.Desc = "解析返回值异常，返回为空。";

                    return w82OrderResultError;
                }
                else if (ss)
                {
                    // One JSON-like line per call is appended under the PaySheetNoLog folder,
                    // holding the timing, sheet, barcode, URL, full request and raw reply. The
                    // values are inserted as they are, without escaping.
                    TextInstrument.GetWriteStringBuilder("../logs/PaySheetNoLog/".GetPath(), new StringBuilder()
                        .Append("{\"DateTime\":\"").Append(DateTime.Now.ToString("yyyy-MM-dd")).Append("\",")
                                         .Append("\"Type\":\"1\",")
                                         .Append("\"beginTime\":\"").Append(dt_before.ToString("yyyy-MM-dd HH:mm:ss ")).Append("\",")
                                         .Append("\"endTime\":\"").Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ")).Append("\",")
                                         .Append("\"sheetNo\":\"").Append(sheetNo).Append("\",")
                                         .Append("\"showBarcode\":\"").Append(userBarcode).Append("\",")
                                         .Append("\"StartUrl\": \"").Append(Config.NetWork + @"/barcodePay/w83/submitorderandpay.json").Append("\",")
                                         .Append("\"Request\": \"").Append(strJson).Append("\",")
                                         .Append("\"Result\": \"").Append(content).Append("\"")
                                         .Append("}\r\n")
                                         .ToString());
                }
                // The reply is XML, read into a key-value map that the checks below rely on.
                var responseArray0 = Ixdenex.Global.JsonTools.FromXml(content);    //XML转换


                // A reply with no error_code returns -1, and the description carries both the
                // serialized map and the raw reply.
                if (!responseArray0.ContainsKey("error_code"))
                {
                    Ixdenex.Alipay.Trade.W82OrderResult w82OrderResultError = new Ixdenex.Alipay.Trade.W82OrderResult();

                    w82OrderResultError.State = -1;
                    w82OrderResultError.Desc = Ixdenex.Alipay.Trade.financejlist.Serialize(responseArray0) + content;

                    return w82OrderResultError;
                }
                else if (responseArray0["error_code"].ToString() != "104" && responseArray0["error_code"].ToString() != "0")
                {
                    // Any error_code other than "104" or "0" is a failure. Its description joins
                    // err_code_des and key when present, and Code is filled only for "101".
                    Ixdenex.Alipay.Trade.W82OrderResult w82OrderResultError = new Ixdenex.Alipay.Trade.W82OrderResult();

                    w82OrderResultError.State = -1;
                    w82OrderResultError.Desc = (responseArray0.ContainsKey("err_code_des") ? responseArray0["err_code_des"].ToString() : "") + ((responseArray0.ContainsKey("key")) ? responseArray0["key"].ToString() : "");

                    //增加判断 写入额外的错误字段
                    if (!string.IsNullOrEmpty(responseArray0["error_code"].ToString()) && responseArray0["error_code"].ToString() == "101")
                    {
                        w82OrderResultError.Code = responseArray0["error_code"].ToString();
                    }

                    return w82OrderResultError;
                }

                if (responseArray0.ContainsKey("error_code"))
                {
                    // Code "104" is reported as State 0, which means pending, not failed, and
                    // carries the gateway's description when it has one.
                    if (responseArray0["error_code"].ToString().Equals("104"))
                    {
                        Ixdenex.Alipay.Trade.W82OrderResult w82OrderResultError = new Ixdenex.Alipay.Trade.W82OrderResult();
                        w82OrderResultError.State = 0;
                        w82OrderResultError.Code = (responseArray0["error_code"].ToString());
                        w82OrderResultError.Desc = responseArray0.ContainsKey("err_code_des") ? responseArray0["err_code_des"].ToString() : Ixdenex.Alipay.Trade.financejlist.Serialize(responseArray0);
                        return w82OrderResultError;
                    }
                    else if (responseArray0.ContainsKey("order_status") && responseArray0["order_status"].ToString().Equals("2"))
                    {
                        // An order_status of "2" reaching this point is also reported as State 0
                        // with code and messages.
                        Ixdenex.Alipay.Trade.W82OrderResult w82OrderResultError = new Ixdenex.Alipay.Trade.W82OrderResult();
                        w82OrderResultError.State = 0;
                        w82OrderResultError.Code = responseArray0["error_code"].ToString();
                        w82OrderResultError.Desc = ((responseArray0.ContainsKey("api_error_msg")) ? responseArray0["api_error_msg"].ToString() : "") + ((responseArray0.ContainsKey("err_code_des")) ? responseArray0["err_code_des"].ToString() : "") + Ixdenex.Alipay.Trade.financejlist.Serialize(responseArray0);
                        return w82OrderResultError;
                    }
                    else
                    {
                        // The remaining replies build a full result: TradeNO from bank_seq_no,
                        // BuyerLogonID from user_account, and a description that starts with the
                        // error prefix even on success.
                        Ixdenex.Alipay.Trade.W82OrderResult w82OrderResult = new Ixdenex.Alipay.Trade.W82OrderResult();
                        w82OrderResult.TradeNO = (responseArray0.ContainsKey("bank_seq_no") ? responseArray0["bank_seq_no"].ToString() : "");
                        w82OrderResult.Code = (responseArray0["error_code"].ToString());
                        w82OrderResult.Desc = ("发生错误:" + ((responseArray0.ContainsKey("api_error_msg")) ? responseArray0["api_error_msg"].ToString() : "") + ((responseArray0.ContainsKey("err_code_des")) ? responseArray0["err_code_des"].ToString() : "") + ((responseArray0.ContainsKey("order_status")) ? responseArray0["order_status"].ToString() : "") + Ixdenex.Alipay.Trade.financejlist.Serialize(responseArray0));
                        w82OrderResult.BuyerLogonID = (responseArray0.ContainsKey("user_account") ? responseArray0["user_account"].ToString() : "");


                        // origin_id prefixes TradeNO with a digit: 406 gives "1", 105 gives "4"
                        // and 104 gives "3". For example, bank_seq_no "ABC" with origin_id 105
                        // becomes "4ABC".
                        if (responseArray0.ContainsKey("origin_id"))
                        {
                            #region 增加判断 写入额外的错误字段
                            //106,105,104
                            if (!string.IsNullOrEmpty(responseArray0["origin_id"].ToString()) && responseArray0["origin_id"].ToString() == "406")
                            {
                                //1 原交易受理失败 （返回1时 要求商户查询原交易状态，当前订单不能做撤销动作）
                                w82OrderResult.TradeNO = "1" + w82OrderResult.TradeNO;
                            }
                            else if (!string.IsNullOrEmpty(responseArray0["origin_id"].ToString()) && responseArray0["origin_id"].ToString() == "105")
                            {
                                //4 原交易不支持撤销（返回4时，商户可以进行重新发起）
                                w82OrderResult.TradeNO = "4" + w82OrderResult.TradeNO;
                            }
                            else if (!string.IsNullOrEmpty(responseArray0["origin_id"].ToString()) && responseArray0["origin_id"].ToString() == "104")
                            {
                                //3 撤消失败 （返回3时 请不要做重复交易）
                                w82OrderResult.TradeNO = "3" + w82OrderResult.TradeNO;
                            }
                            else if (!string.IsNullOrEmpty(responseArray0["origin_id"].ToString()) && (responseArray0["origin_id"].ToString() == "101" || responseArray0["origin_id"].ToString() == "102"))
                            {
                                // For origin_id 101 or 102, a separate -1 result is returned
                                // instead, carrying origin_id as its Code, so the prefixed TradeNO
                                // is not part of what is returned.
                                w82OrderResult.TradeNO = "38" + w82OrderResult.TradeNO;

                                Ixdenex.Alipay.Trade.W82OrderResult w82OrderResultError = new Ixdenex.Alipay.Trade.W82OrderResult();

                                w82OrderResultError.State = -1;
                                w82OrderResultError.Desc = "请稍后重试！" + content;
                                w82OrderResultError.Code = responseArray0["origin_id"].ToString();

                                return w82OrderResultError;
                            }
                            #endregion
                        }


                        // With order_status present, "2" gives State 2 and any other value gives
                        // State 1. Without it, error_code "0" gives State 0 and any other code
                        // gives State 4.
                        if (responseArray0.ContainsKey("order_status"))
                        {
                            if (responseArray0["order_status"].ToString().Equals("2"))
                            {
                                w82OrderResult.State = 2;
                                w82OrderResult.Desc += "|30s后自动撤单";
                            }
                            else
                            {
                                if (string.IsNullOrWhiteSpace(w82OrderResult.TradeNO))
                                {
                                    // A paid reply with no bank sequence number is still returned
                                    // as paid, and only the raw reply is written to the pay log.
                                    Ixdenex.MiddleWare.Business.LogService.Logger.WritePayLog("SubmitOrderAndPayHelper_Pay", "{\"msg\":\"成功返回为空\",\"content\":\"" + content + "\"}");
                                }
                                w82OrderResult.State = 1;
                                w82OrderResult.Desc += "|支付成功";
                            }
                        }
                        else if (responseArray0["error_code"].ToString().Equals("0"))
                        {
                            w82OrderResult.State = 0;
                        }
                        else
                        {
                            w82OrderResult.State = 4;
                        }

                        return w82OrderResult;
                    }

                }
                else
                {
                    Ixdenex.Alipay.Trade.W82OrderResult w82OrderResultError = new Ixdenex.Alipay.Trade.W82OrderResult();

                    w82OrderResultError.State = -1;
                    w82OrderResultError.Desc = "支付发生异常:" + content;

                    return w82OrderResultError;
                }
            }
            catch (Exception ex)
            {
                // The full exception text goes to the pay log, while the caller receives only
                // ex.Message under State -1.
                Ixdenex.MiddleWare.Business.LogService.Logger.WritePayLog("SubmitOrderAndPayHelper_Pay", "{\"msg\":\"支付异常\",\"content\":\"" + ex.ToString() + "\"}");

                Ixdenex.Alipay.Trade.W82OrderResult w82OrderResultError = new Ixdenex.Alipay.Trade.W82OrderResult();

                w82OrderResultError.State = -1;
                w82OrderResultError.Desc = ex.Message;

                return w82OrderResultError;
            }
        }
    }
}
