/*
 * Queries one WeChat refund and turns the reply into a W82QueryResult. Every failure, including
 * thrown exceptions, comes back as State 0 with a message rather than as an exception. Only the
 * refund's first status entry decides the state.
 */
using System;
using Ixdenex.Alipay.Trade;
using Ixdenex.MiddleWare.Service.BLL.lib;

namespace Ixdenex.MiddleWare.Service.BLL.business
{
    /// <summary>
    /// WeChat refund query (Wechat SubmitOrderAndPayHelper.Wechat1QueryRefundOrder), on WxPayApi like
    /// OrderQuery: the first given of refund id, refund sheet, pay sheet and trade number picks the
    /// refund; its status maps to the states OrderQuery uses (1 refunded, 2 in progress, 4 closed, 0
    /// not found or failed).
    /// </summary>
    public class RefundQuery
    {
        public static W82QueryResult Run(string branchNo, string refund_id, string out_refund_no, string out_trade_no, string transaction_id, bool isFacePay = false)
        {
            W82QueryResult ReturnData = new W82QueryResult();
            try
            {
                WxPayData data = new WxPayData();
                // Only one identifier is sent even when several are given. For example, passing
                // both out_trade_no and transaction_id sends out_trade_no alone.
                if (!string.IsNullOrEmpty(refund_id)) data.SetValue("refund_id", refund_id);
                else if (!string.IsNullOrEmpty(out_refund_no)) data.SetValue("out_refund_no", out_refund_no);
                else if (!string.IsNullOrEmpty(out_trade_no)) data.SetValue("out_trade_no", out_trade_no);
                else if (!string.IsNullOrEmpty(transaction_id)) data.SetValue("transaction_id", transaction_id);
                else
                {
                    ReturnData.State = 0;
                    ReturnData.Desc = "订单号不能为空";
                    return ReturnData;
                }

                // The 30 is the timeout handed to WxPayApi. A WebException, or a WxPayException
                // for a bad reply signature, lands in the catch below.
                WxPayData result = WxPayApi.RefundQuery(branchNo, data, 30, isFacePay);
                if (Convert.ToString(result.GetValue("return_code")) == "SUCCESS" && Convert.ToString(result.GetValue("result_code")) == "SUCCESS")
                {
                    // Only index 0 is read, so an order with several refunds reports its first
                    // refund alone. A missing field converts to "", which falls into the default
                    // case.
                    string status = Convert.ToString(result.GetValue("refund_status_0"));
                    ReturnData.TradeNO = Convert.ToString(result.GetValue("transaction_id"));
                    switch (status)
                    {
                        case "SUCCESS": ReturnData.State = 1; ReturnData.Desc = "退款成功"; break;
                        case "PROCESSING": ReturnData.State = 2; ReturnData.Desc = "退款处理中"; break;
                        case "REFUNDCLOSE": ReturnData.State = 4; ReturnData.Desc = "退款关闭"; break;
                        default: ReturnData.State = 0; ReturnData.Desc = "退款状态:" + status; break;
                    }
                }
                else
                {
                    ReturnData.State = 0;
                    // err_code_des is used when the reply has it; otherwise return_msg is used.
                    // When neither is present, Desc is empty.
                    ReturnData.Desc = Convert.ToString(result.GetValue("err_code_des") ?? result.GetValue("return_msg"));
                }
            }
            catch (Exception ex)
            {
                ReturnData.State = 0;
                ReturnData.Desc = "微信退款查询出错:" + ex.Message;
            }
            return ReturnData;
        }
    }
}
