/*
 * Product rows in two stages. Temporary SPU and SKU rows use numeric com_no keys and a batch_no,
 * and each temp SKU points back to its SPU both through spu_com_no and through the SPU reference.
 * The stored TOBPSpu and TOBPSku rows drop those numeric links and share a string spu_key instead.
 * The stock and price info classes carry SPU, SKU and local codes for syncing values. The match
 * request classes carry staff pairings between platform SKUs and local items.
 */
using System;
using Ixdenex.TOBPService.Client.Abstracts.ApiModels;

namespace Ixdenex.TOBPService.Client.Abstracts.Models {
    public class TOBPTempSpu {
        public long com_no { get; set; }
        public string tenant_id { get; set; }
        public string branch_no { get; set; }
        public string platform_id { get; set; }
        public string spu_code { get; set; }
        public string cat_code { get; set; }
        public string cat_name { get; set; }
        public string item_name { get; set; }
        public string batch_no { get; set; }
        public TOBPTempSku[] Skus { get; set; }
        /// <summary>
        /// Joins platform, tenant, branch and SPU code with underscores, for example platform_id
        /// "mt", tenant_id "t1", branch_no "001", spu_code "A" gives "mt_t1_001_A". Only spu_code
        /// is checked: a null branch_no simply concatenates as empty and gives "mt_t1__A", while a
        /// null or empty spu_code throws ArgumentNullException.
        /// </summary>
        public string GetSpuKey() {
            if (string.IsNullOrEmpty(spu_code)) {
                throw new ArgumentNullException("spu_code");
            }
            return platform_id + "_" + tenant_id + "_" + branch_no + "_" + spu_code;
        }
    }
    public class TOBPTempSku {
        public long com_no { get; set; }
        public string tenant_id { get; set; }
        public string branch_no { get; set; }
        public string platform_id { get; set; }
        public string batch_no { get; set; }
        public long spu_com_no { get; set; }
        public string sku_code { get; set; }
        public string local_sku_code { get; set; }
        public string upc { get; set; }
        public string spec { get; set; }
        /// <summary>
        /// A nullable price, so a SKU can exist with no price given, unlike the non-null price in
        /// SkuPriceInfo.
        /// </summary>
        public decimal? price { get; set; }
        public string unit { get; set; }
        public TOBPTempSpu SPU { get; set; }
    }
    public class TOBPSpu {
        /// <summary>
        /// TOBPSku carries the same spu_key field and has no other field naming its SPU, so this
        /// string is what joins the two stored row types.
        /// </summary>
        public string spu_key { get; set; }
        public string tenant_id { get; set; }
        public string branch_no { get; set; }
        public string platform_id { get; set; }
        public string spu_code { get; set; }
        public string cat_code { get; set; }
        public string cat_name { get; set; }
        public string item_name { get; set; }
        public string batch_no { get; set; }
    }
    public class TOBPSku {
        public string tenant_id { get; set; }
        public string spu_key { get; set; }
        public string sku_code { get; set; }
        public string upc { get; set; }
        public string spec { get; set; }
        public decimal? price { get; set; }
        public string unit { get; set; }
        public string batch_no { get; set; }
        public string platform_id { get; set; }
        public string local_sku_code { get; set; }
    }
    /// <summary>
    /// A flattened row that holds one SKU's code, spec and com_no next to all the inherited SPU
    /// fields, including the inherited Skus array.
    /// </summary>
    public class TOBPAutoMapInfo : TOBPTempSpu {
        public long sku_com_no { get; set; }
        public string sku_code { get; set; }
        public string spec { get; set; }
        public string item_no { get; set; }
    }
    /// <summary>
    /// A decimal quantity keyed by three codes, so either the platform sku_code or the
    /// local_sku_code can be used to match a stock row.
    /// </summary>
    public class SkuStockInfo {
        public string spu_code { get; set; }
        public string sku_code { get; set; }
        public string local_sku_code { get; set; }
        public decimal qty { get; set; }
    }
    public class SkuPriceInfo {
        public string spu_code { get; set; }
        public string sku_code { get; set; }
        public string local_sku_code { get; set; }
        public decimal price { get; set; }
        public bool stock_flag { get; set; }
        public bool itemstatus { get; set; }
    }
    public class SkuMap {
        public long com_no { get; set; }
        public string sku_code { get; set; }
    }
    public class UserItemMatchRequest {
        public string tenantId { get; set; }
        public string branch_no { get; set; }
        public string batch_no { get; set; }
        public ItemMatchRequestInfo[] items { get; set; }
        // The platform store of the matched rows (the window's MeituanConfig item match).
        public string user_id { get; set; }
    }
    /// <summary>
    /// Inherits every field of UpdateAppFoodCodeByNameAndSpecRequest, so one row can be used both
    /// as a match and as that update request.
    /// </summary>
    public class ItemMatchRequestInfo : UpdateAppFoodCodeByNameAndSpecRequest {
        /// <summary>
        /// Refers to a temp SKU by its numeric com_no, next to the string codes below.
        /// </summary>
        public long sku_com_no { get; set; }
        // One row of a staff match as the window's MeituanConfig posts it: the platform sku and the local item.
        public string hts_sku_code { get; set; }
        public string user_item_sku { get; set; }
        public string user_item_sku_id { get; set; }
        public string user_item_id { get; set; }
        public string user_item_name { get; set; }
        /// <summary>
        /// Held as an int, not a bool.
        /// </summary>
        public int user_is_default_sku { get; set; }
    }
}
