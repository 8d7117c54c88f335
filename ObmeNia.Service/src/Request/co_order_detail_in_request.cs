using System.Collections.Generic;
using System.Linq;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Utility;
using System.Data.SqlClient;
using Newtonsoft.Json;

namespace ObmeNia.Service.Request
{
    public class co_order_detail_in_request:base_request,IRequest
    {
         /// <summary>
         /// 单号
         /// </summary>
        public string sheet_no { get; set; }
        /// <summary>
        /// 商品
        /// </summary>
        public string item_no { get; set; }
        /// <summary>
        /// 规格
        /// </summary>
        public string pack_unit { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        public string unit_no { get; set; }
        /// <summary>
        /// 单位换算
        /// </summary>
        public string unit_factor { get; set; }
        /// <summary>
        /// 进价
        /// </summary>
        public string in_price { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public string order_qty { get; set; }
        /// <summary>
        /// 金额
        /// </summary>
        public string sub_amt { get; set; }
        public string Execute()
        {
            string sql = "";
            sql += "";
            sql += "";

            var param = new List<SqlParameter>();
            var pis = typeof(co_order_detail_in_request).GetProperties();

            // Every public property, including those inherited from base_request, becomes a
            // parameter named "@" plus the property name, so the SQL must use those exact names.
            foreach (var pi in pis)
            {
                
                // branch_no is skipped because this type has no such value to bind; a property
                // added here is sent as a parameter unless it is skipped too.
                if (pi.Name == "branch_no")
                {
                    continue;
                }
                if (pi.Name == "excluded_field")
                {
                    continue;
                }
                var val = pi.GetValue(this,null);
                // Values are passed as strings as received, so any unit_factor, price or quantity
                // conversion happens in SQL.
                param.Add(Utility.Utility.CreateDbParameter("@" + pi.Name, val));
            }
            // The raw ExecuteNonQuery result is returned as JSON, so callers see its shape rather
            // than a IxdenexResult.
            return JsonConvert.SerializeObject(DataService.ExecuteNonQuery(dbHelper, sql, param.ToArray()));;
        }

        public string RequestName()
        {
            return "co_order_detail_in_request";
        }
    }
}
