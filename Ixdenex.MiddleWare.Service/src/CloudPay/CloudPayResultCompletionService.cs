/*
 * Finds recently confirmed sales, refunds and payment records in the local POS database that have
 * no row yet in a tracking table, asks a remote pay-statistics service about them, and records the
 * outcome. Run drives the flow. BuildRequest first calls EnsureDb to prepare the
 * _cloud_pay_lacked_gateway_transaction table, then queries the last 48 hours, minus the newest 5
 * minutes, for untracked documents. The batch is posted as JSON to the service's pullOnlinepay
 * endpoint. ProcessResult then writes rows for sheets the service answered and for unanswered
 * sheets older than one hour, and those rows keep the same sheets out of later queries.
 */
using Dapper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Business.CloudPay;

namespace Ixdenex.MiddleWare.Service.CloudPay
{
    /// <summary>
    /// 检查缺失的交易凭证
    /// </summary>
    class CloudPayResultCompletionService
    {
        /// <summary>
        /// Payment direction; the byte base matches the TINYINT direction column, and the query
        /// yields 1 for sales and payments and 2 for refunds.
        /// </summary>
        public enum PayflowCategory : byte {
            //收款
            Pay = 1,

            //退单
            Refund = 2
        }

        /// <summary>
        /// JSON body posted to the service; property names are serialized exactly as written, so
        /// renaming one changes the wire format.
        /// </summary>
        private class TradeNoBatchRequest
        {
            public string tenant_id {
                get; set;
            }

            public string branch_serial_no {
                get; set;
            }

            /// <summary>
            /// Candidate documents from BuildRequest; never empty when a request is built, which
            /// ProcessResult relies on when it takes Min.
            /// </summary>
            public TradeNoRequestOrder[] orderes {
                get; set;
            }
        }

        /// <summary>
        /// One candidate document, filled by Dapper from the query's column names branch_no,
        /// sheet_no, oper_date and direction.
        /// </summary>
        private class TradeNoRequestOrder
        {
            /// <summary>
            /// 单号
            /// </summary>
            public string sheet_no {
                get; set;
            }

            /// <summary>
            /// 单据所属门店
            /// </summary>
            public string branch_no {
                get; set;
            }

            /// <summary>
            /// 收款方向
            /// </summary>
            public PayflowCategory direction {
                get; set;
            }

            /// <summary>
            /// 单据日期
            /// </summary>
            [JsonIgnore]
            public DateTime oper_date {
                // Not sent to the service; kept locally so ProcessResult can age unanswered orders
                // and find the earliest date.
                get; set;
            }
        }

        /// <summary>
        /// Set only after the setup batch succeeds, so a failing setup is tried again by the next
        /// BuildRequest; static, hence shared by all instances in the process.
        /// </summary>
        static bool initlized = false;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void EnsureDb() {
            if (initlized) return;

            // If the table exists, the batch drops its index and deletes all rows, and drops the
            // whole table if that fails; it then creates the table keyed by sheet_no with a
            // descending oper_date index.
            string sql = @"
IF (EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = '_cloud_pay_lacked_gateway_transaction'))
BEGIN TRY 
drop index idx_CloudPayLackedGW_oper_date on [_cloud_pay_lacked_gateway_transaction];
delete from [_cloud_pay_lacked_gateway_transaction];
END TRY
BEGIN CATCH
  drop table [_cloud_pay_lacked_gateway_transaction];
END CATCH

create table [dbo].[_cloud_pay_lacked_gateway_transaction](
[sheet_no] NVARCHAR(50) NOT NULL PRIMARY KEY, --单号
[branch_no] NVARCHAR(50) NOT null, --单据所属门店
[oper_date] DATETIME NOT NULL, --单据日期
[direction] TINYINT NOT NULL, --收款方向
)

CREATE INDEX idx_CloudPayLackedGW_oper_date on [_cloud_pay_lacked_gateway_transaction]([oper_date] DESC);
";
            // Any error is swallowed and leaves initlized false; BuildRequest still runs its query
            // afterwards.
            try {
                using (var pos = new SqlConnection(GlobalHelper._Global.GetConnectionString())) {
                    pos.Execute(sql);
                }
                initlized = true;
            } catch {
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Run(CloudPayTransformUtility utility, string tenant_id, string branch_serial_no) {
            // Null means no candidates or a failed query, so nothing is sent.
            TradeNoBatchRequest request = BuildRequest(tenant_id, branch_serial_no);
            if (request == null) return;
            String txt = JsonConvert.SerializeObject(request);
            string url = $"{utility.PaystatisticsSiteUrl}/api/pullOnlinepay";
            try {
                var respTxt = Ixdenex.Global.HttpHelper.PostWebRequest(url, txt, Encoding.UTF8, false, null);
                // An empty reply leaves every candidate untracked, so the same ones are queried
                // again next run while they stay in the 48-hour window.
                if (string.IsNullOrEmpty(respTxt)) return ;
                // The result maps sheet numbers to values that ProcessResult stores; a reply with
                // succed false is ignored like an empty one.
                var resp = JsonConvert.DeserializeObject<ActionResp<Dictionary<string, string>>>(respTxt);
                if (!resp.succed) return;
                ProcessResult(request, resp.result);
            } catch (Exception ex) {
                Console.WriteLine(ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ProcessResult(TradeNoBatchRequest request, Dictionary<string, string> tradeNoDic) {
            List<TradeNoRequestOrder> lacked = new List<TradeNoRequestOrder>();
            StringBuilder sql = new StringBuilder();
            String tradeNo;

            Int32 index = 0;
            foreach (var order in request.orderes) {
                // Lookup is by sheet number only; the first matched row opens the insert statement
                // and later matches append value tuples.
                if (tradeNoDic.TryGetValue(order.sheet_no, out tradeNo)) {
                    if (index > 0) {
                        sql.Append(",\r\n");
                    }
                    if (index == 0) {
                        sql.Append($"insert into [_cloud_pay_lacked_gateway_transaction]([branch_no],[sheet_no],[oper_date],[direction]) values('{Escape(order.branch_no)}','{Escape(order.sheet_no)}','{Escape(tradeNo)}',1)");
                    } else {
                        sql.Append($"('{Escape(order.branch_no)}','{Escape(order.sheet_no)}','{Escape(tradeNo)}',1)");
                    }
                    index++;
                    continue;
                }
                // Unanswered documents are recorded only once an hour has passed since oper_date;
                // younger ones wait for a later run.
                DateTime d = DateTime.Now;
                TimeSpan interval = d.Subtract(order.oper_date);
                if (interval.TotalHours >= 1) {
                    lacked.Add(order);
                }
            }

            // Min cannot throw here because BuildRequest never returns an empty batch.
            DateTime db_record_point = request.orderes.Min(a => a.oper_date);
            if (sql.Length > 0) {
                // The transaction wraps only the answered rows; the unanswered inserts are
                // appended after the commit.
                sql.Insert(0, "begin tran\r\n");
                sql.Append("\r\ncommit tran\r\n");
            }

            if (lacked.Count > 0) {
                sql.AppendLine();
                sql.Append("\r\ninsert into [_cloud_pay_lacked_gateway_transaction]([branch_no],[sheet_no],[oper_date],[direction]) values");

                index = 0;
                foreach (var order in lacked) {
                    if (index > 0) {
                        sql.Append(",\r\n");
                    }
                    // oper_date is turned into text with DateTime's default formatting for the
                    // current culture.
                    sql.Append($"('{Escape(order.branch_no)}','{Escape(order.sheet_no)}','{order.oper_date}',1)");
                    index++;
                }
            }
            // Nothing is executed when no order was answered and none is over an hour old.
            if (sql.Length > 0) {
                using (var pos = new SqlConnection(GlobalHelper._Global.GetConnectionString())) {
                    pos.Execute(sql.ToString(), new { stamp = db_record_point });
                }
            }
        }

        /// <summary>
        /// Doubles single quotes so values can sit inside T-SQL string literals; a null result
        /// becomes an empty literal, since interpolating null yields an empty string.
        /// </summary>
        private static string Escape(string value) {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 生成请求json
        /// </summary>
        /// <param name="tenant_id"></param>
        /// <param name="branch_serial_no"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private TradeNoBatchRequest BuildRequest(String tenant_id, string branch_serial_no) {
            // Table setup must come before the query, which joins the tracking table.
            EnsureDb();
            DateTime end = DateTime.Now;
            // Example: at 10:00 the window runs from 10:00 two days earlier to 09:55, so the last
            // five minutes are skipped.
            DateTime start = end.AddHours(-48);
            DateTime end_sub5m = end.AddMinutes(-5);

            // Four sources are unioned: confirmed _pos_greta sales (order types 1, 2, 22, 23) and
            // refunds (3, 4, 286), plus accepted _pos_payright records and non-cash _pos_payreight
            // records, both filtered by joins against _pos_greta and _pos_packagelog; each part
            // and the outer query drop documents whose branch_no and sheet_no already appear in
            // the tracking table.
            string sql = @"
select
	o.[branch_no],
	o.[sheet_no],
	o.[oper_date],
	o.[direction]
from (
	--注意：修改以下sql语句时，需要同步修改 Tiger.POSMiddleWare\SyncFromPosCore\Application\LackedTransCompletionTask.cs

	-- box sales
	select g.client_no as branch_no, g.order_no as sheet_no, g.sdate as oper_date, 1 as direction
	from [_pos_greta] g
	left join [_cloud_pay_lacked_gateway_transaction] ee -- 异常表
		on ee.branch_no=g.client_no
		and ee.sheet_no=g.order_no
    left join [_cloud_pay_lacked_gateway_transaction] ex -- 记录已存在，忽略
        on ex.branch_no=g.client_no
        and ex.sheet_no=g.order_no
	where g.affirm_flag=1 
		and g.order_type in (1, 2, 22, 23) --网店订单不属于门店单据, 限额加办(22, 23)无需提取交易单号
		and g.sdate >= @start and g.sdate <= @end_sub5m -- 5分钟内的记录不检查
		and ee.branch_no is null -- 记录已存在，忽略
		and ex.branch_no is null -- 记录已存在，忽略

	union all -- box sales refund
	select g.client_no as branch_no, g.order_no as sheet_no, g.sdate as oper_date, 2 as direction
	from [_pos_greta] g
	left join [_cloud_pay_lacked_gateway_transaction] ee -- 异常表
		on ee.branch_no=g.client_no
		and ee.sheet_no=g.order_no
    left join [_cloud_pay_lacked_gateway_transaction] ex -- 记录已存在，忽略
        on ex.branch_no=g.client_no
        and ex.sheet_no=g.order_no

	where g.affirm_flag=1 
		and g.order_type in (3, 4, 286) --网店订单不属于门店单据, 公司间退单(286)无需提取交易单号
		and g.sdate >= @start and g.sdate <= @end_sub5m
		and ee.branch_no is null -- 记录已存在，忽略
		and ex.branch_no is null -- 记录已存在，忽略

	union all -- box payright
	select pyr.client_no as branch_no, pyr.order_no as sheet_no, pyr.accept_date as oper_date, 1 as direction
	from [_pos_payright] pyr
	--门店便利套餐+多点收银模式会导致数据反向流动
    --比如多点A1为客户办理便利套餐时选择了门店B的在库GDP产品，创建A1-xxx单B1-xxx票据，同时创建B1-xxx单，任何错误都会导致B1-xxx单和A1-xxx单同时存在
    left join [_pos_greta] g
	    on g.client_no = pyr.client_no
         and g.order_type in (1,22)
	     and g.order_no=pyr.order_no
         and g.affirm_flag in (1,2)
	left join [_pos_greta] bz
         on bz.client_no = pyr.client_no
         and bz.order_type in (1,22)
	     and bz.order_no=pyr.order_no
	     and bz.affirm_flag in (0,1,2)
	left join [_pos_packagelog] p --便利服务
	    on p.client_no = pyr.client_no
         and p.order_no=pyr.order_no
         and p.affirm_flag = 1
         and exists(select 1 from  [_pos_post_packages] pk where pk.packname=p.packname and pk.istj = 1 and pk.status = 1) --开通了套餐搭售 
    left join [_cloud_pay_lacked_gateway_transaction] ee -- 异常表
        on ee.branch_no=pyr.client_no
        and ee.sheet_no=pyr.order_no
    left join [_cloud_pay_lacked_gateway_transaction] ex -- 记录已存在，忽略
        on ex.branch_no=pyr.client_no
        and ex.sheet_no=pyr.order_no
	where (((g.order_no is not null and bz.order_no is null) or p.order_no is not null ) and pyr.flag  = 0) -- new post pay
		and pyr.acc_state=1
		and pyr.accept_date >= @start and pyr.accept_date <= @end_sub5m
		and ee.branch_no is null -- 记录已存在，忽略
		and ex.branch_no is null -- 记录已存在，忽略
	
	union all -- box payright refund
	select payreight.client_no as branch_no, payreight.order_no as sheet_no, payreight.accept_date as oper_date, 2 as direction
	from [_pos_payreight] payreight --转账退单必须从银联结算，现金退单可以不从银联结算
		--门店便利套餐+多点收银模式会导致数据反向流动
        --比如多点A1为客户办理便利套餐时选择了门店B的在库GDP产品，创建A1-xxx单B1-xxx票据，同时创建B1-xxx单，任何错误都会导致B1-xxx单和A1-xxx单同时存在
        left join [_pos_greta] g
	        on g.client_no = payreight.client_no
                and g.order_type in (1,22)
	            and g.order_no=payreight.order_no
                and g.affirm_flag in (1,2)
        left join [_pos_greta] bz
	        on bz.client_no = payreight.client_no
                and bz.order_type in (1,22)
	            and bz.order_no=payreight.order_no
	            and bz.affirm_flag in (0,1,2)
        left join [_pos_packagelog] p --便利服务
	        on p.client_no = payreight.client_no
                and p.order_no=payreight.order_no
                and p.affirm_flag = 1
                and exists(select 1 from  [_pos_post_packages] pk where pk.packname=p.packname and pk.istj = 1 and pk.status = 1 and pk.ispayreight=1) --开通了套餐搭售 and 包含退单搭售
         left join [_cloud_pay_lacked_gateway_transaction] ee -- 异常表
            on ee.branch_no=payreight.client_no
            and ee.sheet_no=payreight.order_no
         left join [_cloud_pay_lacked_gateway_transaction] ex -- 记录已存在，忽略
            on ex.branch_no=payreight.client_no
            and ex.sheet_no=payreight.order_no
		where (((g.order_no is not null and bz.order_no is null) or p.order_no is not null ) and payreight.flag  = 0) -- new post pay
			and payreight.acc_state=1
			and payreight.moneywhere not in (0, 4) -- 非现金退单需要检查
			and payreight.accept_date >= @start and payreight.accept_date <= @end_sub5m
		    and ee.branch_no is null -- 记录已存在，忽略
            and ex.branch_no is null -- 记录已存在，忽略
	) o
	LEFT JOIN [_cloud_pay_lacked_gateway_transaction] EXIST -- 记录已存在，忽略
		ON EXIST.branch_no = o.branch_no
		AND EXIST.sheet_no = o.sheet_no
	WHERE EXIST.branch_no IS NULL -- 记录已存在，忽略
";

            TradeNoRequestOrder[] orderes;
            try {
                using (var pos = new SqlConnection(GlobalHelper._Global.GetConnectionString())) {
                    // Dapper binds @start and @end_sub5m; end itself only serves as the base for
                    // those bounds.
                    orderes = pos.Query<TradeNoRequestOrder>(sql, new { start = start, end_sub5m = end_sub5m }).ToArray();
                }
            } catch {
                // A failed query is treated like having no candidates.
                return null;
            }
            if (orderes.Length == 0) return null;
            TradeNoBatchRequest request = new TradeNoBatchRequest() {
                orderes = orderes,
            };
            request.tenant_id = tenant_id;
            request.branch_serial_no = branch_serial_no;

            return request;
        }
    }
}
