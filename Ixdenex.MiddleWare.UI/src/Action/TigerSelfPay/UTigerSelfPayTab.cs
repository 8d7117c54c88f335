/*
 * Switches pages inside a panel named "panel_form" on the hosting form from a strip of five
 * buttons. Four buttons build a settings page with a fixed Name and pass it to CheckControl.
 * CheckControl shows the child with that name, hides the rest, and adds the new instance only when
 * no child of that name exists yet. The two documentation handlers instead ask for an existing
 * "UDesc" page and set its address.
 */
using System.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility;
using System.ServiceProcess;
using Ixdenex.MiddleWare.UI.Action.IxdenexSelfPay;

namespace Ixdenex.MiddleWare.UI.Action.TigerSelfPay
{
    /// <summary>
    /// The strip measures 947 by 34 pixels. Each button is 174 pixels wide and starts 173 pixels
    /// after the previous one, so neighbouring buttons overlap by one pixel.
    /// </summary>
    public class UTigerSelfPayTab : UserControl
    {
        public UTigerSelfPayTab()
        {
            InitializeComponent();
        }

        /// <summary>
        /// On the first click, no "UBagsSet" child exists, so the other pages are hidden and this
        /// instance is added, visible by default. On a later click, the existing page is shown
        /// again and the instance built here is not added.
        /// </summary>
        private void btn_base_Click(object sender, EventArgs e)
        {
            string name = "UBagsSet";
            UBagsSet self = new UBagsSet() { Name = "UBagsSet" };

            self.Dock = DockStyle.Fill;
            this.CheckControl(name, self);
        }


        /// <summary>
        /// 点击隐藏其他的控件显示对谈框对应的控件
        /// </summary>
        /// <param name="name">对谈框中的控件名字</param>
        /// <param name="uControl">实例化的控件</param>
        private Control CheckControl(string name, Control uControl)
        {
            // Stays null when the panel is missing or the named page was only just added, so
            // callers get a control back only for a page that already existed.
            Control c = null;
            Form form = this.FindForm() as Form;
            // ContainsKey looks only at the form's direct children, while Find below searches
            // nested controls too.
            if (!form.Controls.ContainsKey("panel_form"))
            {
                return c;
            }

            // First() takes the first match of the recursive search.
            Panel panel = (Panel)form.Controls.Find("panel_form", true).First();
            foreach (Control item in panel.Controls)
            {
                if (item.Name == name)
                {
                    item.Dock = DockStyle.Fill;
                    item.Visible = true;
                    c = item;
                    // The matching page is skipped so the hiding below never applies to it.
                    continue;
                }
                item.Dock = DockStyle.None;
                item.Visible = false;
            }

            // The new instance's Name must equal name; otherwise this check fails on every click
            // and duplicate pages pile up.
            if (!panel.Controls.ContainsKey(name))
            {
                panel.Controls.Add(uControl);
            }

            return c;
        }

        /// <summary>
        /// Passing null still hides every page, whether or not a "UDesc" page exists. The Guid in
        /// the query makes each click produce a different URL.
        /// </summary>
        private void btn_desc_Click(object sender, EventArgs e)
        {
            //隐藏其他控件
            Control uControl = this.CheckControl("UDesc", null);


            // Navigation happens only when a page named "UDesc" already sits in the panel, because
            // this method passes no instance of its own.
            if (uControl != null)
            {
                (uControl as WebBrowser).Url = new Uri("http://docs.example/service/login.html?" + Guid.NewGuid());
            }
        }

        /// <summary>
        /// Follows the same path as btn_base_Click, but for the UBaseSet page.
        /// </summary>
        private void btn_selfposSet_Click(object sender, EventArgs e)
        {
            string name = "UBaseSet";
            UBaseSet prescription = new UBaseSet() { Name = "UBaseSet" };
            prescription.Dock = DockStyle.Fill;
            this.CheckControl(name, prescription);
        }

        private void btn_vip_init_Click(object sender, EventArgs e)
        {
            string name = "UVipInitSet";
            UVipInitSet set = new UVipInitSet() { Name = "UVipInitSet" };
            set.Dock = DockStyle.Fill;
            this.CheckControl(name, set);
        }

        /// <summary>
        /// Does the same as btn_desc_Click but opens a different document page.
        /// </summary>
        private void btn_mobile_desc_Click(object sender, EventArgs e)
        {
            //隐藏其他控件
            Control uControl = this.CheckControl("UDesc", null);

  
              if (uControl != null)
            {
                (uControl as WebBrowser).Url = new Uri("http://docs.example/service/regist.html?" + Guid.NewGuid());
            }
        }


        private void UTigerSelfPayTab_Load(object sender, EventArgs e)
        {
            // Shows the base settings page by default when the strip loads.
            btn_base_Click(null, null);
        }

        private void btn_banner_Click(object sender, EventArgs e)
        {
            string name = "UBanner";
            UBanner banner = new UBanner() { Name = "UBanner" };
            banner.Dock = DockStyle.Fill;
            this.CheckControl(name, banner);
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so here only the base disposal does
            // work.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_base = new System.Windows.Forms.Button();
            this.btn_desc = new System.Windows.Forms.Button();
            this.btn_selfposSet = new System.Windows.Forms.Button();
            this.btn_vip_init = new System.Windows.Forms.Button();
            this.btn_banner = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btn_base
            // 
            this.btn_base.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_base.Location = new System.Drawing.Point(0, 0);
            this.btn_base.Name = "btn_base";
            this.btn_base.Size = new System.Drawing.Size(174, 34);
            this.btn_base.TabIndex = 27;
            this.btn_base.Text = "启用课室";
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
            this.btn_desc.Text = "二次开发文档";
            this.btn_desc.UseVisualStyleBackColor = true;
            this.btn_desc.Click += new System.EventHandler(this.btn_desc_Click);
            // 
            // btn_selfposSet
            // 
            this.btn_selfposSet.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_selfposSet.Location = new System.Drawing.Point(346, 0);
            this.btn_selfposSet.Name = "btn_selfposSet";
            this.btn_selfposSet.Size = new System.Drawing.Size(174, 34);
            this.btn_selfposSet.TabIndex = 27;
            this.btn_selfposSet.Text = "自助设置";
            this.btn_selfposSet.UseVisualStyleBackColor = true;
            this.btn_selfposSet.Click += new System.EventHandler(this.btn_selfposSet_Click);
            // 
            // btn_vip_init
            // 
            this.btn_vip_init.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_vip_init.Location = new System.Drawing.Point(519, 0);
            this.btn_vip_init.Name = "btn_vip_init";
            this.btn_vip_init.Size = new System.Drawing.Size(174, 34);
            this.btn_vip_init.TabIndex = 27;
            this.btn_vip_init.Text = "VIP加载";
            this.btn_vip_init.UseVisualStyleBackColor = true;
            this.btn_vip_init.Click += new System.EventHandler(this.btn_vip_init_Click);
            // 
            // btn_banner
            // 
            this.btn_banner.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_banner.Location = new System.Drawing.Point(692, 0);
            this.btn_banner.Name = "btn_banner";
            this.btn_banner.Size = new System.Drawing.Size(174, 34);
            this.btn_banner.TabIndex = 27;
            this.btn_banner.Text = "广告栏设置";
            this.btn_banner.UseVisualStyleBackColor = true;
            this.btn_banner.Click += new System.EventHandler(this.btn_banner_Click);
            // 
            // UTigerSelfPayTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btn_banner);
            this.Controls.Add(this.btn_vip_init);
            this.Controls.Add(this.btn_selfposSet);
            this.Controls.Add(this.btn_base);
            this.Controls.Add(this.btn_desc);
            this.Name = "UTigerSelfPayTab";
            this.Size = new System.Drawing.Size(947, 34);
            this.Load += new System.EventHandler(this.UTigerSelfPayTab_Load);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Stays null because no designer component uses it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Button btn_base;
        private Button btn_desc;
        private Button btn_selfposSet;
        private Button btn_vip_init;
        private Button btn_banner;
    }
}
