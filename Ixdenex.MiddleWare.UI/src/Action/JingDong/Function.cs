using System;
using Ixdenex.MiddleWare.Business;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.JingDong
{
    /// <summary>
    /// 菜单是否已经启用
    /// </summary>
    public class Function : FunctionBase
    {
        /// <summary>
        /// The button passes its title; the function opens on its tab (UTab).
        /// </summary>
        public Function(string title) : base(new UTab(), "", title)
        {
        }

        /// <summary>
        /// 菜单是否可以开启
        /// true=可以开启，false=无法开启
        /// </summary>
        /// <returns></returns>
        public override bool CheckFunctionState()
        {
            // The function is available only when the cloud payment key is set; an empty value and
            // a missing one both count as unset.
            if (string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue(OptionMaintain.SYSPARA_CLOUD_PAY_KEY, "")) == true)
                return false;
            return true;
        }
        /// <summary>
        /// 关闭菜单
        /// </summary>
        /// <returns></returns>
        public override bool CloseFunction(ref string msg)
        {
            // Closing needs explicit confirmation. Choosing No returns false and leaves msg
            // unchanged.
            if (MessageBox.Show("确定要关闭吗？","提示",MessageBoxButtons.YesNo)==DialogResult.Yes)
            {
                return Helper._Helper.Close(ref msg);
            }
            return false;
        }
    }
}
