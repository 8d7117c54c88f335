using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.CloudPay
{
    /// <summary>
    /// The cloud-pay form's layout: the controls its code reads and
    /// the buttons of its handlers are created here in the plainest form. The outer pages (opened /
    /// not opened) and the transform pages (none / pending) are chosen in code, not by the user.
    /// </summary>
    public partial class FrmCloudPayConfig
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bsAreas = new BindingSource(this.components);
            this.SuspendLayout();

            // Not opened: the features, the transform state, and opening in an area.
            this.lblFeaturesDesc = new Label { AutoSize = true, Dock = DockStyle.Top };
            this.lblNoTransResultDesc = new Label { AutoSize = true };
            this.cbxAreas = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "AreaName", Width = 200 };
            this.btnCheck = FormLayout.NewButton("btnCheck", "检查");
            this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
            this.btnOpen = FormLayout.NewButton("btnOpen", "开通");
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            this.tabPageNoTrans = new TabPage();
            this.tabPageNoTrans.Controls.Add(FormLayout.NewRows(
                this.label28 = FormLayout.NewCaption("服务区域"), this.cbxAreas,
                this.btnCheck, this.btnOpen,
                null, this.lblNoTransResultDesc));
            this.lblTransDesc = new Label { AutoSize = true };
            this.txtTransLink = new TextBox { ReadOnly = true };
            this.btnCopyTransLink = FormLayout.NewButton("btnCopyTransLink", "复制链接");
            this.btnCopyTransLink.Click += new System.EventHandler(this.btnCopyTransLink_Click);
            this.btnCancelTransform = FormLayout.NewButton("btnCancelTransform", "取消转换");
            this.btnCancelTransform.Click += new System.EventHandler(this.btnCancelTransform_Click);
            this.lblHasTransResultDesc = new Label { AutoSize = true };
            this.tabPageHasTrans = new TabPage();
            this.tabPageHasTrans.Controls.Add(FormLayout.NewRows(
                null, this.lblTransDesc,
                this.label1 = FormLayout.NewCaption("购买链接"), this.txtTransLink,
                this.btnCopyTransLink, this.btnCancelTransform,
                null, this.lblHasTransResultDesc));
            this.tabTransform = new TabControl { Dock = DockStyle.Fill };
            this.tabTransform.TabPages.AddRange(new TabPage[] { this.tabPageNoTrans, this.tabPageHasTrans });
            this.tabPageNotOpen = new TabPage();
            this.tabPageNotOpen.Controls.Add(this.tabTransform);
            this.tabPageNotOpen.Controls.Add(this.lblFeaturesDesc);

            // Opened, configuration: the configuration link, the area switch, the tills' versions.
            this.txtConfigUrl = new TextBox { ReadOnly = true };
            this.btnCopyConfigUrl = FormLayout.NewButton("btnCopyConfigUrl", "复制");
            this.btnCopyConfigUrl.Click += new System.EventHandler(this.btnCopyConfigUrl_Click);
            this.linkLabelOpenBrowser = new LinkLabel { Text = "在浏览器中打开", AutoSize = true };
            this.linkLabelOpenBrowser.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelOpenBrowser_LinkClicked);
            this.cbxAreas2 = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "AreaName", Width = 200 };
            this.btnChangeArea = FormLayout.NewButton("btnChangeArea", "切换区域");
            this.btnChangeArea.Click += new System.EventHandler(this.btnChangeArea_Click);
            this.lblAreaMsg = new Label { AutoSize = true };
            this.panelSwitchArea = new GroupBox { Text = "服务区域", Height = 110, Dock = DockStyle.Top };
            this.panelSwitchArea.Controls.Add(FormLayout.NewRows(
                this.label29 = FormLayout.NewCaption("切换到"), this.cbxAreas2,
                this.btnChangeArea, this.lblAreaMsg));
            this.panelSwitchArea2 = new Panel { Height = 0, Dock = DockStyle.Top };
            this.pos_no = FormLayout.NewColumn("pos_no", "POS号");
            this.pos_version = FormLayout.NewColumn("pos_version", "版本");
            this.is_need_upgrade = FormLayout.NewColumn("is_need_upgrade", "需要升级");
            this.memo = FormLayout.NewColumn("memo", "备注");
            this.dgvPOSSoftwareVersions = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, ReadOnly = true };
            this.dgvPOSSoftwareVersions.Columns.AddRange(new DataGridViewColumn[] { this.pos_no, this.pos_version, this.is_need_upgrade, this.memo });
            this.groupBoxPOSVersion = new GroupBox { Text = "POS软件版本", Dock = DockStyle.Fill };
            this.groupBoxPOSVersion.Controls.Add(this.dgvPOSSoftwareVersions);
            this.tabPagePayConfig = new TabPage { Text = "支付配置" };
            this.tabPagePayConfig.Controls.Add(this.groupBoxPOSVersion);
            this.tabPagePayConfig.Controls.Add(this.panelSwitchArea2);
            this.tabPagePayConfig.Controls.Add(this.panelSwitchArea);
            Panel configLink = FormLayout.NewRows(
                this.label3 = FormLayout.NewCaption("配置链接"), this.txtConfigUrl,
                this.btnCopyConfigUrl, this.linkLabelOpenBrowser);
            configLink.Dock = DockStyle.Top;
            configLink.Height = 70;
            this.tabPagePayConfig.Controls.Add(configLink);

            // Opened, test pay: pay, query, refund and refund query against the relay, and the log.
            this.cbxBranch = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            this.txtCashier = new TextBox();
            this.txtPosNo = new TextBox();
            this.txtSheetNo = new TextBox();
            this.txtBtnGenNewSheetNo = FormLayout.NewButton("txtBtnGenNewSheetNo", "新单号");
            this.txtBtnGenNewSheetNo.Click += new System.EventHandler(this.txtBtnGenNewSheetNo_Click);
            this.txtBarcode = new TextBox();
            this.txtSubject = new TextBox();
            this.txtAmount = new TextBox();
            this.btnPay = FormLayout.NewButton("btnPay", "支付");
            this.btnPay.Click += new System.EventHandler(this.btnPay_Click);
            this.lblPayError = new Label { AutoSize = true, ForeColor = System.Drawing.Color.Red };
            this.txtPayTime = new TextBox();
            this.txtBarcodeForQuery = new TextBox();
            this.txtTradeNo = new TextBox();
            this.txtSheetNoForQuery = new TextBox();
            this.btnPayQuery = FormLayout.NewButton("btnPayQuery", "支付查询");
            this.btnPayQuery.Click += new System.EventHandler(this.btnPayQuery_Click);
            this.lblPayQueryError = new Label { AutoSize = true, ForeColor = System.Drawing.Color.Red };
            this.txtSheetNoForRefund = new TextBox();
            this.txtTradeNoForRefund = new TextBox();
            this.txtAmountForRefund = new TextBox();
            this.txtRefundSheetNo = new TextBox();
            this.txtRefundAmount = new TextBox();
            this.txtRefundTime = new TextBox();
            this.btnRefund = FormLayout.NewButton("btnRefund", "退款");
            this.btnRefund.Click += new System.EventHandler(this.btnRefund_Click);
            this.lblRefundError = new Label { AutoSize = true, ForeColor = System.Drawing.Color.Red };
            this.txtSheetNoForRefundQuery = new TextBox();
            this.txtTradeNoForRefundQuery = new TextBox();
            this.txtRefundSheetNoForQuery = new TextBox();
            this.txtRefundTradeNo = new TextBox();
            this.txtRefundTimeForQuery = new TextBox();
            this.btnRefundQuery = FormLayout.NewButton("btnRefundQuery", "退款查询");
            this.btnRefundQuery.Click += new System.EventHandler(this.btnRefundQuery_Click);
            this.lblRefundQueryError = new Label { AutoSize = true, ForeColor = System.Drawing.Color.Red };
            this.txtPayLogs = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Height = 120 };
            this.tabPageTestPay = new TabPage { Text = "测试支付" };
            this.tabPageTestPay.Controls.Add(FormLayout.NewRows(
                this.label5 = FormLayout.NewCaption("门店"), this.cbxBranch,
                this.label6 = FormLayout.NewCaption("收银员"), this.txtCashier,
                this.label7 = FormLayout.NewCaption("POS号"), this.txtPosNo,
                this.label9 = FormLayout.NewCaption("单号"), this.txtSheetNo,
                null, this.txtBtnGenNewSheetNo,
                this.label10 = FormLayout.NewCaption("付款码"), this.txtBarcode,
                this.label12 = FormLayout.NewCaption("商品"), this.txtSubject,
                this.label11 = FormLayout.NewCaption("金额"), this.txtAmount,
                this.btnPay, this.lblPayError,
                this.label13 = FormLayout.NewCaption("支付时间"), this.txtPayTime,
                this.label14 = FormLayout.NewCaption("付款码"), this.txtBarcodeForQuery,
                this.label15 = FormLayout.NewCaption("交易号"), this.txtTradeNo,
                this.label16 = FormLayout.NewCaption("单号"), this.txtSheetNoForQuery,
                this.btnPayQuery, this.lblPayQueryError,
                this.label26 = FormLayout.NewCaption("原单号"), this.txtSheetNoForRefund,
                this.label25 = FormLayout.NewCaption("原交易号"), this.txtTradeNoForRefund,
                this.label27 = FormLayout.NewCaption("原金额"), this.txtAmountForRefund,
                this.label24 = FormLayout.NewCaption("退款单号"), this.txtRefundSheetNo,
                this.label22 = FormLayout.NewCaption("退款金额"), this.txtRefundAmount,
                this.label23 = FormLayout.NewCaption("退款时间"), this.txtRefundTime,
                this.btnRefund, this.lblRefundError,
                this.label20 = FormLayout.NewCaption("原单号"), this.txtSheetNoForRefundQuery,
                this.label19 = FormLayout.NewCaption("原交易号"), this.txtTradeNoForRefundQuery,
                this.label18 = FormLayout.NewCaption("退款单号"), this.txtRefundSheetNoForQuery,
                this.label17 = FormLayout.NewCaption("退款交易号"), this.txtRefundTradeNo,
                this.label21 = FormLayout.NewCaption("退款时间"), this.txtRefundTimeForQuery,
                this.btnRefundQuery, this.lblRefundQueryError,
                this.label8 = FormLayout.NewCaption("日志"), this.txtPayLogs));
            this.tabOpened = new TabControl { Dock = DockStyle.Fill };
            this.tabOpened.TabPages.AddRange(new TabPage[] { this.tabPagePayConfig, this.tabPageTestPay });
            this.tabPageCloudPayOpened = new TabPage();
            this.tabPageCloudPayOpened.Controls.Add(this.tabOpened);

            this.tabControl1 = new TabControl { Dock = DockStyle.Fill };
            this.tabControl1.TabPages.AddRange(new TabPage[] { this.tabPageCloudPayOpened, this.tabPageNotOpen });
            this.Controls.Add(this.tabControl1);
            this.ClientSize = new System.Drawing.Size(760, 600);
            this.KeyPreview = true;
            this.Name = "FrmCloudPayConfig";
            this.Text = "云支付";
            this.Load += new System.EventHandler(this.FrmCloudPayConfig_Load);
            this.ResumeLayout(false);
        }
    }
}
