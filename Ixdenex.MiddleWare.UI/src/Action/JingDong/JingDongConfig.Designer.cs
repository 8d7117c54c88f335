namespace Ixdenex.MiddleWare.UI.Action.JingDong
{
    partial class JingDongConfig
    {
        // Layout of the fields JingDongConfig.cs declares (the designer file is not in the first
        // commit): the same screen as the Meituan link's (MeituanConfig.Designer.cs) without its
        // authorisation-address box, with the help tab and the JD columns.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabHelper = new System.Windows.Forms.TabPage();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.门店ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.泰格货号 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            // 门店ID
            this.门店ID.DataPropertyName = "branch_no";
            this.门店ID.HeaderText = "门店ID";
            this.门店ID.Name = "门店ID";
            // 泰格货号
            this.泰格货号.DataPropertyName = "local_sku_code";
            this.泰格货号.HeaderText = "泰格货号";
            this.泰格货号.Name = "泰格货号";
            this.泰格货号.ReadOnly = true;
            // tabHelper
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(15, 15);
            this.label10.Name = "label10";
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(15, 45);
            this.label11.Name = "label11";
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(15, 75);
            this.label12.Name = "label12";
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(15, 105);
            this.linkLabel1.Name = "linkLabel1";
            this.tabHelper.Controls.Add(this.label10);
            this.tabHelper.Controls.Add(this.label11);
            this.tabHelper.Controls.Add(this.label12);
            this.tabHelper.Controls.Add(this.linkLabel1);
            this.tabHelper.Name = "tabHelper";
            this.tabHelper.Text = "帮助";
            this.tabHelper.UseVisualStyleBackColor = true;
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabGlobal = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.dgvBranches = new System.Windows.Forms.DataGridView();
            this.user_branch = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.token = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPageManage = new System.Windows.Forms.TabPage();
            this.panelItemManager = new System.Windows.Forms.Panel();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.dgvUnMatchedItems = new System.Windows.Forms.DataGridView();
            this.colSkuCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel5 = new System.Windows.Forms.Panel();
            this.btnIgnoreUnmatchedItems = new System.Windows.Forms.Button();
            this.cbxAutoSync = new System.Windows.Forms.CheckBox();
            this.btnNextPage = new System.Windows.Forms.Button();
            this.btnPrevPage = new System.Windows.Forms.Button();
            this.btnCancelMatch = new System.Windows.Forms.Button();
            this.lblUnmatchedItemPageDesc = new System.Windows.Forms.Label();
            this.btnStartMatch = new System.Windows.Forms.Button();
            this.btnSaveMatch = new System.Windows.Forms.Button();
            this.btnFirstPage = new System.Windows.Forms.Button();
            this.btnLastPage = new System.Windows.Forms.Button();
            this.panel6 = new System.Windows.Forms.Panel();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.lblWarning = new System.Windows.Forms.Label();
            this.btnStartSync = new System.Windows.Forms.Button();
            this.txtCurrentStatus = new System.Windows.Forms.TextBox();
            this.txtPrevSyncTime = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.btnSyncStock = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cbxBranches = new System.Windows.Forms.ComboBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.btnSaveConfig = new System.Windows.Forms.Button();
            this.btnCancelConfig = new System.Windows.Forms.Button();
            this.cb_sync_stock = new System.Windows.Forms.CheckBox();
            this.cb_update_sell_status = new System.Windows.Forms.CheckBox();
            this.cbMatchUpc = new System.Windows.Forms.CheckBox();
            this.txtWriteOffSalesman = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbxOrderAutoWriteOff = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtFeeReturnOnlyWriteOffItem = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.txtExcludeStockClasses = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cb_sync_price = new System.Windows.Forms.CheckBox();
            this.cmb_price_type = new System.Windows.Forms.ComboBox();
            this.txtExcludePriceClasses = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cb_sync_spec = new System.Windows.Forms.CheckBox();
            this.cb_3_stock_sync = new System.Windows.Forms.CheckBox();
            this.tb_init_stock = new System.Windows.Forms.NumericUpDown();
            this.tabControl1.SuspendLayout();
            this.tabGlobal.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.dgvBranches.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsBranches)).BeginInit();
            this.tabPageManage.SuspendLayout();
            this.panelItemManager.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.dgvUnMatchedItems.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsUnmatchedItems)).BeginInit();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tb_init_stock)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabControl1.Controls.Add(this.tabGlobal);
            this.tabControl1.Controls.Add(this.tabPageManage);
            this.tabControl1.Controls.Add(this.tabHelper);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Font = new System.Drawing.Font("宋体", 13F);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1072, 583);
            this.tabControl1.TabIndex = 1;
            // 
            // tabGlobal
            // 
            this.tabGlobal.Controls.Add(this.panel2);
            this.tabGlobal.Controls.Add(this.panel1);
            this.tabGlobal.Controls.Add(this.groupBox1);
            this.tabGlobal.Location = new System.Drawing.Point(4, 34);
            this.tabGlobal.Name = "tabGlobal";
            this.tabGlobal.Padding = new System.Windows.Forms.Padding(3);
            this.tabGlobal.Size = new System.Drawing.Size(1064, 545);
            this.tabGlobal.TabIndex = 1;
            this.tabGlobal.Text = "⬡全局设置";
            this.tabGlobal.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(424, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1028, 477);
            this.panel2.TabIndex = 2;
            // 
            // 
            // 
            // 
            // 
            // 
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(3, 417);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1058, 63);
            this.panel1.TabIndex = 1;
            // 
            // 
            // 
            // 
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel4);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(421, 477);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "门店绑定";
            // 
            // panel4
            // 
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Controls.Add(this.dgvBranches);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(3, 27);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(415, 447);
            this.panel4.TabIndex = 0;
            // 
            // dgvBranches
            // 
            this.dgvBranches.AllowUserToAddRows = false;
            this.dgvBranches.AllowUserToDeleteRows = false;
            this.dgvBranches.AllowUserToResizeRows = false;
            this.dgvBranches.AutoGenerateColumns = false;
            this.dgvBranches.BackgroundColor = System.Drawing.Color.White;
            this.dgvBranches.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvBranches.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBranches.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.user_branch,
            this.门店ID,
            this.pid,
            this.token});
            this.dgvBranches.DataSource = this.bsBranches;
            this.dgvBranches.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvBranches.Location = new System.Drawing.Point(0, 0);
            this.dgvBranches.Name = "dgvBranches";
            this.dgvBranches.RowTemplate.Height = 23;
            this.dgvBranches.Size = new System.Drawing.Size(413, 445);
            this.dgvBranches.TabIndex = 0;
            // 
            // user_branch
            // 
            this.user_branch.DataPropertyName = "user_branch";
            this.user_branch.HeaderText = "门店";
            this.user_branch.Name = "user_branch";
            this.user_branch.ReadOnly = true;
            this.user_branch.Width = 80;
            // 
            // pid
            // 
            this.pid.DataPropertyName = "pid";
            this.pid.HeaderText = "门店ID";
            this.pid.Name = "pid";
            this.pid.ReadOnly = true;
            // 
            // token
            // 
            this.token.DataPropertyName = "token";
            this.token.HeaderText = "门店账户绑定授权码（临时授权码）";
            this.token.MinimumWidth = 200;
            this.token.Name = "token";
            // 
            // bsBranches
            // 
            // 
            // tabPageManage
            // 
            this.tabPageManage.Controls.Add(this.panelItemManager);
            this.tabPageManage.Controls.Add(this.panel6);
            this.tabPageManage.Controls.Add(this.panel3);
            this.tabPageManage.Location = new System.Drawing.Point(4, 34);
            this.tabPageManage.Name = "tabPageManage";
            this.tabPageManage.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageManage.Size = new System.Drawing.Size(1064, 545);
            this.tabPageManage.TabIndex = 0;
            this.tabPageManage.Text = "⬢品项管理";
            this.tabPageManage.UseVisualStyleBackColor = true;
            // 
            // panelItemManager
            // 
            this.panelItemManager.Controls.Add(this.groupBox9);
            this.panelItemManager.Controls.Add(this.panel5);
            this.panelItemManager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelItemManager.Location = new System.Drawing.Point(333, 58);
            this.panelItemManager.Name = "panelItemManager";
            this.panelItemManager.Padding = new System.Windows.Forms.Padding(10);
            this.panelItemManager.Size = new System.Drawing.Size(728, 484);
            this.panelItemManager.TabIndex = 1;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.dgvUnMatchedItems);
            this.groupBox9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox9.Location = new System.Drawing.Point(10, 10);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Padding = new System.Windows.Forms.Padding(10);
            this.groupBox9.Size = new System.Drawing.Size(708, 424);
            this.groupBox9.TabIndex = 2;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "可售未售商品";
            // 
            // dgvUnMatchedItems
            // 
            this.dgvUnMatchedItems.AllowUserToAddRows = false;
            this.dgvUnMatchedItems.AllowUserToDeleteRows = false;
            this.dgvUnMatchedItems.AllowUserToResizeRows = false;
            this.dgvUnMatchedItems.AutoGenerateColumns = false;
            this.dgvUnMatchedItems.BackgroundColor = System.Drawing.Color.White;
            this.dgvUnMatchedItems.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvUnMatchedItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvUnMatchedItems.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSkuCode,
            this.泰格货号,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5,
            this.Column6,
            this.Column7,
            this.Column8});
            this.dgvUnMatchedItems.DataSource = this.bsUnmatchedItems;
            this.dgvUnMatchedItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvUnMatchedItems.Location = new System.Drawing.Point(10, 29);
            this.dgvUnMatchedItems.Name = "dgvUnMatchedItems";
            this.dgvUnMatchedItems.RowTemplate.Height = 23;
            this.dgvUnMatchedItems.Size = new System.Drawing.Size(688, 385);
            this.dgvUnMatchedItems.TabIndex = 0;
            // 
            // colSkuCode
            // 
            this.colSkuCode.DataPropertyName = "lastsTOBPSkuNo";
            this.colSkuCode.HeaderText = "编码";
            this.colSkuCode.Name = "colSkuCode";
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "upc";
            this.Column2.HeaderText = "条码";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // Column3
            // 
            this.Column3.DataPropertyName = "item_name";
            this.Column3.HeaderText = "名称";
            this.Column3.MinimumWidth = 160;
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Width = 160;
            // 
            // Column4
            // 
            this.Column4.DataPropertyName = "spec";
            this.Column4.HeaderText = "规格";
            this.Column4.MinimumWidth = 120;
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            // 
            // Column5
            // 
            this.Column5.DataPropertyName = "price";
            this.Column5.HeaderText = "价格";
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            // 
            // Column6
            // 
            this.Column6.DataPropertyName = "unit";
            this.Column6.HeaderText = "单位";
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            // 
            // Column7
            // 
            this.Column7.DataPropertyName = "cat_name";
            this.Column7.HeaderText = "分类";
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            // 
            // Column8
            // 
            this.Column8.DataPropertyName = "sku_code";
            this.Column8.HeaderText = "京东编码";
            this.Column8.Name = "Column8";
            this.Column8.ReadOnly = true;
            // 
            // bsUnmatchedItems
            // 
            this.bsUnmatchedItems.DataSource = typeof(DisplaySku);
            // 
            // panel5
            // 
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel5.Controls.Add(this.btnIgnoreUnmatchedItems);
            this.panel5.Controls.Add(this.cbxAutoSync);
            this.panel5.Controls.Add(this.btnNextPage);
            this.panel5.Controls.Add(this.btnPrevPage);
            this.panel5.Controls.Add(this.btnCancelMatch);
            this.panel5.Controls.Add(this.lblUnmatchedItemPageDesc);
            this.panel5.Controls.Add(this.btnStartMatch);
            this.panel5.Controls.Add(this.btnSaveMatch);
            this.panel5.Controls.Add(this.btnFirstPage);
            this.panel5.Controls.Add(this.btnLastPage);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Location = new System.Drawing.Point(10, 434);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(708, 40);
            this.panel5.TabIndex = 1;
            // 
            // btnIgnoreUnmatchedItems
            // 
            this.btnIgnoreUnmatchedItems.Location = new System.Drawing.Point(398, 1);
            this.btnIgnoreUnmatchedItems.Name = "btnIgnoreUnmatchedItems";
            this.btnIgnoreUnmatchedItems.Size = new System.Drawing.Size(81, 36);
            this.btnIgnoreUnmatchedItems.TabIndex = 2;
            this.btnIgnoreUnmatchedItems.Text = "忽略";
            this.btnIgnoreUnmatchedItems.UseVisualStyleBackColor = true;
            this.btnIgnoreUnmatchedItems.Click += new System.EventHandler(this.btnIgnoreUnmatchedItems_Click);
            // 
            // cbxAutoSync
            // 
            this.cbxAutoSync.AutoSize = true;
            this.cbxAutoSync.Location = new System.Drawing.Point(1074, 531);
            this.cbxAutoSync.Name = "cbxAutoSync";
            this.cbxAutoSync.Size = new System.Drawing.Size(148, 21);
            this.cbxAutoSync.TabIndex = 2;
            this.cbxAutoSync.Text = "自动同步新增品项";
            this.cbxAutoSync.UseVisualStyleBackColor = true;
            // 
            // btnNextPage
            // 
            this.btnNextPage.Location = new System.Drawing.Point(218, 1);
            this.btnNextPage.Name = "btnNextPage";
            this.btnNextPage.Size = new System.Drawing.Size(76, 36);
            this.btnNextPage.TabIndex = 1;
            this.btnNextPage.Text = "下页▶";
            this.btnNextPage.UseVisualStyleBackColor = true;
            this.btnNextPage.Click += new System.EventHandler(this.btnNextPage_Click);
            // 
            // btnPrevPage
            // 
            this.btnPrevPage.Location = new System.Drawing.Point(165, 1);
            this.btnPrevPage.Name = "btnPrevPage";
            this.btnPrevPage.Size = new System.Drawing.Size(76, 36);
            this.btnPrevPage.TabIndex = 1;
            this.btnPrevPage.Text = "◀上页";
            this.btnPrevPage.UseVisualStyleBackColor = true;
            this.btnPrevPage.Click += new System.EventHandler(this.btnPrevPage_Click);
            // 
            // btnCancelMatch
            // 
            this.btnCancelMatch.Font = new System.Drawing.Font("宋体", 13F);
            this.btnCancelMatch.Location = new System.Drawing.Point(349, 1);
            this.btnCancelMatch.Margin = new System.Windows.Forms.Padding(3, 7, 15, 3);
            this.btnCancelMatch.Name = "btnCancelMatch";
            this.btnCancelMatch.Size = new System.Drawing.Size(42, 36);
            this.btnCancelMatch.TabIndex = 1;
            this.btnCancelMatch.Text = "取消";
            this.btnCancelMatch.UseVisualStyleBackColor = true;
            this.btnCancelMatch.Click += new System.EventHandler(this.btnCancelMatch_Click);
            // 
            // lblUnmatchedItemPageDesc
            // 
            this.lblUnmatchedItemPageDesc.AutoSize = true;
            this.lblUnmatchedItemPageDesc.Font = new System.Drawing.Font("宋体", 13F);
            this.lblUnmatchedItemPageDesc.Location = new System.Drawing.Point(88, 7);
            this.lblUnmatchedItemPageDesc.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblUnmatchedItemPageDesc.Name = "lblUnmatchedItemPageDesc";
            this.lblUnmatchedItemPageDesc.Size = new System.Drawing.Size(62, 17);
            this.lblUnmatchedItemPageDesc.TabIndex = 1;
            this.lblUnmatchedItemPageDesc.Text = "第??页";
            // 
            // btnStartMatch
            // 
            this.btnStartMatch.Font = new System.Drawing.Font("宋体", 13F);
            this.btnStartMatch.Location = new System.Drawing.Point(3, 1);
            this.btnStartMatch.Margin = new System.Windows.Forms.Padding(3, 7, 22, 3);
            this.btnStartMatch.Name = "btnStartMatch";
            this.btnStartMatch.Size = new System.Drawing.Size(62, 36);
            this.btnStartMatch.TabIndex = 1;
            this.btnStartMatch.Text = "汇配";
            this.btnStartMatch.UseVisualStyleBackColor = true;
            this.btnStartMatch.Click += new System.EventHandler(this.btnStartMatch_Click);
            // 
            // btnSaveMatch
            // 
            this.btnSaveMatch.Font = new System.Drawing.Font("宋体", 13F);
            this.btnSaveMatch.Location = new System.Drawing.Point(300, 1);
            this.btnSaveMatch.Margin = new System.Windows.Forms.Padding(3, 7, 3, 3);
            this.btnSaveMatch.Name = "btnSaveMatch";
            this.btnSaveMatch.Size = new System.Drawing.Size(42, 36);
            this.btnSaveMatch.TabIndex = 1;
            this.btnSaveMatch.Text = "保存";
            this.btnSaveMatch.UseVisualStyleBackColor = true;
            this.btnSaveMatch.Click += new System.EventHandler(this.btnSaveMatch_Click);
            // 
            // btnFirstPage
            // 
            this.btnFirstPage.Location = new System.Drawing.Point(297, 1);
            this.btnFirstPage.Name = "btnFirstPage";
            this.btnFirstPage.Size = new System.Drawing.Size(75, 36);
            this.btnFirstPage.TabIndex = 0;
            this.btnFirstPage.Text = "第一页";
            this.btnFirstPage.UseVisualStyleBackColor = true;
            this.btnFirstPage.Click += new System.EventHandler(this.btnFirstPage_Click);
            // 
            // btnLastPage
            // 
            this.btnLastPage.Location = new System.Drawing.Point(-83, 1);
            this.btnLastPage.Name = "btnLastPage";
            this.btnLastPage.Size = new System.Drawing.Size(75, 36);
            this.btnLastPage.TabIndex = 0;
            this.btnLastPage.Text = "尾页▶▶";
            this.btnLastPage.UseVisualStyleBackColor = true;
            this.btnLastPage.Click += new System.EventHandler(this.btnLastPage_Click);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.groupBox6);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel6.Location = new System.Drawing.Point(1061, 58);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(0, 484);
            this.panel6.TabIndex = 0;
            this.panel6.Visible = false;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.groupBox8);
            this.groupBox6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox6.Location = new System.Drawing.Point(0, 0);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(0, 484);
            this.groupBox6.TabIndex = 0;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "物料同步";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.groupBox10);
            this.groupBox8.Controls.Add(this.label8);
            this.groupBox8.Controls.Add(this.label7);
            this.groupBox8.Controls.Add(this.btnSyncStock);
            this.groupBox8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox8.Location = new System.Drawing.Point(3, 27);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(0, 448);
            this.groupBox8.TabIndex = 2;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "自动同步";
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.lblWarning);
            this.groupBox10.Controls.Add(this.btnStartSync);
            this.groupBox10.Controls.Add(this.txtCurrentStatus);
            this.groupBox10.Controls.Add(this.txtPrevSyncTime);
            this.groupBox10.Location = new System.Drawing.Point(26, 12);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(414, 368);
            this.groupBox10.TabIndex = 2;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "任务状态";
            // 
            // lblWarning
            // 
            this.lblWarning.AutoSize = true;
            this.lblWarning.ForeColor = System.Drawing.Color.DarkGreen;
            this.lblWarning.Location = new System.Drawing.Point(11, 326);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(69, 17);
            this.lblWarning.TabIndex = 0;
            this.lblWarning.Text = "不存在！";
            // 
            // btnStartSync
            // 
            this.btnStartSync.Location = new System.Drawing.Point(2, 279);
            this.btnStartSync.Name = "btnStartSync";
            this.btnStartSync.Size = new System.Drawing.Size(159, 28);
            this.btnStartSync.TabIndex = 0;
            this.btnStartSync.Text = "现在开始同步";
            this.btnStartSync.UseVisualStyleBackColor = true;
            this.btnStartSync.Click += new System.EventHandler(this.btnStartSync_Click);
            // 
            // txtCurrentStatus
            // 
            this.txtCurrentStatus.BackColor = System.Drawing.Color.White;
            this.txtCurrentStatus.ForeColor = System.Drawing.Color.Black;
            this.txtCurrentStatus.Location = new System.Drawing.Point(168, 28);
            this.txtCurrentStatus.Multiline = true;
            this.txtCurrentStatus.Name = "txtCurrentStatus";
            this.txtCurrentStatus.ReadOnly = true;
            this.txtCurrentStatus.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtCurrentStatus.Size = new System.Drawing.Size(225, 326);
            this.txtCurrentStatus.TabIndex = 0;
            this.txtCurrentStatus.Text = "无任务";
            // 
            // txtPrevSyncTime
            // 
            this.txtPrevSyncTime.Location = new System.Drawing.Point(167, 313);
            this.txtPrevSyncTime.Name = "txtPrevSyncTime";
            this.txtPrevSyncTime.ReadOnly = true;
            this.txtPrevSyncTime.Size = new System.Drawing.Size(209, 29);
            this.txtPrevSyncTime.TabIndex = 0;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(29, 388);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(99, 17);
            this.label8.TabIndex = 2;
            this.label8.Text = "▶ 手动同步";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(29, 32);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(99, 17);
            this.label7.TabIndex = 1;
            this.label7.Text = "▶ 状态监听";
            // 
            // btnSyncStock
            // 
            this.btnSyncStock.Location = new System.Drawing.Point(26, 413);
            this.btnSyncStock.Name = "btnSyncStock";
            this.btnSyncStock.Size = new System.Drawing.Size(227, 28);
            this.btnSyncStock.TabIndex = 0;
            this.btnSyncStock.Text = "开始同步库存信息";
            this.btnSyncStock.UseVisualStyleBackColor = true;
            this.btnSyncStock.Click += new System.EventHandler(this.btnSyncStock_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(17, 18);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(69, 17);
            this.label4.TabIndex = 1;
            this.label4.Text = "当前门店";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(149, 488);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(0, 38);
            this.label5.TabIndex = 0;
            this.label5.Text = "未选择门店";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbxBranches
            // 
            this.cbxBranches.FormattingEnabled = true;
            this.cbxBranches.Location = new System.Drawing.Point(89, 12);
            this.cbxBranches.Name = "cbxBranches";
            this.cbxBranches.Size = new System.Drawing.Size(239, 29);
            this.cbxBranches.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.groupBox9);
            this.panel3.Controls.Add(this.groupBox3);
            this.panel3.Controls.Add(this.groupBox4);
            this.panel3.Controls.Add(this.groupBox5);
            this.panel3.Controls.Add(this.groupBox7);
            this.panel3.Controls.Add(this.btnSaveConfig);
            this.panel3.Controls.Add(this.btnCancelConfig);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Location = new System.Drawing.Point(3, 58);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(330, 484);
            this.panel3.TabIndex = 1;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cb_sync_stock);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.Location = new System.Drawing.Point(0, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(328, 54);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.cb_update_sell_status);
            this.groupBox4.Controls.Add(this.cbMatchUpc);
            this.groupBox4.Location = new System.Drawing.Point(6, 60);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(316, 85);
            this.groupBox4.TabIndex = 2;
            this.groupBox4.TabStop = false;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.txtWriteOffSalesman);
            this.groupBox5.Controls.Add(this.label6);
            this.groupBox5.Controls.Add(this.cbxOrderAutoWriteOff);
            this.groupBox5.Controls.Add(this.label9);
            this.groupBox5.Controls.Add(this.txtFeeReturnOnlyWriteOffItem);
            this.groupBox5.Controls.Add(this.label18);
            this.groupBox5.Controls.Add(this.label19);
            this.groupBox5.Controls.Add(this.txtExcludeStockClasses);
            this.groupBox5.Controls.Add(this.label3);
            this.groupBox5.Controls.Add(this.cb_sync_price);
            this.groupBox5.Controls.Add(this.cmb_price_type);
            this.groupBox5.Controls.Add(this.txtExcludePriceClasses);
            this.groupBox5.Controls.Add(this.label2);
            this.groupBox5.Controls.Add(this.cb_sync_spec);
            this.groupBox5.Controls.Add(this.cb_3_stock_sync);
            this.groupBox5.Controls.Add(this.tb_init_stock);
            this.groupBox5.Controls.Add(this.label4);
            this.groupBox5.Location = new System.Drawing.Point(6, 191);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(316, 245);
            this.groupBox5.TabIndex = 3;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = " 物料基础信息";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.cbxBranches);
            this.groupBox7.Controls.Add(this.label5);
            this.groupBox7.Location = new System.Drawing.Point(6, 447);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(316, 50);
            this.groupBox7.TabIndex = 3;
            this.groupBox7.TabStop = false;
            // 
            // btnSaveConfig
            // 
            this.btnSaveConfig.Font = new System.Drawing.Font("宋体", 13F);
            this.btnSaveConfig.Location = new System.Drawing.Point(270, 505);
            this.btnSaveConfig.Name = "btnSaveConfig";
            this.btnSaveConfig.Size = new System.Drawing.Size(42, 36);
            this.btnSaveConfig.TabIndex = 1;
            this.btnSaveConfig.Text = "确定";
            this.btnSaveConfig.UseVisualStyleBackColor = true;
            this.btnSaveConfig.Click += new System.EventHandler(this.btnSaveConfig_Click);
            // 
            // btnCancelConfig
            // 
            this.btnCancelConfig.Font = new System.Drawing.Font("宋体", 13F);
            this.btnCancelConfig.Location = new System.Drawing.Point(11, 505);
            this.btnCancelConfig.Name = "btnCancelConfig";
            this.btnCancelConfig.Size = new System.Drawing.Size(42, 36);
            this.btnCancelConfig.TabIndex = 1;
            this.btnCancelConfig.Text = "取消";
            this.btnCancelConfig.UseVisualStyleBackColor = true;
            this.btnCancelConfig.Click += new System.EventHandler(this.btnCancelConfig_Click);
            // 
            // cb_sync_stock
            // 
            this.cb_sync_stock.Checked = true;
            this.cb_sync_stock.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_sync_stock.Dock = System.Windows.Forms.DockStyle.Top;
            this.cb_sync_stock.Location = new System.Drawing.Point(3, 18);
            this.cb_sync_stock.Name = "cb_sync_stock";
            this.cb_sync_stock.Size = new System.Drawing.Size(322, 35);
            this.cb_sync_stock.TabIndex = 1;
            this.cb_sync_stock.Text = "下单时同步库存";
            this.cb_sync_stock.UseVisualStyleBackColor = true;
            // 
            // cb_update_sell_status
            // 
            this.cb_update_sell_status.Checked = true;
            this.cb_update_sell_status.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_update_sell_status.Location = new System.Drawing.Point(8, 14);
            this.cb_update_sell_status.Name = "cb_update_sell_status";
            this.cb_update_sell_status.Size = new System.Drawing.Size(298, 26);
            this.cb_update_sell_status.TabIndex = 2;
            this.cb_update_sell_status.Text = "自动更新络商品架状态";
            this.cb_update_sell_status.UseVisualStyleBackColor = true;
            // 
            // cbMatchUpc
            // 
            this.cbMatchUpc.Checked = true;
            this.cbMatchUpc.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMatchUpc.Location = new System.Drawing.Point(8, 46);
            this.cbMatchUpc.Name = "cbMatchUpc";
            this.cbMatchUpc.Size = new System.Drawing.Size(298, 26);
            this.cbMatchUpc.TabIndex = 2;
            this.cbMatchUpc.Text = "匹配码已填条码的系统商品";
            this.cbMatchUpc.UseVisualStyleBackColor = true;
            // 
            // txtWriteOffSalesman
            // 
            this.txtWriteOffSalesman.Location = new System.Drawing.Point(143, 202);
            this.txtWriteOffSalesman.Name = "txtWriteOffSalesman";
            this.txtWriteOffSalesman.ReadOnly = true;
            this.txtWriteOffSalesman.Size = new System.Drawing.Size(72, 29);
            this.txtWriteOffSalesman.TabIndex = 2;
            this.txtWriteOffSalesman.Text = "CYIN";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(4, 202);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(141, 17);
            this.label6.TabIndex = 1;
            this.label6.Text = "佣金核销人工号：";
            // 
            // cbxOrderAutoWriteOff
            // 
            this.cbxOrderAutoWriteOff.Enabled = false;
            this.cbxOrderAutoWriteOff.FormattingEnabled = true;
            this.cbxOrderAutoWriteOff.Items.AddRange(new object[] {
            "不自动",
            "自动"});
            this.cbxOrderAutoWriteOff.Location = new System.Drawing.Point(143, 164);
            this.cbxOrderAutoWriteOff.Name = "cbxOrderAutoWriteOff";
            this.cbxOrderAutoWriteOff.Size = new System.Drawing.Size(155, 29);
            this.cbxOrderAutoWriteOff.TabIndex = 2;
            this.cbxOrderAutoWriteOff.Text = "同 POS 订单自动销账";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(4, 166);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(141, 17);
            this.label9.TabIndex = 1;
            this.label9.Text = "订单自动销账：";
            // 
            // txtFeeReturnOnlyWriteOffItem
            // 
            this.txtFeeReturnOnlyWriteOffItem.Location = new System.Drawing.Point(143, 128);
            this.txtFeeReturnOnlyWriteOffItem.Name = "txtFeeReturnOnlyWriteOffItem";
            this.txtFeeReturnOnlyWriteOffItem.Size = new System.Drawing.Size(168, 29);
            this.txtFeeReturnOnlyWriteOffItem.TabIndex = 2;
            this.txtFeeReturnOnlyWriteOffItem.Text = "YJ01";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(19, 130);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(127, 17);
            this.label18.TabIndex = 1;
            this.label18.Text = "江南通专用品项";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(133, 93);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(125, 17);
            this.label19.TabIndex = 1;
            this.label19.Text = "不同步库存分类：";
            // 
            // txtExcludeStockClasses
            // 
            this.txtExcludeStockClasses.Location = new System.Drawing.Point(76, 91);
            this.txtExcludeStockClasses.Name = "txtExcludeStockClasses";
            this.txtExcludeStockClasses.Size = new System.Drawing.Size(43, 29);
            this.txtExcludeStockClasses.TabIndex = 2;
            this.txtExcludeStockClasses.Text = "-1";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(116, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(113, 17);
            this.label3.TabIndex = 1;
            this.label3.Text = "不同步价格分类";
            // 
            // cb_sync_price
            // 
            this.cb_sync_price.Checked = true;
            this.cb_sync_price.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_sync_price.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cb_sync_price.Location = new System.Drawing.Point(4, 20);
            this.cb_sync_price.Name = "cb_sync_price";
            this.cb_sync_price.Size = new System.Drawing.Size(104, 21);
            this.cb_sync_price.TabIndex = 1;
            this.cb_sync_price.Text = "同步价格：";
            this.cb_sync_price.UseVisualStyleBackColor = true;
            // 
            // cmb_price_type
            // 
            this.cmb_price_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_price_type.FormattingEnabled = true;
            this.cmb_price_type.Location = new System.Drawing.Point(99, 17);
            this.cmb_price_type.Name = "cmb_price_type";
            this.cmb_price_type.Size = new System.Drawing.Size(112, 29);
            this.cmb_price_type.TabIndex = 0;
            // 
            // txtExcludePriceClasses
            // 
            this.txtExcludePriceClasses.Location = new System.Drawing.Point(69, 53);
            this.txtExcludePriceClasses.Name = "txtExcludePriceClasses";
            this.txtExcludePriceClasses.Size = new System.Drawing.Size(46, 29);
            this.txtExcludePriceClasses.TabIndex = 0;
            this.txtExcludePriceClasses.Text = "-1";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(19, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(49, 17);
            this.label2.TabIndex = 1;
            this.label2.Text = "价格分";
            // 
            // cb_sync_spec
            // 
            this.cb_sync_spec.Checked = true;
            this.cb_sync_spec.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_sync_spec.Location = new System.Drawing.Point(226, 131);
            this.cb_sync_spec.Name = "cb_sync_spec";
            this.cb_sync_spec.Size = new System.Drawing.Size(71, 30);
            this.cb_sync_spec.TabIndex = 1;
            this.cb_sync_spec.Text = "同规格";
            // 
            // cb_3_stock_sync
            // 
            this.cb_3_stock_sync.Checked = true;
            this.cb_3_stock_sync.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_3_stock_sync.Location = new System.Drawing.Point(6, 94);
            this.cb_3_stock_sync.Name = "cb_3_stock_sync";
            this.cb_3_stock_sync.Size = new System.Drawing.Size(76, 26);
            this.cb_3_stock_sync.TabIndex = 2;
            this.cb_3_stock_sync.Text = "同步库存";
            this.cb_3_stock_sync.UseVisualStyleBackColor = true;
            // 
            // tb_init_stock
            // 
            this.tb_init_stock.Location = new System.Drawing.Point(143, 164);
            this.tb_init_stock.Maximum = new decimal(new int[] {
            99999999,
            0,
            0,
            0});
            this.tb_init_stock.Name = "tb_init_stock";
            this.tb_init_stock.Size = new System.Drawing.Size(83, 29);
            this.tb_init_stock.TabIndex = 1;
            this.tb_init_stock.Value = new decimal(new int[] {
            999,
            0,
            0,
            0});
            // 
            // JingDongConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tabControl1);
            this.Name = "JingDongConfig";
            this.Size = new System.Drawing.Size(1072, 583);
            this.tabControl1.ResumeLayout(false);
            this.tabGlobal.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.dgvBranches.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsBranches)).EndInit();
            this.tabPageManage.ResumeLayout(false);
            this.panelItemManager.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.dgvUnMatchedItems.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsUnmatchedItems)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tb_init_stock)).EndInit();
            this.ResumeLayout(false);

        }

    }
}
