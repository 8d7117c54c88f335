namespace Ixdenex.MiddleWare.UI.Action.WechatScanCodeBuy
{
    partial class UVipInitSet
    {

        private System.ComponentModel.IContainer components = null;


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
            this.label1 = new System.Windows.Forms.Label();
            this.cmb_vip_type = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmb_vip_region = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tb_vip_prefix = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tb_vip_suffix = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cmb_user = new System.Windows.Forms.ComboBox();
            this.cb_jump_4 = new System.Windows.Forms.CheckBox();
            this.cb_jump_7 = new System.Windows.Forms.CheckBox();
            this.btn_saveSetting = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.num_validmonth = new System.Windows.Forms.NumericUpDown();
            this.tb_vip_init_flowno = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.tb_vip_init_integral = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.num_validmonth)).BeginInit();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(76, 71);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "会员类型";
            this.cmb_vip_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_vip_type.FormattingEnabled = true;
            this.cmb_vip_type.Location = new System.Drawing.Point(135, 68);
            this.cmb_vip_type.Name = "cmb_vip_type";
            this.cmb_vip_type.Size = new System.Drawing.Size(174, 20);
            this.cmb_vip_type.TabIndex = 1;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(357, 71);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "会员区域";
            this.cmb_vip_region.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_vip_region.FormattingEnabled = true;
            this.cmb_vip_region.Location = new System.Drawing.Point(420, 68);
            this.cmb_vip_region.Name = "cmb_vip_region";
            this.cmb_vip_region.Size = new System.Drawing.Size(174, 20);
            this.cmb_vip_region.TabIndex = 1;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(76, 110);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "号码前缀";
            this.tb_vip_prefix.Location = new System.Drawing.Point(135, 107);
            this.tb_vip_prefix.MaxLength = 5;
            this.tb_vip_prefix.Name = "tb_vip_prefix";
            this.tb_vip_prefix.Size = new System.Drawing.Size(174, 21);
            this.tb_vip_prefix.TabIndex = 3;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(357, 110);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 2;
            this.label4.Text = "号码后缀";
            this.tb_vip_suffix.Location = new System.Drawing.Point(420, 107);
            this.tb_vip_suffix.MaxLength = 5;
            this.tb_vip_suffix.Name = "tb_vip_suffix";
            this.tb_vip_suffix.Size = new System.Drawing.Size(174, 21);
            this.tb_vip_suffix.TabIndex = 3;
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(64, 148);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 0;
            this.label7.Text = "售卡收银员";
            this.cmb_user.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_user.FormattingEnabled = true;
            this.cmb_user.Location = new System.Drawing.Point(135, 145);
            this.cmb_user.Name = "cmb_user";
            this.cmb_user.Size = new System.Drawing.Size(174, 20);
            this.cmb_user.TabIndex = 1;
            this.cb_jump_4.AutoSize = true;
            this.cb_jump_4.Location = new System.Drawing.Point(420, 185);
            this.cb_jump_4.Name = "cb_jump_4";
            this.cb_jump_4.Size = new System.Drawing.Size(54, 16);
            this.cb_jump_4.TabIndex = 5;
            this.cb_jump_4.Text = "跳转4";
            this.cb_jump_4.UseVisualStyleBackColor = true;
            this.cb_jump_7.AutoSize = true;
            this.cb_jump_7.Location = new System.Drawing.Point(540, 185);
            this.cb_jump_7.Name = "cb_jump_7";
            this.cb_jump_7.Size = new System.Drawing.Size(54, 16);
            this.cb_jump_7.TabIndex = 5;
            this.cb_jump_7.Text = "跳转7";
            this.cb_jump_7.UseVisualStyleBackColor = true;
            this.btn_saveSetting.Location = new System.Drawing.Point(290, 283);
            this.btn_saveSetting.Name = "btn_saveSetting";
            this.btn_saveSetting.Size = new System.Drawing.Size(120, 42);
            this.btn_saveSetting.TabIndex = 6;
            this.btn_saveSetting.Text = "保存";
            this.btn_saveSetting.UseVisualStyleBackColor = true;
            this.btn_saveSetting.Click += new System.EventHandler(this.btn_saveSetting_Click);
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(337, 148);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = "有效期(月数)";
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(600, 148);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(161, 12);
            this.label6.TabIndex = 7;
            this.label6.Text = "会员有效期默认是从【0001】";
            this.num_validmonth.Location = new System.Drawing.Point(420, 144);
            this.num_validmonth.Name = "num_validmonth";
            this.num_validmonth.Size = new System.Drawing.Size(174, 21);
            this.num_validmonth.TabIndex = 8;
            this.num_validmonth.Value = new decimal(new int[] { 12, 0, 0, 0 });
            this.tb_vip_init_flowno.Location = new System.Drawing.Point(135, 183);
            this.tb_vip_init_flowno.MaxLength = 10;
            this.tb_vip_init_flowno.Name = "tb_vip_init_flowno";
            this.tb_vip_init_flowno.Size = new System.Drawing.Size(174, 21);
            this.tb_vip_init_flowno.TabIndex = 10;
            this.tb_vip_init_flowno.Text = "";
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(52, 185);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(77, 12);
            this.label8.TabIndex = 9;
            this.label8.Text = "卡序列号初始";
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(51, 230);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(77, 12);
            this.label9.TabIndex = 9;
            this.label9.Text = "售卡初始积分";
            this.tb_vip_init_integral.Location = new System.Drawing.Point(135, 226);
            this.tb_vip_init_integral.MaxLength = 10;
            this.tb_vip_init_integral.Name = "tb_vip_init_integral";
            this.tb_vip_init_integral.Size = new System.Drawing.Size(139, 21);
            this.tb_vip_init_integral.TabIndex = 10;
            this.tb_vip_init_integral.Text = "";
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(280, 230);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(29, 12);
            this.label10.TabIndex = 9;
            this.label10.Text = "最多";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tb_vip_init_integral);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.tb_vip_init_flowno);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.num_validmonth);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.btn_saveSetting);
            this.Controls.Add(this.cb_jump_7);
            this.Controls.Add(this.cb_jump_4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cmb_vip_type);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tb_vip_suffix);
            this.Controls.Add(this.cmb_user);
            this.Controls.Add(this.tb_vip_prefix);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmb_vip_region);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Name = "UVipInitSet";
            this.Size = new System.Drawing.Size(818, 445);
            this.Load += new System.EventHandler(this.UVipSet_Load);
            ((System.ComponentModel.ISupportInitialize)(this.num_validmonth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();


        }

        private System.Windows.Forms.ComboBox cmb_vip_type;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmb_vip_region;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox cb_jump_7;
        private System.Windows.Forms.CheckBox cb_jump_4;
        private System.Windows.Forms.TextBox tb_vip_suffix;
        private System.Windows.Forms.TextBox tb_vip_prefix;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmb_user;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btn_saveSetting;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown num_validmonth;
        private System.Windows.Forms.TextBox tb_vip_init_flowno;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tb_vip_init_integral;
        private System.Windows.Forms.Label label10;
    }
}
