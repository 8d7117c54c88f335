/*
 * Holds settings for the ls channel: a sub-merchant appid and a merchant number, and the merchant
 * number is what it reports as its merchant id.
 */
using System;

namespace MiteDor.Console.Models
{
    /// <summary>
    /// 乐刷支付
    /// </summary>
    [PayChannel(PayId = "ls")]
    public class LeShuaPayConfig : BasePayConfig
    {
        /// <summary>
        /// 子商户appid
        /// </summary>
        public string sub_appid { get; set; }
        /// <summary>
        /// 乐刷的商户号
        /// </summary>
        public string mchid { get; set; }

        /// <summary>
        /// It returns mchid, which stays null until set, while sub_appid plays no part.
        /// </summary>
        public override String GetMerchantId()
        {
            return mchid;
        }
    }
}
