using System;
using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 线上会员映射
    /// </summary>
    public class OnlineUserMap
    {
        /// <summary>
        /// 用户开放标识
        /// </summary>
        public string OpenId { get; set; } = string.Empty;

        /// <summary>
        /// 商户号
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        /// <summary>
        /// 会员id
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 开通类型
        /// </summary>
        public OpenType OpenType { get; set; }

        /// <summary>
        /// 联合ID
        /// </summary>
        public string UnionId { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }
    }
}
