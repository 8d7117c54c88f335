/*
 * Exposes one WCF operation, reachable by HTTP GET with a JSON response, that returns item class
 * data changed relative to a caller-supplied update time. The operation forwards the time to the
 * business service resolved through the service factory and returns only the data part of its
 * response. Any exception becomes an error result instead of a fault.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Web.Script.Serialization;
using System.Xml.Serialization;
using TelroVo.Service.Models;
using TelroVo.Service;
using System.ServiceModel.Web;
using Ixdenex.MiddleWare.Service.BLL;
using Tiger.Utility;
using Ixdenex.MiddleWare.Service.Model;

namespace Ixdenex.MiddleWare.Service.NewPosService
{
    /// <summary>
    /// A single service instance handles all calls concurrently, so any field added to this class
    /// is shared by parallel requests and needs its own locking.
    /// </summary>
    [WCF_ExceptionBehaviour(typeof(WCF_ExceptionHandler))]
    [ServiceContract]
    [ServiceThrottling(2000, 2000, 2000)]
    [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true, UseSynchronizationContext = false)]
    [System.Web.Services.Protocols.SoapRpcService(RoutingStyle = System.Web.Services.Protocols.SoapServiceRoutingStyle.SoapAction)]
    public class DataService : IPosServiceConstraint
    {
        /// <summary>
        /// 获取品类分类信息
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "GET", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        public AjaxResultNewPos<List<Ba_ItemClassEntity>> GetAllItemClass(string updateTime)
        {
            try
            {
                // The first argument is passed as an empty string, and updateTime is forwarded
                // unchanged without parsing or validation.
                ExecuteResp<AjaxResultNewPos<List<Ba_ItemClassEntity>>> result = EntryServiceFactory.Instance.GetService<IBusinessService>().GetItemClass("",updateTime);
                // Only Data is handed back, and anything else the business layer put in
                // ExecuteResp is dropped.
                return result.Data;
            }
            catch (Exception ex)
            {
                // state carries the enum name "error", and message carries the full exception
                // text, including its stack trace, back to the caller.
                return new AjaxResultNewPos<List<Ba_ItemClassEntity>> { state = ResultType.error.ToString(), message = ex.ToString() };
            }
        }
    }
}
