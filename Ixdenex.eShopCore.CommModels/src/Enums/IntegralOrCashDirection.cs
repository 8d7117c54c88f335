/*
 * Reasons for a points or cash movement, each labelled through a Display Name. Values are explicit
 * and scattered (2–4, 6, 7, 10–15, 20, 21), and there is no 0 member, so an unset value matches
 * nothing.
 */
namespace Ixdenex.eShopCore.CommModels.Enums
{
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Declaration order differs from numeric order. Enum.GetValues lists members by value, so
    /// ShareRewardA and ShareRewardB, declared first, come out last after StoredRecharge.
    /// </summary>
    public enum IntegralOrCashDirection
    {
        [Display(Name="分享奖励A")]
        ShareRewardA = 20,
        [Display(Name="分享奖励B")]
        ShareRewardB = 21,
        
        [Display(Name="赠送方案")]
        IntegralOrCashGiveScheme = 10,

        [Display(Name="签到送积分")]
        SignInGiveIntegral = 11,

        [Display(Name="积分兑换商品")]
        ExchangeItem = 12,

        [Display(Name="活动抽奖")]
        GiveForLottery = 13,

        [Display(Name="积分兑活动")]
        IntegralExchangeLottery = 14,

        [Display(Name="充值送积分")]
        StoredRecharge = 15,

        /// <summary>
        /// 积分转赠送余额
        /// </summary>
        [Display(Name="积分转储值")]
        IntegralExchangeCash = 3,

        /// <summary>
        /// 积分兑换优惠券
        /// </summary>
        [Display(Name="积分兑换电子券")]
        IntegralExchangeCoupon = 6,
        
        /// <summary>
        /// 赠送邀请人积分
        /// </summary>
        [Display(Name = "赠送邀请人积分")]
        GiveIntegralToInviter = 7,

        /// <summary>
        /// 积分奖励
        /// </summary>
        [Display(Name="积分奖励")]
        IntegralReward = 2,

        /// <summary>
        /// 积分付款
        /// </summary>
        [Display(Name="积分付款")]
        IntegralPay = 4,
    }
}
