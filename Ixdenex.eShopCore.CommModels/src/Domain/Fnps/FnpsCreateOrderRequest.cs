using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain.Fnps
{
    public class FnpsOrderItem
    {
        /// <summary>
        /// 物品重量(kg)，根据具体业务要求选填
        /// </summary>
        public double goods_weight { get; set; }

        /// <summary>
        /// 物品实际金额(单位分)，根据具体业务要求选填
        /// </summary>
        public long item_actual_amount_cent { get; set; }

        /// <summary>
        /// 物品原价(单位分) ，非必填
        /// </summary>
        public long item_amount_cent { get; set; }

        /// <summary>
        /// 物品备注，非必填
        /// </summary>
        public string item_remark { get; set; }



        /// <summary>
        /// 配送物品id , 非药品配送时必传
        /// </summary>
        
        public string item_id { get; set; }


        /// <summary>
        /// 配送物品名	String	
        /// </summary>
        
        public string item_name { get; set; }


        /// <summary>
        /// 配送物品个数	Integer	
        /// </summary>
        
        public int? item_size { get; set; }

        /// <summary>
        /// 物品数量	Integer	是
        /// </summary>
        public int? item_quantity { get; set; }
    }

    /// <summary>
    /// Order creation payload. The money fields are in cents, e.g. 1500 is 15.00; times are longs,
    /// in milliseconds on the envelope timestamp.
    /// </summary>
    public class FnpsCreateOrderRequest
    {





        /// <summary>
        ///拿货码		Integer	 
        /// </summary>

        public int? fetch_code { get; set; }


        /// <summary>
        /// 收货人备用手机号（联系人电话），注意隐私保护
        /// </summary>

        public string receiver_second_phone { get; set; }

        /// <summary>
        ///  业务方订单id	String	
        /// </summary>

        public string order_source_order_id { get; set; }

        /// <summary>
        /// 请求定位来源		Integer	
        /// </summary>

        public int? position_source { get; set; }

        /// <summary>
        /// 发货门店/仓库	Long	
        /// </summary>

        public long? warehouse_id { get; set; }

        /// <summary>
        /// 送达时间		Long	
        /// </summary>

        public long? require_receive_time { get; set; }

        /// <summary>
        /// 特殊运力使用，非必要。用户指定对应配送服务的额外商品id
        /// </summary>

        public List<long> appoint_extra_goods_ids { get; set; }

        /// <summary>
        /// 配送联系人的姓名 , 配送物品取件人
        /// </summary>
        

        public string transport_name { get; set; }

        /// <summary>
        /// 商家地址	String(128)	
        /// </summary>

        public string transport_address { get; set; }

        /// <summary>
        /// 取件时间(下单时间-取件时间不能少于15分钟) , 预约下单支持，设置时间为业务逻辑上必要的时间
        /// </summary>

        public long? expect_fetch_time { get; set; }

        /// <summary>
        /// 业务方商品规格id	整数	
        /// </summary>
        
        public long? base_goods_id { get; set; }

        /// <summary>
        /// 小费(单位分)   
        /// </summary>
        
        public long? order_tip_amount_cent { get; set; }

        /// <summary>
        /// 取件人维度的纬度	String(24)	
        /// </summary>
        public double? transport_latitude { get; set; }

        /// <summary>
        /// 订单下单时间	Long	
        /// </summary>
        public long order_add_time { get; set; }

        /// <summary>
        /// 订单来源
        /// </summary>
        public string order_source { get; set; }

        /// <summary>
        /// 商品总额(分) 	int	
        /// </summary>
        
        public long goods_total_amount_cent { get; set; }

        /// <summary>
        /// 商品实际支付总额(分)
        /// </summary>

        public long goods_actual_amount_cent { get; set; }

        /// <summary>
        /// 取件人维度的电话	String(24)	
        /// </summary>
        
        public string customer_ext_tel { get; set; }

        /// <summary>
        /// 订单异常的终止码（详见配送常量枚举类 CancelCode）	
        /// </summary>
        
        public int? cancel_code { get; set; }

        /// <summary>
        /// 取件人维度的电话	String(24)	
        /// </summary>
        
        public string transport_tel { get; set; }

        /// <summary>
        /// 预创建订单返回的索引id(UE方),用于关联前期订单信息，防止修改	
        /// </summary>
        public string pre_create_order_t_index_id { get; set; }

        /// <summary>
        /// 订单类型 必需 0 及时单 1 预约单	
        /// </summary>
        
        public int order_type { get; set; }

        /// <summary>
        /// 门店id
        /// </summary>
        
        public long? chain_store_id { get; set; }

        /// <summary>
        /// 订单备注	
        /// </summary>
        
        public string order_remark { get; set; }

        /// <summary>
        /// 物品总重量(kg)，根据具体业务要求选填	
        /// </summary>
        public double goods_weight { get; set; }

        /// <summary>
        /// 配送费实际价格(单位分) 配送中取消订单为0， 否则大于0 	
        /// </summary>
        
        public long? actual_delivery_amount_cent { get; set; }

        /// <summary>
        /// 是否使用优惠券 更多优惠 	
        /// </summary>
        
        public byte? use_cupon { get; set; }

        /// <summary>
        /// 物品数量	
        /// </summary>
        
        public int? goods_count { get; set; }

        /// <summary>
        /// 取件人维度的精度	String(24)	
        /// </summary>
        
        public double? transport_longitude { get; set; }

        /// <summary>
        /// 门店编码必须 同一配送主体下一个门店编码只能有一个点位	String	
        /// </summary>
        
        public string out_shop_code { get; set; }

        /// <summary>
        /// 业务方服务规格id	整数	
        /// </summary>
        public long? service_goods_id { get; set; }

        /// <summary>
        /// 收货人地址
        /// </summary>
        
        public string receiver_address { get; set; } = string.Empty;

        /// <summary>
        ///  业务方流水号，退款时使用	
        /// </summary>

        public string serial_number { get; set; } = string.Empty;

        /// <summary>
        /// 收货人姓名、需要加密	
        /// </summary>

        public string receiver_name { get; set; } = string.Empty;

        /// <summary>
        /// 订单的物品信息  	
        /// </summary>

        public List<FnpsOrderItem> goods_item_list { get; set; } = new List<FnpsOrderItem>();

        /// <summary>
        /// 业务方订单号，若UE传过来即为UE生成的订单、若服务商传过来即为服务商生成的订单	
        /// </summary>

        public string partner_order_code { get; set; } = string.Empty;
        /// <summary>
        /// 收货人联系方式，注意隐私保护	
        /// </summary>

        public string receiver_primary_phone { get; set; } = string.Empty;
        /// <summary>
        /// 收货人纬度
        /// </summary>
        public double receiver_latitude { get; set; }
        /// <summary>
        /// 收货人经度
        /// </summary>
        public double receiver_longitude { get; set; }


        /// <summary>
        /// 需要通过写核销码创建单
        /// </summary>
        public int? write_off_code { get; set; }

    }
}
