/*
 * Defines the result and argument types shared by the cloud-pay code. IxdenexCloudPayResult
 * carries a payment outcome, and its static factories build failure or exception results.
 * ActionResp and ActionResp<T> are small success/failure structs, and the generic one also carries
 * a value. CloudPayArgs holds cloud-pay settings and works out from Enabled and OpenTime whether
 * middleware payment applies.
 */
using System;
namespace Ixdenex.MiddleWare.Business.CloudPay
{
    public class IxdenexCloudPayResult
    {
        public IxdenexCloudPayResult()
        {
            // Every construction, including those made through the factories, calls
            // ReturnResp.AgentSysRespCfgGet, so sysresp is already set when any caller gets the
            // object.
            sysresp = ReturnResp.AgentSysRespCfgGet();
        }
        
        /// <summary>
        /// Only state and message are set here; code and the payment fields keep their defaults.
        /// </summary>
        public static IxdenexCloudPayResult CreateFail(string errmsg)
        {
            var r = new IxdenexCloudPayResult();
            r.state = CloudPayResultState.Fail;
            r.message = errmsg;
            return r;
        }
        public static IxdenexCloudPayResult CreateFail(string code,string errmsg)
        {
            var r = new IxdenexCloudPayResult();
            r.state = CloudPayResultState.Fail;
            r.code = code;
            r.message = errmsg;
            return r;
        }
        /// <summary>
        /// Works like the one-argument CreateFail but uses the Exception state instead of Fail.
        /// </summary>
        public static IxdenexCloudPayResult CreateException(string errmsg)
        {
            var r = new IxdenexCloudPayResult();
            r.state = CloudPayResultState.Exception;
            r.message = errmsg;
            return r;
        }
        public CloudPayResultState state { get; set; }
        public string message { get; set; }
        public string trade_no { get; set; }
        public string channel_order_id { get; set; }
        public string buyer { get; set; }
        public string extend_params { get; set; }
        public string code { get; set; }
        public string result { get; set; }
        public string qrcode { get; set; }
        public string mchid { get; set; }
        public SysResp sysresp { get; set; }
    }
    /// <summary>
    /// Because this is a struct, a default ActionResp has Succed false and a null Message.
    /// </summary>
    public struct ActionResp
    {
        public static ActionResp CreateSucced()
        {
            return new ActionResp() { Succed = true };
        }
        public static ActionResp CreateFaild(string msg)
        {
            return new ActionResp()
            {
                Succed = false,
                Message = msg,
            };
        }
        public bool Succed { get; set; }
        public string Message { get; set; }
    }
    public struct ActionResp<T>
    {
        public static ActionResp<T> CreateSucced(T value)
        {
            return new ActionResp<T>()
            {
                succed = true,
                result = value,
            };
        }
        /// <summary>
        /// On failure, result stays default(T), so check succed before reading it.
        /// </summary>
        public static ActionResp<T> CreateFaild(string msg)
        {
            return new ActionResp<T>()
            {
                succed = false,
                message = msg,
            };
        }
        public bool succed { get; set; }
        public string message { get; set; }
        public T result { get; set; }
    }
    /// <summary>
    /// 云支付调用参数
    /// </summary>
    public partial class CloudPayArgs
    {
        public CloudPayArgs()
        {

        }

        public bool Succed { get; set; }
        public string ErrorMsg { get; set; }
        public bool Enabled { get; set; }
        public bool IsTestEnvironment { get; set; }
        public bool TraceEnable { get; set; }

        public DateTime OpenTime { get; set; }
        public string TransId { get; set; }
        public string AreaId { get; set; }

        public bool UseDomain { get; set; }
        public DateTime TransTime { get; set; }
        public bool StopMiddlewarePayForNewCus { get; set; }

        /// <summary>
        /// 开通时间小于7天的，云支付被中间件的云支付替换了
        /// </summary>
        public virtual bool EnableMiddlewarePay {
            // Returns true when Enabled is false. When Enabled is true, it returns true only while
            // the local-time gap since OpenTime is at most 7 days: opened 3 days ago gives 3 <= 7,
            // so true; opened 10 days ago gives false. An OpenTime in the future gives a negative
            // span, so the result is true.
            get {
                if (Enabled) {
                    var dt = DateTime.Now;
                    var span = dt.Subtract(OpenTime);
                    return span.TotalDays <= 7d;
                } else {
                    return true;
                }
            }
        }
    }
}
