using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.OMC
{
    partial class OMCTab
    {
        /// <summary>
        /// 设计器
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_desc = new System.Windows.Forms.Button();
            this.btn_base = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btn_desc
            // 
            this.btn_desc.Dock = System.Windows.Forms.DockStyle.Left;
            this.btn_desc.ForeColor = System.Drawing.Color.Blue;
            this.btn_desc.Location = new System.Drawing.Point(173, 0);
            this.btn_desc.Name = "btn_desc";
            this.btn_desc.Size = new System.Drawing.Size(174, 34);
            this.btn_desc.TabIndex = 26;
            this.btn_desc.Text = "设备说明";
            this.btn_desc.UseVisualStyleBackColor = true;
            this.btn_desc.Click += new System.EventHandler(this.btn_desc_Click);
            // 
            // btn_base
            // 
            this.btn_base.Dock = System.Windows.Forms.DockStyle.Left;
            this.btn_base.ForeColor = System.Drawing.Color.Blue;
            this.btn_base.Location = new System.Drawing.Point(0, 0);
            this.btn_base.Name = "btn_base";
            this.btn_base.Size = new System.Drawing.Size(174, 34);
            this.btn_base.TabIndex = 27;
            this.btn_base.Text = "基本信息";
            this.btn_base.UseVisualStyleBackColor = true;
            this.btn_base.Click += new System.EventHandler(this.btn_base_Click);
            // 
            // OMCTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btn_desc);
            this.Controls.Add(this.btn_base);
            this.Name = "OMCTab";
            this.Size = new System.Drawing.Size(614, 34);
            this.Load += new System.EventHandler(this.OMCTab_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btn_desc;
        internal System.Windows.Forms.Button btn_base;
    }
}
