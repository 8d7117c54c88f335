using System.Drawing;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI
{
    /// <summary>
    /// The busy overlay that FrmNewBase.CreateThreadByBusiness puts over a form while a job runs in
    /// the background; FrmNewBase closes it when the job ends.
    /// </summary>
    public class ProcessBar : Form
    {
        public ProcessBar()
        {
            ProgressBar bar = new ProgressBar();
            bar.Style = ProgressBarStyle.Marquee;
            bar.Dock = DockStyle.Fill;
            this.Controls.Add(bar);
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(240, 24);
            this.Name = "ProcessBar";
        }
    }
}
