namespace Ixdenex.MiddleWare.UI.Action.MeiTuan
{
    partial class UItems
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UItems));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_repare = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.tb_itme_no = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cmb_branchs = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tb_terrace_sku = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tb_terrace_item_name = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tb_terrace_item_no = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_save = new System.Windows.Forms.Button();
            this.btn_sync_price = new System.Windows.Forms.Button();
            this.btn_upload_stock = new System.Windows.Forms.Button();
            this.btn_refreash_item = new System.Windows.Forms.Button();
            this.btn_remove = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.dg_items = new System.Windows.Forms.DataGridView();
            this.nb_items = new System.Windows.Forms.BindingNavigator(this.components);
            this.items_FirstPage = new System.Windows.Forms.ToolStripButton();
            this.items_PreviousPage = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.items_Page = new System.Windows.Forms.ToolStripTextBox();
            this.items_total_page = new System.Windows.Forms.ToolStripLabel();
            this.items_ShowCount = new System.Windows.Forms.ToolStripTextBox();
            this.bindingNavigatorSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.items_NextPage = new System.Windows.Forms.ToolStripButton();
            this.items_LastPage = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.items_content = new System.Windows.Forms.ToolStripTextBox();
            this.items_refresh = new System.Windows.Forms.ToolStripButton();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.dg_err_item = new System.Windows.Forms.DataGridView();
            this.nb_err_items = new System.Windows.Forms.BindingNavigator(this.components);
            this.err_items_FirstPage = new System.Windows.Forms.ToolStripButton();
            this.err_items_PreviousPage = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.err_items_Page = new System.Windows.Forms.ToolStripTextBox();
            this.err_items_total_page = new System.Windows.Forms.ToolStripLabel();
            this.err_items_ShowCount = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.err_items_NextPage = new System.Windows.Forms.ToolStripButton();
            this.err_items_LastPage = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.err_items_content = new System.Windows.Forms.ToolStripTextBox();
            this.err_items_refresh = new System.Windows.Forms.ToolStripButton();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.dg_no_item = new System.Windows.Forms.DataGridView();
            this.nb_no_items = new System.Windows.Forms.BindingNavigator(this.components);
            this.no_items_FirstPage = new System.Windows.Forms.ToolStripButton();
            this.no_items_PreviousPage = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.no_items_Page = new System.Windows.Forms.ToolStripTextBox();
            this.no_items_total_page = new System.Windows.Forms.ToolStripLabel();
            this.no_items_ShowCount = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.no_items_NextPage = new System.Windows.Forms.ToolStripButton();
            this.no_items_LastPage = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.no_items_content = new System.Windows.Forms.ToolStripTextBox();
            this.no_items_refresh = new System.Windows.Forms.ToolStripButton();
            this.branch_no = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.app_poi_code = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.terrace_item_no = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.terrace_item_name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.terrace_sku = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.item_no = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.item_name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.delete = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewButtonColumn1 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dataGridViewTextBoxColumn11 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn12 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dg_items)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_items)).BeginInit();
            this.nb_items.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dg_err_item)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_err_items)).BeginInit();
            this.nb_err_items.SuspendLayout();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dg_no_item)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_no_items)).BeginInit();
            this.nb_no_items.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btn_remove);
            this.panel1.Controls.Add(this.btn_repare);
            this.panel1.Controls.Add(this.btn_refreash_item);
            this.panel1.Controls.Add(this.btn_sync_price);
            this.panel1.Controls.Add(this.btn_upload_stock);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(958, 44);
            this.panel1.TabIndex = 121;
            // 
            // btn_repare
            // 
            this.btn_repare.Location = new System.Drawing.Point(393, 7);
            this.btn_repare.Name = "btn_repare";
            this.btn_repare.Size = new System.Drawing.Size(133, 34);
            this.btn_repare.TabIndex = 118;
            this.btn_repare.Text = "本地档案修复";
            this.btn_repare.UseVisualStyleBackColor = true;
            this.btn_repare.Click += new System.EventHandler(this.btn_repare_teim_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(57, 516);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(71, 12);
            this.label6.TabIndex = 116;
            this.label6.Text = "平台SKU";
            // 
            // tb_itme_no
            // 
            this.tb_itme_no.Location = new System.Drawing.Point(137, 540);
            this.tb_itme_no.Name = "tb_itme_no";
            this.tb_itme_no.Size = new System.Drawing.Size(383, 21);
            this.tb_itme_no.TabIndex = 117;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(526, 429);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(293, 12);
            this.label5.TabIndex = 116;
            this.label5.Text = "菜品序列ID:";
            // 
            // cmb_branchs
            // 
            this.cmb_branchs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_branchs.FormattingEnabled = true;
            this.cmb_branchs.Location = new System.Drawing.Point(137, 426);
            this.cmb_branchs.Name = "cmb_branchs";
            this.cmb_branchs.Size = new System.Drawing.Size(383, 20);
            this.cmb_branchs.TabIndex = 119;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 431);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(125, 12);
            this.label4.TabIndex = 116;
            this.label4.Text = "门店信息(平台门店码)";
            // 
            // tb_terrace_sku
            // 
            this.tb_terrace_sku.Enabled = false;
            this.tb_terrace_sku.Location = new System.Drawing.Point(137, 513);
            this.tb_terrace_sku.Name = "tb_terrace_sku";
            this.tb_terrace_sku.ReadOnly = true;
            this.tb_terrace_sku.Size = new System.Drawing.Size(383, 21);
            this.tb_terrace_sku.TabIndex = 117;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(51, 543);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 116;
            this.label3.Text = "本地货号";
            // 
            // tb_terrace_item_name
            // 
            this.tb_terrace_item_name.Enabled = false;
            this.tb_terrace_item_name.Location = new System.Drawing.Point(137, 486);
            this.tb_terrace_item_name.Name = "tb_terrace_item_name";
            this.tb_terrace_item_name.ReadOnly = true;
            this.tb_terrace_item_name.Size = new System.Drawing.Size(383, 21);
            this.tb_terrace_item_name.TabIndex = 117;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(51, 489);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 116;
            this.label2.Text = "平台货名";
            // 
            // tb_terrace_item_no
            // 
            this.tb_terrace_item_no.Enabled = false;
            this.tb_terrace_item_no.Location = new System.Drawing.Point(137, 458);
            this.tb_terrace_item_no.Name = "tb_terrace_item_no";
            this.tb_terrace_item_no.ReadOnly = true;
            this.tb_terrace_item_no.Size = new System.Drawing.Size(383, 21);
            this.tb_terrace_item_no.TabIndex = 117;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(51, 461);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 116;
            this.label1.Text = "平台货号";
            // 
            // btn_save
            // 
            this.btn_save.Location = new System.Drawing.Point(137, 567);
            this.btn_save.Name = "btn_save";
            this.btn_save.Size = new System.Drawing.Size(69, 34);
            this.btn_save.TabIndex = 118;
            this.btn_save.Text = "储存";
            this.btn_save.UseVisualStyleBackColor = true;
            this.btn_save.Click += new System.EventHandler(this.btn_save_Click);
            // 
            // btn_sync_price
            // 
            this.btn_sync_price.Location = new System.Drawing.Point(570, 7);
            this.btn_sync_price.Name = "btn_sync_price";
            this.btn_sync_price.Size = new System.Drawing.Size(126, 34);
            this.btn_sync_price.TabIndex = 118;
            this.btn_sync_price.Text = "比对门店菜品";
            this.btn_sync_price.UseVisualStyleBackColor = true;
            this.btn_sync_price.Click += new System.EventHandler(this.btn_sync_price_Click);
            // 
            // btn_upload_stock
            // 
            this.btn_upload_stock.Location = new System.Drawing.Point(748, 7);
            this.btn_upload_stock.Name = "btn_upload_stock";
            this.btn_upload_stock.Size = new System.Drawing.Size(203, 34);
            this.btn_upload_stock.TabIndex = 118;
            this.btn_upload_stock.Text = "平台菜品满足本地档案";
            this.btn_upload_stock.UseVisualStyleBackColor = true;
            this.btn_upload_stock.Click += new System.EventHandler(this.btn_upload_stock_Click);
            // 
            // btn_refreash_item
            // 
            this.btn_refreash_item.Location = new System.Drawing.Point(158, 7);
            this.btn_refreash_item.Name = "btn_refreash_item";
            this.btn_refreash_item.Size = new System.Drawing.Size(229, 34);
            this.btn_refreash_item.TabIndex = 118;
            this.btn_refreash_item.Text = "平台菜品增量档案查询";
            this.btn_refreash_item.UseVisualStyleBackColor = true;
            this.btn_refreash_item.Click += new System.EventHandler(this.btn_refreash_item_Click);
            // 
            // btn_remove
            // 
            this.btn_remove.Location = new System.Drawing.Point(3, 7);
            this.btn_remove.Name = "btn_remove";
            this.btn_remove.Size = new System.Drawing.Size(149, 34);
            this.btn_remove.TabIndex = 118;
            this.btn_remove.Text = "平台菜品全量获取";
            this.btn_remove.UseVisualStyleBackColor = true;
            this.btn_remove.Click += new System.EventHandler(this.btn_remove_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tabControl1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 44);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(958, 376);
            this.panel2.TabIndex = 122;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(958, 376);
            this.tabControl1.TabIndex = 120;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.nb_items);
            this.tabPage1.Controls.Add(this.dg_items);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(950, 350);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "平台菜品档案";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // dg_items
            // 
            this.dg_items.AllowUserToAddRows = false;
            this.dg_items.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dg_items.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dg_items.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.branch_no,
            this.app_poi_code,
            this.terrace_item_no,
            this.terrace_item_name,
            this.terrace_sku,
            this.item_no,
            this.item_name,
            this.delete});
            this.dg_items.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dg_items.GridColor = System.Drawing.SystemColors.Control;
            this.dg_items.Location = new System.Drawing.Point(3, 31);
            this.dg_items.Name = "dg_items";
            this.dg_items.RowTemplate.Height = 23;
            this.dg_items.Size = new System.Drawing.Size(944, 316);
            this.dg_items.TabIndex = 115;
            this.dg_items.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dg_items_CellMouseClick);
            // 
            // nb_items
            // 
            this.nb_items.AddNewItem = this.bindingNavigatorSeparator;
            this.nb_items.CountItem = this.items_total_page;
            this.nb_items.CountItemFormat = "表 {0} 共 {1} 页";
            this.nb_items.DeleteItem = this.bindingNavigatorSeparator;
            this.nb_items.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.items_FirstPage,
            this.items_PreviousPage,
            this.bindingNavigatorSeparator,
            this.items_Page,
            this.items_total_page,
            this.items_ShowCount,
            this.bindingNavigatorSeparator1,
            this.items_NextPage,
            this.items_LastPage,
            this.bindingNavigatorSeparator2,
            this.items_content,
            this.items_refresh});
            this.nb_items.Location = new System.Drawing.Point(3, 3);
            this.nb_items.MoveFirstItem = this.items_FirstPage;
            this.nb_items.MoveLastItem = this.items_LastPage;
            this.nb_items.MoveNextItem = this.items_NextPage;
            this.nb_items.MovePreviousItem = this.items_PreviousPage;
            this.nb_items.Name = "nb_items";
            this.nb_items.PositionItem = this.items_Page;
            this.nb_items.Size = new System.Drawing.Size(944, 25);
            this.nb_items.TabIndex = 116;
            this.nb_items.Text = "bindingNavigator1";
            // 
            // items_FirstPage
            // 
            this.items_FirstPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.items_FirstPage.Enabled = false;
            this.items_FirstPage.Image = ((System.Drawing.Image)(resources.GetObject("items_FirstPage.Image")));
            this.items_FirstPage.Name = "items_FirstPage";
            this.items_FirstPage.RightToLeftAutoMirrorImage = true;
            this.items_FirstPage.Size = new System.Drawing.Size(23, 22);
            this.items_FirstPage.Text = "转到首页";
            this.items_FirstPage.Click += new System.EventHandler(this.items_FirstPage_Click);
            // 
            // items_PreviousPage
            // 
            this.items_PreviousPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.items_PreviousPage.Enabled = false;
            this.items_PreviousPage.Image = ((System.Drawing.Image)(resources.GetObject("items_PreviousPage.Image")));
            this.items_PreviousPage.Name = "items_PreviousPage";
            this.items_PreviousPage.RightToLeftAutoMirrorImage = true;
            this.items_PreviousPage.Size = new System.Drawing.Size(23, 22);
            this.items_PreviousPage.Text = "上一页";
            this.items_PreviousPage.Click += new System.EventHandler(this.items_PreviousPage_Click);
            // 
            // bindingNavigatorSeparator
            // 
            this.bindingNavigatorSeparator.Name = "bindingNavigatorSeparator";
            this.bindingNavigatorSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // items_Page
            // 
            this.items_Page.AccessibleName = "位置";
            this.items_Page.AutoSize = false;
            this.items_Page.Name = "items_Page";
            this.items_Page.Size = new System.Drawing.Size(50, 21);
            this.items_Page.Text = "0";
            this.items_Page.ToolTipText = "当前位置";
            // 
            // items_total_page
            // 
            this.items_total_page.Name = "items_total_page";
            this.items_total_page.Size = new System.Drawing.Size(137, 22);
            this.items_total_page.Text = "表 {0} 共 {1} 页";
            this.items_total_page.ToolTipText = "总页数";
            // 
            // items_ShowCount
            // 
            this.items_ShowCount.Name = "items_ShowCount";
            this.items_ShowCount.Size = new System.Drawing.Size(40, 25);
            this.items_ShowCount.Text = "50";
            // 
            // bindingNavigatorSeparator1
            // 
            this.bindingNavigatorSeparator1.Name = "bindingNavigatorSeparator1";
            this.bindingNavigatorSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // items_NextPage
            // 
            this.items_NextPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.items_NextPage.Image = ((System.Drawing.Image)(resources.GetObject("items_NextPage.Image")));
            this.items_NextPage.Name = "items_NextPage";
            this.items_NextPage.RightToLeftAutoMirrorImage = true;
            this.items_NextPage.Size = new System.Drawing.Size(23, 22);
            this.items_NextPage.Text = "下一页";
            this.items_NextPage.Click += new System.EventHandler(this.items_NextPage_Click);
            // 
            // items_LastPage
            // 
            this.items_LastPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.items_LastPage.Image = ((System.Drawing.Image)(resources.GetObject("items_LastPage.Image")));
            this.items_LastPage.Name = "items_LastPage";
            this.items_LastPage.RightToLeftAutoMirrorImage = true;
            this.items_LastPage.Size = new System.Drawing.Size(23, 22);
            this.items_LastPage.Text = "转到尾页";
            this.items_LastPage.Click += new System.EventHandler(this.items_LastPage_Click);
            // 
            // bindingNavigatorSeparator2
            // 
            this.bindingNavigatorSeparator2.Name = "bindingNavigatorSeparator2";
            this.bindingNavigatorSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // items_content
            // 
            this.items_content.Name = "items_content";
            this.items_content.Size = new System.Drawing.Size(100, 25);
            // 
            // items_refresh
            // 
            this.items_refresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.items_refresh.Name = "items_refresh";
            this.items_refresh.Size = new System.Drawing.Size(60, 22);
            this.items_refresh.Text = "查询";
            this.items_refresh.Click += new System.EventHandler(this.items_refresh_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.nb_err_items);
            this.tabPage2.Controls.Add(this.dg_err_item);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(950, 350);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "本地修复档案";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // dg_err_item
            // 
            this.dg_err_item.AllowUserToAddRows = false;
            this.dg_err_item.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dg_err_item.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dg_err_item.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn4,
            this.dataGridViewTextBoxColumn5,
            this.dataGridViewButtonColumn1});
            this.dg_err_item.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dg_err_item.GridColor = System.Drawing.SystemColors.Control;
            this.dg_err_item.Location = new System.Drawing.Point(3, 31);
            this.dg_err_item.Name = "dg_err_item";
            this.dg_err_item.RowTemplate.Height = 23;
            this.dg_err_item.Size = new System.Drawing.Size(944, 316);
            this.dg_err_item.TabIndex = 116;
            this.dg_err_item.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.db_err_item_CellMouseClick);
            // 
            // nb_err_items
            // 
            this.nb_err_items.AddNewItem = this.bindingNavigatorSeparator;
            this.nb_err_items.CountItem = this.err_items_total_page;
            this.nb_err_items.CountItemFormat = "表 {0} 共 {1} 页";
            this.nb_err_items.DeleteItem = this.bindingNavigatorSeparator;
            this.nb_err_items.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.err_items_FirstPage,
            this.err_items_PreviousPage,
            this.toolStripSeparator1,
            this.err_items_Page,
            this.err_items_total_page,
            this.err_items_ShowCount,
            this.toolStripSeparator2,
            this.err_items_NextPage,
            this.err_items_LastPage,
            this.toolStripSeparator3,
            this.err_items_content,
            this.err_items_refresh});
            this.nb_err_items.Location = new System.Drawing.Point(3, 3);
            this.nb_err_items.MoveFirstItem = this.err_items_FirstPage;
            this.nb_err_items.MoveLastItem = this.err_items_LastPage;
            this.nb_err_items.MoveNextItem = this.err_items_NextPage;
            this.nb_err_items.MovePreviousItem = this.err_items_PreviousPage;
            this.nb_err_items.Name = "nb_err_items";
            this.nb_err_items.PositionItem = this.err_items_Page;
            this.nb_err_items.Size = new System.Drawing.Size(944, 25);
            this.nb_err_items.TabIndex = 117;
            this.nb_err_items.Text = "bindingNavigator1";
            // 
            // err_items_FirstPage
            // 
            this.err_items_FirstPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.err_items_FirstPage.Enabled = false;
            this.err_items_FirstPage.Image = ((System.Drawing.Image)(resources.GetObject("err_items_FirstPage.Image")));
            this.err_items_FirstPage.Name = "err_items_FirstPage";
            this.err_items_FirstPage.RightToLeftAutoMirrorImage = true;
            this.err_items_FirstPage.Size = new System.Drawing.Size(23, 22);
            this.err_items_FirstPage.Text = "转到首页";
            this.err_items_FirstPage.Click += new System.EventHandler(this.err_items_FirstPage_Click);
            // 
            // err_items_PreviousPage
            // 
            this.err_items_PreviousPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.err_items_PreviousPage.Enabled = false;
            this.err_items_PreviousPage.Image = ((System.Drawing.Image)(resources.GetObject("err_items_PreviousPage.Image")));
            this.err_items_PreviousPage.Name = "err_items_PreviousPage";
            this.err_items_PreviousPage.RightToLeftAutoMirrorImage = true;
            this.err_items_PreviousPage.Size = new System.Drawing.Size(23, 22);
            this.err_items_PreviousPage.Text = "上一页";
            this.err_items_PreviousPage.Click += new System.EventHandler(this.err_items_PreviousPage_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // err_items_Page
            // 
            this.err_items_Page.AccessibleName = "位置";
            this.err_items_Page.AutoSize = false;
            this.err_items_Page.Name = "err_items_Page";
            this.err_items_Page.Size = new System.Drawing.Size(50, 21);
            this.err_items_Page.Text = "0";
            this.err_items_Page.ToolTipText = "当前位置";
            // 
            // err_items_total_page
            // 
            this.err_items_total_page.Name = "err_items_total_page";
            this.err_items_total_page.Size = new System.Drawing.Size(137, 22);
            this.err_items_total_page.Text = "表 {0} 共 {1} 页";
            this.err_items_total_page.ToolTipText = "总页数";
            // 
            // err_items_ShowCount
            // 
            this.err_items_ShowCount.Name = "err_items_ShowCount";
            this.err_items_ShowCount.Size = new System.Drawing.Size(40, 25);
            this.err_items_ShowCount.Text = "50";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // err_items_NextPage
            // 
            this.err_items_NextPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.err_items_NextPage.Image = ((System.Drawing.Image)(resources.GetObject("err_items_NextPage.Image")));
            this.err_items_NextPage.Name = "err_items_NextPage";
            this.err_items_NextPage.RightToLeftAutoMirrorImage = true;
            this.err_items_NextPage.Size = new System.Drawing.Size(23, 22);
            this.err_items_NextPage.Text = "下一页";
            this.err_items_NextPage.Click += new System.EventHandler(this.err_items_NextPage_Click);
            // 
            // err_items_LastPage
            // 
            this.err_items_LastPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.err_items_LastPage.Image = ((System.Drawing.Image)(resources.GetObject("err_items_LastPage.Image")));
            this.err_items_LastPage.Name = "err_items_LastPage";
            this.err_items_LastPage.RightToLeftAutoMirrorImage = true;
            this.err_items_LastPage.Size = new System.Drawing.Size(23, 22);
            this.err_items_LastPage.Text = "转到尾页";
            this.err_items_LastPage.Click += new System.EventHandler(this.err_items_LastPage_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // err_items_content
            // 
            this.err_items_content.Name = "err_items_content";
            this.err_items_content.Size = new System.Drawing.Size(100, 25);
            // 
            // err_items_refresh
            // 
            this.err_items_refresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.err_items_refresh.Name = "err_items_refresh";
            this.err_items_refresh.Size = new System.Drawing.Size(60, 22);
            this.err_items_refresh.Text = "查询";
            this.err_items_refresh.Click += new System.EventHandler(this.err_items_refresh_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.nb_no_items);
            this.tabPage3.Controls.Add(this.dg_no_item);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(950, 350);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "待修复菜品";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // dg_no_item
            // 
            this.dg_no_item.AllowUserToAddRows = false;
            this.dg_no_item.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dg_no_item.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dg_no_item.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn11,
            this.dataGridViewTextBoxColumn12});
            this.dg_no_item.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dg_no_item.GridColor = System.Drawing.SystemColors.Control;
            this.dg_no_item.Location = new System.Drawing.Point(3, 31);
            this.dg_no_item.Name = "dg_no_item";
            this.dg_no_item.RowTemplate.Height = 23;
            this.dg_no_item.Size = new System.Drawing.Size(944, 316);
            this.dg_no_item.TabIndex = 116;
            // 
            // nb_no_items
            // 
            this.nb_no_items.AddNewItem = this.bindingNavigatorSeparator;
            this.nb_no_items.CountItem = this.no_items_total_page;
            this.nb_no_items.CountItemFormat = "表 {0} 共 {1} 页";
            this.nb_no_items.DeleteItem = this.bindingNavigatorSeparator;
            this.nb_no_items.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.no_items_FirstPage,
            this.no_items_PreviousPage,
            this.toolStripSeparator4,
            this.no_items_Page,
            this.no_items_total_page,
            this.no_items_ShowCount,
            this.toolStripSeparator5,
            this.no_items_NextPage,
            this.no_items_LastPage,
            this.toolStripSeparator6,
            this.no_items_content,
            this.no_items_refresh});
            this.nb_no_items.Location = new System.Drawing.Point(3, 3);
            this.nb_no_items.MoveFirstItem = this.no_items_FirstPage;
            this.nb_no_items.MoveLastItem = this.no_items_LastPage;
            this.nb_no_items.MoveNextItem = this.no_items_NextPage;
            this.nb_no_items.MovePreviousItem = this.no_items_PreviousPage;
            this.nb_no_items.Name = "nb_no_items";
            this.nb_no_items.PositionItem = this.no_items_Page;
            this.nb_no_items.Size = new System.Drawing.Size(944, 25);
            this.nb_no_items.TabIndex = 117;
            this.nb_no_items.Text = "bindingNavigator1";
            // 
            // no_items_FirstPage
            // 
            this.no_items_FirstPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.no_items_FirstPage.Enabled = false;
            this.no_items_FirstPage.Image = ((System.Drawing.Image)(resources.GetObject("no_items_FirstPage.Image")));
            this.no_items_FirstPage.Name = "no_items_FirstPage";
            this.no_items_FirstPage.RightToLeftAutoMirrorImage = true;
            this.no_items_FirstPage.Size = new System.Drawing.Size(23, 22);
            this.no_items_FirstPage.Text = "转到首页";
            this.no_items_FirstPage.Click += new System.EventHandler(this.no_items_FirstPage_Click);
            // 
            // no_items_PreviousPage
            // 
            this.no_items_PreviousPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.no_items_PreviousPage.Enabled = false;
            this.no_items_PreviousPage.Image = ((System.Drawing.Image)(resources.GetObject("no_items_PreviousPage.Image")));
            this.no_items_PreviousPage.Name = "no_items_PreviousPage";
            this.no_items_PreviousPage.RightToLeftAutoMirrorImage = true;
            this.no_items_PreviousPage.Size = new System.Drawing.Size(23, 22);
            this.no_items_PreviousPage.Text = "上一页";
            this.no_items_PreviousPage.Click += new System.EventHandler(this.no_items_PreviousPage_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // no_items_Page
            // 
            this.no_items_Page.AccessibleName = "位置";
            this.no_items_Page.AutoSize = false;
            this.no_items_Page.Name = "no_items_Page";
            this.no_items_Page.Size = new System.Drawing.Size(50, 21);
            this.no_items_Page.Text = "0";
            this.no_items_Page.ToolTipText = "当前位置";
            // 
            // no_items_total_page
            // 
            this.no_items_total_page.Name = "no_items_total_page";
            this.no_items_total_page.Size = new System.Drawing.Size(137, 22);
            this.no_items_total_page.Text = "表 {0} 共 {1} 页";
            this.no_items_total_page.ToolTipText = "总页数";
            // 
            // no_items_ShowCount
            // 
            this.no_items_ShowCount.Name = "no_items_ShowCount";
            this.no_items_ShowCount.Size = new System.Drawing.Size(40, 25);
            this.no_items_ShowCount.Text = "50";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // no_items_NextPage
            // 
            this.no_items_NextPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.no_items_NextPage.Image = ((System.Drawing.Image)(resources.GetObject("no_items_NextPage.Image")));
            this.no_items_NextPage.Name = "no_items_NextPage";
            this.no_items_NextPage.RightToLeftAutoMirrorImage = true;
            this.no_items_NextPage.Size = new System.Drawing.Size(23, 22);
            this.no_items_NextPage.Text = "下一页";
            this.no_items_NextPage.Click += new System.EventHandler(this.no_items_NextPage_Click);
            // 
            // no_items_LastPage
            // 
            this.no_items_LastPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.no_items_LastPage.Image = ((System.Drawing.Image)(resources.GetObject("no_items_LastPage.Image")));
            this.no_items_LastPage.Name = "no_items_LastPage";
            this.no_items_LastPage.RightToLeftAutoMirrorImage = true;
            this.no_items_LastPage.Size = new System.Drawing.Size(23, 22);
            this.no_items_LastPage.Text = "转到尾页";
            this.no_items_LastPage.Click += new System.EventHandler(this.no_items_LastPage_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // no_items_content
            // 
            this.no_items_content.Name = "no_items_content";
            this.no_items_content.Size = new System.Drawing.Size(100, 25);
            // 
            // no_items_refresh
            // 
            this.no_items_refresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.no_items_refresh.Name = "no_items_refresh";
            this.no_items_refresh.Size = new System.Drawing.Size(60, 22);
            this.no_items_refresh.Text = "查询";
            this.no_items_refresh.Click += new System.EventHandler(this.no_items_refresh_Click);
            // 
            // branch_no
            // 
            this.branch_no.HeaderText = "门店编号";
            this.branch_no.Name = "branch_no";
            this.branch_no.ReadOnly = true;
            this.branch_no.Width = 120;
            // 
            // app_poi_code
            // 
            this.app_poi_code.HeaderText = "门店条码";
            this.app_poi_code.Name = "app_poi_code";
            this.app_poi_code.ReadOnly = true;
            // 
            // terrace_item_no
            // 
            this.terrace_item_no.HeaderText = "平台货号";
            this.terrace_item_no.Name = "terrace_item_no";
            this.terrace_item_no.ReadOnly = true;
            this.terrace_item_no.Width = 150;
            // 
            // terrace_item_name
            // 
            this.terrace_item_name.HeaderText = "平台货名";
            this.terrace_item_name.Name = "terrace_item_name";
            this.terrace_item_name.ReadOnly = true;
            this.terrace_item_name.Width = 200;
            // 
            // terrace_sku
            // 
            this.terrace_sku.HeaderText = "平台SKU";
            this.terrace_sku.Name = "terrace_sku";
            this.terrace_sku.ReadOnly = true;
            // 
            // item_no
            // 
            this.item_no.HeaderText = "本地货号";
            this.item_no.Name = "item_no";
            this.item_no.ReadOnly = true;
            this.item_no.Width = 160;
            // 
            // item_name
            // 
            this.item_name.HeaderText = "本地货名";
            this.item_name.Name = "item_name";
            this.item_name.ReadOnly = true;
            this.item_name.Width = 200;
            // 
            // delete
            // 
            this.delete.HeaderText = "操作";
            this.delete.Name = "delete";
            this.delete.Visible = false;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "门店编号";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 120;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "门店条码";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "平台货号";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Width = 150;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.HeaderText = "平台货名";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Width = 300;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.HeaderText = "平台SKU";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.Width = 160;
            // 
            // dataGridViewButtonColumn1
            // 
            this.dataGridViewButtonColumn1.HeaderText = "操作";
            this.dataGridViewButtonColumn1.Name = "dataGridViewButtonColumn1";
            this.dataGridViewButtonColumn1.Visible = false;
            // 
            // dataGridViewTextBoxColumn11
            // 
            this.dataGridViewTextBoxColumn11.HeaderText = "本地货号";
            this.dataGridViewTextBoxColumn11.Name = "dataGridViewTextBoxColumn11";
            this.dataGridViewTextBoxColumn11.ReadOnly = true;
            this.dataGridViewTextBoxColumn11.Width = 160;
            // 
            // dataGridViewTextBoxColumn12
            // 
            this.dataGridViewTextBoxColumn12.HeaderText = "本地货名";
            this.dataGridViewTextBoxColumn12.Name = "dataGridViewTextBoxColumn12";
            this.dataGridViewTextBoxColumn12.ReadOnly = true;
            this.dataGridViewTextBoxColumn12.Width = 200;
            // 
            // UItems
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.cmb_branchs);
            this.Controls.Add(this.btn_save);
            this.Controls.Add(this.tb_terrace_item_no);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tb_terrace_item_name);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tb_itme_no);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tb_terrace_sku);
            this.Controls.Add(this.label6);
            this.Name = "UItems";
            this.Size = new System.Drawing.Size(958, 604);
            this.Load += new System.EventHandler(this.UItems_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dg_items)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.nb_items.ResumeLayout(false);
            this.nb_items.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.nb_err_items.ResumeLayout(false);
            this.nb_err_items.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.nb_no_items.ResumeLayout(false);
            this.nb_no_items.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btn_sync_price;
        private System.Windows.Forms.Button btn_refreash_item;
        private System.Windows.Forms.Button btn_remove;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.DataGridView dg_items;
        private System.Windows.Forms.BindingNavigator nb_items;
        private System.Windows.Forms.ToolStripButton items_FirstPage;
        private System.Windows.Forms.ToolStripButton items_PreviousPage;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator;
        private System.Windows.Forms.ToolStripTextBox items_Page;
        private System.Windows.Forms.ToolStripLabel items_total_page;
        private System.Windows.Forms.ToolStripTextBox items_ShowCount;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator1;
        private System.Windows.Forms.ToolStripButton items_NextPage;
        private System.Windows.Forms.ToolStripButton items_LastPage;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator2;
        private System.Windows.Forms.ToolStripTextBox items_content;
        private System.Windows.Forms.ToolStripButton items_refresh;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.DataGridView dg_err_item;
        private System.Windows.Forms.BindingNavigator nb_err_items;
        private System.Windows.Forms.ToolStripButton err_items_FirstPage;
        private System.Windows.Forms.ToolStripButton err_items_PreviousPage;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripTextBox err_items_Page;
        private System.Windows.Forms.ToolStripLabel err_items_total_page;
        private System.Windows.Forms.ToolStripTextBox err_items_ShowCount;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton err_items_NextPage;
        private System.Windows.Forms.ToolStripButton err_items_LastPage;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripTextBox err_items_content;
        private System.Windows.Forms.ToolStripButton err_items_refresh;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.DataGridView dg_no_item;
        private System.Windows.Forms.BindingNavigator nb_no_items;
        private System.Windows.Forms.ToolStripButton no_items_FirstPage;
        private System.Windows.Forms.ToolStripButton no_items_PreviousPage;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripTextBox no_items_Page;
        private System.Windows.Forms.ToolStripLabel no_items_total_page;
        private System.Windows.Forms.ToolStripTextBox no_items_ShowCount;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton no_items_NextPage;
        private System.Windows.Forms.ToolStripButton no_items_LastPage;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripTextBox no_items_content;
        private System.Windows.Forms.ToolStripButton no_items_refresh;
        private System.Windows.Forms.DataGridViewTextBoxColumn branch_no;
        private System.Windows.Forms.DataGridViewTextBoxColumn app_poi_code;
        private System.Windows.Forms.DataGridViewTextBoxColumn terrace_item_no;
        private System.Windows.Forms.DataGridViewTextBoxColumn terrace_item_name;
        private System.Windows.Forms.DataGridViewTextBoxColumn terrace_sku;
        private System.Windows.Forms.DataGridViewTextBoxColumn item_no;
        private System.Windows.Forms.DataGridViewTextBoxColumn item_name;
        private System.Windows.Forms.DataGridViewButtonColumn delete;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewButtonColumn dataGridViewButtonColumn1;
        private System.Windows.Forms.Button btn_save;
        private System.Windows.Forms.ComboBox cmb_branchs;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tb_terrace_sku;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tb_terrace_item_name;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tb_terrace_item_no;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btn_upload_stock;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tb_itme_no;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btn_repare;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn12;
    }
}
