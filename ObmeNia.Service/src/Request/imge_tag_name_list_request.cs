/*
 * Returns, as JSON, the distinct tag names in FY_TEMPLATE_INNER, limited to rows whose serial_no
 * equals the tag_name property when that property is set.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Utility;

namespace ObmeNia.Service.Request
{
    public class imge_tag_name_list_request : base_request, IRequest
    {
        public string tag_name { get; set; }

        public string Execute()
        {
            var sql = "select distinct tag_name from FY_TEMPLATE_INNER ";
            if (!string.IsNullOrEmpty(tag_name))
            {
                // Single quotes are doubled so the value stays inside the SQL literal; for
                // example, O'K becomes 'O''K'.
                sql = sql + string.Format(" where serial_no='{0}'", tag_name.Replace("'", "''"));
            }

            return JsonConvert.SerializeObject(DataService.GetDataForSql<System.Data.DataTable>(dbHelper, sql));
        }

        public string RequestName()
        {
            return "GET_TAG_NAME_LIST";
        }
    }
}
