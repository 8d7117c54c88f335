using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels.Domain.Member
{
    /// <summary>
    /// 保存续费升级的实体
    /// </summary>
    public class VipRenewalUpgradeSaveRequest
    {
        /// <summary>
        ///  续费升级：2续费，1升级
        /// </summary>
        public PaySourceType RenewalUpgradeType { get; set; }

        /// <summary>
        /// 租户ID
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        /// <summary>
        /// 支持同步到3.0数据库的租户Key
        /// </summary>
        public string ValidTenantKey { get; set; } = string.Empty;

        /// <summary>
        /// 如果租户库未同步3.0的租户库时
        /// 员工在2.0办理交易时
        /// 如果需要补写到3.0的租户库需要此字段
        /// </summary>
        public string TenantKey { get; set; } = string.Empty;

        /// <summary>
        /// 交易单号 
        /// </summary>
        public string OrderNo { get; set; } = string.Empty;

        /// <summary>
        /// 区域
        /// </summary>
        public string ShopNo { get; set; } = string.Empty;

        /// <summary>
        /// vip卡号
        /// </summary>
        public string VipCardNo { get; set; } = string.Empty;

        /// <summary>
        /// 卡所属的VIP 卡类
        /// </summary>
        public string VipCardTypeId { get; set; } = string.Empty;

        /// <summary>
        /// 卡所属的VIP 卡类编码
        /// </summary>
        public string VipCardTypeCode { get; set; } = string.Empty;

        /// <summary>
        /// 卡变动金额(续费-补差价  升级-补差价)
        /// </summary>
        public decimal CardAmount { get; set; }

        /// <summary>
        /// 续费时(从预定续费那里获取  续费天数)
        /// 升级时 = 最新的到期时间 - 当前时间
        /// </summary>
        public int ContinueDay { get; set; }

        /// <summary>
        /// 会员截至日期
        /// 获取到期时间 续费-原始的到期时间 升级-原始到期时间
        /// 然后再原始到期时间的基础上 加续费天数获取最新的到期时间
        /// </summary>
        public System.DateTime EndDate { get; set; }
    }
}
