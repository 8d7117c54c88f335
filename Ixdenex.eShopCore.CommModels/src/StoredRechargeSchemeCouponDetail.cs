using System;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// 营销管理-营销方案-储值方案-赠送优惠券-优惠券信息
    /// </summary>
    public class StoredRechargeSchemeCouponDetail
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
        /// 方案明细Id
        /// </summary>
        public string DetailId { get; set; } = string.Empty;

        /// <summary>
        /// 优惠券ID
        /// </summary>
        public string CouponId { get; set; } = string.Empty;

        /// <summary>
        /// 赠送数量
        /// </summary>
        public int Quantity { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime ModifyTime { get; set; } = DateTime.Now;
    }
}
