/*
 * Two paged grids on this user control are filled from database queries: one lists items with a
 * trailing button column, the other lists unsuccessful items with only an id and a message. Each
 * grid keeps its own page size, current page, page count and search text, and both filter by the
 * company selected in the shared branch combo box. A refresh handler stores the search text and
 * loads page 1. The paging buttons move the page index and reload. Each load rebuilds its grid,
 * recomputes the page count from a second result table, and sets which navigation buttons are
 * enabled.
 */
using Newtonsoft.Json;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Ixdenex.MiddleWare.Business;

namespace Ixdenex.MiddleWare.UI.Action.JingDong
{
    public partial class UItems : UserControl
    {
        // Paging state of the grids (page count, page, search text, page size).
        int items_sumPage;
        /// <summary>
        /// The 1-based page last requested. CheckPageIndex can replace it with a valid number typed
        /// into the page box.
        /// </summary>
        int items_pageindex;
        string items_query_content;
        int items_show_count;
        /// <summary>
        /// The no_items_ fields mirror the items_ fields for the unsuccessful-items grid and are
        /// only touched by its own methods.
        /// </summary>
        int no_items_sumPage;
        int no_items_pageindex;
        string no_items_query_content;
        int no_items_show_count;
        #region 物品

        /// <summary>
        /// 加载物品
        /// </summary>
        private void LoadItems(int page, bool isNew)
        {
            try
            {
                // A new positive page size in the size box restarts paging at page 1. For example,
                // if the stored size is 20 and the box holds "50", the size becomes 50 and page 1
                // is loaded. Text that does not parse, or a value of 0 or less, keeps the stored
                // size.
                if (items_show_count.ToString() != items_ShowCount.Text && int.TryParse(items_ShowCount.Text as String, out int show_count) && show_count > 0)
                {
                    isNew = true;
                    items_pageindex = 1;
                    page = 1;
                    items_show_count = show_count;
                }

                // The grid is emptied first so that each load shows only the requested page.
                dg_items.Rows.Clear();
                String company = cmb_branchs.SelectedValue.ToString();
                // The first result table holds the rows for this page and the second holds the
                // total row count in its first cell. The skip value is (page - 1) * size, so page
                // 3 at size 20 skips 40 rows.
                var items = (DataSet)GlobalHelper._Global.GetDBHelper().ExecuteDataSet("EXEC [jd].[PageList_Items]"
                    + (String.IsNullOrEmpty(company) ? "" : "and company = @company")
                    + "" + items_show_count + "" + ((page - 1) * items_show_count) + "",
                new SqlParameter[]
                {
                    new SqlParameter("@title", items_query_content),
                    new SqlParameter("@company", company)
                });
                // Cells are added by position, so their order must match the column order of
                // dg_items.
                foreach (DataRow item in items.Tables[0].Rows)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                    cell.Value = item["ItemId"];
                    row.Cells.Add(cell);

                    cell = new DataGridViewTextBoxCell();
                    cell.Value = item["SkuCode"];
                    row.Cells.Add(cell);

                    cell = new DataGridViewTextBoxCell();
                    cell.Value = item["Title"];
                    row.Cells.Add(cell);

                    cell = new DataGridViewTextBoxCell();
                    cell.Value = item["SkuName"].ToString();
                    row.Cells.Add(cell);

                    cell = new DataGridViewTextBoxCell();
                    cell.Value = item["Price"].ToString();
                    row.Cells.Add(cell);

                    cell = new DataGridViewTextBoxCell();
                    cell.Value = item["ExterOutId"].ToString();
                    row.Cells.Add(cell);

                    cell = new DataGridViewTextBoxCell();
                    cell.Value = item["Message"].ToString();
                    row.Cells.Add(cell);

                    // The last cell is a button cell, which gives each item row a clickable action
                    // column.
                    DataGridViewButtonCell buttonCell = new DataGridViewButtonCell();
                    buttonCell.Value = "同步";
                    row.Cells.Add(buttonCell);
                    dg_items.Rows.Add(row);
                }

                // This is ceiling division of the total by the page size. A total of 45 at size 20
                // gives 45 / 20 = 2, plus 1 for the remainder of 5, so 3 pages. If the page size
                // is still 0, the division throws and the catch below reports it.
                items_sumPage = Convert.ToInt32((items.Tables[1].Rows[0][0].ToString())) / items_show_count + (Convert.ToInt32((items.Tables[1].Rows[0][0].ToString())) % items_show_count > 0 ? 1 : 0);

                items_total_page.Text = "共" + items_sumPage.ToString() + "页,";
                items_Page.Text = page.ToString();
                // Page 3 of 3 disables Next and Last. Page 1 of 3 disables Previous and First.
                // Page 1 of 1 disables all four. A middle page enables all four. With a count of 0
                // on page 1, the second branch runs.
                if (page == items_sumPage && page != 1)
                {
                    items_NextPage.Enabled = false;
                    items_LastPage.Enabled = false;
                    items_PreviousPage.Enabled = true;
                    items_FirstPage.Enabled = true;

                }
                else if (page == 1 && items_sumPage != 1)
                {
                    items_NextPage.Enabled = true;
                    items_LastPage.Enabled = true;
                    items_PreviousPage.Enabled = false;
                    items_FirstPage.Enabled = false;
                }
                else if (items_sumPage == 1 && page == 1)
                {
                    items_NextPage.Enabled = false;
                    items_LastPage.Enabled = false;
                    items_PreviousPage.Enabled = false;
                    items_FirstPage.Enabled = false;
                }
                else
                {
                    items_NextPage.Enabled = true;
                    items_LastPage.Enabled = true;
                    items_PreviousPage.Enabled = true;
                    items_FirstPage.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing branch selection or a missing result table, is
                // shown as a message. The grid may be left cleared.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Adopts a page number typed into the page box when it differs from the stored index and
        /// lies between 1 and the page count. Otherwise the box is reset to the stored index. For
        /// example, typing "7" when there are 5 pages resets the box to the current page.
        /// </summary>
        void CheckPageIndex()
        {
            if (items_pageindex.ToString() != items_Page.Text)
            {
                int page = 0;
                if (int.TryParse(items_Page.Text, out page))
                {
                    if (page <= items_sumPage && page >= 1)
                    {
                        items_pageindex = page;
                    }
                    else
                    {
                        items_Page.Text = items_pageindex.ToString();
                        return;
                    }
                }
                else
                {
                    items_Page.Text = items_pageindex.ToString();
                    return;
                }
            }
            else
            {
                return;
            }

        }

        /// <summary>
        /// The typed page is checked before stepping back, so typing 5 and pressing Previous loads
        /// page 4.
        /// </summary>
        private void items_PreviousPage_Click(object sender, EventArgs e)
        {
            CheckPageIndex();
            items_pageindex--;
            LoadItems(items_pageindex, false);
        }

        /// <summary>
        /// Does not check the page box, because page 1 is loaded regardless of what was typed.
        /// </summary>
        private void items_FirstPage_Click(object sender, EventArgs e)
        {
            items_pageindex = 1;
            LoadItems(1, false);
        }

        /// <summary>
        /// Like Previous, this honours a valid typed page first, so typing 2 and pressing Next
        /// loads page 3.
        /// </summary>
        private void items_NextPage_Click(object sender, EventArgs e)
        {
            CheckPageIndex();
            items_pageindex = 1 + items_pageindex;
            LoadItems(items_pageindex, false);
        }

        /// <summary>
        /// Loads the last page using the count from the previous load, then records that page as
        /// current.
        /// </summary>
        private void items_LastPage_Click(object sender, EventArgs e)
        {
            LoadItems(items_sumPage, false);
            items_pageindex = items_sumPage;
        }

        /// <summary>
        /// 刷新
        /// </summary>
        private void items_refresh_Click(object sender, EventArgs e)
        {
            // The count is reset and the search text is captured only here, so the paging buttons
            // reuse the last refreshed search text.
            items_pageindex = 1;
            items_sumPage = 0;
            items_query_content = Convert.ToString(items_content.Text);
            LoadItems(items_pageindex, true);
        }

        #endregion


        #region 未成功的物品

        /// <summary>
        /// 加载未成功物品
        /// </summary>
        private void LoadNoItems(int page, bool isNew)
        {
            try
            {
                // Same page-size rule as LoadItems: a different positive value restarts at page 1.
                if (no_items_show_count.ToString() != no_items_ShowCount.Text && int.TryParse(no_items_ShowCount.Text as String, out int show_count) && show_count > 0)
                {
                    isNew = true;
                    no_items_pageindex = 1;
                    page = 1;
                    no_items_show_count = show_count;
                }

                // The unsuccessful-items grid is cleared so that only this page's rows remain.
                dg_no_item.Rows.Clear();
                String company = cmb_branchs.SelectedValue.ToString();
                // Takes the same shape of input as the items query and expects the same two result
                // tables: the page rows, then the total count.
                DataSet items = (DataSet)GlobalHelper._Global.GetDBHelper().ExecuteDataSet("EXEC [jd].[PageList_NoItems]"
                    + (String.IsNullOrEmpty(company) ? "" : "and company = @company")
                    + "" + no_items_show_count + "" + ((page - 1) * no_items_show_count) + "",
                new SqlParameter[]
                {
                    new SqlParameter("@title", no_items_query_content),
                    new SqlParameter("@company", company)
                });
                // Each row has just two cells, the outer id and the message, in the column order
                // of dg_no_item.
                foreach (DataRow item in items.Tables[0].Rows)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                    cell.Value = item["ExterOutId"];
                    row.Cells.Add(cell);

                    cell = new DataGridViewTextBoxCell();
                    cell.Value = item["Message"].ToString();
                    row.Cells.Add(cell);

                    dg_no_item.Rows.Add(row);
                }
                // Ceiling division as in LoadItems. For example, 10 rows at size 10 gives exactly
                // 1 page, because the remainder is 0.
                no_items_sumPage = Convert.ToInt32((items.Tables[1].Rows[0][0].ToString())) / no_items_show_count + (Convert.ToInt32((items.Tables[1].Rows[0][0].ToString())) % no_items_show_count > 0 ? 1 : 0);

                no_items_total_page.Text = "共" + no_items_sumPage.ToString() + "页,";
                no_items_Page.Text = page.ToString();
                // Button states follow the same four cases as the items grid.
                if (page == no_items_sumPage && page != 1)
                {
                    no_items_NextPage.Enabled = false;
                    no_items_LastPage.Enabled = false;
                    no_items_PreviousPage.Enabled = true;
                    no_items_FirstPage.Enabled = true;

                }
                else if (page == 1 && no_items_sumPage != 1)
                {
                    no_items_NextPage.Enabled = true;
                    no_items_LastPage.Enabled = true;
                    no_items_PreviousPage.Enabled = false;
                    no_items_FirstPage.Enabled = false;
                }
                else if (no_items_sumPage == 1 && page == 1)
                {
                    no_items_NextPage.Enabled = false;
                    no_items_LastPage.Enabled = false;
                    no_items_PreviousPage.Enabled = false;
                    no_items_FirstPage.Enabled = false;
                }
                else
                {
                    no_items_NextPage.Enabled = true;
                    no_items_LastPage.Enabled = true;
                    no_items_PreviousPage.Enabled = true;
                    no_items_FirstPage.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same validation as CheckPageIndex, but against the unsuccessful-items page box, index
        /// and page count.
        /// </summary>
        void NoCheckPageIndex()
        {
            if (no_items_pageindex.ToString() != no_items_Page.Text)
            {
                int page = 0;
                if (int.TryParse(no_items_Page.Text, out page))
                {
                    if (page <= no_items_sumPage && page >= 1)
                    {
                        no_items_pageindex = page;
                    }
                    else
                    {
                        no_items_Page.Text = no_items_pageindex.ToString();
                        return;
                    }
                }
                else
                {
                    no_items_Page.Text = no_items_pageindex.ToString();
                    return;
                }
            }
            else
            {
                return;
            }

        }

        /// <summary>
        /// Validates any typed page before stepping back one page.
        /// </summary>
        private void no_items_PreviousPage_Click(object sender, EventArgs e)
        {
            NoCheckPageIndex();
            no_items_pageindex--;
            LoadNoItems(no_items_pageindex, false);
        }

        private void no_items_FirstPage_Click(object sender, EventArgs e)
        {
            no_items_pageindex = 1;
            LoadNoItems(1, false);
        }

        private void no_items_NextPage_Click(object sender, EventArgs e)
        {
            NoCheckPageIndex();
            no_items_pageindex = 1 + no_items_pageindex;
            LoadNoItems(no_items_pageindex, false);
        }

        /// <summary>
        /// Uses the page count from the last load, then stores it as the current index.
        /// </summary>
        private void no_items_LastPage_Click(object sender, EventArgs e)
        {
            LoadNoItems(no_items_sumPage, false);
            no_items_pageindex = no_items_sumPage;
        }

        /// <summary>
        /// 刷新
        /// </summary>
        private void no_items_refresh_Click(object sender, EventArgs e)
        {
            // Captures this grid's own search text and starts again from page 1.
            no_items_pageindex = 1;
            no_items_sumPage = 0;
            no_items_query_content = Convert.ToString(no_items_content.Text);
            LoadNoItems(no_items_pageindex, true);
        }
        #endregion
    }
}
