namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    /// <summary>
    /// SOAP client of the 星河 (MHC) gateway that MHCHelper.InvokeService calls, as that caller uses
    /// it: one RPC operation, invokeService(key, funName, xmlBody), returning the gateway's text. Its
    /// WSDL (namespace and part names) is not part of this source; the names are those of the call.
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name = "gatewaySoapBinding", Namespace = "")]
    public class gateway : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace = "", ResponseNamespace = "")]
        public string invokeService(string key, string funName, string xmlBody)
        {
            object[] results = this.Invoke("invokeService", new object[] { key, funName, xmlBody });
            return ((string)(results[0]));
        }
    }
}
