using System;
using System.Collections.Generic;
using System.Net;
using Aop.Api;
using Ixdenex.Global;

namespace Ixdenex.MiddleWare.Service.BLL.Alipay
{
    /// <summary>
    /// WrappExecute as the Pay and Query of SubmitOrderAndPayHelper call it: the gateway call of the
    /// client, its HTTP outcome kept
    /// apart from the parsed reply (AliHttpResponse). A failure before the request went out is a
    /// connect error; one after it (timeout, broken reply) leaves the outcome unknown (Unknow), so
    /// the callers query the order again; any other failure is an Exception. The flag and the
    /// method/gateway text the callers pass name nothing the client does not already know.
    /// </summary>
    public static class AopClientExtensions
    {
        public static AliHttpResponse<T> WrappExecute<T>(this IAopClient client, bool isQuery, string apiMethodOrGateway, IAopRequest<T> request, string accessToken, string appAuthToken) where T : AopResponse
        {
            var result = new AliHttpResponse<T>();
            try
            {
                result.Result = client.Execute(request, accessToken, appAuthToken);
                result.HttpResp = PayHttpResponse.CreateSucced(result.Result == null ? null : result.Result.Body);
            }
            catch (WebException ex)
            {
                bool sent = ex.Status != WebExceptionStatus.ConnectFailure && ex.Status != WebExceptionStatus.NameResolutionFailure
                    && ex.Status != WebExceptionStatus.ProxyNameResolutionFailure && ex.Status != WebExceptionStatus.SendFailure;
                result.HttpResp = Error(sent ? PayHttpStatus.Unknow : PayHttpStatus.ConnectError, ex);
            }
            catch (Exception ex)
            {
                result.HttpResp = Error(PayHttpStatus.Exception, ex);
            }
            return result;
        }

        private static PayHttpResponse Error(PayHttpStatus status, Exception ex)
        {
            PayHttpResponse response = PayHttpResponse.CreateError(status, ex);
            response.ErrorLogs = new List<string> { ex.Message };
            return response;
        }
    }
}
