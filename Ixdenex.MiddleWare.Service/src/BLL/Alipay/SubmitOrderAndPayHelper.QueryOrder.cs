/*
 * Asks Alipay for the state of one trade, identified by its sheet number, and turns the answer
 * into a W82QueryResult whose State and Desc tell the caller what happened. The one-argument
 * QueryOrder takes a key from the sheet number and hands it to the two-argument overload. That
 * overload builds the request text and calls Query, which runs alipay.trade.query through client
 * with the token for that key. It then sorts the reply by HTTP status, gateway code and trade
 * status. Every step writes to one log buffer, which the finally block sends to PayHelper.Outbox
 * with the elapsed time.
 */
using Aop.Api;
using Aop.Api.Request;
using Aop.Api.Response;
using Ixdenex.Alipay.Trade;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility;
using System;
using System.Text;

namespace Ixdenex.MiddleWare.Service.BLL.Alipay
{
    /// <summary>
    /// 支付宝支付结帐类
    /// </summary>
    internal partial class SubmitOrderAndPayHelper
    {
        /// <summary>
        /// branchNo is cast to string inside Query to look up the Alipay token, so it must hold a
        /// string. If it holds anything else, the InvalidCastException is caught below and the
        /// caller gets State 0.
        /// </summary>
        public static W82QueryResult QueryOrder(object branchNo, object sheetNo)
        {
            StringBuilder sbLog = null;
            DateTime startTime = default(DateTime);
            DateTime endTime = default(DateTime);
            W82QueryResult result = default(W82QueryResult);

            try
            {
                sbLog = new StringBuilder();
                var sbContent = new StringBuilder();
                // Only the out_trade_no pair is written here, and the text is passed unchanged as
                // the request's BizContent.
                sbContent.AppendFormat("\"out_trade_no\":\"{0}\"", sheetNo);
                // The timer starts just before the remote call, so the Use value logged in finally
                // covers the query and the reply handling after it.
                startTime = DateTime.Now;
                sbLog.AppendLine("请求内容:".PadRight(PayHelper.PadLen, ' ') + sbContent.ToString());
                var response = Query(sbContent.ToString(), branchNo);
                var httpResponse = response.HttpResp;
                //业务层提示的异常日志；
                if (httpResponse.ErrorLogs != null)
                {
                    foreach (var item in httpResponse.ErrorLogs)
                    {
                        sbLog.AppendLine(item);
                    }
                }

                // Every status other than Succeeded returns State 2. The two paths differ only in
                // the prefix of Desc, depending on whether the status was PayException or
                // Exception.
                if (httpResponse.Status != PayHttpStatus.Succeeded)
                {
                    var isPayException = httpResponse.Status == PayHttpStatus.PayException || httpResponse.Status == PayHttpStatus.Exception;
                    sbLog.AppendLine("请求 Http Exception：".PadRight(PayHelper.PadLen, ' ') + httpResponse.Exception?.ToString());
                    if (isPayException)
                    {
                       return result = new W82QueryResult { State = 2, Desc = "查询结果失败：" + GetExceptionMessage(httpResponse.Exception) };
                    }

                    return result = new W82QueryResult()
                    {
                        State = 2,
                        Desc = "查询失败：" + GetExceptionMessage(httpResponse.Exception)
                    };
                }

                var serviceResult = response.Result;
                // The whole reply is serialized into the log before it is checked. A null reply is
                // written as JSON null.
                sbLog.AppendLine("响应信息日志:".PadRight(PayHelper.PadLen, ' ') + Newtonsoft.Json.JsonConvert.SerializeObject(serviceResult));
                if (serviceResult != null)
                {
                    // Codes listed in CheckisError return State 0 at once, carrying the gateway
                    // code and message, before the switch below is reached.
                    if (CheckisError(serviceResult.Code))
                    {
                        result.State = 0;
                        result.TradeNO = serviceResult.TradeNo;
                        result.Code = serviceResult.Code;
                        result.Desc = serviceResult.Msg;
                        result.BuyerLogonID = GetBuyerAccount(serviceResult.BuyerUserId, GetValue(serviceResult.BuyerUserId));
                        return result;
                    }

                    switch (serviceResult.Code)
                    {
                        case "10000":
                            {
                                result.State = 1;
                                result.TradeNO = serviceResult.TradeNo;
                                result.Code = serviceResult.Code;
                                result.Desc = serviceResult.Msg;
                                result.BuyerLogonID = GetBuyerAccount(serviceResult.BuyerUserId, GetValue(serviceResult.BuyerUserId));
                                // Buyer accounts longer than 40 characters are cut to their first
                                // 40, so a 45-character value keeps only characters 0 to 39.
                                if (result.BuyerLogonID.Length > 40)
                                {
                                    result.BuyerLogonID = result.BuyerLogonID.Substring(0, 40);
                                }

                                // Mapping of trade status to State: TRADE_SUCCESS and
                                // TRADE_FINISHED give 1, TRADE_CLOSED gives 5, WAIT_BUYER_PAY
                                // gives 6, and any other status gives 4 with the raw status and
                                // message in Desc.
                                switch (serviceResult.TradeStatus)
                                {
                                    case "TRADE_SUCCESS":
                                        result.State = 1;
                                        result.Desc = "交易成功";
                                        break;
                                    case "TRADE_CLOSED":
                                        result.State = 5;
                                        result.Desc = "交易取消";
                                        break;
                                    case "TRADE_FINISHED":
                                        result.State = 1;
                                        result.Desc = "交易完成";
                                        // Only a finished trade with at least one fund bill stores
                                        // that list as JSON in ExtendParams.
                                        if (serviceResult.FundBillList != null && serviceResult.FundBillList.Count > 0)
                                        {
                                            result.ExtendParams = Newtonsoft.Json.JsonConvert.SerializeObject(serviceResult.FundBillList);
                                        }
                                        break;
                                    case "WAIT_BUYER_PAY":
                                        result.State = 6;
                                        result.Desc = "等待用户付款";
                                        break;
                                    default:
                                        result.State = 4;
                                        result.Desc = $"付款状态异常[{serviceResult.TradeStatus},{serviceResult.Msg}]";
                                        break;
                                }
                                break;
                            }
                        case "20000":
                            {
                                result.State = 2;
                                result.TradeNO = serviceResult.TradeNo;
                                result.Desc = serviceResult.Msg;
                                result.Code = serviceResult.Code;
                                result.BuyerLogonID = GetBuyerAccount(serviceResult.BuyerUserId, GetValue(serviceResult.BuyerUserId));
                                if (result.BuyerLogonID.Length > 40)
                                {
                                    result.BuyerLogonID = result.BuyerLogonID.Substring(0, 40);
                                }

                                break;
                            }
                        // Codes that are neither handled above nor listed in CheckisError give
                        // State 4. The trade number and the shortened buyer account are still
                        // filled in.
                        default:
                            result.State = 4;
                            result.Code = serviceResult.Code;
                            result.Desc = $"付款状态异常[{serviceResult.TradeStatus},{serviceResult.Msg}]";
                            result.TradeNO = serviceResult.TradeNo;
                            result.BuyerLogonID = GetBuyerAccount(serviceResult.BuyerUserId, GetValue(serviceResult.BuyerUserId));
                            if (result.BuyerLogonID.Length > 40)
                            {
                                result.BuyerLogonID = result.BuyerLogonID.Substring(0, 40);
                            }
                            break;
                    }
                    return result;
                }
                else
                {
                    // A successful HTTP call with no parsed reply is shown by State -1 and Code
                    // "-1".
                    return result = new W82QueryResult() { Code = "-1", State = -1, Desc = "查询响应为空" };
                }
            }
            catch (Exception e)
            {
                // Any exception in the try block, including one rethrown from Query, becomes State
                // 0 with a generic message.
                result = new W82QueryResult()
                {
                    Desc = "查询过程异常请及时处理！",
                    State = 0
                };
                // Only exception text containing that marker replaces Desc with the text built by
                // PayHelper.ExceptionMessage. In every other case the call is made, its return
                // value is dropped and the generic Desc is kept.
                if (e.ToString().Contains("非法"))
                {
                    result.Desc = PayHelper.ExceptionMessage($"Exception=>{e.ToString()}", "查询");
                }
                else
                {
                    PayHelper.ExceptionMessage($"Exception=>{e.ToString()}");
                }

                sbLog.AppendLine("===Exception===" + e.ToString());
                return result;
            }
            finally
            {
                // This block runs on every return path, so each query writes one Outbox entry with
                // the start time, end time, milliseconds used and the collected log.
                endTime = DateTime.Now;
                var spanTime = endTime.Subtract(startTime).TotalMilliseconds;
                PayHelper.Outbox($"{sheetNo}=>{"支付宝查询"} Start:{startTime.ToString("HH:mm:ss.fff")} End:{endTime.ToString("HH:mm:ss.fff")} Use:{spanTime}", sbLog.ToString());
            }
        }

        /// <summary>
        /// 根据单号获取支付宝支付结果信息
        /// </summary>
        /// <param name="sheetNo">单号</param>
        public static W82QueryResult QueryOrder(object sheetNo)
        {
            // "toup" is used when the sheet number converts to two characters or fewer. Otherwise
            // its first two characters are used, so "AB123" gives "AB". The value is passed on as
            // branchNo, which picks the Alipay token.
            var outBoxDir = "toup";
            if (StringHelper.ConvertToStr(sheetNo).Length > 2)
            {
                outBoxDir = sheetNo.ToString().Substring(0, 2);
            }
            return QueryOrder(outBoxDir, sheetNo);
        }

        /// <summary>
        /// 验证是否等于指定错误码
        /// </summary>
        private static bool CheckisError(object code)
        {
            // A code that is not a string becomes null and returns false, and so does any string
            // not listed.
            switch (code as string)
            {
                case "20000":
                case "20001":
                case "40001":
                case "40002":
                case "40003":
                case "40004":
                case "40005":
                case "40006":
                    return true;
            }

            return false;
        }

        /// <summary>
        /// 支付宝查询
        /// </summary>
        private static AliHttpResponse<AlipayTradeQueryResponse> Query(string biz_content, Object branchNo)
        {
            try
            {
                AlipayTradeQueryRequest request = new AlipayTradeQueryRequest();
                request.BizContent = biz_content;
                // The method name and the branch token are passed explicitly. The wrapped response
                // carries both the HTTP outcome and the parsed result that QueryOrder checks.
                return client.WrappExecute<AlipayTradeQueryResponse>(true,
                    /*apiMethodName:*/ "alipay.trade.query",
                    /*request:*/ request, null, Config.GetAlipayToken((string)branchNo).Token);
            }
            catch (Exception e)
            {
                // Exceptions are not handled here. They reach the catch in QueryOrder, which turns
                // them into a State 0 result.
                throw e;
            }
        }
    }
}
