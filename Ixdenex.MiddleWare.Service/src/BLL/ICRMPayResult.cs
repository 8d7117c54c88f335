using System.Web;

namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// ICRM 储值卡付款结果类
    /// </summary>
    public class ICRMPayResult
    {
        /// <summary>
        /// Payment transaction id; stays 0 when the reply carries none.
        /// </summary>
        public long transId { get; set; }

        // The name SaveCardHelper (ICRMSavePay) reads the outcome by.
        public long Result { get; set; }

    }
}
