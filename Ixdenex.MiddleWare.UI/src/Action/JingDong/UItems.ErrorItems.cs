/*
 * Shows failed goods-id sync records in the dg_err_item grid one page at a time, filtered by a
 * goods search text and by the selected branch. LoadErrItems runs a single SQL batch that returns
 * both the requested page and the total row count. It fills the grid, works out the page count and
 * enables or disables the navigation buttons. The navigation handlers and the refresh handler
 * share err_items_pageindex, err_items_sumPage, err_items_show_count and err_items_query_content.
 * Each handler adjusts these fields and then calls LoadErrItems.
 */
using Newtonsoft.Json;
using System;
using Tiger.Utility;
using System.Data;
using System.Data.SqlClient;
using Ixdenex.MiddleWare.Business;
using System.Windows.Forms;
using AopSdk;

namespace Ixdenex.MiddleWare.UI.Action.JingDong
{
    public partial class UItems : UserControl
    {
        // Paging state of the grids (page count, page, search text, page size).
        int err_items_sumPage;
        /// <summary>
        /// Page the navigation handlers step from. LoadErrItems resets it to 1 only when the page
        /// size changes, so callers keep it in step with the page they load.
        /// </summary>
        int err_items_pageindex;
        private void LoadErrItems(int page, bool isNew)
        {
            try
            {
                DataGridViewRow gr;
                DataGridViewTextBoxCell gridViewTextCell;
                DataGridViewButtonCell gridViewButtonCell;

                // A new page size applies only when the text differs from the current size and
                // parses to a positive number. It restarts at page 1 because the old page number
                // no longer maps to the same rows. Text that is not a number, or a value of zero,
                // keeps the old size.
                if (this.err_items_show_count.ToString() != this.err_items_ShowCount.Text && int.TryParse(this.err_items_ShowCount.Text, out int showCount) && showCount > 0)
                {
                    isNew = true;
                    this.err_items_pageindex = 1;
                    page = 1;
                    this.err_items_show_count = showCount;//当前行错误信息 每页显示条数
                }

                this.dg_err_item.Rows.Clear();
                // An empty branch id leaves the branch condition out of the SQL. The @branch_id
                // parameter is still passed but is not referenced.
                string branchId = this.cmb_branchs.SelectedValue.ToString();

                // The batch numbers the matching rows by g.id into a temp table. It returns TOP
                // size rows with AutoGUID past the offset as table 0 and the total count as table
                // 1. For example, size 20 and page 3 give an offset of 40, so rows 41–60.
                DataSet ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(
                    @"SELECT row_number() over(ORDER BY g.id) AS AutoGUID,g.*,w.unit,w.goodno,w.branchname,w.status,w.descript INTO #err_items FROM t_goodsidsync_error g LEFT JOIN ku_wx_goodsid k  ON k.goodsid = g.good_id 
                    LEFT JOIN ( SELECT g.id , g.good_id, CAST(g.create_date AS DATE) 单据日期,g.createtime,  CASE WHEN g.supcustomer_id IS NULL THEN '' ELSE g.supcustomer_id+':'+sup.supplier_name END AS unit, CAST(g.GoodsCode AS VARCHAR(255)) + ':' + g.good_name AS goodno, 
                    k.branchname,  '失败' status , c.err_msg AS descript FROM t_goodsidsync_error g LEFT JOIN ku_wx_goodsid k ON k.goodsid = g.good_id LEFT JOIN t_goodsidsync_error c ON c.id = g.id LEFT JOIN dSuppliers sup ON sup.supplier_id = g.supcustomer_id
                     ) w ON w.id = g.id WHERE w.goodno like @query_content " + (string.IsNullOrWhiteSpace(branchId) ? "" : "AND k.branchid = @branch_id ") + "SELECT TOP " + this.err_items_show_count + " * FROM #err_items WHERE AutoGUID > " + ((page - 1) * this.err_items_show_count) + " ORDER BY AutoGUID SELECT COUNT(1) FROM #err_items DROP TABLE #err_items",
                    new SqlParameter[] { new SqlParameter("@query_content", "%" + this.err_items_query_content + "%"), new SqlParameter("@branch_id", branchId) });

                // Cells are added in the grid's column order: goods, unit, branch, status,
                // description, then a button cell. The grid's columns must keep this order.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    gr = new DataGridViewRow();

                    gridViewTextCell = new DataGridViewTextBoxCell();
                    gridViewTextCell.Value = dr["goodno"];
                    gr.Cells.Add(gridViewTextCell);

                    gridViewTextCell = new DataGridViewTextBoxCell();
                    gridViewTextCell.Value = dr["unit"];
                    gr.Cells.Add(gridViewTextCell);

                    gridViewTextCell = new DataGridViewTextBoxCell();
                    gridViewTextCell.Value = dr["branchname"];
                    gr.Cells.Add(gridViewTextCell);

                    gridViewTextCell = new DataGridViewTextBoxCell();
                    gridViewTextCell.Value = dr["status"].ToString();
                    gr.Cells.Add(gridViewTextCell);

                    gridViewTextCell = new DataGridViewTextBoxCell();
                    gridViewTextCell.Value = dr["descript"].ToString();
                    gr.Cells.Add(gridViewTextCell);

                    gridViewButtonCell = new DataGridViewButtonCell();
                    gridViewButtonCell.Value = "重置";
                    gr.Cells.Add(gridViewButtonCell);

                    this.dg_err_item.Rows.Add(gr);
                }
                // Ceiling division of the total count by the page size. For example, 45 rows at 20
                // per page give 2 full pages plus 1 for the remainder, so 3 pages. A count of 0
                // gives 0 pages.
                this.err_items_sumPage = Convert.ToInt32(ds.Tables[1].Rows[0][0].ToString()) / this.err_items_show_count + (Convert.ToInt32(ds.Tables[1].Rows[0][0].ToString()) % this.err_items_show_count > 0 ? 1 : 0);

                this.err_items_total_page.Text = "共 " + this.err_items_sumPage.ToString() + " 页";
                this.err_items_Page.Text = page.ToString();

                // On the last page only backward moves are allowed, and on the first page only
                // forward moves. With a single page every button is off. Any middle page enables
                // all four buttons.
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
            catch (Exception ex)
            {
                // Any failure, including a database error, is shown in a message box. If it
                // happens after Rows.Clear, the grid stays empty.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Reconciles the typed page number with err_items_pageindex. A typed value is accepted
        /// only when it lies strictly between 1 and the page count. For example, with 5 pages,
        /// typing 3 sets the index to 3, while typing 1, 5 or text restores the box to the current
        /// index.
        /// </summary>
        private void ErrCheckPageIndex()
        {
            if (int.TryParse(this.err_items_Page.Text, out int pageindex))
            {
                if (pageindex >= err_items_sumPage)
                    this.err_items_Page.Text = err_items_pageindex.ToString();
                else if (pageindex <= 1)
                {
                    this.err_items_Page.Text = err_items_pageindex.ToString();
                }
                else
                    this.err_items_pageindex = pageindex;
            }
            else
            {
                if (this.err_items_pageindex.ToString() != this.err_items_Page.Text)
                    this.err_items_Page.Text = err_items_pageindex.ToString();
            }
        }

        private void err_items_PreviousPage_Click(object sender, EventArgs e)
        {
            this.ErrCheckPageIndex();
            // Decrements after validation, so a valid typed page becomes the base for the step.
            this.err_items_pageindex--;
            this.LoadErrItems(this.err_items_pageindex, false);
        }

        private void err_items_FirstPage_Click(object sender, EventArgs e)
        {
            this.err_items_pageindex = 1;
            this.LoadErrItems(1, false);
        }

        private void err_items_NextPage_Click(object sender, EventArgs e)
        {
            // Uses the same validation as the previous-page handler, then steps forward from the
            // resulting index.
            this.ErrCheckPageIndex();
            this.err_items_pageindex++;
            this.LoadErrItems(this.err_items_pageindex, false);
        }

        private void err_items_LastPage_Click(object sender, EventArgs e)
        {
            // Loads the last page first and then stores it as the current index for later relative
            // moves.
            this.LoadErrItems(this.err_items_sumPage, false);
            this.err_items_pageindex = this.err_items_sumPage;
        }

        private void err_items_refresh_Click(object sender, EventArgs e)
        {
            this.err_items_pageindex = 1;
            this.err_items_sumPage = 0;
            // Stores the search text so that later page loads, not only this one, keep using the
            // same filter.
            this.err_items_query_content = this.err_items_content.Text;
            this.LoadErrItems(1, true);
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer component container only on explicit disposal, before the base
            // control cleans up.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
