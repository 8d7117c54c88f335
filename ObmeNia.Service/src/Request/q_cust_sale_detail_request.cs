/*
 * Answers the q_cust_sale_detail request with one page of customer sale rows per day, each
 * carrying its item lines, plus totals and a row count. getdata turns the optional filter
 * properties into one SQL condition string, with SqlInList and SqlLiteral quoting the values, and
 * places that string inside EXISTS subqueries that pick the matching sale-sheet rows. It then
 * builds a paged select through SqlTextSelect and adds the GetDetailSql joins, an unpaged select
 * of the joined source and a count query, and runs them all as one batch. The result tables become
 * typed lists through JSON, item lines are attached to master rows by customer and day, and an
 * exception becomes a failed result with ERR_EXCEPTION.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdenex.DataAccessEx;
using Ixdenex.DataAccessEx.Common;
using System.Data;
using System.Data.Common;
using Tiger.Utility;
using Newtonsoft.Json;
using ObmeNia.Service.Models;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Utility;
using Globals.Result;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// Every filter property is optional; a null or empty one adds no condition.
    /// </summary>
    public class q_cust_sale_detail_request : base_achieve_request, IRequest
    {
        /// <summary>
        /// 门店编号<br/>
        /// 编号列表以竖线|分隔
        /// </summary>
        public string branch_no { set; get; }

        /// <summary>
        /// 客户编号<br/>
        /// 编号列表以竖线|分隔
        /// </summary>
        public string cust_no { set; get; }
        /// <summary>
        /// 供应商编号<br/>
        /// 编号列表以竖线|分隔
        /// </summary>
        public string sup_no { set; get; }
        /// <summary>
        /// 商品大类编号<br/>
        /// 编号列表以竖线|分隔
        /// </summary>
        public string class_no { set; get; }
        /// <summary>
        /// 商品品牌编号<br/>
        /// 编号列表以竖线|分隔
        /// </summary>
        public string brand_no { set; get; }
        /// <summary>
        /// 开始日期时间<br/>
        /// 格式：2017-01-01<br/>
        /// </summary>
        public string start_date { set; get; }
        /// <summary>
        /// 截至日期时间<br/>
        /// 格式：2017-12-01<br/>
        /// </summary>
        public string end_date { set; get; }
        /// <summary>
        /// 查询条件<br/>
        /// 支持客户编号、姓名，手机号码，门店名称<br/>
        /// </summary>
        public string search { set; get; }


        /// <summary>
        /// 接口请求名称填写
        /// </summary>
        /// <returns></returns>	
        public string RequestName()
        {
            return "q_cust_sale_detail";
        }

        public string Execute()
        {
            // Serializes the whole TigerResult, including the failed results getdata builds, so
            // the caller gets JSON in every case.
            return JsonConvert.SerializeObject(this.getdata());
        }
        public TigerResult<CustSaleDetailResult> getdata()
        {

            var result = new CustSaleDetailResult();
            try
            {
                // The letter w followed by the current tick count serves as the alias of the paged
                // rows and as the second order element passed to SqlTextSelect.
                string call_row_sql = "w" + DateTime.Now.Ticks.ToString();
                string where_code_sql = "99";


                string where_internal_sql = @"";
                #region 拼接查询条件
                // Each list filter goes through SqlInList, so a value of A|B gives a.cust_no in
                // ('A','B').
                if (!string.IsNullOrEmpty(cust_no))
                {
                    where_internal_sql += @" AND a.cust_no in (" + SqlInList(cust_no) + @")";
                }
                if (!string.IsNullOrEmpty(sup_no))
                {
                    where_internal_sql += @" AND a.sup_no in (" + SqlInList(sup_no) + @")";
                }
                if (!string.IsNullOrEmpty(class_no))
                {
                    where_internal_sql += @" AND b.class_no in (" + SqlInList(class_no) + @")";
                }
                if (!string.IsNullOrEmpty(brand_no))
                {
                    where_internal_sql += @" AND b.brand_no in (" + SqlInList(brand_no) + @")";
                }
                // The text is matched as a substring in five columns, with single quotes doubled
                // first.
                if (!string.IsNullOrEmpty(search))
                {
                    string search_text = SqlLiteral(search);
                    where_internal_sql += @" AND ( ";
                    where_internal_sql += @" a.branch_name LIKE '%" + search_text + @"%'";
                    where_internal_sql += @" OR a.company_name LIKE '%" + search_text + @"%'";
                    where_internal_sql += @" OR a.cust_mobile LIKE '%" + search_text + @"%'";
                    where_internal_sql += @" OR a.cust_no LIKE '%" + search_text + @"%'";
                    where_internal_sql += @" OR a.cust_name LIKE '%" + search_text + @"%'";
                    where_internal_sql += @" ) ";
                }

                if (!string.IsNullOrEmpty(start_date))
                {
                    // Only the first ten characters are kept and the start of the day is added, so
                    // 2017-01-01 gives >= '2017-01-01 00:00:00'. A value shorter than ten
                    // characters makes Substring throw, which ends in the ERR_EXCEPTION result.
                    where_internal_sql += string.Format(@" AND a.oper_date >= '{0}'", SqlLiteral(start_date.Substring(0, 10) + @" 00:00:00"));
                }
                if (!string.IsNullOrEmpty(end_date))
                {
                    // The end of the day is added, so the whole end date is included.
                    where_internal_sql += string.Format(@" AND a.oper_date <= '{0}'", SqlLiteral(end_date.Substring(0, 10) + @" 23:59:59"));
                }
                if (!string.IsNullOrEmpty(oper_id))
                {
                    string oper_id_text = "'" + SqlLiteral(oper_id) + "'";
                    // Keeps only customers linked to the operator through any of three lookups:
                    // shop rows with oper_type '3', customer rows, and shop rows of any type. The
                    // same quoted id is used in each.
                    where_internal_sql += @" AND EXISTS ( "
                    + @"SELECT cust_no FROM tgfn_oper_shop WHERE oper_id = " + oper_id_text
                    + @" AND oper_type = '3' AND cust_no = a.cust_no "
                    + @" UNION ALL "
                    + @"SELECT cust_no FROM tgfn_oper_cust WHERE oper_id = " + oper_id_text
                    + @" AND cust_no = a.cust_no "
                    + @" UNION ALL "
                    + @"SELECT cust_no FROM tgfn_oper_shop WHERE oper_id = " + oper_id_text
                    + @" AND cust_no = a.cust_no "
                    + @" ) ";
                }
                if (!string.IsNullOrEmpty(branch_no))
                {
                    // Unlike the other filters, branch_no is compared whole with =, so a value
                    // holding | is matched as one text.
                    where_internal_sql += @" AND a.branch_no = '" + SqlLiteral(branch_no) + @"'";
                }
                // The filters sit only inside the EXISTS, where they limit which sheet rows b are
                // joined. The outer view_cust_sale rows a are limited only by the where_code_sql
                // passed to SqlTextSelect.
                string tb = "view_cust_sale  a  left join (SELECT b.* FROM view_cust_sale_sheet b where exists (SELECT a.branch_no from view_cust_sale a where b.cust_no = a.cust_no and b.oper_date = a.oper_date" + where_internal_sql + @") ) b on a.cust_no = b.cust_no and a.oper_date = b.oper_date";
                #endregion
                string select_fileds = "a.cust_no ,a.cust_name ,a.cust_mobile ,a.cust_status_name ,a.oper_date ,a.branch_no ,a.branch_name ,a.fund ,a.card ,a.nominal ,a.sales ,a.unsaled ,a.disgood ,a.disbox ,a.disbatch ,a.bonus ,a.profit ,a.totDiscount ,a.totAmount ,a.goods_count ,a.goods_num ";
                // Split('&') below turns this into two order elements: the ORDER BY text and the
                // alias.
                string order_sql = @" ORDER BY oper_date DESC&" + call_row_sql;
                #region 此客户数据条件
                List<DbParameter> inputParameters = new List<DbParameter>();
                string sql = new Ixdenex.DataAccessEx.Common.SqlTextSelect(Ixdenex.DataAccessEx.Common.DatabaseType.MSSQL, tb, where_code_sql, "", "", select_fileds, order_sql.Split('&'), pageSize, page).ToString(out inputParameters);
                #endregion
                // Closes the paged select and names it with the alias, so the GetDetailSql joins
                // and the final ORDER BY can refer to its columns.
                sql += @") a ) " + call_row_sql;
                sql += @" " + GetDetailSql(call_row_sql, where_internal_sql);
                sql += @" ORDER BY " + call_row_sql;
                // This second statement returns every joined row of tb without paging and becomes
                // Tables[1], the item lines.
                sql += @".oper_date DESC ; SELECT * FROM " + tb;
                sql += @" " + Utility.Utility.GetCountSql(tb, where_code_sql, "", pageSize);

                Globals.Result.TigerResult<DataSet> db_result = DataService.ExecuteDataSet(dbHelper, sql, inputParameters.ToArray());
                if (!db_result.Result)
                {
                    return new TigerResult<CustSaleDetailResult>(false, db_result.ErrMessage) { ErrKey = db_result.ErrKey };
                }
                // Tables are read by position: 0 holds the paged master rows, 1 the item lines, 2
                // the totals, and 3 the count when it is present.
                var dt_string_master = JsonConvert.SerializeObject(db_result.Data.Tables[0]);
                var dt_string_sheet = JsonConvert.SerializeObject(db_result.Data.Tables[1]);
                var dt_string_total = JsonConvert.SerializeObject(db_result.Data.Tables[2]);
                //转换成强类型类
                var List = JsonConvert.DeserializeObject<List<CustSaleDetail>>(dt_string_master);
                var sheet_list = JsonConvert.DeserializeObject<List<CustSaleDetailSheet>>(dt_string_sheet);
                // The master model has no day, so the days are read from the same rows in the
                // same text form as the item lines.
                var master_days = JsonConvert.DeserializeObject<List<CustSaleDetailSheet>>(dt_string_master);
                if (sheet_list != null)
                {
                    // List and master_days come from the same table, so index i refers to the same
                    // row in both.
                    for (int i = 0; i < List.Count; i++)
                    {
                        var item = List[i];
                        string day = master_days[i].oper_date;
                        // Attaches item lines to each master row by customer number and day, newest
                        // first. If sheet_list is null, Detail is left unset on every row.
                        item.Detail = sheet_list.Where(q => q.cust_no == item.cust_no && q.oper_date == day).OrderByDescending(q => q.oper_date).ToList();
                    }
                }
                // Without a fourth table, the count falls back to the number of rows on this page.
                totalCount = List.Count();
                if (db_result.Data.Tables.Count > 3)
                {
                    totalCount = (int)db_result.Data.Tables[3].Rows[0][@"countrow"];//得到条数
                }
                result.List = List;
                result.Total = JsonConvert.DeserializeObject<List<CustSaleSumData>>(dt_string_total).FirstOrDefault();
                return new TigerResult<CustSaleDetailResult>(result) { Total = Utility.Utility.GetTotal(page, pageSize, totalCount) };//返回 
            }
            catch (Exception ex)
            {
                // Only the exception message is logged.
                ObmeNia.Service.Tool.Logs.Error("q_cust_sale_detail", ex.Message);
                return new TigerResult<CustSaleDetailResult>(false, ex.Message) { ErrKey = "ERR_EXCEPTION" };
            }
        }

        /// <summary>
        /// 获取详细
        /// </summary>
        /// <param name="tb">主表名称</param>
        /// <param name="whereInternalSql">条件</param>
        /// <returns></returns>
        private string GetDetailSql(string tb, string whereInternalSql)
        {
            // Joins the sheet rows of each paged row by day and customer, then joins sums per
            // customer, goods, color, size and day under the same filters. For example, two lines
            // of one item on one day with oper_num 2 and 3 give one row in c with oper_num 5.
            return string.Concat(@" LEFT JOIN view_cust_sale_sheet b ON ", tb, @".oper_date = b.oper_date AND ", tb, @".cust_no = b.cust_no
                                    LEFT JOIN (SELECT cust_no,goods_no,goods_name,color_no,size_no,sum(oper_num) as oper_num,sum(totDiscount) as r_rate,sum(totAmount) as r_amount,sum(inPrice) as in_price,sum(goods_price) as sale_price,oper_date   FROM view_cust_sale_sheet b
                                    where exists (SELECT a.branch_no from view_cust_sale a where b.cust_no = a.cust_no and b.oper_date = a.oper_date ", whereInternalSql, @")
                                    GROUP BY cust_no,goods_no,goods_name,color_no,size_no,oper_date) c ON b.cust_no = c.cust_no AND b.oper_date = c.oper_date  ");
        }

        private static string SqlLiteral(string value)
        {
            // Doubles each single quote, so O'Neil becomes O''Neil inside a quoted literal. A null
            // value is returned unchanged.
            return value == null ? value : value.Replace("'", "''");
        }

        private static string SqlInList(string value)
        {
            // Splits on both | and comma, trims each entry and strips its quotes, then quotes it
            // again. So " A|B,'C'" becomes 'A','B','C', and entries that are blank after trimming
            // are dropped.
            var items = value.Split(new[] { '|', ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => s.Trim().Trim('\''))
                .Where(s => s.Length > 0)
                .Select(s => "'" + SqlLiteral(s) + "'")
                .ToList();
            // When nothing is left, '' is returned so the IN clause stays valid. It then matches
            // only empty values.
            return items.Count > 0 ? string.Join(",", items) : "''";
        }
    }
}
