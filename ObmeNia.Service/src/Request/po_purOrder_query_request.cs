/*
 * Builds and runs one batched SQL query that pages purchase-order headers from pug_sheet_m into a
 * temporary table named from the clock ticks. The same batch selects those headers, selects
 * matching detail rows from that same table, drops it and counts the matching headers. The request
 * fields act as optional filters: PoOrder assembles the header WHERE clause, GetDetailSql adds the
 * row-level filters, and Execute serializes the outcome. Result sets become PoOrder and
 * PoOrderDetail lists through JSON, and each header receives the details sharing its sheet_no.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using ObmeNia.Service.Models;
using Globals.Result;
using System.Linq;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Utility;
using Ixdenex.DataAccessEx.Common;
using System.Data.Common;
using ObmeNia.Service.Tool;
using Ixdenex.DataAccessEx;

namespace ObmeNia.Service.Request
{
    public class po_purOrder_query_request : base_achieve_request,IRequest
    {
        public string branch_no { get ; set ; }
        /// <summary>
        /// A positive number selects rows whose princhase_closing_date is null, and zero or a
        /// negative number selects rows where it is set. The value "-1" also limits detail rows to
        /// item_type '1'.
        /// </summary>
        public string order_status { get; set; }
        public string search { get; set; }
        public string sup_no { get; set; }
        public string item_no { get; set; }
        public string sheet_no { get ; set ; }

        public string Execute()
        {
            return JsonConvert.SerializeObject(this.PoOrder());
        }

        public TigerResult<List<PoOrder>> PoOrder() {

            try
            {
                List<PoOrder> orderlist;
                // The tick suffix gives each call a fresh temporary table name.
                string seqname = "po_purOrder_tmp_" + DateTime.Now.Ticks;
                string curSql = "pug_sheet_m";

                // The always-true 1=1 lets every filter below be appended the same way, with a
                // leading "and".
                string beforeWhere = " where 1=1 ";

                if (!string.IsNullOrEmpty(branch_no))
                {
                    beforeWhere += string.Format(" and allot_branch_no = '{0}' ", SqlEscape(branch_no));
                }

                if (!string.IsNullOrEmpty(order_status))
                {
                    // Convert.ToInt32 throws on non-numeric text, which the catch below returns as
                    // a failed result. For example, "1" gives " is null " and "0" gives " is not
                    // null ".
                    int status = Convert.ToInt32(order_status);
                    beforeWhere += string.Format(" and princhase_closing_date {0} "
                        ,status>0?" is null ":" is not null ");
                }

                if (!string.IsNullOrEmpty(sheet_no))
                {
                    beforeWhere += string.Format(" and sheet_no ='{0}' ", SqlEscape(sheet_no));
                }

                // Here search matches the header remark sheet_ps; the detail query matches it
                // against item_name instead. When search is given, each header's total_amt is
                // recomputed from its matched details.
                if (!string.IsNullOrEmpty(search))
                {
                    beforeWhere += string.Format(" and sheet_ps like '%{0}%' "
                        , SqlEscape(search));
                }

                if (!string.IsNullOrEmpty(sup_no))
                {
                    beforeWhere += string.Format(" and sup_no = '{0}' "
                        , SqlEscape(sup_no));
                }

                if (!string.IsNullOrEmpty(item_no))
                {
                    beforeWhere += string.Format(" and item_no = '{0}' ", SqlEscape(item_no));
                }


                string tableName = $"{seqname}";
                // The text holds no '&', so Split yields a single join entry, " into <table>",
                // which makes the paged select write into the temporary table.
                string[] joins = $" into {tableName}".Split('&');

                // Numbers the rows as an int column named id, ordered by sheet_staff descending.
                string 
                cStart = " cast (row_number() over(order by sheet_staff desc) as int) as id ";
                List<DbParameter> parms1 = new List<DbParameter>();
                string context = new SqlTextSelect(DatabaseType.MSSQL, curSql, beforeWhere, string.Empty, "pug_sheet_m", cStart, joins, pageSize, page).ToString(out parms1);
                // Statements are joined with ';' plus a SQL comment marker. The code reads header
                // rows from Tables[0] and detail rows from Tables[1].
                context += $";--分隔;select * from {tableName}";

                context += $"--分隔;{GetDetailSql(tableName)}";


                // The drop comes after both selects, so the temporary table still exists for the
                // header read and the detail read.
                context += $";--分隔;drop table  {tableName}";
                context += $"--分隔;{Utility.Utility.GetCountSql(curSql, beforeWhere, string.Empty, pageSize)}";


                var hr = DataService.ExecuteDataSet(this.dbHelper,  context, parms1.ToArray());
                if (!hr.Result) {
                    return new TigerResult<List<PoOrder>>(false, hr.ErrMessage) { ErrKey = hr.ErrKey };
                }
                string json = JsonConvert.SerializeObject(hr.Data.Tables[0]);
                string jsonDetail = JsonConvert.SerializeObject(hr.Data.Tables[1]);
                orderlist = JsonConvert.DeserializeObject<List<PoOrder>>(json);
                var detailData = JsonConvert.DeserializeObject<List<PoOrderDetail>>(jsonDetail);

                foreach (var order in orderlist)
                {
                    if (detailData != null)
                    {
                        order.Items = (from c in detailData
                                      where c.sheet_no == order.sheet_no
                                      select c).ToArray();

                    }

                    if (!string.IsNullOrEmpty(search))
                    {
                        order.total_amt = order.Items.Sum(a => a.sub_amt);
                    }
                }

                
                // ToList copies the matches before any removal, because removing from orderlist
                // while enumerating the Where query would throw.
                orderlist.Where(a => a.Items == null || a.Items.Count() == 0)
                    .ToList().ForEach(e => {
                     orderlist.Remove(e);
                });
                 // Falls back to the filtered count. It is replaced by the count query's
                 // totalcount when a third table comes back.
                 this.totalCount = orderlist.Count();
                if (hr.Data.Tables.Count  >2)
                {
                    totalCount = (int)hr.Data.Tables[2].Rows[0]["totalcount"];
                }
                var result = new TigerResult<List<PoOrder>>(orderlist)
                {
                    Total = Utility.Utility.GetTotal(page, pageSize, totalCount)
                };
                return result;
                
            }
            catch (Exception ex)
            {

                Logs.Error("错误信息",ex.Message);
                return new TigerResult<List<PoOrder>>(false, ex.Message) { ErrKey = "po_purOrder_query" };
            }
        }
             

        /// <summary>
        /// 子订单
        /// </summary>
        /// <param name="tb"></param>
        /// <returns></returns>
        string GetDetailSql(string tb) {
            var s2 = string.Format(" select * from {0} b where 1=1 ", tb);
            var whereItem = "";
            if (!string.IsNullOrEmpty(search))
            {
                whereItem += string.Format(" and item_name like '%{0}%'", SqlEscape(search));
            }
            // By the time this runs, the header filter has already treated "-1" as " is not null
            // ". Clearing order_status here also changes the field for the checks below and for
            // any later use of this instance.
            if (order_status == "-1")
            {
                whereItem += " and b.item_type='1'";
                order_status = string.Empty;
            }
            // With both item_no and a status, the closing-date filter is applied to detail rows.
            // For example, status "1" with item_no "A1" filters on the closing date but not on
            // b.item_no.
            if (!string.IsNullOrEmpty(item_no) && !string.IsNullOrEmpty(order_status))
            {
                int status = Convert.ToInt32(order_status);
                whereItem += string.Format(" and princhase_closing_date {0} ", status > 0 ? " is null " : " is not null ");
            }

            if (!string.IsNullOrEmpty(item_no))
            {
                if (string.IsNullOrEmpty(order_status) || order_status == "0")
                {
                    whereItem += string.Format(" and b.item_no='{0}'", SqlEscape(item_no));
                }
            }

            s2 += whereItem;
            return s2;
        }

        public string RequestName()
        {
            return "po_purOrder_query";
        }

        private static string SqlEscape(string value)
        {
            // Doubles single quotes so O'Neil becomes O''Neil inside the quoted literal; a null
            // value is returned as null.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
