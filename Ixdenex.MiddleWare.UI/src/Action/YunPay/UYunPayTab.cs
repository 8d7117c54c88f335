/*
 * Two buttons switch which page fills the parent form's dock_content panel. Each click calls
 * CheckControl, which shows and fills the panel child whose Name matches, and hides and undocks
 * every other child. It adds the supplied control only when no child already carries that name.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.YunPay
{
    public partial class UYunPayTab : UserControl
    {
        public UYunPayTab()
        {
            InitializeComponent();
        }

        private void btn_base_Click(object sender, EventArgs e)
        {
            const string name = "UBaseSet";
            var ubaseSet = new UBaseSet { Name = name, Dock = DockStyle.Fill };
            CheckControl(name, ubaseSet);
        }

        private void CheckControl(string name, Control uControl)
        {
            var parentForm = FindForm();
            if (parentForm.Controls.ContainsKey("dock_content"))
            {
                var dockPanel = (Panel)parentForm.Controls.Find("dock_content", true).First();
                foreach (Control item in dockPanel.Controls)
                {
                    if (item.Name == name)
                    {
                        item.Dock = DockStyle.Fill;
                        item.Visible = true;
                    }
                    else
                    {
                        item.Dock = DockStyle.None;
                        item.Visible = false;
                    }
                }

                // On a repeat click, the UBaseSet that the caller just built is not added, and the
                // earlier one stays shown.
                if (!dockPanel.Controls.ContainsKey(name))
                {
                    dockPanel.Controls.Add(uControl);
                }
            }
        }

        private void btn_desc_Click(object sender, EventArgs e)
        {
            // No control is supplied, so this only reveals a UPayCollect page already in the panel
            // and hides all the others.
            CheckControl("UPayCollect", null);
        }
    }
}
