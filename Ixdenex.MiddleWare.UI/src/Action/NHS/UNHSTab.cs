/*
 * Provides a two-button strip that switches which settings view fills the host form's main panel.
 * Both handlers pass a control name to CheckControl. It shows the panel child with that name,
 * hides and undocks every other child, and adds the supplied control only when no child has that
 * name yet. The panel's child collection is the only state kept between clicks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.NHS
{
    public class UNHSTab : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btn_base;
        private System.Windows.Forms.Button btn_desc;

        public UNHSTab()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 切换UControlBase界面为设置界面
        /// </summary>
        private void btn_base_Click(object sender, EventArgs e)
        {
            string name = nameof(UBaseSet);
            // A fresh UBaseSet is built on every click but added only the first time; later clicks
            // drop it and reuse the child already in the panel.
            var buttonSet = new UBaseSet()
            {
                Name = nameof(UBaseSet),
                Dock = DockStyle.Fill
            };
            CheckControl(name, buttonSet);
        }

        /// <summary>
        /// 切换主窗体面板中显示的设置界面
        /// </summary>
        /// <param name="name">设置界面名字</param>
        /// <param name="uControl">当主界面没有设置界面时添加界面</param>
        private void CheckControl(string name, Control uControl)
        {
            Form form = FindForm();
            // ContainsKey looks only at the form's direct children, so the panel must sit directly
            // on the form under the name Panel, or the click does nothing. The tab must also be
            // hosted on a form, since FindForm supplies it.
            if (!form.Controls.ContainsKey(nameof(Panel)))
            {
                return;
            }
            Panel panelMain = (Panel)form.Controls.Find(nameof(Panel), true).First();
            foreach (Control item in panelMain.Controls)
            {
                if (item.Name == name)
                {
                    item.Dock = DockStyle.Fill;
                    item.Visible = true;
                    continue;
                }
                else
                {
                    item.Dock = DockStyle.None;
                    item.Visible = false;
                }
            }
            if (panelMain.Controls.ContainsKey(name))
            {
                return;
            }
            else
            {
                panelMain.Controls.Add(uControl);
            }
        }

        /// <summary>
        /// 切换UControlBase界面为关键字设置界面
        /// </summary>
        private void btn_desc_Click(object sender, EventArgs e)
        {
            // No control is supplied, so this only reveals a panel child already named
            // UControlBase while hiding the rest.
            CheckControl("UControlBase", null);
        }

        /// <summary>
        /// 清除使用的资源。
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            btn_base = new System.Windows.Forms.Button();
            btn_desc = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btn_base
            // 
            btn_base.ForeColor = System.Drawing.SystemColors.WindowText;
            btn_base.Location = new System.Drawing.Point(0, 0);
            btn_base.Name = nameof(btn_base);
            btn_base.Size = new System.Drawing.Size(174, 34);
            btn_base.TabIndex = 27;
            btn_base.Text = "设置";
            btn_base.UseVisualStyleBackColor = true;
            btn_base.Click += new System.EventHandler(this.btn_base_Click);
            // 
            //btn_desc
            // 
            btn_desc.ForeColor = System.Drawing.SystemColors.WindowText;
            btn_desc.Location = new System.Drawing.Point(173, 0);
            btn_desc.Name = nameof(btn_desc);
            btn_desc.Size = new System.Drawing.Size(174, 34);
            btn_desc.TabIndex = 26;
            btn_desc.Text = "关键字设置";
            btn_desc.UseVisualStyleBackColor = true;
            btn_desc.Click += new System.EventHandler(this.btn_desc_Click);
            // 
            // NHSTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btn_base);
            this.Controls.Add(this.btn_desc);
            this.Name = nameof(UNHSTab);
            this.Size = new System.Drawing.Size(437, 34);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
