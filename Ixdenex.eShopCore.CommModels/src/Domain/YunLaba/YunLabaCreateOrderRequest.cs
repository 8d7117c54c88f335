using System;
using System.Collections.Generic;

namespace Ixdenex.eShopCore.CommModels.Domain.YunLaba
{
    /// <summary>
    /// Create-order request with the order time parsed into a DateTime.
    /// </summary>
    public class YunLabaCreateOrderRequestTmp : YunLabaCreateOrderRequest
    {
        public DateTime OrderTime { get; set; }
    }

    /// <summary>
    /// Order pushed by the delivery platform. Snake_case names are the wire field names, so
    /// renaming breaks binding. Prices arrive as two-decimal strings and must be parsed before any
    /// arithmetic.
    /// </summary>
    public class YunLabaCreateOrderRequest
    {
        /// <summary>
        /// 签名 Base64
        /// </summary>
        public string source { get; set; }

        /// <summary>
        /// 在云拉吧系统的门店编号
        /// </summary>
        public string shop_id { get; set; }

        /// <summary>
        /// 提货地址
        /// </summary>
        public string shop_address { get; set; }

        /// <summary>
        /// 商户名
        /// </summary>
        public string shop_name { get; set; }

        /// <summary>
        /// 门店联系电话
        /// </summary>
        public string shop_phone { get; set; }

        /// <summary>
        /// 收货人姓名
        /// </summary>
        public string recipient_name { get; set; }

        /// <summary>
        /// 收货人电话
        /// </summary>
        public string recipient_phone { get; set; }

        /// <summary>
        /// 收货人详细地址
        /// </summary>
        public string recipient_address { get; set; }

        /// <summary>
        /// 纬度
        /// </summary>
        public string recipient_latitude { get; set; }

        /// <summary>
        /// 经度
        /// </summary>
        public string recipient_longitude { get; set; }

        /// <summary>
        /// 订单标识码
        /// </summary>
        public string order_id { get; set; }

        /// <summary>
        /// 创建时间（yyyy-MM-dd HH:mm:ss）
        /// </summary>
        public string created_time { get; set; }

        /// <summary>
        /// 更新时间（yyyy-MM-dd HH:mm:ss）
        /// </summary>
        public string updated_time { get; set; }

        /// <summary>
        /// 订单编号
        /// </summary>
        public int day_seq { get; set; }

        /// <summary>
        /// 总价格（保留两位小数）
        /// </summary>
        public string original_price { get; set; }

        /// <summary>
        /// 商品总数
        /// </summary>
        public int? quantity { get; set; }

        /// <summary>
        /// 实付金额
        /// </summary>
        public string paid_price { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string remarks { get; set; }

        /// <summary>
        /// 订单配送时间秒级时间戳
        /// </summary>
        public int? delivery_time { get; set; }

        /// <summary>
        /// Callback address for status updates.
        /// </summary>
        public string notify_url { get; set; }

        /// <summary>
        /// 订单详情
        /// </summary>
        public List<FoodItem> foods { get; set; }
    }

    /// <summary>
    /// Incoming order wrapped with the tenant and group it belongs to.
    /// </summary>
    public class YunLabaAddOrderQueryRequest
    {
        public string TenantId { get; set; }
        public string GroupId { get; set; }
        public YunLabaCreateOrderRequest request { get; set; }
    }

    /// <summary>
    /// One food line. box_price is an integer while price is a two-decimal string, so the two are
    /// in different forms.
    /// </summary>
    public class FoodItem
    {
        /// <summary>
        /// 餐盒数量
        /// </summary>
        public int? box_num { get; set; }

        /// <summary>
        /// 餐盒价格
        /// </summary>
        public int? box_price { get; set; }

        /// <summary>
        /// 商品名
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 单价（保留两位小数）
        /// </summary>
        public string price { get; set; }

        /// <summary>
        ///  商品数量
        /// </summary>
        public int? quantity { get; set; }
    }
}
