using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 手机申请单-凭单请求
    /// </summary>
    public class ApplyOrderRequest
    {
        /// <summary>
        /// 有效租户
        /// </summary>
        public string ValidTenantKey { get; set; } = string.Empty;
        /// <summary>
        /// 租户
        /// </summary>
        public string TenantKey { get; set; } = string.Empty;
        /// <summary>
        /// 租户ID
        /// </summary>
        public string TenantId { get; set; } = string.Empty;
        /// <summary>
        /// 操作员ID
        /// </summary>
        public string OperId { get; set; } = string.Empty;
        /// <summary>
        /// 门店
        /// </summary>
        public string ShopNo { get; set; } = string.Empty;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; } = string.Empty;
        /// <summary>
        /// 明细
        /// </summary>
        public List<ApplyOrderDetail> OrderDetails { get; set; } = new List<ApplyOrderDetail>();
    }
    /// <summary>
    /// 手机申请单-凭单请求明细
    /// </summary>
    public class ApplyOrderDetail
    {
        /// <summary>
        /// 行号
        /// </summary>
        public int LineNo { get; set; }
        /// <summary>
        /// 商品编码
        /// </summary>
        public string ItemNo { get; set; } = string.Empty;
        /// <summary>
        /// 商品名称
        /// </summary>
        public string Name { get; set; } = string.Empty;
        /// <summary>
        /// 数量
        /// </summary>
        public decimal Quantity { get; set; }
        /// <summary>
        /// 单位编码
        /// </summary>
        public string UnitNo { get; set; } = string.Empty;
        /// <summary>
        /// 价格
        /// </summary>
        public decimal Price { get; set; }
    }
}
