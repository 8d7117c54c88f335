/*
 * Download request for a tenant and object type, with optional lower and upper bounds on the
 * download date.
 */
using System;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels.SyncModels
{
    public class DownloadRequest
    {
        public String TenantId { get; set; }
        public SyncObjectType ObjectType { get; set; }
        public DateTime? LastDownloadDate { get; set; }
        public DateTime? MaxDownLoadDate { get; set; }
    }
}
