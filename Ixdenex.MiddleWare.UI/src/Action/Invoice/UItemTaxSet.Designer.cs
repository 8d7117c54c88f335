namespace Ixdenex.MiddleWare.UI.Action.Invoice
{
    partial class UItemTaxSet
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.dg_mchs = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.tb_tax_no = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tb_data_value = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.cmb_data_type = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.num_item_tax_rate = new System.Windows.Forms.NumericUpDown();
            this.btn_save = new System.Windows.Forms.Button();
            this.btn_add = new System.Windows.Forms.Button();
            this.lb_text_message = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.data_type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.data_value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tax_no = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tax_rate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dg_mchs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_item_tax_rate)).BeginInit();
            this.SuspendLayout();
            // 
            // dg_mchs
            // 
            this.dg_mchs.AllowUserToAddRows = false;
            this.dg_mchs.BackgroundColor = System.Drawing.Color.White;
            this.dg_mchs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dg_mchs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.data_type,
            this.data_value,
            this.tax_no,
            this.tax_rate});
            this.dg_mchs.Dock = System.Windows.Forms.DockStyle.Top;
            this.dg_mchs.GridColor = System.Drawing.SystemColors.Control;
            this.dg_mchs.Location = new System.Drawing.Point(0, 0);
            this.dg_mchs.Name = "dg_mchs";
            this.dg_mchs.RowTemplate.Height = 23;
            this.dg_mchs.Size = new System.Drawing.Size(846, 319);
            this.dg_mchs.TabIndex = 98;
            this.dg_mchs.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dg_mchs_CellMouseClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(57, 405);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 145;
            this.label1.Text = "分区规则编码";
            // 
            // tb_tax_no
            // 
            this.tb_tax_no.Location = new System.Drawing.Point(140, 401);
            this.tb_tax_no.Name = "tb_tax_no";
            this.tb_tax_no.Size = new System.Drawing.Size(190, 21);
            this.tb_tax_no.TabIndex = 148;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(350, 362);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 146;
            this.label3.Text = "数值";
            // 
            // tb_data_value
            // 
            this.tb_data_value.Location = new System.Drawing.Point(409, 358);
            this.tb_data_value.Name = "tb_data_value";
            this.tb_data_value.Size = new System.Drawing.Size(190, 21);
            this.tb_data_value.TabIndex = 149;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(45, 362);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(89, 12);
            this.label11.TabIndex = 151;
            this.label11.Text = "分区管理类型";
            // 
            // cmb_data_type
            // 
            this.cmb_data_type.DisplayMember = "Text";
            this.cmb_data_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_data_type.FormattingEnabled = true;
            this.cmb_data_type.Items.AddRange(new object[] {
            "请选择"});
            this.cmb_data_type.Location = new System.Drawing.Point(140, 358);
            this.cmb_data_type.Name = "cmb_data_type";
            this.cmb_data_type.Size = new System.Drawing.Size(190, 20);
            this.cmb_data_type.TabIndex = 152;
            this.cmb_data_type.ValueMember = "Value";
            this.cmb_data_type.SelectedIndexChanged += new System.EventHandler(this.cmb_data_type_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(374, 405);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 145;
            this.label2.Text = "税率";
            // 
            // num_item_tax_rate
            // 
            this.num_item_tax_rate.Location = new System.Drawing.Point(409, 401);
            this.num_item_tax_rate.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.num_item_tax_rate.Name = "num_item_tax_rate";
            this.num_item_tax_rate.Size = new System.Drawing.Size(190, 21);
            this.num_item_tax_rate.TabIndex = 157;
            this.num_item_tax_rate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.num_item_tax_rate.Value = new decimal(new int[] {
            17,
            0,
            0,
            0});
            // 
            // btn_save
            // 
            this.btn_save.Location = new System.Drawing.Point(322, 518);
            this.btn_save.Name = "btn_save";
            this.btn_save.Size = new System.Drawing.Size(126, 41);
            this.btn_save.TabIndex = 153;
            this.btn_save.Text = "保存";
            this.btn_save.UseVisualStyleBackColor = true;
            this.btn_save.Click += new System.EventHandler(this.btn_save_Click);
            // 
            // btn_add
            // 
            this.btn_add.Location = new System.Drawing.Point(305, 457);
            this.btn_add.Name = "btn_add";
            this.btn_add.Size = new System.Drawing.Size(159, 23);
            this.btn_add.TabIndex = 154;
            this.btn_add.Text = "添加/更新/删除";
            this.btn_add.UseVisualStyleBackColor = true;
            this.btn_add.Click += new System.EventHandler(this.btn_add_Click);
            // 
            // lb_text_message
            // 
            this.lb_text_message.AutoSize = true;
            this.lb_text_message.Location = new System.Drawing.Point(605, 362);
            this.lb_text_message.Name = "lb_text_message";
            this.lb_text_message.Size = new System.Drawing.Size(161, 12);
            this.lb_text_message.TabIndex = 155;
            this.lb_text_message.Text = "提示:数值用于比较，用英文逗号";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(603, 405);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(11, 12);
            this.label4.TabIndex = 156;
            this.label4.Text = "label4";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 329);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(677, 12);
            this.label5.TabIndex = 155;
            this.label5.Text = "分区管理说明：\r\n";
            // 
            // data_type
            // 
            this.data_type.HeaderText = "分区管理类型";
            this.data_type.Name = "data_type";
            this.data_type.ReadOnly = true;
            this.data_type.Width = 260;
            // 
            // data_value
            // 
            this.data_value.HeaderText = "数值";
            this.data_value.Name = "data_value";
            this.data_value.ReadOnly = true;
            this.data_value.Width = 250;
            // 
            // tax_no
            // 
            this.tax_no.HeaderText = "分区规则编码";
            this.tax_no.Name = "tax_no";
            this.tax_no.Width = 160;
            // 
            // tax_rate
            // 
            this.tax_rate.HeaderText = "税率";
            this.tax_rate.Name = "tax_rate";
            // 
            // UItemTaxSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.num_item_tax_rate);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lb_text_message);
            this.Controls.Add(this.btn_add);
            this.Controls.Add(this.btn_save);
            this.Controls.Add(this.cmb_data_type);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tb_tax_no);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tb_data_value);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.dg_mchs);
            this.Name = "UItemTaxSet";
            this.Size = new System.Drawing.Size(846, 566);
            ((System.ComponentModel.ISupportInitialize)(this.dg_mchs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_item_tax_rate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dg_mchs;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tb_tax_no;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tb_data_value;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox cmb_data_type;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btn_save;
        private System.Windows.Forms.Button btn_add;
        private System.Windows.Forms.Label lb_text_message;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown num_item_tax_rate;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.DataGridViewTextBoxColumn data_type;
        private System.Windows.Forms.DataGridViewTextBoxColumn data_value;
        private System.Windows.Forms.DataGridViewTextBoxColumn tax_no;
        private System.Windows.Forms.DataGridViewTextBoxColumn tax_rate;
    }
}
