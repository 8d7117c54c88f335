/*
 * Registers a function whose tab is a new ULQBTab. It reports itself available only when the LQB
 * system option has a non-empty value, and closes through LQBHelper once the user confirms.
 */
using System;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.UI.Action.LQB
{
    public class LQBFunction : FunctionBase
    {
        /// <summary>
        /// The button passes its title; the function opens on its tab (ULQBTab).
        /// </summary>
        public LQBFunction(string title) : base(new ULQBTab(), "", title)
        {
        }

        public override bool CheckFunctionState()
        {
            return !string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("LQB", ""));
        }

        public override bool CloseFunction(ref string msg)
        {
            // Answering No returns false without calling CloseLQB, so the function stays open and
            // msg is left untouched.
            if (DialogResult.Yes !=
                MessageBox.Show("是否关闭科研打印程序", "系统提示", MessageBoxButtons.YesNo))
            {
                return false;
            }

            return LQBHelper._LqbHelper.CloseLQB(ref msg);
        }
    }
}
