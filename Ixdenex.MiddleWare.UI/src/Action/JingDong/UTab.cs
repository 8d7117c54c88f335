/*
 * A strip of three buttons that switches which settings page fills the host form's "panelBody"
 * panel. Each click names a page and passes it to CheckControl, which shows the panel child with
 * that name, hides the others, and adds the supplied control only if no child has that name yet.
 * On load the first button's handler runs, so that page opens first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility;

namespace Ixdenex.MiddleWare.UI.Action.JingDong
{
    public class UTab : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btn_desc;
        private System.Windows.Forms.Button btn_base;
        private System.Windows.Forms.Button btn_item;

        public UTab()
        {
            InitializeComponent();
        }

        private void btn_base_Click(object sender, EventArgs e)
        {
            // The strip stays hidden until the host form starts closing, when the FormClosing
            // handler shows it again and detaches itself.
            this.Visible = false;
            // A new instance is built on every click but is added only when the panel has no
            // "uUserConfig" child yet.
            JingDongConfig uControl = new JingDongConfig()
            {
                Name = "uUserConfig",
                Dock = System.Windows.Forms.DockStyle.Fill
            };
            this.CheckControl("uUserConfig", uControl);
            this.FindForm().FormClosing += new FormClosingEventHandler(this.UJingDongTab_FormClosing);
        }

        private void UJingDongTab_FormClosing(object sender, FormClosingEventArgs e)
        {
            (sender as Form).FormClosing -= new FormClosingEventHandler(this.UJingDongTab_FormClosing);
            this.Visible = true;
        }

        private void CheckControl(string name, Control uControl)
        {
            Panel panel = null;
            // ContainsKey looks only at the form's direct children, while Find below searches
            // nested ones too.
            if (!this.FindForm().Controls.ContainsKey("panelBody"))
            {
                return;
            }
            panel = (Panel)this.FindForm().Controls.Find("panelBody", true).First<Control>();
            foreach (Control control2 in panel.Controls)
            {
                if (!(control2.Name == name))
                {
                    control2.Dock = DockStyle.None;
                    control2.Visible = false;
                }
                else
                {
                    control2.Dock = DockStyle.Fill;
                    control2.Visible = true;
                }
            }
            // The add happens after the loop, so a newly added page keeps the Dock and Visible
            // values it was built with.
            if (!panel.Controls.ContainsKey(name))
            {
                panel.Controls.Add(uControl);
            }
        }

        private void btn_desc_Click(object sender, EventArgs e)
        {
            // No control is supplied, so this only shows an existing "uDescConfig" child and hides
            // the rest.
            this.CheckControl("uDescConfig", null);
        }

        private void UTigerPayTab_Load(object sender, EventArgs e)
        {
            this.btn_base_Click(null, null);
        }


        private void btn_item_Click(object sender, EventArgs e)
        {
            string name = "uItems";
            UItems items = new UItems()
            {
                Name = name,
                Dock = DockStyle.Fill
            };
            this.CheckControl(name, items);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The buttons are 174 wide at x 0, 173 and 346, so each overlaps its neighbour by one
        /// pixel.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_desc = new System.Windows.Forms.Button();
            this.btn_base = new System.Windows.Forms.Button();
            this.btn_item = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btn_base
            // 
            this.btn_base.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_base.Location = new System.Drawing.Point(0, 0);
            this.btn_base.Name = "btn_base";
            this.btn_base.Size = new System.Drawing.Size(174, 34);
            this.btn_base.TabIndex = 27;
            this.btn_base.Text = "推送设置";
            this.btn_base.UseVisualStyleBackColor = true;
            this.btn_base.Click += new System.EventHandler(this.btn_base_Click);
            // 
            // btn_desc
            // 
            this.btn_desc.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_desc.Location = new System.Drawing.Point(346, 0);
            this.btn_desc.Name = "btn_desc";
            this.btn_desc.Size = new System.Drawing.Size(174, 34);
            this.btn_desc.TabIndex = 26;
            this.btn_desc.Text = "快递公司设置";
            this.btn_desc.UseVisualStyleBackColor = true;
            this.btn_desc.Click += new System.EventHandler(this.btn_desc_Click);
            // 
            // btn_item
            // 
            this.btn_item.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_item.Location = new System.Drawing.Point(173, 0);
            this.btn_item.Name = "btn_item";
            this.btn_item.Size = new System.Drawing.Size(174, 34);
            this.btn_item.TabIndex = 26;
            this.btn_item.Text = "店铺配置";
            this.btn_item.UseVisualStyleBackColor = true;
            this.btn_item.Click += new System.EventHandler(this.btn_item_Click);
            // 
            // UTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btn_base);
            this.Controls.Add(this.btn_item);
            this.Controls.Add(this.btn_desc);
            this.Name = "UTab";
            this.Size = new System.Drawing.Size(856, 34);
            this.Load += new System.EventHandler(this.UTigerPayTab_Load);
            this.ResumeLayout(false);

        }
    }
}
