/*
 * Handles an allot branch-in request: Execute passes the request fields to the stored procedure
 * ProcUpdateAllotBranchInStatus and turns its outcome into a response string. The database helper
 * and operator id come from the base request class. Exceptions inside Execute are caught, so every
 * path ends in a returned string.
 */
using Globals.Result;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Tool;
using ObmeNia.Service.Utility;
namespace ObmeNia.Service.Request
{
    public class allot_branch_in_request : base_achieve_request, IRequest
    {
        public string flow_id { get; set; }

        public string item_no { get; set; }

        public decimal in_qty { get; set; }

        public string diff_memo { get; set; }

        public string action { get; set; }

        public string Execute()
        {
            string responseText = string.Empty;
            try
            {
                List<DbParameter> list = new List<DbParameter>();
                list.Add(Utility.Utility.CreateDbParameter("@flow_id", flow_id));
                list.Add(Utility.Utility.CreateDbParameter("@diff_qty", in_qty));
                list.Add(Utility.Utility.CreateDbParameter("@diff_memo", diff_memo));
                list.Add(Utility.Utility.CreateDbParameter("@action", action));
                list.Add(Utility.Utility.CreateDbParameter("@oper_id", oper_id));
                TigerResult<DataSet> result = DataService.ExecuteProcedureDataSet(dbHelper, "ProcUpdateAllotBranchInStatus", list.ToArray());
                if (result.Result)
                {
                    if (result.Data.Tables.Count > 0 && result.Data.Tables[0].Rows.Count > 0)
                    {
                        // The procedure reports through a retval column in the first row of its
                        // first table; any nonzero value answers with data 2, zero with data 1, so
                        // retval 0 gives TigerResult<int>(1).
                        if (Convert.ToDecimal(result.Data.Tables[0].Rows[0]["retval"]) != 0)
                        {
                            responseText = JsonConvert.SerializeObject(new TigerResult<int>(2));
                        }
                        else
                        {
                            responseText = JsonConvert.SerializeObject(new TigerResult<int>(1));
                        }
                    }
                    else
                    {
                        // The call succeeded but returned no table or no row, so a failed result
                        // with error key 10004 is sent.
                        TigerResult<int> tigerResult = new TigerResult<int>(false, Constant.Kind.SERVICE_AGENT_NODATA);
                        tigerResult.ErrKey = "10004";
                        responseText = JsonConvert.SerializeObject(tigerResult);
                    }
                }
                else
                {
                    // A failed procedure call is passed back by serializing its own result
                    // unchanged.
                    responseText = JsonConvert.SerializeObject(result);
                }
            }
            catch (Exception ex)
            {
                Logs.Error("业务错误", ex.Message);
                // The error is logged and answered with a formatted message built from the
                // exception text rather than a serialized TigerResult.
                responseText = string.Format(Constant.Kind.UNKNOW_EXCPTION, new object[1] { ex.Message }) + Constant.Kind.SERVICE_AGENT_UNKNOW;
            }

            return responseText;
        }

        public string RequestName()
        {
            return "allot_branch_in";
        }
    }
}
