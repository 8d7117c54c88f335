/*
 * Download result for one object type at a given time. It holds the updated and deleted records as
 * untyped lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels.SyncModels
{
    public class DownloadRespones
    {
        public DateTime Time{ get; set; }

        public SyncObjectType ObjectType { get; set; }
        
        public IList Updated { get; set; }
        public IList Deleted { get; set; }
    }
}
