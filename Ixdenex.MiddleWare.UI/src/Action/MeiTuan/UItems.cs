/*
 * Shows two independently paged grids: items from crm_meituan_item with is_top = 0, and
 * crm_meituan_store_item records whose item_id is 0, each filtered by search text and by the store
 * picked in cmb_branchs. Each grid keeps its own page count, current page, page size and search
 * text in fields. Refresh copies the search box into that state and loads page 1. The Previous and
 * Next handlers first reconcile the typed page number with the stored index and then shift it by
 * one before reloading. Each load clears its grid, runs one SQL batch that returns a page of rows
 * plus a total count, rebuilds the rows, recomputes the page count and enables or disables the
 * four navigation buttons.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.UI.Action.MeiTuan
{
    public partial class UItems : UserControl
    {
        // Paging state of the grids (page count, page, search text, page size).
        int items_sumPage;
        /// <summary>
        /// One-based current page of the item grid; the click handlers set it and pass it to
        /// LoadItems, and CheckPageIndex may replace it with a typed value.
        /// </summary>
        int items_pageindex;
        /// <summary>
        /// Search text used by LoadItems; only items_refresh_Click sets it, so typing in
        /// items_content has no effect until Refresh is pressed.
        /// </summary>
        string items_query_content;
        /// <summary>
        /// Starts at 0 and changes only when LoadItems parses a positive number from
        /// items_ShowCount that differs from it; it is used both as the TOP count and as the
        /// divisor for the page count.
        /// </summary>
        int items_show_count;
        /// <summary>
        /// Counterparts of the item paging fields for the grid of store records whose item_id is 0,
        /// used the same way by LoadNoItems and NoCheckPageIndex.
        /// </summary>
        int no_items_sumPage;
        int no_items_pageindex;
        string no_items_query_content;
        int no_items_show_count;
        /// <summary>
        /// Fills dg_items with the requested page; page must be one-based, because the skip offset
        /// is (page - 1) * items_show_count.
        /// </summary>
        private void LoadItems(int page, bool isNew)
        {
            try
            {
                //每页显示数变更，刷新总页数
                if (items_show_count.ToString() != items_ShowCount.Text && int.TryParse(items_ShowCount.Text, out int _items_show_count) && _items_show_count > 0)
                {
                    // A new, valid page size forces a restart at page 1; for example, switching
                    // from 20 to 50 while on page 3 loads page 1 with 50 rows. Text that does not
                    // parse, or a value of 0 or less, keeps the previous size.
                    isNew = true;
                    items_pageindex = 1;
                    page = 1;
                    items_show_count = _items_show_count;

                }
                // Rows are cleared before the query runs, so if the query throws, the grid stays
                // empty while the labels and buttons keep their old state.
                dg_items.Rows.Clear();
                // An empty store value drops the join clause from the SQL; any other value is
                // bound as @store_info_id.
                var select_store_id = cmb_branchs.SelectedValue.ToString();
                // The batch numbers the matching rows by createtime into #items, returns the TOP
                // page-size rows whose rownum is past the offset, then returns the total count as
                // a second table. For example, page 3 with a size of 20 gives rownum > 40, which
                // is rows 41 to 60. The search text matches name or short_name as a substring and
                // is sent as a parameter.
                var stores = (DataSet)GlobalHelper._Global.GetDataSet(
                        "SELECT ROW_NUMBER() OVER ( ORDER BY MY.createtime ) rownum,MY.id,MY.name,MY.short_name,MY.leaf_category_id,MY.leaf_category_name,MY.status,MY.createtime INTO #items FROM [dbo].[crm_meituan_item] MY " +
                        (string.IsNullOrEmpty(select_store_id) ? "" : " left join [dbo].[crm_meituan_store_item] C ON C.item_id=MY.id and C.is_de = 0 and C.store_info_id = @store_info_id ") +
                        " WHERE MY.is_top = 0 AND (MY.name LIKE '%' + @query_content +'%' OR MY.short_name LIKE '%' + @query_content +'%' ); SELECT TOP " +
                        items_show_count +
                        " * FROM #items WHERE rownum > " +
                        ((page - 1) * items_show_count) +
                        " ORDER BY rownum; SELECT COUNT(1) FROM #items; DROP TABLE #items; ",
                        new SqlParameter[] { new SqlParameter("@query_content", items_query_content), new SqlParameter("@store_info_id", select_store_id) });

                // Cells are added by position: id, name, short_name, category id, category name,
                // status, createtime, then a button cell. They line up with the grid columns in
                // that order, so reordering columns means reordering these adds.
                foreach (DataRow dataRow in stores.Tables[0].Rows)
                {

                    var dataGridViewRow = new DataGridViewRow();
                    DataGridViewTextBoxCell dataGridViewTextBoxCell = new DataGridViewTextBoxCell();
                    DataGridViewButtonCell dataGridViewButtonCell = new DataGridViewButtonCell();

                    dataGridViewTextBoxCell.Value = dataRow["id"];
                    dataGridViewRow.Cells.Add(dataGridViewTextBoxCell);

                    dataGridViewTextBoxCell = new DataGridViewTextBoxCell();
                    dataGridViewTextBoxCell.Value = dataRow["name"];
                    dataGridViewRow.Cells.Add(dataGridViewTextBoxCell);

                    dataGridViewTextBoxCell = new DataGridViewTextBoxCell();
                    dataGridViewTextBoxCell.Value = dataRow["short_name"];
                    dataGridViewRow.Cells.Add(dataGridViewTextBoxCell);

                    dataGridViewTextBoxCell = new DataGridViewTextBoxCell();
                    dataGridViewTextBoxCell.Value = dataRow["leaf_category_id"].ToString();
                    dataGridViewRow.Cells.Add(dataGridViewTextBoxCell);

                    dataGridViewTextBoxCell = new DataGridViewTextBoxCell();
                    dataGridViewTextBoxCell.Value = dataRow["leaf_category_name"].ToString(); ;
                    dataGridViewRow.Cells.Add(dataGridViewTextBoxCell);

                    dataGridViewTextBoxCell = new DataGridViewTextBoxCell();
                    dataGridViewTextBoxCell.Value = dataRow["status"].ToString(); ;
                    dataGridViewRow.Cells.Add(dataGridViewTextBoxCell);

                    dataGridViewTextBoxCell = new DataGridViewTextBoxCell();
                    dataGridViewTextBoxCell.Value = dataRow["createtime"].ToString(); ;
                    dataGridViewRow.Cells.Add(dataGridViewTextBoxCell);

                    dataGridViewButtonCell = new DataGridViewButtonCell();
                    dataGridViewButtonCell.Value = "详情";
                    dataGridViewRow.Cells.Add(dataGridViewButtonCell);
                    dg_items.Rows.Add(dataGridViewRow);

                }
                // Ceiling division of the total count by the page size: 45 rows at 20 per page
                // gives 2 + 1 = 3 pages, and 40 rows give exactly 2.
                items_sumPage = int.Parse(stores.Tables[1].Rows[0][0].ToString()) / items_show_count + (int.Parse(stores.Tables[1].Rows[0][0].ToString()) % items_show_count > 0 ? 1 : 0);
                this.items_total_page.Text = "共" + items_sumPage.ToString() + "页";
                this.items_Page.Text = page.ToString();
                // The branches cover the last page (not page 1), the first page of several, a
                // single page, and any middle page; they disable whichever moves would leave the
                // range.
                if (page == items_sumPage && page != 1)
                {
                    this.items_NextPage.Enabled = false;
                    this.items_LastPage.Enabled = false;
                    this.items_PreviousPage.Enabled = true;
                    this.items_FirstPage.Enabled = true;
                }
                else if (page == 1 && items_sumPage != 1)
                {
                    this.items_NextPage.Enabled = true;
                    this.items_LastPage.Enabled = true;
                    this.items_PreviousPage.Enabled = false;
                    this.items_FirstPage.Enabled = false;
                }
                else if (items_sumPage == 1 && page == 1)
                {
                    this.items_NextPage.Enabled = false;
                    this.items_LastPage.Enabled = false;
                    this.items_PreviousPage.Enabled = false;
                    this.items_FirstPage.Enabled = false;
                }
                else
                {
                    this.items_NextPage.Enabled = true;
                    this.items_LastPage.Enabled = true;
                    this.items_PreviousPage.Enabled = true;
                    this.items_FirstPage.Enabled = true;
                }

            }
            catch (Exception ex)
            {
                // The error is shown and swallowed, so callers such as the click handlers continue
                // as if the load succeeded and their index change stands.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Brings a page number typed into items_Page into items_pageindex before a relative move.
        /// Text that is not an integer, is 1 or less, or is items_sumPage or more restores the box
        /// to the stored index. Only a value strictly between 1 and items_sumPage is adopted. For
        /// example, with 5 pages, typing 3 makes Next load page 4, while typing 5 is reverted.
        /// </summary>
        private void CheckPageIndex()
        {
            var index = 0;
            if (!int.TryParse(items_Page.Text, out index))
            {
                items_Page.Text = items_pageindex.ToString();
                return;
            }
            else if (index <= 1)
            {
                items_Page.Text = items_pageindex.ToString();
                return;
            }
            else if (index >= items_sumPage)
            {
                items_Page.Text = items_pageindex.ToString();
                return;
            }
            else if (items_pageindex.ToString() == items_Page.Text)
            {
                return;
            }
            else
            {
                items_pageindex = index;
                return;
            }


        }

        private void items_PreviousPage_Click(object sender, EventArgs e)
        {
            // The reconcile step must run before the decrement so that a valid typed page becomes
            // the base of the move.
            CheckPageIndex();
            // Going below page 1 is prevented only by LoadItems disabling this button on the first
            // page.
            items_pageindex -= 1;
            LoadItems(items_pageindex, false);
        }


        private void items_FirstPage_Click(object sender, EventArgs e)
        {
            // The stored index is reset together with the load, so later Previous and Next moves
            // start from page 1.
            items_pageindex = 1;
            LoadItems(1, false);
        }

        private void items_NextPage_Click(object sender, EventArgs e)
        {
            CheckPageIndex();
            // Going past the last page is prevented only by LoadItems disabling Next on the last
            // page.
            items_pageindex += 1;
            LoadItems(items_pageindex, false);
        }

        private void items_LastPage_Click(object sender, EventArgs e)
        {
            // The index is set from items_sumPage before the last page is loaded, so a page-size
            // change can reset it.
            items_pageindex = items_sumPage;
            LoadItems(items_pageindex, false);
        }

        /// <summary>
        /// The search text is captured here and not on each load, so paging through results keeps
        /// the query that was active when Refresh was pressed.
        /// </summary>
        private void items_refresh_Click(object sender, EventArgs e)
        {
            items_pageindex = 1;
            items_sumPage = 0;
            items_query_content = this.items_content.Text;
            LoadItems(items_pageindex, true);
        }

        /// <summary>
        /// Same paging flow as LoadItems for store records that have no linked item (item_id = 0),
        /// showing only item_name and create_time.
        /// </summary>
        private void LoadNoItems(int page, bool isNew)
        {
            try
            {
                //每页显示数变更，刷新总页数
                if (no_items_show_count.ToString() != no_items_ShowCount.Text && int.TryParse(no_items_ShowCount.Text, out int _items_show_count) && _items_show_count > 0)
                {
                    isNew = true;
                    no_items_pageindex = 1;
                    page = 1;
                    no_items_show_count = _items_show_count;

                }
                dg_no_item.Rows.Clear();
                var select_store_id = cmb_branchs.SelectedValue.ToString();
                // The selected store narrows the rows through the WHERE clause. The search text
                // matches item_name or item_code, and rows are numbered by create_time for the
                // page offset.
                var stores = (DataSet)GlobalHelper._Global.GetDataSet(
                        "SELECT ROW_NUMBER() OVER ( ORDER BY S.create_time ) rownum, S.item_name,S.create_time,S.item_code INTO #no_items FROM [dbo].[crm_meituan_store_item] S WHERE S.item_id = 0 " +
                        (string.IsNullOrEmpty(select_store_id) ? "" : " AND S.store_info_id = @store_info_id ") +
                        " AND (S.item_name LIKE '%' + @query_content +'%' OR S.item_code LIKE '%' + @query_content +'%' ); SELECT TOP " +
                        no_items_show_count +
                        " * FROM #no_items WHERE rownum > " +
                        ((page - 1) * no_items_show_count) +
                        " ORDER BY rownum; SELECT COUNT(1) FROM #no_items; DROP TABLE #no_items; ",
                        new SqlParameter[] { new SqlParameter("@query_content", no_items_query_content), new SqlParameter("@store_info_id", select_store_id) });

                foreach (DataRow dataRow in stores.Tables[0].Rows)
                {

                    var dataGridViewRow = new DataGridViewRow();
                    DataGridViewTextBoxCell dataGridViewTextBoxCell = new DataGridViewTextBoxCell();

                    // Only two cells are built per row, in the order item_name, create_time,
                    // matching the first two columns of dg_no_item by position.
                    dataGridViewTextBoxCell.Value = dataRow["item_name"];
                    dataGridViewRow.Cells.Add(dataGridViewTextBoxCell);

                    dataGridViewTextBoxCell = new DataGridViewTextBoxCell();
                    dataGridViewTextBoxCell.Value = dataRow["create_time"].ToString();
                    dataGridViewRow.Cells.Add(dataGridViewTextBoxCell);

                    dg_no_item.Rows.Add(dataGridViewRow);

                }
                // Same ceiling division as for items: the total count divided by the page size,
                // plus one if there is a remainder.
                no_items_sumPage = int.Parse(stores.Tables[1].Rows[0][0].ToString()) / no_items_show_count + (int.Parse(stores.Tables[1].Rows[0][0].ToString()) % no_items_show_count > 0 ? 1 : 0);
                this.no_items_total_page.Text = "共" + no_items_sumPage.ToString() + "页";
                this.no_items_Page.Text = page.ToString();
                if (page == no_items_sumPage && page != 1)
                {
                    this.no_items_NextPage.Enabled = false;
                    this.no_items_LastPage.Enabled = false;
                    this.no_items_PreviousPage.Enabled = true;
                    this.no_items_FirstPage.Enabled = true;
                }
                else if (page == 1 && no_items_sumPage != 1)
                {
                    this.no_items_NextPage.Enabled = true;
                    this.no_items_LastPage.Enabled = true;
                    this.no_items_PreviousPage.Enabled = false;
                    this.no_items_FirstPage.Enabled = false;
                }
                else if (no_items_sumPage == 1 && page == 1)
                {
                    this.no_items_NextPage.Enabled = false;
                    this.no_items_LastPage.Enabled = false;
                    this.no_items_PreviousPage.Enabled = false;
                    this.no_items_FirstPage.Enabled = false;
                }
                else
                {
                    this.no_items_NextPage.Enabled = true;
                    this.no_items_LastPage.Enabled = true;
                    this.no_items_PreviousPage.Enabled = true;
                    this.no_items_FirstPage.Enabled = true;
                }

            }
            catch (Exception ex)
            {
                // Failures are shown and not rethrown, so the no-item paging fields keep whatever
                // the handler set before the call.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Same reconciliation as CheckPageIndex, checking no_items_Page against no_items_sumPage
        /// and no_items_pageindex.
        /// </summary>
        private void NoCheckPageIndex()
        {
            var index = 0;
            if (!int.TryParse(no_items_Page.Text, out index))
            {
                no_items_Page.Text = no_items_pageindex.ToString();
                return;
            }
            else if (index <= 1)
            {
                no_items_Page.Text = no_items_pageindex.ToString();
                return;
            }
            else if (index >= no_items_sumPage)
            {
                no_items_Page.Text = no_items_pageindex.ToString();
                return;
            }
            else if (no_items_pageindex.ToString() == no_items_Page.Text)
            {
                return;
            }
            else
            {
                no_items_pageindex = index;
                return;
            }


        }

        private void no_items_PreviousPage_Click(object sender, EventArgs e)
        {
            // The typed page is reconciled first so the decrement starts from it.
            NoCheckPageIndex();
            no_items_pageindex -= 1;
            LoadNoItems(no_items_pageindex, false);
        }


        private void no_items_FirstPage_Click(object sender, EventArgs e)
        {
            no_items_pageindex = 1;
            LoadNoItems(1, false);
        }

        private void no_items_NextPage_Click(object sender, EventArgs e)
        {
            // The increment is bounded only by LoadNoItems disabling Next and Last on the final
            // page.
            NoCheckPageIndex();
            no_items_pageindex += 1;
            LoadNoItems(no_items_pageindex, false);
        }

        private void no_items_LastPage_Click(object sender, EventArgs e)
        {
            // The index is set from the page count of the last load before that page is requested.
            no_items_pageindex = no_items_sumPage;
            LoadNoItems(no_items_pageindex, false);
        }

        private void no_items_refresh_Click(object sender, EventArgs e)
        {
            no_items_pageindex = 1;
            // The page count is zeroed and the search box text captured before reloading from page
            // 1.
            no_items_sumPage = 0;
            no_items_query_content = this.no_items_content.Text;
            LoadNoItems(no_items_pageindex, true);
        }
    }
}
