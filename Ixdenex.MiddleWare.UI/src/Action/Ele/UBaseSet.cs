/*
 * Settings screen for shop and branch sync options, backed by stored option strings and the
 * EC_Branch_Info table. The constructor reads each option and the auto-sync settings into the
 * controls, then builds one grid row per valid branch. The save click walks those rows, updates
 * each branch that has a shop account, writes every option back, and finally saves the auto-sync
 * switch and interval through EleHelper. The two methods share no fields of their own: the
 * controls carry all state between load and save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.UI.Action.Ele
{
    /// <summary>
    /// Settings panel that loads the branch and shop-account grid plus the sync options from the
    /// database, and writes them back when the save button is clicked.
    /// </summary>
    public class UBaseSet : UserControl
    {
        /// <summary>
        /// Loads all settings as soon as the control is built, with no separate Load step. Every
        /// read sits in one try block, so the first exception leaves all later controls at their
        /// designer defaults.
        /// </summary>
        public UBaseSet()
        {
            // Must run first, because every control field is null until the designer code creates
            // it.
            InitializeComponent();

            // Passed by ref to GetDatabaseInfo, which fills it with the error text when it reports
            // failure.
            string err = "";
            try
            {
                // Stored flags are strings, and only the exact text "true" counts as on. Any other
                // value, including "True", leaves the box unchecked.
                cb_3_stock_sync.Checked = (GlobalHelper._Global.GetSysOptionValue("3_stock_sync", "false") == "true");
                // tb_init_stock is a NumericUpDown with a range of 0 to 10000, so the stored text
                // is parsed against that range.
                tb_init_stock.Text = GlobalHelper._Global.GetSysOptionValue("3_stock_init", "10");
                // Stored and saved as plain text; the label asks for comma-separated class
                // numbers, but nothing here splits or checks them.
                tb_class_no.Text = GlobalHelper._Global.GetSysOptionValue("3_class_no", "");
                // The same option is read again near the end of the try block, so this box ends
                // with the same value unless an exception happens in between.
                cb_update_sell_status.Checked = (GlobalHelper._Global.GetSysOptionValue("auto_update_sell_status", "false") == "true");
                // This flag defaults to "true", unlike the other flags, so a missing option
                // selects 是 rather than 否.
                bool tmp = (GlobalHelper._Global.GetSysOptionValue("order_auto_write_off", "true") == "true");
                // Item 0 is "是" (yes) and item 1 is "否" (no). The save handler uses the same index
                // mapping, so the item order must stay fixed.
                cbxOrderAutoWriteOff.SelectedIndex = tmp ? 0 : 1;

                // Starting values handed to GetDatabaseInfo by ref; they remain in effect if the
                // helper leaves them unchanged.
                bool auto_inventory = false;
                int inv_time = 5;
                // If this fails, the error is shown but loading goes on with the defaults: auto
                // sync off and 5 seconds.
                if (!EleHelper._EleHelper.GetDatabaseInfo(ref auto_inventory, ref inv_time, ref err))
                {
                    MessageBox.Show(err);
                }

                // Shows whatever GetDatabaseInfo left in auto_inventory, which is false if it
                // never set it.
                cb_auto_sync.Checked = auto_inventory;
                // num_sync_time only accepts 3 to 1000. A value outside that range throws, and the
                // catch below then skips the rest of the loading, including the grid and the sync
                // switches.
                num_sync_time.Value = (decimal)inv_time;

                // Only branches marked valid are listed, so invalid branches are never shown or
                // saved from here.
                string sql = "select * from EC_Branch_Info where is_valid = 1";
                // Only the first table of the returned set is read; an empty table simply leaves
                // the grid with no rows.
                var ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(sql);
                // Cells are added in the same order as the designer columns. The save handler
                // reads them by index, so reordering either side changes which value goes to which
                // parameter.
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // Rows are built by hand instead of through data binding, so the grid has no
                    // data source and each cell is edited in place.
                    DataGridViewRow dgv_row = new DataGridViewRow();

                    var c1 = new DataGridViewTextBoxCell();
                    // This cell keeps the raw database value. The others go through ToString,
                    // which turns a DBNull into an empty string.
                    c1.Value = row["user_branch"];
                    dgv_row.Cells.Add(c1);

                    var c2 = new DataGridViewTextBoxCell();
                    c2.Value = row["pid"].ToString();
                    dgv_row.Cells.Add(c2);

                    var c3 = new DataGridViewTextBoxCell();
                    // Editable in the grid; the save handler uses this cell to decide whether the
                    // row is written.
                    c3.Value = row["shop_id"].ToString();
                    dgv_row.Cells.Add(c3);

                    var c4 = new DataGridViewTextBoxCell();
                    c4.Value = row["key"].ToString();
                    dgv_row.Cells.Add(c4);

                    var c5 = new DataGridViewTextBoxCell();
                    c5.Value = row["secret"].ToString();
                    dgv_row.Cells.Add(c5);

                    var c6 = new DataGridViewTextBoxCell();
                    c6.Value = row["inout_sheet_no"].ToString();
                    dgv_row.Cells.Add(c6);

                    var c7 = new DataGridViewTextBoxCell();
                    c7.Value = row["saleflow_com_no"].ToString();
                    dgv_row.Cells.Add(c7);

                    var c8 = new DataGridViewTextBoxCell();
                    c8.Value = row["sync_price_time"].ToString();
                    dgv_row.Cells.Add(c8);

                    var c9 = new DataGridViewTextBoxCell();
                    c9.Value = row["sync_price_com_no"].ToString();
                    dgv_row.Cells.Add(c9);

                    dg_branchs.Rows.Add(dgv_row);
                }

                // 同步价格列表
                cmb_price_type.DataSource = new List<ListSource>()
                    {
                        new ListSource(){ Name ="零售价",   Value="零售价"},
                        new ListSource(){ Name ="促销价1",  Value="促销价1"},
                        new ListSource(){ Name ="促销价2",  Value="促销价2"},
                        new ListSource(){ Name ="平台促销价",  Value="平台促销价"},
                        new ListSource(){ Name ="拼团价",  Value="拼团价"},
                        new ListSource(){ Name ="分享价",  Value="分享价"},
                        new ListSource(){ Name ="批发价",  Value="批发价"},
                    };
                // Display and value names match the ListSource properties, so the shown text and
                // the stored value are the same string.
                cmb_price_type.DisplayMember = "Name";
                cmb_price_type.ValueMember = "Value";
                //根据数据库设置赋值

                cb_sync_stock.Checked = (GlobalHelper._Global.GetSysOptionValue("sync_stock", "false") == "true");
                // This must come after DataSource and ValueMember are set, so the stored text is
                // matched against the Value member of the list items.
                cmb_price_type.SelectedValue = GlobalHelper._Global.GetSysOptionValue("sync_price_type", "促销价2");
                // Like the other flags, only the exact text "true" checks the box.
                cb_sync_price.Checked = (GlobalHelper._Global.GetSysOptionValue("sync_price", "false") == "true");
                cb_sync_spec.Checked = (GlobalHelper._Global.GetSysOptionValue("sync_spec", "false") == "true");
                cb_update_sell_status.Checked = (GlobalHelper._Global.GetSysOptionValue("auto_update_sell_status", "false") == "true");
            }
            catch (Exception ex)
            {
                // ToString includes the exception type and stack trace, not just the message.
                MessageBox.Show(@"初始化控件异常："+ex.ToString());
            }
        }

        /// <summary>
        /// Writes grid rows first, then the option strings, then the auto-sync settings. A failure
        /// in the last step still leaves the first two saved.
        /// </summary>
        private void btn_enter_Click(object sender, EventArgs e)
        {
            // AllowUserToAddRows is false, so the grid has no blank new-row line and every row
            // counted here came from the database.
            for (int i = 0; i < dg_branchs.Rows.Count; i++)
            {
                // Index 0 is user_branch and index 2 is shop_id, following the column order set in
                // InitializeComponent.
                var user_branch = (dg_branchs.Rows[i].Cells[0]).Value;
                var shop_id = (dg_branchs.Rows[i].Cells[2]).Value;

                // Rows with an empty shop account are not sent to update_branch. The options below
                // are still written for them.
                if (shop_id != null && shop_id.ToString() != "")
                {
                    try
                    {
                        // The first cell is sent as @pid and the shop account as @shop_id, both as
                        // strings. The sheet-number cells are passed as their raw cell values.
                        var parameters = new SqlParameter[]
                            {
                                new SqlParameter("@pid",user_branch.ToString()),
                                new SqlParameter("@shop_id",shop_id.ToString()),
                                new SqlParameter("@inout_sheet_no",dg_branchs.Rows[i].Cells[5].Value),
                                new SqlParameter("@saleflow_com_no",dg_branchs.Rows[i].Cells[6].Value),
                            };
                        // Runs once per row that has a shop account. Each call is separate, so a
                        // later failure does not undo rows already written.
                        GlobalHelper._Global.GetDBHelper().ExecuteNonQuery("update_branch", parameters);
                    }
                    catch (Exception ex)
                    {
                        // A failing row only shows its error, and the loop moves on to the next
                        // row.
                        MessageBox.Show(ex.ToString());
                    }
                }
            }

            // The options are written once, after the row loop, whether or not the grid
            // has rows.
            GlobalHelper._Global.SetSysOptionValue("3_stock_sync", cb_3_stock_sync.Checked ? "true" : "false");
            GlobalHelper._Global.SetSysOptionValue("3_stock_init", tb_init_stock.Text);
            GlobalHelper._Global.SetSysOptionValue("3_class_no", tb_class_no.Text);
            GlobalHelper._Global.SetSysOptionValue("auto_update_sell_status", cb_update_sell_status.Checked ? "true" : "false");
            GlobalHelper._Global.SetSysOptionValue("order_auto_write_off", this.cbxOrderAutoWriteOff.SelectedIndex==0?"true":"false");
            GlobalHelper._Global.SetSysOptionValue("sync_stock", this.cb_sync_stock.Checked ? "true" : "false");
            GlobalHelper._Global.SetSysOptionValue("sync_price_type", cmb_price_type.SelectedValue.ToString());
            GlobalHelper._Global.SetSysOptionValue("sync_price", cb_sync_price.Checked?"true":"false");
            GlobalHelper._Global.SetSysOptionValue("sync_spec", cb_sync_spec.Checked ? "true" : "false");

            // Reused here to receive the message SaveSetting reports on failure.
            string err = "";
            // This runs after all rows and options have been written. A failure here returns
            // early, but those earlier writes stay in place and the host form stays open.
            if (!EleHelper._EleHelper.SaveSetting(cb_auto_sync.Checked, (int)this.num_sync_time.Value, ref err))
            {
                MessageBox.Show(err);
                return;
            }

            // Shown only after SaveSetting succeeds.
            MessageBox.Show("保存成功！");

            // Setting DialogResult on the host form closes it when it is shown modally and reports
            // OK to the caller.
            this.FindForm().DialogResult = DialogResult.OK;
            
        }


        #region Components Initializer
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components stays null because InitializeComponent never creates a container. In that
            // case only the base disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs whether or not disposing is true, so the child controls added in
            // InitializeComponent are always passed to the base class.
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btn_enter = new System.Windows.Forms.Button();
            this.dg_branchs = new System.Windows.Forms.DataGridView();
            this.user_branch = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.shop_id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.key = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.secret = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cb_sync_stock = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cb_sync_price = new System.Windows.Forms.CheckBox();
            this.cb_sync_spec = new System.Windows.Forms.CheckBox();
            this.cmb_price_type = new System.Windows.Forms.ComboBox();
            this.cbxOrderAutoWriteOff = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dg_branchs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_sync_time)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tb_init_stock)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_enter
            // 
            this.btn_enter.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_enter.Location = new System.Drawing.Point(255, 560);
            this.btn_enter.Name = "btn_enter";
            this.btn_enter.Size = new System.Drawing.Size(118, 40);
            this.btn_enter.TabIndex = 92;
            this.btn_enter.Text = "保存";
            this.btn_enter.UseVisualStyleBackColor = true;
            this.btn_enter.Click += new System.EventHandler(this.btn_enter_Click);
            // 
            // dg_branchs
            // 
            this.dg_branchs.AllowUserToAddRows = false;
            this.dg_branchs.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dg_branchs.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dg_branchs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dg_branchs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.user_branch,
            this.pid,
            this.shop_id,
            this.key,
            this.secret,
            this.inout_sheet_no,
            this.saleflow_com_no,
            this.sync_price_time,
            this.sync_price_com_no});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dg_branchs.DefaultCellStyle = dataGridViewCellStyle2;
            this.dg_branchs.Dock = System.Windows.Forms.DockStyle.Top;
            this.dg_branchs.GridColor = System.Drawing.SystemColors.Control;
            this.dg_branchs.Location = new System.Drawing.Point(0, 0);
            this.dg_branchs.Name = "dg_branchs";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dg_branchs.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dg_branchs.RowTemplate.Height = 23;
            this.dg_branchs.Size = new System.Drawing.Size(940, 294);
            this.dg_branchs.TabIndex = 116;
            // 
            // user_branch
            // 
            this.user_branch.HeaderText = "管理组织";
            this.user_branch.Name = "user_branch";
            this.user_branch.ReadOnly = true;
            this.user_branch.Width = 80;
            // 
            // pid
            // 
            this.pid.HeaderText = "平台ID";
            this.pid.Name = "pid";
            this.pid.ReadOnly = true;
            this.pid.Width = 180;
            // 
            // shop_id
            // 
            this.shop_id.HeaderText = "电商账套";
            this.shop_id.Name = "shop_id";
            this.shop_id.Width = 220;
            // 
            // key
            // 
            this.key.HeaderText = "Key";
            this.key.Name = "key";
            // 
            // secret
            // 
            this.secret.HeaderText = "Secret";
            this.secret.Name = "secret";
            // 
            // inout_sheet_no
            // 
            this.inout_sheet_no.HeaderText = "出库单类型编号";
            this.inout_sheet_no.Name = "inout_sheet_no";
            this.inout_sheet_no.ReadOnly = true;
            this.inout_sheet_no.Width = 120;
            // 
            // saleflow_com_no
            // 
            this.saleflow_com_no.HeaderText = "销售单类型编号";
            this.saleflow_com_no.Name = "saleflow_com_no";
            this.saleflow_com_no.ReadOnly = true;
            // 
            // sync_price_time
            // 
            this.sync_price_time.HeaderText = "价格同步至";
            this.sync_price_time.Name = "sync_price_time";
            this.sync_price_time.ReadOnly = true;
            // 
            // sync_price_com_no
            // 
            this.sync_price_com_no.HeaderText = "价格同步单据类型编号";
            this.sync_price_com_no.Name = "sync_price_com_no";
            this.sync_price_com_no.ReadOnly = true;
            // 
            // cb_auto_sync
            // 
            this.cb_auto_sync.AutoSize = true;
            this.cb_auto_sync.Location = new System.Drawing.Point(255, 310);
            this.cb_auto_sync.Name = "cb_auto_sync";
            this.cb_auto_sync.Size = new System.Drawing.Size(228, 16);
            this.cb_auto_sync.TabIndex = 117;
            this.cb_auto_sync.Text = "客户端开启后自动更新库存（开关）";
            this.cb_auto_sync.UseVisualStyleBackColor = true;
            // 
            // num_sync_time
            // 
            this.num_sync_time.Location = new System.Drawing.Point(483, 307);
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
            10,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(575, 313);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(125, 12);
            this.label1.TabIndex = 119;
            this.label1.Text = "同步时间间隔（秒）：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(326, 51);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(185, 12);
            this.label3.TabIndex = 119;
            this.label3.Text = "初始库存：";
            // 
            // tb_init_stock
            // 
            this.tb_init_stock.Location = new System.Drawing.Point(235, 46);
            this.tb_init_stock.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.tb_init_stock.Name = "tb_init_stock";
            this.tb_init_stock.Size = new System.Drawing.Size(85, 21);
            this.tb_init_stock.TabIndex = 118;
            // 
            // cb_3_stock_sync
            // 
            this.cb_3_stock_sync.AutoSize = true;
            this.cb_3_stock_sync.Location = new System.Drawing.Point(6, 48);
            this.cb_3_stock_sync.Name = "cb_3_stock_sync";
            this.cb_3_stock_sync.Size = new System.Drawing.Size(228, 16);
            this.cb_3_stock_sync.TabIndex = 117;
            this.cb_3_stock_sync.Text = "3云仓库存是否参与计算（正数）：";
            this.cb_3_stock_sync.UseVisualStyleBackColor = true;
            // 
            // tb_class_no
            // 
            this.tb_class_no.Location = new System.Drawing.Point(6, 73);
            this.tb_class_no.Name = "tb_class_no";
            this.tb_class_no.Size = new System.Drawing.Size(118, 21);
            this.tb_class_no.TabIndex = 120;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(125, 77);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(485, 12);
            this.label2.TabIndex = 119;
            this.label2.Text = "库存分类不在范围内的，库存为0（多个类目逗号隔开,例如\"101,102\"）：";
            // 
            // cb_sync_spec
            // 
            this.cb_sync_spec.AutoSize = true;
            this.cb_sync_spec.Location = new System.Drawing.Point(6, 52);
            this.cb_sync_spec.Name = "cb_sync_spec";
            this.cb_sync_spec.Size = new System.Drawing.Size(444, 16);
            this.cb_sync_spec.TabIndex = 117;
            this.cb_sync_spec.Text = "规格名称和规格备注同步是否优先用电商的；关闭则优先使用3云仓的";
            this.cb_sync_spec.UseVisualStyleBackColor = true;
            // 
            // cb_update_sell_status
            // 
            this.cb_update_sell_status.AutoSize = true;
            this.cb_update_sell_status.Location = new System.Drawing.Point(6, 100);
            this.cb_update_sell_status.Name = "cb_update_sell_status";
            this.cb_update_sell_status.Size = new System.Drawing.Size(348, 16);
            this.cb_update_sell_status.TabIndex = 121;
            this.cb_update_sell_status.Text = "同步淘宝宝贝状态（自动上下架，关闭则需要手动上下架）";
            this.cb_update_sell_status.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cb_sync_stock);
            this.groupBox1.Controls.Add(this.cb_update_sell_status);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tb_class_no);
            this.groupBox1.Controls.Add(this.cb_3_stock_sync);
            this.groupBox1.Controls.Add(this.tb_init_stock);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(250, 334);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(671, 126);
            this.groupBox1.TabIndex = 125;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "库存相关";
            // 
            // cbxOrderAutoWriteOff
            // 
            this.cbxOrderAutoWriteOff.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxOrderAutoWriteOff.FormattingEnabled = true;
            this.cbxOrderAutoWriteOff.Items.AddRange(new object[] {
            "是",
            "否"});
            this.cbxOrderAutoWriteOff.Location = new System.Drawing.Point(815, 308);
            this.cbxOrderAutoWriteOff.Name = "cbxOrderAutoWriteOff";
            this.cbxOrderAutoWriteOff.Size = new System.Drawing.Size(106, 20);
            this.cbxOrderAutoWriteOff.TabIndex = 127;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(732, 313);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(77, 12);
            this.label9.TabIndex = 128;
            this.label9.Text = "发货自动核销：";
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
            this.cb_sync_stock.Text = "同步库存（总开关，关闭则下面的开关全部不生效）";
            this.cb_sync_stock.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cb_sync_price);
            this.groupBox2.Controls.Add(this.cb_sync_spec);
            this.groupBox2.Controls.Add(this.cmb_price_type);
            this.groupBox2.Location = new System.Drawing.Point(250, 466);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(671, 78);
            this.groupBox2.TabIndex = 126;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "其他同步开关";
            // 
            // cb_sync_price
            // 
            this.cb_sync_price.AutoSize = true;
            this.cb_sync_price.Location = new System.Drawing.Point(6, 23);
            this.cb_sync_price.Name = "cb_sync_price";
            this.cb_sync_price.Size = new System.Drawing.Size(324, 16);
            this.cb_sync_price.TabIndex = 117;
            this.cb_sync_price.Text = "同步电商价格（总开关，关闭则下面库存的开关全部不生效）";
            this.cb_sync_price.UseVisualStyleBackColor = true;
            // 
            // cmb_price_type
            // 
            this.cmb_price_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_price_type.FormattingEnabled = true;
            this.cmb_price_type.Items.AddRange(new object[] {
            "零售价",
            "促销价1",
            "促销价2",
            "平台促销价",
            "拼团价",
            "分享价",
            "批发价"});
            this.cmb_price_type.Location = new System.Drawing.Point(334, 20);
            this.cmb_price_type.Name = "cmb_price_type";
            this.cmb_price_type.Size = new System.Drawing.Size(121, 20);
            this.cmb_price_type.TabIndex = 122;
            // 
            // UBaseSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label9);
            this.Controls.Add(this.cbxOrderAutoWriteOff);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.num_sync_time);
            this.Controls.Add(this.cb_auto_sync);
            this.Controls.Add(this.dg_branchs);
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
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btn_enter;
        /// <summary>
        /// Filled row by row in the constructor with nine cells that match the nine designer
        /// columns.
        /// </summary>
        private System.Windows.Forms.DataGridView dg_branchs;
        private System.Windows.Forms.CheckBox cb_auto_sync;
        /// <summary>
        /// The designer value of 10 is replaced in the constructor, where 5 is used if the database
        /// helper does not set the interval.
        /// </summary>
        private System.Windows.Forms.NumericUpDown num_sync_time;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox cb_3_stock_sync;
        private System.Windows.Forms.NumericUpDown tb_init_stock;
        private System.Windows.Forms.TextBox tb_class_no;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox cb_update_sell_status;
        private System.Windows.Forms.DataGridViewTextBoxColumn user_branch;
        private System.Windows.Forms.DataGridViewTextBoxColumn pid;
        private System.Windows.Forms.DataGridViewTextBoxColumn shop_id;
        private System.Windows.Forms.DataGridViewTextBoxColumn key;
        private System.Windows.Forms.DataGridViewTextBoxColumn secret;
        private System.Windows.Forms.DataGridViewTextBoxColumn inout_sheet_no;
        private System.Windows.Forms.DataGridViewTextBoxColumn saleflow_com_no;
        private System.Windows.Forms.DataGridViewTextBoxColumn sync_price_time;
        private System.Windows.Forms.DataGridViewTextBoxColumn sync_price_com_no;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Checked by default in the designer, so it stays checked if loading stops before the
        /// stored option is applied.
        /// </summary>
        private System.Windows.Forms.CheckBox cb_sync_stock;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox cb_sync_price;
        private System.Windows.Forms.CheckBox cb_sync_spec;
        /// <summary>
        /// The designer fills the same seven texts that the constructor later supplies as its
        /// DataSource list.
        /// </summary>
        private System.Windows.Forms.ComboBox cmb_price_type;
        private System.Windows.Forms.ComboBox cbxOrderAutoWriteOff;
        private System.Windows.Forms.Label label9;

        #endregion
    }
}
