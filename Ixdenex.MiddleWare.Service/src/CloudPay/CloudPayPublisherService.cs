/*
 * Hosts an ICloudPayPublisher instance as a WCF service on a local named pipe through one shared
 * instance of this class. StartService builds the pipe address from a caller-given suffix and
 * opens the host, and StopService closes it.
 */
using System;
using System.ServiceModel;

namespace Ixdenex.MiddleWare.Service.CloudPay
{
    internal class CloudPayPublisherService
    {
        private static object instance = new CloudPayPublisherService();

        public static CloudPayPublisherService Instance
        {
            get
            {
                return (CloudPayPublisherService)instance;
            }
        }

        private object serviceHost;

        private CloudPayPublisherService()
        {
        }

        public void StartService(ICloudPayPublisher host, string guid)
        {
            string serviceAdrr = "net.pipe://localhost/cloudpay" + guid;
            Uri address = new Uri(serviceAdrr);
            serviceHost = new ServiceHost(host, new Uri[] { address });
            NetNamedPipeBinding netNamedPipeBinding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.Transport);
            netNamedPipeBinding.MaxConnections = 1000;
            ((ServiceHost)serviceHost).AddServiceEndpoint(typeof(ICloudPayPublisher), netNamedPipeBinding, serviceAdrr);
            ((ServiceHost)serviceHost).Open();
        }

        public void StopService()
        {
            // Calling StopService before StartService does nothing, because no host exists yet.
            if (serviceHost != null)
                ((ServiceHost)serviceHost).Close();
        }
    }
}
