/*
 * Row of three buttons that switches which child of the host form's panel1 is shown. Each handler
 * builds a control and passes it to CheckControl, which shows the child with that name, hides the
 * rest, and adds the new control only when no child has that name yet. The store-settings path
 * also hides this button row until the form starts closing.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.MeiTuan
{
	/// <summary>
	/// 美团外卖的基础信息显示
	/// </summary>
	public class UMeiTuanTab : UserControl
	{
		private System.ComponentModel.IContainer components;
		private Button btn_desc;
		private Button btn_base;
		private Button btn_item;
        /// <summary>
        /// 构造函数
        /// </summary>
		public UMeiTuanTab()
		{
			InitializeComponent();
		}

		#region 菜单加载

		private void btn_base_Click(object sender, EventArgs e)
		{
			//店铺配置
			Visible = false;
			// A fresh MeituanConfig is built on every click but added only the first time; later
			// clicks just reshow the existing child named MeituanConfig.
			MeituanConfig frm = new MeituanConfig() { Name = "MeituanConfig", Dock = DockStyle.Fill };
			CheckControl("MeituanConfig", frm);
			// Brings the hidden button row back when the form starts closing; the handler
			// unsubscribes itself when it runs.
			FindForm().FormClosing += UMeiTuanTab_FormClosing;
		}
		private void UMeiTuanTab_FormClosing(object sender, FormClosingEventArgs e)
		{
			(sender as Form).FormClosing -= UMeiTuanTab_FormClosing;
			Visible = true;
		}
		private void CheckControl(string name, Control uControl)
		{
			Form form = FindForm();
			// This check covers only the form's direct children; without a direct child named
			// panel1, nothing is shown, hidden or added.
			if (form.Controls.ContainsKey("panel1"))
			{
				Panel panel = (Panel)form.Controls.Find("panel1", true).First();

				#region 隐藏其他控件

				foreach (Control listitem in panel.Controls)
				{
					if (listitem.Name == name)
					{
						listitem.Dock = DockStyle.Fill;
						listitem.Visible = true;
					}
					else
					{
						listitem.Dock = DockStyle.None;
						listitem.Visible = false;
					}
				}

				#endregion

				if (!panel.Controls.ContainsKey(name))
				{
					panel.Controls.Add(uControl);
				}
			}

		}

        #endregion

        #region 基础信息

        private void btn_desc_Click(object sender, EventArgs e)
        {
            // Passing the panel's own name keeps only a child also named panel1 visible and hides
            // and undocks every other child.
            CheckControl("panel1", null);
        }

        #endregion

        #region 窗体加载

        private void UTigerPayTab_Load(object sender, EventArgs e)
		{
			// Loading opens the store settings first; the handler ignores sender and args.
			btn_base_Click(null, null);
		}

        #endregion

        private void btn_item_Click(object sender, EventArgs e)
        {
            try
            {
                string name = "UItems";
                UItems frm = new UItems() { Name = name, Dock = DockStyle.Fill };
                CheckControl(name, frm);
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.ToString());
            }
        }

        #region 组件设计器生成的代码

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
        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_desc = new System.Windows.Forms.Button();
            this.btn_base = new System.Windows.Forms.Button();
            this.btn_item = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btn_desc
            // 
            this.btn_desc.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_desc.Location = new System.Drawing.Point(346, 0);
            this.btn_desc.Name = "btn_desc";
            this.btn_desc.Size = new System.Drawing.Size(174, 34);
            this.btn_desc.TabIndex = 26;
            this.btn_desc.Text = "基本信息";
            this.btn_desc.UseVisualStyleBackColor = true;
            this.btn_desc.Click += new System.EventHandler(this.btn_desc_Click);
            // 
            // btn_base
            // 
            this.btn_base.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_base.Location = new System.Drawing.Point(0, 0);
            this.btn_base.Name = "btn_base";
            this.btn_base.Size = new System.Drawing.Size(174, 34);
            this.btn_base.TabIndex = 27;
            this.btn_base.Text = "店铺设置";
            this.btn_base.UseVisualStyleBackColor = true;
            this.btn_base.Click += new System.EventHandler(this.btn_base_Click);
            // 
            // btn_item
            // 
            this.btn_item.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_item.Location = new System.Drawing.Point(173, 0);
            this.btn_item.Name = "btn_item";
            this.btn_item.Size = new System.Drawing.Size(174, 34);
            this.btn_item.TabIndex = 26;
            this.btn_item.Text = "商品列表";
            this.btn_item.UseVisualStyleBackColor = true;
            this.btn_item.Click += new System.EventHandler(this.btn_item_Click);
            // 
            // UMeiTuanTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btn_base);
            this.Controls.Add(this.btn_item);
            this.Controls.Add(this.btn_desc);
            this.Name = "UMeiTuanTab";
            this.Size = new System.Drawing.Size(856, 34);
            this.Load += new System.EventHandler(this.UTigerPayTab_Load);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
