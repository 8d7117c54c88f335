/*
 * Links a tenant id, empty by default, to an Fnps merchant id and token.
 */
namespace Ixdenex.eShopCore.CommModels.Domain.Fnps
{
    public class FnpsTenantMerchantToken
    {
        public string TenantId { get; set; } = string.Empty;

        public string MerchantId { get; set; }

        public string Token { get; set; }
    }
}
