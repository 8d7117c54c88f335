using Ixdenex.eShopCore.CommModels.Domain.Conditions;

namespace Ixdenex.eShopCore.CommModels.Domain.Promoter
{
    /// <summary>
    /// 推广人员档案查询条件
    /// </summary>
    public class PromoterConditionParameter : ConditionParameterBase
    {
        /// <summary>
        /// 创建者
        /// </summary>
        public string OperId { get; set; }
        /// <summary>
        /// 可用状态
        /// </summary>
        public bool? StateFlag { get; set; }
    }
}
