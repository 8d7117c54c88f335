namespace Ixdenex.eShopCore.CommModels.Domain
{
    /// <summary>
    /// 线下操作员请求对象
    /// </summary>
    public class OfflineOperatorRequest
    {
        /// <summary>
        /// 操作员编号
        /// </summary>
        public string? OperId { get; set; }

        /// <summary>
        /// 操作员名称
        /// </summary>
        public string? OperName { get; set; }

        /// <summary>
        /// 所属角色，多选
        /// </summary>
        public string[]? RoleIds { get; set; }

        /// <summary>
        /// 许用门店，多选
        /// </summary>
        public string? ShopNos { get; set; }
    }
}
