using System;
using Ixdenex.MiddleWare.Business;
using System.Windows.Forms;
using static Ixdenex.MiddleWare.UI.Action.Wechat.WechatHelper;

namespace Ixdenex.MiddleWare.UI.Action.Wechat
{
    public class WechatFunction : FunctionBase
    {
        /// <summary>
        /// The button passes its title; the function opens on its tab (UWechatTab).
        /// </summary>
        public WechatFunction(string title) : base(new UWechatTab(), "", title)
        {
        }

        /// <summary>
        /// 检查当前模块是否可用
        /// </summary>
        /// <returns></returns>
        public override bool CheckFunctionState()
        {
            // The module counts as enabled only when the WechatToken option is non-empty; an unset
            // option falls back to "" and reads as disabled.
            return !string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("WechatToken", ""));
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public override bool CloseFunction(ref string msg)
        {
            // The && short-circuits, so CloseWechat runs only after the user picks Yes; picking No
            // returns false and leaves msg untouched.
            return MessageBox.Show("是否关闭当前功能模块？", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes && _WechatHelper.CloseWechat(ref msg) ;
        }
    }
}
