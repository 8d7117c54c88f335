/*
 * Builds a call to the stored procedure tp_q_item_realtime_stock from the query type, branch, item
 * number and a barcode list, and returns its rows as JSON. Type "0" passes only the item number,
 * and type "2" passes a comma-framed list of quoted values from search. Any other type leaves both
 * empty. Every argument has its quotes doubled by SqlText before formatting.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Request;
using ObmeNia.Service.Tool;
using Newtonsoft.Json;
using ObmeNia.Service.Utility;

namespace ObmeNia.Service.Request
{
    public class q_item_realtime_stock_request : base_request,IRequest
    {
        public string item_no { get; set; }
        public string branch_no { get; set; }
        public string barcode { get; set; }
        public string search { get; set; }
        public string query_type { get; set; }

        public string Execute()
        {
            string sql = @"
                   exec tp_q_item_realtime_stock '{0}','{1}','{2}','{3}'
            ";
            #region 查询库存
            if (string.IsNullOrEmpty(branch_no))
            {
                branch_no = "";
            }
            string itemno ="";
            string barcode = "";
            StringBuilder sb = new StringBuilder();
            // A query type that is neither "0" nor "2" sends empty item and barcode values.
            if (query_type == "0")
            {
                itemno = item_no;
            }
            else if (query_type == "2") {
                sb.Append(",");
                // Distinct runs before Trim. So "a, b,a" gives "a" and " b", which builds
                // ",'a','b',".
                foreach (var item in search.Split(',').Distinct())
                {
                    sb.AppendFormat("'{0}',", SqlText(item.Trim()));
                }
                barcode = sb.ToString().TrimEnd(new char[] { ',' }) + ",";
            }

            // SqlText doubles the quotes that were already added around each barcode, so the
            // procedure receives ",'a','b',".
            sql = string.Format(sql, SqlText(query_type), SqlText(branch_no), SqlText(itemno), SqlText(barcode));
            try
            {
                return JsonConvert.SerializeObject(DataService.GetDataForSql<DataTable>(dbHelper, sql));
            }
            catch (Exception ex)
            {

                Logs.Error("日志错误", ex.Message);
                // On failure, the error is logged and a fallback string is returned with success
                // "0" and an empty rows array.
                return @"{""success"":""0"",""message"":"+ string.Format(@"日志错误:{0}", ex.Message) +",\"rows\":[]}";
            }
            #endregion

        }

        private static string SqlText(string value)
        {
            // A null value stays null.
            return value == null ? null : value.Replace("'", "''");
        }
  
        public string RequestName()
        {
            return @"q_item_realtime_stock";
        }
    }
 
}
