namespace Ixdenex.MiddleWare.UI.Action.Wechat
{
    partial class UBaseSet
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.cb_OpenBranch = new System.Windows.Forms.CheckBox();
            this.btn_selectBranch = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.tb_BranchMidderWareUrl = new System.Windows.Forms.MaskedTextBox();
            this.btn_enter = new System.Windows.Forms.Button();
            this.tb_MiddleWareUrl = new System.Windows.Forms.MaskedTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.cb_nouploadItem = new System.Windows.Forms.CheckBox();
            this.dg_mchs = new System.Windows.Forms.DataGridView();
            this.user_branch = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.appid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mch1_id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mch2_id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btn_add_mch = new System.Windows.Forms.Button();
            this.tb_mch2_id = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.tb_mch1_id = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.tb_appid = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cmb_branch_type = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btn_sync_url = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dg_mchs)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label22);
            this.groupBox1.Controls.Add(this.cb_OpenBranch);
            this.groupBox1.Controls.Add(this.btn_selectBranch);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.tb_BranchMidderWareUrl);
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox1.Location = new System.Drawing.Point(30, 45);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(934, 138);
            this.groupBox1.TabIndex = 95;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "分支设置";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(310, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(407, 12);
            this.label2.TabIndex = 88;
            this.label2.Text = "分支中间件地址从系统参数读取";
            // 
            // label22
            // 
            this.label22.ForeColor = System.Drawing.Color.Black;
            this.label22.Location = new System.Drawing.Point(259, 96);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(210, 17);
            this.label22.TabIndex = 35;
            this.label22.Text = "选择需要下载数据的分支";
            // 
            // cb_OpenBranch
            // 
            this.cb_OpenBranch.AutoSize = true;
            this.cb_OpenBranch.ForeColor = System.Drawing.Color.Black;
            this.cb_OpenBranch.Location = new System.Drawing.Point(110, 27);
            this.cb_OpenBranch.Name = "cb_OpenBranch";
            this.cb_OpenBranch.Size = new System.Drawing.Size(228, 16);
            this.cb_OpenBranch.TabIndex = 2;
            this.cb_OpenBranch.Text = "启用分支";
            this.cb_OpenBranch.UseVisualStyleBackColor = true;
            this.cb_OpenBranch.CheckedChanged += new System.EventHandler(this.cb_OpenBranch_CheckedChanged);
            // 
            // btn_selectBranch
            // 
            this.btn_selectBranch.Enabled = false;
            this.btn_selectBranch.Location = new System.Drawing.Point(108, 90);
            this.btn_selectBranch.Name = "btn_selectBranch";
            this.btn_selectBranch.Size = new System.Drawing.Size(145, 23);
            this.btn_selectBranch.TabIndex = 34;
            this.btn_selectBranch.Text = "选择分支";
            this.btn_selectBranch.UseVisualStyleBackColor = true;
            this.btn_selectBranch.Click += new System.EventHandler(this.btn_selectBranch_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(15, 57);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(89, 12);
            this.label8.TabIndex = 3;
            this.label8.Text = "分支中间件地址：";
            // 
            // label9
            // 
            this.label9.ForeColor = System.Drawing.Color.Black;
            this.label9.Location = new System.Drawing.Point(338, 28);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(265, 17);
            this.label9.TabIndex = 12;
            this.label9.Text = "启用后可按分支配置商户";
            // 
            // tb_BranchMidderWareUrl
            // 
            this.tb_BranchMidderWareUrl.Enabled = false;
            this.tb_BranchMidderWareUrl.Location = new System.Drawing.Point(110, 54);
            this.tb_BranchMidderWareUrl.Name = "tb_BranchMidderWareUrl";
            this.tb_BranchMidderWareUrl.Size = new System.Drawing.Size(194, 21);
            this.tb_BranchMidderWareUrl.TabIndex = 21;
            this.tb_BranchMidderWareUrl.Text = "";
            // 
            // btn_enter
            // 
            this.btn_enter.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_enter.Location = new System.Drawing.Point(381, 552);
            this.btn_enter.Name = "btn_enter";
            this.btn_enter.Size = new System.Drawing.Size(118, 40);
            this.btn_enter.TabIndex = 92;
            this.btn_enter.Text = "确定";
            this.btn_enter.UseVisualStyleBackColor = true;
            this.btn_enter.Click += new System.EventHandler(this.btn_enter_Click);
            // 
            // tb_MiddleWareUrl
            // 
            this.tb_MiddleWareUrl.Enabled = false;
            this.tb_MiddleWareUrl.Location = new System.Drawing.Point(138, 11);
            this.tb_MiddleWareUrl.Name = "tb_MiddleWareUrl";
            this.tb_MiddleWareUrl.Size = new System.Drawing.Size(196, 21);
            this.tb_MiddleWareUrl.TabIndex = 88;
            this.tb_MiddleWareUrl.Text = "";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(68, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 86;
            this.label1.Text = "中间件地址：";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Location = new System.Drawing.Point(467, 15);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(383, 12);
            this.label7.TabIndex = 87;
            this.label7.Text = "中间件地址从系统参数读取";
            // 
            // cb_nouploadItem
            // 
            this.cb_nouploadItem.AutoSize = true;
            this.cb_nouploadItem.ForeColor = System.Drawing.Color.Black;
            this.cb_nouploadItem.Location = new System.Drawing.Point(138, 530);
            this.cb_nouploadItem.Name = "cb_nouploadItem";
            this.cb_nouploadItem.Size = new System.Drawing.Size(630, 16);
            this.cb_nouploadItem.TabIndex = 96;
            this.cb_nouploadItem.Text = "不上传商品明细";
            this.cb_nouploadItem.UseVisualStyleBackColor = true;
            // 
            // dg_mchs
            // 
            this.dg_mchs.AllowUserToAddRows = false;
            this.dg_mchs.BackgroundColor = System.Drawing.Color.White;
            this.dg_mchs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dg_mchs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.user_branch,
            this.appid,
            this.mch1_id,
            this.mch2_id});
            this.dg_mchs.Dock = System.Windows.Forms.DockStyle.Top;
            this.dg_mchs.GridColor = System.Drawing.SystemColors.Control;
            this.dg_mchs.Location = new System.Drawing.Point(3, 17);
            this.dg_mchs.Name = "dg_mchs";
            this.dg_mchs.RowTemplate.Height = 23;
            this.dg_mchs.Size = new System.Drawing.Size(928, 121);
            this.dg_mchs.TabIndex = 97;
            this.dg_mchs.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dg_mchs_CellMouseClick);
            this.dg_mchs.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dg_mchs_CellMouseDoubleClick);
            // 
            // user_branch
            // 
            this.user_branch.HeaderText = "分支";
            this.user_branch.Name = "user_branch";
            this.user_branch.ReadOnly = true;
            this.user_branch.Width = 260;
            // 
            // appid
            // 
            this.appid.HeaderText = "appid";
            this.appid.Name = "appid";
            this.appid.ReadOnly = true;
            this.appid.Width = 250;
            // 
            // mch1_id
            // 
            this.mch1_id.HeaderText = "mch1_id";
            this.mch1_id.Name = "mch1_id";
            this.mch1_id.ReadOnly = true;
            this.mch1_id.Width = 160;
            // 
            // mch2_id
            // 
            this.mch2_id.HeaderText = "mch2_id";
            this.mch2_id.Name = "mch2_id";
            this.mch2_id.ReadOnly = true;
            this.mch2_id.Width = 160;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.btn_add_mch);
            this.groupBox2.Controls.Add(this.tb_mch2_id);
            this.groupBox2.Controls.Add(this.label20);
            this.groupBox2.Controls.Add(this.label15);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.tb_mch1_id);
            this.groupBox2.Controls.Add(this.label18);
            this.groupBox2.Controls.Add(this.label19);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.tb_appid);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.cmb_branch_type);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.dg_mchs);
            this.groupBox2.Location = new System.Drawing.Point(30, 189);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(934, 324);
            this.groupBox2.TabIndex = 99;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "商户设置";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(346, 167);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(257, 12);
            this.label4.TabIndex = 112;
            this.label4.Text = "选择商户所属分支";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(92, 143);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(365, 12);
            this.label3.TabIndex = 111;
            this.label3.Text = "单击表格行可编辑，双击表格行可删除";
            // 
            // btn_add_mch
            // 
            this.btn_add_mch.Location = new System.Drawing.Point(174, 281);
            this.btn_add_mch.Name = "btn_add_mch";
            this.btn_add_mch.Size = new System.Drawing.Size(166, 37);
            this.btn_add_mch.TabIndex = 110;
            this.btn_add_mch.Text = "添加/修改";
            this.btn_add_mch.UseVisualStyleBackColor = true;
            this.btn_add_mch.Click += new System.EventHandler(this.btn_add_mch_Click);
            // 
            // tb_mch2_id
            // 
            this.tb_mch2_id.ForeColor = System.Drawing.Color.Black;
            this.tb_mch2_id.Location = new System.Drawing.Point(174, 252);
            this.tb_mch2_id.Name = "tb_mch2_id";
            this.tb_mch2_id.Size = new System.Drawing.Size(166, 21);
            this.tb_mch2_id.TabIndex = 109;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.ForeColor = System.Drawing.Color.Black;
            this.label20.Location = new System.Drawing.Point(345, 290);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(437, 12);
            this.label20.TabIndex = 108;
            this.label20.Text = "添加或修改当前分支的商户";
            this.label20.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.ForeColor = System.Drawing.Color.Black;
            this.label15.Location = new System.Drawing.Point(343, 257);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(281, 12);
            this.label15.TabIndex = 108;
            this.label15.Text = "子商户号";
            this.label15.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.Location = new System.Drawing.Point(74, 255);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(95, 12);
            this.label12.TabIndex = 108;
            this.label12.Text = "mch2_id：";
            this.label12.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tb_mch1_id
            // 
            this.tb_mch1_id.ForeColor = System.Drawing.Color.Black;
            this.tb_mch1_id.Location = new System.Drawing.Point(174, 222);
            this.tb_mch1_id.Name = "tb_mch1_id";
            this.tb_mch1_id.Size = new System.Drawing.Size(165, 21);
            this.tb_mch1_id.TabIndex = 107;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(86, 227);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(83, 12);
            this.label18.TabIndex = 106;
            this.label18.Text = "mch1_id：";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(346, 197);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(575, 12);
            this.label19.TabIndex = 106;
            this.label19.Text = "公众号或小程序的appid";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(345, 225);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(365, 12);
            this.label11.TabIndex = 106;
            this.label11.Text = "商户号";
            // 
            // tb_appid
            // 
            this.tb_appid.ForeColor = System.Drawing.Color.Black;
            this.tb_appid.Location = new System.Drawing.Point(174, 193);
            this.tb_appid.Name = "tb_appid";
            this.tb_appid.Size = new System.Drawing.Size(166, 21);
            this.tb_appid.TabIndex = 105;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(85, 197);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(83, 12);
            this.label10.TabIndex = 104;
            this.label10.Text = "appid：";
            // 
            // cmb_branch_type
            // 
            this.cmb_branch_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_branch_type.FormattingEnabled = true;
            this.cmb_branch_type.Location = new System.Drawing.Point(174, 165);
            this.cmb_branch_type.Name = "cmb_branch_type";
            this.cmb_branch_type.Size = new System.Drawing.Size(166, 20);
            this.cmb_branch_type.TabIndex = 103;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(92, 168);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(77, 12);
            this.label6.TabIndex = 102;
            this.label6.Text = "分支：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Location = new System.Drawing.Point(518, 564);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(173, 12);
            this.label5.TabIndex = 111;
            this.label5.Text = "保存后关闭窗口";
            // 
            // btn_sync_url
            // 
            this.btn_sync_url.Location = new System.Drawing.Point(340, 10);
            this.btn_sync_url.Name = "btn_sync_url";
            this.btn_sync_url.Size = new System.Drawing.Size(121, 23);
            this.btn_sync_url.TabIndex = 119;
            this.btn_sync_url.Text = "同步中间件地址";
            this.btn_sync_url.UseVisualStyleBackColor = true;
            this.btn_sync_url.Click += new System.EventHandler(this.btn_sync_url_Click);
            // 
            // UBaseSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btn_sync_url);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cb_nouploadItem);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btn_enter);
            this.Controls.Add(this.tb_MiddleWareUrl);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label7);
            this.Name = "UBaseSet";
            this.Size = new System.Drawing.Size(1000, 640);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dg_mchs)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.CheckBox cb_OpenBranch;
        private System.Windows.Forms.Button btn_selectBranch;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.MaskedTextBox tb_BranchMidderWareUrl;
        private System.Windows.Forms.Button btn_enter;
        private System.Windows.Forms.MaskedTextBox tb_MiddleWareUrl;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox cb_nouploadItem;
        private System.Windows.Forms.DataGridView dg_mchs;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btn_add_mch;
        private System.Windows.Forms.TextBox tb_mch2_id;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox tb_mch1_id;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox tb_appid;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cmb_branch_type;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DataGridViewTextBoxColumn user_branch;
        private System.Windows.Forms.DataGridViewTextBoxColumn appid;
        private System.Windows.Forms.DataGridViewTextBoxColumn mch1_id;
        private System.Windows.Forms.DataGridViewTextBoxColumn mch2_id;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btn_sync_url;
    }
}
