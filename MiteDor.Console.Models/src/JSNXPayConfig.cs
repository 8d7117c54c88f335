using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 江苏农信直连配置
    /// </summary>
    [PayChannel(PayId = "jsnxp")]
    public class JSNXPayConfig : BasePayConfig
    {
        /// <summary>
        /// 机构编号
        /// </summary>
        public string brno { get; set; }

        /// <summary>
        /// 法人编号
        /// </summary>
        public string faren_code { get; set; }

        /// <summary>
        /// 区域编号
        /// </summary>
        public string area_code { get; set; }

        /// <summary>
        /// 项目编号
        /// </summary>
        public string itemno { get; set; }

        /// <summary>
        /// 通道商户编号
        /// </summary>
        public string channel_mchid { get; set; }

        /// <summary>
        /// 应用id
        /// </summary>
        public string app_id { get; set; }

        /// <summary>
        /// 商户编号
        /// </summary>
        public string mchid { get; set; }
        /// <summary>
        /// 云闪付商户号
        /// </summary>
        public string yp_mchid { get; set; }

        /// <summary>
        /// 支付宝合作者id
        /// </summary>
        public string pid { get; set; }

        /// <summary>
        /// 证书服务ip
        /// </summary>
        public string cert_ip { get; set; }

        /// <summary>
        /// 证书服务端口
        /// </summary>
        public string cert_port { get; set; }

        /// <summary>
        /// 证书密码
        /// </summary>
        public string cert_pwd { get; set; }

        /// <summary>
        /// 支付服务ip
        /// </summary>
        public string pay_ip { get; set; }

        /// <summary>
        /// 支付服务端口
        /// </summary>
        public string pay_port { get; set; }

        /// <summary>
        /// 数据密码
        /// </summary>
        public string data_pwd { get; set; }

        /// <summary>
        /// Reports mchid; channel_mchid, yp_mchid and pid are other numbers for the same merchant
        /// and are never returned here.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
