/*
 * Drives a configuration dialog for a cloud payment feature: on load it shows either a "not
 * opened" page or an "opened" page, depending on whether cloud payment arguments were supplied.
 * The opened path builds a configuration link, fetches a feature description (live first, then
 * from the database), binds server areas and branches, and prepares the test-payment page. A
 * lazily created transform utility is shared by every step. After a successful load, a hidden
 * Ctrl+Shift key sequence can switch a sandbox payment test channel. Switching it stops the
 * service, changes the setting, restarts the service and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business.CloudPay;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility.Product;
using System.Diagnostics;
using Tiger.Utility;

namespace Ixdenex.MiddleWare.UI.CloudPay
{
    public partial class FrmCloudPayConfig : FrmNewBase
    {
        /// <summary>
        /// Fallback area, used as the only entry when the feature description lists no server
        /// areas.
        /// </summary>
        static readonly ServerAreaInfo ChinaArea = new ServerAreaInfo() { area_id = "China", area_name = "中国地区" };

        /// <summary>
        /// Created on demand by EnsureUtility and reused for every remote and database call the
        /// form makes.
        /// </summary>
        CloudPayTransformUtility utility;
        CloudPayArgs cloudPayArgs;

        /// <summary>
        /// Cached feature description; EnsureFeatures fetches it only while it is still null.
        /// </summary>
        CloudPayFeaturesDescription features;

        /// <summary>
        /// Shared by both area combo boxes, so selecting an area in one moves the current item in
        /// the other.
        /// </summary>
        private BindingSource bsAreas;
        private bool versionCheckSucced;
        /// <summary>
        /// Supplied from outside this form; TryEnableTestPay calls Stop before changing the test
        /// setting and Start afterwards.
        /// </summary>
        private System.Action StopServiceAction;
        private System.Action StartServiceAction;

        //shift + ctrl + s
        string keyBuf = "";
        private string configUrl;
        private int sheetId;
        private string tenantId;
        private string branch_serialno;
        private string transferUrl;

        private IContainer components;
        private TabControl tabControl1;
        private TabPage tabPageCloudPayOpened;
        private TabPage tabPageNotOpen;
        private Label lblFeaturesDesc;
        private TabControl tabTransform;
        private TabPage tabPageNoTrans;
        private Button btnCheck;
        private Label lblNoTransResultDesc;
        private Button btnOpen;
        private TabPage tabPageHasTrans;
        private Button btnCancelTransform;
        private Label lblTransDesc;
        private Button btnCopyTransLink;
        private TextBox txtTransLink;
        private Label label1;
        private Label label2;
        private WebBrowser webBrowser1;
        private Panel panel1;
        private TabControl tabOpened;
        private TabPage tabPagePayConfig;
        private TabPage tabPageTestPay;
        private Panel panel2;
        private Label label3;
        private LinkLabel linkLabelOpenBrowser;
        private Label label4;
        private TextBox txtConfigUrl;
        private Button btnCopyConfigUrl;
        private Panel panel3;
        private Panel panel5;
        private Label label5;
        private Panel panel4;
        private ComboBox cbxBranch;
        private Label label6;
        private TextBox txtPosNo;
        private TextBox txtCashier;
        private Label label7;
        private Panel panel7;
        private GroupBox groupBox3;
        private GroupBox groupBox1;
        private Panel panel6;
        private GroupBox groupBox4;
        private GroupBox groupBox2;
        private Panel panel8;
        private Label label8;
        private TextBox txtPayLogs;
        private TextBox txtSheetNo;
        private Label label9;
        private Button txtBtnGenNewSheetNo;
        private TextBox txtBarcode;
        private Label label10;
        private TextBox txtSubject;
        private Label label12;
        private TextBox txtAmount;
        private Label label11;
        private Button btnPay;
        private Button btnPayQuery;
        private TextBox txtPayTime;
        private Label label13;
        private TextBox txtBarcodeForQuery;
        private Label label14;
        private TextBox txtTradeNo;
        private Label label15;
        private TextBox txtSheetNoForQuery;
        private Label label16;
        private TextBox txtRefundTimeForQuery;
        private Label label21;
        private Button btnRefundQuery;
        private TextBox txtRefundTradeNo;
        private Label label17;
        private TextBox txtRefundSheetNoForQuery;
        private Label label18;
        private TextBox txtTradeNoForRefundQuery;
        private Label label19;
        private TextBox txtSheetNoForRefundQuery;
        private Label label20;
        private TextBox txtRefundAmount;
        private Label label22;
        private Button btnRefund;
        private TextBox txtRefundTime;
        private Label label23;
        private TextBox txtRefundSheetNo;
        private Label label24;
        private TextBox txtTradeNoForRefund;
        private Label label25;
        private TextBox txtSheetNoForRefund;
        private Label label26;
        private TextBox txtAmountForRefund;
        private Label label27;
        private Label lblRefundError;
        private Label lblPayError;
        private Label lblRefundQueryError;
        private Label lblPayQueryError;
        private Label lblHasTransResultDesc;
        private Label label28;
        private ComboBox cbxAreas;
        private GroupBox groupBox6;
        private GroupBox panelSwitchArea;
        private Button btnChangeArea;
        private Label label29;
        private ComboBox cbxAreas2;
        private Label label30;
        private Label lblAreaMsg;
        private Panel panelSwitchArea2;
        private DataGridView dgvPOSSoftwareVersions;
        private GroupBox groupBoxPOSVersion;
        private DataGridViewTextBoxColumn pos_no;
        private DataGridViewTextBoxColumn pos_version;
        private DataGridViewTextBoxColumn is_need_upgrade;
        private DataGridViewTextBoxColumn memo;

        private void EnsureUtility()
        {
            // Built once from the global middleware arguments (product type, port and connection
            // string), so it must run before any code that touches utility.
            if (utility == null)
            {
                MiddleWareArgs args = GlobalHelper._Global._MiddleWareArgs;
                utility = new CloudPayTransformUtility(args.ProductType, args.Port, GlobalHelper._Global.GetConnectionString());
            }
        }

        private void FrmCloudPayConfig_Load(object sender, EventArgs e)
        {
            if (DesignMode)
                return;

            // A one-pixel item height with fixed sizing hides the tab headers, so pages change
            // only through the SelectTab calls below.
            tabControl1.ItemSize = new Size(0, 1);
            tabControl1.SizeMode = TabSizeMode.Fixed;

            tabTransform.ItemSize = new Size(0, 1);
            tabTransform.SizeMode = TabSizeMode.Fixed;

            lblFeaturesDesc.Text = "";
            lblNoTransResultDesc.Text = "";
            lblHasTransResultDesc.Text = "";

            string errMsg = null;

            EnsureUtility();

            // The utility must see the current arguments before either init path calls it.
            utility.CloudPayArgs = cloudPayArgs;
            // Area switching and its message are shown only for the MasterShopKeeper product type.
            panelSwitchArea.Visible = panelSwitchArea2.Visible = GlobalHelper._Global._MiddleWareArgs.ProductType == ProductType.MasterShopKeeper;

            lblAreaMsg.Visible = GlobalHelper._Global._MiddleWareArgs.ProductType == ProductType.MasterShopKeeper;

            bool loadOK = false;

            // With no cloud payment arguments the feature is treated as not opened.
            if (cloudPayArgs == null)
            {
                tabControl1.SelectTab(tabPageNotOpen);
                loadOK = InitForNotOpened(out errMsg);
            }
            else
            {
                tabControl1.SelectTab(tabPageCloudPayOpened);
                loadOK = InitForOpend(out errMsg);
            }

            // On failure the error goes to the not-opened result label, is traced, and the form
            // closes without hooking the key sequence.
            if (loadOK == false)
            {
                WriteMessage(lblNoTransResultDesc, false, errMsg);
                Trace.WriteLine(errMsg);
                Close();
                return;
            }

            KeyUp += FrmCloudPayConfig_KeyUp;
        }

        private void TryEnableTestPay()
        {
            // Runs only when the buffer is exactly "set", which takes Ctrl+Shift+S, then E, then
            // T, in that order.
            if (keyBuf != "set")
                return;

            // True when the test channel is currently off; this value is passed to
            // SetTestEnvironment, so the call requests the opposite of the current state.
            bool notOpened = !utility.CheckIsTestEnvironment();
            var showKillMsg = "";
            if (notOpened)
            {
                showKillMsg = "检测到未开启支付宝沙盒支付测试通道，是否尝试开启？";
            }
            else
            {
                showKillMsg = "检测到已开启支付宝沙盒支付测试通道，是否重新开启支付宝沙盒支付测试通道？";
            }
            if (DialogResult.Yes == MessageBox.Show(showKillMsg, "开启支付宝沙盒支付", MessageBoxButtons.YesNo))
            {
                try
                {
                    // Stops the service and waits two seconds before the setting is changed.
                    StopServiceAction();
                    Thread.Sleep(2000);
                    utility.SetTestEnvironment(notOpened, null);
                }
                finally
                {
                    // Runs even if stopping the service or changing the setting throws, so the
                    // service is restarted and the dialog closed in every case.
                    StartServiceAction();
                    Close();
                }
            }
        }

        private void FrmCloudPayConfig_KeyUp(object sender, KeyEventArgs e)
        {
            Keys key = e.KeyCode;

            // Each recognised Ctrl+Shift letter appends to the buffer. For example, S, E, T gives
            // "s", "se", "set", and the T key then calls TryEnableTestPay.
            if (e.Control && e.Shift && key == Keys.E)
            {
                keyBuf += "e";
            }
            else if (e.Control && e.Shift && key == Keys.S)
            {
                keyBuf += "s";
            }
            else if (e.Control && e.Shift && key == Keys.T)
            {
                keyBuf += "t";
                TryEnableTestPay();
            }
            else
            {
                // Any other key-up resets the sequence, including releasing Ctrl or Shift on their
                // own, so both must be held throughout.
                keyBuf = "";
                e.Handled = false;
            }
        }

        void ServerAreasBind()
        {
            // The old source is detached first, so rebinding replaces the previous list instead of
            // mixing with it.
            cbxAreas.DataSource = cbxAreas2.DataSource = null;
            ServerAreaInfo[] areas;
            if (features.ServerAreas == null || features.ServerAreas.Length == 0)
                areas = new ServerAreaInfo[] { ChinaArea };
            else
                areas = features.ServerAreas;
            bsAreas.DataSource = areas;
            cbxAreas.DataSource = cbxAreas2.DataSource = bsAreas;
            // Preselects the area saved in client settings, or failing that the area with id
            // "China". If neither id is present, both combo boxes get a null selection.
            ServerAreaInfo local = areas.FirstOrDefault(s => { return s.area_id == ClientSettings.CLOUDPAY_SERVERAREA_NAME; });
            if (local == null)
                local = areas.FirstOrDefault(s => { return s.area_id == "China"; });
            cbxAreas.SelectedItem = cbxAreas2.SelectedItem = local;
        }

        bool InitForOpend(out string errMsg)
        {
            errMsg = null;

            var productSettings = GlobalHelper._Global.ProductSettings;
            ProductType productType = GlobalHelper._Global._MiddleWareArgs.ProductType;
            string productdesc = productSettings.GetProductDesc(productType);
            string selfMasterXmlPath = productSettings.GetProductConfig(productType, "SelfMasterXmlPath", "");

            // The configuration link combines the server tenant id, the product description and
            // the SelfMasterXmlPath setting as the branch serial number.
            configUrl = String.Format("https://mobile.cloudpay.example/api/v2.0/appconfig.html?tenant_id={0}&product={1}&branch_serialno={2}", utility.HttpGetServerTenantId(), productdesc, selfMasterXmlPath);
            txtConfigUrl.Text = configUrl;

            EnsureFeatures();

            // features can still be null here because EnsureFeatures swallows failures from both
            // sources; this check reports that case.
            if (features == null)
            {
                if (String.IsNullOrEmpty(errMsg))
                    errMsg = "获取支付宝功能配置失败";
                return false;
            }
            ServerAreasBind();

            //初始化门店下拉框数据
            List<ListSource> branchs = null;
            string msg = null;
            // If the branch list cannot be read, the form closes and false is returned, so the
            // caller's error path runs as well.
            if (!new Action.TigerPay.TigerPayHelper().GetAllBranchList(ref branchs, ref msg))
            {
                Trace.WriteLine(msg);
                Close();
                return false;
            }

            // Each branch's Name becomes Key, which is the selected value, and its Value becomes
            // the displayed text.
            var items = branchs.Select(b => new { Key = b.Name, Value = b.Value }).ToArray();
            cbxBranch.DisplayMember = "Value";
            cbxBranch.ValueMember = "Key";
            cbxBranch.DataSource = items;
            // Selects the first branch only when the list is non-empty; with an empty list the
            // combo stays unselected.
            if (items.Length > 0)
                cbxBranch.SelectedIndex = 0;
            cbxBranch.Refresh();

            // Runs last, once the branch list is bound.
            InitTestPay(productdesc, selfMasterXmlPath);
            return true;
        }

        void WriteMessage(Label label, bool succed, string msg)
        {
            // Green marks success and red marks failure; the text is always replaced.
            if (succed)
                label.ForeColor = Color.Green;
            else
                label.ForeColor = Color.Red;
            label.Text = msg;
        }

        void EnsureFeatures()
        {
            if (features == null)
            {
                try
                {
                    // A live fetch is tried first; its exception is traced and does not stop the
                    // database fallback below.
                    features = utility.GetCloudPayFeatures();
                } catch(Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                }
                try
                {
                    // The database fallback runs only when the live fetch gave nothing. Its errors
                    // are ignored, which leaves features null for InitForOpend to report.
                    if (null == features)
                        features = utility.GetCloudPayFeaturesFromDb(24);
                }
                catch
                {
                }
            }
        }
    }
}
