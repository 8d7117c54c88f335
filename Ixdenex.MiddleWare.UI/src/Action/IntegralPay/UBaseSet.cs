/*
 * Edits the rules for paying with points. The constructor loads the stored settings through the
 * integral-pay helper into four numeric boxes and two address boxes, and a system option can then
 * force branch sharing on. Saving checks the middleware address from the system options and asks
 * before accepting one that the shown text does not match. It then builds a settings object from
 * the stored addresses and the four numbers, passes it to the helper, and sets the host form's
 * result to OK on success. The branch checkbox and the branch button are kept in step, and the
 * button opens the branch data dialog.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using Ixdenex.MiddleWare.UI.Action.IntegralPay;

namespace Ixdenex.MiddleWare.UI.Action.IntegralPay
{
    public class UBaseSet : UserControl
    {
        /// <summary>
        /// Never assigned by InitializeComponent, so Dispose finds it null.
        /// </summary>
        private IContainer components;
        private Label label2;
        private Label label3;
        /// <summary>
        /// Saved as AllowUseMinAmount; the designer range is 0 to 100000 with four decimals,
        /// starting at 100.
        /// </summary>
        private NumericUpDown num_allow_use_integral;
        private GroupBox groupBox1;
        private Label label22;
        private Button btn_selectBranch;
        private CheckBox cb_OpenBranch;
        private Button btn_enter;
        private Label label5;
        private Label label6;
        /// <summary>
        /// Saved as OrderAmountRate. No Maximum is set, so the NumericUpDown default of 100 caps
        /// it; for example, a stored 120 throws when loaded.
        /// </summary>
        private NumericUpDown num_OrderAmountRate;
        private Label label4;
        /// <summary>
        /// Saved as Integral; the range is 0 to 10000, starting at 1.
        /// </summary>
        private NumericUpDown num_Integral;
        private Label label10;
        private Label label11;
        /// <summary>
        /// Saved as IntegralAllowUse; the range is 0 to 100000, starting at 100.
        /// </summary>
        private NumericUpDown num_vip_integral;
        /// <summary>
        /// Disabled in the designer, so the user only sees this. Its text serves only as the
        /// comparison value on save.
        /// </summary>
        private MaskedTextBox tb_MiddleWareUrl;
        private Label label1;
        private Label label7;
        private Label label8;
        private Label label12;
        /// <summary>
        /// Disabled like the master box. It is filled only when a branch address is stored;
        /// otherwise it keeps its designer text.
        /// </summary>
        private MaskedTextBox tb_BranchMidderWareUrl;

        public UBaseSet()
        {
            InitializeComponent();
            // Passed by ref to the helper and shown when the load returns false.
            string Message = "";
            try
            {
                // Numeric fields are filled only when a middleware address is stored; otherwise
                // the designer defaults stay. Assigning a value outside a NumericUpDown's
                // Minimum/Maximum throws, which lands in the catch below.
                if (IntegralPayHelper._IntegralPayHelper.GetDatabaseIntegralPayInfo(out IntegralPaySettingInfo Instance, ref Message))
                {
                    if (!string.IsNullOrEmpty(Instance.MiddleWareUrl))
                    {
                        // Assignments run in order. For example, a stored Integral of 20000
                        // (maximum 10000) throws here, and the later boxes, the address boxes and
                        // the checkbox keep their designer values.
                        num_Integral.Value = Instance.Integral;
                        num_OrderAmountRate.Value = Instance.OrderAmountRate;
                        num_allow_use_integral.Value = Instance.AllowUseMinAmount;
                        num_vip_integral.Value = Instance.IntegralAllowUse;
                        tb_MiddleWareUrl.Text = Instance.MiddleWareUrl;
                        if (!string.IsNullOrEmpty(Instance.BranchMiddleWareUrl))
                        {
                            tb_BranchMidderWareUrl.Text = Instance.BranchMiddleWareUrl;
                        }
                    }
                    // The branch flag and the button state are applied even without a stored
                    // address, so the button always matches the checkbox.
                    cb_OpenBranch.Checked = Instance.IsOpenBranch;
                    btn_selectBranch.Enabled = Instance.IsOpenBranch;
                }
                else
                {
                    MessageBox.Show(Message);
                }

                // Runs after the stored settings so that the system option wins: branch sharing is
                // forced on and the checkbox is hidden, so the user cannot turn it off.
                if (GlobalHelper._Global.GetSysOptionValue("isuseBranchMiddleware", "") == "1")
                {
                    cb_OpenBranch.Checked = true;
                    cb_OpenBranch.Visible = false;
                    btn_selectBranch.Enabled = true;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show("UIX0136" + exception.ToString());
            }
        }

        /// <summary>
        /// Saves the point rules. Returns early, with nothing saved, when a required address is
        /// missing or the user declines an address mismatch.
        /// </summary>
        private void btn_enter_Click(object sender, EventArgs e)
        {
            string Branchurl = "";
            try
            {
                string Message = "";
                // The saved master address comes from this system option, not from the text box.
                // An empty option stops the save before anything else runs.
                string Masterurl = GlobalHelper._Global.GetSysOptionValue("MiddleWareUrl", "");
                Branchurl = GlobalHelper._Global.GetSysOptionValue("MiddleWareUrl", "");
                if (string.IsNullOrEmpty(Masterurl))
                {
                    MessageBox.Show("请先设置中间件地址");
                    return;
                }
                // This is a substring test, not equality: an empty textbox or any fragment of the
                // stored value counts as a match and skips the prompt.
                if (!Masterurl.Contains(tb_MiddleWareUrl.Text))
                {
                    // Yes continues with the system option's value, since the settings object
                    // below is built from Masterurl, not from the box.
                    if (MessageBox.Show(("与主门店的中间件地址" + Masterurl + "不一致\r\n是否以此为准"), "提示信息", MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        return;
                    }
                }
                if (cb_OpenBranch.Checked)
                {
                    if (string.IsNullOrEmpty(Branchurl))
                    {
                        MessageBox.Show("请先设置门店中间件地址");
                        return;
                    }
                    if (!Branchurl.Contains(tb_BranchMidderWareUrl.Text))
                    {
                        if (MessageBox.Show(("与主门店的中间件地址" + Branchurl + "不一致\r\n是否以此为准"), "提示信息", MessageBoxButtons.YesNo) == DialogResult.No)
                        {
                            return;
                        }
                    }
                }
                // Strips the literal text "MiddleWareUrl" from the stored value before a trailing
                // "/" is appended.
                Branchurl = Branchurl.Replace("MiddleWareUrl", "");
                // Each save appends "/" to both addresses read from the options; for example, a
                // stored value ending in "svc" is saved ending in "svc/".
                IntegralPaySettingInfo IntegralPaySetting = new IntegralPaySettingInfo
                {
                    BranchMiddleWareUrl = Branchurl + "/",
                    MiddleWareUrl = Masterurl + "/",
                    IsOpenBranch = true,
                    OrderAmountRate = Convert.ToDecimal(num_OrderAmountRate.Value),
                    Integral = Convert.ToDecimal(num_Integral.Value),
                    AllowUseMinAmount = Convert.ToDecimal(num_allow_use_integral.Value),
                    IntegralAllowUse = Convert.ToDecimal(num_vip_integral.Value)
                };
                if (IntegralPayHelper._IntegralPayHelper.SaveIntegralPaySetting(IntegralPaySetting, ref Message))
                {
                    // Setting DialogResult on the hosting form closes it when it is shown modally.
                    base.FindForm().DialogResult = DialogResult.OK;
                }
                // Shown on both success and failure, so Message carries the helper's result text
                // either way.
                MessageBox.Show(Message);
            }
            catch (Exception ex)
            {
                MessageBox.Show("UIX0661" + ex.ToString());
            }
        }

        /// <summary>
        /// Wired to the checkbox's Click event in InitializeComponent, not CheckedChanged, so the
        /// button follows user clicks. The code paths that set Checked directly also set the button
        /// state themselves.
        /// </summary>
        private void cb_OpenBranch_CheckedChanged(object sender, EventArgs e)
        {
            btn_selectBranch.Enabled = cb_OpenBranch.Checked;
        }

        private void btn_selectBranch_Click(object sender, EventArgs e)
        {
            // Opens the branch data dialog only while sharing is on, even if the button was
            // enabled by some other path.
            if (cb_OpenBranch.Checked)
            {
                // Shown modally, so this handler waits until the dialog closes; it passes the
                // IntegralPay tool type.
                new FrmBranchDownData(OpenToolType.IntegralPay)
                {
                    StartPosition = FormStartPosition.CenterScreen
                }.ShowDialog();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It wires the save, branch and checkbox Click handlers and starts both
        /// address boxes and the branch button disabled; the constructor then sets the button from
        /// the stored flag.
        /// </summary>
        private void InitializeComponent()
        {
            this.label2 = new Label();
            this.label3 = new Label();
            this.num_allow_use_integral = new NumericUpDown();
            this.groupBox1 = new GroupBox();
            this.label8 = new Label();
            this.label12 = new Label();
            this.tb_BranchMidderWareUrl = new MaskedTextBox();
            this.label22 = new Label();
            this.btn_selectBranch = new Button();
            this.cb_OpenBranch = new CheckBox();
            this.btn_enter = new Button();
            this.label5 = new Label();
            this.label6 = new Label();
            this.num_OrderAmountRate = new NumericUpDown();
            this.label4 = new Label();
            this.num_Integral = new NumericUpDown();
            this.label10 = new Label();
            this.label11 = new Label();
            this.num_vip_integral = new NumericUpDown();
            this.tb_MiddleWareUrl = new MaskedTextBox();
            this.label1 = new Label();
            this.label7 = new Label();
            ((ISupportInitialize)this.num_allow_use_integral).BeginInit();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize)this.num_OrderAmountRate).BeginInit();
            ((ISupportInitialize)this.num_Integral).BeginInit();
            ((ISupportInitialize)this.num_vip_integral).BeginInit();
            base.SuspendLayout();
            this.label2.AutoSize = true;
            this.label2.ForeColor = Color.Black;
            this.label2.Location = new Point(358, 218);
            this.label2.Name = "label2";
            this.label2.Size = new Size(113, 12);
            this.label2.TabIndex = 103;
            this.label2.Text = "订单金额使用积分";
            this.label3.AutoSize = true;
            this.label3.ForeColor = Color.Black;
            this.label3.Location = new Point(114, 218);
            this.label3.Name = "label3";
            this.label3.Size = new Size(89, 12);
            this.label3.TabIndex = 102;
            this.label3.Text = "订单金额满多少";
            this.num_allow_use_integral.DecimalPlaces = 4;
            this.num_allow_use_integral.ForeColor = Color.Black;
            this.num_allow_use_integral.Location = new Point(206, 214);
            this.num_allow_use_integral.Maximum = new decimal(new int[4]
            {
                100000, 0, 0, 0
            });
            this.num_allow_use_integral.Name = "num_allow_use_integral";
            this.num_allow_use_integral.Size = new Size(146, 21);
            this.num_allow_use_integral.TabIndex = 101;
            this.num_allow_use_integral.Value = new decimal(new int[4]
            {
                100, 0, 0, 0
            });
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.tb_BranchMidderWareUrl);
            this.groupBox1.Controls.Add(this.label22);
            this.groupBox1.Controls.Add(this.btn_selectBranch);
            this.groupBox1.Controls.Add(this.cb_OpenBranch);
            this.groupBox1.ForeColor = Color.Black;
            this.groupBox1.Location = new Point(96, 48);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(801, 122);
            this.groupBox1.TabIndex = 100;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "门店设置";
            this.label8.AutoSize = true;
            this.label8.ForeColor = Color.Black;
            this.label8.Location = new Point(310, 55);
            this.label8.Name = "label8";
            this.label8.Size = new Size(407, 12);
            this.label8.TabIndex = 100;
            this.label8.Text = "分门店则指向主门店!  本机格式：“http://localhost:14443/AdwServicec/”IIS键寻址则不用端口号";
            this.label12.AutoSize = true;
            this.label12.Location = new Point(15, 55);
            this.label12.Name = "label12";
            this.label12.Size = new Size(89, 12);
            this.label12.TabIndex = 98;
            this.label12.Text = "门店中壁键地址";
            this.tb_BranchMidderWareUrl.Enabled = false;
            this.tb_BranchMidderWareUrl.Location = new Point(110, 52);
            this.tb_BranchMidderWareUrl.Name = "tb_BranchMidderWareUrl";
            this.tb_BranchMidderWareUrl.Size = new Size(194, 21);
            this.tb_BranchMidderWareUrl.TabIndex = 99;
            this.tb_BranchMidderWareUrl.Text = "http://localhost/";
            this.label22.ForeColor = Color.Black;
            this.label22.Location = new Point(262, 87);
            this.label22.Name = "label22";
            this.label22.Size = new Size(210, 17);
            this.label22.TabIndex = 39;
            this.label22.Text = "先进入主门店查询主门店会员后";
            this.btn_selectBranch.Enabled = false;
            this.btn_selectBranch.Location = new Point(110, 82);
            this.btn_selectBranch.Name = "btn_selectBranch";
            this.btn_selectBranch.Size = new Size(146, 23);
            this.btn_selectBranch.TabIndex = 38;
            this.btn_selectBranch.Text = "button1";
            this.btn_selectBranch.UseVisualStyleBackColor = true;
            this.btn_selectBranch.Click += new EventHandler(this.btn_selectBranch_Click);
            this.cb_OpenBranch.AutoSize = true;
            this.cb_OpenBranch.ForeColor = Color.Black;
            this.cb_OpenBranch.Location = new Point(110, 27);
            this.cb_OpenBranch.Name = "cb_OpenBranch";
            this.cb_OpenBranch.Size = new Size(204, 16);
            this.cb_OpenBranch.TabIndex = 2;
            this.cb_OpenBranch.Text = "门店共享主门店活动设置与积分";
            this.cb_OpenBranch.UseVisualStyleBackColor = true;
            this.cb_OpenBranch.Click += new EventHandler(this.cb_OpenBranch_CheckedChanged);
            this.btn_enter.ForeColor = SystemColors.WindowText;
            this.btn_enter.Location = new Point(335, 298);
            this.btn_enter.Name = "btn_enter";
            this.btn_enter.Size = new Size(118, 40);
            this.btn_enter.TabIndex = 99;
            this.btn_enter.Text = "保存";
            this.btn_enter.UseVisualStyleBackColor = true;
            this.btn_enter.Click += new EventHandler(this.btn_enter_Click);
            this.label5.AutoSize = true;
            this.label5.ForeColor = Color.Black;
            this.label5.Location = new Point(359, 272);
            this.label5.Name = "label5";
            this.label5.Size = new Size(11, 12);
            this.label5.TabIndex = 98;
            this.label5.Text = "是";
            this.label6.AutoSize = true;
            this.label6.ForeColor = Color.Black;
            this.label6.Location = new Point(42, 272);
            this.label6.Name = "label6";
            this.label6.Size = new Size(161, 12);
            this.label6.TabIndex = 97;
            this.label6.Text = "VIP顾客订单金额优惠百分比";
            this.num_OrderAmountRate.DecimalPlaces = 4;
            this.num_OrderAmountRate.ForeColor = Color.Black;
            this.num_OrderAmountRate.Location = new Point(207, 268);
            this.num_OrderAmountRate.Name = "num_OrderAmountRate";
            this.num_OrderAmountRate.Size = new Size(146, 21);
            this.num_OrderAmountRate.TabIndex = 96;
            this.num_OrderAmountRate.Value = new decimal(new int[4]
            {
                100, 0, 0, 0
            });
            this.label4.AutoSize = true;
            this.label4.ForeColor = Color.Black;
            this.label4.Location = new Point(358, 245);
            this.label4.Name = "label4";
            this.label4.Size = new Size(59, 12);
            this.label4.TabIndex = 95;
            this.label4.Text = "积分抵减";
            this.num_Integral.DecimalPlaces = 4;
            this.num_Integral.ForeColor = Color.Black;
            this.num_Integral.Location = new Point(206, 241);
            this.num_Integral.Maximum = new decimal(new int[4]
            {
                10000, 0, 0, 0
            });
            this.num_Integral.Name = "num_Integral";
            this.num_Integral.Size = new Size(146, 21);
            this.num_Integral.TabIndex = 94;
            this.num_Integral.Value = new decimal(new int[4]
            {
                1, 0, 0, 0
            });
            this.label10.AutoSize = true;
            this.label10.ForeColor = Color.Black;
            this.label10.Location = new Point(358, 191);
            this.label10.Name = "label10";
            this.label10.Size = new Size(77, 12);
            this.label10.TabIndex = 106;
            this.label10.Text = "（元）的订单";
            this.label11.AutoSize = true;
            this.label11.ForeColor = Color.Black;
            this.label11.Location = new Point(138, 191);
            this.label11.Name = "label11";
            this.label11.Size = new Size(65, 12);
            this.label11.TabIndex = 105;
            this.label11.Text = "个积分可用";
            this.num_vip_integral.DecimalPlaces = 4;
            this.num_vip_integral.ForeColor = Color.Black;
            this.num_vip_integral.Location = new Point(206, 187);
            this.num_vip_integral.Maximum = new decimal(new int[4]
            {
                100000, 0, 0, 0
            });
            this.num_vip_integral.Name = "num_vip_integral";
            this.num_vip_integral.Size = new Size(146, 21);
            this.num_vip_integral.TabIndex = 104;
            this.num_vip_integral.Value = new decimal(new int[4]
            {
                100, 0, 0, 0
            });
            this.tb_MiddleWareUrl.Enabled = false;
            this.tb_MiddleWareUrl.Location = new Point(206, 13);
            this.tb_MiddleWareUrl.Name = "tb_MiddleWareUrl";
            this.tb_MiddleWareUrl.Size = new Size(196, 21);
            this.tb_MiddleWareUrl.TabIndex = 171;
            this.tb_MiddleWareUrl.Text = "http://localhost/";
            this.label1.AutoSize = true;
            this.label1.Location = new Point(136, 16);
            this.label1.Name = "label1";
            this.label1.Size = new Size(65, 12);
            this.label1.TabIndex = 169;
            this.label1.Text = "中间价地址";
            this.label7.AutoSize = true;
            this.label7.ForeColor = Color.Black;
            this.label7.Location = new Point(408, 17);
            this.label7.Name = "label7";
            this.label7.Size = new Size(383, 12);
            this.label7.TabIndex = 170;
            this.label7.Text = "微市场中间件地址，IP 如果不是本机需要对方张三备好中间件并配置好";
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            base.Controls.Add(this.tb_MiddleWareUrl);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.label7);
            base.Controls.Add(this.label10);
            base.Controls.Add(this.label11);
            base.Controls.Add(this.num_vip_integral);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.num_allow_use_integral);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.btn_enter);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.num_OrderAmountRate);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.num_Integral);
            base.Name = "BaseSet";
            base.Size = new Size(904, 400);
            ((ISupportInitialize)this.num_allow_use_integral).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((ISupportInitialize)this.num_OrderAmountRate).EndInit();
            ((ISupportInitialize)this.num_Integral).EndInit();
            ((ISupportInitialize)this.num_vip_integral).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
