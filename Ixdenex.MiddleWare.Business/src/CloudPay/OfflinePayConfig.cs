/*
 * Groups four string settings with the priority settings; none of the properties has a default, so
 * each starts as null until assigned.
 */
namespace Ixdenex.MiddleWare.Business.CloudPay
{
    public class OfflinePayConfig
    {
        public string IxdenexPayLeshua { get; set; }
        public string OfficialWechat { get; set; }
        public string OfficialAlipay { get; set; }
        public string MiteDor { get; set; }
        public PayConfigPrioritySettings PrioritySettings { get; set; }
    }
}
