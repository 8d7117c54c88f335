using System;
using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 营销管理-分享有礼-分享列表
    /// </summary>
    public class ShareRewardSchemeRecord
    {
        /// <summary>
        /// Gets or sets Id.
        /// </summary>
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// 租户Id
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        /// <summary>
        /// 方案编号
        /// </summary>
        public string SchemeNo { get; set; } = string.Empty;

        /// <summary>
        /// 方案明细Id
        /// </summary>
        public string DetailId { get; set; } = string.Empty;

        /// <summary>
        /// 用户Id
        /// </summary>
        public string UserId { get; set; } = string.Empty;

        /// <summary>
        /// 分享人贵宾卡号
        /// </summary>
        public string VipCardNo { get; set; } = string.Empty;

        /// <summary>
        /// 发放方向
        /// </summary>
        public RewardDirection RewardDirection { get; set; }

        /// <summary>
        /// 关联单号
        /// </summary>
        public string RelevanceId { get; set; } = string.Empty;

        /// <summary>
        /// 赠送储值金额
        /// </summary>
        public decimal GiveAmount { get; set; }

        /// <summary>
        /// 赠送积分
        /// </summary>
        public decimal GiveIntegral { get; set; }

        /// <summary>
        /// 赠送优惠券标记(true:赠送)
        /// </summary>
        public bool GiveCouponFlag { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime ModifyTime { get; set; }

        /// <summary>
        /// Gets or sets 优惠券数量.
        /// </summary>
        public int CouponNum { get; set; }

    }
}
