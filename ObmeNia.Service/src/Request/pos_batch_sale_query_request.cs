/*
 * Answers a paged query for batch sale orders and returns the outcome serialized. Order builds one
 * SQL batch from whichever filter properties are set: a paged order select, a detail select and a
 * count select, tied together by one per-call key. The batch runs once. The first two result
 * tables become typed lists, and each order gets its matching details, a quantity total and a
 * document type taken from its sheet number prefix. Orders without details are dropped before the
 * total count and paging figures are set.
 */
using Globals.Result;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Models;
using ObmeNia.Service.Utility;
using Ixdenex.DataAccessEx.Common;
using Ixdenex.DataAccessEx;
using System.Data.Common;
using ObmeNia.Service.Tool;

namespace ObmeNia.Service.Request
{
    public class pos_batch_sale_query_request : base_achieve_request, IRequest
    {
        /// <summary>
        /// 單號
        /// </summary>
        public string sheet_no { get; set; }

        /// <summary>
        /// 請求門市
        /// </summary>
        public string branch_no { get; set; }

        /// <summary>
        /// 會員帳號
        /// </summary>
        public string cust_no { get; set; }
        /// <summary>
        /// 查詢關鍵字
        /// </summary>
        public string search { get; set; }

        /// <summary>
        /// 審核狀態
        /// </summary>
        public string approve { get; set; }

        /// <summary>
        /// 業務實現從這裡開始 返回序列化好的response
        /// </summary>
        public string Execute()
        {
            // A database error comes back as a failed result and is serialized the same way, while
            // exceptions from Order propagate instead.
            return JsonConvert.SerializeObject(Order());
        }

        public TigerResult<List<PosBatchSale>> Order()
        {
            try
            {

                #region 訂單列表
                List<PosBatchSale> orderlist;
                #region table標註、欄位
                //searchkey為唯一標示符
                var searchkey = LanguageHelper.GetLanguage(639136)+ DateTime.Now.Ticks;
                var table = LanguageHelper.GetLanguage(639222);

                // Each non-empty filter below appends one formatted condition to this base text,
                // and empty filters add nothing.
                var condition = LanguageHelper.GetLanguage(639660);

                if (!string.IsNullOrEmpty(branch_no))
                {
                    // Caller-supplied text passes through EscapeSql before it is formatted into
                    // the condition.
                    condition += string.Format(LanguageHelper.GetLanguage(639672), EscapeSql(branch_no));
                }

                if (!string.IsNullOrEmpty(approve))
                {
                    // The conversion throws on non-integer text, and the catch below logs and
                    // rethrows it, so only integer text reaches the formatted condition.
                    var ap = Convert.ToInt32(approve);
                    condition += string.Format(LanguageHelper.GetLanguage(639722), approve);
                }

                if (!string.IsNullOrEmpty(sheet_no))
                {
                    condition += string.Format(LanguageHelper.GetLanguage(640316), EscapeSql(sheet_no));
                }

                if (!string.IsNullOrEmpty(search))
                {
                    condition += string.Format(LanguageHelper.GetLanguage(640428), EscapeSql(search));
                }

                if (!string.IsNullOrEmpty(cust_no))
                {
                    condition += string.Format(LanguageHelper.GetLanguage(641134), EscapeSql(cust_no));
                }

                var fields = LanguageHelper.GetLanguage(639946);

                // The same tick-based searchkey is reused in the group-by argument, the appended
                // statements and the detail query, so they all refer to one name that differs for
                // calls made at different ticks.
                var groupBy = LanguageHelper.GetLanguage(640436) + searchkey;

                var order_by = "";

                var orders = LanguageHelper.GetLanguage(640482);
                #endregion
                List<System.Data.Common.DbParameter> dbParameters = new List<System.Data.Common.DbParameter>();
                // groupBy is split on '&' into separate entries, and the select is paged by
                // pageSize and page. Parameters it produces come back through dbParameters for the
                // execution below.
                var sql = new SqlTextSelect(DatabaseType.MSSQL, table, condition, order_by, orders, fields, groupBy.Split('&'), pageSize, page)
                    .ToString(out dbParameters);
                sql += LanguageHelper.GetLanguage(335679) + searchkey;
                sql += LanguageHelper.GetLanguage(335717) + GetDetailSql(searchkey);
                sql += LanguageHelper.GetLanguage(335727) + searchkey;
                // The count is built from the same table and condition, so it counts rows under
                // the same filters.
                sql += LanguageHelper.GetLanguage(335717) + Utility.Utility.GetCountSql(table, condition, order_by, pageSize);

                var result = DataService.ExecuteDataSet(dbHelper, sql,dbParameters.ToArray());
                // On failure the error message and key are copied into a failed result rather than
                // thrown.
                if (!result.Result){
                    var res = new TigerResult<List<PosBatchSale>>(false, result.ErrMessage);
                    res.ErrKey = result.ErrKey;
                    return res;
                }

                //处理结果集
                var orderstr = JsonConvert.SerializeObject(result.Data.Tables[0]);
                // Tables arrive in statement order, with orders at index 0 and details at index 1.
                // The JSON round trip maps columns onto PosBatchSale and PosBatchSaleDetail
                // properties by name.
                var detailstr = JsonConvert.SerializeObject(result.Data.Tables[1]);
                orderlist = JsonConvert.DeserializeObject<List<PosBatchSale>>(orderstr);
                var detaillist = JsonConvert.DeserializeObject<List<PosBatchSaleDetail>>(detailstr);
                foreach (var order in orderlist)
                {
                    // Details attach to an order by equal sheet_no.
                    if (detaillist != null) order.details = detaillist.Where(a => a.sheet_no==order.sheet_no).ToArray();
                    if (!string.IsNullOrEmpty(search))
                    {
                        // With a search term the detail query is filtered too, so the amount is
                        // recomputed from the matching details only. Quantity below is always
                        // summed from the attached details.
                        order.total_amt = order.details.Sum(a => a.sale_amt);
                    }
                    order.total_qty = order.details.Sum(a => a.sale_qty);
                    if(!string.IsNullOrEmpty(order.sheet_no)){
                        // The first two characters select doc_type. A prefix matching none of the
                        // four cases leaves doc_type as deserialized.
                        var doc = order.sheet_no.Substring(0, 2);
                        if (doc == LanguageHelper.GetLanguage(336157))
                        {
                            order.doc_type = LanguageHelper.GetLanguage(340030);
                        }
                        else if (doc == LanguageHelper.GetLanguage(340045))
                        {
                            order.doc_type = LanguageHelper.GetLanguage(340058);
                        }
                        else if (doc == LanguageHelper.GetLanguage(335763))
                        {
                            order.doc_type = LanguageHelper.GetLanguage(340069);
                        }
                        else if (doc == LanguageHelper.GetLanguage(335729))
                        {
                            order.doc_type = LanguageHelper.GetLanguage(340079);
                        }

                    }

                }
                // ToList copies the matches first, so removing from orderlist does not disturb the
                // enumeration.
                orderlist.Where(o => o.details == null || o.details.Count() == 0).ToList().ForEach(e => orderlist.Remove(e));
                totalCount = orderlist.Count();
                if (result.Data.Tables.Count > 2)
                {
                    // When the count table was returned, its first row replaces the in-memory
                    // count. Otherwise totalCount is the number of orders kept on this page.
                    totalCount = (int)result.Data.Tables[2].Rows[0][LanguageHelper.GetLanguage(340250)];
                }

                var res1 = new TigerResult<List<PosBatchSale>>(orderlist);
                res1.Total = Utility.Utility.GetTotal(page, pageSize, totalCount);
                return res1;
                #endregion
            }
            catch (Exception ex)
            {
                Logs.Error(LanguageHelper.GetLanguage(340266), ex.Message);
                // Only the message is logged before the exception goes on to the caller.
                throw ex;
            }
        }


        private string GetDetailSql(string tb)
        {
            var sql = "";
            // tb is the per-call key from Order.
            sql = string.Format(LanguageHelper.GetLanguage(337066), tb);
            if (!string.IsNullOrEmpty(search))
            {
                // Only a set search adds this escaped condition, which is why Order recomputes
                // total_amt in that case.
                sql += string.Format(LanguageHelper.GetLanguage(640564), EscapeSql(search));
            }
            sql += LanguageHelper.GetLanguage(340294);
            return sql;
        }

        /// <summary>
        /// Doubles each single quote, so O'Neil becomes O''Neil. Null is returned as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("'", "''");
        }

        public string RequestName()
        {
            return LanguageHelper.GetLanguage(640812);
        }

    }
}
