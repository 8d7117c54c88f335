namespace Ixdenex.MiddleWare.UI.Action.MaShangFangXin
{
    public partial class UBaseSet
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private global::System.ComponentModel.IContainer components = null;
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
            this.components = new global::System.ComponentModel.Container();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.f_entid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.f_code = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.f_name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.f_abbre = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.f_state = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ToState = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.f_note = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsSync = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SyncDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Result = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.txtf_note = new System.Windows.Forms.TextBox();
            this.txtf_abbre = new System.Windows.Forms.TextBox();
            this.txtf_name = new System.Windows.Forms.TextBox();
            this.txtf_code = new System.Windows.Forms.TextBox();
            this.Max_f_entid = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.Label5 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.chkf_state = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.dtpf_createdate = new System.Windows.Forms.DateTimePicker();
            this.dtpf_createtime = new System.Windows.Forms.DateTimePicker();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.cobf_userid = new System.Windows.Forms.ComboBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.CmdClear = new System.Windows.Forms.Button();
            this.CmdDelete = new System.Windows.Forms.Button();
            this.CmdModiry = new System.Windows.Forms.Button();
            this.Cmdadd = new System.Windows.Forms.Button();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.BackgroundColor = global::System.Drawing.Color.White;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = new global::System.Windows.Forms.DataGridViewCellStyle()
            {
                Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter,
                BackColor = global::System.Drawing.SystemColors.Control,
                Font = new global::System.Drawing.Font("新宋体", 10F, global::System.Drawing.FontStyle.Bold),
                ForeColor = global::System.Drawing.Color.Red,
                SelectionBackColor = global::System.Drawing.SystemColors.Highlight,
                SelectionForeColor = global::System.Drawing.SystemColors.HighlightText,
                WrapMode = global::System.Windows.Forms.DataGridViewTriState.True
            };
            this.dataGridView1.ColumnHeadersHeightSizeMode = global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new global::System.Windows.Forms.DataGridViewColumn[] {
            this.f_entid,
            this.f_code,
            this.f_name,
            this.f_abbre,
            this.f_state,
            this.ToState,
            this.f_note,
            this.IsSync,
            this.SyncDate,
            this.Result});
            this.dataGridView1.DefaultCellStyle = new global::System.Windows.Forms.DataGridViewCellStyle()
            {
                BackColor = global::System.Drawing.SystemColors.Window,
                Font = new global::System.Drawing.Font("新宋体", 10F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(134))),
                ForeColor = global::System.Drawing.SystemColors.ControlText,
                SelectionBackColor = global::System.Drawing.SystemColors.Highlight,
                SelectionForeColor = global::System.Drawing.SystemColors.HighlightText,
                WrapMode = global::System.Windows.Forms.DataGridViewTriState.True
            };
            this.dataGridView1.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.GridColor = global::System.Drawing.Color.Red;
            this.dataGridView1.Location = new global::System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersDefaultCellStyle = new global::System.Windows.Forms.DataGridViewCellStyle()
            {
                Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter
            };
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.Size = new global::System.Drawing.Size(1012, 273);
            this.dataGridView1.TabIndex = 1;
            this.dataGridView1.RowPostPaint += new global::System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dataGridView1_RowPostPaint);
            // 
            // f_entid
            // 
            this.f_entid.HeaderText = "编码";
            this.f_entid.Name = "f_entid";
            this.f_entid.ReadOnly = true;
            this.f_entid.Width = 50;
            // 
            // f_code
            // 
            this.f_code.DataPropertyName = "f_code";
            this.f_code.HeaderText = "供应商代码";
            this.f_code.Name = "f_code";
            this.f_code.ReadOnly = true;
            this.f_code.Width = 130;
            // 
            // f_name
            // 
            this.f_name.DataPropertyName = "f_name";
            this.f_name.HeaderText = "供应商名";
            this.f_name.Name = "f_name";
            this.f_name.ReadOnly = true;
            this.f_name.Width = 160;
            // 
            // f_abbre
            // 
            this.f_abbre.DataPropertyName = "f_abbre";
            this.f_abbre.HeaderText = "简码";
            this.f_abbre.Name = "f_abbre";
            this.f_abbre.ReadOnly = true;
            this.f_abbre.Width = 80;
            // 
            // f_state
            // 
            this.f_state.DataPropertyName = "f_state";
            this.f_state.HeaderText = "状态";
            this.f_state.Name = "f_state";
            this.f_state.ReadOnly = true;
            this.f_state.Width = 50;
            // 
            // ToState
            // 
            this.ToState.DataPropertyName = "ToState";
            this.ToState.HeaderText = "状态";
            this.ToState.Name = "ToState";
            this.ToState.ReadOnly = true;
            this.ToState.Width = 50;
            // 
            // f_note
            // 
            this.f_note.DataPropertyName = "f_note";
            this.f_note.HeaderText = "备注";
            this.f_note.Name = "f_note";
            this.f_note.ReadOnly = true;
            this.f_note.Width = 250;
            // 
            // IsSync
            // 
            this.IsSync.DataPropertyName = "IsSync";
            this.IsSync.HeaderText = "是否同步";
            this.IsSync.Name = "IsSync";
            this.IsSync.ReadOnly = true;
            this.IsSync.Width = 40;
            // 
            // SyncDate
            // 
            this.SyncDate.DataPropertyName = "SyncDate";
            this.SyncDate.HeaderText = "同步时间";
            this.SyncDate.Name = "SyncDate";
            this.SyncDate.ReadOnly = true;
            this.SyncDate.Width = 110;
            // 
            // Result
            // 
            this.Result.DataPropertyName = "Result";
            this.Result.HeaderText = "同步结果";
            this.Result.Name = "Result";
            this.Result.ReadOnly = true;
            this.Result.Width = 1000;
            // 
            // txtf_note
            // 
            this.txtf_note.Location = new global::System.Drawing.Point(85, 114);
            this.txtf_note.MaxLength = 200;
            this.txtf_note.Name = "txtf_note";
            this.txtf_note.Size = new global::System.Drawing.Size(236, 20);
            this.txtf_note.TabIndex = 5;
            // 
            // txtf_abbre
            // 
            this.txtf_abbre.Location = new global::System.Drawing.Point(85, 61);
            this.txtf_abbre.MaxLength = 20;
            this.txtf_abbre.Name = "txtf_abbre";
            this.txtf_abbre.Size = new global::System.Drawing.Size(236, 20);
            this.txtf_abbre.TabIndex = 3;
            // 
            // txtf_name
            // 
            this.txtf_name.Location = new global::System.Drawing.Point(85, 35);
            this.txtf_name.MaxLength = 100;
            this.txtf_name.Name = "txtf_name";
            this.txtf_name.Size = new global::System.Drawing.Size(236, 20);
            this.txtf_name.TabIndex = 2;
            // 
            // txtf_code
            // 
            this.txtf_code.Location = new global::System.Drawing.Point(85, 10);
            this.txtf_code.MaxLength = 20;
            this.txtf_code.Name = "txtf_code";
            this.txtf_code.Size = new global::System.Drawing.Size(236, 20);
            this.txtf_code.TabIndex = 1;
            // 
            // Max_f_entid
            // 
            this.Max_f_entid.AutoSize = true;
            this.Max_f_entid.Location = new global::System.Drawing.Point(331, 13);
            this.Max_f_entid.Name = "Max_f_entid";
            this.Max_f_entid.Size = new global::System.Drawing.Size(29, 13);
            this.Max_f_entid.TabIndex = 24;
            this.Max_f_entid.Text = "1000";
            this.Max_f_entid.Visible = false;
            // 
            // Label1
            // 
            this.Label1.ForeColor = global::System.Drawing.Color.Red;
            this.Label1.Location = new global::System.Drawing.Point(13, 12);
            this.Label1.Name = "Label1";
            this.Label1.Size = new global::System.Drawing.Size(72, 15);
            this.Label1.TabIndex = 23;
            this.Label1.Text = "供应商代码:";
            this.Label1.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new global::System.Drawing.Point(13, 38);
            this.label3.Name = "label3";
            this.label3.Size = new global::System.Drawing.Size(70, 13);
            this.label3.TabIndex = 25;
            this.label3.Text = "供应商名:";
            // 
            // Label5
            // 
            this.Label5.AutoSize = true;
            this.Label5.Location = new global::System.Drawing.Point(37, 115);
            this.Label5.Name = "Label5";
            this.Label5.Size = new global::System.Drawing.Size(46, 13);
            this.Label5.TabIndex = 30;
            this.Label5.Text = "备注：";
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.Location = new global::System.Drawing.Point(37, 63);
            this.Label2.Name = "Label2";
            this.Label2.Size = new global::System.Drawing.Size(46, 13);
            this.Label2.TabIndex = 29;
            this.Label2.Text = "简码：";
            // 
            // chkf_state
            // 
            this.chkf_state.Location = new global::System.Drawing.Point(614, 11);
            this.chkf_state.Name = "chkf_state";
            this.chkf_state.Size = new global::System.Drawing.Size(150, 18);
            this.chkf_state.TabIndex = 38;
            this.chkf_state.Text = "供应商状态：有效";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.Label1);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.Max_f_entid);
            this.groupBox1.Controls.Add(this.txtf_code);
            this.groupBox1.Controls.Add(this.txtf_name);
            this.groupBox1.Controls.Add(this.txtf_abbre);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.Label2);
            this.groupBox1.Controls.Add(this.Label5);
            this.groupBox1.Controls.Add(this.chkf_state);
            this.groupBox1.Controls.Add(this.txtf_note);
            this.groupBox1.Dock = global::System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new global::System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new global::System.Drawing.Size(1012, 240);
            this.groupBox1.TabIndex = 37;
            this.groupBox1.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cobf_userid);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.dtpf_createtime);
            this.groupBox3.Controls.Add(this.dtpf_createdate);
            this.groupBox3.Location = new global::System.Drawing.Point(335, 8);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new global::System.Drawing.Size(274, 130);
            this.groupBox3.TabIndex = 8;
            this.groupBox3.TabStop = false;
            this.groupBox3.Visible = false;
            // 
            // dtpf_createdate
            // 
            this.dtpf_createdate.Checked = false;
            this.dtpf_createdate.CustomFormat = "yyyy-MM-dd";
            this.dtpf_createdate.Format = global::System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpf_createdate.Location = new global::System.Drawing.Point(85, 74);
            this.dtpf_createdate.MinDate = new global::System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtpf_createdate.Name = "dtpf_createdate";
            this.dtpf_createdate.ShowCheckBox = true;
            this.dtpf_createdate.Size = new global::System.Drawing.Size(152, 20);
            this.dtpf_createdate.TabIndex = 9;
            // 
            // dtpf_createtime
            // 
            this.dtpf_createtime.CustomFormat = "HH:mm:ss";
            this.dtpf_createtime.Format = global::System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpf_createtime.Location = new global::System.Drawing.Point(85, 97);
            this.dtpf_createtime.MinDate = new global::System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dtpf_createtime.Name = "dtpf_createtime";
            this.dtpf_createtime.Size = new global::System.Drawing.Size(152, 20);
            this.dtpf_createtime.TabIndex = 10;
            // 
            // label6
            // 
            this.label6.Location = new global::System.Drawing.Point(19, 78);
            this.label6.Name = "label6";
            this.label6.Size = new global::System.Drawing.Size(64, 16);
            this.label6.TabIndex = 11;
            this.label6.Text = "创建时间：";
            this.label6.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
            // 
            // label7
            // 
            this.label7.Location = new global::System.Drawing.Point(7, 100);
            this.label7.Name = "label7";
            this.label7.Size = new global::System.Drawing.Size(76, 16);
            this.label7.TabIndex = 12;
            this.label7.Text = "创建人：";
            this.label7.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
            // 
            // cobf_userid
            // 
            this.cobf_userid.DataSource = null;
            this.cobf_userid.FormattingEnabled = true;
            this.cobf_userid.Location = new global::System.Drawing.Point(85, 99);
            this.cobf_userid.Name = "cobf_userid";
            this.cobf_userid.Size = new global::System.Drawing.Size(152, 21);
            this.cobf_userid.TabIndex = 11;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Location = new global::System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new global::System.Drawing.Size(1012, 543);
            this.tabControl1.TabIndex = 2;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.splitContainer1);
            this.tabPage1.Location = new global::System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new global::System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new global::System.Drawing.Size(1004, 517);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new global::System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = global::System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dataGridView1);
            this.splitContainer1.Size = new global::System.Drawing.Size(998, 511);
            this.splitContainer1.SplitterDistance = 233;
            this.splitContainer1.TabIndex = 2;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new global::System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = global::System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.AutoScroll = true;
            this.splitContainer2.Panel1.Controls.Add(this.groupBox1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.AutoScroll = true;
            this.splitContainer2.Panel2.Controls.Add(this.CmdClear);
            this.splitContainer2.Panel2.Controls.Add(this.CmdDelete);
            this.splitContainer2.Panel2.Controls.Add(this.CmdModiry);
            this.splitContainer2.Panel2.Controls.Add(this.Cmdadd);
            this.splitContainer2.Size = new global::System.Drawing.Size(998, 233);
            this.splitContainer2.SplitterDistance = 200;
            this.splitContainer2.TabIndex = 1;
            // 
            // CmdClear
            // 
            this.CmdClear.Location = new global::System.Drawing.Point(365, 9);
            this.CmdClear.Name = "CmdClear";
            this.CmdClear.Size = new global::System.Drawing.Size(70, 35);
            this.CmdClear.TabIndex = 157;
            this.CmdClear.Text = "重置(&E)";
            this.CmdClear.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            this.ToolTip1.SetToolTip(this.CmdClear, "重置");
            this.CmdClear.UseVisualStyleBackColor = false;
            // 
            // CmdDelete
            // 
            this.CmdDelete.Location = new global::System.Drawing.Point(245, 9);
            this.CmdDelete.Name = "CmdDelete";
            this.CmdDelete.Size = new global::System.Drawing.Size(70, 35);
            this.CmdDelete.TabIndex = 158;
            this.CmdDelete.Text = "删除(&D)";
            this.CmdDelete.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            this.ToolTip1.SetToolTip(this.CmdDelete, "删除");
            this.CmdDelete.UseVisualStyleBackColor = false;
            // 
            // CmdModiry
            // 
            this.CmdModiry.Location = new global::System.Drawing.Point(125, 9);
            this.CmdModiry.Name = "CmdModiry";
            this.CmdModiry.Size = new global::System.Drawing.Size(70, 35);
            this.CmdModiry.TabIndex = 156;
            this.CmdModiry.Text = "修改(&M)";
            this.CmdModiry.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            this.ToolTip1.SetToolTip(this.CmdModiry, "修改");
            this.CmdModiry.UseVisualStyleBackColor = false;
            // 
            // Cmdadd
            // 
            this.Cmdadd.Location = new global::System.Drawing.Point(5, 9);
            this.Cmdadd.Name = "Cmdadd";
            this.Cmdadd.Size = new global::System.Drawing.Size(70, 35);
            this.Cmdadd.TabIndex = 155;
            this.Cmdadd.Text = "新增(&A)";
            this.Cmdadd.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            this.ToolTip1.SetToolTip(this.Cmdadd, "新增");
            this.Cmdadd.UseVisualStyleBackColor = false;
            // 
            // ToolTip1
            // 
            this.ToolTip1.IsBalloon = true;
            this.ToolTip1.ShowAlways = true;
            // 
            // UBaseSet
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Name = "UBaseSet";
            this.Size = new global::System.Drawing.Size(1012, 543);
            this.Load += new global::System.EventHandler(this.UBaseSet_Load);
            this.InitializeMsfxControls();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private global::System.Windows.Forms.DataGridView dataGridView1;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn f_entid;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn f_code;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn f_name;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn f_abbre;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn f_state;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn ToState;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn f_note;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn IsSync;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn SyncDate;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn Result;
        private global::System.Windows.Forms.TextBox txtf_note;
        private global::System.Windows.Forms.TextBox txtf_abbre;
        private global::System.Windows.Forms.TextBox txtf_name;
        private global::System.Windows.Forms.TextBox txtf_code;
        private global::System.Windows.Forms.Label Max_f_entid;
        private global::System.Windows.Forms.Label Label1;
        private global::System.Windows.Forms.Label label3;
        private global::System.Windows.Forms.Label Label5;
        private global::System.Windows.Forms.Label Label2;
        private global::System.Windows.Forms.CheckBox chkf_state;
        private global::System.Windows.Forms.GroupBox groupBox1;
        private global::System.Windows.Forms.GroupBox groupBox3;
        private global::System.Windows.Forms.DateTimePicker dtpf_createdate;
        private global::System.Windows.Forms.DateTimePicker dtpf_createtime;
        private global::System.Windows.Forms.Label label6;
        private global::System.Windows.Forms.Label label7;
        private global::System.Windows.Forms.ComboBox cobf_userid;
        private global::System.Windows.Forms.TabControl tabControl1;
        private global::System.Windows.Forms.TabPage tabPage1;
        private global::System.Windows.Forms.SplitContainer splitContainer1;
        private global::System.Windows.Forms.SplitContainer splitContainer2;
        private global::System.Windows.Forms.Button CmdClear;
        private global::System.Windows.Forms.Button CmdDelete;
        private global::System.Windows.Forms.Button CmdModiry;
        private global::System.Windows.Forms.Button Cmdadd;
        private global::System.Windows.Forms.ToolTip ToolTip1;
    }
}
