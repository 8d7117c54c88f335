/*
 * Groups a tenant's per-object-type change details under one sync flag.
 */
using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.SyncModels
{
    public class SyncChangedMaster
    {
        public string TenantId { get; set; }
        public bool SyncFlag { get; set; }
        public List<SyncChangedDetail> Details { get; set; }
    }
}
