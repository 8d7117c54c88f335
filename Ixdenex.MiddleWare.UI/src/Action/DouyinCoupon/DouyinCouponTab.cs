/*
 * Switches which editor a form's "panelContainer" panel shows, using two buttons. Each button
 * handler builds a named editor control and passes it to CheckControl. CheckControl shows the
 * panel child with that name, hides and undocks the others, and adds the new control only when no
 * child has that name yet. Loading the tab runs the base-config handler first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business.TOBP;

namespace Ixdenex.MiddleWare.UI.Action.DouyinCoupon
{
    public class DouyinCouponTab : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btn_base;
        private System.Windows.Forms.Button btn_desc;

        public DouyinCouponTab()
        {
            InitializeComponent();

            this.Load += new EventHandler(DouyinCouponTab_Load);
        }

        private void DouyinCouponTab_Load(object sender, EventArgs e)
        {
            // Passes null EventArgs, which is harmless because the handler never reads its
            // arguments.
            btn_base_Click(this, null);
        }

        private void btn_base_Click(object sender, EventArgs e)
        {
            string ConfigEditorName = "DouyinCouponConfigEditor";
            DouyinCouponConfigEditor UserControl = new DouyinCouponConfigEditor();
            UserControl.Name = "DouyinCouponConfigEditor";
            UserControl.Dock = DockStyle.Fill;
            CheckControl(ConfigEditorName, UserControl);
        }

        /// <summary>
        /// Matches panel children only by Name, so each caller sets uControl.Name to the same
        /// string it passes as name.
        /// </summary>
        private void CheckControl(string name, Control uControl)
        {
            var parentBody = FindForm();
            // ContainsKey looks only at the form's direct children, while Find below also searches
            // nested controls; without a top-level panel of this name the call does nothing.
            if (!parentBody.Controls.ContainsKey("panelContainer"))
            {
                return;
            }
            Panel panelConainer = (Panel)parentBody
                .Controls.Find("panelContainer", true).First();
            foreach (Control control in panelConainer.Controls)
            {
                if (control.Name == name)
                {
                    control.Dock = DockStyle.Fill;
                    control.Visible = true;
                }
                else
                {
                    control.Dock = DockStyle.None;
                    control.Visible = false;
                }
            }
            // On a repeat click the existing child was already shown by the loop, so the freshly
            // built control is not added and the earlier one keeps its state.
            if (!panelConainer.Controls.ContainsKey(name))
            {
                panelConainer.Controls.Add(uControl);
            }
        }

        private void btn_desc_Click(object sender, EventArgs e)
        {
            string ItemPlanManager = "CouponItemPlansManager";
            CouponItemPlansManager manager = new CouponItemPlansManager(TOBPCouponType.Douyin);
            manager.Name = "CouponItemPlansManager";
            manager.Dock = DockStyle.Fill;
            CheckControl(ItemPlanManager, manager);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btn_base = new System.Windows.Forms.Button();
            this.btn_desc = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btn_base
            // 
            this.btn_base.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_base.Location = new System.Drawing.Point(38, 1);
            this.btn_base.Name = "btn_base";
            this.btn_base.Size = new System.Drawing.Size(174, 34);
            this.btn_base.TabIndex = 29;
            this.btn_base.Text = "基本配置";
            this.btn_base.UseVisualStyleBackColor = true;
            this.btn_base.Click += new System.EventHandler(this.btn_base_Click);
            // 
            // btn_desc
            // 
            this.btn_desc.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_desc.Location = new System.Drawing.Point(218, 1);
            this.btn_desc.Name = "btn_desc";
            this.btn_desc.Size = new System.Drawing.Size(174, 34);
            this.btn_desc.TabIndex = 28;
            this.btn_desc.Text = "抖音优惠券玩法管理";
            this.btn_desc.UseVisualStyleBackColor = true;
            this.btn_desc.Click += new System.EventHandler(this.btn_desc_Click);
            // 
            // DouyinCouponTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btn_base);
            this.Controls.Add(this.btn_desc);
            this.Name = "DouyinCouponTab";
            this.Size = new System.Drawing.Size(691, 36);
            this.ResumeLayout(false);
        }
    }
}
