namespace Ixdenex.MiddleWare.UI.Action.AlipayCoupon
{
    partial class AlipayCouponConfigEditor
    {
        /// <summary>
        /// 必需的设计器变量。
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlipayCouponConfigEditor));
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.支付宝神券 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtAuthUrl = new System.Windows.Forms.TextBox();
            this.btnPCAuth = new System.Windows.Forms.Button();
            this.btnAlipayAppAuth = new System.Windows.Forms.Button();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.支付宝神券,
            this.Column5});
            this.dataGridView1.Location = new System.Drawing.Point(36, 23);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(610, 210);
            this.dataGridView1.TabIndex = 1;
            this.dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellClick);
            this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "branch_no";
            this.Column1.HeaderText = "门店编码";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "branch_name";
            this.Column2.HeaderText = "门店名称";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // Column3
            // 
            this.Column3.DataPropertyName = "ali_shop_id";
            this.Column3.HeaderText = "支付宝门店编码（数字、大写字母、下划线）";
            this.Column3.Name = "Column3";
            this.Column3.Width = 140;
            // 
            // 支付宝神券
            // 
            this.支付宝神券.DataPropertyName = "coupon_role";
            this.支付宝神券.HeaderText = "是否对接支付宝神券";
            this.支付宝神券.Name = "支付宝神券";
            this.支付宝神券.Width = 80;
            // 
            // Column5
            // 
            this.Column5.DataPropertyName = "eshop_role";
            this.Column5.HeaderText = "是否对接线上购";
            this.Column5.Name = "Column5";
            this.Column5.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.Location = new System.Drawing.Point(571, 483);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSave.Location = new System.Drawing.Point(475, 483);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.Color.Maroon;
            this.label1.Location = new System.Drawing.Point(36, 298);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(610, 163);
            this.label1.TabIndex = 6;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(34, 251);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 7;
            this.label2.Text = "授权URL：";
            // 
            // txtAuthUrl
            // 
            this.txtAuthUrl.Location = new System.Drawing.Point(96, 246);
            this.txtAuthUrl.Name = "txtAuthUrl";
            this.txtAuthUrl.ReadOnly = true;
            this.txtAuthUrl.Size = new System.Drawing.Size(336, 21);
            this.txtAuthUrl.TabIndex = 8;
            // 
            // btnPCAuth
            // 
            this.btnPCAuth.Location = new System.Drawing.Point(438, 245);
            this.btnPCAuth.Name = "btnPCAuth";
            this.btnPCAuth.Size = new System.Drawing.Size(100, 23);
            this.btnPCAuth.TabIndex = 9;
            this.btnPCAuth.Text = "PC授权";
            this.btnPCAuth.UseVisualStyleBackColor = true;
            this.btnPCAuth.Click += new System.EventHandler(this.btnPCAuth_Click);
            // 
            // btnAlipayAppAuth
            // 
            this.btnAlipayAppAuth.Location = new System.Drawing.Point(546, 245);
            this.btnAlipayAppAuth.Name = "btnAlipayAppAuth";
            this.btnAlipayAppAuth.Size = new System.Drawing.Size(100, 23);
            this.btnAlipayAppAuth.TabIndex = 10;
            this.btnAlipayAppAuth.Text = "支付宝客户端授权";
            this.btnAlipayAppAuth.UseVisualStyleBackColor = true;
            this.btnAlipayAppAuth.Click += new System.EventHandler(this.btnAlipayAppAuth_Click);
            // 
            // AlipayCouponConfigEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnAlipayAppAuth);
            this.Controls.Add(this.btnPCAuth);
            this.Controls.Add(this.txtAuthUrl);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.dataGridView1);
            this.Name = "AlipayCouponConfigEditor";
            this.Size = new System.Drawing.Size(670, 522);
            this.Load += new System.EventHandler(this.AlipayCouponConfigEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.BindingSource bindingSource1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewCheckBoxColumn 支付宝神券;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtAuthUrl;
        private System.Windows.Forms.Button btnPCAuth;
        private System.Windows.Forms.Button btnAlipayAppAuth;
    }
}
