/*
 * Queries the Trans table in the database named by TradeLog.Default.DataBaseName for amount, state
 * and trade number. It narrows the rows by cashier trade number and by trade number when those are
 * given, and returns the query result as JSON.
 */
using System;
using ObmeNia.Service.Utility;
using ObmeNia.Service.InterFace;

namespace ObmeNia.Service.Request
{
    public class pos_pay_query_request:base_request,IRequest
    {
        public String flow_no { get; set; }
        public String trade_no { get; set; }
        public String Execute()
        {
            // The "where 1=1" lets each optional filter start with " and" whichever filters are
            // present. With both values empty, every row is returned in TradeNo order.
            String strSql = String.Format(@"select Amount,State,TradeNo from [{0}].dbo.Trans where 1=1", TradeLog .Default.DataBaseName);
            if (!String.IsNullOrEmpty(trade_no))
                strSql = strSql + String.Format(@" and CashierTradeNo='{0}'", EscapeSql(trade_no));
            if (!String.IsNullOrEmpty(flow_no))
                strSql = strSql + String.Format(@" and TradeNo='{0}'", EscapeSql(flow_no));
            strSql = strSql + @" order by TradeNo";
            // Serializes the whole result from GetDataForSql as it comes, without checking its
            // Result flag first.
            return  Newtonsoft.Json.JsonConvert.SerializeObject(DataService.GetDataForSql<System.Data.DataTable>(ConnectionSetting.OnlineSourceDB,strSql));
        }
        /// <summary>
        /// Doubles each single quote, so O'Neil becomes O''Neil and stays inside the quoted
        /// literal. Null passes through unchanged.
        /// </summary>
        private static String EscapeSql(String value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        public String RequestName()
        {
            return @"pos_pay_query";
        }
    }
}
