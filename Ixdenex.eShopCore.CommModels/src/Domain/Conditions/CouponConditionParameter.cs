namespace Ixdenex.eShopCore.CommModels.Domain.Conditions
{
    /// <summary>
    /// 查询优惠券的条件参数
    /// </summary>
    public class CouponConditionParameter : ConditionParameterBase
    {
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string VipCardNo { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        public string MobileNo { get; set; }

        /// <summary>
        /// 使用场景
        /// </summary>
        public CouponUseScene? UseScene { get; set; }

        /// <summary>
        /// 使用操作
        /// </summary>
        public CouponStatus? UseStatus { get; set; }
    }
}
