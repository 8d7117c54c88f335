namespace Ixdenex.MiddleWare.UI.Action.TigerPay
{
    partial class UBaseSet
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.tb_BranchMidderWareUrl = new System.Windows.Forms.MaskedTextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.cb_OpenBranch = new System.Windows.Forms.CheckBox();
            this.btn_selectBranch = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.tb_ccb_mchid = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.tb_ccb_posid = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.btn_enter = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.rtb_ccb_key = new System.Windows.Forms.RichTextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tab_ccb = new System.Windows.Forms.TabPage();
            this.tb_ccb_branchno = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tab_fy = new System.Windows.Forms.TabPage();
            this.tb_fy_mchid = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tab_ls = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btn_add_mch = new System.Windows.Forms.Button();
            this.cmb_branch_type = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.tb_ls_mchid = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.dg_mchs = new System.Windows.Forms.DataGridView();
            this.user_branch = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mch_id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tab_cib = new System.Windows.Forms.TabPage();
            this.tb_cib_mchkey = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.tb_cib_mchid = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.cb_nouploadItem = new System.Windows.Forms.CheckBox();
            this.tb_MiddleWareUrl = new System.Windows.Forms.MaskedTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.btn_sync_url = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tab_ccb.SuspendLayout();
            this.tab_fy.SuspendLayout();
            this.tab_ls.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dg_mchs)).BeginInit();
            this.tab_cib.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.tb_BranchMidderWareUrl);
            this.groupBox1.Controls.Add(this.label22);
            this.groupBox1.Controls.Add(this.cb_OpenBranch);
            this.groupBox1.Controls.Add(this.btn_selectBranch);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox1.Location = new System.Drawing.Point(30, 47);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(891, 129);
            this.groupBox1.TabIndex = 95;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "群参数";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(308, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(407, 12);
            this.label2.TabIndex = 100;
            this.label2.Text = "门店接口URL，优先用来通知的，如果为空则使用中心中间件URL";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(13, 61);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(89, 12);
            this.label8.TabIndex = 98;
            this.label8.Text = "门店接口URL：";
            // 
            // tb_BranchMidderWareUrl
            // 
            this.tb_BranchMidderWareUrl.Enabled = false;
            this.tb_BranchMidderWareUrl.Location = new System.Drawing.Point(108, 58);
            this.tb_BranchMidderWareUrl.Name = "tb_BranchMidderWareUrl";
            this.tb_BranchMidderWareUrl.Size = new System.Drawing.Size(194, 21);
            this.tb_BranchMidderWareUrl.TabIndex = 99;
            // 
            // label22
            // 
            this.label22.ForeColor = System.Drawing.Color.Blue;
            this.label22.Location = new System.Drawing.Point(259, 96);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(210, 17);
            this.label22.TabIndex = 35;
            this.label22.Text = "云南移动模式门店打开开启综合通道，跟线下群参数统一";
            // 
            // cb_OpenBranch
            // 
            this.cb_OpenBranch.AutoSize = true;
            this.cb_OpenBranch.Location = new System.Drawing.Point(110, 27);
            this.cb_OpenBranch.Name = "cb_OpenBranch";
            this.cb_OpenBranch.Size = new System.Drawing.Size(276, 16);
            this.cb_OpenBranch.TabIndex = 2;
            this.cb_OpenBranch.Text = "是否开启综合通道（目前只芋聚/快刷开启） ";
            this.cb_OpenBranch.UseVisualStyleBackColor = true;
            this.cb_OpenBranch.CheckedChanged += new System.EventHandler(this.cb_OpenBranch_CheckedChanged);
            // 
            // btn_selectBranch
            // 
            this.btn_selectBranch.Enabled = false;
            this.btn_selectBranch.Location = new System.Drawing.Point(108, 91);
            this.btn_selectBranch.Name = "btn_selectBranch";
            this.btn_selectBranch.Size = new System.Drawing.Size(145, 23);
            this.btn_selectBranch.TabIndex = 34;
            this.btn_selectBranch.Text = "选择参数下载门店";
            this.btn_selectBranch.UseVisualStyleBackColor = true;
            this.btn_selectBranch.Click += new System.EventHandler(this.btn_selectBranch_Click);
            // 
            // label9
            // 
            this.label9.ForeColor = System.Drawing.Color.Blue;
            this.label9.Location = new System.Drawing.Point(392, 26);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(246, 17);
            this.label9.TabIndex = 12;
            this.label9.Text = "打开只有对应永辉门店ID，下一次门店同步门店参数,参数跟云POS有关";
            // 
            // tb_ccb_mchid
            // 
            this.tb_ccb_mchid.Location = new System.Drawing.Point(106, 45);
            this.tb_ccb_mchid.Name = "tb_ccb_mchid";
            this.tb_ccb_mchid.Size = new System.Drawing.Size(254, 21);
            this.tb_ccb_mchid.TabIndex = 85;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(35, 48);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(65, 12);
            this.label24.TabIndex = 84;
            this.label24.Text = "门店商户号";
            // 
            // tb_ccb_posid
            // 
            this.tb_ccb_posid.Location = new System.Drawing.Point(106, 207);
            this.tb_ccb_posid.Name = "tb_ccb_posid";
            this.tb_ccb_posid.Size = new System.Drawing.Size(254, 21);
            this.tb_ccb_posid.TabIndex = 80;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(22, 210);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(77, 12);
            this.label20.TabIndex = 79;
            this.label20.Text = "门店终端机号";
            // 
            // btn_enter
            // 
            this.btn_enter.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_enter.Location = new System.Drawing.Point(370, 527);
            this.btn_enter.Name = "btn_enter";
            this.btn_enter.Size = new System.Drawing.Size(118, 40);
            this.btn_enter.TabIndex = 92;
            this.btn_enter.Text = "确定(&O)";
            this.btn_enter.UseVisualStyleBackColor = true;
            this.btn_enter.Click += new System.EventHandler(this.btn_enter_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 125);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(89, 12);
            this.label3.TabIndex = 79;
            this.label3.Text = "MD5加密私钥串";
            // 
            // rtb_ccb_key
            // 
            this.rtb_ccb_key.Location = new System.Drawing.Point(106, 80);
            this.rtb_ccb_key.Name = "rtb_ccb_key";
            this.rtb_ccb_key.Size = new System.Drawing.Size(254, 115);
            this.rtb_ccb_key.TabIndex = 96;
            this.rtb_ccb_key.Text = "";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tab_ccb);
            this.tabControl1.Controls.Add(this.tab_fy);
            this.tabControl1.Controls.Add(this.tab_ls);
            this.tabControl1.Controls.Add(this.tab_cib);
            this.tabControl1.ItemSize = new System.Drawing.Size(60, 25);
            this.tabControl1.Location = new System.Drawing.Point(30, 184);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(895, 297);
            this.tabControl1.TabIndex = 97;
            this.tabControl1.DoubleClick += new System.EventHandler(this.tabControl1_DoubleClick);
            // 
            // tab_ccb
            // 
            this.tab_ccb.BackColor = System.Drawing.Color.White;
            this.tab_ccb.Controls.Add(this.tb_ccb_branchno);
            this.tab_ccb.Controls.Add(this.tb_ccb_mchid);
            this.tab_ccb.Controls.Add(this.rtb_ccb_key);
            this.tab_ccb.Controls.Add(this.label20);
            this.tab_ccb.Controls.Add(this.label3);
            this.tab_ccb.Controls.Add(this.label4);
            this.tab_ccb.Controls.Add(this.tb_ccb_posid);
            this.tab_ccb.Controls.Add(this.label24);
            this.tab_ccb.Location = new System.Drawing.Point(4, 29);
            this.tab_ccb.Name = "tab_ccb";
            this.tab_ccb.Padding = new System.Windows.Forms.Padding(3);
            this.tab_ccb.Size = new System.Drawing.Size(887, 264);
            this.tab_ccb.TabIndex = 0;
            this.tab_ccb.Text = "龙支付";
            // 
            // tb_ccb_branchno
            // 
            this.tb_ccb_branchno.Location = new System.Drawing.Point(104, 10);
            this.tb_ccb_branchno.Name = "tb_ccb_branchno";
            this.tb_ccb_branchno.Size = new System.Drawing.Size(256, 21);
            this.tb_ccb_branchno.TabIndex = 85;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(60, 13);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 84;
            this.label4.Text = "机构号";
            // 
            // tab_fy
            // 
            this.tab_fy.BackColor = System.Drawing.Color.White;
            this.tab_fy.Controls.Add(this.tb_fy_mchid);
            this.tab_fy.Controls.Add(this.label5);
            this.tab_fy.Location = new System.Drawing.Point(4, 29);
            this.tab_fy.Name = "tab_fy";
            this.tab_fy.Padding = new System.Windows.Forms.Padding(3);
            this.tab_fy.Size = new System.Drawing.Size(887, 264);
            this.tab_fy.TabIndex = 1;
            this.tab_fy.Text = "方英";
            // 
            // tb_fy_mchid
            // 
            this.tb_fy_mchid.Location = new System.Drawing.Point(104, 59);
            this.tb_fy_mchid.Name = "tb_fy_mchid";
            this.tb_fy_mchid.Size = new System.Drawing.Size(254, 21);
            this.tb_fy_mchid.TabIndex = 99;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(33, 62);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 98;
            this.label5.Text = "门店商户号";
            // 
            // tab_ls
            // 
            this.tab_ls.Controls.Add(this.groupBox2);
            this.tab_ls.Location = new System.Drawing.Point(4, 29);
            this.tab_ls.Name = "tab_ls";
            this.tab_ls.Padding = new System.Windows.Forms.Padding(3);
            this.tab_ls.Size = new System.Drawing.Size(887, 264);
            this.tab_ls.TabIndex = 2;
            this.tab_ls.Text = "龙收银";
            this.tab_ls.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btn_add_mch);
            this.groupBox2.Controls.Add(this.cmb_branch_type);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.label18);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.tb_ls_mchid);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.dg_mchs);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(3, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(881, 258);
            this.groupBox2.TabIndex = 102;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "多商家通商户";
            // 
            // btn_add_mch
            // 
            this.btn_add_mch.Location = new System.Drawing.Point(104, 214);
            this.btn_add_mch.Name = "btn_add_mch";
            this.btn_add_mch.Size = new System.Drawing.Size(253, 25);
            this.btn_add_mch.TabIndex = 114;
            this.btn_add_mch.Text = "添加门店参数映射关系";
            this.btn_add_mch.UseVisualStyleBackColor = true;
            this.btn_add_mch.Click += new System.EventHandler(this.btn_add_mch_Click);
            // 
            // cmb_branch_type
            // 
            this.cmb_branch_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_branch_type.FormattingEnabled = true;
            this.cmb_branch_type.Location = new System.Drawing.Point(104, 150);
            this.cmb_branch_type.Name = "cmb_branch_type";
            this.cmb_branch_type.Size = new System.Drawing.Size(253, 20);
            this.cmb_branch_type.TabIndex = 113;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(22, 153);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(77, 12);
            this.label11.TabIndex = 112;
            this.label11.Text = "门店渠道类型";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.ForeColor = System.Drawing.Color.Black;
            this.label18.Location = new System.Drawing.Point(363, 220);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(257, 12);
            this.label18.TabIndex = 111;
            this.label18.Text = "选中上面工商银行商家易购快捷支付渠道类型";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.Location = new System.Drawing.Point(363, 153);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(257, 12);
            this.label12.TabIndex = 111;
            this.label12.Text = "选中DataGridView中的记录，可以删除该记录";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Location = new System.Drawing.Point(7, 127);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(365, 12);
            this.label10.TabIndex = 111;
            this.label10.Text = "只能选择一条";
            // 
            // tb_ls_mchid
            // 
            this.tb_ls_mchid.Location = new System.Drawing.Point(103, 184);
            this.tb_ls_mchid.Name = "tb_ls_mchid";
            this.tb_ls_mchid.Size = new System.Drawing.Size(254, 21);
            this.tb_ls_mchid.TabIndex = 101;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(32, 188);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 100;
            this.label6.Text = "商家通商户";
            // 
            // dg_mchs
            // 
            this.dg_mchs.AllowUserToAddRows = false;
            this.dg_mchs.BackgroundColor = System.Drawing.Color.White;
            this.dg_mchs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dg_mchs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.user_branch,
            this.mch_id});
            this.dg_mchs.Dock = System.Windows.Forms.DockStyle.Top;
            this.dg_mchs.GridColor = System.Drawing.SystemColors.Control;
            this.dg_mchs.Location = new System.Drawing.Point(3, 17);
            this.dg_mchs.Name = "dg_mchs";
            this.dg_mchs.RowTemplate.Height = 23;
            this.dg_mchs.Size = new System.Drawing.Size(875, 107);
            this.dg_mchs.TabIndex = 97;
            this.dg_mchs.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dg_mchs_CellMouseClick);
            this.dg_mchs.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dg_mchs_CellMouseDoubleClick);
            // 
            // user_branch
            // 
            this.user_branch.HeaderText = "门店编码";
            this.user_branch.Name = "user_branch";
            this.user_branch.ReadOnly = true;
            this.user_branch.Width = 360;
            // 
            // mch_id
            // 
            this.mch_id.HeaderText = "商家通商户";
            this.mch_id.Name = "mch_id";
            this.mch_id.ReadOnly = true;
            this.mch_id.Width = 350;
            // 
            // tab_cib
            // 
            this.tab_cib.Controls.Add(this.tb_cib_mchkey);
            this.tab_cib.Controls.Add(this.label21);
            this.tab_cib.Controls.Add(this.tb_cib_mchid);
            this.tab_cib.Controls.Add(this.label19);
            this.tab_cib.Location = new System.Drawing.Point(4, 29);
            this.tab_cib.Name = "tab_cib";
            this.tab_cib.Padding = new System.Windows.Forms.Padding(3);
            this.tab_cib.Size = new System.Drawing.Size(887, 264);
            this.tab_cib.TabIndex = 3;
            this.tab_cib.Text = "工行商家易购";
            this.tab_cib.UseVisualStyleBackColor = true;
            // 
            // tb_cib_mchkey
            // 
            this.tb_cib_mchkey.Location = new System.Drawing.Point(104, 95);
            this.tb_cib_mchkey.Name = "tb_cib_mchkey";
            this.tb_cib_mchkey.Size = new System.Drawing.Size(254, 21);
            this.tb_cib_mchkey.TabIndex = 101;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(40, 98);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(47, 12);
            this.label21.TabIndex = 100;
            this.label21.Text = "商户秘钥";
            // 
            // tb_cib_mchid
            // 
            this.tb_cib_mchid.Location = new System.Drawing.Point(104, 35);
            this.tb_cib_mchid.Name = "tb_cib_mchid";
            this.tb_cib_mchid.Size = new System.Drawing.Size(254, 21);
            this.tb_cib_mchid.TabIndex = 101;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(34, 38);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(53, 12);
            this.label19.TabIndex = 100;
            this.label19.Text = "门店编码";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.ForeColor = System.Drawing.Color.Black;
            this.label15.Location = new System.Drawing.Point(514, 541);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(185, 12);
            this.label15.TabIndex = 111;
            this.label15.Text = "方英则没什么参数设置，直接保存即可";
            // 
            // cb_nouploadItem
            // 
            this.cb_nouploadItem.AutoSize = true;
            this.cb_nouploadItem.ForeColor = System.Drawing.Color.Black;
            this.cb_nouploadItem.Location = new System.Drawing.Point(140, 487);
            this.cb_nouploadItem.Name = "cb_nouploadItem";
            this.cb_nouploadItem.Size = new System.Drawing.Size(606, 16);
            this.cb_nouploadItem.TabIndex = 112;
            this.cb_nouploadItem.Text = "不上传支付商品明细（推荐开启，对于大于200个品类订单，上传商品明细会报错：201321906 订单中商品条目数超过上限，订单中商品条目数必须小于或等于200）";
            this.cb_nouploadItem.UseVisualStyleBackColor = true;
            // 
            // tb_MiddleWareUrl
            // 
            this.tb_MiddleWareUrl.Enabled = false;
            this.tb_MiddleWareUrl.Location = new System.Drawing.Point(138, 13);
            this.tb_MiddleWareUrl.Name = "tb_MiddleWareUrl";
            this.tb_MiddleWareUrl.Size = new System.Drawing.Size(196, 21);
            this.tb_MiddleWareUrl.TabIndex = 174;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(68, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 172;
            this.label1.Text = "中间件地址";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Location = new System.Drawing.Point(463, 18);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(383, 12);
            this.label7.TabIndex = 173;
            this.label7.Text = "中心可以访问，门店必须访问，一般指向相同的地址， 两个地址不能相同";
            // 
            // btn_sync_url
            // 
            this.btn_sync_url.Location = new System.Drawing.Point(337, 12);
            this.btn_sync_url.Name = "btn_sync_url";
            this.btn_sync_url.Size = new System.Drawing.Size(121, 23);
            this.btn_sync_url.TabIndex = 175;
            this.btn_sync_url.Text = "<= 与中心地址同步";
            this.btn_sync_url.UseVisualStyleBackColor = true;
            this.btn_sync_url.Click += new System.EventHandler(this.btn_sync_url_Click);
            // 
            // UBaseSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btn_sync_url);
            this.Controls.Add(this.tb_MiddleWareUrl);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.cb_nouploadItem);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btn_enter);
            this.Name = "UBaseSet";
            this.Size = new System.Drawing.Size(940, 621);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tab_ccb.ResumeLayout(false);
            this.tab_ccb.PerformLayout();
            this.tab_fy.ResumeLayout(false);
            this.tab_fy.PerformLayout();
            this.tab_ls.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dg_mchs)).EndInit();
            this.tab_cib.ResumeLayout(false);
            this.tab_cib.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.CheckBox cb_OpenBranch;
        private System.Windows.Forms.Button btn_selectBranch;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tb_ccb_mchid;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox tb_ccb_posid;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Button btn_enter;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RichTextBox rtb_ccb_key;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tab_ccb;
        private System.Windows.Forms.TabPage tab_fy;
        private System.Windows.Forms.TextBox tb_fy_mchid;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tb_ccb_branchno;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TabPage tab_ls;
        private System.Windows.Forms.TextBox tb_ls_mchid;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.DataGridView dg_mchs;
        private System.Windows.Forms.ComboBox cmb_branch_type;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.DataGridViewTextBoxColumn user_branch;
        private System.Windows.Forms.DataGridViewTextBoxColumn mch_id;
        private System.Windows.Forms.Button btn_add_mch;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TabPage tab_cib;
        private System.Windows.Forms.TextBox tb_cib_mchkey;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox tb_cib_mchid;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.CheckBox cb_nouploadItem;
        private System.Windows.Forms.MaskedTextBox tb_MiddleWareUrl;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.MaskedTextBox tb_BranchMidderWareUrl;
        private System.Windows.Forms.Button btn_sync_url;
    }
}
