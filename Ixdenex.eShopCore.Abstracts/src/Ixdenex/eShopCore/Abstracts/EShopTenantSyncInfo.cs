/*
 * Holds a tenant's id, key, valid key and version flag; the string properties start empty, not
 * null.
 */
using Ixdenex.eShopCore.CommModels;

namespace Ixdenex.eShopCore.Abstracts
{
    public class EShopTenantSyncInfo
    {

        public string TenantId { get; set; } = string.Empty;
        public string TenantKey { get; set; } = string.Empty;
        public string ValidTenantKey { get; set; } = string.Empty;
        public VersionFlag VersionFlag { get; set; }
    }
}
