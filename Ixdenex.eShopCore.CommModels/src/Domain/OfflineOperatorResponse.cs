namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 线下操作员响应对象
    /// </summary>
    public class OfflineOperatorResponse
    {
        /// <summary>
        /// 操作员编码
        /// </summary>
        public string OperId { get; set; } = string.Empty;

        /// <summary>
        /// 操作员名称
        /// </summary>
        public string OperName { get; set; } = string.Empty;

        /// <summary>
        /// 操作员密码
        /// </summary>
        public string OperPassword { get; set; } = string.Empty;

        /// <summary>
        /// 门店
        /// </summary>
        public string ShopNos { get; set; } = string.Empty;
    }
}
