/*
 * Request for a tenant's download point for a single sync object type.
 */
using System;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels.SyncModels
{
    public class DownloadDataPointRequest
    {
        public String TenantId { get; set; }
        public SyncObjectType ObjectType { get; set; }
    }
}
