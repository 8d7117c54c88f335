/*
 * Builds one SQL batch from the posted packing fields, runs it through
 * Utility.DataService.ExecuteNonQuery and returns that call's result serialized as JSON. Execute
 * uses is_reset to choose between calling the ta_pick_update_load stored procedure with flow_id,
 * load_qty and load_pack, or updating ta_package rows matched by flow_id. SqlText escapes each
 * value placed in the SQL.
 */
using System;
using ObmeNia.Service.InterFace;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 后车装载完成时调用
    /// </summary>
    public class ta_pick_update_load_request : base_request, IRequest
    {
      

        /// <summary>
        /// 单号
        /// </summary>
        public string sheet_no { get; set; }
        /// <summary>
        /// 员工ID
        /// </summary>
        public string branch_no { get; set; }
        /// <summary>
        /// 流水号
        /// </summary>
        public string flow_id { get; set; }
        /// <summary>
        /// 装载数量
        /// </summary>
        public string load_qty { get; set; }
        /// <summary>
        /// 装载时包号
        /// </summary>
        public string load_pack { get; set; }
        /// <summary>
        /// 是否恢复
        /// </summary>
        public string is_reset { get; set; }

        public string Execute()
        {
            string strSql = "";

            // A null or empty is_reset counts as "1", so callers that omit it get the
            // stored-procedure path. Any other value, such as "0", takes the else branch.
            if (string.IsNullOrEmpty(is_reset))
            {
                is_reset = "1";

            }
            if (is_reset == "1")
            {
                //是恢复
                strSql += string.Format(@" exec ta_pick_update_load '{0}' ,'{1}','{2}' ", SqlText(flow_id), SqlText(load_qty), SqlText(load_pack));
            }
            else
            {
                //非恢复
                if (string.IsNullOrEmpty(load_pack))
                {
                    load_pack = "0";
                }
                strSql += string.Format(@" update ta_package set LOAD_QTY=isnull(LOAD_QTY,0) where PACKAGE_NO like ' {0}%' ", SqlText(flow_id));

            }
            return Newtonsoft.Json.JsonConvert.SerializeObject(Utility.DataService.ExecuteNonQuery(dbHelper, strSql));
        }

        public string RequestName()
        {
            return "POST_TA_PICK_UPDATE_LOAD";
        }

        /// <summary>
        /// Doubles each single quote so a value stays inside its quoted SQL literal, for example
        /// O'Neil becomes O''Neil. Null stays null, and string.Format then writes it as an empty
        /// literal ''.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
