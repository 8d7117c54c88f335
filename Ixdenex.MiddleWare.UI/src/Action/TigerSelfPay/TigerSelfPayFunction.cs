/*
 * Wraps the self-pay tab as a function gated on a non-empty TigerSelfPayURL option; after a Yes/No
 * confirmation, closing delegates to the same helper instance the mobile-pay function uses.
 */
using System;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using TigerSelfPayHelper = Ixdenex.MiddleWare.UI.Action.IxdenexSelfPay.IxdenexSelfPayHelper;

namespace Ixdenex.MiddleWare.UI.Action.TigerSelfPay
{
    public class TigerSelfPayFunction : FunctionBase
    {
        /// <summary>
        /// The button passes its title; the function opens on its tab (UTigerSelfPayTab).
        /// </summary>
        public TigerSelfPayFunction(string title) : base(new UTigerSelfPayTab(), "", title)
        {
        }

        public override bool CheckFunctionState()
        {
            // The option key is spelled TigerSelfPayURL here and TigerMobilePayUrl in the
            // mobile-pay function.
            return string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("TigerSelfPayURL", "")) == false;
        }

        public override bool CloseFunction(ref string msg)
        {
            if (MessageBox.Show("确定关闭虎语自助收银台?", "操作提示", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                // Declining the prompt cancels the close before the helper is reached.
                return false;
            }

            // The helper's result decides whether the close succeeds, and any message it sets is
            // passed back through msg.
            return TigerSelfPayHelper._scbHelper.CloseIxdenexSelfPay(ref msg);
        }
    }
}
