using System;
using System.Collections.Generic;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 河南农信
    /// </summary>
    [PayChannel(PayId = "hnnxp")]
    public class HeNanNXPayConfig : BasePayConfig
    {
        /// <summary>
        /// 应用编号
        /// </summary>
        public string app_code { get; set; }

        /// <summary>
        /// 机构号
        /// </summary>
        public string org_code { get; set; }

        /// <summary>
        /// Channel id for this provider, held alongside app_code and org_code.
        /// </summary>
        public string channelid { get; set; }

        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }

        /// <summary>
        /// 子商户
        /// </summary>
        public string sub_mchid { get; set; }

        /// <summary>
        /// 证书路径
        /// </summary>
        public string cert { get; set; }

        /// <summary>
        /// 证书密码
        /// </summary>
        public string cert_pwd { get; set; }

        /// <summary>
        /// 经度
        /// </summary>
        public string lgtude { get; set; }

        /// <summary>
        /// 纬度
        /// </summary>
        public string lttude { get; set; }

        /// <summary>
        /// 公匙
        /// </summary>
        public string public_key { get; set; }

        /// <summary>
        /// 终端号字典
        /// </summary>
        public Dictionary<string, string> terminals { get; set; }

        /// <summary>
        /// Reports mchid, not sub_mchid; lgtude and lttude are strings, and terminals may be null.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
