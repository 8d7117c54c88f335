/*
 * Swaps the page shown in the host form's "TigerPayPanel" as the tab buttons are clicked, opening
 * on the base settings page when the control loads.
 */
using System.Linq;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.MaShangFangXin
{
    public partial class UMaShangFangXinTab : UserControl
    {
        public UMaShangFangXinTab()
        {
            InitializeComponent();
        }

        private void btn_base_Click(object sender, System.EventArgs e)
        {
            string name = btn_base.Name;
            // A new page is built on every click, but CheckControl adds it only the first time;
            // later clicks just reshow the existing one.
            UBaseSet uControl = new UBaseSet() { Name=btn_base.Name, Dock=DockStyle.Fill};
            CheckControl(name, uControl);
        }
        /// <summary>
        /// Shows and fills only the panel child whose Name equals name and hides the rest, so one
        /// page is visible at a time.
        /// </summary>
        private void CheckControl(string name, Control uControl)
        {
            // ContainsKey checks only the form's direct children, so the panel must sit directly
            // on the form.
            if (!FindForm().Controls.ContainsKey("TigerPayPanel"))
            {
                return;
            }
            Panel pul = (Panel)FindForm().Controls.Find("TigerPayPanel", true).First();
            foreach (Control c in pul.Controls)
            {
                if (c.Name == name)
                {
                    c.Dock = DockStyle.Fill;
                    c.Visible = true;
                }
                else
                {
                    c.Dock = DockStyle.None;
                    c.Visible = false;
                }
            }
            if (!pul.Controls.ContainsKey(name))
            {
                pul.Controls.Add(uControl);
            }
        }

        private void btn_desc_Click(object sender, System.EventArgs e)
        {
            CheckControl(btn_desc.Name, null);
        }

        private void UTigerPayTab_Load(object sender, System.EventArgs e)
        {
            btn_base.Focus();
            // The handler ignores its arguments, so passing nulls is fine here.
            btn_base_Click(null, null);
        }
    }
}
