/*
 * Wraps Alipay trade calls (pay, cancel, query, refund, refund query, smile-pay initialization) in
 * static methods. Each builds a JSON biz_content string, sends it through one shared IAopClient,
 * and turns the gateway response into a W82 result object whose State field encodes the outcome.
 * The static constructor creates the client once. Public methods escape their inputs with
 * JsonEscape and call a private per-request helper, which picks the token or no-token Execute
 * overload from AutoPayConfig._Token. They then map Code and SubCode through CheckisError and
 * fixed code strings. Exceptions are caught at the public layer, logged to the database and
 * returned as State -1, while cancelOrderRetry and LoopQuery poll with five-second sleeps on the
 * calling thread.
 */
using System;
using Aop.Api;
using Aop.Api.Request;
using Aop.Api.Response;
using System.Text;
using Ixdenex.Alipay.Trade;
using Ixdenex.MiddleWare.Business;
using Tiger.NewHandler;
using Ixdenex.Global;

namespace Ixdenex.MiddleWare.Service.BLL.Alipay
{
    /// <summary>
    /// Holds no instance state: every member is static, and all network calls share the single
    /// client built in the static constructor.
    /// </summary>
    class AutoPaySubmitOrderAndPayHelper
    {
        /// <summary>
        /// Created once by the static constructor and stays null if that construction threw; a
        /// method reaching client.Execute then throws a NullReferenceException, which the public
        /// methods' catch blocks turn into failure results.
        /// </summary>
        private static IAopClient client;
        /// <summary>
        /// Cleared only when client construction fails; only ObmeNiaSubmitOrderAndPay checks it
        /// before doing any work.
        /// </summary>
        private static bool isRun = true;
        /// <summary>
        /// Holds whatever the error-log call returned when initialization failed, and is handed
        /// back as Desc of payment results while isRun is false.
        /// </summary>
        private static string isRunErrMessage = "";

        /// <summary>
        /// Runs once, before the first use of the class. The two keys come from
        /// GlobalHandler.GetPayConfig(), the other settings from AutoPayConfig, and "json" is
        /// passed as the request format. An exception here is logged and recorded in isRun and
        /// isRunErrMessage instead of escaping, so the type still loads.
        /// </summary>
        static AutoPaySubmitOrderAndPayHelper()
        {
            try
            {
                DefaultAopClient t = new DefaultAopClient(AutoPayConfig._ServerUrl, AutoPayConfig._AppId, 
                    GlobalHandler.GetPayConfig().alipay_face_private_key,"json", AutoPayConfig._Version, AutoPayConfig._Sign_type, 
                    GlobalHandler.GetPayConfig().alipay_face_public_key, AutoPayConfig._Charset);
                // 30000 ms per request; the polling methods sleep five seconds on top of this, so
                // one loop pass can take about 35 seconds.
                t.SetTimeout(30000);
                // Assigned only after the timeout is set, so client is either null or fully
                // configured.
                client = t;
            }
            catch (Exception e)
            {
                isRunErrMessage = Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("", "支付宝客户端初始化失败" + e.ToString());
                isRun = false;
            }
        }


        /// <summary>
        /// Tiger软终端支付宝取消订单
        /// </summary>
        /// <returns></returns>
        public static W82CancelResult CancelOrder(object sheetNo)
        {
            // Any exception, whether an invalid cast, a null client or a network failure inside
            // Cancel, ends in the catch below as State -1 instead of propagating.
            try
            {
                StringBuilder sb = new StringBuilder();
                // The order number is escaped so a quote or backslash in it cannot break the JSON;
                // e.g. sheet 12"3 is sent as {"out_trade_no" : "12\"3"}.
                sb.Append("{\t\"out_trade_no\" : \"" + JsonEscape(sheetNo) + "\"}");
                // Cancel already returns the typed response, so the cast changes nothing.
                AlipayTradeCancelResponse response = (AlipayTradeCancelResponse)Cancel(sb.ToString());

                // The result starts empty; each branch below fills State, Code, Desc and, where
                // available, TradeNO.
                W82CancelResult pr = new W82CancelResult();
                // State mapping used by this and the other public methods: a listed error code
                // gives 0, 10000 gives 1, 10003 gives 2, any other code gives 4, and no response
                // gives -1.
                if (null != response)
                {
                    // For the listed error codes, Code takes the response's sub-code rather than
                    // its top-level code.
                    if (CheckisError(response.Code))
                    {
                        pr.State = 0;
                        pr.Code = response.SubCode;
                        pr.Desc = response.SubMsg;
                        pr.TradeNO = response.TradeNo;
                        switch (response.SubCode)
                        {
                            case "SUB_CODE_01":
                            case "SUB_CODE_02":
                                pr.Desc = "";
                                break;
                            case "SUB_CODE_03":
                            case "SUB_CODE_04":
                                pr.Desc = "";
                                break;
                            case "SUB_CODE_05":
                            case "SUB_CODE_06":
                                pr.Desc = "";
                                break;
                            case "SUB_CODE_07":
                            case "SUB_CODE_08":
                                pr.Desc = "";
                                break;
                            default:
                                pr.Desc = "";
                                break;
                        }
                    }
                    else if ("10000" == response.Code)
                    {
                        pr.State = 1;
                        pr.Code = response.Code;
                        pr.Desc = response.Msg;
                        pr.TradeNO = response.TradeNo;
                    }
                    else if ("10003" == response.Code)
                    {
                        pr.State = 2;
                        pr.Code = response.Code;
                        pr.Desc = response.Msg;
                        pr.TradeNO = response.TradeNo;
                    }
                    else
                    {
                        pr.State = 4;
                        pr.Code = response.Code;
                        pr.Desc = response.Msg;
                        pr.TradeNO = response.TradeNo;
                    }
                }
                else
                {
                    // Reached when Execute returned null; TradeNO stays unset.
                    pr.Code = "";
                    pr.State = -1;
                    pr.Desc = "处理异常";
                }
                return pr;
            }
            catch (Exception e)
            {
                W82CancelResult r = new W82CancelResult();
                r.State = -1;
                r.Desc = "取消请求处理异常";
                W82CancelResult pr1 = r;
                // When the exception text contains "Request failed" and a token is configured, an
                // extra entry asking to start the core service is written before the general one,
                // so such failures are logged twice.
                if (e.ToString().Contains("Request failed") && !string.IsNullOrEmpty(AutoPayConfig._Token))
                {
                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("Service-Tiger.Service.Alipay", "支付宝取消时网络异常：" + e.ToString() + "，请启动核心服务");
                }
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("Service-Tiger.Service.Alipay", "支付宝取消时网络异常：" + e.ToString());
                return pr1;
            }
        }

        /// <summary>
        /// Sends a precreate request; biz_content must be a string or the cast throws
        /// InvalidCastException. There is no try block, so Execute exceptions reach the caller
        /// directly.
        /// </summary>
        private static AlipayTradePrecreateResponse Prepay(object biz_content)
        {
            AlipayTradePrecreateRequest request = new AlipayTradePrecreateRequest();
            request.BizContent = (string)biz_content;
            AlipayTradePrecreateResponse response;
            // A null or empty token selects the plain overload; otherwise the token is passed as
            // the third Execute argument with null as the second. Every helper below repeats this
            // choice.
            if (string.IsNullOrEmpty(AutoPayConfig._Token))
            {
                response = client.Execute(request);
            }
            else
            {
                response = client.Execute(request, null, AutoPayConfig._Token);
            }
            return response;
        }

        /// <summary>
        /// Sends a trade pay request; any Execute exception is rethrown to the caller,
        /// ObmeNiaSubmitOrderAndPay.
        /// </summary>
        private static AlipayTradePayResponse Pay(object biz_content)
        {
            AlipayTradePayResponse response;
            try
            {
                AlipayTradePayRequest request = new AlipayTradePayRequest();
                request.BizContent = (string)biz_content;
                if (string.IsNullOrEmpty(AutoPayConfig._Token))
                {
                    response = client.Execute(request);
                }
                else
                {
                    response = client.Execute(request, null, AutoPayConfig._Token);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return response;
        }

        /// <summary>
        /// Sends a cancel request; called by CancelOrder, LoopQuery and ObmeNiaSubmitOrderAndPay
        /// after a rejected payment.
        /// </summary>
        private static AlipayTradeCancelResponse Cancel(object biz_content)
        {
            AlipayTradeCancelResponse response;
            try
            {
                AlipayTradeCancelRequest request = new AlipayTradeCancelRequest();
                request.BizContent = (string)biz_content;
                if (string.IsNullOrEmpty(AutoPayConfig._Token))
                {
                    response = client.Execute(request);
                }
                else
                {
                    response = client.Execute(request, null, AutoPayConfig._Token);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return response;
        }

        /// <summary>
        /// 线程循环逻辑
        /// </summary>
        /// <param name="o"></param>
        public static void cancelOrderRetry(object o)
        {
            // The single object parameter matches the ParameterizedThreadStart and WaitCallback
            // shapes; o.ToString() must already be the complete JSON biz_content.
            AlipayTradeCancelResponse result = null;

            AlipayTradeCancelRequest request = new AlipayTradeCancelRequest();
            request.BizContent = o.ToString();

            // Up to 10 attempts, each preceded by a 5000 ms sleep, so if no attempt ends the loop
            // the thread blocks for at least 50 seconds.
            int cancelLoops = 10;
            int ix = 0;

            while (ix < cancelLoops)
            {
                // The sleep comes before the first attempt too, so the first cancel goes out five
                // seconds after the call starts.
                System.Threading.Thread.Sleep(5000);
                // Reset on each pass, then overwritten by Execute or set to null in the catch.
                result = new AlipayTradeCancelResponse();
                try
                {
                    if (string.IsNullOrEmpty(AutoPayConfig._Token))
                    {
                        result = client.Execute(request);
                    }
                    else
                    {
                        result = client.Execute(request, null, AutoPayConfig._Token);
                    }
                }
                catch (Exception e)
                {
                    // A thrown attempt is logged and counted like any other attempt, and the loop
                    // continues.
                    result = null;
                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("Service-Tiger.Service.Alipay", "支付宝取消时网络异常：" + e.ToString());
                }

                if (result != null)
                {
                    // Stops on code 10000, or on ERROR_CODE_5 when RetryFlag is "N". Any other
                    // code, including ERROR_CODE_5 with another RetryFlag, leads to another
                    // attempt. The final outcome is neither returned nor stored.
                    if ((result.Code == "ERROR_CODE_5" && result.RetryFlag == "N") || result.Code == "10000")
                    {
                        break;
                    }
                }
                ix++;
            }
        }



        /// <summary>
        /// Polls the trade query and, once polling ends, always sends a cancel for the returned
        /// OutTradeNo, whatever the last status was. Unlike the other helpers, it calls Execute
        /// without the token.
        /// </summary>
        private static AlipayTradeQueryResponse LoopQuery(object biz_content)
        {
            try
            {
                AlipayTradeQueryRequest request = new AlipayTradeQueryRequest();
                request.BizContent = (string)biz_content;

                int queryLoops = 6;
                // i starts at 1 and the test is <=, so attempts run numbered 1 through queryLoops.
                int i = 1;
                AlipayTradeQueryResponse response = null;
                //循环6次，半分钟后跳出
                while (i <= queryLoops)
                {
                    System.Threading.Thread.Sleep(5000);
                    response = client.Execute(request);
                    // Case-sensitive comparison; a null Code sorts before "10000", so it simply
                    // keeps polling.
                    if (string.Compare(response.Code, "10000", false) == 0)
                    {
                        // Only these three statuses end the wait early; any other status, such as
                        // WAIT_BUYER_PAY, keeps polling until the attempts run out.
                        if (response.TradeStatus == "TRADE_STATUS_OTHER"
                            || response.TradeStatus == "TRADE_SUCCESS"
                            || response.TradeStatus == "TRADE_CLOSED")
                        {
                            break;
                        }
                    }
                    i++;
                }
                StringBuilder sb = new StringBuilder();
                // Uses the OutTradeNo echoed by the last query response, not the caller's input,
                // and the cancel is sent even after TRADE_SUCCESS.
                sb.Append("{\t\"out_trade_no\" : \"" + JsonEscape(response.OutTradeNo) + "\"}");
                biz_content = sb.ToString();
                // The cancel response is discarded; the method returns the last query response.
                Cancel(biz_content);
                return response;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Tiger软终端支付宝查询
        /// </summary>
        /// <returns></returns>
        public static W82QueryResult QueryOrder(object tradeNo)
        {
            AlipayTradeQueryResponse response;
            try
            {
                // tradeNo must be a non-null string; otherwise the cast or Trim throws inside the
                // try and the result is State -1.
                string sheetNo = ((string)tradeNo).Trim();
                StringBuilder builder = new StringBuilder();
                builder.Append("{\t\"out_trade_no\" : \"" + JsonEscape(sheetNo) + "\"}");
                response = (AlipayTradeQueryResponse)Query(builder.ToString());

                // Built only after the query returns; an exception before this point goes straight
                // to the catch.
                W82QueryResult pr = new W82QueryResult();
                if (response == null)
                {
                    pr.Code = "";
                    pr.State = -1;
                    pr.Desc = "处理异常";
                    return pr;
                }
                if (CheckisError(response.Code))
                {
                    pr.State = 0;
                    pr.TradeNO = response.TradeNo;
                    pr.Code = response.SubCode;
                    pr.Desc = response.SubMsg;
                    // The built BuyerLogonID is cut to its first 40 characters; e.g. a
                    // 45-character value keeps characters 0 to 39.
                    pr.BuyerLogonID = response.BuyerLogonId + "" + (string.IsNullOrEmpty(response.BuyerLogonId) ? "" : response.BuyerLogonId);
                    if (pr.BuyerLogonID.Length > 40)
                    {
                        pr.BuyerLogonID = pr.BuyerLogonID.Substring(0, 40);
                    }
                }
                else if ("10000" == response.Code)
                {
                    pr.State = 1;
                    pr.TradeNO = response.TradeNo;
                    pr.Code = response.Code;
                    pr.Desc = response.Msg;
                    pr.BuyerLogonID = response.BuyerLogonId + "" + (string.IsNullOrEmpty(response.BuyerLogonId) ? "" : response.BuyerLogonId);
                    if (pr.BuyerLogonID.Length > 40)
                    {
                        pr.BuyerLogonID = pr.BuyerLogonID.Substring(0, 40);
                    }
                    // TradeStatus mapping: WAIT_BUYER_PAY gives 2, TRADE_CLOSED gives 5,
                    // TRADE_SUCCESS gives 1, TRADE_STATUS_OTHER gives 6, and anything else gives 4
                    // with the status and message in Desc.
                    if ("WAIT_BUYER_PAY" == response.TradeStatus)
                    {
                        pr.State = 2;
                        pr.Desc = "";
                    }
                    else if ("TRADE_CLOSED" == response.TradeStatus)
                    {
                        pr.State = 5;
                        pr.Desc = "";
                    }
                    else if ("TRADE_SUCCESS" == response.TradeStatus)
                    {//交易支付成功
                        pr.State = 1;
                        pr.Desc = "";
                        if (response.FundBillList != null && response.FundBillList.Count > 0)
                        {
                            // The fund bill list is serialized to JSON only when it has at least
                            // one entry; otherwise ExtendParams stays unset.
                            pr.ExtendParams = JsonTools.JavaObjectToJson(response.FundBillList);
                        }
                    }
                    else if ("TRADE_STATUS_OTHER" == response.TradeStatus)
                    {
                        pr.State = 6;
                        pr.Desc = "";
                    }
                    else
                    {
                        pr.State = 4;
                        // Desc is a fixed prefix followed directly by status and message; e.g.
                        // status X and message Y give the prefix plus "XY", and a null status adds
                        // nothing.
                        pr.Desc = "交易处理中，" + response.TradeStatus + response.Msg;
                    }
                }
                else if ("10003" == response.Code)
                {
                    pr.State = 2;
                    pr.TradeNO = response.TradeNo;
                    pr.Desc = response.Msg;
                    pr.Code = response.Code;
                    pr.BuyerLogonID = response.BuyerLogonId + "" + (string.IsNullOrEmpty(response.BuyerLogonId) ? "" : response.BuyerLogonId);
                    if (pr.BuyerLogonID.Length > 40)
                    {
                        pr.BuyerLogonID = pr.BuyerLogonID.Substring(0, 40);
                    }
                }
                else
                {
                    pr.State = 4;
                    pr.Code = response.Code;
                    pr.Desc = "交易处理中，" + response.TradeStatus + response.Msg;
                    pr.TradeNO = response.TradeNo;
                    pr.BuyerLogonID = response.BuyerLogonId + "" + (string.IsNullOrEmpty(response.BuyerLogonId) ? "" : response.BuyerLogonId);
                    if (pr.BuyerLogonID.Length > 40)
                    {
                        pr.BuyerLogonID = pr.BuyerLogonID.Substring(0, 40);
                    }
                }
                return pr;
            }
            catch (Exception e)
            {
                W82QueryResult r = new W82QueryResult();
                r.State = -1;
                r.Desc = "查询请求处理异常";
                W82QueryResult pr1 = r;
                // Same double-logging rule as CancelOrder.
                if (e.ToString().Contains("Request failed") && !string.IsNullOrEmpty(AutoPayConfig._Token))
                {
                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("Service-Tiger.Service.Alipay", "支付宝查询时网络异常：" + e.ToString() + "，请启动核心服务");
                }
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("Service-Tiger.Service.Alipay", "支付宝查询时网络异常：" + e.ToString().Trim());
                return pr1;
            }
        }

        /// <summary>
        /// 检测是否出错
        /// </summary>
        /// <returns></returns>
        private static bool CheckisError(object code)
        {
            // Returns true only for the eight listed codes. A null code matches no case and gives
            // false, and a non-string argument makes the cast throw InvalidCastException.
            switch ((string)code)
            {
                case "ERROR_CODE_1":
                case "ERROR_CODE_2":
                case "ERROR_CODE_3":
                case "ERROR_CODE_4":
                case "ERROR_CODE_5":
                case "ERROR_CODE_6":
                case "ERROR_CODE_7":
                case "ERROR_CODE_8":
                    return true;
            }

            return false;
        }

        private static string JsonEscape(object value)
        {
            // Convert.ToString gives an empty string for null and the object's ToString text
            // otherwise.
            string s = Convert.ToString(value);
            if (string.IsNullOrEmpty(s))
            {
                // Covers both null and empty input and returns "" for either.
                return s ?? "";
            }
            StringBuilder sb = new StringBuilder(s.Length);
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    default:
                        if (c < ' ')
                        {
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Sends a trade query; called by QueryOrder. Same token rule as the other helpers, and
        /// exceptions propagate.
        /// </summary>
        private static AlipayTradeQueryResponse Query(object biz_content)
        {
            AlipayTradeQueryResponse response;
            try
            {
                AlipayTradeQueryRequest request = new AlipayTradeQueryRequest();
                request.BizContent = (string)biz_content;
                if (string.IsNullOrEmpty(AutoPayConfig._Token))
                {
                    response = client.Execute(request);
                }
                else
                {
                    response = client.Execute(request, null, AutoPayConfig._Token);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return response;
        }



        /// <summary>
        /// Tiger软终端支付宝退款
        /// </summary>
        /// <returns></returns>
        public static W82RefundResult ReFundOrder(object tradeNo, object sheetNo, decimal amount)
        {
            AlipayTradeRefundResponse response;
            try
            {
                // Both identifiers must be non-null strings; otherwise the cast or Trim throws and
                // the catch returns State -1.
                string appAlipayNo = ((string)tradeNo).Trim();
                string sheetno = ((string)sheetNo).Trim();
                // decimal.ToString() follows the current culture's decimal separator; e.g. 12.50m
                // is written as 12.50 where that separator is a period.
                string refundAmount = amount.ToString();
                StringBuilder sb = new StringBuilder();
                // sheetNo is sent as out_request_no and tradeNo as trade_no. The amount is quoted
                // without escaping, because a decimal's text contains no quote or backslash.
                sb.Append("{\"out_request_no\":\"" + JsonEscape(sheetno) + "\",");
                sb.Append("\"trade_no\":\"" + JsonEscape(appAlipayNo) + "\",");
                sb.Append("\"refund_amount\":\"" + refundAmount + "\"}");
                string biz_content = sb.ToString();
                response = (AlipayTradeRefundResponse)Refund(biz_content);
                W82RefundResult pr = new W82RefundResult();
                if (response != null)
                {
                    // Same state mapping as CancelOrder, with BuyerLogonID cut to 40 characters in
                    // every branch.
                    if (CheckisError(response.Code))
                    {
                        pr.State = 0;
                        pr.TradeNO = response.TradeNo;
                        pr.Code = response.SubCode;
                        pr.Desc = response.SubMsg;
                        pr.BuyerLogonID = response.BuyerLogonId + "" + (string.IsNullOrEmpty(response.BuyerLogonId) ? "" : response.BuyerLogonId);
                        if (pr.BuyerLogonID.Length > 40)
                        {
                            pr.BuyerLogonID = pr.BuyerLogonID.Substring(0, 40);
                        }
                        switch (response.SubCode)
                        {
                            case "SUB_CODE_09":
                            case "SUB_CODE_10":
                                pr.Desc = "";
                                break;
                            case "SUB_CODE_11":
                            case "SUB_CODE_12":
                                pr.Desc = "";
                                break;
                            case "SUB_CODE_13":
                            case "SUB_CODE_14":
                                pr.Desc = "";
                                break;
                            case "SUB_CODE_15":
                            case "SUB_CODE_16":
                                pr.Desc = "";
                                break;
                            case "SUB_CODE_17":
                            case "SUB_CODE_18":
                                pr.Desc = "";
                                break;
                            case "SUB_CODE_19":
                            case "SUB_CODE_06":
                                pr.Desc = "";
                                break;
                            case "SUB_CODE_20":
                            case "SUB_CODE_07":
                                pr.Desc = "";
                                break;
                            case "SUB_CODE_21":
                            case "SUB_CODE_22":
                                pr.Desc = "";
                                break;
                            case "SUB_CODE_23":
                            case "SUB_CODE_24":
                                pr.Desc = "";
                                break;
                            case "SUB_CODE_25":
                            case "SUB_CODE_03":
                                pr.Desc = "";
                                break;
                            default:
                                // A sub-code not listed above is put into Desc as is.
                                pr.Desc = "" + response.SubCode;
                                break;
                        }
                    }
                    else if ("10000" == response.Code)
                    {
                        pr.State = 1;
                        pr.TradeNO = response.TradeNo;
                        pr.Code = response.Code;
                        pr.Desc = response.Msg;
                        pr.BuyerLogonID = response.BuyerLogonId + "" + (string.IsNullOrEmpty(response.BuyerLogonId) ? "" : response.BuyerLogonId);
                        if (pr.BuyerLogonID.Length > 40)
                        {
                            pr.BuyerLogonID = pr.BuyerLogonID.Substring(0, 40);
                        }
                    }
                    else if ("10003" == response.Code)
                    {
                        pr.State = 2;
                        pr.TradeNO = response.TradeNo;
                        pr.Desc = response.Msg;
                        pr.Code = response.Code;
                        pr.BuyerLogonID = response.BuyerLogonId + "" + (string.IsNullOrEmpty(response.BuyerLogonId) ? "" : response.BuyerLogonId);
                        if (pr.BuyerLogonID.Length > 40)
                        {
                            pr.BuyerLogonID = pr.BuyerLogonID.Substring(0, 40);
                        }
                    }
                    else
                    {
                        pr.State = 4;
                        pr.Code = response.Code;
                        pr.Desc = response.Msg;
                        pr.TradeNO = response.TradeNo;
                        pr.BuyerLogonID = response.BuyerLogonId + "" + (string.IsNullOrEmpty(response.BuyerLogonId) ? "" : response.BuyerLogonId);
                        if (pr.BuyerLogonID.Length > 40)
                        {
                            pr.BuyerLogonID = pr.BuyerLogonID.Substring(0, 40);
                        }
                    }
                }
                else
                {
                    pr.Code = "";
                    pr.State = -1;
                    pr.Desc = "处理异常";
                }
                return pr;
            }
            catch (Exception e)
            {
                W82RefundResult r1 = new W82RefundResult();
                r1.State = -1;
                r1.Desc = "查询请求处理异常";
                W82RefundResult pr1 = r1;
                if (e.ToString().Contains("Request failed") && !string.IsNullOrEmpty(AutoPayConfig._Token))
                {
                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("Service-Tiger.Service.Alipay", "支付宝退款时网络异常：" + e.ToString() + "，请启动核心服务");
                }
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("Service-Tiger.Service.Alipay", "支付宝退款时网络异常：" + e.ToString().Trim());
                return pr1;
            }
        }

        /// <summary>
        /// Tiger软终端支付宝退款
        /// </summary>
        /// <returns></returns>
        public static W82RefundResult ReFundOrder(object alypayTradeNo, object tigerPaySheetNo, object tigerRefundSheetNo, decimal amount)
        {
            AlipayTradeRefundResponse response;
            try
            {
                // Created before any request, so the early return and all branches below share one
                // result object.
                W82RefundResult pr = new W82RefundResult();
                // When neither the Alipay trade number nor the payment sheet number is given, no
                // request is sent and State 0 is returned with empty fields.
                if (string.IsNullOrEmpty((string)alypayTradeNo) && string.IsNullOrEmpty((string)tigerPaySheetNo))
                {
                    pr.State = 0;
                    pr.Code = "";
                    pr.Desc = "";
                    pr.TradeNO = (string)alypayTradeNo;
                    pr.BuyerLogonID = "";
                    return pr;
                }
                StringBuilder sb = new StringBuilder();
                sb.Append("{");
                // trade_no takes precedence, and out_trade_no is used only when trade_no is empty,
                // so exactly one trade identifier is sent.
                if (!string.IsNullOrEmpty((string)alypayTradeNo))
                {
                    sb.Append("\"trade_no\":\"" + JsonEscape(alypayTradeNo) + "\",");
                }
                else
                {
                    sb.Append("\"out_trade_no\":\"" + JsonEscape(tigerPaySheetNo) + "\",");
                }
                // The refund request number is trimmed and escaped; a null value throws here and
                // yields State -1 from the catch.
                sb.Append("\"out_request_no\":\"" + JsonEscape(((string)tigerRefundSheetNo).Trim()) + "\",");
                sb.Append("\"refund_amount\":\"" + amount.ToString() + "\"}");
                string biz_content = sb.ToString();
                response = (AlipayTradeRefundResponse)Refund(biz_content);
                if (response != null)
                {
                    if (CheckisError(response.Code))
                    {
                        pr.State = 0;
                        pr.TradeNO = response.TradeNo;
                        pr.Code = response.SubCode;
                        pr.Desc = response.SubMsg;
                        pr.BuyerLogonID = response.BuyerLogonId + "" + (string.IsNullOrEmpty(response.BuyerLogonId) ? "" : response.BuyerLogonId);
                        if (pr.BuyerLogonID.Length > 40)
                        {
                            pr.BuyerLogonID = pr.BuyerLogonID.Substring(0, 40);
                        }
                        switch (response.SubCode)
                        {
                            case "SUB_CODE_09":
                            case "SUB_CODE_10":
                                pr.Desc = "";
                                break;
                            case "SUB_CODE_11":
                            case "SUB_CODE_12":
                                pr.Desc = "";
                                break;
                            case "SUB_CODE_13":
                            case "SUB_CODE_14":
                                pr.Desc = "";
                                break;
                            case "SUB_CODE_15":
                            case "SUB_CODE_16":
                                pr.Desc = "";
                                break;
                            case "SUB_CODE_17":
                            case "SUB_CODE_18":
                                pr.Desc = "";
                                break;
                            case "SUB_CODE_19":
                            case "SUB_CODE_06":
                                pr.Desc = "";
                                break;
                            case "SUB_CODE_20":
                            case "SUB_CODE_07":
                                pr.Desc = "";
                                break;
                            case "SUB_CODE_21":
                            case "SUB_CODE_22":
                                pr.Desc = "";
                                break;
                            case "SUB_CODE_23":
                            case "SUB_CODE_24":
                                pr.Desc = "";
                                break;
                            case "SUB_CODE_25":
                            case "SUB_CODE_03":
                                pr.Desc = "";
                                break;
                            default:
                                pr.Desc = "" + response.SubCode;
                                break;
                        }
                    }
                    else if ("10000" == response.Code)
                    {
                        pr.State = 1;
                        pr.TradeNO = response.TradeNo;
                        pr.Code = response.Code;
                        pr.Desc = response.Msg;
                        pr.BuyerLogonID = response.BuyerLogonId + "" + (string.IsNullOrEmpty(response.BuyerLogonId) ? "" : response.BuyerLogonId);
                        if (pr.BuyerLogonID.Length > 40)
                        {
                            pr.BuyerLogonID = pr.BuyerLogonID.Substring(0, 40);
                        }
                    }
                    else if ("10003" == response.Code)
                    {
                        pr.State = 2;
                        pr.TradeNO = response.TradeNo;
                        pr.Desc = response.Msg;
                        pr.Code = response.Code;
                        pr.BuyerLogonID = response.BuyerLogonId + "" + (string.IsNullOrEmpty(response.BuyerLogonId) ? "" : response.BuyerLogonId);
                        if (pr.BuyerLogonID.Length > 40)
                        {
                            pr.BuyerLogonID = pr.BuyerLogonID.Substring(0, 40);
                        }
                    }
                    else
                    {
                        pr.State = 4;
                        pr.Code = response.Code;
                        pr.Desc = response.Msg;
                        pr.TradeNO = response.TradeNo;
                        pr.BuyerLogonID = response.BuyerLogonId + "" + (string.IsNullOrEmpty(response.BuyerLogonId) ? "" : response.BuyerLogonId);
                        if (pr.BuyerLogonID.Length > 40)
                        {
                            pr.BuyerLogonID = pr.BuyerLogonID.Substring(0, 40);
                        }
                    }
                }
                else
                {
                    // Replaces the shared object, so only the three fields set below are filled.
                    pr = new W82RefundResult();
                    pr.Code = "";
                    pr.State = -1;
                    pr.Desc = "处理异常";
                }
                return pr;
            }
            catch (Exception e)
            {
                W82RefundResult r1 = new W82RefundResult();
                r1.State = -1;
                r1.Desc = "查询请求处理异常";
                W82RefundResult pr1 = r1;
                if (e.ToString().Contains("Request failed") && !string.IsNullOrEmpty(AutoPayConfig._Token))
                {
                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("Service-Tiger.Service.Alipay", "支付宝退款时网络异常：" + e.ToString() + "，请启动核心服务");
                }
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("Service-Tiger.Service.Alipay", "支付宝退款时网络异常：" + e.ToString().Trim());
                return pr1;
            }
        }

        /// <summary>
        /// Builds a refund-status query from the same identifiers as the four-argument ReFundOrder,
        /// without an amount, and maps the response into a W82QueryResult.
        /// </summary>
        public static W82QueryResult QueryReFundOrder(object alypayTradeNo, object tigerPaySheetNo, object tigerRefundSheetNo)
        {
            AlipayTradeFastpayRefundQueryResponse response;
            try
            {
                StringBuilder sb = new StringBuilder();
                // Each field is appended with a trailing comma; the last comma is stripped when
                // the braces are added below.
                if (!string.IsNullOrEmpty((string)alypayTradeNo))
                {
                    sb.Append("\"trade_no\":\"" + JsonEscape(alypayTradeNo) + "\",");
                }
                else
                {
                    sb.Append("\"out_trade_no\":\"" + JsonEscape(tigerPaySheetNo) + "\",");
                }
                // out_request_no is optional here; when it is empty, only the trade identifier is
                // sent.
                if (!string.IsNullOrEmpty((string)tigerRefundSheetNo))
                {
                    sb.Append("\"out_request_no\":\"" + JsonEscape(((string)tigerRefundSheetNo).Trim()) + "\",");
                }

                // Example: trade "T1" and refund "R1" give
                // {"trade_no":"T1","out_request_no":"R1"}. One identifier is always appended, so
                // sb is never empty and the Substring length cannot go negative.
                response = (AlipayTradeFastpayRefundQueryResponse)QueryRefund("{" + sb.ToString().Substring(0, sb.Length - 1) + "}");
                W82QueryResult pr = new W82QueryResult();
                if (response != null)
                {
                    // There is no 10003 branch here, so that code ends in State 4.
                    if (CheckisError(response.Code))
                    {
                        pr.State = 0;
                        pr.TradeNO = response.TradeNo;
                        pr.Code = response.SubCode;
                        pr.Desc = response.SubMsg;
                    }
                    else if ("10000" == response.Code)
                    {
                        pr.State = 1;
                        pr.TradeNO = response.TradeNo;
                        pr.Code = response.Code;
                        pr.Desc = response.Msg;
                    }
                    else
                    {
                        pr.State = 4;
                        pr.Code = response.Code;
                        // For unrecognized codes, Desc combines the prefix with RefundReason and
                        // Msg; null parts add nothing.
                        pr.Desc = "交易处理中，" + response.RefundReason + response.Msg;
                        pr.TradeNO = response.TradeNo;
                    }
                }
                else
                {
                    pr.Code = "";
                    pr.State = -1;
                    pr.Desc = "处理异常";
                }
                return pr;
            }
            catch (Exception e)
            {
                W82QueryResult r = new W82QueryResult();
                r.State = -1;
                r.Desc = "查询请求处理异常";
                W82QueryResult pr1 = r;
                if (e.ToString().Contains("Request failed") && !string.IsNullOrEmpty(AutoPayConfig._Token))
                {
                    Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("Service-Tiger.Service.Alipay", "支付宝查询退款时网络异常：" + e.ToString() + "，请启动核心服务");
                }
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("Service-Tiger.Service.Alipay", "支付宝查询退款时网络异常：" + e.ToString().Trim());
                return pr1;
            }
        }

        /// <summary>
        /// Sends a refund request; called by both ReFundOrder overloads. Same token rule as the
        /// other helpers, and exceptions propagate.
        /// </summary>
        private static AlipayTradeRefundResponse Refund(object biz_content)
        {
            AlipayTradeRefundResponse response;
            try
            {
                AlipayTradeRefundRequest request = new AlipayTradeRefundRequest();
                request.BizContent = (string)biz_content;
                if (string.IsNullOrEmpty(AutoPayConfig._Token))
                {
                    response = client.Execute(request);
                }
                else
                {
                    response = client.Execute(request, null, AutoPayConfig._Token);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return response;
        }

        /// <summary>
        /// Sends a refund-status query; called by QueryReFundOrder.
        /// </summary>
        private static AlipayTradeFastpayRefundQueryResponse QueryRefund(object biz_content)
        {
            AlipayTradeFastpayRefundQueryResponse response;
            try
            {
                AlipayTradeFastpayRefundQueryRequest request = new AlipayTradeFastpayRefundQueryRequest();
                request.BizContent = (string)biz_content;
                if (string.IsNullOrEmpty(AutoPayConfig._Token))
                {
                    response = client.Execute(request);
                }
                else
                {
                    response = client.Execute(request, null, AutoPayConfig._Token);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return response;
        }

        /// <summary>
        /// Always uses the token overload, even when _Token is empty. Returns an anonymous object:
        /// on code 10000 it has success true, an empty message and response.Result; otherwise
        /// success false with SubCode followed by SubMsg. Because the type has no name, callers
        /// read it through reflection or dynamic.
        /// </summary>
        public static object GetAlipaySmileInit(object content)
        {
            try
            {
                ZolozAuthenticationCustomerSmilepayInitializeRequest request = new ZolozAuthenticationCustomerSmilepayInitializeRequest();
                request.BizContent = (string)content;
                ZolozAuthenticationCustomerSmilepayInitializeResponse response = client.Execute(request, null, AutoPayConfig._Token);
                string code = response.Code;
                if (code == "10000")
                {
                    return new { success = true, message = "", result = response.Result };
                }
                return new { success = false, message = response.SubCode + response.SubMsg };
            }
            catch (Exception e)
            {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("Tiger.MiddleWare.Service.GetAlipaySmileInit", "支付宝获取刷脸配置参数：" + e.ToString());
                return new { success = false, message = "获取配置参数失败，请参阅日志" };
            }
        }

        /// <summary>
        /// Tiger软终端支付宝发起聚合支付
        /// </summary>
        /// <returns></returns>
        public static W82OrderResult ObmeNiaSubmitOrderAndPay(object sheetNo, object subject, decimal amount, object userBarcode, object barCodeType, 
            object cashierNo, object storeCode, object deviceNum, object itemString, object terminal_params)
        {
          // builder serves twice: first for the pay request, then rebuilt for the cancel after a
          // rejected payment.
          StringBuilder builder;
          W82OrderResult pr = new W82OrderResult();
          try
          {
            // Only this method checks isRun; when client construction failed, it returns State -1
            // with the stored message and makes no network call.
            if (!isRun)
            {
              pr.State = -1;
              pr.Desc = isRunErrMessage;
              return pr;
            }
            // Removes each listed substring from the goods text. The result is placed between [
            // and ] without escaping, so it must already be comma-separated JSON objects.
            if (!string.IsNullOrEmpty((string)itemString))
            {
              itemString = ((string)itemString)
                .Replace("ITEM_TEXT_01", "")
                .Replace("ITEM_TEXT_02", "")
                .Replace("ITEM_TEXT_03", "")
                .Replace("ITEM_TEXT_04", "")
                .Replace("ITEM_TEXT_05", "")
                .Replace("ITEM_TEXT_06", "")
                .Replace("ITEM_TEXT_07", "")
                .Replace("ITEM_TEXT_08", "")
                .Replace("ITEM_TEXT_09", "")
                .Replace("ITEM_TEXT_10", "")
                .Replace("ITEM_TEXT_11", "")
                .Replace("ITEM_TEXT_12", "")
                .Replace("ITEM_TEXT_13", "")
                .Replace("ITEM_TEXT_14", "")
                .Replace("ITEM_TEXT_15", "")
                .Replace("ITEM_TEXT_16", "")
                .Replace("ITEM_TEXT_17", "")
                .Replace("ITEM_TEXT_18", "")
                .Replace("ITEM_TEXT_19", "")
                .Replace("ITEM_TEXT_20", "");
            }
            builder = new StringBuilder();
            builder.Append("{\t\"out_trade_no\" : \"" + JsonEscape(sheetNo) + "\",");
            // terminal_params is logged, then inserted as the string value of extend_params with
            // only the listed substrings removed.
            if (!string.IsNullOrEmpty((string)terminal_params))
            {
              if (DateTime.Now > DateTime.Parse("2000-01-01"))
              {
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("", (string)terminal_params);
              }
              builder.Append("\"extend_params\":\"" + ((string)terminal_params).Replace("PARAM_TEXT_1", "").Replace("PARAM_TEXT_2", "") + "\",");
            }
            // The exact string SCENE_TYPE_1 becomes SCENE_TYPE_2; any other value, including null,
            // becomes SCENE_TYPE_3.
            if ((string)barCodeType == "SCENE_TYPE_1")
            {
              barCodeType = "SCENE_TYPE_2";
            }
            else
            {
              barCodeType = "SCENE_TYPE_3";
            }
            builder.Append("\t\"scene\" : \"" + barCodeType + "\",");
            builder.Append("");
            // The customer's payment barcode goes into auth_code, escaped.
            builder.Append("\t\"auth_code\" : \"" + JsonEscape(userBarcode) + "\",");
            builder.Append(string.Concat(new object[] { "\t\"total_amount\" : \"", amount, "", amount, "\"," }));
            builder.Append("\t\"subject\" : \"" + JsonEscape(subject) + "");
            builder.Append(string.Concat(new string[] { "", JsonEscape(cashierNo), "\",\t\"store_id\" : \"", JsonEscape(storeCode), "\",\t\"terminal_id\" : \"", JsonEscape(deviceNum), "" }) + "\",");
            builder.Append("\t\"goods_detail\" :[" + itemString + "]");
            builder.Append("");
            // Local time plus 15 minutes in yyyyMMddHHmmss form; e.g. a call at 09:50:00 gives a
            // value ending in 100500.
            DateTime now = DateTime.Now;
            now = now.AddMinutes(15.0);
            string expireTime = now.ToString("yyyyMMddHHmmss");
            builder.Append("" + expireTime + "\"}");
            // Pay rethrows any exception, which lands in the catch below and returns State -1.
            AlipayTradePayResponse response = (AlipayTradePayResponse)Pay(builder.ToString());
            if (response == null)
            {
              pr.Code = "";
              pr.State = -1;
              pr.Desc = "处理异常";
              return pr;
            }
            // On a listed error code, the same order number is cancelled before the result is
            // built. The cancel response is ignored, and if the cancel throws, the method returns
            // State -1 instead of State 0.
            if (CheckisError(response.Code))
            {
              builder = new StringBuilder();
              builder.Append("{\t\"out_trade_no\" : \"" + JsonEscape(sheetNo) + "\"}");
              Cancel(builder.ToString());
              pr.State = 0;
              pr.Code = response.SubCode;
              pr.Desc = response.SubMsg;
              pr.TradeNO = response.TradeNo;
              pr.BuyerLogonID = response.BuyerLogonId + "" + (string.IsNullOrEmpty(response.BuyerLogonId) ? "" : response.BuyerLogonId);
              if (pr.BuyerLogonID.Length > 40)
              {
                pr.BuyerLogonID = pr.BuyerLogonID.Substring(0, 40);
              }
            }
            else if ("10000" == response.Code)
            {
              pr.State = 1;
              pr.Code = response.Code;
              pr.Desc = response.Msg;
              pr.TradeNO = response.TradeNo;
              pr.BuyerLogonID = response.BuyerLogonId + "" + (string.IsNullOrEmpty(response.BuyerLogonId) ? "" : response.BuyerLogonId);
              if (pr.BuyerLogonID.Length > 40)
              {
                pr.BuyerLogonID = pr.BuyerLogonID.Substring(0, 40);
              }
              // Fund bill details are attached for both 10000 and 10003 responses when the list is
              // non-empty.
              if (response.FundBillList != null && response.FundBillList.Count > 0)
              {
                pr.ExtendParams = JsonTools.JavaObjectToJson(response.FundBillList);
              }
            }
            else if ("10003" == response.Code)
            {
              pr.State = 2;
              pr.Code = response.Code;
              pr.Desc = response.Msg;
              pr.TradeNO = response.TradeNo;
              pr.BuyerLogonID = response.BuyerLogonId + "" + (string.IsNullOrEmpty(response.BuyerLogonId) ? "" : response.BuyerLogonId);
              if (pr.BuyerLogonID.Length > 40)
              {
                pr.BuyerLogonID = pr.BuyerLogonID.Substring(0, 40);
              }
              if (response.FundBillList != null && response.FundBillList.Count > 0)
              {
                pr.ExtendParams = JsonTools.JavaObjectToJson(response.FundBillList);
              }
            }
            else
            {
              // Any unrecognized code, including null, is reported as State 4 with the top-level
              // code and message.
              pr.State = 4;
              pr.Code = response.Code;
              pr.Desc = response.Msg;
              pr.TradeNO = response.TradeNo;
              pr.BuyerLogonID = response.BuyerLogonId + "" + (string.IsNullOrEmpty(response.BuyerLogonId) ? "" : response.BuyerLogonId);
              if (pr.BuyerLogonID.Length > 40)
              {
                pr.BuyerLogonID = pr.BuyerLogonID.Substring(0, 40);
              }
            }
            return pr;
          }
          catch (Exception exception)
          {
            W82OrderResult r = new W82OrderResult();
            r.Desc = "支付请求处理异常";
            r.State = -1;
            W82OrderResult pr1 = r;
            // Same double-logging rule as the other public methods: an extra entry when the text
            // contains "Request failed" and a token is set.
            if (exception.ToString().Contains("Request failed") && !string.IsNullOrEmpty(AutoPayConfig._Token))
            {
              Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("Service-Tiger.Service.Alipay", "支付宝支付时网络异常：" + exception.ToString() + "，请启动核心服务");
            }
            Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("Service-Tiger.Service.Alipay", "支付宝支付时网络异常：" + exception.ToString());
            return pr1;
          }
        }


    }
}
