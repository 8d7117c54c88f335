/*
 * Answers the wh_inout_query request with one page of warehouse inbound sheets, each carrying its
 * detail lines, serialized as JSON. PoOrder builds a filter from the request properties and has
 * SqlTextSelect page the matching wh_sheet_main rows into a temporary table with a per-call name.
 * In the same batch it reads that table, reads the detail lines joined to it through GetDetailSql,
 * drops the table and runs a count query. The result sets are mapped to WhInOut and WhInOutDetail,
 * weights are parsed out of remark3, lines are attached to their sheets and everything is wrapped
 * in a TigerResult. SqlEscape doubles quotes in each string value spliced into the SQL text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using Newtonsoft.Json;

using Ixdenex.DataAccessEx.Common;
using ObmeNia.Service.Models;
using ObmeNia.Service.Tool;
using ObmeNia.Service.Utility;

namespace ObmeNia.Service.Request
{
    public class wh_inout_query_request : base_achieve_request, ObmeNia.Service.InterFace.IRequest
    {
		public string branch_no { get; set; }
		/// <summary>
		/// Null leaves approval unfiltered. A value of 1 also switches the page order to
		/// approve_date descending.
		/// </summary>
		public int? approve_flag { get; set; }
		public string search { get; set; }
		public string sup_no { get; set; }
        public string item_no { get; set; }
        public string sheet_no { get; set; }
        /// <summary>
        /// Empty or "A" lets approve_flag filter. "Q" instead ignores approve_flag and limits
        /// results to sheets whose src_oper equals this request's oper_id.
        /// </summary>
        public string app_quick { get; set; }
        /// <summary>
        /// PoOrder treats empty as PI. PI or IO selects both the warehouse filter and the detail
        /// tables that GetDetailSql reads.
        /// </summary>
        public string sheettype { get; set; }
        public string db_no { get; set; }

        #region 接口执行
        /// <summary>
        /// 接口执行入口
        /// </summary>
        /// <returns></returns>
        public string Execute()
        {
            // Errors are serialized the same way, because PoOrder catches exceptions and returns a
            // failed TigerResult instead of throwing.
            return JsonConvert.SerializeObject(this.PoOrder());
        }

        /// <summary>
        /// 接口名称
        /// </summary>
        /// <returns></returns>
        public string RequestName()
        {
            return "wh_inout_query";
        }

        #endregion

        #region 业务处理
        /// <summary>
        /// [功能]获取入库单---PO进货单
        /// </summary>
        /// <returns></returns>
        public Globals.Result.TigerResult<List<WhInOut>> PoOrder()
        {
            try
            {
                // The tick count gives each call its own temporary table name. The paged select
                // creates the table and the same batch drops it.
                var tempdb = "temp_" + DateTime.Now.Ticks.ToString();
                string fields = @"sheet_no,sub_date,sup_no,total_amt,wh_no,expire_date,expect_date,settle_no,
                                        remark,oper_id,approve_date,valid_flag,src_oper,input_date,sheet_code,coalesce(clear_flag, 0) as clear_flag,
                                        coalesce(sum_flag, 0) as sum_flag,coalesce(currency, 'CNY') as currency,coalesce(exchange_rate, 1) as exchange_rate,coalesce(total_amt_old, 0) as total_amt_old,warn_msg,
                                        coalesce(main_flag, 0) as main_flag,coalesce(last_ver,0) as last_ver,db_no,main_sheet_no,in_sheet_fee,fyi_sheet_no,
                                        gross_weight,car_weight,carton_count,print_weight,car_use_standard,car_use_weight,car_type,car_remainder,standard_total_weight";

                if (string.IsNullOrEmpty(sheettype))
                {
                    // Writing back to the property matters because GetDetailSql reads sheettype
                    // later and must see PI too.
                    sheettype = SheetType.PI.ToString();
                }

                // Despite its name, type holds the table name plus the where clause. SqlTextSelect
                // and GetCountSql receive the same text, so paging and counting use identical
                // filters.
                string type = "wh_sheet_main where coalesce(del_flag, 0) = 0 ";

                // PI matches warehouse codes by prefix, while IO matches them anywhere in wh_no.
                // In both cases the sheets themselves still come from wh_sheet_main.
                if (sheettype == SheetType.PI.ToString())
                    type = type + " and (wh_no like 'WH003%' or wh_no like 'WH031%' or wh_no like 'WH047%' or wh_no like 'WH009%')";
                if (sheettype == SheetType.IO.ToString())
                    type = type + " and (wh_no like '%WH011%' or wh_no like '%WH033%')";

                if (!string.IsNullOrEmpty(db_no))
                {
                    type = type + " and db_no ='" + SqlEscape(db_no) + "'";
                }

                if (approve_flag != null)
                {
                    if (string.IsNullOrEmpty(app_quick) || app_quick == "A")
                    {
                        type = type + string.Format(" and approve_flag ={0}", approve_flag);
                    }
                }

                if (!string.IsNullOrEmpty(sheet_no))
                {
                    type = type + string.Format(" AND sheet_no = '{0}' ", SqlEscape(sheet_no));
                }

                if (app_quick == "Q")
                {
                    type = type + string.Format(" and src_oper='{0}'", SqlEscape(oper_id));
                }
                if (!string.IsNullOrEmpty(search))
                {
                    // The search text is matched as a substring of the sheet number, supplier name
                    // or supplier number.
                    type = type + string.Format(" and (sheet_no like '%{0}%' or sup_name like '%{0}%' or sup_no like '%{0}%') ", SqlEscape(search));
                }
                if (!string.IsNullOrEmpty(sup_no))
                {
                    type = type + string.Format(" and sup_no ='{0}'", SqlEscape(sup_no));
                }

                if (!string.IsNullOrEmpty(item_no))
                {
                    type = type + string.Format(" and item_no like '%{0}%'", SqlEscape(item_no));
                }

                #region 分页和表拆分
                string keyField = "sheet_no";
                string intoTable = "into " + tempdb;
                string where = "";

                //分页排序
                string orderBy = "sheet_no desc";
                // When approve_flag is null this comparison is false, so the order stays sheet_no
                // desc.
                if (approve_flag == 1)
                {
                    orderBy = "approve_date desc";
                }

                List<DbParameter> parameters = new List<DbParameter>();
                // No '&' appears in intoTable, so Split yields a single-element array. Any
                // DbParameters that SqlTextSelect produces are passed on to the batch.
                string sql = new SqlTextSelect(DatabaseType.MSSQL, fields, type, where, orderBy, keyField, intoTable.Split('&'), pageSize, page).ToString(out parameters);
                #endregion

                // The statements run in this order so the result sets line up with the indexes
                // used below: Tables[0] holds the paged sheets, Tables[1] their lines and
                // Tables[2] the count. The select-into and the drop return no rows.
                sql += ";select * from " + tempdb;

                sql += "; " + GetDetailSql(tempdb);

                sql += ";drop table " + tempdb;

                sql += "; " + Utility.Utility.GetCountSql(fields, type, where, pageSize);

                // On failure, the error message and key from the data layer are copied into the
                // returned result.
                var result = Utility.DataService.ExecuteDataSet(this.dbHelper, sql, parameters.ToArray());
                if (!result.Result)
                {
                    var err = new Globals.Result.TigerResult<List<WhInOut>>(false, result.ErrMessage);
                    err.ErrKey = result.ErrKey;
                    return err;
                }
                DataSet ds = result.Data;

                // Round-tripping each DataTable through JSON maps the columns onto model
                // properties by name.
                string odt = JsonConvert.SerializeObject(ds.Tables[0]);
                string detailjson = JsonConvert.SerializeObject(ds.Tables[1]);
                var orderlist = JsonConvert.DeserializeObject<List<WhInOut>>(odt);
                var detail = JsonConvert.DeserializeObject<List<WhInOutDetail>>(detailjson);
                foreach (var item in detail)
                {
                    #region 新加坡入库重量处理
                    // remark3 is split on ';' and each marked segment is stripped of its label.
                    // For example, "毛:120;车:20;总:100" gives gross_weight "120", car_weight "20"
                    // and total_weight "100".
                    var weightstr = item.remark3;
                    if (!string.IsNullOrEmpty(weightstr))
                    {
                        string[] strs = weightstr.Split(';');
                        for (int i = 0; i < strs.Length; ++i)
                        {
                            string str = strs[i];
                            if (str.Contains("毛"))
                            {
                                item.gross_weight = str.Replace("毛:", "");
                            }
                            if (str.Contains("车"))
                            {
                                item.car_weight = str.Replace("车:", "");
                            }
                            if (str.Contains("总"))
                            {
                                item.total_weight = str.Replace("总:", "");
                            }
                        }
                    }
                    #endregion
                }
                foreach (var order in orderlist)
                {
                    if (detail != null)
                    {
                        // Detail lines are matched to their sheet by sheet_no, and the match can
                        // be empty.
                        order.Items = detail.Where(p => p.sheet_no == order.sheet_no).ToArray();
                    }

                    if (!string.IsNullOrEmpty(search))
                    {
                        // With a search, the detail query also filters lines by goods or sheet
                        // number. The total is therefore recomputed from the returned lines only.
                        order.total_amt = order.Items.Sum(p => p.sub_amt);
                    }

                    if (!string.IsNullOrEmpty(order.sheet_no))
                    {
                        // The first two characters of the sheet number choose the document type
                        // label. Any prefix other than IN, IC or IO leaves doc_type unset.
                        if (order.sheet_no.Substring(0, 2) == "IN")
                        {
                            order.doc_type = "海关进口单";
                        }

                        if (order.sheet_no.Substring(0, 2) == "IC")
                        {
                            order.doc_type = "国内入库单";
                        }

                        if (order.sheet_no.Substring(0, 2) == "IO")
                        {
                            order.doc_type = "海外入库单";
                        }
                    }
                }
                // Sheets with no matching lines are dropped, for example when the search or
                // item_no filter excluded all of their lines.
                orderlist.Where(p => p.Items == null || p.Items.Count() == 0).ToList().ForEach(e => orderlist.Remove(e));
                totalCount = orderlist.Count();
                // When the count result set is present, its total replaces the number of sheets
                // left on this page.
                if (ds.Tables.Count > 2)
                {
                    totalCount = (int)ds.Tables[2].Rows[0]["total"];
                }
                var re = new Globals.Result.TigerResult<List<WhInOut>>(orderlist);
                re.Total = Utility.Utility.GetTotal(page, pageSize, totalCount);
                return re;
            }
            catch (Exception ex)
            {
                // Any exception is logged and turned into a failed result with ErrKey "request".
                ObmeNia.Service.Tool.Logs.Error("Server.wh_inout_query_request.PoOrder:", ex.Message);

                var re = new Globals.Result.TigerResult<List<WhInOut>>(false, ex.Message);
                re.ErrKey = "request";
                return re;
            }
        }
        #endregion

        /// <summary>
        /// Builds the detail query that joins item lines to the temporary page table named by tb.
        /// Each of the two branches produces the same column names, so both fit WhInOutDetail.
        /// </summary>
        private string GetDetailSql(string tb)
        {
            var sqlfrom = "";
            if (sheettype == SheetType.PI.ToString())
            {
                sqlfrom += @"     select d.remark1,d.goods_no,d.total_count,d.charge_unit,d.sale_price,d.sub_amt,d.remark,d.remark2,d.place,d.batch_no,
                                    d.expire_date as goods_expire_date,d.sheet_no,d.lot_no,d.label_no,d.package_count,d.package_unit,d.unit_count,d.remark3,
                                    d.package_spec,d.item_no,d.no, g.attr1,g.attr2,wd.db_sheet_no, wd.cs_name
                                    from wh_sheet_item d
                                    left join base_goods g on d.goods_no = g.no ";
                // {0} is the temporary table. Joining back to wh_sheet_main and then wh_del_main
                // through db_no supplies db_sheet_no and cs_name.
                sqlfrom += @" left join {0} t on d.sheet_no = t.sheet_no
                                      left join wh_sheet_main o on  t.sheet_no =  o.sheet_no
                                     left join wh_del_main wd on o.db_no = wd.sheet_no";
            }
            else if (sheettype == SheetType.IO.ToString())
            {
                // wh_io_item columns are aliased to the PI names, and blanks stand in for fields
                // it lacks. For example, total_qty becomes total_count and item_no doubles as no.
                sqlfrom += @"select d.remark1,d.goods_no,d.total_qty as total_count,d.charge_unit,d.sale_price,d.sub_amt,d.remark,d.remark2,d.place,'' as batch_no,
                                    '' as goods_expire_date,d.sheet_no,d.lot_no,d.label_no,d.package_count,d.package_unit,d.unit_cnt as unit_count,'' as remark3,
                                    '' as package_spec,d.item_no,d.item_no as no,g.attr1,g.attr2,'' as db_sheet_no,o.cs_name 
                                    from wh_io_item d
                                    left join base_goods g on d.goods_no = g.no ";
                sqlfrom += @" left join {0} t on d.sheet_no = t.sheet_no
                                      left join wh_io_main o on  t.sheet_no =  o.sheet_no";
            }
            sqlfrom = string.Format(sqlfrom, tb);

            // Requiring a match in the temporary table restricts the lines to sheets on the
            // current page.
            var sqlwhere = " where t.sheet_no is not null ";
            if (!string.IsNullOrEmpty(search))
            {
                sqlwhere += string.Format(" and (d.goods_no like '%{0}%' or d.sheet_no like '%{0}%') ", SqlEscape(search));
            }
            if (!string.IsNullOrEmpty(item_no))
            {
                sqlwhere += string.Format(" and d.item_no like '%{0}%'", SqlEscape(item_no));
            }
            return sqlfrom + sqlwhere;
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside its SQL string literal. For example, a'b
        /// becomes a''b. Null stays null, and other objects are escaped through ToString.
        /// </summary>
        private static string SqlEscape(object value)
        {
            return value == null ? null : value.ToString().Replace("'", "''");
        }

    }
}
