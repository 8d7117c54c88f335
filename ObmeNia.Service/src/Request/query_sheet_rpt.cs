/*
 * Counts sheets of one chosen type within a date range and sums the totals and paid amounts of the
 * orders they link to, returning the figures as a JSON result string. Execute widens the end date,
 * builds an aggregate query for the requested sheet table, runs it through DataService and maps
 * the result row onto RptResponse. Unknown sheet types, failed queries and exceptions each come
 * back as a serialized TigerResult with ErrKey "error" instead of throwing.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using Ixdenex.DataAccessEx;
using Newtonsoft.Json;
using ObmeNia.Service.Utility;
using ObmeNia.Service.Tool;
using Globals.Result;
using System.Data.SqlClient;
using TigerPay.Models;

namespace ObmeNia.Service.Request
{
    /// <summary>
    /// Request fields are filled before Execute runs; end_date must be non-null or Execute falls
    /// into its catch block.
    /// </summary>
    public class query_sheet_rpt_request : base_achieve_request, InterFace.IRequest
    {

        /// <summary>
        /// 单据类型
        /// </summary>
        public string sheet_type;

        /// <summary>
        /// 机构ID
        /// </summary>
        public string branch_no;
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? bigen_date;
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? end_date;
        /// <summary>
        /// 执行函数
        /// </summary>
        /// <returns></returns>
        public string Execute()
        {
            string query_sql = "";
            List<SqlParameter> parameters = null;
            TigerResult<DataSet> result = null;
            string resultstr = string.Empty;
            try
            {
                // Moves the end to the last second of its day, so a midnight end date includes
                // that whole day in BETWEEN; a null end_date throws here.
                end_date = end_date.Value.AddDays(1).AddSeconds(-1);
                // isnull turns an empty sum into 0, so a range with no sheets still yields one row
                // of zeros.
                query_sql = "SELECT count(1) [qty],CAST( isnull(sum(os.total_amt), 0) AS decimal(18,4)) [totalAmt], CAST( isnull(sum(os.paid_amt), 0) AS decimal(18, 4)) [paidAmt] FROM ";
                switch (sheet_type)
                {
                    // The left join keeps sheets without a matching order, so they count in qty
                    // but add nothing to the sums.
                    case "todayarrival":
                        query_sql += "arrival_sheet as sdd left join order_sheet as os on sdd.order_sheet_no=os.sheet_no WHERE sdd.sheet_status >=0 AND sdd.sheet_date BETWEEN @bigen_date AND @end_date";
                        break;
                    case "todayoutbill":
                        query_sql += "outbill_sheet as sdd left join order_sheet as os on sdd.order_sheet_no=os.sheet_no WHERE sdd.sheet_status >=0 AND sdd.sheet_date BETWEEN @bigen_date AND @end_date";
                        break;
                    // Sign sheets link through in_sheet_no and need status above 0, unlike the
                    // other two types, which accept 0.
                    case "todaysign":
                        query_sql += "sign_sheet as sdd left join order_sheet as os on sdd.in_sheet_no=os.sheet_no WHERE sdd.sheet_status >0 AND sdd.sheet_date BETWEEN @bigen_date AND @end_date";
                        break;
                    // Any other sheet type, null included, returns an error before any query runs.
                    default:
                        return JsonConvert.SerializeObject(new TigerResult<string>(false, "请求参数错误") { ErrKey = "error" });
                }
                parameters = new List<SqlParameter>();
                parameters.Add(Utility.Utility.CreateDbParameter("@branch_no", branch_no));
                parameters.Add(Utility.Utility.CreateDbParameter("@bigen_date", bigen_date.ToString()));
                parameters.Add(Utility.Utility.CreateDbParameter("@end_date", end_date.ToString()));
                parameters.Add(Utility.Utility.CreateDbParameter("@oper_id", oper_id));
                result = DataService.ExecuteDataSet(dbHelper, query_sql, parameters.ToArray());
                if (result.Result)
                {
                    // The table is serialized and read back so columns map by name onto
                    // RptResponse properties.
                    resultstr = JsonConvert.SerializeObject(new TigerResult<List<RptResponse>>(JsonConvert.DeserializeObject<List<RptResponse>>(JsonConvert.SerializeObject(result.Data.Tables[0]))));
                }
                else
                {
                    // The SQL text is logged with the error to show which sheet type failed.
                    Logs.Error("查询统计失败", query_sql + result.ErrMessage);
                    return JsonConvert.SerializeObject(new TigerResult<string>(false, result.ErrMessage) { ErrKey = "error" });
                }

            }
            catch (Exception e)
            {
                Logs.Error("查询统计出错", sheet_type.ToString() + e.Message);
                resultstr = JsonConvert.SerializeObject(new TigerResult<string>(false, e.Message) { ErrKey = "error" });
            }

            return resultstr;

        }

        /// <summary>
        /// 获取名称
        /// </summary>
        /// <returns></returns>
        public string RequestName()
        {
            return "querysheetrps";
        }
    }

    /// <summary>
    /// Property names match the query's column aliases; renaming either side leaves values at their
    /// defaults.
    /// </summary>
    class RptResponse
    {
        /// <summary>
        /// 订单数
        /// </summary>
        public int qty { get; set; }

        /// <summary>
        /// 总额
        /// </summary>
        public decimal totalAmt { get; set; }

        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal paidAmt { get; set; }
    }
}
