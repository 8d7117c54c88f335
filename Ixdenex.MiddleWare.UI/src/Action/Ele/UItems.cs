/*
 * Two independent paged grids are kept on one user control, and both are filtered by the shared
 * branch combo box. Each grid has its own page count, page index, captured search text and page
 * size, and its navigation handlers update the index and then call that grid's loader. The loader
 * runs one parameterised query and fills the grid from the first result table. It takes the total
 * row count from the second table to recompute the page count, then shows or hides the four
 * navigation buttons. Refresh must run first, because it is the only step that captures the search
 * text, and Last relies on the page count from a previous load.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Ixdenex.Global;
using Tiger.Utility;
using Ixdenex.MiddleWare.Business;
using System.Data.SqlClient;

namespace Ixdenex.MiddleWare.UI.Action.Ele
{
    public partial class UItems : UserControl
    {
        #region 物品-分页
        /// <summary>
        /// Total pages from the last successful load; it is 0 before any load and after a refresh.
        /// </summary>
        int items_sumPage;
        /// <summary>
        /// Current 1-based page that the navigation handlers move before calling LoadItems.
        /// </summary>
        int items_pageindex;
        /// <summary>
        /// Search text captured only by items_refresh_Click, so paging keeps the filter from the
        /// last refresh even if the box has since been edited.
        /// </summary>
        string items_query_content;
        /// <summary>
        /// Page size in effect; it stays 0 until a positive number is read from items_ShowCount.
        /// </summary>
        int items_show_count;
        private void LoadItems(int page, bool isNew)
        {
            try
            {
                // A new page size is adopted only when the box differs from the stored size and
                // parses to a positive number, and it forces page 1. Example: stored 10, box "20"
                // gives size 20 and page 1; box "abc" or "0" keeps size 10 and the requested page.
                if (this.items_show_count.ToString() != this.items_ShowCount.Text && int.TryParse(this.items_ShowCount.Text, out int showcount) && showcount > 0)
                {
                    isNew = true;
                    this.items_pageindex = 1;
                    page = 1;
                    this.items_show_count = showcount;
                }
                //清空列表
                this.dg_items.Rows.Clear();
                // A null SelectedValue throws here, and the catch below logs it after the grid has
                // already been cleared.
                var branch = this.cmb_branchs.SelectedValue.ToString();
                // The search text and branch are bound as parameters and matched as substrings
                // against five columns, while the integer page values are concatenated into the
                // text. The branch clause is added only when a branch is selected.
                var ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet("select count(1) from [TMP_详情_item]" + (string.IsNullOrEmpty(branch) ? "" : "where 门店编码=@门店编码") + " and ( [通用名] like '%'+@物品条码+'%' or [物品编码] like '%'+@物品条码+'%' or [规格] like '%'+@物品条码+'%' or [名称] like '%'+@物品条码+'%' or [简称] like '%'+@物品条码+'%') order by id OFFSET " + this.items_show_count + " rows FETCH NEXT " + ((page - 1) * this.items_show_count) + " ROW ONLY", new SqlParameter[] {
                new SqlParameter("@物品条码", this.items_query_content), new SqlParameter("@门店编码", branch) });
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Cells are positional, so their order here must match the grid's column
                    // order: id, code, common name, spec, short name, name, unit, then the button.
                    DataGridViewRow dgr = new DataGridViewRow();
                    DataGridViewTextBoxCell dgtc = new DataGridViewTextBoxCell();
                    dgtc.Value = dr["id"];
                    dgr.Cells.Add(dgtc);
                    dgtc = new DataGridViewTextBoxCell();
                    dgtc.Value = dr["物品编码"];
                    dgr.Cells.Add(dgtc);
                    dgtc = new DataGridViewTextBoxCell();
                    dgtc.Value = dr["通用名"];
                    dgr.Cells.Add(dgtc);
                    dgtc = new DataGridViewTextBoxCell();
                    dgtc.Value = dr["规格"].ToString();
                    dgr.Cells.Add(dgtc);
                    dgtc = new DataGridViewTextBoxCell();
                    dgtc.Value = dr["简称"].ToString();
                    dgr.Cells.Add(dgtc);
                    dgtc = new DataGridViewTextBoxCell();
                    dgtc.Value = dr["名称"].ToString();
                    dgr.Cells.Add(dgtc);
                    dgtc = new DataGridViewTextBoxCell();
                    dgtc.Value = dr["单位编码"].ToString();
                    dgr.Cells.Add(dgtc);

                    // The button cell carries the text "修改" so each row gets an edit button in the
                    // last column.
                    DataGridViewButtonCell dgbc = new DataGridViewButtonCell();
                    dgbc.Value = "修改";

                    dgr.Cells.Add(dgbc);
                    dg_items.Rows.Add(dgr);
                }
                // Ceiling division of the total count held in the first cell of the second result
                // table. Example: 25 rows at size 10 gives 25/10 = 2 plus 1 for the remainder 5,
                // which is 3 pages. A page size of 0 throws DivideByZeroException, which the catch
                // logs.
                this.items_sumPage = (int.Parse(ds.Tables[1].Rows[0][0].ToString()) / this.items_show_count) + (int.Parse(ds.Tables[1].Rows[0][0].ToString()) % this.items_show_count > 0 ? 1 : 0);
                this.items_total_page.Text = "共 " + items_sumPage.ToString() + " 页 ";
                this.items_Page.Text = page + "";
                // There are four visibility states: last page hides Next and Last, first page with
                // more pages hides Previous and First, a single page hides all four, and any
                // middle page shows all four. With a count of 0, page 1 falls in the second
                // branch, so Next and Last stay visible.
                if (page == this.items_sumPage && page != 1)
                {
                    this.items_NextPage.Visible = false;
                    this.items_LastPage.Visible = false;
                    this.items_PreviousPage.Visible = true;
                    this.items_FirstPage.Visible = true;
                }
                else if (page == 1 && this.items_sumPage != 1)
                {
                    this.items_NextPage.Visible = true;
                    this.items_LastPage.Visible = true;
                    this.items_PreviousPage.Visible = false;
                    this.items_FirstPage.Visible = false;
                }
                else if (this.items_sumPage == 1 && page == 1)
                {
                    this.items_NextPage.Visible = false;
                    this.items_LastPage.Visible = false;
                    this.items_PreviousPage.Visible = false;
                    this.items_FirstPage.Visible = false;
                }
                else
                {
                    this.items_NextPage.Visible = true;
                    this.items_LastPage.Visible = true;
                    this.items_PreviousPage.Visible = true;
                    this.items_FirstPage.Visible = true;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the grid can be left empty while the page
                // labels keep their old values.
                LogHelper.WriteLog(LogHelper.GetExceptionInfo(ex));
            }
        }
        /// <summary>
        /// Reconciles text typed into the page box with items_pageindex. Only a value strictly
        /// between 1 and items_sumPage is adopted, and anything else, including unparsable text
        /// that TryParse turns into 0, restores the box to the current index. Example: with 5
        /// pages, typing "3" sets the index to 3, while "5" or "1" is reverted.
        /// </summary>
        private void CheckPageIndex()
        {
            int typedPage;
            if (this.items_pageindex.ToString() != this.items_Page.Text)
            {
                int.TryParse(this.items_Page.Text, out typedPage);
                if (typedPage <= 1)
                {
                    this.items_Page.Text = this.items_pageindex.ToString();
                }
                else if (typedPage >= this.items_sumPage)
                {
                    this.items_Page.Text = this.items_pageindex.ToString();
                }
                else
                {
                    this.items_pageindex = typedPage;
                }
            }
        }
        private void items_PreviousPage_Click(object sender, EventArgs e)
        {
            // The typed page is applied first, so typing 3 and pressing Previous loads page 2. The
            // handler has no lower bound of its own and depends on LoadItems hiding this button on
            // page 1.
            this.CheckPageIndex();
            this.items_pageindex--;
            this.LoadItems(this.items_pageindex, false);
        }
        private void items_FirstPage_Click(object sender, EventArgs e)
        {
            // CheckPageIndex is skipped, so any typed page is discarded and the load rewrites the
            // box with 1.
            this.items_pageindex = 1;
            this.LoadItems(1, false);
        }
        private void items_NextPage_Click(object sender, EventArgs e)
        {
            // Typing 3 and pressing Next loads page 4. The upper bound depends on LoadItems hiding
            // Next on the last page.
            this.CheckPageIndex();
            this.items_pageindex = 1 + this.items_pageindex;
            this.LoadItems(this.items_pageindex, false);
        }

        private void items_LastPage_Click(object sender, EventArgs e)
        {
            // The last page is loaded by the page count from the previous load; the index is set
            // before loading so a page-size change can reset it.
            this.items_pageindex = this.items_sumPage;
            this.LoadItems(this.items_pageindex, false);
        }
        private void items_refresh_Click(object sender, EventArgs e)
        {
            // The page count is reset and a new search text is captured before loading page 1 with
            // isNew set.
            this.items_pageindex = 1;
            this.items_sumPage = 0;
            this.items_query_content = this.items_content.Text;
            this.LoadItems(this.items_pageindex, true);
        }
        #endregion
        #region 未同步物品相关
        /// <summary>
        /// Fields for the second grid mirror the first set: page count, 1-based index, captured
        /// search text and page size, which stays 0 until a positive size is read.
        /// </summary>
        int no_items_sumPage;
        int no_items_pageindex;
        string no_items_query_content;
        int no_items_show_count;
        private void LoadNoItems(int page, bool isNew)
        {
            try
            {
                // The page-size rule is the same as in LoadItems, checked against
                // no_items_ShowCount and resetting to page 1.
                if (this.no_items_show_count.ToString() != this.no_items_ShowCount.Text && int.TryParse(this.no_items_ShowCount.Text, out int showcount) && showcount > 0)
                {
                    isNew = true;
                    this.no_items_pageindex = 1;
                    page = 1;
                    this.no_items_show_count = showcount;
                }

                //清空列表
                this.dg_no_item.Rows.Clear();
                var branch = this.cmb_branchs.SelectedValue.ToString();
                // This uses the same parameter binding and branch rule as the first grid, but with
                // no_items_query_content as the search text.
                var ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet("select count(1) from TMP_详情_item" + (string.IsNullOrEmpty(branch) ? "" : "where 门店编码=@门店编码") + " and (通用名 like '%'+@物品条码+'%' or 物品编码 like '%'+@物品条码+'%' or 规格 like '%'+@物品条码+'%' or [简称] like '%'+@物品条码+'%' or [名称] like '%'+@物品条码+'%') ORDER BY id OFFSET " + this.no_items_show_count + " rows FETCH NEXT " + ((page - 1) * this.no_items_show_count) + " ROW ONLY", new SqlParameter[] { new SqlParameter("@物品条码", this.no_items_query_content), new SqlParameter("@门店编码", branch) });
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Only two cells are built, name then unit code, and they must match the two
                    // columns of dg_no_item.
                    DataGridViewRow dgr = new DataGridViewRow();
                    DataGridViewTextBoxCell dgtc = new DataGridViewTextBoxCell();
                    dgtc.Value = dr["名称"];
                    dgr.Cells.Add(dgtc);
                    dgtc = new DataGridViewTextBoxCell();
                    dgtc.Value = dr["单位编码"].ToString();
                    dgr.Cells.Add(dgtc);
                    dg_no_item.Rows.Add(dgr);
                }
                // Ceiling division as in LoadItems, for example 7 rows at size 5 gives 2 pages. A
                // zero page size throws and is logged.
                this.no_items_sumPage = (int.Parse(ds.Tables[1].Rows[0][0].ToString()) / this.no_items_show_count) + (int.Parse(ds.Tables[1].Rows[0][0].ToString()) % this.no_items_show_count > 0 ? 1 : 0);
                this.no_items_total_page.Text = "共 " + no_items_sumPage.ToString() + " 页 ";
                this.no_items_Page.Text = page + "";
                // The same four visibility states as the first grid, applied to this grid's
                // navigation buttons.
                if (page == this.no_items_sumPage && page != 1)
                {
                    this.no_items_NextPage.Visible = false;
                    this.no_items_LastPage.Visible = false;
                    this.no_items_PreviousPage.Visible = true;
                    this.no_items_FirstPage.Visible = true;
                }
                else if (page == 1 && this.no_items_sumPage != 1)
                {
                    this.no_items_NextPage.Visible = true;
                    this.no_items_LastPage.Visible = true;
                    this.no_items_PreviousPage.Visible = false;
                    this.no_items_FirstPage.Visible = false;
                }
                else if (this.no_items_sumPage == 1 && page == 1)
                {
                    this.no_items_NextPage.Visible = false;
                    this.no_items_LastPage.Visible = false;
                    this.no_items_PreviousPage.Visible = false;
                    this.no_items_FirstPage.Visible = false;
                }
                else
                {
                    this.no_items_NextPage.Visible = true;
                    this.no_items_LastPage.Visible = true;
                    this.no_items_PreviousPage.Visible = true;
                    this.no_items_FirstPage.Visible = true;
                }
            }
            catch (Exception ex)
            {

                LogHelper.WriteLog(LogHelper.GetExceptionInfo(ex));
            }
        }
        /// <summary>
        /// The rule matches CheckPageIndex but with early returns. Empty or unparsable text is
        /// reverted explicitly, and then only values strictly between 1 and no_items_sumPage are
        /// adopted.
        /// </summary>
        private void NoCheckPageIndex()
        {
            int typedPage;
            if (this.no_items_pageindex.ToString() != this.no_items_Page.Text)
            {
                if (this.no_items_Page.Text == "")
                {
                    this.no_items_Page.Text = this.no_items_pageindex.ToString();
                    return;
                }
                if (!int.TryParse(this.no_items_Page.Text, out typedPage))
                {
                    this.no_items_Page.Text = this.no_items_pageindex.ToString();
                    return;
                }
                if (typedPage <= 1)
                {
                    this.no_items_Page.Text = this.no_items_pageindex.ToString();
                    return;
                }
                if (typedPage >= this.no_items_sumPage)
                {
                    this.no_items_Page.Text = this.no_items_pageindex.ToString();
                    return;
                }
                this.no_items_pageindex = typedPage;
            }
        }
        private void no_items_PreviousPage_Click(object sender, EventArgs e)
        {
            // The typed page is applied, then the index steps back one, with button visibility
            // keeping it off page 0.
            this.NoCheckPageIndex();
            this.no_items_pageindex--;
            this.LoadNoItems(this.no_items_pageindex, false);
        }

        private void no_items_FirstPage_Click(object sender, EventArgs e)
        {
            // Typed text is ignored here, and the load rewrites the box with 1.
            this.no_items_pageindex = 1;
            this.LoadNoItems(1, false);
        }

        private void no_items_NextPage_Click(object sender, EventArgs e)
        {
            // The typed page is applied, then the index steps forward one, relying on Next being
            // hidden on the last page.
            this.NoCheckPageIndex();
            this.no_items_pageindex = 1 + this.no_items_pageindex;
            this.LoadNoItems(this.no_items_pageindex, false);
        }

        private void no_items_LastPage_Click(object sender, EventArgs e)
        {
            // The page count comes from the previous load, and the index is set before loading
            // so a page-size change can reset it.
            this.no_items_pageindex = this.no_items_sumPage;
            this.LoadNoItems(this.no_items_pageindex, false);
        }

        private void no_items_refresh_Click(object sender, EventArgs e)
        {
            // The page count is cleared and the search box is captured; the later paging handlers
            // reuse this captured text.
            this.no_items_pageindex = 1;
            this.no_items_sumPage = 0;
            this.no_items_query_content = this.no_items_content.Text;
            this.LoadNoItems(this.no_items_pageindex, true);
        }

        #endregion
    }
}
