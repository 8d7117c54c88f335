using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels.Domain.UUPT
{
    /// <summary>
    /// 第三方物流蓝牛三方API接口-UU跑腿下单实体
    /// </summary>
    public class AddUUPTOrderRequest
    {
        /// <summary>
        /// UU跑腿API的配置信息
        /// </summary>

        public TenantUUPTOption tenantUUPTOption { get; set; }

        /// <summary>
        /// 订单编号
        /// </summary>
        public string origin_id { get; set; }

        /// <summary>
        /// 发单来源
        /// </summary>
        public string from_address { get; set; }

        /// <summary>
        /// 收货人地址
        /// </summary>
        public string to_address { get; set; }

        /// <summary>
        /// 城市名称
        /// </summary>
        public string city_name { get; set; }

        /// <summary>
        /// 发货地纬度
        /// </summary>
        public string from_lat { get; set; }

        /// <summary>
        /// 发货地经度
        /// </summary>
        public string from_lng { get; set; }

        /// <summary>
        /// 收件人纬度
        /// </summary>
        public string to_lat { get; set; }

        /// <summary>
        /// 收货人经度
        /// </summary>
        public string to_lng { get; set; }

        /// <summary>
        /// 收货人
        /// </summary>
        public string receiver { get; set; }

        /// <summary>
        /// 收货人电话
        /// </summary>
        public string receiver_phone { get; set; }

        /// <summary>
        /// 门店取货码
        /// </summary>
        public string shortordernum { get; set; }
    }
}
