using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Globals.Result;
using Newtonsoft.Json;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Utility;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// Special (promotion) prices of an item, by item number or barcode, for a branch; the
    /// price tag requests read item_no, prc, start_date and end_date from its rows.
    /// </summary>
    public class q_pm_spec_price_request : base_request, IRequest
    {
        public string item_no { get; set; }

        public string barcode { get; set; }

        public string branch_no { get; set; }

        public string Execute()
        {
            return JsonConvert.SerializeObject(Realize());
        }

        public TigerResult<DataTable> Realize()
        {
            string sql = @"SELECT p.* FROM pm_spec_price p
WHERE (@item_no = '' OR p.item_no = @item_no)
  AND (@barcode = '' OR p.item_no IN (SELECT item_no FROM ba_item WHERE barcode = @barcode))
  AND (@branch_no = '' OR p.branch_no = @branch_no)";
            var parameters = new List<SqlParameter>
            {
                Utility.Utility.CreateDbParameter("@item_no", item_no ?? ""),
                Utility.Utility.CreateDbParameter("@barcode", barcode ?? ""),
                Utility.Utility.CreateDbParameter("@branch_no", branch_no ?? "")
            };
            return DataService.GetDataForSql<DataTable>(dbHelper, sql, parameters.ToArray());
        }

        public string RequestName()
        {
            return "q_pm_spec_price";
        }
    }
}
