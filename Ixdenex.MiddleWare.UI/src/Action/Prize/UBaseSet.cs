/*
 * Edits where the prize service lives: a main middleware address, a branch address and a
 * branch-mode switch. The constructor builds the controls, fills the two address boxes from
 * PrizeHelper's GetDatabasePrizeInfo and then applies the MODE system option. Saving reads the
 * boxes back, checks them, appends a service path to both, and passes them with the checkbox state
 * to SavePrizeSetting, which closes the host form with OK on success. The checkbox also gates the
 * branch download button, both through its CheckedChanged handler and again inside the button's
 * click handler.
 */
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ixdenex.MiddleWare.UI.Action.Prize;

namespace Ixdenex.MiddleWare.UI.Action.Prize
{
    /// <summary>
    /// Settings panel for the prize service. It shows the main and branch addresses, switches
    /// branch mode, and saves both through PrizeHelper.
    /// </summary>
    public class UBaseSet : UserControl
    {
        public UBaseSet()
        {
            // Must run first, because every field used below is null until it has created the
            // controls and wired the click and CheckedChanged handlers.
            InitializeComponent();

            // These start empty, so values the helper leaves untouched read as empty in the checks
            // below.
            string errorinfo = "";
            string PrizeUrl = "";
            string BranchPrizeUrl = "";

            try
            {
                // An empty address leaves its text box blank rather than overwriting it. A failed
                // read only shows errorinfo, and the mode check below still runs.
                if (PrizeHelper._prizeHelper.GetDatabasePrizeInfo(ref PrizeUrl, ref BranchPrizeUrl, ref errorinfo))
                {
                    if (!string.IsNullOrEmpty(PrizeUrl))
                    {
                        tb_MiddleWareUrl.Text = PrizeUrl;
                    }

                    if (!string.IsNullOrEmpty(BranchPrizeUrl))
                    {
                        tb_BranchMidderWareUrl.Text = BranchPrizeUrl;
                    }
                }
                else
                {
                    // The helper's error text is shown as it is, and the boxes keep their designer
                    // value, which is empty.
                    MessageBox.Show(errorinfo);
                }

                // In "ChainUseHead" mode branch mode is forced on and the checkbox is hidden, so
                // the user cannot turn it off.
                if (GlobalHelper._Global.GetSysOptionValue("MODE", "") == "ChainUseHead")
                {
                    // Setting Checked here raises CheckedChanged, which also enables the download
                    // button.
                    this.cb_OpenBranch.Checked = true;
                    cb_OpenBranch.Visible = false;

                    btn_selectBranch.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                // An exception stops the rest of the setup, so a throw during the load skips the
                // MODE check.
                MessageBox.Show("初始化数据库配置信息失败，详细信息如下：" + ex.ToString());
            }
        }
        private void btn_enter_Click(object sender, EventArgs e)
        {
            try
            {
                string responseInfo = "";

                // Both boxes are disabled in InitializeComponent, so these are the texts the
                // constructor loaded, or empty if nothing was loaded.
                string MiddleWareUrl = tb_MiddleWareUrl.Text;

                string BranchMiddleWareUrl = tb_BranchMidderWareUrl.Text;

                // With no loaded main address, nothing can be saved from this panel.
                if (string.IsNullOrEmpty(MiddleWareUrl))
                {
                    MessageBox.Show("正式机地址不能为空");
                    return;
                }

                // Asks only when the box text is not contained in the address. An empty box is
                // contained in any string, so it never triggers the prompt.
                if (!MiddleWareUrl.Contains(tb_MiddleWareUrl.Text))
                {
                    if (MessageBox.Show("开启分支模式, 确认要更新原有附件中间件的地址吗?(" + MiddleWareUrl + ")?", "提示", MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        return;
                    }
                }

                // Branch checks run only in branch mode. Otherwise the branch address may be empty
                // and is still passed to the save call.
                if (cb_OpenBranch.Checked)
                {
                    if (string.IsNullOrEmpty(BranchMiddleWareUrl))
                    {
                        MessageBox.Show("分支机地址不能为空");
                        return;
                    }

                    if (!BranchMiddleWareUrl.Contains(tb_BranchMidderWareUrl.Text))
                    {
                        if (MessageBox.Show("请注意：开启分支机附件中间件前，需要将原正式机附件中间件切换为分支机附件中间件重新启动！确定开启分支机模式吗？(" + BranchMiddleWareUrl + ")?", "提示", MessageBoxButtons.YesNo) == DialogResult.No)
                        {
                            return;
                        }
                    }
                }

                // The marker is removed before the service path is appended, so the path is not
                // added after it.
                BranchMiddleWareUrl = BranchMiddleWareUrl.Replace("UNREADABLE_BRANCH_MARKER", "");

                // Both addresses get the same service path suffix. The checkbox state is saved
                // alongside them.
                if (PrizeHelper._prizeHelper.SavePrizeSetting(MiddleWareUrl + "UNREADABLE_SERVICE_PATH", cb_OpenBranch.Checked, BranchMiddleWareUrl + "UNREADABLE_SERVICE_PATH", ref responseInfo))
                {
                    // The host form closes with OK only on success. The response text is shown
                    // either way.
                    this.FindForm().DialogResult = DialogResult.OK;
                }

                MessageBox.Show(responseInfo);
            }
            catch (Exception ex)
            {
                // A failed save shows only this message, and the host form's DialogResult stays
                // unchanged.
                MessageBox.Show("保存数据库配置信息失败，详细信息如下：" + ex.ToString());
            }
        }

        private void btn_selectBranch_Click(object sender, EventArgs e)
        {
            // Opens the download dialog only in branch mode, even if the button was enabled some
            // other way.
            if (cb_OpenBranch.Checked)
            {
                // The dialog is modal, and this handler reads nothing back from it.
                var dialog = new FrmBranchDownData(OpenToolType.Prize);
                dialog.StartPosition = FormStartPosition.CenterScreen;
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Lays out the main address row, the branch group box and the save button; the label texts
        /// show the default address forms.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_enter = new System.Windows.Forms.Button();
            this.tb_MiddleWareUrl = new System.Windows.Forms.MaskedTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.tb_BranchMidderWareUrl = new System.Windows.Forms.MaskedTextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.btn_selectBranch = new System.Windows.Forms.Button();
            this.cb_OpenBranch = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_enter
            // 
            this.btn_enter.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_enter.Location = new System.Drawing.Point(331, 280);
            this.btn_enter.Name = "btn_enter";
            this.btn_enter.Size = new System.Drawing.Size(118, 40);
            this.btn_enter.TabIndex = 99;
            this.btn_enter.Text = "保  存";
            this.btn_enter.UseVisualStyleBackColor = true;
            this.btn_enter.Click += new System.EventHandler(this.btn_enter_Click);
            // 
            // tb_MiddleWareUrl
            // 
            this.tb_MiddleWareUrl.Enabled = false;
            this.tb_MiddleWareUrl.Location = new System.Drawing.Point(148, 47);
            this.tb_MiddleWareUrl.Name = "tb_MiddleWareUrl";
            this.tb_MiddleWareUrl.Size = new System.Drawing.Size(196, 21);
            this.tb_MiddleWareUrl.TabIndex = 174;
            this.tb_MiddleWareUrl.Text = "";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(78, 50);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 172;
            this.label1.Text = "正式机地址";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Location = new System.Drawing.Point(350, 51);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(383, 12);
            this.label7.TabIndex = 173;
            this.label7.Text = "正式机列表默认是：http://localhost:50001/prizeService.asmx";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.tb_BranchMidderWareUrl);
            this.groupBox1.Controls.Add(this.label22);
            this.groupBox1.Controls.Add(this.btn_selectBranch);
            this.groupBox1.Controls.Add(this.cb_OpenBranch);
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(25, 92);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(854, 116);
            this.groupBox1.TabIndex = 175;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "中间件地址";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Location = new System.Drawing.Point(323, 56);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(407, 12);
            this.label8.TabIndex = 103;
            this.label8.Text = "分支机列表默认是：http://127.0.0.1:11110/prize/prizeService.asmx";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(28, 56);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(89, 12);
            this.label13.TabIndex = 101;
            this.label13.Text = "分支机模式地址";
            // 
            // tb_BranchMidderWareUrl
            // 
            this.tb_BranchMidderWareUrl.Enabled = false;
            this.tb_BranchMidderWareUrl.Location = new System.Drawing.Point(123, 53);
            this.tb_BranchMidderWareUrl.Name = "tb_BranchMidderWareUrl";
            this.tb_BranchMidderWareUrl.Size = new System.Drawing.Size(194, 21);
            this.tb_BranchMidderWareUrl.TabIndex = 102;
            this.tb_BranchMidderWareUrl.Text = "";
            // 
            // label22
            // 
            this.label22.ForeColor = System.Drawing.Color.Black;
            this.label22.Location = new System.Drawing.Point(273, 88);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(210, 17);
            this.label22.TabIndex = 37;
            this.label22.Text = "保存中间件地址后再请点击按钮操作！";
            // 
            // btn_selectBranch
            // 
            this.btn_selectBranch.Enabled = false;
            this.btn_selectBranch.Location = new System.Drawing.Point(122, 83);
            this.btn_selectBranch.Name = "btn_selectBranch";
            this.btn_selectBranch.Size = new System.Drawing.Size(145, 23);
            this.btn_selectBranch.TabIndex = 36;
            this.btn_selectBranch.Text = "下载分支机数据";
            this.btn_selectBranch.UseVisualStyleBackColor = true;
            this.btn_selectBranch.Click += new System.EventHandler(this.btn_selectBranch_Click);
            // 
            // cb_OpenBranch
            // 
            this.cb_OpenBranch.AutoSize = true;
            this.cb_OpenBranch.ForeColor = System.Drawing.Color.Black;
            this.cb_OpenBranch.Location = new System.Drawing.Point(123, 27);
            this.cb_OpenBranch.Name = "cb_OpenBranch";
            this.cb_OpenBranch.Size = new System.Drawing.Size(204, 16);
            this.cb_OpenBranch.TabIndex = 2;
            this.cb_OpenBranch.Text = "开通分支机模式(勾选后会隐藏链接)";
            this.cb_OpenBranch.UseVisualStyleBackColor = true;
            this.cb_OpenBranch.CheckedChanged += new System.EventHandler(this.cb_OpenBranch_CheckedChanged);
            // 
            // UBaseSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.tb_MiddleWareUrl);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.btn_enter);
            this.Name = "UBaseSet";
            this.Size = new System.Drawing.Size(904, 400);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void cb_OpenBranch_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the download button usable only while branch mode is checked.
            btn_selectBranch.Enabled = cb_OpenBranch.Checked;
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private IContainer components;
        private Button btn_enter;
        /// <summary>
        /// This is a MaskedTextBox with no mask set, so it holds any text.
        /// </summary>
        private MaskedTextBox tb_MiddleWareUrl;
        private Label label1;
        private Label label7;
        private GroupBox groupBox1;
        private Label label8;
        private Label label13;
        private MaskedTextBox tb_BranchMidderWareUrl;
        private Label label22;
        private Button btn_selectBranch;
        /// <summary>
        /// Its Checked state decides whether branch validation runs on save, the value saved with
        /// the addresses, and whether the download dialog opens.
        /// </summary>
        private CheckBox cb_OpenBranch;
    }
}
