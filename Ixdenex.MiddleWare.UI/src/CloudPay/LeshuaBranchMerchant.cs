namespace Ixdenex.MiddleWare.UI.CloudPay
{
    /// <summary>
    /// The Leshua branch reading in the utility sets only BranchNo and MchNo, so FacePayMchNo stays
    /// null there.
    /// </summary>
    public class LeshuaBranchMerchant
    {

        /// <summary>
        /// 门店号
        /// </summary>
        public string BranchNo { get; set; }

        /// <summary>
        /// 聚合支付商户号
        /// </summary>
        public string MchNo { get; set; }

        /// <summary>
        /// 刷脸商户号
        /// </summary>
        public string FacePayMchNo { get; set; }
    }
}
