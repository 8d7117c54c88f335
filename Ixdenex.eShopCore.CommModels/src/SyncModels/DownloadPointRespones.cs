/*
 * Response describing the download point for one object type: the current time, the range of dates
 * and a record count.
 */
using System;
using Ixdenex.eShopCore.SyncModels;

namespace Ixdenex.eShopCore.CommModels.SyncModels
{
    public class DownloadPointRespones
    {
        public DateTime Now { get; set; }
        
        public SyncObjectType ObjectType { get; set; }
        public Boolean MultipleFlag { get; set; }

        /// <summary>
        /// Nullable, as is MaxDate, so a response can leave the date range unset.
        /// </summary>
        public DateTime? MinDate { get; set; }
        
        public DateTime? MaxDate { get; set; }
        
        public Int32 Count { get; set; }

    }
}
