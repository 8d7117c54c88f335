/*
 * Two buttons act as tabs that switch which page fills a panel named "PanelParent" on the host
 * form. CheckControl shows the panel child whose name matches, hides and undocks the rest, and
 * adds the given control only when no child has that name yet.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.UI.Action.OMC
{
    public partial class OMCTab : UserControl
    {
        public OMCTab()
        {
            InitializeComponent();
        }

        public void btn_base_Click(object sender, EventArgs e)
        {
            string name = "";
            name = this.btn_base.Name;
            OMCSet uc = new OMCSet();
            uc.Name = this.btn_base.Name;
            uc.Dock = DockStyle.Fill;

            this.CheckControl(name, (Control)uc);
        }

        private void CheckControl(string name, Control uControl)
        {
            Panel currentPanel = null;
            // Nothing changes unless the form has a direct child keyed "PanelParent".
            if (!this.FindForm().Controls.ContainsKey("PanelParent"))
            {
                return;
            }

            currentPanel = (Panel)this.FindForm().Controls.Find("PanelParent", true).First();

            foreach (Control control in currentPanel.Controls)
            {
                if (control.Name == name)
                {
                    control.Dock = DockStyle.Fill;
                    control.Visible = true;
                }
                else
                {
                    control.Dock = DockStyle.None;
                    control.Visible = false;
                }
            }

            // An existing child is reused, so a control built by the click handler is dropped
            // after the first click.
            if (!currentPanel.Controls.ContainsKey(name))
            {
                currentPanel.Controls.Add(uControl);
            }
        }

        private void btn_desc_Click(object sender, EventArgs e)
        {
            CheckControl("InfoDesc", null);
        }

        private void OMCTab_Load(object sender, EventArgs e)
        {
            // The handler ignores its arguments, so nulls are passed to select the base page at
            // load.
            btn_base_Click(null, null);
        }
    }
}
