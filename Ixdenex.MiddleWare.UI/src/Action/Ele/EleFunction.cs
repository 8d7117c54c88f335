using System;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility;
using Ixdenex.Global;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.Ele
{
    /// <summary>
    /// 饿了么功能类
    /// </summary>
    public class EleFunction : FunctionBase
    {
        /// <summary>
        /// The button passes its title; the function opens on its tab (UEleTab).
        /// </summary>
        public EleFunction(string title) : base(new UEleTab(), "", title)
        {
        }

        /// <summary>
        /// 检测饿了么平台参数是否齐全
        /// </summary>
        public override bool CheckFunctionState()
        {
            // The key alone decides the state; an empty or missing option counts as not
            // configured.
            string appKey = GlobalHelper._Global.GetSysOptionValue("EleAppKey", "");
            if (string.IsNullOrEmpty(appKey))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 关闭饿了么功能
        /// </summary>
        public override bool CloseFunction(ref string msg)
        {
            // Revocation runs only after the user answers Yes; No returns false and leaves msg
            // unchanged.
            if (MessageBox.Show("确定要取消饿了么授权吗？", "温馨提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                if (EleHelper._EleHelper.Close(ref msg))
                    return true;
            }
            return false;
        }
    }
}
