/*
 * Drives the upload settings and upload-record query on this user control. The upload checkbox
 * asks for confirmation before upload is turned off, then saves the flag; whenever it sets the box
 * back in code, it detaches its own handler first so the save does not run again. The query button
 * builds one parameterised WHERE clause from the filter controls and appends it to one of four
 * base queries, or to all four joined by union all. It then copies the matching columns into grid
 * rows. Three grids share one row-header painter, and Load sets the default start date.
 */
using Ixdenex.MiddleWare.Models;
using Tiger.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdenex.MiddleWare.UI.Action.MaShangFangXin
{
    public partial class UBaseSet : UserControl
    {
        /// <summary>
        /// Runs on every check change. Turning upload off must first pass the confirmation dialog,
        /// which shows a warning with the local IP from getip; turning it on saves straight away.
        /// </summary>
        private void cbUploadMsfxFlag_CheckedChanged(object sender, EventArgs e)
        {
            if (!cbUploadMsfxFlag.Checked)
            {
              DialogResult dr = MessageBox.Show(@"非营业机构申请药品入库销售权限，务必提前向马上放心服务机构提供外网静态IP地址，否则马上放心服务机构无法收集到本机构药品销售数据！

马上放心相关数据将上传至外网，请谨慎选择！

" + Ixdenex.MiddleWare.Service.BLL.OtherHelper.getip() + @"

是否确认操作？", "确认", MessageBoxButtons.OKCancel);
              if (dr != DialogResult.OK)
              {
                  // Detaching before restoring the box matters: setting Checked here would fire
                  // this handler again and start a save the user just cancelled.
                  cbUploadMsfxFlag.CheckedChanged -= cbUploadMsfxFlag_CheckedChanged;
                  cbUploadMsfxFlag.Checked = true;
                  cbUploadMsfxFlag.CheckedChanged += cbUploadMsfxFlag_CheckedChanged;
                  return;
              }
            }

            string msg = "";
            // The setting is saved as "1" or "0". The parent form's dialog result is set to OK
            // only when the save succeeds; on failure the message in msg is shown and the box is restored.
            if (((MaShangFangXinHelper)PubMaShangFangXin).SaveMsfxSetting(BasicInfo.LocalBranchID, BasicInfo.TenantID, cbUploadMsfxFlag.Checked ? "1" : "0", ref msg))
            {
                this.ParentForm.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(msg);
                cbUploadMsfxFlag.CheckedChanged -= cbUploadMsfxFlag_CheckedChanged;
                // Since the save failed, the box is flipped back to its state before the click.
                // The handler is detached so that the flip does not trigger another save.
                cbUploadMsfxFlag.Checked = !cbUploadMsfxFlag.Checked;
                cbUploadMsfxFlag.CheckedChanged += cbUploadMsfxFlag_CheckedChanged;
            }
        }

        /// <summary>
        /// Clears the grid and reloads it from the database on each click, so repeated queries
        /// never append to old rows.
        /// </summary>
        private void btnQueryUplaodRecord_Click(object sender, EventArgs e)
        {
            dataGridView1.Rows.Clear();
            // The constant true condition lets every filter below append its own " and ..."
            // clause, with no check for whether it is the first.
            string strWhere = " where 1=1";
            List<SqlParameter> private_param = new List<SqlParameter>();
            // The upload-flag filter needs both text and a selected value. The isnull maps rows
            // with no upload record, which come from the left join, to 0, so never-uploaded sheets
            // match flag 0.
            if (!string.IsNullOrWhiteSpace(cbUploadFlag.Text) && cbUploadFlag.SelectedValue != null)
            {
                private_param.Add(new SqlParameter("@uploadFlag", cbUploadFlag.SelectedValue.ToString()));
                strWhere = strWhere + " and isnull(tb.UploadFlag,0)=@uploadFlag";
            }
            if (!string.IsNullOrWhiteSpace(txtbranch_no.Text.Trim()))
            {
                private_param.Add(new SqlParameter("@branch_no", txtbranch_no.Text.Trim()));
                strWhere = strWhere + " and bh_xsd.WLBH=@branch_no";
            }
            if (!string.IsNullOrWhiteSpace(txtSheetNo.Text.Trim()))
            {
                private_param.Add(new SqlParameter("@sheet_no", txtSheetNo.Text.Trim()));
                strWhere = strWhere + " and bh_xsd.DJBH=@sheet_no";
            }
            // For the listed types, isnull(tb.UploadType,@uploadType) lets rows with no upload
            // record pass, while rows recorded under a different type are dropped. Other texts add
            // the parameter but no condition.
            if (!string.IsNullOrWhiteSpace(cbUploadType.Text))
            {
                private_param.Add(new SqlParameter("@uploadType", cbUploadType.Text));
                switch (cbUploadType.Text)
                {
                    case "CUS_OUTBACK":
                        strWhere = strWhere + " and isnull(tb.UploadType,@uploadType)=@uploadType";
                        break;
                    case "SUP_OUT":
                    case "SUP_OUTBACK":
                        strWhere = strWhere + " and isnull(tb.UploadType,@uploadType)=@uploadType";
                        break;
                    case "IN1111": //与厂家(1111)
                    case "INBACK1211":
                    case "OTHERIN": //其他入库(12XX)
                        strWhere = strWhere + " and isnull(tb.UploadType,@uploadType)=@uploadType";
                        break;
                }
            }
            // Both date bounds are always applied, even when no other filter is set. The end bound
            // is the start of the day after the picked end date, so the whole end day is included.
            private_param.Add(new SqlParameter("@operDateSt", dtOperDateSt.Value));
            strWhere = strWhere + " and bh_xsd.RQ >= @operDateSt";
            private_param.Add(new SqlParameter("@operDateEd", dtOperDateEd.Value.Date.AddDays(1)));
            strWhere = strWhere + " and bh_xsd.RQ < @operDateEd";

            // The four base queries differ only in the XSFS filter. Each left-joins product names
            // and upload records, so sheets without a record still appear with null flag and time.
            // Every one defines the bh_xsd and tb aliases that strWhere refers to.
            string inQuery = "select bh_xsd.*,bh_spd.SPMC,tb.UploadFlagName,tb.UploadTime from (select * from BH_XSD where XSFS='1') bh_xsd left join BH_SPD bh_spd on bh_xsd.SPBH=bh_spd.SPBH left join MsfxUploadRecord tb on tb.SheetNo=bh_xsd.DJBH";
            string otherOutQuery = "select bh_xsd.*,bh_spd.SPMC,tb.UploadFlagName,tb.UploadTime from (select * from BH_XSD where XSFS='2') bh_xsd left join BH_SPD bh_spd on bh_xsd.SPBH=bh_spd.SPBH left join MsfxUploadRecord tb on tb.SheetNo=bh_xsd.DJBH";
            string supQuery = "select bh_xsd.*,bh_spd.SPMC,tb.UploadFlagName,tb.UploadTime from (select * from BH_XSD where XSFS in ('3','5')) bh_xsd left join BH_SPD bh_spd on bh_xsd.SPBH=bh_spd.SPBH left join MsfxUploadRecord tb on tb.SheetNo=bh_xsd.DJBH";
            string cusQuery = "select bh_xsd.*,bh_spd.SPMC,tb.UploadFlagName,tb.UploadTime from (select * from BH_XSD where XSFS='4') bh_xsd left join BH_SPD bh_spd on bh_xsd.SPBH=bh_spd.SPBH left join MsfxUploadRecord tb on tb.SheetNo=bh_xsd.DJBH";

            string strSql = "";
            // The type text picks the base query; for example, "SUP_OUT" uses supQuery, which
            // keeps XSFS 3 and 5. Empty or unmatched text repeats the same WHERE under all four
            // queries, and the parameter names are shared across every branch of the union.
            switch (cbUploadType.Text)
            {
                case "CUS_OUTBACK":
                    strSql = string.Format("{0}{1}", cusQuery, strWhere);
                    break;
                case "SUP_OUT":
                case "SUP_OUTBACK":
                    strSql = string.Format("{0}{1}", supQuery, strWhere);
                    break;
                case "IN1111": //与厂家(1111)
                case "INBACK1211":
                case "OTHERIN": //其他入库(12XX)
                    strSql = string.Format("{0}{1}", inQuery, strWhere);
                    break;
                case "OTHEROUT": //其他出库(41XX)
                    strSql = string.Format("{0}{1}", otherOutQuery, strWhere);
                    break;
                default:
                    strSql = string.Format("{0}{1} union all {2}{3} union all {4}{5} union all {6}{7}", new object[] { inQuery, strWhere, otherOutQuery, strWhere, supQuery, strWhere, cusQuery, strWhere });
                    break;
            }

            ds = Ixdenex.Global.SQLHelper.ExecuteDataset(GlobalHelper._Global.GetConnectionString(), strSql, private_param.ToArray());

            IEnumerator enmu = ds.Tables[0].Rows.GetEnumerator();
            while (enmu.MoveNext())
            {
                DataRow row = (DataRow)enmu.Current;
                DataGridViewRow dr = new DataGridViewRow();
                DataGridViewTextBoxCell cell = null;
                // Null, DBNull, empty text, or 1900-01-01 midnight in either of two date text
                // formats all count as never uploaded. The DataRow itself is overwritten with the
                // not-uploaded label before it is copied into the grid.
                if (row["UploadTime"] == null || row["UploadTime"] == DBNull.Value || row["UploadTime"].ToString() == "" || row["UploadTime"].ToString().Equals("01/01/1900 00:00:00")||row["UploadTime"].ToString().Equals("1900/1/1 0:00:00"))
                {
                    row["UploadTime"] = "未上传";
                }
                // One cell is built for each grid column, in the grid's column order. It is
                // matched by column Name to a result column, and grid columns missing from the
                // result get a null cell so that row and column counts stay aligned.
                foreach (DataGridViewColumn dgc in dataGridView1.Columns)
                {
                    cell = new DataGridViewTextBoxCell();
                    if (ds.Tables[0].Columns.Contains(dgc.Name))
                    {
                        // The flag shows as uploaded only when its text is exactly "1"; null, "0"
                        // or anything else shows as not uploaded.
                        if (dgc.Name == "UploadFlagName")
                        {
                            string name = row[dgc.Name].ToString();
                            if (name.Equals("1"))
                            {
                                cell.Value = "已上传";
                            }
                            else
                            {
                                cell.Value = "未上传";
                            }
                        }
                        else
                        {
                            cell.Value = row[dgc.Name];
                        }
                    }
                    else
                    {
                        cell.Value = null;
                    }
                    dr.Cells.Add(cell);
                }
                dataGridView1.Rows.Add(dr);
            }
        }


        /// <summary>
        /// Draws the one-based row number centred in the row header. For RowIndex 0 the text is
        /// "1", and x is the row's left edge plus half of the header width left over after the text
        /// width.
        /// </summary>
        private void dataGridView_RowPostPaint(DataGridView dataGridView1, DataGridViewRowPostPaintEventArgs e)
        {
            string RowIdx = (e.RowIndex + 1).ToString();
            // A new brush is created for each painted row and released in finally, even if
            // measuring or drawing throws.
            Brush b = new SolidBrush(dataGridView1.RowHeadersDefaultCellStyle.ForeColor);
            try
            {
                SizeF s1 = e.Graphics.MeasureString(RowIdx, dataGridView1.Font);
                float x = e.RowBounds.Location.X + (dataGridView1.RowHeadersWidth - s1.Width) / 2;
                float h = e.RowBounds.Location.Y + (e.RowBounds.Height - s1.Height) / 2;
                e.Graphics.DrawString(RowIdx, dataGridView1.Font, b, x, h);
            }
            finally
            {
                b?.Dispose();
            }
        }
        /// <summary>
        /// Each grid's handler passes its own grid, so the numbers are measured with that grid's
        /// font and header width.
        /// </summary>
        private void dataGridView1_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            dataGridView_RowPostPaint(dataGridView1, e);
        }

        private void dg_branchs_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            dataGridView_RowPostPaint(dg_branchs, e);
        }

        private void dg_sups_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            dataGridView_RowPostPaint(dg_sups, e);
        }

        private void UBaseSet_Load(object sender, EventArgs e)
        {
            // Only the start date is set here: midnight one month before today. The end date keeps
            // its control default.
            dtOperDateSt.Value = DateTime.Now.Date.AddMonths(-1);
        }
    }
}
