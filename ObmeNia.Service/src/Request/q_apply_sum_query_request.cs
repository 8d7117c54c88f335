/*
 * Builds and runs a filtered, paged summary query over application records and returns it as JSON,
 * with each summary row carrying its matching detail rows. getdata assembles one WHERE fragment
 * from the optional filter properties and the operator's branch rights. It sends a single SQL
 * batch (paged select, detail select, counts) and maps result tables 0 and 1 onto ApplySum and
 * ApplySumDetaill lists. GetDetailSql builds the detail select against the per-call table name
 * that getdata creates. GetPrintConditionText turns the filter codes into display names for a
 * printed header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Ixdenex.DataAccessEx;
using Ixdenex.DataAccessEx.Common;
using ObmeNia.Service.Models;
using ObmeNia.Service.Utility;
using ObmeNia.Service.Tool;
using Newtonsoft.Json;
using Globals.Result;
using ObmeNia.Service.InterFace;
using System.Data.Common;
using System.Data;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// Request object whose filter properties are set before Execute; oper_id, page, pageSize,
    /// totalCount and dbHelper come from the base class.
    /// </summary>
    public class q_apply_sum_query_request : base_achieve_request, IRequest
    {
        public string branch_no
        {
            get; set;
        }

        public string order_status
        {
            get; set;
        }

        public string search {
            get; set;
        }

        public string sup_no
        {
            get; set;
        }

        public string class_no
        {
            get; set;
        }

        public string brand_no
        {
            get; set;
        }

        /// <summary>
        /// Only the first 10 characters are used as the day in the main filter; a shorter non-empty
        /// value makes Substring throw, which getdata's catch turns into a service_systemerr
        /// result.
        /// </summary>
        public string start_date
        {
            get; set;
        }

        public string end_date
        {
            get; set;
        }

        /// <summary>
        /// Always returns JSON, including for failures, because getdata reports errors inside the
        /// TigerResult instead of throwing.
        /// </summary>
        public string Execute()
        {
            object value = getdata();
            return JsonConvert.SerializeObject(value);
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <returns></returns>
        public TigerResult<List<ApplySum>> getdata()
        {
            try
            {
                // The Ticks suffix gives each call its own table name; the same name is reused by
                // the follow-up selects and by GetDetailSql, so all of them must use this one
                // variable.
                string tb = "tb_apply_sum" + DateTime.Now.Ticks;
                string tbName = @"tb_apply_sum";
                string tbWhere = @"";

                // Each filter appends " and ..." only when its property is non-empty, so an unset
                // filter places no restriction and all filters are combined with AND.
                if (!string.IsNullOrEmpty(sup_no))
                {
                    tbWhere = tbWhere + string.Format(" and supplier_no = '{0}'", SqlValue(sup_no));
                }
                if (!string.IsNullOrEmpty(class_no))
                {
                    tbWhere = tbWhere + string.Format(" and class_no = '{0}'", SqlValue(class_no));
                }
                if (!string.IsNullOrEmpty(brand_no))
                {
                    tbWhere = tbWhere + string.Format(" and brand_no = '{0}'", SqlValue(brand_no));
                }
                if (!string.IsNullOrEmpty(search))
                {
                    tbWhere = tbWhere + string.Format(" and item_no like '%{0}%'", SqlValue(search));
                }
                if (!string.IsNullOrEmpty(start_date))
                {
                    // The start day gets a midnight time and the end day gets the last second of
                    // the day, so both boundary days are included in full.
                    tbWhere = tbWhere + string.Format(" and apply_date >='{0}' ", SqlValue(start_date.Substring(0, 10)) + " 00:00:00");
                }
                if (!string.IsNullOrEmpty(end_date))
                {
                    tbWhere = tbWhere + string.Format(" and apply_date <='{0}' ", SqlValue(end_date.Substring(0, 10)) + " 23:59:59");
                }
                // AND binds tighter than OR in SQL, so a row passes if it is rule_branch 1 in one
                // of the operator's branches, or if the operator is either special account; with
                // no oper_id this whole check is skipped.
                if (!string.IsNullOrEmpty(oper_id))
                {
                    tbWhere = tbWhere + " and (" +
                              "rule_branch = 1 and apply_branch in (select branch_no from tb_employee_branch where employee_id = '" + SqlValue(oper_id)+"') " +
                              "or '"+SqlValue(oper_id)+"' = '"+ SystemController.EmployeeAccount + "' " +
                              "or '" + SqlValue(oper_id) + "' = '" + SystemController.AdminAccount + "' " +
                              ")";
                }

                if (!string.IsNullOrEmpty(branch_no))
                {
                    tbWhere = tbWhere + " and branch_no ='" + SqlValue(branch_no) + "'";
                }


                if (!string.IsNullOrEmpty(order_status))
                {
                    tbWhere = tbWhere + " and status = '"+SqlValue(order_status)+"'";
                }

                string tbOrder = @" apply_date desc";

                // Split on '&' yields one element here, since the string contains no '&'.
                string tbRelation = " 910001=910002" + tb;

                string tbField = @"*";

                string groupBy = "";

                // Filled by SqlTextSelect.ToString through its out parameter and then passed with
                // the batch; filter values are quoted inline rather than sent as parameters.
                List<DbParameter> sqlParameters = new List<DbParameter>();

                var textSelect = new SqlTextSelect(DatabaseType.MSSQL, tbName, tbWhere, tbField, groupBy, tbOrder, tbRelation.Split('&'), pageSize, page);
                string select_sql = textSelect.ToString(out sqlParameters);


                // The statements run as one batch, and ExecuteDataSet returns one table per result
                // set in this order, which is what the fixed table indices below depend on.
                select_sql += " select * from " + tb;                
                select_sql += " select " + GetDetailSql(tb);               
                select_sql += " select count(*) as [rowcount] from "+tb;
                select_sql += " select " + Utility.Utility.GetCountSql(tbName, tbWhere, tbField, pageSize);

                var dataResult = DataService.ExecuteDataSet(dbHelper, select_sql, sqlParameters.ToArray());

                if (dataResult.Result == false)
                {
                    return new TigerResult<List<ApplySum>>(false, dataResult.ErrMessage)
                    {
                        ErrKey = dataResult.ErrKey
                    };
                }

                // Rows go through JSON so that column names map onto model properties by name.
                string sls = JsonConvert.SerializeObject(dataResult.Data.Tables[0]);
                string dtsls = JsonConvert.SerializeObject(dataResult.Data.Tables[1]);

                List<ApplySum> lslist = JsonConvert.DeserializeObject<List<ApplySum>>(sls);
                List<ApplySumDetaill> lsProps = JsonConvert.DeserializeObject<List<ApplySumDetaill>>(dtsls);

                // When the detail table yields no list, the summary rows are returned with their
                // detail arrays left unset.
                if(lsProps != null)
                {
                    foreach (var item in lslist)
                    {
                        // Matches details to a summary row by item_no alone, sorted by branch then
                        // newest work_date first; a row with no match gets an empty array.
                        item.ApplySumDetaills = lsProps.Where(o => o.item_no == item.item_no).OrderBy(o => o.branch_no).ThenByDescending(o => o.work_date).ToArray();
                    }
                }

                // Falls back to the number of returned rows, and uses the rowcount column of table
                // 2 when the batch produced more than two tables.
                totalCount = lslist.Count();
                if(dataResult.Data.Tables.Count > 2)
                {
                    totalCount = Convert.ToInt32(dataResult.Data.Tables[2].Rows[0]["rowcount"]);
                }

                var listResult = new TigerResult<List<ApplySum>>(lslist);
                listResult.Total = Utility.Utility.GetTotal(page, pageSize, totalCount);
                return listResult;
            }
            catch (Exception e)
            {
                Logs.Error("申请单汇总表", e.Message);
                return new TigerResult<List<ApplySum>>(false, e.Message)
                {
                    ErrKey = "service_systemerr"
                };
            }
        }

        /// <summary>
        /// 查最新折扣
        /// </summary>
        /// <returns></returns>
        private string GetDetailSql(string tb)
        {
            // An empty start or end date falls back to a fixed wide bound; the end value is cut to
            // its first 10 characters while the start value is used as given.
            string sql = string.Format("select t.item_no,t.branch_no,t.work_status,t.work_date,t.is_use,t.d_rate from tb_apply_detail t where t.apply_sheet = {2}.sheet_no and t.item_no = {2}.item_no and t.work_date >= '{0}' and t.work_date <= '{1}'",
                string.IsNullOrEmpty(start_date) ? "1900-01-01" : SqlValue(start_date),
                string.IsNullOrEmpty(end_date) ? "9999-12-31" : SqlValue(end_date.Substring(0, 10)),
                tb);

            // Added even when oper_id is empty; SqlValue then returns null, which concatenates as
            // an empty quoted string.
            sql += " and (" +
                   "rule_branch = 1 and apply_branch in (select branch_no from tb_employee_branch where employee_id = '" + SqlValue(oper_id) + "') " +
                   "or '" + SqlValue(oper_id) + "' = '" + SystemController.EmployeeAccount + "' " +
                   "or '" + SqlValue(oper_id) + "' = '" + SystemController.AdminAccount + "' " +
                   ")";

            if (!string.IsNullOrEmpty(sup_no))
            {
                sql += string.Format(" and supplier_no = '{0}'", SqlValue(sup_no));
            }
            if (!string.IsNullOrEmpty(class_no))
            {
                sql += string.Format(" and class_no = '{0}'", SqlValue(class_no));
            }
            if (!string.IsNullOrEmpty(brand_no))
            {
                sql += string.Format(" and brand_no = '{0}'", SqlValue(brand_no));
            }
            if (!string.IsNullOrEmpty(branch_no))
            {
                sql += " and branch_no ='" + SqlValue(branch_no) + "'";
            }
            if (!string.IsNullOrEmpty(order_status))
            {
                sql += " and status = '" + SqlValue(order_status) + "'";
            }
            if (!string.IsNullOrEmpty(search))
            {
                sql += string.Format(" and item_no like '%{0}%'", SqlValue(search));
            }

            // Newest work_date first with one row kept, so only the latest detail per summary row
            // is returned.
            sql += " order by work_date desc limit 1";

            return sql;
        }

        /// <summary>
        /// 查询打印条件的文字
        /// </summary>
        /// <returns></returns>
        public apply_sum_print_condition_text GetPrintConditionText(apply_sum_print_condition apply_sum_print_condition)
        {

            apply_sum_print_condition_text apply_sum_print_condition_text = new apply_sum_print_condition_text();

            if (!string.IsNullOrEmpty(apply_sum_print_condition.branch_no)
                || !string.IsNullOrEmpty(apply_sum_print_condition.sup_no)
                || !string.IsNullOrEmpty(apply_sum_print_condition.class_no)
                || !string.IsNullOrEmpty(apply_sum_print_condition.brand_no))
            {
                // SqlValue(null) inside the interpolation gives an empty string, so unset codes
                // are passed as '' to the procedure.
                string sql = $"call proc_get_print_condition_text_for_apply_sum('{SqlValue(apply_sum_print_condition.branch_no)}',"
                    + $" '{SqlValue(apply_sum_print_condition.sup_no)}', '{SqlValue(apply_sum_print_condition.class_no)}', '{SqlValue(apply_sum_print_condition.brand_no)}')";

                var data = DataService.GetDataForSql<apply_sum_print_condition_text>(dbHelper, sql);

                // When the lookup returns nothing, the blank object is kept and the fallbacks
                // below fill it.
                if (data != null && data.Data != null)
                    apply_sum_print_condition_text = data.Data;
            }

            // For each code, no code means "全部" (all); a code whose name was not found shows the
            // raw code.
            if (string.IsNullOrEmpty(apply_sum_print_condition.branch_no))
            {
                apply_sum_print_condition_text.branch_name = "全部";
            }
            else if (string.IsNullOrEmpty(apply_sum_print_condition_text.branch_name))
            {
                apply_sum_print_condition_text.branch_name = apply_sum_print_condition.branch_no;
            }

            if (string.IsNullOrEmpty(apply_sum_print_condition.sup_no))
            {
                apply_sum_print_condition_text.sup_name = "全部";
            }
            else if (string.IsNullOrEmpty(apply_sum_print_condition_text.sup_name))
            {
                apply_sum_print_condition_text.sup_name = apply_sum_print_condition.sup_no;
            }

            if (string.IsNullOrEmpty(apply_sum_print_condition.class_no))
            {
                apply_sum_print_condition_text.class_name = "全部";
            }
            else if (string.IsNullOrEmpty(apply_sum_print_condition_text.class_name))
            {
                apply_sum_print_condition_text.class_name = apply_sum_print_condition.class_no;
            }

            if (string.IsNullOrEmpty(apply_sum_print_condition.brand_no))
            {
                apply_sum_print_condition_text.brand_name = "全部";
            }
            else if (string.IsNullOrEmpty(apply_sum_print_condition_text.brand_name))
            {
                apply_sum_print_condition_text.brand_name = apply_sum_print_condition.brand_no;
            }

            apply_sum_print_condition_text.start_date = apply_sum_print_condition.start_date;
            apply_sum_print_condition_text.end_date = apply_sum_print_condition.end_date;

            // Status "2" prints as "是" and any other non-empty value as "否"; an empty status
            // leaves the field as it came back.
            if (!string.IsNullOrEmpty(apply_sum_print_condition.order_status))
            {
                apply_sum_print_condition_text.order_status = apply_sum_print_condition.order_status=="2"?"是":"否";
            }

            return apply_sum_print_condition_text;

        }



        public string RequestName()
        {
            return "申请单汇总表";
        }

        /// <summary>
        /// Escapes for inline SQL by doubling backslashes and single quotes, so O'Neil becomes
        /// O''Neil; null stays null.
        /// </summary>
        private static string SqlValue(string value)
        {
            if (value == null)
                return null;
            return value.Replace("\\", "\\\\").Replace("'", "''");
        }
    }
}
