using System;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI
{
    /// <summary>
    /// The message boxes the window's screens show through UIHelper (MeituanConfig's match, ignore
    /// and sync buttons).
    /// </summary>
    internal static class UIHelper
    {
        internal static void ShowAppMsg(string msg)
        {
            MessageBox.Show(msg, "提示");
        }

        internal static void ShowAppErr(Exception ex)
        {
            MessageBox.Show(ex.Message, "错误");
        }
    }
}
