/*
 * Gives a merchant value identity. Two merchants are equal when both MchNo and ChannelId hold the
 * same text, compared ordinally, and the hash is built from those same two fields. Equal merchants
 * therefore always hash alike.
 */
using System;

namespace Ixdenex.MiddleWare.Business.CloudPay
{
    /// <summary>
    /// 可搜索的商户：MchNo 与 ChannelId 相同即为同一商户，以便在 HashSet 中去重。
    /// </summary>
    public class SearchableMerchant
    {
        /// <summary>
        /// 商家编号
        /// </summary>
        public String MchNo { get; set; }
        /// <summary>
        /// 业务提供方接入编号
        /// </summary>
        public String ChannelId { get; set; }

        public override bool Equals(object obj)
        {
            var another = obj as SearchableMerchant;
            if (another == null)
                return false;
            return MchNo == another.MchNo && ChannelId == another.ChannelId;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The seed is 37 * 397 = 14689, and a null field adds 0. Two merchants with both
                // fields null are equal and share a hash.
                int hash = 37 * 397 + (MchNo == null ? 0 : MchNo.GetHashCode());
                return hash * 397 + (ChannelId == null ? 0 : ChannelId.GetHashCode());
            }
        }
    }
}
