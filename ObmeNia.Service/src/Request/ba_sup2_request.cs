/*
 * Looks up active, used and audited suppliers as value/text pairs and returns them as JSON.
 * Realize assembles the SQL by appending conditions to a self-join of ba_sup on sup_name.
 * ignore_lately_purchase chooses between a purchase-order existence filter and an income or
 * sales-relation filter. The query runs into a DataTable, and the rows are reduced to one entry
 * per sup_no.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObmeNia.Service.Models;
using ObmeNia.Service.InterFace;
using Newtonsoft.Json;
using ObmeNia.Service.Utility;
using System.Data;

namespace ObmeNia.Service.Request
{
	public class ba_sup2_request : base_request, IRequest
	{
        /// <summary>
        /// 搜索
        /// </summary>
        public string search { get; set; }
        /// <summary>
        /// 供应商编号
        /// </summary>
        public string sup_no { get; set; }
        /// <summary>
        /// 忽略近期是否进货 500 是 800 否
        /// </summary>
        public string ignore_lately_purchase { get; set; }
        public string Execute()
        {
            return JsonConvert.SerializeObject(new Globals.Result.TigerResult<List<BaEnum>>(Realize()));
        }
        private List<BaEnum> Realize()
        {
            string _select_purchase = "";//是否选出进货供应商
            string _purchase_group_by = "";
            // The text column uses sup_short_name unless its length is 0, then sup_name. Matching
            // a on b by name returns every qualifying same-named supplier b for each supplier a.
            string _sql = $@"SELECT b.sup_no value,CASE WHEN char_length(sup_short_name) =0 THEN sup_name else sup_short_name end as text 
            FROM ba_sup a,ba_sup b where a.sup_name = b.sup_name and b.deleted_flag = 'N' AND b.stop_flag = 'N' and b.use_flag ='Y' and b.audit_flag ='Y'";
            if (!string.IsNullOrEmpty(search))//搜索
            {
                // Single quotes are doubled before search is embedded in the SQL literals.
                string _search = search.Replace("'", "''");
                // "500" restricts to suppliers that appear in purchase order details, matching
                // search against short name or number with LIKE.
                if (ignore_lately_purchase == "500")
                {

                    _select_purchase = $"{_sql} and exists(SELECT sup_no FROM sup_purchase_order_detail WHERE sup_no = a.sup_no";

                    if (!string.IsNullOrEmpty(search))
                    {
                        _select_purchase += $" AND (sup_short_name LIKE '%{_search}%' or sup_no like'%{_search}%')";
                    }
                }
                else//查询可作为业绩的账
                {
                    // The other branch keeps suppliers with a positive summed inv_income_qty in
                    // either income table, or those linked in ba_sup_relation_sales whose sales_no
                    // equals search exactly.
                    _select_purchase = $"{_sql} and (a.sup_no in (SELECT sup_no FROM inv_income_dif_detail  group by sup_no having sum(inv_income_qty)>0";
                    _select_purchase += $" union all SELECT sup_no FROM inv_income_detail  group by sup_no having sum(inv_income_qty)>0) or ";
                    _select_purchase += $" exists(SELECT sup_no FROM ba_sup_relation_sales where sup_no = a.sup_no and sales_no = '{_search}') )";
                    // This union is appended after any sup_no condition, when the final text is
                    // concatenated below.
                    _purchase_group_by = " union SELECT sup_no FROM inv_income_detail  group by sup_no having sum(inv_income_qty)>0";
                }
            }
            if (!string.IsNullOrEmpty(sup_no))
            {
                // Adds an exact sup_no condition with its quotes doubled, on top of whichever
                // filter was built.
                _select_purchase += $" and sup_no = '{sup_no.Replace("'", "''")}'";
            }

            var enums = DataService.GetDataForSql<DataTable>(dbHelper, _select_purchase + _purchase_group_by);
            List<BaEnum> enums2 = new List<BaEnum>();
            List<string> enums4 = new List<string>();
            // A failed query leaves enums2 empty, so Execute serializes an empty list.
            if (enums.Result)
            {
                foreach (DataRow rows in enums.Data.Rows)
                {
                    // enums4 records numbers already taken, so of two rows with the same sup_no,
                    // only the first becomes an entry.
                    if (!enums4.Contains(rows["sup_no"].ToString()))
                    {
                        enums4.Add(rows["sup_no"].ToString());
                        enums2.Add(new BaEnum() { value = rows["sup_no"].ToString(), text = rows["text"].ToString() });
                    }
                }
            }
            return enums2;
        }
        public string RequestName()
		{
			return "查询供应商";
		}
	}
}
