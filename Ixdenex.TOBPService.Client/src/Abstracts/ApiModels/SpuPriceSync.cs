/*
 * Price update payload: one SPU code with its SKU ids and their new prices, each price kept as
 * text.
 */
using System.Collections.Generic;

namespace Ixdenex.TOBPService.Client.Abstracts.ApiModels
{
    /// <summary>
    /// 同步时，新的一批菜品商品
    /// </summary>
    public class SpuPriceSync
    {
        public string app_spu_code { get; set; }
        public List<SkuPriceSyncItem> skus { get; set; }
    }

    public class SkuPriceSyncItem
    {
        public string sku_id { get; set; }
        public string price { get; set; }
    }
}
