using System.Web;

namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// ICRM 储值卡查询结果类
    /// </summary>
    public class ICRMCardResult
    {
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string cardNo { get; set; }
        /// <summary>
        /// 会员卡ID
        /// </summary>
        public string cardId { get; set; }
        /// <summary>
        /// 余额
        /// </summary>
        public decimal saccBalance { get; set; }

        // The name SaveCardHelper (ICRMSavePay) reads the balance by.
        public decimal Amount { get; set; }

    }
}
