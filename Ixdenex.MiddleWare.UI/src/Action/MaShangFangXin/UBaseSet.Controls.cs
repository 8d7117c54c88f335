using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.MaShangFangXin
{
    /// <summary>
    /// The controls and members the settings code (UBaseSet.cs, UBaseSet.UploadRecords.cs) uses and its designer
    /// file does not declare: the branch and supplier key lists with their sync buttons, the sync
    /// interval and the upload start date on a second page, and the upload-record filters above the
    /// record grid; created from InitializeComponent.
    /// </summary>
    public partial class UBaseSet
    {
        private DataGridView dg_branchs;
        private DataGridView dg_sups;
        private NumericUpDown num_sync_time;
        private Button btnSyncSupppEntid;
        private Button btnSuppTomsfx;
        private DateTimePicker dtStartUploadDate;
        private Button btnSaveStartUploadDate;
        private CheckBox cbUploadMsfxFlag;
        private ComboBox cbUploadFlag;
        private TextBox txtbranch_no;
        private TextBox txtSheetNo;
        private ComboBox cbUploadType;
        private DateTimePicker dtOperDateSt;
        private DateTimePicker dtOperDateEd;
        private Button btnQueryUplaodRecord;

        /// <summary>
        /// The stored keys of the branches (Tables[0]) and suppliers (Tables[1]) that the sync
        /// compares the lists with; nothing here loads it, so it starts empty.
        /// </summary>
        private DataSet dsData = new DataSet();

        /// <summary>The last upload-record query (btnQueryUplaodRecord_Click).</summary>
        private DataSet ds;

        /// <summary>
        /// The ID and name the upload switch is saved under (MaShangFangXinHelper.SaveMsfxSetting).
        /// </summary>
        private static class BasicInfo
        {
            internal const string LocalBranchID = "UploadMsfxFlag";
            internal const string TenantID = "码上放心数据上传";
        }

        private static object PubMaShangFangXin
        {
            get { return MaShangFangXinHelper._Helper; }
        }

        /// <summary>
        /// Stand-in for the key lookup of the 码上放心 service: its address (url) is one of the
        /// hidden strings, so no key can be fetched; it answers null, the case the
        /// callers skip.
        /// </summary>
        private Dictionary<string, object> getentinfo(string entid, string serial_no, string branch_no, string url, string markmethod, LoadingForm loadingForm)
        {
            if (loadingForm != null)
                loadingForm.Message = "码上放心服务地址未设置: " + branch_no;
            return null;
        }

        private void InitializeMsfxControls()
        {
            FlowLayoutPanel filter = new FlowLayoutPanel() { Dock = DockStyle.Top, Height = 34 };
            cbUploadFlag = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, Width = 90 };
            cbUploadFlag.DisplayMember = "Key";
            cbUploadFlag.ValueMember = "Value";
            cbUploadFlag.DataSource = new List<KeyValuePair<string, string>>() { new KeyValuePair<string, string>("未上传", "0"), new KeyValuePair<string, string>("已上传", "1") };
            txtbranch_no = new TextBox() { Width = 90 };
            txtSheetNo = new TextBox() { Width = 120 };
            cbUploadType = new ComboBox() { Width = 110 };
            cbUploadType.Items.AddRange(new object[] { "", "CUS_OUTBACK", "SUP_OUT", "SUP_OUTBACK", "IN1111", "INBACK1211", "OTHERIN", "OTHEROUT" });
            dtOperDateSt = new DateTimePicker() { Width = 110, Format = DateTimePickerFormat.Short };
            dtOperDateEd = new DateTimePicker() { Width = 110, Format = DateTimePickerFormat.Short };
            btnQueryUplaodRecord = new Button() { Text = "查询" };
            btnQueryUplaodRecord.Click += btnQueryUplaodRecord_Click;
            filter.Controls.AddRange(new Control[] { new Label() { Text = "上传状态", AutoSize = true }, cbUploadFlag, new Label() { Text = "门店", AutoSize = true }, txtbranch_no,
                new Label() { Text = "单号", AutoSize = true }, txtSheetNo, new Label() { Text = "类型", AutoSize = true }, cbUploadType, dtOperDateSt, dtOperDateEd, btnQueryUplaodRecord });
            this.tabPage1.Controls.Add(filter);

            TabPage setPage = new TabPage("码上放心设置");
            FlowLayoutPanel set = new FlowLayoutPanel() { Dock = DockStyle.Fill, AutoScroll = true };
            dg_branchs = NewGrid("门店编号", "门店名称", "分公司ID", "药事密钥");
            dg_branchs.RowPostPaint += dg_branchs_RowPostPaint;
            dg_sups = NewGrid("供应商编号", "码上放心ID", "分公司ID", "药事密钥", "处方密钥");
            dg_sups.RowPostPaint += dg_sups_RowPostPaint;
            num_sync_time = new NumericUpDown() { Maximum = 1440 };
            btnSyncSupppEntid = new Button() { Text = "同步花名册", AutoSize = true };
            btnSyncSupppEntid.Click += btnSyncSupppEntid_Click;
            btnSuppTomsfx = new Button() { Text = "供应商ID同步", AutoSize = true };
            btnSuppTomsfx.Click += btnSuppTomsfx_Click;
            dtStartUploadDate = new DateTimePicker() { ShowCheckBox = true, Checked = false, Format = DateTimePickerFormat.Short };
            btnSaveStartUploadDate = new Button() { Text = "保存上传日期", AutoSize = true };
            btnSaveStartUploadDate.Click += btnSaveStartUploadDate_Click;
            cbUploadMsfxFlag = new CheckBox() { Text = "上传码上放心数据", AutoSize = true };
            cbUploadMsfxFlag.CheckedChanged += cbUploadMsfxFlag_CheckedChanged;
            set.Controls.AddRange(new Control[] { dg_branchs, dg_sups, new Label() { Text = "同步间隔(分钟)", AutoSize = true }, num_sync_time, btnSyncSupppEntid, btnSuppTomsfx,
                new Label() { Text = "开始上传处方日期", AutoSize = true }, dtStartUploadDate, btnSaveStartUploadDate, cbUploadMsfxFlag });
            setPage.Controls.Add(set);
            this.tabControl1.Controls.Add(setPage);
        }

        private static DataGridView NewGrid(params string[] headers)
        {
            DataGridView grid = new DataGridView() { Size = new Size(480, 200), AllowUserToAddRows = false };
            foreach (string header in headers)
                grid.Columns.Add(header, header);
            return grid;
        }
    }

    public partial class LoadingForm
    {
        private void InitializeComponent()
        {
            this.Name = "LoadingForm";
            this.ShowInTaskbar = false;
        }

        /// <summary>The text the form shows while the work runs.</summary>
        public string Message
        {
            set { SetText(value); }
        }
    }
}
