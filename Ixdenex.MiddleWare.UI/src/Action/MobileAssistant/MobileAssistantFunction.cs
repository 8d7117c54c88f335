/*
 * Wraps the mobile assistant tab as a function that is available only when the system option
 * "MobileAssistant" is non-empty, and whose closing asks the user to confirm before handing the
 * database work to MobileAssistantHelper.
 */
using System;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.UI.Action.MobileAssistant
{
    public class MobileAssistantFunction : FunctionBase
    {
        /// <summary>
        /// The button passes its title; the function opens on its tab (UMobileAssistantTab).
        /// </summary>
        public MobileAssistantFunction(string title) : base(new UMobileAssistantTab(), "", title)
        {
        }

        public override bool CheckFunctionState()
        {
            return !string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("MobileAssistant",""));
        }


        public override bool CloseFunction(ref string msg)
        {
            // Short-circuit: a No answer returns false without touching the database, so msg stays
            // unchanged.
            if (MessageBox.Show("是否确认要关闭应用工具?", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Yes && MobileAssistantHelper._MobileAssistantHelper.CloseMobileAssistant(ref msg))
                return true;
            return false;
        }
    }
}
