/*
 * Switches which page fills the host form's "pContainer" panel. Both buttons call CheckControl,
 * which shows the child named as given, hides the rest, and adds the passed control only when no
 * child has that name.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.OkPay
{
    public partial class OkPayTab : UserControl
    {

        public OkPayTab()
        {
            InitializeComponent();
        }



        public void btn_base_Click(object sender, EventArgs e)
        {
            string name = "OkPaySet"; 
            CheckControl(name, new OkPaySet() { Name = name, Dock = DockStyle.Fill });  
        }

        /// <summary>
        /// Does nothing unless "pContainer" is a direct child of the form, since ContainsKey checks
        /// only the top-level collection.
        /// </summary>
        private void CheckControl(string name, Control uControl)
        {
            if (this.FindForm().Controls.ContainsKey("pContainer") == false)
            {
                return;
            }
            Panel pContainer = (Panel)(this.FindForm().Controls).Find("pContainer", true).First();
            foreach (Control ctl in pContainer.Controls)
            {
                if (ctl.Name == name)
                {
                    ctl.Dock = DockStyle.Fill;
                    ctl.Visible = true;
                }
                else
                {
                    ctl.Dock = DockStyle.None;
                    ctl.Visible = false;
                }
            }
            // A control added here skips the loop above, so it keeps its own Dock and visibility;
            // OkPaySet gets Fill from its initializer.
            if (pContainer.Controls.ContainsKey(name) == false)
            {
                pContainer.Controls.Add(uControl);
            }
        }

        private void btn_desc_Click(object sender, EventArgs e)
        {
            CheckControl("HistoryOrder", null);
        }
    }
}
