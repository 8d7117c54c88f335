using System.ServiceModel;

namespace Ixdenex.MiddleWare.Service.CloudPay
{
    /// <summary>
    /// What CloudPayPublisherService serves on net.pipe://localhost/cloudpay{guid} to the pay
    /// console: the cloud-pay data (CloudPayService.GetCloudpayData).
    /// </summary>
    [ServiceContract]
    public interface ICloudPayPublisher
    {
        [OperationContract]
        string GetCloudpayData();
    }
}
