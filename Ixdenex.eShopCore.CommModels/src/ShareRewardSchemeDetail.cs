using System;
using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 营销管理-分享有礼-方案明细
    /// </summary>
    public class ShareRewardSchemeDetail
    {
        /// <summary>
        /// Gets or sets Id.
        /// </summary>
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets 方案编号.
        /// </summary>
        public string SchemeNo { get; set; } = string.Empty;

        /// <summary>
        /// 发放方向
        /// </summary>
        public RewardDirection RewardDirection { get; set; }

        /// <summary>
        /// Gets or sets 发放要求.
        /// </summary>
        public decimal RewardConstraint { get; set; }

        /// <summary>
        /// Gets or sets 赠送储值金额.
        /// </summary>
        public decimal GiveStoredAmount { get; set; }

        /// <summary>
        /// Gets or sets 赠送积分.
        /// </summary>
        public decimal GiveIntegral { get; set; }

        /// <summary>
        /// Gets or sets 修改人.
        /// </summary>
        public string ModifierId { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets 更新时间.
        /// </summary>
        public DateTime ModifyTime { get; set; }

    }
}
