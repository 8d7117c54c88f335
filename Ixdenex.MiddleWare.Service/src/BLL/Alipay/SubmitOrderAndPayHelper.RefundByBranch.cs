/*
 * Sends a refund request to Alipay for one branch and turns the reply into a W82RefundResult.
 * ReFundOrder builds a JSON parameter map from the order numbers and amount, passes it with the
 * branch number to Refund, logs the raw response, and then maps the response code to a numeric
 * State. Exceptions are not thrown to the caller: they are caught, logged and returned as a result
 * with State 0.
 */
using System;
using Tiger.Utility;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using Aop.Api.Util;
using System.Web.Services;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Web.Security;
using System.Data.SqlClient;
using Newtonsoft.Json;
using Tiger.NewHandler;
using Aop.Api;
using Aop.Api.Request;
using Aop.Api.Response;
using System.IO.Compression;
using System.Security.Cryptography;
using Ixdenex.Alipay.Trade;

namespace Ixdenex.MiddleWare.Service.BLL.Alipay
{
    internal partial class SubmitOrderAndPayHelper
    {
		#region 退款

        /// <summary>
        /// The object parameters are cast to string, so each must be a string or null; any other
        /// type throws InvalidCastException, which the catch turns into a State 0 result.
        /// </summary>
        public static W82RefundResult ReFundOrder(object branch_no, object sheet_no, object trade_no, object re_sheet_no, decimal amount)
        {
            W82RefundResult model = default(W82RefundResult);
            try
            {
                Dictionary<string, string> dParam = new Dictionary<string, string>();

                // Null or empty order numbers are left out of the request map, but refund_amount
                // is always added.
                if (!string.IsNullOrEmpty((string)sheet_no))
                {
                    dParam.Add("out_trade_no", (string)sheet_no);
                }
                if (!string.IsNullOrEmpty((string)trade_no))
                {
                    dParam.Add("trade_no", (string)trade_no);
                }
                if (!string.IsNullOrEmpty((string)re_sheet_no))
                {
                    dParam.Add("out_request_no", (string)re_sheet_no);
                }

                // The decimal is formatted with the current culture, so 12.5m is sent as "12.5"
                // where the decimal separator is a dot.
                dParam.Add("refund_amount", amount.ToString());

                AlipayTradeRefundResponse response = Refund(JsonConvert.SerializeObject(dParam), (string)branch_no);
                LogHelper.WriteLog(string.Concat("支付宝退款，单号：", sheet_no, "，返回："), JsonConvert.SerializeObject(response));

                // A missing response gives Code "-1" and State -1, which callers can tell apart
                // from the State 0 used for empty codes and exceptions.
                if (response == null)
                {
                    model = new W82RefundResult();
                    model.Code = "-1";
                    model.State = -1;
                    model.Desc = "支付宝退款接口无返回";
                    return model;
                }

                var retModel = new W82RefundResult();
                // An empty Code is treated as State 0. Here Code takes SubCode instead, and Desc
                // joins sub_code, sub_msg and body, each null shown as an empty string.
                if (string.IsNullOrEmpty(response.Code))
                {
                    retModel.State = 0;
                    retModel.TradeNO = response.TradeNo;
                    retModel.Code = response.SubCode;
                    // The buyer logon id and user id are joined with "/", so logon "ab" with no
                    // user id gives "ab/". A result of 40 or more characters is cut to its first
                    // 40.
                    retModel.BuyerLogonID = string.Concat(response.BuyerLogonId, "/", string.IsNullOrEmpty(response.BuyerUserId) ? "" : response.BuyerUserId);
                    if (retModel.BuyerLogonID != null)
                        if (retModel.BuyerLogonID.Length >= 40)
                        {
                            retModel.BuyerLogonID = retModel.BuyerLogonID.Substring(0, 40);
                        }
                    retModel.Desc = $@"sub_code:{(response.SubCode == null ? "" : response.SubCode)},sub_msg:{(response.SubMsg == null ? "" : response.SubMsg)},body:{(response.Body == null ? "" : response.Body)}";

                    return retModel;
                }

                // Code "10000" maps to State 1, "20000" to State 2, and any other non-empty code
                // to State 4. Each branch copies TradeNo, Code, Msg and the trimmed buyer id.
                switch (response.Code)
                {
                    case "10000":
                        retModel.State = 1;
                        retModel.TradeNO = response.TradeNo;
                        retModel.Code = response.Code;
                        retModel.Desc = response.Msg;
                        retModel.BuyerLogonID = string.Concat(response.BuyerLogonId, "/", string.IsNullOrEmpty(response.BuyerUserId) ? "" : response.BuyerUserId);
                        if (retModel.BuyerLogonID != null)
                            if (retModel.BuyerLogonID.Length >= 40)
                            {
                                retModel.BuyerLogonID = retModel.BuyerLogonID.Substring(0, 40);
                            }
                        break;
                    case "20000":
                        retModel.State = 2;
                        retModel.TradeNO = response.TradeNo;
                        retModel.Desc = response.Msg;
                        retModel.Code = response.Code;
                        retModel.BuyerLogonID = string.Concat(response.BuyerLogonId, "/", string.IsNullOrEmpty(response.BuyerUserId) ? "" : response.BuyerUserId);
                        if (retModel.BuyerLogonID != null)
                            if (retModel.BuyerLogonID.Length >= 40)
                            {
                                retModel.BuyerLogonID = retModel.BuyerLogonID.Substring(0, 40);
                            }
                        break;
                    default:
                        retModel.State = 4;
                        retModel.Code = response.Code;
                        retModel.Desc = response.Msg;
                        retModel.TradeNO = response.TradeNo;
                        retModel.BuyerLogonID = string.Concat(response.BuyerLogonId, "/", string.IsNullOrEmpty(response.BuyerUserId) ? "" : response.BuyerUserId);
                        if (retModel.BuyerLogonID != null)
                            if (retModel.BuyerLogonID.Length >= 40)
                            {
                                retModel.BuyerLogonID = retModel.BuyerLogonID.Substring(0, 40);
                            }
                        break;
                }

                return retModel;
            }
            catch (Exception ex)
            {
                // Failures from casting, serializing, logging or the Refund call all end up here.
                // Code is left unset, only the message goes into Desc, and the full exception text
                // is logged.
                model = new W82RefundResult();
                model.Desc = string.Format("退款发生异常：{0}", ex.Message);
                model.State = 0;
                LogHelper.WriteLog("AlipayRefund", "退款发生异常：" + ex.ToString());
                return model;
            }
        }

		#endregion
    }
}
