/*
 * Handles the print_time request by setting last_cmd_time to the database server's getdate() for
 * the print sheet matching sheet_no. It returns the number of affected rows serialized as JSON.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Utility;

namespace ObmeNia.Service.Request
{
    public class print_time_request : base_request, IRequest
    {
        public string sheet_no { get; set; }
        public string Execute()
        {
            string sql;
            var parameters= new List<SqlParameter>();
            sql = "UPDATE btprint.print_sheet SET last_cmd_time=getdate() WHERE sheet_no=@sheet_no";
            // sheet_no goes in as a parameter rather than being spliced into the SQL. When no
            // sheet matches, the count is 0 and the response is "0".
            parameters.Add(Utility.Utility.CreateDbParameter("sheet_no", sheet_no));
            var count = DataService.ExecuteNonQuery(dbHelper, sql, parameters.ToArray());
            return JsonConvert.SerializeObject(count);
        }
        public string RequestName()
        {
            return "print_time";
        }
    }
}
