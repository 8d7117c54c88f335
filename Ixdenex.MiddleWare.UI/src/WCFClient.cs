/*
 * Builds and caches WCF service clients and sends HTTP probes to the middleware host. GetClient
 * and GetPayServiceClient each keep one static client. Each rebuilds its client with a
 * large-quota, streamed BasicHttpBinding only when none exists yet or when the cached endpoint
 * address does not contain the requested URL; otherwise every caller gets the same instance.
 * GetBasicHttpBinding and GetBinding build bindings with the same quotas but different timeouts,
 * and GetBinding caches its binding. TestServer and EditPayParameter call HTTP endpoints on a
 * first port and, if that call throws, retry once on a second port.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace Ixdenex.MiddleWare.UI
{
    class WCFClient
    {
        /// <summary>
        /// Cached middleware client shared by every caller of GetClient. It is stored as the
        /// ClientBase over the contract interface and cast back to MiddleWareClient when returned.
        /// </summary>
        private static System.ServiceModel.ClientBase<Ixdenex.MiddleWare.UI.ServiceReference1.IMiddleWare> client;

        public static Ixdenex.MiddleWare.UI.ServiceReference1.MiddleWareClient GetClient(object url)
        {
            // The null test short-circuits, so Endpoint is read only when a client already exists.
            if (client == null || !client.Endpoint.Address.ToString().Contains((string)url))
            {
                client = new ServiceReference1.MiddleWareClient();
                System.ServiceModel.BasicHttpBinding basicHttpBinding = new System.ServiceModel.BasicHttpBinding();
                // These lines raise every message-size and reader quota to the type's maximum, so
                // large payloads and deeply nested documents are not rejected by the default
                // limits.
                basicHttpBinding.MaxBufferPoolSize = long.MaxValue;
                basicHttpBinding.MaxReceivedMessageSize = long.MaxValue;
                basicHttpBinding.MaxBufferSize = int.MaxValue;
                basicHttpBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                basicHttpBinding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
                basicHttpBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                basicHttpBinding.ReaderQuotas.MaxDepth = int.MaxValue;
                basicHttpBinding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
                // Opening a connection is allowed 20 seconds, while send and receive are each
                // allowed 20 minutes so long calls can finish.
                basicHttpBinding.OpenTimeout = TimeSpan.FromSeconds(20);
                basicHttpBinding.ReceiveTimeout = TimeSpan.FromMinutes(20);
                basicHttpBinding.SendTimeout = TimeSpan.FromMinutes(20);
                // Streamed mode passes message bodies as streams instead of buffering each whole
                // message in memory.
                basicHttpBinding.TransferMode = System.ServiceModel.TransferMode.Streamed;
                client.Endpoint.Binding = basicHttpBinding;
                client.Endpoint.Address = new System.ServiceModel.EndpointAddress((string)url);
            }
            return (Ixdenex.MiddleWare.UI.ServiceReference1.MiddleWareClient)client;
        }

        /// <summary>
        /// time is in seconds and applies to the open, receive and send timeouts alike; for
        /// example, time 30 gives each a 30-second limit. Every call returns a new binding, unlike
        /// GetBinding.
        /// </summary>
        public static System.ServiceModel.BasicHttpBinding GetBasicHttpBinding(int time)
        {
            System.ServiceModel.BasicHttpBinding basicHttpBinding = new System.ServiceModel.BasicHttpBinding();
            basicHttpBinding.MaxBufferPoolSize = long.MaxValue;
            basicHttpBinding.MaxReceivedMessageSize = long.MaxValue;
            basicHttpBinding.MaxBufferSize = int.MaxValue;
            basicHttpBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            basicHttpBinding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            basicHttpBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            basicHttpBinding.ReaderQuotas.MaxDepth = int.MaxValue;
            basicHttpBinding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
            basicHttpBinding.OpenTimeout = TimeSpan.FromSeconds(time);
            basicHttpBinding.ReceiveTimeout = TimeSpan.FromSeconds(time);
            basicHttpBinding.SendTimeout = TimeSpan.FromSeconds(time);
            basicHttpBinding.TransferMode = System.ServiceModel.TransferMode.Streamed;
            return basicHttpBinding;
        }

        /// <summary>
        /// Holds the lazily created binding typed as object; GetBinding casts it back to
        /// BasicHttpBinding.
        /// </summary>
        private static object _ClientBindIng = null;
        /// <summary>
        /// The first call builds the binding with 20-minute timeouts and caches it, and later calls
        /// return that same instance. If anything throws, null is returned instead of a binding.
        /// </summary>
        private static System.ServiceModel.BasicHttpBinding GetBinding()
        {
            try
            {
                if (_ClientBindIng == null)
                {
                    _ClientBindIng = new System.ServiceModel.BasicHttpBinding();
                    ((System.ServiceModel.BasicHttpBinding)_ClientBindIng).MaxBufferPoolSize = long.MaxValue;
                    ((System.ServiceModel.BasicHttpBinding)_ClientBindIng).MaxReceivedMessageSize = long.MaxValue;
                    ((System.ServiceModel.BasicHttpBinding)_ClientBindIng).MaxBufferSize = int.MaxValue;
                    ((System.ServiceModel.BasicHttpBinding)_ClientBindIng).ReaderQuotas.MaxArrayLength = int.MaxValue;
                    ((System.ServiceModel.BasicHttpBinding)_ClientBindIng).ReaderQuotas.MaxBytesPerRead = int.MaxValue;
                    ((System.ServiceModel.BasicHttpBinding)_ClientBindIng).ReaderQuotas.MaxStringContentLength = int.MaxValue;
                    ((System.ServiceModel.BasicHttpBinding)_ClientBindIng).ReaderQuotas.MaxDepth = int.MaxValue;
                    ((System.ServiceModel.BasicHttpBinding)_ClientBindIng).ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
                    ((System.ServiceModel.BasicHttpBinding)_ClientBindIng).OpenTimeout = TimeSpan.FromMinutes(20);
                    ((System.ServiceModel.BasicHttpBinding)_ClientBindIng).ReceiveTimeout = TimeSpan.FromMinutes(20);
                    ((System.ServiceModel.BasicHttpBinding)_ClientBindIng).SendTimeout = TimeSpan.FromMinutes(20);
                    ((System.ServiceModel.BasicHttpBinding)_ClientBindIng).TransferMode = System.ServiceModel.TransferMode.Streamed;
                }
                return (System.ServiceModel.BasicHttpBinding)_ClientBindIng;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Cached pay-service client, reused under the same address rule as the client in
        /// GetClient.
        /// </summary>
        private static System.ServiceModel.ClientBase<Ixdenex.MiddleWare.UI.PayService.PayService> payServiceClient;
        /// <summary>
        /// Follows the same steps as GetClient for the pay service, except that the open timeout is
        /// 20 minutes instead of 20 seconds.
        /// </summary>
        public static Ixdenex.MiddleWare.UI.PayService.PayServiceClient GetPayServiceClient(object url)
        {
            if (payServiceClient == null || !payServiceClient.Endpoint.Address.ToString().Contains((string)url))
            {
                payServiceClient = new Ixdenex.MiddleWare.UI.PayService.PayServiceClient();
                System.ServiceModel.BasicHttpBinding basicHttpBinding = new System.ServiceModel.BasicHttpBinding();
                basicHttpBinding.MaxBufferPoolSize = long.MaxValue;
                basicHttpBinding.MaxReceivedMessageSize = long.MaxValue;
                basicHttpBinding.MaxBufferSize = int.MaxValue;
                basicHttpBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                basicHttpBinding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
                basicHttpBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                basicHttpBinding.ReaderQuotas.MaxDepth = int.MaxValue;
                basicHttpBinding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
                basicHttpBinding.OpenTimeout = TimeSpan.FromMinutes(20);
                basicHttpBinding.ReceiveTimeout = TimeSpan.FromMinutes(20);
                basicHttpBinding.SendTimeout = TimeSpan.FromMinutes(20);
                basicHttpBinding.TransferMode = System.ServiceModel.TransferMode.Streamed;
                payServiceClient.Endpoint.Binding = basicHttpBinding;
                payServiceClient.Endpoint.Address = new System.ServiceModel.EndpointAddress((string)url);
            }
            return (Ixdenex.MiddleWare.UI.PayService.PayServiceClient)payServiceClient;
        }

        /// <summary>
        /// time picks the port: 1 probes 30850 and any other value probes 30942. The response body
        /// must parse with bool.Parse as "true" or "false" in any letter case; any other text
        /// throws and is handled by the catch.
        /// </summary>
        public static bool TestServer(int time = 1)
        {
            bool rs;
            try
            {
                if (time == 1)
                {
                    rs =
                    bool.Parse(
                    Ixdenex.Global.HttpHelper.GetHttp(
                    string.Format("http://{0}:30850/GetServiceInfo", GlobalHelper._Global._MiddleWareArgs.Port), GlobalHelper._Global._MiddleWareArgs.HttpsTls, 180000));
                }
                else
                {
                    rs =
                    bool.Parse(
                    Ixdenex.Global.HttpHelper.GetHttp(
                    string.Format("http://{0}:30942/GetServiceInfo", GlobalHelper._Global._MiddleWareArgs.Port), GlobalHelper._Global._MiddleWareArgs.HttpsTls, 180000));
                }
            }
            catch (Exception)
            {
                // A failure with time at most 1 retries once with time 2. A failure with time
                // above 1 returns false, so there are at most two attempts.
                if (time > 1)
                {
                    rs = false;
                }
                else
                {
                    rs = TestServer(2);
                }
            }
            return rs;
        }

        /// <summary>
        /// type is cast to string and posted as the body "paytype=" plus its value, encoded in
        /// UTF-8. result receives the response text through ref. Port 31034 is used when time is 1,
        /// and 31154 otherwise.
        /// </summary>
        public static bool EditPayParameter(object type, ref string result, int time = 1)
        {
            bool rs;
            try
            {
                if (time == 1)
                {
                    rs =
                         Ixdenex.Global.HttpHelper.PostWebRequest(
                               string.Format("http://{0}:31034/"
                    , GlobalHelper._Global._MiddleWareArgs.Port)
                    , "paytype=" + (string)type
                    , Encoding.UTF8
                    , ref result
                    , GlobalHelper._Global._MiddleWareArgs.HttpsTls);
                }
                else
                {
                    rs =
                         Ixdenex.Global.HttpHelper.PostWebRequest(
                               string.Format("http://{0}:31154/"
                    , GlobalHelper._Global._MiddleWareArgs.Port)
                    , "paytype=" + (string)type
                    , Encoding.UTF8
                    , ref result
                    , GlobalHelper._Global._MiddleWareArgs.HttpsTls);
                }
            }
            catch (Exception er)
            {
                // On a failure with time above 1, result is overwritten with the exception text
                // and false is returned. Otherwise the call is repeated with time 2 and its return
                // value is passed straight back.
                if (time > 1)
                {
                    result = er.ToString();
                    rs = false;
                }
                else
                {
                    return EditPayParameter(type, ref result, 2);
                }
            }
            return rs;
        }


    }
}
