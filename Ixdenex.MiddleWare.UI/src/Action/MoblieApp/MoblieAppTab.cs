/*
 * Switches the form's "panel_body" area between pages: each button passes a page name to
 * CheckControl, which shows that child, hides and undocks the rest, and adds the given control if
 * none has that name.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.MoblieApp
{
    public partial class MoblieAppTab : UserControl
    {
        public MoblieAppTab()
        {
            InitializeComponent();
        }
        public void btn_base_Click(object sender, EventArgs e)
        {
            string contrlname = "w_moblie_app_base";
            MoblieAppSet uControl = new MoblieAppSet();
            uControl.Name = "w_moblie_app_base";
            uControl.Dock = DockStyle.Fill;
            // A new MoblieAppSet is built on every click, but it is only added the first time;
            // later clicks just show the existing page.
            CheckControl(contrlname, uControl);
        }
        private void CheckControl(string name, Control uControl)
        {
            if (this.FindForm().Controls.ContainsKey("panel_body"))
            {
                var _panel = (Panel)this.FindForm().Controls.Find("panel_body", true).First();
                foreach (Control item in _panel.Controls)
                {
                    if (item.Name == name)
                    {
                        item.Visible = true;
                        item.Dock = DockStyle.Fill;
                    }
                    else
                    {
                        item.Visible = false;
                        item.Dock = DockStyle.None;
                    }
                }

                // Adding after the loop keeps the new control out of the hiding pass, so it stays
                // visible and keeps the Dock its caller set.
                if (!_panel.Controls.ContainsKey(name))
                {
                    _panel.Controls.Add(uControl);
                }
            }
        }

        private void btn_desc_Click(object sender, EventArgs e)
        {
            CheckControl("MoblieAppDescribe", null);
        }

        private void MoblieAppTab_Load(object sender, EventArgs e)
        {
            // Shows the base settings page when the tab first loads.
            btn_base_Click(null, null);
        }
    }
}
