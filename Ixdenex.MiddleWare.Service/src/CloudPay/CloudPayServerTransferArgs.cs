/*
 * Bundles a ServerDataCache, configuration, speed-test results and CloudPay arguments so they can
 * be passed together as one value.
 */
namespace Ixdenex.MiddleWare.Service.CloudPay
{
    using System.Collections.Generic;
    using Ixdenex.MiddleWare.Business.CloudPay;

    public struct CloudPayServerTransferArgs
    {
        public ServerDataCache ServerCache { get; set; }

        public CloudPayConfig Config { get; set; }

        public List<SpeedTestResult> SpeedTestResults { get; set; }

        public CloudPayArgs CloudPayArgs { get; set; }
    }
}
