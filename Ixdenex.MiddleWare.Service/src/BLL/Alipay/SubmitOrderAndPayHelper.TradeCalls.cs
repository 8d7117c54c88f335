/*
 * Sends Alipay trade calls (precreate, pay, cancel, query) and turns cancel replies into
 * W82CancelResult values. Each call puts a JSON string into the request's BizContent, casts the
 * shared client to IAopClient and executes the request. Most calls also pass the token that
 * Config.GetAlipayToken returns for the branch number. CancelOrder takes the branch number from
 * the sheet number, calls Cancel and maps the reply's code and sub-code to a State and message.
 * cancelOrderRetry and LoopQuery repeat their calls five seconds apart until a reply ends the loop
 * or the retry limit is reached, blocking the calling thread meanwhile.
 */
using Aop.Api;
using Aop.Api.Request;
using Aop.Api.Response;
using LitJson;
using System;
using Ixdenex.Alipay.Trade;
using Tiger.Utility;

namespace Ixdenex.MiddleWare.Service.BLL.Alipay
{
    internal partial class SubmitOrderAndPayHelper
    {
        /// <summary>
        /// Returns a result on every path: the Alipay reply is mapped below, a null reply gets its
        /// own message, and any exception is caught, described and logged.
        /// </summary>
        public static W82CancelResult CancelOrder(object sheetNo)
        {
            AlipayTradeCancelResponse response;
            W82CancelResult result;
            try
            {
                // The first two characters select the token that Cancel passes, e.g. sheet 0312345
                // gives branch 03.
                var branchNo = sheetNo.ToString().Substring(0, 2);

                #region 获取cancelResult
                var bsContent = new System.Text.StringBuilder();
                // Doubled braces are literal braces in AppendFormat, so sheet 0312345 yields
                // {"out_trade_no":"0312345"}, with the number inserted as is, without JSON
                // escaping.
                bsContent.AppendFormat("{{\"out_trade_no\":\"{0}\"}}", sheetNo);
                //要传递的参数                 
                response = Cancel(bsContent.ToString(), branchNo);

                W82CancelResult cancelResult = new W82CancelResult();

                string cancelCode = string.Empty;

                if (response != null)
                {
                    cancelCode = response.Code;
                    switch (cancelCode)
                    {
                        // Code 10000 is a successful cancel and maps to State 0.
                        case "10000":
                            cancelResult.TradeNO = response.TradeNo;
                            cancelResult.Code = response.Code;
                            cancelResult.Desc = response.Msg;
                            // The fallback runs only when Msg is null or empty, so Desc then
                            // becomes a colon followed by SubMsg.
                            if (string.IsNullOrEmpty(cancelResult.Desc))
                            {
                                cancelResult.Desc = response.Msg + ":" + response.SubMsg;
                            }
                            cancelResult.State = 0;
                            break;
                        // Code 40004 is a business failure, and its sub-code picks the State. For
                        // example, ACQ.TRADE_STATUS_ERROR gives 4 with a cancel-time-exceeded
                        // message, and an unlisted sub-code gives 2 and keeps Msg.
                        case "40004":
                            cancelResult.TradeNO = response.TradeNo;
                            cancelResult.Code = response.Code;
                            cancelResult.Desc = response.Msg;
                            if (string.IsNullOrEmpty(cancelResult.Desc))
                            {
                                cancelResult.Desc = response.Msg + ":" + response.SubMsg;
                            }
                            switch (response.SubCode)
                            {
                                case "ACQ.TRADE_STATUS_ERROR":
                                    cancelResult.State = 4;
                                    cancelResult.Desc = "超过撤销时间";
                                    break;
                                case "ACQ.REASON_TRADE_REFUND_FEE_ERR":
                                    cancelResult.State = 1;
                                    cancelResult.Desc = "已支付";
                                    break;
                                case "ACQ.SYSTEM_ERROR":
                                    cancelResult.State = -1;
                                    cancelResult.Desc = "系统忙碌,撤销失败,请人工确认!";
                                    break;
                                default:
                                    cancelResult.State = 2;
                                    break;
                            }
                            break;
                        // Any other code leaves TradeNO unset and sets State only for
                        // ACQ.SYSTEM_ERROR. Otherwise State keeps whatever a new W82CancelResult
                        // holds.
                        default:
                            cancelResult.Code = response.Code;
                            cancelResult.Desc = response.Msg;
                            if (string.IsNullOrEmpty(cancelResult.Desc))
                            {
                                cancelResult.Desc = response.Msg + ":" + response.SubMsg;
                            }
                            switch (response.SubCode)
                            {
                                case "ACQ.SYSTEM_ERROR":
                                    cancelResult.State = -1;
                                    cancelResult.Desc = "系统忙碌,撤销失败,请人工确认!";
                                    break;
                            }
                            break;
                    }

                    result = cancelResult;

                }
                else
                {
                    // A null reply from Cancel gives State -1 with a synchronous-payment-failed
                    // message.
                    result = new W82CancelResult();
                    result.Desc = "支付宝同步支付失败";
                    result.State = -1;
                }
                #endregion

            }
            catch (Exception err)
            {
                var cancelResult = new W82CancelResult();
                cancelResult.Desc = "订单查询异常，请稍后查看";
                // Any exception, including a short sheet number, gives State -1, the same value a
                // null reply gets.
                cancelResult.State = -1;
                result = cancelResult;
                // When the exception text holds the missing-parameter marker, Desc takes the first
                // non-empty piece of that text split at the marker, usually what precedes it,
                // after the sync-failure prefix.
                if (err.ToString().Contains("您缺少参数"))
                {
                    result.Desc = "支付宝同步支付失败:" + err.ToString().Split(new string[] { "您缺少参数" }, StringSplitOptions.RemoveEmptyEntries)[0];
                }
                // The full exception, stack trace included, goes to the pay log under the
                // LogClient name.
                Ixdenex.MiddleWare.Business.LogService.Logger.WritePayLog("LogClient", "退款异常：" + "失败: " + err);
            }
            return result;
        }

        /// <summary>
        /// Asks Alipay to precreate a trade from the JSON in biz_content, sent with the token for
        /// branchNo. Both arguments must be strings or the cast throws InvalidCastException. Call
        /// failures are rethrown to the caller.
        /// </summary>
        private static AlipayTradePrecreateResponse Prepay(object biz_content, object branchNo)
        {
            var request = new AlipayTradePrecreateRequest();
            request.BizContent = (string)biz_content;

            try
            {
                //3. 发起请求
                AlipayTradePrecreateResponse response = ((IAopClient)client).Execute(request, null, Config.GetAlipayToken((string)branchNo).Token);
                return response;
            }
            catch (Exception err)
            {
                throw err;
            }

        }

        /// <summary>
        /// Unlike the other calls, Pay uses WrappExecute with the gateway address given explicitly
        /// and returns the wrapped AliHttpResponse rather than the bare reply.
        /// </summary>
        private static AliHttpResponse<AlipayTradePayResponse> Pay(object biz_content, object branchNo)
        {
            var request = new AlipayTradePayRequest();
            request.BizContent = (string)biz_content;

            try
            {
                //3. 发起请求
                var response = ((IAopClient)client).WrappExecute<AlipayTradePayResponse>(false, "https://openapi.alipay.com/gateway.do", request, null, Config.GetAlipayToken((string)branchNo).Token);
                return response;
            }
            catch (Exception err)
            {
                throw err;
            }

        }

        /// <summary>
        /// 撤销订单
        /// </summary>
        /// <param name="biz_content">撤销参数</param>
        /// <param name="branchNo">门店编号</param>
        /// <returns></returns>
        private static AlipayTradeCancelResponse Cancel(object biz_content, object branchNo)
        {
            // Exceptions from building or executing the request, including a non-string argument,
            // propagate to CancelOrder, which catches them.
            try
            {

                var request = new AlipayTradeCancelRequest();
                request.BizContent = (string)biz_content;
                AlipayTradeCancelResponse response = ((IAopClient)client).Execute(request, null, Config.GetAlipayToken((string)branchNo).Token);
                return response;

            }
            catch (Exception err)
            {
                throw err;
            }

        }

        /// <summary>
        /// Sends the cancel JSON in o, via its ToString, and discards the reply. It retries only
        /// while the reply Code equals "faild", waiting five seconds between tries.
        /// </summary>
        public static void cancelOrderRetry(object o, object branchNo)
        {
            try
            {
                var request = new AlipayTradeCancelRequest();
                request.BizContent = o.ToString();
                int retryCount = 10;
                int retry = 0;

                AlipayTradeCancelResponse cancelResponse = null;
                //撤单
                while (true)
                {

                    // A null reply means this round has no answer yet, so the call is made and
                    // counted. The loop then re-checks at once without waiting.
                    if (cancelResponse == null)
                    {
                        cancelResponse = ((IAopClient)client).Execute(request, null, Config.GetAlipayToken((string)branchNo).Token);
                        retry++;

                        continue;
                    }

                    // Any non-null reply whose Code is not exactly "faild", success or business
                    // error alike, ends the loop.
                    if (!"faild".Equals(cancelResponse.Code))
                    {
                        break;
                    }


                    // Checked only after a failed reply, so with retryCount 10 a failed tenth
                    // counted call ends the loop.
                    if (retry == retryCount)
                    {
                        break;
                    }
                    System.Threading.Thread.Sleep(5000);
                    // Clearing the reply sends the next pass back into the call branch after the
                    // wait.
                    cancelResponse = null;

                }
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        /// <summary>
        /// 	根据订单号查询订单。
        /// </summary>
        /// <param name="biz_content">
        /// 查询参数
        /// </param>
        /// <param name="branchNo">门店ID</param>
        /// <returns></returns>
        private static AlipayTradeQueryResponse LoopQuery(object biz_content, object branchNo)
        {
            AlipayTradeQueryResponse response;
            var request = new AlipayTradeQueryRequest();
            request.BizContent = (string)biz_content;
            // retry counts completed queries, and a value of 0 means the first query goes out
            // without waiting.
            var retry = 0;
            while (true)
            {

                if (retry == 0)
                {
                    // Unlike Cancel and Pay, the query is executed without a branch token.
                    response = ((IAopClient)client).Execute(request);
                }
                else if (retry > 6)
                {
                    // Once seven queries pass without a 40004 or paid reply, null is returned
                    // whatever those replies held.
                    response = null;
                    break;
                }
                else
                {
                    // With up to six waits, a query that never settles blocks the thread about
                    // thirty seconds before null comes back.
                    System.Threading.Thread.Sleep(5000);

                    response = ((IAopClient)client).Execute(request);

                }


                // A 40004 reply or a paid trade stops polling early, and that reply is what the
                // caller receives.
                if (response != null && !"faild".Equals(response.Code) && ("40004".Equals(response.Code) || ("10000".Equals(response.Code) && "TRADE_SUCCESS".Equals(response.TradeStatus))))
                {
                    break;
                }
                retry++;

            }


            // The caller gets either the reply that ended the loop or null, and must check for
            // null before reading Code or TradeStatus.
            return response;
        }
    }
}
