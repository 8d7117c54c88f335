/*
 * Picks a payment server from a cached server list and sends a cloud-pay HTTP request to it,
 * logging each call. CloudPayTransfer is the entry point. URLs that do not start with "/sysresp"
 * go to CloudPayTransferWithNoCheck, which sends through the injected post or get delegates and
 * returns a JSON string. "/sysresp" URLs get merchant and version fields added to their JSON body,
 * are posted by DoHttpsPost, and come back as a TigerCloudPayResult whose state and code come from
 * classified failures. Both paths read a preferred server id from the trade number, call
 * DetectPayServer, which may write config.CurrentServerId and raise the config-changed callback,
 * and build the host with GetHostUrl. Initialize must run first, because the delegates and writers
 * it stores are cast and invoked directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Ixdenex.MiddleWare.Business.CloudPay;

namespace Ixdenex.MiddleWare.Service.CloudPay
{
    internal static class CloudPayHttpUtility
    {
        /// <summary>
        /// Shared by the serialization calls that pass it; properties holding null are left out of
        /// the output JSON.
        /// </summary>
        public static JsonSerializerSettings DefaultSerializSettgins
        {
            get { return (JsonSerializerSettings)defaultSerializSettgins; }
        }

        /// <summary>
        /// Builds the ignore-null settings once, before any member of the class is first used.
        /// </summary>
        static CloudPayHttpUtility()
        {
            JsonSerializerSettings settings = new JsonSerializerSettings();
            settings.NullValueHandling = NullValueHandling.Ignore;
            defaultSerializSettgins = settings;
        }

        /// <summary>
        /// Held as object and read back through DefaultSerializSettgins with a cast.
        /// </summary>
        static object defaultSerializSettgins;
        /// <summary>
        /// Cast to CloudPayNormalHttpPost when a non-sysresp POST is sent.
        /// </summary>
        static object NormalHttpPost { get; set; }
        /// <summary>
        /// Cast to CloudPayNormalHttpGet when a non-sysresp call uses the get method.
        /// </summary>
        static object NormalHttpGet { get; set; }
        /// <summary>
        /// Cast to CloudPayLoggerWriter by WriteLog; receives request and response bodies, timings
        /// and failures.
        /// </summary>
        static object LoggerWriter { get; set; }
        /// <summary>
        /// Cast to CloudPayLoggerWriter by WriteLog; receives exception text and the
        /// server-selection trace.
        /// </summary>
        static object TraceWriter { get; set; }

        /// <summary>
        /// Called with the sysresp.servers string of a successful sysresp response, when that
        /// string is not empty.
        /// </summary>
        static Action<string> OnSysResponseJson { get; set; }
        /// <summary>
        /// Cast to Action and invoked by RaiseConfigChanged each time DetectPayServer changes
        /// config.CurrentServerId.
        /// </summary>
        static object OnConfigChanged { get; set; }

        /// <summary>
        /// Stores every collaborator without validation; a later call replaces all six at once.
        /// </summary>
        public static void Initialize(object normalHttpPost, object normalHttpGet, Action<string> onSysRespJson
            , object onConfigChanged, object loggerWriter, object traceWriter)
        {
            CloudPayHttpUtility.NormalHttpPost = normalHttpPost;
            CloudPayHttpUtility.NormalHttpGet = normalHttpGet;
            OnSysResponseJson = onSysRespJson;
            OnConfigChanged = onConfigChanged;

            CloudPayHttpUtility.LoggerWriter = loggerWriter;
            CloudPayHttpUtility.TraceWriter = traceWriter;
        }

        /// <summary>
        /// A null writer throws NullReferenceException, and a writer of another delegate type
        /// throws InvalidCastException.
        /// </summary>
        private static void WriteLog(object writer, string title, string content)
        {
            ((CloudPayLoggerWriter)writer).Invoke(title, content);
        }

        private static void RaiseConfigChanged()
        {
            ((Action)OnConfigChanged).Invoke();
        }

        /// <summary>
        /// A server counts as usable only when it exists, is not in maintenance, has at most one
        /// error and an average speed of at most 700. For example, errTimes 1 with avgSpeed 700
        /// passes, while errTimes 2 fails.
        /// </summary>
        private static bool IsServerUsable(PayServer server)
        {
            return server != null && !server.MaintainceFlag && server.SpeedTest.errTimes <= 1 && server.SpeedTest.avgSpeed <= 700;
        }

        /// <summary>
        /// Chooses the server in priority order: a usable preferred server; with no speed results,
        /// preferred, then distributed, then first cached; a preferred server that tops the speed
        /// list; a usable distributed server; a current server that meets a stricter bar; then the
        /// first speed-ordered server not in maintenance, with fallbacks after that. Returns null
        /// when the cache is empty.
        /// </summary>
        private static PayServer DetectPayServer(CloudPayServerTransferArgs args, int preferServerId)
        {
            PayServer ret = null;
            string result = null;
            PayServer preferServer = null;
            PayServer distributedServer = null;
            PayServer currentServer = null;

            CloudPayArgs cloudPayArgs = args.CloudPayArgs;
            ServerDataCache cache = args.ServerCache;
            CloudPayConfig config = args.Config;
            List<SpeedTestResult> speedResults = args.SpeedTestResults;

            // With an empty cache no branch runs, so ret and result stay null and only the trace
            // is written.
            if (cache.ServerCount > 0)
            {
                //检测是不是有指定的优先服务器，如果有指定优先服务器，那么优先使用指定服务器。
                if (preferServerId > 0)
                {
                    // The looked-up server is kept even when unusable, because later fallbacks may
                    // still return it.
                    preferServer = cache.TryGetServer(preferServerId);
                    if (IsServerUsable(preferServer))
                    {
                        ret = preferServer;
                        result = "首选交易服务器可用，使用首选交易服务器";
                    }
                }

                // Reached when there is no preferred id or the preferred server failed
                // IsServerUsable.
                if (ret == null)
                {
                    if (config.DistributedServerId > 0)
                    {
                        distributedServer = cache.TryGetServer(config.DistributedServerId);
                    }

                    if (config.CurrentServerId > 0)
                    {
                        currentServer = cache.TryGetServer(config.CurrentServerId);
                    }

                    // Without speed results, the server is chosen by existence only: preferred,
                    // even if unusable, then distributed, then the first cached server.
                    if (speedResults.Count == 0)
                    {
                        if (preferServer != null)
                        {
                            ret = preferServer;
                            result = "无测速结果，使用首选交易服务器";
                        }
                        else if (distributedServer != null)
                        {
                            ret = distributedServer;
                            result = "无测速结果，使用分压服务器";
                        }
                        else
                        {
                            // ServerCount is already greater than zero here, so this returns the
                            // first entry of Servers.
                            ret = cache.ServerCount == 0 ? null : cache.Servers.FirstOrDefault();
                            if (ret != null)
                            {
                                result = "交易服务器均无可用服务器，取服务器列表中的第一个交易服务器";
                            }
                        }
                    }
                    else if (speedResults[0].serverId == preferServerId && preferServer != null)
                    {
                        ret = preferServer;
                        result = "首选交易服务器为测速最快的服务器";
                    }
                    else if (IsServerUsable(distributedServer))
                    {
                        if (config.CurrentServerId != distributedServer.server_id)
                        {
                            config.CurrentServerId = distributedServer.server_id;
                            RaiseConfigChanged();
                        }
                        ret = distributedServer;
                        result = "分压环境修改交易服务器";
                    }
                    else if (currentServer != null && !currentServer.MaintainceFlag
                        && currentServer.SpeedTest.errTimes == 0 && currentServer.SpeedTest.avgSpeed < 400)
                    {
                        ret = currentServer;
                        result = "当前交易服务器可用";
                    }
                    else
                    {
                        //按测速结果依次寻找不在维护中的交易服务器
                        for (int i = 0; i < speedResults.Count; i++)
                        {
                            PayServer server = cache.TryGetServer(speedResults[i].serverId);
                            if (server == null || server.MaintainceFlag)
                            {
                                continue;
                            }

                            if (config.CurrentServerId != server.server_id)
                            {
                                config.CurrentServerId = server.server_id;
                                RaiseConfigChanged();
                            }
                            ret = server;
                            result = "根据测速结果改变交易服务器";
                            break;
                        }

                        // Reached when every speed-result id is missing from the cache or in
                        // maintenance.
                        if (ret == null)
                        {
                            if (preferServer != null)
                            {
                                ret = preferServer;
                                result = "测速服务器均不可用，使用备选交易服务器";
                            }
                            else if (distributedServer != null)
                            {
                                ret = distributedServer;
                                result = "测速服务器均不可用，使用备选交易服务器";
                            }
                            else if (currentServer != null)
                            {
                                ret = currentServer;
                                result = "测速服务器均不可用，使用当前交易服务器";
                            }
                            else
                            {
                                // Reached only when the preferred, distributed and current servers
                                // are all null; if the top speed entry is not cached either, the
                                // first cached server is taken.
                                ret = cache.TryGetServer(speedResults[0].serverId);
                                if (ret == null)
                                {
                                    ret = cache.Servers.FirstOrDefault();
                                    result = "测速最快的服务器不存在，取服务器列表中的第一个交易服务器";
                                }
                                else
                                {
                                    ret = currentServer;
                                    result = "测速最快的服务器处于维护状态";
                                }
                            }
                        }
                    }
                }
            }

            // Runs for every outcome, including a null server with no description.
            TraceDetectPayServer(cloudPayArgs, preferServerId, ret, result);

            return ret;
        }

        /// <summary>
        /// Writes nothing unless the arguments mark a test environment or tracing is on. For
        /// example, preferServerId 12 adds a preferred-server segment with 12, followed by the
        /// description and the server_code and server_id of the chosen server.
        /// </summary>
        private static void TraceDetectPayServer(object args, int preferServerId, object server, object serverDesc)
        {
            CloudPayArgs cloudPayArgs = (CloudPayArgs)args;

            if (!cloudPayArgs.IsTestEnvironment && !cloudPayArgs.TraceEnable)
            {
                return;
            }

            string str = "";

            if (preferServerId > 0)
            {
                str += string.Format("；首选交易服务器：{0}", preferServerId);
            }
            str += "  ";

            if (server != null)
            {
                PayServer payServer = (PayServer)server;
                if (!string.IsNullOrEmpty((string)serverDesc))
                {
                    str += (string)serverDesc;
                }
                str += string.Format("  server_code= {0}, sid= {1}", payServer.server_code, payServer.server_id);
            }
            else
            {
                str += "交易服务器为空";
            }

            WriteLog(TraceWriter, "获取交易服务器", str);
        }

        /// <summary>
        /// 错误代码
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        private static string GetErrorCode(CloudPayHttpStatus status)
        {
            // Converts a transport status into the code string placed on failure results; success
            // maps to an empty string and any other value to "800".
            switch (status)
            {
                case CloudPayHttpStatus.Succed:
                    return "";
                case CloudPayHttpStatus.ConnectError:
                    return "801";
                case CloudPayHttpStatus.SendError:
                    return "802";
                case CloudPayHttpStatus.ReceiveError:
                    return "803";
                case CloudPayHttpStatus.OtherError:
                    return "804";
                default:
                    return "800";
            }
        }

        /// <summary>
        /// The return value is either a JSON string from the non-sysresp path or a
        /// TigerCloudPayResult from the sysresp path. httpMethod and wrappJson only affect the
        /// non-sysresp path; sysresp requests are always posted.
        /// </summary>
        public static object CloudPayTransfer(CloudPayServerTransferArgs args, object url, object body, object trade_no
            , string httpMethod = "Post"
            , bool wrappJson = false)
        {
            var cloudPayArgs = args.CloudPayArgs;
            var serverCache = args.ServerCache;

            var requestStartTime = DateTime.Now;

            // The prefix check is case-sensitive on the raw url, while the query checks below use
            // the lowered url.
            if (!((string)url).StartsWith("/sysresp"))
            {
                return CloudPayTransferWithNoCheck(args, requestStartTime, url, body, trade_no, httpMethod, wrappJson);
            }

            string strUrl = ((string)url).ToLower();

            // isQuery gives a shorter response timeout in DoHttpsPost (8500 rather than 12500),
            // and it turns connect and send failures into SystemError instead of ConnectError.
            bool isQuery = strUrl.Contains("/sysresp/safecode") || strUrl.Contains("/sysresp/paygater") || strUrl.Contains("/sysresp/logdebugmsg");
            try
            {
                var preferServerId = 0;

                // The preferred id is used only when ParseTradeNo finds all five parts and a
                // numeric fifth part; otherwise it stays 0 and no server is preferred.
                if (!string.IsNullOrEmpty((string)trade_no))
                {
                    var no = ParseTradeNo(trade_no);
                    if (no.Succed)
                    {
                        preferServerId = no.ServerId;
                    }
                }

                //获取交易服务器
                var server = DetectPayServer(args, preferServerId);

                // No request is sent when no server is found; the caller gets a ConnectError
                // result with no code.
                if (server == null)
                {
                    var result12 = new TigerCloudPayResult();
                    result12.state = CloudPayResultState.ConnectError;
                    result12.message = "未找到交易服务器";

                    return result12;
                }

                var serverHost = GetHostUrl(cloudPayArgs, server);

                //生成自定义http请求url
                string requestUrl = (string)url;
                if (!((string)url).StartsWith("http://"))
                {
                    requestUrl = string.Format("{0}/{1}", serverHost, ((string)url).TrimStart('/'));
                }

                //请求开始事件
                var startTime = DateTime.Now;

                string requestBody = null;
                try
                {
                    // The body must be a JSON object. An unparsable body throws, and the inner
                    // catch turns that into a SystemError result.
                    Dictionary<string, object> bodyData = JsonConvert.DeserializeObject<Dictionary<string, object>>((string)body);
                    // Overwrites any merchant_id or application_code the caller supplied.
                    bodyData["merchant_id"] = 2;
                    // Built as "ServerVer/PlanVer", so versions 3 and 7 give "3/7"; empty when
                    // there is no cache.
                    bodyData["application_code"] = serverCache == null ? "" : string.Format("{0}/{1}", serverCache.ServerVer, serverCache.PlanVer);
                    requestBody = JsonConvert.SerializeObject(bodyData, DefaultSerializSettgins);

                    //发送Http请求
                    var response = HttpPost(isQuery, requestUrl, requestBody, "application/json", null);
                    // Taken after HttpPost returns, so the logged duration covers connect, send
                    // and receive. It is cast to int, so 1.9 seconds logs as 1.
                    var endTime = DateTime.Now;
                    var exception = response.Exception;
                    var errorCode = GetErrorCode(response.Status);

                    // Only a successful status has a response body; every failure status carries
                    // an exception instead.
                    if (response.Status == CloudPayHttpStatus.Succed)
                    {
                        var rps = response.Response;

                        WriteLog(LoggerWriter
                            , string.Format("服务器地址：{0}，ip地址：{1}，开始时间：{2}，结束时间：{3}，用时：{4}秒"
                                , server.server_code, requestUrl
                                , startTime.ToString("HH:mm:ss.fff")
                                , endTime.ToString("HH:mm:ss.fff")
                                , (int)endTime.Subtract(startTime).TotalSeconds)
                            , string.Format("{0}请求体：{1}{2}响应体：{3}"
                                , Environment.NewLine, requestBody, Environment.NewLine, rps));

                        // A response that is not valid JSON for TigerCloudPayResult throws here
                        // and is handled by the inner catch as a SystemError.
                        TigerCloudPayResult response2 = JsonConvert.DeserializeObject<TigerCloudPayResult>(rps);
                        var sysResp = response2.sysresp;

                        // Passes the server list from the response to the handler registered in
                        // Initialize.
                        if (sysResp != null && !string.IsNullOrEmpty(sysResp.servers))
                        {
                            OnSysResponseJson.Invoke(sysResp.servers);
                        }

                        return response2;
                    }

                    //输出事件日志
                    WriteLog(LoggerWriter
                        , string.Format("错误类型：{0}，服务器地址：{1}，ip地址：{2}，开始时间：{3}，结束时间：{4}，用时：{5}秒"
                            , response.Status, server.server_code, requestUrl
                            , startTime.ToString("HH:mm:ss.fff")
                            , endTime.ToString("HH:mm:ss.fff")
                            , (int)endTime.Subtract(startTime).TotalSeconds)
                        , string.Format("{0}请求体：{1}{2}异常信息：{3}"
                            , Environment.NewLine, requestBody, Environment.NewLine, exception));

                    // Connect and send failures share one result. The code is "801" or "802", and
                    // the state depends on isQuery.
                    if (response.Status == CloudPayHttpStatus.ConnectError || response.Status == CloudPayHttpStatus.SendError)
                    {
                        WriteLog(TraceWriter, "Exception", exception.ToString());

                        var result3 = new TigerCloudPayResult();
                        result3.state = isQuery ? CloudPayResultState.SystemError : CloudPayResultState.ConnectError;
                        result3.code = errorCode;
                        result3.message = "连接服务器失败：" + exception.Message;

                        return result3;
                    }

                    // Receive and unclassified failures end here with SystemError and code "803"
                    // or "804".
                    WriteLog(TraceWriter, "ReceiveException", exception.ToString());

                    var result4 = new TigerCloudPayResult();
                    result4.state = CloudPayResultState.SystemError;
                    result4.code = errorCode;
                    result4.message = "接收服务器数据失败：" + exception.Message;

                    return result4;
                }
                catch (System.Exception e12)
                {
                    //输出事件日志
                    WriteLog(LoggerWriter
                        , string.Format("请求异常，服务器地址：{0}，ip地址：{1}，开始时间：{2}，结束时间：{3}，用时：{4}秒"
                            , server.server_code, requestUrl
                            , startTime.ToString("HH:mm:ss.fff")
                            , DateTime.Now.ToString("HH:mm:ss.fff")
                            , (int)DateTime.Now.Subtract(startTime).TotalSeconds)
                        , string.Format("{0}请求体：{1}{2}异常信息：{3}"
                            , Environment.NewLine, requestBody, Environment.NewLine, e12));

                    WriteLog(TraceWriter, "Exception", e12.ToString());

                    // Results from this catch carry no code, unlike the status-based results
                    // above.
                    var result3 = new TigerCloudPayResult();
                    result3.state = CloudPayResultState.SystemError;
                    result3.message = e12.Message;

                    return result3;
                }
            }
            catch (Exception e2)
            {
                // Catches failures before the request is built, such as trade-number parsing,
                // server detection or host building, and logs them to both writers.
                WriteLog(LoggerWriter, "HttpRequestError", e2.ToString());
                WriteLog(TraceWriter, "HttpRequestError", e2.ToString());

                var result2 = new TigerCloudPayResult();
                result2.state = CloudPayResultState.SystemError;
                result2.message = "服务器异常：" + e2.Message;

                return result2;
            }
        }

        /// <summary>
        /// Returns a JSON string in every case. Failures are serialized ActionResp failure objects;
        /// on success, the raw delegate response is returned, or it is wrapped when wrappResult is
        /// set.
        /// </summary>
        private static string CloudPayTransferWithNoCheck(CloudPayServerTransferArgs args, DateTime startTime, object url, object body, object trade_no
            , string httpMethod = "Post"
            , bool wrappResult = false)
        {
            var cloudPayArgs = args.CloudPayArgs;

            // The argument state is checked before the enabled flag, so failed arguments report
            // their own ErrorMsg even when the feature is also off.
            if (!cloudPayArgs.Succed)
            {
                return JsonConvert.SerializeObject(ActionResp.CreateFaild(cloudPayArgs.ErrorMsg), DefaultSerializSettgins);
            }
            else if (!cloudPayArgs.Enabled)
            {
                return JsonConvert.SerializeObject(ActionResp.CreateFaild("功能未开启"), DefaultSerializSettgins);
            }

            try
            {
                var preferServerId = 0;
                if (!string.IsNullOrEmpty((string)trade_no))
                {
                    var no = ParseTradeNo(trade_no);
                    if (no.Succed)
                    {
                        preferServerId = no.ServerId;
                    }
                }

                //获取交易服务器
                var server = DetectPayServer(args, preferServerId);

                if (server == null)
                {
                    return JsonConvert.SerializeObject(ActionResp.CreateFaild("未找到交易服务器"), DefaultSerializSettgins);
                }

                //获取交易地址
                var serverHost = GetHostUrl(cloudPayArgs, server);

                //生成自定义http请求url
                string requestUrl = (string)url;
                if (!((string)url).StartsWith("http://"))
                {
                    requestUrl = string.Format("{0}/{1}", serverHost, ((string)url).TrimStart('/'));
                }

                //请求开始事件
                startTime = DateTime.Now;
                string result;
                try
                {
                    // Any casing of "get" selects GET, and every other value POSTs the body
                    // unchanged. A null httpMethod throws, and the outer catch handles it.
                    if (httpMethod.ToLower() == "get")
                    {
                        result = ((CloudPayNormalHttpGet)NormalHttpGet).Invoke(requestUrl);
                    }
                    else
                    {
                        //发送Http请求,默认json请求
                        result = ((CloudPayNormalHttpPost)NormalHttpPost).Invoke(requestUrl, (string)body, "application/json");
                    }

                    var endTime = DateTime.Now;

                    WriteLog(LoggerWriter
                        , string.Format("服务器地址：{0}，ip地址：{1}，开始时间：{2}，结束时间：{3}，用时：{4}秒"
                            , server.server_code, requestUrl
                            , startTime.ToString("HH:mm:ss.fff")
                            , endTime.ToString("HH:mm:ss.fff")
                            , (int)endTime.Subtract(startTime).TotalSeconds)
                        , string.Format("{0}请求体：{1}{2}响应体：{3}"
                            , Environment.NewLine, body, Environment.NewLine, result));

                    //是否为结果数据进行额外的包装处理
                    if (wrappResult)
                    {
                        // Wraps the raw response string as the data of a success response,
                        // serialized with default Json.NET settings.
                        return JsonConvert.SerializeObject(ActionResp<string>.CreateSucced(result));
                    }
                }
                catch (Exception e1)
                {
                    //输出事件日志
                    WriteLog(LoggerWriter
                        , string.Format("请求异常，服务器地址：{0}，ip地址：{1}，开始时间：{2}，结束时间：{3}，用时：{4}秒"
                            , server.server_code, requestUrl
                            , startTime.ToString("HH:mm:ss.fff")
                            , DateTime.Now.ToString("HH:mm:ss.fff")
                            , (int)DateTime.Now.Subtract(startTime).TotalSeconds)
                        , string.Format("{0}请求体：{1}{2}异常信息：{3}"
                            , Environment.NewLine, body, Environment.NewLine, e1));

                    WriteLog(TraceWriter, "Exception", e1.ToString());

                    return JsonConvert.SerializeObject(ActionResp.CreateFaild(e1.Message), DefaultSerializSettgins);
                }
                // Without wrapping, the response text is returned exactly as the delegate produced
                // it.
                return result;
            }
            catch (Exception e2)
            {
                WriteLog(LoggerWriter, "HttpRequestError", e2.ToString());
                WriteLog(TraceWriter, "HttpRequestError", e2.ToString());
                return JsonConvert.SerializeObject(ActionResp.CreateFaild("服务器异常：" + e2.Message), DefaultSerializSettgins);
            }
        }

        /// <summary>
        /// Carries either Response, on success, or Exception with a failure status; the factories
        /// set only the fields for their case.
        /// </summary>
        struct CloudPayHttpResponse
        {
            public CloudPayHttpStatus Status { get; set; }
            public string Response { get; set; }

            public Exception Exception { get; set; }

            public static CloudPayHttpResponse CreateSucced(string resp)
            {
                CloudPayHttpResponse ret = new CloudPayHttpResponse();
                ret.Status = CloudPayHttpStatus.Succed;
                ret.Response = resp;

                return ret;
            }

            public static CloudPayHttpResponse CreateError(CloudPayHttpStatus status, Exception ex)
            {
                CloudPayHttpResponse ret = new CloudPayHttpResponse();
                ret.Status = status;
                ret.Exception = ex;

                return ret;
            }
        }

        /// <summary>
        /// GetErrorCode maps each member to a fixed code string, so a new member would get "800"
        /// unless a case is added there.
        /// </summary>
        enum CloudPayHttpStatus
        {
            Succed,
            ConnectError,
            SendError,
            ReceiveError,
            OtherError

        }

        /// <summary>
        /// Splits on '_' and fills fields by position. For example, "a_b_c_d_12" gives ServerId 12
        /// and Succed true; "a_b_c" fills three fields with Succed false; "a_b_c_d_x" leaves
        /// ServerId at its default with Succed false. Parts after the fifth are ignored.
        /// </summary>
        public static TradeNoParseResult ParseTradeNo(object tradeNo)
        {
            TradeNoParseResult result = new TradeNoParseResult();
            result.Succed = false;

            if (string.IsNullOrEmpty((string)tradeNo))
            {
                return result;
            }

            string[] ary = ((string)tradeNo).Split(new char[] { '_' });
            result.Succed = ary.Length >= 5;

            if (ary.Length >= 1)
                result.ChannelShortId = ary[0];
            if (ary.Length >= 2)
                result.BarcodeShortId = ary[1];
            if (ary.Length >= 3)
                result.PlatformTradeNo = ary[2];
            if (ary.Length >= 4)
                result.MerId = ary[3];
            if (ary.Length >= 5)
            {
                int idTemp = 0;
                if (int.TryParse(ary[4], out idTemp))
                    result.ServerId = idTemp;
                else
                    result.Succed = false;
            }

            return result;
        }

        private static string GetHostUrl(object args, object server)
        {
            string hostUrl = null;

            try
            {
                if (((CloudPayArgs)args).UseDomain)
                {
                    string domainAddress = ((PayServer)server).domain_address;

                    if (!string.IsNullOrEmpty(domainAddress) && domainAddress.StartsWith("http://"))
                    {
                        hostUrl = domainAddress;
                    }
                    else
                    {
                        hostUrl = "https://" + ((PayServer)server).Domain;
                    }
                }
            }
            catch { }

            // Reached when domain mode is off or the domain branch threw, because the catch above
            // swallows cast and null failures.
            if (ReferenceEquals(hostUrl, null))
            {
                PayServer payServer = (PayServer)server;
                // The test-environment switch between Domain and ip_address applies only to the
                // plain HTTP address; the HTTPS form always uses Domain.
                string address = ((CloudPayArgs)args).IsTestEnvironment ? payServer.Domain : payServer.ip_address;

                if (payServer.UseHttp)
                {
                    return "http://" + address + (payServer.Port == 80 ? "" : string.Format(":{0}", payServer.Port));
                }
                else
                {
                    return "https://" + payServer.Domain + (payServer.Port == 443 ? "" : string.Format(":{0}", payServer.Port));
                }

            }

            return hostUrl;
        }

        /// <summary>
        /// Each resource is released in its own try, so a failure releasing one does not skip the
        /// rest. The request is aborted rather than left open.
        /// </summary>
        private static void DisposeResources(object stream, object request, object sr, object resp)
        {
            try
            {
                if (stream != null)
                {
                    ((Stream)stream).Dispose();
                }
            }
            catch { }

            try
            {
                if (sr != null)
                {
                    ((TextReader)sr).Dispose();
                }
            }
            catch { }


            try
            {
                if (request != null)
                {
                    ((WebRequest)request).Abort();
                }
            }
            catch { }

            try
            {
                if (resp != null)
                {
                    ((WebResponse)resp).Close();
                }
            }
            catch { }
        }

        /// <summary>
        /// Sorts thrown exceptions by matching fixed fragments of the full exception text, checked
        /// in order: connect, then send, then receive. Anything unmatched becomes OtherError, so no
        /// exception escapes this method.
        /// </summary>
        private static CloudPayHttpResponse HttpPost(bool isQuery, object url, object body, object contentType, Dictionary<string, string> headers = null)
        {
            try
            {
                return DoHttpsPost(isQuery: isQuery
                    , url: url
                    , body: body
                    , contentType: contentType
                    , encoding: Encoding.UTF8
                    , headers: headers
                    , useCookies: false
                    , acceptContentType: null);
            }
            catch (Exception e)
            {
                string exStr = e.ToString();

                if (exStr.Contains("字符中流的顺序有错，无法解码") ||
                    exStr.Contains("建立连接失败了没有正确操作之后提作用者已经在一段时间后通告了连接长期无响应") ||
                    exStr.Contains("远程服务器无法识别等同于域名") ||
                    exStr.Contains("由于目标计算机拉绝打开连接"))
                {
                    return CloudPayHttpResponse.CreateError(CloudPayHttpStatus.ConnectError, e);
                }

                if (exStr.Contains("发送请求时发生错误") ||
                    exStr.Contains("请求的信道意外终（本例后退") ||
                    exStr.Contains("冇断了原始的连接"))
                {
                    return CloudPayHttpResponse.CreateError(CloudPayHttpStatus.SendError, e);
                }

                if (exStr.Contains("接收数据时未预期的精神它方欢进囱长") ||
                    exStr.Contains("在一段时间后对柟没有响应，或已连接的双方本来得，可以询问"))
                {
                    return CloudPayHttpResponse.CreateError(CloudPayHttpStatus.ReceiveError, e);
                }

                return CloudPayHttpResponse.CreateError(CloudPayHttpStatus.OtherError, e);
            }
        }
        /// <summary>
        /// Sends a single POST with no proxy and no keep-alive. A failure to get the request stream
        /// is reported as ConnectError; any other failure, including the WebException that
        /// GetResponse throws on an error status, propagates to HttpPost for classification.
        /// </summary>
        private static CloudPayHttpResponse DoHttpsPost(bool isQuery, object url, object body, object contentType, object encoding, Dictionary<string, string> headers, bool useCookies, object acceptContentType)
        {
            StreamReader sr = null;
            HttpWebRequest request = null;
            HttpWebResponse response = null;
            Stream newStream = null;

            try
            {
                byte[] postData = ((Encoding)encoding).GetBytes((string)body);

                //设置提交的相关参数 
                request = (System.Net.HttpWebRequest)(object)System.Net.WebRequest.Create(new System.Uri((string)url));

                ((System.Net.WebRequest)request).Proxy = (System.Net.IWebProxy)null;

                //设置提交的相关参数 
                ((System.Net.WebRequest)request).Method = "POST";

                ((System.Net.WebRequest)request).ContentType = (string)contentType;
                if (!string.IsNullOrEmpty((string)acceptContentType)) request.Accept = (string)acceptContentType;

                ((System.Net.WebRequest)request).ContentLength = (long)postData.Length;
                // Each request opens and closes its own connection, which matches the
                // unconditional cleanup in the finally block.
                request.KeepAlive = false;

                // Caller headers are written last among the header settings, so a header set by
                // name here replaces any earlier value.
                if (headers != null)
                {
                    foreach (var item in headers)
                    {
                        ((System.Collections.Specialized.NameValueCollection)((System.Net.WebRequest)request).Headers)[item.Key] = item.Value;
                    }
                }

                // The cookie container is new and local to this request, so no cookies carry over
                // between calls.
                if (useCookies)
                {
                    System.Net.CookieContainer cookies = new System.Net.CookieContainer();
                    request.CookieContainer = cookies;
                }

                ((System.Net.WebRequest)request).Timeout = 5600;

                try
                {
                    newStream = ((System.Net.WebRequest)request).GetRequestStream();
                }
                catch (Exception getReqStreamEx)
                {
                    return CloudPayHttpResponse.CreateError(CloudPayHttpStatus.ConnectError, getReqStreamEx);
                }

                // The 5600 ms timeout set above applies while getting the request stream. After
                // the body is written, the timeout is raised to 8500 ms for queries or 12500 ms
                // otherwise, before GetResponse is called.
                newStream.Write(postData, 0, postData.Length);
                newStream.Close();

                ((System.Net.WebRequest)request).Timeout = (bool)isQuery ? 8500 : 12500;
                response = (HttpWebResponse)(object)((System.Net.WebRequest)request).GetResponse();

                // The response is decoded with the same encoding used for the request body, which
                // is UTF-8 from HttpPost.
                sr = new StreamReader(((System.Net.WebResponse)response).GetResponseStream(), (System.Text.Encoding)encoding);
                string htmlback = ((System.IO.TextReader)sr).ReadToEnd();
                return CloudPayHttpResponse.CreateSucced((string)htmlback);

            }
            finally
            {
                // Runs on success too; the response text has already been read into a string, so
                // releasing the stream, reader, request and response loses nothing.
                DisposeResources(newStream, request, sr, response);
            }
        }
    }
}
