namespace Ixdenex.eShopCore.CommModels.Domain.Conditions
{
    /// <summary>
    /// 扩展查询条件
    /// </summary>
    public abstract class ConditionParameterExtendBase: ConditionParameterBase
    {
        /// <summary>
        /// 查询类型
        /// </summary>
        public ConditionType? ConditionType { get; set; }
    }
}
