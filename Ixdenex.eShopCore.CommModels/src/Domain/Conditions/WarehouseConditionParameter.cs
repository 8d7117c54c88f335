namespace Ixdenex.eShopCore.CommModels.Domain.Conditions
{
    /// <summary>
    /// 查询仓库的条件参数
    /// </summary>
    public class WarehouseConditionParameter: ConditionParameterBase
    {
        /// <summary>
        /// 门店编码
        /// </summary>
        public string ShopNo { get; set; }

        /// <summary>
        /// 仓库编号
        /// </summary>
        public string WarehouseNo { get; set; }

        /// <summary>
        /// 仓库名称
        /// </summary>
        public string WarehouseName { get; set; }

        /// <summary>
        /// 启用状态
        /// </summary>
        public bool? Enabled { get; set; }
    }
}
