/*
 * Builds an SQL batch that records a pick against ta_package and, on some paths, marks the
 * matching ta_pick_item rows as packaged. It runs the batch with
 * Utility.DataService.ExecuteNonQuery and returns the JSON-serialized result. is_frist_pick and
 * is_reset both default to "1" and choose among inserting a package row, calling the
 * ta_pick_update stored procedure, or updating ta_package directly. SqlText escapes each value
 * before it is spliced into the SQL.
 */
using System;
using ObmeNia.Service.InterFace;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 将新增的ta_pick_item数据更新到package中
    /// </summary>
    public class ta_pick_update_request : base_request, IRequest
    {
      

        /// <summary>
        /// 单号
        /// </summary>
        public string sheet_no { get; set; }
        /// <summary>
        /// 商品
        /// </summary>
        public string item_no { get; set; }
        /// <summary>
        /// 员工ID
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 流水号
        /// </summary>
        public string flow_id { get; set; }
        /// <summary>
        /// 是否是新包
        /// </summary>
        public string is_frist_pick { get; set; }
        /// <summary>
        /// 拣货数量
        /// </summary>
        public string pick_qty { get; set; }
        /// <summary>
        /// 拣货时包号
        /// </summary>
        public string pick_pack { get; set; }
        /// <summary>
        /// 是否恢复
        /// </summary>
        public string is_reset { get; set; }

        public string Execute()
        {
            string strSql = "";
            if (string.IsNullOrEmpty(is_frist_pick))
            {
                is_frist_pick = "1";
            }

            if (string.IsNullOrEmpty(is_reset))
            {
                is_reset = "1";

            }
            // is_frist_pick is tested first, so "0" always inserts a new row keyed by sheet_no and
            // is_reset is ignored. For example, is_frist_pick "0" with is_reset "1" still inserts.
            if (is_frist_pick == "0")
            {
                strSql += string.Format(@" insert  ta_package (PACKAGE_NO,ITEM_NO,PICK_QTY)                      
                            values ('{0}','{1}','{2}')", 
                            SqlText(sheet_no), SqlText(item_no), SqlText(pick_qty));
            }
            else if (is_reset == "1")
            {
                //是恢复
                strSql += string.Format(@" exec ta_pick_update '{0}' ,'{1}','{2}' ", SqlText(flow_id), SqlText(pick_qty), SqlText(pick_pack));
                // This is appended to the same string, so the procedure call and this update reach
                // the database as one batch in a single ExecuteNonQuery call. LIKE '{0}%' is a
                // prefix match, so sheet_no "S001" also matches "S0012". item_no must not be null
                // here, because Trim is called on it.
                strSql += string.Format(@" update ta_pick_item set IS_PACKAGE='1' where SHEET_NO like '{0}%' and ITEM_NO='{1}' ",
                            SqlText(sheet_no), SqlText(item_no.Trim()));
            }
            else
            {
                //非恢复
                if (string.IsNullOrEmpty(pick_pack))
                {
                  
                        pick_pack = "0";
                  
                }
                strSql += string.Format(@" update ta_package set PICK_QTY=isnull(PICK_QTY,0)  where PACKAGE_NO like '{0}%'  ",
                    SqlText(flow_id));
                // Same marking step as the reset path, so both non-insert branches set IS_PACKAGE
                // to '1' for rows whose sheet number starts with sheet_no and whose item equals
                // the trimmed item_no.
                strSql += string.Format(@" update ta_pick_item set IS_PACKAGE='1' where SHEET_NO like '{0}%' and ITEM_NO='{1}' ",
                            SqlText(sheet_no), SqlText(item_no.Trim()));

            }
            return Newtonsoft.Json.JsonConvert.SerializeObject(Utility.DataService.ExecuteNonQuery(dbHelper, strSql));
        }

        public string RequestName()
        {
            return "POST_TA_PICK_UPDATE";
        }

        /// <summary>
        /// Doubles each single quote, for example A'B becomes A''B. Null passes through and is
        /// formatted as an empty literal, so a missing flow_id yields ''.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
