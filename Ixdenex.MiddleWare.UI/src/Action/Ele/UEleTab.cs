/*
 * Switches views in the parent form's panel2 from three tab buttons. Each button handler builds a
 * named view and passes it to CheckControl, which docks the same-named child to fill the panel,
 * undocks the rest and adds the view only when no child has that name. Load shows the base view
 * first.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
namespace Ixdenex.MiddleWare.UI.Action.Ele
{
    public class UEleTab : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btn_desc;
		private System.Windows.Forms.Button btn_base;
		private System.Windows.Forms.Button btn_item;
		public UEleTab()
		{
			InitializeComponent();
		}
		private void btn_base_Click(object sender, EventArgs e)
		{
			string name = "UBaseSet";
            UBaseSet uControl = new UBaseSet();
            uControl.Name = "UBaseSet";
            uControl.Dock = DockStyle.Fill;
			CheckControl(name, uControl);
		}
		private void CheckControl(string name, Control uControl)
		{
			Panel panel = null;
			// ContainsKey looks only at the form's direct children, so the panel must sit directly
			// on the form or the click does nothing.
			if (this.FindForm().Controls.ContainsKey("panel2"))
			{
				panel = (Panel)this.FindForm().Controls.Find("panel2", true).First();
			}
			else
			{
				return;
			}
			foreach (Control control in panel.Controls)
			{
				if (control.Name == name)
				{
					control.Dock = DockStyle.Fill;
					control.Visible = false;
					control.Visible = true;
				}
				else
				{
					control.Dock = DockStyle.None;
				}
			}
			// A new view is built on every click but added only once; later clicks reuse the
			// existing child of that name.
			if (!panel.Controls.ContainsKey(name))
			{
				panel.Controls.Add(uControl);
			}
		}
		private void btn_desc_Click(object sender, EventArgs e)
		{
            CheckControl("UAccount", null);
		}
		private void UTigerPayTab_Load(object sender, EventArgs e)
		{
			this.btn_base_Click(null, null);
		}
		private void btn_item_Click(object sender, EventArgs e)
		{
			string name = "UItems";
            UItems uControl = new UItems();
            uControl.Name = "UItems";
			uControl.Dock = DockStyle.Fill;
			CheckControl(name, uControl);
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.btn_desc = new System.Windows.Forms.Button();
			this.btn_base = new System.Windows.Forms.Button();
			this.btn_item = new System.Windows.Forms.Button();
			this.SuspendLayout();

            //
            // btn_base
            //
            this.btn_base.UseVisualStyleBackColor = true;
            this.btn_base.Text = "餐厅信息";
            this.btn_base.Location = new System.Drawing.Point(0, 0);
            this.btn_base.Name = "btn_base";
            this.btn_base.Size = new System.Drawing.Size(174, 34);
            this.btn_base.TabIndex = 27;
            this.btn_base.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_base.Click += new System.EventHandler(this.btn_base_Click);

            //
            // btn_desc
            //
            this.btn_desc.UseVisualStyleBackColor = true;
            this.btn_desc.Text = "支付设置";
            this.btn_desc.Location = new System.Drawing.Point(346, 0);
            this.btn_desc.Name = "btn_desc";
            this.btn_desc.Size = new System.Drawing.Size(174, 34);
            this.btn_desc.TabIndex = 26;
            this.btn_desc.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_desc.Click += new System.EventHandler(this.btn_desc_Click);

            //
            // btn_item
            //
            this.btn_item.UseVisualStyleBackColor = true;
            this.btn_item.Text = "菜单管理";
            this.btn_item.Location = new System.Drawing.Point(173, 0);
            this.btn_item.Name = "btn_item";
            this.btn_item.Size = new System.Drawing.Size(174, 34);
            this.btn_item.TabIndex = 26;
            this.btn_item.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_item.Click += new System.EventHandler(this.btn_item_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.btn_base);
			this.Controls.Add(this.btn_item);
			this.Controls.Add(this.btn_desc);
			this.Name = "UTigerPayTab";
			this.Size = new System.Drawing.Size(856, 34);
			this.Load += new System.EventHandler(this.UTigerPayTab_Load);
			this.ResumeLayout(false);
		}
	}
}
