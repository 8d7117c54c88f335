namespace Ixdenex.eShopCore.CommModels.Domain.Member
{
    /// <summary>
    /// 获取续费升级信息的返回值实体
    /// </summary>
    public class RenewalUpgradeResponse
    {
        /// <summary>
        /// 租户ID
        /// </summary>
        public string TenantId { get; set; }

        /// <summary>
        /// vip卡卡类父类ID
        /// </summary>
        public string VipCardTypeId { get; set; }

        /// <summary>
        /// vip卡卡类父类编码
        /// </summary>
        public string VipCardTypeCode { get; set; }

        /// <summary>
        /// vip卡类父类名称
        /// </summary>
        public string VipCardTypeName { get; set; }

        /// <summary>
        /// 已办卡的天数  for 续费
        /// </summary>
        public int CardDay { get; set; }

        /// <summary>
        /// 已办卡的金额  for 续费
        /// </summary>
        public decimal CardAmoumt { get; set; }

        /// <summary>
        /// 需要续费的天数
        /// </summary>
        public int ContinueDay { get; set; }

        /// <summary>
        /// 需要续费或者升级的金额
        /// </summary>
        public decimal ContinueAmoumt { get; set; }

        /// <summary>
        /// 原始会员费 for 升级
        /// </summary>
        public decimal? OrgAmoumt { get; set; }

        /// <summary>
        /// 描述 :如果返回信息成功的情况下待补充的内容 改字段是json 的格式
        /// </summary>
        public string Desc { get; set; }
    }
}
