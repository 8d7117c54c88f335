/*
 * Wraps WinForms message boxes so each dialog is shown with MessageBoxOptions.DefaultDesktopOnly;
 * inside this namespace, calls to MessageBox resolve to this class.
 */
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI
{
    public static class MessageBox
    {
        /// <summary>
        /// Returns the button pressed and shows the exclamation icon with the first button as the
        /// default.
        /// </summary>
        public static DialogResult Show(string text, string title, MessageBoxButtons buttons)
        {
            return System.Windows.Forms.MessageBox.Show(text, title, buttons, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
        }

        public static DialogResult Show(string text, string title, MessageBoxButtons buttons, MessageBoxIcon ico, MessageBoxDefaultButton defaultButton)
        {
            return System.Windows.Forms.MessageBox.Show(text, title, buttons, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
        }

        public static void Show(string text, string title)
        {
            System.Windows.Forms.MessageBox.Show(text, title, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
        }

        public static void Show(string text)
        {
            // With no title given, "提示消息" is used, with an information icon and an OK button.
            System.Windows.Forms.MessageBox.Show(text, "提示消息", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
        }
    }
}
