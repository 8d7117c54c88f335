/*
 * Connects the Douyin coupon feature to FunctionBase: the on/off check and the shutdown both go
 * through DouyinCouponConfigLoader.Instance.
 */
using System;
using System.Windows.Forms;
using Ixdenex.Global;
using Tiger.Utility;
using Tiger.Utility.Product;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.UI.Action.DouyinCoupon;

namespace Ixdenex.MiddleWare.UI.Action.DouyinCoupon
{
    /// <summary>
    /// 抖音小程序功能
    /// </summary>
    public class DouyinCouponFunction : FunctionBase
    {
        /// <summary>
        /// The button passes its title; the function opens on its tab (DouyinCouponTab).
        /// </summary>
        public DouyinCouponFunction(string title) : base(new DouyinCouponTab(), "", title)
        {
        }

        public override bool CheckFunctionState()
        {
            return DouyinCouponConfigLoader.Instance.GetStatus();
        }

        public override bool CloseFunction(ref string msg)
        {
            // Disabling wipes the stored configuration, so it runs only after the user answers
            // Yes; No returns false and leaves msg unchanged.
            if (MessageBox.Show("抖音小程序关闭后，已配置的抖音小程序信息将被清空，现在关闭抖音小程序吗?", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // On success msg is set to null; on failure it holds the database error text.
                return DouyinCouponConfigLoader.Instance.Disable(out msg);
            }

            return false;
        }
    }
}
