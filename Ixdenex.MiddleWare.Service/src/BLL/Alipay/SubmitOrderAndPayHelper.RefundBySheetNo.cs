/*
 * Requests an Alipay refund for one payment and turns the reply into a W82RefundResult whose State
 * holds a StateType value. ReFundOrder builds a query string from the Alipay trade number or the
 * pay sheet number, the refund sheet number and the amount. It takes a two-character prefix from a
 * sheet number and passes both to Alipay.Util.QueryExecuteSql, then logs the raw reply body. The
 * reply is sorted first by whether Code is empty, then by Code or SubCode. Any exception becomes a
 * WithDrawFail result, with the detail written through Alipay.Util.DoWrite.
 */
using Aop.Api;
using Aop.Api.Domain;
using Aop.Api.Request;
using Aop.Api.Response;
using Dapper;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace Ixdenex.MiddleWare.Service.BLL.Alipay
{
    using Ixdenex.Alipay.Trade;
    using Ixdenex.MiddleWare.Models;
    using Ixdenex.Open.Abstract;

    internal partial class SubmitOrderAndPayHelper
    {
        /// <summary>
        /// 调用支付宝退款接口,返回退款结果
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static W82RefundResult ReFundOrder(object alypayTradeNo, object tigerPaySheetNo, object tigerRefundSheetNo, decimal amount)
        {
            // Shared by the early-exit, sub-code and code paths; the catch block replaces it with
            // a fresh object.
            W82RefundResult result = new W82RefundResult();
            try
            {
                // These are direct casts, so a null argument stays null, but a non-string argument
                // throws InvalidCastException, which the catch turns into a WithDrawFail result.
                string tradeNo = (string)alypayTradeNo;
                string paySheetNo = (string)tigerPaySheetNo;
                string refundSheetNo = (string)tigerRefundSheetNo;

                // At least one identifier is required; when both are missing the method returns
                // before any request is sent.
                if (string.IsNullOrEmpty(tradeNo) && string.IsNullOrEmpty(paySheetNo))
                {
                    result.State = (int)StateType.WithDrawFail;
                    result.Code = "ERROR";
                    result.Desc = "支付宝交易号和支付单号不能同时为空";
                    result.TradeNO = tradeNo;
                    result.BuyerLogonID = "";
                    return result;
                }

                StringBuilder sb = new StringBuilder();
                // The trade number wins when present, so the pay sheet number is only sent when
                // the trade number is empty, e.g.
                // "alipay_trade_no=T1&out_trade_no=R1&refund_amount=5.00".
                if (!string.IsNullOrEmpty(tradeNo))
                {
                    sb.AppendFormat("alipay_trade_no={0}", tradeNo);
                }
                else
                {
                    sb.AppendFormat("out_request_no={0}", paySheetNo);
                }
                // Always appended, even when the refund sheet number is null or empty, which
                // yields "&out_trade_no=".
                sb.AppendFormat("&out_trade_no={0}", refundSheetNo);
                // The decimal is formatted with the thread's current culture and keeps its scale,
                // so 5.00m is written as written rather than as 5.
                sb.AppendFormat("&refund_amount={0}", amount);

                // The prefix needs more than two characters: pay sheet "AB123" gives "AB", while a
                // pay sheet of exactly "AB" is skipped and the refund sheet number is tried
                // instead; if neither qualifies the prefix stays empty.
                string sheetPrefix = "";
                if (!string.IsNullOrEmpty(paySheetNo) && paySheetNo.Length > 2)
                {
                    sheetPrefix = paySheetNo.Substring(0, 2);
                }
                else if (!string.IsNullOrEmpty(refundSheetNo) && refundSheetNo.Length > 2)
                {
                    sheetPrefix = refundSheetNo.Substring(0, 2);
                }

                AlipayTradeRefundResponse res = Alipay.Util.QueryExecuteSql<AlipayTradeRefundResponse>(sb.ToString(), sheetPrefix);
                Ixdenex.MiddleWare.Business.LogService.Logger.WritePayLog("支付宝退款返回,支付单号:" + paySheetNo + ",退款单号:" + refundSheetNo + ",内容:", res.Body);

                // A missing reply returns a separate object with Code "-1" and state Unknown,
                // leaving TradeNO and BuyerLogonID unset.
                if (res == null)
                {
                    W82RefundResult empty = new W82RefundResult();
                    empty.Code = "-1";
                    empty.State = (int)StateType.Unknown;
                    empty.Desc = "支付宝退款接口无返回";
                    return empty;
                }

                // An empty top-level Code is treated as a refund failure, and the sub-code decides
                // the description.
                if (string.IsNullOrEmpty(res.Code))
                {
                    result.State = (int)StateType.WithDrawFail;
                    result.TradeNO = res.TradeNo;
                    result.Code = res.SubCode;
                    result.Desc = res.SubMsg;
                    // Login and user id are joined with "|" and capped at 40 characters, e.g. a
                    // 30-character login plus a 16-character id gives 47 characters, cut to the
                    // first 40.
                    result.BuyerLogonID = res.BuyerLogonId + "|" + (string.IsNullOrEmpty(res.BuyerUserId) ? "" : res.BuyerUserId);
                    result.BuyerLogonID = result.BuyerLogonID.Length > 40 ? result.BuyerLogonID.Substring(0, 40) : result.BuyerLogonID;

                    // Every branch overwrites Desc, so the SubMsg assigned above is never what is
                    // returned; known sub-codes come in A/B pairs that share one numbered message.
                    switch (res.SubCode)
                    {
                        case "SUB_CODE_01A":
                        case "SUB_CODE_01B":
                            result.Desc = "退款失败,错误类型01";
                            break;
                        case "SUB_CODE_02A":
                        case "SUB_CODE_02B":
                            result.Desc = "退款失败,错误类型02";
                            break;
                        case "SUB_CODE_03A":
                        case "SUB_CODE_03B":
                            result.Desc = "退款失败,错误类型03";
                            break;
                        case "SUB_CODE_04A":
                        case "SUB_CODE_04B":
                            result.Desc = "退款失败,错误类型04";
                            break;
                        case "SUB_CODE_05A":
                        case "SUB_CODE_05B":
                            result.Desc = "退款失败,错误类型05";
                            break;
                        case "SUB_CODE_06A":
                        case "SUB_CODE_06B":
                            result.Desc = "退款失败,错误类型06";
                            break;
                        case "SUB_CODE_07A":
                        case "SUB_CODE_07B":
                            result.Desc = "退款失败,错误类型07";
                            break;
                        case "SUB_CODE_08A":
                        case "SUB_CODE_08B":
                            result.Desc = "退款失败,错误类型08";
                            break;
                        case "SUB_CODE_09A":
                        case "SUB_CODE_09B":
                            result.Desc = "退款失败,错误类型09";
                            break;
                        case "SUB_CODE_10A":
                        case "SUB_CODE_10B":
                            result.Desc = "退款失败,错误类型10";
                            break;
                        // Unlisted sub-codes get SubCode, SubMsg and OutTradeNo run together with
                        // no separator, each treated as empty when null.
                        default:
                            result.Desc = "支付宝退款失败:"
                                + (string.IsNullOrEmpty(res.SubCode) ? "" : res.SubCode)
                                + (string.IsNullOrEmpty(res.SubMsg) ? "" : res.SubMsg)
                                + (string.IsNullOrEmpty(res.OutTradeNo) ? "" : res.OutTradeNo);
                            break;
                    }
                    return result;
                }

                var code = res.Code;
                // "10000" maps to WithDrawed, "10003" to WithDrawing, and any other code to
                // WithDrawAbnormal; the other fields are filled the same way in all three cases.
                switch (code)
                {
                    case "10000":
                        {
                            result.Code = res.Code;
                            result.BuyerLogonID = res.BuyerLogonId + "|" + (string.IsNullOrEmpty(res.BuyerUserId) ? "" : res.BuyerUserId);
                            result.BuyerLogonID = result.BuyerLogonID.Length > 40 ? result.BuyerLogonID.Substring(0, 40) : result.BuyerLogonID;
                            result.Desc = res.Msg;
                            result.TradeNO = res.TradeNo;
                            result.State = (int)StateType.WithDrawed;
                        }
                        break;
                    case "10003":
                        {
                            result.Code = res.Code;
                            result.BuyerLogonID = res.BuyerLogonId + "|" + (string.IsNullOrEmpty(res.BuyerUserId) ? "" : res.BuyerUserId);
                            result.BuyerLogonID = result.BuyerLogonID.Length > 40 ? result.BuyerLogonID.Substring(0, 40) : result.BuyerLogonID;
                            result.Desc = res.Msg;
                            result.TradeNO = res.TradeNo;
                            result.State = (int)StateType.WithDrawing;
                        }
                        break;
                    default:
                        {
                            result.Code = res.Code;
                            result.BuyerLogonID = res.BuyerLogonId + "|" + (string.IsNullOrEmpty(res.BuyerUserId) ? "" : res.BuyerUserId);
                            result.BuyerLogonID = result.BuyerLogonID.Length > 40 ? result.BuyerLogonID.Substring(0, 40) : result.BuyerLogonID;
                            result.Desc = res.Msg;
                            result.TradeNO = res.TradeNo;
                            result.State = (int)StateType.WithDrawAbnormal;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // A fresh object drops any fields already set on result, so only Desc and State
                // survive an exception.
                var m = new W82RefundResult();
                m.Desc = "error：" + ex.Message;
                m.State = (int)(StateType.WithDrawFail);
                result = m;

                // The match is on the full exception text, so the phrase may come from the message
                // or from an inner exception; only then is Desc replaced by the value DoWrite
                // returns.
                if (ex.ToString().Contains("Input string was not in a correct format."))
                {
                    result.Desc = Alipay.Util.DoWrite("AlipayRefund", "调用支付宝退款接口出错，详情:" + ex.ToString() + ",数据格式不符合");
                }
                else
                {
                    Alipay.Util.DoWrite("AlipayRefund", "调用支付宝退款接口出错，详情:" + ex.ToString());
                }
            }

            // Reached after the code switch or the catch; the earlier branches have already
            // returned.
            return result;
        }
    }
}
