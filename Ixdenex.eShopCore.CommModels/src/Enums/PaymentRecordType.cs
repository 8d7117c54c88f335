/*
 * Payment record categories starting at 0. Each member shared with PaySourceType is one lower here
 * (Order is 0 versus 1), except WholesaleCP, which is 8 in both, so a numeric cast between them
 * mismatches.
 */
using System.ComponentModel;

namespace Ixdenex.eShopCore.CommModels.Enums
{
    /// <summary>
    /// 支付记录类型
    /// </summary>
    public enum PaymentRecordType
    {
        [Description("订单支付")]
        Order = 0,

        [Description("储值卡充值")]
        SavingCardRecharge = 1,

        [Description("会员卡续费")]
        VipCardRenew = 2,

        [Description("会员卡升级")]
        VipCardUpgrade = 3,

        [Description("批发订金")]
        WholesaleDeposit = 4,

        [Description("电子券订单支付")]
        DzqOrder = 5,

        /// <summary>
        /// Only member without a Description attribute.
        /// </summary>
        WholesaleCP = 8
    }
}
