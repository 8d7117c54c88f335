/*
 * Query filter for stored-value recharge schemes, built on the shared ConditionParameterBase
 * paging and condition fields.
 */
using Ixdenex.eShopCore.CommModels.Domain.Conditions;
using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    public class StoredRechargeSchemeConditionParameter : ConditionParameterBase
    {
        /// <summary>
        /// Scopes the query to one tenant.
        /// </summary>
        public string TenantId { get; set; } = string.Empty;
        /// <summary>
        /// 模糊查询
        /// </summary>
        public string SchemeName { get; set; }

        /// <summary>
        /// 储值赠送方式类型
        /// </summary>
        public SchemeType? StoredRechargeType { get; set; }
    }
}
