using System;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.UI.Action.MaShangFangXin
{
    /// <summary>
    /// 码上放心对帐功能类
    /// </summary>
    public class MaShangFangXinFunction : FunctionBase
    {
        /// <summary>
        /// The button passes its title; the function opens on its tab (UMaShangFangXinTab).
        /// </summary>
        public MaShangFangXinFunction(string title) : base(new UMaShangFangXinTab(), "", title)
        {
        }

        /// <summary>
        /// 校验功能是否已开通
        /// </summary>
        /// <returns>true-已开通 false-未开通</returns>
        override public bool CheckFunctionState()
        {
            // The feature counts as switched on whenever CLIENT_UUID is non-empty. The MASFX_USE
            // flag is not checked here.
            string uuid = GlobalHelper._Global.GetSysOptionValue("CLIENT_UUID", "");
            return !string.IsNullOrEmpty(uuid);
        }

        /// <summary>
        /// 关闭功能处理
        /// </summary>
        /// <param name="msg">返回消息</param>
        /// <returns>返回值（true-successful，false-Failure）</returns>
        override public bool CloseFunction(ref string msg)
        {
            // The database is changed only after the user answers Yes.
            if (System.Windows.Forms.MessageBox.Show("确实要关闭码上放心对帐功能吗？", "提示", MessageBoxButtons.YesNo) ==
                DialogResult.Yes)
            {
                return MaShangFangXinHelper._Helper.Close(ref msg);
            }
            // When the user answers No, msg is left unchanged.
            return false;
        }
    }
}
