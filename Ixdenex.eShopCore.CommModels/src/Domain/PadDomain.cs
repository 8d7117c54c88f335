/*
 * Customer shapes: a customer record response, paged query parameters for customers within a
 * tenant and for share customers, and a request that sets a customer's parent customer code. Both
 * query types extend ConditionParameterBase for paging, and nullable filters stay unset when
 * omitted.
 */
using Ixdenex.eShopCore.CommModels.Domain.Conditions;

namespace Ixdenex.eShopCore.CommModels.Domain
{
    public class CustomerResponse
    {
        public string CustomerCode { get; set; } = string.Empty;

        public string CustomerName { get; set; } = string.Empty;

        public string CustomerAddress { get; set; } = string.Empty;

        public string MobileNo { get; set; } = string.Empty;

        public string ContactsMan { get; set; } = string.Empty;

        /// <summary>
        /// Defaults to false when the value is absent.
        /// </summary>
        public bool EnableStatus { get; set; }
    }

    /// <summary>
    /// 客户分页查询条件
    /// </summary>
    public class CustomerConditionParameter : ConditionParameterBase
    {
        /// <summary>
        /// 企业唯一编码
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        /// <summary>
        /// Optional filters; null means the caller did not filter by code or name.
        /// </summary>
        public string? CustomerCode { get; set; }

        public string? CustomerName { get; set; }
    }

    /// <summary>
    /// Unlike CustomerConditionParameter, also carries ValidTenantKey and TenantKey plus an
    /// optional MobileNo filter.
    /// </summary>
    public class ShareCustomerConditionParameter : ConditionParameterBase
    {

        public string? MobileNo { get; set; }

        public string ValidTenantKey { get; set; } = string.Empty;

        public string TenantKey { get; set; } = string.Empty;

        /// <summary>
        /// 企业唯一编码
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        public string? CustomerCode { get; set; }

        public string? CustomerName { get; set; }
    }


    /// <summary>
    /// Links CustomerCode to ParentCustomerCode within the tenant; both are nullable, so callers
    /// must check for null before use.
    /// </summary>
    public class UpdateCustomerParentRequset
    {
        public string ValidTenantKey { get; set; } = string.Empty;

        public string TenantKey { get; set; } = string.Empty;

        /// <summary>
        /// 企业唯一编码
        /// </summary>
        public string TenantId { get; set; } = string.Empty;

        public string? CustomerCode { get; set; }

        public string? ParentCustomerCode { get; set; }
    }
}
