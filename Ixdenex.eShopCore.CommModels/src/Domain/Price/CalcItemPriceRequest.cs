using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain.Price
{
    /// <summary>
    /// 动态价格查询的入参实体
    /// </summary>
    public class CalcItemPriceRequest
    {        
        /// <summary>
        /// 会员ID
        /// </summary>
        public string CustomerCode { get; set; } = string.Empty;

        /// <summary>
        /// 租户ID
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        /// <summary>
        /// 如果套餐子商品需要去其他门店取，那个门店的租户ID是什么
        /// </summary>
        public string TenantKey { get; set; } = string.Empty;

        /// <summary>
        /// 支持同步到3.0数据库的租户Key
        /// </summary>
        public string ValidTenantKey { get; set; } = string.Empty;

        /// <summary>
        /// 区域
        /// </summary>
        public string ShopNo { get; set; } = string.Empty;

        /// <summary>
        /// 商品编码
        /// </summary>
        public List<string> ItemNos { get; set; } = new List<string>();

        /// <summary>
        /// 付款卡号
        /// </summary>
        public string CardNo { get; set; }
        /// <summary>
        /// VIP美元会员计价标志：0:一般客户  1:美元客户  2:EC员工券客户
        /// </summary>
        public VersionFlag VersionFlag { get; set; }
    }
}
