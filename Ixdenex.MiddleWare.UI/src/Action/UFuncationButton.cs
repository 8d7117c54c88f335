/*
 * Shows one switchable function as a small panel with a title, a remark, an on/off label and open,
 * close and test buttons. Setting FunctionType picks the handler object that does the actual work
 * and reads its current state back into the label. The open and close buttons forward to that
 * handler, update the label, set the host form's DialogResult and show any message the handler
 * returns. The on/off state is never stored in a field: it is the state label's text, read and
 * written through the private FunctionState property.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using Ixdenex.MiddleWare.UI.Model;
using Ixdenex.MiddleWare.UI.OpenedFunctionCheck;

namespace Ixdenex.MiddleWare.UI.Action
{
    public partial class UFuncationButton : UserControl
    {
        /// <summary>
        /// Passed by ref to the handler's open and close calls so the handler can return text for
        /// the user; it keeps its value between clicks, so it holds whatever the last handler call
        /// left in it.
        /// </summary>
        private string Message;
        /// <summary>
        /// Set only in the FunctionType setter; remains null until that setter runs, which the
        /// click handlers check for.
        /// </summary>
        private IFunction FuncationHandler;

        private OpenToolType functionType;

        /// <summary>
        /// InitializeComponent must run first, because the properties set below write straight to
        /// the designer-created label and buttons.
        /// </summary>
        public UFuncationButton()
        {
            InitializeComponent();

            // Starts in the on state with both optional buttons shown, until FunctionType asks the
            // handler for the real state.
            FunctionState = true;
            CloseButtonVisible = true;
            TestButtonVisible = true;
        }

        /// <summary>
        /// Changes only the visibility of the two optional buttons; the open button and the state
        /// label are untouched.
        /// </summary>
        public void SetState(bool closeButtonVisible, bool testButtonVisible)
        {
            CloseButtonVisible = closeButtonVisible;
            TestButtonVisible = testButtonVisible;
        }

        /// <summary>
        /// 功能类型
        /// </summary>
        [Description("功能类型")]
        public OpenToolType FunctionType
        {
            get
            {
                return functionType;
            }

            set
            {
                // The title label is filled with the enum name before the switch because each
                // handler is constructed with that label text; for example, Wechat sets the title
                // to "Wechat" and builds WechatFunction("Wechat").
                this.functionType = value;
                this.lb_title.Text = value.ToString();

                switch (value)
                {
                    case OpenToolType.Invoice:
                        FuncationHandler = new Action.Invoice.BaseFunction(this.lb_title.Text);
                        break;
                    case OpenToolType.Yunpay:
                        FuncationHandler = new Action.YunPay.YunPayFunction(this.lb_title.Text);
                        break;
                    case OpenToolType.BestPay:
                        FuncationHandler = new Action.BestPay.BestFunction(this.lb_title.Text);
                        break;
                    case OpenToolType.OkPay:
                        FuncationHandler = new Action.OkPay.OkPayFunction(this.lb_title.Text);
                        break;
                    case OpenToolType.OMC:
                        FuncationHandler = new Action.OMC.OMCFunction(this.lb_title.Text);
                        break;
                    case OpenToolType.Wechat:
                        FuncationHandler = new Action.Wechat.WechatFunction(this.lb_title.Text);
                        break;
                    case OpenToolType.Alipay:
                        FuncationHandler = new Action.Alipay.AlipayFunction(this.lb_title.Text);
                        break;
                    case OpenToolType.Tigerpay:
                        FuncationHandler = new Action.TigerPay.TigerPayFunction(this.lb_title.Text);
                        break;
                    case OpenToolType.Maxian:
                        FuncationHandler = new Action.MaShangFangXin.MaShangFangXinFunction(this.lb_title.Text);
                        break;
                    case OpenToolType.Hiboos:
                        FuncationHandler = new Action.Hiboos.HiboosFunction(this.lb_title.Text);
                        break;
                    case OpenToolType.IntegralPay:
                        FuncationHandler = new Action.IntegralPay.IntegralPayFunction(this.lb_title.Text);
                        break;
                    case OpenToolType.KuaishouCoupon:
                        FuncationHandler = new Action.KuaishouCoupon.KuaishouCouponFunction(this.lb_title.Text);
                        break;
                    case OpenToolType.MobileApp:
                        FuncationHandler = new Action.MoblieApp.MoblieAppFunction(this.lb_title.Text);
                        break;
                    case OpenToolType.UMPay:
                        FuncationHandler = new Action.UMpay.UMpayFunction(this.lb_title.Text);
                        break;
                    case OpenToolType.AlipayScanCodeBuy:
                        FuncationHandler = new Action.AlipayScanCodeBuy.ScanCodeBuyFunction(this.lb_title.Text);
                        break;
                    case OpenToolType.WechatScanCodeBuy:
                        FuncationHandler = new Action.WechatScanCodeBuy.ScanCodeBuyFunction(this.lb_title.Text);
                        break;
                    case OpenToolType.LQBNopwd:
                        FuncationHandler = new Action.LQB.LQBFunction(this.lb_title.Text);
                        break;
                    case OpenToolType.TigerSelfPay:
                        FuncationHandler = new Action.TigerSelfPay.TigerMobilePayFunction(this.lb_title.Text);
                        break;
                    case OpenToolType.SelfPay:
                        FuncationHandler = new Action.TigerSelfPay.TigerSelfPayFunction(this.lb_title.Text);
                        break;
                    case OpenToolType.Prize:
                        FuncationHandler = new Action.Prize.PrizeFunction(this.lb_title.Text);
                        break;
                    case OpenToolType.SupplierQuery:
                        FuncationHandler = new Action.SupplierQuery.SupplierQueryFunction(this.lb_title.Text);
                        break;
                    case OpenToolType.MobileAssistant:
                        FuncationHandler = new Action.MobileAssistant.MobileAssistantFunction(this.lb_title.Text);
                        break;
                    case OpenToolType.DaysumBak:
                        FuncationHandler = new Action.DaysumBak.DaysumBakFunction(this.lb_title.Text);
                        break;
                    case OpenToolType.Ele:
                        FuncationHandler = new Action.Ele.EleFunction(this.lb_title.Text);
                        break;
                    case OpenToolType.JingDong:
                        FuncationHandler = new Action.JingDong.JingDongFunction(this.lb_title.Text);
                        break;
                    case OpenToolType.MeiTuan:
                        FuncationHandler = new Action.MeiTuan.MeiTuanFunction(this.lb_title.Text);
                        break;
                    case OpenToolType.DouyinCoupon:
                        FuncationHandler = new Action.DouyinCoupon.DouyinCouponFunction(this.lb_title.Text);
                        break;
                    case OpenToolType.AlipayCoupon:
                        FuncationHandler = new Action.AlipayCoupon.AlipayCouponFunction(this.lb_title.Text);
                        break;
                    // An enum value with no case here keeps whatever handler was set before.
                    default:
                        break;
                }

                // Asks the new handler for its current state so the label and buttons match it as
                // soon as the type is assigned.
                FunctionState = FuncationHandler.CheckFunctionState();
            }
        }

        /// <summary>
        /// Read-only view of the title label, which the FunctionType setter fills with the enum
        /// name.
        /// </summary>
        public string Title => this.lb_title.Text;

        [Description("功能开启状态")]
        private bool FunctionState
        {
            get
            {
                // The state is true only when the label holds exactly the text the setter writes
                // for true; any other label text, including the designer's placeholder, reads as
                // false.
                if (lb_state.Text == "已开启")
                    return true;
                else
                    return false;
            }

            set
            {
                // Setting true changes only the label text, while setting false also disables the
                // close and test buttons.
                if (value)
                {
                    lb_state.Text = "已开启";
                }
                else
                {
                    btn_close.Enabled = false;
                    btn_test.Enabled = false;
                    lb_state.Text = "已关闭";
                }
            }
        }

        /// <summary>
        /// 功能描述与状态
        /// </summary>
        [Description("功能描述与状态")]
        public string FunctionRemark
        {
            // Stored only in the remark label, so reading it returns whatever text the label
            // currently shows.
            get { return lb_remark.Text; }
            set { lb_remark.Text = value; }
        }

        /// <summary>
        /// 是否显示关闭按钮
        /// </summary>
        [Description("是否显示关闭按钮")]
        public bool CloseButtonVisible
        {
            // Maps straight onto the close button's Visible flag.
            get { return this.btn_close.Visible; }
            set { this.btn_close.Visible = value; }
        }

        /// <summary>
        /// 是否显示测试按钮
        /// </summary>
        [Description("是否显示测试按钮")]
        public bool TestButtonVisible
        {
            // Maps straight onto the test button's Visible flag.
            get { return this.btn_test.Visible; }
            set { this.btn_test.Visible = value; }
        }

        /// <summary>
        /// 打开功能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_open_Click(object sender, EventArgs e)
        {
            // Stops before calling a handler that was never created, that is, when FunctionType
            // has not been set.
            if (FuncationHandler == null)
            {
                MessageBox.Show("未找到该功能的处理程序");
                return;
            }

            // OpenFunction reports success through its return value and any text for the user
            // through Message.
            if (this.FuncationHandler.OpenFunction(ref this.Message))
            {
                this.FunctionState = true;
                // Setting DialogResult on the host form closes it when it was shown modally and
                // lets the caller see that something changed.
                this.FindForm().DialogResult = DialogResult.OK;
            }

            // The message is shown after a success and after a failure alike, so the handler
            // decides what the user reads in both cases.
            if (string.IsNullOrEmpty(this.Message) == false)
                MessageBox.Show(this.Message);
        }

        /// <summary>
        /// 关闭功能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_close_Click(object sender, EventArgs e)
        {
            // Same guard as the open button: no handler means no action beyond the notice.
            if (FuncationHandler == null)
            {
                MessageBox.Show("未找到该功能的处理程序");
                return;
            }

            if (this.FuncationHandler.CloseFunction(ref this.Message))
            {
                // Sets the state to off after a successful close, so the label reads closed and the
                // close and test buttons are disabled. Because the form's
                // DialogResult is set, a modal parent dialog closes.
                this.FunctionState = false;
                this.FindForm().DialogResult = DialogResult.OK;
            }

            // As with opening, any handler text is shown whether or not the close succeeded.
            if (string.IsNullOrEmpty(this.Message) == false)
                MessageBox.Show(this.Message);
        }

        /// <summary>
        /// 功能测试
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_test_Click(object sender, EventArgs e)
        {
            // Opens the test form modally with the same type and title, so this call blocks until
            // that form is closed.
            new FrmFunctionTest(this.functionType, this.lb_title.Text).ShowDialog();
        }

        /// <summary>
        /// 划线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UFuncationButton_Paint(object sender, PaintEventArgs e)
        {
            // Draws a one-pixel grey frame around the control on every paint.
            Pen pen = new Pen(new SolidBrush(Color.FromArgb(172, 172, 172)));
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            e.Graphics.DrawLine(pen, 0, 0, this.Width, 0);
            e.Graphics.DrawLine(pen, 0, 0, 0, this.Height);
            // The right and bottom edges use Width - 1 and Height - 1 to stay inside the drawable
            // area; at the designer size of 126 by 150 they fall on x = 125 and y = 149.
            e.Graphics.DrawLine(pen, this.Width - 1, 0, this.Width - 1, this.Height - 1);
            e.Graphics.DrawLine(pen, 0, this.Height - 1, this.Width, this.Height - 1);
        }
    }
}
