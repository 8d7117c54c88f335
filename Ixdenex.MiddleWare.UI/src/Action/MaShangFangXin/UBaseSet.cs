/*
 * A WinForms user control that stores per-store and per-supplier enterprise ids together with key
 * pairs obtained through getentinfo. OpenMsfx and SyncSupppEntid both first read one configuration
 * DataSet by table position, then walk the grids dg_branchs and dg_sups and compare each row with
 * the stored values in dsData to decide which rows need new keys. OpenMsfx hands the store and
 * supplier parameter lists to MaShangFangXinHelper.SaveSetting. SyncSupppEntid writes only the
 * changed supplier rows through a stored procedure inside one transaction, running on a worker
 * thread while a loading dialog is shown.
 */
#pragma warning disable CS1591, CS0434, CS0114
using System;
using System.Linq;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Collections.Generic;
using Tiger.Utility;
using Tiger.Utility.DbAccess;
namespace Ixdenex.MiddleWare.UI.Action.MaShangFangXin
{
    public partial class UBaseSet : UserControl
    {
        public UBaseSet()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds one parameter array for each store row whose enterprise id is new or changed and
        /// one for each supplier row, then saves both lists with the sync interval. On success it
        /// closes the hosting form with OK; on failure it shows the error text SaveSetting
        /// returned.
        /// </summary>
        private void OpenMsfx(LoadingForm loadingForm)
        {
            DataSet medicineData;
            string ent_id = string.Empty, website = string.Empty, markmethod = string.Empty, url = string.Empty, ips = string.Empty;
            List<SqlParameter[]> p, supParameters;

            // The result is read by table position: table 0 gives ent_id, table 1 gives ips and
            // table 2 gives website, each from row 0, column 0. Tables 1 and 2 are checked with
            // Tables.Count, but table 0 is not, so the query must return at least one table.
            medicineData = GlobalHelper._Global.GetDBHelper().DataSet(@"Select [branch_no]
                              ,[value]
					from [sys_SysConfigInfo] where  branch_no=@branch_no  and [key] ='AbAdminWebSite'  ");

            ent_id = medicineData.Tables[0].Rows.Count > 0 ? medicineData.Tables[0].Rows[0][0].ToString() : "";
            if (string.IsNullOrEmpty(ent_id))
            {
                MessageBox.Show("");
                return;
            }

            // A missing third table or an empty row set leaves website empty, which stops the
            // method before any grid row is read.
            website = medicineData.Tables.Count > 2 && medicineData.Tables[2].Rows.Count > 0 ? medicineData.Tables[2].Rows[0][0].ToString() : "";
            if (string.IsNullOrEmpty(website))
            {
                MessageBox.Show("");
                return;
            }

            markmethod = "";
            if (website.ToLower().StartsWith(""))
                markmethod = "";
            url = "";

            // If the configuration has no value, the first store row's column 0 is used. That
            // needs at least one row in dg_branchs with a non-null cell; otherwise an exception is
            // thrown.
            ips = medicineData.Tables.Count > 1 && medicineData.Tables[1].Rows.Count > 0 ? medicineData.Tables[1].Rows[0][0].ToString() : "";
            if (string.IsNullOrEmpty(ips))
                ips = dg_branchs.Rows[0].Cells[0].Value.ToString();
            // This return shows no message, so nothing is saved and the user is not told.
            if (string.IsNullOrEmpty(ips))
                return;

            p = new List<SqlParameter[]>();
            //dg_branchs 门店列表，dg_sups 供应商列表
            for (int n = 0; n < dg_branchs.Rows.Count; n++)
            {      //循环门店列表
                // Store grid columns used here: 0 is the branch number, 2 the branch enterprise
                // id, 3 the app key already held.
                string branch_no = this.dg_branchs.Rows[n].Cells[0].Value.ToString();
                object entid = this.dg_branchs.Rows[n].Cells[2].Value;//分公司id
                object medicineAppkey = this.dg_branchs.Rows[n].Cells[3].Value;
                string appkey = "", appsecret_encrypt = "";
                if (entid == null || entid.ToString() == "")
                {
                    continue;
                }
                // Skips rows where the stored medicineAppkey in dsData.Tables[0] already equals
                // the grid's id and the grid already has a key. For example, stored "E1", grid
                // "E1" and key "K" is skipped, but grid "E2" fetches again. Select(...)[0] throws
                // if dsData has no row for this branch.
                if (dsData.Tables[0].Select("branch_no='" + branch_no + "'")[0]["medicineAppkey"].ToString() == entid.ToString()
                    && medicineAppkey != null && medicineAppkey.ToString() != "")
                {
                    continue;
                }

                Dictionary<string, object> symsInfo = getentinfo(entid.ToString(), ent_id, branch_no, url, markmethod, loadingForm);
                // A null result or a null appkey or initvalue drops the row. The Dictionary
                // indexer throws if either key is absent rather than null.
                if (symsInfo == null || symsInfo["appkey"] == null || symsInfo["initvalue"] == null)
                {
                    continue;
                }
                appkey = symsInfo["appkey"].ToString();
                appsecret_encrypt = symsInfo["initvalue"].ToString();

                // Mapping used by the save: @value takes the enterprise id, @initvalue takes the
                // app key, and @branch_name takes the initvalue returned by getentinfo.
                p.Add(new SqlParameter[]{
                                new SqlParameter(@"@branch_no",branch_no),
                                new SqlParameter(@"@value",entid),
                                new SqlParameter(@"@initvalue", appkey),
                                new SqlParameter(@"@branch_name", appsecret_encrypt)
                            });
                // After the loop, ips holds the last store that received new keys, or the
                // configured or fallback value if none did. The supplier pass uses it as its
                // branch.
                ips = branch_no;
            }

            supParameters = getUpdateentinfo(ent_id, ips, url, markmethod, loadingForm);
            string error = "";
            // NumericUpDown.Value is a decimal, and Convert.ToInt32 rounds it to the nearest
            // integer.
            int  syncInterval = Convert.ToInt32(num_sync_time.Value);
                if (MaShangFangXinHelper._Helper.SaveSetting(syncInterval, p, supParameters, ref error))
                {
                    MessageBox.Show("同步成功");
                    this.FindForm().DialogResult = DialogResult.OK;
                    return;
                }
                else
                {
                    MessageBox.Show(error);
                }
            
        }



        /// <summary>
        /// Returns an array for every supplier row that has an enterprise id. Rows with a missing
        /// key or a changed id get fresh values from getentinfo, while unchanged rows reuse grid
        /// columns 3 and 4. A row is dropped only when getentinfo returns null.
        /// </summary>
        private List<SqlParameter[]> getUpdateentinfo(string serial_no, string branch_no, string url, string markmethod,LoadingForm loadingForm = null)
        {
            List<SqlParameter[]> p = new List<SqlParameter[]>();
            for (int n = 0; n < dg_sups.Rows.Count; n++)
            {      //循环供应商列表
                object branch_noips = dg_sups.Rows[n].Cells[0].Value;
                object entid = this.dg_sups.Rows[n].Cells[2].Value;
                object medicine = this.dg_sups.Rows[n].Cells[3].Value;
                object initvalue = dg_sups.Rows[n].Cells[4].Value;
                if (entid == null || entid.ToString() == "")
                {
                    continue;
                }
                // Because of short-circuiting, an empty key triggers a new fetch without
                // consulting dsData. Only rows that have a key need a matching row in
                // dsData.Tables[1].
                if (medicine == null || string.IsNullOrEmpty(medicine.ToString()) || dsData.Tables[1].Select("branch_no='" + branch_noips + "'")[0]["medicineAppkey"].ToString() != entid.ToString()) //密钥为空或者供应商对应值有变化时重新生成
                {
                    Dictionary<string, object> symsInfo = getentinfo(entid.ToString(), serial_no, branch_no, url, markmethod, loadingForm);
                    if (symsInfo == null)
                    {
                        continue;
                    }

                    medicine = symsInfo["appkey"];
                    initvalue = symsInfo["initvalue"];
                }
                // Column 0 of the supplier row goes into @branch_no, so it must not be null. The
                // branch_no argument is used only for getentinfo.
                p.Add(new SqlParameter[]{new SqlParameter(@"@branch_no",branch_noips.ToString()),
                    new SqlParameter(@"@value",entid),
                    new SqlParameter(@"@initvalue",medicine),
                    new SqlParameter(@"@branch_name",initvalue)});
            }
            return p;
        }
        /// <summary>
        /// Same checks as getUpdateentinfo, but only rows that needed new keys are added. An empty
        /// list therefore means no supplier changed. The dsData lookup runs first here, so every
        /// row with an id needs a matching row even when its key is empty.
        /// </summary>
        private List<SqlParameter[]> getUpdateentinfo2(string serial_no, string branch_no, string url, string markmethod, LoadingForm loadingForm = null)
        {
            List<SqlParameter[]> p = new List<SqlParameter[]>();
            for (int n = 0; n < dg_sups.Rows.Count; n++)
            {      //循环供应商列表
                object branch_noips = dg_sups.Rows[n].Cells[0].Value;
                object entid = this.dg_sups.Rows[n].Cells[2].Value;
                object medicine = this.dg_sups.Rows[n].Cells[3].Value;
                object initvalue = dg_sups.Rows[n].Cells[4].Value;
                if (entid == null || entid.ToString() == "")
                {
                    continue;
                }
                if (dsData.Tables[1].Select("branch_no='" + branch_noips + "'")[0]["medicineAppkey"].ToString() != entid.ToString() ||
                        medicine == null || string.IsNullOrEmpty(medicine.ToString())) //密钥为空或者供应商对应值有变化时重新生成
                {
                    Dictionary<string, object> symsInfo = getentinfo(entid.ToString(), serial_no, branch_no, url, markmethod, loadingForm);
                    if (symsInfo == null)
                    {
                        continue;
                    }

                    medicine = symsInfo["appkey"];
                    initvalue = symsInfo["initvalue"];
                    p.Add(new SqlParameter[]{new SqlParameter(@"@branch_no",branch_noips.ToString()),
                    new SqlParameter(@"@value",entid),
                    new SqlParameter(@"@initvalue",medicine),
                    new SqlParameter(@"@branch_name",initvalue)});
                }
            }
            return p;
        }
        /// <summary>
        /// Reads the same configuration as OpenMsfx, collects only the changed supplier rows and
        /// runs FS_Update_entinfo once for each of them.
        /// </summary>
        private void SyncSupppEntid(LoadingForm loadingForm)
        {
            DataSet medicineData;
            string ent_id = string.Empty, website = string.Empty, markmethod = string.Empty, ips = string.Empty, url = string.Empty;

            medicineData = GlobalHelper._Global.GetDBHelper().DataSet(@"Select [branch_no]
                                ,[value]
					from [sys_SysConfigInfo] where  branch_no=@branch_no  and [key] ='AbAdminWebSite'  ");

            ent_id = medicineData.Tables[0].Rows.Count > 0 ? medicineData.Tables[0].Rows[0][0].ToString() : "";
            if (string.IsNullOrEmpty(ent_id))
            {
                MessageBox.Show("");
                return;
            }

            website = medicineData.Tables.Count > 2 && medicineData.Tables[2].Rows.Count > 0 ? medicineData.Tables[2].Rows[0][0].ToString() : "";
            if (string.IsNullOrEmpty(website))
            {
                MessageBox.Show("");
                return;
            }

            markmethod = "";
            if (website.ToLower().StartsWith(""))
                markmethod = "";

            ips = medicineData.Tables.Count > 1 && medicineData.Tables[1].Rows.Count > 0 ? medicineData.Tables[1].Rows[0][0].ToString() : "";
            url = "";
            if (string.IsNullOrEmpty(ips))
            {
                ips = dg_branchs.Rows[0].Cells[0].Value.ToString();
            }

            List<SqlParameter[]> parameters = getUpdateentinfo2(ent_id, ips, url, markmethod, loadingForm);

            // Stops with the "already up to date" message before any transaction is opened.
            if (parameters == null || parameters.Count() == 0)
            {
                MessageBox.Show("花名册已经是最新");
                return;
            }

            LogHelper.WriteLog("", "", "开始同步花名册：" + parameters.Count());

            // The cast throws InvalidCastException if GetDBHelper returns any other executor type.
            MSSqlDbExecutor mSSqlDbExecutor = (MSSqlDbExecutor)GlobalHelper._Global.GetDBHelper();
            IDbTransaction dbTransaction = null;
            IDbConnection connection = null;
            try
            {
                dbTransaction = mSSqlDbExecutor.TransactionBegin();
                connection = dbTransaction.Connection;
                foreach (var item in parameters)
                {
                    mSSqlDbExecutor.ExecSPCommand("FS_Update_entinfo", item);
                }
                // Commit is reached only if every stored procedure call returns without throwing.
                // Any exception skips the commit and shows the full exception text.
                dbTransaction.Commit();
                MessageBox.Show("同步门店信息成功");
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("同步错误：" + ex.ToString());
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                // Runs on both paths. Both values stay null if TransactionBegin itself throws.
                Business.GlobalHelper.DestroyTrans(connection, dbTransaction);
            }
        }
        private void btnSyncSupppEntid_Click(object sender, EventArgs e)
        {
            LoadingForm loadingForm = new LoadingForm();
            // The worker sets DialogResult to close the modal loading form once the sync returns.
            // ShowDialog below blocks the UI thread until then, and IsBackground keeps the thread
            // from holding the process open.
            Thread thread = new Thread(() => { loadingForm.Message = "正在同步药事服务、处方服务的授权"; SyncSupppEntid(loadingForm); loadingForm.DialogResult = DialogResult.OK; });
            thread.IsBackground = true;
            thread.Start();
            loadingForm.ShowDialog(this);
        }

        private void btnSuppTomsfx_Click(object sender, EventArgs e)
        {
            btnSuppTomsfx.Enabled = false;
            for (int i = 0; i < dg_sups.Rows.Count; i++)
            {
                // Copies column 1 into the enterprise id column 2 for every supplier row. The next
                // sync then sees ids that differ from dsData and fetches keys for them.
                dg_sups.Rows[i].Cells[2].Value = dg_sups.Rows[i].Cells[1].Value;
            }
            btnSuppTomsfx.Enabled = true;
        }

        private void btnSaveStartUploadDate_Click(object sender, EventArgs e)
        {

            // Checked is false when the picker's checkbox is cleared, which is how an unset date
            // is represented.
            if (!dtStartUploadDate.Checked)
            {
                MessageBox.Show("开始上传处方日期不能为空");
                return;
            }
             string error = "";
            // The date is passed as a yyyy-MM-dd string. On failure, the helper's error text is
            // shown and the success message is skipped.
            if (!MaShangFangXinHelper._Helper.SaveStartUplaodDateSetting(dtStartUploadDate.Value.ToString("yyyy-MM-dd"), ref error))
            {
                MessageBox.Show(error);
                return;
            }
            MessageBox.Show("保存成功");
        }
    }
}
