using System;
using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 营销管理-分享有礼-优惠券信息
    /// </summary>
    public class ShareRewardSchemeCouponDetail
    {
        /// <summary>
        /// id
        /// </summary>
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// 方案编号
        /// </summary>
        public string SchemeNo { get; set; } = string.Empty;

        /// <summary>
        /// 方案明细Id
        /// </summary>
        public string DetailId { get; set; } = string.Empty;

        /// <summary>
        /// 优惠券ID
        /// </summary>
        public string CouponId { get; set; } = string.Empty;

        /// <summary>
        /// 发放方向类型
        /// </summary>
        public RewardDirection RewardDirection { get; set; }

        /// <summary>
        /// 领取数量
        /// </summary>
        public int Quantity { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime ModifyTime { get; set; }

    }
}
