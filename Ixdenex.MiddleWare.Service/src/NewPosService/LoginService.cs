/*
 * Exposes the POS terminal's login endpoints as a WCF web service that takes and returns JSON.
 * Each operation hands its arguments to the business service obtained from EntryServiceFactory and
 * turns the ExecuteResp it gets back into a client result. On a successful login, PosCheckLogin
 * also stores an OperatorModel in the current message's properties under the Usertoken key, which
 * SaleService.GetOperator reads back by the same literal name. Exceptions are caught inside each
 * operation and returned as error results carrying the exception text, rather than being thrown to
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using Ixdenex.MiddleWare.Service.BLL;
using Ixdenex.MiddleWare.Service.Model;
using System.Data.Common;
using System.ServiceModel.Web;
using TelroVo.Service;
using TelroVo.Service.Models;
using System.IO;
using Newtonsoft.Json;
using Ixdenex.MiddleWare.Service;
namespace Ixdenex.MiddleWare.Service.NewPosService
{
    /// <summary>
    /// A new instance is made per session, and ConcurrencyMode.Multiple lets calls on that session
    /// overlap; the class holds no instance fields, only a constant, so no shared state needs
    /// locking.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true, UseSynchronizationContext = false)]
    [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [System.Web.Services.Protocols.SoapRpcService]
    [System.ServiceModel.ServiceContract]
    [ServiceThrottling(2000, 2000, 2000)]
    [WCF_ExceptionBehaviourAttribute(typeof(WCF_ExceptionHandler))]
    public class LoginService : IPosServiceConstraint //WS 组合服务接口
    {

        #region 模块：POS收银端服务功能should前
        /// <summary>
        /// Key for the logged-in OperatorModel in the incoming message properties;
        /// SaleService.GetOperator looks it up with the literal "Usertoken", so both must change
        /// together.
        /// </summary>
        public const string Usertoken = "Usertoken"; // 当前登录信息

        #endregion

        #region 模块：POS收银一般请求【01】大类： POS 终端登录和查询类接口

        #region 功能：测试登录服务
        /// <summary>
        /// 测试登录服务
        /// </summary>
        [OperationContract]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        public LoginAjaxResult Test(string code)
        {
            // Sets state to the error value on every call, and the message names the endpoint
            // path, so a caller can tell the service is reachable.
            LoginAjaxResult ajaxResult = new LoginAjaxResult();
            ajaxResult.state = ResultType.error.ToString();
            ajaxResult.message = "测试登录服务器地址：LoginService.svc/Test";
            // 返回数据
            return ajaxResult;
        }
        #endregion


        #region 功能：登录验证    
        /// <summary>
        /// 登录验证
        /// </summary>
        [OperationContract]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        public Stream PosCheckLogin(string TenantCode, string username, string passwordBasse64, string code, string softwareProductType, string language, 
            string organizeCode, string organizeId, string posCode, string hostName, string LastLoginUserId,string localSigna)
        {
            // The method returns a Stream rather than a typed result, so the LoginAjaxResult from
            // the normal path and the AjaxResultNewPos<string> from the catch can both leave
            // through one signature as JSON.
            try
            {

                // The parameters are copied one to one into the request; only the business service
                // validates them here.
                var la = new LoginRequest
                {
                    TenantCode = TenantCode,
                    Username = username,
                    PasswordBasse64 = passwordBasse64,
                    Code = code,
                    SoftwareProductType = softwareProductType,
                    Language = language,
                    OrganizeCode = organizeCode,
                    OrganizeId = organizeId,
                    PosCode= posCode,
                    HostName = hostName,
                    LastLoginUserId = LastLoginUserId,
                    LocalSigna=localSigna
                };
                ExecuteResp<LoginAjaxResult> resp = EntryServiceFactory.Instance.GetService<IBusinessService>().PosCheckLogin(la);
                // The operator is recorded only on success; TenantId comes from TenantCode, and
                // UserId and UserCode both take the username. The product type and level come from
                // resp.Data, so a success with null Data throws and ends in the catch below.
                if (resp.Succed)
                {
                    //登录成功，记录当前操作者所属门店及所使用的POS机信息
                    OperationContext.Current.IncomingMessageProperties[LoginService.Usertoken] =
                    new OperatorModel
                    {
                        TenantId = TenantCode,
                        UserId = username,
                        UserCode = username,
                        SystemProductType = resp.Data.softwareProductType,
                        SystemSoftwareLevel = resp.Data.softwareLevel,
                        OrganizeCode = organizeCode,
                        OrganizeId = organizeId,
                        PosCode = posCode,
                        LoginHostName = hostName
                    };
                }

                LoginAjaxResult ajaxResult;
                // On failure a fresh result is built with the service's message, or the fixed code
                // "ERR19033" when that message is null; on success the business result is sent
                // unchanged.
                if (!resp.Succed)
                {
                    ajaxResult = new LoginAjaxResult();
                    ajaxResult.state = ResultType.error.ToString();
                    ajaxResult.message = resp.Message ?? "ERR19033";
                }
                else
                {
                    ajaxResult = resp.Data;
                }

                // 返回数据
                return ObmeNiaService.JsonStream(ajaxResult);
            }
            catch (System.Exception e)
            {
                // 返回数据
                return ObmeNiaService.JsonStream(AjaxResultNewPos<string>.AjaxError(e.ToString(), ""));
            }

        }
        #endregion

        #region 功能： 获取门店信息
        /// <summary>
        /// 获取门店信息
        /// </summary>
        [OperationContract]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        public AjaxResultNewPos<List<OrganizeEntity>> GetShop(string company,string account)
        {
            try
            {
                // resp.Data is returned without checking resp.Succed, so any failure detail must
                // already be inside the AjaxResultNewPos the business service builds.
                ExecuteResp<AjaxResultNewPos<List<OrganizeEntity>>> resp = EntryServiceFactory.Instance.GetService<IBusinessService>()
                        .GetShop(company, account);
                return resp.Data;
            }
            catch (Exception ex)
            {
                // The message holds ex.ToString(), which includes the exception type and stack
                // trace as well as its message.
                return new AjaxResultNewPos<List<OrganizeEntity>>
                {
                    state = ResultType.error.ToString(),
                    message = ex.ToString()
                };
            }
        }
        #endregion
    
        #endregion

    }


}
