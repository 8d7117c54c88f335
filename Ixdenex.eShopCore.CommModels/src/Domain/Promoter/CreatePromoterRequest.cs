namespace Ixdenex.eShopCore.CommModels.Domain.Promoter
{
    /// <summary>
    /// 创建推广人员
    /// </summary>
    public class CreatePromoterRequest
    {
        /// <summary>
        /// 门店推广人员Id
        /// </summary>
        public string OfflineUserId { get; set; }
        /// <summary>
        /// 线上推广人员Id
        /// </summary>
        public string OnlineUserId { get; set; }
    }
}
