/*
 * Answers a POS sales query. It builds one batched SQL script that collects the distinct receipt
 * numbers matching the request's branch, receipt number, terminal and salesperson filters into a
 * temporary table and pages them, then appends detail, payment and count statements. Execute calls
 * Orders, which runs the script, builds one PosOrder per row of the first result table and
 * attaches the details and payment whose trimmed receipt number matches. Orders also sets
 * totalCount, and Execute then combines it with page and pageSize into the result's total. Any
 * error is serialized as a failure result whose ErrKey is the text before the first colon of the
 * message.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using ObmeNia.Service.InterFace;
using ObmeNia.Service.Tool;
using Ixdenex.DataAccessEx.Common;
using ObmeNia.Service.Models;
using ObmeNia.Service.Utility;
using Ixdenex.DataAccessEx;
using Newtonsoft.Json;
namespace ObmeNia.Service.Request
{
    public class pos_sale_query_request : base_achieve_request, IRequest
    {
        /// <summary>
        /// Each filter is applied in SQL and sent as a parameter only when it is not null or empty.
        /// </summary>
        public string flow_no { get; set; }
        public string branch_no { get; set; }
        public string search { get; set; }
        public string terminal { get; set; }

        /// <summary>
        /// 接口执行
        /// </summary>
        public string Execute()
        {
            try
            {
                Globals.Result.TigerResult<List<PosOrder>> res = new Globals.Result.TigerResult<List<PosOrder>>(Orders());
                // This line runs after Orders has set totalCount, so the total reflects the query
                // just executed.
                res.Total = Utility.Utility.GetTotal(this.page, this.pageSize, this.totalCount);
                return JsonConvert.SerializeObject(res);
            }
            catch (Exception ex)
            {
                Logs.Error("Execute", ex.Message);

                string errKey = "onError";
                // Orders throws messages shaped "key:message", so "X:Y" gives ErrKey "X". A
                // message without a colon keeps "onError".
                if (ex.Message.Contains(":"))
                {
                    errKey = ex.Message.Split(':')[0];
                }


                var res = new Globals.Result.TigerResult<string>(false, ex.Message);
                res.ErrKey = errKey;
                return JsonConvert.SerializeObject(res);
            }
        }

        /// <summary>
        /// 订单查询
        /// </summary>
        internal List<PosOrder> Orders()
        {
            try
            {
                var time = DateTime.Now.Ticks;
                // Both temporary table names are built from generated values and spliced into the SQL
                // text, so they are letters and digits after a fixed prefix and carry no user input.
                string flowNoQueryHander = "jsn_" + time;
                var time2 = Guid.NewGuid().ToString("N");
                string queryFlowNo = "qfn_" + time2;
                // The result tables are read by position later, so the order in which statements
                // are appended here decides which table is which.
                StringBuilder sql = new StringBuilder(GetFlowNoSql(flowNoQueryHander, queryFlowNo));
                //数据表
                sql.Append(" " + GetDetailSql(flowNoQueryHander));
                sql.Append(" " + GetPaySQl(flowNoQueryHander));
                sql.Append(";" + flowNoQueryHander);
                //获取行数
                sql.Append(" " + Utility.Utility.GetCountSql(queryFlowNo, "", "", this.pageSize));
                sql.Append(";" + queryFlowNo);
                sql.Append(";");



                string query = sql.ToString();

                List<PosOrder> pos_orders = new List<PosOrder>();
                List<System.Data.Common.DbParameter> parms = new List<System.Data.Common.DbParameter>();
                // Parameters are added under the same non-empty checks that the SQL builders use
                // to reference them, so each placeholder in the script has a matching parameter.
                if (!string.IsNullOrEmpty(this.branch_no))
                {
                    parms.Add(new SqlParameter("@branch_no", this.branch_no));
                }
                if (!string.IsNullOrEmpty(this.flow_no))
                {
                    parms.Add(new SqlParameter("@flow_no", this.flow_no));
                }
                if (!string.IsNullOrEmpty(this.terminal))
                {
                    // The terminal is matched against two characters of the receipt number, e.g.
                    // terminal "05" sends "05".
                    parms.Add(new SqlParameter("@terminal", this.terminal));
                }
                if (!string.IsNullOrEmpty(this.search))
                {
                    parms.Add(new SqlParameter("@search", this.search));
                }

                #region  查询
                var res = DataService.ExecuteDataSet(dbHelper, query, parms.ToArray());
                // A failed call is rethrown as "ErrKey:ErrMessage", which Execute splits back into
                // its key and text.
                if (!res.Result) { throw new Exception(res.ErrKey + ":" + res.ErrMessage); }
                var dt = res.Data.Tables[0];

                // The detail and payment tables are round-tripped through JSON to map their
                // columns onto PosDetails and PayResult by name.
                var detail_json = Newtonsoft.Json.JsonConvert.SerializeObject(res.Data.Tables[1]);
                var pay_json = Newtonsoft.Json.JsonConvert.SerializeObject(res.Data.Tables[2]);
                //门店名称
                var dt_shop_name = res.Data.Tables[res.Data.Tables.Count - 1];

                var details = Newtonsoft.Json.JsonConvert.DeserializeObject<List<PosDetails>>(detail_json);
                var pays = Newtonsoft.Json.JsonConvert.DeserializeObject<List<PayResult>>(pay_json);
                #endregion


                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    PosOrder po = new PosOrder()
                    {
                        flow_no = dr["流水单号"].ToString(),
                        oper_name = dr["EMPEE_NAME2"].ToString(),
                        //查询条件传入的门店编号
                        branch_no = this.branch_no,
                        terminal = this.terminal
                    };

                    if (dt_shop_name.Rows.Count > 0)
                    {
                        po.shop_name = dt_shop_name.Rows[0]["CUST_NAME"].ToString();
                    }

                    // Without a terminal filter, the terminal is taken from characters 3–4 of the
                    // receipt number, e.g. "AB05123" gives "05". This matches substring(单号,3,2) in
                    // the SQL. Receipt numbers shorter than four characters make Substring throw.
                    if (string.IsNullOrEmpty(po.terminal))
                    {
                        po.terminal = po.flow_no.Substring(2, 2);
                    }

                    // Both sides are trimmed so that padded column values still match. An order
                    // with no details gets an empty array, and its totals become 0.
                    po.details = details.Where(r => r.flow_no.Trim() == po.flow_no.Trim()).ToArray();
                    po.payment = pays.FirstOrDefault(r => r.flow_no.Trim() == po.flow_no.Trim());

                    // The salesperson is taken from the order's first detail row.
                    if (po.details.FirstOrDefault() != null)
                    {
                        po.sale_man = po.details.FirstOrDefault().sale_man;
                    }

                    // VIP data and the operation time are only filled when a payment row exists;
                    // otherwise they keep their defaults.
                    if (po.payment != null)
                    {
                        po.vip = new VipInfo() { vip_no = po.payment.card_id, vip_name = po.payment.vip_name };
                        po.oper_date = po.payment.pay_time;
                    }

                    po.total_amt = po.details.Sum(r => r.sale_amt);
                    po.total_qty = po.details.Sum(r => r.order_qty);
                    // For example, a quantity of 3 over 2 detail rows gives "合计数量:3共2行".
                    po.total_qty2 = String.Format("合计数量:{0}", po.total_qty) + "共" + po.details.Count() + "行";

                    pos_orders.Add(po);
                }

                // By default the count is the number of rows on this page. It is replaced by the
                // COUNT value from the fourth table when more than four tables are returned, and
                // that column must hold an int for the cast to succeed.
                this.totalCount = dt.Rows.Count;

                if (res.Data.Tables.Count > 4)
                {
                    this.totalCount = (int)res.Data.Tables[3].Rows[0]["COUNT"];
                }

                return pos_orders;
            }
            catch (Exception ex)
            {
                // The exception is passed up to Execute, which turns it into a failure result.
                throw ex;
            }

        }

        /// <summary>
        /// 查询明细语句
        /// </summary>
        private string GetDetailSql(string tbname)
        {
            // Returns a filter that selects the detail rows keyed by the given table name and
            // narrows them to the requested branch when one is given.
            string res = string.Format(@" where d_id = {0} ", tbname);

            if (!string.IsNullOrEmpty(this.branch_no))
            {
                res += " and 门店 = @branch_no";
            }

            return res;
        }

        /// <summary>
        /// 支付明细
        /// </summary>
        private string GetPaySQl(string tbname)
        {
            // Selects the payment rows whose USER_CODE4 equals the given table name, narrowed to
            // the branch when one is given.
            string res = string.Format(@" where 1=1 and USER_CODE4 = {0} ", tbname);

            if (!string.IsNullOrEmpty(this.branch_no))
            {
                res += " and 门店= @branch_no";
            }

            return res;
        }

        /// <summary>
        /// 获取存放单号的语句
        /// </summary>
        private string GetFlowNoSql(string tbname, string tb_tmp)
        {
            // Switches to DB_POS, creates the temporary table with an identity id, and fills it
            // with the distinct receipt numbers that pass the filters below. The id records
            // insertion order, and paging sorts on it.
            StringBuilder sql = new StringBuilder(string.Format(@"  use [DB_POS];create table {0}(
                                                                        [id] [int] IDENTITY(1,1) NOT NULL,
                                                                        [flow_no] [varchar](50) NULL
                                                                        ) ON [PRIMARY];
                                                                        insert into {0}(flow_no)
                                                                        select distinct b.[单号]  from  t_jxc_posslm b  where 1=1 ", tb_tmp));

            #region  查询条件一

            if (string.IsNullOrEmpty(this.flow_no))
            {
                sql.Append(" and 1=1 ");
            }

            if (!string.IsNullOrEmpty(this.branch_no))
            {
                sql.Append(" and b.门店 = @branch_no ");
            }

            if (!string.IsNullOrEmpty(this.flow_no))
            {
                sql.Append(" and b.单号 = @flow_no");
            }

            if (!string.IsNullOrEmpty(this.terminal))
            {
                sql.Append(" and substring (b.单号,3,2)  = @terminal ");
            }

            if (!string.IsNullOrEmpty(this.search))
            {
                // The search text is wrapped in % on the server, so it matches anywhere within the
                // pinyin form of the salesperson code.
                sql.Append(" and dbo.getpinyin1(营业员编码) like '%' + @search + '%' ");
            }

            #endregion

            // The semicolon ends the insert before the paging statement is appended.
            sql.Append(";");
            sql.Append(" ");

            //分页
            List<System.Data.Common.DbParameter> paramsx = new List<System.Data.Common.DbParameter>();
            // The library builds a paged select over the temporary table, sorted by id, using
            // pageSize and page.
            sql.Append(new Ixdenex.DataAccessEx.Common.SqlTextSelect(DatabaseType.MSSQL, tb_tmp, "", "", "", "流水单号", new string[] { string.Format("被排序数据表.id", tbname) }, this.pageSize, this.page).ToString(out paramsx)); sql.Append(" ");
            sql.Append(";" + tbname);
            return sql.ToString();
        }

        /// <summary>
        /// 请求名称
        /// </summary>
        public string RequestName()
        {
            // Returns the fixed name that identifies this request type.
            return "pos_sale_query_request";
        }
    }
}
