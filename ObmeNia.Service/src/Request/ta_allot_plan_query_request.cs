/*
 * Answers a query for one allotment plan and returns it as a JSON string. Execute loads the plan
 * header filtered by sheet_no and branch_no, then its detail lines filtered by that sheet and
 * optional search text. It then enriches each line with a pick group found by longest class_no
 * prefix, the matching pick records whose computed progress is averaged into speed_prog, and a
 * branch count. Queries go through DataService using the dbHelper and serial_no inherited from
 * base_achieve_request. Query failures are returned as serialized error objects, and a missing
 * header is reported as success with zero totals.
 */
using Globals.Result;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Models;
using ObmeNia.Service.Tool;
using ObmeNia.Service.Utility;
using Ixdenex.DataAccessEx;

namespace ObmeNia.Service.Request
{
    public class ta_allot_plan_query_request : base_achieve_request, IRequest
    {
        public string search { get; set; }
        public string branch_no { get; set; }

        public string sheet_no { get; set; }

        public string Execute()
        {
            TaAllotPlan emptyPlan = new TaAllotPlan();

            string sql = "ta_allot_plan_query_request";

            // With no sheet_no the always-true condition is still added, so the branch filter
            // below can start with AND either way.
            if (!string.IsNullOrEmpty(sheet_no))
            {
                sql += " WHERE sheet_no = '" + sheet_no.Replace("'", "''") + "'";
            }
            else
            {
                sql += " WHERE 1=1 ";
            }

            if (!string.IsNullOrEmpty(branch_no))
            {
                sql += string.Format(" AND allot_type_no = '{0}' ", branch_no.Replace("'", "''"));
            }


            IxdenexResult<TaAllotPlan> _data = DataService.GetDataForSql<TaAllotPlan>(dbHelper, sql);
            // A failure with that specific message, or a result with no data, is turned into a
            // successful response holding an empty plan. The original message is kept in Tag so
            // the caller can still see it.
            if ((_data.Result == false && _data.ErrMessage == "查無資料") || _data.Data == null)
            {
                IxdenexResult<TaAllotPlan> emptyResult = new IxdenexResult<TaAllotPlan>(emptyPlan)
                {
                    Result = true,
                    Total = new Total(0, 0, 0),
                    Tag = _data.ErrMessage
                };

                return JsonConvert.SerializeObject(emptyResult);
            }

            // Any other failure is passed back to the caller unchanged.
            if (_data.Result == false)
            {
                return JsonConvert.SerializeObject(_data);
            }

            string detailsql = "ta_allot_plan_query_sub";
            string detailwhere = "";

            // The detail query uses the sheet_no of the loaded header, not the request's sheet_no,
            // so it also works when only branch_no was given.
            detailwhere = string.Format(" WHERE sheet_no = '{0}' ", EscapeLiteral(_data.Data.sheet_no));
            if (!string.IsNullOrEmpty(search))
            {
                // Hyphens are stripped from the concatenated barcode, alias, series, location,
                // item number and display text, and the search term may match anywhere inside that
                // text.
                detailwhere += string.Format(" AND replace(barcode+alias+store_series_code+store_location+item_no+item_display,'-','') like upper('%{0}%') ", search.Replace("'", "''"));
            }

            string detailorder = " order by class_no asc,miss_person_no asc";
            // This is split on '&' into the two key names class_no and miss_person_no.
            string detailkeys = "class_no&miss_person_no";
            string detailgroup = "";
            string detailfields = "*";

            string tryjson = "";
            try
            {
                IxdenexResult<List<TaAllotPlanDetail>> details = DataService.GetDataForSql<List<TaAllotPlanDetail>>(dbHelper, detailsql, detailwhere, detailgroup, detailfields, detailorder, detailkeys.Split(new char[] { '&' }), 0, 0);
                if (!details.Result)
                {
                    tryjson = JsonConvert.SerializeObject(details);
                    Logs.Debug("ta_allot_plan_query_request", tryjson);
                    return tryjson;
                }

                _data.Data.details = details.Data.ToArray();

                // Collects each detail's item number as a quoted literal for the IN list built in
                // GetPick; for example, items A1 and B2 become 'A1','B2'.
                List<string> items = new List<string>();
                TaAllotPlanDetail[] detailItems = _data.Data.details;
                for (int i = 0; i < detailItems.Length; i++)
                {
                    TaAllotPlanDetail detailItem = detailItems[i];
                    items.Add("'" + EscapeLiteral(detailItem.item_no) + "'");
                    // The pick fields are reset first, so a line with no matching pick group
                    // serializes them as empty strings.
                    detailItem.pick_gp = "";
                    detailItem.pick_name = "";

                    DataRow pickRow = get_item_pick(dbHelper, detailItem.class_no);
                    if (pickRow != null)
                    {
                        detailItem.pick_gp = pickRow["pick_gp"].ToString();
                        detailItem.pick_name = pickRow["displayname"].ToString();
                    }
                }

                if (items.Count > 0)
                {
                    DataTable branchCounts = BranchCount(dbHelper, _data.Data.sheet_no);
                    List<TaAllotPlanPick> picks = GetPick(string.Join(",", items.ToArray()), _data.Data.sheet_no);

                    detailItems = _data.Data.details;
                    foreach (TaAllotPlanDetail detailItem in detailItems)
                    {
                        if (picks != null)
                        {
                            // When GetPick failed it returns null, and picks and speed_prog keep
                            // whatever the detail query loaded.
                            detailItem.picks = picks.Where(pick => pick.item_no == detailItem.item_no).ToArray();
                            if (detailItem.picks != null && detailItem.picks.Length > 0)
                            {
                                // The line's progress is the plain mean of its picks; for example,
                                // picks at 56 and 100 give 78.
                                detailItem.speed_prog = detailItem.picks.Sum(pick => pick.speed_prog) / detailItem.picks.Length;
                            }
                        }

                        // Rows.Find relies on the primary key that BranchCount sets on its table.
                        DataRow branchRow = branchCounts.Rows.Find(detailItem.item_no);
                        if (branchRow != null)
                        {
                            detailItem.branch_count = branchRow["branch_count"].ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                Logs.Error("ta_allot_plan_query_request", ex.Message);
                // Exceptions from the detail stage are logged and returned in the same
                // Result/ErrKey/ErrMessage shape as other errors.
                return tryjson = JsonConvert.SerializeObject(new
                {
                    Result = false,
                    ErrKey = "[Request Error]",
                    ErrMessage = $@"{ex.Message}"
                });
            }

            string resultjson = JsonConvert.SerializeObject(_data);

            // The success message is removed from the serialized output.
            resultjson = resultjson.Replace("資料查詢成功", "");

            return resultjson;
        }




        /// <summary>
        /// items must already be a comma-separated list of quoted literals. Each returned pick gets
        /// its speed_prog computed before the list is returned, and null means the query failed and
        /// was logged.
        /// </summary>
        private List<TaAllotPlanPick> GetPick(string items, string sheet_no_)
        {
            string sql = "GetPick";


            sql += $@" AND sheet_no = '{EscapeLiteral(sheet_no_)}' AND item_no IN ({items})";

            IxdenexResult<List<TaAllotPlanPick>> _data = DataService.GetDataForSql<List<TaAllotPlanPick>>(dbHelper, sql );
            if (_data.Result)
            {
                foreach (TaAllotPlanPick item in _data.Data)
                {
                    calculation_speed_prog(item);

                }
                return _data.Data;
            }
            else
            {
                Logs.Error("ta_allot_plan_query_request", $@"元件取數發生錯誤[{_data.ErrKey}]{_data.ErrMessage}");
            }


            return null;
        }

        /// <summary>
        /// 取得揀貨紀錄
        /// </summary>
        private DataRow get_item_pick(DbHelper dbHelper, string class_no)
        {
            class_no = class_no.Trim();

            DataTable picks = Utility.Utility.GetPickGroup(dbHelper, serial_no);

            int maxlength = class_no.Length;

            // Tries the longest prefix first and shortens it one character at a time; for example,
            // class_no 0102 tries 0102, 010, 01, then 0. The first matching row wins, and null is
            // returned when no prefix matches.
            for (int i = maxlength; i > 0; i--)
            {

                string _class_no = class_no.Substring(0, i);

                DataRow[] rows = picks.Select(string.Concat(new string[] { "serial_no = '", EscapeLiteral(serial_no), "' AND class_no IN ('", EscapeLiteral(_class_no), "')" }));

                if (rows.Length == 0)
                {
                    continue;
                }
                return rows[0];

            }
            return null;


        }

        public string RequestName()
        {
            return "ta_allot_plan_query_request";
        }

        /// <summary>
        /// Returns per-type branch counts for the sheet, keyed on type_no so Rows.Find can look
        /// rows up. Null means the query failed and was logged.
        /// </summary>
        private DataTable BranchCount(DbHelper dbHelper, string _sheet_no)
        {
            string sql = "GetTaAllotPlanBranchCount";

            sql += $@" AND sheet_no = '{EscapeLiteral(_sheet_no)}'";

            sql += " group by type_no";


            IxdenexResult<DataTable> _data = DataService.GetDataForSql<DataTable>(dbHelper, sql);

            if (_data.Result)
            {
                _data.Data.PrimaryKey = new DataColumn[] { _data.Data.Columns["type_no"] };
               

                return _data.Data;
            }
            else
            {
                Logs.Error("ta_allot_plan_query_request", $@"元件取數發生錯誤[{_data.ErrKey}]{_data.ErrMessage}");
            }

            return null;
        }


        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal; null stays null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Progress is weighted 30 points for a first pick, 40 for the picked share of need_qty and
        /// 30 for the loaded share, so at most 100. Example: first pick, need 10, picked 5, loaded
        /// 2 gives 30 + 20 + 6 = 56.
        /// </summary>
        private void calculation_speed_prog(TaAllotPlanPick pick)
        {

            decimal progress = 0.0m;
            decimal pick_qty = 0;
            decimal _load_qty = 0;

            if (pick.frist_pick == 1)
            {
                progress = 30.0m;
            }

            pick_qty = Convert.ToDecimal(pick.pick_qty);

            // Capping at need_qty keeps each share at or below 100 percent. When need_qty is zero
            // or negative, the cap makes the quantity non-positive, so the division below is
            // skipped.
            if (pick_qty > pick.need_qty)
            {
                pick_qty = pick.need_qty;
            }

            if (pick_qty > 0)
            {
                progress = progress + (pick_qty / pick.need_qty * 100 * (Decimal).4);
            }

            _load_qty = Convert.ToDecimal(pick.load_qty);

            if (_load_qty > pick.need_qty)
            {
                _load_qty = pick.need_qty;
            }

            if (_load_qty > 0)
            {
                progress = progress + (_load_qty / pick.need_qty * 100 * (Decimal).3);
            }


            pick.speed_prog = Math.Round(progress, 2);

            return;
        }
    }
}
