namespace Ixdenex.MiddleWare.UI.Action.TigerSelfPay
{
    partial class UTigerMobilePayTab
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_base = new System.Windows.Forms.Button();
            this.btn_selfposSet = new System.Windows.Forms.Button();
            this.btn_vip_init = new System.Windows.Forms.Button();
            this.btn_mobile_desc = new System.Windows.Forms.Button();
            this.btn_device_bind = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btn_base
            // 
            this.btn_base.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_base.Location = new System.Drawing.Point(0, 0);
            this.btn_base.Name = "btn_base";
            this.btn_base.Size = new System.Drawing.Size(174, 34);
            this.btn_base.TabIndex = 27;
            this.btn_base.Text = "基础配置";
            this.btn_base.UseVisualStyleBackColor = true;
            this.btn_base.Click += new System.EventHandler(this.btn_base_Click);
            // 
            // btn_selfposSet
            // 
            this.btn_selfposSet.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_selfposSet.Location = new System.Drawing.Point(347, 0);
            this.btn_selfposSet.Name = "btn_selfposSet";
            this.btn_selfposSet.Size = new System.Drawing.Size(174, 34);
            this.btn_selfposSet.TabIndex = 27;
            this.btn_selfposSet.Text = "自助机参数设置";
            this.btn_selfposSet.UseVisualStyleBackColor = true;
            this.btn_selfposSet.Click += new System.EventHandler(this.btn_selfposSet_Click);
            // 
            // btn_vip_init
            // 
            this.btn_vip_init.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_vip_init.Location = new System.Drawing.Point(520, 0);
            this.btn_vip_init.Name = "btn_vip_init";
            this.btn_vip_init.Size = new System.Drawing.Size(174, 34);
            this.btn_vip_init.TabIndex = 27;
            this.btn_vip_init.Text = "会员信息初始化";
            this.btn_vip_init.UseVisualStyleBackColor = true;
            this.btn_vip_init.Click += new System.EventHandler(this.btn_vip_init_Click);
            // 
            // btn_mobile_desc
            // 
            this.btn_mobile_desc.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_mobile_desc.Location = new System.Drawing.Point(174, 0);
            this.btn_mobile_desc.Name = "btn_mobile_desc";
            this.btn_mobile_desc.Size = new System.Drawing.Size(174, 34);
            this.btn_mobile_desc.TabIndex = 26;
            this.btn_mobile_desc.Text = "手机支付说明";
            this.btn_mobile_desc.UseVisualStyleBackColor = true;
            this.btn_mobile_desc.Click += new System.EventHandler(this.btn_mobile_desc_Click);
            // 
            // btn_device_bind
            // 
            this.btn_device_bind.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_device_bind.Location = new System.Drawing.Point(693, 0);
            this.btn_device_bind.Name = "btn_device_bind";
            this.btn_device_bind.Size = new System.Drawing.Size(174, 34);
            this.btn_device_bind.TabIndex = 27;
            this.btn_device_bind.Text = "设备绑定";
            this.btn_device_bind.UseVisualStyleBackColor = true;
            this.btn_device_bind.Click += new System.EventHandler(this.btn_device_bind_Click);
            // 
            // UTigerMobilePayTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btn_device_bind);
            this.Controls.Add(this.btn_vip_init);
            this.Controls.Add(this.btn_selfposSet);
            this.Controls.Add(this.btn_base);
            this.Controls.Add(this.btn_mobile_desc);
            this.Name = "UTigerMobilePayTab";
            this.Size = new System.Drawing.Size(947, 34);
            this.Load += new System.EventHandler(this.UTigerMobilePayTab_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btn_base;
        private System.Windows.Forms.Button btn_selfposSet;
        private System.Windows.Forms.Button btn_vip_init;
        private System.Windows.Forms.Button btn_mobile_desc;
        private System.Windows.Forms.Button btn_device_bind;
    }
}
