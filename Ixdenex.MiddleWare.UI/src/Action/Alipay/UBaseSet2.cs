/*
 * Edits the payment settings: the middleware addresses, the multi-branch and option flags, and a
 * grid that maps each branch to a PID and an authorization token. The constructor binds the branch
 * list and loads any saved settings into the grid and controls. The add button queries
 * authorization for the typed PID and then inserts a row for the selected branch or updates that
 * branch's row. A single click loads a row back into the inputs, and a double-click removes it.
 * Save reads both addresses from system options, queries each row's token again, stores
 * everything, records the change, and closes the host form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Models;
using Newtonsoft.Json;
using Ixdenex.MiddleWare.Models.OpenToolInfo;
using Ixdenex.MiddleWare.Business;
using Ixdenex.Global;

namespace Ixdenex.MiddleWare.UI.Action.Alipay
{
    /// <summary>
    /// The grid dg_mchs is the state shared by the add, click and save handlers. Its columns are
    /// branch ID, PID and token, and on save it is the only source for BranchTokens.
    /// </summary>
    public class UBaseSet2 : UserControl
    {
        /// <summary>
        /// Loading happens in two independent steps, the branch list and then the saved settings.
        /// Any exception from either step is shown in a message box, and the control is still
        /// created with whatever was filled in before the failure.
        /// </summary>
        public UBaseSet2()
        {
            InitializeComponent();

            try
            {
                List<ListSource> _BranchList = new List<ListSource>();
                string _ErrMessage = "";
                // If the branch list cannot be fetched, the combo box stays unbound and the error
                // message is ignored.
                if (Alipay2Helper._AlipayHelper.GetBranchList(ref _BranchList, ref _ErrMessage))
                {
                    // With SourceID as the value member, SelectedValue later gives the branch ID
                    // that btn_add_pid_Click writes to column 0 and compares against existing
                    // rows.
                    cmb_branch_type.DataSource = _BranchList;
                    cmb_branch_type.DisplayMember = "SourceName";
                    cmb_branch_type.ValueMember = "SourceID";
                }


                AlipaySettingInfo _Info = null;
                // Saved settings are shown only when a middleware address is stored; otherwise
                // every control keeps its designer default.
                if (Alipay2Helper._AlipayHelper.GetDatabaseAlipayInfo(out _Info, ref _ErrMessage) && !string.IsNullOrEmpty(_Info.MiddleWareUrl))
                {
                    cb_OpenBranch.Checked = _Info.IsOpenBranch;
                    cb_miniShop.Checked = _Info.IsMiniMch;
                    cb_nouploadItem.Checked = _Info.NoUploadItem;
                    tb_MiddleWareUrl.Text = _Info.MiddleWareUrl;

                    if (!string.IsNullOrEmpty(_Info.BranchMiddleWareUrl))
                    {
                        tb_BranchMidderWareUrl.Text = _Info.BranchMiddleWareUrl;
                    }

                    if (_Info.BranchTokens != null && _Info.BranchTokens.Count > 0)
                    {
                        // Each dictionary key becomes a row's branch ID, in the dictionary's
                        // enumeration order. For example, key B1 with the value "P1,T1" gives the
                        // row B1 | P1 | T1.
                        foreach (string item in _Info.BranchTokens.Keys)
                        {
                            DataGridViewRow _Row = new DataGridViewRow();

                            DataGridViewTextBoxCell _BranchCell = new DataGridViewTextBoxCell();
                            _BranchCell.Value = item.Trim();

                            // Stored values have the form "PID,token". A value with no comma gives
                            // an empty token cell.
                            string[] _Values = _Info.BranchTokens[item].Trim().Split(',');
                            DataGridViewTextBoxCell _BranchNameCell = new DataGridViewTextBoxCell();
                            _BranchNameCell.Value = _Values.Length > 0 ? _Values[0] : "";

                            DataGridViewTextBoxCell _JsonCell = new DataGridViewTextBoxCell();
                            // Only the first two parts of the split are used. A stored value
                            // "P1,T1,X" loads as PID P1 and token T1, and X is dropped.
                            _JsonCell.Value = _Values.Length > 1 ? _Values[1] : "";

                            _Row.Cells.Add(_BranchCell);
                            _Row.Cells.Add(_BranchNameCell);
                            _Row.Cells.Add(_JsonCell);

                            dg_mchs.Rows.Add(_Row);
                        }
                    }

                    // This sets the initial button state directly, because the CheckedChanged
                    // handler only fires when the stored value differs from the default.
                    btn_selectBranch.Enabled = _Info.IsOpenBranch;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("读取数据出错：" + ex.ToString());
            }
        }

        public EventHandler NextAction;

        private IContainer components;
        private GroupBox groupBox1;
        private Label label23;
        private Button btn_selectBranch;
        private CheckBox cb_OpenBranch;
        private Label label9;
        private Button btn_enter;
        private Label label10;
        private Button btn_GetAuth;
        private Label label18;
        private Label label5;
        private CheckBox cb_miniShop;
        private CheckBox cb_nouploadItem;
        private GroupBox groupBox2;
        private MaskedTextBox tb_PID;
        private Label label2;
        private Button btn_add_pid;
        private ComboBox cmb_branch_type;
        private Label label20;
        private DataGridView dg_mchs;
        private Label label11;
        private DataGridViewTextBoxColumn user_branch;
        private DataGridViewTextBoxColumn pid;
        private DataGridViewTextBoxColumn token;
        private MaskedTextBox tb_token;
        private Label label4;
        private Label label15;
        private Label label3;
        private Label label6;
        private Label label19;
        private MaskedTextBox tb_MiddleWareUrl;
        private Label label1;
        private Label label7;
        private Label label8;
        private Label label12;
        private MaskedTextBox tb_BranchMidderWareUrl;
        private Button btn_sync_url;

        /// <summary>
        /// Opens the branch data dialog modally, and only while multi-branch is checked. The button
        /// itself is enabled only in that state.
        /// </summary>
        private void btn_selectBranch_Click(object sender, EventArgs e)
        {
            if (cb_OpenBranch.Checked)
            {
                FrmBranchDownData _Frm = new FrmBranchDownData(Models.OpenToolInfo.OpenToolType.ForAlipay);
                _Frm.StartPosition = FormStartPosition.CenterScreen;
                _Frm.ShowDialog();
            }
        }

        /// <summary>
        /// Any return before SaveAlipaySetting leaves the stored settings unchanged. The steps run
        /// in order: flush the typed PID, check the system options, confirm any mismatches, require
        /// at least one row, query the tokens again, save, log the change, close.
        /// </summary>
        private void btn_enter_Click(object sender, EventArgs e)
        {
            try
            {
                // A PID still typed in the box is added to the grid before saving, so it is
                // included without a separate click. That call can show its own prompts and may
                // return without adding the row.
                if (!string.IsNullOrEmpty(tb_PID.Text))
                {
                    btn_add_pid_Click(null, null);
                }

                AlipaySettingInfo _Info = new AlipaySettingInfo();
                string _Errmessage = "";

                // Both addresses that are saved come from these system options. The text boxes
                // serve only for the comparisons below.
                string _MiddleWareUrl = GlobalHelper._Global.GetSysOptionValue("ALIPAYUPDATECHARGEAMT", "");
                string _BranchMiddleWareUrl = GlobalHelper._Global.GetSysOptionValue("ALIPAYBRANCHUPDATECHARGEAMT", "");

                if (string.IsNullOrEmpty(_MiddleWareUrl))
                {
                    MessageBox.Show("系统参数中未配置中间件地址，请先配置后再继续！");
                    return;
                }

                // This is a substring test. An empty text box is contained in any string, so it
                // passes without prompting, and the user can continue past a mismatch.
                if (!_MiddleWareUrl.Contains(tb_MiddleWareUrl.Text))
                {
                    if (MessageBox.Show("系统参数中的地址[" + _MiddleWareUrl + "]与当前填写的地址不一致，是否继续？", "确认", MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        return;
                    }
                }

                // When multi-branch is off, the branch address is neither checked nor confirmed.
                // An empty option is still saved, and it becomes "/" once the slash is appended.
                if (cb_OpenBranch.Checked)
                {
                    if (string.IsNullOrEmpty(_BranchMiddleWareUrl))
                    {
                        MessageBox.Show("系统参数中未配置子商户中间件地址，请先配置后再继续！");
                        return;
                    }

                    if (!_BranchMiddleWareUrl.Contains(tb_BranchMidderWareUrl.Text))
                    {
                        if (MessageBox.Show("系统参数中的子商户地址[" + _BranchMiddleWareUrl + "]与当前填写的地址不一致，是否继续？", "确认", MessageBoxButtons.YesNo) == DialogResult.No)
                        {
                            return;
                        }
                    }
                }

                // Spaces are removed only from the branch address; the main address is saved as
                // read.
                _BranchMiddleWareUrl = _BranchMiddleWareUrl.Replace(" ", "");

                // At least one authorization row is required, even when multi-branch is off.
                if (dg_mchs.Rows.Count == 0)
                {
                    MessageBox.Show("没有授权条目！");
                    return;
                }

                // A trailing '/' is added to both addresses on every save, while the constructor
                // shows the stored address as it is.
                _Info.BranchMiddleWareUrl = _BranchMiddleWareUrl + "/";
                _Info.MiddleWareUrl = _MiddleWareUrl + "/";
                _Info.IsOpenBranch = cb_OpenBranch.Checked;
                // This flag is always saved as true, whatever the controls show.
                _Info.IsUserMainBranch = true;
                _Info.IsMiniMch = cb_miniShop.Checked;
                _Info.NoUploadItem = cb_nouploadItem.Checked;
                // The helper's edit flag is set before the row loop, so it stays set even if a
                // later row throws or the save fails.
                Alipay2Helper._AlipayHelper.IsEdit = true;
                _Info.BranchTokens = new Dictionary<string, string>();

                for (int _Index = 0; _Index < dg_mchs.Rows.Count; _Index++)
                {
                    string _PID = dg_mchs.Rows[_Index].Cells[0].Value.ToString();
                    // Each value is stored as "PID,token" and the constructor splits it on ',' to
                    // refill the PID and token columns, so a PID or token containing a comma would
                    // not load back as it was saved.
                    string _Value = dg_mchs.Rows[_Index].Cells[1].Value.ToString() + "," + dg_mchs.Rows[_Index].Cells[2].Value.ToString();

                    // Each row's authorization is queried again with its PID (column 1) before
                    // saving, so saving makes one platform call per row.
                    string _R = GlobalHelper._Global.RalriTixHelper.GetAlipayAuth(dg_mchs.Rows[_Index].Cells[1].Value.ToString(), Config.APPID, GlobalHelper._Global._MiddleWareArgs.HttpsTls, 1);
                    // The match is case-insensitive. A response that contains "success" but is not
                    // JSON makes the parse below throw into the outer catch, and nothing is saved.
                    if (_R.ToLower().Contains("success"))
                    {
                        Dictionary<string, string> _R_Result = JsonTools.JavaJsonToObject<Dictionary<string, string>>(_R);
                        // The platform's token replaces the grid token only when the response has
                        // a "token" key whose value is not empty; otherwise the grid's PID and token
                        // are stored unchanged.
                        if (_R_Result.ContainsKey("token") && !string.IsNullOrEmpty(_R_Result["token"]))
                        {
                            _Value = dg_mchs.Rows[_Index].Cells[1].Value.ToString() + "," + _R_Result["token"];
                        }
                    }

                    // The key is the branch ID from column 0; Dictionary.Add throws on a duplicate
                    // key, and the outer catch then shows the error and nothing is saved.
                    // btn_add_pid_Click updates an existing row for a branch instead of adding a
                    // second one, which keeps branch IDs unique in the grid.
                    _Info.BranchTokens.Add(_PID, _Value);
                }

                // The helper reports success as a bool and returns its error text through the ref
                // argument. That text is shown when the save fails.
                if (Alipay2Helper._AlipayHelper.SaveAlipaySetting(_Info, ref _Errmessage))
                {
                    string _LogEx = "";

                    // The save counts as finished only when the change log call returns true and
                    // its text contains "success". If logging fails, the settings are already
                    // saved but the form stays open.
                    if (WCFClient.EditPayParameter("支付宝参数设置", ref _LogEx, 1) && _LogEx.Contains("success"))
                    {
                        MessageBox.Show("保存成功！");
                        // FindForm returns null when the control is not hosted in a form, and
                        // Close would then throw into the catch below.
                        this.FindForm().Close();
                    }
                    else
                    {
                        MessageBox.Show("记录敏感数据失败：" + _LogEx);
                    }
                }
                else
                {
                    MessageBox.Show(_Errmessage);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("程序处理出错：" + ex.Message);
            }
        }

        /// <summary>
        /// Keeps the branch selection button in step with the multi-branch checkbox after every
        /// change.
        /// </summary>
        private void cb_OpenBranch_CheckedChanged(object sender, EventArgs e)
        {
            btn_selectBranch.Enabled = cb_OpenBranch.Checked;
        }

        /// <summary>
        /// The authorization dialog opens only when the confirmation dialog returns OK. Neither
        /// dialog changes the grid or the input boxes here.
        /// </summary>
        private void btn_GetAuth_Click(object sender, EventArgs e)
        {
            if (new FrmAuthConfirm().ShowDialog() == DialogResult.OK)
            {
                new FrmAuth().ShowDialog();
            }
        }

        /// <summary>
        /// Called by its button and also by btn_enter_Click with null arguments, which are never
        /// read. Each early return leaves the grid as it was.
        /// </summary>
        private void btn_add_pid_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(tb_PID.Text))
            {
                MessageBox.Show("没有找到进件PID，请先进件后，将进件生成的PID复制到填写框，再继续进行授权！");
                return;
            }

            // The PID is trimmed both for this query and when it is written to the row, so
            // surrounding spaces never reach the grid.
            string _R = GlobalHelper._Global.RalriTixHelper.GetAlipayAuth(tb_PID.Text.Trim(), Config.APPID, GlobalHelper._Global._MiddleWareArgs.HttpsTls, 1);
            // An "error" in the response lets the user choose whether to continue. The response is
            // still parsed as JSON below, and a body that is not JSON is reported and nothing is
            // added.
            if (_R.ToLower().Contains("error"))
            {
                // ToLower makes this match case-insensitive, so "Error" and "ERROR" prompt as
                // well.
                if (MessageBox.Show("授权查询返回：" + _R + "，是否继续？", "提示", MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return;
                }
            }

            Dictionary<string, string> _R_Result = null;
            try
            {
                _R_Result = JsonTools.JavaJsonToObject<Dictionary<string, string>>(_R);
            }
            catch (Exception ex)
            {
                MessageBox.Show("授权查询结果解析失败：" + ex.Message);
                return;
            }
            // An empty or missing token leaves whatever is already in tb_token, and that value is
            // written to the row if the user confirms.
            if (_R_Result.ContainsKey("token") && !string.IsNullOrEmpty(_R_Result["token"]))
            {
                tb_token.Text = _R_Result["token"];
            }
            else
            {
                // Choosing Yes continues with the current tb_token text. That text may be empty,
                // or it may be a token loaded earlier by clicking a row.
                if (MessageBox.Show("授权码直接跳转增加授权,并不能生成授权码，请按页面提示操作", "提示", MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return;
                }
            }

            // A branch that already has a row gets its PID and token overwritten, and the input
            // boxes are not cleared. Only a new row clears them.
            for (int k = 0; k < dg_mchs.Rows.Count; k++)
            {
                // SelectedValue is null when the branch list failed to load, and ToString would
                // then throw.
                if (dg_mchs.Rows[k].Cells[0].Value.ToString() == cmb_branch_type.SelectedValue.ToString())
                {
                    dg_mchs.Rows[k].Cells[1].Value = tb_PID.Text.Trim();
                    dg_mchs.Rows[k].Cells[2].Value = tb_token.Text;
                    return;
                }
            }

            DataGridViewRow _Row = new DataGridViewRow();

            DataGridViewTextBoxCell _BranchCell = new DataGridViewTextBoxCell();
            _BranchCell.Value = cmb_branch_type.SelectedValue.ToString();

            _Row.Cells.Add(_BranchCell);

            DataGridViewTextBoxCell _BranchNameCell = new DataGridViewTextBoxCell();
            _BranchNameCell.Value = tb_PID.Text.Trim();

            _Row.Cells.Add(_BranchNameCell);

            DataGridViewTextBoxCell _JsonCell = new DataGridViewTextBoxCell();
            _JsonCell.Value = tb_token.Text;

            _Row.Cells.Add(_JsonCell);

            dg_mchs.Rows.Add(_Row);

            tb_PID.Text = "";
            tb_token.Text = "";
        }

        /// <summary>
        /// Asks for confirmation before removing a row and shows the one-based row number. Removing
        /// a row drops that branch from BranchTokens on the next save.
        /// </summary>
        private void dg_mchs_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // The row removed is the one of the first selected cell, which may not be the row that
            // was double-clicked.
            if (dg_mchs.SelectedCells != null && dg_mchs.SelectedCells.Count > 0)
            {
                if (MessageBox.Show($"行编号{dg_mchs.SelectedCells[0].RowIndex + 1}，对应的PID和授权码将移除选中，\r\n是否继续操作", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    dg_mchs.Rows.RemoveAt(dg_mchs.SelectedCells[0].RowIndex);
                }
            }
        }

        /// <summary>
        /// The token loaded here stays in tb_token. If the next add query returns no token and the
        /// user confirms, this old token is written back to the row.
        /// </summary>
        private void dg_mchs_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (dg_mchs.SelectedCells != null && dg_mchs.SelectedCells.Count > 0)
            {
                DataGridViewRow _Row = dg_mchs.Rows[dg_mchs.SelectedCells[0].RowIndex];

                // Clicking a row loads it into the inputs, so pressing add afterwards updates that
                // same row.
                cmb_branch_type.SelectedValue = _Row.Cells[0].Value.ToString();
                tb_PID.Text = _Row.Cells[1].Value.ToString();
                tb_token.Text = _Row.Cells[2].Value.ToString();
            }
        }

        /// <summary>
        /// Any exception from reading the option is shown in a message box, and the text box keeps
        /// its previous value.
        /// </summary>
        private void btn_sync_url_Click(object sender, EventArgs e)
        {
            try
            {
                // This only refreshes the display. Saving always reads the address from the system
                // option again.
                tb_MiddleWareUrl.Text = GlobalHelper._Global.GetSysOptionValue("ALIPAYUPDATECHARGEAMT", "");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// components is disposed only when disposing is true and it is not null. The base call
        /// then releases the control and its child controls.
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
        /// Builds the layout and attaches the event handlers. The constructor calls this first, so
        /// the handlers are attached before any saved value is loaded. Both address boxes and the
        /// branch selection button start disabled. AllowUserToAddRows is false and every column is
        /// read-only, so rows come only from code and each row has three text cells with values
        /// set. The ToString calls in the handlers depend on those values being set.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.tb_BranchMidderWareUrl = new System.Windows.Forms.MaskedTextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.btn_selectBranch = new System.Windows.Forms.Button();
            this.cb_OpenBranch = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.btn_enter = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.btn_GetAuth = new System.Windows.Forms.Button();
            this.label18 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cb_miniShop = new System.Windows.Forms.CheckBox();
            this.cb_nouploadItem = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.tb_token = new System.Windows.Forms.MaskedTextBox();
            this.tb_PID = new System.Windows.Forms.MaskedTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btn_add_pid = new System.Windows.Forms.Button();
            this.cmb_branch_type = new System.Windows.Forms.ComboBox();
            this.label20 = new System.Windows.Forms.Label();
            this.dg_mchs = new System.Windows.Forms.DataGridView();
            this.user_branch = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.token = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label4 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.tb_MiddleWareUrl = new System.Windows.Forms.MaskedTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.btn_sync_url = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dg_mchs)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.tb_BranchMidderWareUrl);
            this.groupBox1.Controls.Add(this.label23);
            this.groupBox1.Controls.Add(this.btn_selectBranch);
            this.groupBox1.Controls.Add(this.cb_OpenBranch);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(9, 39);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(935, 125);
            this.groupBox1.TabIndex = 52;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "门店设置";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Location = new System.Drawing.Point(305, 55);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(407, 12);
            this.label8.TabIndex = 91;
            this.label8.Text = "子商户中间件地址取自系统参数，开启多门店后生效";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(10, 55);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(89, 12);
            this.label12.TabIndex = 89;
            this.label12.Text = "子商户地址：";
            // 
            // tb_BranchMidderWareUrl
            // 
            this.tb_BranchMidderWareUrl.Enabled = false;
            this.tb_BranchMidderWareUrl.Location = new System.Drawing.Point(105, 52);
            this.tb_BranchMidderWareUrl.Name = "tb_BranchMidderWareUrl";
            this.tb_BranchMidderWareUrl.Size = new System.Drawing.Size(194, 21);
            this.tb_BranchMidderWareUrl.TabIndex = 90;
            this.tb_BranchMidderWareUrl.Text = "";
            // 
            // label23
            // 
            this.label23.ForeColor = System.Drawing.Color.Black;
            this.label23.Location = new System.Drawing.Point(255, 90);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(210, 17);
            this.label23.TabIndex = 39;
            this.label23.Text = "选择需要下载数据的门店";
            // 
            // btn_selectBranch
            // 
            this.btn_selectBranch.Enabled = false;
            this.btn_selectBranch.ForeColor = System.Drawing.Color.Black;
            this.btn_selectBranch.Location = new System.Drawing.Point(105, 85);
            this.btn_selectBranch.Name = "btn_selectBranch";
            this.btn_selectBranch.Size = new System.Drawing.Size(144, 23);
            this.btn_selectBranch.TabIndex = 38;
            this.btn_selectBranch.Text = "选择门店";
            this.btn_selectBranch.UseVisualStyleBackColor = true;
            this.btn_selectBranch.Click += new System.EventHandler(this.btn_selectBranch_Click);
            // 
            // cb_OpenBranch
            // 
            this.cb_OpenBranch.AutoSize = true;
            this.cb_OpenBranch.ForeColor = System.Drawing.Color.Black;
            this.cb_OpenBranch.Location = new System.Drawing.Point(105, 26);
            this.cb_OpenBranch.Name = "cb_OpenBranch";
            this.cb_OpenBranch.Size = new System.Drawing.Size(264, 16);
            this.cb_OpenBranch.TabIndex = 2;
            this.cb_OpenBranch.Text = "开启多门店";
            this.cb_OpenBranch.UseVisualStyleBackColor = true;
            this.cb_OpenBranch.CheckedChanged += new System.EventHandler(this.cb_OpenBranch_CheckedChanged);
            // 
            // label9
            // 
            this.label9.ForeColor = System.Drawing.Color.Black;
            this.label9.Location = new System.Drawing.Point(372, 27);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(250, 17);
            this.label9.TabIndex = 12;
            this.label9.Text = "多门店时每个门店单独授权";
            // 
            // btn_enter
            // 
            this.btn_enter.ForeColor = System.Drawing.Color.Black;
            this.btn_enter.Location = new System.Drawing.Point(247, 530);
            this.btn_enter.Name = "btn_enter";
            this.btn_enter.Size = new System.Drawing.Size(117, 41);
            this.btn_enter.TabIndex = 45;
            this.btn_enter.Text = "保存";
            this.btn_enter.UseVisualStyleBackColor = true;
            this.btn_enter.Click += new System.EventHandler(this.btn_enter_Click);
            // 
            // label10
            // 
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Location = new System.Drawing.Point(310, 155);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(591, 20);
            this.label10.TabIndex = 55;
            this.label10.Text = "点击获取授权，按页面提示完成授权";
            // 
            // btn_GetAuth
            // 
            this.btn_GetAuth.ForeColor = System.Drawing.Color.Black;
            this.btn_GetAuth.Location = new System.Drawing.Point(110, 150);
            this.btn_GetAuth.Name = "btn_GetAuth";
            this.btn_GetAuth.Size = new System.Drawing.Size(196, 23);
            this.btn_GetAuth.TabIndex = 56;
            this.btn_GetAuth.Text = "获取授权";
            this.btn_GetAuth.UseVisualStyleBackColor = true;
            this.btn_GetAuth.Click += new System.EventHandler(this.btn_GetAuth_Click);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("宋体", 11F);
            this.label18.ForeColor = System.Drawing.Color.Black;
            this.label18.Location = new System.Drawing.Point(368, 545);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(525, 15);
            this.label18.TabIndex = 58;
            this.label18.Text = "保存前请确认授权条目均已授权成功";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Location = new System.Drawing.Point(373, 127);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(557, 12);
            this.label5.TabIndex = 57;
            this.label5.Text = "PID为进件后生成的商户号";
            // 
            // cb_miniShop
            // 
            this.cb_miniShop.AutoSize = true;
            this.cb_miniShop.ForeColor = System.Drawing.Color.Black;
            this.cb_miniShop.Location = new System.Drawing.Point(114, 479);
            this.cb_miniShop.Name = "cb_miniShop";
            this.cb_miniShop.Size = new System.Drawing.Size(522, 16);
            this.cb_miniShop.TabIndex = 59;
            this.cb_miniShop.Text = "小程序商户";
            this.cb_miniShop.UseVisualStyleBackColor = true;
            // 
            // cb_nouploadItem
            // 
            this.cb_nouploadItem.AutoSize = true;
            this.cb_nouploadItem.ForeColor = System.Drawing.Color.Black;
            this.cb_nouploadItem.Location = new System.Drawing.Point(114, 506);
            this.cb_nouploadItem.Name = "cb_nouploadItem";
            this.cb_nouploadItem.Size = new System.Drawing.Size(654, 16);
            this.cb_nouploadItem.TabIndex = 59;
            this.cb_nouploadItem.Text = "不上传商品";
            this.cb_nouploadItem.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label19);
            this.groupBox2.Controls.Add(this.label15);
            this.groupBox2.Controls.Add(this.tb_token);
            this.groupBox2.Controls.Add(this.tb_PID);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.btn_add_pid);
            this.groupBox2.Controls.Add(this.cmb_branch_type);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label20);
            this.groupBox2.Controls.Add(this.btn_GetAuth);
            this.groupBox2.Controls.Add(this.dg_mchs);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Location = new System.Drawing.Point(9, 170);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(934, 293);
            this.groupBox2.TabIndex = 100;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "授权";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(311, 182);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(257, 12);
            this.label3.TabIndex = 114;
            this.label3.Text = "选择需要授权的门店";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Location = new System.Drawing.Point(624, 242);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(179, 12);
            this.label6.TabIndex = 113;
            this.label6.Text = "授权后自动填写授权码";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.ForeColor = System.Drawing.Color.Black;
            this.label19.Location = new System.Drawing.Point(311, 271);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(227, 12);
            this.label19.TabIndex = 113;
            this.label19.Text = "双击列表行可移除对应的授权";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.ForeColor = System.Drawing.Color.Black;
            this.label15.Location = new System.Drawing.Point(308, 212);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(161, 12);
            this.label15.TabIndex = 113;
            this.label15.Text = "填写进件生成的PID";
            // 
            // tb_token
            // 
            this.tb_token.ForeColor = System.Drawing.Color.Black;
            this.tb_token.Location = new System.Drawing.Point(110, 238);
            this.tb_token.Name = "tb_token";
            this.tb_token.Size = new System.Drawing.Size(512, 21);
            this.tb_token.TabIndex = 112;
            // 
            // tb_PID
            // 
            this.tb_PID.ForeColor = System.Drawing.Color.Black;
            this.tb_PID.Location = new System.Drawing.Point(110, 208);
            this.tb_PID.Name = "tb_PID";
            this.tb_PID.Size = new System.Drawing.Size(196, 21);
            this.tb_PID.TabIndex = 112;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(7, 127);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(365, 12);
            this.label2.TabIndex = 111;
            this.label2.Text = "单击列表行可编辑对应的授权信息";
            // 
            // btn_add_pid
            // 
            this.btn_add_pid.Location = new System.Drawing.Point(109, 264);
            this.btn_add_pid.Name = "btn_add_pid";
            this.btn_add_pid.Size = new System.Drawing.Size(197, 25);
            this.btn_add_pid.TabIndex = 110;
            this.btn_add_pid.Text = "添加授权";
            this.btn_add_pid.UseVisualStyleBackColor = true;
            this.btn_add_pid.Click += new System.EventHandler(this.btn_add_pid_Click);
            // 
            // cmb_branch_type
            // 
            this.cmb_branch_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_branch_type.FormattingEnabled = true;
            this.cmb_branch_type.Location = new System.Drawing.Point(110, 179);
            this.cmb_branch_type.Name = "cmb_branch_type";
            this.cmb_branch_type.Size = new System.Drawing.Size(196, 20);
            this.cmb_branch_type.TabIndex = 103;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(19, 182);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(89, 12);
            this.label20.TabIndex = 102;
            this.label20.Text = "授权门店：";
            // 
            // dg_mchs
            // 
            this.dg_mchs.AllowUserToAddRows = false;
            this.dg_mchs.BackgroundColor = System.Drawing.Color.White;
            this.dg_mchs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dg_mchs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.user_branch,
            this.pid,
            this.token});
            this.dg_mchs.Dock = System.Windows.Forms.DockStyle.Top;
            this.dg_mchs.GridColor = System.Drawing.SystemColors.Control;
            this.dg_mchs.Location = new System.Drawing.Point(3, 17);
            this.dg_mchs.Name = "dg_mchs";
            this.dg_mchs.RowTemplate.Height = 23;
            this.dg_mchs.Size = new System.Drawing.Size(928, 107);
            this.dg_mchs.TabIndex = 97;
            this.dg_mchs.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dg_mchs_CellMouseClick);
            this.dg_mchs.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dg_mchs_CellMouseDoubleClick);
            // 
            // user_branch
            // 
            this.user_branch.HeaderText = "门店";
            this.user_branch.Name = "user_branch";
            this.user_branch.ReadOnly = true;
            this.user_branch.Width = 260;
            // 
            // pid
            // 
            this.pid.HeaderText = "PID";
            this.pid.Name = "pid";
            this.pid.ReadOnly = true;
            this.pid.Width = 250;
            // 
            // token
            // 
            this.token.HeaderText = "授权码";
            this.token.Name = "token";
            this.token.ReadOnly = true;
            this.token.Width = 340;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(41, 242);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 41;
            this.label4.Text = "授权码：";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.ForeColor = System.Drawing.Color.Black;
            this.label11.Location = new System.Drawing.Point(2, 212);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(107, 12);
            this.label11.TabIndex = 41;
            this.label11.Text = "进件PID：";
            // 
            // tb_MiddleWareUrl
            // 
            this.tb_MiddleWareUrl.Enabled = false;
            this.tb_MiddleWareUrl.Location = new System.Drawing.Point(114, 12);
            this.tb_MiddleWareUrl.Name = "tb_MiddleWareUrl";
            this.tb_MiddleWareUrl.Size = new System.Drawing.Size(196, 21);
            this.tb_MiddleWareUrl.TabIndex = 117;
            this.tb_MiddleWareUrl.Text = "";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(44, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 115;
            this.label1.Text = "中间件地址：";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Location = new System.Drawing.Point(441, 17);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(383, 12);
            this.label7.TabIndex = 116;
            this.label7.Text = "中间件地址取自系统参数，点击同步地址获取";
            // 
            // btn_sync_url
            // 
            this.btn_sync_url.Location = new System.Drawing.Point(316, 11);
            this.btn_sync_url.Name = "btn_sync_url";
            this.btn_sync_url.Size = new System.Drawing.Size(121, 23);
            this.btn_sync_url.TabIndex = 118;
            this.btn_sync_url.Text = "同步地址";
            this.btn_sync_url.UseVisualStyleBackColor = true;
            this.btn_sync_url.Click += new System.EventHandler(this.btn_sync_url_Click);
            // 
            // UBaseSet2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btn_sync_url);
            this.Controls.Add(this.tb_MiddleWareUrl);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.cb_nouploadItem);
            this.Controls.Add(this.cb_miniShop);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btn_enter);
            this.Name = "UBaseSet2";
            this.Size = new System.Drawing.Size(1062, 640);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dg_mchs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
