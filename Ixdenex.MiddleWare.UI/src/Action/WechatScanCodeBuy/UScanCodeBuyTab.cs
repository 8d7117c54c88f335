/*
 * Switches the view in the hosting form's panel named "panelPersion" from a strip of three
 * buttons. Each click names a settings control and passes it to CheckControl, which shows the
 * panel child with that name and hides the rest. The base configuration view opens on load.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.WechatScanCodeBuy
{
    public class UScanCodeBuyTab : UserControl
    {
        private System.ComponentModel.IContainer components;
        private Button btn_base;
        private Button btn_desc;
        private Button btn_vip_initSet;

        public UScanCodeBuyTab()
        {
            InitializeComponent();
        }

        private void btn_base_Click(object sender, EventArgs e)
        {
            object nameobj = "扫码购基础配置";
            UBaseSet basecfg = new UBaseSet();
            basecfg.Name = "扫码购基础配置";
            basecfg.Dock = DockStyle.Fill;
            // A new UBaseSet is built on each click but only added if no panel child has this
            // name; otherwise the earlier one is shown again.
            CheckControl((string)nameobj, basecfg);
        }

        private void CheckControl(string name, Control uControl)
        {
            Panel panel = null;
            // Only the form's direct children are checked here, though Find below also searches
            // nested controls.
            if(!(this.FindForm().Controls.ContainsKey("panelPersion")))
            {
                return;
            }

            if (panel == null)
            {
                panel = (Panel)this.FindForm().Controls.Find("panelPersion", true).First();
            }

            // Clicking the member card button after the base one hides and undocks the base view,
            // then adds the new member card control.
            foreach(Control c in panel.Controls)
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

            if (!panel.Controls.ContainsKey(name))
                panel.Controls.Add(uControl);
        }

        private void btn_desc_Click(object sender, EventArgs e)
        {
            // No control is passed, so only an existing child with this name can be shown.
            CheckControl("扫码购常规介绍", null);
        }

        private void btn_vip_initSet_Click(object sender, EventArgs e)
        {
            object nameobj = "扫码购会员开卡条件";
            UVipInitSet vipcfg = new UVipInitSet();
            vipcfg.Name = "扫码购会员开卡条件";
            vipcfg.Dock = DockStyle.Fill;
            CheckControl((string)nameobj, vipcfg);
        }

        private void UScanCodeBuyTab_Load(object sender, EventArgs e)
        {
            btn_base_Click(null, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.btn_base = new System.Windows.Forms.Button();
            this.btn_desc = new System.Windows.Forms.Button();
            this.btn_vip_initSet = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btn_base
            // 
            this.btn_base.Dock = System.Windows.Forms.DockStyle.Left;
            this.btn_base.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_base.Location = new System.Drawing.Point(0, 0);
            this.btn_base.Name = "btn_base";
            this.btn_base.Size = new System.Drawing.Size(174, 34);
            this.btn_base.TabIndex = 27;
            this.btn_base.Text = "扫码购基础配置";
            this.btn_base.UseVisualStyleBackColor = true;
            this.btn_base.Click += new System.EventHandler(this.btn_base_Click);
            // 
            // btn_desc
            // 
            this.btn_desc.Dock = System.Windows.Forms.DockStyle.Left;
            this.btn_desc.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_desc.Location = new System.Drawing.Point(173, 0);
            this.btn_desc.Name = "btn_desc";
            this.btn_desc.Size = new System.Drawing.Size(174, 34);
            this.btn_desc.TabIndex = 26;
            this.btn_desc.Text = "扫码购常规介绍";
            this.btn_desc.UseVisualStyleBackColor = true;
            this.btn_desc.Click += new System.EventHandler(this.btn_desc_Click);
            // 
            // btn_vip_initSet
            // 
            this.btn_vip_initSet.Dock = System.Windows.Forms.DockStyle.Left;
            this.btn_vip_initSet.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_vip_initSet.Location = new System.Drawing.Point(346, 0);
            this.btn_vip_initSet.Name = "btn_vip_initSet";
            this.btn_vip_initSet.Size = new System.Drawing.Size(174, 34);
            this.btn_vip_initSet.TabIndex = 27;
            this.btn_vip_initSet.Text = "扫码购会员开卡条件";
            this.btn_vip_initSet.UseVisualStyleBackColor = true;
            this.btn_vip_initSet.Click += new System.EventHandler(this.btn_vip_initSet_Click);
            //
            // UScanCodeTab
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btn_vip_initSet);
            this.Controls.Add(this.btn_base);
            this.Controls.Add(this.btn_desc);
            this.Name = "UScanCodeTab";
            this.Size = new System.Drawing.Size(712, 34);
            this.Load += new System.EventHandler(this.UScanCodeBuyTab_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
