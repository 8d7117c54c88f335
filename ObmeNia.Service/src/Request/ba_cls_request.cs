/*
 * Answers a request for a list of item classes as JSON. Execute builds a filter on operator
 * permissions. When both dates are given, it also restricts the classes to those of items found by
 * LatelyPurItems in that range, each with its ancestor prefix at the requested grade. It then
 * queries the data service and wraps the rows as BaClass entries behind a leading catch-all entry.
 * On a failed query, the data service result itself is serialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObmeNia.Service.Tool;
using Globals;
using System.Data;
using ObmeNia.Service.Utility;
using Globals.Result;
using Newtonsoft.Json;
namespace ObmeNia.Service.Request
{
    public class ba_cls_request : base_request, ObmeNia.Service.InterFace.IRequest
    {
        /// <summary>
        /// Both dates must be non-empty for any class restriction to apply; if either is empty, the
        /// date range is ignored.
        /// </summary>
        public string start_date { get; set; }
        public string end_date { get; set; }
        /// <summary>
        /// Number of two-character levels kept from a class code when adding its ancestor, so grade
        /// 1 turns "0102" into "01".
        /// </summary>
        public int grade { get; set; }
        public string item_no { get; set; }
        public string search { get; set; }
        public string branch_no { get; set; }
        public string Execute()
        {
            string sql = "", class_filter = "";
            // Placeholder {1} takes oper_id and {0} takes 4, so the order of the arguments is the
            // reverse of the placeholders.
            sql = string.Format("power_id={1} and sys_key={0} and (menu_code='sch_supply' or menu_code='sch_income_flow' or menu_code='sch_warehouse_flow')",
                4, oper_id);
            class_filter = string.Empty;
            if (!string.IsNullOrEmpty(start_date) && !string.IsNullOrEmpty(end_date))
            {
                DateTime startdate, enddate;

                // Either date failing to parse returns status_code 100 without querying anything.
                if (!DateTime.TryParse(start_date, out startdate))
                {
                    return JsonTools.SerializeObject(new { status = false, status_code = 100, info = "起始日期格式不对" });
                }
                if (!DateTime.TryParse(end_date, out enddate))
                {
                    return JsonTools.SerializeObject(new { status = false, status_code = 100, info = "起始日期格式不对" });
                }
                List<string> class_no_list = new List<string>();
                // The end date is moved to its last millisecond, so a range ending on a given day
                // includes that whole day.
                DataTable items = Utility.Utility.LatelyPurItems(dbHelper, startdate, enddate.AddDays(1).AddMilliseconds(-1), "", branch_no, "", true);
                string item_format = "'{0}'";
                foreach (DataRow row in items.Rows)
                {
                    string class_no = row["class_no"].ToString();
                    // The ancestor code is the first grade*2 characters of the class code, and it
                    // is listed before the code itself.
                    string parent_no = class_no.Substring(0, grade * 2);
                    // Codes are quoted for the SQL list with embedded single quotes doubled, and
                    // Contains keeps each quoted code in the list once.
                    string parent_item = string.Format(item_format, parent_no.Replace("'", "''"));
                    if (!class_no_list.Contains(parent_item))
                    {
                        class_no_list.Add(parent_item);
                    }
                    string class_item = string.Format(item_format, class_no.Replace("'", "''"));
                    if (!class_no_list.Contains(class_item))
                    {
                        class_no_list.Add(class_item);
                    }
                }
                // With no items in range, a single empty code keeps the IN list syntactically
                // valid while matching no real class.
                if (class_no_list.Count == 0)
                {
                    class_no_list.Add(string.Format(item_format, ""));
                }
                class_filter = class_filter + string.Format(" and class_no in ({0})", string.Join(",", class_no_list.ToArray()).TrimEnd(','));
            }
            string suffix = "*";
            TigerResult<DataTable> getcls = DataService.GetDataForSql<DataTable>(dbHelper,
                sql + class_filter + suffix);
            if (getcls.Result)
            {
                List<BaClass> status_msg = new List<BaClass>();
                // The leading entry has an empty class_no and cls_id 0; the rows that follow take
                // their zero-based row index as cls_id.
                status_msg.Add(new BaClass() { class_no = "", cls_id = 0, class_name = "全部" });
                for (int i=0;i< getcls.Data.Rows.Count;++i)
                    status_msg.Add(new  BaClass() { class_no= getcls.Data.Rows[i]["class_no"] as string, class_name = getcls.Data.Rows[i]["class_name"] as string , cls_id= i});
                return JsonConvert.SerializeObject(new TigerResult<List<BaClass>>(status_msg));
            }
            else
            {
                return JsonConvert.SerializeObject(getcls);
            }
        }


        private string GetClsforItem()
        {
            string sql="", result = "";
            // Finds the distinct class codes linked to item_no through class groups whose
            // group_type is 1, with quotes in item_no doubled.
            sql = string.Format(@"select distinct class_no  from t_cls_group_detail a, t_item_cls b
                                where a.cls_id=b.cls_id and a.group_id in
                                (select group_id from t_cls_group where group_type = 1) and b.item_no='{0}'", (item_no ?? "").Replace("'", "''"));
            TigerResult<DataTable> getcls = DataService.GetDataForSql<DataTable>(dbHelper,
             sql);
            if (getcls.Result)
            {
                // Joins the codes into a comma-separated, single-quoted list such as 'A','B'. If
                // the query fails or finds nothing, the result is empty.
                foreach (DataRow re in getcls.Data.Rows)
                {
                    if (result != "")
                    {
                        result += ",";
                    }
                    result += "'" + re["class_no"].ToString() + "'";
                }
            }
            return result;
        }
        public string RequestName()
        {
            return "ba_cls_request";
        }
    }

    /// <summary>
    /// One entry in the serialized class list that Execute returns.
    /// </summary>
    public class BaClass
    {
        public string class_no { get; set; }
        public int cls_id { get; set; }
        public string class_name { get; set; }
    }

}
