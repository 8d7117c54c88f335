using System.Collections.Generic;

namespace Ixdenex.MiddleWare.Service.BLL
{
    /// <summary>
    /// ICRM GetToken 返回的结果类
    /// </summary>
    public class ICRMGetTokenResult
    {
        /// <summary>
        /// 安全码
        /// </summary>
        public string securityToken { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public string errCode { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string errText { get; set; }

        /// <summary>
        /// 会员卡列表
        /// </summary>
        public List<ICRMCardResult> memberList { get; set; }

        // The names SaveCardHelper (ICRMSavePay) reads the replies by.
        public string code { get; set; }

        public string msg { get; set; }

        public string token { get; set; }

    }
}
