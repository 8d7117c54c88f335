/*
 * Runs the database command named in Execute against dbHelper with the check number and operator
 * id as parameters, and returns the call's result as JSON text, while RequestName gives a fixed
 * label for the request.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Web;
using ObmeNia.Service.Utility;
using RalriTix;
using System.Data.SqlClient;
using Tiger.Print;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 结算销户
    /// </summary>
    class check_end_request : base_request
    {
        /// <summary>
        /// 支票编号
        /// </summary>
        internal string check_no { get; set; }

        /// <summary>
        /// 执行请求
        /// </summary>
        /// <returns></returns>
        internal string Execute()
        {
            string sql = string.Empty;
            List<SqlParameter> pms;

            sql = "sp_provider_check_end_end";
            
            pms = new List<SqlParameter>();
            // The parameter names @check_no and @oper_id must match those the database command
            // declares.
            pms.Add(Utility.Utility.CreateDbParameter("@check_no", check_no));
            pms.Add(Utility.Utility.CreateDbParameter("@oper_id", oper_id));
            // Whatever ExecuteNonQuery returns is serialized by JsonConvert, so callers receive a
            // JSON string; the result is not checked here.
            return JsonConvert.SerializeObject(DataService.ExecuteNonQuery(dbHelper, sql, pms.ToArray()));
        }

        /// <summary>
        /// 请求名称
        /// </summary>
        /// <returns></returns>
        internal string RequestName()
        {
            // A constant label, independent of check_no or the outcome of Execute.
            return "结算销户";
        }

    }

}
