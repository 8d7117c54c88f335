using System;
using System.Drawing;
using System.ServiceModel;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Service;
using Ixdenex.MiddleWare.Service.BLL;
using Tiger.Utility.Product;

namespace Ixdenex.MiddleWare.UI
{
    /// <summary>
    /// 中间件主窗体: opens the middleware (MiddleWareController) and shows its state, and opens the
    /// server settings (whose tabs hold the function buttons), the registration form and the
    /// cloud-pay screen. Title bar, tray menu, version menu and the close-to-tray rule come from
    /// FrmNewBase.
    /// </summary>
    public class FrmMain : FrmNewBase
    {
        private Label lb_state;
        private Button btn_setting;
        private Button btn_register;
        private Button btn_cloudpay;

        public FrmMain() : base(true)
        {
            InitializeComponent();
            // A second copy started with arguments shows the title it was given.
            this.Text = string.IsNullOrEmpty(Program.Title) ? this.title : Program.Title;
        }

        private void FrmMain_Load(object sender, EventArgs e)
        {
            MiddleWareController.Instance.StateChanged += MiddleWare_StateChanged;
            // 退出系统 ends the process (FrmNewBase.QuitApp: Environment.Exit); the middleware is
            // closed with it, and so are the companions it started (the pay console would stay).
            AppDomain.CurrentDomain.ProcessExit += (s, a) => MiddleWareController.Instance.Close();
            // Open returns false when the middleware is already opening or open; when the database
            // is not reachable yet it opens in the background and StateChanged reports it later.
            MiddleWareController.Instance.Open();
            ShowState();
        }

        private void MiddleWare_StateChanged(object sender, EventArgs e)
        {
            // Raised on the thread that opened or closed the hosts.
            if (this.InvokeRequired)
                this.BeginInvoke(new MethodInvoker(ShowState));
            else
                ShowState();
        }

        private void ShowState()
        {
            CommunicationState state = MiddleWareController.Instance.State;
            lb_state.Text = "中间件状态: " + (state == CommunicationState.Opened ? "已启动" : state.ToString());
            lb_state.ForeColor = state == CommunicationState.Opened ? Color.Green : Color.Red;
        }

        private void btn_setting_Click(object sender, EventArgs e)
        {
            new FrmSvrSetting().ShowDialog();
            ShowState();
        }

        private void btn_register_Click(object sender, EventArgs e)
        {
            // The serial, register number and rights are the ones the middleware's licence check
            // read (CheckRegister); FrmRegister checks a new code before it saves it.
            FrmRegister frm = new FrmRegister();
            frm.SerialNo = CheckRegister._serialNo;
            frm.MainSerialNo = CheckRegister._MainSerialNo;
            frm.RegisterNo = ProductUtility.ValueAddSoftGetRegisterNo(GlobalHelper._Global.GetDBHelper(), GlobalHelper._Global._MiddleWareArgs.Product.ProductType, "01");
            frm.Rights = CheckRegister._RightsStr;
            frm.ShowDialog();
        }

        private void btn_cloudpay_Click(object sender, EventArgs e)
        {
            // 云支付: the cloud-pay screen of CloudPay/ (opening, area, test pay).
            new CloudPay.FrmCloudPayConfig().ShowDialog();
        }

        private void InitializeComponent()
        {
            this.lb_state = new Label();
            this.btn_setting = new Button();
            this.btn_register = new Button();
            this.btn_cloudpay = new Button();
            this.SuspendLayout();
            this.lb_state.Font = new Font("微软雅黑", 12F, FontStyle.Bold);
            this.lb_state.Location = new Point(20, 60);
            this.lb_state.Name = "lb_state";
            this.lb_state.Size = new Size(470, 40);
            this.lb_state.TextAlign = ContentAlignment.MiddleCenter;
            this.btn_setting.Location = new Point(50, 140);
            this.btn_setting.Name = "btn_setting";
            this.btn_setting.Size = new Size(120, 40);
            this.btn_setting.Text = "服务设置";
            this.btn_setting.Click += new EventHandler(this.btn_setting_Click);
            this.btn_register.Location = new Point(195, 140);
            this.btn_register.Name = "btn_register";
            this.btn_register.Size = new Size(120, 40);
            this.btn_register.Text = "注册";
            this.btn_register.Click += new EventHandler(this.btn_register_Click);
            this.Controls.Add(this.lb_state);
            this.Controls.Add(this.btn_setting);
            this.Controls.Add(this.btn_register);
            this.btn_cloudpay.Location = new Point(340, 140);
            this.btn_cloudpay.Name = "btn_cloudpay";
            this.btn_cloudpay.Size = new Size(120, 40);
            this.btn_cloudpay.Text = "云支付";
            this.btn_cloudpay.Click += new EventHandler(this.btn_cloudpay_Click);
            this.Controls.Add(this.btn_cloudpay);
            this.Name = "FrmMain";
            this.Load += new EventHandler(this.FrmMain_Load);
            this.ResumeLayout(false);
        }
    }
}
