/*
 * Sets the approval flag, approver id and current server time on the wh_in row whose sheet_no
 * matches. It then returns the affected row count serialized as JSON, and any exception is logged
 * and turned into an error response instead.
 */
using System;
using Tiger.Utility;
using Globals;
using Ixdenex.DataAccessEx;
using System.Data.SqlClient;
using ObmeNia.Service.Utility;
using Globals.Result;
using ObmeNia.Service.Tool;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ObmeNia.Service;
using ObmeNia.Service.InterFace;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 入库单复核
    /// </summary>
    public class wh_in_approve_request : base_request, IRequest
    {
        public string sheet_no { get; set; }
        public string approve_id { get; set; }
        public string approve_flag { get; set; }
        public string Execute()
        {
            try
            {
                // A missing flag defaults to 0, and int.Parse then normalizes it, e.g. "01"
                // becomes "1"; non-numeric input throws and is answered by the catch block, so
                // only an integer reaches the unquoted SQL slot.
                approve_flag = (string.IsNullOrEmpty(approve_flag)) ? "0" : approve_flag;
                approve_flag = int.Parse(approve_flag).ToString();
                string sql = string.Format("update wh_in set approve_flag={2} , approve_id='{1}',approve_date=getdate() where sheet_no='{0}'  ", (sheet_no ?? string.Empty).Replace("'", "''"), (approve_id ?? string.Empty).Replace("'", "''"), approve_flag);
                int returnValue = DataService.ExecuteNonQuery(dbHelper, sql).Data;

                return JsonConvert.SerializeObject(returnValue);
            }
            catch (Exception ex)
            {
                Logs.Error("wh_in_approve_request", ex.Message);
                return ResultHelper.ResponseError(string.Format("查询异常：{0}", ex.Message));
            }
        }
        public string RequestName()
        {
            return "request_wh_in_approve_request";
        }
    }
}
