using System;

namespace Ixdenex.MiddleWare.UI.CloudPay
{
    /// <summary>
    /// Equality is by value on MchNo and ChannelId, so duplicate merchants compare equal in sets
    /// and lookups.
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

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param>
        public override bool Equals(object obj)
        {
            // A null argument or a different type falls out here, so the method returns false
            // instead of throwing.
            var another=obj as SearchableMerchant;
            if(another==null)
                return false;

            // String inequality is ordinal, and a null value is equal only to another null.
            if(MchNo !=another.MchNo)
                return false;

            if(ChannelId !=another.ChannelId)
                return false;

            return true;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Multiplying by 397 can overflow int; unchecked lets it wrap so the method never
            // throws.
            unchecked // Overflow is fine, just wrap
            {
                var hash = 37;
                
                // Multiplying before each add means swapped MchNo and ChannelId values usually
                // give different hashes.
                hash *= 397;
                // A null field adds nothing, which keeps the hash consistent with Equals treating
                // two nulls as equal.
                if (MchNo != null)
                {
                    hash += MchNo.GetHashCode();
                }

                hash *= 397;
                if (ChannelId != null)
                {
                    hash += ChannelId.GetHashCode();
                }

                return hash;
            }
        }
    }
}
