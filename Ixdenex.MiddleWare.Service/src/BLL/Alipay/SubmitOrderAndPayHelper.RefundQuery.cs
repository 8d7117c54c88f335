/*
 * Sends refund and refund-status requests to Alipay through the shared client, picking the app
 * authorization token for a branch before each call. The public QueryReFundOrder overloads build
 * the JSON request body from order and refund numbers, call QueryRefund, write the raw response to
 * the pay log, and map the reply onto a W82QueryResult. The two overloads differ in how they build
 * the body and choose the token key: one writes JSON by hand and uses a sheet-number prefix, the
 * other serializes a dictionary and takes an explicit branch number. Exceptions from the private
 * helpers reach the public methods' catch blocks.
 */
using LogService = Ixdenex.MiddleWare.Business.LogService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Security;
using System.Web;
using Aop.Api;
using Aop.Api.Domain;
using Aop.Api.Response;
using Aop.Api.Util;
using Aop.Api.Request;
using Ixdenex.MiddleWare.Business;
namespace Ixdenex.MiddleWare.Service.BLL.Alipay
{
    partial class SubmitOrderAndPayHelper
    {
        /// <summary>
        /// 到支付宝退款
        /// </summary>
        /// <param name="biz_content"></param>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        static AlipayTradeRefundResponse Refund(string biz_content,string branchNo)
        {
            try
            {
                // The caller supplies the whole business payload as a JSON string, so this method
                // adds no fields of its own.
                AlipayTradeRefundRequest request = new AlipayTradeRefundRequest();
                request.BizContent = biz_content;
                // If GetAlipayToken throws or returns null, the exception leaves through the catch
                // below.
                string app_auth_token = Config.GetAlipayToken(branchNo).Token;
                // The second argument is null, so no user access token is sent, only the branch's
                // app authorization token.
                AlipayTradeRefundResponse response = client.Execute<AlipayTradeRefundResponse>(request, null, app_auth_token);
                return response;
            }
            catch (Exception exp)
            {
                // Passing the exception on lets a caller such as QueryReFundOrder turn it into a
                // State 0 result.
                throw exp;
            }
        }


        /// <summary>
        /// 到支付宝查询退款
        /// </summary>
        /// <param name="biz_content"></param>
        /// <param name="branchNo"></param>
        /// <returns></returns>
        static AlipayTradeFastpayRefundQueryResponse QueryRefund(string biz_content, string branchNo)
        {
            try
            {
                // This follows the same steps as Refund, with the refund-query request and
                // response types.
                AlipayTradeFastpayRefundQueryRequest request = new AlipayTradeFastpayRefundQueryRequest();
                request.BizContent = biz_content;
                string app_auth_token = Config.GetAlipayToken(branchNo).Token;
                // A null result is possible here, and both QueryReFundOrder overloads check for it
                // before reading fields.
                AlipayTradeFastpayRefundQueryResponse response = client.Execute<AlipayTradeFastpayRefundQueryResponse>(request, null, app_auth_token);
                return response;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Queries a refund with parameters written as a JSON object. The access token is
        /// chosen by sheet-number prefix rather than by branch number. The result State is 1 for
        /// success, 4 for a refund not yet successful, 0 for an error or exception, and -1 for a
        /// null response.
        /// </summary>
        public static Ixdenex.Alipay.Trade.W82QueryResult QueryReFundOrder(object alypayTradeNo, object tigerPaySheetNo,
            object tigerRefundSheetNo)
        {
            Ixdenex.Alipay.Trade.W82QueryResult R = new Ixdenex.Alipay.Trade.W82QueryResult() { };

            try
            {
                var fb = new StringBuilder();
                // Only one order key is sent: the Alipay trade number wins when present, and
                // otherwise the local pay sheet number is used. Each cast from object to string
                // throws for a non-string argument, which ends in the catch with State 0.
                if (string.IsNullOrEmpty((string)alypayTradeNo) == false)
                {
                    fb.Append("\"trade_no\":\"" + alypayTradeNo + "\",");
                }
                else
                {
                    fb.Append("\"out_trade_no\":\"" + tigerPaySheetNo + "\",");
                }
                if (string.IsNullOrEmpty((string)tigerRefundSheetNo) == false)
                {
                    fb.Append("\"out_request_no\":\"" + tigerRefundSheetNo + "\",");
                }
                string paytype = "";
                // The pay sheet number is used before the refund sheet number. A value must be
                // longer than two characters, so "AB123" gives "AB", while a two-character "AB"
                // leaves paytype empty.
                if (string.IsNullOrEmpty((string)tigerPaySheetNo) == false && ((string)tigerPaySheetNo).Length > 2)
                {
                    paytype = ((string)tigerPaySheetNo).Substring(0, 2);
                }
                else if (string.IsNullOrEmpty((string)tigerRefundSheetNo) == false && ((string)tigerRefundSheetNo).Length > 2)
                {
                    paytype = ((string)tigerRefundSheetNo).Substring(0, 2);
                }
                // The trailing comma is cut and the text is wrapped in braces to form the JSON
                // request body. If both numbers are empty, fb is still non-empty because the else
                // branch always appends a field.
                var bg = QueryRefund("{" + fb.ToString().Substring(0, fb.ToString().Length - 1) + "}", paytype);
                // The log key joins the two sheet numbers with no separator, so "AB1" and "RF2"
                // give "AB1RF2". Logging happens before the null check, so a missing response is
                // logged as well.
                Ixdenex.MiddleWare.Business.LogService.Logger.WritePayLog("" + tigerPaySheetNo + "" + "" + tigerRefundSheetNo + "", Ixdenex.Global.JsonTools.JavaObjectToJson(bg));
              if (bg!=null)
              {

                // Only when CheckisError rejects the code are SubCode and SubMsg reported.
                // Otherwise Code and Msg are reported, and any refund status other than "REFUND_SUCCESS"
                // maps to State 4, with the refund status prefixed to Desc.
                if (!CheckisError(bg.Code))
                {
                    R.State = 1;
                    R.TradeNO = bg.TradeNo;

                    R.Code = bg.Code;
                    R.Desc = bg.Msg;
                    if (bg.RefundStatus == "REFUND_SUCCESS")
                    {
                        R.State = 1;
                    }
                    else
                    {
                        R.State = 4;
                        R.Desc = "" + bg.RefundStatus + bg.Msg;
                    }
                }
                else
                {
                    R.State = 0;
                    R.TradeNO = bg.TradeNo;
                    R.Code = bg.SubCode;

                    R.Desc = bg.SubMsg;
                }

              }
              else
              {
                // A new result is returned instead of R, so TradeNO and other fields keep their
                // defaults.
                Ixdenex.Alipay.Trade.W82QueryResult w2 = new Ixdenex.Alipay.Trade.W82QueryResult();
                w2.Code  = "FAIL";
                w2.State = -1;
                w2.Desc = "支付宝失败";
                return w2;
              }
            }
            catch (Exception exp)
            {
                // R is replaced, so fields set before the exception are dropped.
                R = new Ixdenex.Alipay.Trade.W82QueryResult();
                R.Desc = "支付宝商户号:" + exp.Message;
                R.State = 0;
                // When the exception text contains "NEET_RESPONE", Desc becomes whatever
                // WriterErrorLogToDataBase returns. Otherwise its return value is ignored and Desc
                // keeps the prefix plus the exception message.
                if (exp.ToString().Contains("NEET_RESPONE"))
                {
                    R.Desc = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("getYmkOrderResult", "支付宝商户号:" + exp.ToString() + "");
                }
                else
                {
                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("getYmkOrderResult", "支付宝商户号:" + exp.ToString());
                }
            }
            return R;
        }



        /// <summary>
        /// Unlike the other overload, this one may send both out_trade_no and trade_no together,
        /// adding each only when it is non-empty, and it uses branch_no directly as the token key.
        /// If all three numbers are empty, the body is the serialization of an empty dictionary.
        /// </summary>
        public static Ixdenex.Alipay.Trade.W82QueryResult QueryReFundOrder(object branch_no, object  sheet_no, object trade_no, object re_sheet_no)
        {
            Ixdenex.Alipay.Trade.W82QueryResult R = new Ixdenex.Alipay.Trade.W82QueryResult() { };

            try
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                if (string.IsNullOrEmpty((string)sheet_no) == false)
                {
                    dic.Add("out_trade_no", (string)sheet_no);
                }
                if (string.IsNullOrEmpty((string)trade_no) == false)
                {
                    dic.Add("trade_no", (string)trade_no);
                }
                if (string.IsNullOrEmpty((string)re_sheet_no) == false)
                {
                    dic.Add("out_request_no", (string)re_sheet_no);
                }



                // Serializing the dictionary produces the JSON body, so there is no trailing comma
                // to trim here.
                AlipayTradeFastpayRefundQueryResponse bg = QueryRefund(Ixdenex.Global.JsonTools.JavaObjectToJson(dic), (string)branch_no);
                // The log key is built as in the other overload, from sheet_no and re_sheet_no.
                // Trade_no is not part of it.
                Ixdenex.MiddleWare.Business.LogService.Logger.WritePayLog("" + sheet_no + "" + "" + re_sheet_no + "", Ixdenex.Global.JsonTools.JavaObjectToJson(bg));

                if (bg != null)
                {

                    // The result mapping matches the other overload: Code and Msg on success, with
                    // State 4 and the refund status prefixed to Desc unless the status is
                    // "REFUND_SUCCESS", and SubCode and SubMsg when CheckisError rejects the code.
                    if (!CheckisError(bg.Code))
                    {
                        R.State = 1;
                        R.TradeNO = bg.TradeNo;

                        R.Code = bg.Code;
                        R.Desc = bg.Msg;
                        if (bg.RefundStatus == "REFUND_SUCCESS")
                        {
                            R.State = 1;
                        }
                        else
                        {
                            R.State = 4;
                            R.Desc = "" + bg.RefundStatus + bg.Msg;
                        }
                    }
                    else
                    {
                        R.State = 0;
                        R.TradeNO = bg.TradeNo;
                        R.Code = bg.SubCode;

                        R.Desc = bg.SubMsg;
                    }

                }
                else
                {
                    // A null response gives State -1 and Code "FAIL", the same as in the other
                    // overload.
                    Ixdenex.Alipay.Trade.W82QueryResult w2 = new Ixdenex.Alipay.Trade.W82QueryResult();
                    w2.Code = "FAIL";
                    w2.State = -1;
                    w2.Desc = "支付宝失败";
                    return w2;
                }
            }
            catch (Exception exp)
            {
                R = new Ixdenex.Alipay.Trade.W82QueryResult();
                R.Desc = "支付宝商户号:" + exp.Message;
                R.State = 0;
                // Error handling matches the other overload, including the same
                // "getYmkOrderResult" log key.
                if (exp.ToString().Contains("NEET_RESPONE"))
                {
                    R.Desc = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("getYmkOrderResult", "支付宝商户号:" + exp.ToString() + "");
                }
                else
                {
                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("getYmkOrderResult", "支付宝商户号:" + exp.ToString());
                }
            }
            return R;
        }
    }
}
