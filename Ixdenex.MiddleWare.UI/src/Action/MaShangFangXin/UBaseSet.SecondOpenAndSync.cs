/*
 * Exports and synchronizes supplier base records. OpenMsfx builds a filtered query from the
 * control's fields, runs it on the customer connection and saves the rows as a file under
 * Msfx\GBY. SyncSupppEntid fetches rows from an optional start time up to the current time and
 * groups them by f_store. For each store's rows it runs two up_apsy_supapply_update calls on that
 * store's own connection, counts successes and failures, and shows the tally in a SyncResultForm.
 * Both methods close the passed LoadingForm in a finally block, so it closes on early returns and
 * on exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using Ixdenex.MiddleWare.Models;

namespace Ixdenex.MiddleWare.UI.Action.MaShangFangXin
{
    public partial class UBaseSet : UserControl
    {
        //列表数据
        private class result_order_list
        {
            /// <summary>
            /// Shape for a paged list: each row is a column-name-to-value dictionary, and page,
            /// pages and total are held as strings.
            /// </summary>
            public List<Dictionary<string, object>> list { get; set; }
            public string page { get; set; }
            public string pages { get; set; }
            public string total { get; set; }
        }
        /// <summary>
        /// Doubles single quotes so a value can sit inside a '...' SQL literal. For example, O'Neil
        /// becomes O''Neil. Null becomes an empty string.
        /// </summary>
        private static string SqlQuote(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        void OpenMsfx(LoadingForm loadingForm)
        {
            try
            {
                // Creates the output folder if it is missing and empties it otherwise, so only
                // this run's file is left in it.
                MsfxOrder msfxOrder = new MsfxOrder();
                if (!msfxOrder.IsDirectoryExist(Application.StartupPath + "\\Msfx\\GBY\\"))
                {
                    msfxOrder.CreateDirectory(Application.StartupPath + "\\Msfx\\GBY\\");
                }
                else
                {
                    msfxOrder.ClearFolder(Application.StartupPath + "\\Msfx\\GBY\\");
                }
                // This check runs after the folder has already been cleared, so returning here
                // still leaves the folder empty.
                if (cboStoreSelect.Text == "")
                {
                    MessageBox.Show("请选择要保存的商店名称", "提示");
                    return;
                }

                //获取查询参数
                string f_entid = "", f_code = "", f_name = "", f_empno = "",
                       f_state = "", f_note = "",
                       f_source = StoreSelect,
                       f_updatetime = "";

                // Each filled-in filter gets a trailing comma. For example, code "A01" is sent as
                // "A01,", while an unused filter is sent as an empty string. The state filter
                // sends the combo box's SelectedValue, not its displayed text.
                if (txtf_entid.Text.Trim() != "")
                    f_entid = txtf_entid.Text.Trim() + ",";
                if (txtf_code.Text.Trim() != "")
                    f_code = txtf_code.Text.Trim() + ",";
                if (txtf_name.Text.Trim() != "")
                    f_name = txtf_name.Text.Trim() + ",";
                if (txtf_empno.Text.Trim() != "")
                    f_empno = txtf_empno.Text.Trim() + ",";
                if (cobf_state.Text.Trim() != "")
                    f_state = cobf_state.SelectedValue + ",";
                if (txtf_note.Text.Trim() != "")
                    f_note = txtf_note.Text.Trim() + ",";

                // The time filter is a "start,end" pair. The start is the chosen date plus the
                // chosen time, or 00:00:00 if the time picker is unchecked. The end is
                // FunLib.get_date1(0) and FunLib.get_time() joined by a space. If the date picker
                // is unchecked, the filter stays empty.
                if (dtpf_updatedatebegin.Checked == true)
                {
                    if (dtpf_updatetimebegin.Checked == true)
                        f_updatetime = Convert.ToDateTime(dtpf_updatedatebegin.Text).ToString("yyyy-MM-dd") + " " + Convert.ToDateTime(dtpf_updatetimebegin.Text).ToString("HH:mm:ss") + "," + FunLib.get_date1(0) + " " + FunLib.get_time();
                    else
                        f_updatetime = Convert.ToDateTime(dtpf_updatedatebegin.Text).ToString("yyyy-MM-dd") + " 00:00:00," + FunLib.get_date1(0) + " " + FunLib.get_time();
                }

                // Passes seven quoted arguments in a fixed order: entid, code, name, empno, state,
                // note, time range. The stored procedure relies on this order.
                string sqlbase0 = "exec msfx_Spls_bf_supp_base_get_2  '" + SqlQuote(f_entid) + "','" + SqlQuote(f_code) + "','" + SqlQuote(f_name) + "','" + SqlQuote(f_empno) + "','" + SqlQuote(f_state) + "','" + SqlQuote(f_note) + "','" + SqlQuote(f_updatetime) + "'";
                // The statement is logged before it runs, so a query that throws still leaves its
                // SQL in the log.
                File.WriteLog("Msfx\\GBY\\供应商基础资料同步_运行SQL语句.txt", sqlbase0);
                DataTable dtMsfx = new DataTable();
                // Both branches run the same query on the customer connection. If StoreSelect is
                // empty, dtMsfx stays an empty table and the "no data" message follows.
                if (StoreSelect != "")
                {
                    if (StoreSelect != "全部")
                    {
                        dtMsfx = ClientHelper.ExcuteTable(TigerMiddleWareInfo.CustomerInfo, sqlbase0);
                    }
                    else
                    {
                        dtMsfx = ClientHelper.ExcuteTable(TigerMiddleWareInfo.CustomerInfo, sqlbase0);
                    }
                }
                if (dtMsfx == null || dtMsfx.Rows.Count == 0)
                {
                    MessageBox.Show("没有数据!");
                    return;
                }

                // 立即处理UI事件，确保界面在长时间操作时仍能响应
                Application.DoEvents();
                // The file name starts with the row count. For example, 25 rows give "25_供应商档案".
                // The selected store text is passed as the last argument.
                msfxOrder.FileSave(dtMsfx, "Msfx\\GBY", dtMsfx.Rows.Count.ToString() + "_供应商档案", cboStoreSelect.Text.Trim());
            }
            finally
            {
                // Invoke runs Close on the thread that owns the loading form. The IsDisposed check
                // skips this when the form is already gone.
                if (!loadingForm.IsDisposed)
                {
                    // 通过 Invoke 确保在 UI 线程中关闭窗体
                    loadingForm.Invoke(new MethodInvoker(() =>
                    {
                        loadingForm.Close();
                    }));
                }
            }
        }
        void SyncSupppEntid(LoadingForm loadingForm)
        {
            try
            {
                // 显示进度窗体并立即处理UI事件，确保界面先显示
                loadingForm.BringToFront();
                Application.DoEvents();

                // Builds the same "start,end" time range as OpenMsfx. It is an empty string when
                // no start date is checked, and the procedure receives it as its only argument.
                string file_updatetime = "";
                if (dtpf_updatedatebegin.Checked == true)
                {
                    if (dtpf_updatetimebegin.Checked == true)
                        file_updatetime = Convert.ToDateTime(dtpf_updatedatebegin.Text).ToString("yyyy-MM-dd") + " " + Convert.ToDateTime(dtpf_updatetimebegin.Text).ToString("HH:mm:ss") + "," + FunLib.get_date1(0) + " " + FunLib.get_time();
                    else
                        file_updatetime = Convert.ToDateTime(dtpf_updatedatebegin.Text).ToString("yyyy-MM-dd") + " 00:00:00," + FunLib.get_date1(0) + " " + FunLib.get_time();
                }

                // 耗时操作2：执行数据库查询（可能耗时较长）
                string sqlbase0 = "exec msfx_Spls_bf_supp_sync '" + SqlQuote(file_updatetime) + "'";
                DataTable dtMsfx = new DataTable();
                dtMsfx = ClientHelper.ExcuteTable(TigerMiddleWareInfo.CustomerInfo, sqlbase0);
                // The statement is logged only after the query returns, so a query that throws is
                // not logged.
                File.WriteLog("Msfx\\GBY\\供应商基础资料同步_运行SQL语句.txt", sqlbase0);

                // 验证数据有效性
                if (dtMsfx == null || dtMsfx.Rows.Count == 0)
                {
                    MessageBox.Show("没有数据可处理，请检查参数或数据库连接");
                    return;
                }
                else
                {
                    // 初始化存储：待同步数量（所有门店）
                    int totalPendingCount = 0;
                    int syncSuccessCount = 0;
                    int syncFailCount = 0;
                    StringBuilder syncResult = new StringBuilder();
                    // Collects the distinct f_store values in sorted order. Stores are therefore
                    // handled alphabetically, and each store's connection string is looked up
                    // once.
                    List<string> fStoreDistinct = dtMsfx.Rows.Cast<DataRow>()
                        .Select(r => r["f_store"].ToString())
                        .Distinct().OrderBy(a => a).ToList();
                    foreach (var fStoreCurrent in fStoreDistinct)
                    {
                        try
                        {
                            // If this lookup or any call for the store throws, the catch records
                            // one failure for the whole store and skips that store's remaining
                            // rows. Rows already counted stay counted, so successes plus failures
                            // need not equal totalPendingCount.
                            string storeConnectionString = StoreS.SurchStoreConnecting(fStoreCurrent);
                            // 遍历每一行
                            for (int i = 0; i < dtMsfx.Rows.Count; i++)
                            {
                                // The full table is scanned once per store and rows of other
                                // stores are skipped. The work grows as stores times rows.
                                if (dtMsfx.Rows[i]["f_store"].ToString() != fStoreCurrent)
                                    continue;
                                totalPendingCount += 1;
                                string f_entid = dtMsfx.Rows[i]["f_entid"].ToString();
                                string f_code = dtMsfx.Rows[i]["f_code"].ToString();
                                string f_name = dtMsfx.Rows[i]["f_name"].ToString();
                                string f_package = dtMsfx.Rows[i]["f_package"].ToString();
                                string f_storeCode = dtMsfx.Rows[i]["f_storeCode"].ToString();
                                string f_taxpayersno = dtMsfx.Rows[i]["f_taxpayersno"].ToString();
                                string f_bank = dtMsfx.Rows[i]["f_bank"].ToString();
                                string f_account = dtMsfx.Rows[i]["f_account"].ToString();
                                string f_phone = dtMsfx.Rows[i]["f_phone"].ToString();
                                string f_address = dtMsfx.Rows[i]["f_address"].ToString();
                                string deliveryMethod = dtMsfx.Rows[i]["deliveryMethod"].ToString();
                                string f_payway = dtMsfx.Rows[i]["f_payway"].ToString();
                                string f_email = dtMsfx.Rows[i]["f_email"].ToString();
                                string f_fax = dtMsfx.Rows[i]["f_fax"].ToString();
                                string f_buyer = dtMsfx.Rows[i]["f_buyer"].ToString();
                                string f_auditdate = dtMsfx.Rows[i]["f_auditdate"].ToString();
                                string procUpdateResult = "", procInsertResult = "";
                                // A row missing its audit date, store code, code or name counts as
                                // a failure, and no procedure is called for it.
                                if (f_auditdate != "" && f_storeCode != "" && f_code != "" && f_name != "")
                                {
                                    // 执行存储过程
                                    string updateProcSql =
                                        $"USE AllBase EXEC up_apsy_supapply_update  @ln_logsn = 7 , @f_id = '{SqlQuote(f_entid)}', @f_code = '{SqlQuote(f_code)}', @f_name = '{SqlQuote(f_name)}', @f_shortname = '{SqlQuote(f_package)}',@f_district='{SqlQuote(f_storeCode)}',@f_taxpayersno='{SqlQuote(f_taxpayersno)}',@f_bank='{SqlQuote(f_bank)}',@f_account='{SqlQuote(f_account)}',@f_tel='{SqlQuote(f_phone)}',@f_address='{SqlQuote(f_address)}',@f_logistics='{SqlQuote(deliveryMethod)}',@f_payment='{SqlQuote(f_payway)}',@f_service='{SqlQuote(u.ModifiBuyCODE(f_buyer))}',@f_email='{SqlQuote(f_email)}',@f_mobile='{SqlQuote(f_fax)}',@f_audittime='{SqlQuote(f_auditdate)}'";
                                    // The two statements differ only in @ln_logsn: 7 for the first
                                    // and 8 for the second. They run in that order against the
                                    // AllBase database on the store's connection. Some fields go
                                    // to differently named parameters: f_package to @f_shortname,
                                    // f_storeCode to @f_district, f_fax to @f_mobile, and f_buyer
                                    // to @f_service after passing through u.ModifiBuyCODE.
                                    string insertProcSql =
                                        $"USE AllBase EXEC up_apsy_supapply_update  @ln_logsn = 8 , @f_id = '{SqlQuote(f_entid)}', @f_code = '{SqlQuote(f_code)}', @f_name = '{SqlQuote(f_name)}', @f_shortname = '{SqlQuote(f_package)}',@f_district='{SqlQuote(f_storeCode)}',@f_taxpayersno='{SqlQuote(f_taxpayersno)}',@f_bank='{SqlQuote(f_bank)}',@f_account='{SqlQuote(f_account)}',@f_tel='{SqlQuote(f_phone)}',@f_address='{SqlQuote(f_address)}',@f_logistics='{SqlQuote(deliveryMethod)}',@f_payment='{SqlQuote(f_payway)}',@f_service='{SqlQuote(u.ModifiBuyCODE(f_buyer))}',@f_email='{SqlQuote(f_email)}',@f_mobile='{SqlQuote(f_fax)}',@f_audittime='{SqlQuote(f_auditdate)}'";
                                    procUpdateResult = SqlHelper.ExecuteNonQuery(storeConnectionString, updateProcSql).ToString();
                                    procInsertResult = SqlHelper.ExecuteNonQuery(storeConnectionString, insertProcSql).ToString();
                                    // A row succeeds if either call returns 1. For example, update
                                    // 0 and insert 1 counts as one success, while 0 and 0 counts
                                    // as one failure.
                                    if (procUpdateResult.Trim() == "1" || procInsertResult.Trim() == "1")
                                    {
                                        syncResult.AppendLine($"调用成功！");
                                        syncSuccessCount += 1;
                                    }
                                    else
                                    {
                                        syncResult.AppendLine($"调用失败！");
                                        syncFailCount += 1;
                                    }
                                }
                                else
                                {
                                    syncResult.AppendLine($"调用失败！⇥存储 {fStoreCurrent} 审核日期不符合要求！");
                                    syncFailCount += 1;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // The exception message is tagged with the store value so the result
                            // list shows which store's batch stopped.
                            syncResult.AppendLine($"调用存储 {fStoreCurrent} ❌ 调用异常：{ex.Message}");
                            syncFailCount += 1;
                        }
                    }

                    // 窗体创建+值赋值
                    SyncResultForm resultForm = new SyncResultForm();
                    // 统一赋值（按序）
                    resultForm.tot_SyncSummary(totalPendingCount, syncSuccessCount, syncFailCount, syncResult.ToString());
                    // 模态弹窗
                    resultForm.ShowDialog();
                }
            }
            finally
            {
                if (!loadingForm.IsDisposed)
                {
                    loadingForm.Invoke(new MethodInvoker(() =>
                    {
                        loadingForm.Close();
                    }));
                }
            }
        }
    }
}
