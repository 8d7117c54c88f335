using System;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.UI.Action.LQB
{
    public class LQBFunction : FunctionBase
    {
        public override bool CheckFunctionState()
        {
            // A missing or empty LQB option means the function counts as disabled.
            return !string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("LQB", ""));
        }

        public override bool CloseFunction(ref string msg)
        {
            if (DialogResult.Yes !=
                MessageBox.Show("是否关闭科研打印程序", "系统提示", MessageBoxButtons.YesNo))
            {
                // Declining leaves msg untouched.
                return false;
            }

            return LQBHelper._LqbHelper.CloseLQB(ref msg);
        }
    }
}
