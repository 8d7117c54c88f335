using System;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.UI.Action.Invoice
{
    public class BaseFunction : FunctionBase
    {
        /// <summary>
        /// The button passes its title; the function opens on its tab (UBaseTab).
        /// </summary>
        public BaseFunction(string title) : base(new UBaseTab(), "", title)
        {
        }

        /// <summary>
        /// 用于检查功能条件是否符合 
        /// true：通过检测，false：检测失败
        /// </summary>
        public override bool CheckFunctionState()
        {
            // The feature counts as enabled only while the local Dis_Name option is non-empty.
            return !string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("Dis_Name", ""));
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public override bool CloseFunction(ref string msg)
        {
            DialogResult result = MessageBox.Show((string)"请确认是否关闭 ！", (string)"操作提示", MessageBoxButtons.YesNo);
            // Close runs only after the user confirms; choosing No returns false and leaves msg
            // untouched.
            return result == System.Windows.Forms.DialogResult.Yes &&
                BaseHelper._BaseHelper.Close(ref msg);
        }
    }
}
