using System;

namespace Ixdenex.eShopCore.CommModels
{
    /// <summary>
    /// POS机客户端用户绑定信息实体类(POS_CustBindShop)
    /// </summary>
    public partial class CustBindShop
    {
        /// <summary>
        /// Id
        /// </summary>
        public string Id { get; set; }=string.Empty;

        /// <summary>
        /// 租户Id
        /// </summary>
        public string TenantId { get; set; }=string.Empty;

        /// <summary>
        /// 门店客户编码
        /// </summary>
        public string CustNo { get; set; }=string.Empty;

        /// <summary>
        /// 门店编码
        /// </summary>
        public string ShopNo { get; set; }=string.Empty;

        /// <summary>
        /// 客户名称
        /// </summary>
        public string CustName { get; set; }=string.Empty;

        /// <summary>
        /// 创建人Id
        /// </summary>
        public string CreatorId { get; set; }=string.Empty;

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 修改人Id
        /// </summary>
        public string ModifierId { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime ModifyTime { get; set; }
    }
}
