/*
 * Exposes the local host service as a JSON web endpoint over WCF. GET and POST calls name a type
 * and a method, and they are routed to the host's InvokeJsonAsync; a failed call comes back as an
 * error payload instead of a fault. The login operations resolve IMBClientService from the host on
 * every request and pass its LoginResult through unchanged.
 */
using Newtonsoft.Json;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using Ixdenex.Abstracts;
using Ixdenex.ZenbeRia.Abstracts.ClientContracts;
using Ixdenex.ZenbeRia.Abstracts.ServerContracts;
using Ixdenex.ZenbeRia.Abstracts.Models;
using Ixdenex.ZenbeRia.SystemModels;
using GalriDex;

namespace Ixdenex.Middleware.Plugins.ZenbeRia
{
    /// <summary>
    /// Single instance with Multiple concurrency means one object serves every call in parallel, so
    /// its fields should not change after construction; exception details are included in faults.
    /// </summary>
    [ServiceContract]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false, IncludeExceptionDetailInFaults = true)]
    public class ZenbeRiaWCFService : IMBCoreWebInterface
    {
        static JsonSerializer serializer = SerializerFactory.GetSerializer();
        ILocalService host;
        public ZenbeRiaWCFService(ILocalService localService)
        {
            this.host = localService;
        }

        /// <summary>
        /// On success the host's Result object becomes the response body; otherwise an AjaxResp
        /// error is built from the exception message, or from a fixed text when Exception is null.
        /// </summary>
        private async Task<object> InvokeJson(InvokeRequest request)
        {
            var result = await host.InvokeJsonAsync(request.TypeName, request.MethodName, request.Json);
            return result.Succed ? result.Result : AjaxResp.CreateError(result.Exception?.Message ?? "未知错误");
        }

        [OperationContract]
        [WebGet(BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        public Task<object> InvokeGet(string tenantKey, string typeName, string methodName,ZenbeRiaEdition? edition, string json)
        {
            // Only typeName, methodName and json are forwarded; with no UriTemplate they are read
            // from the query string.
            return InvokeJson(new InvokeRequest() { TypeName = typeName, MethodName = methodName, Json = json });
        }
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        public Task<object> InvokePost(InvokeRequest request)
        {
            return InvokeJson(request);
        }

        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        public async Task<LoginResult> Login(AppLoginRequest request)
        {
            // If the host has not loaded the client service, the call throws, and the message
            // reaches the caller as a fault.
            var loginSrv = this.host.GetService<IMBClientService>();
            if (loginSrv == null) throw new Exception("未加载类型" + typeof(IMBClientService));
            var resp = await loginSrv.Login(request.TenantKey, request.UserCode, request.Pwd, false);
            return resp;
        }
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        public async Task<LoginResult> WxLogin(string tenantKey, string userId)
        {
            var loginSrv = this.host.GetService<IMBClientService>();
            if (loginSrv == null) throw new Exception("未加载类型" + typeof(IMBClientService));
            var resp = await loginSrv.WxLogin(tenantKey, userId);
            return resp;
        }
    }
}
