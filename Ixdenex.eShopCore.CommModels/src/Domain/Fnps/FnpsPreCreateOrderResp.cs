using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain.Fnps
{
    /// <summary>
    /// Pricing estimate; each goods_infos entry gives one delivery option.
    /// </summary>
    public class FnpsPreCreateOrderResp
    {
        /// <summary>
        /// 预估配送距离	int
        /// </summary>
        public int? distance { get; set; }
        /// <summary>
        /// 预期配送时长	Long
        /// </summary>
        public long? time { get; set; }
        /// <summary>
        /// 配送品类配置表	数组	
        /// </summary>
        public List<FnpsPreCreateOrderOpenpaiGoodsInfo> goods_infos { get; set; }
    }

    /// <summary>
    /// Fee parts in cents, each nullable, so a sum must treat null as 0.
    /// </summary>
    public class FnpsPriceOpenapiDetail
    {
        /// <summary>
        /// 基重价格	Long	
        /// </summary>
        public long? weight_price_cent { get; set; }
        /// <summary>
        /// 动态加压价	Long	
        /// </summary>
        public long? pressure_surchage_cent { get; set; }
        /// <summary>
        /// 高峰时期单	Long	
        /// </summary>
        public long? time_period_surchage_cent { get; set; }
        /// <summary>
        /// 计距价格	Long	
        /// </summary>
        public long? distance_price_cent { get; set; }
        /// <summary>
        /// 津渡费	Long	
        /// </summary>
        public long? river_crossing_surchage_cent { get; set; }
        /// <summary>
        /// 类目单	Long	
        /// </summary>
        public long? category_surchage_cent { get; set; }
        /// <summary>
        /// 临时价格	Long	
        /// </summary>
        public long? temporary_surchage_cent { get; set; }
        /// <summary>
        /// 计价广告价	Long	
        /// </summary>
        public long? order_price_surchage_cent { get; set; }
        /// <summary>
        /// 基价	Long	
        /// </summary>
        public long? start_price_cent { get; set; }
    }

    /// <summary>
    /// t_index_id is meant for pre_create_order_t_index_id on the create request.
    /// </summary>
    public class FnpsPreCreateOrderOpenpaiGoodsInfo
    {
        /// <summary>
        /// 预计送达时间	Long	
        /// </summary>
        public long? predict_delivery_time { get; set; }
        /// <summary>
        /// 是否能加价	Integer	
        /// </summary>
        public int? can_add_tip { get; set; }
        /// <summary>
        /// 不可用原因	String	
        /// </summary>
        public string disable_reason { get; set; }
        /// <summary>
        /// 预估实际支付配送费（单位分）	Long	
        /// </summary>
        public long? actual_delivery_amount_cent { get; set; }
        /// <summary>
        /// 配送时长(分钟)	Integer	
        /// </summary>
        public int? predict_delivery_minutes { get; set; }
        /// <summary>
        /// 预估订单支付配送费（单位分）	Long	
        /// </summary>
        public long? total_delivery_amount_cent { get; set; }
        /// <summary>
        /// 价格详情	FnpsPriceOpenapiDetail	
        /// </summary>
        public FnpsPriceOpenapiDetail price_detail { get; set; }
        /// <summary>
        /// 业务方商品规格id	Long	
        /// </summary>
        public long? base_goods_id { get; set; }
        /// <summary>
        /// 预创建订单编号	String	
        /// </summary>
        public string t_index_id { get; set; }
        /// <summary>
        ///  配送品类Id	Long	
        /// </summary>
        public long? service_goods_id { get; set; }
        /// <summary>
        /// 品类是否可用	Integer	
        /// </summary>
        public int? is_valid { get; set; }
        /// <summary>
        /// 配送品类标语	String	
        /// </summary>
        public string slogan { get; set; }
        /// <summary>
        /// 发货门店/仓库	Long	
        /// </summary>
        public long? warehouse_id { get; set; }
    }
}
