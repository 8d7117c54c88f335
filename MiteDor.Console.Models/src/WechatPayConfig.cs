/*
 * Holds settings for the wx channel: a sub-merchant appid and a sub-merchant number, and only the
 * appid is used as the merchant id.
 */
using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 微信直连配置
    /// </summary>
    [PayChannel(PayId = "wx")]
    public class WechatPayConfig : BasePayConfig
    {
        /// <summary>
        /// 子商户appid
        /// </summary>

        public string sub_appid { get; set; }

        /// <summary>
        /// 子商户号
        /// </summary>
        public string sub_mchid { get; set; }

        /// <summary>
        /// It returns sub_appid, not sub_mchid, so callers asking for a merchant id receive the
        /// appid.
        /// </summary>
        public override String GetMerchantId()
        {
            return sub_appid;
        }
    }
}
