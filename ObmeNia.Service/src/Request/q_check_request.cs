/*
 * Looks up an item code in one of two tables, chosen by request_type, and returns the query's
 * scalar result as JSON. "ITM" queries icitem and "SIT" queries icitem_sub. When the matching code
 * property is non-empty, a parameterized WHERE clause filters the query. Otherwise the table is
 * queried without a filter. Any other type returns an empty string without touching the database.
 */
using System.Linq;
using System.Collections.Generic;
using System.Linq;

namespace ObmeNia.Service.Request
{
    public class q_check_request : base_request, InterFace.IRequest
    {
        public string request_type { get; set; }
        public string item_no { get; set; }

        public string item_subno { get; set; }

        public bool accurate { get; set; }

        public string Execute()
        {
            string sqlText = string.Empty;
            List<System.Data.SqlClient.SqlParameter> parms = null;
            string rt = request_type;
            parms = new List<System.Data.SqlClient.SqlParameter>();
            // The comparison is exact and case-sensitive, so "itm" falls to the else branch and
            // gets "".
            if (rt == "ITM")
            {
                sqlText = "SELECT item_no FROM icitem";
                if (!string.IsNullOrEmpty(item_no))
                {
                    sqlText += " WHERE item_no=@item_no";
                    parms.Add(Utility.Utility.CreateDbParameter("@item_no", item_no));
                    // This serializes the whole object returned by ExecuteScalar, not only its
                    // Data.
                    return Newtonsoft.Json.JsonConvert.SerializeObject(Utility.DataService.ExecuteScalar(dbHelper, sqlText, parms.ToArray())); 
                }
            }
            else if (rt == "SIT")
            {
                // The first column joins the codes with a comma, so item_no "1001" and sub_item_no
                // "01" yield "1001,01".
                sqlText = "SELECT item_no+','+sub_item_no,item_no FROM icitem_sub";
                if (!string.IsNullOrEmpty(item_subno))
                {
                    sqlText += " WHERE sub_item_no=@item_subno";
                    parms.Add(Utility.Utility.CreateDbParameter("@item_subno", item_subno));
                    return Newtonsoft.Json.JsonConvert.SerializeObject(Utility.DataService.ExecuteScalar(dbHelper, sqlText, parms.ToArray())); 
                }
                    
            }
            else
            {
                return "";
            }

            // This is reached only for ITM or SIT with an empty filter value, so parms is empty
            // and the scalar comes from whichever row the database returns first.
            return Newtonsoft.Json.JsonConvert.SerializeObject(Utility.DataService.ExecuteScalar(dbHelper, sqlText, parms.ToArray()));
        }

        public string RequestName()
        {
            return "q_check_request";
        }
    }
}
