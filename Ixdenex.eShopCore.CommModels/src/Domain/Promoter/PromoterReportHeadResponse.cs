namespace Ixdenex.eShopCore.CommModels.Domain.Promoter
{
    /// <summary>
    /// 推广人员报表头
    /// </summary>
    public class PromoterReportHeadResponse
    {
        /// <summary>
        /// 查询总数
        /// </summary>
        public int Records { get; set; }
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
