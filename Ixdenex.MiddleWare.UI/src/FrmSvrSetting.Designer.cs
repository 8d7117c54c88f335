using Ixdenex.MiddleWare.UI.Action;

namespace Ixdenex.MiddleWare.UI
{
    partial class FrmSvrSetting
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSvrSetting));
            // The controls the form's code reads are
            // created here in the plainest form, one tab page a group, a caption beside each box.
            this.panel_right = new System.Windows.Forms.Panel();
            this.panel_tips = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tab_baseSetting = new System.Windows.Forms.TabPage();
            this.tab_maddlewareRegeditSetting = new System.Windows.Forms.TabPage();
            this.tab_otherRegeditSetting = new System.Windows.Forms.TabPage();
            this.tab_otherSetting = new System.Windows.Forms.TabPage();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tab_daysumBak = new System.Windows.Forms.TabPage();
            this.tab_package = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.panel_right.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();

            // 基本设置: database, middleware port, service addresses, lock code, branch coordinates.
            this.cbb_database = new System.Windows.Forms.ComboBox();
            this.cbb_database.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tb_DatabaseServer = new System.Windows.Forms.TextBox();
            this.num_DatabasePort = FormLayout.NewNumber(65535);
            this.tb_database_uid = new System.Windows.Forms.TextBox();
            this.tb_database_pwd = new System.Windows.Forms.TextBox();
            this.tb_database_pwd.PasswordChar = '*';
            this.num_middlewarePort = FormLayout.NewNumber(65535);
            this.txt_local_address = new System.Windows.Forms.TextBox();
            this.txt_internet_address = new System.Windows.Forms.TextBox();
            this.num_internet_port = FormLayout.NewNumber(65535);
            this.tb_lockPass = new System.Windows.Forms.TextBox();
            this.bt_save = FormLayout.NewButton("bt_save", "保存");
            this.bt_save.Click += new System.EventHandler(this.bt_save_Click);
            this.lblCloudPayText = new System.Windows.Forms.Label();
            this.lblCloudPayText.AutoSize = true;
            this.lblCloudPayText.Text = "云支付模式";
            this.bsCoordinates = new System.Windows.Forms.BindingSource(this.components);
            this.dgvCoordinates = new System.Windows.Forms.DataGridView();
            this.Column1 = FormLayout.NewColumn("branch_no", "门店编号");
            this.Column2 = FormLayout.NewColumn("branch_name", "门店名称");
            this.Column3 = FormLayout.NewColumn("longitude", "经度");
            this.Column4 = FormLayout.NewColumn("latitude", "纬度");
            this.dgvCoordinates.AutoGenerateColumns = false;
            this.dgvCoordinates.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.Column1, this.Column2, this.Column3, this.Column4 });
            this.dgvCoordinates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSaveCordinates = FormLayout.NewButton("btnSaveCordinates", "保存坐标");
            this.btnSaveCordinates.Click += new System.EventHandler(this.btnSaveCordinates_Click);
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Height = 30;
            this.panel1.Controls.Add(this.btnSaveCordinates);
            this.groupBoxCoordinates = new System.Windows.Forms.GroupBox();
            this.groupBoxCoordinates.Text = "门店坐标";
            this.groupBoxCoordinates.Size = new System.Drawing.Size(420, 160);
            this.groupBoxCoordinates.Controls.Add(this.dgvCoordinates);
            this.groupBoxCoordinates.Controls.Add(this.panel1);
            this.tab_baseSetting.Text = "基本设置";
            this.tab_baseSetting.Controls.Add(FormLayout.NewRows(
                this.label1 = FormLayout.NewCaption("产品类型"), this.cbb_database,
                this.label2 = FormLayout.NewCaption("数据库服务器"), this.tb_DatabaseServer,
                this.label3 = FormLayout.NewCaption("数据库端口"), this.num_DatabasePort,
                this.label36 = FormLayout.NewCaption("数据库用户"), this.tb_database_uid,
                this.label37 = FormLayout.NewCaption("数据库密码"), this.tb_database_pwd,
                this.label5 = FormLayout.NewCaption("中间件端口"), this.num_middlewarePort,
                this.label14 = FormLayout.NewCaption("本地服务地址"), this.txt_local_address,
                this.label15 = FormLayout.NewCaption("外网服务地址"), this.txt_internet_address,
                this.label16 = FormLayout.NewCaption("外网服务端口"), this.num_internet_port,
                this.label17 = FormLayout.NewCaption("锁屏码"), this.tb_lockPass,
                this.lblCloudPayText, this.bt_save,
                null, this.groupBoxCoordinates));

            // 支付功能 and 其他功能: the function buttons, each opening its own screen.
            this.ubtn_wechat = NewFunction("ubtn_wechat", Ixdenex.MiddleWare.Models.OpenToolInfo.OpenToolType.Wechat);
            this.ubtn_alipay = NewFunction("ubtn_alipay", Ixdenex.MiddleWare.Models.OpenToolInfo.OpenToolType.Alipay);
            this.ubtn_tigerpay = NewFunction("ubtn_tigerpay", Ixdenex.MiddleWare.Models.OpenToolInfo.OpenToolType.Tigerpay);
            this.ubtn_lqb = NewFunction("ubtn_lqb", Ixdenex.MiddleWare.Models.OpenToolInfo.OpenToolType.LQBNopwd);
            this.ubtn_bestpay = NewFunction("ubtn_bestpay", Ixdenex.MiddleWare.Models.OpenToolInfo.OpenToolType.BestPay);
            this.ubtn_integralpay = NewFunction("ubtn_integralpay", Ixdenex.MiddleWare.Models.OpenToolInfo.OpenToolType.IntegralPay);
            this.ubtn_umpay = NewFunction("ubtn_umpay", Ixdenex.MiddleWare.Models.OpenToolInfo.OpenToolType.UMPay);
            this.ubtn_okpay = NewFunction("ubtn_okpay", Ixdenex.MiddleWare.Models.OpenToolInfo.OpenToolType.OkPay);
            this.ubtn_yunpay = NewFunction("ubtn_yunpay", Ixdenex.MiddleWare.Models.OpenToolInfo.OpenToolType.Yunpay);
            this.tab_maddlewareRegeditSetting.Text = "支付功能";
            this.tab_maddlewareRegeditSetting.Controls.Add(FormLayout.NewTiles(this.ubtn_wechat, this.ubtn_alipay, this.ubtn_tigerpay, this.ubtn_lqb,
                this.ubtn_bestpay, this.ubtn_integralpay, this.ubtn_umpay, this.ubtn_okpay, this.ubtn_yunpay));
            this.ubtn_app = NewFunction("ubtn_app", Ixdenex.MiddleWare.Models.OpenToolInfo.OpenToolType.MobileApp);
            this.ubtn_supplierquery = NewFunction("ubtn_supplierquery", Ixdenex.MiddleWare.Models.OpenToolInfo.OpenToolType.SupplierQuery);
            this.ubtn_wechatscanbuy = NewFunction("ubtn_wechatscanbuy", Ixdenex.MiddleWare.Models.OpenToolInfo.OpenToolType.WechatScanCodeBuy);
            this.ubtn_alipayscanbuy = NewFunction("ubtn_alipayscanbuy", Ixdenex.MiddleWare.Models.OpenToolInfo.OpenToolType.AlipayScanCodeBuy);
            this.ubtn_mobile = NewFunction("ubtn_mobile", Ixdenex.MiddleWare.Models.OpenToolInfo.OpenToolType.MobileAssistant);
            this.ubtn_autobuy = NewFunction("ubtn_autobuy", Ixdenex.MiddleWare.Models.OpenToolInfo.OpenToolType.SelfPay);
            this.ubtn_mobileautobuy = NewFunction("ubtn_mobileautobuy", Ixdenex.MiddleWare.Models.OpenToolInfo.OpenToolType.TigerSelfPay);
            this.ubtn_omc = NewFunction("ubtn_omc", Ixdenex.MiddleWare.Models.OpenToolInfo.OpenToolType.OMC);
            this.ubtn_prize = NewFunction("ubtn_prize", Ixdenex.MiddleWare.Models.OpenToolInfo.OpenToolType.Prize);
            this.ubtn_meituan = NewFunction("ubtn_meituan", Ixdenex.MiddleWare.Models.OpenToolInfo.OpenToolType.MeiTuan);
            this.ubtn_ele = NewFunction("ubtn_ele", Ixdenex.MiddleWare.Models.OpenToolInfo.OpenToolType.Ele);
            this.ubtn_jd = NewFunction("ubtn_jd", Ixdenex.MiddleWare.Models.OpenToolInfo.OpenToolType.JingDong);
            this.ubtn_hiboos = NewFunction("ubtn_hiboos", Ixdenex.MiddleWare.Models.OpenToolInfo.OpenToolType.Hiboos);
            this.ubtn_mashangfangxin = NewFunction("ubtn_mashangfangxin", Ixdenex.MiddleWare.Models.OpenToolInfo.OpenToolType.Maxian);
            this.ubtn_douyinCoupon = NewFunction("ubtn_douyinCoupon", Ixdenex.MiddleWare.Models.OpenToolInfo.OpenToolType.DouyinCoupon);
            this.ubtn_ksCoupon = NewFunction("ubtn_ksCoupon", Ixdenex.MiddleWare.Models.OpenToolInfo.OpenToolType.KuaishouCoupon);
            this.ubtn_aliCoupon = NewFunction("ubtn_aliCoupon", Ixdenex.MiddleWare.Models.OpenToolInfo.OpenToolType.AlipayCoupon);
            this.btn_invoice = NewFunction("btn_invoice", Ixdenex.MiddleWare.Models.OpenToolInfo.OpenToolType.Invoice);
            this.tab_otherRegeditSetting.Text = "其他功能";
            this.tab_otherRegeditSetting.Controls.Add(FormLayout.NewTiles(this.ubtn_app, this.ubtn_supplierquery, this.ubtn_wechatscanbuy, this.ubtn_alipayscanbuy,
                this.ubtn_mobile, this.ubtn_autobuy, this.ubtn_mobileautobuy, this.ubtn_omc, this.ubtn_prize, this.ubtn_meituan, this.ubtn_ele,
                this.ubtn_jd, this.ubtn_hiboos, this.ubtn_mashangfangxin, this.ubtn_douyinCoupon, this.ubtn_ksCoupon, this.ubtn_aliCoupon, this.btn_invoice));

            // 其他设置: service checks, restart, logs, plug-in, price service, database IP black list, fake ports.
            this.cb_check_service_state = FormLayout.NewCheck("检查服务状态");
            this.num_check_service_number = FormLayout.NewNumber(9999);
            this.num_check_service_time = FormLayout.NewNumber(9999);
            this.cb_checkrunState = FormLayout.NewCheck("检查插件运行状态");
            this.num_checkrunState_time = FormLayout.NewNumber(9999);
            this.cb_syncdatetime = FormLayout.NewCheck("同步服务器时间");
            this.cb_minrun = FormLayout.NewCheck("最小化运行");
            this.cb_auto_restart_system = FormLayout.NewCheck("定时重启计算机");
            this.num_auto_restart_system_time = FormLayout.NewNumber(23);
            this.cb_paylog = FormLayout.NewCheck("记录支付日志");
            this.cb_item_image_edit = FormLayout.NewCheck("商品图片服务");
            this.cb_https_tls = FormLayout.NewCheck("启用HTTPS TLS");
            this.cb_run_eshop_plugin = FormLayout.NewCheck("运行网上商城插件");
            this.cb_tld_edit_price_service = FormLayout.NewCheck("改价服务");
            this.num_tld_edit_price_service_port = FormLayout.NewNumber(65535);
            this.num_netwok_speed = FormLayout.NewNumber(9999);
            this.cb_check_database_ip_black = FormLayout.NewCheck("数据库IP黑名单");
            this.num_check_database_ip_time = FormLayout.NewNumber(9999);
            this.num_check_database_ip_number = FormLayout.NewNumber(9999);
            this.tb_fakeDatabasePorts = new System.Windows.Forms.TextBox();
            this.tb_fakeDeskPorts = new System.Windows.Forms.TextBox();
            this.btn_other_save = FormLayout.NewButton("btn_other_save", "保存");
            this.btn_other_save.Click += new System.EventHandler(this.btn_other_save_Click);
            this.btn_delete = FormLayout.NewButton("btn_delete", "清除日志");
            this.btn_delete.Click += new System.EventHandler(this.btn_delete_Click);
            this.tab_otherSetting.Text = "其他设置";
            this.tab_otherSetting.Controls.Add(FormLayout.NewRows(
                null, this.cb_check_service_state,
                this.label8 = FormLayout.NewCaption("检查次数"), this.num_check_service_number,
                this.label9 = FormLayout.NewCaption("检查间隔"), this.num_check_service_time,
                null, this.cb_checkrunState,
                this.label10 = FormLayout.NewCaption("检查间隔"), this.num_checkrunState_time,
                null, this.cb_syncdatetime,
                null, this.cb_minrun,
                null, this.cb_auto_restart_system,
                this.label35 = FormLayout.NewCaption("重启时间"), this.num_auto_restart_system_time,
                null, this.cb_paylog,
                null, this.cb_item_image_edit,
                null, this.cb_https_tls,
                null, this.cb_run_eshop_plugin,
                null, this.cb_tld_edit_price_service,
                this.label50 = FormLayout.NewCaption("改价服务端口"), this.num_tld_edit_price_service_port,
                this.label11 = FormLayout.NewCaption("网络带宽"), this.num_netwok_speed,
                null, this.cb_check_database_ip_black,
                this.label42 = FormLayout.NewCaption("检查时间"), this.num_check_database_ip_time,
                this.label43 = FormLayout.NewCaption("失败次数"), this.num_check_database_ip_number,
                this.label44 = FormLayout.NewCaption("伪造数据库端口"), this.tb_fakeDatabasePorts,
                this.label45 = FormLayout.NewCaption("伪造前台端口"), this.tb_fakeDeskPorts,
                this.btn_delete, this.btn_other_save));

            // 域名设置: the pay domains, the address each maps to in the hosts file, and the ping result.
            this.tb_alipay_domain = new System.Windows.Forms.TextBox();
            this.tb_alipay_domain_ip = new System.Windows.Forms.TextBox();
            this.tb_alipay_domain_msg = FormLayout.NewWarning();
            this.tb_wechat_domain = new System.Windows.Forms.TextBox();
            this.tb_wechat_domain_ip = new System.Windows.Forms.TextBox();
            this.tb_wechat_domain_msg = FormLayout.NewWarning();
            this.tb_wechat_domain2 = new System.Windows.Forms.TextBox();
            this.tb_wechat_domain2_ip = new System.Windows.Forms.TextBox();
            this.tb_wechat_domain2_msg = FormLayout.NewWarning();
            this.tb_leshua_domain = new System.Windows.Forms.TextBox();
            this.tb_leshua_domain_ip = new System.Windows.Forms.TextBox();
            this.tb_leshua_domain_msg = FormLayout.NewWarning();
            this.tb_leshua_domain2 = new System.Windows.Forms.TextBox();
            this.tb_leshua_domain2_ip = new System.Windows.Forms.TextBox();
            this.tb_leshua_domain2_msg = FormLayout.NewWarning();
            this.btn_domain_enter = FormLayout.NewButton("btn_domain_enter", "写入HOST");
            this.btn_domain_enter.Click += new System.EventHandler(this.btn_domain_enter_Click);
            this.btn_domainTest = FormLayout.NewButton("btn_domainTest", "测试域名");
            this.btn_domainTest.Click += new System.EventHandler(this.btn_domainTest_Click);
            this.tabPage1.Text = "域名设置";
            this.tabPage1.Controls.Add(FormLayout.NewRows(
                this.label19 = FormLayout.NewCaption("支付宝域名"), this.tb_alipay_domain, this.label20 = FormLayout.NewCaption("IP地址"), this.tb_alipay_domain_ip, null, this.tb_alipay_domain_msg,
                this.label21 = FormLayout.NewCaption("微信域名"), this.tb_wechat_domain, this.label22 = FormLayout.NewCaption("IP地址"), this.tb_wechat_domain_ip, null, this.tb_wechat_domain_msg,
                this.label23 = FormLayout.NewCaption("微信域名2"), this.tb_wechat_domain2, this.label24 = FormLayout.NewCaption("IP地址"), this.tb_wechat_domain2_ip, null, this.tb_wechat_domain2_msg,
                this.label25 = FormLayout.NewCaption("乐刷域名"), this.tb_leshua_domain, this.label26 = FormLayout.NewCaption("IP地址"), this.tb_leshua_domain_ip, null, this.tb_leshua_domain_msg,
                this.label27 = FormLayout.NewCaption("乐刷域名2"), this.tb_leshua_domain2, this.label28 = FormLayout.NewCaption("IP地址"), this.tb_leshua_domain2_ip, null, this.tb_leshua_domain2_msg,
                this.btn_domainTest, this.btn_domain_enter));

            // The pages that hold a settings panel of their own.
            this.uBaseSet1 = new Ixdenex.MiddleWare.UI.Action.DaysumBak.UBaseSet();
            this.uBaseSet1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab_daysumBak.Text = "日结备份";
            this.tab_daysumBak.Controls.Add(this.uBaseSet1);
            this.uPackageController1 = new UPackageController();
            this.uPackageController1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab_package.Text = "安装包";
            this.tab_package.Controls.Add(this.uPackageController1);
            // The pay-service page is taken off when the form loads (FrmSvrSetting_Load), so its
            // panel (UpayTab, a web page) is not created.
            this.tabPage3.Text = "支付服务";
            this.uImport1 = new Ixdenex.MiddleWare.UI.Action.DaysumBak.UImport();
            this.uImport1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPage4.Text = "导入";
            this.tabPage4.Controls.Add(this.uImport1);

            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.TabPages.AddRange(new System.Windows.Forms.TabPage[] { this.tab_baseSetting, this.tab_maddlewareRegeditSetting,
                this.tab_otherRegeditSetting, this.tab_otherSetting, this.tabPage1, this.tab_daysumBak, this.tab_package,
                this.tabPage3, this.tabPage4 });
            this.panel_right.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_right.Name = "panel_right";
            this.panel_right.Controls.Add(this.tabControl1);
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.Name = "pictureBox1";
            this.panel_tips.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel_tips.Height = 20;
            this.panel_tips.Name = "panel_tips";
            this.panel_tips.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panel_tips);
            this.Controls.Add(this.panel_right);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(760, 560);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSvrSetting";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmSvrSetting_FormClosed);
            this.Load += new System.EventHandler(this.FrmSvrSetting_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmSvrSetting_KeyUp);
            this.Controls.SetChildIndex(this.panel_tips, 0);
            this.Controls.SetChildIndex(this.panel_right, 0);
            this.panel_right.ResumeLayout(false);
            this.panel_right.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel_right;
        private System.Windows.Forms.Panel panel_tips;
        private System.Windows.Forms.PictureBox pictureBox1;

        private static UFuncationButton NewFunction(string name, Ixdenex.MiddleWare.Models.OpenToolInfo.OpenToolType type)
        {
            UFuncationButton button = new UFuncationButton();
            button.Name = name;
            button.FunctionType = type;
            return button;
        }
    }
}
