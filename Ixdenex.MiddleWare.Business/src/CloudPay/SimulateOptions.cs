/*
 * Carries an expected IxdenexCloudPayResult for simulated cloud-pay calls.
 */
namespace Ixdenex.MiddleWare.Business.CloudPay
{
    public class SimulateOptions
    {
        public IxdenexCloudPayResult ExpectResult { get; set; }
    }
}
