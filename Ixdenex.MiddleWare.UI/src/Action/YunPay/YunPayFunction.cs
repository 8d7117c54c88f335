using System;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.UI.Action.YunPay
{
    public class YunPayFunction : FunctionBase
    {
        /// <summary>
        /// The button passes its title; the function opens on its tab (UYunPayTab).
        /// </summary>
        public YunPayFunction(string title) : base(new UYunPayTab(), "", title)
        {
        }

        /// <summary>
        /// 检查功能是否开启
        /// </summary>
        public override bool CheckFunctionState()
        {
            // The feature counts as enabled only when the YunPayKey option is non-empty.
            return !string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("YunPayKey", ""));
        }

        /// <summary>
        /// 关闭功能
        /// </summary>
        public override bool CloseFunction(ref string msg)
        {
            // CloseYunPay runs only after the user answers Yes; No returns false and leaves msg
            // unchanged.
            return MessageBox.Show("是否要关闭当前服务？","操作提醒",MessageBoxButtons.YesNo) == DialogResult.Yes
                && YunPayHelper._YunPayHelper.CloseYunPay(ref msg);
        }

    }
}
