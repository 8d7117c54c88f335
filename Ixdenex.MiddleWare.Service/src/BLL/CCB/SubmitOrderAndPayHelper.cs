/*
 * Builds signed query-string requests to the CCB payment endpoint for paying, querying and
 * refunding orders, and maps the replies onto W82 result objects. Reading Config.ConfigState first
 * also runs Config's static constructor on first use, which loads the merchant, POS, branch and
 * key values that every request reuses. Pay, Query and RefundOrder append the same leading fields
 * in a fixed order, sign that string with MchKey, post Config.PayUrl plus the parameters, and
 * screen the reply by substring before parsing it as JSON. Every method catches exceptions and
 * returns them as State -1 results.
 */
using System;
using System.Linq;
using System.Text;
using Ixdenex.Alipay.Trade;
using Ixdenex.MiddleWare.Business;
using Tiger.NewHandler;

namespace Ixdenex.MiddleWare.Service.BLL.CCB
{
    public class SubmitOrderAndPayHelper
    {
        /// <summary>
        /// Places a barcode payment and turns the bank's RESULT code into a State: 1 still paying,
        /// 0 paid, 4 password needed, 2 failed, or -1 for timeout, bad configuration, an unusable
        /// reply or an exception.
        /// </summary>
        public static W82OrderResult Pay(String sheetNo, String subject, decimal amount, String userBarcode,
            String cashierNo, String branchNo, String terminalID, String itemString)
        {
            #region 初始化

            // This timeout check sits outside the try block, so a stored value that DateTime.Parse
            // cannot read makes Pay throw to its caller instead of returning a result.
            if (GlobalHandler.Func_date.ContainsKey("TimeOut") || GlobalHandler.Func_date.ContainsKey("LogOut"))
            {
                DateTime time_begin = DateTime.Now;

                // If both TimeOut and LogOut exist, only the entry that comes first in enumeration
                // is compared with the current time.
                if (time_begin > DateTime.Parse(GlobalHandler.Func_date.First(c => c.Key == "TimeOut" || c.Key == "LogOut").Value))
                {
                    return new W82OrderResult { State = -1, Desc = "订单已超时请重新发起" };
                }
            }
            W82OrderResult result = new W82OrderResult();
            #endregion
            try
            {
                //配置文件参数验证
                if (!Config.ConfigState)
                {
                    result.State = -1;
                    result.Desc = "参数配置不正确";
                    result.Code = "-1";
                    return result;
                }
                // Field order matters because the signature below covers this exact text; a field
                // appended after signing would travel unsigned.
                StringBuilder sb = new StringBuilder();
                sb.Append("Version=1.0&");

                sb.Append("MchID=");
                sb.Append(Config.MchID);

                sb.Append("&PosID=");
                sb.Append(Config.PosID);

                sb.Append("&Channel=");
                sb.Append("POS");

                sb.Append("&BranchNo=");
                sb.Append(Config.BranchNo);

                sb.Append("&outOrdSeq=");
                sb.Append(sheetNo);

                sb.Append("&MediumId=");
                sb.Append(userBarcode);

                sb.Append("&amount=");
                // The decimal is written in the current culture's format, so 12.50m appends
                // "12.50" under an invariant culture but "12,50" under one that uses a comma
                // separator.
                sb.Append(amount);

                sb.Append("&PayType=1");
                // The sign is computed over everything built so far and then appended as the last
                // field.
                string param = sb.ToString() + "&sign=" +
                               Sign.MakeSign(sb.ToString(), Config.MchKey);
                string reponseResult = "";
                // The parameters travel in the URL with an empty body; the reply text comes back
                // through the ref argument and stays empty if nothing is written.
                Ixdenex.Global.HttpHelper.PostWebRequest(Config.PayUrl + param, "", Encoding.UTF8, ref reponseResult,
                    GlobalHelper._Global._MiddleWareArgs.HttpsTls);

                // An empty reply, or one missing either the sheet number or the ERRCODE text
                // anywhere in it, is reported as a failed order without parsing.
                if (!reponseResult.Contains(sheetNo) || !reponseResult.Contains("ERRCODE"))
                {
                    result = new W82OrderResult();
                    result.State = -1;
                    result.Desc = "下单返回失败";
                    return result;
                }
                CCBPayResult model = Ixdenex.Global.JsonTools.JavaJsonToObject<CCBPayResult>(reponseResult);
                // A fresh result replaces the earlier one, so only fields from the parsed reply
                // survive.
                result = new W82OrderResult();
                result.TradeNO = model.TRACEID;
                result.Code = model.ERRCODE;
                result.Desc = model.ERRMSG;
                string qrCodeType = model.QRCODETYPE;
                // The QR code type becomes a prefix on the trade number: type "2" with TRACEID
                // "T1" gives "QR2-T1"; any type other than 0, 2 or 5 leaves the number as it came.
                if (qrCodeType == "0")
                {
                    result.TradeNO = "QR0-" + result.TradeNO;
                }
                else if (qrCodeType == "2")
                {
                    result.TradeNO = "QR2-" + result.TradeNO;
                }
                else if (qrCodeType == "5")
                {
                    result.TradeNO = "QR5-" + result.TradeNO;
                }
                string ststus = model.RESULT;
                // An empty RESULT counts as still paying here; a RESULT outside 4, 1, 0 and 3 sets
                // no State in this method, and each branch fills Desc only when ERRMSG was empty.
                if (ststus == "4" || string.IsNullOrEmpty(ststus)) //用户支付中的状态
                {
                    result.State = 1;
                    if (string.IsNullOrEmpty(result.Desc))
                    {
                        result.Desc = "用户支付中，需要查询确认";
                    }
                }
                else if (ststus == "1")
                {
                    result.State = 0;
                    if (string.IsNullOrEmpty(result.Desc))
                    {
                        result.Desc = "交易成功";
                    }
                }
                else if (ststus == "0")
                {
                    result.State = 4;
                    if (string.IsNullOrEmpty(result.Desc))
                    {
                        result.Desc = "需要验密";
                    }
                }
                else if (ststus == "3")
                {
                    result.State = 2;
                    if (string.IsNullOrEmpty(result.Desc))
                    {
                        result.Desc = "提交订单失败";
                    }
                }

            }
            catch (Exception ex)
            {
                // The catch builds a new result, so a trade number set before the exception is not
                // returned.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("建行下单接口异常", "异常信息：" + ex.ToString().Trim());
                result = new W82OrderResult();
                result.State = -1;
                result.Desc = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Asks the endpoint for an order's status and maps RESULT onto the same State values Pay
        /// uses.
        /// </summary>
        public static W82QueryResult Query(String sheetNo, String tradeNo)
        {
            try
            {
                if (!Config.ConfigState)
                {
                    return new W82QueryResult { State = -1, Desc = "参数配置不正确", Code = "-1" };
                }
                StringBuilder sb = new StringBuilder();
                sb.Append("Version=1.0&");

                sb.Append("MchID=");
                sb.Append(Config.MchID);

                sb.Append("&PosID=");
                sb.Append(Config.PosID);

                sb.Append("&Channel=");
                sb.Append("POS");

                sb.Append("&BranchNo=");
                sb.Append(Config.BranchNo);

                sb.Append("&outOrdSeq=");
                sb.Append(sheetNo);

                sb.Append("&TxType=QUERY");

                sb.Append("&OrderType=");
                // Trade numbers containing "-SKM-" are queried as order type 5, all others as type
                // 2; a null tradeNo throws here and comes back as State -1.
                sb.Append((tradeNo.Contains("-SKM-") ? "5" : "2"));

                sb.Append("&Page=1");
                string param = sb.ToString() +
                               "&sign=" + Sign.MakeSign(sb.ToString(), Config.MchKey);
                string reponseResult = "";
                Ixdenex.Global.HttpHelper.PostWebRequest(Config.PayUrl + param, "", Encoding.UTF8, ref reponseResult, GlobalHelper._Global._MiddleWareArgs.HttpsTls);
                // Both ERRCODE and RESULT must appear in the reply text before it is parsed.
                if (reponseResult.Contains("ERRCODE") && reponseResult.Contains("RESULT"))
                {
                    CCBQueryResult model = Ixdenex.Global.JsonTools.JavaJsonToObject<CCBQueryResult>(reponseResult);

                    Ixdenex.Alipay.Trade.W82QueryResult result = new W82QueryResult();
                    result.TradeNO = tradeNo;
                    result.Code = model.ERRCODE;
                    result.Desc = model.ERRMSG;
                    var qresult = model.RESULT;
                    if (qresult == "4")
                    {
                        result.State = 1;
                        if (string.IsNullOrEmpty(result.Desc))
                        {
                            result.Desc = "用户支付中，需要查询确认";
                        }
                    }
                    else if (string.IsNullOrEmpty(qresult) || qresult == "1")
                    {
                        result.State = 0;
                        if (string.IsNullOrEmpty(result.Desc))
                        {
                            result.Desc = "交易成功";
                        }
                    }
                    else if (qresult == "0")
                    {
                        result.State = 4;
                        if (string.IsNullOrEmpty(result.Desc))
                        {
                            result.Desc = "需要验密";
                        }
                    }
                    else if (qresult == "3")
                    {
                        result.State = 2;
                        if (string.IsNullOrEmpty(result.Desc))
                        {
                            result.Desc = "提交订单失败";
                        }
                    }
                    return result;
                }
                else
                {
                    // A reply that fails the screening is reported with State 4, the same value
                    // used for RESULT "0".
                    W82QueryResult result = new W82QueryResult();
                    result.State = 4;
                    result.Desc = "查询返回失败";
                    return result;
                }

            }
            catch (Exception ex)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("建行查询接口异常", "异常信息：" + ex.ToString().Trim());
                Ixdenex.Alipay.Trade.W82QueryResult result = new W82QueryResult();
                result.State = -1;
                result.Desc = ex.Message;
                return result;
            }
        }

        /// <summary>
        /// Sends a refund for the sheet with a fixed reason code of 3 and confirmation flag 1,
        /// reusing Query's order-type rule for the trade number.
        /// </summary>
        public static Ixdenex.Alipay.Trade.W82RefundResult RefundOrder(string sheetNo, string tradeNo)
        {
            try
            {
                if (!Config.ConfigState)
                {
                    // Bad configuration here returns State 0, while the other methods return -1.
                    return new W82RefundResult { State = 0, Desc = "退款参数配置不正确" };
                }
                StringBuilder sb = new StringBuilder();
                sb.Append("Version=1.0&");

                sb.Append("MchID=");
                sb.Append(Config.MchID);

                sb.Append("&PosID=");
                sb.Append(Config.PosID);

                sb.Append("&Channel=");
                sb.Append("POS");

                sb.Append("&BranchNo=");
                sb.Append(Config.BranchNo);

                sb.Append("&outOrdSeq=");
                sb.Append(sheetNo);

                sb.Append("&reasonCode=3&isConfirm=1");

                sb.Append("&OrderType=");
                sb.Append((tradeNo.Contains("-SKM-") ? "5" : "2"));
                string param = sb.ToString() +
                               "&sign=" + Sign.MakeSign(sb.ToString(), Config.MchKey);
                string reponseResult = "";
                Ixdenex.Global.HttpHelper.PostWebRequest(Config.PayUrl + param, "", Encoding.UTF8, ref reponseResult, GlobalHelper._Global._MiddleWareArgs.HttpsTls);
                if (reponseResult.Contains("ERRCODE") && reponseResult.Contains("RESULT"))
                {
                    CCBRefundResult model = Ixdenex.Global.JsonTools.JavaJsonToObject<CCBRefundResult>(reponseResult);
                    Ixdenex.Alipay.Trade.W82RefundResult result = new Ixdenex.Alipay.Trade.W82RefundResult();
                    result.Code = model.ERRCODE;
                    result.Desc = model.ERRMSG;
                    // Any reply that passes screening is State 0 whatever its ERRCODE, so a caller
                    // has to read Code and Desc to tell success from a rejected refund.
                    result.State = 0;
                    return result;
                }
                else
                {
                    W82RefundResult result = new W82RefundResult();
                    result.State = -1;
                    // The refund reuses the query failure message text.
                    result.Desc = "查询返回失败";
                    return result;
                }

            }
            catch (Exception ex)
            {
                // Refund exceptions are returned without being written to the error log, unlike
                // Pay and Query.
                W82RefundResult result = new W82RefundResult();
                result.State = -1;
                result.Desc = ex.Message;
                return result;
            }
        }

        /// <summary>
        /// Checks configuration only; when it is set, a default-constructed result is returned
        /// without contacting the endpoint.
        /// </summary>
        public static W82QueryResult QueryRefundOrder(string sheetNo)
        {
            try
            {
                if (!Config.ConfigState)
                {
                    return new W82QueryResult() { State = -1, Desc = "参数配置不正确", Code = "-1" };
                }
                return new W82QueryResult();
            }
            catch (Exception ex)
            {
                W82QueryResult result = new W82QueryResult();
                result.State = -1;
                result.Desc = ex.Message;
                return result;
            }
        }
    }
}
