/*
 * Shows the stored scan-code-buy settings (address, AppID and a grid of open stores) and turns the
 * edited fields back into a ScanCodeBuySettingInfo. The constructor hands the save button to Bind
 * together with a loader and a saver from the shared ScanCodeBuyHelper. ShowSetting copies a
 * settings object into the controls, and ReadSetting builds a new object from them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Models.OpenToolInfo;

namespace Ixdenex.MiddleWare.UI.Action.WechatScanCodeBuy
{
    /// <summary>
    /// 扫码购基础配置: the address, AppID and open stores that ScanCodeBuyHelper reads and saves
    /// (the panel UScanCodeBuyTab opens).
    /// </summary>
    public class UBaseSet : USettingPanel<ScanCodeBuySettingInfo>
    {
        private TextBox tb_ScbUrl;
        private TextBox tb_AppID;
        private DataGridView dg_branchs;
        private Button btn_enter;

        public UBaseSet()
        {
            InitializeComponent();
            // Both delegates forward to the shared helper instance and report their outcome
            // through the ref message string.
            Bind(btn_enter,
                (out ScanCodeBuySettingInfo scb, ref string message) => ScanCodeBuyHelper._scbHelper.GetDatabaseScanCodeBuyInfo(out scb, ref message),
                (ScanCodeBuySettingInfo scb, ref string message) => ScanCodeBuyHelper._scbHelper.SaveScanCodeBuySetting(scb, ref message));
        }

        protected override void ShowSetting(ScanCodeBuySettingInfo scb)
        {
            tb_ScbUrl.Text = scb.ScbUrl;
            tb_AppID.Text = scb.AppID;
            foreach (ScanCodeBuyBranchInfo b in scb.OpenBranchs)
            {
                // The five values go into the cells in the column order set in
                // InitializeComponent, which ReadSetting reads back by index 0 to 4.
                dg_branchs.Rows.Add(b.BranchNo, b.BranchName, b.PositionLat, b.PositionLon, b.ViewArea);
            }
        }

        protected override ScanCodeBuySettingInfo ReadSetting()
        {
            // EndEdit commits a cell that is still being edited, so its typed value is in
            // Cells[].Value before the rows are read.
            dg_branchs.EndEdit();
            // Only the two text boxes are trimmed; grid values are kept as typed.
            ScanCodeBuySettingInfo scb = new ScanCodeBuySettingInfo()
            {
                ScbUrl = tb_ScbUrl.Text.Trim(),
                AppID = tb_AppID.Text.Trim(),
                OpenBranchs = new List<ScanCodeBuyBranchInfo>()
            };
            foreach (DataGridViewRow row in dg_branchs.Rows)
            {
                // The placeholder row for new entries and rows without a store code are dropped.
                // Other empty cells become "" through Convert.ToString(null).
                if (row.IsNewRow || row.Cells[0].Value == null)
                    continue;
                scb.OpenBranchs.Add(new ScanCodeBuyBranchInfo()
                {
                    BranchNo = Convert.ToString(row.Cells[0].Value),
                    BranchName = Convert.ToString(row.Cells[1].Value),
                    PositionLat = Convert.ToString(row.Cells[2].Value),
                    PositionLon = Convert.ToString(row.Cells[3].Value),
                    ViewArea = Convert.ToString(row.Cells[4].Value)
                });
            }
            return scb;
        }

        private void InitializeComponent()
        {
            Label lblUrl = new Label() { Text = "扫码购地址", AutoSize = true, Location = new Point(30, 23) };
            tb_ScbUrl = new TextBox() { Name = "tb_ScbUrl", Location = new Point(130, 20), Size = new Size(400, 21) };
            Label lblAppID = new Label() { Text = "AppID", AutoSize = true, Location = new Point(30, 53) };
            tb_AppID = new TextBox() { Name = "tb_AppID", Location = new Point(130, 50), Size = new Size(400, 21) };
            dg_branchs = new DataGridView() { Name = "dg_branchs", Location = new Point(30, 85), Size = new Size(690, 360) };
            dg_branchs.Columns.Add("BranchNo", "门店编码");
            dg_branchs.Columns.Add("BranchName", "门店名称");
            dg_branchs.Columns.Add("PositionLat", "纬度");
            dg_branchs.Columns.Add("PositionLon", "经度");
            dg_branchs.Columns.Add("ViewArea", "范围");
            btn_enter = new Button() { Name = "btn_enter", Text = "保存", Location = new Point(130, 460), Size = new Size(139, 36) };
            Controls.AddRange(new Control[] { lblUrl, tb_ScbUrl, lblAppID, tb_AppID, dg_branchs, btn_enter });
            Name = "UBaseSet";
            Size = new Size(750, 533);
        }
    }
}
