/*
 * Runs a paged sheet-master query and returns the result as a JSON string. Execute reads an
 * optional date range and approve flag from the JSON in extend, then builds an exec statement for
 * query_sheet_master with single quotes doubled. It maps the first returned table to a row list
 * and passes the single value of the second table to the total calculation. Failures are logged
 * and returned as a Result false object.
 */
using Globals.Result;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Collections.Generic;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Tool;
using ObmeNia.Service.Utility;

namespace ObmeNia.Service.Request
{
    public class query_sheet_master_request : base_achieve_request, IRequest
    {
        public string extend { get; set; }
        public string sheet_type;
        public string search;
        public string approve_flag;
        public string branch_no;
        private DateTime bigen_date { get; set; }
        public DateTime end_date { get; set; }
        public string order_status { get; set; }

        public string Execute()
        {
            string _return = null;
            try
            {
                extend_patam _extend_patam = JsonTools.DeserializeJsonToObject<extend_patam>(this.extend);
                if (_extend_patam != null)
                {
                    // The stored range changes only when both dates are present. The end date is
                    // stretched to the last second of its day, so an end of midnight becomes
                    // 23:59:59 of that same day.
                    if (_extend_patam.start_date != null && _extend_patam.end_date != null)
                    {
                        bigen_date = _extend_patam.start_date.Value;
                        DateTime t = _extend_patam.end_date.Value;
                        end_date = t.AddDays(1).AddSeconds(-1);
                    }
                    if (!string.IsNullOrEmpty(_extend_patam.approve_flag))
                    {
                        approve_flag = _extend_patam.approve_flag;
                    }
                }
                string sqlString = "exec query_sheet_master "
                  + "  @sheet_type = '" + Quote(sheet_type.ToString()) + "'"
                  + " ,@branch_no = '" + Quote(branch_no) + "'"
                  + " ,@search = '" + Quote(search == null ? null : search.Trim()) + "'"
                  + " ,@approve_flag = '" + (string.IsNullOrEmpty(approve_flag) ? "-1" : Quote(approve_flag)) + "'"
                  + " ,@order_status = '" + Quote(order_status) + "' "
                  + " ,@page = '" + page + "'"
                  + " ,@pageSize = '" + pageSize + "'"
                  + " ,@oper_id = '" + Quote(oper_id) + "'"
                  + " ,@start_date = '" + bigen_date + "'"
                  + " ,@end_date = '" + end_date + "'";
                TigerResult<DataSet> result = DataService.ExecuteDataSet(dbHelper, sqlString, null);
                if (result.Result)
                {
                    // Table 0 is turned into the typed list by serializing it to JSON and
                    // deserializing it again, so columns match properties by name.
                    TigerResult<List<query_sheet_master>> results = new TigerResult<List<query_sheet_master>>(JsonConvert.DeserializeObject<List<query_sheet_master>>(JsonConvert.SerializeObject(result.Data.Tables[0])));
                    // Table 1 must hold at least one row whose first cell parses as an int, or
                    // this throws and the catch path answers.
                    results.Total = Utility.Utility.GetTotal(page, pageSize, int.Parse(result.Data.Tables[1].Rows[0][0].ToString()));
                    _return = JsonConvert.SerializeObject(results);
                }
                else
                {
                    Logs.Error("query_sheet_master_request", sqlString + result.ErrMessage);
                    // This builds the same error shape as the catch block below.
                    _return = "{" + string.Format("\"Result\":false,\"ErrMessage\":\"{0}\"", result.ErrMessage) + "}";
                }
            }
            catch (Exception e)
            {
                Logs.Error("query_sheet_master_request", sheet_type.ToString() + e.Message);
                _return = "{" + string.Format("\"Result\":false,\"ErrMessage\":\"{0}\"", e.Message) + "}";
            }

            return _return;
        }

        public string RequestName()
        {
            return "query_sheet_master_request";
        }

        /// <summary>
        /// Null stays null, which the concatenation renders as an empty value between the quotes.
        /// </summary>
        private static string Quote(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }

    /// <summary>
    /// Holds the optional fields read from the extend JSON.
    /// </summary>
    public class extend_patam
    {
        public DateTime? start_date { get; set; }
        public DateTime? end_date { get; set; }

        public string approve_flag { get; set; }
    }
}
