using System.Drawing;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.UMpay
{
    /// <summary>
    /// The tab strip's start-up look (UUMpayTab, UWechatTab): its buttons get the window-text colour the other
    /// function tabs set in their designers.
    /// </summary>
    internal static class Tools
    {
        internal static void WindowInit(Control tab)
        {
            foreach (Control c in tab.Controls)
            {
                if (c is Button)
                    c.ForeColor = SystemColors.WindowText;
            }
        }
    }
}
