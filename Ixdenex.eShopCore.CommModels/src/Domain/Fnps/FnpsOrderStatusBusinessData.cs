using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain.Fnps
{
    /// <summary>
    /// Order status callback payload; the id fields are longs and overflow int.
    /// </summary>
    public class FnpsOrderStatusBusinessData
    {

        /// <summary>
        /// 订单ID	long
        /// </summary>
        public long order_id { get; set; }



        /// <summary>
        ///  配送平台编号
        /// </summary>

        public string app_id { get; set; }

        /// <summary>

        /// 平台合作方订单号，若UE传过来即为UE生成的订单、若服务商传过来即为服务商生成的订单	
        /// </summary>
        public string partner_order_code { get; set; }
        /// <summary>
        /// 订单状态	int
        /// </summary>
        public int order_status { get; set; }
        /// <summary>
        /// 骑手ID	long
        /// </summary>
        public long? carrier_driver_id { get; set; }
        /// <summary>
        /// 骑手实时位置	String
        /// </summary>
        public string carrier_lat { get; set; }
        /// <summary>
        /// 骑手实时位置	String
        /// </summary>
        public string carrier_lng { get; set; }
        /// <summary>
        /// 骑手姓名	String
        /// </summary>
        public string carrier_driver_name { get; set; }
        /// <summary>
        /// 骑手电话（虚拟号）	
        /// </summary>
        public string carrier_driver_phone { get; set; }

        /// <summary>
        /// 异常信息，异常状态时有逻辑意义	
        /// </summary>
        public string description { get; set; }

        /// <summary>
        /// 错误码	String
        /// </summary>
        public string error_code { get; set; }
        /// <summary>
        /// 错误场景	String
        /// </summary>
        public string error_scene { get; set; }
        /// <summary>
        /// 错误详情	String
        /// </summary>
        public string detail_description { get; set; }
        /// <summary>
        /// 推送订单时间	Long
        /// </summary>
        public long? push_time { get; set; }
        /// <summary>
        /// 是否正在调度	Integer
        /// </summary>
        public int? transfer { get; set; }
        /// <summary>
        /// 意图aipCode标准描述
        /// </summary>
        public string apiCode { get; set; }
        /// <summary>
        /// 意图码描述是否成功(该description非上面description)
        /// </summary>
        public string apiMsg { get; set; }

        /// <summary>
        /// 妥投照片	数组
        /// </summary>
        public List<string> complete_pics { get; set; } 

        /// <summary>
        /// 0 异常单 1正常单
        /// </summary>
        public int? state { get; set; }

        /// <summary>
        /// 无人机配送订单id
        /// </summary>
        public long? shipping_order_id { get; set; }

        /// <summary>
        /// 无人机子订单订单id 配送途中被打击可能会呼叫常规运力退回商家。此值包含退货子单。
        /// </summary>
        public long? reverse_shipping_order_id { get; set; }
    }
}
