/*
 * Request body that applies one sell status to a list of products in one store, each named by its
 * SPU code.
 */
using System.Collections.Generic;

namespace Ixdenex.TOBPService.Client.Abstracts.ApiModels
{
    public class SellStatusUpdateRequest
    {
        public string app_poi_code { get; set; }
        public List<SellStatusUpdateItem> spu_data { get; set; }

        public int sell_status { get; set; }
    }
    public class SellStatusUpdateItem
    {
        public string app_spu_code { get; set; }
    }
}
