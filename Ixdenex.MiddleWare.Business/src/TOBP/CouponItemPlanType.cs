using System.ComponentModel;

namespace Ixdenex.MiddleWare.Business.TOBP {
    /// <summary>
    /// 券包优惠项目类型
    /// </summary>
    public enum CouponItemPlanType {
        /// <summary>
        /// N选x模式，只需符合num选1
        /// </summary>
        [Description("N选X模式")]
        XOfN,

        /// <summary>
        /// 组合模式，要符合全部num指定金额
        /// </summary>
        [Description("组合模式")]
        CombinedItems,

        /// <summary>
        /// 混合模式
        /// </summary>
        [Description("混合模式")]
        Mixed,

        // The names the window's coupon plan screens use.
        [Description("N选X模式")]
        XOfNItem = XOfN,
        [Description("组合模式")]
        CombineItem = CombinedItems,
        [Description("组合模式")]
        Combine = CombinedItems,
        [Description("混合模式")]
        CombineAndXOfNItem = Mixed
    }
}
