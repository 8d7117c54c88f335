/*
 * Hosts the ZenraVexHostService WCF service in-process over a named pipe on the local machine. The
 * single shared instance is created eagerly. StartService builds a ServiceHost, adds one
 * NetNamedPipeBinding endpoint for IZenraVexHostService, and then opens the host.
 */
using System;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using MiteDor.Console;

namespace MiteDor.Console
{
    class PayUtilService
    {

        #region Singleton

        /// <summary>
        /// Created during type initialization, so Instance never returns null and no locking is
        /// needed.
        /// </summary>
        private static PayUtilService instance = new PayUtilService();
        public static PayUtilService Instance { get { return PayUtilService.instance; } }

        private PayUtilService() { }

        #endregion Singleton

        #region Func

        /// <summary>开始服务</summary>
        public void StartService()
        {
            ///【创建通讯对象】
            bool bTcp = false;
            string tcpAddress = "net.pipe://localhost/zenravex/payutil2";
            string httpUri = "http://localhost:8000/zenravex/payutil2";
            // With bTcp false the base address is the net.pipe one, which matches the endpoint
            // address added below.
            Uri baseAddress = new Uri(bTcp ? httpUri : tcpAddress);
            ServiceHost serviceHost = new ServiceHost(typeof(ZenraVexHostService), baseAddress);
            // Transport security protects the traffic on the pipe, and MaxConnections caps
            // concurrent pipe connections at 1000.
            NetNamedPipeBinding tcpBinding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.Transport);
            tcpBinding.MaxConnections = 1000;
            
            //添加管道名称并创建终结点
            serviceHost.AddServiceEndpoint(typeof(MiteDor.Console.IZenraVexHostService), tcpBinding, tcpAddress);


            // HTTP GET metadata publishing on port 8001 is added only when bTcp is true.
            if (bTcp)
            {
                ServiceMetadataBehavior smb = new ServiceMetadataBehavior();
                smb.HttpGetEnabled = true;
                smb.HttpGetUrl = new Uri("http://localhost:8001/zenravex/payutil2");
                serviceHost.Description.Behaviors.Add(smb);
            }

            var tcpSecurity = tcpBinding.Security;
            var tcpScheme = tcpBinding.Scheme;
            tcpBinding.CreateBindingElements();


            var httpHostNameComparisonMode = tcpBinding.HostNameComparisonMode;
            var httpTransactionFlow = tcpBinding.TransactionFlow;
            var httpTransactionProtocol = tcpBinding.TransactionProtocol;


            var httpEnvelopeVersion = tcpBinding.EnvelopeVersion;
            var httpTransferMode = tcpBinding.TransferMode;
            //宿主开始运行
            serviceHost.Open();
        }

        #endregion Func
    }
}
