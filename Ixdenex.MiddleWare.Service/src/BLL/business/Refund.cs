/*
 * Two overloads of Run turn a refund request into a WeChat Pay refund call and map the reply onto
 * a W82RefundResult whose State is 1 for success, 0 for an unknown outcome, 4 for failure and -1
 * for a rejected request or an exception. Each overload checks that an order identifier is
 * present, fills a WxPayData with the order ID, amounts, refund number and merchant number, calls
 * WxPayApi.Refund, and writes the request and reply to the pay log. It then reads return_code,
 * result_code and err_code from the reply. The overloads differ only in where out_refund_no comes
 * from: the first generates it, the second takes it from the caller.
 */
using LogService = Ixdenex.MiddleWare.Business.LogService;
using System;
using System.Linq;
using Ixdenex.Alipay.Trade;
using Ixdenex.MiddleWare.Service.BLL.lib;
using Ixdenex.MiddleWare.Business;
using Tiger.Utility;
namespace Ixdenex.MiddleWare.Service.BLL.business
{
    /// <summary>
    /// 退款类
    /// </summary>
    public class Refund
    {
        #region 方法
        /// <summary>
        /// 退款方法
        /// </summary>
        /// <param name="branchNo">门店编号</param>
        /// <param name="transaction_id">微信单号</param>
        /// <param name="out_trade_no">门店单号，两者不能同时为空</param>
        /// <param name="total_fee">订单实际金额</param>
        /// <param name="refund_fee">退款金额</param>
        /// <param name="isFacePay">是否为刷卡/扫码/刷脸</param>
        /// <returns></returns>
        public static W82RefundResult Run(string branchNo, string transaction_id, string out_trade_no, int total_fee, int refund_fee, bool isFacePay = false)
        {
            //封装返回类
            W82RefundResult result = new W82RefundResult();
            // Any exception in the checks, the call or the reply parsing falls to the catch below,
            // which replaces the whole result with State -1.
            try
            {
                //请求错误，承兑单号与订单号均为空
                if (string.IsNullOrEmpty(transaction_id) && string.IsNullOrEmpty(out_trade_no))
                {
                    // A request with no transaction ID and no store order number is refused at
                    // once, and nothing is sent.
                    result.State = -1;
                    result.Desc = "非有效订单，不能发起退款操作！";
                    return result;
                }
                //封装请求类
                WxPayData data = new WxPayData();
                // The WeChat transaction ID wins when both are given, so out_trade_no is only sent
                // when transaction_id is empty. The total_fee sent just after is the larger of the
                // two amounts: total 100 with refund 150 sends 150, and total 200 with refund 50
                // sends 200.
                if (!string.IsNullOrEmpty(transaction_id))
                {
                    //微信交易单号
                    data.SetValue("transaction_id", transaction_id);
                }
                else
                {
                    //门店请求单号
                    data.SetValue("out_trade_no", out_trade_no);
                }
                //订单金额
                data.SetValue("total_fee", total_fee < refund_fee ? refund_fee : total_fee);
                //退款金额
                data.SetValue("refund_fee", refund_fee);
                //生成退款请求单号
                data.SetValue("out_refund_no", WxPayApi.GenerateOutTradeNo());
                //微信商户号
                data.SetValue("op_user_id", WxPayConfig.MCHID);
                // The start time is taken just before the call so that the log line shows how long
                // the call took. The value 30 passed to WxPayApi.Refund is forwarded as given.
                DateTime dBegin = DateTime.Now;//请求开始时间
                //发起退款请求
                WxPayData r = WxPayApi.Refund(branchNo, data, 30, isFacePay);
                #region 打印到日志中
                // The concatenated text ends with the "返回详细：" label, and the reply's ToUrl text
                // goes to WritePayLog as a separate second argument.
                LogService.Logger.WritePayLog(string.Concat(
                    "全额退款：交易开始时间:",
                    dBegin.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                    "交易结束时间:",
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                    "与微信交易号：", transaction_id,
                    "门店单号：", out_trade_no,
                    "请求详细：", data.ToUrl(), "返回详细："), r.ToUrl());
                #endregion
                // Success needs both the communication code and the business code to be SUCCESS.
                // Any other combination falls through to the err_code branches.
                if (r.GetValue("return_code").ToString() == "SUCCESS" && r.GetValue("result_code").ToString() == "SUCCESS")
                {
                    result.State = 1;//成功
                    result.Desc = "";
                    // Code holds return_code, so it is always "SUCCESS" on this path, and TradeNO
                    // holds the WeChat transaction ID from the reply.
                    result.Code = r.GetValue("return_code").ToString();
                    result.TradeNO = r.GetValue("transaction_id").ToString();
                }
                else if (r.GetValue("err_code") == null)
                {
                    // With no err_code, a SUCCESS return_code means the request arrived but the
                    // business result is not confirmed. That case is reported as unknown (0), not
                    // as failure.
                    string sReturn_code = r.GetValue("return_code").ToString();
                    if (sReturn_code == "SUCCESS")
                    {
                        result.State = 0;//未知结果
                        result.Desc = string.Concat(r.GetValue("err_code_des") == null ? "" : r.GetValue("err_code_des"), r.GetValue("return_msg"));
                    }
                    else
                    {
                        // A non-SUCCESS return_code with no err_code is a definite failure, and
                        // return_msg is added to the text only when it is present.
                        result.State = 4;
                        result.Desc = string.Concat("退款失败：", r.GetValue("return_msg") == null ? "" : r.GetValue("return_msg"));
                    }
                }
                else//已接收请求，未知结果
                {
                    // Only PARAM_ERROR is treated as a bad request. SYSTEMERROR, USERPAYING,
                    // NOTENOUGH and UNKNOW leave the outcome unknown, and any other code is a
                    // failure.
                    string errorCode = r.GetValue("err_code").ToString();
                    if (errorCode == "PARAM_ERROR")
                    {
                        // A parameter error is reported like the empty-identifier case, with State
                        // -1, and the reply's err_code_des text is appended.
                        result.State = -1;
                        result.Desc = string.Concat(errorCode, "：", r.GetValue("err_code_des").ToString());
                    }
                    else if (errorCode == "SYSTEMERROR")
                    {
                        // This state and the three unknown states after it tell the caller that
                        // the refund may still complete, so it should re-check the order before
                        // trying again.
                        result.State = 0;//未知结果
                        result.Desc = string.Concat(errorCode, "，系统繁忙");
                    }
                    else if (errorCode == "USERPAYING")
                    {
                        result.State = 0;//未知结果
                        result.Desc = string.Concat(errorCode, "，用户支付中");
                    }
                    else if (errorCode == "NOTENOUGH")
                    {
                        result.State = 0;//未知结果
                        result.Desc = string.Concat(errorCode, "，余额不足");
                    }
                    else if (errorCode == "UNKNOW")
                    {
                        result.State = 0;//未知结果
                        result.Desc = string.Concat(errorCode, "，请退出页面，刷新订单状态！");
                    }
                    else
                    {
                        // Unlisted error codes are final failures, and err_code_des is
                        // concatenated as it is, so a missing description adds nothing to the
                        // text.
                        result.State = 4;
                        result.Desc = string.Concat(errorCode, "：", r.GetValue("err_code_des"));
                    }
                }
            }
            catch (Exception e)
            {
                // The result built so far is thrown away. Desc takes whatever the helper returns
                // after it records the message together with the exception text.
                result = new W82RefundResult()
                {
                    State = -1,
                    Desc = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("Refund.Run撤销异常", "操作异常，请重新发起操作！" + e.Message)
                };
            }
            // Every path, including the early return inside try, hands back a W82RefundResult and
            // never null.
            return result;
        }

        /// <summary>
        /// 撤销、退款合并方法
        /// </summary>
        /// <param name="branchNo">门店编号</param>
        /// <param name="transaction_id">微信单号</param>
        /// <param name="out_trade_no">门店单号，两者不能为空</param>
        /// <param name="out_refund_no">退款的门店单号</param>
        /// <param name="total_fee">订单实际金额</param>
        /// <param name="refund_fee">退款金额</param>
        /// <param name="isFacePay">是否为刷卡/扫码/刷脸</param>
        /// <returns></returns>
        public static W82RefundResult Run(string branchNo, string transaction_id, string out_trade_no, string out_refund_no, int total_fee, int refund_fee, bool isFacePay = false)
        {
            //封装返回类
            W82RefundResult result = new W82RefundResult();
            // From here on the steps are the same as in the first overload. The one difference is
            // that out_refund_no is supplied by the caller, so a repeated call carries the same
            // refund number instead of a new one.
            try
            {
                //请求错误，承兑单号与订单号均为空
                if (string.IsNullOrEmpty(transaction_id) && string.IsNullOrEmpty(out_trade_no))
                {
                    result.State = -1;
                    result.Desc = "非有效订单，不能发起退款操作！";
                    return result;
                }
                //封装请求类
                WxPayData data = new WxPayData();
                // The same rule as above applies: the transaction ID is preferred, and total_fee
                // is raised to refund_fee when it is smaller.
                if (!string.IsNullOrEmpty(transaction_id))
                {
                    //微信交易单号
                    data.SetValue("transaction_id", transaction_id);
                }
                else
                {
                    //门店请求单号
                    data.SetValue("out_trade_no", out_trade_no);
                }
                //订单金额
                data.SetValue("total_fee", total_fee < refund_fee ? refund_fee : total_fee);
                //退款金额
                data.SetValue("refund_fee", refund_fee);
                //退款请求单号
                data.SetValue("out_refund_no", out_refund_no);
                //微信商户号
                data.SetValue("op_user_id", WxPayConfig.MCHID);
                // The timing and the timeout argument match the first overload.
                DateTime dBegin = DateTime.Now;//请求开始时间
                //发起退款请求
                WxPayData r = WxPayApi.Refund(branchNo, data, 30, isFacePay);
                #region 打印到日志中
                // This log line also records the caller's refund number, under a second "门店单号"
                // label.
                LogService.Logger.WritePayLog(string.Concat(
                    "全额退款：交易开始时间:",
                    dBegin.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                    "交易结束时间:",
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                    "与微信交易号：", transaction_id,
                    "门店单号：", out_trade_no,
                    "门店单号：", out_refund_no,
                    "请求详细：", data.ToUrl(), "返回详细："), r.ToUrl());
                #endregion
                // The success test and its fields match the first overload. Code is "SUCCESS" and
                // TradeNO is the reply's transaction_id.
                if (r.GetValue("return_code").ToString() == "SUCCESS" && r.GetValue("result_code").ToString() == "SUCCESS")
                {
                    result.State = 1;//成功
                    result.Desc = "";
                    result.Code = r.GetValue("return_code").ToString();
                    result.TradeNO = r.GetValue("transaction_id").ToString();
                }
                else if (r.GetValue("err_code") == null)
                {
                    // No err_code with a SUCCESS return_code gives State 0. A non-SUCCESS
                    // return_code gives State 4 with return_msg.
                    string sReturn_code = r.GetValue("return_code").ToString();
                    if (sReturn_code == "SUCCESS")
                    {
                        result.State = 0;//未知结果
                        result.Desc = string.Concat(r.GetValue("err_code_des") == null ? "" : r.GetValue("err_code_des"), r.GetValue("return_msg"));
                    }
                    else
                    {
                        result.State = 4;
                        result.Desc = string.Concat("退款失败：", r.GetValue("return_msg") == null ? "" : r.GetValue("return_msg"));
                    }
                }
                else//已接收请求，未知结果
                {
                    // The error-code mapping is the same as in the first overload, with
                    // PARAM_ERROR as -1, the four busy or unknown codes as 0 and everything else
                    // as 4.
                    string errorCode = r.GetValue("err_code").ToString();
                    if (errorCode == "PARAM_ERROR")
                    {
                        result.State = -1;
                        result.Desc = string.Concat(errorCode, "：", r.GetValue("err_code_des").ToString());
                    }
                    else if (errorCode == "SYSTEMERROR")
                    {
                        result.State = 0;//未知结果
                        result.Desc = string.Concat(errorCode, "，系统繁忙");
                    }
                    else if (errorCode == "USERPAYING")
                    {
                        result.State = 0;//未知结果
                        result.Desc = string.Concat(errorCode, "，用户支付中");
                    }
                    else if (errorCode == "NOTENOUGH")
                    {
                        result.State = 0;//未知结果
                        result.Desc = string.Concat(errorCode, "，余额不足");
                    }
                    else if (errorCode == "UNKNOW")
                    {
                        result.State = 0;//未知结果
                        result.Desc = string.Concat(errorCode, "，请退出页面，刷新订单状态！");
                    }
                    else
                    {
                        // Any code not listed above is a final failure for this refund number.
                        result.State = 4;
                        result.Desc = string.Concat(errorCode, "：", r.GetValue("err_code_des"));
                    }
                }
            }
            catch (Exception e)
            {
                // As in the first overload, an exception anywhere above gives State -1, and the
                // helper's return value becomes the description.
                result = new W82RefundResult()
                {
                    State = -1,
                    Desc = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("Refund.Run撤销异常", "操作异常，请重新发起操作！" + e.Message)
                };
            }
            // The result is returned on every path, whether it was filled from the reply, by the
            // early check or by the catch.
            return result;
        }
        #endregion
    }
}
