namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 线下操作员登陆响应对象
    /// </summary>
    public class OfflineOperatorLoginResponse
    {
        /// <summary>
        /// 操作员名称
        /// </summary>
        public string OperName { get; set; } = string.Empty;

        /// <summary>
        /// 操作员门店
        /// </summary>
        public string[]? ShopNos { get; set; }
    }
}
