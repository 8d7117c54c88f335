/*
 * Changes of one object type for one tenant, with updated rows keyed by int and deleted entries
 * paired with a time.
 */
using System;
using System.Collections.Generic;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels.SyncModels
{
    public class SyncChangedDetail
    {
        public string TenantId { get; set; }
        public SyncObjectType ObjectType { get; set; }
        public DateTime UploadPointDate { get; set; }
        public Dictionary<int, object[]> Updated { get; set; }
        /// <summary>
        /// A null Updated makes the comparison false, so the flag is true only when Updated holds
        /// at least one entry. DeleteFlag works the same way for Deleted.
        /// </summary>
        public Boolean UpdateFlag { get { return Updated?.Count > 0; } }
        public KeyValuePair<string, DateTime>[] Deleted { get; set; }
        public Boolean DeleteFlag { get { return Deleted?.Length > 0; } }
    }
}
