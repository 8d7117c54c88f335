namespace Ixdenex.MiddleWare.UI.Action.TigerSelfPay {
    partial class UBanner {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.tb_banner = new System.Windows.Forms.TextBox();
            this.btn_banner = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dg_mchs = new System.Windows.Forms.DataGridView();
            this.showImage = new System.Windows.Forms.DataGridViewImageColumn();
            this.file_name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btn_del = new System.Windows.Forms.DataGridViewButtonColumn();
            this.btn_see = new System.Windows.Forms.DataGridViewButtonColumn();
            this.screen_type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btn_bottom = new System.Windows.Forms.Button();
            this.btn_top = new System.Windows.Forms.Button();
            this.btn_enter = new System.Windows.Forms.Button();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dg_mchs)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(56, 355);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(125, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "";
            // 
            // tb_banner
            // 
            this.tb_banner.Location = new System.Drawing.Point(187, 351);
            this.tb_banner.Name = "tb_banner";
            this.tb_banner.Size = new System.Drawing.Size(430, 21);
            this.tb_banner.TabIndex = 1;
            this.tb_banner.Tag = "";
            // 
            // btn_banner
            // 
            this.btn_banner.Location = new System.Drawing.Point(703, 350);
            this.btn_banner.Name = "btn_banner";
            this.btn_banner.Size = new System.Drawing.Size(33, 23);
            this.btn_banner.TabIndex = 2;
            this.btn_banner.Tag = "";
            this.btn_banner.Text = "";
            this.btn_banner.UseVisualStyleBackColor = true;
            this.btn_banner.Click += new System.EventHandler(this.banner_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(268, 296);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(347, 12);
            this.label10.TabIndex = 0;
            this.label10.Text = "";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(32, 296);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(209, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dg_mchs);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(819, 291);
            this.panel1.TabIndex = 100;
            // 
            // dg_mchs
            // 
            this.dg_mchs.AllowDrop = true;
            this.dg_mchs.AllowUserToAddRows = false;
            this.dg_mchs.AllowUserToResizeColumns = false;
            this.dg_mchs.AllowUserToResizeRows = false;
            this.dg_mchs.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dg_mchs.BackgroundColor = System.Drawing.Color.White;
            this.dg_mchs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dg_mchs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.showImage,
            this.file_name,
            this.btn_del,
            this.btn_see,
            this.screen_type});
            this.dg_mchs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dg_mchs.GridColor = System.Drawing.SystemColors.Control;
            this.dg_mchs.Location = new System.Drawing.Point(0, 0);
            this.dg_mchs.Name = "dg_mchs";
            this.dg_mchs.RowTemplate.Height = 100;
            this.dg_mchs.Size = new System.Drawing.Size(764, 291);
            this.dg_mchs.TabIndex = 99;
            this.dg_mchs.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dg_mchs_CellMouseClick);
            // 
            // showImage
            // 
            this.showImage.HeaderText = "";
            this.showImage.Name = "showImage";
            this.showImage.ReadOnly = true;
            this.showImage.Width = 200;
            // 
            // file_name
            // 
            this.file_name.HeaderText = "";
            this.file_name.Name = "file_name";
            this.file_name.ReadOnly = true;
            this.file_name.Width = 200;
            // 
            // btn_del
            // 
            this.btn_del.HeaderText = "删除";
            this.btn_del.Name = "btn_del";
            this.btn_del.ReadOnly = true;
            // 
            // btn_see
            // 
            this.btn_see.HeaderText = "预览";
            this.btn_see.Name = "btn_see";
            this.btn_see.ReadOnly = true;
            // 
            // screen_type
            // 
            this.screen_type.HeaderText = "";
            this.screen_type.Name = "screen_type";
            this.screen_type.ReadOnly = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btn_bottom);
            this.panel2.Controls.Add(this.btn_top);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(764, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(55, 291);
            this.panel2.TabIndex = 0;
            // 
            // btn_bottom
            // 
            this.btn_bottom.Location = new System.Drawing.Point(6, 43);
            this.btn_bottom.Name = "btn_bottom";
            this.btn_bottom.Size = new System.Drawing.Size(39, 23);
            this.btn_bottom.TabIndex = 2;
            this.btn_bottom.Tag = "";
            this.btn_bottom.Text = "";
            this.btn_bottom.UseVisualStyleBackColor = true;
            this.btn_bottom.Click += new System.EventHandler(this.btn_bottom_Click);
            // 
            // btn_top
            // 
            this.btn_top.Location = new System.Drawing.Point(6, 14);
            this.btn_top.Name = "btn_top";
            this.btn_top.Size = new System.Drawing.Size(39, 23);
            this.btn_top.TabIndex = 2;
            this.btn_top.Tag = "";
            this.btn_top.Text = "";
            this.btn_top.UseVisualStyleBackColor = true;
            this.btn_top.Click += new System.EventHandler(this.btn_top_Click);
            // 
            // btn_enter
            // 
            this.btn_enter.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_enter.Location = new System.Drawing.Point(380, 425);
            this.btn_enter.Name = "btn_enter";
            this.btn_enter.Size = new System.Drawing.Size(95, 39);
            this.btn_enter.TabIndex = 111;
            this.btn_enter.Text = "";
            this.btn_enter.UseVisualStyleBackColor = true;
            this.btn_enter.Click += new System.EventHandler(this.btn_enter_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.DisplayMember = "显示条标准";
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "显示条标准",
            "宣传条标语"});
            this.comboBox1.Location = new System.Drawing.Point(620, 351);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(77, 20);
            this.comboBox1.TabIndex = 112;
            this.comboBox1.ValueMember = "显示条标准";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(268, 318);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(335, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(187, 383);
            this.numericUpDown1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(65, 21);
            this.numericUpDown1.TabIndex = 113;
            this.numericUpDown1.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(128, 387);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(258, 387);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(161, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = "";
            // 
            // UBanner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.numericUpDown1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.btn_enter);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btn_banner);
            this.Controls.Add(this.tb_banner);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label1);
            this.Name = "UBanner";
            this.Size = new System.Drawing.Size(819, 510);
            this.Load += new System.EventHandler(this.UBanner_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dg_mchs)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tb_banner;
        private System.Windows.Forms.Button btn_banner;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridView dg_mchs;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btn_top;
        private System.Windows.Forms.Button btn_bottom;
        private System.Windows.Forms.Button btn_enter;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.DataGridViewImageColumn showImage;
        private System.Windows.Forms.DataGridViewTextBoxColumn file_name;
        private System.Windows.Forms.DataGridViewButtonColumn btn_del;
        private System.Windows.Forms.DataGridViewButtonColumn btn_see;
        private System.Windows.Forms.DataGridViewTextBoxColumn screen_type;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
    }
}
