/*
 * Serves cashier-side reads for the POS: the operator recorded at login, and the item class tree.
 * GetOperator reads the OperatorModel that LoginService.PosCheckLogin stored under the "Usertoken"
 * message property. GetItemClass forwards the request to the business service from
 * EntryServiceFactory and returns its payload. Errors become an AjaxResultNewPos with the error
 * state instead of a fault.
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
using Newtonsoft.Json;
using Ixdenex.MiddleWare.Service;

namespace Ixdenex.MiddleWare.Service.NewPosService
{
    /// <summary>
    /// Same hosting settings as LoginService: one instance per session, calls may overlap, and no
    /// instance state is kept.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true, UseSynchronizationContext = false)]
    [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [System.Web.Services.Protocols.SoapRpcService]
    [System.ServiceModel.ServiceContract]
    [ServiceThrottling(2000, 2000, 2000)]
    [WCF_ExceptionBehaviourAttribute(typeof(WCF_ExceptionHandler))]
    public class SaleService : IPosServiceConstraint//WS 组合服务接口
    {

        #region 模块：POS收银端服务功能should后


        #region 模块：POS收银一般请求【01】大类： POS 终端登录和查询类接口
        /// <summary>
        /// 获取POS操作数据GetOperator
        /// </summary>
        /// <returns>对应实体类</returns>
        [OperationContract]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [WebInvoke(Method = "GET",  ResponseFormat = WebMessageFormat.Json,RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        
        public OperatorModel GetOperator()
        {
            // The literal must match LoginService.Usertoken.
            if (OperationContext.Current.IncomingMessageProperties.ContainsKey("Usertoken"))
            {
                // "as" gives null, not an exception, if the stored value is not an OperatorModel,
                // so a caller can get null here.
                OperatorModel m = OperationContext.Current.IncomingMessageProperties["Usertoken"] as OperatorModel;
                return m;
            }
            else
            {
                // With no stored operator the caller gets an empty OperatorModel rather than null,
                // so it cannot tell a missing login from one with blank fields.
                return new OperatorModel();
            }
        }
        #endregion

        #region 模块：POS收银一般请求【02】大类： 收银会话相关接口
     
        #region 功能： 获取商品分类
        /// <summary>
        /// 获取商品分类
        /// </summary>
        [OperationContract]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        public AjaxResultNewPos<List<Ba_ItemClassEntity>> GetItemClass(string ParentClassId)
        {
            try
            {
                // The second argument is always an empty string, so only ParentClassId narrows the
                // query.
                ExecuteResp<AjaxResultNewPos<List<Ba_ItemClassEntity>>> resp = EntryServiceFactory.Instance.GetService<IBusinessService>()
                        .GetItemClass(ParentClassId,"");
                // Like GetShop, this returns the payload whether or not resp.Succed is set.
                return resp.Data;
            }
            catch (Exception ex)
            {
                // Exceptions are turned into an error result whose message is the full
                // ex.ToString() text.
                return new AjaxResultNewPos<List<Ba_ItemClassEntity>>
                {
                    state = ResultType.error.ToString(),
                    message = ex.ToString()
                };
            }
        }
        #endregion

        #endregion
        #endregion
    }


}
