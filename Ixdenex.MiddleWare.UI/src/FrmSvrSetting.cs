/*
 * Declares the state and controls of a settings form derived from FrmNewBase. The state fields are
 * flags for the remote service connection and for edit mode, the previous address used to detect a
 * port change, two parameterless delegates to stop and start a service, and the cloud-payment
 * utility and its arguments. They also include a list of hosts-file lines. The controls are
 * grouped under tab pages for base, registration, other, domain, backup, package, payment and
 * import settings. The fields carry no logic. ConnectionState and isEdit start false, old_address
 * starts null, HostsLines starts as an empty list, and every other field starts null.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business.CloudPay;
using Ixdenex.MiddleWare.UI.Action;
using Ixdenex.MiddleWare.UI.Action.DaysumBak;
using Ixdenex.MiddleWare.UI.Action.PayService;

namespace Ixdenex.MiddleWare.UI
{
    public partial class FrmSvrSetting : FrmNewBase
    {
        #region 当地支付
        /// <summary>
        /// 当地支付
        /// </summary>
        private CloudPayTransformUtility utility;
        #endregion

        // 标记远程服务启动状态
        private bool ConnectionState = false;

        // 端口修改标记
        private string old_address = null;

        // 标记是否是修改状态
        private bool isEdit = false;
        
        // 声明委托
        private System.Action StopService;
        /// <summary>
        /// StopService and StartService are System.Action delegates that stay null until assigned.
        /// Calling either one directly while it is unassigned throws NullReferenceException,
        /// whereas StartService?.Invoke() does nothing in that case.
        /// </summary>
        private System.Action StartService;

        #region 当地支付arg
        /// <summary>
        /// 当地支付arg
        /// </summary>
        private CloudPayArgs cloudPayArgs ;
        #endregion

        // host 文件内容行
        private List<string> HostsLines = new List<string>();

        /// <summary>
        /// The TabPage fields, such as tab_baseSetting, tab_otherSetting and tab_daysumBak, are
        /// declared near their controls only by name. The page that shows a control is decided by
        /// the Controls collection it is added to, not by the order of these fields.
        /// </summary>
        private TabPage tab_baseSetting;
        private Label label7;
        private Label label6;
        private Label label5;
        /// <summary>
        /// NumericUpDown.Value is a decimal, so a port needs a cast such as
        /// (int)num_DatabasePort.Value. With the default Minimum of 0 and Maximum of 100, assigning
        /// a port such as 1433 throws ArgumentOutOfRangeException unless Maximum has first been
        /// raised to at least that value.
        /// </summary>
        private NumericUpDown num_DatabasePort;
        private NumericUpDown num_middlewarePort;
        private Label label3;
        private TextBox tb_DatabaseServer;
        private Label label2;
        private ComboBox cbb_database;
        private Label label1;
        private Button bt_save;
        private TabControl tabControl1;
        private TabPage tab_maddlewareRegeditSetting;
        private UFuncationButton ubtn_wechat;
        private UFuncationButton ubtn_alipay;
        private UFuncationButton ubtn_lqb;
        private UFuncationButton ubtn_bestpay;
        private UFuncationButton ubtn_integralpay;
        private UFuncationButton ubtn_umpay;
        private UFuncationButton ubtn_okpay;
        private TabPage tab_otherSetting;
        private Button btn_other_save;
        private NumericUpDown num_check_service_time;
        private Label label9;
        private NumericUpDown num_check_service_number;
        private Label label8;
        /// <summary>
        /// CheckBox.Checked is false by default and gives only true or false unless ThreeState is
        /// set. The service-check count and time beside it follow the same NumericUpDown rules as
        /// the port fields.
        /// </summary>
        private CheckBox cb_check_service_state;
        private UFuncationButton ubtn_yunpay;
        private TabPage tab_otherRegeditSetting;
        private UFuncationButton ubtn_app;
        private UFuncationButton ubtn_supplierquery;
        private UFuncationButton ubtn_wechatscanbuy;
        private UFuncationButton ubtn_mobile;
        private UFuncationButton ubtn_autobuy;
        private UFuncationButton ubtn_alipayscanbuy;
        private NumericUpDown num_checkrunState_time;
        private Label label10;
        private CheckBox cb_checkrunState;
        private CheckBox cb_syncdatetime;
        private Label label13;
        private CheckBox cb_minrun;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private Label label14;
        private TextBox txt_local_address;
        private Label label16;
        private NumericUpDown num_internet_port;
        private Label label18;
        private Label label15;
        private TextBox txt_internet_address;
        private UFuncationButton ubtn_omc;
        private UFuncationButton ubtn_mobileautobuy;
        private TabPage tab_daysumBak;
        private UBaseSet uBaseSet1;
        private TabPage tabPage1;
        private GroupBox groupBox3;
        private Label label26;
        private TextBox tb_leshua_domain_ip;
        private TextBox tb_wechat_domain2_ip;
        private TextBox tb_wechat_domain_ip;
        private TextBox tb_alipay_domain_ip;
        private TextBox tb_leshua_domain;
        private Label label25;
        private TextBox tb_wechat_domain2;
        private Label label23;
        private TextBox tb_wechat_domain;
        private Label label24;
        private Label label21;
        private Label label22;
        private TextBox tb_alipay_domain;
        private Label label20;
        private Label label19;
        private Label label4;
        private Button btn_domain_enter;
        private GroupBox groupBox4;
        private UFuncationButton ubtn_tigerpay;
        private CheckBox checkBox1;
        private Label label17;
        private TextBox tb_lockPass;
        private Label label27;
        private TextBox tb_leshua_domain2_ip;
        private TextBox tb_leshua_domain2;
        private Label label29;
        private Label label28;
        private UFuncationButton ubtn_prize;
        private Label label30;
        private Label label31;
        private Button btn_domainTest;
        /// <summary>
        /// These five fields carry the tb_ prefix but are declared as Label. They only display text
        /// and accept no input.
        /// </summary>
        private Label tb_alipay_domain_msg;
        private Label tb_leshua_domain2_msg;
        private Label tb_leshua_domain_msg;
        private Label tb_wechat_domain2_msg;
        private Label tb_wechat_domain_msg;
        private Label label32;
        private Label label33;
        private Label label34;
        private TabPage tab_package;
        private UPackageController uPackageController1;
        private TabPage tabPage2;
        private UDataBaseBak uDataBaseBak1;
        private CheckBox cb_auto_restart_system;
        private NumericUpDown num_auto_restart_system_time;
        private Label label35;
        private Label label37;
        private Label label36;
        private TextBox tb_database_pwd;
        private TextBox tb_database_uid;
        private Label label38;
        /// <summary>
        /// The field name uPayService1 does not match its type UpayTab, so trace this control by
        /// the field name.
        /// </summary>
        private UpayTab uPayService1;
        private CheckBox cb_paylog;
        private Label label39;
        private Label label40;
        private Label label41;
        private GroupBox groupBox5;
        private CheckBox cb_https_tls;
        private Label label12;
        private Label label11;
        private NumericUpDown num_netwok_speed;
        private TabPage tabPage3;
        private UFuncationButton ubtn_meituan;
        private CheckBox cb_item_image_edit;
        private TabPage tabPage4;
        private UImport uImport1;
        private CheckBox cb_check_database_ip_black;
        private UFuncationButton ubtn_ele;
        /// <summary>
        /// Both fake port fields are plain TextBoxes. The control itself accepts any text,
        /// including empty or non-numeric entries.
        /// </summary>
        private TextBox tb_fakeDeskPorts;
        private TextBox tb_fakeDatabasePorts;
        private Label label45;
        private Label label44;
        private Label label42;
        private Label label43;
        private Label label47;
        private Label label46;
        private Label label49;
        private Label label48;
        private NumericUpDown num_check_database_ip_number;
        private NumericUpDown num_check_database_ip_time;
        private Button btn_delete;
        private CheckBox cb_run_eshop_plugin;
        private UFuncationButton ubtn_jd;
        private UFuncationButton ubtn_hiboos;
        private UFuncationButton ubtn_douyinCoupon;
        private UFuncationButton ubtn_mashangfangxin;
        private GroupBox groupBoxCoordinates;
        private DataGridView dgvCoordinates;
        private Panel panel1;
        private Button btnSaveCordinates;
        private BindingSource bsCoordinates;
        /// <summary>
        /// The columns are declared in the order Column1, Column4, Column2, Column3, but
        /// declaration order has no effect on the grid. Columns appear in the order they are added
        /// to Columns, or by DisplayIndex.
        /// </summary>
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        private Label lblCloudPayText;
        private Label label50;
        /// <summary>
        /// The same NumericUpDown limits apply here. A port such as 9000 exceeds the default
        /// Maximum of 100, so setting it throws unless Maximum is raised first.
        /// </summary>
        private NumericUpDown num_tld_edit_price_service_port;
        private CheckBox cb_tld_edit_price_service;
        private UFuncationButton ubtn_ksCoupon;
        private UFuncationButton ubtn_aliCoupon;
        /// <summary>
        /// Despite the btn_ prefix, btn_invoice is a UFuncationButton like the ubtn_ fields, not a
        /// Button.
        /// </summary>
        private UFuncationButton btn_invoice;
    }
}
