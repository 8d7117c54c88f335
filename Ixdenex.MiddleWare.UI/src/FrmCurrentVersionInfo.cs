using System.Drawing;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI
{
    /// <summary>
    /// 当前版本: shows the updater's version file (GlobalHelper.GetCurrentVersionInfo); opened from
    /// the help menu of FrmNewBase.
    /// </summary>
    public class FrmCurrentVersionInfo : Form
    {
        public FrmCurrentVersionInfo(string title)
        {
            TextBox tb_info = new TextBox();
            tb_info.Dock = DockStyle.Fill;
            tb_info.Multiline = true;
            tb_info.ReadOnly = true;
            tb_info.ScrollBars = ScrollBars.Both;
            tb_info.Text = GlobalHelper.GetCurrentVersionInfo();
            this.Controls.Add(tb_info);
            this.ClientSize = new Size(420, 260);
            this.StartPosition = FormStartPosition.Manual;
            this.Text = title;
        }
    }
}
