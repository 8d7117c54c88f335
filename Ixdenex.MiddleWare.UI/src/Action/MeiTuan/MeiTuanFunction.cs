/*
 * Adds a function that opens on a UMeiTuanTab, is enabled only when a system option is set, and
 * closes only after the user confirms.
 */
using System;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.UI.Action.MeiTuan
{
    public class MeiTuanFunction : FunctionBase
    {
        /// <summary>
        /// The button passes its title; the function opens on its tab (UMeiTuanTab).
        /// </summary>
        public MeiTuanFunction(string title) : base(new UMeiTuanTab(), "", title)
        {
        }

        public override bool CheckFunctionState()
        {
            // Passing "" as the fallback means an unset or empty option reports the function as
            // unavailable.
            return !string.IsNullOrEmpty(GlobalHelper._Global.GetSysOptionValue("203620",""));
        }

        public override bool CloseFunction(ref string msg)
        {
            // Because && short-circuits, MeiTuanHelper.Close runs only after a Yes answer;
            // choosing No returns false and leaves msg unchanged.
            return MessageBox.Show("省钱快乐, 你确认吗？", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes && MeiTuanHelper._MeiTuanHelper.Close(ref msg);
        }

    }
}
