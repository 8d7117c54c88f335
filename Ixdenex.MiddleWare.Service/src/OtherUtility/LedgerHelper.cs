/*
 * Runs an hourly background job that keeps merchant ledger state in step with a ledger service
 * reached over HTTP, then drives fund-split sheets stored in T_PROCESS_LEDGER through their
 * states. Each run loads tracked merchants, asks the service whether each merchant has its ledger
 * enabled and what its balance is, adds placeholder daily rows for missing days, polls sheets
 * already being processed, and submits pending sheets whose totals the cached balance can cover.
 * Static fields carry state between runs: LedgerTask accumulates merchant records, Merchants
 * caches balances under the "pay_type|mch_id" key, and two volatile flags block overlapping runs
 * and gate the work. Start must be called to create the timer, and Stop disposes it and blocks
 * until any running callback has finished.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using Dapper;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Business.LogService;
using Tiger.Utility.DbAccess;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    /// <summary>
    /// Holds all state in static fields, so every caller shares one timer, one merchant list and
    /// one balance cache per process.
    /// </summary>
    public static class LedgerHelper
    {
        /// <summary>
        /// One tracked merchant row from the merchant query. Instances stay in LedgerTask across
        /// runs, so the flags and dates set on them during one run carry into the next.
        /// </summary>
        class LedgerMerchantInfo
        {
            public string branch_no { get; set; }
            public string pay_type { get; set; }
            public string mch_id { get; set; }
            public string tenant_id { get; set; }
            public DateTime oper_date { get; set; }
            /// <summary>
            /// The callback only ever sets this to true, after the ledger service confirms the
            /// merchant is enabled. Once true, the enable check is skipped and the balance query
            /// and sheet processing apply to the merchant.
            /// </summary>
            public bool ledger_flag { get; set; }
            /// <summary>
            /// Set to true whenever the enable-check response has both a success and a datas key,
            /// whether or not the merchant turned out to be enabled.
            /// </summary>
            public bool ledger_flag_changed { get; set; }
            /// <summary>
            /// Starts at 1970-01-01 through ISNULL in the merchant query and is overwritten from
            /// trade history in each run that finds trade rows. The day after it is the first day
            /// the back-fill inserts.
            /// </summary>
            public DateTime last_ledger_date { get; set; }
        }

        public class MerchantInfo
        {
            public string pay_type { get; set; }
            public string mch_id { get; set; }
            public decimal merchant_balance { get; set; }
        }

        /// <summary>
        /// One row of T_PROCESS_LEDGER. Its property names match the @-parameters of the status
        /// UPDATE statements, so whole lists of these objects are passed to Execute as parameters.
        /// </summary>
        class LedgerMaster
        {
            public string sheet_no { get; set; }
            public string branch_no { get; set; }
            public DateTime fz_day { get; set; }
            public string zb_serial_no { get; set; }
            public string mch_id { get; set; }
            public string pay_type { get; set; }
            public decimal ttl_amount { get; set; }
            public decimal ledger_amount { get; set; }
            /// <summary>
            /// Holds the numeric value of a LedgerState as text, for example "1" for Processing.
            /// The callback rewrites it in memory before the status UPDATE.
            /// </summary>
            public string ledger_status { get; set; }
            /// <summary>
            /// Enum.Parse accepts the numeric text, so "3" gives Success. A number with no matching
            /// member still parses, as an undefined value, and a null status throws.
            /// </summary>
            public LedgerState ledger_status_enum => (LedgerState)Enum.Parse(typeof(LedgerState), this.ledger_status);
            public string ledger_err_info { get; set; }
            public string remark { get; set; }
            public DateTime create_time { get; set; }
            public DateTime ledger_time { get; set; }
        }

        /// <summary>
        /// One sub-merchant share of a sheet. The sub_amount values of a sheet's rows must add up
        /// to the master's ttl_amount before the sheet is submitted.
        /// </summary>
        public class LedgerDetail
        {
            public string sheet_no { get; set; }
            public string sub_mch_id { get; set; }
            public decimal sub_amount { get; set; }
            public decimal ledger_sub_amount { get; set; }
            public string ledger_status { get; set; }
            public DateTime create_time { get; set; }
            public DateTime ledger_time { get; set; }
        }

        /// <summary>
        /// The numeric values are what ledger_status stores and what the service's state field is
        /// parsed into. The sheet query reads only 0, 1 and 5.
        /// </summary>
        public enum LedgerState
        {
            UnKnown = 0,//初始化
            Processing = 1,//处理中
            PartSuccess = 2,//部分成功
            Success = 3,//分账成功
            Failed = 4,//分账失败
            Revoking = 5,//撤销处理中
            RevokedSuccess = 6,//撤销成功
            RevokeFailed = 7//撤销失败
        }

        private static Timer timer;

        /// <summary>
        /// Set at the start of each run and cleared in its finally block. A tick that finds it set
        /// returns at once, so a slow run is not overlapped by the next hourly tick.
        /// </summary>
        private static volatile bool task_runing_flag;
        /// <summary>
        /// Becomes true once LedgerTask holds at least one merchant and is cleared by Stop. It is
        /// only recomputed when the merchant query returns rows, so an empty result keeps the
        /// previous value.
        /// </summary>
        private static volatile bool task_enabled_flag;

        /// <summary>
        /// Merchants tracked across runs, deduplicated on branch, pay type, merchant id and tenant
        /// id. Entries are added here and not removed.
        /// </summary>
        static List<LedgerMerchantInfo> LedgerTask;
        /// <summary>
        /// Last known balance per "pay_type|mch_id" key. It is refreshed from the balance query and
        /// lowered locally when a sheet is accepted for processing.
        /// </summary>
        static Dictionary<string, decimal> Merchants;

        static LedgerHelper()
        {
            LedgerTask = new List<LedgerMerchantInfo>();
            timer = null;
            Merchants = new Dictionary<string, decimal>();
            task_enabled_flag = false;
            task_runing_flag = false;

        }
        /// <summary>
        /// The timer is created on a thread-pool timer, so LedgerCallback runs on pool threads and
        /// not on the caller's thread. If creation fails, the error is logged and no job runs.
        /// </summary>
        public static void Start()
        {
            try
            {
                // The first run comes 5 minutes (300000 ms) after Start, and then one run every
                // hour (3600000 ms).
                timer = new Timer(LedgerCallback, null, 5 * 60 * 1000, 60 * 60 * 1000);
            }
            catch (Exception ex)
            {
                Logger.WriteTOBPLog("账本资金分账失败", "定时任务", "启用定时任务异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// Builds the combined merchant key from pay type and merchant id, for example "A" and
        /// "100" give "A|100". A null argument formats as empty, so a null pay type gives "|100".
        /// The same format is sent to the service as mch_id.
        /// </summary>
        private static string CreateMerchantKey(object pay_type, object mch_id)
        {
            return string.Format("{0}|{1}", pay_type, mch_id);
        }

        /// <summary>
        /// Runs one pass in three phases: load and refresh the merchants, query each merchant's
        /// enable state and balance, then back-fill daily rows and process sheets. Each phase opens
        /// its own connection. Errors outside the per-merchant loop reach the outer catch and end
        /// the pass.
        /// </summary>
        private static void LedgerCallback(object statte)
        {
            /*
             * 检测稿定时任务
             */
            if (!task_runing_flag)
            {
                // The check and the set are two separate steps on a volatile field. They guard
                // against a tick arriving while an earlier pass is still running.
                task_runing_flag = true;
            }
            else
            {
                /*
                 * 上一个任务还在运行中
                 */
                return;
            }

            try
            {
                /*
                 * 获取需要检查的商户及服务商信息
                 */
                using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    // Merges two merchant sets. Rows with mch_type 3 join the master list on
                    // agent_id, and rows with mch_type 1 join it on the merchant id. Only master
                    // rows with LEDGER_FLAG 1 and STATE_FLG 1 contribute oper_date. ISNULL gives
                    // flags of 0 and a date of 1970-01-01 when these are missing.
                    string sql = @"
SELECT 
	AGENT.branch_no,AGENT.pay_type,AGENT.mch_id,MASTER.oper_date,
	ISNULL(AGENT.ledger_flag, 0) AS ledger_flag,
	ISNULL(AGENT.ledger_flag_changed, 0) AS ledger_flag_changed,
    ISNULL(AGENT.last_ledger_date, '1970-01-01') AS last_ledger_date
FROM
(SELECT * 
		FROM dbo.V_BALANCE_MERCHANT_INFO_NEW
		WHERE mch_type =3 AND is_valid =1 AND flag = 1
		AND branch_no = @BRANCH_NO
		AND pay_type = @PAY_TYPE
		AND mch_id = @MCH_ID
 )AGENT
LEFT JOIN 
(SELECT * 
FROM T_BS_MCH_LIST 
WHERE ISNULL(LEDGER_FLAG,0)=1 AND STATE_FLG =1
)MASTER 
ON AGENT.branch_no = MASTER.branch_no and AGENT.mch_id = MASTER.agent_id

UNION ALL

SELECT
	AGENT.branch_no,AGENT.pay_type,AGENT.mch_id,MASTER.oper_date,
	ISNULL(AGENT.ledger_flag, 0) AS ledger_flag,
	ISNULL(AGENT.ledger_flag_changed, 0) AS ledger_flag_changed,
    ISNULL(AGENT.last_ledger_date, '1970-01-01') AS last_ledger_date
FROM 
(SELECT distinct branch_no,pay_type,mch_id
		FROM dbo.V_BALANCE_MERCHANT_INFO_NEW
		WHERE mch_type = 1 AND is_valid = 1 AND flag = 1
		AND branch_no = @BRANCH_NO
		AND pay_type = @PAY_TYPE
		AND mch_id = @MCH_ID
)AGENT 
LEFT JOIN (
SELECT * 
FROM T_BS_MCH_LIST 
WHERE ISNULL(LEDGER_FLAG,0)=1 AND STATE_FLG =1
)MASTER 
ON AGENT.branch_no = MASTER.branch_no and MASTER.mch_id = @MCH_ID
";
                    List<LedgerMerchantInfo> entities = conn.Query<LedgerMerchantInfo>(sql).ToList();
                    if (entities.Count > 0)
                    {
                        entities.ForEach(t =>
                        {
                            string key;
                            key = CreateMerchantKey(t.pay_type, t.mch_id);
                            // A new key starts at a balance of 0. Until a balance query succeeds,
                            // every pending sheet of that merchant fails the balance check further
                            // down and waits.
                            if (!Merchants.ContainsKey(key))
                            {
                                Merchants[key] = 0.0M;
                            }
                            // If a matching entry already exists, the fresh row is dropped and the
                            // existing object is kept, so flags set in earlier runs survive.
                            if (!LedgerTask.Any(t2 => t2.branch_no == t.branch_no && t2.pay_type == t.pay_type && t2.mch_id == t.mch_id && t2.tenant_id == t.tenant_id))
                            {
                                LedgerTask.Add(t);
                            }
                        });
                        task_enabled_flag = LedgerTask.Count > 0;
                    }


                    /*
                     * 获取最新流水日期
                     */
                    if (task_enabled_flag)
                    {
                        List<KeyValuePair<string, DateTime>> dates;
                        // Reads the distinct merchant and date pairs of trade history rows that
                        // have STATE_FLG 1 and oper_type 1. Each pair maps a merchant id to a
                        // trade date.
                        dates = conn.Query<KeyValuePair<string, DateTime>>(@"SELECT
	mch_id,
	oper_date 
FROM TLogDB.dbo.T_TRADE_DETAIL_HIS_BLC 
WHERE STATE_FLG = 1 AND oper_type = 1 
GROUP BY mch_id,oper_date
").ToList();
                        // When the history is empty, every task keeps the last_ledger_date it
                        // already had.
                        if (dates.Count > 0)
                        {
                            foreach (var task in LedgerTask)
                            {
                                KeyValuePair<string, DateTime> _item;
                                DateTime _date, _now;
                                if (dates.Any(t => t.Key == task.mch_id))
                                {
                                    // When a merchant has several dates, the first row returned is
                                    // used. The query has no ORDER BY.
                                    _item = dates.Where(t => t.Key == task.mch_id).First();
                                    _date = _item.Value;
                                }
                                else
                                {
                                    // When a merchant has no trade history, the date is the
                                    // earlier of two days ago and oper_date. For example, if today
                                    // is day 10 then _date is day 8; an oper_date on day 5 gives
                                    // day 5, and an oper_date on day 9 keeps day 8.
                                    _now = DateTime.Now;
                                    _date = _now.AddDays(-2);
                                    if (_date.Date > task.oper_date.Date)
                                    {
                                        _date = task.oper_date;
                                    }
                                }
                                task.last_ledger_date = _date;
                            }
                        }
                    }
                }
                if (task_enabled_flag)
                {
                    string url;
                    foreach (var t in LedgerTask)
                    {
                        try
                        {
                            // The enable check runs only for merchants not yet enabled. Once a
                            // merchant is enabled, later runs go straight to the balance query.
                            if (!t.ledger_flag)
                            {
                                url = string.Format("{0}/query/{1}/{2}", "http://127.0.0.1:7890", t.tenant_id, t.mch_id);
                                // The response body is stored back into url. The request has a
                                // 180-second timeout (180000 ms), and an empty response means the
                                // request failed, so the merchant is skipped for this run.
                                url = HttpHelper.GetHttp(url, false, 180 * 1000);
                                if (string.IsNullOrEmpty(url))
                                {
                                    Logger.WriteTOBPLog("账本资金分账失败", "定时任务", string.Format("账本资金查询失败:{0}|{1}", t.tenant_id, t.mch_id));
                                    continue;
                                }
                                var obj = JsonTools.JavaJsonToObject<Dictionary<string, object>>(url);
                                if (obj.ContainsKey("success") && obj.ContainsKey("datas"))
                                {
                                    // These unboxing casts throw if the values are not booleans.
                                    // The catch below logs the error and the loop moves on to the
                                    // next merchant.
                                    bool s = (bool)obj["success"];
                                    bool flag = (bool)obj["datas"];

                                    t.ledger_flag_changed = true;
                                    if (s && flag)
                                    {
                                        t.ledger_flag = true;
                                    }
                                }
                                else
                                {
                                    Logger.WriteTOBPLog("账本资金分账失败", "定时任务", string.Format("账本资金查询失败:{0}|{1}|{2}", t.tenant_id, t.mch_id, url));
                                }
                            }
                            // The check just above may have set the flag in this same iteration,
                            // so a newly enabled merchant gets its balance in the same run.
                            if (t.ledger_flag)
                            {
                                var url2 = string.Format("{0}/query/balance", "http://127.0.0.1:7890");
                                var query = new Dictionary<string, object>()
                                {
                                    {"tenant_id",t.tenant_id},
                                    {"is_notify",false},
                                    {"branch_no",t.branch_no},
                                    {"mch_id",string.Format("{0}|{1}", t.pay_type, t.mch_id)},
                                };
                                string key;
                                key = CreateMerchantKey(t.pay_type, t.mch_id);
                                if (!Merchants.ContainsKey(key))
                                {
                                    continue;
                                }
                                // The body carries the tenant, branch and combined merchant key,
                                // with is_notify set to false.
                                var url2_response = HttpHelper.JsonPostWebRequest(url2, JsonTools.JavaObjectToJson(query), System.Text.Encoding.UTF8, false);
                                if (string.IsNullOrEmpty(url2_response))
                                {
                                    Logger.WriteTOBPLog("账本资金分账失败", "定时任务", string.Format("账本余额查询请求错误:{0}|{1}", t.tenant_id, t.mch_id));
                                    continue;
                                }
                                var obj = JsonTools.JavaJsonToObject<Dictionary<string, object>>(url2_response);
                                if (obj == null)
                                {
                                    Logger.WriteTOBPLog("账本资金分账失败", "定时任务", string.Format("账本商户:{0}|{1} 余额查询响应格式错误:", t.tenant_id, t.mch_id) + url2_response);
                                    continue;
                                }

                                if (obj.ContainsKey("success") && obj.ContainsKey("datas"))
                                {

                                    if ((bool)obj["success"])
                                    {
                                        // The datas value is serialized and parsed again so that
                                        // whatever object the parser produced becomes a plain
                                        // dictionary.
                                        var dt = JsonTools.JavaJsonToObject<Dictionary<string, object>>(JsonTools.JavaObjectToJson(obj["datas"]));
                                        if (dt != null && dt.ContainsKey("balance") && dt.ContainsKey("flag"))
                                        {
                                            var oper_date = dt["balance"].ToString();
                                            // The value under flag is unboxed as decimal and
                                            // becomes the cached balance. A value boxed as another
                                            // numeric type makes the cast throw, and the catch
                                            // below logs it.
                                            var amount = (decimal)dt["flag"];
                                            /*
                                             * 更新余额
                                             */
                                            Merchants[key] = amount;
                                        }
                                    }
                                    else
                                    {
                                        Logger.WriteTOBPLog("账本资金分账失败", "定时任务", string.Format("账本商户:{0}|{1} 余额查询失败:{2}", t.tenant_id, t.mch_id, url2_response));
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Catching here keeps one merchant's failure from stopping the balance
                            // refresh of the others.
                            Logger.WriteTOBPLog("账本资金分账失败", "定时任务", "账本资金获取异常：" + ex.ToString());
                        }
                        finally
                        {
                            // Runs after each merchant, including those left through continue,
                            // which spaces out the requests by 100 ms.
                            System.Threading.Thread.Sleep(100);
                        }
                    }
                    /*
                     * 生成账本记录
                     */
                    var now_time = DateTime.Now;
                    // Back-fill is needed only when some enabled merchant's last_ledger_date is
                    // before yesterday. With today as day 10, a last date of day 7 qualifies and a
                    // last date of day 9 does not.
                    if (LedgerTask.Any(t => t.ledger_flag && t.last_ledger_date.Date < now_time.AddDays(-1).Date))
                    {
                        var last_time = now_time.AddDays(-1);
                        using (IDbConnection connection = GlobalHelper._Global.GetDBHelper().GetConnection())
                        {
                            string check_sql;
                            // Inserts a placeholder sheet with zero amounts and status '0', which
                            // is UnKnown.
                            check_sql = @"
INSERT INTO T_PROCESS_LEDGER(sheet_no,branch_no,fz_day,zb_serial_no,mch_id,pay_type,ttl_amount,ledger_amount,ledger_status,ledger_err_info,remark,create_time,ledger_time)
VALUES(@SHEET_NO,@BRANCH_NO,@FZ_DAY,'','',@PAY_TYPE,0.0,0.0,'0',@LEDGER_ERR_INFO,'账本启用变化的情况',CONVERT(DATETIME, @CREATEION_TIME, 120),CONVERT(DATETIME, @LEDGER_TIME, 120))
";
                            // Every enabled merchant is visited. For one that is already current,
                            // check_date starts after last_time and the while loop adds nothing.
                            foreach (var item in LedgerTask.Where(t => t.ledger_flag))
                            {
                                DateTime check_date = item.last_ledger_date.AddDays(1);
                                // The comparison includes the time of day. With a last date of day
                                // 7 at 10:00 and now at day 10 09:00, last_time is day 9 09:00:
                                // day 8 10:00 is inserted, and day 9 10:00 is later than
                                // last_time, so the loop stops.
                                while (check_date <= last_time)
                                {
                                    connection.Execute(check_sql, new
                                    {
                                        BRANCH_NO = item.branch_no,
                                        FZ_DAY = check_date
                                    });
                                    Thread.Sleep(100);
                                    check_date = check_date.AddDays(1);
                                }
                                Thread.Sleep(100);
                            }
                        }


                    }

                    // These start empty, so the checks below work when no sheet or detail rows are
                    // found.
                    List<LedgerMaster> masters;
                    Dictionary<string, List<LedgerDetail>> details;
                    masters = new List<LedgerMaster>();
                    details = new Dictionary<string, List<LedgerDetail>>();
                    using (IDbConnection conn = GlobalHelper._Global.GetDBHelper().GetConnection())
                    {
                        /*
                         * 一个小时检查一次：待处理、处理中、撤销处理中
                         */
                        string msql = @"select * from T_PROCESS_LEDGER where ledger_status in @LEDGER_STATUS";
                        // Dapper expands the list into an IN clause. The values cover UnKnown,
                        // Processing and Revoking.
                        masters = conn.Query<LedgerMaster>(msql, new { LEDGER_STATUS = new List<string>() { "0", "1", "5" } }).ToList();
                        // Details are loaded only for UnKnown sheets, because only those are
                        // submitted in this pass.
                        var shetNos = masters.Where(t => t.ledger_status_enum == LedgerState.UnKnown).Select(t => t.sheet_no).ToList();
                        if (shetNos.Count() > 0)
                        {
                            string dsql = @"select * from T_PROCESS_LEDGER_DETAIL where sheet_no in @SHEET_NO";
                            // Groups the detail rows by sheet. A sheet with no detail rows gets no
                            // entry, and the submit loop skips it.
                            details = conn.Query<LedgerDetail>(dsql, new { SHEET_NO = shetNos }).ToLookup(t => t.sheet_no).ToDictionary(t => t.Key, t => t.ToList());
                        }
                    }
                    if (masters.Count > 0)
                    {
                        // Processing sheets are polled oldest fz_day first.
                        var mlist = masters.Where(t => t.ledger_status_enum == LedgerState.Processing).ToList().OrderBy(t => t.fz_day).ToList();
                        if (mlist.Count > 0)
                        {
                            string check_url = string.Format("{0}/process/query", "http://127.0.0.1:7890");
                            foreach (var item in mlist)
                            {
                                // A sheet whose merchant is not tracked or not enabled is skipped
                                // and stays Processing until a later run.
                                LedgerMerchantInfo ft = LedgerTask.Where(t => t.mch_id == item.mch_id && t.pay_type == item.pay_type && t.branch_no == item.branch_no).FirstOrDefault();
                                if (ft == null)
                                {
                                    continue;
                                }
                                if (!ft.ledger_flag)
                                {
                                    continue;
                                }
                                // The sheet's zb_serial_no is sent as tenant_id, and the sheet
                                // number as ledger_record_no.
                                var query = new Dictionary<string, object>()
                                {
                                    {"tenant_id",item.zb_serial_no},
                                    {"is_notify",false},
                                    {"branch_no",item.branch_no},
                                    {"ledger_record_no",item.sheet_no},
                                    {"mch_id",CreateMerchantKey(item.pay_type,item.mch_id)},
                                };
                                var http_response_s = HttpHelper.JsonPostWebRequest(check_url, JsonTools.JavaObjectToJson(query), System.Text.Encoding.UTF8, false);
                                if (string.IsNullOrEmpty(http_response_s))
                                {
                                    Logger.WriteTOBPLog("账本资金分账失败", "定时任务", string.Format("分账进度查询失败:{0}|{1}|{2},响应为空", item.zb_serial_no, item.mch_id, item.sheet_no));
                                    continue;
                                }
                                var http_response = JsonTools.JavaJsonToObject<Dictionary<string, object>>(http_response_s);
                                if (http_response == null)
                                {
                                    Logger.WriteTOBPLog("账本资金分账失败", "定时任务", string.Format("分账进度查询失败:{0}|{1}|{2},响应为:", item.zb_serial_no, item.mch_id, item.sheet_no) + http_response_s);
                                    continue;
                                }
                                if (http_response.ContainsKey("success") && http_response.ContainsKey("datas"))
                                {
                                    if ((bool)http_response["success"])
                                    {
                                        var obj = JsonTools.JavaJsonToObject<Dictionary<string, object>>(JsonTools.JavaObjectToJson(http_response["datas"]));
                                        // branch_balance is not among the checked keys. If it is
                                        // missing or not a decimal, the read throws into the outer
                                        // catch, which ends the pass before the status UPDATE.
                                        if (obj != null && obj.ContainsKey("ledger_record_no") && obj.ContainsKey("state") && obj.ContainsKey("merchant_no"))
                                        {
                                            obj["ledger_record_no"].ToString();
                                            // The state may be a member name or its number. Text
                                            // that matches neither throws into the outer catch.
                                            var state = (LedgerState)Enum.Parse(typeof(LedgerState), obj["state"].ToString());
                                            var merchant_no = obj["merchant_no"].ToString();
                                            var branch_balance = (decimal)obj["branch_balance"];
                                            // A result is applied only when the reported
                                            // merchant_no equals the tracked merchant id.
                                            if (ft.mch_id == merchant_no)
                                            {
                                                // Only Success and Failed change the sheet. Any
                                                // other state leaves it Processing for the next
                                                // hourly poll.
                                                switch (state)
                                                {
                                                    case LedgerState.Success:
                                                        item.ledger_status = ((int)LedgerState.Success).ToString();
                                                        item.ledger_amount = branch_balance;
                                                        break;
                                                    case LedgerState.Failed:
                                                        item.ledger_status = ((int)LedgerState.Failed).ToString();
                                                        item.ledger_err_info = "分账失败";
                                                        Logger.WriteTOBPLog("账本资金分账失败", "定时任务", string.Format("分账处理失败:{0}|{1}|{2},响应:{3}", item.zb_serial_no, item.mch_id, item.sheet_no, http_response_s));
                                                        break;
                                                }
                                            }
                                        }

                                    }
                                    else
                                    {
                                        Logger.WriteTOBPLog("账本资金分账失败", "定时任务", string.Format("分账进度查询失败:{0}|{1}|{2},响应:{3}", item.zb_serial_no, item.mch_id, item.sheet_no, http_response_s));

                                    }
                                }
                                Thread.Sleep(100);
                            }
                            // Only sheets whose status changed in this pass are written. Dapper
                            // runs the UPDATE once for each element of the list.
                            var slist = mlist.Where(t => t.ledger_status_enum != LedgerState.Processing).ToList();
                            if (slist.Count > 0)
                            {
                                // The statement writes only the status and error text columns.
                                var update_status_sql = @"UPDATE T_PROCESS_LEDGER SET ledger_status = @LEDGER_STATUS,ledger_err_info = @LEDGER_ERR_INFO WHERE sheet_no = @SHEET_NO";
                                using (IDbConnection connection = GlobalHelper._Global.GetDBHelper().GetConnection())
                                {
                                    connection.Execute(update_status_sql, slist);
                                }
                            }
                        }
                        // Pending sheets are submitted oldest fz_day first. This matters because
                        // each accepted sheet lowers the cached balance seen by later sheets.
                        var ulist = masters.Where(t => t.ledger_status_enum == LedgerState.UnKnown).OrderBy(t => t.fz_day).ToList();
                        if (ulist.Count > 0)
                        {
                            string do_url = string.Format("{0}/process", "http://127.0.0.1:7890");
                            foreach (var item in ulist)
                            {
                                LedgerMerchantInfo ft;
                                decimal amount, balance;
                                string key;
                                key = CreateMerchantKey(item.pay_type, item.mch_id);
                                balance = 0.0M;
                                // A missing key leaves balance at 0.
                                Merchants.TryGetValue(key, out balance);
                                ft = LedgerTask
                                       .Where(t => t.mch_id == item.mch_id && t.pay_type == item.pay_type && t.branch_no == item.branch_no)
                                       .FirstOrDefault();
                                if (ft == null)
                                {
                                    continue;
                                }
                                if (!ft.ledger_flag)
                                {
                                    continue;
                                }
                                // The cached balance must be strictly greater than the total. A
                                // balance of 100 with a total of 100 is skipped, while 100.01
                                // proceeds. Skipped sheets stay UnKnown and are retried next run.
                                if (balance <= item.ttl_amount)
                                {
                                    continue;
                                }
                                // Sheets with a zero or negative total are not submitted.
                                if (item.ttl_amount <= 0)
                                {
                                    continue;
                                }
                                if (!details.ContainsKey(item.sheet_no))
                                {
                                    continue;
                                }
                                amount = details[item.sheet_no].Sum(t => t.sub_amount);
                                // For example, a total of 50 with details of 20 and 25 (sum 45)
                                // marks the sheet Failed, and the flist UPDATE below stores the
                                // message.
                                if (item.ttl_amount != amount)
                                {
                                    item.ledger_status = ((int)LedgerState.Failed).ToString();
                                    item.ledger_err_info = "分账明细金额与总金额不一致";
                                    Logger.WriteTOBPLog("账本资金分账失败", "定时任务", string.Format("分账处理检查余额异常:{0}|{1}|{2}", item.zb_serial_no, item.mch_id, item.sheet_no));
                                    continue;
                                }
                                List<Dictionary<string, object>> body;
                                body = new List<Dictionary<string, object>>();
                                // Each share is sent with its sub-merchant key built from the
                                // sheet's pay type and its own amount.
                                details[item.sheet_no].ForEach(t =>
                                {
                                    var pt = new Dictionary<string, object>() { { "mch_id", CreateMerchantKey(item.pay_type, t.sub_mch_id) }, { "amount", t.sub_amount } };
                                    body.Add(pt);
                                });
                                Dictionary<string, object> process;
                                process = new Dictionary<string, object>()
                                {
                                    {"tenant_id",item.zb_serial_no},
                                    {"is_notify",false},
                                    {"branch_no",item.branch_no},
                                    {"ledger_record_no",item.sheet_no},
                                    {"mch_id",CreateMerchantKey(item.pay_type,item.mch_id)},
                                    {"amount",item.ttl_amount},
                                    {"remark",string.IsNullOrEmpty(item.remark) ? "资金分账" : item.remark},
                                    {"body",body},
                                };

                                // The request carries the sheet number, the combined merchant key,
                                // the total, the remark and the list of shares.
                                var rj = HttpHelper.JsonPostWebRequest(do_url, JsonTools.JavaObjectToJson(process), System.Text.Encoding.UTF8, false);
                                if (string.IsNullOrEmpty(rj))
                                {
                                    Logger.WriteTOBPLog("账本资金分账失败", "定时任务", string.Format("分账请求响应异常:{0}|{1}|{2},响应为空", item.zb_serial_no, item.mch_id, item.sheet_no));
                                    continue;
                                }
                                var rc = JsonTools.JavaJsonToObject<Dictionary<string, object>>(rj);
                                if (rc == null)
                                {
                                    Logger.WriteTOBPLog("账本资金分账失败", "定时任务", string.Format("分账请求响应异常:{0}|{1}|{2},响应为:", item.zb_serial_no, item.mch_id, item.sheet_no) + rj);
                                    continue;
                                }
                                if (rc.ContainsKey("success") && rc.ContainsKey("datas"))
                                {
                                    if ((bool)rc["success"])
                                    {
                                        var obj = JsonTools.JavaJsonToObject<Dictionary<string, object>>(JsonTools.JavaObjectToJson(rc["datas"]));
                                        if (obj != null && obj.ContainsKey("ledger_record_no") && obj.ContainsKey("state") && obj.ContainsKey("merchant_no"))
                                        {
                                            obj["ledger_record_no"].ToString();
                                            var state = (LedgerState)Enum.Parse(typeof(LedgerState), obj["state"].ToString());
                                            var merchant_no = obj["merchant_no"].ToString();
                                            var branch_balance = (decimal)obj["branch_balance"];
                                            if (ft.mch_id == merchant_no)
                                            {
                                                switch (state)
                                                {
                                                    case LedgerState.Processing:
                                                        item.ledger_status = ((int)LedgerState.Processing).ToString();
                                                        // Lowers the cached balance so later sheets of the
                                                        // same merchant in this pass see less money. With a
                                                        // balance of 300, a sheet of 200 leaves 100, and a
                                                        // following sheet of 150 is then skipped.
                                                        Merchants[key] = balance - item.ttl_amount;
                                                        break;
                                                    case LedgerState.Success:
                                                        item.ledger_status = ((int)LedgerState.Success).ToString();
                                                        break;
                                                    case LedgerState.Failed:
                                                        item.ledger_status = ((int)LedgerState.Failed).ToString();
                                                        item.ledger_err_info = "分账失败";
                                                        Logger.WriteTOBPLog("账本资金分账失败", "定时任务", string.Format("分账处理失败:{0}|{1}|{2},响应:{3}", item.zb_serial_no, item.mch_id, item.sheet_no, rj));
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Logger.WriteTOBPLog("账本资金分账失败", "定时任务", string.Format("分账请求失败:{0}|{1}|{2},响应:{3}", item.zb_serial_no, item.mch_id, item.sheet_no, rj));
                                    }
                                }
                                Thread.Sleep(100);
                            }
                            // Includes sheets accepted, finished or failed by the service and
                            // sheets failed by the detail-sum check. Unchanged sheets are not
                            // written.
                            var flist = ulist.Where(t => t.ledger_status_enum != LedgerState.UnKnown).ToList();
                            if (flist.Count > 0)
                            {
                                var update_status_sql = @"UPDATE T_PROCESS_LEDGER SET ledger_status = @LEDGER_STATUS,ledger_err_info = @LEDGER_ERR_INFO WHERE sheet_no = @SHEET_NO";
                                using (IDbConnection connection = GlobalHelper._Global.GetDBHelper().GetConnection())
                                {
                                    connection.Execute(update_status_sql, flist);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures of the database steps and of the sheet loops, which have no
                // per-item catch, so the rest of the pass is abandoned.
                Logger.WriteTOBPLog("账本资金分账失败", "定时任务", "系统异常:" + ex.ToString());
            }
            finally
            {
                // Cleared even after an exception, so the next hourly tick can run.
                task_runing_flag = false;
            }
        }

        /// <summary>
        /// Dispose with a wait handle signals only after any callback already running has
        /// completed, so Stop can block for as long as a whole pass takes, including HTTP timeouts.
        /// </summary>
        public static void Stop()
        {
            if(timer != null)
            {
                using (ManualResetEvent mre = new ManualResetEvent(false))
                {
                    timer.Dispose(mre);
                    mre.WaitOne();
                }
                timer = null;
            }
            // Cleared after the timer is gone. A later Start must create a new timer, and the flag
            // is set again only after a run finds merchants.
            task_enabled_flag = false;
        }
    }
}
