/*
 * Reads delivery-platform settings from two stores, the system option table and the middleware
 * option table (the latter written under module "MEITUAN"), plus the auto-sync pair through
 * MeiTuanHelper, and copies them into designer controls. It also builds one grid row per
 * authorised TB_MEITUAN_USER_BRANCH record. The save handler reads those same controls back: it
 * first writes the token for each grid row, then every option, then the auto-sync pair. Grid cell
 * positions and the price list's Value strings are the two contracts that load and save share.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;
using Tiger.Utility.DbAccess;

namespace Ixdenex.MiddleWare.UI.Action.MeiTuan
{
    /// <summary>
    /// Settings control for the delivery-platform link. The constructor loads the stored options
    /// and the authorised branch rows, and the save button writes them back.
    /// </summary>
    public class UBaseSet : UserControl
    {
        /// <summary>
        /// Dispose releases this container only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btn_enter;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.DataGridView dg_branchs;
        private System.Windows.Forms.CheckBox cb_auto_sync;
        private System.Windows.Forms.NumericUpDown num_sync_time;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox cb_3_stock_sync;
        private System.Windows.Forms.NumericUpDown tb_init_stock;
        private System.Windows.Forms.TextBox tb_class_no;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox cb_update_sell_status;
        private System.Windows.Forms.CheckBox cb_sync_price;
        private System.Windows.Forms.ComboBox cmb_price_type;
        private System.Windows.Forms.CheckBox cb_sync_spec;
        /// <summary>
        /// The token column is the only one of these seven columns without ReadOnly, so it is the
        /// only grid value a user can change. It is also the only grid value the save handler
        /// writes back.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn user_branch;
        private System.Windows.Forms.DataGridViewTextBoxColumn pid;
        private System.Windows.Forms.DataGridViewTextBoxColumn token;
        private System.Windows.Forms.DataGridViewTextBoxColumn inout_sheet_no;
        private System.Windows.Forms.DataGridViewTextBoxColumn saleflow_com_no;
        private System.Windows.Forms.DataGridViewTextBoxColumn sync_price_time;
        private System.Windows.Forms.DataGridViewTextBoxColumn sync_price_com_no;
        private System.Windows.Forms.CheckBox cb_sync_stock;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox cb_sync_refund_order;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DateTimePicker dt_sync_refund_order_time;
        private System.Windows.Forms.ComboBox cbxOrderAutoWriteOff;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtWriteOffSalesman;
        private System.Windows.Forms.Label label6;

        /// <summary>
        /// NoInlining keeps the JIT from inlining this method, so it appears as its own frame in
        /// stack traces, including the one the catch below shows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UBaseSet()
        {            
            // Must run first, because every assignment below writes to controls it creates. The
            // stored values then replace designer defaults such as the checked stock box and the
            // "admin" operator code.
            InitializeComponent();
            // Filled by reference from GetDatabaseInfo when that read fails.
            string _Msg = "";
            // Any exception below jumps to the single catch. Every load after the failing step is
            // skipped, and those controls keep their designer defaults.
            try
            {
                // Read from the middleware store, while the stock and price flags below come from
                // the system store. The default "admin" equals the designer text, so with no
                // stored value the box looks unchanged.
                txtWriteOffSalesman.Text = GlobalHelper._Global.GetMiddleSysOptionValue("meituan_write_off_code", "admin");
                // Flags are stored as "1"/"0" strings. Anything other than "1", including the "0"
                // default, leaves the box unchecked.
                cb_3_stock_sync.Checked = (GlobalHelper._Global.GetSysOptionValue("meituan_3_stock_sync_state", "0") == "1");
                // Overrides the designer's Checked=true. With no stored value, the "0" default
                // leaves this box unchecked.
                cb_sync_stock.Checked = (GlobalHelper._Global.GetSysOptionValue("meituan_sync_stock_state", "0") == "1");
                // The number is stored and restored as text. The designer range for this box is 0
                // to 10000. The label treats 1000 as unlimited stock and 3 as a minimum stock of
                // 3.
                tb_init_stock.Text = GlobalHelper._Global.GetSysOptionValue("meituan_3_stock_sync_num", "1");
                // Holds the comma-separated type numbers described by label2, stored and restored
                // as free text.
                tb_class_no.Text = GlobalHelper._Global.GetSysOptionValue("meituan_goods_type_no", "");
                cb_update_sell_status.Checked = (GlobalHelper._Global.GetSysOptionValue("meituan_sync_sell_state", "0") == "1");
                cb_sync_price.Checked = (GlobalHelper._Global.GetSysOptionValue("meituan_sync_price_state", "0") == "1");
                cb_sync_spec.Checked = (GlobalHelper._Global.GetSysOptionValue("meituan_sync_spec_state", "0") == "1");
                cb_update_sell_status.Checked = (GlobalHelper._Global.GetSysOptionValue("meituan_sync_sell_state", "0") == "1");
                // Index 0 is "不自动" and index 1 is "自动", following the designer Items order. Saving
                // maps index 1 back to "1" and anything else to "0".
                cbxOrderAutoWriteOff.SelectedIndex = GlobalHelper._Global.GetMiddleSysOptionValue("meituan_order_auto_write_off", "0") == "1" ? 1 : 0;
                // Like the other middleware flags, only "1" checks the box.
                cb_sync_refund_order.Checked = (GlobalHelper._Global.GetMiddleSysOptionValue("meituan_sync_refund_order_state", "0") == "1");
                // DateTime.Parse throws on a malformed stored value, so the grid and the price
                // list below are then never filled. The saved format "yyyy-MM-dd HH:mm:ss"
                // round-trips through this parse.
                dt_sync_refund_order_time.Value = DateTime.Parse(GlobalHelper._Global.GetMiddleSysOptionValue("meituan_sync_refund_order_time", "2000-01-01 00:00:00"));
                bool isAutoSync = false;
                int nAutoSyncTime = 5;
                // A failed read only shows the message. The local defaults (off, 5) are still
                // applied below.
                if (!MeiTuanHelper._MeiTuanHelper.GetDatabaseInfo(ref isAutoSync, ref nAutoSyncTime, ref _Msg))
                {
                    MessageBox.Show(_Msg);
                }
                // If nAutoSyncTime comes back outside 3 to 1000, the next assignment throws
                // ArgumentOutOfRangeException. Control then passes to the catch, so the grid and
                // the price list are never filled.
                this.cb_auto_sync.Checked = isAutoSync;
                // The box accepts only 3 to 1000.
                this.num_sync_time.Value =nAutoSyncTime;

                // Only branches with if_auth=1 are listed. The SELECT column order matches the
                // grid column order, so cell index n lines up with column n.
                DataTable dt = ((DbExecutor)GlobalHelper._Global.GetDBHelper()).ExecuteDataSet("select meituan_branch,meituan_sid,meituan_token,inout_sheet_no,saleflow_com_no,sync_price_time,sync_price_com_no from TB_MEITUAN_USER_BRANCH where  if_auth=1", null).Tables[0];
                // With no authorised rows, the grid stays empty and the save loop writes no
                // tokens.
                foreach (DataRow dr in dt.Rows)
                {
                    // Cells are added in grid column order: branch, sid, token, inout sheet,
                    // saleflow, price time, price number. The save handler reads the branch from
                    // cell 0 and the token from cell 2.
                    DataGridViewRow dataGridViewRow = new DataGridViewRow();
                    DataGridViewTextBoxCell c1 = new DataGridViewTextBoxCell();
                    // This cell keeps the raw column object, not a string. The save handler later
                    // calls ToString on it to build the @BRANCH parameter.
                    c1.Value = dr["meituan_branch"];
                    dataGridViewRow.Cells.Add(c1);

                    DataGridViewTextBoxCell c2 = new DataGridViewTextBoxCell();
                    // ToString turns a DBNull column into an empty string, so a branch with no
                    // stored value shows an empty cell here.
                    c2.Value = dr["meituan_sid"].ToString();
                    dataGridViewRow.Cells.Add(c2);

                    DataGridViewTextBoxCell c3 = new DataGridViewTextBoxCell();
                    // An empty token cell built here is skipped on save, so loading and saving
                    // without edits leaves an absent token absent.
                    c3.Value = dr["meituan_token"].ToString();
                    dataGridViewRow.Cells.Add(c3);

                    DataGridViewTextBoxCell c4 = new DataGridViewTextBoxCell();
                    c4.Value = dr["inout_sheet_no"].ToString();
                    dataGridViewRow.Cells.Add(c4);

                    DataGridViewTextBoxCell c5 = new DataGridViewTextBoxCell();
                    c5.Value = dr["saleflow_com_no"].ToString();
                    dataGridViewRow.Cells.Add(c5);

                    DataGridViewTextBoxCell c6 = new DataGridViewTextBoxCell();
                    c6.Value = dr["sync_price_time"].ToString();
                    dataGridViewRow.Cells.Add(c6);

                    DataGridViewTextBoxCell c7 = new DataGridViewTextBoxCell();
                    c7.Value = dr["sync_price_com_no"].ToString();
                    dataGridViewRow.Cells.Add(c7);
                    // The row carries exactly seven cells, one for each column added by
                    // InitializeComponent.
                    dg_branchs.Rows.Add(dataGridViewRow);
                }



                // Binding a DataSource replaces the designer's Items list. The Value strings, 4 to
                // 10, are what is stored under meituan_price_type. The default "6" selects the
                // single-item member price.
                cmb_price_type.DataSource = new List<ListSource>() {
                    new ListSource(){Name="专柜价格=CONFIG_MIDDLE.cost_price",Value="4"},
                    new ListSource(){Name="零售价格=CONFIG_MIDDLE.retail_price",Value="5"},
                    new ListSource(){Name="单品会员价=CONFIG_MIDDLE.goods_member_price",Value="6"},
                    new ListSource(){Name="生命周期贵宾价=CONFIG_MIDDLE.life_vipprice",Value="7"},
                    new ListSource(){Name="年度贵宾价=CONFIG_MIDDLE.year_vipprice",Value="8"},
                    new ListSource(){Name="季度贵宾价=CONFIG_MIDDLE.quarter_vipprice",Value="9"},
                    new ListSource(){Name="月度贵宾价=CONFIG_MIDDLE.month_vipprice",Value="10"},
                };
                // DisplayMember and ValueMember must be set before SelectedValue is assigned.
                // SelectedValue is matched against each item's Value string.
                this.cmb_price_type.DisplayMember = "Name";
                this.cmb_price_type.ValueMember = "Value";
                this.cmb_price_type.SelectedValue = GlobalHelper._Global.GetSysOptionValue("meituan_price_type", "6");
            }
            catch (Exception ex)
            {
                // ex.ToString includes the exception type, message and stack trace, not only the
                // message.
                MessageBox.Show("查询失败，失败原因："+ex.ToString());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btn_enter_Click(object sender, EventArgs e)
        {
            // Assigned before its only use, the ref argument to SaveSetting.
            string _Msg;
            // AllowUserToAddRows is false, so Rows.Count includes no blank new-row placeholder and
            // every row came from the database query.
            for (var x = 0; x < dg_branchs.Rows.Count; x++)
            {
                // Indexes 0 and 2 depend on the column order built in the constructor. Reordering
                // the columns changes which values are read.
                var BRANCH = dg_branchs.Rows[x].Cells[0].Value;
                // Edits to the token cell reach this value once the cell's edit is committed.
                var TOKEN = dg_branchs.Rows[x].Cells[2].Value;
                // A null or empty token cell leaves the stored token unchanged, so a cell cannot
                // be cleared from here.
                if (TOKEN != null)
                {
                    // The UPDATE matches on meituan_branch alone, so every record with that branch
                    // receives the token whether or not it is authorised. Each row runs its own
                    // statement.
                    if (TOKEN.ToString() != "")
                    {
                        ((DbExecutor)GlobalHelper._Global.GetDBHelper()).ExecuteNonQuery(@"update TB_MEITUAN_USER_BRANCH set meituan_token=@TOKEN where meituan_branch=@BRANCH",
                            new SqlParameter[] { new SqlParameter("@BRANCH", BRANCH.ToString()), new SqlParameter("@TOKEN", TOKEN.ToString()) });
                    }
                }
            }
                // These option writes run once, after the row loop, whether or not any
                // authorised branches are listed.
                GlobalHelper._Global.SetSysOptionValue("meituan_3_stock_sync_state", this.cb_3_stock_sync.Checked ? "1" : "0");
                GlobalHelper._Global.SetSysOptionValue("meituan_sync_stock_state", this.cb_sync_stock.Checked ? "1" : "0");
                // Written as the box's text, which the constructor restores through Text rather
                // than Value.
                GlobalHelper._Global.SetSysOptionValue("meituan_3_stock_sync_num", this.tb_init_stock.Text);
                // Stored exactly as typed, so spacing around the commas is kept.
                GlobalHelper._Global.SetSysOptionValue("meituan_goods_type_no", this.tb_class_no.Text);
                GlobalHelper._Global.SetSysOptionValue("meituan_sync_sell_state", this.cb_update_sell_status.Checked ? "1" : "0");
                // Comes from the bound ListSource.Value, one of "4" to "10".
                GlobalHelper._Global.SetSysOptionValue("meituan_price_type", this.cmb_price_type.SelectedValue.ToString());
                GlobalHelper._Global.SetSysOptionValue("meituan_sync_price_state", this.cb_sync_price.Checked ? "1" : "0");
                GlobalHelper._Global.SetSysOptionValue("meituan_sync_spec_state", this.cb_sync_spec.Checked ? "1" : "0");

                // The operator code is stored exactly as typed, with no trimming or validation.
                GlobalHelper._Global.SetMiddleSysOptionValue("MEITUAN", "meituan_write_off_code", "核销操作员", txtWriteOffSalesman.Text);

                // A SelectedIndex of -1, meaning nothing is selected, also stores "0".
                GlobalHelper._Global.SetMiddleSysOptionValue("MEITUAN", "meituan_order_auto_write_off", "订单自动核销", cbxOrderAutoWriteOff.SelectedIndex==1 ? "1" : "0");

                // Same "1"/"0" encoding as the system-store flags, but written to the middleware
                // store with a Chinese caption as its description.
                GlobalHelper._Global.SetMiddleSysOptionValue("MEITUAN", "meituan_sync_refund_order_state", "退款单同步", this.cb_sync_refund_order.Checked ? "1" : "0");
                // Seconds are kept even though the picker shows only minutes, so the constructor's
                // parse reads back the exact value.
                GlobalHelper._Global.SetMiddleSysOptionValue("MEITUAN", "meituan_sync_refund_order_time", "退款单同步时间", dt_sync_refund_order_time.Value.ToString("yyyy-MM-dd HH:mm:ss"));
            // Reset so that only a message set by SaveSetting is shown.
            _Msg = "";
            // The decimal is cast to int. The box range keeps the value between 3 and 1000.
            if (!MeiTuanHelper._MeiTuanHelper.SaveSetting(cb_auto_sync.Checked, (int)(num_sync_time.Value), ref _Msg))
            {
                // The option writes above have already run, so only the auto-sync pair may be
                // unsaved when this message appears.
                MessageBox.Show(_Msg);
                // On failure the host form is not given DialogResult.OK and stays open.
                return;
            }
            // Reached only when every write above has run and SaveSetting returned true.
            MessageBox.Show("保存成功");

            // Setting DialogResult on a modal host form closes it with OK, and this is reached
            // only after a successful save.
            this.FindForm().DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btn_GetAuth_Click(object sender, EventArgs e)
        {
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Process.Start with a web address hands it to the shell's default handler. returnUrl
            // is filled with an empty string.
            System.Diagnostics.Process.Start(string.Format("http://pos.shop.example/basic/oauth2topu?returnUrl={0}&username=管理员", string.Empty));
        }

        /// <summary>
        /// Standard designer disposal. The container frees its registered components, and the base
        /// call disposes the child controls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Columns.AddRange fixes the grid's column order, which the constructor's cell order and
        /// the save handler's indexes rely on. BeginInit and EndInit let the grid and numeric boxes
        /// accept property values in any order before checking them together.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UBaseSet));
            this.btn_enter = new System.Windows.Forms.Button();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.dg_branchs = new System.Windows.Forms.DataGridView();
            this.user_branch = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.token = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.inout_sheet_no = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.saleflow_com_no = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sync_price_time = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sync_price_com_no = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cb_auto_sync = new System.Windows.Forms.CheckBox();
            this.num_sync_time = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cb_3_stock_sync = new System.Windows.Forms.CheckBox();
            this.tb_init_stock = new System.Windows.Forms.NumericUpDown();
            this.tb_class_no = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cb_update_sell_status = new System.Windows.Forms.CheckBox();
            this.cb_sync_price = new System.Windows.Forms.CheckBox();
            this.cmb_price_type = new System.Windows.Forms.ComboBox();
            this.cb_sync_spec = new System.Windows.Forms.CheckBox();
            this.cb_sync_stock = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cbxOrderAutoWriteOff = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.dt_sync_refund_order_time = new System.Windows.Forms.DateTimePicker();
            this.cb_sync_refund_order = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtWriteOffSalesman = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.dg_branchs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_sync_time)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tb_init_stock)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_enter
            // 
            this.btn_enter.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_enter.Location = new System.Drawing.Point(788, 545);
            this.btn_enter.Name = "btn_enter";
            this.btn_enter.Size = new System.Drawing.Size(118, 40);
            this.btn_enter.TabIndex = 92;
            this.btn_enter.Text = "保存";
            this.btn_enter.UseVisualStyleBackColor = true;
            this.btn_enter.Click += new System.EventHandler(this.btn_enter_Click);
            // 
            // linkLabel1
            // 
            this.linkLabel1.LinkArea = new System.Windows.Forms.LinkArea(0, 51);
            this.linkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabel1.Location = new System.Drawing.Point(13, 180);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(173, 57);
            this.linkLabel1.TabIndex = 115;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "请先前往（收银结算平台）授权。如果更新授权信息，请在这里同步正确的TOKEN";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // dg_branchs
            // 
            this.dg_branchs.AllowUserToAddRows = false;
            this.dg_branchs.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle21.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle21.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle21.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle21.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle21.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle21.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dg_branchs.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle21;
            this.dg_branchs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dg_branchs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.user_branch,
            this.pid,
            this.token,
            this.inout_sheet_no,
            this.saleflow_com_no,
            this.sync_price_time,
            this.sync_price_com_no});
            dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle22.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle22.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle22.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle22.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle22.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle22.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dg_branchs.DefaultCellStyle = dataGridViewCellStyle22;
            this.dg_branchs.Dock = System.Windows.Forms.DockStyle.Top;
            this.dg_branchs.GridColor = System.Drawing.SystemColors.Control;
            this.dg_branchs.Location = new System.Drawing.Point(0, 0);
            this.dg_branchs.Name = "dg_branchs";
            dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle23.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle23.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle23.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle23.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle23.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle23.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dg_branchs.RowHeadersDefaultCellStyle = dataGridViewCellStyle23;
            this.dg_branchs.RowTemplate.Height = 23;
            this.dg_branchs.Size = new System.Drawing.Size(940, 172);
            this.dg_branchs.TabIndex = 116;
            // 
            // user_branch
            // 
            this.user_branch.HeaderText = "门店";
            this.user_branch.Name = "user_branch";
            this.user_branch.ReadOnly = true;
            // 
            // pid
            // 
            this.pid.HeaderText = "门店ID";
            this.pid.Name = "pid";
            this.pid.ReadOnly = true;
            this.pid.Width = 250;
            // 
            // token
            // 
            this.token.HeaderText = "TOKEN";
            this.token.Name = "token";
            this.token.Width = 220;
            // 
            // inout_sheet_no
            // 
            this.inout_sheet_no.HeaderText = "入账出库";
            this.inout_sheet_no.Name = "inout_sheet_no";
            this.inout_sheet_no.ReadOnly = true;
            this.inout_sheet_no.Width = 120;
            // 
            // saleflow_com_no
            // 
            this.saleflow_com_no.HeaderText = "销售单";
            this.saleflow_com_no.Name = "saleflow_com_no";
            this.saleflow_com_no.ReadOnly = true;
            // 
            // sync_price_time
            // 
            this.sync_price_time.HeaderText = "价格方案生效时间";
            this.sync_price_time.Name = "sync_price_time";
            this.sync_price_time.ReadOnly = true;
            // 
            // sync_price_com_no
            // 
            this.sync_price_com_no.HeaderText = "价格方案开础单编号";
            this.sync_price_com_no.Name = "sync_price_com_no";
            this.sync_price_com_no.ReadOnly = true;
            // 
            // cb_auto_sync
            // 
            this.cb_auto_sync.AutoSize = true;
            this.cb_auto_sync.Location = new System.Drawing.Point(241, 179);
            this.cb_auto_sync.Name = "cb_auto_sync";
            this.cb_auto_sync.Size = new System.Drawing.Size(228, 16);
            this.cb_auto_sync.TabIndex = 117;
            this.cb_auto_sync.Text = "条码自动同步最近商品信息";
            this.cb_auto_sync.UseVisualStyleBackColor = true;
            // 
            // num_sync_time
            // 
            this.num_sync_time.Location = new System.Drawing.Point(469, 176);
            this.num_sync_time.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.num_sync_time.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.num_sync_time.Name = "num_sync_time";
            this.num_sync_time.Size = new System.Drawing.Size(85, 21);
            this.num_sync_time.TabIndex = 118;
            this.num_sync_time.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(561, 182);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(125, 12);
            this.label1.TabIndex = 119;
            this.label1.Text = "秒内数据实时同步到平台";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(326, 61);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(185, 12);
            this.label3.TabIndex = 119;
            this.label3.Text = "1000表示库存无限，3表示最低库存3。";
            // 
            // cb_3_stock_sync
            // 
            this.cb_3_stock_sync.AutoSize = true;
            this.cb_3_stock_sync.Location = new System.Drawing.Point(6, 58);
            this.cb_3_stock_sync.Name = "cb_3_stock_sync";
            this.cb_3_stock_sync.Size = new System.Drawing.Size(228, 16);
            this.cb_3_stock_sync.TabIndex = 117;
            this.cb_3_stock_sync.Text = "商品档案启用时同步库存正数";
            this.cb_3_stock_sync.UseVisualStyleBackColor = true;
            // 
            // tb_init_stock
            // 
            this.tb_init_stock.Location = new System.Drawing.Point(235, 56);
            this.tb_init_stock.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.tb_init_stock.Name = "tb_init_stock";
            this.tb_init_stock.Size = new System.Drawing.Size(85, 21);
            this.tb_init_stock.TabIndex = 118;
            // 
            // tb_class_no
            // 
            this.tb_class_no.Location = new System.Drawing.Point(6, 83);
            this.tb_class_no.Name = "tb_class_no";
            this.tb_class_no.Size = new System.Drawing.Size(118, 21);
            this.tb_class_no.TabIndex = 120;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(125, 87);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(485, 12);
            this.label2.TabIndex = 119;
            this.label2.Text = "27，28表示选择的商品在商品类型中具有该类型的商品才执行商品同步，多个类型用英文逗号分开";
            // 
            // cb_update_sell_status
            // 
            this.cb_update_sell_status.AutoSize = true;
            this.cb_update_sell_status.Location = new System.Drawing.Point(6, 112);
            this.cb_update_sell_status.Name = "cb_update_sell_status";
            this.cb_update_sell_status.Size = new System.Drawing.Size(384, 16);
            this.cb_update_sell_status.TabIndex = 117;
            this.cb_update_sell_status.Text = "同步商品“在售月份+销售状态”数据到美团POI。";
            this.cb_update_sell_status.UseVisualStyleBackColor = true;
            // 
            // cb_sync_price
            // 
            this.cb_sync_price.AutoSize = true;
            this.cb_sync_price.Location = new System.Drawing.Point(6, 23);
            this.cb_sync_price.Name = "cb_sync_price";
            this.cb_sync_price.Size = new System.Drawing.Size(312, 16);
            this.cb_sync_price.TabIndex = 117;
            this.cb_sync_price.Text = "启用价格设置变更时会同步价格设置到美团POI ";
            this.cb_sync_price.UseVisualStyleBackColor = true;
            // 
            // cmb_price_type
            // 
            this.cmb_price_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_price_type.FormattingEnabled = true;
            this.cmb_price_type.Items.AddRange(new object[] {
            "专柜价格=CONFIG_MIDDLE.cost_price",
            "零售价格=CONFIG_MIDDLE.retail_price",
            "单品会员价=CONFIG_MIDDLE.goods_member_price",
            "生命周期贵宾价=CONFIG_MIDDLE.life_vipprice",
            "年度贵宾价=CONFIG_MIDDLE.year_vipprice",
            "季度贵宾价=CONFIG_MIDDLE.quarter_vipprice",
            "月度贵宾价=CONFIG_MIDDLE.month_vipprice"});
            this.cmb_price_type.Location = new System.Drawing.Point(324, 20);
            this.cmb_price_type.Name = "cmb_price_type";
            this.cmb_price_type.Size = new System.Drawing.Size(121, 20);
            this.cmb_price_type.TabIndex = 122;
            // 
            // cb_sync_spec
            // 
            this.cb_sync_spec.AutoSize = true;
            this.cb_sync_spec.Location = new System.Drawing.Point(6, 52);
            this.cb_sync_spec.Name = "cb_sync_spec";
            this.cb_sync_spec.Size = new System.Drawing.Size(444, 16);
            this.cb_sync_spec.TabIndex = 117;
            this.cb_sync_spec.Text = "启用商品档案时同步商品规格到美团POI（规格值格式：美团规格属性value_id_第三方公司编码）";
            this.cb_sync_spec.UseVisualStyleBackColor = true;
            // 
            // cb_sync_stock
            // 
            this.cb_sync_stock.AutoSize = true;
            this.cb_sync_stock.Checked = true;
            this.cb_sync_stock.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_sync_stock.Location = new System.Drawing.Point(6, 26);
            this.cb_sync_stock.Name = "cb_sync_stock";
            this.cb_sync_stock.Size = new System.Drawing.Size(270, 16);
            this.cb_sync_stock.TabIndex = 123;
            this.cb_sync_stock.Text = "启用库存设置变更时会同步库存设置到美团POI";
            this.cb_sync_stock.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cb_sync_stock);
            this.groupBox1.Controls.Add(this.cb_3_stock_sync);
            this.groupBox1.Controls.Add(this.cb_update_sell_status);
            this.groupBox1.Controls.Add(this.tb_init_stock);
            this.groupBox1.Controls.Add(this.tb_class_no);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(235, 211);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(671, 139);
            this.groupBox1.TabIndex = 124;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "库存设置";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cb_sync_price);
            this.groupBox2.Controls.Add(this.cb_sync_spec);
            this.groupBox2.Controls.Add(this.cmb_price_type);
            this.groupBox2.Location = new System.Drawing.Point(235, 356);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(671, 78);
            this.groupBox2.TabIndex = 125;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "价格设置";
            // 
            // richTextBox1
            // 
            this.richTextBox1.BackColor = System.Drawing.Color.White;
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox1.Location = new System.Drawing.Point(15, 307);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(169, 155);
            this.richTextBox1.TabIndex = 126;
            this.richTextBox1.Text = resources.GetString("richTextBox1.Text");
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(11, 238);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(221, 60);
            this.label5.TabIndex = 119;
            this.label5.Text = "【更新库存、价格、规格说明】\r\n美团POI只支持我们本地库存大于\r\n0时，自动更新可售时间上架商品。\r\n这意味着，对于在美团POI已经\r\n录入的门店商品，需要把从三方\r\n平台推送的库存规格更新成大工\r\n" +
                "0，这样商品才可以上架，从而让\r\n用户下单。" +
                "\r\n";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.txtWriteOffSalesman);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.cbxOrderAutoWriteOff);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.dt_sync_refund_order_time);
            this.groupBox3.Controls.Add(this.cb_sync_refund_order);
            this.groupBox3.Location = new System.Drawing.Point(235, 440);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(671, 81);
            this.groupBox3.TabIndex = 127;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "其他";
            // 
            // cbxOrderAutoWriteOff
            // 
            this.cbxOrderAutoWriteOff.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxOrderAutoWriteOff.FormattingEnabled = true;
            this.cbxOrderAutoWriteOff.Items.AddRange(new object[] {
            "不自动",
            "自动"});
            this.cbxOrderAutoWriteOff.Location = new System.Drawing.Point(86, 20);
            this.cbxOrderAutoWriteOff.Name = "cbxOrderAutoWriteOff";
            this.cbxOrderAutoWriteOff.Size = new System.Drawing.Size(131, 20);
            this.cbxOrderAutoWriteOff.TabIndex = 121;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(3, 25);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(77, 12);
            this.label9.TabIndex = 120;
            this.label9.Text = "订单自动核销";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(144, 52);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(317, 12);
            this.label4.TabIndex = 119;
            this.label4.Text = "开始时间早于此的美团POI服务器今日退款单将不会被自动拉取";
            // 
            // dt_sync_refund_order_time
            // 
            this.dt_sync_refund_order_time.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dt_sync_refund_order_time.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dt_sync_refund_order_time.Location = new System.Drawing.Point(52, 48);
            this.dt_sync_refund_order_time.Name = "dt_sync_refund_order_time";
            this.dt_sync_refund_order_time.ShowUpDown = true;
            this.dt_sync_refund_order_time.Size = new System.Drawing.Size(86, 21);
            this.dt_sync_refund_order_time.TabIndex = 118;
            this.dt_sync_refund_order_time.Value = new System.DateTime(2023, 5, 15, 22, 31, 0, 0);
            // 
            // cb_sync_refund_order
            // 
            this.cb_sync_refund_order.AutoSize = true;
            this.cb_sync_refund_order.Location = new System.Drawing.Point(4, 51);
            this.cb_sync_refund_order.Name = "cb_sync_refund_order";
            this.cb_sync_refund_order.Size = new System.Drawing.Size(48, 16);
            this.cb_sync_refund_order.TabIndex = 117;
            this.cb_sync_refund_order.Text = "退款";
            this.cb_sync_refund_order.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(272, 23);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(173, 12);
            this.label6.TabIndex = 122;
            this.label6.Text = "核销操作员(指编码，如002)：";
            // 
            // txtWriteOffSalesman
            // 
            this.txtWriteOffSalesman.Location = new System.Drawing.Point(448, 19);
            this.txtWriteOffSalesman.Name = "txtWriteOffSalesman";
            this.txtWriteOffSalesman.Size = new System.Drawing.Size(36, 21);
            this.txtWriteOffSalesman.TabIndex = 123;
            this.txtWriteOffSalesman.Text = "admin";
            // 
            // UBaseSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.num_sync_time);
            this.Controls.Add(this.cb_auto_sync);
            this.Controls.Add(this.dg_branchs);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.btn_enter);
            this.Name = "UBaseSet";
            this.Size = new System.Drawing.Size(940, 621);
            ((System.ComponentModel.ISupportInitialize)(this.dg_branchs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_sync_time)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tb_init_stock)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
