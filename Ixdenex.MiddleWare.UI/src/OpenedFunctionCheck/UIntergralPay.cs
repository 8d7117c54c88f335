/*
 * Provides a Windows Forms test panel for a points payment. The constructor lays out the fields
 * and prefills the service address. A click on the pay button runs the field checks, parses points
 * and amount, then hands the service call to the hosting form's background runner. Field values
 * are read on the UI thread into locals first, so the background lambda captures only strings and
 * decimals. Every validation failure shows a message and returns without calling the service; a
 * completed call shows the reply's state and its JSON in a message box.
 */
namespace Ixdenex.MiddleWare.UI.OpenedFunctionCheck {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using Ixdenex.MiddleWare.Business;
    using Ixdenex.MiddleWare.Models;

    /// <summary>
    /// Test panel that validates the entered fields and sends one points payment to the loyalty
    /// service, then shows the returned state and its JSON.
    /// </summary>
    public class UIntergralPay : UserControl {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIntergralPay() {
            // Layout must run first, since it creates tb_url, which the next line writes.
            InitializeComponent();
            // The service address is prefilled from the "orstssURL" system option, falling back to
            // an empty string, which ParameterValide then rejects until one is typed.
            tb_url.Text = UI.GlobalHelper._Global.GetSysOptionValue("orstssURL", "");
        }

        /// <summary>
        /// Checks the URL, POS id, branch and sheet fields in that order and stops at the first
        /// empty one, showing its message and returning false. Whitespace-only text counts as
        /// filled, since only null or empty is tested.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ParameterValide() {
            if (string.IsNullOrEmpty(tb_url.Text)) {
                MessageBox.Show("URL不能为空");
                return false;
            }
            if (string.IsNullOrEmpty(tb_posid.Text)) {
                MessageBox.Show("门店编码不能为空");
                return false;
            }
            if (string.IsNullOrEmpty(tb_branchNo.Text)) {
                MessageBox.Show("门店编码不能为空");
                return false;

            }
            if (string.IsNullOrEmpty(tb_sheetNo.Text)) {
                MessageBox.Show("支付单号不能为空");
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btn_pay_Click(object sender, EventArgs e) {
            try {
                // The shared fields are checked first, so an empty URL is reported even if points
                // or card number are also blank.
                if (!ParameterValide())
                    return;

                // Points, amount and card number are tested for emptiness before any parsing, so
                // each parse below sees non-empty text.
                if (string.IsNullOrEmpty(tb_needIntegral.Text)) {
                    MessageBox.Show("消费积分不能为空");
                    return;
                }

                if (string.IsNullOrEmpty(tb_amount.Text)) {
                    MessageBox.Show("消费积分不能为空");
                    return;
                }

                if (string.IsNullOrEmpty(tb_cardID.Text)) {
                    MessageBox.Show("消费积分不能为空");
                    return;
                }

                // All field values are copied into locals here so the background work below reads
                // plain strings rather than touching controls from another thread.
                string serivceUrl = tb_url.Text;
                decimal amount;

                string account_no;
                string card_id;
                string sheet_no;
                string branch_no;
                string pos_id;
                decimal integral;

                // Points and amount must parse as decimal under the current culture; an empty box
                // was already rejected above, so a failure here means a bad format.
                if (!decimal.TryParse(tb_needIntegral.Text, out integral)) {
                    MessageBox.Show("消费积分格式不正确");
                    return;
                }

                if (!decimal.TryParse(tb_amount.Text, out amount)) {
                    MessageBox.Show("消费金额格式不正确");
                    return;
                }

                // This is reached only after both parses succeed, so a bad points or amount value
                // leaves the member box untouched.
                if (string.IsNullOrEmpty(tb_account_no.Text)) {
                    tb_account_no.Text = tb_cardID.Text;
                }

                // Blank member number falls back to the card number, and the fallback is written
                // back into the text box, so the panel shows the value actually sent.
                account_no = tb_account_no.Text;
                card_id = tb_cardID.Text;
                sheet_no = tb_sheetNo.Text;
                branch_no = tb_branchNo.Text;
                pos_id = tb_posid.Text;

                (this.FindForm() as FrmNewBase).CreateThreadByBusiness((le, evnt) => {

                    // This runs in the worker started by CreateThreadByBusiness, so an exception
                    // here is not caught by the catch below, which only covers the checks and the
                    // thread start.
                    var state = WCFClient
                        .GetClient(serivceUrl)
                        .VipIntegralPay(account_no, card_id, sheet_no, DateTime.Now, branch_no, pos_id, integral, amount);

                    // The reply's State comes first in the text, followed by the whole reply
                    // object serialized to JSON.
                    MessageBox.Show("便利店处理结果   " + state.State.ToString() + " 详细信息   " + Ixdenex.Global.JsonTools.JavaObjectToJson(state));
                }, null);
            }
            catch (Exception pExcep) {
                // This also catches the NullReferenceException thrown when the control is not
                // hosted on a FrmNewBase, because the as cast then yields null.
                MessageBox.Show("异常信息:" + pExcep.ToString());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing) {
            // components is disposed only on an explicit Dispose call (disposing true) and only if
            // it exists; the base dispose runs in every case.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls between SuspendLayout and ResumeLayout so they are placed in one
        /// layout pass. Sheet number, POS id, branch, points and amount get default text, so a test
        /// needs only a URL and a card number. The red labels at x 436 are static; nothing shown
        /// here updates them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent() {
            label9 = new Label();
            tb_sheetNo = new TextBox();
            label6 = new Label();
            label10 = new Label();
            label11 = new Label();
            tb_posid = new TextBox();
            tb_branchNo = new TextBox();
            btn_pay = new Button();
            tb_cardID = new TextBox();
            label4 = new Label();
            tb_amount = new TextBox();
            label3 = new Label();
            tb_needIntegral = new TextBox();
            label2 = new Label();
            tb_account_no = new TextBox();
            label1 = new Label();
            label5 = new Label();
            label12 = new Label();
            label13 = new Label();
            label14 = new Label();
            label15 = new Label();
            label16 = new Label();
            tb_url = new TextBox();
            label18 = new Label();
            label19 = new Label();
            SuspendLayout();
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new System.Drawing.Point(436, 46);
            label9.Name = "label9";
            label9.Size = new Size(77, 12);
            label9.TabIndex = 124;
            label9.Text = "消费金额(分)";
            label9.ForeColor = Color.Red;
            // 
            // tb_sheetNo
            // 
            tb_sheetNo.Location = new System.Drawing.Point(187, 97);
            tb_sheetNo.MaxLength = 20;
            tb_sheetNo.Name = "tb_sheetNo";
            tb_sheetNo.Size = new Size(243, 21);
            tb_sheetNo.TabIndex = 121;
            tb_sheetNo.Text = "HYK_OUT";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(128, 100);
            label6.Name = "label6";
            label6.Size = new Size(59, 12);
            label6.TabIndex = 120;
            label6.Text = "支付单号";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new System.Drawing.Point(116, 73);
            label10.Name = "label10";
            label10.Size = new Size(71, 12);
            label10.TabIndex = 117;
            label10.Text = "posid(终端号)";
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new System.Drawing.Point(128, 46);
            label11.Name = "label11";
            label11.Size = new Size(59, 12);
            label11.TabIndex = 116;
            label11.Text = "门店编码";
            // 
            // tb_posid
            // 
            tb_posid.Location = new System.Drawing.Point(187, 70);
            tb_posid.MaxLength = 2;
            tb_posid.Name = "tb_posid";
            tb_posid.Size = new Size(243, 21);
            tb_posid.TabIndex = 115;
            tb_posid.Text = "55";
            // 
            // tb_branchNo
            // 
            tb_branchNo.Location = new System.Drawing.Point(187, 43);
            tb_branchNo.MaxLength = 32767;
            tb_branchNo.Name = "tb_branchNo";
            tb_branchNo.Size = new Size(243, 21);
            tb_branchNo.TabIndex = 114;
            tb_branchNo.Text = "BJ03ZYFG";
            // 
            // btn_pay
            // 
            btn_pay.Location = new System.Drawing.Point(187, 235);
            btn_pay.Name = "btn_pay";
            btn_pay.Size = new Size(106, 23);
            btn_pay.TabIndex = 110;
            btn_pay.Text = "确认测试";
            btn_pay.UseVisualStyleBackColor = true;
            btn_pay.Click += new EventHandler(btn_pay_Click);
            // 
            // tb_cardID
            // 
            tb_cardID.Location = new System.Drawing.Point(187, 208);
            tb_cardID.MaxLength = 30;
            tb_cardID.Name = "tb_cardID";
            tb_cardID.Size = new Size(243, 21);
            tb_cardID.TabIndex = 109;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(128, 211);
            label4.Name = "label4";
            label4.Size = new Size(59, 12);
            label4.TabIndex = 108;
            label4.Text = "积分卡号";
            // 
            // tb_amount
            // 
            tb_amount.Location = new System.Drawing.Point(187, 151);
            tb_amount.MaxLength = 10;
            tb_amount.Name = "tb_amount";
            tb_amount.Size = new Size(243, 21);
            tb_amount.TabIndex = 107;
            tb_amount.Text = "10";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(128, 154);
            label3.Name = "label3";
            label3.Size = new Size(59, 12);
            label3.TabIndex = 106;
            label3.Text = "消费金额";
            // 
            // tb_needIntegral
            // 
            tb_needIntegral.Location = new System.Drawing.Point(187, 124);
            tb_needIntegral.MaxLength = 10;
            tb_needIntegral.Name = "tb_needIntegral";
            tb_needIntegral.Size = new Size(243, 21);
            tb_needIntegral.TabIndex = 105;
            tb_needIntegral.Text = "10";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(128, 127);
            label2.Name = "label2";
            label2.Size = new Size(59, 12);
            label2.TabIndex = 104;
            label2.Text = "消费积分";
            // 
            // tb_account_no
            // 
            tb_account_no.Location = new System.Drawing.Point(187, 178);
            tb_account_no.MaxLength = 30;
            tb_account_no.Name = "tb_account_no";
            tb_account_no.Size = new Size(243, 21);
            tb_account_no.TabIndex = 135;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(128, 181);
            label1.Name = "label1";
            label1.Size = new Size(59, 12);
            label1.TabIndex = 134;
            label1.Text = "会员编号";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(436, 181);
            label5.Name = "label5";
            label5.Size = new Size(77, 12);
            label5.TabIndex = 136;
            label5.Text = "实体卡号错误";
            label5.ForeColor = Color.Red;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new System.Drawing.Point(436, 73);
            label12.Name = "label12";
            label12.Size = new Size(89, 12);
            label12.TabIndex = 125;
            label12.Text = "门店编码不能为空";
            label12.ForeColor = Color.Red;
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Location = new System.Drawing.Point(436, 100);
            label13.Name = "label13";
            label13.Size = new Size(89, 12);
            label13.TabIndex = 126;
            label13.Text = "支付单号不能为空";
            label13.ForeColor = Color.Red;
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Location = new System.Drawing.Point(436, 127);
            label14.Name = "label14";
            label14.Size = new Size(101, 12);
            label14.TabIndex = 127;
            label14.Text = "消费积分格式错误";
            label14.ForeColor = Color.Red;
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Location = new System.Drawing.Point(436, 154);
            label15.Name = "label15";
            label15.Size = new Size(53, 12);
            label15.TabIndex = 128;
            label15.Text = "金额错误";
            label15.ForeColor = Color.Red;
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Location = new System.Drawing.Point(436, 181);
            label16.Name = "label16";
            label16.Size = new Size(0, 12);
            label16.TabIndex = 129;
            label16.ForeColor = Color.Red;
            // 
            // tb_url
            // 
            tb_url.Location = new System.Drawing.Point(187, 16);
            tb_url.MaxLength = 100;
            tb_url.Name = "tb_url";
            tb_url.Size = new Size(243, 21);
            tb_url.TabIndex = 131;
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Location = new System.Drawing.Point(68, 19);
            label18.Name = "label18";
            label18.Size = new Size(119, 12);
            label18.TabIndex = 132;
            label18.Text = "积分系统url(WCF):";
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Location = new System.Drawing.Point(436, 19);
            label19.Name = "label19";
            label19.Size = new Size(89, 12);
            label19.TabIndex = 133;
            label19.Text = "";
            label19.ForeColor = Color.Red;
            // 
            // UIntergralPay
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(label5);
            Controls.Add(tb_account_no);
            Controls.Add(label1);
            Controls.Add(label19);
            Controls.Add(label18);
            Controls.Add(tb_url);
            Controls.Add(label16);
            Controls.Add(label15);
            Controls.Add(label14);
            Controls.Add(label13);
            Controls.Add(label12);
            Controls.Add(label9);
            Controls.Add(tb_sheetNo);
            Controls.Add(label6);
            Controls.Add(label10);
            Controls.Add(label11);
            Controls.Add(tb_posid);
            Controls.Add(tb_branchNo);
            Controls.Add(btn_pay);
            Controls.Add(tb_cardID);
            Controls.Add(label4);
            Controls.Add(tb_amount);
            Controls.Add(label3);
            Controls.Add(tb_needIntegral);
            Controls.Add(label2);
            Name = "UIntergralPay";
            Size = new Size(658, 354);
            ResumeLayout(false);
            PerformLayout();

        }

        private IContainer components;
        private Label label19;
        private Label label18;
        private TextBox tb_url;
        private Label label16;
        private Label label15;
        private Label label14;
        private Label label13;
        private Label label12;
        private Label label9;
        private TextBox tb_sheetNo;
        private Label label6;
        private Label label10;
        private Label label11;
        /// <summary>
        /// MaxLength caps typing at two characters; ParameterValide only checks that the box is
        /// non-empty.
        /// </summary>
        private TextBox tb_posid;
        private TextBox tb_branchNo;
        private Button btn_pay;
        private TextBox tb_cardID;
        private Label label4;
        private TextBox tb_amount;
        private Label label3;
        private TextBox tb_needIntegral;
        private Label label2;
        /// <summary>
        /// When left blank, the click handler overwrites this box with the card number before
        /// sending.
        /// </summary>
        private TextBox tb_account_no;
        private Label label1;
        private Label label5;
    }
}
