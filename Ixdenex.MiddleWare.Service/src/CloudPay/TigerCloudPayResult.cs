using Ixdenex.MiddleWare.Business.CloudPay;

// The cloud pay server's reply as CloudPayHttpUtility and CloudPayService read it, and the
// delegates CloudPayHttpUtility.Initialize takes. The reply has the fields of
// Ixdenex.MiddleWare.Business' IxdenexCloudPayResult, but its state set is this
// service's own, so it stands here beside its callers.
namespace Ixdenex.MiddleWare.Service.CloudPay
{
    public class TigerCloudPayResult
    {
        public CloudPayResultState state { get; set; }
        public string message { get; set; }
        public string trade_no { get; set; }
        public string buyer { get; set; }
        public string extend_params { get; set; }
        public string code { get; set; }
        public string result { get; set; }
        public string qrcode { get; set; }
        public string mchid { get; set; }
        public SysResp sysresp { get; set; }
    }

    /// <summary>
    /// The server's state codes keep the numbers of Ixdenex.MiddleWare.Business'
    /// CloudPayResultState (Unknow and Failure are its Unknown and Fail); the others, set only on
    /// this side, are numbered after its highest.
    /// </summary>
    public enum CloudPayResultState
    {
        Success = 0,
        Pending = 2,
        Unknow = 4,
        Exception = 10,
        Failure = 51,
        NetworkException = 53,
        Closed,
        Canceled,
        Finished,
        ConnectError,
        SystemError,
    }

    public delegate void CloudPayLoggerWriter(string title, string content);

    public delegate string CloudPayNormalHttpGet(string url);

    public delegate string CloudPayNormalHttpPost(string url, string body, string contentType);
}
