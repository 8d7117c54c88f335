/*
 * Product data exchanged with the platform: stock-update payloads, and a store product listing
 * whose SPU records carry their SKUs as a JSON string. MeituanSpuInfo.GetSkus parses that string
 * into MeituanSkuInfo objects on first use, caches them on the instance, and returns the cache on
 * later calls. Stock values, SKU prices and box prices are kept as text rather than numbers.
 */
using Ixdenex.TOBPService.Client.Abstracts;
using System.Collections.Generic;

namespace Ixdenex.TOBPService.Client.Abstracts.ApiModels
{
    /// <summary>
    /// One stock update for one SPU, listing each SKU's new stock.
    /// </summary>
    public class SpuStockSync
    {
        public string app_spu_code { get; set; }
        public List<SkuStockSyncItem> skus { get; set; }
    }

    public class SkuStockSyncItem
    {
        public string sku_id { get; set; }
        public string local_sku_id { get; set; }
        /// <summary>
        /// Text, not a number, so callers format the value themselves before sending it.
        /// </summary>
        public string stock { get; set; }
    }

    /// <summary>
    /// 获取门店商品的返回结果
    /// </summary>
    public class MeituanBranchItemsResponse
    {
        public List<MeituanSpuInfo> data { get; set; }
        public MeituanBranchItemsExtraInfo extra_info { get; set; }
    }

    public class MeituanBranchItemsExtraInfo
    {
        public int total_count { get; set; }
    }

    public class MeituanSpuInfo
    {
        public string app_spu_code { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string price { get; set; }
        public string min_order_count { get; set; }
        public float box_price { get; set; }
        public float box_num { get; set; }
        public string unit { get; set; }
        public string category_code { get; set; }
        public string category_name { get; set; }
        public string category_list { get; set; }
        public string secondary_category_code { get; set; }
        public string secondary_category_name { get; set; }
        public bool is_sold_out { get; set; }
        public string picture { get; set; }
        public int sequence { get; set; }
        public int ctime { get; set; }
        public int utime { get; set; }
        /// <summary>
        /// Raw JSON array of SKUs; read it through GetSkus rather than parsing it again, since
        /// GetSkus caches and normalises the result.
        /// </summary>
        public string skus { get; set; }
        public long tag_id { get; set; }
        public string zh_name { get; set; }
        public string origin_name { get; set; }
        public string picture_contents { get; set; }
        public string properties { get; set; }
        public int is_specialty { get; set; }
        public long video_id { get; set; }
        public string video_url_mp4 { get; set; }
        public string video_pic_large_url { get; set; }
        public string common_attr_value { get; set; }
        public int is_show_upc_pic_contents { get; set; }
        public string stock_config { get; set; }
        public int audit_status { get; set; }
        public int norm_audit_type { get; set; }
        public int norm_audit_status { get; set; }
        public int is_complete { get; set; }
        public int[] indicator_items { get; set; }
        public string sell_point { get; set; }
        public int sale_type { get; set; }
        public int delivery_time { get; set; }
        public int delivery_end_time { get; set; }
        public string available_times { get; set; }
        public string appoint_available_times { get; set; }
        public string qua_pictures { get; set; }
        public int qua_effective_date { get; set; }
        public int qua_approval_date { get; set; }

        /// <summary>
        /// Filled by the first GetSkus call that finds a non-empty skus string; never cleared, so a
        /// later change to skus is not seen by GetSkus.
        /// </summary>
        private MeituanSkuInfo[] skuObjects;

        /// <summary>
        /// 获取本对象
        /// </summary>
        /// <param name="serializer"></param>
        /// <returns></returns>
        public MeituanSkuInfo[] GetSkus(IJsonSerializer serializer)
        {
            // Parses only when nothing is cached and skus has text; for null or empty skus the
            // method returns null, and it tries again on each call.
            if (skuObjects == null && !string.IsNullOrEmpty(skus))
            {
                // No try/catch here, so a deserialization exception reaches the caller and the
                // cache stays null.
                skuObjects = serializer.DeserializeObject<MeituanSkuInfo[]>(skus);
                foreach (var item in skuObjects)
                {
                    // A sku_id of "0" becomes an empty string; for example, parsed ids "0" and
                    // "A1" come back as "" and "A1".
                    if (item.sku_id == "0")
                        item.sku_id = "";
                }
            }
            // The same array instance is returned on every later call, so edits to its items
            // persist on this object but are not written back into skus.
            return skuObjects;
        }

    }

    /// <summary>
    /// Settings for how a product's stock is reset or opened for sale at a scheduled time.
    /// </summary>
    public class MeituanStockConfig
    {
        /// <summary>
        /// 是否重置库存
        /// </summary>
        public bool reset { get; set; }
        /// <summary>
        /// 虚拟库存商品类型，1:原料 2:生熟同款 3:包装材料
        /// </summary>
        public int[] type { get; set; }
        /// <summary>
        /// 是否限制开售
        /// </summary>
        public bool limit_open_sync_stock { get; set; }

        /// <summary>
        /// 开售时间,格式 "hour:minute
        /// </summary>
        public string schedule { get; set; }

        /// <summary>
        /// 是否次日开售
        /// </summary>
        public bool sync_next_day { get; set; }

        /// <summary>
        /// 开售后设置的库存值
        /// </summary>
        public int sync_count { get; set; }

    }

    /// <summary>
    /// SKU信息
    /// </summary>
    public class MeituanSkuInfo
    {
        /// <summary>
        /// In arrays returned by GetSkus, a value of "0" has already been replaced with an empty
        /// string.
        /// </summary>
        public string sku_id { get; set; }
        /// <summary>
        /// 规格 每个SKU要求规格均不同，多规格之间使用/隔开，建议写“颜色/净含量”，如“超市同款/125g”,多行之间使用换行符连接
        /// </summary>
        public string spec { get; set; }
        /// <summary>
        /// 69码
        /// </summary>
        public string upc { get; set; }
        /// <summary>
        /// 库存
        /// </summary>
        public string stock { get; set; }
        /// <summary>
        /// 价格，单位是元
        /// </summary>
        public string price { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        public string unit { get; set; }
        /// <summary>
        /// 起送份数
        /// </summary>
        public int min_order_count { get; set; }
        /// <summary>
        /// 条码，必须传入非空值
        /// </summary>
        public string location_code { get; set; }
        /// <summary>
        /// 箱规，格式为：箱规份数-箱规单位，如“20-份”
        /// </summary>
        public string box_num { get; set; }
        /// <summary>
        /// 箱费， 保留两位小数，为了和其他的文档保持一致，所以采用字符串型
        /// </summary>
        public string box_price { get; set; }

        /// <summary>
        /// 阶梯箱规, 格式为：箱规份数-箱规单位，如“20-份”，多组之间使用换行符隔开
        /// </summary>
        /// <example>
        /// 
        /// 50g -50
        /// 100g -60
        /// 200g -70
        /// 
        /// </example>
        public string ladder_box_num { get; set; }
        /// <summary>
        /// 阶梯箱费，保留两位小数，为了和其他的文档保持一致，所以采用字符串型，多组之间使用换行符隔开
        /// </summary>
        /// <example>
        /// 50g
        /// 100g
        /// 200g
        /// </example>
        public string ladder_box_price { get; set; }
        /// <summary>
        /// 商品重量(须在规定的重量位数内)
        /// </summary>
        public long weight { get; set; }
        /// <summary>
        /// 单份商品重量(与weight_unit组合使用，确认多少weight_unit为1份)
        /// </summary>
        public string weight_for_unit { get; set; }
        /// <summary>
        /// 商品重量单位
        /// </summary>
        public string weight_unit { get; set; }
        /// <summary>
        /// 不用于平台接口，但必须传，是否对这个sku进行在售状态的控制
        /// 0：否
        /// 1：是
        /// </summary>
        public int isSellFlag { get; set; } 
        /// <summary>
        /// 限制开售
        /// </summary>
        public bool limit_open_sync_stock_now { get; set; }
    }
}
