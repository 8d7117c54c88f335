/*
 * Exposes scan-code buying as a tabbed function. It counts as open whenever the ScanCodeSet system
 * option is non-empty. Closing it asks the user first, then hands off to the shared helper.
 */
using System;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.UI.Action.WechatScanCodeBuy
{
    public class ScanCodeBuyFunction : FunctionBase
    {
        /// <summary>
        /// The button passes its title; the function opens on its tab (UScanCodeBuyTab).
        /// </summary>
        public ScanCodeBuyFunction(string title) : base(new UScanCodeBuyTab(), "", title)
        {
        }

        public override bool CheckFunctionState()
        {
            var scanCodeSet = GlobalHelper._Global.GetSysOptionValue("ScanCodeSet", "");
            var isOpen = !string.IsNullOrEmpty(scanCodeSet);
            return isOpen;
        }

        public override bool CloseFunction(ref string msg)
        {
            var diaRs = MessageBox.Show("确定要关闭扫码购吗？", "提示", MessageBoxButtons.YesNo);
            // Short-circuit: if the user picks No, the helper is not called and msg is left
            // untouched.
            return (diaRs == DialogResult.Yes) && ScanCodeBuyHelper._scbHelper.CloseScanCodeBuy(ref msg);
        }
    }
}
