using System.Drawing;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action
{
    /// <summary>
    /// 开启功能: shows a function's tab as a dialog (FunctionBase.OpenFunction). The tab is the strip
    /// of buttons at the top; its buttons show their settings panels in the panel named "Main" below
    /// (the tabs' CheckControl looks it up by that name). A settings panel's save sets the dialog's
    /// result to OK when the function is opened; closing the window cancels.
    /// </summary>
    public class FrmOpenOption : Form
    {
        public FrmOpenOption(Control openTab, string url, string title)
        {
            Panel main = new Panel();
            main.Name = "Main";
            main.Dock = DockStyle.Fill;
            openTab.Dock = DockStyle.Top;
            this.Controls.Add(main);
            this.Controls.Add(openTab);
            this.Text = title;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(System.Math.Max(openTab.Width, 860), 600);
            // The tab is shared with later openings of the same function; give it back on close.
            this.FormClosed += (s, e) => this.Controls.Remove(openTab);
        }
    }
}
