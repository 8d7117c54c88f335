/*
 * Builds and runs one SQL Server batch that lists customer sale returns, optionally filtered by
 * customer, supplier, class, brand, free text, date range, operator authorization and related
 * branch. getdata collects the filters into one condition string with its parameters. The paging
 * select writes the page into a session temp table, and the same batch then reads that page, its
 * detail rows, an unpaged amount total and, when produced, a row count. The result sets are
 * converted through JSON into model lists, detail rows are attached to each summary row by
 * customer, and Execute returns the whole outcome as JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ObmeNia.Service.InterFace;
using Ixdenex.DataAccessEx;
using Globals.Result;
using Ixdenex.DataAccessEx.Common;
using System.Data.Common;
using System.Data.SqlClient;
using ObmeNia.Service.Models;
using ObmeNia.Service.Utility;

namespace ObmeNia.Service.Request
{
    public class q_cust_return_detail_request : base_achieve_request, IRequest
    {
        public string branch_no { get; set; }
        public string cust_no { get; set; }
        public string search { get; set; }
        public string sup_no { get; set; }
        public string class_no { get; set; }
        public string brand_no { get; set; }
        public string start_date { get; set; }
        public string end_date { get; set; }

        /// <summary>
        /// Failures inside getdata come back here as a serialized failure result rather than as
        /// exceptions.
        /// </summary>
        public string Execute()
        {
            return JsonConvert.SerializeObject(getdata());
        }

        public TigerResult<CustReturnDetailResult> getdata()
        {
            CustReturnDetailResult result = new CustReturnDetailResult();
            try
            {
                // The temp table name is made unique per call from clock ticks, e.g. ticks
                // 638000000000000000 give #tb638000000000000000.
                var tb = "#tb" + DateTime.Now.Ticks.ToString();
                // Every filter below starts with "and", so the string can follow an existing where
                // clause in both the main and the detail query; each value goes through a
                // parameter, never into the text.
                string whereInternalSql = " ", sql = "";
                var queryParams = new List<DbParameter>();

                if (!string.IsNullOrEmpty(cust_no))
                {
                    whereInternalSql += " and m.cust_no = @cust_no ";
                    queryParams.Add(new SqlParameter("@cust_no", cust_no));
                }

                if (!string.IsNullOrEmpty(sup_no))
                {
                    whereInternalSql += " and m.sup_no = @sup_no ";
                    queryParams.Add(new SqlParameter("@sup_no", sup_no));
                }
                if (!string.IsNullOrEmpty(class_no))
                {
                    whereInternalSql += " and m.class_no = @class_no ";
                    queryParams.Add(new SqlParameter("@class_no", class_no));
                }
                if (!string.IsNullOrEmpty(brand_no))
                {
                    whereInternalSql += " and m.brand_no = @brand_no ";
                    queryParams.Add(new SqlParameter("@brand_no", brand_no));
                }

                if (!string.IsNullOrEmpty(search))
                {
                    // One parameter serves both comparisons; a search of abc becomes %abc%, which
                    // matches the text anywhere in the customer number or name.
                    whereInternalSql += " and (m.cust_no like @search or m.cust_name like @search) ";
                    queryParams.Add(new SqlParameter("@search", "%" + search + "%"));
                }

                if (!string.IsNullOrEmpty(start_date))
                {
                    // Only the first ten characters of the date are kept and set to the start of
                    // the day, so the lower bound is inclusive; a value shorter than ten
                    // characters throws and ends in the catch block below.
                    whereInternalSql += " and a.oper_date>=@start_date ";
                    queryParams.Add(new SqlParameter("@start_date", start_date.Substring(0, 10) + " 00:00:00"));
                }

                if (!string.IsNullOrEmpty(end_date))
                {
                    // Setting the time to 23:59:59 includes the whole end day.
                    whereInternalSql += " and a.oper_date<=@end_date ";
                    queryParams.Add(new SqlParameter("@end_date", end_date.Substring(0, 10) + " 23:59:59"));
                }

                if (!string.IsNullOrEmpty(oper_id))
                {
                    // If the operator has an authorization row for the store branch, rows are
                    // limited to branches that operator is authorized for; otherwise the store
                    // branch only needs to appear in the authorization table for any operator.
                    whereInternalSql += " and ( (exists ( select 1 from tiger_appservice..t_authorization_user au where au.branch_no = bs.branch_no and oper_id = @oper_id ) and  a.branch_no in ( select branch_no from tiger_appservice..t_authorization_user   where oper_id = @oper_id ))  or ( not exists ( select 1 from tiger_appservice..t_authorization_user au where au.branch_no = bs.branch_no and oper_id = @oper_id ) and  bs.branch_no  in ( select branch_no from tiger_appservice..t_authorization_user   ) ))";
                    queryParams.Add(new SqlParameter("@oper_id", oper_id));
                }

                if (!string.IsNullOrEmpty(branch_no))
                {
                    // Goods are matched by branches linked to the given value through rela_no, not
                    // by branch_no directly.
                    whereInternalSql += " and m.branch_no in (select branch_no from pa_auth..p_auth_branch where rela_no=@branch_no) ";
                    queryParams.Add(new SqlParameter("@branch_no", branch_no));
                }

                // Shared FROM and WHERE body for the paging, total and count statements; it joins
                // the temp table #bs, which must already exist on the connection, and appends the
                // optional filters.
                var whereInternalsql = " pa_store..p_goods_sale_return_d as a ,pa_store..p_cust as b ,pa_store..p_goods as m , #bs as bs where bs.branch_no=b.branch_no and b.cust_no=m.cust_no and bs.branch_no=m.branch_no and m.type=0 and a.branch_no=bs.branch_no and a.cust_no=m.cust_no " + whereInternalSql + " ";
                var fromsql = " {0} as a ,{1}";
                // The into clause makes the paging select store the current page in the temp table
                // instead of returning it, so the detail query can join on exactly the listed
                // goods.
                var columns = " m.cust_no,m.class_no,m.class_name,a.barcode,a.goods_no,m.goods_name,m.brand_no,m.brand_name,m.sup_no,m.sup_name,a.colorsize_no,a.color_no,a.size_no,a.origin_price,m.private_price,m.vip_price,a.rack_no,m.cost_price_taxed,m.retail_price,m.trade_price,a.real_amount,a.remark,a.credence_no into " + tb;
                var column = "a.oper_date";
                var sqltext = " ";

                var strWhere = "";

                var param = new List<DbParameter>();

                // The builder fills param with its own paging parameters; the filter parameters
                // are appended after them, and both lists go with the single batch.
                sql = new SqlTextSelect(DatabaseType.MSSQL, whereInternalsql, column, sqltext, strWhere, fromsql, columns.Split('&'), pageSize, page).ToString(out param);
                param.AddRange(queryParams);

                // Result sets come back as page rows, detail rows, amount total, then the count
                // when GetCountSql emits one.
                sql += " ; select * from " + tb;
                // 明细取数语句
                sql += " ; " + GetDetailSql(tb, whereInternalSql);
                // The drop comes after the detail query because that query joins on the temp
                // table; the total that follows sums real_amount, nulls as zero, over all matches,
                // not just the page.
                sql += " ; drop table " + tb;
                // 合计sql
                sql += " ; select sum(isnull(a.real_amount,0)) as real_amount from " + whereInternalsql;
                sql += " ; " + Utility.Utility.GetCountSql(whereInternalsql, column, sqltext, pageSize);

                var lResult = DataService.ExecuteDataSet(dbHelper, sql, param.ToArray());
                if (lResult.Result == false)
                {
                    var aa = new TigerResult<CustReturnDetailResult>(false, lResult.ErrMessage);
                    aa.ErrKey = lResult.ErrKey;
                    return aa;
                }


                // Tables go through JSON so that their columns map onto model properties by name.
                var jsonResult = JsonConvert.SerializeObject(lResult.Data.Tables[0]);
                var jsonResultDetail = JsonConvert.SerializeObject(lResult.Data.Tables[1]);
                var total = JsonConvert.SerializeObject(lResult.Data.Tables[2]);
                
                var data = JsonConvert.DeserializeObject<List<CustReturnDetail>>(jsonResult);
                var datadetail = JsonConvert.DeserializeObject<List<CustReturnItemDetail>>(jsonResultDetail);

                // Each summary row gets the detail rows with its cust_no, newest oper_date first;
                // if the detail set deserializes to null, Detail stays unset.
                if (datadetail != null)
                {
                    foreach (var item in data)
                    {
                        item.Detail = datadetail.Where(a => a.cust_no == item.cust_no)
                            .OrderByDescending(a => a.oper_date).ToList();
                    }
                }

                // Falls back to the page row count when no count table is returned; otherwise the
                // first row of the fourth table holds the full match count used for the paging
                // total.
                totalCount = data.Count();
                if (lResult.Data.Tables.Count > 3)
                {
                    totalCount = (int)lResult.Data.Tables[3].Rows[0]["c_499c97e3_4306_4d59_ab0b_7bbec9605886"];
                }

                result.List = data;
                // Only the first total row is used, and the total is null when that set has no
                // rows.
                result.Total = JsonConvert.DeserializeObject<List<CustReturnSumData>>(total).FirstOrDefault();
                var m = new TigerResult<CustReturnDetailResult>(result);
                m.Total = Utility.Utility.GetTotal(page,pageSize,totalCount);
                return m;
            }
            catch (Exception ex)
            {
                // Any exception, including short date input, is logged and returned as a failure
                // keyed by the request name.
                Tool.Logs.Error("q_cust_return_detail_request", ex.Message);
                var aa = new TigerResult<CustReturnDetailResult>(false, ex.Message);
                aa.ErrKey = "q_cust_return_detail_request";
                return aa;
            }
        }

        /// <summary>
        /// 获取统计明细sql
        /// </summary>
        /// <param name="tb">结果汇总表</param>
        /// <param name="whereInternalSql">条件</param>
        /// <returns></returns>
        private string GetDetailSql(string tb, string whereInternalSql)
        {
            // Joins the page temp table back to the return lines by goods_no and colorsize_no,
            // adding pay_mode from the return header and the branch name; the aliases a, m and bs
            // match those the filter text uses, so the same conditions apply here.
            return " select a.cust_no,a.goods_no,a.barcode,a.colorsize_no,a.color_no,a.size_no,a.real_amount,a.remark,a.oper_date,e.pay_mode,f.branch_name FROM " + tb + " ta inner join pa_store..p_goods_sale_return_d as a on a.goods_no = ta.goods_no and a.colorsize_no = ta.colorsize_no inner join pa_store..p_goods as m on a.goods_no = m.goods_no and a.cust_no = m.cust_no and a.colorsize_no = m.colorsize_no and m.type = 0 inner join pa_store..p_goods_sale_return_m as e on a.branch_no = e.branch_no and e.oper_id = a.oper_id and e.oper_date = a.oper_date and e.order_no = a.order_no inner join pa_store..p_branch as f on f.branch_no = a.branch_no inner join #bs as bs on bs.branch_no = a.branch_no where 1=1 " + whereInternalSql + " ";
        }

        public string RequestName()
        {
            // The same identifier is the log source and error key in getdata.
            return "q_cust_return_detail_request";
        }
    }
}
