/*
 * Wraps the coupon tab as a function whose state comes from the config loader singleton, and which
 * closes only after the user confirms and the loader disables it.
 */
using System;
using System.Windows.Forms;
using Ixdenex.MiddleWare.UI.Action;

namespace Ixdenex.MiddleWare.UI.Action.KuaishouCoupon
{
    internal class KuaishouCouponFunction : FunctionBase
    {
        /// <summary>
        /// The button passes its title; the function opens on its tab (KuaishouCouponTab).
        /// </summary>
        public KuaishouCouponFunction(string title) : base(new KuaishouCouponTab(), "", title)
        {
        }

        public override bool CheckFunctionState()
        {
            return KuaishouCouponConfigLoader.Instance.GetStatus();
        }

        public override bool CloseFunction(ref string msg)
        {
            // The && short-circuits, so choosing No skips Disable, leaves msg untouched and
            // returns false; choosing Yes returns Disable's result and message.
            return MessageBox.Show(KuaishouCouponMessage.CreateNOMsg(), KuaishouCouponMessage.AskMsg, MessageBoxButtons.YesNo) == DialogResult.Yes &&
                KuaishouCouponConfigLoader.Instance.Disable(out msg);
        }
    }
}
