/*
 * Pushes a branch's item cost prices from MasterItem to the Hiboos service, then marks the
 * accepted items as synced. CostUpdate reads every non-deleted item of the branch and sends them
 * through UploadCost in batches of 50, pausing between batches. After each response it writes
 * SyncFlag '1' and the cost back for only the codes the service did not reject. It returns false
 * as soon as a database call fails, leaving later batches unsent, and true otherwise, even when
 * uploads were refused.
 */
namespace Ixdenex.MiddleWare.Service.OtherUtility
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Threading;
    using Dapper;
    using Newtonsoft.Json;
    using Ixdenex.Global;
    using Ixdenex.MiddleWare.Models;
    using Tiger.Utility;

    /// <summary>
    ///     tiger-hiboos
    ///     ----------------------
    ///     中间件专供代码
    /// </summary>
    public static partial class TigerHiboosHelper
    {
        /// <summary>
        /// branchNo must be a string: the cast at the first Execute throws otherwise, and the outer
        /// catch logs that and returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool CostUpdate(object branchNo)
        {
            string strSql = string.Empty;
            KeyValuePair<string, decimal>[] arr = null;
            strSql = "SELECT Code AS [Key],CostPrice AS [Value] FROM MasterItem WITH (NOLOCK) WHERE BranchNo = @branchNo AND DeleteFlag = '0'ORDER BY SyncFlag DESC";
            try
            {
                // This connection is disposed once the items are read; each batch update later
                // opens its own.
                using (SqlConnection conn = (SqlConnection)GlobalHelper._Global.GetDBHelper().GetConnection())
                {
                    conn.Execute(strSql, new { branchNo = (string)branchNo });
                    strSql =
                        "SELECT Code AS [Key],CostPrice AS [Value] FROM MasterItem WITH(NOLOCK) WHERE BranchNo = @branchNo AND DeleteFlag = '0'";

                    try
                    {
                        // Dapper maps the Key and Value columns onto each KeyValuePair; a failure
                        // here is logged as QueryCostError and ends the method with false.
                        arr = conn.Query<KeyValuePair<string, decimal>>(strSql, new { branchNo = (string)branchNo }).ToArray();
                    }
                    catch (Exception e)
                    {
                        Log4NetHelper.Error("QueryCostError", e);
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                Log4NetHelper.Error("SqlError", e);
                return false;
            }

            // A branch with no items counts as success and never calls the service.
            if (arr.Length == 0)
            {
                return true;
            }

            int batch = 0, offset = 0;
            Dictionary<string, decimal> dictCost;
            DynamicParameters param;
            StringBuilder sql;
            TigerHiboosHelper.CostUploadRequest req;
            DateTime begin,end;
            // One request object is reused for every batch; only Items is replaced each time.
            req = new TigerHiboosHelper.CostUploadRequest();
            req.BranchCode = branchNo.ToString();
            begin = DateTime.Now;
            //每批次50条数据上传
            while (offset < arr.Length)
            {
                // Example: 120 items give batches of 50, 50 and 20. ToDictionary throws if a code
                // repeats within the same 50 rows, and nothing in this method catches that.
                dictCost = arr.Skip(offset).Take(50).ToDictionary(k => k.Key, v => v.Value);

                req.Items = dictCost.Select(
                                         x => new TigerHiboosHelper.CostRequestItem
                                         {
                                             Code = x.Key,
                                             Cost = x.Value
                                         })
                       .ToArray();
                // begin is stamped just before the previous upload, so the sleep lasts about as
                // long as that upload plus the write-back after it; e.g. a 400 ms call gives
                // roughly a 400 ms pause. The first batch is not delayed.
                if (batch++ != 0)
                {
                    end = DateTime.Now;
                    TimeSpan span = end.Subtract(begin);
                    Thread.Sleep((int)span.TotalMilliseconds);
                }

                begin = DateTime.Now;
                TigerHiboosHelper.Response<TigerHiboosHelper.ItemResponse> rest =
                    TigerHiboosHelper.UploadCost(req);
                // The offset advances by the full batch before dictCost is trimmed below, so
                // rejected items are skipped rather than retried in this call.
                offset += dictCost.Count;

                //根据返回值来决定更新成功或者失败
                if (rest.Code == "0")
                {
                    // Code "0" means the whole batch was accepted, so every item in it is written
                    // back.
                    Log4NetHelper.Info(
                            "Hiboos",
                            "CostUpdate",
                            string.Format("上传Hiboos成本价接口成功,已更新:{0}笔", req.Items.Length));
                }
                else if (rest.Data == null || rest.Data.Length >= req.Items.Length)
                {
                    // A missing Data list, or one at least as long as the batch, counts as total
                    // failure; clearing dictCost skips the database update.
                    Log4NetHelper.Info(
                            "Hiboos",
                            "CostUpdate",
                            string.Format("上传Hiboos成本价接口失败,发送{0}笔,返回:{1}", req.Items.Length, JsonConvert.SerializeObject(rest)));
                    dictCost.Clear();
                }
                else
                {
                    Log4NetHelper.Info(
                            "Hiboos",
                            "CostUpdate",
                            string.Format("上传Hiboos成本价接口:发送{0}笔,失败{1}笔,返回:{2}", req.Items.Length, rest.Data.Length, JsonConvert.SerializeObject(rest)));
                    // Otherwise Data lists the rejected items; removing their codes leaves only
                    // accepted ones, e.g. 50 sent and 3 returned leave 47 to write back.
                    foreach (TigerHiboosHelper.ItemResponse item in rest.Data)
                    {
                        dictCost.Remove(item.Code);
                    }
                }

                if (dictCost.Count <= 0)
                {
                    continue;
                }

                param = new DynamicParameters();
                param.Add("@branchNo", branchNo, DbType.AnsiString, ParameterDirection.Input);
                // Derived table b is built from one parameterised SELECT per item joined by UNION
                // ALL; e.g. two items give "SELECT @Code0 AS Code,@CostPrice0 AS CostPrice UNION
                // ALL SELECT @Code1,@CostPrice1".
                sql = new StringBuilder("UPDATE a SET a.SyncFlag = '1',a.CostPrice = b.CostPrice FROM MasterItem a INNER JOIN (");
                int cnt = 0;
                foreach (KeyValuePair<string, decimal> item in dictCost)
                {
                    string codeName = string.Format("@Code{0}", cnt);
                    string costName = string.Format("@CostPrice{0}", cnt);
                    param.Add(codeName, item.Key, DbType.String, ParameterDirection.Input);
                    param.Add(costName, item.Value, DbType.Decimal, ParameterDirection.Input);
                    // Only the first SELECT carries aliases, because UNION ALL takes its column
                    // names from its first branch.
                    if (cnt != 0)
                    {
                        sql.Append(" UNION ALL ");
                        sql.Append(string.Format("SELECT {0},{1}", codeName, costName));
                    }
                    else
                    {
                        sql.Append(string.Format("SELECT {0} AS Code,{1} AS CostPrice", codeName, costName));
                    }

                    cnt++;
                }

                // The branch filter leaves the same codes in other branches untouched; a full
                // batch uses 101 parameters.
                sql.Append(") b ON a.Code = b.Code WHERE a.BranchNo = @branchNo");
                try
                {
                    using (SqlConnection conn = (SqlConnection)GlobalHelper._Global.GetDBHelper().GetConnection())
                    {
                        conn.Execute(sql.ToString(), param);
                    }
                }
                catch (Exception e)
                {
                    // An update failure stops the loop, so later batches are neither uploaded nor
                    // written back.
                    Log4NetHelper.Error("SqlError", e);
                    return false;
                }
            }

            return true;
        }
    }
}
