using System.Drawing;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.Hiboos
{
    partial class HiboosConfigEditor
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
            components = new System.ComponentModel.Container();
            groupBox1 = new GroupBox();
            nudOrderQueryPeriodMin = new NumericUpDown();
            label8 = new Label();
            cbxTestFlag = new ComboBox();
            label7 = new Label();
            nudUploadPeriod = new NumericUpDown();
            txtAppSecrect = new TextBox();
            label4 = new Label();
            txtAppId = new TextBox();
            label2 = new Label();
            label1 = new Label();
            groupBox2 = new GroupBox();
            cbxClassTiers = new ComboBox();
            label6 = new Label();
            txtExcludeClasses = new TextBox();
            label3 = new Label();
            groupBox4 = new GroupBox();
            label19 = new Label();
            txtFeeReturnOnlyWriteOffItem = new TextBox();
            label18 = new Label();
            txtSpecialPriceClasses = new TextBox();
            label17 = new Label();
            cbxUploadSpecPrices = new ComboBox();
            label15 = new Label();
            label14 = new Label();
            label13 = new Label();
            cbxUseSettleAmountAsOrderTotal = new ComboBox();
            cbxOrderAutoWriteOff = new ComboBox();
            label9 = new Label();
            cbxPriceTypes = new ComboBox();
            label5 = new Label();
            btnSave = new Button();
            btnCancel = new Button();
            cbxLogs = new ComboBox();
            btnViewLog = new Button();
            groupBox3 = new GroupBox();
            groupBox5 = new GroupBox();
            dataGridView1 = new DataGridView();
            Column1 = new DataGridViewTextBoxColumn();
            Column2 = new DataGridViewTextBoxColumn();
            Column3 = new DataGridViewCheckBoxColumn();
            bindingSource1 = new BindingSource(components);
            lblServiceStatus = new Label();
            btnPause = new Button();
            btnResume = new Button();
            groupBox6 = new GroupBox();
            btnItemFullSync = new Button();
            btnInventoryFullSync = new Button();
            label12 = new Label();
            lblLastItemFullSyncTime = new Label();
            label10 = new Label();
            lblLastStockFullSyncTime = new Label();
            lblLastPriceFullSyncTime = new Label();
            label16 = new Label();
            label11 = new Label();
            btnPriceFullSync = new Button();
            groupBox7 = new GroupBox();
            chxCostSync = new CheckBox();
            groupBox8 = new GroupBox();
            groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)nudOrderQueryPeriodMin).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudUploadPeriod).BeginInit();
            groupBox2.SuspendLayout();
            groupBox4.SuspendLayout();
            groupBox3.SuspendLayout();
            groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dataGridView1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)bindingSource1).BeginInit();
            groupBox6.SuspendLayout();
            groupBox7.SuspendLayout();
            groupBox8.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(nudOrderQueryPeriodMin);
            groupBox1.Controls.Add(label8);
            groupBox1.Controls.Add(cbxTestFlag);
            groupBox1.Controls.Add(label7);
            groupBox1.Controls.Add(nudUploadPeriod);
            groupBox1.Controls.Add(txtAppSecrect);
            groupBox1.Controls.Add(label4);
            groupBox1.Controls.Add(txtAppId);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(label1);
            groupBox1.Location = new Point(16, 20);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(473, 128);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = "基础配置";
            // 
            // nudOrderQueryPeriodMin
            // 
            nudOrderQueryPeriodMin.Location = new Point(410, 66);
            nudOrderQueryPeriodMin.Name = "nudOrderQueryPeriodMin";
            nudOrderQueryPeriodMin.Size = new Size(55, 21);
            nudOrderQueryPeriodMin.TabIndex = 11;
            nudOrderQueryPeriodMin.TextAlign = HorizontalAlignment.Right;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new Point(292, 70);
            label8.Name = "label8";
            label8.Size = new Size(119, 12);
            label8.TabIndex = 10;
            label8.Text = "订单查询间隔(分钟)";
            // 
            // cbxTestFlag
            // 
            cbxTestFlag.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxTestFlag.FormattingEnabled = true;
            cbxTestFlag.Items.AddRange(new object[] { "测试", "正式" });
            cbxTestFlag.Location = new Point(77, 99);
            cbxTestFlag.Name = "cbxTestFlag";
            cbxTestFlag.Size = new Size(209, 20);
            cbxTestFlag.TabIndex = 9;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new Point(36, 102);
            label7.Name = "label7";
            label7.Size = new Size(29, 12);
            label7.TabIndex = 4;
            label7.Text = "环境";
            // 
            // nudUploadPeriod
            // 
            nudUploadPeriod.Location = new Point(410, 32);
            nudUploadPeriod.Name = "nudUploadPeriod";
            nudUploadPeriod.Size = new Size(55, 21);
            nudUploadPeriod.TabIndex = 4;
            nudUploadPeriod.TextAlign = HorizontalAlignment.Right;
            // 
            // txtAppSecrect
            // 
            txtAppSecrect.Location = new Point(77, 67);
            txtAppSecrect.Name = "txtAppSecrect";
            txtAppSecrect.Size = new Size(209, 21);
            txtAppSecrect.TabIndex = 3;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(292, 35);
            label4.Name = "label4";
            label4.Size = new Size(119, 12);
            label4.TabIndex = 3;
            label4.Text = "上传间隔(分钟)";
            // 
            // txtAppId
            // 
            txtAppId.Location = new Point(77, 32);
            txtAppId.Name = "txtAppId";
            txtAppId.Size = new Size(209, 21);
            txtAppId.TabIndex = 2;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(6, 70);
            label2.Name = "label2";
            label2.Size = new Size(65, 12);
            label2.TabIndex = 1;
            label2.Text = "app_secret";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(36, 34);
            label1.Name = "label1";
            label1.Size = new Size(35, 12);
            label1.TabIndex = 0;
            label1.Text = "app_id";
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(cbxClassTiers);
            groupBox2.Controls.Add(label6);
            groupBox2.Controls.Add(txtExcludeClasses);
            groupBox2.Controls.Add(label3);
            groupBox2.Location = new Point(16, 155);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(473, 112);
            groupBox2.TabIndex = 1;
            groupBox2.TabStop = false;
            groupBox2.Text = "商品配置";
            // 
            // cbxClassTiers
            // 
            cbxClassTiers.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxClassTiers.FormattingEnabled = true;
            cbxClassTiers.Items.AddRange(new object[] { "1", "2", "3", "4", "5" });
            cbxClassTiers.Location = new Point(279, 77);
            cbxClassTiers.Name = "cbxClassTiers";
            cbxClassTiers.Size = new Size(75, 20);
            cbxClassTiers.TabIndex = 8;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(20, 83);
            label6.Name = "label6";
            label6.Size = new Size(125, 12);
            label6.TabIndex = 7;
            label6.Text = "上传分类层级";
            // 
            // txtExcludeClasses
            // 
            txtExcludeClasses.Location = new Point(22, 53);
            txtExcludeClasses.Name = "txtExcludeClasses";
            txtExcludeClasses.Size = new Size(332, 21);
            txtExcludeClasses.TabIndex = 2;
            // 
            // label3
            // 
            label3.Location = new Point(20, 24);
            label3.Name = "label3";
            label3.Size = new Size(408, 34);
            label3.TabIndex = 0;
            label3.Text = "排除的分类编码（多个用逗号分隔）";
            // 
            // groupBox4
            // 
            groupBox4.Controls.Add(label19);
            groupBox4.Controls.Add(txtFeeReturnOnlyWriteOffItem);
            groupBox4.Controls.Add(label18);
            groupBox4.Controls.Add(txtSpecialPriceClasses);
            groupBox4.Controls.Add(label17);
            groupBox4.Controls.Add(cbxUploadSpecPrices);
            groupBox4.Controls.Add(label15);
            groupBox4.Controls.Add(label14);
            groupBox4.Controls.Add(label13);
            groupBox4.Controls.Add(cbxUseSettleAmountAsOrderTotal);
            groupBox4.Controls.Add(cbxOrderAutoWriteOff);
            groupBox4.Controls.Add(label9);
            groupBox4.Controls.Add(cbxPriceTypes);
            groupBox4.Controls.Add(label5);
            groupBox4.Location = new Point(495, 199);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new Size(481, 183);
            groupBox4.TabIndex = 6;
            groupBox4.TabStop = false;
            groupBox4.Text = "订单配置";
            // 
            // label19
            // 
            label19.ForeColor = Color.Red;
            label19.Location = new Point(8, 38);
            label19.Name = "label19";
            label19.Size = new Size(455, 30);
            label19.TabIndex = 24;
            label19.Text = "为空时不限制支付工具";
            // 
            // txtFeeReturnOnlyWriteOffItem
            // 
            txtFeeReturnOnlyWriteOffItem.Location = new Point(177, 13);
            txtFeeReturnOnlyWriteOffItem.Name = "txtFeeReturnOnlyWriteOffItem";
            txtFeeReturnOnlyWriteOffItem.Size = new Size(124, 21);
            txtFeeReturnOnlyWriteOffItem.TabIndex = 23;
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Location = new Point(8, 18);
            label18.Name = "label18";
            label18.Size = new Size(161, 12);
            label18.TabIndex = 22;
            label18.Text = "仅核销的支付工具编码";
            // 
            // txtSpecialPriceClasses
            // 
            txtSpecialPriceClasses.Location = new Point(351, 119);
            txtSpecialPriceClasses.Name = "txtSpecialPriceClasses";
            txtSpecialPriceClasses.Size = new Size(124, 21);
            txtSpecialPriceClasses.TabIndex = 9;
            // 
            // label17
            // 
            label17.Location = new Point(232, 124);
            label17.Name = "label17";
            label17.Size = new Size(183, 19);
            label17.TabIndex = 9;
            label17.Text = "特价分类编码";
            // 
            // cbxUploadSpecPrices
            // 
            cbxUploadSpecPrices.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxUploadSpecPrices.FormattingEnabled = true;
            cbxUploadSpecPrices.Items.AddRange(new object[] { "不上传", "上传全部", "上传指定分类" });
            cbxUploadSpecPrices.Location = new Point(85, 121);
            cbxUploadSpecPrices.Name = "cbxUploadSpecPrices";
            cbxUploadSpecPrices.Size = new Size(140, 20);
            cbxUploadSpecPrices.TabIndex = 21;
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Location = new Point(7, 124);
            label15.Name = "label15";
            label15.Size = new Size(77, 12);
            label15.TabIndex = 20;
            label15.Text = "上传特价";
            // 
            // label14
            // 
            label14.ForeColor = Color.Red;
            label14.Location = new Point(1, 145);
            label14.Name = "label14";
            label14.Size = new Size(474, 40);
            label14.TabIndex = 19;
            label14.Text = "注意：以上配置修改后请点击保存";
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Location = new Point(7, 99);
            label13.Name = "label13";
            label13.Size = new Size(77, 12);
            label13.TabIndex = 13;
            label13.Text = "结算金额";
            // 
            // cbxUseSettleAmountAsOrderTotal
            // 
            cbxUseSettleAmountAsOrderTotal.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxUseSettleAmountAsOrderTotal.FormattingEnabled = true;
            cbxUseSettleAmountAsOrderTotal.Items.AddRange(new object[] { "是", "否" });
            cbxUseSettleAmountAsOrderTotal.Location = new Point(85, 96);
            cbxUseSettleAmountAsOrderTotal.Name = "cbxUseSettleAmountAsOrderTotal";
            cbxUseSettleAmountAsOrderTotal.Size = new Size(140, 20);
            cbxUseSettleAmountAsOrderTotal.TabIndex = 12;
            // 
            // cbxOrderAutoWriteOff
            // 
            cbxOrderAutoWriteOff.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxOrderAutoWriteOff.FormattingEnabled = true;
            cbxOrderAutoWriteOff.Items.AddRange(new object[] { "是", "否" });
            cbxOrderAutoWriteOff.Location = new Point(85, 72);
            cbxOrderAutoWriteOff.Name = "cbxOrderAutoWriteOff";
            cbxOrderAutoWriteOff.Size = new Size(140, 20);
            cbxOrderAutoWriteOff.TabIndex = 12;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new Point(7, 75);
            label9.Name = "label9";
            label9.Size = new Size(77, 12);
            label9.TabIndex = 11;
            label9.Text = "自动核销";
            // 
            // cbxPriceTypes
            // 
            cbxPriceTypes.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxPriceTypes.FormattingEnabled = true;
            cbxPriceTypes.Items.AddRange(new object[] { "价格1", "价格2", "价格3", "价格4", "价格5", "价格6", "价格7" });
            cbxPriceTypes.Location = new Point(315, 96);
            cbxPriceTypes.Name = "cbxPriceTypes";
            cbxPriceTypes.Size = new Size(161, 20);
            cbxPriceTypes.TabIndex = 5;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(232, 99);
            label5.Name = "label5";
            label5.Size = new Size(77, 12);
            label5.TabIndex = 4;
            label5.Text = "价格类型";
            // 
            // btnSave
            // 
            btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnSave.Location = new Point(705, 505);
            btnSave.Name = "btnSave";
            btnSave.Size = new Size(75, 23);
            btnSave.TabIndex = 2;
            btnSave.Text = "保存";
            btnSave.UseVisualStyleBackColor = true;
            btnSave.Click += btnSave_Click;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnCancel.Location = new Point(813, 505);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "取消";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // 
            // cbxLogs
            // 
            cbxLogs.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxLogs.FormattingEnabled = true;
            cbxLogs.Location = new Point(22, 19);
            cbxLogs.Name = "cbxLogs";
            cbxLogs.Size = new Size(251, 20);
            cbxLogs.TabIndex = 8;
            // 
            // btnViewLog
            // 
            btnViewLog.Location = new Point(279, 18);
            btnViewLog.Name = "btnViewLog";
            btnViewLog.Size = new Size(75, 23);
            btnViewLog.TabIndex = 10;
            btnViewLog.Text = "查看";
            btnViewLog.UseVisualStyleBackColor = true;
            btnViewLog.Click += btnViewLog_Click;
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(btnViewLog);
            groupBox3.Controls.Add(cbxLogs);
            groupBox3.Location = new Point(16, 335);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new Size(473, 48);
            groupBox3.TabIndex = 4;
            groupBox3.TabStop = false;
            groupBox3.Text = "日志";
            // 
            // groupBox5
            // 
            groupBox5.Controls.Add(dataGridView1);
            groupBox5.Location = new Point(495, 9);
            groupBox5.Name = "groupBox5";
            groupBox5.Size = new Size(481, 187);
            groupBox5.TabIndex = 7;
            groupBox5.TabStop = false;
            groupBox5.Text = "可用门店";
            // 
            // dataGridView1
            // 
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView1.Columns.AddRange(new DataGridViewColumn[] { Column1, Column2, Column3 });
            dataGridView1.Dock = DockStyle.Fill;
            dataGridView1.Location = new Point(3, 17);
            dataGridView1.Name = "dataGridView1";
            dataGridView1.Size = new Size(475, 167);
            dataGridView1.TabIndex = 0;
            // 
            // Column1
            // 
            Column1.DataPropertyName = "BranchNo";
            Column1.HeaderText = "门店编号";
            Column1.Name = "Column1";
            Column1.ReadOnly = true;
            // 
            // Column2
            // 
            Column2.DataPropertyName = "BranchName";
            Column2.HeaderText = "门店名称";
            Column2.Name = "Column2";
            Column2.ReadOnly = true;
            // 
            // Column3
            // 
            Column3.DataPropertyName = "Checked";
            Column3.HeaderText = "授权";
            Column3.Name = "Column3";
            // 
            // lblServiceStatus
            // 
            lblServiceStatus.AutoSize = true;
            lblServiceStatus.Font = new Font("Verdana", 11F, FontStyle.Regular, GraphicsUnit.Point);
            lblServiceStatus.ForeColor = Color.Green;
            lblServiceStatus.Location = new Point(33, 30);
            lblServiceStatus.Name = "lblServiceStatus";
            lblServiceStatus.Size = new Size(112, 15);
            lblServiceStatus.TabIndex = 2;
            lblServiceStatus.Text = "运行中";
            // 
            // btnPause
            // 
            btnPause.Location = new Point(22, 67);
            btnPause.Name = "btnPause";
            btnPause.Size = new Size(75, 23);
            btnPause.TabIndex = 11;
            btnPause.Text = "暂停";
            btnPause.UseVisualStyleBackColor = true;
            btnPause.Click += btnPause_Click;
            // 
            // btnResume
            // 
            btnResume.Location = new Point(113, 67);
            btnResume.Name = "btnResume";
            btnResume.Size = new Size(75, 23);
            btnResume.TabIndex = 12;
            btnResume.Text = "继续";
            btnResume.UseVisualStyleBackColor = true;
            btnResume.Click += btnResume_Click;
            // 
            // groupBox6
            // 
            groupBox6.Controls.Add(btnResume);
            groupBox6.Controls.Add(btnPause);
            groupBox6.Controls.Add(lblServiceStatus);
            groupBox6.Location = new Point(16, 396);
            groupBox6.Name = "groupBox6";
            groupBox6.Size = new Size(473, 104);
            groupBox6.TabIndex = 8;
            groupBox6.TabStop = false;
            groupBox6.Text = "服务状态";
            // 
            // btnItemFullSync
            // 
            btnItemFullSync.Location = new Point(299, 32);
            btnItemFullSync.Name = "btnItemFullSync";
            btnItemFullSync.Size = new Size(174, 23);
            btnItemFullSync.TabIndex = 14;
            btnItemFullSync.Text = "全量同步门店货品信息";
            btnItemFullSync.UseVisualStyleBackColor = true;
            btnItemFullSync.Click += btnItemFullSync_Click;
            // 
            // btnInventoryFullSync
            // 
            btnInventoryFullSync.Location = new Point(299, 58);
            btnInventoryFullSync.Name = "btnInventoryFullSync";
            btnInventoryFullSync.Size = new Size(174, 23);
            btnInventoryFullSync.TabIndex = 14;
            btnInventoryFullSync.Text = "全量同步门店库存信息";
            btnInventoryFullSync.UseVisualStyleBackColor = true;
            btnInventoryFullSync.Click += btnInventoryFullSync_Click;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new Point(26, 63);
            label12.Name = "label12";
            label12.Size = new Size(131, 12);
            label12.TabIndex = 13;
            label12.Text = "最后一次售罄库存下发: ";
            // 
            // lblLastItemFullSyncTime
            // 
            lblLastItemFullSyncTime.AutoSize = true;
            lblLastItemFullSyncTime.Location = new Point(163, 40);
            lblLastItemFullSyncTime.Name = "lblLastItemFullSyncTime";
            lblLastItemFullSyncTime.Size = new Size(65, 12);
            lblLastItemFullSyncTime.TabIndex = 15;
            lblLastItemFullSyncTime.Text = "/";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new Point(26, 40);
            label10.Name = "label10";
            label10.Size = new Size(131, 12);
            label10.TabIndex = 13;
            label10.Text = "最后一次商品下发: ";
            // 
            // lblLastStockFullSyncTime
            // 
            lblLastStockFullSyncTime.AutoSize = true;
            lblLastStockFullSyncTime.Location = new Point(163, 63);
            lblLastStockFullSyncTime.Name = "lblLastStockFullSyncTime";
            lblLastStockFullSyncTime.Size = new Size(65, 12);
            lblLastStockFullSyncTime.TabIndex = 17;
            lblLastStockFullSyncTime.Text = "/";
            // 
            // lblLastPriceFullSyncTime
            // 
            lblLastPriceFullSyncTime.AutoSize = true;
            lblLastPriceFullSyncTime.Location = new Point(164, 90);
            lblLastPriceFullSyncTime.Name = "lblLastPriceFullSyncTime";
            lblLastPriceFullSyncTime.Size = new Size(65, 12);
            lblLastPriceFullSyncTime.TabIndex = 16;
            lblLastPriceFullSyncTime.Text = "/";
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.ForeColor = Color.Red;
            label16.Location = new Point(24, 20);
            label16.Name = "label16";
            label16.Size = new Size(269, 12);
            label16.TabIndex = 18;
            label16.Text = "全量同步：仅当菜码当天还未上传商品才有效";
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new Point(27, 90);
            label11.Name = "label11";
            label11.Size = new Size(131, 12);
            label11.TabIndex = 13;
            label11.Text = "最后一次售价下发: ";
            // 
            // btnPriceFullSync
            // 
            btnPriceFullSync.Location = new Point(299, 84);
            btnPriceFullSync.Name = "btnPriceFullSync";
            btnPriceFullSync.Size = new Size(174, 23);
            btnPriceFullSync.TabIndex = 14;
            btnPriceFullSync.Text = "全量同步门店货品价格";
            btnPriceFullSync.UseVisualStyleBackColor = true;
            btnPriceFullSync.Click += btnPriceFullSync_Click;
            // 
            // groupBox7
            // 
            groupBox7.Controls.Add(btnPriceFullSync);
            groupBox7.Controls.Add(label11);
            groupBox7.Controls.Add(label16);
            groupBox7.Controls.Add(lblLastPriceFullSyncTime);
            groupBox7.Controls.Add(lblLastStockFullSyncTime);
            groupBox7.Controls.Add(label10);
            groupBox7.Controls.Add(lblLastItemFullSyncTime);
            groupBox7.Controls.Add(label12);
            groupBox7.Controls.Add(btnInventoryFullSync);
            groupBox7.Controls.Add(btnItemFullSync);
            groupBox7.Location = new Point(495, 388);
            groupBox7.Name = "groupBox7";
            groupBox7.Size = new Size(481, 112);
            groupBox7.TabIndex = 9;
            groupBox7.TabStop = false;
            groupBox7.Text = "手动操作";
            // 
            // chxCostSync
            // 
            chxCostSync.AutoSize = true;
            chxCostSync.Location = new Point(21, 25);
            chxCostSync.Name = "chxCostSync";
            chxCostSync.Size = new Size(156, 16);
            chxCostSync.TabIndex = 0;
            chxCostSync.Text = "每日上传门店货品进货价格";
            chxCostSync.UseVisualStyleBackColor = true;
            // 
            // groupBox8
            // 
            groupBox8.Controls.Add(chxCostSync);
            groupBox8.Location = new Point(16, 278);
            groupBox8.Name = "groupBox8";
            groupBox8.Size = new Size(473, 44);
            groupBox8.TabIndex = 10;
            groupBox8.TabStop = false;
            groupBox8.Text = "操作";
            // 
            // HiboosConfigEditor
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(groupBox8);
            Controls.Add(groupBox7);
            Controls.Add(groupBox6);
            Controls.Add(groupBox5);
            Controls.Add(groupBox3);
            Controls.Add(btnCancel);
            Controls.Add(groupBox4);
            Controls.Add(btnSave);
            Controls.Add(groupBox2);
            Controls.Add(groupBox1);
            Name = "HiboosConfigEditor";
            Size = new Size(1003, 539);
            Load += HiboosConfigEditor_Load;
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)nudOrderQueryPeriodMin).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudUploadPeriod).EndInit();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dataGridView1).EndInit();
            ((System.ComponentModel.ISupportInitialize)bindingSource1).EndInit();
            groupBox6.ResumeLayout(false);
            groupBox6.PerformLayout();
            groupBox7.ResumeLayout(false);
            groupBox7.PerformLayout();
            groupBox8.ResumeLayout(false);
            groupBox8.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtAppSecrect;
        private System.Windows.Forms.TextBox txtAppId;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtExcludeClasses;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown nudUploadPeriod;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cbxPriceTypes;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cbxClassTiers;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cbxTestFlag;
        private System.Windows.Forms.ComboBox cbxLogs;
        private System.Windows.Forms.Button btnViewLog;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.BindingSource bindingSource1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column3;
        private System.Windows.Forms.NumericUpDown nudOrderQueryPeriodMin;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cbxOrderAutoWriteOff;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox cbxUseSettleAmountAsOrderTotal;
        private System.Windows.Forms.ComboBox cbxUploadSpecPrices;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtSpecialPriceClasses;
        private System.Windows.Forms.TextBox txtFeeReturnOnlyWriteOffItem;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private Label lblServiceStatus;
        private Button btnPause;
        private Button btnResume;
        private GroupBox groupBox6;
        private Button btnItemFullSync;
        private Button btnInventoryFullSync;
        private Label label12;
        private Label lblLastItemFullSyncTime;
        private Label label10;
        private Label lblLastStockFullSyncTime;
        private Label lblLastPriceFullSyncTime;
        private Label label16;
        private Label label11;
        private Button btnPriceFullSync;
        private GroupBox groupBox7;
        private CheckBox chxCostSync;
        private GroupBox groupBox8;
    }
}
