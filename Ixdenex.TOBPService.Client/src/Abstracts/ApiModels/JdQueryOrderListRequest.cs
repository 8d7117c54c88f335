using System;

namespace Ixdenex.TOBPService.Client.Abstracts.ApiModels
{
    /// <summary>
    /// Order list query; pageSize is limited to 20 and the start-time range bounds are required.
    /// </summary>
    public class JdQueryOrderListRequest
    {
        /// <summary>
        /// 商家门店id（必填）
        /// </summary>
        public string mch_id { get; set; }
        /// <summary>
        /// Shop the query runs against.
        /// </summary>
        public string shop_id { get; set; } 
        /// <summary>
        /// 页码（必填）
        /// </summary>
        public int pageNo { get; set; }
        /// <summary>
        /// 每页大小 （必填 最大20）
        /// </summary>
        public int pageSize { get; set; }
        /// <summary>
        /// 订单ID
        /// </summary>
        public string orderId { get; set; }
        /// <summary>
        /// 订单开始时间 必填
        /// </summary>
        public DateTime orderStartTime_begin { get; set; }
        /// <summary>
        /// 订单结束时间 必填
        /// </summary>
        public DateTime orderStartTime_end { get; set; }
    }
}
