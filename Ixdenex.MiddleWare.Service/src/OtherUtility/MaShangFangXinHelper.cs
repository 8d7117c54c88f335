/*
 * Sends store bills from the local database to a remote gateway over HTTP on a timer, and answers
 * on-demand queries about upstream bills and trace codes. Start launches a looping thread that
 * calls Upload. Upload gets store rows from GetUpladBaseParam and calls UpLoad once per bill type.
 * UpLoad builds one JSON envelope per bill, posts it, may send a status follow-up, and marks
 * accepted bills in batches while WriteFailRecordDB records rejections. DrugtraceQueryRelation,
 * QuerySpplierOutDetail and UpLoadPurchaseInVoucher return JSON strings with Succed and msg
 * fields. The nested classes carry parameters and give deserialization targets for gateway
 * responses.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Threading;
using Dapper;
using Ixdenex.Global;
using Ixdenex.MiddleWare.Business;
using Ixdenex.MiddleWare.Business.TOBP;
using Tiger.Utility;
using Tiger.Utility.DbAccess;
using Logger = Ixdenex.MiddleWare.Business.LogService.Logger;

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    /// <summary>
    /// All state and members are static, so every caller shares the single MsfxDbProvider and the
    /// global database helper.
    /// </summary>
    public class MaShangFangXinHelper
    {
        /// <summary>
        /// Built once by the static constructor. Start uses it for the DbUpdate check and
        /// WriteFailRecordDB uses it to turn raw responses into stored error text.
        /// </summary>
        private static MsfxDbProvider MsfxDbProvider;

        /// <summary>
        /// Writes the full exception text, stack included, to the TOBP log under a fixed category,
        /// with the given title as the sub-heading. DrugtraceQueryRelation, QuerySpplierOutDetail
        /// and GetUpladBaseParam call it.
        /// </summary>
        private static void WriteErrorLog(string title, Exception ex)
        {
            Logger.WriteTOBPLog("马上放心", title, ex.ToString());
        }

        /// <summary>
        /// Runs before the first static member is used. The provider gets the GetConnection
        /// delegate, not a live connection, so it can open connections when it needs them.
        /// </summary>
        static MaShangFangXinHelper()
        {
            MsfxDbProvider = new MsfxDbProvider(GetConnection);
        }

        /// <summary>
        /// Each call returns a connection from the global DB helper. Callers wrap it in using, so
        /// the caller owns it and must dispose it.
        /// </summary>
        private static IDbConnection GetConnection()
        {
            return GlobalHelper._Global.GetDBHelper().GetConnection();
        }

        /// <summary>
        /// 马上放心上传，按设定的分钟间隔循环上传
        /// </summary>
        public static void Start()
        {
            // The try covers only the setup steps. Exceptions thrown later inside the loop thread
            // are not caught by this handler.
            try
            {
                // When DbUpdate returns false, Start returns without creating the loop thread.
                if (!MsfxDbProvider.DbUpdate())
                {
                    return;
                }
                // Both options are read once, before the thread starts, and the lambda captures
                // them. Changing either option later does not affect a loop that is already
                // running.
                bool mashangfangxin_flag = GlobalHelper._Global.GetSysOptionValue("tiger_life_industry_committee", "0") == "1";
                // This is the pause between passes, in minutes, with a default of "1". It must be
                // an integer string because it is parsed inside the thread on every pass.
                string msfx_sync_time = GlobalHelper._Global.GetSysOptionValue("mashangfangxin", "1");
                // The loop has no exit condition and runs on a dedicated thread for the life of
                // the process.
                new Thread(() =>
                {
                    while (true)
                    {
                        // When the flag is off, the thread still wakes every interval and does
                        // nothing. For example, an option value of "0" produces an idle wake-up
                        // each cycle.
                        if (mashangfangxin_flag)
                        {
                            Upload();
                        }
                        // The sleep comes after Upload, so the interval runs from the end of one
                        // pass to the start of the next. With "5" and a pass lasting 3 minutes,
                        // passes start about 8 minutes apart.
                        Thread.Sleep(TimeSpan.FromMinutes(int.Parse(msfx_sync_time)));
                    }
                }).Start();
            }
            catch (Exception ex)
            {
                // Only setup failures reach this handler, such as an exception from DbUpdate or
                // from reading an option. They are written to the database error log.
                Ixdenex.MiddleWare.Business.GlobalHelper.WriterErrorLogToDataBase("马上放心上传", ex.ToString());
            }
        }

        /// <summary>
        /// 按门店依次上传零售及购销存单据
        /// </summary>
        private static void Upload()
        {
            // One connection serves every store and every bill type in the pass, and it is
            // disposed when the pass ends.
            using (IDbConnection cn = GetConnection())
            {
                // An empty branch number asks the base-parameter procedure for all stores. Table 0
                // of the returned DataSet supplies the store rows with branch_no, ref_ent_id and
                // ent_id.
                MsfxUpladBaseParam uploadParam = GetUpladBaseParam(cn, "");
                // Null means GetUpladBaseParam has already logged the failure, so the pass is
                // skipped until the next wake-up.
                if (uploadParam == null)
                {
                    return;
                }
                string serial_no = uploadParam.serial_no;
                string start_uplaod_date = uploadParam.start_uplaod_date;
                string uploadretailmethod = uploadParam.uploadretailmethod;
                string uploadinoutbillmethod = uploadParam.uploadinoutbillmethod;
                string billstatusmethod = uploadParam.billstatusmethod;
                // Every list procedure call in this pass receives this same flag value.
                string upload_flag = "0";
                // Each store runs nine passes in a fixed order: retail sale, retail return, then
                // seven in/out bill types. Each pass is a separate UpLoad call with its own query.
                foreach (DataRow dr in uploadParam.ds.Tables[0].Rows)
                {
                    string method = "";
                    string up_name = "";
                    // The branch number is trimmed because it becomes both the @branch_no SQL
                    // parameter and the branch_no field in the JSON envelope.
                    string branch_no = dr["branch_no"].ToString().Trim();
                    // ref_ent_id becomes ref_user_id in every uploaded bill. ent_id is used only
                    // by the types that send to_ref_user_id.
                    string ref_ent_id = dr["ref_ent_id"].ToString();
                    string ent_id = dr["ent_id"].ToString();
                    string bill_type = "";
                    string sqlText = "";

                    //零售
                    bill_type = "321";
                    // Types 321 and 322 use the retail method and sp_msfx_get_upload_retail_list.
                    // The procedure's first argument is 0 for sales here and 1 for returns below.
                    method = uploadretailmethod;
                    up_name = "SYNC_LSYD_RETAIL";
                    // The start date and flag are embedded as quoted literals. Only @branch_no is
                    // bound as a parameter, and UpLoad binds it.
                    sqlText = string.Format("exec sp_msfx_get_upload_retail_list 0,'{0}','{1}',@branch_no", start_uplaod_date, upload_flag);
                    // The returned result is ignored. Per-bill failures are logged inside UpLoad,
                    // so a type with nothing pending or with errors does not stop the later types.
                    UpLoad(cn, bill_type, serial_no, method, up_name, branch_no, ref_ent_id, ent_id, sqlText, billstatusmethod);

                    //零售退货
                    bill_type = "322";
                    // Identical to the sale pass except for the bill type, the log label and the
                    // leading 1 in the procedure call.
                    method = uploadretailmethod;
                    up_name = "SYNC_LSYD_RETAIL_RETURN";
                    sqlText = string.Format("exec sp_msfx_get_upload_retail_list 1,'{0}','{1}',@branch_no", start_uplaod_date, upload_flag);
                    UpLoad(cn, bill_type, serial_no, method, up_name, branch_no, ref_ent_id, ent_id, sqlText, billstatusmethod);

                    //采购入库
                    bill_type = "102";
                    // All in/out types share the in/out method and sp_msfx_get_upload_bill_list.
                    // The procedure receives the bill type as an unquoted integer.
                    method = uploadinoutbillmethod;
                    up_name = "SYNC_LSKC_INVOICE";
                    // int.Parse("102") formats as 102, so the text becomes exec
                    // sp_msfx_get_upload_bill_list 102,'<start date>','0',@branch_no.
                    sqlText = string.Format("exec sp_msfx_get_upload_bill_list {0},'{1}','{2}',@branch_no", int.Parse(bill_type), start_uplaod_date, upload_flag);
                    UpLoad(cn, bill_type, serial_no, method, up_name, branch_no, ref_ent_id, ent_id, sqlText, billstatusmethod);

                    // The remaining passes run in the order 104, 103, 202, 201, 204, 203. up_name
                    // appears only in log lines and result messages.
                    bill_type = "104";
                    method = uploadinoutbillmethod;
                    up_name = "SYNC_LSKC_ALLOT_IN";
                    sqlText = string.Format("exec sp_msfx_get_upload_bill_list {0},'{1}','{2}',@branch_no", int.Parse(bill_type), start_uplaod_date, upload_flag);
                    UpLoad(cn, bill_type, serial_no, method, up_name, branch_no, ref_ent_id, ent_id, sqlText, billstatusmethod);

                    bill_type = "103";
                    method = uploadinoutbillmethod;
                    up_name = "SYNC_LSKC_RETURN_IN";
                    sqlText = string.Format("exec sp_msfx_get_upload_bill_list {0},'{1}','{2}',@branch_no", int.Parse(bill_type), start_uplaod_date, upload_flag);
                    UpLoad(cn, bill_type, serial_no, method, up_name, branch_no, ref_ent_id, ent_id, sqlText, billstatusmethod);

                    bill_type = "202";
                    method = uploadinoutbillmethod;
                    up_name = "SYNC_LSKC_RETURN_OUT";
                    sqlText = string.Format("exec sp_msfx_get_upload_bill_list {0},'{1}','{2}',@branch_no", int.Parse(bill_type), start_uplaod_date, upload_flag);
                    UpLoad(cn, bill_type, serial_no, method, up_name, branch_no, ref_ent_id, ent_id, sqlText, billstatusmethod);

                    bill_type = "201";
                    method = uploadinoutbillmethod;
                    up_name = "SYNC_LSKC_SALE_OUT";
                    sqlText = string.Format("exec sp_msfx_get_upload_bill_list {0},'{1}','{2}',@branch_no", int.Parse(bill_type), start_uplaod_date, upload_flag);
                    UpLoad(cn, bill_type, serial_no, method, up_name, branch_no, ref_ent_id, ent_id, sqlText, billstatusmethod);

                    bill_type = "204";
                    method = uploadinoutbillmethod;
                    up_name = "SYNC_LSKC_OTHER_OUT";
                    sqlText = string.Format("exec sp_msfx_get_upload_bill_list {0},'{1}','{2}',@branch_no", int.Parse(bill_type), start_uplaod_date, upload_flag);
                    UpLoad(cn, bill_type, serial_no, method, up_name, branch_no, ref_ent_id, ent_id, sqlText, billstatusmethod);

                    bill_type = "203";
                    method = uploadinoutbillmethod;
                    up_name = "SYNC_LSKC_ALLOT_OUT";
                    sqlText = string.Format("exec sp_msfx_get_upload_bill_list {0},'{1}','{2}',@branch_no", int.Parse(bill_type), start_uplaod_date, upload_flag);
                    UpLoad(cn, bill_type, serial_no, method, up_name, branch_no, ref_ent_id, ent_id, sqlText, billstatusmethod);
                }
            }
        }

        /// <summary>
        /// 查询待上传单据并逐单上传监管平台，上传成功后发送单据状态通知
        /// </summary>
        public static MsfxUpLoadResult UpLoad(IDbConnection cn, string bill_type, string serial_no, string method, string up_name, string branch_no, string ref_ent_id, string ent_id, string sqlText, string billstatusmethod)
        {
            // @branch_no is the only parameter bound, so every sqlText passed in must reference
            // @branch_no and nothing else.
            SqlParameter[] parms = new SqlParameter[] { new SqlParameter("@branch_no", branch_no) };
            DataSet ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(cn, sqlText, parms);
            // A missing or empty first table ends the call with State false and a
            // nothing-to-upload message. For example, UpLoadPurchaseInVoucher reports failure for
            // a sheet with no pending rows.
            if (ds == null || ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count <= 0)
            {
                Logger.WriteTOBPLog("马上放心", up_name, string.Format("{0} 没有需要上传的单据", up_name));
                return new MsfxUpLoadResult { State = false, Msg = string.Format("{0} 没有需要上传的单据", up_name) };
            }
            // total counts every row, including rows that later fail or are skipped. So State at
            // the end is true only when each fetched row was accepted.
            int total = ds.Tables[0].Rows.Count;
            Logger.WriteTOBPLog("马上放心", up_name, string.Format("{1} 待上传单据数：{0}", total, up_name));
            // Passed unchanged to every PostWebRequest call in this method.
            bool isTest = true;
            // Declared outside the loop so the catch block can pass the current bill code to
            // WriteFailRecordDB.
            string bill_code = "";
            // batch_count counts the bills waiting to be marked in the current database batch, and
            // flushing resets it. success_count keeps the total of accepted bills for the final
            // result.
            int batch_count = 0;
            int success_count = 0;
            // Each accepted bill appends three procedure calls and two parameters. The parameter
            // names end with batch_count so they stay unique within one batch.
            StringBuilder sbSql = new StringBuilder();
            List<IDbDataParameter> batchParms = new List<IDbDataParameter>();
            string param = "";
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // A fresh dictionary is built per row, keyed by column name. It becomes the data
                // object of the JSON envelope.
                Dictionary<string, string> dicBill = new Dictionary<string, string>();
                try
                {
                    foreach (DataColumn dc in ds.Tables[0].Columns)
                    {
                        // Null and empty values are left out completely, so the payload has no key
                        // for them. If bill_code is null, the lookup below throws and the catch
                        // records a failure.
                        if (dr[dc.ColumnName] == DBNull.Value)
                        {
                            continue;
                        }
                        if (dr[dc.ColumnName].ToString() == "")
                        {
                            continue;
                        }
                        // TrimEnd with an empty char array removes trailing whitespace, such as
                        // padding on fixed-length columns.
                        dicBill.Add(dc.ColumnName, dr[dc.ColumnName].ToString().TrimEnd(new char[0]));
                    }
                    bill_code = dicBill["bill_code"];
                    // The trace code list is split on commas, literal "null" items are dropped,
                    // duplicates are removed keeping the first one, and the list is rejoined. For
                    // example, "A,null,B,A" becomes "A,B".
                    if (dicBill.ContainsKey("trace_code"))
                    {
                        dicBill["trace_code"] = string.Join(",", dicBill["trace_code"].Split(',').Where(t => t != "null").Distinct().ToArray());
                    }
                    // Types outside the listed cases add no extra fields and are sent with only
                    // their columns.
                    switch (bill_type)
                    {
                        case "321":
                        case "322":
                            // Retail bills add only ref_user_id. They require a trace_code key; if
                            // it is missing, the lookup throws and the catch records a failure for
                            // the row.
                            dicBill.Add("ref_user_id", ref_ent_id);
                            string trace_codes = dicBill["trace_code"];
                            if (trace_codes.Contains("null"))
                            {
                                string[] codes = trace_codes.Split(',').Where(t => t != "null").ToArray();
                                if (codes.Length == 0)
                                {
                                    Logger.WriteTOBPLog("马上放心", up_name, string.Format("{0} 追溯码为空，跳过上传：{1} 单号：{2}", up_name, JsonTools.JavaObjectToJson(dicBill), bill_code));
                                    continue;
                                }
                                dicBill["trace_code"] = string.Join(",", codes);
                            }
                            break;
                        case "102":
                        case "104":
                        case "202":
                        case "204":
                            // These four types also send to_ref_user_id, taken from the store's
                            // ent_id.
                            dicBill.Add("ref_user_id", ref_ent_id);
                            dicBill.Add("to_ref_user_id", ent_id);
                            // Only the first character of the joined list is checked. For example,
                            // "8123,6456" yields "true" and "6456,8123" yields "false".
                            dicBill.Add("is_box_code", dicBill["trace_code"].StartsWith("8") ? "true" : "false");
                            dicBill.Add("is_upload_code", "true");
                            break;
                        // These three types get the same flags as the group above but no
                        // to_ref_user_id.
                        case "103":
                        case "201":
                        case "203":
                            dicBill.Add("ref_user_id", ref_ent_id);
                            dicBill.Add("is_box_code", dicBill["trace_code"].StartsWith("8") ? "true" : "false");
                            dicBill.Add("is_upload_code", "true");
                            break;
                    }
                    // The braces are doubled so that string.Format emits literal JSON braces. The
                    // data value is the serialized bill dictionary, inserted as raw JSON.
                    param = string.Format("{{\"serial_no\":\"{0}\",\"branch_no\":\"{1}\",\"method\":\"{2}\",\"data\":{3}}}", serial_no, branch_no, method, JsonTools.JavaObjectToJson(dicBill));
                    Logger.WriteTOBPLog("马上放心", up_name, string.Format("请求：{0}", param));
                    // Posts the envelope as UTF-8 JSON to the gateway and returns the response
                    // body as text.
                    string result = HttpHelper.PostWebRequest("http://msfx-gateway.example/api", param, Encoding.UTF8, isTest, "application/json");
                    Logger.WriteTOBPLog("马上放心", up_name, string.Format("返回：{0}", result ?? ""));
                    // A null or empty response skips the acceptance checks and falls through to
                    // the failure log and fail record below.
                    if (!string.IsNullOrEmpty(result))
                    {
                        // Acceptance is decided by substring search on the raw response. It
                        // accepts TRUE, a bill-already-exists message or a repeat-upload message.
                        if (result.Contains("TRUE") || result.Contains("单据已存在") || result.Contains("重复上传"))
                        {
                            // The pause applies only to a fresh TRUE acceptance, before the status
                            // call. In/out types wait 5 seconds and others wait 2 seconds, so ten
                            // accepted purchase bills add at least 50 seconds.
                            if (result.Contains("TRUE"))
                            {
                                if (bill_type == "102" || bill_type == "202" || bill_type == "103" || bill_type == "204" || bill_type == "201" || bill_type == "104" || bill_type == "203")
                                {
                                    Thread.Sleep(5000);
                                }
                                else
                                {
                                    Thread.Sleep(2000);
                                }
                            }
                            // The status query covers just the bill's own day, with both dates
                            // taken from bill_time. If bill_time is missing or not a date, an
                            // exception reaches the catch and the already-accepted bill is
                            // recorded as failed.
                            var billStatusParam = new
                            {
                                ref_ent_id,
                                bill_status = "1",
                                begin_date = Convert.ToDateTime(dicBill["bill_time"]).ToString("yyyy-MM-dd"),
                                end_date = Convert.ToDateTime(dicBill["bill_time"]).ToString("yyyy-MM-dd"),
                                bill_code,
                                page_size = 5,
                                page = 1
                            };
                            // A repeat-upload response counts as success without a status call.
                            // TRUE and already-exists responses still need the status call to
                            // answer TRUE.
                            if (!result.Contains("重复上传"))
                            {
                                param = string.Format("{{\"serial_no\":\"{0}\",\"branch_no\":\"{1}\",\"method\":\"{2}\",\"data\":{3}}}", serial_no, branch_no, billstatusmethod, JsonTools.JavaObjectToJson(billStatusParam));
                                string statusResult = HttpHelper.PostWebRequest("http://msfx-gateway.example/api", param, Encoding.UTF8, isTest, "application/json");
                                Logger.WriteTOBPLog("马上放心", up_name, string.Format("状态通知：{0} 返回：{1}", param, statusResult ?? ""));
                                // When the status call fails, the error is logged and the row is
                                // neither counted nor marked. No fail record is written either.
                                if (string.IsNullOrEmpty(statusResult) || !statusResult.Contains("TRUE"))
                                {
                                    LogUtility.WriteErrorLog(string.Format("{0} 上传失败：{1} 返回：{2}", up_name, JsonTools.JavaObjectToJson(dicBill), statusResult));
                                    continue;
                                }
                            }
                            // Both counters rise together. Only batch_count is reset when a batch
                            // is written.
                            batch_count++;
                            success_count++;
                            // For each bill, the batch updates its state, deletes its log entry
                            // and inserts a history row, all keyed by branch and bill code. With
                            // batch_count 3 it uses @branch_no_3 and @bill_code_3.
                            sbSql.Append(string.Format("exec sp_msfx_update_bill_state @branch_no_{0},@bill_code_{0};exec sp_msfx_delete_bill_log @branch_no_{0},@bill_code_{0};exec sp_msfx_insert_bill_his @branch_no_{0},@bill_code_{0};", batch_count));
                            batchParms.Add(new SqlParameter("@branch_no_" + batch_count, branch_no));
                            batchParms.Add(new SqlParameter("@bill_code_" + batch_count, bill_code));
                            // Ten bills make one round trip of thirty procedure calls. If the
                            // write throws, the builders are kept and batch_count moves past 10,
                            // so everything collected is written only by the final flush after the
                            // loop.
                            if (batch_count == 10)
                            {
                                try
                                {
                                    GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(cn, sbSql.ToString(), batchParms.ToArray());
                                    batch_count = 0;
                                    sbSql = new StringBuilder();
                                    batchParms = new List<IDbDataParameter>();
                                }
                                catch (Exception ex1)
                                {
                                    LogUtility.WriteErrorLog(ex1.ToString());
                                }
                            }
                            // Skips the failure logging below, which only rejected or empty
                            // responses reach.
                            continue;
                        }
                    }
                    // Reached for an empty response or for any response without one of the
                    // accepted markers. The raw response is both logged and stored.
                    LogUtility.WriteErrorLog(string.Format("{0} 上传失败：{1} 返回：{2}", up_name, JsonTools.JavaObjectToJson(dicBill), result));
                    WriteFailRecordDB(cn, branch_no, bill_code, result);
                }
                catch (Exception ex)
                {
                    // Any exception while preparing, sending or following up a row is recorded,
                    // and the loop moves on to the next row.
                    WriteFailRecordDB(cn, branch_no, bill_code, ex.Message ?? ex.ToString());
                    LogUtility.WriteErrorLog(string.Format("{0} 上传失败：{1} 返回：{2}", up_name, JsonTools.JavaObjectToJson(dicBill), ex.ToString()));
                }
            }
            // Writes the last partial batch, or everything kept after a failed ten-bill flush.
            if (sbSql.Length > 0)
            {
                try
                {
                    GlobalHelper._Global.GetDBHelper().ExecuteNonQuery(cn, sbSql.ToString(), batchParms.ToArray());
                }
                catch (Exception ex2)
                {
                    LogUtility.WriteErrorLog(ex2.ToString());
                }
            }
            // For example, 12 rows with 11 accepted give State false and the partial-failure
            // message; 12 of 12 give State true.
            return new MsfxUpLoadResult
            {
                State = success_count == total,
                Msg = success_count != total ? "部分单据上传失败" : "上传成功"
            };
        }

        /// <summary>
        /// 上传失败记录
        /// </summary>
        /// <param name="cn"></param>
        /// <param name="branch_no"></param>
        /// <param name="bill_code_curr"></param>
        /// <param name="resUplaodOrder"></param>
        private static void WriteFailRecordDB(IDbConnection cn, string branch_no, string bill_code_curr, string resUplaodOrder)
        {
            // Failures here are only logged, so a failed fail-record write never interrupts the
            // upload loop that called it.
            try
            {
                string sql = "sp_msfx_insert_bill_log";
                // Dapper binds the anonymous object's property names as parameters. upload_date is
                // the local time of the failure and resmsg is the text MsfxDbProvider derives from
                // the raw response.
                cn.Execute(sql, new { branch_no, bill_type = bill_code_curr, bill_code = "", upload_date = DateTime.Now, resmsg = MsfxDbProvider.GetBillUploadErrorMessage(resUplaodOrder) });
            }
            catch (Exception ex)
            {
                LogUtility.WriteErrorLog(ex.ToString());
            }
        }

        #region 药品追溯码关联关系查询

        /// <summary>
        /// 门店药品追溯码关联关系查询
        /// 提前扫描输入箱码，输入的门店和输入的箱码（也可以是中盒或药品最小销售包装上有码），
        /// 查询门店出库给药店的上级供应商单据，返回该单据中的药品追溯码数组
        /// </summary>
        public static string DrugtraceQueryRelation(string shopNo, string drugtraceCode)
        {
            #region 参数校验

            // Both inputs are checked before any option, database or network access. A failure is
            // returned as a JSON string, not thrown.
            if (string.IsNullOrEmpty(shopNo))
            {
                return JsonTools.JavaObjectToJson(new { Succed = false, msg = "门店编号不能为空" });
            }

            if (string.IsNullOrEmpty(drugtraceCode))
            {
                return JsonTools.JavaObjectToJson(new { Succed = false, msg = "药品追溯码不能为空" });
            }
            #endregion

            try
            {
                // The option check and everything after it sit inside the try, so any exception
                // comes back as a Succed false JSON message.
                if (GlobalHelper._Global.GetSysOptionValue("tiger_life_industry_committee", "0") != "1") { return JsonTools.JavaObjectToJson(new { Succed = false, msg = "请先启用监管上传选项" }); }
                Logger.WriteTOBPLog("马上放心", "DrugtraceQueryRelation", string.Format("门店号：{0}  药品追溯码：{1}", shopNo, drugtraceCode));
                // Only the branch number goes to the procedure; the trace code is sent to the
                // gateway alone.
                var parms = new List<SqlParameter>();
                parms.Add(new SqlParameter("@branch_no", shopNo));
                DataSet ds = null;
                using (IDbConnection cn = GetConnection())
                {
                    // The connection closes before the results are read. That works because the
                    // DataSet holds the rows in memory.
                    ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(cn, "sp_msfx_get_onecode_bill_upstream_list", parms.ToArray());
                }
                // Table 1, first row, first column supplies the serial_no field of the gateway
                // envelope.
                string bill_code_curr = ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0 ? ds.Tables[1].Rows[0][0].ToString() : "";
                if (string.IsNullOrEmpty(bill_code_curr))
                {
                    WriteErrorLog("DrugtraceQueryRelation", new Exception("未获取到门店单据编号"));
                    return JsonTools.JavaObjectToJson(new { Succed = false, msg = "未获取到门店单据编号" });
                }
                // Table 0's first row supplies ref_ent_id, which this query also sends as
                // ref_user_id.
                string ref_ent_id = ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0]["ref_ent_id"].ToString() : "";
                string ref_user_id = ref_ent_id;
                if (string.IsNullOrEmpty(ref_ent_id))
                {
                    string msg1 = "未获取到ref_ent_id";
                    WriteErrorLog("DrugtraceQueryRelation", new Exception(msg1));
                    return JsonTools.JavaObjectToJson(new { Succed = false, msg = msg1 });
                }
                // When table 2 exists but has no rows, Rows[0] throws and the outer catch turns it
                // into a system-exception message.
                string ent_id = ds.Tables.Count > 2 ? ds.Tables[2].Rows[0][0].ToString() : "";
                if (string.IsNullOrEmpty(ent_id))
                {
                    WriteErrorLog("马上放心门店信息", new Exception("未获取到门店ent_id"));
                    return JsonTools.JavaObjectToJson(new { Succed = false, msg = "未获取到门店ent_id" });
                }

                string type = "alibaba_alihealth_drugtrace_top_lsyd_query_upbillcode";
                // An ent_id beginning with "30" selects the alternate query method, the same
                // prefix rule GetUpladBaseParam uses for upload methods.
                if (ent_id.ToUpper().StartsWith("30"))
                {
                    type = "alibaba_alihealth_drugtrace_top_yljg_query_upbillcode";
                }

                bool isTest = true;
                // The data object carries the store's ids and the scanned code under onecode.
                var qwRel = new { ref_ent_id, onecode = drugtraceCode, ref_user_id };
                string qwRelJsonstr = string.Format("{{\"serial_no\":\"{0}\",\"branch_no\":\"{1}\",\"method\":\"{2}\",\"data\":{3}}}", bill_code_curr, shopNo, type, JsonTools.JavaObjectToJson(qwRel));
                string result = HttpHelper.PostWebRequest("http://msfx-gateway.example/api", qwRelJsonstr, Encoding.UTF8, isTest, "application/json");
                Logger.WriteTOBPLog("马上放心", "DrugtraceQueryRelationRequest", string.Format("{0}：{1}", qwRelJsonstr, result ?? ""));
                // Checks, case-insensitively, for every key the parsing below walks. Most
                // incomplete responses then return a readable message instead of failing on a
                // missing dictionary key.
                if (string.IsNullOrEmpty(result) || !result.ToUpper().Contains("TRUE") || !result.ToLower().Contains("res") || !result.ToLower().Contains("data")
                    || !result.ToLower().Contains(string.Format("{0}_response", type)) || !result.ToLower().Contains("result") || !result.ToLower().Contains("model_list")
                    || !result.ToLower().Contains("bill_upstream_d_t_o") || !result.ToLower().Contains("runscrip") || !result.ToLower().Contains("drugtracecode"))
                {
                    // Serializing the request string wraps it as a quoted JSON string in the log
                    // entry.
                    WriteErrorLog("DrugtraceQueryRelation", new Exception(string.Format("{0}-{1}：{2}", "DrugtraceQueryRelationRequest", JsonTools.JavaObjectToJson(qwRelJsonstr), result)));
                    return JsonTools.JavaObjectToJson(new { Succed = false, msg = "Response 返回：" + result });
                }

                Dictionary<string, object> dicjson = JsonTools.JavaJsonToObject<Dictionary<string, object>>(result);
                if (dicjson == null)
                {
                    return JsonTools.JavaObjectToJson(new { Succed = false, msg = "返回格式需为Json格式" });
                }
                // The succ key must be present; a missing key throws and reaches the outer catch.
                // The value must hold a boolean for the cast.
                if (dicjson["succ"] == null || !(bool)dicjson["succ"])
                {
                    return JsonTools.JavaObjectToJson(new { Succed = false, msg = "Response 返回：" + (dicjson["message"] ?? "") });
                }

                #region 解析返回数据
                // Each nested level is turned back into JSON text and parsed again. That yields a
                // plain dictionary whether the parser returned the value as text or as an object.
                var dicdata = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(dicjson["data"].ToString());
                if (dicdata == null) { return JsonTools.JavaObjectToJson(new { Succed = false, msg = "返回格式需为Json格式" }); }
                var dicresponse = JsonTools.JavaJsonToObject<Dictionary<string, object>>(dicdata[string.Format("{0}_response", type)].ToString());
                if (dicresponse == null) { return JsonTools.JavaObjectToJson(new { Succed = false, msg = "返回格式需为Json格式" }); }
                var dicresult = JsonTools.JavaJsonToObject<Dictionary<string, object>>(JsonTools.JavaObjectToJson(dicresponse["result"]));
                if (dicresult == null) { return JsonTools.JavaObjectToJson(new { Succed = false, msg = "返回格式需为Json格式" }); }
                var dicmodellist = JsonTools.JavaJsonToObject<Dictionary<string, object>>(JsonTools.JavaObjectToJson(dicresult["model_list"]));
                if (dicmodellist == null) { return JsonTools.JavaObjectToJson(new { Succed = false, msg = "返回格式需为Json格式" }); }
                // The upstream bill list must hold at least one entry, and only the first entry's
                // runscrip is read below.
                var dicBillUpstreamDto = JsonTools.JavaJsonToObject<List<Dictionary<string, object>>>(JsonTools.JavaObjectToJson(dicmodellist["bill_upstream_d_t_o"]));
                if (dicBillUpstreamDto == null || dicBillUpstreamDto.Count == 0) { return JsonTools.JavaObjectToJson(new { Succed = false, msg = "返回格式需为Json格式" }); }
                var dicRunscrip = JsonTools.JavaJsonToObject<Dictionary<string, object>>(JsonTools.JavaObjectToJson(dicBillUpstreamDto[0]["runscrip"]));
                if (dicRunscrip == null) { return JsonTools.JavaObjectToJson(new { Succed = false, msg = "返回格式需为Json格式" }); }
                // The runscrip's drugtracecode list maps onto Drugtracecode by property name.
                var lstDrugtracecode = JsonTools.JavaJsonToObject<List<Drugtracecode>>(JsonTools.JavaObjectToJson(dicRunscrip["drugtracecode"]));

                if (lstDrugtracecode == null || lstDrugtracecode.Count == 0) { return JsonTools.JavaObjectToJson(new { Succed = false, msg = "drugtracecode=null 返回格式需为Json列表格式" }); }
                #endregion

                //只返回最小包装级别的追溯码
                string msg = "";
                // Only codes whose code_pack_level is "1" are returned. For example, codes A at
                // level 1 and B at level 3 give data ["A"]; when no level-1 code exists, Succed is
                // still true with an empty array.
                return JsonTools.JavaObjectToJson(new { Succed = true, msg, data = lstDrugtracecode.Where(t => t.code_pack_level == "1").Select(t => t.code).ToArray() });
            }
            catch (Exception ex)
            {
                // The full exception text, stack included, goes back to the caller in msg.
                return JsonTools.JavaObjectToJson(new { Succed = false, msg = "返回系统异常 ：" + ex.ToString() });
            }
        }
        #endregion

        #region 输入箱码查询出库单信息

        /// <summary>
        /// 输入箱码查询出库单信息
        /// </summary>
        /// <param name="shopNo">门店编号</param>
        /// <param name="drugtraceCode">药品追溯码</param>
        /// <returns>json格式查询结果</returns>
        public static string QuerySpplierOutDetail(string shopNo, string drugtraceCode)
        {
            // Both inputs are validated the same way as in DrugtraceQueryRelation before any other
            // work.
            if (string.IsNullOrEmpty(shopNo))
            {
                return JsonTools.JavaObjectToJson(new { Succed = false, msg = "门店编号不能为空" });
            }
            if (string.IsNullOrEmpty(drugtraceCode))
            {
                return JsonTools.JavaObjectToJson(new { Succed = false, msg = "药品追溯码不能为空" });
            }

            try
            {
                // If the option is not "1", the method stops before touching the database or the
                // network.
                if (GlobalHelper._Global.GetSysOptionValue("tiger_life_industry_committee", "0") != "1")
                {
                    return JsonTools.JavaObjectToJson(new { Succed = false, msg = "请先启用监管上传选项" });
                }
                Logger.WriteTOBPLog("马上放心", "QuerySpplierOutDetail", $"门店号：{shopNo}  药品追溯码：{drugtraceCode}");

                // 1. 查询门店药品出库单据编号
                var parms = new List<SqlParameter>
        {
            new SqlParameter("@branch_no", shopNo)
        };

                DataSet ds = null;
                using (IDbConnection cn = GetConnection())
                {
                    // Same procedure and table layout as DrugtraceQueryRelation: table 0 holds
                    // ref_ent_id, table 1 the serial number and table 2 ent_id.
                    ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(
                        cn,
                        "sp_msfx_get_onecode_bill_upstream_list",
                        parms.ToArray()
                    );
                }

                // 提取核心参数
                string bill_code_curr = ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0
                    ? ds.Tables[1].Rows[0][0].ToString()
                    : "";
                // An empty serial number stops the query, since the gateway envelope needs it.
                if (string.IsNullOrEmpty(bill_code_curr))
                {
                    WriteErrorLog("QuerySpplierOutDetail", new Exception("未获取到门店单据编号"));
                    return JsonTools.JavaObjectToJson(new { Succed = false, msg = "未获取到门店单据编号" });
                }

                string ref_ent_id = ds.Tables[0].Rows.Count > 0
                    ? ds.Tables[0].Rows[0]["ref_ent_id"].ToString()
                    : "";
                if (string.IsNullOrEmpty(ref_ent_id))
                {
                    string msg1 = "未获取到ref_ent_id";
                    WriteErrorLog("QuerySpplierOutDetail", new Exception(msg1));
                    return JsonTools.JavaObjectToJson(new { Succed = false, msg = msg1 });
                }

                // When table 2 exists but has no rows, Rows[0] throws and the outer catch returns
                // a system-exception message.
                string ent_id = ds.Tables.Count > 2
                    ? ds.Tables[2].Rows[0][0].ToString()
                    : "";
                if (string.IsNullOrEmpty(ent_id))
                {
                    WriteErrorLog("马上放心门店信息", new Exception("未获取到门店ent_id"));
                    return JsonTools.JavaObjectToJson(new { Succed = false, msg = "未获取到门店ent_id" });
                }

                // 根据门店类型选择接口类型
                string type = "alibaba_alihealth_drugtrace_top_lsyd_query_upbillcode";
                // The same "30" prefix rule picks the method. The detail call below reuses this
                // method name.
                if (ent_id.ToUpper().StartsWith("30"))
                {
                    type = "alibaba_alihealth_drugtrace_top_yljg_query_upbillcode";
                }

                // 2. 查询箱码对应的上级单据
                bool isTest = true;
                // Unlike DrugtraceQueryRelation, this request sends no ref_user_id.
                var qwRel = new { onecode = drugtraceCode, ref_ent_id };
                string qwRelJsonstr = string.Format("{{\"serial_no\":\"{0}\",\"branch_no\":\"{1}\",\"method\":\"{2}\",\"data\":{3}}}", bill_code_curr, shopNo, type, JsonTools.JavaObjectToJson(qwRel));

                // 请求码平台
                string result = HttpHelper.PostWebRequest(
                    "http://msfx-gateway.example/api",
                    qwRelJsonstr,
                    Encoding.UTF8,
                    isTest,
                    "application/json"
                );

                // Both the request and the raw response are logged before parsing, so a later
                // parse failure can still be traced.
                Logger.WriteTOBPLog("马上放心", "QuerySpplierOutDetailRequest", $"{qwRelJsonstr}：{result ?? ""}");

                // A null or empty response ends in an exception that the outer catch reports. The
                // data property is expected to hold JSON text, not an object.
                QueryRoot response = Newtonsoft.Json.JsonConvert.DeserializeObject<QueryRoot>(result);
                if (!response.succed)
                {
                    return Newtonsoft.Json.JsonConvert.SerializeObject(new
                    {
                        Succed = false,
                        msg = $"Response 返回：{response.message ?? ""}"
                    });
                }

                // The BillInfoAlibabaResponse property picks whichever of the two method-specific
                // response objects the JSON filled.
                var UpbillcodeData = Newtonsoft.Json.JsonConvert.DeserializeObject<upbillcode_response>(response.data);
                if (UpbillcodeData == null || UpbillcodeData.BillInfoAlibabaResponse == null || UpbillcodeData.BillInfoAlibabaResponse.result == null)
                {
                    return Newtonsoft.Json.JsonConvert.SerializeObject(new
                    {
                        Succed = false,
                        msg = $"Response 返回：{response.message ?? ""}"
                    });
                }

                // The gateway's own success flag is checked separately from the envelope flag, and
                // its msg_info is returned on failure.
                if (!UpbillcodeData.BillInfoAlibabaResponse.result.success)
                {
                    return Newtonsoft.Json.JsonConvert.SerializeObject(new { Succed = false, msg = $"Response 返回：{UpbillcodeData.BillInfoAlibabaResponse.result.msg_info ?? ""}" });
                }

                // If model_list itself is null, this access throws and the outer catch handles it.
                if (UpbillcodeData.BillInfoAlibabaResponse.result.model_list.bill_upstream_d_t_o is null)
                {
                    return Newtonsoft.Json.JsonConvert.SerializeObject(new { Succed = false, msg = "返回数据中 model_list.bill_upstream_d_t_o 为空" });
                }

                // Only the first upstream bill is used, and it must have a bill code to drive the
                // detail query.
                var bill_upstream_d_t_o = UpbillcodeData.BillInfoAlibabaResponse.result.model_list.bill_upstream_d_t_o.FirstOrDefault();
                if (bill_upstream_d_t_o == null || string.IsNullOrEmpty(bill_upstream_d_t_o.bill_code))
                {
                    return Newtonsoft.Json.JsonConvert.SerializeObject(new { Succed = false, msg = "未找到该箱码对应的出库单" });
                }

                // 3. 查询出库单明细
                var QuerydetailParms = new
                {
                    ref_ent_id = ref_ent_id,
                    bill_code_upstream = Uri.EscapeDataString(bill_upstream_d_t_o.bill_code),
                    from_user_id = bill_upstream_d_t_o.from_ref_user_id,
                    to_user_id = bill_upstream_d_t_o.to_ref_user_id
                };
                // The envelope adds query_type "detail". The data object carries the URL-escaped
                // upstream bill code and the from/to ref user ids of that bill.
                qwRelJsonstr = string.Format("{{\"serial_no\":\"{0}\",\"branch_no\":\"{1}\",\"method\":\"{2}\",\"query_type\":\"detail\",\"data\":{3}}}", bill_code_curr, shopNo, type, JsonTools.JavaObjectToJson(QuerydetailParms));

                // 请求码平台
                result = HttpHelper.PostWebRequest(
                    "http://msfx-gateway.example/api",
                    qwRelJsonstr,
                    Encoding.UTF8,
                    isTest,
                    "application/json"
                );

                Logger.WriteTOBPLog("马上放心", "QuerySpplierOutDetailDetail", $"{qwRelJsonstr}：{result ?? ""}");

                // The same substring guard is used, but it looks for the detail response key built
                // from the method name.
                if (string.IsNullOrEmpty(result) || !result.ToUpper().Contains("TRUE") ||
                    !result.ToLower().Contains("res") || !result.ToLower().Contains(string.Format("{0}_detail_response", type)) ||
                    !result.ToLower().Contains("result"))
                {
                    WriteErrorLog("QuerySpplierOutDetail", new Exception(string.Format("{0}-{1}：{2}", "QuerySpplierOutDetailDetail", JsonTools.JavaObjectToJson(qwRelJsonstr), result)));
                    return JsonTools.JavaObjectToJson(new { Succed = false, msg = "Response 返回：" + result });
                }
                // Newtonsoft parses top-level primitives as plain .NET values, so succ can be cast
                // to bool directly.
                var detailDto = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(result);

                if (detailDto["succ"] is null || !(bool)detailDto["succ"])
                {
                    return Newtonsoft.Json.JsonConvert.SerializeObject(new { Succed = false, msg = $"Response 返回：{detailDto["message"] ?? ""}" });
                }
                // Walks data, then the detail response key, then result. Each level is turned back
                // into JSON text and parsed again; a missing key throws and reaches the outer
                // catch.
                var detailResult = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(detailDto["data"].ToString())[string.Format("{0}_detail_response", type)].ToString())["result"].ToString());

                // res must equal exactly "TRUE". Any other value is echoed in the failure message.
                if (detailResult["res"].ToString() != "TRUE") { return Newtonsoft.Json.JsonConvert.SerializeObject(new { Succed = false, msg = $"Response 返回：{detailResult["res"].ToString() ?? ""}" }); }
                if (!detailResult.ContainsKey("orderdetail")) { return Newtonsoft.Json.JsonConvert.SerializeObject(new { Succed = false, msg = "返回格式需为Json格式" }); }
                // The orderdetail JSON maps onto OutOrderdetail with its nested drug and code
                // lists.
                var detail5 = Newtonsoft.Json.JsonConvert.DeserializeObject<OutOrderdetail>(detailResult["orderdetail"].ToString());
                return JsonTools.JavaObjectToJson(new { Succed = true, msg = "", data = detail5 });
            }
            catch (Exception ex)
            {
                return JsonTools.JavaObjectToJson(new { Succed = false, msg = "返回系统异常 ：" + ex.ToString() });
            }
        }


        #endregion

        /// <summary>
        /// 采购入库凭证上传监管平台
        /// </summary>
        /// <param name="sheetNo"></param>
        /// <param name="branch_no"></param>
        /// <returns></returns>
        public static string UpLoadPurchaseInVoucher(string sheetNo, string branch_no)
        {
            // The inputs are logged before validation, so rejected calls also leave a trace.
            Logger.WriteTOBPLog("马上放心", "UpLoadPurchaseInVoucher", $"入参：单据号：{sheetNo}    门店编号：{branch_no}");

            if (string.IsNullOrEmpty(sheetNo))
            {
                return JsonTools.JavaObjectToJson(new { Succed = false, msg = "单据号不能为空" });
            }

            if (string.IsNullOrEmpty(branch_no)) { return JsonTools.JavaObjectToJson(new { Succed = false, msg = "门店编号不能为空" }); }

            try
            {
                if (GlobalHelper._Global.GetSysOptionValue("tiger_life_industry_committee", "0") != "1") { return JsonTools.JavaObjectToJson(new { Succed = false, msg = "请先启用监管上传选项" }); }
                // This second option defaults to "1". Purchase-voucher upload therefore stays
                // enabled unless it is explicitly set to another value.
                if (GlobalHelper._Global.GetSysOptionValue("tiger_life_industry_committee_isupload_purchase_invoice", "1") != "1") { return JsonTools.JavaObjectToJson(new { Succed = false, msg = "请先启用隔离政务购入凭证上传" }); }
                using (IDbConnection cnll = GetConnection())
                {
                    // Passing the branch number limits the base-parameter procedure to that store.
                    var uploadParam = GetUpladBaseParam(cnll, branch_no);
                    if (uploadParam is null) { return JsonTools.JavaObjectToJson(new { Succed = false, msg = "上传失败 ：获取基础参数失败" }); }
                    // The first row of table 0 is taken as the store's identifiers for this
                    // upload.
                    if (uploadParam.ds == null || uploadParam.ds.Tables.Count == 0 || uploadParam.ds.Tables[0].Rows.Count == 0) { return JsonTools.JavaObjectToJson(new { Succed = false, msg = "单据明细为空" }); }
                    string bill_type = "102";//采购入库
                    string method = uploadParam.uploadinoutbillmethod;
                    string up_name = "SYNC_LSKC_INVOICE";//采购入库
                    DataRow drBranch = uploadParam.ds.Tables[0].Rows[0];
                    string ref_ent_id = drBranch["ref_ent_id"].ToString();
                    string ent_id = drBranch["ent_id"].ToString();
                    // FirstOrDefault returns 0 when the procedure returns no rows, so both a 0
                    // result and an empty result count as a missing sheet.
                    if (cnll.Query<int>("exec sp_msfx_check_purchase_in_sheet @sheet_no,@branch_no", new { sheet_no = sheetNo, branch_no }).FirstOrDefault() == 0)
                    {
                        return JsonTools.JavaObjectToJson(new { Succed = false, msg = "单据不存在" });
                    }
                    // The sheet number is embedded as a T-SQL string literal, so its single quotes
                    // are doubled. For example, O'1 becomes 'O''1'.
                    string sqlText = string.Format("exec sp_msfx_get_upload_bill_by_sheet {0},'{1}',@branch_no", int.Parse(bill_type), sheetNo.Replace("'", "''"));
                    Logger.WriteTOBPLog("马上放心", up_name, $"sheetNo={sheetNo}");
                    // Reuses the timed-upload path with type 102. All rows the procedure returns
                    // for the sheet go through the same posting, status call and marking as the
                    // timer pass.
                    MsfxUpLoadResult result = UpLoad(cnll, bill_type, uploadParam.serial_no, method, up_name, branch_no, ref_ent_id, ent_id, sqlText, uploadParam.billstatusmethod);
                    return JsonTools.JavaObjectToJson(new { Succed = result.State, msg = result.Msg });
                }
            }
            catch (Exception ex)
            {
                // The full exception text goes to the error log and is also returned in msg.
                LogUtility.WriteErrorLog(string.Format("UpLoadPurchaseInVoucher：单据号：{0} 门店编号：{1} {2}", sheetNo, branch_no, ex.ToString()));
                return JsonTools.JavaObjectToJson(new { Succed = false, msg = ex.ToString() });
            }
        }

        /// <summary>
        /// 获取马上放心上传基础参数
        /// </summary>
        /// <returns>Object：MsfxUpladBaseParam 失败返回null</returns>
        private static MsfxUpladBaseParam GetUpladBaseParam(IDbConnection cn, string branch_no = "")
        {
            try
            {
                // Single quotes are doubled because the value is spliced into the procedure call
                // text.
                string branch_no_sql = string.IsNullOrEmpty(branch_no) ? "" : branch_no.Replace("'", "''");
                // For store S the text becomes sp_msfx_get_upload_base_param 'S','S'. No parameter
                // objects are bound.
                DataSet ds = GlobalHelper._Global.GetDBHelper().ExecuteDataSet(cn, $"sp_msfx_get_upload_base_param {(string.IsNullOrEmpty(branch_no) ? "" : $"'{branch_no_sql}'")},{(string.IsNullOrEmpty(branch_no) ? "default" : $"'{branch_no_sql}'")}", new IDbDataParameter[0]);
                // The serial number comes from table 1, first row. When that table exists but is
                // empty, Rows[0] throws and the catch returns null.
                string serial_no = ds.Tables.Count > 1 ? ds.Tables[1].Rows[0][0].ToString() : "";
                if (string.IsNullOrEmpty(serial_no))
                {
                    WriteErrorLog("马上放心门店信息", new Exception("未获取到门店单据编号"));
                    return null;
                }
                // ent_id is optional here; an empty value keeps the default method names.
                string ent_id = ds.Tables.Count > 2 ? ds.Tables[2].Rows[0][0].ToString() : "";
                string start_uplaod_date = ds.Tables.Count > 3 ? ds.Tables[3].Rows[0][0].ToString() : "";
                // With no stored start date, uploads start one year before today, formatted as
                // yyyy-MM-dd.
                if (string.IsNullOrEmpty(start_uplaod_date))
                {
                    start_uplaod_date = DateTime.Now.Date.AddYears(-1).ToString("yyyy-MM-dd");
                }
                string uploadretailmethod = "lsyd.upload.retail";
                string uploadinoutbillmethod = "lsyd.upload.inoutbill";
                string billstatusmethod = "lsyd.bill.status";
                // An ent_id beginning with "30" switches all three method names to the alternate
                // family together.
                if (ent_id.ToUpper().StartsWith("30"))
                {
                    uploadretailmethod = "yljg.upload.retail";
                    uploadinoutbillmethod = "yljg.upload.inoutbill";
                    billstatusmethod = "yljg.bill.status";
                }
                // The full DataSet is kept so callers can read store rows from Tables[0].
                var msfxParam = new MsfxUpladBaseParam
                {
                    ds = ds,
                    serial_no = serial_no,
                    start_uplaod_date = start_uplaod_date,
                    uploadretailmethod = uploadretailmethod,
                    uploadinoutbillmethod = uploadinoutbillmethod,
                    billstatusmethod = billstatusmethod
                };
                return msfxParam;

            }
            catch (Exception ex)
            {
                // Every exception becomes a null return. Upload skips the pass and
                // UpLoadPurchaseInVoucher reports that getting the base parameters failed.
                WriteErrorLog("GetUpladBaseParam", ex);
                return null;
            }
        }


        /// <summary>
        /// 马上放心上传结果实体
        /// </summary>
        public class MsfxUpLoadResult
        {
            /// <summary>
            /// 成功 or 失败
            /// </summary>
            public bool State { get; set; }

            /// <summary>
            /// 上传失败返回的 原因
            /// </summary>
            public string Msg { get; set; }
        }
        /// <summary>
        /// 马上放心上传所需基础参数实体
        /// </summary>
        public class MsfxUpladBaseParam
        {
            /// <summary>
            /// sp_msfx_get_upload_base_param所有结果集
            /// </summary>
            public System.Data.DataSet ds { get; set; }
            /// <summary>
            /// 需上传门店注册码
            /// </summary>
            public string serial_no { get; set; }
            /// <summary>
            /// 本地启用上传时间
            /// </summary>
            public string start_uplaod_date { get; set; }
            /// <summary>
            /// 零售标识
            /// </summary>
            public string uploadretailmethod { get; set; }
            /// <summary>
            /// 购销存标识
            /// </summary>
            public string uploadinoutbillmethod { get; set; }
            /// <summary>
            /// 业务单据最终状态状态通知方法
            /// </summary>
            public string billstatusmethod { get; set; }
        }

        /// <summary>
        /// 追溯码实体
        /// </summary>
        public class Drugtracecode
        {
            /// <summary>
            /// DrugtraceQueryRelation reads only code and code_pack_level, keeping code where
            /// code_pack_level is "1". The other fields are filled but not read here.
            /// </summary>
            public string code { get; set; }
            public string code_level { get; set; }
            public string code_pack_level { get; set; }
            public string parent_code { get; set; }
            public string status { get; set; }
        }

        /// <summary>
        /// 输入箱码查询出库单信息查询结果返回实体类
        /// </summary>
        public class QueryRoot
        {
            /// <summary>
            /// 成功或失败
            /// </summary>
            public bool succed { get; set; }

            /// <summary>
            /// json字符串解析成实体类
            /// </summary>
            public string data { get; set; }

            /// <summary>
            /// 信息
            /// </summary>
            public object message { get; set; }
        }

        /// <summary>
        /// 输入箱码查询出库单信息 返回结果中data的 实体类
        /// </summary>
         public class upbillcode_response
        {

            /// <summary>
            /// 零售药店上级单据查询返回
            /// </summary>
            public BillInfoAlibabaResponse alibaba_alihealth_drugtrace_top_lsyd_query_upbillcode_response  { get; set; }

            /// <summary>
            /// 医疗机构上级单据查询返回
            /// </summary>
            public BillInfoAlibabaResponse alibaba_alihealth_drugtrace_top_yljg_query_upbillcode_response { get; set; }

            /// <summary>
            /// 标准实体类
            /// </summary>
            public BillInfoAlibabaResponse BillInfoAlibabaResponse
            {
                // The first of the two method-specific properties is returned if set, otherwise
                // the second. When both are null it returns null, which QuerySpplierOutDetail
                // treats as a failed response.
                get
                {
                    if (alibaba_alihealth_drugtrace_top_lsyd_query_upbillcode_response != null)
                    {
                        return alibaba_alihealth_drugtrace_top_lsyd_query_upbillcode_response;
                    }
                    else if (alibaba_alihealth_drugtrace_top_yljg_query_upbillcode_response != null)
                    {
                        return alibaba_alihealth_drugtrace_top_yljg_query_upbillcode_response;
                    }
                    // Neither known response key was present in the parsed data.
                    return null;
                }
            }
        }




        /// <summary>
        /// 各地监管平台查询接口返回接口返回实体类
        /// </summary>
         public class BillInfoAlibabaResponse
        {
            /// <summary>
            /// QuerySpplierOutDetail reads result; request_id is deserialized but not used here.
            /// </summary>
            public BillInfoResult result { get; set; }
            public string request_id { get; set; }
        }

        /// <summary>
        /// QuerySpplierOutDetail reads success, msg_info and model_list; msg_code is not used here.
        /// </summary>
        public class BillInfoResult
        {
            /// <summary>
            /// This must be present for a successful query, because the caller reads its upstream
            /// list without a null check.
            /// </summary>
            public BillInfoModelList model_list { get; set; }

            /// <summary>
            /// 状态吗
            /// </summary>
            public string msg_code { get; set; }

            /// <summary>
            /// 返回信息
            /// </summary>
            public string msg_info { get; set; }

            /// <summary>
            /// 成功
            /// </summary>
            public bool success { get; set; }
        }

        /// <summary>
        /// A null list produces a specific failure message, and only the first entry is used.
        /// </summary>
        public class BillInfoModelList
        {
            /// <summary>
            /// 出库单明细集合（通常包含上级单据信息）
            /// </summary>
            public List<BillUpstreamDTo> bill_upstream_d_t_o { get; set; }
        }
         /// <summary>
         /// The detail query uses bill_code, from_ref_user_id and to_ref_user_id; the other fields
         /// are filled but not read here.
         /// </summary>
         public class BillUpstreamDTo
        {
            /// <summary>
            /// 单据编号
            /// </summary>
            public string bill_code { get; set; }

            /// <summary>
            /// 单据时间
            /// </summary>
            public string bill_time { get; set; }

            /// <summary>
            /// 单据类型
            /// </summary>
            public string bill_type { get; set; }

            /// <summary>
            /// 上级接收企业关联ID
            /// </summary>
            public string from_ref_user_id { get; set; }

            /// <summary>
            /// 上级接收企业编号
            /// </summary>
            public string from_user_id { get; set; }

            /// <summary>
            /// 上级接收企业名称
            /// </summary>
            public string from_user_name { get; set; }

            /// <summary>
            /// 接收企业关联ID
            /// </summary>
            public string ref_user_id { get; set; }

            /// <summary>
            /// 下级接收企业关联ID
            /// </summary>
            public string to_ref_user_id { get; set; }

            /// <summary>
            /// 下级接收企业编号
            /// </summary>
            public string to_user_id { get; set; }

            /// <summary>
            /// 下级接收企业名称
            /// </summary>
            public string to_user_name { get; set; }
        }

        /// <summary>
        /// 供应商出库详情查询返回结果实体类
        /// </summary>
         public class OutOrderdetail
        {
            /// <summary>
            /// 单据编号
            /// </summary>
            public string bill_code { get; set; }

            /// <summary>
            /// 业务单据类型
            /// </summary>
            public string bill_type { get; set; }

            /// <summary>
            /// 业务单据类型名称
            /// </summary>
            public string bill_type_name { get; set; }

            /// <summary>
            /// 药品信息集合
            /// </summary>
            public DrugInfosDtoList drug_infos_dto_list { get; set; }

            /// <summary>
            /// 经营企业进出单据接收方企业编号
            /// </summary>
            public string ent_recv_id { get; set; }

            /// <summary>
            /// 经营企业进出单据接收方企业名称
            /// </summary>
            public string ent_recv_name { get; set; }

            /// <summary>
            /// 经营企业进出单据发起方企业编号
            /// </summary>
            public string ent_send_id { get; set; }

            /// <summary>
            /// 经营企业进出单据发起方企业名称
            /// </summary>
            public string ent_send_name { get; set; }

            /// <summary>
            /// 门店出库日期
            /// </summary>
            public string store_out_date { get; set; }

            /// <summary>
            /// 最后修改日期
            /// </summary>
            public string update_date { get; set; }
        }

        /// <summary>
        /// 药品信息集合包装类
        /// </summary>
         public class DrugInfosDtoList
        {
            /// <summary>
            /// 药品详细信息
            /// </summary>
            public List<DrugInfosDto> drug_infos_dto { get; set; }
        }

        /// <summary>
        /// 药品核心明细实体类
        /// </summary>
         public class DrugInfosDto
        {
            /// <summary>
            /// 批准文号
            /// </summary>
            public string approval_no { get; set; }

            /// <summary>
            /// 追溯码解码二维码信息集合
            /// </summary>
            public CodeInfoListDtoList code_info_list_dto_list { get; set; }

            /// <summary>
            /// 药品信息标识
            /// </summary>
            public string drug_ent_base_info_id { get; set; }

            /// <summary>
            /// 最小销售包装单位追溯码扫码数量
            /// </summary>
            public string least_pkg_amount { get; set; }

            /// <summary>
            /// 最小制剂单位追溯码扫码数量
            /// </summary>
            public string least_prepn_amount { get; set; }

            /// <summary>
            /// 药品包装规格
            /// </summary>
            public string package_spec { get; set; }

            /// <summary>
            /// 物理形态名称
            /// </summary>
            public string physic_name { get; set; }

            /// <summary>
            /// 物理形态代码
            /// </summary>
            public string physic_type { get; set; }

            /// <summary>
            /// 物理形态名称
            /// </summary>
            public string physic_type_name { get; set; }

            /// <summary>
            /// 最小包装单位
            /// </summary>
            public string pkg_unit_desc { get; set; }

            /// <summary>
            /// 药品基本制剂包装单位
            /// </summary>
            public string preparations_unit { get; set; }

            /// <summary>
            /// 药品制剂规格
            /// </summary>
            public string prepn_spec { get; set; }

            /// <summary>
            /// 制剂剂型描述
            /// </summary>
            public string prepn_type_desc { get; set; }

            /// <summary>
            /// 药品基本制剂单位
            /// </summary>
            public string prepn_unit { get; set; }

            /// <summary>
            /// 药品通用名称
            /// </summary>
            public string prod_name { get; set; }

            /// <summary>
            /// 药品监管编码
            /// </summary>
            public string prod_seq_no { get; set; }

            /// <summary>
            /// 产品批号
            /// </summary>
            public string produce_batch_no { get; set; }

            /// <summary>
            /// 生产日期
            /// </summary>
            public string produce_date { get; set; }

            /// <summary>
            /// 药品信息申报主体企业全称
            /// </summary>
            public string product_ent_name { get; set; }

            /// <summary>
            /// 药品有效期
            /// </summary>
            public string valid_end_date { get; set; }
        }

        /// <summary>
        /// 二维码信息集合包装类
        /// </summary>
         public class CodeInfoListDtoList
        {
            /// <summary>
            /// 追溯码解码二维码信息详情
            /// </summary>
            public List<CodeInfoListDto> code_info_list_dto { get; set; }
        }

        /// <summary>
        /// 追溯码核心解码信息实体
        /// </summary>
         public class CodeInfoListDto
        {
            /// <summary>
            /// 药品追溯码
            /// </summary>
            public string code { get; set; }

            /// <summary>
            /// 药品追溯码级别识别
            /// </summary>
            public string code_level { get; set; }

            /// <summary>
            /// 扫码制剂换算为最小销售包装单位数量
            /// </summary>
            public string pkg_amount { get; set; }

            /// <summary>
            /// 扫码制剂数量
            /// </summary>
            public string prepn_amount { get; set; }

            /// <summary>
            /// 药品制剂规格
            /// </summary>
            public string prepn_spec { get; set; }
        }
    }
}
