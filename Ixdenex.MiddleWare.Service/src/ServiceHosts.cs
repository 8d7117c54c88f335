global using IObmeNia = Ixdenex.MiddleWare.Service.ObmeNiaService;
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using Ixdenex.MiddleWare.Service.OtherUtility;

// What MiddleWareController.Open hosts, as Open and the classes it joins use it: the REST app
// service ObmeNiaService is its own service contract (AppService.svc.cs), so its contract type
// IObmeNia names the class itself; the upgrade service at /TigerUpgradedService hands the file
// upgrade calls on to GlobalHelper.fileSvc; the two behaviours put the CORS headers on every reply,
// so browser pages (the OMC, the new-POS web pages) may call the hosts.

namespace Ixdenex.MiddleWare.Service
{
    [ServiceContract]
    public interface IUpgradeService
    {
        [OperationContract]
        [WebGet(UriTemplate = "GetFileDescriptions?category={category}", ResponseFormat = WebMessageFormat.Json)]
        FileDescription[] GetFileDescriptions(int category);

        [OperationContract]
        [WebGet(UriTemplate = "StartGetFile?fName={fName}&ver={ver}", ResponseFormat = WebMessageFormat.Json)]
        FileMd5QueryResult StartGetFile(string fName, long ver);

        [OperationContract]
        [WebGet(UriTemplate = "GetFile?fName={fName}&ver={ver}&startPos={startPos}", ResponseFormat = WebMessageFormat.Json)]
        PackageResult GetFile(string fName, long ver, int startPos);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true)]
    public class UpgradeService : IUpgradeService
    {
        public FileDescription[] GetFileDescriptions(int category)
        {
            return GlobalHelper.fileSvc.GetFileDescriptions(category);
        }

        public FileMd5QueryResult StartGetFile(string fName, long ver)
        {
            return GlobalHelper.fileSvc.StartGetFile(fName, ver);
        }

        public PackageResult GetFile(string fName, long ver, int startPos)
        {
            return GlobalHelper.fileSvc.GetFile(fName, ver, startPos);
        }
    }

    /// <summary>Adds the CORS headers to each reply of the endpoint it is put on.</summary>
    public class MessageInspectorEndpointBehavior : IEndpointBehavior, IDispatchMessageInspector
    {
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            endpointDispatcher.DispatchRuntime.MessageInspectors.Add(this);
        }

        public void Validate(ServiceEndpoint endpoint) { }

        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            return null;
        }

        public void BeforeSendReply(ref Message reply, object correlationState)
        {
            if (reply == null)
                return;
            HttpResponseMessageProperty http;
            object o;
            if (reply.Properties.TryGetValue(HttpResponseMessageProperty.Name, out o))
                http = (HttpResponseMessageProperty)o;
            else
                reply.Properties.Add(HttpResponseMessageProperty.Name, http = new HttpResponseMessageProperty());
            http.Headers["Access-Control-Allow-Origin"] = "*";
            http.Headers["Access-Control-Allow-Methods"] = "GET, POST, OPTIONS";
            http.Headers["Access-Control-Allow-Headers"] = "Content-Type, Accept";
        }
    }

    /// <summary>Puts the CORS reply headers on every endpoint of the host it is added to.</summary>
    public class CorsMessageInspector : IServiceBehavior
    {
        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters) { }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcher cd in serviceHostBase.ChannelDispatchers)
                foreach (EndpointDispatcher ed in cd.Endpoints)
                    ed.DispatchRuntime.MessageInspectors.Add(new MessageInspectorEndpointBehavior());
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase) { }
    }
}
