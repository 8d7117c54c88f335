/*
 * Marks one allotment plan as finished by setting is_end to '1' on the ta_allot_plan row that
 * matches sheet_no and the current oper_id, and returns the outcome as JSON. The update is built
 * only when is_end is "0" and compel is "1"; compel defaults to "1" when it is missing. Both
 * values pass through SqlText before they are placed in the statement text.
 */
using System;
using System.Data.Common;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Utility;
using ObmeNia.Service.Tool;
using Globals.Result;
using Newtonsoft.Json;

namespace ObmeNia.Service.Request
{
    public class ta_allot_plan_end_request : base_request, IRequest
    {
        #region 变量
        /// <summary>
        /// 方案编号
        /// </summary>
        private string _sheet_no;
        public string sheet_no
        {
            get { return _sheet_no; }
            set { _sheet_no = value; }
        }

        /// <summary>
        /// 是否已完成
        /// </summary>
        private string _is_end;
        public string is_end
        {
            get { return _is_end; }
            set { _is_end = value; }
        }

        /// <summary>
        /// 是否强制结束
        /// </summary>
        private string _compel;
        public string compel
        {
            get { return _compel; }
            set { _compel = value; }
        }
        #endregion


        #region 执行处理
        public string Execute()
        {
            string sql;
            try
            {
                // An absent compel behaves as forced, so callers need only send is_end.
                if (String.IsNullOrEmpty(compel))
                {
                    compel = "1";
                }

                sql = "";
                // In any other combination sql stays empty, and that empty text is still handed to
                // ExecuteNonQuery.
                if (is_end == "0" && compel == "1")
                {
                    sql = string.Format("update  dbo.ta_allot_plan set is_end='1' where sheet_no='{0}' and oper_id='{1}'", SqlText(sheet_no), SqlText(oper_id));
                }

                return JsonConvert.SerializeObject(DataService.ExecuteNonQuery(dbHelper, sql));
            }
            catch (Exception er)
            {
                Logs.Error("ta_allot_plan_end_request", er.Message);
                // Builds the failure reply by hand using the same Result and Data member names.
                return "{\"Result\":false,\"Data\":\"" + er.Message + "\"}";
            }
        }
        #endregion

        /// <summary>
        /// Doubles single quotes so the value stays inside its literal, for example a'b becomes
        /// a''b; a null value becomes an empty string through Convert.ToString.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        public string RequestName()
        {
            return "ta_allot_plan_end_request";
        }
    }
}
