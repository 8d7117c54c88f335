using System;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.UI.Action.TigerSelfPay
{
    public class TigerSelfPayFunction : FunctionBase
    {
        public override bool CheckFunctionState()
        {
            // Enabled only when the TigerSelfPayURL option is non-empty; note the key casing
            // differs from TigerMobilePayUrl.
            return string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("TigerSelfPayURL", "")) == false;
        }

        /// <summary>
        /// Declining the confirmation returns false and leaves msg unchanged.
        /// </summary>
        public override bool CloseFunction(ref string msg)
        {
            if (MessageBox.Show("确定关闭虎语自助收银台?", "操作提示", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return false;
            }

            return TigerSelfPayHelper._scbHelper.CloseTigerSelfPay(ref msg);
        }
    }
}
