/*
 * Switches which child of the form's "rightPanel" is shown. Each button click passes a name to
 * CheckControl, which hides and undocks every panel child with another name, fills and shows the
 * matching one, and adds the supplied control only if that name is missing. Loading runs the first
 * button's handler.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.UMpay
{
    public partial class UUMpayTab : UserControl
    {
        public UUMpayTab()
        {
            InitializeComponent();

            Tools.WindowInit(this);
        }

        private void btn_base_Click(object sender, EventArgs e)
        {
            var name = "btn_base";
            var control = new UMPaySet()
            {
                Name = "btn_base",
            };
            control.Dock = DockStyle.Fill;

            // A new UMPaySet is built on every click but is added only the first time.
            CheckControl(name, control);
        }

        void CheckControl(string name, Control uControl)
        {
            // ContainsKey checks only direct children of the form, while Find also searches nested
            // ones.
            if (this.FindForm().Controls.ContainsKey("rightPanel"))
            {
                var rightPanel = (Panel)this.FindForm().Controls.Find("rightPanel", true).First();

                foreach (Control item in rightPanel.Controls)
                {
                    if (item.Name != name)
                    {
                        item.Dock = DockStyle.None;
                        item.Visible = false;
                    }
                    else
                    {
                        item.Dock = DockStyle.Fill;
                        item.Visible = true;
                    }
                }

                if (!rightPanel.Controls.ContainsKey(name))
                {
                    rightPanel.Controls.Add(uControl);
                }
            }
        }

        private void btn_desc_Click(object sender, EventArgs e)
        {
            // No control is supplied, so this only hides every child not named "btn_desc".
            CheckControl("btn_desc", null);
        }

        private void UUMpayTab_Load(object sender, EventArgs e)
        {
            btn_base_Click(null, null);
        }
    }
}
