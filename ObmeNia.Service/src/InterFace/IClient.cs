/*
 * Declares the web contract for running a request by name. Get takes the name and JSON from the
 * query string, Execute and ExecuteExtend take a bare JSON Parameter body by POST, and Test takes
 * one message.
 */
using System.ServiceModel;
using System.ServiceModel.Web;

namespace ObmeNia.Service.InterFace
{
    /// <summary>
    /// The REST contract of ClientService: a request named by the caller, with its JSON.
    /// </summary>
    [ServiceContract]
    public interface IClient
    {
        [OperationContract]
        [WebGet(UriTemplate = "Get?name={name}&json={json}", ResponseFormat = WebMessageFormat.Json)]
        string Get(string name, string json);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "Execute", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string Execute(Parameter Params);

        /// <summary>
        /// Unlike Execute, no response format is set here, and the answer is a byte array rather
        /// than a string.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "ExecuteExtend", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json)]
        byte[] ExecuteExtend(Parameter Params);

        [OperationContract]
        [WebGet(UriTemplate = "Test?msg={msg}")]
        string Test(string msg);
    }
}
