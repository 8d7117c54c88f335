using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.Middleware.Plugins.Components.Services
{
    /// <summary>
    /// One row of esc_deleted_keys as DeletedKeysService inserts it.
    /// </summary>
    public class DeleteKeys
    {
        public string Id { get; set; }
        public string TenantId { get; set; }
        public SyncObjectType ObjectType { get; set; }
        public string KeyVal { get; set; }
    }
}
