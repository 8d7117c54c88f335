using System;
using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 营销管理-分享有礼-关联记录
    /// </summary>
    public class ShareRewardSchemeRelevanceRecord
    {
        /// <summary>
        /// 关联Id
        /// </summary>
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// 租户Id
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        /// <summary>
        /// 场景类型
        /// </summary>
        public ScenesType ScenesType { get; set; }

        /// <summary>
        /// 关联方案编号
        /// </summary>
        public string SchemeNo { get; set; }

        /// <summary>
        /// 关联单号(代金券、订单...)
        /// </summary>
        public string OrderNo { get; set; }

        /// <summary>
        /// 订单金额
        /// </summary>
        public decimal? OrderAmount { get; set; }

        /// <summary>
        /// 分享人贵宾卡号
        /// </summary>
        public string CardIdA { get; set; } = string.Empty;

        /// <summary>
        /// 潜在领取人贵宾卡号
        /// </summary>
        public string CardIdB { get; set; } = string.Empty;

        /// <summary>
        /// 轮询标记(true:已轮询)
        /// </summary>
        public bool PollingFlag { get; set; }

        /// <summary>
        /// 状态标记(true:达成关联关系)
        /// </summary>
        public bool StateFlag { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime ModifyTime { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public String Remark { get; set; }

        /// <summary>
        /// 分享人用户Id
        /// </summary>
        public string UserIdA { get; set; } = string.Empty;

        /// <summary>
        /// 潜在领取人用户Id
        /// </summary>
        public string UserIdB { get; set; } = string.Empty;

    }
}
