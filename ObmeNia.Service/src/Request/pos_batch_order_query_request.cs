/*
 * Runs a filtered, paged query of sale orders with their detail lines and returns it as JSON.
 * Order adds optional filters to one MSSQL batch, which has three parts: a paged order query, a
 * detail query and a count query, all tied together by a per-call name. It runs the batch once. It
 * then maps the result tables to typed lists, attaches the details to each order and derives
 * totals and a document type. Orders that end up with no details are dropped before the total
 * count and paging totals are set.
 */
using System;
using System.Collections.Generic;
using ObmeNia.Service.Utility;
using ObmeNia.Service.Models;
using Globals.Result;
using ObmeNia.Service.Tool;
using Newtonsoft.Json;
using System.Linq;
using Ixdenex.DataAccessEx;
using Ixdenex.DataAccessEx.Common;
using ObmeNia.Service.InterFace;
using System.Data;
using System.Data.Common;

namespace ObmeNia.Service.Request
{
    public class pos_batch_order_query_request : base_achieve_request, IRequest
    {
        /// <summary>
        /// 销售单号
        /// </summary>
        public string sheet_no { get; set; }
        /// <summary>
        /// 门店编码
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 客户编码
        /// </summary>
        public string cust_no { get; set; }
        /// <summary>
        /// 搜索关键字
        /// </summary>
        public string search { get; set; }

        public string approve { get; set; }

        public string Execute()
        {
            // The whole IxdenexResult is serialized, including the failure flag, the error message
            // and the totals.
            return JsonConvert.SerializeObject(this.Order());
        }

        public IxdenexResult<List<PosBatchSale>> Order()
        {
            try
            {
                List<PosBatchSale> orderlist;
                // Appending the current tick count gives each call its own name, used by the paged
                // column list and the detail query.
                string tb = Version.Six + DateTime.Now.Ticks.ToString();
                string fieldsSql = Name.PosBatchSale;
                string filterSql = Name.PosBatchSaleJoin;
                if (!string.IsNullOrEmpty(this.branch_no))
                {
                    filterSql += string.Format(FuzzyKeyword.PosBatchBranch, EscapeSql(this.branch_no));
                }
                // The approve value goes into the filter without quote escaping.
                if (!string.IsNullOrEmpty(this.approve))
                {
                    // The parsed value is discarded, but text that Convert.ToInt32 cannot parse
                    // throws here before it reaches the SQL.
                    Convert.ToInt32(this.approve);
                    filterSql += string.Format(FuzzyKeyword.Approve, this.approve);
                }
                if (!string.IsNullOrEmpty(this.sheet_no))
                {
                    filterSql += string.Format(FuzzyKeyword.PosBatchSheet, EscapeSql(this.sheet_no));
                }
                if (!string.IsNullOrEmpty(this.search))
                {
                    filterSql += string.Format(FuzzyKeyword.CmKeyword, EscapeSql(this.search));
                }
                if (!string.IsNullOrEmpty(this.cust_no))
                {
                    filterSql += string.Format(FuzzyKeyword.CmKeyword2, EscapeSql(this.cust_no));
                }
                string sufWhereSql = Name.PosBatchSaleSufWhere;
                string columns = Version.Five + tb;
                string wherestr = "";
                string sql = Version.Four;
                List<DbParameter> list = new List<DbParameter>();
                // Builds the paged MSSQL select from the field, filter and suffix fragments, with
                // columns split on '&'. Its parameters come back through the out list for the
                // later execute call.
                string sql2 = new SqlTextSelect(DatabaseType.MSSQL, fieldsSql, filterSql, wherestr, sql, sufWhereSql, columns.Split(new char[]
                {
                    '&'
                }), pageSize, this.page).ToString(out list);
                sql2 += Version.Three;
                sql2 += tb;
                sql2 += "\r\n";
                string detailSql = this.GetDetailSql(tb);
                sql2 += detailSql;
                sql2 += "\r\n";
                sql2 += tb;
                sql2 += Version.Three;
                // The count query uses the same field and filter fragments, so it counts with the
                // same filters as the paged orders.
                string countSql = Utility.Utility.GetCountSql(fieldsSql, filterSql, wherestr, pageSize);
                sql2 += countSql;
                IxdenexResult<DataSet> data = DataService.ExecuteDataSet(this.dbHelper, sql2, list.ToArray());
                if (!data.Result)
                {
                    return new IxdenexResult<List<PosBatchSale>>(false, data.ErrMessage)
                    {
                        ErrKey = data.ErrKey
                    };
                }
                // The first two tables are turned into JSON and back, which maps their columns
                // onto PosBatchSale and PosBatchSaleDetail properties by name.
                string value = JsonConvert.SerializeObject(data.Data.Tables[0]);
                string detailsJson = JsonConvert.SerializeObject(data.Data.Tables[1]);
                orderlist = JsonConvert.DeserializeObject<List<PosBatchSale>>(value);
                List<PosBatchSaleDetail> details = JsonConvert.DeserializeObject<List<PosBatchSaleDetail>>(detailsJson);
                foreach (PosBatchSale order in orderlist)
                {
                    if (details != null)
                    {
                        // Details are matched to their order by sheet_no, so each order gets only
                        // its own lines.
                        order.details = (from a in details
                                         where a.sheet_no == order.sheet_no
                                         select a).ToArray<PosBatchSaleDetail>();
                    }
                    // GetDetailSql adds the same keyword filter to the details, so with a search
                    // the amount is summed over only the matching lines.
                    if (!string.IsNullOrEmpty(this.search))
                    {
                        order.total_amt = order.details.Sum((PosBatchSaleDetail a) => a.sale_amt);
                    }
                    order.total_qty = order.details.Sum((PosBatchSaleDetail a) => a.sale_qty);
                    if (!string.IsNullOrEmpty(order.sheet_no))
                    {
                        // The first two characters pick the label. For example, a sheet number
                        // starting "XT" becomes 退货单, and any prefix not listed leaves doc_type as
                        // it was.
                        string sheetPrefix = order.sheet_no.Substring(0, 2);
                        switch (sheetPrefix)
                        {
                            case "XS":
                                order.doc_type = "销售";
                                break;
                            case "XQ":
                                order.doc_type = "取货单";
                                break;
                            case "XT":
                                order.doc_type = "退货单";
                                break;
                            case "XL":
                                order.doc_type = "销售单";
                                break;
                        }
                    }
                }
                (from a in orderlist
                 where a.details == null || a.details.Count<PosBatchSaleDetail>() == 0
                 select a).ToList<PosBatchSale>().ForEach(delegate (PosBatchSale e)
                 {
                     orderlist.Remove(e);
                 });
                // With no count table, the total is the number of orders left after empty ones are
                // removed.
                this.totalCount = orderlist.Count<PosBatchSale>();
                if (data.Data.Tables.Count > 2)
                {
                    // A third table overrides that total with the cnt value from its first row,
                    // read as an int.
                    this.totalCount = (int)data.Data.Tables[2].Rows[0]["cnt"];
                }
                return new IxdenexResult<List<PosBatchSale>>(orderlist)
                {
                    Total = Utility.Utility.GetTotal(this.page, this.pageSize, this.totalCount)
                };
            }
            catch (Exception ex)
            {
                Logs.Error("集团批发单查询 Sale", ex.Message);
                // The message is logged before the exception goes back to the caller.
                throw ex;
            }
        }

        private string GetDetailSql(string tb)
        {
            // The detail query gets the per-call name so that its rows line up with the paged
            // orders of this batch.
            string sql = string.Format(Name.PosBatchSaleDetail, tb);
            if (!string.IsNullOrEmpty(this.search))
            {
                sql += string.Format(FuzzyKeyword.CmKeyword, EscapeSql(this.search));
            }
            return sql;
        }

        private static string EscapeSql(string value)
        {
            // Doubling single quotes keeps a value such as O'Neil inside a quoted literal as
            // O''Neil. Null comes back as null.
            return value == null ? null : value.Replace("'", "''");
        }

        public string RequestName()
        {
            return "pos_batch_order_query_";
        }
    }
}
