/*
 * Marks a wh_apply sheet as cancelled instead of deleting its row: one update sets the cancel
 * flag, the server's current time and the operator id, and the integer that the data call returns
 * is sent back serialized as JSON.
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
    /// 叫货单删除
    /// </summary>
    public class wh_apply_delete_request : base_request, IRequest
    {
        public string sheet_no { get; set; }
        public string Execute()
        {
            try
            {
                // Single quotes in sheet_no are doubled so the value stays inside the SQL string
                // literal, and a null sheet number becomes an empty string.
                string sql = string.Format("update wh_apply set cancel_flag=1,cancel_date=getdate(),cancel_id=@cancel_id where sheet_no='{0}'", (sheet_no ?? string.Empty).Replace("'", "''"));
                int returnValue = DataService.ExecuteNonQuery(dbHelper, sql, Utility.Utility.CreateDbParameter("@cancel_id", oper_id ?? string.Empty)).Data;

                return JsonConvert.SerializeObject(returnValue);
            }
            catch (Exception ex)
            {
                Logs.Error("wh_apply_delete_request", ex.Message);
                return ResultHelper.ResponseError(string.Format("查询异常：{0}", ex.Message));
            }
        }

        public string RequestName()
        {
            return "request_wh_apply_delete_request";
        }
    }
}
