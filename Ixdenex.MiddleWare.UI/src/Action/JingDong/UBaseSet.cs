/*
 * Edits the JingDong settings for stores and branches. The constructor reads system options and
 * the auto-check settings from JingDongHelper into the controls. It then lists wms2erp_user_branch
 * rows in a grid whose cells are added in the designer's column order. The confirm button writes
 * each row that has a 百胜门店 value back to that table, stores the options under the same names they
 * were read from, and then saves the auto-check flag and interval. If the row check or the helper
 * save fails, a message is shown and the form stays open. InitializeComponent builds the layout,
 * which includes a hidden price group and hidden columns.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.UI.Action.JingDong
{
    public class UBaseSet : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btn_enter;
        private System.Windows.Forms.DataGridView dg_branchs;
        private System.Windows.Forms.CheckBox cb_auto_sync;
        /// <summary>
        /// Holds the check interval in minutes, limited by the designer to 3 through 1000 with 5 as
        /// the starting value.
        /// </summary>
        private System.Windows.Forms.NumericUpDown num_sync_time;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox cb_3_stock_sync;
        /// <summary>
        /// A NumericUpDown limited to 0 through 10000 (Maximum 0x2710, default Minimum). Both load
        /// and save go through its Text rather than Value.
        /// </summary>
        private System.Windows.Forms.NumericUpDown tb_init_stock;
        /// <summary>
        /// Free text for category codes; per label2 several codes are separated by commas, such as
        /// 1,2,3.
        /// </summary>
        private System.Windows.Forms.TextBox tb_class_no;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox cb_update_sell_status;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox cb_sync_stock;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox cb_sync_price;
        private System.Windows.Forms.CheckBox cb_sync_spec;
        /// <summary>
        /// The designer fills Items with plain strings. The constructor then replaces the contents
        /// with a DataSource whose Value strings are the saved option values.
        /// </summary>
        private System.Windows.Forms.ComboBox cmb_price_type;
        /// <summary>
        /// Columns user_branch, pid, mch_id, shop_id, inout_sheet_no, saleflow_com_no,
        /// sync_price_time and sync_price_com_no sit at indexes 0 to 7. The constructor's cell
        /// order and btn_enter_Click's Cells[n] lookups depend on that order.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn user_branch;
        private System.Windows.Forms.DataGridViewTextBoxColumn pid;
        /// <summary>
        /// One of the two editable columns, together with shop_id; it is checked when saving.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn mch_id;
        private System.Windows.Forms.DataGridViewTextBoxColumn shop_id;
        private System.Windows.Forms.DataGridViewTextBoxColumn inout_sheet_no;
        private System.Windows.Forms.DataGridViewTextBoxColumn saleflow_com_no;
        /// <summary>
        /// Hidden, but its cell value still travels through the grid and is written back on save.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn sync_price_time;
        private System.Windows.Forms.DataGridViewTextBoxColumn sync_price_com_no;
        private System.Windows.Forms.Label label4;

        /// <summary>
        /// Loads the stored JingDong settings and the bound branches into the controls; the
        /// constructor is the only place that fills the grid.
        /// </summary>
        public UBaseSet()
        {
            this.InitializeComponent();
            // Filled by GetDatabaseInfo through ref when the read fails, then shown.
            string msg = "";
            try
            {
                // These defaults stay in place when GetDatabaseInfo does not change them.
                bool enabled = false;
                int syncMinutes = 5;
                // Boolean options are stored as the strings "true"/"false"; any other stored text
                // reads as unchecked.
                this.cb_3_stock_sync.Checked = GlobalHelper._Global.GetSysOptionValue("京东三代_跟踪第三方库存出入库", "false") == "true";
                // Setting Text on a NumericUpDown passes the stored string through the control's
                // own parsing against its 0 to 10000 range.
                this.tb_init_stock.Text = GlobalHelper._Global.GetSysOptionValue("京东三代_库存同步初始库存", "65535");
                this.tb_class_no.Text = GlobalHelper._Global.GetSysOptionValue("京东三代_库存同步分类编码", "");
                this.cb_update_sell_status.Checked = GlobalHelper._Global.GetSysOptionValue("京东三代_销售状态更新货品信息", "false") == "true";
                // A failed read only shows the message; the controls below still load, using the
                // defaults false and 5 minutes.
                if (!JingDongHelper._JingDongHelper.GetDatabaseInfo(ref enabled, ref syncMinutes, ref msg))
                {
                    MessageBox.Show(msg);
                }
                // NumericUpDown.Value throws when the number is outside 3 to 1000. That exception
                // jumps to the catch below, so the grid and the remaining options would stay
                // unloaded.
                this.cb_auto_sync.Checked = enabled;
                this.num_sync_time.Value = (decimal) syncMinutes;
                // Only rows with interface_id 7117 and is_sync = 1 are listed, newest row_id
                // first; the cells are added in the same order as the grid's columns so each value
                // lands under its header.
                foreach (DataRow row in GlobalHelper._Global.GetDBHelper().ExecuteDataSet("select * from wms2erp_user_branch where interface_id=7117  and is_sync=1  order by row_id desc", null).Tables[0].Rows)
                {
                    // Cell 0 keeps the raw column value. The other cells use ToString, so a NULL
                    // column (DBNull) shows as an empty string, and save turns an empty time back
                    // into NULL.
                    DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                    cell.Value = row["user_branch"];
                    DataGridViewTextBoxCell cell2 = new DataGridViewTextBoxCell();
                    cell2.Value = row["pid"].ToString();
                    DataGridViewTextBoxCell cell3 = new DataGridViewTextBoxCell();
                    cell3.Value = row["mch_id"].ToString();
                    DataGridViewTextBoxCell cell4 = new DataGridViewTextBoxCell();
                    cell4.Value = row["shop_id"].ToString();
                    DataGridViewTextBoxCell cell5 = new DataGridViewTextBoxCell();
                    cell5.Value = row["inout_sheet_no"].ToString();
                    DataGridViewTextBoxCell cell6 = new DataGridViewTextBoxCell();
                    cell6.Value = row["saleflow_com_no"].ToString();
                    DataGridViewTextBoxCell cell7 = new DataGridViewTextBoxCell();
                    cell7.Value = row["sync_price_time"].ToString();
                    DataGridViewTextBoxCell cell8 = new DataGridViewTextBoxCell();
                    cell8.Value = row["sync_price_com_no"].ToString();
                    // A row built this way has no cells of its own. Exactly eight cells are added
                    // so that each matches one of the eight columns.
                    DataGridViewRow row1 = new DataGridViewRow();
                    row1.Cells.Add(cell);
                    row1.Cells.Add(cell2);
                    row1.Cells.Add(cell3);
                    row1.Cells.Add(cell4);
                    row1.Cells.Add(cell5);
                    row1.Cells.Add(cell6);
                    row1.Cells.Add(cell7);
                    row1.Cells.Add(cell8);
                    // AllowUserToAddRows is false, so the grid holds only these database rows and
                    // the save loop sees no blank new row.
                    this.dg_branchs.Rows.Add(row1);
                }
                // DataSource, DisplayMember and ValueMember are set before SelectedValue below, so
                // the saved price scheme can be matched against these Value strings.
                this.cmb_price_type.DataSource = new System.Collections.Generic.List<ListSource> { new ListSource { Name = "零售价", Value = "零售价" }, new ListSource { Name = "会员卡价", Value = "会员卡价" }, new ListSource { Name = "维护价", Value = "维护价" }, new ListSource { Name = "促销价", Value = "促销价" }, new ListSource { Name = "批发价", Value = "批发价" }, new ListSource { Name = "会员价", Value = "会员价" }, new ListSource { Name = "协议价", Value = "协议价" } };
                // Name is shown and Value is returned by SelectedValue. Here both are the same
                // string, so the saved option is the visible label.
                this.cmb_price_type.DisplayMember = "Name";
                this.cmb_price_type.ValueMember = "Value";
                this.cb_sync_stock.Checked = GlobalHelper._Global.GetSysOptionValue("京东三代_同步库存", "false") == "true";
                // Falls back to 维护价 when no scheme has been saved yet.
                this.cmb_price_type.SelectedValue = GlobalHelper._Global.GetSysOptionValue("京东三代_同步价格方案", "维护价");
                // Reads the same "true" convention as the options above. Group box 2, which holds
                // these two boxes and the price combo, is hidden in the designer.
                this.cb_sync_price.Checked = GlobalHelper._Global.GetSysOptionValue("京东三代_同步价格", "false") == "true";
                this.cb_sync_spec.Checked = GlobalHelper._Global.GetSysOptionValue("京东三代_同步规格", "false") == "true";
                this.cb_update_sell_status.Checked = GlobalHelper._Global.GetSysOptionValue("京东三代_销售状态更新货品信息", "false") == "true";
            }
            catch (Exception exception)
            {
                // Shows the full exception text. Whatever was loaded before the failure stays in
                // the controls, and the rest keeps its designer defaults.
                MessageBox.Show("初始化失败：" + exception.ToString());
            }
        }

        /// <summary>
        /// Writes each bound branch back to the database and stores the panel's options, then saves
        /// the auto-check settings.
        /// </summary>
        private void btn_enter_Click(object sender, EventArgs e)
        {
            // Receives the error text from SaveSetting through ref.
            string message;
            for (int i = 0; i < this.dg_branchs.Rows.Count; i++)
            {
                // Indexes follow the column order: 0 is user_branch, 2 is mch_id and 3 is shop_id.
                object userBranch = this.dg_branchs.Rows[i].Cells[0].Value;
                object shopId = this.dg_branchs.Rows[i].Cells[3].Value;
                object mchId = this.dg_branchs.Rows[i].Cells[2].Value;
                // Rows whose cell 3 is empty are skipped and not written to wms2erp_user_branch.
                if (shopId != null && shopId.ToString() != "")
                {
                    // A row with cell 3 filled but cell 2 empty stops the whole save here. Rows
                    // before it have already been updated, and SaveSetting is never reached.
                    if (mchId == null || string.IsNullOrEmpty(mchId.ToString()))
                    {
                        MessageBox.Show("无法在同一个百胜门店绑定多个门店！");
                        return;
                    }
                    // The update is keyed on user_branch and sets is_sync = 1, so the row stays in
                    // the list the next time the panel opens. The shown update time is written back,
                    // and an empty one (never synced) stays NULL.
                    GlobalHelper._Global.GetDBHelper().ExecuteNonQuery("update wms2erp_user_branch set pid = @pid, shop_id=@shop_id, saleflow_com_no=@sale, sync_price_com_no=@price_com_no, sync_price_time=@sync_price_time, is_sync=1 where user_branch=@user_branch;", new System.Data.SqlClient.SqlParameter[] { new System.Data.SqlClient.SqlParameter("pid", this.dg_branchs.Rows[i].Cells[1].Value), new System.Data.SqlClient.SqlParameter("shop_id", shopId.ToString()), new System.Data.SqlClient.SqlParameter("user_branch", userBranch.ToString()), new System.Data.SqlClient.SqlParameter("sale", this.dg_branchs.Rows[i].Cells[5].Value), new System.Data.SqlClient.SqlParameter("price_com_no", this.dg_branchs.Rows[i].Cells[7].Value), new System.Data.SqlClient.SqlParameter("sync_price_time", string.IsNullOrEmpty(this.dg_branchs.Rows[i].Cells[6].Value as string) ? (object)DBNull.Value : this.dg_branchs.Rows[i].Cells[6].Value) });
                }
            }
            // Booleans are written as "true" or "false", the exact strings the constructor
            // compares against when loading.
            GlobalHelper._Global.SetSysOptionValue("京东三代_跟踪第三方库存出入库", this.cb_3_stock_sync.Checked ? "true" : "false");
            // Stores the control's text as shown, not the numeric Value.
            GlobalHelper._Global.SetSysOptionValue("京东三代_库存同步初始库存", this.tb_init_stock.Text);
            GlobalHelper._Global.SetSysOptionValue("京东三代_库存同步分类编码", this.tb_class_no.Text);
            GlobalHelper._Global.SetSysOptionValue("京东三代_销售状态更新货品信息", this.cb_update_sell_status.Checked ? "true" : "false");
            GlobalHelper._Global.SetSysOptionValue("京东三代_同步库存", this.cb_sync_stock.Checked ? "true" : "false");
            // Stores the Value string of the selected list entry, which is the same string matched
            // when the panel opens again.
            GlobalHelper._Global.SetSysOptionValue("京东三代_同步价格方案", this.cmb_price_type.SelectedValue.ToString());
            GlobalHelper._Global.SetSysOptionValue("京东三代_同步价格", this.cb_sync_price.Checked ? "true" : "false");
            GlobalHelper._Global.SetSysOptionValue("京东三代_同步规格", this.cb_sync_spec.Checked ? "true" : "false");
            // Cleared before the call so only text set by SaveSetting is shown.
            message = "";
            // The auto-check flag and its interval in minutes (3 to 1000, from num_sync_time's
            // limits) are saved through JingDongHelper, separately from the system options above.
            if (!JingDongHelper._JingDongHelper.SaveSetting(this.cb_auto_sync.Checked, (int)this.num_sync_time.Value, ref message))
            {
                MessageBox.Show(message);
                return;
            }
            // Setting DialogResult to OK on the containing form closes it when it was shown with
            // ShowDialog.
            MessageBox.Show("保存成功！");
            ((Form) this.FindForm()).DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Releases the designer container's components together with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The base class disposes child controls itself. Only the separate components
            // container is handled here, and only when it was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and lays them out. The grid columns are added in the order the load
        /// and save code index by, and btn_enter's Click is wired here. Groups are filled before
        /// the control adds them, with layout suspended until every control is placed.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            DataGridViewCellStyle style2 = new DataGridViewCellStyle();
            DataGridViewCellStyle style3 = new DataGridViewCellStyle();
            this.btn_enter = new System.Windows.Forms.Button();
            this.dg_branchs = new System.Windows.Forms.DataGridView();
            this.user_branch = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mch_id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.shop_id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.inout_sheet_no = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.saleflow_com_no = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sync_price_time = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sync_price_com_no = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cb_auto_sync = new System.Windows.Forms.CheckBox();
            this.num_sync_time = new NumericUpDown();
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
            this.cb_sync_spec = new CheckBox();
            this.cmb_price_type = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            ((ISupportInitialize) this.dg_branchs).BeginInit();
            ((ISupportInitialize) this.num_sync_time).BeginInit();
            ((ISupportInitialize) this.tb_init_stock).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            base.SuspendLayout();
            this.btn_enter.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_enter.Location = new System.Drawing.Point(0xff, 560);
            this.btn_enter.Name = "btn_enter";
            this.btn_enter.Size = new System.Drawing.Size(0x76, 40);
            this.btn_enter.TabIndex = 0x5c;
            this.btn_enter.Text = "确定";
            this.btn_enter.UseVisualStyleBackColor = true;
            this.btn_enter.Click += new EventHandler(this.btn_enter_Click);
            this.dg_branchs.AllowUserToAddRows = false;
            this.dg_branchs.BackgroundColor = System.Drawing.Color.White;
            style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style.BackColor = System.Drawing.SystemColors.Control;
            style.Font = new System.Drawing.Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            style.ForeColor = System.Drawing.SystemColors.WindowText;
            style.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            style.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            style.WrapMode = DataGridViewTriState.True;
            this.dg_branchs.ColumnHeadersDefaultCellStyle = style;
            this.dg_branchs.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dg_branchs.Columns.AddRange(new DataGridViewColumn[] { this.user_branch, this.pid, this.mch_id, this.shop_id, this.inout_sheet_no, this.saleflow_com_no, this.sync_price_time, this.sync_price_com_no });
            style2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style2.BackColor = System.Drawing.SystemColors.Window;
            style2.Font = new System.Drawing.Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            style2.ForeColor = System.Drawing.SystemColors.ControlText;
            style2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            style2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            style2.WrapMode = DataGridViewTriState.False;
            this.dg_branchs.DefaultCellStyle = style2;
            this.dg_branchs.Dock = DockStyle.Top;
            this.dg_branchs.GridColor = System.Drawing.SystemColors.Control;
            this.dg_branchs.Location = new System.Drawing.Point(0, 0);
            this.dg_branchs.Name = "dg_branchs";
            style3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style3.BackColor = System.Drawing.SystemColors.Control;
            style3.Font = new System.Drawing.Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            style3.ForeColor = System.Drawing.SystemColors.WindowText;
            style3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            style3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            style3.WrapMode = DataGridViewTriState.True;
            this.dg_branchs.RowHeadersDefaultCellStyle = style3;
            this.dg_branchs.RowTemplate.Height = 0x17;
            this.dg_branchs.Size = new System.Drawing.Size(940, 0x126);
            this.dg_branchs.TabIndex = 0x74;
            this.user_branch.HeaderText = "京东门店";
            this.user_branch.Name = "user_branch";
            this.user_branch.ReadOnly = true;
            this.user_branch.Width = 80;
            this.pid.HeaderText = "京东PID";
            this.pid.Name = "pid";
            this.pid.ReadOnly = true;
            this.pid.Width = 180;
            this.mch_id.HeaderText = "京东商家Id";
            this.mch_id.Name = "mch_id";
            this.mch_id.Width = 180;
            this.shop_id.HeaderText = "百胜门店";
            this.shop_id.Name = "shop_id";
            this.shop_id.Width = 220;
            this.inout_sheet_no.HeaderText = "出入库单号";
            this.inout_sheet_no.Name = "inout_sheet_no";
            this.inout_sheet_no.ReadOnly = true;
            this.inout_sheet_no.Width = 120;
            this.saleflow_com_no.HeaderText = "销售店铺";
            this.saleflow_com_no.Name = "saleflow_com_no";
            this.saleflow_com_no.ReadOnly = true;
            this.sync_price_time.HeaderText = "最近更新时间";
            this.sync_price_time.Name = "sync_price_time";
            this.sync_price_time.ReadOnly = true;
            this.sync_price_time.Resizable = DataGridViewTriState.False;
            this.sync_price_time.Visible = false;
            this.sync_price_com_no.HeaderText = "更新价格店铺";
            this.sync_price_com_no.Name = "sync_price_com_no";
            this.sync_price_com_no.ReadOnly = true;
            this.sync_price_com_no.Visible = false;
            this.cb_auto_sync.AutoSize = true;
            this.cb_auto_sync.Location = new System.Drawing.Point(0xff, 0x136);
            this.cb_auto_sync.Name = "cb_auto_sync";
            this.cb_auto_sync.Size = new System.Drawing.Size(0xe4, 0x10);
            this.cb_auto_sync.TabIndex = 0x75;
            this.cb_auto_sync.Text = "自动检查和下载";
            this.cb_auto_sync.UseVisualStyleBackColor = true;
            this.num_sync_time.Location = new System.Drawing.Point(483, 0x133);
            this.num_sync_time.Maximum = new decimal(new int[] { 0x3e8, 0, 0, 0 });
            this.num_sync_time.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.num_sync_time.Name = "num_sync_time";
            this.num_sync_time.Size = new System.Drawing.Size(0x55, 0x15);
            this.num_sync_time.TabIndex = 0x76;
            this.num_sync_time.Value = new decimal(new int[] { 5, 0, 0, 0 });
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0x23f, 0x139);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0x7d, 12);
            this.label1.TabIndex = 0x77;
            this.label1.Text = "每 X 分钟检查一次";
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(0x146, 51);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0xb9, 12);
            this.label3.TabIndex = 0x77;
            this.label3.Text = "同步库存的初始库存数量";
            this.cb_3_stock_sync.AutoSize = true;
            this.cb_3_stock_sync.Location = new System.Drawing.Point(6, 0x30);
            this.cb_3_stock_sync.Name = "cb_3_stock_sync";
            this.cb_3_stock_sync.Size = new System.Drawing.Size(0xe4, 0x10);
            this.cb_3_stock_sync.TabIndex = 0x75;
            this.cb_3_stock_sync.Text = "跟踪第三方库存";
            this.cb_3_stock_sync.UseVisualStyleBackColor = true;
            this.tb_init_stock.Location = new System.Drawing.Point(0xeb, 0x2e);
            this.tb_init_stock.Maximum = new decimal(new int[] { 0x2710, 0, 0, 0 });
            this.tb_init_stock.Name = "tb_init_stock";
            this.tb_init_stock.Size = new System.Drawing.Size(0x55, 0x15);
            this.tb_init_stock.TabIndex = 0x76;
            this.tb_class_no.Location = new System.Drawing.Point(6, 0x49);
            this.tb_class_no.Name = "tb_class_no";
            this.tb_class_no.Size = new System.Drawing.Size(0x76, 0x15);
            this.tb_class_no.TabIndex = 0x78;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(0x7d, 0x4d);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0x1e5, 12);
            this.label2.TabIndex = 0x77;
            this.label2.Text = "销售出库单按分类更新库存，输入商品分类编码，多个用逗号隔开如 1,2,3。";
            this.cb_update_sell_status.AutoSize = true;
            this.cb_update_sell_status.Location = new System.Drawing.Point(6, 100);
            this.cb_update_sell_status.Name = "cb_update_sell_status";
            this.cb_update_sell_status.Size = new System.Drawing.Size(0x180, 0x10);
            this.cb_update_sell_status.TabIndex = 0x79;
            this.cb_update_sell_status.Text = "销售状态变更导致京东不能售卖时，更新百胜货品信息";
            this.cb_update_sell_status.UseVisualStyleBackColor = true;
            this.groupBox1.Controls.Add(this.cb_sync_stock);
            this.groupBox1.Controls.Add(this.cb_update_sell_status);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tb_class_no);
            this.groupBox1.Controls.Add(this.cb_3_stock_sync);
            this.groupBox1.Controls.Add(this.tb_init_stock);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(250, 0x14e);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(0x29f, 0x7e);
            this.groupBox1.TabIndex = 0x7d;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "销售更新库存设置";
            this.cb_sync_stock.AutoSize = true;
            this.cb_sync_stock.Location = new System.Drawing.Point(6, 0x1a);
            this.cb_sync_stock.Name = "cb_sync_stock";
            this.cb_sync_stock.Size = new System.Drawing.Size(270, 0x10);
            this.cb_sync_stock.TabIndex = 0x7b;
            this.cb_sync_stock.Text = "同步可用库存到平台";
            this.cb_sync_stock.UseVisualStyleBackColor = true;
            this.groupBox2.Controls.Add(this.cb_sync_price);
            this.groupBox2.Controls.Add(this.cb_sync_spec);
            this.groupBox2.Controls.Add(this.cmb_price_type);
            this.groupBox2.Location = new System.Drawing.Point(0xfa, 0x1d2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(0x29f, 0x4e);
            this.groupBox2.TabIndex = 0x7e;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "数据同步";
            this.groupBox2.Visible = false;
            this.cb_sync_price.AutoSize = true;
            this.cb_sync_price.Location = new System.Drawing.Point(6, 0x17);
            this.cb_sync_price.Name = "cb_sync_price";
            this.cb_sync_price.Size = new System.Drawing.Size(0x138, 0x10);
            this.cb_sync_price.TabIndex = 0x75;
            this.cb_sync_price.Text = "同步商品价格";
            this.cb_sync_price.UseVisualStyleBackColor = true;
            this.cb_sync_spec.AutoSize = true;
            this.cb_sync_spec.Location = new System.Drawing.Point(6, 0x34);
            this.cb_sync_spec.Name = "cb_sync_spec";
            this.cb_sync_spec.Size = new System.Drawing.Size(0x1bc, 0x10);
            this.cb_sync_spec.TabIndex = 0x75;
            this.cb_sync_spec.Text = "同步商品规格";
            this.cb_sync_spec.UseVisualStyleBackColor = true;
            this.cmb_price_type.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmb_price_type.FormattingEnabled = true;
            this.cmb_price_type.Items.AddRange(new object[] { "零售价", "会员卡价", "维护价", "促销价", "批发价", "会员价", "协议价" });
            this.cmb_price_type.Location = new System.Drawing.Point(0x14e, 20);
            this.cmb_price_type.Name = "cmb_price_type";
            this.cmb_price_type.Size = new System.Drawing.Size(0x79, 20);
            this.cmb_price_type.TabIndex = 0x7a;
            this.label4.Location = new System.Drawing.Point(12, 0x13c);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(0xe8, 0xda);
            this.label4.TabIndex = 0x7f;
            this.label4.Text = "绑定百胜仓库-同步京东订单";
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.BackColor = System.Drawing.Color.White;
            base.Controls.Add(this.label4);
            base.Controls.Add(this.groupBox2);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.num_sync_time);
            base.Controls.Add(this.cb_auto_sync);
            base.Controls.Add(this.dg_branchs);
            base.Controls.Add(this.btn_enter);
            base.Name = "UBaseSet";
            base.Size = new System.Drawing.Size(940, 0x26d);
            ((ISupportInitialize) this.dg_branchs).EndInit();
            ((ISupportInitialize) this.num_sync_time).EndInit();
            ((ISupportInitialize) this.tb_init_stock).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
