namespace Ixdenex.MiddleWare.UI.Action.TigerSelfPay
{
    partial class UDeviceBind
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btn_query = new System.Windows.Forms.Button();
            this.btn_del = new System.Windows.Forms.Button();
            this.register_serial_no = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.device_sn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.device_guid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.create_time = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dataGridView1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(749, 487);
            this.panel1.TabIndex = 4;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.register_serial_no,
            this.device_sn,
            this.device_guid,
            this.create_time});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.GridColor = System.Drawing.SystemColors.Control;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.Size = new System.Drawing.Size(749, 487);
            this.dataGridView1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.btn_query);
            this.panel2.Controls.Add(this.btn_del);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(749, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(151, 487);
            this.panel2.TabIndex = 3;
            // 
            // btn_query
            // 
            this.btn_query.Location = new System.Drawing.Point(18, 12);
            this.btn_query.Name = "btn_query";
            this.btn_query.Size = new System.Drawing.Size(117, 44);
            this.btn_query.TabIndex = 1;
            this.btn_query.Text = "查询";
            this.btn_query.UseVisualStyleBackColor = true;
            this.btn_query.Click += new System.EventHandler(this.btn_query_Click);
            // 
            // btn_del
            // 
            this.btn_del.Location = new System.Drawing.Point(19, 78);
            this.btn_del.Name = "btn_del";
            this.btn_del.Size = new System.Drawing.Size(116, 44);
            this.btn_del.TabIndex = 1;
            this.btn_del.Text = "更新";
            this.btn_del.UseVisualStyleBackColor = true;
            this.btn_del.Click += new System.EventHandler(this.btn_del_Click);
            // 
            // register_serial_no
            // 
            this.register_serial_no.DataPropertyName = "register_serial_no";
            this.register_serial_no.HeaderText = "设备注册号";
            this.register_serial_no.Name = "register_serial_no";
            this.register_serial_no.ReadOnly = true;
            // 
            // device_sn
            // 
            this.device_sn.DataPropertyName = "device_sn";
            this.device_sn.HeaderText = "设备_序列号";
            this.device_sn.Name = "device_sn";
            this.device_sn.ReadOnly = true;
            this.device_sn.Width = 200;
            // 
            // device_guid
            // 
            this.device_guid.DataPropertyName = "device_guid";
            this.device_guid.HeaderText = "设备_唯一标识";
            this.device_guid.Name = "device_guid";
            this.device_guid.ReadOnly = true;
            this.device_guid.Width = 250;
            // 
            // create_time
            // 
            this.create_time.DataPropertyName = "create_time";
            this.create_time.HeaderText = "创建_时间";
            this.create_time.Name = "create_time";
            this.create_time.ReadOnly = true;
            this.create_time.Width = 150;
            // 
            // UDeviceBind
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Name = "UDeviceBind";
            this.Size = new System.Drawing.Size(900, 487);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button btn_query;
        private System.Windows.Forms.Button btn_del;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridViewTextBoxColumn register_serial_no;
        private System.Windows.Forms.DataGridViewTextBoxColumn device_sn;
        private System.Windows.Forms.DataGridViewTextBoxColumn device_guid;
        private System.Windows.Forms.DataGridViewTextBoxColumn create_time;
    }
}
