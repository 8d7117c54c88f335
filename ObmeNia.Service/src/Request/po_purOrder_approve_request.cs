/*
 * Approves a purchase order by running a stored procedure with the sheet number and approver. It
 * returns the data service result serialized as JSON, or a hand-built JSON error object if
 * anything throws.
 */
using System;
using System.Linq;
using Tiger.Utility;
using Ixdenex.DataAccessEx;
using ObmeNia.Service;
using ObmeNia.Service.Tool;
using ObmeNia.Service.Utility;
using Globals.Result;
using ObmeNia.Service.InterFace;
using Newtonsoft.Json;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 订单确认
    /// </summary>
    public class po_purOrder_approve_request : base_request,IRequest
    {
        /// <summary>Procedure that approves a purchase order (sheet_no, approver).</summary>
        private const string proc_name = "pr_app_sheet_approve";
        public string sheet_no { get; set; }
        public string approve_id { get; set; }//确认人员
        /// <summary>
        /// 订单确认
        /// </summary>
        /// <returns></returns>
         
        public string Execute()
        {
            try
            {
                // The command is plain text rather than parameters. Null values become empty
                // strings and each single quote is doubled, so a sheet_no of PO'1 is sent as
                // 'PO''1'.
                string query = string.Format("{0} '{1}','{2}'", proc_name, (sheet_no ?? "").Replace("'", "''"), (approve_id ?? "").Replace("'", "''"));
                return JsonConvert.SerializeObject(Utility.DataService.ExecuteNonQuery(this.dbHelper, query));
            }
            catch (Exception ex)
            {
                // Only the exception message is logged and echoed back in msg.
                Logs.Error("po_purOrder_approve请求:", ex.Message);
                return string.Concat("{\"success\":false,\"msg\":\"", string.Format("触发异常,请联系管理员！错误信息:{0}", ex.Message), "\"}");//返回错误
            }
        }
        /// <summary>
        /// 执行请求的动作名
        /// </summary>
        /// <returns></returns>
         public string RequestName() { return "po_purOrder_approve"; }
    }
}
