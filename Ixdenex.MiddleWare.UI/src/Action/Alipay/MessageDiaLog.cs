/*
 * Shows a text in a modal message box titled 提示, with only an OK button.
 */
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    /// <summary>The shop screens' message box.</summary>
    internal static class MessageDiaLog
    {
        public static void ShowMsg(string message)
        {
            MessageBox.Show(message, "提示");
        }
    }
}
