/*
 * Loads the NaHuaSuan settings record through NaHuaSuanHelper into this panel when the panel is
 * built, and saves a new record when the save button is clicked. Loading fills the encoding list
 * first, then copies the record into the boxes only if a central address is stored. Saving takes
 * both service addresses from the system options named MiddleWare and MiddleWareOut, asks for
 * confirmation when they differ from the shown addresses, appends "/Middle" and takes the rest
 * from the boxes. The branch check box enables the button that opens the branch download form.
 */
using System;
using System.Linq;
using System.Text;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using Ixdenex.MiddleWare.Business;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.NHS
{
    /// <summary>
    /// Settings panel that loads stored integration settings into its fields and writes them back
    /// on save after comparing addresses with the system options.
    /// </summary>
    public class UBaseSet : UserControl
    {
        public UBaseSet()
        {
            InitializeComponent();
            string errMsg = "";
            try
            {

                // Lists every encoding the runtime knows; HeaderName serves as both display text
                // and value, so SelectedValue is a name string that Encoding.GetEncoding resolves
                // again on save.
                cmb_encoder.DataSource = Encoding.GetEncodings();
                cmb_encoder.DisplayMember = "HeaderName";
                cmb_encoder.ValueMember = "HeaderName";
                // Sets a default before loading, so a blank or failed load still leaves an
                // encoding selected and saving can resolve it by name.
                cmb_encoder.SelectedValue = "UTF-8";

                NaHuaSuanSettingInfo info;
                // On false the helper's message is shown and the boxes keep their designer values
                // with UTF-8 selected; info is not read in that branch.
                if (NaHuaSuanHelper._NaHuaSuanHelper.GetDatabaseSettingInfo(out info, ref errMsg))
                {
                    // Fields are filled only when a central address was stored; an empty record
                    // leaves every box blank but still applies the branch flag below.
                    if (!string.IsNullOrEmpty(info.MiddleWareUrl))
                    {
                        cb_OpenBranch.Checked = info.IsOpenBranch;
                        // If the stored encoding name is not in the list, the drop-down list
                        // rejects it and the selection is left as set before.
                        cmb_encoder.SelectedValue = info.Encoding.HeaderName;
                        tb_key.Text = info.Key;
                        tb_mch_id.Text = info.MerchantId;
                        tb_syncUrl.Text = info.SyncUrl;
                        tb_submitUrl.Text = info.MainUrl;
                        tb_shopID.Text = info.ShopID;
                        tb_shopName.Text = info.ShopName;
                        tb_shopKey.Text = info.ShopKey;
                        if (!string.IsNullOrEmpty(info.MiddleWareUrl))
                        {
                            tb_MiddleWareUrl.Text = info.MiddleWareUrl;
                        }
                        // An empty stored branch address leaves the branch box with its designer
                        // text, which is empty.
                        if (!string.IsNullOrEmpty(info.BranchMiddleWareUrl))
                        {
                            tb_BranchMidderWareUrl.Text = info.BranchMiddleWareUrl;
                        }
                    }
                    // The button's enabled state is tied to the check box here and in the click
                    // handler, since the designer starts it disabled.
                    cb_OpenBranch.Checked = info.IsOpenBranch;
                    btn_selectBranch.Enabled = info.IsOpenBranch;
                }
                else
                {
                    // Shown when loading fails; the constructor still finishes and the panel
                    // opens.
                    MessageBox.Show(errMsg);
                }



            }
            catch (Exception e)
            {
                // Any exception while loading, such as a stored record whose Encoding is null,
                // stops filling the remaining boxes and shows the full exception text.
                MessageBox.Show("数据库转换出错，请联系管理员" + e.ToString());
            }
        }

        private void btn_enter_Click(object sender, EventArgs e)
        {
            try
            { 
                 // Both addresses come from system options, not from the text boxes, which are
                 // disabled; the boxes only serve as a comparison against what is saved.
                 string middleWareUrl = GlobalHelper._Global.GetSysOptionValue("MiddleWare", "");                
                string branchMiddleWareUrl = GlobalHelper._Global.GetSysOptionValue("MiddleWareOut", "");

                // An empty MiddleWare option stops the save before any prompt, so nothing is
                // written.
                if (string.IsNullOrEmpty(middleWareUrl))
                {
                    MessageBox.Show("请配置中间服务地址");
                    return;
                }

                // An empty text box passes this check, because every string contains the empty
                // string; the prompt appears only when the typed text is not a substring of the
                // system option.
                if (!middleWareUrl.Contains(tb_MiddleWareUrl.Text))
                {
                    if (MessageBox.Show("中心地址：" + middleWareUrl + "，与您输入的地址不匹配，是否继续?", "提示", MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        return;
                    }
                }


                if (cb_OpenBranch.Checked)
                {
                    // The branch address is required only when branches are switched on; otherwise
                    // an empty option is accepted and saved as "/Middle".
                    if (string.IsNullOrEmpty(branchMiddleWareUrl))
                    {
                        MessageBox.Show("请配置中间服务地址");
                        return;
                    }

                    if (!branchMiddleWareUrl.Contains(tb_BranchMidderWareUrl.Text))
                    {
                        if (MessageBox.Show("门店地址：" + branchMiddleWareUrl + "，与您输入的地址不匹配，是否继续?", "提示", MessageBoxButtons.YesNo) == DialogResult.No)
                        {
                            return;
                        }
                    }
                }


                branchMiddleWareUrl = branchMiddleWareUrl.Replace("http://", "");
                // A new record is built each time, so nothing from the loaded record carries over;
                // Version is always "5.1", and an encoding name that GetEncoding cannot resolve
                // throws, reaching the catch below before anything is saved.
                NaHuaSuanSettingInfo info = new NaHuaSuanSettingInfo()
                {
                    BranchMiddleWareUrl = branchMiddleWareUrl + "/Middle",

                    MiddleWareUrl = middleWareUrl + "/Middle",
                    IsOpenBranch = cb_OpenBranch.Checked,
                    Version = "5.1",
                    Encoding = System.Text.Encoding.GetEncoding(cmb_encoder.SelectedValue.ToString()),
                    Key = tb_key.Text,
                    MerchantId = tb_mch_id.Text,
                    MainUrl = tb_submitUrl.Text,
                    SyncUrl = tb_syncUrl.Text,
                    ShopID = tb_shopID.Text,
                    ShopName = tb_shopName.Text,
                    ShopKey = tb_shopKey.Text,
                };
                string errMsg = "";
                if (NaHuaSuanHelper._NaHuaSuanHelper.SaveSetting(info, ref errMsg))
                {
                    // Setting the form's result closes a modal host form; the message box below
                    // still shows errMsg whether saving succeeded or failed.
                    FindForm().DialogResult = DialogResult.OK;
                }
                MessageBox.Show(errMsg);
            }
            catch (Exception ex) { MessageBox.Show(ex.ToString()); }
        }

        /// <summary>
        /// Wired to the check box's Click event, not CheckedChanged, so setting Checked in code
        /// does not run it.
        /// </summary>
        private void cb_OpenBranch_CheckedChanged(object sender, EventArgs e)
        {
            // Runs after the click has already toggled Checked, so the button follows the new
            // state.
            btn_selectBranch.Enabled = cb_OpenBranch.Checked;
        }

        private void btn_selectBranch_Click(object sender, EventArgs e)
        {
            // Guards against opening branch selection while branches are off, even if the button
            // was left enabled.
            if (cb_OpenBranch.Checked)
            {
                // The form is told which tool it serves through OpenToolType.NaHuaSuan; ShowDialog
                // blocks until it closes, its result is ignored and this panel's boxes are not
                // reloaded afterwards.
                FrmBranchDownData frmTBD = new FrmBranchDownData(OpenToolType.NaHuaSuan);
                frmTBD.StartPosition = FormStartPosition.CenterScreen;
                
                frmTBD.ShowDialog();
            }
        }

        /// <summary>
        /// Disposes the components container only on an explicit dispose; it stays null here
        /// because InitializeComponent never assigns it, so the check skips it.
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
        /// Builds and places every control between SuspendLayout and ResumeLayout so layout runs
        /// once; the two address boxes are created disabled, the encoding list accepts only listed
        /// items, the branch button starts disabled, and the check box's Click, not CheckedChanged,
        /// is wired to the branch handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.tb_shopKey = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tb_shopName = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tb_shopID = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tb_syncUrl = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cmb_encoder = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label23 = new System.Windows.Forms.Label();
            this.cb_OpenBranch = new System.Windows.Forms.CheckBox();
            this.btn_selectBranch = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.tb_submitUrl = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.tb_key = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.tb_mch_id = new System.Windows.Forms.TextBox();
            this.btn_enter = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.tb_MiddleWareUrl = new System.Windows.Forms.MaskedTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.tb_BranchMidderWareUrl = new System.Windows.Forms.MaskedTextBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tb_shopKey
            // 
            this.tb_shopKey.Location = new System.Drawing.Point(110, 366);
            this.tb_shopKey.Name = "tb_shopKey";
            this.tb_shopKey.Size = new System.Drawing.Size(256, 21);
            this.tb_shopKey.TabIndex = 160;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(57, 369);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(47, 12);
            this.label10.TabIndex = 159;
            this.label10.Text = "门店密钥：";
            // 
            // tb_shopName
            // 
            this.tb_shopName.Location = new System.Drawing.Point(110, 339);
            this.tb_shopName.Name = "tb_shopName";
            this.tb_shopName.Size = new System.Drawing.Size(256, 21);
            this.tb_shopName.TabIndex = 158;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(50, 342);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 157;
            this.label6.Text = "门店名称：";
            // 
            // tb_shopID
            // 
            this.tb_shopID.Location = new System.Drawing.Point(110, 312);
            this.tb_shopID.Name = "tb_shopID";
            this.tb_shopID.Size = new System.Drawing.Size(256, 21);
            this.tb_shopID.TabIndex = 156;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(62, 315);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 155;
            this.label4.Text = "门店ID：";
            // 
            // tb_syncUrl
            // 
            this.tb_syncUrl.Location = new System.Drawing.Point(110, 285);
            this.tb_syncUrl.Name = "tb_syncUrl";
            this.tb_syncUrl.Size = new System.Drawing.Size(256, 21);
            this.tb_syncUrl.TabIndex = 154;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(26, 288);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 12);
            this.label5.TabIndex = 153;
            this.label5.Text = "同步地址：";
            // 
            // cmb_encoder
            // 
            this.cmb_encoder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_encoder.FormattingEnabled = true;
            this.cmb_encoder.Location = new System.Drawing.Point(110, 259);
            this.cmb_encoder.Name = "cmb_encoder";
            this.cmb_encoder.Size = new System.Drawing.Size(256, 20);
            this.cmb_encoder.TabIndex = 152;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.tb_BranchMidderWareUrl);
            this.groupBox1.Controls.Add(this.label23);
            this.groupBox1.Controls.Add(this.cb_OpenBranch);
            this.groupBox1.Controls.Add(this.btn_selectBranch);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox1.Location = new System.Drawing.Point(9, 44);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(889, 119);
            this.groupBox1.TabIndex = 151;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "门店设置";
            // 
            // label23
            // 
            this.label23.ForeColor = System.Drawing.Color.Blue;
            this.label23.Location = new System.Drawing.Point(252, 90);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(210, 17);
            this.label23.TabIndex = 37;
            this.label23.Text = "选择门店后下载门店数据";
            // 
            // cb_OpenBranch
            // 
            this.cb_OpenBranch.AutoSize = true;
            this.cb_OpenBranch.Location = new System.Drawing.Point(101, 28);
            this.cb_OpenBranch.Name = "cb_OpenBranch";
            this.cb_OpenBranch.Size = new System.Drawing.Size(240, 16);
            this.cb_OpenBranch.TabIndex = 2;
            this.cb_OpenBranch.Text = "开启门店";
            this.cb_OpenBranch.UseVisualStyleBackColor = true;
            this.cb_OpenBranch.Click += new System.EventHandler(this.cb_OpenBranch_CheckedChanged);
            // 
            // btn_selectBranch
            // 
            this.btn_selectBranch.Enabled = false;
            this.btn_selectBranch.Location = new System.Drawing.Point(101, 85);
            this.btn_selectBranch.Name = "btn_selectBranch";
            this.btn_selectBranch.Size = new System.Drawing.Size(145, 23);
            this.btn_selectBranch.TabIndex = 36;
            this.btn_selectBranch.Text = "选择门店";
            this.btn_selectBranch.UseVisualStyleBackColor = true;
            this.btn_selectBranch.Click += new System.EventHandler(this.btn_selectBranch_Click);
            // 
            // label9
            // 
            this.label9.ForeColor = System.Drawing.Color.Blue;
            this.label9.Location = new System.Drawing.Point(361, 29);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(210, 17);
            this.label9.TabIndex = 12;
            this.label9.Text = "勾选后可选择门店";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(51, 262);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(53, 12);
            this.label21.TabIndex = 150;
            this.label21.Text = "编码：";
            // 
            // tb_submitUrl
            // 
            this.tb_submitUrl.Location = new System.Drawing.Point(110, 232);
            this.tb_submitUrl.Name = "tb_submitUrl";
            this.tb_submitUrl.Size = new System.Drawing.Size(256, 21);
            this.tb_submitUrl.TabIndex = 149;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(28, 235);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(77, 12);
            this.label15.TabIndex = 148;
            this.label15.Text = "提交地址：";
            // 
            // tb_key
            // 
            this.tb_key.Location = new System.Drawing.Point(110, 204);
            this.tb_key.Name = "tb_key";
            this.tb_key.Size = new System.Drawing.Size(256, 21);
            this.tb_key.TabIndex = 147;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(56, 207);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(47, 12);
            this.label12.TabIndex = 146;
            this.label12.Text = "密钥：";
            // 
            // tb_mch_id
            // 
            this.tb_mch_id.Location = new System.Drawing.Point(110, 173);
            this.tb_mch_id.Name = "tb_mch_id";
            this.tb_mch_id.Size = new System.Drawing.Size(256, 21);
            this.tb_mch_id.TabIndex = 145;
            // 
            // btn_enter
            // 
            this.btn_enter.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_enter.Location = new System.Drawing.Point(246, 393);
            this.btn_enter.Name = "btn_enter";
            this.btn_enter.Size = new System.Drawing.Size(118, 40);
            this.btn_enter.TabIndex = 144;
            this.btn_enter.Text = "保存";
            this.btn_enter.UseVisualStyleBackColor = true;
            this.btn_enter.Click += new System.EventHandler(this.btn_enter_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(52, 182);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 143;
            this.label3.Text = "商户号：";
            // 
            // tb_MiddleWareUrl
            // 
            this.tb_MiddleWareUrl.Enabled = false;
            this.tb_MiddleWareUrl.Location = new System.Drawing.Point(110, 14);
            this.tb_MiddleWareUrl.Name = "tb_MiddleWareUrl";
            this.tb_MiddleWareUrl.Size = new System.Drawing.Size(196, 21);
            this.tb_MiddleWareUrl.TabIndex = 174;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(40, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 172;
            this.label1.Text = "中心地址：";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Location = new System.Drawing.Point(312, 18);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(383, 12);
            this.label7.TabIndex = 173;
            this.label7.Text = "请输入中心服务地址";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Location = new System.Drawing.Point(301, 56);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(407, 12);
            this.label8.TabIndex = 106;
            this.label8.Text = "请输入门店服务地址";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 56);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(89, 12);
            this.label13.TabIndex = 104;
            this.label13.Text = "门店地址：";
            // 
            // tb_BranchMidderWareUrl
            // 
            this.tb_BranchMidderWareUrl.Enabled = false;
            this.tb_BranchMidderWareUrl.Location = new System.Drawing.Point(101, 53);
            this.tb_BranchMidderWareUrl.Name = "tb_BranchMidderWareUrl";
            this.tb_BranchMidderWareUrl.Size = new System.Drawing.Size(194, 21);
            this.tb_BranchMidderWareUrl.TabIndex = 105;
            // 
            // UBaseSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tb_MiddleWareUrl);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tb_shopKey);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.tb_shopName);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tb_shopID);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tb_syncUrl);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cmb_encoder);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.tb_submitUrl);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.tb_key);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.tb_mch_id);
            this.Controls.Add(this.btn_enter);
            this.Controls.Add(this.label3);
            this.Name = "UBaseSet";
            this.Size = new System.Drawing.Size(901, 498);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox tb_shopKey;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox tb_shopName;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tb_shopID;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tb_syncUrl;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Holds the EncodingInfo items bound in the constructor; its SelectedValue is an encoding
        /// header name.
        /// </summary>
        private System.Windows.Forms.ComboBox cmb_encoder;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.CheckBox cb_OpenBranch;
        private System.Windows.Forms.Button btn_selectBranch;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox tb_submitUrl;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox tb_key;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox tb_mch_id;
        private System.Windows.Forms.Button btn_enter;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.MaskedTextBox tb_MiddleWareUrl;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.MaskedTextBox tb_BranchMidderWareUrl;

    }
}
