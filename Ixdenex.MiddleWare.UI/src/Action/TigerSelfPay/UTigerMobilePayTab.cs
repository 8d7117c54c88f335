/*
 * Hosts a row of tab buttons, and each one changes which settings view fills the panel named
 * "panRight" on the owning form. Each button handler builds a named view and passes it to
 * CheckControl. CheckControl shows the panel child with that name, hides and undocks the others,
 * and adds the new view only when no child has that name yet. The help button instead looks up an
 * existing child named "UPhisDesc" and points it at a help page.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Ixdenex.MiddleWare.UI.Action.IxdenexSelfPay;

namespace Ixdenex.MiddleWare.UI.Action.TigerSelfPay
{
    public partial class UTigerMobilePayTab : UserControl
    {
        public UTigerMobilePayTab()
        {
            InitializeComponent();
        }

        private void btn_base_Click(object sender, EventArgs e)
        {
            string uName = "UBagsSet";

            UBagsSet u = new UBagsSet();
            u.Name = "UBagsSet";
            u.Dock = DockStyle.Fill;
            CheckControl(uName, u);
        }

        /// <summary>
        /// Returns the matching existing child, or null when it had to add uControl or when the
        /// form has no direct child named "panRight". For example, a second click on the same
        /// button finds the earlier view, so the newly built one is never added.
        /// </summary>
        private Control CheckControl(string name, Control uControl)
        {
            Control ifExist = null;

            // ContainsKey checks only the form's direct children, while Find below also searches
            // nested ones.
            if (this.FindForm().Controls.ContainsKey("panRight"))
            {
                Panel dPhar = (Panel)(this.FindForm().Controls.Find("panRight", true)).First();
                foreach (Control co in dPhar.Controls)
                {
                    if (co.Name == name)
                    {
                        ifExist = co;
                        co.Visible = true;
                        co.Dock = DockStyle.Fill;
                    }
                    else
                    {
                        co.Dock = DockStyle.None;
                        co.Visible = false;
                    }
                }

                // A newly added view is not hidden by the loop above, so it becomes the only
                // visible, filled child.
                if (!dPhar.Controls.ContainsKey(name))
                {
                    dPhar.Controls.Add(uControl);
                }
            }

            return ifExist;
        }

        private void btn_desc_Click(object sender, EventArgs e)
        {
            Control ifExist = CheckControl("UPhisDesc", null);
            if (ifExist != null)
            {
                var webBrowser1 = ifExist as WebBrowser;
                webBrowser1.Url = new Uri("http://help.example/RAAntentMP/Home/PhisProductPage?TestGUID=" + Guid.NewGuid());
            }
        }

        private void btn_selfposSet_Click(object sender, EventArgs e)
        {
            string uName = "UBaseSet1";

            UBaseSet1 u = new UBaseSet1();
            u.Name = "UBaseSet1";
            u.Dock = DockStyle.Fill;
            CheckControl(uName, u);
        }

        private void btn_vip_init_Click(object sender, EventArgs e)
        {
            string uName = "UVipInitSet";

            UVipInitSet u = new UVipInitSet();
            u.Name = "UVipInitSet";
            u.Dock = DockStyle.Fill;
            CheckControl(uName, u);
        }

        private void btn_mobile_desc_Click(object sender, EventArgs e)
        {
            // The page loads only if a child named "UPhisDesc" is already in the panel. The new
            // Guid makes each requested URL different.
            Control ifExist = CheckControl("UPhisDesc", null);
            if (ifExist != null)
            {
                var webBrowser1 = ifExist as WebBrowser;
                webBrowser1.Url = new Uri("http://help.example/RAAntentMP/Home/MobilePayDesc?TestGUID=" + Guid.NewGuid());
            }
        }

        private void UTigerMobilePayTab_Load(object sender, EventArgs e)
        {
            // The base configuration view is the one shown first.
            btn_base_Click(null, null);
        }

        private void btn_device_bind_Click(object sender, EventArgs e)
        {
            string uName = "UDeviceBind";
            UDeviceBind u = new UDeviceBind();
            u.Name = uName;
            u.Dock = DockStyle.Fill;
            CheckControl(uName, u);
        }
    }
}
