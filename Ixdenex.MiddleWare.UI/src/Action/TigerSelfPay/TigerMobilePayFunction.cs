/*
 * Wraps the mobile-pay tab as a function that is available only while the TigerMobilePayUrl option
 * is non-empty; closing asks the user first, then hands shutdown to the self-pay helper instance
 * that the self-pay function also uses.
 */
using System;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using TigerSelfPayHelper = Ixdenex.MiddleWare.UI.Action.IxdenexSelfPay.IxdenexSelfPayHelper;

namespace Ixdenex.MiddleWare.UI.Action.TigerSelfPay
{
    public class TigerMobilePayFunction : FunctionBase
    {
        /// <summary>
        /// The button passes its title; the function opens on its tab (UTigerMobilePayTab).
        /// </summary>
        public TigerMobilePayFunction(string title) : base(new UTigerMobilePayTab(), "", title)
        {
        }

        public override bool CheckFunctionState()
        {
            // A missing option falls back to the empty default, so the function reports itself
            // unavailable.
            return string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("TigerMobilePayUrl", "")) == false;
        }

        public override bool CloseFunction(ref string msg)
        {
            if (MessageBox.Show("确定关闭虎语自助收银台?", "操作提示", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                // Any answer other than Yes keeps the function open and leaves msg untouched.
                return false;
            }

            return TigerSelfPayHelper._scbHelper.CloseIxdenexSelfPay(ref msg);
        }
    }
}
