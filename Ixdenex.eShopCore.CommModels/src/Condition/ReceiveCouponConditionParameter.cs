using Ixdenex.eShopCore.CommModels.Domain.Conditions;
using Ixdenex.eShopCore.CommModels.Enums;

namespace Ixdenex.eShopCore.CommModels.Condition
{
    /// <summary>
    /// 领取优惠券条件参数
    /// </summary>
    public class ReceiveCouponConditionParameter : ConditionParameterBase
    {
        /// <summary>
        /// 优惠券标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 优惠券标识符
        /// </summary>
        public string CouponId { get; set; }
        /// <summary>
        /// 领取形式|自动领取/手动领取/兑换
        /// </summary>
        public ReceiveType? ReceiveType { get; set; }
    }
}
