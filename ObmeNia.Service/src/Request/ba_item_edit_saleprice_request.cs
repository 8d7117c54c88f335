/*
 * Changes item sale prices from a request string of "id:price" pairs separated by commas. Execute
 * parses the pairs into a dictionary and stops with a failed TigerResult on the first bad pair. It
 * then builds UPDATE statements from that dictionary and runs them as one begin…end batch through
 * DataService.ExecuteNonQuery, returning the serialized result.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using ObmeNia.Service.Utility;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 商品销售价修改
    /// </summary>
    public class ba_item_edit_saleprice_request : base_request, ObmeNia.Service.InterFace.IRequest
    {
        private string _branch_no;
        /// <summary>
        /// 主页门店号
        /// </summary>
        public string branch_no
        {
            get { return _branch_no; }
            set { _branch_no = value; }
        }

        private string _item_map;
        /// <summary>
        /// 商品销售价
        /// </summary>
        public string item_map
        {
            get { return _item_map; }
            set { _item_map = value; }
        }

        public string Execute()
        {
            if (string.IsNullOrEmpty(item_map))
            {
                return JsonConvert.SerializeObject(new Globals.Result.TigerResult<string>(false, "修改失败"));
            }

            // For example, "A1:12.5,B2:8" becomes the two entries A1→12.5 and B2→8, and each SQL
            // builder then writes one UPDATE per entry.
            string[] arr_item_data = item_map.Split(',');
            if (arr_item_data.Length == 0)
            {
                return JsonConvert.SerializeObject(new Globals.Result.TigerResult<string>(false, "修改失败"));
            }

            Dictionary<string, decimal> dic = new Dictionary<string, decimal>();
            for (int i = 0; i < arr_item_data.Length; i++)
            {
                // Only the first two parts are read, so "A1:5:9" is stored as A1→5. A pair with no
                // colon ends the whole request before any SQL runs.
                string[] arr_item_info = arr_item_data[i].Split(':');
                if (arr_item_info.Length < 2)
                {
                    return JsonConvert.SerializeObject(new Globals.Result.TigerResult<string>(false, "修改失败"));
                }
                string item_map_id = arr_item_info[0];
                decimal sale_price;
                // TryParse uses the current culture, so the decimal separator that is accepted
                // depends on the server settings.
                if (!decimal.TryParse(arr_item_info[1], out sale_price))
                {
                    return JsonConvert.SerializeObject(new Globals.Result.TigerResult<string>(false, string.Format("商品映射Id为{0}的销售价格修改失败", item_map_id)));
                }
                // Dictionary.Add throws ArgumentException when the same id appears twice, so a
                // repeated id fails the request with an exception instead of a TigerResult.
                dic.Add(item_map_id, sale_price);
            }

            // Wrapping the statements in begin…end sends them as one batch in a single
            // ExecuteNonQuery call.
            string sql = string.Format(@"
begin
    {0}
    {1}
end;
", GetFenBu(dic), GetLianSuo(dic), GetDaWangluo(dic), SqlEscape(oper_id), SqlEscape(branch_no));

            return JsonConvert.SerializeObject(DataService.ExecuteNonQuery(dbHelper, sql));
        }

        /// <summary>
        /// 获取分布店铺修改价格的语句
        /// </summary>
        private string GetFenBu(Dictionary<string, decimal> dic)
        {
            StringBuilder sbr = new StringBuilder();
            foreach (var item in dic)
            {
                // Updates this item's price row for the single branch_no shown, and stamps the
                // version, time and operator.
                sbr.AppendLine(string.Format(@"
update item_branch
set sale_price = '{2}', 
       last_ver = f_ba_get_ver(last_ver,sysdate),
       last_time = sysdate,
       last_opera = '{3}'
where branch_no = '{0}' and item_map = '{1}';
", SqlEscape(branch_no), SqlEscape(item.Key), item.Value, SqlEscape(oper_id)));
            }

            return sbr.ToString();
        }

        /// <summary>
        /// 获取连锁上的语句
        /// </summary>
        private string GetLianSuo(Dictionary<string, decimal> dic)
        {
            StringBuilder sbr = new StringBuilder();
            foreach (var item in dic)
            {
                // Writes the new price into sale_price1 of the item_map row, with no branch
                // filter.
                sbr.AppendLine(string.Format(@"
update item_map set sale_price1 = '{1}', 
       last_ver = f_ba_get_ver(last_ver,sysdate),
       last_time = sysdate,
       last_opera = '{2}' where item_map = '{0}';
", SqlEscape(item.Key), item.Value, SqlEscape(oper_id)));
            }

            return sbr.ToString();
        }

        /// <summary>
        /// 获取大网络的sql
        /// </summary>
        private string GetDaWangluo(Dictionary<string, decimal> dic)
        {
            StringBuilder sbr = new StringBuilder();
            foreach (var item in dic)
            {
                sbr.AppendLine(string.Format(@"
update item_branch
set sale_price = '{2}', 
       last_ver = f_ba_get_ver(last_ver,sysdate),
       last_time = sysdate,
       last_opera = '{3}'
where branch_no = '{0}' and item_map = '{1}';
", SqlEscape(branch_no), SqlEscape(item.Key), item.Value, SqlEscape(oper_id)));
            }

            return sbr.ToString();
        }

        private static string SqlEscape(object value)
        {
            // Doubles single quotes so a value cannot end the quoted SQL literal. A null value
            // returns null, which string.Format writes as an empty string.
            return value == null ? null : value.ToString().Replace("'", "''");
        }

        public string RequestName()
        {
            return "ba_item_edit_saleprice";
        }
    }
}
