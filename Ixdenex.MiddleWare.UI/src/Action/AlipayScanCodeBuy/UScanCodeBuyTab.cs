/*
 * Two buttons act as tabs that switch which settings page fills a panel named "panel" on the
 * hosting form. CheckControl shows the child whose Name matches, hides the rest, and adds the
 * given control when no child has that name. Both buttons and the Load handler name the same
 * "UBaseSet" page.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using UBaseSet = Ixdenex.MiddleWare.UI.Action.WechatScanCodeBuy.UBaseSet;

namespace Ixdenex.MiddleWare.UI.Action.AlipayScanCodeBuy
{
    public class UScanCodeBuyTab : UserControl
    {
        public UScanCodeBuyTab()
        {
            InitializeComponent();
        }

        private void btn_base_Click(object sender, EventArgs e)
        {
            string name = "UBaseSet";
            // A new UBaseSet is built on every click, but CheckControl adds it only when the panel
            // has no child of that name.
            UBaseSet uControl = new UBaseSet { Name = name };
            uControl.Dock = DockStyle.Fill;
            CheckControl(name, uControl);
        }

        /// <summary>
        /// 隐藏panel中其他的control，显示指定的，不存在时添加
        /// </summary>
        /// <param name="name"></param>
        /// <param name="uControl"></param>
        private void CheckControl(string name, Control uControl)
        {
            // Only the form's direct children are checked; without a "panel" among them nothing is
            // shown or added.
            if (!this.FindForm().Controls.ContainsKey("panel"))
            {
                return;
            }
            Panel panel = this.FindForm().Controls.Find("panel", true).First() as Panel;
            // All other children are undocked and hidden, so one page is visible at a time.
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
            // Adding after the loop keeps a new page from being hidden by it.
            if (!panel.Controls.ContainsKey(name))
            {
                panel.Controls.Add(uControl);
            }
        }

        private void btn_desc_Click(object sender, EventArgs e)
        {
            string name = "UBaseSet";
            // No new control is passed, so this only re-shows a "UBaseSet" page already in the
            // panel.
            CheckControl(name, null);
        }

        void UScanCodeBuyTab_Load(object sender, EventArgs e)
        {
            // Shows the base settings page as soon as the tab loads.
            btn_base_Click(null, null);
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_base = new System.Windows.Forms.Button();
            this.btn_desc = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btn_base
            // 
            this.btn_base.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_base.Location = new System.Drawing.Point(0, 0);
            this.btn_base.Name = "btn_base";
            this.btn_base.Size = new System.Drawing.Size(174, 34);
            this.btn_base.TabIndex = 27;
            this.btn_base.Text = "基本配置";
            this.btn_base.UseVisualStyleBackColor = true;
            this.btn_base.Click += new System.EventHandler(this.btn_base_Click);
            // 
            // btn_desc
            // 
            this.btn_desc.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_desc.Location = new System.Drawing.Point(173, 0);
            this.btn_desc.Name = "btn_desc";
            this.btn_desc.Size = new System.Drawing.Size(174, 34);
            this.btn_desc.TabIndex = 26;
            this.btn_desc.Text = "设置描述";
            this.btn_desc.UseVisualStyleBackColor = true;
            this.btn_desc.Click += new System.EventHandler(this.btn_desc_Click);
            // 
            // UWinSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btn_base);
            this.Controls.Add(this.btn_desc);
            this.Name = "UWinSet";
            this.Size = new System.Drawing.Size(477, 34);
            this.Load += new System.EventHandler(this.UScanCodeBuyTab_Load);
            this.ResumeLayout(false);

        }

        #endregion
        private Button btn_base;
        private Button btn_desc;
        private IContainer components;
    }
}
