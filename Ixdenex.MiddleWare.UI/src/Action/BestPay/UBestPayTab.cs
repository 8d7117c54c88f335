/*
 * Lets the user pick a payment settings page inside the hosting form's "pan_Content" panel. On
 * load a FrmCheckType dialog picks which button panel to show, then that panel's first button is
 * clicked in code. Each click handler hands a named control to CheckControl, which shows only the
 * matching child of the panel, docked to fill.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.Common;
using Tiger.Utility;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.UI.Action.BestPay
{
    public partial class UBestPayTab : UserControl
    {
        /// <summary>
        /// 构建方法
        /// </summary>
        public UBestPayTab()
        {
            InitializeComponent();
        }

        private void btn_base_Click(object sender, EventArgs e)
        {
            string tmpName = "uBaseSet";
            // A new instance is built on each click, but CheckControl adds it only when the panel
            // has no child named "uBaseSet"; otherwise the existing child is shown again.
            UBaseSet baseSet = new UBaseSet();
            baseSet.Name = tmpName;
            baseSet.Dock = DockStyle.Fill;
            CheckControl(tmpName, baseSet);
        }

        /// <summary>
        /// 检查控件是否
        /// </summary>
        /// <param name="name"></param>
        private void CheckControl(string name, Control uControl)
        {
            var thisForm = this.FindForm();
            // ContainsKey looks only at the form's direct children, so the content panel must sit
            // directly on the form or nothing changes.
            if (!thisForm.Controls.ContainsKey("pan_Content"))
            {
                return;
            }
            Panel pan = (Panel)(thisForm.Controls.Find("pan_Content", true).First());

            foreach (Control con in pan.Controls)
            {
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

            // The add comes after the loop, so the new control stays visible and docked as set by
            // the caller instead of being hidden with the rest.
            if (!pan.Controls.ContainsKey(name))
            {
                pan.Controls.Add(uControl);
            }
        }

        private void btn_desc_Click(object sender, EventArgs e)
        {
            this.CheckControl("uIntroduction", null);
        }

        private void UBestPayTab_Load(object sender, EventArgs e)
        {
            FrmCheckType frm = new FrmCheckType();
            // Any result other than OK shows the message and closes the hosting form.
            if (frm.ShowDialog() != DialogResult.OK)
            {
                MessageBox.Show(Res.Message.Message_1);
                var thisForm = this.FindForm();
                thisForm.Close();
                return;
            }

            if (frm.isCheckBest2Pay)
            {
                pan_best2.Visible = true;
                // The chosen panel moves to the origin, so whichever panel is shown takes the left
                // slot.
                pan_best2.Location = new System.Drawing.Point(0, 0);
                pan_best1.Visible = false;
                this.btn_best2_Click(null, null);
            }
            else 
            {
                pan_best1.Visible = true;
                pan_best1.Location = new System.Drawing.Point(0, 0);
                pan_best2.Visible = false;
                this.btn_base_Click(null, null);
            }
        }

        private void btn_best2_Click(object sender, EventArgs e)
        {
            string tmpName = "uBase2Set";
            UBase2Set baseSet = new UBase2Set();
            baseSet.Name = tmpName;
            baseSet.Dock = DockStyle.Fill;
            CheckControl(tmpName, baseSet);
        }
    }
}
