namespace Ixdenex.MiddleWare.UI.CloudPay
{
    /// <summary>
    /// Built from a "mchNo,facePayMchNo" option value; the utility requires FacePayMchNo to be
    /// non-empty.
    /// </summary>
    public class WechatBranchMerchant
    {
        /// <summary>
        /// 分支机构
        /// </summary>
        public string BranchNo { get; set; }

        /// <summary>
        /// 官方支付独立商户号
        /// </summary>
        public string MchNo { get; set; }

        /// <summary>
        /// 刷脸商户号
        /// </summary>
        public string FacePayMchNo { get; set; }
    }
}
