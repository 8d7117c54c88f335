using System.Web;

namespace Ixdenex.MiddleWare.Business.CloudPay
{
    /// <summary>
    /// 登录系统返回的账户数据
    /// </summary>
    public class SysResp
    {
        /// <summary>
        /// Server data held as a raw string rather than as PayServerData, so it must be parsed
        /// before any server can be chosen.
        /// </summary>
        public string servers { get; set; }
        /// <summary>
        /// Nullable, so a missing value stays distinct from zero.
        /// </summary>
        public int? distr_svr_id { get; set; }/* 其他服务器*/
        /// <summary>
        /// 动态码版本
        /// </summary>
        public int? dynamic_cver { get; set; }
    }
}
