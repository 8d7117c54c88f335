using System.Drawing;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    /// <summary>The shared look of the window's function tabs.</summary>
    internal static class Utils
    {
        internal static class UI
        {
            internal static class UAppearance
            {
                /// <summary>
                /// Gives a tab's button strip the window colours: white ground, and each button
                /// flat with the window text colour.
                /// </summary>
                public static void SetTabCtrl(Control tab)
                {
                    tab.BackColor = SystemColors.Window;
                    foreach (Control c in tab.Controls)
                    {
                        SetTabCtrl(c);
                        Button button = c as Button;
                        if (button != null)
                        {
                            button.FlatStyle = FlatStyle.Flat;
                            button.ForeColor = SystemColors.WindowText;
                        }
                    }
                }
            }
        }
    }
}
