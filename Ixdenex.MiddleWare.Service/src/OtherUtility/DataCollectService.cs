/*
 * Periodically uploads raw sale-flow rows for whitelisted shops to a remote collection endpoint.
 * Start fetches the device serial number and the shop whitelist once, then loops every ten minutes
 * calling TranDataCollect. The static fields are shared state: GetWhileList fills them, and
 * TranDataCollect reads them. The "TransLastId" system option is the upload checkpoint: rows above
 * it are sent, and it only moves forward after the remote side reports success.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using Ixdenex.MiddleWare.Business;
using Ixdenex.Global;
using Newtonsoft.Json;
using Tiger.Utility.DbAccess;
using Dapper;
using Ixdenex.MobileReport.ClientModels;
using Tiger.Utility;
using Ixdenex.MiddleWare.Models;
using Utility = Tiger.Utility;


namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    public static class DataCollectService
    {
        /// <summary>
        /// Base address of the service that supplies the whitelist.
        /// </summary>
        private static String ocshost;
        private static String dataCollectApiUrl;
        /// <summary>
        /// Comma-separated, single-quoted shop numbers pasted directly into the SQL IN clause in
        /// TranDataCollect.
        /// </summary>
        private static String shopNos;
        private static String serialNo;
        private static DateTime LastGetWhileListTime;
        static DataCollectService()
        {
            ocshost = "";
            dataCollectApiUrl = "";
            LastGetWhileListTime = DateTime.MinValue;
            ocshost = "http://ocs.example";
        }
        private static IDbConnection GetConnection()
        {
            return GlobalHelper._Global.GetDBHelper().GetConnection();
        }
        public static void Start()
        {
            // Standard-store products skip collection entirely.
            if (GlobalHelper._Global._MiddleWareArgs.Product.ProductType == Utility.Product.ProductType.StandardStore)
            {
                return;
            }
            try
            {
                // The whitelist and serial number are loaded only once, before the loop starts.
                GetWhileList(out serialNo);
                while (true)
                {
                    // If there is no whitelist or serial number, the loop ends for good rather
                    // than waiting and retrying.
                    if (string.IsNullOrEmpty(shopNos))
                    {
                        break;
                    }
                    if (string.IsNullOrEmpty(serialNo))
                    {
                        break;
                    }
                    if (string.IsNullOrEmpty(dataCollectApiUrl))
                    {
                        dataCollectApiUrl = "http://datacollect.example";
                    }
                    try
                    {
                        TranDataCollect();
                    }
                    catch (Exception)
                    {
                    }
                    // 600000 ms is ten minutes between upload cycles.
                    System.Threading.Thread.Sleep(600000);
                }
            }
            catch (Exception)
            {

            }
        }

        private static void TranDataCollect()
        {
            string transLastId = "";
            long lastId = 0;
            SaleFlow[] sfraws = null;
            if (string.IsNullOrEmpty(shopNos) || string.IsNullOrEmpty(serialNo))
            {
                return;
            }
            transLastId = GlobalHelper._Global.GetSysOptionValue("TransLastId", "");
            // Uploading only starts once "TransLastId" holds a non-empty value other than "0".
            if (string.IsNullOrEmpty(transLastId))
            {
                return;
            }
            if (transLastId == "0")
            {
                return;
            }
            // If the stored value is not numeric, lastId stays 0 and every row with a positive id
            // qualifies.
            long.TryParse(GlobalHelper._Global.GetSysOptionValue("TransLastId", "1"), out lastId);
            var page = 1;
            var pageSize = 3000;
            using (var con = GetConnection())
            {
                // Placeholders are {0} the shop filter, {1} page and {2} pageSize. With page fixed
                // at 1, the offset is (1 - 1) * 3000 = 0.
                var shopFilter = shopNos != "" ? string.Format(" and shop_no in ({0})", shopNos) : "";
                sfraws = con.Query<SaleFlow>(string.Format(@"select * from v_sale_flow_raw where id > @lastId{0} order by id limit {2} offset ({1} - 1) * {2}",
                shopFilter, page, pageSize, shopFilter, page), new { serialNo, lastId }).ToArray();
            }
            if (sfraws == null || shopNos == "" || sfraws.Length == 0)
            {
                return;
            }
            else
            {


                var array = JsonConvert.SerializeObject(sfraws);
                try
                {
                    var responseJson = JsonTools.JavaJsonToObject<ExecuteResult>(Ixdenex.Global.HttpHelper.PostWebRequest(dataCollectApiUrl, array, Encoding.UTF8, false, "application/json"));
                    if (responseJson != null)
                    {
                        if (responseJson.result == 0)
                        {
                            // The checkpoint moves only after a result of 0. A failed or thrown
                            // post leaves it unchanged, so the same rows are resent next cycle.
                            GlobalHelper._Global.SetSysOptionValue("TransLastId", sfraws.Max(e => e.Id).ToString());
                            // A full page means more rows may remain. The recursive call
                            // re-queries above the new checkpoint, so 7000 pending rows are sent
                            // as batches of 3000, 3000 and 1000.
                            if (sfraws.Length == pageSize)
                            {
                                TranDataCollect();
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        private static string GetWhileList(out string serialNo)
        {

            serialNo = "";
            try
            {
                using (var con = GetConnection())
                {
                    var sql = @"select s_value from pos_sys_option where s_option='serialNo'";
                    // FirstOrDefault gives null when the option row is missing, which makes Start
                    // exit its loop.
                    serialNo = con.Query<string>(sql).FirstOrDefault();
                }
                var requestUrl = string.Format("{0}/ocs_wg/collectWhitelist?serialNo={1}", ocshost, serialNo);
                OcsCollectWhitelistExecuteResult response = JsonTools.JavaJsonToObject<OcsCollectWhitelistExecuteResult>(Ixdenex.Global.HttpHelper.GetHttp(requestUrl, requestUrl.Contains("https"), 5000));
                // A null response throws here, so it also falls through to the catch and the
                // stored whitelist.
                if (response.result == 0)
                {
                    if (response.value != null)
                    {
                        // An empty whitelist leaves shopNos and the stored option untouched.
                        if (response.value.whitelist.Count > 0)
                        {
                            LastGetWhileListTime = DateTime.Now;
                            dataCollectApiUrl = response.value.DataCollectApiUrl;
                            // Doubling embedded quotes keeps each shop number a single SQL
                            // literal, for example O'K becomes 'O''K'. A null shop number becomes
                            // ''.
                            shopNos = string.Join(",", response.value.whitelist.Select(e => string.Format("'{0}'", (e.shop_no ?? "").Replace("'", "''"))).ToArray());
                            GlobalHelper._Global.SetSysOptionValue("whitelist", shopNos);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // If the fetch fails, the last whitelist saved by a successful fetch is used
                // instead.
                shopNos = GlobalHelper._Global.GetSysOptionValue("whitelist", "");

            }

            return shopNos;
        }
    }
    /// <summary>
    /// Both callers treat a result of 0 as success.
    /// </summary>
    class ExecuteResult
    {
        public int result { get; set; }
        public string message { get; set; }
    }
    class OcsCollectWhitelistExecuteResult : ExecuteResult
    {
        public datacollectwhitelistRespon value { get; set; }
    }
}
