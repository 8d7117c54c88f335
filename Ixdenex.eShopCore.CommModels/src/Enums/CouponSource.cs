using System.ComponentModel;

namespace Ixdenex.eShopCore.CommModels.Enums
{
    /// <summary>
    /// Artificial is 0, so an unset source reads as manual issue. The Description texts are display
    /// labels and can say more than the summaries, as FirstRegister's label also covers binding.
    /// Sources 3 to 5 are daily, weekly and monthly claims, matching Day, Week and Month in
    /// LimitFactorType by meaning, though those use 1 to 3.
    /// </summary>
    public enum CouponSource
    {
        /// <summary>
        /// 人工发放
        /// </summary>
        [Description("人工发放")]
        Artificial = 0,
        /// <summary>
        /// 注册
        /// </summary>
        [Description("首次注册或绑定赠送")]
        FirstRegister = 1,
        /// <summary>
        /// 积分兑换
        /// </summary>
        [Description("积分兑换")]
        IntegralExchange = 2,
        /// <summary>
        /// 每日领取
        /// </summary>
        [Description("每日领券")]
        EveryDayReceive = 3,
        /// <summary>
        /// 每周领取
        /// </summary>
        [Description("每周领券")]
        EveryWeekReceive = 4,
        /// <summary>
        /// 每月领取
        /// </summary>
        [Description("每月领券")]
        EveryMonthReceive = 5,
        /// <summary>
        /// 储值充值
        /// </summary>
        [Description("储值充值赠送")]
        StoredRecharge = 6,
        /// <summary>
        /// 分享赠送
        /// </summary>
        [Description("分享赠送")]
        ShareReward = 7,
        /// <summary>
        /// 线上购买赠券
        /// </summary>
        [Description("线上购买")]
        OnLineBuy = 8,

        /// <summary>
        /// 抽奖赠送
        /// </summary>
        [Description("抽奖活动")]
        PrizeDraw = 9,  //是用优惠券做为抽奖奖品

        /// <summary>
        /// 生日赠送
        /// </summary>
        [Description("生日赠券")]
        BirthdayGive = 10,
        /// <summary>
        /// 自动赠送
        /// </summary>
        [Description("自动赠券")]
        AutoGive = 11
    }
}
