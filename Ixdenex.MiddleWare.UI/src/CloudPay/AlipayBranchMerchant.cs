using System;

namespace Ixdenex.MiddleWare.UI.CloudPay
{
    /// <summary>
    /// Settings for one Alipay branch account: the branch number, the signing partner ID and the
    /// authorization token.
    /// </summary>
    public class AlipayBranchMerchant
    {
        /// <summary>
        /// 分支机构编号
        /// </summary>
        public String BranchNo { get; set; }
        /// <summary>
        /// 签约合作者身份ID
        /// </summary>
        public String Pid { get; set; }
        /// <summary>
        /// 授权令牌
        /// </summary>
        public String Token { get; set; }
    }
}
