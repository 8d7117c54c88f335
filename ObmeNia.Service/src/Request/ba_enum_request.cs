/*
 * Builds a list of value/text pairs selected by enum_type and returns it as a JSON string. Types
 * 1, 2 and any unlisted number fill a fixed in-memory list, which is wrapped with a Total at the
 * end. Types 3 to 6 serialize a database query result directly. Types 7 and 20 query translated
 * enum descriptions and fall back to an empty list when the query fails with ErrKey "500". Type 20
 * also renumbers the values it returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ObmeNia.Service.Models;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Utility;
namespace ObmeNia.Service.Request
{
    public class ba_enum_request : base_request,IRequest
    {
        private int _enum_type;
        public int enum_type { get { return _enum_type; } set { _enum_type = value; } }
        /// <summary>
        /// 执行
        /// </summary>
        /// <returns></returns>
        public string Execute()
        {
            // Types 7 and 20 never add to this list, so their fallback serializes it empty.
            List<BaEnum> enums = new List<BaEnum>();
            Globals.Result.TigerResult<List<BaEnum>> result;

            switch (enum_type)
            {
                // The fixed lists for types 1, 2 and the default hold the same kinds of entries in
                // different orders, and callers receive them in exactly this order.
                case 1://帐套类型
                    enums = new List<BaEnum>();
                    enums.Add(new BaEnum() { value = "2", text = "套帐" });
                    enums.Add(new BaEnum() { value = "1", text = "系统套帐" });
                    enums.Add(new BaEnum() { value = "500", text = "" });
                    enums.Add(new BaEnum() { value = "2", text = "" });
                    break;
                case 2://套帐类型
                    enums = new List<BaEnum>();
                    enums.Add(new BaEnum() { value = "1", text = "系统套帐" });
                    enums.Add(new BaEnum() { value = "500", text = "" });
                    enums.Add(new BaEnum() { value = "2", text = "套帐" });
                    break;
                case 3://性别
                    // Each query case returns immediately, so only the fixed-list cases reach the
                    // Total at the bottom.
                    return JsonConvert.SerializeObject(DataService.GetDataForSql<List<BaEnum>>(dbHelper, $"SELECT gender_no value ,gender_name text FROM ba_gender where deleted_flag ='N' AND stop_flag='N' ORDER BY gender_no"));
                case 4://注意事项特殊属性
                    return JsonConvert.SerializeObject(DataService.GetDataForSql<List<BaEnum>>(dbHelper, $"SELECT att_code value,att_name text FROM ba_note_att where deleted_flag ='N' AND stop_flag ='N'  ORDER BY att_code "));
                case 5://注意事项应用范围
                    return JsonConvert.SerializeObject(DataService.GetDataForSql<List<BaEnum>>(dbHelper, $"SELECT app_code value,app_name text  FROM ba_note_app where deleted_flag ='N' AND stop_flag ='N'  ORDER BY app_code"));
                case 6://股票仓位
                    return JsonConvert.SerializeObject(DataService.GetDataForSql<List<BaEnum>>(dbHelper, $"SELECT warehouse_type_no value ,warehouse_type_name text from ba_warehouse_type where deleted_flag = 'N' AND use_flag ='Y' "));
                case 7://订单状态
                    // Joins enum descriptions to their Chinese text by language id, and FOR JSON
                    // PATH asks SQL Server to return the rows as JSON.
                    result = DataService.GetDataForSql<List<BaEnum>>(dbHelper, $"SELECT enum_value value,c.language_text text FROM sys_routes_enum_desc e,sys_translate_chinese c WHERE e.menu_code = 802 and e.language_text = c.language_id  order by e.menu_code+e.enum_code FOR JSON PATH");
                    // A failure whose ErrKey is "500" is replaced by a new result wrapping the
                    // empty list, while any other result is serialized as it is.
                    if (!result.Result && result.ErrKey == "500")
                    {
                        return JsonConvert.SerializeObject(new Globals.Result.TigerResult<List<BaEnum>>(enums));
                    }
                    return JsonConvert.SerializeObject(result);
                case 20://采购单状态
                    result = DataService.GetDataForSql<List<BaEnum>>(dbHelper, $"SELECT enum_value value,c.language_text text FROM sys_routes_enum_desc e,sys_translate_chinese c WHERE e.menu_code = 805 and e.language_text = c.language_id  order by e.menu_code+e.enum_code FOR JSON PATH");
                    if (!result.Result && result.ErrKey == "500")
                    {
                        return JsonConvert.SerializeObject(new Globals.Result.TigerResult<List<BaEnum>>(enums));
                    }
                    // A null Data becomes an empty list, so the loop below has something to
                    // iterate and the output carries an empty array.
                    if (result.Data == null)
                    {
                        result.Data = new List<BaEnum>();
                    }
                    // From here the result is marked successful before it is serialized.
                    result.Result = true;
                    // Every value is overwritten with its position, so three rows become "0", "1"
                    // and "2", and enum_value from the query is discarded.
                    int i = 0;
                    foreach (var o in result.Data)
                    {
                        o.value = (i++).ToString();
                    }
                    return JsonConvert.SerializeObject(result);
                default:
                    enums.Add(new BaEnum() { value = "1", text = "系统套帐" });
                    enums.Add(new BaEnum() { value = "500", text = "" });
                    enums.Add(new BaEnum() { value = "2", text = "" });
                    enums.Add(new BaEnum() { value = "2", text = "套帐" });
                    break;
            }
            // The Total is built from the list count (4 for type 1 and the default, 3 for type 2)
            // and two 1s.
            var _result = new Globals.Result.TigerResult<List<BaEnum>>(enums);
            _result.Total = new Globals.Result.Total(enums.Count, 1, 1);
            return JsonConvert.SerializeObject(_result);
        }

        public string RequestName()
        {
            return "获取基础枚举-ba_enum_request";
        }
    }
}
