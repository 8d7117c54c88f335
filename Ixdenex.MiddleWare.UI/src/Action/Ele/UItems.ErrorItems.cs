/*
 * Shows matching records from an error table in a grid, one page at a time, with a search filter
 * and an optional branch filter. The refresh handler stores the search text and starts at page
 * one. The first, previous, next and last handlers change the shared page index and then call
 * LoadErrItems. LoadErrItems runs one batch that returns a single page plus the total match count,
 * fills the grid and sets which paging buttons are enabled. The page count from each load is what
 * later last-page clicks and page-number checks use.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;
namespace Ixdenex.MiddleWare.UI.Action.Ele
{
    public partial class UItems : UserControl
    {
        // Paging state of the grids (page count, page, search text, page size).
        int err_items_sumPage;
        /// <summary>
        /// The current page, counted from one; the handlers change it before each load.
        /// </summary>
        int err_items_pageindex;
        /// <summary>
        /// Set only by refresh, so later page loads reuse the old search text until refresh is
        /// clicked again.
        /// </summary>
        string err_items_query_content;
        /// <summary>
        /// Starts at 0 and takes the page-size box's value on a load when that box holds a
        /// different positive number.
        /// </summary>
        int err_items_show_count;
        private void LoadErrItems(int page, bool isNew)
        {
            try
            {
                // A new page size restarts at page one; e.g. changing 20 to 50 while on page 3
                // loads rows 1 to 50.
                if (err_items_show_count.ToString() != err_items_ShowCount.Text && int.TryParse(err_items_ShowCount.Text, out int t) && t > 0)
                {
                    isNew = true;
                    err_items_pageindex = 1;
                    page = 1;
                    err_items_show_count = t;
                }

                // The grid is cleared before the query runs, so it stays empty if the query
                // throws.
                dg_err_item.Rows.Clear();
                string branchid = cmb_branchs.SelectedValue.ToString();
                // Matches are numbered newest first into a temporary table, and the page is read
                // by skipping (page-1)*size rows; e.g. page 3 at size 20 returns rwid 41 to 60.
                // The branch condition is added only when a branch is selected, and the search
                // text is wrapped in % so it matches anywhere in a column.
                DataSet ds = GlobalHelper._Global.GetDataSet(string.Concat(new object[]
                {
                    "select ROW_NUMBER() OVER ( ORDER BY createtime desc,businesstype desc,businessid desc) as rwid ,* into #err_stock from t_err_stock where (item_name like @content or barCode like @content or  article_number like @content or businessid like @content or remark like @content or draft_code like @content or [msg] like @content ) ",
                    string.IsNullOrEmpty(branchid) ? "" : "and branchid=@branchid ",
                    " ; select top ",
                    err_items_show_count,
                    " * from #err_stock where rwid > ",
                    (page - 1) * err_items_show_count,
                    " order by rwid option (recompile) ; select count(1) from #err_stock ; drop table #err_stock "
                }), new SqlParameter("@content", "%" + err_items_query_content + "%"), new SqlParameter("@branchid", branchid));
                // Cells are added by position, so their order must follow the grid's column order.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    DataGridViewRow dgray = new DataGridViewRow();
                    DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                    cell.Value = dr["businessid"]; dgray.Cells.Add(cell);
                    cell = new DataGridViewTextBoxCell(); cell.Value = dr["msg"]; dgray.Cells.Add(cell);
                    cell = new DataGridViewTextBoxCell(); cell.Value = dr["draft_code"]; dgray.Cells.Add(cell);
                    cell = new DataGridViewTextBoxCell(); cell.Value = dr["createtime"].ToString(); dgray.Cells.Add(cell);
                    cell = new DataGridViewTextBoxCell(); cell.Value = dr["businesstype"].ToString(); dgray.Cells.Add(cell);
                    DataGridViewButtonCell btn = new DataGridViewButtonCell();
                    btn.Value = "重新上传"; dgray.Cells.Add(btn);
                    dg_err_item.Rows.Add(dgray);
                }
                // Ceiling division of the match count by the page size; e.g. 45 matches at 20 per
                // page gives 2 + 1 = 3 pages, and 0 matches gives 0 pages.
                err_items_sumPage = Convert.ToInt32(ds.Tables[1].Rows[0][0].ToString()) / err_items_show_count + (Convert.ToInt32(ds.Tables[1].Rows[0][0].ToString()) % err_items_show_count > 0 ? 1 : 0);
                err_items_total_page.Text = string.Format(" 共 {0} 页  ", err_items_sumPage.ToString());
                err_items_Page.Text = page.ToString();
                // With 0 pages, page 1 falls into the second branch, so Next and Last stay
                // enabled.
                if (page == err_items_sumPage && page != 1)
                {
                    err_items_NextPage.Enabled = false;
                    err_items_LastPage.Enabled = false;
                    err_items_PreviousPage.Enabled = true;
                    err_items_FirstPage.Enabled = true;
                }
                else if (page == 1 && err_items_sumPage != 1)
                {
                    err_items_NextPage.Enabled = true;
                    err_items_LastPage.Enabled = true;
                    err_items_PreviousPage.Enabled = false;
                    err_items_FirstPage.Enabled = false;
                }
                else if (err_items_sumPage == 1 && page == 1)
                {
                    err_items_NextPage.Enabled = false;
                    err_items_LastPage.Enabled = false;
                    err_items_PreviousPage.Enabled = false;
                    err_items_FirstPage.Enabled = false;
                }
                else
                {
                    err_items_NextPage.Enabled = true;
                    err_items_LastPage.Enabled = true;
                    err_items_PreviousPage.Enabled = true;
                    err_items_FirstPage.Enabled = true;
                }

            }
            catch (Exception e)
            {
                // Failures are only logged, and the grid and labels keep whatever state they had
                // reached.
                Tiger.Utility.LogHelper.WriteLog(Tiger.Utility.LogHelper.GetExceptionInfo(e));
            }
        }
        private void ErrCheckPageIndex()
        {
            // A typed page number is kept only when it lies strictly between 1 and the page count;
            // otherwise the box is reset to the current index.
            if (err_items_pageindex.ToString() != err_items_Page.Text.ToString())
            {
                if (int.TryParse(err_items_Page.Text, out int n) && n > 1 && n < err_items_sumPage)
                {
                    err_items_pageindex = n;
                    return;
                }
                err_items_Page.Text = err_items_pageindex.ToString();
            }
        }
        private void err_items_PreviousPage_Click(object sender, EventArgs e)
        {
            ErrCheckPageIndex();
            // No lower bound is checked here; a disabled Previous button on page one is what keeps
            // the index from going below one.
            err_items_pageindex--;
            LoadErrItems(err_items_pageindex, false);
        }
        private void err_items_FirstPage_Click(object sender, EventArgs e)
        {
            err_items_pageindex = 1;
            LoadErrItems(1, false);
        }
        private void err_items_NextPage_Click(object sender, EventArgs e)
        {
            ErrCheckPageIndex();
            err_items_pageindex = 1 + err_items_pageindex;
            LoadErrItems(err_items_pageindex, false);
        }
        private void err_items_LastPage_Click(object sender, EventArgs e)
        {
            // The last page is loaded using the page count from the previous load, and the index
            // is set before loading so a page-size change can reset it.
            err_items_pageindex = err_items_sumPage;
            LoadErrItems(err_items_pageindex, false);
        }

        private void err_items_refresh_Click(object sender, EventArgs e)
        {
            err_items_pageindex = 1;
            // The page count is cleared here, and the load that follows computes it again.
            err_items_sumPage = 0;
            err_items_query_content = err_items_content.Text;
            LoadErrItems(err_items_pageindex, true);
        }
        #region 释放资源
        /// <summary>
        /// Disposes the designer components only on an explicit dispose, then lets the base control
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
