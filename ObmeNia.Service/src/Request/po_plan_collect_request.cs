/*
 * Builds one page of a purchase-plan summary for the current operator and returns it as a JSON
 * string. Execute first replaces start_date and end_date with a window from three days ago to the
 * end of today, and on page 1 runs a job procedure for that window before querying. It then builds
 * a filter from the window, the optional search text and the class and branch limits in the
 * operator's wlwz.asc_person rows, and passes it with count and list procedure names to
 * DataService.GetDataForSql. Item rows for every class on the page are fetched in one GetItms call
 * and attached to their rows by trimmed class_no.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Globals.Result;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Models;
using ObmeNia.Service.Utility;

namespace ObmeNia.Service.Request
{
    using Utility = ObmeNia.Service.Utility.Utility;

    /// <summary>
    /// 接收订购计划汇总
    /// </summary>
    public class po_plan_collect_request : base_achieve_request, IRequest
    {
        /// <summary>
        /// Any value set by the caller is overwritten by getTimeInterval at the start of Execute;
        /// both dates are also passed as parameters to the job and item procedures.
        /// </summary>
        public string start_date { get; set; }
        public string end_date { get; set; }

        /// <summary>
        /// Matched against class name and both branch names in the list filter, and also passed
        /// unchanged to the item procedure as in_search.
        /// </summary>
        public string search { get; set; }
        /// <summary>
        /// 执行
        /// </summary>
        /// <returns></returns>
        public string Execute()
        {
            string proc_name_count = "wlwz.proc_po_plan_collect_count";
            string proc_name_list = "wlwz.proc_po_plan_collect_list";
            string order_by = "PO_PLAN_ORDER_BY";
            // Split on '&' before the call, so with no '&' this becomes a one-element array.
            string page_sizd = "PO_PLAN_FIELDS";
            List<PoPlanCollect> list = new List<PoPlanCollect>();
            string emp_where = string.Empty;
            // Must run before createPoPlan and the date filter, since both read the dates it sets.
            getTimeInterval();
            // Only page 1 runs the job; later pages skip it and only query.
            if (page == 1)
            {
                createPoPlan();
            }
            // With the window set above, this reads "PO_PLAN_DATE_WHERE <day-3> 00:00:00 <today>
            // 23:59:59".
            string where = string.Format("PO_PLAN_DATE_WHERE {0} {1}", start_date, end_date);
            if (!string.IsNullOrEmpty(search))
            {
                // Doubling single quotes keeps the text inside the SQL literal, e.g. a'b becomes
                // a''b.
                string search_text = search.Replace("'", "''");
                where += $" and (y.class_name like '%{search_text}%' or y.header_branch_name like '%{search_text}%' or y.branch_name like '%{search_text}%')";
            }
            where += getClassWhere();
            where += getBranchWhere();
            try
            {
                // page and pageSize come from the base class; the same filter string serves both
                // the count and the list procedure.
                var t_result = DataService.GetDataForSql<List<PoPlanCollect>>(dbHelper, proc_name_count, where, proc_name_list, emp_where, order_by, page_sizd.Split('&'), pageSize, page);
                // list refers to the same List object held by t_result, so setting Items below
                // changes what is serialized at the end.
                list = t_result.Data;

                string unit_no = string.Empty;
                List<string> unit_no_all = new List<string>();
                foreach (var da in list)
                {
                    // Each class code is trimmed and quoted, e.g. "0102 " becomes '0102', to form
                    // the IN list for the item query.
                    unit_no_all.Add($"'{da.class_no.Trim().Replace("'", "''")}'");
                }
                unit_no = string.Join(",", unit_no_all.ToArray()).TrimEnd(',');
                // One call for the whole page instead of one per row; the results are split per
                // row below.
                List<PoPlanCollectItem> allitems = GetItms($"  and o.unit_no in ({unit_no})");
                if (allitems.Count > 0)
                {
                    foreach (var da in list)
                    {
                        da.Items = allitems.Where(item => item.class_no.Trim() == da.class_no.Trim()).ToArray();
                    }
                }

                // Returns the paged result including the Items added above.
                return JsonConvert.SerializeObject(t_result);
            }
            catch (Exception ex)
            {
                // Any exception is logged and turned into a failed TigerResult carrying the
                // exception message and a fixed ErrKey.
                Tool.Logs.Error("ExceptionMessage", ex.Message);
                TigerResult<string> res0 = new TigerResult<string>(false, ex.Message);
                res0.ErrKey = "wwwуш┤ж";
                return JsonConvert.SerializeObject(res0);
            }
        }

        /// <summary>
        /// 采购产品
        /// </summary>
        /// <returns></returns>
        private List<PoPlanCollectItem> GetItms(string cls_where)
        {
            // The procedure is expected to return two tables: item names per plan and class first,
            // and item rows second.
            List<DbParameter> paramCode = new List<DbParameter>();
            paramCode.Add(Utility.CreateDbParameter("in_start_date", start_date));
            paramCode.Add(Utility.CreateDbParameter("in_end_date", end_date));
            paramCode.Add(Utility.CreateDbParameter("in_person_id", oper_id));
            paramCode.Add(Utility.CreateDbParameter("in_cls_where", cls_where));
            paramCode.Add(Utility.CreateDbParameter("in_search", search));
            var results = DataService.ExecuteProcedureDataSet(dbHelper, "wlwz.proc_po_plan_collect_items", paramCode.ToArray());
            if (results.Result)
            {
                DataSet ds = results.Data;
                DataTable clsTable = ds.Tables[0];
                DataTable itmTable = ds.Tables[1];

                // Extra column that receives the joined item names, so it appears in the JSON
                // mapped below.
                itmTable.Columns.Add("purchase_iten", typeof(string));

                foreach (DataRow r1 in itmTable.Rows)
                {
                    string items = "";
                    string plan_code = r1["plan_code"].ToString();
                    string class_no = r1["clspath_code"].ToString();

                    // Picks the name rows with the same plan_code and clspath_code; names are
                    // joined with "/", e.g. A and B give "A/B".
                    foreach(DataRow r2 in clsTable.Select("plan_code='" + plan_code + "' and clspath_code='" + class_no + "'"))
                    {
                        if(items != "")
                        {
                            items += "/";
                        }
                        items += r2["item_name"].ToString();
                    }

                    r1["purchase_iten"] = items;
                }

                // The JSON round trip maps DataTable columns onto PoPlanCollectItem properties by
                // name.
                return JsonConvert.DeserializeObject<List<PoPlanCollectItem>>(JsonConvert.SerializeObject(itmTable));
            }
            // When the procedure reports failure an empty list is returned, so Execute leaves
            // every row's Items unassigned.
            return new List<PoPlanCollectItem>();
        }

        /// <summary>
        /// 获取机构权限
        /// </summary>
        /// <returns></returns>
        private string getBranchWhere()
        {
            // Reads every asc_person row of the operator; each row may carry one branch code.
            var user_sql = "select *from wlwz.asc_person where person_id =" + quotePersonId();
            var u_result = DataService.GetDataForSql<DataTable>(dbHelper, user_sql);
            if (u_result.Result && u_result.Data.Rows.Count > 0)
            {
                string sql = "";
                string headBranch = "";
                string hq_branch = "";
                DataRowCollection rows = u_result.Data.Rows;
                foreach (DataRow row in rows)
                {
                    var special_branch_code = row["special_branch_code"].ToString();
                    // Codes of length 2 limit by header branch, length 4 by branch; codes of any
                    // other length are ignored.
                    switch (special_branch_code.Length)
                    {
                        case 2:
                            if (sql == "")
                            {
                                sql = "y.header_branch_code in (" + special_branch_code;
                            }
                            else
                            {
                                sql += "," + special_branch_code;
                            }
                            break;
                        case 4:
                            if (headBranch == "")
                            {
                                headBranch = "y.branch_code in (" + special_branch_code;
                            }
                            else
                            {
                                headBranch += "," + special_branch_code;
                            }
                            break;
                    }
                }
                if (sql != "")
                {
                    hq_branch = sql + ")";
                }
                if (headBranch != "")
                {
                    // Example: codes 01 and 0102 give "y.header_branch_code in (01) or
                    // y.branch_code in (0102)"; these codes are inserted without quotes.
                    hq_branch += (hq_branch != "" ? " or " : "") + headBranch + ")";
                }
                if (hq_branch != "")
                {
                    return " and (" + hq_branch + ")";
                }
                return "";
            }
            else
            {
                // A failed query or no rows for the operator adds no branch limit.
                return "";
            }
        }

        /// <summary>
        /// Builds the class limit from special_clspath_code: length 2 and 4 codes match that many
        /// leading characters of a.clspath_code, empty codes are skipped and any other length must
        /// match exactly. Example: 01, 0203 and 010203 give " and (SUBSTR(a.clspath_code,0,2) in
        /// ('01') or SUBSTR(a.clspath_code,0,4) in ('0203') or a.clspath_code in ('010203'))".
        /// </summary>
        private string getClassWhere()
        {
            var user_sql = "select *from wlwz.asc_person where person_id =" + quotePersonId();
            var u_result = DataService.GetDataForSql<DataTable>(dbHelper, user_sql);
            // Unlike getBranchWhere there is no row-count check; an empty table simply leaves
            // every group empty and returns "".
            if (u_result.Result)
            {
                string ot_sql = "";
                string inner_sql = "";
                string in_sql = "";
                string out_sql = "";
                foreach (DataRow row in u_result.Data.Rows)
                {
                    var class_code = row["special_clspath_code"].ToString();
                    switch (class_code.Length)
                    {
                        case 2:
                            if (ot_sql == "")
                            {
                                ot_sql = "SUBSTR(a.clspath_code,0,2) in ('" + class_code + "'";
                            }
                            else
                            {
                                ot_sql += ",'" + class_code + "'";
                            }
                            break;
                        case 4:
                            if (inner_sql == "")
                            {
                                inner_sql = "SUBSTR(a.clspath_code,0,4) in ('" + class_code + "'";
                            }
                            else
                            {
                                inner_sql += ",'" + class_code + "'";
                            }
                            break;
                        case 0:
                            break;
                        default:
                            if (in_sql == "")
                            {
                                in_sql = "a.clspath_code in ('" + class_code + "'";
                            }
                            else
                            {
                                in_sql += ",'" + class_code + "'";
                            }
                            break;
                    }
                }
                if (ot_sql != "")
                {
                    out_sql = ot_sql + ")";
                }
                // " or " is added only between groups that are both present, so any subset of the
                // three groups joins correctly.
                if (out_sql != "" && inner_sql != "")
                {
                    out_sql += " or ";
                }
                if (inner_sql != "")
                {
                    out_sql += inner_sql + ")";
                }
                if (out_sql != "" && in_sql != "")
                {
                    out_sql += " or ";
                }
                if (in_sql != "")
                {
                    out_sql += in_sql + ")";
                }
                if (out_sql != "")
                {
                    return " and (" + out_sql + ")";
                }
                return "";
            }
            return "";
        }

        /// <summary>
        /// Runs the job procedure for the current window and operator; its returned result is not
        /// checked, so Execute continues to query regardless.
        /// </summary>
        private void createPoPlan()
        {
            List<DbParameter> paramList = new List<DbParameter>();
            paramList.Add(Utility.CreateDbParameter("in_start_date", start_date));
            paramList.Add(Utility.CreateDbParameter("in_end_date", end_date));
            paramList.Add(Utility.CreateDbParameter("in_person_id", oper_id));
            DataService.ExecuteProcedureDataSet(dbHelper, "wlwz.proc_po_plan_collect_job", paramList.ToArray());
        }

        /// <summary>
        /// Start is midnight three days back and end is the last second of today, so the window
        /// covers four calendar days.
        /// </summary>
        private void getTimeInterval()
        {
            DateTime dateTime;
            dateTime = DateTime.Now;
            dateTime = dateTime.AddDays(-3);
            start_date = dateTime.ToString("yyyy-MM-dd") + " 00:00:00";
            dateTime = DateTime.Now;
            end_date = dateTime.ToString("yyyy-MM-dd") + " 23:59:59";
        }

        public string RequestName()
        {
            return "po_plan_collect_request";
        }

        /// <summary>
        /// Wraps oper_id in single quotes with inner quotes doubled, for the person_id comparison
        /// in both limit queries.
        /// </summary>
        private string quotePersonId()
        {
            return "'" + Convert.ToString(oper_id).Replace("'", "''") + "'";
        }
    }
}
