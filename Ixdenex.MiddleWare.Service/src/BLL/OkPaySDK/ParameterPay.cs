// The OK-pay request parameters as MicroPay and SubmitOrderAndPayHelper fill them (a payment, and
// an order query). ToPayData puts each set value into the message under its own name; the pay
// code also goes as auth_code, the name OKPayApi.Micropay checks it under.
namespace Ixdenex.MiddleWare.Service.BLL.OkPaySDK
{
    public abstract class ParameterBase
    {
        public string clientNo { get; set; }
        public string merchantId { get; set; }
        public string cashierNo { get; set; }
        public string clientIP { get; set; }
        public string clientMac { get; set; }
        public string mercClientNo { get; set; }
        public string requestId { get; set; }

        /// <summary>This machine's first IPv4 address, or "127.0.0.1".</summary>
        public string getip()
        {
            return OtherHelper.getip();
        }

        /// <summary>The MAC address of this machine's first working network card, or "".</summary>
        public string getmac()
        {
            return OtherHelper.GetMAC();
        }

        public OKPayData ToPayData()
        {
            var data = new OKPayData();
            foreach (var p in GetType().GetProperties())
            {
                var v = p.GetValue(this, null) as string;
                if (!string.IsNullOrEmpty(v))
                    data.SetValue(p.Name, v);
            }
            return data;
        }
    }

    public class ParameterPay : ParameterBase
    {
        public string currency { get; set; }
        public string orderTime { get; set; }
        public string payCode { get; set; }
        public string totalAmount { get; set; }
        public string productDesc { get; set; }
        public string productName { get; set; }
        public string productId { get; set; }
        public string validNum { get; set; }
        public string validUnit { get; set; }

        public new OKPayData ToPayData()
        {
            var data = base.ToPayData();
            if (!string.IsNullOrEmpty(payCode))
                data.SetValue("auth_code", payCode);
            return data;
        }
    }

    public class ParameterOrderSearch : ParameterBase
    {
        public string oldRequestId { get; set; }
    }
}
