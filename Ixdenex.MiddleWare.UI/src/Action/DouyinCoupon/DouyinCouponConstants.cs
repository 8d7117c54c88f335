using System.Drawing;

namespace Ixdenex.MiddleWare.UI.Action.DouyinCoupon
{
    /// <summary>Display settings of the coupon plan screens.</summary>
    internal static class DouyinCouponConstants
    {
        /// <summary>The colour of an item code whose name is known (unknown ones show red).</summary>
        public static readonly Color SHOW_COLOR = SystemColors.WindowText;
    }
}
