/*
 * Builds in code a fixed-size, topmost window centred on the screen. Its only control is a label
 * that fills the window and centres the text. The one-argument constructor chains to the
 * two-argument one with the caption 提示.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI
{
    /// <summary>
    /// The message window of ShowMessageHelper: a title and a text.
    /// </summary>
    public class FrmShowMessage : Form
    {
        public FrmShowMessage(string text) : this("提示", text)
        {
        }

        public FrmShowMessage(string title, string text)
        {
            Label lb_text = new Label();
            lb_text.Dock = DockStyle.Fill;
            lb_text.TextAlign = ContentAlignment.MiddleCenter;
            lb_text.Text = text;
            this.Controls.Add(lb_text);
            this.Text = title;
            this.ClientSize = new Size(320, 140);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
        }
    }
}
