/*
 * Looks up supplier rows by code: Execute trims sup_no, selects id, code and name from supplicert
 * with each single quote doubled, runs the query through DataService on the inherited dbHelper,
 * and returns the result as JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Utility;
using Newtonsoft.Json;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// suppliert信息查询
    /// </summary>
   public class ba_suppliert_query_request:base_request, IRequest
    {
        public string sup_no { get; set; }

        public string Execute()
        {

            // sup_no must be set before Execute, since Trim on a null value throws; trimming first
            // makes " S01 " query as "S01".
            sup_no = sup_no.Trim();

            // Doubling quotes keeps a value like O'Neil inside the SQL literal as O''Neil.
            var sql = string.Format(@"select  id,
                                              sup_no
                                              ,sup_name
from  supplicert 
where sup_no='{0}'", this.sup_no.Replace("'", "''"));
            return JsonConvert.SerializeObject(DataService.GetDataForSql<List<supplicert_info>>(dbHelper, sql));
        }

        public string RequestName()
        {
            return "suppliert信息查询";
        }
    }
}
