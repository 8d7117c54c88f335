/*
 * Builds in code a window whose only control is one button; clicking it hides this window, shows
 * FrmUpGrade modally, and closes this window once that dialog returns. With StartPosition set to
 * Manual, the window opens at its Location, which this constructor leaves for the caller to set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Upgrade;

namespace Ixdenex.MiddleWare.UI
{
    /// <summary>
    /// 最新版本: opened from the help menu of FrmNewBase (tsb_newVersion); its button starts the
    /// upgrade form (FrmUpGrade).
    /// </summary>
    public class FrmNewVersionInfo : Form
    {
        public FrmNewVersionInfo(string title)
        {
            Button btn_upgrade = new Button();
            btn_upgrade.Name = "btn_upgrade";
            btn_upgrade.Text = "升级到最新版本";
            btn_upgrade.Size = new Size(160, 40);
            btn_upgrade.Location = new Point(80, 40);
            btn_upgrade.Click += btn_upgrade_Click;
            this.Controls.Add(btn_upgrade);
            this.ClientSize = new Size(320, 120);
            this.StartPosition = FormStartPosition.Manual;
            this.Text = title;
        }

        private void btn_upgrade_Click(object sender, EventArgs e)
        {
            // Hiding first keeps this window off screen while the upgrade form runs; Close only
            // runs after ShowDialog returns.
            this.Hide();
            new FrmUpGrade().ShowDialog();
            this.Close();
        }
    }
}
