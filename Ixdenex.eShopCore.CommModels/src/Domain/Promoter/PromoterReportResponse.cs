namespace Ixdenex.eShopCore.CommModels.Domain.Promoter
{
    /// <summary>
    /// 推广人员报表
    /// </summary>
    public class PromoterReportResponse
    {
        /// <summary>
        /// 门店推广人员Id
        /// </summary>
        public string OfflineUserId { get; set; }
        /// <summary>
        /// 门店推广人员
        /// </summary>
        public string OfflineUserName { get; set; }
        /// <summary>
        /// 人数统计
        /// </summary>
        public int Total { get; set; }
        /// <summary>
        /// 消费金额
        /// </summary>
        public decimal OrderAmount { get; set; }
    }
}
