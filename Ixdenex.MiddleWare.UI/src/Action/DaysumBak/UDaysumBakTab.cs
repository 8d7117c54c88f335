/*
 * A strip of three buttons switches which page fills the form's "Main" panel: each handler passes
 * a name, and optionally a new control, to CheckControl, which shows the child with that name,
 * hides and undocks the others, and adds the new control only when no child has that name yet.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.DaysumBak
{
    /// <summary>
    /// 场内资源
    /// </summary>
    public class UDaysumBakTab : UserControl
    {
        private System.ComponentModel.IContainer components;

        public UDaysumBakTab()
        {
            InitializeComponent();
        }

        private void btn_base_Click(object sender, EventArgs e)
        {
            string name = "btn_base";

            // The name must match the one passed to CheckControl; on later clicks the existing
            // UBaseSet is shown and this new one is not added.
            UBaseSet control = new UBaseSet();
            control.Name = "btn_base";
            control.Dock = DockStyle.Fill;
            CheckControl(name, control);
        }

        /// <summary>修改Tab页</summary>
        private void CheckControl(string name, Control uControl)
        {
            //获得放置自定义控件的Panel 表格多的时候肯定要替换成滚动容器
            Panel panDownTab = null;
            Form form = this.FindForm();
            // ContainsKey checks only direct children, so "Main" must sit directly on the form,
            // and it must be a Panel for the cast.
            if (form.Controls.ContainsKey("Main"))
            {
                panDownTab = (Panel)form.Controls.Find("Main", true).First();
            }

            //如果 该Panel不存在
            if (panDownTab == null)
            {
                return;
            }

            foreach (Control control in panDownTab.Controls)
            {
                if (control.Name == name)
                {
                    //当存在 设置为可见
                    control.Dock = DockStyle.Fill;
                    control.Visible = true;
                }
                else
                {
                    //其余的都设置为不填充并隐藏
                    control.Dock = DockStyle.None;
                    control.Visible = false;
                }
            }

            //不等于null的时候表示 Tab页面需要加载 否则直接显示 重复都不要加载了
            if (uControl != null)
            {
                //如果存在就不加载了 重复加载就重复了
                if (panDownTab.Controls.ContainsKey(name))
                {
                    return;
                }

                // The loop above has already hidden the other pages, so this control, visible by
                // default, is the only one shown.
                panDownTab.Controls.Add(uControl);
            }
        }


        private void btn_desc_Click(object sender, EventArgs e)
        {
            // Only shows an existing "btn_desc" child; with none, every page ends up hidden.
            CheckControl("btn_desc", null);
        }

        private void btn_import_Click(object sender, EventArgs e)
        {
          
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

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_base = new System.Windows.Forms.Button();
            this.btn_desc = new System.Windows.Forms.Button();
            this.btn_import = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btn_base
            // 
            this.btn_base.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_base.Location = new System.Drawing.Point(0, 0);
            this.btn_base.Name = "btn_base";
            this.btn_base.Size = new System.Drawing.Size(174, 34);
            this.btn_base.TabIndex = 27;
            this.btn_base.Text = "修改基差";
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
            this.btn_desc.Text = "日结说明";
            this.btn_desc.UseVisualStyleBackColor = true;
            this.btn_desc.Click += new System.EventHandler(this.btn_desc_Click);
            // 
            // btn_import
            // 
            this.btn_import.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_import.Location = new System.Drawing.Point(346, 0);
            this.btn_import.Name = "btn_import";
            this.btn_import.Size = new System.Drawing.Size(174, 34);
            this.btn_import.TabIndex = 27;
            this.btn_import.Text = "导入数据";
            this.btn_import.UseVisualStyleBackColor = true;
            this.btn_import.Click += new System.EventHandler(this.btn_import_Click);
            // 
            // UDaysumBakTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btn_import);
            this.Controls.Add(this.btn_base);
            this.Controls.Add(this.btn_desc);
            this.Name = "UDaysumBakTab";
            this.Size = new System.Drawing.Size(565, 34);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btn_base;
        private System.Windows.Forms.Button btn_desc;


        private System.Windows.Forms.Button btn_import;

    }
}
