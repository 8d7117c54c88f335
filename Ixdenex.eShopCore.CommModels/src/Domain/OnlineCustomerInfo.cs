using System;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// CustomerBindDate is nullable, while CreateTime always holds a value (DateTime.MinValue if
    /// never set).
    /// </summary>
    public class OnlineCustomerInfo
    {
        /// <summary>
        /// 会员id
        /// </summary>
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// 会员昵称
        /// </summary>
        public string UserName { get; set; } = string.Empty;

        /// <summary>
        /// 领取码
        /// </summary>
        public string CustomerCode { get; set; } = string.Empty;

        /// <summary>
        /// 领取码碰撞时间
        /// </summary>
        public DateTime? CustomerBindDate { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }
    }
}
