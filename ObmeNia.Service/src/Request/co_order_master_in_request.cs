/*
 * Runs a database write keyed on a newly generated sheet number. It first gets a sheet number with
 * the prefix "IC", then binds every public property except branch_no as a parameter and executes
 * the statement. On success the caller receives the sheet number inside a serialized
 * IxdenexResult; on failure it receives the serialized ExecuteNonQuery result instead.
 */
using System.Collections.Generic;
using System.Linq;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Utility;
using System.Data.SqlClient;
using Newtonsoft.Json;
using Globals.Result;

namespace ObmeNia.Service.Request
{
    public class co_order_master_in_request:base_request,IRequest
    {
        /// <summary>
        /// 日
        /// </summary>
        public string work_date { get; set; }
        /// <summary>
        /// 供应商
        /// </summary>
        public string sup_no { get; set; }
        /// <summary>
        /// 员工
        /// </summary>
        public string order_man { get; set; }
        /// <summary>
        /// 到期日
        /// </summary>
        public string valid_date { get; set; }
        /// <summary>
        /// 分店
        /// </summary>
        public string branch_no { get; set; }
        public string Execute()
        {
            string sql = null;

            Globals.Result.IxdenexResult<string> res = null;

            //生成单号

            var sheetno = ObmeNia.Service.Utility.Utility.GetSheetNo(dbHelper, "IC");
            // An empty sheet number stops here before any database write, returning code "0001"
            // with ErrKey "0002".
            if (sheetno=="")
            {
                res = new IxdenexResult<string>(false, "0001");
                res.ErrKey = "0002";
                return JsonConvert.SerializeObject(res);
            }
            else
            {
                // The success result is built before the write but only returned if tr.Result is
                // true.
                res = new IxdenexResult<string>(true,""){
                      Data=sheetno
                };
            }
            sql = "";
            sql += "";
            sql = sql + "" + sheetno + "";
            //新增
            var param = new List<SqlParameter>();
            // Each public property, including any inherited from base_request, becomes a parameter
            // named "@" plus the property name.
            var pis = typeof(co_order_master_in_request).GetProperties();
            foreach (var pi in pis)
            {
                var val = pi.GetValue(this,null);
                if (pi.Name=="branch_no")
                {
                    continue;
                }
                param.Add(Utility.Utility.CreateDbParameter("@"+pi.Name, val));
            }
            var tr = DataService.ExecuteNonQuery(dbHelper, sql, param.ToArray());
            if (tr.Result)
            {
                return JsonConvert.SerializeObject(res);
            }
            // The response shape differs by outcome, so callers must handle both forms.
            return JsonConvert.SerializeObject(tr);
        }

        public string RequestName()
        {
            return "co_order_master_in_request";
        }
    }
}
