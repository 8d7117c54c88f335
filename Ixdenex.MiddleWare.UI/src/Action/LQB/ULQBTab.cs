/*
 * Provides a two-button tab strip that switches which child panel is visible inside the host
 * form's UMainForm panel. On load it runs the base button handler, which checks the connection
 * settings and then shows a UBaseSet panel; the second button asks for the panel named
 * UStrategyImport. CheckControl does the switching by control name: it shows the match, hides
 * every other child, and adds the given control when none with that name exists yet.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Business;
using Tiger.Utility;

namespace Ixdenex.MiddleWare.UI.Action.LQB
{
    public class ULQBTab : UserControl
    {
        private System.ComponentModel.IContainer components;
        private Button btn_base;
        private Button btn_desc;

        public ULQBTab()
        {
            InitializeComponent();
        }

        private void btn_base_Click(object sender, EventArgs e)
        {
            try
            {
                string ConnectMode = GlobalHelper._Global.GetSysOptionValue("ConnectMode", "0");
                string ConnectUrl = GlobalHelper._Global.GetSysOptionValue("ConnectUrl", "");
                // The base panel is blocked only when ConnectMode is "0" and ConnectUrl is
                // empty or exactly "Default". Any other ConnectMode
                // skips the check.
                if ((string.IsNullOrEmpty(ConnectUrl) || ConnectUrl == "Default") && ConnectMode == "0")
                {
                    MessageBox.Show("请维护连接地址");
                    return;
                }
                // FormName and uControl.Name must be the same string, since CheckControl finds the
                // panel to show by name.
                string FormName = "UBaseSet";
                UBaseSet uControl = new UBaseSet();
                uControl.Name = "UBaseSet";
                uControl.Dock = System.Windows.Forms.DockStyle.Fill;

                CheckControl(FormName, uControl);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message); 
            }
        }

        private void CheckControl(string name, Control uControl)
        {
            // Without a direct child named UMainForm the method returns, and nothing is shown or
            // added.
            if (!this.FindForm().Controls.ContainsKey("UMainForm"))
            {
                return;
            }
            Panel panel = (Panel)this.FindForm().Controls.Find("UMainForm", true).First();
            // With children UBaseSet and UStrategyImport and name UBaseSet, UBaseSet is docked to
            // fill and shown while UStrategyImport is undocked and hidden.
            foreach (Control cont in panel.Controls)
            {
                if (cont.Name == name)
                {
                    cont.Dock = DockStyle.Fill;
                    cont.Visible = true;
                }
                else
                {
                    cont.Dock = DockStyle.None;
                    cont.Visible = false;
                }
            }
            // Added after the loop, so a new control keeps the Dock and visibility its caller set;
            // on later clicks the existing control is reused and the fresh one is dropped.
            if (!panel.Controls.ContainsKey(name))
            {
                panel.Controls.Add(uControl);
            }
        }

        private void btn_desc_Click(object sender, EventArgs e)
        {
            CheckControl("UStrategyImport", null);
        }

        private void ULQBTab_Load(object sender, EventArgs e)
        {
            try
            {
                btn_base_Click(null, null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                this.FindForm().Close();
            }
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
            this.btn_desc = new System.Windows.Forms.Button();
            this.btn_base = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btn_base
            // 
            this.btn_base.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_base.Location = new System.Drawing.Point(0, 0);
            this.btn_base.Name = "btn_base";
            this.btn_base.Size = new System.Drawing.Size(174, 34);
            this.btn_base.TabIndex = 27;
            this.btn_base.Text = "导入策略信息";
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
            this.btn_desc.Text = "策略基础配置";
            this.btn_desc.UseVisualStyleBackColor = true;
            this.btn_desc.Click += new System.EventHandler(this.btn_desc_Click);
            // 
            // ULQBTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btn_base);
            this.Controls.Add(this.btn_desc);
            this.Name = "PayConfig";
            this.Size = new System.Drawing.Size(494, 34);
            this.Load += new System.EventHandler(this.ULQBTab_Load);
            this.ResumeLayout(false);
        }
    }
}
