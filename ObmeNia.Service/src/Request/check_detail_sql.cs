/*
 * Builds SQL text for inserting, updating and deleting check detail rows by filling templates
 * looked up through DataService with this object's property values. Each string value passes
 * through EscapeSql before it is placed into a template. The caller sets the properties, then
 * calls add, update or delete to get the statement text.
 */
using System;
using System.Web;
using ObmeNia.Service.Utility;

namespace ObmeNia.Service.Request
{
    class check_detail_sql
    {
        internal string sheet_no { get; set; }
        internal string item_no { get; set; }
        internal string real_qty { get; set; }
        internal string branch_no { get; set; }
        internal string stock2_qty { get; set; }
        internal string use_2unit_flag { get; set; }
        internal string memo { get; set; }

        internal string add(int line_no, string check_no, bool check_no_flag)
        {
            string check_no_str = string.Empty;

            // When check_no_flag is set, the check-number statement is formatted first and put in
            // front, so the returned text carries both statements.
            if (check_no_flag)
            {
                check_no_str = check_no_str + string.Format(DataService.INSERT_CHECK_NO_DETAIL_SQL.Get("INSERT_CHECK_NO_DETAIL_SQL"), EscapeSql(check_no));
            }

            // Rows whose flag matches the SYC4 value use the template without a second-unit
            // quantity.
            if (use_2unit_flag == DataService.INSERT_CHECK_NO_DETAIL_SQL.Get("SYC4"))
            {
                return string.Format(check_no_str + DataService.INSERT_CHECK_DETAIL_SQL.Get("INSERT_CHECK_DETAIL_SQL"), EscapeSql(sheet_no), line_no, EscapeSql(item_no), EscapeSql(real_qty), EscapeSql(branch_no), EscapeSql(memo));
            }
            else
            {
                // A null or empty stock2_qty becomes 0; any other value must parse as an integer,
                // or Convert.ToInt32 throws.
                return string.Format(check_no_str + DataService.INSERT_CHECK_DETAIL_SQL.Get("INSERT_CHECK_DETAIL_SQL_2"), EscapeSql(sheet_no), line_no, EscapeSql(item_no), EscapeSql(real_qty), EscapeSql(branch_no), string.IsNullOrEmpty(stock2_qty) ? 0 : Convert.ToInt32(stock2_qty), EscapeSql(memo));
            }
        }


        internal string update()
        {
            return string.Format(DataService.UPDATE_CHECK_DETAIL_SQL.Get("UPDATE_CHECK_DETAIL_SQL"), EscapeSql(sheet_no), EscapeSql(item_no), EscapeSql(real_qty));
        }

        internal string delete()
        {
            return string.Format(DataService.UPDATE_CHECK_DETAIL_SQL.Get("DELETE_CHECK_DETAIL_SQL"), EscapeSql(sheet_no), EscapeSql(item_no), EscapeSql(real_qty));
        }

        /// <summary>
        /// Doubles single quotes, so it's becomes it''s; null stays null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
