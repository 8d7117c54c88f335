using System;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 营销管理-营销方案-储值方案-方案明细
    /// </summary>
    public class StoredRechargeSchemeDetail
    {
        /// <summary>
        /// Gets or sets Id.
        /// </summary>
        public string Id { get; set; } = string.Empty;

        /// <summary>
        /// 方案编号
        /// </summary>
        public string SchemeNo { get; set; } = string.Empty;

        /// <summary>
        /// 储值金额
        /// </summary>
        public decimal RechargeAmount { get; set; }

        /// <summary>
        /// 到账金额
        /// </summary>
        public decimal RecordedAmount { get; set; }

        /// <summary>
        /// 赠送金额
        /// </summary>
        public decimal GiveAmount { get; set; }

        /// <summary>
        /// 赠送积分
        /// </summary>
        public decimal GiveIntegral { get; set; }

        /// <summary>
        /// Gets or sets 修改人.
        /// </summary>
        public string ModifierId { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets 更新时间.
        /// </summary>
        public DateTime ModifyTime { get; set; } = DateTime.Now;
    }
}
