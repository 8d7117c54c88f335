// Replies of the BestPay and NaHuaSuan gateways as the pay helpers (BLL/BastPay, BLL/NaHuaSuan)
// read them from JSON, with the members they read (JSON names as the helpers spell them).
namespace Ixdenex.MiddleWare.Models
{
    public class BestPayResultInfo
    {
        public bool success { get; set; }
        public string errorCode { get; set; }
        public string errorMsg { get; set; }
        public BestPayResultOrderInfo result { get; set; }
    }

    public class BestPayResultOrderInfo
    {
        public string respCode { get; set; }
        public string respDesc { get; set; }
        public string transStatus { get; set; }
    }

    public class Best2PayResultInfo
    {
        public bool success { get; set; }
        public string errorCode { get; set; }
        public string errorMsg { get; set; }
        public Best2PayResultOrderInfo result { get; set; }
    }

    public class Best2PayResultOrderInfo
    {
        public string tradeStatus { get; set; }
        public string transStatus { get; set; }
        public string payResultCode { get; set; }
        public string payResultDesc { get; set; }
        public string tradeResultDesc { get; set; }
        public string refundFlag { get; set; }
    }

    public class NaHuaSuanResultInfo
    {
        public int code { get; set; }
        public string msg { get; set; }
        public NaHuaSuanResultOrderInfo data { get; set; }
    }

    public class NaHuaSuanResultOrderInfo
    {
        public string orderNo { get; set; }
        public PayState payState { get; set; }
    }

    public class NaHuaSuanResultSyncInfo
    {
        public int errCode { get; set; }
        public string errMsg { get; set; }
        public NaHuaSuanResultSyncOrderInfo result { get; set; }
    }

    public class NaHuaSuanResultSyncOrderInfo
    {
        public string orderNum { get; set; }
        public decimal payAdFee { get; set; }
    }
}

namespace Ixdenex.Alipay.Trade
{
    /// <summary>JSON text of a value, as the LeShua helpers send goods lists and log replies.</summary>
    public static class financejlist
    {
        public static string Serialize(object value)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(value);
        }
    }
}
