using System;
using System.Windows.Forms;
using Newtonsoft.Json;
using Tiger.Utility.Product;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.UI.Action.Hiboos
{
    /// <summary>
    /// 嗨啵的功能方法
    /// </summary>
    public class HiboosFunction : FunctionBase
    {
        /// <summary>
        /// The button passes its title; the function opens on its tab (HiboosTab).
        /// </summary>
        public HiboosFunction(string title) : base(new HiboosTab(), "", title)
        {
        }


        /// <summary>
        /// 检查功能当前的状态
        /// </summary>
        /// <returns>true 开启状态, false 未开启状态</returns>
        public override bool CheckFunctionState()
        {
            return HiboosConfigLoader.Instance.GetStatus();
        }


        /// <summary>
        /// 关闭功能
        /// </summary>
        public override bool CloseFunction(ref string msg)
        {
            // Any answer but Yes cancels and returns false with msg left untouched.
            if (MessageBox.Show("是否确定关闭嗨啵?", "操作确认", MessageBoxButtons.YesNo) != DialogResult.Yes) 
            {
                return false;
            }
            // Disable overwrites msg, setting it to null on success.
            return HiboosConfigLoader.Instance.Disable(out msg);
        }

    }


}
