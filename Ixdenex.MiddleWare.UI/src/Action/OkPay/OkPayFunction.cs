/*
 * Builds a function whose tab and address are created once and shared by all instances; it is
 * available only when Pid_suffix is set, and closing needs user confirmation.
 */
using System;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.UI.Action.OkPay
{
    public class OkPayFunction : FunctionBase
    { 
        private static OkPayTab tab_ = null;

        private static string url_;

        private string tilte_;

        static OkPayFunction()
        {
            tab_ = new OkPayTab();
            // A new Guid is appended once per process, so every instance shares the same address.
            url_ = "http://pay.example:8181/?t=" + Guid.NewGuid();
        }

        public OkPayFunction(string title) : base(tab_, url_, title)
        {
            tilte_ = title;
        }

        public override bool CheckFunctionState()
        {
            string pidSuffix = GlobalHelper._Global.GetSysOptionValue("Pid_suffix", "");
           
            // The empty default makes a missing option count as unset.
            if (string.IsNullOrEmpty(pidSuffix))
                return false;
            return true;
        }

        public override bool CloseFunction(ref string msg)
        {
            var result = MessageBox.Show("确定要关闭账户收款管理么？", "警告", MessageBoxButtons.YesNo);
            // Answering No returns false without calling the helper, leaving msg unchanged.
            if (result == DialogResult.Yes)
            {
                return OkPayHelper._OkPayHelper.Close(ref msg);
            }
            return false;
        }

    }
}
