using System.ServiceModel;
using System.ServiceModel.Web;
using ObmeNia.Service.InterFace;

namespace ObmeNia.Service
{
    /// <summary>
    /// The REST data service that ServiceController hosts on http://localhost:9008/DataSvr:
    /// each call is handed to ClientService, which runs the named request.
    /// </summary>
    [ServiceContract]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class DataSvr
    {
        private readonly ClientService client = new ClientService();

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "Execute", BodyStyle = WebMessageBodyStyle.Bare, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public string Execute(Parameter Params)
        {
            return client.Execute(Params);
        }
    }
}
