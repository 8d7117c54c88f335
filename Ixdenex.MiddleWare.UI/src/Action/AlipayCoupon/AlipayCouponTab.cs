/*
 * Swaps content views inside a Panel named "panel" on the host form. Each button builds a new
 * named view and passes it to CheckControl, which shows and fills the matching child, hides and
 * undocks the others, and adds the new view only if none has that name. Loading the tab runs the
 * base button's handler, so the base view appears first.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.AlipayCoupon
{
    public partial class AlipayCouponTab : UserControl
    {
        public AlipayCouponTab()
        {
            InitializeComponent();
            this.Load += AlipayCouponTab_Load;
        }

        private void AlipayCouponTab_Load(object sender, EventArgs e)
        {
            // Passing null is harmless because btn_base_Click never reads its arguments.
            this.btn_base_Click(this, null);
        }

        private void btn_base_Click(object sender, EventArgs e)
        {
            var name = "Base";
            var uc = new AlipayCouponConfigEditor() { Name = name, Dock = DockStyle.Fill };
            CheckControl(name, uc);
        }

        private void CheckControl(string name, Control uControl)
        {
            // ContainsKey looks only at the form's direct children, while Find searches nested
            // ones. With no "panel", the click does nothing.
            if (this.FindForm().Controls.ContainsKey("panel"))
            {
                var panel = (Panel)this.FindForm().Controls.Find("panel", true).First();
                foreach (Control control in panel.Controls)
                {
                    if (control.Name == name)
                    {
                        control.Dock = DockStyle.Fill;
                        control.Visible = true;
                        continue;
                    }
                    control.Dock = DockStyle.None;
                    control.Visible = false;
                }

                // On a repeat click the new view is not added; the earlier instance, already shown
                // by the loop, is reused.
                if (!panel.Controls.ContainsKey(name))
                {
                    panel.Controls.Add(uControl);
                }
            }
        }

        private void btn_desc_Click(object sender, EventArgs e)
        {
            var name = "Desc";
            var uc = new Ixdenex.MiddleWare.UI.Action.DouyinCoupon.CouponItemPlansManager(Business.TOBP.TOBPCouponType.AlipayCoupon) { Name = name, Dock = DockStyle.Fill };
            CheckControl(name, uc);
        }
    }
}
