/*
 * Pages through the card items stored in meter_item and shows them in a grid, and starts a
 * background upload of card items for the selected branch. LoadErrItems is the single loader: it
 * reads the page size, branch and search text, runs one query for both the page and the total
 * count, fills the grid, and enables or disables the four navigation buttons. The navigation and
 * search handlers share the paging fields, adjust the current page index, and then call
 * LoadErrItems. The upload handler asks for confirmation and hands ProcessForm.InitItemInfo to the
 * host form's thread helper.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using Ixdenex.MiddleWare.Business;
using System.Xml.Serialization;
using Ixdenex.MiddleWare.Models;
using Newtonsoft.Json;

namespace Ixdenex.MiddleWare.UI.Action.MeiTuan
{
    /// <summary>
    ///  上传商铺等卡项至jsoncms
    /// </summary>
    public partial class UItems : UserControl
    {
        // Paging state of the grids (page count, page, search text, page size).
        int err_items_sumPage;
        int err_items_pageindex;
        string err_items_query_content;
        int err_items_show_count;
        #region  加载数据错误数据

        /// <summary>
        /// 加载错误流水
        /// </summary>
        /// <param name="page"></param>
        /// <param name="isNew"></param>
        private void LoadErrItems(int page, bool isNew)
        {
            try
            {
                //设置每页显示个数 加判断input输入是否数字
                if (err_items_show_count.ToString() != err_items_ShowCount.Text)
                {
                    if (int.TryParse(err_items_ShowCount.Text, out int count))
                    {
                        if (count > 0)
                        {
                            isNew = true;
                            err_items_pageindex = 1;
                            page = 1;
                            err_items_show_count = count;
                        }
                    }
                }
                // The grid is emptied before querying, so if the query throws, the grid stays
                // empty and only the error is shown.
                dg_err_item.Rows.Clear();
                // An empty branch_no drops the branch condition, and every branch's items are listed.
                string branch_no = cmb_branchs.SelectedValue.ToString();
                string filter = (string.IsNullOrEmpty(branch_no) ? "" : " and a.branch_no like @branch_no")
                    + (string.IsNullOrEmpty(err_items_query_content) ? "" : " and a.title like '%'+@query_content+'%'");


             // Two result sets come back: table 0 holds the requested page, and table 1 holds the
             // row count used for the page total. The count applies the same branch and search
             // filters as the page, and query_content matches against the item title.
             var data = GlobalHelper._Global.GetDataSet(
             @"
select case when  a.del_flag=0 then '已发布'  else '未发布' end  as 状态, a.id as id,a.meter_no as 编码, a.title as 卡项名称,
(select shop_name from bi_info_shops where branch_no= a.branch_no ) as 所属商户,原价,卡项售价 from meter_item a where 1=1"
+ filter + @"
order by id desc 
offset @page rows fetch next @page_count rows only;"
             + @" --每页显示个数
                                                        --总个数
                                                        with src_data as (select id,title,branch_no from meter_item)
                                                        select  count(0) as c   
                                                        from src_data a
                                                        where 1=1" + filter + ";",
                    new SqlParameter[]
                    {
                        new SqlParameter("query_content", err_items_query_content),
                        new SqlParameter("branch_no", branch_no),
                        new SqlParameter("page", (page - 1) * err_items_show_count),
                        new SqlParameter("page_count", err_items_show_count)
                    }
               );

                // Six cells are built per row in a fixed order (status, code, title, shop,
                // original price, edit button), so the grid's columns must follow the same order.
                foreach (System.Data.DataRow row in data.Tables[0].Rows)
                {
                    DataGridViewRow dr = new DataGridViewRow();
                    DataGridViewTextBoxCell Id = new DataGridViewTextBoxCell();
                    Id.Value = row["状态"];
                    dr.Cells.Add(Id);

                    Id = new DataGridViewTextBoxCell();
                    Id.Value = row["编码"];
                    dr.Cells.Add(Id);

                    DataGridViewTextBoxCell ee = new DataGridViewTextBoxCell();
                    ee.Value = row["卡项名称"];
                    dr.Cells.Add(ee);

                    DataGridViewTextBoxCell oosn = new DataGridViewTextBoxCell();
                    // A shop name with no matching branch comes back as DBNull, and ToString turns
                    // it into an empty cell.
                    oosn.Value = row["所属商户"].ToString();
                    dr.Cells.Add(oosn);

                    DataGridViewTextBoxCell pr = new DataGridViewTextBoxCell();
                    pr.Value = row["原价"].ToString();
                    dr.Cells.Add(pr);

                    // Each row ends with a button cell labelled 編辑.
                    DataGridViewButtonCell op = new DataGridViewButtonCell();
                    op.Value = "编辑";
                    dr.Cells.Add(op);

                    dg_err_item.Rows.Add(dr);
                }

                //计算总页数
                err_items_sumPage = int.Parse(data.Tables[1].Rows[0][0].ToString()) / err_items_show_count + (int.Parse(data.Tables[1].Rows[0][0].ToString()) % err_items_show_count > 0 ? 1 : 0);

                err_items_total_page.Text = string.Format(@"共{0}页", err_items_sumPage);
                err_items_Page.Text = page.ToString();

                #region 一些按钮的禁用及启用

                // On the last page of several, only backward moves stay enabled. On the first page
                // of several, only forward moves stay enabled. With a single page all four buttons
                // are disabled, and in any other case all four are enabled.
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
                #endregion
            }
            catch (Exception ex)
            {
                // Errors from parsing, the query or the grid are shown to the user and are not
                // rethrown.
                this.ShowErr(ex.Message);
            }

        }

        /// <summary>
        /// 带页数进去的检测
        /// </summary>
        private void ErrCheckPageIndex()
        {
            int typedPage;
            // A page number typed into the box is picked up only when it differs from the stored
            // index. The value must lie strictly between 1 and the page total, and any other
            // value, or text that is not a number, puts the stored index back into the box.
            if (err_items_pageindex.ToString() != err_items_Page.Text.ToString())
            {
                if (int.TryParse(err_items_Page.Text, out typedPage))
                {
                    if (typedPage > 1 && typedPage < err_items_sumPage)
                    {
                        err_items_pageindex = typedPage;
                    }
                    else
                    {
                        err_items_Page.Text = err_items_pageindex.ToString();
                    }
                }
                else
                {
                    err_items_Page.Text = err_items_pageindex.ToString();
                }
            }
        }
        #region 绑定按钮事件
        /// <summary>
        /// 设置错误流水上一页
        /// </summary>
        private void err_items_PreviousPage_Click(object sender, EventArgs e)
        {
            // The typed page is synced first, so the step back starts from it. For example, with 4
            // typed, a stored index of 2 and 6 pages, the index becomes 4 and page 3 is loaded.
            ErrCheckPageIndex();
            err_items_pageindex--;
            LoadErrItems(err_items_pageindex, false);
        }

        /// <summary>
        /// 设置错误流水第一页
        /// </summary>
        private void err_items_FirstPage_Click(object sender, EventArgs e)
        {
            err_items_pageindex = 1;
            LoadErrItems(1, false);
        }

        /// <summary>
        /// 设置错误流水下一页
        /// </summary>
        private void err_items_NextPage_Click(object sender, EventArgs e)
        {
            // This works the same way as Previous but steps forward one page from the synced
            // index.
            ErrCheckPageIndex();
            err_items_pageindex = 1 + err_items_pageindex;
            LoadErrItems(err_items_pageindex, false);
        }

        /// <summary>
        /// 设置错误流水最后一页
        /// </summary>
        private void err_items_LastPage_Click(object sender, EventArgs e)
        {
            // The index is set before loading, so a page-size change in the load can reset it.
            err_items_pageindex = err_items_sumPage;
            LoadErrItems(err_items_pageindex, false);
        }

        /// <summary>
        /// 搜索查询
        /// </summary>
        private void err_items_refresh_Click(object sender, EventArgs e)
        {
            // Only this handler copies the search box into err_items_query_content, so paging
            // keeps the last searched text even after the box is edited. The reset to page 1 keeps
            // the offset inside the new, filtered result.
            err_items_sumPage = 0;
            err_items_pageindex = 1;
            err_items_query_content = err_items_content.Text;
            LoadErrItems(err_items_pageindex, true);
        }


        #endregion
        #endregion

        #region  卡项初始化
        /// <summary>
        ///  开始初始化卡项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_sync_price_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing is uploaded unless the user answers Yes.
                if (MessageBox.Show(@"本次操作将会上传优惠卡项!", @"询问", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // A new ProcessForm is made on each confirmed click, and its InitItemInfo is
                    // run with null event arguments.
                    ProcessForm procbasej = new ProcessForm();
                    // The branch is captured when the user confirms. The upload itself runs
                    // through the host form's CreateThreadByBusiness, and this cast requires the
                    // control to sit on a FrmNewBase.
                    procbasej.branch_no = cmb_branchs.SelectedValue.ToString();
                    (this.FindForm() as FrmNewBase).CreateThreadByBusiness(new EventHandler(procbasej.InitItemInfo), null);
                }
            }
            catch (Exception ex)
            {
                this.ShowErr(ex.Message);
            }
        }
        #endregion


        #region 组件部分
        #endregion
    }
}
