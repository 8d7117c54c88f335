/*
 * Records the receipt of a purchase order line by calling a stored procedure with named
 * parameters. Execute first defaults missing gross and car weights to 0.00. When a positive total
 * weight is given, it then derives a net weight and rejects the request if that weight is not
 * positive. get_weight packs the raw weight strings into a text fragment sent as the total_weight
 * parameter, so it must run after the defaults are applied. Any exception, including weight text
 * that cannot be parsed, is logged and turned into a JSON error string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdenex.DataAccessEx;
using ObmeNia.Service.Tool;
using ObmeNia.Service.Utility;
using Globals.Result;
using ObmeNia.Service.InterFace;
using Newtonsoft.Json;
using System.Data.Common;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// 入库/出库单
    /// </summary>
    public class po_purOrder_in_request : base_request,IRequest
    {
        /// <summary>Procedure that takes a purchase order in.</summary>
        private const string proc_name = "pr_app_purorder_in";
        
         public string flow_id { get; set; }
             
        public string  item_no{ get; set; }
        public decimal  in_price{ get; set; }
        public string  in_price_type{ get; set; }
        public decimal  order_qty{ get; set; }
        public string  sheet_no{ get; set; }
        public int  pack_qty{ get; set; }
        public string  gross_weight{ get; set; }
        public string  car_weight{ get; set; }
        public string total_weight{ get; set; }

        /// <summary>
        /// 执行入库/出库
        /// </summary>
        /// <returns></returns>
        public string Execute()
        {
            
            
            try
            {
                // Defaulting here means both weights are always non-empty for the subtraction
                // below and for get_weight.
                if (string.IsNullOrEmpty(gross_weight))
                {
                    gross_weight = "0.00";
                }

                if (string.IsNullOrEmpty(car_weight))
                {
                    car_weight = "0.00";
                }

                // This stays 0 when total_weight is empty or not above zero, and that zero is what
                // gets sent.
                decimal g_weight = 0.00m;

                if (!string.IsNullOrEmpty(total_weight) && Convert.ToDecimal(total_weight) > 0)//总重
                {
                    g_weight = Convert.ToDecimal(total_weight);

                    //轻车重
                    if (!string.IsNullOrEmpty(car_weight))
                    {
                        g_weight -= Convert.ToDecimal(car_weight);
                    }

                    if (!string.IsNullOrEmpty(gross_weight))
                    {
                        // gross_weight is treated as a per-pack weight: a total of 100, car 20,
                        // gross 0.5 and pack_qty 10 give 100 - 20 - 5 = 75.
                        g_weight -= Convert.ToDecimal(gross_weight) * pack_qty;
                    }

                    // A non-positive result returns a failed TigerResult keyed errmsg_noweight
                    // without touching the database.
                    if (g_weight <= 0)
                    {
                        return JsonConvert.SerializeObject(new TigerResult<string>(false, "errmsg_noweight") { ErrKey = "errmsg_noweight" });
                    }
                }


                var get_err = "";
                 

                List<DbParameter> param = new List<DbParameter>();
                param.Add(Utility.Utility.CreateDbParameter("flow_id", this.flow_id));
                // Trim throws on a null item_no; that exception is caught below and reported as an
                // error.
                param.Add(Utility.Utility.CreateDbParameter("item_no", this.item_no.Trim()));
                param.Add(Utility.Utility.CreateDbParameter("order_qty", this.order_qty));
                param.Add(Utility.Utility.CreateDbParameter("in_price", this.in_price));
                param.Add(Utility.Utility.CreateDbParameter("pack_qty", this.pack_qty));
                param.Add(Utility.Utility.CreateDbParameter("sheet_no", this.sheet_no));
                param.Add(Utility.Utility.CreateDbParameter("gross_weight", this.gross_weight));
                // The parameter named car_weight receives the derived net weight, not the
                // car_weight property.
                param.Add(Utility.Utility.CreateDbParameter("car_weight", g_weight));
                param.Add(Utility.Utility.CreateDbParameter("total_weight", this.get_weight()));
                param.Add(Utility.Utility.CreateDbParameter("oper_id", this.oper_id));
                get_err = JsonConvert.SerializeObject(Utility.DataService.ExecuteProcedureNonQuery(this.dbHelper, proc_name, param.ToArray()));
                 
                return get_err;
            }
            catch(Exception ex)
            {
                Logs.Error("po_purOrder_in_请求:", ex.Message);
                return string.Concat("{\"success\":false,\"msg\":\"", string.Format("触发异常,请联系管理员！错误信息:{0}", ex.Message), "\"}");//返回错误
            }

        }

        /// <summary>
        /// Concatenates the non-empty weight strings as quoted key/value pairs, each ending in a
        /// comma. For example, it yields
        /// "gross_weight":"0.5","car_weight":"20","__weight_tool":"100", with the trailing comma
        /// kept.
        /// </summary>
        private string get_weight()
       {
            string get_str = "";
            if (!string.IsNullOrEmpty(gross_weight))
            {
                get_str = string.Concat(get_str, "\"gross_weight\":\"", gross_weight, "\",");
            }
            if (!string.IsNullOrEmpty(car_weight))
            {
                get_str = string.Concat(get_str, "\"car_weight\":\"", car_weight, "\",");
            }
            if (!string.IsNullOrEmpty(total_weight))
            {
                get_str = string.Concat(get_str, "\"__weight_tool\":\"", total_weight, "\",");//计量器
            }
            return get_str;

        }
        /// <summary>
        /// 执行请求的动作名
        /// </summary>
        /// <returns></returns>
         public string RequestName() { return "po_purOrder_in"; }
    }
}
