/*
 * Adds up the gross weight of the stock rows for one item number and one branch, counting only
 * rows with status 1, and returns the total as a serialized TigerResult.
 */
using Globals.Result;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Data.SqlClient;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 获取毛重（同店铺、同款号）
    /// </summary>
    public class gross_weight_request : base_request, InterFace.IRequest
    {
        public string item_no { get; set; }

        public string branch_no { get; set; }

        public string Execute()
        {
            // Both inputs go through SqlText, which doubles single quotes before they are placed
            // inside the quoted literals.
            string sql = $@"SELECT total_price,total_gram,total_gross_weight,total_carat_value,count FROM v_product_storage_transfer where item_no='{SqlText(item_no)}' and branch_no='{SqlText(branch_no)}' and status=1";
            var dt = dbHelper.ExecuteDataTable(sql);
            double result = 0;
            if (dt.Rows != null)
            {
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow item in dt.Rows)
                    {
                        // A value that does not parse, such as the empty text of a database null,
                        // leaves weight at 0 and adds nothing. For example, rows of 2.5, empty and
                        // 1.5 give 4.0.
                        double.TryParse(item["total_gross_weight"].ToString(), out double weight);
                        result += weight;
                    }
                }
            }
            // When no rows match, the result is 0.
            return JsonConvert.SerializeObject(new TigerResult<object>(result));
        }

        /// <summary>
        /// 转义SQL文本中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(string value)
        {
            // For example, O'Neil becomes O''Neil. A null value stays null.
            return value == null ? null : value.Replace("'", "''");
        }

        public string RequestName()
        {
            return "gross_weight";
        }
    }
}
