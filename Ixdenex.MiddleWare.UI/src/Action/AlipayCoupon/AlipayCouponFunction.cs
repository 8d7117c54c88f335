/*
 * Plugs the Alipay coupon feature into the function framework: it opens on its own tab, takes its
 * state from the config loader, and asks the user before closing it.
 */
using System;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.UI.Action.AlipayCoupon
{
    class AlipayCouponFunction : FunctionBase
    {
        /// <summary>
        /// The button passes its title; the function opens on its tab (AlipayCouponTab).
        /// </summary>
        public AlipayCouponFunction(string title) : base(new AlipayCouponTab(), "", title)
        {
        }

        public override bool CheckFunctionState()
        {
            return AlipayCouponConfigLoader.Instance.GetStatus();
        }

        public override bool CloseFunction(ref string msg)
        {
            // Only a Yes answer disables the feature; No returns false and leaves msg unchanged.
            if (DialogResult.Yes == MessageBox.Show("关闭支付宝优惠券接入 ？", "关闭", MessageBoxButtons.YesNo))
            {
                return AlipayCouponConfigLoader.Instance.Disable(out msg);
            }
            return false;
        } 
    }
}
