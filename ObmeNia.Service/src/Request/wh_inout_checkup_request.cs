/*
 * Marks a comma-separated set of wh_inout_flow_transfer rows as checked up and approved, then
 * returns those rows as JSON. Execute runs both updates as one batch through DataService, reads
 * the rows back, and echoes the id list instead when nothing is read; any exception becomes a JSON
 * error object.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Newtonsoft.Json;
using ObmeNia.Service.Tool;
using Globals.Result;
using System.Linq;
using ObmeNia.Service.Utility;
namespace ObmeNia.Service.Request
{
    public class wh_inout_checkup_request : base_request, ObmeNia.Service.InterFace.IRequest
    {
        public string flow_ids { get; set; }
        public string checkup { get; set; }
        public string approve_id { get; set; }

        public string Execute()
        {
            string result = "";
            try
            {
                // CheckSqlValue runs on flow_ids here, before it is inserted unchanged into the
                // later statements, so a bad id list throws into the catch before any SQL
                // executes.
                string sql = string.Format("update wh_inout_flow_transfer set checkup_id={0} where id in ({1})", new object[] { CheckSqlValue(checkup), CheckSqlValue(flow_ids) });
                sql = sql + ";update wh_inout_flow_transfer set approve_id=" + CheckSqlValue(approve_id) + ",approve_stat='07' where id in (" + flow_ids + ")";

                TigerResult<int> rfr = null;
                TigerResult<DataTable> rfrs = null;
                rfr = DataService.ExecuteNonQuery(dbHelper, sql);
                if (!rfr.Result)
                    result = JsonConvert.SerializeObject(rfr);
                else
                {
                    sql = "select * from wh_inout_flow_transfer where id in (" + flow_ids + ")";
                    rfrs = DataService.GetDataForSql<DataTable>(dbHelper, sql);
                    if (rfrs.Result && rfrs.Data.Rows.Count > 0)
                    {
                        rfrs.Tag = checkup;
                        result = JsonConvert.SerializeObject(rfrs);
                    }
                    else
                    {
                        // Fallback when the read-back fails or finds no rows: the ids are split on
                        // commas, so "3,5" gives ["3","5"], tagged with checkup.
                        TigerResult<List<string>> rft = new TigerResult<List<string>>(flow_ids.Split(',').ToList());
                        rft.Tag = checkup;
                        result = JsonConvert.SerializeObject(rft);
                    }
                }
            }
            catch (Exception ex)
            {
                Logs.Error("报告接口wh_inout_checkup_request", ex.Message);
                result = "{\"result\":false,\"tag\":" + string.Format("\"{0}\"", ex.Message) + "}";
            }
            return result;
        }

        /// <summary>
        /// Allows only letters, digits, comma, underscore, dot and space; null or empty passes
        /// through unchanged.
        /// </summary>
        private static string CheckSqlValue(string value)
        {
            if (!string.IsNullOrEmpty(value) && value.Any(ch => !char.IsLetterOrDigit(ch) && ch != ',' && ch != '_' && ch != '.' && ch != ' '))
                throw new ArgumentException("invalid value");
            return value;
        }

        public string RequestName()
        {
            return "wh_inout_checkup_request";
        }
    }
}
