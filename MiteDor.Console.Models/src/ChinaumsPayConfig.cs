using System;
using System.Collections.Generic;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 银联商务
    /// </summary>
    [PayChannel(PayId = "chinaumsp")]
    public class ChinaumsPayConfig : BasePayConfig
    {
        /// <summary>
        /// 商户号
        /// </summary>
        public string mchid { get; set; }

        /// <summary>
        /// 应用编号
        /// </summary>
        public string app_id { get; set; }

        /// <summary>
        /// 商户密匙
        /// </summary>
        public string key { get; set; }

        /// <summary>
        /// 接口版本
        /// </summary>
        public string version { get; set; }

        /// <summary>
        /// 终端号字典
        /// </summary>
        public Dictionary<string, string> terminals { get; set; }

        /// <summary>
        /// Reports mchid; terminals may be null, and the version string picks the interface
        /// version.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
