/*
 * Edits and saves the cloud payment merchant settings. The constructor reads the stored
 * YunPaySettingInfo through YunPayHelper, copies it into the fields and picks the tab from the
 * stored access type. btn_enter_Click reads the middleware URLs from the global system options,
 * validates the selected tab's fields and the shared certificate fields, and may register a long
 * merchant id through RalriTixHelper. It then builds a new YunPaySettingInfo and saves it through
 * the same helper. Labels, control names and compared values all come from GetString by number, so
 * load and save agree on the access type only while both use the same number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Models.OpenToolInfo;

namespace Ixdenex.MiddleWare.UI.Action.YunPay
{
    /// <summary>
    /// Settings panel for the cloud payment channel. It loads the saved merchant data into the
    /// fields and, on confirm, checks them, optionally verifies the merchant and saves everything
    /// as one YunPaySettingInfo.
    /// </summary>
    public class UBaseSet : UserControl
    {
        /// <summary>
        /// Disposed in Dispose only when it is not null.
        /// </summary>
        private IContainer components = null;
        private GroupBox groupBox1;
        private Label label22;
        private CheckBox cb_OpenBranch;
        private Button btn_selectBranch;
        private Label label9;
        private Button btn_enter;
        /// <summary>
        /// Added to tabControl1 by InitializeComponent and detached again in the constructor.
        /// </summary>
        private TabPage tab_special;
        private TabPage tab_normal;
        private TabControl tabControl1;
        private TextBox tb_MerName;
        private Label label4;
        private TextBox tb_MerId;
        private Label label3;
        private TextBox tb_SubMerAbbr;
        private Label label11;
        private TextBox tb_SubMerName;
        private Label label5;
        private TextBox tb_SubMerId;
        private Label label6;
        private TextBox tb_SignCertPath;
        private Label label10;
        private TextBox tb_SignCertPwd;
        private Label label12;
        private Button btn_findSignCertPath;
        private TextBox tb_yunPayUrl;
        private Label label20;
        private TextBox tb_AccInsCode;
        private Label label21;
        private TextBox tb_MerCatCode;
        private Label label23;
        /// <summary>
        /// Disabled in InitializeComponent, so the user cannot type here. Its text is the designer
        /// default or the stored MiddleWareUrl.
        /// </summary>
        private MaskedTextBox tb_MiddleWareUrl;
        private Label label1;
        private Label label7;
        private Label label2;
        private Label label8;
        private MaskedTextBox tb_BranchMidderWareUrl;

        /// <summary>
        /// Fills the fields from the stored settings. If nothing is stored, the designer defaults
        /// stay in place.
        /// </summary>
        public UBaseSet()
        {
            // Must run first, because everything below reads or writes the controls it creates.
            InitializeComponent();
            // Passed by ref to GetDatabaseYunPayInfo and not read afterwards.
            string jsonPath = "";
            YunPaySettingInfo yunPaySetting;
            try
            {
                List<ListSource> lsItems = new List<ListSource>();
                // The sub-merchant tab is detached from the tab control here, so only the
                // direct-access tab is shown to the user.
                tabControl1.Controls.Remove(tab_special);
                // On a false return yunPaySetting is never read, so only the tab removal above has
                // taken effect.
                if (YunPayHelper._YunPayHelper.GetDatabaseYunPayInfo(out yunPaySetting, ref jsonPath))
                {
                    // Merchant fields are copied only when a middleware URL was saved. A record
                    // without one is treated as never configured.
                    if (!string.IsNullOrEmpty(yunPaySetting.MiddleWareUrl))
                    {
                        cb_OpenBranch.Checked = yunPaySetting.IsOpenBranch;
                        tb_AccInsCode.Text = yunPaySetting.AccInsCode;
                        tb_MerCatCode.Text = yunPaySetting.MerCatCode;
                        tb_MerId.Text = yunPaySetting.MerId;
                        tb_MerName.Text = yunPaySetting.MerName;
                        tb_SignCertPath.Text = yunPaySetting.SignCertPath;
                        tb_SignCertPwd.Text = yunPaySetting.SignCertPwd;
                        tb_SubMerAbbr.Text = yunPaySetting.SubMerAbbr;
                        tb_SubMerId.Text = yunPaySetting.SubMerId;
                        tb_SubMerName.Text = yunPaySetting.SubMerName;
                        // An empty stored address keeps the designer default text in the box.
                        if (!string.IsNullOrEmpty(yunPaySetting.YunPayUrl))
                        {
                            tb_yunPayUrl.Text = yunPaySetting.YunPayUrl;
                        }
                        string accessWay = yunPaySetting.AccessType;
                        // This must be the same string that btn_enter_Click writes to AccessType,
                        // or a saved direct-access setup reloads on the wrong tab.
                        if (accessWay == GetString(7806))
                        {
                            tabControl1.SelectedTab = tab_normal;
                        }
                        else
                        {
                            tabControl1.SelectedTab = tab_special;
                        }
                        if (!string.IsNullOrEmpty(yunPaySetting.MiddleWareUrl))
                        {
                            this.tb_MiddleWareUrl.Text = yunPaySetting.MiddleWareUrl;
                        }
                        // An empty stored branch URL keeps the designer default text in the box.
                        if (!string.IsNullOrEmpty(yunPaySetting.BranchMiddleWareUrl))
                        {
                            tb_BranchMidderWareUrl.Text = yunPaySetting.BranchMiddleWareUrl;
                        }
                    }
                    // These run even when the merchant fields were skipped above. The button state
                    // is set directly because CheckedChanged does not fire when the value is
                    // unchanged.
                    cb_OpenBranch.Checked = yunPaySetting.IsOpenBranch;
                    btn_selectBranch.Enabled = yunPaySetting.IsOpenBranch;
                }
            }
            catch (Exception ex)
            {
                // A load failure only shows a message. The panel stays usable with whatever fields
                // were already filled.
                MessageBox.Show(GetString(56328) + ex.ToString());
            }
        }

        /// <summary>
        /// Checks run in order and stop at the first failure. Nothing is saved unless every check
        /// passes and the user accepts each mismatch prompt.
        /// </summary>
        private void btn_enter_Click(object sender, EventArgs e)
        {
            string error = "";       // 错误信息
            string middleWareUrl;    // 中间件URL
            string branchMiderWare;  // 分公司中间件URL

            #region 数据合法性检查
            // The URLs that get saved come from the system options, not from the read-only text
            // boxes. The boxes only serve for the mismatch prompts below.
            middleWareUrl = GlobalHelper._Global.GetSysOptionValue(GetString(13250), "");
            // Read even when branch support is off, because the value is saved in either case.
            branchMiderWare = GlobalHelper._Global.GetSysOptionValue(GetString(13288), "");
            // Without a main middleware URL in the system options there is nothing to save, so the
            // click ends here.
            if (string.IsNullOrEmpty(middleWareUrl))
            {
                MessageBox.Show(GetString(56404));
                return;
            }
            // An empty text box always passes, because Contains("") is true. A mismatch only asks
            // the user, and answering Yes continues with the system option value.
            if (!middleWareUrl.Contains(this.tb_MiddleWareUrl.Text))
            {
                if (MessageBox.Show(GetString(56542) + middleWareUrl + GetString(56670), GetString(56702), MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }
            }

            // The branch URL must exist only when branch support is on. Otherwise an empty value
            // is still saved.
            if (this.cb_OpenBranch.Checked)
            {
                // Checked only when branch support is on.
                if (string.IsNullOrEmpty(branchMiderWare))
                {
                    MessageBox.Show(GetString(56714));
                    return;
                }
                // Same substring rule as the main URL, applied to the branch option value before
                // the string-table part is removed.
                if (!branchMiderWare.Contains(this.tb_BranchMidderWareUrl.Text))
                {
                    if (MessageBox.Show(GetString(56850) + branchMiderWare + GetString(56670), GetString(56702), MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        return;
                    }
                }
            }
            // This string is removed from the branch URL before saving. Line 223 then appends a
            // suffix, so the stored value ends the same way as MiddleWareUrl.
            branchMiderWare = branchMiderWare.Replace(GetString(56972), "");

            // Only the fields on the selected tab are required. Fields on the other tab are still
            // saved as they are, even if empty.
            if (this.tabControl1.SelectedTab == this.tab_normal)
            {
                // Both direct-access fields share one message, so the user is not told which one
                // is empty.
                if (string.IsNullOrEmpty(this.tb_MerId.Text))
                {
                    MessageBox.Show(GetString(170404));
                    return;
                }
                if (string.IsNullOrEmpty(this.tb_MerName.Text))
                {
                    MessageBox.Show(GetString(170404));
                    return;
                }
            }
            else
            {
                // All five sub-merchant checks share one message.
                if (string.IsNullOrEmpty(this.tb_MerCatCode.Text))
                {
                    MessageBox.Show(GetString(170436));
                    return;
                }
                if (string.IsNullOrEmpty(this.tb_SubMerId.Text))
                {
                    MessageBox.Show(GetString(170436));
                    return;
                }
                if (string.IsNullOrEmpty(this.tb_SubMerName.Text))
                {
                    MessageBox.Show(GetString(170436));
                    return;
                }
                if (string.IsNullOrEmpty(this.tb_SubMerAbbr.Text))
                {
                    MessageBox.Show(GetString(170436));
                    return;
                }
                if (string.IsNullOrEmpty(this.tb_AccInsCode.Text))
                {
                    MessageBox.Show(GetString(170436));
                    return;
                }
            }

            // The certificate path, its password and the service address are required for both
            // access types.
            if (string.IsNullOrEmpty(this.tb_SignCertPath.Text))
            {
                // IsNullOrEmpty lets whitespace-only text through. The same holds for the password
                // and address checks below.
                MessageBox.Show(GetString(170518));
                return;
            }
            if (string.IsNullOrEmpty(this.tb_SignCertPwd.Text))
            {
                MessageBox.Show(GetString(170518));
                return;
            }
            // The box starts with a designer default, so this fails only when the user has cleared
            // it.
            if (string.IsNullOrEmpty(this.tb_yunPayUrl.Text))
            {
                MessageBox.Show(GetString(170518));
                return;
            }

            // A merchant id longer than 14 characters is registered remotely before saving. If
            // that call fails, the save is aborted and the returned message is shown.
            if (tb_MerId.Text.Length > 14)
            {
                // The length is taken from the untrimmed text: a 15-character id triggers the
                // call, and a 14-character id skips it. The TLS flag comes from the global
                // middleware arguments.
                W82NewRetMsg w82 = GlobalHelper._Global.RalriTixHelper.AddAlipayOtherISVShopPayAuth(this.tb_MerId.Text, GlobalHelper._Global._MiddleWareArgs.HttpsTls);
                // A refusal aborts before anything is built or saved, and its message is appended
                // to a string-table prefix.
                if (!w82.State)
                {
                    MessageBox.Show(GetString(170562) + w82.Message);
                    return;
                }
            }
            #endregion

            YunPaySettingInfo setInfo = new YunPaySettingInfo();
            // Both URLs get the same string-table suffix. When branch support is off and the
            // branch option is empty, the stored branch URL is just that suffix.
            setInfo.BranchMiddleWareUrl = branchMiderWare + GetString(14336);
            setInfo.MiddleWareUrl = middleWareUrl + GetString(14336);
            setInfo.IsOpenBranch = this.cb_OpenBranch.Checked;
            // The access type is taken from the selected tab. It is the value that the constructor
            // compares when reloading.
            setInfo.AccessType = (this.tabControl1.SelectedTab == this.tab_normal) ? GetString(7806) : GetString(11268);
            // The fields of both tabs are copied whichever tab is selected, so values on the other
            // tab are stored unchecked.
            setInfo.AccInsCode = this.tb_AccInsCode.Text;
            setInfo.MerCatCode = this.tb_MerCatCode.Text;
            setInfo.MerId = this.tb_MerId.Text;
            setInfo.MerName = this.tb_MerName.Text;
            setInfo.SignCertPath = this.tb_SignCertPath.Text;
            setInfo.SignCertPwd = this.tb_SignCertPwd.Text;
            setInfo.SubMerAbbr = this.tb_SubMerAbbr.Text;
            setInfo.SubMerId = this.tb_SubMerId.Text;
            setInfo.SubMerName = this.tb_SubMerName.Text;
            setInfo.YunPayUrl = this.tb_yunPayUrl.Text;

            // On success the parent form's DialogResult is set to OK, which closes it when shown
            // modally. The error text is shown in both cases, so on success it carries the
            // helper's message.
            if (YunPayHelper._YunPayHelper.SaveYunPaySetting(setInfo, ref error))
            {
                this.FindForm().DialogResult = DialogResult.OK;
            }
            MessageBox.Show(error);
        }

        /*
         * 选择分公司数据
         */
        private void btn_selectBranch_Click(object sender, EventArgs e)
        {
            // This repeats the checkbox check, because the button state and the checkbox could
            // disagree after loading.
            if (this.cb_OpenBranch.Checked)
            {
                // Shown modally with the Yunpay tool type; this handler waits for it to close and
                // reads nothing back from it.
                FrmBranchDownData frm = new FrmBranchDownData(OpenToolType.Yunpay);
                frm.StartPosition = FormStartPosition.CenterScreen;
                frm.ShowDialog();
            }
        }

        /*
         *  打开分公司选项
         */
        private void cb_OpenBranch_CheckedChanged(object sender, EventArgs e)
        {
            // The branch data button is usable only while branch support is on.
            this.btn_selectBranch.Enabled = this.cb_OpenBranch.Checked;
        }

        /*
         * 选择证书路径
         */
        private void btn_findSignCertPath_Click(object sender, EventArgs e)
        {
            // Any exception from the dialog or the copy shows only its Message, and the path box
            // stays unchanged.
            try
            {
                OpenFileDialog fileDialog = new OpenFileDialog();
                // The file type filter comes from the string table.
                fileDialog.Filter = GetString(170610);
                // Cancelling leaves the current path as it is.
                if (fileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                // newPath receives the copy's location from the helper but is not used below.
                string newPath = "";
                string errorMsg = "";
                // The chosen certificate is copied next to the executable. The stored path is a
                // fixed string-table value rather than newPath, so the copy must land where that
                // value points.
                if (!FileHelper.CopyFileToStartPath(fileDialog.FileName, GetString(170656), ref newPath, ref errorMsg))
                {
                    MessageBox.Show(errorMsg);
                    return;
                }
                // tb_SignCertPath is read-only, so besides loading this is the only place its text
                // changes.
                this.tb_SignCertPath.Text = GetString(170694);
                MessageBox.Show(GetString(170744));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Lets the class call GetString(id) directly; every lookup goes through StringTable.
        /// </summary>
        private static string GetString(int id)
        {
            return StringTable.GetString(id);
        }

        /// <summary>
        /// Releases designer components before the base control disposes its children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose, not when called from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The base call disposes the child controls built in InitializeComponent.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds every control, taking names, texts and the button Tag from GetString. Layout is
        /// suspended on the containers until all children are added and resumed at the end.
        /// btn_selectBranch starts disabled, both middleware URL boxes are disabled, and the
        /// certificate path box is read-only.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.label22 = new Label();
            this.cb_OpenBranch = new CheckBox();
            this.btn_selectBranch = new Button();
            this.label9 = new Label();
            this.btn_enter = new Button();
            this.tab_special = new TabPage();
            this.tb_MerCatCode = new TextBox();
            this.label23 = new Label();
            this.tb_AccInsCode = new TextBox();
            this.label21 = new Label();
            this.tb_SubMerAbbr = new TextBox();
            this.label11 = new Label();
            this.tb_SubMerName = new TextBox();
            this.label5 = new Label();
            this.tb_SubMerId = new TextBox();
            this.label6 = new Label();
            this.tab_normal = new TabPage();
            this.tb_MerName = new TextBox();
            this.label4 = new Label();
            this.tb_MerId = new TextBox();
            this.label3 = new Label();
            this.tabControl1 = new TabControl();
            this.tb_SignCertPath = new TextBox();
            this.label10 = new Label();
            this.tb_SignCertPwd = new TextBox();
            this.label12 = new Label();
            this.btn_findSignCertPath = new Button();
            this.tb_yunPayUrl = new TextBox();
            this.label20 = new Label();
            this.tb_MiddleWareUrl = new MaskedTextBox();
            this.label1 = new Label();
            this.label7 = new Label();
            this.label2 = new Label();
            this.label8 = new Label();
            this.tb_BranchMidderWareUrl = new MaskedTextBox();
            this.groupBox1.SuspendLayout();
            this.tab_special.SuspendLayout();
            this.tab_normal.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.tb_BranchMidderWareUrl);
            this.groupBox1.Controls.Add(this.label22);
            this.groupBox1.Controls.Add(this.cb_OpenBranch);
            this.groupBox1.Controls.Add(this.btn_selectBranch);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.ForeColor = SystemColors.ControlText;
            this.groupBox1.Location = new Point(30, 44);
            this.groupBox1.Name = GetString(5936);
            this.groupBox1.Size = new Size(891, 130);
            this.groupBox1.TabIndex = 95;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = GetString(57188);
            // 
            // label22
            // 
            this.label22.ForeColor = Color.Blue;
            this.label22.Location = new Point(259, 97);
            this.label22.Name = GetString(23476);
            this.label22.Size = new Size(210, 17);
            this.label22.TabIndex = 35;
            this.label22.Text = GetString(78548);
            // 
            // cb_OpenBranch
            // 
            this.cb_OpenBranch.AutoSize = true;
            this.cb_OpenBranch.Location = new Point(110, 27);
            this.cb_OpenBranch.Name = GetString(57350);
            this.cb_OpenBranch.Size = new Size(228, 16);
            this.cb_OpenBranch.TabIndex = 2;
            this.cb_OpenBranch.Text = GetString(57380);
            this.cb_OpenBranch.UseVisualStyleBackColor = true;
            this.cb_OpenBranch.CheckedChanged += new EventHandler(this.cb_OpenBranch_CheckedChanged);
            // 
            // btn_selectBranch
            // 
            this.btn_selectBranch.Enabled = false;
            this.btn_selectBranch.Location = new Point(108, 91);
            this.btn_selectBranch.Name = GetString(57418);
            this.btn_selectBranch.Size = new Size(145, 23);
            this.btn_selectBranch.TabIndex = 34;
            this.btn_selectBranch.Text = GetString(57454);
            this.btn_selectBranch.UseVisualStyleBackColor = true;
            this.btn_selectBranch.Click += new EventHandler(this.btn_selectBranch_Click);
            // 
            // label9
            // 
            this.label9.ForeColor = Color.Blue;
            this.label9.Location = new Point(338, 28);
            this.label9.Name = GetString(6360);
            this.label9.Size = new Size(237, 17);
            this.label9.TabIndex = 12;
            this.label9.Text = GetString(57492);
            // 
            // btn_enter
            // 
            this.btn_enter.ForeColor = SystemColors.WindowText;
            this.btn_enter.Location = new Point(386, 452);
            this.btn_enter.Name = GetString(3072);
            this.btn_enter.Size = new Size(118, 40);
            this.btn_enter.TabIndex = 92;
            this.btn_enter.Text = GetString(170778);
            this.btn_enter.UseVisualStyleBackColor = true;
            this.btn_enter.Click += new EventHandler(this.btn_enter_Click);
            // 
            // tab_special
            // 
            this.tab_special.BackColor = Color.White;
            this.tab_special.Controls.Add(this.tb_MerCatCode);
            this.tab_special.Controls.Add(this.label23);
            this.tab_special.Controls.Add(this.tb_AccInsCode);
            this.tab_special.Controls.Add(this.label21);
            this.tab_special.Controls.Add(this.tb_SubMerAbbr);
            this.tab_special.Controls.Add(this.label11);
            this.tab_special.Controls.Add(this.tb_SubMerName);
            this.tab_special.Controls.Add(this.label5);
            this.tab_special.Controls.Add(this.tb_SubMerId);
            this.tab_special.Controls.Add(this.label6);
            this.tab_special.Location = new Point(4, 34);
            this.tab_special.Name = GetString(170792);
            this.tab_special.Padding = new Padding(3);
            this.tab_special.Size = new Size(887, 147);
            this.tab_special.TabIndex = 1;
            this.tab_special.Text = GetString(170818);
            // 
            // tb_MerCatCode
            // 
            this.tb_MerCatCode.Location = new Point(108, 120);
            this.tb_MerCatCode.Name = GetString(170848);
            this.tb_MerCatCode.Size = new Size(252, 21);
            this.tb_MerCatCode.TabIndex = 115;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new Point(49, 126);
            this.label23.Name = GetString(23274);
            this.label23.Size = new Size(53, 12);
            this.label23.TabIndex = 114;
            this.label23.Text = GetString(170878);
            // 
            // tb_AccInsCode
            // 
            this.tb_AccInsCode.Location = new Point(108, 5);
            this.tb_AccInsCode.Name = GetString(170890);
            this.tb_AccInsCode.Size = new Size(252, 21);
            this.tb_AccInsCode.TabIndex = 113;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new Point(26, 8);
            this.label21.Name = GetString(23458);
            this.label21.Size = new Size(77, 12);
            this.label21.TabIndex = 112;
            this.label21.Text = GetString(170920);
            // 
            // tb_SubMerAbbr
            // 
            this.tb_SubMerAbbr.Location = new Point(108, 93);
            this.tb_SubMerAbbr.Name = GetString(170936);
            this.tb_SubMerAbbr.Size = new Size(252, 21);
            this.tb_SubMerAbbr.TabIndex = 111;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new Point(25, 96);
            this.label11.Name = GetString(10238);
            this.label11.Size = new Size(77, 12);
            this.label11.TabIndex = 110;
            this.label11.Text = GetString(170966);
            // 
            // tb_SubMerName
            // 
            this.tb_SubMerName.Location = new Point(108, 62);
            this.tb_SubMerName.Name = GetString(170982);
            this.tb_SubMerName.Size = new Size(252, 21);
            this.tb_SubMerName.TabIndex = 109;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(28, 65);
            this.label5.Name = GetString(6780);
            this.label5.Size = new Size(77, 12);
            this.label5.TabIndex = 108;
            this.label5.Text = GetString(171012);
            // 
            // tb_SubMerId
            // 
            this.tb_SubMerId.Location = new Point(108, 32);
            this.tb_SubMerId.Name = GetString(171028);
            this.tb_SubMerId.Size = new Size(252, 21);
            this.tb_SubMerId.TabIndex = 107;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(26, 35);
            this.label6.Name = GetString(6746);
            this.label6.Size = new Size(77, 12);
            this.label6.TabIndex = 106;
            this.label6.Text = GetString(171054);
            // 
            // tab_normal
            // 
            this.tab_normal.BackColor = Color.White;
            this.tab_normal.Controls.Add(this.tb_MerName);
            this.tab_normal.Controls.Add(this.label4);
            this.tab_normal.Controls.Add(this.tb_MerId);
            this.tab_normal.Controls.Add(this.label3);
            this.tab_normal.Location = new Point(4, 34);
            this.tab_normal.Name = GetString(171070);
            this.tab_normal.Padding = new Padding(3);
            this.tab_normal.Size = new Size(887, 147);
            this.tab_normal.TabIndex = 0;
            this.tab_normal.Text = GetString(171094);
            // 
            // tb_MerName
            // 
            this.tb_MerName.Location = new Point(108, 65);
            this.tb_MerName.Name = GetString(171110);
            this.tb_MerName.Size = new Size(254, 21);
            this.tb_MerName.TabIndex = 103;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(51, 68);
            this.label4.Name = GetString(5970);
            this.label4.Size = new Size(53, 12);
            this.label4.TabIndex = 102;
            this.label4.Text = GetString(171134);
            // 
            // tb_MerId
            // 
            this.tb_MerId.Location = new Point(108, 22);
            this.tb_MerId.Name = GetString(171146);
            this.tb_MerId.Size = new Size(254, 21);
            this.tb_MerId.TabIndex = 101;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(50, 25);
            this.label3.Name = GetString(6046);
            this.label3.Size = new Size(53, 12);
            this.label3.TabIndex = 100;
            this.label3.Text = GetString(171166);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tab_normal);
            this.tabControl1.Controls.Add(this.tab_special);
            this.tabControl1.ItemSize = new Size(60, 30);
            this.tabControl1.Location = new Point(26, 180);
            this.tabControl1.Name = GetString(6218);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(895, 185);
            this.tabControl1.TabIndex = 108;
            // 
            // tb_SignCertPath
            // 
            this.tb_SignCertPath.Location = new Point(138, 402);
            this.tb_SignCertPath.Name = GetString(171178);
            this.tb_SignCertPath.ReadOnly = true;
            this.tb_SignCertPath.Size = new Size(202, 21);
            this.tb_SignCertPath.TabIndex = 110;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(58, 406);
            this.label10.Name = GetString(10312);
            this.label10.Size = new Size(77, 12);
            this.label10.TabIndex = 109;
            this.label10.Text = GetString(171212);
            // 
            // tb_SignCertPwd
            // 
            this.tb_SignCertPwd.Location = new Point(138, 429);
            this.tb_SignCertPwd.Name = GetString(171228);
            this.tb_SignCertPwd.Size = new Size(254, 21);
            this.tb_SignCertPwd.TabIndex = 112;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new Point(58, 432);
            this.label12.Name = GetString(10168);
            this.label12.Size = new Size(77, 12);
            this.label12.TabIndex = 111;
            this.label12.Text = GetString(171260);
            // 
            // btn_findSignCertPath
            // 
            this.btn_findSignCertPath.Location = new Point(346, 400);
            this.btn_findSignCertPath.Name = GetString(171276);
            this.btn_findSignCertPath.Size = new Size(46, 23);
            this.btn_findSignCertPath.TabIndex = 113;
            this.btn_findSignCertPath.Tag = GetString(171320);
            this.btn_findSignCertPath.Text = GetString(28362);
            this.btn_findSignCertPath.UseVisualStyleBackColor = true;
            this.btn_findSignCertPath.Click += new EventHandler(this.btn_findSignCertPath_Click);
            // 
            // tb_yunPayUrl
            // 
            this.tb_yunPayUrl.Location = new Point(138, 372);
            this.tb_yunPayUrl.Name = GetString(171348);
            this.tb_yunPayUrl.Size = new Size(254, 21);
            this.tb_yunPayUrl.TabIndex = 124;
            this.tb_yunPayUrl.Text = GetString(171376);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new Point(45, 375);
            this.label20.Name = GetString(23590);
            this.label20.Size = new Size(89, 12);
            this.label20.TabIndex = 123;
            this.label20.Text = GetString(171456);
            // 
            // tb_MiddleWareUrl
            // 
            this.tb_MiddleWareUrl.Enabled = false;
            this.tb_MiddleWareUrl.Location = new Point(138, 12);
            this.tb_MiddleWareUrl.Name = GetString(57630);
            this.tb_MiddleWareUrl.Size = new Size(196, 21);
            this.tb_MiddleWareUrl.TabIndex = 177;
            this.tb_MiddleWareUrl.Text = GetString(57666);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(68, 15);
            this.label1.Name = GetString(654);
            this.label1.Size = new Size(65, 12);
            this.label1.TabIndex = 175;
            this.label1.Text = GetString(57694);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = Color.Black;
            this.label7.Location = new Point(340, 16);
            this.label7.Name = GetString(6700);
            this.label7.Size = new Size(383, 12);
            this.label7.TabIndex = 176;
            this.label7.Text = GetString(57708);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = Color.Black;
            this.label2.Location = new Point(308, 60);
            this.label2.Name = GetString(6182);
            this.label2.Size = new Size(407, 12);
            this.label2.TabIndex = 103;
            this.label2.Text = GetString(57242);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(13, 60);
            this.label8.Name = GetString(6534);
            this.label8.Size = new Size(89, 12);
            this.label8.TabIndex = 101;
            this.label8.Text = GetString(57474);
            // 
            // tb_BranchMidderWareUrl
            // 
            this.tb_BranchMidderWareUrl.Enabled = false;
            this.tb_BranchMidderWareUrl.Location = new Point(108, 57);
            this.tb_BranchMidderWareUrl.Name = GetString(57534);
            this.tb_BranchMidderWareUrl.Size = new Size(194, 21);
            this.tb_BranchMidderWareUrl.TabIndex = 102;
            this.tb_BranchMidderWareUrl.Text = GetString(57582);
            // 
            // UBaseSet
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.tb_MiddleWareUrl);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tb_yunPayUrl);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.btn_findSignCertPath);
            this.Controls.Add(this.tb_SignCertPwd);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.tb_SignCertPath);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btn_enter);
            this.Name = GetString(58828);
            this.Size = new Size(940, 568);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tab_special.ResumeLayout(false);
            this.tab_special.PerformLayout();
            this.tab_normal.ResumeLayout(false);
            this.tab_normal.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
