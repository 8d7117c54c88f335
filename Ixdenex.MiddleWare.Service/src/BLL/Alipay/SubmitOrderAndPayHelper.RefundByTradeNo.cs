/*
 * Builds an XML-style refund request from the sheet number, the optional trade number and the
 * amount, and sends it through ExecuteRequest with a two-character prefix taken from the sheet
 * number. The refund response is then mapped into a W82RefundResult. State, Code and Desc come
 * from the response Code when it is present. Otherwise they come from SubCode and SubMsg, with
 * Chinese text for known sub-codes. Exceptions raised while building, sending or mapping are
 * caught and returned as a result with State 0 instead of being thrown to the caller.
 */
namespace Ixdenex.MiddleWare.Service.BLL.Alipay
{
    using System;
    using System.Text;
    using Aop.Api.Response;

    using Tiger.Utility;
    using Ixdenex.Alipay.Trade;

    internal partial class SubmitOrderAndPayHelper
    {
        
        /// <summary>
        /// 撤销支付宝订单
        /// </summary>
        /// <param name="tradeNo">支付宝交易NO</param>
        /// <param name="sheetNo">其他支付方注单号码</param>
        /// <param name="amount">退款金额</param>
        /// <returns></returns>
        public static W82RefundResult ReFundOrder(object tradeNo, object sheetNo, decimal amount)
        {
            // The success path fills fields on this instance, while the null-response and
            // exception paths replace it with a new one.
            var result = new W82RefundResult();

            try
            {
                var tradeNoText = Convert.ToString(tradeNo);
                var sheetNoText = Convert.ToString(sheetNo);
                // The prefix defaults to "99" and becomes the first two characters only when
                // BL_NetLength is over 2, so "AB123" gives "AB" while "AB" keeps "99".
                var sheetPrefix = "99";

                //长度限制      
                if (!sheetNo.IsNullOrEmpty() && sheetNo.BL_NetLength() > 2)
                {
                    sheetPrefix = (string)sheetNo.BL_Substring(0, 2);
                }

                string amountText = amount.ToString();

                //创建退款StringBuilder
                StringBuilder refundeXml = new StringBuilder();

                // ExtOrderNo is always written, so an empty sheet number yields an empty field
                // rather than a missing one.
                refundeXml.Append(
                    @"<QueryRequest><Field name=""ExtOrderNo"">" + sheetNoText + @"</Field>");

                // MemberCode is added only for a non-empty trade number, so the request carries
                // either two or three fields.
                if (!tradeNo.IsNullOrEmpty())
                {
                    refundeXml.Append(
                        @"<Field name=""MemberCode"">" + tradeNoText + @"</Field>");
                }

                refundeXml.Append(
                                @"<Field name=""TradeAmount"">" + amountText + @"</Field></QueryRequest>");

                // An explicit cast throws InvalidCastException for a non-null object of another
                // type, which lands in the catch block below.
                var alipayTradeRefundResponse =
                    (AlipayTradeRefundResponse)ExecuteRequest(refundeXml.ToString(), sheetPrefix);

                Ixdenex.MiddleWare.Business.LogService.Logger.WritePayLog(@"退款单号[" + sheetNo + @"]返回", alipayTradeRefundResponse.Body);

                if (alipayTradeRefundResponse == null)
                {
                    result = new W82RefundResult
                    {
                        Code = @"ERROR",
                        State = -1,
                        Desc = @"返回为空",
                    };

                    return result;
                }

                var responseState = alipayTradeRefundResponse.Code;

                if (!string.IsNullOrEmpty(responseState))
                {
                    // SUCCESS maps to State 1, TRADE_SUCCESS to 2, and any other non-empty code to
                    // 4; Code and Msg are copied as they are.
                    switch (responseState)
                    {
                        case @"SUCCESS":
                            result.State = 1;
                            break;

                        case @"TRADE_SUCCESS":
                            result.State = 2;
                            break;

                        default:
                            result.State = 4;
                            break;
                    }

                    result.TradeNO = alipayTradeRefundResponse.TradeNo;

                    result.Code = alipayTradeRefundResponse.Code;

                    result.Desc = alipayTradeRefundResponse.Msg;
                }
                else
                {
                    // With no Code, State is 0 and Desc starts as SubMsg, but the sub-code switch
                    // further down overwrites it.
                    result.State = 0;

                    result.TradeNO = alipayTradeRefundResponse.TradeNo;

                    result.Code = alipayTradeRefundResponse.SubCode;

                    result.Desc = alipayTradeRefundResponse.SubMsg;
                }

                // Joins the logon id and user id with a dash, substituting "10001" for an empty
                // user id, so logon "abc" with no user id gives "abc-10001".
                result.BuyerLogonID =
                    alipayTradeRefundResponse.BuyerLogonId + @"-" +
                    (alipayTradeRefundResponse.BuyerUserId.IsNullOrEmpty()
                        ? "10001"
                        : alipayTradeRefundResponse.BuyerUserId);

                // The combined id is cut to its first 40 units as measured by BL_NetLength.
                if (result.BuyerLogonID.BL_NetLength() > 40)
                {
                    result.BuyerLogonID = (string)result.BuyerLogonID.BL_Substring(0, 40);
                }

                // Runs only on the same empty-Code branch as above, replacing Desc with a fixed
                // description for each listed sub-code.
                if (string.IsNullOrEmpty(responseState))
                {
                    switch (alipayTradeRefundResponse.SubCode)
                    {
                        case @"USER_BUY_ERROR":
                            result.Desc = @"买家账户类型不合法";
                            break;

                        case @"USER_PAYMENT_VERIFICATION_FAILED":
                            result.Desc = @"用户支付失败";
                            break;

                        case @"USER_BALANCE_NOT_ENOUGH":
                            result.Desc = @"用户余额不足";
                            break;

                        case @"PARAM_ERROR":
                            result.Desc = @"参数错误";
                            break;

                        case @"ERROR":
                            result.Desc = @"支付宝发送CODE_ERROR";
                            break;

                        case @"NO_TRACE":
                            result.Desc = @"没有此交易";
                            break;

                        default:
                            // Unknown sub-codes give "SubCode,SubMsg,OutTradeNo" with blanks for
                            // missing parts, e.g. SubCode "X", no SubMsg and OutTradeNo "123" give
                            // "X,,123".
                            result.Desc = string.Format(@"{0},{1},{2}",
                                alipayTradeRefundResponse.SubCode.IsNullOrEmpty()
                                    ? ""
                                    : alipayTradeRefundResponse.SubCode,
                                alipayTradeRefundResponse.SubMsg.IsNullOrEmpty()
                                    ? ""
                                    : alipayTradeRefundResponse.SubMsg,
                                alipayTradeRefundResponse.OutTradeNo.IsNullOrEmpty()
                                    ? ""
                                    : alipayTradeRefundResponse.OutTradeNo);
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // Code and TradeNO stay at their defaults here; only Desc and State 0 are set.
                result = new W82RefundResult
                {
                    Desc = @"发生异常:" + e.Message,
                    State = 0,
                };

                // Checks the full exception text, stack trace included, for the substring "400",
                // and then puts the whole exception text into Desc.
                if (e.ToString().Contains("400"))
                {
                    result.Desc = string.Concat(@"支付宝连接异常-", @"(" + e.ToString() + @")");
                }
                else
                {
                    string.Concat(@"支付宝连接异常-", @"(" + e.ToString());
                }
            }

            return result;
        }
    }
}
