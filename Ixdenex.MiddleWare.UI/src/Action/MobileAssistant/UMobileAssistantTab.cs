/*
 * A tab strip of two buttons that switches which settings view fills a panel named "DockContainer"
 * on the hosting form. Each click goes through CheckControl, which shows the control with the
 * requested name, hides the panel's other children and adds the supplied control only if none with
 * that name exists. Loading the tab triggers the base-settings button, so that view is shown
 * first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.UI.Action.MobileAssistant
{
    public class UMobileAssistantTab : UserControl
    {
        private IContainer components;
        private Button btn_desc;
        private Button btn_base;

        public UMobileAssistantTab()
        {
            InitializeComponent();
        }

        private void btn_base_Click(object sender, EventArgs e)
        {
            string name = "UBaseSet";
            // A new instance is built on every click but is kept only the first time, when the
            // panel has no "UBaseSet" yet.
            UBaseSet uControl = new UBaseSet();
            uControl.Name = "UBaseSet";
            uControl.Dock = DockStyle.Fill;
            CheckControl(name, uControl);
        }
        /// <summary>
        /// Shows the panel child whose Name equals name and hides every other child; the name is
        /// the only match key.
        /// </summary>
        private void CheckControl(string name, Control uControl)
        {
            Panel dockContainer = null;
            var parentForm = this.FindForm();
            var controls = parentForm.Controls;
            // ContainsKey checks just the form's direct children, so nothing changes if the panel
            // is not directly on the form.
            if (!controls.ContainsKey("DockContainer"))
            {
                return;
            }
            dockContainer = (Panel)controls.Find("DockContainer", true).First();
            foreach (Control item in dockContainer.Controls)
            {
                if (item.Name == name)
                {
                    item.Dock = DockStyle.Fill;
                    item.Visible = true;
                }
                else
                {
                    item.Dock = DockStyle.None;
                    item.Visible = false;
                }
            }
            // A newly added control skips the loop above, so its own Dock and visibility settings
            // apply.
            if (dockContainer.Controls.ContainsKey(name))
            {
                return;
            }
            dockContainer.Controls.Add(uControl);
        }
       
        private void btn_desc_Click(object sender, EventArgs e)
        {
            CheckControl("UDescSet", null);
        }

        /// <summary>
        /// Runs once when the tab loads; null sender and args are passed because the handler reads
        /// neither.
        /// </summary>
        private void UMobileAssistantTab_Load(object sender, EventArgs e)
        {
            btn_base_Click(null, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btn_desc = new Button();
            this.btn_base = new Button();
            this.SuspendLayout();
            // 
            // btn_desc
            // 
            this.btn_desc.ForeColor = SystemColors.WindowText;
            this.btn_desc.Location = new Point(173, 0);
            this.btn_desc.Name = "btn_desc";
            this.btn_desc.Size = new Size(174, 34);
            this.btn_desc.TabIndex = 26;
            this.btn_desc.Text = "描述设置";
            this.btn_desc.UseVisualStyleBackColor = true;
            this.btn_desc.Click += new EventHandler(this.btn_desc_Click);
            // 
            // btn_base
            // 
            this.btn_base.ForeColor = SystemColors.WindowText;
            this.btn_base.Location = new Point(0, 0);
            this.btn_base.Name = "btn_base";
            this.btn_base.Size = new Size(174, 34);
            this.btn_base.TabIndex = 29;
            this.btn_base.Text = "基础设置";
            this.btn_base.UseVisualStyleBackColor = true;
            this.btn_base.Click += new EventHandler(this.btn_base_Click);
            // 
            // UMobileAssistantTab
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.btn_base);
            this.Controls.Add(this.btn_desc);
            this.Name = "UMobileAssistantTab";
            this.Size = new Size(541, 34);
            this.Load += new EventHandler(this.UMobileAssistantTab_Load);
            this.ResumeLayout(false);
        }
    }
}
