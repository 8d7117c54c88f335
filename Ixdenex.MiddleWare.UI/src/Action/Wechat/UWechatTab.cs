/*
 * Switches the host form's "pan_function" panel between full-size pages when the strip's buttons
 * are clicked, and opens the base-settings page once the strip loads. Each switch shows the
 * panel's children that carry the page name and hides the rest.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using static Ixdenex.MiddleWare.UI.Action.Wechat.WechatHelper;

namespace Ixdenex.MiddleWare.UI.Action.Wechat
{
    public partial class UWechatTab : UserControl
    {
        public UWechatTab()
        {
            InitializeComponent();
            SetControlStyle(this);
        }

        /// <summary>
        /// The strip's look, as the UMpay tab sets it (UMpay.Tools.WindowInit).
        /// </summary>
        private static void SetControlStyle(Control tab)
        {
            UMpay.Tools.WindowInit(tab);
        }

        private void btn_base_Click(object sender, EventArgs e)
        {
            string name = "UBaseSet";
            var uControl = new UBaseSet() {
                Name = name,
                Dock = DockStyle.Fill
            }; 
            CheckControl(name, uControl);
        }

        private void CheckControl(string name, Control uControl)
        {
            // The panel must be a direct child of the form to pass this check, though the lookup
            // below searches nested controls too; without the panel nothing changes.
            if (this.FindForm().Controls.ContainsKey("pan_function"))
            {
                var panel = (Panel)this.FindForm().Controls.Find("pan_function", true).First();
                foreach (var item in panel.Controls)
                {
                    var con = (Control)item;
                    if (con.Name == name)
                    {
                        con.Dock = DockStyle.Fill;
                        con.Visible = true;
                    }
                    else
                    {
                        con.Dock = DockStyle.None;
                        con.Visible = false;
                    }
                }
                // A page is added only when no child has that name, so a page built on a later
                // click is dropped and the existing one is reused with its state.
                if (!(panel.Controls.ContainsKey(name)))
                {
                    panel.Controls.Add(uControl);
                }
            }
        }

        private void btn_desc_Click(object sender, EventArgs e)
        {
            // No page is passed here, so this call only hides other pages and shows a child
            // already named UWechatDesc.
            CheckControl("UWechatDesc", null);
        }

        private void UWechatTab_Load(object sender, EventArgs e)
        {
            // Running the base-settings click on load makes the panel start on that page.
            btn_base_Click(null, null);
        }
    }
}
