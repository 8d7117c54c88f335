using System.ComponentModel;

namespace Ixdenex.eShopCore.CommModels.Enums
{
    /// <summary>
    /// 分享要素类型
    /// </summary>
    public enum ShareFactorType
    {
        /// <summary>
        /// 人数
        /// </summary>
        [Description("人数")]
        PeopleNum,
        /// <summary>
        /// 单数
        /// </summary>
        [Description("单数")]
        OrderNum,
        /// <summary>
        /// 金额
        /// </summary>
        [Description("金额")]
        OrderAmount
    }
}
