using System;

namespace Ixdenex.eShopCore.CommModels.Domain.Promoter
{
    /// <summary>
    /// 推广人员档案
    /// </summary>
    public class QueryPromoterResponse
    {
        /// <summary>
        /// Id
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 门店推广人员Id
        /// </summary>
        public string OfflineUserId { get; set; }
        /// <summary>
        /// 门店推广人员
        /// </summary>
        public string OfflineUserName { get; set; }
        /// <summary>
        /// 线上推广人员Id
        /// </summary>
        public string OnlineUserId { get; set; }
        /// <summary>
        /// 线上推广人员
        /// </summary>
        public string OnlineUserName { get; set; }
        /// <summary>
        /// 线上推广人员电话
        /// </summary>
        public string OnlineUserPhone { get; set; }
        /// <summary>
        /// 可用状态
        /// </summary>
        public bool StateFlag { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }
    }
}
