/*
 * Builds signed JSON requests to a payment gateway at Config.PayUrl to charge a customer barcode,
 * query a charge, cancel or refund it, and query a refund, then maps each JSON reply onto W82
 * result objects. Every public method follows one path: it fills a dictionary with Config.MchID
 * and the call's fields, joins the sorted pairs with "&", appends "&key=" and Config.MchKey, adds
 * the upper-case MD5 of that text as "sign", and posts the dictionary as JSON. The reply is parsed
 * as CIBPayResult, and its status and state codes choose the State of the result: 1 success, 2
 * timeout, 0 refused, and -1 for exceptions and, outside Pay, failed calls. The trade number that
 * Pay returns is type + sheet number + gateway order id. Query and RefundOrder cut that number
 * apart to recover the gateway order id. The first touch of Config here runs its static
 * constructor, which loads the merchant number and key the signatures use.
 */
using Communication.Core;
using System;
using System.Data;
using System.Text;
using Ixdenex.Alipay.Trade;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Tiger.NewHandler;

using ICSharpCode.SharpZipLib.Zip;
using System.Web;
using System.Runtime.Serialization.Json;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Web.Services;
using Newtonsoft.Json;
using System.Linq;

using Ixdenex.Open.Abstract;
using Newtonsoft.Json.Linq;
using Ixdenex.MobileReport.ClientModels;
using Dapper;
using Ixdenex.MiddleWare.Service.BLL;
using RalriTix.Client.Model;

namespace Ixdenex.MiddleWare.Service.BLL.CIB
{
    public class SubmitOrderAndPayHelper
    {
        /// <summary>
        /// 获得付款类型
        /// </summary>
        /// <param name="userBarcode"></param>
        /// <returns></returns>
        private static string GetPayType(object userBarcode)
        {
            // Only the first two characters are read, so the result depends on the barcode prefix
            // alone. A null barcode, or one shorter than two characters, throws here, and Pay's
            // catch turns that into State -1. Query skips this call when the barcode is empty.
            string invoiceNo = userBarcode.ToString().Substring(0, 2);
            switch (invoiceNo)
            {
                // The name returned becomes the start of the trade number. For example, a barcode
                // starting "28" with sheet "S1" gives a trade number beginning "AlipayS1".
                case "01":
                case "28":
                case "36":
                case "11":
                case "10":
                case "40":
                    return "Alipay";
                case "51":
                case "52":
                case "53":
                case "374":
                case "375":
                case "008":
                    return "WeChat";
            }
            // Any other prefix yields "other", which still leads the trade number. The prefix does
            // not matter when Query and RefundOrder recover the gateway order id, because they cut
            // at the sheet number instead.
            return "other";
        }

        /// <summary>
        /// 支付
        /// </summary>
        /// <param name="sheetNo"></param>
        /// <param name="subject"></param>
        /// <param name="amount"></param>
        /// <param name="userBarcode"></param>
        /// <param name="cashierNo"></param>
        /// <param name="branchNo"></param>
        /// <param name="terminalID"></param>
        /// <param name="itemString"></param>
        /// <returns></returns>
        public static W82OrderResult Pay(string sheetNo, string subject, decimal amount, string userBarcode, string cashierNo, string branchNo, string terminalID, string itemString)
        { 
            try
            {
                // This is a version expiry gate. When either key is in GlobalHandler.Func_date,
                // its value is read as a date, and once the current time is past it every payment
                // returns State -1 before any request is built.
                if (GlobalHandler.Func_date.ContainsKey("201909W8presell") || GlobalHandler.Func_date.ContainsKey("201912W8presell"))
                {
                    // If both keys exist, First takes whichever the collection enumerates first. A
                    // value that DateTime.Parse cannot read throws, and the catch also ends that
                    // in State -1.
                    string _dataDate = GlobalHandler.Func_date.Where(p => p.Key == "201912W8presell" || p.Key == "201909W8presell").First().Value;

                    if (DateTime.Now > DateTime.Parse(_dataDate))
                        return new W82OrderResult() { State = -1, Desc = "当前版本因为过期已停用，请升级后新版本后再使用。" };
                }

                string type = GetPayType(userBarcode);
                // The dictionary holds only the fields to be signed. total_fee is the decimal
                // formatted by the current culture with its scale kept, so 12.50m is sent as
                // "12.50" where the culture uses a point.
                var args = new Dictionary<string, string>();
                args.Add("mch_id", Config.MchID);
                args.Add("total_fee", amount.ToString());
                args.Add("sheet_no", sheetNo);
                args.Add("card_no", userBarcode);
                args.Add("subject", subject);
                args.Add("sub_store_num", cashierNo);
                args.Add("nonce_str", "nonce_str");
                //按照参数名ASCII码从小到大排序（字典序）
                string stringA = "";

                // Keys are sorted with OrderBy's default string comparer, and values are appended
                // as they stand, without URL encoding. Adding, renaming or removing a field
                // therefore changes the signed text.
                foreach (var key in args.Keys.OrderBy(k => k))
                {
                    // The "&" goes only between pairs, so the string never starts with one.
                    if (!String.IsNullOrEmpty(stringA))
                        stringA += "&";

                    //将排序后的参数名和参数值，使用URL键值对格式拼接成字符串stringA
                    stringA += key + "=" + args[key];
                }
                //拼接接口密钥
                stringA += "&key=" + Config.MchKey;

                // The key is appended after the sorted pairs rather than sorted among them. The
                // UTF-8 bytes are then hashed and the hex upper-cased, the same way in all four
                // methods.
                var signStr = MD5Helper.GetMD5HashFromByte(System.Text.Encoding.UTF8.GetBytes(stringA)).ToUpper();
                // "sign" is added only after hashing, so it is sent with the request but is not
                // part of its own input.
                args.Add("sign", signStr);
                string post_string = "";
                string result = "";
                // The reply body is read from post_string. When the post returns false, result is
                // reported as the error text instead.
                if (Ixdenex.Global.HttpHelper.PostWebRequests(Config.PayUrl + "/pay", JsonTools.JavaObjectToJson(args), System.Text.Encoding.UTF8, ref result, ref post_string, GlobalHelper._Global._MiddleWareArgs.HttpsTls) == true)
                {
                    // A reply that does not parse to an object goes to the else branch, which
                    // returns State 0 with the raw body appended to Desc.
                    var payResult = JsonTools.JavaJsonToObject<CIBPayResult>(post_string);
                    if (payResult != null)
                    {
                        // An empty status is taken as success without looking at state. The trade
                        // number then has no gateway order id, for example "AlipayS1".
                        if (String.IsNullOrEmpty(payResult.status))
                        {
                            return new W82OrderResult() { State = 1, TradeNO = type + sheetNo + "", Desc = "交易成功" };
                        }
                        else
                        {
                            // Both status branches apply the same state rules. "0000" gives State
                            // 1, "1111" gives State 2, and any other state gives State 0 with the
                            // code and Message in Desc.
                            if (payResult.status == "000_999_0001")
                            {
                                if (payResult.state == "0000")
                                {
                                    // The trade number is type + sheetNo + upOrderId, so "WeChat",
                                    // "S1" and "U9" give "WeChatS1U9". Query and RefundOrder
                                    // recover "U9" by cutting after the last occurrence of the
                                    // sheet number.
                                    return new W82OrderResult() { State = 1, TradeNO = type + sheetNo + "" + payResult.upOrderId, Desc = "交易成功" };
                                }
                                else if (payResult.state == "1111")
                                {
                                    return new W82OrderResult() { State = 2, TradeNO = type + sheetNo + "" + payResult.upOrderId, Desc = "交易超时" };
                                }
                                else
                                {
                                    return new W82OrderResult() { State = 0, Desc = "失败代码" + payResult.state + payResult.Message };
                                }
                            }
                            else
                            {
                                if (String.IsNullOrEmpty(payResult.state))
                                    payResult.state = "";

                                if (payResult.state == "0000")
                                {
                                    return new W82OrderResult() { State = 1, TradeNO = type + sheetNo + "" + payResult.upOrderId, Desc = "交易成功" };
                                }
                                else if (payResult.state == "1111")
                                {
                                    return new W82OrderResult() { State = 2, TradeNO = type + sheetNo + "" + payResult.upOrderId, Desc = "交易超时" };
                                }
                                else
                                {
                                    return new W82OrderResult() { State = 0, Desc = "失败代码" + payResult.state + payResult.Message };
                                }
                            }
                        }
                    }
                    else
                    {
                        return new W82OrderResult() { State = 0, Desc = "交易失败" + post_string };
                    }
                }
                else
                {
                    // Pay reports parse and transport failures as State 0. Query, RefundOrder and
                    // QueryRefundOrder report the same cases as State -1.
                    return new W82OrderResult() { State = 0, Desc = "调用通行宝服务失败" + result };
                }
            }
            catch (Exception ex)
            {
                // The full exception is logged to the database, but only ex.Message goes back in
                // Desc. The other three methods return ex.ToString(), which includes the stack
                // trace.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("ACT_CIB_SubmitOrderAndPay", "error:" + ex.ToString().Trim());
                return new Ixdenex.Alipay.Trade.W82OrderResult() { State = -1, Desc = ex.Message };
            }
        }

        /// <summary>
        /// 支付查询
        /// </summary>
        /// <param name="sheetNo"></param>
        /// <param name="tradeNo"></param>
        /// <param name="userBarCode"></param>
        /// <returns></returns>
        public static W82QueryResult Query(string sheetNo, string tradeNo, string userBarCode, string source_trade_no)
        {
            try
            {
                // Without a barcode the type stays "other". It only affects a rebuilt trade
                // number, not the request itself.
                string type = "other";
                if (!String.IsNullOrEmpty(userBarCode))
                    type = GetPayType(userBarCode);

                var args = new Dictionary<string, string>();
                args.Add("mch_id", Config.MchID);
                if (!String.IsNullOrEmpty(tradeNo))
                {
                    // For example, tradeNo "WeChatS1U9" with sheetNo "S1": LastIndexOf gives 6,
                    // plus the length 2 is 8, and Substring(8) is "U9". A tradeNo without the
                    // sheet number is sent whole. A null sheetNo with a non-empty tradeNo makes
                    // Contains throw, which ends in State -1.
                    if (tradeNo.Contains(sheetNo))
                    {
                        args.Add("up_order_id", tradeNo.Substring(tradeNo.LastIndexOf(sheetNo) + sheetNo.Length));
                    }
                    else
                    {
                        args.Add("up_order_id", tradeNo);
                    }
                }
                // sheet_no is added only when present, so a query can go by gateway order id,
                // sheet number or both. Whatever is present is signed.
                if (!String.IsNullOrEmpty(sheetNo))
                {
                    args.Add("sheet_no", sheetNo);
                }

                //按照参数名ASCII码从小到大排序（字典序）
                string stringA = "";

                // For a query with merchant M, sheet S1 and no trade number, the signed text is
                // "mch_id=M&sheet_no=S1&key=" followed by the merchant key.
                foreach (var key in args.Keys.OrderBy(k => k))
                {
                    if (!String.IsNullOrEmpty(stringA))
                        stringA += "&";

                    //将排序后的参数名和参数值，使用URL键值对格式拼接成字符串stringA
                    stringA += key + "=" + args[key];
                }
                //拼接接口密钥
                stringA += "&key=" + Config.MchKey;

                var signStr = MD5Helper.GetMD5HashFromByte(System.Text.Encoding.UTF8.GetBytes(stringA)).ToUpper();
                string message = "";
                args.Add("sign", signStr);
                string post_string = "";
                // This is the same "/payQuery" endpoint that QueryRefundOrder posts to, but here
                // the reply is judged by payment codes.
                if (Global.HttpHelper.PostWebRequests(Config.PayUrl + "/payQuery", JsonTools.JavaObjectToJson(args), System.Text.Encoding.UTF8, ref message, ref post_string, GlobalHelper._Global._MiddleWareArgs.HttpsTls) == true)
                {
                    var payResult = JsonTools.JavaJsonToObject<CIBPayResult>(post_string);
                    if (payResult != null)
                    {
                        if (String.IsNullOrEmpty(payResult.status))
                        {
                            // A non-empty source_trade_no is returned unchanged as TradeNO.
                            // Otherwise the number is rebuilt as in Pay, for example "other" +
                            // "S1" + "U9" when no barcode was given.
                            return new W82QueryResult() { State = 1, TradeNO = String.IsNullOrEmpty(source_trade_no) ? type + sheetNo + "" + payResult.upOrderId : source_trade_no, Desc = "交易成功" };
                        }
                        else
                        {
                            if (payResult.status == "000_999_0001")
                            {
                                if (payResult.state == "0000")
                                {
                                    return new W82QueryResult() { State = 1, TradeNO = String.IsNullOrEmpty(source_trade_no) ? type + sheetNo + "" + payResult.upOrderId : source_trade_no, Desc = "交易成功" };
                                }
                                else if (payResult.state == "1111")
                                {
                                    return new W82QueryResult() { State = 2, TradeNO = String.IsNullOrEmpty(source_trade_no) ? type + sheetNo + "" + payResult.upOrderId : source_trade_no, Desc = "交易超时" };
                                }
                                else
                                {
                                    // Failures carry no TradeNO; only the state code and gateway
                                    // message reach Desc.
                                    return new W82QueryResult() { State = 0, Desc = "失败代码" + payResult.state + payResult.Message };
                                }
                            }
                            else
                            {
                                if (String.IsNullOrEmpty(payResult.state))
                                    payResult.state = "";
                                if (payResult.state == "0000")
                                {
                                    return new W82QueryResult() { State = 1, TradeNO = String.IsNullOrEmpty(source_trade_no) ? type + sheetNo + "" + payResult.upOrderId : source_trade_no, Desc = "交易成功" };
                                }
                                else if (payResult.state == "1111")
                                {
                                    return new W82QueryResult() { State = 2, TradeNO = String.IsNullOrEmpty(source_trade_no) ? type + sheetNo + "" + payResult.upOrderId : source_trade_no, Desc = "交易超时" };
                                }
                                else
                                {
                                    return new W82QueryResult() { State = 0, Desc = "失败代码" + payResult.state + payResult.Message };
                                }
                            }
                        }
                    }
                    else
                    {
                        // An unparsable reply gives State -1 with message in Desc, not the reply
                        // body as Pay reports it.
                        return new W82QueryResult() { State = -1, Desc = message };
                    }
                }
                else
                {
                    return new W82QueryResult() { State = -1, Desc = message };
                }
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("ACT_CIB_SubmitOrderAndPay", "error:" + ex.ToString());
                // Desc holds the whole ex.ToString() text, stack trace included.
                return new W82QueryResult() { State = -1, Desc = ex.ToString() };
            }
        }

        /// <summary>
        /// 作废
        /// </summary>
        /// <param name="sheetNo"></param>
        /// <param name="tradeNo"></param>
        /// <param name="refund_sheet_no"></param>
        /// <param name="amount"></param>
        /// <returns></returns>
        public static W82RefundResult RefundOrder(string sheetNo, string tradeNo, string refund_sheet_no, decimal amount)
        {
            try
            {
                var args = new Dictionary<string, string>();
                args.Add("mch_id", Config.MchID);
                // up_order_id is derived exactly as in Query. For example, "AlipayS1U9" with sheet
                // "S1" sends "U9".
                if (!String.IsNullOrEmpty(tradeNo))
                {
                    if (tradeNo.Contains(sheetNo))
                    {
                        args.Add("up_order_id", tradeNo.Substring(tradeNo.LastIndexOf(sheetNo) + sheetNo.Length));
                    }
                    else
                    {
                        args.Add("up_order_id", tradeNo);
                    }
                }

                // refund_sheetno and fee are always sent and signed. fee is formatted by the
                // current culture, the same way as Pay's total_fee.
                args.Add("refund_sheetno", refund_sheet_no);
                args.Add("fee", amount.ToString());

                //按照参数名ASCII码从小到大排序（字典序）
                string stringA = "";

                foreach (var key in args.Keys.OrderBy(k => k))
                {
                    if (!String.IsNullOrEmpty(stringA))
                        stringA += "&";

                    //将排序后的参数名和参数值，使用URL键值对格式拼接成字符串stringA
                    stringA += key + "=" + args[key];
                }
                //拼接接口密钥
                stringA += "&key=" + Config.MchKey;

                var signStr = MD5Helper.GetMD5HashFromByte(System.Text.Encoding.UTF8.GetBytes(stringA)).ToUpper();
                string message = "";
                args.Add("sign", signStr);
                string post_string = "";
                // The cancel request posts to PayUrl + "/cancel". Its reply uses the same
                // CIBPayResult shape as a payment reply.
                if (Global.HttpHelper.PostWebRequests(Config.PayUrl + "/cancel", JsonTools.JavaObjectToJson(args), System.Text.Encoding.UTF8, ref message, ref post_string, GlobalHelper._Global._MiddleWareArgs.HttpsTls) == true)
                {
                    var payResult = JsonTools.JavaJsonToObject<CIBPayResult>(post_string);
                    if (payResult != null)
                    {
                        if (String.IsNullOrEmpty(payResult.status))
                        {
                            // An empty status counts as a successful refund, but TradeNO is then
                            // empty because the gateway order id is not read.
                            return new W82RefundResult() { State = 1, TradeNO = "", Desc = "退款成功" };
                        }
                        else
                        {
                            if (payResult.status == "000_999_0001")
                            {
                                // Three state codes count as refund success and all others as
                                // State 0. Refunds have no timeout result, unlike Pay and Query,
                                // which return State 2.
                                if (payResult.state == "0000" || payResult.state == "2001" || payResult.state == "1008")
                                {
                                    return new W82RefundResult() { State = 1, TradeNO = payResult.upOrderId, Desc = "退款成功" };
                                }
                                else
                                {
                                    return new W82RefundResult() { State = 0, Desc = "失败代码" + payResult.state + payResult.Message };
                                }
                            }
                            else
                            {
                                // Here a null state is not replaced with "". It compares unequal
                                // to all three codes and ends in the failure branch.
                                if (payResult.state == "0000" || payResult.state == "2001" || payResult.state == "1008")
                                {
                                    return new W82RefundResult() { State = 1, TradeNO = payResult.upOrderId, Desc = "退款成功" };
                                }
                                else
                                {
                                    return new W82RefundResult() { State = 0, Desc = "失败代码" + payResult.state + payResult.Message };
                                }
                            }
                        }
                    }
                    else
                    {
                        return new W82RefundResult() { State = -1, Desc = message };
                    }
                }
                else
                {
                    return new W82RefundResult() { State = -1, Desc = message };
                }
            }
            catch (Exception ex)
            {
                // Refund errors are logged under their own tag, unlike the tag Pay and Query
                // share.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("ACT_BeBa_RefundOrder", "error:" + ex.ToString());
                return new W82RefundResult() { State = -1, Desc = ex.ToString() };
            }
        }

        /// <summary>
        /// 查询退款情况
        /// </summary>
        /// <returns></returns>
        public static W82QueryResult QueryRefundOrder(string refund_sheet_no)
        {
            try
            {
                // Only mch_id and the refund sheet number are signed, with the refund number sent
                // in the sheet_no field. For example, refund R1 gives "mch_id=M&sheet_no=R1&key="
                // plus the key.
                var args = new Dictionary<string, string>();
                args.Add("mch_id", Config.MchID);
                args.Add("sheet_no", refund_sheet_no);

                string stringA = "";

                foreach (var key in args.Keys.OrderBy(k => k))
                {
                    if (!String.IsNullOrEmpty(stringA))
                        stringA += "&";

                    //将排序后的参数名和参数值，使用URL键值对格式拼接成字符串stringA
                    stringA += key + "=" + args[key];
                }
                //拼接接口密钥
                stringA += "&key=" + Config.MchKey;

                var signStr = MD5Helper.GetMD5HashFromByte(System.Text.Encoding.UTF8.GetBytes(stringA)).ToUpper();
                string message = "";
                args.Add("sign", signStr);
                string post_string = "";
                if (Global.HttpHelper.PostWebRequests(Config.PayUrl + "/payQuery", JsonTools.JavaObjectToJson(args), System.Text.Encoding.UTF8, ref message, ref post_string, GlobalHelper._Global._MiddleWareArgs.HttpsTls) == true)
                {
                    var payResult = JsonTools.JavaJsonToObject<CIBPayResult>(post_string);
                    if (payResult != null)
                    {
                        // An empty status is success with an empty TradeNO, mirroring RefundOrder.
                        if (String.IsNullOrEmpty(payResult.status))
                        {
                            return new W82QueryResult() { State = 1, TradeNO = "", Desc = "退款成功" };
                        }
                        else
                        {
                            if (payResult.status == "000_999_0001")
                            {
                                // The success codes are the same three that RefundOrder accepts.
                                if (payResult.state == "0000" || payResult.state == "2001" || payResult.state == "1008")
                                {
                                    return new W82QueryResult() { State = 1, TradeNO = payResult.upOrderId, Desc = "退款成功" };
                                }
                                else
                                {
                                    // Unlike the other methods, this failure Desc holds only the
                                    // state code, without the gateway Message.
                                    return new W82QueryResult() { State = 0, Desc = "失败代码" + payResult.state };
                                }
                            }
                            else
                            {
                                if (payResult.state == "0000" || payResult.state == "2001" || payResult.state == "1008")
                                {
                                    return new W82QueryResult() { State = 1, TradeNO = payResult.upOrderId, Desc = "退款成功" };
                                }
                                else
                                {
                                    return new W82QueryResult() { State = 0, Desc = "失败代码" + payResult.state };
                                }
                            }
                        }
                    }
                    else
                    {
                        // An unparsable reply or a failed post both give State -1 with message as
                        // Desc.
                        return new W82QueryResult() { State = -1, Desc = message };
                    }
                }
                else
                {
                    return new W82QueryResult() { State = -1, Desc = message };
                }
            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("ACT_CIB_QueryRefund", "error:" + ex.ToString());
                // The exception is logged under a refund-query tag, and its full text is returned
                // in Desc.
                return new W82QueryResult() { State = -1, Desc = ex.ToString() };
            }
        }
    }
}
