/*
 * Per store row read from the database, these helpers push item updates, start repair workers and
 * download orders or refunds over HTTP services. The three public entry points build an optional
 * branch filter with BranchCondition, run the same DecryptString(232406) query, skip rows whose
 * app_poi_code is empty and call a per-store routine for each row, stopping at the first failure.
 * UpdateItemPrice posts a compressed item list with a bounded retry. The private RepareItem hands
 * a loaded data set to five background threads and returns without waiting for them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using ObmeNia.Service;
using Ixdenex.Global;
using Ixdenex.MiddleWare;
using Ixdenex.MiddleWare.Models;
using Tiger.NewHandler;
using ICSharpCode.SharpZipLib.Zip; 

namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Ixdenex.Global;
    using Tiger.Utility;

         public partial class TigerMeiTuanHelper
         {
                 /// <summary>
                 /// Sends ls_items for one store as gzip-compressed, Base64-encoded JSON in a
                 /// form-style body. It returns true only when the reply's DecryptString(68866)
                 /// field, trimmed, equals "success", and it logs both outcomes with branch_no and
                 /// app_poi_code.
                 /// </summary>
                 [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool UpdateItemPrice(object branch_no, object app_poi_code, object ls_items)
                 {
            // attempt counts tries across passes of the loop, and result is set on every path that
            // leaves it.
            int attempt = 0;
            bool result;
                        while (true)
                 {
            try
            {
                attempt++;
                string url = DecryptString(327672);
                Hashtable hashtable = new Hashtable();
                hashtable.Add("app_poi_code", app_poi_code);
                // The items go from JSON to UTF-8 bytes, then through gzip to Base64, so the value
                // reaches the body as plain ASCII text.
                hashtable.Add(DecryptString(240918), Convert.ToBase64String(JsonTools.GZipCompression(Encoding.UTF8.GetBytes(JsonTools.ObjectToJson(ls_items)), CompressionMode.Compress)));
                string requestParameter = "";
                // A "&" is added only before the second and later pairs, and each value is
                // appended as it stands, with no encoding.
                foreach (string key in hashtable.Keys)
                {
                    if (requestParameter.Length > 0)
                    {
                        requestParameter = requestParameter + "&";
                    }
                    requestParameter = requestParameter + key + DecryptString(222022) + hashtable[key];
                }
                string request = HttpHelper.PostWebRequest(url, requestParameter, DecryptString(55062), Encoding.UTF8, false);
                Dictionary<string, object> dictionary = JsonTools.JavaJsonToObject<Dictionary<string, object>>(request);
                if ((dictionary != null) && dictionary.ContainsKey(DecryptString(68866)) && (dictionary[DecryptString(68866)] != null) && (dictionary[DecryptString(68866)].ToString().Trim() == "success"))
                {
                    LogTextHelper.Info(DecryptString(34550), DecryptString(327802) + branch_no + "," + app_poi_code, JsonTools.ObjectToJson(ls_items));
                    result = true;
                    break;
                }
                object code;
                // Only a PARAM_ERROR reply is retried, after a one-second pause. Since attempt is
                // raised before each try, there are at most four attempts in total. Any other
                // failure is logged and returns false at once.
                if ((attempt < 4) && dictionary.TryGetValue(DecryptString(134988), out code) && (code != null) && (code.ToString() == "PARAM_ERROR"))
                {
                    Thread.Sleep(1000);
                    continue;
                }
                // This is the failure that is not retried, so the raw reply text is logged after
                // the item JSON.
                LogTextHelper.Info(DecryptString(34550), DecryptString(327828) + branch_no + "," + app_poi_code, JsonTools.ObjectToJson(ls_items) + DecryptString(327848) + request);
                result = false;
            }
            catch (Exception exception)
            {
                // An exception leaves the loop at once with false and is not retried, even when
                // attempts remain.
                LogTextHelper.Error("RepareItem shopperManage" + branch_no + "," + app_poi_code + DecryptString(327856), exception.ToString());
                result = false;
            }
            // Both the failure path and the catch reach this break; only the continue above goes
            // round again.
            break;
                 }
            return result;
        }

                 /// <summary>
                 /// Runs the per-store repair for every matching store row. It returns true when
                 /// every non-empty store succeeds or there are no rows, and false at the first
                 /// failure. When an exception is thrown it returns a ResultPair with false
                 /// instead, so callers get either a boxed bool or a ResultPair.
                 /// </summary>
                 [MethodImpl(MethodImplOptions.NoInlining)]
        public static object RepareItem(string branch_no)
                 {
            try
            {
                bool bSuccess = true;
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();
                // BranchCondition has to run before the query, because it fills the parameters
                // list that GetDataSet binds.
                string condition = BranchCondition(branch_no, parameters);
                DataSet ds = GlobalHelper._Global.GetDataSet(DecryptString(232406) + condition, parameters.ToArray());
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    string branchNo = row[DecryptString(40266)].ToString().Trim();
                    string appPoiCode = row["app_poi_code"].ToString().Trim();
                    // Rows with no app_poi_code are skipped and don't change the result.
                    if (string.IsNullOrEmpty(appPoiCode))
                    {
                        continue;
                    }
                    // The first store that fails stops the loop, so the stores after it are not
                    // attempted.
                    if (!RepareItem(branchNo, appPoiCode))
                    {
                        bSuccess = false;
                        break;
                    }
                    bSuccess = true;
                }
                return bSuccess;
            }
            catch (Exception exception)
            {
                LogTextHelper.Error(DecryptString(327876), exception.ToString());
                return new ResultPair<bool, string>(false, DecryptString(327900));
            }
        }

                /// <summary>
                /// Loads the branch's rows into one RepairTask and starts five threads on it, each
                /// worker with its own index. It returns true as soon as the threads are started,
                /// so the workers' outcomes never reach the caller.
                /// </summary>
                [MethodImpl(MethodImplOptions.NoInlining)]
                private static bool RepareItem(object branch_no, object app_poi_code)
                {
            RepairScope scope = new RepairScope();
            scope.app_poi_code = app_poi_code;
            scope.branch_no = branch_no;
            try
            {
                RepairTask task = new RepairTask();
                task.scope = scope;
                task.url = DecryptString(327946);
                task.ds = GlobalHelper._Global.GetDataSet(DecryptString(328080), new SqlParameter[] { new SqlParameter("@branch_no", scope.branch_no) });
                // count is a quarter of the row count, rounded down. Below four rows that is zero,
                // so the remainder is used instead: 10 rows give 2, 3 rows give 3, and 0 rows give
                // 0, in which case no thread starts.
                task.count = task.ds.Tables[0].Rows.Count / 4;
                if (task.count == 0)
                {
                    task.count = task.ds.Tables[0].Rows.Count % 4;
                }
                if (task.count != 0)
                {
                    // All five workers share the same task object, including its data set, url and
                    // count.
                    for (int i = 0; i < 5; i++)
                    {
                        RepairWorker worker = new RepairWorker();
                        worker.task = task;
                        worker.index = i;
                        new Thread(new ThreadStart(worker.Run)).Start();
                    }
                }
                return true;
            }
            catch (Exception exception)
            {
                LogTextHelper.Error("RepareItem shopperManage" + scope.branch_no + "," + scope.app_poi_code + " ：", exception.ToString());
                return false;
            }
        }

                /// <summary>
                /// Calls the four-argument DownloadOrder for each store with a month and a page and
                /// stops at the first false. It returns a boxed bool, or a ResultPair with false if
                /// an exception is thrown.
                /// </summary>
                [MethodImpl(MethodImplOptions.NoInlining)]
        public static object DownloadOrder(string branch_no, bool isAll = false)
                {
            try
            {
                bool success = true;
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();
                string condition = BranchCondition(branch_no, parameters);
                DataSet ds = GlobalHelper._Global.GetDataSet(DecryptString(232406) + condition, parameters.ToArray());
                foreach (DataRow current in ds.Tables[0].Rows)
                {
                    string branchNo = current[DecryptString(40266)].ToString().Trim();
                    string appPoiCode = current["app_poi_code"].ToString().Trim();
                    if (string.IsNullOrEmpty(appPoiCode))
                    {
                        continue;
                    }
                    string orderId = current["order_id"].ToString();
                    DateTime now = DateTime.Now;
                    // By default the month is the current month from the local clock and the page
                    // is 1.
                    int month = now.ToString("MM").ToInt();
                    int page = 1;
                    // Unless isAll is set, an order_id holding the DecryptString(30842) marker
                    // resumes from a saved position. The id is split on underscores, part 0 giving
                    // the month and part 1 the page, so an id of 7_3 would give month 7, page 3.
                    if (!isAll && !string.IsNullOrEmpty(orderId) && orderId.Contains(DecryptString(30842)))
                    {
                        page = orderId.Split(new char[] { '_' })[1].ToInt();
                        month = orderId.Split(new char[] { '_' })[0].ToInt();
                    }
                    if (!DownloadOrder(branchNo, appPoiCode, month, page))
                    {
                        success = false;
                        break;
                    }
                }
                return success;
            }
            catch (Exception exception)
            {
                LogTextHelper.Error(DecryptString(322348), exception.ToString());
                return new ResultPair<bool, string>(false, DecryptString(223790));
            }
        }

                /// <summary>
                /// Runs SyncOrderRefund for each store and stops at the first failure. Unlike the
                /// other two entry points, it returns a ResultPair on every path, with its message
                /// picked by the outcome.
                /// </summary>
                [MethodImpl(MethodImplOptions.NoInlining)]
        public static object DownloadRefundOrder(string branch_no, bool isAll = false)
                {
            try
            {
                bool success = true;
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();
                string condition = BranchCondition(branch_no, parameters);
                DataSet ds = GlobalHelper._Global.GetDataSet(DecryptString(232406) + condition, parameters.ToArray());
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    string branchNo = row[DecryptString(40266)].ToString().Trim();
                    string appPoiCode = row["app_poi_code"].ToString().Trim();
                    if (string.IsNullOrEmpty(appPoiCode))
                    {
                        continue;
                    }
                    if (!SyncOrderRefund(branchNo, appPoiCode))
                    {
                        success = false;
                        break;
                    }
                }
                if (success)
                {
                    return new ResultPair<bool, string>(success, DecryptString(328482));
                }
                return new ResultPair<bool, string>(success, DecryptString(328506));
            }
            catch (Exception exception)
            {
                LogTextHelper.Error(DecryptString(322348), exception.ToString());
                return new ResultPair<bool, string>(false, DecryptString(223790));
            }
        }

        private static string BranchCondition(string branch_no, List<IDbDataParameter> parameters)
        {
            // Null or empty input adds no parameters and no clause, so the query runs with no
            // branch filter.
            if (string.IsNullOrEmpty(branch_no))
            {
                return "";
            }
            string[] items = branch_no.Split(',');
            string[] names = new string[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                names[i] = "@branch_no_" + i;
                // Spaces are trimmed first and then the surrounding single quotes, so quoted and
                // unquoted entries bind the same value. An empty entry binds an empty string.
                parameters.Add(new SqlParameter(names[i], items[i].Trim().Trim('\'')));
            }
            // Only the generated parameter names enter the SQL text; the branch values themselves
            // travel as parameters.
            return "and branch_no in (" + string.Join(",", names) + ")";
        }
    }
}
