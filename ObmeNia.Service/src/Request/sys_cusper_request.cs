/*
 * Reads the telno value from the first row of the sys_cusper table and returns it as a
 * JSON-serialized TigerResult<string>. Execute serializes what Realize builds. Realize queries
 * through DataService using the dbHelper from base_request. RequestName returns the identifier
 * string for this request.
 */
using System.Linq;
using Globals.Result;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Models;
using Newtonsoft.Json;
using System.Data;
using ObmeNia.Service.Utility;

namespace ObmeNia.Service.Request
{
    public class sys_cusper_request : base_request, IRequest
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string Execute()
        {
            return JsonConvert.SerializeObject(Realize());
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TigerResult<string> Realize()
        {
            // limit 0,1 caps the query at one row, so the checks below see either zero rows or one
            // row.
            string sql = @"select telno from sys_cusper limit 0,1";
            TigerResult<System.Data.DataTable> result = DataService.GetDataForSql<System.Data.DataTable>(dbHelper, sql);
            // A failed query or an empty table both produce the same empty-string result as the
            // fallback at the end, not a distinct failure value.
            if (!result.Result || result.Data.Rows.Count == 0)
                return new TigerResult<string>("");

            if (result.Data.Rows.Count == 1)
            {
                // The column value is turned into text with ToString.
                return new TigerResult<string>(result.Data.Rows[0]["telno"].ToString());
            }
            return new TigerResult<string>("");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string RequestName()
        {
            return @"sys_cusper_request";
        }
    }
}
