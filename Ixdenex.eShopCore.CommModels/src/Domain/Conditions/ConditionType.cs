namespace Ixdenex.eShopCore.CommModels.Domain.Conditions
{
    /// <summary>
    /// 条件类型
    /// </summary>
    public enum ConditionType
    {
        /// <summary>
        /// 常规条件，供查询、返回数据时使用
        /// </summary>
        General = 0,
        /// <summary>
        /// 打印条件, 供打印时的条件查询使用
        /// </summary>
        Print = 1
    }
}
