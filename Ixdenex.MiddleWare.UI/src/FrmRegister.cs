/*
 * Runs the software registration dialog. Before the dialog is shown, the caller fills SerialNo,
 * MainSerialNo, RegisterNo and Rights. On load, the form lists the features that Rights enables,
 * adds a four-digit hex form of Rights to the serial, and decodes the tail of the register code
 * into a second feature list. The Register buttons check codes through GlobalHelper._Global, which
 * reports each failure through the shared GlobalHelper._GlobalMsg. They then store the codes with
 * ProductUtility.ValueAddSoftSaveRegister and close with OK, leaving the final serial and code in
 * SerialNo and RegisterNo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Tiger.Utility.Product;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.UI
{
    /// <summary>
    /// Builds on FrmNewBase, which supplies the BtnCloseVisible, BtnHelpVisible, BtnMinVisible and
    /// TsbVisible properties set at the end of InitializeComponent.
    /// </summary>
    public class FrmRegister : FrmNewBase
    {

        /// <summary>
        /// Must be set before the form loads, because FrmRegister_Load appends "@" and four hex
        /// digits to it. btn_enter_Click then replaces it with the trimmed text of the read-only
        /// serial box.
        /// </summary>
        public string SerialNo { get; set; }
        /// <summary>
        /// Copied into the self-service serial box on load, and only when Rights is non-empty.
        /// </summary>
        public string MainSerialNo { get; set; }
        /// <summary>
        /// Shown in the code box on load, where a value of 20 or more characters also has its last
        /// four characters decoded. A successful Register replaces it with the trimmed input.
        /// </summary>
        public string RegisterNo { get; set; }
        /// <summary>
        /// A flag string in which position i being '1' turns on feature i of GetRightDescrption.
        /// Load pads it to 16 characters with '0'.
        /// </summary>
        public string Rights { get; set; }

        public FrmRegister()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Steps run in this order: both boxes filled, pair validated, values stored, user
        /// confirms, code saved, then close with OK. Every early return leaves the dialog open with
        /// its DialogResult unchanged.
        /// </summary>
        private void btn_enter_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(tb_serialNo.Text))
            {
                MessageBox.Show("请输入合作商编号");
                return;
            }

            if (string.IsNullOrEmpty(tb_registerNo.Text))
            {
                MessageBox.Show("请输入合作商编号");
                return;
            }


            // The untrimmed box text is checked, while the trimmed text is what gets stored in
            // SerialNo and RegisterNo below.
            if (!GlobalHelper._Global.CheckSerailRegister(tb_serialNo.Text, tb_registerNo.Text, ref GlobalHelper._GlobalMsg))
            {
                // The failed check call filled _GlobalMsg through its ref parameter, so this shows
                // the reason that call gave.
                MessageBox.Show(GlobalHelper._GlobalMsg.ToString());
                return;
            }

            SerialNo = tb_serialNo.Text.Trim();
            RegisterNo = tb_registerNo.Text.Trim();

            // The code is saved only once the user confirms, and the dialog closes with OK even
            // though the result of the save is not checked.
            if (MessageBox.Show("本次注册可以免费使用一年，确认注册吗？", "注册确认", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // The key "ValueAddSoft" keeps the base code apart from the "SelfPosTiger",
                // "SelfPosAlipay" and "SelfPosWechat" keys that the self-service button passes to
                // the same save call.
                ProductUtility.ValueAddSoftSaveRegister(GlobalHelper._Global.GetDBHelper(), GlobalHelper._Global._MiddleWareArgs.Product.ProductType, "ValueAddSoft", RegisterNo);
            }
            else
            {
                return;
            }


            // Setting DialogResult before Close is what lets a ShowDialog caller see OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // Cancel closes with No instead of Cancel, so callers should test for OK rather than
            // for Cancel.
            DialogResult = DialogResult.No;
            Close();
        }

        /// <summary>
        /// 格式化软件授权信息
        /// </summary>
        /// <param name="rights"></param>
        /// <returns></returns>
        private string GetRightDescrption(string rights)
        {
            // Reads fixed positions 0 to 15, each naming one feature, and ignores anything past
            // position 15. A string shorter than 16 characters makes Substring throw
            // ArgumentOutOfRangeException, which is why both callers pass padded or 16-digit
            // strings.
            StringBuilder sb = new StringBuilder();
            // Only the exact character "1" turns a feature on; '0' or any other character leaves
            // it out.
            if (rights.Substring(0, 1) == "1")
                sb.Append("语音播报;");

            if (rights.Substring(1, 1) == "1")
                sb.Append("票据打印;");

            if (rights.Substring(2, 1) == "1")
                sb.Append("品牌打印;");

            if (rights.Substring(3, 1) == "1")
                sb.Append("商标打印;");

            if (rights.Substring(4, 1) == "1")
                sb.Append("微店;");

            if (rights.Substring(5, 1) == "1")
                sb.Append("超市巡店模式;");

            if (rights.Substring(6, 1) == "1")
                sb.Append("当地特色模式;");

            if (rights.Substring(7, 1) == "1")
                sb.Append("多仓库模式;");

            if (rights.Substring(8, 1) == "1")
                sb.Append("顾客管理;");

            if (rights.Substring(9, 1) == "1")
                sb.Append("供应商管理;");

            if (rights.Substring(10, 1) == "1")
                sb.Append("对账中心;");

            if (rights.Substring(11, 1) == "1")
                sb.Append("价签管理;");

            if (rights.Substring(12, 1) == "1")
                sb.Append("小票打印;");

            if (rights.Substring(13, 1) == "1")
                sb.Append("小票打印格式;");

            if (rights.Substring(14, 1) == "1")
                sb.Append("进出口;");

            if (rights.Substring(15, 1) == "1")
                sb.Append("自助收银;");

            // Every entry ends in a one-character ';', so cutting 2 characters also drops the last
            // character of the final name; with no flag set the text is "无".
            if (sb.Length > 0)
                sb.Length = sb.Length - 2;
            else sb.Append("无");

            return sb.ToString();
        }

        /// <summary>
        /// Runs once per load. Any exception stops the remaining steps and is reported, so fields
        /// set before the failure keep their new values.
        /// </summary>
        private void FrmRegister_Load(object sender, EventArgs e)
        {
            try
            {
                // The self-checkout tab is taken out of the tab control on every load, so only the
                // base tab is shown.
                tabControl1.TabPages.Remove(tab_selfpos);
                // Padding to 16 with '0' lets GetRightDescrption read positions 0 to 15 without
                // going out of range; a null Rights throws here and ends up in the catch.
                Rights = Rights.PadRight(16, '0');

                if (!string.IsNullOrEmpty(Rights))
                {
                    lblRegisteredFunctions.Text = GetRightDescrption(Rights);
                    // The self-service serial box is filled here even though the tab holding it
                    // was just removed.
                    tb_selfSerialNo.Text = MainSerialNo;
                    // The first 16 chars of Rights are read as a binary number and shown as 4
                    // uppercase hex digits after "@"; e.g. "1100000000000001" is 0xC001, so the
                    // serial becomes "SerialNo@C001". A character other than '0' or '1' makes
                    // Convert.ToInt32 throw, which the catch below reports.
                    SerialNo = SerialNo + "@" + Convert.ToString(Convert.ToInt32(Rights.Substring(0, 16), 2), 16).PadLeft(4, '0').ToUpper();
                    // The serial box is read-only, so this suffixed serial is exactly what
                    // btn_enter_Click validates and stores.
                    tb_serialNo.Text = SerialNo;
                    tb_registerNo.Text = RegisterNo;
                }

                // A null RegisterNo throws here and is reported by the catch. A code shorter than
                // 20 characters skips the decoding.
                if (RegisterNo.Length >= 20)
                {
                    // The last 4 characters of a code of 20 or more characters are read as hex and
                    // expanded to a 16-char bit string, the same layout GetRightDescrption reads;
                    // e.g. "C001" gives "1100000000000001". Shorter codes leave label4 empty.
                    string rg = Convert.ToString(Convert.ToInt32(RegisterNo.Substring(RegisterNo.Length - 4, 4), 16), 2).PadLeft(16, '0');
                    label4.Text = GetRightDescrption(rg);
                }
            }
            catch (Exception error)
            {
                // error.ToString() includes the exception type and stack trace, not only the
                // message.
                MessageBox.Show("授权窗口发生错误，" + error.ToString());
            }
        }

        private void FrmRegister_KeyUp(object sender, KeyEventArgs e)
        {
        }


        /// <summary>
        /// 自助机注册处理事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_selfEnter_Click(object sender, EventArgs e)
        {
            // This box is read-only and filled from MainSerialNo on load, so it is empty only when
            // that property was empty or Rights was empty.
            if (string.IsNullOrEmpty(tb_selfSerialNo.Text))
            {
                MessageBox.Show("请输入合作商编号");
                return;
            }

            #region 检查是否输入了授权码，且存在授权码才写入

            // An empty field means that channel is skipped, so at least one of the three codes has
            // to be filled in.
            if (string.IsNullOrEmpty(tb_selfTigerRegeditNo.Text) && string.IsNullOrEmpty(tb_selfWechatRegeditNo.Text) && string.IsNullOrEmpty(tb_selfAlipayRegeditNo.Text))
            { MessageBox.Show("请至少输入一个授权号"); return; }

            #endregion

            #region 验证并保存授权码

            // Each filled code is checked and saved in the order Tiger, Alipay, WeChat. The first
            // failure stops the rest, but codes saved before it stay saved.
            if (!string.IsNullOrEmpty(tb_selfTigerRegeditNo.Text))
            {
                // All three checks pair the same serial with a different code and reuse
                // _GlobalMsg, so the message shown is from the check that just failed.
                if (!GlobalHelper._Global.CheckSerailRegisterBySelfPos(tb_selfSerialNo.Text, tb_selfTigerRegeditNo.Text, ref GlobalHelper._GlobalMsg))
                {
                    MessageBox.Show(GlobalHelper._GlobalMsg.ToString());
                    return;
                }

                // Unlike the base Register button, this handler tests the save result and stops at
                // the first save that fails.
                if (!ProductUtility.ValueAddSoftSaveRegister(GlobalHelper._Global.GetDBHelper(), GlobalHelper._Global._MiddleWareArgs.Product.ProductType, "SelfPosTiger", tb_selfTigerRegeditNo.Text))
                {
                    MessageBox.Show("Tiger授权号保存失败");
                    return;
                }
            }

            if (!string.IsNullOrEmpty(tb_selfAlipayRegeditNo.Text))
            {
                if (!GlobalHelper._Global.CheckSerailRegisterBySelfPos(tb_selfSerialNo.Text, tb_selfAlipayRegeditNo.Text, ref GlobalHelper._GlobalMsg))
                {
                    MessageBox.Show(GlobalHelper._GlobalMsg.ToString());
                    return;
                }

                if (!ProductUtility.ValueAddSoftSaveRegister(GlobalHelper._Global.GetDBHelper(), GlobalHelper._Global._MiddleWareArgs.Product.ProductType, "SelfPosAlipay", tb_selfAlipayRegeditNo.Text))
                {
                    MessageBox.Show("支付宝授权号保存失败");
                    return;
                }
            }

            if (!string.IsNullOrEmpty(tb_selfWechatRegeditNo.Text))
            {
                if (!GlobalHelper._Global.CheckSerailRegisterBySelfPos(tb_selfSerialNo.Text, tb_selfWechatRegeditNo.Text, ref GlobalHelper._GlobalMsg))
                {
                    MessageBox.Show(GlobalHelper._GlobalMsg.ToString());
                    return;
                }

                if (!ProductUtility.ValueAddSoftSaveRegister(GlobalHelper._Global.GetDBHelper(), GlobalHelper._Global._MiddleWareArgs.Product.ProductType, "SelfPosWechat", tb_selfWechatRegeditNo.Text))
                {
                    MessageBox.Show("微信授权号保存失败");
                    return;
                }
            }

            #endregion

            // Every code has already been saved by this point, so answering No only keeps the
            // dialog open and does not undo the saves.
            if (MessageBox.Show("本次注册可以免费使用一年，确认注册吗？", "注册确认", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // OK is returned only when every filled code both passed its check and was saved,
                // and the user confirmed.
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// The components container is released only on an explicit Dispose (disposing true); the
        /// base class then disposes the form and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two tab pages, the Base page holding the serial and code boxes and the
        /// Self-Service page holding the three payment code boxes. It hooks up the Register and
        /// Cancel handlers and the Load and KeyUp events. KeyPreview set to true makes the form see
        /// key events before the focused control does.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmRegister));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tab_base = new System.Windows.Forms.TabPage();
            this.tb_serialNo = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblRegisteredFunctions = new System.Windows.Forms.Label();
            this.tb_registerNo = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btn_enter = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.tab_selfpos = new System.Windows.Forms.TabPage();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.btn_selfEnter = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.tb_selfTigerRegeditNo = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tb_selfWechatRegeditNo = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tb_selfAlipayRegeditNo = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tb_selfSerialNo = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tab_base.SuspendLayout();
            this.tab_selfpos.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tab_base);
            this.tabControl1.Controls.Add(this.tab_selfpos);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.ItemSize = new System.Drawing.Size(60, 30);
            this.tabControl1.Location = new System.Drawing.Point(1, 30);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(620, 382);
            this.tabControl1.TabIndex = 19;
            // 
            // tab_base
            // 
            this.tab_base.BackColor = System.Drawing.Color.White;
            this.tab_base.Controls.Add(this.tb_serialNo);
            this.tab_base.Controls.Add(this.label4);
            this.tab_base.Controls.Add(this.label1);
            this.tab_base.Controls.Add(this.label5);
            this.tab_base.Controls.Add(this.label2);
            this.tab_base.Controls.Add(this.lblRegisteredFunctions);
            this.tab_base.Controls.Add(this.tb_registerNo);
            this.tab_base.Controls.Add(this.label3);
            this.tab_base.Controls.Add(this.btn_enter);
            this.tab_base.Controls.Add(this.btn_cancel);
            this.tab_base.Location = new System.Drawing.Point(4, 34);
            this.tab_base.Name = "tab_base";
            this.tab_base.Padding = new System.Windows.Forms.Padding(3);
            this.tab_base.Size = new System.Drawing.Size(612, 344);
            this.tab_base.TabIndex = 0;
            this.tab_base.Text = "基础授权";
            // 
            // tb_serialNo
            // 
            this.tb_serialNo.BackColor = System.Drawing.SystemColors.Window;
            this.tb_serialNo.Location = new System.Drawing.Point(97, 35);
            this.tb_serialNo.Name = "tb_serialNo";
            this.tb_serialNo.ReadOnly = true;
            this.tb_serialNo.Size = new System.Drawing.Size(238, 21);
            this.tb_serialNo.TabIndex = 20;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold);
            this.label4.ForeColor = System.Drawing.Color.Red;
            this.label4.Location = new System.Drawing.Point(95, 145);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(467, 47);
            this.label4.TabIndex = 27;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(50, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 12);
            this.label1.TabIndex = 19;
            this.label1.Text = "序列号：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(14, 147);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(83, 12);
            this.label5.TabIndex = 28;
            this.label5.Text = "授权码功能：";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(50, 120);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 12);
            this.label2.TabIndex = 21;
            this.label2.Text = "授权码：";
            // 
            // lblRegisteredFunctions
            // 
            this.lblRegisteredFunctions.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold);
            this.lblRegisteredFunctions.ForeColor = System.Drawing.Color.Red;
            this.lblRegisteredFunctions.Location = new System.Drawing.Point(95, 64);
            this.lblRegisteredFunctions.Name = "lblRegisteredFunctions";
            this.lblRegisteredFunctions.Size = new System.Drawing.Size(467, 47);
            this.lblRegisteredFunctions.TabIndex = 25;
            // 
            // tb_registerNo
            // 
            this.tb_registerNo.Location = new System.Drawing.Point(97, 117);
            this.tb_registerNo.Name = "tb_registerNo";
            this.tb_registerNo.Size = new System.Drawing.Size(238, 21);
            this.tb_registerNo.TabIndex = 22;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(14, 66);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(83, 12);
            this.label3.TabIndex = 26;
            this.label3.Text = "已注册功能：";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btn_enter
            // 
            this.btn_enter.Location = new System.Drawing.Point(52, 198);
            this.btn_enter.Name = "btn_enter";
            this.btn_enter.Size = new System.Drawing.Size(92, 42);
            this.btn_enter.TabIndex = 23;
            this.btn_enter.Text = "注册";
            this.btn_enter.UseVisualStyleBackColor = true;
            this.btn_enter.Click += new System.EventHandler(this.btn_enter_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(260, 198);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(92, 42);
            this.btn_cancel.TabIndex = 24;
            this.btn_cancel.Text = "取消";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // tab_selfpos
            // 
            this.tab_selfpos.BackColor = System.Drawing.Color.White;
            this.tab_selfpos.Controls.Add(this.label12);
            this.tab_selfpos.Controls.Add(this.label11);
            this.tab_selfpos.Controls.Add(this.label10);
            this.tab_selfpos.Controls.Add(this.btn_selfEnter);
            this.tab_selfpos.Controls.Add(this.button2);
            this.tab_selfpos.Controls.Add(this.tb_selfTigerRegeditNo);
            this.tab_selfpos.Controls.Add(this.label9);
            this.tab_selfpos.Controls.Add(this.tb_selfWechatRegeditNo);
            this.tab_selfpos.Controls.Add(this.label8);
            this.tab_selfpos.Controls.Add(this.tb_selfAlipayRegeditNo);
            this.tab_selfpos.Controls.Add(this.label7);
            this.tab_selfpos.Controls.Add(this.tb_selfSerialNo);
            this.tab_selfpos.Controls.Add(this.label6);
            this.tab_selfpos.Location = new System.Drawing.Point(4, 34);
            this.tab_selfpos.Name = "tab_selfpos";
            this.tab_selfpos.Padding = new System.Windows.Forms.Padding(3);
            this.tab_selfpos.Size = new System.Drawing.Size(614, 345);
            this.tab_selfpos.TabIndex = 1;
            this.tab_selfpos.Text = "自助机";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.ForeColor = System.Drawing.Color.Red;
            this.label12.Location = new System.Drawing.Point(402, 137);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(119, 12);
            this.label12.TabIndex = 33;
            this.label12.Text = "*不使用微信可不填写";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.ForeColor = System.Drawing.Color.Red;
            this.label11.Location = new System.Drawing.Point(402, 191);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(167, 12);
            this.label11.TabIndex = 32;
            this.label11.Text = "*不使用Tiger可不填写";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ForeColor = System.Drawing.Color.Red;
            this.label10.Location = new System.Drawing.Point(402, 85);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(167, 12);
            this.label10.TabIndex = 31;
            this.label10.Text = "*不使用支付宝可不填写";
            // 
            // btn_selfEnter
            // 
            this.btn_selfEnter.Location = new System.Drawing.Point(140, 267);
            this.btn_selfEnter.Name = "btn_selfEnter";
            this.btn_selfEnter.Size = new System.Drawing.Size(75, 23);
            this.btn_selfEnter.TabIndex = 29;
            this.btn_selfEnter.Text = "注册";
            this.btn_selfEnter.UseVisualStyleBackColor = true;
            this.btn_selfEnter.Click += new System.EventHandler(this.btn_selfEnter_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(348, 267);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 30;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // tb_selfTigerRegeditNo
            // 
            this.tb_selfTigerRegeditNo.BackColor = System.Drawing.SystemColors.Window;
            this.tb_selfTigerRegeditNo.Location = new System.Drawing.Point(158, 187);
            this.tb_selfTigerRegeditNo.Name = "tb_selfTigerRegeditNo";
            this.tb_selfTigerRegeditNo.Size = new System.Drawing.Size(238, 21);
            this.tb_selfTigerRegeditNo.TabIndex = 28;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(34, 191);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(119, 12);
            this.label9.TabIndex = 27;
            this.label9.Text = "Tiger授权号：";
            // 
            // tb_selfWechatRegeditNo
            // 
            this.tb_selfWechatRegeditNo.BackColor = System.Drawing.SystemColors.Window;
            this.tb_selfWechatRegeditNo.Location = new System.Drawing.Point(158, 132);
            this.tb_selfWechatRegeditNo.Name = "tb_selfWechatRegeditNo";
            this.tb_selfWechatRegeditNo.Size = new System.Drawing.Size(238, 21);
            this.tb_selfWechatRegeditNo.TabIndex = 26;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(34, 135);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(119, 12);
            this.label8.TabIndex = 25;
            this.label8.Text = "微信授权号：";
            // 
            // tb_selfAlipayRegeditNo
            // 
            this.tb_selfAlipayRegeditNo.BackColor = System.Drawing.SystemColors.Window;
            this.tb_selfAlipayRegeditNo.Location = new System.Drawing.Point(158, 81);
            this.tb_selfAlipayRegeditNo.Name = "tb_selfAlipayRegeditNo";
            this.tb_selfAlipayRegeditNo.Size = new System.Drawing.Size(238, 21);
            this.tb_selfAlipayRegeditNo.TabIndex = 24;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(22, 84);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(131, 12);
            this.label7.TabIndex = 23;
            this.label7.Text = "支付宝授权号：";
            // 
            // tb_selfSerialNo
            // 
            this.tb_selfSerialNo.BackColor = System.Drawing.SystemColors.Window;
            this.tb_selfSerialNo.Location = new System.Drawing.Point(158, 31);
            this.tb_selfSerialNo.Name = "tb_selfSerialNo";
            this.tb_selfSerialNo.ReadOnly = true;
            this.tb_selfSerialNo.Size = new System.Drawing.Size(238, 21);
            this.tb_selfSerialNo.TabIndex = 22;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(58, 34);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(83, 12);
            this.label6.TabIndex = 21;
            this.label6.Text = "合作商编号：";
            // 
            // FrmRegister
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BtnCloseVisible = true;
            this.BtnHelpVisible = true;
            this.BtnMinVisible = true;
            this.ClientSize = new System.Drawing.Size(622, 413);
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FrmRegister";
            this.Text = "软件注册";
            this.TopMost = false;
            this.TsbVisible = true;
            this.Load += new System.EventHandler(this.FrmRegister_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmRegister_KeyUp);
            this.Controls.SetChildIndex(this.tabControl1, 0);
            this.tabControl1.ResumeLayout(false);
            this.tab_base.ResumeLayout(false);
            this.tab_base.PerformLayout();
            this.tab_selfpos.ResumeLayout(false);
            this.tab_selfpos.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Holds non-control components created by the designer, and is released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tab_base;
        private System.Windows.Forms.TabPage tab_selfpos;
        /// <summary>
        /// Read-only; its text comes only from FrmRegister_Load.
        /// </summary>
        private System.Windows.Forms.TextBox tb_serialNo;
        /// <summary>
        /// Shows the features decoded from the last four hex digits of RegisterNo.
        /// </summary>
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Shows the features listed by the padded Rights string.
        /// </summary>
        private System.Windows.Forms.Label lblRegisteredFunctions;
        private System.Windows.Forms.TextBox tb_registerNo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btn_enter;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.Button btn_selfEnter;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.TextBox tb_selfTigerRegeditNo;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tb_selfWechatRegeditNo;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox tb_selfAlipayRegeditNo;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// Read-only; its text is MainSerialNo as set on load.
        /// </summary>
        private System.Windows.Forms.TextBox tb_selfSerialNo;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
    }
}
